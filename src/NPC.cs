/*
 * Runs a level NPC that either turns to face a nearby player and offers dialog, or walks by one of
 * five movement patterns, and can fire a one-shot proximity line. Update works in a fixed order:
 * pending one-time level edits (swapping itself for a sign, or removing wagon and backpack
 * animations with their colliders), the tween update, the player-facing and dialog check,
 * movement, and then the proximity check, reached by falling through or by the goto. Movement and
 * facing share waitTimer, Timer, Row, Frame and Se, which Draw reads to pick a cell on the NPC
 * sheet. Init sets the swap flag that the next Update acts on.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Linq;

namespace BlossomTales2
{
    /// <summary>
    /// A level object with waypoint wandering, bounded patrols, talk-to dialog and an editor debug
    /// overlay.
    /// </summary>
    public class NPC : LevelObject
    {
        /// <summary>
        /// nextWaypoint indexes the three waypoint arrays and is always picked by
        /// RandomNumber.Next(3), so it stays in 0..2. pattern 0 wanders between waypoints and 1 to
        /// 4 patrol a box. linePointer -1 turns off talk-to dialog. waitTimer is a pause in
        /// milliseconds that halts movement and animation.
        /// </summary>
        public int nextWaypoint, pattern, linePointer, waitTimer;
        /// <summary>
        /// Each entry keeps world X in X and world Z in Y. Patterns 1 to 4 read only index 0, as
        /// the corner the travel box grows from.
        /// </summary>
        public Vector2[] wayPointPosition = new Vector2[] { Vector2.Zero, Vector2.Zero, Vector2.Zero };
        /// <summary>
        /// Row to show on reaching each waypoint; Update remaps some values (4, and 3 or 5) to side
        /// or front cells.
        /// </summary>
        public int[] wayPointAction = new int[3];

        /// <summary>
        /// Per waypoint, true means line up on X before moving along Z; false does Z first.
        /// </summary>
        public bool[] xFirst = new bool[] { true, true, true };

        public int direction = 3;
        /// <summary>
        /// Counted in unscaled units and multiplied by 4 in Update, so the default 32 gives a
        /// 128-unit box.
        /// </summary>
        public Point travelDistance = new Point(32, 32);
        /// <summary>
        /// Pause in ms at every turn for patterns 1 to 4; pattern 0 uses its own literal 2000.
        /// </summary>
        public int WAIT_TIME = 2000;

        /// <summary>
        /// FrameX picks the sprite layout: 1 or 2 use 32x32 cells cycling frames 0..1, 3 uses 50x55
        /// cells cycling 0..7. playerInWayTimer keeps the NPC facing the player for 600 ms after
        /// the player leaves the interaction box.
        /// </summary>
        public int speed = 1, FrameX = 1, playerInWayTimer;
        /// <summary>
        /// Dialog line id run once when the player enters the proximity box; 0 means none, and it
        /// is zeroed after firing.
        /// </summary>
        public int proxInt;
        /// <summary>
        /// Half-width and half-height of the proximity box centred on Position X/Z.
        /// </summary>
        public Point proxRadius = new Point(200, 200);

        /// <summary>
        /// When not zero, replaces the sheet offset Draw would derive from IDNumber.
        /// </summary>
        public Point TextureLeftCorner = Point.Zero;
        /// <summary>
        /// When true, Update skips the facing and dialog block, so the NPC keeps moving even with
        /// the player beside it.
        /// </summary>
        public bool disablePlayerInteraction;

        /// <summary>
        /// Set by Init and cleared by the first Update that acts on it.
        /// </summary>
        private bool removeAndAddSign;
        /// <summary>
        /// When true, the next Update removes this NPC plus the wagon and backpack animations and
        /// one nearby collider for each.
        /// </summary>
        private bool removeArch;
        /// <summary>
        /// All three waypoints start at the spawn X/Z, so pattern 0 stands in place until they are
        /// edited.
        /// </summary>
        public NPC(Vector3 position)
        {
            wayPointPosition[0] = new Vector2(position.X, position.Z);
            wayPointPosition[1] = new Vector2(position.X, position.Z);
            wayPointPosition[2] = new Vector2(position.X, position.Z);

            Name = "NPC";
            Position = position;
            // Center is the origin inside a 32x32 cell. Velocity (2,0,0) makes pattern 1 move 1
            // unit per frame (half velocity) and patterns 3 and 4 move 2.
            Center = new Vector2(16, 22);
            Size = new Vector3(12, 16, 6);
            Collidable = true;
            Breakable = true;
            Velocity = new Vector3(2f, 0, 0);
        }
        /// <summary>
        /// Only outside editing mode, and only for line pointers 231 to 234: if the local clock
        /// hour is before 9 or after 17 (18:00 to 8:59), the NPC is marked to be swapped for a
        /// sign.
        /// </summary>
        public override void Init()
        {
            if (!Game1.EDITING_MODE)
            {
                if (linePointer == 231 || linePointer == 232 || linePointer == 233 || linePointer == 234)
                {
                    DateTime now = DateTime.Now;
                    if (now.Hour < 9 || now.Hour > 17)
                    {
                        removeAndAddSign = true;
                    }
                }
            }
        }
        /// <summary>
        /// Only forwards to the base handler.
        /// </summary>
        public override void onCollision(string xz, Player entity)
        {
            base.onCollision(xz, entity);
        }
        /// <summary>
        /// Called every frame. Sections run in order, and the facing block jumps past movement with
        /// a goto.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            if (removeAndAddSign)
            {
                // Cleared first so the swap happens once even though Update keeps running this
                // frame.
                removeAndAddSign = false;
                // Shifts the NPC by (-8,0,-64); the sign then goes at that point plus (16,0,48), a
                // net (8,0,-16) from where the NPC stood.
                Position -= new Vector3(8, 0, (4 * 16));
                Alive = false;
                Sign toAdd = new Sign(Position + new Vector3(16, 0, 48));
                toAdd.SaveToMap = false;
                toAdd.IDNumber = 235;
                Game1.CurrentLevel.LevelObjects.Add(toAdd);

                // The new AnimTile is replaced at once by the tile ReturnTile gives back.
                AnimTile toAdd2 = new AnimTile();
                toAdd2 = AnimationsTypes.ReturnTile("Overworld/signs/sign2-16x16");
                toAdd2.position = new Vector2(Position.X, Position.Z);
                // Depth and the collision rectangle both use the tile offset times 4, the scale
                // sprites are drawn at, so the sign's blocking area matches its drawn base.
                toAdd2.zDepth = toAdd2.position.Y + toAdd2.offset.Y * 4;
                Game1.CurrentLevel.Coll_Anims.Add(new Rectangle((int)toAdd2.position.X + toAdd2.offset.X * 4, (int)toAdd2.position.Y + toAdd2.offset.Y * 4, toAdd2.collWidth * 4, toAdd2.collHeight * 4));
                Game1.CurrentLevel.Animations.Add(toAdd2);
            }
            else if (removeArch)
            {
                removeArch = false;
                Alive = false;
                // For each animation named wagon or backpack, removes the first collider whose X
                // lies strictly within ±32 of the animation and whose Y lies strictly between its
                // Y and Y+64, then removes the animation. i2 is stepped back so the element that
                // slides into the freed slot is not skipped.
                for (int i2 = 0; i2 < Game1.CurrentLevel.Animations.Count; i2++)
                {
                    if (Game1.CurrentLevel.Animations[i2].name == "Overworld/wagon-30x22" || Game1.CurrentLevel.Animations[i2].name == "Overworld/backpack-13x15")
                    {
                        for (int i = 0; i < Game1.CurrentLevel.Coll_Anims.Count; i++)
                        {
                            if (Game1.CurrentLevel.Coll_Anims[i].X < Game1.CurrentLevel.Animations[i2].position.X + 32 &&
                                Game1.CurrentLevel.Coll_Anims[i].X > Game1.CurrentLevel.Animations[i2].position.X - 32 &&
                                Game1.CurrentLevel.Coll_Anims[i].Y < Game1.CurrentLevel.Animations[i2].position.Y + 64 &&
                                Game1.CurrentLevel.Coll_Anims[i].Y > Game1.CurrentLevel.Animations[i2].position.Y + 0)
                            {
                                Game1.CurrentLevel.Coll_Anims.RemoveAt(i);
                                // Only one collider per matching animation is taken out.
                                break;
                            }
                        }
                        Game1.CurrentLevel.Animations.RemoveAt(i2);
                        i2--;
                    }
                }
            }
            // Runs every frame, even while facing the player, so the bounce started by
            // WeaponCollision always plays out.
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
            Rectangle r = Game1.player.GetRectangle();
            // Interaction box: the footprint Size X by Z times 4, centred on Position and padded
            // 32 on each side. With Size (12,16,6) it spans X-56 to X+56 (112 wide) and Z-44 to
            // Z+44 (88 tall).
            Rectangle n = new Rectangle((int)Position.X - (int)Size.X * 2 - 32, (int)Position.Z - (int)Size.Z * 2 - 32, (int)Size.X * 4 + 64, (int)Size.Z * 4 + 64);
            
            if (!disablePlayerInteraction)
            {
                // Entered while the player overlaps the box, or during the 600 ms grace after
                // leaving it.
                if (r.Intersects(n) || playerInWayTimer > 0)
                {
                    playerInWayTimer -= gameTime.ElapsedGameTime.Milliseconds;
                    Row = 0;
                    Frame = 0;
                    // The vector runs from the player to the NPC; after conversion to degrees,
                    // adding 180 turns it to point from the NPC to the player, and the checks
                    // below wrap it into 0..360.
                    float angle = VectorToAngle(new Vector2(Position.X - Game1.player.Position.X, Position.Z - Game1.player.Position.Z));
                    angle = MathHelper.ToDegrees(angle);
                    angle += 180;
                    if (angle < 0)
                    {
                        angle += 360f;
                    }
                    if (angle > 360)
                    {
                        angle -= 360;
                    }

                    // Four 90-degree wedges centred on 0, 90, 180 and 270 choose Row, Frame and
                    // flip; the 90 and 270 wedges share the side row and differ only by horizontal
                    // flip.
                    if (angle > 315 || angle <= 45)
                    {
                        Row = 0;
                        Frame = 1;
                    }
                    else if (angle > 45 && angle <= 135)
                    {
                        Row = 2;
                        Frame = 0;
                        Se = SpriteEffects.None;
                    }
                    else if (angle > 135 && angle <= 225)
                    {
                        Row = 0;
                        Frame = 0;
                    }
                    else
                    {
                        Row = 2;
                        Frame = 0;
                        Se = SpriteEffects.FlipHorizontally;
                    }

                    // The grace timer is reset only while truly overlapping, so the dialog prompt
                    // appears only then, while facing also lasts through the grace period.
                    if (r.Intersects(n))
                    {
                        playerInWayTimer = 600;
                        // The prompt shows only if this NPC has a line, no dialog is open, nothing
                        // is carried, and no open, teleport or pick-up prompt is already showing.
                        if (linePointer != -1 && Game1.Dialoger.DLines.Count < 1 && !Game1.player.PickedUpObject && !Game1.player.ShowOpenButton && !Game1.player.ShowTeleportButton && !Game1.player.ShowPickUpButton)
                        {
                            Game1.player.ShowDialogButton = true;
                            if (Input.A_Button_Pressed() && Game1.player.SwordSwingWait < 1 && Game1.player.noDialogBuffer < 1 && !Game1.player.killInteractButton)
                            {
                                // Clears a shield or bow pose before starting dialog.
                                if (Game1.player.CurrentAnimation.ToString().Contains("Shield") || Game1.player.CurrentAnimation.ToString().Contains("Bow"))
                                {
                                    Game1.player.ClearPlayer();
                                }
                                DialogLibrary.NPC_RunLine(IDNumber, linePointer, new Vector2((int)Position.X, (int)Position.Z));
                            }
                        }
                    }
                    // Skips all movement, so the NPC stands still while facing the player but
                    // still runs the proximity check.
                    goto CheckDialog;
                }
            }
            // While a pause is counting down, neither animation nor movement advances.
            if (waitTimer > 0)
            {
                waitTimer -= gameTime.ElapsedGameTime.Milliseconds;
            }
            else
            {
                // Frames advance every 150 ms, wrapping at 1 for FrameX 1 or 2 and at 7 for FrameX
                // 3.
                Timer += gameTime.ElapsedGameTime.Milliseconds;
                if (Timer > 150)
                {
                    Timer = 0;
                    Frame++;
                    if (Frame > 1 && FrameX < 3)
                        Frame = 0;
                    if (Frame > 7 && FrameX == 3)
                        Frame = 0;
                }
                // Pattern 0 walks toward the current waypoint one axis at a time, 2 units per
                // frame, counting arrival as within ±2 on each axis.
                if (pattern == 0)
                {
                    if (xFirst[nextWaypoint])
                    {
                        // X is inside the ±2 band, so now either arrive or step along Z.
                        if (Position.X >= wayPointPosition[nextWaypoint].X - 2 && Position.X <= wayPointPosition[nextWaypoint].X + 2)
                        {
                            if (Position.Z >= wayPointPosition[nextWaypoint].Y - 2 && Position.Z <= wayPointPosition[nextWaypoint].Y + 2)
                            {
                                // On arrival: pause 2000 ms, show the action row, and pick a
                                // random next waypoint, which can be the same one, giving another
                                // pause in place.
                                waitTimer = 2000;
                                Row = wayPointAction[nextWaypoint];
                                Frame = 0;
                                // Action 4 becomes the flipped side row; in this X-first branch
                                // action 3 becomes row 0, frame 1.
                                if (Row == 4)
                                {
                                    Row = 2;
                                    Frame = 0;
                                    Se = SpriteEffects.FlipHorizontally;
                                }
                                else if (Row == 3)
                                {
                                    Row = 0;
                                    Frame = 1;
                                }
                                Timer = 0;
                                nextWaypoint = Game1.RandomNumber.Next(3);
                            }
                            else
                            {
                                // Steps toward the target Z; the two checks cannot both be true,
                                // and inside ±2 neither moves.
                                if (Position.Z < wayPointPosition[nextWaypoint].Y - 2)
                                {
                                    Position.Z += 2;
                                    Row = 1;
                                }
                                if (Position.Z > wayPointPosition[nextWaypoint].Y + 2)
                                {
                                    Position.Z -= 2;
                                    Row = 3;
                                }
                            }
                        }
                        else
                        {
                            // Steps toward the target X, flipping the sprite when moving toward
                            // smaller X.
                            if (Position.X < wayPointPosition[nextWaypoint].X - 2)
                            {
                                Position.X += 2;
                                Se = SpriteEffects.None;
                                Row = 2;
                            }
                            if (Position.X > wayPointPosition[nextWaypoint].X + 2)
                            {
                                Position.X -= 2;
                                Se = SpriteEffects.FlipHorizontally;
                                Row = 2;
                            }
                        }
                    }
                    else
                    {
                        // Z-first mirror of the branch above: finish Z within ±2, then X.
                        if (Position.Z >= wayPointPosition[nextWaypoint].Y - 2 && Position.Z <= wayPointPosition[nextWaypoint].Y + 2)
                        {
                            if (Position.X >= wayPointPosition[nextWaypoint].X - 2 && Position.X <= wayPointPosition[nextWaypoint].X + 2)
                            {
                                waitTimer = 2000;
                                Row = wayPointAction[nextWaypoint];
                                Frame = 0;
                                // Action 4 becomes the flipped side row; in this Z-first branch
                                // the value remapped to row 0, frame 1 is 5.
                                if (Row == 4)
                                {
                                    Row = 2;
                                    Frame = 0;
                                    Se = SpriteEffects.FlipHorizontally;
                                }
                                else if (Row == 5)
                                {
                                    Row = 0;
                                    Frame = 1;
                                }
                                Timer = 0;
                                nextWaypoint = Game1.RandomNumber.Next(3);
                            }
                            else
                            {
                                if (Position.X < wayPointPosition[nextWaypoint].X - 2)
                                {
                                    Position.X += 2;
                                    Se = SpriteEffects.None;
                                    Row = 2;
                                }
                                if (Position.X > wayPointPosition[nextWaypoint].X + 2)
                                {
                                    Position.X -= 2;
                                    Se = SpriteEffects.FlipHorizontally;
                                    Row = 2;
                                }
                            }
                        }
                        else
                        {
                            if (Position.Z < wayPointPosition[nextWaypoint].Y - 2)
                            {
                                Position.Z += 2;
                                Row = 1;
                            }
                            if (Position.Z > wayPointPosition[nextWaypoint].Y + 2)
                            {
                                Position.Z -= 2;
                                Row = 3;
                            }
                        }
                    }
                }
                else
                {
                    // Patterns 1 to 4 take facing from the velocity signs; a nonzero Z velocity
                    // overrides the X row.
                    if (Velocity.X > 0)
                    {
                        Row = 2;
                        Se = SpriteEffects.None;
                    }
                    if (Velocity.X < 0)
                    {
                        Row = 2;
                        Se = SpriteEffects.FlipHorizontally;
                    }
                    if (Velocity.Z > 0)
                        Row = 1;
                    if (Velocity.Z < 0)
                        Row = 3;

                    // Pattern 1 moves along X by half the velocity, between waypoint 0's X and
                    // that plus travelDistance.X*4; with defaults that is 0 to 128 at 1 unit per
                    // frame.
                    if (pattern == 1)
                    {
                        Position.X += Velocity.X / 2;
                        if (Position.X > wayPointPosition[0].X + travelDistance.X * 4 || Position.X < wayPointPosition[0].X)
                        {
                            // Past either end: reverse, pause for WAIT_TIME and restart the walk
                            // cycle.
                            Velocity *= -1;
                            MathHelper.Clamp(Position.X, wayPointPosition[0].X, wayPointPosition[0].X + travelDistance.X * 4);
                            waitTimer = WAIT_TIME;
                            Frame = 0;
                        }
                    }
                    else if (pattern == 2)
                    {
                        // The constructor gives only X velocity, so Z is set to 1 to start the
                        // vertical patrol at 0.5 units per frame; the X component stays but is not
                        // applied here.
                        if (Velocity.Z == 0)
                        {
                            Velocity.Z = 1;
                        }
                        Position.Z += Velocity.Z / 2;
                        if (Position.Z > wayPointPosition[0].Y + travelDistance.Y * 4 || Position.Z < wayPointPosition[0].Y)
                        {
                            Velocity *= -1;
                            MathHelper.Clamp(Position.Z, wayPointPosition[0].Y, wayPointPosition[0].Y + travelDistance.Y * 4);
                            waitTimer = WAIT_TIME;
                            Frame = 0;
                        }
                    }
                    else if (pattern == 3)
                    {
                        // Pattern 3 moves by full velocity and, on overshooting an edge of the
                        // box, snaps to that edge and turns onto the other axis. Starting at the
                        // box corner with (2,0,0): right edge gives (0,0,2), bottom gives
                        // (-2,0,0), left gives (0,0,-2), top gives (2,0,0), a closed loop.
                        Position += Velocity;
                        if (Position.X > wayPointPosition[0].X + travelDistance.X * 4)
                        {
                            Velocity = new Vector3(0, 0, Velocity.X * 1);
                            Position.X = wayPointPosition[0].X + travelDistance.X * 4;
                            waitTimer = WAIT_TIME;
                            Frame = 0;
                        }
                        else if (Position.X < wayPointPosition[0].X)
                        {
                            Velocity = new Vector3(0, 0, Velocity.X * 1);
                            Position.X = wayPointPosition[0].X;
                            waitTimer = WAIT_TIME;
                            Frame = 0;
                        }
                        else if (Position.Z > wayPointPosition[0].Y + travelDistance.Y * 4)
                        {
                            Velocity = new Vector3(Velocity.Z * -1, 0, 0);
                            Position.Z = wayPointPosition[0].Y + travelDistance.Y * 4;
                            waitTimer = WAIT_TIME;
                            Frame = 0;
                        }
                        else if (Position.Z < wayPointPosition[0].Y)
                        {
                            Velocity = new Vector3(Velocity.Z * -1, 0, 0);
                            Position.Z = wayPointPosition[0].Y;
                            waitTimer = WAIT_TIME;
                            Frame = 0;
                        }
                    }
                    else if (pattern == 4)
                    {
                        // Pattern 4 uses the opposite signs when turning, so starting the same way
                        // it circles the box in the other direction.
                        Position += Velocity;
                        if (Position.X > wayPointPosition[0].X + travelDistance.X * 4)
                        {
                            Velocity = new Vector3(0, 0, Velocity.X * -1);
                            Position.X = wayPointPosition[0].X + travelDistance.X * 4;
                            waitTimer = WAIT_TIME;
                            Frame = 0;
                        }
                        else if (Position.X < wayPointPosition[0].X)
                        {
                            Velocity = new Vector3(0, 0, Velocity.X * -1);
                            Position.X = wayPointPosition[0].X;
                            waitTimer = WAIT_TIME;
                            Frame = 0;
                        }
                        else if (Position.Z > wayPointPosition[0].Y + travelDistance.Y * 4)
                        {
                            Velocity = new Vector3(Velocity.Z * 1, 0, 0);
                            Position.Z = wayPointPosition[0].Y + travelDistance.Y * 4;
                            waitTimer = WAIT_TIME;
                            Frame = 0;
                        }
                        else if (Position.Z < wayPointPosition[0].Y)
                        {
                            Velocity = new Vector3(Velocity.Z * 1, 0, 0);
                            Position.Z = wayPointPosition[0].Y;
                            waitTimer = WAIT_TIME;
                            Frame = 0;
                        }
                    }
                }
            }

            // The goto from the facing block also lands here, so proximity dialog fires whether or
            // not the NPC moved this frame.
            CheckDialog:
            if (proxInt != 0 && !Game1.player.EnteringDoor)
            {
                // The box spans Position ± proxRadius, 400 by 400 with the default 200, and only
                // the player's position point is tested.
                Rectangle p = new Rectangle((int)Position.X - proxRadius.X, (int)Position.Z - proxRadius.Y, proxRadius.X * 2, proxRadius.Y * 2);
                if (p.Contains((int)Game1.player.Position.X, (int)Game1.player.Position.Z))
                {
                    // Runs once: proxInt is zeroed right away so later frames skip this block.
                    DialogLibrary.RunLine(proxInt);
                    proxInt = 0;
                    if (Game1.player.CurrentAnimation.ToString().Contains("Shield") || Game1.player.CurrentAnimation.ToString().Contains("Bow"))
                    {
                        Game1.player.ClearPlayer();
                    }
                    // A running player on frame 5 is put back to frame 0 when the line starts.
                    if (Game1.player.CurrentAnimation == Player.Animations.Run_Down ||
                        Game1.player.CurrentAnimation == Player.Animations.Run_Side || 
                        Game1.player.CurrentAnimation == Player.Animations.Run_Up)
                    {
                        if (Game1.player.Frame == 5)
                        {
                            Game1.player.Frame = 0;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Draws the NPC cell, then a second fixed cell, then the debug overlay when the object
        /// editor is debugging.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            if (FrameX == 1 || FrameX == 2)
            {
                // The sheet holds one 64x128 block per IDNumber, 16 blocks across, giving 2 frame
                // columns by 4 rows of 32x32. IDNumber 35 gives xOff 3*64=192 and yOff 2*128=256,
                // so the source is (192+Frame*32, 256+Row*32).
                int yOff = IDNumber / 16;
                int xOff = IDNumber % 16;
                yOff *= 128;
                xOff *= 64;
                if (TextureLeftCorner != Point.Zero)
                {
                    yOff = TextureLeftCorner.Y;
                    xOff = TextureLeftCorner.X;
                }
                spriteBatch.Draw(Game1.npcsheet, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(xOff + Frame * 32, yOff + Row * 32, 32, 32), Color.White, 0, Center, Scale, Se, Position.Z + Zdepth);
                // The same 32x16 cell at (992,1008) for every NPC, with its own origin and a depth
                // of 5+Zdepth that does not follow Position.Z.
                spriteBatch.Draw(Game1.npcsheet, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(32 * 31, 16 * 63, 32, 16), Color.White, 0, new Vector2(16, 7), Scale, Se, 5 + Zdepth);
            }
            else if (FrameX == 3)
            {
                // Layout 3 uses 50x55 cells starting at Y 793 and doubles the origin for the
                // larger cell.
                spriteBatch.Draw(Game1.npcsheet, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(Frame * 50, 13 * 61 + Row * 55, 50, 55), Color.White, 0, Center * 2, Scale, Se, Position.Z);
            }

            // Patterns 1 to 4 show their patrol area in pink at scale 4; any other pattern shows
            // waypoints 0, 1 and 2 as green, red and blue squares at slightly staggered depths so
            // they never tie.
            if (Game1.objectEditor.debugging)
            {
                if (pattern > 0 && pattern < 5)
                {
                    if (pattern == 1)
                    {
                        // For pattern 1 the area width is travelDistance.X plus Size.X, drawn at
                        // scale 4 to match world units.
                        spriteBatch.Draw(Game1.square, new Vector2((int)wayPointPosition[0].X, (int)wayPointPosition[0].Y), new Rectangle(0, 0, travelDistance.X + (int)Size.X, (int)Size.Z), Color.Pink * 0.5f,
                            0, Vector2.Zero, 4, SpriteEffects.None, (int)wayPointPosition[0].Y - 1);
                    }
                    else if (pattern == 2)
                    {
                        spriteBatch.Draw(Game1.square, new Vector2((int)wayPointPosition[0].X, (int)wayPointPosition[0].Y), new Rectangle(0, 0, (int)Size.Z, travelDistance.Y + (int)Size.Z), Color.Pink * 0.5f,
                            0, Vector2.Zero, 4, SpriteEffects.None, (int)wayPointPosition[0].Y - 1);
                    }
                    else
                    {
                        spriteBatch.Draw(Game1.square, new Vector2((int)wayPointPosition[0].X, (int)wayPointPosition[0].Y), new Rectangle(0, 0, travelDistance.X, travelDistance.Y), Color.Pink * 0.5f,
                            0, Vector2.Zero, 4, SpriteEffects.None, (int)wayPointPosition[0].Y - 1);
                    }
                }
                else
                {
                    spriteBatch.Draw(Game1.square, new Vector2((int)wayPointPosition[0].X, (int)wayPointPosition[0].Y), new Rectangle(0, 0, 16, 16), Color.Green * 0.7f,
                        0, new Vector2(8, 13), 4, Se, wayPointPosition[0].Y - 16.1f);
                    spriteBatch.Draw(Game1.square, new Vector2((int)wayPointPosition[1].X, (int)wayPointPosition[1].Y), new Rectangle(0, 0, 16, 16), Color.Red * 0.7f,
                        0, new Vector2(8, 13), 4, Se, wayPointPosition[1].Y - 16.2f);
                    spriteBatch.Draw(Game1.square, new Vector2((int)wayPointPosition[2].X, (int)wayPointPosition[2].Y), new Rectangle(0, 0, 16, 16), Color.Blue * 0.7f,
                        0, new Vector2(8, 13), 4, Se, wayPointPosition[2].Y - 16.3f);
                }
                // Holding K shows the proximity box at scale 1, centred by using proxRadius as the
                // origin.
                if (Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.K))
                {
                    spriteBatch.Draw(Game1.square, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(0, 0, proxRadius.X * 2, proxRadius.Y * 2), Color.Red * 0.2f,
                        0, new Vector2(proxRadius.X, proxRadius.Y), 1, Se, Position.Z - 16f);
                }
            }
        }
        /// <summary>
        /// Editor preview: draws the first sheet cell at the given point, with a depth taken from
        /// the mouse Y offset from the camera centre minus 360.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            float pos0 = (int)Game1.Camera.Center.Y - 360 + Input.MousePosition.Y;

            if (Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.LeftShift) || Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.RightShift))
                pos0 = ((pos0) / 64) * 64;
            pos0 = ((pos0) / 4) * 4;

            spriteBatch.Draw(Game1.npcsheet, new Vector2((int)position.X, (int)position.Y), new Rectangle(0, 0, 32, 32), Color.White, 0, Center, 4, SpriteEffects.None, pos0);
        }
        /// <summary>
        /// Takes no damage: resets scale to 4, finishes any running tween, and starts a bounce; the
        /// damage and type arguments are not read.
        /// </summary>
        public override void WeaponCollision(int damage, WeaponTypes damageType)
        {
            Scale = 4;
            tweener.TargetCancelAndComplete();
            bounce(4.5f, 0.2f, 1);
        }
    }
}
