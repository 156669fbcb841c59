/*
 * Animates a footstep dust square that slides to rest under friction and is removed when Alpha
 * drops under 0.1. The constructor sets a grey or given colour, a fixed scaleThis call and a
 * random draw depth. Update advances the tweener at the full TimeDelta rate, damps X and Z by 0.1
 * per update, then moves. Alpha is never written in this file, so the fade comes through the
 * tweener.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class P_DustWalk : Particle
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="P_DustWalk" /> class.
        /// </summary>
        /// <param name="position">The position.</param>
        /// <param name="velocity">The velocity.</param>
        /// <param name="size">The size.</param>
        /// <param name="colour">The colour.</param>
        public P_DustWalk(Vector3 position, Vector3 velocity, Vector3 size, Color colour)
        {
            this.Position = position;
            this.Velocity = velocity;
            // Plain white while Show_Rain is below 4 becomes a grey from 180 to 254 on every
            // channel. Any other colour is kept as given.
            if (colour == Microsoft.Xna.Framework.Color.White && Game1.Show_Rain < 4)
            {
                int width = Game1.RandomNumber.Next(180, 255);
                this.Colour = new Color(width, width, width);
            }
            else
                this.Colour = colour;
            // Unlike P_Dust, the scaleThis arguments here are fixed rather than random, so every
            // walk puff gets the same values.
            this.scaleThis(20f, 0.8f, true);
            this.Size = size;
            this.Zdepth = Game1.RandomFloat(500, 1000, 500.0f);
        }

        /// <summary>
        /// Updates the specified game time.
        /// </summary>
        /// <param name="gameTime">The game time.</param>
        public override void Update(GameTime gameTime)
        {

            this.tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
            // Friction is 0.1 * TimeDelta per update with the same (-0.2, 0.2) snap. A speed of 1
            // stops after about 8 or 9 updates, depending on float rounding.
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
            this.Position.X += this.Velocity.X * Game1.TimeDelta;
            this.Position.Z += this.Velocity.Z * Game1.TimeDelta;
            // Y is not damped, so any vertical speed given at creation carries on until the puff
            // is removed.
            this.Position.Y += this.Velocity.Y * Game1.TimeDelta;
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
            // The origin at (1, 1) and layer depth of Position.Z plus a random 500 to 1000 keep
            // these squares in ground-based sort order with one another.
            spriteBatch.Draw(Game1.square, new Vector2((int)this.Position.X, (int)this.Position.Z - (int)this.Position.Y), new Rectangle(0, 0, (int)this.Size.X, (int)this.Size.Z), this.Colour * this.Alpha, 0.0f, new Vector2(1f, 1f), this.Scale, SpriteEffects.None, (int)this.Position.Z + this.Zdepth);
        }
    }
}
