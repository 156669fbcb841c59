/*
 * Animation that plays seven frames, 0 to 6, one per 30 ms, then removes itself.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class SwordBlast : Particle
    {
        // Spawn
        public SwordBlast(Vector3 position, float rotation)
        {
            Position = position;
            // Rotation is fixed at spawn and applied in Draw.
            Rotation = rotation;
            Zdepth = Game1.RandomFloat(1, 99, 100);
        }

        // Update
        public override void Update(GameTime gameTime)
        {
            Timer = Timer + gameTime.ElapsedGameTime.Milliseconds;
            if (Timer > 30)
            {
                Frame = Frame + 1;
                Timer = 0;
                if (Frame > 6)
                {
                    Alive = false;
                }
            }
        }

        // Draw
        public override void Draw(SpriteBatch spriteBatch)
        {
            // Source cells are 24x37, starting at x = 832. Origin (12, 32), near the bottom
            // centre, is the pivot for the rotation.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(832 + Frame * 24, 32, 24, 37), Color.White * Alpha, Rotation, new Vector2(12, 32), Scale, SpriteEffects.None, (int)Position.Z + Zdepth);
        }
    }
}
