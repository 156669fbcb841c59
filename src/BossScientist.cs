/*
 * Runs a scripted boss fight in which a single Animation value picks which timer-driven branch of
 * Update runs each frame. Within a branch, Frame and SecondTimer count the animation's frames and
 * repeats. When a branch ends it calls InitAnimation, which resets those counters and turns the
 * boss to face the player, and Idle and IdleHyde use the attackInt counter to choose the next
 * attack in a fixed order. startBalls queues a timed tween script that moves two orbs and sets
 * ballStage, which Update reads to grow, aim and hit with the laser between them, and which Draw
 * and Draw_Lights read to render it. Die only starts an explosion countdown; Update plays it out
 * and then grants the reward and changes the level.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using BlossomTales2;
#endregion

namespace BlossomTales2
{
    public class BossScientist : Enemy
    {
        /// <summary>
        /// Draw chooses a sprite-sheet region from this value. Update has no branch for FaceBack,
        /// and it skips PermaIdle entirely, so in either state the boss only stands and is drawn.
        /// </summary>
        private enum Animations { PermaIdle, Idle, Jump, Walk, ThrowBottle, DrinkPotion, TransformHyde, TransformJekyl, ShootSide, ShootDown, RaiseArms, IdleHyde, WalkHyde, GroundPound, Dazed, FaceBack };

        /// <summary>
        /// bottleType is 0 or 1, chosen again for each throw. ExplodingTimer stays 0 while the
        /// fight runs; Die sets it to 1, and Update then adds one per call.
        /// </summary>
        private int bottleType, ExplodingTimer;
        /// <summary>
        /// FaceBack keeps the boss still until StartFight switches it to Idle.
        /// </summary>
        private BossScientist.Animations Animation = BossScientist.Animations.FaceBack;
        /// <summary>
        /// Both values are recomputed at the end of every Update from the current height,
        /// Position.Y.
        /// </summary>
        private float shadowScale, shadowAlpha;
        /// <summary>
        /// laserLength moves toward desLL by 24 per update, scaled by TimeDelta. desLL is the
        /// on-screen distance between the two orbs.
        /// </summary>
        private int laserTimer, laserLength, desLL;
        private float laserRotation;
        private Vector2 laserEnd = Vector2.Zero;
        private Tweener laserTweener = new Tweener();
        private Point laserOffset = new Point(6, 34);
        /// <summary>
        /// laserWidth swings between 0 and 0.4 and is added to the beam's horizontal scale so the
        /// beam pulses. oldz holds the Z at take-off, which the jump uses to pick its landing row.
        /// </summary>
        private float laserWidth, oldz;
        /// <summary>
        /// The orbs are kept as separate float fields because the tweener animates members named in
        /// anonymous objects. Each orb is drawn at screen Y = Z - Y, so Y is its height. jumpStage
        /// 0 means rising and 1 means falling. ballStage 0 means idle, 1 means the orbs are moving,
        /// 2 means the laser is on and can hurt, and 3 means the laser is shrinking.
        /// </summary>
        private float orb1X = 0, orb1Y = 0, orb1Z = 0, orb2X, orb2Y, orb2Z; private int jumpStage, ballStage;
        /// <summary>
        /// This stores the charge velocity reversed, so HitSomething can bounce the boss back the
        /// way it came.
        /// </summary>
        private Vector3 oldVel = Vector3.Zero;
        /// <summary>
        /// attackInt starts at -1 so the first increment in Idle selects attack 0. fightTimer
        /// counts milliseconds since StartFight, scaled by TimeDelta.
        /// </summary>
        private int attackInt = -1, fightTimer;
        /// <summary>
        /// These are the orbs' home positions, where they start and where startBalls returns them.
        /// Each is 56 above the ground.
        /// </summary>
        private Vector3[] orbPositions = new Vector3[] { new Vector3(416, 56, 212), new Vector3(988, 56, 212) };
        /// <summary>
        /// These are the arena edges used as jump landing spots: X 384 to 1024, and Z 385 to 608.
        /// </summary>
        private int minX = 12 * 32, maxX = 1024;
        private int minY = 12 * 32 + 1, maxY = 19 * 32;

        public BossScientist(Vector3 position)
        {
            // The health refill in Update keeps the boss alive during the first minute, however
            // low this falls.
            Health = 100;
            Name = "BossScientist";
            Position = position;
            StartPosition = position;
            Size = new Vector3(18, 18, 16);
            // Draw adds this to the source rectangle's Y whenever DamageHeight is set, which
            // switches to a second copy of the sheet to show the hit flash.
            DamageOffset = 462;
            GrappleOutcome = 0;
            FrameSize = new Point(48, 32);
            Center = new Vector2(24, 26);
            orb1X = orbPositions[0].X; orb1Y = orbPositions[0].Y; orb1Z = orbPositions[0].Z;
            orb2X = orbPositions[1].X; orb2Y = orbPositions[1].Y; orb2Z = orbPositions[1].Z;
            // With USE_TAOS the sprite comes from an atlas offset keyed by file name; otherwise a
            // separate texture is loaded and TextureOffset keeps its existing value.
            if (Game1.USE_TAOS) TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"];
            else Sprite = Game1.content.Load<Texture2D>("Sprites/Bosses/" + Name);
            // The width tween lasts 0.05 s; Reflect with Repeat(-1) makes it swing back and forth
            // for as long as laserTweener is updated.
            laserTweener.Tween(this, new { laserWidth = 0.4f }, 0.05f, 0.0f).Ease(Ease.SineInOut).Reflect().Repeat(-1);
        }

        /// <summary>
        /// Setting Idle lets Update's attack cycle run. Resetting fightTimer restarts the 60-second
        /// window in which low health is refilled.
        /// </summary>
        public void StartFight()
        {
            this.Animation = Animations.Idle;
            fightTimer = 0;
        }

        /// <summary>
        /// PermaIdle takes the boss out of Update's attack logic while Draw keeps showing the idle
        /// frames.
        /// </summary>
        public void Turn()
        {
            this.Animation = Animations.PermaIdle;
        }

        public override void Update(GameTime gameTime)
        {
            // The general tweener runs on real seconds, while the laser pulse is scaled by
            // TimeDelta along with fightTimer.
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
            laserTweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
            fightTimer += (int)((float)gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
            // During the death sequence the attack logic is skipped and the counter advances once
            // per Update call, not per millisecond.
            if (ExplodingTimer > 0)
            {
                ExplodingTimer++;
                // On the third call every live projectile is killed, so nothing the boss fired can
                // land after defeat.
                if (ExplodingTimer == 3)
                {
                    for (int i = 0; i < Game1.Projectiles.Count; i++)
                        Game1.Projectiles[i].Die();
                }
                // Every tenth call shakes the camera and adds an explosion at a random offset, X
                // from -52 to 51 and Y from -16 to 71 around the boss.
                if (ExplodingTimer % 10 == 0)
                {
                    Game1.Camera.Shake(8, 0.95f);
                    Game1.Particles.Add(new WhiteCircleExplosion(Position + new Vector3(Game1.RandomNumber.Next(-39 - 13, 39 + 13), Game1.RandomNumber.Next(-16, 72), 0)));
                    Game1.playSoundCue("poof");
                }
                // Once the counter passes 100, the boss is marked dead. A chest, a heart item and
                // the defeated flag are granted, two collision cells are opened, and smoke covers
                // both orbs.
                if (ExplodingTimer > 100)
                {
                    Game1.playSoundCue("blank094");
                    Alive = false;
                    Game1.Camera.Shake(12,0.95f);
                    Game1.Particles.Add(new SmokePuff(Position, 4, 4, false));
                    Game1.makeLightOrb(Position, 30, 1, 0, 4);
                    Game1.makeParticleExplosion(Position, Color.White, 100, 50, 0.5f);
                    Chest c = new Chest(new Vector3(Game1.CurrentLevel.Width * 32, 700, 448));
                    c.IDNumber = 23;
                    Game1.CurrentLevel.LevelObjects.Add(c);
                    Game1.player.GiveItem(EquipableItem.ItemList.HeartQ_4, true);
                    Game1.Globals.Def_BossScientist = true;
                    Game1.CurrentLevel.Grid_Collision[11, 10] = 0;
                    Game1.CurrentLevel.Grid_Collision[11, 11] = 0;
                    Game1.Particles.Add(new SmokePuff(new Vector3((int)orb1X, (int)orb1Y, (int)orb1Z), 4, 4, false));
                    Game1.Particles.Add(new SmokePuff(new Vector3((int)orb2X, (int)orb2Y, (int)orb2Z), 4, 4, false));
                    // If the boss is in this list, its own Die does nothing here because
                    // ExplodingTimer is already non-zero.
                    for (int i = 0; i < Game1.CurrentLevel.Enemies.Count; i++)
                        Game1.CurrentLevel.Enemies[i].Die();
                }
                // DamageTimer counts down in milliseconds. The flash shows during four bands:
                // 0–80, 160–240, 320–400 and 480–561. When the timer runs out it resets to 620, so
                // the flashing repeats for the whole explosion.
                DamageHeight = 0;
                if (DamageTimer > 0)
                {
                    DamageTimer -= gameTime.ElapsedGameTime.Milliseconds;
                    if ((DamageTimer > 0 && DamageTimer < 80) || (DamageTimer > 160 && DamageTimer < 240) || (DamageTimer > 320 && DamageTimer < 400) || (DamageTimer > 480 && DamageTimer < 561) )
                        DamageHeight = DamageOffset;
                }
                else DamageTimer = 520 + 100;
            }
            else if (Animation != BossScientist.Animations.PermaIdle && Game1.Dialoger.DLines.Count <= 0 && Game1.Narrator.DLines.Count <= 0)
            {
                // After more than 1000 ms in Idle, the next attack is chosen. Steps 0–4 are jump,
                // throw, jump, shoot and drink. Steps 5–9 are picked in IdleHyde. Step 10 is a
                // jump, and step 11 raises the arms and resets the counter to -1, which closes the
                // cycle.
                if (Animation == BossScientist.Animations.Idle)
                {
                    Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (Timer > 1000)
                    {
                        Timer = 0; Frame = 0; SecondTimer = 0; jumpStage = 0;
                        attackInt++;
                        // SecondTimer is set to 3 after InitAnimation has cleared it, so Jump
                        // makes exactly one hop instead of looping.
                        if (attackInt == 0) { InitAnimation(BossScientist.Animations.Jump); SecondTimer = 3; }
                        else if (attackInt == 1) { InitAnimation(BossScientist.Animations.ThrowBottle); }
                        else if (attackInt == 2) { InitAnimation(BossScientist.Animations.Jump); SecondTimer = 3; }
                        else if (attackInt == 3) { InitAnimation(BossScientist.Animations.ShootSide); }
                        else if (attackInt == 4) { InitAnimation(BossScientist.Animations.DrinkPotion); }
                        else if (attackInt == 10) { InitAnimation(BossScientist.Animations.Jump); SecondTimer = 3; }
                        else if (attackInt == 11) { InitAnimation(BossScientist.Animations.RaiseArms); attackInt = -1; }
                        else if (attackInt == 12) { InitAnimation(BossScientist.Animations.Jump); }
                    }
                }
                else if (Animation == BossScientist.Animations.IdleHyde)
                {
                    VelocityToZero(.3f);
                    Timer += gameTime.ElapsedGameTime.Milliseconds;
                    if (Timer > 160)
                    {
                        Timer = 0;
                        SecondTimer++; Frame = SecondTimer;
                        if (SecondTimer == 3) { Frame = 1; }
                        if (SecondTimer == 4) { Frame = 0; }
                        if (SecondTimer == 5) { Frame = 1; }
                        if (SecondTimer == 6) { Frame = 2; }
                        if (SecondTimer == 7) { Frame = 1; }
                        if (SecondTimer == 8) { Frame = 0; }
                        if (SecondTimer == 9) { Frame = 1; }
                        if (SecondTimer > 6)
                        {
                            SecondTimer = 0; jumpStage = 0;
                            attackInt++;
                            if (attackInt == 5) { InitAnimation(BossScientist.Animations.WalkHyde); }
                            else if (attackInt == 6) { InitAnimation(BossScientist.Animations.WalkHyde); }
                            else if (attackInt == 7) { InitAnimation(BossScientist.Animations.WalkHyde); }
                            else if (attackInt == 8) { InitAnimation(BossScientist.Animations.GroundPound); }
                            else if (attackInt == 9) { InitAnimation(BossScientist.Animations.TransformJekyl); }
                        }
                    }
                }
                else if (Animation == BossScientist.Animations.Jump)
                {
                    Timer += gameTime.ElapsedGameTime.Milliseconds;
                    if (Timer > 80)
                    {
                        Timer = 0;
                        Frame++;
                        if (Frame == 3) { Velocity.Y = 14; Game1.playSoundCue("blank026"); }
                        if (Frame > 8 && Position.Y > 0) Frame = 7;
                        if (Frame > 10)
                        {
                            if (SecondTimer < 3)
                            {
                                SecondTimer += 1;
                                Frame = 0;
                            }
                            else InitAnimation(BossScientist.Animations.Idle);
                        }
                    }
                    // oldz is refreshed on every rising update, but X and Z do not change while
                    // rising, so it still holds the take-off Z when the jump passes a height of
                    // 800.
                    if (jumpStage == 0)
                    {
                        oldz = Position.Z;
                        Position.Y += Velocity.Y;
                        // Past 800 the boss is moved above a corner on the far side from the
                        // player. For example, a player with X below Width*32 sends it to X 1024.
                        // It lands on row maxY if the player or the take-off point is above
                        // Height*32 in Z, and on row minY otherwise.
                        if (Position.Y > 800)
                        {
                            Position.Y = 800 + 10;
                            if (attackInt == 12)
                            {
                                if (ballStage == 0 || ballStage == 3) { attackInt = 0; }
                            }
                            else
                            {
                                jumpStage = 1;
                                Frame = 7;
                                Velocity.Y = -14;
                                Game1.playSoundCue("blank189");
                                if (Game1.player.Position.X < Game1.CurrentLevel.Width * 32)
                                {
                                    if ((Game1.player.Position.Z < Game1.CurrentLevel.Height * 32) || (oldz < Game1.CurrentLevel.Height * 32))
                                        Position = new Vector3(maxX, 800, maxY);
                                    else Position = new Vector3(maxX, 800, minY);
                                }
                                else
                                {
                                    if ((Game1.player.Position.Z < Game1.CurrentLevel.Height * 32) || (oldz < Game1.CurrentLevel.Height * 32))
                                        Position = new Vector3(minX, 800, maxY);
                                    else Position = new Vector3(minX, 800, minY);
                                }
                            }
                        }
                    }
                    else if (jumpStage == 1)
                    {
                        // The fall runs at 14 per update. When the boss passes the ground, Y is
                        // clamped to 0, a shockwave and shake play, and frame 9 starts the landing
                        // frames. jumpStage returns to 0 so a later hop can rise again.
                        Position.Y += Velocity.Y;
                        if (Position.Y < 0)
                        {
                            Game1.playSoundCue("blank019");
                            Velocity.Y = 0; Position.Y = 0;
                            Game1.Particles.Add(new T_Shockwave(Position, 32, 20, 8, 0, 0));
                            Game1.Camera.Shake(6, 0.96f);
                            Frame = 9; jumpStage = 0;
                        }
                    }
                }
                else if (Animation == BossScientist.Animations.ThrowBottle)
                {
                    Timer += gameTime.ElapsedGameTime.Milliseconds;
                    if (Timer > 80)
                    {
                        Timer = 0;
                        Frame++;
                        if (Frame == 1) { bottleType = Game1.RandomNumber.Next(2); Game1.playSoundCue("hop_9"); }
                        if (Frame == 7) { B_Beaker b = new B_Beaker(this.Position + new Vector3(0, 64, 8), bottleType); Game1.playSoundCue("throw"); Game1.Projectiles.Add(b); }
                        if (Frame == 10) Timer = -100; // to adjust for hop sound at beginning
                        if (Frame > 10)
                        {
                            if (SecondTimer < 2)
                            {
                                SecondTimer++;
                                Frame = 0;
                            }
                            else InitAnimation(BossScientist.Animations.Idle);
                        }
                    }
                }
                else if (Animation == BossScientist.Animations.DrinkPotion)
                {
                    Timer += gameTime.ElapsedGameTime.Milliseconds;
                    if (Timer > 80)
                    {
                        Timer = 0;
                        Frame++;
                        if (Frame == 1) { Game1.playSoundCue("hop_9"); }
                        if (Frame == 5)
                        {
                            Game1.playSoundCue("hop_9");
                            Game1.SControl.playSounds(new List<string> { "hop_2", "hop_2", "hop_2" }, new List<int> { 0, 200, 200 }, false);
                        }
                        if (Frame > 10) { InitAnimation(BossScientist.Animations.TransformHyde); }
                    }
                }
                else if (Animation == BossScientist.Animations.TransformHyde)
                {
                    Timer += gameTime.ElapsedGameTime.Milliseconds;
                    if (Timer > 100)
                    {
                        Timer = 0;
                        Frame++;
                        if (Frame == 1) { tweener.Timer(0.3f, 0).Repeat(2).OnBegin(delegate { Game1.playSoundCue("blank187"); Vector3 _pos = new Vector3(Position.X, Position.Y, Position.Z - 30); Game1.makeRadialLight(_pos, Color.Green, 20, 0.5f, 0, 0.1f); Game1.makeParticleExplosion(_pos, Color.Green, 25, 10, 0.5f); }); }
                        if (Frame > 7) { InitAnimation(BossScientist.Animations.GroundPound); }
                    }
                }
                else if (Animation == BossScientist.Animations.TransformJekyl)
                {
                    Timer += gameTime.ElapsedGameTime.Milliseconds;
                    if (Timer > 80)
                    {
                        Timer = 0;
                        Frame--;
                        if (Frame == 6) { tweener.Timer(0.3f, 0).Repeat(2).OnBegin(delegate { Game1.playSoundCue("blank187"); Vector3 _pos = new Vector3(Position.X, Position.Y, Position.Z - 30); Game1.makeRadialLight(_pos, Color.White, 20, 0.5f, 0, 0.1f); Game1.makeParticleExplosion(_pos, Color.White, 25, 10, 0.5f); }); }
                        if (Frame < 0) { InitAnimation(BossScientist.Animations.Idle); }
                    }
                }
                else if (Animation == BossScientist.Animations.RaiseArms)
                {
                    Timer += gameTime.ElapsedGameTime.Milliseconds;
                    if (Timer > 80)
                    {
                        Timer = 0;
                        Frame++;
                        if (Frame == 1) Game1.playSoundCue("blank032");
                        if (Frame == 4)
                        {
                            if (SecondTimer == 0 && Game1.CutSceneController != null && Game1.CutSceneController is CS_BossScientist)
                            {
                                ((CS_BossScientist)Game1.CutSceneController).lightUpCoils();
                            }
                            else if (SecondTimer == 3)
                            {
                                ballStage = 1;
                                startBalls();
                            }
                        }
                        if (Frame == 5 && SecondTimer < 9) { SecondTimer += 1; Frame = 1; }
                        if (Frame > 5) { InitAnimation(BossScientist.Animations.Idle); }
                    }
                }
                else if (Animation == BossScientist.Animations.WalkHyde)
                {
                    Timer += gameTime.ElapsedGameTime.Milliseconds;
                    if (Timer > 40)
                    {
                        Timer = 0;
                        Frame++;
                        if (Frame == 1 || Frame == 5) Game1.playSoundCue("blank019");
                        if (Frame > 7) { Frame = 0; SecondTimer++; Game1.Camera.Shake(6, 0.96f); if (SecondTimer == 3) { Velocity = GetVelocityToPlayer(9, 0, 0); oldVel = Velocity * -1; } }
                        // Two dust puffs are added per frame step. With no flip they appear 16–32
                        // px to the left and drift left; otherwise they appear to the right and
                        // drift right.
                        for (int i = 0; i < 2; i++)
                        {
                            int Size = 2; float FZ = Game1.RandomFloat(80, 120, 100);
                            int FX = Game1.RandomNumber.Next((int)Position.X + 16, (int)Position.X + 32);
                            int FY = Game1.RandomNumber.Next((int)Position.Z - 4, (int)Position.Z + 16);
                            if (Se == SpriteEffects.None)
                            {
                                FX = Game1.RandomNumber.Next((int)Position.X - 32, (int)Position.X - 16);
                                FZ = Game1.RandomFloat(-120, -80, 100);
                            }
                            Game1.Particles.Add(new P_Dust(new Vector3(FX, 0, FY), new Vector3(FZ, 0, Game1.RandomFloat(-100, 100, 100)), new Vector3(Size, 0, Size), Color.White));
                        }
                    }
                    // Gravity of 0.5 per update, capped at a fall speed of -12, pulls down the
                    // small hop that InitAnimation gives, and the ground clamps it at 0.
                    if (Velocity.Y > -12) { Velocity.Y -= 0.5f; }
                    Position.Y += Velocity.Y;
                    if (Position.Y < 0) { Position.Y = 0; }
                    PositionPlusVelocities(0.4f);
                }
                else if (Animation == BossScientist.Animations.Dazed)
                {
                    Timer += gameTime.ElapsedGameTime.Milliseconds;
                    if (Timer > 80)
                    {
                        Timer = 0;
                        Frame++;
                        if (Frame > 5) { Frame = 0; SecondTimer++; if (SecondTimer > 4) { InitAnimation(BossScientist.Animations.IdleHyde); Timer = 500; } }
                    }
                    // This settles the bounce set in HitSomething: the XZ speed decays while
                    // gravity of 0.4 brings the 3-unit hop back to the ground.
                    VelocityToZero(0.2f);
                    if (Velocity.Y > -12) { Velocity.Y -= 0.4f; }
                    Position.Y += Velocity.Y;
                    if (Position.Y < 0) { Position.Y = 0; }
                    PositionPlusVelocities(0.5f);
                }
                else if (Animation == BossScientist.Animations.GroundPound)
                {
                    Timer += gameTime.ElapsedGameTime.Milliseconds;
                    if (Timer > 70)
                    {
                        Timer = 0;
                        Frame++;
                        if (Frame == 1) { Game1.playSoundCue("blank091"); }
                        if (Frame == 7) { Game1.playSoundCue("blank103"); }
                        if (Frame == 11 || Frame == 14)
                        {
                            Game1.Particles.Add(new T_Shockwave(Position, 32, 20, 8, 0, 0));
                            Game1.Camera.Shake(6, 0.96f);
                            Game1.playSoundCue("blank059");
                            // The zombie starts at the centre of a random 64-px tile: X from 352
                            // to 1056, Z from 352 to 608. It begins at a height of 700.
                            if (Frame == 11) { int _x = Game1.RandomNumber.Next(5, 17) * 64 + 32; int _y = Game1.RandomNumber.Next(5, 10) * 64 + 32; Game1.CurrentLevel.Enemies.Add(new DarkZombie(new Vector3(_x, 700, _y))); }
                        }
                        if (Frame > 15 && SecondTimer < 3) { SecondTimer += 1; Frame = 10; }
                        if (Frame > 15) { InitAnimation(BossScientist.Animations.IdleHyde); }
                    }
                }
                else if (Animation == BossScientist.Animations.ShootSide || Animation == BossScientist.Animations.ShootDown)
                {
                    Timer += gameTime.ElapsedGameTime.Milliseconds;
                    if (Timer > 70)
                    {
                        Timer = 0;
                        Frame++;
                        if (Frame == 10)
                        {
                            Game1.playSoundCue("blank187");
                            int xCoord = 90; if (Se == SpriteEffects.FlipHorizontally) xCoord *= -1;
                            float angle = VectorToAngle(new Vector2(Game1.player.Position.X - (Position.X + xCoord), Game1.player.Position.Z - (Position.Z + 0)));
                            Vector2 velF = AngleToVector(angle) * 8;
                            B_ScientistOrb p = new B_ScientistOrb(this.Position + new Vector3(xCoord, 0, 0), new Vector3(velF.X, 0, velF.Y));
                            Game1.Projectiles.Add(p);
                        }
                        else if (Frame == 14 && SecondTimer < 4) { SecondTimer += 1; Frame = 3; Timer = 0; }
                        else if (Frame > 18) { InitAnimation(BossScientist.Animations.Idle); }
                    }
                }
                // In stage 3 the beam shrinks to 0; in stage 2 it grows toward the on-screen orb
                // distance. For example, orbs at Z 256 and 736, both at height 24 and the same X,
                // give desLL 480.
                if (ballStage==3)
                {
                    if (laserLength > 0) { laserLength -= (int)(24 * Game1.TimeDelta); }
                    else laserLength = 0;
                }
                else if (ballStage == 2)
                {
                    desLL = (int)Vector2.Distance(new Vector2((int)orb1X, (int)orb1Z - (int)orb1Y), new Vector2((int)orb2X, (int)orb2Z - (int)orb2Y));
                    if (laserLength < desLL) { laserLength += (int)(24 * Game1.TimeDelta); }
                    if (laserLength > desLL) { laserLength = desLL; }
                    laserRotation = VectorToAngle(new Vector2(orb2X-orb1X, (int)orb2Z-(int)orb2Y-((int)orb1Z - (int)orb1Y)));
                    // The hit test uses the orbs' ground X and Z for the whole orb-to-orb line,
                    // regardless of height and of how far the beam has grown. An overlapping
                    // player is electrocuted on every update.
                    if (LineIntersectsRect(new Point((int)orb1X, (int)orb1Z), new Point((int)orb2X, (int)orb2Z), Game1.player.GetRectangle()))
                    {
                        Game1.player.Electrocute(1);
                    }
                }
                // For the first 60 s of the fight, health below 15 is reset to a value from 20 to
                // 34, so the boss cannot die that early.
                if(Health<15 && fightTimer< 60*1000)
                {
                    Health = 20 + Game1.RandomNumber.Next(15);
                }
                // Unlike the death sequence, there is no reset here, so the flash plays only after
                // a hit has set DamageTimer.
                DamageHeight = 0;
                if (DamageTimer > 0)
                {
                    DamageTimer -= gameTime.ElapsedGameTime.Milliseconds;
                    if ((DamageTimer > 0 && DamageTimer < 80) || (DamageTimer > 160 && DamageTimer < 240) || (DamageTimer > 320 && DamageTimer < 400) || (DamageTimer > 480 && DamageTimer < 561) )
                        DamageHeight = DamageOffset;
                }
                // Die only starts the explosion; the death sequence branch then takes over on
                // later updates.
                if (Health < 1) Die();
            }
            // Height fades and grows the shadow. At Y 300, for example, alpha is 0.18 and scale is
            // 6. Near the ground it is fixed at scale 4 and alpha 0.3, and alpha reaches 0 from Y
            // 750 up.
            shadowAlpha = 0.3f - Position.Y / 2500; shadowScale = 4 + Position.Y / 150;
            if (Position.Y < 2) { shadowScale = 4; shadowAlpha = 0.3f; }
            if (shadowAlpha < 0) shadowAlpha = 0; if (shadowScale < 1) shadowScale = 1;
        }

        /// <summary>
        /// The side is fixed when the call starts, so the sweep direction does not change if the
        /// player crosses later. The orbs rise, then at 0.3 s move to a height of 24 at one end (X
        /// 256 or 1152) with Z 256 and 736. At 2.3 s the laser turns on, and from 2.5 s they sweep
        /// to the other end over 4.5 s. At 7 s the beam retracts, at 7.5 s the orbs head home, and
        /// at 9 s ballStage returns to 0.
        /// </summary>
        public void startBalls()
        {
            int whichSide = 0;
            if (Game1.player.Position.X > Game1.CurrentLevel.Width*32) whichSide = 1;
            tweener.Tween(this, new { orb1Y = 70, orb2Y = 70 }, 0.4f, 0.0f).Ease(Ease.BackOut);
            tweener.Timer(0.3f, 0).OnComplete(delegate
            {
                tweener.Tween(this, new { orb1Y = 24, orb2Y = 24 }, 1.5f, 0.0f).Ease(Ease.SineInOut);
                if (whichSide == 0) tweener.Tween(this, new { orb1X = 256, orb2X = 256 }, 1.5f, 0.0f).Ease(Ease.SineInOut);
                if (whichSide == 1) tweener.Tween(this, new { orb1X = 32 * 32 + 128, orb2X = 32 * 32 + 128 }, 1.5f, 0.0f).Ease(Ease.SineInOut);
                tweener.Tween(this, new { orb1Z = 32 * 8, orb2Z = 32 * 23 }, 1.5f, 0.0f).Ease(Ease.SineInOut);
            });
            tweener.Timer(2.3f, 0.0f).OnComplete(delegate { this.ballStage = 2; Game1.playSoundCue("blank179"); });
            tweener.Timer(2.5f, 0.0f).OnComplete(delegate {
                if (whichSide == 0) tweener.Tween(this, new { orb1X = 1152, orb2X = 1152 }, 4.5f, 0.0f).Ease(Ease.SineInOut);
                if (whichSide == 1) tweener.Tween(this, new { orb1X = 256, orb2X = 256 }, 4.5f, 0.0f).Ease(Ease.SineInOut); });
            tweener.Timer(7, 0.0f).OnComplete(delegate { this.ballStage = 3; Game1.playSoundCue("blank179"); });
            tweener.Timer(7.5f, 0).OnComplete(delegate
            {
                tweener.Tween(this, new { orb1Y = 70, orb2Y = 70 }, 1.5f, 0.0f).Ease(Ease.BackIn);
                tweener.Tween(this, new { orb1X = orbPositions[0].X, orb2X = orbPositions[1].X }, 1, 0.0f).Ease(Ease.SineInOut);
                tweener.Tween(this, new { orb1Z = orbPositions[0].Z, orb2Z = orbPositions[1].Z }, 1, 0.0f).Ease(Ease.SineInOut);
            });
            tweener.Timer(9, 0).OnComplete(delegate { ballStage = 0; tweener.Tween(this, new { orb1Y = orbPositions[0].Y, orb2Y = orbPositions[1].Y }, 0.5f, 0.0f).Ease(Ease.BackIn); });
        }

        /// <summary>
        /// Every sprite is drawn at screen (X, Z - Y), so height lifts it, and depth follows Z. The
        /// source region depends on the animation, shifted by DamageHeight for the hit flash.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            // In these forms the boss ignores damage in DamageMe, so any flash left over is
            // suppressed.
            if (Animation == BossScientist.Animations.TransformHyde || Animation == BossScientist.Animations.TransformJekyl || Animation == BossScientist.Animations.IdleHyde || Animation == BossScientist.Animations.WalkHyde || Animation == BossScientist.Animations.GroundPound) { DamageHeight = 0; }
            if (Animation == Animations.PermaIdle || Animation == Animations.Idle || Animation == Animations.DrinkPotion || Animation == Animations.RaiseArms)
            {
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y + DamageHeight + Row * FrameSize.Y, FrameSize.X, FrameSize.Y), Color.White, 0, Center, Scale, Se, Position.Z + Zdepth);
            }
            else if (Animation == BossScientist.Animations.ThrowBottle)
            {
                // On bottle frames 2 to 6 with bottleType 1, frames come from a column at 336 + 48
                // and step down 32 px per frame from Y 272. Other frames use sheet row 1.
                if (Frame > 1 && Frame < 7 && bottleType > 0) spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + 336 + (bottleType * FrameSize.X), TextureOffset.Y + DamageHeight + 272 + ((Frame - 2) * FrameSize.Y), FrameSize.X, FrameSize.Y), Color.White, 0, Center, Scale, Se, Position.Z + Zdepth);
                else spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y + DamageHeight + FrameSize.Y, FrameSize.X, FrameSize.Y), Color.White, 0, Center, Scale, Se, Position.Z + Zdepth);
            }
            else if (Animation == BossScientist.Animations.ShootSide)
            {
                // Frames 0 to 9 use row 3 and frames 10 to 18 use row 4. For example, Frame 12 is
                // column 2 of row 4.
                int row = 0, FR = Frame; if (FR > 9) { FR -= 10; row = 1; }
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + FR * FrameSize.X, TextureOffset.Y + DamageHeight + (3 * FrameSize.Y) + (row * FrameSize.Y), FrameSize.X, FrameSize.Y), Color.White, 0, Center, Scale, Se, Position.Z + Zdepth);
                // The muzzle flash shows on frames 10 to 12, 120 px to the side, using 16x32 cells
                // starting at X 480, and is drawn just in front of the boss.
                if (Frame > 9 && Frame < 13)
                {
                    int xPl = 30 * 4;
                    if (Se == SpriteEffects.FlipHorizontally) { xPl = -30 * 4; }
                    spriteBatch.Draw(Sprite, new Vector2((int)Position.X + xPl, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + (30 * 16) + ((Frame - 10) * 16), TextureOffset.Y + DamageHeight + 272, 16, 32), Color.White, 0, new Vector2(16 / 2, 32 - 12), Scale, Se, Position.Z + 1 + Zdepth);
                }
            }
            else if (Animation == Animations.TransformHyde || Animation == Animations.TransformJekyl || Animation == Animations.Jump || Animation == Animations.WalkHyde || Animation == Animations.Dazed)
            {
                // The large-form sprites are 38 px tall, start at Y 192, and use the Row set by
                // InitAnimation, with each row 38 px apart.
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y + DamageHeight + (6 * 32) + (Row * 38), FrameSize.X, 38), Color.White, 0, new Vector2(48 / 2, 62 / 2), Scale, Se, Position.Z + Zdepth);
            }
            else if (Animation == BossScientist.Animations.IdleHyde)
            {
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + ((8 + Frame) * FrameSize.X), TextureOffset.Y + DamageHeight + (6 * 32), FrameSize.X, 38), Color.White, 0, new Vector2(48 / 2, 62 / 2), Scale, Se, Position.Z + Zdepth);
            }
            else if (Animation == Animations.GroundPound)
            {
                // Frames 0 to 7 come from the row at 382 and frames 8 to 15 from the row at 422;
                // cells are 40 px tall.
                int row = 0, FR = Frame; if (FR > 7) { FR -= 8; row = 1; }
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + FR * FrameSize.X, TextureOffset.Y + DamageHeight + 382 + (row * 40), FrameSize.X, 40), Color.White, 0, new Vector2(48 / 2, 62 / 2), Scale, Se, Position.Z + Zdepth);
            }
            else if (Animation == BossScientist.Animations.ShootDown)
            {
                int row = 0, FR = Frame; if (FR > 9) { FR -= 10; row = 1; }
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + FR * FrameSize.X, TextureOffset.Y + DamageHeight + 462 + (row * 42), FrameSize.X, 42), Color.White, 0, new Vector2(48 / 2, 60 / 2), Scale, Se, Position.Z + Zdepth);
            }
            else if (Animation == Animations.FaceBack)
            {
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + (30 * 16), TextureOffset.Y + DamageHeight + (0 * 32), 48, 32), Color.White, 0, new Vector2(48 / 2, 55 / 2), Scale, Se, Position.Z + Zdepth);
            }
            // The shadow stays at ground level (X, Z) whatever the height and uses the cell in
            // column 9 of row 0. Its alpha and scale come from Update.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + (9 * FrameSize.X), TextureOffset.Y, FrameSize.X, FrameSize.Y), Color.White * shadowAlpha, 0, Center, shadowScale, Se, 5 + Zdepth);

            // The orbs are drawn 4x from a 13-px cell, centred, with depth taken from each orb's
            // Z.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)orb1X, (int)orb1Z-(int)orb1Y), new Rectangle(800, 352, 13, 13), Color.White, 0, new Vector2(6, 6), 4, SpriteEffects.None, orb1Z + Zdepth +1);
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)orb2X, (int)orb2Z-(int)orb2Y), new Rectangle(800, 352, 13, 13), Color.White, 0, new Vector2(6, 6), 4, SpriteEffects.None, orb2Z + Zdepth+3);
            // A 1-pixel-tall strip is scaled to laserLength pixels along laserRotation from orb1,
            // and a 4-px cap is drawn turned by pi. Both are widened by the pulsing laserWidth.
            if (ballStage > 1 && laserLength>1)
            {
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)orb1X, (int)orb1Z - (int)orb1Y), new Rectangle(874, 266, 12, 1), Color.White, laserRotation, new Vector2(6, 1), new Vector2(2.5f + this.laserWidth, laserLength), SpriteEffects.None, orb2Z + Zdepth+1.1f);
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)orb1X, (int)orb1Z - (int)orb1Y), new Rectangle(874, 262, 12, 4), Color.White, laserRotation+(float)Math.PI, new Vector2(6, 4), new Vector2(2.5f+this.laserWidth, 4), SpriteEffects.None, orb2Z + Zdepth+2);
            }
        }

        /// <summary>
        /// On the light pass the beam uses the same geometry as Draw, with a wider 18-px glow strip
        /// at 40% opacity.
        /// </summary>
        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
            if (ballStage > 1 && laserLength > 1)
            {
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)orb1X, (int)orb1Z - (int)orb1Y), new Rectangle(886, 270, 18, 1), Color.White*0.4f, laserRotation, new Vector2(9, 1), new Vector2(2.5f + this.laserWidth, laserLength), SpriteEffects.None, 1f);
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)orb1X, (int)orb1Z - (int)orb1Y), new Rectangle(886, 262, 18, 8), Color.White * 0.4f, laserRotation + (float)Math.PI, new Vector2(9, 8), new Vector2(2.5f + this.laserWidth, 4), SpriteEffects.None, 1f);
            }
        }
        
        /// <summary>
        /// Each animation change resets the frame counters and faces the player: the sprite is
        /// flipped when the player is to the left. Row picks the sheet row for the branches of Draw
        /// that use it.
        /// </summary>
        private void InitAnimation(BossScientist.Animations anim)
        {
            Animation = anim; Frame = 0; Timer = 0; SecondTimer = 0; Se = SpriteEffects.None; if (Game1.player.Position.X < Position.X) { Se = SpriteEffects.FlipHorizontally; }
            if (Animation == BossScientist.Animations.Idle) Row = 0;
            if (Animation == Animations.ThrowBottle) Row = 1;
            if (Animation == Animations.DrinkPotion) Row = 2;
            if (Animation == Animations.ShootSide) Row = 3;
            if (Animation == Animations.RaiseArms) Row = 5;
            if (Animation == Animations.TransformHyde) Row = 0;
            // Starting at frame 7 makes the form change back play in reverse.
            if (Animation == Animations.TransformJekyl) { Row = 0; Frame = 7; }
            // Clearing vertical speed keeps the jump grounded until frame 3 sets the launch.
            if (Animation == Animations.Jump) { Row = 1; Velocity.Y = 0; }
            // This small upward speed makes each charge start with a hop that gravity in Update
            // pulls back down.
            if (Animation == Animations.WalkHyde) { Row = 2; Velocity.Y = 4; }
            if (Animation == Animations.Dazed) Row = 3;
            if (Animation == Animations.IdleHyde) Row = 5;
        }

        /// <summary>
        /// Only a charge or a daze reacts. The boss bounces back at 80% of the reversed charge
        /// velocity with a 3-unit hop, and the daze restarts. oldVel is not updated, so repeated
        /// hits keep the same bounce direction.
        /// </summary>
        public override void HitSomething()
        {
            if (Animation == Animations.WalkHyde || Animation == Animations.Dazed)
            {
                Velocity = oldVel * 0.8f; Velocity.Y = 3;
                InitAnimation(Animations.Dazed);
                Game1.makeParticleExplosion(new Vector3(Position.X, Position.Y, Position.Z - 30), Color.White, 25, 10, 0.5f);
                Game1.playSoundCue("blank058");
                Game1.Camera.Shake(6, 0.98f);
            }
        }
        /// <summary>
        /// Contact during a charge hits the player with force 10 and drops the boss to IdleHyde.
        /// Separately, whatever the animation, contact while CanAttack holds deals a hit with force
        /// 8.
        /// </summary>
        public override void PlayerCollision(string xz, int damage = 1)
        {
            if (Animation == BossScientist.Animations.WalkHyde)
            {
                Game1.player.DamageMe(Position, 1, 10f); InitAnimation(BossScientist.Animations.IdleHyde);
            }
            if (CanAttack()) Game1.player.DamageMe(Position, 1, 8f);
        }
        public override void CollisionPlayer()
        {
            if (Animation == BossScientist.Animations.WalkHyde)
            {
                Game1.player.DamageMe(Position, 1,10f); InitAnimation(BossScientist.Animations.IdleHyde);
            }
            if (CanAttack()) Game1.player.DamageMe(Position, 1, 8f);
        }

        /// <summary>
        /// Damage is capped at 4, so 10 becomes 4. Hits are ignored in the large forms and when the
        /// boss is higher than 8. The knockback force passed on is 0, so the boss is never pushed.
        /// </summary>
        public override void DamageMe(Vector3 otherPosition, int damage, float force)
        {
            if (damage > 4) damage = 4;
            if (Animation != Animations.IdleHyde && Animation != Animations.WalkHyde && Animation != Animations.TransformHyde && Animation != Animations.TransformJekyl && Animation != Animations.GroundPound && !(Position.Y > 8))
                base.DamageMe(otherPosition, damage, 0f);
        }
        /// <summary>
        /// Going through DamageMe means the same cap and immunities apply here too.
        /// </summary>
        public override void UnavoidableDamage(Vector3 otherPosition, int damage, float force)
        {
            if (damage > 4) damage = 4;
            DamageMe(otherPosition, damage, force);
        }

        /// <summary>
        /// Contact damage is dealt only when the boss is within 4 of the ground.
        /// </summary>
        public override bool CanAttack()
        {
            if (Position.Y > 4)
                return false;
            return true;
        }

        /// <summary>
        /// Only the first call starts the countdown and stops the music. While ExplodingTimer is
        /// non-zero, later calls, including those from the enemy sweep in the death sequence, do
        /// nothing.
        /// </summary>
        public override void Die()
        {
            if (ExplodingTimer == 0)
            {
                ExplodingTimer = 1;
                Game1.SwitchBGMusic("stop", 0.01f, 1);
            }
        }
        
    }
}
