/*
 * A water projectile that moves in a straight line by its velocity each frame and faces one of
 * four quarter-turn rotations taken from that velocity. After a short grace period it checks the
 * current level's collision grid and water objects. A solid tile calls Die, which spawns one
 * splash droplet and switches it to a fading phase. A WaterSwitch gets Size.Y set to 16 and
 * removes the projectile, a WaterRotator gets its overlay counter set, and leaving the level
 * bounds clears Alive.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Linq;

namespace BlossomTales2
{
    public class P_WaterTile : Particle
    {
        private int length;
        private Rectangle trect;
        private bool cardinals;
        private Vector2 endPosition;
        public int ignoreColl = 4; //Cannot collide until this number hits 0; reduced by 1 every frame
        private Point endP = Point.Zero;

        /// <summary>
        /// Die clears this flag. While it is false, Update only fades Alpha and then clears Alive.
        /// </summary>
        private bool aliv = true;

        public P_WaterTile(Vector3 position, Vector3 velocity)
        {
            Position = position;
            Velocity = velocity;
            Size = new Vector3(6f, 6f, 6f);
            Zdepth = Game1.RandomFloat(1, 99, 1000f);
            Rotation = 0;

            // Rotation 0 means up, 1 right, 2 down and 3 left on screen, where Z grows downward. A
            // non-zero Z velocity overrides the X choice, so a diagonal velocity faces vertically.
            if (Velocity.X > 0)
                Rotation = 1;
            else if (Velocity.X < 0)
                Rotation = 3;

            if (Velocity.Z > 0)
            {
                Rotation = 2;
                return;
            }
            else if (Velocity.Z < 0) { Rotation = 0; return; }
        }

        public override void Update(GameTime gameTime)
        {
            if (aliv)
            {
                tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);

                Position.X += Velocity.X;
                Position.Z += Velocity.Z;

                if (ignoreColl > 0)
                {
                    ignoreColl--;
                }

                if (ignoreColl < 1)
                {
                    // The tile is checked one velocity step ahead with 64-pixel tiles. For
                    // example, position (130, 70) moving +4 in X checks tile (2, 1).
                    // Grid_Collision is indexed row first.
                    Point tileP = new Point((int)(Position.X + (Velocity.X * 1)) / 64, (int)(Position.Z + (Velocity.Z * 1)) / 64);

                    if (tileP.X > -1 && tileP.Y > -1 && tileP.X < Game1.CurrentLevel.Width && tileP.Y < Game1.CurrentLevel.Height)
                    {
                        if (Game1.CurrentLevel.Grid_Collision[tileP.Y, tileP.X] != 0)
                            Die();
                    }

                    // Each WaterSwitch or WaterRotator is tested for rectangle overlap. The loop
                    // stops at the first hit, so one projectile affects at most one object per
                    // frame.
                    for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                    {
                        if (Game1.CurrentLevel.LevelObjects[i] is WaterSwitch)
                        {
                            trect = GetRectangle();
                            Rectangle objrect = Game1.CurrentLevel.LevelObjects[i].GetRectangle();

                            if (trect.Intersects(objrect))
                            {
                                Game1.CurrentLevel.LevelObjects[i].Size.Y = 16;
                                Alive = false;
                                break;
                            }
                        }
                        if (Game1.CurrentLevel.LevelObjects[i] is WaterRotator)
                        {
                            trect = GetRectangle();
                            Rectangle objrect = Game1.CurrentLevel.LevelObjects[i].GetRectangle();

                            if (trect.Intersects(objrect))
                            {
                                ((WaterRotator)Game1.CurrentLevel.LevelObjects[i]).showOverlay = 5;
                                break;
                            }
                        }
                    }
                }

                // The bounds are the level size in pixels, at 64 pixels per tile.
                if (Position.X < 0 || Position.Z < 0 || Position.X > Game1.CurrentLevel.Width * 64 || Position.Z > Game1.CurrentLevel.Height * 64)
                {
                    Alive = false;
                }
            }
            else
            {
                if (Alpha > 0f)
                {
                    Alpha -= 0.06f;
                }
                else
                {
                    Alive = false;
                }
            }
        }

        private void MakePWaterTile(int dir, Vector3 pos)
        {
            // Creates a projectile at pos that moves 4 pixels per frame in the given quarter-turn
            // direction, with a five-frame collision grace period, and adds it to the global
            // particle list.
            P_WaterTile test = new P_WaterTile(pos, new Vector3(0, 0, 0));
            if (dir == 0)
                test.Velocity = new Vector3(0, 0, -4);
            else if (dir == 1)
            {
                test.Velocity = new Vector3(4, 0, 0);
            }
            else if (dir == 2)
            {
                test.Velocity = new Vector3(0, 0, 4);
            }
            else if (dir == 3)
            {
                test.Velocity = new Vector3(-4, 0, 0);
            }
            test.Rotation = dir;
            test.ignoreColl = 5;

            Game1.Particles.Add(test);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The quarter-turn index becomes radians, so Rotation 3 gives 3π/2.
            float drawRotation = Rotation * (float)(Math.PI / 2);

            spriteBatch.Draw(Game1.square,
                new Vector2((int)Position.X, (int)Position.Z),
                new Rectangle(0, 0, 16, 16),
                new Color(108, 198, 255) * Alpha, drawRotation,
                        new Vector2(8f, 8f), 
                        1, SpriteEffects.None, 2.5f + Zdepth);

        }

        public bool LineIntersectsRect(Point p1, Point p2, Rectangle r)
        {
            // True when the segment crosses any of the four edges or lies wholly inside the
            // rectangle.
            return LineIntersectsLine(p1, p2, new Point(r.X, r.Y), new Point(r.X + r.Width, r.Y)) ||
                   LineIntersectsLine(p1, p2, new Point(r.X + r.Width, r.Y), new Point(r.X + r.Width, r.Y + r.Height)) ||
                   LineIntersectsLine(p1, p2, new Point(r.X + r.Width, r.Y + r.Height), new Point(r.X, r.Y + r.Height)) ||
                   LineIntersectsLine(p1, p2, new Point(r.X, r.Y + r.Height), new Point(r.X, r.Y)) ||
                   (r.Contains(p1) && r.Contains(p2));
        }
        private static bool LineIntersectsLine(Point l1p1, Point l1p2, Point l2p1, Point l2p2)
        {
            // Solves for r and s, the crossing point's fractions along each segment. A d of zero
            // means parallel or collinear lines, which count as no hit. Both fractions must be
            // within 0 to 1.
            float q = (l1p1.Y - l2p1.Y) * (l2p2.X - l2p1.X) - (l1p1.X - l2p1.X) * (l2p2.Y - l2p1.Y);
            float d = (l1p2.X - l1p1.X) * (l2p2.Y - l2p1.Y) - (l1p2.Y - l1p1.Y) * (l2p2.X - l2p1.X);

            if (d == 0)
            {
                return false;
            }

            float r = q / d;

            q = (l1p1.Y - l2p1.Y) * (l1p2.X - l1p1.X) - (l1p1.X - l2p1.X) * (l1p2.Y - l1p1.Y);
            float s = q / d;

            if (r < 0 || r > 1 || s < 0 || s > 1)
            {
                return false;
            }

            return true;
        }

        public override void Die()
        {
            if (aliv)
            {
                aliv = false;

                // Spawns one droplet within 8 pixels of the projectile, with a size of 1 or 2.
                Game1.Particles.Add(new P_WaterSquare(Position + new Vector3(Game1.RandomNumber.Next(-8, 9), 0, Game1.RandomNumber.Next(-8, 9)), GetRandomVelocity(1, 3, 2, 4), new Vector3(Game1.RandomNumber.Next(1, 3)), new Color(108, 198, 255)));
            }
        }

    }
}
