/*
 * Particle that flies, falls and stays where it lands. In flight, Update damps the X and Z speeds
 * by 0.25, applies gravity capped at -10 and moves. Touching the ground sets Stopped and pins the
 * particle at height 0, after which it no longer moves. Alpha drops by 0.01 per update in both
 * states, so the fade rate is the same in flight and on the ground.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
    public class P_Blood : Particle
    {
        // Spawn
        public P_Blood(Vector3 position, Vector3 velocity, Vector3 size, Color colour)
        {
            Position = position;
            Velocity = velocity;
            Colour = colour;
            Size = size;
            Zdepth = Game1.RandomFloat(500, 1000, 500);
        }

        // Update
        public override void Update(GameTime gameTime)
        {
            if (Stopped)
            {
                // Colour
                Alpha = Alpha - 0.01f;
            }
            else
            {
                // Colour
                Alpha = Alpha - 0.01f;

                // Velocity - X
                if (Velocity.X > 0)
                {
                    Velocity.X = Velocity.X - 0.25f;
                }
                if (Velocity.X < 0)
                {
                    Velocity.X = Velocity.X + 0.25f;
                }
                // The snap zeroes small speeds that the two sign checks would otherwise keep
                // flipping around zero.
                if (Velocity.X > -0.2f && Velocity.X < 0.2f)
                {
                    Velocity.X = 0f;
                }

                // Velocity - Z
                if (Velocity.Z > 0)
                {
                    Velocity.Z = Velocity.Z - 0.25f;
                }
                if (Velocity.Z < 0)
                {
                    Velocity.Z = Velocity.Z + 0.25f;
                }
                if (Velocity.Z > -0.2f && Velocity.Z < 0.2f)
                {
                    Velocity.Z = 0f;
                }

                // Velocity - Y
                if (Velocity.Y > -10)
                {
                    Velocity.Y = Velocity.Y - 0.5f; // Limit on fall speed
                }

                Position.X = Position.X + Velocity.X;
                Position.Z = Position.Z + Velocity.Z;
                Position.Y = Position.Y + Velocity.Y;

                // Hit the ground
                if (Position.Y < 0)
                {
                    // There is no bounce: any contact stops the particle, whatever its speed.
                    Stopped = true;
                    Position.Y = 0;
                }
            }

            // Death depends only on Alpha, so a particle still in the air fades out just the same.
            if (Alpha < 0.1f)
            {
                Alive = false;
            }
        }

        // Draw
        public override void Draw(SpriteBatch spriteBatch)
        {
            // Screen position is X across and Z minus height Y down, drawn at 4x scale with layer
            // depth from Z plus Zdepth.
            spriteBatch.Draw(Game1.square, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(0, 0, (int)Size.X, (int)Size.Z), Colour * Alpha, 0, new Vector2(1, 1), 4, SpriteEffects.None, (int)Position.Z + Zdepth);
        }
    }
}
