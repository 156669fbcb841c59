/*
 * A glow sprite with no behavior of its own: Update only advances its tweener. Its size and fade
 * must come from a tween started on it, such as scaleThis, and only a fading scaleThis removes it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
    public class LightOrb  : Particle
    {
        public LightOrb(Vector3 position)
        {
            Position = position;
            Alpha = 0.9f;
            // Scale 0 keeps the orb invisible until a tween grows it.
            Scale = 0;
        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
        }

        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
            // The sprite is centered on its pivot at 32, so it grows evenly in all directions.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, ((int)Position.Z - (int)Position.Y)),
                       new Rectangle(960, 144, 64, 63), Colour * Alpha, Rotation, new Vector2(32), Scale, SpriteEffects.None, 0);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            ;
        }

    }
}
