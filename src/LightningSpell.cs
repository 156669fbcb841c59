/*
 * A lightning bolt that flashes the screen a random 6 to 9 times. The gap between flashes is 40 ms
 * at first and then 30 to 59 ms. Each flash picks one of seven frames from a horizontal strip, and
 * the bolt removes itself after the last flash.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
    public class LightningSpell : Particle
    {
        /// <summary>
        /// Next(6, 10) excludes 10, so this counts 6 to 9 flashes.
        /// </summary>
        int secondFrame = Game1.RandomNumber.Next(6,10);
        int wait = 40;

        public LightningSpell(Vector3 position)
        {
            Position = position;
            Zdepth = Game1.RandomFloat(1, 99, 100f);

            Game1.playSoundCue("blank018");

        }

        public override void Update(GameTime gameTime)
        {
            Timer += gameTime.ElapsedGameTime.Milliseconds;

            if (Timer > wait)
            {
                secondFrame -= 1;

                Timer = 0;
                Game1.fadeController.flashScreen(Color.White, null, 0, 1, 0.1f, true, 1);
                wait = Game1.RandomNumber.Next(30, 60);
                // Next(7) gives frames 0 to 6, each 94 pixels wide in the strip.
                Frame = Game1.RandomNumber.Next(7);

                if (secondFrame < 1)
                {
                    Alive = false;
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Anchored at ground Z with no height offset; the pivot near the sprite's bottom puts
            // the strike point at the position.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, ((int)Position.Z)),
                      new Rectangle(366+(Frame*94), 776, 94, 248), Color.White * Alpha, 0, new Vector2(47, 236), Scale, SpriteEffects.None, (int)Position.Z + Zdepth);
        }
    }
}
