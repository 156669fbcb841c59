/*
 * Drives gamepad vibration from a countdown timer, with an optional fade in strength. Shake starts
 * the vibration, and Update must be called every frame to count down, fade and stop it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class ControllerShake
    {
        private int Timer = 0;
        private float Power, FadeOut;

        public ControllerShake()
        {

        }

        public void Update(GameTime gameTime)
        {
            if (Timer > 0)
            {
                // The timer runs down at twice real time, so a time of 1000 lasts about 500 ms.
                Timer -= gameTime.ElapsedGameTime.Milliseconds * 2;
                if (Timer < 1)
                {
                    Reset();
                }
                else
                {
                    // With no fade, the first strength is held until the timer ends. With a fade,
                    // Power drops by FadeOut each update and is sent again.
                    if (FadeOut > 0)
                    {
                        // Once Power falls to FadeOut or below, vibration stops early, even if
                        // time remains.
                        if (Power > FadeOut)
                        {
                            Power -= FadeOut;
                            if (Power > 0) Input.ShakeController(Power / 2f);
                        }
                        else
                            Reset();
                    }
                }
            }
        }

        /// <summary>
        /// Vibration is sent at half of power.
        /// </summary>
        public void Shake(float power, int time, float fade=0)
        {
            Power = power;
            Timer = time;
            FadeOut = fade;
            Input.ShakeController(Power / 2f);
        }

        public void Reset()
        {
            Power = 0;
            Timer = 0;
            FadeOut = 0;
            // Sends zero strength, which stops the controller vibrating.
            Shake(0f, 0, 0);
        }
    }
}
