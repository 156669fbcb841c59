/*
 * Rectangle particle that slides across the ground plane, slowing to a stop while it fades. Update
 * damps the X and Z speeds, moves by all three, and ends the particle once Alpha falls below 0.05.
 * With the default alpha of 1 that is about 20 updates.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class P_BasicRect : Particle
    {
        // Spawn
        public P_BasicRect(Vector3 position, Vector3 velocity, Vector3 size, Color colour, float alpha = 1)
        {
            Position = position;
            Velocity = velocity;
            Colour = colour;
            Size = size;
            Alpha = alpha;
            Zdepth = Game1.RandomFloat(500, 1000, 500);
        }

        // Update
        public override void Update(GameTime gameTime)
        {
            // Colour
            Alpha = Alpha - 0.05f;

            // Velocity - X
            if (Velocity.X > 0)
            {
                // Both sign checks run in turn, so a small speed that crosses zero is pushed back.
                // For example, 0.1 becomes -0.15, then 0.1 again, and only the snap below stops
                // it.
                Velocity.X = Velocity.X - 0.25f;
            }
            if (Velocity.X < 0)
            {
                Velocity.X = Velocity.X + 0.25f;
            }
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

            Position.X = Position.X + Velocity.X;
            Position.Z = Position.Z + Velocity.Z;
            // Y velocity gets no gravity or damping here, so any vertical speed keeps a constant
            // drift.
            Position.Y = Position.Y + Velocity.Y;

            if (Alpha < 0.05f)
            {
                Alive = false;
            }
        }

        // Draw
        public override void Draw(SpriteBatch spriteBatch)
        {
            // The source rectangle is Size.X by Size.Z pixels of the square texture, drawn at 4x
            // scale.
            spriteBatch.Draw(Game1.square, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(0, 0, (int)Size.X, (int)Size.Z), Colour * Alpha, 0, new Vector2(1, 1), 4, SpriteEffects.None, (int)Position.Z + Zdepth);
        }
    }
}
