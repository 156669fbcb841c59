/*
 * Runs a vulture boss fight as a state machine. Update chooses behavior from Animation, and during
 * the swoop attack also from stage. Draw chooses sprite rows from drawAnimation and lifts the body
 * by posY, its height above the ground, which tweens and startBob move. The fight alternates a
 * feather-firing fast flap with a long swoop made of low sweeps, falling blocks, a hover that
 * spawns young vultures, and a landing. Contact damage and weapon hits both depend on posY. Die
 * only starts ExplodingTimer; Update then plays the death sequence, ends the enemy and places a
 * chest.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    /// <summary>
    /// Reuses Enemy members such as Frame, Timer and SecondTimer as counters for several phases, so
    /// their meaning depends on the current Animation and stage.
    /// </summary>
    public class BossVulture : Enemy
    {
        /// <summary>
        /// Behavior state read by Update. It can differ from drawAnimation; for example, the swoop
        /// climbs while still drawn with the idle flap frames.
        /// </summary>
        private Animations Animation;
        /// <summary>
        /// Read only by Draw, to choose which sprite rows to use.
        /// </summary>
        private Animations drawAnimation = Animations.IdleFlap;
        /// <summary>
        /// Sub-phase of the swoop attack, from 1 to 8. It is read only while Animation is Swoop and
        /// is set to 1 each time a swoop starts.
        /// </summary>
        private int stage;
        /// <summary>
        /// Advanced every update at the same scaled rate as tweener.
        /// </summary>
        private Tweener ballTweener = new Tweener();
        /// <summary>
        /// Set back to 0 whenever a new attack is chosen.
        /// </summary>
        public int thirdTimer;
        /// <summary>
        /// Alternates the attack choice. Each pick adds 1: reaching 2 starts a swoop and resets it
        /// to 0, and reaching 1 starts the fast flap. Starting at 1 makes the first pick a swoop.
        /// </summary>
        private int attackInt = 1;
        /// <summary>
        /// Height of the body above its ground point, in pixels. Tweens find it by the name posY in
        /// anonymous objects, so renaming it breaks every tween here. The swoop parks it at 800
        /// while the body is away.
        /// </summary>
        private float posY;
        /// <summary>
        /// While true, Draw uses the raised-head row; it is set during the hover phase that spawns
        /// young vultures.
        /// </summary>
        private bool cawing;
        /// <summary>
        /// Milliseconds per animation frame, not frames per second, so a larger value flaps slower.
        /// The idle flap eases it up toward 120 and the fast flap down toward 60, by one per
        /// update.
        /// </summary>
        private int fps = 120;
        /// <summary>
        /// Stays 0 while the boss is alive. Die sets it to 1, and Update then counts it up once per
        /// update, not per millisecond, through the death sequence.
        /// </summary>
        private int ExplodingTimer;
        /// <summary>
        /// Direction of the low sweeps: +1 moves right, -1 moves left.
        /// </summary>
        private int velX = 1;
        /// <summary>
        /// Pixels per update of the side-to-side drift in swoop stage 6. Its sign flips at the 448
        /// and 1088 limits.
        /// </summary>
        private float lrvelocity;
        /// <summary>
        /// Scaled milliseconds since StartFight. Until it passes 45000, Update will not let Health
        /// drop below 12.
        /// </summary>
        private int fightTimer;
        /// <summary>
        /// Spawns high at height 600, glides down to 32 over two seconds, then starts bobbing
        /// there. Without the shared atlas it loads its own texture; with the atlas it only looks
        /// up its offset by Name.
        /// </summary>
        public BossVulture(Vector3 position)
        {
            Name = "BossVulture";
            Position = position;
            StartPosition = position;
            Size = new Vector3(48f, 0f, 32f);
            CollWithEnemies = false;
            Health = 60;
            // Row offset into the sprite sheet. During the hit flash Update copies it into
            // DamageHeight, which moves every source rectangle in Draw down to the damaged frames.
            DamageOffset = 144;

            Position.Y = 600f;

            Se = SpriteEffects.FlipHorizontally;
            Zdepth += 16;
            posY = 600f;
            tweener.Tween(this, new { posY = 32 }, 2f, 0).Ease(Ease.SineInOut).OnComplete(() => { startBob(posY); });
            if (!Game1.USE_TAOS) { Sprite = Game1.content.Load<Texture2D>("Sprites/Bosses/" + Name); }
            else
            {
                TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"];
            }
        }
        
        /// <summary>
        /// Caps each hit at 4 and passes zero force, so the boss is never knocked back. For
        /// example, a hit of 10 removes 4 of the 60 health.
        /// </summary>
        public override void DamageMe(Vector3 otherPosition, int damage, float force)
        {
            if (damage > 4)
            {
                damage = 4;
            }
            base.DamageMe(otherPosition, damage, 0f);
        }
        
        
        /// <summary>
        /// Contact hurts the player only while the body is below height 65. The player then always
        /// takes 1 damage with force 8, whatever arguments arrive.
        /// </summary>
        public override void PlayerCollision(string xz, int damage = 1)
        {
            if (posY < 65)
            {
                Game1.player.DamageMe(Position, 1, 8f, false);
            }
        }
        
        /// <summary>
        /// Uses the same height limit of 65 as PlayerCollision.
        /// </summary>
        public override bool CanAttack()
        {
            if (posY < 65)
            {
                return true;
            }
            return false;
        }
        
        
        /// <summary>
        /// Weapon hits land only below height 30, lower than the contact limit. While bobbing at 32
        /// to 48 on entry, or 48 to 64 in the hover, the boss can hurt the player but cannot be
        /// hurt. The sweeps (16 to 32) and the landing at 0 expose it.
        /// </summary>
        public override void WeaponCollision(Vector3 otherPosition, int damage, float force)
        {
            if (posY < 30)
            {
                base.WeaponCollision(otherPosition, damage, force);
            }
        }

        
        
        /// <summary>
        /// Sets SecondTimer to 4 so the next idle frame pushes it past 4 and an attack is chosen at
        /// once. Resetting fightTimer restarts the 45-second health floor.
        /// </summary>
        internal void StartFight()
        {
            Animation = Animations.IdleFlap;
            drawAnimation = Animations.IdleFlap;
            SecondTimer = 4;
            fightTimer = 0;
        }

        /// <summary>
        /// Stops the music and clears projectiles. The ExplodingTimer check keeps a repeated call
        /// from restarting a death sequence already under way. Alive is cleared later by Update,
        /// when the sequence ends.
        /// </summary>
        public override void Die()
        {
            Game1.SwitchBGMusic("stop", 0.01f, 1f);
            for (int iProj = 0; iProj < Game1.Projectiles.Count; iProj++)
            {
                Game1.Projectiles[iProj].Die();
            }
            if (ExplodingTimer == 0)
            {
                ExplodingTimer = 1;
            }
        }
        
        
        public override void Update(GameTime gameTime)
        {
            // Tweens and fightTimer follow Game1.TimeDelta. ExplodingTimer, the swoop stage
            // counters and the sweep speed count raw updates instead.
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
            ballTweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
            fightTimer = fightTimer + (int)((float)gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
            
            if (ExplodingTimer > 0)
            {
                ExplodingTimer++;
                
                // On the third update of the death sequence, every projectile and every enemy in
                // the level is told to die, once.
                if (ExplodingTimer == 3)
                {
                    for (int kProj = 0; kProj < Game1.Projectiles.Count; kProj++)
                    {
                        Game1.Projectiles[kProj].Die();
                    }
                    for (int j = 0; j < Game1.CurrentLevel.Enemies.Count; j++)
                    {
                        Game1.CurrentLevel.Enemies[j].Die();
                    }
                }
                
                // Every 10th update brings a camera shake, a white burst at a random point around
                // the body and a sound. Counts 10 through 100 give ten bursts.
                if (ExplodingTimer % 10 == 0)
                {
                    Game1.Camera.Shake(8f, 0.95f);
                    Game1.Particles.Add(new WhiteCircleExplosion(new Vector3(Position.X + Game1.RandomNumber.Next(-70, 70), posY + (float)Game1.RandomNumber.Next(-16, 72), Position.Z + 32f)));
                    Game1.playSoundCue("poof");
                }
                // Past 100 updates the boss is marked dead, with a final explosion at its current
                // height. The chest goes at X = Width * 32, half of the Width * 64 that the sweeps
                // use as the right edge.
                if (ExplodingTimer > 100)
                {
                    Game1.playSoundCue("blank094");
                    Alive = false;
                    Game1.Camera.Shake(12f, 0.95f);
                    Game1.Particles.Add(new SmokePuff(new Vector3(Position.X, posY, Position.Z + 32f), 4f, 4f, false));
                    Game1.makeLightOrb(new Vector3(Position.X, posY, Position.Z + 32f), 30, 1f, 0f, 4f);
                    Game1.makeParticleExplosion(new Vector3(Position.X, posY, Position.Z + 32f), Color.White, 100, 50, 0.5f);
                    Chest chest = new Chest(new Vector3((float)(Game1.CurrentLevel.Width * 32), 700f, 640f));
                    chest.IDNumber = 12;
                    chest.opendoors = true;
                    Game1.CurrentLevel.LevelObjects.Add(chest);
                    // Only moves the quest forward. Save data already past canyons_headToGolem is never
                    // pulled back.
                    if (Game1.Globals.MainQuestObjective < Globaler.MainGameObjective.canyons_headToGolem)
                    {
                        Game1.Globals.MainQuestObjective = Globaler.MainGameObjective.canyons_headToGolem;
                    }
                }
                // The hit flash keeps cycling through the death sequence. When DamageTimer runs
                // out it is refilled to 620. Inside 0–80, 160–240, 320–400 and 480–561 the damaged
                // frames are drawn, giving a steady blink.
                DamageHeight = 0;
                if (DamageTimer > 0)
                {
                    DamageTimer -= gameTime.ElapsedGameTime.Milliseconds;
                    if ((DamageTimer > 0 && DamageTimer < 80) || (DamageTimer > 160 && DamageTimer < 240) || (DamageTimer > 320 && DamageTimer < 400) || (DamageTimer > 480 && DamageTimer < 561))
                    {
                        DamageHeight = DamageOffset;
                        return;
                    }
                }
                else
                {
                    DamageTimer = 620;
                    return;
                }
            }
            else if (Animation == Animations.PermaIdle)
            {
                Timer = Timer + (int)((float)gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Timer > 120)
                {
                    Timer = 0;
                    Frame++;
                    if (Frame > 3)
                    {
                        Frame = 0;
                        Game1.playSoundCue("blank203");
                    }
                }
            }
            else if (Game1.Dialoger.DLines.Count <= 0 && Game1.Narrator.DLines.Count <= 0)
            {
                // Attack logic also pauses while a fresh hit has 100 ms or more of flash left, so
                // each hit briefly stalls the pattern.
                if (DamageTimer < 100)
                {
                    if (Animation == Animations.IdleFlap)
                    {
                        if (this.fps < 120)
                        {
                            this.fps++;
                        }
                        this.Timer = this.Timer + (int)((float)gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                        // Every 5 idle frames (SecondTimer past 4), attackInt chooses the next
                        // attack.
                        if (this.Timer > this.fps)
                        {
                            this.Timer = 0;
                            this.Frame++;
                            if (this.Frame > 3)
                            {
                                this.Frame = 0;
                            }
                            this.SecondTimer++;
                            if (this.SecondTimer > 4)
                            {
                                this.SecondTimer = 0;
                                thirdTimer = 0;
                                this.attackInt++;
                                if (this.attackInt == 1)
                                {
                                    this.Animation = Animations.FastFlap;
                                    this.drawAnimation = Animations.FastFlap;
                                    this.fps = 120;
                                }
                                else if (this.attackInt == 2)
                                {
                                    this.attackInt = 0;
                                    this.stage = 1;
                                    this.Animation = Animations.Swoop;
                                    this.drawAnimation = Animations.IdleFlap;
                                    // Ends the endless bob before the climb tween starts, so only
                                    // one tween drives posY.
                                    this.tweener.CancelAndComplete();
                                    // Climbs to 800 over two seconds while still drawn with idle
                                    // frames; stage 1 waits for that height.
                                    this.tweener.Tween(this, new { posY = 800 }, 2f, 0f).Ease(Ease.SineInOut);
                                }
                            }
                        }
                    }
                    else if (Animation == Animations.FastFlap)
                    {
                        if (this.fps > 60)
                        {
                            this.fps--;
                        }
                        this.Timer = this.Timer + (int)((float)gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                        if (this.Timer > this.fps)
                        {
                            this.Timer = 0;
                            this.Frame++;
                            // The fast flap has five frames (0 to 4), one more than the idle flap.
                            if (this.Frame > 4)
                            {
                                this.Frame = 0;
                            }
                            this.SecondTimer++;
                            // Returns to idle without resetting SecondTimer. The next idle frame
                            // already exceeds 4, so a swoop is picked right away.
                            if (this.SecondTimer > 90)
                            {
                                this.Animation = Animations.IdleFlap;
                                this.drawAnimation = Animations.IdleFlap;
                            }
                            // Fires three feather circles, at frames 15, 40 and 65. Each launches
                            // from height 16 and is aimed at the player's X and Z at speed 10.
                            if (this.SecondTimer == 15 || this.SecondTimer == 40 || this.SecondTimer == 65)
                            {
                                Vector3 velocity = GetVelocityToPlayer(10f, 0, 0);
                                Game1.Projectiles.Add(new Vulture_FeatherCircle(new Vector3(this.Position.X, 16f, this.Position.Z + 8f), new Vector3(velocity.X, 0f, velocity.Z)));
                                Game1.playSoundCue("blank154");
                            }
                        }
                    }
                    else if (Animation == Animations.Swoop)
                    {
                        this.Timer = this.Timer + (int)((float)gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                        if (this.Timer > this.fps)
                        {
                            this.Timer = 0;
                            this.Frame++;
                            // Two frame loops share Frame: the swoop sprite has two frames and the
                            // idle sprite has four.
                            if (this.Frame > 1 && this.drawAnimation == Animations.Swoop)
                            {
                                this.Frame = 0;
                            }
                            if (this.Frame > 3 && this.drawAnimation == Animations.IdleFlap)
                            {
                                Game1.playSoundCue("blank203");
                                this.Frame = 0;
                            }
                        }
                        if (this.stage == 1)
                        {
                            // Once the climb reaches 800, the first low sweep begins. The body
                            // drops to height 16 with a bob to 32, takes a smaller 26 by 18
                            // hitbox, and enters from a randomly chosen edge.
                            if (this.posY >= 800)
                            {
                                this.stage = 2;
                                Game1.playSoundCue("blank178");
                                this.posY = 16;
                                startBob(posY);
                                this.Position.X = -32;
                                this.Se = SpriteEffects.None;
                                this.velX = 1;
                                // Next(10) > 4 holds for 5 to 9, so each side is picked half the
                                // time. The right start is just past Width * 64.
                                if (Game1.RandomNumber.Next(10) > 4)
                                {
                                    this.Position.X = (float)(Game1.CurrentLevel.Width * 64 + 32);
                                    this.velX = -1;
                                    this.Se = SpriteEffects.FlipHorizontally;
                                }
                                // Each sweep runs along the player's current Z row.
                                this.Position.Z = Game1.player.Position.Z;
                                this.tweener.Timer(0.25f, 0f).OnComplete(delegate
                                {
                                    Game1.playSoundCue("blank171");
                                });
                                Game1.Camera.Shake(8f, 0.95f);
                                this.drawAnimation = Animations.Swoop;
                                this.Frame = 0;
                                this.Size = new Vector3(26f, 0f, 18f);
                            }
                        }
                        else if (this.stage == 2)
                        {
                            // Moves 16 pixels per update, not scaled by TimeDelta.
                            this.Position.X += 16 * this.velX;
                            int x = Game1.RandomNumber.Next((int)this.Position.X - 10, (int)this.Position.X + 10);
                            int z = Game1.RandomNumber.Next((int)this.Position.Z + 8, (int)this.Position.Z + 12);
                            int size = Game1.RandomNumber.Next(1, 3);
                            Game1.Particles.Add(new P_Dust(new Vector3((float)x, 0f, (float)z), new Vector3(Game1.RandomFloat(-100, 100, 100f), 0f, Game1.RandomFloat(0, 100, 100f)), new Vector3((float)size, 0f, (float)size), Color.White, 1, 0));
                            // Each edge crossing counts a sweep in SecondTimer, which was 0 when
                            // the swoop began. The first two crossings reverse direction and
                            // re-aim at the player's row; the third ends the sweeps, making three
                            // passes.
                            if (this.Position.X > (float)(Game1.CurrentLevel.Width * 64 + 32) || this.Position.X < -32f)
                            {
                                this.SecondTimer++;
                                if (this.SecondTimer < 3)
                                {
                                    this.velX *= -1;
                                    if (this.Position.X > (float)(Game1.CurrentLevel.Width * 64 + 32))
                                    {
                                        this.Se = SpriteEffects.FlipHorizontally;
                                    }
                                    else
                                    {
                                        this.Se = SpriteEffects.None;
                                    }
                                    Game1.playSoundCue("blank178");
                                    this.tweener.Timer(0.25f, 0f).OnComplete(delegate
                                    {
                                        Game1.playSoundCue("blank171");
                                    });
                                    Game1.Camera.Shake(8f, 0.95f);
                                    this.Position.Z = Game1.player.Position.Z;
                                }
                                else
                                {
                                    this.stage = 3;
                                    Game1.playSoundCue("blank178");
                                    this.SecondTimer = 0;
                                    // Ends the bob, hides the body at 800 and restores the full
                                    // hitbox.
                                    this.tweener.CancelAndComplete();
                                    this.posY = 800;
                                    this.Size = new Vector3(48f, 0f, 30f);
                                }
                            }
                        }
                        else if (this.stage == 3)
                        {
                            this.posY = 800;
                            this.SecondTimer++;
                            // Drops five blocks, at updates 20, 80, 140, 200 and 260, each on the
                            // centre of the player's 64-pixel tile. For example, a player at X
                            // 150, Z 300 gets a block at 160, 288.
                            if (this.SecondTimer == 20 || this.SecondTimer == 80 || this.SecondTimer == 140 || this.SecondTimer == 200 || this.SecondTimer == 260)
                            {
                                Game1.CurrentLevel.LevelObjects.Add(new FallingBlock(new Vector3((float)((int)Game1.player.Position.X / 64 * 64 + 32), 0f, (float)((int)Game1.player.Position.Z / 64 * 64 + 32)), true));
                            }
                            // After 340 updates the boss prepares to return.
                            if (this.SecondTimer > 340)
                            {
                                this.SecondTimer = 0;
                                this.stage = 4;
                                Game1.playSoundCue("blank177");
                            }
                        }
                        else if (this.stage == 4)
                        {
                            // Next(8, 15) gives tiles 8 to 14, so X is 512 to 896. The sprite
                            // faces left when X is past the level middle.
                            this.Position.X = (float)(Game1.RandomNumber.Next(8, 15) * 64);
                            this.Se = SpriteEffects.None;
                            if (this.Position.X > (float)(Game1.CurrentLevel.Width * 32))
                            {
                                this.Se = SpriteEffects.FlipHorizontally;
                            }
                            this.Position.Z = 416f;
                            this.posY = 800f;
                            this.tweener.CancelAndComplete();
                            // Descends from 800 to 48 over two seconds, at a fixed Z of 416.
                            this.tweener.Tween(this, new { posY = 48 }, 2f, 0f).Ease(Ease.SineInOut);
                            this.drawAnimation = Animations.IdleFlap;
                            this.SecondTimer = 0;
                            this.stage = 5;
                        }
                        else if (this.stage == 5)
                        {
                            // Waiting for Frame 0 starts the hover on the first frame of the flap
                            // cycle.
                            if (this.posY <= 48f && this.Frame == 0)
                            {
                                startBob(posY);
                                this.stage = 6;
                                Game1.playSoundCue("blank177");
                                this.SecondTimer = 0;
                                this.Size = new Vector3(48f, 16f, 30f);
                                this.cawing = true;
                                // Drifts 2.5 pixels per update, left or right with equal odds, and
                                // the hitbox gains a height of 16.
                                this.lrvelocity = 2.5f;
                                if (Game1.RandomNumber.Next(10) > 4)
                                {
                                    this.lrvelocity *= -1f;
                                }
                            }
                        }
                        else if (this.stage == 6)
                        {
                            this.SecondTimer++;
                            // Spawns five young vultures, at updates 10, 80, 150, 220 and 290.
                            // Each appears at a random tile X from 64 to 1408, at Z 192.
                            if (this.SecondTimer == 10 || this.SecondTimer == 80 || this.SecondTimer == 150 || this.SecondTimer == 220 || this.SecondTimer == 290)
                            {
                                Vector3 position = new Vector3((float)(Game1.RandomNumber.Next(1, 23) * 64), 0f, 192f);
                                Game1.CurrentLevel.Enemies.Add(new BabyVulture(position));
                            }
                            // Stops the raised-head drawing after the last spawn, on frame 0 so
                            // the head swap lines up with the cycle.
                            if (this.cawing && this.SecondTimer > 290 && this.Frame == 0)
                            {
                                this.cawing = false;
                            }
                            // After 500 updates the boss climbs back to 800 for the landing.
                            if (this.SecondTimer > 500)
                            {
                                this.stage = 7;
                                this.SecondTimer = 0;
                                this.tweener.CancelAndComplete();
                                this.tweener.Tween(this, new { posY = 800 }, 2f, 0f).Ease(Ease.SineInOut);
                            }
                            this.Position.X += this.lrvelocity;
                            // Bounces between X 448 and 1088, clamping to the limit before
                            // reversing.
                            if (this.Position.X > 1088f)
                            {
                                this.Position.X = 1088f;
                                this.lrvelocity *= -1f;
                            }
                            if (this.Position.X < 448f)
                            {
                                this.Position.X = 448f;
                                this.lrvelocity *= -1f;
                            }
                        }
                        else if (this.stage == 7 && this.posY >= 800)
                        {
                            this.stage = 8;
                            this.SecondTimer = 0;
                            this.Position.Z = (float)(Game1.RandomNumber.Next(8, 13) * 64);
                            this.Position.X = 192;
                            this.Se = SpriteEffects.None;
                            if (Game1.RandomNumber.Next(10) > 4)
                            {
                                this.Position.X = 1344;
                                this.Se = SpriteEffects.FlipHorizontally;
                            }
                            this.tweener.CancelAndComplete();
                            this.tweener.Tween(this, new { posY = 0 }, 2f, 0f).Ease(Ease.SineInOut);
                            this.Animation = Animations.IdleFlap;
                            this.Size.Z = 36f;
                        }
                    }
                }
                // Health floor: before 45000 ms of fight time, damage cannot take Health below 12.
                // For example, a hit at 30 s that leaves 9 is set back to 12.
                if (Health < 12 && fightTimer < 45000)
                {
                    Health = 12;
                }
                // Hit flash outside the death sequence uses the same windows but no refill, so it
                // stops once DamageTimer runs out.
                DamageHeight = 0;
                if (DamageTimer > 0)
                {
                    DamageTimer -= gameTime.ElapsedGameTime.Milliseconds;
                    if ((DamageTimer > 0 && DamageTimer < 80) || (DamageTimer > 160 && DamageTimer < 240) || (DamageTimer > 320 && DamageTimer < 400) || (DamageTimer > 480 && DamageTimer < 561))
                    {
                        DamageHeight = DamageOffset;
                    }
                }
                // Die only starts the sequence; from the next update the exploding branch takes
                // over.
                if (Health < 1)
                {
                    Die();
                }
            }
        }

        /// <summary>
        /// Swings posY between the given height and 16 above it, half a second each way, forever
        /// (Reflect with Repeat -1). Callers stop it with tweener.CancelAndComplete before starting
        /// another posY tween. For example, startBob(48) oscillates from 48 to 64.
        /// </summary>
        public void startBob(float currentPosY)
        {
            tweener.Tween(this, new { posY = (currentPosY + 16) }, 0.5f, 0).Ease(Ease.SineInOut).Reflect().Repeat(-1);
        }
        
        
        
        /// <summary>
        /// Screen Y is Z minus posY, so height lifts the body while the shadow stays at Z.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            int headOffsetX;
            // The idle body is 112 by 78 at row 64 of the sheet. The head is drawn as a separate
            // 34 by 38 piece taken from X 608.
            if (this.drawAnimation == Animations.IdleFlap)
            {
                spriteBatch.Draw(this.Sprite, new Vector2((float)((int)this.Position.X), (int)this.Position.Z - posY), new Rectangle(this.TextureOffset.X + this.Frame * 112, this.TextureOffset.Y + this.DamageHeight + 64, 112, 78), Color.White, 0f, new Vector2(60f, 34f), this.Scale, this.Se, this.Position.Z + this.Zdepth);
                // The head origin shifts by -7, or by 15 when mirrored, to keep the head on the
                // body both ways.
                headOffsetX = -7;
                if (this.Se == SpriteEffects.FlipHorizontally)
                {
                    headOffsetX = 15;
                }
                // Cawing reads the head row 38 pixels higher, at 64 instead of 102.
                if (this.cawing)
                {
                    spriteBatch.Draw(this.Sprite, new Vector2((float)((int)this.Position.X), (int)this.Position.Z - posY), new Rectangle(this.TextureOffset.X + 608 + this.Frame * 34, this.TextureOffset.Y + this.DamageHeight + 102 - 38, 34, 38), Color.White, 0f, new Vector2(17 + headOffsetX, 31f), this.Scale, this.Se, this.Position.Z + this.Zdepth);
                }
                else
                {
                    spriteBatch.Draw(this.Sprite, new Vector2((float)((int)this.Position.X), (int)this.Position.Z - posY), new Rectangle(this.TextureOffset.X + 608 + this.Frame * 34, this.TextureOffset.Y + this.DamageHeight + 102, 34, 38), Color.White, 0f, new Vector2(17 + headOffsetX, 31f), this.Scale, this.Se, this.Position.Z + this.Zdepth);
                }
            }
            else if (this.drawAnimation == Animations.FastFlap)
            {
                // The fast flap uses the top row, 112 by 64 per frame.
                spriteBatch.Draw(this.Sprite, new Vector2((float)((int)this.Position.X), (int)this.Position.Z - posY), new Rectangle(this.TextureOffset.X + this.Frame * 112, this.TextureOffset.Y + this.DamageHeight, 112, 64), Color.White, 0f, new Vector2(60f, 34f), this.Scale, this.Se, this.Position.Z + this.Zdepth);
            }
            else if (this.drawAnimation == Animations.Swoop)
            {
                // Swoop frames are 96 by 48, starting at X 608.
                spriteBatch.Draw(this.Sprite, new Vector2((float)((int)this.Position.X), (int)this.Position.Z - posY), new Rectangle(this.TextureOffset.X + 608 + this.Frame * 96, this.TextureOffset.Y + this.DamageHeight, 96, 48), Color.White, 0f, new Vector2(48f, 24f), this.Scale, this.Se, this.Position.Z + this.Zdepth);
            }
            // The shadow fades and grows with height: alpha is 0.3 - posY / 2000 and scale gains
            // posY / 300. At posY 300 that gives alpha 0.15 and scale + 1; at 600 or more, alpha
            // is 0 or below.
            spriteBatch.Draw(this.Sprite, new Vector2((float)((int)this.Position.X), (float)((int)this.Position.Z)), new Rectangle(this.TextureOffset.X + 560, this.TextureOffset.Y, 48, 32), Color.White * (0.3f - this.posY / 2000), 0f, new Vector2(24f, 6f), this.Scale + this.posY / 300, this.Se, 3f + this.Zdepth);
        }

        /// <summary>
        /// Draw handles only IdleFlap, FastFlap and Swoop.
        /// </summary>
        private enum Animations
        {
            PermaIdle,
            IdleFlap,
            FastFlap,
            Swoop,
            VSweep
        }
    }
}
