/*
 * Shows a warning marker, then a lightning strike. The constructor adds a LightOrb and sets Timer
 * to minus the wait time, so Update first counts up through negative values while Draw_Lights
 * shows a purple target glyph. When Timer passes -1, Update fires two shockwaves, a sound and a
 * camera shake, then resets Timer to 0. After that, each random 30 to 59 ms tick picks a random
 * bolt frame, may flash the screen, electrocutes an overlapping player and counts secondFrame down
 * until the bolt dies.
 */
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;

namespace BlossomTales2
{
    public class Crocus_Lightning : Particle
    {
        /// <summary>
        /// Bolt ticks remaining, starting at 10 to 13. Alive is cleared on the tick that brings it
        /// below 1.
        /// </summary>
        int secondFrame = Game1.RandomNumber.Next(10, 14);
        /// <summary>
        /// Length in ms of the first bolt tick. Each later tick rerolls it between 30 and 59.
        /// </summary>
        int wait = 40;
		public Crocus_Lightning(Vector3 position, int waitTime = 1500)
		{
            this.Position = position;
            Zdepth = Game1.RandomFloat(1,99,100);
            Size = new Vector3(18, 0, 18);
            // Negative Timer marks the warning phase: waitTime 1500 gives -1500, so the strike
            // comes after about 1500 ms. A waitTime of 0 gives Timer 0, which is already past -1,
            // so the strike branch with shockwaves, sound and shake never runs.
            Timer = waitTime * -1;
            LightOrb l1 = new LightOrb(position);
            l1.Alpha = 0.7f;
            l1.scaleThis(Game1.RandomNumber.Next(6, 9), 0.5f, true, 0, 0);
            Game1.Particles.Add(l1);
		}

        public override void Update(GameTime gameTime)
        {
            if (Timer > -1)
            {
                Timer += gameTime.ElapsedGameTime.Milliseconds;
                if (Timer > wait)
                {
                    secondFrame--;
                    Timer = 0;
                    // Next(10) returns 0 to 9, so only 6 to 9 flash, a 4 in 10 chance per tick.
                    if (Game1.RandomNumber.Next(10) > 5)
                    {
                        Game1.fadeController.flashScreen_Lights(Color.Purple, null, 0, 0.7f, 0.1f, true, 1);
                    }
                    wait = Game1.RandomNumber.Next(30, 60);
                    // Next(7) gives frames 0 to 6, each a 94-pixel column starting at x 1376.
                    Frame = Game1.RandomNumber.Next(7);
                    // The player overlap test below still runs on the tick that clears Alive.
                    if (secondFrame < 1) { this.Alive = false; }
                    if (this.GetRectangle().Intersects(Game1.player.GetRectangle()))
                    {
                        Game1.player.Electrocute(1);
                    }
                }
            }
            else
            {
                Timer += gameTime.ElapsedGameTime.Milliseconds;
                if (Timer > -1)
                {
                    Timer = 0;
                    Game1.Particles.Add(new Shockwave(Position, 0, 10, 0));
                    Game1.Particles.Add(new Shockwave(Position, 0.1f, 8, 0));
                    Game1.playSoundCue("blank018");
                    Game1.Camera.Shake(12, 0.95f);
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // During the warning phase nothing is drawn in the main pass.
            if (Timer > -1)
            {
                spriteBatch.Draw(Game1.ta_objs, new Vector2((int)Position.X, (int)Position.Z),
                    new Rectangle(1376 + (Frame * 94), 1792, 94, 248), Color.White * Alpha, 0,
                    new Vector2(47, 232), Scale, SpriteEffects.None, (int)Position.Z + Zdepth);
            }
        }

        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
            if (Timer > -1)
                {
                spriteBatch.Draw(Game1.ta_objs, new Vector2((int)Position.X, (int)Position.Z),
                    new Rectangle(1376 + (Frame * 94), 1792, 94, 248), Color.White*0.1f, 0,
                        new Vector2(47, 230), Scale, SpriteEffects.None, 0);
            }
            else
            {
                // Warning glyph: two purple copies at scales 6 and 4, then a white copy at 4 on
                // top. It is placed at Z minus Y so height raises it on screen.
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y),
                    new Rectangle(967, 80, 57, 58), Color.Purple*1, Rotation,
                    new Vector2(29), 6, SpriteEffects.None, 0); 
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y),
                    new Rectangle(967, 80, 57, 58), Color.Purple*1, Rotation,
                    new Vector2(29), 4, SpriteEffects.None, 0);
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y),
                    new Rectangle(967, 80, 57, 58), Color.White*1, Rotation,
                    new Vector2(29), 4, SpriteEffects.None, 0);
            }
        }
    }
}
