/*
 * Runs a hidden enemy that waits out of sight, surfaces near its spawn point when the player is
 * within 400 units, throws one knife at the player and sinks back. The private animation field
 * moves Wait → ComeUp → Idle → Wait, paced by Timer in 80 ms frame steps. AttackTimer gives a 4000
 * ms pause between appearances. The pirate never moves, because velocities are cleared every
 * update. While in Wait it is not drawn, and its contact hooks do nothing because of CanAttack.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace BlossomTales2
{
    public class BarrelPirate : Enemy
    {
        private Animations animation = Animations.Wait;

        public BarrelPirate(Vector3 position)
        {
            this.Name = "BarrelPirate";
            Health = 4;
            this.Position = position;
            this.StartPosition = position;
            this.Size = new Vector3(16, 17, 8);
            this.FrameSize = new Point(23, 29);
            this.Center = new Vector2(12, 20);
            this.DamageOffset = this.FrameSize.Y;
            this.puffOffset = 16;
            this.Frame = 0;
            if(Game1.USE_TAOS)
            {
                this.TextureOffset = Game1.TextureOffsets_Enemies[this.Name + ".png"];
            }
            else
                this.Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + this.Name);
        }

        /// <summary>
        /// Returns false only in Wait, so a hidden pirate neither hurts nor reacts to the player on
        /// contact.
        /// </summary>
        public override bool CanAttack()
        {
            if (this.animation == Animations.Wait)
                return false;
            return true;
        }

        public override void Update(GameTime gameTime)
        {
            this.tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
            // All state changes pause while DamageTimer is 150 or higher.
            if (DamageTimer < 150)
            {
                if (this.animation == Animations.Wait)
                {
                    // Acts only when the collision grid cell under its position holds 21. The grid
                    // is indexed [Z / 64, X / 64]; for example, position (200, 0, 130) reads cell
                    // [2, 3].
                    if (Game1.CurrentLevel.Grid_Collision[(int)Position.Z / 64, (int)Position.X / 64] == 21)
                    {
                        if (this.AttackTimer > 0)
                            this.AttackTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                        // Once AttackTimer is below 1 and the player is near, the pirate surfaces
                        // at a random offset of -64 to 63 units on X and Z from where it waits,
                        // facing the player.
                        if (this.AttackTimer < 1 && this.GetDistanceToPlayer() < 400)
                        {
                            this.animation = Animations.ComeUp;
                            Game1.playSoundCue("blank057", this.Position);
                            this.Frame = 17;
                            this.Timer = 0;
                            Position.X += Game1.RandomNumber.Next(-64, 64);
                            Position.Z += Game1.RandomNumber.Next(-64, 64);
                            this.Se = SpriteEffects.None;
                            if (Game1.player.Position.X < this.Position.X)
                            {
                                this.Se = SpriteEffects.FlipHorizontally;
                            }
                        }
                    }
                }
                else if(this.animation == Animations.ComeUp)
                {
                    // ComeUp plays frames backward from 17 every 80 ms. On reaching 4 it switches
                    // to Idle at frame 0.
                    Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (Timer > 80)
                    {
                        this.Timer = 0;
                        this.Frame--;
                        if(Frame == 4)
                        {
                            Frame = 0;
                            this.animation = Animations.Idle;
                            // A 2 second tweener timer plays a sound when it completes, separate
                            // from the frame steps.
                            this.tweener.Timer(2f, 0f).OnComplete(delegate()
                            {
                                Game1.playSoundCue("blank145", this.Position);
                            });
                            // A Timer of -500 holds frame 0 for about 580 ms before the next step.
                            this.Timer = -500;
                            this.Se = SpriteEffects.None;
                            if (Game1.player.Position.X < this.Position.X)
                            {
                                this.Se = SpriteEffects.FlipHorizontally;
                            }
                        }
                    }
                }
                else if(this.animation == Animations.Idle)
                {
                    Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if(Timer > 80)
                    {
                        this.Timer = 0;
                        this.Frame++;
                        // Frame 2 throws a ThrowingKnife aimed at the player at speed 8. Frame 4
                        // sets Timer to -1000, holding it about 1080 ms. Frames 5 to 17 then play,
                        // and frame 18 sends the pirate back under.
                        if(this.Frame == 2)
                        {
                            Game1.playSoundCue("blank106", this.Position);
                            Game1.Projectiles.Add(new ThrowingKnife(this.Position, GetVelocityToPlayer(8, 0, 0)));
                        }
                        else if(this.Frame == 4)
                        {
                            this.Timer = -1000;
                        }
                        else if(this.Frame == 18)
                        {
                            Game1.playSoundCue("blank185", this.Position);
                            Game1.Particles.Add(new WaterRipple(this.Position, 2, 4));
                            // The reset spawns a ripple, sets a 4000 ms AttackTimer and returns to
                            // StartPosition, so the random surfacing offsets never add up.
                            this.animation = Animations.Wait;
                            this.AttackTimer = 4000;
                            this.Position = this.StartPosition;
                        }
                    }
                }
            }
            // Both velocities are zeroed before BaseUpdate, so neither movement nor knockback
            // shifts the pirate.
            this.Velocity = Vector3.Zero;
            this.DamageVelocity = Vector3.Zero;
            BaseUpdate(gameTime.ElapsedGameTime.Milliseconds);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // A hidden pirate is drawn only while Game1.enemyEditor.debugging is set.
            if (this.animation != Animations.Wait || Game1.enemyEditor.debugging)
            {
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y + DamageHeight + Row *
                    FrameSize.Y, FrameSize.X, FrameSize.Y), Color.White, 0, Center, Scale, Se, Position.Z + Zdepth);
            }
        }

        public override void PlayerCollision(string xz, int damage = 1)
        {
            if(this.CanAttack())
                base.PlayerCollision(xz, damage);
        }

        public override void CollisionPlayer()
        {
            if(this.CanAttack())
                base.CollisionPlayer();
        }

        public override void DamageMe(Vector3 otherPosition, int damage, float force)
        {
            base.DamageMe(otherPosition, damage, force);
        }

        private enum Animations
        {
            Idle,
            ComeUp,
            ComeDown,
            Throw,
            Wait
        }
    }
}
