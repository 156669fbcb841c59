/*
 * Shakes one of five fixed tileset sprites left and right, swapping between two X positions every
 * 40–69 ms. The particle removes itself after five swaps.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class TreeTopBounce : Particle
    {
        private float startx;
        private int secondtimer;

        public TreeTopBounce(Vector3 position, int frame = 0)
        {
            this.Position = position;
            this.Frame = frame;
            // startx sits 2 left of the spawn X, so the two shake positions are spawn X - 4 and
            // spawn X.
            this.startx = position.X - 2;
        }

        public override void Update(GameTime gameTime)
        {
            this.tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
            this.Timer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
            if(this.Timer < 1)
            {
                // Next(40, 70) excludes 70, giving 40–69 ms between swaps.
                this.Timer = Game1.RandomNumber.Next(40, 70);
                // The first swap finds X at spawn X, not startx - 2, so it moves to startx - 2.
                // Swaps then alternate, and the fifth one leaves it at startx - 2 as Alive is
                // cleared.
                if(this.Position.X == startx - 2)
                {
                    this.Position.X = startx + 2;
                }
                else
                {
                    this.Position.X = startx - 2;
                }
                this.secondtimer++;
                if(this.secondtimer > 4)
                {
                    this.Alive = false;
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Each frame picks its own tile region, pivot and upward offset. Frames 3 and 4 sort
            // at Z + 56 instead of Z + 30, and frames above 4 draw nothing.
            if(this.Frame == 0)
            {
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)this.Position.X, (int)this.Position.Z - 60), new Rectangle(1024, 0, 44, 41),
                    Color.White, 0, new Vector2(22, 20), Scale, SpriteEffects.None, this.Position.Z + 30 + this.Zdepth);
            }
            else if(this.Frame == 1)
            {
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)this.Position.X - 4, (int)this.Position.Z - 76), new Rectangle(1024, 41, 61, 59),
                    Color.White, 0, new Vector2(30, 30), Scale, SpriteEffects.None, this.Position.Z + 30 + this.Zdepth);
            }
            else if(this.Frame == 2)
            {
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)this.Position.X + 8, (int)this.Position.Z - 116), new Rectangle(1024, 100, 60, 51),
                    Color.White, 0, new Vector2(30, 26), Scale, SpriteEffects.None, this.Position.Z + 30 + this.Zdepth);
            }
            else if(this.Frame == 3)
            {
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)this.Position.X + 4, (int)this.Position.Z - 96), new Rectangle(1024, 151, 60, 58),
                    Color.White, 0, new Vector2(30, 29), Scale, SpriteEffects.None, this.Position.Z + 56 + this.Zdepth);
            }
            else if(this.Frame == 4)
            {
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)this.Position.X + 8, (int)this.Position.Z - 72), new Rectangle(1024, 209, 59, 55),
                    Color.White, 0, new Vector2(30, 27), Scale, SpriteEffects.None, this.Position.Z + 56 + this.Zdepth);
            }
        }
    }
}
