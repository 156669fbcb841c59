/*
 * Rectangle of configurable size that grows through the tweener via scaleThis, with its opacity,
 * scale target and depth randomised at spawn.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class T_Shockwave : Particle
    {
        // Spawn. The wave starts at an opacity between shockOpacityBottom and shockOpacityTop
        // tenths (full by default) and fades out from there.
        public T_Shockwave(Vector3 position, int width = 32, int height = 20, int scaleTarget = 8, float delay = 0, int repeatTime = 0, int shockOpacityTop = 10, int shockOpacityBottom = 10)
        {
            Position = position;
            Alpha = Game1.RandomFloat(shockOpacityBottom, shockOpacityTop, 10);
            Size = new Vector3(width, 0, height);
            // Zdepth is added to 8.12 to form the layer depth in Draw.
            Zdepth = Game1.RandomFloat(1, 999, 1000);
            Scale = 0;
            // Next(-1, 2) returns -1, 0 or 1, so the default target of 8 becomes 7, 8 or 9.
            scaleThis(scaleTarget + Game1.RandomNumber.Next(-1, 2), 0.4f, true, repeatTime, delay);
        }

        // Update
        public override void Update(GameTime gameTime)
        {
            // Tweener time is scaled by Game1.TimeDelta, so the growth follows the game's time
            // scaling.
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
        }

        // Draw
        public override void Draw(SpriteBatch spriteBatch)
        {
            // An origin at half the size centres the rectangle on Position, so it grows outward
            // evenly.
            spriteBatch.Draw(Game1.square, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(0, 0, (int)Size.X, (int)Size.Z), Color.White * Alpha, Rotation, new Vector2((int)Size.X, (int)Size.Z) / 2f, Scale, SpriteEffects.None, 8.12f + Zdepth);
        }
    }
}
