/*
 * A puff drawn from a fixed 32-pixel tileset cell that flies, falls and settles: while airborne
 * each Update applies per-call friction and gravity, moves it and bounces it off the ground, and
 * after a slow landing it stops moving and fades twice as fast until it is removed.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
    public class P_IB_Wind : Particle
    {
        public P_IB_Wind (Vector3 position, Vector3 velocity, Vector3 size, Color colour)
        {
            Position = position;
            Velocity = velocity;
            Colour = colour;
            Size = size;
            Zdepth = Game1.RandomFloat (500, 1000, 500);
        }

        public override void Update (GameTime gameTime)
        {
            // After landing only the fade runs, at 0.1 per call against 0.05 in flight.
            if(Stopped == true)
            {
                Alpha -= 0.1f;
            }
            else
            {
                Alpha -= 0.05f;
                // These steps are per call and not scaled by TimeDelta: speeds lose 0.25 each call
                // and are zeroed inside ±0.2.
                if(Velocity.X > 0)
                {
                    Velocity.X -= 0.25f;
                }
                if(Velocity.X < 0)
                {
                    Velocity.X += 0.25f;
                }
                if(Velocity.X > -0.2f && Velocity.X < 0.2f)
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
                // Gravity adds 0.5 per call up to a fall speed of 10.
                if(Velocity.Y > -10)
                {
                    Velocity.Y -= 0.5f;
                }
                Position.X += Velocity.X;
                Position.Z += Velocity.Z;
                Position.Y += Velocity.Y;
                if(Position.Y < 0)
                {
                    // A landing faster than 3 bounces at half speed, e.g. -6 becomes 3; a slower
                    // landing sets Stopped and Frame 1.
                    if(Velocity.Y < -3)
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
            
            // This check sits outside the branch, so both the flying fade and the stopped fade end
            // the particle.
            if(Alpha < 0.1f)
            {
                Alive = false;
            }
        }

        public override void Draw (SpriteBatch spriteBatch)
        {
            spriteBatch.Draw (Game1.masterTileset, new Vector2 ((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle (752, 432, 32, 32), Colour * Alpha, 0, new Vector2 (16), 4f, SpriteEffects.None, (int)Position.Z + Zdepth);
        }

    }
}
