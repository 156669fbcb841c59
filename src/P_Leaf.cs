/*
 * A coloured rectangle with the same flight as P_IB_Wind: Update slows its sideways motion, pulls
 * it down and bounces it while airborne, then after a slow landing stops it and fades it faster;
 * Draw shows a Size-shaped piece of the square texture at scale 4.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
    public class P_Leaf : Particle
    {
        public P_Leaf (Vector3 position, Vector3 velocity, Vector3 size, Color colour)
        {
            Position = position;
            Velocity = velocity;
            Colour = colour;
            Size = size;
            Zdepth = Game1.RandomFloat (500, 1000, 500);
        }

        public override void Update (GameTime gameTime)
        {
            // Once Stopped, the position is frozen and opacity drops 0.1 per call, so from an
            // opacity of 1 the rectangle is gone in about ten calls.
            if (Stopped == true)
            {
                Alpha -= 0.1f;
            }
            else
            {
                Alpha -= 0.05f;
                // Friction and the ±0.2 zero snap act per call without TimeDelta, so speed drops
                // 0.25 each call.
                if (Velocity.X > 0)
                {
                    Velocity.X -= 0.25f;
                }
                if (Velocity.X < 0)
                {
                    Velocity.X += 0.25f;
                }
                if (Velocity.X > -0.2f && Velocity.X < 0.2f)
                {
                    Velocity.X = 0;
                }
                if (Velocity.Z > 0)
                {
                    Velocity.Z -= 0.25f;
                }
                if (Velocity.Z < 0)
                {
                    Velocity.Z += 0.25f;
                }
                if (Velocity.Z > -0.2f && Velocity.Z < 0.2f)
                {
                    Velocity.Z = 0;
                }
                // Fall speed grows by 0.5 per call until it reaches 10.
                if (Velocity.Y > -10)
                {
                    Velocity.Y -= 0.5f;
                }
                Position.X += Velocity.X;
                Position.Z += Velocity.Z;
                Position.Y += Velocity.Y;
                if (Position.Y < 0)
                {
                    // Only a landing faster than 3 bounces, reversing and halving the speed, e.g.
                    // -4 to 2; otherwise the rectangle rests at Y 0 with Frame 1.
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

            if (Alpha < 0.1f)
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
