/*
 * A leaf sprite that drifts down while turning: the constructor gives it a random starting
 * opacity, and Update spins it by the sign of its X speed, applies gentle per-call friction and
 * gravity, and on reaching the ground stops it without a bounce, after which it fades faster until
 * removed.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
    public class P_Leaf2 : Particle
    {
        public P_Leaf2 (Vector3 position, Vector3 velocity)
        {
            Position = position;
            Velocity = velocity;
            Zdepth = Game1.RandomFloat (500, 1000, 500);
            Alpha = Game1.RandomFloat (50, 120, 100);
        }

        public override void Update (GameTime gameTime)
        {
            if (Stopped == true)
            {
                Alpha -= 0.1f;
            }
            else
            {
                Alpha -= 0.02f;
                // A leaf with zero or negative X speed turns by -0.01 per call, and one moving in
                // positive X turns by +0.01.
                if (Velocity.X > 0)
                {
                    Rotation += 0.01f;
                }
                else
                {
                    Rotation -= 0.01f;
                }
                // Friction here is 0.1 per call, and speeds inside ±0.2 are zeroed.
                if (Velocity.X > 0)
                {
                    Velocity.X -= 0.1f;
                }
                if (Velocity.X < 0)
                {
                    Velocity.X += 0.1f;
                }
                if (Velocity.X > -0.2f && Velocity.X < 0.2f)
                {
                    Velocity.X = 0;
                }
                if (Velocity.Z > 0)
                {
                    Velocity.Z -= 0.1f;
                }
                if (Velocity.Z < 0)
                {
                    Velocity.Z += 0.1f;
                }
                if (Velocity.Z > -0.2f && Velocity.Z < 0.2f)
                {
                    Velocity.Z = 0;
                }
                // Gravity is 0.1 per call, a fifth of P_Leaf's 0.5, so the fall speed needs about
                // 100 calls to reach its cap of 10.
                if (Velocity.Y > -10)
                {
                    Velocity.Y -= 0.1f;
                }
                Position.X += Velocity.X;
                Position.Z += Velocity.Z;
                Position.Y += Velocity.Y;
                // Any ground contact stops the leaf, and opacity then drops 0.1 per call instead
                // of 0.02.
                if (Position.Y < 0)
                {
                    Position.Y = 0;
                    Stopped = true;
                }
            }

            if (Alpha < 0.1f)
            {
                Alive = false;
            }
        }

        public override void Draw (SpriteBatch spriteBatch)
        {
            spriteBatch.Draw (Game1.masterTileset, new Vector2 ((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle (16, 80, 16, 16), Colour * Alpha, Rotation, new Vector2 (8), 4f, SpriteEffects.None, (int)Position.Z + (int)Position.Y + Zdepth);
        }

    }
}
