/*
 * Base class for every effect and small object in the particle list. It holds the shared position,
 * velocity, size, color, alpha, scale, animation and timer state plus a tweener. The update and
 * both draw passes are empty virtual methods that subclasses override as needed. Helpers give the
 * X/Z footprint, start scale and alpha tweens, and pick random launch velocities.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
    public class Particle
    {
        public Vector3 Position = Vector3.Zero;
        public Vector3 StartPosition = Vector3.Zero;
        public Vector3 Velocity = Vector3.Zero;
        public Vector3 Size = Vector3.Zero;
        public Color Colour = Color.White;

        public float Alpha = 1;
        /// <summary>
        /// Each instance rolls its own depth offset when it is constructed; subclasses may
        /// overwrite it.
        /// </summary>
        public float Zdepth = Game1.RandomFloat(1, 999, 1000f);
        public float Scale = 4;
        public bool Alive = true;
        /// <summary>
        /// Each particle owns its own tweener, which advances only when a subclass's Update calls
        /// it.
        /// </summary>
        public Tweener tweener = new Tweener();
        public bool DrawMe = true;

        public SpriteEffects Se;
        public float Rotation;
        public float RotationSpeed;

        public int Health;
        public int Row;
        public int Frame;
        public float Timer;

        public bool Stopped;

        public Particle()
        {

        }

        public virtual void Update(GameTime gameTime)
        {

        }

        public virtual void Draw(SpriteBatch spriteBatch)
        {

        }

        public virtual void Draw_Lights(SpriteBatch spriteBatch)
        {

        }

        public virtual void Die()
        {
        }

        public Rectangle GetRectangle()
        {
            // The footprint lies on the ground plane, X by Z, centered on the position and 4 times
            // Size wide. For example, Size 8 at X = 100, Z = 200 gives (84, 184, 32, 32).
            return new Rectangle((int)Position.X - (int)Size.X * 2, (int)Position.Z - (int)Size.Z * 2, (int)Size.X * 4, (int)Size.Z * 4);
        }

        private Vector2 AngleToVector(float angle)
        {
            // Angle 0 points up the screen, (0, -1), and angles grow clockwise. VectorToAngle
            // below is the inverse.
            return new Vector2((float)Math.Sin(angle), -(float)Math.Cos(angle));
        }

        private float VectorToAngle(Vector2 vector)
        {
            return (float)Math.Atan2(vector.X, -vector.Y);
        }

        public void warble()
        {
            // Swings Scale to 5 and back every 0.4 seconds each way, forever, since Repeat(-1)
            // loops without end.
            tweener.Tween(this, new { Scale = 5 }, 0.4f, 0).Ease(Ease.SineInOut).Repeat(-1).Reflect();
        }

        public void scaleThis(float scaleTo, float time, bool fadeOut = false, int repeat = 0, float delay = 0)
        {
            // Running tweens are ended first so they do not keep fighting the new tween over Scale
            // and Alpha.
            tweener.CancelAndComplete();

            if (fadeOut)
            {
                // Fading ends at Alpha 0 and removes the particle when the tween completes.
                // Repeats with Reflect play the tween back and forth.
                tweener.Tween(this, new { Scale = scaleTo, Alpha = 0 }, time, delay).Repeat(repeat).Reflect().Ease(Ease.SineOut).OnComplete(() => { Alive = false; });
            }
            else
            {
                tweener.Tween(this, new { Scale = scaleTo, Alpha = 1 }, time, delay).Repeat(repeat).Reflect().Ease(Ease.SineOut);
            }
        }

        public Vector3 GetRandomVelocity(float min, float max, float ymin, float ymax)
        {
            // The bounds are scaled by 10 to pass whole numbers with a divisor of 10; the random
            // angle drives AngleToVector for a direction on the ground plane.
            Vector2 Direction = Game1.AngleToVector(Game1.RandomFloat(-314, 314, 100f)) * Game1.RandomFloat((int)(min * 10), (int)(max * 10), 10);

            // Z is damped to 90 percent of the direction's Y, and height speed is rolled
            // separately from the ymin and ymax range.
            return new Vector3(Direction.X, Game1.RandomFloat((int)(ymin * 10), (int)(ymax * 10), 10), Direction.Y * 0.9f);
        }
    }
}
