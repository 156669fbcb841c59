/*
 * A seven-frame explosion sprite that steps once per 60 ms of game time and removes itself when
 * Frame passes 6, while a tween started in the constructor animates its scale.
 */
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace BlossomTales2
{
    public class ExplosionAD_A : Particle
    {

        public ExplosionAD_A(Vector3 position)
        {
            Position = position;
            Zdepth = Game1.RandomFloat(1600, 1700, 100);
            // Next's upper bound is exclusive, so the tween target is the truncated Scale or one
            // more; a Scale of 4 gives 4 or 5.
            this.scaleThis(Game1.RandomNumber.Next((int)this.Scale, (int)this.Scale + 2), 0.8f);
        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
            Timer += gameTime.ElapsedGameTime.Milliseconds;
            if (Timer > 60)
            {
                Frame++;
                Timer = 0;
                if (Frame > 6)
                {
                    Alive = false;
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Cells are 32 wide from x 512 on row 208, so Frame 6 reads x 704.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z),
                new Rectangle(512 + Frame * 32, 208, 32, 32),
                Color.White * Alpha, 0, new Vector2(16, 28), Scale, 0, (int)Position.Z + Zdepth);

        }
    }
}
