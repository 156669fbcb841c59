/*
 * Models a collectible that lies on the ground or flies, bounces and settles, then is picked up
 * for health or an ingredient chosen by IDNumber. Update runs one of four states in priority
 * order: shrinking into a pit, riding a grapple hook, resting on the ground, or airborne under
 * gravity. While airborne, CollisionX and CollisionZ push it out of solid grid tiles and moving
 * colliders after each axis move. Pickup goes through onCollision, either from contact or from a
 * player weapon hit routed by WeaponCollision. PitDieRegenSpot is a separate marker object that
 * only draws while the object editor is debugging.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
    /// <summary>
    /// Init must run before the item counts as resting, since it sets Stopped and records
    /// startPosition, the key later saved to Perma_Objects.
    /// </summary>
    public class PickUpItem : LevelObject
    {
        /// <summary>
        /// True while the item rests on the ground; false while it flies under the airborne physics
        /// in Update.
        /// </summary>
        public bool Stopped;
        /// <summary>
        /// A non-zero value means a grapple hook is carrying the item at this (X, Z) offset from
        /// the hook.
        /// </summary>
        public Vector2 grappleOffset = Vector2.Zero;
        /// <summary>
        /// Set once the item starts shrinking into a pit tile; it then skips every other Update
        /// branch until it dies.
        /// </summary>
        bool fallinginpit;
        /// <summary>
        /// Recomputed each Update from the tile under the item and read by Draw to choose the layer
        /// depth.
        /// </summary>
        bool underwater;
        Vector3 startPosition;
        /// <summary>
        /// Counts down once per Update, so a weapon hit cannot collect the item during roughly its
        /// first 30 updates.
        /// </summary>
        int colldelay = 30;
        /// <summary>
        /// Milliseconds until the next shine animation; the first wait is random in [2000, 5000),
        /// later ones in [3000, 6000).
        /// </summary>
        int shineyTimer = Game1.RandomNumber.Next(2000, 5000);

        /// <summary>
        /// Size is 12 x 8 x 10, so the collision code pushes the item 24 units (Size.X * 2) clear
        /// of an X wall and 20 units clear of a Z wall.
        /// </summary>
        public PickUpItem(Vector3 position)
        {
            Name = "PickUpItem";
            Position = position;
            Size = new Vector3(12, 8, 10);
            Collidable = true;
            Breakable = true;

            // In atlas mode the sprite's cell is looked up by file name in TextureOffsets;
            // otherwise a separate texture is loaded by name.
            if (Game1.USE_TAOS)
            {
                TextureOffset = Game1.TextureOffsets[Name + ".png"];
            }
            else
            {
                Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
            }
        }

        public override void Init()
        {
            Stopped = true;
            startPosition = Position;
        }

        /// <summary>
        /// Only a player weapon can collect the item, and only when it is near the ground (Y below
        /// 4) and colldelay has run out. The hit is forwarded as a collision with the global
        /// player.
        /// </summary>
        public override void WeaponCollision(int damage, WeaponTypes damageType)
        {
            if (damageType == WeaponTypes.Player && Position.Y < 4 && colldelay < 1)
            {
                onCollision("x", Game1.player);
            }
        }
        public override void onCollision(string xz, Player entity)
        {
            if (Alive)
            {
                // Items other than health need to be near the ground to be taken, while a health
                // pickup (IDNumber 0) can be grabbed in mid-air. In either case the global player
                // must not be in water; the entity argument is not consulted.
                if (Position.Y < 4 || IDNumber == 0)
                {
                    if (!Game1.player.InWater)
                    {
                        Alive = false;
                        // Only non-health items marked SaveToMap are recorded, keyed by level
                        // name, object name and the spawn position from Init, not the current
                        // position.
                        if (this.IDNumber != 0 && SaveToMap)
                        {
                            Game1.Perma_Objects.Add(new PermaListItem(Game1.CurrentLevel.Name, this.Name, this.startPosition, 0));
                        }
                        if (this.IDNumber != 0)
                        {
                            Game1.playSoundCue("pickUp");
                        }
                        // From here IDNumber picks the reward: 0 heals, 1 gives a Mushroom
                        // ingredient, 37 and 38 give items and show a GUI ticker, and any other
                        // value is cast straight to an IngredientList member.
                        if (IDNumber == 0) // HP
                        {
                            Game1.playSoundCue("heart");                            
                            // Heals two points and then clamps, so at 9 of 10 health the total
                            // becomes 11 and is cut back to 10.
                            Game1.player.Health += 2;
                            if (Game1.player.Health > Game1.player.MaxHealth)
                                Game1.player.Health = Game1.player.MaxHealth;
                        }

                        else if (IDNumber == 1) // Mushroom
                        {   
                            Game1.player.GiveIngredient(EquipableItem.IngredientList.Mushroom, 1, false);
                        }
                        else if (IDNumber == 37) // CanyonBone 
                        {
                            Game1.player.GiveItem(EquipableItem.ItemList.CanyonBone, true);
                            Game1.Gui.AddGuiTicker(EquipableItem.IngredientList.Bones, Game1.player.Count_CanyonBones);
                        }
                        else if (IDNumber == 38) // Gem
                        {
                            Game1.player.GiveItem(EquipableItem.ItemList.Ingred_Gem, true);
                            Game1.Gui.AddGuiTicker(EquipableItem.IngredientList.Gem, Game1.player.Count_Gems);
                        }
                        else // The rest of the ingredients
                        {
                            // This relies on IDNumber matching the numeric value of an
                            // IngredientList member.
                            Game1.player.GiveIngredient((EquipableItem.IngredientList)this.IDNumber, 1, false);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The tweener is advanced first so the Scale tween started on entering a pit progresses
        /// every frame, including the frames where the pit branch only checks Scale.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
            underwater = false;
            // Converts the position to grid column and row; (int)Position.X / 64 truncates toward
            // zero, so an X of -10 still maps to column 0.
            int px = (int)Position.X / 64;
            int pz = (int)Position.Z / 64;
            // Tile code 21 marks water here. The bounds check keeps the [row, column] lookup
            // inside the level grid.
            if (px > -1 && pz > -1 && px < Game1.CurrentLevel.Width && pz < Game1.CurrentLevel.Height &&
                Game1.CurrentLevel.Grid_Collision[pz, px] == 21)
            {
                underwater = true;
            }
            if (colldelay > 0)
                colldelay--;
            // These branches are exclusive and checked in order: pit fall, grapple carry, resting,
            // then airborne.
            if (fallinginpit)
            {
                // The item dies at half size, partway through the 0.2 second shrink tween.
                if (Scale < .5f)
                    Alive = false;
            }
            else if (grappleOffset != Vector2.Zero)
            {
                // Each GrappleHook found moves the item to the hook's X and Z plus the offset, at
                // height 0. If several hooks exist, the last one in the list wins.
                bool exists = false;
                for (int i = 0; i < Game1.Projectiles.Count; i++)
                {
                    if (Game1.Projectiles[i] is GrappleHook)
                    {
                        exists = true;
                        Position = new Vector3(Game1.Projectiles[i].Position.X + grappleOffset.X, 0, Game1.Projectiles[i].Position.Z + grappleOffset.Y);
                    }
                }
                // Once no hook remains, the item is placed on the player's position; grappleOffset
                // is left unchanged here.
                if (!exists)
                {
                    Position = Game1.player.Position;
                }
            }
            else if (Stopped)
            {
                px = (int)Position.X / 64;
                pz = (int)Position.Z / 64;
                if (px > -1 && pz > -1 && px < Game1.CurrentLevel.Width && pz < Game1.CurrentLevel.Height)
                {
                    // Only resting items check for pits: tile codes 27, 40, 21, 35 and 36 all
                    // start the fall, and 21 also spawns a water ripple.
                    if (Game1.CurrentLevel.Grid_Collision[pz, px] == 27 || Game1.CurrentLevel.Grid_Collision[pz, px] == 40 || Game1.CurrentLevel.Grid_Collision[pz, px] == 21 || Game1.CurrentLevel.Grid_Collision[pz, px] == 35 || Game1.CurrentLevel.Grid_Collision[pz, px] == 36)
                    {
                        if (Game1.CurrentLevel.Grid_Collision[pz, px] == 21)
                            Game1.Particles.Add(new WaterRipple(new Vector3(Position.X, 0, Position.Z), 3, 4f));
                        fallinginpit = true;
                        Game1.playSoundCue("hop_11");
                        tweener.Tween(this, new {Scale = 0f}, 0.2f, 0);
                    }
                }

                // Indoors the shine countdown is frozen, but Timer below still drives the idle
                // animation.
                if (!Game1.insideHouse)
                {
                    //sweeping shine effect
                    if (shineyTimer > 0)
                    {
                        shineyTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    }
                    else
                    {
                        // Starting the shine sets Frame to 3. Frames then advance every 40 ms
                        // through 9 and wrap to 0, about 280 ms of shine before idling resumes.
                        Timer = 0;
                        shineyTimer = Game1.RandomNumber.Next(3000, 6000);
                        Frame = 3;
                    }
                }

                // Frames 0 and 1 are the idle pair, swapped every 1000 ms; frames 2 to 9 are the
                // fast shine sequence.
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Frame < 2)
                {
                    if (Timer > 1000)
                    {
                        Timer = 0;
                        Frame++;
                        if (Frame > 1)
                        {
                            Frame = 0;
                        }
                    }
                }
                else
                {
                    if (Timer > 40)
                    {
                        Timer = 0;
                        Frame++;
                        if (Frame > 9)
                        {
                            Frame = 0;
                        }
                    }
                }

                // Within 30 units of the player, the angle of the player-to-item offset is turned
                // back into a vector and reversed. Adding it to Position moves the item toward the
                // player each update.
                if (GetDistanceToPlayer() < 30)
                {
                    float a = VectorToAngle(new Vector2(Position.X - Game1.player.Position.X, Position.Z - Game1.player.Position.Z));
                    Vector2 dir = AngleToVector(a);
                    dir *= -1;

                    Position += new Vector3(dir.X, 0, dir.Y);
                }
            }
            else
            {
                // Airborne items flip between frames 0 and 1 every 80 ms.
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Timer > 80)
                {
                    Timer = 0;
                    Frame++;
                    if (Frame > 1)
                    {
                        Frame = 0;
                    }
                }
                // Health drops float: friction is 0.05 and gravity 0.05 per frame down to about
                // -2. Other items use friction 0.1 and gravity 0.25 down to about -8. All rates
                // are scaled by TimeDelta.
                if (IDNumber == 0)
                {
                    if (Velocity.X > 0)
                        Velocity.X -= 0.05f * Game1.TimeDelta;
                    if (Velocity.X < 0)
                        Velocity.X += 0.05f * Game1.TimeDelta;
                    if (Velocity.Z > 0)
                        Velocity.Z -= 0.05f * Game1.TimeDelta;
                    if (Velocity.Z < 0)
                        Velocity.Z += 0.05f * Game1.TimeDelta;

                    // Snapping tiny speeds to zero stops friction from flipping the sign back and
                    // forth around zero.
                    if (Velocity.X > -0.05f && Velocity.X < 0.05f)
                        Velocity.X = 0;
                    if (Velocity.Z > -0.05f && Velocity.Z < 0.05f)
                        Velocity.Z = 0;

                    if (Velocity.Y > -2)
                        Velocity.Y -= 0.05f * Game1.TimeDelta;
                }
                else
                {
                    if (Velocity.X > 0)
                        Velocity.X -= 0.1f * Game1.TimeDelta;
                    if (Velocity.X < 0)
                        Velocity.X += 0.1f * Game1.TimeDelta;
                    if (Velocity.Z > 0)
                        Velocity.Z -= 0.1f * Game1.TimeDelta;
                    if (Velocity.Z < 0)
                        Velocity.Z += 0.1f * Game1.TimeDelta;

                    if (Velocity.X > -0.1f && Velocity.X < 0.1f)
                        Velocity.X = 0;
                    if (Velocity.Z > -0.1f && Velocity.Z < 0.1f)
                        Velocity.Z = 0;

                    if (Velocity.Y > -8)
                        Velocity.Y -= 0.25f * Game1.TimeDelta;
                }
                // X and Z are moved and resolved separately so each collision pass only corrects
                // its own axis.
                if (Velocity.X != 0)
                {
                    Position.X += Velocity.X * Game1.TimeDelta;
                    CollisionX();
                }
                if (!Stopped && Velocity.Z != 0 )
                {
                    Position.Z += Velocity.Z * Game1.TimeDelta;
                    CollisionZ();
                }

                Position.Y += Velocity.Y * Game1.TimeDelta;

                // Hitting the ground faster than -3 bounces the item back at half speed: -6
                // becomes +3. Slower landings settle it and set Stopped. Health drops cap near -2,
                // so unless launched faster they settle on first contact.
                if (Position.Y < 0)
                {
                    if (Velocity.Y < -3)
                    {
                        Velocity.Y *= -0.5f;
                        Position.Y = 0;
                    }
                    else
                    {
                        Position.Y = 0;
                        Stopped = true;
                        Frame = 1;
                    }
                }
            }
        }

        /// <summary>
        /// The sheet has one 16-pixel row per IDNumber and one 16-pixel column per Frame, offset by
        /// TextureOffset.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            if (Alive)
            {
                // While carried by a grapple, height is ignored and the layer depth is raised by
                // 32 over the normal Z-based value.
                if (grappleOffset != Vector2.Zero)
                {
                    spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + Frame * 16, TextureOffset.Y + IDNumber * 16, 16, 16),
                        Color.White, 0, new Vector2(8, 12), Scale, 0, Position.Z + 32 + Zdepth);
                }
                else
                {
                    // Normally the screen Y is Z minus height, so the sprite rises as it bounces.
                    // Layer depth follows Z, except underwater items use a small fixed depth near
                    // 3.
                    float cz = Position.Z + Zdepth;
                    if (underwater == true)
                    {
                        cz = 3 + Zdepth / 100;
                    }
                    spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + Frame * 16, TextureOffset.Y + IDNumber * 16, 16, 16),
                        Color.White, 0, new Vector2(8, 12), Scale, 0, cz);
                }
                // The shadow uses the column-2 cell of the item's row, drawn at ground level at
                // 30% opacity with a fixed depth of 3.02.
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + 32, TextureOffset.Y + IDNumber * 16, 16, 16),
                        Color.White * .3f, 0, new Vector2(8, 12), Scale, 0, 3.02f);
            }
        }
        /// <summary>
        /// Draws the first frame at 4x scale at the given screen point, with layer depth taken from
        /// the mouse's vertical position offset by the camera centre minus 360.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            //Preview method for object editor
            int backgroundOffset = (int)Game1.Camera.Center.Y - 360;
            float mouse = (backgroundOffset + Input.MousePosition.Y);
            if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
            {
                mouse = mouse / 64f * 64f;
            }
            mouse = mouse / 4f * 4f;
            spriteBatch.Draw(Sprite, new Vector2((int)position.X, (int)position.Y), new Rectangle(TextureOffset.X, TextureOffset.Y + IDNumber * 16, 16, 16), Color.White, 0, new Vector2(8, 12), 4, 0, mouse);
        }

        #region Collisions
        /// <summary>
        /// Scans a 3 x 3 block of cells around the item, clipped to the grid, and pushes it out
        /// along X from each solid tile it overlaps, zeroing Velocity.X.
        /// </summary>
        public override void CollisionX()
        {
            int maxcellsy = Game1.CurrentLevel.Grid_Collision.GetLength(0);
            int maxcellsx = Game1.CurrentLevel.Grid_Collision.GetLength(1);

            // maxCellX and maxCellZ are exclusive bounds. For an X of 200 (cell 3), columns 2 to 4
            // are scanned.
            int minCellX = (int)(Position.X / 64) - 1;
            int maxCellX = (int)(Position.X / 64) + 2;
            int minCellZ = (int)(Position.Z / 64) - 1;
            int maxCellZ = (int)(Position.Z / 64) + 2;
            if (minCellX < 0) minCellX = 0;
            if (maxCellX > maxcellsx) maxCellX = maxcellsx;
            if (minCellZ < 0) minCellZ = 0;
            if (maxCellZ > maxcellsy) maxCellZ = maxcellsy;

            Rectangle hitter;
            // The item's rectangle is taken once for the whole grid pass, so each tile is tested
            // against the position from before any push in this pass.
            Rectangle me = GetRectangle();
            for (int y = minCellZ; y < maxCellZ; y++)
            {
                for (int x = minCellX; x < maxCellX; x++)
                {
                    if (Game1.CurrentLevel.Grid_Collision[y, x] > 0)
                    {
                        // Tile codes 1 to 9 are solid shapes within a 64-unit cell: 1 full, 2 top
                        // half, 3 right half, 4 bottom half, 5 left half, and 6 to 9 the top-left,
                        // top-right, bottom-right and bottom-left quarters.
                        if (Game1.CurrentLevel.Grid_Collision[y, x] == 1)
                        {
                            hitter = new Rectangle((x * 64), (y * 64), 64, 64);
                            if (me.Intersects(hitter))
                            {
                                // The item is pushed to whichever side of the shape's centre it is
                                // on, plus 24 units. For a full tile at column 3 (192 to 256), an
                                // X of 250 lies past 224 and becomes 280.
                                if (Position.X > (x * 64) + 32)
                                    Position.X = (x * 64) + 64 + (int)Size.X * 2;
                                else
                                    Position.X = (x * 64) - (int)Size.X * 2;
                                Velocity.X = 0;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 2)
                        {
                            hitter = new Rectangle((x * 64), (y * 64), 64, 32);
                            if (me.Intersects(hitter))
                            {
                                if (Position.X > (x * 64) + 32)
                                    Position.X = (x * 64) + 64 + (int)Size.X * 2;
                                else
                                    Position.X = (x * 64) - (int)Size.X * 2;
                                Velocity.X = 0;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 3)
                        {
                            // Right-half shapes span 32 to 64 within the cell, so their centre
                            // test uses 48 and the left-side push lands at 32 minus the margin.
                            hitter = new Rectangle((x * 64) + 32, (y * 64), 32, 64);
                            if (me.Intersects(hitter))
                            {
                                if (Position.X > (x * 64) + 48)
                                    Position.X = (x * 64) + 64 + (int)Size.X * 2;
                                else
                                    Position.X = (x * 64) + 32 - (int)Size.X * 2;
                                Velocity.X = 0;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 4)
                        {
                            hitter = new Rectangle((x * 64), (y * 64) + 32, 64, 32);
                            if (me.Intersects(hitter))
                            {
                                if (Position.X > (x * 64) + 32)
                                    Position.X = (x * 64) + 64 + (int)Size.X * 2;
                                else
                                    Position.X = (x * 64) - (int)Size.X * 2;
                                Velocity.X = 0;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 5)
                        {
                            // Left-half shapes span 0 to 32, so the centre is at 16 and the
                            // right-side push ends at 32 plus the margin.
                            hitter = new Rectangle((x * 64), (y * 64), 32, 64);
                            if (me.Intersects(hitter))
                            {
                                if (Position.X > (x * 64) + 16)
                                    Position.X = (x * 64) + 32 + (int)Size.X * 2;
                                else
                                    Position.X = (x * 64) - (int)Size.X * 2;
                                Velocity.X = 0;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 6)
                        {
                            hitter = new Rectangle((x * 64), (y * 64), 32, 32);
                            if (me.Intersects(hitter))
                            {
                                if (Position.X > (x * 64) + 16)
                                    Position.X = (x * 64) + 32 + (int)Size.X * 2;
                                else
                                    Position.X = (x * 64) - (int)Size.X * 2;
                                Velocity.X = 0;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 7)
                        {
                            hitter = new Rectangle((x * 64) + 32, (y * 64), 32, 32);
                            if (me.Intersects(hitter))
                            {
                                if (Position.X > (x * 64) + 48)
                                    Position.X = (x * 64) + 64 + (int)Size.X * 2;
                                else
                                    Position.X = (x * 64) + 32 - (int)Size.X * 2;
                                Velocity.X = 0;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 8)
                        {
                            hitter = new Rectangle((x * 64) + 32, (y * 64) + 32, 32, 32);
                            if (me.Intersects(hitter))
                            {
                                if (Position.X > (x * 64) + 48)
                                    Position.X = (x * 64) + 64 + (int)Size.X * 2;
                                else
                                    Position.X = (x * 64) + 32 - (int)Size.X * 2;
                                Velocity.X = 0;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 9)
                        {
                            hitter = new Rectangle((x * 64), (y * 64) + 32, 32, 32);
                            if (me.Intersects(hitter))
                            {
                                if (Position.X > (x * 64) + 16)
                                    Position.X = (x * 64) + 32 + (int)Size.X * 2;
                                else
                                    Position.X = (x * 64) - (int)Size.X * 2;
                                Velocity.X = 0;
                            }
                        }
                    }
                }
            }
            //if Collision with moving obstacles
            me = GetRectangle();
            // Each moving collider rectangle pushes the item out past its nearer X edge by Size.X
            // * 2 and stops horizontal motion.
            foreach (Rectangle collider in Game1.CurrentLevel.Coll_Anims)
            {
                if (collider.Intersects(me) == true)
                {
                    if (Position.X > collider.X + (collider.Width / 2))
                        Position.X = collider.Right + Size.X * 2;
                    else
                        Position.X = collider.X - Size.X * 2;

                    Velocity.X = 0;
                }
            }
        }

        /// <summary>
        /// Same 3 x 3 scan as CollisionX, but it resolves along Z using each shape's vertical
        /// extent within the cell and zeroes Velocity.Z.
        /// </summary>
        public override void CollisionZ()
        {
            int maxcellsy = Game1.CurrentLevel.Grid_Collision.GetLength(0);
            int maxcellsx = Game1.CurrentLevel.Grid_Collision.GetLength(1);

            int minCellX = (int)(Position.X / 64) - 1;
            int maxCellX = (int)(Position.X / 64) + 2;
            int minCellZ = (int)(Position.Z / 64) - 1;
            int maxCellZ = (int)(Position.Z / 64) + 2;
            if (minCellX < 0) minCellX = 0;
            if (maxCellX > maxcellsx) maxCellX = maxcellsx;
            if (minCellZ < 0) minCellZ = 0;
            if (maxCellZ > maxcellsy) maxCellZ = maxcellsy;

            Rectangle hitter;
            Rectangle me = GetRectangle();

            for (int y = minCellZ; y < maxCellZ; y++)
            {
                for (int x = minCellX; x < maxCellX; x++)
                {
                    if (Game1.CurrentLevel.Grid_Collision[y, x] > 0)
                    {
                        if (Game1.CurrentLevel.Grid_Collision[y, x] == 1)
                        {
                            hitter = new Rectangle((x * 64), (y * 64), 64, 64);
                            if (me.Intersects(hitter))
                            {
                                if (Position.Z > (y * 64) + 32)
                                    Position.Z = (y * 64) + 64 + (int)Size.Z * 2;
                                else
                                    Position.Z = (y * 64) - (int)Size.Z * 2;
                                Velocity.Z = 0;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 2)
                        {
                            hitter = new Rectangle((x * 64), (y * 64), 64, 32);
                            if (me.Intersects(hitter))
                            {
                                // A top-half shape covers rows 0 to 32 of the cell, so the centre
                                // test uses 16 and a push from below lands at 32 plus 20.
                                if (Position.Z > (y * 64) + 16)
                                    Position.Z = (y * 64) + 32 + (int)Size.Z * 2;
                                else
                                    Position.Z = (y * 64) - (int)Size.Z * 2;
                                Velocity.Z = 0;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 3)
                        {
                            hitter = new Rectangle((x * 64) + 32, (y * 64), 32, 64);
                            if (me.Intersects(hitter))
                            {
                                if (Position.Z > (y * 64) + 32)
                                    Position.Z = (y * 64) + 64 + (int)Size.Z * 2;
                                else
                                    Position.Z = (y * 64) - (int)Size.Z * 2;
                                Velocity.Z = 0;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 4)
                        {
                            hitter = new Rectangle((x * 64), (y * 64) + 32, 64, 32);
                            if (me.Intersects(hitter))
                            {
                                // A bottom-half shape covers rows 32 to 64, so items above the 48
                                // midpoint are pushed up to cell top plus 32 minus 20.
                                if (Position.Z > (y * 64) + 48)
                                    Position.Z = (y * 64) + 64 + (int)Size.Z * 2;
                                else
                                    Position.Z = (y * 64) + 32 - (int)Size.Z * 2;
                                Velocity.Z = 0;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 5)
                        {
                            hitter = new Rectangle((x * 64), (y * 64), 32, 64);
                            if (me.Intersects(hitter))
                            {
                                if (Position.Z > (y * 64) + 32)
                                    Position.Z = (y * 64) + 64 + (int)Size.Z * 2;
                                else
                                    Position.Z = (y * 64) - (int)Size.Z * 2;
                                Velocity.Z = 0;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 6)
                        {
                            hitter = new Rectangle((x * 64), (y * 64), 32, 32);
                            if (me.Intersects(hitter))
                            {
                                if (Position.Z > (y * 64) + 16)
                                    Position.Z = (y * 64) + 32 + (int)Size.Z * 2;
                                else
                                    Position.Z = (y * 64) - (int)Size.Z * 2;
                                Velocity.Z = 0;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 7)
                        {
                            hitter = new Rectangle((x * 64) + 32, (y * 64), 32, 32);
                            if (me.Intersects(hitter))
                            {
                                if (Position.Z > (y * 64) + 16)
                                    Position.Z = (y * 64) + 32 + (int)Size.Z * 2;
                                else
                                    Position.Z = (y * 64) - (int)Size.Z * 2;
                                Velocity.Z = 0;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 8)
                        {
                            hitter = new Rectangle((x * 64) + 32, (y * 64) + 32, 32, 32);
                            if (me.Intersects(hitter))
                            {
                                if (Position.Z > (y * 64) + 48)
                                    Position.Z = (y * 64) + 64 + (int)Size.Z * 2;
                                else
                                    Position.Z = (y * 64) + 32 - (int)Size.Z * 2;
                                Velocity.Z = 0;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 9)
                        {
                            hitter = new Rectangle((x * 64), (y * 64) + 32, 32, 32);
                            if (me.Intersects(hitter))
                            {
                                if (Position.Z > (y * 64) + 48)
                                    Position.Z = (y * 64) + 64 + (int)Size.Z * 2;
                                else
                                    Position.Z = (y * 64) + 32 - (int)Size.Z * 2;
                                Velocity.Z = 0;
                            }
                        }
                    }
                }
            }
            //if Collision with moving obstacles
            me = GetRectangle();
            // Moving colliders push the item past their nearer Z edge (top or bottom) by Size.Z *
            // 2 and stop its Z motion.
            foreach (Rectangle collider in Game1.CurrentLevel.Coll_Anims)
            {
                if (collider.Intersects(me) == true)
                {
                    if (Position.Z > collider.Y + (collider.Height / 2))
                        Position.Z = collider.Bottom + Size.Z * 2;
                    else
                        Position.Z = collider.Y - Size.Z * 2;

                    Velocity.Z = 0;
                }
            }
        }
        #endregion

    }
    /// <summary>
    /// Flat 16 x 16 marker object with no sprite, visible only as an editor overlay.
    /// </summary>
    public class PitDieRegenSpot : LevelObject
    {
        public PitDieRegenSpot(Vector3 position)
        {
            Name = "PitDieRegenSpot";
            Position = position;
            Size = new Vector3(16, 0, 16);
            TwoDimentional = true;
        }
        /// <summary>
        /// Draws nothing outside editor debugging. When shown, the 16-unit square is scaled 4x to
        /// 64 pixels, and the label is centred at Size * 2, the middle of that square.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            if (Game1.objectEditor.debugging)
            {
                spriteBatch.Draw(Game1.square, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(0, 0, (int)Size.X, (int)Size.Z),
                        Color.White * .3f, 0, Vector2.Zero, 4, 0, 5997);
                // The label's depth of 5999.1 sits above the square's 5997 so the text stays
                // readable over it.
                spriteBatch.DrawString(Game1.font0b, "PitDie\nRegen\nSpot", new Vector2((int)Position.X, (int)Position.Z) + new Vector2(Size.X * 2, Size.Z * 2), Color.Black, 0, Game1.font0b.MeasureString("PitDie\nRegen\nSpot") / 2, 3, 0, 5999.1f);
            }
        }
        /// <summary>
        /// The editor preview uses the same square and label at the cursor point, with the square
        /// at depth 5999, just under the text.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            //Preview method for object editor
            spriteBatch.Draw(Game1.square, new Vector2((int)position.X, (int)position.Y), new Rectangle(0, 0, (int)Size.X, (int)Size.Z),
                        Color.White * .3f, 0, Vector2.Zero, 4, 0, 5999);
            spriteBatch.DrawString(Game1.font0b, "PitDie\nRegen\nSpot", new Vector2((int)position.X, (int)position.Y) + new Vector2(Size.X * 2, Size.Z * 2), Color.Black, 0, Game1.font0b.MeasureString("PitDie\nRegen\nSpot") / 2, 3, 0, 5999.1f);
        }
    }
}
