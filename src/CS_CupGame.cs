/*
 * Runs a shell game with three cups. StartCupsGame hides the gold under a random cup and takes
 * away player control. Update then steps through a timed sequence: it lifts the gold cup to show
 * it, performs eight random pairwise swaps through SwitchCups, and finally swaps the cups for
 * three pickups placed where they stopped. Each cup is three floats: x along the row, z on the
 * ground plane and y as lift, which Draw combines into a screen position of (x, z - y). The step
 * timer, the slot map in cupOrder and the cup tweens all share this state, so a round must begin
 * through StartCupsGame. PickedUpCup then judges the pick against the cup positions, and GiveGold
 * hands out the prize.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Design;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using Microsoft.Xna.Framework.Audio;


namespace BlossomTales2
{
    /// <summary>
    /// The tweener writes the fields named in each anonymous object, so the cp fields are matched
    /// by name and renaming one detaches every tween that targets it.
    /// </summary>
    public class CS_CupGame : CutScene
    {
        /// <summary>
        /// Cup 1's position: x is its place in the row, y is how far it is raised and z is its
        /// ground depth; cups 2 and 3 follow the same layout.
        /// </summary>
        float cp1x;
        float cp1y;
        float cp1z;
        float cp2x;
        float cp2y;
        float cp2z;
        float cp3x;
        float cp3y;
        float cp3z;


        /// <summary>
        /// Milliseconds since the last step; it is reset to 0 when it passes cupsfps, so any
        /// overshoot is not carried into the next step.
        /// </summary>
        int cupGameTimer;
        /// <summary>
        /// Steps taken in the current round: 1 reveals the gold, 2 through 9 are swaps, 10 hands
        /// out the pickups, and higher values do nothing.
        /// </summary>
        int cupGameCounter;
        /// <summary>
        /// Which cup, 1 to 3, hides the gold; any other value, such as the 0 Init sets, matches no
        /// cup in Update, Draw or PickedUpCup.
        /// </summary>
        int goldCup = 3;
        /// <summary>
        /// Gates the gold sprite in Draw; GiveGold clears it once the prize has been given.
        /// </summary>
        bool showGold = true;

        /// <summary>
        /// Length in milliseconds of the wait before the next step; each step's branch sets the
        /// wait that follows it.
        /// </summary>
        int cupsfps = 1000;
        /// <summary>
        /// Maps slot to cup: cupOrder[0] is the cup in the left slot, [1] the middle and [2] the
        /// right. Every swap exchanges two entries, so it stays a permutation of 1, 2 and 3.
        /// </summary>
        int[] cupOrder = new int[] { 1, 2, 3};

        //---------------------------------
        // Initialize
        //---------------------------------
        public CS_CupGame()
        {
            Init();
        }

        /// <summary>
        /// Puts the cups at their resting slots: x is 1112, 1168 and 1224, each 56 apart, all at
        /// ground depth 1188 and not raised.
        /// </summary>
        public override void Init()
        {
            cp1x = 17 * 64 + 24;
            cp2x = 18 * 64 + 16;
            cp3x = 19 * 64 + 8;

            cp1z = 18 * 64 + 36;
            cp2z = 18 * 64 + 36;
            cp3z = 18 * 64 + 36;

            cp1y = 0;
            cp2y = 0;
            cp3y = 0;

            // No cup holds the gold until StartCupsGame picks one, so before then nothing lifts at
            // step 1 and the gold sprite sits at the origin.
            goldCup = 0;
        }

        /// <summary>
        /// State 1 lets Update run the sequence; Next(1, 4) yields 1, 2 or 3 for the gold cup.
        /// </summary>
        public void StartCupsGame()
        {
            Game1.Globals.CampCups_State = 1;
            cupGameTimer = 0;
            cupGameCounter = 0;
            showGold = true;
            goldCup = Game1.RandomNumber.Next(1, 4);

            cupsfps = 1000;
            cupOrder = new int[] { 1, 2, 3 };


            Game1.player.Direction = 3;
            // Control stays off until step 10 has placed the pickups.
            Game1.player.RemovePlayerControls = true;

            // The positions must agree with the freshly reset cupOrder, because SwitchCups chooses
            // which cup to move from that map; a previous round can leave any cup in any slot and
            // raised 100000 units.
            cp1x = 17 * 64 + 24;
            cp2x = 18 * 64 + 16;
            cp3x = 19 * 64 + 8;

            cp1z = 18 * 64 + 36;
            cp2z = 18 * 64 + 36;
            cp3z = 18 * 64 + 36;

            cp1y = 0;
            cp2y = 0;
            cp3y = 0;

            // Removes pickups left by a previous round; step 10 creates them as PickUpableGeneric
            // with Row 7, which is how they are recognised here.
            for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
            {
                if (Game1.CurrentLevel.LevelObjects[i] is PickUpableGeneric && Game1.CurrentLevel.LevelObjects[i].Row == 7)
                {
                    Game1.CurrentLevel.LevelObjects[i].Alive = false;
                }
            }

        }

        //---------------------------------
        // Update
        //---------------------------------
        public override void Update(GameTime gameTime)
        {

            // The tweener advances every frame, even while dialogue holds the sequence, so lifts
            // and swaps already running keep moving.
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);


            // While dialogue lines are queued, the step timer does not advance.
            if (Game1.Dialoger.DLines.Count == 0)
            {
                // Cups Game Stuff
                if (Game1.Globals.CampCups_State == 1)
                {
                    cupGameTimer += gameTime.ElapsedGameTime.Milliseconds;
                    // The check is strictly greater, so each step lasts at least cupsfps
                    // milliseconds.
                    if (cupGameTimer > cupsfps)
                    {
                        cupGameTimer = 0;
                        cupGameCounter++;

                        // Step 1 comes after the first 1000 ms. The gold cup rises 64 units,
                        // uncovering the gold drawn at its ground spot, and a second tween lowers
                        // it back to 0.
                        if (cupGameCounter == 1)
                        {
                            // A 3000 ms wait before the first swap leaves time for the reveal.
                            cupsfps = 3000;
                            Game1.playSoundCue("blank060"); // good

                            if (goldCup == 1)
                            {
                                // The lowering tween is created only when the lift completes, and
                                // it is given 2f where the lift is given 0f.
                                tweener.Tween(this, new { cp1y = 64 }, 1f, 0f).Ease(Ease.SineInOut).OnComplete(delegate()
                                {
                                    tweener.Tween(this, new { cp1y = 0}, 1f, 2f).Ease(Ease.SineInOut);
                                });
                            }

                            if (goldCup == 2)
                            {
                                tweener.Tween(this, new { cp2y = 64 }, 1f, 0f).Ease(Ease.SineInOut).OnComplete(delegate()
                                {
                                    tweener.Tween(this, new { cp2y = 0 }, 1f, 2f).Ease(Ease.SineInOut);
                                });
                            }

                            if (goldCup == 3)
                            {
                                tweener.Tween(this, new { cp3y = 64 }, 1f, 0f).Ease(Ease.SineInOut).OnComplete(delegate()
                                {
                                    tweener.Tween(this, new { cp3y = 0 }, 1f, 2f).Ease(Ease.SineInOut);
                                });
                            }
                        }

                        else if (cupGameCounter == 10)
                        {
                            // Step 10: Draw subtracts y from z, so a 100000 lift places each cup
                            // far above its ground spot, and a cp1y of 200 or more also suppresses
                            // all three shadows.
                            cp1y = 100000;
                            cp2y = 100000;
                            cp3y = 100000;

                            // Each cup is replaced by a pickup at its final x and ground depth.
                            // Its x is unchanged from here on, so PickedUpCup can compare a picked
                            // x with these same cup fields.
                            PickUpableGeneric pp = new PickUpableGeneric(new Vector3(cp1x, 0, cp1z));
                            pp.Row = 7;
                            pp.Center.Y += 1;
                            pp.Init();
                            pp.SaveToMap = false;

                            Game1.CurrentLevel.LevelObjects.Add(pp);

                            pp = new PickUpableGeneric(new Vector3(cp2x, 0, cp2z));
                            pp.Row = 7;
                            pp.Center.Y += 1;
                            pp.Init();
                            pp.SaveToMap = false;

                            Game1.CurrentLevel.LevelObjects.Add(pp);

                            pp = new PickUpableGeneric(new Vector3(cp3x, 0, cp3z));
                            pp.Row = 7;
                            pp.Center.Y += 1;
                            pp.Init();
                            pp.SaveToMap = false;

                            Game1.CurrentLevel.LevelObjects.Add(pp);

                            // Control returns only once all three pickups exist.
                            Game1.player.RemovePlayerControls = false;

                        }

                        else if (cupGameCounter > 1 && cupGameCounter < 10)
                        {
                            // C is 1..6 and picks the swap. 1 and 2 are the wide swaps between the
                            // outer slots, so they get a longer step (910 ms vs 770 ms) because
                            // their move takes 0.91 s instead of 0.77 s.
                            int C = Game1.RandomNumber.Next(1, 7);
                            if (C < 3)
                            {
                                cupsfps = 910;
                            }
                            else
                            {
                                cupsfps = 770;
                            }
                            Game1.playSoundCue("blank060"); // good
                            // The swap tweens start from the cups' current fields, so each swap
                            // begins where the previous one ended.
                            SwitchCups(C);
                            // After the swap at step 7, 300 ms is added to the wait before step 8;
                            // a wide swap's 910 ms becomes 1210 ms.
                            if (cupGameCounter == 7)
                            {
                                cupsfps += 300;
                            }


                        }


                    }
                }
            }

            // Runs every frame, whatever the dialogue or game state.
            base.Update(gameTime);

        }

        /// <summary>
        /// Exchanges the cups in two slots. Each cup tweens along the row while its z hops out and
        /// back, and then the same two cupOrder entries are swapped. Options 1 and 2 exchange the
        /// left and right slots (112 units, hop 52), 3 and 4 the right and middle, and 5 and 6 the
        /// middle and left (56 units, hop 32). Within each pair, the options differ only in which
        /// cup arcs toward smaller z. Any other option does nothing.
        /// </summary>
        void SwitchCups(int option)
        {

            // Durations in seconds. Each hop runs out and back through Repeat(1).Reflect(), so 2 ×
            // hopTime equals the slide, and every slide ends within its step (910 or 770 ms).
            float moveTime1 = 910f / 1000f;
            float hopTime1 = moveTime1 / 2f;

            float moveTime2 = 770f / 1000f;
            float hopTime2 = moveTime2 / 2f;

            // Example from order {1, 2, 3}: cup 1 slides from 1112 to 1224 while its z dips 52 and
            // returns, cup 3 slides from 1224 to 1112 while its z rises 52 and returns, and
            // cupOrder becomes {3, 2, 1}.
            if (option == 1)
            {
                if (cupOrder[0] == 1)
                {
                    // The target is computed from the field's value when the tween is created, so
                    // a cup lands exactly on a slot only if its previous slide has finished.
                    tweener.Tween(this, new { cp1x = (cp1x + 112) }, moveTime1, 0f).Ease(Ease.SineInOut);
                    // Because z feeds both the drawn screen Y and the layer depth passed to Draw,
                    // the hop also separates the two crossing cups in draw order.
                    tweener.Tween(this, new { cp1z = cp1z - 52 }, hopTime1, 0f).Ease(Ease.SineInOut).Repeat(1).Reflect();
                }

                else if (cupOrder[0] == 2)
                {
                    tweener.Tween(this, new { cp2x = (cp2x + 112) }, moveTime1, 0f).Ease(Ease.SineInOut);
                    tweener.Tween(this, new { cp2z = cp2z - 52 }, hopTime1, 0f).Ease(Ease.SineInOut).Repeat(1).Reflect();
                }

                else if (cupOrder[0] == 3)
                {
                    tweener.Tween(this, new { cp3x = (cp3x + 112) }, moveTime1, 0f).Ease(Ease.SineInOut);
                    tweener.Tween(this, new { cp3z = cp3z - 52 }, hopTime1, 0f).Ease(Ease.SineInOut).Repeat(1).Reflect();
                }

                if (cupOrder[2] == 1)
                {
                    tweener.Tween(this, new { cp1x = (cp1x - 112) }, moveTime1, 0f).Ease(Ease.SineInOut);
                    tweener.Tween(this, new { cp1z = cp1z + 52 }, hopTime1, 0f).Ease(Ease.SineInOut).Repeat(1).Reflect();
                }

                else if (cupOrder[2] == 2)
                {
                    tweener.Tween(this, new { cp2x = (cp2x - 112) }, moveTime1, 0f).Ease(Ease.SineInOut);
                    tweener.Tween(this, new { cp2z = cp2z + 52 }, hopTime1, 0f).Ease(Ease.SineInOut).Repeat(1).Reflect();
                }

                else if (cupOrder[2] == 3)
                {
                    tweener.Tween(this, new { cp3x = (cp3x - 112) }, moveTime1, 0f).Ease(Ease.SineInOut);
                    tweener.Tween(this, new { cp3z = cp3z + 52 }, hopTime1, 0f).Ease(Ease.SineInOut).Repeat(1).Reflect();
                }

                // The map is swapped only after both tweens exist, because the if chains above
                // must read the slots as they were before the move.
                int temp=0;

                temp = cupOrder[0];
                cupOrder[0] = cupOrder[2];
                cupOrder[2] = temp;

            }

            // Same exchange as option 1, with the hop sides reversed: the cup leaving the left
            // slot arcs toward larger z.
            if (option == 2)
            {
                if (cupOrder[0] == 1)
                {
                    tweener.Tween(this, new { cp1x = (cp1x + 112) }, moveTime1, 0f).Ease(Ease.SineInOut);
                    tweener.Tween(this, new { cp1z = cp1z + 52 }, hopTime1, 0f).Ease(Ease.SineInOut).Repeat(1).Reflect();
                }

                else if (cupOrder[0] == 2)
                {
                    tweener.Tween(this, new { cp2x = (cp2x + 112) }, moveTime1, 0f).Ease(Ease.SineInOut);
                    tweener.Tween(this, new { cp2z = cp2z + 52 }, hopTime1, 0f).Ease(Ease.SineInOut).Repeat(1).Reflect();
                }

                else if (cupOrder[0] == 3)
                {
                    tweener.Tween(this, new { cp3x = (cp3x + 112) }, moveTime1, 0f).Ease(Ease.SineInOut);
                    tweener.Tween(this, new { cp3z = cp3z + 52 }, hopTime1, 0f).Ease(Ease.SineInOut).Repeat(1).Reflect();
                }

                if (cupOrder[2] == 1)
                {
                    tweener.Tween(this, new { cp1x = (cp1x - 112) }, moveTime1, 0f).Ease(Ease.SineInOut);
                    tweener.Tween(this, new { cp1z = cp1z - 52 }, hopTime1, 0f).Ease(Ease.SineInOut).Repeat(1).Reflect();
                }

                else if (cupOrder[2] == 2)
                {
                    tweener.Tween(this, new { cp2x = (cp2x - 112) }, moveTime1, 0f).Ease(Ease.SineInOut);
                    tweener.Tween(this, new { cp2z = cp2z - 52 }, hopTime1, 0f).Ease(Ease.SineInOut).Repeat(1).Reflect();
                }

                else if (cupOrder[2] == 3)
                {
                    tweener.Tween(this, new { cp3x = (cp3x - 112) }, moveTime1, 0f).Ease(Ease.SineInOut);
                    tweener.Tween(this, new { cp3z = cp3z - 52 }, hopTime1, 0f).Ease(Ease.SineInOut).Repeat(1).Reflect();
                }

                int temp = 0;

                temp = cupOrder[0];
                cupOrder[0] = cupOrder[2];
                cupOrder[2] = temp;

            }

            // Right and middle exchange: the right cup slides 56 left while hopping toward larger
            // z, and the middle cup slides right toward smaller z. Both take 0.77 s, matching the
            // 770 ms step.
            if (option == 3)
            {
                if (cupOrder[2] == 1)
                {
                    tweener.Tween(this, new { cp1x = (cp1x - 56) }, moveTime2, 0f).Ease(Ease.SineInOut);
                    tweener.Tween(this, new { cp1z = cp1z + 32} , hopTime2, 0f).Ease(Ease.SineInOut).Repeat(1).Reflect();
                }

                else if (cupOrder[2] == 2)
                {
                    tweener.Tween(this, new { cp2x = (cp2x - 56) }, moveTime2, 0f).Ease(Ease.SineInOut);
                    tweener.Tween(this, new { cp2z = cp2z + 32} , hopTime2, 0f).Ease(Ease.SineInOut).Repeat(1).Reflect();
                }

                else if (cupOrder[2] == 3)
                {
                    tweener.Tween(this, new { cp3x = (cp3x - 56) }, moveTime2, 0f).Ease(Ease.SineInOut);
                    tweener.Tween(this, new { cp3z = cp3z + 32} , hopTime2, 0f).Ease(Ease.SineInOut).Repeat(1).Reflect();
                }

                if (cupOrder[1] == 1)
                {
                    tweener.Tween(this, new { cp1x = (cp1x + 56) }, moveTime2, 0f).Ease(Ease.SineInOut);
                    tweener.Tween(this, new { cp1z = cp1z - 32} , hopTime2, 0f).Ease(Ease.SineInOut).Repeat(1).Reflect();
                }

                else if (cupOrder[1] == 2)
                {
                    tweener.Tween(this, new { cp2x = (cp2x + 56) }, moveTime2, 0f).Ease(Ease.SineInOut);
                    tweener.Tween(this, new { cp2z = cp2z - 32} , hopTime2, 0f).Ease(Ease.SineInOut).Repeat(1).Reflect();
                }

                else if (cupOrder[1] == 3)
                {
                    tweener.Tween(this, new { cp3x = (cp3x + 56) }, moveTime2, 0f).Ease(Ease.SineInOut);
                    tweener.Tween(this, new { cp3z = cp3z - 32} , hopTime2, 0f).Ease(Ease.SineInOut).Repeat(1).Reflect();
                }

                int temp = 0;

                temp = cupOrder[1];
                cupOrder[1] = cupOrder[2];
                cupOrder[2] = temp;

            }


            // Same exchange as option 3, with the hop directions reversed.
            if (option == 4)
            {
                if (cupOrder[2] == 1)
                {
                    tweener.Tween(this, new { cp1x = (cp1x - 56) }, moveTime2, 0f).Ease(Ease.SineInOut);
                    tweener.Tween(this, new { cp1z = cp1z - 32 }, hopTime2, 0f).Ease(Ease.SineInOut).Repeat(1).Reflect();
                }

                else if (cupOrder[2] == 2)
                {
                    tweener.Tween(this, new { cp2x = (cp2x - 56) }, moveTime2, 0f).Ease(Ease.SineInOut);
                    tweener.Tween(this, new { cp2z = cp2z - 32 }, hopTime2, 0f).Ease(Ease.SineInOut).Repeat(1).Reflect();

                }

                else if (cupOrder[2] == 3)
                {
                    tweener.Tween(this, new { cp3x = (cp3x - 56) }, moveTime2, 0f).Ease(Ease.SineInOut);
                    tweener.Tween(this, new { cp3z = cp3z - 32 }, hopTime2, 0f).Ease(Ease.SineInOut).Repeat(1).Reflect();
                }

                if (cupOrder[1] == 1)
                {
                    tweener.Tween(this, new { cp1x = (cp1x + 56) }, moveTime2, 0f).Ease(Ease.SineInOut);
                    tweener.Tween(this, new { cp1z = cp1z + 32 }, hopTime2, 0f).Ease(Ease.SineInOut).Repeat(1).Reflect();
                }

                else if (cupOrder[1] == 2)
                {
                    tweener.Tween(this, new { cp2x = (cp2x + 56) }, moveTime2, 0f).Ease(Ease.SineInOut);
                    tweener.Tween(this, new { cp2z = cp2z + 32 }, hopTime2, 0f).Ease(Ease.SineInOut).Repeat(1).Reflect();
                }

                else if (cupOrder[1] == 3)
                {
                    tweener.Tween(this, new { cp3x = (cp3x + 56) }, moveTime2, 0f).Ease(Ease.SineInOut);
                    tweener.Tween(this, new { cp3z = cp3z + 32 }, hopTime2, 0f).Ease(Ease.SineInOut).Repeat(1).Reflect();
                }

                int temp = 0;

                temp = cupOrder[1];
                cupOrder[1] = cupOrder[2];
                cupOrder[2] = temp;

            }


            // Middle and left exchange: the middle cup moves left with a hop toward larger z, and
            // the left cup moves right toward smaller z.
            if (option == 5)
            {
                if (cupOrder[1] == 1)
                {
                    tweener.Tween(this, new { cp1x = (cp1x - 56) }, moveTime2, 0f).Ease(Ease.SineInOut);
                    tweener.Tween(this, new { cp1z = cp1z + 32 }, hopTime2, 0f).Ease(Ease.SineInOut).Repeat(1).Reflect();
                }

                else if (cupOrder[1] == 2)
                {
                    tweener.Tween(this, new { cp2x = (cp2x - 56) }, moveTime2, 0f).Ease(Ease.SineInOut);
                    tweener.Tween(this, new { cp2z = cp2z + 32 }, hopTime2, 0f).Ease(Ease.SineInOut).Repeat(1).Reflect();

                }

                else if (cupOrder[1] == 3)
                {
                    tweener.Tween(this, new { cp3x = (cp3x - 56) }, moveTime2, 0f).Ease(Ease.SineInOut);
                    tweener.Tween(this, new { cp3z = cp3z + 32 }, hopTime2, 0f).Ease(Ease.SineInOut).Repeat(1).Reflect();
                }

                if (cupOrder[0] == 1)
                {
                    tweener.Tween(this, new { cp1x = (cp1x + 56) }, moveTime2, 0f).Ease(Ease.SineInOut);
                    tweener.Tween(this, new { cp1z = cp1z - 32 }, hopTime2, 0f).Ease(Ease.SineInOut).Repeat(1).Reflect();
                }

                else if (cupOrder[0] == 2)
                {
                    tweener.Tween(this, new { cp2x = (cp2x + 56) }, moveTime2, 0f).Ease(Ease.SineInOut);
                    tweener.Tween(this, new { cp2z = cp2z - 32 }, hopTime2, 0f).Ease(Ease.SineInOut).Repeat(1).Reflect();
                }

                else if (cupOrder[0] == 3)
                {
                    tweener.Tween(this, new { cp3x = (cp3x + 56) }, moveTime2, 0f).Ease(Ease.SineInOut);
                    tweener.Tween(this, new { cp3z = cp3z - 32 }, hopTime2, 0f).Ease(Ease.SineInOut).Repeat(1).Reflect();
                }

                int temp = 0;

                temp = cupOrder[0];
                cupOrder[0] = cupOrder[1];
                cupOrder[1] = temp;
            }


            // Same exchange as option 5, with the hop directions reversed.
            if (option == 6)
            {
                if (cupOrder[1] == 1)
                {
                    tweener.Tween(this, new { cp1x = (cp1x - 56) }, moveTime2, 0f).Ease(Ease.SineInOut);
                    tweener.Tween(this, new { cp1z = cp1z - 32 }, hopTime2, 0f).Ease(Ease.SineInOut).Repeat(1).Reflect();
                }

                else if (cupOrder[1] == 2)
                {
                    tweener.Tween(this, new { cp2x = (cp2x - 56) }, moveTime2, 0f).Ease(Ease.SineInOut);
                    tweener.Tween(this, new { cp2z = cp2z - 32 }, hopTime2, 0f).Ease(Ease.SineInOut).Repeat(1).Reflect();
                }

                else if (cupOrder[1] == 3)
                {
                    tweener.Tween(this, new { cp3x = (cp3x - 56) }, moveTime2, 0f).Ease(Ease.SineInOut);
                    tweener.Tween(this, new { cp3z = cp3z - 32 }, hopTime2, 0f).Ease(Ease.SineInOut).Repeat(1).Reflect();
                }

                if (cupOrder[0] == 1)
                {
                    tweener.Tween(this, new { cp1x = (cp1x + 56) }, moveTime2, 0f).Ease(Ease.SineInOut);
                    tweener.Tween(this, new { cp1z = cp1z + 32 }, hopTime2, 0f).Ease(Ease.SineInOut).Repeat(1).Reflect();
                }

                else if (cupOrder[0] == 2)
                {
                    tweener.Tween(this, new { cp2x = (cp2x + 56) }, moveTime2, 0f).Ease(Ease.SineInOut);
                    tweener.Tween(this, new { cp2z = cp2z + 32 }, hopTime2, 0f).Ease(Ease.SineInOut).Repeat(1).Reflect();
                }

                else if (cupOrder[0] == 3)
                {
                    tweener.Tween(this, new { cp3x = (cp3x + 56) }, moveTime2, 0f).Ease(Ease.SineInOut);
                    tweener.Tween(this, new { cp3z = cp3z + 32 }, hopTime2, 0f).Ease(Ease.SineInOut).Repeat(1).Reflect();
                }

                int temp = 0;

                temp = cupOrder[0];
                cupOrder[0] = cupOrder[1];
                cupOrder[1] = temp;

            }

        }

        /// <summary>
        /// Judges a pick during a round. x is compared with each cup's x truncated to an integer,
        /// and the pick wins only if it equals the gold cup's x. A win sets state 2, which makes
        /// the second block skip, so exactly one of dialogue 141 or 142 runs. Any call made while
        /// the state is not 1 does nothing.
        /// </summary>
        internal void PickedUpCup(int x)
        {

            //Player has Cup #X

            if (Game1.Globals.CampCups_State == 1)
            {

                // Example: if cup 2 holds the gold and ended in the left slot, cp2x is 1112, so
                // only x = 1112 wins.
                if ((x == (int)cp1x && goldCup == 1) ||
                    (x == (int)cp2x && goldCup == 2) ||
                    (x == (int)cp3x && goldCup == 3))
                {
                    //Win
                    DialogLibrary.RunLine(141);
                    Game1.Globals.CampCups_State = 2;
                }
            }

            // Still in state 1 here only if no match was found, so every non-winning pick ends the
            // round as a loss.
            if (Game1.Globals.CampCups_State == 1)
            {
                Game1.Globals.CampCups_State = 2;
                DialogLibrary.RunLine(142);
            }

        }

        /// <summary>
        /// Closes the game with the prize. State 10 ends the round, the gold stops drawing, the
        /// held pickup is taken out of play before the player's reference to it is cleared, and the
        /// Crystal item is given.
        /// </summary>
        internal void GiveGold()
        {
            Game1.Globals.CampCups_State = 10;
            showGold = false;
            Game1.player.PickedUpObject = false;

            // The held object must be marked dead before PickedObject is nulled below; afterwards
            // nothing here can reach it.
            if (Game1.player.PickedObject != null)
            {
                Game1.player.PickedObject.Alive = false;
            }

            Game1.player.PickedObject = null;
            Game1.player.ClearPlayer();
            Game1.player.GiveItem(BlossomTales2.EquipableItem.ItemList.Crystal, true);

        }


        

        //---------------------------------
        // Draw
        //---------------------------------
        public override void Draw(SpriteBatch spriteBatch)
        {

            // Puppets are drawn before the cups. Each cup is drawn at (x, z - y) with layer depth
            // z + 0.431, so lifting moves the sprite on screen without changing its depth value.
            for (int i = 0; i < puppets.Count; i++)
            {
                puppets[i].Draw(spriteBatch);
            }

            // Cup 1
            spriteBatch.Draw(Game1.masterTileset,
            new Vector2((int)cp1x, (int)cp1z - (int)cp1y), new Rectangle(32 * 18 + 16, 32 * 10, 16, 16), Color.White, 0, new Vector2(8, 12), 4, SpriteEffects.None, cp1z + 0.431f);

            // Cup 2
            spriteBatch.Draw(Game1.masterTileset,
            new Vector2((int)cp2x, (int)cp2z - (int)cp2y), new Rectangle(32 * 18 + 16, 32 * 10, 16, 16), Color.White, 0, new Vector2(8, 12), 4, SpriteEffects.None, cp2z + 0.431f); ;

            // Cup 3
            spriteBatch.Draw(Game1.masterTileset,
            new Vector2((int)cp3x, (int)cp3z - (int)cp3y), new Rectangle(32 * 18 + 16, 32 * 10, 16, 16), Color.White, 0, new Vector2(8, 12), 4, SpriteEffects.None, cp3z + 0.431f); ;

            // cp1y alone decides for all three shadows; step 10 raises every cup past 200 at once,
            // so they vanish together. Shadows stay at the ground spot and fade with lift: alpha
            // 0.30 - y/400 gives 0.30 at rest and 0.14 at the 64-unit reveal.
            if (cp1y<200)
            {
            // Shadows
            spriteBatch.Draw(Game1.masterTileset,
            new Vector2((int)cp1x, (int)cp1z), new Rectangle(32 * 19, 32 * 10, 16, 16), Color.White * (0.30f - cp1y / 400f), 0, new Vector2(8, 7), 4, SpriteEffects.None, 4.431f);

            // Shadows
            spriteBatch.Draw(Game1.masterTileset,
            new Vector2((int)cp2x, (int)cp2z), new Rectangle(32 * 19, 32 * 10, 16, 16), Color.White * (0.30f - cp2y / 400f), 0, new Vector2(8, 7), 4, SpriteEffects.None, 4.431f);

            // Shadows
            spriteBatch.Draw(Game1.masterTileset,
            new Vector2((int)cp3x, (int)cp3z), new Rectangle(32 * 19, 32 * 10, 16, 16), Color.White * (0.30f - cp3y / 400f), 0, new Vector2(8, 7), 4, SpriteEffects.None, 4.431f);
            }

            // Gold
            if (showGold)
            {

                // If goldCup is none of 1 to 3, the gold stays at (0, 0).
                Vector2 Gold = new Vector2(0, 0);
                if (goldCup == 1)
                {
                    Gold = new Vector2((int)cp1x, (int)cp1z);
                }
                else if (goldCup == 2)
                {
                    Gold = new Vector2((int)cp2x, (int)cp2z);
                }
                else if (goldCup == 3)
                {
                    Gold = new Vector2((int)cp3x, (int)cp3z);
                }

                // The layer depth is the ground depth minus 0.431, which is 0.862 below the depth
                // of the cup standing on the same spot.
                spriteBatch.Draw(Game1.masterTileset,
                Gold, new Rectangle(32 * 10, 148, 9, 9), Color.White, 0, new Vector2(5, 7), 4, SpriteEffects.None, Gold.Y - 0.431f);
            }

        }

    }
}
