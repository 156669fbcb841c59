/*
 * Produces screen-edge snow or wind dust near the camera, with IDNumber choosing the mode. The
 * player's position relative to this object decides whether snow is added or taken away. Update
 * counts real milliseconds in Timer and acts roughly every 60 ms. Each time, it either adds one
 * particle at an edge of the current view or removes the first snow particle it finds in
 * Game1.Particles. Crossing the object's X or Z line therefore makes snow build up on one side and
 * drain away on the other.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class Emitor_FakeSnow:LevelObject   // Emitor_FakeSnow //
    {

        public Emitor_FakeSnow(Vector3 position)
        {
            Name = "Emitor_FakeSnow";
            Position = position;
            Velocity = new Vector3(0, 0, 0);
            Size = new Vector3(16, 0, 16);
            TwoDimentional = true; 
        }

        public override void Update(GameTime gameTime)
        {
            // Unlike Emitor, this is not scaled by TimeDelta. At 16 ms frames the 60 ms threshold
            // is passed on the fourth frame, at 64.
            Timer += gameTime.ElapsedGameTime.Milliseconds;  // 60fps

            
                if (Timer > (60))
                {
                    Timer = 0;

                    // Mode 0: snow is added while the player is above the object (smaller Z),
                    // entering at the top edge of the view within 660 pixels either side of the
                    // camera centre.
                    if (IDNumber == 0)
                    {
                        if (Game1.player.Position.Z < Position.Z)
                        {
                            // The cap counts every particle in the shared list, not only snow, so
                            // other effects can stop snow from spawning.
                            if (Game1.Particles.Count < 300)
                            {
                                // The particle's Z holds the top-of-view coordinate, since world Z
                                // is what gets drawn as screen Y.
                                Game1.Particles.Add(new P_SnowFake(new Vector3(Game1.Camera.Center.X + Game1.RandomNumber.Next(-660, 660), 0, (int)Game1.Camera.Center.Y - Game1.ScreenHeight / 2)));

                            }
                        }
                        else
                        {
                            for (int i = 0; i < Game1.Particles.Count; i++)
                            {
                                if (Game1.Particles[i] is P_SnowFake)
                                {
                                    Game1.Particles.RemoveAt(i);
                                    // Setting Timer to 50 instead of 0 makes the next removal
                                    // follow about 10 ms later, so snow clears almost every frame,
                                    // faster than it was added. The break removes only one
                                    // particle per tick.
                                    Timer = 50;
                                    break;
                                }
                            }
                        }
                    }
                    else if (IDNumber == 1)
                    {
                        if (Game1.player.Position.X < Position.X)
                        {
                            if (Game1.Particles.Count < 300)
                            {
                                Game1.Particles.Add(new P_SnowFake(new Vector3( Game1.Camera.Center.X - Game1.ScreenWidth / 2, 0, (int)Game1.Camera.Center.Y + Game1.RandomNumber.Next(-400, 400))));

                            }
                        }
                        else
                        {
                            for (int i = 0; i < Game1.Particles.Count; i++)
                            {
                                if (Game1.Particles[i] is P_SnowFake)
                                {
                                    Game1.Particles.RemoveAt(i);
                                    Timer = 50;
                                    break;
                                }
                            }
                        }
                    }
                    else if (IDNumber == 2)
                    {
                        if (Game1.player.Position.Z < Position.Z)
                        {
                            if (Game1.Particles.Count < 300)
                            {
                                Game1.Particles.Add(new P_SnowFake(new Vector3(Game1.Camera.Center.X + Game1.RandomNumber.Next(-660, 660), 0, (int)Game1.Camera.Center.Y - Game1.ScreenHeight / 2)));

                            }
                        }
                        else if (Game1.player.Position.X < Position.X)
                        {
                            if (Game1.Particles.Count < 300)
                            {
                                Game1.Particles.Add(new P_SnowFake(new Vector3(Game1.Camera.Center.X - Game1.ScreenWidth / 2, 0, (int)Game1.Camera.Center.Y + Game1.RandomNumber.Next(-400, 400))));

                            }
                        }
                        else
                        {
                            for (int i = 0; i < Game1.Particles.Count; i++)
                            {
                                if (Game1.Particles[i] is P_SnowFake)
                                {
                                    Game1.Particles.RemoveAt(i);
                                    Timer = 50;
                                    break;
                                }
                            }
                        }
                    }
                    else if (IDNumber == 5)
                    {
                        Game1.Particles.Add(new P_WindDust_Fake(new Vector3(Game1.CurrentLevel.Width * 64+Game1.RandomNumber.Next(300), 0, Game1.Camera.Center.Y+Game1.RandomNumber.Next(-Game1.ScreenHeight/2, Game1.ScreenHeight/2)),new Vector3(Game1.RandomFloat(-1200,-800,100),0,0)));

                    }

                }

            
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            if (Game1.objectEditor.debugging == true)
            {
                spriteBatch.Draw(Game1.square, new Vector2((int)Position.X, (int)Position.Z),
                new Rectangle(0, 0, (int)Size.X, (int)Size.Z), Color.Orange * 0.6f, 0.0f,
                Vector2.Zero, 4.0f, SpriteEffects.None, 5998);
            }
        }

        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            spriteBatch.Draw(Game1.square, new Vector2((int)position.X, (int)position.Y),
                new Rectangle(0, 0, (int)Size.X, (int)Size.Z), Color.Orange, 0.0f,
                Vector2.Zero, 4.0f, SpriteEffects.None, 5999);

            spriteBatch.DrawString(Game1.font0b, "Emitor", new Vector2((int)position.X, (int)position.Y) + new Vector2(Size.X * 2, Size.Z * 2), Color.Black, 0.0f, Game1.font0b.MeasureString("Emitor") / 2, 3, SpriteEffects.None, 5999.1f);
        }
    }
}
