/*
 * Models a dropped coin that is thrown with a velocity, slides and bounces on the tile grid, and
 * is collected when it touches the player or when a hammer hits it near the ground. Each frame,
 * Update picks one of three exclusive modes: shrinking into a pit, following a grapple hook while
 * grappleOffset is non-zero, or free physics. Free physics covers animation, wall collision
 * through CollisionX and CollisionZ, landing checks and the touch pickup test. The shared tweener
 * drives the pit shrink and is advanced first in every mode. Draw uses the same grappleOffset test
 * to choose a ground-level or a raised sprite, and the two-argument Draw renders an editor
 * preview.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
    public class Coin_PU : LevelObject
    {
        /// <summary>
        /// While non-zero, the coin is carried by a grapple hook at this X/Z offset from the hook;
        /// Update and Draw both use the zero test to pick the carried mode.
        /// </summary>
        public Vector2 grappleOffset = Vector2.Zero;

        /// <summary>
        /// Set on a gentle landing; afterwards friction, gravity and wall collision are skipped,
        /// and only the vertical step and the landing checks run.
        /// </summary>
        public bool Stopped;
        /// <summary>
        /// Set when the coin lands on a pit-type tile; the coin then only shrinks until Scale drops
        /// under .5 and it is removed.
        /// </summary>
        public bool fallinginpit;
        /// <summary>
        /// Counts grounded updates before touch pickup is allowed. It starts at 5 and drops by one
        /// per update while the coin is below height 4. Hammer pickup needs it under 2, so at least
        /// four such updates must pass first.
        /// </summary>
        int pcolldelay = 5;

        /// <summary>
        /// Starting velocity is damped to 80 percent. Timer begins between -300 and -200, so the
        /// first frame change waits about 280 to 380 ms of scaled time (Timer must exceed 80).
        /// Frame starts at a random one of the eight animation frames.
        /// </summary>
        public Coin_PU(Vector3 position, Vector3 velocity, bool save = true)
        {
            Name = "Coin_PU";

            Position = position;
            Velocity = velocity*.8f;
            Size = new Vector3(8, 8, 8);

            Zdepth = Game1.RandomFloat(0, 999, 1000f);
            Timer = Game1.RandomNumber.Next(-300, -200);
            SaveToMap = save;

            Frame = Game1.RandomNumber.Next(8);
            Breakable = true;
            Scale = 3.4f;

            // Spawn tile check: a coin created over tile code 1 or outside the level grid is
            // marked dead at once, so it never appears.
            int loc_x = (int)Position.X / 64;
            int loc_y = (int)Position.Z / 64;

            if (loc_x > -1 && loc_y > -1 && loc_x < Game1.CurrentLevel.Width && loc_y < Game1.CurrentLevel.Height)
            {
                if (Game1.CurrentLevel.Grid_Collision[loc_y, loc_x] == 1)
                    Alive = false;
            }
            else
                Alive = false;
        }

        /// <summary>
        /// Collects the coin only for hammer hits while it is near the ground (Y under 4) and after
        /// pcolldelay has fallen below 2; other weapons and airborne coins are ignored. Collection
        /// removes the coin, adds one gold and plays the coin sound.
        /// </summary>
        public override void WeaponCollision(int damage, WeaponTypes damageType)
        {
            if (damageType == WeaponTypes.Hammer && Position.Y < 4f && pcolldelay < 2)
            {
                Alive = false;

                Game1.player.ChangeGoldAmount(1);
                Game1.playSoundCue("coin");
            }
        }

        public override void Update(GameTime gameTime)
        {
            // The tween clock advances in every mode, so a pit shrink started by the landing code
            // keeps progressing.
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);

            // Pit mode: the tween started on landing takes Scale from 3.4 toward 0 over .2 s, and
            // the coin is removed once Scale passes below .5; nothing else updates meanwhile.
            if (fallinginpit)
            {
                if (Scale < .5f)
                    Alive = false;
            }

            else if (grappleOffset != Vector2.Zero)
            {
                // Each GrappleHook in the projectile list moves the coin to that hook's position
                // plus the offset, at ground height, so with several hooks the last one in the
                // list wins.
                bool foundHook = false;
                foreach (Projectile p in Game1.Projectiles)
                {
                    if (p is GrappleHook)
                    {
                        foundHook = true;
                        Position = new Vector3(p.Position.X + grappleOffset.X, 0, p.Position.Z + grappleOffset.Y);
                    }
                }

                // With no hook left, the coin jumps to the player's position, and the pickup test
                // below runs in the same update.
                if (!foundHook)
                {
                    Position = Game1.player.Position;
                }

                // The pickup box is centred on the coin and is six times its size: with Size 8 it
                // is 48 by 48, starting at X-24, Z-24. This carried path has no pickup delay.
                Rectangle player = Game1.player.GetRectangle();
                Rectangle coin = new Rectangle((int)Position.X - (int)Size.X * 3, (int)Position.Z - (int)Size.Z * 3,
                    (int)Size.X * 6, (int)Size.Z * 6);

                if (player.Intersects(coin))
                {
                    Alive = false;
                    Game1.player.ChangeGoldAmount(1);
                    Game1.playSoundCue("coin");
                }
            }

            else
            {
                // Frame animation: scaled milliseconds accumulate in Timer; once Timer passes 80
                // the frame advances, wrapping after frame 7.
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Timer > 80)
                {
                    Timer = 0;
                    Frame += 1;
                    if (Frame > 7)
                        Frame = 0;
                }

                if (!Stopped)
                {
                    // Friction pulls each horizontal component .1 per scaled frame toward zero and
                    // snaps it to zero inside ±.1; for example .25 becomes .15, then .05, then 0.
                    if (Velocity.X > 0) Velocity.X -= .1f * Game1.TimeDelta;
                    if (Velocity.X < 0) Velocity.X += .1f * Game1.TimeDelta;

                    if (Velocity.Z > 0) Velocity.Z -= .1f * Game1.TimeDelta;
                    if (Velocity.Z < 0) Velocity.Z += .1f * Game1.TimeDelta;

                    if (Velocity.X > -.1f && Velocity.X < .1f) Velocity.X = 0;
                    if (Velocity.Z > -.1f && Velocity.Z < .1f) Velocity.Z = 0;

                    // Gravity adds -.4 per scaled frame until vertical speed reaches -10.
                    if (Velocity.Y > -10) Velocity.Y -= .4f * Game1.TimeDelta;

                    // X and Z are moved and resolved separately, so each collision pass only
                    // pushes along its own axis; walls are ignored while the coin is at height 90
                    // or above.
                    if (Velocity.X != 0)
                    {
                        Position.X += Velocity.X * Game1.TimeDelta;
                        if (Position.Y < 90)
                            CollisionX();
                    }

                    if (Velocity.Z != 0)
                    {
                        Position.Z += Velocity.Z * Game1.TimeDelta;
                        if (Position.Y < 90)
                            CollisionZ();
                    }
                }

                // Vertical motion runs even when Stopped, so the landing checks below keep running
                // while downward velocity remains.
                Position.Y += Velocity.Y * Game1.TimeDelta;

                // Landing: height is clamped to the ground. A landing faster than -3 bounces or
                // falls into a pit; a slower one brings the coin to rest.
                if (Position.Y < 0)
                {
                    Position.Y = 0;
                    if (Velocity.Y < -3)
                    {
                        // Tile index is integer division by the 64-unit tile size; for example X
                        // 200, Z 130 gives column 3, row 2.
                        int loc_x = (int)Position.X / 64;
                        int loc_y = (int)Position.Z / 64;

                        // A fast landing outside the grid removes the coin.
                        if (loc_x > -1 && loc_y > -1 && loc_x < Game1.CurrentLevel.Width && loc_y < Game1.CurrentLevel.Height)
                        {
                            // Codes 27, 40, 35, 36 and 21 are handled as pits: the coin starts
                            // falling in and a .2 s tween shrinks Scale to 0. Code 21 also spawns
                            // a water ripple at the landing spot.
                            if (Game1.CurrentLevel.Grid_Collision[loc_y, loc_x] == 27 || Game1.CurrentLevel.Grid_Collision[loc_y, loc_x] == 40 ||
                                Game1.CurrentLevel.Grid_Collision[loc_y, loc_x] == 35 ||
                                Game1.CurrentLevel.Grid_Collision[loc_y, loc_x] == 36 || Game1.CurrentLevel.Grid_Collision[loc_y, loc_x] == 21)
                            {
                                if (Game1.CurrentLevel.Grid_Collision[loc_y, loc_x] == 21)
                                {
                                    Game1.Particles.Add(new WaterRipple(new Vector3(Position.X, 0, Position.Z), 3, 4f));
                                }

                                fallinginpit = true;
                                Game1.playSoundCue("hop_11");
                                tweener.Tween(this, new { Scale = 0f }, .2f);
                            }
                            else
                            {
                                // A bounce keeps half the speed with the sign reversed; for
                                // example landing at -8 rises at 4. Repeated bounces decay until a
                                // landing is slower than -3.
                                Velocity.Y *= -.5f;
                                Game1.playSoundCue("ding_2");
                            }

                        }
                        else
                            Alive = false;
                    }
                    else
                    {
                        // A slow landing stops horizontal motion for good. The pit test is
                        // repeated here, but a slow landing off the grid leaves the coin alive.
                        Stopped = true;
                        int loc_x = (int)Position.X / 64;
                        int loc_y = (int)Position.Z / 64;

                        if (loc_x > -1 && loc_y > -1 && loc_x < Game1.CurrentLevel.Width && loc_y < Game1.CurrentLevel.Height)
                        {
                            if (Game1.CurrentLevel.Grid_Collision[loc_y, loc_x] == 27 || Game1.CurrentLevel.Grid_Collision[loc_y, loc_x] == 40 ||
                                Game1.CurrentLevel.Grid_Collision[loc_y, loc_x] == 35 ||
                                Game1.CurrentLevel.Grid_Collision[loc_y, loc_x] == 36 || Game1.CurrentLevel.Grid_Collision[loc_y, loc_x] == 21)
                            {
                                fallinginpit = true;
                                Game1.playSoundCue("hop_11");
                                tweener.Tween(this, new { Scale = 0f }, .2f);
                            }
                        }
                    }
                }

                // Touch pickup works only near the ground and after pcolldelay has counted down.
                // The early return spends one grounded update per count, so a freshly dropped coin
                // is not taken on the frame it lands.
                if (Alive)
                    if (Position.Y < 4f)
                    {
                        if (pcolldelay > 0)
                        {
                            --pcolldelay;
                            return;
                        }

                        // Same 48 by 48 pickup box as in the carried path; collecting removes the
                        // coin, adds one gold and plays the coin sound.
                        Rectangle player = Game1.player.GetRectangle();
                        Rectangle coin = new Rectangle((int)Position.X - (int)Size.X * 3, (int)Position.Z - (int)Size.Z * 3,
                            (int)Size.X * 6, (int)Size.Z * 6);

                        if (player.Intersects(coin))
                        {
                            Alive = false;
                            Game1.player.ChangeGoldAmount(1);
                            Game1.playSoundCue("coin");
                        }
                    }
            }
        }

        /// <summary>
        /// The source frame is 13 by 15 at X 320 + Frame*13 on the tileset row at Y 176 (frame 3
        /// starts at 359), with origin (6, 12).
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            if (Alive)
            {
                // A carried coin is drawn at ground level with a layer depth 64 higher than a
                // grounded coin at the same Z. Otherwise the sprite is lifted by its height Y and
                // its depth is Z plus the random Zdepth.
                if (grappleOffset != Vector2.Zero)
                {
                    spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z),
                        new Rectangle(320 + Frame * 13, 176, 13, 15), Color.White, 0f, new Vector2(6, 12), Scale, SpriteEffects.None, (int)Position.Z + 64 + Zdepth);
                }

                else
                {
                    spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y),
                        new Rectangle(320 + Frame * 13, 176, 13, 15), Color.White, 0f, new Vector2(6, 12), Scale, SpriteEffects.None, (int)Position.Z + Zdepth);
                }
            }
        }

        /// <summary>
        /// Editor preview at a given screen position. Its layer depth comes from the camera centre
        /// and the mouse's vertical position rather than from the coin's Position, and its source
        /// rectangle steps by Row instead of Frame.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            float yfactor = (int)Game1.Camera.Center.Y - 360 + Input.MousePosition.Y;

            if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
            {
                yfactor = (yfactor / 64f) * 64f;
            }
            yfactor = (yfactor / 4f) * 4f;

            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)position.X, (int)position.Y),
            new Rectangle(320, 176 + Row * 13, 13, 14), Color.White, 0f, new Vector2(6, 11), Scale, SpriteEffects.None, yfactor);
        }

        #region Collision

        /// <summary>
        /// Resolves X movement against the 3 by 3 block of tiles around the coin, then against the
        /// level's Coll_Anims rectangles. Tile code 1 only stops X velocity and does not move the
        /// coin. Codes 2 to 9 are half or quarter tiles; on overlap the coin is placed 2*Size.X
        /// (16) beyond whichever side of the shape its centre is on, and X velocity is zeroed.
        /// </summary>
        public override void CollisionX()
        {
            int map_width = Game1.CurrentLevel.Grid_Collision.GetLength(0);
            int map_height = Game1.CurrentLevel.Grid_Collision.GetLength(1);

            // The scan covers one tile on each side, end exclusive: X 200 is column 3, so columns
            // 2 to 4 are tested. max_x is capped by the array's second dimension and max_z by its
            // first, matching the [z, x] indexing.
            int min_x = (int)(Position.X / 64f) - 1;
            int max_x = (int)(Position.X / 64f) + 2;
            int min_z = (int)(Position.Z / 64f) - 1;
            int max_z = (int)(Position.Z / 64f) + 2;

            if (min_x < 0)
                min_x = 0;

            if (max_x > map_height)
                max_x = map_height;

            if (min_z < 0)
                min_z = 0;

            if (max_z > map_width)
                max_z = map_width;

            Rectangle gridrect;
            // The coin rectangle is taken once before the scan, so every tile is tested against
            // the position from before any push in this pass.
            Rectangle coinRect = GetRectangle();

            for (int z = min_z; z < max_z; ++z)
            {
                for (int x = min_x; x < max_x; ++x)
                {
                    if (Game1.CurrentLevel.Grid_Collision[z, x] > 0)
                    {
                        if (Game1.CurrentLevel.Grid_Collision[z, x] == 1)
                        {
                            gridrect = new Rectangle(x * 64, z * 64, 64, 64);

                            if (coinRect.Intersects(gridrect))
                            {
                                Velocity.X = 0;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[z, x] == 2)
                        {
                            // Code 2 is the top half of the tile (64 by 32). A centre right of
                            // X+32 places the coin 16 past the tile's right edge; otherwise it
                            // goes 16 before the left edge.
                            gridrect = new Rectangle(x * 64, z * 64, 64, 32);

                            if (coinRect.Intersects(gridrect))
                            {
                                if (Position.X > (x * 64) + 32)
                                    Position.X = (x * 64) + 64 + (int)Size.X * 2;
                                else Position.X = (x * 64) - (int)Size.X * 2;
                                Velocity.X = 0;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[z, x] == 3)
                        {
                            // Code 3 is the right half (32 by 64 from X+32), split at X+48.
                            gridrect = new Rectangle(x * 64 + 32, z * 64, 32, 64);

                            if (coinRect.Intersects(gridrect))
                            {
                                if (Position.X > (x * 64) + 48)
                                    Position.X = (x * 64) + 64 + (int)Size.X * 2;
                                else Position.X = (x * 64) + 32 - (int)Size.X * 2;
                                Velocity.X = 0;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[z, x] == 4)
                        {
                            // Code 4 is the bottom half (64 by 32 from Z+32), split at X+32.
                            gridrect = new Rectangle(x * 64, z * 64 + 32, 64, 32);

                            if (coinRect.Intersects(gridrect))
                            {
                                if (Position.X > (x * 64) + 32)
                                    Position.X = (x * 64) + 64 + (int)Size.X * 2;
                                else Position.X = (x * 64) - (int)Size.X * 2;
                                Velocity.X = 0;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[z, x] == 5)
                        {
                            // Code 5 is the left half (32 by 64), split at X+16.
                            gridrect = new Rectangle(x * 64, z * 64, 32, 64);

                            if (coinRect.Intersects(gridrect))
                            {
                                if (Position.X > (x * 64) + 16)
                                    Position.X = (x * 64) + 32 + (int)Size.X * 2;
                                else Position.X = (x * 64) - (int)Size.X * 2;
                                Velocity.X = 0;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[z, x] == 6)
                        {
                            // Code 6 is the top-left quarter, split at X+16.
                            gridrect = new Rectangle(x * 64, z * 64, 32, 32);

                            if (coinRect.Intersects(gridrect))
                            {
                                if (Position.X > (x * 64) + 16)
                                    Position.X = (x * 64) + 32 + (int)Size.X * 2;
                                else Position.X = (x * 64) - (int)Size.X * 2;
                                Velocity.X = 0;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[z, x] == 7)
                        {
                            // Code 7 is the top-right quarter, split at X+48.
                            gridrect = new Rectangle(x * 64 + 32, z * 64, 32, 32);

                            if (coinRect.Intersects(gridrect))
                            {
                                if (Position.X > (x * 64) + 48)
                                    Position.X = (x * 64) + 64 + (int)Size.X * 2;
                                else Position.X = (x * 64) + 32 - (int)Size.X * 2;
                                Velocity.X = 0;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[z, x] == 8)
                        {
                            // Code 8 is the bottom-right quarter, split at X+48.
                            gridrect = new Rectangle(x * 64 + 32, z * 64 + 32, 32, 32);

                            if (coinRect.Intersects(gridrect))
                            {
                                if (Position.X > (x * 64) + 48)
                                    Position.X = (x * 64) + 64 + (int)Size.X * 2;
                                else Position.X = (x * 64) + 32 - (int)Size.X * 2;
                                Velocity.X = 0;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[z, x] == 9)
                        {
                            // Code 9 is the bottom-left quarter, split at X+16.
                            gridrect = new Rectangle(x * 64, z * 64 + 32, 32, 32);

                            if (coinRect.Intersects(gridrect))
                            {
                                if (Position.X > (x * 64) + 16)
                                    Position.X = (x * 64) + 32 + (int)Size.X * 2;
                                else Position.X = (x * 64) - (int)Size.X * 2;
                                Velocity.X = 0;
                            }
                        }
                    }
                }
            }

            // The rectangle is refreshed because the tile pass may have moved the coin. Each
            // intersecting Coll_Anims rectangle then pushes the coin 2*Size.X past the X edge on
            // the side of its centre.
            coinRect = GetRectangle();

            foreach (Rectangle rect in Game1.CurrentLevel.Coll_Anims)
            {
                if (rect.Intersects(coinRect))
                {
                    if (Position.X > rect.X + (rect.Width / 2))
                        Position.X = rect.Right + (Size.X * 2);
                    else Position.X = rect.X - (Size.X * 2);
                    Velocity.X = 0;
                }
            }
        }

        /// <summary>
        /// Mirror of CollisionX for Z: same scan window and tile shapes, but it pushes along Z
        /// using each shape's vertical extent and zeroes Z velocity. For code 2 in row 2 (tile Z
        /// 128), a centre at Z 150 is past the split at 144, so the coin moves to 128+32+16 = 176.
        /// </summary>
        public override void CollisionZ()
        {
            int map_width = Game1.CurrentLevel.Grid_Collision.GetLength(0);
            int map_height = Game1.CurrentLevel.Grid_Collision.GetLength(1);

            int min_x = (int)(Position.X / 64f) - 1;
            int max_x = (int)(Position.X / 64f) + 2;
            int min_z = (int)(Position.Z / 64f) - 1;
            int max_z = (int)(Position.Z / 64f) + 2;

            if (min_x < 0)
                min_x = 0;

            if (max_x > map_height)
                max_x = map_height;

            if (min_z < 0)
                min_z = 0;

            if (max_z > map_width)
                max_z = map_width;

            Rectangle gridrect;
            Rectangle coinRect = GetRectangle();

            for (int z = min_z; z < max_z; ++z)
            {
                for (int x = min_x; x < max_x; ++x)
                {
                    if (Game1.CurrentLevel.Grid_Collision[z, x] > 0)
                    {
                        if (Game1.CurrentLevel.Grid_Collision[z, x] == 1)
                        {
                            gridrect = new Rectangle(x * 64, z * 64, 64, 64);

                            if (coinRect.Intersects(gridrect))
                            {
                                Velocity.Z = 0;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[z, x] == 2)
                        {
                            gridrect = new Rectangle(x * 64, z * 64, 64, 32);

                            if (coinRect.Intersects(gridrect))
                            {
                                if (Position.Z > ((z * 64) + 16))
                                    Position.Z = (z * 64) + 32 + (int)Size.Z * 2;
                                else Position.Z = (z * 64) - (int)Size.Z * 2;
                                Velocity.Z = 0;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[z, x] == 3)
                        {
                            gridrect = new Rectangle(x * 64 + 32, z * 64, 32, 64);

                            if (coinRect.Intersects(gridrect))
                            {
                                if (Position.Z > ((z * 64) + 32))
                                    Position.Z = (z * 64) + 64 + (int)Size.Z * 2;
                                else Position.Z = (z * 64) - (int)Size.Z * 2;
                                Velocity.Z = 0;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[z, x] == 4)
                        {
                            gridrect = new Rectangle(x * 64, z * 64 + 32, 64, 32);

                            if (coinRect.Intersects(gridrect))
                            {
                                if (Position.Z > ((z * 64) + 48))
                                    Position.Z = (z * 64) + 64 + (int)Size.Z * 2;
                                else Position.Z = (z * 64) + 32 - (int)Size.Z * 2;
                                Velocity.Z = 0;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[z, x] == 5)
                        {
                            gridrect = new Rectangle(x * 64, z * 64, 32, 64);

                            if (coinRect.Intersects(gridrect))
                            {
                                if (Position.Z > ((z * 64) + 32))
                                    Position.Z = (z * 64) + 64 + (int)Size.Z * 2;
                                else Position.Z = (z * 64) - (int)Size.Z * 2;
                                Velocity.Z = 0;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[z, x] == 6)
                        {
                            gridrect = new Rectangle(x * 64, z * 64, 32, 32);

                            if (coinRect.Intersects(gridrect))
                            {
                                if (Position.Z > ((z * 64) + 16))
                                    Position.Z = (z * 64) + 32 + (int)Size.Z * 2;
                                else Position.Z = (z * 64) - (int)Size.Z * 2;
                                Velocity.Z = 0;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[z, x] == 7)
                        {
                            gridrect = new Rectangle(x * 64 + 32, z * 64, 32, 32);

                            if (coinRect.Intersects(gridrect))
                            {
                                if (Position.Z > ((z * 64) + 16))
                                    Position.Z = (z * 64) + 32 + (int)Size.Z * 2;
                                else Position.Z = (z * 64) - (int)Size.Z * 2;
                                Velocity.Z = 0;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[z, x] == 8)
                        {
                            gridrect = new Rectangle(x * 64 + 32, z * 64 + 32, 32, 32);

                            if (coinRect.Intersects(gridrect))
                            {
                                if (Position.Z > ((z * 64) + 48))
                                    Position.Z = (z * 64) + 64 + (int)Size.Z * 2;
                                else Position.Z = (z * 64) + 32 - (int)Size.Z * 2;
                                Velocity.Z = 0;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[z, x] == 9)
                        {
                            gridrect = new Rectangle(x * 64, z * 64 + 32, 32, 32);

                            if (coinRect.Intersects(gridrect))
                            {
                                if (Position.Z > ((z * 64) + 48))
                                    Position.Z = (z * 64) + 64 + (int)Size.Z * 2;
                                else Position.Z = (z * 64) + 32 - (int)Size.Z * 2;
                                Velocity.Z = 0;
                            }
                        }
                    }
                }
            }

            // Refreshed after the tile pass; Coll_Anims rectangles push along Z using their Y and
            // Bottom edges, split at the vertical centre.
            coinRect = GetRectangle();

            foreach (Rectangle rect in Game1.CurrentLevel.Coll_Anims)
            {
                if (rect.Intersects(coinRect))
                {
                    if (Position.Z > rect.Y + (rect.Height / 2))
                        Position.Z = rect.Bottom + (Size.Z * 2);
                    else Position.Z = rect.Y - (Size.Z * 2);
                    Velocity.Z = 0;
                }
            }
        }
        #endregion
    }
}
