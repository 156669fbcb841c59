/*
 * A smoke puff drawn from a strip of 16-pixel frames in the master tileset, with two behaviours
 * chosen by robscrap. With robscrap set, tweens grow the puff, fade it in and then out, and step
 * its frame on a timer, and the end of the fade clears Alive. Otherwise it starts fully visible,
 * and Update advances frames on a millisecond timer while fading alpha, clearing Alive at either
 * limit. In both cases the Z speed decays and the Y speed slowly rises, lifting the puff on
 * screen.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class P_WhiteSmoke : Particle
    {
        private float startZ;
        private bool robsCrap;

        private int fps = Game1.RandomNumber.Next(200, 300);
        /// <summary>
        /// Field initialisers run before the constructor body, so the non-robscrap branch
        /// overwrites fps.
        /// </summary>
        private float alpspeed = Game1.RandomFloat(5, 8, 1000f);
        public P_WhiteSmoke(Vector3 position, Vector3 velocity = new Vector3(), int colourInt = 0, bool robscrap = true)
        {
            Position = position;
            Velocity = velocity;
            Zdepth = Game1.RandomFloat(500, 1000, 500f);
            Colour = Color.White;
            // The draw depth uses this starting Z, so the puff keeps its layer as it drifts.
            startZ = Position.Z;

            float playSpeed = 2f;

            Scale = 0f;
            Alpha = 0f;

            if (Game1.RandomNumber.Next(10) > 4)
            {
                Se = SpriteEffects.FlipHorizontally;
            }
            // Colour 1 tints the puff green. Colour 2 makes a black puff that is visible at once
            // at Scale 3, starts on frame 3 or 4, and uses half the tween duration.
            if (colourInt == 1)
            {
                Colour = new Color(20, 232, 20);
            }
            else if (colourInt == 2)
            {
                playSpeed = 1f;
                Alpha = 1f;
                Scale = 3f;

                Colour = Color.Black;
                Frame = Game1.RandomNumber.Next(3, 5);
            }

            robsCrap = robscrap;

            if (robscrap)
            {
                Velocity.X = 0.05f;
                // Scale tweens to 4 and then to a random larger value. Alpha tweens to 1 and then
                // back to 0, and only the end of that fade clears Alive.
                tweener.Tween(this, new
                {
                    Scale = 4
                }, playSpeed, 0f).Ease(Ease.SineOut).OnComplete(delegate ()
                {
                    tweener.Tween(this, new
                    {
                        Scale = Game1.RandomFloat(40f, 55f, 10f)
                    }, playSpeed, 0f).Ease(Ease.SineOut);
                });

                tweener.Tween(this, new
                {
                    Alpha = 1
                }, playSpeed, 0f).OnComplete(delegate ()
                {
                    tweener.Tween(this, new
                    {
                        Alpha = 0
                    }, playSpeed, 0f).OnComplete(delegate ()
                    {
                        Alive = false;
                    });
                });

                // Fires every fifth of playSpeed and advances Frame each time. The repeat count
                // comes from the starting frame, so a puff that starts later in the strip gets
                // fewer steps.
                tweener.Timer(playSpeed / 10f * 2f, 0f).OnBegin(delegate ()
                {
                    Frame++;

                }).Repeat(8 - Frame);
            }
            else
            {
                Scale = 4f;
                Alpha = 1f;
                Frame = Game1.RandomNumber.Next(2);
                Timer = Game1.RandomNumber.Next(200);
                fps = Game1.RandomNumber.Next(100, 200);
            }
        }



        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);


            if (Velocity.Z > 0)
            {
                Velocity.Z -= 0.05f * Game1.TimeDelta;
            }
            if (Velocity.Z < 0)
            {
                Velocity.Z += 0.05f * Game1.TimeDelta;
            }

            // Small X speeds snap to zero, but the robscrap drift of exactly 0.05 falls outside
            // this range and is never decayed, so it persists.
            if (Velocity.X > -0.05f && Velocity.X < 0.05f)
            {
                Velocity.X = 0;
            }

            if (Velocity.Z > -0.05f && Velocity.Z < 0.05f)
            {
                Velocity.Z = 0;
            }

            // Upward speed grows slowly until it reaches 2.
            if (Velocity.Y < 2)
            {
                Velocity.Y += 0.005f * Game1.TimeDelta;
            }
            Position.X += Velocity.X * Game1.TimeDelta;
            Position.Z += Velocity.Z * Game1.TimeDelta;
            Position.Y += Velocity.Y * Game1.TimeDelta;


            if (!robsCrap)
            {
                if (Velocity.X > 0)
                {
                    Velocity.X -= 0.05f * Game1.TimeDelta;
                }
                if (Velocity.X < 0)
                {
                    Velocity.X += 0.05f * Game1.TimeDelta;
                }

                // Elapsed milliseconds are scaled by the time factor and truncated to int before
                // they are added.
                Timer += (int)((gameTime.ElapsedGameTime.Milliseconds) * Game1.TimeDelta);
                if (Timer > fps)
                {
                    Timer = 0;
                    Frame++;
                    if (Frame > 9)
                    {
                        Alive = false;
                    }
                }

                Alpha -= 0.005f;
                if (Alpha < 0.01f)
                {
                    Alive = false;
                }
            }
            
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Game1.masterTileset,
                new Vector2((int)Position.X, ((int)Position.Z - (int)Position.Y)),
                new Rectangle(512 + (Frame * 16), 160, 16, 16),
                    Colour * Alpha, 0,
                        new Vector2((float)8),
                        Scale, Se, (int)startZ + Zdepth);
        }

    }
}
