/*
 * Defines four projectiles. BeamShot is a beam that hurts the player. BeamShot_Player is a smaller
 * beam with no hit test. B_Arrow damages the player on contact, and B_BananaPeel falls under
 * gravity and becomes an LO_BananaPeel on landing. Each Update moves along X, checks walls, then
 * moves along Z, so a wall hit on X skips the Z step. On a code 1 tile a beam stops, retracts and
 * spawns a reversed copy whose Velocity.Y is one higher, used only to count bounces.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class BeamShot : Projectile
    {
        /// <summary>
        /// Grows by 3 per update while below 64, so it peaks at 66, drawn as 264 pixels; once
        /// stopped it shrinks by 3 per update.
        /// </summary>
        int length = 0;
        Color colour = new Color(255, 255, 255);

        public BeamShot(Vector3 position, Vector3 velocity)
        {
            Position = position;
            Velocity = velocity;
            // Height is forced to 16 whatever the caller passed, so spawned reflections start at
            // the same height.
            Position.Y = 16;
            // Rotation follows the X/Z direction of travel; Velocity.Y plays no part in it.
            Rotation = VectorToAngle(new Vector2(velocity.X, velocity.Z));
        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);

            // A stopped beam stays in place and retracts: from 66, 22 updates bring length to 0,
            // and the next update sets Alive false.
            if (Stopped)
            {
                if (length > 0)
                    length -= 3;
                else
                    Alive = false;
            }
            else
            {
                // Animation uses elapsed milliseconds, but movement below is a fixed step per
                // update, not scaled by Game1.TimeDelta.
                Timer += gameTime.ElapsedGameTime.Milliseconds;

                if (Timer > 80)
                {
                    Frame++;
                    Timer = 0;

                    if (Frame > 5)
                        Frame = 0;
                }

                if (length < 64)
                    length += 3;
                Position.X += Velocity.X;
                // Moves along X first and then along Z, so the beam reflects on whichever axis hit
                // the wall. Only code 1 tiles stop it. The beam dies when it passes the right or
                // bottom edge.
                if (Position.X >= Game1.CurrentLevel.Width * 64 || Position.Z >= Game1.CurrentLevel.Height * 64)
                {
                    Alive = false;
                    return;
                }

                if (Game1.CurrentLevel.Grid_Collision[(int)(Position.Z) / 64, (int)(Position.X) / 64] == 1)
                {
                    Stopped = true;
                    // Stepping back before reversing means the copy starts from the last position
                    // that passed the checks.
                    Position.X -= Velocity.X;
                    Velocity.X *= -1;

                    // Velocity.Y is never added to Position, so it only counts reflections. A beam
                    // fired with Y 0 yields copies with Y 1, 2 and 3, and the copy with 3 spawns
                    // none, giving at most three bounces.
                    if (Velocity.Y < 3)
                        Game1.Projectiles.Add(new BeamShot(Position, Velocity + new Vector3(0, 1, 0)));
                }
                else
                {
                    Position.Z += Velocity.Z;
                    if (Position.X >= Game1.CurrentLevel.Width * 64 || Position.Z >= Game1.CurrentLevel.Height * 64)
                    {
                        Alive = false;
                        return;
                    }

                    if (Game1.CurrentLevel.Grid_Collision[(int)(Position.Z) / 64, (int)(Position.X) / 64] == 1)
                    {
                        Stopped = true;
                        Position.Z -= Velocity.Z;
                        Velocity.Z *= -1;

                        if (Velocity.Y < 3)
                            Game1.Projectiles.Add(new BeamShot(Position, Velocity + new Vector3(0, 1, 0)));
                    }
                }
            }

            // Runs whether or not the beam is stopped, so a retracting beam can still hurt.
            // DamageMe is called on every update in which the segment overlaps the player.
            Vector2 newend;
            float angle = Rotation + (float)Math.PI;
            // The segment runs length * 4 pixels from the head along Rotation turned half a turn,
            // the same length as the drawn beam.
            newend = AngleToVector(angle) * length * 4;
            if (LineIntersectsRect(new Point((int)Position.X, (int)Position.Z), new Point((int)Position.X + (int)newend.X, (int)Position.Z + (int)newend.Y), Game1.player.GetRectangle()))
            {
                Stopped = true;
                // Position - Velocity, one step behind the head, is the damage source point.
                Game1.player.DamageMe(Position - Velocity, 1, 3f);
            }
        }

        /// <summary>
        /// Draws a 24-pixel red band and a 12-pixel white core, both length * 4 long and lifted by
        /// Position.Y, at depths 0.01 apart. A faint ground line at Z + 8 uses length unscaled and
        /// a fixed depth of 6.65.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Game1.square, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(0, 0, 24, (length * 4)), Color.Red, Rotation, new Vector2(12, 0), 1f,
                Se, Position.Z + 24.65f);

            spriteBatch.Draw(Game1.square, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(0, 0, 12, (length * 4)), Color.White, Rotation, new Vector2(6, 0), 1f,
                Se, Position.Z + 24.66f);

            spriteBatch.Draw(Game1.square, new Vector2((int)Position.X, (int)Position.Z + 8), new Rectangle(0, 0, 4, (length)), Color.White * 0.1f, Rotation, new Vector2(2, 0), Scale,
               Se, 6.65f);

            // While stopped, the square at the head gets a new random extra scale from
            // Game1.RandomFloat on every draw.
            if (Stopped)
            {
                float scale = Game1.RandomFloat(10, 15, 5);
                spriteBatch.Draw(Game1.square, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(0, 0, 6, 6), Color.Red, (float)Math.PI / 2, new Vector2(3, 3), Scale + scale,
                    Se, Position.Z + 25.65f);

                spriteBatch.Draw(Game1.square, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(0, 0, 4, 4), Color.White, (float)Math.PI / 2, new Vector2(2, 2), Scale + scale,
                    Se, Position.Z + 25.66f);
            }
        }

        /// <summary>
        /// The Alive check makes a second call do nothing.
        /// </summary>
        public override void Die()
        {
            if (Alive)
            {
                Alive = false;
            }
        }

        /// <summary>
        /// Same test as Player.LineIntersectsRect: true if any edge is crossed or both ends are
        /// inside r.
        /// </summary>
        public bool LineIntersectsRect(Point p1, Point p2, Rectangle r)
        {
            return LineIntersectsLine(p1, p2, new Point(r.X, r.Y), new Point(r.X + r.Width, r.Y)) ||
                LineIntersectsLine(p1, p2, new Point(r.X + r.Width, r.Y), new Point(r.X + r.Width, r.Y + r.Height)) ||
                LineIntersectsLine(p1, p2, new Point(r.X + r.Width, r.Y + r.Height), new Point(r.X, r.Y + r.Height)) ||
                LineIntersectsLine(p1, p2, new Point(r.X, r.Y + r.Height), new Point(r.X, r.Y)) ||
                (r.Contains(p1) && r.Contains(p2));
        }

        /// <summary>
        /// Same parametric test as in Player: d = 0 for parallel or collinear segments, which count
        /// as missing.
        /// </summary>
        private static bool LineIntersectsLine(Point l1p1, Point l1p2, Point l2p1, Point l2p2)
        {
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
    }

    /// <summary>
    /// Like BeamShot but smaller. Length stops growing at 33 (30 + 3) and is drawn at that many
    /// pixels times Scale. It bounces at most twice, and its Update tests no hit. It keeps the
    /// height passed in.
    /// </summary>
    public class BeamShot_Player : Projectile
    {
        int length = 0;
        Color colour = new Color(255, 255, 255);

        public BeamShot_Player(Vector3 position, Vector3 velocity)
        {
            Position = position;
            Velocity = velocity;
            Rotation = VectorToAngle(new Vector2(velocity.X, velocity.Z));
        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);

            if (Stopped)
            {
                if (length > 0)
                    length -= 3;
                else
                    Alive = false;
            }
            else
            {
                Timer += gameTime.ElapsedGameTime.Milliseconds;

                if (Timer > 80)
                {
                    Frame++;
                    Timer = 0;

                    if (Frame > 5)
                        Frame = 0;
                }

                if (length < 32)
                    length += 3;
                Position.X += Velocity.X;

                // This bounds check must come before the grid lookup below. A position at or past
                // the right or bottom edge fails it.
                if (Position.X < 0 || Position.Z < 0 || Position.X >= Game1.CurrentLevel.Width * 64 || Position.Z >= Game1.CurrentLevel.Height * 64)
                {
                    Alive = false;
                    return;
                }

                if (Game1.CurrentLevel.Grid_Collision[(int)(Position.Z) / 64, (int)(Position.X) / 64] == 1)
                {
                    Stopped = true;
                    Position.X -= Velocity.X;
                    Velocity.X *= -1;

                    // With the limit at 2, a beam fired with Y 0 spawns copies with Y 1 and 2, so
                    // it bounces at most twice.
                    if (Velocity.Y < 2)
                        Game1.Projectiles.Add(new BeamShot_Player(Position, Velocity + new Vector3(0, 1, 0)));
                }
                else
                {
                    Position.Z += Velocity.Z;
                    if (Position.X < 0 || Position.Z < 0 || Position.X >= Game1.CurrentLevel.Width * 64 || Position.Z >= Game1.CurrentLevel.Height * 64)
                    {
                        Alive = false;
                        return;
                    }

                    if (Game1.CurrentLevel.Grid_Collision[(int)(Position.Z) / 64, (int)(Position.X) / 64] == 1)
                    {
                        Stopped = true;
                        Position.Z -= Velocity.Z;
                        Velocity.Z *= -1;

                        if (Velocity.Y < 2)
                            Game1.Projectiles.Add(new BeamShot_Player(Position, Velocity + new Vector3(0, 1, 0)));
                    }
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Game1.square, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(0, 0, 4, (length)), Color.Blue, Rotation, new Vector2(2, 0), Scale,
               Se, Position.Z + 24.65f);

            spriteBatch.Draw(Game1.square, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(0, 0, 2, (length)), Color.White, Rotation, new Vector2(1, 0), Scale,
               Se, Position.Z + 24.66f);
        }

        public override void Die()
        {
            if (Alive)
            {
                Alive = false;
            }
        }

        public bool LineIntersectsRect(Point p1, Point p2, Rectangle r)
        {
            return LineIntersectsLine(p1, p2, new Point(r.X, r.Y), new Point(r.X + r.Width, r.Y)) ||
                LineIntersectsLine(p1, p2, new Point(r.X + r.Width, r.Y), new Point(r.X + r.Width, r.Y + r.Height)) ||
                LineIntersectsLine(p1, p2, new Point(r.X + r.Width, r.Y + r.Height), new Point(r.X, r.Y + r.Height)) ||
                LineIntersectsLine(p1, p2, new Point(r.X, r.Y + r.Height), new Point(r.X, r.Y)) ||
                (r.Contains(p1) && r.Contains(p2));
        }

        private static bool LineIntersectsLine(Point l1p1, Point l1p2, Point l2p1, Point l2p2)
        {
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
    }

    public class B_Arrow : Projectile
    {
        /// <summary>
        /// Counts down from 5, one per update. While it is above 0, wall collision is skipped, so
        /// an arrow starting in or against a wall tile is not stopped at once.
        /// </summary>
        public int ignoreCollision = 5;
        /// <summary>
        /// Extra draw depth for the arrow but not its shadow, dropping by 1 per update from 32 to
        /// 0.
        /// </summary>
        float zadd = 32;
        public B_Arrow(Vector3 position, Vector3 velocity, float rot = 99f)
        {
            Size = new Point(6, 6);
            Position = position;
            Velocity = velocity;

            // Facing comes from velocity: +X gives π/2, -X gives -π/2, +Z gives π. -Z or zero
            // leaves the default Rotation, and X wins when both X and Z are set.
            if (velocity.X > 0)
                Rotation = (float)Math.PI / 2;
            else if (velocity.X < 0)
                Rotation = -(float)Math.PI / 2;
            else if (velocity.Z > 0)
                Rotation = (float)Math.PI;

            // 99f means no explicit rotation; any other value replaces the one from velocity.
            if (rot != 99f)
                Rotation = rot;
        }

        public override void Update(GameTime gameTime)
        {
            if (ignoreCollision > 0)
                ignoreCollision--;
            if (zadd > 0)
                zadd--;

            // An arrow stopped during the previous update breaks now.
            if (Stopped)
                Die();
            else
            {
                // Time and movement are scaled by Game1.TimeDelta; the frame toggles between 0 and
                // 1.
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);

                if (Timer > 80)
                {
                    Frame++;
                    Timer = 0;

                    if (Frame > 1)
                        Frame = 0;
                }

                Position.X += Velocity.X * Game1.TimeDelta;
                if (ignoreCollision < 1)
                    CollisionX();

                // If CollisionX set Stopped, the Z step is skipped and the arrow stays where it
                // hit.
                if (Stopped == false)
                {
                    Position.Z += Velocity.Z * Game1.TimeDelta;
                    if (ignoreCollision < 1)
                        CollisionZ();
                }

                // playerRect holds the arrow's own rectangle, which is tested against the
                // player's.
                Rectangle playerRect = GetRectangle();
                if (playerRect.Intersects(Game1.player.GetRectangle()))
                {
                    Die();
                    // The source point is one step behind the arrow, moved onto the player's line.
                    // A horizontal arrow (Velocity.Z 0) takes the player's Z; any other takes the
                    // player's X. Example: at (300, y, 200) with velocity (8, 0, 0) and the player
                    // at Z 210, point is (292, y, 210).
                    Vector3 point = Position + (Velocity * -1);
                    if (Velocity.Z == 0) point.Z = Game1.player.Position.Z; else point.X = Game1.player.Position.X;

                    Game1.player.DamageMe(point, 1, 8f);
                }
            }

            // Runs every update. Leaving the level or Alpha below 0 sets Alive false directly,
            // skipping Die's sound and giblets.
            if (Position.X > Game1.CurrentLevel.Width * 64 || Position.X < 0 || Position.Z > Game1.CurrentLevel.Height * 64 || Position.Z < 0 || Alpha < 0)
                Alive = false;
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // A 10x15 tileset region at scale 4, lifted by Position.Y; its shadow is drawn at
            // ground level.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(672, 384, 10, 15), Color.White * Alpha, Rotation, new Vector2(5, 7),
                4, Se, Position.Z + Zdepth + zadd);

            // Shadow
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(672, 384, 10, 15), Color.Black * 0.3f * Alpha, Rotation, new Vector2(5, 7),
                4, Se, Position.Z + Zdepth);
        }

        /// <summary>
        /// The Alive check makes the sound and the two Giblet particles happen only once, however
        /// often Die is called.
        /// </summary>
        public override void Die()
        {
            if (Alive)
            {
                Alive = false;

                Game1.playSoundCue("ding_5");

                Game1.Particles.Add(new Giblet(Position, GetRandomVelocity(2, 5, 2, 6), 88, true));
                Game1.Particles.Add(new Giblet(Position, GetRandomVelocity(2, 5, 2, 6), 89, true));
            }
        }

        /// <summary>
        /// The next Update sees Stopped and calls Die, so a stopped arrow lasts one more update.
        /// </summary>
        public override void Stop()
        {
            Stopped = true;
            Frame = 1;
            Timer = 0;
        }
    }

    /// <summary>
    /// A thrown peel that arcs under gravity and becomes an LO_BananaPeel with the same frame on
    /// landing. If it is stopped first, it leaves only a smoke puff.
    /// </summary>
    public class B_BananaPeel : Projectile
    {
        public int ignoreCollision = 5;
        public B_BananaPeel(Vector3 position, Vector3 velocity)
        {
            Size = new Point(6, 6);
            Position = position;
            Velocity = velocity;
            // Random frame 0 or 1 picks one of two sprites and is passed on to the LO_BananaPeel.
            Frame = Game1.RandomNumber.Next(2);
        }

        public override void Update(GameTime gameTime)
        {
            if (ignoreCollision > 0)
                ignoreCollision--;

            if (Stopped)
                Die();
            else
            {
                Position.X += Velocity.X * Game1.TimeDelta;
                if (ignoreCollision < 1)
                    CollisionX();

                if (Stopped == false)
                {
                    Position.Z += Velocity.Z * Game1.TimeDelta;
                    if (ignoreCollision < 1)
                        CollisionZ();
                }

                // Velocity.Y drops 0.25 per update until it reaches -6 and then stays there.
                // Unlike X and Z, Y is not scaled by TimeDelta.
                if (Velocity.Y > -6)
                    Velocity.Y -= 0.25f;

                Position.Y += Velocity.Y;

                // On landing the peel is clamped to the ground and replaced by a level object.
                // Alive is set directly, so Die's smoke puff does not play.
                if (Position.Y < 0)
                {
                    Position.Y = 0;
                    Velocity = Vector3.Zero;
                    Alive = false;
                    Game1.CurrentLevel.LevelObjects.Add(new LO_BananaPeel(Position, Frame));
                }

                // Ground speed loses 1% per update, so a speed of 10 is about 6.1 after 50
                // updates.
                Velocity.X *= 0.99f;
                Velocity.Z *= 0.99f;
            }

            if (Position.X > Game1.CurrentLevel.Width * 64 || Position.X < 0 || Position.Z > Game1.CurrentLevel.Height * 64 || Position.Z < 0 || Alpha < 0)
                Alive = false;
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Frame selects source column 605 or 616, each 11 pixels wide. The shadow uses 627,
            // the next column, at ground level with a fixed depth of 4 + Zdepth.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(605 + (Frame * 11), 289, 11, 11), Color.White * Alpha, 0f, new Vector2(5, 8),
                4, Se, Position.Z + Zdepth);

            // Shadow
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(627, 289, 11, 11), Color.White * 0.3f, 0f, new Vector2(5, 8),
                4, Se, 4 + Zdepth);
        }

        /// <summary>
        /// A peel that dies here leaves a smoke puff and no LO_BananaPeel; the Alive check prevents
        /// a second puff.
        /// </summary>
        public override void Die()
        {
            if (Alive)
            {
                Alive = false;

                Game1.Particles.Add(new SmokePuffSmall(Position));
            }
        }

        public override void Stop()
        {
            Stopped = true;
        }
    }
}
