/*
 * Runs the festival scene: the mayor's welcome and reminder speeches, a three-cup shell game and a
 * timed ten-flag race, all driven by this cutscene's tweener and by the per-frame Update. Each
 * Start method sets a global game state to 1 and resets its fields; Update then advances whichever
 * game is running, but only on frames when the dialog queue is empty, so any spoken line freezes
 * the game timers. The cup game tracks the hidden coin through the swaps, then turns the cups into
 * pickups, and PickedUpCup judges the player's choice. The speech methods hand each other on as
 * dialog or camera callbacks, so they run in a fixed order. Draw and OverlayDraw read the same
 * fields to render the cups, the coin, the current flag and the race HUD.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
	public class CS_Festival : CutScene
	{
		/// <summary>
		/// Idle at 0; set to 500 when the last flag is taken in time, then counts up in
		/// milliseconds until it passes 1000 (about half a second later) and the reward fires.
		/// </summary>
		public int flagTimer;
		public int flagCount;
		/// <summary>
		/// Race time left in milliseconds, starting at 30000; Update stops decrementing it once it
		/// reaches -4000, and the HUD hides from then on.
		/// </summary>
		public int TimerTimer;
		/// <summary>
		/// Flag animation frame, cycled 0 to 3 every 80 ms and used as a 16-pixel offset into the
		/// tileset.
		/// </summary>
		private int flagFrame = 0;
		private int flagFrameTimer = 0;

		/// <summary>
		/// Ten flag spots in world pixels (tile coordinates times 32), visited strictly in array
		/// order: flagCount is both the score and the index of the flag now shown.
		/// </summary>
		private Vector2[] flagPositions = new Vector2[] { new Vector2(41 * 32, 31 * 32),
                                                          new Vector2(35 * 32, 21 * 32),
                                                          new Vector2(27 * 32, 15 * 32),
                                                          new Vector2(16 * 32, 21 * 32),
                                                          new Vector2(19 * 32, 31 * 32),
                                                          new Vector2(23 * 32, 41 * 32),
                                                          new Vector2(29 * 32, 51 * 32),
                                                          new Vector2(45 * 32, 53 * 32),
                                                          new Vector2(53 * 32, 45 * 32),
                                                          new Vector2(53 * 32, 35 * 32)};

		private Puppet mayor;
        /// <summary>
        /// Cup positions: x is horizontal, z is the ground line and draw depth, and y is the lift
        /// height subtracted from z when drawing.
        /// </summary>
        private float cp1x;
        private float cp1y;
        private float cp1z;
        private float cp2x;
        private float cp2y;
        private float cp2z;
        private float cp3x;
        private float cp3y;
        private float cp3z;
        /// <summary>
        /// Which cup (1 to 3) hides the coin. It is 0 after Init, so no cup matches until
        /// StartCupsGame picks one.
        /// </summary>
        private int goldCup = 3;
        private bool showGold = true;
        /// <summary>
        /// Milliseconds since the last cup-game step; a step runs once this exceeds cupsfps.
        /// </summary>
        private int cupGameTimer;
        private int cupGameCounter;
        /// <summary>
        /// Wait in milliseconds before the next cup-game step; each step resets it to set the pace
        /// of the following one.
        /// </summary>
        private int cupsfps = 1000;
        /// <summary>
        /// Cup number in the left, middle and right slot. SwitchCups swaps entries so the animation
        /// always moves whichever cups currently sit in the chosen slots.
        /// </summary>
        private int[] cupOrder = new int[] { 1, 2, 3 };
        private string TimerString = "";
		/// <summary>
		/// Guards the time's-up branch so it runs once per race; StartFlagGame clears it.
		/// </summary>
		private bool pooflastflag = true;

		public CS_Festival()
		{
			Init();
		}

		public override void Init()
		{
			// The mayor starts at z 27*32+8, the spot enterFestival's tween later returns him to.
			mayor = new Puppet("mayor" , new Vector3(44 * 32, 0, 27 * 32 + 8));
			puppetList.Add(mayor);
			puppets.Add(mayor);

			mayor.play("idleDown");

			// A game left at state 1 (running) when the scene is built is reset to 0 so it can be
			// started again; state 2 (finished) is kept.
			if (Game1.Globals.Festival_CupGame == 1) { Game1.Globals.Festival_CupGame = 0; }
			if (Game1.Globals.Festival_FlagRace == 1) { Game1.Globals.Festival_FlagRace = 0; }

			Game1.CurrentLevel.LevelObjects.Add(new StrongestSwing(new Vector3(24 * 32, 0 * 32, 38 * 32 + 16)));

			// Cups rest 56 pixels apart (1520, 1576, 1632) on one ground line; StartCupsGame
			// restores the same layout.
			cp1x = 1520;
			cp2x = 1576;
			cp3x = 1632;
			cp1z = 1616;
			cp2z = 1616;
			cp3z = 1616;
			cp1y = 0;
			cp2y = 0;
			cp3y = 0;
			goldCup = 0;
        }

	    /// <summary>
	    /// Resets and starts a round: picks the coin cup, takes control from the player and
	    /// restores the three cups to their rest spots.
	    /// </summary>
	    public void StartCupsGame()
	    {
		    Game1.Globals.Festival_CupGame = 1;
		    cupGameTimer = 0;
		    cupGameCounter = 0;
			showGold = true;
			// Random.Next excludes its upper bound, so this gives 1, 2 or 3.
			goldCup = Game1.RandomNumber.Next(1, 4);
			cupsfps = 1000;
			cupOrder = new int[] { 1, 2, 3 };
			Game1.player.Direction = 3;
			Game1.player.RemovePlayerControls = true;
			cp1x = 1520;
			cp2x = 1576;
			cp3x = 1632;
			cp1z = 1616;
			cp2z = 1616;
			cp3z = 1616;
			cp1y = 0;
			cp2y = 0;
			cp3y = 0;

			// Coins from an earlier round are tagged with Row 7 when spawned at step 8; marking
			// them dead keeps old pickups off the table.
			for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
			{
				if (Game1.CurrentLevel.LevelObjects[i] is PickUpableGeneric && Game1.CurrentLevel.LevelObjects[i].Row == 7)
				{
					Game1.CurrentLevel.LevelObjects[i].Alive = false;
				}
			}
		}

		/// <summary>
		/// Starts the race with 30 seconds on the clock and a smoke puff at the first flag; Update
		/// handles collection and the timeout.
		/// </summary>
		public void StartFlagGame()
		{
			Game1.Globals.Festival_FlagRace = 1;
			TimerTimer = 30000;
			flagCount = 0;
			pooflastflag = false;

			Game1.playSoundCue("poof");
			Game1.SwitchBGMusic("BT2_MiniGame", 0.02f);

			Game1.Particles.Add(new SmokePuff(new Vector3(flagPositions[flagCount].X, 3 * 8, flagPositions[flagCount].Y), 4, 4));
		}

		public override void Update(GameTime gameTime)
		{
			// Tweens advance every frame, even while dialog pauses the game logic below.
			tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);

			// All game logic waits while any dialog line is queued, so speech pauses both games'
			// timers.
			if (Game1.Dialoger.DLines.Count == 0)
			{
				if (Game1.Globals.Festival_CupGame == 1)
				{
					cupGameTimer += gameTime.ElapsedGameTime.Milliseconds;
					// Cup sequence by step: 1 lifts the coin cup, 2 to 7 make six random swaps, 8
					// turns the cups into pickups.
					if (cupGameTimer > cupsfps)
					{
						cupGameTimer = 0;
						cupGameCounter++;
						if (cupGameCounter == 1)
						{
							// A 3000 ms wait gives the lift and its lowering tween time to finish
							// before the first swap.
							cupsfps = 3000;
							Game1.playSoundCue("blank060");

							if (goldCup == 1)
							{
								// The cup rises 64 pixels over one second; only when that ends is
								// the lowering tween queued, with a second value of 2f passed to
								// Tween.
								tweener.Tween(this, new { cp1y = 64 }, 1f).Ease(Ease.SineInOut).OnComplete(() => {
									tweener.Tween(this, new { cp1y = 0 }, 1f, 2f).Ease(Ease.SineInOut);
								});
							}
							if (goldCup == 2)
							{
								tweener.Tween(this, new { cp2y = 64 }, 1f).Ease(Ease.SineInOut).OnComplete(() => {
									tweener.Tween(this, new { cp2y = 0 }, 1f, 2f).Ease(Ease.SineInOut);
								});
							}
							if (goldCup == 3)
							{
								tweener.Tween(this, new { cp3y = 64 }, 1f).Ease(Ease.SineInOut).OnComplete(() => {
									tweener.Tween(this, new { cp3y = 0 }, 1f, 2f).Ease(Ease.SineInOut);
								});
							}
						}
						else if (cupGameCounter == 8)
						{
							// A lift of 100000 draws the cups far off screen, and Draw's y < 200
							// test also hides their shadows, so the pickups replace them.
							cp1y = 100000;
							cp2y = 100000;
							cp3y = 100000;

							// One Row 7 pickup per cup, placed at each cup's final x and z;
							// PickedUpCup later compares the picked x against these same cp
							// values.
							PickUpableGeneric goldcoin = new PickUpableGeneric(new Vector3(cp1x, 0, cp1z));
							goldcoin.Row = 7;
							goldcoin.Center.Y += 1;
							goldcoin.Init();
							goldcoin.SaveToMap = false;
							Game1.CurrentLevel.LevelObjects.Add(goldcoin);

							goldcoin = new PickUpableGeneric(new Vector3(cp2x, 0, cp2z));
							goldcoin.Row = 7;
							goldcoin.Center.Y += 1;
							goldcoin.Init();
							goldcoin.SaveToMap = false;
							Game1.CurrentLevel.LevelObjects.Add(goldcoin);

							goldcoin = new PickUpableGeneric(new Vector3(cp3x, 0, cp3z));
							goldcoin.Row = 7;
							goldcoin.Center.Y += 1;
							goldcoin.Init();
							goldcoin.SaveToMap = false;
							Game1.CurrentLevel.LevelObjects.Add(goldcoin);

							Game1.player.RemovePlayerControls = false;
						}
						else if (cupGameCounter > 1 && cupGameCounter < 8)
						{
							// Next(1, 7) gives 1 to 6, one per SwitchCups option; 1 and 2 swap the
							// outer cups across a longer path, so they get the longer 1300 ms
							// wait.
							int choice = Game1.RandomNumber.Next(1, 7);
							
							if (choice < 3)
							{
								cupsfps = 1300;
							}
							else
							{
								cupsfps = 1100;
							}
							Game1.playSoundCue("blank060");
							SwitchCups(choice);
							// The swap made at step 7 adds 300 ms before step 8 replaces the cups.
							if (cupGameCounter == 7)
							{
								cupsfps += 300;
							}
						}
					}
				}
				if (Game1.Globals.Festival_FlagRace == 1)
				{
					// flagTimer only counts while positive, so it stays idle at 0 until the last
					// flag starts it.
					if (flagTimer > 0)
					{
						flagTimer += gameTime.ElapsedGameTime.Milliseconds;
					}

					if (flagTimer > 1000)
					{
						// Back to idle, so the reward line is queued once.
						flagTimer = 0;
						Game1.SControl.playSounds(new System.Collections.Generic.List<string>() { "blank023", "blank023", "blank023", "blank023" }, new System.Collections.Generic.List<int>() { 0, 100, 100, 100 }, false);
						Game1.SwitchBGMusic("BT2_Festival", 0.02f);
						Game1.player.ClearPlayer();
						Game1.Dialoger.AddLine("Carnival Guy: Wow, those little legs of yours sure can move! Your <E>Minotaur <E>Coin, as promised.", "race_goldcoin");
					}

					flagFrameTimer += gameTime.ElapsedGameTime.Milliseconds;
					if (flagFrameTimer > 80)
					{
						flagFrameTimer = 0;
						flagFrame++;

						if (flagFrame > 3)
						{
							flagFrame = 0;
						}
					}

					// A flag counts when the player is within 32 pixels of the current one while
					// time is left; e.g. at flagCount 9 the last flag (53*32, 35*32) must be
					// reached.
					if (flagCount < 10 && TimerTimer >= 0 && Vector2.Distance(new Vector2(flagPositions[flagCount].X, flagPositions[flagCount].Y), Game1.player.PositionV2()) < 32f)
					{
						flagCount++;

						if (flagCount < 10)
						{
							// The next flag appears with a puff; the tenth flag instead starts the
							// reward timer.
							Game1.Particles.Add(new SmokePuff(new Vector3(flagPositions[flagCount].X, 3 * 8, flagPositions[flagCount].Y), 4, 4));
							Game1.playSoundCue("poof");
						}
						else
						{
							Game1.playSoundCue("poof");
							if (TimerTimer >= 0) { flagTimer = 500; }
						}
					}

					// The clock keeps running after the race ends, until -4000, which ends the HUD
					// display in OverlayDraw.
					if (TimerTimer > -4000)
					{
						TimerTimer -= gameTime.ElapsedGameTime.Milliseconds;
						// Runs once on timeout with flags left: a puff where the uncollected flag
						// stood, then the closing line.
						if (TimerTimer < 0 && flagCount < 10 && !pooflastflag)
						{
							pooflastflag = true;
							Game1.Particles.Add(new SmokePuff(new Vector3(flagPositions[flagCount].X, 3 * 8, flagPositions[flagCount].Y), 4, 4));
							Game1.SwitchBGMusic("BT2_Festival", 0.02f);
							Game1.SControl.playSounds(new System.Collections.Generic.List<string>() { "blank023", "blank023", "blank023", "blank023" }, new System.Collections.Generic.List<int>() { 0, 100, 100, 100 }, false);
							Game1.Dialoger.AddLine("Carnival Guy: Time's up.");
							// Jumping to -3900 leaves about 100 ms of countdown, which only
							// resumes after the dialog ends, so the HUD hides soon after the
							// time's-up line closes.
							TimerTimer = -3900;
						}
					}

					if (TimerTimer >= 0)
					{
						// Integer division gives whole seconds, padded to m:ss; e.g. 9500 gives
						// "9" and so "0:09", and 25400 gives "0:25".
						TimerString = (TimerTimer / 1000).ToString();
						if (TimerString.Length < 2)
						{
							TimerString = "0:0" + TimerString.ToString();
						}
						else
						{
							TimerString = "0:" + TimerString.ToString();
						}
					}
				}
			}

			base.Update(gameTime);
		}

		/// <summary>
		/// Animates one swap of two slots and updates cupOrder to match. Options 1 and 2 swap left
		/// and right, 3 and 4 middle and right, 5 and 6 left and middle. Each pair differs only in
		/// which cup arcs forward in z and which arcs back. Destinations are computed from the
		/// current cp values.
		/// </summary>
		private void SwitchCups(int option)
		{
			// speed1 and speed2 drive the 112-pixel outer swap; speed3 and speed4 drive the
			// 56-pixel neighbour swaps.
			float speed1 = 1.75f;
			float speed2 = 1f;
			float speed3 = 1.4f;
			float speed4 = 0.7f;

			if (option == 1)
			{
				if (cupOrder[0] == 1)
				{
					tweener.Tween(this, new { cp1x = cp1x + 112 }, speed1).Ease(Ease.SineInOut);
					// Repeat(1).Reflect() runs the z offset out and then back, so the cup arcs
					// past the other one and lands on the same ground line.
					tweener.Tween(this, new { cp1z = cp1z - 52 }, speed2).Ease(Ease.SineInOut).Repeat(1).Reflect();
				}
				else if (cupOrder[0] == 2)
				{
					tweener.Tween(this, new { cp2x = cp2x + 112 }, speed1).Ease(Ease.SineInOut);
					tweener.Tween(this, new { cp2z = cp2z - 52 }, speed2).Ease(Ease.SineInOut).Repeat(1).Reflect();
				}
				else if (cupOrder[0] == 3)
				{
					tweener.Tween(this, new { cp3x = cp3x + 112 }, speed1).Ease(Ease.SineInOut);
					tweener.Tween(this, new { cp3z = cp3z - 52 }, speed2).Ease(Ease.SineInOut).Repeat(1).Reflect();
				}
				if (cupOrder[2] == 1)
				{
					tweener.Tween(this, new { cp1x = cp1x - 112 }, speed1).Ease(Ease.SineInOut);
					tweener.Tween(this, new { cp1z = cp1z + 52 }, speed2).Ease(Ease.SineInOut).Repeat(1).Reflect();
				}
				else if (cupOrder[2] == 2)
				{
					tweener.Tween(this, new { cp2x = cp2x - 112 }, speed1).Ease(Ease.SineInOut);
					tweener.Tween(this, new { cp2z = cp2z + 52 }, speed2).Ease(Ease.SineInOut).Repeat(1).Reflect();
				}
				else if (cupOrder[2] == 3)
				{
					tweener.Tween(this, new { cp3x = cp3x - 112 }, speed1).Ease(Ease.SineInOut);
					tweener.Tween(this, new { cp3z = cp3z + 52 }, speed2).Ease(Ease.SineInOut).Repeat(1).Reflect();
				}

				// e.g. order {1,2,3} becomes {3,2,1}: cup 1 moved from 1520 to 1632 and cup 3 from
				// 1632 to 1520.
				int temp = cupOrder[0];
				cupOrder[0] = cupOrder[2];
				cupOrder[2] = temp;
			}
			else if (option == 2)
			{
				if (cupOrder[0] == 1)
				{
					tweener.Tween(this, new { cp1x = cp1x + 112 }, speed1).Ease(Ease.SineInOut);
					tweener.Tween(this, new { cp1z = cp1z + 52 }, speed2).Ease(Ease.SineInOut).Repeat(1).Reflect();
				}
				else if (cupOrder[0] == 2)
				{
					tweener.Tween(this, new { cp2x = cp2x + 112 }, speed1).Ease(Ease.SineInOut);
					tweener.Tween(this, new { cp2z = cp2z + 52 }, speed2).Ease(Ease.SineInOut).Repeat(1).Reflect();
				}
				else if (cupOrder[0] == 3)
				{
					tweener.Tween(this, new { cp3x = cp3x + 112 }, speed1).Ease(Ease.SineInOut);
					tweener.Tween(this, new { cp3z = cp3z + 52 }, speed2).Ease(Ease.SineInOut).Repeat(1).Reflect();
				}
				if (cupOrder[2] == 1)
				{
					tweener.Tween(this, new { cp1x = cp1x - 112 }, speed1).Ease(Ease.SineInOut);
					tweener.Tween(this, new { cp1z = cp1z - 52 }, speed2).Ease(Ease.SineInOut).Repeat(1).Reflect();
				}
				else if (cupOrder[2] == 2)
				{
					tweener.Tween(this, new { cp2x = cp2x - 112 }, speed1).Ease(Ease.SineInOut);
					tweener.Tween(this, new { cp2z = cp2z - 52 }, speed2).Ease(Ease.SineInOut).Repeat(1).Reflect();
				}
				else if (cupOrder[2] == 3)
				{
					tweener.Tween(this, new { cp3x = cp3x - 112 }, speed1).Ease(Ease.SineInOut);
					tweener.Tween(this, new { cp3z = cp3z - 52 }, speed2).Ease(Ease.SineInOut).Repeat(1).Reflect();
				}

				int temp = cupOrder[0];
				cupOrder[0] = cupOrder[2];
				cupOrder[2] = temp;
			}
			else if (option == 3)
			{
				// The right-slot cup steps left by 56 and the middle one steps right; e.g. {1,2,3}
				// gives cp3x 1632 to 1576, cp2x 1576 to 1632, and order {1,3,2}.
				if (cupOrder[2] == 1)
				{
					tweener.Tween(this, new { cp1x = cp1x - 56 }, speed3).Ease(Ease.SineInOut);
					tweener.Tween(this, new { cp1z = cp1z + 32 }, speed4).Ease(Ease.SineInOut).Repeat(1).Reflect();
				}
				else if (cupOrder[2] == 2)
				{
					tweener.Tween(this, new { cp2x = cp2x - 56 }, speed3).Ease(Ease.SineInOut);
					tweener.Tween(this, new { cp2z = cp2z + 32 }, speed4).Ease(Ease.SineInOut).Repeat(1).Reflect();
				}
				else if (cupOrder[2] == 3)
				{
					tweener.Tween(this, new { cp3x = cp3x - 56 }, speed3).Ease(Ease.SineInOut);
					tweener.Tween(this, new { cp3z = cp3z + 32 }, speed4).Ease(Ease.SineInOut).Repeat(1).Reflect();
				}

				if (cupOrder[1] == 1)
				{
					tweener.Tween(this, new { cp1x = cp1x + 56 }, speed3).Ease(Ease.SineInOut);
					tweener.Tween(this, new { cp1z = cp1z - 32 }, speed4).Ease(Ease.SineInOut).Repeat(1).Reflect();
				}
				else if (cupOrder[1] == 2)
				{
					tweener.Tween(this, new { cp2x = cp2x + 56 }, speed3).Ease(Ease.SineInOut);
					tweener.Tween(this, new { cp2z = cp2z - 32 }, speed4).Ease(Ease.SineInOut).Repeat(1).Reflect();
				}
				else if (cupOrder[1] == 3)
				{
					tweener.Tween(this, new { cp3x = cp3x + 56 }, speed3).Ease(Ease.SineInOut);
					tweener.Tween(this, new { cp3z = cp3z - 32 }, speed4).Ease(Ease.SineInOut).Repeat(1).Reflect();
				}
				int temp = cupOrder[1];
				cupOrder[1] = cupOrder[2];
				cupOrder[2] = temp;
			}
			else if (option == 4)
			{
				if (cupOrder[2] == 1)
				{
					tweener.Tween(this, new { cp1x = cp1x - 56 }, speed3).Ease(Ease.SineInOut);
					tweener.Tween(this, new { cp1z = cp1z - 32 }, speed4).Ease(Ease.SineInOut).Repeat(1).Reflect();
				}
				else if (cupOrder[2] == 2)
				{
					tweener.Tween(this, new { cp2x = cp2x - 56 }, speed3).Ease(Ease.SineInOut);
					tweener.Tween(this, new { cp2z = cp2z - 32 }, speed4).Ease(Ease.SineInOut).Repeat(1).Reflect();
				}
				else if (cupOrder[2] == 3)
				{
					tweener.Tween(this, new { cp3x = cp3x - 56 }, speed3).Ease(Ease.SineInOut);
					tweener.Tween(this, new { cp3z = cp3z - 32 }, speed4).Ease(Ease.SineInOut).Repeat(1).Reflect();
				}

				if (cupOrder[1] == 1)
				{
					tweener.Tween(this, new { cp1x = cp1x + 56 }, speed3).Ease(Ease.SineInOut);
					tweener.Tween(this, new { cp1z = cp1z + 32 }, speed4).Ease(Ease.SineInOut).Repeat(1).Reflect();
				}
				else if (cupOrder[1] == 2)
				{
					tweener.Tween(this, new { cp2x = cp2x + 56 }, speed3).Ease(Ease.SineInOut);
					tweener.Tween(this, new { cp2z = cp2z + 32 }, speed4).Ease(Ease.SineInOut).Repeat(1).Reflect();
				}
				else if (cupOrder[1] == 3)
				{
					tweener.Tween(this, new { cp3x = cp3x + 56 }, speed3).Ease(Ease.SineInOut);
					tweener.Tween(this, new { cp3z = cp3z + 32 }, speed4).Ease(Ease.SineInOut).Repeat(1).Reflect();
				}
				int temp = cupOrder[1];
				cupOrder[1] = cupOrder[2];
				cupOrder[2] = temp;
			}
			else if (option == 5)
			{
				if (cupOrder[1] == 1)
				{
					tweener.Tween(this, new { cp1x = cp1x - 56 }, speed3).Ease(Ease.SineInOut);
					tweener.Tween(this, new { cp1z = cp1z + 32 }, speed4).Ease(Ease.SineInOut).Repeat(1).Reflect();
				}
				else if (cupOrder[1] == 2)
				{
					tweener.Tween(this, new { cp2x = cp2x - 56 }, speed3).Ease(Ease.SineInOut);
					tweener.Tween(this, new { cp2z = cp2z + 32 }, speed4).Ease(Ease.SineInOut).Repeat(1).Reflect();
				}
				else if (cupOrder[1] == 3)
				{
					tweener.Tween(this, new { cp3x = cp3x - 56 }, speed3).Ease(Ease.SineInOut);
					tweener.Tween(this, new { cp3z = cp3z + 32 }, speed4).Ease(Ease.SineInOut).Repeat(1).Reflect();
				}

				if (cupOrder[0] == 1)
				{
					tweener.Tween(this, new { cp1x = cp1x + 56 }, speed3).Ease(Ease.SineInOut);
					tweener.Tween(this, new { cp1z = cp1z - 32 }, speed4).Ease(Ease.SineInOut).Repeat(1).Reflect();
				}
				else if (cupOrder[0] == 2)
				{
					tweener.Tween(this, new { cp2x = cp2x + 56 }, speed3).Ease(Ease.SineInOut);
					tweener.Tween(this, new { cp2z = cp2z - 32 }, speed4).Ease(Ease.SineInOut).Repeat(1).Reflect();
				}
				else if (cupOrder[0] == 3)
				{
					tweener.Tween(this, new { cp3x = cp3x + 56 }, speed3).Ease(Ease.SineInOut);
					tweener.Tween(this, new { cp3z = cp3z - 32 }, speed4).Ease(Ease.SineInOut).Repeat(1).Reflect();
				}
				int temp = cupOrder[0];
				cupOrder[0] = cupOrder[1];
				cupOrder[1] = temp;
			}
			else if (option == 6)
			{
				if (cupOrder[1] == 1)
				{
					tweener.Tween(this, new { cp1x = cp1x - 56 }, speed3).Ease(Ease.SineInOut);
					tweener.Tween(this, new { cp1z = cp1z - 32 }, speed4).Ease(Ease.SineInOut).Repeat(1).Reflect();
				}
				else if (cupOrder[1] == 2)
				{
					tweener.Tween(this, new { cp2x = cp2x - 56 }, speed3).Ease(Ease.SineInOut);
					tweener.Tween(this, new { cp2z = cp2z - 32 }, speed4).Ease(Ease.SineInOut).Repeat(1).Reflect();
				}
				else if (cupOrder[1] == 3)
				{
					tweener.Tween(this, new { cp3x = cp3x - 56 }, speed3).Ease(Ease.SineInOut);
					tweener.Tween(this, new { cp3z = cp3z - 32 }, speed4).Ease(Ease.SineInOut).Repeat(1).Reflect();
				}

				if (cupOrder[0] == 1)
				{
					tweener.Tween(this, new { cp1x = cp1x + 56 }, speed3).Ease(Ease.SineInOut);
					tweener.Tween(this, new { cp1z = cp1z + 32 }, speed4).Ease(Ease.SineInOut).Repeat(1).Reflect();
				}
				else if (cupOrder[0] == 2)
				{
					tweener.Tween(this, new { cp2x = cp2x + 56 }, speed3).Ease(Ease.SineInOut);
					tweener.Tween(this, new { cp2z = cp2z + 32 }, speed4).Ease(Ease.SineInOut).Repeat(1).Reflect();
				}
				else if (cupOrder[0] == 3)
				{
					tweener.Tween(this, new { cp3x = cp3x + 56 }, speed3).Ease(Ease.SineInOut);
					tweener.Tween(this, new { cp3z = cp3z + 32 }, speed4).Ease(Ease.SineInOut).Repeat(1).Reflect();
				}
				int temp = cupOrder[0];
				cupOrder[0] = cupOrder[1];
				cupOrder[1] = temp;
			}
		}

		internal void PickedUpCup(int x)
		{
            if (Game1.Globals.Festival_CupGame == 1)
            {
				// The cp values are cast to int to match the integer x passed in.
				if ((x == (int)cp1x && goldCup == 1) || (x == (int)cp2x && goldCup == 2) || (x == (int)cp3x && goldCup == 3))
				{
					DialogLibrary.RunLine(26);
					Game1.Globals.Festival_CupGame = 2;
				}
            }
			// Still 1 here only if the pick did not match, because a match has already set the
			// state to 2.
			if (Game1.Globals.Festival_CupGame == 1)
			{
				Game1.Globals.Festival_CupGame = 2;
				DialogLibrary.RunLine(27);
			}
		}

		/// <summary>
		/// Hides the drawn coin and removes whatever the player is holding, killing that object if
		/// there is one.
		/// </summary>
		internal void GiveGold()
		{
			showGold = false;
			Game1.player.PickedUpObject = false;
			if (Game1.player.PickedObject != null)
			{
				Game1.player.PickedObject.Alive = false;
			}
			Game1.player.PickedObject = null;
			Game1.player.ClearPlayer();
		}

		/// <summary>
		/// Opens the scene: the mayor is placed two tiles up, the player loses control, and the
		/// camera pans to him. mayorWelcome runs when the pan ends.
		/// </summary>
		public void enterFestival()
		{
			mayor.setPosition(new Vector3(44 * 32, 0, 25 * 32 + 8));
            Game1.player.RemovePlayerControls = true;
            Game1.player.Direction = 1;
			Game1.Globals.MainQuestObjective = Globaler.MainGameObjective.intro_playGames;
			Game1.SwitchBGMusic("BT2_Festival", 0.02f);

			focusCameraOnTarget(new Vector2(mayor.getPosition().X, 1058), 4, mayorWelcome);

			// After 3.5 s the mayor runs back down to his Init z over one second.
			tweener.Timer(3.5f).OnComplete(() => {
				tweener.Tween(mayor, new { myZ = 27 * 32 + 8 }, 1);
				mayor.play("runDown");
			});
		}

		/// <summary>
		/// First link of the welcome chain; the second dialog line's callback moves on to
		/// bounceMayor.
		/// </summary>
		public void mayorWelcome()
		{
			mayor.jump(48, 0.3f);
			mayor.play("staffPound");
			tweener.Timer(0.3f).OnComplete(() => {
				Game1.Dialoger.AddLine("Mayor: Hello, citizens of <M>Blossomdale, and welcome to the <A>Minotaur <A>Moon <A>Festival!");
				Game1.Dialoger.AddLine("Mayor: Please enjoy our games! They commemorate the great minotaur battle fought long ago!", bounceMayor);
			});
		}

		public void bounceMayor()
		{
			mayor.jump(48, 0.3f);
			Game1.Dialoger.AddLine("Mayor: Today is the tournament honoring the heroes who fought against the dreaded <A>Minotaur <A>King!");
			Game1.Dialoger.AddLine("Mayor: Those who wish to participate must bring me <E>5 <E>Minotaur <E>Coins!");
			// The last line's callback ends the chain in endMayorWelcome.
			Game1.Dialoger.AddLine("Mayor: Now then, let our special 500th <A>Minotaur <A>Moon <A>Festival celebration commence!", endMayorWelcome);
		}

		public void endMayorWelcome()
		{
			mayor.play("idleDown");
			// Returning the camera to Lily closes the welcome.
			returnCamToLily(3, 0.1f);
		}

		/// <summary>
		/// Pans to the mayor, then MayorReminder2 queues the line, and its callback returns the
		/// camera.
		/// </summary>
		public void MayorReminder()
		{
			focusCameraOnTarget(new Vector2(mayor.getPosition().X, mayor.getPosition().Z), 3, MayorReminder2);
			Game1.player.RemovePlayerControls = true;
		}

		public void MayorReminder2()
		{
			Game1.Dialoger.AddLine("Mayor: Just a reminder, the tournament will be starting soon. Come speak to me if you want to participate.", MayorReminderEnd);
		}

		public void MayorReminderEnd()
		{
			returnCamToLily(2, 0.1f);
		}

		public override void Draw(SpriteBatch spriteBatch)
		{
			for (int i = 0; i < puppets.Count; i++)
			{
				puppets[i].Draw(spriteBatch);
			}
			
			// Each cup is drawn at (x, z - y), so lifting raises it on screen; its layer depth
			// comes from z.
			spriteBatch.Draw(Game1.masterTileset, new Vector2((int)cp1x, ((int)cp1z - (int)cp1y)), new Rectangle(592, 320, 16, 16), Color.White, 0, new Vector2(8, 12), 4f, SpriteEffects.None, cp1z + 0.431f);
			spriteBatch.Draw(Game1.masterTileset, new Vector2((int)cp2x, ((int)cp2z - (int)cp2y)), new Rectangle(592, 320, 16, 16), Color.White, 0, new Vector2(8, 12), 4f, SpriteEffects.None, cp2z + 0.431f);
			spriteBatch.Draw(Game1.masterTileset, new Vector2((int)cp3x, ((int)cp3z - (int)cp3y)), new Rectangle(592, 320, 16, 16), Color.White, 0, new Vector2(8, 12), 4f, SpriteEffects.None, cp3z + 0.431f);

			// Shadows sit on the ground at (x, z) and fade as the cup rises: alpha 0.3 - y/400, so
			// a 64-pixel lift gives 0.14. All three hide once cp1y reaches 200.
			if (cp1y < 200)
			{
				spriteBatch.Draw(Game1.masterTileset, new Vector2((int)cp1x, (int)cp1z), new Rectangle(608, 320, 16, 16), Color.White * (0.3f - (cp1y / 400)), 0, new Vector2(8, 7), 4f, SpriteEffects.None, 4 + 0.431f);
				spriteBatch.Draw(Game1.masterTileset, new Vector2((int)cp2x, (int)cp2z), new Rectangle(608, 320, 16, 16), Color.White * (0.3f - (cp2y / 400)), 0, new Vector2(8, 7), 4f, SpriteEffects.None, 4 + 0.431f);
				spriteBatch.Draw(Game1.masterTileset, new Vector2((int)cp3x, (int)cp3z), new Rectangle(608, 320, 16, 16), Color.White * (0.3f - (cp3y / 400)), 0, new Vector2(8, 7), 4f, SpriteEffects.None, 4 + 0.431f);
			}

			// The coin is drawn at the coin cup's ground spot, with a layer depth just below that
			// cup's, so it moves with its cup through every swap.
			if (showGold)
			{
				Vector2 goldpos = new Vector2(0, 0);

				if (goldCup == 1)
				{
					goldpos = new Vector2((int)cp1x, (int)cp1z);
				}
				else if (goldCup == 2)
				{
					goldpos = new Vector2((int)cp2x, (int)cp2z);
				}
				else if (goldCup == 3)
				{
					goldpos = new Vector2((int)cp3x, (int)cp3z);
				}

				spriteBatch.Draw(Game1.masterTileset, goldpos, new Rectangle(320, 148, 9, 9), Color.White, 0, new Vector2(5, 7), 4, SpriteEffects.None, goldpos.Y - 0.431f);
			}

			// Only the current flag is drawn, while the race runs with time left; flagFrame
			// selects the animation column.
			if (Game1.Globals.Festival_FlagRace == 1 && TimerTimer > 0 && flagCount < 10)
			{
				spriteBatch.Draw(Game1.masterTileset, new Vector2(flagPositions[flagCount].X, flagPositions[flagCount].Y), new Rectangle(23 * 32 + flagFrame * 16, 19 * 16, 16, 16), Color.White, 0, new Vector2(8, 12), 4f, SpriteEffects.None, flagPositions[flagCount].Y + 0.431f);
			}
		}

		public override void OverlayDraw(SpriteBatch spriteBatch)
		{
			if (Game1.Globals.Festival_FlagRace == 1 && TimerTimer > -4000)
			{
				spriteBatch.Draw(Game1.square, new Vector2(Game1.ScreenWidth / 2, 10 * 8), new Rectangle(0, 0, 55 * 4, 10 * 4), new Color(84, 51, 23), 0, new Vector2(55 * 2, 10 * 2), 1, SpriteEffects.None, 1);
				spriteBatch.Draw(Game1.square, new Vector2(Game1.ScreenWidth / 2, 10 * 8), new Rectangle(0, 0, 57 * 4, 8 * 4), new Color(84, 51, 23), 0, new Vector2(57 * 2, 8 * 2), 1, SpriteEffects.None, 1);

				// The time text shows steadily above 5 seconds; below that, only while
				// Game1.OneSecondTimer is at least 300.
				if (TimerTimer >= 5000 || Game1.OneSecondTimer >= 300) { spriteBatch.DrawString(Game1.font0b, TimerString, new Vector2(Game1.ScreenWidth / 2, 25 * 4) + new Vector2(-25 * 4, -34), Color.White * 1f, 0, Vector2.Zero, 2, SpriteEffects.None, 1); }

				spriteBatch.Draw(Game1.masterTileset, new Vector2(Game1.ScreenWidth / 2 - 25 * 4 + 23 * 4, 10 * 8), new Rectangle(23 * 32, 10 * 32, 16, 16), Color.White * 1f, 0, new Vector2(8, 6), 3, SpriteEffects.None, 1);

				// Score shown as the flag count followed by "/10".
				spriteBatch.DrawString(Game1.font0b, flagCount.ToString(), new Vector2(Game1.ScreenWidth / 2, 25 * 4) + new Vector2(1 * 4 + 5 * 2, -34), Color.White * 1f, 0, Vector2.Zero, 2, SpriteEffects.None, 1);
				spriteBatch.DrawString(Game1.font0b, "/10", new Vector2(Game1.ScreenWidth / 2, 25 * 4) + new Vector2(46, -34), Color.White * 1f, 0, Vector2.Zero, 2, SpriteEffects.None, 1);
			}
		}
	}
}
