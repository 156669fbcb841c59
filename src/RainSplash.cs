/*
 * Four-frame animation, one frame per 80 ms, that removes itself when Frame reaches 4.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
    public class RainSplash : Particle
    {
        // Spawn
        public RainSplash(Vector3 position)
        {
            Position = position;
            Zdepth = Game1.RandomFloat(600, 900, 1000);
        }

        // Update
        public override void Update(GameTime gameTime)
        {
            Timer = Timer + gameTime.ElapsedGameTime.Milliseconds;
            if (Timer > 80)
            {
                Frame = Frame + 1;
                Timer = 0;
                // Frames 0 to 3 are shown, roughly 320 ms in all.
                if (Frame > 3)
                {
                    Alive = false;
                }
            }
        }

        // Draw
        public override void Draw(SpriteBatch spriteBatch)
        {
            // Each frame is the next 9-pixel cell along the row, so frame 2 reads x = 450. It is
            // drawn at 60% white.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(432 + Frame * 9, 208, 9, 9), Color.White * 0.6f, 0, new Vector2(16, 24), 4, SpriteEffects.None, (int)Position.Z + Zdepth);
        }
    }
}
