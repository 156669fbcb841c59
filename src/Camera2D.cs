using System;
using Microsoft.Xna.Framework;
using BlossomTales2;

namespace Cameras
{
    /// <summary>
    /// The game camera. Center is the world point (X, Z of objects) shown at the middle of the
    /// view; it eases toward the target given to Update, or toward an override set for that frame.
    /// Shake only moves the drawn view, so Center and the culling rectangles stay steady.
    /// </summary>
    public class Camera2D
    {
        public Vector2 Center;
        public float Zoom = 1f;

        /// <summary>
        /// Share of the remaining distance covered per Update when nothing overrides the camera.
        /// </summary>
        const float FollowRate = 0.1f;
        const float ZoomRate = 0.1f;

        // Overrides last for one Update; the callers set them again every frame.
        bool positionOverridden;
        Vector2 overridePosition;
        float overridePositionRate;
        bool zoomOverridden;
        float overrideZoom;
        float overrideZoomRate;
        bool snapped;

        float shakeAmount;
        float shakeDecay;
        Vector2 shakeOffset;

        /// <summary>
        /// The view is Game1.ScreenWidth by Game1.ScreenHeight; it starts on the middle of that
        /// area.
        /// </summary>
        public Camera2D()
        {
            Center = new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2);
        }

        /// <summary>
        /// Moves Center toward target (or the override) by the rate, eases Zoom back to 1 unless
        /// overridden, keeps the view inside the level and advances the shake.
        /// </summary>
        public void Update(Vector2 target)
        {
            if (!snapped)
            {
                Vector2 goal = target;
                float rate = FollowRate;
                if (positionOverridden)
                {
                    goal = overridePosition;
                    rate = overridePositionRate;
                }
                Center += (goal - Center) * rate;

                float zoomGoal = 1f;
                float zoomRate = ZoomRate;
                if (zoomOverridden)
                {
                    zoomGoal = overrideZoom;
                    zoomRate = overrideZoomRate;
                }
                Zoom += (zoomGoal - Zoom) * zoomRate;

                // Same clamp as CameraController.focusCameraOnTarget: half a view inside the level
                // (64-pixel tiles); on a level narrower than the view the upper clamp runs last.
                if (Game1.CurrentLevel != null)
                {
                    float halfW = Game1.ScreenWidth / 2f / Zoom;
                    float halfH = Game1.ScreenHeight / 2f / Zoom;
                    if (Center.X < halfW) Center.X = halfW;
                    if (Center.X > Game1.CurrentLevel.Width * 64 - halfW) Center.X = Game1.CurrentLevel.Width * 64 - halfW;
                    if (Center.Y < halfH) Center.Y = halfH;
                    if (Center.Y > Game1.CurrentLevel.Height * 64 - halfH) Center.Y = Game1.CurrentLevel.Height * 64 - halfH;
                }
            }

            positionOverridden = false;
            zoomOverridden = false;
            snapped = false;

            if (shakeAmount > 0.5f)
            {
                shakeOffset = new Vector2(Game1.RandomFloat(-shakeAmount * 100, shakeAmount * 100, 100), Game1.RandomFloat(-shakeAmount * 100, shakeAmount * 100, 100));
                shakeAmount *= shakeDecay;
            }
            else
            {
                shakeAmount = 0;
                shakeOffset = Vector2.Zero;
            }
        }

        /// <summary>
        /// Puts the camera at position and zoom at once; the next Update leaves them there (the
        /// editors call this every frame to hold their view).
        /// </summary>
        public void Snap(Vector2 position, float zoom)
        {
            Center = position;
            Zoom = zoom;
            snapped = true;
        }

        /// <summary>
        /// Shakes the view by up to amount pixels; each Update multiplies the amount by decay. A
        /// weaker shake does not cut a stronger one short.
        /// </summary>
        public void Shake(float amount, float decay = 0.95f)
        {
            if (amount >= shakeAmount)
            {
                shakeAmount = amount;
                shakeDecay = decay;
            }
        }

        /// <summary>
        /// For the next Update, the camera moves toward position instead of its target, covering
        /// rate of the distance (1 sits on it).
        /// </summary>
        public void OverridePosition(Vector2 position, float rate)
        {
            positionOverridden = true;
            overridePosition = position;
            overridePositionRate = rate;
        }

        public void OverrideZoom(float zoom, float rate)
        {
            zoomOverridden = true;
            overrideZoom = zoom;
            overrideZoomRate = rate;
        }

        /// <summary>
        /// World to view: Center (plus shake) goes to the middle of the view, scaled by Zoom.
        /// </summary>
        public Matrix GetTransformation()
        {
            // Rounded to whole pixels, so an eased Center just short of its target draws on it.
            // World sprites use their depth in pixels (up to about 11000) as the layer depth, so
            // the depth is scaled into the 0..1 range that SpriteBatch draws.
            return Matrix.CreateTranslation(-(float)Math.Round(Center.X + shakeOffset.X), -(float)Math.Round(Center.Y + shakeOffset.Y), 0) *
                Matrix.CreateScale(Zoom, Zoom, 1 / 20000f) *
                Matrix.CreateTranslation(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2, 0);
        }
    }
}
