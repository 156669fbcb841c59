/*
 * Shows a strip of light on the player's facing side that shrinks and fades out, drawn only in the
 * light pass. Every Update re-reads the player's Direction and Position, so the strip tracks the
 * player while it runs down. Scale and Alpha fall by fixed per-frame steps until either passes its
 * lower bound. Draw is empty, so the strip exists only as light.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class P_ChargeSquare2 : Particle
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="P_ChargeSquare2" /> class.
        /// </summary>
        public P_ChargeSquare2()
        {
            this.Scale = 14f;
            this.Alpha = 0.5f;
        }

       
        /// <summary>
        /// Updates the specified game time.
        /// </summary>
        /// <param name="gameTime">The game time.</param>
        public override void Update(GameTime gameTime)
        {
            // Directions 1 to 4 set an offset and a quarter-turn rotation. These offsets are
            // shorter than in P_ChargeSquare, for example 72 rather than 88 upward. Other values
            // leave the last position in place.
            if (Game1.player.Direction == 1)
            {
                this.Position = Game1.player.Position + new Vector3(0f, 0f, -72f);
                this.Rotation = 0.0f;
            }
            if (Game1.player.Direction == 2)
            {
                this.Position = Game1.player.Position + new Vector3(52f, 0f, -16f);
                this.Rotation = 1.5707964f;
            }
            if (Game1.player.Direction == 3)
            {
                this.Position = Game1.player.Position + new Vector3(0f, 0f, 28f);
                this.Rotation = 3.1415927f;
            }
            if (Game1.player.Direction == 4)
            {
                this.Position = Game1.player.Position + new Vector3(-52f, 0f, -16f);
                this.Rotation = -1.5707964f;
            }
            // From Scale 14 and Alpha 0.5, after n frames Scale is 14 - n and Alpha is 0.5 -
            // 0.05n. Alpha drops under 0.1 at frame 8 or 9, depending on float rounding, while
            // Scale would drop under 4 only at frame 11, so the fade ends the particle first.
            --this.Scale;
            this.Alpha -= 0.05f;
            // 0.100000001490116 is the float 0.1f widened to double, so this is the same 0.1
            // threshold the other particles use.
            if (this.Alpha >= 0.100000001490116 && this.Scale >= 4.0)
                return;
            this.Alive = false;
        }

        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
            // Two passes at Scale and Scale/2 share origin (4, 6), the centre of the 8x12 source.
            // The smaller copy lies inside the larger one, and with both at half colour the
            // overlap is brighter.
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
