/*
 * Defines a small sword-carrying enemy whose Update runs one of three modes each tick. A frozen
 * pose is used when forceIdle is set, a ballistic leap while jumpingIn is set, and otherwise an
 * Idle, Walk, Stab and Block state machine paced by Timer, SecondTimer and AttackTimer. The Frame
 * and Row chosen by Update pick the sprite cell that Draw cuts from the sheet. Se records facing,
 * which also decides which side the stab hitbox lands on. The damage overrides and CanAttack do
 * nothing while forceIdle is true, and touching the player ends a walk or hurries a stab through
 * CollisionPlayer.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
    public class LabMiniMino : Enemy
    {
        /// <summary>
        /// Sets body size, health and sprite geometry, then picks a starting mode: jumpingin
        /// launches the enemy sideways and upward, otherwise three named levels force the idle
        /// pose. The texture comes from the shared enemy offset table when Game1.USE_TAOS is set,
        /// or is loaded by Name from content.
        /// </summary>
        public LabMiniMino(Vector3 position, bool forceidle = false, bool jumpingin = false)
        {
			Name = "LabMiniMino";
			Position = position;
			StartPosition = position;
			Size = new Vector3(14, 20, 8);
			Health = 7;
			FrameSize = new Point(42, 25);
			Center = new Vector2(21, 19);
			// FrameSize.Y is 25, so DamageOffset is 100.
			DamageOffset = FrameSize.Y * 4;
			puffOffset = 20;
            // AttackTimer starts at 1000 to 1999 ms and Timer at 0 to 999. Idle switches to Walk
            // once Timer passes 2000, so instances spawned together leave Idle after different
            // waits of 1001 to 2000 ms.
            this.AttackTimer = Game1.RandomNumber.Next(1000, 2000);
            this.Timer = Game1.RandomNumber.Next(0, 1000);
            this.forceIdle = forceidle;

            if (jumpingin)
            {
                Game1.playSoundCue("hop");
                jumpingIn = true;
                // Next's upper bound is exclusive, so the horizontal speed is 7 or 8; it is
                // reversed and the sprite mirrored when the spawn point lies right of x 1088.
                this.Velocity.X = Game1.RandomNumber.Next(7, 9);
                if (Position.X > 1088)
                {
                    Velocity.X *= -1;
                    Se = SpriteEffects.FlipHorizontally;
                }
                // Positive Y is upward: Update subtracts 0.3 each tick, so the leap rises for
                // about 24 ticks before falling, and it lands when Position.Y drops below 0.
                Velocity.Y = 7;
                // A 1000 by 1000 radius lets the Walk state start a Stab from up to 1000 units
                // away once the enemy has landed.
                AttackRadius = new Point(1000, 1000);
            }
            else
            {
                if (Game1.LevelName == "castle-minotaurThrone.tmx" || Game1.LevelName == "baseball.tmx" || Game1.LevelName == "labyrinth-forge.tmx")
                {
                    // On these levels the enemy only holds a pose, takes no damage and cannot
                    // attack.
                    forceIdle = true;
                }
            }

            if (Game1.USE_TAOS)
            {
                TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"];
            }
            else
            {
                Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + this.Name);
            }
        }

        /// <summary>
        /// When true, Update keeps a fixed pose and DamageMe, UnavoidableDamage and CanAttack have
        /// no effect.
        /// </summary>
        public bool forceIdle;
        /// <summary>
        /// Current state of the Update state machine; Row and Frame are reset to match on each
        /// transition.
        /// </summary>
        public Animations animation = Animations.Idle;
        public enum Animations
        {
            Idle,
            Walk,
            Slash,
            Stab,
            Block
        }
        /// <summary>
        /// Added to the source rectangle's Y in Draw to shift the sheet row; while it is nonzero,
        /// incoming damage is doubled.
        /// </summary>
        public int shieldAdd = 0;
        /// <summary>
        /// Doubles damage when shieldAdd is nonzero and applies it through the base class, then
        /// halves vertical velocity if the enemy is moving right afterwards.
        /// </summary>
        public override void DamageMe(Vector3 otherPosition, int damage, float force)
        {
            if (!forceIdle)
            {
                if (shieldAdd != 0)
                {
                    damage *= 2;
                }
                base.DamageMe(otherPosition, damage, force);
                if (Velocity.X > 0)
                {
                    Velocity.Y *= 0.5f;
                }
            }
        }
        /// <summary>
        /// Same doubling and post-hit velocity change as DamageMe, routed to the base
        /// UnavoidableDamage.
        /// </summary>
        public override void UnavoidableDamage(Vector3 otherPosition, int damage, float force)
        {
            if (!forceIdle)
            {
                if (shieldAdd != 0)
                {
                    damage *= 2;
                }
                base.UnavoidableDamage(otherPosition, damage, force);
                if (Velocity.X > 0)
                {
                    Velocity.Y *= 0.5f;
                }
            }
        }

        /// <summary>
        /// A forced-idle enemy reports that it cannot attack; otherwise the base decision applies.
        /// </summary>
        public override bool CanAttack()
        {
            if (forceIdle) return false;

            return base.CanAttack();
        }

        /// <summary>
        /// swordDown switches the forced-idle pose to row 2, frame 3; jumpingIn marks the leap
        /// begun by the constructor and lasts until the first landing in Update.
        /// </summary>
        public bool swordDown;
        public bool jumpingIn;
        /// <summary>
        /// Runs the mode for this tick, then applies gravity and the ground clamp to Y in every
        /// mode, and finally calls BaseUpdate. Timers add elapsed milliseconds scaled by
        /// Game1.TimeDelta.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
            if (this.AttackTimer > 0)
            {
                // AttackTimer keeps counting down in every mode; Walk may start a Stab only once
                // it is below 1.
                this.AttackTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
            }

            if (forceIdle)
            {
                Row = 0;
                Frame = 0;
                if (swordDown)
                {
                    Row = 2;
                    Frame = 3;
                }
                VelocityToZero(0.2f);
                // Beyond x equal to the level width times 32, the posed sprite is mirrored.
                if (Position.X > Game1.CurrentLevel.Width * 32)
                {
                    Se = SpriteEffects.FlipHorizontally;
                }
            }
            else if (jumpingIn)
            {
                // While leaping, X and Z move here directly, because PositionPlusVelocities runs
                // only when not jumping in.
                Position.X += Velocity.X * Game1.TimeDelta;
                Position.Z += Velocity.Z * Game1.TimeDelta;
                VelocityToZero(0.1f);
            }
            else
            {
                // The state machine is paused while either DamageTimer or DazedTimer is running.
                if (DamageTimer < 1 && DazedTimer < 1)
                {
                    if (animation == Animations.Idle)
                    {
                        VelocityToZero(0.2f);
                        Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);

                        if (Timer > 2000)
                        {
                            // A fresh walking velocity of speed 1.5 is chosen, and the sprite
                            // faces the direction of its X component.
                            Velocity = GetNewVelocity(1.5f);
                            animation = Animations.Walk;
                            Row = 0;
                            Frame = 0;
                            SecondTimer = 0;
                            Se = SpriteEffects.None;
                            if (Velocity.X < 0)
                            {
                                Se = SpriteEffects.FlipHorizontally;
                            }
                        }
                        // Within 300 units, facing turns toward the player, overriding the walk
                        // facing set just above in the same tick.
                        if (GetDistanceToPlayer() < 300)
                        {
                            Se = SpriteEffects.None;
                            if (Position.X > Game1.player.Position.X)
                            {
                                Se = SpriteEffects.FlipHorizontally;
                            }
                        }
                    }
                    else if (animation == Animations.Block)
                    {
                        // Block plays frames upward to 10 while the player is within 140 units,
                        // and back down when farther away; stepping below frame 8 returns to Idle.
                        // Setting Timer to 500 there leaves 1500 ms more of Idle before the next
                        // Walk.
                        if (GetDistanceToPlayer() < 140)
                        {
                            if (Frame < 10)
                            {
                                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                                if (this.Timer > 80)
                                {
                                    this.Timer = 0;
                                    Frame++;
                                }
                            }
                        }
                        else
                        {
                            if (Frame > 7)
                            {
                                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                                if (this.Timer > 80)
                                {
                                    this.Timer = 0;
                                    Frame--;
                                    if (Frame < 8)
                                    {
                                        Frame = 0;
                                        Row = 0;
                                        animation = Animations.Idle;
                                        SecondTimer = 0;
                                        Timer = 500;
                                    }
                                }
                            }
                        }
                    }
                    else if (animation == Animations.Walk)
                    {
                        // Timer steps the walk cycle every 80 ms through frames 0 to 7, and
                        // SecondTimer ends the walk after 3000 ms. Both of those checks run only
                        // on a frame step.
                        Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                        SecondTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                        if (this.Timer > 80)
                        {
                            this.Timer = 0;
                            Frame++;
                            if (Frame > 7)
                            {
                                Frame = 0;
                            }
                            if (SecondTimer > 3000)
                            {
                                Row = 0;
                                animation = Animations.Idle;
                                Frame = 0;
                                SecondTimer = 0;
                            }

                            // A walk that has been damped to a standstill gets a new velocity on
                            // the next step.
                            if (Velocity.X == 0 && Velocity.Z == 0)
                            {
                                Velocity = GetNewVelocity(1.5f);
                            }

                            // This check follows the walk timeout, so a Stab started on the same
                            // step replaces the return to Idle.
                            if (GetDistanceToPlayer() < AttackRadius.X && AttackTimer < 1)
                            {
                                Row = 2;
                                animation = Animations.Stab;
                                Frame = 0;
                                Timer = 0;
                                SecondTimer = 0;
                                Se = SpriteEffects.None;
                                if (Position.X > Game1.player.Position.X)
                                {
                                    Se = SpriteEffects.FlipHorizontally;
                                }
                            }
                        }
                    }
                    else if (animation == Animations.Stab)
                    {
                        // Each 80 ms step advances the stab: frames 2, 5 and 8 lunge toward the
                        // player at speed 5, frames 3, 6 and 9 test the sword hitbox, and passing
                        // frame 10 ends the attack. Velocity is damped every tick, so each lunge
                        // fades before the next.
                        VelocityToZero(0.2f);
                        Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                        if (this.Timer > 80)
                        {
                            this.Timer = 0;
                            Frame++;
                            if (Frame == 2 || Frame == 5 || Frame == 8)
                            {
                                Velocity = GetVelocityToPlayer(5.0f);
                                Se = SpriteEffects.None;
                                if (Velocity.X < 0)
                                {
                                    Se = SpriteEffects.FlipHorizontally;
                                }

                                // Five dust particles are scattered within 28 units in X and 16 in
                                // Z, drifting opposite the lunge.
                                for (int dust = 0; dust < 5; dust++)
                                {
                                    float startsize = Game1.RandomFloat(80, 120, 100);
                                    int x = Game1.RandomNumber.Next((int)Position.X - 28, (int)Position.X + 28);
                                    int z = Game1.RandomNumber.Next((int)Position.Z - 16, (int)Position.Z + 16);
                                    Game1.Particles.Add(new P_Dust(new Vector3(x, 0, z), new Vector3(Velocity.X * -0.2f + Game1.RandomFloat(-100, 100, 80), 0, Velocity.Z * -0.2f + Game1.RandomFloat(-100, 100, 80)), new Vector3(2, 0, 2), Color.White, 0, -12));
                                }

                            }
                            if (Frame == 3 || Frame == 6 || Frame == 9)
                            {
                                // The sword box is the body rectangle moved 48 units forward: +48
                                // when unflipped, and +48 - 96 = -48 when flipped.
                                Rectangle sword = GetRectangle();
                                sword.X += 48;
                                if (Se == SpriteEffects.FlipHorizontally)
                                {
                                    sword.X -= 96;
                                }

                                if (sword.Intersects(Game1.player.GetRectangle()))
                                {
                                    Game1.player.DamageMe(Position, 2, 8f);
                                }
                            }
                            if (Frame > 10)
                            {
                                Frame = 0;
                                Row = 0;
                                animation = Animations.Idle;
                                SecondTimer = 0;
                                // 3500 ms must pass before the next stab can start.
                                AttackTimer = 3500;
                            }
                        }
                    }
                }
            }

            // Y velocity falls by 0.3 per tick down to -8, or down to -12 during the leap; this
            // step is not scaled by TimeDelta.
            if (Velocity.Y > -8)
            {
                Velocity.Y -= 0.3f;
            }
            else if (jumpingIn)
            {
                if (Velocity.Y > -12)
                {
                    Velocity.Y -= 0.3f;
                }
            }
            Position.Y += Velocity.Y;
            // Landing clamps the enemy to the ground, and the first landing after a leap ends
            // jumpingIn and plays the landing sound and shockwave.
            if (Position.Y < 0)
            {
                Position.Y = 0;
                Velocity.Y = 0;
                if (jumpingIn)
                {
                    jumpingIn = false;
                    Game1.playSoundCue("land");
                    Game1.Particles.Add(new T_Shockwave(Position, 32, 20, 8, 0));
                }
            }
            if (!jumpingIn)
            {
                // Outside the leap the height is capped at 16, and the remaining velocity is
                // applied by PositionPlusVelocities.
                if (Position.Y > 16)
                {
                    Position.Y = 16;
                }
                PositionPlusVelocities(0.4f);
            }

            BaseUpdate(gameTime.ElapsedGameTime.Milliseconds);
        }

        /// <summary>
        /// Draws the body cell at Frame and Row, lifted by height (screen Y is Z minus Y). It then
        /// draws the cell at column 8, row 1 at ground level with 30% opacity and a fixed depth of
        /// 4 plus Zdepth.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
			spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y + DamageHeight + Row * FrameSize.Y + shieldAdd, FrameSize.X, FrameSize.Y), Color.White, 0, Center, Scale, Se, Position.Z + Zdepth);
			
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + 8 * FrameSize.X, TextureOffset.Y + 1 * FrameSize.Y, FrameSize.X, FrameSize.Y), Color.White * 0.3f, 0, Center, Scale, Se, 4 + Zdepth);
        }

        /// <summary>
        /// On contact, a stab skips ahead three frames at a time until it reaches at least frame 8:
        /// frame 2 goes to 8, and frame 4 to 10. A walk is pushed to its 3000 ms limit so it turns
        /// Idle at its next frame step. The player then takes 1 damage, and the enemy takes 1 back
        /// if the player's bubble shield is active.
        /// </summary>
        public override void CollisionPlayer()
        {
            if (animation == Animations.Stab)
            {
                while (Frame < 8)
                {
                    Frame += 3;
                }
            }
            else if (animation == Animations.Walk)
            {
                SecondTimer = 3000;
            }

            Game1.player.DamageMe(Position, 1, 8);
            if (Game1.player.bubbleShieldTimer > 0)
            {
                DamageMe(Game1.player.Position, 1, 8f);
            }
        }

        /// <summary>
        /// Base contact handling is skipped during the leap.
        /// </summary>
        public override void PlayerCollision(string xz, int damage = 1)
        {
            if (!jumpingIn)
            {
                base.PlayerCollision(xz, damage);
            }
        }
    }
}
