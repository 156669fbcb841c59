/*
 * Animates a pink flame puff that swells and fades by random per-update amounts and always drifts
 * upward. Update uses no TimeDelta, so its rates are per update call rather than per unit of game
 * time. Draw stretches a single pixel of Game1.square by Scale. Draw_Lights is empty.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class P_FirePurple : Particle
    {
        private int direction;

        /// <summary>
        /// Initializes a new instance of the <see cref="P_FirePurple" /> class.
        /// </summary>
        /// <param name="position">The position.</param>
        /// <param name="velocity">The velocity.</param>
        /// <param name="direc">The direc.</param>
        public P_FirePurple(Vector3 position, Vector3 velocity, int direc = 0)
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
            // These random steps are not scaled by TimeDelta, so how long the puff lasts depends
            // on how often Update runs.
            this.Alpha -= Game1.RandomFloat(10, 50, 500f);
            this.Scale += Game1.RandomFloat(10, 100, 500f);
            // X and Z lose 0.1 per update toward zero and snap to zero inside (-0.2, 0.2).
            if (this.Velocity.X > 0.0)
                this.Velocity.X -= 0.1f;
            if (this.Velocity.X < 0.0)
                this.Velocity.X += 0.1f;
            if (this.Velocity.Z > 0.0)
                this.Velocity.Z -= 0.1f;
            if (this.Velocity.Z < 0.0)
                this.Velocity.Z += 0.1f;
            if (this.Velocity.X > -0.200000002980232 && this.Velocity.X < 0.200000002980232)
                this.Velocity.X = 0.0f;
            if (this.Velocity.Z > -0.200000002980232 && this.Velocity.Z < 0.200000002980232)
                this.Velocity.Z = 0.0f;
            // Y gains 0.01 per update while below 4, giving a slow climb up to about 4 per update.
            if (this.Velocity.Y < 4.0)
                this.Velocity.Y += 0.01f;
            this.Position += this.Velocity;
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
            // The source is a 1x1 rectangle with origin (0, 0), so Scale sets the square's pixel
            // size and it grows from its top-left corner rather than its centre.
            spriteBatch.Draw(Game1.square, new Vector2((int)this.Position.X, (int)this.Position.Z - (int)this.Position.Y), new Rectangle(0, 0, 1, 1), Color.Pink * this.Alpha, this.Rotation, new Vector2(0f, 0f), this.Scale, this.Se, this.Position.Z + 3f);
        }

        /// <summary>
        /// This override is empty, so this particle adds nothing to the light pass.
        /// </summary>
        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
        }
    }
}
