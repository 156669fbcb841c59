/*
 * Runs a ground enemy as a three-state machine (Idle, Walk, Bite) whose state also selects the
 * sprite row, with timers in milliseconds scaled by Game1.TimeDelta. Idle counts SecondTimer down,
 * then starts a random walk, or a charge when the player is near and AttackTimer has run out; a
 * walk ends on a finished frame cycle once SecondTimer is spent, and a charge that gets close
 * turns into a bite. Apart from the state, an expired AttackTimer with the player within 300 units
 * stops the wolf for a 500 ms pause facing the player, then charges. Player contact, damage and
 * bumping into something cut the current run short, and forceIdle replaces all of this with an
 * idle loop and vertical settling.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class Wolf : Enemy
    {
        /// <summary>
        /// Milliseconds per walk frame: 100 for a plain walk, 70 or 60 for a charge, so a value
        /// below 90 marks a charge for biting and dust.
        /// </summary>
        int fps = 100;
        Animations animation;
        /// <summary>
        /// Idle frame interval of 500 to 699 ms, used only while forceIdle is set.
        /// </summary>
        int ran = Game1.RandomNumber.Next(500, 700);

        /// <summary>
        /// Flips every update during a charge, so dust spawns on every other update.
        /// </summary>
        bool dodust;
        public bool forceIdle = false;
        /// <summary>
        /// Milliseconds of standstill before a charge; while above zero the walk state waits
        /// instead of counting SecondTimer down.
        /// </summary>
        int pauseTimer;

        public Wolf(Vector3 position, bool forceidle = false)
        {
            Name = "Wolf";
            Health = 5;

            Position = position;
            StartPosition = position;
            Size = new Vector3(16, 16, 8);

            FrameSize = new Point(32, 23);
            Center = new Vector2(16, 16);
            DamageOffset = 3 * FrameSize.Y;

            // Random first idle length, so wolves don't start walking together.
            SecondTimer = Game1.RandomNumber.Next(1500);
            // 1000 to 1999 ms before the first charge check.
            AttackTimer = Game1.RandomNumber.Next(1000, 2000);
            puffOffset = 16;
            // Row 0 is the walk strip, 1 idle and 2 bite, as the state changes below set them.
            Row = 1;
            forceIdle = forceidle;

            // Wolves in this cave level always stay idle; elsewhere they start facing the player.
            if (Game1.LevelName == "overworld-22x18-cave.tmx") forceIdle = true;
            else
            {
                if (Game1.player.Position.X < Position.X) Se = SpriteEffects.FlipHorizontally;
            }

            if (Game1.USE_TAOS) TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"];
            else Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + Name);
        }

        public override void Update(GameTime gameTime)
        {
            // This branch skips PositionPlusVelocities and BaseUpdate, so only the vertical motion
            // below moves the wolf.
            if (forceIdle)
            {
                Row = 1;

                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Timer > ran)
                {
                    Timer = 0;
                    Frame++;
                    if (Frame > 3) Frame = 0;
                }

                VelocityToZero(0.2f);
                // Past the level's right edge (Width times 32) the sprite is flipped.
                if (Position.X > Game1.CurrentLevel.Width * 32) Se = SpriteEffects.FlipHorizontally;

                // Gravity of 0.3 per scaled tick with fall speed capped at 8; Y is then held
                // between 0 and 16.
                if (Velocity.Y > -8) Velocity.Y -= 0.3f * Game1.TimeDelta;
                Position.Y += Velocity.Y * Game1.TimeDelta;
                if (Position.Y < 0)
                {
                    Position.Y = 0;
                    Velocity.Y = 0;
                }
                if (Position.Y > 16) Position.Y = 16;
            }
            else
            {
                if (animation == Animations.Idle)
                {
                    VelocityToZero(0.2f);

                    Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (Timer > 100)
                    {
                        Timer = 0;
                        Frame++;
                        if (Frame > 3) Frame = 0;
                    }

                    SecondTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    // Idle is over: start a plain walk at 100 ms per frame in a random direction
                    // for 1500 to 2499 ms, unless the check below turns it into a charge.
                    if (SecondTimer < 0)
                    {
                        Timer = 0;
                        Frame = 0;
                        Row = 0;
                        animation = Animations.Walk;
                        fps = 100;
                        Velocity = GetNewVelocity(2);

                        SecondTimer = Game1.RandomNumber.Next(1500, 2500);


                        // A near player and a spent AttackTimer make it a direct run at speed 4
                        // with 70 ms frames and a 3000 ms cooldown.
                        if (GetDistanceToPlayer() < 300 && AttackTimer < 1)
                        {
                            AttackTimer = 3000;
                            Frame = 0;
                            Timer = 0;
                            Row = 0;
                            animation = Animations.Walk;
                            SecondTimer = Game1.RandomNumber.Next(1000, 2000);
                            Velocity = GetVelocityToPlayer(4f);
                            fps = 70;
                        }
                    }
                }
                else
                if (animation == Animations.Walk)
                {
                    //Pause before charging at the player
                    if (pauseTimer > 0)
                    {
                        pauseTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);

                        // The pause set by the attack check ends here and the wolf runs at the
                        // player at speed 5.
                        if (pauseTimer <= 0)
                        {
                            pauseTimer = 0;
                            Velocity = GetVelocityToPlayer(5);
                        }

                    }
                    else
                    {
                        //Going to run for a random amount of time before stopping
                        SecondTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);

                        // Only a charge (fps 70 or 60) can become a bite, and only within 100
                        // units of the player.
                        if (fps < 90 && GetDistanceToPlayer() < 100)
                        {
                            Row = 2;
                            Frame = 0;
                            Timer = 0;
                            animation = Animations.Bite;
                        }
                    }

                    Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (Timer > fps)
                    {
                        Timer = 0;
                        Frame++;
                        if (Frame > 3)
                        {
                            Frame = 0;

                            // A walk ends only when a four-frame cycle completes, so it can
                            // overrun SecondTimer by up to one cycle.
                            if (SecondTimer < 1)
                            {
                                Row = 1;
                                Frame = 0;
                                Timer = 0;
                                animation = Animations.Idle;
                                SecondTimer = Game1.RandomNumber.Next(1000, 2500);
                            }
                        }
                    }



                    if (fps < 90)
                    {
                        if (dodust)
                        {
                            dodust = false;
                            // Dust starts 12 to 23 units behind the facing side in a z band from 4
                            // above to 15 below, and is thrown backward at about 80 to 120.
                            int addx = 2;
                            float vel = Game1.RandomFloat(80, 120);
                            int posx = Game1.RandomNumber.Next((int)this.Position.X + 12, (int)this.Position.X + 24);
                            int posz = Game1.RandomNumber.Next((int)this.Position.Z - 4, (int)this.Position.Z + 16);
                            if (Se == SpriteEffects.None)
                            {
                                posx = Game1.RandomNumber.Next((int)this.Position.X - 24, (int)this.Position.X - 12);
                                vel = Game1.RandomFloat(-120, -80);
                            }
                            Game1.Particles.Add(new P_Dust(new Vector3(posx, 0, posz), new Vector3(vel, 0, Game1.RandomFloat(-100, 100)), new Vector3(addx, 0, addx), Color.White, 0, 0));
                        }
                        else dodust = true;
                    }


                }
                else
                if (animation == Animations.Bite)
                {
                    // The bite slides to a stop with light damping and plays five frames (0 to 4)
                    // at 70 ms before returning to idle.
                    VelocityToZero(0.05f);

                    Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (Timer > 70)
                    {
                        Timer = 0;
                        Frame++;
                        if (Frame > 4)
                        {
                            Row = 1;
                            Frame = 0;
                            Timer = 0;
                            animation = Animations.Idle;
                            SecondTimer = Game1.RandomNumber.Next(1000, 2500);
                        }
                    }
                }

                //Attack Timer
                if (AttackTimer > 0) AttackTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                else
                {
                    // Once the cooldown has run out this check repeats every update until the
                    // player comes within 300 units, whatever the current state.
                    if (GetDistanceToPlayer() < 300)
                    {
                        //Got close
                        pauseTimer = 500;

                        // The charge waits 500 ms in place facing the player, blocks the next
                        // check for 3500 ms, and uses fps 60 to mark itself as a charge.
                        AttackTimer = 3500;
                        Frame = 0;
                        Timer = 0;
                        Row = 0;
                        animation = Animations.Walk;
                        SecondTimer = Game1.RandomNumber.Next(1000, 1500);
                        Velocity = Vector3.Zero;
                        fps = 60;
                        Se = SpriteEffects.None;
                        if (Game1.player.Position.X < Position.X) Se = SpriteEffects.FlipHorizontally;
                    }
                }

                //Direction
                if (Velocity.X < 0) Se = SpriteEffects.FlipHorizontally;
                else if (Velocity.X > 0) Se = SpriteEffects.None;
                // Zero X velocity leaves the facing unchanged, so a pausing wolf keeps looking at
                // the player.
                PositionPlusVelocities(0.4f);

                BaseUpdate(gameTime.ElapsedGameTime.Milliseconds, -1);
            }



        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The source row is Row times the 23-pixel frame height, added to DamageHeight.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y + DamageHeight + (Row * (FrameSize.Y)), FrameSize.X, FrameSize.Y), Color.White, 0f, Center, Scale, Se, Position.Z + Zdepth);
        }




        public override void CollisionPlayer()
        {
            // Touching the player cancels any pending charge and, unless mid-bite, drops to idle
            // for 1000 to 1499 ms; AttackTimer is raised to at least 1000 so it can't charge again
            // at once.
            Velocity = Vector3.Zero;
            pauseTimer = 0;

            if (animation != Animations.Bite)
            {
                animation = Animations.Idle;
                Row = 1;
                Frame = 0;
                Timer = 0;
                SecondTimer = Game1.RandomNumber.Next(1000, 1500);
            }
            if (AttackTimer < 1000) AttackTimer = 1000;

            base.CollisionPlayer();
        }

        public override void HitSomething()
        {
            // Capping SecondTimer at 500 shortens the current walk or idle after a bump.
            if (SecondTimer > 500) SecondTimer = 500;
            base.HitSomething();
        }

        public override void DamageMe(Vector3 otherPosition, int damage, float force)
        {
            // Damage interrupts every state except Bite with a 1000 to 1499 ms idle and cancels a
            // pending charge; a bite plays out.
            if (animation != Animations.Bite)
            {
                pauseTimer = 0;
                animation = Animations.Idle;
                Row = 1;
                Frame = 0;
                Timer = 0;
                SecondTimer = Game1.RandomNumber.Next(1000, 1500);
            }
            base.DamageMe(otherPosition, damage, force);
        }

        enum Animations
        {
            Idle,
            Walk,
            Bite
        }
    }
}
