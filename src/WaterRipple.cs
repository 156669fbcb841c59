/*
 * Plays a one-shot ripple animation from the tileset, advancing one frame every 80 ms and removing
 * itself after frame 9.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace BlossomTales2
{
    public class WaterRipple : Particle
    {
        private Point FrameSize = new Point(16, 16);
        private Vector2 Center = new Vector2(8);

        public WaterRipple(Vector3 position, int frame = 0, float scale = 4)
        {
            this.Position = position;
            this.Frame = frame;
            this.Scale = scale;
        }

        public override void Update(GameTime gameTime)
        {
            Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
            if (Timer > 80)
            {
                Timer = 0;
                Frame++;
                // A start frame of 2, as BarrelPirate uses, shows eight frames; a start frame of 0
                // shows ten.
                if (Frame > 9)
                    Alive = false;
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Frames sit side by side in 16x16 cells starting at x 624; for example, frame 3 reads
            // x 672.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(624 + Frame * FrameSize.X, 240, FrameSize.X, FrameSize.Y),
                Color.White * Alpha, 0, Center, Scale, Se, 5 + Zdepth);
        }
    }
}
