/*
 * Drives an enemy that alternates short idles with random walks. When a walk finds the player
 * within 400 units and the attack cooldown spent, it stops, faces the player, winds up, fires a
 * B_ReaperBolt and follows through. Frame animates the body from row 0, while swordFrame and Row
 * animate a second layer: row 1 for idle and walk, row 2 for the windup, row 3 for the
 * follow-through. SecondTimer is shared: it counts idle steps, then walk time, and damage and
 * bumps rewrite it to cut walks short. AttackTimer counts down the cooldown between attacks.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class DarkReaper : Enemy
    {
        enum Animations { Idle, Walk, Attack }
        Animations animation;
        /// <summary>
        /// Column of the overlay layer; it advances with Frame but is reset and checked separately
        /// during attacks.
        /// </summary>
        int swordFrame;

        public DarkReaper(Vector3 position)
        {
            Name = "DarkReaper";
            Health = 9;
            Position = position;
            StartPosition = position;
            Size = new Vector3(16, 16, 10);
            Row = 1;
            FrameSize = new Point(52, 44);
            Center = new Vector2(26, 30);

            CollisionInts = new int[] { 1, 17, 19, 21, 22, 25, 26, 30, 31, 37, 40 };
            DamageOffset = 176;
            puffOffset = 24;
            // The first attack becomes possible after a random 1200 to 1799 ms.
            AttackTimer = Game1.RandomNumber.Next(1200, 1800);
            if (Game1.USE_TAOS)
                TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"];
            else
                Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + Name);
        }

        public override void Update(GameTime gameTime)
        {
            // This tweener runs on unscaled seconds, unlike the timers below.
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
            if (DamageTimer < 1)
            {
                // The cooldown only runs while the reaper is not stunned.
                if (AttackTimer > 0)
                    AttackTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if ((int)animation == 0) // idle
                {
                    Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (Timer > 80)
                    {
                        Timer = 0;
                        Frame++;
                        if (Frame > 6)
                            Frame = 0;
                        swordFrame++;
                        if (swordFrame > 6)
                            swordFrame = 0;

                        // Idle counts frame steps in SecondTimer. The second step after it is
                        // cleared starts a walk at speed 2 that lasts a random 1500 to 2999 ms, so
                        // an idle lasts about 160 ms.
                        SecondTimer++;
                        if (SecondTimer > 1)
                        {
                            Velocity = GetNewVelocity(2);
                            animation = Animations.Walk;
                            SecondTimer = Game1.RandomNumber.Next(1500, 3000);
                        }
                    }
                }
                else if (animation == Animations.Walk)
                {
                    // The walk timer drains on every frame, but the walk only ends on an 80 ms
                    // frame step.
                    SecondTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (Timer > 80)
                    {
                        Timer = 0;
                        Frame++;
                        if (Frame > 6)
                            Frame = 0;
                        swordFrame++;
                        if (swordFrame > 6)
                            swordFrame = 0;
                        if (SecondTimer < 0)
                        {
                            animation = Animations.Idle;
                            Row = 1;
                            Timer = 0;
                            SecondTimer = 0;
                        }
                    }

                    // The attack check runs on every frame, but only in the walk state, so an
                    // attack never starts directly from idle.
                    if (Vector2.Distance(Game1.player.PositionV2(), PositionV2()) < 400 && AttackTimer < 1)
                    {
                        Velocity = Vector3.Zero;
                        animation = Animations.Attack;
                        Row = 2;
                        Frame = 0;
                        swordFrame = 0;
                        Timer = 0;
                        // Facing is set toward the player here. With Velocity zeroed, the
                        // velocity-based facing below leaves it as it is.
                        Se = SpriteEffects.None;
                        if (Game1.player.Position.X < Position.X)
                            Se = SpriteEffects.FlipHorizontally;
                    }
                }
                else if (animation == Animations.Attack)
                {
                    Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (Timer > 80)
                    {
                        Timer = 0;
                        Frame++;
                        if (Frame > 6)
                            Frame = 0;
                        swordFrame++;
                        // Row 2 shows swordFrames 0 to 7 with cues at 1 and 5. Reaching 8 fires
                        // the bolt from Position with GetVelocityToPlayer(8) and switches the
                        // overlay to row 3.
                        if (swordFrame == 5 || swordFrame == 1)
                            if (Row == 2)
                                Game1.playSoundCue("blank136");
                        if (swordFrame == 8 && Row == 2)
                        {
                            swordFrame = 0;
                            Row = 3;
                            Game1.Projectiles.Add(new B_ReaperBolt(Position, GetVelocityToPlayer(8)));
                        }
                        // Row 3 ends on reaching 7, returning to idle with a 2000 ms cooldown.
                        // swordFrame is not wrapped during attacks, so these exact values end each
                        // phase.
                        if (swordFrame == 7 && Row == 3)
                        {
                            animation = Animations.Idle;
                            Row = 1;
                            Frame = 0;
                            swordFrame = 0;
                            Timer = 0;
                            SecondTimer = 0;
                            AttackTimer = 2000;
                        }
                    }
                }
            }
            // Facing follows the sign of horizontal velocity; a zero X leaves it unchanged.
            if (Velocity.X < 0)
                Se = SpriteEffects.FlipHorizontally;
            else if (Velocity.X > 0)
                Se = SpriteEffects.None;

            // A walk keeps its velocity undamped; in the other states it bleeds off.
            if (animation != Animations.Walk)
                VelocityToZero(0.4f);
            PositionPlusVelocities(0.4f);

            BaseUpdate(gameTime.ElapsedGameTime.Milliseconds);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y + DamageHeight + 0, FrameSize.X, FrameSize.Y), Color.White, 0f, Center, Scale, Se, Position.Z + Zdepth);
            // The overlay layer is drawn from Row with swordFrame at one higher depth than the
            // body.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + swordFrame * FrameSize.X, TextureOffset.Y + Row * FrameSize.Y, FrameSize.X, FrameSize.Y), Color.White, 0f, Center, Scale, Se, 1f + Position.Z + Zdepth);
        }

        /// <summary>
        /// Alive guards against dying twice. Next(100) gives 0 to 99, so values 91 to 99 (9 in 100)
        /// pop out a PickUpItem with IDNumber 38 that is not saved to the map; otherwise dropItem
        /// runs.
        /// </summary>
        public override void Die()
        {
            if (Alive)
            {
                Alive = false;
                Game1.playSoundCue("poof");
                Game1.Particles.Add(new BlackSmokeA(new Vector3((int)Position.X, (int)Position.Y + puffOffset, (int)Position.Z), 4, false));
                Game1.Particles.Add(new SpinParticleControl(Position, 0, 0.3f, 2, 10, 100, 50));
                if (Game1.RandomNumber.Next(100) > 90)
                {
                    PickUpItem newI = new PickUpItem(Position);
                    newI.Position.Y = 16;
                    newI.Velocity = GetRandomVelocity(2, 5, 2, 3);
                    newI.Scale = 2f;
                    newI.scaleThis(4, 0.3f, false);
                    newI.SaveToMap = false;
                    newI.IDNumber = 38;
                    Game1.CurrentLevel.LevelObjects.Add(newI);
                }
                else
                    Game1.dropItem(Position, 1, 25);
            }
        }
        /// <summary>
        /// Taking damage clears the cooldown so the next walk can attack at once. SecondTimer 10
        /// makes idle start walking on its next step, or makes a walk end on its next step.
        /// </summary>
        public override void DamageMe(Vector3 otherPosition, int damage, float force)
        {
            AttackTimer = 0;
            SecondTimer = 10;
            base.DamageMe(otherPosition, damage, force);
        }
        public override void CollisionPlayer()
        {
            base.CollisionPlayer();
        }
        /// <summary>
        /// Bumping into something caps the remaining walk time at 800 ms.
        /// </summary>
        public override void HitSomething()
        {
            if (SecondTimer > 800)
                SecondTimer = 800;
            base.HitSomething();
        }
    }
}
