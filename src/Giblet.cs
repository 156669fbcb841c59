/*
 * Debris chunk picked from a 20-column grid of 16-pixel tiles. Alpha drops by 0.03 every frame.
 * While it is airborne, each Update spins it, bleeds X and Z speed toward zero, applies gravity
 * capped at -10, and bounces it at half speed when it hits the ground. A slow landing stops all
 * motion and may snap the rotation to a right angle. The chunk dies once Alpha falls below 0.1.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class Giblet : Particle
    {
        public float shadowAlpha;
        /// <summary>
        /// When true, a landed giblet's rotation is snapped to a multiple of 90 degrees.
        /// </summary>
        public bool straighten = true;
        private bool hasShadow = true;
        /// <summary>
        /// Horizontal friction per TimeDelta step. It drops to 0.05 when startAlpha is not 1, so
        /// those pieces slide further.
        /// </summary>
        private float sped = 0.2f;

        public Giblet(Vector3 position, Vector3 velocity, int number, bool shadow = true, bool straight = true,
            float startAlpha = 1f)
        {
            Position = position;
            Velocity = velocity;
            Size = new Vector3(8f);
            Zdepth = Game1.RandomFloat(0, 1000, 1000);
            hasShadow = shadow;
            RotationSpeed = Game1.RandomFloat(-50, 50, 500f);
            // Tile index to grid cell: number 47 gives Frame 7 and Row 2.
            Frame = number % 20;
            Row = number / 20;
            shadowAlpha = Alpha;
            straighten = straight;
            Alpha = startAlpha;
            if (Alpha != 1)
            {
                sped = 0.05f;
            }
        }

        public override void Update(GameTime gameTime)
        {
            // Tweens here run on TimeDelta-scaled time, unlike the per-frame fade just below.
            tweener.Update((float) gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
            // Per-frame fade: starting from alpha 1 the giblet lasts about (1 - 0.1) / 0.03 = 30
            // frames whether it is moving or stopped.
            Alpha -= 0.03f;
            if (!Stopped)
            {
                Rotation += RotationSpeed;
                if (Velocity.X > 0)
                {
                    Velocity.X -= sped * Game1.TimeDelta;
                }
                if (Velocity.X < 0)
                {
                    Velocity.X += sped * Game1.TimeDelta;
                }
                if (Velocity.Z > 0)
                {
                    Velocity.Z -= sped * Game1.TimeDelta;
                }
                if (Velocity.Z < 0)
                {
                    Velocity.Z += sped * Game1.TimeDelta;
                }
                // Snaps a leftover speed smaller than one friction step to zero, so it cannot keep
                // flipping sign around zero.
                if ((Velocity.X > -sped) && (Velocity.X < sped))
                {
                    Velocity.X = 0;
                }
                if ((Velocity.Z > -sped) && (Velocity.Z < sped))
                {
                    Velocity.Z = 0;
                }
                // Gravity adds -0.5 per step only while Y speed is above -10, which caps the fall
                // speed near -10.
                if (Velocity.Y > -10)
                {
                    Velocity.Y -= 0.5f * Game1.TimeDelta;
                }
                Position.X += Velocity.X * Game1.TimeDelta;
                Position.Z += Velocity.Z * Game1.TimeDelta;
                Position.Y += Velocity.Y * Game1.TimeDelta;

                if (Position.Y < 0)
                {
                    // Only impacts faster than 3 bounce: -8 becomes +4 upward. Slower impacts pin
                    // the giblet to the ground and stop it.
                    if (Velocity.Y < -3)
                    {
                        Velocity.Y *= -0.5f;
                        Position.Y = 0;
                    }
                    else
                    {
                        Position.Y = 0;
                        Stopped = true;
                        if (straighten)
                        {
                            // Degrees are truncated and integer-divided by 90, which rounds toward
                            // zero: 135° becomes 90°, and -135° becomes -90°.
                            Rotation = MathHelper.ToRadians((int)MathHelper.ToDegrees(Rotation) / 90 * 90);
                        }
                    }
                }
            }
            if (Alpha < 0.1f)
            {
                Alive = false;
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Both branches draw the same sprite. They differ only in the shadow's alpha: the
            // current Alpha once landed, and shadowAlpha while in flight.
            if (Stopped)
            {
                spriteBatch.Draw(Game1.masterTileset,
                    new Vector2((int) Position.X, (int) Position.Z - (int) Position.Y),
                    new Rectangle(Frame * 16, Row * 16, 16, 16), Color.White * Alpha, Rotation,
                    new Vector2(8), Scale, SpriteEffects.None, (int) Position.Z + Zdepth);
                if (hasShadow)
                {
                    // The shadow is drawn at ground level with no Y lift, at one-eighth opacity
                    // and depth Position.Z - 96.
                    spriteBatch.Draw(Game1.masterTileset, new Vector2((int) Position.X, (int) Position.Z),
                        new Rectangle(Frame * 16, Row * 16, 16, 16), Color.Black * (Alpha / 8f), Rotation,
                        new Vector2(8), Scale, SpriteEffects.None, Position.Z - 96f);
                }
            }
            else
            {
                spriteBatch.Draw(Game1.masterTileset,
                    new Vector2((int) Position.X, (int) Position.Z - (int) Position.Y),
                    new Rectangle(Frame * 16, Row * 16, 16, 16), Color.White * Alpha, Rotation,
                    new Vector2(8), Scale, SpriteEffects.None, (int) Position.Z + Zdepth);
                if (hasShadow)
                {
                    spriteBatch.Draw(Game1.masterTileset, new Vector2((int) Position.X, (int) Position.Z),
                        new Rectangle(Frame * 16, Row * 16, 16, 16), Color.Black * (shadowAlpha / 8f), Rotation,
                        new Vector2(8), Scale, SpriteEffects.None, Position.Z - 96f);
                }
            }
        }
    }
}
