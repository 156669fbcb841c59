/*
 * Runs a boss enemy as a state machine keyed by Animations. It drops in from above, then loops an
 * idle pose until startFight is called. After that it rotates through four attacks in a fixed
 * order: a tracking laser, a staff slam that drops rocks, an orb-throwing swipe, and a series of
 * jumps onto the player. Update advances the active state's timer and frame each tick, applies the
 * shared health floor and damage flash, and swaps to an explosion sequence when health runs out.
 * Draw and Draw_Lights read the same frame, laser and shadow fields to choose sprite-sheet
 * regions. Frame timers use raw elapsed milliseconds, while fightTimer, laserTimer and laser
 * growth are scaled by Game1.TimeDelta.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Xml.Serialization;
#endregion

namespace BlossomTales2
{
    public class BossMayor : Enemy
    {
        /// <summary>
        /// PermaIdle loops until startFight switches to Idle, and only Idle goes on to choose
        /// attacks. The three jump states share the jump strip in Draw.
        /// </summary>
        enum Animations
        {
            PermaIdle,FirstJump,Idle,JumpUp,JumpDown,StaffRaise,StaffSlam,StaffSwipe
        }
        Animations Animation = Animations.Idle;
        /// <summary>
        /// Starts at -1 so the first increment in Idle yields 0, which makes the laser (StaffRaise)
        /// the first attack.
        /// </summary>
        int option = -1;
        /// <summary>
        /// Counts the repeat jumps in one jump attack. The JumpUp from Idle plus three repeats from
        /// JumpDown gives four landings before returning to Idle.
        /// </summary>
        int JumpAmount = 0;
        /// <summary>
        /// Zero while the boss is fighting. It is set to 1 when health drops below 1, then counts
        /// Update calls, not milliseconds, through the explosion sequence.
        /// </summary>
        int ExplodingTimer = 0;
        float shadowScale = 0;
        float shadowAlpha = 0;
        /// <summary>
        /// Milliseconds since the current laser attack began, scaled by TimeDelta. The thresholds
        /// 750, 1000, 1200, 1250, 3500 and 4000 in Update stage the beam's aim, visibility, damage
        /// and shutdown.
        /// </summary>
        int laserTimer;
        /// <summary>
        /// Drawn beam length in pixels. It grows toward desLL while the beam is active and shrinks
        /// back to 0 after laserTimer passes 4000.
        /// </summary>
        int laserLength = 0;
        /// <summary>
        /// Beam target on the ground plane; its Y component is compared against the player's Z in
        /// Update.
        /// </summary>
        Vector2 laserEnd = Vector2.Zero;
        float laserRotation = 0;
        /// <summary>
        /// Distance from the beam origin to laserEnd, capped at 600. Draw shows the end glow only
        /// once laserLength has reached it.
        /// </summary>
        int desLL = 0;
        int laserSfxTimer = 0;
        /// <summary>
        /// Oscillated by laserTweener and added to the beam's width scale of 3, so the beam pulses.
        /// </summary>
        float laserWidth;
        /// <summary>
        /// Toggles so a scorch mark is laid on every second update while the beam rests on its
        /// target.
        /// </summary>
        int endParticleCount;
        Tweener laserTweener = new Tweener();
        /// <summary>
        /// Elapsed fight time in scaled milliseconds. It is reset by startFight and gates the
        /// health floor in Update.
        /// </summary>
        int fightTimer = 0;
        /// <summary>
        /// The beam origin is (Position.X - X, Position.Z - Y), so Y = 96 places the origin 96
        /// pixels up the screen from the boss's ground point.
        /// </summary>
        Point laserOffset = new Point(0, 96);
        /// <summary>
        /// Creates the boss at ground level for StartPosition, then lifts only Position to height
        /// 800 with a downward velocity so it enters with the FirstJump drop.
        /// </summary>
        public BossMayor(Vector3 position)
            : base()
        {
            Health = 50;
            this.Name = "BossMayor";
            // Clearing Y on the parameter before both assignments keeps StartPosition on the
            // ground; Position is lifted separately below.
            position.Y = 0f;
            this.Position = position;
            this.StartPosition = position;
            this.Size = new Vector3(18f, 18f, 16f);
            this.DamageOffset = 224;

            Position.Y = 800;
            Animation = Animations.FirstJump;
            // FirstJump uses frames 4 to 6 of the jump strip: 5 is held while airborne and 6 is
            // the landing pose.
            this.Frame = 4;
            this.Timer = 0;
            this.SecondTimer = 0;
            Velocity.Y = -16;

            // Either looks up a region of a shared texture by the name plus ".png" or loads a
            // dedicated sheet. Draw adds TextureOffset to every source rectangle in both cases.
            if (Game1.USE_TAOS)
            {
                TextureOffset = Game1.TextureOffsets_Enemies[this.Name + ".png"];
            }
            else
            {
                this.Sprite = Game1.content.Load<Texture2D>("Sprites/Bosses/" + Name);
            }


            // Tweens laserWidth up to 0.4 over 0.05 seconds, reflects and repeats, so the width
            // flickers continuously for the boss's whole life.
            laserTweener.Tween(this, new { laserWidth = 0.4f }, 0.05f).Ease(Ease.SineInOut).Reflect().Repeat();


        }
        /// <summary>
        /// Ends the PermaIdle loop so the next Idle cycle starts choosing attacks, and restarts
        /// fightTimer so the 30-second health floor counts from here.
        /// </summary>
        public void startFight()
        {
            Animation = Animations.Idle;
            fightTimer = 0;
        }
        public override void Update(GameTime gameTime)
        {
            // tweener runs the repeating charge effects started by the laser attack; it is scaled
            // the same way as the laser tween.
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds*Game1.TimeDelta);

            laserTweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
            fightTimer += (int)((float)gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
            // Once the explosion has started, it replaces all attack logic; the shadow update
            // after this branch still runs.
            if (ExplodingTimer > 0)
            {
                ExplodingTimer++;
                // ExplodingTimer is set to 1 on the killing update and incremented here, so this
                // block runs two updates after death. It clears every projectile and destroys each
                // CanyonRock with smoke and debris.
                if (ExplodingTimer == 3)
                {
                    for (int i = 0; i < Game1.Projectiles.Count; i++)
                    {
                        Game1.Projectiles[i].Die();
                    }
                    for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                    {
                        if (Game1.CurrentLevel.LevelObjects[i] is CanyonRock)
                        {
                            Game1.CurrentLevel.LevelObjects[i].Alive = false;

                            Game1.Particles.Add(new SmokePuff(Game1.CurrentLevel.LevelObjects[i].Position + new Vector3(0, 32, 0), 4, 4));

                            for (int j = 0; j < 10; j++)
                            {
                                Game1.Particles.Add(new Giblet(Game1.CurrentLevel.LevelObjects[i].Position, new Vector3(Game1.RandomFloat(-700, 700, 100), Game1.RandomFloat(500, 900, 100), Game1.RandomFloat(-700, 700, 100)), 305 + Game1.RandomNumber.Next(7), true, true, 1f));
                            }
                        }
                    }

                }
                // Every 10th update adds a shake, a randomly placed burst and a sound, giving
                // about ten bursts before the final blast.
                if (ExplodingTimer % 10 == 0)
                {
                    Game1.Camera.Shake(8f, 0.95f);
                    Game1.Particles.Add(new WhiteCircleExplosion(Position + new Vector3(Game1.RandomNumber.Next(-52, 52), Game1.RandomNumber.Next(-16, 72), 0)));
                    Game1.playSoundCue("poof");
                }
                // At 101 updates the boss dies for good: final blast, music fade, and a camera
                // reposition if the CS_CanyonBard cutscene is active.
                if (ExplodingTimer > 100)
                {
                    Game1.playSoundCue("blank094");
                    Alive = false;
                    Game1.Camera.Shake(12f, 0.95f);
                    Game1.Particles.Add(new SmokePuff(Position, 4, 4));
                    Game1.makeLightOrb(Position, 30, 1, 0, 4);
                    Game1.makeParticleExplosion(Position, Color.White, 100, 50, 0.5f);

                    Game1.SwitchBGMusic("stop", 2f, 1f);

                    if (Game1.CutSceneController != null && Game1.CutSceneController is CS_CanyonBard)
                    {
                        ((CS_CanyonBard)Game1.CutSceneController).positionCam();
                    }
                }

                // DamageHeight shifts every source rectangle to the flashing row while DamageTimer
                // sits inside one of four windows. For example, a timer of 200 falls in 160–240
                // and flashes, while 100 does not. Here the timer is refilled to 620 when it runs
                // out, so the flashing repeats for the whole explosion.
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
                // Cycles frames 0 to 5 every 180 ms and never leaves this state by itself.
                if (Animation == Animations.PermaIdle)
                {
                    
                    Timer += gameTime.ElapsedGameTime.Milliseconds;
                    if (Timer > 15 * 12)
                    {
                        Timer = 0;
                        Frame += 1;
                        if (Frame > 5)
                        {
                            Frame = 0;
                        }
                    }
                }
                else if (Animation == Animations.FirstJump)
                {
                    Timer += gameTime.ElapsedGameTime.Milliseconds;
                    if (Timer > 1000)
                    {
                        Timer = 0;
                        Frame += 1;
                        if (Frame > 5 && Position.Y > 4)
                        {
                            Frame = 5;
                        }
                        if (Frame > 6)
                        {
                            Animation = Animations.PermaIdle;
                            Frame = 0;
                            Timer = 0;
                            SecondTimer = 0;
                        }
                    }
                    // Gravity adds 0.5 downward each update up to a fall speed of 20. Starting
                    // from -16 at height 800, that takes roughly 40 updates to land.
                    if (Velocity.Y > -20)
                    {
                        Velocity.Y -= 0.5f;
                    }
                    Position.Y += Velocity.Y;

                    if (Position.Y < 0)
                    {
                        Position.Y = 0;
                        Velocity.Y = 0;

                        if (Frame < 6)
                        {
                            Frame = 6;
                            Timer = 800;

                            Game1.Particles.Add(new T_Shockwave(Position, 32, 20, 8, 0, 0));

                            Game1.Camera.Shake(12f, 0.98f);
                            Game1.playSoundCue("blank029");

                        }
                    }

                }
                else if (Animation == Animations.Idle)
                {
                    // A full pass through frames 0–5 at 180 ms each, about 1.1 seconds, wraps
                    // SecondTimer to 1, which triggers the next attack choice below.
                    Timer += gameTime.ElapsedGameTime.Milliseconds;
                    if (Timer > 15 * 12)
                    {
                        Timer = 0;
                        Frame += 1;
                        if (Frame > 5)
                        {
                            Frame = 0;
                            SecondTimer += 1;
                        }
                        if (SecondTimer > 0)
                        {

                            Frame = 0;
                            SecondTimer = 0;
                            // option cycles 0, 1, 2, 3, so the attacks always come in the order
                            // laser, slam, swipe, jumps.
                            option += 1;
                            if (option > 3)
                            {
                                option = 0;
                            }

                            if (option == 0)
                            {
                                Animation = Animations.StaffRaise;
                                Game1.playSoundCue("charge_up_6");
                                // After one second, starts a 0.2-second repeating timer that
                                // sparks, lights and plays a sound at the staff tip. It keeps
                                // firing until tweener.CancelAndComplete runs at the end of the
                                // laser attack.
                                tweener.Timer(1f).OnComplete(()=>{
                                    tweener.Timer(0.2f).OnBegin(()=> {
                                        Game1.makeParticleExplosion_PerfectCircle(new Vector3(Position.X, 96, Position.Z), Color.White, 10, Game1.RandomNumber.Next(4, 8), 0.25f, 4);
                                        Game1.makeLightOrb(new Vector3(Position.X, 0, Position.Z - 80), Game1.RandomNumber.Next(8, 12), 0.2f, 0, 0);
                                        Game1.playSoundCue("blank123");
                                    }).Repeat();
                                });
                            }
                            else if (option == 1)
                            {
                                Animation = Animations.StaffSlam;
                                Game1.playSoundCue("blank026");
                            }
                            else if (option == 2)
                            {
                                Animation = Animations.StaffSwipe;
                            }
                            else
                            {
                                Animation = Animations.JumpUp;
                                Game1.playSoundCue("blank026");

                                JumpAmount = 0;
                                // JumpUp starts at frame 0, and rising begins only after frame 1,
                                // so this small upward speed applies after a short wind-up.
                                Velocity.Y = 15 * 0.2f;
                            }
                        }
                    }
                }
                else if (Animation == Animations.StaffRaise)
                {
                    // While the beam is active (laserTimer under 4000 or length above 0), frames 3
                    // to 7 loop every 70 ms. Once the beam is gone, the frame passes 8 and reaches
                    // 9, which returns the boss to Idle.
                    Timer += gameTime.ElapsedGameTime.Milliseconds;
                    if (Timer > 70)
                    {
                        Timer = 0;
                        Frame += 1;
                        if (Frame > 7)
                        {
                            if (laserTimer < 4000 || laserLength > 0)
                            {
                                Frame = 3;
                            }
                        }
                        if (Frame > 8)
                        {
                            if (laserTimer < 4000 || laserLength > 0)
                            {
                                Frame = 8;
                            }
                            else
                            {
                                Animation = Animations.Idle;
                                Frame = 0;
                                Timer = 0;
                                SecondTimer = 0;

                                // Stops the repeating staff-tip effects started when the attack
                                // was chosen.
                                tweener.CancelAndComplete();

                                // Clearing both values stops Draw and Draw_Lights from drawing the
                                // beam, since they require laserTimer above 1000.
                                laserLength = 0;
                                laserTimer = 0;
                            }
                        }
                    }


                    if ((Se == SpriteEffects.FlipHorizontally && laserOffset.X < 0) || (Se == SpriteEffects.None && laserOffset.X > 0))
                    {
                        laserOffset.X *= -1;
                    }

                    laserTimer += (int)((float)gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    // After 4000 ms the beam retracts by 32 pixels per update at TimeDelta 1 until
                    // it reaches 0, which lets the frame loop above finish.
                    if (laserTimer > 4000)
                    {
                        if (laserLength > 0)
                        {
                            laserLength -= (int)(4f * 8f * Game1.TimeDelta);
                        }
                        else
                        {
                            laserLength = 0;
                        }
                    }
                    else
                    {
                        // For the first 750 ms the target snaps to the player. From 750 to 1250 it
                        // is frozen, giving the player time to move away.
                        if (laserTimer < 750)
                        {
                            laserEnd = Game1.player.PositionV2();
                        }
                        // After 1250 ms the target creeps toward the player at 3 pixels per scaled
                        // update and stops within 16. For example, a player standing 100 away is
                        // reached in about 28 updates.
                        if (laserTimer > 1250)
                        {
                            float f = VectorToAngle(new Vector2(Game1.player.Position.X - laserEnd.X, Game1.player.Position.Z - laserEnd.Y));
                            Vector2 velocity = AngleToVector(f) * 3f;
                            if ((int)Vector2.Distance(Game1.player.PositionV2(), laserEnd) > 16)
                            {
                                laserEnd.X += velocity.X * Game1.TimeDelta;
                                laserEnd.Y += velocity.Y * Game1.TimeDelta;
                            }
                        }
                        // The beam exists from 1000 ms. A sound and a small light at the origin
                        // pulse every 225 scaled milliseconds.
                        if (laserTimer > 1000)
                        {
                            laserSfxTimer += (int)((float)gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                            if (laserSfxTimer > 225)
                            {
                                laserSfxTimer = 0;
                                Game1.playSoundCue("blank123");
                                Game1.makeLightOrb(new Vector3((int)Position.X - laserOffset.X, (-24) + laserOffset.Y, (int)Position.Z), 4, 0.5f, 0, 1);
                            }
                            desLL = (int)Vector2.Distance(new Vector2((int)Position.X-laserOffset.X, (int)Position.Z-laserOffset.Y), laserEnd);
                            // Caps reach at 600 by moving the target back along the same angle. A
                            // target 800 away is pulled in to 600 in the same direction.
                            if (desLL > 600)
                            {
                                laserRotation = VectorToAngle(new Vector2(laserEnd.X-(Position.X-laserOffset.X), laserEnd.Y-(Position.Z-laserOffset.Y)));
                                laserEnd = new Vector2((int)Position.X - laserOffset.X, (int)Position.Z - laserOffset.Y) + (AngleToVector(laserRotation) * 600f);
                                desLL = (int)Vector2.Distance(new Vector2((int)Position.X - laserOffset.X, (int)Position.Z - laserOffset.Y), laserEnd);
                            }
                            // The beam grows by 32 per update toward desLL; a 300-pixel beam needs
                            // about 10 updates. Once it reaches the target, it is clamped and
                            // throws dust at the impact point.
                            if (laserLength < desLL)
                            {
                                laserLength += (int)(4f * 8f * Game1.TimeDelta);
                            }
                            if (laserLength >= desLL)
                            {
                                laserLength = desLL;
                                for (int i = 0; i < 2; i++)
                                {
                                    Game1.Particles.Add(new P_Dust(new Vector3(laserEnd.X + Game1.RandomNumber.Next(-12, 12), 0f, laserEnd.Y + Game1.RandomNumber.Next(-12, 12)), new Vector3(Game1.RandomFloat(-200, 200, 100), Game1.RandomFloat(20, 200, 100), Game1.RandomFloat(-100, 100, 100)), new Vector3(2,0,2), Color.White, 1, 0));
                                }

                                endParticleCount++;
                                if (endParticleCount > 1)
                                {
                                    endParticleCount = 0;
                                    // Scorch marks are laid only after 1250 ms, once the target
                                    // has started chasing the player.
                                    if (laserTimer > 1250)
                                    {
                                        Game1.Particles.Add(new ScorchMark(new Vector3(laserEnd.X, 0, laserEnd.Y)));
                                    }
                                }
                            }
                            laserRotation = VectorToAngle(new Vector2(laserEnd.X - (Position.X - laserOffset.X), laserEnd.Y - (Position.Z - laserOffset.Y)));
                        }
                    }
                    // The beam can hurt from 1200 ms until shutdown. A hit pulls laserTimer
                    // forward to 3500, so at most 500 ms of beam remain after the first hit.
                    if (laserTimer > 1200 && laserTimer < 4000)
                    {
                        if (this.LineIntersectsRect(new Point((int)Position.X - laserOffset.X, (int)Position.Z - laserOffset.Y), new Point((int)laserEnd.X, (int)laserEnd.Y), Game1.player.GetRectangle()))
                        {
                            Game1.player.DamageMe(Position, 1, 8f);
                            if (laserTimer < 3500)
                            {
                                laserTimer = 3500;
                            }
                        }
                    }
                }
                else if (Animation == Animations.StaffSlam)
                {
                    // Frames advance every 80 ms. Frame 5 is the impact, with a shockwave, a sound
                    // and a strong shake.
                    Timer += gameTime.ElapsedGameTime.Milliseconds;
                    if (Timer > 80)
                    {
                        Timer = 0;
                        Frame += 1;

                        if (Frame == 5)
                        {
                            Game1.playSoundCue("blank029");
                            Game1.Particles.Add(new T_Shockwave(Position + new Vector3(0, 0, 24), 24, 16, 8, 0, 0));
                            Game1.Camera.Shake(15f, 0.99f);
                        }

                        // Frame 8 is held for 24 extra ticks, about 2 seconds. On ticks 5, 10, 15
                        // and 20 a shockwave damages the player within 120. On ticks 3, 6, 9, 12,
                        // 15 and 18 a rock spawns: the first above the player's X, the rest at a
                        // random X within 600 of the camera center, all 400 above it in Z.
                        if (Frame > 8 && SecondTimer < 24)
                        {
                            Frame = 8;
                            SecondTimer += 1;
                            if (SecondTimer % 5 == 0)
                            {
                                Game1.Particles.Add(new T_Shockwave(Position + new Vector3(0, 0, 24), 24, 16, 8, 0, 0));
                                if (GetDistanceToPlayer() < 120)
                                {
                                    Game1.player.DamageMe(Position, 1, 8f);
                                }
                            }
                            if (SecondTimer % 3 == 0 && SecondTimer < 20)
                            {
                                Game1.Camera.Shake(6f, 0.97f);
                                if (SecondTimer == 3)
                                {
                                    Game1.CurrentLevel.LevelObjects.Add(new CanyonRock(new Vector3(Game1.player.Position.X, 0, Game1.Camera.Center.Y - 400)));
                                }
                                else
                                {
                                    Game1.CurrentLevel.LevelObjects.Add(new CanyonRock(new Vector3(Game1.Camera.Center.X + Game1.RandomNumber.Next(-600, 600), 0, Game1.Camera.Center.Y - 400)));
                                }
                            }
                        }

                        // After the 24th held tick the guard above fails, so frame 9 is shown once
                        // and frame 10 returns to Idle.
                        if (Frame > 9)
                        {
                            Animation = Animations.Idle;
                            Frame = 0;
                            Timer = 0;
                            SecondTimer = 0;
                        }
                    }
                }
                else if (Animation == Animations.StaffSwipe)
                {
                    Timer += gameTime.ElapsedGameTime.Milliseconds;
                    if (Timer > 70)
                    {
                        Timer = 0;
                        Frame += 1;

                        // Frame 5 throws an orb from the staff position (40, 32, 76) relative to
                        // the boss, aimed at the player.
                        if (Frame == 5)
                        {
                            Game1.makeParticleExplosion_PerfectCircle(new Vector3(Position.X + 40, 32, Position.Z + 76), Color.White, 10, Game1.RandomNumber.Next(4, 8), 0.25f, 4);
                            Game1.makeLightOrb(new Vector3(Position.X + 40, 32, Position.Z + 76), Game1.RandomNumber.Next(8, 12), 0.2f, 0, 0);
                            Game1.playSoundCue("blank123");

                            Game1.Projectiles.Add(new Orb(new Vector3(Position.X + 40, 32, Position.Z + 76), GetVelocityToPlayer(8f, 40, 76), 0, true));
                        }
                        if (Frame == 8)
                        {
                            // Setting Timer to -300 holds frame 8 for about 370 ms, since the
                            // frame only advances once Timer exceeds 70.
                            Timer = -15 * 5 * 4;
                        }
                        // Loops back to frame 4 four times, so each swipe attack throws five orbs
                        // in total.
                        if (Frame > 8)
                        {
                            if (SecondTimer < 4)
                            {
                                SecondTimer += 1;
                                Frame = 4;
                            }
                            else
                            {
                                Animation = Animations.Idle;
                                Frame = 0;
                                Timer = 0;
                                SecondTimer = 0;
                            }
                        }
                    }
                }
                else if (Animation == Animations.JumpUp)
                {
                    // Frames stop at 3, the rising pose. The boss only starts climbing after frame
                    // 1, so a jump from Idle begins with a short wind-up.
                    Timer += gameTime.ElapsedGameTime.Milliseconds;
                    if (Timer > 80)
                    {
                        Timer = 0;
                        Frame += 1;
                        if (Frame > 3)
                        {
                            Frame = 3;
                        }
                        if (Frame > 8)
                        {
                            Animation = Animations.Idle;
                            Frame = 0;
                            Timer = 0;
                            SecondTimer = 0;
                        }
                    }
                    if (Frame > 1)
                    {
                        if (Velocity.Y < 16)
                        {
                            Velocity.Y += 0.5f;
                        }
                        Position.Y += Velocity.Y;
                        // Past height 700 the boss jumps up to 900 directly above the player's
                        // ground position and starts falling at speed 16.
                        if (Position.Y > 700)
                        {
                            Position.Y = 900;
                            Animation = Animations.JumpDown;
                            Game1.playSoundCue("blank082");
                            Frame = 4;
                            Timer = 0;
                            SecondTimer = 0;
                            Velocity.Y = -16;
                            Position.X = Game1.player.Position.X;
                            Position.Z = Game1.player.Position.Z;
                        }
                    }
                }
                else if (Animation == Animations.JumpDown)
                {
                    Timer += gameTime.ElapsedGameTime.Milliseconds;
                    // Same timing as FirstJump: the frame holds at 5 while airborne and 6 after
                    // landing. After landing it either jumps again, until JumpAmount reaches 3, or
                    // returns to Idle.
                    if (Timer > 1000)
                    {
                        Timer = 0;
                        Frame += 1;
                        if (Frame > 5 && Position.Y > 4)
                        {
                            Frame = 5;
                        }
                        if (Frame > 6)
                        {
                            if (JumpAmount < 3)
                            {
                                JumpAmount += 1;
                                Animation = Animations.JumpUp;
                                Game1.playSoundCue("blank026");
                                Velocity.Y = 15 * 0.2f;
                                Frame = 1;
                            }
                            else
                            {
                                Animation = Animations.Idle;
                                Frame = 0;
                                Timer = 0;
                                SecondTimer = 0;
                            }
                        }
                    }
                    if (Velocity.Y > -20)
                    {
                        Velocity.Y -= 0.5f;
                    }
                    Position.Y += Velocity.Y;

                    if (Position.Y < 0)
                    {
                        Position.Y = 0;
                        Velocity.Y = 0;

                        // The landing hits the player if they are within 120. The check runs only
                        // once because the frame is then 6 or more.
                        if (Frame < 6)
                        {
                            Frame = 6;
                            Timer = 800;

                            Game1.Particles.Add(new T_Shockwave(Position, 32, 20, 8, 0, 0));

                            Game1.Camera.Shake(12f, 0.98f);
                            Game1.playSoundCue("blank029");
                            if (GetDistanceToPlayer() < 120)
                            {
                                Game1.player.DamageMe(Position, 1, 8f);
                            }
                        }
                    }

                }

                // Before 30 seconds of fightTimer, health cannot fall below 10: a hit leaving 8 at
                // 20 seconds is reset to 11. Later hits can finish the boss.
                if (Health < 10 && fightTimer < 30000)
                {
                    Health = 11;
                }
                // Unlike the explosion branch, the damage timer is not refilled here, so each hit
                // flashes for one 620 ms countdown.
                DamageHeight = 0;
                if (DamageTimer > 0)
                {
                    DamageTimer -= gameTime.ElapsedGameTime.Milliseconds;
                    if ((DamageTimer > 0 && DamageTimer < 80) || (DamageTimer > 160 && DamageTimer < 240) || (DamageTimer > 320 && DamageTimer < 400) || (DamageTimer > 480 && DamageTimer < 561))
                    {
                        DamageHeight = DamageOffset;
                    }
                }
                // The explosion starts on the next update, which also skips all attack logic.
                if (Health < 1)
                {
                    ExplodingTimer = 1;
                }
            }

            // The shadow fades and grows with height. At Y = 300 the alpha is 0.18 and the scale
            // 6; by Y = 750 it is invisible. Below height 2 the values are fixed at scale 4 and
            // alpha 0.3.
            shadowAlpha = 0.3f - (Position.Y / 2500);
            shadowScale = 4 + (Position.Y / 150);
            if (Position.Y < 2)
            {
                shadowScale = 4;
                shadowAlpha = 0.3f;
            }
            if (shadowAlpha < 0)
            {
                shadowAlpha = 0;
            }
            if (shadowScale < 1)
            {
                shadowScale = 1;
            }
        }
        /// <summary>
        /// Draws the body at (X, Z − Y), so height lifts it up the screen, and sorts by ground Z.
        /// Sheet rows: 0 holds idle frames and the jump strip from x 264; 48 holds staff raise plus
        /// the shadow and overlays; 96 holds the 44×64 slam frames; 160 holds the 64×64 swipe
        /// frames.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            if (Animation == Animations.Idle || Animation == Animations.PermaIdle)
            {
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + Frame * 44, TextureOffset.Y + DamageHeight, 44, 48), Color.White, 0, new Vector2(22, 36), Scale, Se, Position.Z + Zdepth);
            }
            else if (Animation == Animations.JumpDown || Animation == Animations.JumpUp || Animation == Animations.FirstJump)
            {
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(this.TextureOffset.X + 264 + Frame * 44, TextureOffset.Y + DamageHeight, 44, 48), Color.White, 0, new Vector2(22, 36), Scale, Se, Position.Z + Zdepth);
            }
            else if (Animation == Animations.StaffRaise)
            {
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(this.TextureOffset.X + Frame * 44, TextureOffset.Y + DamageHeight+48, 44, 48), Color.White, 0, new Vector2(22, 36), Scale, Se, Position.Z + Zdepth);
                // Laser frames 4 and 5 add a separate overlay region at depth +100, above the body
                // layer.
                if (Frame == 4)
                {
                    spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(this.TextureOffset.X + 484, TextureOffset.Y + DamageHeight + 48, 44, 48), Color.White, 0, new Vector2(22, 36), Scale, Se, Position.Z + Zdepth+100);
                }
                if (Frame == 5)
                {
                    spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(this.TextureOffset.X + 440, TextureOffset.Y + DamageHeight + 48, 44, 48), Color.White, 0, new Vector2(22, 36), Scale, Se, Position.Z + Zdepth+100);
                }
            }
            else if (Animation == Animations.StaffSlam)
            {
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(this.TextureOffset.X + Frame * 44, TextureOffset.Y + DamageHeight+96, 44, 64), Color.White, 0, new Vector2(22, 44), Scale, Se, Position.Z + Zdepth);
            }
            else if (Animation == Animations.StaffSwipe)
            {
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(this.TextureOffset.X + Frame * 64, TextureOffset.Y + DamageHeight+160, 64, 64), Color.White, 0, new Vector2(32, 38), Scale, Se, Position.Z + Zdepth);
            }

            // The shadow sits at the unlifted ground point. It uses the same DamageHeight row
            // shift as the body.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(this.TextureOffset.X + 396, TextureOffset.Y + DamageHeight + 48, 44, 48), Color.White * shadowAlpha, 0, new Vector2(22, 36), shadowScale, Se, 4+Zdepth);


            
            // A 1-pixel-tall strip is stretched by laserLength and rotated by laserRotation to
            // form the beam. A short cap is drawn rotated half a turn, and the end glow appears
            // only when the beam reaches its target.
            if (laserTimer > 1000)
            {
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X-laserOffset.X, (int)Position.Z-laserOffset.Y), new Rectangle(874, 273, 12, 1), Color.White, laserRotation, new Vector2(6, 1), new Vector2(3 + laserWidth, laserLength), SpriteEffects.None, Position.Z + 1 + Zdepth);
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X - laserOffset.X, (int)Position.Z - laserOffset.Y), new Rectangle(874, 269, 12, 4), Color.White, laserRotation + (float)Math.PI, new Vector2(6, 4), new Vector2(3 + laserWidth, 4), SpriteEffects.None, Position.Z + 2 + Zdepth);

                if (laserLength >= desLL)
                {
                    spriteBatch.Draw(Game1.masterTileset, new Vector2((int)laserEnd.X, (int)laserEnd.Y), new Rectangle(858, 262, 16, 16), Color.White, 0, new Vector2(8, 8), 3 + laserWidth * 2, SpriteEffects.None, Position.Z + 2 + Zdepth);
                }
            }
        }

        /// <summary>
        /// Mirrors the beam geometry from Draw using separate light regions at reduced opacity, so
        /// the lighting pass matches the drawn beam.
        /// </summary>
        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
            if (laserTimer > 1000)
            {
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X-laserOffset.X, (int)Position.Z-laserOffset.Y), new Rectangle(886, 270, 18, 1), Color.White*0.4f, laserRotation, new Vector2(9, 1), new Vector2(3 + laserWidth, laserLength), SpriteEffects.None, 1);
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X - laserOffset.X, (int)Position.Z - laserOffset.Y), new Rectangle(886, 262, 18, 8), Color.White * 0.4f, laserRotation + (float)Math.PI, new Vector2(9, 8), new Vector2(3 + laserWidth, 4), SpriteEffects.None, 1);
                if (laserLength >= desLL)
                {
                    spriteBatch.Draw(Game1.masterTileset, new Vector2((int)laserEnd.X, (int)laserEnd.Y), new Rectangle(858, 262, 16, 16), Color.White * 0.3f, 0, new Vector2(8, 8), 3 + laserWidth * 2, SpriteEffects.None, 1);
                }
            }
        }

        /// <summary>
        /// Contact hurts the player only while the boss is within 4 of the ground, not mid-jump.
        /// </summary>
        public override void PlayerCollision(string xz, int damage = 1)
        {
            if (Position.Y < 4)
            {
                Game1.player.DamageMe(Position, 1, 8f);
            }
        }
        public override void CollisionPlayer()
        {
            if (Position.Y < 4)
            {
                Game1.player.DamageMe(Position, 1, 8f);
            }
        }
        /// <summary>
        /// Each hit is capped at 3, so a 5-damage hit deals 3, and the knockback force is replaced
        /// with 0.
        /// </summary>
        public override void DamageMe(Vector3 otherPosition, int damage, float force)
        {
            if (damage > 3)
            {
                damage = 3;
            }
            base.DamageMe(otherPosition, damage, 0);

        }
        /// <summary>
        /// Clamps the damage, then goes through DamageMe, so the cap and the zero force apply here
        /// too.
        /// </summary>
        public override void UnavoidableDamage(Vector3 otherPosition, int damage, float force)
        {
            if (damage > 3)
            {
                damage = 3;
            }
            DamageMe(otherPosition, damage, force);
        }

        /// <summary>
        /// The boss reports that it cannot attack while more than 4 above the ground.
        /// </summary>
        public override bool CanAttack()
        {
            if (Position.Y > 4)
            {
                return false;
            }
            return true;
        }
    }
}
