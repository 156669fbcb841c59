/*
 * Runs an active laser beam while doLaserTimer is positive. Each frame it aims an end point 450
 * units along laserRotation from an origin shifted by facing, then lets nearby switch lasers and
 * enemies cut the beam off at their position, charging or damaging them. The beam grows toward
 * that length, is capped at 500, and throws dust and scorch marks at its tip once full. After 3000
 * ms everything resets.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace BlossomTales2
{
    public partial class Player : Entity
    {
        public void LaserUpdate(GameTime gameTime)
        {
            // Zero means no laser is active, so the caller must set doLaserTimer positive to start
            // one.
            if (doLaserTimer > 0)
            {
                // Direction values 1 to 4 choose the origin offset; any other value keeps the
                // previous laserOffset.
                if (Direction == 1)
                {
                    laserOffset = new Point(0, 24);
                }
                if (Direction == 3)
                {
                    laserOffset = new Point(0, 8);
                }
                if (Direction == 2)
                {
                    laserOffset = new Point(-28, 16);
                }
                if (Direction == 4)
                {
                    laserOffset = new Point(28, 16);
                }



                doLaserTimer += gameTime.ElapsedGameTime.Milliseconds;

                // The return skips all hit tests and particles on the frame the laser ends.
                if (doLaserTimer > 3000)
                {
                    laserLength = 0;
                    doLaserTimer = 0;
                    Frame = 0;
                    Timer = -500;
                    return;
                }

                // The 2D origin uses Position.X and Position.Z minus laserOffset, so the vector's
                // Y is world Z.
                laserEnd = new Vector2((int)Position.X - laserOffset.X, (int)Position.Z - laserOffset.Y) + AngleToVector(laserRotation) * 450;

                SwordSwipeNumber++;
                SwordSwipeNumberObj++;

                for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                {
                    if (Game1.CurrentLevel.LevelObjects[i] is SwitchLaser)
                    {
                        // This cheap distance check uses the current grown laserLength plus 16, so
                        // targets beyond the beam's present reach are skipped before the line
                        // test.
                        if (Vector2.Distance(new Vector2((int)Position.X - laserOffset.X, (int)Position.Z - laserOffset.Y), Game1.CurrentLevel.LevelObjects[i].PositionV2()) < laserLength + 16)
                        {
                            if (LineIntersectsRect(new Point((int)Position.X - laserOffset.X, (int)Position.Z - laserOffset.Y), new Point((int)laserEnd.X, (int)laserEnd.Y), Game1.CurrentLevel.LevelObjects[i].GetRectangle()))
                            {
                                ((SwitchLaser)Game1.CurrentLevel.LevelObjects[i]).ChargeMe();
                                // Shortening laserEnd here means every later object and enemy is
                                // tested against the clipped segment, so list order decides which
                                // target stops the beam.
                                laserEnd = Game1.CurrentLevel.LevelObjects[i].PositionV2();
                            }
                        }
                    }
                }
                for (int i = 0; i < Game1.CurrentLevel.Enemies.Count; i++)
                {
                    if (Vector2.Distance(new Vector2((int)Position.X - laserOffset.X, (int)Position.Z - laserOffset.Y), Game1.CurrentLevel.Enemies[i].PositionV2()) < laserLength + 16)
                    {
                        Rectangle L = Game1.CurrentLevel.Enemies[i].GetRectangle();
                        // The enemy hit box is extended 32 units toward negative Y so the beam can
                        // strike above the base rectangle.
                        L.Y -= 32;
                        L.Height += 32;
                        if (LineIntersectsRect(new Point((int)Position.X - laserOffset.X, (int)Position.Z - laserOffset.Y), new Point((int)laserEnd.X, (int)laserEnd.Y), L))
                        {
                            Game1.CurrentLevel.Enemies[i].DamageMe(Position, 2, 1);

                            laserEnd = Game1.CurrentLevel.Enemies[i].PositionV2();
                        }
                    }
                }


                // desLL is the length the beam is growing toward: origin to the possibly clipped
                // end.
                desLL = (int)Vector2.Distance(new Vector2((int)Position.X - laserOffset.X, (int)Position.Z - laserOffset.Y), laserEnd);

                // A hit target farther than 500 away pulls the end back to 500 along the same
                // direction.
                if (desLL > 500)
                {
                    laserRotation = VectorToAngle(new Vector2(laserEnd.X - (Position.X - laserOffset.X), laserEnd.Y - (Position.Z - laserOffset.Y)));
                    laserEnd = new Vector2((int)Position.X - laserOffset.X, (int)Position.Z - laserOffset.Y) + AngleToVector(laserRotation) * 500;
                    desLL = (int)Vector2.Distance(new Vector2((int)Position.X - laserOffset.X, (int)Position.Z - laserOffset.Y), laserEnd);
                }




                if (laserLength < desLL)
                {
                    // Growth is 32 per TimeDelta unit, truncated to an int.
                    laserLength += (int)(32 * Game1.TimeDelta);
                }
                if (laserLength >= desLL)
                {
                    // Snapping to desLL stops overshoot; dust then spawns every frame while the
                    // beam is at full length.
                    laserLength = desLL;
                    for (int i = 0; i < 2; i++)
                    {
                        Game1.Particles.Add(new P_Dust(new Vector3(laserEnd.X + Game1.RandomNumber.Next(-12,12), 0, laserEnd.Y + Game1.RandomNumber.Next(-12, 12)), new Vector3(Game1.RandomFloat(-200,200,100), Game1.RandomFloat(20,200,100), Game1.RandomFloat(-100,100,100)), new Vector3(2, 0, 2), Color.White, 1, 0));
                    }

                    endParticleCount++;
                    // A scorch mark is added on every second frame at full length.
                    if (endParticleCount > 1)
                    {
                        endParticleCount = 0;
                        Game1.Particles.Add(new ScorchMark(new Vector3(laserEnd.X, 0, laserEnd.Y)));
                    }
                }


                // Re-aiming at the clipped end makes next frame's 450-unit end point follow the
                // last target hit.
                laserRotation = VectorToAngle(new Vector2(laserEnd.X - (Position.X - laserOffset.X), laserEnd.Y - (Position.Z - laserOffset.Y)));
            }
        }
    }
}
