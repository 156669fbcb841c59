/*
 * Drives a small pickup that is thrown with an initial velocity, slides to rest through friction,
 * falls under gravity, bounces once if it lands fast enough, then stops and loops an eight-frame
 * animation. Horizontal movement is resolved against the level's tile collision grid and against
 * collidable animated tiles, one axis at a time. When the stopped item overlaps the player's
 * footprint it switches to Row 1 and adds one to the player's Health, and Row 1 keeps it from
 * paying out again. GetRectangle on the base class provides the footprint used by both collision
 * passes.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
    public class KeyPickup : Particle
    {
       /// <summary>
       /// Size 8 gives a 32 by 32 footprint through GetRectangle. Row starts at 0, the row that can
       /// be collected.
       /// </summary>
       public KeyPickup(Vector3 position, Vector3 velocity, int number)
        {
            Position = position;
            Velocity = velocity;
            Size = new Vector3(8);
            Zdepth = Game1.RandomFloat(0, 1000, 1000f);
        }

        public override void Update(GameTime gameTime)
        {
            // Once at rest the item stops all movement and only animates, stepping Frame through 0
            // to 7 about every 80 ms.
            if (Stopped)
            {
                Timer += gameTime.ElapsedGameTime.Milliseconds;
                if (Timer > 80)
                {
                    Timer = 0;
                    Frame++; if (Frame > 7) { Frame = 0; }
                }
            }
            else
            {
                // Friction: X and Z speed move 0.25 toward zero each update. For example, 1.1 goes
                // to 0.85, 0.6, 0.35, 0.1, and the next check snaps 0.1 to zero.
                if (Velocity.X > 0)
                {
                    Velocity.X -= 0.25f;
                }
                if (Velocity.X < 0)
                {
                    Velocity.X += 0.25f;
                }

                // Snapping stops the 0.25 steps from overshooting zero and leaving the item
                // jittering around it.
                if (Velocity.X > -0.2f && Velocity.X < 0.2f)
                {
                    Velocity.X = 0;
                }

                if (Velocity.Z > 0)
                {
                    Velocity.Z -= 0.25f;
                }
                if (Velocity.Z < 0)
                {
                    Velocity.Z += 0.25f;
                }

                if (Velocity.Z > -0.2f && Velocity.Z < 0.2f)
                {
                    Velocity.Z = 0;
                }

                // Gravity adds 0.1 downward per update until Velocity.Y is no longer above -3,
                // which caps the fall speed at about 3.
                if (Velocity.Y > -3)
                {
                    Velocity.Y -= 0.1f;
                }

                // Axes are moved and resolved one at a time so that a wall push on X does not
                // interfere with sliding along Z, and the reverse.
                Position.X += Velocity.X;
                CollisionX();

                if (!Stopped)
                {
                    Position.Z += Velocity.Z;
                    CollisionZ();
                }

                Position.Y += Velocity.Y;

                


                

                // Y = 0 is the ground. Landing clamps the item to it, and the fall speed decides
                // between bouncing and stopping.
                if (Position.Y < 0)

                {
                    // Only a fall that has pushed speed below -3 bounces, reversing at half speed
                    // (for example -3.05 becomes 1.525). A slower landing ends all motion and sets
                    // Frame to 1.
                    if (Velocity.Y < -3)
                    {
                        Velocity.Y *= -0.5f;
                        Position.Y = 0;
                    }
                    else
                    {
                        Position.Y = 0;
                        Stopped = true;
                        Frame = 1;
                    }
                }
            }

            // Alpha is not changed by this class's Update, so removal here depends on something
            // else lowering it below 0.01.
            if (Alpha < 0.01f) { Alive = false; }


            // A stopped item sits at Y = 0, so in practice this holds whenever the item is at
            // rest.
            if (Position.Y < 32)
            {
                if (Row == 0 && Stopped)
                {
                    Rectangle p = Game1.player.GetRectangle();
                    // Same footprint GetRectangle returns: centered on X/Z, Size times 4 wide.
                    // With Size 8 at (100, 200) it is (84, 184, 32, 32).
                    Rectangle t = new Rectangle((int)Position.X - (int)Size.X * 2, (int)Position.Z - (int)Size.Z * 2, (int)Size.X * 4, (int)Size.Z * 4);

                    if (p.Intersects(t))
                    {
                        // Row 1 both shows the collected sprite row and fails the Row == 0 test,
                        // so Health goes up only once. Alpha 0.015 is still above the 0.01 removal
                        // threshold.
                        Row = 1;
                        Alpha = 0.015f;
                        Game1.player.Health++;
                    }
                }
            }


        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The frame picks a 13-pixel column and Row picks a 13-pixel row of the sheet.
            // Subtracting Y from Z raises the sprite on screen while it is in the air.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, ((int)Position.Z - (int)Position.Y)),
                new Rectangle(320 + (Frame * 13), 176 + (Row * 13), 13, 13), Color.White * 1.0f, 0,
            new Vector2(6, 11), 4, SpriteEffects.None, (int)Position.Z + Zdepth);
        }

        /// <summary>
        /// Pushes the item out of solid cells along X only. The grid is indexed [row, column] with
        /// row = Z / 64 and column = X / 64, and each cell is 64 units. Cell values 1 to 9 mark
        /// which part of the cell is solid, and 0 is open.
        /// </summary>
        public void CollisionX()
        {
            // Dimension 0 is the row count (Z direction) and dimension 1 the column count (X
            // direction); both serve as exclusive upper bounds below.
            int getHeightA = Game1.CurrentLevel.Grid_Collision.GetLength(0);
            int getWidthA = Game1.CurrentLevel.Grid_Collision.GetLength(1);

            // Only a small window around the item is tested: from its cell minus 2 up to, but not
            // including, its cell plus 2. At X = 200 the cell is 3, so columns 1 to 4 are checked,
            // clamped to the grid's edges.
            int getWidth = (int)(Position.X / 64) - 2;
            if (getWidth < 0) { getWidth = 0; }
            int getWidthW = (int)(Position.X / 64) + 2;
            if (getWidthW > getWidthA) { getWidthW = getWidthA; }

            int getHeight = (int)(Position.Z / 64) - 2;
            if (getHeight < 0) { getHeight = 0; }
            int getHeightH = (int)(Position.Z / 64) + 2;
            if (getHeightH > getHeightA) { getHeightH = getHeightA; }

            Rectangle source;

            // The footprint is taken once, so every cell in the window is tested against the
            // rectangle from before any push in this pass.
            Rectangle s = GetRectangle();

            for (int i = getHeight; i < getHeightH; i++)
            {
                for (int j = getWidth; j < getWidthW; j++)
                {
                    if (Game1.CurrentLevel.Grid_Collision[i, j] > 0)
                    {
                        // Value 1 is solid across the whole cell. The item is sent to whichever
                        // side of the cell's center it is on, with its half-width of Size.X * 2 as
                        // clearance. At X = 200 against column 3, 200 is not past 224, so X
                        // becomes 192 - 16 = 176.
                        if (Game1.CurrentLevel.Grid_Collision[i, j] == 1)
                        {
                            source = new Rectangle(j * 64, i * 64, 64, 64);
                            if (s.Intersects(source))
                            {
                                if (Position.X > (j * 64) + 32)
                                {
                                    Position.X = (j * 64) + 64 + (int)Size.X * 2;
                                    Velocity.X = 0;
                                }
                                else
                                {
                                    Position.X = (j * 64) - ((int)Size.X * 2);
                                    Velocity.X = 0;
                                }
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 2)
                        {
                            source = new Rectangle(j * 64, i * 64, 64, 32);
                            if (s.Intersects(source))
                            {
                                if (Position.X > (j * 64) + 32)
                                {
                                    Position.X = (j * 64) + 64 + (int)Size.X * 2;
                                    Velocity.X = 0;
                                }
                                else
                                {
                                    Position.X = (j * 64) - ((int)Size.X * 2);
                                    Velocity.X = 0;
                                }
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 3)
                        {
                            source = new Rectangle((j * 64) + 32, i * 64, 32, 64);
                            if (s.Intersects(source))
                            {
                                if (Position.X > (j * 64) + 48)
                                {
                                    Position.X = (j * 64) + 64 + (int)Size.X * 2;
                                    Velocity.X = 0;
                                }
                                else
                                {
                                    Position.X = (j * 64) + 32 - ((int)Size.X * 2);
                                    Velocity.X = 0;
                                }
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 4)
                        {
                            source = new Rectangle((j * 64), (i * 64) + 32, 64, 32);
                            if (s.Intersects(source))
                            {
                                if (Position.X > (j * 64) + 32)
                                {
                                    Position.X = (j * 64) + 64 + (int)Size.X * 2;
                                    Velocity.X = 0;
                                }
                                else
                                {
                                    Position.X = (j * 64) - ((int)Size.X * 2);
                                    Velocity.X = 0;
                                }
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 5)
                        {
                            source = new Rectangle(j * 64, i * 64, 32, 64);
                            if (s.Intersects(source))
                            {
                                if (Position.X > (j * 64) + 16)
                                {
                                    Position.X = (j * 64) + 32 + (int)Size.X * 2;
                                    Velocity.X = 0;
                                }
                                else
                                {
                                    Position.X = (j * 64) - ((int)Size.X * 2);
                                    Velocity.X = 0;
                                }
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 6)
                        {
                            source = new Rectangle(j * 64, i * 64, 32, 32);
                            if (s.Intersects(source))
                            {
                                if (Position.X > (j * 64) + 16)
                                {
                                    Position.X = (j * 64) + 32 + (int)Size.X * 2;
                                    Velocity.X = 0;
                                }
                                else
                                {
                                    Position.X = (j * 64) - ((int)Size.X * 2);
                                    Velocity.X = 0;
                                }
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 7)
                        {
                            source = new Rectangle((j * 64) + 32, i * 64, 32, 32);
                            if (s.Intersects(source))
                            {
                                if (Position.X > (j * 64) + 48)
                                {
                                    Position.X = (j * 64) + 64 + (int)Size.X * 2;
                                    Velocity.X = 0;
                                }
                                else
                                {
                                    Position.X = (j * 64) + 32 - ((int)Size.X * 2);
                                    Velocity.X = 0;
                                }
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 8)
                        {
                            source = new Rectangle((j * 64) + 32, (i * 64) + 32, 32, 32);
                            if (s.Intersects(source))
                            {
                                if (Position.X > (j * 64) + 48)
                                {
                                    Position.X = (j * 64) + 64 + (int)Size.X * 2;
                                    Velocity.X = 0;
                                }
                                else
                                {
                                    Position.X = (j * 64) + 32 - ((int)Size.X * 2);
                                    Velocity.X = 0;
                                }
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 9)
                        {
                            source = new Rectangle((j * 64), (i * 64) + 32, 32, 32);
                            if (s.Intersects(source))
                            {
                                if (Position.X > (j * 64) + 16)
                                {
                                    Position.X = (j * 64) + 32 + (int)Size.X * 2;
                                    Velocity.X = 0;
                                }
                                else
                                {
                                    Position.X = (j * 64) - ((int)Size.X * 2);
                                    Velocity.X = 0;
                                }
                            }
                        }
                    }
                }
            }

            // The footprint is taken again so the animated-tile pass sees any push made by the
            // grid pass.
            s = GetRectangle();

            foreach (AnimTile a in Game1.CurrentLevel.Animations)
            {
                if (a.collidable)
                {
                    // Collidable animated tiles keep their ground position in position.X and
                    // position.Y, with offset and collision size in units scaled by 4. position.Y
                    // maps to the item's Z.
                    source = new Rectangle((int)a.position.X + a.offset.X * 4, (int)a.position.Y + a.offset.Y * 4, a.collWidth * 4, a.collHeight * 4);

                    if (source.Intersects(s))

                    {
                        // collWidth * 2 is half the scaled width, so this splits at the box's
                        // center and places the item one half-width outside the nearer edge.
                        // Unlike the grid pass, velocity is left unchanged here.
                        if (Position.X > a.position.X + a.offset.X * 4 + a.collWidth * 2) { Position.X = a.position.X + a.offset.X * 4 + a.collWidth * 4 + (Size.X * 2); }
                        else { Position.X = a.position.X + a.offset.X * 4 - (Size.X * 2); }
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of CollisionX for the Z axis. It uses the same [row, column] window and the same
        /// solid shapes, but compares Position.Z with each shape's vertical center and pushes along
        /// Z with Size.Z * 2 clearance.
        /// </summary>
        public void CollisionZ()
        {
            int getHeightA = Game1.CurrentLevel.Grid_Collision.GetLength(0);
            int getWidthA = Game1.CurrentLevel.Grid_Collision.GetLength(1);

            int getWidth = (int)(Position.X / 64) - 2;
            if (getWidth < 0) { getWidth = 0; }
            int getWidthW = (int)(Position.X / 64) + 2;
            if (getWidthW > getWidthA) { getWidthW = getWidthA; }

            int getHeight = (int)(Position.Z / 64) - 2;
            if (getHeight < 0) { getHeight = 0; }
            int getHeightH = (int)(Position.Z / 64) + 2;
            if (getHeightH > getHeightA) { getHeightH = getHeightA; }

            Rectangle source;

            Rectangle s = GetRectangle();

            for (int i = getHeight; i < getHeightH; i++)
            {
                for (int j = getWidth; j < getWidthW; j++)
                {
                    if (Game1.CurrentLevel.Grid_Collision[i, j] > 0)
                    {
                        if (Game1.CurrentLevel.Grid_Collision[i, j] == 1)
                        {
                            source = new Rectangle(j * 64, i * 64, 64, 64);
                            if (s.Intersects(source))
                            {
                                // Value 1 fills the cell, so it splits at +32 and pushes past +64
                                // or before the cell's top. For example, with row 3 and Z = 230, Z
                                // is past 224, so it becomes 256 + 16 = 272.
                                if (Position.Z > (i * 64) + 32)
                                {
                                    Position.Z = (i * 64) + 64 + (int)Size.Z * 2;
                                    Velocity.Z = 0;
                                }
                                else
                                {
                                    Position.Z = (i * 64) - ((int)Size.Z * 2);
                                    Velocity.Z = 0;
                                }
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 2)
                        {
                            source = new Rectangle(j * 64, i * 64, 64, 32);
                            if (s.Intersects(source))
                            {
                                // Value 2 is the top half, so the split is at +16 and the downward
                                // push stops just past +32.
                                if (Position.Z > (i * 64) + 16)
                                {
                                    Position.Z = (i * 64) + 32 + (int)Size.Z * 2;
                                    Velocity.Z = 0;
                                }
                                else
                                {
                                    Position.Z = (i * 64) - ((int)Size.Z * 2);
                                    Velocity.Z = 0;
                                }
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 3)
                        {
                            source = new Rectangle((j * 64) + 32, i * 64, 32, 64);
                            if (s.Intersects(source))
                            {
                                // Value 3 is the right half at full height, so vertically it
                                // behaves like a full cell.
                                if (Position.Z > (i * 64) + 32)
                                {
                                    Position.Z = (i * 64) + 64 + (int)Size.Z * 2;
                                    Velocity.Z = 0;
                                }
                                else
                                {
                                    Position.Z = (i * 64) - ((int)Size.Z * 2);
                                    Velocity.Z = 0;
                                }
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 4)
                        {
                            source = new Rectangle((j * 64), (i * 64) + 32, 64, 32);
                            if (s.Intersects(source))
                            {
                                // Value 4 is the bottom half, so the split is at +48 and the
                                // upward push stops just before +32.
                                if (Position.Z > (i * 64) + 48)
                                {
                                    Position.Z = (i * 64) + 64 + (int)Size.Z * 2;
                                    Velocity.Z = 0;
                                }
                                else
                                {
                                    Position.Z = (i * 64) + 32 - ((int)Size.Z * 2);
                                    Velocity.Z = 0;
                                }
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 5)
                        {
                            source = new Rectangle(j * 64, i * 64, 32, 64);
                            if (s.Intersects(source))
                            {
                                // Value 5 is the left half at full height, resolved vertically
                                // like a full cell.
                                if (Position.Z > (i * 64) + 32)
                                {
                                    Position.Z = (i * 64) + 64 + (int)Size.Z * 2;
                                    Velocity.Z = 0;
                                }
                                else
                                {
                                    Position.Z = (i * 64) - ((int)Size.Z * 2);
                                    Velocity.Z = 0;
                                }
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 6)
                        {
                            source = new Rectangle(j * 64, i * 64, 32, 32);
                            if (s.Intersects(source))
                            {
                                // Value 6 is the top-left quarter, resolved vertically like the
                                // top half.
                                if (Position.Z > (i * 64) + 16)
                                {
                                    Position.Z = (i * 64) + 32 + (int)Size.Z * 2;
                                    Velocity.Z = 0;
                                }
                                else
                                {
                                    Position.Z = (i * 64) - ((int)Size.Z * 2);
                                    Velocity.Z = 0;
                                }
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 7)
                        {
                            source = new Rectangle((j * 64) + 32, i * 64, 32, 32);
                            if (s.Intersects(source))
                            {
                                // Value 7 is the top-right quarter, also resolved like the top
                                // half.
                                if (Position.Z > (i * 64) + 16)
                                {
                                    Position.Z = (i * 64) + 32 + (int)Size.Z * 2;
                                    Velocity.Z = 0;
                                }
                                else
                                {
                                    Position.Z = (i * 64) - ((int)Size.Z * 2);
                                    Velocity.Z = 0;
                                }
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 8)
                        {
                            source = new Rectangle((j * 64) + 32, (i * 64) + 32, 32, 32);
                            if (s.Intersects(source))
                            {
                                // Value 8 is the bottom-right quarter, resolved vertically like
                                // the bottom half.
                                if (Position.Z > (i * 64) + 48)
                                {
                                    Position.Z = (i * 64) + 64 + (int)Size.Z * 2;
                                    Velocity.Z = 0;
                                }
                                else
                                {
                                    Position.Z = (i * 64) + 32 - ((int)Size.Z * 2);
                                    Velocity.Z = 0;
                                }
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 9)
                        {
                            source = new Rectangle((j * 64), (i * 64) + 32, 32, 32);
                            if (s.Intersects(source))
                            {
                                // Value 9 is the bottom-left quarter, also resolved like the
                                // bottom half.
                                if (Position.Z > (i * 64) + 48)
                                {
                                    Position.Z = (i * 64) + 64 + (int)Size.Z * 2;
                                    Velocity.Z = 0;
                                }
                                else
                                {
                                    Position.Z = (i * 64) + 32 - ((int)Size.Z * 2);
                                    Velocity.Z = 0;
                                }
                            }
                        }
                    }
                }
            }

            s = GetRectangle();

            foreach (AnimTile a in Game1.CurrentLevel.Animations)
            {
                if (a.collidable)
                {
                    // Same collision box as in CollisionX. Its Y coordinates are compared with the
                    // item's Z.
                    source = new Rectangle((int)a.position.X + a.offset.X * 4, (int)a.position.Y + a.offset.Y * 4, a.collWidth * 4, a.collHeight * 4);

                    if (source.Intersects(s))

                    {
                        // collHeight * 2 is half the scaled height. The item goes to the nearer
                        // side along Z, one half-depth clear, and its velocity is left as is.
                        if (Position.Z > a.position.Y + a.offset.Y * 4 + a.collHeight * 2) { Position.Z = a.position.Y + a.offset.Y * 4 + a.collHeight * 4 + (Size.Z * 2); }
                        else { Position.Z = a.position.Y + a.offset.Y * 4 - (Size.Z * 2); }
                    }
                }
            }
        }
    }
}
