/*
 * Ground sprite that fades in, then fades out, then removes itself. Row chooses which
 * 16-pixel-high strip of the sheet is drawn.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class ZombiePit : Particle
    {
        // Spawn
        public ZombiePit(Vector3 position, int row = 0)
        {
            Position = position;
            Zdepth = Game1.RandomFloat(1, 999, 1090);
            Alpha = 0;
            Row = row;
        }

        // Update
        int stage; // 0 = appear, 1 = disappear
        public override void Update(GameTime gameTime)
        {
            if (stage == 0)
            {
                // At 0.01 per update both halves take about 200 updates: up to Alpha 2, then back
                // to 0.
                if (Alpha < 2)
                {
                    Alpha += 0.01f;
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
            // Row 1 reads y = 32. The 32x16 cell is centred by origin (16, 8), and the layer depth
            // of 4 plus Zdepth does not depend on Z.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(480, 16 + Row * 16, 32, 16), Color.White * Alpha, 0, new Vector2(16, 8), 4, SpriteEffects.None, 4 + Zdepth);
        }
    }
}
