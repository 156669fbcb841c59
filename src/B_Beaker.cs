/*
 * Defines the projectile types that move each update and react when they land, hit a wall or hit
 * the player. The beaker and the rock follow a precomputed parabolic path toward the player. The
 * bomb, spike, cannonball, arrow and flame move by velocity, check walls through CollisionX and
 * CollisionZ, and test their rectangle against the player's. Every Update clears Alive once the
 * shot leaves the level (Width and Height times 64) or its alpha drops below zero. Positions use X
 * and Z for the ground and Y for height, which Draw subtracts from Z to lift the sprite above a
 * shadow drawn at ground level; each Die is guarded by Alive so its sounds and particles play
 * once.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BlossomTales2
{
   /// <summary>
   /// Follows a precomputed arc instead of velocity, so it never checks walls or the player's
   /// rectangle; its effect comes only from Die when the path runs out.
   /// </summary>
   public class B_Beaker : Projectile
    {

        
        /// <summary>
        /// Static, so every B_Beaker shares one path. Each new beaker clears and rebuilds it, then
        /// copies it into its own flightPath, which its Update consumes, so beakers in flight at
        /// the same time keep separate paths.
        /// </summary>
        public static List<Vector3> ThrowPath = new List<Vector3>(); 
        /// <summary>
        /// Because Update removes one point per call, the flight lasts as many updates as the arc
        /// has points.
        /// </summary>
        private List<Vector3> flightPath = new List<Vector3>();
        public int ignoreCollision = 5;

        public B_Beaker(Vector3 position, int frame = 0)
        {
            Position = position; Size = new Point(6, 6); Frame = frame;
            // Starts the arc 44 units up in Z from the spawn and aims at the player's X and Z at
            // spawn time, so later player movement doesn't change the target.
            FindArc((int)position.X, (int)position.Z - 44, (int)Game1.player.Position.X , (int)Game1.player.Position.Z);
            flightPath = new List<Vector3>(ThrowPath);

            // With an empty path the beaker stays at its spawn position, and its first Update
            // finds flightPath empty and calls Die.
            if (ThrowPath.Count > 0)
            {
                Position = ThrowPath[0];
            }
            

        }

        /// <summary>
        /// Fills ThrowPath with points along a straight ground line from (p1, p2) toward (d1, d2),
        /// where the second coordinates are Z values, and gives each point a height that is 0 at
        /// both ends and peaks at curve halfway. Longer throws get a higher peak and more points,
        /// so they take more updates. Example: distance 200 gives 200 / 64 = 3.125, the under-4
        /// tier, so curve 90 and halves 45; delta is 200 / 45 ≈ 4.44 and the loop adds 44 points.
        /// </summary>
        internal void FindArc(int p1, int p2, int d1, int d2)
        {

            ThrowPath.Clear();

            int curve = 100;
            int halves = 20;

            // angle from direction
            float angle = VectorToAngle(new Vector2(d1 - p1, d2 - p2));
            // Each path point steps from the previous one by offset scaled by delta, so the path
            // follows this direction.
            Vector2 offset = AngleToVector(angle);


            float distance = Vector2.Distance(new Vector2(p1, p2), new Vector2(d1, d2));

            // The tiers are measured in 64-unit tiles: under 3, under 4, under 5, under 7, then
            // anything farther.
            if (distance / 64 < 3)
            {
                curve = 80;
                halves = 40;
            }
            else if (distance / 64 < 4)
            {
                curve = 90;
                halves = 45;
            }
            else if (distance / 64 < 5)
            {
                curve = 110;
                halves = 50;
            }
            else if (distance / 64 < 7)
            {
                curve = 130;
                halves = 55;
            }
            else
            {
                curve = 170;
                halves = 65;
            }


            // Ground distance per step; halves steps of this size span the whole distance, though
            // the loop stops one step short of the target.
            float delta = distance / halves;

            float last1Y = p1, last2Y = p2;


            // Starts at i = 1 and stops before halves, so neither the start nor the target point
            // is included and the list holds halves - 1 points.
            for (int i = 1; i < halves; i++)
            {

                Vector2 tar = new Vector2(last1Y, last2Y) + (offset * delta);

                // Height is y = curve - 4·curve·(s - distance/2)² / distance², where s = delta·i
                // is the ground distance travelled. Continuing the example at i = 1: s ≈ 4.44, s -
                // 100 ≈ -95.56, squared ≈ 9132, times -360 / 40000 = -0.009 gives ≈ -82.2, and
                // adding 90 leaves about 7.8; at s = 100 the height is the full 90.
                float curveDelta1 = ((-4 * curve) / (distance * distance));
                float curveDelta2 = (delta * (float)i - distance / 2);
                float curveDelta3 = (curveDelta2 * curveDelta2);
                float drawOffsetY = (curveDelta1 * curveDelta3) + curve;


                // Ground X and Z go into the vector's X and Z and the height into Y, matching how
                // Draw lifts the sprite by Position.Y.
                ThrowPath.Add(new Vector3(tar.X, drawOffsetY, tar.Y));

                last1Y = tar.X;
                last2Y = tar.Y;
            }


        }

        /// <summary>
        /// Advances one path point per call whatever the elapsed time, and calls Die on the call
        /// after the last point is used. If a path point lies outside the level, the bounds check
        /// clears Alive directly and the beaker disappears without Die's effects.
        /// </summary>
        public override void Update(GameTime gameTime)
        {

            if(flightPath.Count > 0)
            {
                Position = flightPath[0];
                flightPath.RemoveAt(0);
               
            }
            else
            {
                Die();
            }
                

            // OOB

            if (Position.X > Game1.CurrentLevel.Width * 64 || Position.X < 0 || Position.Z > Game1.CurrentLevel.Height * 64 || Position.Z < 0 || Alpha < 0)
            {
                Alive = false;
            }
                
        }

        /// <summary>
        /// The beaker is drawn at Z - Y so it appears raised by its height, with a layer depth of Z
        /// + 48 + Zdepth that changes with ground position. The faint shadow stays at ground Z with
        /// a fixed depth of 4 + Zdepth, and Frame shifts the source rectangle 13 pixels per frame.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {

           
           

            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(736 + (Frame * 13), 384, 13, 16), Color.White * Alpha, 0, new Vector2(7, 8), 4, Se, Position.Z + 32 + 16 + Zdepth);
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(627, 289, 11, 11), Color.White * 0.3f, 0, new Vector2(5, 8), 4, Se, 4 + Zdepth);


        }

        /// <summary>
        /// When still alive, adds a small smoke puff and a sound. Frame 0 also adds a green light,
        /// a particle burst and a TerraOzzPuddle; frame 1 adds a second sound and a BombExplode;
        /// any other frame adds nothing more.
        /// </summary>
        public override void Die()
        {
            if (Alive == true)
            {


                Alive = false;

                Game1.Particles.Add(new SmokePuffSmall(Position));
                Game1.playSoundCue("blank059");

                

                if(Frame == 0)
                {
                    Game1.makeRadialLight(Position, new Color(125, 255, 15), 20, 0.5f, 0, 0.1f);
                    Game1.makeParticleExplosion(Position, new Color(125, 255, 15), 50, 10, 0.5f);

                    Game1.Particles.Add(new TerraOzzPuddle(Position, 4, 2));
                }
                else if(Frame == 1)
                {
                    Game1.playSoundCue("blank058");
                    Game1.Particles.Add(new BombExplode(Position, false));
                   

                }

            }
        }

        public override void Stop()
        {
            Stopped = true;
        }

    }

    /// <summary>
    /// Bouncing shot that, once stopped, is replaced by a Bomb level object.
    /// </summary>
    public class B_Bomb : Projectile
    {
        /// <summary>
        /// Counts down one per update, and wall collision is skipped until it reaches 0, so the
        /// bomb moves for 5 updates before any wall can stop it.
        /// </summary>
        public int ignoreCollision = 5;

        public B_Bomb(Vector3 position, Vector3 velocity)
        {
            Size = new Point(6, 6); Position = position; Velocity = velocity;
            // Next(2) returns 0 or 1, so bombs start on one of the first two animation frames.
            Frame = Game1.RandomNumber.Next(2);
        }

        public override void Update(GameTime gameTime)
        {
            if(ignoreCollision > 0)
                ignoreCollision--;

            // animate
            Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
            // Timer holds elapsed milliseconds scaled by TimeDelta; once it passes 80, the frame
            // advances, cycling 0 through 3.
            if (Timer > 80)
            {
                Frame += 1;
                Timer = 0;
                if (Frame > 3)
                {
                    Frame = 0;
                }
            }

    



            // A stopped bomb clears Alive and adds a motionless Bomb at the same position, so from
            // here on the level object stands in for it; no Die call is made, so no puff appears.
            if (Stopped == true)
            {
                Alive = false;
                Game1.CurrentLevel.LevelObjects.Add(new Bomb(Position, Vector3.Zero));
                
            }
            else
            {

                // X is moved and checked before Z; if Stopped becomes true during the X check, the
                // Z step is skipped for this update.
                Position.X += Velocity.X * Game1.TimeDelta;
                if(ignoreCollision < 1)
                    CollisionX();
                if (Stopped == false)
                {
                    Position.Z += Velocity.Z * Game1.TimeDelta;
                    if (ignoreCollision < 1)
                        CollisionZ();
                }

                // gravity
                if (Velocity.Y > -6) Velocity.Y -= 0.3f;

                // Height changes without TimeDelta, unlike the X and Z steps.
                Position.Y += Velocity.Y;
                if (Position.Y < 0)
                {
                    Position.Y = 0;
                    // A landing faster than 3 bounces back at half speed (-5 becomes 2.5); a
                    // slower one zeroes all three velocity components, so the bomb also stops
                    // sliding.
                    if (Velocity.Y < -3)
                        Velocity.Y *= -0.5f;
                    else
                        Velocity = Vector3.Zero;
                }

                VelocityToZero(0.04f);

                // hit player
                if (GetRectangle().Intersects(Game1.player.GetRectangle()))
                {

                    Die();

                    // fromPos is one velocity step behind the bomb. On the axis the bomb isn't
                    // moving along, it copies the player's coordinate, so the source lies straight
                    // along the line of travel. A bomb with no Z velocity, including one at rest,
                    // takes the player's Z; any Z movement takes the player's X.
                    Vector3 fromPos = Position + (Velocity * -1);


                    if (Velocity.Z == 0)
                    {
                        fromPos.Z = Game1.player.Position.Z;
                    }
                    else { fromPos.X = Game1.player.Position.X; }


                    Game1.player.DamageMe(fromPos, 1, 8, false);
                }



            }
                // OOB

                if (Position.X > Game1.CurrentLevel.Width * 64 || Position.X < 0 || Position.Z > Game1.CurrentLevel.Height * 64 || Position.Z < 0 || Alpha < 0)
            {
                Alive = false;
            }  


        }

        /// <summary>
        /// The bomb uses Scale while its shadow uses a fixed 4. The shadow is the first frame
        /// tinted black at 30% with origin (7, 9) instead of (7, 11), which at scale 4 places it 8
        /// pixels lower, and its depth Z - 8.37 leaves out Zdepth.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {

            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(624 + (Frame * 13), 256, 13, 15), Color.White * Alpha, 0, new Vector2(7, 11), Scale, Se, Position.Z + Zdepth + 1);
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z ), new Rectangle(624, 256, 13, 15), Color.Black * 0.3f, 0, new Vector2(7, 11) + new Vector2(0f, -2f), 4, Se, Position.Z - 8.37f);


        }

        /// <summary>
        /// Only adds smoke; the Stopped path in Update clears Alive without coming here.
        /// </summary>
        public override void Die()
        {
            if(Alive == true)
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

    public class B_CactusSpike : Projectile
    {
        public int ignoreCollision = 5;
        public B_CactusSpike(Vector3 position, Vector3 velocity)
        {
            Size = new Point(6, 6); Position = position; Velocity = velocity;
            // Starts six velocity steps ahead of the given position.
            Position += Velocity * 6;
            // Picks the sprite rotation from the signs of the X and Z velocity: the diagonals in
            // 45° steps, then pure X, then positive Z alone. A velocity with only negative Z, or
            // none at all, matches no branch and leaves Rotation unchanged; each return only ends
            // the constructor early.
            if (velocity.X > 0 && velocity.Z < 0)
            {
                Rotation = MathHelper.PiOver4;
                return;

            }
            else if (velocity.X > 0 && velocity.Z > 0)
            {
                Rotation = ((float)Math.PI / 2) + MathHelper.PiOver4;
                return;

            }
            else if (velocity.X < 0 && velocity.Z < 0)
            {
                Rotation = -MathHelper.PiOver4;
                return;
            }
            else if (velocity.X < 0 && velocity.Z > 0)
            {
                Rotation = -((float)Math.PI / 2) - MathHelper.PiOver4;
                return;

            }
            else if (velocity.X > 0)
            {
                Rotation = (float)Math.PI / 2;
                return;
            }
            else if (velocity.X < 0)
            {
                Rotation = -(float)Math.PI / 2;
                return;
            }
            else if (velocity.Z > 0)
            {
                Rotation = (float)Math.PI;
                return;
            }
        }

        public override void Update(GameTime gameTime)
        {
            if (ignoreCollision > 0)
                ignoreCollision--;

            // A stopped spike dies on its next update instead of staying in place.
            if (Stopped == true)
            {
                Die();
            }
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
                // hit player
                if (GetRectangle().Intersects(Game1.player.GetRectangle()))
                {

                    // Die only clears Alive and adds effects, so the damage below still applies on
                    // this update.
                    Die();

                    // Same knockback source rule as B_Bomb: one step back, aligned to the player
                    // on the axis the spike isn't moving along.
                    Vector3 fromPos = Position + (Velocity * -1);


                    if (Velocity.Z == 0)
                    {
                        fromPos.Z = Game1.player.Position.Z;
                    }
                    else { fromPos.X = Game1.player.Position.X; }


                    Game1.player.DamageMe(fromPos, 1, 8, false);
                }
            }
            // OOB

            if (Position.X > Game1.CurrentLevel.Width * 64 || Position.X < 0 || Position.Z > Game1.CurrentLevel.Height * 64 || Position.Z < 0 || Alpha < 0)
            {
                Alive = false;
            }

        }

        public override void Draw(SpriteBatch spriteBatch)
        {

            // The shadow reuses the spike sprite in black at 30% with the same rotation, at a
            // fixed depth of 5 + Zdepth.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(513, 295, 7, 8), Color.White * Alpha, Rotation, new Vector2(4, 4), 4, Se, Position.Z + Zdepth);
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(513, 295, 7, 8), Color.Black * 0.3f, Rotation, new Vector2(4, 4), 4, Se, 5 + Zdepth);


        }

        /// <summary>
        /// Plays a sound and adds a smoke puff, once.
        /// </summary>
        public override void Die()
        {
            if(Alive == true)
            {
                Alive = false;
                Game1.playSoundCue("blank170");
                Game1.Particles.Add(new SmokePuffSmall(Position));

            }
        }

        public override void Stop()
        {
            Stopped = true;
        }
    }

    public class B_CannonBall : Projectile
    {

        /// <summary>
        /// Unlike the other shots, this grace period is time-based: it drops by elapsed
        /// milliseconds scaled by TimeDelta, so walls are ignored for roughly the first 50 ms.
        /// </summary>
        public float ignoreCollision = 50;

        public B_CannonBall(Vector3 position, Vector3 velocity)
        {
            Size = new Point(8, 8); Position = position; Velocity = velocity;

            // Only axis-aligned rotations are set, and X takes precedence; a velocity with only
            // negative Z, or none, keeps the existing Rotation.
            if (velocity.X > 0)
            {
                Rotation = (float)Math.PI / 2;
                return;
            }
            else if (velocity.X < 0)
            {
                Rotation = -(float)Math.PI / 2;
                return;
            }
            else if (velocity.Z > 0)
            {
                Rotation = (float)Math.PI;
                return;
            }
        }

        public override void Update(GameTime gameTime)
        {

            if (ignoreCollision > 0)
                ignoreCollision -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);

            if (Stopped == true)
            {
                Die();
            }
            else
            {

                // animate spin
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Timer > 80)
                {
                    Frame += 1;
                    Timer = 0;
                    if (Frame > 1)
                    {
                        Frame = 0;
                    }
                }


                Position.X += Velocity.X * Game1.TimeDelta;
                if (ignoreCollision < 1)
                    CollisionX();
                if (Stopped == false)
                {
                    Position.Z += Velocity.Z * Game1.TimeDelta;
                    if (ignoreCollision < 1)
                        CollisionZ();
                }
                // hit player
                if (GetRectangle().Intersects(Game1.player.GetRectangle()) && Game1.player.Rolling == false)
                {

                    // Only reached when the player isn't rolling, so a rolling player passes
                    // through the ball unharmed.
                    Die();

                    Vector3 fromPos = Position + (Velocity * -1);


                    if (Velocity.Z == 0)
                    {
                        fromPos.Z = Game1.player.Position.Z;
                    }
                    else { fromPos.X = Game1.player.Position.X; }


                    Game1.player.DamageMe(fromPos, 1, 8, false);
                }
            }
            // OOB

            if (Position.X > Game1.CurrentLevel.Width * 64 || Position.X < 0 || Position.Z > Game1.CurrentLevel.Height * 64 || Position.Z < 0 || Alpha < 0)
            {
                Alive = false;
            }

        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Ball and shadow share one depth; the shadow is the ball sprite tinted black at 30%
            // and drawn at ground Z.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(712, 368, 12, 12), Color.White * Alpha, Rotation, new Vector2(6, 6), 4, Se, Position.Z + Zdepth);
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(712, 368, 12, 12), Color.Black * 0.3f, Rotation, new Vector2(6, 6), 4, Se,  Position.Z + Zdepth);

        }

        /// <summary>
        /// Ends the ball at once through Die instead of setting Stopped, so a wall hit never leaves
        /// it resting in place.
        /// </summary>
        public override void Stop()
        {
            Die();
        }

        public override void Die()
        {
            if(Alive == true)
            {
               Alive = false;
                Game1.playSoundCue("ding_5");
                // Two puffs within 12 units of the ball. Next's upper bound is exclusive, so one
                // puff's Z offset is -12 to -1 and the other's 0 to 11, placing one on each side.
                Game1.Particles.Add(new SmokePuffSmall(Position + new Vector3(Game1.RandomNumber.Next(-12, 12), 0, Game1.RandomNumber.Next(-12, 0))));
                Game1.Particles.Add(new SmokePuffSmall(Position + new Vector3(Game1.RandomNumber.Next(-12, 12), 0, Game1.RandomNumber.Next(0, 12))));

            }
        }
    }

    public class B_CanyonArrow : Projectile
    {
        public int ignoreCollision = 5;

        public B_CanyonArrow(Vector3 position, float rotation, Vector3 velocity)
        {
            Size = new Point(6, 6);
            // The sound is played at the spawn position, before the arrow is moved forward.
            Game1.playSoundCue("bow_shoot", position);
            Position = position; Rotation = rotation; Velocity = velocity;
            // Starts six velocity steps ahead of the given position.
            Position += Velocity * 6;
        }

        public override void Update(GameTime gameTime)
        {
            if (ignoreCollision > 0)
                ignoreCollision--;

            // A stopped arrow stays in place showing frame 1. After its Timer passes 1000 ms it
            // loses 0.01 alpha per update, so from an alpha of 1 it takes about 100 more updates
            // to drop below 0, when the bounds check clears Alive.
            if (Stopped == true)
            {
                Frame = 1;
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Timer > 1000)
                {

                    Alpha -= 0.01f;
                }
            }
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


                // Adds a dust particle 4 units below the arrow on every moving update, which
                // leaves a trail behind it.
                Game1.Particles.Add(new P_Dust(Position + new Vector3(0, -4, 0), new Vector3(0, 0, 0), new Vector3(1, 0, 1), Color.White, 1, 0));

                // hit player
                if (GetRectangle().Intersects(Game1.player.GetRectangle()) && Game1.player.Rolling == false)
                {

                   

                    // The knockback source is two velocity steps behind, and unlike the other
                    // shots it isn't aligned to the player's axis.
                    Vector3 fromPos = Position + (Velocity * -2);


                    Game1.player.DamageMe(fromPos, 1, 8, false);

                    // Alive is cleared directly instead of through Die, so the ding and giblets
                    // below play only when the player's DamageTimer is under 100.
                    Alive = false;

                    if(Game1.player.DamageTimer < 100)
                    {
                        Game1.playSoundCue("ding_5");
                        Game1.Particles.Add(new Giblet(Position, GetRandomVelocity(2, 5, 2, 6), 117, true, true));
                        Game1.Particles.Add(new Giblet(Position, GetRandomVelocity(2, 5, 2, 6), 118, true, true));
                    }



                }


                }
            // OOB

            if (Position.X > Game1.CurrentLevel.Width * 64 || Position.X < 0 || Position.Z > Game1.CurrentLevel.Height * 64 || Position.Z < 0 || Alpha < 0)
            {
                Alive = false;
            }
        }

        /// <summary>
        /// Frame 0 or 1 selects one of two adjacent 5-pixel-wide sprites, the second being the one
        /// shown once the arrow has stopped.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(593 + (Frame * 5), 289, 5, 13), Color.White * Alpha, Rotation, new Vector2(3, 6), 4, Se, Position.Z + Zdepth);
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z ), new Rectangle(593 + (Frame * 5), 289, 5, 13), Color.Black * 0.3f, Rotation, new Vector2(3, 6), 4, Se, 5 + Zdepth);

        }

        /// <summary>
        /// Plays the ding and adds two giblets with no DamageTimer condition, unlike the player-hit
        /// path in Update.
        /// </summary>
        public override void Die()
        {
            if (Alive == true)
            {
                Alive = false;
                Game1.playSoundCue("ding_5");
                Game1.Particles.Add(new Giblet(Position, GetRandomVelocity(2, 5, 2, 6), 117, true, true));
                Game1.Particles.Add(new Giblet(Position, GetRandomVelocity(2, 5, 2, 6), 118, true, true));
            }
        }

        public override void Stop()
        {
            Stopped = true;
        }
    }

    public class B_CyclopsRock : Projectile
    {
        /// <summary>
        /// Per-instance path, unlike B_Beaker's static list, so no copy is needed; Update consumes
        /// it from the front.
        /// </summary>
        public List<Vector3> ThrowPath = new List<Vector3>();
        public int ignoreCollision = 5;

        public B_CyclopsRock(Vector3 position, int frame = 0)
        {
            Position = position; Size = new Point(6, 6); Frame = frame;
            // Aims at the center of the player's 64-unit tile, because integer division drops the
            // remainder: player X 150 gives 150 / 64 = 2, then 2 × 64 + 32 = 160. The start is 32
            // units up in Z from the spawn.
            FindArc((int)position.X, (int)position.Z - 32, (int)Game1.player.Position.X / 64 * 64 + 32, (int)Game1.player.Position.Z / 64 * 64 + 32);

            if (ThrowPath.Count > 0)
            {
                Position = ThrowPath[0];
            }


        }

        /// <summary>
        /// Builds the same arc as B_Beaker.FindArc with the same point counts but lower peaks, 70
        /// to 140 instead of 80 to 170; a distance of 200 gives curve 80 and 44 points.
        /// </summary>
        internal void FindArc(int p1, int p2, int d1, int d2)
        {

            ThrowPath.Clear();

            int curve = 100;
            int halves = 20;

            // angle from direction
            float angle = VectorToAngle(new Vector2(d1 - p1, d2 - p2));
            Vector2 offset = AngleToVector(angle);


            float distance = Vector2.Distance(new Vector2(p1, p2), new Vector2(d1, d2));

            if (distance / 64 < 3)
            {
                curve = 70;
                halves = 40;
            }
            else if (distance / 64 < 4)
            {
                curve = 80;
                halves = 45;
            }
            else if (distance / 64 < 5)
            {
                curve = 90;
                halves = 50;
            }
            else if (distance / 64 < 7)
            {
                curve = 110;
                halves = 55;
            }
            else
            {
                curve = 140;
                halves = 65;
            }


            float delta = distance / halves;

            float last1Y = p1, last2Y = p2;


            for (int i = 1; i < halves; i++)
            {

                Vector2 tar = new Vector2(last1Y, last2Y) + (offset * delta);

                float curveDelta1 = ((-4 * curve) / (distance * distance));
                float curveDelta2 = (delta * (float)i - distance / 2);
                float curveDelta3 = (curveDelta2 * curveDelta2);
                float drawOffsetY = (curveDelta1 * curveDelta3) + curve;


                ThrowPath.Add(new Vector3(tar.X, drawOffsetY, tar.Y));

                last1Y = tar.X;
                last2Y = tar.Y;
            }


        }

        public override void Update(GameTime gameTime)
        {

            // One path point per update, and the rock dies on the update after the last point,
            // which lies one step short of the tile center.
            if (ThrowPath.Count > 0)
            {
                Position = ThrowPath[0];
                ThrowPath.RemoveAt(0);

            }
            else
            {
                Die();
            }

        

            

            // OOB

            if (Position.X > Game1.CurrentLevel.Width * 64 || Position.X < 0 || Position.Z > Game1.CurrentLevel.Height * 64 || Position.Z < 0 || Alpha < 0)
            {
                Alive = false;
            }

        }

        public override void Draw(SpriteBatch spriteBatch)
        {

            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(750, 336, 17, 17), Color.White * Alpha, 0, new Vector2(8, 14), 4, Se, Position.Z + 32 + Zdepth);
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(672, 360, 18, 8), Color.White * 0.3f, 0, new Vector2(9, 3), 4, Se, 4 + Zdepth);
          
        }

        /// <summary>
        /// Besides five randomly placed giblets and a smoke puff, the impact adds a TempPit
        /// centered on the rock's 64-unit tile and writes 27 into that tile's Grid_Collision cell,
        /// which is indexed by row from Z, then column from X.
        /// </summary>
        public override void Die()
        {
            if (Alive == true)
            {


                Alive = false;
                Game1.playSoundCue("blank117");

                for (int i = 0; i < 5; i++)
                {
                    Game1.Particles.Add(new Giblet(Position + new Vector3(Game1.RandomNumber.Next(-20, 20), Game1.RandomNumber.Next(0, 12), Game1.RandomNumber.Next(-12, 12)), GetRandomVelocity(4, 7, 5, 7), 240, true, true));
                }

                SmokePuff smoke = new SmokePuff(Position, 4, 4, false);
                // Frame is set after construction, so the puff starts from frame 2.
                smoke.Frame = 2;
                Game1.Particles.Add(smoke);

                Game1.CurrentLevel.LevelObjects.Add(new TempPit( new Vector3((int)Position.X / 64 * 64 + 32, 0, (int)Position.Z / 64 *64 + 32), 1));
                Game1.CurrentLevel.Grid_Collision[(int)Position.Z / 64, (int)Position.X / 64] = 27;
            }
        }

        public override void Stop()
        {
            Stopped = true;
        }

    }

    /// <summary>
    /// Falls under gravity, rests, then hops toward the player, dying on its fourth landing or on
    /// contact.
    /// </summary>
    public class B_DjinnFlame : Projectile
    {
        public int ignoreCollision = 5;

        /// <summary>
        /// Number of landings so far; once it passes 3, the flame dies.
        /// </summary>
        int landCounter = 0;

        /// <summary>
        /// Milliseconds left before the next hop; set to 1000 on landing and counted down while
        /// resting.
        /// </summary>
        int landTimer = 0;

        public B_DjinnFlame(Vector3 position, Vector3 velocity)
        {
            Size = new Point(6, 6); Position = position; Velocity = velocity;
        }

        public override void Update(GameTime gameTime)
        {
            if (ignoreCollision > 0)
                ignoreCollision--;


            // animate
            Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
            if (Timer > 80)
            {
                 Timer = 0;
                Frame += 1;
                if (Frame > 3)
                {
                    Frame = 0;

                }
            }








            // A stopped flame dies on its next update.
            if (Stopped == true)
            {
                Die();

            }
            else
            {

               
                Position.X += Velocity.X * Game1.TimeDelta;
                if(ignoreCollision < 1)
                    CollisionX();
                if (Stopped == false)
                {
                    Position.Z += Velocity.Z * Game1.TimeDelta;
                    if (ignoreCollision < 1)
                        CollisionZ();
                }

                // gravity
                if (Velocity.Y > -6) Velocity.Y -= 0.4f;

                Position.Y += Velocity.Y;
                // On the ground, all velocity is zeroed every update. A landing only counts when
                // no wait is pending (landTimer below 1), so resting through the 1000 ms wait
                // doesn't count again.
                if (Position.Y < 0)
                {
                    Position.Y = 0;
                    Velocity = Vector3.Zero;
                    if(landTimer < 1)
                    {
                        landCounter++;
                        landTimer = 1000;
                    }
                    // Checked on every grounded update, so the fourth landing ends the flame at
                    // once instead of waiting for another hop.
                    if(landCounter> 3)
                    {
                        Die();
                    }
                }
                

                VelocityToZero(0.05f);


                // stop and hop towards player
                if(landTimer > 0)
                {
                    // The countdown runs after the landing block, so the first decrement happens
                    // on the same update that sets the timer. At 0 or below, the flame jumps
                    // toward the player using GetVelocityToPlayer(5), with an upward speed of 8.
                    landTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if(landTimer <= 0)
                    {
                        Velocity = GetVelocityToPlayer(5);
                        Velocity.Y = 8;
                    }
                }

                // hit player
                if (GetRectangle().Intersects(Game1.player.GetRectangle()))
                {

                    Die();

                    // Same knockback source rule as B_Bomb: one step back, aligned to the player
                    // on the axis the flame isn't moving along; a resting flame has no Z velocity
                    // and takes the player's Z.
                    Vector3 fromPos = Position + (Velocity * -1);


                    if (Velocity.Z == 0)
                    {
                        fromPos.Z = Game1.player.Position.Z;
                    }
                    else { fromPos.X = Game1.player.Position.X; }


                    Game1.player.DamageMe(fromPos, 1, 8, false);
                }



            }
            // OOB

            if (Position.X > Game1.CurrentLevel.Width * 64 || Position.X < 0 || Position.Z > Game1.CurrentLevel.Height * 64 || Position.Z < 0 || Alpha < 0)
            {
                Alive = false;
            }

        }

        public override void Draw(SpriteBatch spriteBatch)
        {

            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(657 + (Frame * 6), 273, 6, 10), Color.White * Alpha, 0, new Vector2(3, 7), 4, Se, Position.Z + Zdepth);
            // The shadow uses a separate 32 by 30 sprite at scale 3 and a fixed depth of 4 +
            // Zdepth.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(683, 273, 32, 30), Color.White * 0.3f, 0, new Vector2(16, 15), 3, Se, 4 + Zdepth);
        }

        /// <summary>
        /// Draws the same sprite as the ground shadow, at half opacity, but raised with the flame
        /// and at scale 4.
        /// </summary>
        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(683, 273, 32, 30), Color.White * 0.5f, 0, new Vector2(16, 16), 4, Se, 0);

        }

        /// <summary>
        /// Adds a smoke puff once; unlike the beaker and the rock, it leaves nothing behind in the
        /// level.
        /// </summary>
        public override void Die()
        {
            if (Alive == true)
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
