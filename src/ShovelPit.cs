/*
 * Ground sprite that fades in, then fades out, then removes itself. stage tracks which half of
 * that cycle is running.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class ShovelPit : Particle
    {
        // Spawn
        public ShovelPit(Vector3 position, int frame)
        {
            Position = position;
            Zdepth = Game1.RandomFloat(1, 99, 100);
            Alpha = 0;
            Frame = frame;
        }

        // Update
        int stage; // 0 = appear, 1 = disappear
        public override void Update(GameTime gameTime)
        {
            if (stage == 0)
            {
                // Rising by 0.02 per update, Alpha reaches 2 after about 100 updates. Falling by
                // 0.01, it takes about 200 more to reach 0.
                if (Alpha < 2)
                {
                    Alpha += 0.02f;
                }
                else
                {
                    stage = 1;
                }
            }
            else
            {
                if (Alpha > 0)
                {
                    Alpha -= 0.01f;
                }
                else
                {
                    Alive = false;
                }
            }
        }

        // Draw
        public override void Draw(SpriteBatch spriteBatch)
        {
            // Frame picks a 16-pixel cell along the row, so frame 2 reads x = 512. Layer depth is
            // 4 plus Zdepth and does not depend on Z.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(480 + Frame * 16, 64, 16, 16), Color.White * Alpha, 0, new Vector2(8, 8), 4, SpriteEffects.None, 4 + Zdepth);
        }
    }
}
