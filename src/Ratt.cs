/*
 * A hopping enemy whose Update runs a ground state machine keyed on Frame and AttackTimer, and
 * otherwise only lets it fall. While AttackTimer is below 1000 the ratt stands still. At 1000 it
 * lunges at the player, hops inside the box around StartPosition, or heads back home. Frames 2 to
 * 10 are the lunge, and AttackTimer values from 1000 to 2000 mark the moving phase. Draw reads the
 * Frame, DamageHeight and Se values that Update leaves behind.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class Ratt : Enemy
    {
        bool justrolled;

        /// <summary>
        /// AttackTimer starts at a random value below 800, so ratts placed separately reach their
        /// first choice at 1000 at different times.
        /// </summary>
        public Ratt(Vector3 position)
        {
            Name = "Ratt";
            Position = position;
            StartPosition = position;
            Size = new Vector3(14, 15, 8);
            Health = 4;
            DamageOffset = 32;
            puffOffset = -16;
            FrameSize = new Point(32, 32);
            Center = new Vector2(16, 18);
            AttackTimer = Game1.RandomNumber.Next(800);
            if (Game1.USE_TAOS) TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"];
            else Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + Name);
        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
            if (Position.Y <= 0)
            {
                // While dazed it is held still with AttackTimer at 500, so after the daze ends it
                // still idles about 500 ms (scaled by TimeDelta) before choosing.
                if (DazedTimer > 0)
                {
                    Velocity = Vector3.Zero;
                    AttackTimer = 500;
                    Frame = 0;
                    Timer = 0;
                }
                else if (Frame > 1)
                {
                    // The lunge advances one frame per tick above 80 ms, so frames 2 to 10 take
                    // about 9 × 80 ms. After that it stops and AttackTimer is re-rolled below 800.
                    Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (Timer > 80)
                    {
                        Timer = 0;
                        Frame++;
                        if (Frame > 10)
                        {
                            Frame = 0;
                            Velocity = Vector3.Zero;
                            AttackTimer = Game1.RandomNumber.Next(800);
                        }
                    }
                }
                else if (AttackTimer < 1000)
                {
                    AttackTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (AttackTimer >= 1000)
                    {
                        // The test box spans AttackRadius.X on each side in X and AttackRadius.Y
                        // on each side in Z. It is centered on the ratt for the player check and
                        // on StartPosition for the home check.
                        if (new Rectangle((int)Position.X - AttackRadius.X, (int)Position.Z - AttackRadius.Y, AttackRadius.X * 2, AttackRadius.Y * 2).Contains((int)Game1.player.Position.X, (int)Game1.player.Position.Z))
                        {
                            AttackTimer = Game1.RandomNumber.Next(1000, 1500);
                            float angle = GetRotationToPlayer();
                            Vector2 v = AngleToVector(angle) * 5;
                            Velocity = new Vector3(v.X, 0, v.Y);
                            // Frame 2 sends the next updates into the lunge branch, and when the
                            // lunge ends it replaces the 1000–1499 AttackTimer set above with a
                            // value below 800.
                            Frame = 2;
                            Timer = 0;
                        }
                        else if (new Rectangle((int)StartPosition.X - AttackRadius.X, (int)StartPosition.Z - AttackRadius.Y, AttackRadius.X * 2, AttackRadius.Y * 2).Contains(new Point((int)Position.X, (int)Position.Z)))
                        {
                            // Starting at 1000 or more keeps the ratt in the moving branch until
                            // the counter passes 2000.
                            AttackTimer = Game1.RandomNumber.Next(1000, 1800);
                            Vector2 v = AngleToVector(Game1.RandomNumber.Next(360)) * (Game1.RandomFloat(300, 400, 100));
                            Velocity = new Vector3(v.X, 0, v.Y);
                            bounce(4.4f, 0.1f, 1);
                        }
                        else
                        {
                            AttackTimer = Game1.RandomNumber.Next(1000, 1800);
                            float angle = VectorToAngle(new Vector2(StartPosition.X - Position.X, StartPosition.Z - Position.Z));
                            Vector2 v = AngleToVector(angle + Game1.RandomFloat(-50, 50, 500)) * (Game1.RandomFloat(300, 400, 100));
                            Velocity = new Vector3(v.X, 0, v.Y);
                        }
                    }
                    else
                    {
                        Velocity = Vector3.Zero;
                        Frame = 0;
                    }
                }
                else
                {
                    AttackTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    // This reset sets the length of the next idle: from -250 it needs 1250 ms to
                    // reach 1000 again, and from 499 about 500 ms.
                    if (AttackTimer > 2000) AttackTimer = Game1.RandomNumber.Next(-250, 500);
                    if (Velocity == Vector3.Zero) Frame = 0;
                    else
                    {
                        // While moving it alternates frames 0 and 1 and plays the cue each time it
                        // wraps back to 0. A zero X velocity keeps the previous facing.
                        Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                        if (Timer > 80)
                        {
                            Timer = 0;
                            Frame++;
                            if (Frame > 1)
                            {
                                Game1.playSoundCue("blank051", Position);
                                Frame = 0;
                            }
                        }
                    }
                }

                PositionPlusVelocities(.4f);
                if (Velocity.X < 0) Se = SpriteEffects.FlipHorizontally;
                else if (Velocity.X > 0) Se = SpriteEffects.None;
                BaseUpdate(gameTime.ElapsedGameTime.Milliseconds);
            }
            else
            {
                // In the air, fall speed grows by 0.5 per update up to 12. On landing, Y and both
                // vertical velocities are zeroed so the ground branch runs next, followed by a
                // bounce and a shockwave.
                if (Velocity.Y > -12) Velocity.Y -= .5f * Game1.TimeDelta;
                Position.Y += Velocity.Y * Game1.TimeDelta;

                if (Position.Y <= 0)
                {
                    Position.Y = 0;
                    Velocity.Y = 0;
                    DamageVelocity.Y = 0;
                    bounce(4.2f, 0.2f, 1);
                    Game1.Particles.Add(new Shockwave(Position, 0, 6, 0));
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Frame picks the column and DamageHeight shifts the row. Subtracting Y lifts the
            // sprite up the screen while depth still follows Z.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y + DamageHeight, FrameSize.X, FrameSize.Y), Color.White, 0, Center, Scale, Se, Position.Z + Zdepth);
        }
    }
}
