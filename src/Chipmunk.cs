/*
 * Runs a chipmunk that idles, wanders near its home spot, and bolts into a nearby tree when the
 * player comes close, disappearing once it arrives. Setup happens in two steps: the constructor
 * stores sprite data and a random starting Timer, and the first Update calls Init2, which places
 * the chipmunk in a free grid tile and records startPosition as its home. Update then runs a
 * four-state machine on animation, with Timer, Frame and Velocity shared across the states. After
 * that it checks the player's distance to switch into RunToTree, and removes the chipmunk if it
 * strays more than one tile outside the level.
 */
using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class Chipmunk : LevelObject
    {

        private enum Animations
        {
            Idle, Walk, Stand, RunToTree
        }

        private Animations animation = Animations.Idle;
        /// <summary>
        /// Counts the frame flips left in a walk; each 80 ms flip takes one off.
        /// </summary>
        private int SecondTimer = 0;
        private Vector3 startPosition;

        /// <summary>
        /// Set after a Stand so that the next Idle expiry always starts a walk, and two stands
        /// never happen in a row.
        /// </summary>
        private bool forcewalk = false;
        /// <summary>
        /// Target of RunToTree; the chipmunk is removed once it comes within 8 of this point.
        /// </summary>
        private Vector2 treePosition;
        private bool inited = false;

        // ------------------------------------------------------------------------------ //


        public Chipmunk(Vector3 position) //Constructor
        {
            Name = "Chipmunk";
            Position = position;
            startPosition = Position;

            Size = new Vector3(6, 6, 6);

            FrameSize = new Point(14, 14);
            Center = new Vector2(7, 10);

            Zdepth = Game1.RandomFloat(0, 999, 1000);
            Collidable = false;

            // A random 0 to 199 ms head start, so chipmunks leave Idle at different times.
            Timer = Game1.RandomNumber.Next(200);

            if (Game1.USE_TAOS) { TextureOffset = Game1.TextureOffsets["" + Name + ".png"]; }
            else { Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name); }

        }


        public void Init2()
        {
            inited = true;
            // Snaps to the 64-pixel tile and adds 16 to 48, which keeps the chipmunk inside that
            // tile. For example, X = 150 gives 128 + 16 to 48, so 144 to 176.
            Position.X = ((int)Position.X / 64) * 64 + (Game1.RandomNumber.Next(16, 49));
            Position.Z = ((int)Position.Z / 64) * 64 + (Game1.RandomNumber.Next(16, 49));

            int cx = (int)(Position.X / 64);
            int cy = (int)(Position.Z / 64);


            // A chipmunk in a tile on the outer ring, or outside the level, has no neighbors to
            // check, so it is removed.
            if ((cx > 0 && cy > 0) && (cx < Game1.CurrentLevel.Width - 1 && cy < Game1.CurrentLevel.Height - 1))
            {
                // Grid_Collision is indexed [Z tile, X tile]. If the tile is nonzero, the chipmunk
                // moves one whole tile to the first zero neighbor, checking right, left, down and
                // up in that order. If all four neighbors are nonzero it is removed.
                if (Game1.CurrentLevel.Grid_Collision[cy, cx] != 0)
                {
                    if (Game1.CurrentLevel.Grid_Collision[cy, cx + 1] == 0)
                    {
                        Position.X += 64;
                    }
                    else if (Game1.CurrentLevel.Grid_Collision[cy, cx - 1] == 0)
                    {
                        Position.X -= 64;
                    }
                    else if (Game1.CurrentLevel.Grid_Collision[cy + 1, cx] == 0)
                    {
                        Position.Z += 64;
                    }
                    else if (Game1.CurrentLevel.Grid_Collision[cy - 1, cx] == 0)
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

            // Home is recorded after any shift, so the wander range is centered on the free tile.
            startPosition = Position;
        }

        public override void Update(GameTime gameTime)
        {
            if (!inited)
                Init2();

            if (animation == Animations.Idle)
            {
                Timer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);

                if (Timer < 0)
                {
                    // Next(10) > 4 is true for 5 to 9, so a walk starts half the time, or always
                    // when forcewalk is set.
                    if (Game1.RandomNumber.Next(10) > 4 || forcewalk)
                    {
                        forcewalk = false;
                        animation = Animations.Walk;
                        SecondTimer = Game1.RandomNumber.Next(10, 20);

                        float dir = Game1.RandomFloat(-314, 314, 100);

                        // More than 130 from home, the random heading is replaced by one pointing
                        // home, which keeps the wandering on a leash.
                        if (Vector2.Distance(new Vector2((int)Position.X, (int)Position.Z), new Vector2(startPosition.X, startPosition.Z)) > 130)
                        {
                            dir = VectorToAngle(new Vector2(startPosition.X - Position.X, startPosition.Z - Position.Z));
                        }

                        Vector2 dirV2 = AngleToVector(dir) * 1.5f;


                        Velocity = new Vector3(dirV2.X, 0, dirV2.Y);
                    }
                    else
                    {
                        forcewalk = true;
                        // Frame 2 is the standing pose, held for 1000 to 1999 ms.
                        animation = Animations.Stand;
                        Frame = 2;
                        Timer = Game1.RandomNumber.Next(1000, 2000);
                    }


                }

            }
            else if (animation == Animations.Walk)
            {
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                // A walk lasts SecondTimer flips of 80 ms each; a SecondTimer of 15 gives about
                // 1.2 seconds before the chipmunk returns to Idle.
                if (Timer > 80)
                {
                    Timer = 0;
                    Frame++;
                    if (Frame > 1)
                    {
                        Frame = 0;
                    }

                    SecondTimer--;

                    if (SecondTimer < 1)
                    {
                        animation = Animations.Idle;
                        Frame = 0;
                        Timer = Game1.RandomNumber.Next(1000, 2000);
                    }
                }

                // Moving and resolving collision one axis at a time lets a blocked axis stop while
                // the other axis still slides along the wall.
                Position.X += Velocity.X * Game1.TimeDelta;
                CollisionX();
                Position.Z += Velocity.Z * Game1.TimeDelta;
                CollisionZ();

                // Faces left when moving left; a zero X velocity keeps the last facing.
                if (Velocity.X < 0)
                {
                    Se = SpriteEffects.FlipHorizontally;
                }
                else if (Velocity.X > 0)
                {
                    Se = SpriteEffects.None;
                }

            }
            else if (animation == Animations.Stand)
            {
                Timer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);

                if (Timer < 0)
                {
                    animation = Animations.Idle;
                    Frame = 0;
                    Timer = Game1.RandomNumber.Next(1000, 2000);
                }
            }
            else if (animation == Animations.RunToTree)
            {
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Timer > 80)
                {
                    Timer = 0;
                    Frame++;
                    if (Frame > 1)
                    {
                        Frame = 0;
                    }
                }

                // Fleeing moves on all axes with no collision calls, so the chipmunk goes straight
                // to the tree regardless of the collision grid.
                Position += Velocity * Game1.TimeDelta;


                if (Velocity.X < 0)
                {
                    Se = SpriteEffects.FlipHorizontally;
                }
                else if (Velocity.X > 0)
                {
                    Se = SpriteEffects.None;
                }

                if (Vector2.Distance(PositionV2(), treePosition) < 8)
                {
                    Alive = false;
                }



            }

            // This check runs every frame in every other state, so a nearby player interrupts
            // idling, standing or walking.
            if (animation != Animations.RunToTree)
            {
                float Distance = Vector2.Distance(PositionV2(), Game1.player.PositionV2());
                if (Distance < 160)
                {

                    // Quadrant of the player relative to the chipmunk, with smaller Z counted as
                    // top: 1 top right, 2 bottom right, 3 bottom left, 4 top left.
                    int Direction = 0;

                    if (Game1.player.Position.X > Position.X)
                    {
                        if (Game1.player.Position.Z < Position.Z) // TOP RIGHT
                        {
                            Direction = 1;
                        }
                        else // BOTTOM RIGHT
                        {
                            Direction = 2;
                        }
                    }
                    else
                    {
                        if (Game1.player.Position.Z < Position.Z) // TOP LEFT
                        {
                            Direction = 4;
                        }
                        else // BOTTOM LEFT
                        {
                            Direction = 3;
                        }
                    }

                    int closestTree = -1;
                    // Reused as the best tree distance so far, so only trees closer than 10000 can
                    // be chosen.
                    Distance = 10000;

                    Vector2 treeCenter = Vector2.Zero;

                    for (int i = 0; i < Game1.CurrentLevel.Animations.Count; i++)
                    {
                        if (Game1.CurrentLevel.Animations[i].name.ToLower().Contains("tree"))
                        {

                            // The target point is the animation's position plus width times 2 on
                            // X, and plus height times 4 minus 64 on Z.
                            treeCenter.X = Game1.CurrentLevel.Animations[i].position.X + Game1.CurrentLevel.Animations[i].width * 2;
                            treeCenter.Y = Game1.CurrentLevel.Animations[i].position.Y + Game1.CurrentLevel.Animations[i].height * 4 - 64;

                            // A tree is accepted only if it is not strictly inside the player's
                            // quadrant. For Direction 1, any tree to the left of the chipmunk or
                            // below it qualifies.
                            if ((Direction == 1 && (treeCenter.X < Position.X || treeCenter.Y > Position.Z)) ||
                                (Direction == 2 && (treeCenter.X < Position.X || treeCenter.Y < Position.Z)) ||
                                (Direction == 3 && (treeCenter.X > Position.X || treeCenter.Y < Position.Z)) ||
                                (Direction == 4 && (treeCenter.X > Position.X || treeCenter.Y > Position.Z)))
                            {
                                float dist = Vector2.Distance(PositionV2(), treeCenter);
                                if (dist < Distance)
                                {
                                    Distance = dist;
                                    closestTree = i;
                                }
                            }



                        }
                    }


                    // If no tree qualifies, the current state carries on and the search repeats
                    // next frame while the player stays within 160.
                    if (closestTree != -1)
                    {

                        treeCenter.X = Game1.CurrentLevel.Animations[closestTree].position.X + Game1.CurrentLevel.Animations[closestTree].width * 2;
                        treeCenter.Y = Game1.CurrentLevel.Animations[closestTree].position.Y + Game1.CurrentLevel.Animations[closestTree].height * 4 - 64;

                        float dir = VectorToAngle(new Vector2(treeCenter.X - Position.X, treeCenter.Y - Position.Z));

                        // Speed 4.5, three times the walking speed of 1.5.
                        Vector2 dirV2 = AngleToVector(dir) * 4.5f;


                        Velocity = new Vector3(dirV2.X, 0, dirV2.Y);

                        treePosition = treeCenter;

                        animation = Animations.RunToTree;

                    }

                }
            }


            // Any position more than 64 beyond a level edge removes the chipmunk, whatever state
            // it is in.
            if (Position.X < -64 || Position.X > Game1.CurrentLevel.Width * 64 + 64 ||
                Position.Z < -64 || Position.Z > Game1.CurrentLevel.Height * 64 + 64)
            {
                Alive = false;
            }

        }


        public override void Draw(SpriteBatch spriteBatch)
        {

            // Drawn lifted by Y, on layer Z plus Zdepth, so chipmunks at the same Z keep a fixed
            // order.
            spriteBatch.Draw(Sprite, new Vector2((int)(Position.X), (int)(Position.Z) - (int)(Position.Y)),
            new Rectangle(TextureOffset.X + (Frame * FrameSize.X), TextureOffset.Y + (Row * FrameSize.Y), FrameSize.X, FrameSize.Y),
            Color.White, 0.0f, Center, Scale, Se, Position.Z + Zdepth);

        }





    }
}
