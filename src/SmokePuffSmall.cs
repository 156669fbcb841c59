/*
 * A short smoke puff that starts partway through its animation and ends itself after frame 9. It
 * has no tweens or motion; Update advances only the frame timer, scaled by Game1.TimeDelta.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using GlideUtils;

namespace BlossomTales2
{
    public class SmokePuffSmall : Particle
    {
        public SmokePuffSmall(Vector3 position)
        {
            Position = position;
            // Starting at frame 3 skips the first three cells, so frames 3 to 9 play for about 420
            // ms in all.
            Frame = 3;
        }

        public override void Update(GameTime gameTime)
        {
            Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
            if (Timer > 60)
            {
                Frame++;
                Timer = 0;
                if (Frame > 9)
                    Alive = false;
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y),
                new Rectangle(512 + (Frame * 16), 160, 16, 16), Color.White*Alpha, 0, new Vector2(8, 8), Scale, SpriteEffects.None, 
                (int)Position.Z + 16 + Zdepth);
        }
    }
}
