/*
 * A projectile that flies at a fixed height of 24 across the X/Z ground plane, hurts the player on
 * contact and disappears when it enters a fully solid tile. Update moves it by Velocity times
 * Game1.TimeDelta, tests it against the player's rectangle, and then reads
 * Game1.CurrentLevel.Grid_Collision at its own cell. Die guards on Alive, so its sound and
 * particle play only once per shot. Draw renders the sprite raised by its height, plus a flat
 * shadow on the ground. CollisionX and CollisionZ share one 64-unit grid scan and one set of shape
 * codes; each pushes the position out of solid shapes along one axis and sets Stopped.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class DummyArrow : Projectile
    {
        public int ignoreCollision;

        public Vector2 enemyOffset;

        /// <summary>
        /// Whatever position.Y is passed in, the height is forced to 24, so the sprite always
        /// floats the same distance above its shadow.
        /// </summary>
        public DummyArrow(Vector3 position, Vector3 velocity)
        {
            Size = new Point(4, 4);
            Position = position;
            Position.Y = 24f;
            Velocity = velocity;
            AttackPower = 3;
            // Rotation follows the launch direction. The X tests run first and return, so a
            // velocity of (5, 0, 5) turns by PiOver2 and the Z test is never reached. If no axis
            // has a speed above 3, or the shot moves toward negative Z, Rotation is not set here.
            if (velocity.X > 3f)
            {
                Rotation = MathHelper.PiOver2;
                return;
            }
            if (velocity.X < -3f)
            {
                Rotation = -MathHelper.PiOver2;
                return;
            }
            if (velocity.Z > 3f)
            {
                Rotation = MathHelper.Pi;
            }
        }

        public override void Update(GameTime gameTime)
        {
            // The whole velocity is scaled by TimeDelta, Y included, so a nonzero Velocity.Y would
            // move the shot away from the height set in the constructor.
            Position += Velocity * Game1.TimeDelta;
            if (GetRectangle().Intersects(Game1.player.GetRectangle()))
            {
                // Die runs first, and DamageMe is called whether or not the shield blocks.
                // Blocking only decides below whether DamageTimer is set.
                Die();
                Game1.player.DamageMe(Position, 0, 5f, false);
                var blocked = false;
                // A block needs a shield animation, meaning its name contains "Shield_", and a
                // facing that meets the shot. Direction 2 blocks shots moving toward negative X
                // faster than 1, 4 blocks positive X, and 1 blocks positive Z. A shot moving
                // toward negative Z matches none of these tests.
                if (Game1.player.CurrentAnimation.ToString().Contains("Shield_"))
                {
                    if (Game1.player.Direction == 2 && Velocity.X < -1f)
                    {
                        blocked = true;
                    }
                    if (Game1.player.Direction == 4 && Velocity.X > 1f)
                    {
                        blocked = true;
                    }
                    if (Game1.player.Direction == 1 && Velocity.Z > 1f)
                    {
                        blocked = true;
                    }
                    // While the active cutscene controller is a CS_Tent_Shield, each blocked hit
                    // adds one to its Total_Blocked counter.
                    if (blocked && Game1.CutSceneController != null && Game1.CutSceneController is CS_Tent_Shield)
                    {
                        var cutsceneController = (CS_Tent_Shield)Game1.CutSceneController;
                        cutsceneController.Total_Blocked++;
                    }
                }
                if (!blocked)
                {
                    // Only an unblocked hit sets the player's DamageTimer to 700.
                    Game1.player.DamageTimer = 700;
                }
            }
            // The row comes from Z and the column from X, each divided by the 64-unit tile size,
            // so X=150, Z=70 reads cell [1, 2]. Only code 1 ends the shot here; partial shapes 2
            // to 9 let it pass. The position must map to a cell inside the array, or indexing
            // throws IndexOutOfRangeException.
            if (Game1.CurrentLevel.Grid_Collision[(int)Position.Z / 64, (int)Position.X / 64] == 1)
            {
                Die();
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The sprite is drawn at (X, Z − Y), so height lifts it up the screen. The 13x21
            // tileset frame is rotated about (7, 10) at scale 4, and its layer depth grows with
            // Position.Z.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y),
                new Rectangle(672, 336, 13, 21), Color.White * Alpha, Rotation, new Vector2(7f, 10f), 4f, Se,
                Position.Z + 6f + Zdepth);
            // The shadow uses the same frame, tinted black at 30% and drawn at ground Z with a
            // fixed depth of 5 + Zdepth. It ignores both Y and Alpha.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z),
                new Rectangle(672, 336, 13, 21), Color.Black * 0.3f, Rotation, new Vector2(7f, 10f), 4f, Se,
                5f + Zdepth);
            // When Game1.SHOWCOLL is positive, a translucent aqua box of Size, scaled by 4 and
            // centred on the position, is drawn at depth 6003 as a debug overlay.
            if (Game1.SHOWCOLL > 0)
            {
                spriteBatch.Draw(Game1.square, new Vector2((int)Position.X, (int)Position.Z),
                    new Rectangle(0, 0, Size.X, Size.Y), Color.Aqua * 0.8f, 0f, new Vector2(Size.X / 2, Size.Y / 2),
                    4f, Se, 6003f);
            }
        }

        public override void Die()
        {
            // Update can call Die twice in one frame: once for the player hit and again for a
            // solid tile. This guard makes sure the "land" sound and the Giblet particle are
            // produced only once.
            if (Alive)
            {
                Game1.playSoundCue("land", Position);
                Alive = false;
                Game1.Particles.Add(new Giblet(Position, GetRandomVelocity(1, 4, 4, 8), 79, true, true, 1f));
            }
        }

        /// <summary>
        /// Resolves overlap with solid tiles along X only. It scans the 3x3 block of cells around
        /// the cell holding the position, clamped to the grid edges. For X=150, Z=70 the centre
        /// cell is row 1, column 2, so rows 0 to 2 and columns 1 to 3 are checked.
        /// </summary>
        public override void CollisionX()
        {
            var rows = Game1.CurrentLevel.Grid_Collision.GetLength(0);
            var columns = Game1.CurrentLevel.Grid_Collision.GetLength(1);
            // endColumn and endRow are exclusive loop bounds, hence the +2 against the −1 on the
            // start values.
            var startColumn = (int)(Position.X / 64f) - 1;
            var endColumn = (int)(Position.X / 64f) + 2;
            var startRow = (int)(Position.Z / 64f) - 1;
            var endRow = (int)(Position.Z / 64f) + 2;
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
            // An 8x8 box centred on the position is tested against each shape; at X=150 it spans
            // 146 to 154.
            var enemyRectangle = new Rectangle((int)Position.X - 4, (int)Position.Z - 4, 8, 8);
            for (var i = startRow; i < endRow; i++)
            {
                for (var j = startColumn; j < endColumn; j++)
                {
                    // Codes of 0 or less are open. Codes above 9 match no branch and are skipped
                    // as well.
                    if (Game1.CurrentLevel.Grid_Collision[i, j] <= 0)
                    {
                        continue;
                    }
                    // Each code marks a solid part of the 64x64 cell. 1 is the whole cell, 2 the
                    // top half, 3 the right half, 4 the bottom half and 5 the left half. 6 to 9
                    // are the top-left, top-right, bottom-right and bottom-left quarters, where
                    // top means smaller Z.
                    if (Game1.CurrentLevel.Grid_Collision[i, j] == 1)
                    {
                        var cellRect = new Rectangle(j * 64, i * 64, 64, 64);
                        if (!enemyRectangle.Intersects(cellRect))
                        {
                            continue;
                        }
                        // The shot snaps to whichever X edge of the solid part is nearer: right of
                        // the part's centre line it goes to the right edge, otherwise to the left
                        // edge. Stopped is set either way.
                        if (Position.X > j * 64 + 32)
                        {
                            Position.X = j * 64 + 64;
                            Stopped = true;
                        }
                        else
                        {
                            Position.X = j * 64;
                            Stopped = true;
                        }
                    }
                    else if (Game1.CurrentLevel.Grid_Collision[i, j] == 2)
                    {
                        var cellRect = new Rectangle(j * 64, i * 64, 64, 32);
                        if (!enemyRectangle.Intersects(cellRect))
                        {
                            continue;
                        }
                        if (Position.X > j * 64 + 32)
                        {
                            Position.X = j * 64 + 64;
                            Stopped = true;
                        }
                        else
                        {
                            Position.X = j * 64;
                            Stopped = true;
                        }
                    }
                    else if (Game1.CurrentLevel.Grid_Collision[i, j] == 3)
                    {
                        var cellRect = new Rectangle(j * 64 + 32, i * 64, 32, 64);
                        if (!enemyRectangle.Intersects(cellRect))
                        {
                            continue;
                        }
                        // Right-side shapes have their centre at j*64+48. For column 2 the solid
                        // part spans 160 to 192, so X=180 snaps to 192 and X=170 snaps to 160.
                        if (Position.X > j * 64 + 48)
                        {
                            Position.X = j * 64 + 64;
                            Stopped = true;
                        }
                        else
                        {
                            Position.X = j * 64 + 32;
                            Stopped = true;
                        }
                    }
                    else if (Game1.CurrentLevel.Grid_Collision[i, j] == 4)
                    {
                        var cellRect = new Rectangle(j * 64, i * 64 + 32, 64, 32);
                        if (!enemyRectangle.Intersects(cellRect))
                        {
                            continue;
                        }
                        if (Position.X > j * 64 + 32)
                        {
                            Position.X = j * 64 + 64;
                            Stopped = true;
                        }
                        else
                        {
                            Position.X = j * 64;
                            Stopped = true;
                        }
                    }
                    else if (Game1.CurrentLevel.Grid_Collision[i, j] == 5)
                    {
                        var cellRect = new Rectangle(j * 64, i * 64, 32, 64);
                        if (!enemyRectangle.Intersects(cellRect))
                        {
                            continue;
                        }
                        // Left-side shapes (5, 6, 9) use centre j*64+16 and edges j*64 and
                        // j*64+32.
                        if (Position.X > j * 64 + 16)
                        {
                            Position.X = j * 64 + 32;
                            Stopped = true;
                        }
                        else
                        {
                            Position.X = j * 64;
                            Stopped = true;
                        }
                    }
                    else if (Game1.CurrentLevel.Grid_Collision[i, j] == 6)
                    {
                        var cellRect = new Rectangle(j * 64, i * 64, 32, 32);
                        if (!enemyRectangle.Intersects(cellRect))
                        {
                            continue;
                        }
                        if (Position.X > j * 64 + 16)
                        {
                            Position.X = j * 64 + 32;
                            Stopped = true;
                        }
                        else
                        {
                            Position.X = j * 64;
                            Stopped = true;
                        }
                    }
                    else if (Game1.CurrentLevel.Grid_Collision[i, j] == 7)
                    {
                        var cellRect = new Rectangle(j * 64 + 32, i * 64, 32, 32);
                        if (!enemyRectangle.Intersects(cellRect))
                        {
                            continue;
                        }
                        if (Position.X > j * 64 + 48)
                        {
                            Position.X = j * 64 + 64;
                            Stopped = true;
                        }
                        else
                        {
                            Position.X = j * 64 + 32;
                            Stopped = true;
                        }
                    }
                    else if (Game1.CurrentLevel.Grid_Collision[i, j] == 8)
                    {
                        var cellRect = new Rectangle(j * 64 + 32, i * 64 + 32, 32, 32);
                        if (!enemyRectangle.Intersects(cellRect))
                        {
                            continue;
                        }
                        if (Position.X > j * 64 + 48)
                        {
                            Position.X = j * 64 + 64;
                            Stopped = true;
                        }
                        else
                        {
                            Position.X = j * 64 + 32;
                            Stopped = true;
                        }
                    }
                    else if (Game1.CurrentLevel.Grid_Collision[i, j] == 9)
                    {
                        var cellRect = new Rectangle(j * 64, i * 64 + 32, 32, 32);
                        if (!enemyRectangle.Intersects(cellRect))
                        {
                            continue;
                        }
                        if (Position.X > j * 64 + 16)
                        {
                            Position.X = j * 64 + 32;
                            Stopped = true;
                        }
                        else
                        {
                            Position.X = j * 64;
                            Stopped = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same neighbourhood scan and shape codes as CollisionX. Here the box is pushed
        /// along Z, comparing Position.Z with the vertical centre of each solid part.
        /// </summary>
        public override void CollisionZ()
        {
            var rows = Game1.CurrentLevel.Grid_Collision.GetLength(0);
            var columns = Game1.CurrentLevel.Grid_Collision.GetLength(1);
            var startColumn = (int)(Position.X / 64f) - 1;
            var endColumn = (int)(Position.X / 64f) + 2;
            var startRow = (int)(Position.Z / 64f) - 1;
            var endRow = (int)(Position.Z / 64f) + 2;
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
            var enemyRectangle = new Rectangle((int)Position.X - 4, (int)Position.Z - 4, 8, 8);
            for (var i = startRow; i < endRow; i++)
            {
                for (var j = startColumn; j < endColumn; j++)
                {
                    if (Game1.CurrentLevel.Grid_Collision[i, j] <= 0)
                    {
                        continue;
                    }
                    if (Game1.CurrentLevel.Grid_Collision[i, j] == 1)
                    {
                        var cellRect = new Rectangle(j * 64, i * 64, 64, 64);
                        if (!enemyRectangle.Intersects(cellRect))
                        {
                            continue;
                        }
                        // Past the centre the shot moves to the part's lower edge. Otherwise it is
                        // set to the upper edge and then moved 32 further toward +Z. For a full
                        // cell in row 3, Z=230 becomes 256, while Z=200 becomes 192 and then 224.
                        if (Position.Z > i * 64 + 32)
                        {
                            Position.Z = i * 64 + 64;
                            Stopped = true;
                        }
                        else
                        {
                            Position.Z = i * 64;
                            Stopped = true;
                            Position.Z += 32f;
                        }
                    }
                    else if (Game1.CurrentLevel.Grid_Collision[i, j] == 2)
                    {
                        var cellRect = new Rectangle(j * 64, i * 64, 64, 32);
                        if (!enemyRectangle.Intersects(cellRect))
                        {
                            continue;
                        }
                        // Top shapes (2, 6, 7) span i*64 to i*64+32 with centre i*64+16. Both
                        // branches finish at i*64+32, which is 224 for row 3.
                        if (Position.Z > i * 64 + 16)
                        {
                            Position.Z = i * 64 + 32;
                            Stopped = true;
                        }
                        else
                        {
                            Position.Z = i * 64;
                            Stopped = true;
                            Position.Z += 32f;
                        }
                    }
                    else if (Game1.CurrentLevel.Grid_Collision[i, j] == 3)
                    {
                        var cellRect = new Rectangle(j * 64 + 32, i * 64, 32, 64);
                        if (!enemyRectangle.Intersects(cellRect))
                        {
                            continue;
                        }
                        // Shapes 3 and 5 cover the full cell height, so they use the same Z centre
                        // and edges as code 1.
                        if (Position.Z > i * 64 + 32)
                        {
                            Position.Z = i * 64 + 64;
                            Stopped = true;
                        }
                        else
                        {
                            Position.Z = i * 64;
                            Stopped = true;
                            Position.Z += 32f;
                        }
                    }
                    else if (Game1.CurrentLevel.Grid_Collision[i, j] == 4)
                    {
                        var cellRect = new Rectangle(j * 64, i * 64 + 32, 64, 32);
                        if (!enemyRectangle.Intersects(cellRect))
                        {
                            continue;
                        }
                        // Bottom shapes (4, 8, 9) start at i*64+32 with centre i*64+48. Either
                        // branch ends at i*64+64.
                        if (Position.Z > i * 64 + 48)
                        {
                            Position.Z = i * 64 + 64;
                            Stopped = true;
                        }
                        else
                        {
                            Position.Z = i * 64 + 32;
                            Stopped = true;
                            Position.Z += 32f;
                        }
                    }
                    else if (Game1.CurrentLevel.Grid_Collision[i, j] == 5)
                    {
                        var cellRect = new Rectangle(j * 64, i * 64, 32, 64);
                        if (!enemyRectangle.Intersects(cellRect))
                        {
                            continue;
                        }
                        if (Position.Z > i * 64 + 32)
                        {
                            Position.Z = i * 64 + 64;
                            Stopped = true;
                        }
                        else
                        {
                            Position.Z = i * 64;
                            Stopped = true;
                            Position.Z += 32f;
                        }
                    }
                    else if (Game1.CurrentLevel.Grid_Collision[i, j] == 6)
                    {
                        var cellRect = new Rectangle(j * 64, i * 64, 32, 32);
                        if (!enemyRectangle.Intersects(cellRect))
                        {
                            continue;
                        }
                        if (Position.Z > i * 64 + 16)
                        {
                            Position.Z = i * 64 + 32;
                            Stopped = true;
                        }
                        else
                        {
                            Position.Z = i * 64;
                            Stopped = true;
                            Position.Z += 32f;
                        }
                    }
                    else if (Game1.CurrentLevel.Grid_Collision[i, j] == 7)
                    {
                        var cellRect = new Rectangle(j * 64 + 32, i * 64, 32, 32);
                        if (!enemyRectangle.Intersects(cellRect))
                        {
                            continue;
                        }
                        if (Position.Z > i * 64 + 16)
                        {
                            Position.Z = i * 64 + 32;
                            Stopped = true;
                        }
                        else
                        {
                            Position.Z = i * 64;
                            Stopped = true;
                            Position.Z += 32f;
                        }
                    }
                    else if (Game1.CurrentLevel.Grid_Collision[i, j] == 8)
                    {
                        var cellRect = new Rectangle(j * 64 + 32, i * 64 + 32, 32, 32);
                        if (!enemyRectangle.Intersects(cellRect))
                        {
                            continue;
                        }
                        if (Position.Z > i * 64 + 48)
                        {
                            Position.Z = i * 64 + 64;
                            Stopped = true;
                        }
                        else
                        {
                            Position.Z = i * 64 + 32;
                            Stopped = true;
                            Position.Z += 32f;
                        }
                    }
                    else if (Game1.CurrentLevel.Grid_Collision[i, j] == 9)
                    {
                        var cellRect = new Rectangle(j * 64, i * 64 + 32, 32, 32);
                        if (!enemyRectangle.Intersects(cellRect))
                        {
                            continue;
                        }
                        if (Position.Z > i * 64 + 48)
                        {
                            Position.Z = i * 64 + 64;
                            Stopped = true;
                        }
                        else
                        {
                            Position.Z = i * 64 + 32;
                            Stopped = true;
                            Position.Z += 32f;
                        }
                    }
                }
            }
        }
    }
}
