/*
 * Animates a spark that flies out, falls under gravity, lands and stops, cycling through four
 * flicker frames as it fades. Update always advances the frame timer and the fade. Movement runs
 * only until the spark reaches Y = 0, after which Stopped freezes it in place. Draw picks an 18x18
 * tileset cell by Frame.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class P_Ember : Particle
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="P_Ember" /> class.
        /// </summary>
        /// <param name="position">The position.</param>
        /// <param name="velocity">The velocity.</param>
        public P_Ember(Vector3 position, Vector3 velocity)
        {
            this.Position = position;
            this.Velocity = velocity;
            // Alpha starts at 4 and loses 0.05 per update, so it drops below 0.1 after 79 updates
            // whatever the spark is doing.
            this.Alpha = 4f;
            this.Zdepth = Game1.RandomFloat(500, 1000, 500.0f);
        }

        /// <summary>
        /// Updates the specified game time.
        /// </summary>
        /// <param name="gameTime">The game time.</param>
        public override void Update(GameTime gameTime)
        {
            // Frame advances once more than 50 ms have built up and wraps from 3 back to 0, so the
            // flicker keeps running after landing.
            this.Timer += gameTime.ElapsedGameTime.Milliseconds;
            if (this.Timer > 50.0)
            {
                this.Timer = 0f;
                ++this.Frame;
                if (this.Frame > 3)
                    this.Frame = 0;
            }
            this.Alpha -= 0.05f;
            if (!this.Stopped)
            {
                // While the spark is in flight, X and Z lose 0.25 per update toward zero and snap
                // to zero inside (-0.2, 0.2).
                if (this.Velocity.X > 0.0)
                    this.Velocity.X -= 0.25f;
                if (this.Velocity.X < 0.0)
                    this.Velocity.X += 0.25f;
                if (this.Velocity.X > -0.200000002980232 && this.Velocity.X < 0.200000002980232)
                    this.Velocity.X = 0.0f;
                if (this.Velocity.Z > 0.0)
                    this.Velocity.Z -= 0.25f;
                if (this.Velocity.Z < 0.0)
                    this.Velocity.Z += 0.25f;
                if (this.Velocity.Z > -0.200000002980232 && this.Velocity.Z < 0.200000002980232)
                    this.Velocity.Z = 0.0f;
                // Gravity subtracts 0.5 per update until Y velocity reaches -10, which caps the
                // fall speed near -10.
                if (this.Velocity.Y > -10.0)
                    this.Velocity.Y -= 0.5f;
                this.Position.X += this.Velocity.X;
                this.Position.Z += this.Velocity.Z;
                this.Position.Y += this.Velocity.Y;
                // Reaching the ground clamps Y to 0 and sets Stopped, so the block above never
                // runs again for this spark.
                if (this.Position.Y < 0.0)
                {
                    this.Position.Y = 0.0f;
                    this.Stopped = true;
                    this.Frame = 1;
                }
            }
            if (this.Alpha >= 0.100000001490116)
                return;
            this.Alive = false;
        }

        /// <summary>
        /// Draws the specified sprite batch.
        /// </summary>
        /// <param name="spriteBatch">The sprite batch.</param>
        public override void Draw(SpriteBatch spriteBatch)
        {
            // Cells sit 18 pixels apart from x 704. Origin (9, 16) is near the bottom centre of
            // the cell, so the spark sits on its Position.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)this.Position.X, (int)this.Position.Z - (int)this.Position.Y), new Rectangle(704 + this.Frame * 18, 64, 18, 18), this.Colour * this.Alpha, 0.0f, new Vector2(9f, 16f), 4f, SpriteEffects.None, (int)this.Position.Z + this.Zdepth);
        }
    }
}
