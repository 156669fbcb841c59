/*
 * Runs a timed throwing mini-game around six pots at fixed positions, tracking a blocked count in
 * Total_Blocked that this class only resets and reads. Init places the pots in the current level,
 * and StartGame resets the counters and clears loose pickups. Update then runs a repeating cycle
 * on dummyTimer until six cycles have passed. NPC interaction is held off for the whole game and
 * restored at the end, when the count decides which dialog line runs.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace BlossomTales2
{
    /// <summary>
    /// Class for game used in tent mini game
    /// </summary>
    public class CS_Tent_Throw : CutScene
    {
        //
        // CS_Tent_Throw.cs - keeps track of the game logic for the tent throw mini-game
        //
        List<PotBin> potBins = new List<PotBin>(); // houses 6 bins that will have the ball tossed into them
        /// <summary>
        /// Cycle clock in scaled milliseconds; at zero the game is idle and Update skips all game
        /// logic until StartGame sets it.
        /// </summary>
        int dummyTimer = 0;
        /// <summary>
        /// Index of the current chosen pot, with prevDummySpot holding the last one; both start at
        /// 0.
        /// </summary>
        int dummySpot = 0;
        int prevDummySpot = 0;
        /// <summary>
        /// Counts finished cycles, not time.
        /// </summary>
        int PlayTimer = 0;
        public int Total_Blocked = 0;
        /// <summary>
        /// Keeps the ball to a single spawn per cycle.
        /// </summary>
        bool dropedball = false;

        public CS_Tent_Throw() : base() { Init(); }

        /// <summary>
        /// Setup all cut scene variables and do any other initializing here.
        /// </summary>
        public override void Init()
        {
            // Init Pots
            potBins.Add(new PotBin(new Vector3(188, 0, 240)));
            potBins.Add(new PotBin(new Vector3(188, 0, 336)));
            potBins.Add(new PotBin(new Vector3(188, 0, 432)));
            potBins.Add(new PotBin(new Vector3(772, 0, 240)));
            potBins.Add(new PotBin(new Vector3(772, 0, 336)));
            potBins.Add(new PotBin(new Vector3(772, 0, 432)));

            Game1.CurrentLevel.LevelObjects.Add(potBins[0]);
            Game1.CurrentLevel.LevelObjects.Add(potBins[1]);
            Game1.CurrentLevel.LevelObjects.Add(potBins[2]);
            Game1.CurrentLevel.LevelObjects.Add(potBins[3]);
            Game1.CurrentLevel.LevelObjects.Add(potBins[4]);
            Game1.CurrentLevel.LevelObjects.Add(potBins[5]);

        }

        /// <summary>
        /// Force start the game.
        /// </summary>
        public void StartGame()
        {
            PlayTimer = 0;
            // Starting at 2000 lets the first Update push the clock past the throw threshold, so
            // the first ball drops at once.
            dummyTimer = 2000;
            Total_Blocked = 0;

            // disable interaction with NPCs and destroy any random object
            foreach (LevelObject lo in Game1.CurrentLevel.LevelObjects)
            {
                // Stray pickups are removed so only the thrown ball is on the field.
                if (lo is NPC_2)
                {
                    (lo as NPC_2).disablePlayerInteraction = 999999;
                }
                else if (lo is PickUpableGeneric)
                {
                    lo.Alive = false;
                }
            }
        }


        public override void Update(GameTime gameTime)
        {
            if (dummyTimer > 0)
            {
                // With 16 ms elapsed and a TimeDelta of 1, the clock gains 16 this frame; the cast
                // truncates fractions.
                dummyTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);

                // Throw the Ball
                if (dummyTimer > 2000 && dropedball == false && PlayTimer < 5)
                { 
                    // Balls drop only while PlayTimer is 0 to 4, giving five throws; the sixth
                    // cycle has none.
                    dropedball = true;
                    Game1.playSoundCue("blank082");
                    PickUpableGeneric temp = new PickUpableGeneric(new Vector3(528, 0, 176));
                    temp.Size.Z = 8;
                    temp.Row = 6;
                    temp.ceilingY = 300;
                    Game1.CurrentLevel.LevelObjects.Add(temp);
                }

                // End Play ball
                if (dummyTimer > 4000)
                {
                    // Resetting to 1 instead of 0 keeps the guard above true so the next cycle
                    // continues, about two seconds before its throw.
                    dummyTimer = 1;
                    PlayTimer++;
                    dropedball = false;

                    // Select right index
                    if (PlayTimer < 6)
                    {
                        // Rerolls until the index differs from the last one, so no pot is picked
                        // twice in a row; since both start at 0, the first pick is never pot 0.
                        while (dummySpot == prevDummySpot)
                        {
                            dummySpot = Game1.RandomNumber.Next(6);
                        }
                        prevDummySpot = dummySpot;

                        // set Pot
                        potBins[dummySpot].Frame = 1;
                        potBins[dummySpot].Timer = 0;
                    }
                }

                // End
                if (PlayTimer > 5)
                {
                    PlayTimer = 0;
                    // Zeroing the clock after the sixth cycle stops the game until StartGame runs
                    // again.
                    dummyTimer = 0;
                    foreach (LevelObject lo  in Game1.CurrentLevel.LevelObjects)
                    {
                        if (lo is NPC_2)
                        {
                            (lo as NPC_2).disablePlayerInteraction = 0;
                        }
                    }

                    if (Total_Blocked > 4)
                    {
                        DialogLibrary.RunLine(21);
                    }
                    else
                    {
                        DialogLibrary.RunLine(22);
                    }
                }
            }


            // The base cut scene update runs every frame, even while the game is idle.
            base.Update(gameTime);
        }
    }
}
