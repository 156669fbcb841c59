/*
 * Controls a zombie that either drops from above or rises from the ground, then walks toward a
 * position given at construction. Row selects both sprite row and behaviour: row 0 is the
 * rise-and-spew sequence, row 1 walking, and row 2 the falling loop while airborne or a spew loop
 * on the ground. Frame -1 means it has not surfaced yet and is not drawn, and CanAttack blocks
 * damage and player contact while it surfaces or is airborne. Update runs the state, moves it
 * through the base class and sizes the ground shadow from its height for Draw. Its animation
 * timers use raw milliseconds, not scaled by Game1.TimeDelta.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class Zombie_Bard : Enemy
    {
        int pukeCount;

        //shadow stuff (which is extremely low quality)
        float shadowScale;
        /// <summary>
        /// Both shadow values are rewritten at the end of every Update.
        /// </summary>
        float shadowAlpha;

        /// <summary>
        /// Target of the walk in row 1; set only by the constructor.
        /// </summary>
        Vector3 bardPosition;

        public Zombie_Bard(Vector3 position, Vector3 bardpos)
        {
            // The texture and its offset are looked up under this name.
            Name = "DarkZombie";

            Position = position;
            StartPosition = position;
            Size = new Vector3(14, 0, 6);
            Health = 4;

            // -1 marks an unsurfaced zombie: Draw skips it and the row 0 branch turns it into the
            // start of the rise.
            Frame = -1;

            // Collision with other enemies stays off until it surfaces.
            CollWithEnemies = false;
            FrameSize = new Point(32, 32);
            Center = new Vector2(16, 23);
            DamageOffset = 3 * FrameSize.Y;
            puffOffset = 24;

            bardPosition = bardpos;

            AttackTimer = Game1.RandomNumber.Next(300, 700);

            //Start falling?
            if (Position.Y > 1)
            {
                Row = 2;
                // Frames 6 and 7 of row 2 form the falling loop.
                Frame = 6;
            }

            if (Game1.USE_TAOS) TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"];
            else Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + Name);
        }

        //Can't be hurt / attack when in spew mode, or when falling
        public override bool CanAttack()
        {
            // Row 0 frames below 4 cover the hidden -1 and the first spew frames; above Y 4 it is
            // still falling. Example: row 0 frame 5 on the ground returns true.
            if ((Row == 0 && Frame < 4) || Position.Y > 4) return false;
            return true;
        }

        public override void DamageMe(Vector3 otherPosition, int damage, float force)
        {
            if (CanAttack()) base.DamageMe(otherPosition, damage, force);
        }

        public override void UnavoidableDamage(Vector3 otherPosition, int damage, float force)
        {
            if (CanAttack()) base.UnavoidableDamage(otherPosition, damage, force);
        }

        public override void PlayerCollision(string xz, int damage = 1)
        {
            if (CanAttack()) base.PlayerCollision(xz, damage);
        }


        public override void Update(GameTime gameTime)
        {
            //falling
            if (Position.Y > 1)
            {
                Timer += gameTime.ElapsedGameTime.Milliseconds;
                if (Timer > 80)
                {
                    Timer = 0;
                    Frame++;
                    if (Frame > 7) Frame = 6;
                }
                // Drops 13 units per update regardless of elapsed time.
                Position.Y -= 13;
                // Landing snaps to the ground, sends a shockwave and goes straight to walking;
                // Frame 7 wraps to 0 on the next walk step.
                if (Position.Y <= 1)
                {
                    Position.Y = 0;
                    Game1.Particles.Add(new T_Shockwave(Position, 24, 18, 8, 0, 0));

                    Timer = 0;
                    AttackTimer = Game1.RandomNumber.Next(1100, 1600);
                    Frame = 7;
                    Row = 1;
                    Game1.playSoundCue("blank086", Position);
                }
            }
            else
            {
                //Can only move/attack when not dying
                if (DamageTimer < 1)
                {
                    // While DamageTimer runs no state advances, but movement and the base update
                    // below still run.
                    if (Row == 0)
                    {
                        //Start spew
                        if (Frame == -1)
                        {
                            Frame = 0;
                            // A negative start delays the first frame by up to 750 ms beyond the
                            // usual 80, so zombies placed together surface out of step.
                            Timer = Game1.RandomNumber.Next(-750, 0);
                            Game1.Particles.Add(new ZombiePit(Position + new Vector3(0, 0, 0), 0));
                            CollWithEnemies = true;
                            Se = SpriteEffects.None;
                            if (Position.X > Game1.player.Position.X) Se = SpriteEffects.FlipHorizontally;
                        }
                        else
                        {
                            //Puke particles
                            if (Frame == 0 || Frame == 3) Game1.playSoundCue("blank106", Position);

                            // Frames 0 to 3 throw a giblet every update, placed within 24 units in
                            // x and 12 in z.
                            if (Frame < 4)
                            {
                                int xOff = Game1.RandomNumber.Next((int)Position.X - 24, (int)Position.X + 24);
                                int zOff = Game1.RandomNumber.Next((int)Position.Z - 12, (int)Position.Z + 12);

                                Game1.Particles.Add(new Giblet(new Vector3(xOff, 0, zOff), GetRandomVelocity(1, 4, 1, 4), 56 + Game1.RandomNumber.Next(4), true, true));
                            }

                            Timer += gameTime.ElapsedGameTime.Milliseconds;
                            if (Timer > 80)
                            {
                                Timer = 0;
                                Frame++;
                                // After frame 7 the rise ends and it starts walking toward
                                // bardPosition.
                                if (Frame > 7)
                                {
                                    AttackTimer = Game1.RandomNumber.Next(1100, 1600);
                                    Frame = 7;
                                    Row = 1;
                                    Game1.playSoundCue("blank086", Position);
                                }
                            }
                        }
                    }
                    else
                        if (Row == 1)
                        {
                            //Move Towards Bard
                            Timer += gameTime.ElapsedGameTime.Milliseconds;
                            if (Timer > 100)
                            {
                                Timer = 0;
                                Frame++;
                                if (Frame > 7) Frame = 0;
                            }

                            // The heading is recomputed every update and scaled by 0.75, so after
                            // being pushed it turns back toward bardPosition.
                            float angle = VectorToAngle(new Vector2(bardPosition.X - Position.X, bardPosition.Z - Position.Z));
                            Vector2 vel = AngleToVector(angle) * 0.75f;
                            Velocity = new Vector3(vel.X, 0, vel.Y);
                        }
                        else
                            if (Row == 2)
                            {
                                // On the ground row 2 is a spew: it slides to a halt and loops
                                // frames 3 and 4.
                                VelocityToZero(0.4f);

                                //Start Spew
                                Timer += gameTime.ElapsedGameTime.Milliseconds;
                                if (Timer > 100)
                                {
                                    Timer = 0;
                                    Frame++;
                                    if (Frame == 3) Game1.playSoundCue("blank086", Position);
                                    if (Frame > 4)
                                    {
                                        // SecondTimer counts passes: each pass past frame 4
                                        // returns to frame 3 until it reaches 4, so from 0 the
                                        // pair plays five times before walking resumes; the first
                                        // pass drops a puddle 48 units to the facing side and 28
                                        // forward in z.
                                        if (SecondTimer < 4)
                                        {
                                            if (SecondTimer == 0)
                                            {
                                                int add = -48;
                                                if (Se == SpriteEffects.None) add *= -1;
                                                Game1.Particles.Add(new TerraOzzPuddle(Position + new Vector3(add, 0, 28), 0, 1));
                                            }
                                            SecondTimer++;
                                            Frame = 3;
                                        }
                                        else
                                        {
                                            AttackTimer = Game1.RandomNumber.Next(1100, 1600);
                                            Frame = 7;
                                            Row = 1;
                                        }
                                    }

                                }

                                //Spawn particle
                                if (Frame > 2)
                                {
                                    // From frame 3 on, each update spits a giblet from 32 units up
                                    // and 8 to the facing side, thrown that way at about 30 to 60.
                                    int add = -8;
                                    float vel = Game1.RandomFloat(-60, -30, 10);
                                    if (Se == SpriteEffects.None)
                                    {
                                        vel = Game1.RandomFloat(30, 60, 10);
                                        add *= -1;
                                    }

                                    Game1.Particles.Add(new Giblet(Position + new Vector3(add, 32, 12), new Vector3(vel, Game1.RandomFloat(20, 35, 10), Game1.RandomFloat(-10, 30, 10)), Game1.RandomNumber.Next(90, 93), false, true));
                                }
                            }
                }
            }

            //Direction
            if (Velocity.X < 0) Se = SpriteEffects.FlipHorizontally;
            else if (Velocity.X > 0) Se = SpriteEffects.None;
            PositionPlusVelocities(0.4f);

            BaseUpdate(gameTime.ElapsedGameTime.Milliseconds, -1);

            //Calculate shadow attributes based on how high up it is
            if (Position.Y > 0)
            {
                // At Y 300 alpha is 0.3 minus 0.12 = 0.18 and scale 4 plus 2 = 6; from Y 750 up
                // the alpha is clamped to 0.
                shadowAlpha = 0.3f - (Position.Y / 2500);
                shadowScale = 4 + (Position.Y / 150);
                // Heights under 2 use the ground values.
                if (Position.Y < 2)
                {
                    shadowScale = 4;
                    shadowAlpha = 0.3f;
                }
                if (shadowAlpha < 0) shadowAlpha = 0;
                if (shadowScale < 1) shadowScale = 1;
            }
            else
            {
                shadowAlpha = 0.3f;
                shadowScale = 4;
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            if (Frame > -1)
            {
                int row = Row;
                // A walking zombie with no velocity shows the row 0 frame 7 pose; this also leaves
                // Frame at 7, so it wraps to 0 on its next walk step.
                if (Row == 1 && Velocity.X == 0 && Velocity.Z == 0) { row = 0; Frame = 7; }

                // Frames are 32 px squares; the shadow after this comes from column 5 of row 2,
                // scaled by shadowScale, and is skipped for row 0.
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + Frame * 32, TextureOffset.Y + DamageHeight + (row * 32), 32, 32), Color.White, 0f, new Vector2(16, 23), Scale, Se, Position.Z + Zdepth);

                //Shadow
                if (row > 0)
                    spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + 5 * 32, TextureOffset.Y + 2 * 32, 32, 32), Color.White * shadowAlpha, 0f, new Vector2(16, 23), shadowScale, Se, 5 + Zdepth);
            }

            // In enemy-editor debugging a half-transparent marker from column 7 of row 0 shows
            // StartPosition.
            if (Game1.enemyEditor.debugging) spriteBatch.Draw(Sprite, new Vector2((int)StartPosition.X, (int)StartPosition.Z), new Rectangle(TextureOffset.X + 7 * 32, TextureOffset.Y, 32, 32), Color.White * 0.5f, 0f, new Vector2(16, 23), Scale, Se, Position.Z);
        }

        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            // Mouse screen Y to world Y; Left Shift snaps to a multiple of 64 and Right Shift
            // snaps and adds 32, so 150 becomes 128 or 160.
            float depth = (int)Game1.Camera.Center.Y - 360 + Input.MousePosition.Y;
            if (Input.IsKeyDown(Keys.LeftShift)) depth = (int)depth / 64 * 64;
            if (Input.IsKeyDown(Keys.RightShift)) depth = (int)depth / 64 * 64 + 32;

            spriteBatch.Draw(Sprite, new Vector2((int)position.X, (int)position.Y), new Rectangle(TextureOffset.X + 7 * FrameSize.X, TextureOffset.Y, FrameSize.X, FrameSize.Y), Color.White, 0f, Center, Scale, Se, depth);
        }

        public override void CollisionPlayer()
        {
            if (CanAttack())
            {
                // Touching the player while attackable puts it back to walking and sets
                // AttackTimer to 500 to 999 ms.
                AttackTimer = Game1.RandomNumber.Next(500, 1000);
                Frame = 7;
                Row = 1;
                Velocity = Vector3.Zero;
                base.CollisionPlayer();
            }
        }

        public override void Die()
        {
            // Alive guards against repeating the sound and smoke puff; the puff is raised by
            // puffOffset, 24 here.
            if (Alive)
            {
                Alive = false;
                Game1.playSoundCue("poof");
                Game1.Particles.Add(new SmokePuff(new Vector3((int)Position.X, (int)Position.Y + puffOffset, (int)Position.Z), puffScale, puffScale));

            }
        }


    }
}
