/*
 * Makes a short burst of dust falling across the visible screen. Every 60 ms it increments Frame
 * and picks ten random points around the camera centre, adding one P_CeilingDust and one P_Dust
 * near each with a downward Y velocity. It clears Alive once Frame passes 4.
 */
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;

namespace BlossomTales2
{
    public class CeilingDust : Particle
    {
        public CeilingDust(Vector3 position)
		{
            this.Position = position;
		}


        public override void Update(GameTime gameTime)
        {
            Timer += gameTime.ElapsedGameTime.Milliseconds;
            if (Timer > 60)
            {
                Timer = 0;
                Frame++;
                for (int i=0; i<10; i++)
                {
                    // X spans the full screen width around the camera. Z runs from 100 above the
                    // top edge to just above the centre, so dust only starts in the upper part of
                    // the view.
                    Vector3 p1 = new Vector3(Game1.Camera.Center.X + Game1.RandomNumber.Next(-Game1.ScreenWidth / 2, Game1.ScreenWidth / 2), 0, Game1.Camera.Center.Y + Game1.RandomNumber.Next(-Game1.ScreenHeight / 2 - 100, 0));
                    Game1.Particles.Add(new P_CeilingDust(p1 + new Vector3(Game1.RandomNumber.Next(-32, 32), 0, 0), new Vector3(0, Game1.RandomFloat(-200, -10, 100), 0), new Vector3(1, 1, 1)));
                    P_Dust loopAdd4 = new P_Dust(p1 + new Vector3(Game1.RandomNumber.Next(-32, 32), 0, 0), new Vector3(0, Game1.RandomFloat(-200, -10, 100), 0), new Vector3(1, 1, 1), Color.White, 1, 0);
                    Game1.Particles.Add(loopAdd4);
                }
            }
            // Checked on every update, but Frame changes only on ticks, so spawning ends on the
            // tick that takes Frame past 4.
            if (Frame > 4) { this.Alive = false; }
        }
    }
}
