/*
 * A light-only ring that starts at Scale 3 and grows 0.5 per update while losing 0.05 Alpha. The
 * scale limit ends it first: after 11 updates Scale is 8.5 while Alpha is still 0.95.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
    public class LightCircle_Expanding  : Particle
    {
        public LightCircle_Expanding(Vector3 position)
        {
            // Alpha starts above 1 so the ring stays near full brightness during its early
            // updates.
            Alpha = 1.5f;
            Scale = 3;
            Position = position;
        }

        public override void Update(GameTime gameTime)
        {
            Scale += 0.5f;
            Alpha -= 0.05f;

            if (Alpha < 0.1f || Scale > 8) { Alive = false; }
        }

        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, ((int)Position.Z - (int)Position.Y)),
                       new Rectangle(967, 80, 57, 58), Colour * Alpha, Rotation, new Vector2(29), Scale, SpriteEffects.None, 0);
        }

        /// <summary>
        /// Nothing is drawn in the normal pass; the ring exists only in the light pass.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            ;
        }

    }
}
