/*
 * Defines a pushable level block that resolves its own collisions against the tile grid, the
 * level's animated collision rectangles and other level objects, and keeps the player pressed
 * against it. Update either slides the block once toward MoveToPosition and then locks it, or, for
 * Row 99, ties the block to a fisherman cut scene that removes it once it has been pulled far
 * enough. Collision is split by axis: CollisionX moves only the block's X and CollisionZ only its
 * Z, using Size.X * 2 and Size.Z * 2 as half-extents, and both reposition the player afterwards.
 * Draw chooses a 32-pixel or a 48-pixel sprite layout by Row.
 */
namespace BlossomTales2
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using System;
    using System.Linq;

    /// <summary>
    /// Positions use X for horizontal and Z for the vertical screen axis, and the tile grid uses
    /// 64-unit cells: grid row i covers Z from i * 64 and column j covers X from j * 64.
    /// </summary>
    public class DragableGeneric : LevelObject
    {
        /// <summary>
        /// While this is true, Update never moves the block; the automatic slide toward
        /// MoveToPosition begins only once it has been cleared.
        /// </summary>
        public bool Draggable;
        public bool Dragging;
        /// <summary>
        /// Update sets this when the block arrives at MoveToPosition, and it blocks any further
        /// sliding while it stays true.
        /// </summary>
        public bool Locked;
        /// <summary>
        /// Slide target, where X is compared with Position.X and Y stands for Position.Z.
        /// </summary>
        public Vector2 MoveToPosition = Vector2.Zero;

        public DragableGeneric(Vector3 position)
        {
            this.Name = "DragableGeneric";
            this.Position = position;
            // Size is in source pixels; the collision code uses Size.X * 2 = 32 and Size.Z * 2 =
            // 20 as the block's half-extents, which matches a 64-unit footprint at the 4x draw
            // scale.
            this.Size = new Vector3(16f, 16f, 10f);
            // Sprite origin in source pixels, 16 from the left and 23 from the top of the cell, so
            // the drawn cell is placed around the block's position rather than by its corner.
            this.Center = new Vector2(16f, 0x17);
            this.Collidable = true;
            this.Enemy_Collidable = true;
            this.Draggable = true;
            this.Breakable = true;
            // Only a starting value: Update sets Health to 100 at the end of every call.
            this.Health = 0x270f;
            this.PlayerSlideOff = false;
            this.IDNumber = 1;
            // A grid value in this list makes the whole 64-unit tile solid for the block. Values 2
            // to 9, none of which are listed, are treated as half or quarter tiles in CollisionX
            // and CollisionZ, and any other value is ignored.
            this.CollisionInts = new int[] { 1, 0x12, 0x13, 0x15, 0x16, 0x19, 0x1b, 30, 0x1f, 0x25, 40, 0x2b };
            // With the texture atlas, only the block's offset inside it is looked up, keyed by
            // Name plus ".png". Otherwise the sprite is loaded as its own texture and
            // TextureOffset is not set here.
            if (Game1.USE_TAOS)
            {
                this.TextureOffset = Game1.TextureOffsets[this.Name + ".png"];
            }
            else
            {
                this.Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + this.Name);
            }
        }


        public override void onCollision(string xz, Player entity)
        {
            base.onCollision(xz, entity);
        }

        public override void Update(GameTime gameTime)
        {
            // The slide runs only after Draggable has been cleared and before Locked is set, so it
            // plays once. Each frame it moves X and settles the player on X, then moves Z and
            // settles the player on Z, so each push acts on the axis that just moved.
            if (!this.Draggable && !this.Locked)
            {
                // A target more than 1 unit away is approached step by step. Within 1 unit, the
                // else branch snaps the block onto the target and locks it.
                if (Vector2.Distance(this.PositionV2(), this.MoveToPosition) > 1f)
                {
                    // The heading is taken from the target minus the current X and Z, with
                    // MoveToPosition.Y standing for Z. The step is the vector AngleToVector
                    // returns for that heading, scaled by 1.
                    float angle = VectorToAngle(new Vector2(this.MoveToPosition.X - this.Position.X, this.MoveToPosition.Y - this.Position.Z));
                    Vector2 step = AngleToVector(angle) * 1f;
                    this.Position.X += step.X;
                    Rectangle blockRect = this.GetRectangle();
                    Rectangle playerRect = Game1.player.GetRectangle();
                    // If the block now overlaps the player, the player is placed outside the
                    // block's rectangle on the side of its centre, Size.X * 2 of the player's own
                    // size past the edge. The moving block therefore shoves the player rather than
                    // passing through.
                    if (blockRect.Intersects(playerRect))
                    {
                        if (Game1.player.Position.X > this.Position.X)
                        {
                            Game1.player.Position.X = blockRect.Right + Game1.player.Size.X*2f;
                        }
                        else
                        {
                            Game1.player.Position.X = blockRect.Left - Game1.player.Size.X*2f;
                        }
                    }
                    // Z moves only after the X overlap is settled, and both rectangles are read
                    // again so the Z test sees the new X position.
                    this.Position.Z += step.Y;
                    blockRect = this.GetRectangle();
                    playerRect = Game1.player.GetRectangle();
                    // The same push on Z: a player whose Z is greater than the block's goes past
                    // the block's bottom edge, and any other player goes above its top edge.
                    if (blockRect.Intersects(playerRect))
                    {
                        if (Game1.player.Position.Z > this.Position.Z)
                        {
                            Game1.player.Position.Z = blockRect.Bottom + Game1.player.Size.Z*2f;
                        }
                        else
                        {
                            Game1.player.Position.Z = blockRect.Top - Game1.player.Size.Z*2f;
                        }
                    }
                }
                else
                {
                    // Snapping straight to the target ends the slide on exact coordinates, and the
                    // player is pushed out on each axis in the same way as during a step.
                    this.Position.X = this.MoveToPosition.X;
                    Rectangle blockRect = this.GetRectangle();
                    Rectangle playerRect = Game1.player.GetRectangle();
                    if (blockRect.Intersects(playerRect))
                    {
                        if (Game1.player.Position.X > this.Position.X)
                        {
                            Game1.player.Position.X = blockRect.Right + Game1.player.Size.X * 2f;
                        }
                        else
                        {
                            Game1.player.Position.X = blockRect.Left - Game1.player.Size.X * 2f;
                        }
                    }
                    this.Position.Z = this.MoveToPosition.Y;
                    blockRect = this.GetRectangle();
                    playerRect = Game1.player.GetRectangle();
                    if (blockRect.Intersects(playerRect))
                    {
                        if (Game1.player.Position.Z > this.Position.Z)
                        {
                            Game1.player.Position.Z = blockRect.Bottom + Game1.player.Size.Z * 2f;
                        }
                        else
                        {
                            Game1.player.Position.Z = blockRect.Top - Game1.player.Size.Z * 2f;
                        }
                    }
                    // From the next Update on, the slide branch is skipped.
                    this.Locked = true;
                }
            }
            // Row 99 marks the block used with the fisherman cut scene, and Draw skips it.
            if (this.Row == 99)
            {
                // Z is capped at 1152, which is 18 * 64, the top of tile row 18, so the block
                // cannot go beyond that line in the positive Z direction.
                if (this.Position.Z > (18f*64f))
                {
                    this.Position.Z = 18f * 64f;
                }

                // While the active cut scene is a CS_Fisherman, its fisherman is placed at the
                // block's position plus (8, 0, 4) on every frame, so the fisherman follows the
                // block.
                if
                (
                    Game1.CutSceneController != null
                    &&
                    Game1.CutSceneController is CS_Fisherman
                )
                {
                    ((CS_Fisherman)Game1.CutSceneController).fisherman.setPosition
                    (
                        Position + new Vector3(8f, 0f, 4f)
                    );
                    // Once Z falls below 1112, which is 40 units short of the 1152 cap, the cut
                    // scene is told the block was pulled back and the block is marked not alive.
                    // The cap alone cannot trigger this, because it only limits larger Z values.
                    if (Position.Z < 1112f)
                    {
                        ((CS_Fisherman)Game1.CutSceneController).pulledBack();
                        Alive = false;
                    }
                }
            }

            // This runs on every Update, whatever branch was taken. The 9999 from the constructor
            // therefore lasts only until the first frame, and any loss of Health is undone each
            // frame.
            this.Health = 100;
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Every row except 99 is drawn with the world X and Z truncated to whole pixels and a
            // depth of Position.Z + Zdepth.
            if (this.Row != 99)
            {
                // Rows 0 to 19 read 32x32 cells stacked down from TextureOffset; for example, Row
                // 3 reads from (X, Y + 96). Rows 20 and up read 48x48 cells from a column 32
                // pixels to the right; for example, Row 21 reads from (X + 32, Y + 48). Both
                // layouts are scaled 4x around Center.
                if (this.Row < 20)
                {
                    spriteBatch.Draw(this.Sprite, new Vector2((int)this.Position.X, (int)this.Position.Z), new Rectangle(this.TextureOffset.X, this.TextureOffset.Y + (this.Row * 32), 32, 32), Color.White, 0f, this.Center, 4f, SpriteEffects.None, this.Position.Z + this.Zdepth);
                }
                else
                {
                    spriteBatch.Draw(this.Sprite, new Vector2((int)this.Position.X, (int)this.Position.Z), new Rectangle(this.TextureOffset.X + 32, this.TextureOffset.Y + ((this.Row - 20) * 48), 48, 48), Color.White, 0f, this.Center, 4f, SpriteEffects.None, this.Position.Z + this.Zdepth);
                }
            }
        }

        /// <summary>
        /// Draws at the position argument instead of the object's own position.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            // In this overload the depth comes from the camera centre's Y minus 360 plus the mouse
            // Y, so it follows the cursor rather than the object's Z. The lines below rework this
            // value before it is passed to Draw.
            float z = (((int)Game1.Camera.Center.Y) - 360f) + Input.MousePosition.Y;
            if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
            {
                z = (z / 64f) * 64f;
            }
            z = (z / 4f) * 4f;
            // Reads the sprite from (0, Row * 32) of its region, without the 48px layout used for
            // rows 20 and up.
            spriteBatch.Draw(this.Sprite, new Vector2((int)position.X, (int)position.Y), new Rectangle(this.TextureOffset.X, this.TextureOffset.Y + this.Row * 0x20, 0x20, 0x20), Color.White, 0f, this.Center, 4f, SpriteEffects.None, z);
        }

        /// <summary>
        /// Pushes the block out along X only, in three passes: nearby grid tiles first, then the
        /// level's animated collision rectangles, then other level objects. Each pass starts from
        /// the X left by the one before it.
        /// </summary>
        public override void CollisionX()
        {
            // The search window is the block's own tile plus one tile on each side. For X = 130
            // and Z = 300, that gives columns 1 to 3 and rows 3 to 5, since the end bounds are
            // exclusive.
            int rows = Game1.CurrentLevel.Grid_Collision.GetLength(0);
            int columns = Game1.CurrentLevel.Grid_Collision.GetLength(1);
            int startColumn = (int)(this.Position.X / 64f) - 1;
            int endColumn = (int)(this.Position.X / 64f) + 2;
            int startRow = (int)(this.Position.Z / 64f) - 1;
            int endRow = (int)(this.Position.Z / 64f) + 2;
            // Clamping keeps the loops inside the grid at every edge; because the end bounds are
            // exclusive, capping them at the grid's length still reaches the last row and column.
            if (startColumn < 0)
            {
                startColumn = 0;
            }
            if (endColumn > columns)
            {
                endColumn = columns;
            }
            if (startRow < 0)
            {
                startRow = 0;
            }
            if (endRow > rows)
            {
                endRow = rows;
            }

            Rectangle solidRect;
            Rectangle blockRect = this.GetRectangle();
            for (int i = startRow; i < endRow; i++)
            {
                for (int j = startColumn; j < endColumn; j++)
                {
                    // A grid value of zero or less never blocks the block.
                    if (Game1.CurrentLevel.Grid_Collision[i, j] > 0)
                    {
                        if (this.CollisionInts.Contains<int>(Game1.CurrentLevel.Grid_Collision[i, j]))
                        {
                            // The block's rectangle is taken once before the scan and is not
                            // refreshed after a push. A block pushed out of one tile
                            // can therefore still be tested against its old spot for the rest of
                            // the scan.
                            solidRect = new Rectangle(j * 0x40, i * 0x40, 0x40, 0x40);
                            // For a full tile, the decision point is the tile's centre, j * 64 +
                            // 32. With j = 3, an X of 230 lies past 224, so X becomes 256 + 32 =
                            // 288, flush with the right edge plus the block's half-width.
                            // Otherwise X becomes 192 - 32 = 160.
                            if (blockRect.Intersects(solidRect))
                            {
                                if (this.Position.X > ((j * 0x40) + 0x20))
                                {
                                    this.Position.X = (((j * 0x40) + 0x40) + (this.Size.X * 2f));
                                    this.Velocity.X = 0f;
                                }
                                else
                                {
                                    this.Position.X = (j * 0x40) - (this.Size.X * 2f);
                                    this.Velocity.X = 0f;
                                }
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 2)
                        {
                            solidRect = new Rectangle(j * 0x40, i * 0x40, 0x40, 0x20);
                            if (blockRect.Intersects(solidRect))
                            {
                                if (this.Position.X > ((j * 0x40) + 0x20))
                                {
                                    this.Position.X = (((j * 0x40) + 0x40) + (this.Size.X * 2f));
                                    this.Velocity.X = 0f;
                                }
                                else
                                {
                                    this.Position.X = (j * 0x40) - (this.Size.X * 2f);
                                    this.Velocity.X = 0f;
                                }
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 3)
                        {
                            solidRect = new Rectangle((j * 0x40) + 0x20, i * 0x40, 0x20, 0x40);
                            if (blockRect.Intersects(solidRect))
                            {
                                if (this.Position.X > ((j * 0x40) + 0x30))
                                {
                                    this.Position.X = (((j * 0x40) + 0x40) + (this.Size.X * 2f));
                                    this.Velocity.X = 0f;
                                }
                                else
                                {
                                    this.Position.X = (((j * 0x40) + 0x20) - (this.Size.X * 2f));
                                    this.Velocity.X = 0f;
                                }
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 4)
                        {
                            solidRect = new Rectangle(j * 0x40, (i * 0x40) + 0x20, 0x40, 0x20);
                            if (blockRect.Intersects(solidRect))
                            {
                                if (this.Position.X > ((j * 0x40) + 0x20))
                                {
                                    this.Position.X = (((j * 0x40) + 0x40) + (this.Size.X * 2f));
                                    this.Velocity.X = 0f;
                                }
                                else
                                {
                                    this.Position.X = (j * 0x40) - (this.Size.X * 2f);
                                    this.Velocity.X = 0f;
                                }
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 5)
                        {
                            solidRect = new Rectangle(j * 0x40, i * 0x40, 0x20, 0x40);
                            if (blockRect.Intersects(solidRect))
                            {
                                if (this.Position.X > ((j * 0x40) + 0x10))
                                {
                                    this.Position.X = (((j * 0x40) + 0x20) + (this.Size.X * 2f));
                                    this.Velocity.X = 0f;
                                }
                                else
                                {
                                    this.Position.X = (j * 0x40) - (this.Size.X * 2f);
                                    this.Velocity.X = 0f;
                                }
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 6)
                        {
                            solidRect = new Rectangle(j * 0x40, i * 0x40, 0x20, 0x20);
                            if (blockRect.Intersects(solidRect))
                            {
                                if (this.Position.X > ((j * 0x40) + 0x10))
                                {
                                    this.Position.X = (((j * 0x40) + 0x20) + (this.Size.X * 2f));
                                    this.Velocity.X = 0f;
                                }
                                else
                                {
                                    this.Position.X = (j * 0x40) - (this.Size.X * 2f);
                                    this.Velocity.X = 0f;
                                }
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 7)
                        {
                            solidRect = new Rectangle((j * 0x40) + 0x20, i * 0x40, 0x20, 0x20);
                            if (blockRect.Intersects(solidRect))
                            {
                                if (this.Position.X > ((j * 0x40) + 0x30))
                                {
                                    this.Position.X = (((j * 0x40) + 0x40) + (this.Size.X * 2f));
                                    this.Velocity.X = 0f;
                                }
                                else
                                {
                                    this.Position.X = (((j * 0x40) + 0x20) - (this.Size.X * 2f));
                                    this.Velocity.X = 0f;
                                }
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 8)
                        {
                            solidRect = new Rectangle((j * 0x40) + 0x20, (i * 0x40) + 0x20, 0x20, 0x20);
                            if (blockRect.Intersects(solidRect))
                            {
                                if (this.Position.X > ((j * 0x40) + 0x30))
                                {
                                    this.Position.X = (((j * 0x40) + 0x40) + (this.Size.X * 2f));
                                    this.Velocity.X = 0f;
                                }
                                else
                                {
                                    this.Position.X = (((j * 0x40) + 0x20) - (this.Size.X * 2f));
                                    this.Velocity.X = 0f;
                                }
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 9)
                        {
                            solidRect = new Rectangle(j * 0x40, (i * 0x40) + 0x20, 0x20, 0x20);
                            if (blockRect.Intersects(solidRect))
                            {
                                if (this.Position.X > ((j * 0x40) + 0x10))
                                {
                                    this.Position.X = (((j * 0x40) + 0x20) + (this.Size.X * 2f));
                                    this.Velocity.X = 0f;
                                }
                                else
                                {
                                    this.Position.X = (j * 0x40) - (this.Size.X * 2f);
                                    this.Velocity.X = 0f;
                                }
                            }
                        }
                    }
                }
            }
            // The rectangle is refreshed so the animated rectangle pass sees the X the grid pass
            // produced.
            blockRect = this.GetRectangle();
            // Each overlapping animated rectangle pushes the block to the side of the rectangle's
            // centre that the block is on, then the player is set flush against the block.
            foreach (Rectangle animRect in Game1.CurrentLevel.Coll_Anims)
            {
                if (animRect.Intersects(blockRect))
                {
                    if (this.Position.X > (animRect.X + (animRect.Width / 2)))
                    {
                        this.Position.X = animRect.Right + (this.Size.X * 2f);
                    }
                    else
                    {
                        this.Position.X = animRect.X - (this.Size.X * 2f);
                    }
                    // The player's Direction picks the side. 1 puts the player at greater Z than
                    // the block, 3 at smaller Z, 4 to the right and 2 to the left, each offset by
                    // the block's and the player's half-extents added together. Any other value
                    // leaves the player where it is.
                    if (Game1.player.Direction == 1)
                    {
                        Game1.player.Position.Z = ((this.Position.Z + (this.Size.Z * 2f)) + (Game1.player.Size.Z * 2f));
                    }
                    if (Game1.player.Direction == 3)
                    {
                        Game1.player.Position.Z = ((this.Position.Z - (this.Size.Z * 2f)) - (Game1.player.Size.Z * 2f));
                    }
                    if (Game1.player.Direction == 4)
                    {
                        Game1.player.Position.X = ((this.Position.X + (this.Size.X * 2f)) + (Game1.player.Size.X * 2f));
                    }
                    if (Game1.player.Direction == 2)
                    {
                        Game1.player.Position.X = ((this.Position.X - (this.Size.X * 2f)) - (Game1.player.Size.X * 2f));
                    }
                }
            }
            blockRect = this.GetRectangle();
            // Other objects count as obstacles if they are Enemy_Collidable, a RaisingWall or a
            // CuttableGeneric, but not this block and not any SwitchHit. Doors whose Velocity.Y is
            // 3 or 4 are passed over, as are both chest types.
            foreach (LevelObject other in Game1.CurrentLevel.LevelObjects)
            {
                if (((other.Enemy_Collidable || (other is RaisingWall)) || (other is CuttableGeneric)) && ((other != this) && !(other is SwitchHit)))
                {
                    if ((!(other is Door) || ((other.Velocity.Y != 3f) && (other.Velocity.Y != 4f))) && (!(other is Chest) && !(other is Chest_Small)))
                    {
                        solidRect = other.GetRectangle();
                        if (solidRect.Intersects(blockRect))
                        {
                            // A TwoDimentional object is treated as having its Position at its
                            // left edge and a width of Size.X * 4. The side test therefore
                            // compares against that edge, and the block lands at Position.X +
                            // Size.X * 4 or at Position.X, offset by its own half-width. Other
                            // objects are treated as centred, with half-width Size.X * 2.
                            if (other.TwoDimentional)
                            {
                                if (this.Position.X > other.Position.X)
                                {
                                    this.Position.X = (other.Position.X + (other.Size.X * 4f)) + (this.Size.X * 2f);
                                }
                                else
                                {
                                    this.Position.X = (other.Position.X - (this.Size.X * 2f));
                                }
                            }
                            else if (this.Position.X > other.Position.X)
                            {
                                this.Position.X = (other.Position.X + (other.Size.X * 2f)) + (this.Size.X * 2f);
                            }
                            else
                            {
                                this.Position.X = (other.Position.X - (other.Size.X * 2f)) - (this.Size.X * 2f);
                            }
                            // After any push from another object, the player is snapped by
                            // Direction in the same way as in the animated rectangle pass.
                            if (Game1.player.Direction == 1)
                            {
                                Game1.player.Position.Z = ((this.Position.Z + (this.Size.Z * 2f)) + (Game1.player.Size.Z * 2f));
                            }
                            if (Game1.player.Direction == 3)
                            {
                                Game1.player.Position.Z = ((this.Position.Z - (this.Size.Z * 2f)) - (Game1.player.Size.Z * 2f));
                            }
                            if (Game1.player.Direction == 4)
                            {
                                Game1.player.Position.X = ((this.Position.X + (this.Size.X * 2f)) + (Game1.player.Size.X * 2f));
                            }
                            if (Game1.player.Direction == 2)
                            {
                                Game1.player.Position.X = ((this.Position.X - (this.Size.X * 2f)) - (Game1.player.Size.X * 2f));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors CollisionX on the Z axis, changing only Position.Z and Velocity.Z, with the same
        /// window, the same three passes and the same player snapping. The block's Z half-extent is
        /// Size.Z * 2, which is 20 with the constructor's size.
        /// </summary>
        public override void CollisionZ()
        {
            int rows = Game1.CurrentLevel.Grid_Collision.GetLength(0);
            int columns = Game1.CurrentLevel.Grid_Collision.GetLength(1);
            int startColumn = (int)(this.Position.X / 64f) - 1;
            int endColumn = (int)(this.Position.X / 64f) + 2;
            int startRow = (int)(this.Position.Z / 64f) - 1;
            int endRow = (int)(this.Position.Z / 64f) + 2;
            if (startColumn < 0)
            {
                startColumn = 0;
            }
            if (endColumn > columns)
            {
                endColumn = columns;
            }
            if (startRow < 0)
            {
                startRow = 0;
            }
            if (endRow > rows)
            {
                endRow = rows;
            }

            Rectangle solidRect;
            Rectangle blockRect = this.GetRectangle();
            for (int i = startRow; i < endRow; i++)
            {
                for (int j = startColumn; j < endColumn; j++)
                {
                    if (Game1.CurrentLevel.Grid_Collision[i, j] > 0)
                    {
                        if (this.CollisionInts.Contains<int>(Game1.CurrentLevel.Grid_Collision[i, j]))
                        {
                            solidRect = new Rectangle(j * 0x40, i * 0x40, 0x40, 0x40);
                            if (blockRect.Intersects(solidRect))
                            {
                                // Writes one console line for every overlapping full tile on each
                                // call.
                                Console.WriteLine("hitting drag obj collision");
                                // For a full tile on Z, the centre is i * 64 + 32. With i = 5, the
                                // tile spans 320 to 384, so a Z of 360 lies past 352 and becomes
                                // 384 + 20 = 404. Otherwise Z becomes 320 - 20 = 300.
                                if (this.Position.Z > ((i * 0x40) + 0x20))
                                {
                                    this.Position.Z = (((i * 0x40) + 0x40) + (this.Size.Z * 2f));
                                    this.Velocity.Z = 0f;
                                }
                                else
                                {
                                    this.Position.Z = (i * 0x40) - (this.Size.Z * 2f);
                                    this.Velocity.Z = 0f;
                                }
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 2)
                        {
                            solidRect = new Rectangle(j * 0x40, i * 0x40, 0x40, 0x20);
                            if (blockRect.Intersects(solidRect))
                            {
                                if (this.Position.Z > ((i * 0x40) + 0x10))
                                {
                                    this.Position.Z = (((i * 0x40) + 0x20) + (this.Size.Z * 2f));
                                    this.Velocity.Z = 0f;
                                }
                                else
                                {
                                    this.Position.Z = (i * 0x40) - (this.Size.Z * 2f);
                                    this.Velocity.Z = 0f;
                                }
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 3)
                        {
                            solidRect = new Rectangle((j * 0x40) + 0x20, i * 0x40, 0x20, 0x40);
                            if (blockRect.Intersects(solidRect))
                            {
                                if (this.Position.Z > ((i * 0x40) + 0x20))
                                {
                                    this.Position.Z = (((i * 0x40) + 0x40) + (this.Size.Z * 2f));
                                    this.Velocity.Z = 0f;
                                }
                                else
                                {
                                    this.Position.Z = (i * 0x40) - (this.Size.Z * 2f);
                                    this.Velocity.Z = 0f;
                                }
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 4)
                        {
                            solidRect = new Rectangle(j * 0x40, (i * 0x40) + 0x20, 0x40, 0x20);
                            if (blockRect.Intersects(solidRect))
                            {
                                if (this.Position.Z > ((i * 0x40) + 0x30))
                                {
                                    this.Position.Z = (((i * 0x40) + 0x40) + (this.Size.Z * 2f));
                                    this.Velocity.Z = 0f;
                                }
                                else
                                {
                                    this.Position.Z = ((i * 0x40) + 0x20) - (this.Size.Z * 2f);
                                    this.Velocity.Z = 0f;
                                }
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 5)
                        {
                            solidRect = new Rectangle(j * 0x40, i * 0x40, 0x20, 0x40);
                            if (blockRect.Intersects(solidRect))
                            {
                                if (this.Position.Z > ((i * 0x40) + 0x20))
                                {
                                    this.Position.Z = (((i * 0x40) + 0x40) + (this.Size.Z * 2f));
                                    this.Velocity.Z = 0f;
                                }
                                else
                                {
                                    this.Position.Z = (i * 0x40) - (this.Size.Z * 2f);
                                    this.Velocity.Z = 0f;
                                }
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 6)
                        {
                            solidRect = new Rectangle(j * 0x40, i * 0x40, 0x20, 0x20);
                            if (blockRect.Intersects(solidRect))
                            {
                                if (this.Position.Z > ((i * 0x40) + 0x10))
                                {
                                    this.Position.Z = (((i * 0x40) + 0x20) + (this.Size.Z * 2f));
                                    this.Velocity.Z = 0f;
                                }
                                else
                                {
                                    this.Position.Z = (i * 0x40) - (this.Size.Z * 2f);
                                    this.Velocity.Z = 0f;
                                }
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 7)
                        {
                            solidRect = new Rectangle((j * 0x40) + 0x20, i * 0x40, 0x20, 0x20);
                            if (blockRect.Intersects(solidRect))
                            {
                                if (this.Position.Z > ((i * 0x40) + 0x10))
                                {
                                    this.Position.Z = (((i * 0x40) + 0x20) + (this.Size.Z * 2f));
                                    this.Velocity.Z = 0f;
                                }
                                else
                                {
                                    this.Position.Z = (i * 0x40) - (this.Size.Z * 2f);
                                    this.Velocity.Z = 0f;
                                }
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 8)
                        {
                            solidRect = new Rectangle((j * 0x40) + 0x20, (i * 0x40) + 0x20, 0x20, 0x20);
                            if (blockRect.Intersects(solidRect))
                            {
                                if (this.Position.Z > ((i * 0x40) + 0x30))
                                {
                                    this.Position.Z = (((i * 0x40) + 0x40) + (this.Size.Z * 2f));
                                    this.Velocity.Z = 0f;
                                }
                                else
                                {
                                    this.Position.Z = ((i * 0x40) + 0x20) - (this.Size.Z * 2f);
                                    this.Velocity.Z = 0f;
                                }
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 9)
                        {
                            solidRect = new Rectangle(j * 0x40, (i * 0x40) + 0x20, 0x20, 0x20);
                            if (blockRect.Intersects(solidRect))
                            {
                                if (this.Position.Z > ((i * 0x40) + 0x30))
                                {
                                    this.Position.Z = (((i * 0x40) + 0x40) + (this.Size.Z * 2f));
                                    this.Velocity.Z = 0f;
                                }
                                else
                                {
                                    this.Position.Z = ((i * 0x40) + 0x20) - (this.Size.Z * 2f);
                                    this.Velocity.Z = 0f;
                                }
                            }
                        }
                    }
                }
            }
            // Refreshed after the grid pass. Animated rectangles push on Z around their vertical
            // centre, Y + Height / 2.
            blockRect = this.GetRectangle();
            foreach (Rectangle animRect in Game1.CurrentLevel.Coll_Anims)
            {
                if (animRect.Intersects(blockRect))
                {
                    if (this.Position.Z > (animRect.Y + (animRect.Height / 2)))
                    {
                        this.Position.Z = animRect.Bottom + (this.Size.Z * 2f);
                    }
                    else
                    {
                        this.Position.Z = animRect.Y - (this.Size.Z * 2f);
                    }
                    if (Game1.player.Direction == 1)
                    {
                        Game1.player.Position.Z = ((this.Position.Z + (this.Size.Z * 2f)) + (Game1.player.Size.Z * 2f));
                    }
                    if (Game1.player.Direction == 3)
                    {
                        Game1.player.Position.Z = ((this.Position.Z - (this.Size.Z * 2f)) - (Game1.player.Size.Z * 2f));
                    }
                    if (Game1.player.Direction == 4)
                    {
                        Game1.player.Position.X = ((this.Position.X + (this.Size.X * 2f)) + (Game1.player.Size.X * 2f));
                    }
                    if (Game1.player.Direction == 2)
                    {
                        Game1.player.Position.X = ((this.Position.X - (this.Size.X * 2f)) - (Game1.player.Size.X * 2f));
                    }
                }
            }
            blockRect = this.GetRectangle();
            // Uses the same obstacle filter as CollisionX.
            foreach (LevelObject other in Game1.CurrentLevel.LevelObjects)
            {
                if (((other.Enemy_Collidable || (other is RaisingWall)) || (other is CuttableGeneric)) && ((other != this) && !(other is SwitchHit)))
                {
                    if ((!(other is Door) || ((other.Velocity.Y != 3f) && (other.Velocity.Y != 4f))) && (!(other is Chest) && !(other is Chest_Small)))
                    {
                        solidRect = other.GetRectangle();
                        if (solidRect.Intersects(blockRect))
                        {
                            // For TwoDimentional objects, Position.Z is taken as the top edge and
                            // Size.Z * 4 as the height. Other objects are treated as centred, with
                            // half-height Size.Z * 2.
                            if (other.TwoDimentional)
                            {
                                if (this.Position.Z > other.Position.Z)
                                {
                                    this.Position.Z = (other.Position.Z + (other.Size.Z * 4f)) + (this.Size.Z * 2f);
                                }
                                else
                                {
                                    this.Position.Z = (other.Position.Z - (this.Size.Z * 2f)) + 0f;
                                }
                            }
                            else if (this.Position.Z > other.Position.Z)
                            {
                                this.Position.Z = (other.Position.Z + (other.Size.Z * 2f)) + (this.Size.Z * 2f) + 0f;
                            }
                            else
                            {
                                this.Position.Z = (other.Position.Z - (other.Size.Z * 2f)) - (this.Size.Z * 2f);
                            }
                            // Snaps the player by Direction, as in CollisionX.
                            if (Game1.player.Direction == 1)
                            {
                                Game1.player.Position.Z = ((this.Position.Z + (this.Size.Z * 2f)) + (Game1.player.Size.Z * 2f));
                            }
                            if (Game1.player.Direction == 3)
                            {
                                Game1.player.Position.Z = ((this.Position.Z - (this.Size.Z * 2f)) - (Game1.player.Size.Z * 2f));
                            }
                            if (Game1.player.Direction == 4)
                            {
                                Game1.player.Position.X = ((this.Position.X + (this.Size.X * 2f)) + (Game1.player.Size.X * 2f));
                            }
                            if (Game1.player.Direction == 2)
                            {
                                Game1.player.Position.X = ((this.Position.X - (this.Size.X * 2f)) - (Game1.player.Size.X * 2f));
                            }
                        }
                    }
                }
            }
        }
    }
}
