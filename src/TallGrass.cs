/*
 * A cuttable, burnable grass tuft that sways, slows the player and can pass fire to nearby grass.
 * The constructor starts two looping scale tweens, and Update advances them every frame. A weapon
 * hit kills the tuft at once, throws coloured clippings and rolls for loot. Touching the player
 * during a Dragonheart effect sets Frame to 1, and Update then uses Frame as a burn counter that
 * drives fire particles, the dark overlay in Draw, one spread to neighbours at step 40, and
 * removal after step 54. Both the cut and the burn path go through Die for the grass stat.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class TallGrass : LevelObject
    {
        /// <summary>
        /// Per-axis draw scale written by the sway tweens; the main Draw uses these instead of the
        /// shared Scale.
        /// </summary>
        private float ScaleX = 4f;
        private float ScaleY = 4f;

        /// <summary>
        /// Keeps the light orb and sound to the first burn step instead of every step.
        /// </summary>
        public bool hasPlayedSfx = false;

        public TallGrass(Vector3 position)
        {
            Name = "TallGrass";
            Position = position;
            Size = new Vector3(10, 16, 7);
            Breakable = true;
            Collidable = true;

            // Sprite origin within the 24x24 cell; Init moves it down one pixel for variant 4.
            Center = new Vector2(12, 12);

            if (Game1.USE_TAOS)
            {
                TextureOffset = Game1.TextureOffsets[Name + ".png"];
            }
            else
            {
                Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
            }

            // Sway starts at once, so WeaponCollision has to stop these tweens when the tuft is
            // cut.
            startSwaying();
        }

        public void startSwaying()
        {
            // Each axis gets its own random target and random duration, so neighbouring tufts
            // drift out of step; Reflect plus Repeat makes the scale swing back and forth instead
            // of snapping back.
            tweener.Tween(this, new { ScaleX = Game1.RandomFloat(40,44, 10) }, Game1.RandomFloat(10, 25, 10), 0).Reflect().Repeat();
            tweener.Tween(this, new { ScaleY = Game1.RandomFloat(40, 44, 10) }, Game1.RandomFloat(10, 25, 10), 0).Reflect().Repeat();
        }

        public override void Init()
        {
            // Variant 4 gets a shallower collision box and a lower origin; IDNumber is read here
            // because the constructor only receives a position.
            if (IDNumber == 4)
            {
                Size = new Vector3(10, 16, 6);
                Center = new Vector2(12, 13);
            }
        }

        public override void WeaponCollision(int damage, WeaponTypes damageType)
        {
            // Die only marks the tuft dead and bumps the stat, so the effects below still run in
            // this call.
            Die();

            Game1.playSoundCue("grassCut");

            // Stops the looping sway so it no longer writes ScaleX and ScaleY once the tuft is
            // gone.
            tweener.CancelAndComplete();

            // Count and colour follow the variant: variants 3 and 4 use 40 clippings, the rest 50,
            // and any ID above 4 keeps the default green.
            int pcount = 50;

            Color col = new Color(90, 205, 81); //0

            if (IDNumber == 1)
                col = new Color(75, 160, 138);
            else if (IDNumber == 2)
                col = new Color(98, 79, 120);
            else if (IDNumber == 3)
            {
                col = new Color(200, 152, 32);
                pcount = 40;
            }
            else if (IDNumber == 4)
            {
                col = new Color(189, 172, 107);
                pcount = 40;
            }

            // Clippings spawn at offsets of -32..31 in X, 0..7 in height and -24..23 in Z around
            // the tuft.
            for (int i = 0; i < pcount; ++i)
                Game1.Particles.Add(new P_GrassSquare(Position + new Vector3(Game1.RandomNumber.Next(-32, 32), Game1.RandomNumber.Next(8), Game1.RandomNumber.Next(-24, 24)), GetRandomVelocity(1, 3, 2, 3), new Vector3(1, 0, 2), col));

            DropItem();
        }

        public override void onCollision(string xz, Player entity)
        {
            // Contact ignites only while the Dragonheart timer runs and only an unburnt tuft, so a
            // burn in progress is never reset to step 1.
            if (Game1.player.DragonheartTimer > 0 && Frame == 0)
            {
                Frame = 1;
            }

            Game1.player.InGrassRow = IDNumber;
            Game1.player.tempSlow = true;

            // InGrass rises by 0.1 per contact update while below 1.1, so it ends just above 1.1,
            // e.g. 1.05 becomes 1.15 and then stops.
            if (Game1.player.InGrass < 1.1f)
                Game1.player.InGrass += 0.1f;
        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);

            if (Frame > 0)
            {
                Timer += gameTime.ElapsedGameTime.Milliseconds;
                // At about 16 ms per update the 12 ms threshold is passed on every update, so the
                // burn reaches step 40 after roughly 40 updates.
                if (Timer > 12)
                {
                    if (!hasPlayedSfx)
                    {
                        hasPlayedSfx = true;
                        Game1.makeLightOrb(new Vector3(Position.X, Position.Y, Position.Z + 20), 4, 2f, 0, 0);
                        Game1.playSoundCue("blank134", Position);
                    }

                    // Each burn step adds two flames and one dust puff at random points over the
                    // tuft, each with random sideways and upward velocity.
                    Game1.Particles.Add(new P_Fire(Position + new Vector3(Game1.RandomNumber.Next(-28, 28), 0, Game1.RandomNumber.Next(-24, 24)), new Vector3(Game1.RandomFloat(-100, 100, 100), Game1.RandomFloat(10, 200, 100), Game1.RandomFloat(-100, 100, 100))));
                    Game1.Particles.Add(new P_Fire(Position + new Vector3(Game1.RandomNumber.Next(-28, 28), 0, Game1.RandomNumber.Next(-24, 24)), new Vector3(Game1.RandomFloat(-100, 100, 100), Game1.RandomFloat(10, 200, 100), Game1.RandomFloat(-100, 100, 100))));

                    Game1.Particles.Add(new P_Dust(Position + new Vector3(Game1.RandomNumber.Next(-28, 28), 0, Game1.RandomNumber.Next(-24, 24)), new Vector3(Game1.RandomFloat(-100, 100, 100), Game1.RandomFloat(10, 200, 100), Game1.RandomFloat(-100, 100, 100)), new Vector3(1, 0, 1), new Color(255,200,100)));

                    Timer = 0;
                    Frame += 1;

                    // Spreading happens once, at step 40, over an 80 by 80 box centred on the
                    // tuft's X and Z; only grass at Frame 0 is lit, and any overlapping fire pot
                    // is turned on.
                    if (Frame == 40) //Spread
                    {
                        Rectangle rect = new Rectangle((int)Position.X - 40, (int)Position.Z - 40, 80, 80);

                        for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; ++i)
                        {
                            if (Game1.CurrentLevel.LevelObjects[i] is TallGrass)
                            {
                                if (rect.Intersects(Game1.CurrentLevel.LevelObjects[i].GetRectangle()))
                                {
                                    if (Game1.CurrentLevel.LevelObjects[i].Frame == 0)
                                        Game1.CurrentLevel.LevelObjects[i].Frame = 1;
                                }
                            }
                            else if (Game1.CurrentLevel.LevelObjects[i] is FirePot)
                            {
                                if (rect.Intersects(Game1.CurrentLevel.LevelObjects[i].GetRectangle()))
                                    ((FirePot)Game1.CurrentLevel.LevelObjects[i]).TurnOn();
                            }
                        }

                        // A burnt tuft rolls for loot here unless the level name contains "cave".
                        if (!Game1.LevelName.Contains("cave"))
                            DropItem();
                    }
                    else if (Frame > 40 + 14)
                        Die();
                }

                // Alpha falls 0.05 per update rather than per step; at one step per update it
                // drops from 1 to about 0.25 by the time step 55 calls Die.
                if (Frame > 40)
                    Alpha -= 0.05f;
            }
        }

        private void Die()
        {
            Alive = false;
            // Both cutting and burning count toward the stat, which is clamped at 1000 before it
            // is reported.
            Game1.Globals.achieve_totalGrassCut++;

            if (Game1.Globals.achieve_totalGrassCut > 1000)
                Game1.Globals.achieve_totalGrassCut = 1000;

            Game1.Achievementer.AchieveStat("STAT_GRASS_CUT", Game1.Globals.achieve_totalGrassCut);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Screen Y is Z minus height, and the source row is IDNumber times 24, so each variant
            // takes one 24-pixel row of the sheet.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X, TextureOffset.Y + (IDNumber * 24), 24, 24), Color.White * Alpha, 0, Center, new Vector2(ScaleX, ScaleY), SpriteEffects.None, Position.Z + Zdepth - 12);

            if (Frame > 0)
            {
                // The burn overlay redraws the same cell in black at opacity Frame/100, e.g. 0.4
                // at the spreading step, 0.1 apart in depth from the base sprite.
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X, TextureOffset.Y + (IDNumber * 24), 24, 24), Color.Black * (Frame / 100f) * Alpha, 0, new Vector2(12, 12), Scale, SpriteEffects.None, Position.Z + Zdepth - 11.9f);
            }
        }

        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            // This overload draws at a given screen position and takes its depth from the camera
            // centre and the mouse Y instead of from Position.
            float depth = (int)Game1.Camera.Center.Y - 360 + Input.MousePosition.Y;

            if (Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.LeftShift) || Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.RightShift))
                depth = depth / 64 * 64;

            depth = depth / 4 * 4;

            spriteBatch.Draw(Sprite, new Vector2((int)position.X, (int)position.Y), new Rectangle(TextureOffset.X, TextureOffset.Y + IDNumber * 24, 24, 24), Color.White, 0, new Vector2(12, 11), Scale, SpriteEffects.None, depth - 12);
        }

        public void DropItem()
        {
            // Two 5% rolls: a variant item first, then a zone item if that missed, about 5 + 0.95
            // × 5 = 9.75% for a pickup from these rolls.
            bool dropped = false;
            int chance = 5;

            if (Game1.RandomNumber.Next(100) < chance)
            {
                PickUpItem item = new PickUpItem(Position);
                item.Position.Y = 16;
                item.Velocity = GetRandomVelocity(2, 5, 2, 3);
                item.Scale = 2f;
                item.scaleThis(4f, 0.3f);
                item.SaveToMap = false;

                // The item ID follows the grass variant; an IDNumber above 4 leaves the item's own
                // default ID.
                if (IDNumber == 0)
                    item.IDNumber = 8;
                else if (IDNumber == 1)
                    item.IDNumber = 14;
                else if (IDNumber == 2)
                    item.IDNumber = 20;
                else if (IDNumber == 3)
                    item.IDNumber = 24;
                else if (IDNumber == 4)
                    item.IDNumber = 36;

                Game1.CurrentLevel.LevelObjects.Add(item);

                dropped = true;
            }


            // This roll is drawn even when the first one succeeded; dropped then blocks it.
            if (Game1.RandomNumber.Next(100) < chance && !dropped)
            {
                PickUpItem item = new PickUpItem(Position);
                item.Position.Y = 16;
                item.Velocity = GetRandomVelocity(2, 5, 2, 3);
                item.Scale = 2f;
                item.scaleThis(4f, 0.3f);
                item.SaveToMap = false;

                // Picks a random entry from the current zone's item table; zones not listed leave
                // the item's default ID.
                if (Game1.CurrentLevel.Zone == Level.Zones.overworld)
                    item.IDNumber = (int)Game1.CurrentLevel.overworldItems[Game1.RandomNumber.Next(Game1.CurrentLevel.overworldItems.Length)];
                else if (Game1.CurrentLevel.Zone == Level.Zones.jungles)
                    item.IDNumber = (int)Game1.CurrentLevel.jungleGrassItems[Game1.RandomNumber.Next(Game1.CurrentLevel.jungleGrassItems.Length)];
                else if (Game1.CurrentLevel.Zone == Level.Zones.canyons)
                    item.IDNumber = (int)Game1.CurrentLevel.canyonItems[Game1.RandomNumber.Next(Game1.CurrentLevel.canyonItems.Length)];
                else if (Game1.CurrentLevel.Zone == Level.Zones.darklands)
                    item.IDNumber = (int)Game1.CurrentLevel.darklandsItems[Game1.RandomNumber.Next(Game1.CurrentLevel.darklandsItems.Length)];
                else if (Game1.CurrentLevel.Zone == Level.Zones.labyrinth)
                    item.IDNumber = (int)Game1.CurrentLevel.labyrinthItems[Game1.RandomNumber.Next(Game1.CurrentLevel.labyrinthItems.Length)];

                Game1.CurrentLevel.LevelObjects.Add(item);

                dropped = true;
            }

            // With no pickup yet and Row not 5, Game1.dropItem is asked for "heart" when health is
            // below 70% of max, otherwise for "either", with 25 and 10 as the respective third
            // arguments.
            if (!dropped && Row != 5)
            {
                if (Game1.player.Health < Game1.player.MaxHealth * 0.7f)
                    Game1.dropItem(new Vector3(Position.X, 0, Position.Z), 1, 25, "heart");
                else
                    Game1.dropItem(new Vector3(Position.X, 0, Position.Z), 1, 10, "either");
            }
        }
    }
}
