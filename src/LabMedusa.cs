/*
 * Drives an enemy that patrols waypoints and turns the player to stone when they enter the zone it
 * faces. Update picks one of four branches in priority order: a stunned state marked by Frame 6, a
 * pause that only scans, the attack, and patrol. All branches share Frame, Timer and SecondTimer,
 * so each transition resets them. direction picks the scan rectangle and, with Row, Se,
 * coneRotation and coneOffset, how Draw shows the body and view cone. Ordinary hits are ignored;
 * only UnavoidableDamage while stunned kills it through Die.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class LabMedusa : Enemy
    {
        /// <summary>
        /// Pause in scaled ms. While positive the enemy stands and scans, and an armed attack does
        /// not animate until it ends, because this branch is checked first.
        /// </summary>
        private int waitTimer;

        /// <summary>
        /// Index into wayPointPosition of the point being walked to; stepped by
        /// nextWayPointVelocity, +1 or −1.
        /// </summary>
        public int nextWaypoint;

        public int nextWayPointVelocity = 1;
        
        /// <summary>
        /// True reverses the patrol at each end; false wraps from the last waypoint to the first.
        /// </summary>
        public bool PingPong = true;

        /// <summary>
        /// Count of wayPointPosition entries in use; 1 or less makes the enemy stand in place.
        /// </summary>
        public int TotalWayPoints = 1;

        /// <summary>
        /// Eight slots; the constructor fills every one with the spawn point.
        /// </summary>
        public Vector2[] wayPointPosition = new Vector2[]
        {
            Vector2.Zero,
            Vector2.Zero,
            Vector2.Zero,
            Vector2.Zero,
            Vector2.Zero,
            Vector2.Zero,
            Vector2.Zero,
            Vector2.Zero
        };

        /// <summary>
        /// Any value above −1, including the default 0, makes the enemy pause 2000–2499 ms on
        /// reaching that waypoint.
        /// </summary>
        public int[] wayPointAction = new int[8];

        /// <summary>
        /// Draw offset of the view cone from Position; set together with direction and
        /// coneRotation.
        /// </summary>
        private Vector2 coneOffset = Vector2.Zero;

        private float speed;

        /// <summary>
        /// Facing 1–4: the scan rectangle reaches toward −Z for 1, +X for 2, +Z for 3 and −X for 4.
        /// </summary>
        private int direction;

        /// <summary>
        /// True from spotting the player until the gaze loop ends.
        /// </summary>
        private bool attacking;

        private float coneRotation;

        /// <summary>
        /// Starts facing −X (direction 4, flipped row 1). With USE_TAOS the constructor returns
        /// after the atlas offset and skips the sprite load.
        /// </summary>
        public LabMedusa(Vector3 position)
        {
            wayPointPosition[0] = new Vector2(position.X, position.Z);
            wayPointPosition[1] = new Vector2(position.X, position.Z);
            wayPointPosition[2] = new Vector2(position.X, position.Z);
            wayPointPosition[3] = new Vector2(position.X, position.Z);
            wayPointPosition[4] = new Vector2(position.X, position.Z);
            wayPointPosition[5] = new Vector2(position.X, position.Z);
            wayPointPosition[6] = new Vector2(position.X, position.Z);
            wayPointPosition[7] = new Vector2(position.X, position.Z);
            Name = "LabMedusa";
            Position = position;
            StartPosition = position;
            Health = 3;
            Velocity.X = 2f;
            speed = 2f;
            GrappleOutcome = 2;
            Size = new Vector3(16f, 16f, 10f);
            FrameSize = new Point(36, 36);
            Center = new Vector2(18f, 24f);
            puffOffset = 28;
            DamageOffset = 0;
            Row = 1;
            Se = SpriteEffects.FlipHorizontally;
            direction = 4;
            coneRotation = -1.57079637f;
            coneOffset = new Vector2(-8f, -36f);
            if (Game1.USE_TAOS)
            {
                TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"];
                return;
            }
            Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + Name);
        }

        /// <summary>
        /// Speed is taken from Velocity.X, so whatever Velocity.X holds at Init sets the patrol
        /// speed. With several waypoints it snaps to waypoint 0 and heads for 1, after a random
        /// 0–1999 ms pause.
        /// </summary>
        public override void Init()
        {
            speed = Velocity.X;
            if (TotalWayPoints > 1)
            {
                int startWaypoint = 0;
                Position.X = wayPointPosition[startWaypoint].X;
                Position.Z = wayPointPosition[startWaypoint].Y;
                nextWaypoint = 1;
            }
            waitTimer = Game1.RandomNumber.Next(2000);
        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
            // Stunned: Frame 6 is reached only when the gaze is reflected. It holds 5000 ms, then
            // recovers with a flash, a sound and a 600 ms pause.
            if (Frame == 6)
            {
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Timer > 5000)
                {
                    Frame = 0;
                    Game1.makeLightOrb(Position, 4, 0.5f, 0f, 4f);
                    Game1.playSoundCue("blank146");
                    attacking = false;
                    waitTimer = 600;
                }
            }
            else if (waitTimer > 0 || DamageTimer > 1)
            {
                // Counts the pause down and scans a wide zone, 128 units either side of the facing
                // axis and 500 deep. A player inside who is not already stone arms the attack at
                // Frame 5; it is re-armed each update until the pause ends.
                waitTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Game1.player.stoneTimer < 1)
                {
                    Rectangle rect = new Rectangle((int)Position.X - 128, (int)Position.Z - 500, 256, 500);
                    if (direction == 2)
                    {
                        rect = new Rectangle((int)Position.X, (int)Position.Z - 128, 500, 256);
                    }
                    else if (direction == 3)
                    {
                        rect = new Rectangle((int)Position.X - 128, (int)Position.Z, 256, 500);
                    }
                    else if (direction == 4)
                    {
                        rect = new Rectangle((int)Position.X - 500, (int)Position.Z - 128, 500, 256);
                    }
                    if (rect.Contains((int)Game1.player.Position.X, (int)Game1.player.Position.Z))
                    {
                        attacking = true;
                        SecondTimer = 0;
                        Frame = 5;
                        Timer = 0;
                    }
                }
            }
            else if (attacking)
            {
                // Every 70 ms the frame advances; stepping past 5 returns it to 4 and counts a
                // loop. From Frame 5 the second loop arrives after 3 steps (about 210 ms) and the
                // gaze resolves; 2 more steps end the attack.
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Timer > 70)
                {
                    Timer = 0;
                    Frame++;
                    if (Frame > 5)
                    {
                        Frame = 4;
                        SecondTimer++;
                        if (SecondTimer == 2)
                        {
                            // A level-3 shield animation facing within 0.1 reflects the gaze,
                            // stunning the enemy with Frame 6; otherwise the player is turned to
                            // stone.
                            if (Game1.player.CurrentAnimation.ToString().Contains("Shield_") && Game1.player.IsFacing(Position, 0.1f) && Game1.player.ShieldLevel == 3)
                            {
                                Game1.makeLightOrb(Position, 4, 0.5f, 0f, 4f);
                                Game1.playSoundCue("blank186");
                                Game1.makeRadialLight(Position, Color.White, 8, 1f, 0f, 0.1f);
                                Frame = 6;
                                Timer = 0;
                            }
                            else
                            {
                                Game1.player.StoneMe();
                            }
                        }
                        else if (SecondTimer > 2)
                        {
                            SecondTimer = 0;
                            Frame = 0;
                            attacking = false;
                        }
                    }
                }
            }
            else
            {
                // Patrol walking frames 0–4 cycle every 80 ms.
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Timer > 80)
                {
                    Timer = 0;
                    Frame++;
                    if (Frame > 4)
                    {
                        Frame = 0;
                    }
                }
                if (TotalWayPoints > 1)
                {
                    // The angle to the waypoint is normalized to 0..2π, shifted by π/4 and divided
                    // by π/2, giving a quadrant centered on each axis; 4 joins 0 in the last
                    // branch. Example: rot π/2 gives (1.571 + 0.785) / 1.571 = 1.5, so 1 and
                    // direction 2.
                    float rot = VectorToAngle(new Vector2(wayPointPosition[nextWaypoint].X - Position.X, wayPointPosition[nextWaypoint].Y - Position.Z));
                    Vector2 spd = AngleToVector(rot) * speed;
                    if (rot < 0f)
                    {
                        rot += 6.28318548f;
                    }
                    rot += 0.7853982f;
                    int dir = (int)(rot / 1.57079637f);
                    Se = SpriteEffects.None;
                    if (dir == 1)
                    {
                        Row = 1;
                        direction = 2;
                        coneRotation = 1.57079637f;
                        coneOffset = new Vector2(8f, -36f);
                    }
                    else if (dir == 2)
                    {
                        Row = 2;
                        direction = 3;
                        coneRotation = 3.14159274f;
                        coneOffset = new Vector2(0f, -36f);
                    }
                    else if (dir == 3)
                    {
                        Row = 1;
                        Se = SpriteEffects.FlipHorizontally;
                        direction = 4;
                        coneRotation = -1.57079637f;
                        coneOffset = new Vector2(-8f, -36f);
                    }
                    else
                    {
                        Row = 0;
                        direction = 1;
                        coneRotation = 0f;
                        coneOffset = new Vector2(0f, -36f);
                    }
                    // Moves speed units per update until within 4 units of the waypoint, then
                    // counts as arrived.
                    if (Vector2.Distance(wayPointPosition[nextWaypoint], PositionV2()) > 4f)
                    {
                        Position.X += spd.X;
                        Position.Z += spd.Y;
                    }
                    else
                    {
                        if (wayPointAction[nextWaypoint] > -1)
                        {
                            Frame = 0;
                            waitTimer = Game1.RandomNumber.Next(2000, 2500);
                        }
                        // PingPong example with 3 waypoints: 0, 1, 2, then 3 becomes 1 reversing,
                        // then 0, then −1 becomes 1 reversing again. Without PingPong, 3 wraps to
                        // 0.
                        nextWaypoint += nextWayPointVelocity;
                        if (PingPong)
                        {
                            if (nextWaypoint > TotalWayPoints - 1)
                            {
                                nextWaypoint -= 2;
                                nextWayPointVelocity *= -1;
                            }
                            else if (nextWaypoint < 0)
                            {
                                nextWaypoint = 1;
                                nextWayPointVelocity *= -1;
                            }
                        }
                        else if (nextWaypoint > TotalWayPoints - 1)
                        {
                            nextWaypoint = 0;
                        }
                    }
                }
                else
                {
                    // With one waypoint the enemy holds frame 0 of row 0.
                    Frame = 0;
                    Row = 0;
                }
                // The patrol scan is narrower: 100 either side and 400 deep. Sideways zones run
                // from 120 toward −Z to 80 toward +Z.
                if (Game1.player.stoneTimer < 1)
                {
                    Rectangle rect2 = new Rectangle((int)Position.X - 100, (int)Position.Z - 400, 200, 400);
                    if (direction == 3)
                    {
                        rect2 = new Rectangle((int)Position.X - 100, (int)Position.Z, 200, 400);
                    }
                    else if (direction == 2)
                    {
                        rect2 = new Rectangle((int)Position.X, (int)Position.Z - 120, 400, 200);
                    }
                    else if (direction == 4)
                    {
                        rect2 = new Rectangle((int)Position.X - 400, (int)Position.Z - 120, 400, 200);
                    }
                    if (rect2.Contains((int)Game1.player.Position.X, (int)Game1.player.Position.Z))
                    {
                        attacking = true;
                        SecondTimer = 0;
                        Frame = 5;
                        Timer = 0;
                    }
                }
            }
            // Cleared every update so knockback never moves the enemy.
            DamageVelocity = Vector3.Zero;
            BaseUpdate(gameTime.ElapsedGameTime.Milliseconds, -1);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y + Row * FrameSize.Y, FrameSize.X, FrameSize.Y), Color.White, 0f, Center, Scale, Se, Position.Z + Zdepth);
            // The cone is the 48x96 image at x 288 with its origin at the bottom center, so it
            // extends from coneOffset along coneRotation at 30% opacity. It is hidden while
            // stunned, drawn behind the body for Row 0 and in front otherwise.
            if (Frame != 6)
            {
                if (Row == 0)
                {
                    spriteBatch.Draw(Sprite, new Vector2((int)Position.X + (int)coneOffset.X, (int)Position.Z - (int)Position.Y + (int)coneOffset.Y), new Rectangle(TextureOffset.X + 288, TextureOffset.Y, 48, 96), Color.White * 0.3f, coneRotation, new Vector2(24f, 96f), Scale, Se, Position.Z - 1f + Zdepth);
                }
                else
                {
                    spriteBatch.Draw(Sprite, new Vector2((int)Position.X + (int)coneOffset.X, (int)Position.Z - (int)Position.Y + (int)coneOffset.Y), new Rectangle(TextureOffset.X + 288, TextureOffset.Y, 48, 96), Color.White * 0.3f, coneRotation, new Vector2(24f, 96f), Scale, Se, Position.Z + 1f + Zdepth);
                }
            }
            // Translucent fixed column 7 of the current row, at ground Z ignoring height, at
            // constant depth 5.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + 7 * FrameSize.X, TextureOffset.Y + Row * FrameSize.Y, FrameSize.X, FrameSize.Y), Color.White * 0.3f, 0f, Center, Scale, Se, 5f + Zdepth);
            // In editor debugging, each active waypoint gets a box and a 1-based label.
            if (Game1.enemyEditor.debugging)
            {
                for (int i = 0; i < TotalWayPoints; i++)
                {
                    spriteBatch.Draw(Game1.square, new Vector2((int)wayPointPosition[i].X, (int)wayPointPosition[i].Y), new Rectangle(0, 0, 72, 32), Color.White * 0.3f, 0f, new Vector2(32f, 16f), 1f, SpriteEffects.None, 10f);
                    spriteBatch.DrawString(Game1.font0b, "Wp " + (i + 1), new Vector2((int)wayPointPosition[i].X, (int)wayPointPosition[i].Y) + new Vector2(-8f, -6f), Color.Black, 0f, Vector2.Zero, 1f, SpriteEffects.None, 12.1f);
                }
            }
        }

        /// <summary>
        /// The Alive guard runs the death effects once: a poof sound, a smoke puff raised by
        /// puffOffset, and six giblets with random sprite indices 244–252 and random scales.
        /// </summary>
        public override void Die()
        {
            if (Alive)
            {
                Alive = false;
                Game1.playSoundCue("poof");
                Particle particle = new SmokePuff(new Vector3((int)Position.X, (int)Position.Y + puffOffset, (int)Position.Z), puffScale, puffScale, false);
                Game1.Particles.Add(particle);
                for (int i = 0; i < 6; i++)
                {
                    Giblet giblet = new Giblet(Position, GetRandomVelocity(4, 10, 4, 8), Game1.RandomNumber.Next(244, 253), true, true, 1f);
                    giblet.Alpha = 2.5f;
                    giblet.scaleThis(Game1.RandomNumber.Next(4, 7), 0.3f, false, 1, 0f);
                    Game1.Particles.Add(giblet);
                }
            }
        }

        /// <summary>
        /// Empty, so ordinary hits have no effect.
        /// </summary>
        public override void DamageMe(Vector3 otherPosition, int damage, float force)
        {
        }

        /// <summary>
        /// Only while stunned (Frame 6) does unavoidable damage kill it; otherwise it is ignored.
        /// </summary>
        public override void UnavoidableDamage(Vector3 otherPosition, int damage, float force)
        {
            if (Frame == 6)
            {
                Die();
            }
        }
    }
}
