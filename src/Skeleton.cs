/*
 * Runs a skeleton enemy that stays buried until the player comes close, climbs out, and then
 * alternates lunges toward the player with bone throws. Row selects the state: Row 1 is buried or
 * emerging, and Row 0 is active. The damage and collision overrides ignore hits during most of the
 * emergence. In Row 0, AttackTimer drives a loop of lunge, slowdown and range check, and a Frame
 * above 1 marks a throw in progress. Movement, knockback and gravity apply only in Row 0, while
 * flipping, the hurt flash and the death check run in both rows.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
    public class Skeleton : Enemy
    {
        /// <summary>
        /// Zero while waiting. It is set to 1 when the player is seen, then counts milliseconds of
        /// dust before the climb begins.
        /// </summary>
        int dustTimer = 0;

        public Skeleton(Vector3 position)
        {
            Name = "Skeleton";
            Position = position;
            StartPosition = position;
            Size = new Vector3(14, 16, 6);
            Health = 3;
            Row = 1;

            if (Game1.USE_TAOS == true)
            {
                TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"];
            }
            else
            {
                Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + Name);
            }
        }
        /// <summary>
        /// While emerging, hits land only from frame 5 on. Unavoidable damage opens at frame 3 and
        /// player contact at frame 4, so each kind starts at a different point of the climb.
        /// </summary>
        public override void DamageMe(Vector3 otherPosition, int damage, float force)
        {
            if (Row == 0 || Frame > 4)
                base.DamageMe(otherPosition, damage, force);
        }
        public override void UnavoidableDamage(Vector3 otherPosition, int damage, float force)
        {
            if (Row == 0 || Frame > 2)
                base.UnavoidableDamage(otherPosition, damage, force);
        }
        public override void PlayerCollision(string xz, int damage = 1)
        {
            if (Row == 0 || Frame > 3)
                base.PlayerCollision(xz, damage);
        }
        public override void Update(GameTime gameTime)
        {

            // Three phases: dust playing (dustTimer above 0), climbing (Frame above 0), or waiting
            // for the player.
            if (Row == 1)
            {
                if (dustTimer > 0)
                {
                    dustTimer += gameTime.ElapsedGameTime.Milliseconds;
                    // After just over 800 ms of dust, the climb starts at frame 1 with a fresh
                    // timer.
                    if (dustTimer > 800)
                    {
                        dustTimer = 0;
                        Frame = 1;
                        Timer = 0;
                    }
                }
                else if (Frame > 0)
                {
                    Timer += gameTime.ElapsedGameTime.Milliseconds;
                    // The climb advances one frame every 70 ms. Passing frame 12 switches to Row
                    // 0, and setting AttackTimer to 500 leaves 300 ms before the first lunge.
                    if (Timer > 70)
                    {
                        Timer = 0;
                        Frame++;
                        if (Frame > 12)
                        {
                            Row = 0;
                            Frame = 0;
                            AttackTimer = 500;
                        }
                    }
                }
                else
                {
                    // The trigger area is a box around the skeleton, with half-widths
                    // AttackRadius.X along X and AttackRadius.Y along Z, and every edge is
                    // exclusive.
                    if (Game1.player.Position.X < Position.X + AttackRadius.X && Game1.player.Position.X > Position.X - AttackRadius.X &&
                        Game1.player.Position.Z < Position.Z + AttackRadius.Y && Game1.player.Position.Z > Position.Z - AttackRadius.Y)
                    {
                        // Setting dustTimer to 1 rather than leaving it at 0 is what sends the
                        // next Update into the dust branch.
                        dustTimer = 1;
                        Game1.SControl.playSounds(new List<string> { "foot_snow", "foot_snow", "foot_snow", "foot_snow", "foot_snow", "foot_snow", "foot_snow", "foot_snow", "foot_snow", "foot_snow", }, new List<int> { 200, 200, 200, 200, 200, 200, 200, 200, 200, 200 }, false);
                        Game1.Particles.Add(new CrawlOutPit(Position, 0));
                    }
                }
            }
            else
            {

                // Frames 2 to 5 form the throw. It advances every 100 ms, releases the bone on
                // reaching frame 5, and afterwards returns to frame 0 with AttackTimer at 0.
                if (Frame > 1)
                {
                    Timer += gameTime.ElapsedGameTime.Milliseconds;
                    if (Timer > 100)
                    {
                        Timer = 0;
                        Frame++;
                        if (Frame == 1)
                        {
                            Game1.playSoundCue("bow_Draw");
                        }
                        if (Frame == 5)
                        {
                            // The offset points from the player to the skeleton, so scaling its
                            // vector by -8 sends the bone toward the player. The bone starts 32
                            // units above the skeleton.
                            float angle = VectorToAngle(new Vector2(Position.X - Game1.player.Position.X, Position.Z - Game1.player.Position.Z));
                            Vector3 movetoge = new Vector3(AngleToVector(angle).X * -8, 0,
                                 AngleToVector(angle).Y * -8);
                            Game1.playSoundCue("throw_4");
                            Game1.Projectiles.Add(new Skeleton_Bone(Position + new Vector3(0, 32, 0), movetoge, 536));

                        }
                        if (Frame > 5)
                        {
                            Frame = 0;
                            AttackTimer = 0;
                        }
                    }
                }
                else
                {
                    // Frames 0 and 1 alternate every 100 ms while AttackTimer is above 1000, which
                    // is during a lunge. Below that, a frame 1 is only stepped back to 0.
                    if (AttackTimer > 1000 || Frame > 0)
                    {
                        Timer += gameTime.ElapsedGameTime.Milliseconds;
                        if (Timer > 100)
                        {
                            Timer = 0;
                            Frame++;
                            if (Frame > 1)
                            {
                                Frame = 0;
                            }
                        }
                    }

                    {

                        // On crossing 800, AttackTimer jumps to 1300–1799 (the upper bound of Next
                        // is exclusive). The lunge then keeps its velocity until the count passes
                        // 2000, which is 201 to 700 ms later.
                        if (AttackTimer < 800)
                        {
                            AttackTimer += gameTime.ElapsedGameTime.Milliseconds;
                            if (AttackTimer >= 800)
                            {
                                AttackTimer = Game1.RandomNumber.Next(1300, 1800);
                                float direction = GetRotationToPlayer();
                                Vector2 Velocity2 = AngleToVector(direction) * 2;
                                // The lunge velocity is the heading toward the player from
                                // AngleToVector, scaled by 2.
                                Velocity = new Vector3(Velocity2.X, 0, Velocity2.Y);

                            }
                            else
                            {
                                // This decay runs only while AttackTimer is below 800, which
                                // happens after a throw or a hit resets it. A lunge itself keeps
                                // its full velocity.
                                if (Velocity.Z > 0)
                                    Velocity.Z -= 0.1f;
                                if (Velocity.Z < 0)
                                    Velocity.Z += 0.1f;
                                if (Velocity.X > 0)
                                    Velocity.X -= 0.1f;
                                if (Velocity.X < 0)
                                    Velocity.X += 0.1f;

                                if (Velocity.X > -0.5f && Velocity.X < 0.5f)
                                    Velocity.X = 0;
                                if (Velocity.Z > -0.5f && Velocity.Z < 0.5f)
                                    Velocity.Z = 0;
                            }
                        }
                        else
                        {
                            // Passing 2000 sets the count to 799, so the next Update crosses 800
                            // and starts a new lunge. If the player is in range instead, the
                            // skeleton stops and the throw starts at frame 2.
                            AttackTimer += gameTime.ElapsedGameTime.Milliseconds;
                            if (AttackTimer > 2000)
                            {
                                AttackTimer = 799;
                                if (Game1.player.Position.X < Position.X + AttackRadius.X && Game1.player.Position.X > Position.X - AttackRadius.X &&
                                   Game1.player.Position.Z < Position.Z + AttackRadius.Y && Game1.player.Position.Z > Position.Z - AttackRadius.Y)
                                {
                                    Velocity = Vector3.Zero;
                                    Frame = 2;
                                    Timer = 0;
                                }
                            }
                        }
                    }
                }


                // Knockback decays by 0.25 per update and is zeroed inside ±0.5.
                if (DamageVelocity.X > 0)
                    DamageVelocity.X -= 0.25f;
                if (DamageVelocity.X < 0)
                    DamageVelocity.X += 0.25f;
                if (DamageVelocity.Z > 0)
                    DamageVelocity.Z -= 0.25f;
                if (DamageVelocity.Z < 0)
                    DamageVelocity.Z += 0.25f;
                if (DamageVelocity.X > -0.5f && DamageVelocity.X < 0.5f)
                    DamageVelocity.X = 0;
                if (DamageVelocity.Z > -0.5f && DamageVelocity.Z < 0.5f)
                    DamageVelocity.Z = 0;

                // X is moved and resolved before Z, so each axis collides on its own.
                Position.X += Velocity.X;
                Position.X += DamageVelocity.X;
                CollisionX();
                Position.Z += Velocity.Z;
                Position.Z += DamageVelocity.Z;
                CollisionZ();
                // Gravity adds 0.5 per update until the fall speed reaches about -10. Landing
                // zeroes both vertical velocities so no downward speed carries into the next fall.
                if (Velocity.Y > -10)
                    Velocity.Y -= 0.5f;

                Position.Y += Velocity.Y;
                Position.Y += DamageVelocity.Y;

                if (Position.Y < 0)
                {
                    Position.Y = 0;
                    Velocity.Y = 0;
                    DamageVelocity.Y = 0;
                }
            }

            // Facing follows horizontal velocity; at zero the last facing is kept.
            if (Velocity.X < 0)
            {
                Se = SpriteEffects.FlipHorizontally;
            }
            else if (Velocity.X > 0)
            {
                Se = SpriteEffects.None;
            }

            // Inside the flash windows the source row drops 44 pixels. AttackTimer is held at 0
            // while DamageTimer stays positive, so the next lunge comes at least 800 ms after the
            // hurt time runs out.
            DamageHeight = 0;
            if (DamageTimer > 0)
            {
                DamageTimer -= gameTime.ElapsedGameTime.Milliseconds;
                if (
                    (DamageTimer > 0 && DamageTimer < 80) ||
                    (DamageTimer > 160 && DamageTimer < 240) ||
                    (DamageTimer > 320 && DamageTimer < 400) ||
                    (DamageTimer > 480 && DamageTimer < 561))
                    DamageHeight = 44;
                AttackTimer = 0;
            }

            if (Health < 1)
                Die();
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            // Frames are 32 by 23 pixels, and Row selects a 23-pixel band, so the buried and
            // active states draw from different bands.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y),
                new Rectangle(TextureOffset.X + Frame * 32, TextureOffset.Y + DamageHeight + Row * 23, 32, 23), Color.White, 0, new Vector2(16, 20), Scale, Se, Position.Z);

            // In editor debugging, a half-transparent copy marks the spawn point.
            if (Game1.enemyEditor.debugging)
            {
                spriteBatch.Draw(Sprite, new Vector2((int)StartPosition.X, (int)StartPosition.Z), new Rectangle(TextureOffset.X, TextureOffset.Y + DamageHeight, 32, 23), Color.White * 0.5f, 0, new Vector2(16, 20), Scale, Se, Position.Z);
            }
        }


        /// <summary>
        /// Editor preview with a fixed scale of 4 and a depth taken from the camera centre and
        /// mouse Y.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            float Depth = (int)Game1.Camera.Center.Y - 360 + Input.MousePosition.Y;


            if (Input.IsKeyDown(Keys.LeftControl) || Input.IsKeyDown(Keys.RightControl))
                Depth = Depth / 64 * 64;
            Depth = Depth / 4 * 4;


            spriteBatch.Draw(Sprite, new Vector2((int)position.X, (int)position.Y),
                new Rectangle(TextureOffset.X, TextureOffset.Y, 32, 23), Color.White, 0, new Vector2(16, 20), 4, SpriteEffects.None, Depth);


        }
        /// <summary>
        /// The Alive check means that repeated Die calls from Update, while Health stays below 1,
        /// play the sound and spawn the seven giblets only once.
        /// </summary>
        public override void Die()
        {
            if (Alive)
            {
                Alive = false;
                Game1.playSoundCue("bombExplode");
                for (int i = 0; i < 7; i++)
                {
                    Game1.Particles.Add(new Giblet(Position, new Vector3(
                        Game1.RandomFloat(-800, 800, 100),
                        Game1.RandomFloat(500, 900, 100),
                        Game1.RandomFloat(-800, 800, 100)),
                        30 + i, true, true, 1));
                }
            }

        }
    }
}
