/*
 * Runs a companion character that walks toward the player on the level grid. It is knocked back
 * and flashes when an enemy touches it, and it clears Alive with a smoke puff once its health is
 * gone. Each Update decides whether to walk from the distance to the player, aims straight at the
 * player, and moves one axis at a time through CollisionX and CollisionZ, which push it out of
 * solid or partly solid 64-pixel cells. Knock-back is kept in DamageVelocity, set by DamageMe and
 * decayed in Update, and runs through the same collision passes. Draw picks 32-pixel sprite cells
 * from the Animation, Frame and DamageHeight that Update leaves behind.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Linq;

namespace BlossomTales2
{
    public class EscortNPC : LevelObject
    {
        /// <summary>
        /// Order matters: Draw uses (int)Animation * 32 as the source row, so Idle is row 0 and
        /// Cower row 4, and the ground sprite in Draw reads row 5; inserting or reordering values
        /// shifts every row.
        /// </summary>
        public enum Animations
        {
            Idle,
            Walk_Down,
            Walk_Side,
            Walk_Up,
            Cower
        }

        public Animations Animation;

        /// <summary>
        /// Set and cleared only by the distance bands in Update; while false the NPC neither moves
        /// nor advances its walk frame.
        /// </summary>
        bool walking;
        /// <summary>
        /// While true, a distance above 128 does not start walking; Update clears it inside 300 and
        /// again beyond 450.
        /// </summary>
        bool toofar;
        /// <summary>
        /// Once true, Update holds the idle pose and stops reading the distance. Update sets it
        /// itself when the player gets more than 450 away, and nothing in this class sets it back
        /// to false.
        /// </summary>
        public bool ToldToStop;
        /// <summary>
        /// Milliseconds left of hit recovery: DamageMe sets 1000 and Update counts it down. While
        /// it is 1 or more, walking stops, further hits are ignored and the flash windows apply.
        /// </summary>
        public int DamageTimer;
        /// <summary>
        /// Pixel offset added to the source row in both Draw calls; Update sets it to 0 or 192 (six
        /// rows) on every pass.
        /// </summary>
        public int DamageHeight;
        /// <summary>
        /// Kept apart from Velocity because Update rebuilds Velocity from the player direction on
        /// every pass, which would wipe out a push stored there.
        /// </summary>
        public Vector3 DamageVelocity = Vector3.Zero;
        /// <summary>
        /// Written by CollisionX and CollisionZ when a full-block tile is hit: 10, plus a point 16
        /// units off PositionV2() toward an open neighbouring cell.
        /// </summary>
        int tempTimer;
        Vector2 tempDirection = Vector2.Zero;
        /// <summary>
        /// Captured once from Game1.LevelName at construction; later level changes do not update
        /// it.
        /// </summary>
        public string CurrentMapName = "";

        /// <summary>
        /// When true, Update skips everything after the tweener and Draw draws nothing.
        /// </summary>
        public bool Hide;

        /// <summary>
        /// With Health 10 and DamageMe removing one point per accepted hit, the NPC takes ten hits
        /// before the death check in Update can fire.
        /// </summary>
        public EscortNPC(Vector3 position)
        {
            Name = "EscortNPC";
            Position = position;
            Size = new Vector3(12, 16, 8);
            Collidable = true;
            Alive = false;
            Health = 10;

            CurrentMapName = Game1.LevelName;

            // Tile values treated as solid full 64x64 cells. The collision methods test this list
            // before the partial shapes 2 to 9, so a value in this list never reaches those
            // branches, and a positive value that is in neither is passable.
            CollisionInts = new int[] { 1, 17, 19, 21, 27, 31, 37, 40 };

            // Uses either an offset into a shared atlas, looked up by Name + ".png", or a separate
            // texture loaded by Name; Draw adds TextureOffset in both cases.
            if (Game1.USE_TAOS)
            {
                TextureOffset = Game1.TextureOffsets[Name + ".png"];
            }
            else
            {
                Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
            }
        }

        public override void Update(GameTime gameTime)
        {
            // The tweener advances even while Hide is set, because it runs before that check.
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);

            if (!Hide)
            {
                // Only steering, walking and facing are skipped here; knock-back, the flash, enemy
                // contact and the death check further down still run.
                if (ToldToStop)
                {
                    Animation = Animations.Idle;
                    Frame = 0;
                }
                else
                {
                    // The 100 and 128 thresholds form a band in which walking keeps its last
                    // value. For example, if walking began at 130 and the gap has shrunk to 110,
                    // the NPC keeps walking until it is under 100, and once stopped it waits until
                    // the gap exceeds 128.
                    float distance = Vector2.Distance(Game1.player.PositionV2(), this.PositionV2());

                    if (distance < 100)
                    {
                        walking = false;
                    }

                    if (distance > 128 && !toofar)
                    {
                        walking = true;
                    }

                    if (distance < 300 && toofar)
                    {
                        toofar = false;
                    }

                    // Beyond 450 the NPC gives up following: ToldToStop is set, and the next
                    // Update takes the idle branch.
                    if (distance > 450)
                    {
                        walking = false;
                        toofar = false;
                        ToldToStop = true;
                    }

                    // The direction is rebuilt on every pass, even when standing, so the facing
                    // chosen below always tracks the player. The angle round trip turns the X/Z
                    // offset into a direction that is then scaled by 2.5.
                    float angle = VectorToAngle(new Vector2(Game1.player.Position.X - this.Position.X, Game1.player.Position.Z - this.Position.Z));
                    Vector2 move = AngleToVector(angle);
                    move *= 2.5f;
                    Velocity = new Vector3(move.X, 0f, move.Y);

                    // A pending DamageTimer stops walking, so knock-back is not fought by steering
                    // toward the player.
                    if (walking && DamageTimer < 1)
                    {
                        // Frame alternates between 0 and 1 each time more than 100 ms has built
                        // up; with 16 ms updates it flips on the seventh update (112 ms).
                        Timer += gameTime.ElapsedGameTime.Milliseconds;

                        if (Timer > 100)
                        {
                            Timer = 0;
                            Frame++;
                            if (Frame > 1) { Frame = 0; }
                        }

                        // X and Z are applied and resolved separately, so each collision pass only
                        // pushes along its own axis and the NPC can slide along a wall.
                        Position.X += Velocity.X;
                        CollisionX();

                        Position.Z += Velocity.Z;
                        CollisionZ();
                    }


                    // The larger velocity component picks the animation: side when |X| is larger,
                    // down for positive Z and up for negative Z, with a horizontal flip when X is
                    // not positive. For example, (1.5, 2.0) gives Walk_Down. This runs after
                    // collision, which may have zeroed one component: with X zeroed by a wall, a
                    // positive Z gives Walk_Down and a negative Z gives Walk_Up.
                    if (Velocity.X > 0)
                    {
                        if (Velocity.Z > 0)
                        {
                            if (Velocity.X > Velocity.Z)
                            {
                                Animation = Animations.Walk_Side;
                                Se = SpriteEffects.None;
                            }
                            else
                            {
                                Animation = Animations.Walk_Down;
                                Se = SpriteEffects.None;
                            }
                        }
                        else
                        {
                            if (Velocity.X > Velocity.Z * -1)
                            {
                                Animation = Animations.Walk_Side;
                                Se = SpriteEffects.None;
                            }
                            else
                            {
                                Animation = Animations.Walk_Up;
                                Se = SpriteEffects.None;
                            }
                        }
                    }
                    else
                    {
                        if (Velocity.Z < 0)
                        {
                            if (Velocity.X < Velocity.Z)
                            {
                                Animation = Animations.Walk_Side;
                                Se = SpriteEffects.FlipHorizontally;
                            }
                            else
                            {
                                Animation = Animations.Walk_Up;
                                Se = SpriteEffects.None;
                            }
                        }
                        else
                        {
                            if (Velocity.X < Velocity.Z * -1)
                            {
                                Animation = Animations.Walk_Side;
                                Se = SpriteEffects.FlipHorizontally;
                            }
                            else
                            {
                                Animation = Animations.Walk_Down;
                                Se = SpriteEffects.None;
                            }
                        }
                    }

                    // A standing NPC still faces the player through the animation above, but it
                    // holds the first frame.
                    if (!walking)
                    {
                        Frame = 0;
                    }
                }

                // Each horizontal knock-back component shrinks toward zero by 0.2 *
                // Game1.TimeDelta per update; at a TimeDelta of 1, a push of 7 takes about 34
                // updates to die out.
                if (DamageVelocity.X > 0) { DamageVelocity.X -= 0.2f * Game1.TimeDelta; }
                if (DamageVelocity.X < 0) { DamageVelocity.X += 0.2f * Game1.TimeDelta; }

                if (DamageVelocity.Z > 0) { DamageVelocity.Z -= 0.2f * Game1.TimeDelta; }
                if (DamageVelocity.Z < 0) { DamageVelocity.Z += 0.2f * Game1.TimeDelta; }

                // Snapping small leftovers to zero stops the decay steps above from overshooting
                // and flipping sign back and forth.
                if (DamageVelocity.Z > -0.2f && DamageVelocity.Z < 0.2f) { DamageVelocity.Z = 0; }
                if (DamageVelocity.X > -0.2f && DamageVelocity.X < 0.2f) { DamageVelocity.X = 0; }

                // Knock-back moves through the same per-axis collision as walking, and those
                // passes zero the DamageVelocity component that hits a wall.
                Position.X += DamageVelocity.X;
                CollisionX();

                Position.Z += DamageVelocity.Z;
                CollisionZ();


                // A simple hop: Y rises by DamageVelocity.Y and then loses 0.4 per update down to
                // -6. From the 3.0 that DamageMe sets, the peak is about 12.8 after eight updates,
                // under the cap of 16.
                Position.Y += DamageVelocity.Y;
                if (DamageVelocity.Y > -6f) { DamageVelocity.Y -= 0.4f; }

                // Landing below 0 clamps Y to the ground and zeroes the vertical speed, so gravity
                // cannot build up while the NPC stands.
                if (Position.Y > 16) { Position.Y = 16; }

                if (Position.Y < 0)
                {
                    Position.Y = 0;
                    DamageVelocity.Y = 0;
                }

                // Reset on every pass so the flash only shows inside the windows below.
                DamageHeight = 0;

                if (DamageTimer > 0)
                {
                    DamageTimer -= gameTime.ElapsedGameTime.Milliseconds;
                    // Counting down from 1000 gives four 80 ms windows (920-1000, 760-840,
                    // 600-680, 440-520) separated by 80 ms gaps in which the sprite is drawn from
                    // six rows lower, which makes it blink; below 440 there is no flash.
                    if ((DamageTimer > 440 && DamageTimer < 520) ||
                        (DamageTimer > 600 && DamageTimer < 680) ||
                        (DamageTimer > 760 && DamageTimer < 840) ||
                        (DamageTimer > 920 && DamageTimer < 1000))
                    {
                        DamageHeight = 6 * 32;
                    }
                }

                // Every overlapping enemy calls DamageMe on each update, but DamageMe ignores
                // calls while DamageTimer is 1 or more, so contact costs at most one health point
                // per 1000 ms.
                Rectangle thisRec = GetRectangle();

                for (int i = 0; i < Game1.CurrentLevel.Enemies.Count; i++)
                {
                    Rectangle otherRec = Game1.CurrentLevel.Enemies[i].GetRectangle();

                    if (thisRec.Intersects(otherRec))
                    {
                        DamageMe(Game1.CurrentLevel.Enemies[i].Position);
                    }
                }

                // Death waits until DamageTimer falls below 440, after the last flash window, so
                // the final hit still plays its knock-back and blink before Alive is cleared and a
                // puff is spawned at the truncated position.
                if (Health < 1 && DamageTimer < 440)
                {
                    Alive = false;
                    Particle p = new SmokePuff(new Vector3((int)Position.X, (int)Position.Y, (int)Position.Z), 4, 4, false);
                    Game1.Particles.Add(p);
                }
            }
        }


        /// <summary>
        /// Both draws use the same DamageHeight and Se, so the ground sprite flashes and flips
        /// together with the body.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            if (!Hide)
            {
                // The screen y is Z minus Y, so hop height lifts the body. The source cell is
                // column Frame and row Animation plus the damage offset, and the layer depth grows
                // with Position.Z.
                spriteBatch.Draw(Sprite, new Vector2(
                    (int)Position.X, (int)Position.Z - (int)Position.Y),
                    new Rectangle(TextureOffset.X + (Frame * 32), TextureOffset.Y + DamageHeight + (int)Animation * 32, 32, 32),
                    (Color.White * Alpha), 0, new Vector2(16, 26), Scale, Se, Position.Z + Zdepth);

                // Drawn at ground level with no Y offset from row 5, column 0, at a fixed depth of
                // 6 + Zdepth, so it stays put while the body hops.
                spriteBatch.Draw(Sprite, new Vector2(
                    (int)Position.X, (int)Position.Z),
                    new Rectangle(TextureOffset.X, TextureOffset.Y + DamageHeight + 5 * 32, 32, 32),
                    (Color.White * Alpha), 0, new Vector2(16, 26), Scale, Se, 6 + Zdepth);
            }
        }


        /// <summary>
        /// The push points away from otherPosition on the X/Z plane. For an enemy directly to the
        /// left, this gives (7, 3, 0) scaled by the direction vector: sideways at 7 and upward at
        /// 3.
        /// </summary>
        public void DamageMe(Vector3 otherPosition)
        {
            // Hits during an active DamageTimer are dropped, which gives 1000 ms of
            // invulnerability after each accepted hit.
            if (DamageTimer < 1)
            {
                DamageTimer = 1000;

                float angle = VectorToAngle(new Vector2(this.Position.X - otherPosition.X, this.Position.Z - otherPosition.Z));
                Vector2 move = AngleToVector(angle);
                move *= 7f;
                DamageVelocity = new Vector3(move.X, 3.0f, move.Y);
                Health--;
            }
        }



        /// <summary>
        /// Resolves X overlap against the collision grid after an X move: each checked cell's shape
        /// is tested against GetRectangle(), and the NPC is placed beyond the near or far edge of
        /// that shape depending on which side of its midpoint the NPC's X is. Grid_Collision is
        /// indexed [row, column], with rows along Z and columns along X, and each cell is 64
        /// pixels.
        /// </summary>
        public override void CollisionX()
        {
            //Use position to set a local array of grid objects to check first
            int height = Game1.CurrentLevel.Grid_Collision.GetLength(0);
            int width = Game1.CurrentLevel.Grid_Collision.GetLength(1);

            // The scan covers the NPC's own cell and one cell on each side (right and bottom are
            // exclusive), clamped to the grid. At X = 200 the columns are 2 to 4.
            int left = (int)(Position.X / 64) - 1;
            int right = (int)(Position.X / 64) + 2;
            int top = (int)(Position.Z / 64) - 1;
            int bottom = (int)(Position.Z / 64) + 2;

            if (left < 0)
            {
                left = 0;
            }

            if (right > width)
            {
                right = width;
            }

            if (top < 0)
            {
                top = 0;
            }

            if (bottom > height)
            {
                bottom = height;
            }

            Rectangle object_rec;

            Rectangle thisRec = GetRectangle();

            for (int Y = top; Y < bottom; Y++)
            {
                for (int X = left; X < right; X++)
                {
                    // Zero and negative values are empty and skipped before any shape test.
                    if (Game1.CurrentLevel.Grid_Collision[Y, X] > 0)
                    {
                        if (CollisionInts.Contains(Game1.CurrentLevel.Grid_Collision[Y, X]))
                        {
                            object_rec = new Rectangle(X * 64, Y * 64, 64, 64);

                            if (thisRec.Intersects(object_rec))
                            {
                                Velocity.X = 0;
                                DamageVelocity.X = 0;

                                // A full block is resolved around its midpoint at +32. At cell
                                // column 3 (192 to 256) with X = 230, the NPC moves to 256 + 12 *
                                // 2 = 280; at X = 200 it moves to 192 - 24 = 168.
                                if (Position.X > X * 64 + 32)
                                {
                                    Position.X = (X * 64) + 64 + (Size.X * 2);
                                }
                                else
                                {
                                    Position.X = (X * 64) - (Size.X * 2);
                                }

                              
                                    // Reads the neighbouring rows, skipping any row that lies
                                    // outside the grid.
                                    if (Y > 0 && Game1.CurrentLevel.Grid_Collision[Y - 1, X] != 1)
                                    {
                                        // The cell above is tested first, so when both vertical
                                        // neighbours differ from 1, the upward offset is the one
                                        // recorded.
                                        tempTimer = 10;
                                        tempDirection = PositionV2() + new Vector2(0, -16);
                                        
                                    }
                                    else if (Y + 1 < height && Game1.CurrentLevel.Grid_Collision[Y + 1, X] != 1)
                                    {
                                        tempTimer = 10;
                                        tempDirection = PositionV2() + new Vector2(0, 16);
                                       
                                    }
                                
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[Y, X] == 2)
                        {
                            // Value 2 is the top half of the cell. Its full width means the X push
                            // matches a full block.
                            object_rec = new Rectangle(X * 64, Y * 64, 64, 32);
                            if (thisRec.Intersects(object_rec))
                            {
                                if (Position.X > X * 64 + 32)
                                {
                                    Position.X = (X * 64) + 64 + (Size.X * 2);
                                }
                                else
                                {
                                    Position.X = (X * 64) - (Size.X * 2);
                                }

                                Velocity.X = 0;
                                DamageVelocity.X = 0;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[Y, X] == 3)
                        {
                            // Value 3 is the right half, so its midpoint is at +48 and the
                            // left-side push lands at the half's left edge, +32.
                            object_rec = new Rectangle(X * 64 + 32, Y * 64, 32, 64);
                            if (thisRec.Intersects(object_rec))
                            {
                                if (Position.X > X * 64 + 32 + 16)
                                {
                                    Position.X = (X * 64) + 64 + (Size.X * 2);
                                }
                                else
                                {
                                    Position.X = (X * 64 + 32) - (Size.X * 2);
                                }

                                Velocity.X = 0;
                                DamageVelocity.X = 0;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[Y, X] == 4)
                        {
                            // Value 4 is the bottom half. Its full width again gives the
                            // full-block X push.
                            object_rec = new Rectangle(X * 64, Y * 64 + 32, 64, 32);
                            if (thisRec.Intersects(object_rec))
                            {
                                if (Position.X > X * 64 + 32)
                                {
                                    Position.X = (X * 64) + 64 + (Size.X * 2);
                                }
                                else
                                {
                                    Position.X = (X * 64) - (Size.X * 2);
                                }

                                Velocity.X = 0;
                                DamageVelocity.X = 0;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[Y, X] == 5)
                        {
                            // Value 5 is the left half, with its midpoint at +16; the right-side
                            // push lands at the half's right edge, +32.
                            object_rec = new Rectangle(X * 64, Y * 64, 32, 64);
                            if (thisRec.Intersects(object_rec))
                            {
                                if (Position.X > X * 64 + 16)
                                {
                                    Position.X = (X * 64 + 32 + (Size.X * 2));
                                }
                                else
                                {
                                    Position.X = (X * 64) - (Size.X * 2);
                                }

                                Velocity.X = 0;
                                DamageVelocity.X = 0;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[Y, X] == 6)
                        {
                            // Value 6 is the top-left quarter and uses the same X edges as the
                            // left half.
                            object_rec = new Rectangle(X * 64, Y * 64, 32, 32);
                            if (thisRec.Intersects(object_rec))
                            {
                                if (Position.X > X * 64 + 16)
                                {
                                    Position.X = (X * 64 + 32 + (Size.X * 2));
                                }
                                else
                                {
                                    Position.X = (X * 64) - (Size.X * 2);
                                }

                                Velocity.X = 0;
                                DamageVelocity.X = 0;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[Y, X] == 7)
                        {
                            // Value 7 is the top-right quarter and uses the same X edges as the
                            // right half.
                            object_rec = new Rectangle(X * 64 + 32, Y * 64, 32, 32);
                            if (thisRec.Intersects(object_rec))
                            {
                                if (Position.X > X * 64 + 32 + 16)
                                {
                                    Position.X = (X * 64) + 64 + (Size.X * 2);
                                }
                                else
                                {
                                    Position.X = (X * 64 + 32) - (Size.X * 2);
                                }

                                Velocity.X = 0;
                                DamageVelocity.X = 0;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[Y, X] == 8)
                        {
                            // Value 8 is the bottom-right quarter, with X handling identical to
                            // value 7.
                            object_rec = new Rectangle(X * 64 + 32, Y * 64 + 32, 32, 32);
                            if (thisRec.Intersects(object_rec))
                            {
                                if (Position.X > X * 64 + 32 + 16)
                                {
                                    Position.X = (X * 64) + 64 + (Size.X * 2);
                                }
                                else
                                {
                                    Position.X = (X * 64 + 32) - (Size.X * 2);
                                }

                                Velocity.X = 0;
                                DamageVelocity.X = 0;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[Y, X] == 9)
                        {
                            // Value 9 is the bottom-left quarter, with X handling identical to
                            // value 6.
                            object_rec = new Rectangle(X * 64, Y * 64 + 32, 32, 32);
                            if (thisRec.Intersects(object_rec))
                            {
                                if (Position.X > X * 64 + 16)
                                {
                                    Position.X = (X * 64 + 32 + (Size.X * 2));
                                }
                                else
                                {
                                    Position.X = (X * 64) - (Size.X * 2);
                                }

                                Velocity.X = 0;
                                DamageVelocity.X = 0;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors CollisionX on the Z axis for use after a Z move: it uses the same scan window
        /// and shapes, and pushes by Size.Z * 2 (16 with the constructor size) beyond the shape's
        /// top or bottom edge, choosing by its Z midpoint.
        /// </summary>
        public override void CollisionZ()
        {
            //Use position to set a local array of grid objects to check first
            int height = Game1.CurrentLevel.Grid_Collision.GetLength(0);
            int width = Game1.CurrentLevel.Grid_Collision.GetLength(1);

            int left = (int)(Position.X / 64) - 1;
            int right = (int)(Position.X / 64) + 2;
            int top = (int)(Position.Z / 64) - 1;
            int bottom = (int)(Position.Z / 64) + 2;

            if (left < 0)
            {
                left = 0;
            }

            if (right > width)
            {
                right = width;
            }

            if (top < 0)
            {
                top = 0;
            }

            if (bottom > height)
            {
                bottom = height;
            }

            Rectangle object_rec;

            Rectangle thisRec = GetRectangle();

            for (int Y = top; Y < bottom; Y++)
            {
                for (int X = left; X < right; X++)
                {
                    if (Game1.CurrentLevel.Grid_Collision[Y, X] > 0)
                    {
                        if (CollisionInts.Contains(Game1.CurrentLevel.Grid_Collision[Y, X]))
                        {
                            object_rec = new Rectangle(X * 64, Y * 64, 64, 64);

                            if (thisRec.Intersects(object_rec))
                            {
                                Velocity.Z = 0;
                                DamageVelocity.Z = 0;

                                // At cell row 2 (128 to 192) with Z = 170, past the midpoint of
                                // 160, the NPC moves to 192 + 16 = 208.
                                if (Position.Z > Y * 64 + 32)
                                {
                                    Position.Z = (Y * 64) + 64 + (Size.Z * 2);
                                }
                                else
                                {
                                    Position.Z = (Y * 64) - (Size.Z * 2);
                                }


                                    // Reads the neighbouring columns, skipping any column that
                                    // lies outside the grid.
                                    if (X > 0 && Game1.CurrentLevel.Grid_Collision[Y, X - 1] != 1)
                                    {
                                        // The left neighbour is tested first, so when both
                                        // horizontal neighbours differ from 1, the left offset is
                                        // the one recorded.
                                        tempTimer = 10;
                                        tempDirection = PositionV2() + new Vector2(-16, 0);
                                        
                                    }
                                    else if (X + 1 < width && Game1.CurrentLevel.Grid_Collision[Y, X + 1] != 1)
                                    {
                                        tempTimer = 10;
                                        tempDirection = PositionV2() + new Vector2(16, 0);
                                    
                                    }
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[Y, X] == 2)
                        {
                            // The top half spans 32 rows of pixels, so its midpoint is +16 and the
                            // lower push lands at +32 + 16.
                            object_rec = new Rectangle(X * 64, Y * 64, 64, 32);
                            if (thisRec.Intersects(object_rec))
                            {
                                if (Position.Z > Y * 64 + 16)
                                {
                                    Position.Z = (Y * 64) + 32 + (Size.Z * 2);
                                }
                                else
                                {
                                    Position.Z = (Y * 64) - (Size.Z * 2);
                                }

                                Velocity.Z = 0;
                                DamageVelocity.Z = 0;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[Y, X] == 3)
                        {
                            // The right half covers the full cell height, so the Z push matches a
                            // full block.
                            object_rec = new Rectangle(X * 64 + 32, Y * 64, 32, 64);
                            if (thisRec.Intersects(object_rec))
                            {
                                if (Position.Z > Y * 64 + 32)
                                {
                                    Position.Z = (Y * 64) + 64 + (Size.Z * 2);
                                }
                                else
                                {
                                    Position.Z = (Y * 64) - (Size.Z * 2);
                                }

                                Velocity.Z = 0;
                                DamageVelocity.Z = 0;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[Y, X] == 4)
                        {
                            // The bottom half has its midpoint at +48; the upward push lands at
                            // its top edge, +32, minus 16.
                            object_rec = new Rectangle(X * 64, Y * 64 + 32, 64, 32);
                            if (thisRec.Intersects(object_rec))
                            {
                                if (Position.Z > Y * 64 + 48)
                                {
                                    Position.Z = (Y * 64) + 64 + (Size.Z * 2);
                                }
                                else
                                {
                                    Position.Z = (Y * 64 + 32) - (Size.Z * 2);
                                }

                                Velocity.Z = 0;
                                DamageVelocity.Z = 0;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[Y, X] == 5)
                        {
                            // The left half spans the full height, so it is handled like a full
                            // block in Z.
                            object_rec = new Rectangle(X * 64, Y * 64, 32, 64);
                            if (thisRec.Intersects(object_rec))
                            {
                                if (Position.Z > Y * 64 + 32)
                                {
                                    Position.Z = (Y * 64) + 64 + (Size.Z * 2);
                                }
                                else
                                {
                                    Position.Z = (Y * 64) - (Size.Z * 2);
                                }

                                Velocity.Z = 0;
                                DamageVelocity.Z = 0;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[Y, X] == 6)
                        {
                            // Quarters 6 and 7 sit in the top half and share the +16 midpoint and
                            // +32 lower edge used for value 2.
                            object_rec = new Rectangle(X * 64, Y * 64, 32, 32);
                            if (thisRec.Intersects(object_rec))
                            {
                                if (Position.Z > Y * 64 + 16)
                                {
                                    Position.Z = (Y * 64) + 32 + (Size.Z * 2);
                                }
                                else
                                {
                                    Position.Z = (Y * 64) - (Size.Z * 2);
                                }

                                Velocity.Z = 0;
                                DamageVelocity.Z = 0;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[Y, X] == 7)
                        {
                            object_rec = new Rectangle(X * 64 + 32, Y * 64, 32, 32);
                            if (thisRec.Intersects(object_rec))
                            {
                                if (Position.Z > Y * 64 + 16)
                                {
                                    Position.Z = (Y * 64) + 32 + (Size.Z * 2);
                                }
                                else
                                {
                                    Position.Z = (Y * 64) - (Size.Z * 2);
                                }

                                Velocity.Z = 0;
                                DamageVelocity.Z = 0;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[Y, X] == 8)
                        {
                            // Quarters 8 and 9 sit in the bottom half and share the +48 midpoint
                            // and +32 upper edge used for value 4.
                            object_rec = new Rectangle(X * 64 + 32, Y * 64 + 32, 32, 32);
                            if (thisRec.Intersects(object_rec))
                            {
                                if (Position.Z > Y * 64 + 48)
                                {
                                    Position.Z = (Y * 64) + 64 + (Size.Z * 2);
                                }
                                else
                                {
                                    Position.Z = (Y * 64 + 32) - (Size.Z * 2);
                                }

                                Velocity.Z = 0;
                                DamageVelocity.Z = 0;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[Y, X] == 9)
                        {
                            object_rec = new Rectangle(X * 64, Y * 64 + 32, 32, 32);
                            if (thisRec.Intersects(object_rec))
                            {
                                if (Position.Z > Y * 64 + 48)
                                {
                                    Position.Z = (Y * 64) + 64 + (Size.Z * 2);
                                }
                                else
                                {
                                    Position.Z = (Y * 64 + 32) - (Size.Z * 2);
                                }

                                Velocity.Z = 0;
                                DamageVelocity.Z = 0;
                            }
                        }
                    }
                }
            }
        }
    }
}
