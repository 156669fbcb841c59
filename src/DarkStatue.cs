/*
 * Runs a statue enemy that stays dormant until the player steps into its attack rectangle. It then
 * wakes through a timed frame sequence and loops between walking, pausing and a lunging swing.
 * Update is a state machine on the animation field: Timer paces frames, SecondTimer counts down a
 * walk, and AttackTimer is the cooldown between swings. Draw reads the same state to pick either
 * the large 73 by 66 sheet region or the regular FrameSize grid. DamageMe, CollisionPlayer and
 * HitSomething adjust the walk timers, so hits and bumps cut a walk short.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
    public class DarkStatue : Enemy
    {
        /// <summary>
        /// Idle and Attack draw from the large-frame sheet region, and Wait and Walk draw from the
        /// FrameSize grid.
        /// </summary>
        enum Animations
        {
            Wait,
            Idle,
            Walk,
            Attack
        }

        private Animations animation = Animations.Wait;
        Vector3 handPosition = Vector3.Zero;
        Vector2 handVelocity = Vector2.Zero;

        public DarkStatue(Vector3 position)
        {
            Name = "DarkStatue";
            Health = 25;
            Position = position;
            StartPosition = position;
            Size = new Vector3(16, 16, 12);
            FrameSize = new Point(40, 40);
            Center = new Vector2(20, 31);
            DamageOffset = 212;
            puffOffset = 16;
            GrappleOutcome = 0;

            if (Game1.USE_TAOS)
            {
                TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"];
            }
            else
            {
                Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + Name);
            }
        }

        public override void Update(GameTime gameTime)
        {
            // The cooldown counts down in every state, but only the Idle and Walk branches start a
            // swing, and only once it is below 1.
            if (AttackTimer > 0)
            {
                AttackTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
            }

            if (animation == Animations.Wait)
            {
                // Frame 0 is the dormant statue. It only tests the player's X and Z against the
                // attack rectangle and does not advance Timer.
                if (Frame == 0)
                {
                    if (GetAttackRectangle().Contains((int)Game1.player.Position.X, (int)Game1.player.Position.Z))
                    {
                        Frame = 1;
                        Game1.playSoundCue("blank050", Position);
                    }
                }
                else
                {
                    Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (Timer > 100)
                    {
                        Timer = 0;
                        Frame++;
                        if (Frame == 4 || Frame == 7)
                            Game1.playSoundCue("blank173", Position);
                        // Frames advance every 100 ms. Setting Timer to -800 on frame 7 holds that
                        // frame for roughly 900 ms, because Timer must climb from -800 past 100
                        // before the next step.
                        if (Frame == 7)
                            Timer = -800;

                        // Passing frame 7 ends the wake-up and starts the first walk, which lasts
                        // 1500 to 2999 ms.
                        if (Frame > 7)
                        {
                            Velocity = GetNewVelocity(2f);
                            animation = Animations.Walk;
                            Frame = 0;
                            Row = 1;
                            Timer = 0;
                            SecondTimer = Game1.RandomNumber.Next(1500, 3000);
                        }
                    }
                }
            }
            else if (animation == Animations.Idle)
            {
                // While paused, the statue slides to a stop, and Timer counts down from the 1500
                // to 1999 ms set by IdleMe.
                VelocityToZero(0.4f);

                Timer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Timer < 1)
                {
                    // When the pause ends, a player closer than 150 with the cooldown spent gets a
                    // swing, facing the player's side. Otherwise a new walk begins.
                    if (GetDistanceToPlayer() < 150 && AttackTimer < 1)
                    {
                        animation = Animations.Attack;
                        Frame = 0;
                        Timer = 0;
                        SecondTimer = 0;
                        Se = SpriteEffects.None;
                        if (Game1.player.Position.X < Position.X)
                        {
                            Se = SpriteEffects.FlipHorizontally;
                        }
                    }
                    else
                    {
                        Velocity = GetNewVelocity(2f);
                        animation = Animations.Walk;
                        Frame = 0;
                        Row = 1;
                        Timer = 0;
                        SecondTimer = Game1.RandomNumber.Next(1500, 3000);
                    }
                }
            }
            else if (animation == Animations.Walk)
            {
                // SecondTimer holds the remaining walk time in ms. It is only checked on the 80 ms
                // frame ticks, so a walk can run up to one tick past it.
                SecondTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);

                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);

                if (Timer > 80)
                {
                    if (Velocity == Vector3.Zero)
                    {
                        GetNewVelocity(2f);
                    }
                    Timer = 0;
                    // The frame is tested both before and after the increment. The step from frame
                    // 1 to 2 matches both tests, and so does the step from 5 to 6. Each of those
                    // steps therefore emits two dust puffs and two sounds.
                    if (Frame == 1 || Frame == 5)
                    {
                        Game1.playSoundCue("blank173", Position);
                        Game1.Particles.Add(new P_DustWalk(Position + new Vector3(0f, 0f, 4f), new Vector3(0f, 0.5f, 0f), new Vector3(1f, 0f, 1f), Color.White));
                    }

                    Frame++;

                    if (Frame == 2 || Frame == 6)
                    {
                        Game1.playSoundCue("blank173", Position);
                        Game1.Particles.Add(new P_DustWalk(Position + new Vector3(0f, 0f, 4f), new Vector3(0f, 0.5f, 0f), new Vector3(1f, 0f, 1f), Color.White));
                    }
                    if (Frame > 7)
                    {
                        Frame = 0;
                    }

                    if (SecondTimer < 1)
                    {
                        IdleMe();
                    }
                }

                // This check runs every update, not only on frame ticks. An approaching player
                // starts a swing at once, even on the update where IdleMe has just switched the
                // state to Idle.
                if (Vector2.Distance(Game1.player.PositionV2(), PositionV2()) < 150 && AttackTimer < 1)
                {
                    animation = Animations.Attack;
                    Frame = 0;
                    Timer = 0;
                    SecondTimer = 0;
                    Se = SpriteEffects.None;
                    if (Game1.player.Position.X < Position.X)
                    {
                        Se = SpriteEffects.FlipHorizontally;
                    }
                }
            }
            else if (animation == Animations.Attack)
            {
                // The swing brakes at the gentler 0.2 rate, so the frame-3 lunge carries the
                // statue forward over the following frames.
                VelocityToZero(0.2f);
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Timer > 80)
                {
                    Timer = 0;

                    Frame++;

                    // Frames 4 and 5 each deal 4 damage to a player within 130, so one swing can
                    // land on two ticks. This range is tighter than the 150 needed to start the
                    // swing.
                    if (Frame > 3 && Frame < 6 && GetDistanceToPlayer() < 130)
                    {
                        Game1.makeParticleExplosion(Game1.player.Position, Color.White, 20, 8, 0.2f);
                        Game1.player.DamageMe(Position, 4, 12f, false);
                    }
                    if (Frame == 1)
                    {
                        Game1.playSoundCue("blank106", Position);
                    }
                    // Frame 3 launches a lunge at speed 9 toward the player. After frame 7, the
                    // swing ends with a 3000 ms cooldown and a pause.
                    if (Frame == 3)
                    {
                        Game1.playSoundCue("roundHouse_charged", Position);
                        Velocity = GetVelocityToPlayer(9f);
                    }
                    else if (Frame > 7)
                    {
                        AttackTimer = 3000;
                        IdleMe();
                    }
                }
            }

            // Facing follows the sign of horizontal velocity. A zero X velocity keeps the last
            // facing, such as the one chosen when a swing starts.
            if (Velocity.X < 0f)
            {
                Se = SpriteEffects.FlipHorizontally;
            }
            else if (Velocity.X > 0f)
            {
                Se = SpriteEffects.None;
            }

            PositionPlusVelocities(0.4f);
            BaseUpdate(gameTime.ElapsedGameTime.Milliseconds);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Pause and swing frames are 73 by 66 cells placed 80 px below the grid rows, four per
            // row. For example, frame 6 maps to column 2 of the second row, at X offset 146 and Y
            // offset 80 + 66.
            if (animation == Animations.Attack || animation == Animations.Idle)
            {
                int frame = Frame;
                int anim = 0;
                if (frame > 3)
                {
                    frame -= 4;
                    anim = 1;
                }
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + frame * 73, TextureOffset.Y + DamageHeight + 80 + anim * 66, 73, 66), Color.White, 0, new Vector2(36, 39), Scale, Se, Position.Z + Zdepth);
                return;
            }

            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y + DamageHeight + Row * FrameSize.Y, FrameSize.X, FrameSize.Y), Color.White, 0, Center, Scale, Se, Position.Z + Zdepth);
        }

        /// <summary>
        /// Starts a pause of 1500 to 1999 ms. Row is reset here, but Draw does not use it in this
        /// state.
        /// </summary>
        public void IdleMe()
        {
            animation = Animations.Idle;
            Row = 0;
            Frame = 0;
            Timer = Game1.RandomNumber.Next(1500, 2000);
            SecondTimer = 0;
        }

        public override void Die()
        {
            base.Die();
        }

        public override void DamageMe(Vector3 otherPosition, int damage, float force)
        {
            // A hit during a walk swaps to a 100 ms pause. The Idle branch then decides almost at
            // once between swinging and walking.
            if (animation == Animations.Walk)
            {
                animation = Animations.Idle;
                Row = 0;
                Frame = 0;
                Timer = 100;
                SecondTimer = 0;
            }

            base.DamageMe(otherPosition, damage, force);
            // Whatever knockback DamageVelocity holds after the base handler is scaled to 70
            // percent.
            DamageVelocity *= 0.7f;
        }

        public override void CollisionPlayer()
        {
            // Zeroing SecondTimer ends a walk on its next frame tick. Contact deals 1 damage with
            // force 8, and the base handler is not called.
            SecondTimer = 0;
            Game1.player.DamageMe(Position, 1, 8f, false);
        }
        public override void HitSomething()
        {
            // A bump caps the remaining walk at 500 ms.
            if (SecondTimer > 500)
            {
                SecondTimer = 500;
            }

            base.HitSomething();
        }
    }
}
