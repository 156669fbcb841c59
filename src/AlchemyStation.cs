/*
 * Runs a full-screen menu that either stages four ingredients for brewing at an alchemy pot or
 * sells fish or flowers from the player's ingredient stock. OpenMe picks the mode and resets the
 * cursor, and Update and Draw then work off the same fields. Update reads input, moves the shared
 * cursor (selectedInt) and scroll row (itemsStartRow), and moves ingredients between the player
 * and the staged ingredients list. Draw renders from those fields without changing them. A brew
 * ends in TryMakePotion, which hands the staged list to every AlchemyPot in the current level and
 * closes the menu.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
	/// <summary>
	/// One instance keeps its fields between openings. OpenMe resets the mode, cursor and brew
	/// state but leaves itemsStartRow and emptyJarScale as they were, so the grid reopens at the
	/// row last scrolled to. The staged list starts empty because both close paths in Update and
	/// TryMakePotion empty it.
	/// </summary>
	public class AlchemyStation
	{
		/// <summary>
		/// Selects which branch of Update and Draw runs. Only Alchemy shows the recipe panel, pot
		/// row and jar count. The two selling modes share CheckSelectorMove for the grid and differ
		/// in which ingredients can be sold, how they are priced and which milestone they check on
		/// close.
		/// </summary>
		public enum MenuStates
		{
			Alchemy,
			SellFish,
			SellFlowers
		}

		/// <summary>
		/// In this class only OpenMe writes it, and every mode test in Update and Draw reads it.
		/// </summary>
		public AlchemyStation.MenuStates menuState;

		/// <summary>
		/// Update advances it by the frame's elapsed seconds. Its only use here is the short pulse
		/// of emptyJarScale when a brew is refused for want of an empty jar.
		/// </summary>
		public Tweener tweener = new Tweener();

		/// <summary>
		/// Top-left of a 960 by 640 panel centred on the screen, e.g. (480, 220) on a 1920 by 1080
		/// screen. Every Draw coordinate is an offset from it. It is computed once when the object
		/// is built, from the screen size at that moment.
		/// </summary>
		private Vector2 leftCorner = new Vector2((float)(Game1.ScreenWidth / 2 - 480), (float)(Game1.ScreenHeight / 2 - 320));

		/// <summary>
		/// OpenMe sets it, and it is cleared both by the close input in Update and by TryMakePotion
		/// once a brew starts.
		/// </summary>
		public bool IsOpen;

		/// <summary>
		/// Ingredients taken out of the player's stock and staged for the pot, in the order added.
		/// Closing gives each one back with GiveIngredient, and moving the cursor right into the
		/// recipe panel does the same. The remove button gives back only the last one, and
		/// TryMakePotion copies them to the pot and clears the list. Manual staging stops at four.
		/// </summary>
		public List<EquipableItem.IngredientList> ingredients = new List<EquipableItem.IngredientList>();

		/// <summary>
		/// Milliseconds in a repeating 900 ms cycle that drives all blinking. The grid cursor and
		/// the NEW! tag show while it is under 500, and the recipe frame is brighter then; the Brew
		/// label greys while it is over 500. Cursor moves reset it to 0, so the cursor shows at
		/// once after a move.
		/// </summary>
		private int oneSecondTimer;
		/// <summary>
		/// Cursor index. In the ingredient grid it indexes Game1.player.Ingredients directly, not
		/// relative to the scrolled view. In the recipe panel it indexes Learned_Potions, 0 to 9
		/// over two rows of five. With an empty ingredient list, clamps to Count - 1 can leave it
		/// at -1, which is why reads check that it is above -1.
		/// </summary>
		private int selectedInt;
		/// <summary>
		/// Steps from 0 through 10 and back to 0, one step each time timer passes 120 ms; both are
		/// advanced only in Alchemy mode.
		/// </summary>
		private int frame;
		private int timer;
		/// <summary>
		/// Brewing stage. Alchemy input handling, and the pot row's contents in Draw, run only
		/// while it is 0. OpenMe and TryMakePotion both set it back to 0.
		/// </summary>
		private int BrewState;
		/// <summary>
		/// Set from outside this class. While it is true, manual staging accepts only Apple, Tulip,
		/// Mushroom and Clover, at most one of each, and Draw dims every other ingredient in the
		/// grid.
		/// </summary>
		public bool ForceHealthPotion;
		/// <summary>
		/// True while the cursor is in the recipe panel rather than the ingredient grid. OpenMe
		/// sets it for Alchemy only. Right from the end of a grid row, and Left from the first slot
		/// of a panel row, switch between the two.
		/// </summary>
		private bool selectingPotions;
		/// <summary>
		/// Recomputed every Alchemy frame while selectingPotions holds: true when the player owns
		/// at least one of each of the highlighted recipe's four ingredients. Draw uses it to
		/// switch the action label to Brew.
		/// </summary>
		private bool canMakePotion;
		/// <summary>
		/// Index of the first of five visible grid rows, so the view covers slots itemsStartRow * 5
		/// through itemsStartRow * 5 + 24. The movement code keeps it between 0 and 7, so the
		/// deepest view shows slots 35 to 59.
		/// </summary>
		private int itemsStartRow;
		/// <summary>
		/// Draw scale of the jar icon, 4 at rest. A refused brew sets it back to 4 and tweens it
		/// toward 4.5 from the recipe panel or 4.4 from the grid.
		/// </summary>
		private float emptyJarScale = 4f;

		/// <summary>
		/// Starts a session in the given mode with the cursor on slot 0 and BrewState 0. Alchemy
		/// opens with the cursor in the recipe panel on the first learned potion; the selling modes
		/// open in the ingredient grid.
		/// </summary>
		internal void OpenMe(AlchemyStation.MenuStates menustate)
		{
			this.IsOpen = true;
			this.menuState = menustate;
			this.BrewState = 0;
			this.selectedInt = 0;
			this.selectingPotions = false;
			if (this.menuState == AlchemyStation.MenuStates.Alchemy)
			{
				this.selectingPotions = true;
			}
		}

		/// <summary>
		/// Per-frame logic. The tween and blink timer advance first, then the close input is
		/// checked, then one mode branch runs. The sell modes move the cursor with
		/// CheckSelectorMove and sell on confirm. Alchemy handles its own navigation, brewing from
		/// a recipe and manual staging. Selling returns straight after a sale.
		/// </summary>
		public void Update(GameTime gameTime)
		{
			this.tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
			this.oneSecondTimer += gameTime.ElapsedGameTime.Milliseconds;
			// Subtracting rather than zeroing keeps the overshoot, e.g. 890 + 16 = 906 becomes 6,
			// so the cycle stays 900 ms long.
			if (this.oneSecondTimer > 899)
			{
				this.oneSecondTimer -= 900;
			}
			// Any one of these inputs closes the menu. Controller and keyboard each have their own
			// set, and both include back and the P button.
			if (Input.UsingController && (Input.B_Menu_Pressed() || Input.PressedBack() || Input.P_Button_Pressed()) || !Input.UsingController && (Input.KeyPressed(Keys.Escape) || Input.P_Button_Pressed() || Input.PressedBack() || Input.C_Button_Pressed()))
			{
				// Staged ingredients go back to the player last first, so leaving mid-staging
				// loses none.
				while (ingredients.Count > 0) {
					Game1.player.GiveIngredient(this.ingredients[this.ingredients.Count - 1], 1, false);
					this.ingredients.RemoveAt(this.ingredients.Count - 1);
				}
				this.IsOpen = false;
				Game1.playSoundCue("menu_deselect");
				// Closing a sell screen checks a one-time milestone: all ten Fish_State values
				// above 1 for fish, or more than 15 entries in SoldFlowers for flowers. Setting
				// the shop state to 10 makes the < 10 guard fail afterwards, so each dialog line
				// runs once.
				if (this.menuState == AlchemyStation.MenuStates.SellFish)
				{
					if (Game1.Globals.Fish1_State > 1 && Game1.Globals.Fish2_State > 1 && Game1.Globals.Fish3_State > 1 && Game1.Globals.Fish4_State > 1 && Game1.Globals.Fish5_State > 1 && Game1.Globals.Fish6_State > 1 && Game1.Globals.Fish7_State > 1 && Game1.Globals.Fish8_State > 1 && Game1.Globals.Fish9_State > 1 && Game1.Globals.Fish10_State > 1 && Game1.Globals.FishShop_State < 10)
					{
						Game1.Globals.FishShop_State = 10;
						DialogLibrary.RunLine(80);
					}
				}
				else if (this.menuState == AlchemyStation.MenuStates.SellFlowers && Game1.Globals.SoldFlowers.Count > 15 && Game1.Globals.FlowerShop_State < 10)
				{
					Game1.Globals.FlowerShop_State = 10;
					DialogLibrary.RunLine(135);
				}
			}
			if (this.menuState == AlchemyStation.MenuStates.SellFish)
			{
				this.CheckSelectorMove();
				// Confirm is the menu A on a controller and the A key otherwise. In the sell modes
				// it always plays the select cue, even when nothing sellable is under the cursor.
				if (Input.UsingController && Input.A_Menu_Pressed() || !Input.UsingController && Input.A_Button_Pressed())
				{
					Game1.playSoundCue("menu_select");
					// A sale needs the cursor on an owned slot holding a fish; otherwise the press
					// does nothing more.
					if (this.selectedInt < Game1.player.Ingredients.Count && this.selectedInt > -1 && EquipableItem.IsFish(Game1.player.Ingredients[this.selectedInt]))
					{
						// A fish sells for 10 gold, or 30 the first time that species is sold (its
						// Fish_State still below 2). That sale sets the state to 2 and records the
						// species in fishNumber. E.g. selling Fish3 with Fish3_State 0 gives 30
						// and fishNumber 3; a second Fish3 gives 10 and fishNumber 0.
						int gold = 10;
						int fishNumber = 0;
						if (Game1.player.Ingredients[this.selectedInt] == EquipableItem.IngredientList.Fish1 && Game1.Globals.Fish1_State < 2)
						{
							gold = 30;
							Game1.Globals.Fish1_State =  2;
							fishNumber = 1;
						}
						if (Game1.player.Ingredients[this.selectedInt] == EquipableItem.IngredientList.Fish2 && Game1.Globals.Fish2_State < 2)
						{
							gold = 30;
							Game1.Globals.Fish2_State =  2;
							fishNumber = 2;
						}
						if (Game1.player.Ingredients[this.selectedInt] == EquipableItem.IngredientList.Fish3 && Game1.Globals.Fish3_State < 2)
						{
							gold = 30;
							Game1.Globals.Fish3_State =  2;
							fishNumber = 3;
						}
						if (Game1.player.Ingredients[this.selectedInt] == EquipableItem.IngredientList.Fish4 && Game1.Globals.Fish4_State < 2)
						{
							gold = 30;
							Game1.Globals.Fish4_State =  2;
							fishNumber = 4;
						}
						if (Game1.player.Ingredients[this.selectedInt] == EquipableItem.IngredientList.Fish5 && Game1.Globals.Fish5_State < 2)
						{
							gold = 30;
							Game1.Globals.Fish5_State =  2;
							fishNumber = 5;
						}
						if (Game1.player.Ingredients[this.selectedInt] == EquipableItem.IngredientList.Fish6 && Game1.Globals.Fish6_State < 2)
						{
							gold = 30;
							Game1.Globals.Fish6_State =  2;
							fishNumber = 6;
						}
						if (Game1.player.Ingredients[this.selectedInt] == EquipableItem.IngredientList.Fish7 && Game1.Globals.Fish7_State < 2)
						{
							gold = 30;
							Game1.Globals.Fish7_State =  2;
							fishNumber = 7;
						}
						if (Game1.player.Ingredients[this.selectedInt] == EquipableItem.IngredientList.Fish8 && Game1.Globals.Fish8_State < 2)
						{
							gold = 30;
							Game1.Globals.Fish8_State =  2;
							fishNumber = 8;
						}
						if (Game1.player.Ingredients[this.selectedInt] == EquipableItem.IngredientList.Fish9 && Game1.Globals.Fish9_State < 2)
						{
							gold = 30;
							Game1.Globals.Fish9_State =  2;
							fishNumber = 9;
						}
						if (Game1.player.Ingredients[this.selectedInt] == EquipableItem.IngredientList.Fish10 && Game1.Globals.Fish10_State < 2)
						{
							gold = 30;
							Game1.Globals.Fish10_State =  2;
							fishNumber = 10;
						}
						// The achievement is checked only on a first-time (30 gold) sale, and only
						// when every species' state is exactly 2.
						if (gold == 30 && Game1.Globals.Fish1_State == 2 && Game1.Globals.Fish2_State == 2 && Game1.Globals.Fish3_State == 2 && Game1.Globals.Fish4_State == 2 && Game1.Globals.Fish5_State == 2 && Game1.Globals.Fish6_State == 2 && Game1.Globals.Fish7_State == 2 && Game1.Globals.Fish8_State == 2 && Game1.Globals.Fish9_State == 2 && Game1.Globals.Fish10_State == 2)
						{
							Game1.Achievementer.CheckAchievment(19);
						}
						// On a first sale the level's display tile for that species is shifted
						// 2000 units right. With fishNumber 0 no name matches and nothing moves.
						foreach (AnimTile tile in Game1.CurrentLevel.Animations)
						{
							if (tile.name == "jungles/fish1-15x14x1" && fishNumber == 1)
							{
								tile.position.X += 2000f;
							}
							else if (tile.name == "jungles/fish2-18x12x1" && fishNumber == 2)
							{
								tile.position.X += 2000f;
							}
							else if (tile.name == "jungles/fish3-17x11x1" && fishNumber == 3)
							{
								tile.position.X += 2000f;
							}
							else if (tile.name == "jungles/fish4-11x10x1" && fishNumber == 4)
							{
								tile.position.X += 2000f;
							}
							else if (tile.name == "jungles/fish5-13x9x1" && fishNumber == 5)
							{
								tile.position.X += 2000f;
							}
							else if (tile.name == "jungles/fish6-18x13x1" && fishNumber == 6)
							{
								tile.position.X += 2000f;
							}
							else if (tile.name == "jungles/fish7-14x10x1" && fishNumber == 7)
							{
								tile.position.X += 2000f;
							}
							else if (tile.name == "jungles/fish8-12x10x1" && fishNumber == 8)
							{
								tile.position.X += 2000f;
							}
							else if (tile.name == "jungles/fish9-13x16x1" && fishNumber == 9)
							{
								tile.position.X += 2000f;
							}
							else if (tile.name == "jungles/fish10-17x16x1" && fishNumber == 10)
							{
								tile.position.X += 2000f;
							}
						}
						// Gold is added before the item is removed, and Ingredients[selectedInt]
						// is read before RemoveIngredient runs, so it still names the fish being
						// sold. The cursor is not re-clamped here; the range checks in the sell
						// test and in Draw cover an index left past the end.
						Game1.player.ChangeGoldAmount(gold);
						Game1.player.RemoveIngredient(Game1.player.Ingredients[this.selectedInt], 1);
						return;
					}
				}
			}
			else if (this.menuState == AlchemyStation.MenuStates.SellFlowers)
			{
				this.CheckSelectorMove();
				if (Input.UsingController && Input.A_Menu_Pressed() || !Input.UsingController && Input.A_Button_Pressed())
				{
					Game1.playSoundCue("menu_select");
					// Same pattern as fish, but keyed on SoldFlowers: 20 gold for a kind not yet
					// in the list, 2 after that. Each kind is added once, so the list counts
					// distinct kinds. Achievement 20 is checked on the sale that brings it to
					// exactly 16.
					if (this.selectedInt < Game1.player.Ingredients.Count && this.selectedInt > -1 && EquipableItem.IsFlower(Game1.player.Ingredients[this.selectedInt]))
					{
						int flowerGold = 2;
						if (!Game1.Globals.SoldFlowers.Contains(Game1.player.Ingredients[this.selectedInt]))
						{
							flowerGold = 20;
							Game1.Globals.SoldFlowers.Add(Game1.player.Ingredients[this.selectedInt]);
							if (Game1.Globals.SoldFlowers.Count == 16)
							{
								Game1.Achievementer.CheckAchievment(20);
							}
						}
						if (flowerGold == 20)
						{
							// Each comparison reads Ingredients[selectedInt], which still holds
							// the sold flower because removal happens after this loop.
							foreach (AnimTile tile in Game1.CurrentLevel.Animations)
							{
								if (tile.name == "flowers/flower1-16x16x1" && Game1.player.Ingredients[this.selectedInt] == EquipableItem.IngredientList.Bellflower)
								{
									tile.position.X += 2000f;
								}
								else if (tile.name == "flowers/flower2-16x16x1" && Game1.player.Ingredients[this.selectedInt] == EquipableItem.IngredientList.Lily)
								{
									tile.position.X += 2000f;
								}
								else if (tile.name == "flowers/flower3-16x16x1" && Game1.player.Ingredients[this.selectedInt] == EquipableItem.IngredientList.Poinsettia)
								{
									tile.position.X += 2000f;
								}
								else if (tile.name == "flowers/flower4-16x16x1" && Game1.player.Ingredients[this.selectedInt] == EquipableItem.IngredientList.MoonFlower)
								{
									tile.position.X += 2000f;
								}
								else if (tile.name == "flowers/flower5-16x16x1" && Game1.player.Ingredients[this.selectedInt] == EquipableItem.IngredientList.Tulip)
								{
									tile.position.X += 2000f;
								}
								else if (tile.name == "flowers/flower6-16x16x1" && Game1.player.Ingredients[this.selectedInt] == EquipableItem.IngredientList.Willow)
								{
									tile.position.X += 2000f;
								}
								else if (tile.name == "flowers/flower7-16x16x1" && Game1.player.Ingredients[this.selectedInt] == EquipableItem.IngredientList.Skyblossom)
								{
									tile.position.X += 2000f;
								}
								else if (tile.name == "flowers/flower8-16x16x1" && Game1.player.Ingredients[this.selectedInt] == EquipableItem.IngredientList.CanyonWisp)
								{
									tile.position.X += 2000f;
								}
								else if (tile.name == "flowers/flower9-16x16x1" && Game1.player.Ingredients[this.selectedInt] == EquipableItem.IngredientList.Chrysanthemum)
								{
									tile.position.X += 2000f;
								}
								else if (tile.name == "flowers/flower10-16x16x1" && Game1.player.Ingredients[this.selectedInt] == EquipableItem.IngredientList.Aster)
								{
									tile.position.X += 2000f;
								}
								else if (tile.name == "flowers/flower11-16x16x1" && Game1.player.Ingredients[this.selectedInt] == EquipableItem.IngredientList.Sunkiss)
								{
									tile.position.X += 2000f;
								}
								else if (tile.name == "flowers/flower12-16x16x1" && Game1.player.Ingredients[this.selectedInt] == EquipableItem.IngredientList.DesertPuff)
								{
									tile.position.X += 2000f;
								}
								else if (tile.name == "flowers/flower13-16x16x1" && Game1.player.Ingredients[this.selectedInt] == EquipableItem.IngredientList.WaterDrop)
								{
									tile.position.X += 2000f;
								}
								else if (tile.name == "flowers/flower14-16x16x1" && Game1.player.Ingredients[this.selectedInt] == EquipableItem.IngredientList.FlameTongue)
								{
									tile.position.X += 2000f;
								}
								else if (tile.name == "flowers/flower15-16x16x1" && Game1.player.Ingredients[this.selectedInt] == EquipableItem.IngredientList.CactusRose)
								{
									tile.position.X += 2000f;
								}
								else if (tile.name == "flowers/flower16-16x16x1" && Game1.player.Ingredients[this.selectedInt] == EquipableItem.IngredientList.Daisy)
								{
									tile.position.X += 2000f;
								}
							}
						}
						Game1.player.ChangeGoldAmount(flowerGold);
						Game1.player.RemoveIngredient(Game1.player.Ingredients[this.selectedInt], 1);
						return;
					}
				}
			}
			else
			{
				// Alchemy frame animation. After more than 120 ms, timer resets to 0 and drops any
				// overshoot, and frame wraps from 10 back to 0.
				this.timer += gameTime.ElapsedGameTime.Milliseconds;
				if (this.timer > 120)
				{
					this.timer = 0;
					this.frame++;
					if (this.frame > 10)
					{
						this.frame = 0;
					}
				}
				// Navigation happens only while BrewState is 0.
				if (this.BrewState == 0)
				{
					if (Input.PressedUp())
					{
						this.oneSecondTimer = 0;
						// In the recipe panel, Up moves from the second row (5 to 9) to the first
						// and does nothing on the first row.
						if (this.selectingPotions)
						{
							if (this.selectedInt >= 5)
							{
								this.selectedInt -= 5;
							}
						}
						else
						{
							// In the grid, Up moves one row back, clamped at 0, and these checks
							// scroll so the cursor's row becomes the top visible row. E.g. with
							// itemsStartRow 3 (slots 15 to 39), moving the cursor from 17 to 12
							// makes the <= 14 test set itemsStartRow to 2, and the later tests no
							// longer match.
							this.selectedInt -= 5;
							if (this.selectedInt < 0)
							{
								this.selectedInt = 0;
							}
							Game1.playSoundCue("menu_switch");
							if (this.selectedInt <= 4 && this.itemsStartRow > 0)
							{
								this.itemsStartRow = 0;
							}
							if (this.selectedInt <= 9 && this.itemsStartRow > 1)
							{
								this.itemsStartRow = 1;
							}
							if (this.selectedInt <= 14 && this.itemsStartRow > 2)
							{
								this.itemsStartRow = 2;
							}
							if (this.selectedInt <= 19 && this.itemsStartRow > 3)
							{
								this.itemsStartRow = 3;
							}
							if (this.selectedInt <= 24 && this.itemsStartRow > 4)
							{
								this.itemsStartRow = 4;
							}
							if (this.selectedInt <= 29 && this.itemsStartRow > 5)
							{
								this.itemsStartRow = 5;
							}
							if (this.selectedInt <= 34 && this.itemsStartRow > 6)
							{
								this.itemsStartRow = 6;
							}
							if (this.selectedInt <= 39 && this.itemsStartRow > 7)
							{
								this.itemsStartRow = 7;
							}
						}
					}
					if (Input.PressedDown())
					{
						this.oneSecondTimer = 0;
						if (this.selectingPotions)
						{
							// Down moves from the first recipe row to the second; the clamp after
							// the arrow keys pulls it back if that potion is not learned.
							if (this.selectedInt < 5)
							{
								this.selectedInt += 5;
							}
						}
						else
						{
							// Down moves one row on, clamped to the last ingredient, then scrolls
							// so the cursor's row is the bottom visible row. E.g. with
							// itemsStartRow 0 and 40 ingredients, moving from 23 to 28 makes the >
							// 24 test set itemsStartRow to 1, showing slots 5 to 29. With no
							// ingredients the clamp gives -1, which the check after the arrow keys
							// turns back into 0.
							this.selectedInt += 5;
							if (this.selectedInt > Game1.player.Ingredients.Count - 1)
							{
								this.selectedInt = Game1.player.Ingredients.Count - 1;
							}
							Game1.playSoundCue("menu_switch");
							if (this.selectedInt > 24 && this.itemsStartRow < 1)
							{
								this.itemsStartRow = 1;
							}
							if (this.selectedInt > 29 && this.itemsStartRow < 2)
							{
								this.itemsStartRow = 2;
							}
							if (this.selectedInt > 34 && this.itemsStartRow < 3)
							{
								this.itemsStartRow = 3;
							}
							if (this.selectedInt > 39 && this.itemsStartRow < 4)
							{
								this.itemsStartRow = 4;
							}
							if (this.selectedInt > 44 && this.itemsStartRow < 5)
							{
								this.itemsStartRow = 5;
							}
							if (this.selectedInt > 49 && this.itemsStartRow < 6)
							{
								this.itemsStartRow = 6;
							}
							if (this.selectedInt > 54 && this.itemsStartRow < 7)
							{
								this.itemsStartRow = 7;
							}
						}
					}
					if (Input.PressedRight())
					{
						this.oneSecondTimer = 0;
						this.selectedInt++;
						if (this.selectingPotions)
						{
							// In the recipe panel, Right wraps from 9 to 0; the later clamp to the
							// learned count may then pull it lower.
							if (this.selectedInt > 9)
							{
								this.selectedInt = 0;
							}
						}
						else if (this.selectedInt == 5 || this.selectedInt == 10 || this.selectedInt == 15 || this.selectedInt == 20 || this.selectedInt == 25 || this.selectedInt == 30 || this.selectedInt == 35 || this.selectedInt == 40 || this.selectedInt == 45 || this.selectedInt > Game1.player.Ingredients.Count - 1)
						{
							// Stepping right off the end of a grid row (the cursor landing on 5,
							// 10 and so on up to 45) or past the last ingredient moves the cursor
							// into the recipe panel at slot 0. The staged ingredients are handed
							// back first, so the recipe path starts with nothing staged.
							this.selectingPotions = true;
							while (ingredients.Count > 0) {
								Game1.player.GiveIngredient(this.ingredients[this.ingredients.Count - 1], 1, false);
								this.ingredients.RemoveAt(this.ingredients.Count - 1);
							}
							this.selectedInt = 0;
						}
						else if (this.selectedInt > Game1.player.Ingredients.Count - 1)
						{
							this.selectedInt = Game1.player.Ingredients.Count - 1;
						}
						Game1.playSoundCue("menu_switch");
					}
					if (Input.PressedLeft())
					{
						this.oneSecondTimer = 0;
						this.selectedInt--;
						if (this.selectingPotions)
						{
							// Left from the first slot of either recipe row (0 becomes -1, 5
							// becomes 4) leaves the panel for the grid. It lands at itemsStartRow
							// * 5 + 14, the last column of the middle visible row, clamped to the
							// last ingredient. E.g. itemsStartRow 1 puts the cursor on 19.
							if (this.selectedInt < 0 || this.selectedInt == 4)
							{
								this.selectingPotions = false;
								this.selectedInt = this.itemsStartRow * 5 + 14;
								if (this.selectedInt > Game1.player.Ingredients.Count - 1)
								{
									this.selectedInt = Game1.player.Ingredients.Count - 1;
								}
							}
						}
						else
						{
							// In the grid, Left steps back one slot, wrapping to the end of the
							// previous row and clamped at 0. It uses the same scroll-up rules as
							// Up.
							if (this.selectedInt < 0)
							{
								this.selectedInt = 0;
							}
							if (this.selectedInt <= 4 && this.itemsStartRow > 0)
							{
								this.itemsStartRow = 0;
							}
							if (this.selectedInt <= 9 && this.itemsStartRow > 1)
							{
								this.itemsStartRow = 1;
							}
							if (this.selectedInt <= 14 && this.itemsStartRow > 2)
							{
								this.itemsStartRow = 2;
							}
							if (this.selectedInt <= 19 && this.itemsStartRow > 3)
							{
								this.itemsStartRow = 3;
							}
							if (this.selectedInt <= 24 && this.itemsStartRow > 4)
							{
								this.itemsStartRow = 4;
							}
							if (this.selectedInt <= 29 && this.itemsStartRow > 5)
							{
								this.itemsStartRow = 5;
							}
							if (this.selectedInt <= 34 && this.itemsStartRow > 6)
							{
								this.itemsStartRow = 6;
							}
							if (this.selectedInt <= 39 && this.itemsStartRow > 7)
							{
								this.itemsStartRow = 7;
							}
						}
						Game1.playSoundCue("menu_switch");
					}
					// With no ingredients every grid clamp can leave -1, so the cursor is forced
					// back to 0.
					if (!this.selectingPotions && Game1.player.Ingredients.Count < 1)
					{
						this.selectedInt = 0;
					}
					// The recipe cursor is clamped to the learned potions. With none learned,
					// Count - 1 is -1 and the second test lifts it to 0.
					if (this.selectingPotions)
					{
						if (this.selectedInt > Game1.Globals.Learned_Potions.Count - 1)
						{
							this.selectedInt = Game1.Globals.Learned_Potions.Count - 1;
						}
						if (this.selectedInt < 0)
						{
							this.selectedInt = 0;
						}
					}
				}
				if (this.selectingPotions)
				{
					this.canMakePotion = false;
					// The one-element default marks 'no recipe'. It stays when no learned potion
					// is under the cursor, and the Length < 4 test below then refuses the brew.
					int[] recipe =
					{
						8
					};
					if (this.selectedInt < Game1.Globals.Learned_Potions.Count)
					{
						// ReturnRecipe's values index Items_Count and are cast to IngredientList
						// below, so they are ingredient ids; only the first four are used.
						recipe = Game1.Globals.ReturnRecipe(Game1.Globals.Learned_Potions[this.selectedInt]);
						if (Game1.player.Items_Count[recipe[0]] > 0 && Game1.player.Items_Count[recipe[1]] > 0 && Game1.player.Items_Count[recipe[2]] > 0 && Game1.player.Items_Count[recipe[3]] > 0)
						{
							this.canMakePotion = true;
						}
					}
					if (Input.UsingController && Input.A_Menu_Pressed() || !Input.UsingController && Input.A_Button_Pressed())
					{
						// Every refusal plays the same cue, and a missing empty jar also pulses
						// the jar icon through emptyJarScale.
						if (!this.canMakePotion || recipe.Length < 4)
						{
							Game1.playSoundCue("blank157");
						}
						else if (!Game1.player.Inventory.Contains(EquipableItem.ItemList.Jar_Empty))
						{
							Game1.playSoundCue("blank157");
							this.emptyJarScale = 4f;
							this.tweener.Tween(this, new
							{
								emptyJarScale = 4.5f
							}, 0.25f, 0f).Repeat(1).Reflect();
						}
						else
						{
							Game1.playSoundCue("menu_select");
							// Takes one of each of the four ingredients. A kind leaves the
							// Ingredients list when its count is about to drop from 1 to 0, the
							// count is decremented, and the id is staged. TryMakePotion then
							// passes the four to the pot.
							for (int i = 0; i < 4; i++)
							{
								if (Game1.player.Items_Count[recipe[i]] < 2)
								{
									Game1.player.Ingredients.Remove((EquipableItem.IngredientList)recipe[i]);
								}
								Game1.player.Items_Count[recipe[i]]--;
								this.ingredients.Add((EquipableItem.IngredientList)recipe[i]);
							}
							this.TryMakePotion();
						}
					}
				}
				if (this.BrewState == 0 && !this.selectingPotions)
				{
					if (Input.UsingController && Input.A_Menu_Pressed() || !Input.UsingController && Input.A_Button_Pressed())
					{
						// Staging needs an owned ingredient, or four already staged for the brew
						// branch. selectedInt is read only in the staging branch, and the first
						// test guarantees at least one ingredient is owned there.
						if (Game1.player.Ingredients.Count >= 1 || this.ingredients.Count >= 4)
						{
							if (this.ingredients.Count < 4)
							{
								if (this.ForceHealthPotion)
								{
									// Under ForceHealthPotion the selected ingredient is staged
									// only if it is one of the four allowed kinds and none of that
									// kind is staged yet; any other press is ignored.
									if (Game1.player.Ingredients[this.selectedInt] == EquipableItem.IngredientList.Apple && this.IngredientsHowMany(EquipableItem.IngredientList.Apple) < 1 || (Game1.player.Ingredients[this.selectedInt] == EquipableItem.IngredientList.Tulip && this.IngredientsHowMany(EquipableItem.IngredientList.Tulip) < 1 || (Game1.player.Ingredients[this.selectedInt] == EquipableItem.IngredientList.Mushroom && this.IngredientsHowMany(EquipableItem.IngredientList.Mushroom) < 1 || (Game1.player.Ingredients[this.selectedInt] == EquipableItem.IngredientList.Clover && this.IngredientsHowMany(EquipableItem.IngredientList.Clover) < 1))))
									{
										this.ingredients.Add(Game1.player.Ingredients[this.selectedInt]);
										// Resetting the blink timer when the fourth item lands
										// restarts the Brew label's white and grey cycle from its
										// white half.
										if (this.ingredients.Count == 4)
										{
											this.oneSecondTimer = 0;
										}
										Game1.player.RemoveIngredient(Game1.player.Ingredients[this.selectedInt], 1);
									}
								}
								else
								{
									this.ingredients.Add(Game1.player.Ingredients[this.selectedInt]);
									if (this.ingredients.Count == 4)
									{
										this.oneSecondTimer = 0;
									}
									Game1.player.RemoveIngredient(Game1.player.Ingredients[this.selectedInt], 1);
								}
								// Staging the last of an ingredient drops it from the grid, so the
								// cursor moves back onto the last one owned.
								if (this.selectedInt > Game1.player.Ingredients.Count - 1)
								{
									this.selectedInt = Game1.player.Ingredients.Count - 1;
								}
							}
							else if (!Game1.player.Inventory.Contains(EquipableItem.ItemList.Jar_Empty))
							{
								// With four staged and no empty jar, the brew is refused with a
								// pulse toward 4.4. Otherwise TryMakePotion takes the staged list.
								Game1.playSoundCue("menu_deselect");
								this.emptyJarScale = 4f;
								this.tweener.Tween(this, new
								{
									emptyJarScale = 4.4f
								}, 0.25f, 0f).Repeat(1).Reflect();
							}
							else
							{
								Game1.playSoundCue("menu_select");
								this.TryMakePotion();
							}
						}
					}
					// Controller X or keyboard B returns the most recently staged ingredient to
					// the player.
					if (Input.UsingController && Input.IsButtonPressed(Buttons.X) || !Input.UsingController && Input.B_Button_Pressed())
					{
						if (this.ingredients.Count > 0)
						{
							Game1.player.GiveIngredient(this.ingredients[this.ingredients.Count - 1], 1, false);
							this.ingredients.RemoveAt(this.ingredients.Count - 1);
							Game1.playSoundCue("menu_deselect");
						}
					}
				}
			}
		}

		/// <summary>
		/// Draws one frame of the menu from the fields Update maintains, in layers: dimming
		/// overlay, panel, title, ingredient grid with scroll arrows, and the name box. In the sell
		/// modes it then draws the price and prompts; in Alchemy it draws the recipe panel, pot
		/// row, jar count and prompts.
		/// </summary>
		public void Draw(SpriteBatch spriteBatch)
		{
			string text = "";
			// Game1.square, stretched over the whole screen at 50% black, dims the game behind the
			// menu.
			spriteBatch.Draw(Game1.square, new Vector2(0f, 0f), new Rectangle(0, 0, Game1.ScreenWidth, Game1.ScreenHeight), Color.Black * 0.5f, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
			// The 238 by 158 panel art, drawn at scale 4, covers 952 by 632 inside the 960 by 640
			// area set by leftCorner.
			spriteBatch.Draw(Game1.masterTileset, this.leftCorner + new Vector2(8f, 4f), new Rectangle(1566, 644, 238, 158), Color.White, 0f, Vector2.Zero, 4f, SpriteEffects.None, 0f);
			if (this.menuState == AlchemyStation.MenuStates.SellFish || this.menuState == AlchemyStation.MenuStates.SellFlowers)
			{
				spriteBatch.Draw(Game1.masterTileset, this.leftCorner + new Vector2(112f, 68f), new Rectangle(20, 624, 20, 20), Color.White, 0f, new Vector2(10f), 4f, SpriteEffects.None, 0f);
				// The displayed gold subtracts Game1.Gui.SubtractGold from the player's total.
				int shownGold = Game1.player.Gold - Game1.Gui.SubtractGold;
				spriteBatch.DrawString(Game1.fontPS18, shownGold.ToString(), this.leftCorner + new Vector2(148f, 60f), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
				if (this.menuState == AlchemyStation.MenuStates.SellFish)
				{
					text = "Sell Fish";
				}
				else if (this.menuState == AlchemyStation.MenuStates.SellFlowers)
				{
					text = "Sell Flowers";
				}
			}
			else
			{
				text = "Alchemy";
			}
			// Titles are written in English and translated at draw time for any other language.
			if (Game1.Language != Game1.Languages.English)
			{
				text = TranslationLibrary.translate(text);
			}
			// The title is centred on x 480, half the panel width, plus 6; e.g. a 200-wide title
			// starts at 386. Japanese, and translated sell titles, use different fonts and
			// heights.
			if (Game1.Language == Game1.Languages.Japanese)
			{
				spriteBatch.DrawString(Game1.fontPS18, text, this.leftCorner + new Vector2((float)(480 - (int)(Game1.fontPS18.MeasureString(text).X / 2f) + 6), 45f), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
			}
			else if (Game1.Language != Game1.Languages.English && (this.menuState == AlchemyStation.MenuStates.SellFish || this.menuState == AlchemyStation.MenuStates.SellFlowers))
			{
				spriteBatch.DrawString(Game1.fontPS12, text, this.leftCorner + new Vector2((float)(480 - (int)(Game1.fontPS12.MeasureString(text).X / 2f) + 6), 54f), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
			}
			else
			{
				spriteBatch.DrawString(Game1.fontPS18, text, this.leftCorner + new Vector2((float)(480 - (int)(Game1.fontPS18.MeasureString(text).X / 2f) + 6), 50f), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
			}
			// Grid cells are centred 88 apart across and 80 down from (104, 188), five by five,
			// starting at row itemsStartRow. slot is the absolute index into Ingredients, e.g.
			// with itemsStartRow 2, the second visible row and third column give slot 3 * 5 + 2 =
			// 17.
			int left = 104;
			int top = 188;
			for (int i = this.itemsStartRow; i < this.itemsStartRow + 5; i++)
			{
				for (int j = 0; j < 5; j++)
				{
					int slot = i * 5 + j;
					int row = i - this.itemsStartRow;
					spriteBatch.Draw(Game1.masterTileset, this.leftCorner + new Vector2((float)(left + j * 88), (float)(top + row * 80)), new Rectangle(400, 272, 22, 20), Color.White, 0f, new Vector2(11f, 10f), 4f, SpriteEffects.None, 0f);
					// The cursor frame shows only in the first 500 ms of each blink cycle, and
					// never while the cursor is in the recipe panel.
					if (slot == this.selectedInt && this.oneSecondTimer < 500 && !this.selectingPotions)
					{
						spriteBatch.Draw(Game1.masterTileset, this.leftCorner + new Vector2((float)(left + j * 88), (float)(top + row * 80)), new Rectangle(400, 294, 22, 20), Color.White, 0f, new Vector2(11f, 10f), 4f, SpriteEffects.None, 0f);
					}
					if (Game1.player.Ingredients.Count > 0 && slot < Game1.player.Ingredients.Count)
					{
						// Icons come from one strip at y 624, 20 pixels per ingredient id, so the
						// enum value picks the icon.
						spriteBatch.Draw(Game1.masterTileset, this.leftCorner + new Vector2((float)(left + j * 88), (float)(top + row * 80)), new Rectangle((int)Game1.player.Ingredients[slot] * 20, 624, 20, 20), Color.White, 0f, new Vector2(10f), 4f, SpriteEffects.None, 0f);
						// The icon is redrawn at 60% black over itself when the item can't be used
						// here: not a fish when selling fish, not a flower when selling flowers,
						// or not an allowed kind under ForceHealthPotion.
						if (this.menuState == AlchemyStation.MenuStates.SellFish && !EquipableItem.IsFish(Game1.player.Ingredients[slot]) || (this.menuState == AlchemyStation.MenuStates.SellFlowers && !EquipableItem.IsFlower(Game1.player.Ingredients[slot]) || (this.ForceHealthPotion && Game1.player.Ingredients[slot] != EquipableItem.IngredientList.Apple && Game1.player.Ingredients[slot] != EquipableItem.IngredientList.Tulip && Game1.player.Ingredients[slot] != EquipableItem.IngredientList.Mushroom && Game1.player.Ingredients[slot] != EquipableItem.IngredientList.Clover)))
						{
							spriteBatch.Draw(Game1.masterTileset, this.leftCorner + new Vector2((float)(left + j * 88), (float)(top + row * 80)), new Rectangle((int)Game1.player.Ingredients[slot] * 20, 624, 20, 20), Color.Black * 0.6f, 0f, new Vector2(10f), 4f, SpriteEffects.None, 0f);
						}
						// Counts come from Items_Count by ingredient id. Four black copies offset
						// 4 pixels left, right, up and down, then a white copy on top, give an
						// outlined number. Using the text size as the origin anchors its
						// bottom-right corner at the offset point.
						int count = Game1.player.Items_Count[(int)Game1.player.Ingredients[slot]];
						if (count != 0)
						{
							spriteBatch.DrawString(Game1.font0b, count.ToString(), this.leftCorner + new Vector2((float)(left + j * 88), (float)(top + row * 80)) + new Vector2(36f, 48f), Color.Black, 0f, Game1.font0b.MeasureString(count.ToString()), 2f, SpriteEffects.None, 0f);
							spriteBatch.DrawString(Game1.font0b, count.ToString(), this.leftCorner + new Vector2((float)(left + j * 88), (float)(top + row * 80)) + new Vector2(44f, 48f), Color.Black, 0f, Game1.font0b.MeasureString(count.ToString()), 2f, SpriteEffects.None, 0f);
							spriteBatch.DrawString(Game1.font0b, count.ToString(), this.leftCorner + new Vector2((float)(left + j * 88), (float)(top + row * 80)) + new Vector2(40f, 44f), Color.Black, 0f, Game1.font0b.MeasureString(count.ToString()), 2f, SpriteEffects.None, 0f);
							spriteBatch.DrawString(Game1.font0b, count.ToString(), this.leftCorner + new Vector2((float)(left + j * 88), (float)(top + row * 80)) + new Vector2(40f, 52f), Color.Black, 0f, Game1.font0b.MeasureString(count.ToString()), 2f, SpriteEffects.None, 0f);
							spriteBatch.DrawString(Game1.font0b, count.ToString(), this.leftCorner + new Vector2((float)(left + j * 88), (float)(top + row * 80)) + new Vector2(40f, 48f), Color.White, 0f, Game1.font0b.MeasureString(count.ToString()), 2f, SpriteEffects.None, 0f);
							// A translucent black copy over the white digits dims the counts of
							// unusable items to match their icons.
							if (this.menuState == AlchemyStation.MenuStates.SellFish && !EquipableItem.IsFish(Game1.player.Ingredients[slot]) || (this.menuState == AlchemyStation.MenuStates.SellFlowers && !EquipableItem.IsFlower(Game1.player.Ingredients[slot]) || (this.ForceHealthPotion && Game1.player.Ingredients[slot] != EquipableItem.IngredientList.Apple && Game1.player.Ingredients[slot] != EquipableItem.IngredientList.Tulip && Game1.player.Ingredients[slot] != EquipableItem.IngredientList.Mushroom && Game1.player.Ingredients[slot] != EquipableItem.IngredientList.Clover)))
							{
								spriteBatch.DrawString(Game1.font0b, count.ToString(), this.leftCorner + new Vector2((float)(left + j * 88), (float)(top + row * 80)) + new Vector2(40f, 48f), Color.Black * 0.5f, 0f, Game1.font0b.MeasureString(count.ToString()), 2f, SpriteEffects.None, 0f);
							}
						}
					}
				}
			}
			// The up arrow shows when the grid is scrolled. The down arrow shows when ingredients
			// remain below the view, e.g. itemsStartRow 0 with 26 ingredients gives 25 < 26.
			if (this.itemsStartRow > 0)
			{
				spriteBatch.Draw(Game1.masterTileset, this.leftCorner + new Vector2((float)(left - 44), (float)(top - 64)), new Rectangle(1264, 560, 110, 6), Color.White, 0f, Vector2.Zero, 4f, SpriteEffects.None, 0f);
			}
			if (this.itemsStartRow * 5 + 25 < Game1.player.Ingredients.Count)
			{
				spriteBatch.Draw(Game1.masterTileset, this.leftCorner + new Vector2((float)(left - 44), (float)(top - 64 + 428)), new Rectangle(1264, 567, 110, 6), Color.White, 0f, Vector2.Zero, 4f, SpriteEffects.None, 0f);
			}
			// The name box sits 16 pixels higher in Alchemy mode. It names the highlighted
			// ingredient or learned potion, or stays empty when the cursor is out of range.
			left = 520;
			top = 136;
			if (this.menuState == AlchemyStation.MenuStates.Alchemy)
			{
				top -= 16;
			}
			spriteBatch.Draw(Game1.masterTileset, this.leftCorner + new Vector2((float)left, (float)top), new Rectangle(320, 343, 94, 18), Color.White, 0f, Vector2.Zero, 4f, SpriteEffects.None, 0f);
			text = "";
			if (!this.selectingPotions)
			{
				if (this.selectedInt < Game1.player.Ingredients.Count && this.selectedInt > -1)
				{
					text = EquipableItem.ReturnIngredientName(Game1.player.Ingredients[this.selectedInt]);
				}
			}
			else if (this.selectedInt < Game1.Globals.Learned_Potions.Count && this.selectedInt > -1)
			{
				text = EquipableItem.ReturnItemName(Game1.Globals.Learned_Potions[this.selectedInt]);
			}
			if (Game1.Language != Game1.Languages.English)
			{
				text = TranslationLibrary.translate(text);
			}
			if (text != "")
			{
				if (Game1.Language == Game1.Languages.Japanese)
				{
					spriteBatch.DrawString(Game1.fontPS18, text, this.leftCorner + new Vector2((float)(left + 40), (float)(top + 32 - 8)), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
				}
				else if (text == "Soupe aux champignons" || text == "Elixir Fantasmagórico")
				{
					// Two specific translated names are drawn at 0.85 scale; all others are drawn
					// at full size.
					spriteBatch.DrawString(Game1.fontPS12, text, this.leftCorner + new Vector2((float)(left + 40), (float)(top + 32)), Color.White, 0f, Vector2.Zero, 0.85f, SpriteEffects.None, 0f);
				}
				else
				{
					spriteBatch.DrawString(Game1.fontPS12, text, this.leftCorner + new Vector2((float)(left + 40), (float)(top + 32)), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
				}
			}
			// The sell modes add a price box 80 pixels lower, with a gold icon.
			if (this.menuState == AlchemyStation.MenuStates.SellFish || this.menuState == AlchemyStation.MenuStates.SellFlowers)
			{
				top += 80;
				spriteBatch.Draw(Game1.masterTileset, this.leftCorner + new Vector2((float)left, (float)top), new Rectangle(320, 343, 94, 18), Color.White, 0f, Vector2.Zero, 4f, SpriteEffects.None, 0f);
				spriteBatch.Draw(Game1.masterTileset, this.leftCorner + new Vector2((float)(left + 70), (float)(top + 36)), new Rectangle(20, 624, 20, 20), Color.White, 0f, new Vector2(10f), 4f, SpriteEffects.None, 0f);
				if (this.selectedInt < Game1.player.Ingredients.Count && this.selectedInt > -1)
				{
					if (this.menuState == AlchemyStation.MenuStates.SellFish)
					{
						if (EquipableItem.IsFish(Game1.player.Ingredients[this.selectedInt]))
						{
							// Repeats Update's pricing without changing any state, so the shown
							// price is what selling this fish would pay. NEW! blinks beside
							// first-time prices.
							int fishPrice = 10;
							if (Game1.player.Ingredients[this.selectedInt] == EquipableItem.IngredientList.Fish1 && Game1.Globals.Fish1_State < 2)
							{
								fishPrice = 30;
							}
							if (Game1.player.Ingredients[this.selectedInt] == EquipableItem.IngredientList.Fish2 && Game1.Globals.Fish2_State < 2)
							{
								fishPrice = 30;
							}
							if (Game1.player.Ingredients[this.selectedInt] == EquipableItem.IngredientList.Fish3 && Game1.Globals.Fish3_State < 2)
							{
								fishPrice = 30;
							}
							if (Game1.player.Ingredients[this.selectedInt] == EquipableItem.IngredientList.Fish4 && Game1.Globals.Fish4_State < 2)
							{
								fishPrice = 30;
							}
							if (Game1.player.Ingredients[this.selectedInt] == EquipableItem.IngredientList.Fish5 && Game1.Globals.Fish5_State < 2)
							{
								fishPrice = 30;
							}
							if (Game1.player.Ingredients[this.selectedInt] == EquipableItem.IngredientList.Fish6 && Game1.Globals.Fish6_State < 2)
							{
								fishPrice = 30;
							}
							if (Game1.player.Ingredients[this.selectedInt] == EquipableItem.IngredientList.Fish7 && Game1.Globals.Fish7_State < 2)
							{
								fishPrice = 30;
							}
							if (Game1.player.Ingredients[this.selectedInt] == EquipableItem.IngredientList.Fish8 && Game1.Globals.Fish8_State < 2)
							{
								fishPrice = 30;
							}
							if (Game1.player.Ingredients[this.selectedInt] == EquipableItem.IngredientList.Fish9 && Game1.Globals.Fish9_State < 2)
							{
								fishPrice = 30;
							}
							if (Game1.player.Ingredients[this.selectedInt] == EquipableItem.IngredientList.Fish10 && Game1.Globals.Fish10_State < 2)
							{
								fishPrice = 30;
							}
							spriteBatch.DrawString(Game1.fontPS18, fishPrice.ToString(), this.leftCorner + new Vector2((float)(left + 110), (float)(top + 28)), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
							if (fishPrice == 30 && this.oneSecondTimer < 500)
							{
								text = "NEW!";
								if (Game1.Language != Game1.Languages.English)
								{
									text = TranslationLibrary.translate(text);
								}
								if (Game1.Language == Game1.Languages.Japanese)
								{
									spriteBatch.DrawString(Game1.fontPS18, text, this.leftCorner + new Vector2((float)(left + 212 - 12), (float)(top + 28 - 6)), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
								}
								else if (Game1.Language == Game1.Languages.French)
								{
									spriteBatch.DrawString(Game1.fontPS12, text, this.leftCorner + new Vector2((float)(left + 212 - 12), (float)(top + 28)), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
								}
								else
								{
									spriteBatch.DrawString(Game1.fontPS18, text, this.leftCorner + new Vector2((float)(left + 212), (float)(top + 28)), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
								}
							}
						}
					}
					else if (this.menuState == AlchemyStation.MenuStates.SellFlowers && EquipableItem.IsFlower(Game1.player.Ingredients[this.selectedInt]))
					{
						// Flowers get the same preview against SoldFlowers: 20 for an unsold kind,
						// 2 otherwise.
						int flowerPrice = 2;
						if (!Game1.Globals.SoldFlowers.Contains(Game1.player.Ingredients[this.selectedInt]))
						{
							flowerPrice = 20;
						}
						spriteBatch.DrawString(Game1.fontPS18, flowerPrice.ToString(), this.leftCorner + new Vector2((float)(left + 110), (float)(top + 28)), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
						if (flowerPrice == 20 && this.oneSecondTimer < 500)
						{
							text = "NEW!";
							if (Game1.Language != Game1.Languages.English)
							{
								text = TranslationLibrary.translate(text);
							}
							if (Game1.Language == Game1.Languages.Japanese)
							{
								spriteBatch.DrawString(Game1.fontPS18, text, this.leftCorner + new Vector2((float)(left + 212 - 12), (float)(top + 28 - 6)), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
							}
							else if (Game1.Language == Game1.Languages.French)
							{
								spriteBatch.DrawString(Game1.fontPS12, text, this.leftCorner + new Vector2((float)(left + 212 - 12), (float)(top + 28)), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
							}
							else
							{
								spriteBatch.DrawString(Game1.fontPS18, text, this.leftCorner + new Vector2((float)(left + 212), (float)(top + 28)), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
							}
						}
					}
				}
				// For controllers, the prompt glyph's tile row is 672 + ControllerButtonRow * 16
				// and its column is picked per action. The eastern layout swaps the 0 and 11
				// columns between confirm and close. On keyboard a key cap is drawn with the key's
				// name on it.
				Vector2 position = new Vector2(710f, 470f);
				if (Input.UsingController)
				{
					int buttonX = 0;
					if (Input.useEasternLayout)
					{
						buttonX += 11;
					}
					spriteBatch.Draw(Game1.masterTileset, this.leftCorner + position + new Vector2(4f, 2f), new Rectangle(buttonX, 672 + Game1.ControllerButtonRow * 16, 11, 12), Color.White, 0f, Vector2.Zero, 3f, SpriteEffects.None, 0f);
				}
				else
				{
					spriteBatch.Draw(Game1.masterTileset, this.leftCorner + position, new Rectangle(464, 101, 11, 11), Color.White, 0f, new Vector2(0f), 4f, SpriteEffects.None, 1f);
					string keyName = Game1.KeyName(Input.A_Key.ToString());
					// Names longer than one character are cut to their first character to fit the
					// key cap.
					if (keyName.Length > 1)
					{
						keyName = keyName.Substring(0, 1);
					}
					spriteBatch.DrawString(Game1.font0b, Game1.KeyName(keyName), this.leftCorner + position + new Vector2(18f, 18f) - Game1.font0b.MeasureString(keyName) / 2f, Color.Black, 0f, Vector2.Zero, 2f, SpriteEffects.None, 0f);
				}
				text = "Sell";
				if (Game1.Language != Game1.Languages.English)
				{
					text = TranslationLibrary.translate(text);
				}
				if (Game1.Language == Game1.Languages.Japanese)
				{
					spriteBatch.DrawString(Game1.fontPS18, text, this.leftCorner + position + new Vector2(54f, 7f), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
				}
				else
				{
					spriteBatch.DrawString(Game1.fontPS12, text, this.leftCorner + position + new Vector2(54f, 15f), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
				}
				// The Sell label is overdrawn at half black when the highlighted item can't be
				// sold in this mode.
				if (this.selectedInt < Game1.player.Ingredients.Count && this.selectedInt > -1 && (!EquipableItem.IsFish(Game1.player.Ingredients[this.selectedInt]) && this.menuState == AlchemyStation.MenuStates.SellFish || !EquipableItem.IsFlower(Game1.player.Ingredients[this.selectedInt]) && this.menuState == AlchemyStation.MenuStates.SellFlowers))
				{
					if (Game1.Language == Game1.Languages.Japanese)
					{
						spriteBatch.DrawString(Game1.fontPS18, text, this.leftCorner + position + new Vector2(54f, 7f), Color.Black * 0.5f, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
					}
					else
					{
						spriteBatch.DrawString(Game1.fontPS12, text, this.leftCorner + position + new Vector2(54f, 15f), Color.Black * 0.5f, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
					}
				}
				// The Close prompt sits 48 pixels below Sell. Both language paths return, so
				// nothing after this block runs in the sell modes.
				position.Y += 48f;
				if (Input.UsingController)
				{
					int buttonX = 0;
					buttonX += 11;
					if (Input.useEasternLayout)
					{
						buttonX -= 11;
					}
					spriteBatch.Draw(Game1.masterTileset, this.leftCorner + position + new Vector2(4f, 2f), new Rectangle(buttonX, 672 + Game1.ControllerButtonRow * 16, 11, 12), Color.White, 0f, Vector2.Zero, 3f, SpriteEffects.None, 0f);
				}
				else
				{
					spriteBatch.Draw(Game1.masterTileset, this.leftCorner + position, new Rectangle(464, 101, 11, 11), Color.White, 0f, new Vector2(0f), 4f, SpriteEffects.None, 1f);
					string keyName = Game1.KeyName(Input.C_Key.ToString());
					if (keyName.Length > 1)
					{
						keyName = keyName.Substring(0, 1);
					}
					spriteBatch.DrawString(Game1.font0b, Game1.KeyName(keyName), this.leftCorner + position + new Vector2(18f, 18f) - Game1.font0b.MeasureString(keyName) / 2f, Color.Black, 0f, Vector2.Zero, 2f, SpriteEffects.None, 0f);
				}
				text = "Close";
				if (Game1.Language != Game1.Languages.English)
				{
					text = TranslationLibrary.translate(text);
				}
				if (Game1.Language == Game1.Languages.Japanese)
				{
					spriteBatch.DrawString(Game1.fontPS18, text, this.leftCorner + position + new Vector2(54f, 7f), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
					return;
				}
				spriteBatch.DrawString(Game1.fontPS12, text, this.leftCorner + position + new Vector2(54f, 15f), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
				return;
			}
			else
			{
				// The recipe panel shows learned potions in two rows of five, 76 pixels apart.
				// Icons come from a 32-pixel strip at y 592, indexed by the potion's item id.
				left = 508;
				top = 184;
				spriteBatch.Draw(Game1.masterTileset, this.leftCorner + new Vector2((float)left, (float)top), new Rectangle(320, 366, 100, 54), Color.White, 0f, new Vector2(0f), 4f, SpriteEffects.None, 1f);
				text = "Recipes";
				if (Game1.Language != Game1.Languages.English)
				{
					text = TranslationLibrary.translate(text);
				}
				if (Game1.Language == Game1.Languages.Japanese)
				{
					spriteBatch.DrawString(Game1.fontPS18, text, this.leftCorner + new Vector2((float)(left + 140 + 28), (float)(top + 26 - 9)), new Color(229, 216, 128), 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
				}
				else
				{
					spriteBatch.DrawString(Game1.fontPS12, text, this.leftCorner + new Vector2((float)left + 200f - Game1.fontPS12.MeasureString(text).X * 0.5f, (float)(top + 26 - 2)), new Color(229, 216, 128), 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
				}
				left += 48;
				top += 92;
				for (int k = 0; k < 2; k++)
				{
					for (int l = 0; l < 5; l++)
					{
						int potionIndex = k * 5 + l;
						if (potionIndex < Game1.Globals.Learned_Potions.Count)
						{
							spriteBatch.Draw(Game1.masterTileset, this.leftCorner + new Vector2((float)(left + l * 76), (float)(top + k * 76 - 4)), new Rectangle((int)Game1.Globals.Learned_Potions[potionIndex] * 32, 592, 32, 32), Color.White, 0f, new Vector2(16f), 4f, SpriteEffects.None, 0f);
						}
						// Unlike the grid cursor, the recipe frame never disappears; it switches
						// between full and half opacity with the blink cycle.
						if (potionIndex == this.selectedInt && this.selectingPotions)
						{
							float alpha = 0.5f;
							if (this.oneSecondTimer < 500)
							{
								alpha = 1f;
							}
							spriteBatch.Draw(Game1.masterTileset, this.leftCorner + new Vector2((float)(left + l * 76), (float)(top + k * 76)), new Rectangle(470, 292, 22, 22), Color.White * alpha, 0f, new Vector2(11f, 11f), 4f, SpriteEffects.None, 1f);
						}
					}
				}
				left = 580;
				top = 446;
				spriteBatch.Draw(Game1.masterTileset, this.leftCorner + new Vector2((float)(left - 50), (float)(top - 42)), new Rectangle(464, 400, 82, 22), Color.White, 0f, new Vector2(0f), 4f, SpriteEffects.None, 0f);
				// Four pot slots 76 pixels apart, filled only while BrewState is 0. In the recipe
				// panel they show the highlighted recipe's ingredients and the player's count of
				// each; otherwise they show the staged ingredients.
				for (int m = 0; m < 4; m++)
				{
					if (this.BrewState == 0)
					{
						if (this.selectingPotions)
						{
							if (this.selectedInt < Game1.Globals.Learned_Potions.Count)
							{
								int[] recipe =
								{
									8
								};
								if (this.selectedInt < Game1.Globals.Learned_Potions.Count)
								{
									recipe = Game1.Globals.ReturnRecipe(Game1.Globals.Learned_Potions[this.selectedInt]);
								}
								if (recipe.Length > 3)
								{
									spriteBatch.Draw(Game1.masterTileset, this.leftCorner + new Vector2((float)(left - 2 + m * 76), (float)(top - 2)), new Rectangle(recipe[m] * 20, 624, 20, 20), Color.White, 0f, new Vector2(10f), 4f, SpriteEffects.None, 0f);
									int owned = Game1.player.Items_Count[recipe[m]];
									spriteBatch.DrawString(Game1.font0b, owned.ToString(), this.leftCorner + new Vector2((float)(left + m * 76), (float)top) + new Vector2(36f, 48f), Color.Black, 0f, Game1.font0b.MeasureString(owned.ToString()), 2f, SpriteEffects.None, 0f);
									spriteBatch.DrawString(Game1.font0b, owned.ToString(), this.leftCorner + new Vector2((float)(left + m * 76), (float)top) + new Vector2(44f, 48f), Color.Black, 0f, Game1.font0b.MeasureString(owned.ToString()), 2f, SpriteEffects.None, 0f);
									spriteBatch.DrawString(Game1.font0b, owned.ToString(), this.leftCorner + new Vector2((float)(left + m * 76), (float)top) + new Vector2(40f, 44f), Color.Black, 0f, Game1.font0b.MeasureString(owned.ToString()), 2f, SpriteEffects.None, 0f);
									spriteBatch.DrawString(Game1.font0b, owned.ToString(), this.leftCorner + new Vector2((float)(left + m * 76), (float)top) + new Vector2(40f, 52f), Color.Black, 0f, Game1.font0b.MeasureString(owned.ToString()), 2f, SpriteEffects.None, 0f);
									spriteBatch.DrawString(Game1.font0b, owned.ToString(), this.leftCorner + new Vector2((float)(left + m * 76), (float)top) + new Vector2(40f, 48f), Color.White, 0f, Game1.font0b.MeasureString(owned.ToString()), 2f, SpriteEffects.None, 0f);
									// An ingredient the player has none of gets a red count and a
									// 30% dark overlay on its icon.
									if (owned == 0)
									{
										spriteBatch.DrawString(Game1.font0b, owned.ToString(), this.leftCorner + new Vector2((float)(left + m * 76), (float)top) + new Vector2(40f, 48f), Color.Red * 0.9f, 0f, Game1.font0b.MeasureString(owned.ToString()), 2f, SpriteEffects.None, 0f);
										spriteBatch.Draw(Game1.masterTileset, this.leftCorner + new Vector2((float)(left + m * 76), (float)top), new Rectangle(recipe[m] * 20, 624, 20, 20), Color.Black * 0.3f, 0f, new Vector2(10f), 4f, SpriteEffects.None, 0f);
									}
								}
							}
						}
						else if (m < this.ingredients.Count)
						{
							spriteBatch.Draw(Game1.masterTileset, this.leftCorner + new Vector2((float)(left - 2 + m * 76), (float)(top - 2)), new Rectangle((int)this.ingredients[m] * 20, 624, 20, 20), Color.White, 0f, new Vector2(10f), 4f, SpriteEffects.None, 0f);
						}
					}
				}
				left = 588;
				top = 532;
				spriteBatch.Draw(Game1.masterTileset, this.leftCorner + new Vector2((float)left, (float)top), new Rectangle(400, 272, 22, 20), Color.White, 0f, new Vector2(11f, 10f), 4f, SpriteEffects.None, 0f);
				// The jar icon is drawn at emptyJarScale, so the refusal pulse shows here. Empty
				// jars are then counted one Inventory entry at a time.
				spriteBatch.Draw(Game1.masterTileset, this.leftCorner + new Vector2((float)left, (float)top), new Rectangle(352, 592, 32, 32), Color.White, 0f, new Vector2(16f), this.emptyJarScale, SpriteEffects.None, 0f);
				int jarCount = 0;
				for (int n = 0; n < Game1.player.Inventory.Count; n++)
				{
					if (Game1.player.Inventory[n] == EquipableItem.ItemList.Jar_Empty)
					{
						jarCount++;
					}
				}
				spriteBatch.DrawString(Game1.font0b, jarCount.ToString(), this.leftCorner + new Vector2((float)left, (float)top) + new Vector2(36f, 48f), Color.Black, 0f, Game1.font0b.MeasureString(jarCount.ToString()), 2f, SpriteEffects.None, 0f);
				spriteBatch.DrawString(Game1.font0b, jarCount.ToString(), this.leftCorner + new Vector2((float)left, (float)top) + new Vector2(44f, 48f), Color.Black, 0f, Game1.font0b.MeasureString(jarCount.ToString()), 2f, SpriteEffects.None, 0f);
				spriteBatch.DrawString(Game1.font0b, jarCount.ToString(), this.leftCorner + new Vector2((float)left, (float)top) + new Vector2(40f, 44f), Color.Black, 0f, Game1.font0b.MeasureString(jarCount.ToString()), 2f, SpriteEffects.None, 0f);
				spriteBatch.DrawString(Game1.font0b, jarCount.ToString(), this.leftCorner + new Vector2((float)left, (float)top) + new Vector2(40f, 52f), Color.Black, 0f, Game1.font0b.MeasureString(jarCount.ToString()), 2f, SpriteEffects.None, 0f);
				spriteBatch.DrawString(Game1.font0b, jarCount.ToString(), this.leftCorner + new Vector2((float)left, (float)top) + new Vector2(40f, 48f), Color.White, 0f, Game1.font0b.MeasureString(jarCount.ToString()), 2f, SpriteEffects.None, 0f);
				Vector2 position = new Vector2(700f, 496f);
				if (Input.UsingController)
				{
					int buttonX = 0;
					if (Input.useEasternLayout)
					{
						buttonX += 11;
					}
					spriteBatch.Draw(Game1.masterTileset, this.leftCorner + position + new Vector2(4f, 2f), new Rectangle(buttonX, 672 + Game1.ControllerButtonRow * 16, 11, 12), Color.White, 0f, Vector2.Zero, 3f, SpriteEffects.None, 0f);
				}
				else
				{
					spriteBatch.Draw(Game1.masterTileset, this.leftCorner + position, new Rectangle(464, 101, 11, 11), Color.White, 0f, new Vector2(0f), 4f, SpriteEffects.None, 1f);
					string keyName = Game1.KeyName(Input.A_Key.ToString());
					if (keyName.Length > 1)
					{
						keyName = keyName.Substring(0, 1);
					}
					spriteBatch.DrawString(Game1.font0b, Game1.KeyName(keyName), this.leftCorner + position + new Vector2(18f, 18f) - Game1.font0b.MeasureString(keyName) / 2f, Color.Black, 0f, Vector2.Zero, 2f, SpriteEffects.None, 0f);
				}
				// The action label reads Add, or Brew when four are staged or the highlighted
				// recipe can be made. With four staged it turns grey for the part of each cycle
				// over 500 ms; for a makeable recipe it stays grey.
				text = "Add";
				Color white = Color.White;
				if (this.ingredients.Count > 3 || (this.selectingPotions && this.canMakePotion))
				{
					text = "Brew";
					if (this.ingredients.Count == 4 && this.oneSecondTimer > 500 && this.BrewState == 0 || (this.selectingPotions && this.canMakePotion))
					{
						white = new Color(200, 200, 200);
					}
				}
				if (Game1.Language != Game1.Languages.English)
				{
					text = TranslationLibrary.translate(text);
				}
				if (Game1.Language == Game1.Languages.Japanese)
				{
					spriteBatch.DrawString(Game1.fontPS18, text, this.leftCorner + position + new Vector2(54f, 7f), white, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
				}
				else
				{
					spriteBatch.DrawString(Game1.fontPS12, text, this.leftCorner + position + new Vector2(54f, 15f), white, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
				}
				// The Remove prompt appears only while something is staged, and on controllers it
				// uses the third glyph column.
				if (this.ingredients.Count > 0)
				{
					position.Y += 48f;
					if (Input.UsingController)
					{
						int buttonX = 22;
						spriteBatch.Draw(Game1.masterTileset, this.leftCorner + position + new Vector2(4f, 2f), new Rectangle(buttonX, 672 + Game1.ControllerButtonRow * 16, 11, 12), Color.White, 0f, Vector2.Zero, 3f, SpriteEffects.None, 0f);
					}
					else
					{
						spriteBatch.Draw(Game1.masterTileset, this.leftCorner + position, new Rectangle(464, 101, 11, 11), Color.White, 0f, new Vector2(0f), 4f, SpriteEffects.None, 1f);
						string keyName = Game1.KeyName(Input.B_Key.ToString());
						if (keyName.Length > 1)
						{
							keyName = keyName.Substring(0, 1);
						}
						spriteBatch.DrawString(Game1.font0b, Game1.KeyName(keyName), this.leftCorner + position + new Vector2(18f, 18f) - Game1.font0b.MeasureString(keyName) / 2f, Color.Black, 0f, Vector2.Zero, 2f, SpriteEffects.None, 0f);
					}
					text = "Remove";
					if (Game1.Language != Game1.Languages.English)
					{
						text = TranslationLibrary.translate(text);
					}
					if (Game1.Language == Game1.Languages.Japanese)
					{
						spriteBatch.DrawString(Game1.fontPS18, text, this.leftCorner + position + new Vector2(54f, 7f), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
						return;
					}
					spriteBatch.DrawString(Game1.fontPS12, text, this.leftCorner + position + new Vector2(54f, 15f), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
				}
				return;
			}
		}

		/// <summary>
		/// Starts a brew. It closes the menu, and for each AlchemyPot in the current level it
		/// replaces the pot's ingredient list with the staged ones, calls ThrowIngredients and
		/// takes controls away from the player. The staged list is cleared only after AddRange has
		/// copied its entries; clearing first would send the pot nothing. If the level has no
		/// AlchemyPot, the staged list is still cleared and nothing is given back.
		/// </summary>
		private void TryMakePotion()
		{
			this.IsOpen = false;
			foreach (LevelObject levelObject in Game1.CurrentLevel.LevelObjects)
			{
				if (levelObject is AlchemyPot)
				{
					((AlchemyPot)levelObject).ingredients.Clear();
					((AlchemyPot)levelObject).ingredients.AddRange(this.ingredients);
					((AlchemyPot)levelObject).ThrowIngredients();
					Game1.player.RemovePlayerControls = true;
				}
			}
			this.BrewState = 0;
			this.ingredients.Clear();
		}

		/// <summary>
		/// Grid navigation for the sell modes. Up, Down and Left work as in the Alchemy grid. Right
		/// only advances within the grid, clamped to the last ingredient, and scrolls down like
		/// Down. When nothing is owned, the clamps to Count - 1 leave -1, which the sell and draw
		/// code reject through their range checks.
		/// </summary>
		private void CheckSelectorMove()
		{
			if (Input.PressedUp())
			{
				this.oneSecondTimer = 0;
				this.selectedInt -= 5;
				if (this.selectedInt < 0)
				{
					this.selectedInt = 0;
				}
				Game1.playSoundCue("menu_switch");
				if (this.selectedInt <= 4 && this.itemsStartRow > 0)
				{
					this.itemsStartRow = 0;
				}
				if (this.selectedInt <= 9 && this.itemsStartRow > 1)
				{
					this.itemsStartRow = 1;
				}
				if (this.selectedInt <= 14 && this.itemsStartRow > 2)
				{
					this.itemsStartRow = 2;
				}
				if (this.selectedInt <= 19 && this.itemsStartRow > 3)
				{
					this.itemsStartRow = 3;
				}
				if (this.selectedInt <= 24 && this.itemsStartRow > 4)
				{
					this.itemsStartRow = 4;
				}
				if (this.selectedInt <= 29 && this.itemsStartRow > 5)
				{
					this.itemsStartRow = 5;
				}
				if (this.selectedInt <= 34 && this.itemsStartRow > 6)
				{
					this.itemsStartRow = 6;
				}
				if (this.selectedInt <= 39 && this.itemsStartRow > 7)
				{
					this.itemsStartRow = 7;
				}
			}
			if (Input.PressedDown())
			{
				this.oneSecondTimer = 0;
				this.selectedInt += 5;
				if (this.selectedInt > Game1.player.Ingredients.Count - 1)
				{
					this.selectedInt = Game1.player.Ingredients.Count - 1;
				}
				Game1.playSoundCue("menu_switch");
				if (this.selectedInt > 24 && this.itemsStartRow < 1)
				{
					this.itemsStartRow = 1;
				}
				if (this.selectedInt > 29 && this.itemsStartRow < 2)
				{
					this.itemsStartRow = 2;
				}
				if (this.selectedInt > 34 && this.itemsStartRow < 3)
				{
					this.itemsStartRow = 3;
				}
				if (this.selectedInt > 39 && this.itemsStartRow < 4)
				{
					this.itemsStartRow = 4;
				}
				if (this.selectedInt > 44 && this.itemsStartRow < 5)
				{
					this.itemsStartRow = 5;
				}
				if (this.selectedInt > 49 && this.itemsStartRow < 6)
				{
					this.itemsStartRow = 6;
				}
				if (this.selectedInt > 54 && this.itemsStartRow < 7)
				{
					this.itemsStartRow = 7;
				}
			}
			if (Input.PressedRight())
			{
				this.oneSecondTimer = 0;
				this.selectedInt++;
				// Example: with 30 ingredients and itemsStartRow 0, moving the cursor from 24 to
				// 25 makes the > 24 test scroll to row 1, so slots 5 to 29 are visible.
				if (this.selectedInt > Game1.player.Ingredients.Count - 1)
				{
					this.selectedInt = Game1.player.Ingredients.Count - 1;
				}
				Game1.playSoundCue("menu_switch");
				if (this.selectedInt > 24 && this.itemsStartRow < 1)
				{
					this.itemsStartRow = 1;
				}
				if (this.selectedInt > 29 && this.itemsStartRow < 2)
				{
					this.itemsStartRow = 2;
				}
				if (this.selectedInt > 34 && this.itemsStartRow < 3)
				{
					this.itemsStartRow = 3;
				}
				if (this.selectedInt > 39 && this.itemsStartRow < 4)
				{
					this.itemsStartRow = 4;
				}
				if (this.selectedInt > 44 && this.itemsStartRow < 5)
				{
					this.itemsStartRow = 5;
				}
				if (this.selectedInt > 49 && this.itemsStartRow < 6)
				{
					this.itemsStartRow = 6;
				}
				if (this.selectedInt > 54 && this.itemsStartRow < 7)
				{
					this.itemsStartRow = 7;
				}
			}
			if (Input.PressedLeft())
			{
				this.oneSecondTimer = 0;
				this.selectedInt--;
				if (this.selectedInt < 0)
				{
					this.selectedInt = 0;
				}
				Game1.playSoundCue("menu_switch");
				if (this.selectedInt <= 4 && this.itemsStartRow > 0)
				{
					this.itemsStartRow = 0;
				}
				if (this.selectedInt <= 9 && this.itemsStartRow > 1)
				{
					this.itemsStartRow = 1;
				}
				if (this.selectedInt <= 14 && this.itemsStartRow > 2)
				{
					this.itemsStartRow = 2;
				}
				if (this.selectedInt <= 19 && this.itemsStartRow > 3)
				{
					this.itemsStartRow = 3;
				}
				if (this.selectedInt <= 24 && this.itemsStartRow > 4)
				{
					this.itemsStartRow = 4;
				}
				if (this.selectedInt <= 29 && this.itemsStartRow > 5)
				{
					this.itemsStartRow = 5;
				}
				if (this.selectedInt <= 34 && this.itemsStartRow > 6)
				{
					this.itemsStartRow = 6;
				}
				if (this.selectedInt <= 39 && this.itemsStartRow > 7)
				{
					this.itemsStartRow = 7;
				}
			}
		}

		/// <summary>
		/// Counts how many of one kind are staged by scanning the list, which holds at most four
		/// entries. Staging under ForceHealthPotion uses it to allow one of each kind.
		/// </summary>
		public int IngredientsHowMany(EquipableItem.IngredientList ei)
		{
			int count = 0;
			for (int i = 0; i < this.ingredients.Count; i++)
			{
				if (this.ingredients[i] == ei)
				{
					count++;
				}
			}
			return count;
		}

		/// <summary>
		/// Draws text at scale 3 with a white outline: eight white copies 3 pixels off in each
		/// straight and diagonal direction, then the black text on top.
		/// </summary>
		private void DrawStringWithBorder(SpriteBatch spriteBatch, string text, Vector2 position)
		{
			spriteBatch.DrawString(Game1.font0b, text, position + new Vector2(3f, 0f), Color.White, 0f, Vector2.Zero, 3f, SpriteEffects.None, 0f);
			spriteBatch.DrawString(Game1.font0b, text, position + new Vector2(-3f, 0f), Color.White, 0f, Vector2.Zero, 3f, SpriteEffects.None, 0f);
			spriteBatch.DrawString(Game1.font0b, text, position + new Vector2(0f, 3f), Color.White, 0f, Vector2.Zero, 3f, SpriteEffects.None, 0f);
			spriteBatch.DrawString(Game1.font0b, text, position + new Vector2(0f, -3f), Color.White, 0f, Vector2.Zero, 3f, SpriteEffects.None, 0f);
			spriteBatch.DrawString(Game1.font0b, text, position + new Vector2(-3f, 3f), Color.White, 0f, Vector2.Zero, 3f, SpriteEffects.None, 0f);
			spriteBatch.DrawString(Game1.font0b, text, position + new Vector2(-3f, -3f), Color.White, 0f, Vector2.Zero, 3f, SpriteEffects.None, 0f);
			spriteBatch.DrawString(Game1.font0b, text, position + new Vector2(3f, -3f), Color.White, 0f, Vector2.Zero, 3f, SpriteEffects.None, 0f);
			spriteBatch.DrawString(Game1.font0b, text, position + new Vector2(3f, 3f), Color.White, 0f, Vector2.Zero, 3f, SpriteEffects.None, 0f);
			spriteBatch.DrawString(Game1.font0b, text, position, Color.Black, 0f, Vector2.Zero, 3f, SpriteEffects.None, 0f);
		}
	}
}
