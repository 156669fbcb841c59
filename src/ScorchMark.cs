/*
 * Dark grey ground mark that fades out over time and then removes itself.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
    public class ScorchMark : Particle
    {
        // Spawn
        public ScorchMark(Vector3 position)
        {
            Position = position;
            Size = new Vector3(16, 0, 16);
            Zdepth = Game1.RandomFloat(1, 100, 100);
            Alpha = 1.3f;
        }

        // Update
        public override void Update(GameTime gameTime)
        {
            // Starting at 1.3 and losing 0.007 per update at a TimeDelta of 1, it lasts about 185
            // updates.
            Alpha = Alpha - 0.007f * Game1.TimeDelta;
            if (Alpha < 0.01)
            {
                Alive = false;
            }
        }

        // Draw
        public override void Draw(SpriteBatch spriteBatch)
        {
            // Layer depth includes Alpha, so a mark's depth drops as it fades.
            spriteBatch.Draw(Game1.square, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(0, 0, 3, 3), new Color(50, 50, 50) * Alpha, 0, new Vector2(2, 2), 4, SpriteEffects.None, 4 + Alpha + Zdepth);
        }
    }
}
