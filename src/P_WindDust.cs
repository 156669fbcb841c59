/*
 * A wind streak drawn as five squares at its last five positions, fading along the trail. It
 * normally drifts horizontally with a tweened vertical bob in posY. When it passes the camera's
 * left edge it respawns to the right, or is removed if playOnce is set. When the timer passes 2000
 * ms near the bottom of the bob, it makes one full loop around a point above it and then resumes
 * drifting.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;



namespace BlossomTales2
{
    public class P_WindDust : Particle
    {
        private float posY;
        private List<Vector3> oldPositions = new List<Vector3>();
        private bool fullcircle;
        private float temprot;
        private bool playOnce;
        private Vector3 cirpos = Vector3.Zero;
        private int dist = Game1.RandomNumber.Next(60, 80);

        public P_WindDust(Vector3 position, Vector3 velocity, bool _playOnce = false)
        {
            Position = position;
            Velocity = velocity;
            Zdepth = Game1.RandomFloat(500, 1000, 500f);
            Frame = 0;
            // The negative start means the first loop waits for 2 to 6 seconds of accumulated
            // time.
            Timer = Game1.RandomNumber.Next(-4000, 0); //Make < 0
            playOnce = _playOnce;

            // Five copies fill the trail, so Draw can read indexes 0 to 4 from the first frame.
            oldPositions.Add(position);
            oldPositions.Add(position);
            oldPositions.Add(position);
            oldPositions.Add(position);
            oldPositions.Add(position);

            Alpha = 0f;
            Scale = Game1.RandomNumber.Next(4, 8);

            tweener.Tween(this, new
            {
                posY = Game1.RandomNumber.Next(20, 30)
            }, Game1.RandomFloat(80, 120, 100f), 0).Ease(Ease.SineInOut).Reflect().Repeat(-1);

            tweener.Tween(this, new
            {
                Alpha = 1
            }, 2, 0);
        }

        public Vector2 AngleToVector(float angle)
        {
            // Angle 0 points up on screen, and angles increase clockwise. VectorToAngle inverts
            // this with Atan2.
            return new Vector2(
                (float)Math.Sin(angle),
                -(float)Math.Cos(angle));
        }

        public float VectorToAngle(Vector2 vector)
        {
            return (float)Math.Atan2(vector.X, -vector.Y);
        }

        public override void Update(GameTime gameTime)
        {
            if (fullcircle)
            {
                Vector2 velocity = AngleToVector(temprot) * dist;
                Vector3 velocity2 = new Vector3(velocity.X, 0, velocity.Y);
                // cirpos sits dist above the start, and at -π the offset is (0, dist), so the loop
                // begins exactly at the particle. Steps of 0.05 until past π take about 126
                // updates.
                Position = cirpos + velocity2;

                temprot += .05f;
                if (temprot > MathHelper.Pi) { fullcircle = false; }

            }
            else
            {
                // Bob tweens advance only while drifting, so posY holds still during a loop.
                tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);


                Position.X += Velocity.X;

                if (Position.X < Game1.Camera.Center.X - (Game1.ScreenWidth / 2))
                {
                    if (playOnce)
                    {
                        Alive = false;
                    }
                    Position.X = Game1.Camera.Center.X + (Game1.ScreenWidth / 2) + Game1.RandomNumber.Next(16, 600);
                    Position.Z = Game1.Camera.Center.Y + Game1.RandomNumber.Next(-400, 400);

                    Velocity.X = Game1.RandomFloat(-300, -200, 100f);
                    posY = 0;
                    Scale = Game1.RandomNumber.Next(4, 8);
                    // The running bob is cancelled before a new one-second bob starts, so tweens
                    // do not stack.
                    tweener.Cancel();

                    tweener.Tween(this, new
                    {
                        posY = Game1.RandomNumber.Next(20, 30)
                    }, 1, 0).Ease(Ease.SineInOut).Reflect().Repeat(-1);
                }

                if (Position.Z > Game1.Camera.Center.Y + 400)
                {
                    Position.Z = Game1.Camera.Center.Y - 400;
                }

                if (Position.Z < Game1.Camera.Center.Y - 400)
                {
                    Position.Z = Game1.Camera.Center.Y + 400;
                }

                Timer += gameTime.ElapsedGameTime.Milliseconds;

                // Requiring posY below 1 waits for the low point of the bob, so the loop starts
                // without a vertical jump in the trail.
                if (Timer > 2000 && posY < 1)
                {
                    Timer = Game1.RandomNumber.Next(-2000, 0);
                    fullcircle = true;
                    cirpos = Position;
                    dist = Game1.RandomNumber.Next(60, 80);
                    
                    cirpos.Z -= dist;
                    temprot = -MathHelper.Pi;
                }
            }

            // The newest trail point includes the bob by subtracting posY from Z. The list is then
            // trimmed back to five entries.
            oldPositions.Insert(0, new Vector3((int)Position.X, 0, (int)Position.Z - posY ));
            if (oldPositions.Count > 5)
            {
                oldPositions.RemoveAt(5);
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            for (int i = 0; i < 5; i++)
            {
                // Alpha drops by 0.2 per trail step, so at full alpha the oldest point is drawn at
                // 0.2.
                spriteBatch.Draw(Game1.square,
                    new Vector2((int)oldPositions[i].X, (int)oldPositions[i].Z),
                    new Rectangle(0, 0, 1, 1),
                    new Color(208, 176, 136) * (Alpha - (i * 0.2f)), 0,
                            new Vector2((float)0),
                            Scale, SpriteEffects.None, Position.Z + 300f);
            }
        }

    }
}
