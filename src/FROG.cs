/*
 * A small critter wanders around its spawn tile and flees when the player comes within 160 pixels.
 * Update runs a three-state machine. Idle counts Timer down in milliseconds. Walk hops through
 * animation cycles, drifting back toward home. RunToTree heads at speed 5 for a nearby collision
 * tile of value 0x15, or for a tree away from the player, and removes the frog on arrival. Init2
 * runs once from the first Update to move the spawn point onto a free tile. Draw picks the cell
 * from Frame and sorts by Z.
 */
namespace BlossomTales2
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;

    public class Frog : LevelObject
    {
        /// <summary>
        /// Current state; it defaults to Idle, so a new frog first waits out the Timer set in the
        /// constructor.
        /// </summary>
        private Animations animation;
        /// <summary>
        /// Walk cycles left before returning to Idle; one cycle ends each time Frame wraps past 10.
        /// </summary>
        private int SecondTimer;
        /// <summary>
        /// Home point: once the frog is farther than 130 pixels from it, a new walk heads back
        /// toward it. Init2 resets it after moving the spawn.
        /// </summary>
        private Vector3 startPosition;
        /// <summary>
        /// Flee target for tree runs. It is Vector2.Zero for a run to a 0x15 tile, which the tile
        /// test ends instead.
        /// </summary>
        private Vector2 treePosition;
        /// <summary>
        /// Set by Init2, so the spawn adjustment happens only once.
        /// </summary>
        private bool inited;

        public Frog(Vector3 position)
        {
            Name = "Frog";
            base.Position = position;
            this.startPosition = base.Position;
            base.Size = new Vector3(6f, 6f, 6f);
            base.FrameSize = new Point(12, 17);
            base.Center = new Vector2(6f, 14f);
            base.Zdepth = Game1.RandomFloat(0, 0x3e7, 1000f);
            base.Collidable = false;
            // The initial idle delay of 0–999 ms staggers when each frog first starts to walk.
            base.Timer = Game1.RandomNumber.Next(0x3e8);
            if (Game1.USE_TAOS)
            {
                TextureOffset = Game1.TextureOffsets[Name + ".png"];
            }
            else
            {
                base.Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
            }
        }

        /// <summary>
        /// Moves the spawn to a random spot inside its 64-pixel tile, then onto a free neighbour if
        /// the tile is blocked, or removes the frog. Example: X 150 snaps to 128 and gains 16–48,
        /// giving 144–176, still inside tile column 2.
        /// </summary>
        public void Init2(){
            this.inited = true;
            base.Position.X = (((int) base.Position.X) / 0x40) * 0x40;
            base.Position.X += Game1.RandomNumber.Next(0x10, 0x31);
            base.Position.Z = (((int) base.Position.Z) / 0x40) * 0x40;
            base.Position.Z += Game1.RandomNumber.Next(0x10, 0x31);
            int column = ((int) base.Position.X) / 0x40;
            int row = ((int) base.Position.Z) / 0x40;
            // Frogs on the outer ring of tiles are removed; this also keeps the ±1 neighbour
            // lookups below inside the grid.
            if (((column > 0) && (row > 0)) && ((column < (Game1.CurrentLevel.Width - 1)) && (row < (Game1.CurrentLevel.Height - 1))))
            {
                // A nonzero collision value counts as blocked. Neighbours are tried right, left,
                // below, then above, and the frog moves one whole tile to the first free one.
                if (Game1.CurrentLevel.Grid_Collision[row, column] != 0)
                {
                    if (Game1.CurrentLevel.Grid_Collision[row, column + 1] == 0)
                    {
                        base.Position.X += 64f;
                    }
                    else if (Game1.CurrentLevel.Grid_Collision[row, column - 1] == 0)
                    {
                        base.Position.X -= 64f;
                    }
                    else if (Game1.CurrentLevel.Grid_Collision[row + 1, column] == 0)
                    {
                        base.Position.Z += 64f;
                    }
                    else if (Game1.CurrentLevel.Grid_Collision[row - 1, column] == 0)
                    {
                        base.Position.Z -= 64f;
                    }
                    else
                    {
                        base.Alive = false;
                    }
                }
            }
            else
            {
                base.Alive = false;
            }
            // Wandering is anchored to the adjusted spot, not to the constructor position.
            this.startPosition = base.Position;
        }

        public override void Update(GameTime gameTime){
            // Deferred to the first update, so Init2 reads the level that is current at that time.
            if (!this.inited)
            {
                this.Init2();
            }
            if (this.animation == Animations.Idle)
            {
                // Elapsed milliseconds are scaled by TimeDelta; for example, 16 ms at TimeDelta 1
                // takes 16 off Timer.
                base.Timer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (base.Timer < 0)
                {
                    this.animation = Animations.Walk;
                    this.SecondTimer = Game1.RandomNumber.Next(1, 4);
                    // A random heading is replaced by the direction home once the frog is more
                    // than 130 pixels from startPosition, so walks keep drifting back.
                    float heading = Game1.RandomFloat(-314, 0x13a, 100f);
                    if (Vector2.Distance(new Vector2((int)Position.X, (int)Position.Z), new Vector2(startPosition.X, startPosition.Z)) > 130f)
                    {
                        heading = VectorToAngle(new Vector2(startPosition.X - Position.X, startPosition.Z - Position.Z));
                    }
                    // Walk speed is 1.5 on the X–Z ground plane; Y stays 0.
                    Vector2 direction = AngleToVector(heading) * 1.5f;
                    base.Velocity = new Vector3(direction.X, 0f, direction.Y);
                }
            }
            else if (this.animation == Animations.Walk)
            {
                base.Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                // Each time more than 80 ms has built up, the frame advances. Frame 7 is skipped,
                // so a cycle runs 0–6, then 8–10, then wraps to 0: ten frames.
                if (base.Timer > 80)
                {
                    base.Timer = 0;
                    base.Frame++;
                    if (base.Frame == 7)
                    {
                        base.Frame = 8;
                    }
                    if (base.Frame > 10)
                    {
                        base.Frame = 0;
                        this.SecondTimer--;
                        // After the last cycle the frog idles for 1000–1999 ms.
                        if (this.SecondTimer < 1)
                        {
                            this.animation = Animations.Idle;
                            base.Frame = 0;
                            base.Timer = Game1.RandomNumber.Next(0x3e8, 0x7d0);
                        }
                    }
                }
                // Position only changes on frames 2–5, which gives a hop. Each axis is moved, then
                // checked with the base collision on its own, X before Z.
                if ((base.Frame > 1) && (base.Frame < 6))
                {
                    base.Position.X += base.Velocity.X * Game1.TimeDelta;
                    this.CollisionX();
                    base.Position.Z += base.Velocity.Z * Game1.TimeDelta;
                    this.CollisionZ();
                }
                // Facing follows the sign of the X velocity; a zero X keeps the previous facing.
                if (base.Velocity.X < 0f)
                {
                    base.Se = SpriteEffects.FlipHorizontally;
                }
                else if (base.Velocity.X > 0f)
                {
                    this.Se = SpriteEffects.None;
                }
            }
            else if (this.animation == Animations.RunToTree)
            {
                base.Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (base.Timer > 80)
                {
                    base.Timer = 0;
                    base.Frame++;
                    if (base.Frame == 7)
                    {
                        base.Frame = 8;
                    }
                    if (base.Frame > 10)
                    {
                        // While fleeing, the cycle wraps to 1 rather than 0 and never ends by
                        // itself.
                        base.Frame = 1;
                    }
                }
                // There are no collision calls here, so a fleeing frog moves straight along its
                // velocity.
                if ((base.Frame > 1) && (base.Frame < 6))
                {
                    base.Position.X += base.Velocity.X * Game1.TimeDelta;
                    base.Position.Z += base.Velocity.Z * Game1.TimeDelta;
                }
                if (base.Velocity.X < 0f)
                {
                    Se = SpriteEffects.FlipHorizontally;
                }
                else if (base.Velocity.X > 0f)
                {
                    Se = SpriteEffects.None;
                }
                // On frames 8–10 the tile under the frog decides the outcome. A tile off the grid
                // removes it. Value 0x15 removes it with twenty splash squares and a ripple.
                if (base.Frame > 7)
                {
                    int column = ((int)base.Position.X) / 0x40;
                    int row = ((int)base.Position.Z) / 0x40;
                    if (((column > -1) && (row > -1)) && ((column < Game1.CurrentLevel.Width) && (row < Game1.CurrentLevel.Height)))
                    {
                        if (Game1.CurrentLevel.Grid_Collision[((int)base.Position.Z) / 0x40, ((int)base.Position.X) / 0x40] == 0x15)
                        {
                            Alive = false;
                            for (int i = 0; i < 20; i++)
                            {
                                int size = Game1.RandomNumber.Next(1, 3);
                                Game1.Particles.Add(new P_WaterSquare(Position + new Vector3(Game1.RandomNumber.Next(-8, 9), 0f, Game1.RandomNumber.Next(4, 8)), new Vector3(Game1.RandomNumber.Next(-3, 4), Game1.RandomNumber.Next(3, 6), Game1.RandomNumber.Next(2, 4)), new Vector3(size, 0f, size), Color.LightBlue));
                            }
                            Game1.Particles.Add(new WaterRipple(new Vector3(Position.X + 0f, 0f, Position.Z + 0f), 3, 4f));
                        }
                    }
                    else
                    {
                        Alive = false;
                    }
                }
                // Coming within 8 pixels of the tree target removes the frog. For a 0x15 run
                // treePosition is Vector2.Zero, so this test only matters near the origin.
                if (Vector2.Distance(PositionV2(), this.treePosition) < 8f)
                {
                    Alive = false;
                }
            }
            // The flee check runs on every update while the frog is not fleeing, including an
            // update in which Idle or Walk just changed state.
            if (this.animation != Animations.RunToTree)
            {
                float distance = Vector2.Distance(PositionV2(), Game1.player.PositionV2());
                if (distance < 160f)
                {
                    bool foundWater = false;
                    Point waterTile = Point.Zero;
                    // The search box starts as the 3x3 tiles around the frog, with exclusive ends
                    // clamped to the grid.
                    int startColumn = ((int)Position.X) / 0x40;
                    int startRow = ((int)Position.Z) / 0x40;
                    startColumn--;
                    startRow--;
                    int endColumn = startColumn + 3;
                    int endRow = startRow + 3;
                    if (startColumn < 0)
                    {
                        startColumn = 0;
                    }
                    if (endColumn > Game1.CurrentLevel.Width)
                    {
                        endColumn = Game1.CurrentLevel.Width;
                    }
                    if (startRow < 0)
                    {
                        startRow = 0;
                    }
                    if (endRow > Game1.CurrentLevel.Height)
                    {
                        endRow = Game1.CurrentLevel.Height;
                    }
                    // There are up to ten passes, and each widens the box one tile up/left and two
                    // down/right. For a frog in column 5 the columns scanned are 4–6, then 3–8,
                    // then 2–10, and finally −5–24 before clamping.
                    for (int j = 0; j < 10; j++)
                    {
                        // Rows are scanned top to bottom and columns left to right. The first 0x15
                        // tile in that order wins, not the nearest one; the breaks leave all three
                        // loops.
                        for (int k = startRow; k < endRow; k++)
                        {
                            for (int m = startColumn; m < endColumn; m++)
                            {
                                if (Game1.CurrentLevel.Grid_Collision[k, m] == 0x15)
                                {
                                    waterTile = new Point(m, k);
                                    foundWater = true;
                                    break;
                                }
                            }
                            if (foundWater)
                            {
                                break;
                            }
                        }
                        if (foundWater)
                        {
                            break;
                        }
                        startColumn--;
                        endColumn += 2;
                        if (startColumn < 0)
                        {
                            startColumn = 0;
                        }
                        if (endColumn > Game1.CurrentLevel.Width)
                        {
                            endColumn = Game1.CurrentLevel.Width;
                        }
                        startRow--;
                        endRow += 2;
                        if (startRow < 0)
                        {
                            startRow = 0;
                        }
                        if (endRow > Game1.CurrentLevel.Height)
                        {
                            endRow = Game1.CurrentLevel.Height;
                        }
                    }
                    if (foundWater)
                    {
                        Vector2 waterCentre = Vector2.Zero;
                        // Aims at the tile's centre: tile (3, 7) gives (224, 480).
                        waterCentre.X = (waterTile.X * 0x40) + 0x20;
                        waterCentre.Y = (waterTile.Y * 0x40) + 0x20;
                        float angle = VectorToAngle(new Vector2(waterCentre.X - Position.X, waterCentre.Y - Position.Z));
                        // Fleeing speed is 5, against 1.5 for walking.
                        Vector2 direction = AngleToVector(angle) * 5f;
                        Velocity = new Vector3(direction.X, 0f, direction.Y);
                        this.treePosition = Vector2.Zero;
                        this.animation = Animations.RunToTree;
                    }
                    if (!foundWater)
                    {
                        // Gives the player's quadrant as seen from the frog, with smaller Z as up:
                        // 1 right-up, 2 right-down, 3 left-down, 4 left-up. A tie on X counts as
                        // left and a tie on Z as down.
                        int playerQuadrant = 0;
                        if (Game1.player.Position.X > Position.X)
                        {
                            if (Game1.player.Position.Z < Position.Z)
                            {
                                playerQuadrant = 1;
                            }
                            else
                            {
                                playerQuadrant = 2;
                            }
                        }
                        else if (Game1.player.Position.Z < Position.Z)
                        {
                            playerQuadrant = 4;
                        }
                        else
                        {
                            playerQuadrant = 3;
                        }
                        int bestTree = -1;
                        // Reused as the best distance found so far, so trees 10000 or more pixels
                        // away are never chosen.
                        distance = 10000f;
                        Vector2 treeBase = Vector2.Zero;
                        for (int n = 0; n < Game1.CurrentLevel.Animations.Count; n++)
                        {
                            // Any level animation whose name contains "tree", in any letter case,
                            // is a candidate.
                            if (Game1.CurrentLevel.Animations[n].name.ToLower().Contains("tree"))
                            {
                                // The target point comes from the animation's position and size:
                                // position (100, 200), width 32 and height 48 give (164, 328).
                                treeBase.X = Game1.CurrentLevel.Animations[n].position.X + (Game1.CurrentLevel.Animations[n].width * 2);
                                treeBase.Y = Game1.CurrentLevel.Animations[n].position.Y + (Game1.CurrentLevel.Animations[n].height * 4) - 64f;
                                // A tree qualifies unless it lies in the player's quadrant. For
                                // quadrant 1 it is skipped only when it is both at or right of the
                                // frog and at or above it.
                                if ((playerQuadrant == 1) && ((treeBase.X < Position.X) || (treeBase.Y > Position.Z)))
                                {
                                    float treeDistance = Vector2.Distance(PositionV2(), treeBase);
                                    if (treeDistance < distance)
                                    {
                                        distance = treeDistance;
                                        bestTree = n;
                                    }
                                }
                                else if ((playerQuadrant == 2) && ((treeBase.X < Position.X) || (treeBase.Y < Position.Z)))
                                {
                                    float treeDistance = Vector2.Distance(PositionV2(), treeBase);
                                    if (treeDistance < distance)
                                    {
                                        distance = treeDistance;
                                        bestTree = n;
                                    }
                                }
                                else if ((playerQuadrant == 3) && ((treeBase.X > Position.X) || (treeBase.Y < Position.Z)))
                                {
                                    float treeDistance = Vector2.Distance(PositionV2(), treeBase);
                                    if (treeDistance < distance)
                                    {
                                        distance = treeDistance;
                                        bestTree = n;
                                    }
                                }
                                else if ((playerQuadrant == 4) && ((treeBase.X > Position.X) || (treeBase.Y > Position.Z)))
                                {
                                    float treeDistance = Vector2.Distance(PositionV2(), treeBase);
                                    if (treeDistance < distance)
                                    {
                                        distance = treeDistance;
                                        bestTree = n;
                                    }
                                }
                            }
                        }
                        // With no candidate the frog keeps its state and searches again on the
                        // next update.
                        if (bestTree != -1)
                        {
                            // Recomputed because treeBase still holds the values of the last tree
                            // examined, not the best one.
                            treeBase.X = Game1.CurrentLevel.Animations[bestTree].position.X + (Game1.CurrentLevel.Animations[bestTree].width * 2);
                            treeBase.Y = Game1.CurrentLevel.Animations[bestTree].position.Y + (Game1.CurrentLevel.Animations[bestTree].height * 4) - 64f;
                            float angle = VectorToAngle(new Vector2(treeBase.X - Position.X, treeBase.Y - Position.Z));
                            Vector2 direction = AngleToVector(angle) * 5f;
                            Velocity = new Vector3(direction.X, 0f, direction.Y);
                            this.treePosition = treeBase;
                            this.animation = Animations.RunToTree;
                        }
                    }
                }
            }
            // Being more than one tile beyond any level edge removes the frog, whatever its state.
            if ((((base.Position.X < -64f) || (base.Position.X > ((Game1.CurrentLevel.Width * 0x40) + 0x40))) || (base.Position.Z < -64f)) || (base.Position.Z > ((Game1.CurrentLevel.Height * 0x40) + 0x40)))
            {
                base.Alive = false;
            }
        }

        public override void Draw(SpriteBatch spriteBatch){
            // Screen Y is Z minus the height Y; the layer depth is Z plus the frog's random
            // Zdepth, so frogs sort by ground position.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y + Row * FrameSize.Y, FrameSize.X, FrameSize.Y), Color.White, 0f, Center, Scale, Se, Position.Z + Zdepth);
        }

        /// <summary>
        /// States of the Update machine; Idle is the default value.
        /// </summary>
        private enum Animations
        {
            Idle,
            Walk,
            RunToTree
        }
    }
}
