/*
 * Particle that falls, spreads out sideways on first touching the ground, then rises slowly while
 * fading. The constructor picks a random size and a weighted random colour. Each Update advances
 * an 80 ms frame timer, darkens the colour, applies gravity, handles the first ground contact and
 * clears Alive once faded. Draw renders the particle as a tinted square.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
    public class P_BalrogSmoke : Particle
    {
        // Spawn
        public P_BalrogSmoke(Vector3 position, Vector3 velocity)
        {
            Position = position;
            Velocity = velocity;
            Zdepth = Game1.RandomFloat(500, 1000, 500);
            Scale = Game1.RandomNumber.Next(2, 5);
            Alpha = 2;

            // Colour
            Colour = new Color(255, 200, 100); // Orangey yellow
            // Next(7) gives 0 to 6: one value keeps orange-yellow, four give (40, 0, 5) and two
            // give black.
            int random = Game1.RandomNumber.Next(7);
            if (random == 0) { Colour = new Color(255, 200, 100); }
            if (random == 1) { Colour = new Color(40, 0, 5); }
            if (random == 2) { Colour = new Color(40, 0, 5); }
            if (random == 3) { Colour = new Color(40, 0, 5); }
            if (random == 4) { Colour = new Color(40, 0, 5); }
            if (random == 5) { Colour = new Color(0, 0, 0); }
            if (random == 6) { Colour = new Color(0, 0, 0); }
        }

        // Stopped = hit the ground
        bool hitg = false;

        // Update
        public override void Update(GameTime gameTime)
        {

            // Each time more than 80 ms have passed, Frame advances. While Scale is under 4, a
            // Next(10) result of 8 or 9 (2 in 10) also adds a whole step of growth.
            Timer = Timer + gameTime.ElapsedGameTime.Milliseconds;
            if (Timer > 80)
            {
                Timer = 0;
                Frame = Frame + 1;
                if (Game1.RandomNumber.Next(10) > 7 && Scale < 4)
                {
                    Scale = Scale + 1; // Grow with randomness
                }
            }

            // Colour
            if (Frame > 2)
            {
                // Past frame 2, each channel drops by 5 per update. Every starting channel value
                // is a multiple of 5, so each stops exactly at 0; 255 takes 51 updates.
                if (Colour.R > 0)
                {
                    Colour.R = (byte)(Colour.R - 5);
                }
                if (Colour.G > 0)
                {
                    Colour.G = (byte)(Colour.G - 5);
                }
                if (Colour.B > 0)
                {
                    Colour.B = (byte)(Colour.B - 5);
                }
                if (Colour.R < 0)
                {
                    Colour.R = 0;
                }
                if (Colour.G < 0)
                {
                    Colour.G = 0;
                }
                if (Colour.B < 0)
                {
                    Colour.B = 0;
                }
            }

            // Gravity
            if (!hitg)
            {
                // Before landing, downward speed builds by 0.1 per update to about 2. Afterwards
                // it starts from 0 and rises by 0.001 per update, so the particle lifts off very
                // slowly.
                if (Velocity.Y > -2)
                {
                    Velocity.Y = Velocity.Y - 0.1f; // Limit on gravity
                }
            }
            else
            {
                if (Velocity.Y < 2)
                {
                    Velocity.Y = Velocity.Y + 0.001f; // Limit on buoyancy
                }
            }

            Position.X = Position.X + Velocity.X;
            Position.Z = Position.Z + Velocity.Z;
            Position.Y = Position.Y + Velocity.Y;

            // Hit the ground
            if (Position.Y < 0)
            {
                Position.Y = 0;
                if (!hitg)
                {
                    hitg = true;
                    // This runs on first contact only. X speed takes the negatively bounded range,
                    // or the positively bounded one for half of the Next(10) results, and Z takes
                    // a range symmetric about zero.
                    Velocity.X = Game1.RandomFloat(-200, -100, 100);
                    if (Game1.RandomNumber.Next(10) > 4)
                    {
                        Velocity.X = Game1.RandomFloat(100, 200, 100);
                    }
                    Velocity.Z = Game1.RandomFloat(-200, 200, 200);
                    Velocity.Y = 0;
                }
            }

            Scale = Scale + 0.01f; // Grow

            if (hitg)
            {
                // Fading starts only after landing. From Alpha 2 at 0.05 per update, it takes
                // about 38 updates to pass below 0.1.
                Alpha = Alpha - 0.05f;
            }
            if (Alpha < 0.1f)
            {
                Alive = false;
            }
        }

        // Draw
        public override void Draw(SpriteBatch spriteBatch)
        {
            // Height Y is subtracted from Z, so height lifts the sprite up the screen. Layer depth
            // is Z plus the random Zdepth offset.
            spriteBatch.Draw(Game1.square, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(0, 0, 4, 4), Colour * Alpha, 0, new Vector2(2, 2), Scale, SpriteEffects.None, (int)Position.Z + Zdepth);
        }
    }
}
