/*
 * Runs the on-screen HUD: hearts, the energy bar, the item tickers, the three action slots, the
 * song sheet and the delivery timer. Game code calls the event methods (NewHeart, NewEnergy,
 * FlashHearts, AddGuiTicker, DrankResurrectionPotion and others), and these set fields or start
 * tweens on the shared tweener. Update must run every frame. It advances that tweener, ages the
 * flash timers and ticker list, and fades the opacity values. Draw then reads those fields
 * together with Game1.player and lays the HUD out top to bottom, carrying a running yPos down the
 * left column.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace BlossomTales2 {
	/// <summary>
	/// Keeps the HUD's animation state in fields that Update advances and Draw reads. Outside code
	/// sets several public fields directly to steer it: HideHud, ForceTickers, ForceShowGold,
	/// SubtractGold and TimerTimer.
	/// </summary>
	public class GUI {
		public bool HideHud;
		public float ShowMapAlpha;
		public float mapScale;
		/// <summary>
		/// Milliseconds into a heart flash sequence. 0 means idle; any positive value makes Update
		/// count it upward until it passes 2500, when it resets to 0.
		/// </summary>
		public int FlashHeartsTimer;
		public int FlashEnergyTimer;
		/// <summary>
		/// Pending gold amount that Update steps toward zero by SubtractGoldAmount on each tick of
		/// more than 20 ms. It works from either sign, so positive and negative values both drain.
		/// </summary>
		public int SubtractGold;
		private int SubtractGoldTimer;
		public int SubtractGoldFrame;
		/// <summary>
		/// Multiplier on most HUD draws. Update moves it 0.1 per frame toward 0 while a dialogue,
		/// pause or popup is up, and toward 1 otherwise, so a full fade takes about ten frames.
		/// </summary>
		public float HudOpacity = 1f;
		public float GoldOpacity = 1f;
		/// <summary>
		/// These fields are tweened by name: the tweener looks them up through the member names of
		/// the anonymous objects passed to Tween, so renaming one here silently stops its
		/// animation.
		/// </summary>
		private float NewHeartSize;
		private bool NewHeartShow;
		private float heart1Size;
		private float heart1Opacity = 1f;
		private float energyOpacity = 1f;
		private bool NewEnergyShow;
		private float energySize = 1f;
		/// <summary>
		/// Width in pixels of a dark segment drawn over the right end of the energy bar. Update
		/// shrinks it by a quarter of the frame's milliseconds.
		/// </summary>
		public float EnergyGrow;
		/// <summary>
		/// Countdown in milliseconds. Update decreases it while positive and formats whole seconds
		/// into TimerString as "0:0N" or "0:NN".
		/// </summary>
		public int TimerTimer;
		private string TimerString = "";
		/// <summary>
		/// Active item tickers. New ones enter at yPosition 0 and push older ones down; a ticker is
		/// removed once its xOffset goes below -300.
		/// </summary>
		public List<GUI_Ticker> gui_ticker = new List<GUI_Ticker>();
		/// <summary>
		/// Index of the first heart container the flash overlay covers. FlashHearts sets it to 0,
		/// and Update puts it back to 2, which skips the first container, when a flash ends.
		/// </summary>
		public int FlashHeartsStart = 2;
		public int SubtractGoldAmount = 1;
		public bool ForceTickers;
		/// <summary>
		/// Ticker fade value. It follows HudOpacity, except while ForceTickers is set, when it
		/// climbs 0.02 per frame on its own.
		/// </summary>
		public float TickersAlpha;
		public bool ForceShowGold;
		/// <summary>
		/// whFlashTime and whNumber are parallel lists: entry j pairs an age in milliseconds with a
		/// heart index. They must always be added to and removed from together, or the indices
		/// drift apart.
		/// </summary>
		public List<int> whFlashTime = new List<int>();
		public List<int> whNumber = new List<int>();
		/// <summary>
		/// Every animation in this class runs through this tweener, and it only advances when
		/// Update passes it the frame's elapsed seconds.
		/// </summary>
		Tweener tweener = new Tweener();
		private float sheetAlpha;
		/// <summary>
		/// The resurrection flower's position is in screen pixels. Draw does not add scrollPos or
		/// any camera offset to it.
		/// </summary>
		private float resFlowerX;
		private float resFlowerY;
		private float resFlowerAlpha;
		private float resFlowerRotation;
		private float resFlowerScale;

		public GUI() {
		}

		/// <summary>
		/// Starts a flash over every heart container from the first one. Because the timer starts
		/// at 1200, only the visible windows from 1300 onward are hit, giving four flashes before
		/// Update ends the sequence at 2500.
		/// </summary>
		public void FlashHearts() {
			FlashHeartsStart = 0;
			FlashHeartsTimer = 1200;
		}

		/// <summary>
		/// Plays the gain-a-container animation and only raises MaxHealth when the grow tween
		/// finishes, 1.5 s later. Saving stays blocked for that whole span, so a save cannot record
		/// the half-finished state.
		/// </summary>
		public void NewHeart() {
			Game1.Pauser.BlockSaving = true;
			Game1.player.Health = Game1.player.MaxHealth;
			NewHeartShow = true;
			NewHeartSize = 0f;
			heart1Opacity = 1f;
			heart1Size = 0f;
			// Burst layer: a copy of the heart grows from 0 to 16 while fading out over 0.4 s. The
			// fourth argument is the tween's start delay.
			tweener.Tween(this, new { heart1Opacity = 0, heart1Size = 16 }, 0.4f, 0f);
			Game1.playSoundCue ("blank021");
			// Screen position of the next free container, mirrored from Draw's layout of 44 px per
			// container. For example, MaxHealth 10 gives 60 + 5 * 44 = 280. From 20 upward the
			// next container lands on the second row, 48 px lower, counted from MaxHealth - 20.
			Vector2 crystalPos = new Vector2(Game1.Camera.Center.X - Game1.ScreenWidth / 2 + 60, (Game1.Camera.Center.Y - Game1.ScreenHeight / 2) + 60);
			if (Game1.player.MaxHealth < 20) {
				crystalPos.X += (Game1.player.MaxHealth / 2 * 44);
			}
			else {
				crystalPos.X += (Game1.player.MaxHealth - 20) / 2 * 44;
				crystalPos.Y += 48f;
			}
			Game1.makeRadialLight(new Vector3(crystalPos.X, 0, crystalPos.Y + 24), Color.White, 10, 1f, 0f, 0.1f);
			Game1.makeParticleExplosion_PerfectCircle(new Vector3(crystalPos.X, 0, crystalPos.Y), Color.White, 32, 6, 0.2f, 1);
			Game1.makeLightOrb(new Vector3(crystalPos.X, 0, crystalPos.Y + 24), 2, 1f, 0f, 4f);
			// The main heart eases from size 0 to 4 with an overshoot. The completion handler adds
			// the two health points that make up the new container, refills health, and lifts the
			// save block.
			tweener.Tween(this, new {NewHeartSize = 4}, 1.5f).Ease(Ease.BackOut).OnComplete(() => {
				NewHeartShow = false;
				Game1.player.MaxHealth += 2;
				Game1.player.Health = Game1.player.MaxHealth;
				Game1.Pauser.BlockSaving = false;
				// Checked with == right after a +2 step, so the achievement check fires on the
				// single call that brings MaxHealth to exactly 40.
				if (Game1.player.MaxHealth == 40) {
					Game1.Achievementer.CheckAchievment(16);
				}
				// Reaching 22 starts a second heart row, so a resurrection flower already resting
				// below the hearts moves down 44 px to stay clear of it. This matches the +44 in
				// DrankResurrectionPotion and SetResTrue.
				if (Game1.player.MaxHealth == 22 && Game1.player.CanResurrectState > 0) {
					resFlowerY += 44f;
				}
				if (Game1.Globals.First_FullHeart) {
					Game1.Globals.First_FullHeart = false;
				}
			});
		}

		/// <summary>
		/// Raises MaxEnergy by 10 at once and refills. Draw's bar sizes are defined for each step
		/// from 90 to 130, and setting FlashEnergyTimer to 1 starts Update's flash count.
		/// </summary>
		public void NewEnergy() {
			Game1.playSoundCue ("blank021");
			Game1.player.MaxEnergy += 10f;
			Game1.player.Energy = Game1.player.MaxEnergy;
			if (Game1.player.MaxEnergy == 130f) {
				Game1.Achievementer.CheckAchievment(17);
			}
			FlashEnergyTimer = 1;
		}

		public void FlashEnergy() {
			FlashEnergyTimer = 1;
			Game1.playSoundCue ("blank129");
		}

		/// <summary>
		/// Pops the map-updated graphic: mapScale and ShowMapAlpha ease up to 4 and 1 over 0.8 s.
		/// The completion handler then queues a 0.4 s shrink back to 0 that starts after a 2 s
		/// hold, and plays its sound when that delayed tween begins.
		/// </summary>
		internal void ShowMapUpdated() {
			Game1.playSoundCue ("blank050");
			Game1.fadeController.flashScreen_Lights(Color.White, null, 0f, 0.2f, 0.2f, true, 1);
			tweener.Tween(this, new { mapScale = 4, ShowMapAlpha = 1 }, 0.8f).Ease(Ease.BackOut).OnComplete(() => {
				tweener.Tween(this, new { mapScale = 0, ShowMapAlpha = 0 }, 0.4f, 2f).Ease(Ease.BackIn).
				OnBegin(() => {Game1.playSoundCue ("blank030");});
			});
		}

		/// <summary>
		/// Per-frame step. It must run before Draw each frame, because Draw reads the timers and
		/// opacities changed here and the tweener only moves here.
		/// </summary>
		public void Update(GameTime gameTime) {
			tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
			// With ForceTickers set, tickers can fade in even while HudOpacity is at 0, for
			// example during a dialogue.
			if (ForceTickers) {
				if (TickersAlpha < 1) {
					TickersAlpha += 0.02f;
				}
			} else {
				TickersAlpha = HudOpacity;
			}
			for (int i = 0; i < gui_ticker.Count; i++) {
				gui_ticker[i].Update (gameTime);
				// When a ticker leaves the screen, tickers below it (larger yPosition) that are
				// still inside their 2500 ms window each move up one slot to close the gap. Only
				// then is the ticker removed.
				if (gui_ticker [i].xOffset < -300) {
					foreach (GUI_Ticker g in Game1.Gui.gui_ticker) {
						if (g.yPosition > gui_ticker [i].yPosition && g.timer < 2500) {
							g.MoveUp ();
						}
					}
					gui_ticker.RemoveAt (i);
				}
			}
			if (TimerTimer > 0) {
				TimerTimer -= gameTime.ElapsedGameTime.Milliseconds;
			}
			// Integer division drops the milliseconds, so 7400 becomes "7", which is padded to
			// "0:07", and 15000 becomes "0:15".
			TimerString = (TimerTimer / 1000).ToString ();
			if (TimerString.Length < 2) {
				TimerString = "0:0" + TimerString.ToString ();
			} else {
				TimerString = "0:" + TimerString.ToString ();
			}
			// Any of these conditions fades the whole HUD out. Steps of 0.1 can end slightly past
			// 0 or 1, because the check happens before the step.
			if (Game1.Dialoger.DLines.Count > 0 || Game1.Narrator.DLines.Count > 0 || Game1.Pauser.IsPaused || HideHud || Game1.Alchemyer.IsOpen || Game1.TradingPopup.IsOpen) {
				if (HudOpacity > 0f) {
					HudOpacity -= 0.1f;
				}
			} else {
				if (HudOpacity < 1f) {
					HudOpacity += 0.1f;
				}
			}
			// Gold and item tickers use their own opacity, which fades only while the alchemy
			// screen is open.
			if (Game1.Alchemyer.IsOpen) {
				if (GoldOpacity > 0f) {
					GoldOpacity -= 0.1f;
				}
			} else {
				if (GoldOpacity < 1f) {
					GoldOpacity += 0.1f;
				}
			}
			// Ages every heart flash by the frame time. After 900 ms the pair is dropped from both
			// lists, and j is stepped back so the entry that slides into slot j is not skipped.
			for (int j = 0; j < whFlashTime.Count; j++) {
				whFlashTime[j] += gameTime.ElapsedGameTime.Milliseconds;
				if (whFlashTime [j] > 900) {
					whFlashTime.RemoveAt (j);
					whNumber.RemoveAt (j);
					j--;
				}
			}
			// Counts the flash sequence up from its start value. Past 2500 it returns to idle and
			// restores FlashHeartsStart to 2.
			if (FlashHeartsTimer > 0) {
				FlashHeartsTimer += gameTime.ElapsedGameTime.Milliseconds / 1;
				if (FlashHeartsTimer > 2500) {
					FlashHeartsTimer = 0;
					FlashHeartsStart = 2;
				}
			}
			if (FlashEnergyTimer > 0) {
				FlashEnergyTimer += gameTime.ElapsedGameTime.Milliseconds;
				if (FlashEnergyTimer > 2500) {
					FlashEnergyTimer = 0;
				}
			}
			if (EnergyGrow > 0) {
				EnergyGrow -= gameTime.ElapsedGameTime.Milliseconds / 4;
			}
			// Drains the pending gold in steps. For example, SubtractGold 30 with
			// SubtractGoldAmount 1 needs 30 ticks, each more than 20 ms apart.
			if (SubtractGold < 0 || SubtractGold > 0) {
				SubtractGoldTimer += gameTime.ElapsedGameTime.Milliseconds;
				if (SubtractGoldTimer > 20) {
					// While gold is still counting, a gold ticker inside its 0–2500 ms window has
					// its timer reset, so it stays up until the count finishes.
					foreach (GUI_Ticker g in gui_ticker) {
						if (g.thing == EquipableItem.IngredientList.GoldCoin && g.timer > 0 && g.timer < 2500) {
							g.timer = 0;
						}
					}
					SubtractGoldFrame++;
					SubtractGoldTimer = 0;
					if (SubtractGold > 0) {
						SubtractGold -= SubtractGoldAmount;
					} else {
						SubtractGold += SubtractGoldAmount;
					}
					// SubtractGoldFrame cycles 1 to 8 and then wraps to 0. The coin sound plays on
					// frames 1 and 5, so it sounds twice per eight ticks instead of on every tick.
					if (SubtractGoldFrame == 1 || SubtractGoldFrame == 5) {
						Game1.playSoundCue ("coin");
					} else if (SubtractGoldFrame > 7) {
						SubtractGoldFrame = 0;
					}
				}
			}
			// Keeps a gold ticker showing, resetting an existing one's timer or adding one with
			// the player's current gold if none is in the list.
			if (ForceShowGold) {
				bool hasGoldTicker = false;
				foreach (GUI_Ticker g in gui_ticker) {
					if (g.thing == EquipableItem.IngredientList.GoldCoin) {
						hasGoldTicker = true;
						if (g.timer > 0 && g.timer < 2500) {
							g.timer = 0;
						}
					}
				}
				if(!hasGoldTicker) {
					Game1.Gui.AddGuiTicker(EquipableItem.IngredientList.GoldCoin, Game1.player.Gold);
				}
			}
			// The song sheet fades in 0.05 per frame while a guitar or accordion animation plays
			// and SongTimer is 0. The HUD must not be hidden, except on the level named
			// owlMap.tmx.
			if((!HideHud || Game1.LevelName == "owlMap.tmx") && (Game1.player.CurrentAnimation == Player.Animations.Guitar || Game1.player.CurrentAnimation == Player.Animations.Accordian) && Game1.player.SongTimer == 0) {
				if (sheetAlpha < 1) {
					sheetAlpha += 0.05f;
				}
			} else if(sheetAlpha > 0) {
				sheetAlpha -= 0.05f;
			}
		}

		/// <summary>
		/// Draws the HUD in screen space. yPos advances past each block as it is drawn, so the
		/// energy bar, resurrection flower, gold keys and tickers shift down as the heart rows
		/// grow.
		/// </summary>
		public void Draw(SpriteBatch spriteBatch) {
			// Nothing is drawn while any editor is debugging or SHOWCOLL is nonzero.
			if (!Game1.animEditor.debugging && !Game1.lightEditor.debugging && !Game1.objectEditor.debugging && !Game1.enemyEditor.debugging && Game1.SHOWCOLL == 0) {
				// scrollPos stays (0, 0); it is only added as an offset to the draw positions.
				Vector2 scrollPos = new Vector2 (0, 0);
				int yPos = 36;
				int xPos = 36;
				int jump = 22;
				string text = "";
				int i;
				// Health is counted in halves: each container covers 2 points and sits i * jump =
				// 44 px from the previous one. Up to 20 points fit in one row of 11-pixel-tall
				// sprites; from 21 a second row of 14-pixel sprites is used.
				if (Game1.player.MaxHealth < 21) {
					int newY = 0;
					for (i = 0; i < Game1.player.MaxHealth - 1; i += 2) {
						spriteBatch.Draw (Game1.masterTileset, scrollPos + new Vector2 (xPos + i * jump, yPos), new Rectangle (396, 80 + newY, 10, 11), Color.White * HudOpacity, 0f, Vector2.Zero, 4f, SpriteEffects.None, 1f);
					}
					// Worked example: Health 5 with MaxHealth 8 gives containers at i = 0, 2, 4, 6
					// (x = 36, 80, 124, 168). Full hearts are drawn at i = 0 and 2. The odd
					// remaining point then draws a half heart at x = 36 + 4 * 22 = 124.
					for (i = 0; i < Game1.player.Health - 1; i += 2) {
						spriteBatch.Draw (Game1.masterTileset, scrollPos + new Vector2 (xPos + i * jump, yPos), new Rectangle (368, 80 + newY, 10, 11), Color.White * HudOpacity, 0f, Vector2.Zero, 4f, SpriteEffects.None, 1f);
					}
					if (Game1.player.Health % 2 != 0) {
						spriteBatch.Draw (Game1.masterTileset, scrollPos + new Vector2 (xPos + (Game1.player.Health - 1) * jump, yPos), new Rectangle (382, 80 + newY, 10, 11), Color.White * HudOpacity, 0f, Vector2.Zero, 4f, SpriteEffects.None, 1f);
					}
					for (i = 0; i < whFlashTime.Count; i++) {
						// Visible in five 100 ms windows (0–100, 200–300 and so on), producing
						// five blinks before Update drops the entry at 900 ms.
						if ((whFlashTime [i] > 0 && whFlashTime [i] < 100) || (whFlashTime [i] > 200 && whFlashTime [i] < 300) || (whFlashTime [i] > 400 && whFlashTime [i] < 500) || (whFlashTime [i] > 600 && whFlashTime [i] < 700) || (whFlashTime [i] > 800 && whFlashTime [i] < 900)) {
							// whNumber / 2 * 2 rounds down to an even index, so both half-points
							// of a container flash at that container's position, and the parity
							// picks one of two sprites 14 px apart. For example, whNumber 5
							// flashes at x = 36 + 4 * 22 = 124 with the second sprite.
							spriteBatch.Draw (Game1.masterTileset, scrollPos + new Vector2 (xPos + whNumber [i] / 2 * 2 * jump, yPos), new Rectangle (424 + whNumber [i] % 2 * 14, 80, 10, 11), Color.White * HudOpacity, 0f, Vector2.Zero, 4f, SpriteEffects.None, 1f);
						}
					}
					// Ten windows between 100 and 2000 ms. Which of them are reached depends on
					// the timer's start value.
					if ((FlashHeartsTimer > 100 && FlashHeartsTimer < 200) || (FlashHeartsTimer > 300 && FlashHeartsTimer < 400) || (FlashHeartsTimer > 500 && FlashHeartsTimer < 600) || (FlashHeartsTimer > 700 && FlashHeartsTimer < 800) || (FlashHeartsTimer > 900 && FlashHeartsTimer < 1000) || (FlashHeartsTimer > 1100 && FlashHeartsTimer < 1200) || (FlashHeartsTimer > 1300 && FlashHeartsTimer < 1400) || (FlashHeartsTimer > 1500 && FlashHeartsTimer < 1600) || (FlashHeartsTimer > 1700 && FlashHeartsTimer < 1800) || (FlashHeartsTimer > 1900 && FlashHeartsTimer < 2000)) {
						for (i = FlashHeartsStart; i < Game1.player.MaxHealth - 1; i += 2) {
							spriteBatch.Draw (Game1.masterTileset, scrollPos + new Vector2 (xPos + i * jump, yPos), new Rectangle (410, 80, 10, 11), Color.White * HudOpacity, 0f, Vector2.Zero, 4f, SpriteEffects.None, 1f);
						}
					}
					yPos += 48; 
				} else {
					// Two-row layout. The first row always shows 10 containers, and the second
					// row, 44 px lower, holds MaxHealth - 21 rounded up to containers. For
					// example, MaxHealth 24 gives i = 0 and 2, which is two more.
					for (i = 0; i < 20; i += 2) {
						spriteBatch.Draw (Game1.masterTileset, scrollPos + new Vector2 (xPos + i * jump, yPos), new Rectangle (396, 80, 14, 14), Color.White * HudOpacity, 0f, Vector2.Zero, 4f, SpriteEffects.None, 1f);
					}
					for (i = 0; i < Game1.player.MaxHealth - 21; i += 2) {
						spriteBatch.Draw (Game1.masterTileset, scrollPos + new Vector2 (xPos + i * jump, yPos + 44), new Rectangle (396, 80, 14, 14), Color.White * HudOpacity, 0f, Vector2.Zero, 4f, SpriteEffects.None, 1f);
					}
					if (Game1.player.Health < 21) {
						for (i = 0; i < Game1.player.Health - 1; i += 2) {
							spriteBatch.Draw (Game1.masterTileset, scrollPos + new Vector2 (xPos + i * jump, yPos), new Rectangle (368, 80, 14, 14), Color.White * HudOpacity, 0f, Vector2.Zero, 4f, SpriteEffects.None, 1f);
						}
					} else {
						for (i = 0; i < 20; i += 2) {
							spriteBatch.Draw (Game1.masterTileset, scrollPos + new Vector2 (xPos + i * jump, yPos), new Rectangle (368, 80, 14, 14), Color.White * HudOpacity, 0f, Vector2.Zero, 4f, SpriteEffects.None, 1f);
						}
						for (i = 0; i < Game1.player.Health - 21; i += 2) {
							spriteBatch.Draw (Game1.masterTileset, scrollPos + new Vector2 (xPos + i * jump, yPos + 44), new Rectangle (368, 80, 14, 14), Color.White * HudOpacity, 0f, Vector2.Zero, 4f, SpriteEffects.None, 1f);
						}
					}
					if (Game1.player.Health < 21) {
						if (Game1.player.Health % 2 != 0) {
							spriteBatch.Draw (Game1.masterTileset, scrollPos + new Vector2 (xPos + (Game1.player.Health - 1) * jump, yPos), new Rectangle (382, 80, 14, 14), Color.White * HudOpacity, 0f, Vector2.Zero, 4f, SpriteEffects.None, 1f);
						}
					} else if (Game1.player.Health % 2 != 0) {
						spriteBatch.Draw (Game1.masterTileset, scrollPos + new Vector2 (xPos + (Game1.player.Health - 21) * jump, yPos + 44), new Rectangle (382, 80, 14, 14), Color.White * HudOpacity, 0f, Vector2.Zero, 4f, SpriteEffects.None, 1f);
					}
					for (i = 0; i < whFlashTime.Count; i++) {
						if ((whFlashTime [i] > 0 && whFlashTime [i] < 100) || (whFlashTime [i] > 200 && whFlashTime [i] < 300) || (whFlashTime [i] > 400 && whFlashTime [i] < 500) || (whFlashTime [i] > 600 && whFlashTime [i] < 700) || (whFlashTime [i] > 800 && whFlashTime [i] < 900)) {
							// Heart indices from 20 upward are mapped onto the second row by
							// subtracting 20 before the same rounding used above.
							if (whNumber [i] < 20) {
								spriteBatch.Draw (Game1.masterTileset, scrollPos + new Vector2 (xPos + whNumber [i] / 2 * 2 * jump, yPos), new Rectangle (424 + whNumber [i] % 2 * 14, 80, 14, 14), Color.White * HudOpacity, 0f, Vector2.Zero, 4f, SpriteEffects.None, 1f);
							} else {
								spriteBatch.Draw (Game1.masterTileset, scrollPos + new Vector2 (xPos + (whNumber [i] - 20) / 2 * 2 * jump, yPos + 44), new Rectangle (424 + whNumber [i] % 2 * 14, 80, 14, 14), Color.White * HudOpacity, 0f, Vector2.Zero, 4f, SpriteEffects.None, 1f);
							}
						}
					}
					if ((FlashHeartsTimer > 100 && FlashHeartsTimer < 200) || (FlashHeartsTimer > 300 && FlashHeartsTimer < 400) || (FlashHeartsTimer > 500 && FlashHeartsTimer < 600) || (FlashHeartsTimer > 700 && FlashHeartsTimer < 800) || (FlashHeartsTimer > 900 && FlashHeartsTimer < 1000) || (FlashHeartsTimer > 1100 && FlashHeartsTimer < 1200) || (FlashHeartsTimer > 1300 && FlashHeartsTimer < 1400) || (FlashHeartsTimer > 1500 && FlashHeartsTimer < 1600) || (FlashHeartsTimer > 1700 && FlashHeartsTimer < 1800) || (FlashHeartsTimer > 1900 && FlashHeartsTimer < 2000)) {
						for (i = FlashHeartsStart; i < 19; i += 2) {
							spriteBatch.Draw (Game1.masterTileset, scrollPos + new Vector2 (xPos + i * jump, yPos), new Rectangle (410, 80, 14, 14), Color.White * HudOpacity, 0f, Vector2.Zero, 4f, SpriteEffects.None, 1f);
						}
						for (i = 0; i < Game1.player.MaxHealth - 21; i += 2) {
							spriteBatch.Draw (Game1.masterTileset, scrollPos + new Vector2 (xPos + i * jump, yPos + 44), new Rectangle (410, 80, 14, 14), Color.White * HudOpacity, 0f, Vector2.Zero, 4f, SpriteEffects.None, 1f);
						}
					}
					// 92 = 48 for the first row plus 44 for the second, so the blocks below clear
					// both rows.
					yPos += 92;
				}
				// The new-heart animation is drawn at the slot the container will occupy once
				// MaxHealth rises. yPos is moved back up to that heart row and restored
				// afterwards, so the rest of the layout is unchanged.
				if (NewHeartShow) {
					if (Game1.player.MaxHealth < 20) {
						yPos -= 48;
						// x = xPos + MaxHealth * jump + jump - 2 with origin (5, 6) centres the
						// scaled sprite on the next slot. For example, MaxHealth 10 gives 36 + 220
						// + 20 = 276, the centre of a 40 px wide heart starting at 256.
						spriteBatch.Draw (Game1.masterTileset, scrollPos + new Vector2 (xPos + Game1.player.MaxHealth * jump + jump - 2, yPos + 24), new Rectangle (368, 80, 14, 14), Color.White * HudOpacity * heart1Opacity, 0f, new Vector2 (5, 6), heart1Size, SpriteEffects.None, 1f);
						spriteBatch.Draw (Game1.masterTileset, scrollPos + new Vector2 (xPos + Game1.player.MaxHealth * jump + jump - 2, yPos + 24), new Rectangle (368, 80, 14, 14), Color.White * HudOpacity, 0f, new Vector2 (5, 6), NewHeartSize, SpriteEffects.None, 1f);
						if ((FlashHeartsTimer > 100 && FlashHeartsTimer < 200) || (FlashHeartsTimer > 300 && FlashHeartsTimer < 400) || (FlashHeartsTimer > 500 && FlashHeartsTimer < 600) || (FlashHeartsTimer > 700 && FlashHeartsTimer < 800) || (FlashHeartsTimer > 900 && FlashHeartsTimer < 1000) || (FlashHeartsTimer > 1100 && FlashHeartsTimer < 1200) || (FlashHeartsTimer > 1300 && FlashHeartsTimer < 1400) || (FlashHeartsTimer > 1500 && FlashHeartsTimer < 1600) || (FlashHeartsTimer > 1700 && FlashHeartsTimer < 1800) || (FlashHeartsTimer > 1900 && FlashHeartsTimer < 2000)) {
							spriteBatch.Draw (Game1.masterTileset, scrollPos + new Vector2 (xPos + Game1.player.MaxHealth * jump + jump - 2, yPos + 24), new Rectangle (410, 80, 14, 14), Color.White * HudOpacity * heart1Opacity, 0f, new Vector2 (5, 6), heart1Size, SpriteEffects.None, 1f);
							spriteBatch.Draw (Game1.masterTileset, scrollPos + new Vector2 (xPos + Game1.player.MaxHealth * jump + jump - 2, yPos + 24), new Rectangle (410, 80, 14, 14), Color.White * HudOpacity, 0f, new Vector2 (5, 6), NewHeartSize, SpriteEffects.None, 1f);
						}
						yPos += 48;
					} else {
						// At exactly 20 the heart block used the one-row layout (yPos 84), so
						// subtracting 4 reaches y 80, the second row. Above 20 the two-row layout
						// left yPos at 128, and subtracting 48 reaches that same 80.
						if (Game1.player.MaxHealth > 20) {
							yPos -= 48;
						} else {
							yPos -= 4;
						}
						// Horizontal offset along the second row. At MaxHealth 20 it is 0, so the
						// first new container starts that row.
						int xdif = (Game1.player.MaxHealth - 20) * jump;
						spriteBatch.Draw (Game1.masterTileset, scrollPos + new Vector2 (xPos + xdif + jump - 2, yPos + 24), new Rectangle (368, 80, 14, 14), Color.White * HudOpacity * heart1Opacity, 0f, new Vector2 (5, 6), heart1Size, SpriteEffects.None, 1f);
						spriteBatch.Draw (Game1.masterTileset, scrollPos + new Vector2 (xPos + xdif + jump - 2, yPos + 24), new Rectangle (368, 80, 14, 14), Color.White * HudOpacity, 0f, new Vector2 (5, 6), NewHeartSize, SpriteEffects.None, 1f);
						if ((FlashHeartsTimer > 100 && FlashHeartsTimer < 200) || (FlashHeartsTimer > 300 && FlashHeartsTimer < 400) || (FlashHeartsTimer > 500 && FlashHeartsTimer < 600) || (FlashHeartsTimer > 700 && FlashHeartsTimer < 800) || (FlashHeartsTimer > 900 && FlashHeartsTimer < 1000) || (FlashHeartsTimer > 1100 && FlashHeartsTimer < 1200) || (FlashHeartsTimer > 1300 && FlashHeartsTimer < 1400) || (FlashHeartsTimer > 1500 && FlashHeartsTimer < 1600) || (FlashHeartsTimer > 1700 && FlashHeartsTimer < 1800) || (FlashHeartsTimer > 1900 && FlashHeartsTimer < 2000)) {
							spriteBatch.Draw (Game1.masterTileset, scrollPos + new Vector2 (xPos + xdif + jump - 2, yPos + 24), new Rectangle (410, 80, 14, 14), Color.White * HudOpacity * heart1Opacity, 0f, new Vector2 (5, 6), heart1Size, SpriteEffects.None, 1f);
							spriteBatch.Draw (Game1.masterTileset, scrollPos + new Vector2 (xPos + xdif + jump - 2, yPos + 24), new Rectangle (410, 80, 14, 14), Color.White * HudOpacity, 0f, new Vector2 (5, 6), NewHeartSize, SpriteEffects.None, 1f);
						}
						yPos += 48;
					}
				}
				if (NewEnergyShow) {
					spriteBatch.Draw (Game1.masterTileset, scrollPos + new Vector2 (xPos + 4, yPos + 20), new Rectangle (0, 976, 50, 10), Color.White * HudOpacity * energyOpacity, 0f, new Vector2 (1, 5), new Vector2 (energySize, energySize), SpriteEffects.None, 1f);
				}
				// Bar width in sprite pixels grows by 4 for each 10 MaxEnergy from 80 (48) to 130
				// (68). heightt selects the matching frame row, 10 px apart on the tileset. Other
				// MaxEnergy values fall back to the 48 size.
				float width = 48.0f;
				int heightt = 914;
				if (Game1.player.MaxEnergy == 90f) {
					width = 52f;
					heightt = 924;
				} else if (Game1.player.MaxEnergy == 100f) {
					width = 56f;
					heightt = 934;
				} else if (Game1.player.MaxEnergy == 110f) {
					width = 60f;
					heightt = 944;
				} else if (Game1.player.MaxEnergy == 120f) {
					width = 64f;
					heightt = 954;
				} else if (Game1.player.MaxEnergy == 130f) {
					width = 68f;
					heightt = 964;
				}
				// Fill is proportional: MaxEnergy 100 gives width 56, so a full bar is 224 px and
				// Energy 50 fills 112 px.
				float barW = width * 4f;
				float barWIncludingPickup = width * 4;
				barW *= (Game1.player.Energy / Game1.player.MaxEnergy);
				// The second width also counts EnergySubtraction, so the white bar drawn next
				// extends past the fill by that amount.
				barWIncludingPickup *= ((Game1.player.Energy + Game1.player.EnergySubtraction) / Game1.player.MaxEnergy);
				// Drawn in this order: the dark full-width track, the white bar including the
				// pending amount, then the coloured fill over it, so the pending part shows as
				// white beyond the fill.
				spriteBatch.Draw (Game1.masterTileset, new Vector2 (xPos + 4, yPos + 4) + scrollPos, new Rectangle (448, 128, 1, 9), new Color (50, 50, 50) * HudOpacity, 0f, Vector2.Zero, new Vector2 (width * 4f, 4f) * energySize, SpriteEffects.None, 1f);
				spriteBatch.Draw (Game1.square, new Vector2 (xPos + 4, yPos + 4) + scrollPos, new Rectangle (0, 0, 1, 7), Color.White * HudOpacity, 0f, Vector2.Zero, (new Vector2 ((int)barWIncludingPickup, 4f)) * energySize, SpriteEffects.None, 1f);
				spriteBatch.Draw (Game1.masterTileset, new Vector2 (xPos + 4, yPos + 4) + scrollPos, new Rectangle (448, 128, 1, 9), Color.White * HudOpacity, 0f, Vector2.Zero, (new Vector2 ((int)barW, 4f)) * energySize, SpriteEffects.None, 1f);
				// Four 100 ms white flashes between 100 and 800 ms after FlashEnergyTimer starts.
				if ((FlashEnergyTimer > 100 && FlashEnergyTimer < 200) || (FlashEnergyTimer > 300 && FlashEnergyTimer < 400) || (FlashEnergyTimer > 500 && FlashEnergyTimer < 600) || (FlashEnergyTimer > 700 && FlashEnergyTimer < 800)) {
					spriteBatch.Draw (Game1.square, new Vector2 (xPos + 4, yPos + 4) + scrollPos, new Rectangle (0, 0, 1, 7), Color.White * HudOpacity, 0f, Vector2.Zero, new Vector2 (width * 4f, 4f) * energySize, SpriteEffects.None, 1f);
				}
				if (EnergyGrow > 0) {
					// A dark segment EnergyGrow px wide is anchored to the bar's right end, so it
					// shrinks toward the right as Update lowers EnergyGrow.
					spriteBatch.Draw (Game1.masterTileset, scrollPos + new Vector2 (xPos + 4 + width * 4f - (int)EnergyGrow, yPos + 4), new Rectangle (448, 128, 1, 9), new Color (50, 50, 50) * HudOpacity, 0f, Vector2.Zero, new Vector2 (EnergyGrow, 4f), SpriteEffects.None, 1f);
				}
				// Frame source width is the bar width plus 5, so the border wraps the track at
				// every size.
				spriteBatch.Draw (Game1.masterTileset, scrollPos + new Vector2 (xPos, yPos), new Rectangle (0, heightt, (int)width + 5, 10), Color.White * HudOpacity, 0f, Vector2.Zero, 4f * energySize, SpriteEffects.None, 1f);
				yPos += 40;
				xPos += 4;
				// The flower is drawn at its own screen coordinates, but yPos still reserves 76
				// px, so the rows below start under it.
				if (Game1.player.CanResurrectState > 0) {
					yPos += 76;
					spriteBatch.Draw (Game1.masterTileset, new Vector2 (resFlowerX, resFlowerY), new Rectangle (1088, 592, 32, 32), Color.White * resFlowerAlpha * HudOpacity, resFlowerRotation, new Vector2 (16, 16), resFlowerScale, SpriteEffects.None, 1f);
				}
				xPos += 32;
				// Gold keys are drawn in one row 64 px apart with 24 px of padding above and
				// below. With no keys, no space is added.
				if (Game1.player.Keys_Gold > 0) {
					yPos += 24;
					for (i = 0; i < Game1.player.Keys_Gold; i++) {
						spriteBatch.Draw (Game1.masterTileset, scrollPos + new Vector2 (xPos + i * 64, yPos), new Rectangle (800, 592, 32, 32), Color.White * HudOpacity, 0f, new Vector2 (16, 16), 4f, SpriteEffects.None, 1f);
					}
					yPos += 24;
				}
				xPos -= 32;
				yPos += 28;
				// Each ticker is placed at yPos plus its own yPosition and slides horizontally by
				// xOffset. Its alpha is multiplied by GoldOpacity, not HudOpacity.
				foreach (GUI_Ticker thingae in gui_ticker) {
					int heightEye = 10;
					// The text defaults to the ticker's amount. Special ticker kinds replace it
					// with a fixed label or the last fish name, and counter kinds with a progress
					// count.
					text = thingae.amount.ToString ();
					if (thingae.thing == EquipableItem.IngredientList.NewRecipe) {
						text = "New Recipe!";
					} else if (thingae.thing == EquipableItem.IngredientList.NewFish) {
						text = Game1.player.LastFishName;
					} else if (thingae.thing == EquipableItem.IngredientList.NewBalloon) {
						text = "New Stand!";
					} else if (thingae.thing == EquipableItem.IngredientList.NewSong) {
						text = "New Song!";
					} else if (thingae.thing == EquipableItem.IngredientList.MapUpdated) {
						text = "Map Updated!";
					}
					// Only the fixed labels and the fish name are passed through the translation
					// table. heightEye changes only the vertical text offset in the Japanese
					// branch.
					if (!(Game1.Language == Game1.Languages.English)) {
						if (thingae.thing == EquipableItem.IngredientList.NewRecipe || thingae.thing == EquipableItem.IngredientList.NewFish || thingae.thing == EquipableItem.IngredientList.NewBalloon || thingae.thing == EquipableItem.IngredientList.NewSong || thingae.thing == EquipableItem.IngredientList.MapUpdated) {
							text = TranslationLibrary.translate (text);
							heightEye = 15;
						}
					}
					if (thingae.thing == EquipableItem.IngredientList.FrogStatue) {
						text = Game1.Globals.DonatedOranges.ToString () + " / 6";
					} else if (thingae.thing == EquipableItem.IngredientList.LizardStatue) {
						text = Game1.Globals.DonatedJojobas.ToString () + " / 6";
					} else if (thingae.thing == EquipableItem.IngredientList.ChipmunkStatue) {
						text = Game1.Globals.DonatedApples.ToString () + " / 6";
					} else if (thingae.thing == EquipableItem.IngredientList.BunnyStatue) {
						text = Game1.Globals.DonatedMelons.ToString () + " / 6";
					} else if (thingae.thing == EquipableItem.IngredientList.Bones) {
						text = Game1.player.Count_CanyonBones.ToString () + " / 20";
					} else if (thingae.thing == EquipableItem.IngredientList.HoneycombOLD) {
						text = Game1.player.Count_Honeycombs.ToString () + " / 10";
					} else if (thingae.thing == EquipableItem.IngredientList.Crab) {
						// Crab tickers show a target of 5 only before the main quest reaches the
						// jungles_crabsCaughtMorkla objective; after that the bare amount is
						// shown.
						if (Game1.Globals.MainQuestObjective < Globaler.MainGameObjective.jungles_crabsCaughtMorkla) {
							text += " / 5";
						}
					}
					// Plate width is 42 plus extraWidth plus the measured text width. font0b is
					// drawn at scale 2, so its measurement is doubled; the other fonts are drawn
					// at scale 1.
					int length = 42 + thingae.extraWidth + (int)(Game1.font0b.MeasureString (text).X) * 2;
					if (Game1.Language == Game1.Languages.Japanese) {
						length = 42 + thingae.extraWidth + (int)((Game1.fontPS18.MeasureString (text).X));
					} else if (Game1.Language != Game1.Languages.English) {
						length = 42 + thingae.extraWidth + (int)((Game1.fontPS12.MeasureString (text).X));
					}
					// Two overlapping brown rectangles, one taller and one 8 px wider, form the
					// plate with cut-off corners.
					spriteBatch.Draw (Game1.square, new Vector2 ((int)scrollPos.X, (int)scrollPos.Y) + new Vector2 (88 + (int)thingae.xOffset, yPos + (int)thingae.yPosition), new Rectangle (0, 0, length, 40), new Color (84, 51, 23) * GoldOpacity * thingae.alpha, 0f, new Vector2 (24, 20), 1f, SpriteEffects.None, 1f);
					spriteBatch.Draw (Game1.square, new Vector2 ((int)scrollPos.X, (int)scrollPos.Y) + new Vector2 (88 + (int)thingae.xOffset, yPos + (int)thingae.yPosition), new Rectangle (0, 0, length + 8, 32), new Color (84, 51, 23) * GoldOpacity * thingae.alpha, 0f, new Vector2 (28, 16), 1f, SpriteEffects.None, 1f);
					if (Game1.Language == Game1.Languages.English) {
						spriteBatch.DrawString (Game1.font0b, text, new Vector2 ((int)scrollPos.X, (int)scrollPos.Y) + new Vector2 (thingae.extraWidth + 56 + 40 + (int)thingae.xOffset, yPos + (int)thingae.yPosition - 15), Color.White * GoldOpacity * thingae.alpha, 0f, Vector2.Zero, 2f, SpriteEffects.None, 1f);
					} else if (Game1.Language == Game1.Languages.Japanese) {
						spriteBatch.DrawString (Game1.fontPS18, text, new Vector2 ((int)scrollPos.X, (int)scrollPos.Y) + new Vector2 (thingae.extraWidth + 56 + 40 + (int)thingae.xOffset, yPos + (int)thingae.yPosition - heightEye), Color.White * GoldOpacity * thingae.alpha, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);
					} else {
						spriteBatch.DrawString (Game1.fontPS12, text, new Vector2 ((int)scrollPos.X, (int)scrollPos.Y) + new Vector2 (thingae.extraWidth + 56 + 40 + (int)thingae.xOffset, yPos + (int)thingae.yPosition - 14 + 8), Color.White * GoldOpacity * thingae.alpha, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);
					}
					float scalyy = 4f;
					// The icon comes from column (int)thing * 20 on row 624. The entry with value
					// 0 is drawn at scale 3 instead of 4.
					if ((int)(thingae.thing) == 0) {
						scalyy = 3;
					}
					spriteBatch.Draw (Game1.masterTileset, new Vector2 ((int)scrollPos.X, (int)scrollPos.Y) + new Vector2 (64 + (int)thingae.xOffset, yPos + (int)thingae.yPosition), new Rectangle ((int)(thingae.thing) * 20, 624, 20, 20), Color.White * GoldOpacity * thingae.alpha, 0f, new Vector2 (10), scalyy, SpriteEffects.None, 1f);
				}
				int xx = Game1.ScreenWidth - 308;
				int yNormal = 24;
				int xx2 = Game1.ScreenWidth - 218;
				int yNormal2 = 24;
				int xx3 = Game1.ScreenWidth - 128;
				int yNormal3 = 24;
				// The three action slots sit 76 px apart at 272, 196 and 120 px from the right
				// edge, 40 px from the top.
				xx = Game1.ScreenWidth - 272;
				yNormal = 24 + 16;
				xx2 = Game1.ScreenWidth - 196;
				yNormal2 = 24 + 16;
				xx3 = Game1.ScreenWidth - 120;
				yNormal3 = 24 + 16;
				spriteBatch.Draw (Game1.masterTileset, new Vector2 ((int)scrollPos.X, (int)scrollPos.Y) + new Vector2 (xx, yNormal), new Rectangle (400, 128, 18, 18), Color.White * 1f * HudOpacity, 0f, Vector2.Zero, 4f, SpriteEffects.None, 1f);
				spriteBatch.Draw (Game1.masterTileset, new Vector2 ((int)scrollPos.X, (int)scrollPos.Y) + new Vector2 (xx2, yNormal2), new Rectangle (400, 128, 18, 18), Color.White * 1f * HudOpacity, 0f, Vector2.Zero, 4f, SpriteEffects.None, 1f);
				spriteBatch.Draw (Game1.masterTileset, new Vector2 ((int)scrollPos.X, (int)scrollPos.Y) + new Vector2 (xx3, yNormal3), new Rectangle (400, 128, 18, 18), Color.White * 1f * HudOpacity, 0f, Vector2.Zero, 4f, SpriteEffects.None, 1f);
				// signPos picks a context icon for the first slot from column signPos * 32 on row
				// 560, with -1 meaning none. The earliest true flag in this chain wins.
				int signPos = -1;
				if (Game1.player.ShowDragButton) {
					if (Game1.player.Direction == 1 || Game1.player.Direction == 3) {
						signPos = 2;
					} else {
						signPos = 3;
					}
				} else if (Game1.player.ShowPickUpButton) {
					if (!Game1.player.HoldingBomb && !Game1.player.PickedUpObject) {
						signPos = 0;
					}
				} else if (Game1.player.ShowBrewButton) {
					signPos = 0;
				} else if (Game1.player.ShowDialogButton) {
					signPos = 5;
				} else if (Game1.player.ShowOpenButton) {
					signPos = 0;
				} else if (Game1.player.ShowTeleportButton) {
					signPos = 0;
				} else if (Game1.player.PickedUpObject) {
					signPos = 4;
				} else if (Game1.player.ShowMountButton) {
					signPos = 0;
				} else if (Game1.player.ShowCartJump) {
					signPos = 0;
				} else if (Game1.player.ShowPortalButton) {
					signPos = 0;
				}
				// Riding a horse overrides every other choice.
				if (Game1.player.RidingHorse) {
					signPos = 1;
				}
				// While carrying an object (4) but standing still with no direction held, the icon
				// switches to 1.
				if (signPos == 4 && !Input.PressingDown () && !Input.PressingLeft () && !Input.PressingRight () && !Input.PressingUp () && Game1.player.Velocity.X == 0 && Game1.player.Velocity.Z == 0) {
					signPos = 1;
				}
				if (signPos == 1 || signPos == 4) {
					if (Game1.player.HoldingBomb) {
						signPos = -1;
					}
				}
				if (signPos != -1) {
					// The context icon is hidden once pullingSwordTimerTimer exceeds 300.
					if (Game1.player.pullingSwordTimerTimer <= 300) {
						spriteBatch.Draw (Game1.masterTileset, new Vector2 ((int)scrollPos.X, (int)scrollPos.Y) + new Vector2 (xx + 36, yNormal + 28), new Rectangle (signPos * 32, 560, 32, 32), Color.White * 1f * HudOpacity, 0f, new Vector2 (16), 4f, SpriteEffects.None, 1f);
					}
				} else {
					// With no context action the slot shows the sword, picked by SwordLevel: level
					// 2 uses column 0, level 3 column 52, and any other level column 46.
					int swordAnim = 46;
					if (Game1.player.SwordLevel == 2) {
						swordAnim = 0;
					}
					if (Game1.player.SwordLevel == 3) {
						swordAnim = 52;
					}
					spriteBatch.Draw (Game1.masterTileset, new Vector2 ((int)scrollPos.X, (int)scrollPos.Y) + new Vector2 (xx + 36, yNormal + 28), new Rectangle (swordAnim * 32, 592, 32, 32), Color.White * HudOpacity, 0f, new Vector2 (16), 4f, SpriteEffects.None, 1f);
				}
				// The other two slots show the icons of Ability[0] and Ability[1], by their
				// ListType value.
				spriteBatch.Draw (Game1.masterTileset, new Vector2 ((int)scrollPos.X, (int)scrollPos.Y) + new Vector2 (xx2 + 36, yNormal2 + 28), new Rectangle ((int)Game1.player.Ability [0].ListType * 32, 592, 32, 32), Color.White * HudOpacity, 0f, new Vector2 (16), 4f, SpriteEffects.None, 1f);
				spriteBatch.Draw (Game1.masterTileset, new Vector2 ((int)scrollPos.X, (int)scrollPos.Y) + new Vector2 (xx3 + 36, yNormal3 + 28), new Rectangle ((int)Game1.player.Ability [1].ListType * 32, 592, 32, 32), Color.White * HudOpacity, 0f, new Vector2 (16), 4f, SpriteEffects.None, 1f);
				// On a controller each slot gets the glyph of its mapped face button: A, B, X and
				// Y map to columns 0, 11, 22 and 33, on the row chosen by ControllerButtonRow.
				if (Input.UsingController) {
					int buttonNum = 0;
					if (Input.A_Button == Microsoft.Xna.Framework.Input.Buttons.A) {
						buttonNum = 0;
					} else if (Input.A_Button == Microsoft.Xna.Framework.Input.Buttons.B) {
						buttonNum = 11;
					} else if (Input.A_Button == Microsoft.Xna.Framework.Input.Buttons.X) {
						buttonNum = 22;
					} else if (Input.A_Button == Microsoft.Xna.Framework.Input.Buttons.Y) {
						buttonNum = 33;
					}
					spriteBatch.Draw (Game1.masterTileset, new Vector2 ((int)scrollPos.X, (int)scrollPos.Y) + new Vector2 (xx + 42, yNormal + 41), new Rectangle (buttonNum, 672 + Game1.ControllerButtonRow * 16, 11, 12), Color.White * HudOpacity, 0f, Vector2.Zero, 3f, SpriteEffects.None, 1f);
					if (Input.B_Button == Microsoft.Xna.Framework.Input.Buttons.A) {
						buttonNum = 0;
					} else if (Input.B_Button == Microsoft.Xna.Framework.Input.Buttons.B) {
						buttonNum = 11;
					} else if (Input.B_Button == Microsoft.Xna.Framework.Input.Buttons.X) {
						buttonNum = 22;
					} else if (Input.B_Button == Microsoft.Xna.Framework.Input.Buttons.Y) {
						buttonNum = 33;
					}
					spriteBatch.Draw (Game1.masterTileset, new Vector2 ((int)scrollPos.X, (int)scrollPos.Y) + new Vector2 (xx2 + 42, yNormal2 + 41), new Rectangle (buttonNum, 672 + Game1.ControllerButtonRow * 16, 11, 12), Color.White * HudOpacity, 0f, Vector2.Zero, 3f, SpriteEffects.None, 1f);
					if (Input.C_Button == Microsoft.Xna.Framework.Input.Buttons.A) {
						buttonNum = 0;
					} else if (Input.C_Button == Microsoft.Xna.Framework.Input.Buttons.B) {
						buttonNum = 11;
					} else if (Input.C_Button == Microsoft.Xna.Framework.Input.Buttons.X) {
						buttonNum = 22;
					} else if (Input.C_Button == Microsoft.Xna.Framework.Input.Buttons.Y) {
						buttonNum = 33;
					}
					spriteBatch.Draw (Game1.masterTileset, new Vector2 ((int)scrollPos.X, (int)scrollPos.Y) + new Vector2 (xx3 + 42, yNormal3 + 41), new Rectangle (buttonNum, 672 + Game1.ControllerButtonRow * 16, 11, 12), Color.White * HudOpacity, 0f, Vector2.Zero, 3f, SpriteEffects.None, 1f);
				} else {
					// On keyboard only the first character of the key name fits on the keycap.
					string keyA = Game1.KeyName (Input.A_Key.ToString ());
					if (keyA.Length > 1) {
						keyA = keyA.Substring (0, 1);
					}
					spriteBatch.Draw (Game1.masterTileset, new Vector2 ((int)scrollPos.X, (int)scrollPos.Y) + new Vector2 (xx + 28 + 8, yNormal + 20 + 20), new Rectangle (464, 101, 11, 11), Color.White * HudOpacity, 0f, new Vector2 (0), 4f, SpriteEffects.None, 1f);
					// The key text uses half its measured size as its origin, so it is centred on
					// the keycap.
					spriteBatch.DrawString (Game1.font0b, Game1.KeyName (keyA), new Vector2 ((int)scrollPos.X, (int)scrollPos.Y) + new Vector2 (xx + 28 + 30, yNormal + 20 + 46), Color.Black * HudOpacity, 0f, Game1.font0b.MeasureString (keyA) / 2, 2f, SpriteEffects.None, 0f);
					string keyB = Game1.KeyName (Input.B_Key.ToString ());
					if (keyB.Length > 1) {
						keyB = keyB.Substring (0, 1);
					}
					spriteBatch.Draw (Game1.masterTileset, new Vector2 ((int)scrollPos.X, (int)scrollPos.Y) + new Vector2 (xx2 + 28 + 8, yNormal2 + 20 + 20), new Rectangle (464, 101, 11, 11), Color.White * HudOpacity, 0f, new Vector2 (0), 4f, SpriteEffects.None, 1f);
					spriteBatch.DrawString (Game1.font0b, Game1.KeyName (keyB), new Vector2 ((int)scrollPos.X, (int)scrollPos.Y) + new Vector2 (xx2 + 28 + 30, yNormal2 + 20 + 46), Color.Black * HudOpacity, 0f, Game1.font0b.MeasureString (keyB) / 2, 2f, SpriteEffects.None, 0f);
					string keyC = Game1.KeyName (Input.C_Key.ToString ());
					if (keyC.Length > 1) {
						keyC = keyC.Substring (0, 1);
					}
					spriteBatch.Draw (Game1.masterTileset, new Vector2 ((int)scrollPos.X, (int)scrollPos.Y) + new Vector2 (xx3 + 28 + 8, yNormal3 + 20 + 20), new Rectangle (464, 101, 11, 11), Color.White * HudOpacity, 0f, new Vector2 (0), 4f, SpriteEffects.None, 1f);
					spriteBatch.DrawString (Game1.font0b, Game1.KeyName (keyC), new Vector2 ((int)scrollPos.X, (int)scrollPos.Y) + new Vector2 (xx3 + 28 + 30, yNormal3 + 20 + 46), Color.Black * HudOpacity, 0f, Game1.font0b.MeasureString (keyC) / 2, 2f, SpriteEffects.None, 0f);
				}
				// The song sheet stays hidden while a dialogue line is showing, even if sheetAlpha
				// is above 0.
				if (sheetAlpha > 0 && Game1.Dialoger.DLines.Count < 1) {
					spriteBatch.Draw (Game1.masterTileset, new Vector2 (Game1.ScreenWidth / 2, Game1.ScreenHeight - 150), new Rectangle (304, 656, 90, 39), Color.White * sheetAlpha, 0f, new Vector2 (45f, 20f), 4f, SpriteEffects.None, 1f);
					for (int i2 = 0; i2 < Game1.player.MusicSong.Count; i2++) {
						// Each value in MusicSong moves its note 11 px along the source row and 32
						// px down the staff. Value 1 sits at the base height and value 0 sits 32
						// px higher. Notes are spaced 60 px apart starting 130 px left of centre.
						int noteSourceX = 389 + 11 * Game1.player.MusicSong [i2];
						int noteY = -32 + 32 * Game1.player.MusicSong [i2];
						spriteBatch.Draw (Game1.masterTileset, new Vector2 (Game1.ScreenWidth / 2 - 130 + i2 * 60, Game1.ScreenHeight - 202 + noteY), new Rectangle (noteSourceX, 656, 11, 11), Color.White * sheetAlpha, 0f, new Vector2 (5, 5), 4f, SpriteEffects.None, 1f);
					}
				}
				
				// The delivery panel stays on until the timer passes -3000, so it shows "0:00" for
				// three more seconds after running out.
				if(Game1.Globals.Postal_DeliveryTimer > -3000) {
					spriteBatch.Draw (Game1.square, new Vector2 (Game1.ScreenWidth / 2, 80), new Rectangle (0, 0, 176, 40), new Color (84, 51, 23) * HudOpacity, 0f, new Vector2 (88, 20), 1f, SpriteEffects.None, 1f);
					spriteBatch.Draw (Game1.square, new Vector2 (Game1.ScreenWidth / 2, 80), new Rectangle (0, 0, 176 + 8, 32), new Color (84, 51, 23) * HudOpacity, 0f, new Vector2 (88 + 4, 16), 1f, SpriteEffects.None, 1f);
					spriteBatch.Draw (Game1.masterTileset, new Vector2 (Game1.ScreenWidth / 2 - 50, 80), new Rectangle (1216, 592, 32, 32), Color.White * HudOpacity, 0f, new Vector2 (16, 16), 4f, SpriteEffects.None, 1f);
					string timeText = "";
					// Worked example: 83500 ms gives min 1 and a remainder of 23500, which becomes
					// "23", so the panel shows "1:23". Single-digit seconds are padded with a 0.
					int min = Game1.Globals.Postal_DeliveryTimer / 60000;
					string seconds = ((Game1.Globals.Postal_DeliveryTimer - (min * 60000)) / 1000).ToString();
					if (seconds.Length < 2) {
						seconds = "0" + seconds;
					}
					timeText = min.ToString () + ":" + seconds;
					if (Game1.Globals.Postal_DeliveryTimer < 0) {
						timeText = "0:00";
					}
					spriteBatch.DrawString (Game1.font0b, timeText, new Vector2 (Game1.ScreenWidth / 2, 80 + 20) + new Vector2 (0, -33), Color.White * HudOpacity, 0f, Vector2.Zero, 2f, SpriteEffects.None, 0f);

				}
			}
		}

		/// <summary>
		/// Shows an item ticker, or refreshes the existing one of the same kind. Calls made while
		/// the alchemy screen is open are ignored entirely, including their sounds.
		/// </summary>
		public void AddGuiTicker(EquipableItem.IngredientList thingg, int amountt = 1) {
			if (!Game1.Alchemyer.IsOpen) {
				// A NewRecipe ticker also sets the pause menu's NewPotionState to 1.
				if (thingg == EquipableItem.IngredientList.NewRecipe) {
					Game1.Pauser.NewPotionState = 1;
				}
				if (thingg == EquipableItem.IngredientList.NewRecipe) {
					Game1.playSoundCue ("ding_4");
				} else if (thingg == EquipableItem.IngredientList.MapUpdated) {
					Game1.playSoundCue ("pressurePlate_2");
				}
				bool good = false;
				// A matching ticker still inside its 2500 ms window has its amount replaced, not
				// added to, and its timer reset. This keeps repeated pickups to one line on
				// screen.
				foreach (GUI_Ticker g in gui_ticker) {
					if (g.thing == thingg && g.timer < 2500) {
						g.amount = amountt;
						g.timer = 0;
						good = true;
					}
				}
				// No live match: every existing ticker moves down one slot, and the new one takes
				// the top slot.
				if (!good) {
					foreach (GUI_Ticker g in gui_ticker) {
						g.MoveDown ();
					}
					GUI_Ticker ticker = new GUI_Ticker (thingg, amountt);
					ticker.yPosition = 0;
					// The new ticker starts 60 px further left than the constructor places it.
					ticker.xOffset -= 60f;
					gui_ticker.Add (ticker);
				}
			}
		}

		/// <summary>
		/// Plays the resurrection flower's pickup animation. For the first 0.5 s player controls
		/// are removed and CanResurrectState is 1. When the flower settles beside the hearts,
		/// CanResurrectState becomes 2.
		/// </summary>
		public void DrankResurrectionPotion() {
			Game1.player.RemovePlayerControls = true;
			Game1.player.CanResurrectState = 1;
			// The player's world X and Z are taken relative to the camera centre and added to the
			// screen centre. This turns them into screen coordinates, so the flower starts 30 px
			// above the player.
			int xRelativeToCamera = (int)(Game1.player.Position.X - Game1.Camera.Center.X);
			int yRelativeToCamera = (int)(Game1.player.Position.Z - Game1.Camera.Center.Y);
			resFlowerX = Game1.ScreenWidth / 2 + xRelativeToCamera;
			resFlowerY = Game1.ScreenHeight / 2 + yRelativeToCamera - 30;
			resFlowerAlpha = 0f;
			resFlowerScale = 0f;
			resFlowerRotation = 0f;
			// Fade, grow, a full turn and a 50 px rise all run together over 0.5 s.
			tweener.Tween(this, new { resFlowerAlpha = 1 }, 0.5f).Ease(Ease.SineInOut);
			tweener.Tween(this, new { resFlowerScale = 4 }, 0.5f).Ease(Ease.SineInOut);
			tweener.Tween(this, new { resFlowerRotation = MathHelper.TwoPi }, 0.5f).Ease(Ease.SineInOut);
			int yEnd = (int)resFlowerY - 50;
			tweener.Tween(this, new { resFlowerY = yEnd }, 0.5f).Ease(Ease.SineInOut).OnComplete(() => {
				Game1.player.RemovePlayerControls = false;
				// Resting spot: 164 px down, plus 44 if a second heart row exists. SetResTrue uses
				// the same values.
				int yGoal = 80 * 2 + 4;
				if (Game1.player.MaxHealth > 20) {
					yGoal += 44;
				}
				// The flight to x 80 takes 2 s and starts after a 0.5 s delay. Only its completion
				// sets CanResurrectState to 2.
				tweener.Tween(this, new { resFlowerX = 80, resFlowerY = yGoal }, 2f, 0.5f).Ease(Ease.SineInOut).OnComplete(() => {
					Game1.player.CanResurrectState = 2;
				});
			});
		}

		/// <summary>
		/// Puts the flower straight into its resting state without animation, at the same position
		/// and scale that DrankResurrectionPotion's tweens end on.
		/// </summary>
		public void SetResTrue() {
			resFlowerX = 80;
			resFlowerY = 80 * 2 + 4;
			if (Game1.player.MaxHealth > 20) {
				resFlowerY += 44;
			}
			resFlowerAlpha = 1f;
			resFlowerScale = 4f;
			resFlowerRotation = 0f;
		}
	}
}
