/*
 * A light sprite drawn only in the lighting pass, spun by a single tween. The normal Draw is
 * empty.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using GlideUtils;

namespace BlossomTales2
{
    public class RadialLight : Particle
    {
        public RadialLight(Vector3 position, float timesToRotate, float rotationTime)
        {
            Position = position;
            Alpha = 0.9f;
            Scale = 0;

            // The target value goes straight to SpriteBatch rotation, which is in radians. The
            // class never sets Alive to false.
            tweener.Tween(this, new { Rotation = timesToRotate }, rotationTime, 0f);
        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
        }

        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
            // The 44x44 cell is centred on its origin (22, 22), so it turns in place.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y),
                new Rectangle(1266, 305, 44, 44), Colour * Alpha, Rotation, new Vector2(22f), Scale, SpriteEffects.None, 0f);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            
        }
    }
}
