/*
 * Runs a sword enemy that first walks to a fixed point, then either stands there or fights the
 * player with a hop back and a double lunge. Size.Y doubles as the mode switch: 1 walks toward the
 * point, 0 stands on frame 0, and any other value runs the combat states idle, walk and swing.
 * Combat uses Timer for frame steps, SecondTimer as a cycle count in idle and a millisecond count
 * in walk, and simple gravity on Position.Y. DamageMe resets the state and, on a quick second hit,
 * forces an immediate counter swing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Steamworks;

namespace BlossomTales2
{
    public class Tourn_SwordGuy : Enemy
    {
        private Animations animation;

        /// <summary>
        /// Scaled milliseconds since the last accepted hit; DamageMe compares it with 2000 to
        /// decide on a counter swing.
        /// </summary>
        private int timeSinceDamage;

        private Vector3 tempVel = Vector3.Zero;

        public Tourn_SwordGuy(Vector3 position)
        {
            Name = "Tourn_SwordGuy";
            Position = position;
            StartPosition = position;
            // A Size.Y of 1 selects the walk-to-point mode rather than giving a real height.
            Size = new Vector3(12f, 1f, 8f);
            Health = 5;
            CollWithEnemies = true;
            puffOffset = 32;
            DamageOffset = 6 * 16;
            Se = SpriteEffects.FlipHorizontally;
            // Starting at 1 means the first idle needs two more frame cycles before it walks.
            SecondTimer = 1;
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
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
            timeSinceDamage += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
            // Standing mode only holds frame 0; BaseUpdate at the end still runs in every mode.
            if (Size.Y == 0f)
            {
                Frame = 0;
            }
            else if (Size.Y == 1f)
            {
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Timer > 100)
                {
                    Timer = 0;
                    Frame++;
                    if (Frame == 3 || Frame == 7)
                    {
                        Game1.playSoundCue("footstep_2");
                    }
                    if (Frame > 9)
                    {
                        Frame = 2;
                    }
                }
                // Steps 3 units per update toward X 880 and Z 512, without time scaling. It
                // switches to standing once within 8 units; since each step is smaller than that
                // radius, it can't step past the target.
                Vector2 target = new Vector2(880f, 512f);
                float angle = VectorToAngle(new Vector2(target.X - Position.X, target.Y - Position.Z));
                Vector2 step = AngleToVector(angle) * 3f;
                Position.X += step.X;
                Position.Z += step.Y;
                if (DistanceTo(new Vector3(target.X, 0f, target.Y)) < 8)
                {
                    Size.Y = 0f;
                    Frame = 0;
                }
            }
            else
            {
                // Combat AI runs only while DamageTimer is under 10; the facing, gravity and
                // movement code below still runs during hit stun.
                if (DamageTimer < 10)
                {
                    if (animation == Animations.Idle)
                    {
                        Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                        // Idle alternates frames 0 and 1 every 220 ms and counts each wrap back to
                        // 0 in SecondTimer. Once the count passes 2, the next frame 1 starts a
                        // walk: about 1.5 s from SecondTimer 0, or about 0.7 s from the 2 that
                        // DamageMe sets.
                        if (Timer > 220)
                        {
                            Timer = 0;
                            Frame++;
                            if (Frame > 1)
                            {
                                Frame = 0;
                                SecondTimer++;
                            }
                            if (SecondTimer > 2 && Frame == 1)
                            {
                                SecondTimer = 0;
                                Frame = 1;
                                Timer = 0;
                                animation = Animations.Walk;
                            }
                        }
                    }
                    else if (animation == Animations.Walk)
                    {
                        // Walking chases at speed 2.5 while the player is farther than 80 units,
                        // looping frames 2 to 9 with footsteps on 3 and 7. After 2500 ms it gives
                        // up and goes idle; here SecondTimer counts milliseconds, not cycles.
                        if (GetDistanceToPlayer() > 80)
                        {
                            Velocity = GetVelocityToPlayer(2.5f, 0, 0);
                            Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                            if (Timer > 100)
                            {
                                Timer = 0;
                                Frame++;
                                if (Frame == 3 || Frame == 7)
                                {
                                    Game1.playSoundCue("footstep_2");
                                }
                                if (Frame > 9)
                                {
                                    Frame = 2;
                                }
                            }
                            SecondTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                            if (SecondTimer > 2500)
                            {
                                SecondTimer = 0;
                                Timer = 0;
                                Frame = 0;
                                animation = Animations.Idle;
                            }
                        }
                        else
                        {
                            // Within 80 units the swing opens with a hop away from the player at
                            // upward speed 5. Timer starts at -300, so frame 0 is held for about
                            // 400 ms before the lunge.
                            animation = Animations.Swing;
                            Game1.playSoundCue("blank110");
                            Velocity = GetVelocityToPlayer(-6f, 0, 0);
                            Game1.makeLandDust(Position, 1);
                            Velocity.Y = 5f;
                            tempVel = GetVelocityToPlayer(3f, 0, 0);
                            Frame = 0;
                            Timer = -300;
                            // Facing is set toward the player here. The facing update below leaves
                            // it alone while the swing is on frame 0, so the backward hop doesn't
                            // turn the sprite around.
                            Se = SpriteEffects.None;
                            if (Game1.player.Position.X < Position.X)
                            {
                                Se = SpriteEffects.FlipHorizontally;
                            }
                        }
                    }
                    else if (animation == Animations.Swing)
                    {
                        Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                        if (Timer > 100)
                        {
                            Timer = 0;
                            // Leaving frame 0 schedules a dust puff every 0.05 s, 15 units along Z
                            // from the position, repeated through the tweener.
                            if (Frame == 0)
                            {
                                tweener.Timer(0.05f, 0f).OnBegin(delegate
                                {
                                    Game1.Particles.Add(new P_Dust(Position + new Vector3(0f, 0f, 15f), new Vector3((float)Game1.RandomFloat(-100, 100, 100f), 0f, (float)Game1.RandomFloat(0, 100, 100f)), new Vector3(1f, 0f, 1f), Color.White, 1));
                                }).Repeat(10);
                            }
                            Frame++;
                            // Frame 1 lunges at speed 9 and frame 3 at speed 6, each with the same
                            // sound cue.
                            if (Frame == 1)
                            {
                                Game1.playSoundCue("blank136");
                                Velocity = GetVelocityToPlayer(9f, 0, 0);
                            }
                            // The hit test runs once per frame step on frames 1 and 2. It counts
                            // only when the player is within 128 units on the side the sprite
                            // faces.
                            if (Frame == 1 || Frame == 2)
                            {
                                if (GetDistanceToPlayer() < 128 && ((Se == SpriteEffects.None && Game1.player.Position.X > Position.X) || (Se == SpriteEffects.FlipHorizontally && Game1.player.Position.X < Position.X)))
                                {
                                    Game1.player.DamageMe(Position, 1, 10f);
                                }
                            }
                            if (Frame == 3)
                            {
                                Game1.playSoundCue("blank136");
                                Velocity = GetVelocityToPlayer(6f, 0, 0);
                            }
                            // After frame 3 the swing ends, and idle restarts with SecondTimer 0,
                            // about 1.5 s before the next walk.
                            if (Frame > 3)
                            {
                                SecondTimer = 0;
                                Frame = 0;
                                animation = Animations.Idle;
                            }
                        }
                    }
                }
                if (Velocity.X < 0f && (animation != Animations.Swing || Frame > 0))
                {
                    Se = SpriteEffects.FlipHorizontally;
                }
                else if (Velocity.X > 0f && (animation != Animations.Swing || Frame > 0))
                {
                    Se = SpriteEffects.None;
                }
                // Gravity lowers vertical speed by 0.3 per update down to -8, and height is
                // clamped at ground level 0. For example, the hop speed of 5 peaks after about 17
                // updates.
                if (Velocity.Y > -8f)
                {
                    Velocity.Y -= 0.3f;
                }
                Position.Y += Velocity.Y;
                if (Position.Y < 0f)
                {
                    Position.Y = 0f;
                }
                VelocityToZero(0.2f);
                PositionPlusVelocities(0.4f);
            }
            BaseUpdate(gameTime.ElapsedGameTime.Milliseconds);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Swing frames are 80 by 64 cells from the row at offset 32 with origin 40,36; other
            // frames are 32 by 32 with DamageHeight added. The shadow uses the cell at x 320,
            // stays on the ground and grows by Position.Y/50 as the enemy rises, for example Scale
            // plus 0.4 at height 20.
            if (animation == Animations.Swing)
            {
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + Frame * 80, TextureOffset.Y + 32, 80, 64), Color.White, 0f, new Vector2(40f, 36f), Scale, Se, Position.Z + Zdepth);
            }
            else
            {
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + Frame * 32, TextureOffset.Y + DamageHeight, 32, 32), Color.White, 0f, new Vector2(16f, 25f), Scale, Se, Position.Z + Zdepth);
            }
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + 320, TextureOffset.Y + DamageHeight, 32, 32), Color.White * 0.3f, 0f, new Vector2(16f, 25f), Scale + Position.Y / 50f, Se, 8.1f + Zdepth);
        }
        public override void DamageMe(Vector3 otherPosition, int damage, float force)
        {
            // Hits during the active swing frames are ignored. Otherwise damage is capped at 2 and
            // the enemy is reset to idle with SecondTimer 2, so it walks again sooner.
            if (animation != Animations.Swing || Frame <= 0)
            {
                if (damage > 2)
                {
                    damage = 2;
                }
                Velocity = Vector3.Zero;
                animation = Animations.Idle;
                Frame = 0;
                Timer = 0;
                SecondTimer = 2;
                base.DamageMe(otherPosition, damage, force);
                // A second hit within 2000 ms that doesn't kill it triggers an instant counter: a
                // hop back like the normal swing start, but with Timer 0, so frame 0 lasts only
                // about 100 ms.
                if (timeSinceDamage < 2000 && Health > 0)
                {
                    animation = Animations.Swing;
                    Velocity = GetVelocityToPlayer(-6f, 0, 0);
                    Game1.makeLandDust(Position, 1);
                    Velocity.Y = 5f;
                    Frame = 0;
                    Timer = 0;
                    Se = SpriteEffects.None;
                    if (Game1.player.Position.X < Position.X)
                    {
                        Se = SpriteEffects.FlipHorizontally;
                    }
                }
                // Reset on every accepted hit, including the one that triggered a counter.
                timeSinceDamage = 0;
            }
        }
        /// <summary>
        /// Any contact hurts the player for 1 with force 8. The xz and damage arguments are
        /// ignored, and the base handling isn't called.
        /// </summary>
        public override void PlayerCollision(string xz, int damage = 1)
        {
            Game1.player.DamageMe(Position, 1, 8f);
        }
        public override void Die()
        {
            // The Alive check keeps a repeated Die from replaying the sound and smoke puff; the
            // puff is raised by puffOffset, which is 32.
            if (Alive)
            {
                Alive = false;
                Game1.playSoundCue("poof");
                Game1.Particles.Add(new SmokePuff(new Vector3((int)Position.X, (int)Position.Y + puffOffset, (int)Position.Z), puffScale, (puffScale)));
            }
        }
        private enum Animations
        {
            Idle,
            Walk,
            Swing
        }
    }
}
