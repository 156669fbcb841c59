/*
 * Shows the same shrinking, fading strip as P_ChargeSquare2, but its position and rotation are
 * fixed once in the constructor from the dir argument. It therefore stays where the player was
 * when it was created instead of following them. Update only counts Scale and Alpha down, and
 * Draw_Lights renders a full-size and a half-size copy. Draw is empty.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class P_ChargeSquare3 : Particle
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="P_ChargeSquare3" /> class.
        /// </summary>
        /// <param name="dir">The dir.</param>
        public P_ChargeSquare3(int dir)
        {
            this.Scale = 14f;
            this.Alpha = 0.5f;
            // The checks for dir 1 to 3 do not return, so the early return below catches every
            // value except 4. Dir 4 is handled by the final two lines, and values outside 1 to 4
            // leave Position and Rotation at their defaults.
            if (dir == 1)
            {
                this.Position = Game1.player.Position + new Vector3(0f, 0f, -72f);
                this.Rotation = 0.0f;
            }
            if (dir == 2)
            {
                this.Position = Game1.player.Position + new Vector3(52f, 0f, -16f);
                this.Rotation = 1.5707964f;
            }
            if (dir == 3)
            {
                this.Position = Game1.player.Position + new Vector3(0f, 0f, 28f);
                this.Rotation = 3.1415927f;
            }
            if (dir != 4)
                return;
            this.Position = Game1.player.Position + new Vector3(-52f, 0f, -16f);
            this.Rotation = -1.5707964f;
        }

        /// <summary>
        /// Updates the specified game time.
        /// </summary>
        /// <param name="gameTime">The game time.</param>
        public override void Update(GameTime gameTime)
        {
            // The countdown is the same as in P_ChargeSquare2. From Scale 14 and Alpha 0.5, Alpha
            // falls under 0.1 at about frame 8 or 9, well before Scale would drop below 4 at frame
            // 11.
            --this.Scale;
            this.Alpha -= 0.05f;
            if (this.Alpha >= 0.100000001490116 && this.Scale >= 4.0)
                return;
            this.Alive = false;
        }

        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
            // Both passes rotate about the centre of the 8x12 source, so the half-scale core stays
            // centred in the full strip.
            spriteBatch.Draw(Game1.square, new Vector2((int)this.Position.X, (int)this.Position.Z - (int)this.Position.Y), new Rectangle(0, 0, 8, 12), this.Colour * this.Alpha * 0.5f, this.Rotation, new Vector2(4f, 6f), this.Scale, SpriteEffects.None, 0.0f);
            spriteBatch.Draw(Game1.square, new Vector2((int)this.Position.X, (int)this.Position.Z - (int)this.Position.Y), new Rectangle(0, 0, 8, 12), this.Colour * this.Alpha * 0.5f, this.Rotation, new Vector2(4f, 6f), this.Scale / 2f, SpriteEffects.None, 0.0f);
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
