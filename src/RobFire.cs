/*
 * A rising flame that animates through nine frames, drifts to a stop on the ground plane and
 * floats upward while it grows and fades. The constructor also places a light orb at the spawn
 * point. Every change in Update is scaled by Game1.TimeDelta.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class RobFire : Particle
    {
        /// <summary>
        /// This value is compared with elapsed milliseconds, so it is a per-frame duration, not a
        /// rate. The default of 80 gives about 12.5 frames a second and 720 ms for frames 0 to 8.
        /// </summary>
        int fps;

        public RobFire(Vector3 position, Vector3 velocity, int Fps = 80)
        {
            Position = position;
            Velocity = velocity;
            Zdepth = Game1.RandomFloat(500, 1000, 500);
            Scale = 4f;
            fps = Fps;

            Game1.makeLightOrb(Position, 3, 0.5f, 0f, 0f);
        }

        public override void Update(GameTime gameTime)
        {

            Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
            if (Timer > fps)
            {
                Timer = 0;
                Frame++;
                // Setting Alpha to 0 here makes the Alpha check at the end of this same update end
                // the flame.
                if (Frame > 8)
                    Alpha = 0;
            }

            if (Velocity.X > 0)
                Velocity.X -= 0.1f * Game1.TimeDelta;
            if (Velocity.X < 0)
                Velocity.X += 0.1f * Game1.TimeDelta;
            // Without this snap to zero, stepping by 0.1 could make the speed swing around zero
            // forever instead of stopping.
            if (Velocity.X > -0.2f && Velocity.X < 0.2f)
                Velocity.X = 0;

            if (Velocity.Z > 0)
                Velocity.Z -= 0.1f * Game1.TimeDelta;
            if (Velocity.Z < 0)
                Velocity.Z += 0.1f * Game1.TimeDelta;
            if (Velocity.Z > -0.2f && Velocity.Z < 0.2f)
                Velocity.Z = 0;

            // The upward speed grows by 0.1 per update until it reaches at least 2.
            if (Velocity.Y < 2)
                Velocity.Y += 0.1f * Game1.TimeDelta;

            Position.X += Velocity.X * Game1.TimeDelta;
            Position.Z += Velocity.Z * Game1.TimeDelta;
            Position.Y += Velocity.Y * Game1.TimeDelta;

            Scale += 0.002f * Game1.TimeDelta;
            Alpha -= 0.005f * Game1.TimeDelta;

            if (Alpha < 0.1f)
                Alive = false;
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y),
                new Rectangle(512 + (Frame * 16), 192, 16, 16), Colour * Alpha, 0f, new Vector2(8f, 8f),
                Scale, SpriteEffects.None, (int)Position.Z + Zdepth);
        }
    }
}
