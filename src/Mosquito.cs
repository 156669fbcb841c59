/*
 * Runs a hovering enemy that bobs up and down, alternates between idling and wandering on random
 * timers, and dashes at the player when close and its attack cooldown has run out. Update drives a
 * three-state machine (Idle, Walk, Attack) through three shared counters: Timer paces animation
 * frames, SecondTimer holds the current state's remaining time or the attack loop count, and
 * AttackTimer is the cooldown. Draw lifts the body by yoffset, which the constructor's tween keeps
 * moving, and adds two fading afterimages during an attack. CollisionPlayer and DamageMe put the
 * machine back to Idle, which cuts a dash short.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
    public class Mosquito: Enemy
    {
        /// <summary>
        /// Idle and Walk cycle frames 0 to 3, while Attack loops frames 4 to 7.
        /// </summary>
        private enum Animations { Idle, Walk, Attack };
        private Animations animation = Animations.Idle;
        /// <summary>
        /// Vertical bob in pixels, moved between 0 and 8 by the tween. It is subtracted from the
        /// body's draw position only, so the shadow stays on the ground.
        /// </summary>
        private float yoffset;

        public Mosquito(Vector3 position)
        {
            Name = "Mosquito";
            Health = 5;
            Position = position;
            StartPosition = position;
            Size = new Vector3(12, 17, 6);
            FrameSize = new Point(32, 20);
            Center = new Vector2(16, 11);
            DamageOffset = 20;
            puffOffset = 32;
            CollisionInts = new int[] { 25 };
            // Random starting cooldown so mosquitoes spawned together don't all dash at once.
            AttackTimer = Game1.RandomNumber.Next(1000, 2000);
            // With USE_TAOS only the frame origin is looked up by file name. Otherwise a texture
            // is loaded by name and TextureOffset keeps its default.
            if (Game1.USE_TAOS)
            {
                TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"];
            }
            else Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + Name);
            // Repeat plus Reflect makes yoffset swing 0 to 8 and back in half-second legs with
            // sine easing, for as long as the tweener is updated.
            tweener.Tween(this, new { yoffset = 8 }, 0.5f).Repeat().Reflect().Ease(Ease.SineInOut);

        }
        public override void Update(GameTime gameTime)
        {
            // The tweener advances before the damage check, so the bob keeps going while the
            // mosquito is stunned.
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);

            // The AI only runs while DamageTimer is below 100. Otherwise only facing, movement and
            // BaseUpdate below run, so knockback still carries the mosquito.
            if (DamageTimer < 100)
            {
                if (AttackTimer > 0)
                {
                    // Elapsed milliseconds are scaled by TimeDelta and truncated to int. The
                    // countdown stops once it reaches zero or less.
                    AttackTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                }

                if(animation == Animations.Idle)
                {
                    //Idling
                    VelocityToZero(0.4f);
                    // Frames step when Timer passes 60. With TimeDelta 1 and 16 ms updates, that
                    // is every fourth update, which is 64 ms.
                    Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (Timer > 60)
                    {
                        Timer = 0;
                        Frame ++;
                        if(Frame > 3)
                        {
                            Frame = 0;
                        }
                    }
                    // When the idle time runs out, the mosquito walks at speed 1.5 for 1500 to
                    // 2500 ms.
                    SecondTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if(SecondTimer < 1)
                    {
                        Timer = 0;
                        animation = Animations.Walk;
                        Velocity = GetNewVelocity(1.5f);
                        SecondTimer = Game1.RandomNumber.Next(1500, 2500);
                    }

                }
                else if(animation == Animations.Walk)
                {
                    Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (Timer > 60)
                    {
                        Timer = 0;
                        Frame++;
                        if (Frame > 3)
                        {
                            Frame = 0;
                        }
                    }
                    // When the walk time runs out, it idles for 500 to 1000 ms, and VelocityToZero
                    // then slows it down.
                    SecondTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (SecondTimer < 1)
                    {
                        Timer = 0;
                        Frame = 0;
                        animation = Animations.Idle;
                        SecondTimer = Game1.RandomNumber.Next(500, 1000);
                    }
                    // This check comes after the walk timeout, so an attack can replace the switch
                    // to Idle in the same update.
                    if (GetDistanceToPlayer() < 200)
                    {
                        if (AttackTimer < 1)
                        {
                            animation = Animations.Attack;
                            Game1.playSoundCue("blank149", Position);
                            Frame = 4;
                            Timer = 0;
                            // SecondTimer now counts completed 4-to-7 loops. Zeroing Velocity
                            // makes the first loop a stationary wind-up.
                            SecondTimer = 0;
                            Velocity = Vector3.Zero;
                        }
                    }
                }
                else if(animation == Animations.Attack)
                {
                    Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (Timer > 60)
                    {
                        Timer = 0;
                        Frame++;
                        // On the first wrap the mosquito launches toward the player at speed 5.
                        // The Attack branch never slows Velocity, so the dash continues until the
                        // fifth wrap (SecondTimer 5). At that point it idles and the cooldown is
                        // set to 2000.
                        if (Frame > 7)
                        {
                            Frame = 4;
                            SecondTimer ++;
                            if (SecondTimer == 1)
                            {
                                Velocity = GetVelocityToPlayer(5.0f, 0, 0);
                            }
                            if (SecondTimer > 4)
                            {
                                AttackTimer = 2000;
                                Timer = 0;
                                Frame = 0;
                                animation = Animations.Idle;
                                SecondTimer = Game1.RandomNumber.Next(500, 1000);
                            }
                        }
                    }
                }
            }

            // Facing only changes for nonzero X velocity, so a mosquito that has stopped keeps its
            // last direction.
            if (Velocity.X < 0)
            {
                Se = SpriteEffects.FlipHorizontally;
            }
            else if (Velocity.X > 0)
            {
                Se = SpriteEffects.None;
            }

            PositionPlusVelocities(0.4f);

            BaseUpdate(gameTime.ElapsedGameTime.Milliseconds);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The source column is Frame and the source row is Row, shifted down by DamageHeight.
            // The body is drawn 32 pixels plus yoffset above its ground point.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - yoffset - 32), new Rectangle(TextureOffset.X + (Frame * FrameSize.X), TextureOffset.Y + DamageHeight + (Row * FrameSize.Y), FrameSize.X, FrameSize.Y), Color.White, 0, Center, Scale, Se, Position.Z + Zdepth);
            // The afterimages are placed 2 and 4 velocity steps behind along the dash, at 50% and
            // 20% opacity, one depth unit behind the body. Their source row is offset by
            // DamageOffset.
            if(animation == Animations.Attack)
            {
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X + (int)(Velocity.X * -2.0f), (int)Position.Z - yoffset - 32 + (int)(Velocity.Z * -2.0f)), new Rectangle(TextureOffset.X + (Frame * FrameSize.X), TextureOffset.Y + DamageOffset + (Row * FrameSize.Y), FrameSize.X, FrameSize.Y), Color.White * 0.5f, 0, Center, Scale, Se, Position.Z + Zdepth - 1);
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X + (int)(Velocity.X * -4.0f), (int)Position.Z - yoffset - 32 + (int)(Velocity.Z * -4.0f)), new Rectangle(TextureOffset.X + (Frame * FrameSize.X), TextureOffset.Y + DamageOffset + (Row * FrameSize.Y), FrameSize.X, FrameSize.Y), Color.White * 0.2f, 0, Center, Scale, Se, Position.Z + Zdepth - 1);
            }
            // The shadow is a fixed 18x8 region 256 pixels right of the frame origin, drawn at the
            // ground point in 30% black at depth 8 plus Zdepth.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + 256, TextureOffset.Y, 18, 8), Color.Black * 0.3f, 0, new Vector2(9, 2), Scale, Se, 8.0f + Zdepth);
        }

        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            // Depth here follows the mouse's vertical position plus the camera centre Y minus 360,
            // not the entity's own Z.
            float zd = ((int)Game1.Camera.Center.Y - 360) + Input.MousePosition.Y;
            if (Input.IsKeyDown(Keys.LeftShift)) zd = zd / 64 * 64;
            if (Input.IsKeyDown(Keys.RightShift)) zd = zd / 64 * 64 + 32;
            // Only the first frame is drawn, and the shadow sits one depth unit below the body.
            spriteBatch.Draw(Sprite, new Vector2((int)position.X, (int)position.Y-32), new Rectangle(TextureOffset.X, TextureOffset.Y, FrameSize.X, FrameSize.Y), Color.White, 0, Center, Scale, Se, zd);
            spriteBatch.Draw(Sprite, new Vector2((int)position.X, (int)position.Y), new Rectangle(TextureOffset.X + 256, TextureOffset.Y, 18, 8), Color.Black * 0.3f, 0, new Vector2(9, 2), Scale, Se, zd-1.0f);
        }

        /// <summary>
        /// On contact the mosquito deals 2 damage with force 8 to the player, then rests in Idle
        /// for 1000 to 1500 ms. If the player's bubble shield is active, it takes 1 damage back.
        /// </summary>
        public override void CollisionPlayer()
        {
            Frame = 0;
            Row = 0;
            Timer = 0;
            animation = Animations.Idle;
            SecondTimer = Game1.RandomNumber.Next(1000, 1500);
            Game1.player.DamageMe(Position, 2, 8.0f);
            if (Game1.player.bubbleShieldTimer > 0)
            {
                DamageMe(Game1.player.Position, 1, 8.0f);
            }
        }

        /// <summary>
        /// Positive damage clears the cooldown, so the mosquito may attack again as soon as it next
        /// walks near the player. Its idle is cut to 200 to 500 ms. Damage of zero or less skips
        /// this reset but still reaches the base.
        /// </summary>
        public override void DamageMe(Vector3 otherPosition, int damage, float force)
        {
            if(damage > 0)
            {
                Frame = 0;
                Row = 0;
                AttackTimer = 0;
                animation = Animations.Idle;
                SecondTimer = Game1.RandomNumber.Next(200, 500);
            }
            base.DamageMe(otherPosition, damage, force);
        }

        public override void HitSomething()
        {
            // A walk of up to 2500 ms is cut to 2000. In Attack, SecondTimer is a small loop
            // count, so the cap has no effect there.
            if (SecondTimer > 2000) SecondTimer = 2000;
        }
    }
}
