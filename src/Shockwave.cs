/*
 * Expanding rectangle whose scale is driven by the tweener through scaleThis. Update advances that
 * tweener by elapsed seconds times Game1.TimeDelta.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class Shockwave : Particle
    {
        public float delay;

        // Spawn
        public Shockwave(Vector3 position, float Delay = 0, int scaleTarget = 8, int repeatTime = 0)
        {
            Position = position;
            Scale = 0;
            delay = Delay;

            // scaleTarget / 2 is integer division. The default of 8 gives bounds 4000 and 8000,
            // and 5 gives 2000 and 5000.
            scaleThis(Game1.RandomFloat(((scaleTarget / 2) * 1000), (scaleTarget * 1000), 1000), 0.4f, true, repeatTime, delay);
        }

        // Update
        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
        }

        // Draw
        public override void Draw(SpriteBatch spriteBatch)
        {
            // The 32x20 patch is centred on Position by origin (16, 10).
            spriteBatch.Draw(Game1.square, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(0, 0, 32, 20), Color.White * Alpha, Rotation, new Vector2(16, 10), Scale, SpriteEffects.None, 4.12f + Zdepth);
        }
    }
}
