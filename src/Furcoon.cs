/*
 * Drives a small ground enemy through timed idle, walk and tail-swipe phases, then draws the
 * current frame from its sprite sheet. Update runs the current phase, using Timer to step frames
 * and SecondTimer to time each phase. AttackTimer gates the swipe, so it fires at most once per
 * 3000 ms of AI time. After the phase logic, velocity decides facing, and movement and the base
 * bookkeeping run on every update, including the forced-idle and damaged paths. CollisionPlayer
 * and HitSomething change the same timers to cut the current phase short.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
    public class Furcoon : Enemy
    {
        private Animations animation;
        public bool forceIdle;

        /// <summary>
        /// The random start delay of 0 to 1499 ms staggers when several of these enemies first
        /// begin walking. The sprite starts flipped when the player is to its left.
        /// </summary>
        public Furcoon(Vector3 position, bool forceidle = false)
        {
            Name = "Furcoon";
            Health = 5;
            Position = position;
            StartPosition = position;
            Size = new Vector3(14f, 16f, 8f);
            FrameSize = new Point(32, 32);
            Center = new Vector2(16f, 21f);
            DamageOffset = 2 * FrameSize.Y;
            SecondTimer = Game1.RandomNumber.Next(1500);
            puffOffset = 16;
            Row = 1;
            forceIdle = forceidle;
            if (Game1.player.Position.X < Position.X)
            {
                Se = SpriteEffects.FlipHorizontally;
            }
            // With USE_TAOS the sprite comes from a shared atlas at a per-name offset, so the
            // dictionary must hold a key of Name plus .png; otherwise a separate texture is loaded
            // by name.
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
            // Forced idle pins the first idle frame and bleeds off speed. The flip chosen here by
            // comparing X with 960 can still be overridden below while leftover horizontal
            // velocity is nonzero.
            if (forceIdle)
            {
                Row = 1;
                Frame = 0;
                VelocityToZero(0.2f);
                Se = SpriteEffects.None;
                if (Position.X > 960f)
                {
                    Se = SpriteEffects.FlipHorizontally;
                }
            }
            else if (DamageTimer < 100 && DazedTimer < 1)
            {
                // The AI runs only while DamageTimer is under 100 and DazedTimer is under 1;
                // otherwise the final else only slows the enemy down.
                if (animation == Animations.Idle)
                {
                    VelocityToZero(0.2f);
                    // Idle counts SecondTimer down in time-scaled milliseconds. When it runs out,
                    // the enemy switches to the walk row with a new velocity of speed 2 and a walk
                    // length of 1000 to 1999 ms.
                    SecondTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (SecondTimer < 0)
                    {
                        Timer = 0;
                        Frame = 0;
                        Row = 0;
                        animation = Animations.Walk;
                        Velocity = GetNewVelocity(2f);
                        SecondTimer = Game1.RandomNumber.Next(1000, 2000);
                    }
                }
                else if (animation == Animations.Walk)
                {
                    SecondTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (Timer > 100)
                    {
                        Timer = 0;
                        Frame++;
                        // A walk only ends when the four-frame cycle wraps, so it lasts until the
                        // first wrap after SecondTimer runs out, up to about 400 ms past it.
                        if (Frame > 3)
                        {
                            Frame = 0;
                            if (SecondTimer < 1)
                            {
                                Row = 1;
                                animation = Animations.Idle;
                                SecondTimer = Game1.RandomNumber.Next(1500, 2500);
                            }
                        }
                        // A walker that has been brought to a standstill picks a fresh direction
                        // on its next frame step instead of walking in place.
                        if (Velocity.X == 0f && Velocity.Y == 0f)
                        {
                            Velocity = GetNewVelocity(2f);
                        }
                    }
                }
                else if (animation == Animations.TailSwipe)
                {
                    VelocityToZero(0.25f);
                    Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (Timer > 80)
                    {
                        Timer = 0;
                        Frame++;
                        // The swipe starts at frame 4 and steps every 80 ms. Frame 7 lunges toward
                        // the player at speed 7, and after frame 9 it returns to idle, about 480
                        // ms in all.
                        if (Frame == 7)
                        {
                            Velocity = GetVelocityToPlayer(7f, 0, 0);
                        }
                        if (Frame > 9)
                        {
                            Frame = 0;
                            Row = 1;
                            animation = Animations.Idle;
                            SecondTimer = Game1.RandomNumber.Next(1500, 2500);
                        }
                    }
                    // Damage is checked on every update during frames 7 and 8, not once per frame
                    // step, whenever the player is within 70 units.
                    if (Frame > 6 && Frame < 9 && GetDistanceToPlayer() < 70)
                    {
                        Game1.player.DamageMe(Position, 1, 8f);
                    }
                }
                else if (animation == Animations.TailSlap)
                {
                    Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (Timer > 80)
                    {
                        Timer = 0;
                        Frame++;
                        if (Frame > 8)
                        {
                            Frame = 0;
                            Row = 1;
                            animation = Animations.Idle;
                            SecondTimer = Game1.RandomNumber.Next(1500, 2500);
                        }
                    }
                }
                // The attack check runs after whichever phase ran above, so an idle or walk is cut
                // off as soon as the cooldown is spent and the player is within 128 units. The
                // 3000 ms cooldown is longer than a swipe, so a swipe can't restart itself.
                if (AttackTimer > 0)
                {
                    AttackTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                }
                else if (GetDistanceToPlayer() < 128)
                {
                    AttackTimer = 3000;
                    Timer = 0;
                    Frame = 4;
                    Row = 0;
                    animation = Animations.TailSwipe;
                    Velocity = Vector3.Zero;
                    Se = SpriteEffects.None;
                    if (Game1.player.Position.X < Position.X)
                    {
                        Se = SpriteEffects.FlipHorizontally;
                    }
                }
            }
            else
            {
                VelocityToZero(0.2f);
            }
            // Any nonzero horizontal velocity sets facing last, overriding any flip chosen earlier
            // in this update.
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
            // The source column comes from Frame and the row from Row, in 32-pixel cells offset by
            // the atlas position and by DamageHeight. Screen Y is Z minus height Y, so a raised
            // enemy draws higher, and draw depth follows Z.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y + DamageHeight + Row * FrameSize.Y, FrameSize.X, FrameSize.Y), Color.White, 0f, Center, Scale, Se, Position.Z + Zdepth);
        }
 
        /// <summary>
        /// Touching the player cancels any walk or swipe and returns to the idle frame. SecondTimer
        /// keeps its value, so if it is already below zero the next idle update starts a walk at
        /// once.
        /// </summary>
        public override void CollisionPlayer()
        {
            animation = Animations.Idle;
            Frame = 0;
            Row = 1;
            base.CollisionPlayer();
        }
        public override void HitSomething()
        {
            // Hitting something caps the remaining phase time at 800 ms; for example, a fresh 2200
            // ms idle is cut to 800.
            if (SecondTimer > 800)
            {
                SecondTimer = 800;
            }
            base.HitSomething();
        }
        private enum Animations
        {
            Idle,
            Walk,
            TailSlap,
            TailSwipe
        }
    }
}
