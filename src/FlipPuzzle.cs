/*
 * Runs a memory-matching game on floor tiles: each FlipPuzzle in the level hides a symbol, and the
 * player flips a tile by stepping on and then off it. The first tile to update deals symbols to
 * all tiles. After that, stepping off raises a tile, and RunCheck judges every raised, unfinished
 * tile. Tiles share state through fields: Velocity.X holds the symbol, and Velocity.Y is 1 while
 * raised. Velocity.Z is a countdown, positive to flip back after a mismatch and negative to settle
 * a match, and hold locks all tiles while a group resolves. A failed group spawns a random enemy;
 * once every tile is Done, OpenDoorsAndShit saves the layout and opens the reward.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using System.Linq;

namespace BlossomTales2
{
    public class FlipPuzzle : LevelObject
    {
        /// <summary>
        /// Set on every tile while a group is being judged; a held tile ignores the player.
        /// </summary>
        public bool hold;
        bool electrocute;
        /// <summary>
        /// Whether the player stood on this tile last update. Draw uses it to show the pressed
        /// frame.
        /// </summary>
        bool colliding;
        /// <summary>
        /// Matched tiles stay Done and drop out of every later check.
        /// </summary>
        public bool Done;
        /// <summary>
        /// Marks the tile that was raised first in its attempt; that tile spawns the enemy when a
        /// mismatch resets.
        /// </summary>
        bool firstFlipped;
        /// <summary>
        /// Tiles per matching set. Dealing sets it to 3 on a nine-tile board.
        /// </summary>
        public int MATCHCOUNT = 2;

        public FlipPuzzle(Vector3 position)
        {
            Name = "FlipPuzzle";
            Position = position;
            Size = new Vector3(20, 0, 20);
            Velocity.X = 0;
            Velocity.Y = 0;
            Velocity.Z = 0;

            FrameSize = new Point(28, 26);
            Center = new Vector2(14, 13);

            if (Game1.USE_TAOS)
                TextureOffset = Game1.TextureOffsets[Name + ".png"];
            else
                Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
        }

        /// <summary>
        /// Velocity.X 0 means the tiles are not dealt yet. With a supported tile count every tile
        /// gets a symbol of at least 1, so dealing runs once.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            //init
            if (Velocity.X == 0)
            {
                int rCount = 0;
                for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                    if (Game1.CurrentLevel.LevelObjects[i] is FlipPuzzle)
                        rCount++;

                int[] spaces = new int[1];
                // Counts of 4, 6, 8, 10 and 12 give pairs, and 9 gives triples; any other count
                // leaves a single slot holding 0.
                if (rCount == 4)
                    spaces = new int[] { 1, 1, 2, 2 };
                else if (rCount == 6)
                    spaces = new int[] { 1, 1, 2, 2, 3, 3 };
                else if (rCount == 8)
                    spaces = new int[] { 1, 1, 2, 2, 3, 3, 4, 4 };
                else if (rCount == 9)
                {
                    spaces = new int[] { 1, 1, 1, 2, 2, 2, 3, 3, 3 };
                    MATCHCOUNT = 3;
                }
                else if (rCount == 10)
                    spaces = new int[] { 1, 1, 2, 2, 3, 3, 4, 4, 5, 5 };
                else if (rCount == 12)
                    spaces = new int[] { 1, 1, 2, 2, 3, 3, 4, 4, 5, 5, 6, 6 };

                //shuffle tiles randomly
                for (int i = 0; i < 20; i++)
                {
                    // Twenty swaps of two random slots; picking the same slot twice changes
                    // nothing.
                    int space1 = Game1.RandomNumber.Next(spaces.Length);
                    int space2 = Game1.RandomNumber.Next(spaces.Length);
                    int temp = spaces[space2];
                    spaces[space2] = spaces[space1];
                    spaces[space1] = temp;
                }

                int spaceTracker = 0;
                for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                    if (Game1.CurrentLevel.LevelObjects[i] is FlipPuzzle)
                    {
                        // Tiles past the end of the dealt slots get symbol 6.
                        if (spaceTracker < spaces.Length)
                        {
                            Game1.CurrentLevel.LevelObjects[i].Velocity.X = spaces[spaceTracker];
                            spaceTracker++;
                        }
                        else
                            Game1.CurrentLevel.LevelObjects[i].Velocity.X = 6;

                        ((FlipPuzzle)Game1.CurrentLevel.LevelObjects[i]).MATCHCOUNT = MATCHCOUNT;
                    }

                // Dealing uses up the whole update for the tile that ran it.
                return;
            }

            //Check for collision
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
            // Only resting, free, unmatched tiles watch the player, testing the player's X and Z
            // point against the tile rectangle.
            if (!hold && (int)Velocity.Y == 0 && !Done)
            {
                bool tempColliding = false;
                if (this.GetRectangle().Contains((int)Game1.player.Position.X, (int)Game1.player.Position.Z))
                {
                    tempColliding = true;

                    if (!colliding)
                        Game1.playSoundCue("pressurePlate");
                }

                // The flip happens on stepping off, so the tile rises after the player leaves it
                // and RunCheck already sees it as raised.
                if (!tempColliding && colliding)
                {
                    Velocity.Y = 1;
                    Game1.playSoundCue("unlock_4");
                    RunCheck();
                }

                colliding = tempColliding;
            }

            // The countdown moves one per update and is not scaled by TimeDelta, so a mismatch
            // starting at 50 lasts 50 updates.
            if (Velocity.Z > 0)
            {
                Velocity.Z -= 1;
                if (Velocity.Z <= 0)
                {
                    Velocity.Z = 0;
                    Velocity.Y = 0;
                    electrocute = false;

                    // Only the first tile of a failed group spawns an enemy. There are eight
                    // cases, with TerraOzzling and DropSpider appearing twice, so each of those
                    // has odds of 2 in 8.
                    if (firstFlipped)
                    {
                        firstFlipped = false;
                        Game1.playSoundCue("death");
                        Enemy e = new Enemy();
                        Vector3 pos = Position;

                        switch (Game1.RandomNumber.Next(8))
                        {
                            case 0:
                                e = new DarkAxeGuy(pos);
                                break;
                            case 1:
                                e = new DarkReaper(pos);
                                break;
                            case 2:
                                e = new DarkSwordGuy(pos);
                                break;
                            case 3:
                                e = new TerraOzzling(pos);
                                break;
                            case 4:
                                e = new FrogBurp(pos);
                                break;
                            case 5:
                                e = new DropSpider(pos);
                                break;
                            case 6:
                                e = new TerraOzzling(pos);
                                break;
                            case 7:
                                e = new DropSpider(pos);
                                break;
                        }

                        e.SaveToMap = false;
                        Game1.CurrentLevel.Enemies.Add(e);
                        Game1.Particles.Add(new BlackSmokeA(pos + new Vector3(0, e.puffOffset, 0), 4, false));
                    }

                    // Releasing hold on all tiles lets the player try again.
                    for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                        if (Game1.CurrentLevel.LevelObjects[i] is FlipPuzzle)
                            ((FlipPuzzle)Game1.CurrentLevel.LevelObjects[i]).hold = false;
                }
            }
            else if (Velocity.Z < 0)
            {
                Velocity.Z += 1;
                // A match starts at -40 and finishes once it climbs to -10, 30 updates later.
                if (Velocity.Z >= -10)
                {
                    Velocity.Z = 0;
                    Done = true;
                    Game1.playSoundCue("confirm");

                    for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                        if (Game1.CurrentLevel.LevelObjects[i] is FlipPuzzle)
                            ((FlipPuzzle)Game1.CurrentLevel.LevelObjects[i]).hold = false;

                    // Counts the tiles still unmatched. Zero means the board is solved, and the
                    // tile that finished last fires the reward.
                    int notDone = 0;
                    for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                        if (Game1.CurrentLevel.LevelObjects[i] is FlipPuzzle)
                            if (((FlipPuzzle)Game1.CurrentLevel.LevelObjects[i]).Done == false)
                                notDone++;

                    if (notDone == 0)
                    {
                        Game1.playSoundCue("blank148");
                        OpenDoorsAndShit();
                    }
                }
            }

            // Raised tiles climb to frame 5 and lowered ones sink to 0, one frame per 80 scaled
            // milliseconds.
            if (Velocity.Y > 0)
            {
                if (Frame < 5)
                {
                    Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (Timer > 80)
                    {
                        Timer = 0;
                        Frame++;
                    }
                }
            }
            else if (Frame > 0)
            {
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Timer > 80)
                {
                    Timer = 0;
                    Frame--;
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            int dF = Frame;
            // Frame 6 is the pressed look while the player stands on a lowered tile.
            if (colliding && Frame == 0)
                dF = 6;

            // The symbol picks the sheet row: symbol 1 uses the top row, symbol 2 the next.
            spriteBatch.Draw(Sprite,
                new Vector2((int)Position.X, (int)Position.Z),
                new Rectangle(TextureOffset.X + (dF * FrameSize.X), TextureOffset.Y + ((int)Velocity.X - 1) * FrameSize.Y, FrameSize.X, FrameSize.Y),
                Color.White, 0f, Center, Scale, SpriteEffects.None, 4+Zdepth);
        }

        internal void RunCheck()
        {
            //Check for VICTORY OR DEATH!!!
            int countJump = 0;
            // Counts the raised, unmatched tiles, including the calling tile, which was raised
            // just before the call.
            for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                if (Game1.CurrentLevel.LevelObjects[i] is FlipPuzzle && Game1.CurrentLevel.LevelObjects[i].Velocity.Y > 0 && !((FlipPuzzle)Game1.CurrentLevel.LevelObjects[i]).Done)
                    countJump++;

            if (countJump == 1)
                firstFlipped = true;

            // Once a full set is raised, every tile is locked until its countdown resolves.
            if (countJump > MATCHCOUNT - 1)
            {
                for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                    if (Game1.CurrentLevel.LevelObjects[i] is FlipPuzzle)
                        ((FlipPuzzle)Game1.CurrentLevel.LevelObjects[i]).hold = true;
            }

            //MATCH THEM
            //first link up the ones that are jumping
            int sFrame = -1;
            // Each raised tile's symbol is compared with the first one, and any difference stops
            // with allOkay false. With triples 1, 1, 2, the second tile sets it true and the third
            // clears it.
            bool allOkay = false;
            if (countJump > MATCHCOUNT - 1)
            {
                for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                    if (Game1.CurrentLevel.LevelObjects[i] is FlipPuzzle && Game1.CurrentLevel.LevelObjects[i].Velocity.Y > 0 && !((FlipPuzzle)Game1.CurrentLevel.LevelObjects[i]).Done)
                    {
                        if (sFrame == -1)
                            sFrame = (int)Game1.CurrentLevel.LevelObjects[i].Velocity.X;
                        else if (sFrame == (int)Game1.CurrentLevel.LevelObjects[i].Velocity.X)
                            allOkay = true;
                        else
                        {
                            allOkay = false;
                            break;
                        }
                    }

                if (allOkay)
                {
                    // -40 starts the match countdown toward Done.
                    for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                        if (Game1.CurrentLevel.LevelObjects[i] is FlipPuzzle && Game1.CurrentLevel.LevelObjects[i].Velocity.Y > 0 && !((FlipPuzzle)Game1.CurrentLevel.LevelObjects[i]).Done)
                            Game1.CurrentLevel.LevelObjects[i].Velocity.Z = -40;
                }
                else
                {
                    for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                        if (Game1.CurrentLevel.LevelObjects[i] is FlipPuzzle && Game1.CurrentLevel.LevelObjects[i].Velocity.Y > 0 && !((FlipPuzzle)Game1.CurrentLevel.LevelObjects[i]).Done)
                        {
                            // Flags the calling tile when the failed group holds another tile. The
                            // countdown of 50 then flips them all back.
                            if (Game1.CurrentLevel.LevelObjects[i] != this)
                                electrocute = true;

                            Game1.CurrentLevel.LevelObjects[i].Velocity.Z = 50;
                        }
                }
            }
            else if (countJump == 2)
            {
                // This branch is only reached when MATCHCOUNT exceeds 2. With triples, two
                // differing tiles fail early and flip back without locking, while two alike wait
                // for a third.
                for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                    if (Game1.CurrentLevel.LevelObjects[i] is FlipPuzzle && Game1.CurrentLevel.LevelObjects[i].Velocity.Y > 0 && !((FlipPuzzle)Game1.CurrentLevel.LevelObjects[i]).Done)
                    {
                        if (sFrame == -1)
                            sFrame = (int)Game1.CurrentLevel.LevelObjects[i].Velocity.X;
                        else if (sFrame == (int)Game1.CurrentLevel.LevelObjects[i].Velocity.X)
                            allOkay = true;
                        else
                        {
                            allOkay = false;
                            break;
                        }
                    }

                if (!allOkay)
                {
                    for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                        if (Game1.CurrentLevel.LevelObjects[i] is FlipPuzzle && Game1.CurrentLevel.LevelObjects[i].Velocity.Y > 0 && !((FlipPuzzle)Game1.CurrentLevel.LevelObjects[i]).Done)
                        {
                            if (Game1.CurrentLevel.LevelObjects[i] != this)
                                electrocute = true;

                            Game1.CurrentLevel.LevelObjects[i].Velocity.Z = 50;
                        }
                }
            }
        }

        private void OpenDoorsAndShit()
        {
            // Every tile is saved to Perma_Objects with its symbol, so the solved layout can be
            // rebuilt.
            for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                if (Game1.CurrentLevel.LevelObjects[i] is FlipPuzzle)
                    Game1.Perma_Objects.Add(new PermaListItem(Game1.LevelName, Game1.CurrentLevel.LevelObjects[i].Name, Game1.CurrentLevel.LevelObjects[i].Position, (int)Game1.CurrentLevel.LevelObjects[i].Velocity.X));

            // Two levels pan to fixed points, set DropChest on CamController and set a Globals
            // chest flag.
            if (Game1.LevelName == "mansion-4.tmx")
            {
                Game1.CamController.focusCameraOnTarget(new Vector2(640, 1280), 1, 1.5f, false);
                Game1.CamController.DropChest = true;
                Game1.Globals.Mansion4Chest = 1;
            }
            else if (Game1.LevelName == "mansion-16.tmx")
            {
                Game1.CamController.focusCameraOnTarget(new Vector2(1640 + 192, 540 + 96), 1, 1.5f, false);
                Game1.CamController.DropChest = true;
                Game1.Globals.Mansion16Chest = 1;
            }
            else
            {
                bool foundCam = false;

                // Otherwise a CameraOverrideObject with the same IDNumber drives the pan, and
                // CamController gets this IDNumber with OpenBoth and OnlyOpen set.
                for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                    if (Game1.CurrentLevel.LevelObjects[i] is CameraOverrideObject)
                        if (Game1.CurrentLevel.LevelObjects[i].IDNumber == IDNumber)
                        {
                            Game1.CamController.focusCameraOnTarget(new Vector2(Game1.CurrentLevel.LevelObjects[i].Position.X, Game1.CurrentLevel.LevelObjects[i].Position.Z),
                                Game1.CurrentLevel.LevelObjects[i].Velocity.X, Game1.CurrentLevel.LevelObjects[i].Velocity.Y, false);
                            Game1.CamController.IDNumber = IDNumber;
                            Game1.CamController.OpenBoth = true;
                            Game1.CamController.OnlyOpen = true;
                            foundCam = true;
                            break;
                        }

                // Without a camera object, linked objects are set open rather than toggled:
                // RaisingWall Size.Y goes to 0, and DoorGate Velocity.Y goes to 0 with a shake.
                if (!foundCam)
                    for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                        if (IDNumber == Game1.CurrentLevel.LevelObjects[i].IDNumber)
                            if (Game1.CurrentLevel.LevelObjects[i] != this)
                            {
                                if (Game1.CurrentLevel.LevelObjects[i] is RaisingWall)
                                    Game1.CurrentLevel.LevelObjects[i].Size.Y = 0;
                                else if (Game1.CurrentLevel.LevelObjects[i] is DoorGate)
                                {
                                    Game1.CurrentLevel.LevelObjects[i].Velocity.Y = 0;
                                    Game1.Camera.Shake(8, 0.96f);
                                }
                            }
            }
        }

        /// <summary>
        /// Shows the tile already raised at frame 5 with symbol thing and sets hold. Velocity.Y 1
        /// also keeps the tile out of the step check.
        /// </summary>
        public void ForceOpen(int thing = 0)
        {
            hold = true;
            Frame = 5;
            Velocity.X = thing;
            Velocity.Y = 1;
        }
    }
}
