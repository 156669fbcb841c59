/*
 * Square particle that flies, falls and bounces before settling and fading. Update has two states,
 * split by Stopped. In flight it fades at 0.05, damps X and Z, applies gravity and handles ground
 * contact. Once stopped it only fades, at 0.1 per update. Alive is cleared when Alpha drops below
 * 0.1 in either state.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
    public class P_BasicSquare : Particle
    {
        // Spawn
        public P_BasicSquare(Vector3 position, Vector3 velocity, Vector3 size, Color colour)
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
                Alpha = Alpha - 0.1f;
            }
            else
            {
                // Colour
                Alpha = Alpha - 0.05f;

                // Velocity - X
                if (Velocity.X > 0)
                {
                    // Each damping step removes 0.25 of speed per update. A speed such as 0.1
                    // flips sign and back before the snap below zeroes it.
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

                // Velocity - Y
                if (Velocity.Y > -10)
                {
                    // Gravity adds 0.5 downward per update until the speed reaches -10.
                    Velocity.Y = Velocity.Y - 0.5f; // Limit on fall speed
                }

                Position.X = Position.X + Velocity.X;
                Position.Z = Position.Z + Velocity.Z;
                Position.Y = Position.Y + Velocity.Y;

                // Hit the ground
                if (Position.Y < 0)
                {
                    // A landing faster than 3 bounces back at half speed, so -8 becomes 4. Slower
                    // landings settle, set Stopped and switch to frame 1.
                    if (Velocity.Y < -3)
                    {
                        Velocity.Y = Velocity.Y * -0.5f;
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

        // Draw
        public override void Draw(SpriteBatch spriteBatch)
        {
            // Drawn as a Size.X by Size.Z patch of the square texture at 4x scale, raised on
            // screen by height Y.
            spriteBatch.Draw(Game1.square, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(0, 0, (int)Size.X, (int)Size.Z), Colour * Alpha, 0, new Vector2(1, 1), 4, SpriteEffects.None, (int)Position.Z + Zdepth);
        }
    }
}
