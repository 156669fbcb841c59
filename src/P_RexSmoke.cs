/*
 * A smoke puff that plays an animation while rising and spreading: Update advances its frame on a
 * timer, slows its sideways drift, lifts it, grows it and fades it, all scaled by TimeDelta, and
 * ends it once it has faded or the animation has run out.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
    public class P_RexSmoke : Particle
    {
        public P_RexSmoke (Vector3 position, Vector3 velocity)
        {
            Position = position;
            Velocity = velocity;
            Zdepth = Game1.RandomFloat (500, 1000, 500);
            Scale = 4;
        }

        public override void Update (GameTime gameTime)
        {
            // Timer counts scaled milliseconds, and a frame steps each time it passes 80 and
            // restarts at 0, so at 16 ms per call a step comes every 6 calls.
            Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
            if (Timer > 80)
            {
                Timer = 0;
                Frame++;
                if (Frame > 8)
                {
                    // Zeroing opacity once Frame passes 8 makes the check at the end remove the
                    // particle in this same call.
                    Alpha = 0;
                }
            }
            if (Velocity.X > 0)
            {
                Velocity.X -= 0.1f * Game1.TimeDelta;
            }
            if (Velocity.X < 0)
            {
                Velocity.X += 0.1f * Game1.TimeDelta;
            }
            if (Velocity.X > -0.2f && Velocity.X < 0.2f)
            {
                Velocity.X = 0;
            }
            if (Velocity.Z > 0)
            {
                Velocity.Z -= 0.1f * Game1.TimeDelta;
            }
            if (Velocity.Z < 0)
            {
                Velocity.Z += 0.1f * Game1.TimeDelta;
            }
            if (Velocity.Z > -0.2f && Velocity.Z < 0.2f)
            {
                Velocity.Z = 0;
            }
            // Upward speed builds by 0.1 per unit of time up to about 2, so the smoke keeps
            // rising.
            if (Velocity.Y < 2)
            {
                Velocity.Y += 0.1f * Game1.TimeDelta;
            }
            Position.X += Velocity.X * Game1.TimeDelta;
            Position.Z += Velocity.Z * Game1.TimeDelta;
            Position.Y += Velocity.Y * Game1.TimeDelta;
            Scale += 0.002f * Game1.TimeDelta;
            Alpha -= 0.005f * Game1.TimeDelta;
            if (Alpha < 0.1f)
            {
                Alive = false;
            }
        }

        public override void Draw (SpriteBatch spriteBatch)
        {
            spriteBatch.Draw (Game1.masterTileset, new Vector2 ((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle (512 + Frame * 16, 192, 16, 16), Colour * Alpha, 0, new Vector2 (8, 8), Scale, SpriteEffects.None, (int)Position.Z + Zdepth);
        }

    }
}
