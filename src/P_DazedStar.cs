/*
 * Plays a four-frame star animation in place and then marks itself dead. Update advances the
 * tweener and a millisecond timer, and Draw picks the tileset cell from the current Frame.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using GlideUtils;

namespace BlossomTales2
{
    public class P_DazedStar : Particle
    {
        public P_DazedStar(Vector3 position)
        {
            Position = position;
        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);

            Timer += (int)(gameTime.ElapsedGameTime.Milliseconds);
            // Frames step only after more than 80 ms have built up, so frames 0 to 3 each last
            // about 80 ms, and stepping to frame 4 sets Alive to false.
            if (Timer > 80)
            {
                Timer = 0;
                Frame++;
                if (Frame > 3)
                    Alive = false;
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Height Y is subtracted from Z to lift the sprite on screen. Each frame is a 3x3 cell
            // that sits 3 px further right in the tileset.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y),
                new Rectangle(326 + (Frame * 3), 336, 3, 3), Colour * Alpha, 0f, new Vector2(1f, 1f),
                Scale, SpriteEffects.None, (int)Position.Z - Zdepth);
        }
    }
}
