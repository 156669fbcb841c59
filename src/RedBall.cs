/*
 * A red ball that rolls and bounces. Update slows X and Z with friction, applies gravity and an
 * 80% floor bounce on Y, and, once the ball is low and near the player, removes it and hands the
 * player a held generic pickup. It moves one axis at a time, each step followed by this class's
 * own tile collision. CollisionX and CollisionZ test the same nine tile shapes, push the ball
 * clear, and reverse that axis's speed at 80%. Draw shows the ball raised by its height, plus a
 * dark copy at ground level.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Linq;

namespace BlossomTales2
{
    public class RedBall : LevelObject
    {
        /// <summary>
        /// Starts with the caller's velocity, which Update then slows to rest.
        /// </summary>
        public RedBall(Vector3 position, Vector3 velocity)
        {
            Name = "RedBall";
            Position = position;
            Velocity = velocity;
            Size = new Vector3(12f, 0f, 12f);
            Collidable = true;
        }
        public override void Init()
        {

        }
        /// <summary>
        /// Both callbacks are empty, so touching the player or an enemy does nothing here. Pickup
        /// is decided by distance in Update instead.
        /// </summary>
        public override void onCollision(string xz, Player entity)
        {
        }
        public override void onCollision(string xz, Enemy entity)
        {
        }
        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
            // Friction: each horizontal axis moves 0.1 × TimeDelta toward zero per update. Example
            // with TimeDelta 1: an X speed of 3 goes to 2.9, then 2.8, and so on.
            if (Velocity.X > 0)
            {
                Velocity.X -= 0.1f * Game1.TimeDelta;
            }
            if(Velocity.X < 0)
            {
                Velocity.X += 0.1f * Game1.TimeDelta;
            }
            if (Velocity.Z > 0)
            {
                Velocity.Z -= 0.1f * Game1.TimeDelta;
            }
            if (Velocity.Z < 0)
            {
                Velocity.Z += 0.1f * Game1.TimeDelta;
            }
            // Speeds inside ±0.2 snap to zero so friction cannot overshoot and leave the ball
            // jittering. Example with TimeDelta 1: 0.25 becomes 0.15 after friction, then 0 here.
            if (Velocity.Z > -0.2f && Velocity.Z < 0.2f)
            {
                Velocity.Z = 0;
            }
            if (Velocity.X > -0.2f && Velocity.X < 0.2f)
            {
                Velocity.X = 0;
            }
            // X is moved and resolved before Z, so a wall reflects only the axis that struck it.
            Position.X += Velocity.X;
            CollisionX();
            Position.Z += Velocity.Z;
            CollisionZ();
            // Gravity of 0.4 per update, applied only while the Y speed is above -5, so the
            // falling speed never gets lower than about -5.4.
            if (Velocity.Y > -5f)
            {
                Velocity.Y -= 0.4f;
            }
            Position.Y += Velocity.Y;
            // Floor bounce: Y is clamped to 0 and the vertical speed reversed at 80%. Example:
            // landing at -5 leaves at 4, and each later bounce is lower.
            if (Position.Y < 0)
            {
                Position.Y = 0;
                Velocity.Y *= -0.8f;
            }
            // Pickup needs the ball within 32 units of the player and under 4 units high, so a
            // ball still bouncing high is not taken.
            if (Vector2.Distance(Game1.player.PositionV2(), PositionV2()) < 32 && Position.Y < 4)
            {
                Alive = false;
                // The replacement is already held: it sits at the player's rounded X and Z, 48
                // units up, with Row 50, and with player contact and collision turned off.
                PickUpableGeneric newPick = new PickUpableGeneric(Game1.player.Position);
                newPick.Position = new Vector3((int)Game1.player.Position.X, 48, (int)Game1.player.Position.Z);
                newPick.Row = 50;
                newPick.PickedUp = true;
                newPick.CollWithPlayer = false;
                newPick.Collidable = false;
                // Puts the player in the lifting state, holding the new object.
                Game1.player.PickedUpObject = true;
                Game1.player.PickedObject = newPick;
                Game1.player.CurrentAnimation = Player.Animations.PickUp_Side;
                // Direction 1 gives the upward lift and 3 the downward one; any other value keeps
                // the side lift.
                if(Game1.player.Direction == 1)
                {
                    Game1.player.CurrentAnimation = Player.Animations.PickUp_Up;
                }
                if (Game1.player.Direction == 3)
                {
                    Game1.player.CurrentAnimation = Player.Animations.PickUp_Down;
                }
                // The lift starts at frame 2 with Timer at -100, and the player is stopped.
                Game1.player.Frame = 2;
                Game1.player.Timer = -100;
                Game1.player.Velocity = Vector3.Zero;
                // Added only after every player field is set, so the list receives an object
                // already marked as picked up.
                Game1.CurrentLevel.LevelObjects.Add(newPick);
            }

        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            // Ball cell from the master tileset, scaled 4 times and centred by the (16,16) origin.
            // Screen Y is Z minus height, so a bounce shows as rising, and depth follows Z.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(43 * 32, 592, 32, 32), Color.White, 0f, new Vector2(16, 16), 4f, SpriteEffects.None, Position.Z + Zdepth);
            // Dark copy at 30% black, drawn at ground Z without the height and at a fixed depth of
            // 7 plus Zdepth. The origin Y of 14 instead of 16 moves it 8 screen pixels lower (2
            // source pixels at scale 4).
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(43 * 32, 592, 32, 32), Color.Black * 0.3f, 0f, new Vector2(16, 16-2), new Vector2(4f, 4f), SpriteEffects.None, 7f + Zdepth);
        }
        /// <summary>
        /// Nothing is drawn through the positioned overload.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
        }

        /// <summary>
        /// Resolves overlaps along X only, against the tiles around the ball. For each non-zero
        /// tile, the solid part is built as a rectangle. If it meets the ball's rectangle, the ball
        /// is placed Size.X × 2, that is 24 units, beyond the side of that part nearer its centre,
        /// and the X speed is reversed at 80%.
        /// </summary>
        public override void CollisionX()
        {
            // Grid_Collision is indexed [row, column]: dimension 0 counts Z rows and dimension 1
            // counts X columns.
            int maxY = Game1.CurrentLevel.Grid_Collision.GetLength(0);
            int maxX = Game1.CurrentLevel.Grid_Collision.GetLength(1);

            // The window covers the ball's tile and one tile on each side, with right and down
            // exclusive. Example: X at 2.5 tiles gives columns 1 to 3. The clamps keep a ball in
            // column 0 from reaching index -1.
            int left = (int)(Position.X / Game1.TileSize) - 1;
            int right = (int)(Position.X / Game1.TileSize) + 2;
            int up = (int)(Position.Z / Game1.TileSize) - 1;
            int down = (int)(Position.Z / Game1.TileSize) + 2;

            if (left < 0) { left = 0; }
            if (right > maxX) { right = maxX; }
            if (up < 0) { up = 0; }
            if (down > maxY) { down = maxY; }

            Rectangle sideR = GetRectangle();

            for (int y = up; y < down; y++)
            {
                for (int x = left; x < right; x++)
                {
                    // Zero is open ground and is skipped.
                    if (Game1.CurrentLevel.Grid_Collision[y, x] > 0)
                    {
                        // The rectangle is refreshed before every tile, so each shape tests
                        // the position left by any earlier push this pass.
                        sideR = GetRectangle();
                        //Complelte Tile
                        if (CollisionInts.Contains(Game1.CurrentLevel.Grid_Collision[y, x]))
                        {
                            // Any value found in CollisionInts is handled here as a full tile,
                            // whatever its number, before the half and quarter cases below are
                            // checked.
                            Rectangle tileRectangle = new Rectangle(x * Game1.TileSize, y * Game1.TileSize, Game1.TileSize, Game1.TileSize);
                            if (sideR.Intersects(tileRectangle))
                            {
                                // The tile's vertical centre line picks the side. Example with a
                                // tile size of 32 at column 3 (96 to 128, centre 112): X 110 moves
                                // to 96 - 24 = 72, and X 120 moves to 128 + 24 = 152.
                                if (Position.X > x * Game1.TileSize + Game1.TileSize / 2)
                                {

                                    Position.X = x * Game1.TileSize + Game1.TileSize + Size.X * 2;
                                }
                                else
                                {
                                    Position.X = x * Game1.TileSize - Size.X * 2;
                                }
                                // Bounce and damp: an X speed of 5 becomes -4.
                                Velocity.X = Velocity.X * -0.8f;
                            }
                        }
                        //Cut block, upper
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 2)
                        {
                            // Value 2 is the upper half of the tile. It spans the full width, so
                            // in X it uses the tile centre and edges, like a full tile.
                            Rectangle tileRectangle = new Rectangle(x * Game1.TileSize, y * Game1.TileSize, Game1.TileSize, Game1.TileSize / 2);
                            if (sideR.Intersects(tileRectangle))
                            {
                                if (Position.X > x * Game1.TileSize + Game1.TileSize / 2)
                                {
                                    Position.X = x * Game1.TileSize + Game1.TileSize + Size.X * 2;
                                }
                                else
                                {
                                    Position.X = x * Game1.TileSize - Size.X * 2;
                                }
                                Velocity.X = Velocity.X * -0.8f;
                            }
                        }
                        //Cut block right
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 3)
                        {
                            // Value 3 is the right half. The split moves to three quarters across,
                            // and a ball on the left stops at the tile's midline minus 24.
                            Rectangle tileRectangle = new Rectangle(x * Game1.TileSize + Game1.TileSize / 2, y * Game1.TileSize, Game1.TileSize / 2, Game1.TileSize);
                            if (sideR.Intersects(tileRectangle))
                            {
                                if (Position.X > x * Game1.TileSize + 3 * Game1.TileSize / 4)
                                {
                                    Position.X = x * Game1.TileSize + Game1.TileSize + Size.X * 2;
                                }
                                else
                                {
                                    Position.X = x * Game1.TileSize + Game1.TileSize / 2 - Size.X * 2;
                                }
                                Velocity.X = Velocity.X * -0.8f;
                            }
                        }
                        //Lower Cut block 
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 4)
                        {
                            // Value 4 is the lower half. It spans the full width and resolves like
                            // a full tile in X.
                            Rectangle tileRectangle = new Rectangle(x * Game1.TileSize, y * Game1.TileSize + Game1.TileSize / 2, Game1.TileSize, Game1.TileSize / 2);
                            if (sideR.Intersects(tileRectangle))
                            {
                                if (Position.X > x * Game1.TileSize + Game1.TileSize / 2)
                                {
                                    Position.X = x * Game1.TileSize + Game1.TileSize + Size.X * 2;
                                }
                                else
                                {
                                    Position.X = x * Game1.TileSize - Size.X * 2;
                                }
                                Velocity.X = Velocity.X * -0.8f;
                            }
                        }
                        //Cut block, left
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 5)
                        {
                            // Value 5 is the left half. The split is one quarter across, and a
                            // ball on the right lands at the midline plus 24.
                            Rectangle tileRectangle = new Rectangle(x * Game1.TileSize, y * Game1.TileSize, Game1.TileSize / 2, Game1.TileSize);
                            if (sideR.Intersects(tileRectangle))
                            {
                                if (Position.X > x * Game1.TileSize + Game1.TileSize / 4)
                                {
                                    Position.X = x * Game1.TileSize + Game1.TileSize / 2 + Size.X * 2;
                                }
                                else
                                {
                                    Position.X = x * Game1.TileSize - Size.X * 2;
                                }
                                Velocity.X = Velocity.X * -0.8f;
                            }
                        }
                        //Quarter block, upper left
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 6)
                        {
                            // Quarter tiles take the X limits of the half they sit in: 6 and 9 use
                            // the left-half rules, 7 and 8 the right-half rules.
                            Rectangle tileRectangle = new Rectangle(x * Game1.TileSize, y * Game1.TileSize, Game1.TileSize / 2, Game1.TileSize / 2);
                            if (sideR.Intersects(tileRectangle))
                            {
                                if (Position.X > x * Game1.TileSize + Game1.TileSize / 4)
                                {
                                    Position.X = x * Game1.TileSize + Game1.TileSize / 2 + Size.X * 2;
                                }
                                else
                                {
                                    Position.X = x * Game1.TileSize - Size.X * 2;
                                }
                                Velocity.X = Velocity.X * -0.8f;
                            }
                        }
                        //Quarter block, upper right
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 7)
                        {
                            // Value 7, upper-right quarter: same X limits as value 3.
                            Rectangle tileRectangle = new Rectangle(x * Game1.TileSize + Game1.TileSize / 2, y * Game1.TileSize, Game1.TileSize / 2, Game1.TileSize / 2);
                            if (sideR.Intersects(tileRectangle))
                            {
                                if (Position.X > x * Game1.TileSize + 3 * Game1.TileSize / 4)
                                {
                                    Position.X = x * Game1.TileSize + Game1.TileSize + Size.X * 2;
                                }
                                else
                                {
                                    Position.X = x * Game1.TileSize + Game1.TileSize / 2 - Size.X * 2;
                                }
                                Velocity.X = Velocity.X * -0.8f;
                            }
                        }
                        //Quarter block, lower right
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 8)
                        {
                            // Value 8, lower-right quarter: same X limits as values 3 and 7.
                            Rectangle tileRectangle = new Rectangle(x * Game1.TileSize + Game1.TileSize / 2, y * Game1.TileSize + Game1.TileSize / 2, Game1.TileSize / 2, Game1.TileSize / 2);
                            if (sideR.Intersects(tileRectangle))
                            {
                                if (Position.X > x * Game1.TileSize + 3*Game1.TileSize /4)
                                {
                                    Position.X = x * Game1.TileSize + Game1.TileSize+ Size.X * 2;
                                }
                                else
                                {
                                    Position.X = x * Game1.TileSize + Game1.TileSize/2 - Size.X * 2;
                                }
                                Velocity.X = Velocity.X * -0.8f;
                            }
                        }
                        //Quarter block, lower left
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 9)
                        {
                            // Value 9, lower-left quarter: same X limits as values 5 and 6.
                            Rectangle tileRectangle = new Rectangle(x * Game1.TileSize, y * Game1.TileSize + Game1.TileSize / 2, Game1.TileSize / 2, Game1.TileSize / 2);
                            if (sideR.Intersects(tileRectangle))
                            {
                                if (Position.X > x * Game1.TileSize + 1 * Game1.TileSize / 4)
                                {
                                    Position.X = x * Game1.TileSize + Game1.TileSize / 2 + Size.X * 2;
                                }
                                else
                                {
                                    Position.X = x * Game1.TileSize - Size.X * 2;
                                }
                                Velocity.X = Velocity.X * -0.8f;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Mirror of CollisionX for the Z axis: same window and shapes, but the split point and
        /// targets come from each shape's vertical extent and Size.Z × 2. Only the Z speed is
        /// reversed.
        /// </summary>
        public override void CollisionZ()
        {
            int maxY = Game1.CurrentLevel.Grid_Collision.GetLength(0);
            int maxX = Game1.CurrentLevel.Grid_Collision.GetLength(1);

            int left = (int)(Position.X / Game1.TileSize) - 1;
            int right = (int)(Position.X / Game1.TileSize) + 2;
            int up = (int)(Position.Z / Game1.TileSize) - 1;
            int down = (int)(Position.Z / Game1.TileSize) + 2;

            if (left < 0) { left = 0; }
            if (right > maxX) { right = maxX; }
            if (up < 0) { up = 0; }
            if (down > maxY) { down = maxY; }

            Rectangle sideR = GetRectangle();

            for (int y = up; y < down; y++)
            {
                for (int x = left; x < right; x++)
                {
                    if (Game1.CurrentLevel.Grid_Collision[y, x] > 0)
                    {
                        sideR = GetRectangle();
                        //Complelte Tile
                        if (CollisionInts.Contains(Game1.CurrentLevel.Grid_Collision[y, x]))
                        {
                            // Full tile: split at the horizontal centre line. Example with a tile
                            // size of 32 at row 2 (64 to 96): Z 90 moves to 96 + 24 = 120, and Z
                            // 70 moves to 64 - 24 = 40.
                            Rectangle tileRectangle = new Rectangle(x * Game1.TileSize, y * Game1.TileSize, Game1.TileSize, Game1.TileSize);
                            if (sideR.Intersects(tileRectangle))
                            {
                                if (Position.Z > y * Game1.TileSize + Game1.TileSize / 2)
                                {
                                    Position.Z = y * Game1.TileSize + Game1.TileSize + Size.Z * 2;
                                }
                                else
                                {
                                    Position.Z = y * Game1.TileSize - Size.Z * 2;
                                }
                                Velocity.Z = Velocity.Z * -0.8f;
                            }
                        }
                        //Cut block, upper
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 2)
                        {
                            // Value 2, upper half: split one quarter down, and a ball below it
                            // lands at the midline plus 24. Example with a tile size of 32 at row
                            // 2: Z 75 is past 72, so Z becomes 80 + 24 = 104.
                            Rectangle tileRectangle = new Rectangle(x * Game1.TileSize, y * Game1.TileSize, Game1.TileSize, Game1.TileSize / 2);
                            if (sideR.Intersects(tileRectangle))
                            {
                                if (Position.Z > y * Game1.TileSize + Game1.TileSize / 4)
                                {
                                    Position.Z = y * Game1.TileSize + Game1.TileSize / 2 + Size.Z * 2;
                                }
                                else
                                {
                                    Position.Z = y * Game1.TileSize - Size.Z * 2;
                                }
                                Velocity.Z = Velocity.Z * -0.8f;
                            }
                        }
                        //Cut block, right
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 3)
                        {
                            // Value 3, right half, spans the full height, so in Z it behaves like
                            // a full tile.
                            Rectangle tileRectangle = new Rectangle((x * Game1.TileSize) + Game1.TileSize / 2, y * Game1.TileSize, Game1.TileSize / 2, Game1.TileSize);
                            if (sideR.Intersects(tileRectangle))
                            {
                                if (Position.Z > y * Game1.TileSize + Game1.TileSize / 2)
                                {
                                    Position.Z = y * Game1.TileSize + Game1.TileSize + Size.Z * 2;
                                }
                                else
                                {
                                    Position.Z = y * Game1.TileSize - Size.Z * 2;
                                }
                                Velocity.Z = Velocity.Z * -0.8f;
                            }
                        }
                        //Cut block, lower
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 4)
                        {
                            // Value 4, lower half: split three quarters down, and a ball above it
                            // stops at the midline minus 24.
                            Rectangle tileRectangle = new Rectangle(x*Game1.TileSize, y * Game1.TileSize + Game1.TileSize / 2, Game1.TileSize, Game1.TileSize / 2);
                            if (sideR.Intersects(tileRectangle))
                            {
                                if (Position.Z > y * Game1.TileSize + 3 * Game1.TileSize / 4)
                                {
                                    Position.Z = y * Game1.TileSize + Game1.TileSize + Size.Z * 2;
                                }
                                else
                                {
                                    Position.Z = y * Game1.TileSize + Game1.TileSize / 2 - Size.Z * 2;
                                }
                                Velocity.Z = Velocity.Z * -0.8f;
                            }
                        }
                        //Cut block, left
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 5)
                        {
                            // Value 5, left half, spans the full height and resolves like a full
                            // tile in Z.
                            Rectangle tileRectangle = new Rectangle(x * Game1.TileSize, y * Game1.TileSize, Game1.TileSize / 2, Game1.TileSize);
                            if (sideR.Intersects(tileRectangle))
                            {
                                if (Position.Z > y * Game1.TileSize + Game1.TileSize / 2)
                                {
                                    Position.Z = y * Game1.TileSize + Game1.TileSize + Size.Z * 2;
                                }
                                else
                                {
                                    Position.Z = y * Game1.TileSize - Size.Z * 2;
                                }
                                Velocity.Z = Velocity.Z * -0.8f;
                            }
                        }
                        //Quarter block, upper left
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 6)
                        {
                            // Upper quarters 6 and 7 use the upper-half Z limits of value 2.
                            Rectangle tileRectangle = new Rectangle(x * Game1.TileSize, y * Game1.TileSize, Game1.TileSize / 2, Game1.TileSize / 2);
                            if (sideR.Intersects(tileRectangle))
                            {
                                if (Position.Z > y * Game1.TileSize + Game1.TileSize / 4)
                                {
                                    Position.Z = y * Game1.TileSize + Game1.TileSize / 2 + Size.Z * 2;
                                }
                                else
                                {
                                    Position.Z = y * Game1.TileSize - Size.Z * 2;
                                }
                                Velocity.Z = Velocity.Z * -0.8f;
                            }
                        }
                        //Quarter block, upper right
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 7)
                        {
                            // Value 7 matches value 6 in Z; only its rectangle lies in the right
                            // half.
                            Rectangle tileRectangle = new Rectangle(x*Game1.TileSize + Game1.TileSize/2, y * Game1.TileSize, Game1.TileSize / 2, Game1.TileSize / 2);
                            if (sideR.Intersects(tileRectangle))
                            {
                                if (Position.Z > y * Game1.TileSize + Game1.TileSize / 4)
                                {
                                    Position.Z = y * Game1.TileSize + Game1.TileSize / 2 + Size.Z * 2;
                                }
                                else
                                {
                                    Position.Z = y * Game1.TileSize - Size.Z * 2;
                                }
                                Velocity.Z = Velocity.Z * -0.8f;
                            }
                        }
                        //Quarter block, lower right
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 8)
                        {
                            // Lower quarters 8 and 9 use the lower-half Z limits of value 4.
                            Rectangle tileRectangle = new Rectangle(x * Game1.TileSize + Game1.TileSize / 2, y * Game1.TileSize  + Game1.TileSize / 2, Game1.TileSize / 2, Game1.TileSize / 2);
                            if (sideR.Intersects(tileRectangle))
                            {
                                if (Position.Z > y * Game1.TileSize + 3 * Game1.TileSize / 4)
                                {
                                    Position.Z = y * Game1.TileSize + Game1.TileSize + Size.Z * 2;
                                }
                                else
                                {
                                    Position.Z = y * Game1.TileSize + Game1.TileSize / 2 - Size.Z * 2;
                                }
                                Velocity.Z = Velocity.Z * -0.8f;
                            }
                        }
                        //Quarter block, lower left
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 9)
                        {
                            // Value 9 matches value 8 in Z; only its rectangle lies in the left
                            // half.
                            Rectangle tileRectangle = new Rectangle(x * Game1.TileSize, y * Game1.TileSize + Game1.TileSize / 2, Game1.TileSize / 2, Game1.TileSize / 2);
                            if (sideR.Intersects(tileRectangle))
                            {
                                if (Position.Z > y * Game1.TileSize + 3 * Game1.TileSize / 4)
                                {
                                    Position.Z = y * Game1.TileSize + Game1.TileSize + Size.Z * 2;
                                }
                                else
                                {
                                    Position.Z = y * Game1.TileSize + Game1.TileSize / 2 - Size.Z * 2;
                                }
                                // Only Z is reversed and damped here; the X speed is left as it
                                // is.
                                Velocity.Z = Velocity.Z * -0.8f;
                            }
                        }
                    }
                }
            }
        }
    }
}
