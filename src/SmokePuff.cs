/*
 * A ten-frame smoke puff that can also change size and play a sound once, then ends itself. Update
 * advances both the tweener and the frame timer, scaled by Game1.TimeDelta.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using GlideUtils;

namespace BlossomTales2
{
    public class SmokePuff : Particle
    {
        public SmokePuff(Vector3 position, float scale = 4f, float scaleto = 4f, bool playsfx = false)
        {
            Position = position;
            // The large random Zdepth is added to Z in Draw, so puffs layer by depth with a random
            // spread among themselves.
            Zdepth = Game1.RandomFloat(1600, 1700, 100);
            Scale = scale;
            // A size tween is started only when the target differs from the starting scale.
            if (scaleto != scale)
                scaleThis(scaleto, 1f);

            // Play sound
            if(playsfx)
                Game1.playSoundCue("poof");
        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);

            Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
            // Frames 0 to 9 each last just over 60 ms, about 600 ms in all at a TimeDelta of 1.
            // Reaching frame 10 ends the puff.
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
                new Rectangle(512 + (Frame * 32), 96, 32, 32), Colour * Alpha, 0, new Vector2(16), 
                Scale, SpriteEffects.None, (int)Position.Z + Zdepth);
        }
    }
}
