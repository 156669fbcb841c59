using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class P_Charge1x1 : Particle
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="P_Charge1x1" /> class.
        /// </summary>
        /// <param name="position">The position.</param>
        /// <param name="velocity">The velocity.</param>
        public P_Charge1x1(Vector3 position, Vector3 velocity)
        {
            // Position is an offset from the player, not a world position. Draw adds the player's
            // current position every frame, so the glow follows the player.
            this.Position = position;
            this.Velocity = velocity;
            this.Size = new Vector3(1f, 1f, 1f);
            // A random depth offset spreads overlapping particles across layers so they don't all
            // share one sort key.
            this.Zdepth = Game1.RandomFloat(500, 1000, 500.0f);
            this.Alpha = 0.7f;
        }

        /// <summary>
        /// Updates the specified game time.
        /// </summary>
        /// <param name="gameTime">The game time.</param>
        public override void Update(GameTime gameTime)
        {
            // The fade is a fixed amount per update, not per second. From 0.7 it drops below 0.1
            // after about six or seven updates.
            this.Alpha -= 0.1f;
            this.Position.X += this.Velocity.X;
            this.Position.Z += this.Velocity.Z;
            if (this.Alpha < 0.1f)
                this.Alive = false;
        }

        /// <summary>
        /// Draws the specified sprite batch.
        /// </summary>
        /// <param name="spriteBatch">The sprite batch.</param>
        public override void Draw(SpriteBatch spriteBatch)
        {
            // The anchor is the player position raised by 8. This must match the offset in the
            // depth term so the layering agrees with the drawn spot.
            spriteBatch.Draw(Game1.square, new Vector2((int)Game1.player.Position.X, (int)Game1.player.Position.Z - 8) + new Vector2((int)Position.X, (int)Position.Z), new Rectangle(0, 0, (int)this.Size.X, (int)this.Size.Z), this.Colour * this.Alpha, 0.0f, new Vector2(1f, 1f), 4f, SpriteEffects.None, Game1.player.Position.Z + this.Position.Z + 8f + this.Zdepth);
        }
    }
}
