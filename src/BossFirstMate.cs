/*
 * Drives a boss enemy through a per-update state machine keyed on its animation. Its states cover
 * idling, throwing barrels, banana peels or bombs at the player, a taunt, and hopping between four
 * fixed arena corners, with gravity and landing applied after the state step. Damage is accepted
 * only while the boss is near the ground, and it raises a forced-jump flag that the idle and throw
 * states read at their next decision. Die starts a timed explosion sequence that replaces the AI
 * in Update and finally spawns a chest. Draw picks sprite cells from Frame, Row and ThrowRow,
 * shifted down by DamageHeight, and the boss stays in its opening pose until StartFight is called.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BlossomTales2
{
    public class BossFirstMate : Enemy
    {
        /// <summary>
        /// The states of the behaviour machine in Update; Throw is the only one Draw renders with
        /// its own column and row math.
        /// </summary>
        enum Animations
        {
            Idle,
            PermIdle,
            Jump,
            Throw,
            Oohooh
        }

        /// <summary>
        /// ExplodingTimer stays 0 while the boss fights; Die sets it to 1, and Update then
        /// increments it once per call, running the death sequence instead of the AI.
        /// </summary>
        int ExplodingTimer,
            attack = -1;
        /// <summary>
        /// Starts in PermIdle, which has no transition of its own, so the boss stands still until
        /// StartFight switches it to Throw.
        /// </summary>
        Animations animation = Animations.PermIdle;
        /// <summary>
        /// Picks the projectile at release: 1 is a rolling barrel, 2 a banana peel and 3 a bomb;
        /// Draw also adds it to Row to choose the wind-up sprite row.
        /// </summary>
        int ThrowRow;
        bool justJumped = false;
        /// <summary>
        /// Jump target: the jump code compares its X with Position.X and its Y with Position.Z, so
        /// it is a point on the ground plane.
        /// </summary>
        Vector2 desiredPosition;
        Vector3 desVel = Vector3.Zero;
        /// <summary>
        /// Set by DamageMe and UnavoidableDamage; it makes the next idle decision a jump and stops
        /// a throw chain, and it is cleared when a jump is chosen or finishes.
        /// </summary>
        bool forceJump = false;

        /// <summary>
        /// Alternates throws chosen from idle: true means the last one was a bomb, so the next is a
        /// barrel or peel and the one after is a bomb again.
        /// </summary>
        bool justThrewBomb = true;
        /// <summary>
        /// Counts consecutive idle decisions that chose a throw; once it is above 2, the next
        /// decision is a jump.
        /// </summary>
        int notJumpedCounter;
        /// <summary>
        /// Scaled milliseconds since construction or StartFight; it gates the low-health refill
        /// near the end of Update.
        /// </summary>
        int fightTimer = 0;

        public BossFirstMate(Vector3 position)
        {
            // DamageOffset is six frame rows (6 * 32 = 192 pixels), the distance from each normal
            // sprite cell to its damaged version in the sheet.
            Health = 40;
            Name = "BossFirstMate";
            Position = position;
            StartPosition = position;
            Size = new Vector3(16, 20, 8);
            FrameSize = new Point(40, 32);
            Center = new Vector2(20, 26);
            DamageOffset = 6 * FrameSize.Y;

            // The sprite comes either from a shared sheet at a looked-up offset or from its own
            // texture; Draw adds TextureOffset to every source rectangle.
            if (Game1.USE_TAOS)
            {
                TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"];
            }
            else
            {
                Sprite = Game1.content.Load<Texture2D>("Sprites/Bosses/" + Name);
            }
        }

        internal void StartFight()
        {
            // Enters the throw state directly with ThrowRow 3, so the opening attack is a bomb;
            // fightTimer restarts so the health-refill window counts from here.
            animation = Animations.Throw;
            Frame = 0;
            Timer = 0;
            SecondTimer = 0;
            Row = 2;
            ThrowRow = 3;
            fightTimer = 0;

        }


        public override bool CanAttack()
        {
            // True only near the ground (Y below 32), the same height gate that DamageMe and
            // UnavoidableDamage use.
            if (Position.Y < 32)
            {
                return true;
            }
            return false;
        }


        public override void Update(GameTime gameTime)
        {
            // tweener is advanced in seconds, the state timers below use raw milliseconds, and
            // fightTimer uses milliseconds scaled by Game1.TimeDelta.
            tweener.Update(
    (float)gameTime.ElapsedGameTime.TotalSeconds);
            fightTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
            // Death sequence: after Die, the AI and physics are skipped, and ExplodingTimer counts
            // calls, not time.
            if (ExplodingTimer > 0)
            {
                ExplodingTimer++;
                // On the third call, every current projectile dies and every banana peel on the
                // level is hit with a sword-type weapon collision.
                if (ExplodingTimer == 3)
                {
                    for (int i = 0; i < Game1.Projectiles.Count; i++)
                    {
                        Game1.Projectiles[i].Die();
                    }

                    for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                    {
                        if (Game1.CurrentLevel.LevelObjects[i] is LO_BananaPeel)
                        {
                            Game1.CurrentLevel.LevelObjects[i].WeaponCollision(1, WeaponTypes.Sword);
                        }
                    }

                }
                // Every tenth call adds a camera shake, a sound and a white explosion at a random
                // offset around the boss, with X from -52 to 51 and height from -16 to 71.
                if (ExplodingTimer % 10 == 0)
                {
                    Game1.Camera.Shake(8f, 0.95f);
                    Game1.Particles.Add(new WhiteCircleExplosion(Position + new Vector3(Game1.RandomNumber.Next(-52, 52), Game1.RandomNumber.Next(-16, 72), 0f)));
                    Game1.playSoundCue("poof");
                }

                // Past 100 calls the boss is marked dead, and a chest with ID 10 and opendoors set
                // is placed at X = Width * 32, Y 700, Z 256.
                if (ExplodingTimer > 100)
                {
                    Game1.playSoundCue("blank094");
                    Alive = false;
                    Game1.Camera.Shake(12f, 0.95f);
                    Game1.Particles.Add(new SmokePuff(Position, 4f, 4f));
                    Game1.makeLightOrb(Position, 30, 1f, 0f, 4f);
                    Game1.makeParticleExplosion(Position, Color.White, 100, 50, 0.5f);
                    Chest myNewChest = new Chest(new Vector3(Game1.CurrentLevel.Width * 32, 700, 256));
                    myNewChest.IDNumber = 10;
                    myNewChest.opendoors = true;
                    Game1.CurrentLevel.LevelObjects.Add(myNewChest);
                }
                // During the sequence, DamageTimer counts down from 620 ms, and DamageHeight
                // switches to the damaged rows only inside four windows: at 500 they are shown, at
                // 300 they are not. When the timer runs out it restarts at 620, so the blinking
                // repeats.
                DamageHeight = 0;
                if (DamageTimer > 0)
                {
                    DamageTimer -= gameTime.ElapsedGameTime.Milliseconds;
                    if ((DamageTimer >0 && DamageTimer < 80) || (DamageTimer > 160 && DamageTimer < 240) || (DamageTimer > 320 && DamageTimer < 400) || (DamageTimer > 480 && DamageTimer < 561))
                    {
                        DamageHeight = DamageOffset;
                    }
            }
                else
            {
                DamageTimer = 620;
            }
        }

            else
            {
                // PermIdle has no exit, proximity check or attack; only StartFight leaves it.
                if (animation == Animations.PermIdle)
                {
                    Timer += gameTime.ElapsedGameTime.Milliseconds;
                    if (Timer > 100)
                    {
                        Timer = 0;
                        Frame++;
                        if (Frame == 0)
                            Frame = 5;
                        else
                            Frame = 0;
                    }

                }
                else if (animation == Animations.Idle)
                {
                    // Idle ticks every 300 ms, and SecondTimer counts those ticks. The decision
                    // runs when SecondTimer passes 2: on the third tick when starting from 0, or
                    // on the first tick when a throw or jump left it at 2.
                    Timer += gameTime.ElapsedGameTime.Milliseconds;
                    if (Timer > 300)
                    {
                        Timer = 0;
                        Frame++;
                        if (Frame == 0)
                            Frame = 5;
                        else
                            Frame = 0;
                        SecondTimer++;
                        if (SecondTimer > 2)
                        {
                            Frame = 0;
                            SecondTimer = 0;
                            // Decision point: the boss turns to face the player, then either jumps
                            // (when forced, or after three throw decisions in a row) or starts a
                            // throw.
                            attack++;

                            if (Game1.player.Position.X < Position.X)
                                Se = SpriteEffects.FlipHorizontally;
                            else if (Game1.player.Position.X > Position.X)
                                Se = SpriteEffects.None;

                            if (forceJump || notJumpedCounter > 2)
                            {
                                notJumpedCounter = 0;
                                justJumped = true;
                                animation = Animations.Jump;
                                Frame = 0;
                                Row = 1;
                                desiredPosition = PositionV2();
                                // ang, ah and ai classify the boss X, player Z and player X
                                // against the Width * 32 and Height * 32 thresholds (1 at or
                                // below, 2 above). The boss always jumps to the other column: X
                                // 736 from side 1, X 224 from side 2. With the player on the
                                // boss's side, the Z row is a coin flip (Next(10) > 4 holds for 5
                                // of 10 values); otherwise it is 416 when the player is at or
                                // below the Z threshold and 224 when above.
                                int ang = 1;
                                if (Position.X > Game1.CurrentLevel.Width * 32)
                                {
                                    ang = 2;
                                }

                                int ah = 1;
                                if (Game1.player.Position.Z > Game1.CurrentLevel.Height * 32)
                                {
                                    ah = 2;
                                }

                                int ai = 1;
                                if (Game1.player.Position.X > Game1.CurrentLevel.Width * 32)
                                {
                                    ai = 2;
                                }

                                if (ang == 1)
                                {
                                    if (ai == 1)
                                    {
                                        if (Game1.RandomNumber.Next(10) > 4)
                                        {
                                            desiredPosition = new Vector2(32 * 23, 32 * 13);
                                        }
                                        else
                                        {
                                            desiredPosition = new Vector2(32 * 23, 32 * 7);
                                        }
                                    }
                                    else
                                    {
                                        if (ah == 1)
                                        {
                                            desiredPosition = new Vector2(32 * 23, 32 * 13);
                                        }
                                        else
                                        {
                                            desiredPosition = new Vector2(32 * 23, 32 * 7);
                                        }
                                    }
                                }
                                else
                                {
                                    if (ai == 2)
                                    {
                                        if (Game1.RandomNumber.Next(10) > 4)
                                        {
                                            desiredPosition = new Vector2(32 * 7, 32 * 13);
                                        }
                                        else
                                        {
                                            desiredPosition = new Vector2(32 * 7, 32 * 7);
                                        }
                                    }
                                    else
                                    {
                                        if (ah == 1)
                                        {
                                            desiredPosition = new Vector2(32 * 7, 32 * 13);
                                        }
                                        else
                                        {
                                            desiredPosition = new Vector2(32 * 7, 32 * 7);
                                        }
                                    }
                                }
                                // Cleared once the jump is chosen; the Jump state clears it again
                                // when it finishes.
                                forceJump = false;
                            }
                            else
                            {
                                // A throw chosen here counts toward the forced jump and resets the
                                // throw counters, so SecondTimer 0 allows two chained repeats. It
                                // also alternates a bomb with a random barrel or peel; Next(1, 3)
                                // yields 1 or 2.
                                notJumpedCounter++;
                                justJumped = false;
                                animation = Animations.Throw;
                                Frame = 0;
                                Timer = 0;
                                SecondTimer = 0;
                                Row = 2;
                                if (justThrewBomb == true)
                                {
                                    justThrewBomb = false;
                                    ThrowRow = Game1.RandomNumber.Next(1, 3);
                                }
                                else
                                {
                                    justThrewBomb = true;
                                    ThrowRow = 3;
                                }
                            }
                        }
                    }
                    // Runs after the decision above, so a player closer than 160 overrides
                    // whatever was chosen this call with a jump to a random corner. The removed
                    // index is the corner of the boss's own quadrant by the thresholds: X and Z
                    // both under them removes index 0 (224, 224). Each remaining corner then has a
                    // one-in-three chance, and Timer is not reset.
                    if (GetDistanceToPlayer() < 160)
                    {
                        animation = Animations.Jump;
                        Frame = 0;
                        Row = 1;
                        List<Vector2> corners = new List<Vector2>();
                        corners.Add(new Vector2(32 * 7, 32 * 7));
                        corners.Add(new Vector2(32 * 23, 32 * 7));
                        corners.Add(new Vector2(32 * 7, 32 * 13));
                        corners.Add(new Vector2(32 * 23, 32 * 13));

                        // The indices removed here depend on the order in which the corners were
                        // added above; reordering that list changes which corner is excluded.
                        if (Position.X < Game1.CurrentLevel.Width * 32)
                        {
                            if (Position.Z < Game1.CurrentLevel.Height * 32)
                            {
                                corners.RemoveAt(0);
                            }
                            else
                            {
                                corners.RemoveAt(2);
                            }

                        }
                        else if (Position.Z < Game1.CurrentLevel.Height * 32)
                        {
                            corners.RemoveAt(1);
                        }
                        else
                        {
                            corners.RemoveAt(3);
                        }
                        desiredPosition = corners[Game1.RandomNumber.Next(corners.Count)];
                    }
                }
                else if (animation == Animations.Oohooh)
                {
                    // Taunt: the sound sequence plays only on the first 100 ms tick, while Frame
                    // is still 0. Frames then loop between 2 and 3, each wrap adding to
                    // SecondTimer, and the third wrap returns to Idle, giving eight ticks in all
                    // (frames 1, 2, 3, 2, 3, 2, 3, then Idle).
                    Timer += gameTime.ElapsedGameTime.Milliseconds;
                    if (Timer > 100)
                    {
                        Timer = 0;
                        if (Frame == 0)
                        {
                            Game1.SControl.playSounds(new List<string> { "hop_5", "hop_5", "hop_6" }, new List<int> { 0, 200, 200 });
                        }
                        Frame++;
                        if (Frame > 3)
                        {
                            Frame = 2;
                            SecondTimer++;
                        }
                        if (SecondTimer > 2)
                        {
                            animation = Animations.Idle;
                            Frame = 0;
                            Row = 0;
                            SecondTimer = 0;
                        }
                    }
                    // Same proximity escape as in Idle, with the same corner selection.
                    if (GetDistanceToPlayer() < 160)
                    {
                        animation = Animations.Jump;
                        Frame = 0;
                        Row = 1;
                        List<Vector2> corners = new List<Vector2>();
                        corners.Add(new Vector2(32 * 7, 32 * 7));
                        corners.Add(new Vector2(32 * 23, 32 * 7));
                        corners.Add(new Vector2(32 * 7, 32 * 13));
                        corners.Add(new Vector2(32 * 23, 32 * 13));

                        if (Position.X < Game1.CurrentLevel.Width * 32)
                        {
                            if (Position.Z < Game1.CurrentLevel.Height * 32)
                            {
                                corners.RemoveAt(0);
                            }
                            else
                            {
                                corners.RemoveAt(2);
                            }

                        }
                        else if (Position.Z < Game1.CurrentLevel.Height * 32)
                        {
                            corners.RemoveAt(1);
                        }
                        else
                        {
                            corners.RemoveAt(3);
                        }
                        desiredPosition = corners[Game1.RandomNumber.Next(corners.Count)];
                    }
                }

                else if (animation == Animations.Throw)
                {
                    // Throw frames advance every 50 ms; leaving Timer at -50 at frames 7 and 8
                    // makes those two frames last about 100 ms each.
                    Timer += gameTime.ElapsedGameTime.Milliseconds;
                    if (Timer > 50)
                    {
                        Timer = 0;
                        Frame++;
                        if (Frame == 7)
                        {
                            Timer -= 50;
                        }
                        if (Frame == 8)
                        {
                            Timer -= 50;
                        }
                        if (Frame == 9)
                        {
                            // The projectile leaves at frame 9. Power shrinks with distance: 8
                            // beyond 400, 6 under 400, 5 under 300 and 4 under 200, so a player
                            // 250 away gets 5, plus a random amount from Game1.RandomFloat.
                            float dist = GetDistanceToPlayer();
                            float power = 8;
                            if (dist < 400f)
                            {
                                power = 6f;
                            }
                            if (dist < 300f)
                            {
                                power = 5f;
                            }
                            if (dist < 200f)
                            {
                                power = 4f;
                            }
                            power += Game1.RandomFloat(10, 100, 100f);
                            Game1.playSoundCue("throw");
                            Console.WriteLine(dist + " : " + power );

                            // The barrel is aimed at the player with a fixed power of 5. The peel
                            // and bomb use power both toward the player and as upward Y velocity,
                            // and they start 32 units above the boss.
                            if (ThrowRow == 1)
                            {
                                Vector3 velocity = GetVelocityToPlayer(5);
                                Game1.CurrentLevel.LevelObjects.Add(new RollingBarrell(Position, velocity));
                            }
                            else if (ThrowRow == 2)
                            {
                                Vector3 velocity = GetVelocityToPlayer(power);
                                velocity.Y = (power);
                                B_BananaPeel temp = new B_BananaPeel(Position + new Vector3(0, 32, 0), velocity);
                                Game1.Projectiles.Add(temp);
                            }
                            else if (ThrowRow == 3)
                            {
                                Vector3 velocity = GetVelocityToPlayer(power);
                                velocity.Y = (power);
                                Bomb tempBomb = new Bomb(Position + new Vector3(0, 32, 0), velocity);
                                tempBomb.enemyBomb = true;
                                tempBomb.BlowTimer = -5;
                                Game1.CurrentLevel.LevelObjects.Add(tempBomb);
                            }
                        }
                        // After frame 11 the throw ends. A coin flip chains another barrel or peel
                        // (never a bomb) while SecondTimer, which counts chained throws, is under
                        // 2, so one idle decision yields at most three throws. A pending forced
                        // jump goes to Idle with SecondTimer 2, so the next 300 ms idle tick
                        // jumps; otherwise the taunt follows.
                        if (Frame > 11)
                        {
                            if (Game1.RandomNumber.Next(10) > 4 && SecondTimer < 2 && !forceJump)
                            {
                                animation = Animations.Throw;
                                Frame = 0;
                                Timer = 0;
                                SecondTimer++;
                                Row = 2;
                                ThrowRow = Game1.RandomNumber.Next(1, 3);
                            }
                            else if (forceJump)
                            {
                                animation = Animations.Idle;
                                Frame = 0;
                                Timer = 0;
                                Row = 0;
                                SecondTimer = 2;
                            }
                            else
                            {
                                animation = Animations.Oohooh;
                                Frame = 0;
                                Row = 0;
                                SecondTimer = 0;
                            }
                        }
                    }
                }
                else if (animation == Animations.Jump)
                {
                    // Per-call drag on the jump velocity; outside Jump, VelocityToZero below is
                    // used instead.
                    Velocity *= 0.975f;
                    Timer += gameTime.ElapsedGameTime.Milliseconds;
                    if (Timer > 100)
                    {
                        Timer = 0;
                        Frame++;
                        // Launch on frame 1: hop height grows with the distance to the target (4
                        // under 130, 8 under 230, 10 under 310, else 12). Horizontal speed is
                        // AngleToVector of the X/Z direction times height, and vertical speed is
                        // height - 2; a target 200 away gives height 8 and upward speed 6.
                        if (Frame == 1)
                        {
                            Game1.playSoundCue("hop");
                            float distance = Vector2.Distance(this.PositionV2(), desiredPosition);
                            float height = 12;
                            if (distance < 310)
                            {
                                height = 10;
                            }
                            if (distance < 230)
                            {
                                height = 8;
                            }
                            if (distance < 130)
                            {
                                height = 4;
                            }
                            float Angle = VectorToAngle(new Vector2(desiredPosition.X - Position.X, desiredPosition.Y - (Position.Z)));
                            Vector2 xyPower = AngleToVector(Angle) * height;
                            // Standing exactly on the target gives no horizontal motion, only a
                            // vertical hop.
                            if (desiredPosition == PositionV2())
                            {
                                xyPower = Vector2.Zero;
                            }
                            Velocity = new Vector3(xyPower.X, height - 2, xyPower.Y);
                        }
                        // Frame 2 is held while airborne; the ground clamp below moves it to 3 on
                        // touchdown.
                        if (Frame > 2 && Position.Y > 0)
                        {
                            Frame = 2;
                        }
                        float distanceFromDestination = Vector2.Distance(PositionV2(), desiredPosition);
                        // On frame 4, a landing more than 80 from the target restarts at frame 0,
                        // so the next tick relaunches toward it and long distances become chains
                        // of hops.
                        if (Frame == 4 && distanceFromDestination > 80)
                        {
                            Frame = 0;
                        }
                        // Past frame 5 the hop sequence is done: Idle with SecondTimer 2 makes the
                        // next idle tick decide at once, and the forced-jump flag and throw
                        // counter are reset.
                        if (Frame > 5)
                        {
                            justJumped = true;
                            animation = Animations.Idle;
                            Frame = 0;
                            Timer = 0;
                            Row = 0;
                            SecondTimer = 2;
                            forceJump = false;
                            notJumpedCounter = 0;
                            if (Game1.player.Position.X < Position.X)
                                Se = SpriteEffects.FlipHorizontally;
                            else
                                Se = SpriteEffects.None;
                        }
                    }
                    // While jumping, facing follows the sign of the horizontal velocity; a zero X
                    // velocity leaves it unchanged.
                    if (animation == Animations.Jump)
                    {
                        if (Velocity.X < 0)
                            Se = SpriteEffects.FlipHorizontally;
                        else if (Velocity.X > 0)
                            Se = SpriteEffects.None;
                    }
                }

                // Jump keeps only its own drag above, so its launch velocity is not damped here.
                if (animation != Animations.Jump)
                {
                    VelocityToZero(0.1f);
                }
                // DamageVelocity is zeroed every call before movement, so hits add no push;
                // DamageMe also restores Velocity after its base call.
                DamageVelocity = Vector3.Zero;
                PositionPlusVelocities(0.4f);
                // Gravity of 0.3 per call, not scaled by elapsed time, applied until falling speed
                // reaches about 8; height is added separately from PositionPlusVelocities.
                if (Velocity.Y > -8)
                    Velocity.Y -= 0.3f;
                Position.Y += Velocity.Y;
                // Ground clamp at Y 0. Touching down on frame 2 of a jump advances to frame 3,
                // plays the landing sound and dust, and preloads Timer to 20 so that frame lasts
                // about 80 ms.
                if (Position.Y < 0)
                {
                    Position.Y = 0;
                    if (animation == Animations.Jump && Frame == 2)
                    {
                        Frame = 3;
                        Timer = 20;
                        Game1.playSoundCue("land");
                        Game1.makeLandDust(Position, 1);
                    }
                }

                // During the first 20000 scaled ms of fightTimer, health below 5 is reset to 10 to
                // 14 (Next(5) adds 0 to 4), so it is pushed back up whenever it falls under 5 in
                // that window.
                if (Health < 5 && fightTimer < 20000)
                {
                    Health = 10 + Game1.RandomNumber.Next(5);
                }
                BaseUpdate(gameTime.ElapsedGameTime.Milliseconds);
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Throw cells: frames 0–2 use columns 0–2 of Row, and frames 3–8 use columns 0–5 of
            // row Row + ThrowRow, a wind-up specific to the projectile. Frames 9–11 use columns
            // 3–5 of Row again, so frame 10 draws column 4.
            if (animation == Animations.Throw)
            {
                if (Frame < 3)
                {
                    // Height lifts the sprite: screen Y is Z minus Y, and layer depth follows Z.
                    spriteBatch.Draw(Sprite, new Vector2((int)Position.X, ((int)Position.Z - (int)Position.Y)), new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y + DamageHeight + Row * FrameSize.Y, FrameSize.X, FrameSize.Y), Color.White, 0, Center, Scale, Se, Position.Z + Zdepth);
                }
                else if (Frame > 8)
                {
                    spriteBatch.Draw(Sprite, new Vector2((int)Position.X, ((int)Position.Z - (int)Position.Y)), new Rectangle(TextureOffset.X + (Frame - 6) * FrameSize.X, TextureOffset.Y + DamageHeight + Row * FrameSize.Y, FrameSize.X, FrameSize.Y), Color.White, 0, Center, Scale, Se, Position.Z + Zdepth);
                }
                else
                {
                    spriteBatch.Draw(Sprite, new Vector2((int)Position.X, ((int)Position.Z - (int)Position.Y)), new Rectangle(TextureOffset.X + (Frame - 3) * FrameSize.X, TextureOffset.Y + DamageHeight + (Row + ThrowRow) * FrameSize.Y, FrameSize.X, FrameSize.Y), Color.White, 0, Center, Scale, Se, Position.Z + Zdepth);
                }
            }
            else
            {
                // Every other state draws column Frame of Row directly, offset by DamageHeight.
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X, ((int)Position.Z - (int)Position.Y)), new Rectangle(TextureOffset.X+ Frame * FrameSize.X, TextureOffset.Y + DamageHeight + Row * FrameSize.Y, FrameSize.X, FrameSize.Y), Color.White, 0, Center, Scale, Se, Position.Z + Zdepth);
            }

            //draw shadow
            spriteBatch.Draw(this.Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + 4 * FrameSize.X, TextureOffset.Y + 0, FrameSize.X, FrameSize.Y), Color.White * 0.3f, 0, Center, Scale, Se, 5 + Zdepth);
        }

        public override void Die()
        {
            // Stops the music and clears the projectiles; ExplodingTimer is started only when it
            // is still 0, so repeated Die calls do not restart the sequence.
            Game1.SwitchBGMusic("stop");
            for (int i = 0; i < Game1.Projectiles.Count; i++)
            {
                Game1.Projectiles[i].Die();
            }
            if (ExplodingTimer == 0)
                ExplodingTimer = 1;
        }

        public override void PlayerCollision(string xz, int damage = 1)
        {
            // Contact hurts the player only while the boss is within 4 units of the ground, so
            // touching it high in a hop is harmless.
            if (Position.Y < 4)
                Game1.player.DamageMe(Position, 1, 8);
        }
        /// <summary>
        /// Left empty, so these axis collision hooks do nothing for this boss.
        /// </summary>
        public override void PlayerCollisionX()
        {

        }
        public override void PlayerCollisionZ()
        {
        }
        /// <summary>
        /// Same low-height gate as PlayerCollision.
        /// </summary>
        public override void CollisionPlayer()
        {
            if (Position.Y < 4)
                Game1.player.DamageMe(Position, 1, 8);
        }

        /// <summary>
        /// Damage is capped at 5 and taken only within 32 of the ground, the same gate as
        /// CanAttack. A hit also sets forceJump, and Velocity is saved and restored around the base
        /// call so that call leaves the boss's motion unchanged.
        /// </summary>
        public override void DamageMe(Vector3 otherPosition, int damage, float force)
        {
            if (damage > 5)
            {
                damage = 5;
            }
            if (Position.Y < 32)
            {
                forceJump = true;
                if (damage > 5)
                {
                    damage = 5;
                }
                Vector3 keep = Velocity;
                base.DamageMe(otherPosition, damage, force);
                Velocity = keep;
            }
        }

        /// <summary>
        /// Above a height of 32 the hit is ignored; within it, the damage passed on is always 8
        /// whatever arrived, and forceJump and Velocity are handled as in DamageMe.
        /// </summary>
        public override void UnavoidableDamage(Vector3 otherPosition, int damage, float force)
        {
            if (damage > 5)
            {
                damage = 5;
            }
            if (Position.Y < 32)
            {
                forceJump = true;
                damage = 8;
                Vector3 keep = Velocity;

                base.UnavoidableDamage(otherPosition, damage, force);
                Velocity = keep;
            }
        }
    }
}
