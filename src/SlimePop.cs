/*
 * Animation that shows frames 0 to 4, one per 80 ms, then removes itself.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class SlimePop : Particle
    {
        // Spawn
        public SlimePop(Vector3 position, float scale = 4)
        {
            Position = position;
            Zdepth = Game1.RandomFloat(1600, 1700, 100);
            Scale = scale;
        }

        // Update
        public override void Update(GameTime gameTime)
        {
            Timer = Timer + gameTime.ElapsedGameTime.Milliseconds;
            if (Timer > 80)
            {
                Frame = Frame + 1;
                Timer = 0;
                // The particle dies on the step that would show frame 5, giving about 400 ms of
                // animation.
                if (Frame > 4)
                {
                    Alive = false;
                }
            }
        }

        // Draw
        public override void Draw(SpriteBatch spriteBatch)
        {
            // Each frame is the next 32-pixel cell, so frame 4 reads x = 640. Layer depth is Z
            // plus 8 plus Zdepth.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(512 + Frame * 32, 32, 32, 32), Color.White, 0, new Vector2(16, 24), Scale, SpriteEffects.None, (int)Position.Z + 8 + Zdepth);
        }
    }
}
