/*
 * Runs a pirate boss as a timer-driven state machine. Until StartFight runs, it sits in PermaIdle,
 * the enum default, flipping two frames. In Idle, a few 300 ms ticks lead to the next attack in a
 * fixed rotation: hat throws, then a horn blast that arms wall cannons, then a sword spin that
 * chases the player. Each state steps Frame on the millisecond Timer and reuses SecondTimer as its
 * own loop or phase counter, so that field means something different in every state. Die starts an
 * explosion sequence counted by ExplodingTimer. It replaces the normal state logic and ends by
 * clearing Alive, spawning a chest and advancing the main quest objective.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class BossPirateCaptain : Enemy
    {
        /// <summary>
        /// The constructor never sets this, so it starts at PermaIdle, the enum's first value.
        /// </summary>
        Animations Animation;
        enum Animations
        {
            PermaIdle, Idle, MakeBubbles, SwordSpin, SwordSlam, SpitSlime, SpawnParrot, ThrowHat, Walk, BlowHorn, Swimming
        }
        /// <summary>
        /// Rotation index, incremented before use: 0 throws hats, 1 blows the horn, anything else
        /// spins the sword and resets to -1. Starting at -1 makes the hats come first.
        /// </summary>
        int attack = -1;

        /// <summary>
        /// Target velocity during SwordSpin. The actual Velocity eases toward it.
        /// </summary>
        Vector3 desVel = Vector3.Zero;

        /// <summary>
        /// Set when a hat is thrown. While it is true, ThrowHat holds at Frame 7. The start of each
        /// ThrowHat attack clears it.
        /// </summary>
        public bool waitingForHat;

        /// <summary>
        /// True while the horn animation plays backwards to put the horn away.
        /// </summary>
        bool putAway;

        //Exploding
        int ExplodingTimer;

        /// <summary>
        /// Hats thrown so far in the current ThrowHat attack.
        /// </summary>
        int hatThrowCount;

        /// <summary>
        /// Set to 1 once the horn blast has repeated within one attack. It is reset when each
        /// attack starts.
        /// </summary>
        int thirdTimer;

        /// <summary>
        /// Milliseconds since StartFight, scaled by TimeDelta. It sets how long the health floor in
        /// Update lasts.
        /// </summary>
        int fightTimer;

        public BossPirateCaptain(Vector3 position)
        {
            Health = 50;
            Name = "BossPirateCaptain";
            Position = position;
            StartPosition = position;

            Size = new Vector3(16, 20, 8);
            Timer = 0;
            Row = 0;
            DamageOffset = 108;
            SecondTimer = -3;
            if (Game1.USE_TAOS == true)
            {
                TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"];
            }
            else
            {
                Sprite = Game1.content.Load<Texture2D>("Sprites/Bosses/" + Name);
            }
        }

        /// <summary>
        /// With SecondTimer at 2, the first 300 ms Idle tick pushes it to 3, so the first attack
        /// starts about 0.3 s in.
        /// </summary>
        internal void StartFight()
        {
            Animation = Animations.Idle;
            Frame = 0;
            Timer = 0;
            SecondTimer = 2;
            Row = 0;

            fightTimer = 0;
        }

        public override void Update(GameTime gameTime)
        {
            // Tweens and fightTimer use the TimeDelta scale, while the state timers below add raw
            // milliseconds.
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);

            fightTimer += (int)((float)gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);


            // While exploding, none of the state logic, movement or BaseUpdate below runs.
            if (ExplodingTimer > 0)
            {
                ExplodingTimer += 1;
                // On the second update after Die, every projectile is removed and every WallCannon
                // is set back to Frame 0.
                if (ExplodingTimer == 3)
                {
                    //remove all projectiles
                    for (int i = 0; i < Game1.Projectiles.Count; i++)
                    {
                        Game1.Projectiles[i].Die();
                    }

                    //Cannons off
                    for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                    {
                        if (Game1.CurrentLevel.LevelObjects[i] is WallCannon)
                        {
                            Game1.CurrentLevel.LevelObjects[i].Frame = 0;
                        }
                    }
                }


                // Every tenth update: a camera shake, a sound and a white burst at a random offset
                // of -52 to 51 on X and -16 to 71 on Y.
                if (ExplodingTimer % 10 == 0)
                {
                    Game1.Camera.Shake(8, 0.95f);
                    Game1.Particles.Add(new WhiteCircleExplosion(Position + new Vector3(Game1.RandomNumber.Next(-52, 52),
                                Game1.RandomNumber.Next(-16, 72), 0)));
                    Game1.playSoundCue("poof");
                }

                // Past 100 updates the boss is finished off. The chest goes at X Width*32, Y 700,
                // Z 640.
                if (ExplodingTimer > 100)
                {
                    Game1.playSoundCue("blank094");
                    Alive = false;
                    Game1.Camera.Shake(12, 0.95f);
                    Game1.Particles.Add(new SmokePuff(Position, 4, 4, false));
                    Game1.makeLightOrb(Position, 30, 1, 0, 4);
                    Game1.makeParticleExplosion(Position, Color.White, 100, 50, 0.5f);

                    Chest thisChest = new Chest(new Vector3(Game1.CurrentLevel.Width * 32, 700, 640));
                    thisChest.IDNumber = 11;
                    thisChest.opendoors = false;
                    Game1.CurrentLevel.LevelObjects.Add(thisChest);

                    // The objective is only ever raised here, never lowered.
                    if (Game1.Globals.MainQuestObjective < Globaler.MainGameObjective.jungles_pirateDefeated)
                    {
                        Game1.Globals.MainQuestObjective = Globaler.MainGameObjective.jungles_pirateDefeated;
                    }

                    if (Game1.CutSceneController != null)
                    {
                        Game1.CutSceneController.focusCam = false;
                    }
                }
                // Blink pattern: DamageTimer counts down from 620. The flash rows show in four
                // windows: 0-80, 160-240, 320-400 and 480-561.
                DamageHeight = 0;
                if (DamageTimer > 0)
                {
                    DamageTimer -= gameTime.ElapsedGameTime.Milliseconds;
                    if (DamageTimer > 0 && DamageTimer < 80 ||
                        DamageTimer > 160 && DamageTimer < 240 ||
                        DamageTimer > 320 && DamageTimer < 400 ||
                        DamageTimer > 480 && DamageTimer < 561)
                    {
                        DamageHeight = DamageOffset;
                    }
                }
                else
                {
                    // Reaching zero restarts the countdown, so the blinking repeats for the whole
                    // explosion.
                    DamageTimer = 620;
                }

            }
            else
            {

                if (Animation == Animations.PermaIdle)
                {
                    // Flips between frames 0 and 1 every 300 ms, with no attacks.
                    Timer += gameTime.ElapsedGameTime.Milliseconds;
                    if (Timer > 300)
                    {
                        Timer = 0;
                        if (Frame == 0)
                        {
                            Frame = 1;
                        }
                        else
                        {
                            Frame = 0;
                        }
                    }
                }
                else if (Animation == Animations.Idle)
                {
                    Timer += gameTime.ElapsedGameTime.Milliseconds;
                    if (Timer > 300)
                    {
                        Timer = 0;
                        if (Frame == 0)
                        {
                            Frame = 1;
                        }
                        else
                        {
                            Frame = 0;
                        }

                        SecondTimer += 1;


                        // After three ticks (about 900 ms from 0) the next attack starts. A larger
                        // SecondTimer, such as the 99 left by the horn, starts it on the very
                        // first tick.
                        if (SecondTimer > 2)
                        {
                            Frame = 0;
                            SecondTimer = 0;
                            thirdTimer = 0;
                            attack += 1;

                            // Turns to face the player before attacking. An equal X keeps the
                            // current facing.
                            if (Game1.player.Position.X < Position.X)
                            {
                                Se = SpriteEffects.FlipHorizontally;
                            }
                            else if (Game1.player.Position.X > Position.X)
                            {
                                Se = SpriteEffects.None;
                            }

                            if (attack == 0)
                            {
                                hatThrowCount = 0;
                                Animation = Animations.ThrowHat;
                                waitingForHat = false;
                            }
                            else if (attack == 1)
                            {
                                Animation = Animations.BlowHorn;
                                putAway = false;
                            }
                            else
                            {
                                Animation = Animations.SwordSpin;
                                attack = -1;
                            }


                        }
                    }
                }
                else if (Animation == Animations.SwordSpin)
                {
                    // One frame every 50 ms, so one spin is 4 frames, or about 200 ms.
                    Timer += gameTime.ElapsedGameTime.Milliseconds;
                    if (Timer > 50)
                    {

                        Timer = 0;
                        Frame += 1;

                        if (Frame == 1 || Frame == 3)
                        {
                            Game1.makeParticleExplosion(Position, Color.White, 1, 5, 0.25f);
                        }

                        if (Frame > 3)
                        {
                            Frame = 0;
                            Game1.playSoundCue("slash_6");
                            SecondTimer += 1;

                            // Every third spin re-aims desVel at the player at speed 4.5.
                            if (SecondTimer % 3 == 0)
                            {
                                desVel = GetVelocityToPlayer(4.5f);
                            }

                            // After 21 spins the boss stops dead and returns to Idle facing the
                            // player.
                            if (SecondTimer > 20)
                            {
                                SecondTimer = 0;
                                Frame = 0;
                                Animation = Animations.Idle;

                                Velocity = Vector3.Zero;
                                desVel = Vector3.Zero;
                                if (Game1.player.Position.X < Position.X)
                                {
                                    Se = SpriteEffects.FlipHorizontally;
                                }
                                else if (Game1.player.Position.X > Position.X)
                                {
                                    Se = SpriteEffects.None;
                                }
                            }

                        }
                    }



                    // Any Bomb within 90 units is flung straight away from the boss: 9
                    // horizontally, 5 upward, and its Stopped flag cleared.
                    foreach (LevelObject i in Game1.CurrentLevel.LevelObjects)
                    {
                        if (i is Bomb)
                        {
                            if (Vector2.Distance(PositionV2(), new Vector2(i.Position.X, i.Position.Z)) < 90)
                            {
                                float angle = VectorToAngle(new Vector2(
                                    i.Position.X - PositionV2().X,
                                    i.Position.Z - PositionV2().Y));
                                Vector2 v = AngleToVector(angle) * 9;
                                i.Velocity.X = v.X;
                                i.Velocity.Z = v.Y;
                                i.Velocity.Y = 5;
                                (i as Bomb).Stopped = false;
                            }
                        }

                    }


                    // Moves 5% of the remaining gap each update. From 0 toward 4.5 that gives
                    // 0.225, then about 0.439.
                    Velocity.X = MathHelper.Lerp(Velocity.X, desVel.X, 0.05f);
                    Velocity.Z = MathHelper.Lerp(Velocity.Z, desVel.Z, 0.05f);

                    

                    // Contact damage is checked on every update while the player is within 100
                    // units.
                    if (GetDistanceToPlayer() < 100)
                    {
                        Game1.player.DamageMe(Position, 2, 10);
                    }
                }
                else if (Animation == Animations.ThrowHat)
                {
                    // One frame every 70 ms.
                    Timer += gameTime.ElapsedGameTime.Milliseconds;
                    if (Timer > 70)
                    {
                        Timer = 0;
                        Frame += 1;

                        if (Frame == 1)
                        {
                            Game1.playSoundCue("hop_6");
                        }
                        if (Frame == 4)
                        {
                            Game1.playSoundCue("slash_10");
                        }
                        // Wind-up loop: frames 3 to 5 repeat twice, with SecondTimer counting 0 to
                        // 2.
                        if (Frame == 5 && SecondTimer < 2)
                        {
                            SecondTimer += 1;
                            Frame = 3;
                        }
                        // The hat leaves toward the player at speed 9, and the boss keeps a
                        // reference to itself in the projectile.
                        if (Frame == 6)
                        {

                            waitingForHat = true;
                            Game1.playSoundCue("hop_6");

                            Game1.Projectiles.Add(
                                new B_PirateHat(Position, GetVelocityToPlayer(9), this));
                        }
                        // Holds at Frame 7 until waitingForHat is cleared.
                        if (Frame > 7 && waitingForHat == true)
                        {
                            Frame = 7;
                        }
                        // After the first and second hats, the boss jumps back to Frame 4 with the
                        // wind-up reset. The third pass lets Frame reach 12 and end, so each
                        // ThrowHat attack throws three hats.
                        if (Frame > 10)
                        {
                            hatThrowCount += 1;
                            if (hatThrowCount < 3)
                            {
                                SecondTimer = 0;
                                Frame = 4;
                            }
                        }
                        if (Frame > 11)
                        {
                            SecondTimer = 0;
                            Frame = 0;
                            Animation = Animations.Idle;
                            Velocity = Vector3.Zero;
                            desVel = Vector3.Zero;
                        }
                    }
                }
                else if (Animation == Animations.BlowHorn)
                {

                    // Cool-down phase: SecondTimer 99 marks it. Timer was just zeroed, so it lasts
                    // 1400 ms. Idle then starts with Timer already above 300 and SecondTimer past
                    // 2, so the sword spin follows at once.
                    if (SecondTimer == 99)
                    {
                        Timer += gameTime.ElapsedGameTime.Milliseconds;
                        if (Timer > 400 * 3.5)
                        {
                            Frame = 0;
                            Animation = Animations.Idle;
                            Velocity = Vector3.Zero;
                            desVel = Vector3.Zero;
                        }

                    }
                    else
                    {

                        // One frame every 90 ms.
                        Timer += gameTime.ElapsedGameTime.Milliseconds;
                        if (Timer > 90)
                        {
                            Timer = 0;
                            // Put-away runs from Frame 2 back down to 0.
                            if (putAway == true)
                            {
                                Frame -= 1;
                                if (Frame < 0)
                                {
                                    // Below 30 health, the horn is blown a second time in the same
                                    // attack. thirdTimer stops it from repeating again.
                                    if (Health < 30 && thirdTimer == 0)
                                    {
                                        thirdTimer = 1;
                                        putAway = false;
                                        Frame = 0;
                                        SecondTimer = 0;
                                    }
                                    else
                                    {
                                        SecondTimer = 99;
                                        Frame = 0;
                                    }
                                }
                            }
                            else
                            {
                                Frame += 1;
                                if (Frame == 1)
                                {
                                    Game1.playSoundCue("hop_10");
                                }
                                if (Frame == 6)
                                {
                                    Game1.playSoundCue("blank108");
                                }
                                if (Frame == 7)
                                {
                                    Game1.Camera.Shake(12, 0.95f);
                                }
                                if (Frame == 8)
                                {
                                    // thirdTimer is only ever 0 or 1, so this picks on the side
                                    // alone. If the boss is left of X Width*32, the cannons left
                                    // of that line are armed; otherwise the ones to its right.
                                    if ((Position.X < Game1.CurrentLevel.Width * 32 && thirdTimer == 0) ||
                                    (Position.X < Game1.CurrentLevel.Width * 32 && thirdTimer == 1))
                                    {
                                        //Cannon fires only left
                                        foreach (LevelObject i in Game1.CurrentLevel.LevelObjects)
                                        {
                                            if (i is WallCannon)
                                            {
                                                if (i.Position.X < Game1.CurrentLevel.Width * 32)
                                                {
                                                    i.Frame = 1;
                                                    // Cannons get a random negative Timer of -999 to 0,
                                                    // so they don't all start together.
                                                    i.Timer = -Game1.RandomNumber.Next(0, 1000);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        //Shoot Right cannon
                                        foreach (LevelObject i in Game1.CurrentLevel.LevelObjects)
                                        {
                                            if (i is WallCannon)
                                            {
                                                if (i.Position.X > Game1.CurrentLevel.Width * 32)
                                                {
                                                    i.Frame = 1;
                                                    i.Timer = -Game1.RandomNumber.Next(0, 1000);
                                                }
                                            }
                                        }
                                    }

                                }
                                // Frames 9 and 10 replay five extra times, with SecondTimer
                                // counting 0 to 4.
                                if (Frame > 10 && SecondTimer < 5)
                                {
                                    SecondTimer += 1;
                                    Frame = 9;
                                }
                                // Starts the put-away from Frame 2 and clears SecondTimer for
                                // later use.
                                if (Frame > 11)
                                {
                                    SecondTimer = 0;
                                    Frame = 2;
                                    putAway = true;
                                }
                            }

                        }
                    }
                }
                else if (Animation == Animations.Swimming)
                {
                    // Swimming only wraps its timer and is never drawn.
                    Timer += gameTime.ElapsedGameTime.Milliseconds;
                    if (Timer > 100)
                    {
                        Timer = 0;
                    }
                }

                //Updates
                DamageVelocity = Vector3.Zero;
                // The knockback velocity is cleared before moving, so hits don't push the boss.
                PositionPlusVelocities(0.4f);

                // Gravity: 0.1 is taken off Y velocity per update, down to a limit of about -2.
                if (Velocity.Y > -2)
                {
                    Velocity.Y -= 0.1f;
                }

                // Keeps the boss from sinking below the floor.
                if (Position.Y < 0)
                {
                    Position.Y = 0;
                }

                // Faces the way it is moving, except while spinning, where the spin code sets the
                // facing.
                if (Animation != Animations.SwordSpin)
                {
                    if (Velocity.X < 0)
                    {
                        Se = SpriteEffects.FlipHorizontally;
                    }
                    else if (Velocity.X > 0)
                    {
                        Se = SpriteEffects.None;
                    }
                }

                // For the first 30 s of fight time, Health below 10 is reset to a random 10 to 19,
                // so the boss can't be finished early.
                if (Health < 10)
                {
                    if (fightTimer < 30000)
                    {
                        Health = 10 + Game1.RandomNumber.Next(10);
                    }
                }

                BaseUpdate(gameTime.ElapsedGameTime.Milliseconds);

            }
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            // Each animation uses its own cell size and sheet region. Animations not listed here,
            // such as Swimming, draw nothing.
            if (Animation == Animations.SwordSpin)
            {
                // The spin cells don't add DamageHeight, so they never flash.
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y),
                    new Rectangle(TextureOffset.X + (768) + (Frame * 64), TextureOffset.Y + 48, 64, 58),
                    Color.White, 0, new Vector2(32, 58 - 23), Scale, Se, Position.Z + Zdepth);
            }
            else if (Animation == Animations.Idle || Animation == Animations.Walk || Animation == Animations.PermaIdle)
            {
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y),
                    new Rectangle(TextureOffset.X + (Frame * 32), TextureOffset.Y + DamageHeight, 32, 40),
                    Color.White, 0, new Vector2(16, 33), Scale, Se, Position.Z + Zdepth);
            }
            else if (Animation == Animations.ThrowHat)
            {
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y),
                new Rectangle(TextureOffset.X + (Frame * 64), TextureOffset.Y + DamageHeight + 44, 64, 39),
                Color.White, 0, new Vector2(32, 32), Scale, Se, Position.Z + Zdepth);
            }
            else if (Animation == Animations.BlowHorn)
            {
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y),
                new Rectangle(TextureOffset.X + 256+32 + (Frame * 42), TextureOffset.Y + DamageHeight, 42, 44),
                Color.White, 0, new Vector2(21, 34), Scale, Se, Position.Z + Zdepth);
            }

        }
        public override void Die()
        {
            // Only the first call acts. Later calls find ExplodingTimer non-zero and do nothing.
            if (ExplodingTimer == 0)
            {
                Game1.SwitchBGMusic("stop", 0.01f, 1f);

                // Only cannonballs are removed here. The rest go on the second explosion update.
                for (int i = 0; i < Game1.Projectiles.Count; i++)
                {
                    if (Game1.Projectiles[i] is B_CannonBall)
                    {
                        Game1.Projectiles[i].Die();
                    }
                }

                ExplodingTimer = 1;
                Game1.Globals.MainQuestObjective = Globaler.MainGameObjective.jungles_pirateDefeated;
            }
        }
        public override void PlayerCollision(string xz, int damage = 1)
        {
            // The boss stops moving before the base collision response runs.
            Velocity = Vector3.Zero;
            base.PlayerCollision(xz, damage);
        }
        public override void CollisionPlayer()
        {
            Velocity = Vector3.Zero;
        }
        public override void DamageMe(Vector3 otherPosition, int damage, float force)
        {
            // Damage is ignored while spinning, and any hit is capped at 4, so a hit of 7 does 4.
            if (Animation != Animations.SwordSpin)
            {
                if (damage > 4)
                {
                    damage = 4;
                }
                base.DamageMe(otherPosition, damage, force);
            }
        }
    }
}
