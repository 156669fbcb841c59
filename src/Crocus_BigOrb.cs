/*
 * Large orb projectile that slides over the ground plane with a decaying velocity and bursts into
 * four smaller Crocus_Orb projectiles. Update animates its frame, moves it in X and then Z, damps
 * the velocity by 3 percent per update, and kills it when it touches the player or slows down.
 * CollisionX and CollisionZ snap it out of solid tiles and call Stop, and Update calls Die
 * whenever Stopped is set. Die acts only while Alive, spawning the split orbs, a light orb, dust
 * and an expanding light circle.
 */
using BlossomTales2;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class Crocus_BigOrb : Projectile
    {
        Color colour = new Color(49, 167, 255);
        int ignoreColl = 60;

        public Crocus_BigOrb(Vector3 position, Vector3 velocity)
        {
            Size = new Point(16, 16);
            // Row selects the vertical strip of the glow sprite used in Draw_Lights.
            Row = 2;
            Position = position;
            Velocity = velocity;

            // Tweens Frame up to 5 and back; Update also steps Frame on a timer, so both write the
            // same field.
            tweener.Tween(this, new { Frame = 5 }, .1f, 0).Repeat().Reflect();
        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);

            if (Stopped == true)
            {
                Die();
            }
            else
            {
                ignoreColl--;

                // Timer collects elapsed milliseconds; each time it passes 70 the frame advances
                // and wraps after 5, giving six frames 0..5.
                Timer += gameTime.ElapsedGameTime.Milliseconds;
                if (Timer > 70)
                {
                    Frame++;
                    Timer = 0;
                    if (Frame > 5)
                        Frame = 0;
                }

                // Moves by the whole velocity each update, with no scaling by elapsed time.
                Position.X += Velocity.X;
                if (Stopped == false)
                    Position.Z += Velocity.Z;

                // Velocity shrinks by 3 percent per update. Starting from 6 units it takes 46
                // updates to fall under 1.5, and then the speed check below kills the orb.
                Velocity *= .97f;

                //Collision.
                Rectangle rec = GetRectangle();

                // On touching the player the orb dies first, then damages the player from one step
                // behind its current position (Position minus Velocity).
                if (Game1.player.GetRectangle().Intersects(rec))
                {
                    Die();
                    Game1.player.DamageMe(Position - Velocity, 2, 8, false);
                }
               
                // Dies once both ground components are inside ±1.5, so a nearly stopped orb bursts
                // where it stands.
                if (Velocity.X < 1.5f && Velocity.X > -1.5f && Velocity.Z < 1.5f && Velocity.Z > -1.5f)
                    Die();
            }

            // Leaving the 64-unit tile bounds or having alpha below zero only clears Alive, so no
            // split orbs spawn.
            if (Position.X > Game1.CurrentLevel.Width * 64 || Position.X < 0 || Position.Z > Game1.CurrentLevel.Height * 64 || Position.Z < 0 || Alpha < 0) { Alive = false; }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The atlas cell moves 39 pixels per frame; screen Y is Z minus height and the depth
            // is offset from Z.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(784 + Frame*39, 464, 39, 39), Color.White * Alpha, 0, new Vector2(20), Scale, Se, Position.Z + 1.62f);
        }

        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
            // Faint glow at 10 percent white, scaled up by 2, chosen by Frame and Row on a
            // 29-pixel grid and drawn at layer depth 0.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(320 + Frame * 29, 447 + Row * 29, 29, 29), Color.White*.1f, Rotation, new Vector2(15), Scale + 2, Se, 0);
        }

        public override void Die()
        {
            // The Alive guard makes the burst happen only once, even though Update calls Die again
            // on each later update while Stopped.
            if (Alive == true)
            {
                // The four children start 24 units higher and fly off along the four diagonals at
                // 5 units per axis.
                Game1.Projectiles.Add(new Crocus_Orb(Position + new Vector3(0, 24, 0), new Vector3(-5, 0, 5), 1));
                Game1.Projectiles.Add(new Crocus_Orb(Position + new Vector3(0, 24, 0), new Vector3(-5, 0, -5), 1));
                Game1.Projectiles.Add(new Crocus_Orb(Position + new Vector3(0, 24, 0), new Vector3(5, 0, -5), 1));
                Game1.Projectiles.Add(new Crocus_Orb(Position + new Vector3(0, 24, 0), new Vector3(5, 0, 5), 1));

                LightOrb lo = new LightOrb(Position);
                lo.scaleThis(Game1.RandomNumber.Next(4, 8), 0.5f, true);
                Game1.Particles.Add(lo);

                Alive = false;
                for (int i = 0; i < 20; i++)
                {
                    // Dust spreads over 80 units in X and 2..15 units ahead in Z. Random.Next
                    // excludes its upper bound, so rand_point is 1 or 2.
                    int rand_x = Game1.RandomNumber.Next((int)Position.X - 40, (int)Position.X + 40);
                    int rand_z = Game1.RandomNumber.Next((int)Position.Z + 2, (int)Position.Z + 16);
                    int rand_point = Game1.RandomNumber.Next(1, 3);

                    Game1.Particles.Add(new P_Dust(new Vector3(rand_x, Game1.RandomNumber.Next(20, 40), rand_z),
                                new Vector3(Game1.RandomFloat(-600, 600, 100), Game1.RandomFloat(-600, 600, 100), Game1.RandomFloat(-600, 600, 100)),
                                new Vector3(rand_point, 0, rand_point), new Color(255, 0, 219), 1, 0));
                }

                Game1.Particles.Add(new LightCircle_Expanding(Position));
            }
        }

        /// <summary>
        /// Scans a window of tiles around the orb for solid cells and pushes it out along X.
        /// Example: X 150 falls in tile column 2, so columns 0..3 are checked. The clamps keep
        /// every index inside the grid.
        /// </summary>
        public override void CollisionX()
        {
            // Dimension 0 counts rows, which follow Z; dimension 1 counts columns, which follow X.
            int levelHeight = Game1.CurrentLevel.Grid_Collision.GetLength(0);
            int levelWidth = Game1.CurrentLevel.Grid_Collision.GetLength(1);
            int playerX = (int)(Position.X / 64);
            int playerXLeft = playerX - 2;
            int playerXRight = playerX + 2;
            int playerY = (int)(Position.Z / 64);
            int playerYUp = playerY - 2;
            int playerYDown = playerY + 2;

            if (playerXLeft < 0)
            {
                playerXLeft = 0;
            }
            if (playerXRight > levelWidth)
            {
                playerXRight = levelWidth;
            }

            if (playerYUp < 0)
            {
                playerYUp = 0;
            }
            if (playerYDown > levelHeight)
            {
                playerYDown = levelHeight;
            }

            Rectangle RetangleForTile;
            Rectangle myBadAZZRec = GetRectangle();

            for (int row = playerYUp; row < playerYDown; row++)
            {
                for (int column = playerXLeft; column < playerXRight; column++)
                {
                    // Only cells equal to 1 count as solid; other positive values pass this first
                    // filter but fail the test below.
                    if (Game1.CurrentLevel.Grid_Collision[row, column] > 0)
                    {
                        RetangleForTile = new Rectangle(column * 64, row * 64, 64, 64);

                        if (myBadAZZRec.Intersects(RetangleForTile) && Game1.CurrentLevel.Grid_Collision[row, column] == 1)
                        {
                            // Compares X with the tile's midpoint: right of it snaps X to the
                            // tile's right edge, otherwise to its left edge. Example: column 2
                            // spans 128..192, so X 150 becomes 128 and X 170 becomes 192; Stop is
                            // called either way.
                            if (Position.X > column * 64 + 32)
                            {
                                Position.X = column*64 + 64;
                                Stop();
                            }
                            else
                            {
                                Position.X = column*64;
                                Stop();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same tile scan as CollisionX, but it resolves the overlap along Z.
        /// </summary>
        public override void CollisionZ()
        {
            int levelHeight = Game1.CurrentLevel.Grid_Collision.GetLength(0);
            int levelWidth = Game1.CurrentLevel.Grid_Collision.GetLength(1);
            int playerX = (int)(Position.X / 64);
            int playerXLeft = playerX - 2;
            int playerXRight = playerX + 2;
            int playerY = (int)(Position.Z / 64);
            int playerYUp = playerY - 2;
            int playerYDown = playerY + 2;

            if (playerXLeft < 0)
            {
                playerXLeft = 0;
            }
            if (playerXRight > levelWidth)
            {
                playerXRight = levelWidth;
            }

            if (playerYUp < 0)
            {
                playerYUp = 0;
            }
            if (playerYDown > levelHeight)
            {
                playerYDown = levelHeight;
            }

            Rectangle RetangleForTile;
            Rectangle myBadAZZRec = GetRectangle();

            for (int row = playerYUp; row < playerYDown; row++)
            {
                for (int column = playerXLeft; column < playerXRight; column++)
                {
                    if (Game1.CurrentLevel.Grid_Collision[row, column] > 0)
                    {
                        RetangleForTile = new Rectangle(column * 64, row * 64, 64, 64);

                        if (myBadAZZRec.Intersects(RetangleForTile) && Game1.CurrentLevel.Grid_Collision[row, column] == 1)
                        {
                            // Past the row's midpoint, Z snaps to the tile's far edge; otherwise
                            // it snaps to the midpoint. Example: row 3 spans 192..256, so Z 230
                            // becomes 256 and Z 200 becomes 224.
                            if (Position.Z > row * 64 + (64 / 2))
                            {
                                Position.Z = row * 64 + 64;
                                Stop();
                            }
                            else
                            {
                                Position.Z = row * 64 + (64 / 2); Stop();
                            }
                        }
                    }
                }
            }
        }
    }
}
