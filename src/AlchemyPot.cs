/*
 * Runs a brewing pot. While the player faces it, pressing A opens the alchemy station menu, and
 * ThrowIngredients then plays the throw that ends in a brewed jar. ThrowIngredients puts the
 * player in puppet mode and queues tweens that arc the entries of ingredients into the pot. The
 * tween chain then calls TryMakePotion, which matches them against ten recipes with sludge as the
 * fallback, clears the list and starts potTimer. Update counts potTimer down and then puts the jar
 * into the player's first empty jar slot. The goo tint and bubble rate drift each frame toward
 * dColour and DparticleEvery.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    /// <summary>
    /// Collidable level object 36 wide, 80 high and 32 deep. Nothing here adds to ingredients, so
    /// it must be filled from outside before ThrowIngredients runs.
    /// </summary>
    public class AlchemyPot : LevelObject
    {
        /// <summary>
        /// Scaled milliseconds since the last bubble particle; it resets to 0 on each emission.
        /// </summary>
        int particleTimer;
        /// <summary>
        /// Current emission interval in ms. Update moves it 4 toward DparticleEvery each frame, so
        /// changes in rate ease in rather than jump.
        /// </summary>
        float particleEvery = 650;
        public float DparticleEvery = 650;
        /// <summary>
        /// Tint used for the goo and the bubbles. Update steps each RGB channel by 1 per frame
        /// toward dColour, so going from the default green (66, 240, 19) to the health red (255,
        /// 80, 80) takes 189 frames, set by the red channel's gap.
        /// </summary>
        public Color colour = new Color(66, 240, 19);
        public Color dColour = new Color(66, 240, 19);

        /// <summary>
        /// Brew countdown in ms, started at 2000 by TryMakePotion; the jar is handed over on the
        /// frame it reaches 0.
        /// </summary>
        int potTimer;

        float potScale = 4;
        /// <summary>
        /// Position of each of the four thrown ingredient sprites, with Y as the height above the
        /// ground. The tweens in ThrowIngredients reach these fields through anonymous-object
        /// properties of the same names, so renaming one breaks its tween.
        /// </summary>
        float inPositions1X, inPositions1Y, inPositions1Z;
        float inPositions2X, inPositions2Y, inPositions2Z;
        float inPositions3X, inPositions3Y, inPositions3Z;
        float inPositions4X, inPositions4Y, inPositions4Z;
        /// <summary>
        /// Draw scale of each ingredient. The throw shrinks it from 4 to 1, and Draw hides an
        /// ingredient once its scale is no longer above 1.
        /// </summary>
        float inScale1 = 4, inScale2 = 4, inScale3 = 4, inScale4 = 4;

        /// <summary>
        /// Drive the player's throw puppet animation: playerCounter is 0 when idle and counts steps
        /// from 1, and playerTimer holds ms toward the next 250 ms step.
        /// </summary>
        int playerTimer;
        int playerCounter;

        /// <summary>
        /// Result of the last TryMakePotion, given to the player when potTimer runs out.
        /// </summary>
        EquipableItem.ItemList item = EquipableItem.ItemList.Empty;
        /// <summary>
        /// Ingredients for the next brew. Draw shows only the first four, recipe matching looks at
        /// all of them, and TryMakePotion empties the list.
        /// </summary>
        public List<EquipableItem.IngredientList> ingredients = new List<EquipableItem.IngredientList>();

        int MadePotionID = -1;

        /// <summary>
        /// Fixes the pot's footprint and frame. With USE_TAOS only the atlas offset keyed by the
        /// name plus ".png" is looked up; otherwise the pot's own texture is loaded from
        /// Sprites/LevelObjects.
        /// </summary>
        public AlchemyPot(Vector3 position)
        {
            this.Name = "AlchemyPot";
            this.Position = position;
            this.Size = new Vector3(36, 80, 32);
            this.Collidable = true;
            this.FrameSize = new Point(32, 32);
            // Sprite origin inside the 32 by 32 frame, so Position lands on pixel (16, 22) of it.
            this.Center = new Vector2(16, 22);

            if (Game1.USE_TAOS)
            {
                TextureOffset = Game1.TextureOffsets[Name + ".png"];
            }
            else
            {
                this.Sprite = Game1.content.Load<Texture2D>(@"Sprites/LevelObjects/" + this.Name);
            }
        }


        /// <summary>
        /// Only shows the brew prompt while the player faces the pot; A on it opens the alchemy
        /// station.
        /// </summary>
        public override void onCollision(string xz, Player entity)
        {
            if (Game1.player.IsFacing(this.Position, 00.000f))
            {
                Game1.player.ShowBrewButton = true;
                // The menu opens only on an A press while noDialogBuffer is below 1 and player
                // controls are not removed; otherwise just the prompt shows.
                if (Input.A_Button_Pressed() && Game1.player.noDialogBuffer < 1 && !Game1.player.RemovePlayerControls)
                {
                    Game1.Alchemyer.OpenMe(AlchemyStation.MenuStates.Alchemy);
                }
            }
        }

        public override void Update(GameTime gameTime)
        {
            // Tweens advance in seconds scaled by Game1.TimeDelta, so the throw sequence speeds up
            // and slows down with game time, like the ms timers below.
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);

            Timer = Timer + (int)( (float)gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta );

            // The goo frame advances once Timer passes Size.Y, which is 80, so about every 80
            // scaled ms, cycling through frames 0 to 8.
            if (Timer > Size.Y)
            {
                Timer = 0;
                Frame = Frame + 1;
                if (Frame == 9)
                {
                    Frame = 0;
                }
            }

            // ThrowIngredients starts this with playerCounter at 1 and playerTimer at -250, so the
            // first step comes after about 500 ms and later ones about every 250 ms.
            if (playerCounter > 0)
            {
                playerTimer = playerTimer + (int)((float)gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);

                if (playerTimer > 250)
                {
                    playerTimer = 0;
                    // PuppetFrame alternates: from 5 it rises to 6 with a sound, and from 6 it
                    // passes 6 and resets to 5. Across the eight steps this gives swings on steps
                    // 1, 3, 5 and 7, about 0.5 s apart, matching the four ingredient launches
                    // queued 0.5 s apart after the first 0.5 s wait.
                    Game1.player.PuppetFrame = Game1.player.PuppetFrame+ 1;
                    if (Game1.player.PuppetFrame == 6)
                    {
                        Game1.playSoundCue("blank176");
                    }
                    if (Game1.player.PuppetFrame > 6)
                    {
                        Game1.player.PuppetFrame = 5;
                    }


                    playerCounter++;
                    // After step 8 the counter reaches 9. The player then leaves puppet mode, and
                    // a timer repeated 3 times plays a sound and flashes a white radial light at
                    // the pot, 15 lower on Z.
                    if (playerCounter > 8)
                    {
                        playerCounter = 0;
                        Game1.player.PuppetMode = false;
                        
                        tweener.Timer(0.5f, 0).Repeat(3).OnBegin(delegate { Game1.playSoundCue("blank171");    Game1.makeRadialLight(new Vector3(Position.X, Position.Y, Position.Z - 15), Color.White, 8, 0.5f, 0f, 0.1f); });
                    }
                }

            }


            if (potTimer > 0)
            {
                potTimer = potTimer - (int)((float)gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                // In the last 100 ms the rate target goes back to the idle 650 ms interval, so the
                // bubble burst starts easing off just before the hand-over.
                if (potTimer < 100)
                {
                    DparticleEvery = 650;
                }

                // Hand-over: the pot returns to its idle green target, player control is restored,
                // and the get-item animation plays with the item's icon above the player and its
                // description queued.
                if (potTimer <= 0)
                {
                    potTimer = 0;

                    dColour = new Color(66, 240, 19);
                    DparticleEvery = 650;

                    Game1.playSoundCue("blank098");
                    Game1.player.ClearPlayer();


                    Game1.player.RemovePlayerControls = false;
                    Game1.player.CurrentAnimation = Player.Animations.GetItem;
                    Game1.Particles.Add(new P_GetItem(Game1.player.Position + new Vector3(0, 100, 0), (int)item, 0));
                    Game1.Particles.Add(new GetItemLight(Game1.player.Position, 4));
                    

                    Game1.player.giveNewItemDescription = (int)item;

                    // Only the first Jar_Empty slot is filled, then the loop stops; with no empty
                    // jar the inventory is unchanged, though the get-item effects above still
                    // play. If that slot is bound to either ability index, the equipped ability
                    // object is replaced as well, so it matches the new jar.
                    for (int i = 0; i < Game1.player.Inventory.Count; i++)
                    {

                        if (Game1.player.Inventory[i] == EquipableItem.ItemList.Jar_Empty)
                        {

                            // Each jar maps to an ability class, and some names differ: Jar_Fire
                            // gives E_Jar_Dragonheart, Jar_ArmorOrbs gives E_Jar_Shield and
                            // Jar_ReduceCost gives E_Jar_ReduceMagicCost.
                            if (item == EquipableItem.ItemList.Jar_Health)
                            {
                                Game1.player.Inventory[i] = EquipableItem.ItemList.Jar_Health;
                                if (Game1.player.AbilityIndex[0] == i)
                                {
                                    Game1.player.Ability[0] = new E_Jar_Health();
                                }
                                if (Game1.player.AbilityIndex[1] == i)
                                {
                                    Game1.player.Ability[1] = new E_Jar_Health();
                                }
                            }
                            else if (item == EquipableItem.ItemList.Jar_ArmorOrbs)
                            {
                                Game1.player.Inventory[i] = EquipableItem.ItemList.Jar_ArmorOrbs;
                                if (Game1.player.AbilityIndex[0] == i)
                                {
                                    Game1.player.Ability[0] = new E_Jar_Shield();
                                }
                                if (Game1.player.AbilityIndex[1] == i)
                                {
                                    Game1.player.Ability[1] = new E_Jar_Shield();
                                }
                            }
                            else if (item == EquipableItem.ItemList.Jar_BubbleShield)
                            {
                                Game1.player.Inventory[i] = EquipableItem.ItemList.Jar_BubbleShield;
                                if (Game1.player.AbilityIndex[0] == i)
                                {
                                    Game1.player.Ability[0] = new E_Jar_BubbleShield();
                                }
                                if (Game1.player.AbilityIndex[1] == i)
                                {
                                    Game1.player.Ability[1] = new E_Jar_BubbleShield();
                                }
                            }
                            else if (item == EquipableItem.ItemList.Jar_DoubleDamage)
                            {
                                Game1.player.Inventory[i] = EquipableItem.ItemList.Jar_DoubleDamage;
                                if (Game1.player.AbilityIndex[0] == i)
                                {
                                    Game1.player.Ability[0] = new E_Jar_DoubleDamage();
                                }
                                if (Game1.player.AbilityIndex[1] == i)
                                {
                                    Game1.player.Ability[1] = new E_Jar_DoubleDamage();
                                }
                            }
                            else if (item == EquipableItem.ItemList.Jar_Fire)
                            {
                                Game1.player.Inventory[i] = EquipableItem.ItemList.Jar_Fire;
                                if (Game1.player.AbilityIndex[0] == i)
                                {
                                    Game1.player.Ability[0] = new E_Jar_Dragonheart();
                                }
                                if (Game1.player.AbilityIndex[1] == i)
                                {
                                    Game1.player.Ability[1] = new E_Jar_Dragonheart();
                                }
                            }
                            else if (item == EquipableItem.ItemList.Jar_Ghost)
                            {
                                Game1.player.Inventory[i] = EquipableItem.ItemList.Jar_Ghost;
                                if (Game1.player.AbilityIndex[0] == i)
                                {
                                    Game1.player.Ability[0] = new E_Jar_Ghost();
                                }
                                if (Game1.player.AbilityIndex[1] == i)
                                {
                                    Game1.player.Ability[1] = new E_Jar_Ghost();
                                }
                            }
                            else if (item == EquipableItem.ItemList.Jar_ReduceCost)
                            {
                                Game1.player.Inventory[i] = EquipableItem.ItemList.Jar_ReduceCost;
                                if (Game1.player.AbilityIndex[0] == i)
                                {
                                    Game1.player.Ability[0] = new E_Jar_ReduceMagicCost();
                                }
                                if (Game1.player.AbilityIndex[1] == i)
                                {
                                    Game1.player.Ability[1] = new E_Jar_ReduceMagicCost();
                                }
                            }
                            else if (item == EquipableItem.ItemList.Jar_Resurrection)
                            {
                                Game1.player.Inventory[i] = EquipableItem.ItemList.Jar_Resurrection;
                                if (Game1.player.AbilityIndex[0] == i)
                                {
                                    Game1.player.Ability[0] = new E_Jar_Resurrection();
                                }
                                if (Game1.player.AbilityIndex[1] == i)
                                {
                                    Game1.player.Ability[1] = new E_Jar_Resurrection();
                                }
                            }
                            else if (item == EquipableItem.ItemList.Jar_SlowTime)
                            {
                                Game1.player.Inventory[i] = EquipableItem.ItemList.Jar_SlowTime;
                                if (Game1.player.AbilityIndex[0] == i)
                                {
                                    Game1.player.Ability[0] = new E_Jar_SlowTime();
                                }
                                if (Game1.player.AbilityIndex[1] == i)
                                {
                                    Game1.player.Ability[1] = new E_Jar_SlowTime();
                                }
                            }
                            else if (item == EquipableItem.ItemList.Jar_Speedster)
                            {
                                Game1.player.Inventory[i] = EquipableItem.ItemList.Jar_Speedster;
                                if (Game1.player.AbilityIndex[0] == i)
                                {
                                    Game1.player.Ability[0] = new E_Jar_Speedster();
                                }
                                if (Game1.player.AbilityIndex[1] == i)
                                {
                                    Game1.player.Ability[1] = new E_Jar_Speedster();
                                }
                            }
                            else if (item == EquipableItem.ItemList.Jar_Sludge)
                            {
                                Game1.player.Inventory[i] = EquipableItem.ItemList.Jar_Sludge;
                                if (Game1.player.AbilityIndex[0] == i)
                                {
                                    Game1.player.Ability[0] = new E_Jar_Sludge();
                                }
                                if (Game1.player.AbilityIndex[1] == i)
                                {
                                    Game1.player.Ability[1] = new E_Jar_Sludge();
                                }
                            }


                            break;
                        }
                        
                    }

                  
                }
                
            }

            // Steps each channel of colour by 1 toward dColour every frame, regardless of
            // TimeDelta.
            if (dColour.R > colour.R)
            {
                colour.R++;
            }
            if (dColour.R < colour.R)
            {
                colour.R--;
            }
            if (dColour.G > colour.G)
            {
                colour.G++;
            }
            if (dColour.G < colour.G)
            {
                colour.G--;
            }
            if (dColour.B > colour.B)
            {
                colour.B++;
            }
            if (dColour.B < colour.B)
            {
                colour.B--;
            }

            // Eases the interval by 4 ms per frame toward its target. After TryMakePotion sets it
            // to 500 with a target of 10, it takes about 123 frames to reach the fast rate.
            if (particleEvery < DparticleEvery)
            {
                particleEvery = particleEvery + 4;
            }
            if (particleEvery > DparticleEvery)
            {
                particleEvery = particleEvery - 4;
            }
            particleTimer = particleTimer + (int)((float)gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
            // Emits one bubble once the interval has passed: X within -24 to 23 of the pot (Next
            // excludes its upper bound), height 44, Z offset 2 to 19, tinted with the current
            // colour.
            if (particleTimer > particleEvery)
            {
                particleTimer = 0;
                P_RobParticle p = new P_RobParticle(new Vector3(Position.X + (float)Game1.RandomNumber.Next(-24, 24), 44, Position.Z + (float)Game1.RandomNumber.Next(2, 20)), new Vector3(1.000f * (float)Game1.RandomNumber.Next(1, 4)), colour, Game1.RandomFloat(40, 60, 10), Game1.RandomFloat(70, 80, 10), Game1.RandomFloat(10, 40, 100), "Default");
                p.sineX();
                p.glow = true;
                p.scaleWobble();
                p.Alpha = 1.000f * 1.000f;
                p.fadeOut(Game1.RandomNumber.Next(2, 3));


                p.Velocity.Y = Game1.RandomFloat(10, 30, 10);

                Game1.Particles.Add(p);

            }
        }


        /// <summary>
        /// The pot body is drawn first at depth Position.Z + Zdepth. The goo is drawn 36 pixels
        /// higher on screen, one depth unit above the body.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X, TextureOffset.Y, FrameSize.X, FrameSize.Y), Color.White, 0f, Center, Scale, Se, Position.Z + Zdepth);

            // Goo cells are 16 by 9 pixels, starting 32 pixels right of the atlas offset. Row 1
            // picks the second 9-pixel strip and Frame picks the column, so frame 3 reads from x =
            // offset + 80.
            Row = 1;

            // Animate the goo
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y - 36), new Rectangle(TextureOffset.X + 32 + Frame * 16 , TextureOffset.Y + Row * 9 , 16, 9), colour, 0f, new Vector2(8, 5), Scale, Se, Position.Z + 1 + Zdepth);
            
            // Editor overlay: a translucent box the size of the footprint at scale 4, plus a
            // label.
            if (Game1.objectEditor.debugging == true)
            {
                spriteBatch.Draw(Game1.square, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(0, 0, (int)Size.X, (int)Size.Z), Color.White * 0.3f, 0, new Vector2(Size.X, Size.Z) / 2, 4, SpriteEffects.None, 5997);
                spriteBatch.DrawString(Game1.font0b, "Alchemy", new Vector2((int)Position.X, (int)Position.Z), Color.Black, 0f, Game1.font0b.MeasureString("Alchemy") / 2, 1, SpriteEffects.None, 5999.1f);
            }
            
   

            // Each ingredient is a 20 by 20 cell in the master tileset row at y 624, indexed by
            // its enum value, so ingredient 3 starts at x 60. Height is subtracted from Z to lift
            // the sprite up the screen. The depth offsets 24.4 to 21.1 keep the four sprites from
            // tying.
            if (ingredients.Count > 0)
            {
                if (inScale1 > 1)
                {
                    spriteBatch.Draw(Game1.masterTileset, new Vector2(inPositions1X, (inPositions1Z) - (inPositions1Y)), new Rectangle((int)ingredients[0] * 20, 624, 20, 20), Color.White, 0, new Vector2(10), inScale1, SpriteEffects.None, inPositions1Z + 24.4f);
                }
            }
            if (ingredients.Count > 1)
            {
                if (inScale2 > 1)
                {
                    spriteBatch.Draw(Game1.masterTileset, new Vector2(inPositions2X, (inPositions2Z) - (inPositions2Y)), new Rectangle((int)ingredients[1] * 20, 624, 20, 20), Color.White, 0, new Vector2(10), inScale2, SpriteEffects.None, inPositions2Z + 23.3f);
                }
            }
            if (ingredients.Count > 2)
            {
                if (inScale3 > 1)
                {
                    spriteBatch.Draw(Game1.masterTileset, new Vector2(inPositions3X, (inPositions3Z) - (inPositions3Y)), new Rectangle((int)ingredients[2] * 20, 624, 20, 20), Color.White, 0, new Vector2(10), inScale3, SpriteEffects.None, inPositions3Z + 22.2f);
                }
            }
            if (ingredients.Count > 3)
            {
                if (inScale4 > 1)
                {
                    spriteBatch.Draw(Game1.masterTileset, new Vector2(inPositions4X, (inPositions4Z) - (inPositions4Y)), new Rectangle((int)ingredients[3] * 20, 624, 20, 20), Color.White, 0, new Vector2(10), inScale4, SpriteEffects.None, inPositions4Z + 21.1f);
                }
            }
        }
        /// <summary>
        /// Editor placement preview at the given screen point: only a translucent footprint box and
        /// a label, with no sprite.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {

            spriteBatch.Draw(Game1.square, new Vector2((int)position.X, (int)position.Y), new Rectangle(0, 0, (int)Size.X, (int)Size.Z), Color.White * 0.3f, 0, new Vector2(Size.X, Size.Z) / 2, 4, SpriteEffects.None, 5999);
            spriteBatch.DrawString(Game1.font0b, "Alchemy", new Vector2((int)position.X, (int)position.Y), Color.Black, 0f, Game1.font0b.MeasureString("Alchemy") / 2, 1, SpriteEffects.None, 5999.1f);

        }

        /// <summary>
        /// Places all four ingredient sprites at the player's X and Z, 64 up and at scale 4, and
        /// puts the player into puppet mode with frame 5 and playerCounter primed for Update. Slots
        /// beyond the count of ingredients are animated but never drawn.
        /// </summary>
        public void ThrowIngredients()
        {
            inPositions1X = Game1.player.Position.X;
            inPositions2X = Game1.player.Position.X;
            inPositions3X = Game1.player.Position.X;
            inPositions4X = Game1.player.Position.X;
            inPositions1Z = Game1.player.Position.Z;
            inPositions2Z = Game1.player.Position.Z;
            inPositions3Z = Game1.player.Position.Z;
            inPositions4Z = Game1.player.Position.Z;
            inPositions1Y = 64;
            inPositions2Y = 64;
            inPositions3Y = 64;
            inPositions4Y = 64;
            inScale1 = 4;
            inScale2 = 4;
            inScale3 = 4;
            inScale4 = 4;

            Game1.player.PuppetMode = true;
            Game1.player.Se = SpriteEffects.None;
            Game1.player.PuppetFrame = 5;
          
            playerCounter = 1;
            playerTimer = -250;

            // Picks the puppet row from the facing direction; directions 2 and 4 share row 5, with
            // 4 mirrored.
            if (Game1.player.Direction == 1)
            {
                Game1.player.PuppetRow = 6;
            }
            else if (Game1.player.Direction == 3)
            {
                Game1.player.PuppetRow = 4;
            }
            else if (Game1.player.Direction == 2)
            {
                Game1.player.PuppetRow = 5;
            }
            else if (Game1.player.Direction == 4)
            {
                Game1.player.PuppetRow = 5;
                Game1.player.Se = SpriteEffects.FlipHorizontally;
            }

            // After 0.5 s the four throws are queued 0.5 s apart. Each moves its ingredient to the
            // pot at Z + 30 over 0.5 s, rises to height 120 in 0.25 s and reflects back down, and
            // shrinks to scale 1 over the second 0.25 s, with a splash when the shrink ends.
            tweener.Timer(0.5f, 0).OnComplete(delegate { 
            

                tweener.Tween(this, new { inPositions1X = Position.X, inPositions1Z = Position.Z + 30 }, 0.5f, 0).Ease(Ease.SineInOut);
                tweener.Tween(this, new { inPositions1Y = 120 }, 0.25f, 00).Ease(Ease.SineInOut).Repeat(1).Reflect();
                tweener.Tween(this, new { inScale1 = 1 }, 0.25f, 00 + 0.25f).Ease(Ease.SineInOut).OnComplete(delegate { splash(); });
                tweener.Tween(this, new { inPositions2X = Position.X, inPositions2Z = Position.Z + 30 }, 0.5f, 0.5f).Ease(Ease.SineInOut);
                tweener.Tween(this, new { inPositions2Y = 120 }, 0.25f, 0.5f).Ease(Ease.SineInOut).Repeat(1).Reflect();
                tweener.Tween(this, new { inScale2 = 1 }, 0.25f, 0.5f + 0.25f).Ease(Ease.SineInOut).OnComplete(delegate { splash(); });
                tweener.Tween(this, new { inPositions3X = Position.X, inPositions3Z = Position.Z + 30 }, 0.5f, 1).Ease(Ease.SineInOut);
                tweener.Tween(this, new { inPositions3Y = 120 }, 0.25f, 1).Ease(Ease.SineInOut).Repeat(1).Reflect();
                tweener.Tween(this, new { inScale3 = 1 }, 0.25f, 1 + 0.25f).Ease(Ease.SineInOut).OnComplete(delegate { splash(); });
                tweener.Tween(this, new { inPositions4X = Position.X, inPositions4Z = Position.Z + 30 }, 0.5f, 1.5f).Ease(Ease.SineInOut);
                tweener.Tween(this, new { inPositions4Y = 120 }, 0.25f, 1.5f).Ease(Ease.SineInOut).Repeat(1).Reflect();
                tweener.Tween(this, new { inScale4 = 1 }, 0.25f, 1.5f + 0.25f).Ease(Ease.SineInOut).OnComplete(delegate { splash(); });
                // Fires 1.75 s after the queue starts, as the fourth ingredient begins to shrink.
                // TryMakePotion clears ingredients, so Draw stops showing all of them from then
                // on.
                tweener.Timer(1.75f, 0).OnComplete(delegate { this.TryMakePotion(); });

            });
        }

        /// <summary>
        /// Landing sound, called when each shrink tween completes.
        /// </summary>
        public void splash()
        {
            Game1.playSoundCue("blank106");
        }

        /// <summary>
        /// Checks ten recipes in fixed order, Jar_Health through Jar_Speedster. A recipe matches
        /// when each of its first four ids appears anywhere in ingredients, so order and count are
        /// ignored: [A, A, B, C] matches A, B, C, D. A later match overwrites an earlier one, and
        /// no match gives Jar_Sludge. The method then clears ingredients, sets the tint target,
        /// jumps the bubble interval to 500 ms aiming at 10, and starts the 2000 ms potTimer.
        /// </summary>
        public void TryMakePotion()
        {
            bool found = false;
            item = EquipableItem.ItemList.Empty;

            for (int i = 0; i < 10; i++)
            {
                // Jar_Health is the default here, so it serves as the recipe for i = 0.
                int[] recipe = Game1.Globals.ReturnRecipe(EquipableItem.ItemList.Jar_Health);
                if (i == 1)
                {
                    recipe = Game1.Globals.ReturnRecipe(EquipableItem.ItemList.Jar_ArmorOrbs);
                }
                else if (i == 2)
                {
                    recipe = Game1.Globals.ReturnRecipe(EquipableItem.ItemList.Jar_BubbleShield);
                }
                else if (i == 3)
                {
                    recipe = Game1.Globals.ReturnRecipe(EquipableItem.ItemList.Jar_DoubleDamage);
                }
                else if (i == 4)
                {
                    recipe = Game1.Globals.ReturnRecipe(EquipableItem.ItemList.Jar_Fire);
                }
                else if (i == 5)
                {
                    recipe = Game1.Globals.ReturnRecipe(EquipableItem.ItemList.Jar_Ghost);
                }
                else if (i == 6)
                {
                    recipe = Game1.Globals.ReturnRecipe(EquipableItem.ItemList.Jar_ReduceCost);
                }
                else if (i == 7)
                {
                    recipe = Game1.Globals.ReturnRecipe(EquipableItem.ItemList.Jar_Resurrection);

                }
                else if (i == 8)
                {
                    recipe = Game1.Globals.ReturnRecipe(EquipableItem.ItemList.Jar_SlowTime);

                }
                else if (i == 9)
                {
                    recipe = Game1.Globals.ReturnRecipe(EquipableItem.ItemList.Jar_Speedster);

                }

                if (ingredients.Contains((EquipableItem.IngredientList)recipe[0])
                    && ingredients.Contains((EquipableItem.IngredientList)recipe[1])
                    && ingredients.Contains((EquipableItem.IngredientList)recipe[2])
                    && ingredients.Contains((EquipableItem.IngredientList)recipe[3])
                    )
                {

                    if (i == 0)
                    {
                        item = EquipableItem.ItemList.Jar_Health;
                    }
                    else if (i == 1)
                    {
                        item = EquipableItem.ItemList.Jar_ArmorOrbs;
                    }
                    else if (i == 2)
                    {
                        item = EquipableItem.ItemList.Jar_BubbleShield;
                    }
                    else if (i == 3)
                    {
                        item = EquipableItem.ItemList.Jar_DoubleDamage;
                    }
                    else if (i == 4)
                    {
                        item = EquipableItem.ItemList.Jar_Fire;
                    }
                    else if (i == 5)
                    {
                        item = EquipableItem.ItemList.Jar_Ghost;
                    }
                    else if (i == 6)
                    {
                        item = EquipableItem.ItemList.Jar_ReduceCost;
                    }
                    else if (i == 7)
                    {
                        item = EquipableItem.ItemList.Jar_Resurrection;

                    }
                    else if (i == 8)
                    {
                        item = EquipableItem.ItemList.Jar_SlowTime;

                    }
                    else if (i == 9)
                    {
                        item = EquipableItem.ItemList.Jar_Speedster;

                    }

                    found = true;
                }
            }

            if (found == false)
            {
                item = EquipableItem.ItemList.Jar_Sludge;
                found = true;
            }

            ingredients.Clear();

            if (found == true)
            {
                // Jar_ReduceCost has no branch below, so it keeps this default green.
                dColour = new Color(66, 240, 19);              
                if (item == EquipableItem.ItemList.Jar_Health)
                {
                    dColour = new Color(255, 80, 80);
                }
                else if (item == EquipableItem.ItemList.Jar_Sludge)
                {
                    dColour = new Color(209, 138, 38);
                }
                else if (item == EquipableItem.ItemList.Jar_Ghost)
                {
                    dColour = new Color(132, 127, 110);
                }
                else if (item == EquipableItem.ItemList.Jar_DoubleDamage)
                {
                    dColour = new Color(225, 200, 0);
                }
                else if (item == EquipableItem.ItemList.Jar_SlowTime)
                {
                    dColour = new Color(150, 0, 225);
                }
                else if (item == EquipableItem.ItemList.Jar_ArmorOrbs)
                {
                    dColour = new Color(0, 225, 207);
                }
                else if (item == EquipableItem.ItemList.Jar_Resurrection)
                {
                    dColour = new Color(232, 136, 200);
                }
                else if (item == EquipableItem.ItemList.Jar_Fire)
                {
                    dColour = new Color(240, 75, 41);
                }
                else if (item == EquipableItem.ItemList.Jar_BubbleShield)
                {
                    dColour = new Color(0, 38, 225);
                }
                else if (item == EquipableItem.ItemList.Jar_Speedster)
                {
                    dColour = new Color(248, 184, 72);
                }
                // The interval jumps to 500 ms, then the per-frame easing carries it toward 10 ms
                // for a burst of bubbles during the brew.
                DparticleEvery = 10;
                particleEvery = 500;
                potTimer = 2000;

            }
            else
            {
                Game1.player.PuppetMode = false;
                Game1.player.RemovePlayerControls = false;
            }
        }


        /// <summary>
        /// Counts the entries of ingredients equal to ei, giving 0 for an empty list; unlike recipe
        /// matching, this counts duplicates.
        /// </summary>
        public int IngredientsHowMany(EquipableItem.IngredientList ei)
        {
            int how = 0;
            for (int i = 0; i < ingredients.Count; i++)
            {
                if (ingredients[i] == ei)
                {
                    how++;
                }
            }
            return how;
        }

       

    }
}
