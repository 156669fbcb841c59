/*
 * An enemy that starts buried and waits for the player to enter its attack box. It then shakes
 * dust, crawls out, and cycles between resting, dashing at the player and throwing bones. Row
 * selects the state, 1 while emerging and 0 afterwards, and Frame doubles as the phase marker
 * inside each row. AttackTimer, in milliseconds, drives the rest, dash and throw cycle. The damage
 * and contact overrides check Row and Frame, so the skeleton cannot be hurt or touch the player
 * while still underground. Movement applies X, then Z, then gravity on Y, resolving each axis
 * before the next.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
    public class FireSkeleton : Enemy
    {
        /// <summary>
        /// Zero means not triggered; it is set to 1 on detection, so it is both the started flag
        /// and the millisecond count of the dust shake.
        /// </summary>
        private int dustTimer = 0;

        public FireSkeleton(Vector3 position)
        {
            Name = "FireSkeleton";
            Position = position;
            StartPosition = position;
            Size = new Vector3(14, 16, 6);
            Health = 3;

            // Row 1 with Frame 0 is the hidden waiting state, in which Draw skips the sprite.
            Row = 1; //Digging up

            if (Game1.USE_TAOS) { this.TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"]; }
            else { Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + Name); }
        }

        public override void DamageMe(Vector3 otherPosition, int damage, float force)
        {
            // Ordinary hits land only once the skeleton is above ground or past frame 4 of the
            // emergence.
            if (Row == 0 || Frame > 4) { base.DamageMe(otherPosition, damage, force); }
        }
        public override void UnavoidableDamage(Vector3 otherPosition, int damage, float force)
        {
            // Unavoidable damage connects earlier, past frame 2, and player contact in between,
            // past frame 3.
            if (Row == 0 || Frame > 2) { base.UnavoidableDamage(otherPosition, damage, force); }
        }
        public override void PlayerCollision(string xz, int damage = 1)
        {
            if (Row == 0 || Frame > 3) { base.PlayerCollision(xz, damage); }
        }

        public override void Update(GameTime gameTime)
        {
            if (Row == 1) // Digging up
            {
                if (dustTimer > 0) // Shake dust
                {
                    dustTimer += gameTime.ElapsedGameTime.Milliseconds;
                    // The shake lasts just over 800 ms, then Frame 1 starts the crawl-out
                    // animation with a fresh Timer.
                    if (dustTimer > 800)
                    {
                        dustTimer = 0;
                        Frame = 1;
                        Timer = 0;
                    }
                }
                else
                {
                    if (Frame > 0) // Your out, do animation
                    {
                        Timer += gameTime.ElapsedGameTime.Milliseconds;
                        // Each frame holds for more than 70 ms; frames 1 to 12 play, and on
                        // reaching 13 the skeleton switches to row 0 with AttackTimer at 500,
                        // leaving 300 ms before its first dash.
                        if (Timer > 70)
                        {
                            Timer = 0;
                            Frame++;
                            if (Frame == 2) { Game1.playSoundCue("blank120", this.Position); }
                            if (Frame > 12)
                            {
                                Row = 0;
                                Frame = 0;
                                AttackTimer = 500;
                            }
                        }
                    }
                    else // Look for player
                    {
                        // Box check with strict bounds: the player must be within AttackRadius.X
                        // on X and within AttackRadius.Y on Z.
                        if (Game1.player.Position.X < Position.X + AttackRadius.X && Game1.player.Position.X > Position.X - AttackRadius.X &&
                            Game1.player.Position.Z < Position.Z + AttackRadius.Y && Game1.player.Position.Z > Position.Z - AttackRadius.Y)
                        {
                            // Setting dustTimer starts the shake and keeps this branch from
                            // running again, so the sounds and the pit particle are triggered
                            // once.
                            dustTimer = 1;
                            // Ten copies of the same footstep sound, each paired with a value of
                            // 200 in the second list.
                            Game1.SControl.playSounds(new List<string>() { "foot_snow", "foot_snow", "foot_snow", "foot_snow", "foot_snow",
                                                            "foot_snow", "foot_snow", "foot_snow", "foot_snow", "foot_snow" }, new List<int>() { 200, 200, 200, 200, 200, 200, 200, 200, 200, 200 }, false);
                            Game1.Particles.Add(new CrawlOutPit(Position, 0));
                        }
                    }
                }
            }
            else // Normal Movement
            {
                // Frame 2 and above means a throw begun in the AttackTimer branch below; frames 0
                // and 1 are the walk cycle.
                if (Frame > 1) // Doing animation
                {
                    Timer += gameTime.ElapsedGameTime.Milliseconds;
                    if (Timer > 100)
                    {
                        Timer = 0;
                        Frame++;
                        if (Frame == 1) { Game1.playSoundCue("bow_Draw"); }
                        if (Frame == 5)
                        {
                            // The aim offset runs from the player to the skeleton, so the negative
                            // scale of 8 sends the bone back toward the player, released 32 units
                            // up.
                            float aimRotation = VectorToAngle(new Vector2(Position.X - Game1.player.Position.X, Position.Z - Game1.player.Position.Z));
                            Vector2 newVelocity = AngleToVector(aimRotation) * -8f;
                            Vector3 newVelocity3 = new Vector3(newVelocity.X, 0, newVelocity.Y);
                            Game1.playSoundCue("throw_4");
                            Game1.Projectiles.Add(new Skeleton_Bone(Position + new Vector3(0, 32, 0), newVelocity3, 600));
                        }
                        // After frame 5 the throw ends, and AttackTimer 0 restarts the full 800 ms
                        // wait.
                        if (Frame > 5) { Frame = 0; AttackTimer = 0; }
                    }
                }
                else
                {
                    // The walk cycle toggles frames 0 and 1 every 100 ms while dashing
                    // (AttackTimer above 1000) or while a cycle is already under way.
                    if (AttackTimer > 1000 || Frame > 0) // They started animating or attacked, do Sprite
                    {
                        Timer += gameTime.ElapsedGameTime.Milliseconds;
                        if (Timer > 100)
                        {
                            Timer = 0;
                            Frame++;
                            if (Frame > 1) { Frame = 0; }
                        }
                    }

                    // Determine their movement
                    if (AttackTimer < 800) // Youall are not attacking so move normally
                    {
                        AttackTimer += gameTime.ElapsedGameTime.Milliseconds;
                        // Crossing 800 starts a speed-3 dash toward the player and moves
                        // AttackTimer to 1300 to 1799, so the branch below runs for about 200 to
                        // 700 ms until it passes 2000.
                        if (AttackTimer >= 800) // Time to attack
                        {
                            AttackTimer = Game1.RandomNumber.Next(1300, 1800);
                            float rotation = GetRotationToPlayer();
                            Vector2 newVelocity = AngleToVector(rotation) * 3f;
                            Velocity = new Vector3(newVelocity.X, 0, newVelocity.Y);
                        }
                        else
                        {
                            // Between dashes the speed drops by 0.1 per update and snaps to zero
                            // within ±0.5; no friction is applied during the dash itself.
                            if (this.Velocity.Z > 0) { this.Velocity.Z -= 0.1f; }
                            if (this.Velocity.Z < 0) { this.Velocity.Z += 0.1f; }
                            if (this.Velocity.X > 0) { this.Velocity.X -= 0.1f; }
                            if (this.Velocity.X < 0) { this.Velocity.X += 0.1f; }
                            if (this.Velocity.X > -0.5f && this.Velocity.X < 0.5f) { this.Velocity.X = 0; }
                            if (this.Velocity.Z > -0.5f && this.Velocity.Z < 0.5f) { this.Velocity.Z = 0; }
                        }
                    }
                    else
                    {
                        AttackTimer += gameTime.ElapsedGameTime.Milliseconds;
                        // When dash time runs out, AttackTimer drops to 799, one below the
                        // threshold. With the player outside the box, the next update crosses 800
                        // again and starts another dash at once. Inside the box the skeleton stops
                        // and starts the throw at frame 2.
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

                // Knockback decays by 0.25 per update on each axis and snaps to zero inside ±0.5.
                if (this.DamageVelocity.X > 0) { this.DamageVelocity.X -= 0.25f; }
                if (this.DamageVelocity.X < 0) { this.DamageVelocity.X += 0.25f; }
                if (this.DamageVelocity.X > -0.5f && this.DamageVelocity.X < 0.5f) { this.DamageVelocity.X = 0; }

                if (this.DamageVelocity.Z > 0) { this.DamageVelocity.Z -= 0.25f; }
                if (this.DamageVelocity.Z < 0) { this.DamageVelocity.Z += 0.25f; }
                if (this.DamageVelocity.Z > -0.5f && this.DamageVelocity.Z < 0.5f) { this.DamageVelocity.Z = 0; }

                Position.X += Velocity.X;
                Position.X += DamageVelocity.X;
                CollisionX();

                Position.Z += Velocity.Z;
                Position.Z += DamageVelocity.Z;
                CollisionZ();

                // Gravity lowers Velocity.Y by 0.5 per update down to -10; dropping below zero
                // height resets the height and both vertical speeds.
                if (this.Velocity.Y > -10f) { this.Velocity.Y -= 0.5f; }
                Position.Y += Velocity.Y;
                Position.Y += DamageVelocity.Y;
                if (Position.Y < 0) { Position.Y = 0; Velocity.Y = 0; DamageVelocity.Y = 0; }

            }

            // Facing follows the sign of X speed; zero speed keeps the last facing.
            if (Velocity.X < 0) { Se = SpriteEffects.FlipHorizontally; }
            else if (Velocity.X > 0) { Se = SpriteEffects.None; }

            DamageHeight = 0;
            if (DamageTimer > 0)
            {
                DamageTimer -= gameTime.ElapsedGameTime.Milliseconds;
                // The same four-window blink, using the row 44 pixels down; AttackTimer 0 during
                // the blink restarts the 800 ms wait, so a hit delays the next dash.
                if ((DamageTimer > 0 && DamageTimer < 80) || (DamageTimer > 160 && DamageTimer < 240) || (DamageTimer > 320 && DamageTimer < 400) || (DamageTimer > 480 && DamageTimer < 561)) { DamageHeight = 44; }
                AttackTimer = 0;
            }
            if (Health < 1) { Die(); }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Nothing is drawn while buried and waiting; rows are 23 pixels tall, so Row 1 uses
            // the strip below Row 0.
            if (Row != 1 || Frame != 0)
            {
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y),
                    new Rectangle(TextureOffset.X + Frame * 32, TextureOffset.Y + DamageHeight + Row * 23, 32, 23), Color.White, 0, new Vector2(16, 20), Scale, Se, Position.Z);
            }
            // In debug mode a half-transparent copy marks the spawn point.
            if (Game1.enemyEditor.debugging) { spriteBatch.Draw(Sprite, new Vector2((int)StartPosition.X, (int)StartPosition.Z), new Rectangle(TextureOffset.X, TextureOffset.Y + DamageHeight, 32, 23),
                                                    Color.White * 0.5f, 0, new Vector2(16, 20), Scale, Se, Position.Z); }
        }
        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            // Layer depth from the mouse's world Y (camera center Y minus 360 plus mouse Y),
            // snapped to 64 with Shift held and then to 4.
            float mouse = (int)Game1.Camera.Center.Y - 360 + Input.MousePosition.Y;
            if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift)) { mouse = ((int)mouse / 64) * 64; }
            mouse = ((int)mouse / 4) * 4;

            // The preview uses a fixed scale of 4 instead of Scale.
            spriteBatch.Draw(Sprite, new Vector2((int)position.X, (int)position.Y), new Rectangle(TextureOffset.X, TextureOffset.Y, 32, 23),
                Color.White, 0, new Vector2(16, 20), 4, SpriteEffects.None, mouse);
        }

        public override void Die()
        {
            // The Alive guard keeps the explosion sound and giblets from repeating when Update
            // calls Die again while Health stays below 1.
            if (Alive)
            {
                Alive = false;
                Game1.playSoundCue("bombExplode");
                for (int i = 0; i < 7; i++)
                {
                    // Seven giblets, each with its own index from 128 to 134, thrown outward and
                    // upward at random.
                    Game1.Particles.Add(new Giblet(Position, new Vector3(Game1.RandomFloat(-800, 800, 100), Game1.RandomFloat(500, 900, 100), Game1.RandomFloat(-800, 800, 100)), 128 + i, true, true, 1));
                }
            }
        }
    }
}
