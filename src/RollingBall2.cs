/*
 * Moves a rolling ball hazard in a straight line at a fixed per-update velocity, animating through
 * eight frames, hurting the player on contact and vanishing when it touches solid collision cells.
 * Update pauses entirely while the player is in the GetItem animation or dialogue lines are
 * queued, so the ball freezes during those moments. Each moving update scans the collision cells
 * around the ball, builds the solid part of each cell as a rectangle and removes the ball on any
 * overlap. The size argument picks a small or large variant, and Draw tells them apart by Size.X.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class RollingBall2 : LevelObject
    {
        public RollingBall2(Vector3 position, Vector3 velocity, int size = 0)
        {
            Name = "RollingBall";
            Position = position;
            Velocity = velocity;

            // Size 0 gives a 16-pixel ball and size 1 a 32-pixel ball; any other value leaves Size
            // and Center as the base class left them.
            if (size == 0)
            {
                Size = new Vector3(14f, 16f, 8f);
                // Center becomes the draw origin, placing the sprite relative to Position.
                Center = new Vector2(8f, 12f);
            }
            if (size == 1)
            {
                Size = new Vector3(30f, 32f, 16f);
                Center = new Vector2(16f, 24f);
            }


            Collidable = true;
            if (Game1.USE_TAOS) {
                TextureOffset = Game1.TextureOffsets[Name + ".png"];
            } else {
                Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
            }
        }

        public override void onCollision(string xz, Player entity)
        {
            // Hurts the player for 1 point, passing the ball's X and Z at ground height as the
            // source of the hit.
            entity.DamageMe(new Vector3(Position.X, 0f, Position.Z), 1, 3f, false);
        }
        public override void Update(GameTime gameTime)
        {
            if (Game1.player.CurrentAnimation != Player.Animations.GetItem
                && Game1.Dialoger.DLines.Count < 1) {
                // Velocity is added once per update with no time scaling, so speed is in units per
                // update.
                Position += Velocity;
                Timer += gameTime.ElapsedGameTime.Milliseconds;
                // Advances one animation frame every 70 ms, cycling frames 0 through 7.
                if (Timer > 70)
                {
                    Timer = 0;
                    Frame++;
                    if (Frame > 7)
                        Frame = 0;
                }
                int maxY = Game1.CurrentLevel.Grid_Collision.GetLength(0);
                int maxX = Game1.CurrentLevel.Grid_Collision.GetLength(1);
                // Position is divided by the 64-unit cell size, so this scan window is wider
                // than the ball's own cell; it is clamped to the grid below.
                int x = ((int)Position.X / 64) - 2;
                int maxx = ((int)Position.X / 64) + 3;
                int y = ((int)Position.Z / 64) - 2;
                int maxy = ((int)Position.Z / 64) + 3;
                // Clamping keeps the loops inside the grid, e.g. a ball in column 1 scans columns
                // 0 to 3 instead of -1 to 3.
                if (x < 0)
                    x = 0;
                if (maxx > maxX)
                    maxx = maxX;
                if (y < 0)
                    y = 0;
                if (maxy > maxY)
                    maxy = maxY;

                Rectangle rec;
                Rectangle test = GetRectangle();

                for (int yy = y; yy < maxy; yy++)
                {
                    for (int xx = x; xx < maxx; xx++)
                    {
                        // Codes 1, 22 and 28 are solid across the whole 64x64 cell; codes 2 to 9
                        // are solid in one half or one quarter, and other positive codes do not
                        // stop the ball.
                        if (Game1.CurrentLevel.Grid_Collision[yy, xx] > 0)
                        {
                            if (Game1.CurrentLevel.Grid_Collision[yy, xx] == 1 || Game1.CurrentLevel.Grid_Collision[yy, xx] == 22 
                                || Game1.CurrentLevel.Grid_Collision[yy, xx] == 28) {
                                rec = new Rectangle(xx * 64, yy * 64, 64, 64);
                                if (test.Intersects(rec)) {
                                    Die();
                                }
                            } else if (Game1.CurrentLevel.Grid_Collision[yy, xx] == 2) {
                                // Codes 2, 3, 4 and 5 are the top, right, bottom and left halves
                                // of the cell.
                                rec = new Rectangle(xx * 64, yy * 64, 64, 32);
                                if (test.Intersects(rec)) {
                                    Die();
                                }
                            } else if (Game1.CurrentLevel.Grid_Collision[yy, xx] == 3) {
                                // For cell column 3, row 2 the right-half rectangle is (224, 128,
                                // 32, 64).
                                rec = new Rectangle((xx * 64) + 32, yy * 64, 32, 64);
                                if (test.Intersects(rec)) {
                                    Die();
                                }
                            } else if (Game1.CurrentLevel.Grid_Collision[yy, xx] == 4) {
                                rec = new Rectangle(xx * 64, (yy * 64) + 32, 64, 32);
                                if (test.Intersects(rec)) {
                                    Die();
                                }
                            } else if (Game1.CurrentLevel.Grid_Collision[yy, xx] == 5) {
                                rec = new Rectangle(xx * 64, yy * 64, 32, 64);
                                if (test.Intersects(rec)) {
                                    Die();
                                }
                            } else if (Game1.CurrentLevel.Grid_Collision[yy, xx] == 6) {
                                // Codes 6 to 9 are the quarters in clockwise order, starting at
                                // the top-left.
                                rec = new Rectangle(xx * 64, yy * 64, 32, 32);
                                if (test.Intersects(rec)) {
                                    Die();
                                }
                            } else if (Game1.CurrentLevel.Grid_Collision[yy, xx] == 7) {
                                rec = new Rectangle((xx * 64) + 32, yy * 64, 32, 32);
                                if (test.Intersects(rec)) {
                                    Die();
                                }
                            } else if (Game1.CurrentLevel.Grid_Collision[yy, xx] == 8) {
                                rec = new Rectangle((xx * 64) + 32, (yy * 64) + 32, 32, 32);
                                if (test.Intersects(rec)) {
                                    Die();
                                }
                            } else if (Game1.CurrentLevel.Grid_Collision[yy, xx] == 9) {
                                rec = new Rectangle(xx * 64, (yy * 64) + 32, 32, 32);
                                if (test.Intersects(rec)) {
                                    Die();
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Removal only clears Alive; no particles or sound are produced.
        /// </summary>
        public void Die()
        {
            Alive = false;
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            // Size.X of 14 marks the small ball, which uses 16-pixel frames from the row 32 pixels
            // down in the texture.
            if (Size.X == 14f) {
                spriteBatch.Draw(Sprite, 
                                 new Vector2((int)Position.X, (int)Position.Z), 
                                 new Rectangle(TextureOffset.X + Frame * 16, TextureOffset.Y + 32, 16, 16),
                                 Color.White, 
                                 0f, 
                                 Center, 
                                 1f, 
                                 Se, 
                                 Position.Z + Zdepth);
                // The shadow is the ninth 16-pixel cell (X offset 128, just past the eight roll
                // frames), drawn 3 pixels lower on a fixed layer of 6.676 plus Zdepth instead of
                // the Z-based layer.
                spriteBatch.Draw(Sprite, 
                                 new Vector2((int)Position.X, (int)Position.Z + 3), 
                                 new Rectangle(TextureOffset.X + 128, TextureOffset.Y + 32, 16, 16),
                                 Color.White, 
                                 0f, 
                                 Center, 
                                 1f, 
                                 Se, 
                                 6.676f + Zdepth);
            } else {
                // The large ball uses 32-pixel frames from the top row, with its shadow at X
                // offset 256, again just past the eight frames.
                spriteBatch.Draw(Sprite, 
                                 new Vector2((int)Position.X, (int)Position.Z), 
                                 new Rectangle(TextureOffset.X + Frame * 32, TextureOffset.Y, 32, 32),
                                 Color.White, 
                                 0f, 
                                 Center, 
                                 1f, 
                                 Se, 
                                 Position.Z + Zdepth);
                spriteBatch.Draw(Sprite, 
                                 new Vector2((int)Position.X, (int)Position.Z + 3), 
                                 new Rectangle(TextureOffset.X + 256, TextureOffset.Y, 32, 32),
                                 Color.White, 
                                 0f, 
                                 Center, 
                                 1f, 
                                 Se, 
                                 6.676f + Zdepth);
            }
        }
    }
}
