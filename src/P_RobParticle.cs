/*
 * A coloured-square particle that moves its own coordinates myX, myY and myZ, seeded from the
 * starting position. Its velocity decays toward zero on each update. The optional tween helpers
 * sineX, sineY and scaleWobble add endless back-and-forth motion or size change. fadeOut and
 * expandOut animate it away and then clear Alive through killThis. Draw maps the 3D coordinates to
 * the screen by subtracting height from Z, and Draw_Lights adds a larger square in the light pass
 * when glow is set.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class P_RobParticle : Particle
    {
        public bool glow;
        public float glowScale, glowAlpha;
        public float lifeSpan = 10f;
        /// <summary>
        /// These working coordinates are what Update, the tweens and both draw calls use. After
        /// construction, Position is read only for the draw depth.
        /// </summary>
        public float myX, myY, myZ;
        public P_RobParticle(Vector3 position, Vector3 size, Color colour, float myScale = 4f, float glowScale = 0f, float glowAlphaAug = 1f, string Movement = "Default", Vector3 myVelocity = new Vector3(), float speed = 1f)
        {
            Position = position;


            myX = Position.X;
            myY = Position.Y;
            myZ = Position.Z;
            Colour = colour;
            Size = size;
            Scale = myScale;
            Velocity = myVelocity * speed;


            // The glow size comes from Scale, so the default Scale of 4 gives a glow scale of 6.
            this.glowScale = Scale + 2f;

            Zdepth = Game1.RandomFloat(500, 1000, 500f);
            glowAlpha = glowAlphaAug;

        }

        public void fadeOut(float time, float delay = 0)
        {
            tweener.Tween(this, new
            {
                Alpha = 0
            }, time, delay).OnComplete(killThis);
        }
        public void sineX()
        {
            // Random.Next excludes its upper bound, so the target lies between myX-32 and myX+31.
            // The tween then swings myX between its current value and that target forever.
            float location = Game1.RandomNumber.Next((int)myX - 32, (int)myX + 32);
            tweener.Tween(this, new
            {
                myX = location
            }, Game1.RandomFloat(50f, 200f, 100f), 0f).Repeat(-1).Reflect().Ease(Ease.SineInOut);

        }
        public void sineY()
        {
            float location = Game1.RandomNumber.Next((int)myY - 32, (int)myY + 32);
            tweener.Tween(this, new
            {
                myY = location
            }, Game1.RandomFloat(50f, 200f, 100f), 0f).Repeat(-1).Reflect().Ease(Ease.SineInOut);

        }

        public void scaleWobble()
        {
            tweener.Tween(this, new
            {
                Scale = Game1.RandomNumber.Next(3, 8)
            }, Game1.RandomFloat(10f, 50f, 100f), 0f).Repeat(-1).Reflect().Ease(Ease.SineInOut);

        }

        public override void Update(GameTime gameTime)
        {
            // Tweens advance by elapsed seconds times the global time factor, so slowed game time
            // also slows wobbles and fades.
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);


            myY += Velocity.Y * Game1.TimeDelta;
            myX += Velocity.X * Game1.TimeDelta;
            myZ += Velocity.Z * Game1.TimeDelta;

            if (Velocity.X > 0) {
                Velocity.X -= 0.05f * Game1.TimeDelta;
            }
            if (Velocity.X < 0) {
                Velocity.X += 0.05f * Game1.TimeDelta;
            }

            if (Velocity.Z > 0) {
                Velocity.Z -= 0.05f * Game1.TimeDelta;
            }
            if (Velocity.Z < 0) {
                Velocity.Z += 0.05f * Game1.TimeDelta;
            }

            if (Velocity.Z > 0) {
                Velocity.Y -= 0.05f * Game1.TimeDelta;
            }
            if (Velocity.Z < 0) {
                Velocity.Y += 0.05f * Game1.TimeDelta;
            }

            if (Velocity.X > -0.05f && Velocity.Y < 0.05f) {
                Velocity.Y = 0f;
            }

            // Speeds inside ±0.05 snap to zero; otherwise the fixed 0.05 step would keep
            // overshooting and flipping the sign.
            if (Velocity.X > -0.05f && Velocity.X < 0.05f) {
                Velocity.X = 0f;
            }

            if (Velocity.Z > -0.05f && Velocity.Z < 0.05f) {
                Velocity.Z = 0;
            }

        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Screen Y is Z minus height, so raising myY lifts the square on screen. The half-size
            // origin centres the square on its coordinates.
            spriteBatch.Draw(Game1.square,
            new Vector2((int)myX, ((int)myZ - (int)myY)),
            new Rectangle(0, 0, (int)Size.X, (int)Size.Z),
            Colour * Alpha, 0,
            new Vector2(Size.X / 2, Size.Z / 2),
            Scale, SpriteEffects.None, Position.Z + Zdepth);

        }

        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
            if (glow)
            {
                spriteBatch.Draw(Game1.square,
                new Vector2((int)myX, ((int)myZ - (int)myY)),
                new Rectangle(0, 0, (int)Size.X, (int)Size.Z),
                Colour * glowAlpha, 0,
                new Vector2(Size.X / 2, Size.Z / 2),
                glowScale, SpriteEffects.None, 0);
            }
        }

        public void expandOut(float fadeTime, float expandTime, float scaleSize = 8f)
        {
            // Body and glow grow and fade together with a BackOut ease, and the duration is
            // fadeTime. killThis runs when the tween completes.
            tweener.Tween(this, new
            {
                Scale = scaleSize,
                glowScale = scaleSize + 4f,
                Alpha = 0,
                glowAlpha = 0
            }, fadeTime, 0f).Ease(Ease.BackOut).OnComplete(killThis);
        }

        public void killThis()
        {
            Alive = false;
        }
    }
}
