/*
 * An eight-frame explosion using 64 by 64 cells, stepping every 60 ms and ending when Frame passes
 * 7, with the same random scale tween as the other explosions.
 */
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace BlossomTales2
{
    public class ExplosionAD_B : Particle
    {
        public ExplosionAD_B(Vector3 position)
        {
            Position = position;
            Zdepth = Game1.RandomFloat(1600, 1700, 100);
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
                if (Frame > 7)
                {
                    Alive = false;
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The origin (32, 60) sits near the bottom of each 64-pixel cell, so the sprite grows
            // upward from Position; Frame 7 reads x 960.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z),
                new Rectangle(512 + Frame * 64, 240, 64, 64),
                Color.White * Alpha, 0, new Vector2(32, 60), Scale, 0, (int)Position.Z + Zdepth);

        }
    }
}
