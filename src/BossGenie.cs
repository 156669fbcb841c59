/*
 * Runs a boss enemy that waits in a looping idle until startFight, then repeats a cycle: idle for
 * a moment, glide to one of five fixed spots, then play one of three attacks (SkullFace big orbs,
 * StrikeDown orb volleys, StaffRaise beams). Which spot and which attack come next are chosen by
 * attackInt, which the Idle branch of Update increments. The shield lives in shieldOffset:
 * RemoveShield zeroes it, which lets DamageMe pass hits through and moves the sprite rows; after
 * the next glide, NewSiheld restores it. Die only starts the death sequence, which Update then
 * plays out frame by frame. Draw and Draw_Lights read the laser arrays that the StaffRaise branch
 * of Update fills.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
    /// <summary>
    /// Boss with 60 health. Hits are capped at 4 damage each, and ordinary hits are ignored while
    /// the shield is up.
    /// </summary>
    public class BossGenie : Enemy
    {
        /// <summary>
        /// Each value selects both a branch in Update and a sprite row in Draw. PermaIdle is the
        /// enum's zero value, so a new boss loops idle frames and runs no attack logic until
        /// startFight changes Animation.
        /// </summary>
        public enum Animations
        {
            PermaIdle,
            Idle,
            SkullFace,
            StrikeDown,
            NewSiheld,
            StaffRaise
        }
        public Animations Animation;
        /// <summary>
        /// Holds 242 while shielded and 0 once RemoveShield runs. Draw adds it to the
        /// source-rectangle Y, so shielded and bare frames come from different rows, and DamageMe
        /// only forwards damage when it is 0.
        /// </summary>
        int shieldOffset = 242;
        /// <summary>
        /// Stays 0 while the boss is alive. Die sets it to 1, and Update then adds one per frame,
        /// not per millisecond, to time the death sequence.
        /// </summary>
        int ExplodingTimer;
        /// <summary>
        /// Frame of an eight-frame loop drawn as a separate layer. Update advances it every 80 ms
        /// in both the gliding and the attacking branches.
        /// </summary>
        int baseFrame;
        int baseTimer;
        float posY;
        /// <summary>
        /// Attack counter. Idle increments it and picks a glide target, and on arrival the value
        /// picks the attack: 1 SkullFace, 2 StrikeDown, 3 StaffRaise, and 4 resets it to 0 and runs
        /// StrikeDown. startFight sets it to 3, so the next cycle is 4, then 1, 2, 3, 4 and so on.
        /// </summary>
        int attackInt;
        /// <summary>
        /// When true, SkullFace steps its frames backwards.
        /// </summary>
        bool reversing;
        /// <summary>
        /// Counts how many times SkullFace has bounced back from frame 2 into another forward pass.
        /// It is capped at 2 and cleared on arrival at a glide target.
        /// </summary>
        int thirdTimer;
        int laserSfxTimer;
        /// <summary>
        /// Tweened between 0 and 1 by laserTweener. Draw adds it to the beam and endpoint scales so
        /// the beams pulse in width.
        /// </summary>
        float laserWidth;
        /// <summary>
        /// Alternates 0 and 1 while a beam end is drawing dust, so a scorch mark is spawned on
        /// every second frame rather than every frame.
        /// </summary>
        int endParticleCount;
        /// <summary>
        /// True while the boss glides to movePosition. The Idle branch sets it, and it is cleared
        /// once the boss is within 32 units of the target.
        /// </summary>
        bool moveMe;
        /// <summary>
        /// Toggled at the start of each StrikeDown attack, so successive StrikeDown attacks
        /// alternate between single aimed orbs and five-orb fans.
        /// </summary>
        bool evenOrbAttack;
        /// <summary>
        /// Milliseconds since startFight (or since construction before that), scaled by TimeDelta.
        /// It only feeds the health floor near the end of Update.
        /// </summary>
        int fightTimer;
        /// <summary>
        /// Four beam slots shared by Update and the draw methods. A laserTimer of 0 means unused;
        /// StaffRaise sets it to 300 to start a beam, and it then grows by elapsed ms through the
        /// 750, 1000, 1200, 1250, 2000, 2500 and 2800 thresholds.
        /// </summary>
        int[] laserTimer = new int[4];
        /// <summary>
        /// Current drawn beam length in pixels, used as the Y scale of a one-texel-tall strip. It
        /// grows or shrinks by 32 × TimeDelta per frame.
        /// </summary>
        int[] laserLength = new int[4];
        /// <summary>
        /// Beam target point in the ground plane, with X as X and Y as the world Z.
        /// </summary>
        Vector2[] laserEnd = new Vector2[] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
        float[] laserRotation = new float[4];
        /// <summary>
        /// Desired beam length: the distance from the beam origin to laserEnd, capped at 700.
        /// </summary>
        int[] desLL = new int[4];
        /// <summary>
        /// Separate from the base tweener, so the beam pulse keeps running independently of the
        /// Scale pulse that startFight adds.
        /// </summary>
        Tweener laserTweener = new Tweener();
        /// <summary>
        /// Beams start at Position minus this in X and in Z, for example (64, 128) above and left
        /// of the boss's feet. Effects at that spot use -24 + laserOffset.Y as their height.
        /// </summary>
        Point laserOffset = new Point(64, 128);
        Vector3 movePosition = Vector3.Zero;
        /// <summary>
        /// Indices 0 and 1 are the upper pair (Z 512), 2 and 3 the lower pair (Z 768), and 4 the
        /// centre. Idle picks from 0–1 before SkullFace, from 0–3 before StrikeDown, and always 4
        /// before StaffRaise.
        /// </summary>
        Vector3[] setPositions = new Vector3[] { new Vector3(512, 0, 512), new Vector3(1152, 0, 512), new Vector3(512, 0, 768), new Vector3(1152, 0, 768), new Vector3(832, 0, 640) };
        /// <summary>
        /// Starts in PermaIdle with health 60. In the atlas case the sprite is looked up by
        /// "BossGenie.png" in TextureOffsets_Enemies; otherwise a separate texture is loaded.
        /// </summary>
        public BossGenie(Vector3 position)
        {
            Name = "BossGenie";
            Position = position;
            StartPosition = position;

            Health = 60;

            GrappleOutcome = 3;
            Zdepth += 32;

            Size = new Vector3(26, 32, 22);
            FrameSize = new Point(56, 60);
            Center = new Vector2(28, 36);
            DamageOffset = 484;

            posY = 0;

            // laserWidth rises to 1 over one second, Reflect brings it back, and Repeat loops it
            // forever. It starts here, so the pulse is already running when a beam first appears.
            laserTweener.Tween(this, new { laserWidth = 1f }, 1, 0).Ease(Ease.SineInOut).Reflect().Repeat();
            laserTweener.Tween(this, new { Scale = Scale + 0.05f }, 0.05f, 0).Ease(Ease.SineInOut).Reflect().Repeat();

            if (Game1.USE_TAOS)
                TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"];
            else
            Sprite = Game1.content.Load<Texture2D>("Sprites/Bosses/" + Name);
        }
        /// <summary>
        /// Leaves PermaIdle by jumping straight into StaffRaise with attackInt 3 and cleared laser
        /// slots, so the fight opens with the beam attack from wherever the boss stands. It also
        /// adds a slow Scale pulse on the base tweener.
        /// </summary>
        public void startFight()
        {
            tweener.Tween(this, new { Scale = Scale + 0.25f }, 0.25f, 0).Ease(Ease.SineInOut).Reflect().Repeat();
            fightTimer = 0;

            Timer = 0;
            SecondTimer = 0;
            Frame = 0;
            reversing = false;
            moveMe = false;
            thirdTimer = 0;

            attackInt = 3;
            Animation = Animations.StaffRaise;
            laserTimer = new int[4];
            laserLength = new int[4];
            laserEnd = new Vector2[] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
            laserRotation = new float[4];
            desLL = new int[4];
        }
        /// <summary>
        /// Order matters here. Tweeners and fightTimer advance first; then either the death
        /// sequence or the attack state machine runs; after that, movement, the health floor, the
        /// damage flash and the death check run every frame regardless of branch.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
            laserTweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
            // ElapsedGameTime.Milliseconds is only the 0–999 millisecond part of the frame time.
            // It is scaled by TimeDelta and truncated to an int, like every other timer in this
            // class.
            fightTimer += (int)((float)gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);

            // Once Die has fired, this branch replaces all AI. The counter ticks once per Update
            // call, so the timings below are in frames.
            if (ExplodingTimer > 0)
            {
                ExplodingTimer++;
                // On the third frame of the explosion, Die is called on every projectile in the
                // list, clearing the arena of orbs.
                if (ExplodingTimer == 3)
                {
                    for (int a = 0; a < Game1.Projectiles.Count; a++)
                        Game1.Projectiles[a].Die();
                }

                // Every tenth frame (10, 20 … 100) there is a camera shake, a burst and a sound.
                // The burst's X offset is drawn from -52..51 and its Z offset from -16..71, since
                // Next excludes its upper bound.
                if (ExplodingTimer % 10 == 0)
                {
                    Game1.Camera.Shake(12, 0.95f);
                    Game1.Particles.Add(new WhiteCircleExplosion(Position + new Vector3(Game1.RandomNumber.Next(-52, 52), Game1.RandomNumber.Next(-16, 72), 0)));
                    Game1.playSoundCue("poof");
                }
                // On frame 101 the boss is marked dead, and the reward steps follow: a chest
                // object, an item grant and the global defeat flag.
                if (ExplodingTimer > 100)
                {
                    Game1.playSoundCue("blank094");

                    Alive = false;
                    Game1.Camera.Shake(12, 0.95f);
                    Game1.Particles.Add(new SmokePuff(Position, 4, 4));
                    Game1.makeLightOrb(Position, 30, 1, 0, 4);
                    Game1.makeParticleExplosion(Position, Color.White, 100, 50, 0.5f);

                    // The chest appears at X = level width × 32, Z = 640: tiles are 64 wide, so
                    // that is the horizontal middle of the level, where CS_GenieBoss starts the boss.
                    Game1.Particles.Add(new SmokePuff(new Vector3(Game1.CurrentLevel.Width * 32, 0, 640) + new Vector3(0, 64, 0), 5, 6, true));
                    Chest chest = new Chest(new Vector3(Game1.CurrentLevel.Width * 32, 0, 640));
                    chest.IDNumber = 22;
                    Game1.CurrentLevel.LevelObjects.Add(chest);
                    Game1.player.GiveItem(EquipableItem.ItemList.HeartQ_4, true);
                    Game1.Globals.Def_BossDjinn = true;
                }

                // During the explosion the flash cycle is rerun here. DamageTimer restarts at 620
                // whenever it reaches 0, so the damage-row flicker repeats for the whole sequence.
                // The shared flash block after the branch also runs, so DamageTimer drops twice
                // per frame here.
                DamageHeight = 0;
                if (DamageTimer > 0)
                {
                    DamageTimer -= gameTime.ElapsedGameTime.Milliseconds;
                    if ((DamageTimer > 0 && DamageTimer < 80) || (DamageTimer > 160 && DamageTimer < 240) || (DamageTimer > 320 && DamageTimer < 400) || (DamageTimer > 480 && DamageTimer < 561))
                        DamageHeight = DamageOffset;
                }
                else
                    DamageTimer = 620;
            }
            else
            {
                // PermaIdle only cycles frames 0–6 every 120 ms; it never moves or attacks.
                if (Animation == Animations.PermaIdle)
                {
                    Timer += (int)((float)gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (Timer > 120)
                    {
                        Timer = 0;
                        Frame++;
                        if (Frame > 6)
                            Frame = 0;
                    }
                }
                else
                {
                    // The AI freezes while the dialogue box or the narrator still has lines
                    // queued. Movement damping still runs below.
                    if (Game1.Dialoger.DLines.Count <= 0 && Game1.Narrator.DLines.Count <= 0)
                    {
                        if (moveMe)
                        {
                            baseTimer += (int)((float)gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                            if (baseTimer > 80)
                            {
                                baseTimer = 0;
                                baseFrame++;
                                if (baseFrame > 7)
                                    baseFrame = 0;
                            }

                            // Keeps gliding until within 32 units of the target. The velocity is
                            // recomputed toward the target every frame at speed 5, so the path
                            // corrects itself after being pushed.
                            if (Vector2.Distance(PositionV2(), new Vector2(movePosition.X, movePosition.Z)) > 32)
                            {
                                Timer += (int)((float)gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                                if (Timer > 120)
                                {
                                    Timer = 0;
                                    Frame++;
                                    if (Frame > 6)
                                        Frame = 0;
                                }
                    
                                float a = VectorToAngle(new Vector2(movePosition.X - this.Position.X, movePosition.Z - this.Position.Z));
                                Vector2 vel = AngleToVector(a) * 5;
                                Velocity = new Vector3(vel.X, 0, vel.Y);
                            }
                            else
                            {
                                // On arrival, all animation counters are cleared so the next
                                // animation starts from frame 0 and its loop counts start at zero.
                                Timer = 0;
                                SecondTimer = 0;
                                Frame = 0;
                                reversing = false;
                                moveMe = false;
                                thirdTimer = 0;

                                // If the shield was knocked off, the boss first plays NewSiheld to
                                // restore it. That branch then starts the attack using the same
                                // attackInt mapping.
                                if (shieldOffset == 0)
                                    Animation = Animations.NewSiheld;
                                else
                                {
                                    if (attackInt == 1)
                                        Animation = Animations.SkullFace;
                                    else if (attackInt == 2)
                                        Animation = Animations.StrikeDown;
                                    else if (attackInt == 3)
                                    {
                                        // StaffRaise needs all four beam slots cleared, otherwise
                                        // old timers and lengths would carry leftover beams into
                                        // the new attack.
                                        Animation = Animations.StaffRaise;
                                        laserTimer = new int[4];
                                        laserLength = new int[4];
                                        laserEnd = new Vector2[] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                                        laserRotation = new float[4];
                                        desLL = new int[4];
                                    }
                                    else if (attackInt == 4)
                                    {
                                        attackInt = 0;
                                        Animation = Animations.StrikeDown;
                                    }
                                }

                            }
                        }
                        else
                        if (DamageTimer < 250)
                        {
                            baseTimer += (int)((float)gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                            if (baseTimer > 80)
                            {
                                baseTimer = 0;
                                baseFrame++;
                                if (baseFrame > 7)
                                    baseFrame = 0;
                            }

                            // Idle advances a frame every 120 ms and counts those steps in
                            // SecondTimer. On the seventh step (roughly 840 ms) it increments
                            // attackInt, sets moveMe and picks the next spot. For example,
                            // attackInt 0 becomes 1, and the boss heads to setPositions[0] or [1]
                            // for SkullFace.
                            if (Animation == Animations.Idle)
                            {
                                Timer += (int)((float)gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                                if (Timer > 120)
                                {
                                    Timer = 0;
                                    Frame++;
                                    if (Frame > 6)
                                        Frame = 0;

                                    SecondTimer++;
                                    if (SecondTimer > 6)
                                    {
                                        SecondTimer = 0;
                                        Frame = 0;
                                        reversing = false;
                                        attackInt++;

                                        moveMe = true;
                                        if (attackInt == 1)
                                            movePosition = setPositions[Game1.RandomNumber.Next(2)];


                                        else if (attackInt == 2)
                                            movePosition = setPositions[Game1.RandomNumber.Next(4)];
                                        else if (attackInt == 3)
                                            movePosition = setPositions[4];
                                        else if (attackInt == 4)
                                            movePosition = setPositions[Game1.RandomNumber.Next(4)];
                                    }
                                }
                            }
                            else if (Animation == Animations.SkullFace)
                            {
                                // SkullFace runs at 80 ms per frame. It climbs to frame 9, then
                                // bounces between frames 7 and 8 while SecondTimer counts to 6,
                                // firing a big orb when SecondTimer hits 2. It then plays
                                // backwards from 6.
                                Timer += (int)((float)gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                                if (Timer > 80)
                                {
                                    Timer = 0;

                                    if (reversing)
                                        Frame--;
                                    else
                                        Frame++;

                                    // On the way back, reaching frame 2 restarts the forward pass
                                    // while thirdTimer is below 2. That gives three forward
                                    // passes, and so three big orbs, per SkullFace attack.
                                    if (reversing && Frame == 2 && thirdTimer < 2)
                                    {
                                        thirdTimer++;
                                        reversing = false;
                                        SecondTimer = 0;
                                    }
                                    if (Frame > 8 && SecondTimer < 6)
                                    {
                                        Frame = 7;
                                        SecondTimer++;
                                        if (SecondTimer == 2)
                                        {
                                            Vector3 pos = Position + new Vector3(0, 0, 8);

                                            Game1.makeParticleExplosion(pos, Color.White, 20, 20, 0.5f);
                                            Game1.makeLightOrb(pos, 20, 0.5f, 0, 1);
                                            Game1.makeRadialLight(pos, Color.White, 10, 1, 0, 0.1f);
                                            Game1.playSoundCue("blank188");
                                            Game1.fadeController.flashScreen_Lights(Color.White, null, 0, 0.8f, 0.4f, true, 1);
                                            Game1.Camera.Shake(12, 0.95f);

                                            Game1.Projectiles.Add(new B_GenieOrbBig(pos, GetVelocityToPlayer(), 0, 4));
                                        }
                                    }
                                    // This only triggers once SecondTimer has reached 6. Before
                                    // that, the block above has already pulled Frame back to 7.
                                    if (Frame > 8)
                                    {
                                        Frame = 6;
                                        reversing = true;
                                    }
                                    // The reverse pass runs down to -1; that is clamped back to 0
                                    // and the boss returns to Idle.
                                    if (Frame < 0)
                                    {
                                        Frame = 0;
                                        SecondTimer = 0;
                                        Animation = Animations.Idle;
                                    }
                                }
                            }
                            else if (Animation == Animations.NewSiheld)
                            {
                                // NewSiheld plays frames 0–11 at 80 ms each, with a sound on frame
                                // 10. After frame 11 the shield row comes back (shieldOffset 242),
                                // and the attack picked by attackInt starts.
                                Timer += (int)((float)gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                                if (Timer > 80)
                                {
                                    Timer = 0;

                                    Frame++;
                                    if (Frame == 10)
                                        Game1.playSoundCue("poof");
                                    if (Frame > 11)
                                    {
                                        Frame = 0;
                                        SecondTimer = 0;
                                        shieldOffset = 242;

                                        if (attackInt == 1)
                                            Animation = Animations.SkullFace;
                                        else if (attackInt == 2)
                                            Animation = Animations.StrikeDown;
                                        else if (attackInt == 3)
                                        {
                                            Animation = Animations.StaffRaise;
                                            laserTimer = new int[4];
                                            laserLength = new int[4];
                                            laserEnd = new Vector2[] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                                            laserRotation = new float[4];
                                            desLL = new int[4];
                                        }
                                        else
                                        {
                                            attackInt = 0;
                                            Animation = Animations.StrikeDown;
                                        }
                                    }
                                }
                            }
                            else if (Animation == Animations.StaffRaise)
                            {
                                // StaffRaise runs at 70 ms per frame. Frame 1 arms the beam slot
                                // numbered by SecondTimer, and frame 8 flashes and sets Timer to
                                // -1500, holding that frame about 1570 ms. Frame 9 then either
                                // loops to arm the next slot or holds at 8.
                                Timer += (int)((float)gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                                if (Timer > 70)
                                {
                                    Timer = 0;

                                    Frame++;
                                    if (Frame == 1)
                                    {
                                        if (SecondTimer == 0)
                                            laserTimer[0] = 300;
                                        else if (SecondTimer == 1)
                                            laserTimer[1] = 300;
                                        else if (SecondTimer == 2)
                                            laserTimer[2] = 300;
                                        else if (SecondTimer == 3)
                                            laserTimer[3] = 300;
                                    }

                                    if (Frame == 8)
                                    {
                                        // A negative Timer means the next frame step needs about
                                        // 1570 ms instead of 70. Together with the other steps,
                                        // that spaces beam starts roughly 2.2 s apart.
                                        Timer = -1500;
                                        Vector3 pos = new Vector3(Position.X - laserOffset.X, -24 + laserOffset.Y, Position.Z);

                                        Game1.makeParticleExplosion(pos, Color.White, 20, 20, 0.5f);
                                        Game1.makeLightOrb(pos, 20, 0.5f, 0, 1);
                                        Game1.makeRadialLight(pos, Color.White, 10, 1, 0, 0.1f);
                                        Game1.playSoundCue("blank188");
                                        Game1.fadeController.flashScreen_Lights(Color.White, null, 0, 0.8f, 0.4f, true, 1);
                                        Game1.Camera.Shake(12, 0.95f);
                                    }

                                    if (Frame > 8)
                                    {
                                        // The attack ends only when the last beam (slot 3) is
                                        // older than 2000 ms and has retracted to under 4 pixels.
                                        // Until then, Frame is held at 8 once all four slots
                                        // (SecondTimer 0–3) have been armed.
                                        if (laserTimer[3] > 2000 && laserLength[3] < 4)
                                        {
                                            Frame = 0;
                                            SecondTimer = 0;
                                            Animation = Animations.Idle;
                                            laserTimer = new int[4];
                                            laserLength = new int[4];
                                            laserEnd = new Vector2[] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                                            laserRotation = new float[4];
                                            desLL = new int[4];
                                        }
                                        else
                                        {
                                            if (SecondTimer > 2)
                                                Frame = 8;
                                            else
                                            {
                                                Frame = 0;
                                                SecondTimer++;
                                            }
                                        }
                                    }
                                }

                                #region LaserShit

                                // While slot 0 is visible (over 1000 ms), a sound and a small
                                // light at the beam origin repeat every 225 ms.
                                if (laserTimer[0] > 1000)
                                {
                                    laserSfxTimer += (int)((float)gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                                    if (laserSfxTimer > 225)
                                    {
                                        laserSfxTimer = 0;
                                        Game1.playSoundCue("blank123");
                                        Game1.makeLightOrb(new Vector3(Position.X - laserOffset.X, -24 + laserOffset.Y, Position.Z), 8, 0.5f, 0, 1);

                                    }
                                }

                                // Each armed slot ages by elapsed ms. Up to 2500 ms its end tracks
                                // the player; after that it stops moving, and it only retracts
                                // once slot 3 passes 2800 ms, so all four beams stay up until the
                                // last one has had its turn.
                                for (int a = 0; a < 4; a++)
                                {
                                    if (laserTimer[a] > 0)
                                    {
                                        laserTimer[a] += (int)((float)gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                                        int thingy = 2500;

                                        if (laserTimer[a] > thingy)
                                        {
                                            if (laserTimer[3] > thingy + 300)
                                            {
                                                if (laserLength[a] > 0)
                                                    laserLength[a] -= (int)(32 * Game1.TimeDelta);
                                                else
                                                    laserLength[a] = 0;
                                            }
                                        }
                                        else
                                        {
                                            // For the first 750 ms the end point snaps to the
                                            // player's ground position every frame. From 750 to
                                            // 1250 ms it stays frozen, which gives the player a
                                            // window to step away.
                                            if (laserTimer[a] < 750)
                                                laserEnd[a] = Game1.player.PositionV2();

                                            // After 1250 ms the end point creeps toward the player
                                            // at 3 units per frame (scaled by TimeDelta). It stops
                                            // once within 16 units so it does not jitter on top of
                                            // the player.
                                            if (laserTimer[a] > 1250)
                                            {
                                                float angle = VectorToAngle(new Vector2(Game1.player.Position.X - laserEnd[a].X, Game1.player.Position.Z - laserEnd[a].Y));
                                                Vector2 vel = AngleToVector(angle) * 3;
                                                if ((int)Vector2.Distance(Game1.player.PositionV2(), laserEnd[a]) > 16)
                                                {
                                                    laserEnd[a].X += vel.X * Game1.TimeDelta;
                                                    laserEnd[a].Y += vel.Y * Game1.TimeDelta;
                                                }
                                            }

                                            // From 1000 ms on, the beam is shown and measured. If
                                            // the end point is more than 700 from the origin, it
                                            // is pulled back along the same angle; for example, an
                                            // origin at (768, 512) and an end at (1568, 512) give
                                            // a new end of (1468, 512) and desLL 700.
                                            if (laserTimer[a] > 1000)
                                            {
                                                desLL[a] = (int)Vector2.Distance(new Vector2(Position.X - laserOffset.X, Position.Z - laserOffset.Y), laserEnd[a]);
                                                if (desLL[a] > 700)
                                                {
                                                    laserRotation[a] = VectorToAngle(new Vector2(laserEnd[a].X - (Position.X - laserOffset.X), laserEnd[a].Y - (Position.Z - laserOffset.Y)));
                                                    laserEnd[a] = new Vector2(Position.X - laserOffset.X, Position.Z - laserOffset.Y) + AngleToVector(laserRotation[a]) * 700;
                                                    desLL[a] = (int)Vector2.Distance(new Vector2(Position.X - laserOffset.X, Position.Z - laserOffset.Y), laserEnd[a]);
                                                }

                                                // The drawn length grows 32 × TimeDelta per frame
                                                // until it meets or passes desLL, and is then
                                                // clamped to desLL.
                                                if (laserLength[a] < desLL[a])
                                                {
                                                    laserLength[a] += (int)(32 * Game1.TimeDelta);
                                                }

                                                // Once the beam has reached its end, dust is thrown
                                                // every frame, and after 1250 ms a scorch mark is
                                                // left every second frame.
                                                if (laserLength[a] >= desLL[a])
                                                {
                                                    laserLength[a] = desLL[a];

                                                    Game1.Particles.Add(new P_Dust(new Vector3(laserEnd[a].X + Game1.RandomNumber.Next(-12, 12), 0, laserEnd[a].Y + Game1.RandomNumber.Next(-12, 12)), new Vector3(Game1.RandomFloat(-200, 200, 100), Game1.RandomFloat(20, 200, 100), Game1.RandomFloat(-100, 100, 100)), new Vector3(2, 0, 2), Color.White, 1, 0));
                                                    endParticleCount++;
                                                    if (endParticleCount > 1)
                                                    {
                                                        endParticleCount = 0;

                                                        if (laserTimer[a] > 1250)
                                                        Game1.Particles.Add(new ScorchMark(new Vector3(laserEnd[a].X, 0, laserEnd[a].Y)));
                                                    }
                                                }

                                                laserRotation[a] = VectorToAngle(new Vector2(laserEnd[a].X - (Position.X - laserOffset.X), laserEnd[a].Y - (Position.Z - laserOffset.Y)));
                                            }
                                        }
                                    }


                                    // After 1200 ms, the segment from the beam origin to laserEnd
                                    // is tested against the player's rectangle. A hit deals 1
                                    // damage with force 8 and jumps a younger beam to 2000 ms,
                                    // leaving only about 500 ms before it stops tracking.
                                    if (laserTimer[a] > 1200 && LineIntersectsRect(new Point((int)Position.X - laserOffset.X, (int)Position.Z - laserOffset.Y), new Point((int)laserEnd[a].X, (int)laserEnd[a].Y), Game1.player.GetRectangle()))
                                    {
                                        Game1.player.DamageMe(Position, 1, 8);
                                        if (laserTimer[a] < 2000)
                                            laserTimer[a] = 2000;
                                    }
                                }

                                #endregion
                            }
                            else if (Animation == Animations.StrikeDown)
                            {
                                // StrikeDown runs at 80 ms per frame. It fires a volley on frame
                                // 8, then loops frames 6–11 while SecondTimer counts 0 to 5,
                                // giving six volleys. It returns to Idle when Frame passes 12.
                                Timer += (int)((float)gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                                if (Timer > 80)
                                {
                                    Timer = 0;

                                    Frame++;

                                    // Frame 1 is only reached once per StrikeDown attack, because
                                    // the loop restarts at frame 6. So the orb mode flips once per
                                    // attack, not once per volley.
                                    if (Frame == 1)
                                    {
                                        if (evenOrbAttack)
                                            evenOrbAttack = false;
                                        else
                                            evenOrbAttack = true;
                                    }

                                    if (Frame == 8)
                                    {
                                        Game1.makeLightOrb(Position + new Vector3(-52, 0, 116), 8, 0.25f, 0, 4);

                                        Vector3 pos = Position + new Vector3(-30, 0, 115);

                                        Game1.makeParticleExplosion(pos, Color.White, 20, 20, 0.5f);
                                        Game1.makeLightOrb(pos, 20, 0.5f, 0, 1);
                                        Game1.makeRadialLight(pos, Color.White, 10, 1, 0, 0.1f);
                                        Game1.playSoundCue("blank184");

                                        // Single-orb mode aims straight at the player at speed 3,
                                        // nudged by volley: 0 and 3 aim straight, 1 aims -0.3 rad,
                                        // 2 aims +0.3, 4 aims -0.6 and 5 aims +0.6.
                                        if (!evenOrbAttack)
                                        {
                                            float a = VectorToAngle(new Vector2(Game1.player.Position.X - this.Position.X, Game1.player.Position.Z - this.Position.Z));
                                            if (SecondTimer == 1)
                                                a -= 0.3f;
                                            if (SecondTimer == 2)
                                                a += 0.3f;

                                            if (SecondTimer == 4)
                                                a -= 0.6f;
                                            if (SecondTimer == 5)
                                                a += 0.6f;

                                            Vector2 vel = AngleToVector(a) * 3;
                                            Game1.Projectiles.Add(new B_GenieOrb(pos, new Vector3(vel.X, 0, vel.Y)));
                                        }
                                        else
                                        {
                                            // Fan mode fires five orbs at speed 6, at offsets of
                                            // ±0.3, ±0.6 and 0 around the player angle, with
                                            // volleys 1 and 3 shifting the whole fan by -0.3 and
                                            // +0.3. The inner pair starts 1.5 steps ahead and the
                                            // centre orb 3 steps ahead, so the fan leaves
                                            // staggered.
                                            float a = GetRotationToPlayer();
                                            if (SecondTimer == 1)
                                                a -= 0.3f;
                                            if (SecondTimer == 3)
                                                a += 0.3f;
                                            

                                            Vector2 vel = AngleToVector(a - 0.3f) * 6;
                                            Projectile G1 = new B_GenieOrb(pos + new Vector3(vel.X, 0, vel.Y) * 1.5f, new Vector3(vel.X, 0, vel.Y), 1);
                                            vel = AngleToVector(a + 0.3f) * 6;
                                            Projectile G2 = new B_GenieOrb(pos + new Vector3(vel.X, 0, vel.Y) * 1.5f, new Vector3(vel.X, 0, vel.Y), 1);

                                            vel = AngleToVector(a - 0.6f) * 6;
                                            Projectile G3 = new B_GenieOrb(pos, new Vector3(vel.X, 0, vel.Y), 1);
                                            vel = AngleToVector(a + 0.6f) * 6;
                                            Projectile G4 = new B_GenieOrb(pos, new Vector3(vel.X, 0, vel.Y), 1);
                                            vel = AngleToVector(a) * 6;
                                            Projectile G5 = new B_GenieOrb(pos + new Vector3(vel.X, 0, vel.Y) * 3, new Vector3(vel.X, 0, vel.Y), 1);

                                            Game1.Projectiles.Add(G1);
                                            Game1.Projectiles.Add(G2);
                                            Game1.Projectiles.Add(G5);
                                            Game1.Projectiles.Add(G3);
                                            Game1.Projectiles.Add(G4);
                                        }
                                    }

                                    // Frame 12 jumps back to 6 for another volley while
                                    // SecondTimer is under 5. After the sixth volley it falls
                                    // through, reaches 13 and ends the attack.
                                    if (Frame > 11 && SecondTimer < 5)
                                    {
                                        Frame = 6;
                                        SecondTimer++;
                                    }
                                    if (Frame > 12)
                                    {
                                        Frame = 0;
                                        SecondTimer = 0;
                                        Animation = Animations.Idle;
                                    }
                                }
                            }
                        }
                    }
                }

            }
            // Every frame, in every branch, velocity is damped and DamageVelocity is cleared, so
            // hits never knock the boss back. Position then moves in X and Z only.
            VelocityToZero(0.4f);
            DamageVelocity = Vector3.Zero;
            Position.X += Velocity.X * Game1.TimeDelta;
            Position.Z += Velocity.Z * Game1.TimeDelta;

            // For the first 50000 ms of fightTimer, health under 10 is reset to 15–24 (Next(10)
            // gives 0–9), which keeps the fight going at least that long.
            if (Health < 10 && fightTimer < 50000)
                Health = 15 + Game1.RandomNumber.Next(10);

            // Shared damage flash. While DamageTimer counts down, it switches to the damage rows
            // (DamageOffset, 484 pixels lower) in the windows 0–80, 160–240, 320–400 and 480–561
            // ms, making the boss blink.
            DamageHeight = 0;
            if (DamageTimer > 0)
            {
                DamageTimer -= gameTime.ElapsedGameTime.Milliseconds;
                if ((DamageTimer > 0 && DamageTimer < 80) || (DamageTimer > 160 && DamageTimer < 240) || (DamageTimer > 320 && DamageTimer < 400) || (DamageTimer > 480 && DamageTimer < 561))
                    DamageHeight = DamageOffset;
            }

            // The check runs after the health floor, so it only fires once the floor no longer
            // applies or a frame's damage overshoots it.
            if (Health < 1)
                Die();

        }
        /// <summary>
        /// Draws the body from the row for the current animation, then the baseFrame layer just
        /// behind it, then a fixed sprite at depth 5 without posY, then the beams during
        /// StaffRaise.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            // Idle frames are 56 pixels wide, starting at the sheet origin. SkullFace starts 392
            // pixels in, which is seven idle frames across. The other animations use their own
            // frame sizes and rows, with Center shifted to keep their pivot lined up.
            if (Animation == Animations.Idle || Animation == Animations.PermaIdle)
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)posY), new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y + DamageHeight + shieldOffset, FrameSize.X, FrameSize.Y), Color.White, 0, Center, Scale, Se, Position.Z + Zdepth);
            else if (Animation == Animations.SkullFace)
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)posY), new Rectangle(TextureOffset.X + 392 + Frame * FrameSize.X, TextureOffset.Y + DamageHeight + shieldOffset, FrameSize.X, FrameSize.Y), Color.White, 0, Center, Scale, Se, Position.Z + Zdepth);
            else if (Animation == Animations.StrikeDown)
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)posY), new Rectangle(TextureOffset.X + Frame * 68, TextureOffset.Y + DamageHeight + shieldOffset + 60, 68, 65), Color.White, 0, Center + new Vector2(13, -6), Scale, Se, Position.Z + Zdepth);
            else if (Animation == Animations.NewSiheld)
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)posY), new Rectangle(TextureOffset.X + Frame * 66, TextureOffset.Y + DamageHeight + shieldOffset + 125, 66, 49), Color.White, 0, Center + new Vector2(-5, -6), Scale, Se, Position.Z + Zdepth);
            else if (Animation == Animations.StaffRaise)
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)posY), new Rectangle(TextureOffset.X + Frame * 66, TextureOffset.Y + DamageHeight + shieldOffset + 174, 66, 68), Color.White, 0, Center + new Vector2(10, 11), Scale, Se, Position.Z + Zdepth);

            // This layer's row ignores shieldOffset, so it looks the same with or without the
            // shield. Its depth sits one below the body so it draws behind it.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)posY), new Rectangle(TextureOffset.X + 608 + baseFrame * 22, TextureOffset.Y + DamageHeight + 179, 22, 19), Color.White, 0, new Vector2(11, 1), Scale, Se, Position.Z - 1 + Zdepth);

            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + 800, TextureOffset.Y + 176, FrameSize.X, FrameSize.Y), Color.White, 0, Center, Scale, Se, 5 + Zdepth);

            // Beams are drawn only during StaffRaise, and only for slots older than 1000 ms. Depth
            // rises with the slot index so later beams layer over earlier ones.
            if (Animation == Animations.StaffRaise)
            {
                for (int a = 0; a < 4; a++)
                {
                    if (laserTimer[a] > 1000)
                    {
                        // Only slot 0 draws the glow at the beam origin, scaled by the laserWidth
                        // pulse, so stacked beams do not stack the glow.
                        if (a == 0)
                            spriteBatch.Draw(Sprite, new Vector2((int)Position.X - laserOffset.X, (int)Position.Z - laserOffset.Y), new Rectangle(TextureOffset.X + 608, TextureOffset.Y + 208, 16, 16), Color.White * 0.8f, 0, new Vector2(8, 8), new Vector2(Scale + laserWidth * 2, Scale + laserWidth * 2), Se, Position.Z + Zdepth + 16);
                        // The beam is a 12 × 1 texel strip stretched to laserLength in Y and 3 +
                        // laserWidth in X, and rotated by laserRotation about its top centre. The
                        // cap piece is turned half a turn to face the other way.
                        spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X - laserOffset.X, (int)Position.Z - laserOffset.Y), new Rectangle(874, 273, 12, 1), Color.White, laserRotation[a], new Vector2(6, 1), new Vector2(3 + laserWidth, laserLength[a]), SpriteEffects.None, Position.Z + 1 + a + Zdepth);
                        spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X - laserOffset.X, (int)Position.Z - laserOffset.Y), new Rectangle(874, 269, 12, 4), Color.White, laserRotation[a] + (float)Math.PI, new Vector2(6, 4), new Vector2(3 + laserWidth, 4), SpriteEffects.None, Position.Z + 2 + a + Zdepth);

                        // The end splash only appears once the beam has reached its full length.
                        if (laserLength[a] >= desLL[a])
                            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)laserEnd[a].X, (int)laserEnd[a].Y), new Rectangle(858, 262, 16, 16), Color.White, 0, new Vector2(8, 8), 3 + laserWidth * 2, SpriteEffects.None, Position.Z + 2 + a + Zdepth);
                    }
                }
            }
        }
        /// <summary>
        /// Light pass for the beams: the same origin, rotation and lengths as Draw, with wider
        /// 18-texel strips at 40% (and the end at 30%) on a flat depth of 1. It checks only the
        /// slot timers, not Animation.
        /// </summary>
        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
            for (int a = 0; a < 4; a++)
            {
                if (laserTimer[a] > 1000)
                {
                    spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X - laserOffset.X, (int)Position.Z - laserOffset.Y), new Rectangle(886, 270, 18, 1), Color.White * 0.4f, laserRotation[a], new Vector2(9, 1), new Vector2(4 + laserWidth, laserLength[a]), SpriteEffects.None, 1);
                    spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X - laserOffset.X, (int)Position.Z - laserOffset.Y), new Rectangle(886, 262, 18, 8), Color.White * 0.4f, laserRotation[a] + (float)Math.PI, new Vector2(9, 8), new Vector2(4 + laserWidth, 4), SpriteEffects.None, 1);

                    if (laserLength[a]>=desLL[a]) spriteBatch.Draw(Game1.masterTileset, new Vector2((int)laserEnd[a].X, (int)laserEnd[a].Y), new Rectangle(858, 262, 16, 16), Color.White * 0.3f, 0, new Vector2(8, 8), 4 + laserWidth * 2, SpriteEffects.None, 1);
                }
            }
        }
        /// <summary>
        /// Works only while the shield is up. It clears shieldOffset, resets the animation timers
        /// to frame 5, and throws a shield particle from 64 units up, in the direction the player
        /// faces.
        /// </summary>
        public void RemoveShield()
        {
            if (shieldOffset != 0)
            {
                Game1.playSoundCue("unlock");
                DamageMe(Position, 1, 0);
                shieldOffset = 0;
                Timer = 0;
                Frame = 5;
                SecondTimer = 0;

                Game1.Particles.Add(new P_GenieShield(new Vector3((int)Position.X, 64, (int)Position.Z + 16), Game1.player.Direction));
            }
        }
        /// <summary>
        /// Stops the music and starts the explosion sequence. Because ExplodingTimer is only set
        /// when it is 0, further calls do not restart the sequence.
        /// </summary>
        public override void Die()
        {
            Game1.SwitchBGMusic("stop", 0.01f, 1);

            if (ExplodingTimer == 0)
                ExplodingTimer = 1;
        }
        /// <summary>
        /// Caps each hit at 4 and forwards it only when the shield is off, so ordinary hits do
        /// nothing to a shielded boss.
        /// </summary>
        public override void DamageMe(Vector3 otherPosition, int damage, float force)
        {
            if (damage > 4) damage = 4;
            if (shieldOffset == 0)
                base.DamageMe(otherPosition, damage, force);
        }
        /// <summary>
        /// Also capped at 4, but with no shield check, so this path damages the boss even while
        /// shielded.
        /// </summary>
        public override void UnavoidableDamage(Vector3 otherPosition, int damage, float force)
        {
            if (damage > 4) damage = 4;
            base.UnavoidableDamage(otherPosition, damage, force);
        }
    }
}
