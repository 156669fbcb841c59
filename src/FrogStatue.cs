/*
 * A donation statue that Update arms when the player stands just below it, faces it and holds at
 * least one of the ingredient tied to its IDNumber. On the A button, Update starts a put-down
 * animation with a held item and locks the player's controls. Half a second later a tweener
 * callback sets Frame to 1, takes one ingredient, records the statue in Perma_Objects and raises
 * that statue type's donation counter in Globals. A counter reaching 6 queues a narrator line, and
 * all four counters above 5 trigger an achievement check.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace BlossomTales2
{
    public class FrogStatue : LevelObject
    {
        /// <summary>
        /// Set when a donation starts; together with Frame becoming 1 in the callback, it keeps
        /// Update from starting a second donation.
        /// </summary>
        private bool inProgress;

        public FrogStatue(Vector3 position)
        {
            Name = nameof (FrogStatue);
            Position = position;
            Zdepth = Game1.RandomFloat(0, 999, 1000f);
            Collidable = true;
            Size = new Vector3(16f, 6f, 8f);
            FrameSize = new Point(26, 48);
            Center = new Vector2(13f, 33f);
            if (Game1.USE_TAOS)
                TextureOffset = Game1.TextureOffsets[Name + ".png"];
            else
                Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
        }

        public override void Update(GameTime gameTime)
        {
            // The tweener advances before the early returns, so a pending donation callback still
            // fires while the guards below hold.
            tweener.Update((float) gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
            if (Frame != 0 || Game1.player.ghostTimer >= 1 || Game1.player.RemovePlayerControls || inProgress || Game1.player.Rolling)
                return;
            // The trigger area is the statue's rectangle widened by 8 on each side, shifted 16
            // down and made 12 taller, so it reaches below the statue; the facing check also aims
            // 16 units below Position in Z.
            Rectangle rectangle = GetRectangle();
            rectangle.X -= 8;
            rectangle.Y += 16;
            rectangle.Width += 16;
            rectangle.Height += 12;
            if (!rectangle.Intersects(Game1.player.GetRectangle()) || !Game1.player.IsFacing(Position + new Vector3(0.0f, 0.0f, 16f), 0.2f))
                return;
            int reqIng = 0;
            // IDNumber picks the ingredient index checked in Items_Count and later removed; any
            // IDNumber outside 0 to 3 leaves index 0.
            if (IDNumber == 0)
                reqIng = 14;
            else if (IDNumber == 1)
                reqIng = 20;
            else if (IDNumber == 2)
                reqIng = 8;
            else if (IDNumber == 3)
                reqIng = 24;
            if (Game1.player.Items_Count[reqIng] <= 0)
                return;
            Game1.player.ShowOpenButton = true;
            if (!Input.A_Button_Pressed())
                return;
            // The held item is only shown: it is created at the player's X and Z at height 48, its
            // sprite row is chosen by IDNumber, it is marked picked up and non-colliding, and it
            // is added to the level.
            PickUpableGeneric pickupableGeneric = new PickUpableGeneric(Game1.player.Position);
            pickupableGeneric.Position = new Vector3((int) Game1.player.Position.X, 48f, (int) Game1.player.Position.Z);
            if (IDNumber == 0)
                pickupableGeneric.Row = 51;
            else if (IDNumber == 1)
                pickupableGeneric.Row = 53;
            else if (IDNumber == 2)
                pickupableGeneric.Row = 50;
            else if (IDNumber == 3)
                pickupableGeneric.Row = 52;
            pickupableGeneric.PickedUp = true;
            pickupableGeneric.CollWithPlayer = false;
            pickupableGeneric.Collidable = false;
            Game1.player.PickedUpObject = true;
            Game1.player.PickedObject = (LevelObject) pickupableGeneric;
            Game1.player.CurrentAnimation = Player.Animations.PickUp_Side;
            if (Game1.player.Direction == 1)
                Game1.player.CurrentAnimation = Player.Animations.PickUp_Up;
            if (Game1.player.Direction == 3)
                Game1.player.CurrentAnimation = Player.Animations.PickUp_Down;
            Game1.player.Frame = 2;
            Game1.player.Timer = -100;
            Game1.CurrentLevel.LevelObjects.Add((LevelObject) pickupableGeneric);
            Game1.player.PuttingDown = true;
            Game1.player.RemovePlayerControls = true;
            inProgress = true;
            // DamageVelocity nudges the player into place: for direction 1, a player more than 16
            // units off the statue's X is pushed back by 3. For directions 2 and 4, X is pushed
            // below Position.X-24 or above Position.X+24 respectively, and Z is pushed back by 4
            // when the player is more than 48 past the statue.
            if (Game1.player.Direction == 1)
            {
                if ((double) Game1.player.Position.X > (double) Position.X + 16.0f)
                    Game1.player.DamageVelocity.X = -3f;
                if ((double) Game1.player.Position.X < (double) Position.X - 16.0f)
                    Game1.player.DamageVelocity.X = 3f;
            }
            if (Game1.player.Direction == 2)
            {
                if ((double) Game1.player.Position.X > (double) Position.X - 24.0f)
                    Game1.player.DamageVelocity.X = -3f;
                if ((double) Game1.player.Position.Z > (double) Position.Z + 48.0f)
                    Game1.player.DamageVelocity.Z = -4f;
            }
            if (Game1.player.Direction == 4)
            {
                if ((double) Game1.player.Position.X < (double) Position.X + 24.0f)
                    Game1.player.DamageVelocity.X = 3f;
                if ((double) Game1.player.Position.Z > (double) Position.Z + 48.0f)
                    Game1.player.DamageVelocity.Z = -4f;
            }
            // Runs 0.5 seconds later; setting Frame to 1 changes the sprite column and closes the
            // Frame guard in Update.
            tweener.Timer(0.5f, 0.0f).OnComplete((Action) (() =>
            {
                Frame = 1;
                Game1.player.RemoveIngredient((EquipableItem.IngredientList) reqIng, 1);
                Game1.Perma_Objects.Add(new PermaListItem(Game1.LevelName, this.Name, this.Position, 0));
                Game1.playSoundCue("pickUp");
                bounce(4.2f, 0.2f, 1);
                Game1.makeParticleExplosion_PerfectCircle(this.Position, Microsoft.Xna.Framework.Color.White, 34, 10, 0.5f, 1);
                Game1.makeLightOrb(this.Position, 5, 0.45f, 0.0f, 0.0f);
                if (this.IDNumber == 0)
                {
                    ++Game1.Globals.DonatedOranges;
                    Game1.Gui.AddGuiTicker(EquipableItem.IngredientList.FrogStatue, 1);
                    // Each donation adds one, so this equality fires on the donation that brings
                    // the counter to 6.
                    if (Game1.Globals.DonatedOranges == 6)
                        Game1.Narrator.AddLine("Grandpa: The Frog God smiles upon you.", 12, "giveQuarterHeart", (string[]) null, 2000);
                }
                else if (this.IDNumber == 1)
                {
                    ++Game1.Globals.DonatedMelons;
                    Game1.Gui.AddGuiTicker(EquipableItem.IngredientList.BunnyStatue, 1);
                    // On that level the statue is also recorded under a second level name, with
                    // the same name and position.
                    if (Game1.LevelName == "overworld-24x16.tmx")
                        Game1.Perma_Objects.Add(new PermaListItem("overworld-24x16-party.tmx", this.Name, this.Position, 0));
                    if (Game1.Globals.DonatedMelons == 6)
                        Game1.Narrator.AddLine("Grandpa: The Bunny God smiles upon you.", 12, "giveQuarterHeart", (string[]) null, 2000);
                }
                else if (this.IDNumber == 2)
                {
                    ++Game1.Globals.DonatedApples;
                    Game1.Gui.AddGuiTicker(EquipableItem.IngredientList.ChipmunkStatue, 1);
                    if (Game1.Globals.DonatedApples == 6)
                        Game1.Narrator.AddLine("Grandpa: The Chipmunk God smiles upon you.", 12, "giveQuarterHeart", (string[]) null, 2000);
                }
                else if (this.IDNumber == 3)
                {
                    ++Game1.Globals.DonatedJojobas;
                    Game1.Gui.AddGuiTicker(EquipableItem.IngredientList.LizardStatue, 1);
                    if (Game1.Globals.DonatedJojobas == 6)
                        Game1.Narrator.AddLine("Grandpa: The Lizard God smiles upon you.", 12, "giveQuarterHeart", (string[]) null, 2000);
                }
                // Needs every counter at 6 or more: counters of 6, 6, 6 and 5 return early.
                if (Game1.Globals.DonatedOranges <= 5 || Game1.Globals.DonatedMelons <= 5 || (Game1.Globals.DonatedApples <= 5 || Game1.Globals.DonatedJojobas <= 5))
                    return;
                Game1.Achievementer.CheckAchievment(18);
            }));
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The column is Frame, the row is IDNumber, and the depth adds Position.Y and the
            // random Zdepth to Z.
            spriteBatch.Draw(Sprite, new Vector2((int) Position.X, (int) Position.Z - (int) Position.Y), new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y + IDNumber * FrameSize.Y, FrameSize.X, FrameSize.Y), Color.White, 0.0f, Center, Scale, Se, Position.Z + Position.Y + Zdepth);
        }
    }
}
