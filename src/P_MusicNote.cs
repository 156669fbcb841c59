/*
 * A small note sprite that floats up and to the right while fading: Update shifts it one unit in X
 * and 0.7 up per call and removes it once it has faded.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
    public class P_MusicNote : Particle
    {
        Color colour = Color.White;

        public P_MusicNote (Vector3 position, int dir)
        {
            Position = position;
            // Starting at 2.0 and losing 0.03 per call, the note lasts about 64 calls.
            Alpha = 2.0f;
            Zdepth = Game1.RandomFloat (500, 1000, 500);
        }

        public override void Update (GameTime gameTime)
        {
            Alpha -= 0.03f;
            Position.X += 1;
            Position.Y += 0.7f;
            if (Alpha < 0.1f)
            {
                Alive = false;
            }
        }

        public override void Draw (SpriteBatch spriteBatch)
        {
            // Origin 0 anchors the 5 by 6 cell at its top left.
            spriteBatch.Draw (Game1.masterTileset, new Vector2 ((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle (320, 336, 5, 6), colour * Alpha, 0, new Vector2 (0), 4f, SpriteEffects.None, (int)Position.Z + 8 + Zdepth);
        }

    }
}
