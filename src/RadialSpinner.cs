/*
 * Rotating sprite that draws only in the light pass. Its scale starts at 0, and Update just
 * advances the tweener and adds RotationSpeed to Rotation.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class RadialSpinner : Particle
    {
        // Spawn
        public RadialSpinner(Vector3 position, Color Colour1, float rotationSpeed = 0)
        {
            Position = position;
            Alpha = 1;
            Scale = 0;
            Colour = Colour1;
            RotationSpeed = rotationSpeed;
        }

        // Update
        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
            // Rotation grows per update, not per elapsed time. The default speed of 0 means no
            // spin.
            Rotation += RotationSpeed;
        }

        // Draw Lights
        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
            // Origin (22, 22) is near the centre of the 45x45 source, so the sprite spins in
            // place.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(1010, 650, 45, 45), Colour * Alpha, Rotation, new Vector2(22, 22), Scale, SpriteEffects.None, 0);
        }

        // Draw
        public override void Draw(SpriteBatch spriteBatch)
        {

        }
    }
}
