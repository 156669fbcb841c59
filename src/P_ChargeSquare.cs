/*
 * Shows a strip of light on the side the player faces that shrinks while it fades in, drawn only
 * in the light pass. Each Update re-reads Game1.player.Direction and Position, so the strip
 * follows the player every frame. It then steps Scale and Alpha by fixed per-frame amounts until
 * one of them leaves its range.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class P_ChargeSquare : Particle
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="P_ChargeSquare" /> class.
        /// </summary>
        public P_ChargeSquare()
        {
          
            this.Scale = 12f;
            this.Alpha = 0f;
        }

        /// <summary>
        /// Updates the specified game time.
        /// </summary>
        /// <param name="gameTime">The game time.</param>
        public override void Update(GameTime gameTime)
        {
            // Directions 1 to 4 each choose an offset and a rotation in quarter turns. Any other
            // value keeps the position and rotation from the previous frame or from construction.
            if (Game1.player.Direction == 1)
            {
                this.Position = Game1.player.Position + new Vector3(0f, 0f, -88f);
                this.Rotation = 0.0f;
            }
            if (Game1.player.Direction == 2)
            {
                this.Position = Game1.player.Position + new Vector3(80f, 0f, -8f);
                this.Rotation = 1.5707964f;
            }
            if (Game1.player.Direction == 3)
            {
                this.Position = Game1.player.Position + new Vector3(0f, 0f, 56f);
                this.Rotation = 3.1415927f;
            }
            if (Game1.player.Direction == 4)
            {
                this.Position = Game1.player.Position + new Vector3(-80f, 0f, -8f);
                this.Rotation = -1.5707964f;
            }
            // From Scale 12 and Alpha 0, after n frames Scale is 12 - 0.5n and Alpha is 0.05n.
            // Depending on float rounding, Alpha passes 1.0 at frame 20 or 21, while Scale would
            // drop below 0.5 only at frame 24, so the fade-in ends the particle first.
            this.Scale -= 0.5f;
            this.Alpha += 0.05f;
            if (this.Alpha <= 1.0 && this.Scale >= 0.5)
                return;
            this.Alive = false;
        }

        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
            // Origin (4, 8) is the centre of the 8x16 source rectangle, so Rotation turns the
            // strip about Position and Scale stretches it evenly.
            spriteBatch.Draw(Game1.square, new Vector2((int)this.Position.X, (int)this.Position.Z - (int)this.Position.Y), new Rectangle(0, 0, 8, 16), this.Colour * this.Alpha * 0.5f, this.Rotation, new Vector2(4f, 8f), this.Scale, SpriteEffects.None, 0.0f);
        }

        /// <summary>
        /// Draws the specified sprite batch.
        /// </summary>
        /// <param name="spriteBatch">The sprite batch.</param>
        public override void Draw(SpriteBatch spriteBatch)
        {
        }
    }
}
