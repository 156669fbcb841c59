/*
 * Shows a pit sprite that fades in while throwing debris, then fades out and removes itself. For
 * the first 10000 ms Alpha rises by 0.01 per update until it reaches 1, and each of those updates
 * spawns one Giblet within 24 by 12 pixels of the position. After 10000 ms Alpha falls by 0.01 per
 * update, and Alive is cleared once Alpha is no longer positive. The frame argument chooses both
 * the giblet range and which of two pit sprites Draw uses.
 */
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;

namespace BlossomTales2
{
    public class CrawlOutPit : Particle
    {
        public CrawlOutPit(Vector3 position, int frame = 0)
		{
            this.Position = position;
            Zdepth = Game1.RandomFloat(1,99,100);
            // Starting at 0.01 and adding 0.01 per update takes about 99 updates to reach 1. That
            // count also bounds how many giblets are thrown.
            Alpha = 0.01f;
            Frame = frame;
		}

        public override void Update(GameTime gameTime)
        {
            Timer += gameTime.ElapsedGameTime.Milliseconds;

            // Timer only picks the phase. Fading is per update rather than per millisecond, so its
            // speed follows the frame rate.
            if (Timer > 10000)
            {
                if (Alpha > 0)
                {
                    Alpha -= 0.01f;
                }
                else
                {
                    this.Alive = false;
                }
            }
            else
            {
                if (Alpha < 1)
                {
                    Alpha += 0.01f;
                    // Frame 0 passes 102 or 103 as the third Giblet argument. Any other frame
                    // passes 140 plus five times Size.Y plus 0 to 3, so Size.Y 0 gives 140 to 143.
                    if (Frame == 0) {
                        int xx = Game1.RandomNumber.Next((int)Position.X - 24, (int)Position.X + 24);
                        int zz = Game1.RandomNumber.Next((int)Position.Z - 12, (int)Position.Z + 12);
                        Game1.Particles.Add(new Giblet(new Vector3(xx, 0, zz), new Vector3(Game1.RandomFloat(-400, 400, 100), Game1.RandomFloat(100, 400, 100), Game1.RandomFloat(-200, 200, 100)), 102 + Game1.RandomNumber.Next(2), true, true, 1));
                    }
                    else
                    {
                        int xx = Game1.RandomNumber.Next((int)Position.X - 24, (int)Position.X + 24);
                        int zz = Game1.RandomNumber.Next((int)Position.Z - 12, (int)Position.Z + 12);
                        Game1.Particles.Add(new Giblet(new Vector3(xx, 0, zz), new Vector3(Game1.RandomFloat(-400, 400, 100), Game1.RandomFloat(100, 400, 100), Game1.RandomFloat(-200, 200, 100)), 140 + (int)Size.Y*5 + Game1.RandomNumber.Next(4), true, true, 1));
                    }
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Frame 1 uses the sprite at row 32. Every other value, including frames above 1, uses
            // row 16.
            if (Frame == 1)
            {
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z),
                   new Rectangle(480, 32, 32, 16), Color.White * Alpha, 0,
                   new Vector2(16, 8), 4, SpriteEffects.None, 4 + Zdepth);
            }
            else
            {
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z),
                   new Rectangle(480, 16, 32, 16), Color.White * Alpha, 0,
                   new Vector2(16, 8), 4, SpriteEffects.None, 4 + Zdepth);
            }
        }
    }
}
