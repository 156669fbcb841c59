/*
 * Runs a hazard ball of the kind RollingBallGenerator spawns: it fades in, travels at a fixed
 * velocity, now and then hops, kicks up dust while on camera, and hurts the player on contact.
 * After a short grace period, each Update tests the ball's rectangle against nearby collision
 * tiles. Touching a solid or partial tile calls Die, which clears Alive once and plays break
 * effects when the ball is on screen. Draw renders the ball lifted by its height, plus a shadow on
 * the ground.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Linq;

namespace BlossomTales2
{
    public class RollingBall : LevelObject
    {
        /// <summary>
        /// Colour of the dust trail; the constructor switches it to light grey in levels whose name
        /// contains "castle-".
        /// </summary>
        Color dustCol = new Color(189, 172, 107);
        /// <summary>
        /// Counts down once per unpaused Update. While it is above 0, tile collision is skipped,
        /// and random hops are allowed only once it drops below 15.
        /// </summary>
        int ignorecoll = 30;

        public RollingBall(Vector3 position, Vector3 velocity)
        {
            Name = "RollingBall";
            Position = position;
            Velocity = velocity;
            Collidable = true;
            Size = new Vector3(14, 16, 8);
            Center = new Vector2(8, 11);
            FrameSize = new Point(16, 16);
            // Starts invisible; Update raises Alpha by 0.1 per call, so the ball fades in over
            // about ten updates.
            Alpha = 0;
            if (Game1.USE_TAOS)
            {
                TextureOffset = Game1.TextureOffsets[Name + ".png"];
            }
            else
            {
                Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
            }

            if(Game1.LevelName.Contains("castle-"))
            {
                dustCol = new Color(200, 200, 200);
            }
        }//End of constructor

        public override void onCollision(string xz, Player entity)
        {
            // Hurts the player from the ball's ground position, passing 1 and 8 to DamageMe;
            // nothing here stops the ball.
            entity.DamageMe(new Vector3(Position.X, 0, Position.Z), 1, 8, false);
        }

        public override void Update(GameTime gameTime)
        {
            if(Game1.player.CurrentAnimation != Player.Animations.GetItem && Game1.Narrator.DLines.Count < 1 && Game1.Dialoger.DLines.Count < 1)
            {
                if (Alpha < 1)
                {
                    Alpha += 0.1f;
                }
                // Adds all three velocity components with no TimeDelta scaling, so X and Z speed
                // is per frame; Y then gets a second step below that is scaled by TimeDelta.
                Position += Velocity;

                // Applies gravity of 0.2 per scaled frame until the fall speed reaches about -12.
                if (Velocity.Y > -12)
                {
                    Velocity.Y -= (0.2f * Game1.TimeDelta);
                }
                Position.Y += Velocity.Y * Game1.TimeDelta;
                if (Position.Y < 0)
                {
                    // Landing clamps height to zero. While grounded, each update has a 9 in 100
                    // chance (Next(100) returning 91 to 99) of a new upward kick.
                    Position.Y = 0;
                    //Bounce
                    if (Game1.RandomNumber.Next(100) > 90 && ignorecoll < 15)
                    {
                        Velocity.Y = Game1.RandomFloat(10, 18, 10f);
                    }
                }

                // Four rolling frames, 0 to 3, advance every 70 scaled milliseconds. Column 4 of
                // the strip is the shadow that Draw uses, so the cycle wraps before reaching it.
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if(Timer > 70)
                {
                    Timer = 0;
                    Frame++;
                    if (Frame > 3)
                    {
                        Frame = 0;
                    }
                }

                int dustX;
                int dustZ;
                int width;
                // Dust appears only on camera and with a 6 in 10 chance per update. It spawns up
                // to 20 pixels either side of the ball and 12 to 19 pixels below it, 1 or 2 units
                // wide.
                if(Game1.CamRect.Contains((int)Position.X, (int)Position.Z) && Game1.RandomNumber.Next(10) > 3)
                {
                    dustX = Game1.RandomNumber.Next((int)Position.X - 20, (int)Position.X + 20);
                    dustZ = Game1.RandomNumber.Next((int)Position.Z + 12, (int)Position.Z + 20);
                    width = Game1.RandomNumber.Next(1, 3);
                    Game1.Particles.Add(new P_Dust(new Vector3(dustX, 0, dustZ), new Vector3(Game1.RandomFloat(-200, 200, 100f), Game1.RandomFloat(10, 100, 100f), Game1.RandomFloat(-100, 100, 100f)), new Vector3(width, 0, width), dustCol, 1, 0));
                }

                // Returns before the tile tests for the first 30 unpaused updates after creation.
                if (ignorecoll > 0)
                {
                    ignorecoll--;
                    return;
                }

                //Get tile array dimensions and player position.
                int maxZ = Game1.CurrentLevel.Grid_Collision.GetLength(0);
                int maxX = Game1.CurrentLevel.Grid_Collision.GetLength(1);
                
                // Checks a 5 by 5 tile window around the ball: two tiles before its own tile and
                // two after (upper bounds exclusive), clipped to the grid. For example, X = 130 is
                // column 2, giving columns 0 to 4.
                int minX = (int)((Position.X) / 64) - 2;
                int maxX2 = (int)((Position.X) / 64) + 3;
                int minZ = (int)((Position.Z) / 64) - 2;
                int maxZ2 = (int)((Position.Z) / 64) + 3;

                if (minX < 0) { minX = 0; }
                if (maxX2 > maxX) { maxX2 = maxX; }
                if (minZ < 0) { minZ = 0; }
                if (maxZ2 > maxZ) { maxZ2 = maxZ; }

                Rectangle selfRect = GetRectangle();
                Rectangle tileRect;
                for (int z = minZ; z < maxZ2; z = (z + 1))
                {
                    for (int x = minX; x < maxX2; x = (x + 1))
                    {
                        if (Game1.CurrentLevel.Grid_Collision[z, x] > 0)
                        {
                            // Codes 1, 22 and 28 block the whole 64-pixel tile. Codes 2 to 5 block
                            // the top, right, bottom and left half, and 6 to 9 block the top-left,
                            // top-right, bottom-right and bottom-left quarter. Any other code is
                            // ignored.
                            if (Game1.CurrentLevel.Grid_Collision[z, x] == 1 || Game1.CurrentLevel.Grid_Collision[z, x] == 22 || Game1.CurrentLevel.Grid_Collision[z, x] == 28)
                            {
                                tileRect = new Rectangle(x * 64, z * 64, 64, 64);
                                if (selfRect.Intersects(tileRect))
                                {
                                    Die();
                                }
                            }
                            else if (Game1.CurrentLevel.Grid_Collision[z, x] == 2)
                            {
                                tileRect = new Rectangle(x * 64, (z * 64), 64, 64 - 32);
                                if (selfRect.Intersects(tileRect))
                                {
                                    Die();
                                }
                            }
                            else if (Game1.CurrentLevel.Grid_Collision[z, x] == 3)
                            {
                                tileRect = new Rectangle((x * 64) + 32, (z * 64), 64 - 32, 64);
                                if (selfRect.Intersects(tileRect))
                                {
                                    Die();
                                }
                            }
                            else if (Game1.CurrentLevel.Grid_Collision[z, x] == 4)
                            {
                                tileRect = new Rectangle((x * 64), (z * 64) + 32, 64, 64 - 32);
                                if (selfRect.Intersects(tileRect))
                                {
                                    Die();
                                }
                            }
                            else if (Game1.CurrentLevel.Grid_Collision[z, x] == 5)
                            {
                                tileRect = new Rectangle((x * 64), (z * 64), 64 - 32, 64);
                                if (selfRect.Intersects(tileRect))
                                {
                                    Die();
                                }
                            }
                            else if (Game1.CurrentLevel.Grid_Collision[z, x] == 6)
                            {
                                tileRect = new Rectangle((x * 64), (z * 64), 64 - 32, 64 - 32);
                                if (selfRect.Intersects(tileRect))
                                {
                                    Die();
                                }
                            }
                            else if (Game1.CurrentLevel.Grid_Collision[z, x] == 7)
                            {
                                tileRect = new Rectangle((x * 64) + 32, (z * 64), 64 - 32, 64 - 32);
                                if (selfRect.Intersects(tileRect))
                                {
                                    Die();
                                }
                            }
                            else if (Game1.CurrentLevel.Grid_Collision[z, x] == 8)
                            {
                                tileRect = new Rectangle((x * 64) + 32, (z * 64) + 32, 64 - 32, 64 - 32);
                                if (selfRect.Intersects(tileRect))
                                {
                                    Die();
                                }
                            }
                            else if (Game1.CurrentLevel.Grid_Collision[z, x] == 9)
                            {
                                tileRect = new Rectangle((x * 64), (z * 64) + 32, 64 - 32, 64 - 32);
                                if (selfRect.Intersects(tileRect))
                                {
                                    Die();
                                }
                            }
                        }
                    }
                }

            }
        }//End of update

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Position.Y lifts the sprite on screen, Frame picks the strip column, and Alpha fades
            // it.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + (Frame * FrameSize.X), TextureOffset.Y, FrameSize.X, FrameSize.Y), Color.White * Alpha, 0f, Center, 4, Se, Position.Z + 8 + Zdepth);

            // The shadow stays on the ground at Z + 8 and uses strip column 4. It is drawn at 30
            // percent of the fade, at a fixed low layer depth.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z + 8), new Rectangle(TextureOffset.X + (4 * FrameSize.X), TextureOffset.Y, FrameSize.X, FrameSize.Y), Color.White * 0.3f * Alpha, 0f, Center, 4, Se, 6 + Zdepth);
        }//End of draw

        /// <summary>
        /// Repeated calls do nothing after the first because Alive is cleared. The sound, five
        /// giblets, a smoke puff starting at frame 2 and a camera shake happen only when the ball
        /// is on screen.
        /// </summary>
        public void Die()
        {
            if(Alive)
            {
                Alive = false;
                if(IsOnScreen())
                {
                    Game1.playSoundCue("blank117");
                    for(int i = 0; i < 5; i++)
                    {
                        Game1.Particles.Add(new Giblet(Position + new Vector3(Game1.RandomNumber.Next(-20, 20), Game1.RandomNumber.Next(0, 12), Game1.RandomNumber.Next(-12, 12)), GetRandomVelocity(4, 7, 5, 7), 4 * 60, true, true, 1f));
                    }
                    SmokePuff puff = new SmokePuff(Position, 4, 4, false);
                    puff.Frame = 2;
                    Game1.Particles.Add(puff);

                    Game1.Camera.Shake(7, 0.97f);
                }
            }
        }//End of ball death
    }//End of class
}//End of namespace
