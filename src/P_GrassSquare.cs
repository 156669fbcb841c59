/*
 * A small coloured square thrown by an effect: each Update slows its sideways motion, pulls it
 * down and moves it, then either bounces it off the ground or ends it, and Draw scales a
 * Size-shaped piece of the square texture by 4.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
    public class P_GrassSquare : Particle
    {
        public P_GrassSquare (Vector3 position, Vector3 velocity, Vector3 size, Color colour)
        {
            Position = position;
            Velocity = velocity;
            Colour = colour;
            Size = size;
            Zdepth = Game1.RandomFloat (500, 1000, 500);
        }

        public override void Update (GameTime gameTime)
        {
            // Friction is scaled by TimeDelta, so sideways speeds shrink toward zero by 0.05 per
            // unit of time from either side.
            if (Velocity.X > 0)
            {
                Velocity.X -= 0.05f * Game1.TimeDelta;
            }
            if (Velocity.X < 0)
            {
                Velocity.X += 0.05f * Game1.TimeDelta;
            }
            if (Velocity.Z > 0)
            {
                Velocity.Z -= 0.05f * Game1.TimeDelta;
            }
            if (Velocity.Z < 0)
            {
                Velocity.Z += 0.05f * Game1.TimeDelta;
            }

            // Zeroing speeds inside ±0.1 keeps the friction steps from pushing them back and forth
            // across zero.
            if (Velocity.X > -0.1f && Velocity.X < 0.1f)
            {
                Velocity.X = 0;
            }
            if (Velocity.Z > -0.1f && Velocity.Z < 0.1f)
            {
                Velocity.Z = 0;
            }

            // Gravity adds 0.2 downward per unit of time until the fall speed reaches 8.
            if (Velocity.Y > -8)
            {
                Velocity.Y -= 0.2f * Game1.TimeDelta;
            }

            Position.X += Velocity.X * Game1.TimeDelta;
            Position.Z += Velocity.Z * Game1.TimeDelta;
            Position.Y += Velocity.Y * Game1.TimeDelta;

            if (Position.Y < 0)
            {
                // A fast landing bounces at a fifth of the speed, e.g. -5 becomes 1, while a
                // landing slower than 3 ends the particle.
                if (Velocity.Y < -3)
                {
                    Velocity.Y *= -0.2f;
                    Position.Y = 0;
                }
                else
                {
                    Position.Y = 0;
                    Alive = false;
                }
            }

            if (Alpha < 0.1f || Stopped == true)
            {
                Alive = false;
            }
        }

        public override void Draw (SpriteBatch spriteBatch)
        {
            spriteBatch.Draw (Game1.square, new Vector2 ((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle (0, 0, (int)Size.X, (int)Size.Z), Colour * Alpha, 0, new Vector2 (1), 4f, SpriteEffects.None, (int)Position.Z + Zdepth);
        }

    }
}
