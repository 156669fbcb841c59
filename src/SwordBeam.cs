/*
 * A straight-flying sword projectile that travels at a fixed height of 24, leaves a trail of light
 * orbs, and bursts in light and particles when it meets a wall or an enemy. On its first update it
 * checks an area just behind its spawn point, so an enemy already in reach is struck at once. Each
 * later update moves it on X then Z using its own tile collision. That collision snaps it to the
 * edge of the solid part of a tile and sets Stopped, and the next update turns Stopped into Die.
 * The constructor's repeating tweener timer spawns the trail, and Die cancels that timer.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class SwordBeam : Projectile
    {
        public SwordBeam(Vector3 position, Vector3 velocity)
        {
            Size = new Point(6, 6);
            // Height is forced to 24 whatever the spawn point's Y. The spawn orb below still uses
            // the passed position, 28 units back in Z.
            Position = new Vector3(position.X, 24f, position.Z);
            Velocity = velocity;

            Game1.playSoundCue("blank075");

            LightOrb LO = new LightOrb(position - new Vector3(0f, 0f, 28f));
            LO.scaleThis(Game1.RandomNumber.Next(6, 10), 0.2f, true, 0, 0f);
            Game1.Particles.Add(LO);

            // The sprite turns to face its travel: +90° for +X, -90° for -X, 180° for +Z. Motion
            // toward -Z, or no motion, keeps the default rotation.
            if (velocity.X > 0f) { Rotation = MathHelper.PiOver2; }
            else if (velocity.X < 0f) { Rotation = -MathHelper.PiOver2; }
            else if (velocity.Z > 0f) { Rotation = MathHelper.Pi; }
            bounce(6, 0.05f, 20, false);

            // Every 0.02 s of tweener time, repeating without end (-1), a faded light orb is
            // dropped at the beam's current position. Die cancels this so the trail stops.
            tweener.Timer(0.02f, 0f).Repeat(-1).OnComplete(delegate ()
            {
                LightOrb orb = new LightOrb(Position);
                orb.Alpha = 0.6f;
                orb.scaleThis(Game1.RandomNumber.Next(6, 10), 0.2f, true, 0, 0f);
                Game1.Particles.Add(orb);
            });
        }

        /// <summary>
        /// True only until the first Update, which runs the spawn-area enemy check once.
        /// </summary>
        bool doOnce = true;
        public override void Update(GameTime gameTime)
        {
            if (doOnce)     //assures that the sword contacts an enemy that is in range and not one that is out of range before damaging
            {
                doOnce = false;
                // The area is four sizes wide (24×24), centred two velocity steps behind the spawn
                // point. Example: at X=100 with velocity X=10, the box spans X 68 to 92.
                Rectangle checkArea = new Rectangle((int)Position.X - (int)Velocity.X * 2 - Size.X * 2, (int)Position.Z - (int)Velocity.Z * 2 - Size.Y * 2, Size.X * 4, Size.Y * 4);

                Rectangle eRec;
                for (int i = 0; i < Game1.CurrentLevel.Enemies.Count; i++)
                {
                    // Each enemy's box is centred on it in X at four times its X size. In Z it
                    // reaches six Z sizes up and two down, so it is eight Z sizes tall.
                    eRec = new Rectangle((int)Game1.CurrentLevel.Enemies[i].Position.X - (int)Game1.CurrentLevel.Enemies[i].Size.X * 2, (int)Game1.CurrentLevel.Enemies[i].Position.Z - (int)Game1.CurrentLevel.Enemies[i].Size.Z * 6, (int)Game1.CurrentLevel.Enemies[i].Size.X * 4, (int)Game1.CurrentLevel.Enemies[i].Size.Z * 8);

                    if (eRec.Intersects(checkArea))
                    {
                        // The loop keeps going after a hit, so every enemy overlapping the area
                        // takes 3 damage, and Die runs once for each hit.
                        Game1.CurrentLevel.Enemies[i].DamageMe(Position - Velocity, 3, 8f);
                        Die();
                    }
                }
            }

            // A wall hit from the previous update's collision ends the beam here, and nothing
            // moves during this update.
            if (Stopped) { Die(); }
            else
            {
                // Movement and the trail timer here are not scaled by TimeDelta, so the beam moves
                // its full velocity each update.
                tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
                Position.X += Velocity.X;
                CollisionX();
                // The Z step is skipped if the X step was blocked.
                if (!Stopped)
                {
                    Position.Z += Velocity.Z;
                    CollisionZ();
                }

                Rectangle bounds = GetRectangle();

                // Level objects are only checked if the beam is still Alive after the enemy check.
                EnemyCollision(bounds);
                if (Alive)
                    LevelObjectCollision(bounds);
            }

            // Leaving the level (width and height counted in 64-unit tiles) or fading below zero
            // alpha removes the beam without Die's effects.
            if (Position.X > Game1.CurrentLevel.Width * 64 || Position.X < 0f || Position.Z > Game1.CurrentLevel.Height * 64 || Position.Z < 0f || Alpha < 0f)
            {
                Alive = false;
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Frame selects 12-pixel-wide columns of a 12×20 sprite. Depth is Z plus a fixed
            // 1.675.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(833 + Frame * 12, 80, 12, 20), Color.White * Alpha, Rotation, new Vector2(6, 6), Scale, Se, Position.Z + 1.675f);
        }

        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
            // The light pass draws the same sprite at half white, one scale step larger, at depth
            // 0.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(833 + Frame * 12, 80, 12, 20), Color.White * .5f, Rotation, new Vector2(6, 6), Scale + 1f, Se, 0);
        }

        public override void Die()
        {
            LightOrb LO = new LightOrb(Position);
            Game1.makeParticleExplosion(Position, Color.White, 10, 10, 0.2f);

            // Next's upper bound is exclusive, so the orb's scale target is 10 to 14.
            LO.scaleThis(Game1.RandomNumber.Next(10, 15), 0.5f, true, 0, 0f);
            Game1.Particles.Add(LO);

            // Stops the repeating trail timer so no orbs spawn after death.
            tweener.Cancel();
            Game1.playSoundCue("blank078");
            // Spawns 50 glowing particles, each 1 to 3 units in size, with random upward and
            // sideways velocities and a random expansion.
            for (int i = 0; i < 50; i++)
            {
                P_RobParticle dust = new P_RobParticle(Position, new Vector3(Game1.RandomNumber.Next(1, 4)), Color.White, Game1.RandomFloat(40, 60, 10),
                                                       Game1.RandomFloat(70, 80, 10), Game1.RandomFloat(10, 40, 100), "Default", new Vector3(0f));
                dust.glow = true;
                dust.Velocity.Y = Game1.RandomFloat(10, 30, 10);
                dust.Velocity.Z = Game1.RandomFloat(-30, 30, 10);
                dust.Velocity.X = Game1.RandomFloat(-30, 30, 10);
                dust.glowAlpha = 1f;
                dust.glowScale = 8f;
                float a = Game1.RandomFloat(0, 1000, 1000);
                dust.expandOut(a, a, Game1.RandomFloat(40, 100, 10));
                Game1.Particles.Add(dust);
            }
            Game1.Particles.Add(new P_LightParticle(Position, new Vector3(Game1.RandomNumber.Next(4, 6)), Color.White, 0f, "Default"));
            Alive = false;
        }

        /// <summary>
        /// Snaps the beam out of any solid tile part its box overlaps, moving only X, and sets
        /// Stopped. Tiles are 64 units wide. Grid rows (i) run along Z and columns (j) along X.
        /// Codes 1 to 9 say which part of a tile is solid: 1 the whole tile, 2 the top half, 3 the
        /// right half, 4 the bottom half, 5 the left half, and 6 to 9 single quarters. Zero and any
        /// other value block nothing.
        /// </summary>
        public override void CollisionX()
        {
            int Rows = Game1.CurrentLevel.Grid_Collision.GetLength(0);
            int Cols = Game1.CurrentLevel.Grid_Collision.GetLength(1);

            // Scans from two tiles before to one tile after the beam's tile, because right and
            // bottom are exclusive, clamped to the grid. Example: X=300 lies in tile 4, so columns
            // 2 to 5 are scanned.
            int left = (int)(Position.X / 64f) - 2;
            int right = (int)(Position.X / 64f) + 2;
            int top = (int)(Position.Z / 64f) - 2;
            int bottom = (int)(Position.Z / 64f) + 2;

            if (left < 0) { left = 0; }
            if (right > Cols) { right = Cols; }
            if (top < 0) { top = 0; }
            if (bottom > Rows) { bottom = Rows; }


            Rectangle blockRect;
            // The box is 8×8 around the position and does not use Size.
            Rectangle unitRect = new Rectangle((int)Position.X - 4, (int)Position.Z - 4, 8, 8);

            for (int i = top; i < bottom; i++)
            {
                for (int j = left; j < right; j++)
                {
                    if (Game1.CurrentLevel.Grid_Collision[i, j] > 0)
                    {
                        if (Game1.CurrentLevel.Grid_Collision[i, j] == 1)
                        {
                            blockRect = new Rectangle(j * 64, i * 64, 64, 64);

                            if (unitRect.Intersects(blockRect))
                            {
                                // X is pushed to whichever vertical edge of the solid part is
                                // nearer: past the tile centre goes to the right edge, otherwise
                                // to the left.
                                if (Position.X > (j * 64) + (64 / 2))
                                {
                                    Position.X = (j * 64) + 64;
                                    Stopped = true;
                                }
                                else
                                {
                                    Position.X = (j * 64);
                                    Stopped = true;
                                }
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 2)
                        {
                            // The top half is full width, so the X split stays at the tile centre.
                            blockRect = new Rectangle(j * 64, i * 64, 64, 32);

                            if (unitRect.Intersects(blockRect))
                            {
                                if (Position.X > (j * 64) + (64 / 2))
                                {
                                    Position.X = (j * 64) + 64;
                                    Stopped = true;
                                }
                                else
                                {
                                    Position.X = (j * 64);
                                    Stopped = true;
                                }
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 3)
                        {
                            blockRect = new Rectangle(j * 64 + 32, i * 64, 32, 64);

                            if (unitRect.Intersects(blockRect))
                            {
                                // The right half spans 32 to 64 within the tile, so the split is
                                // at 48. Example: tile j=3 covers 192 to 256, and X=250 is past
                                // 240, so it snaps to 256.
                                if (Position.X > (j * 64) + 64 - (64 / 4))
                                {
                                    Position.X = (j * 64) + 64;
                                    Stopped = true;
                                }
                                else
                                {
                                    Position.X = (j * 64) + 32;
                                    Stopped = true;
                                }
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 4)
                        {
                            blockRect = new Rectangle(j * 64, i * 64 + 32, 64, 32);

                            if (unitRect.Intersects(blockRect))
                            {
                                if (Position.X > (j * 64) + (64 / 2))
                                {
                                    Position.X = (j * 64) + 64;
                                    Stopped = true;
                                }
                                else
                                {
                                    Position.X = (j * 64);
                                    Stopped = true;
                                }
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 5)
                        {
                            blockRect = new Rectangle(j * 64, i * 64, 32, 64);

                            if (unitRect.Intersects(blockRect))
                            {
                                // The left half spans 0 to 32, so the split is at 16 and the snap
                                // goes to 0 or 32.
                                if (Position.X > (j * 64) + (64 / 4))
                                {
                                    Position.X = (j * 64) + 32;
                                    Stopped = true;
                                }
                                else
                                {
                                    Position.X = (j * 64);
                                    Stopped = true;
                                }
                            }
                        }                        //upper left
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 6)
                        {
                            blockRect = new Rectangle(j * 64, i * 64, 32, 32);

                            if (unitRect.Intersects(blockRect))
                            {
                                if (Position.X > (j * 64) + (64 / 4))
                                {
                                    Position.X = (j * 64) + 32;
                                    Stopped = true;
                                }
                                else
                                {
                                    Position.X = (j * 64);
                                    Stopped = true;
                                }
                            }
                        }                        //upper right
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 7)
                        {
                            blockRect = new Rectangle(j * 64 + 32, i * 64, 32, 32);

                            if (unitRect.Intersects(blockRect))
                            {
                                // This quarter sits in the right half, so the split is at 48 as
                                // for code 3.
                                if (Position.X > (j * 64) + (64 / 4 * 3))
                                {
                                    Position.X = (j * 64) + 64;
                                    Stopped = true;
                                }
                                else
                                {
                                    Position.X = (j * 64) + 32;
                                    Stopped = true;
                                }
                            }
                        }                        //lower right
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 8)
                        {
                            blockRect = new Rectangle(j * 64 + 32, i * 64 + 32, 32, 32);

                            if (unitRect.Intersects(blockRect))
                            {
                                if (Position.X > (j * 64) + (64 / 4 * 3))
                                {
                                    Position.X = (j * 64) + 64;
                                    Stopped = true;
                                }
                                else
                                {
                                    Position.X = (j * 64) + 32;
                                    Stopped = true;
                                }
                            }
                        }                        //lower left
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 9)
                        {
                            blockRect = new Rectangle(j * 64, i * 64 + 32, 32, 32);

                            if (unitRect.Intersects(blockRect))
                            {
                                // This quarter sits in the left half, so the split is at 16.
                                if (Position.X > (j * 64) + (64 / 4))
                                {
                                    Position.X = (j * 64) + 32;
                                    Stopped = true;
                                }
                                else
                                {
                                    Position.X = (j * 64);
                                    Stopped = true;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same window, box and tile codes as CollisionX, but pushes Z to the nearer
        /// horizontal edge of the solid part and sets Stopped.
        /// </summary>
        public override void CollisionZ()
        {
            int Rows = Game1.CurrentLevel.Grid_Collision.GetLength(0);
            int Cols = Game1.CurrentLevel.Grid_Collision.GetLength(1);

            int left = (int)(Position.X / 64f) - 2;
            int right = (int)(Position.X / 64f) + 2;
            int top = (int)(Position.Z / 64f) - 2;
            int bottom = (int)(Position.Z / 64f) + 2;

            if (left < 0) { left = 0; }
            if (right > Cols) { right = Cols; }
            if (top < 0) { top = 0; }
            if (bottom > Rows) { bottom = Rows; }


            Rectangle blockRect;
            Rectangle unitRect = new Rectangle((int)Position.X - 4, (int)Position.Z - 4, 8, 8);

            for (int i = top; i < bottom; i++)
            {
                for (int j = left; j < right; j++)
                {
                    if (Game1.CurrentLevel.Grid_Collision[i, j] > 0)
                    {
                        if (Game1.CurrentLevel.Grid_Collision[i, j] == 1)
                        {
                            blockRect = new Rectangle(j * 64, i * 64, 64, 64);

                            if (unitRect.Intersects(blockRect))
                            {
                                // A full tile splits at its centre, snapping to the top or bottom
                                // edge.
                                if (Position.Z > (i * 64) + (64 / 2))
                                {
                                    Position.Z = (i * 64) + 64;
                                    Stopped = true;
                                }
                                else
                                {
                                    Position.Z = (i * 64);
                                    Stopped = true;
                                }
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 2)
                        {
                            blockRect = new Rectangle(j * 64, i * 64, 64, 32);

                            if (unitRect.Intersects(blockRect))
                            {
                                // The top half spans Z 0 to 32, so the split is at 16. Example:
                                // row i=2 starts at 128, and Z=150 is past 144, so it snaps to
                                // 160.
                                if (Position.Z > (i * 64) + (64 / 4))
                                {
                                    Position.Z = (i * 64) + 32;
                                    Stopped = true;
                                }
                                else
                                {
                                    Position.Z = (i * 64);
                                    Stopped = true;
                                }
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 3)
                        {
                            blockRect = new Rectangle(j * 64 + 32, i * 64, 32, 64);

                            if (unitRect.Intersects(blockRect))
                            {
                                // The right half spans the full height, so the Z split is at the
                                // tile centre.
                                if (Position.Z > (i * 64) + (64 / 2))
                                {
                                    Stopped = true;
                                    Position.Z = (i * 64) + 64;
                                }
                                else
                                {
                                    Stopped = true;
                                    Position.Z = (i * 64);
                                }
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 4)
                        {
                            blockRect = new Rectangle(j * 64, i * 64 + 32, 64, 32);

                            if (unitRect.Intersects(blockRect))
                            {
                                // The bottom half spans Z 32 to 64, so the split is at 48 and the
                                // snap goes to 32 or 64.
                                if (Position.Z > (i * 64) + (64 / 4) * 3)
                                {
                                    Position.Z = (i * 64) + 64;
                                    Stopped = true;
                                }
                                else
                                {
                                    Position.Z = (i * 64) + 32;
                                    Stopped = true;
                                }
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 5)
                        {
                            blockRect = new Rectangle(j * 64, i * 64, 32, 64);

                            if (unitRect.Intersects(blockRect))
                            {
                                if (Position.Z > (i * 64) + (64 / 2))
                                {
                                    Position.Z = (i * 64) + 64;
                                    Stopped = true;
                                }
                                else
                                {
                                    Position.Z = (i * 64);
                                    Stopped = true;
                                }
                            }
                        }                        //upper left 
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 6)
                        {
                            blockRect = new Rectangle(j * 64, i * 64, 32, 32);

                            if (unitRect.Intersects(blockRect))
                            {
                                if (Position.Z > (i * 64) + (64 / 4))
                                {
                                    Position.Z = (i * 64) + 32;
                                    Stopped = true;
                                }
                                else
                                {
                                    Position.Z = (i * 64);
                                    Stopped = true;
                                }
                            }
                        }                        //upper right
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 7)
                        {
                            blockRect = new Rectangle(j * 64 + 32, i * 64, 32, 32);

                            if (unitRect.Intersects(blockRect))
                            {
                                // The upper-right quarter spans Z 0 to 32, like the top half.
                                if (Position.Z > (i * 64) + (64 / 4))
                                {
                                    Position.Z = (i * 64) + 32;
                                    Stopped = true;
                                }
                                else
                                {
                                    Position.Z = (i * 64);
                                    Stopped = true;
                                }
                            }
                        }                        //lower right
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 8)
                        {
                            blockRect = new Rectangle(j * 64 + 32, i * 64 + 32, 32, 32);

                            if (unitRect.Intersects(blockRect))
                            {
                                if (Position.Z > (i * 64) + (64 / 4 * 3))
                                {
                                    Position.Z = (i * 64) + 64;
                                    Stopped = true;
                                }
                                else
                                {
                                    Position.Z = (i * 64) + 32;
                                    Stopped = true;
                                }
                            }
                        }                        //lower left
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 9)
                        {
                            blockRect = new Rectangle(j * 64, i * 64 + 32, 32, 32);

                            if (unitRect.Intersects(blockRect))
                            {
                                // The lower-left quarter spans Z 32 to 64, so the split is at 48.
                                if (Position.Z > (i * 64) + (64 / 4 * 3))
                                {
                                    Position.Z = (i * 64) + 64;
                                    Stopped = true;
                                }
                                else
                                {
                                    Position.Z = (i * 64) + 32;
                                    Stopped = true;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
