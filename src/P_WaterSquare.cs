/*
 * A water droplet thrown with an initial velocity. Friction slows it horizontally and gravity
 * pulls it down, with downward speed capped near -10, until it reaches height 0. Once grounded it
 * is marked Stopped and fades twice as fast. It is removed when alpha drops below 0.1.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class P_WaterSquare : Particle
    { 
        public P_WaterSquare(Vector3 position, Vector3 velocity, Vector3 size, Color colour)
        {
            Position = position;
            Velocity = velocity;
            Colour = colour;
            Size = size;
            Zdepth = Game1.RandomFloat(500, 1000, 500f);
            // The random amount is added to the base alpha rather than replacing it, so each
            // droplet's starting opacity and lifetime differ.
            Alpha += Game1.RandomFloat(1, 100, 100f);
        }

        public override void Update(GameTime gameTime)
        {
            if (Stopped)
            {
                Alpha -= 0.1f * Game1.TimeDelta;
            }
            else
            {
                Alpha -= 0.05f * Game1.TimeDelta;
                if (Velocity.X > 0)
                {
                    Velocity.X -= 0.1f * Game1.TimeDelta;
                }
                if (Velocity.X < 0)
                {
                    Velocity.X += 0.1f * Game1.TimeDelta;
                }

                // The ±0.2 dead zone is wider than the 0.1 step, so small X speeds settle at zero
                // instead of flickering around it.
                if (Velocity.X > -0.2f && Velocity.X < 0.2f)
                {
                    Velocity.X = 0;
                }

                if (Velocity.Z > 0)
                {
                    Velocity.Z -= 0.25f * Game1.TimeDelta;
                }
                if (Velocity.Z < 0)
                {
                    Velocity.Z += 0.25f * Game1.TimeDelta;
                }

                if (Velocity.Z > -0.2f && Velocity.Z < 0.2f)
                {
                    Velocity.Z = 0;
                }

                if (Velocity.Y > -10)
                {
                    Velocity.Y -= 0.5f * Game1.TimeDelta;
                }

                Position.X += Velocity.X * Game1.TimeDelta;
                Position.Z += Velocity.Z * Game1.TimeDelta;
                Position.Y += Velocity.Y * Game1.TimeDelta;


                // Clamping to 0 and setting Stopped makes later updates skip all movement and only
                // fade.
                if (Position.Y < 0)
                {
                    Position.Y = 0;
                    Stopped = true;
                    Frame = 1;
                }
            }

            if (Alpha < 0.1f)
            {
                Alive = false;
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {

            spriteBatch.Draw(Game1.square,
                new Vector2((int)Position.X, ((int)Position.Z - (int)Position.Y)),
                new Rectangle(0, 0, (int)Size.X, (int)Size.Z),
                Colour * Alpha, 0,
                        new Vector2((float)1),
                        4, SpriteEffects.None, ((int)Position.Z + Zdepth));

        }

    }
}
