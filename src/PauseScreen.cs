/*
 * Runs the in-game pause menu: PressedPause mutes effects, resets sub-menu cursors and frames the
 * map view, then Update reads input for the tab that MenuOptionInt selects and Draw renders that
 * same tab under a shared header and tab bar. Two modes take over both Update and Draw when set:
 * ShowTeleportMap (a travel screen listing found teleporters) and OnlySettings (just the settings
 * panel). Menu state lives in this instance's fields, but most data is global state in Game1
 * (player inventory and abilities, Globals, Mapper, the current level), which the menu reads and
 * edits in place. ClosePauseMenu reverses the pause side effects, and AssignInventoryToButton
 * rebuilds the player's two ability objects from the equipment grid.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;



namespace BlossomTales2
{
    public class PauseScreen
    {
        /// <summary>
        /// Set true by PressedPause and false by ClosePauseMenu and by both exits of the travel
        /// screen; nothing in this class reads it.
        /// </summary>
        public bool IsPaused;
        public bool BlockSaving;
        /// <summary>
        /// When true, Update and Draw show the travel screen instead of the tabs. PressedPause
        /// clears it, so code that wants the travel screen has to set it after PressedPause
        /// returns.
        /// </summary>
        public bool ShowTeleportMap;
        /// <summary>
        /// Index into Globals.Teleporters_Found; Update wraps it at both ends. PressedPause does
        /// not reset it, so the travel screen reopens on the previous choice.
        /// </summary>
        public int Teleport_Selection;
        /// <summary>
        /// Index into MenuOptions naming the active tab; 5 is Map. PressedPause leaves it alone, so
        /// the menu reopens on the tab that was open last.
        /// </summary>
        public int MenuOptionInt;
        /// <summary>
        /// Cursor into player.Inventory, laid out six to a row. It is -1 when the inventory was
        /// empty at open, which the range checks in Draw and AssignInventoryToButton treat as no
        /// selection.
        /// </summary>
        int InventorySelection;
        /// <summary>
        /// Cursor into player.Inventory_NE, the single scrolling row below the grid; it is clamped
        /// at both ends rather than wrapped.
        /// </summary>
        int InventoryNE_Selection;
        /// <summary>
        /// Scroll offset of the Log tab in pixels, kept within 0 to logIntLast - 284, where 284 is
        /// the height of the visible log area.
        /// </summary>
        public int logInt;
        /// <summary>
        /// Total height the log scroll is measured against; this class only zeroes it. Its value
        /// sets both the scroll limit in Update and the scrollbar thumb position in Draw.
        /// </summary>
        public int logIntLast;
        /// <summary>
        /// Decays by 5% on each Update of the tabbed menu and snaps to zero once it falls between
        /// -1 and 1.
        /// </summary>
        float logVelocityY;
        /// <summary>
        /// Milliseconds cycling through 0–899, used as a blink phase: Draw shows cursors only in
        /// part of the cycle (above 300, below 500 or below 600). Input handlers reset it to 0 or
        /// 300 so the cursor shows again right after a move.
        /// </summary>
        int oneSecondTimer;

        /// <summary>
        /// Settings sub-menu shared by the Settings tab and settings-only mode. Its
        /// waitingForKeyInput, waitingForButtonInput and sureBool flags block closing and tab
        /// switching while a rebind or a confirmation is pending.
        /// </summary>
        public MenuSettings menuSettings = new MenuSettings(true);

        public bool sureBool;
        public int sureInt;
        /// <summary>
        /// Cursor for the Items and Notes tabs, reset to 0 whenever the tab changes. On Items it
        /// indexes the ingredient list or the learned potions, depending on selectingPotions.
        /// </summary>
        int selectedInt;
        /// <summary>
        /// On the Items tab, true when the cursor is in the two-row potion grid and false when it
        /// is in the ingredient grid.
        /// </summary>
        bool selectingPotions;
        /// <summary>
        /// First visible row of the ingredient grid; five rows of five are shown, so the view
        /// covers indices itemsStartRow*5 to itemsStartRow*5 + 24.
        /// </summary>
        int itemsStartRow;
        /// <summary>
        /// Set by PressedPause from its argument; when true, Update and Draw show only the settings
        /// panel.
        /// </summary>
        public bool OnlySettings;
        /// <summary>
        /// When true, choosing a teleporter spawns a temporary balloon stand at the player instead
        /// of using the stands already in the level; any A press on the travel screen clears it.
        /// </summary>
        public bool SongCall;

        /// <summary>
        /// True when the equipment cursor is on the Inventory_NE row rather than in the main grid.
        /// </summary>
        bool neSelecting;
        /// <summary>
        /// Index of the first of the six Inventory_NE slots that Draw shows.
        /// </summary>
        int neStartInt;

        public Color Colour_hudBG = new Color(83, 73, 38);
        /// <summary>
        /// Top-left of the 960×640 panel, centred on the screen. As a field initializer it is
        /// computed once, when the object is built; Draw declares a Vector2 of the same name,
        /// recomputed on every call, and only the Map tab's button hints use this field through
        /// this.
        /// </summary>
        public Point Left_Corner = new Point(Game1.ScreenWidth / 2 - 480, Game1.ScreenHeight / 2 - 320);

        /// <summary>
        /// Tab order and dispatch keys: Update and Draw pick tabs by comparing these strings, and
        /// the text is also passed to the translator for the tab bar, so renaming an entry changes
        /// both. The Map button relies on Map being at index 5.
        /// </summary>
        string[] MenuOptions = { "Equipment", "Items", "Notes", "Settings", "Log", "Map" };
        Point grabbingLogLastPosition = new Point(0, 0);
        /// <summary>
        /// Three-stage marker for a newly learned potion: Draw flags the last learned potion while
        /// it is above 0, Update moves 1 to 2 once the Items tab is open, and ClosePauseMenu moves
        /// 2 to 0. The marker therefore stays until the menu is closed after the Items tab has been
        /// viewed.
        /// </summary>
        public int NewPotionState;
        /// <summary>
        /// Nothing to build; state comes from field initializers and from PressedPause, which must
        /// run before each showing of the menu.
        /// </summary>
        public PauseScreen()
        {

        }



        /// <summary>
        /// Opens the menu. It resets settings sub-screens, the log scroll and the travel flag for
        /// every open; for a full open it also pauses the song, resets the equipment and Items
        /// cursors, and picks a map zoom and centre so the Map tab opens framed on the player.
        /// </summary>
        public void PressedPause(bool onlysettings = false)
        {
            // Effects are muted rather than stopped. ClosePauseMenu and the travel-screen exits
            // restore the volume to MASTER_SFXVolume / 100.
            if (Game1.PLAY_SFX)
                Game1.SfxCategory.SetVolume(0.0f);
            IsPaused = true;
            // Closes every settings sub-list and clears its cursors and confirmation, so the
            // settings panel always opens at its top level.
            menuSettings.showResolutions = false;
            menuSettings.showControls = false;
            menuSettings.showLanguages = false;
            menuSettings.showGraphics = false;
            menuSettings.settingInt = 0;
            menuSettings.languageInt = 0;
            logInt = 0;
            logIntLast = 0;
            menuSettings.sureBool = false;
            menuSettings.sureInt = 0;
            ShowTeleportMap = false;

            Game1.playSoundCue("menu_select");
            // Settings-only opens skip the music pause and the inventory and map setup below, so
            // those cursors keep whatever values they had.
            if (onlysettings == true)
            {
                OnlySettings = true;
            }
            else
            {


                OnlySettings = false;
                // Only a track whose name contains "Song" is paused; ClosePauseMenu resumes under
                // the same test, so other tracks keep playing under the menu.
                if (Game1.PLAY_SFX && Game1.CurrentMusic.Name.Contains("Song"))
                    Game1.CurrentMusic.Pause();

                neSelecting = false;
                neStartInt = 0;

                InventoryNE_Selection = 0;
                // -1 marks an empty inventory so the range checks elsewhere skip drawing a name
                // and assigning a button.
                if (Game1.player.Inventory.Count > 0)
                    InventorySelection = 0;
                else
                    InventorySelection = -1;

                // The Items tab opens with the cursor in the potion grid whenever at least one
                // potion is learned, otherwise in the ingredients.
                selectingPotions = true;
                if (Game1.Globals.Learned_Potions.Count == 0)
                    selectingPotions = false;

                // Overworld map: the view is framed on the player's cell and the main quest
                // objective, and zoomed in when the two are close.
                if (Game1.Mapper.Map_CurrentNum == 0)
                {
                    Game1.Mapper.Map_Scale = 1;
                    // Overworld cells are 64 pixels on the map image and +32 reaches a cell's
                    // centre: with OW_Current_X 21 and OW_StartX 16 the X is (21 - 16) * 64 + 32 =
                    // 352.
                    Game1.Mapper.Map_DrawCenter = new Point((Game1.Globals.OW_Current_X - Game1.Mapper.OW_StartX) * 64 + 32, (Game1.Globals.OW_Current_Y - Game1.Mapper.OW_StartY) * 64 + 32);

                    string levelname = Game1.Globals.Return_ObjectiveMapNameOW((int)Game1.Globals.MainQuestObjective);

                    // Takes the two digits either side of the first "x" as the objective cell. For
                    // a name shaped like overworld-21x17.tmx, "x" sits at index 12, so
                    // Substring(10, 2) gives 21 and Substring(13, 2) gives 17. int.Parse throws if
                    // those characters are not digits.
                    int first_X = levelname.IndexOf("x");
                    int Ob_X = int.Parse(levelname.Substring(first_X - 2, 2));
                    int Ob_Y = int.Parse(levelname.Substring(first_X + 1, 2));

                    Point OB = new Point((Game1.Globals.OW_Current_X - Game1.Mapper.OW_StartX) * 64 + 32, (Game1.Globals.OW_Current_Y - Game1.Mapper.OW_StartY) * 64 + 32);
                    Point Objective = new Point((Ob_X - Game1.Mapper.OW_StartX) * 64 + 32, (Ob_Y - Game1.Mapper.OW_StartY) * 64 + 32);

                    // The view centres halfway between the player and the objective so both are on
                    // screen.
                    Point Temp_Midpoint = new Point((OB.X + Objective.X) / 2, (OB.Y + Objective.Y) / 2);

                    Game1.Mapper.Map_DrawCenter = Temp_Midpoint;

                    float distancebetween = Vector2.Distance(new Vector2(OB.X, OB.Y), new Vector2(Objective.X, Objective.Y));

                    // Zoom from centre distance in map pixels: cells one apart (64) give scale 3,
                    // two apart (128) give 2, and five or more apart (320 or more) give 1.
                    if (distancebetween < 120)
                        Game1.Mapper.Map_Scale = 3;
                    else if (distancebetween < 320)
                        Game1.Mapper.Map_Scale = 2;
                    else
                        Game1.Mapper.Map_Scale = 1;
                }
                else if (Game1.Mapper.Map_CurrentNum > 0)
                {
                    // Other maps open at scale 4, centred on the MapSection whose Name matches the
                    // current level; with no match the previous centre is kept and only clamped.
                    Game1.Mapper.Map_Scale = 4;
                    foreach (MapSection M in Game1.Mapper.Map_Sections)
                    {
                        if (M.Name == Game1.CurrentLevel.Name)
                        {
                            Game1.Mapper.Map_DrawCenter = new Point(M.Start.X + M.Size.X / 2, M.Start.Y + M.Size.Y / 2);
                            break;
                        }
                    }

                    // Half the visible source area at this zoom: at scale 4, 450/4 truncates to
                    // 112 and 250/4 to 62. These match the sizes Draw uses for the Map tab.
                    int half_width = (int)(450f / Game1.Mapper.Map_Scale);
                    int half_height = (int)(250f / Game1.Mapper.Map_Scale);

                    // Keeps the centre within 16 pixels beyond the map edges on each axis. With
                    // Map_Size.X 800 at scale 4, X is held between 96 and 704.
                    if (Game1.Mapper.Map_DrawCenter.X > Game1.Mapper.Map_Size.X - half_width + 16)
                    {
                        Game1.Mapper.Map_DrawCenter.X = Game1.Mapper.Map_Size.X - half_width + 16;
                    }
                    if (Game1.Mapper.Map_DrawCenter.X < half_width - 16)
                    {
                        Game1.Mapper.Map_DrawCenter.X = half_width - 16;
                    }
                    if (Game1.Mapper.Map_DrawCenter.Y > Game1.Mapper.Map_Size.Y - half_height + 16)
                    {
                        Game1.Mapper.Map_DrawCenter.Y = Game1.Mapper.Map_Size.Y - half_height + 16;
                    }
                    if (Game1.Mapper.Map_DrawCenter.Y < half_height - 16)
                    {
                        Game1.Mapper.Map_DrawCenter.Y = half_height - 16;
                    }


                }
            }
        }


        /// <summary>
        /// Per-call input handling. The blink timer always advances; everything else is skipped
        /// during a fade. In order it handles settings-only mode, then the travel screen, then the
        /// tabbed menu, where global keys (close, Map button, tab switching) are read before the
        /// active tab's own controls.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            // Subtracting 900 rather than zeroing keeps the remainder: 880 plus a 33 ms frame
            // gives 913, which becomes 13.
            oneSecondTimer += gameTime.ElapsedGameTime.Milliseconds;
            if (oneSecondTimer > 899)
                oneSecondTimer -= 900;
            // Input is ignored while Game1.FadeOut is set, which also covers the fade started by
            // choosing a teleporter.
            if (Game1.FadeOut == false)
            {
                if (OnlySettings == true)
                {
                    int iterations = 1;
                    int CONTINUETOMAINSHOP = 0;
                    // The out value is not used here; the settings panel does its own navigation.
                    menuSettings.Update(gameTime, iterations, out CONTINUETOMAINSHOP);

                    // P or Back close the menu only while Escape is up, since Escape is handled on
                    // its own below. Neither closes while a key or button rebind is waiting, so
                    // the input being bound is not taken as a close.
                    if (Input.IsKeyUp(Keys.Escape))
                    {
                        if (Input.P_Button_Pressed() == true || Input.PressedBack() == true)
                        {

                            if (menuSettings.waitingForKeyInput == false && menuSettings.waitingForButtonInput == false)
                                ClosePauseMenu();
                        }
                    }

                    if (Input.KeyPressed(Keys.Escape) == true)
                    {
                        if (menuSettings.waitingForKeyInput == false && menuSettings.waitingForButtonInput == false)
                        {
                            ClosePauseMenu();
                        }
                    }
                }
                else
                {

                    // Exponential decay: 10 becomes 9.5, then 9.025, and after about 45 calls
                    // drops below 1, where the next line zeroes it.
                    if (logVelocityY != 0)
                        logVelocityY *= 0.95f;
                    if (logVelocityY < 1 && logVelocityY > -1)
                        logVelocityY = 0;

                    // Travel screen: pick one of the found teleporters and confirm, or cancel.
                    if (ShowTeleportMap == true)
                    {
                        #region teleport•••
                        // Any of these cancels. Unlike ClosePauseMenu, this exit only unpauses,
                        // plays the sound and restores the effects volume; it does not save
                        // settings or resume music or the camera tweener.
                        if (Input.P_Button_Pressed() == true || Input.PressedBack() == true || Input.MapButton_Pressed() == true || Input.B_Button_Pressed() || Input.PressedB() || Input.C_Button_Pressed() || Input.PressedX())
                        {
                            IsPaused = false;
                            ShowTeleportMap = false;
                            Game1.playSoundCue("menu_deselect");
                            Game1.SfxCategory.SetVolume(Game1.MASTER_SFXVolume / 100f);
                        }
                        // Down or Left moves to the next teleporter and wraps: with three found, 2
                        // goes to 0. Resetting the timer restarts the blink so the marker is
                        // visible at once.
                        if (Input.PressedDown() || Input.PressedLeft())
                        {
                            oneSecondTimer = 0;
                            Game1.playSoundCue("menu_switch");
                            Teleport_Selection++;
                            if (Teleport_Selection > Game1.Globals.Teleporters_Found.Count - 1)
                                Teleport_Selection = 0;
                        }
                        // Up or Right moves back and wraps from 0 to the last entry.
                        if (Input.PressedUp() || Input.PressedRight())
                        {
                            oneSecondTimer = 0;
                            Game1.playSoundCue("menu_switch");
                            Teleport_Selection--;
                            if (Teleport_Selection < 0)
                                Teleport_Selection = Game1.Globals.Teleporters_Found.Count - 1;
                        }
                        // Confirms the highlighted teleporter; this indexes Teleporters_Found
                        // directly, so the list has to be non-empty while this screen is open.
                        if (Input.A_Menu_Pressed())
                        {
                            // Choosing the level the player is already on just closes the screen
                            // without travelling.
                            if (Game1.LevelName == Game1.Globals.Teleporters_Found[Teleport_Selection])
                            {
                                Game1.SfxCategory.SetVolume(Game1.MASTER_SFXVolume / 100f);
                                IsPaused = false;
                                ShowTeleportMap = false;
                                Game1.playSoundCue("menu_deselect");

                                SongCall = false;
                            }
                            else
                            {
                                Game1.SfxCategory.SetVolume(Game1.MASTER_SFXVolume / 100f);
                                IsPaused = false;
                                ShowTeleportMap = false;
                                Game1.playSoundCue("menu_select");

                                if (SongCall)
                                {
                                    // A stand is created 16 units up the Z axis from the player,
                                    // hidden and not saved to the map, then added to the level and
                                    // its balloon called.
                                    BalloonStand B = new BalloonStand(Game1.player.Position + new Vector3(0, 0, -16));
                                    B.SaveToMap = false;
                                    B.hideStand = true;
                                    Game1.CurrentLevel.LevelObjects.Add(B);
                                    B.CallBalloon();
                                }
                                else
                                {
                                    // Without SongCall, every BalloonStand already in the level
                                    // calls its balloon.
                                    foreach (LevelObject L in Game1.CurrentLevel.LevelObjects)
                                    {
                                        if (L is BalloonStand)
                                        {
                                            ((BalloonStand)L).CallBalloon();
                                        }
                                    }
                                }
                                SongCall = false;
                                // Travel is handed off through Game1's fade fields: door number,
                                // door type and the target level name, which is the chosen
                                // Teleporters_Found entry.
                                Game1.FadeNewDoorNumber = -7;
                                Game1.FadeNewDoorType = 6;
                                Game1.FadeNewLevelName = Game1.Globals.Teleporters_Found[Teleport_Selection];
                            }
                        }
                        #endregion


                    }
                    else
                    {

                        #region regular pause menu•••
                        // Viewing the Items tab counts as seeing the new potion; ClosePauseMenu
                        // then clears the marker.
                        if (MenuOptionInt == 1 && NewPotionState == 1)
                            NewPotionState = 2;

                        // Same P/Back close rule as in settings-only mode: only while Escape is up
                        // and no rebind is pending.
                        if (Input.IsKeyUp(Keys.Escape))
                        {
                            if (Input.P_Button_Pressed() == true || Input.PressedBack() == true)
                            {
                                if (menuSettings.waitingForKeyInput == false && menuSettings.waitingForButtonInput == false)
                                    ClosePauseMenu();
                            }
                        }

                        // The Map button jumps to the Map tab, or closes the menu if that tab is
                        // already open; it is ignored during a rebind.
                        if (Input.MapButton_Pressed() == true && menuSettings.waitingForButtonInput == false && menuSettings.waitingForKeyInput == false)
                        {
                            if (MenuOptionInt != 5)
                            {
                                MenuOptionInt = 5;
                            }
                            else
                            {
                                ClosePauseMenu();
                            }
                        }

                        // Right bumper or ] moves to the next tab, wrapping from Map back to
                        // Equipment. Blocked during a rebind or a settings confirmation;
                        // selectedInt resets because each tab uses it differently.
                        if (Input.PressedRightBumper() || Input.KeyPressed(Keys.OemCloseBrackets))
                        {
                            if (menuSettings.waitingForButtonInput == false && menuSettings.waitingForKeyInput == false && menuSettings.sureBool == false)
                            {
                                Game1.playSoundCue("menu_switch");
                                selectedInt = 0;
                                MenuOptionInt++;
                                if (MenuOptionInt > MenuOptions.Length - 1)
                                    MenuOptionInt = 0;
                            }
                        }

                        // Left bumper or [ moves to the previous tab, wrapping from Equipment to
                        // Map.
                        if (Input.PressedLeftBumper() || Input.KeyPressed(Keys.OemOpenBrackets))
                        {
                            if (menuSettings.waitingForButtonInput == false && menuSettings.waitingForKeyInput == false && menuSettings.sureBool == false)
                            {
                                Game1.playSoundCue("menu_switch");
                                selectedInt = 0;
                                MenuOptionInt--;
                                if (MenuOptionInt < 0)
                                    MenuOptionInt = MenuOptions.Length - 1;
                            }
                        }

                        // Equipment tab: a six-wide grid over player.Inventory plus one scrolling
                        // row over Inventory_NE; B and C assign the highlighted item.
                        if (MenuOptions[MenuOptionInt] == "Equipment")
                        {
                            bool isUpdated = false;
                            if (Input.PressedDown() == true)
                            {
                                if (neSelecting == false)
                                {
                                    // Setting 300 means the highlight (drawn above 300) returns as
                                    // soon as the next frame's time is added.
                                    oneSecondTimer = 300;
                                    // Down moves one row of six. Past the end it enters the
                                    // Inventory_NE row when that row has items, restoring the grid
                                    // index so Up can return to it; otherwise it stops on the last
                                    // item. With 10 items, 7 + 6 = 13 becomes 9.
                                    InventorySelection += 6;
                                    isUpdated = true;
                                    if (InventorySelection > Game1.player.Inventory.Count - 1)
                                    {
                                        if (Game1.player.Inventory_NE.Count > 0)
                                        {
                                            neSelecting = true;
                                            InventorySelection -= 6;
                                        }
                                        else
                                            InventorySelection = Game1.player.Inventory.Count - 1;
                                    }
                                }
                            }
                            // Up from the Inventory_NE row returns to the grid at the remembered
                            // index; there is no wrap upward from it.
                            if (Input.PressedUp() == true)
                            {
                                oneSecondTimer = 300;
                                isUpdated = true;
                                if (neSelecting == true)
                                    neSelecting = false;
                                else
                                {
                                    // Moving up off the top wraps by adding the item count: with
                                    // 10 items, 2 - 6 = -4 becomes 6.
                                    InventorySelection -= 6;
                                    if (InventorySelection < 0)
                                        InventorySelection += Game1.player.Inventory.Count;
                                }
                            }
                            if (Input.PressedRight() == true)
                            {
                                oneSecondTimer = 300;
                                isUpdated = true;
                                // In the Inventory_NE row the index stops at the last item, and
                                // the six-slot window scrolls once the cursor passes its fifth
                                // slot: from start 0, index 5 stays put and index 6 moves the
                                // start to 1.
                                if (neSelecting == true)
                                {
                                    InventoryNE_Selection++;
                                    if (InventoryNE_Selection > Game1.player.Inventory_NE.Count - 1)
                                        InventoryNE_Selection = Game1.player.Inventory_NE.Count - 1;

                                    if (InventoryNE_Selection > neStartInt + 4)
                                        neStartInt = InventoryNE_Selection - 5;
                                }
                                else
                                {
                                    // In the grid, Right wraps from the last item to the first.
                                    InventorySelection++;
                                    if (InventorySelection > Game1.player.Inventory.Count - 1)
                                        InventorySelection = 0;
                                }
                            }
                            if (Input.PressedLeft() == true)
                            {
                                oneSecondTimer = 300;
                                isUpdated = true;
                                // Left stops at index 0, and the window start follows the cursor
                                // back when it moves left of the first shown slot.
                                if (neSelecting == true)
                                {
                                    InventoryNE_Selection--;
                                    if (InventoryNE_Selection < 0)
                                        InventoryNE_Selection = 0;

                                    if (InventoryNE_Selection < neStartInt)
                                        neStartInt = InventoryNE_Selection;
                                }
                                else
                                {
                                    InventorySelection--;
                                    if (InventorySelection < 0)
                                        InventorySelection = Game1.player.Inventory.Count - 1;
                                }
                            }
                            // After any move: a sound, then the grid index is brought back into
                            // range, so a value above the last index becomes the last index and a
                            // negative value becomes 0.
                            if (isUpdated == true)
                            {
                                Game1.playSoundCue("menu_switch");

                                if (InventorySelection > Game1.player.Inventory.Count - 1)
                                {
                                    if (InventorySelection == Game1.player.Inventory.Count - 1)
                                        InventorySelection = 0;
                                    else
                                        InventorySelection = Game1.player.Inventory.Count - 1;
                                }
                                if (InventorySelection < 0)
                                {
                                    if (InventorySelection == 0)
                                        InventorySelection = Game1.player.Inventory.Count - 1;
                                    else
                                        InventorySelection = 0;
                                }
                            }

                            // B and C put the highlighted grid item on the first or second ability
                            // slot.
                            if (Input.B_Button_Pressed() == true)
                            {
                                oneSecondTimer = 300;
                                AssignInventoryToButton(0);
                                Game1.playSoundCue("menu_select");
                            }
                            if (Input.C_Button_Pressed() == true)
                            {
                                oneSecondTimer = 300;
                                AssignInventoryToButton(1);
                                Game1.playSoundCue("menu_select");
                            }
                            if (Input.KeyPressed(Keys.Escape) == true)
                            {
                                ClosePauseMenu();
                            }
                        }
                        else if (MenuOptions[MenuOptionInt] == "Items")
                        {
                            // Items tab. In the potion grid Up only moves from the second row to
                            // the first. In the ingredient grid Up from the top row just plays the
                            // deselect sound.
                            if (Input.PressedUp() == true)
                            {
                                oneSecondTimer = 0;
                                if (selectingPotions == true)
                                {
                                    if (selectedInt >= 5)
                                        selectedInt -= 5;
                                    Game1.playSoundCue("menu_switch");
                                }
                                else
                                {
                                    if (selectedInt < 5)
                                        Game1.playSoundCue("menu_deselect");
                                    else
                                    {
                                        Game1.playSoundCue("menu_switch");
                                        selectedInt -= 5;
                                        if (selectedInt < 0)
                                            selectedInt = 0;
                                        // Scrolls up so the cursor's row is the first visible one
                                        // if it moved above the view: with start 4 and the cursor
                                        // moving to 12 (row 2), the third test sets the start to
                                        // 2.
                                        if (selectedInt <= 4 && itemsStartRow > 0)
                                            itemsStartRow = 0;
                                        if (selectedInt <= 9 && itemsStartRow > 1)
                                            itemsStartRow = 1;
                                        if (selectedInt <= 14 && itemsStartRow > 2)
                                            itemsStartRow = 2;
                                        if (selectedInt <= 19 && itemsStartRow > 3)
                                            itemsStartRow = 3;
                                        if (selectedInt <= 24 && itemsStartRow > 4)
                                            itemsStartRow = 4;
                                        if (selectedInt <= 29 && itemsStartRow > 5)
                                            itemsStartRow = 5;
                                        if (selectedInt <= 34 && itemsStartRow > 6)
                                            itemsStartRow = 6;
                                        if (selectedInt <= 39 && itemsStartRow > 7)
                                            itemsStartRow = 7;
                                    }
                                }
                            }
                            // Down moves from the first potion row to the second, or five
                            // ingredients ahead, clamped to the last ingredient.
                            if (Input.PressedDown() == true)
                            {
                                Game1.playSoundCue("menu_switch");
                                if (selectingPotions == true)
                                {
                                    if (selectedInt < 5)
                                        selectedInt += 5;
                                }
                                else
                                {
                                    oneSecondTimer = 0;
                                    selectedInt += 5;
                                    if (selectedInt > Game1.player.Ingredients.Count - 1)
                                        selectedInt = Game1.player.Ingredients.Count - 1;
                                    // Scrolls down when the cursor passes the fifth visible row:
                                    // index 31 (row 6) with start 0 passes the tests for 24 and
                                    // 29, giving start 2, which shows rows 2 to 6.
                                    if (selectedInt > 24 && itemsStartRow < 1)
                                        itemsStartRow = 1;
                                    if (selectedInt > 29 && itemsStartRow < 2)
                                        itemsStartRow = 2;
                                    if (selectedInt > 34 && itemsStartRow < 3)
                                        itemsStartRow = 3;
                                    if (selectedInt > 39 && itemsStartRow < 4)
                                        itemsStartRow = 4;
                                    if (selectedInt > 44 && itemsStartRow < 5)
                                        itemsStartRow = 5;
                                    if (selectedInt > 49 && itemsStartRow < 6)
                                        itemsStartRow = 6;
                                    if (selectedInt > 54 && itemsStartRow < 7)
                                        itemsStartRow = 7;
                                }
                            }
                            // Right steps the cursor. In the potion grid it wraps from 9 to 0; the
                            // clamp further down then limits it to the learned potions.
                            if (Input.PressedRight() == true)
                            {
                                oneSecondTimer = 0;
                                selectedInt++;
                                Game1.playSoundCue("menu_switch");
                                if (selectingPotions == true)
                                {
                                    if (selectedInt > 9)
                                        selectedInt = 0;
                                }
                                else
                                {
                                    // Stepping off the right end of an ingredient row (indices 5,
                                    // 10, …, 45) or past the last ingredient jumps to the first
                                    // potion, if any are learned; otherwise the cursor is held at
                                    // the last ingredient.
                                    if (selectedInt == 5 || selectedInt == 10 || selectedInt == 15 ||
                                        selectedInt == 20 || selectedInt == 25 || selectedInt == 30 ||
                                        selectedInt == 35 || selectedInt == 40 || selectedInt == 45 ||
                                        selectedInt > Game1.player.Ingredients.Count - 1)
                                    {
                                        if (Game1.Globals.Learned_Potions.Count > 0)
                                        {
                                            selectingPotions = true;
                                            selectedInt = 0;
                                        }
                                        else if (selectedInt > Game1.player.Ingredients.Count - 1)
                                            selectedInt = Game1.player.Ingredients.Count - 1;
                                    }
                                    else if (selectedInt > Game1.player.Ingredients.Count - 1)
                                        selectedInt = Game1.player.Ingredients.Count - 1;
                                }
                            }
                            // Left steps the cursor back, and the ingredient view scrolls up when
                            // needed, as in Up.
                            if (Input.PressedLeft() == true)
                            {
                                oneSecondTimer = 0;
                                selectedInt--;
                                Game1.playSoundCue("menu_switch");
                                if (selectingPotions == true)
                                {
                                    // Leaving the first column of either potion row goes back to
                                    // the ingredients; moving left from index 5 gives 4, which
                                    // counts as leaving the second row.
                                    if (selectedInt < 0 || selectedInt == 4)
                                    {
                                        selectingPotions = false;
                                        // Lands on the last column of the middle visible
                                        // ingredient row: with start 0 that is 14, with start 2 it
                                        // is 24, and it is clamped to the last ingredient.
                                        selectedInt = (itemsStartRow * 5) + 14;
                                        if (selectedInt > Game1.player.Ingredients.Count - 1)
                                            selectedInt = Game1.player.Ingredients.Count - 1;
                                    }
                                }
                                else
                                {
                                    if (selectedInt < 0)
                                        selectedInt = 0;
                                    if (selectedInt <= 4 && itemsStartRow > 0)
                                        itemsStartRow = 0;
                                    if (selectedInt <= 9 && itemsStartRow > 1)
                                        itemsStartRow = 1;
                                    if (selectedInt <= 14 && itemsStartRow > 2)
                                        itemsStartRow = 2;
                                    if (selectedInt <= 19 && itemsStartRow > 3)
                                        itemsStartRow = 3;
                                    if (selectedInt <= 24 && itemsStartRow > 4)
                                        itemsStartRow = 4;
                                    if (selectedInt <= 29 && itemsStartRow > 5)
                                        itemsStartRow = 5;
                                    if (selectedInt <= 34 && itemsStartRow > 6)
                                        itemsStartRow = 6;
                                    if (selectedInt <= 39 && itemsStartRow > 7)
                                        itemsStartRow = 7;
                                }
                            }
                            // With no ingredients, the ingredient cursor is parked at 0, and Draw
                            // shows no name for it.
                            if (selectingPotions == false && Game1.player.Ingredients.Count < 1)
                                selectedInt = 0;

                            // Keeps the potion cursor on a learned potion; with none learned the
                            // first clamp gives -1 and the second brings it back to 0.
                            if (selectingPotions == true)
                            {
                                if (selectedInt > Game1.Globals.Learned_Potions.Count - 1)
                                    selectedInt = Game1.Globals.Learned_Potions.Count - 1;
                                if (selectedInt < 0)
                                    selectedInt = 0;
                            }

                            if (Input.KeyPressed(Keys.Escape) == true)
                            {
                                ClosePauseMenu();
                            }
                        }
                        // Notes tab: Up and Down move through the learned songs, clamped at both
                        // ends; with no songs learned only Escape is read.
                        if (MenuOptions[MenuOptionInt] == "Notes")
                        {
                            if (Game1.Globals.Learned_Songs.Count > 0)
                            {
                                bool isUpdated = false;
                                if (Input.PressedDown() == true)
                                {
                                    selectedInt++;
                                    isUpdated = true;
                                    if (selectedInt > Game1.Globals.Learned_Songs.Count - 1)
                                        selectedInt = Game1.Globals.Learned_Songs.Count - 1;
                                    if (selectedInt < 0)
                                        selectedInt = 0;
                                }
                                if (Input.PressedUp() == true)
                                {
                                    selectedInt--;
                                    isUpdated = true;
                                    if (selectedInt < 0)
                                        selectedInt = 0;
                                }
                                if (isUpdated == true)
                                {
                                    oneSecondTimer = 300;
                                    Game1.playSoundCue("menu_switch");
                                }
                            }
                            if (Input.KeyPressed(Keys.Escape) == true)
                            {
                                ClosePauseMenu();
                            }
                        }
                        // Map tab: arrows pan the view while held, A cycles zoom and recentres, B
                        // recentres on the player, and C or Escape closes. The view is then
                        // clamped and some zoom levels get a fixed centre.
                        if (MenuOptions[MenuOptionInt] == "Map")
                        {
                            #region map code•••

                            // Pan speed in map pixels per call: on the overworld 3, and only when
                            // zoomed in; on other maps 2 above scale 4, otherwise 4.
                            if (Game1.Mapper.Map_CurrentNum == 0)
                            {
                                if (Game1.Mapper.Map_Scale != 1)
                                {
                                    if (Input.PressingLeft())
                                        Game1.Mapper.Map_DrawCenter.X -= 3;
                                    if (Input.PressingRight())
                                        Game1.Mapper.Map_DrawCenter.X += 3;
                                    if (Input.PressingUp())
                                        Game1.Mapper.Map_DrawCenter.Y -= 3;
                                    if (Input.PressingDown())
                                        Game1.Mapper.Map_DrawCenter.Y += 3;
                                }
                            }
                            else if (Game1.Mapper.Map_Scale > 4)
                            {
                                if (Input.PressingLeft())
                                    Game1.Mapper.Map_DrawCenter.X -= 2;
                                if (Input.PressingRight())
                                    Game1.Mapper.Map_DrawCenter.X += 2;
                                if (Input.PressingUp())
                                    Game1.Mapper.Map_DrawCenter.Y -= 2;
                                if (Input.PressingDown())
                                    Game1.Mapper.Map_DrawCenter.Y += 2;
                            }
                            else
                            {
                                if (Input.PressingLeft())
                                    Game1.Mapper.Map_DrawCenter.X -= 4;
                                if (Input.PressingRight())
                                    Game1.Mapper.Map_DrawCenter.X += 4;
                                if (Input.PressingUp())
                                    Game1.Mapper.Map_DrawCenter.Y -= 4;
                                if (Input.PressingDown())
                                    Game1.Mapper.Map_DrawCenter.Y += 4;
                            }

                            if (Input.A_Button_Pressed())
                            {
                                // The overworld cycles scale 1 → 2 → 3 → 1.
                                if (Game1.Mapper.Map_CurrentNum == 0)
                                {
                                    if (Game1.Mapper.Map_Scale == 1)
                                        Game1.Mapper.Map_Scale = 2;
                                    else if (Game1.Mapper.Map_Scale == 2)
                                        Game1.Mapper.Map_Scale = 3;
                                    else if (Game1.Mapper.Map_Scale == 3)
                                        Game1.Mapper.Map_Scale = 1;

                                    if (Game1.Mapper.Map_Scale == 1)
                                    {
                                        int zoom_half_height = (int)(250f / Game1.Mapper.Map_Scale);
                                        Game1.Mapper.Map_DrawCenter.Y = Game1.Mapper.Map_Size.Y - zoom_half_height + 16;
                                    }
                                }
                                else
                                {
                                    // Other maps cycle scale 2 → 6 → 4 → 2; a scale outside these
                                    // three is left unchanged.
                                    if (Game1.Mapper.Map_Scale == 2)
                                        Game1.Mapper.Map_Scale = 6;
                                    else if (Game1.Mapper.Map_Scale == 4)
                                        Game1.Mapper.Map_Scale = 2;
                                    else if (Game1.Mapper.Map_Scale == 6)
                                        Game1.Mapper.Map_Scale = 4;
                                }

                                // After a zoom change the view recentres as in PressedPause: the
                                // midpoint of player and objective on the overworld, the current
                                // level's section elsewhere. Unlike PressedPause, the scale is not
                                // recomputed from distance here.
                                if (Game1.Mapper.Map_CurrentNum == 0)
                                {
                                    Game1.Mapper.Map_DrawCenter = new Point((Game1.Globals.OW_Current_X - Game1.Mapper.OW_StartX) * 64 + 32, (Game1.Globals.OW_Current_Y - Game1.Mapper.OW_StartY) * 64 + 32);

                                    string levelname = Game1.Globals.Return_ObjectiveMapNameOW((int)Game1.Globals.MainQuestObjective);

                                    int first_X = levelname.IndexOf("x");
                                    int Ob_X = int.Parse(levelname.Substring(first_X - 2, 2));
                                    int Ob_Y = int.Parse(levelname.Substring(first_X + 1, 2));

                                    Point OB = new Point((Game1.Globals.OW_Current_X - Game1.Mapper.OW_StartX) * 64 + 32, (Game1.Globals.OW_Current_Y - Game1.Mapper.OW_StartY) * 64 + 32);
                                    Point Objective = new Point((Ob_X - Game1.Mapper.OW_StartX) * 64 + 32, (Ob_Y - Game1.Mapper.OW_StartY) * 64 + 32);

                                    Point Temp_Midpoint = new Point((OB.X + Objective.X) / 2, (OB.Y + Objective.Y) / 2);

                                    Game1.Mapper.Map_DrawCenter = Temp_Midpoint;
                                }
                                else if (Game1.Mapper.Map_CurrentNum > 0)
                                {
                                    foreach (MapSection M in Game1.Mapper.Map_Sections)
                                    {
                                        if (M.Name == Game1.CurrentLevel.Name)
                                        {
                                            Game1.Mapper.Map_DrawCenter = new Point(M.Start.X + M.Size.X / 2, M.Start.Y + M.Size.Y / 2);
                                            break;
                                        }
                                    }
                                }

                            }
                            // B recentres on the player's overworld cell, or on the current
                            // level's section on other maps.
                            if (Input.B_Button_Pressed())
                            {
                                Game1.playSoundCue("menu_switch");
                                if (Game1.Mapper.Map_CurrentNum == 0)
                                {
                                    Game1.Mapper.Map_DrawCenter = new Point((Game1.Globals.OW_Current_X - Game1.Mapper.OW_StartX) * 64 + 32, (Game1.Globals.OW_Current_Y - Game1.Mapper.OW_StartY) * 64 + 32);
                                }
                                else
                                {
                                    foreach (MapSection M in Game1.Mapper.Map_Sections)
                                    {
                                        if (M.Name == Game1.CurrentLevel.Name)
                                        {
                                            Game1.Mapper.Map_DrawCenter = new Point(M.Start.X + M.Size.X / 2, M.Start.Y + M.Size.Y / 2);
                                            break;
                                        }
                                    }
                                }
                            }

                            if (Input.C_Button_Pressed() || Input.KeyPressed(Keys.Escape))
                            {
                                ClosePauseMenu();
                            }

                            // Clamps the centre with the same half-size rule as PressedPause. It
                            // runs every call, so panning stops at the map edges.
                            int half_width = (int)(450f / Game1.Mapper.Map_Scale);
                            int half_height = (int)(250f / Game1.Mapper.Map_Scale);

                            if (Game1.Mapper.Map_DrawCenter.X > Game1.Mapper.Map_Size.X - half_width + 16)
                            {
                                Game1.Mapper.Map_DrawCenter.X = Game1.Mapper.Map_Size.X - half_width + 16;
                            }
                            if (Game1.Mapper.Map_DrawCenter.X < half_width - 16)
                            {
                                Game1.Mapper.Map_DrawCenter.X = half_width - 16;
                            }
                            if (Game1.Mapper.Map_DrawCenter.Y > Game1.Mapper.Map_Size.Y - half_height + 16)
                            {
                                Game1.Mapper.Map_DrawCenter.Y = Game1.Mapper.Map_Size.Y - half_height + 16;
                            }
                            if (Game1.Mapper.Map_DrawCenter.Y < half_height - 16)
                            {
                                Game1.Mapper.Map_DrawCenter.Y = half_height - 16;
                            }

                            // Scale is kept within 1 to 8; the zoom cycles above only produce 1,
                            // 2, 3, 4 and 6.
                            if (Game1.Mapper.Map_Scale < 1)
                                Game1.Mapper.Map_Scale = 1;
                            if (Game1.Mapper.Map_Scale > 8)
                                Game1.Mapper.Map_Scale = 8;

                            // At scale 1 the whole map width is shown, so X is pinned to the
                            // middle; the overworld pins both axes, with small offsets of 5 and 3.
                            if (Game1.Mapper.Map_Scale == 1)
                                Game1.Mapper.Map_DrawCenter.X = Game1.Mapper.Map_Size.X / 2;
                            if (Game1.Mapper.Map_CurrentNum == 0 && Game1.Mapper.Map_Scale == 1)
                            {
                                Game1.Mapper.Map_DrawCenter.X = Game1.Mapper.Map_Size.X / 2 + 5;
                                Game1.Mapper.Map_DrawCenter.Y = Game1.Mapper.Map_Size.Y / 2 + 3;
                            }
                            else if (Game1.Mapper.Map_CurrentNum > 0 && Game1.Mapper.Map_Scale == 2)
                            {
                                // On map numbers 1 to 4 at scale 2 the X is pinned to the middle
                                // plus 5; other map numbers keep the clamped X.
                                if (Game1.Mapper.Map_CurrentNum == 1)
                                {
                                    Game1.Mapper.Map_DrawCenter.X = Game1.Mapper.Map_Size.X / 2 + 5;
                                }
                                if (Game1.Mapper.Map_CurrentNum == 2)
                                {
                                    Game1.Mapper.Map_DrawCenter.X = Game1.Mapper.Map_Size.X / 2 + 5;
                                }
                                if (Game1.Mapper.Map_CurrentNum == 3)
                                {
                                    Game1.Mapper.Map_DrawCenter.X = Game1.Mapper.Map_Size.X / 2 + 5;
                                }
                                if (Game1.Mapper.Map_CurrentNum == 4)
                                {
                                    Game1.Mapper.Map_DrawCenter.X = Game1.Mapper.Map_Size.X / 2 + 5;
                                }
                            }
                        }
                        #endregion
                        // Settings tab: the shared settings panel takes this call's input.
                        if (MenuOptions[MenuOptionInt] == "Settings")
                        {
                            int iterations = 1;
                            int CONTINUETOMAINSHOP = 0;
                            menuSettings.Update(gameTime, iterations, out CONTINUETOMAINSHOP);
                            iterations = CONTINUETOMAINSHOP;

                            // Escape closes only when the settings panel has not already used the
                            // same Escape press.
                            if (Input.KeyPressed(Keys.Escape) && menuSettings.pressedEscape == false)
                            {
                                ClosePauseMenu();
                            }
                        }
                        // Log tab: holding Down or Up scrolls 10 pixels per call.
                        if (MenuOptions[MenuOptionInt] == "Log")
                        {
                            if (Input.PressingDown())
                            {
                                logInt += 10;
                                // Limit is content height minus the 284-pixel view: with
                                // logIntLast 600, 310 + 10 = 320 is cut to 316.
                                if (logInt > logIntLast - 284)
                                    logInt = logIntLast - 284;
                            }
                            else if (Input.PressingUp())
                            {
                                logInt -= 10;
                                if (logInt < 0)
                                    logInt = 0;
                            }
                            if (Input.KeyPressed(Keys.Escape))
                            {
                                ClosePauseMenu();
                            }
                        }
                        #endregion
                    }
                }
            }
        }


        /// <summary>
        /// Renders the menu in order: screen dim and frame, then the body for the current mode or
        /// tab, then the title strip (Paused, Travel, or the tab bar with neighbouring tab names).
        /// Sprites are cut from Game1.masterTileset at scale 4; map and log images come from
        /// Game1.mapTarget.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            string s = "";

            // Screen-centred panel corner, recomputed on each call; it hides the field of the same
            // name within this method.
            Vector2 Left_Corner = new Vector2(Game1.ScreenWidth / 2 - 480, Game1.ScreenHeight / 2 - 320);

            float scale = 1;
            if (Game1.Language == Game1.Languages.Japanese)
                scale = 2;


            // Darkens the whole screen to half brightness behind the panel.
            spriteBatch.Draw(Game1.square, new Vector2(0, 0), new Rectangle(0, 0, Game1.ScreenWidth, Game1.ScreenHeight), Color.Black * .5f);

            // Panel frame: a 238×158 tileset region at scale 4, drawn 8,4 inside the panel corner.
            spriteBatch.Draw(Game1.masterTileset, Left_Corner + new Vector2(8, 4), new Rectangle(1566, 644, 238, 158), Color.White, 0f, Vector2.Zero, 4, SpriteEffects.None, 0);
            if (OnlySettings == true)
            {
                menuSettings.Draw(spriteBatch);
            }
            else
            {

                // Travel screen: a white backdrop, a region of Game1.mapTarget at 1.1× scale, and
                // a marker for each teleporter found.
                if (ShowTeleportMap == true)
                {
                    spriteBatch.Draw(Game1.square, Left_Corner + new Vector2(44, 98), new Rectangle(0, 0, 880, 530), Color.White, 0.0f, new Vector2(0f, 0f), 1, SpriteEffects.None, 0.0f);

                    int adjust = 88;
                    spriteBatch.Draw(Game1.mapTarget, Left_Corner + new Vector2(adjust, 100), new Rectangle(0, 0, 712, 456), Color.White, 0f, Vector2.Zero, 1.1f, SpriteEffects.None, 0);

                    // Marker positions come from BallonPosition and are multiplied by 2.2 before
                    // the panel offset is added.
                    for (int i = 0; i < Game1.Globals.Teleporters_Found.Count; i++)
                    {
                        Point pt = BallonPosition(i);
                        spriteBatch.Draw(Game1.masterTileset, Left_Corner + new Vector2(adjust + pt.X * 2.2f, 90 + pt.Y * 2.2f), new Rectangle(1240, 624, 20, 20), Color.White, 0f, new Vector2(10f, 10f), 2, SpriteEffects.None, 0);
                    }
                    // The selected marker gets player sprites drawn over it while the timer is
                    // below 600, so it shows for 600 ms of every 900.
                    if (Teleport_Selection > -1 && Teleport_Selection < Game1.Globals.Teleporters_Found.Count)
                    {
                        if (oneSecondTimer < 600)
                        {
                            Point pt = BallonPosition(Teleport_Selection);
                            spriteBatch.Draw(Game1.playersprite, Left_Corner + new Vector2(adjust + pt.X * 2.2f, 90 + pt.Y * 2.2f), new Rectangle(880, 0, 16, 16), Color.White, 0f, new Vector2(8, 9), 4, SpriteEffects.None, 0);
                            spriteBatch.Draw(Game1.playersprite, Left_Corner + new Vector2(adjust + pt.X * 2.2f, 90 + pt.Y * 2.2f), new Rectangle(864, 0, 16, 16), Color.White, 0f, new Vector2(8, 9), 4, SpriteEffects.None, 0);
                        }
                    }
                }
                else
                {

                    Vector2 offset = new Vector2(68, 152);
                    #region menu
                    // Equipment tab: a 4×6 grid of main items, then button badges, the
                    // Inventory_NE row, the item name, hearts, crystals, key pieces, gold and the
                    // two equipped abilities.
                    if (MenuOptions[MenuOptionInt] == "Equipment")
                    {
                        int pressedint = 208;

                        for (int R = 0; R < 4; R++)
                            for (int C = 0; C < 6; C++)
                            {
                                // Slot index from row and column: row 2, column 3 gives 15. Slots
                                // are 92 pixels apart across and 88 down.
                                int Int = (R * 6) + C;
                                spriteBatch.Draw(Game1.masterTileset, Left_Corner + offset + new Vector2(32 + C * 92, 16 + R * 88), new Rectangle(349, 224, 23, 22), Color.White, 0f, new Vector2(11, 11), 4, SpriteEffects.None, 0);
                                if (Int < Game1.player.Inventory.Count)
                                {
                                    // Marks a slot as equipped only when both the item type and
                                    // the stored AbilityIndex match, so a second copy of the same
                                    // item type is not marked.
                                    if ((Game1.player.Ability[0].ListType == Game1.player.Inventory[Int] && Int == Game1.player.AbilityIndex[0]) ||
                                    (Game1.player.Ability[1].ListType == Game1.player.Inventory[Int] && Int == Game1.player.AbilityIndex[1]))
                                        spriteBatch.Draw(Game1.masterTileset, Left_Corner + offset + new Vector2(32 + C * 92, 16 + R * 88), new Rectangle(372, 224, 23, 22), Color.White, 0f, new Vector2(11, 11), 4, SpriteEffects.None, 0);
                                    // The selection frame shows while the timer is above 300, and
                                    // only while the cursor is in the grid.
                                    if (oneSecondTimer > 300 && Int == InventorySelection && neSelecting == false)
                                        spriteBatch.Draw(Game1.masterTileset, Left_Corner + offset + new Vector2(32 + C * 92, 16 + R * 88), new Rectangle(395, 224, 23, 22), Color.White, 0f, new Vector2(11, 11), 4, SpriteEffects.None, 0);
                                    // Item icons sit in one tileset row, 32 pixels per item value.
                                    spriteBatch.Draw(Game1.masterTileset, Left_Corner + offset + new Vector2(32 + C * 92, 16 + R * 88), new Rectangle((int)Game1.player.Inventory[Int] * 32, 592, 32, 32), Color.White, 0f, new Vector2(16), 4, SpriteEffects.None, 0);
                                }
                            }
                        // Badges go in a separate pass after the grid so no later slot is drawn
                        // over them. This pass checks up to 30 slots, against 24 in the grid
                        // above.
                        for (int R = 0; R < 5; R++)
                            for (int C = 0; C < 6; C++)
                            {
                                int Int = (R * 6) + C;
                                if (Int < Game1.player.Inventory.Count)
                                {
                                    if ((Game1.player.Ability[0].ListType == Game1.player.Inventory[Int] && Int == Game1.player.AbilityIndex[0]))
                                    {
                                        if (Input.UsingController)
                                        {
                                            // Each of four values of the bound button selects one
                                            // of four 11-pixel glyph columns in the controller
                                            // row; any other value keeps column 0.
                                            pressedint = 0;
                                            if ((int)Input.B_Button == 4096) { pressedint = 0; }
                                            else if ((int)Input.B_Button == 8192) { pressedint += 11; }
                                            else if ((int)Input.B_Button == 16384) { pressedint += 22; }
                                            else if ((int)Input.B_Button == 32768) { pressedint += 33; }

                                            spriteBatch.Draw(Game1.masterTileset, Left_Corner + offset + new Vector2(32 + C * 92, 16 + R * 88) + new Vector2(12, 8), new Rectangle(pressedint, 672 + Game1.ControllerButtonRow * 16, 11, 12), Color.White, 0f, new Vector2(0, 0), 3, SpriteEffects.None, 1);
                                        }
                                        else
                                        {

                                            spriteBatch.Draw(Game1.masterTileset, Left_Corner + offset + new Vector2(32 + C * 92, 16 + R * 88) + new Vector2(12, 8), new Rectangle(464, 101, 11, 11), Color.White, 0f, new Vector2(0, 0), 4, SpriteEffects.None, 1);
                                            // Keyboard badge: a key cap with the first character
                                            // of the bound key's name, centred because the origin
                                            // is half the text size.
                                            string key = Game1.KeyName(Input.B_Key.ToString());
                                            if (key.Length > 1) key = key.Substring(0, 1);
                                            spriteBatch.DrawString(Game1.font0b, key, Left_Corner + offset + new Vector2(32 + C * 92, 16 + R * 88) + new Vector2(34, 34), Color.Black, 0f, Game1.font0b.MeasureString(key) / 2, 2, SpriteEffects.None, 0f);
                                        }
                                    }
                                    if ((Game1.player.Ability[1].ListType == Game1.player.Inventory[Int] && Int == Game1.player.AbilityIndex[1]))
                                    {
                                        if (Input.UsingController)
                                        {
                                            pressedint = 0;
                                            if ((int)Input.C_Button == 4096) { pressedint = 0; }
                                            else if ((int)Input.C_Button == 8192) { pressedint += 11; }
                                            else if ((int)Input.C_Button == 16384) { pressedint += 22; }
                                            else if ((int)Input.C_Button == 32768) { pressedint += 33; }

                                            spriteBatch.Draw(Game1.masterTileset, Left_Corner + offset + new Vector2(32 + C * 92, 16 + R * 88) + new Vector2(12, 8), new Rectangle(pressedint, 672 + Game1.ControllerButtonRow * 16, 11, 12), Color.White, 0f, new Vector2(0, 0), 3, SpriteEffects.None, 1);
                                        }
                                        else
                                        {

                                            spriteBatch.Draw(Game1.masterTileset, Left_Corner + offset + new Vector2(32 + C * 92, 16 + R * 88) + new Vector2(12, 8), new Rectangle(464, 101, 11, 11), Color.White, 0f, new Vector2(0, 0), 4, SpriteEffects.None, 1);
                                            string key = Game1.KeyName(Input.C_Key.ToString());
                                            if (key.Length > 1) key = key.Substring(0, 1);
                                            spriteBatch.DrawString(Game1.font0b, key, Left_Corner + offset + new Vector2(32 + C * 92, 16 + R * 88) + new Vector2(34, 34), Color.Black, 0f, Game1.font0b.MeasureString(key) / 2, 2, SpriteEffects.None, 0f);
                                        }
                                    }
                                }
                            }
                        // Divider between the grid and the Inventory_NE row.
                        spriteBatch.Draw(Game1.masterTileset, Left_Corner + offset + new Vector2(44, 112 + 218), new Rectangle(349, 336, 109, 3), Color.White, 0f, new Vector2(0, 0), 4, SpriteEffects.None, 0);

                        // Six visible Inventory_NE slots starting at neStartInt, 80 pixels apart;
                        // the frame blinks on the selected one.
                        for (int k = 0; k < 6; k++)
                        {
                            int INT = neStartInt + k;
                            spriteBatch.Draw(Game1.masterTileset, Left_Corner + offset + new Vector2(64 + k * 80, 388), new Rectangle(400, 272, 22, 20), Color.White, 0f, new Vector2(11, 10), 4, SpriteEffects.None, 0);
                            if (INT == InventoryNE_Selection && neSelecting == true && oneSecondTimer > 300)
                            {
                                spriteBatch.Draw(Game1.masterTileset, Left_Corner + offset + new Vector2(64 + k * 80, 388), new Rectangle(400, 294, 22, 20), Color.White, 0f, new Vector2(11, 10), 4, SpriteEffects.None, 0);
                            }
                            if (INT < Game1.player.Inventory_NE.Count)
                            {
                                spriteBatch.Draw(Game1.masterTileset, Left_Corner + offset + new Vector2(64 + k * 80, 388), new Rectangle((int)Game1.player.Inventory_NE[INT] * 32, 592, 32, 32), Color.White, 0f, new Vector2(16), 4, SpriteEffects.None, 0);
                            }
                        }
                        // Held counts for stackable items, drawn after all six icons so the
                        // numbers sit on top; other item types get 0 and show nothing.
                        for (int k = 0; k < 6; k++)
                        {
                            int INT = neStartInt + k;
                            if (INT < Game1.player.Inventory_NE.Count)
                            {
                                int amount = 0;
                                if (Game1.player.Inventory_NE[INT] == EquipableItem.ItemList.Honeycomb)
                                    amount = Game1.player.Count_Honeycombs;
                                else if (Game1.player.Inventory_NE[INT] == EquipableItem.ItemList.CanyonBone)
                                    amount = Game1.player.Count_CanyonBones;
                                else if (Game1.player.Inventory_NE[INT] == EquipableItem.ItemList.CombatScroll)
                                    amount = Game1.player.Count_CombatScrolls;
                                else if (Game1.player.Inventory_NE[INT] == EquipableItem.ItemList.MinotaurCoin)
                                    amount = Game1.player.Count_MinotaurCoins;
                                else if (Game1.player.Inventory_NE[INT] == EquipableItem.ItemList.TreeSeed)
                                    amount = Game1.player.Count_TreeSeeds;
                                else if (Game1.player.Inventory_NE[INT] == EquipableItem.ItemList.Ingred_Gem)
                                    amount = Game1.player.Count_Gems;
                                if (amount != 0)
                                    DrawStringWithBorder2(spriteBatch, "" + amount, Left_Corner + offset + new Vector2(64 + k * 80 + 40, 388 + 48));
                            }
                        }
                        // Scroll arrows: right when more than six items remain past the start,
                        // left when the window has scrolled at all.
                        if (neStartInt + 6 < Game1.player.Inventory_NE.Count)
                        {
                            spriteBatch.Draw(Game1.masterTileset, Left_Corner + offset + new Vector2(64 + 480, 388), new Rectangle(406, 248, 7, 19), Color.White, 0f, new Vector2(11, 9), 4, SpriteEffects.None, 0);

                        }
                        if (neStartInt > 0)
                        {
                            spriteBatch.Draw(Game1.masterTileset, Left_Corner + offset + new Vector2(64 - 20, 388), new Rectangle(406, 248, 7, 19), Color.White, 0f, new Vector2(11, 9), 4, SpriteEffects.FlipHorizontally, 0);
                        }

                        spriteBatch.Draw(Game1.masterTileset, Left_Corner + offset + new Vector2(540, -32), new Rectangle(320, 343, 45, 18), Color.White, 0f, Vector2.Zero, 4, SpriteEffects.None, 0);
                        spriteBatch.Draw(Game1.masterTileset, Left_Corner + offset + new Vector2(580 + 150 - 40, -32), new Rectangle(375, 343, 39, 18), Color.White, 0f, Vector2.Zero, 4, SpriteEffects.None, 0);

                        // The name comes from whichever row holds the cursor; an out-of-range
                        // cursor leaves s empty, so no name is drawn.
                        if (neSelecting == false)
                        {
                            if (InventorySelection < Game1.player.Inventory.Count && InventorySelection > -1)
                            {
                                s = EquipableItem.ReturnItemName(Game1.player.Inventory[InventorySelection]);
                                if (Game1.Language != Game1.Languages.English)
                                    s = TranslationLibrary.translate(s);
                            }
                        }
                        else
                        {
                            if (InventoryNE_Selection < Game1.player.Inventory_NE.Count && InventoryNE_Selection > -1)
                            {
                                s = EquipableItem.ReturnItemName(Game1.player.Inventory_NE[InventoryNE_Selection]);
                                if (Game1.Language != Game1.Languages.English)
                                    s = TranslationLibrary.translate(s);
                            }
                        }
                        // Japanese uses the larger font at 1×. The listed long translated names
                        // use the small font at 0.75, and one of them is split over two lines and
                        // raised a little to fit the plate.
                        if (Game1.Language == Game1.Languages.Japanese)
                        {
                            spriteBatch.DrawString(Game1.fontPS18, s, Left_Corner + offset + new Vector2(572, -10), Color.White, 0f, new Vector2(0, 0), 1f, SpriteEffects.None, 0f);
                        }
                        else if (s == "Bouclier de bulle" || s == "Soupe aux champignons" || s == "Elixir Fantasmagórico" || s == "Burbuja protectora" || s == "Doppelter Schaden" || s == "Escudo Borbulhento" || s == "Médaillon des abeilles" || s == "Teletransportador" || s == "Medallón de abeja" || s == "Medalhão das Abelhas" || s == "Coração de Dragão" || s == "Burbuja protectora" || s == "Parchemin de combat" || s == "Kampfschriftrolle" || s == "Pergamino de combate" || s == "Pergaminho de Combate" || s == "Semente de Árvore" || s == "Pièce de Minotaure" || s == "Minotaurenmünze" || s == "Moneda de minotauro" || s == "Moeda da Lua do Minotauro" || s == "Escudo de Madeira" || s == "Escudo de madera" || s == "Semilla de árbol")
                        {
                            if (s == "Médaillon des abeilles")
                            {
                                s = "Médaillon des \nabeilles";
                                spriteBatch.DrawString(Game1.fontPS12, s, Left_Corner + offset + new Vector2(572, -9), Color.White, 0f, new Vector2(0, 0), 0.75f, SpriteEffects.None, 0f);
                            }
                            else
                            {
                                spriteBatch.DrawString(Game1.fontPS12, s, Left_Corner + offset + new Vector2(572, 2), Color.White, 0f, new Vector2(0, 0), 0.75f, SpriteEffects.None, 0f);
                            }
                        }
                        else
                        {
                            spriteBatch.DrawString(Game1.fontPS12, s, Left_Corner + offset + new Vector2(572, 0), Color.White, 0f, new Vector2(0, 0), 1f, SpriteEffects.None, 0f);
                        }

                        // Heart container: QuarterHearts 1, 2 and 3 each add one more quarter
                        // piece, anchored to a different corner via the origin; 0 shows only the
                        // empty container.
                        int X = 700;
                        int Y = 256;


                        spriteBatch.Draw(Game1.masterTileset, Left_Corner + new Vector2(X, Y), new Rectangle(320, 254, 34, 30), Color.White, 0f, new Vector2(17, 15), 4, SpriteEffects.None, 0);
                        if (Game1.player.QuarterHearts > 0)
                            spriteBatch.Draw(Game1.masterTileset, Left_Corner + new Vector2(X, Y), new Rectangle(354, 246, 13, 11), Color.White, 0f, new Vector2(13, 11), 4, SpriteEffects.None, 0);
                        if (Game1.player.QuarterHearts > 1)
                            spriteBatch.Draw(Game1.masterTileset, Left_Corner + new Vector2(X, Y), new Rectangle(354, 257, 13, 11), Color.White, 0f, new Vector2(13, 0), 4, SpriteEffects.None, 0);
                        if (Game1.player.QuarterHearts > 2)
                            spriteBatch.Draw(Game1.masterTileset, Left_Corner + new Vector2(X, Y), new Rectangle(367, 246, 13, 11), Color.White, 0f, new Vector2(0, 11), 4, SpriteEffects.None, 0);

                        // Crystal container: quarter pieces are added for QuarterCrystals 1 to 3
                        // in the same way.
                        spriteBatch.Draw(Game1.masterTileset, Left_Corner + new Vector2(X + 136, Y), new Rectangle(368, 272, 30, 30), Color.White, 0f, new Vector2(15, 15), 4, SpriteEffects.None, 0);
                        if (Game1.player.QuarterCrystals > 0)
                            spriteBatch.Draw(Game1.masterTileset, Left_Corner + new Vector2(X + 136, Y), new Rectangle(448, 224, 12, 12), Color.White, 0f, new Vector2(6, 12), 4, SpriteEffects.None, 0);
                        if (Game1.player.QuarterCrystals > 1)
                            spriteBatch.Draw(Game1.masterTileset, Left_Corner + new Vector2(X + 136, Y), new Rectangle(448, 224, 12, 12), Color.White, 0f, new Vector2(12, 6), 4, SpriteEffects.None, 0);
                        if (Game1.player.QuarterCrystals > 2)
                            spriteBatch.Draw(Game1.masterTileset, Left_Corner + new Vector2(X + 136, Y), new Rectangle(448, 224, 12, 12), Color.White, 0f, new Vector2(0, 6), 4, SpriteEffects.None, 0);

                        X = 560;
                        Y -= 84;

                        // When the main quest objective value is 47 or higher, one slot with a
                        // single combined image replaces the three key-piece slots; below that,
                        // each owned piece appears in its own slot.
                        if ((int)Game1.Globals.MainQuestObjective >= 47)
                        {
                            spriteBatch.Draw(Game1.masterTileset, offset + Left_Corner + new Vector2(X + 96, Y), new Rectangle(384, 248, 20, 19), Color.White, 0f, Vector2.Zero, 4, SpriteEffects.None, 0);
                            spriteBatch.Draw(Game1.masterTileset, offset + Left_Corner + new Vector2(X + 40 + 96, Y + 40), new Rectangle(544, 656, 39, 24), Color.White, 0f, new Vector2(20, 13), 4, SpriteEffects.None, 0);
                        }
                        else
                        {
                            spriteBatch.Draw(Game1.masterTileset, offset + Left_Corner + new Vector2(X, Y), new Rectangle(384, 248, 20, 19), Color.White, 0f, Vector2.Zero, 4, SpriteEffects.None, 0);
                            spriteBatch.Draw(Game1.masterTileset, offset + Left_Corner + new Vector2(X + 96, Y), new Rectangle(384, 248, 20, 19), Color.White, 0f, Vector2.Zero, 4, SpriteEffects.None, 0);
                            spriteBatch.Draw(Game1.masterTileset, offset + Left_Corner + new Vector2(X + 192, Y), new Rectangle(384, 248, 20, 19), Color.White, 0f, Vector2.Zero, 4, SpriteEffects.None, 0);


                            if (Game1.player.KeyPiece1 == true)
                            {
                                spriteBatch.Draw(Game1.masterTileset, offset + Left_Corner + new Vector2(X + 40, Y + 40), new Rectangle(1280, 592, 32, 32), Color.White, 0f, new Vector2(16), 4, SpriteEffects.None, 0);
                            }
                            if (Game1.player.KeyPiece2 == true)
                            {
                                spriteBatch.Draw(Game1.masterTileset, offset + Left_Corner + new Vector2(X + 40 + 96, Y + 40), new Rectangle(1312, 592, 32, 32), Color.White, 0f, new Vector2(16), 4, SpriteEffects.None, 0);
                            }
                            if (Game1.player.KeyPiece3 == true)
                            {
                                spriteBatch.Draw(Game1.masterTileset, offset + Left_Corner + new Vector2(X + 40 + 192, Y + 40), new Rectangle(1344, 592, 32, 32), Color.White, 0f, new Vector2(16), 4, SpriteEffects.None, 0);
                            }
                        }

                        X = 700;
                        Y = 340 + 84;


                        #region gold and pots
                        // Gold: a coin icon, then each digit drawn separately 34 pixels apart, so
                        // every digit takes the same width; 1205 spans four positions from 0 to
                        // 102.
                        spriteBatch.Draw(Game1.masterTileset, offset + Left_Corner + new Vector2(560, Y - 172), new Rectangle(320, 343, 45, 18), Color.White, 0f, Vector2.Zero, 4, SpriteEffects.None, 0);
                        spriteBatch.Draw(Game1.masterTileset, offset + Left_Corner + new Vector2(560 + 118, Y - 172), new Rectangle(375, 343, 39, 18), Color.White, 0f, Vector2.Zero, 4, SpriteEffects.None, 0);
                        string GoldCounter = Game1.player.Gold.ToString();
                        spriteBatch.Draw(Game1.masterTileset, Left_Corner + new Vector2(560 + 96, Y), new Rectangle(329, 148, 9, 9), Color.White, 0f, Vector2.Zero, 4, SpriteEffects.None, 1f);
                        for (int k = 0; k < GoldCounter.Length; k++)
                            spriteBatch.DrawString(Game1.fontPS18, "" + GoldCounter[k], Left_Corner + new Vector2(560 + 144 + k * 34, Y + 8), Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 1f);
                        #endregion

                        X = 560 + 148;
                        Y = 340 + 196;
                        // The two equipped ability icons, 120 pixels apart, with their B and C
                        // button badges below.
                        spriteBatch.Draw(Game1.masterTileset, Left_Corner + new Vector2(X, Y), new Rectangle(320, 224, 24, 25), Color.White, 0f, new Vector2(12, 12), 4, SpriteEffects.None, 0);
                        spriteBatch.Draw(Game1.masterTileset, Left_Corner + new Vector2(X + 120, Y), new Rectangle(320, 224, 24, 25), Color.White, 0f, new Vector2(12, 12), 4, SpriteEffects.None, 0);
                        spriteBatch.Draw(Game1.masterTileset, Left_Corner + new Vector2(X, Y), new Rectangle((int)Game1.player.Ability[0].ListType * 32, 592, 32, 32), Color.White, 0f, new Vector2(16), 4, SpriteEffects.None, 0);
                        spriteBatch.Draw(Game1.masterTileset, Left_Corner + new Vector2(X + 120, Y), new Rectangle((int)Game1.player.Ability[1].ListType * 32, 592, 32, 32), Color.White, 0f, new Vector2(16), 4, SpriteEffects.None, 0);

                        X += 22;
                        Y += 20;
                        pressedint = 208;

                        if (Input.UsingController)
                        {
                            pressedint = 0;
                            if ((int)Input.B_Button == 4096) { pressedint = 0; }
                            else if ((int)Input.B_Button == 8192) { pressedint += 11; }
                            else if ((int)Input.B_Button == 16384) { pressedint += 22; }
                            else if ((int)Input.B_Button == 32768) { pressedint += 33; }

                            spriteBatch.Draw(Game1.masterTileset, Left_Corner + new Vector2(X, Y - 4), new Rectangle(pressedint, 672 + Game1.ControllerButtonRow * 16, 11, 12), Color.White, 0f, new Vector2(0, 0), 3, SpriteEffects.None, 1);
                            pressedint = 0;
                            if ((int)Input.C_Button == 4096) { pressedint = 0; }
                            else if ((int)Input.C_Button == 8192) { pressedint += 11; }
                            else if ((int)Input.C_Button == 16384) { pressedint += 22; }
                            else if ((int)Input.C_Button == 32768) { pressedint += 33; }

                            spriteBatch.Draw(Game1.masterTileset, Left_Corner + new Vector2(X + 120, Y - 4), new Rectangle(pressedint, 672 + Game1.ControllerButtonRow * 16, 11, 12), Color.White, 0f, new Vector2(0, 0), 3, SpriteEffects.None, 1);
                        }
                        else
                        {

                            spriteBatch.Draw(Game1.masterTileset, Left_Corner + new Vector2(X - 6, Y - 4), new Rectangle(464, 101, 11, 11), Color.White, 0f, new Vector2(0, 0), 4, SpriteEffects.None, 1);
                            spriteBatch.Draw(Game1.masterTileset, Left_Corner + new Vector2(X + 120 - 6, Y - 4), new Rectangle(464, 101, 11, 11), Color.White, 0f, new Vector2(0, 0), 4, SpriteEffects.None, 1);
                            s = Game1.KeyName(Input.B_Key.ToString());
                            if (s.Length > 1)
                                s = s.Substring(0, 1);
                            spriteBatch.DrawString(Game1.font0b, s, Left_Corner + new Vector2(X - 6 + 24 - 2, Y + 22), Color.Black, 0f, Game1.font0b.MeasureString(s) / 2, 2, SpriteEffects.None, 0f);
                            s = Game1.KeyName(Input.C_Key.ToString());
                            if (s.Length > 1)
                                s = s.Substring(0, 1);
                            spriteBatch.DrawString(Game1.font0b, s, Left_Corner + new Vector2(X + 120 - 6 + 24 - 2, Y + 22), Color.Black, 0f, Game1.font0b.MeasureString(s) / 2, 2, SpriteEffects.None, 0f);

                        }
                    }
                    else if (MenuOptions[MenuOptionInt] == "Items")
                    {
                        // Items tab: the ingredient grid shows rows itemsStartRow to itemsStartRow
                        // + 4, 88 pixels across and 80 down; REAL_R puts the first visible row at
                        // the top.
                        Vector2 pos = new Vector2(0f, 0f);
                        pos = new Vector2(104, 188);
                        for (int R = itemsStartRow; R < itemsStartRow + 5; R++)
                        {
                            for (int C = 0; C < 5; C++)
                            {
                                int num = (R * 5) + C;
                                int REAL_R = R - itemsStartRow;
                                spriteBatch.Draw(Game1.masterTileset, Left_Corner + pos + new Vector2(C * 88, REAL_R * 80), new Rectangle(400, 272, 22, 20), Color.White, 0f, new Vector2(11, 10), 4, SpriteEffects.None, 0);
                                // The ingredient frame shows in the first 500 ms of each cycle,
                                // and only while the cursor is in the ingredient grid.
                                if (num == selectedInt && oneSecondTimer < 500 && selectingPotions == false)
                                {
                                    spriteBatch.Draw(Game1.masterTileset, Left_Corner + pos + new Vector2(C * 88, REAL_R * 80), new Rectangle(400, 294, 22, 20), Color.White, 0f, new Vector2(11, 10), 4, SpriteEffects.None, 0);
                                }

                                // Ingredient icons are 20-pixel tiles indexed by ingredient value;
                                // the count is read from Items_Count by the same value and hidden
                                // when 0.
                                if (Game1.player.Ingredients.Count > 0 && num < Game1.player.Ingredients.Count)
                                {
                                    spriteBatch.Draw(Game1.masterTileset, Left_Corner + pos + new Vector2(C * 88, REAL_R * 80), new Rectangle((int)Game1.player.Ingredients[num] * 20, 624, 20, 20), Color.White, 0f, new Vector2(10), 4, SpriteEffects.None, 0);
                                    int count = Game1.player.Items_Count[(int)Game1.player.Ingredients[num]];
                                    if (count != 0)
                                        DrawStringWithBorder2(spriteBatch, "" + count, Left_Corner + pos + new Vector2(C * 88 + 40, REAL_R * 80 + 48));
                                }
                            }
                        }
                        // Up arrow once scrolled; down arrow while ingredients lie past the 25
                        // shown: start 1 with 32 ingredients gives 30 < 32, so it shows.
                        if (itemsStartRow > 0)
                        {
                            spriteBatch.Draw(Game1.masterTileset, Left_Corner + pos + new Vector2(-44, -64), new Rectangle(1264, 560, 110, 6), Color.White, 0f, Vector2.Zero, 4, SpriteEffects.None, 0);
                        }
                        if (itemsStartRow * 5 + 25 < Game1.player.Ingredients.Count)
                        {
                            spriteBatch.Draw(Game1.masterTileset, Left_Corner + pos + new Vector2(-44, -64 + 428), new Rectangle(1264, 567, 110, 6), Color.White, 0f, Vector2.Zero, 4, SpriteEffects.None, 0);
                        }
                        spriteBatch.Draw(Game1.masterTileset, Left_Corner + new Vector2(520, 148), new Rectangle(320, 343, 94, 18), Color.White, 0f, Vector2.Zero, 4, SpriteEffects.None, 0);
                        // The name shows for a valid ingredient, or for a potion when the cursor
                        // is in the potion grid and on a learned potion. Two long French and
                        // Spanish names get a smaller scale.
                        if (selectedInt < Game1.player.Ingredients.Count || selectingPotions == true)
                        {
                            if (selectedInt > -1)
                            {
                                s = "";
                                if (selectingPotions == false)
                                {
                                    s = EquipableItem.ReturnIngredientName(Game1.player.Ingredients[selectedInt]);
                                }
                                else if (selectedInt < Game1.Globals.Learned_Potions.Count)
                                {
                                    s = EquipableItem.ReturnItemName(Game1.Globals.Learned_Potions[selectedInt]);
                                }

                                if (Game1.Language != Game1.Languages.English)
                                    s = TranslationLibrary.translate(s);
                                if (Game1.Language == Game1.Languages.Japanese)
                                {
                                    spriteBatch.DrawString(Game1.fontPS18, s, Left_Corner + new Vector2(556, 170), Color.White, 0f, new Vector2(0, 0), 1f, SpriteEffects.None, 0f);
                                }
                                else if (s == "Soupe aux champignons" || s == "Elixir Fantasmagórico")
                                {
                                    spriteBatch.DrawString(Game1.fontPS12, s, Left_Corner + new Vector2(556, 180), Color.White, 0f, new Vector2(0, 0), 0.85f, SpriteEffects.None, 0f);
                                }
                                else
                                {
                                    spriteBatch.DrawString(Game1.fontPS12, s, Left_Corner + new Vector2(556, 180), Color.White, 0f, new Vector2(0, 0), 1f, SpriteEffects.None, 0f);
                                }
                            }
                        }


                        // Recipe panel header; the title is centred on X + 200 by subtracting half
                        // its measured width.
                        int X = 508;
                        int Y = 228;
                        spriteBatch.Draw(Game1.masterTileset, Left_Corner + new Vector2(X, Y), new Rectangle(320, 366, 100, 54), Color.White, 0, new Vector2(0, 0), 4, SpriteEffects.None, 1f);
                        s = "Recipes";
                        if (Game1.Language != Game1.Languages.English)
                            s = TranslationLibrary.translate(s);
                        if (Game1.Language == Game1.Languages.Japanese)
                        {
                            spriteBatch.DrawString(Game1.fontPS18, s, Left_Corner + new Vector2(X + 140 + 28, Y + 26 - 9), new Color(229, 216, 128), 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
                        }
                        else
                        {
                            spriteBatch.DrawString(Game1.fontPS12, s, Left_Corner + new Vector2(X + 200 - (Game1.fontPS12.MeasureString(s).X * 0.5f), Y + 26 - 2), new Color(229, 216, 128), 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
                        }
                        X += 48;
                        Y += 92;
                        // Learned potions fill a 2×5 grid 76 pixels apart. The selection frame is
                        // full brightness for 500 ms of each cycle and half otherwise.
                        for (int R = 0; R < 2; R++)
                        {
                            for (int C = 0; C < 5; C++)
                            {
                                int num = (R * 5) + C;
                                if (num < Game1.Globals.Learned_Potions.Count)
                                    spriteBatch.Draw(Game1.masterTileset, Left_Corner + new Vector2(X + C * 76, Y + R * 76 - 4), new Rectangle((int)Game1.Globals.Learned_Potions[num] * 32, 592, 32, 32), Color.White, 0f, new Vector2(16), 4, SpriteEffects.None, 0);
                                if (num == selectedInt && selectingPotions == true)
                                {
                                    float fade = .5f;
                                    if (oneSecondTimer < 500)
                                    {
                                        fade = 1;
                                    }
                                    spriteBatch.Draw(Game1.masterTileset, Left_Corner + new Vector2(X + C * 76, Y + R * 76), new Rectangle(470, 292, 22, 22), Color.White * fade, 0f, new Vector2(11, 11), 4, SpriteEffects.None, 1f);
                                }
                                // The new-potion marker sits on the last learned potion while
                                // NewPotionState is above 0, darkened after 500 ms to blink.
                                if (num == Game1.Globals.Learned_Potions.Count - 1 && NewPotionState > 0)
                                {
                                    spriteBatch.Draw(Game1.masterTileset, Left_Corner + new Vector2(X + C * 76, Y + R * 76 - 4), new Rectangle(320, 304, 16, 16), Color.White, 0f, new Vector2(2, 11),4, SpriteEffects.None, 0);
                                    if (oneSecondTimer > 500)
                                    spriteBatch.Draw(Game1.masterTileset, Left_Corner + new Vector2(X + C * 76, Y + R * 76 - 4), new Rectangle(320, 304, 16, 16), Color.Black*0.2f, 0f, new Vector2(2, 11), 4, SpriteEffects.None, 0);
                                }
                            }
                        }

                        X = 546;
                        Y = 464;

                        spriteBatch.Draw(Game1.masterTileset, Left_Corner + new Vector2(X, Y), new Rectangle(464, 400, 82, 22), Color.White, 0f, new Vector2(0, 0), 4, SpriteEffects.None, 0);
                        X = X + 48;
                        Y = Y + 40;
                        // Four ingredient slots of the selected potion's recipe; a recipe of three
                        // entries or fewer, or the one-entry default, draws nothing.
                        for (int C = 0; C < 4; C++)
                        {
                            if (selectingPotions == true)
                            {
                                int[] recipe = new int[] { 8 };
                                if (selectedInt < Game1.Globals.Learned_Potions.Count)
                                    recipe = Game1.Globals.ReturnRecipe(Game1.Globals.Learned_Potions[selectedInt]);
                                if (recipe.Length > 3)
                                {
                                    spriteBatch.Draw(Game1.masterTileset, Left_Corner + new Vector2(X + C * 76, Y), new Rectangle((int)recipe[C] * 20, 624, 20, 20), Color.White, 0f, new Vector2(10), 4, SpriteEffects.None, 0);
                                    // Each slot shows how many of that ingredient the player
                                    // holds; a count of 0 is redrawn in red and the icon dimmed.
                                    int multi = Game1.player.Items_Count[recipe[C]];
                                    DrawStringWithBorder2(spriteBatch, "" + multi, Left_Corner + new Vector2(X + C * 76, Y) + new Vector2(40, 48));
                                    if (multi == 0)
                                    {
                                        spriteBatch.DrawString(Game1.font0b, "" + multi, Left_Corner + new Vector2(X + C * 76, Y) + new Vector2(40, 48), Color.Red * .9f, 0, Game1.font0b.MeasureString("" + multi), 2f, SpriteEffects.None, 0f);
                                        spriteBatch.Draw(Game1.masterTileset, Left_Corner + new Vector2(X + C * 76, Y), new Rectangle((int)recipe[C] * 20, 624, 20, 20), Color.Black * .3f, 0f, new Vector2(10), 4, SpriteEffects.None, 0);
                                    }
                                }
                            }
                        }
                    }
                    else if (MenuOptions[MenuOptionInt] == "Notes")
                    {
                        // Notes tab: five song rows, a four-note head pattern for the selected
                        // song, fruit donations and combat moves.
                        string songname = "";
                        // Each value (1 to 4) picks a note head and its height; this default is
                        // used when the cursor is past the learned songs.
                        int[] wandheads = new int[] { 3, 2, 3, 4 };
                        if (selectedInt < Game1.Globals.Learned_Songs.Count)
                        {
                            if ((int)Game1.Globals.Learned_Songs[selectedInt] == 0) wandheads = new int[] { 4, 3, 2, 4 };
                            if (Game1.Globals.Learned_Songs[selectedInt] == Globaler.Songs.WakeUp) wandheads = new int[] { 3, 3, 2, 3 };
                            if (Game1.Globals.Learned_Songs[selectedInt] == Globaler.Songs.CallHorse) wandheads = new int[] { 2, 4, 4, 2 };
                            if (Game1.Globals.Learned_Songs[selectedInt] == Globaler.Songs.SummonBalloon) wandheads = new int[] { 2, 4, 1, 2 };
                            if (Game1.Globals.Learned_Songs[selectedInt] == Globaler.Songs.GrandpaHint) wandheads = new int[] { 4, 3, 2, 1 };
                        }
                        // Row k shows the k-th learned song, 44 pixels apart. The song's enum
                        // value picks an English title that is then translated; four long
                        // translations use 0.75 scale.
                        for (int k = 0; k < 5; k++)
                        {
                            spriteBatch.Draw(Game1.masterTileset, new Vector2(Left_Corner.X + 96, Left_Corner.Y + 136 + k * 44), new Rectangle(544, 432, 92, 14), Color.White, 0f, Vector2.Zero, 4, SpriteEffects.None, 0);
                            spriteBatch.Draw(Game1.masterTileset, new Vector2(Left_Corner.X + 96 + 240, Left_Corner.Y + 136 + k * 44), new Rectangle(596, 432, 40, 14), Color.White, 0f, Vector2.Zero, 4, SpriteEffects.None, 0);
                            if (k < Game1.Globals.Learned_Songs.Count)
                            {
                                if ((int)Game1.Globals.Learned_Songs[k] == 0) songname = "Minuet of the Desert";
                                if (Game1.Globals.Learned_Songs[k] == Globaler.Songs.WakeUp) songname = "Aria to the Morning";
                                if (Game1.Globals.Learned_Songs[k] == Globaler.Songs.CallHorse) songname = "Concerto of the Hoof";
                                if (Game1.Globals.Learned_Songs[k] == Globaler.Songs.SummonBalloon) songname = "Rising Wind Sonata";
                                if (Game1.Globals.Learned_Songs[k] == Globaler.Songs.GrandpaHint) songname = "Overture of the Wise";
                                if (Game1.Language != Game1.Languages.English)
                                    songname = TranslationLibrary.translate(songname);
                                if (Game1.Language == Game1.Languages.Japanese)
                                {
                                    spriteBatch.DrawString(Game1.fontPS18, songname, new Vector2(Left_Corner.X + 96 + 24, Left_Corner.Y + 138 + k * 44 + 12), new Color(229, 216, 128), 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
                                }
                                else if (songname == "Sonate du vent naissant" || songname == "Sonate des aufkommenden Windes" || songname == "Sonata del viento huracanado" || songname == "Sonata do Vento Crescente")
                                {
                                    spriteBatch.DrawString(Game1.fontPS12, songname, new Vector2(Left_Corner.X + 96 + 24, Left_Corner.Y + 138 + k * 44 + 20), new Color(229, 216, 128), 0f, Vector2.Zero, 0.75f, SpriteEffects.None, 0f);
                                }
                                else
                                {
                                    spriteBatch.DrawString(Game1.fontPS12, songname, new Vector2(Left_Corner.X + 96 + 24, Left_Corner.Y + 138 + k * 44 + 20), new Color(229, 216, 128), 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
                                }
                            }
                        }
                        // Second pass over the selected row: the highlighted bar (blinking, above
                        // 300 ms) and its title in white over the gold one.
                        for (int k = 0; k < 5; k++)
                        {
                            if (k == selectedInt)
                            {
                                if (Game1.Globals.Learned_Songs.Count > 0 && oneSecondTimer > 300)
                                {
                                    spriteBatch.Draw(Game1.masterTileset, new Vector2(Left_Corner.X + 96, Left_Corner.Y + 136 + k * 44), new Rectangle(544, 446, 92, 14), Color.White, 0f, Vector2.Zero, 4, SpriteEffects.None, 0);
                                    spriteBatch.Draw(Game1.masterTileset, new Vector2(Left_Corner.X + 96 + 240, Left_Corner.Y + 136 + k * 44), new Rectangle(596, 446, 40, 14), Color.White, 0f, Vector2.Zero, 4, SpriteEffects.None, 0);
                                }
                                if (k < Game1.Globals.Learned_Songs.Count)
                                {
                                    if ((int)Game1.Globals.Learned_Songs[k] == 0) songname = "Minuet of the Desert";
                                    if (Game1.Globals.Learned_Songs[k] == Globaler.Songs.WakeUp) songname = "Aria to the Morning";
                                    if (Game1.Globals.Learned_Songs[k] == Globaler.Songs.CallHorse) songname = "Concerto of the Hoof";
                                    if (Game1.Globals.Learned_Songs[k] == Globaler.Songs.SummonBalloon) songname = "Rising Wind Sonata";
                                    if (Game1.Globals.Learned_Songs[k] == Globaler.Songs.GrandpaHint) songname = "Overture of the Wise";
                                    if (Game1.Language != Game1.Languages.English)
                                        songname = TranslationLibrary.translate(songname);
                                    if (Game1.Language == Game1.Languages.Japanese)
                                    {
                                        spriteBatch.DrawString(Game1.fontPS18, songname, new Vector2(Left_Corner.X + 96 + 24, Left_Corner.Y + 138 + k * 44 + 12), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
                                    }
                                    else if (songname == "Sonate du vent naissant" || songname == "Sonate des aufkommenden Windes" || songname == "Sonata del viento huracanado" || songname == "Sonata do Vento Crescente")
                                    {
                                        spriteBatch.DrawString(Game1.fontPS12, songname, new Vector2(Left_Corner.X + 96 + 24, Left_Corner.Y + 138 + k * 44 + 20), Color.White, 0f, Vector2.Zero, 0.75f, SpriteEffects.None, 0f);
                                    }
                                    else
                                    {
                                        spriteBatch.DrawString(Game1.fontPS12, songname, new Vector2(Left_Corner.X + 96 + 24, Left_Corner.Y + 138 + k * 44 + 20), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
                                    }
                                }
                            }
                        }

                        spriteBatch.Draw(Game1.masterTileset, Left_Corner + new Vector2(320, 320 + 152), new Rectangle(448, 654, 84, 48), Color.White, 0, new Vector2(49, 24), 4, SpriteEffects.None, 1f);

                        // songname is non-empty once any song is learned, so the note heads show
                        // whenever at least one song exists.
                        if (songname != "")
                            for (int k = 0; k < wandheads.Length; k++)
                            {
                                int sheetX = 389;
                                int offsetY = -32;

                                // A value v moves the head right by 11v in the tileset and down by
                                // 32v on screen: v = 3 gives sheet X 422 and Y offset 64, v = 1
                                // gives 400 and 0.
                                if (wandheads[k] == 0)
                                {
                                    sheetX += 11 * 0;
                                    offsetY += 32 * 0;
                                }
                                if (wandheads[k] == 1)
                                {
                                    sheetX += 11 * 1;
                                    offsetY += 32 * 1;
                                }
                                if (wandheads[k] == 2)
                                {
                                    sheetX += 11 * 2;
                                    offsetY += 32 * 2;
                                }
                                if (wandheads[k] == 3)
                                {
                                    sheetX += 11 * 3;
                                    offsetY += 32 * 3;
                                }
                                if (wandheads[k] == 4)
                                {
                                    sheetX += 11 * 4;
                                    offsetY += 32 * 4;
                                }
                                spriteBatch.Draw(Game1.masterTileset, new Vector2(Left_Corner.X + 28 + 300 - 130 + k * 60, Left_Corner.Y + 474 - 50 + offsetY), new Rectangle(sheetX, 656, 11, 11), Color.White, 0, new Vector2(5, 5), 4, SpriteEffects.None, 1f);
                            }

                        // Four donation rows, 64 pixels apart: apples, oranges, jojobas and
                        // melons, each shown as a count over 6.
                        for (int k = 0; k < 4; k++)
                        {
                            spriteBatch.Draw(Game1.masterTileset, Left_Corner + new Vector2(560, 148 + k * 64), new Rectangle(544, 432, 38, 14), Color.White, 0f, Vector2.Zero, 4, SpriteEffects.None, 0);
                            spriteBatch.Draw(Game1.masterTileset, Left_Corner + new Vector2(560 + 152, 148 + k * 64), new Rectangle(598, 432, 38, 14), Color.White, 0f, Vector2.Zero, 4, SpriteEffects.None, 0);
                            int imgrow = 56;
                            s = Game1.Globals.DonatedApples + "";
                            if (k == 1)
                            {
                                imgrow = 54;
                                s = Game1.Globals.DonatedOranges + "";
                            }
                            else if (k == 2)
                            {
                                imgrow = 57;
                                s = Game1.Globals.DonatedJojobas + "";
                            }
                            else if (k == 3)
                            {
                                imgrow = 55;
                                s = Game1.Globals.DonatedMelons + "";
                            }
                            spriteBatch.Draw(Game1.masterTileset, Left_Corner + new Vector2(560, 148) + new Vector2(64, 28 + k * 64), new Rectangle(imgrow * 20, 624, 20, 20), Color.White, 0, new Vector2(10), 4, SpriteEffects.None, 0);
                            spriteBatch.DrawString(Game1.fontPS18, s + " / 6", Left_Corner + new Vector2(560 + 132, 148 + 18 + k * 64), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0);
                        }

                        spriteBatch.Draw(Game1.masterTileset, Left_Corner + new Vector2(560, 448 + 2), new Rectangle(544, 432, 38, 14), Color.White, 0f, Vector2.Zero, 4, SpriteEffects.None, 0);
                        spriteBatch.Draw(Game1.masterTileset, Left_Corner + new Vector2(560 + 152, 448 + 2), new Rectangle(598, 432, 38, 14), Color.White, 0f, Vector2.Zero, 4, SpriteEffects.None, 0);
                        spriteBatch.Draw(Game1.masterTileset, Left_Corner + new Vector2(560, 448 + 2) + new Vector2(64, 28), new Rectangle(1696, 592, 32, 32), Color.White, 0, new Vector2(16), 4, SpriteEffects.None, 0);
                        // The combat-move total is the scroll count plus one per learned move
                        // flag, shown over 4.
                        int savedMoves = Game1.player.Count_CombatScrolls;
                        if (Game1.player.CombatMove_Blast) savedMoves++;
                        if (Game1.player.CombatMove_Pound) savedMoves++;
                        if (Game1.player.CombatMove_Roll) savedMoves++;
                        if (Game1.player.CombatMove_Spin) savedMoves++;
                        spriteBatch.DrawString(Game1.fontPS18, savedMoves + " / 4", Left_Corner + new Vector2(560, 448 + 2) + new Vector2(64 + 68, 28 - 10), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0);
                    }
                    else if (MenuOptions[MenuOptionInt] == "Settings")
                    {
                        menuSettings.Draw(spriteBatch);
                    }
                    else if (MenuOptions[MenuOptionInt] == "Map")
                    {
                        // Map tab: cuts a 2·half_width × 2·half_height region of Game1.mapTarget
                        // around Map_DrawCenter and draws it centred in the panel at Map_Scale. At
                        // scale 2 that is 450×254 source pixels shown as 900×508.
                        int half_width = (int)(450f / Game1.Mapper.Map_Scale);
                        int half_height = (int)(250f / Game1.Mapper.Map_Scale);

                        spriteBatch.Draw(Game1.mapTarget, Left_Corner+new Vector2(30,100) + new Vector2(452,250), new Rectangle(Game1.Mapper.Map_DrawCenter.X - half_width, Game1.Mapper.Map_DrawCenter.Y - half_height, half_width * 2, half_height * 2 + 4), Color.White, 0f, new Vector2(half_width, half_height), Game1.Mapper.Map_Scale, SpriteEffects.None, 0);
                        // Hint glyphs for the Zoom (A) and Center (B) buttons: the controller
                        // glyph column moves 8 pixels per bound button value, and keyboard shows a
                        // cap with the key's first letter.
                        if (Input.UsingController)
                        {
                            int output = 48;
                            if ((int)Input.A_Button == 4096) { output = 48; }
                            else if ((int)Input.A_Button == 8192) { output += 8; }
                            else if ((int)Input.A_Button == 16384) { output += 16; }
                            else if ((int)Input.A_Button == 32768) { output += 24; }

                            spriteBatch.Draw(Game1.masterTileset, new Vector2(this.Left_Corner.X + 52, this.Left_Corner.Y + 116), new Rectangle(output, 672 + Game1.ControllerButtonRow * 16, 8, 8), Color.White, 0f, Vector2.Zero, 4, SpriteEffects.None, 0f);
                            output = 48;
                            if ((int)Input.B_Button == 4096) { output = 48; }
                            else if ((int)Input.B_Button == 8192) { output += 8; }
                            else if ((int)Input.B_Button == 16384) { output += 16; }
                            else if ((int)Input.B_Button == 32768) { output += 24; }

                            spriteBatch.Draw(Game1.masterTileset, new Vector2(this.Left_Corner.X + 52, this.Left_Corner.Y + 116 + 28), new Rectangle(output, 672 + Game1.ControllerButtonRow * 16, 8, 8), Color.White, 0f, Vector2.Zero, 4, SpriteEffects.None, 0f);

                        }
                        else
                        {
                            spriteBatch.Draw(Game1.masterTileset, new Vector2(this.Left_Corner.X + 52, this.Left_Corner.Y + 116), new Rectangle(465, 102, 9, 9), Color.White, 0f, new Vector2(0, 0), 4, SpriteEffects.None, 1f);
                            spriteBatch.Draw(Game1.masterTileset, new Vector2(this.Left_Corner.X + 52, this.Left_Corner.Y + 116 + 32), new Rectangle(465, 102, 9, 9), Color.White, 0f, new Vector2(0, 0), 4, SpriteEffects.None, 1f);

                            s = Game1.KeyName(Input.A_Key.ToString());
                            if (s.Length > 1)
                                s = s.Substring(0, 1);
                            spriteBatch.DrawString(Game1.font0b, s, new Vector2(this.Left_Corner.X + 52 + 18, this.Left_Corner.Y + 116 + 22), Color.Black, 0f, Game1.font0b.MeasureString(s) / 2, 2, SpriteEffects.None, 0f);
                            s = Game1.KeyName(Input.B_Key.ToString());
                            if (s.Length > 1)
                                s = s.Substring(0, 1);
                            spriteBatch.DrawString(Game1.font0b, s, new Vector2(this.Left_Corner.X + 52 + 18, this.Left_Corner.Y + 116 + 32 + 22), Color.Black, 0f, Game1.font0b.MeasureString(s) / 2, 2, SpriteEffects.None, 0f);
                        }

                        // Labels beside the glyphs, drawn with an outline by
                        // DrawStringWithBorderJ; the keyboard versions sit 4 pixels lower to line
                        // up with the taller key caps.
                        if (Input.UsingController)
                        {
                            s = "Zoom";
                            if (Game1.Language != Game1.Languages.English)
                                s = TranslationLibrary.translate(s);
                            DrawStringWithBorderJ(spriteBatch, s, new Vector2(this.Left_Corner.X + 96, this.Left_Corner.Y + 116));
                            s = "Center";
                            if (Game1.Language != Game1.Languages.English)
                                s = TranslationLibrary.translate(s);
                            DrawStringWithBorderJ(spriteBatch, s, new Vector2(this.Left_Corner.X + 96, this.Left_Corner.Y + 116 + 32));
                        }
                        else
                        {
                            s = "Zoom";
                            if (Game1.Language != Game1.Languages.English)
                                s = TranslationLibrary.translate(s);
                            DrawStringWithBorderJ(spriteBatch, s, new Vector2(this.Left_Corner.X + 96, this.Left_Corner.Y + 116+4));
                            s = "Center";
                            if (Game1.Language != Game1.Languages.English)
                                s = TranslationLibrary.translate(s);
                            DrawStringWithBorderJ(spriteBatch, s, new Vector2(this.Left_Corner.X + 96, this.Left_Corner.Y + 116 + 32 + 4));
                        }
                    }
                    else if (MenuOptions[MenuOptionInt] == "Log")
                    {


                        // Log tab: the quest objective at the top, wrapped to two lines if needed,
                        // then the log image and a scrollbar thumb.
                        float Temp_scale = 1f;
                        SpriteFont Temp_font = Game1.fontPS12;
                        if (Game1.Language == Game1.Languages.Japanese)
                            Temp_font = Game1.fontPS18;
                        spriteBatch.Draw(Game1.masterTileset, Left_Corner + new Vector2(8, 108), new Rectangle(1804, 670, 238, 132), Color.White, 0f, Vector2.Zero, 4, SpriteEffects.None, 0);

                        Temp_scale = 1f;
                        s = "Quest Objective";
                        if (Game1.Language != Game1.Languages.English)
                            s = TranslationLibrary.translate(s);
                        spriteBatch.DrawString(Temp_font, s + ":", Left_Corner + new Vector2(90, 114 + 28), new Color(180, 160, 93), 0f, Vector2.Zero, (Game1.Language != Game1.Languages.Japanese ? 1f : 1f), SpriteEffects.None, 0f);
                        s = Game1.Globals.Return_QuestDescription((int)Game1.Globals.MainQuestObjective);
                        if (Game1.Language != Game1.Languages.English)
                            s = TranslationLibrary.translate(s);
                        // Wraps once at 790 pixels: characters are added until the text reaches
                        // that width. Non-Japanese text is then trimmed back to its last space;
                        // Japanese drops the one character that overflowed. Only one break is
                        // inserted.
                        int MAXES = 1;
                        if ((Game1.fontPS12.MeasureString(s).X * MAXES) > 790)
                        {
                            string top = "";
                            int cnt = 0;
                            while (((Game1.fontPS12.MeasureString(top).X * MAXES) < 790))
                            {
                                top += s[cnt];
                                cnt++;
                                if (cnt >= s.Length)
                                    break;
                            }
                            if (Game1.Language == Game1.Languages.Japanese)
                            {
                                top = top.Substring(0, top.Length - 1);
                                cnt--;
                            }
                            else while (top[top.Length - 1] != ' ')
                                    top = top.Substring(0, top.Length - 1);

                            s = top + "\n" + s.Substring(top.Length);
                        }
                        Temp_scale = 1f;
                        spriteBatch.DrawString(Temp_font, s, Left_Corner + new Vector2(90, 114 + 58), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);

                        Temp_scale = 1f;
                        s = "Log";
                        if (Game1.Language != Game1.Languages.English)
                            s = TranslationLibrary.translate(s);
                        spriteBatch.DrawString(Temp_font, s + ":", Left_Corner + new Vector2(90, 114 + 140), new Color(180, 160, 93), 0f, Vector2.Zero, Temp_scale, SpriteEffects.None, 0f);

                        // The log body is the top-left 766×284 of Game1.mapTarget; logInt does not
                        // offset it here and is used only for the thumb below.
                        Vector2 logOffset = new Vector2((Game1.ScreenWidth / 2 - 390), Game1.ScreenHeight / 2 - 72);

                        spriteBatch.Draw(Game1.mapTarget, logOffset + new Vector2(0, 32), new Rectangle(0, 0, 766, 284), Color.White, 0f, new Vector2(0, 0), 1f, SpriteEffects.None, 0);

                        logOffset = new Vector2((Game1.ScreenWidth / 2 + 384), Game1.ScreenHeight / 2 - 92);
                        float mover2 = 0;
                        // Thumb travel is proportional to scroll: logIntLast 852 and logInt 284
                        // give 284 × 284 / 568 = 142 pixels down. It stays at 0 when the content
                        // is shorter than the view.
                        mover2 = (float)logInt / (float)(logIntLast - 284);
                        mover2 = (float)284 * mover2;
                        if (logIntLast < 284)
                            mover2 = 0;
                        if (mover2 < 0)
                            mover2 = 0;
                        spriteBatch.Draw(Game1.masterTileset, logOffset + new Vector2(0, (int)mover2), new Rectangle(1024, 268, 12, 18), Color.White, 0, new Vector2(0, 0), 4, SpriteEffects.None, 0);
                    }
                    #endregion
                }
            }
            // Title strip: "Paused" in settings-only mode, "Travel" plus its overlay on the travel
            // screen, otherwise the tab bar.
            if (OnlySettings == true)
            {
                s = "Paused";
                if (Game1.Language != Game1.Languages.English)
                    s = TranslationLibrary.translate(s);
                if (Game1.Language == Game1.Languages.Japanese)
                    spriteBatch.DrawString(Game1.fontPS18, s, Left_Corner + new Vector2(480 - (int)(Game1.fontPS18.MeasureString(s).X / 2) + 6, 46), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
                else
                    spriteBatch.DrawString(Game1.fontPS18, s, Left_Corner + new Vector2(480 - (int)(Game1.fontPS18.MeasureString(s).X / 2) + 6, 48), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
            }
            else if (ShowTeleportMap == true)
            {
                s = "Travel";
                if (Game1.Language != Game1.Languages.English)
                    s = TranslationLibrary.translate(s);
                spriteBatch.DrawString(Game1.fontPS18, s, Left_Corner + new Vector2(480 - (int)(Game1.fontPS18.MeasureString(s).X / 2) + 6, 48), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
                spriteBatch.Draw(Game1.masterTileset, Left_Corner + new Vector2(12, 52), new Rectangle(1091, 656, 236, 145), Color.White, 0f, Vector2.Zero, 4, SpriteEffects.None, 0);
            }
            else
            {

                // Tab bar frame, with a controller strip over it when a controller is in use.
                spriteBatch.Draw(Game1.masterTileset, Left_Corner + new Vector2(8, 4), new Rectangle(1328, 644, 238, 158), Color.White, 0f, Vector2.Zero, 4, SpriteEffects.None, 0);
                if (Input.UsingController)
                {
                    spriteBatch.Draw(Game1.masterTileset, Left_Corner + new Vector2(8, 4), new Rectangle(1804, 644, 238, 26), Color.White, 0f, Vector2.Zero, 4, SpriteEffects.None, 0);

                    // ControllerButtonRow picks the bumper art set. The "up" overlay is skipped
                    // while a bumper is held, which shows it pressed, except during a fade or
                    // confirmation, when Update ignores bumpers.
                    if (Game1.ControllerButtonRow == 2)
                    {
                        spriteBatch.Draw(Game1.masterTileset, Left_Corner + new Vector2(268, 28), new Rectangle(1088, 240, 19, 14), Color.White, 0f, Vector2.Zero, 4, SpriteEffects.None, 0);
                        spriteBatch.Draw(Game1.masterTileset, Left_Corner + new Vector2(624, 28), new Rectangle(1107, 240, 19, 14), Color.White, 0f, Vector2.Zero, 4, SpriteEffects.None, 0);

                        if (Input.PressingLeftBumper() == false || Game1.FadeOut == true || menuSettings.sureBool == true)
                            spriteBatch.Draw(Game1.masterTileset, Left_Corner + new Vector2(268, 32), new Rectangle(1088, 254, 19, 14), Color.White, 0f, Vector2.Zero, 4, SpriteEffects.None, 0);
                        if (Input.PressingRightBumper() == false || Game1.FadeOut == true || menuSettings.sureBool == true)
                            spriteBatch.Draw(Game1.masterTileset, Left_Corner + new Vector2(624, 32), new Rectangle(1107, 254, 19, 14), Color.White, 0f, Vector2.Zero, 4, SpriteEffects.None, 0);


                    }
                    else if (Game1.ControllerButtonRow == 1)
                    {
                        spriteBatch.Draw(Game1.masterTileset, Left_Corner + new Vector2(268, 28), new Rectangle(1088, 208, 19, 14), Color.White, 0f, Vector2.Zero, 4, SpriteEffects.None, 0);
                        spriteBatch.Draw(Game1.masterTileset, Left_Corner + new Vector2(624, 28), new Rectangle(1107, 208, 19, 14), Color.White, 0f, Vector2.Zero, 4, SpriteEffects.None, 0);

                        if (Input.PressingLeftBumper() == false || Game1.FadeOut == true || menuSettings.sureBool == true)
                            spriteBatch.Draw(Game1.masterTileset, Left_Corner + new Vector2(268, 32), new Rectangle(1088, 222, 19, 14), Color.White, 0f, Vector2.Zero, 4, SpriteEffects.None, 0);
                        if (Input.PressingRightBumper() == false || Game1.FadeOut == true || menuSettings.sureBool == true)
                            spriteBatch.Draw(Game1.masterTileset, Left_Corner + new Vector2(624, 32), new Rectangle(1107, 222, 19, 14), Color.White, 0f, Vector2.Zero, 4, SpriteEffects.None, 0);

                    }
                    else
                    {
                        if (Input.PressingLeftBumper() == false || Game1.FadeOut == true || menuSettings.sureBool == true)
                            spriteBatch.Draw(Game1.masterTileset, Left_Corner + new Vector2(268, 32), new Rectangle(1050, 268, 19, 13), Color.White, 0f, Vector2.Zero, 4, SpriteEffects.None, 0);
                        if (Input.PressingRightBumper() == false || Game1.FadeOut == true || menuSettings.sureBool == true)
                            spriteBatch.Draw(Game1.masterTileset, Left_Corner + new Vector2(624, 32), new Rectangle(1069, 268, 19, 13), Color.White, 0f, Vector2.Zero, 4, SpriteEffects.None, 0);

                    }
                }
                else
                {
                    // Keyboard arrows for [ and ]; the left one is the right one flipped, and both
                    // show pressed while the key is held.
                    if (Input.IsKeyDown(Keys.OemOpenBrackets) == false || Game1.FadeOut == true || menuSettings.sureBool == true)
                        spriteBatch.Draw(Game1.masterTileset, Left_Corner + new Vector2(268 + 16, 32), new Rectangle(1037, 268, 14, 13), Color.White, 0f, Vector2.Zero, 4, SpriteEffects.FlipHorizontally, 0);
                    if (Input.IsKeyDown(Keys.OemCloseBrackets) == false || Game1.FadeOut == true || menuSettings.sureBool == true)
                        spriteBatch.Draw(Game1.masterTileset, Left_Corner + new Vector2(624 + 4, 32), new Rectangle(1037, 268, 14, 13), Color.White, 0f, Vector2.Zero, 4, SpriteEffects.None, 0);

                }
                // Neighbouring tab names sit this far left and right of the panel's horizontal
                // centre (480); controllers get 12 more for the wider bumper art.
                int adjust = 326;
                if (Input.UsingController)
                    adjust += 12;
                // Previous tab name, wrapping from Equipment to Map.
                if (MenuOptionInt > 0)
                {
                    s = MenuOptions[MenuOptionInt - 1];
                }
                else
                    s = MenuOptions[MenuOptions.Length - 1];
                if (Game1.Language != Game1.Languages.English)
                    s = TranslationLibrary.translate(s);
                if (Game1.Language == Game1.Languages.Japanese)
                    spriteBatch.DrawString(Game1.fontPS18, s, Left_Corner + new Vector2((int)(480 - adjust + 4 - Game1.fontPS12.MeasureString(s).X * .5f), 52), new Color(229, 216, 128), 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
                else if (s == "Configurações" || s == "Equipamiento" || s == "Einstellungen" || s == "Configuración")
                    spriteBatch.DrawString(Game1.fontPS12, s, Left_Corner + new Vector2((int)(480 - adjust + 4 - Game1.fontPS12.MeasureString(s).X * .425f), 52 + 8), new Color(229, 216, 128), 0f, Vector2.Zero, .85f, SpriteEffects.None, 0f);
                else
                    spriteBatch.DrawString(Game1.fontPS12, s, Left_Corner + new Vector2((int)(480 - adjust + 4 - Game1.fontPS12.MeasureString(s).X * .5f), 52 + 8), new Color(229, 216, 128), 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);

                s = MenuOptions[MenuOptionInt];
                if (Game1.Language != Game1.Languages.English)
                    s = TranslationLibrary.translate(s);

                // Current tab title. && binds tighter than ||, so this means Spanish or Portuguese
                // on Equipment or Settings, or German on Settings; those get the smaller font.
                if (Game1.Language == Game1.Languages.Japanese)
                    spriteBatch.DrawString(Game1.fontPS18, s, Left_Corner + new Vector2(480 - (int)(Game1.fontPS18.MeasureString(s).X / 2) + 6, 45), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
                else if ((Game1.Language == Game1.Languages.Spanish || Game1.Language == Game1.Languages.Portuguese) && (MenuOptionInt == 0 || MenuOptionInt == 3) || Game1.Language == Game1.Languages.German && MenuOptionInt == 3)
                    spriteBatch.DrawString(Game1.fontPS12, s, Left_Corner + new Vector2(480 - (int)(Game1.fontPS12.MeasureString(s).X / 2) + 6, 48 + 4), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
                else
                    spriteBatch.DrawString(Game1.fontPS18, s, Left_Corner + new Vector2(480 - (int)(Game1.fontPS18.MeasureString(s).X / 2) + 6, 48), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
                // Next tab name, wrapping from Map to Equipment.
                if (MenuOptionInt < MenuOptions.Length - 1)
                {
                    s = MenuOptions[MenuOptionInt + 1];
                }
                else
                    s = MenuOptions[0];
                if (Game1.Language != Game1.Languages.English)
                    s = TranslationLibrary.translate(s);
                if (Game1.Language == Game1.Languages.Japanese)
                    spriteBatch.DrawString(Game1.fontPS18, s, Left_Corner + new Vector2((int)(480 + adjust + 8 - Game1.fontPS12.MeasureString(s).X * .5f), 52), new Color(229, 216, 128), 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
                else if (s == "Configurações" || s == "Equipamiento" || s == "Einstellungen" || s == "Configuración")
                    spriteBatch.DrawString(Game1.fontPS12, s, Left_Corner + new Vector2((int)(480 + adjust + 8 - Game1.fontPS12.MeasureString(s).X * .425f), 52 + 8), new Color(229, 216, 128), 0f, Vector2.Zero, .85f, SpriteEffects.None, 0f);
                else
                    spriteBatch.DrawString(Game1.fontPS12, s, Left_Corner + new Vector2((int)(480 + adjust + 8 - Game1.fontPS12.MeasureString(s).X * .5f), 52 + 8), new Color(229, 216, 128), 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
            }
        }

        /// <summary>
        /// Maps a found teleporter's level name to its point on the travel map, before the 2.2
        /// scale in Draw. It indexes Teleporters_Found directly, so num has to be in range.
        /// </summary>
        public Point BallonPosition(int num)
        {
            if (Game1.Globals.Teleporters_Found[num] == "overworld-21x17.tmx")
                return new Point(202, 44);
            if (Game1.Globals.Teleporters_Found[num] == "overworld-20x19.tmx")
                return new Point(174, 122);
            if (Game1.Globals.Teleporters_Found[num] == "overworld-23x18.tmx")
                return new Point(281, 77);
            if (Game1.Globals.Teleporters_Found[num] == "jungles-24x21.tmx")
                return new Point(296, 182);
            if (Game1.Globals.Teleporters_Found[num] == "overworld-16x20.tmx")
                return new Point(39, 143);
            if (Game1.Globals.Teleporters_Found[num] == "overworld-17x22.tmx")
                return new Point(71, 208);
            if (Game1.Globals.Teleporters_Found[num] == "overworld-18x18.tmx")
                return new Point(111, 78);
            if (Game1.Globals.Teleporters_Found[num] == "overworld-16x17.tmx")
                return new Point(42, 50);
            if (Game1.Globals.Teleporters_Found[num] == "overworld-25x16.tmx")
                return new Point(327, 26);
            if (Game1.Globals.Teleporters_Found[num] == "overworld-18x21.tmx")
                return new Point(119, 173);
            if (Game1.Globals.Teleporters_Found[num] == "overworld-21x21.tmx")
                return new Point(201, 184);
            if (Game1.Globals.Teleporters_Found[num] == "jungles-25x19.tmx")
                return new Point(345, 118);

            // Names not listed fall back to this point.
            return new Point(212, 48);
        }


        /// <summary>
        /// Ends the pause: saves settings, restores the effects volume, resumes the camera tweener
        /// and any song, and tidies player state that depends on the equipment chosen in the menu.
        /// </summary>
        void ClosePauseMenu()
        {
            IsPaused = false;
            Game1.SaveSettings();
            Game1.playSoundCue("menu_deselect");
            // Clears the new-potion marker only once the Items tab has been seen during this
            // pause.
            if (NewPotionState == 2)
                NewPotionState = 0;
            // A sword hold longer than 100 whose A button was released during the pause is cleared
            // instead of carrying on.
            if (Game1.player.HoldDownSwordTimer > 100 && Input.A_Button_Down() == false)
                Game1.player.ClearPlayer();
            Game1.SfxCategory.SetVolume(Game1.MASTER_SFXVolume / 100f);

            Game1.CamController.tweener.Resume();

            // Same "Song" test as PressedPause. The resume here is not gated by PLAY_SFX.
            if (Game1.CurrentMusic.Name.Contains("Song"))
                Game1.CurrentMusic.Resume();

            // With the falcon on neither ability slot, every PlayerFalcon in the level is marked
            // not alive.
            if (Game1.player.Ability[0].ListType != EquipableItem.ItemList.Falcon && Game1.player.Ability[1].ListType != EquipableItem.ItemList.Falcon)
            {
                foreach (LevelObject L in Game1.CurrentLevel.LevelObjects)
                {
                    if (L is PlayerFalcon)
                    {
                        L.Alive = false;
                    }
                }
            }

            // With the fishing rod on neither slot, a fishing animation in progress is stopped and
            // the player reset.
            if (Game1.player.Ability[0].ListType != EquipableItem.ItemList.FishingRod && Game1.player.Ability[1].ListType != EquipableItem.ItemList.FishingRod
                && Game1.player.CurrentAnimation == Player.Animations.Fishing)
            {
                Game1.player.CurrentAnimation = Player.Animations.Idle;
                Game1.player.ClearPlayer();
            }
        }

        /// <summary>
        /// Draws a selection bar whose width is set by size (96, 128, 176 or 208 pixels): a plain
        /// backing rectangle one pixel narrower on each side, then the tileset bar from row 336 +
        /// size × 16. Both are centred on position.
        /// </summary>
        void DrawSelector(SpriteBatch spriteBatch, Vector2 position, int size = 0)
        {
            int val = 96;
            if (size == 1)
                val = 128;
            else if (size == 2)
                val = 176;
            else if (size == 3)
                val = 208;
            spriteBatch.Draw(Game1.square, position, new Rectangle(0, 0, val - 2, 14), new Color(103, 50, 19), 0, new Vector2((int)(val / 2) - 1, 7), 4, SpriteEffects.None, 1);

            spriteBatch.Draw(Game1.masterTileset, position, new Rectangle(464, 336 + (size * 16), val, 16), Color.White, 0, new Vector2((int)(val / 2), 8), 4, SpriteEffects.None, 1);
        }


        /// <summary>
        /// Outlined text: the string in white at eight one-step offsets (two pixels), then in black
        /// on top, all at 2× in font0b.
        /// </summary>
        private void DrawStringWithBorder(SpriteBatch spriteBatch, string text, Vector2 position)
        {
            spriteBatch.DrawString(Game1.font0b, text, position + new Vector2(2, 0), Color.White, 0, new Vector2(0, 0), 2, SpriteEffects.None, 0f);
            spriteBatch.DrawString(Game1.font0b, text, position + new Vector2(-2, 0), Color.White, 0, new Vector2(0, 0), 2, SpriteEffects.None, 0f);
            spriteBatch.DrawString(Game1.font0b, text, position + new Vector2(0, 2), Color.White, 0, new Vector2(0, 0), 2, SpriteEffects.None, 0f);
            spriteBatch.DrawString(Game1.font0b, text, position + new Vector2(0, -2), Color.White, 0, new Vector2(0, 0), 2, SpriteEffects.None, 0f);
            spriteBatch.DrawString(Game1.font0b, text, position + new Vector2(-2, 2), Color.White, 0, new Vector2(0, 0), 2, SpriteEffects.None, 0f);
            spriteBatch.DrawString(Game1.font0b, text, position + new Vector2(-2, -2), Color.White, 0, new Vector2(0, 0), 2, SpriteEffects.None, 0f);
            spriteBatch.DrawString(Game1.font0b, text, position + new Vector2(2, -2), Color.White, 0, new Vector2(0, 0), 2, SpriteEffects.None, 0f);
            spriteBatch.DrawString(Game1.font0b, text, position + new Vector2(2, 2), Color.White, 0, new Vector2(0, 0), 2, SpriteEffects.None, 0f);

            spriteBatch.DrawString(Game1.font0b, text, position, Color.Black, 0f, new Vector2(0, 0), 2, SpriteEffects.None, 0f);
        }
        /// <summary>
        /// Count label: four black copies offset 4 pixels, then white on top. The origin is the
        /// full text size, so position marks the bottom-right corner and numbers of any length stay
        /// right-aligned to the slot.
        /// </summary>
        private void DrawStringWithBorder2(SpriteBatch spriteBatch, string text, Vector2 position)
        {
            Vector2 pos1 = new Vector2((int)position.X, (int)position.Y);

            spriteBatch.DrawString(Game1.font0b, text, pos1 + new Vector2(4, 0), Color.Black, 0f, Game1.font0b.MeasureString(text), 2, SpriteEffects.None, 0f);
            spriteBatch.DrawString(Game1.font0b, text, pos1 + new Vector2(-4, 0), Color.Black, 0f, Game1.font0b.MeasureString(text), 2, SpriteEffects.None, 0f);
            spriteBatch.DrawString(Game1.font0b, text, pos1 + new Vector2(0, 4), Color.Black, 0f, Game1.font0b.MeasureString(text), 2, SpriteEffects.None, 0f);
            spriteBatch.DrawString(Game1.font0b, text, pos1 + new Vector2(0, -4), Color.Black, 0f, Game1.font0b.MeasureString(text), 2, SpriteEffects.None, 0f);

            spriteBatch.DrawString(Game1.font0b, text, pos1, Color.White, 0f, Game1.font0b.MeasureString(text), 2, SpriteEffects.None, 0f);
        }
        /// <summary>
        /// Same outline as DrawStringWithBorder, but Japanese uses fontPS18 at 1× instead of font0b
        /// at 2×.
        /// </summary>
        private void DrawStringWithBorderJ(SpriteBatch spriteBatch, string text, Vector2 position)
        {
            if (Game1.Language == Game1.Languages.Japanese)
            {
                spriteBatch.DrawString(Game1.fontPS18, text, position + new Vector2(2, 0), Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 0f);
                spriteBatch.DrawString(Game1.fontPS18, text, position + new Vector2(-2, 0), Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 0f);
                spriteBatch.DrawString(Game1.fontPS18, text, position + new Vector2(0, 2), Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 0f);
                spriteBatch.DrawString(Game1.fontPS18, text, position + new Vector2(0, -2), Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 0f);
                spriteBatch.DrawString(Game1.fontPS18, text, position + new Vector2(-2, 2), Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 0f);
                spriteBatch.DrawString(Game1.fontPS18, text, position + new Vector2(-2, -2), Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 0f);
                spriteBatch.DrawString(Game1.fontPS18, text, position + new Vector2(2, -2), Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 0f);
                spriteBatch.DrawString(Game1.fontPS18, text, position + new Vector2(2, 2), Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 0f);

                spriteBatch.DrawString(Game1.fontPS18, text, position, Color.Black, 0f, new Vector2(0, 0), 1, SpriteEffects.None, 0f);
            }
            else
            {
                spriteBatch.DrawString(Game1.font0b, text, position + new Vector2(2, 0), Color.White, 0, new Vector2(0, 0), 2, SpriteEffects.None, 0f);
                spriteBatch.DrawString(Game1.font0b, text, position + new Vector2(-2, 0), Color.White, 0, new Vector2(0, 0), 2, SpriteEffects.None, 0f);
                spriteBatch.DrawString(Game1.font0b, text, position + new Vector2(0, 2), Color.White, 0, new Vector2(0, 0), 2, SpriteEffects.None, 0f);
                spriteBatch.DrawString(Game1.font0b, text, position + new Vector2(0, -2), Color.White, 0, new Vector2(0, 0), 2, SpriteEffects.None, 0f);
                spriteBatch.DrawString(Game1.font0b, text, position + new Vector2(-2, 2), Color.White, 0, new Vector2(0, 0), 2, SpriteEffects.None, 0f);
                spriteBatch.DrawString(Game1.font0b, text, position + new Vector2(-2, -2), Color.White, 0, new Vector2(0, 0), 2, SpriteEffects.None, 0f);
                spriteBatch.DrawString(Game1.font0b, text, position + new Vector2(2, -2), Color.White, 0, new Vector2(0, 0), 2, SpriteEffects.None, 0f);
                spriteBatch.DrawString(Game1.font0b, text, position + new Vector2(2, 2), Color.White, 0, new Vector2(0, 0), 2, SpriteEffects.None, 0f);

                spriteBatch.DrawString(Game1.font0b, text, position, Color.Black, 0f, new Vector2(0, 0), 2, SpriteEffects.None, 0f);
            }
        }

        /// <summary>
        /// Puts the highlighted grid item on ability slot BC (0 for B, 1 for C), swapping slots
        /// when the item is already on the other slot. Each case builds a fresh ability object for
        /// the item type; shields and bows share one class across their variants.
        /// </summary>
        private void AssignInventoryToButton(int BC)
        {
            // Other is the slot not being assigned: BC 0 gives 1, BC 1 gives 0.
            int Other = 0;
            if (BC == Other)
                Other = 1;
            // An empty (-1) or stale cursor does nothing.
            if (InventorySelection > -1 && InventorySelection < Game1.player.Inventory.Count)
            {
                // The item is already on the other slot, so the slots swap. Example: B holds a Bow
                // from index 2, C a Torch from index 5; pressing B on index 5 puts the Torch on B
                // at 5 and the Bow on C at 2.
                if (Game1.player.Ability[Other].ListType == Game1.player.Inventory[InventorySelection])
                {
                    // The slot's current type is saved before it is replaced, so it can be rebuilt
                    // on the other slot.
                    EquipableItem.ItemList Temp = Game1.player.Ability[BC].ListType;
                    // Indices are moved before BC's is overwritten; the other way round would copy
                    // the new index onto both slots.
                    Game1.player.AbilityIndex[Other] = Game1.player.AbilityIndex[BC];

                    Game1.player.AbilityIndex[BC] = InventorySelection;
                    switch (Game1.player.Inventory[InventorySelection])
                    {
                        case EquipableItem.ItemList.Bombs:
                            Game1.player.Ability[BC] = new E_Bombs();
                            break;
                        case EquipableItem.ItemList.Boomerang:
                            Game1.player.Ability[BC] = new E_Boomerang();
                            break;
                        case EquipableItem.ItemList.Shield:
                            Game1.player.Ability[BC] = new E_Shield();
                            break;
                        case EquipableItem.ItemList.WoodShield:
                            Game1.player.Ability[BC] = new E_Shield();
                            break;
                        case EquipableItem.ItemList.MirrorShield:
                            Game1.player.Ability[BC] = new E_Shield();
                            break;
                        case EquipableItem.ItemList.Bow:
                            Game1.player.Ability[BC] = new E_Bow();
                            break;
                        case EquipableItem.ItemList.TriBow:
                            Game1.player.Ability[BC] = new E_Bow();
                            break;
                        case EquipableItem.ItemList.Torch:
                            Game1.player.Ability[BC] = new E_Torch();
                            break;
                        case EquipableItem.ItemList.Guitar:
                            Game1.player.Ability[BC] = new E_Guitar();
                            break;
                        case EquipableItem.ItemList.Shovel:
                            Game1.player.Ability[BC] = new E_Shovel();
                            break;
                        case EquipableItem.ItemList.GrappleHook:
                            Game1.player.Ability[BC] = new E_GrappleHook();
                            break;
                        case EquipableItem.ItemList.Tomahawk:
                            Game1.player.Ability[BC] = new E_Tomahawk();
                            break;
                        case EquipableItem.ItemList.RexTeleporter:
                            Game1.player.Ability[BC] = new E_RexTeleport();
                            break;
                        case EquipableItem.ItemList.FishingRod:
                            Game1.player.Ability[BC] = new E_FishingRod();
                            break;
                        case EquipableItem.ItemList.Accordian:
                            Game1.player.Ability[BC] = new E_Accordian();
                            break;
                        case EquipableItem.ItemList.BeeMedallion:
                            Game1.player.Ability[BC] = new E_BeeSwarm();
                            break;
                        case EquipableItem.ItemList.Falcon:
                            Game1.player.Ability[BC] = new E_Falcon();
                            break;
                        case EquipableItem.ItemList.Jar_Empty:
                            Game1.player.Ability[BC] = new E_Jar_Empty();
                            break;
                        case EquipableItem.ItemList.Jar_Health:
                            Game1.player.Ability[BC] = new E_Jar_Health();
                            break;
                        case EquipableItem.ItemList.Jar_Speedster:
                            Game1.player.Ability[BC] = new E_Jar_Speedster();
                            break;
                        case EquipableItem.ItemList.Jar_ArmorOrbs:
                            Game1.player.Ability[BC] = new E_Jar_Shield();
                            break;
                        case EquipableItem.ItemList.Jar_BubbleShield:
                            Game1.player.Ability[BC] = new E_Jar_BubbleShield();
                            break;
                        case EquipableItem.ItemList.Jar_SlowTime:
                            Game1.player.Ability[BC] = new E_Jar_SlowTime();
                            break;
                        case EquipableItem.ItemList.Jar_Ghost:
                            Game1.player.Ability[BC] = new E_Jar_Ghost();
                            break;
                        case EquipableItem.ItemList.Jar_Sludge:
                            Game1.player.Ability[BC] = new E_Jar_Sludge();
                            break;
                        case EquipableItem.ItemList.Jar_ReduceCost:
                            Game1.player.Ability[BC] = new E_Jar_ReduceMagicCost();
                            break;
                        case EquipableItem.ItemList.Jar_DoubleDamage:
                            Game1.player.Ability[BC] = new E_Jar_DoubleDamage();
                            break;
                        case EquipableItem.ItemList.Jar_Fire:
                            Game1.player.Ability[BC] = new E_Jar_Dragonheart();
                            break;
                        case EquipableItem.ItemList.Jar_Resurrection:
                            Game1.player.Ability[BC] = new E_Jar_Resurrection();
                            break;
                        case EquipableItem.ItemList.Empty:
                            Game1.player.Ability[BC] = new E_Empty();
                            break;
                        default:
                            break;
                    }
                    // For these saved types the other slot is left untouched, so it keeps its
                    // existing ability object.
                    switch (Temp)
                    {
                        case EquipableItem.ItemList.Gold_Key:
                            break;
                        case EquipableItem.ItemList.HeartQ_1:
                            break;
                        case EquipableItem.ItemList.HeartQ_4:
                            break;
                        case EquipableItem.ItemList.Crystal:
                            break;
                        case EquipableItem.ItemList.Ingred_Gem:
                            break;
                        case EquipableItem.ItemList.Letter:
                            break;
                        case EquipableItem.ItemList.Honeycomb:
                            break;
                        case EquipableItem.ItemList.CanyonBone:
                            break;
                        case EquipableItem.ItemList.ResurrectionFlower:
                            break;
                        case EquipableItem.ItemList.Crystal_4:
                            break;
                        case EquipableItem.ItemList.Five_Gems:
                            break;
                        case EquipableItem.ItemList.Package:
                            break;
                        case EquipableItem.ItemList.KeyPiece1:
                            break;
                        case EquipableItem.ItemList.KeyPiece2:
                            break;
                        case EquipableItem.ItemList.KeyPiece3:
                            break;
                        case EquipableItem.ItemList.HeartNecklace:
                            break;
                        case EquipableItem.ItemList.TreeSeed:
                            break;
                        case EquipableItem.ItemList.GoldCoin:
                            break;

                        case EquipableItem.ItemList.WoodSword:
                            break;
                        case EquipableItem.ItemList.GreenGem:
                            break;
                        case EquipableItem.ItemList.BlueGem:
                            break;
                        case EquipableItem.ItemList.Flippers:
                            break;
                        case EquipableItem.ItemList.KingSword:
                            break;
                        case EquipableItem.ItemList.CombatScroll:
                            break;
                        case EquipableItem.ItemList.MinotaurCoin:
                            break;

                        // Every other saved type is rebuilt fresh on the other slot; types with no
                        // case there leave it unchanged.
                        default:
                            switch (Temp)
                            {
                                case EquipableItem.ItemList.Bombs:
                                    Game1.player.Ability[Other] = new E_Bombs();
                                    break;
                                case EquipableItem.ItemList.Boomerang:
                                    Game1.player.Ability[Other] = new E_Boomerang();
                                    break;
                                case EquipableItem.ItemList.Shield:
                                    Game1.player.Ability[Other] = new E_Shield();
                                    break;
                                case EquipableItem.ItemList.WoodShield:
                                    Game1.player.Ability[Other] = new E_Shield();
                                    break;
                                case EquipableItem.ItemList.MirrorShield:
                                    Game1.player.Ability[Other] = new E_Shield();
                                    break;
                                case EquipableItem.ItemList.Bow:
                                    Game1.player.Ability[Other] = new E_Bow();
                                    break;
                                case EquipableItem.ItemList.TriBow:
                                    Game1.player.Ability[Other] = new E_Bow();
                                    break;
                                case EquipableItem.ItemList.Torch:
                                    Game1.player.Ability[Other] = new E_Torch();
                                    break;
                                case EquipableItem.ItemList.Guitar:
                                    Game1.player.Ability[Other] = new E_Guitar();
                                    break;
                                case EquipableItem.ItemList.Shovel:
                                    Game1.player.Ability[Other] = new E_Shovel();
                                    break;
                                case EquipableItem.ItemList.GrappleHook:
                                    Game1.player.Ability[Other] = new E_GrappleHook();
                                    break;
                                case EquipableItem.ItemList.Tomahawk:
                                    Game1.player.Ability[Other] = new E_Tomahawk();
                                    break;
                                case EquipableItem.ItemList.RexTeleporter:
                                    Game1.player.Ability[Other] = new E_RexTeleport();
                                    break;
                                case EquipableItem.ItemList.FishingRod:
                                    Game1.player.Ability[Other] = new E_FishingRod();
                                    break;
                                case EquipableItem.ItemList.Accordian:
                                    Game1.player.Ability[Other] = new E_Accordian();
                                    break;
                                case EquipableItem.ItemList.BeeMedallion:
                                    Game1.player.Ability[Other] = new E_BeeSwarm();
                                    break;
                                case EquipableItem.ItemList.Falcon:
                                    Game1.player.Ability[Other] = new E_Falcon();
                                    break;
                                case EquipableItem.ItemList.Jar_Empty:
                                    Game1.player.Ability[Other] = new E_Jar_Empty();
                                    break;
                                case EquipableItem.ItemList.Jar_Health:
                                    Game1.player.Ability[Other] = new E_Jar_Health();
                                    break;
                                case EquipableItem.ItemList.Jar_Speedster:
                                    Game1.player.Ability[Other] = new E_Jar_Speedster();
                                    break;
                                case EquipableItem.ItemList.Jar_ArmorOrbs:
                                    Game1.player.Ability[Other] = new E_Jar_Shield();
                                    break;
                                case EquipableItem.ItemList.Jar_BubbleShield:
                                    Game1.player.Ability[Other] = new E_Jar_BubbleShield();
                                    break;
                                case EquipableItem.ItemList.Jar_SlowTime:
                                    Game1.player.Ability[Other] = new E_Jar_SlowTime();
                                    break;
                                case EquipableItem.ItemList.Jar_Ghost:
                                    Game1.player.Ability[Other] = new E_Jar_Ghost();
                                    break;
                                case EquipableItem.ItemList.Jar_Sludge:
                                    Game1.player.Ability[Other] = new E_Jar_Sludge();
                                    break;
                                case EquipableItem.ItemList.Jar_ReduceCost:
                                    Game1.player.Ability[Other] = new E_Jar_ReduceMagicCost();
                                    break;
                                case EquipableItem.ItemList.Jar_DoubleDamage:
                                    Game1.player.Ability[Other] = new E_Jar_DoubleDamage();
                                    break;
                                case EquipableItem.ItemList.Jar_Fire:
                                    Game1.player.Ability[Other] = new E_Jar_Dragonheart();
                                    break;
                                case EquipableItem.ItemList.Jar_Resurrection:
                                    Game1.player.Ability[Other] = new E_Jar_Resurrection();
                                    break;
                                case EquipableItem.ItemList.Empty:
                                    Game1.player.Ability[Other] = new E_Empty();
                                    break;
                                default:
                                    break;
                            }


                            break;
                    }
                }
                else
                {
                    // Plain assignment: the index always moves to the selection, but an item type
                    // with no case below, Empty included, leaves the slot's previous ability
                    // object in place.
                    Game1.player.AbilityIndex[BC] = InventorySelection;
                    switch (Game1.player.Inventory[InventorySelection])
                    {
                        case EquipableItem.ItemList.Bombs:
                            Game1.player.Ability[BC] = new E_Bombs();
                            break;
                        case EquipableItem.ItemList.Boomerang:
                            Game1.player.Ability[BC] = new E_Boomerang();
                            break;
                        case EquipableItem.ItemList.Shield:
                            Game1.player.Ability[BC] = new E_Shield();
                            break;
                        case EquipableItem.ItemList.WoodShield:
                            Game1.player.Ability[BC] = new E_Shield();
                            break;
                        case EquipableItem.ItemList.MirrorShield:
                            Game1.player.Ability[BC] = new E_Shield();
                            break;
                        case EquipableItem.ItemList.Bow:
                            Game1.player.Ability[BC] = new E_Bow();
                            break;
                        case EquipableItem.ItemList.TriBow:
                            Game1.player.Ability[BC] = new E_Bow();
                            break;
                        case EquipableItem.ItemList.Torch:
                            Game1.player.Ability[BC] = new E_Torch();
                            break;
                        case EquipableItem.ItemList.Guitar:
                            Game1.player.Ability[BC] = new E_Guitar();
                            break;
                        case EquipableItem.ItemList.Shovel:
                            Game1.player.Ability[BC] = new E_Shovel();
                            break;
                        case EquipableItem.ItemList.GrappleHook:
                            Game1.player.Ability[BC] = new E_GrappleHook();
                            break;
                        case EquipableItem.ItemList.Tomahawk:
                            Game1.player.Ability[BC] = new E_Tomahawk();
                            break;
                        case EquipableItem.ItemList.RexTeleporter:
                            Game1.player.Ability[BC] = new E_RexTeleport();
                            break;
                        case EquipableItem.ItemList.FishingRod:
                            Game1.player.Ability[BC] = new E_FishingRod();
                            break;
                        case EquipableItem.ItemList.Accordian:
                            Game1.player.Ability[BC] = new E_Accordian();
                            break;
                        case EquipableItem.ItemList.BeeMedallion:
                            Game1.player.Ability[BC] = new E_BeeSwarm();
                            break;
                        case EquipableItem.ItemList.Falcon:
                            Game1.player.Ability[BC] = new E_Falcon();
                            break;
                        case EquipableItem.ItemList.Jar_Empty:
                            Game1.player.Ability[BC] = new E_Jar_Empty();
                            break;
                        case EquipableItem.ItemList.Jar_Health:
                            Game1.player.Ability[BC] = new E_Jar_Health();
                            break;
                        case EquipableItem.ItemList.Jar_Speedster:
                            Game1.player.Ability[BC] = new E_Jar_Speedster();
                            break;
                        case EquipableItem.ItemList.Jar_ArmorOrbs:
                            Game1.player.Ability[BC] = new E_Jar_Shield();
                            break;
                        case EquipableItem.ItemList.Jar_BubbleShield:
                            Game1.player.Ability[BC] = new E_Jar_BubbleShield();
                            break;
                        case EquipableItem.ItemList.Jar_SlowTime:
                            Game1.player.Ability[BC] = new E_Jar_SlowTime();
                            break;
                        case EquipableItem.ItemList.Jar_Ghost:
                            Game1.player.Ability[BC] = new E_Jar_Ghost();
                            break;
                        case EquipableItem.ItemList.Jar_Sludge:
                            Game1.player.Ability[BC] = new E_Jar_Sludge();
                            break;
                        case EquipableItem.ItemList.Jar_ReduceCost:
                            Game1.player.Ability[BC] = new E_Jar_ReduceMagicCost();
                            break;
                        case EquipableItem.ItemList.Jar_DoubleDamage:
                            Game1.player.Ability[BC] = new E_Jar_DoubleDamage();
                            break;
                        case EquipableItem.ItemList.Jar_Fire:
                            Game1.player.Ability[BC] = new E_Jar_Dragonheart();
                            break;
                        case EquipableItem.ItemList.Jar_Resurrection:
                            Game1.player.Ability[BC] = new E_Jar_Resurrection();
                            break;
                        default:
                            break;
                    }
                }
            }
        }
    }
}
