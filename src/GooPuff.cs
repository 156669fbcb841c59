/*
 * A six-frame goo puff with the same 60 ms stepping and scale tween as the goo burst, ending once
 * Frame passes 5.
 */
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace BlossomTales2
{
    public class GooPuff : Particle
    {
        public GooPuff(Vector3 position)
        {
            Position = position;
            Zdepth = Game1.RandomFloat(1600, 1700, 100);
            // Next's upper bound is exclusive, so the tween target is the truncated Scale or one
            // more.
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
                if (Frame > 5)
                {
                    Alive = false;
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The strip starts at x 672 on row 160, so Frame 5 reads x 832; both Alpha and Scale
            // feed the draw.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z),
                new Rectangle(512 + 160 + Frame * 32, 128 + 32, 32, 32),
                Color.White * Alpha, 0, new Vector2(16, 24), Scale, 0, (int)Position.Z + Zdepth);

        }
    }
}
