// Stands in for the Ease functions of the outside tween library: progress 0..1 in, eased progress out.
using System;

namespace BlossomTales2
{
    public static class Ease
    {
        private const float Overshoot = 1.70158f;

        public static float SineIn(float t)
        {
            return 1 - (float)Math.Cos(t * Math.PI / 2);
        }

        public static float SineOut(float t)
        {
            return (float)Math.Sin(t * Math.PI / 2);
        }

        public static float SineInOut(float t)
        {
            return (float)(1 - Math.Cos(t * Math.PI)) / 2;
        }

        /// <summary>
        /// Dips below 0 before rising to 1.
        /// </summary>
        public static float BackIn(float t)
        {
            return t * t * ((Overshoot + 1) * t - Overshoot);
        }

        /// <summary>
        /// Overshoots 1 before settling on it.
        /// </summary>
        public static float BackOut(float t)
        {
            t -= 1;
            return t * t * ((Overshoot + 1) * t + Overshoot) + 1;
        }

        public static float BounceOut(float t)
        {
            if (t < 1 / 2.75f)
            {
                return 7.5625f * t * t;
            }
            if (t < 2 / 2.75f)
            {
                t -= 1.5f / 2.75f;
                return 7.5625f * t * t + 0.75f;
            }
            if (t < 2.5f / 2.75f)
            {
                t -= 2.25f / 2.75f;
                return 7.5625f * t * t + 0.9375f;
            }
            t -= 2.625f / 2.75f;
            return 7.5625f * t * t + 0.984375f;
        }
    }
}
