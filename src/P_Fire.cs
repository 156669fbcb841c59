/*
 * Animates a flame puff that fades and swells by random per-update amounts scaled by TimeDelta.
 * Its motion depends on direction: it damps two velocity axes and pushes the third toward a speed
 * of about 2. After moving, it is removed once Alpha falls under 0.1. Draw renders the flame, and
 * Draw_Lights adds a fixed-strength glow from a different tileset region at the same place and
 * scale.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class P_Fire : Particle
    {
        /// <summary>
        /// Direction 0 drifts +Y, 2 drifts -Y, 1 drifts +X and 3 drifts -X. Any other value matches
        /// no branch, so the velocity stays as given.
        /// </summary>
        private int direction;

        /// <summary>
        /// Initializes a new instance of the <see cref="P_Fire" /> class.
        /// </summary>
        /// <param name="position">The position.</param>
        /// <param name="velocity">The velocity.</param>
        /// <param name="direc">The direc.</param>
        public P_Fire(Vector3 position, Vector3 velocity, int direc = 0)
        {
            this.Position = position;
            this.Velocity = velocity;
            this.Zdepth = Game1.RandomFloat(500, 1000, 500.0f);
            this.direction = direc;
        }

        /// <summary>
        /// Updates the specified game time.
        /// </summary>
        /// <param name="gameTime">The game time.</param>
        public override void Update(GameTime gameTime)
        {
            // Both random amounts are multiplied by TimeDelta, so the fade and growth per second
            // stay steady when frame timing changes.
            this.Alpha -= Game1.RandomFloat(10, 50, 500f) * Game1.TimeDelta;
            this.Scale += Game1.RandomFloat(10, 100, 500f) * Game1.TimeDelta;
            if (this.direction == 0)
            {
                // For direction 0, X and Z lose 0.1 * TimeDelta toward zero and snap to zero
                // inside (-0.2, 0.2).
                if (this.Velocity.X > 0.0)
                    this.Velocity.X -= 0.1f * Game1.TimeDelta;
                if (this.Velocity.X < 0.0)
                    this.Velocity.X += 0.1f * Game1.TimeDelta;
                if (this.Velocity.Z > 0.0)
                    this.Velocity.Z -= 0.1f * Game1.TimeDelta;
                if (this.Velocity.Z < 0.0)
                    this.Velocity.Z += 0.1f * Game1.TimeDelta;
                if (this.Velocity.X > -0.200000002980232 && this.Velocity.X < 0.200000002980232)
                    this.Velocity.X = 0.0f;
                if (this.Velocity.Z > -0.200000002980232 && this.Velocity.Z < 0.200000002980232)
                    this.Velocity.Z = 0.0f;
                // Y gains 0.01 * TimeDelta while below 2, so the flame rises ever faster up to
                // just above 2. Draw subtracts Y, so this moves it up the screen.
                if (this.Velocity.Y < 2.0)
                    this.Velocity.Y += 0.01f * Game1.TimeDelta;
            }
            else if (this.direction == 2)
            {
                // Direction 2 uses the same X and Z damping as direction 0 but pushes Y downward
                // instead.
                if (this.Velocity.X > 0.0)
                    this.Velocity.X -= 0.1f * Game1.TimeDelta;
                if (this.Velocity.X < 0.0)
                    this.Velocity.X += 0.1f * Game1.TimeDelta;
                if (this.Velocity.Z > 0.0)
                    this.Velocity.Z -= 0.1f * Game1.TimeDelta;
                if (this.Velocity.Z < 0.0)
                    this.Velocity.Z += 0.1f * Game1.TimeDelta;
                if (this.Velocity.X > -0.200000002980232 && this.Velocity.X < 0.200000002980232)
                    this.Velocity.X = 0.0f;
                if (this.Velocity.Z > -0.200000002980232 && this.Velocity.Z < 0.200000002980232)
                    this.Velocity.Z = 0.0f;
                // Y loses 0.01 * TimeDelta while above -2, so the flame sinks at up to about 2.
                if (this.Velocity.Y > -2.0)
                    this.Velocity.Y -= 0.01f * Game1.TimeDelta;
            }
            else if (this.direction == 1)
            {
                // Direction 1 damps Y and Z instead, leaving X as the drifting axis.
                if (this.Velocity.Y > 0.0)
                    this.Velocity.Y -= 0.1f * Game1.TimeDelta;
                if (this.Velocity.Y < 0.0)
                    this.Velocity.Y += 0.1f * Game1.TimeDelta;
                if (this.Velocity.Z > 0.0)
                    this.Velocity.Z -= 0.1f * Game1.TimeDelta;
                if (this.Velocity.Z < 0.0)
                    this.Velocity.Z += 0.1f * Game1.TimeDelta;
                if (this.Velocity.Y > -0.200000002980232 && this.Velocity.Y < 0.200000002980232)
                    this.Velocity.Y = 0.0f;
                if (this.Velocity.Z > -0.200000002980232 && this.Velocity.Z < 0.200000002980232)
                    this.Velocity.Z = 0.0f;
                // X gains 0.01 * TimeDelta while below 2, pushing the flame toward +X.
                if (this.Velocity.X < 2.0)
                    this.Velocity.X += 0.01f * Game1.TimeDelta;
            }
            else if (this.direction == 3)
            {
                // Direction 3 mirrors direction 1, damping Y and Z.
                if (this.Velocity.Y > 0.0)
                    this.Velocity.Y -= 0.1f * Game1.TimeDelta;
                if (this.Velocity.Y < 0.0)
                    this.Velocity.Y += 0.1f * Game1.TimeDelta;
                if (this.Velocity.Z > 0.0)
                    this.Velocity.Z -= 0.1f * Game1.TimeDelta;
                if (this.Velocity.Z < 0.0)
                    this.Velocity.Z += 0.1f * Game1.TimeDelta;
                if (this.Velocity.Y > -0.200000002980232 && this.Velocity.Y < 0.200000002980232)
                    this.Velocity.Y = 0.0f;
                if (this.Velocity.Z > -0.200000002980232 && this.Velocity.Z < 0.200000002980232)
                    this.Velocity.Z = 0.0f;
                // X loses 0.01 * TimeDelta while above -2, pushing the flame toward -X.
                if (this.Velocity.X > -2.0)
                    this.Velocity.X -= 0.01f * Game1.TimeDelta;
            }
            // Velocity is applied once more scaled by TimeDelta, so each axis moves velocity times
            // TimeDelta per update.
            this.Position += this.Velocity * Game1.TimeDelta;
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
            // Layer depth is ground Z plus 3 rather than the random offset other particles use, so
            // flames sort just in front of objects at the same Z.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)this.Position.X, (int)this.Position.Z - (int)this.Position.Y), new Rectangle(736, 544, 48, 48), Color.White * this.Alpha, this.Rotation, new Vector2(24f, 24f), this.Scale, this.Se, this.Position.Z + 3f);
        }

        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
            // The glow uses a constant 0.3 strength, so it does not fade with Alpha. It does
            // follow Scale and Rotation, so it grows with the flame.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)this.Position.X, (int)this.Position.Z - (int)this.Position.Y), new Rectangle(736, 496, 48, 48), Color.White * 0.3f, this.Rotation, new Vector2(24f, 24f), this.Scale, this.Se, 0.0f);
        }
    }
}
