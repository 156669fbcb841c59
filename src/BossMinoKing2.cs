/*
 * Drives a boss enemy through a timer-driven state machine: Update advances whichever Animation
 * value is active, and each state steps its Frame and SecondTimer counters and switches to the
 * next state through InitAnimation. An intro hover ends when startFight switches to the landing
 * state. From then on an idle loop picks attacks in a fixed rotation: a thrown orb, lightning
 * strikes or a rotating beam ring, a two-sided cast, a teleport, and a flying phase that fires
 * orbs in from the arena edges. A floating ball follows the boss through ballDesPosition and hides
 * and reappears through BallOnOff. Draw and Draw_Lights render the body, the ball and the beams
 * from the current state, and Die starts a frame-counted explosion sequence.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Collections.Generic;


namespace BlossomTales2
{
    /// <summary>
    /// Enemy whose behaviour is split between Update, which advances the active Animation state,
    /// and InitAnimation, which resets the shared Timer, SecondTimer, Frame and Row counters
    /// whenever the state changes.
    /// </summary>
    public class BossMinoKing2 : Enemy
    {
        /// <summary>
        /// Each value is both a behaviour state for Update and a sprite-sheet layout choice for
        /// Draw. The flying states use 118x82 frames, Land and TakeOff use 78x54 frames, and every
        /// other state uses FrameSize rows.
        /// </summary>
        public enum Animations { Idle, PermaFlapping, Land, TakeOff, Flapping, PuffAppear, PuffDisappear, CastLR, CastTwoHands, OrbSwipe, Invisble, Flap_ShootOrb, Laser360 }

        /// <summary>
        /// Starts in the intro hover; startFight is what moves the boss out of it and into the
        /// fight.
        /// </summary>
        public Animations Animation = Animations.PermaFlapping;

        /// <summary>
        /// Target visibility for the ball. Update fades ballAlpha by 0.05 per frame toward 1 when
        /// true and toward 0 when false, so a full fade takes about 20 frames.
        /// </summary>
        bool showBall = true;
        /// <summary>
        /// Runs the ball's idle motion tweens. It is kept apart from the inherited tweener, and
        /// both are advanced each Update with the same scaled elapsed time.
        /// </summary>
        Tweener ballTweener = new Tweener();
        int flapAttackInt = 0;
        /// <summary>
        /// While nonzero, this replaces the depth Draw computes for the boss and the ball, and it
        /// also hides both ground shadows. The hover sets it to 0 once the boss has moved far
        /// enough forward, which switches drawing to position-based depth.
        /// </summary>
        public float forceZdepth = 1.9f;

        float ballAlpha = 1f;
        int attackInt;

        /// <summary>
        /// The ball's world coordinates. ballPY is a height above the ground, which Draw subtracts
        /// from the ground Z to get the screen Y.
        /// </summary>
        float ballPX;
        float ballPZ;
        float ballPY;

        /// <summary>
        /// ballTimer collects milliseconds and steps ballFrame every 80 ms through frames 0 to 7,
        /// independent of the boss's own animation.
        /// </summary>
        int ballFrame;
        int ballTimer;
        float ballYOffset;

        /// <summary>
        /// Base brightness of the ball's glow in Draw_Lights. It is multiplied by ballAlpha and
        /// ballLightAlpha there.
        /// </summary>
        float lightAlpha = 0.25f;

        float ballLightAlpha;

        /// <summary>
        /// Point the ball drifts toward. Each update moves it 10% of the remaining distance, so a
        /// 100-pixel gap closes to 90, then 81, and so on.
        /// </summary>
        Vector3 ballDesPosition = Vector3.Zero;

        /// <summary>
        /// 0 means alive. Die sets it to 1, and Update then counts it up once per frame to run the
        /// death sequence.
        /// </summary>
        int ExplodingTimer;

        /// <summary>
        /// Ground spots the teleport lands on. The first teleport uses index 0, and later ones pick
        /// at random among indices 1 to 4.
        /// </summary>
        Vector3[] possiblePosition = { new Vector3(640, 0, 448), new Vector3(320, 0, 512), new Vector3(960, 0, 512), new Vector3(320, 0, 768), new Vector3(960, 0, 768), new Vector3(640, 0, 640) };
        /// <summary>
        /// Index chosen for the next teleport. Any value outside 0 to 5 means "pick at random", and
        /// the field starts at 0.
        /// </summary>
        int currentPosition;
        int nextPosition;
        Vector3 movePosition = Vector3.Zero;
        bool moveMe;

        /// <summary>
        /// Toggled before each two-handed cast, so the two casts in one attack rotation alternate
        /// between lightning and the rotating beams.
        /// </summary>
        bool LightningVsLasers;

        float laser360Rotation;
        float laser360Velocity = 0.0075f;
        int laserLength;
        List<int> laserLengths = new List<int>();

        List<Vector2> LaserEnds = new List<Vector2>();
        Tweener laserTweener = new Tweener();

        int laserSfxTimer;
        /// <summary>
        /// Offset used when placing the light orb that goes with each beam sound pulse.
        /// </summary>
        Point laserOffset = new Point(0, 120);

        float laserWidth;

        /// <summary>
        /// Selects the flying attack pattern. Flapping flips it between 0 and 1 each time the
        /// flying phase begins. lastSpearInt holds the previous side pick so the same side is never
        /// chosen twice in a row.
        /// </summary>
        int spearAttackIndex;
        int lastSpearInt;

        /// <summary>
        /// Extra scale added to each beam segment sprite in Draw.
        /// </summary>
        float scaAdd = 0;

        /// <summary>
        /// Beam ring state. orbRot is the ring's rotation in radians, orbLength is how many
        /// 56-pixel steps each beam reaches, and orbPositions holds the segment centres, rebuilt
        /// every frame and drawn by both Draw methods.
        /// </summary>
        float orbRot;
        int orbLength;
        List<Vector2> orbPositions = new List<Vector2>();


        /// <summary>
        /// Places the boss, sets its hitbox and frame sizes, and starts the ball to its side. The
        /// ball tweens loop for the boss's whole life: height bobs between 96 and 16, alpha pulses
        /// down to 0.5, and a small vertical jitter repeats every 0.1 s.
        /// </summary>
        public BossMinoKing2(Vector3 position)
        {
            Name = "BossMinoKing2";
            Position = position;
            StartPosition = position;
            Health = 150;

            Size = new Vector3(22, 64, 20);
            FrameSize = new Point(48, 64);
            Center = new Vector2(24, 43);
            DamageOffset = 274;
            GrappleOutcome = 2;

            // Initial ball spot, 88 to the right of the boss at a height of 96. Once an update
            // runs, RecalBallPosition or an attack retargets it.
            ballPX = Position.X + 88;
            ballPZ = Position.Z + 16;
            ballPY = 96;
            ballTweener.Tween(this, new { ballPY = 16 }, 1.0f).Repeat().Reflect();
            ballTweener.Tween(this, new { ballAlpha = 0.5f }, 1.0f).Reflect().Repeat();
            ballTweener.Tween(this, new { ballYOffset = 0.5f }, 0.1f).Ease(Ease.SineInOut).Reflect().Repeat();
            // Grows Scale toward 1 through the shared tweener.
            ballTweener.Tween(this, new { Scale = 1 }, 1.0f, 2.0f);

            // The sprite comes either from a shared texture region looked up by the boss's name,
            // or from its own texture loaded from content.
            if (Game1.USE_TAOS)
            {
                TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"];
            }
            else
            {
                Sprite = Game1.content.Load<Texture2D>("Sprites/Bosses/" + Name);
            }
        }

        /// <summary>
        /// Ends the intro hover by starting the landing drop from whatever height the hover
        /// reached. Frame 0 holds in Land until the boss is near the ground.
        /// </summary>
        public void startFight()
        {
            Animation = Animations.Land;
            Row = 0;
            Frame = 0;
        }

        /// <summary>
        /// Runs once per game frame. It advances the tweens and the ball animation, then does one
        /// of three things: runs the death sequence, runs the intro hover, or runs the attack state
        /// for the current Animation. The attack states are skipped entirely while dialogue is
        /// showing. The damage flash is computed at the end of every update.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            // Both tweeners are scaled by Game1.TimeDelta, like every timer below, so a reduced
            // TimeDelta slows the whole fight together.
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
            ballTweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);


            // Milliseconds are truncated to int after scaling, so frame timers move in
            // whole-millisecond steps.
            ballTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
            if (ballTimer > 80)
            {
                ballTimer = 0;
                ballFrame++;
                if (ballFrame > 7)
                {
                    ballFrame = 0;
                }
            }

            if (showBall == true)
            {
                if (ballAlpha < 1) ballAlpha += 0.05f;
            }
            else
            {
                if (ballAlpha > 0) ballAlpha -= 0.05f;
            }

            // Death sequence. It counts game frames rather than milliseconds: about 100 frames of
            // bursts, then the final explosion.
            if (ExplodingTimer > 0)
            {
                ExplodingTimer++;

                // Runs once, on the first frame after Die. It clears all live projectiles and
                // calls Die on every enemy in the level. The boss's own Die does nothing more here
                // because ExplodingTimer is already nonzero.
                if (ExplodingTimer == 2)
                {
                    for (int i = 0; i < Game1.Projectiles.Count; i++)
                    {
                        Game1.Projectiles[i].Die();
                    }
                    for (int i = 0; i < Game1.CurrentLevel.Enemies.Count; i++)
                    {
                        Game1.CurrentLevel.Enemies[i].Die();
                    }
                }

                // A shake, a white burst at a random point within 70 pixels to either side, and a
                // sound every 10 frames: at 10, 20 and on up to 100.
                if (ExplodingTimer % 10 == 0)
                {
                    Game1.Camera.Shake(8, 0.95f);
                    Game1.Particles.Add(new WhiteCircleExplosion(new Vector3(Position.X + Game1.RandomNumber.Next(-70, 70), (Position.Y + Game1.RandomNumber.Next(-16, 72)), (Position.Z + 32))));
                    Game1.playSoundCue("poof");
                }

                // Final blast. Alive is cleared, large particle and light effects are spawned, and
                // if the active cutscene is the throne-outside one, its crumbling starts. An
                // achievement check follows.
                if (ExplodingTimer > 100)
                {
                    Game1.playSoundCue("blank094");
                    Alive = false;
                    Game1.Camera.Shake(12, 0.95f);
                    Game1.Particles.Add(new SmokePuff(new Vector3(Position.X, Position.Y, Position.Z + 32), 4.0f, 4.0f, false));
                    Game1.Particles.Add(new SpinParticleControl(new Vector3(Position.X, Position.Y + 48, Position.Z), 0.0f, 0.3f, 2, 10, 100, 25));
                    Game1.makeLightOrb(new Vector3(Position.X, Position.Y, Position.Z + 32), 30, 1, 0, 4);
                    Game1.makeParticleExplosion(new Vector3(Position.X, Position.Y, Position.Z + 32), Color.White, 100, 50, .5f);
                    if (Game1.CutSceneController != null)
                    if (Game1.CutSceneController is CS_MinotaurThroneOutside)
                    {
                        ((CS_MinotaurThroneOutside)Game1.CutSceneController).startCrumbling();
                    }

                    Game1.Achievementer.CheckAchievment(5);
                    
                }

                // Blinks the hurt frames while exploding: DamageHeight is nonzero in four windows
                // of about 80 ms as DamageTimer counts down from 620 and restarts.
                DamageHeight = 0;
                if (DamageTimer > 0)
                {
                    DamageTimer -= gameTime.ElapsedGameTime.Milliseconds;
                    if ((DamageTimer > 0 && DamageTimer < 80) || (DamageTimer > 160 && DamageTimer < 240) || (DamageTimer > 320 && DamageTimer < 400) || (DamageTimer > 480 && DamageTimer < 561))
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
                #region Animation: PermaFlapping
                // Intro hover. The boss rises to a height of 90, slides left until X is at most
                // Width*32, and moves forward until Z is at most 360. Reaching that Z clears
                // forceZdepth so normal depth sorting and shadows begin.
                if (Animation == Animations.PermaFlapping)
                {
                    if (Position.Y < 90)
                    {
                        Position.Y += 2 * Game1.TimeDelta;
                    }
                    if (Position.X > Game1.CurrentLevel.Width * 32)
                    {
                        Position.X -= 2 * Game1.TimeDelta;
                    }
                    if (Position.Z > 360)
                    {
                        Position.Z -= 2 * Game1.TimeDelta;
                    }
                    else
                    {
                        forceZdepth = 0;
                    }

                    Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (Timer > 80)
                    {
                        Timer = 0;
                        Frame++;
                        // Six wing frames at 80 ms each, with the wing sound on every wrap, which
                        // is about every 480 ms.
                        if (Frame > 5)
                        {
                            Game1.playSoundCue("blank090");
                            Frame = 0;
                        }
                    }

                    RecalBallPosition();

                    ballPX = MathHelper.Lerp(ballPX, ballDesPosition.X, 0.1f);
                    ballPY = MathHelper.Lerp(ballPY, ballDesPosition.Y, 0.1f);
                    ballPZ = MathHelper.Lerp(ballPZ, ballDesPosition.Z, 0.1f);
                }
                else
                {
                #endregion

                    // While the dialoguer or narrator has lines queued, the attack states,
                    // movement, ball drift and the death check are all skipped. The damage blink
                    // below still runs.
                    if (Game1.Dialoger.DLines.Count > 0 || Game1.Narrator.DLines.Count > 0)
                    {
                        //none im here dialoging~
                    }
                    else
                    {

                        #region Animation: Idle
                        // Idle loops frames 13 to 18 every 150 ms. Every fifth frame step, about
                        // 750 ms, it launches the next attack in the rotation.
                        if (Animation == Animations.Idle)
                        {
                            RecalBallPosition();
                            VelocityToZero(0.3f);
                            Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                            if (Timer > 150)
                            {
                                Timer = 0;
                                Frame++;
                                if (Frame > 18)
                                {
                                    Frame = 13;
                                }
                                SecondTimer++;
                                if (SecondTimer > 4)
                                {
                                    SecondTimer = 0;

                                    // attackInt is incremented before it is tested and wraps after
                                    // 5, so from its start of 0 the order is: two-hand cast,
                                    // CastLR, teleport, two-hand cast, take-off, orb swipe, then
                                    // repeat.
                                    attackInt++;
                                    if (attackInt > 5) attackInt = 0;

                                    if (attackInt == 0)
                                    {
                                        InitAnimation(Animations.OrbSwipe);
                                    }
                                    else if (attackInt == 1)
                                    {
                                        // Starting from false, the first cast in each rotation
                                        // becomes lightning (true) and the second becomes beams
                                        // (false), because the flag flips twice per loop.
                                        if (LightningVsLasers == true)
                                        {
                                            LightningVsLasers = false;
                                        }
                                        else
                                        {
                                            LightningVsLasers = true;
                                        }

                                        InitAnimation(Animations.CastTwoHands);
                                    }
                                    else if (attackInt == 2)
                                    {
                                        InitAnimation(Animations.CastLR);
                                    }
                                    else if (attackInt == 3)
                                    {
                                        InitAnimation(Animations.PuffDisappear);
                                    }
                                    else if (attackInt == 4)
                                    {
                                        if (LightningVsLasers == true)
                                        {
                                            LightningVsLasers = false;
                                        }
                                        else
                                        {
                                            LightningVsLasers = true;
                                        }

                                        InitAnimation(Animations.CastTwoHands);
                                    }
                                    else if (attackInt == 5)
                                    {
                                        InitAnimation(Animations.TakeOff);
                                    }
                                    else if (attackInt == 6)
                                    {
                                        InitAnimation(Animations.Land);
                                    }
                                }
                            }
                        #endregion

                        }
                        #region Animation: Land
                        else if (Animation == Animations.Land)
                        {
                            // Landing. The boss holds frame 0 while above a height of 4, moves
                            // forward until Z is 416, and falls with gravity of 0.5 per frame
                            // capped at -16.
                            RecalBallPosition();

                            Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                            if (Timer > 70)
                            {
                                Timer = 0;
                                Frame++;
                                if (Frame > 0 && Position.Y > 4)
                                {
                                    Frame = 0;
                                }
                                if (Frame > 5)
                                {
                                    InitAnimation(Animations.Idle);
                                    // Set after InitAnimation has zeroed SecondTimer, so the first
                                    // 150 ms Idle step pushes it past 4 and the next attack starts
                                    // almost at once.
                                    SecondTimer = 4;
                                }
                            }

                            if (Position.Z < 416)
                            {
                                Position.Z += 4 * Game1.TimeDelta;
                            }

                            if (Velocity.Y > -16)
                            {
                                Velocity.Y -= 0.5f * Game1.TimeDelta;
                            }

                            Position.Y += Velocity.Y * Game1.TimeDelta;
                            // Clamps at the ground. A hard enough impact (faster than -8) starts
                            // the landing frames and adds a shake, a sound and a shockwave. A
                            // gentle touchdown only stops the fall.
                            if (Position.Y < 0)
                            {
                                Position.Y = 0;
                                if (Velocity.Y < -8)
                                {
                                    if (Frame == 0)
                                    {
                                        Frame = 1;
                                        Timer = 0;
                                    }
                                    Game1.Camera.Shake(20, 0.98f);
                                    Game1.playSoundCue("blank019");
                                    Game1.Particles.Add(new T_Shockwave(Position, 40, 26, 8, 0, 0));
                                }
                                Velocity.Y = 0;
                            }
                        #endregion

                        }
                        #region Animation: OrbSwipe
                        else if (Animation == Animations.OrbSwipe)
                        {
                            // Orb swipe on row 1, frames 13 to 22 at 80 ms. At frame 14 the ball
                            // moves to the right hand. At frame 16 it is thrown.
                            Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                            if (Timer > 80)
                            {
                                Timer = 0;
                                Frame++;

                                if (Frame == 14)
                                {
                                    ballDesPosition = new Vector3(Position.X + 70, Position.Y + 110, Position.Z + 0);
                                }
                                if (Frame == 16)
                                {
                                    // A timer of -500 makes the next frame wait about 580 ms
                                    // instead of 80 ms, which holds the throw pose.
                                    Timer = -500;
                                    BallOnOff(false);
                                    if (Game1.player.Position.X < Position.X)
                                    {
                                        // Fires a type-1 orb horizontally toward the player's
                                        // side. Its Z is the ball's screen Y (ground Z minus
                                        // height, plus 20), so it starts where the ball is seen.
                                        Game1.Projectiles.Add(new B_MKOrb(new Vector3(ballPX, 0, ballPZ - ballPY + 20), 1, new Vector3(-1, 0, 0)));
                                    }
                                    else
                                    {
                                        Game1.Projectiles.Add(new B_MKOrb(new Vector3(ballPX, 0, ballPZ - ballPY + 20), 1, new Vector3(1, 0, 0)));
                                    }
                                }
                                if (Frame > 22)
                                {
                                    BallOnOff(true);
                                    InitAnimation(Animations.Idle);
                                }
                            }
                        #endregion
                        }
                        #region Animation: CastLR
                        else if (Animation == Animations.CastLR)
                        {
                            // Two-sided cast. Frames 4 and 5 loop until SecondTimer reaches 3,
                            // firing a stationary type-3 orb on the second loop. The ball then
                            // moves to the left side, and frames 10 and 11 loop until SecondTimer
                            // reaches 5, firing again at 4. Frame counts go 6, back to 4, 6, back
                            // to 4, and so on.
                            Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                            if (Timer > 80)
                            {
                                Timer = 0;
                                Frame++;
                                if (Frame == 3)
                                {
                                    ballDesPosition = new Vector3(Position.X + 70, Position.Y + 110, Position.Z + 0);
                                }
                                if (Frame > 5 && SecondTimer < 3)
                                {
                                    SecondTimer++;
                                    Frame = 4;
                                    if (SecondTimer == 2)
                                    {
                                        BallOnOff(false);
                                        Game1.Projectiles.Add(new B_MKOrb(new Vector3(ballPX, 0, ballPZ - ballPY + 20), 3, Vector3.Zero));
                                    }
                                }

                                if (Frame == 9)
                                {
                                    BallOnOff(true);
                                    ballDesPosition = new Vector3(Position.X - 70, Position.Y + 110, Position.Z + 0);
                                }
                                if (Frame > 11 && SecondTimer < 5)
                                {
                                    SecondTimer++;
                                    Frame = 10;
                                    if (SecondTimer == 4)
                                    {
                                        BallOnOff(false);
                                        Game1.Projectiles.Add(new B_MKOrb(new Vector3(ballPX, 0, ballPZ - ballPY + 20), 3, Vector3.Zero));
                                    }
                                }
                                // Reached only once SecondTimer is 5; before that, the rewind
                                // above has already set Frame back to 10 in the same tick.
                                if (Frame > 11)
                                {
                                    BallOnOff(true);
                                    InitAnimation(Animations.Idle);
                                }
                            }
                        #endregion
                        }
                        #region Animation: CastTwoHands
                        else if (Animation == Animations.CastTwoHands)
                        {
                            // The lightning form raises the ball overhead at frame 16 and then
                            // loops frames 16 and 17 twenty-two times. Every second loop drops a
                            // strike at the player's current position, which makes 11 strikes,
                            // each aimed at wherever the player is at that moment.
                            if (LightningVsLasers == true)
                            {
                                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                                if (Timer > 80)
                                {
                                    Timer = 0;
                                    Frame++;
                                    if (Frame == 16)
                                    {
                                        ballDesPosition = new Vector3(Position.X + 0, Position.Y + 130, Position.Z + 36);
                                        Game1.playSoundCue("blank198");

                                        // After 0.5 s, a burst at the ball plus seven light orbs
                                        // spaced 64 back in Z, each with a delay argument 0.1
                                        // larger than the last.
                                        tweener.Timer(0.5f).OnComplete(delegate 
                                        {
                                            Game1.makeParticleExplosion(new Vector3(ballPX, ballPY, ballPZ), Color.White, 50, 5, 0.5f);
                                            Game1.makeLightOrb(new Vector3(ballPX, ballPY, ballPZ), 15, 0.25f, 0, 0);
                                            Game1.makeLightOrb(new Vector3(ballPX, ballPY, ballPZ - 64), 15, 0.25f, 0.1f, 0);
                                            Game1.makeLightOrb(new Vector3(ballPX, ballPY, ballPZ - 128), 15, 0.25f, 0.2f, 0);
                                            Game1.makeLightOrb(new Vector3(ballPX, ballPY, ballPZ - 192), 15, 0.25f, 0.3f, 0);
                                            Game1.makeLightOrb(new Vector3(ballPX, ballPY, ballPZ - 256), 15, 0.25f, 0.4f, 0);
                                            Game1.makeLightOrb(new Vector3(ballPX, ballPY, ballPZ - 320), 15, 0.25f, 0.5f, 0);
                                            Game1.makeLightOrb(new Vector3(ballPX, ballPY, ballPZ - 384), 15, 0.25f, 0.6f, 0);
                                        });
                                    }
                                    if (Frame > 17 && SecondTimer < 22)
                                    {
                                        SecondTimer++;
                                        Frame = 16;
                                        if (SecondTimer % 2 == 0)
                                        {
                                            Game1.Particles.Add(new MKLightning(Game1.player.Position, 900));
                                        }
                                    }
                                    if (Frame > 20)
                                    {
                                        InitAnimation(Animations.Idle);
                                    }
                                }
                            }
                            else
                            {
                                // Beam form. SecondTimer counts 80 ms frame steps. From step 10 to
                                // 19, the beams grow one segment per game frame, up to 20.
                                // Rotation starts after step 13. After step 90 they shrink one
                                // segment per frame, and Idle is chosen once the length is 0.
                                if ((SecondTimer > 9 && SecondTimer < 20) && orbLength < 20)
                                {
                                    orbLength++;
                                }

                                if (SecondTimer > 13)
                                {
                                    orbRot += 0.01f * Game1.TimeDelta;
                                }

                                if (SecondTimer > 90)
                                {
                                    if (orbLength > 0)
                                    {
                                        orbLength--;
                                    }
                                    else
                                    {
                                        InitAnimation(Animations.Idle);
                                    }
                                }

                                // Rebuilt from nothing every frame: five beams 72 degrees (2π/5)
                                // apart, each with segments at 56-pixel steps from index 2 up to
                                // orbLength-1, measured from a point 68 above the boss. At length
                                // 0 the list stays empty, so no segments remain once Idle starts.
                                orbPositions.Clear();
                                float orbZDistance = (float)Math.PI * 2.0f / 5;
                                for (int i = 0; i < 5; i++)
                                {
                                    Vector2 TempAngle = AngleToVector(orbRot + i * orbZDistance) * 56;
                                    for (int l = 2; l < orbLength; l++)
                                    {
                                        orbPositions.Add(PositionV2() + new Vector2(0, 0 - 68) + (TempAngle * l));
                                    }
                                    TempAngle = PositionV2() + TempAngle * (orbLength - 1);
                                    // Per-beam hit test, done every frame once a beam has more
                                    // than two segments. It checks a line from the boss, 68 up, to
                                    // the beam's far end against the player's rectangle.
                                    if (orbLength > 2 && LineIntersectsRect(new Point((int)Position.X, (int)Position.Z - 68), new Point((int)TempAngle.X, (int)TempAngle.Y), Game1.player.GetRectangle()))
                                    {
                                        Game1.player.DamageMe(Position, 2, 6, true);
                                    }
                                }


                                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                                if (Timer > 80)
                                {
                                    Timer = 0;
                                    Frame++;
                                    SecondTimer++;

                                    if (Frame == 16)
                                    {
                                        ballDesPosition = new Vector3(Position.X + 0, Position.Y + 150, Position.Z + 36);
                                    }
                                    // Holds the cast pose until step 90, after which the frames
                                    // run on while the beams shrink.
                                    if (Frame > 17 && SecondTimer < 90 )
                                    {                                        
                                        Frame = 16;
                                    }                                    
                                }
                                // During the beams, a pulse of sound, light and particles fires
                                // about every 225 ms.
                                if (SecondTimer > 9)
                                {
                                    laserSfxTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                                    if (laserSfxTimer > 225)
                                    {
                                        laserSfxTimer = 0;
                                        Game1.playSoundCue("blank123");
                                        Game1.makeRadialLight(new Vector3(ballPX, ballPY, ballPZ), new Color(242, 126, 245), 15, 1, 0, 0.1f);
                                        Game1.makeParticleExplosion(new Vector3(Position.X, 0, Position.Z - 35), new Color(242, 126, 245), 25, 10, 0.5f);
                                        Game1.makeLightOrb(new Vector3((int)Position.X - laserOffset.X, -24 + laserOffset.Y, (int)Position.Z), 4, .5f, 0, 1);
                                    }
                                }
                            }
                        #endregion
                        }
                        #region Animation: PuffDisappear
                        else if (Animation == Animations.PuffDisappear)
                        {
                            // Teleport out at 60 ms per frame on row 2. The ball hides at frame 1
                            // and a dark burst appears at frame 4. After frame 12 the boss jumps
                            // to the chosen spot and starts PuffAppear.
                            Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                            if (Timer > 60)
                            {
                                Timer = 0;
                                Frame++;
                                if (Frame == 1)
                                {
                                    BallOnOff(false);
                                }
                                if (Frame == 4)
                                {
                                    Game1.makeParticleExplosion(new Vector3(Position.X, Position.Y, Position.Z), Color.Black, 50, 5, 0.5f);
                                    Game1.makeShockWave(Position);
                                    Game1.Camera.Shake(12, 0.95f);
                                    Game1.playSoundCue("blank058");
                                }
                                if (Frame > 12)
                                {
                                    if (nextPosition < 0 || nextPosition > 5)
                                    {
                                        // Random.Next has an exclusive upper bound, so this picks
                                        // one of indices 1 to 4 and never the centre spots 0 or 5.
                                        // Assigning a whole Vector3 also resets the height to 0.
                                        Position = possiblePosition[Game1.RandomNumber.Next(1, 5)];
                                        currentPosition = nextPosition;
                                        nextPosition = -1;
                                    }
                                    else
                                    {
                                        Position = possiblePosition[nextPosition];
                                        currentPosition = nextPosition;
                                        nextPosition = -1;
                                    }
                                    InitAnimation(Animations.PuffAppear);
                                }
                            }
                        #endregion
                        }
                        #region Animation: Invisble
                        else if (Animation == Animations.Invisble)
                        {
                            Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                            if (Timer > 3000)
                            {

                            }
                        #endregion
                        }
                        #region Animation: PuffAppear
                        else if (Animation == Animations.PuffAppear)
                        {
                            // Teleport in. A dark burst appears at frame 3. After frame 12 the
                            // ball is snapped beside the boss rather than drifted, shown again,
                            // and Idle resumes.
                            Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                            if (Timer > 60)
                            {
                                Timer = 0;
                                Frame++;
                                if (Frame == 3)
                                {
                                    Game1.makeParticleExplosion(new Vector3(Position.X, Position.Y, Position.Z), Color.Black, 50, 5, 0.5f);
                                    Game1.makeShockWave(Position);
                                    Game1.Camera.Shake(12, 0.95f);
                                    Game1.playSoundCue("blank058");
                                }
                                if (Frame > 12)
                                {
                                    RecalBallPosition(true);
                                    BallOnOff(true);
                                    InitAnimation(Animations.Idle);
                                }
                            }
                        #endregion
                        }
                        #region Animation: TakeOff
                        else if (Animation == Animations.TakeOff)
                        {
                            // Plays the landing frames backwards, starting from 5 as set in
                            // InitAnimation, then starts flapping once the frame goes below 0.
                            Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                            if (Timer > 80)
                            {
                                Timer = 0;
                                Frame--;
                                if (Frame < 0)
                                {
                                    InitAnimation(Animations.Flapping);
                                }
                            }
                        #endregion
                        }
                        #region Animation: Flapping
                        else if (Animation == Animations.Flapping)
                        {
                            // Flying. After one full six-frame wing cycle, SecondTimer goes from 0
                            // to 1, the state becomes Flap_ShootOrb and the attack pattern flips.
                            // The state is set directly, so Frame and Timer carry over.
                            RecalBallPosition();
                            Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                            if (Timer > 80)
                            {
                                Timer = 0;
                                Frame++;
                                if (Frame > 5)
                                {
                                    Game1.playSoundCue("blank090");
                                    Frame = 0;
                                    SecondTimer++;
                                    if (SecondTimer > 0)
                                    {
                                        Animation = Animations.Flap_ShootOrb;
                                        SecondTimer = 0;
                                        if (spearAttackIndex == 0)
                                        {
                                            spearAttackIndex = 1;
                                        }
                                        else
                                        {
                                            spearAttackIndex = 0;
                                        }
                                    }
                                }
                            }

                            // This rise to a height of 90 is not scaled by TimeDelta, unlike the
                            // hover's.
                            if (Position.Y < 90)
                            {
                                Position.Y += 2;
                            }

                            // When moveMe is set, the boss heads toward movePosition at speed 5
                            // until it is within 32 pixels, and the shared Velocity is applied
                            // after the state branches.
                            if (moveMe == true)
                            {
                                if (Vector2.Distance(PositionV2(), new Vector2(movePosition.X, movePosition.Z)) > 32)
                                {
                                    Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                                    if (Timer > 120)
                                    {
                                        Timer = 0;
                                        Frame++;
                                        if (Frame > 6)
                                        {
                                            Frame = 0;
                                        }
                                    }
                                    float Angle = VectorToAngle(new Vector2(movePosition.X - Position.X, movePosition.Z - Position.Z));
                                    Vector2 newVel = AngleToVector(Angle) * 5;
                                    Velocity = new Vector3(newVel.X, 0, newVel.Y);
                                }
                                else
                                {
                                    Timer = 0;
                                    SecondTimer = 0;
                                    Frame = 0;
                                }
                            }
                        #endregion
                        }
                        #region Animation: Flap_ShootOrb
                        else if (Animation == Animations.Flap_ShootOrb)
                        {
                            // Flying orb barrage. Each wing cycle (6 × 80 ms) adds 1 to
                            // SecondTimer, and every even count fires a pair of orbs: counts 2, 4
                            // … 20 make 10 volleys. The boss lands after count 21.
                            RecalBallPosition();
                            Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                            if (Timer > 80)
                            {
                                Timer = 0;
                                Frame++;
                                if (Frame > 5)
                                {
                                    Game1.playSoundCue("blank090");
                                    Frame = 0;
                                    SecondTimer++;
                                    if (spearAttackIndex == 0)
                                    {
                                        if (SecondTimer % 2 == 0)
                                        {
                                            // Pattern 0 picks one of four corners, never the
                                            // previous one. One orb comes in along Z in the
                                            // player's column from the top (256) or bottom (960)
                                            // edge, and one along X in the player's row from the
                                            // left (64) or right (1152) edge, both at speed 7.
                                            int whichSide = Game1.RandomNumber.Next(4);
                                            while (whichSide == lastSpearInt)
                                            {
                                                whichSide = Game1.RandomNumber.Next(4);
                                            }
                                            if (whichSide == 0)
                                            {
                                                Game1.Projectiles.Add(new B_MKOrb(new Vector3(Game1.player.Position.X, 0, 256), 2, new Vector3(0, 0, 7)));
                                                Game1.Projectiles.Add(new B_MKOrb(new Vector3(64, 0, Game1.player.Position.Z), 2, new Vector3(7, 0, 0)));
                                            }
                                            else if (whichSide == 1)
                                            {
                                                Game1.Projectiles.Add(new B_MKOrb(new Vector3(Game1.player.Position.X, 0, 256), 2, new Vector3(0, 0, 7)));
                                                Game1.Projectiles.Add(new B_MKOrb(new Vector3(1152, 0, Game1.player.Position.Z), 2, new Vector3(-7, 0, 0)));
                                            }
                                            else if (whichSide == 2)
                                            {
                                                Game1.Projectiles.Add(new B_MKOrb(new Vector3(Game1.player.Position.X, 0, 960), 2, new Vector3(0, 0, -7)));
                                                Game1.Projectiles.Add(new B_MKOrb(new Vector3(1152, 0, Game1.player.Position.Z), 2, new Vector3(-7, 0, 0)));
                                            }
                                            else if (whichSide == 3)
                                            {
                                                Game1.Projectiles.Add(new B_MKOrb(new Vector3(Game1.player.Position.X, 0, 960), 2, new Vector3(0, 0, -7)));
                                                Game1.Projectiles.Add(new B_MKOrb(new Vector3(64, 0, Game1.player.Position.Z), 2, new Vector3(7, 0, 0)));
                                            }
                                            lastSpearInt = whichSide;
                                        }
                                    }
                                    else if (spearAttackIndex == 10)
                                    {
                                        if (Frame > 5 && SecondTimer < 11)
                                        {
                                            SecondTimer++;
                                            Frame = 2;


                                            if (SecondTimer == 2)
                                            {
                                                int sx = 9;
                                                int sz = 7;
                                                if (Position.X > Game1.CurrentLevel.Width * 32)
                                                {
                                                    sx = 25;
                                                    sz = sz * -1;
                                                }

                                                for (int i = 0; i < 10; i++)
                                                {
                                                    Game1.Projectiles.Add(new B_MKOrb(new Vector3(sx * 64, 0, (12 + i) * 64), 2, new Vector3(sz, 0, 0)));
                                                }
                                            }
                                            if (SecondTimer == 6)
                                            {
                                                int sx = 9;
                                                int sz = 7;
                                                if (Position.X < Game1.CurrentLevel.Width * 32)
                                                {
                                                    sx = 25;
                                                    sz = sz * -1;
                                                }

                                                for (int i = 0; i < 10; i++)
                                                {
                                                    Game1.Projectiles.Add(new B_MKOrb(new Vector3(sx * 64, 0, (12 + i) * 64), 2, new Vector3(sz, 0, 0)));
                                                }
                                            }
                                        }
                                    }
                                    else if (spearAttackIndex == 1)
                                    {                                        
                                        if (SecondTimer % 2 == 0)
                                        {
                                            // Pattern 1 picks one of five edge pairings, never the
                                            // previous one. Two spawn points are placed at random
                                            // 64-pixel steps on the arena edges: X 64 to 1152 on
                                            // the top or bottom, Z 256 to 960 on the sides. Each
                                            // orb is aimed at the player at speed 8.
                                            int whichSide = Game1.RandomNumber.Next(5);
                                            while (whichSide == lastSpearInt)
                                            {
                                                whichSide = Game1.RandomNumber.Next(5);
                                            }
                                            Vector3 lp = new Vector3(Game1.RandomNumber.Next(9, 26) * 64, 0, 704);
                                            Vector3 lv = new Vector3(Game1.RandomNumber.Next(9, 26) * 64, 0, 704);

                                            // 0 puts both orbs on the top and bottom edges, 1 on
                                            // top and left, 2 on top and right, 3 on bottom and
                                            // left, 4 on bottom and right.
                                            if (whichSide == 0)
                                            {
                                                lp = new Vector3(Game1.RandomNumber.Next(1, 19) * 64, 0, 256);
                                                lv = new Vector3(Game1.RandomNumber.Next(1, 19) * 64, 0, 256);
                                                lv.Z = 960;
                                            }
                                            else if (whichSide == 1)
                                            {
                                                lp = new Vector3(Game1.RandomNumber.Next(1, 19) * 64, 0, 256);
                                                lv = new Vector3(64, 0, Game1.RandomNumber.Next(4, 16) * 64);
                                            }
                                            else if (whichSide == 2)
                                            {
                                                lp = new Vector3(Game1.RandomNumber.Next(1, 19) * 64, 0, 256);
                                                lv = new Vector3(1152, 0, Game1.RandomNumber.Next(4, 16) * 64);
                                            }
                                            else if (whichSide == 3)
                                            {
                                                lp = new Vector3(Game1.RandomNumber.Next(1, 19) * 64, 0, 256);
                                                lp.Z = 960;
                                                lv = new Vector3(64, 0, Game1.RandomNumber.Next(4, 16) * 64);
                                            }
                                            else if (whichSide == 4)
                                            {
                                                lp = new Vector3(Game1.RandomNumber.Next(1, 19) * 64, 0, 256);
                                                lp.Z = 960;
                                                lv = new Vector3(1152, 0, Game1.RandomNumber.Next(4, 16) * 64);
                                            }

                                            float AngleReal = VectorToAngle(new Vector2(Game1.player.Position.X - lp.X, Game1.player.Position.Z - lp.Z));
                                            Vector2 NewVelocity_ = AngleToVector(AngleReal) * 8;
                                            Game1.Projectiles.Add(new B_MKOrb(lp, 2, new Vector3(NewVelocity_.X, 0, NewVelocity_.Y)));

                                            AngleReal = VectorToAngle(new Vector2(Game1.player.Position.X - lv.X, Game1.player.Position.Z - lv.Z));
                                            NewVelocity_ = AngleToVector(AngleReal) * 8;
                                            Game1.Projectiles.Add(new B_MKOrb(lv, 2, new Vector3(NewVelocity_.X, 0, NewVelocity_.Y)));


                                            lastSpearInt = whichSide;
                                        }
                                    }


                                    if (SecondTimer > 20)
                                    {
                                        InitAnimation(Animations.Land);
                                    }
                                }
                            }
                        #endregion
                        }

                        // Applies horizontal velocity for every attack state. Knockback from
                        // DamageMe only takes effect through whatever handles DamageVelocity.
                        Position.X += Velocity.X * Game1.TimeDelta;
                        Position.Z += Velocity.Z * Game1.TimeDelta;

                        // The ball closes 10% of its distance to the target each frame, whatever
                        // the state.
                        ballPX = MathHelper.Lerp(ballPX, ballDesPosition.X, 0.1f);
                        ballPY = MathHelper.Lerp(ballPY, ballDesPosition.Y, 0.1f);
                        ballPZ = MathHelper.Lerp(ballPZ, ballDesPosition.Z, 0.1f);

                        // Death is checked only here, so it waits until dialogue ends and the
                        // hover is over.
                        if (Health < 1)
                        {
                            Die();
                        }
                    }
                }
            }
            // Hurt blink. DamageMe sets DamageTimer to 700, and it counts down in unscaled
            // milliseconds. DamageHeight is offset in four 100 ms windows (600–700, 400–500,
            // 200–300, 0–100), which alternates the sprite rows Draw uses.
            DamageHeight = 0;
            if (DamageTimer > 0)
            {
                DamageTimer -= gameTime.ElapsedGameTime.Milliseconds;
                if ((DamageTimer > 0 && DamageTimer < 100) || (DamageTimer > 200 && DamageTimer < 300) || (DamageTimer > 400 && DamageTimer < 500) || (DamageTimer > 600 && DamageTimer < 700))
                {
                    DamageHeight = DamageOffset;
                }
            }
        }

        /// <summary>
        /// Draws the body with the frame layout for the current state, then the ground shadow, the
        /// ball and its shadow, and finally the beam segments. Nothing of the body is drawn while
        /// the state is Invisble.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            if (Animation != Animations.Invisble)
            {
                if (Animation == Animations.PermaFlapping || Animation == Animations.Flapping || Animation == Animations.Flap_ShootOrb)
                {
                    float zNow = Position.Z + Zdepth;
                    if (forceZdepth != 0) zNow = forceZdepth;
                    // Flying frames are 118 wide. Frame steps across and the strip starts 192
                    // down, offset by DamageHeight while hurt. The body is raised on screen by its
                    // height.
                    spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + (Frame * 118), TextureOffset.Y + DamageHeight + 192, 118, 82), Color.White, 0, new Vector2(59, 48), Scale, Se, zNow);
                }
                else if (Animation == Animations.Land || Animation == Animations.TakeOff)
                {
                    // Land and TakeOff frames are 78x54 and start 708 across. Row steps down 54.
                    spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + 708 + (Frame * 78), TextureOffset.Y + DamageHeight + 192 + (Row * 54), 78, 54), Color.White, 0, new Vector2(39, 35), Scale, Se, Position.Z + Zdepth);
                }
                else
                {
                    spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + (Frame * FrameSize.X), TextureOffset.Y + DamageHeight + (Row * FrameSize.Y), FrameSize.X, FrameSize.Y), Color.White, 0, Center, Scale, Se, Position.Z + Zdepth);
                }
            }
            // Ground shadow, drawn at ground Z with no height and 30% alpha, on a fixed depth
            // layer. It is skipped during the hover while forceZdepth is set.
            if (forceZdepth == 0 && Animation != Animations.Invisble)
            {
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + 576, TextureOffset.Y + 0, 48, 64), Color.White * 0.3f, 0, Center, Scale, Se, 5.55f + Zdepth);
            }
            if (ballAlpha > 0)
            {
                // The ball sorts by its own ground Z. During the hover it sits just in front of
                // the boss's forced depth.
                float ballZdep = ballPZ + Zdepth * 2;
                if (forceZdepth != 0) ballZdep = forceZdepth + 0.02f;

                // The ball is drawn with its 8-frame strip at height ballPY above its ground Z,
                // with jitter added, and faded by ballAlpha.
                spriteBatch.Draw(Sprite, new Vector2((int)ballPX, (int)ballPZ - (int)ballPY + (int)ballYOffset), new Rectangle(TextureOffset.X + 708 + (ballFrame * 32), TextureOffset.Y + 246, 32, 28), Color.White * ballAlpha, 0, new Vector2(16, 16), Scale, Se, ballZdep);


                if (forceZdepth == 0)
                {
                    // Ball shadow, taken from the shared tileset and stretched four times, shown
                    // only once normal depth sorting is on.
                    spriteBatch.Draw(Game1.masterTileset, new Vector2((int)ballPX, (int)ballPZ), new Rectangle(690, 360, 18, 8), Color.White * 0.3f * ballAlpha, 0, new Vector2(9, 3), 4, SpriteEffects.None, 4 + Zdepth);
                }
            }
            for (int i = 0; i < orbPositions.Count; i++)
            {
                // Beam segments are raised 24 pixels and depth-sorted by their screen Y.
                spriteBatch.Draw(Sprite, new Vector2((int)orbPositions[i].X, (int)orbPositions[i].Y - 24), new Rectangle(TextureOffset.X + 912 + 0, TextureOffset.Y, 16, 16), Color.White * 1, 0, new Vector2(8), Scale + scaAdd, Se, orbPositions[i].Y + Zdepth + 0);
            }
        }

        /// <summary>
        /// Light pass. It draws a dimmed copy of the ball scaled by lightAlpha, ballAlpha and
        /// ballLightAlpha, plus a 40%-strength glow behind each beam segment.
        /// </summary>
        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Sprite, new Vector2((int)ballPX, (int)ballPZ - (int)ballPY + (int)ballYOffset), new Rectangle(TextureOffset.X + 708 + (ballFrame * 32), TextureOffset.Y + 246, 32, 28), Color.White * lightAlpha * ballAlpha * ballLightAlpha, 0, new Vector2(16, 16), Scale, Se, 0);

            for (int i = 0; i < orbPositions.Count; i++)
            {
                spriteBatch.Draw(Sprite, new Vector2((int)orbPositions[i].X, (int)orbPositions[i].Y - 24), new Rectangle(TextureOffset.X + 912 + 16, TextureOffset.Y, 32, 35), Color.White * 0.4f, 0, new Vector2(16, 22), Scale, Se, 0);
            }
        }

        /// <summary>
        /// The boss ignores damage while landing, taking off, teleporting or invisible. Each hit is
        /// capped at 4. A hit landing within 100 ms of the last one (DamageTimer still at 600 or
        /// more) is ignored.
        /// </summary>
        public override void DamageMe(Vector3 otherPosition, int damage, float force)
        {
            if (Animation != Animations.Land && Animation != Animations.TakeOff && Animation != Animations.PuffAppear && Animation != Animations.PuffDisappear && Animation != Animations.Invisble)
            {
                if (damage > 4)
                {
                    damage = 4;
                }
                if (DamageTimer < 600)
                {
                    Velocity = Vector3.Zero;
                    float AngleReal = VectorToAngle(new Vector2(Position.X - otherPosition.X, Position.Z - otherPosition.Z));

                    Vector2 NewVelocity_ = AngleToVector(AngleReal) * force;
                    // Knockback points away from the source. Its size is force × Weight, so a
                    // force of 0 gives no push.
                    DamageVelocity = new Vector3(NewVelocity_.X, 0, NewVelocity_.Y) * Weight;
                    if (force != 0)
                    {
                        // Velocity was zeroed just above, so this always holds, and any nonzero
                        // force gives an upward velocity of 5.
                        if (Velocity.Y < 1) // jump
                        {
                            Velocity.Y = 5;
                        }
                    }

                    // A zero-damage hit can still push the boss but does not start the hurt blink
                    // or the 100 ms ignore window.
                    if (damage > 0)
                    {
                        DamageTimer = 700;
                        Health -= damage;
                        Game1.playSoundCue("blank053");
                    }
                }
            }
        }

        /// <summary>
        /// Caps the damage and then goes through DamageMe, so it is still blocked by the same
        /// states and the same 100 ms window.
        /// </summary>
        public override void UnavoidableDamage(Vector3 otherPosition, int damage, float force)
        {
            if (damage > 4)
            {
                damage = 4;
            }
            DamageMe(otherPosition, damage, force);
        }
        
        public override bool CanAttack()
        {
            if (Animation == Animations.Invisble) return false;
            return true;
        }

        /// <summary>
        /// Weapon hits count only when the boss is below a height of 32.
        /// </summary>
        public override void WeaponCollision(Vector3 otherPosition, int damage, float force)
        {
            if (Position.Y < 32)
            {
                base.WeaponCollision(otherPosition, damage, force);
            }
        }

        /// <summary>
        /// Can be called again without restarting the sequence: only the first call sets
        /// ExplodingTimer. Every call sets Game1.TimeDeltaTimer to 0.
        /// </summary>
        public override void Die()
        {
            Game1.TimeDeltaTimer = 0;
            if (ExplodingTimer == 0)
            {
                ExplodingTimer = 1;
            }           
        }

        /// <summary>
        /// Touching the player counts only when the boss is nearly on the ground, below a height of
        /// 4.
        /// </summary>
        public override void PlayerCollision(string xz, int damage = 1)
        {
            if (Position.Y < 4)
            {
                base.PlayerCollision(xz, damage);
            }            
        }

        /// <summary>
        /// A screen-space box 4 × Size wide and deep, centred on X and raised with height. With
        /// Size 22 by 20 it is 88 by 80, starting 40 above Z minus Y.
        /// </summary>
        public override Rectangle GetRectangle()
        {
            return new Rectangle((int)Position.X - (int)Size.X * 2, (int)Position.Z - (int)Position.Y - (int)Size.Z * 2, (int)Size.X * 4, (int)Size.Z * 4);
        }

        /// <summary>
        /// Every state change goes through here except Flapping's switch to Flap_ShootOrb. It
        /// zeroes Timer, SecondTimer, Frame and Row, then sets the state's starting row and frame.
        /// States not listed, such as Land and Flap_ShootOrb, start at frame 0 of row 0.
        /// </summary>
        public void InitAnimation(Animations anim)
        {
            Frame = 0;
            Row = 0;
            Timer = 0;
            SecondTimer = 0;
            Animation = anim;
            if (anim == Animations.Idle)
            {
                Row = 0;
                Frame = 13;
            }
            else if (anim == Animations.OrbSwipe)
            {
                Row = 1;
                Frame = 13;
            }
            else if (anim == Animations.CastLR)
            {
                Row = 0;
                Frame = 0;
            }
            else if (anim == Animations.CastTwoHands)
            {
                Row = 2;
                Frame = 13;
            }
            else if (anim == Animations.PuffAppear)
            {
                Row = 1;
                Frame = 0;
            }
            else if (anim == Animations.PuffDisappear)
            {
                Row = 2;
                Frame = 0;
            }
            else if (anim == Animations.TakeOff)
            {
                // TakeOff counts Frame down, so it starts on the last landing frame.
                Frame = 5;
            }
            else if (anim == Animations.Flapping)
            {
                Frame = 0;
            }
        }

        /// <summary>
        /// Sets the ball's target visibility, which Update then fades toward, and spawns a puff at
        /// the ball: two light orbs and 16 purple dust motes. The motes spread 20 to either side,
        /// sit 2 to 7 in front, rise 20 to 39, and are 1 or 2 in size.
        /// </summary>
        internal void BallOnOff(bool onoff)
        {
            showBall = onoff;

            Game1.makeLightOrb(new Vector3(ballPX, ballPY, ballPZ), 16, 0.2f, 0, 4);
            Game1.makeLightOrb(new Vector3(ballPX, ballPY, ballPZ), 16, 0.2f, 0, 4);
            for (int i = 0; i < 16; i++)
            {
                int px = Game1.RandomNumber.Next((int)ballPX - 20, (int)ballPX + 20);
                int pz = Game1.RandomNumber.Next((int)ballPZ + 2, (int)ballPZ + 8);
                int psize = Game1.RandomNumber.Next(1, 3);
                Game1.Particles.Add(new P_Dust(new Vector3(px, ballPY + Game1.RandomNumber.Next(20, 40), pz), new Vector3(Game1.RandomFloat(-600, 600, 100), Game1.RandomFloat(-600, 600, 100), Game1.RandomFloat(-600, 600, 100)), new Vector3(psize, 0, psize), new Color(176, 72, 199), 1, 0));                
            }
        }

        /// <summary>
        /// Aims the ball at a spot beside the boss: 64 right, 96 above its height and 44 forward.
        /// immediatly also moves the ball there at once rather than letting it drift. reset adds
        /// the bob and alpha-pulse tweens again to ballTweener.
        /// </summary>
        public void RecalBallPosition(bool immediatly = false, bool reset = false)
        {
            if (immediatly)
            {
                ballPX = Position.X + 64;
                ballPY = Position.Y + 96;
                ballPZ = Position.Z + 44;
            }
            ballDesPosition = new Vector3(Position.X + 64, Position.Y + 96, Position.Z + 44);

            if (reset)
            {
                ballTweener.Tween(this, new { ballPY = 16 }, 1.0f).Repeat().Reflect();
                ballTweener.Tween(this, new { ballAlpha = 0.5f }, 1.0f).Reflect().Repeat();
            }
        }
    }
}
