/*
 * Handles an orb that bounces around the room and dies on its fourth direction flip or on touching
 * the player. The overridden CollisionX and CollisionZ push the orb out of solid tiles and moving
 * collision rectangles, but do not stop it. Instead they set switchx or switchz, and Update then
 * reverses that velocity axis, counts the flip and emits sparks. A list of recent X/Z positions
 * feeds the ghost trail drawn behind the orb. Leaving the level by more than one tile also removes
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class B_ScientistOrb : Projectile
    {
        /// <summary>
        /// Reset at the start of each Update and set by the collision overrides, so they mean
        /// "bounced on this axis this update".
        /// </summary>
        bool switchx, switchz;
        /// <summary>
        /// Each reversed axis adds 1, so a corner hit adds 2. For example, three single flips plus
        /// a corner hit gives 5, and the orb dies.
        /// </summary>
        int switchCount;

        int ignoreCollision = 5;

        /// <summary>
        /// Holds past positions as (X, Z), newest first, with at most 21 entries.
        /// </summary>
        List<Vector2> oldPositions = new List<Vector2>();

        public B_ScientistOrb(Vector3 position, Vector3 velocity)
        {
            Size = new Point(8, 8);
            // Sets the parameter copy before assigning, so the orb flies at height 20. The trail
            // draw relies on this when it subtracts 20.
            position.Y = 20;
            Position = position;
            Velocity = velocity;
            
        }

        public override void Update(GameTime gameTime)
        {
            if (ignoreCollision > 0)
            {
                ignoreCollision--;
            }

            // There is no return here, so the rest of the update still runs after Die.
            if (Stopped)
            {
                Die();
            }
            

            Timer += gameTime.ElapsedGameTime.Milliseconds;
            if (Timer > 80)
            {
                Frame++;
                Timer = 0;

                if (Frame > 5)
                {
                    Frame = 0;
                }
            }

            switchx = false;
            switchz = false;

            {
                // X is moved and resolved before Z, and each collision check sees the position the
                // other axis has already corrected.
                Position.X += Velocity.X * Game1.TimeDelta;
                CollisionX();
            }
            {
                Position.Z += Velocity.Z * Game1.TimeDelta;
                CollisionZ();
            }

            // The velocity is flipped only after both axes are resolved, so the push-out code
            // still sees the pre-bounce direction.
            if (switchx == true)
            {
                Velocity.X *= -1;
                switchCount++;
            }
            if (switchz == true)
            {
                Velocity.Z *= -1;
                switchCount++;
            }

            if (switchx == true || switchz == true)
            {
                Game1.makeLightOrb(Position + new Vector3(0, 0, 0), 4, 0.5F, 0 , 4);
                for (int i = 0; i < 16; i++)
                {
                    int tx = Game1.RandomNumber.Next((int)Position.X - 20, (int)Position.X + 20);
                    int ty = Game1.RandomNumber.Next((int)Position.Z + 2, (int)Position.Z + 8);
                    int size = Game1.RandomNumber.Next(1, 3);

                    // A spray of 16 orange dust sparks appears around the impact point, 30..39
                    // units up.
                    Game1.Particles.Add(new P_Dust(new Vector3(tx, Game1.RandomNumber.Next(30, 40), ty), new Vector3(Game1.RandomFloat(-600, 600, 100), Game1.RandomFloat(-600, 600, 100), Game1.RandomFloat(-600, 600, 100)),
                        new Vector3(size, 0, size), new Color(255, 125, 0), 1, 0));
                }
            }

            if (switchCount > 3)
            {
                Die();
            }


            // Newest at index 0. Removing index 21 trims the list back to 21 entries.
            oldPositions.Insert(0, new Vector2(Position.X, Position.Z));
            if (oldPositions.Count > 21)
            {
                oldPositions.RemoveAt(21);
            }



            Rectangle heroRectangle = Game1.player.GetRectangle();
            Rectangle thisRectangle = GetRectangle();

            //Check for hero collision
            if (heroRectangle.Intersects(thisRectangle))
            {
                Die();
                Game1.player.DamageMe(Position - Velocity, 1, 8);
            }

            // Allows one tile (64 units) of slack beyond every level edge before removal.
            if (Position.X > Game1.CurrentLevel.Width * 64 + 64 || Position.X < -64 || Position.Z > Game1.CurrentLevel.Height * 64 + 64 || Position.Z < -64 || Alpha < 0)
            {
                Alive = false;
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(320 + (Frame * 29), 447, 29, 29), Color.White * Alpha, Rotation, new Vector2(15), Scale, Se, Position.Z + 16.62F);

            // Ghosts use trail entries 4, 8, 12 and 16. Their alphas are 0.4, 0.3, 0.2 and 0.1,
            // and they sit 1..4 depth units behind the orb. Entries that do not exist yet are
            // skipped while the list is still short.
            for (int i = 4; i < 17; i += 4)
            {

                if (i < oldPositions.Count)
                {
                    // Y in the list holds Z, and the 20 matches the fixed flight height.
                    spriteBatch.Draw(Game1.masterTileset, new Vector2((int)oldPositions[i].X, (int)oldPositions[i].Y - 20), new Rectangle(320 + (Frame * 29), 447, 29, 29), Color.White * (0.5F - ((float)i / 40)), Rotation, new Vector2(15), Scale, Se, Position.Z + 16.62F - ((float)i / 4));

                }
            }

        }
        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(320 + (Frame * 29), 447 + Row * 29, 29, 29), Color.White * 0.3F, Rotation, new Vector2(15), Scale, Se, 0);
            // A second glow at ground level uses the first column of the row, without the height
            // lift.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)(Position.Z)), new Rectangle(320, 447 + Row * 29, 29, 29), Color.White * 0.2F, Rotation, new Vector2(15), Scale, Se, 0);
        }

        public override void Stop()
        {
            Die();
        }

        public override void Die()
        {
            if (Alive == true)
            {
                Game1.makeLightOrb(Position - new Vector3(0, 0, -32), 15, 0.2F, 0F, 4);
                Game1.playSoundCue("blank156", Position);
                Alive = false;

                for (int i = 0; i < 16; i++)
                {
                    int tx = Game1.RandomNumber.Next((int)Position.X - 20, (int)Position.X + 20);
                    int ty = Game1.RandomNumber.Next((int)Position.Z + 2, (int)Position.Z + 8);
                    int size = Game1.RandomNumber.Next(1, 3);

                    Game1.Particles.Add(new P_Dust(new Vector3(tx, Game1.RandomNumber.Next(20, 40), ty), new Vector3(Game1.RandomFloat(-600, 600, 100), Game1.RandomFloat(-600, 600, 100), Game1.RandomFloat(-600, 600, 100)),
                        new Vector3(size, 0, size), new Color(255, 125, 0), 1, 0));
                }

                // An expanding light circle follows the sparks. All of this runs only once because
                // of the Alive guard.
                Game1.Particles.Add(new LightCircle_Expanding(Position));
            }
        }

        public override void CollisionX()
        {

            // The grid is indexed [row, column], so dimension 0 is rows (Z) and dimension 1 is
            // columns (X).
            int collsY = Game1.CurrentLevel.Grid_Collision.GetLength(0);
            int collsX = Game1.CurrentLevel.Grid_Collision.GetLength(1);
            int left, right, top, bottom;

            // Scans the 3x3 block of cells around the orb's cell, because the right and bottom
            // bounds are exclusive, clamped to the grid.
            left = (int)(Position.X / 64) - 1;
            right = (int)(Position.X / 64) + 2;
            top = (int)(Position.Z / 64) - 1;
            bottom = (int)(Position.Z / 64) + 2;

            if (left < 0)
                left = 0;
            if (right > collsX)
                right = collsX;
            if (top < 0)
                top = 0;
            if (bottom > collsY)
                bottom = collsY;

            // Taken once before the loop, so every tile is tested against the rectangle from
            // before any push-out in this call.
            Rectangle thisRectangle = GetRectangle();

            for (int y = top; y < bottom; y++)
            {
                for (int x = left; x < right; x++)
                {
                    // A cell value of 1 marks a solid tile.
                    if (Game1.CurrentLevel.Grid_Collision[y, x] == 1)
                    {
                        // If the object is colliding with a block we need to move the object outside the block and then 
                        // flag a bounce in the direction of the collision

                        Rectangle thisRec = new Rectangle(x * 64, y * 64, 64, 64);

                        if (thisRectangle.Intersects(thisRec))
                        {
                            // Pushes the orb to whichever side of the tile its centre is on. For
                            // example, tile 3 spans 192..256: an orb at X=250 is past 224, so X
                            // becomes 256 + 16 = 272.
                            if (Position.X > x * 64 + 32)
                                Position.X = x * 64 + 64 + (Size.X * 2);
                            else
                                Position.X = x * 64 - (Size.X * 2);

                            switchx = true;
                        }
                    }



                }
            }

            //MOVING OBJECTS:

            Rectangle thisRectangle2 = GetRectangle();
            // Uses a freshly built rectangle, so the moving rectangles are tested after the tile
            // push-out.
            foreach (Rectangle c in Game1.CurrentLevel.Coll_Anims)
            {
                if (c.Intersects(thisRectangle2))
                {


                    if (Position.X > c.X + (c.Width / 2))
                        Position.X = c.Right + (Size.X * 2);
                    else
                        Position.X = c.X - (Size.X * 2);

                    switchx = true;
                }
            }


        }
        public override void CollisionZ()
        {

            // Same 3x3 scan as CollisionX, but this one resolves along Z.
            int collsY = Game1.CurrentLevel.Grid_Collision.GetLength(0);
            int collsX = Game1.CurrentLevel.Grid_Collision.GetLength(1);
            int left, right, top, bottom;

            left = (int)(Position.X / 64) - 1;
            right = (int)(Position.X / 64) + 2;
            top = (int)(Position.Z / 64) - 1;
            bottom = (int)(Position.Z / 64) + 2;

            if (left < 0)
                left = 0;
            if (right > collsX)
                right = collsX;
            if (top < 0)
                top = 0;
            if (bottom > collsY)
                bottom = collsY;

            Rectangle thisRectangle = GetRectangle();

            for (int y = top; y < bottom; y++)
            {
                for (int x = left; x < right; x++)
                {
                    if (Game1.CurrentLevel.Grid_Collision[y, x] == 1)
                    {
                        // If the object is colliding with a block we need to move the object outside the block and then 
                        // flag a bounce in the direction of the collision

                        Rectangle thisRec = new Rectangle(x * 64, y * 64, 64, 64);

                        if (thisRectangle.Intersects(thisRec))
                        {
                            // The tile's midpoint on Z decides whether the orb goes below the tile
                            // (y*64 + 64 plus 2*Size.Y) or above it (y*64 minus 2*Size.Y).
                            if (Position.Z > y * 64 + 32)
                                Position.Z = y * 64 + 64 + (Size.Y * 2);
                            else
                                Position.Z = y * 64 - (Size.Y * 2);

                            switchz = true;
                        }
                    }



                }
            }

            //MOVING OBJECTS:

            Rectangle thisRectangle2 = GetRectangle();
            foreach (Rectangle c in Game1.CurrentLevel.Coll_Anims)
            {
                if (c.Intersects(thisRectangle2))
                {
                    // Resolves against the moving rectangle's vertical midpoint in the same way.
                    if (Position.Z > c.Y + (c.Height / 2))
                        Position.Z = c.Bottom + (Size.Y * 2);
                    else
                        Position.Z = c.Y - (Size.Y * 2);

                    switchz = true;
                }
            }
        }
    }
}
