/*
 * Runs a moving laser emitter that slides along a line or around a rectangle and fires up to four
 * beams along the grid axes. Each beam is cut short at the first wall tile or collidable object,
 * and the player is electrocuted whenever their position falls inside one. Init reads the editable
 * fields, so they must be set first: it records the rectangle's origin, moves the emitter to the
 * chosen corner and picks the starting velocity from pattern and startCorner. Update is paused
 * during item pickup and dialogue; otherwise it advances the animation, moves the emitter and
 * recomputes Lup, Ldown, Lright and Lleft. Draw then reads those lengths to stretch the beam
 * sprites.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Linq;

namespace BlossomTales2
{
    public class FourWayLaser : LevelObject
    {
        /// <summary>
        /// Top-left corner of the travel rectangle; Init overwrites it with Position, so the
        /// constructor's value only lasts until Init runs.
        /// </summary>
        public Vector3 startPosition = new Vector3();
        /// <summary>
        /// Each flag enables one beam; a disabled beam is neither tested against the player nor
        /// drawn, and its length stays at its last value.
        /// </summary>
        public bool up = true;
        public bool down = true;
        public bool left = true;
        public bool right = true;
        /// <summary>
        /// Current beam lengths in pixels, measured from the emitter's centre line to the first
        /// blocker; written by Update and read by Draw. When a wall scan finds no tile with value
        /// 1, the previous frame's length is kept.
        /// </summary>
        private int Lup = 0;
        private int Lright = 0;
        private int Ldown = 0;
        private int Lleft = 0;
        /// <summary>
        /// Width (X) and height (Y) of the travel rectangle in pixels, measured from startPosition.
        /// </summary>
        public Point travelDist = new Point(200, 200);
        /// <summary>
        /// Corner the emitter starts at, in clockwise screen order: 0 top-left, 1 top-right, 2
        /// bottom-right, 3 bottom-left, since Draw uses Z as the screen y that grows downward.
        /// </summary>
        public int startCorner = 0;
        /// <summary>
        /// Pixels moved per Update call, not scaled by elapsed time.
        /// </summary>
        public float speed = 2;
        /// <summary>
        /// Movement: 0 back and forth along X, 1 back and forth along Z, 2 clockwise around the
        /// rectangle, 3 counter-clockwise.
        /// </summary>
        public int pattern = 0;
        /// <summary>
        /// Row offset, 0 to 5, into the beam texture strip; laserTimer cycles it to animate the
        /// beams.
        /// </summary>
        private int laserFrame = 0;
        private int laserTimer = 0;

        public FourWayLaser(Vector3 position)
        {
            Name = "FourWayLaser";
            Position = position;
            startPosition = position;
            // Init zeroes and replaces this velocity.
            Velocity = new Vector3(2, 0, 0);
            Size = new Vector3(16, 0, 16);
            Collidable = false;
            TwoDimentional = true;
            // With USE_TAOS the sprite's place comes from Game1.TextureOffsets by file name;
            // otherwise the class loads its own texture by name.
            if (Game1.USE_TAOS)
            {
                TextureOffset = Game1.TextureOffsets[Name + ".png"];
            }
            else
            {
                Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
            }
        }//End of constructor

        public override void Init()
        {
            // Position here is the editor-placed point; it becomes the rectangle's top-left corner
            // before the emitter is shifted to the start corner.
            startPosition = Position;
            if (startCorner == 1)
            {
                Position.X = startPosition.X + travelDist.X;
            }
            else if (startCorner == 2)
            {
                Position.X = startPosition.X + travelDist.X;
                Position.Z = startPosition.Z + travelDist.Y;
            }
            else if (startCorner == 3)
            {
                Position.Z = startPosition.Z + travelDist.Y;
            }

            // Only one axis ever moves at a time: each branch below sets a single component to
            // plus or minus speed.
            Velocity = Vector3.Zero;
            // Patterns 0 and 1 move forward only from corner 0; any other corner starts moving
            // back toward the origin edge. For example, pattern 0 with corner 1 and speed 2 starts
            // at startPosition.X + travelDist.X with Velocity.X = -2.
            if (pattern == 0)
            {
                if (startCorner == 0)
                {
                    Velocity.X = speed;
                }
                else
                {
                    Velocity.X = -speed;
                }
            }
            else if (pattern == 1)
            {
                if (startCorner == 0)
                {
                    Velocity.Z = speed;
                }
                else
                {
                    Velocity.Z = -speed;
                }
            }
            else if (pattern == 2)
            {
                // Pattern 2's first leg follows the clockwise edge leaving the start corner:
                // right, down, left or up for corners 0 to 3.
                if (startCorner == 0)
                {
                    Velocity.X = speed;
                }
                else if (startCorner == 1)
                {
                    Velocity.Z = speed;
                }
                else if (startCorner == 2)
                {
                    Velocity.X = -speed;
                }
                else
                {
                    Velocity.Z = -speed;
                }
            }
            else if (pattern == 3)
            {
                // Pattern 3 leaves each corner counter-clockwise: down, left, up or right for
                // corners 0 to 3.
                if (startCorner == 0)
                {
                    Velocity.Z = speed;
                }
                else if (startCorner == 1)
                {
                    Velocity.X = -speed;
                }
                else if (startCorner == 2)
                {
                    Velocity.Z = -speed;
                }
                else
                {
                    Velocity.X = speed;
                }
            }
        }

        public override void Update(GameTime gameTime)
        {
            // Everything here, including beam damage, freezes while the player plays the get-item
            // animation or either dialogue queue has lines.
            if (Game1.player.CurrentAnimation != Player.Animations.GetItem && Game1.Narrator.DLines.Count < 1 && Game1.Dialoger.DLines.Count < 1)
            {
                // Beams cycle through six texture rows, advancing once more than 60 ms have added
                // up; the timer resets to zero, so any leftover time is dropped.
                laserTimer += gameTime.ElapsedGameTime.Milliseconds;
                if (laserTimer > 60)
                {
                    laserTimer = 0;
                    laserFrame++;
                    if (laserFrame > 5)
                    {
                        laserFrame = 0;
                    }
                }
                // Base animation counter, cycling 0 to 2 on the same 60 ms step.
                Timer += gameTime.ElapsedGameTime.Milliseconds;
                if (Timer > 60)
                {
                    Timer = 0;
                    Frame++;
                    if (Frame > 2)
                    {
                        Frame = 0;
                    }
                }
                //Change direction at certain variation
                if (pattern == 0)
                {
                    // Bounce at either end: the whole velocity is negated and the position is
                    // clamped to the edge, so overshoot never builds up.
                    Position.X += Velocity.X;
                    if (Position.X > startPosition.X + travelDist.X)
                    {
                        Velocity *= -1;
                        Position.X = startPosition.X + travelDist.X;
                    }
                    if (Position.X < startPosition.X)
                    {
                        Velocity *= -1;
                        Position.X = startPosition.X;
                    }
                }
                else if (pattern == 1)
                {
                    Position.Z += Velocity.Z;
                    if (Position.Z > startPosition.Z + travelDist.Y)
                    {
                        Velocity *= -1;
                        Position.Z = startPosition.Z + travelDist.Y;
                    }
                    if (Position.Z < startPosition.Z)
                    {
                        Velocity *= -1;
                        Position.Z = startPosition.Z;
                    }
                }
                else if (pattern == 2)
                {
                    // Only one component is nonzero, so the emitter moves along one edge; on
                    // passing a side the velocity turns 90 degrees and the position is clamped.
                    // The checks are else-if, so at most one turn happens per frame. Trace with
                    // speed 2: moving down (Z = +2) past the bottom gives X = -2, heading left;
                    // moving right (X = +2) past the right side gives Z = +2, heading down. This
                    // makes a clockwise loop.
                    Position += Velocity;
                    if (Position.Z > startPosition.Z + travelDist.Y)
                    {
                        Velocity = new Vector3(Velocity.Z * -1, 0, 0);
                        Position.Z = startPosition.Z + travelDist.Y;
                    }
                    else if (Position.Z < startPosition.Z)
                    {
                        Velocity = new Vector3(Velocity.Z * -1, 0, 0);
                        Position.Z = startPosition.Z;
                    }
                    else if (Position.X > startPosition.X + travelDist.X)
                    {
                        Velocity = new Vector3(0, 0, Velocity.X);
                        Position.X = startPosition.X + travelDist.X;
                    }
                    else if (Position.X < startPosition.X)
                    {
                        Velocity = new Vector3(0, 0, Velocity.X);
                        Position.X = startPosition.X;
                    }
                }
                else if (pattern == 3)
                {
                    // Same as pattern 2 with the turn signs swapped, giving a counter-clockwise
                    // loop. Moving down past the bottom gives X = +speed, heading right; moving
                    // right past the right side gives Z = -speed, heading up.
                    Position += Velocity;
                    if (Position.Z > startPosition.Z + travelDist.Y)
                    {
                        Velocity = new Vector3(Velocity.Z, 0, 0);
                        Position.Z = startPosition.Z + travelDist.Y;
                    }
                    else if (Position.Z < startPosition.Z)
                    {
                        Velocity = new Vector3(Velocity.Z, 0, 0);
                        Position.Z = startPosition.Z;
                    }
                    else if (Position.X > startPosition.X + travelDist.X)
                    {
                        Velocity = new Vector3(0, 0, Velocity.X * -1);
                        Position.X = startPosition.X + travelDist.X;
                    }
                    else if (Position.X < startPosition.X)
                    {
                        Velocity = new Vector3(0, 0, Velocity.X * -1);
                        Position.X = startPosition.X;
                    }
                }

                //Get center tile.
                int tileX = ((int)Position.X + 32) / 64;
                // Tiles are 64 pixels and adding 32 takes the emitter's centre, so Position 100,
                // 300 gives column 2, row 5. Grid_Collision is indexed [row from Z, column from
                // X].
                int tileZ = ((int)Position.Z + 32) / 64;
                Rectangle r;

                // The player counts as hit only when this single point, the player's truncated X
                // and Z, lies inside a beam rectangle.
                Point playerPosP = new Point((int)Game1.player.Position.X, (int)Game1.player.Position.Z);

                //Does the laser detect the player?
                int lowest = 0;
                if (up)
                {
                    // Scans from the emitter's row upward for the first tile with value 1. For
                    // example, Z = 300 (row 5) with a wall in row 2 gives Lup = 300 - 128 - 32 =
                    // 140, so the beam spans 192 to 332 and ends at that row's bottom edge.
                    for (int i = tileZ; i >= 0; i--)
                    {
                        if (Game1.CurrentLevel.Grid_Collision[i, tileX] == 1)
                        {
                            Lup = (int)Position.Z - (i * 64) - 32;
                            break;
                        }
                    }
                    // Beam hit box: 32 pixels wide, centred on the emitter's 64-pixel footprint,
                    // reaching up from the centre line by Lup.
                    r = new Rectangle((int)Position.X + 16, (int)Position.Z + 32 - Lup, 32, Lup);
                    lowest = 0;
                    // Among collidable objects crossing the beam, the one whose bottom is lowest
                    // (nearest the emitter) cuts the beam to end at that bottom; negative lengths
                    // clamp to 0. The constructor leaves the laser itself non-collidable, so its
                    // own rectangle is skipped.
                    for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                    {
                        if (Game1.CurrentLevel.LevelObjects[i].Collidable)
                        {
                            Rectangle R = Game1.CurrentLevel.LevelObjects[i].GetRectangle();
                            if (r.Intersects(R))
                            {
                                int b = R.Bottom;
                                if (b > lowest)
                                {
                                    lowest = b;
                                    Lup = (int)Position.Z + 32 - lowest;
                                    if (Lup < 0)
                                    {
                                        Lup = 0;
                                    }
                                }
                            }
                        }
                    }
                    // Rebuilt after clipping so the player test uses the final length.
                    r = new Rectangle((int)Position.X + 16, (int)Position.Z + 32 - Lup, 32, Lup);
                    if (r.Contains(playerPosP))
                    {
                        Game1.player.Electrocute(1);
                    }
                }
                if (down)
                {
                    // Downward scan: Ldown reaches the top edge of the first wall row. For
                    // example, Z = 300 with a wall in row 8 gives 512 - 300 - 32 = 180, spanning
                    // 332 to 512.
                    for (int i = tileZ; i < Game1.CurrentLevel.Grid_Collision.GetLength(0); i++)
                    {
                        if (Game1.CurrentLevel.Grid_Collision[i, tileX] == 1)
                        {
                            Ldown = (i * 64) - (int)Position.Z - 32;
                            break;
                        }
                    }
                    r = new Rectangle((int)Position.X + 16, (int)Position.Z + 32, 32, Ldown);
                    // The smallest object top below 4000 wins, and Ldown = R.Y - Z - 32 so the
                    // beam stops at that top; for example, a top of 400 with Z = 300 gives 68.
                    lowest = 4000;
                    for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                    {
                        if (Game1.CurrentLevel.LevelObjects[i].Collidable)
                        {
                            Rectangle R = Game1.CurrentLevel.LevelObjects[i].GetRectangle();
                            if (r.Intersects(R))
                            {
                                int t = R.Y;
                                if (t < lowest)
                                {
                                    lowest = t;
                                    Ldown = (lowest - (int)Position.Z) + 32 - 64;
                                    if (Ldown < 0)
                                    {
                                        Ldown = 0;
                                    }
                                }
                            }
                        }
                    }
                    r = new Rectangle((int)Position.X + 16, (int)Position.Z + 32, 32, Ldown);
                    if (r.Contains(playerPosP))
                    {
                        Game1.player.Electrocute(1);
                    }
                }
                if (right)
                {
                    // Rightward scan along the emitter's row: Lright = i*64 - X - 32, ending at
                    // the wall column's left edge. For example, X = 100 with a wall in column 6
                    // gives 252, spanning 132 to 384.
                    for (int i = tileX; i < Game1.CurrentLevel.Grid_Collision.GetLength(1); i++)
                    {
                        if (Game1.CurrentLevel.Grid_Collision[tileZ, i] == 1)
                        {
                            Lright = (i * 64) - 64 - (int)Position.X + 32;
                            break;
                        }
                    }
                    r = new Rectangle((int)Position.X + 32, (int)Position.Z + 16, Lright, 32);
                    lowest = 9000;
                    for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                    {
                        if (Game1.CurrentLevel.LevelObjects[i].Collidable)
                        {
                            Rectangle R = Game1.CurrentLevel.LevelObjects[i].GetRectangle();
                            if (r.Intersects(R))
                            {
                                // The blocking edge is taken from the object's Position.X minus
                                // twice Size.X, not from its rectangle; the leftmost such edge
                                // below 9000 sets Lright = edge - X - 32.
                                int l = (int)Game1.CurrentLevel.LevelObjects[i].Position.X - ((int)Game1.CurrentLevel.LevelObjects[i].Size.X * 2);
                                if (l < lowest)
                                {
                                    lowest = l;
                                    Lright = (lowest - (int)Position.X) + 32 - 64;
                                    if (Lright < 0)
                                    {
                                        Lright = 0;
                                    }
                                }
                            }
                        }
                    }
                    r = new Rectangle((int)Position.X + 32, (int)Position.Z + 16, Lright, 32);
                    if (r.Contains(playerPosP))
                    {
                        Game1.player.Electrocute(1);
                    }
                }
                if (left)
                {
                    // Leftward scan: Lleft reaches the right edge of the wall column. For example,
                    // X = 300 (column 5) with a wall in column 2 gives 332 - 192 = 140.
                    for (int i = tileX; i >= 0; i--)
                    {
                        if (Game1.CurrentLevel.Grid_Collision[tileZ, i] == 1)
                        {
                            Lleft = (int)Position.X + 32 - ((i * 64) + 64);
                            break;
                        }
                    }
                    r = new Rectangle((int)Position.X + 32 - Lleft, (int)Position.Z + 16, Lleft, 32);
                    lowest = 0;
                    for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                    {
                        if (Game1.CurrentLevel.LevelObjects[i].Collidable)
                        {
                            Rectangle R = Game1.CurrentLevel.LevelObjects[i].GetRectangle();
                            if (r.Intersects(R))
                            {
                                // The edge is Position.X plus twice Size.X; the largest one wins,
                                // and Lleft = X + 32 - edge.
                                int t = (int)Game1.CurrentLevel.LevelObjects[i].Position.X + ((int)Game1.CurrentLevel.LevelObjects[i].Size.X * 2);
                                if (t > lowest)
                                {
                                    lowest = t;
                                    Lleft = (int)Position.X + 32 - lowest;
                                    if (Lleft < 0)
                                    {
                                        Lleft = 0;
                                    }
                                }
                            }
                        }
                    }
                    r = new Rectangle((int)Position.X + 32 - Lleft, (int)Position.Z + 16, Lleft, 32);
                    if (r.Contains(playerPosP))
                    {
                        Game1.player.Electrocute(1);
                    }
                }
            }
        }//End of update

        /// <summary>
        /// Base and shadow are drawn at 4x from 32-pixel atlas cells. Each beam is a one-pixel
        /// texture row stretched by scale: 4 across, giving 56 pixels wide, and its length along,
        /// so a length of 140 draws 140 pixels.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            //Draw base
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X + 32, (int)Position.Z), new Rectangle(TextureOffset.X, TextureOffset.Y, 32, 32), Color.White, 0, new Vector2(16, 13), 4f, SpriteEffects.None, Position.Z + 32 + Zdepth);

            //Draw circle shadow
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X + 32, (int)Position.Z + 32), new Rectangle(TextureOffset.X, TextureOffset.Y + 32, 32, 18), Color.White * 0.3f, 0, new Vector2(16, 7), 4f, SpriteEffects.None, 7.5f + Zdepth);

            //Draw up 
            if (up)
            {
                // Origin (7, 0) centres the 14-pixel row horizontally and hangs it from its top
                // edge, so drawing at Z + 32 - Lup fills exactly up to the hit box's top.
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X + 32, (int)Position.Z + 32 - Lup), new Rectangle(TextureOffset.X + 32, TextureOffset.Y + 16 + laserFrame, 14, 1), Color.White, 0, new Vector2(7, 0), new Vector2(4, Lup), SpriteEffects.None, Position.Z + Zdepth - 0.11f);
            }

            //Draw down 
            if (down)
            {
                // Starts 4 pixels below the centre line and is 4 pixels shorter, so it still ends
                // at Z + 32 + Ldown; its layer depth follows that far end rather than Zdepth.
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X + 32, (int)Position.Z + 32 + 4), new Rectangle(TextureOffset.X + 32, TextureOffset.Y + 16 + laserFrame, 14, 1), Color.White, 0, new Vector2(7, 0), new Vector2(4, Ldown - 4), SpriteEffects.None, Position.Z + 32 + Ldown - 0.4f);
            }
            //Draw right 
            if (right)
            {
                // Rotating by -90 degrees turns the strip's stretched length toward +X, so the
                // beam grows right; it is drawn 20 pixels above the centre line of its 32-pixel
                // hit strip.
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X + 32, (int)Position.Z + 32 - 20), new Rectangle(TextureOffset.X + 32, TextureOffset.Y + 16 + laserFrame, 14, 1), Color.White, (float)-Math.PI * 0.5f, new Vector2(7, 0), new Vector2(4, Lright), SpriteEffects.None, Position.Z + 32 + Zdepth - 0.2f);
            }

            //Draw left 
            if (left)
            {
                // Rotating by +90 degrees points the stretched strip toward -X.
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X + 32, (int)Position.Z + 32 - 20), new Rectangle(TextureOffset.X + 32, TextureOffset.Y + 16 + laserFrame, 14, 1), Color.White, (float)Math.PI * 0.5f, new Vector2(7, 0), new Vector2(4, Lleft), SpriteEffects.None, Position.Z + 32 + Zdepth - 0.3f);
            }

            //Debugging line.
            if (Game1.objectEditor.debugging)
            {
                // Editor overlay: a half-transparent box over the travel area, either the full
                // rectangle for the loop patterns or a 16-pixel strip centred on the path for the
                // line patterns.
                if (pattern == 2 || pattern == 3)
                {
                    spriteBatch.Draw(Game1.square, new Vector2((int)startPosition.X, (int)startPosition.Z), new Rectangle(0, 0, travelDist.X, travelDist.Y), Color.White * 0.5f, 0, new Vector2(0, 0), new Vector2(1), SpriteEffects.None, 5000);
                }
                if (pattern == 0)
                {
                    spriteBatch.Draw(Game1.square, new Vector2((int)startPosition.X, (int)startPosition.Z), new Rectangle(0, 0, travelDist.X, 16), Color.White * 0.5f, 0, new Vector2(0, 8), new Vector2(1), SpriteEffects.None, 5000);
                }
                if (pattern == 1)
                {
                    spriteBatch.Draw(Game1.square, new Vector2((int)startPosition.X, (int)startPosition.Z), new Rectangle(0, 0, 16, travelDist.Y), Color.White * 0.5f, 0, new Vector2(8, 0), new Vector2(1), SpriteEffects.None, 5000);
                }
            }
        }//End of draw

        /// <summary>
        /// Preview variant that draws only the base sprite at a given screen position. Its layer
        /// depth is the camera centre's Y less 360 plus the mouse's Y.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {

            float depth = ((int)Game1.Camera.Center.Y - 360) + Input.MousePosition.Y;
            if(Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.LeftShift) || Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.RightShift))
            {
                depth = depth / 64f * 64f;
            }
            depth = depth / 4f * 4f;

            //Base
            spriteBatch.Draw(Sprite, new Vector2((int)position.X + 32, (int)position.Y), new Rectangle(TextureOffset.X, TextureOffset.Y, 32, 32), Color.White, 0, new Vector2(16, 13), 4f, SpriteEffects.None, depth);
        }

    }//End of class
}//End of namespace
