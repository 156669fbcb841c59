/*
 * Shows a one-shot ring that expands and fades where the player stood when it was created, and it
 * is drawn only in the light pass. The constructor starts a tween on Scale and Alpha, and Update
 * advances that tween by real elapsed seconds. The tween's completion callback is the only place
 * the particle is marked dead. Draw is empty, so nothing appears in the normal sprite pass.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class P_ChargeCircle : Particle
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="P_ChargeCircle" /> class.
        /// </summary>
        public P_ChargeCircle()
        {
            this.Alpha = 1f;
            this.Scale = 0.2f;
            this.Position = Game1.player.Position;
            // Y is fixed at 24, and Draw_Lights subtracts Y from the screen Z, so the ring sits 24
            // pixels above the player's ground point.
            this.Position.Y = 24f;
            // Over 0.3 seconds, Scale runs from 0.2 to 14 and Alpha from 1 to 0. Alive is cleared
            // only in OnComplete, so Update must keep being called for the particle to end.
            this.tweener.Tween(this,
                new { Scale = 14, Alpha = 0 }, .3f, 0f).OnComplete(() =>
            { this.Alive = false; });
        }


        /// <summary>
        /// Updates the specified game time.
        /// </summary>
        /// <param name="gameTime">The game time.</param>
        public override void Update(GameTime gameTime)
        {
            this.tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
        }

        /// <summary>
        /// Draws the specified sprite batch.
        /// </summary>
        /// <param name="spriteBatch">The sprite batch.</param>
        public override void Draw(SpriteBatch spriteBatch)
        {
        }

        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
            // Origin (32, 32) is the centre of the 64x64 source region, so scaling grows each
            // layer around Position. The extra 0.5 halves the colour on top of the tween's fade.
            spriteBatch.Draw(Game1.playersprite, new Vector2((int)this.Position.X, (int)this.Position.Z - (int)this.Position.Y), new Rectangle(913, 0, 64, 64), this.Colour * this.Alpha * 0.5f, this.Rotation, new Vector2(32f, 32f), this.Scale, SpriteEffects.None, 0.0f);
            spriteBatch.Draw(Game1.playersprite, new Vector2((int)this.Position.X, (int)this.Position.Z - (int)this.Position.Y), new Rectangle(913, 0, 64, 64), this.Colour * this.Alpha * 0.5f, this.Rotation, new Vector2(32f, 32f), this.Scale / 2f, SpriteEffects.None, 0.0f);
            spriteBatch.Draw(Game1.playersprite, new Vector2((int)this.Position.X, (int)this.Position.Z - (int)this.Position.Y), new Rectangle(913, 0, 64, 64), this.Colour * this.Alpha * 0.5f, this.Rotation, new Vector2(32f, 32f), this.Scale, SpriteEffects.None, 0.0f);
            spriteBatch.Draw(Game1.playersprite, new Vector2((int)this.Position.X, (int)this.Position.Z - (int)this.Position.Y), new Rectangle(913, 0, 64, 64), this.Colour * this.Alpha * 0.5f, this.Rotation, new Vector2(32f, 32f), this.Scale / 2f, SpriteEffects.None, 0.0f);
        }
    }
}
