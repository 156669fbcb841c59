/*
 * Grey particle that drifts while its sideways speed slows, fading at 0.01 per update until Alpha
 * drops below 0.1.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class P_CeilingDust : Particle
    {
        // Spawn
        public P_CeilingDust(Vector3 position, Vector3 velocity, Vector3 size)
        {
            Position = position;
            Velocity = velocity;
            // Next(180, 255) gives 180 to 254, and the same value is used for all three channels,
            // so each particle is a light grey.
            int random = Game1.RandomNumber.Next(180, 255);
            Colour = new Color(random, random, random);
            Size = size;
            Zdepth = Game1.RandomFloat(500, 1000, 500);
        }

        // Update
        public override void Update(GameTime gameTime)
        {
            // Velocity - X
            if (Velocity.X > 0)
            {
                // Damping here is 0.1 per update. A speed of 0.05 flips to -0.05, back to 0.05,
                // and then the snap zeroes it.
                Velocity.X = Velocity.X - 0.1f;
            }
            if (Velocity.X < 0)
            {
                Velocity.X = Velocity.X + 0.1f;
            }
            if (Velocity.X > -0.2f && Velocity.X < 0.2f)
            {
                Velocity.X = 0f;
            }

            // Velocity - Z
            if (Velocity.Z > 0)
            {
                Velocity.Z = Velocity.Z - 0.1f;
            }
            if (Velocity.Z < 0)
            {
                Velocity.Z = Velocity.Z + 0.1f;
            }
            if (Velocity.Z > -0.2f && Velocity.Z < 0.2f)
            {
                Velocity.Z = 0f;
            }

            Position.X = Position.X + Velocity.X;
            Position.Z = Position.Z + Velocity.Z;
            // Vertical motion is doubled and has no gravity, so the particle moves up or down at
            // twice its Y speed.
            Position.Y = Position.Y + (Velocity.Y * 2);

            Alpha = Alpha - 0.01f;
            if (Alpha < 0.1f)
            {
                Alive = false;
            }
        }

        // Draw
        public override void Draw(SpriteBatch spriteBatch)
        {
            // Unlike the other rectangle particles, this draws at Scale rather than a fixed 4.
            spriteBatch.Draw(Game1.square, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(0, 0, (int)Size.X, (int)Size.Z), Colour * Alpha, 0, new Vector2(1, 1), Scale, SpriteEffects.None, (int)Position.Z + Zdepth);
        }
    }
}
