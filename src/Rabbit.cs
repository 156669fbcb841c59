/*
 * An ambient rabbit that idles, hops around its start point, and flees into a tree when the player
 * comes near; it is removed when it reaches the tree or leaves the map. Its first Update calls
 * Init2, which places it at a random spot inside its 64-pixel tile. If that tile is blocked, Init2
 * moves it to a free neighbouring tile or removes it. After that, Update runs a three-state
 * machine: Idle counts down, Walk plays a few hop cycles in one direction, and RunToTree heads
 * straight for a tree. Position changes only on frames 2 to 4, so the sprite hops rather than
 * slides.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class Rabbit : LevelObject
    {
        private enum Animations
        {
            Idle,
            Walk,
            RunToTree
        }

        Animations animation;

        /// <summary>
        /// Number of seven-frame walk cycles left before returning to Idle; each walk starts with
        /// 3, 4 or 5.
        /// </summary>
        int SecondTimer;

        /// <summary>
        /// Home point, reset by Init2 after repositioning. A walk that starts more than 130 pixels
        /// from it heads back toward it.
        /// </summary>
        Vector3 startPosition;

        /// <summary>
        /// Target point in X/Z chosen when fleeing. Once the rabbit is within 8 pixels of it, the
        /// rabbit is removed.
        /// </summary>
        Vector2 treePosition;

        bool inited;

        public Rabbit(Vector3 position)
        {
            this.Name = "Rabbit";
            this.Position = position;
            this.startPosition = this.Position;

            this.Size = new Vector3(6, 6, 6);
            this.FrameSize = new Point(16, 15);
            this.Center = new Vector2(8, 12);

            this.Zdepth = Game1.RandomFloat(0, 999, 1000);
            this.Collidable = false;

            // An initial idle countdown of 0 to 199 ms staggers when rabbits first start walking.
            this.Timer = Game1.RandomNumber.Next(200);

            if (Game1.USE_TAOS)
                this.TextureOffset = Game1.TextureOffsets[this.Name + ".png"];
            else this.Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + this.Name);
        }

        public void Init2()
        {
            inited = true;

            // Snaps to the 64-pixel grid and adds 16 to 48 pixels, since Next's upper bound 49 is
            // exclusive. For example, X 200 becomes 192 plus 16..48, a value from 208 to 240.
            Position.X = (int)Position.X / 64 * 64 + Game1.RandomNumber.Next(16, 49);
            Position.Z = (int)Position.Z / 64 * 64 + Game1.RandomNumber.Next(16, 49);

            int grid_x = (int)Position.X / 64;
            int grid_y = (int)Position.Z / 64;

            // Border tiles count as outside, which also keeps the neighbour lookups below inside
            // the grid; a rabbit there is removed. Grid_Collision is indexed [grid_y, grid_x].
            if (grid_x > 0 && grid_y > 0 && grid_x < Game1.CurrentLevel.Width - 1 && grid_y < Game1.CurrentLevel.Height - 1)
            {
                // On a blocked tile, the rabbit moves one tile right, left, down or up, taking the
                // first free one in that order. If all four neighbours are blocked, it is removed.
                if (Game1.CurrentLevel.Grid_Collision[grid_y, grid_x] != 0)
                {
                    if (Game1.CurrentLevel.Grid_Collision[grid_y, grid_x + 1] == 0)
                    {
                        Position.X += 64;
                    }
                    else if (Game1.CurrentLevel.Grid_Collision[grid_y, grid_x - 1] == 0)
                    {
                        Position.X -= 64;
                    }
                    else if (Game1.CurrentLevel.Grid_Collision[grid_y + 1, grid_x] == 0)
                    {
                        Position.Z += 64;
                    }
                    else if (Game1.CurrentLevel.Grid_Collision[grid_y - 1, grid_x] == 0)
                    {
                        Position.Z -= 64;
                    }
                    else
                    {
                        Alive = false;
                    }
                }
            }
            else
            {
                Alive = false;
            }

            // The adjusted position becomes the home point used by Walk.
            startPosition = Position;
        }

        public override void Update(GameTime gameTime)
        {
            if (!inited) Init2();

            if (animation == Animations.Idle)
            {
                this.Timer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Timer < 0)
                {
                    this.animation = Animations.Walk;
                    this.SecondTimer = Game1.RandomNumber.Next(3, 6);

                    // A random heading is picked. If the rabbit is more than 130 pixels from home,
                    // it is replaced by the angle toward startPosition, which keeps wandering near
                    // home.
                    float rotation = Game1.RandomFloat(-314, 314, 100);

                    if (Vector2.Distance(new Vector2((int)this.PositionV2().X, (int)this.PositionV2().Y), new Vector2(startPosition.X, startPosition.Z)) > 130)
                    {
                        rotation = VectorToAngle(new Vector2(startPosition.X - this.PositionV2().X, startPosition.Z - this.PositionV2().Y));
                    }

                    // Walk speed is 1.5 per step, with Y left at 0.
                    Vector2 vel = AngleToVector(rotation) * 1.5f;
                    Velocity = new Vector3(vel.X, 0, vel.Y);
                }
            }
            else if (this.animation == Animations.Walk)
            {
                this.Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                // Frames 0 to 6 advance every 80+ ms, and each wrap to 0 uses up one walk cycle.
                // After the last cycle, the rabbit idles for 1000 to 1999 ms.
                if (this.Timer > 80)
                {
                    this.Timer = 0;
                    this.Frame++;
                    if (Frame > 6)
                    {
                        Frame = 0;
                        this.SecondTimer--;
                        if (this.SecondTimer < 1)
                        {
                            this.animation = Animations.Idle;
                            this.Frame = 0;
                            this.Timer = Game1.RandomNumber.Next(1000, 2000);
                        }
                    }
                }

                // X and Z move only on frames 2 to 4. Each axis is moved and checked with its own
                // collision call right after the move.
                if (Frame > 1 && Frame < 5)
                {
                    this.Position.X += this.Velocity.X * Game1.TimeDelta;
                    this.CollisionX();

                    this.Position.Z += this.Velocity.Z * Game1.TimeDelta;
                    this.CollisionZ();
                }

                // Facing follows the sign of Velocity.X; a zero value keeps the previous facing.
                if (this.Velocity.X < 0)
                {
                    this.Se = SpriteEffects.FlipHorizontally;
                }
                else if (this.Velocity.X > 0)
                {
                    this.Se = SpriteEffects.None;
                }

            }
            else if (this.animation == Animations.RunToTree)
            {
                this.Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (this.Timer > 80)
                {
                    this.Timer = 0;
                    this.Frame++;
                    if (Frame > 6)
                    {
                        // The run loop wraps to frame 2, skipping frames 0 and 1.
                        Frame = 2;
                    }
                }

                if (Frame > 1 && Frame < 5)
                {
                    // Running moves at speed 5 with no collision checks on the way to the tree.
                    this.Position += this.Velocity * Game1.TimeDelta;
                }

                if (this.Velocity.X < 0)
                {
                    this.Se = SpriteEffects.FlipHorizontally;
                }
                else if (this.Velocity.X > 0)
                {
                    this.Se = SpriteEffects.None;
                }


                if (Vector2.Distance(this.PositionV2(), treePosition) < 8)
                {
                    Alive = false;
                }
            }

            if (this.animation != Animations.RunToTree)
            {
                // Within 160 pixels of the player, a rabbit that is not already running looks for
                // a tree. If none qualifies, it carries on and checks again on the next update.
                float distPlayer = Vector2.Distance(this.PositionV2(), Game1.player.PositionV2());
                if (distPlayer < 160)
                {
                    //away from player

                    int direction = 0;//1 up-right, 2 down-right, 3, down-left, 4, up-left

                    if (Game1.player.Position.X > this.Position.X)
                    {
                        if (Game1.player.Position.Z < this.Position.Z)
                        {
                            direction = 1;
                        }
                        else
                        {
                            direction = 2;
                        }
                    }
                    else
                    {
                        if (Game1.player.Position.Z < this.Position.Z)
                        {
                            direction = 4;
                        }
                        else
                        {
                            direction = 3;
                        }
                    }
                    // distPlayer is reused as the nearest tree distance found so far, starting at
                    // 10000. id stays -1 if no tree qualifies.
                    int id = -1;
                    distPlayer = 10000;

                    Vector2 currentTree = Vector2.Zero;
                    for (int i = 0; i < Game1.CurrentLevel.Animations.Count; i++)
                    {
                        // Trees are level animations whose name contains "tree" in any letter
                        // case. The target point is the animation position plus width*2 in X and
                        // height*4 - 64 in Y.
                        if (Game1.CurrentLevel.Animations[i].name.ToLower().Contains("tree"))
                        {
                            currentTree.X = Game1.CurrentLevel.Animations[i].position.X + Game1.CurrentLevel.Animations[i].width * 2;
                            currentTree.Y = Game1.CurrentLevel.Animations[i].position.Y + Game1.CurrentLevel.Animations[i].height * 4 - 64;
                            // A tree qualifies if it lies away from the player on at least one
                            // axis. For direction 1 (player to the right and at a smaller Z), it
                            // must have a smaller X or a larger Y than the rabbit; the other
                            // quadrants mirror this.
                            if ((direction == 1 && (currentTree.X < Position.X || currentTree.Y > Position.Z))
                                || (direction == 2 && (currentTree.X < Position.X || currentTree.Y < Position.Z))
                                || (direction == 3 && (currentTree.X > Position.X || currentTree.Y < Position.Z))
                                || (direction == 4 && (currentTree.X > Position.X || currentTree.Y > Position.Z)))
                            {
                                float distTree = Vector2.Distance(this.PositionV2(), currentTree);
                                if (distTree < distPlayer)
                                {
                                    distPlayer = distTree;
                                    id = i;
                                }
                            }

                        }
                    }

                    if (id != -1)
                    {
                        // The target point is recomputed because currentTree holds the last tree
                        // examined, not the nearest one.
                        currentTree.X = Game1.CurrentLevel.Animations[id].position.X + Game1.CurrentLevel.Animations[id].width * 2;
                        currentTree.Y = Game1.CurrentLevel.Animations[id].position.Y + Game1.CurrentLevel.Animations[id].height * 4 - 64;

                        float rotation = VectorToAngle(new Vector2(currentTree.X - this.Position.X, currentTree.Y - this.Position.Z));

                        Vector2 vel = AngleToVector(rotation) * 5f;
                        Velocity = new Vector3(vel.X, 0, vel.Y);

                        treePosition = currentTree;
                        this.animation = Animations.RunToTree;
                    }
                }
            }

            // Moving more than 64 pixels outside the level bounds in X or Z removes the rabbit.
            if (Position.X < -64 || Position.X > Game1.CurrentLevel.Width * 64 + 64 || Position.Z < -64 || Position.Z > Game1.CurrentLevel.Height * 64 + 64)
            {
                Alive = false;
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Position.Y lifts the sprite on screen, Row selects the sheet row and Frame the
            // column, in 16x15 cells.
            spriteBatch.Draw(this.Sprite,
                new Vector2((int)this.Position.X, (int)this.Position.Z - (int)Position.Y),
                new Rectangle((this.TextureOffset.X + Frame * FrameSize.X), this.TextureOffset.Y + Row * FrameSize.Y, FrameSize.X, FrameSize.Y),
                Color.White,
                0.0f,
                Center,
                Scale,
                Se,
                Position.Z + Zdepth);
        }
    }
}
