/*
 * A thrown bone flies out, slows to a halt, then flies back to its launch point and is removed,
 * calling the player's DamageMe if it touches the player on the way. Its Update replaces the base
 * one. It advances the tweener, moves by the whole Velocity, steps a four-frame animation, runs a
 * two-stage out-and-back cycle and tests the player's box. A Stopped flag, which its
 * tile-collision overrides set, makes the next Update call Die. Die clears Alive and throws one
 * giblet. startX picks the sprite column in the shared tileset; the values 600 and 664 also change
 * the particles and the giblet.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class Skeleton_Bone : Projectile
    {
        /// <summary>
        /// This is the left edge in pixels of the first animation frame in tileset row 448, and the
        /// later frames follow every 16 pixels.
        /// </summary>
        int startX = 536;
        /// <summary>
        /// It counts down once per update and stops at -1.
        /// </summary>
        int ignoreCollision = 0;
        /// <summary>
        /// Milliseconds spent in stage 0; slowing starts once this passes 200.
        /// </summary>
        int waitBeforeSlowdown = 0;
        /// <summary>
        /// Stage 0 covers flying out and slowing down; stage 1 covers flying back.
        /// </summary>
        int stage = 0;
        /// <summary>
        /// The return velocity at full speed is the launch velocity reversed at 90%: (8,0,0) gives
        /// (-7.2,0,0).
        /// </summary>
        Vector3 originalVelocity;
        /// <summary>
        /// Rises from 0 toward 1 by 0.01 per stage-1 update and scales originalVelocity.
        /// </summary>
        float returnSpeed = 0;
        public Skeleton_Bone(Vector3 position, Vector3 velocity, int startx=536)
            : base()
        {
            // Size 4 gives the 16x16 GetRectangle box used for the player hit test.
            Size = new Point(4, 4);
            Position = position;
            StartPosition = position;
            Velocity = velocity;
            originalVelocity = velocity * -0.9f;
            startX = startx;
            // Rotation follows AngleToVector's convention: +X is Pi/2, -X is -Pi/2 and +Z is Pi.
            // Motion toward -Z, or no motion, keeps 0. X is checked first, so a diagonal throw
            // faces sideways.
            if (velocity.X > 0)
            {
                Rotation = MathHelper.PiOver2;
            }
            else if (velocity.X < 0)
            {
                Rotation = -MathHelper.PiOver2;
            }
            else if (velocity.Z > 0)
            {
                Rotation = MathHelper.Pi;
            }

            // This endless pulse moves Scale between its resting 4 and 5.2, one leg every 0.1.
            bounce(5.2f, 0.1f, 1, true);
        }
        /// <summary>
        /// It never calls base.Update, so it advances the tweener itself and moves by all of
        /// Velocity, Y included, in a single step.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
            // A stop flagged earlier becomes a death here. The bounds check at the end still runs
            // either way.
            if (Stopped)
            {
                Die();
            }
            else
            {
                Position += Velocity;

            

                // Timer adds whole milliseconds. Each time it passes 55, the frame advances and
                // Timer restarts at 0, so leftover time is dropped. Frames run 0 to 3, and the
                // sound plays each time frame 3 wraps back to 0.
                Timer += gameTime.ElapsedGameTime.Milliseconds;
                if (Timer > 55)
                {
                    // The 600 variant emits two fire particles and one dust particle per animation
                    // step, each offset by -12 to 11 pixels on X and Z, because Next excludes its
                    // upper bound.
                    if (startX == 600)
                    {
                        Game1.Particles.Add(new P_Fire(Position + new Vector3(Game1.RandomNumber.Next(-12, 12), 0, Game1.RandomNumber.Next(-12, 12)), new Vector3(Game1.RandomFloat(-100, 100, 100),
                    Game1.RandomFloat(10, 200, 100),
                    Game1.RandomFloat(-100, 100, 100)), 0));

                        Game1.Particles.Add(new P_Fire(Position + new Vector3(Game1.RandomNumber.Next(-12, 12), 0, Game1.RandomNumber.Next(-12, 12)), new Vector3(Game1.RandomFloat(-100, 100, 100),
                          Game1.RandomFloat(10, 200, 100),
                          Game1.RandomFloat(-100, 100, 100)), 0));

                        Game1.Particles.Add(new P_Dust(Position + new Vector3(Game1.RandomNumber.Next(-12, 12), 0, Game1.RandomNumber.Next(-12, 12)), new Vector3(Game1.RandomFloat(-100, 100, 100),
                           Game1.RandomFloat(10, 200, 100),
                           Game1.RandomFloat(-100, 100, 100)), new Vector3(1f, 0, 1), new Color(255, 200, 100), 1, 0));
                    }
                    Timer = 0;
                    Frame++;
                    if (Frame > 3)
                    {
                        Frame = 0;
                        Game1.playSoundCue("blank037", Position);
                    }
                }

                // Stage 0 keeps full speed for the first 200 ms, then cuts speed by 4% per update.
                // From a speed of 8, 8*0.96^n first drops below 1 at n = 51 slowed updates. The
                // threshold check runs even before slowing starts, so a bone launched at under 1
                // pixel per update on both X and Z turns round at once.
                if (stage == 0)
                {
                    waitBeforeSlowdown += gameTime.ElapsedGameTime.Milliseconds;
                    if (waitBeforeSlowdown > 200)
                    {
                        Velocity*=0.96f;
                    }
                    if (Velocity.X < 1 && Velocity.X > -1 && Velocity.Z < 1 && Velocity.Z > -1)
                    {
                        // Zeroing all of Velocity also clears any Y motion before the return leg.
                        stage = 1;
                        Velocity = Vector3.Zero;
                    }
                }
                else if (stage == 1)
                {
                    // Velocity is rebuilt each update as originalVelocity times returnSpeed. The
                    // return therefore speeds up over about 100 updates to 90% of the launch speed
                    // and then holds there. The new value is applied by the next update's move.
                    if (returnSpeed < 1)
                    {
                        returnSpeed += 0.01f;
                        Velocity = originalVelocity*returnSpeed;
                    }
                    // The bone dies once its centre is strictly within 16 pixels of the launch
                    // point on both X and Z; Y plays no part.
                    if (Position.X > StartPosition.X - 16 && Position.X < StartPosition.X + 16 &&
                        Position.Z > StartPosition.Z - 16 && Position.Z < StartPosition.Z + 16)
                    {
                        Die();
                    }
                }

                if (ignoreCollision > -1)
                {
                    ignoreCollision--;
                }

                // On player contact, Die runs first; it does nothing if the bone already died this
                // update. The hit sound and one point of damage follow, with the hit placed at the
                // bone's previous position, Position - Velocity.
                Rectangle pRect = Game1.player.GetRectangle();
                Rectangle trect = GetRectangle();

                if (pRect.Intersects(trect))
                {
                    Die();
                    Game1.playSoundCue("damage_14");
                    Game1.player.DamageMe(this.Position - this.Velocity, 1,8f,false);

                }
            }
            // Leaving the level rectangle, whose Width and Height are in 64-pixel tiles, or fading
            // below zero alpha clears Alive without calling Die, so no giblet is thrown.
            if (Position.X > Game1.CurrentLevel.Width * 64 || Position.X < 0 || Position.Z > Game1.CurrentLevel.Height * 64 || Position.Z < 0 || Alpha < 0)
            {
                Alive = false;
            }
        }
        /// <summary>
        /// The source frame is 16x16 at x = startX + Frame*16, y = 448; frame 2 with startX 536
        /// sits at x 568. The bone is drawn at Z minus its height Y with layer depth Z+1. Its
        /// half-transparent black shadow is drawn at ground Z with depth Z, so the bone sorts just
        /// above its own shadow. The shadow uses origin (8,8), while the bone uses (6,7).
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(startX + Frame * 16, 448, 16, 16), Color.White * Alpha, Rotation, new Vector2(6, 7), Scale, Se, Position.Z+1f);

            // A stopped bone facing Pi, which means it was thrown toward +Z, draws its shadow 32
            // pixels higher on screen.
            if (Rotation == MathHelper.Pi && Stopped)
            {
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - 32), new Rectangle(startX + Frame * 16, 448, 16, 16), Color.Black * 0.5f * Alpha, Rotation, new Vector2(8, 8), Scale, Se, Position.Z);
            }
            else
            {
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(startX + Frame * 16, 448, 16, 16), Color.Black * 0.5f * Alpha, Rotation, new Vector2(8, 8), Scale, Se, Position.Z);
            }
        }
        /// <summary>
        /// The Alive check means repeated Die calls from a player hit, the return or a stop throw
        /// only one giblet. The giblet's fourth argument is 130 for startX 600, 182 for 664 and 32
        /// otherwise, and its launch velocity range is the same in all three cases.
        /// </summary>
        public override void Die()
        {
            if (Alive)
            {
                Alive = false;
                if (startX == 600)
                {
                    Game1.Particles.Add(new Giblet(this.Position, new Vector3(Game1.RandomFloat(-400, 400, 100),
                Game1.RandomFloat(500, 900, 100),
                Game1.RandomFloat(-400, 400, 100)), 130, true, true,1.0f));
                }
                else if(startX==664)
                {
                    Game1.Particles.Add(new Giblet(this.Position, new Vector3(Game1.RandomFloat(-400, 400, 100),
                Game1.RandomFloat(500, 900, 100),
                Game1.RandomFloat(-400, 400, 100)), 182, true, true,1.0f));
                }
                else
                {
                    Game1.Particles.Add(new Giblet(this.Position, new Vector3(Game1.RandomFloat(-400, 400, 100),
                Game1.RandomFloat(500, 900, 100),
                Game1.RandomFloat(-400, 400, 100)), 32, true, true, 1.0f));
                }
            }
        }
        /// <summary>
        /// Unlike the base version, it tests a fixed 8x8 box around Position. It scans from two
        /// tiles before to one tile after the current tile; at Position.X 200, tile 3, that means
        /// columns 1 to 4. It treats tile codes 1 to 9 as full or partial solid shapes. A hit only
        /// sets Stopped and keeps Velocity, and Update turns the stop into Die on its next call.
        /// </summary>
        public override void CollisionX()
        {
            int theight = Game1.CurrentLevel.Grid_Collision.GetLength(0);
            int twidth = Game1.CurrentLevel.Grid_Collision.GetLength(1);

            int first_tilex = (int)(Position.X / 64) - 2;
            int last_tilex = (int)(Position.X / 64) + 2;
            int first_tiley = (int)(Position.Z / 64) - 2;
            int last_tiley = (int)(Position.Z / 64) + 2;
            if (first_tilex < 0)
            {
                first_tilex = 0;
            }

            if (last_tilex > twidth)
            {
                last_tilex = twidth;
            }

            if (first_tiley < 0)
            {
                first_tiley = 0;
            }

            if (last_tiley > theight)
            {
                last_tiley = theight;
            }

            Rectangle tile_bounds;
            Rectangle trect;

            trect = new Rectangle((int)Position.X - 4, (int)Position.Z - 4, 8, 8);

            for (int y = first_tiley; y < last_tiley; ++y)
            {
                for (int x = first_tilex; x < last_tilex; ++x)
                {
                    // The solid part within each 64x64 tile is: code 1 the whole tile, 2 the top
                    // half, 3 the right half, 4 the bottom half, 5 the left half, 6 the top-left
                    // quarter, 7 the top-right quarter, 8 the bottom-right quarter and 9 the
                    // bottom-left quarter. Other positive codes are never tested.
                    if (Game1.CurrentLevel.Grid_Collision[y, x] <= 0)
                    {
                        continue;
                    }
                    else
                    {
                        // This is the feeler piece, tile_bounds is the part of the level that is being checked
                        if (Game1.CurrentLevel.Grid_Collision[y, x] == 1)
                        {
                            tile_bounds = new Rectangle(x * 64, y * 64, 64, 64);
                            if (trect.Intersects(tile_bounds))
                            {
                                // The side is picked against the midpoint of the solid part, and
                                // no half-width is added, so the centre lands exactly on the edge.
                                // For code 1 at column 3 (192 to 255), an X above 224 snaps to
                                // 256, otherwise to 192.
                                if (Position.X > x * 64 + 32)
                                {
                                    Position.X = x * 64 + 64;
                                    Stopped = true;
                                }
                                else
                                {
                                    Position.X = x * 64;
                                    Stopped = true;
                                }
                            }

                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 2)
                        {
                            // The top and bottom halves span the full tile width, so the X push
                            // matches a full tile.
                            tile_bounds = new Rectangle(x * 64, y * 64, 64, 32);
                            if (trect.Intersects(tile_bounds))
                            {
                                if (Position.X > x * 64 + 32)
                                {
                                    Position.X = x * 64 + 64;
                                    Stopped = true;
                                }
                                else
                                {
                                    Position.X = x * 64;
                                    Stopped = true;
                                }
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 3)
                        {
                            // The right half spans x*64+32 to x*64+63, so the midpoint test uses
                            // +48 and the near edge is +32.
                            tile_bounds = new Rectangle(x * 64 + 32, y * 64, 32, 64);
                            if (trect.Intersects(tile_bounds))
                            {
                                if (Position.X > x * 64 + 48)
                                {
                                    Position.X = x * 64 + 64;
                                    Stopped = true;
                                }
                                else
                                {
                                    Position.X = x * 64 + 32;
                                    Stopped = true;
                                }
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 4)
                        {
                            tile_bounds = new Rectangle(x * 64, y * 64 + 32, 64, 32);
                            if (trect.Intersects(tile_bounds))
                            {
                                if (Position.X > x * 64 + 32)
                                {
                                    Position.X = x * 64 + 64;
                                    Stopped = true;
                                }
                                else
                                {
                                    Position.X = x * 64;
                                    Stopped = true;
                                }
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 5)
                        {
                            // The left half spans x*64 to x*64+31, so the midpoint is +16 and the
                            // far edge is +32.
                            tile_bounds = new Rectangle(x * 64, y * 64, 32, 64);
                            if (trect.Intersects(tile_bounds))
                            {
                                if (Position.X > x * 64 + 16)
                                {
                                    Position.X = x * 64 + 32;
                                    Stopped = true;
                                }
                                else
                                {
                                    Position.X = x * 64;
                                    Stopped = true;
                                }
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 6)
                        {
                            // On X, each quarter tile reuses the midpoint and edges of the left or
                            // right half it sits in.
                            tile_bounds = new Rectangle(x * 64, y * 64, 32, 32);
                            if (trect.Intersects(tile_bounds))
                            {
                                if (Position.X > x * 64 + 16)
                                {
                                    Position.X = x * 64 + 32;
                                    Stopped = true;
                                }
                                else
                                {
                                    Position.X = x * 64;
                                    Stopped = true;
                                }
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 7)
                        {
                            tile_bounds = new Rectangle(x * 64 + 32, y * 64, 32, 32);
                            if (trect.Intersects(tile_bounds))
                            {
                                if (Position.X > x * 64 + 48)
                                {
                                    Position.X = x * 64 + 64;
                                    Stopped = true;
                                }
                                else
                                {
                                    Position.X = x * 64 + 32;
                                    Stopped = true;
                                }
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 8)
                        {
                            tile_bounds = new Rectangle(x * 64 + 32, y * 64 + 32, 32, 32);
                            if (trect.Intersects(tile_bounds))
                            {
                                if (Position.X > x * 64 + 48)
                                {
                                    Position.X = x * 64 + 64;
                                    Stopped = true;
                                }
                                else
                                {
                                    Position.X = x * 64 + 32;
                                    Stopped = true;
                                }
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 9)
                        {
                            tile_bounds = new Rectangle(x * 64, y * 64 + 32, 32, 32);
                            if (trect.Intersects(tile_bounds))
                            {
                                if (Position.X > x * 64 + 16)
                                {
                                    Position.X = x * 64 + 32;
                                    Stopped = true;
                                }
                                else
                                {
                                    Position.X = x * 64;
                                    Stopped = true;
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// This Z counterpart uses the same window, 8x8 box and tile shapes. If the centre is past
        /// the midpoint of the solid part, it snaps to the part's far edge. Otherwise it snaps to
        /// the part's near edge and then 32 pixels further on.
        /// </summary>
        public override void CollisionZ()
        {
            int theight = Game1.CurrentLevel.Grid_Collision.GetLength(0);
            int twidth = Game1.CurrentLevel.Grid_Collision.GetLength(1);

            int first_tilex = (int)(Position.X / 64) - 2;
            int last_tilex = (int)(Position.X / 64) + 2;
            int first_tiley = (int)(Position.Z / 64) - 2;
            int last_tiley = (int)(Position.Z / 64) + 2;
            if (first_tilex < 0)
            {
                first_tilex = 0;
            }

            if (last_tilex > twidth)
            {
                last_tilex = twidth;
            }

            if (first_tiley < 0)
            {
                first_tiley = 0;
            }

            if (last_tiley > theight)
            {
                last_tiley = theight;
            }

            Rectangle tile_bounds;
            Rectangle trect;

            trect = new Rectangle((int)Position.X - 4, (int)Position.Z - 4, 8, 8);

            for (int y = first_tiley; y < last_tiley; ++y)
            {
                for (int x = first_tilex; x < last_tilex; ++x)
                {
                    if (Game1.CurrentLevel.Grid_Collision[y, x] <= 0)
                    {
                        continue;
                    }
                    else
                    {
                        // This is the feeler piece, tile_bounds is the part of the level that is being checked
                        if (Game1.CurrentLevel.Grid_Collision[y, x] == 1)
                        {
                            tile_bounds = new Rectangle(x * 64, y * 64, 64, 64);
                            if (trect.Intersects(tile_bounds))
                            {
                                // For code 1 at row 2 (Z 128 to 191), a Z above 160 goes to 192,
                                // otherwise to 128 plus 32, which is 160.
                                if (Position.Z > y * 64 + 32)
                                {
                                    Position.Z = y * 64 + 64;
                                    Stopped = true;
                                }
                                else
                                {
                                    Position.Z = y * 64;
                                    Stopped = true;
                                    Position.Z += 32;
                                }
                            }

                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 2)
                        {
                            tile_bounds = new Rectangle(x * 64, y * 64, 64, 32);
                            if (trect.Intersects(tile_bounds))
                            {
                                // For code 2 at row 1, the top half spans Z 64 to 95 with midpoint
                                // 80. Both branches end at 96, because the added 32 equals the
                                // half's depth.
                                if (Position.Z > y * 64 + 16)
                                {
                                    Position.Z = y * 64 + 32;
                                    Stopped = true;
                                }
                                else
                                {
                                    Position.Z = y * 64;
                                    Stopped = true;
                                    Position.Z += 32;
                                }
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 3)
                        {
                            tile_bounds = new Rectangle(x * 64 + 32, y * 64, 32, 64);
                            if (trect.Intersects(tile_bounds))
                            {
                                // The left and right halves span the full tile depth, so on Z they
                                // use the same midpoint and edges as a full tile.
                                if (Position.Z > y * 64 + 32)
                                {
                                    Position.Z = y * 64 + 64;
                                    Stopped = true;
                                }
                                else
                                {
                                    Position.Z = y * 64;
                                    Stopped = true;
                                    Position.Z += 32;
                                }
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 4)
                        {
                            tile_bounds = new Rectangle(x * 64, y * 64 + 32, 64, 32);
                            if (trect.Intersects(tile_bounds))
                            {
                                // For code 4 at row 1, the bottom half spans 96 to 127. A Z above
                                // 112 goes to 128, otherwise to 96 plus 32, which is also 128.
                                if (Position.Z > y * 64 + 48)
                                {
                                    Position.Z = y * 64 + 64;
                                    Stopped = true;
                                }
                                else
                                {
                                    Position.Z = y * 64 + 32;
                                    Stopped = true;
                                    Position.Z += 32;
                                }
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 5)
                        {
                            tile_bounds = new Rectangle(x * 64, y * 64, 32, 64);
                            if (trect.Intersects(tile_bounds))
                            {
                                if (Position.Z > y * 64 + 32)
                                {
                                    Position.Z = y * 64 + 64;
                                    Stopped = true;
                                }
                                else
                                {
                                    Position.Z = y * 64;
                                    Stopped = true;
                                    Position.Z += 32;
                                }
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 6)
                        {
                            tile_bounds = new Rectangle(x * 64, y * 64, 32, 32);
                            if (trect.Intersects(tile_bounds))
                            {
                                // On Z, quarters 6 and 7 take the top-half numbers, and quarters 8
                                // and 9 take the bottom-half numbers.
                                if (Position.Z > y * 64 + 16)
                                {
                                    Position.Z = y * 64 + 32;
                                    Stopped = true;
                                }
                                else
                                {
                                    Position.Z = y * 64;
                                    Stopped = true;
                                    Position.Z += 32;
                                }
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 7)
                        {
                            tile_bounds = new Rectangle(x * 64 + 32, y * 64, 32, 32);
                            if (trect.Intersects(tile_bounds))
                            {
                                if (Position.Z > y * 64 + 16)
                                {
                                    Position.Z = y * 64 + 32;
                                    Stopped = true;
                                }
                                else
                                {
                                    Position.Z = y * 64;
                                    Stopped = true;
                                    Position.Z += 32;
                                }
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 8)
                        {
                            tile_bounds = new Rectangle(x * 64 + 32, y * 64 + 32, 32, 32);
                            if (trect.Intersects(tile_bounds))
                            {
                                if (Position.Z > y * 64 + 48)
                                {
                                    Position.Z = y * 64 + 64;
                                    Stopped = true;
                                }
                                else
                                {
                                    Position.Z = y * 64 + 32;
                                    Stopped = true;
                                    Position.Z += 32;
                                }
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 9)
                        {
                            tile_bounds = new Rectangle(x * 64, y * 64 + 32, 32, 32);
                            if (trect.Intersects(tile_bounds))
                            {
                                if (Position.Z > y * 64 + 48)
                                {
                                    Position.Z = y * 64 + 64;
                                    Stopped = true;
                                }
                                else
                                {
                                    Position.Z = y * 64 + 32;
                                    Stopped = true;
                                    Position.Z += 32;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
