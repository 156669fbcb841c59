/*
 * Base type for objects placed in a level. It holds position, size, sprite-frame and tween state,
 * and it pushes objects apart when they overlap other objects, the player, or the level's tile
 * collision grid. Positions lie on the X–Z plane, and each push moves along one axis and zeroes
 * the velocity on that axis. CollisionX and CollisionZ read Game1.CurrentLevel's Grid_Collision
 * and Coll_Anims and move this object; the onCollision overloads move the other party;
 * PlayerCollisionX/Z move this object away from Game1.player. Other helpers link objects by
 * IDNumber to camera overrides, walls and gates, run scale and fade tweens, and draw one sprite
 * frame.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    /// <summary>
    /// The empty virtual methods (Init, HitSomething, WeaponCollision, Update, Draw, Draw_Lights)
    /// are hooks that do nothing here; a subclass overrides only the ones it needs.
    /// </summary>
    public class LevelObject
    {
        /// <summary>
        /// Empty by default; a subclass overrides it for setup that should run separately from the
        /// constructor.
        /// </summary>
        public virtual void Init()
        {

        }
        public string Name = "";
        public Texture2D Sprite;
        /// <summary>
        /// X and Z form the ground plane used by collision, rectangles and distance; Y is not read
        /// by any of that here. For TwoDimentional objects Position is the rectangle's top-left
        /// corner, otherwise it is the centre.
        /// </summary>
        public Vector3 Position = new Vector3(0,0,0);
        /// <summary>
        /// Every collision method here sets the component along the pushed axis to 0, so motion
        /// into a wall stops but motion along it keeps going.
        /// </summary>
        public Vector3 Velocity = new Vector3(0,0,0);
        /// <summary>
        /// Size.X and Size.Z are quarter extents: GetRectangle makes the box Size*4 wide and tall,
        /// and the centred push-outs use Size*2 as the half extent.
        /// </summary>
        public Vector3 Size = new Vector3(0, 0, 0);
        /// <summary>
        /// Origin passed to SpriteBatch.Draw, in pixels of the source frame, so Scale and
        /// SpriteEffects pivot around it.
        /// </summary>
        public Vector2 Center = new Vector2(0, 0);
        /// <summary>
        /// bounce resets this to 4 before tweening, which matches this default.
        /// </summary>
        public float Scale = 4f;
        /// <summary>
        /// scaleThis tweens this to 0 when fadeOut is set.
        /// </summary>
        public float Alpha = 1f;
        public float Zdepth = Game1.RandomFloat(1, 999, 1000);

        /// <summary>
        /// bounce and scaleThis both call CancelAndComplete on this tweener before adding a new
        /// tween, so their tweens never stack on each other.
        /// </summary>
        public Tweener tweener = new Tweener();
        /// <summary>
        /// The fade-out tween in scaleThis sets this to false when it completes.
        /// </summary>
        public bool Alive = true;
        /// <summary>
        /// When true, GetRectangle and the onCollision overloads treat Position as the top-left
        /// corner rather than the centre.
        /// </summary>
        public bool TwoDimentional;
        /// <summary>
        /// Enables the corner nudge in onCollision(Player) that lets the player slip around this
        /// object's ends while pushing into it.
        /// </summary>
        public bool PlayerSlideOff = true;
        public int Health;

        public bool SaveToMap = true;

        /// <summary>
        /// Flip effects passed straight to SpriteBatch.Draw.
        /// </summary>
        public SpriteEffects Se;

        public int Frame;
        public int Row;
        public int Timer;
        /// <summary>
        /// Objects with equal IDNumber are linked: FocusCameraOverride and OpenWallsAndGates both
        /// match on it.
        /// </summary>
        public int IDNumber;
        public int InitCheckNum;
        //Collision Stuff
        public bool Collidable;
        public bool Enemy_Collidable;
        public bool Breakable;

        /// <summary>
        /// TextureOffset and FrameSize together give the source rectangle that Draw cuts from
        /// Sprite.
        /// </summary>
        public Point TextureOffset = Point.Zero;
        public Point Grid = new Point(0, 0);
        public Point FrameSize = Point.Zero;
        public bool OnScreen = true;

        public int SecondID;

        /// <summary>
        /// Every object starts on the shared Game1.ta_objs sheet; a subclass can assign another
        /// texture afterwards.
        /// </summary>
        public LevelObject()
        {
            Sprite = Game1.ta_objs;
        }

        /// <summary>
        /// Each coordinate is truncated to a whole number, so (10.9, y, -3.7) gives (10, -3); the
        /// cast rounds toward zero, not down.
        /// </summary>
        public Vector2 PositionV2()
        {
            return new Vector2((int)Position.X, (int)Position.Z);
        }
        /// <summary>
        /// The random angle goes through AngleToVector, and the result is scaled by a second random
        /// factor. Its X lands in velocity X and its Y in velocity Z, while the vertical component
        /// is drawn separately from ymin and ymax.
        /// </summary>
        public Vector3 GetRandomVelocity(int min, int max, int ymin, int ymax)
        {
            Vector2 v = this.AngleToVector(Game1.RandomFloat(-314, 314, 100)) * Game1.RandomFloat(min * 10, max * 10, 10);
            return new Vector3(v.X, Game1.RandomFloat(ymin * 10, ymax * 10, 10), v.Y);
        }
        /// <summary>
        /// Pushes the player out of this object along one axis only. xz names the axis; any value
        /// other than "x" or "z" changes nothing. The player's half extent is taken as
        /// entity.Size*2.
        /// </summary>
        public virtual void onCollision(string xz, Player entity)
        {
            // A top-left-based box spans Position.Z to Position.Z + Size.Z*4, so its midpoint is
            // Position.Z + Size.Z*2.
            if (TwoDimentional)
            {
                if (xz == "z")
                {
                    // Example: Position.Z 100 and Size.Z 8 give a box from 100 to 132 with its
                    // midpoint at 116. A player at Z 125 is below the midpoint, so it is placed at
                    // 132 plus its own Size.Z*2, which is 140 when its Size.Z is 4.
                    if (entity.Position.Z > Position.Z + this.Size.Z * 2)
                    {
                        entity.Position.Z = Position.Z + this.Size.Z * 4 + entity.Size.Z * 2;
                        // The nudge only happens while the player presses up, toward this object,
                        // so standing still against it never slides the player.
                        if (PlayerSlideOff && Input.PressingUp())
                        {
                            // Size.X*3 and Size.X*1 mark the outer quarters of the box; with
                            // Size.X 16 (width 64) the player drifts 1 pixel per call when it is
                            // past X+48 or before X+16, and not in between.
                            if (entity.Position.X > Position.X + this.Size.X * 3 && !Input.PressingLeft())
                            {
                                entity.Position.X += 1;
                            }
                            else if (entity.Position.X < Position.X + this.Size.X * 1 && !Input.PressingRight())
                            {
                                entity.Position.X -= 1;
                            }
                        }
                    }
                    else
                    {
                        // The player is placed above the top edge, Position.Z, by its own half
                        // height.
                        entity.Position.Z = Position.Z - entity.Size.Z * 2;
                        if (PlayerSlideOff && Input.PressingDown())
                        {
                            if (entity.Position.X > Position.X + this.Size.X * 3 && !Input.PressingLeft())
                            {
                                entity.Position.X += 1;
                            }
                            else if (entity.Position.X < Position.X + this.Size.X * 1 && !Input.PressingRight())
                            {
                                entity.Position.X -= 1;
                            }
                        }
                    }
                    // Zeroing Velocity.Z after the snap stops the next step from moving the player
                    // back into the object.
                    entity.Velocity.Z = 0;
                }
                else if (xz == "x")
                {
                    // This is the same scheme as the "z" branch with the axes swapped: the
                    // midpoint is Position.X + Size.X*2, and the nudge runs along Z while the
                    // player presses toward the object.
                    if (entity.Position.X > Position.X + this.Size.X * 2)
                    {
                        entity.Position.X = Position.X + this.Size.X * 4 + entity.Size.X * 2;
                        if (PlayerSlideOff && Input.PressingLeft())
                        {
                            if (entity.Position.Z > Position.Z + this.Size.Z * 3 && !Input.PressingUp())
                            {
                                entity.Position.Z += 1;
                            }
                            else if (entity.Position.Z < Position.Z + this.Size.Z * 1 && !Input.PressingDown())
                            {
                                entity.Position.Z -= 1;
                            }
                        }
                    }
                    else
                    {
                        entity.Position.X = Position.X - entity.Size.X * 2;
                        if (PlayerSlideOff && Input.PressingRight())
                        {
                            if (entity.Position.Z > Position.Z + this.Size.Z * 3 && !Input.PressingUp())
                            {
                                entity.Position.Z += 1;
                            }
                            else if (entity.Position.Z < Position.Z + this.Size.Z * 1 && !Input.PressingDown())
                            {
                                entity.Position.Z -= 1;
                            }
                        }
                    }
                    entity.Velocity.X = 0;
                }
            }
            else
            {
                // Centred box: its edges are Position ± Size*2, and the push puts the player's
                // centre at that edge plus entity.Size*2.
                if (xz == "z")
                {
                    if (entity.Position.Z > Position.Z)
                    {
                        // Example: centre Z 100 and Size.Z 8 give a box from 84 to 116. A player
                        // at Z 110 goes to 116 + entity.Size.Z*2, which is 124 when its Size.Z is
                        // 4.
                        entity.Position.Z = Position.Z + this.Size.Z * 2 + entity.Size.Z * 2;
                        if (PlayerSlideOff && Input.PressingUp())
                        {
                            // There is no dead zone here. Any offset from the centre picks a side,
                            // and a player exactly at Position.X falls into the else branch and
                            // drifts by -1 unless right is held.
                            if (entity.Position.X > Position.X && !Input.PressingLeft())
                            {
                                entity.Position.X += 1;
                            }
                            else if (!Input.PressingRight())
                            {
                                entity.Position.X -= 1;
                            }
                        }
                    }
                    else
                    {
                        entity.Position.Z = Position.Z - this.Size.Z * 2 - entity.Size.Z * 2;
                        if (PlayerSlideOff && Input.PressingDown())
                        {
                            if (entity.Position.X > Position.X && !Input.PressingLeft())
                            {
                                entity.Position.X += 1;
                            }
                            else if (!Input.PressingRight())
                            {
                                entity.Position.X -= 1;
                            }
                        }
                    }
                    entity.Velocity.Z = 0;
                }
                else if (xz == "x")
                {
                    if (entity.Position.X > Position.X)
                    {
                        entity.Position.X = Position.X + this.Size.X * 2 + entity.Size.X * 2;
                        if (PlayerSlideOff && Input.PressingLeft())
                        {
                            if (entity.Position.Z > Position.Z && !Input.PressingUp())
                            {
                                entity.Position.Z += 1;
                            }
                            else if (!Input.PressingDown())
                            {
                                entity.Position.Z -= 1;
                            }
                        }
                    }
                    else
                    {
                        entity.Position.X = Position.X - this.Size.X * 2 - entity.Size.X * 2;
                        if (PlayerSlideOff && Input.PressingRight())
                        {
                            if (entity.Position.Z > Position.Z && !Input.PressingUp())
                            {
                                entity.Position.Z += 1;
                            }
                            else if (!Input.PressingDown())
                            {
                                entity.Position.Z -= 1;
                            }
                        }
                    }
                    entity.Velocity.X = 0;
                }
            }
        }
        /// <summary>
        /// Same push-out as the player overload, minus the input-driven sliding; the enemy's half
        /// extent is taken as enem.Size*2.
        /// </summary>
        public virtual void onCollision(string xz, Enemy enem)
        {
            if (this.TwoDimentional)
            {
                if (xz == "z")
                {
                    // For a top-left-based box the side is chosen by the midpoint Position.Z +
                    // Size.Z*2, and the far edge is Position.Z + Size.Z*4.
                    if (enem.Position.Z > Position.Z + this.Size.Z * 2)
                    {
                        enem.Position.Z = Position.Z + this.Size.Z * 4 + enem.Size.Z * 2;
                    }
                    else
                    {
                        enem.Position.Z = Position.Z - enem.Size.Z * 2;
                    }
                    enem.Velocity.Z = 0;
                }
                else if (xz == "x")
                {
                    if (enem.Position.X > Position.X + this.Size.X * 2)
                    {
                        enem.Position.X = Position.X + this.Size.X * 4 + enem.Size.X * 2;
                    }
                    else
                    {
                        enem.Position.X = Position.X - enem.Size.X * 2;
                    }
                    enem.Velocity.X = 0;
                }
            }
            else
            {
                if (xz == "z")
                {
                    if (enem.Position.Z > Position.Z)
                    {
                        enem.Position.Z = Position.Z + this.Size.Z * 2 + enem.Size.Z * 2;
                    }
                    else
                    {
                        enem.Position.Z = Position.Z - this.Size.Z * 2 - enem.Size.Z * 2;
                    }
                    enem.Velocity.Z = 0;
                }
                else if (xz == "x")
                {
                    if (enem.Position.X > Position.X)
                    {
                        enem.Position.X = Position.X + this.Size.X * 2 + enem.Size.X * 2;
                    }
                    else
                    {
                        enem.Position.X = Position.X - this.Size.X * 2 - enem.Size.X * 2;
                    }
                    enem.Velocity.X = 0;
                }
            }
        }

        /// <summary>
        /// Identical rules to the Enemy overload, applied to another LevelObject, which is moved
        /// while this one stays put.
        /// </summary>
        public virtual void onCollision(string xz, LevelObject enem)
        {
            if (this.TwoDimentional)
            {
                if (xz == "z")
                {
                    if (enem.Position.Z > Position.Z + this.Size.Z * 2)
                    {
                        enem.Position.Z = Position.Z + this.Size.Z * 4 + enem.Size.Z * 2;
                    }
                    else
                    {
                        enem.Position.Z = Position.Z - enem.Size.Z * 2;
                    }
                    enem.Velocity.Z = 0;
                }
                else if (xz == "x")
                {
                    if (enem.Position.X > Position.X + this.Size.X * 2)
                    {
                        enem.Position.X = Position.X + this.Size.X * 4 + enem.Size.X * 2;
                    }
                    else
                    {
                        enem.Position.X = Position.X - enem.Size.X * 2;
                    }
                    enem.Velocity.X = 0;
                }
            }
            else
            {
                if (xz == "z")
                {
                    if (enem.Position.Z > Position.Z)
                    {
                        enem.Position.Z = Position.Z + this.Size.Z * 2 + enem.Size.Z * 2;
                    }
                    else
                    {
                        enem.Position.Z = Position.Z - this.Size.Z * 2 - enem.Size.Z * 2;
                    }
                    enem.Velocity.Z = 0;
                }
                else if (xz == "x")
                {
                    if (enem.Position.X > Position.X)
                    {
                        enem.Position.X = Position.X + this.Size.X * 2 + enem.Size.X * 2;
                    }
                    else
                    {
                        enem.Position.X = Position.X - this.Size.X * 2 - enem.Size.X * 2;
                    }
                    enem.Velocity.X = 0;
                }
            }
        }
        /// <summary>
        /// Grid_Collision values in this list block a whole 64×64 tile; codes 2–9 block only part
        /// of a tile, and any other positive value blocks nothing.
        /// </summary>
        public int[] CollisionInts = new int[] { 1, 17, 19, 21, 22, 25, 27, 31, 37, 40 };
        /// <summary>
        /// Empty hook, not called from this class.
        /// </summary>
        public virtual void HitSomething()
        {

        }

        /// <summary>
        /// Pushes this object out of solid tiles and Coll_Anims rectangles along X only, so
        /// Position.Z and Velocity.Z are left for CollisionZ. The object is treated as centred,
        /// with half width Size.X*2.
        /// </summary>
        public virtual void CollisionX()
        {
            // Dimension 0 bounds the row index i, which comes from Z, and dimension 1 bounds the
            // column index j, which comes from X.
            int horizontalBlocks = Game1.CurrentLevel.Grid_Collision.GetLength(0);
            int verticalBlocks = Game1.CurrentLevel.Grid_Collision.GetLength(1);
            // The scan covers the 3×3 tiles around the tile holding Position. Example: X 200 and Z
            // 70 give columns 2 to 4 and rows 0 to 2, because right and bottom are exclusive.
            int left = (int)(Position.X / 64) - 1;
            int right = (int)(Position.X / 64) + 2;
            int top = (int)(Position.Z / 64) - 1;
            int bottom = (int)(Position.Z / 64) + 2;
            // Clamping keeps the indexes inside the grid at the level edges, so the loops shrink
            // instead of throwing.
            if (left < 0)
            {
                left = 0;
            }
            if (right > verticalBlocks)
            {
                right = verticalBlocks;
            }
            if (top < 0)
            {
                top = 0;
            }
            if (bottom > horizontalBlocks)
            {
                bottom = horizontalBlocks;
            }
            // The rectangle is taken once, before any push, so every tile in this loop is tested
            // against the position the object had on entry.
            Rectangle rect = this.GetRectangle();
            for (int i = top; i < bottom; i++)
            {
                for (int j = left; j < right; j++)
                {
                    // Tiles with values of 0 or less are open ground and are skipped without
                    // building a rectangle.
                    if (Game1.CurrentLevel.Grid_Collision[i, j] > 0)
                    {
                        Rectangle tileRect = new Rectangle(j * 64, i * 64, 64, 64);
                        // Full block. The side is picked by the tile's horizontal midpoint.
                        // Example: column 3 spans 192 to 256, so X 230 (past 224) becomes 256 +
                        // Size.X*2, which is 272 for Size.X 8.
                        if (CollisionInts.Contains(Game1.CurrentLevel.Grid_Collision[i, j]))
                        {
                            tileRect = new Rectangle(j * 64, i * 64, 64, 64);
                            if (rect.Intersects(tileRect))
                            {
                                if (Position.X > j * 64 + 32)
                                {
                                    Position.X = j * 64 + 64 + Size.X * 2;
                                }
                                else
                                {
                                    Position.X = j * 64 - Size.X * 2;
                                }
                                this.Velocity.X = 0;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 2)
                        {
                            // Code 2 blocks the top half of the tile. It still spans the full
                            // width, so the X midpoint and edges match a full block.
                            tileRect = new Rectangle(j * 64, i * 64, 64, 32);
                            if (rect.Intersects(tileRect))
                            {
                                if (Position.X > j * 64 + 32)
                                {
                                    Position.X = j * 64 + 64 + Size.X * 2;
                                }
                                else
                                {
                                    Position.X = j * 64 - Size.X * 2;
                                }
                                this.Velocity.X = 0;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 3)
                        {
                            // Code 3 blocks the right half (j*64+32 to j*64+64), so the decision
                            // point moves to +48 and the left-side snap stops at +32.
                            tileRect = new Rectangle(j * 64 + 32, i * 64, 32, 64);
                            if (rect.Intersects(tileRect))
                            {
                                if (Position.X > j * 64 + 48)
                                {
                                    Position.X = j * 64 + 64 + Size.X * 2;
                                }
                                else
                                {
                                    Position.X = j * 64 + 32 - Size.X * 2;
                                }
                                this.Velocity.X = 0;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 4)
                        {
                            // Code 4 blocks the bottom half at full width, so X resolves like a
                            // full block.
                            tileRect = new Rectangle(j * 64, i * 64 + 32, 64, 32);
                            if (rect.Intersects(tileRect))
                            {
                                if (Position.X > j * 64 + 32)
                                {
                                    Position.X = j * 64 + 64 + Size.X * 2;
                                }
                                else
                                {
                                    Position.X = j * 64 - Size.X * 2;
                                }
                                this.Velocity.X = 0;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 5)
                        {
                            // Code 5 blocks the left half (j*64 to j*64+32), so the midpoint is
                            // +16 and the right-side snap lands at +32.
                            tileRect = new Rectangle(j * 64, i * 64, 32, 64);
                            if (rect.Intersects(tileRect))
                            {
                                if (Position.X > j * 64 + 16)
                                {
                                    Position.X = j * 64 + 32 + Size.X * 2;
                                }
                                else
                                {
                                    Position.X = j * 64 - Size.X * 2;
                                }
                                this.Velocity.X = 0;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 6)
                        {
                            // Codes 6 to 9 are quarter tiles: 6 top-left, 7 top-right, 8
                            // bottom-right, 9 bottom-left. Each uses the X midpoint and edges of
                            // its own half column.
                            tileRect = new Rectangle(j * 64, i * 64, 32, 32);
                            if (rect.Intersects(tileRect))
                            {
                                if (Position.X > j * 64 + 16)
                                {
                                    Position.X = j * 64 + 32 + Size.X * 2;
                                }
                                else
                                {
                                    Position.X = j * 64 - Size.X * 2;
                                }
                                this.Velocity.X = 0;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 7)
                        {
                            tileRect = new Rectangle(j * 64 + 32, i * 64, 32, 32);
                            if (rect.Intersects(tileRect))
                            {
                                if (Position.X > j * 64 + 48)
                                {
                                    Position.X = j * 64 + 64 + Size.X * 2;
                                }
                                else
                                {
                                    Position.X = j * 64 + 32 - Size.X * 2;
                                }
                                this.Velocity.X = 0;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 8)
                        {
                            tileRect = new Rectangle(j * 64 + 32, i * 64 + 32, 32, 32);
                            if (rect.Intersects(tileRect))
                            {
                                if (Position.X > j * 64 + 48)
                                {
                                    Position.X = j * 64 + 64 + Size.X * 2;
                                }
                                else
                                {
                                    Position.X = j * 64 + 32 - Size.X * 2;
                                }
                                this.Velocity.X = 0;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 9)
                        {
                            tileRect = new Rectangle(j * 64, i * 64 + 32, 32, 32);
                            if (rect.Intersects(tileRect))
                            {
                                if (Position.X > j * 64 + 16)
                                {
                                    Position.X = j * 64 + 32 + Size.X * 2;
                                }
                                else
                                {
                                    Position.X = j * 64 - Size.X * 2;
                                }
                                this.Velocity.X = 0;
                            }
                        }
                    }
                }
            }
            // The rectangle is refreshed here so the animated blockers are tested after the tile
            // pushes above have moved the object.
            rect = this.GetRectangle();
            // Coll_Anims holds extra blocking rectangles in the same world pixels as the grid,
            // resolved with the same midpoint rule.
            foreach (Rectangle r in Game1.CurrentLevel.Coll_Anims)
            {
                if (r.Intersects(rect))
                {
                    // r.Width / 2 is integer division, so for a width of 33 the midpoint is r.X +
                    // 16.
                    if (Position.X > r.X + r.Width / 2)
                    {
                        Position.X = r.Right + Size.X * 2;
                    }
                    else
                    {
                        Position.X = r.X - Size.X * 2;
                    }
                    this.Velocity.X = 0;
                }
            }
        }

        /// <summary>
        /// Mirror of CollisionX for the Z axis: rows take the place of columns, and each tile
        /// code's vertical extent sets the midpoint and the snap edges.
        /// </summary>
        public virtual void CollisionZ()
        {
            int horizontalBlocks = Game1.CurrentLevel.Grid_Collision.GetLength(0);
            int verticalBlocks = Game1.CurrentLevel.Grid_Collision.GetLength(1);
            int left = (int)(Position.X / 64) - 1;
            int right = (int)(Position.X / 64) + 2;
            int top = (int)(Position.Z / 64) - 1;
            int bottom = (int)(Position.Z / 64) + 2;
            if (left < 0)
            {
                left = 0;
            }
            if (right > verticalBlocks)
            {
                right = verticalBlocks;
            }
            if (top < 0)
            {
                top = 0;
            }
            if (bottom > horizontalBlocks)
            {
                bottom = horizontalBlocks;
            }
            Rectangle rect = this.GetRectangle();
            for (int i = top; i < bottom; i++)
            {
                for (int j = left; j < right; j++)
                {
                    if (Game1.CurrentLevel.Grid_Collision[i, j] > 0)
                    {
                        Rectangle tileRect = new Rectangle(j * 64, i * 64, 64, 64);
                        if (CollisionInts.Contains(Game1.CurrentLevel.Grid_Collision[i, j]))
                        {
                            tileRect = new Rectangle(j * 64, i * 64, 64, 64);
                            // Full block along Z. Example: row 2 spans 128 to 192, so Z 170 (past
                            // 160) becomes 192 + Size.Z*2.
                            if (rect.Intersects(tileRect))
                            {
                                if (Position.Z > i * 64 + 32)
                                {
                                    Position.Z = i * 64 + 64 + Size.Z * 2;
                                }
                                else
                                {
                                    Position.Z = i * 64 - Size.Z * 2;
                                }
                                this.Velocity.Z = 0;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 2)
                        {
                            // Code 2 blocks the top half, rows i*64 to i*64+32. Example: row 2
                            // spans 128 to 160 with its midpoint at 144, so Z 150 snaps to 160 +
                            // Size.Z*2.
                            tileRect = new Rectangle(j * 64, i * 64, 64, 32);
                            if (rect.Intersects(tileRect))
                            {
                                if (Position.Z > i * 64 + 16)
                                {
                                    Position.Z = i * 64 + 32 + Size.Z * 2;
                                }
                                else
                                {
                                    Position.Z = i * 64 - Size.Z * 2;
                                }
                                this.Velocity.Z = 0;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 3)
                        {
                            // Code 3 covers the full height of the tile, so Z resolves like a full
                            // block.
                            tileRect = new Rectangle(j * 64 + 32, i * 64, 32, 64);
                            if (rect.Intersects(tileRect))
                            {
                                if (Position.Z > i * 64 + 32)
                                {
                                    Position.Z = i * 64 + 64 + Size.Z * 2;
                                }
                                else
                                {
                                    Position.Z = i * 64 - Size.Z * 2;
                                }
                                this.Velocity.Z = 0;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 4)
                        {
                            // Code 4 blocks the bottom half: the midpoint is +48 and the upper
                            // snap stops at i*64+32.
                            tileRect = new Rectangle(j * 64, i * 64 + 32, 64, 32);
                            if (rect.Intersects(tileRect))
                            {
                                if (Position.Z > i * 64 + 48)
                                {
                                    Position.Z = i * 64 + 64 + Size.Z * 2;
                                }
                                else
                                {
                                    Position.Z = i * 64 + 32 - Size.Z * 2;
                                }
                                this.Velocity.Z = 0;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 5)
                        {
                            // Code 5 is also full height, so Z resolves like a full block.
                            tileRect = new Rectangle(j * 64, i * 64, 32, 64);
                            if (rect.Intersects(tileRect))
                            {
                                if (Position.Z > i * 64 + 32)
                                {
                                    Position.Z = i * 64 + 64 + Size.Z * 2;
                                }
                                else
                                {
                                    Position.Z = i * 64 - Size.Z * 2;
                                }
                                this.Velocity.Z = 0;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 6)
                        {
                            // The top quarters (6 and 7) use +16 as the midpoint with +32 as the
                            // lower edge; the bottom quarters (8 and 9) use +48 with +32 as the
                            // upper edge.
                            tileRect = new Rectangle(j * 64, i * 64, 32, 32);
                            if (rect.Intersects(tileRect))
                            {
                                if (Position.Z > i * 64 + 16)
                                {
                                    Position.Z = i * 64 + 32 + Size.Z * 2;
                                }
                                else
                                {
                                    Position.Z = i * 64 - Size.Z * 2;
                                }
                                this.Velocity.Z = 0;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 7)
                        {
                            tileRect = new Rectangle(j * 64 + 32, i * 64, 32, 32);
                            if (rect.Intersects(tileRect))
                            {
                                if (Position.Z > i * 64 + 16)
                                {
                                    Position.Z = i * 64 + 32 + Size.Z * 2;
                                }
                                else
                                {
                                    Position.Z = i * 64 - Size.Z * 2;
                                }
                                this.Velocity.Z = 0;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 8)
                        {
                            tileRect = new Rectangle(j * 64 + 32, i * 64 + 32, 32, 32);
                            if (rect.Intersects(tileRect))
                            {
                                if (Position.Z > i * 64 + 48)
                                {
                                    Position.Z = i * 64 + 64 + Size.Z * 2;
                                }
                                else
                                {
                                    Position.Z = i * 64 + 32 - Size.Z * 2;
                                }
                                this.Velocity.Z = 0;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 9)
                        {
                            tileRect = new Rectangle(j * 64, i * 64 + 32, 32, 32);
                            if (rect.Intersects(tileRect))
                            {
                                if (Position.Z > i * 64 + 48)
                                {
                                    Position.Z = i * 64 + 64 + Size.Z * 2;
                                }
                                else
                                {
                                    Position.Z = i * 64 + 32 - Size.Z * 2;
                                }
                                this.Velocity.Z = 0;
                            }
                        }
                    }
                }
            }
            // Refreshed for the same reason as in CollisionX: the tile pushes may have moved the
            // object.
            rect = this.GetRectangle();
            foreach (Rectangle r in Game1.CurrentLevel.Coll_Anims)
            {
                if (r.Intersects(rect))
                {
                    // r.Bottom is r.Y + r.Height, so a push down lands the centre one half extent
                    // below the blocker.
                    if (Position.Z > r.Y + r.Height / 2)
                    {
                        Position.Z = r.Bottom + Size.Z * 2;
                    }
                    else
                    {
                        Position.Z = r.Y - Size.Z * 2;
                    }
                    this.Velocity.Z = 0;
                }
            }
        }

        /// <summary>
        /// Moves this object, not the player, out of the player's rectangle along X.
        /// </summary>
        public virtual void PlayerCollisionX()
        {
            // No push happens while the player enters a door, plays the Fall animation, plays any
            // animation whose name contains "Flip_", or has a non-zero horseFlipTimer, so objects
            // don't shove against the player during those moves.
            if (!Game1.player.EnteringDoor && Game1.player.CurrentAnimation != Player.Animations.Fall && !Game1.player.CurrentAnimation.ToString().Contains("Flip_")
                && Game1.player.horseFlipTimer == 0)
            {
                Rectangle rect = this.GetRectangle();
                Rectangle playing = Game1.player.GetRectangle();
                if (rect.Intersects(playing))
                {
                    // Both bodies are treated as centred, so the gap between centres is Size.X*2 +
                    // player Size.X*2. If the X values are equal, the object goes to the left.
                    if (Position.X > Game1.player.Position.X)
                    {
                        Position.X = Game1.player.Position.X + Size.X*2 + Game1.player.Size.X*2;
                    }
                    else
                    {
                        Position.X = Game1.player.Position.X - Size.X * 2 - Game1.player.Size.X * 2;
                    }
                    this.Velocity.X = 0;
                }
            }
        }

        /// <summary>
        /// Same as PlayerCollisionX with the same guard, resolving along Z.
        /// </summary>
        public virtual void PlayerCollisionZ()
        {
            if (!Game1.player.EnteringDoor && Game1.player.CurrentAnimation != Player.Animations.Fall && !Game1.player.CurrentAnimation.ToString().Contains("Flip_")
                && Game1.player.horseFlipTimer == 0)
            {
                Rectangle rect = this.GetRectangle();
                Rectangle playing = Game1.player.GetRectangle();
                if (rect.Intersects(playing))
                {
                    if (Position.Z > Game1.player.Position.Z)
                    {
                        Position.Z = Game1.player.Position.Z + Size.Z*2 + Game1.player.Size.Z*2;
                    }
                    else
                    {
                        Position.Z = Game1.player.Position.Z - Size.Z * 2 - Game1.player.Size.Z * 2;
                    }
                    this.Velocity.Z = 0;
                }
            }
        }
        /// <summary>
        /// Empty by default; damage and damageType reach only subclasses that override it.
        /// </summary>
        public virtual void WeaponCollision(int damage, WeaponTypes damageType)
        {
        }
        /// <summary>
        /// Example: Position (100, y, 200) and Size (8, y, 4) give (84, 192, 32, 16) when centred
        /// and (100, 200, 32, 16) when TwoDimentional. Fractional parts are dropped before the
        /// multiply.
        /// </summary>
        public virtual Rectangle GetRectangle()
        {
            if (TwoDimentional)
            {
                return new Rectangle((int)this.Position.X, (int)this.Position.Z, (int)this.Size.X * 4, (int)this.Size.Z * 4);
            }
            else
            {
                return new Rectangle((int)this.Position.X - (int)this.Size.X * 2, (int)this.Position.Z - (int)this.Size.Z * 2, (int)this.Size.X * 4, (int)this.Size.Z * 4);
            }
        }

        /// <summary>
        /// Empty hooks; each subclass supplies its own per-frame logic and drawing.
        /// </summary>
        public virtual void Update(GameTime gameTime)
        {
        }
        public virtual void Draw(SpriteBatch spriteBatch)
        {
        }
        /// <summary>
        /// Draws the current frame at a given screen position, using a layer depth taken from the
        /// mouse rather than from the object.
        /// </summary>
        public virtual void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            // The depth is the camera centre Y less 360, plus the mouse's screen Y.
            float height = ((int)Game1.Camera.Center.Y - 360) + Input.MousePosition.Y;
            // When both Shift keys are held, the RightShift adjustment is applied to the value the
            // LeftShift line produced.
            if (Input.IsKeyDown(Keys.LeftShift))
            {
                height = height / 64 * 64;
            }
            if (Input.IsKeyDown(Keys.RightShift))
            {
                height = height / 64 * 64 + 32;
            }
            // Position is truncated to whole pixels. The source frame is TextureOffset with size
            // FrameSize, scaled around Center by Scale and flipped by Se, with no rotation.
            spriteBatch.Draw(Sprite, new Vector2((int)position.X, (int)position.Y), new Rectangle(TextureOffset.X, TextureOffset.Y, FrameSize.X, FrameSize.Y), Color.White, 0, Center, Scale, Se, height);
        }
        /// <summary>
        /// Empty hook for a separate lighting pass.
        /// </summary>
        public virtual void Draw_Lights(SpriteBatch spriteBatch)
        {
        }
        // Hammer, Player and Normal are older names for the player's sword hit, so they equal Sword.
        public enum WeaponTypes { Sword, Bomb, Arrow, Magic, Grapple, Boomerang, Hammer = Sword, Player = Sword, Normal = Sword}
        /// <summary>
        /// Angle 0 points to (0, -1), up on screen, and the angle grows clockwise, so π/2 gives (1,
        /// 0).
        /// </summary>
        public Vector2 AngleToVector(float angle)
        {
            return new Vector2((float)Math.Sin(angle), -(float)Math.Cos(angle));
        }
        /// <summary>
        /// Inverse of AngleToVector: (1, 0) gives π/2 and (0, -1) gives 0. The result lies between
        /// -π and π.
        /// </summary>
        public float VectorToAngle(Vector2 vector)
        {
            return (float)Math.Atan2(vector.X, -vector.Y);
        }
        /// <summary>
        /// A CameraOverrideObject with this IDNumber shows what this object sets off: the camera
        /// goes to it and the camera controller takes this IDNumber, for the caller to name the
        /// action. False when the room has none.
        /// </summary>
        protected bool FocusCameraOverride()
        {
            // The first matching CameraOverrideObject wins; any later one with the same IDNumber
            // is ignored.
            foreach (LevelObject o in Game1.CurrentLevel.LevelObjects)
            {
                if (o is CameraOverrideObject && o.IDNumber == IDNumber)
                {
                    // The camera target is the override's X–Z position, and that object's
                    // Velocity.X and Velocity.Y are passed as the next two arguments.
                    Game1.CamController.focusCameraOnTarget(new Vector2(o.Position.X, o.Position.Z), o.Velocity.X, o.Velocity.Y, false);
                    Game1.CamController.IDNumber = IDNumber;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Opens the walls and gates with this IDNumber (Chest_Small, SwitchLaser), the same
        /// hand-over as the switches: a CameraOverrideObject with this IDNumber lets the camera
        /// controller open them, otherwise they open here.
        /// </summary>
        protected void OpenWallsAndGates()
        {
            // The camera controller takes over here: its flags are set, and the walls and gates
            // are left untouched in this call.
            if (FocusCameraOverride())
            {
                Game1.CamController.OpenBoth = true;
                Game1.CamController.OnlyOpen = true;
                return;
            }
            // Every object with the same IDNumber except this one is checked, so a trigger never
            // opens itself.
            for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
            {
                if (Game1.CurrentLevel.LevelObjects[i].IDNumber == IDNumber && Game1.CurrentLevel.LevelObjects[i] != this)
                {
                    if (Game1.CurrentLevel.LevelObjects[i] is RaisingWall)
                    {
                        Game1.CurrentLevel.LevelObjects[i].Size.Y = 0;
                    }
                    else if (Game1.CurrentLevel.LevelObjects[i] is DoorGate)
                    {
                        // The shake only fires while the gate's Velocity.Y is non-zero, so calling
                        // this again for a gate already at 0 doesn't shake the camera again.
                        if (Game1.CurrentLevel.LevelObjects[i].Velocity.Y != 0) Game1.Camera.Shake(8, 0.96f);
                        Game1.CurrentLevel.LevelObjects[i].Velocity.Y = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Finishes any running tween, then forces Scale to 4 so every bounce starts from the
        /// default scale. It then tweens toward scaleTo, and Repeat with Reflect carries it back.
        /// </summary>
        public void bounce(float scaleTo, float time = 0.2f, int repeat = 1)
        {
            this.tweener.CancelAndComplete();
            this.Scale = 4f;
            this.tweener.Tween(this, new { Scale = scaleTo }, time, 0f).Repeat(repeat).Reflect();
        }

        /// <summary>
        /// Unlike bounce, this does not reset Scale, so the tween starts wherever the finished
        /// tween left it. The delay holds the start back.
        /// </summary>
        public void scaleThis(float scaleTo, float time, bool fadeOut = false, int repeat = 0, float delay = 0)
        {
            this.tweener.CancelAndComplete();
            if (fadeOut)
            {
                // With fadeOut, Alpha falls to 0 together with Scale, and the object is marked
                // dead only after the whole tween, repeats included, completes.
                this.tweener.Tween(this, new { Scale = scaleTo, Alpha = 0 }, time, delay).Repeat(repeat).Reflect().Ease(Ease.SineOut)
                    .OnComplete(delegate { this.Alive = false; });
            }
            else
            {
                this.tweener.Tween(this, new { Scale = scaleTo }, time, delay).Repeat(repeat).Reflect().Ease(Ease.SineOut);
            }
        }

        /// <summary>
        /// Measured on the X–Z plane from truncated positions, ignoring Y. Example: (3.7, y, 4.9)
        /// against a player at the origin becomes (3, 4), which gives 5.
        /// </summary>
        public virtual float GetDistanceToPlayer()
        {
            return Vector2.Distance(Game1.player.PositionV2(), this.PositionV2());
        }
        /// <summary>
        /// Only the position point is tested, not the rectangle, so a large object whose position
        /// lies off camera reports false even when part of it is in view.
        /// </summary>
        public virtual bool IsOnScreen()
        {
            return Game1.CamRect.Contains((int)this.Position.X, (int)this.Position.Z);
        }
    }
}
