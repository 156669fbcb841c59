/*
 * Spawns particles around a rectangular area on a timer, using the Velocity vector for settings
 * rather than motion. Update adds scaled elapsed time to Timer. Once Timer passes Velocity.X, it
 * resets and creates Velocity.Y particles at random points inside the area, using Velocity.Z as an
 * index into EmitTypes to pick the style. Some styles also read externalVelX, externalVelY and
 * direction, which are set from outside after construction. Delayed spawns go through tweener, so
 * Update must keep advancing it. Both Draw overloads only show the area, for debugging and for the
 * editor.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class Emitor:LevelObject   // EMITOR //
    {
        /// <summary>
        /// Velocity.Z is cast to int and used as an index into this array, so it must stay within 0
        /// to 11; any other value throws IndexOutOfRangeException in Update.
        /// </summary>
        public string[] EmitTypes = new string[] {"Smoke", "Smoke_White", "White_Shinies", "Mist", "Pink_Magic", "Blue_Smoke","GreenGas","Fire","CampFire","FakeSnow","Mist2","Smoke2"};     // The 'Velocity.Z' variable is used to determine the emit types. //
        /// <summary>
        /// Velocity handed to particles by the Blue_Smoke style, by Pink_Magic in some levels, and,
        /// for X only, by GreenGas.
        /// </summary>
        public float externalVelX, externalVelY;
        /// <summary>
        /// Values 1 to 4 set the spray direction for Fire, which emits nothing for other values. A
        /// value of 2 or 4 also switches Pink_Magic particles to vertical sine motion in matching
        /// levels.
        /// </summary>
        public int direction = 1;



        public Emitor(Vector3 position)
        {
            Name = "Emitor";
            Position = position;
            // Defaults: one burst every 500 ms, one particle per burst, style index 0 (Smoke).
            Velocity = new Vector3(500, 1, 0);
            Size = new Vector3(16, 0, 16);
            TwoDimentional = true; 
            // A random start between 0 and 1999 ms puts emitters created together out of step. A
            // start above Velocity.X fires a burst on the first Update.
            Timer = Game1.RandomNumber.Next(2000);
        }

        public override void Update(GameTime gameTime)
        {
            // Elapsed milliseconds are scaled by TimeDelta and truncated to int. For example, with
            // 16 ms frames, a scale of 1 and Velocity.X of 500, Timer reaches 512 on the 32nd
            // frame and a burst fires. Any overshoot is lost when Timer resets to 0.
            Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);  // 60fps

            // Advances the delayed spawns queued by the Smoke2 style; they only complete through
            // this call.
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);

            if (Timer > (Velocity.X))
            {
                Timer = 0;

                for (int n = 0; n < (Velocity.Y); n++)
                {
                    // The offset runs from 0 to Size * 4 - 1 on X and Z, matching the 4x scale of
                    // the debug rectangle, so a Size of 16 gives 0 to 63 pixels. Each iteration
                    // declares its own pos, so each closure below keeps its own point.
                    Vector3 pos = Position + new Vector3(Game1.RandomNumber.Next(0, (int)Size.X * 4), 0, Game1.RandomNumber.Next(0, (int)Size.Z * 4));

                    if (EmitTypes[(int)Velocity.Z] == "Smoke")
                    {
                        Game1.Particles.Add(new P_RexSmoke(pos, new Vector3(0, 0, 0)));
                    }
                    else if (EmitTypes[(int)Velocity.Z] == "Smoke2")
                    {
                        // The RobFire particle is added only when this tweener timer completes, so
                        // Smoke2 particles appear after a random delay rather than on the burst
                        // frame.
                        tweener.Timer(Game1.RandomFloat(0, 50, 100), 0).OnComplete(() =>
                        {
                            Game1.Particles.Add(new RobFire(pos, new Vector3(0, 0, 0), Game1.RandomNumber.Next(60, 100)));
                        });
                    }
                    else if (EmitTypes[(int)Velocity.Z] == "Smoke_White")
                    {
                        Game1.Particles.Add(new P_WhiteSmoke(pos, new Vector3(0, 0, 0), 0, true));
                    }
                    else if (EmitTypes[(int)Velocity.Z] == "Smoke_Green")
                    {
                        Game1.Particles.Add(new P_WhiteSmoke(pos, new Vector3(0, 0, 0), 1, true));
                    }
                    else if (EmitTypes[(int)Velocity.Z] == "White_Shinies")
                    {
                        P_RobParticle part = new P_RobParticle(pos, new Vector3(Game1.RandomNumber.Next(1, 4)), new Color(106, 219, 59), Game1.RandomFloat(40, 60, 10), Game1.RandomFloat(70, 80, 10), Game1.RandomFloat(10, 40, 100), "Default", Vector3.Zero);
                        part.sineX();
                        part.glow = true;
                        part.scaleWobble();
                        part.Alpha = 1;
                        part.fadeOut(Game1.RandomNumber.Next(3, 4),0);
                        part.Velocity.Y = Game1.RandomFloat(10, 30, 10);

                        

                        Game1.Particles.Add(part);
                    }
                    else if (EmitTypes[(int)Velocity.Z] == "Mist")
                    {
                        P_RobParticle part = new P_RobParticle(pos, new Vector3(Game1.RandomNumber.Next(1, 4)), Color.White, Game1.RandomFloat(40, 60, 10), Game1.RandomFloat(70, 80, 10), Game1.RandomFloat(10, 40, 100), "Default", Vector3.Zero);

                        part.sineX();
                        part.glow = true;
                        part.scaleWobble();
                        part.Alpha = 1;
                        part.fadeOut(Game1.RandomNumber.Next(1, 3),0);
                        part.Velocity.Y = Game1.RandomFloat(5, 15, 10);
                        

                        Game1.Particles.Add(part);
                    }
                    else if (EmitTypes[(int)Velocity.Z] == "Pink_Magic")
                    {
                        Color randCol = Color.White;

                        // Next(10) > 5 holds for 6 to 9, so about four in ten particles are pink
                        // and the rest white.
                        if (Game1.RandomNumber.Next(10) > 5)
                        {
                            randCol = new Color(255, 110, 255);
                        }

                        P_RobParticle part = new P_RobParticle(pos, new Vector3(Game1.RandomNumber.Next(1, 4)), randCol, Game1.RandomFloat(40, 60, 10), Game1.RandomFloat(70, 80, 10), Game1.RandomFloat(10, 40, 100), "Default", Vector3.Zero);

                        
                        part.glow = true;
                      
                        // Emitters narrower than 16 use the shorter fade ranges.
                        if (Size.X < 16)
                        {
                            part.fadeOut(Game1.RandomFloat(50,150,100),Game1.RandomFloat(50,150,100));
                        }
                        else
                        {
                            part.fadeOut(Game1.RandomFloat(100,200,100),Game1.RandomFloat(100,300,100));
                        }
                        part.Velocity.Y = Game1.RandomFloat(10, 30, 10);



                        Game1.Particles.Add(part);

                        // In levels whose name contains either tag, particles take the external
                        // velocity, and direction 2 or 4 gives vertical sine motion. Everywhere
                        // else they keep their rising Y velocity and sway on X.
                        if (Game1.CurrentLevel.Name.Contains("wd-") || Game1.CurrentLevel.Name.Contains("CROCUS")) 
                        {
                            part.Velocity.Y = externalVelY;
                            part.Velocity.X = externalVelX;

                            if (direction == 2 || direction == 4)
                            {
                                part.sineY();
                            }
                            else
                            {
                                part.sineX();
                            }

                        }
                        else
                        {
                            part.sineX();
                        }

                    }
                    else if (EmitTypes[(int)Velocity.Z] == "Blue_Smoke")
                    {
                        Color randCol = new Color(0, 234, 255);

                        // About four in ten particles are white instead of cyan, and all of them
                        // move with the external velocity.
                        if (Game1.RandomNumber.Next(10) > 5)
                        {
                            randCol = new Color(255, 255, 255);
                        }

                        P_RobParticle part = new P_RobParticle(pos, new Vector3(Game1.RandomNumber.Next(1, 4)), randCol, Game1.RandomFloat(40, 60, 10), Game1.RandomFloat(70, 80, 10), Game1.RandomFloat(10, 40, 100), "Default", Vector3.Zero);

                        part.fadeOut(Game1.RandomFloat(30, 50, 100), Game1.RandomFloat(10, 50, 100));
                        part.glow = true;
                        part.Velocity.Y = externalVelY;
                        part.Velocity.X = externalVelX;

                        Game1.Particles.Add(part);



                    }
                    else if (EmitTypes[(int)Velocity.Z] == "Fire")
                    {
                        // Each direction gives one velocity component a single-signed range: 1
                        // positive Y, 2 positive X, 3 negative Y, 4 negative X. The other two
                        // components spread both ways, and direction minus 1 is passed as the last
                        // argument. The position jitter from Next(-4, 4) is -4 to 3.
                        if (direction == 1)
                        {
                            Game1.Particles.Add(new P_Fire(pos + new Vector3(Game1.RandomNumber.Next(-4, 4), Game1.RandomNumber.Next(-4, 4), Game1.RandomNumber.Next(-4, 4)), new Vector3(Game1.RandomFloat(-200, 200, 100), Game1.RandomFloat(10, 200, 100), Game1.RandomFloat(-200, 200, 100)),0));
                        }
                        else if (direction == 2)
                        {
                            Game1.Particles.Add(new P_Fire(pos + new Vector3(Game1.RandomNumber.Next(-4, 4), Game1.RandomNumber.Next(-4, 4), Game1.RandomNumber.Next(-4, 4)), new Vector3(Game1.RandomFloat(10, 200, 100), Game1.RandomFloat(-200, 200, 100), Game1.RandomFloat(-200, 200, 100)),1));
                        }
                        else if (direction == 3)
                        {
                            Game1.Particles.Add(new P_Fire(pos + new Vector3(Game1.RandomNumber.Next(-4, 4), Game1.RandomNumber.Next(-4, 4), Game1.RandomNumber.Next(-4, 4)), new Vector3(Game1.RandomFloat(-200, 200, 100), Game1.RandomFloat(-200, -10, 100), Game1.RandomFloat(-200, 200, 100)),2));
                        }
                        else if (direction == 4)
                        {
                            Game1.Particles.Add(new P_Fire(pos + new Vector3(Game1.RandomNumber.Next(-4, 4), Game1.RandomNumber.Next(-4, 4), Game1.RandomNumber.Next(-4, 4)), new Vector3(Game1.RandomFloat(-200, -10, 100), Game1.RandomFloat(-200, 200, 100), Game1.RandomFloat(-200, 200, 100)),3));
                        }
                    }
                    else if (EmitTypes[(int)Velocity.Z] == "GreenGas")
                    {


                        Color thsyColor = new Color(215,204,144);
                        

                        P_RobParticle part = new P_RobParticle(pos, new Vector3(Game1.RandomNumber.Next(1, 4)), thsyColor, Game1.RandomFloat(40, 60, 10), Game1.RandomFloat(70, 80, 10), Game1.RandomFloat(10, 40, 100), "Default", Vector3.Zero);

                        // The Y velocity is fixed at 1, and only the horizontal part comes from
                        // externalVelX.
                        part.Velocity.Y = 1;
                        part.Velocity.X = externalVelX;
                        part.Alpha = 1;
                        part.expandOut(5, 5, 20);



                        Game1.Particles.Add(part);



                    }
                    else if (EmitTypes[(int)Velocity.Z] == "Mist2")
                    {


                       
                        P_Mist part = new P_Mist(pos,new Vector3(Game1.RandomFloat(5,40,100)));



                        Game1.Particles.Add(part);



                    }



                }

            }

            
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // In game, the area is visible only while the object editor's debug flag is set. Size
            // is scaled by 4, so a 16 by 16 area covers 64 by 64 pixels.
            if (Game1.objectEditor.debugging == true)
            {
                spriteBatch.Draw(Game1.square, new Vector2((int)Position.X, (int)Position.Z),
                new Rectangle(0, 0, (int)Size.X, (int)Size.Z), Color.Red * 0.3f, 0.0f,
                Vector2.Zero, 4.0f, SpriteEffects.None, 5998);
            }
        }

        /// <summary>
        /// Editor preview at the given screen point, drawn opaque and one layer above the debug
        /// view.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            spriteBatch.Draw(Game1.square, new Vector2((int)position.X, (int)position.Y),
                new Rectangle(0, 0, (int)Size.X, (int)Size.Z), Color.Red, 0.0f,
                Vector2.Zero, 4.0f, SpriteEffects.None, 5999);

            // The label's origin is half its measured size, and it is placed at Size * 2, half the
            // drawn size, so the text is centred on the square.
            spriteBatch.DrawString(Game1.font0b, "Emitor", new Vector2((int)position.X, (int)position.Y) + new Vector2(Size.X * 2, Size.Z * 2), Color.Black, 0.0f, Game1.font0b.MeasureString("Emitor") / 2, 3, SpriteEffects.None, 5999.1f);
        }
    }
}
