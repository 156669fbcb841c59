/*
 * Runs a memory puzzle over the SingingStone objects with IDNumbers 0 to 3. Update replays
 * StonePattern by calling PlayAnimation on the matching stones one second apart. HitStone, called
 * by a struck stone, matches each hit against the next expected entry. Clearing a pattern starts a
 * longer random one until IDNumber rounds are cleared, while a wrong hit flashes red, shakes the
 * camera and restarts from round 0. A win plays a short four-note sequence and then SwitchStuff,
 * which marks the controller not alive and either drops a chest or toggles the walls and gates
 * sharing its IDNumber.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using GlideUtils;

namespace BlossomTales2
{
    public class SingingStoneController : LevelObject
    {
        List<int> StonesHit = new List<int>();
        /// <summary>
        /// Stone IDs to replay and then match, in order.
        /// </summary>
        List<int> StonePattern = new List<int>();
        /// <summary>
        /// Milliseconds since the last replay step.
        /// </summary>
        int StoneTimer;
        /// <summary>
        /// Index of the next entry to replay. A value of StonePattern.Count + 1 means the replay is
        /// over.
        /// </summary>
        int StoneCurrent;
        /// <summary>
        /// Rounds cleared since the last miss. The next generated pattern has this many entries
        /// plus 3.
        /// </summary>
        int StonePatternNumber;
        /// <summary>
        /// Index of the pattern entry that the next hit must match.
        /// </summary>
        int StoneAttemp;
        /// <summary>
        /// Stays 0 while the puzzle runs. HitStone sets it to 1 on the win, and Update counts it up
        /// to 6.
        /// </summary>
        int StoneStage;
        /// <summary>
        /// While true, the opening pattern replays in a loop. The first accepted hit clears it.
        /// </summary>
        bool loopingPattern = true;
        int loopintTimer;

        /// <summary>
        /// Cooldown in milliseconds after a miss, during which HitStone ignores hits.
        /// </summary>
        int stoneHitTimer;

        public SingingStoneController(Vector3 position)
        {
            this.Name = "SingingStoneController";
            this.Position = position;
            this.Size = new Vector3(47, 0, 6);
            this.TwoDimentional = true;
            this.Health = 100000;
            this.Collidable = true;

            // IDNumber serves both as the number of rounds to clear and as the link to the camera
            // object, walls and gates that SwitchStuff acts on.
            IDNumber = 3;
        }
        public override void Init()
        {
            // Picks one of nine fixed three-stone opening patterns. StonePatternNumber stays 0, so
            // this counts as round 0.
            int choice = Game1.RandomNumber.Next(9);
            if (choice == 0)
            {
                StonePattern.AddRange(new[] { 1, 2, 3 });
            }
            else if (choice == 1)
            {
                StonePattern.AddRange(new[] { 3, 2, 0 });
            }
            else if (choice == 2)
            {
                StonePattern.AddRange(new[] { 1, 3, 0 });
            }
            else if (choice == 3)
            {
                StonePattern.AddRange(new[] { 0, 2, 1 });
            }
            else if (choice == 4)
            {
                StonePattern.AddRange(new[] { 2, 1, 3 });
            }
            else if (choice == 5)
            {
                StonePattern.AddRange(new[] { 3, 1, 0 });
            }
            else if (choice == 6)
            {
                StonePattern.AddRange(new[] { 1, 2, 3 });
            }
            else if (choice == 7)
            {
                StonePattern.AddRange(new[] { 0, 3, 1 });
            }
            else if (choice == 8)
            {
                StonePattern.AddRange(new[] { 3, 2, 1 });
            }
            loopintTimer = 0;
            StoneTimer = 0;
            StoneCurrent = 0;
            StoneAttemp = 0;
            // Once the overworld chest flag is set, the controller is marked not alive at Init,
            // except in editing mode.
            if (Game1.LevelName == "overworld-23x18.tmx" && Game1.Globals.Ow23x18Chest > 0 && !Game1.EDITING_MODE)
            {
                Alive = false;
            }
        }
        public override void onCollision(string xz, Player entity)
        {
        }

        public override void WeaponCollision(int damage, LevelObject.WeaponTypes damageType)
        {
        }

        public override void Update(GameTime gameTime)
        {
            // Counts down the miss cooldown. It may go below zero, which HitStone treats the same
            // as zero.
            if (stoneHitTimer > 0)
            {
                stoneHitTimer -= gameTime.ElapsedGameTime.Milliseconds;
            }
            // In the victory sequence StoneStage grows every 500 ms. Stages 2 to 5 play stones 0
            // to 3 in order, and stage 6 calls SwitchStuff about 2.5 s after the winning hit.
            if (StoneStage > 0)
            {
                Timer += gameTime.ElapsedGameTime.Milliseconds;
                if (Timer > 500)
                {
                    Timer = 0;
                    StoneStage += 1;
                    if (StoneStage < 6)
                    {
                        for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                        {
                            if (Game1.CurrentLevel.LevelObjects[i] is SingingStone && Game1.CurrentLevel.LevelObjects[i].IDNumber == StoneStage - 2)
                            {
                                ((SingingStone)Game1.CurrentLevel.LevelObjects[i]).PlayAnimation();
                            }
                        }
                    }
                    if (StoneStage == 6)
                    {
                        SwitchStuff();
                    }
                }
            }
            else
            {
                // A replay runs Count + 1 steps one second apart. Steps 0 to Count - 1 each sound
                // a stone, and the last step only waits. For example, three stones sound at about
                // 1, 2 and 3 s, and controls return at 4 s.
                if (StoneCurrent < StonePattern.Count + 1)
                {
                    StoneTimer += gameTime.ElapsedGameTime.Milliseconds;
                    if (StoneTimer > 1000)
                    {
                        StoneTimer = 0;

                        if (StoneCurrent < StonePattern.Count)
                        {

                            for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                            {
                                // Every stone whose IDNumber matches the entry is played.
                                if (Game1.CurrentLevel.LevelObjects[i] is SingingStone && Game1.CurrentLevel.LevelObjects[i].IDNumber == StonePattern[StoneCurrent])
                                {
                                    ((SingingStone)Game1.CurrentLevel.LevelObjects[i]).PlayAnimation();
                                    System.Console.WriteLine(StoneCurrent + " " + StonePattern[StoneCurrent]);
                                }
                            }
                        }
                        StoneCurrent += 1;
                        // The controls and HUD taken away by StartNewPattern2 are given back once
                        // the replay ends.
                        if (StoneCurrent >= StonePattern.Count + 1)
                        {
                            StoneAttemp = 0;
                            Game1.player.RemovePlayerControls = false;
                            Game1.Gui.HideHud = false;
                        }
                    }
                }
                else if (loopingPattern)
                {
                    loopintTimer += gameTime.ElapsedGameTime.Milliseconds;
                    if (loopintTimer > 1500)
                    {
                        loopintTimer = 0;
                        StoneTimer = 0;
                        StoneCurrent = 0;
                        StoneAttemp = 0;
                    }
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            if (Game1.objectEditor.debugging)
            {
                spriteBatch.Draw(Game1.square, new Vector2((int)this.Position.X, (int)this.Position.Z), new Rectangle(0, 0, (int)this.Size.X, (int)this.Size.Z), Color.White * .3f, 0f, Vector2.Zero, 4f, SpriteEffects.None, 5997f);
                spriteBatch.DrawString(Game1.font0b, "Stone\nRect", new Vector2((int)this.Position.X, (int)this.Position.Z) + new Vector2(this.Size.X * 2, this.Size.Z * 2), Color.Black, 0f, Game1.font0b.MeasureString("Stone\nRect") / 2f, 3f, SpriteEffects.None, 5999.1f);
            }
        }

        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
        }

        internal void HitStone(int num)
        {
            // Hits are dropped entirely while the miss cooldown runs.
            if (stoneHitTimer < 1)
            {
                // A hit while player controls are removed, as they are during a replay, is handled
                // as a miss in the else branch below.
                if (!Game1.player.RemovePlayerControls)
                {
                    // Any accepted hit stops the looping opening. It also ends a replay in
                    // progress by moving StoneCurrent past its end, though StartNewPattern2 may
                    // reset it again below.
                    this.loopingPattern = false;
                    StoneCurrent = StonePattern.Count + 1;
                    // Once the win has set StoneStage, further hits are not judged.
                    if (StoneStage < 1)
                    {
                        if (StonePattern.Count > 0)
                        {
                            if (num == StonePattern[StoneAttemp])
                            {
                                if (StonesHit.Count > 0)
                                {
                                    StonesHit.Insert((StonesHit.Count - 1), num);
                                }
                                else
                                {
                                    StonesHit.Add(num);
                                }
                                StoneAttemp += 1;
                                // The round is cleared when every entry has been matched. With
                                // IDNumber 3 the rounds use 3, 4 and 5 stones. After the third
                                // round StonePatternNumber is 3, which exceeds 3 - 1 and starts
                                // the victory sequence.
                                if (StoneAttemp > StonePattern.Count - 1)
                                {
                                    StonePatternNumber += 1;
                                    if (StonePatternNumber > this.IDNumber - 1)
                                    {
                                        StoneStage = 1;
                                        Timer = 0;
                                    }
                                    else
                                    {
                                        // Otherwise a new pattern one stone longer is built and
                                        // replayed.
                                        StartNewPattern2();
                                    }
                                }
                            }
                            else
                            {
                                // A wrong stone resets to round 0 with a fresh random three-stone
                                // pattern and starts a 700 ms cooldown.
                                Game1.fadeController.flashScreen_Lights(Color.Red, null, 1, 0, 1, false, 1);
                                Game1.Camera.Shake(4, .99f);
                                StonePatternNumber = 0;
                                StartNewPattern2();
                                stoneHitTimer = 700;
                            }
                        }
                    }
                }
                else
                {
                    // Same penalty as a wrong stone.
                    Game1.fadeController.flashScreen_Lights(Color.Red, null, 1, 0, 1, false, 1);
                    Game1.Camera.Shake(4, .99f);
                    StonePatternNumber = 0;
                    StartNewPattern2();
                    stoneHitTimer = 700;
                }
            }
        }
         /// <summary>
         /// Builds a random pattern for the current round and locks the player out until Update has
         /// replayed it. Resetting StoneCurrent to 0 is what restarts the replay in Update.
         /// </summary>
         void StartNewPattern2()
        {
            StoneTimer = 0;
            StoneCurrent = 0;
            StoneAttemp = 0;
            StonePattern.Clear();
            // The loop stops once Count - 3 reaches StonePatternNumber, so round 2 gives five
            // entries. Next(0, 4) yields IDs 0 to 3.
            while (StonePattern.Count - 3 < StonePatternNumber)
            {
                StonePattern.Add(Game1.RandomNumber.Next(0, 4));
            }
            System.Console.WriteLine((StonePattern.ToArray()).ToString());
            Game1.player.RemovePlayerControls = true;
            Game1.Gui.HideHud = true;
            Game1.player.HoldDownSwordTimer = 0;
        }
        void SwitchStuff()
        {
            // Runs once, at StoneStage 6, after which the controller is no longer alive.
            this.Alive = false;

            if (Game1.LevelName != "changingPuzzle.tmx")
            {
                // The win is recorded in Perma_Objects with the level, name and position, except
                // on changingPuzzle.tmx.
                Game1.Perma_Objects.Add(new PermaListItem(Game1.CurrentLevel.Name, this.Name, this.Position, 0));
            }
            // On the overworld level the first win drops a chest instead. Every Sign in the level
            // moves 2000 units along Z, a Chest_Small with IDNumber 3 is added, and the flag
            // checked by Init is set. The early return skips the camera, wall and gate steps and
            // the dialogue.
            if (Game1.LevelName == "overworld-23x18.tmx" && Game1.Globals.Ow23x18Chest < 1)
            {
                foreach (LevelObject stuff in Game1.CurrentLevel.LevelObjects)
                {
                    if (stuff is Sign)
                    {
                        stuff.Position.Z += 2000;
                    }
                }
                Game1.CurrentLevel.LevelObjects.Add(new Chest_Small(new Vector3(932, 500, 11.75f * 64)) { IDNumber = 3 });
                Game1.playSoundCue("chestFall");
                Game1.Globals.Ow23x18Chest = 1;
                return;
            }
            Game1.playSoundCue("blank021");
            bool didcamera = false;
            // The first CameraOverrideObject sharing this IDNumber gets the camera, with its
            // Velocity X and Y passed as the last two focus arguments. When one is found, the
            // toggling loop below is skipped.
            for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
            {
                if (Game1.CurrentLevel.LevelObjects[i] is CameraOverrideObject && Game1.CurrentLevel.LevelObjects[i].IDNumber == this.IDNumber)
                {
                    Game1.CamController.focusCameraOnTarget(new Vector2(Game1.CurrentLevel.LevelObjects[i].Position.X, Game1.CurrentLevel.LevelObjects[i].Position.Z), Game1.CurrentLevel.LevelObjects[i].Velocity.X, Game1.CurrentLevel.LevelObjects[i].Velocity.Y, false);
                    Game1.CamController.IDNumber = this.IDNumber;
                    Game1.CamController.OpenBoth = true;
                    didcamera = true;

                    break;
                }
            }
            if (didcamera == false)
            {
                for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                {
                    // Every other object with the same IDNumber is toggled. A RaisingWall flips
                    // Size.Y between 0 and 1, which RaisingWall.Update reads as lowered or raised.
                    // A DoorGate flips Velocity.Y between 0 and 1, with a camera shake when it
                    // goes to 0.
                    if ((this.IDNumber == Game1.CurrentLevel.LevelObjects[i].IDNumber) && Game1.CurrentLevel.LevelObjects[i] != this)
                    {
                        if (Game1.CurrentLevel.LevelObjects[i] is RaisingWall)
                        {
                            if (Game1.CurrentLevel.LevelObjects[i].Size.Y > 0)
                            {
                                Game1.CurrentLevel.LevelObjects[i].Size.Y = 0;
                            }
                            else
                            {
                                Game1.CurrentLevel.LevelObjects[i].Size.Y = 1;
                            }
                        }
                        else if (Game1.CurrentLevel.LevelObjects[i] is DoorGate)
                        {
                            if (Game1.CurrentLevel.LevelObjects[i].Velocity.Y > 0)
                            {
                                Game1.CurrentLevel.LevelObjects[i].Velocity.Y = 0;
                                Game1.Camera.Shake(8, .96f);
                            }
                            else
                            {
                                Game1.CurrentLevel.LevelObjects[i].Velocity.Y = 1;
                            }
                        }
                    }
                }
            }
            if (Game1.LevelName != "changingPuzzle.tmx")
            {
                // On the wizard tower level a closing dialogue line is queued under the key
                // wizardPuzzleFinished.
                if (Game1.LevelName == "wizardTower.tmx")
                {
                    Game1.Dialoger.AddLine(@"<B>Sage the Mage: As far as I'm concerned, thou art a wizard! Of course, everyone shall still call thee a knight... except me! Now, be off, young knight- No wait, be off, young wizard!", "wizardPuzzleFinished");
                }
            }
        }
    }
}
