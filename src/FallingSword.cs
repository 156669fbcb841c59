/*
 * FallingSword drops from a random height onto its spawn point, then plays a short impact
 * animation while fading out. Falling stops exactly at height 0 by setting Stopped, which switches
 * Update into the fade-and-animate branch until Alpha drops below 0.1.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class FallingSword : Projectile
    {
        public FallingSword(Vector3 position)
                : base()
        {
            Size = new Point(6, 6);
            Position = position;

            // The start height is 800 to 899, since the upper bound is excluded.
            Position.Y = Game1.RandomNumber.Next(800, 900);
        }

        public override void Update(GameTime gameTime)
        {
            if (Stopped)
            {
                Alpha -= 0.01f;
                // Frames 0 to 3 advance every 30 ms or more and then hold on 3 while the fade
                // continues.
                if (Frame < 3)
                {
                    Timer += gameTime.ElapsedGameTime.Milliseconds;
                    if (Timer > 30)
                    {
                        Frame += 1;
                        Timer = 0;
                    }
                }
            }
            else
            {
                if (Position.Y > 0)
                {
                    // The sword falls 25 units per update. From 850 it lands on the 34th update.
                    Position.Y -= 25;
                    if (Position.Y <= 0)
                    {
                        Position.Y = 0;
                        Stopped = true;
                    }
                }
            }

            if (Alpha < 0.1f)
                Alive = false;
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The origin (2, 12) is the bottom centre of the 4×12 cell, so the blade's tip sits on
            // its ground point as it scales by 4.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(936 + Frame * 4, 152, 4, 12), Color.White * Alpha, Rotation, new Vector2(2, 12), 4, Se, Position.Z + 1);
        }
    }
}
