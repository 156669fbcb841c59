/*
 * A fake wind streak: a short trail of white squares that drifts across the camera view, bobs up
 * and down, and now and then makes one full loop. A repeating tween swings posY, which Update
 * subtracts from Z when it records each trail point. Every couple of seconds Update switches into
 * circle mode around a centre set just above the current point. In circle mode the tweener and the
 * sideways drift pause until the loop ends. Draw renders the five recorded points with falling
 * opacity, and Alpha counts down until the streak dies.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using GlideUtils;

namespace BlossomTales2
{
    public class P_WindDust_Fake : Particle
    {
        /// <summary>
        /// This is the tweened bob height, swinging between 0 and 100 forever because of Reflect
        /// and Repeat.
        /// </summary>
        float posY;
        bool fullcircle = false;
        /// <summary>
        /// The loop centre is placed dist above the point where the loop started. Because of that,
        /// the angle -pi lands back exactly on the starting point.
        /// </summary>
        Vector3 cirpos = Vector3.Zero;
        int dist = Game1.RandomNumber.Next(60, 80);
        float temprot = 0f;
        /// <summary>
        /// This holds the newest five trail points, with index 0 the most recent. It is seeded with
        /// five copies so that Draw can index all five from the first frame.
        /// </summary>
        List<Vector3> oldPositions = new List<Vector3>();
        const int oldPositionCount = 5;

        public P_WindDust_Fake(Vector3 position, Vector3 velocity)
        {
            Position = position;
            Velocity = velocity;
            Zdepth = Game1.RandomFloat(500, 1000, 500);
            Frame = 0;
            // The random start staggers the first loop across streaks, which fires 1 to 3 s after
            // spawn.
            Timer = Game1.RandomNumber.Next(-1000, 1000);
            // Draw clamps Alpha to 1, so any starting value above 1 only delays the point where
            // the fade becomes visible.
            Alpha = Game1.RandomFloat(100, 150, 100);
            oldPositions.Add(position);
            oldPositions.Add(position);
            oldPositions.Add(position);
            oldPositions.Add(position);
            oldPositions.Add(position);
            Scale = Game1.RandomNumber.Next(4, 8);

            tweener.Tween(this, new { posY = 100 }, 1.0f).Ease(Ease.SineInOut).Reflect().Repeat();
        }

        /// <summary>
        /// Angle 0 points to (0, -1), up the screen, and pi/2 points to (1, 0), so angles run
        /// clockwise on screen. VectorToAngle reverses this mapping.
        /// </summary>
        public Vector2 AngleToVector(float angle)
        {
            Vector2 vector;
            vector.X = (float)Math.Sin(angle);
            vector.Y = -(float)Math.Cos(angle);
            return vector;
        }

        public float VectorToAngle(Vector2 vector)
        {
            return (float)Math.Atan2(vector.X, -vector.Y);
        }

        public override void Update(GameTime gameTime)
        {
            if (Alpha > 0)
            {
                Alpha -= 0.01f;
            }
            else
            {
                Alive = false;
            }
            
            if (fullcircle)
            {
                Vector2 dir2 = AngleToVector(temprot) * dist;
                Vector3 dir = new Vector3(dir2.X, 0, dir2.Y);
                Position = cirpos + dir;

                // Stepping 0.125 rad from -pi to past pi takes 51 updates, which is one full turn
                // that ends near the starting point.
                temprot += 0.125f;
                if (temprot > MathHelper.Pi)
                    fullcircle = false;
            }
            else
            {
                tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);

                Position.X += Velocity.X;

                // The streak dies once it passes the left edge of the view, half a screen width
                // left of the camera centre.
                if (Position.X < Game1.Camera.Center.X - (Game1.ScreenWidth/2))
                    Alive = false;

                // Z wraps between 400 above and 400 below the camera centre, so the streak never
                // leaves vertically.
                if (Position.Z > Game1.Camera.Center.Y + 400)
                    Position.Z = Game1.Camera.Center.Y - 400;
                if (Position.Z < Game1.Camera.Center.Y - 400)
                    Position.Z = Game1.Camera.Center.Y + 400;
                
                Timer += gameTime.ElapsedGameTime.Milliseconds;
                if (Timer > 2000)
                {
                    // Resetting to a value from -1000 to 0 means the next loop comes 2 to 3 s
                    // later.
                    Timer = Game1.RandomNumber.Next(-1000, 0); 
                    fullcircle = true;
                    cirpos = Position;
                    dist = Game1.RandomNumber.Next(60, 80);
                    cirpos.Z -= dist;
                    temprot = -MathHelper.Pi;
                }
            }

            oldPositions.Insert(0, new Vector3((int)Position.X, 0, (int)Position.Z - posY));
            // Inserting at 0 and removing index 5 keeps exactly five points.
            if (oldPositions.Count > oldPositionCount)
                oldPositions.RemoveAt(oldPositionCount);
        }
        
        public override void Draw(SpriteBatch spriteBatch)
        {
            float dasalpha = Alpha;
            if (dasalpha > 1)
                dasalpha = 1;
            for (float i = 0; i < oldPositionCount; i++)
            {
                // Each point is a 1x1 pixel scaled by Scale, with opacity going 1, 0.8, 0.6, 0.4
                // and 0.2 from newest to oldest, times the clamped Alpha.
                spriteBatch.Draw(Game1.square, new Vector2((int)oldPositions[(int)i].X, (int)oldPositions[(int)i].Z),
                    new Rectangle(0, 0, 1, 1), Color.White * (1.0f - (i * 0.2f)) * dasalpha, 0f, new Vector2(0f),
                    Scale, SpriteEffects.None, Position.Z + 300f);
            }
        }
    }
    
}
