/*
 * Animates a white snow puff with the same square drawing and size growth as P_Dust. Its movement
 * uses fixed per-update steps with no TimeDelta or 0.7 factor, so its speed depends on how often
 * Update runs. The constructor calls scaleThis with random arguments, and Update advances the
 * tweener by raw elapsed seconds. Alpha is not written here, so removal depends on what the
 * tweener does.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class P_Dust_Snow : Particle
    {
        float scalePluser = Game1.RandomFloat(10, 500, 1000f);
        float alphaMinuser = Game1.RandomFloat(10, 500, 1000f);

        /// <summary>
        /// Initializes a new instance of the <see cref="P_Dust_Snow" /> class.
        /// </summary>
        /// <param name="position">The position.</param>
        /// <param name="velocity">The velocity.</param>
        /// <param name="size">The size.</param>
        public P_Dust_Snow(Vector3 position, Vector3 velocity, Vector3 size)
        {
            this.Position = position;
            this.Velocity = velocity;
            this.Colour = Color.White;
            // Next(3, 20) gives 3 to 19 for the first scaleThis argument, a wider range than
            // P_Dust's 3 to 11.
            scaleThis(Game1.RandomNumber.Next(3, 20), (Game1.RandomFloat(20, 50, 100.0f)), true);
            this.Size = size;
            this.Zdepth = Game1.RandomFloat(500, 1000, 500.0f);
        }

        /// <summary>
        /// Updates the specified game time.
        /// </summary>
        /// <param name="gameTime">The game time.</param>
        public override void Update(GameTime gameTime)
        {
            this.tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
            // X and Z lose 0.1 per update toward zero and snap to zero inside (-0.2, 0.2). A speed
            // of 1 stops after about 8 or 9 updates.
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
            // The whole velocity is added, including an undamped Y, so vertical drift continues at
            // its initial speed.
            this.Position += this.Velocity;
            // A 1x1 puff doubles to 2x2 once faded below half.
            if (this.Alpha < 0.5 && this.Size.X == 1.0)
            {
                this.Size.X = 2f;
                this.Size.Z = 2f;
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
            // Position.Y is subtracted from the screen Z so height lifts the square. Layer depth
            // is ground Z plus the random Zdepth.
            spriteBatch.Draw(Game1.square, new Vector2((int)this.Position.X, (int)this.Position.Z - (int)this.Position.Y), new Rectangle(0, 0, (int)this.Size.X, (int)this.Size.Z), this.Colour * this.Alpha, 0.0f, new Vector2(1f, 1f), this.Scale, SpriteEffects.None, (int)this.Position.Z + this.Zdepth);
        }
    }
}
