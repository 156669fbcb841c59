/*
 * Draws an expanding white rectangle particle, either filled or as an outline with a given border
 * width. Its growth is started in the constructor through scaleThis and advanced by the tweener on
 * each update, with Game1.TimeDelta applied.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class T_Shockwave2 : Particle
    {
        private int borderWidth;

        public T_Shockwave2(Vector3 position, int width = 32, int height = 20, int border = 0, float startScale = 0f, int endScale = 8, float timeTake = 0.4f, float delay = 0, int repeatTime = 0)
        {
            this.Position = position;
            this.Size = new Vector3(width, 0, height);
            // A random depth offset, added to the 8.12 layer depth in Draw.
            this.Zdepth = Game1.RandomFloat(1, 999, 1000f);
            this.Scale = startScale;
            this.borderWidth = border;
            // The target scale gets a random offset of -1, 0 or 1; for example, endScale 8 ends at
            // 7, 8 or 9.
            scaleThis(endScale + Game1.RandomNumber.Next(-1, 2), timeTake, true, repeatTime, delay);
        }

        public override void Update(GameTime gameTime)
        {
            this.tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Filled mode scales the square around its center. It is used when there is no border,
            // and also while Scale is under 0.5.
            if(this.borderWidth == 0 || this.Scale < 0.5f)
            {
                spriteBatch.Draw(Game1.square, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(0, 0, (int)this.Size.X, (int)this.Size.Z), 
                    Color.White * this.Alpha, this.Rotation, new Vector2((int)Size.X, (int)Size.Z) / 2, Scale, SpriteEffects.None, 8.12f + this.Zdepth);
            }
            else
            {
                // Outline mode works out the box in scaled pixels and draws four unscaled strips
                // around it. For example, size 32x20 at Scale 4 gives a 128x80 box with x = X - 64
                // and z = Z - 40.
                int x = (int)Position.X - (int)(Size.X * Scale * 0.5f);
                int z = (int)Position.Z - (int)(Size.Z * Scale * 0.5f);
                int width = (int)(Size.X * Scale);
                int height = (int)(Size.Z * Scale);

                spriteBatch.Draw(Game1.square, new Vector2(x, z), new Rectangle(0, 0, width, this.borderWidth), Color.White * Alpha, 0, new Vector2(0), 1, SpriteEffects.None, 8.12f + Zdepth);
                // The bottom strip starts at z + height, just below the box. The side strips run
                // height - border down from under the top strip.
                spriteBatch.Draw(Game1.square, new Vector2(x, z + height), new Rectangle(0, 0, width, this.borderWidth), Color.White * Alpha, 0, new Vector2(0), 1, SpriteEffects.None, 8.12f + Zdepth);
                spriteBatch.Draw(Game1.square, new Vector2(x, z + this.borderWidth), new Rectangle(0, 0, this.borderWidth, height - this.borderWidth), Color.White * Alpha, 0, new Vector2(0), 1, SpriteEffects.None, 8.12f + Zdepth);
                spriteBatch.Draw(Game1.square, new Vector2(x + width - this.borderWidth, z + this.borderWidth), new Rectangle(0, 0, this.borderWidth, height - this.borderWidth), Color.White * Alpha, 0, new Vector2(0), 1, SpriteEffects.None, 8.12f + Zdepth);
            }
        }
    }
}
