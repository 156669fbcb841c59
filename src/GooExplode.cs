/*
 * A five-frame goo burst that steps every 60 ms, removes itself when Frame passes 4, and runs the
 * scale tween its constructor starts.
 */
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace BlossomTales2
{
    public class GooExplode : Particle
    {
        public GooExplode(Vector3 position)
        {
            Position = position;
            Zdepth = Game1.RandomFloat(1600, 1700, 100);
            this.scaleThis(Game1.RandomNumber.Next((int)this.Scale, (int)this.Scale + 2), 0.8f);
        }

        public override void Update(GameTime gameTime)
        {
            // The tween advances by elapsed seconds on every update, independently of the 60 ms
            // frame timer, so scale changes and frame steps do not line up.
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
            Timer += gameTime.ElapsedGameTime.Milliseconds;
            if (Timer > 60)
            {
                Frame++;
                Timer = 0;
                if (Frame > 4)
                {
                    Alive = false;
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Cells are 32 wide from x 512 on row 32, so Frame 4 reads x 640.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z),
                new Rectangle(512 + Frame * 32, 32, 32, 32),
                Color.White * Alpha, 0, new Vector2(16, 24), Scale, 0, (int)Position.Z + Zdepth);

        }
    }
}
