/*
 * Drives a fire projectile that flies across the ground plane, spawns fire and dust particles
 * every update, and keeps a short history of its recent positions for a trailing afterimage.
 * Update moves it along X then Z, snapping it against solid tiles through CollisionX and
 * CollisionZ, then tests enemies through EnemyCollision and tests level objects only while it is
 * still alive. A wall hit sets Stopped, and the next Update turns that into Die, which spawns a
 * burst of fire particles. Draw and Draw_Lights read the history that Update writes last, so ghost
 * sprites appear only after enough updates have run.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class B_Fireball : Projectile
    {
        /// <summary>
        /// Countdown that suppresses wall collision: wall checks run only while it is below zero,
        /// and Update lowers it to a floor of -1. Left at the default of 0, the first Update skips
        /// collision and sets it to -1; a value of N skips N + 1 updates.
        /// </summary>
        public int ignoreCollision;
        /// <summary>
        /// Recent positions, newest first, capped at ten entries.
        /// </summary>
        List<Vector3> oldPositions = new List<Vector3>();

        /// <summary>
        /// Sets a 4 by 4 size and an attack power of 2, then plays the launch cue and places a
        /// light orb and a yellow particle burst 16 units above the spawn point.
        /// </summary>
        public B_Fireball(Vector3 position, Vector3 velocity)
        {
            Size = new Point(4, 4);
            Position = position;
            Velocity = velocity;
            AttackPower = 2;
            OnFire = true;
            Game1.playSoundCue("blank134");
            Game1.makeLightOrb(Position, 10, 0.3f, 0f, 4f);
            Game1.makeParticleExplosion_Circle(Position + new Vector3(0, 16, 0), Color.Yellow, 8, 5, 0.1f);

            // Pulses the scale toward 5 and back every 0.1 seconds of scaled time, repeating
            // indefinitely.
            tweener.Tween(this, new { scale = 5f }, 0.1f).Repeat().Reflect();
        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
            
            // Three particles are added every update, moving or not: two fire particles scattered
            // about 16 units around it and one tinted dust particle.
            Game1.Particles.Add(new P_Fire(Position + new Vector3((float)Game1.RandomNumber.Next(-16, 16), 0f, (float)Game1.RandomNumber.Next(16, 16)), new Vector3(Game1.RandomFloat(-100, 100, 100f), Game1.RandomFloat(10, 200, 100f), Game1.RandomFloat(-100, 100, 100f)), 0));
            Game1.Particles.Add(new P_Fire(Position + new Vector3((float)Game1.RandomNumber.Next(-16, 16), 0f, (float)Game1.RandomNumber.Next(-16, 16)), new Vector3(Game1.RandomFloat(-100, 100, 100f), Game1.RandomFloat(10, 200, 100f), Game1.RandomFloat(-100, 100, 100f)), 0));
            Game1.Particles.Add(new P_Dust(Position + new Vector3((float)Game1.RandomNumber.Next(-16, 16), 0f, (float)Game1.RandomNumber.Next(-16, 16)), new Vector3(Game1.RandomFloat(-100, 100, 100f), Game1.RandomFloat(10, 200, 100f), Game1.RandomFloat(-100, 100, 100f)), new Vector3(1f, 0f, 1f), new Color(255, 200, 100), 1, 0));
            // A Stopped flag set during an earlier update, for example by CollisionX or
            // CollisionZ, becomes death here on the following update rather than at the moment of
            // impact.
            if (Stopped)
            {
                Die();
            }
            else
            {
                // Animation clock in scaled milliseconds; once it passes 80 the frame toggles
                // between 0 and 1.
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Timer > 80f)
                {
                    Frame++;
                    Timer = 0f;
                    if (Frame > 1)
                    {
                        Frame = 0;
                    }
                }

                // Streak
                Game1.Particles.Add(new P_Dust(Position + new Vector3(0, -4, 0), new Vector3(0, 0, 0), new Vector3(1, 0, 1), Color.White, 1, 0));
                // X and Z move separately, each followed by its own collision pass, so a wall hit
                // is resolved on the axis that caused it; if the X move stops the fireball, the Z
                // move is skipped for this update.
                Position.X += Velocity.X * Game1.TimeDelta;
                if (ignoreCollision < 0)
                {
                    CollisionX();
                }
                if (!Stopped)
                {
                    Position.Z += Velocity.Z * Game1.TimeDelta;
                    if (ignoreCollision < 0)
                    {
                        CollisionZ();
                    }
                }
                if (ignoreCollision > -1)
                {
                    ignoreCollision--;
                }
                // One rectangle from the moved position serves both the enemy and level-object
                // tests.
                Rectangle rectangle = GetRectangle();
                EnemyCollision(rectangle);
                if (Alive)
                {
                    LevelObjectCollision(rectangle);
                }
            }
            // History is recorded after movement, including on the update that stops it, and
            // trimmed so index 9 holds the position from nine updates earlier.
            oldPositions.Insert(0, Position);
            if (oldPositions.Count > 10)
                oldPositions.RemoveAt(10);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Screen position is X across and Z minus height Y down, centred on a 48-pixel cell by
            // origin 24, with depth taken from Z.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(496, 544, 48, 48), Color.White * Alpha, Rotation, new Vector2(24), Scale, Se, Position.Z + 1);

            // Afterimages use history entries 4 and 7 and successive cells to the right in the
            // tileset, so they appear only once five and eight positions exist.
            if (oldPositions.Count > 4)
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)oldPositions[4].X, (int)oldPositions[4].Z - (int)oldPositions[4].Y), new Rectangle(544, 544, 48, 48), Color.White * Alpha, Rotation, new Vector2(24), Scale, Se, oldPositions[4].Z + 1);

            if (oldPositions.Count > 7)
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)oldPositions[7].X, (int)oldPositions[7].Z - (int)oldPositions[7].Y), new Rectangle(592, 544, 48, 48), Color.White * Alpha, Rotation, new Vector2(24), Scale, Se, oldPositions[6].Z + 1);
        }

        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
            // Glows use the tileset row above the main sprites, a fixed 0.3 alpha and the scale
            // enlarged by 2; some are placed at the ground position (X, Z) with height ignored.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(496, 496, 48, 48), Color.White * 0.3f, Rotation, new Vector2(24), Scale + 2, Se, Position.Z + 1);
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(496, 496, 48, 48), Color.White * 0.3f, Rotation, new Vector2(24), Scale + 2, Se, Position.Z + 1);
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(496, 496, 48, 48), Color.White * 0.3f, Rotation, new Vector2(24), Scale + 2, Se, Position.Z + 1);

            // Trail glows follow the same history indexes and count checks as Draw, once at the
            // raised position and once at ground level.
            if (oldPositions.Count > 4)
            {
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)oldPositions[4].X, (int)oldPositions[4].Z - (int)oldPositions[4].Y), new Rectangle(544, 496, 48, 48), Color.White * 0.3f, Rotation, new Vector2(24), Scale + 2, Se, Position.Z + 1);
            }
            if (oldPositions.Count > 7)
            {
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)oldPositions[7].X, (int)oldPositions[7].Z - (int)oldPositions[7].Y), new Rectangle(592, 496, 48, 48), Color.White * 0.3f, Rotation, new Vector2(24), Scale + 2, Se, Position.Z + 1);
            }

            if (oldPositions.Count > 4)
            {
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)oldPositions[4].X, (int)oldPositions[4].Z), new Rectangle(544, 496, 48, 48), Color.White * 0.3f, Rotation, new Vector2(24), Scale + 2, Se, oldPositions[3].Z + 1);
            }
            if (oldPositions.Count > 7)
            {
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)oldPositions[7].X, (int)oldPositions[7].Z), new Rectangle(592, 496, 48, 48), Color.White * 0.3f, Rotation, new Vector2(24), Scale + 2, Se, oldPositions[6].Z + 1);
            }
        }

        /// <summary>
        /// The light orb sits 32 units further along Z; 30 fire particles are scattered within
        /// about 20 units on X and Z and 4 on Y.
        /// </summary>
        public override void Die()
        {
            Alive = false;
            Game1.makeLightOrb(Position - new Vector3(0f, 0f, -32f), 15, 0.2f, 0f, 4f);
            Game1.playSoundCue("blank156", Position);
            for (int i = 0; i < 30; i++)
            {
                Game1.Particles.Add(new P_Fire(Position + new Vector3((float)Game1.RandomNumber.Next(-20, 20), (float)Game1.RandomNumber.Next(-4, 4), (float)Game1.RandomNumber.Next(-20, 20)), GetRandomVelocity(1, 4, 0, 1), -1));
            }
        }

        /// <summary>
        /// Every enemy that CanAttack is tested; the loop does not break on a hit, so more than one
        /// enemy can be struck in the same update.
        /// </summary>
        public override void EnemyCollision(Rectangle trect)
        {
            for (int i = 0; i < Game1.CurrentLevel.Enemies.Count; i++)
            {
                if (Game1.CurrentLevel.Enemies[i].CanAttack())
                {
                    // Hit box comes from the enemy's size: 4 times Size.X wide centred on X,
                    // spanning from 6 times Size.Z before Z to 2 times Size.Z after. For Size.X 8
                    // and Size.Z 4 this gives X-16 to X+16 and Z-24 to Z+8.
                    Rectangle enemyRect = new Rectangle((int)Game1.CurrentLevel.Enemies[i].Position.X - (int)Game1.CurrentLevel.Enemies[i].Size.X * 2, (int)Game1.CurrentLevel.Enemies[i].Position.Z - (int)Game1.CurrentLevel.Enemies[i].Size.Z * 6, (int)Game1.CurrentLevel.Enemies[i].Size.X * 4, (int)Game1.CurrentLevel.Enemies[i].Size.Z * 8);
                    if (enemyRect.Intersects(trect))
                    {
                        Game1.player.SwordSwipeNumber++;
                        if (Game1.CurrentLevel.Enemies[i].DamageTimer == 400)
                        {
                            Game1.CurrentLevel.Enemies[i].DamageTimer = 399;                            
                        }
                        // Damage source is one velocity step behind the fireball, with attack
                        // power 2 and strength 8.
                        Game1.CurrentLevel.Enemies[i].DamageMe(Position - Velocity, AttackPower, 8f);
                        // When DamageTimer is positive after DamageMe, the fireball is moved onto
                        // the enemy and stopped instead of dying at once.
                        if (Game1.CurrentLevel.Enemies[i].DamageTimer > 0)
                        {
                            // Against enemies shorter than 16 in Y, a shot moving toward positive
                            // Z is pushed 32 further, and one moving along X is kept no more than
                            // 20 units before the enemy's Z.
                            if (Game1.CurrentLevel.Enemies[i].Size.Y < 16f)
                            {
                                if (Velocity.Z > 0f)
                                {
                                    Position.Z += 32f;
                                }
                                else if (Velocity.X != 0f && Position.Z < Game1.CurrentLevel.Enemies[i].Position.Z - 20f)
                                {
                                    Position.Z = Game1.CurrentLevel.Enemies[i].Position.Z - 20f;
                                }
                            }
                            // Against enemies taller than 28, the fireball rises 26 to 39 units
                            // when moving only along Z, otherwise 4 to 7.
                            if (Game1.CurrentLevel.Enemies[i].Size.Y > 28f)
                            {
                                if (Velocity.X == 0f)
                                {
                                    Position.Y += (float)Game1.RandomNumber.Next(26, 40);
                                }
                                else
                                {
                                    Position.Y += (float)Game1.RandomNumber.Next(4, 8);
                                }
                            }
                            // Shots with X speed move a further quarter step into the enemy before
                            // stopping on frame 17.
                            if (Velocity.X != 0f)
                            {
                                Position.X += Velocity.X / 4f;
                            }
                            Stop();
                            Frame = 17;
                        }
                        else
                        {
                            Die();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Scans a 3 by 3 block of 64-unit tiles around the fireball, clamped to the grid, treating
        /// value 1 as solid; overlap uses an 8 by 8 box centred on the position.
        /// </summary>
        public override void CollisionX()
        {
            int rows = Game1.CurrentLevel.Grid_Collision.GetLength(0);
            int columns = Game1.CurrentLevel.Grid_Collision.GetLength(1);
            // For X 150 the column is 2, so left is 1 and the exclusive right is 4, covering
            // columns 1 to 3; at X 10 left would be -1 and is clamped to 0.
            int left = (int)(Position.X / 64f) - 1;
            int right = (int)(Position.X / 64f) + 2;
            int top = (int)(Position.Z / 64f) - 1;
            int bottom = (int)(Position.Z / 64f) + 2;
            if (left < 0)
            {
                left = 0;
            }
            if (right > columns)
            {
                right = columns;
            }
            if (top < 0)
            {
                top = 0;
            }
            if (bottom > rows)
            {
                bottom = rows;
            }
            Rectangle assetRect = new Rectangle((int)Position.X - 4, (int)Position.Z - 4, 8, 8);
            for (int i = top; i < bottom; i++)
            {
                for (int j = left; j < right; j++)
                {
                    if (Game1.CurrentLevel.Grid_Collision[i, j] > 0 && Game1.CurrentLevel.Grid_Collision[i, j] == 1)
                    {
                        Rectangle tileRect = new Rectangle(j * 64, i * 64, 64, 64);
                        if (assetRect.Intersects(tileRect))
                        {
                            // Snaps to the tile edge on the fireball's side of the tile's
                            // midpoint: for column 2 (128 to 192), X 190 is past 160 and becomes
                            // 192, while X 130 becomes 128.
                            if (Position.X > (float)(j * 64 + 32))
                            {
                                Position.X = (float)(j * 64 + 64);
                                Stopped = true;
                            }
                            else
                            {
                                Position.X = (float)(j * 64);
                                Stopped = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same scan as CollisionX, but resolves along Z and places the fireball 32 units past the
        /// chosen tile edge.
        /// </summary>
        public override void CollisionZ()
        {
            int rows = Game1.CurrentLevel.Grid_Collision.GetLength(0);
            int columns = Game1.CurrentLevel.Grid_Collision.GetLength(1);
            int left = (int)(Position.X / 64f) - 1;
            int right = (int)(Position.X / 64f) + 2;
            int top = (int)(Position.Z / 64f) - 1;
            int bottom = (int)(Position.Z / 64f) + 2;
            if (left < 0)
            {
                left = 0;
            }
            if (right > columns)
            {
                right = columns;
            }
            if (top < 0)
            {
                top = 0;
            }
            if (bottom > rows)
            {
                bottom = rows;
            }
            Rectangle assetRect = new Rectangle((int)Position.X - 4, (int)Position.Z - 4, 8, 8);
            for (int i = top; i < bottom; i++)
            {
                for (int j = left; j < right; j++)
                {
                    if (Game1.CurrentLevel.Grid_Collision[i, j] > 0 && Game1.CurrentLevel.Grid_Collision[i, j] == 1)
                    {
                        Rectangle tileRect = new Rectangle(j * 64, i * 64, 64, 64);
                        if (assetRect.Intersects(tileRect))
                        {
                            // For row 3 (192 to 256), Z 250 is past the midpoint 224 and becomes
                            // 288, while Z 195 becomes 192 and then 224.
                            if (Position.Z > (float)(i * 64 + 32))
                            {
                                Position.Z = (float)(i * 64 + 64 + 32);
                                Stopped = true;
                            }
                            else
                            {
                                Position.Z = (float)(i * 64);
                                Stopped = true;
                                Position.Z += 32f;
                            }
                        }
                    }
                }
            }
        }
    }
}
