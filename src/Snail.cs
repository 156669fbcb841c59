/*
 * A snail that idles and wanders around StartPosition. When its countdown has run out and the
 * player is within 200, it hides in its shell, fires three slime bubbles in a fan, then comes back
 * out. The animation field picks the phase, and Frame, Timer and SecondTimer are reused
 * differently in each phase. The velocity field ramps the walk speed and rotation holds the
 * heading or aim. Weapon hits are ignored while Frame is 4 or higher, and Die only clears Alive
 * and adds a smoke puff.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class Snail : Enemy
    {
        enum Animations { Idle, Walk, Hide, Unhide }
        Animations animation;
        /// <summary>
        /// This is a scalar walk speed. It restarts at 0 each walk and rises 0.05 per update while
        /// below 1.
        /// </summary>
        float velocity;
        float rotation;

        public Snail(Vector3 position)
        {
            Name = "Snail";
            Position = position;
            StartPosition = position;
            Size = new Vector3(14, 14, 6);
            Health = 5;
            DamageOffset = 24;
            GrappleOutcome = 0;
            // At spawn it faces toward the player's side.
            if (Game1.player.Position.X < Position.X) Se = SpriteEffects.FlipHorizontally;
            if (Game1.USE_TAOS) TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"];
            else Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + Name);
        }

        public override void WeaponCollision(Vector3 otherPosition, int damage, float force)
        {
            // Frames 4 and 5 are the retracted shell reached in Hide, so weapon hits during them
            // do nothing.
            if (Frame < 4) base.WeaponCollision(otherPosition, damage, force);
        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
            if (animation == Animations.Hide)
            {
                // Frames 2 to 5 step every tick above 80 ms. SecondTimer is cleared at each step
                // so the firing count starts from zero.
                if (Frame < 5)
                {
                    Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (Timer > 80)
                    {
                        Timer = 0;
                        Frame++;
                        SecondTimer = 0;
                    }
                }
                else
                {
                    Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (Timer > 500)
                    {
                        // Resetting to 200 instead of 0 makes later ticks fire about every 300 ms
                        // instead of every 500 ms.
                        Timer = 200;
                        SecondTimer++;
                        // The aim is taken once, at the first tick, so all three bubbles fan
                        // around the same heading.
                        if (SecondTimer == 1) rotation = GetRotationToPlayer();
                        if (SecondTimer < 4)
                        {
                            Game1.playSoundCue("blank150");
                            bounce(5f, 0.12f, 1);
                            if (Se == SpriteEffects.FlipHorizontally)
                            {
                                SlimeBubble s = new SlimeBubble(Position + new Vector3(-24, 0, 0));
                                // When flipped, ticks 1 to 3 give angles rotation+0.5, rotation
                                // and rotation-0.5, and the unflipped case runs the other way.
                                // Each bubble spawns 24 units to the facing side and moves at
                                // speed 2.
                                Vector2 v = AngleToVector(rotation + .5f - .5f * (SecondTimer - 1)) * 2;
                                s.Velocity = new Vector3(v.X, 0, v.Y);
                                s.SaveToMap = false;
                                Game1.CurrentLevel.LevelObjects.Add(s);
                            }
                            else
                            {
                                SlimeBubble s = new SlimeBubble(Position + new Vector3(24, 0, 0));
                                Vector2 v = AngleToVector(rotation - .5f + .5f * (SecondTimer - 1)) * 2;
                                s.Velocity = new Vector3(v.X, 0, v.Y);
                                s.SaveToMap = false;
                                Game1.CurrentLevel.LevelObjects.Add(s);
                            }
                        }
                        // Ticks 4 and 5 fire nothing and act as a pause. At the sixth tick it
                        // starts unhiding, stepping Frame back down every 80 ms until it reaches
                        // 1.
                        if (SecondTimer > 5)
                        {
                            animation = Animations.Unhide;
                            Timer = 0;
                        }
                    }
                }
            }
            else if (animation == Animations.Unhide)
            {
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Timer > 80)
                {
                    Timer = 0;
                    Frame--;
                    if (Frame == 1)
                    {
                        animation = Animations.Idle;
                        SecondTimer = 0;
                    }
                }
            }
            else if (animation == Animations.Idle)
            {
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Timer > 500)
                {
                    Timer = 0;
                    Frame++;
                    Frame = 0;
                    SecondTimer++;
                    // After three ticks of about 500 ms it starts walking. If it is farther than
                    // AttackRadius.X from StartPosition, the random heading is replaced by one
                    // pointing home.
                    if (SecondTimer > 2)
                    {
                        animation = Animations.Walk;
                        velocity = 0;
                        rotation = Game1.RandomFloat(-314, 314, 100);
                        if (Vector2.Distance(new Vector2((int)Position.X, (int)Position.Z), new Vector2(StartPosition.X, StartPosition.Z)) > AttackRadius.X)
                        {
                            rotation = VectorToAngle(new Vector2(StartPosition.X - Position.X, StartPosition.Z - Position.Z));
                        }
                    }
                }
            }
            else if (animation == Animations.Walk)
            {
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Timer > 250)
                {
                    Timer = 0;
                    Frame++;
                    if (Frame > 1)
                    {
                        Frame = 0;
                        SecondTimer++;
                        // Frames 0 and 1 wrap about every 500 ms, so nine wraps make a walk of
                        // about 4.5 s.
                        if (SecondTimer > 8)
                        {
                            animation = Animations.Idle;
                            SecondTimer = 0;
                        }
                    }
                }
                if (velocity < 1) velocity += .05f;
                Vector2 v = AngleToVector(rotation) * velocity;
                // Velocity is rebuilt every update from rotation and the ramping speed.
                Velocity = new Vector3(v.X, 0, v.Y);
            }

            // The countdown runs only outside the shell phases and is held at 2000 during them, so
            // after unhiding the snail waits about 2 s before it can hide again.
            if (animation != Animations.Hide && animation != Animations.Unhide)
            {
                if (AttackTimer < 0)
                {
                    if (GetDistanceToPlayer() < 200)
                    {
                        animation = Animations.Hide;
                        Frame = 2;
                        Timer = 0;
                        SecondTimer = 0;
                    }
                }
                else AttackTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
            }
            else AttackTimer = 2000;

            VelocityToZero(.05f);
            PositionPlusVelocities(.4f);
            if (Velocity.X < 0) Se = SpriteEffects.FlipHorizontally;
            else if (Velocity.X > 0) Se = SpriteEffects.None;
            BaseUpdate(gameTime.ElapsedGameTime.Milliseconds, 600);
            // Any DamageHeight after BaseUpdate clears SecondTimer, which restarts the tick count
            // of the current phase, including the bubble sequence.
            if (DamageHeight > 0) SecondTimer = 0;
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The frames are 28 by 24 pixels with their origin at (14, 16).
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + Frame * 28, TextureOffset.Y + DamageHeight, 28, 24), Color.White, 0, new Vector2(14, 16), Scale, Se, Position.Z + Zdepth);
        }

        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            // The depth comes from the camera's top edge plus the mouse Y. The first frame is
            // drawn at the given position.
            float Z = (int)Game1.Camera.Center.Y - Game1.CameraHeight / 2 + Input.MousePosition.Y;
            if (Input.IsKeyDown(Keys.LeftControl) || Input.IsKeyDown(Keys.RightControl)) Z = Z / 64 * 64;
            spriteBatch.Draw(Sprite, new Vector2((int)position.X, (int)position.Y), new Rectangle(TextureOffset.X, TextureOffset.Y, 28, 24), Color.White, 0, new Vector2(14, 16), Scale, SpriteEffects.None, Z);
        }

        public override void Die()
        {
            Alive = false;
            Game1.Particles.Add(new SmokePuff(Position, 4, 4, true));
        }
    }
}
