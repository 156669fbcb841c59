/*
 * Implements a beam puzzle node: striking it with a sword cycles the beam in the player's facing
 * direction and copies that state to the next node along the beam. groundLaser holds each
 * direction's beam length in tiles (0 = -Z, 1 = +X, 2 = +Z, 3 = -X) and lasers holds each
 * direction's state, 0 to 2. Velocity.X serves as the node's target sum and Velocity.Y as its
 * current sum of lasers; equal means satisfied (Frame 1), above means overloaded (Frame 2). When
 * every node is satisfied, all nodes lock and objects sharing this node's IDNumber are opened.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
namespace BlossomTales2
{
    public class ConduitNode : LevelObject
    {
        /// <summary>
        /// Last sword swipe number seen, so one swipe triggers at most one beam change.
        /// </summary>
        private int lastweaponint = 0;
        public bool Locked;
        /// <summary>
        /// Shared between WeaponCollision and CheckForCross; CheckForCross clears it when the
        /// proposed beam crosses an active one.
        /// </summary>
        private bool goodtogo = false;
        /// <summary>
        /// Frame from the previous Update, used to fire the sound and light only on entering frame
        /// 1 or 2.
        /// </summary>
        private int prevFrame = 0;
        /// <summary>
        /// Beam length in tiles per direction; 0 means the node has no beam that way.
        /// </summary>
        public int[] groundLaser = new int[4];
        /// <summary>
        /// Beam state per direction, cycled 0, 1, 2, 0 by hits and overwritten by neighbouring
        /// nodes.
        /// </summary>
        public int[] lasers = new int[4];
        /// <summary>
        /// Drawn scale of the gem, tweened up briefly as a pulse on each change.
        /// </summary>
        float gemScale = 4f;
        public ConduitNode(Vector3 position)
        {
            Name = "ConduitNode";
            Position = position;
            Size = new Vector3(16, 0, 10);
            Collidable = true;
            Breakable = true;
            FrameSize = new Point(16, 32);
            Center = new Vector2(8, 27);
            // Velocity.X is the target beam sum compared against Velocity.Y in Update and Draw.
            Velocity.X = 1;
            Velocity.Y = 0;
            Velocity.Z = 0;

            if (Game1.USE_TAOS)
                TextureOffset = Game1.TextureOffsets[this.Name + ".png"];
            else
                Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + this.Name);
        }
        public override void WeaponCollision(int damage, WeaponTypes damageType)
        {
            // Acts only on a new swipe, while unlocked and with the player facing the node;
            // lastweaponint is updated at the end even when nothing happens.
            if (lastweaponint != Game1.player.SwordSwipeNumberObj && Locked == false && Game1.player.IsFacing(Position, 0.1f))
            {
                goodtogo = false;
                Point testStart = new Point((int)Position.X, (int)Position.Z);
                // Player direction 1 drives beam 0 (-Z); the other branches map 3 to 2 (+Z), 2 to
                // 1 (+X) and 4 to 3 (-X).
                if (Game1.player.Direction == 1 && groundLaser[0] > 0)
                {
                    testStart = new Point((int)Position.X, (int)Position.Z - 32);
                    // The tested segment starts and ends 32 pixels in from the two nodes, so a
                    // crossing check does not hit beams leaving either endpoint; with
                    // groundLaser[0] = 3 at Z = 640 it runs from Z 608 to 480.
                    Point end = new Point((int)Position.X, (int)Position.Z - (groundLaser[0] * 64) + 32);

                    goodtogo = true;
                    // Only turning a beam on from 0 checks for crossings; moving between states 1,
                    // 2 and 0 is always allowed.
                    if (lasers[0] == 0)
                        CheckForCross(testStart, end);

                    if (goodtogo)
                    {
                        lasers[0]++;
                        if (lasers[0] > 2)
                            lasers[0] = 0;

                        // For Z = 640 the row is 9, and rows 9 down to 0 are scanned, nearest
                        // first.
                        int row = (int)Position.Z / 64 - 1;
                        gemScale = 4f;
                        tweener.Tween(this, new { gemScale = 4.3f}, 0.1f).Repeat(1).Reflect();
                        bool found = false;
                        for (int z = row; z > row - 10; z--)
                        {
                            for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                            {
                                // The first node in the same column gets its opposite-facing slot,
                                // lasers[2], set to this beam's state, so both ends agree.
                                if (Game1.CurrentLevel.LevelObjects[i] is ConduitNode && (int)Game1.CurrentLevel.LevelObjects[i].Position.Z / 64 == z
                                    && (int)Game1.CurrentLevel.LevelObjects[i].Position.X / 64 == (int)Position.X / 64)
                                {
                                    ((ConduitNode)Game1.CurrentLevel.LevelObjects[i]).lasers[2] = lasers[0];
                                    found = true;
                                    break;
                                }
                            }
                            if (found)
                                break;
                        }
                    }
                }
                else if (Game1.player.Direction == 3 && groundLaser[2] > 0)
                {
                    testStart = new Point((int)Position.X, (int)Position.Z + 32);
                    Point end = new Point((int)Position.X, (int)Position.Z + (groundLaser[2] * 64) - 32);

                    goodtogo = true;
                    if (lasers[2] == 0)
                        CheckForCross(testStart, end);

                    if (goodtogo)
                    {
                        lasers[2]++;
                        if (lasers[2] > 2)
                            lasers[2] = 0;
                        
                        // Scans up to ten rows toward +Z; the node found gets lasers[0].
                        int row = (int)Position.Z / 64 + 1;
                        gemScale = 4f;
                        tweener.Tween(this, new { gemScale = 4.3f}, 0.1f).Repeat(1).Reflect();
                        bool found = false;
                        for (int z = row; z < row + 10; z++)
                        {
                            for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                            {
                                if (Game1.CurrentLevel.LevelObjects[i] is ConduitNode && (int)Game1.CurrentLevel.LevelObjects[i].Position.Z / 64 == z
                                    && (int)Game1.CurrentLevel.LevelObjects[i].Position.X / 64 == (int)Position.X / 64)
                                {
                                    ((ConduitNode)Game1.CurrentLevel.LevelObjects[i]).lasers[0] = lasers[2];
                                    found = true;
                                    break;
                                }
                            }
                            if (found)
                                break;
                        }
                    }
                }
                else if (Game1.player.Direction == 2 && groundLaser[1] > 0)
                {
                    testStart = new Point((int)Position.X + 32, (int)Position.Z);
                    Point end = new Point((int)Position.X + (groundLaser[1] * 64) - 32, (int)Position.Z);

                    goodtogo = true;
                    if (lasers[1] == 0)
                        CheckForCross(testStart, end);

                    if (goodtogo)
                    {
                        lasers[1]++;
                        if (lasers[1] > 2)
                            lasers[1] = 0;

                        // Scans up to ten columns toward +X in the same row; the node found gets
                        // lasers[3].
                        int col = (int)Position.X / 64 + 1;
                        gemScale = 4f;
                        tweener.Tween(this, new { gemScale = 4.3f}, 0.1f).Repeat(1).Reflect();
                        bool found = false;
                        for (int x = col; x < col + 10; x++)
                        {
                            for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                            {
                                if (Game1.CurrentLevel.LevelObjects[i] is ConduitNode && (int)Game1.CurrentLevel.LevelObjects[i].Position.X / 64 == x
                                    && (int)Game1.CurrentLevel.LevelObjects[i].Position.Z / 64 == (int)Position.Z / 64)
                                {
                                    ((ConduitNode)Game1.CurrentLevel.LevelObjects[i]).lasers[3] = lasers[1];
                                    found = true;
                                    break;
                                }
                            }
                            if (found)
                                break;
                        }
                    }
                }
                else if (Game1.player.Direction == 4 && groundLaser[3] > 0)
                {
                    testStart = new Point((int)Position.X - 32, (int)Position.Z);
                    Point end = new Point((int)Position.X - (groundLaser[3] * 64) + 32, (int)Position.Z);

                    goodtogo = true;
                    if (lasers[3] == 0)
                        CheckForCross(testStart, end);

                    if (goodtogo)
                    {
                        lasers[3]++;
                        if (lasers[3] > 2)
                            lasers[3] = 0;
                        
                        // Scans up to ten columns toward -X; the node found gets lasers[1].
                        int col = (int)Position.X / 64 - 1;
                        gemScale = 4f;
                        tweener.Tween(this, new { gemScale = 4.3f }, 0.1f).Repeat(1).Reflect();
                        bool found = false;
                        for (int x = col; x > col - 10; x--)
                        {
                            for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                            {
                                if (Game1.CurrentLevel.LevelObjects[i] is ConduitNode && (int)Game1.CurrentLevel.LevelObjects[i].Position.X / 64 == x
                                    && (int)Game1.CurrentLevel.LevelObjects[i].Position.Z / 64 == (int)Position.Z / 64)
                                {
                                    ((ConduitNode)Game1.CurrentLevel.LevelObjects[i]).lasers[1] = lasers[3];
                                    found = true;
                                    break;
                                }
                            }
                            if (found)
                                break;
                        }
                    }
                }
                // The cue plays only when a beam was actually changed.
                if (goodtogo)
                    Game1.playSoundCue("blank175");
            }
            lastweaponint = Game1.player.SwordSwipeNumberObj;
        }
        /// <summary>
        /// Clears goodtogo if the segment tsp to tep meets any active beam of another node.
        /// </summary>
        private void CheckForCross(Point tsp, Point tep)
        {
            Point testStart, testEnd;
            for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
            {
                if (Game1.CurrentLevel.LevelObjects[i] is ConduitNode && Game1.CurrentLevel.LevelObjects[i] != this)
                {
                    testStart = new Point((int)Game1.CurrentLevel.LevelObjects[i].Position.X, (int)Game1.CurrentLevel.LevelObjects[i].Position.Z);

                    // Each beam counts only if it exists and its state is nonzero; its segment
                    // runs the full length from the other node's centre, with no 32-pixel inset.
                    if (((ConduitNode)Game1.CurrentLevel.LevelObjects[i]).groundLaser[0] > 0 && ((ConduitNode)Game1.CurrentLevel.LevelObjects[i]).lasers[0] > 0)
                    {
                        testEnd = new Point((int)Game1.CurrentLevel.LevelObjects[i].Position.X, (int)Game1.CurrentLevel.LevelObjects[i].Position.Z - (((ConduitNode)Game1.CurrentLevel.LevelObjects[i]).groundLaser[0] * 64));
                        if (LineIntersectsLine(testStart, testEnd, tsp, tep))
                            goodtogo = false;
                    }
                    if (((ConduitNode)Game1.CurrentLevel.LevelObjects[i]).groundLaser[1] > 0 && ((ConduitNode)Game1.CurrentLevel.LevelObjects[i]).lasers[1] > 0)
                    {
                        testEnd = new Point((int)Game1.CurrentLevel.LevelObjects[i].Position.X + (((ConduitNode)Game1.CurrentLevel.LevelObjects[i]).groundLaser[1] * 64), (int)Game1.CurrentLevel.LevelObjects[i].Position.Z);
                        if (LineIntersectsLine(testStart, testEnd, tsp, tep))
                            goodtogo = false;
                    }
                    if (((ConduitNode)Game1.CurrentLevel.LevelObjects[i]).groundLaser[2] > 0 && ((ConduitNode)Game1.CurrentLevel.LevelObjects[i]).lasers[2] > 0)
                    {
                        testEnd = new Point((int)Game1.CurrentLevel.LevelObjects[i].Position.X, (int)Game1.CurrentLevel.LevelObjects[i].Position.Z + (((ConduitNode)Game1.CurrentLevel.LevelObjects[i]).groundLaser[2] * 64));
                        if (LineIntersectsLine(testStart, testEnd, tsp, tep))
                            goodtogo = false;
                    }
                    if (((ConduitNode)Game1.CurrentLevel.LevelObjects[i]).groundLaser[3] > 0 && ((ConduitNode)Game1.CurrentLevel.LevelObjects[i]).lasers[3] > 0)
                    {
                        testEnd = new Point((int)Game1.CurrentLevel.LevelObjects[i].Position.X - (((ConduitNode)Game1.CurrentLevel.LevelObjects[i]).groundLaser[3] * 64), (int)Game1.CurrentLevel.LevelObjects[i].Position.Z);
                        if (LineIntersectsLine(testStart, testEnd, tsp, tep))
                            goodtogo = false;
                    }
                }
            }
        }
        /// <summary>
        /// Velocity.Y tested here is from the previous Update because it is recomputed further
        /// down, so solving shows one update after the last hit.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
            if (Locked == false)
            {
                if (Velocity.Y == Velocity.X)
                {
                    // The frame-1 guard runs the all-nodes check once, on the update the sums
                    // first match.
                    if (Frame != 1)
                    {
                        bool activated = true;

                        for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                        {
                            // Any node whose sum differs from its target, above or below, blocks
                            // the puzzle.
                            if (Game1.CurrentLevel.LevelObjects[i] is ConduitNode && Game1.CurrentLevel.LevelObjects[i].Velocity.Y != Game1.CurrentLevel.LevelObjects[i].Velocity.X)
                            {
                                activated = false;
                                break;
                            }
                        }

                        // Every node is locked and lit, so their Updates then keep Frame at 1 and
                        // hits are ignored.
                        if (activated)
                        {
                            Game1.playSoundCue("blank148");
                            Game1.makeLightOrb(new Vector3(this.Position.X, this.Position.Y, this.Position.Z - 40f), 3, 1f, 0, 0);
                            for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                            {
                                if (Game1.CurrentLevel.LevelObjects[i] is ConduitNode)
                                {
                                    Game1.makeRadialLight(new Vector3(Game1.CurrentLevel.LevelObjects[i].Position.X, Game1.CurrentLevel.LevelObjects[i].Position.Y, Game1.CurrentLevel.LevelObjects[i].Position.Z - 40f), Color.LightGreen, 6, 1f, 0, 0.1f);
                                    ((ConduitNode)Game1.CurrentLevel.LevelObjects[i]).Locked = true;
                                }
                            }
                            OpenDoorsAndShit();
                        }
                    }
                    Frame = 1;
                }
                else
                    Frame = 0;

                // Sum of the four states; over the target it is capped at target + 1, so with
                // Velocity.X = 1 and two states of 1 it becomes 2 and Frame 2.
                Velocity.Y = lasers[0] + lasers[1] + lasers[2] + lasers[3];
                if (Velocity.Y > Velocity.X)
                {
                    Velocity.Y = Velocity.X + 1;
                    Frame = 2;
                }

                // The flash and gem pulse play only on the update a state is entered.
                if (Frame == 1 && prevFrame != 1)
                {
                    Game1.playSoundCue("blank156");
                    Game1.makeLightOrb(new Vector3(this.Position.X, this.Position.Y, this.Position.Z - 40f), 4, 1f, 0, 0);
                    gemScale = 4f;
                    tweener.Tween(this, new { gemScale = 4.4f }, 0.25f).Repeat(1).Reflect();
                }
                if (Frame == 2 && prevFrame != 2)
                {
                    Game1.makeLightOrb(new Vector3(this.Position.X, this.Position.Y, this.Position.Z - 40f), 3, 1f, 0, 0);
                    Game1.playSoundCue("blank184");
                    gemScale = 4f;
                    tweener.Tween(this, new { gemScale = 4.4f }, 0.25f).Repeat(1).Reflect();
                }
                prevFrame = Frame;
            }
            else
            {
                Frame = 1;
            }
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y + Row * FrameSize.Y, FrameSize.X, FrameSize.Y), Color.White, 0, Center, Scale, SpriteEffects.None, (Position.Z + Zdepth)); //base
            // Gem 48 pixels above the base, using the same frame index from the sheet column at
            // 48.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - 48), new Rectangle(TextureOffset.X + 48 + Frame * 16, TextureOffset.Y + 48, 16, 16), Color.White, 0, new Vector2(8, 9), gemScale, SpriteEffects.None, (Position.Z + 0.01f + Zdepth));
            
            // Picks a 9 by 7 cell by current sum along X and target sum down Y.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + 48 + (int)Velocity.Y * 9, TextureOffset.Y + ((int)Velocity.X - 1) * 7, 9, 7), Color.White, 0, new Vector2(4, 4), Scale, SpriteEffects.None, Position.Z + 0.01f + Zdepth);

            // Beams are dimmed to 40 percent while the object editor is debugging.
            float laserz = 1f;
            if (Game1.objectEditor.debugging)
                laserz = 0.4f;

            // One 16-pixel tile per beam tile, vertical beams from sheet row 48 and horizontal
            // ones from row 32, column chosen by state.
            for (int i = 1; i <= groundLaser[0]; i++)
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (i * 64) - 12), new Rectangle(TextureOffset.X + lasers[0] * 16, TextureOffset.Y + 48, 16, 16), Color.White * laserz, 0, new Vector2(8, 8), Scale, SpriteEffects.None, 4 + lasers[0] + (Zdepth * 0.5f));
            for (int i = 1; i <= groundLaser[2]; i++)
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z + (i * 64) - 12), new Rectangle(TextureOffset.X + lasers[2] * 16, TextureOffset.Y + 48, 16, 16), Color.White * laserz, 0, new Vector2(8, 8), Scale, SpriteEffects.None, 4 + lasers[2] + (Zdepth * 0.5f));

            for (int i = 1; i <= groundLaser[1]; i++)
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X + (i * 64), (int)Position.Z), new Rectangle(TextureOffset.X + lasers[1] * 16, TextureOffset.Y + 32, 16, 16), Color.White * laserz, 0, new Vector2(8, 8), Scale, SpriteEffects.None, 4 + lasers[1] + (Zdepth * 0.5f));
            for (int i = 1; i <= groundLaser[3]; i++)
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X - (i * 64), (int)Position.Z), new Rectangle(TextureOffset.X + lasers[3] * 16, TextureOffset.Y + 32, 16, 16), Color.White * laserz, 0, new Vector2(8, 8), Scale, SpriteEffects.None, 4 + lasers[3] + (Zdepth * 0.5f));
            
        }
        /// <summary>
        /// A camera override with the same IDNumber takes precedence: the camera controller gets
        /// its target and flags and the direct opening below is skipped.
        /// </summary>
        private void OpenDoorsAndShit()
        {
            bool openboth = false;
            for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
            {
                if (Game1.CurrentLevel.LevelObjects[i] is CameraOverrideObject && Game1.CurrentLevel.LevelObjects[i].IDNumber == this.IDNumber)
                {
                    Game1.CamController.focusCameraOnTarget(
                        new Vector2(Game1.CurrentLevel.LevelObjects[i].Position.X,
                        Game1.CurrentLevel.LevelObjects[i].Position.Z),
                        Game1.CurrentLevel.LevelObjects[i].Velocity.X,
                        Game1.CurrentLevel.LevelObjects[i].Velocity.Y,
                        false
                    );
                    Game1.CamController.IDNumber = IDNumber;
                    Game1.CamController.OpenBoth = true;
                    Game1.CamController.OnlyOpen = true;
                    openboth = true;
                    break;
                }
            }

            if (openboth == false)
            {
                for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                {
                    // Without an override, each other object sharing this IDNumber is acted on:
                    // raising walls get Size.Y 0 and door gates Velocity.Y 0, with a camera shake
                    // when their Velocity.Y was not 1.
                    if (this.IDNumber == Game1.CurrentLevel.LevelObjects[i].IDNumber && Game1.CurrentLevel.LevelObjects[i] != this)
                    {
                        if (Game1.CurrentLevel.LevelObjects[i] is RaisingWall)
                        {
                            Game1.CurrentLevel.LevelObjects[i].Size.Y = 0;
                        }
                        else if (Game1.CurrentLevel.LevelObjects[i] is DoorGate)
                        {
                            if (Game1.CurrentLevel.LevelObjects[i].Velocity.Y != 1)
                                Game1.Camera.Shake(8f, 0.96f);
                            Game1.CurrentLevel.LevelObjects[i].Velocity.Y = 0;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// True when the segment crosses any of the four edges or lies wholly inside the rectangle.
        /// </summary>
        public bool LineIntersectsRect(Point p1, Point p2, Rectangle r)
        {
            return LineIntersectsLine(p1, p2, new Point(r.X, r.Y), new Point(r.X + r.Width, r.Y)) ||
                   LineIntersectsLine(p1, p2, new Point(r.X + r.Width, r.Y), new Point(r.X + r.Width, r.Y + r.Height)) ||
                   LineIntersectsLine(p1, p2, new Point(r.X + r.Width, r.Y + r.Height), new Point(r.X, r.Y + r.Height)) ||
                   LineIntersectsLine(p1, p2, new Point(r.X, r.Y + r.Height), new Point(r.X, r.Y)) ||
                   (r.Contains(p1) && r.Contains(p2));
        }
        /// <summary>
        /// Parametric test: r is the position along the first segment and s along the second, both
        /// must lie in 0 to 1 with ends inclusive. For (0,0)-(10,0) against (5,-5)-(5,5), q = 50
        /// and d = 100, so r = 0.5 and s = 0.5, a hit.
        /// </summary>
        private static bool LineIntersectsLine(Point l1p1, Point l1p2, Point l2p1, Point l2p2)
        {
            float q = (l1p1.Y - l2p1.Y) * (l2p2.X - l2p1.X) - (l1p1.X - l2p1.X) * (l2p2.Y - l2p1.Y);
            float d = (l1p2.X - l1p1.X) * (l2p2.Y - l2p1.Y) - (l1p2.Y - l1p1.Y) * (l2p2.X - l2p1.X);

            // A zero denominator means parallel or collinear lines, reported as no intersection
            // even when they overlap.
            if (d == 0)
            {
                return false;
            }

            float r = q / d;

            q = (l1p1.Y - l2p1.Y) * (l1p2.X - l1p1.X) - (l1p1.X - l2p1.X) * (l1p2.Y - l1p1.Y);
            float s = q / d;

            if (r < 0 || r > 1 || s < 0 || s > 1)
            {
                return false;
            }

            return true;
        }
    }
}
