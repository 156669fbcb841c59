/*
 * Runs a multi-phase boss that owns seven arm enemies and steps through a timed attack cycle.
 * Update runs one branch per Animations value, advancing Frame on a millisecond Timer and changing
 * state when loops finish, while MoveMe pauses that timer and glides the body toward
 * DesiredPosition. After the state branch, Update places the arms on a circle around the body,
 * applies the health floor, computes the hit flicker and starts death when health runs out. Idle
 * is the hub: after three Idle loops, AttackInt picks the next step (lower arms and chase, suck in
 * then shoot or spit, recentre, raise water, dive). A dive ends in UnderWater until LowerRise
 * restarts ComeUp, and once Die starts ExplodingTimer, Update runs only the explosion sequence
 * that clears arms and projectiles and places the reward chest.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BlossomTales2
{
    /// <summary>
    /// The arms are separate entries in the level's enemy list, and this class holds them by
    /// reference so the body can place and command them.
    /// </summary>
    public class BossOctopus : Enemy
    {
        /// <summary>
        /// Each value selects one branch in Update; Row and Frame are set alongside it to pick the
        /// sprite cells.
        /// </summary>
        public enum Animations
        {
            LongIdle,
            Idle,
            Shoot,
            ArmChase,
            LowerArms,
            RaiseArms,
            SuckingIn,
            SpittingPlayer,
            ArmSpin,
            RicochetArms,
            MoveAround,
            ComeUp,
            GoDown,
            UnderWater,
            
        }

        /// <summary>
        /// Starts in ComeUp to match the constructor's Frame 3 and Row 2, so the body first plays
        /// its surfacing frames backwards.
        /// </summary>
        public BossOctopus.Animations Animation = BossOctopus.Animations.ComeUp;
        /// <summary>
        /// In LowerArms and ArmChase this counts launched arms and then keeps counting loops as a
        /// delay: 0–6 launch arms, 10 sends the body to a new spot, and 11 returns to Idle.
        /// </summary>
        int armIndex = 0;
        List<OctopusArm> arms = new List<OctopusArm>();
        /// <summary>
        /// Orbit radius of each arm around the body, in world units; it starts at 148 and becomes
        /// 128 whenever ComeUp or RicochetArms spreads the arms again.
        /// </summary>
        float armDistAway = 128 + 20;
        float armVelocity = 0.1f;
        /// <summary>
        /// Radians added to each arm's angle per frame, so a full orbit takes about 628 frames (2π
        /// / 0.01).
        /// </summary>
        float armRotationVelocity = 0.01f;
        /// <summary>
        /// While true, the next finished ComeUp enters LongIdle instead of Idle; it is cleared at
        /// that moment, so only that surfacing uses LongIdle.
        /// </summary>
        public bool longIdle = true;

        /// <summary>
        /// Glide target for MoveMe; only X and Z are compared, so Y is ignored.
        /// </summary>
        Vector3 DesiredPosition = Vector3.Zero;
        /// <summary>
        /// 0 while alive; Die sets it to 1, and Update then adds 1 each frame to run the death
        /// sequence.
        /// </summary>
        int ExplodingTimer = 0;
        int smokeTimer = 0;
        /// <summary>
        /// Step of the attack cycle taken when Idle finishes: 0 lower arms, 1 suck in, 2 recentre,
        /// 3 raise water, anything else dive; the dive sets it back to 0.
        /// </summary>
        int AttackInt = 0;
        /// <summary>
        /// While true, Update moves the body instead of advancing the animation timer.
        /// </summary>
        bool MoveMe = false;
        bool switchx = false;
        bool switchz = false;
        /// <summary>
        /// Speed multiplier for MoveAround, raised by 0.01 per frame up to 1, so the movement eases
        /// in over about 100 frames.
        /// </summary>
        float velPower = 0;
        /// <summary>
        /// Number of dives so far; the health floor in Update keeps the boss alive until this
        /// reaches 2.
        /// </summary>
        int dropCount = 0;

        public BossOctopus(Vector3 position)
        {
            Name = "BossOctopus";
            Position = position;
            StartPosition = position;
            Size = new Vector3(32, 30, 28);
            Health = 70;
            DamageOffset = 144;

            // Either reads the sprite's place in a shared texture atlas or loads a standalone
            // texture named after the boss.
            if (Game1.USE_TAOS)
			{
                TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"];
			}
            else
			{
                Sprite = Game1.content.Load<Texture2D>("Sprites/Bosses/" + Name);
            }

            // Frame 3 on row 2 is the first ComeUp frame, and ComeUp counts Frame down until it
            // drops below 0.
            Frame = 3;
            Timer = 0;
            Row = 2;

            //spawn arms
            float gap = ((float)Math.PI * 2) / 7f;
            // Places arm i at angle i·2π/7 (about 0.898 rad apart) on a 148-unit circle, with the
            // circle's second axis mapped to world Z; for example, arm 0 sits 148 units along +X
            // from the body.
            for (int i = 0; i < 7; i++)
            {
                Vector2 VectorDist = AngleToVector(i * gap) * armDistAway;
                Vector2 pos = new Vector2(this.Position.X + VectorDist.X, this.Position.Z + VectorDist.Y);
                OctopusArm oa = new OctopusArm(new Vector3(pos.X, 0, pos.Y), i * gap);
                // Each arm is added to the level's enemies so it updates and collides on its own;
                // it is then read back from the end of that list, so this list holds the same
                // object.
                Game1.CurrentLevel.Enemies.Add(oa);
                arms.Add((OctopusArm)Game1.CurrentLevel.Enemies[Game1.CurrentLevel.Enemies.Count - 1]);
            }
        }

        /// <summary>
        /// Refuses attacks while the body is surfacing, diving or under water.
        /// </summary>
        public override bool CanAttack()
        {
            if (this.Animation == Animations.ComeUp || this.Animation == Animations.GoDown || this.Animation == Animations.UnderWater)
                return false;

            return base.CanAttack();
        }

        /// <summary>
        /// Contact from the player counts only when CanAttack allows it, so the body can't be hit
        /// during ComeUp, GoDown or UnderWater.
        /// </summary>
        public override void PlayerCollision(string xz, int damage=1)//player xz
        {
            if (this.CanAttack())
                base.PlayerCollision(xz, damage);
        }

        /// <summary>
        /// Touching the body costs the player 1 damage with force 8, using the boss position as the
        /// source.
        /// </summary>
        public override void CollisionPlayer()//non attacking collision
        {
            Game1.player.DamageMe(Position, 1, 8, false);
        }

        /// <summary>
        /// Caps each hit at 5. A hit lands only while DamageTimer is below 560, and then restarts
        /// the flicker at 400 (399 for a 1-point hit) and subtracts health; the death sequence
        /// reloads the timer to 620, which refuses hits until it drops below 560.
        /// </summary>
        public override void DamageMe(Vector3 otherPosition, int damage, float force)
        {
            if (damage > 5)
                damage = 5;
            if (this.DamageTimer < 560 && damage > 0)
            {
                this.DamageTimer = 400;
                if (damage == 1)
                    this.DamageTimer = 399;
                this.Health -= damage;
                Game1.playSoundCue("blank053");
            }
        }

        public override void Update(GameTime gameTime)
        {
            // Advances queued tweens, such as SuckingIn's rumble timers, by elapsed seconds scaled
            // by the game's time factor.
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
            // Death sequence: while ExplodingTimer runs, only this block executes, and the return
            // below skips the state machine.
            if (this.ExplodingTimer > 0)
            {
                ExplodingTimer += 1;
                // On the third tick, every projectile and every OctopusArm is killed, so nothing
                // keeps attacking during the explosion.
                if (ExplodingTimer == 3)
                {
                    for (int i = 0; i < Game1.Projectiles.Count; i++)
                    {
                        Game1.Projectiles[i].Die();
                    }

                    for (int i = 0; i < Game1.CurrentLevel.Enemies.Count; i++)
                    {
                        if (Game1.CurrentLevel.Enemies[i] is OctopusArm)
                        {
                            Game1.CurrentLevel.Enemies[i].Die();
                        }
                    }
                }

                // Every 10 ticks adds a shake, a white burst at a random spot up to 70 units to
                // either side and 0–75 units up, and a sound; ticks 10 through 130 give 13 bursts.
                if (this.ExplodingTimer % 10 == 0)
                {
                    Game1.Camera.Shake(8, 0.95f);
                    Game1.Particles.Add(new WhiteCircleExplosion(this.Position + new Vector3(Game1.RandomNumber.Next(-70, 70), Game1.RandomNumber.Next(0, 76), 32)));
                    Game1.playSoundCue("poof");
                }

                // At tick 130 the boss is removed and the final effects play. A chest with ID 21
                // is placed at height 700 over the boss, the player is given HeartQ_4 directly,
                // and the global defeat flag is set.
                if (this.ExplodingTimer == 130)
                {
                    Game1.playSoundCue("blank094");
                    this.Alive = false;
                    Game1.Camera.Shake(12, 0.95f);
                    Game1.Particles.Add(new SmokePuff(this.Position, 4, 4, false));
                    Game1.makeLightOrb(Position, 30, 1f, 0f, 4);
                    Game1.makeParticleExplosion(Position, Color.White, 100, 50, 0.5f);

                    Chest c = new Chest(new Vector3(this.Position.X, 700, this.Position.Z));
                    c.IDNumber = 21;
                    Game1.CurrentLevel.LevelObjects.Add(c);
                    Game1.player.GiveItem(EquipableItem.ItemList.HeartQ_4, true);

                    Game1.Globals.Def_BossOctopus = true;
                }

                this.DamageHeight = 0;
                // Keeps the hit flicker running during the explosion. When DamageTimer runs out it
                // is reloaded to 620, so the four-window flicker repeats about every 620 ms until
                // the boss is removed.
                if (this.DamageTimer > 0)
                {
                    this.DamageTimer -= gameTime.ElapsedGameTime.Milliseconds;
                    if ((this.DamageTimer > 0 && this.DamageTimer < 80) ||
                    (this.DamageTimer > 160 && this.DamageTimer < 240) ||
                    (this.DamageTimer > 320 && this.DamageTimer < 400) ||
                    (this.DamageTimer > 480 && this.DamageTimer < 561))
                    {
                        this.DamageHeight = this.DamageOffset;
                    }
                    this.AttackTimer = 1000;
                }
                else
                    this.DamageTimer = 620;
                // Returning here stops movement, arm orbit, the health floor and the Die check
                // from running while exploding.
                return;
            }

            // Glide: steps 2 units per frame (scaled by TimeDelta) toward DesiredPosition until
            // the body is within 16 units of it on both X and Z.
            if (this.MoveMe)
            {
                if (this.Position.X < this.DesiredPosition.X - 16 || this.Position.Z < this.DesiredPosition.Z - 16 ||
                    this.Position.X > this.DesiredPosition.X + 16 || this.Position.Z > this.DesiredPosition.Z + 16)
                {
                    // Takes the angle of the offset from the body to the target and turns it back
                    // into a unit direction; the same round-trip aims dust and bombs at the body
                    // further down.
                    float a = VectorToAngle(new Vector2(this.DesiredPosition.X - this.Position.X, this.DesiredPosition.Z - this.Position.Z));
                    Vector2 v = AngleToVector(a) * 2;
                    this.Position += new Vector3(v.X, 0, v.Y) * Game1.TimeDelta;
                }
                else
                {
                    // On arrival the animation timer restarts from 0; Timer doesn't advance during
                    // the glide, so the current state simply resumes.
                    this.MoveMe = false;
                    this.Timer = 0;
                }
            }
            else
            {

                // Animation clock in milliseconds scaled by TimeDelta; each branch below compares
                // it with its own frame length and resets it.
                Timer += (int)((float)gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                // LongIdle loops frames 0–7 every 80 ms. On a wrap, Next(0,10) gives 5–9 half the
                // time, which restarts at frame 1; otherwise it restarts at frame 0.
                if (this.Animation == BossOctopus.Animations.LongIdle)
                {
                    if (this.Timer > 80)
                    {
                        this.Timer = 0;
                        this.Frame++;
                        if (this.Frame > 7)
                        {
                            this.Frame = 0;
                            if (Game1.RandomNumber.Next(0, 10) > 4)
                            {
                                this.Frame = 1;
                            }
                        }
                    }
                }
                else if (this.Animation == BossOctopus.Animations.Idle)
                {
                    // Idle alternates frames 0 and 1 every 80 ms; after three full loops
                    // SecondTimer resets and AttackInt chooses the next step.
                    if (this.Timer > 80)
                    {
                        this.Timer = 0;
                        this.Frame++;
                        if (this.Frame > 1)
                        {
                            this.Frame = 0;
                            this.SecondTimer++;
                            if (this.SecondTimer > 2)
                            {
                                this.SecondTimer = 0;
                                // Step 0 switches to LowerArms and glides to the level's
                                // horizontal centre at Z 640, which is row 10 of the 64-unit
                                // tiles.
                                if (this.AttackInt == 0)
                                {
                                    this.AttackInt = 1;
                                    this.Animation = Animations.LowerArms;
                                    this.Frame = 0;
                                    this.Row = 0;
                                    this.MoveMe = true;
                                    this.DesiredPosition = new Vector3(Game1.CurrentLevel.Width * 64 / 2, 0, 10 * 64);
                                }
                                else if (this.AttackInt == 1)
                                {
                                    // Step 1 switches to SuckingIn and queues a 0.75 s tween timer
                                    // with Repeat(6), running rumbleEvent's sound and shake at the
                                    // start of each run.
                                    this.AttackInt = 2;
                                    this.Animation = Animations.SuckingIn;
                                    Action rumbleEvent = () => {
																	    Game1.playSoundCue("blank154");
																	    Game1.Camera.Shake(8f, 0.95f);
																    };

                                    tweener.Timer(0.75f, 0f)
                                    .OnBegin(rumbleEvent)
                                    .Repeat(6);
                                    this.Frame = 0;
                                    this.Row = 1;
                                }
                                else if (this.AttackInt == 2)
                                {
                                    // Step 2 returns the body to (centre, 640), because Shoot and
                                    // SpittingPlayer end by sending it to the centre of the level.
                                    this.AttackInt = 3;
                                    this.MoveMe = true;
                                    this.DesiredPosition = new Vector3(Game1.CurrentLevel.Width * 64 / 2, 0, 10 * 64);
                                }
                                else if (this.AttackInt == 3)
                                {
                                    // Step 3 raises the water, turns on every WaterPipe, and sets
                                    // every SwitchPipe to frame 1 with its boss block cleared.
                                    this.AttackInt = 4;
                                    Game1.WaterLevelUp = true;
                                    Game1.playSoundCue("blank154");
                                    foreach (LevelObject lo in Game1.CurrentLevel.LevelObjects)
                                    {
                                        if (lo is WaterPipe)
                                        {
                                            ((WaterPipe)lo).ON = true;
                                        }
                                        else if (lo is SwitchPipe)
                                        {
                                            lo.Frame = 1;
                                            ((SwitchPipe)lo).bossBlock = false;
                                        }
                                    }
                                }
                                else
                                {
                                    // Step 4, reached by any value above 3, counts a dive and
                                    // plays the splash, enters GoDown on row 2, and resets the
                                    // cycle to 0. Every arm is sent ricocheting outward at speed 3
                                    // along its orbit angle.
                                    this.dropCount++;

                                    this.Animation = Animations.GoDown;
                                    Game1.makeParticleExplosion(this.Position, new Microsoft.Xna.Framework.Color(175, 224, 255), 50, 10, 0.5f);
                                    Game1.makeParticleExplosion(this.Position, Microsoft.Xna.Framework.Color.White, 50, 10, 0.5f);
                                    Game1.Camera.Shake(12f, 0.96f);
                                    Game1.playSoundCue("blank057");
                                    this.Row = 2;
                                    this.Frame = 0;

                                    this.AttackInt = 0;
                                    for (int i = 0; i < arms.Count; i++)
                                    {
                                        arms[i].Animation = OctopusArm.Animations.Ricochet;
                                        Vector2 v = AngleToVector(arms[i].rotation) * 3;
                                        arms[i].Velocity = new Vector3(v.X, 0, v.Y);
                                    }
                                }
                            }
                        }
                    }
                }
                else if (this.Animation == BossOctopus.Animations.Shoot)
                {
                    // Shoot uses 100 ms frames. At frame 4 one OctopusOrb is fired from the body
                    // with velocity 8 along +Z; after frame 5 the boss returns to Idle, raises the
                    // arms and glides to the centre of the level.
                    if (this.Timer > 100)
                    {
                        this.Timer = 0;
                        this.Frame++;
                        if (this.Frame == 4)
                        {
                            Game1.Projectiles.Add(new OctopusOrb(new Vector3(this.Position.X, this.Position.Y, this.Position.Z), new Vector3(0, 0, 8), 0, true));
                        }
                        if (this.Frame > 5)
                        {
                            this.Animation = BossOctopus.Animations.Idle;
                            this.Row = 0;
                            this.Frame = 1;
                            this.SecondTimer = 0;
                            // Indexes arms 0–6 directly, relying on the constructor having created
                            // seven.
                            for (int i = 0; i < 7; i++)
                            {
                                arms[i].InitAnimation(OctopusArm.Animations.RaiseArm);
                            }
                            MoveMe = true;
                            DesiredPosition = new Vector3(Game1.CurrentLevel.Width * 64 / 2, 0, Game1.CurrentLevel.Height * 64 / 2);
                        }
                    }
                }
                else if (this.Animation == BossOctopus.Animations.LowerArms)
                {
                    // LowerArms uses 100 ms frames. At frame 2 all arms start lowering, and
                    // armIndex is set to arms.Count, so the first wrap after frame 7 passes the
                    // check and enters ArmChase with Frame 0 and armIndex 0.
                    if (this.Timer > 100)
                    {
                        this.Timer = 0;
                        this.Frame++;
                        if (Frame == 2)
                        {
                            for (int i = 0; i < arms.Count; i++)
                            {
                                arms[i].InitAnimation(OctopusArm.Animations.LowerArm);
                            }
                            armIndex = arms.Count;
                        }
                        if (this.Frame > 7)
                        {
                            this.Frame = 0;
                            if (armIndex >= arms.Count)
                            {
                                this.Animation = Animations.ArmChase;
                                armIndex = 0;
                            }
                        }
                    }
                }
                else if (this.Animation == BossOctopus.Animations.ArmChase)
                {
                    // ArmChase cycles frames 1–7 at 100 ms. Each time Frame is 1, the arm at
                    // armIndex (if one is left) starts chasing from an invisible alpha of 0, and
                    // armIndex advances. For example, the first tick moves Frame from 0 to 1, the
                    // next launches arm 0, and arms 1–6 follow one per 700 ms loop.
                    if (this.Timer > 100)
                    {
                        this.Timer = 0;
                        if (Frame == 1)
                        {
                            if (armIndex < arms.Count)
                            {
                                // The first arm starts at the body, and each later arm starts
                                // where the previous arm is at that moment, forming a chain.
                                if (armIndex == 0)
                                    arms[armIndex].Position = this.Position;
                                else
                                    arms[armIndex ].Position = arms[armIndex-1 ].Position;

                                arms[armIndex].InitAnimation(OctopusArm.Animations.ChasePlayer);
                                arms[armIndex].Alpha = 0f;
                            }
                            armIndex++;
                        }
                        this.Frame++;
                        if (this.Frame > 7)
                        {
                            Frame = 1;
                            // armIndex reaches 10 three loops after the last arm leaves, and the
                            // body then glides to Z 448 (row 7). Because the glide freezes Timer,
                            // the next wrap (11) comes after arrival and returns to Idle.
                            if (armIndex == 10)
                            {
                                MoveMe = true;
                                DesiredPosition = new Vector3(Game1.CurrentLevel.Width * 64 / 2, 0, 7 * 64);
                            }
                            if (armIndex > 10)
                            {
                                armIndex = 0;
                                this.Animation = Animations.Idle;
                            }
                        }
                    }
                }
                else if (this.Animation == BossOctopus.Animations.SuckingIn)
                {
                    // SuckingIn forces row 1 and steps frames 0–5 at 80 ms, then loops 4–5. Each
                    // loop adds to SecondTimer, and after 23 loops the boss switches to Shoot.
                    Row = 1;
                    if (this.Timer > 80)
                    {
                        this.Timer = 0;
                        this.Frame++;
                        if (this.Frame > 5)
                        {
                            Frame = 4;
                            SecondTimer++;
                            if (SecondTimer > 22)
                            {
                                SecondTimer = 0;
                                Row = 1;
                                Frame = 0;
                                Animation = Animations.Shoot;
                            }
                        }
                    }
                    // The suction effects below run only while Frame is 4 or 5.
                    if (Frame > 3)
                    {
                        // Adds one dust particle per frame at a random spot from 600 left to 599
                        // right and 50 below to 499 above the body's Z, flying at speed 12 along
                        // the angle toward the body.
                        Vector3 randPos = new Vector3(this.Position.X + Game1.RandomNumber.Next(-600, 600), 0, this.Position.Z + Game1.RandomNumber.Next(-50, 500));
                        float out_a = VectorToAngle(new Vector2(this.Position.X - randPos.X, this.Position.Z - randPos.Z));
                        Vector2 vel = AngleToVector(out_a) * 12;
                        Game1.Particles.Add(new P_Dust(randPos, new Vector3(vel.X, 0f, vel.Y), new Vector3(1f, 1f, 1f), Color.White, 1, 0));

                        // Distance between player and body in the X/Z plane.
                        float dist = Vector2.Distance(Game1.player.PositionV2(), this.PositionV2());
                        // Within 80 units the player is swallowed, frozen and hidden until
                        // SpittingPlayer releases it.
                        if (dist < 80)
                        {
                            Game1.player.StopUpdating = true;
                            Game1.player.StopDrawing = true;
                            this.Animation = Animations.SpittingPlayer;
                            this.Frame = 0;
                            this.Row = 1;
                            this.SecondTimer = 0;
                        }
                        else if (dist < 800 && Game1.player.DamageTimer < 200)
                        {
                            // Between 80 and 800 units, and only while the player's DamageTimer is
                            // under 200, sets the player's DamageVelocity. The vector comes from
                            // GetVelocityToPlayer with strength (800 − dist)/150 capped at 3,
                            // negated, with X scaled by 1.2; for example, dist 500 gives 2, and
                            // dist 200 gives 4, capped to 3.
                            float tpow = (800 - dist) / 150f;
                            if (tpow > 3)
                                tpow = 3;
                            Vector3 v = this.GetVelocityToPlayer(tpow, 0, 0);
                            v *= -1;
                            v.X *= 1.2f;
                            Game1.player.DamageVelocity = v;
                        }
                        // Each bomb is also affected: beyond 72 units it drifts along the angle
                        // toward the body at 4 units per frame (4.8 on X), and within 72 it either
                        // hurts the boss or is set off.
                        for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                        {
                            if (Game1.CurrentLevel.LevelObjects[i] is Bomb)
                            {
                                if (Vector2.Distance(Game1.CurrentLevel.LevelObjects[i].PositionV2(), PositionV2()) < 72)
                                {
                                    // A close bomb counts as swallowed only when it is more than
                                    // 32 units further along +Z than the body. It then deals 5
                                    // through DamageMe (so the same cap and timer rule apply),
                                    // disappears and ends the suction in Idle with smoke and
                                    // raised arms. Any other bomb that close is blown up, and the
                                    // loop still visits the remaining bombs this frame.
                                    if (this.Position.Z + 32 < Game1.CurrentLevel.LevelObjects[i].Position.Z)
                                    {
                                        Game1.Camera.Shake(12f, 0.93f);
                                        Game1.fadeController.flashScreen_Lights(Color.White, null, 0f, 0.8f, 0.4f, true, 1);
                                        Game1.playSoundCue("blank058");

                                        this.DamageMe(Position, 5, 0);

                                        Game1.CurrentLevel.LevelObjects[i].Alive = false;


                                        this.Animation = Animations.Idle;
                                        this.Frame = 0;
                                        this.Row = 0;
                                this.SecondTimer = 0;
                                smokeTimer = 300;
                                // 50 smoke puffs: about half spread wide and rise on Y, and the
                                // rest start in a narrow band at Z +64 to +69 and drift along +Z.
                                for (int x = 0; x < 50; x++)
                                {
                                    if (Game1.RandomNumber.Next(10) > 4)
                                        Game1.Particles.Add(new P_WhiteSmoke(Position + new Vector3(Game1.RandomNumber.Next(-130, 130), Game1.RandomNumber.Next(0, 64), Game1.RandomNumber.Next(-32
                                            , 100)), new Vector3(0, Game1.RandomFloat(15, 25, 10), 0), 0, false));
                                    else
                                        Game1.Particles.Add(new P_WhiteSmoke(Position + new Vector3(Game1.RandomNumber.Next(-16, 16), Game1.RandomNumber.Next(0, 0), Game1.RandomNumber.Next(64,
                                            70)), new Vector3(0, 0, Game1.RandomFloat(20, 65, 10)), 0, false));
                                }
                                for (int armNumber = 0; armNumber < 7; armNumber++)
                                {
                                    arms[armNumber].InitAnimation(OctopusArm.Animations.RaiseArm);
                                }
                                }
                                else
                                {
                                    ((Bomb)Game1.CurrentLevel.LevelObjects[i]).Blow();
                                }
                                }
                                else
                                {
                                    // Angle from the bomb to the body; the bomb is nudged along
                                    // it.
                                    float a = VectorToAngle(new Vector2(this.Position.X - Game1.CurrentLevel.LevelObjects[i].Position.X, this.Position.Z - Game1.CurrentLevel.LevelObjects[i].Position.Z));
                                    Vector2 v = AngleToVector(a) * 4;
                                    Game1.CurrentLevel.LevelObjects[i].Position.X += v.X * 1.2f * Game1.TimeDelta;
                                    Game1.CurrentLevel.LevelObjects[i].Position.Z += v.Y * Game1.TimeDelta;
                                }
                            }
                        }
                    }
                }
                else if (this.Animation == BossOctopus.Animations.SpittingPlayer)
                {
                    // SpittingPlayer uses 80 ms frames. At frame 4 the player reappears and takes
                    // 2 damage, is placed 80 units along +Z from the body with its velocity
                    // cleared, and is knocked back along +Z at 16 while facing direction 3.
                    Row = 1;
                    if (this.Timer > 80)
                    {
                        this.Timer = 0;
                        this.Frame++;
                        if (this.Frame == 4)
                        {
                            Game1.player.StopUpdating = false;
                            Game1.player.StopDrawing = false;
                            Game1.player.DamageMe(Position, 2, 0, false);
                            Game1.player.Position.X = this.Position.X;
                            Game1.player.Position.Z = this.Position.Z + 80;
                            Game1.player.Velocity = Vector3.Zero;
                            Game1.player.DamageVelocity = new Vector3(0, 0, 16);
                            Game1.player.Direction = 3;
                            Game1.player.CurrentAnimation = Player.Animations.KnockedBack;
                            Game1.player.Frame = 4;
                        }
                        // After frame 5 it ends the same way as Shoot: Idle, raised arms and a
                        // glide to the centre of the level.
                        if (this.Frame > 5)
                        {
                            this.Animation = BossOctopus.Animations.Idle;
                            this.Frame = 0;
                            this.Row = 0;
                            this.SecondTimer = 0;
                            for (int i = 0; i < 7; i++)
							{
                                arms[i].InitAnimation(OctopusArm.Animations.RaiseArm);
                            }
                            MoveMe = true;
                            DesiredPosition = new Vector3(Game1.CurrentLevel.Width * 64 / 2, 0, Game1.CurrentLevel.Height * 64 / 2);
                        }
                    }
                }
                else if (this.Animation == BossOctopus.Animations.ArmSpin)
                {
                    // ArmSpin only alternates frames 0 and 1 every 100 ms, and this branch
                    // contains no transition out of it.
                    if (this.Timer > 100)
                    {
                        this.Timer = 0;
                        this.Frame++;
                        if (this.Frame > 1)
                        {
                            this.Frame = 0;
                            
                        }
                    }
                }
                else if (this.Animation == BossOctopus.Animations.RicochetArms)
                {
                    // RicochetArms counts 8-frame loops in SecondTimer. Loop 1 sends every arm
                    // ricocheting at speed 4, loop 10 lowers them, and loop 12 spreads them again
                    // at radius 128, raises them and returns to Idle. The orbit code below skips
                    // this state, so the arms travel freely.
                    if (this.Timer > 100)
                    {
                        this.Timer = 0;
                        this.Frame++;
                        if (this.Frame > 7)
                        {
                            this.Frame = 0;
                            this.SecondTimer++;
                            if (this.SecondTimer == 1)
                            {
                                for (int i = 0; i < arms.Count; i++)
                                {
                                    arms[i].Animation = OctopusArm.Animations.Ricochet;
                                    Vector2 v = AngleToVector(arms[i].rotation) * 4;
                                    arms[i].Velocity = new Vector3(v.X, 0, v.Y);
                                }
                            }
                            else if (this.SecondTimer == 10)
                            {
                                for (int i = 0; i < arms.Count; i++)
                                {
                                    arms[i].Animation = OctopusArm.Animations.LowerArm;
                                }
                            }
                            else if (this.SecondTimer == 12)
                            {
                                this.Animation = BossOctopus.Animations.Idle;
                                this.Row = 0;
                                this.Frame = 1;
                                this.SecondTimer = 0;
                                float gap = ((float)Math.PI * 2) / 7f;
                                this.armDistAway = 128;
                                for (int i = 0; i < 7; i++)
                                {
                                    Vector2 VectorDist = AngleToVector(i * gap) * armDistAway;
                                    Vector2 pos = new Vector2(this.Position.X + VectorDist.X, this.Position.Z + VectorDist.Y);
                                    arms[i].Position = new Vector3(pos.X, 0, pos.Y);
                                    arms[i].rotation = i * gap;
                                    arms[i].InitAnimation(OctopusArm.Animations.RaiseArm);
                                }
                            }
                        }
                    }
                }
                else if (this.Animation == BossOctopus.Animations.MoveAround)
                {
                    // MoveAround returns to Idle after 8 loops of frames 0–7 and raises every arm
                    // that isn't itself in MovingAround.
                    if (this.Timer > 100)
                    {
                        this.Timer = 0;
                        this.Frame++;
                        if (this.Frame > 7)
                        {
                            this.Frame = 0;
                            this.SecondTimer++;
                            
                            if (this.SecondTimer == 8)
                            {
                                this.Animation = BossOctopus.Animations.Idle;
                                this.Row = 0;
                                this.Frame = 1;
                                this.SecondTimer = 0;
                                for (int i = 0; i < arms.Count; i++)
                                {
                                    if (arms[i].Animation != OctopusArm.Animations.MovingAround)
                                    {
                                        arms[i].InitAnimation(OctopusArm.Animations.RaiseArm);
                                    }
                                }
                            }
                        }
                    }

                    // Each axis moves separately. If a collision cell 128 units (two tiles) to
                    // either side on that axis is solid, the step is undone and that velocity
                    // component is reversed.
                    switchx = false;
                    switchz = false;
                    if (velPower < 1)
                        velPower += 0.01f;

                    Position.X += Velocity.X * Game1.TimeDelta * velPower;

                    // Grid_Collision is indexed [Z/64, X/64]; for example, at X 640 the X probes
                    // read columns 12 and 8 of the body's row.
                    if (Game1.CurrentLevel.Grid_Collision[(int)Position.Z / 64, ((int)Position.X + 128) / 64] == 1 ||
                        Game1.CurrentLevel.Grid_Collision[(int)Position.Z / 64, ((int)Position.X - 128) / 64] == 1)
                    {
                        Position.X -= Velocity.X * Game1.TimeDelta * velPower;
                        Velocity.X *= -1;
                    }

                    Position.Z += Velocity.Z * Game1.TimeDelta * velPower;
                    if (Game1.CurrentLevel.Grid_Collision[((int)Position.Z + 128) / 64, (int)Position.X / 64] == 1 ||
                        Game1.CurrentLevel.Grid_Collision[((int)Position.Z - 128) / 64, (int)Position.X / 64] == 1)
                    {
                        Position.Z -= Velocity.Z * Game1.TimeDelta * velPower;
                        Velocity.Z *= -1;
                    }

                    if (switchx)
                        Velocity.X *= -1;
                    if (switchz)
                        Velocity.Z *= -1;
                }
                else if (this.Animation == BossOctopus.Animations.GoDown)
                {
                    // GoDown plays frames 0–3 at 100 ms and then switches to UnderWater, where
                    // Draw hides the body and CanAttack is false. No branch in Update leaves
                    // UnderWater; LowerRise sets ComeUp.
                    if (this.Timer > 100)
                    {
                        this.Timer = 0;
                        this.Frame++;
						if (this.Frame > 3)
						{
                            this.Animation = BossOctopus.Animations.UnderWater;
                        }
                    }
                }
                else if (this.Animation == BossOctopus.Animations.ComeUp)
                {
                    // ComeUp plays row 2 backwards every 100 ms. Once Frame drops below 0 it
                    // enters LongIdle the first time; later it enters Idle and spreads the arms
                    // evenly at radius 128 and raises them.
                    if (this.Timer > 100)
                    {
                        this.Timer = 0;
                        this.Frame--;
                        if (this.Frame < 0)
						{
                            if (longIdle)
                            {
                                longIdle = false;
                                this.Animation = BossOctopus.Animations.LongIdle;
                                this.Row = 0;
                                this.Frame = 1;
                                this.SecondTimer = 0;
                            }
                            else
                            {
                                this.Animation = BossOctopus.Animations.Idle;
                                this.Row = 0;
                                this.Frame = 1;
                                this.SecondTimer = 0;
                                float gap = ((float)Math.PI * 2) / 7f;
                                this.armDistAway = 128;
                                for (int i = 0; i < 7; i++)
                                {
                                    Vector2 VectorDist = AngleToVector(i * gap) * armDistAway;
                                    Vector2 pos = new Vector2(this.Position.X + VectorDist.X, this.Position.Z + VectorDist.Y);
                                    arms[i].Position = new Vector3(pos.X, 0, pos.Y);
                                    arms[i].rotation = i * gap;
                                    arms[i].InitAnimation(OctopusArm.Animations.RaiseArm);
                                }
                            }
                        }
                    }
                }
            }

            // Keeps the arms orbiting: && binds tighter than ||, so this runs in every state
            // except RicochetArms, UnderWater and ComeUp, and in those too while MoveMe is set.
            // ArmChase is left out so chasing arms aren't pulled back.
            if (this.Animation != BossOctopus.Animations.RicochetArms && this.Animation != BossOctopus.Animations.UnderWater && this.Animation != BossOctopus.Animations.ComeUp || this.MoveMe)
            {
                if (this.Animation != BossOctopus.Animations.ArmChase)
                {
                    for (int i = 0; i < arms.Count; i++)
                    {
                        arms[i].rotation += armRotationVelocity;
                        // Each arm's angle advances, and its position is recomputed on the
                        // armDistAway circle; arms left of the body are drawn mirrored.
                        Vector2 VectorDist = AngleToVector(arms[i].rotation) * armDistAway;
                        Vector2 pos = new Vector2(this.Position.X + VectorDist.X, this.Position.Z + VectorDist.Y);
                        arms[i].Position = new Vector3(pos.X, 0, pos.Y);
                        arms[i].Se = SpriteEffects.None;
                        if (arms[i].Position.X < this.Position.X)
                            arms[i].Se = SpriteEffects.FlipHorizontally;
                    }
                }
            }

            // Health floor: until the boss has dived twice, health below 10 is reset to 13. For
            // example, at 8 with dropCount 1 it goes back to 13; once dropCount is 2 it can reach
            // 0.
            if (this.Health < 10 && this.dropCount < 2)
			{
                Health = 13;
            }

            // DamageTimer counts down in unscaled milliseconds. While it is in 1–79, 161–239,
            // 321–399 or 481–560, DamageHeight shifts the source rectangle down by DamageOffset
            // (144), so a hit starting at 400 gives three flashes.
            this.DamageHeight = 0;
            if (this.DamageTimer > 0)
            {
                this.DamageTimer -= gameTime.ElapsedGameTime.Milliseconds;
                if ((this.DamageTimer > 0 && this.DamageTimer < 80) ||
                    (this.DamageTimer > 160 && this.DamageTimer < 240) ||
                    (this.DamageTimer > 320 && this.DamageTimer < 400) ||
                    (this.DamageTimer > 480 && this.DamageTimer < 561))
                {
                    this.DamageHeight = this.DamageOffset;
                }
            }


            // Starts the death sequence once; on later frames the ExplodingTimer branch returns
            // early.
            if (Health < 1 && ExplodingTimer == 0)
            {
                Die();
            }
        }

        /// <summary>
        /// Draws the 64×48 cell at column Frame and row Row, plus DamageHeight, from the texture
        /// offset, anchored at (32, 29). Z serves as both screen Y and layer depth, and nothing is
        /// drawn while UnderWater. For example, Row 1 and Frame 4 without flicker read the cell at
        /// (offset.X + 256, offset.Y + 48).
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            if (this.Animation != BossOctopus.Animations.UnderWater)
                spriteBatch.Draw(this.Sprite, new Vector2((int)this.Position.X, (int)this.Position.Z), new Rectangle(this.TextureOffset.X + this.Frame * 64, this.TextureOffset.Y + DamageHeight + (this.Row * 48), 64, 48), Microsoft.Xna.Framework.Color.White, 0, new Vector2(32, 29), this.Scale, this.Se, Position.Z + 28 + this.Zdepth);
        }

        /// <summary>
        /// Stops the background music and sets ExplodingTimer to 1 so Update switches to the
        /// explosion branch; the guard makes repeated calls do nothing.
        /// </summary>
        public override void Die()
        {
            if (this.ExplodingTimer == 0)
            {
                Game1.SwitchBGMusic("stop", 0.01f, 1f);
                this.ExplodingTimer = 1;
            }
        }

        /// <summary>
        /// Brings the boss back up with splash effects, ComeUp from frame 4 on row 2, and every
        /// arm's Animation set to LowerArm. Timer −500 makes the first frame step wait until Timer
        /// passes 100, about 600 ms.
        /// </summary>
        public void LowerRise()
        {
            Animation = Animations.ComeUp;
            Game1.makeParticleExplosion(this.Position, new Microsoft.Xna.Framework.Color(175, 224, 255), 50, 10, 0.5f);
            Game1.makeParticleExplosion(this.Position, Microsoft.Xna.Framework.Color.White, 50, 10, 0.5f);
            Game1.Camera.Shake(12f, 0.96f);
            Game1.playSoundCue("blank057");
            Frame = 4;
            Timer = -500;
            this.Row = 2;
            for (int i = 0; i < arms.Count; i++)
            {
                arms[i].Animation = OctopusArm.Animations.LowerArm;
            }
        }
    }
}
