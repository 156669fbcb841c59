/*
 * Runs a floor puzzle where the player traces a path over these tiles, starting on the Frame 20
 * tile, and each tile records the track piece formed by the directions the player entered and left
 * it. Update detects stepping on and off by comparing Velocity.X, set while the player is inside,
 * with Velocity.Z, last update's copy of it, and stores the piece in Velocity.Y, which Draw uses
 * as a sprite column. Re-entering the start tile schedules a check; if every Frame 1 and Frame 2
 * tile then holds a piece, all tiles lock and OpenDoorsAndShit acts on objects sharing IDNumber.
 * Invalid moves call ResetPuzzle, clearing every tile.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
	public class StraightOrTurn : LevelObject
	{
        /// <summary>
        /// Direction of travel when the player entered, worked out from the previous tile in
        /// Game1.player.STX: 1 toward smaller Z, 2 toward larger X, 3 toward larger Z, 4 toward
        /// smaller X, and 0 when STX is Point.Zero.
        /// </summary>
        public int stepOnDirection;
        /// <summary>
        /// Direction of travel when the player left, in the same 1 to 4 code, taken from the cell
        /// the player is in after leaving.
        /// </summary>
        public int stepOffDirection;

        /// <summary>
        /// Set on every tile once the puzzle is solved; ResetPuzzle does not clear it.
        /// </summary>
        public bool Locked = false;
        /// <summary>
        /// While true, stepping onto any tile other than a Frame 20 one resets the puzzle; standing
        /// on a Frame 20 tile clears it on every tile, so a path has to begin there.
        /// </summary>
        public bool preLocked = true;

        /// <summary>
        /// Countdown set to 3 when the path closes; the win check runs when it reaches 1.
        /// </summary>
        int runWinCheck = 0;

		public StraightOrTurn(Vector3 position)
		{
			Name = "StraightOrTurn";
			
			Position = position;
			Size = new Vector3(16, 0, 16);

            FrameSize = new Point(16, 16);
            Center = new Vector2(8, 8);

            // Content load by name, or the offset under "StraightOrTurn.png" when Game1.USE_TAOS
            // is set.
            if (!Game1.USE_TAOS)
            { Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name); }
            else { TextureOffset = Game1.TextureOffsets[Name + ".png"]; }
		}

		public override void Update(GameTime gameTime)
		{
			tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);

            // && binds tighter than ||, so the body runs while the tile is unlocked, or, once
            // locked, only on a tile with no piece and a recorded entry direction.
            if(!Locked || Velocity.Y == 0 && stepOnDirection != 0)
            {
                // Cleared each update and set again below only while the player's X/Z point lies
                // inside this tile's rectangle; the copy into Velocity.Z at the end of the block
                // turns the pair into a step-on and step-off detector.
                Velocity.X = 0;

                bool doReset = false;

                Rectangle detectionRect = GetRectangle();
                if (detectionRect.Contains((int)Game1.player.Position.X,(int)Game1.player.Position.Z))
                {
                    // Entering a pre-locked tile resets unless it is the Frame 20 tile; the reset
                    // waits until the end of the block so the remaining checks still run first.
                    if (preLocked && Frame != 20)
                    {
                        doReset = true;
                    }
                    else
                    {
                        for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                        {
                            if (Game1.CurrentLevel.LevelObjects[i] is StraightOrTurn)
                            {
                                ((StraightOrTurn)Game1.CurrentLevel.LevelObjects[i]).preLocked = false;
                            }
                        }
                    }

                    Velocity.X = 1f;

                    // Velocity.Z still holds last update's Velocity.X, so zero here means the
                    // player has just stepped on.
                    if (Velocity.Z == 0)
                    {
                        Game1.playSoundCue("foot_snow_7");

                        // Compares the previous tile's cell with this one; the Z comparisons come
                        // after the X ones and win when both differ. Example: previous tile (4, 7)
                        // and this tile at Position (320, 0, 448), cell (5, 7), give 2.
                        if (Game1.player.STX == Point.Zero)
                        {
                            stepOnDirection = 0;
                        }
                        else
                        {
                            if (Game1.player.STX.X < (int)this.Position.X / 64)
                            {
                                stepOnDirection = 2;
                            }
                            if (Game1.player.STX.X > (int)this.Position.X / 64)
                            {
                                stepOnDirection = 4;
                            }

                            if (Game1.player.STX.Y < (int)this.Position.Z / 64)
                            {
                                stepOnDirection = 3;
                            }
                            if (Game1.player.STX.Y > (int)this.Position.Z / 64)
                            {
                                stepOnDirection = 1;
                            }
                        }

                        Game1.player.STX = new Point((int)this.Position.X / 64, (int)this.Position.Z / 64);

                        // A positive Velocity.Y means this tile already holds a piece. Only the
                        // start tile's values 9 to 12 may be re-entered: the start piece is
                        // replaced by the one combining its exit with this entry and the win check
                        // is scheduled. For example 9 (left toward smaller Z) re-entered with
                        // direction 1 becomes 4, the piece Frame 0 gives for entering and leaving
                        // with 1. Re-entering any other piece resets the puzzle.
                        if (Velocity.Y > 0)
                        {
                            bool doCheck = false;
                            if (Velocity.Y == 9) //Track 1
                            {
                                doCheck = true;
                                if (stepOnDirection == 1)
                                {
                                    Velocity.Y = 4;
                                }
                                if (stepOnDirection == 2)
                                {
                                    Velocity.Y = 8;
                                }
                                if (stepOnDirection == 4)
                                {
                                    Velocity.Y = 5;
                                }
                            }
                            else if (Velocity.Y == 10) //Track 2
                            {
                                doCheck = true;
                                if (stepOnDirection == 1)
                                {
                                    Velocity.Y = 6;
                                }
                                if (stepOnDirection == 2)
                                {
                                    Velocity.Y = 3;
                                }
                                if (stepOnDirection == 3)
                                {
                                    Velocity.Y = 5;
                                }
                            }
                            else if (Velocity.Y == 11) //Track 3
                            {
                                doCheck = true;
                                if (stepOnDirection == 4)
                                {
                                    Velocity.Y = 6;
                                }
                                if (stepOnDirection == 2)
                                {
                                    Velocity.Y = 7;
                                }
                                if (stepOnDirection == 3)
                                {
                                    Velocity.Y = 4;
                                }
                            }
                            else if (Velocity.Y == 12) //Track 4
                            {
                                doCheck = true;
                                if (stepOnDirection == 1)
                                {
                                    Velocity.Y = 7;
                                }
                                if (stepOnDirection == 3)
                                {
                                    Velocity.Y = 8;
                                }
                                if (stepOnDirection == 4)
                                {
                                    Velocity.Y = 3;
                                }
                            }
                            else
                            {
                                ResetPuzzle();
                            }

                            if(doCheck)
                            {
                                // Set to 3 rather than 2 because the decrement below runs in this
                                // same update, so the check runs on the next update and only once.
                                runWinCheck = 3;
                            }
                        }
                    }

                    // Kept current every update the player is inside, so the next tile entered
                    // sees this one as its previous tile.
                    Game1.player.STX = new Point((int)this.Position.X / 64, (int)this.Position.Z / 64);
                }

                // Inside during the last update and not now: the player has just left this tile.
                if (Velocity.X == 0 && Velocity.Z == 1)
                {
                    // Compared with the player's current cell; as on entry, the Z comparisons
                    // override the X ones, and if the cell index has not changed stepOffDirection
                    // keeps its old value.
                    if ((int)Game1.player.Position.X / 64 < (int)this.Position.X / 64)
                    {
                        stepOffDirection = 4;
                    }
                    if ((int)Game1.player.Position.X / 64 > (int)this.Position.X / 64)
                    {
                        stepOffDirection = 2;
                    }

                    if ((int)Game1.player.Position.Z / 64 < (int)this.Position.Z / 64)
                    {
                        stepOffDirection = 1;
                    }
                    if ((int)Game1.player.Position.Z / 64 > (int)this.Position.Z / 64)
                    {
                        stepOffDirection = 3;
                    }

                    // Each Frame has its own table from entry and exit direction to the piece
                    // stored in Velocity.Y. Frame 0 accepts going straight (3 along X, 4 along Z)
                    // or either turn (5 to 8) and resets on reversing; for example entering with 2
                    // and leaving with 1 gives 8.
                    if (Frame == 0)
                    {
                        bool doReset_2 = false;
                        if (stepOnDirection == 1)
                        {
                            if (stepOffDirection == 1)
                            {
                                Velocity.Y = 4;
                            }
                            if (stepOffDirection == 2)
                            {
                                Velocity.Y = 6;
                            }
                            if (stepOffDirection == 3)
                            {
                                doReset_2 = true;
                            }
                            if (stepOffDirection == 4)
                            {
                                Velocity.Y = 7;
                            }
                        }

                        if (stepOnDirection == 2)
                        {
                            if (stepOffDirection == 1)
                            {
                                Velocity.Y = 8;
                            }
                            if (stepOffDirection == 2)
                            {
                                Velocity.Y = 3;
                            }
                            if (stepOffDirection == 3)
                            {
                                Velocity.Y = 7;
                            }
                            if (stepOffDirection == 4)
                            {
                                doReset_2 = true;
                            }
                        }

                        if (stepOnDirection == 3)
                        {
                            if (stepOffDirection == 1)
                            {
                                doReset_2 = true;
                            }
                            if (stepOffDirection == 2)
                            {
                                Velocity.Y = 5;
                            }
                            if (stepOffDirection == 3)
                            {
                                Velocity.Y = 4;
                            }
                            if (stepOffDirection == 4)
                            {
                                Velocity.Y = 8;
                            }
                        }

                        if (stepOnDirection == 4)
                        {
                            if (stepOffDirection == 1)
                            {
                                Velocity.Y = 5;
                            }
                            if (stepOffDirection == 2)
                            {
                                doReset_2 = true;
                            }
                            if (stepOffDirection == 3)
                            {
                                Velocity.Y = 6;
                            }
                            if (stepOffDirection == 4)
                            {
                                Velocity.Y = 3;
                            }
                        }

                        if(doReset_2) { ResetPuzzle(); }
                    }
                    else if (Frame == 1)
                    {
                        bool doReset_2 = false;

                        if (stepOnDirection == 1)
                        {
                            if (stepOffDirection == 1)
                            {
                                doReset_2 = true;
                            }
                            if (stepOffDirection == 2)
                            {
                                Velocity.Y = 17;
                            }
                            if (stepOffDirection == 3)
                            {
                                doReset_2 = true;
                            }
                            if (stepOffDirection == 4)
                            {
                                Velocity.Y = 18;
                            }
                        }

                        if (stepOnDirection == 2)
                        {
                            if (stepOffDirection == 1)
                            {
                                Velocity.Y = 19;
                            }
                            if (stepOffDirection == 2)
                            {
                                doReset_2 = true;
                            }
                            if (stepOffDirection == 3)
                            {
                                Velocity.Y = 18;
                            }
                            if (stepOffDirection == 4)
                            {
                                doReset_2 = true;
                            }
                        }

                        if (stepOnDirection == 3)
                        {
                            if (stepOffDirection == 1)
                            {
                                doReset_2 = true;
                            }
                            if (stepOffDirection == 2)
                            {
                                Velocity.Y = 16;
                            }
                            if (stepOffDirection == 3)
                            {
                                doReset_2 = true;
                            }
                            if (stepOffDirection == 4)
                            {
                                Velocity.Y = 19;
                            }
                        }

                        if (stepOnDirection == 4)
                        {
                            if (stepOffDirection == 1)
                            {
                                Velocity.Y = 16;
                            }
                            if (stepOffDirection == 2)
                            {
                                doReset_2 = true;
                            }
                            if (stepOffDirection == 3)
                            {
                                Velocity.Y = 17;
                            }
                            if (stepOffDirection == 4)
                            {
                                doReset_2 = true;
                            }
                        }

                        if (doReset_2) { ResetPuzzle(); }
                    }
                    else if (Frame == 2)
                    {
                        bool doReset_2 = false;

                        if (stepOnDirection == 1)
                        {
                            if (stepOffDirection == 1)
                            {
                                Velocity.Y = 15;
                            }
                            if (stepOffDirection == 2)
                            {
                                doReset_2 = true;
                            }
                            if (stepOffDirection == 3)
                            {
                                doReset_2 = true;
                            }
                            if (stepOffDirection == 4)
                            {
                                doReset_2 = true;
                            }
                        }

                        if (stepOnDirection == 2)
                        {
                            if (stepOffDirection == 1)
                            {
                                doReset_2 = true;
                            }
                            if (stepOffDirection == 2)
                            {
                                Velocity.Y = 14;
                            }
                            if (stepOffDirection == 3)
                            {
                                doReset_2 = true;
                            }
                            if (stepOffDirection == 4)
                            {
                                doReset_2 = true;
                            }
                        }

                        if (stepOnDirection == 3)
                        {
                            if (stepOffDirection == 1)
                            {
                                doReset_2 = true;
                            }
                            if (stepOffDirection == 2)
                            {
                                doReset_2 = true;
                            }
                            if (stepOffDirection == 3)
                            {
                                Velocity.Y = 15;
                            }
                            if (stepOffDirection == 4)
                            {
                                doReset_2 = true;
                            }
                        }

                        if (stepOnDirection == 4)
                        {
                            if (stepOffDirection == 1)
                            {
                                doReset_2 = true;
                            }
                            if (stepOffDirection == 2)
                            {
                                doReset_2 = true;
                            }
                            if (stepOffDirection == 3)
                            {
                                doReset_2 = true;
                            }
                            if (stepOffDirection == 4)
                            {
                                Velocity.Y = 14;
                            }
                        }

                        if (doReset_2) { ResetPuzzle(); }
                    }
                    else if (Frame == 20)
                    {
                        if(stepOnDirection == 0)
                        {
                            if (stepOffDirection == 1)
                            {
                                Velocity.Y = 9;
                            }
                            if (stepOffDirection == 2)
                            {
                                Velocity.Y = 10;
                            }
                            if (stepOffDirection == 3)
                            {
                                Velocity.Y = 11;
                            }
                            if (stepOffDirection == 4)
                            {
                                Velocity.Y = 12;
                            }
                        }
                    }

                    // After any step-off, if the player's point lies in no tile of this type the
                    // attempt ends: ResetPuzzle(false) clears the tiles but skips its
                    // player-effects block.
                    bool hit = false;
                    for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                    {
                        if (Game1.CurrentLevel.LevelObjects[i] is StraightOrTurn)
                        {
                            if (Game1.CurrentLevel.LevelObjects[i].GetRectangle().Contains((int)Game1.player.Position.X, (int)Game1.player.Position.Z))
                            {
                                hit = true;
                            }
                        }
                    }

                    if (!hit)
                    {
                        ResetPuzzle(false);
                    }
                }

                // Keeps this update's presence flag for the step detection of the next one;
                // ResetPuzzle clears both, so a player still standing on a tile after a reset
                // registers as stepping on again.
                Velocity.Z = Velocity.X;

                if(runWinCheck > 0)
                {
                    runWinCheck--;
                }

                // The path fails if any Frame 1 or Frame 2 tile still has no piece; then every
                // tile is cleared without the player effects.
                if(runWinCheck == 1)
                {
                    bool doResetWin = false;

                    bool doOpen = true;
                    if (doOpen)
                    {
                        for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                        {
                            if (Game1.CurrentLevel.LevelObjects[i] is StraightOrTurn)
                            {
                                if (Game1.CurrentLevel.LevelObjects[i].Frame == 1 || Game1.CurrentLevel.LevelObjects[i].Frame == 2)
                                {
                                    if (Game1.CurrentLevel.LevelObjects[i].Velocity.Y == 0)
                                    {
                                        doOpen = false;
                                        doResetWin = true;
                                    }
                                }
                            }
                        }
                    }

                    if(doResetWin)
                    {
                        ResetPuzzle(false);
                    }

                    // On success each tile's position and piece are added to Game1.Perma_Objects
                    // with the level name and Name (guarded by this tile's own Velocity.Y), and
                    // every tile is locked and set to Row 1, which Draw uses to read the piece
                    // from the sprite row 16 pixels lower.
                    if (doOpen)
                    {
                        for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                        {
                            if (Game1.CurrentLevel.LevelObjects[i] is StraightOrTurn)
                            {
                                if (Velocity.Y > 0)
                                {
                                    Game1.Perma_Objects.Add(new PermaListItem(Game1.LevelName, Name, Game1.CurrentLevel.LevelObjects[i].Position, (int)Game1.CurrentLevel.LevelObjects[i].Velocity.Y));
                                }
                                ((StraightOrTurn)Game1.CurrentLevel.LevelObjects[i]).Locked = true;
                                Game1.CurrentLevel.LevelObjects[i].Row = 1;
                            }
                        }

                        Game1.playSoundCue("blank148");

                        OpenDoorsAndShit();
                    }
                }

                

                if (doReset)
                {
                    ResetPuzzle();
                }
            }
		}

        /// <summary>
        /// Clears the whole puzzle. With movePlayer true and Game1.player.StupidFuckingReseting at
        /// 0, each Frame 20 tile in the level triggers the sound, camera shake, light, particles
        /// and flash and calls Game1.player.DoStupidFuckingReset(0), so two such tiles run that
        /// block twice. The clearing below runs in every case.
        /// </summary>
        private void ResetPuzzle(bool movePlayer = true)
        {
            if(movePlayer && Game1.player.StupidFuckingReseting == 0)
            {
                for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                {
                    if (Game1.CurrentLevel.LevelObjects[i] is StraightOrTurn && Game1.CurrentLevel.LevelObjects[i].Frame == 20)
                    {
                        Game1.playSoundCue("blank126");

                        Game1.Camera.Shake(8f, 0.97f);
                        Game1.makeLightOrb(Game1.player.Position, 10, 0.3f, 0f, 4f);
                        Game1.makeParticleExplosion(Game1.player.Position, Color.White, 25, 10, 0.25f);
                        Game1.fadeController.flashScreen_Lights(Color.White, null, 0f, 1f, 0.1F, true, 1);

                        Game1.player.StraightTurnReset = true;
                        Game1.player.DoStupidFuckingReset(0);
                        // RexTeleport_State values above 1 go back to 0; 0 and 1 are left alone.
                        if (Game1.player.RexTeleport_State > 1)
                        {
                            Game1.player.RexTeleport_State = 0;
                        }
                    }
                }
            }
            

            // Setting STX back to Point.Zero makes the next tile entered compute stepOnDirection
            // 0. Every tile loses its directions and piece and becomes pre-locked again, but
            // Locked, Row and runWinCheck keep their values.
            Game1.player.STX = Point.Zero;
            for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
            {
                if (Game1.CurrentLevel.LevelObjects[i] is StraightOrTurn)
                {
                    ((StraightOrTurn)Game1.CurrentLevel.LevelObjects[i]).stepOffDirection = 0;
                    ((StraightOrTurn)Game1.CurrentLevel.LevelObjects[i]).stepOnDirection = 0;

                    ((StraightOrTurn)Game1.CurrentLevel.LevelObjects[i]).Velocity.X = 0;
                    ((StraightOrTurn)Game1.CurrentLevel.LevelObjects[i]).Velocity.Y = 0;
                    ((StraightOrTurn)Game1.CurrentLevel.LevelObjects[i]).Velocity.Z = 0;

                    ((StraightOrTurn)Game1.CurrentLevel.LevelObjects[i]).preLocked = true;
                }
            }
        }

		public override void Draw(SpriteBatch spriteBatch)
		{
            // Every layer reads a 16 by 16 column of the same sheet at TextureOffset.X + column *
            // 16; the base uses the Frame column, so Frame 2 reads from 32 pixels in, at layer 6 +
            // Zdepth.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y, FrameSize.X, FrameSize.Y), Color.White, 0f, Center, Scale, SpriteEffects.None, 6 + Zdepth);

            if(Velocity.X > 0)
            {
                // Column 13 is drawn over the base at 6.1 while the player stands on the tile.
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + (13) * FrameSize.X, TextureOffset.Y, FrameSize.X, FrameSize.Y), Color.White, 0f, Center, Scale, SpriteEffects.None, 6.1f + Zdepth);
            }

            // Frames other than 0 are drawn again at 6.2 so they sit above the 6.1 highlight.
            if (Frame > 0)
            {
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X  + Frame * FrameSize.X, TextureOffset.Y, FrameSize.X, FrameSize.Y), Color.White, 0f, Center, Scale, SpriteEffects.None, 6.2f + Zdepth);
            }

            // The stored piece is its own column, 3 to 19, on row 0 while solving and row 1 once
            // locked, at 6.3.
            if(Velocity.Y > 0)
            {
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + (int)Velocity.Y * FrameSize.X, TextureOffset.Y + Row*16, FrameSize.X, FrameSize.Y), Color.White, 0f, Center, Scale, SpriteEffects.None, 6.3f + Zdepth);
            }

            // An empty Frame 0 tile that has been entered shows column 21 to 24 for its entry
            // direction.
            if(Velocity.Y == 0 && Frame == 0 && stepOnDirection > 0)
            {
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + (20+stepOnDirection) * FrameSize.X, TextureOffset.Y, FrameSize.X, FrameSize.Y), Color.White, 0f, Center, Scale, SpriteEffects.None, 6.22f + Zdepth);
            }
		}

        /// <summary>
        /// Acts on the objects sharing this tile's IDNumber. A CameraOverrideObject with that
        /// IDNumber takes priority: the camera is sent to its X/Z position with its Velocity.X and
        /// Velocity.Y as the remaining arguments, the controller gets the IDNumber with OpenBoth
        /// and OnlyOpen set, and walls and gates are left untouched here. Only without such an
        /// object does the second loop act on them directly.
        /// </summary>
        private void OpenDoorsAndShit()
        {
            bool NoOverride = false;
            for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
            {
                if (Game1.CurrentLevel.LevelObjects[i] is CameraOverrideObject && Game1.CurrentLevel.LevelObjects[i].IDNumber == IDNumber)
                {
                    Game1.CamController.focusCameraOnTarget(new Vector2(Game1.CurrentLevel.LevelObjects[i].Position.X, Game1.CurrentLevel.LevelObjects[i].Position.Z), Game1.CurrentLevel.LevelObjects[i].Velocity.X, Game1.CurrentLevel.LevelObjects[i].Velocity.Y, false);
                    Game1.CamController.IDNumber = IDNumber;
                    Game1.CamController.OpenBoth = true;
                    Game1.CamController.OnlyOpen = true;
                    NoOverride = true;
                    break;
                }
            }
            if (!NoOverride)
            {
                for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                {
                    if (IDNumber == Game1.CurrentLevel.LevelObjects[i].IDNumber && Game1.CurrentLevel.LevelObjects[i] != this)
                    {
                        // A RaisingWall gets Size.Y 0; a DoorGate gets Velocity.Y 0, with a camera
                        // shake unless that value was already 1.
                        if (Game1.CurrentLevel.LevelObjects[i] is RaisingWall)
                        {
                            Game1.CurrentLevel.LevelObjects[i].Size.Y = 0;
                        }
                        else if (Game1.CurrentLevel.LevelObjects[i] is DoorGate)
                        {
                            if (Game1.CurrentLevel.LevelObjects[i].Velocity.Y != 1)
                            {
                                Game1.Camera.Shake(8f, 0.96f);
                            }
                            Game1.CurrentLevel.LevelObjects[i].Velocity.Y = 0;
                        }
                    }
                }
            }
        }
	}
}
