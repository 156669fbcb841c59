/*
 * Defines a worm enemy that slides diagonally across a 64-unit tile grid, bouncing off solid
 * tiles, and leaves a trail of recorded positions that forms its body. Update moves X then Z, lets
 * CollisionX and CollisionZ set switchx and switchz to reverse velocity, pushes the head into
 * oldPositions every few units travelled, and tests four trail points against the player. A hit
 * through DamageMe stops the worm and sets pauseTimer. After a wait, this plays an attack
 * animation that fires an Orb and then sends the worm off toward the player. Die starts
 * ExplodingTimer, under which Update removes the trail in chunks of 15 before clearing Alive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
    public class LabSandWorm : Enemy
    {
        /// <summary>
        /// Milliseconds before each axis starts moving; once a timer reaches zero, that axis moves
        /// every tick.
        /// </summary>
        public int moveTimerX = 1;
        public int moveTimerZ = 1;
        /// <summary>
        /// Set by CollisionX and CollisionZ during a tick and cleared at its start; they flip the
        /// velocity sign after both axes have moved.
        /// </summary>
        bool switchx;
        bool switchz;
        /// <summary>
        /// Above 1000 it counts down as a wait; at 1000 or below, the attack animation plays until
        /// it ends and clears the timer.
        /// </summary>
        int pauseTimer;
        /// <summary>
        /// Distance travelled since the last trail point; a new point is recorded once it passes 2.
        /// </summary>
        float velocityTotal;
        float rotation;

        /// <summary>
        /// Head history, newest first at index 0, with a rotation kept for each point; body
        /// segments and their hitboxes are read from fixed indices.
        /// </summary>
        List<Point> oldPositions = new List<Point>();
        List<float> oldRotations = new List<float>();

        /// <summary>
        /// Snaps the spawn to the center of its 64-unit tile: x 100 gives 100 / 64 = 1, so 1 * 64 +
        /// 32 = 96. It then fills the trail with 60 copies of that point, so the body segments
        /// start stacked on the head.
        /// </summary>
        public LabSandWorm(Vector3 position)
        {
			Name = "LabSandWorm";
			Position = position;
			StartPosition = position;
			Size = new Vector3(14, 15, 10);
			Health = 10;
			DamageOffset = 32;
			CollWithEnemies = false;
			puffOffset = -24;
			GrappleOutcome = 0;
			// Starts moving diagonally at 3 units per tick on each axis.
			Velocity = new Vector3(3, 0, 3);
            Position.X = (int)position.X / 64 * 64 + 32;
            Position.Z = (int)position.Z / 64 * 64 + 32;

            // Random start from 0 to 799.
            AttackTimer = Game1.RandomNumber.Next(800);

            for (int g = 0; g < 60; g++)
            {
                oldPositions.Add(new Point((int)Position.X, (int)Position.Z));
                oldRotations.Add(0);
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
        /// Zero while alive; Die sets it to 1, and Update then runs the dissolve sequence.
        /// </summary>
        int ExplodingTimer;
        /// <summary>
        /// Runs the death sequence or, while alive, the pause and attack logic, axis movement with
        /// tile bounces, trail recording and segment hit tests, then BaseUpdate.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
            // Counts ticks, not milliseconds: every 13 ticks (15, then back to 2) a puff appears
            // at index 15 and the first 15 points are removed, so the body vanishes from the head
            // backward. A 60-point trail goes 60, 45, 30, 15; at 15 or fewer, the last puff is at
            // index 0 and Alive is cleared. The return skips movement and BaseUpdate.
            if (ExplodingTimer > 0)
            {
                ExplodingTimer++;
                if (ExplodingTimer == 15)
                {
                    ExplodingTimer = 2;
                    if (oldPositions.Count > 15)
                    {
                        Game1.Particles.Add(new SmokePuff(new Vector3(oldPositions[15].X, puffOffset, oldPositions[15].Y), 4, 4, false));
                        for (int i = 0; i < 15; i++)
                        {
                            oldPositions.RemoveAt(0);
                        }
                    }
                    else
                    {
                        Game1.Particles.Add(new SmokePuff(new Vector3(oldPositions[0].X, puffOffset, oldPositions[0].Y), 4, 4, false));
                        Alive = false;
                    }
                }

                return;
            }

            if (this.pauseTimer > 0)
            {
                // DamageMe sets 1400, so about 400 ms of waiting precede the animation.
                if (this.pauseTimer > 1000)
                {
                    this.pauseTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                }
                else
                {
                    rotation = 0;
                    // The attack animation begins at frame 2. Timer here is not scaled by
                    // TimeDelta, and the -500 set by DamageMe delays the first frame step to about
                    // 580 ms.
                    if (Frame < 2)
                    {
                        Frame = 2;
                    }
                    Timer += gameTime.ElapsedGameTime.Milliseconds;
                    if (Timer > 80)
                    {
                        Timer = 0;
                        Frame++;
                        if (Frame == 6)
                        {
                            // Frame 6 fires an Orb toward the player at speed 6.
                            Vector3 V = GetVelocityToPlayer(6f);
                            Game1.Projectiles.Add(new Orb(Position, V, 0, true));
                        }
                        if (Frame > 8)
                        {
                            // Passing frame 8 ends the pause, which is the only exit once
                            // pauseTimer is at 1000 or below.
                            this.pauseTimer = 0;
                            Frame = 0;
                        }
                    }

                    if (pauseTimer <= 0)
                    {
                        // The new velocity is the 3-unit diagonal pointing toward the player's
                        // side on each axis; a player at larger X and smaller Z gives (3, 0, -3).
                        if (Game1.player.Position.X > Position.X)
                        {
                            if (Game1.player.Position.Z > Position.Z)
                            {
                                Velocity = new Vector3(3, 0, 3);
                            }
                            else
                            {
                                Velocity = new Vector3(3, 0, -3);
                            }
                        }
                        else
                        {
                            if (Game1.player.Position.Z > Position.Z)
                            {
                                Velocity = new Vector3(-3, 0, 3);
                            }
                            else
                            {
                                Velocity = new Vector3(-3, 0, -3);
                            }
                        }
                    }
                }
            }

            switchx = false;
            switchz = false;
            if (moveTimerX > 0)
            {
                moveTimerX -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
            }
            else
            {
                // velocityTotal grows by the X distance moved, or by 3 per tick when X velocity is
                // zero. As a result, a stopped worm keeps adding copies of its current point to
                // the trail, and the body gathers at the head.
                moveTimerX = 0;
                Position.X += this.Velocity.X * Game1.TimeDelta;
                if (Velocity.X > 0)
                {
                    velocityTotal += Velocity.X * Game1.TimeDelta;
                }
                else if (Velocity.X < 0)
                {
                    velocityTotal += Velocity.X * (-1) * Game1.TimeDelta;
                }
                else
                {
                    velocityTotal += 3 * Game1.TimeDelta;
                }
                CollisionX();
            }
            if (moveTimerZ > 0)
            {
                moveTimerZ -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
            }
            else
            {
                moveTimerZ = 0;
                Position.Z += this.Velocity.Z * Game1.TimeDelta;

                // Z is only tested when X did not collide this tick, so at most one axis bounces
                // per tick.
                if (!switchx)
                {
                    CollisionZ();
                }
            }
            if (switchx)
            {
                Velocity.X *= -1;
            }
            if (switchz)
            {
                Velocity.Z *= -1;
            }

            // Facing follows X velocity; a zero X velocity keeps the previous facing.
            if (Velocity.X < 0)
            {
                Se = SpriteEffects.None;
            }
            else if (Velocity.X > 0)
            {
                Se = SpriteEffects.FlipHorizontally;
            }

            // A point and its rotation are inserted at the front, and each list is trimmed back to
            // 65 entries.
            if (velocityTotal > 2)
            {
                velocityTotal = 0;
                this.oldPositions.Insert(0, new Point((int)Position.X, (int)Position.Z));
                this.oldRotations.Insert(0, this.rotation);
                if (this.oldPositions.Count > 65)
                {
                    this.oldPositions.RemoveAt(65);
                }
                if (this.oldRotations.Count > 65)
                {
                    this.oldRotations.RemoveAt(65);
                }
            }
            // Trail points 15, 30, 45 and 60 each carry a 48 by 48 box centered on them. The first
            // box touching the player deals contact damage, so there is at most one hit per tick.
            Rectangle player = Game1.player.GetRectangle();
            for (int i = 15; i < 70; i += 15)
            {
                if (this.oldPositions.Count > i)
                {
                    Rectangle seg = new Rectangle(this.oldPositions[i].X - 24, this.oldPositions[i].Y - 24, 48, 48);
                    if (seg.Intersects(player))
                    {
                        this.PlayerCollision("x", 1);
                        break;
                    }
                }
            }
            // Rotation only changes while moving, and is stored with each new trail point.
            if (Velocity != Vector3.Zero)
            {
                this.rotation = this.VectorToAngle(new Vector2(Velocity.X, Velocity.Z));
            }

            BaseUpdate(gameTime.ElapsedGameTime.Milliseconds, 800);
        }

        /// <summary>
        /// The head is hidden once the death sequence passes its first tick, and frames above 1
        /// belong to the attack animation and get 60 more depth. Body segments are drawn from trail
        /// indices 12, 24, 36 and 48 using the cell at column 1, each at its own Z depth and lifted
        /// by the head's height.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            if (ExplodingTimer < 2)
            {
                float depth = Position.Z + Zdepth + 4.1f;
                if (Frame > 1)
                {
                    depth += 60f;
                }
				spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + Frame * 32, TextureOffset.Y + DamageHeight + Row * 32, 32, 32), Color.White, 0f, new Vector2(16, 16), Scale, this.Se, depth);
            }
            for (int i = 12; i < 60; i += 12)
            {
                if (this.oldPositions.Count > i)
                {
                    spriteBatch.Draw(Sprite, new Vector2(this.oldPositions[i].X, this.oldPositions[i].Y - (int)this.Position.Y), new Rectangle(TextureOffset.X + 32, TextureOffset.Y + DamageHeight + Row * 32, 32, 32), Color.White, 0f, new Vector2(16f, 16f), Scale, this.Se, this.oldPositions[i].Y + Zdepth + 3.2f);
                }
            }
        }

        /// <summary>
        /// Draws the first sheet cell at a given screen point, with depth derived from the camera
        /// center, camera height and mouse Y.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            float depth = (int)Game1.Camera.Center.Y - Game1.CameraHeight / 2 + Input.MousePosition.Y / 4;
            if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift)) depth = depth / 16f * 16f;

            spriteBatch.Draw(Sprite, new Vector2((int)position.X, (int)position.Y), new Rectangle(TextureOffset.X, TextureOffset.Y, 32, 32), Color.White, 0f, new Vector2(16f, 16f), Scale, SpriteEffects.None, depth);
        }

        /// <summary>
        /// Instead of being removed at once, the worm starts the dissolve sequence that Update
        /// runs.
        /// </summary>
        public override void Die()
        {
            ExplodingTimer = 1;
            Game1.Particles.Add(new SmokePuff(new Vector3((int)Position.X, (int)Position.Y + puffOffset, (int)Position.Z), 4, 4, false));
        }

        /// <summary>
        /// Accepts a hit only when DamageTimer is below 300, the player's current swing number
        /// differs from the last one recorded, and Frame is 0, so one swing lands once and attack
        /// frames are never hit. Any accepted hit stops the worm and starts a 1400 ms pause unless
        /// one is already running. Only positive damage lowers Health and sets DamageTimer to 400,
        /// or to 399 for exactly 1 damage.
        /// </summary>
        public override void DamageMe(Vector3 otherPosition, int damage, float force)
        {
            if (DamageTimer < 300 && LastHitNumber != Game1.player.SwordSwipeNumber && Frame == 0)
            {
                LastHitNumber = Game1.player.SwordSwipeNumber;
                Velocity = Vector3.Zero;
                if (this.pauseTimer < 1)
                {
                    this.pauseTimer = 1400;
                }
                this.Timer = -500;

                if (damage > 0)
                {
                    DamageTimer = 400;
                    if (damage == 1)
                    {
                        DamageTimer -= 1;
                    }
                    this.Health -= damage;
                    Game1.playSoundCue("blank053");
                }
            }
        }

        /// <summary>
        /// Contact hurts the player by 1 with force 8, whatever damage value is passed.
        /// </summary>
        public override void PlayerCollision(string xz, int damage = 1)
        {
            Game1.player.DamageMe(this.Position, 1, 8f);
        }

        /// <summary>
        /// Tests each tile in the window, where a tile is solid when its value is positive and
        /// listed in CollisionInts. An overlap pushes the worm out on the side its center is on, 2
        /// * Size.X = 28 units past the tile edge. For example, tile column 4 spans 256 to 320, so
        /// a worm at x 300, past the midpoint 288, moves to 348. Each hit sets switchx so Update
        /// reverses X.
        /// </summary>
        public override void CollisionX()
        {
            int maxZ = Game1.CurrentLevel.Grid_Collision.GetLength(0);
            int maxX = Game1.CurrentLevel.Grid_Collision.GetLength(1);

            // Scans a 5x5 tile window around the worm. Grid index is [row by Z, column by X].
            int left = (int)(Position.X / 64) - 2;
            // Right and bottom are exclusive, so the window is the worm's tile plus two tiles on
            // each side, clamped to the grid; x 200 is tile 3 and gives columns 1 to 5.
            int right = (int)(Position.X / 64) + 3;
            int top = (int)(Position.Z / 64) - 2;
            int bottom = (int)(Position.Z / 64) + 3;

            if (left < 0) left = 0;
            if (right > maxX) right = maxX;
            if (top < 0) top = 0;
            if (bottom > maxZ) bottom = maxZ;

            Rectangle rect = this.GetRectangle();
            for (int y = top; y < bottom; y++)
            {
                for (int x = left; x < right; x++)
                {
                    if (Game1.CurrentLevel.Grid_Collision[y, x] > 0)
                    {
                        if (CollisionInts.Contains(Game1.CurrentLevel.Grid_Collision[y, x]))
                        {
                            Rectangle _TileRect = new Rectangle(x * 64, y * 64, 64, 64);
                            if (rect.Intersects(_TileRect))
                            {
                                if (Position.X > x * 64 + 64 / 2)
                                {
                                    Position.X = x * 64 + 64 + (int)Size.X * 2;
                                }
                                else
                                {
                                    Position.X = x * 64 - (int)Size.X * 2;
                                }
                                switchx = true;
                                this.HitSomething();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same window and push-out along Z, with 2 * Size.Z = 20 units, and sets switchz.
        /// </summary>
        public override void CollisionZ()
        {
            int maxZ = Game1.CurrentLevel.Grid_Collision.GetLength(0);
            int maxX = Game1.CurrentLevel.Grid_Collision.GetLength(1);

            int left = (int)(Position.X / 64) - 2;
            int right = (int)(Position.X / 64) + 3;
            int top = (int)(Position.Z / 64) - 2;
            int bottom = (int)(Position.Z / 64) + 3;

            if (left < 0) left = 0;
            if (right > maxX) right = maxX;
            if (top < 0) top = 0;
            if (bottom > maxZ) bottom = maxZ;

            Rectangle rect = this.GetRectangle();
            for (int y = top; y < bottom; y++)
            {
                for (int x = left; x < right; x++)
                {
                    if (Game1.CurrentLevel.Grid_Collision[y, x] > 0)
                    {
                        if (CollisionInts.Contains(Game1.CurrentLevel.Grid_Collision[y, x]))
                        {
                            Rectangle _TileRect = new Rectangle(x * 64, y * 64, 64, 64);
                            if (rect.Intersects(_TileRect))
                            {
                                if (Position.Z > y * 64 + 64 / 2)
                                {
                                    Position.Z = y * 64 + 64 + (int)Size.Z * 2;
                                }
                                else
                                {
                                    Position.Z = y * 64 - (int)Size.Z * 2;
                                }

                                switchz = true;
                                this.HitSomething();
                            }
                        }
                    }
                }
            }
        }
    }
}
