/*
 * A short-lived fading glow: it starts at 0.3 alpha, loses 0.1 on every Update call regardless of
 * elapsed time, and dies once alpha falls under 0.1.
 */
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace BlossomTales2
{
    public class CampFire : Particle
    {
        public CampFire(Vector3 position)
        {
            Position = position;
            Alpha = 0.3f;
        }

        public override void Update(GameTime gameTime)
        {
            Alpha -= 0.1f;
            if (Alpha < 0.1f)
            {
                Alive = false;
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Zdepth is never set here, so the base value applies; the 16 by 16 cell is always
            // drawn at scale 4.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z),
                new Rectangle(784, 288, 16, 16),
                Color.White * Alpha, 0, new Vector2(8, 7), 4, Se, Position.Z-64 + Zdepth);

        }
    }
}
