/*
 * Runs the game's front end one frame at a time: a timed splash sequence, then a title screen
 * drawn over a live background level, then menus for options, save slots and a start-point list.
 * Update runs the background work every frame, then handles input for just one mode, checked in
 * priority order: splash, the preMenuInt white-flash sequence, an open confirmation dialog, and
 * otherwise the screen chosen by menuState. Draw reads the same fields, so a new menuState or
 * dialog kind needs matching branches in both. Picking a save or a start point rebuilds Game1's
 * session objects with NewGameReset, fills the shared door, quest and player fields, and then
 * hands over to GameState_Playing. Reset puts the menu fields back to the title screen and reloads
 * the background level and music, but it leaves the splash fields as they are.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace BlossomTales2
{
    /// <summary>
    /// The menu is a single shared instance. Its fields, including splash progress and the last
    /// start-point choice, persist for as long as that instance lives, and the private constructor
    /// makes GetInstance the only way to reach it.
    /// </summary>
    public class GameState_Menu : GameState
    {
		private static GameState_Menu instance;
		/// <summary>
		/// Creates the instance on the first call, using the game passed in. Later calls return
		/// that same instance and ignore their argument.
		/// </summary>
		public static GameState_Menu GetInstance(Game1 game)
		{
			if (instance == null)
			{
				instance = new GameState_Menu(game);
			}
			return instance;
		}

        /// <summary>
        /// Renders the background level's light mask into Game1.lightsTarget during Draw. Only the
        /// title screen uses that mask.
        /// </summary>
        Lighting lighting = new Lighting();
        public Color Colour_hudBG = new Color(83, 73, 38);
        /// <summary>
        /// Opacity multiplier for the press prompt. Reset sets it to 1 and starts a tween toward
        /// 0.8 and back, which makes the prompt pulse.
        /// </summary>
        public float pressAlpha;

        /// <summary>
        /// Advanced at the top of Update by the frame time in seconds. It owns the pressAlpha pulse
        /// that Reset starts.
        /// </summary>
        Tweener tweener = new Tweener();

        /// <summary>
        /// Sets the direction of the fadeAlpha ramp. True darkens toward 255; on reaching full
        /// black the ramp exits the game, starts play or advances splashStage. False lightens
        /// toward 0.
        /// </summary>
        private bool fadeOut;

        /// <summary>
        /// Black overlay opacity on a 0..255 scale. The ramp in Update runs only while the value is
        /// strictly between 0 and 255. Setting it to 1 with fadeOut true therefore starts a fade,
        /// while 0, or any value of 255 and up, leaves it parked. Reset sets it to 0. The
        /// select-save screen ignores A once it reaches 1, so a second fade cannot be started.
        /// </summary>
        int fadeAlpha = 100;

        /// <summary>
        /// Millisecond counter. Once it passes 899 it is wound back by 900, so for frames shorter
        /// than 900 ms it stays in 0..899.
        /// </summary>
        int onesecondtimer;

        /// <summary>
        /// A value of -1 keeps the menu hidden on the title screen. Confirming the title sets it to
        /// 0, and Update then adds 8 per step while it is below 230, ending at 232: from 224 one
        /// more step of 8 is taken. Menu text appears above 100, and main-menu input starts above
        /// 200.
        /// </summary>
        float menuWdith = -1;
        int menuState = -1; // -1 = fanfare/splash, 0 = main, 1 = settings, 2 = select_save, 3 = new_game

        /// <summary>
        /// Highlighted main-menu row, matching MenuOptions. When Game1.DisableExit hides the exit
        /// row, its upper bound drops to 1. If it still equals Exit when a fade-out reaches full
        /// black, the game exits.
        /// </summary>
        int mainInt;
        /// <summary>
        /// Row indices of the main menu. Update casts these to int and compares them with mainInt;
        /// the order must match the row order drawn in Draw.
        /// </summary>
        enum MenuOptions
        {
            NewGame = 0,
            Options = 1,
            Exit = 2
        }
        /// <summary>
        /// Selected row on the select-save screen: 0..2 are slots 1..3 and 3 is Back. Reset sets -1
        /// and opening the screen sets 0. The delete confirmation uses it to pick both the file
        /// names and the SaveSlot entry.
        /// </summary>
        int profileInt = -1;

        /// <summary>
        /// True while the modal box is open. It takes input priority over every menu. Draw picks
        /// the box content from it: a reconnect message when Game1.TryToPlugBackIn is set, a
        /// load-error notice when Game1.DidntCompleteLoad is set, and otherwise a yes/no quit or
        /// delete question chosen by menuState.
        /// </summary>
        bool sureBool;
        /// <summary>
        /// Dialog row: 0 is Yes and 1 is No, drawn 60 px apart. The quit dialog opens on Yes, the
        /// delete dialog opens on No, and a failed load sets 0.
        /// </summary>
        int sureInt;

        /// <summary>
        /// True when the select-save highlight is on the delete button to the right of a slot
        /// rather than on the slot itself. Update clears it on Back or on an empty slot, and after
        /// any A press in the dialog.
        /// </summary>
        bool deleteRight;

        /// <summary>
        /// Millisecond counter for the two hold steps of the preMenuInt sequence. Each hold ends
        /// once it passes 1000 ms.
        /// </summary>
        int preMenuTimer;
        /// <summary>
        /// Step of a white-overlay sequence: 0 fade out, 1 hold, 2 fade in, 3 fade out, 4 hold, 5
        /// fade in, 6 fade out, 7 finished. Update runs it only while the value is below 7, so the
        /// initial 8 leaves it idle. While it runs, dialog and menu input are skipped.
        /// </summary>
        int preMenuInt = 8;
        /// <summary>
        /// Opacity of the full-screen white overlay that Draw paints. Fade steps move it by 0.01
        /// per frame, so each fade lasts about 100 frames.
        /// </summary>
        float preMenuAlpha;

        /// <summary>
        /// When set, starting a save slot writes ogStaticCam back into Game1.StaticCamera.
        /// </summary>
        bool overrideStaticCam;
        bool ogStaticCam;

        /// <summary>
        /// When set, starting a save slot restores Input.Map_Key from ogMKey, cast to Keys.
        /// </summary>
        bool overrideMKey;
        int ogMKey = 77; // M

        /// <summary>
        /// Index into MenuOptions2 for the start-point list. Any value above 0 adds two cemetery
        /// gate objects when a game starts. This applies both to the list and to a fresh game begun
        /// from an empty save slot, since neither resets the index first.
        /// </summary>
        int menuOptionInt;

        /// <summary>
        /// Opacity of the title logo, the press prompt and its button icon. Once the menu opens it
        /// falls by 0.02 per frame, reaching 0 after about 50 frames.
        /// </summary>
        float titleFade = 1;

        /// <summary>
        /// Entries of the start-point list, drawn 40 px apart. Update picks a setup branch by
        /// comparing the chosen string with fixed literals, so renaming an entry here needs the
        /// same change in those comparisons.
        /// </summary>
        string[] MenuOptions2 = new string[]
        {
            "The Beginning",
            "Post Orchid Tomb",
            "Morkla Dungeon",
            "Temple Dungeon",
            "Darklands Entrance",
            "Mansion Dungeon",
            "Labyrinth Entrance",
            "Octopus",
            "Ancient Djinn",
            "Mad Scientist",
            "MK Phase 2"
        };

        /// <summary>
        /// Options screen. Update hands it the frame and gets the next menuState back through an
        /// out parameter. Its showLanguages, showResolutions, showControls and pressedEscape flags
        /// decide what a Back press does in this class.
        /// </summary>
        private MenuSettings menuSettings = new MenuSettings(false);

        /// <summary>
        /// Fill colour behind the selector frame in DrawSelector while no dialog is open.
        /// </summary>
        Color fillCol = new Color(41, 22, 65);
        Color bordCol = new Color(253, 211, 13);
        Color subSection = new Color(132, 92, 181);

        /// <summary>
        /// Opacity of main-menu text and of every selector. It rises by 0.025 per frame once
        /// titleFade drops below 0.4. Main-menu A presses count only after it passes 0.9.
        /// </summary>
        float textFade = 0;
        /// <summary>
        /// menuState as it was at the start of this frame. B opens the quit dialog only when both
        /// are 0, so a Back that left options during this frame does not also ask to quit.
        /// </summary>
        int tempMenuState;

        /// <summary>
        /// Splash step: 0 is the first logo, 1 the second logo with its flag, and 2 the warning
        /// text. After step 2 it jumps to 10, which ends the splash and enables the title screen;
        /// Draw uses the same values.
        /// </summary>
        public int splashStage = 0;
        /// <summary>
        /// Milliseconds spent in the current splash step. A cover fade starts after more than 1700
        /// ms in steps 0 and 1, and after more than 4500 ms in step 2. Each step change restarts it
        /// at -500, adding half a second to the next step.
        /// </summary>
        public int splashTimer = 0;
        /// <summary>
        /// True while splashAlpha climbs to cover the screen. When it reaches 1 the step advances
        /// and this flag clears, so the cover fades away again over the new step.
        /// </summary>
        public bool splashFadeOut = false;
        /// <summary>
        /// Opacity of the splash cover, changed by 0.019 per frame; from 0.01 to full takes 53
        /// frames. It starts at 1, so the first logo is revealed from a fully covered screen.
        /// </summary>
        public float splashAlpha = 1;
        /// <summary>
        /// Cover colour. It starts black, so the first logo fades in from black. It is set to white
        /// when the first step change begins, and nothing here sets it back.
        /// </summary>
        public Color splashColour = Color.Black;
        /// <summary>
        /// Scale of the splash logos. It grows by 0.0005 per frame while splashAlpha is below 0.8
        /// and returns to 1 at each step change, giving a slow zoom.
        /// </summary>
        float briveriaScale = 1;
        /// <summary>
        /// Flag animation frame, 0..3, wrapping back to 0 after 3.
        /// </summary>
        int flagFrame;
        int flagTimer;
        /// <summary>
        /// Set by confirming the quit dialog. When the fade-out it starts reaches full black,
        /// Update calls game.Exit.
        /// </summary>
        bool quitTheGame;
		/// <summary>
		/// Private, so GetInstance is the only way to get the menu.
		/// </summary>
		private GameState_Menu(Game1 game) : base(game) { }

		/// <summary>
		/// Nothing is loaded here. Every texture and font this class draws comes from Game1
		/// statics.
		/// </summary>
		public override void LoadContent()
        {

        }

        /// <summary>
        /// Advances one frame. Tweener, the level's animations and lights, music fading, the menu
        /// widening, the fades, the splash cover, the camera and the cut-scene all run every frame.
        /// The input branches are exclusive and run in order: splash, the preMenuInt sequence, the
        /// open dialog, then the screen selected by menuState.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
            onesecondtimer += gameTime.ElapsedGameTime.Milliseconds;
            if (onesecondtimer > 899)
                onesecondtimer -= 900;

            tempMenuState = menuState;

            // Dead animations are removed in place. Stepping i back after RemoveAt makes the loop
            // visit the item that slid into the freed index; a plain forward loop would skip it.
            for (int i = 0; i < Game1.CurrentLevel.Animations.Count; i++)
            {
                Game1.CurrentLevel.Animations[i].Update(gameTime);
                if (!Game1.CurrentLevel.Animations[i].Alive)
                {
                    Game1.CurrentLevel.Animations.RemoveAt(i);
                    i--;
                }
            }
            // The background level's lights are updated every frame, whatever screen is showing.
            for (int i = 0; i < Game1.CurrentLevel.Lights.Count; i++)
            {
                Game1.CurrentLevel.Lights[i].Update(gameTime);
            }
            // Music volume ramp, driven by Game1's FadeMusic fields. The volume sent to
            // MusicCategory is MASTER_MusicVolume / 100 times FadeMusicVol. For example, with a
            // master of 80 and FadeMusicVol at 0.5, one fade-in step of 0.04 gives 0.8 × 0.54 =
            // 0.432.
            if (Game1.PLAY_SFX)
            {
                // Fading out: FadeMusicVol drops by the velocity and is clamped at 0. On the next
                // frame at 0, FadeMusicSong starts through SwitchBGMusicACTUALLY and the velocity
                // goes back to 0.04.
                if (Game1.FadeMusicOut == true)
                {
                    if (Game1.FadeMusicVol > 0)
                    {
                        Game1.FadeMusicVol -= Game1.FadeMusic_Velocity;
                        if (Game1.FadeMusicVol < 0)
                            Game1.FadeMusicVol = 0;
                        Game1.MusicCategory.SetVolume(Game1.MASTER_MusicVolume / 100.0f * Game1.FadeMusicVol);
                    }
                    else
                    {
                        Game1.FadeMusic_Velocity = 0.04f;
                        Game1.FadeMusicVol = 0;
                        Game1.SwitchBGMusicACTUALLY(Game1.FadeMusicSong, 0.03f);
                    }
                }
                else
                {
                    if (Game1.FadeMusicVol < 1.0f)
                    {
                        // Fading in: FadeMusicVol climbs by the velocity. When it passes 1 it is
                        // capped there and the velocity goes back to 0.04 for the next ramp.
                        Game1.FadeMusicVol += Game1.FadeMusic_Velocity;
                        if (Game1.FadeMusicVol > 1.0f)
                        {
                            Game1.FadeMusicVol = 1.0f;
                            Game1.FadeMusic_Velocity = 0.04f;
                        }

                        Game1.MusicCategory.SetVolume(Game1.MASTER_MusicVolume / 100.0f * Game1.FadeMusicVol);
                    }
                    else if (Game1.FadeMusicVol < Game1.MASTER_MusicVolume / 100.0f)
                    {
                        // This step is reached only when FadeMusicVol is already at least 1 but
                        // below MASTER_MusicVolume / 100, which needs a master above 100. The
                        // value is raised to that ratio.
                        Game1.FadeMusicVol = Game1.MASTER_MusicVolume / 100.0f;
                        Game1.MusicCategory.SetVolume(Game1.MASTER_MusicVolume / 100.0f);
                    }
                }
                
            }

            // Menu opening animation. It runs whenever the menu has been opened, including while a
            // dialog is up. The title fades first, and the text starts fading in only once
            // titleFade is below 0.4. With steps of 0.02 and 0.025, textFade passes 0.9 about 67
            // frames after the title was confirmed.
            if (menuWdith > -1)
            {
                if (menuWdith < 230)
                {
                    menuWdith += 8;
                }
                if (titleFade > 0.0f)
                {
                    titleFade -= 0.02f;
                }
                if (textFade < 1 && titleFade < 0.4f)
                {
                    textFade += 0.025f;
                }
            }

            // Splash phase. Until splashStage reaches 10 it replaces all menu and dialog input.
            if (splashStage < 10)
            {
                // flagTimer resets to 0 rather than subtracting 150, so any overshoot is dropped
                // and each flag frame lasts a little over 150 ms.
                flagTimer += gameTime.ElapsedGameTime.Milliseconds;
                if (flagTimer > 150)
                {
                    flagTimer = 0;
                    flagFrame += 1;
                    if (flagFrame > 3)
                        flagFrame = 0;
                }
                if (splashAlpha < 0.8f)
                    briveriaScale += 0.0005f;
                splashTimer += gameTime.ElapsedGameTime.Milliseconds;
                // Step timeout. When it fires, the cover starts climbing from 0.01 in white. For
                // example, the timer restarts at -500 after a step change, so step 1 begins its
                // fade-out 2200 ms after it started.
                if ((splashTimer > 1700 && splashStage < 2) || (splashTimer > 4500 && splashStage > 1))
                {
                    splashTimer = 0;
                    splashFadeOut = true;
                    splashAlpha = 0.01f;
                    splashColour = Color.White;
                    // If a gamepad is connected during the first logo, prompts switch to
                    // controller icons.
                    if (splashStage == 0 && Input.gps.IsConnected == true)
                    {
                        Input.UsingController = true;
                    }
                }
            }
            else if (preMenuInt < 7)
            {
                // Each fade step moves preMenuAlpha by 0.01 and advances once it passes its bound.
                // A fade-out step also zeroes preMenuTimer for the hold that follows.
                if (preMenuInt == 0)
                {
                    if (preMenuAlpha > 0.0)
                    {
                        preMenuAlpha -= 0.01f;
                    }
                    else
                    {
                        preMenuAlpha = 0;
                        preMenuInt = 1;
                        preMenuTimer = 0;
                    }
                }
                else if (preMenuInt == 1)
                {
                    preMenuTimer += gameTime.ElapsedGameTime.Milliseconds;
                    if (preMenuTimer > 1000)
                    {
                        preMenuTimer = 0;
                        preMenuAlpha = 0;
                        preMenuInt = 2;
                    }
                }
                else if (preMenuInt == 2)
                {
                    if (preMenuAlpha < 1.0)
                    {
                        preMenuAlpha += 0.01f;
                    }
                    else
                    {
                        preMenuAlpha = 1;
                        preMenuInt = 3;
                    }
                }
                else if (preMenuInt == 3)
                {
                    if (preMenuAlpha > 0.0)
                    {
                        preMenuAlpha -= 0.01f;
                    }
                    else
                    {
                        preMenuAlpha = 0;
                        preMenuInt = 4;
                        preMenuTimer = 0;
                    }
                }
                else if (preMenuInt == 4)
                {
                    preMenuTimer += gameTime.ElapsedGameTime.Milliseconds;
                    if (preMenuTimer > 1000)
                    {
                        preMenuTimer = 0;
                        preMenuAlpha = 0;
                        preMenuInt = 5;
                    }
                }
                else if (preMenuInt == 5)
                {
                    if (preMenuAlpha < 1.0)
                    {
                        preMenuAlpha += 0.01f;
                    }
                    else
                    {
                        preMenuAlpha = 1;
                        preMenuInt = 6;
                    }
                }
                else if (preMenuInt == 6)
                {
                    if (preMenuAlpha > 0.0)
                    {
                        preMenuAlpha -= 0.01f;
                    }
                    else
                    {
                        preMenuAlpha = 0;
                        preMenuInt = 7;
                        preMenuTimer = 0;
                    }
                }
            }
            else if (sureBool)
            {
                // Reconnect prompt. A, B, C or Escape dismisses it and clears TryToPlugBackIn, so
                // it does not return unless that flag is set again.
                if (Game1.TryToPlugBackIn)
                {
                    if (Input.A_Menu_Pressed() || Input.B_Menu_Pressed() || Input.C_Button_Pressed() || Input.KeyPressed(Keys.Escape))
                    {
                        Game1.TryToPlugBackIn = false;
                        sureBool = false;
                        Game1.playSoundCue("menu_deselect");
                    }
                }
                else
                {
                    // The yes/no pair has two rows, so Down and Up both wrap between 0 and 1.
                    if (Input.PressedDown())
                    {
                        Game1.playSoundCue("menu_switch");
                        sureInt++;
                        if (sureInt > 1)
                        {
                            sureInt = 0;
                        }
                    }
                    if (Input.PressedUp())
                    {
                        Game1.playSoundCue("menu_switch");
                        sureInt--;
                        if (sureInt < 0)
                        {
                            sureInt = 1;
                        }
                    }

                    // B closes the dialog without acting on the choice.
                    if (Input.B_Menu_Pressed())
                    {
                        sureBool = false;
                        Game1.playSoundCue("menu_deselect");
                    }
                    if (Input.A_Menu_Pressed())
                    {
                        // Quit dialog. Yes starts a fade-out with quitTheGame set, and the game
                        // exits when that fade reaches full black. No just closes the dialog.
                        if (menuState == 0)
                        {
                            if (sureInt == 0)
                            {
                                Game1.playSoundCue("menu_deselect");
                                fadeOut = true;
                                fadeAlpha = 1;
                                quitTheGame = true;
                            }
                            else if (sureInt == 1)
                            {
                                sureBool = false;
                                Game1.playSoundCue("menu_deselect");
                            }
                        }
                        else if (menuState == 2)
                        {
                            // The load-error notice shares this dialog and opens with sureInt at
                            // 0. Checking it before sureInt is what keeps an Ok press from running
                            // the delete branch that sureInt 0 would otherwise select.
                            if (Game1.DidntCompleteLoad)
                            {
                                // The failed-load notice shows only Ok, so confirm just closes it
                                // and leaves the save files on disk.
                                Game1.DidntCompleteLoad = false;
                                sureBool = false;
                                Game1.playSoundCue("menu_deselect");
                            }
                            else if (sureInt == 0)
                            {
                                // Deleting slot profileInt removes its main file and the _b and _c
                                // companions. Substring(0, 11) keeps the name without ".txt", so
                                // for profileInt 1 the files are save_file_2.txt,
                                // save_file_2_b.txt and save_file_2_c.txt. Paths are built by
                                // plain concatenation, so Game1.OSDir has to end with a directory
                                // separator.
                                string currentDir = Game1.OSDir;
                                string subDir = "save_file_1.txt";
                                if (profileInt == 1)
                                {
                                    subDir = "save_file_2.txt";
                                }
                                else if (profileInt == 2)
                                {
                                    subDir = "save_file_3.txt";
                                }
                                // Each Exists check lets a missing file pass without error, so a
                                // slot whose companion files were never written still deletes.
                                if (System.IO.File.Exists(currentDir + subDir))
                                {
                                    System.IO.File.Delete(currentDir + subDir);
                                }
                                if (System.IO.File.Exists(currentDir + subDir.Substring(0, 11) + "_b.txt"))
                                {
                                    System.IO.File.Delete(currentDir + subDir.Substring(0, 11) + "_b.txt");
                                }
                                if (System.IO.File.Exists(currentDir + subDir.Substring(0, 11) + "_c.txt"))
                                {
                                    System.IO.File.Delete(currentDir + subDir.Substring(0, 11) + "_c.txt");
                                }

                                // The slot is marked empty in memory and CommitSaveContainer runs
                                // after the files are gone. Draw shows the empty-slot panel from
                                // the next frame.
                                Game1.SaveSlot[profileInt].exists = false;
                                Game1.CommitSaveContainer();
                                sureBool = false;
                                Game1.playSoundCue("menu_select");
                            }
                            else if (sureInt == 1)
                            {
                                sureBool = false;
                                Game1.playSoundCue("menu_deselect");
                            }
                        }
                        // After any A press in this dialog, the highlight goes back to the slot
                        // instead of the delete button.
                        deleteRight = false;
                    }
                    // Once the dialog closes the load-error notice is done with, so the next
                    // delete prompt is drawn as itself.
                    if (!sureBool)
                        Game1.DidntCompleteLoad = false;
                }
            }
            else
            {
                bool gamepadAdvancedStuff = false;
                // A second widening step for menuWdith. Together with the one above, the menu
                // widens by 16 per frame while this branch runs.
                if (menuWdith > -1 && menuWdith < 230)
                {
                    menuWdith += 8;
                }

                // While a fade-out is under way, no menu input is read, so a selection cannot be
                // made twice.
                if (!fadeOut)
                {
                    // Title screen. A loads the starting values through Game1.LoadInitialValues
                    // and opens the main menu, starting its widening from 0.
                    if (menuState == -1)
                    {
                        if (Input.A_Menu_Pressed())
                        {
                            Game1.LoadInitialValues();
                            menuWdith = 0;
                            menuState = 0;
                            Game1.playSoundCue("menu_select");
                        }
                    }
                    else if (menuState == 0)
                    {
                        // Main-menu input waits until the menu is wider than 200. stopIntHere is
                        // the last row index: 2 with the exit row, or 1 when DisableExit hides it.
                        // Up and Down wrap between 0 and that index.
                        if (menuWdith > 200)
                        {
                            int stopIntHere = Game1.DisableExit ? 1 : 2;
                            if (Input.PressedDown())
                            {
                                Game1.playSoundCue("menu_switch");
                                mainInt++;
                                if (mainInt > stopIntHere)
                                {
                                    mainInt = 0;
                                }
                            }
                            if (Input.PressedUp())
                            {
                                Game1.playSoundCue("menu_switch");
                                mainInt--;
                                if (mainInt < 0)
                                {
                                    mainInt = stopIntHere;
                                }
                            }

                            // Requiring textFade above 0.9 keeps a press from landing while the
                            // rows are still mostly transparent.
                            if (Input.A_Menu_Pressed() && textFade > 0.9f)
                            {
                                if (mainInt == (int)MenuOptions.NewGame)
                                {
                                    // Demo builds skip slot selection. A bundled save is copied
                                    // over slot 1 with overwrite set, replacing any existing
                                    // save_file_1.txt in OSDir, and is then loaded as slot 0.
                                    if (Game1.DEMO_MODE)
                                    {
                                        Game1.SfxCategory.SetVolume(Game1.MASTER_SFXVolume / 100.0f);
                                        NewGameReset();

                                        Game1.DidntCompleteLoad = false;
                                        Game1.playSoundCue("menu_select");
                                        Game1.SaveSlotSelected = 0;
                                        System.IO.File.Copy("demo/save_file_1.txt", Game1.OSDir + "save_file_1.txt", true);
                                        // LoadStuff reads slot SaveSlotSelected. A positive
                                        // CanResurrectState is set to 2 and the GUI is told
                                        // through SetResTrue, the same as on the select-save path.
                                        Game1.LoadStuff();
                                        if (Game1.player.CanResurrectState > 0)
                                        {
                                            Game1.player.CanResurrectState = 2;
                                            Game1.Gui.SetResTrue();
                                        }
                                        // The primary and _B door fields both start from the saved
                                        // last door. Below, the primary fields are pointed at
                                        // intro.tmx door 0, type 1, while the _B copies keep the
                                        // saved door. The fade-out then finishes with a switch to
                                        // the playing state, because DEMO_MODE is set and
                                        // menuState is 0.
                                        Game1.FadeNewLevelName = Game1.Globals.LastDoorName;
                                        Game1.FadeNewDoorNumber = Game1.Globals.LastDoorNumber;
                                        Game1.FadeNewDoorType = Game1.Globals.LastDoorType;
                                        Game1.FadeNewDoorSidePosition = Game1.Globals.LastDoorSidePos;
                                        Game1.FadeNewLevelName_B = Game1.Globals.LastDoorName;
                                        Game1.FadeNewDoorNumber_B = Game1.Globals.LastDoorNumber;
                                        Game1.FadeNewDoorType_B = Game1.Globals.LastDoorType;
                                        Game1.FadeNewDoorSidePosition_B = Game1.Globals.LastDoorSidePos;
                                        //DEMO STUFF
                                        Game1.LoadingSave = true;
                                        fadeOut = true;
                                        fadeAlpha = 1;
                                        Game1.SwitchBGMusic("stop", 0.04f, 1f);
                                        Game1.TransitionType = Game1.Transitions.FadeBlack;
                                        Game1.FadeNewLevelName = "intro.tmx";
                                        Game1.FadeNewDoorNumber = 0;
                                        Game1.FadeNewDoorType = 1;
                                    }
                                    else
                                    {
                                        // Full builds open the select-save screen with slot 1
                                        // highlighted, the delete button off and any old
                                        // load-error flag cleared.
                                        menuState = 2;
                                        profileInt = 0;
                                        deleteRight = false;
                                        Game1.DidntCompleteLoad = false;
                                        Game1.playSoundCue("menu_select");
                                    }

                                }
                                else if (mainInt == (int)MenuOptions.Options)
                                {
                                    // Options opens on its first setting.
                                    menuSettings.settingInt = 0;
                                    menuState = 1;
                                    Game1.playSoundCue("menu_select");
                                }
                                else if (mainInt == (int)MenuOptions.Exit)
                                {
                                    // Exit opens the quit dialog with Yes highlighted.
                                    sureBool = true;
                                    sureInt = 0;
                                    Game1.playSoundCue("menu_select");
                                }
                            }
                        }
                    }
                    else if (menuState == 1) //SETTINGS
                    {
                        // menuSettings decides whether the options screen stays open. It returns
                        // the next menuState through the out parameter, and that value is copied
                        // back every frame.
                        int menuSettingInt_Alt = 0;
                        menuSettings.Update(gameTime, menuState, out menuSettingInt_Alt);
                        menuState = menuSettingInt_Alt;
                    }
                    else if (menuState == 2)// Select Save
                    {
                        // Up and Down cycle over four rows, 0..3, wrapping at both ends. Row 3 is
                        // Back.
                        if (Input.PressedDown())
                        {
                            Game1.playSoundCue("menu_switch");
                            profileInt++;
                            if (profileInt > 3)
                            {
                                profileInt = 0;
                            }
                        }
                        if (Input.PressedUp())
                        {
                            Game1.playSoundCue("menu_switch");
                            profileInt--;
                            if (profileInt < 0)
                            {
                                profileInt = 3;
                            }
                        }
                        // Left and Right both just toggle between the slot and its delete button,
                        // and only on slot rows.
                        if (profileInt < 3)
                        {
                            if (Input.PressedRight())
                            {
                                Game1.playSoundCue("menu_switch");
                                if (deleteRight)
                                {
                                    deleteRight = false;
                                }
                                else
                                {
                                    deleteRight = true;
                                }
                            }
                            if (Input.PressedLeft())
                            {
                                Game1.playSoundCue("menu_switch");
                                if (deleteRight)
                                {
                                    deleteRight = false;
                                }
                                else
                                {
                                    deleteRight = true;
                                }
                            }
                        }
                        // A delete button exists only for a saved slot. The toggle is therefore
                        // undone on Back or on an empty slot before anything reads it.
                        if (deleteRight)
                        {
                            if (profileInt == 3)
                            {
                                deleteRight = false;
                            }
                            else if (!Game1.SaveSlot[profileInt].exists)
                            {
                                deleteRight = false;
                            }
                        }

                        if (Input.A_Menu_Pressed() && fadeAlpha < 1)
                        {
                            // A on Back returns to the main menu. A on the delete button opens the
                            // delete dialog with No highlighted. A on a slot starts play from it.
                            if (profileInt == 3)
                            {
                                menuState = 0;
                                Game1.playSoundCue("menu_deselect");
                            }
                            else if (deleteRight)
                            {
                                Game1.playSoundCue("menu_select");
                                sureBool = true;
                                sureInt = 1;
                            }
                            else
                            {
                                // Play path. SFX volume is restored from the master setting and
                                // every session object is rebuilt before loading, so state from an
                                // earlier session does not carry into this one.
                                Game1.SfxCategory.SetVolume(Game1.MASTER_SFXVolume / 100.0f);
                                NewGameReset();

                                // Clearing DidntCompleteLoad first means any value seen after
                                // LoadStuff comes from this load alone.
                                Game1.DidntCompleteLoad = false;
                                Game1.playSoundCue("menu_select");
                                Game1.SaveSlotSelected = profileInt;
                                // An existing save is loaded. For an empty slot, DidntCompleteLoad
                                // is set instead as a marker; the block below reads it as "start a
                                // fresh game" because no dialog is open.
                                if (Game1.SaveSlot[Game1.SaveSlotSelected].exists)
                                {
                                    Game1.LoadStuff();
                                    if (Game1.player.CanResurrectState > 0)
                                    {
                                        Game1.player.CanResurrectState = 2;
                                        Game1.Gui.SetResTrue();
                                    }
                                    // If LoadStuff reports failure through DidntCompleteLoad, the
                                    // slot is shown as empty and the dialog opens on row 0.
                                    // Because DidntCompleteLoad is still set, Draw shows the
                                    // load-error notice with only Ok, and no fade is started, so
                                    // the menu stays usable.
                                    if (Game1.DidntCompleteLoad)
                                    {
                                        Game1.SaveSlot[Game1.SaveSlotSelected].exists = false;

                                        sureBool = true;
                                        sureInt = 0;
                                        Game1.playSoundCue("menu_select");
                                    }
                                    else
                                    {
                                        // After a successful load, the door fields come from the
                                        // save as in the demo path, and the primary ones are then
                                        // aimed at intro.tmx door 0, type 1. Because menuState is
                                        // 2, the fade-out ends by switching to GameState_Playing.
                                        Game1.FadeNewLevelName = Game1.Globals.LastDoorName;
                                        Game1.FadeNewDoorNumber = Game1.Globals.LastDoorNumber;
                                        Game1.FadeNewDoorType = Game1.Globals.LastDoorType;
                                        Game1.FadeNewDoorSidePosition = Game1.Globals.LastDoorSidePos;
                                        Game1.FadeNewLevelName_B = Game1.Globals.LastDoorName;
                                        Game1.FadeNewDoorNumber_B = Game1.Globals.LastDoorNumber;
                                        Game1.FadeNewDoorType_B = Game1.Globals.LastDoorType;
                                        Game1.FadeNewDoorSidePosition_B = Game1.Globals.LastDoorSidePos;
                                        Game1.LoadingSave = true;
                                        fadeOut = true;
                                        fadeAlpha = 1;
                                        Game1.SwitchBGMusic("stop", 0.04f, 1f);
                                        Game1.TransitionType = Game1.Transitions.FadeBlack;
                                        Game1.FadeNewLevelName = "intro.tmx";
                                        Game1.FadeNewDoorNumber = 0;
                                        Game1.FadeNewDoorType = 1;
                                    }
                                }
                                else
                                {
                                    Game1.DidntCompleteLoad = true;
                                }
                                // Fresh game for an empty slot. The sureBool check keeps a failed
                                // load from also starting a new game. The setup matches "The
                                // Beginning" in the start-point list: overworld cell (20, 20)
                                // recorded as found and as current, last-door position 480, 1888,
                                // level intro.tmx door 0, type 1, the intro objective, and sword
                                // and shield level 1, with LoadingSave cleared.
                                if (Game1.DidntCompleteLoad && !sureBool)
                                {
                                    NewGameReset();
                                    fadeOut = true;
                                    fadeAlpha = 1;
                                    Game1.SwitchBGMusic("stop", 0.04f, 1f);
                                    Game1.TransitionType = Game1.Transitions.FadeBlack;
                                    // WaterLevelUp and ChoseGuitar are set for every fresh start,
                                    // both here and in the start-point list.
                                    Game1.WaterLevelUp = true;
                                    Game1.player.ChoseGuitar = true;
                                    // menuOptionInt keeps whatever the start-point list last
                                    // selected. Any entry past the first adds two CemeteryGate
                                    // entries to overworld-20x19.tmx, at x 1364 and x 1528.
                                    if (menuOptionInt > 0)
                                    {
                                        Game1.Perma_Objects.Add(new PermaListItem("overworld-20x19.tmx", "CemeteryGate", new Vector3(1364, 0, 260), 0));
                                        Game1.Perma_Objects.Add(new PermaListItem("overworld-20x19.tmx", "CemeteryGate", new Vector3(1528, 0, 260), 0));

                                    }
                                    Game1.Globals.FoundOW.Add(new Point(20, 20));
                                    Game1.Globals.PlayerLastDoorX = 480;
                                    Game1.Globals.PlayerLastDoorY = 1888;
                                    Game1.Globals.OW_Current_X = 20;
                                    Game1.Globals.OW_Current_Y = 20;
                                    Game1.FadeNewLevelName = "intro.tmx";
                                    Game1.FadeNewDoorNumber = 0;
                                    Game1.FadeNewDoorType = 1;
                                    Game1.Globals.MainQuestObjective = Globaler.MainGameObjective.intro;
                                    Game1.player.SwordLevel = 1;
                                    Game1.player.ShieldLevel = 1;
                                    Game1.LoadingSave = false;
                                }
                                // These restores run for every slot choice, including a failed
                                // load that leaves the dialog open.
                                if (overrideMKey)
                                {
                                    Input.Map_Key = (Keys)ogMKey;
                                }
                                if (overrideStaticCam)
                                {
                                    Game1.StaticCamera = ogStaticCam;
                                }
                            }
                        }
                    }
                    else if (menuState == 3)// New Game
                    {
                        // Start-point list. Up and Down wrap over all MenuOptions2 entries; with
                        // 11 entries the index runs 0..10.
                        if (Input.PressedDown())
                        {
                            Game1.playSoundCue("menu_switch");
                            menuOptionInt++;
                            if (menuOptionInt > MenuOptions2.Length - 1)
                            {
                                menuOptionInt = 0;
                            }
                        }
                        if (Input.PressedUp())
                        {
                            Game1.playSoundCue("menu_switch");
                            menuOptionInt--;
                            if (menuOptionInt < 0)
                            {
                                menuOptionInt = MenuOptions2.Length - 1;
                            }
                        }

                        if (Input.A_Menu_Pressed())
                        {
                            // Confirming a start point sets LoadingSave, rebuilds the session, and
                            // applies the shared starting state. The branch whose literal matches
                            // the chosen entry then applies its loadout and destination. Every
                            // branch except "The Beginning" leaves LoadingSave set.
                            Game1.LoadingSave = true;
                            NewGameReset();
                            fadeOut = true;
                            fadeAlpha = 1;
                            Game1.SwitchBGMusic("stop", 0.04f, 1f);
                            Game1.TransitionType = Game1.Transitions.FadeBlack;
                            Game1.WaterLevelUp = true;
                            Game1.player.ChoseGuitar = true;
                            if (menuOptionInt > 0)
                            {
                                Game1.Perma_Objects.Add(new PermaListItem("overworld-20x19.tmx", "CemeteryGate", new Vector3(1364, 0, 260), 0));
                                Game1.Perma_Objects.Add(new PermaListItem("overworld-20x19.tmx", "CemeteryGate", new Vector3(1528, 0, 260), 0));

                            }
                            Game1.Globals.FoundOW.Add(new Point(20, 20));
                            Game1.Globals.PlayerLastDoorX = 480;
                            Game1.Globals.PlayerLastDoorY = 1888;
                            Game1.Globals.OW_Current_X = 20;
                            Game1.Globals.OW_Current_Y = 20;

                            // "The Beginning" is the same setup as a fresh game from an empty
                            // slot: intro.tmx door 0, type 1, sword and shield level 1, and
                            // LoadingSave cleared.
                            if (MenuOptions2[menuOptionInt] == "The Beginning")
                            {
                                Game1.FadeNewLevelName = "intro.tmx";
                                Game1.FadeNewDoorNumber = 0;
                                Game1.FadeNewDoorType = 1;
                                Game1.Globals.MainQuestObjective = Globaler.MainGameObjective.intro;
                                Game1.player.SwordLevel = 1;
                                Game1.player.ShieldLevel = 1;
                                Game1.LoadingSave = false;
                            }
                            else if (MenuOptions2[menuOptionInt] == "Post Orchid Tomb")
                            {
                                // Each later start point sets maximum health and fills current
                                // health to it, then sets gold, sword and shield levels, owned
                                // items, the quest objective and a destination. This one has 12
                                // health and 200 gold, owns shield and torch, sets Engineer_State
                                // to 1, and enters overworld-20x18.tmx through door 1.
                                Game1.player.MaxHealth = 12;
                                Game1.player.Health = Game1.player.MaxHealth;
                                Game1.player.Gold = 200;
                                Game1.player.SwordLevel = 2;
                                Game1.player.ShieldLevel = 2;
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Shield);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Torch);
                                // Ability holds the two equipped item objects and AbilityIndex
                                // their slot numbers. Every branch here replaces both arrays
                                // together and uses indices 0 and 1.
                                Game1.player.Ability = new EquipableItem[]
                                {
                                    new E_Shield(),
                                    new E_Torch()
                                };
                                Game1.player.AbilityIndex = new int[]
                                {
                                    0,
                                    1
                                };
                                Game1.Globals.MainQuestObjective = Globaler.MainGameObjective.jungles_talkToGruff;
                                // Game1.FadeOut with Game1.FadeAlpha at 255 starts the shared
                                // transition from full black. Draw paints that black while
                                // TransitionType is FadeBlack.
                                Game1.FadeOut = true;
                                Game1.TransitionType = Game1.Transitions.FadeBlack;
                                Game1.FadeAlpha = 255;
                                Game1.FadeNewDoorNumber = 1;
                                Game1.FadeNewLevelName = "overworld-20x18.tmx";
                                Game1.Globals.Engineer_State = 1;
                            }
                            else if (MenuOptions2[menuOptionInt] == "Jungle Town")
                            {
                                Game1.player.MaxHealth = 14;
                                Game1.player.Health = Game1.player.MaxHealth;
                                Game1.player.Gold = 200;
                                Game1.player.SwordLevel = 2;
                                Game1.player.ShieldLevel = 2;
                                Game1.Globals.Engineer_State = 1;
                                Game1.Globals.Learned_Potions.Add(EquipableItem.ItemList.Jar_Health);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Shield);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Torch);
                                Game1.player.Ability = new EquipableItem[]
                                {
                                    new E_Shield(),
                                    new E_Torch()
                                };
                                Game1.player.AbilityIndex = new int[]
                                {
                                    0,
                                    1
                                };
                                Game1.Globals.MainQuestObjective = Globaler.MainGameObjective.jungles_headToTown;
                                Game1.FadeOut = true;
                                Game1.TransitionType = Game1.Transitions.FadeBlack;
                                Game1.FadeAlpha = 255;
                                Game1.FadeNewDoorSidePosition = 960;
                                Game1.FadeNewDoorNumber = -9;
                                Game1.FadeNewDoorType = (int)Door.DoorTypes.TrapDoor;

                                Game1.player.EnteringDoorDirection = 3;
                                Game1.FadeNewLevelName = "jungles-23x21.tmx";
                            }
                            else if (MenuOptions2[menuOptionInt] == "Morkla Dungeon")
                            {
                                // Morkla start: 16 health, a learned health potion, and fishing
                                // rod, bombs and an empty jar added to the basic kit. It enters
                                // morkla-1.tmx through door 4 of type Door, facing direction 1.
                                Game1.player.MaxHealth = 16;
                                Game1.player.Health = Game1.player.MaxHealth;
                                Game1.player.Gold = 200;
                                Game1.player.SwordLevel = 2;
                                Game1.player.ShieldLevel = 2;
                                Game1.Globals.Engineer_State = 1;
                                Game1.Globals.Learned_Potions.Add(EquipableItem.ItemList.Jar_Health);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Shield);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Torch);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.FishingRod);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Bombs);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Jar_Empty);
                                Game1.player.Ability = new EquipableItem[]
                                {
                                    new E_Shield(),
                                    new E_Torch()
                                };
                                Game1.player.AbilityIndex = new int[]
                                {
                                    0,
                                    1
                                };
                                Game1.Globals.MainQuestObjective = Globaler.MainGameObjective.jungles_morklaEnter;
                                Game1.FadeOut = true;
                                Game1.TransitionType = Game1.Transitions.FadeBlack;
                                Game1.FadeAlpha = 255;
                                Game1.player.EnteringDoorDirection = 1;
                                Game1.FadeNewLevelName = "morkla-1.tmx";
                                Game1.FadeNewDoorNumber = 4;
                                Game1.FadeNewDoorType = (int)Door.DoorTypes.Door;
                            }
                            else if (MenuOptions2[menuOptionInt] == "Sunkiss Canyons Entrance")
                            {
                                Game1.player.MaxHealth = 16;
                                Game1.player.Health = Game1.player.MaxHealth;
                                Game1.player.Gold = 200;
                                Game1.player.SwordLevel = 2;
                                Game1.player.ShieldLevel = 2;
                                Game1.Globals.Engineer_State = 1;
                                Game1.Globals.Learned_Potions.Add(EquipableItem.ItemList.Jar_Health);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Shield);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Torch);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.FishingRod);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Bombs);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Bow);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Jar_Health);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Jar_Empty);
                                Game1.player.Inventory_NE.Add(EquipableItem.ItemList.Flippers);
                                Game1.player.HasFlippers = true;
                                Game1.player.Ability = new EquipableItem[]
                                {
                                    new E_Shield(),
                                    new E_Bow()
                                };
                                Game1.player.AbilityIndex = new int[]
                                {
                                    0,
                                    1
                                };
                                Game1.Globals.MainQuestObjective = Globaler.MainGameObjective.canyons_crossBridge;
                                Game1.FadeOut = true;
                                Game1.TransitionType = Game1.Transitions.FadeBlack;
                                Game1.FadeAlpha = 255;
                                Game1.FadeNewDoorSidePosition = 2112;
                                Game1.FadeNewDoorNumber = -9;
                                Game1.FadeNewDoorType = (int)Door.DoorTypes.TrapDoor;

                                Game1.player.EnteringDoorDirection = 1;
                                Game1.FadeNewLevelName = "overworld-18x20.tmx";
                            }
                            else if (MenuOptions2[menuOptionInt] == "Temple Dungeon")
                            {
                                // Temple start: 20 health. It adds the OpenSesame song, bow,
                                // guitar and a health jar, equips torch and bow, and enters
                                // temple-1.tmx through door 1 facing direction 1.
                                Game1.player.MaxHealth = 20;
                                Game1.player.Health = Game1.player.MaxHealth;
                                Game1.player.Gold = 200;
                                Game1.player.SwordLevel = 2;
                                Game1.player.ShieldLevel = 2;
                                Game1.Globals.Engineer_State = 1;
                                Game1.Globals.Learned_Potions.Add(EquipableItem.ItemList.Jar_Health);
                                Game1.Globals.Learned_Songs.Add(Globaler.Songs.OpenSesame);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Shield);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Torch);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.FishingRod);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Bombs);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Bow);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Guitar);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Jar_Health);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Jar_Empty);
                                Game1.player.Inventory_NE.Add(EquipableItem.ItemList.Flippers);
                                Game1.player.HasFlippers = true;
                                Game1.player.Ability = new EquipableItem[]
                                {
                                    new E_Torch(),
                                    new E_Bow()
                                };
                                Game1.player.AbilityIndex = new int[]
                                {
                                    0,
                                    1
                                };
                                Game1.Globals.MainQuestObjective = Globaler.MainGameObjective.canyons_headToVulture;
                                Game1.FadeOut = true;
                                Game1.TransitionType = Game1.Transitions.FadeBlack;
                                Game1.FadeAlpha = 255;
                                Game1.player.EnteringDoorDirection = 1;
                                Game1.FadeNewLevelName = "temple-1.tmx";
                                Game1.FadeNewDoorNumber = 1;
                                Game1.FadeNewDoorType = (int)Door.DoorTypes.Door;
                            }
                            else if (MenuOptions2[menuOptionInt] == "Darklands Entrance")
                            {
                                // Darklands start: 24 health and 500 gold, three learned songs, a
                                // grappling hook and two empty jars, with bow and grappling hook
                                // equipped. It arrives on overworld-23x17.tmx through a TrapDoor
                                // entry numbered -9 at side position 1280, facing direction 2.
                                Game1.player.MaxHealth = 24;
                                Game1.player.Health = Game1.player.MaxHealth;
                                Game1.player.Gold = 500;
                                Game1.player.SwordLevel = 2;
                                Game1.player.ShieldLevel = 2;
                                Game1.Globals.Engineer_State = 1;
                                Game1.Globals.Learned_Potions.Add(EquipableItem.ItemList.Jar_Health);
                                Game1.Globals.Learned_Songs.Add(Globaler.Songs.OpenSesame);
                                Game1.Globals.Learned_Songs.Add(Globaler.Songs.CallHorse);
                                Game1.Globals.Learned_Songs.Add(Globaler.Songs.GrandpaHint);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Shield);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Torch);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.FishingRod);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Bombs);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Bow);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Guitar);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Jar_Health);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.GrappleHook);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Jar_Empty);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Jar_Empty);
                                Game1.player.Inventory_NE.Add(EquipableItem.ItemList.Flippers);
                                Game1.player.HasFlippers = true;
                                Game1.player.Ability = new EquipableItem[]
                                {
                                    new E_Bow(),
                                    new E_GrappleHook()
                                };
                                Game1.player.AbilityIndex = new int[]
                                {
                                    0,
                                    1
                                };
                                Game1.Globals.MainQuestObjective = Globaler.MainGameObjective.dark_headToConstruction;
                                Game1.FadeOut = true;
                                Game1.TransitionType = Game1.Transitions.FadeBlack;
                                Game1.FadeAlpha = 255;
                                Game1.FadeNewDoorSidePosition = 1280;
                                Game1.FadeNewDoorNumber = -9;
                                Game1.FadeNewDoorType = (int)Door.DoorTypes.TrapDoor;

                                Game1.player.EnteringDoorDirection = 2;
                                Game1.FadeNewLevelName = "overworld-23x17.tmx";
                            }
                            else if (MenuOptions2[menuOptionInt] == "Mansion Dungeon")
                            {
                                // Mansion start: 24 health and 400 gold. It adds the ghost potion,
                                // the WakeUp song and a boomerang, and enters mansion-1.tmx
                                // through door 1.
                                Game1.player.MaxHealth = 24;
                                Game1.player.Health = Game1.player.MaxHealth;
                                Game1.player.Gold = 400;
                                Game1.player.SwordLevel = 2;
                                Game1.player.ShieldLevel = 2;
                                Game1.Globals.Engineer_State = 1;
                                Game1.Globals.Learned_Potions.Add(EquipableItem.ItemList.Jar_Health);
                                Game1.Globals.Learned_Potions.Add(EquipableItem.ItemList.Jar_Ghost);
                                Game1.Globals.Learned_Songs.Add(Globaler.Songs.WakeUp);
                                Game1.Globals.Learned_Songs.Add(Globaler.Songs.OpenSesame);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Shield);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Torch);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.FishingRod);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Bombs);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Bow);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Guitar);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Jar_Health);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.GrappleHook);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Jar_Empty);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Jar_Empty);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Boomerang);
                                Game1.player.Inventory_NE.Add(EquipableItem.ItemList.Flippers);
                                Game1.player.HasFlippers = true;
                                Game1.player.Ability = new EquipableItem[]
                                {
                                    new E_Bow(),
                                    new E_GrappleHook()
                                };
                                Game1.player.AbilityIndex = new int[]
                                {
                                    0,
                                    1
                                };
                                Game1.Globals.MainQuestObjective = Globaler.MainGameObjective.dark_openMiniBossDoor;
                                Game1.FadeOut = true;
                                Game1.TransitionType = Game1.Transitions.FadeBlack;
                                Game1.FadeAlpha = 255;
                                Game1.player.EnteringDoorDirection = 1;
                                Game1.FadeNewLevelName = "mansion-1.tmx";
                                Game1.FadeNewDoorNumber = 1;
                                Game1.FadeNewDoorType = (int)Door.DoorTypes.Door;
                            }
                            else if (MenuOptions2[menuOptionInt] == "Labyrinth Entrance")
                            {
                                // Labyrinth start: the mansion loadout plus RexTeleporter, with 28
                                // health and 500 gold. It enters overworld-18x18.tmx at door -2,
                                // side position 1408.
                                Game1.player.MaxHealth = 28;
                                Game1.player.Health = Game1.player.MaxHealth;
                                Game1.player.Gold = 500;
                                Game1.player.SwordLevel = 2;
                                Game1.player.ShieldLevel = 2;
                                Game1.Globals.Engineer_State = 1;
                                Game1.Globals.Learned_Potions.Add(EquipableItem.ItemList.Jar_Health);
                                Game1.Globals.Learned_Potions.Add(EquipableItem.ItemList.Jar_Ghost);
                                Game1.Globals.Learned_Songs.Add(Globaler.Songs.WakeUp);
                                Game1.Globals.Learned_Songs.Add(Globaler.Songs.OpenSesame);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Shield);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Torch);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.FishingRod);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Bombs);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Bow);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Guitar);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Jar_Health);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.GrappleHook);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Jar_Empty);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Jar_Empty);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Boomerang);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.RexTeleporter);
                                Game1.player.Inventory_NE.Add(EquipableItem.ItemList.Flippers);
                                Game1.player.HasFlippers = true;
                                Game1.player.Ability = new EquipableItem[]
                                {
                                    new E_Bow(),
                                    new E_GrappleHook()
                                };
                                Game1.player.AbilityIndex = new int[]
                                {
                                    0,
                                    1
                                };
                                Game1.Globals.MainQuestObjective = Globaler.MainGameObjective.lab_openDoor;
                                Game1.FadeOut = true;
                                Game1.TransitionType = Game1.Transitions.FadeBlack;
                                Game1.FadeAlpha = 255;
                                Game1.FadeNewLevelName = "overworld-18x18.tmx";
                                Game1.FadeNewDoorSidePosition = 1408;
                                Game1.FadeNewDoorNumber = -2;
                                Game1.FadeNewDoorType = (int)Door.DoorTypes.Door;

                                Game1.player.EnteringDoorDirection = 1;
                            }
                            else if (MenuOptions2[menuOptionInt] == "Octopus")
                            {
                                // Octopus boss start: 12 health, the Morkla kit plus flippers,
                                // with shield and bombs equipped. Flippers go into Inventory_NE
                                // and HasFlippers is set alongside, as in every branch here that
                                // grants them. It enters morkla-octopus.tmx through door 6.
                                Game1.player.MaxHealth = 12;
                                Game1.player.Health = Game1.player.MaxHealth;
                                Game1.player.Gold = 200;
                                Game1.player.SwordLevel = 2;
                                Game1.player.ShieldLevel = 2;
                                Game1.Globals.Engineer_State = 1;
                                Game1.Globals.Learned_Potions.Add(EquipableItem.ItemList.Jar_Health);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Shield);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Torch);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.FishingRod);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Bombs);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Jar_Empty);
                                Game1.player.Inventory_NE.Add(EquipableItem.ItemList.Flippers);
                                Game1.player.HasFlippers = true;
                                Game1.player.Ability = new EquipableItem[]
                                {
                                    new E_Shield(),
                                    new E_Bombs()
                                };
                                Game1.player.AbilityIndex = new int[]
                                {
                                    0,
                                    1
                                };
                                Game1.Globals.MainQuestObjective = Globaler.MainGameObjective.jungles_morklaGetEyes;
                                Game1.FadeOut = true;
                                Game1.TransitionType = Game1.Transitions.FadeBlack;
                                Game1.FadeAlpha = 255;
                                Game1.player.EnteringDoorDirection = 1;
                                Game1.FadeNewLevelName = "morkla-octopus.tmx";
                                Game1.FadeNewDoorNumber = 6;
                                Game1.FadeNewDoorType = (int)Door.DoorTypes.Door;
                            }
                            else if (MenuOptions2[menuOptionInt] == "Ancient Djinn")
                            {
                                // Djinn boss start: 16 health, the temple kit plus grappling hook,
                                // with bombs and bow equipped. It enters temple-genieBoss.tmx
                                // through door 1.
                                Game1.player.MaxHealth = 16;
                                Game1.player.Health = Game1.player.MaxHealth;
                                Game1.player.Gold = 200;
                                Game1.player.SwordLevel = 2;
                                Game1.player.ShieldLevel = 2;
                                Game1.Globals.Engineer_State = 1;
                                Game1.Globals.Learned_Potions.Add(EquipableItem.ItemList.Jar_Health);
                                Game1.Globals.Learned_Songs.Add(Globaler.Songs.OpenSesame);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Shield);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Torch);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.FishingRod);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Bombs);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Bow);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Guitar);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.GrappleHook);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Jar_Health);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Jar_Empty);
                                Game1.player.Inventory_NE.Add(EquipableItem.ItemList.Flippers);
                                Game1.player.HasFlippers = true;
                                Game1.player.Ability = new EquipableItem[]
                                {
                                    new E_Bombs(),
                                    new E_Bow()
                                };
                                Game1.player.AbilityIndex = new int[]
                                {
                                    0,
                                    1
                                };
                                Game1.Globals.MainQuestObjective = Globaler.MainGameObjective.canyons_headToGolem;
                                Game1.FadeOut = true;
                                Game1.TransitionType = Game1.Transitions.FadeBlack;
                                Game1.FadeAlpha = 255;
                                Game1.player.EnteringDoorDirection = 1;
                                Game1.FadeNewLevelName = "temple-genieBoss.tmx";
                                Game1.FadeNewDoorNumber = 1;
                                Game1.FadeNewDoorType = (int)Door.DoorTypes.Door;
                            }
                            else if (MenuOptions2[menuOptionInt] == "Mad Scientist")
                            {
                                // Scientist boss start: the labyrinth kit with bow and boomerang
                                // equipped, 24 health and 400 gold. It enters
                                // mansion-bossScientist.tmx through door 1.
                                Game1.player.MaxHealth = 24;
                                Game1.player.Health = Game1.player.MaxHealth;
                                Game1.player.Gold = 400;
                                Game1.player.SwordLevel = 2;
                                Game1.player.ShieldLevel = 2;
                                Game1.Globals.Engineer_State = 1;
                                Game1.Globals.Learned_Potions.Add(EquipableItem.ItemList.Jar_Health);
                                Game1.Globals.Learned_Potions.Add(EquipableItem.ItemList.Jar_Ghost);
                                Game1.Globals.Learned_Songs.Add(Globaler.Songs.WakeUp);
                                Game1.Globals.Learned_Songs.Add(Globaler.Songs.OpenSesame);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Shield);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Torch);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.FishingRod);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Bombs);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Bow);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Guitar);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Jar_Health);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.GrappleHook);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Jar_Empty);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Jar_Empty);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Boomerang);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.RexTeleporter);
                                Game1.player.Inventory_NE.Add(EquipableItem.ItemList.Flippers);
                                Game1.player.HasFlippers = true;
                                Game1.player.Ability = new EquipableItem[]
                                {
                                    new E_Bow(),
                                    new E_Boomerang()
                                };
                                Game1.player.AbilityIndex = new int[]
                                {
                                    0,
                                    1
                                };
                                Game1.Globals.MainQuestObjective = Globaler.MainGameObjective.dark_fightScientist;
                                Game1.FadeOut = true;
                                Game1.TransitionType = Game1.Transitions.FadeBlack;
                                Game1.FadeAlpha = 255;
                                Game1.player.EnteringDoorDirection = 1;
                                Game1.FadeNewLevelName = "mansion-bossScientist.tmx";
                                Game1.FadeNewDoorNumber = 1;
                                Game1.FadeNewDoorType = (int)Door.DoorTypes.Door;
                            }
                            else if (MenuOptions2[menuOptionInt] == "MK Phase 2")
                            {
                                // Strongest start: shield level 3 with MirrorShield in place of
                                // Shield, a resurrection jar, 28 health and 500 gold, with bow and
                                // bombs equipped. It enters castle-minotaurThroneOutside.tmx at
                                // door -1, side position 1408.
                                Game1.player.MaxHealth = 28;
                                Game1.player.Health = Game1.player.MaxHealth;
                                Game1.player.Gold = 500;
                                Game1.player.SwordLevel = 2;
                                Game1.player.ShieldLevel = 3;
                                Game1.Globals.Engineer_State = 1;
                                Game1.Globals.Learned_Potions.Add(EquipableItem.ItemList.Jar_Health);
                                Game1.Globals.Learned_Potions.Add(EquipableItem.ItemList.Jar_Ghost);
                                Game1.Globals.Learned_Songs.Add(Globaler.Songs.WakeUp);
                                Game1.Globals.Learned_Songs.Add(Globaler.Songs.OpenSesame);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.MirrorShield);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Torch);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.FishingRod);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Bombs);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Bow);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Guitar);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Jar_Health);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.GrappleHook);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Jar_Resurrection);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Jar_Empty);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.Boomerang);
                                Game1.player.Inventory.Add(EquipableItem.ItemList.RexTeleporter);
                                Game1.player.Inventory_NE.Add(EquipableItem.ItemList.Flippers);
                                Game1.player.HasFlippers = true;
                                Game1.player.Ability = new EquipableItem[]
                                {
                                    new E_Bow(),
                                    new E_Bombs()
                                };
                                Game1.player.AbilityIndex = new int[]
                                {
                                    0,
                                    1
                                };
                                Game1.Globals.MainQuestObjective = Globaler.MainGameObjective.lab_fightMK2;
                                Game1.FadeOut = true;
                                Game1.TransitionType = Game1.Transitions.FadeBlack;
                                Game1.FadeAlpha = 255;
                                Game1.FadeNewLevelName = "castle-minotaurThroneOutside.tmx";
                                Game1.FadeNewDoorSidePosition = 1408;
                                Game1.FadeNewDoorNumber = -1;
                                Game1.FadeNewDoorType = (int)Door.DoorTypes.Door;
                            }
                            // Unlike the slot path, this switches to the playing state right away
                            // instead of waiting for the local fade-out to finish.
                            game.ChangeGameState(GameState_Playing.GetInstance(game));
                        }
                    }
                    // B handling. sureBool can be true at this point only if an A press earlier in
                    // this frame opened a dialog, and this B then closes it again.
                    if (Input.B_Menu_Pressed())
                    {
                        if (sureBool == true)
                        {
                            sureBool = false;
                            Game1.playSoundCue("menu_deselect");
                        }
                        else
                        {
                            // On the main menu, B opens the quit dialog with Yes highlighted,
                            // unless DisableExit is set.
                            if (menuState == 0 && tempMenuState == 0)
                            {
                                if (!Game1.DisableExit)
                                {
                                    sureBool = true;
                                    sureInt = 0;
                                    Game1.playSoundCue("menu_select");
                                }
                            }
                            // A Back that options used this frame to close a sub-list
                            // (pressedEscape) leaves the options screen open.
                            else if (menuState == 1 && menuSettings.pressedEscape == false)
                            {
                                // Back from options steps out one level at a time: first the
                                // language list, then the resolution list, and only then the
                                // options screen itself. With the controls view open, nothing
                                // changes here, but the deselect sound still plays.
                                if (menuSettings.showControls == false)
                                {
                                    if (menuSettings.showLanguages == true)
                                    {
                                        menuSettings.showLanguages = false;
                                    }
                                    else if (menuSettings.showResolutions == true)
                                    {
                                        menuSettings.showResolutions = false;
                                    }
                                    else
                                    {
                                        if (gamepadAdvancedStuff == false)
                                        {
                                            menuState = 0;
                                            // Leaving options with Back saves the settings through
                                            // Game1.SaveSettings.
                                            Game1.SaveSettings();
                                        }

                                    }
                                }
                                Game1.playSoundCue("menu_deselect");
                            }
                            else if (menuState == 2)
                            {
                                // B on the select-save screen returns to the main menu, wherever
                                // the highlight is.
                                menuState = 0;
                                Game1.playSoundCue("menu_deselect");
                            }
                        }
                    }
                }
            }

            // Full-screen black fade, scaled by frame time. Each frame moves fadeAlpha by half the
            // elapsed milliseconds, capped at 10. At 16 ms per frame that is 8, so a fade from 1
            // to 255 takes 32 frames; frames of 22 ms or longer are capped, so a stall cannot jump
            // the fade.
            if (fadeAlpha > 0 && fadeAlpha < 255)
            {
                if (fadeOut)
                {
                    int willBeFaded_Timer = gameTime.ElapsedGameTime.Milliseconds / 2;
                    if (willBeFaded_Timer > 10)
                        willBeFaded_Timer = 10;
                    fadeAlpha += willBeFaded_Timer;
                    if (fadeAlpha >= 255)
                    {
                        // At full black, the exit row or a confirmed quit calls game.Exit. A slot
                        // or demo start switches to the playing state with fadeAlpha set to 255,
                        // and any value of 255 or more keeps the ramp from running again.
                        if (mainInt == (int)MenuOptions.Exit || quitTheGame)
                        {
                            game.Exit();
                        }
                        if (menuState == 2 || (Game1.DEMO_MODE == true && menuState == 0))
                        {
                            fadeAlpha = 255;
                            game.ChangeGameState(GameState_Playing.GetInstance(game));
                        }
                        // Below splash step 5, a finished fade-out also advances splashStage and
                        // clears fadeOut.
                        if (splashStage < 5)
                        {
                            splashStage++;
                            fadeOut = false;
                        }
                    }
                }
                else
                {
                    // Fading in mirrors the fade-out step. Overshooting below 0 stops the ramp
                    // just as reaching exactly 0 would.
                    int willBeFaded_Timer = gameTime.ElapsedGameTime.Milliseconds / 2;
                    if (willBeFaded_Timer > 10)
                        willBeFaded_Timer = 10;
                    fadeAlpha -= willBeFaded_Timer;
                    if (fadeAlpha <= 0)
                    {
                        TranslationLibrary.translate("hhahaahaha");
                    }
                }
            }
            // Splash cover. It climbs while splashFadeOut is set and falls otherwise. When the
            // climb reaches 1, the step advances, splashTimer restarts at -500 and the zoom
            // resets. Passing step 2 jumps to 10, and the cover then fades away over the title
            // screen.
            if(splashAlpha > 0)
            {
                if (splashFadeOut)
                {
                    if (splashAlpha < 1)
                    {
                        splashAlpha += 0.019f;
                    }
                    else
                    {
                        splashTimer = -500;
                        splashStage++;
                        splashFadeOut = false;
                        briveriaScale = 1;
                        if (splashStage > 2)
                        {
                            splashStage = 10;
                        }
                    }
                    
                }
                else if (splashAlpha > 0)
                {
                    splashAlpha -= 0.019f;
                }
            }
            // Keeps the camera centred on the 1280×720 menu canvas every frame.
            Game1.Camera.Update(new Vector2(640, 360));

            // The background cut-scene runs until it stops. It is then dropped, unless
            // Game1.shouldReloadCutSceneController asks to keep it.
            if (Game1.CutSceneController != null)
            {
                Game1.CutSceneController.Update(gameTime);
                if (!Game1.CutSceneController.Running && !Game1.shouldReloadCutSceneController)
                {
                    Game1.CutSceneController = null;
                }
            }
        }// Update

        /// <summary>
        /// Renders in four passes. First the splash or menu scene goes into mainTarget. Next the
        /// lights go into lightsTarget, only while the window is active. Then mainTarget is copied
        /// into finalTarget, with the light mask on the title screen and the overlays on top. Last,
        /// finalTarget is scaled onto the back buffer. The first Begin in either branch is closed
        /// by the shared End after the branches.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            if (splashStage < 10)
            {
                game.GraphicsDevice.SetRenderTarget(Game1.mainTarget);
                game.GraphicsDevice.Clear(Color.Black);
                // The logos are drawn with linear filtering because they are scaled by
                // briveriaScale. The warning text uses point filtering.
                if (splashStage == 0 || splashStage == 1)
                {
                    spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, SamplerState.LinearClamp, DepthStencilState.None, RasterizerState.CullCounterClockwise, null, Game1.Camera.GetTransformation());
                }
                else
                {
                    spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, SamplerState.PointClamp, DepthStencilState.None, RasterizerState.CullCounterClockwise, null, Game1.Camera.GetTransformation());
                }
                
                // Near-white backdrop behind the logos and the warning text.
                spriteBatch.Draw(Game1.square, new Vector2(0, 0), new Rectangle(0, 0, Game1.ScreenWidth, Game1.ScreenHeight), new Color(253, 253, 253), 0.0f, new Vector2(0, 0), 1, SpriteEffects.None, 0f);
                // Each logo's origin is half its source size, so briveriaScale grows it around the
                // screen point it is placed at.
                if (splashStage == 0)
                {
                    // Briveria logo
                    spriteBatch.Draw(Game1.dungeonMaps, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 - 12), new Rectangle(0, 881, 602, 192), Color.White, 0.0f, new Vector2(602, 192) / 2 , briveriaScale, SpriteEffects.None, 5f);
                }
                else if (splashStage == 1)
                {
                    // Blossom Tales 2 logo
                    spriteBatch.Draw(Game1.masterTileset, new Vector2(Game1.ScreenWidth / 2 + 30, Game1.ScreenHeight / 2 ), new Rectangle(1584, 449, 464, 138), Color.White, 0.0f, new Vector2(464, 138) / 2, briveriaScale,SpriteEffects.None, 2f);
                    // The flag sits at a fixed offset from the logo centre that is multiplied by
                    // briveriaScale, so it stays attached while the logo grows. The source x steps
                    // 32 px per frame over frames 0..3.
                    spriteBatch.Draw(Game1.masterTileset, new Vector2(Game1.ScreenWidth / 2 + 30 - 184* briveriaScale, Game1.ScreenHeight / 2 - 68 *briveriaScale), new Rectangle(1440 + flagFrame * 32, 464, 31, 21), Color.White, 0.0f, new Vector2(0, 0), briveriaScale, SpriteEffects.None, 3f);
                }
                else if (splashStage == 2)
                {
                    // Warning text: five lines centred horizontally 32 px apart, from 64 px above
                    // to 64 px below the screen centre, in fontPS12 at scale 1. Japanese uses
                    // fontPS18, with the lines shifted 16 px lower.
                    string seizureWarning;
                    Color warnCol = new Color(60,60,60);
                    if (Game1.Language == Game1.Languages.English)
                    {
                        seizureWarning = "WARNING: Blossom Tales 2 contains flashing images.";
                        spriteBatch.DrawString(Game1.fontPS12, seizureWarning, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 - 64), warnCol, 0.0f, (Game1.fontPS12.MeasureString(seizureWarning) / 2),1, SpriteEffects.None, 5f);
                        seizureWarning = "If you experience epileptic seizures or blackouts when";
                        spriteBatch.DrawString(Game1.fontPS12, seizureWarning, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 - 32), warnCol, 0.0f, (Game1.fontPS12.MeasureString(seizureWarning) / 2),1, SpriteEffects.None, 5f);
                        seizureWarning = "exposed to certain light patterns or flashing lights,";
                        spriteBatch.DrawString(Game1.fontPS12, seizureWarning, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 - 0), warnCol, 0.0f, (Game1.fontPS12.MeasureString(seizureWarning) / 2),1, SpriteEffects.None, 5f);
                        seizureWarning = "immediately stop playing Blossom Tales 2 and consult";
                        spriteBatch.DrawString(Game1.fontPS12, seizureWarning, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 + 32), warnCol, 0.0f, (Game1.fontPS12.MeasureString(seizureWarning) / 2),1, SpriteEffects.None, 5f);
                        seizureWarning = "your doctor before resuming.";
                        spriteBatch.DrawString(Game1.fontPS12, seizureWarning, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 + 64), warnCol, 0.0f, (Game1.fontPS12.MeasureString(seizureWarning) / 2),1, SpriteEffects.None, 5f);
                    }
                    else if (Game1.Language == Game1.Languages.French)
                    {
                        seizureWarning = "ATTENTION\u00A0: Blossom Tales 2 contient des images clignotantes.";
                        spriteBatch.DrawString(Game1.fontPS12, seizureWarning, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 - 64), warnCol, 0.0f, (Game1.fontPS12.MeasureString(seizureWarning) / 2),1, SpriteEffects.None, 5f);
                        seizureWarning = "Si vous souffrez de crises d'épilepsie ou d'évanouissements ";
                        spriteBatch.DrawString(Game1.fontPS12, seizureWarning, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 - 32), warnCol, 0.0f, (Game1.fontPS12.MeasureString(seizureWarning) / 2),1, SpriteEffects.None, 5f);
                        seizureWarning = "lorsque vous êtes exposés à des clignotements ou à certains ";
                        spriteBatch.DrawString(Game1.fontPS12, seizureWarning, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 - 0), warnCol, 0.0f, (Game1.fontPS12.MeasureString(seizureWarning) / 2),1, SpriteEffects.None, 5f);
                        seizureWarning = "motifs lumineux, cessez immédiatement de jouer à Blossom ";
                        spriteBatch.DrawString(Game1.fontPS12, seizureWarning, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 + 32), warnCol, 0.0f, (Game1.fontPS12.MeasureString(seizureWarning) / 2),1, SpriteEffects.None, 5f);
                        seizureWarning = "Tales 2 et consultez votre médecin avant de reprendre.";
                        spriteBatch.DrawString(Game1.fontPS12, seizureWarning, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 + 64), warnCol, 0.0f, (Game1.fontPS12.MeasureString(seizureWarning) / 2),1, SpriteEffects.None, 5f);
                    }
                    else if (Game1.Language == Game1.Languages.German)
                    {
                        seizureWarning = "WARNUNG: Blossom Tales 2 enthält Blitzlichteffekte.";
                        spriteBatch.DrawString(Game1.fontPS12, seizureWarning, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 - 64), warnCol, 0.0f, (Game1.fontPS12.MeasureString(seizureWarning) / 2), 1, SpriteEffects.None, 5f);
                        seizureWarning = "Falls bestimmte Lichtmuster oder Lichtblitze bei dir ";
                        spriteBatch.DrawString(Game1.fontPS12, seizureWarning, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 - 32), warnCol, 0.0f, (Game1.fontPS12.MeasureString(seizureWarning) / 2), 1, SpriteEffects.None, 5f);
                        seizureWarning = "epileptische dem Anfälle oder Ohnmacht auslösen, hör ";
                        spriteBatch.DrawString(Game1.fontPS12, seizureWarning, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 - 0), warnCol, 0.0f, (Game1.fontPS12.MeasureString(seizureWarning) / 2), 1, SpriteEffects.None, 5f);
                        seizureWarning = "sofort mit dem Spielen von Blossom Tales 2 auf und ";
                        spriteBatch.DrawString(Game1.fontPS12, seizureWarning, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 + 32), warnCol, 0.0f, (Game1.fontPS12.MeasureString(seizureWarning) / 2), 1, SpriteEffects.None, 5f);
                        seizureWarning = "suche einen Arzt auf, bevor du weiterspielst.";
                        spriteBatch.DrawString(Game1.fontPS12, seizureWarning, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 + 64), warnCol, 0.0f, (Game1.fontPS12.MeasureString(seizureWarning) / 2), 1, SpriteEffects.None, 5f);
                    }
                    else if (Game1.Language == Game1.Languages.Spanish)
                    {
                        seizureWarning = "ADVERTENCIA: Blossom Tales 2 contiene imágenes parpadeantes.";
                        spriteBatch.DrawString(Game1.fontPS12, seizureWarning, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 - 64), warnCol, 0.0f, (Game1.fontPS12.MeasureString(seizureWarning) / 2), 1, SpriteEffects.None, 5f);
                        seizureWarning = "Si sufres ataques epilépticos o desmayos al exponerte a ";
                        spriteBatch.DrawString(Game1.fontPS12, seizureWarning, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 - 32), warnCol, 0.0f, (Game1.fontPS12.MeasureString(seizureWarning) / 2), 1, SpriteEffects.None, 5f);
                        seizureWarning = "ciertos patrones de luz o a luces parpadeantes, para ";
                        spriteBatch.DrawString(Game1.fontPS12, seizureWarning, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 - 0), warnCol, 0.0f, (Game1.fontPS12.MeasureString(seizureWarning) / 2), 1, SpriteEffects.None, 5f);
                        seizureWarning = "inmediatamente de jugar a Blossom Tales 2 y consulta ";
                        spriteBatch.DrawString(Game1.fontPS12, seizureWarning, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 + 32), warnCol, 0.0f, (Game1.fontPS12.MeasureString(seizureWarning) / 2), 1, SpriteEffects.None, 5f);
                        seizureWarning = "con tu médico antes de volver a hacerlo. ";
                        spriteBatch.DrawString(Game1.fontPS12, seizureWarning, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 + 64), warnCol, 0.0f, (Game1.fontPS12.MeasureString(seizureWarning) / 2), 1, SpriteEffects.None, 5f);
                    }
                    else if (Game1.Language == Game1.Languages.Japanese)
                    {
                        seizureWarning = "警告:Blossom Tales 2には、画面が激しく点滅する場面が存在します。";
                        spriteBatch.DrawString(Game1.fontPS18, seizureWarning, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 - 48), warnCol, 0.0f, (Game1.fontPS18.MeasureString(seizureWarning) / 2), 1, SpriteEffects.None, 5f);
                        seizureWarning = "光の特定のパターンや画面の点滅により、てんかんのような発作や";
                        spriteBatch.DrawString(Game1.fontPS18, seizureWarning, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 - 16), warnCol, 0.0f, (Game1.fontPS18.MeasureString(seizureWarning) / 2), 1, SpriteEffects.None, 5f);
                        seizureWarning = "失神などが発生した場合には、直ちにBlossom Tales 2";
                        spriteBatch.DrawString(Game1.fontPS18, seizureWarning, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 + 16), warnCol, 0.0f, (Game1.fontPS18.MeasureString(seizureWarning) / 2), 1, SpriteEffects.None, 5f);
                        seizureWarning = "のプレイを中断し、再開する前に医師にご相談ください。";
                        spriteBatch.DrawString(Game1.fontPS18, seizureWarning, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 + 48), warnCol, 0.0f, (Game1.fontPS18.MeasureString(seizureWarning) / 2), 1, SpriteEffects.None, 5f);
                        seizureWarning = "";
                        spriteBatch.DrawString(Game1.fontPS18, seizureWarning, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 + 80), warnCol, 0.0f, (Game1.fontPS18.MeasureString(seizureWarning) / 2), 1, SpriteEffects.None, 5f);
                    }
                    else if (Game1.Language == Game1.Languages.Portuguese)
                    {
                        seizureWarning = "ATENÇÃO: Blossom Tales 2 contém imagens piscando.";
                        spriteBatch.DrawString(Game1.fontPS12, seizureWarning, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 - 64), warnCol, 0.0f, (Game1.fontPS12.MeasureString(seizureWarning) / 2), 1, SpriteEffects.None, 5f);
                        seizureWarning = "Se você tiver ataques epiléticos ou desmaios ";
                        spriteBatch.DrawString(Game1.fontPS12, seizureWarning, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 - 32), warnCol, 0.0f, (Game1.fontPS12.MeasureString(seizureWarning) / 2), 1, SpriteEffects.None, 5f);
                        seizureWarning = "quando exposto a certos padrões de luz ou luzes ";
                        spriteBatch.DrawString(Game1.fontPS12, seizureWarning, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 - 0), warnCol, 0.0f, (Game1.fontPS12.MeasureString(seizureWarning) / 2), 1, SpriteEffects.None, 5f);
                        seizureWarning = "piscando, pare imediatamente de jogar Blossom ";
                        spriteBatch.DrawString(Game1.fontPS12, seizureWarning, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 + 32), warnCol, 0.0f, (Game1.fontPS12.MeasureString(seizureWarning) / 2), 1, SpriteEffects.None, 5f);
                        seizureWarning = "Tales 2 e consulte seu médico antes de continuar.";
                        spriteBatch.DrawString(Game1.fontPS12, seizureWarning, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 + 64), warnCol, 0.0f, (Game1.fontPS12.MeasureString(seizureWarning) / 2), 1, SpriteEffects.None, 5f);
                    }

                }

            }
            else
            {
                // Title and menus. text and text2 are scratch strings reused by the slot panels
                // and the dialog below.
                string text = "";
                string text2 = "";
                // Menu text goes through Game1.theFont and langScale. Most languages get fontPS18
                // at scale 1, and Japanese gets fontPS12 drawn at scale 2. theFont is shared state
                // and is set here every frame before use.
                int langScale = 1;
                int pressPlus = 0;
                Game1.theFont = Game1.fontPS18;
                if (Game1.Language == Game1.Languages.Japanese)
                {
                    Game1.theFont = Game1.fontPS12;
                    langScale = 2;
                    pressPlus = 0;
                }
                game.GraphicsDevice.SetRenderTarget(Game1.mainTarget);
                game.GraphicsDevice.Clear(Color.Black);

                // World pass in camera space: the background level's tiles, its animated tiles and
                // the menu cut-scene.
                spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, SamplerState.PointClamp, DepthStencilState.None, RasterizerState.CullCounterClockwise, null, Game1.Camera.GetTransformation());
                Game1.CurrentLevel.DrawTiles(spriteBatch);
                foreach (AnimTile tile in Game1.CurrentLevel.Animations)
		            tile.Draw(spriteBatch);

                if (Game1.CutSceneController != null)
	                Game1.CutSceneController.Draw(spriteBatch);
                // This End closes the world pass. The UI pass then begins on the same target, in
                // screen space with an identity matrix.
                spriteBatch.End();

                game.GraphicsDevice.SetRenderTarget(Game1.mainTarget);
                spriteBatch.Begin(SpriteSortMode.Deferred,BlendState.NonPremultiplied, SamplerState.PointClamp, DepthStencilState.None, RasterizerState.CullCounterClockwise, null, Matrix.Identity);
                // Blossom tales text

                spriteBatch.Draw(Game1.masterTileset, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2), new Rectangle(1232 , 808 , 816 , 216 ),Color.White * titleFade, 0.0f, new Vector2(408, 120), 1, SpriteEffects.None, 1f);
                {
                    // Anchor for the press prompt and its button icon, 56 px right of and 250 px
                    // below the centre. French and Portuguese shift it right, and Japanese shifts
                    // it left and uses a smaller origin.
                    Vector2 offPos = new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2) + new Vector2(56, 250);
                    if (Game1.Language == Game1.Languages.French)
                    {
                        offPos.X += 82;
                    }
                    else if (Game1.Language == Game1.Languages.Portuguese)
                    {
                        offPos.X += 50;
                    }
                    if(Game1.Language == Game1.Languages.Japanese)
                    {
                        offPos.X -= 160;
                        // The source row (int)Game1.Language × 16 picks this language's prompt
                        // image from a column of 16-px rows. It is drawn at scale 3 and pulses
                        // with pressAlpha.
                        spriteBatch.Draw(Game1.masterTileset, new Vector2((int)offPos.X, (int)offPos.Y), new Rectangle(1088, (int)Game1.Language * 16, 96, 16), Color.White * titleFade * pressAlpha, 0.0f, new Vector2(18, 8), 3, SpriteEffects.None, 0.0f);
                    }
                    else
                    {
                        spriteBatch.Draw(Game1.masterTileset, new Vector2((int)offPos.X, (int)offPos.Y), new Rectangle(1088, (int)Game1.Language * 16, 96, 16), Color.White * titleFade * pressAlpha, 0.0f, new Vector2(98, 8), 3, SpriteEffects.None, 0.0f);
                    }
                    // Button icon. Gamepad icons are 11 px wide, in row 672 + 16 ×
                    // ControllerButtonRow; the eastern layout takes the next icon, 11 px over.
                    // Without a controller, a keyboard key icon is drawn instead.
                    if (Input.UsingController)
                    {
                        int gpX = 0;
                        int gpY = 672 + 16 * Game1.ControllerButtonRow;
                        if(Input.useEasternLayout == true)
                        {
                            gpX += 11;
                        }
                        spriteBatch.Draw(Game1.masterTileset, new Vector2((int)offPos.X, (int)offPos.Y), new Rectangle(gpX, gpY, 11, 12), Color.White * titleFade, 0.0f, new Vector2(-1, 6), 3, SpriteEffects.None, 0.0f);
                    }
                    else
                    {
                        spriteBatch.Draw(Game1.masterTileset, new Vector2((int)offPos.X, (int)offPos.Y - 2), new Rectangle(496 , 96 , 15 , 9 ), Color.White * titleFade, 0.0f, new Vector2(0, 4), 3, SpriteEffects.None, 0.0f);

                    }

                    // menu

                    if (menuWdith > 0)
                    {
                        // Main-menu rows are 60 px apart and appear once the menu is wider than
                        // 100. The selector sits 4 px above each row's text and moves by mainInt ×
                        // 60. The rows are hidden while the quit dialog is open. English uses the
                        // literals; other languages pass them through
                        // TranslationLibrary.translate.
                        if (menuWdith > 100 && menuState == 0)
                        {
                            string tempblt;

                            if (Game1.DEMO_MODE)
                            {
                                tempblt = "- BLOSSOM TALES II DEMO -";
                            }
                            else
                            {
                                tempblt = "- BLOSSOM TALES II -";
                            }
                            // Header: the demo title when DEMO_MODE is set, drawn at twice size
                            // 220 px above the centre and fading in with textFade.
                            spriteBatch.DrawString(Game1.fontPS12, tempblt, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 - 220), Color.White * textFade, 0.0f, (Game1.fontPS12.MeasureString(tempblt)) / 2, 2, SpriteEffects.None, 0f);
                            int xtl = 30;
                            if (sureBool == false)
                            {
                                DrawSelector(spriteBatch, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 - 54 + pressPlus + xtl ) + new Vector2(0, mainInt * 60), 1);
                                tempblt = "Play";
                                if (Game1.Language != Game1.Languages.English)
                                {
                                    tempblt = TranslationLibrary.translate(tempblt);
                                }
                                spriteBatch.DrawString(Game1.theFont, tempblt, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 - 50 + xtl), Color.White * textFade, 0.0f, (Game1.theFont.MeasureString(tempblt)) / 2, langScale, SpriteEffects.None, 0f);
                                tempblt = "Options";
                                if (Game1.Language != Game1.Languages.English)
                                {
                                    tempblt = TranslationLibrary.translate(tempblt);
                                }
                                spriteBatch.DrawString(Game1.theFont, tempblt, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 + 10 + xtl), Color.White * textFade, 0.0f, (Game1.theFont.MeasureString(tempblt)) / 2, langScale, SpriteEffects.None, 0f);
                                // The exit row is drawn only when DisableExit is off, matching the
                                // shorter wrap in Update.
                                if (!Game1.DisableExit)
                                {
                                    tempblt = "Exit";
                                    if (Game1.Language != Game1.Languages.English)
                                    {
                                        tempblt = TranslationLibrary.translate(tempblt);
                                    }
                                    spriteBatch.DrawString(Game1.theFont, tempblt, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 + 70 + xtl), Color.White * textFade, 0.0f, (Game1.theFont.MeasureString(tempblt)) / 2, langScale, SpriteEffects.None, 0f);
                                }
                            }

                        }

                        // The version string appears once the menu has started opening, 590 px
                        // left of and 310 px below the screen centre.
                        spriteBatch.DrawString(Game1.fontPS12, Game1.VersionNum, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2) + new Vector2(-590, 310), Color.White * textFade, 0.0f, Game1.fontPS12.MeasureString("") / 2, 1, SpriteEffects.None, 0f);
                    }

                    // Options header: the translated word, or the English word in upper case,
                    // between dashes. menuSettings draws the rest.
                    if (menuState == 1)
                    {
                        string buthatapossiblythologhyperbollocks = "Options";
                        if (Game1.Language != Game1.Languages.English)
                        {
                            buthatapossiblythologhyperbollocks = TranslationLibrary.translate(buthatapossiblythologhyperbollocks);
                        }
                        else
                        {
                            buthatapossiblythologhyperbollocks = buthatapossiblythologhyperbollocks.ToUpper();
                        }
                        spriteBatch.DrawString(Game1.theFont, "- " + buthatapossiblythologhyperbollocks + " -", new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 - 230), Color.White, 0.0f, Game1.theFont.MeasureString("- " + buthatapossiblythologhyperbollocks + " -") / 2, langScale, SpriteEffects.None, 0f);
                        menuSettings.Draw(spriteBatch);
                    }
                    // Select-save screen: a header, a Back row 238 px below the centre with the
                    // selector when profileInt is 3, and three slot rows.
                    if (menuState == 2)
                    {
                        string qck = "Select Save";
                        if (Game1.Language != Game1.Languages.English)
                        {
                            qck = TranslationLibrary.translate(qck);
                        }
                        else
                        {
                            qck = qck.ToUpper();
                        }
                        spriteBatch.DrawString(Game1.theFont, "- " + qck + " -", new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 - 230), Color.White, 0.0f, Game1.theFont.MeasureString("- " + qck + " -") / 2, langScale, SpriteEffects.None, 0f);
                        if (profileInt == 3)
                        {
                            DrawSelector(spriteBatch, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 + 216 + pressPlus) + new Vector2(0, 16), 1);
                        }
                        string backText = "Back";
                        if (Game1.Language != Game1.Languages.English)
                        {
                            backText = TranslationLibrary.translate(backText);
                        }
                        spriteBatch.DrawString(Game1.theFont, backText, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 + 216 + 22), Color.White, 0.0f, Game1.theFont.MeasureString(backText) / 2, langScale, SpriteEffects.None, 0f);
                        // Slot rows are 132 px apart. selGfx picks the tileset row for the panel:
                        // 0 highlighted, 34 normal. A slot is highlighted only when it is selected
                        // and the delete button is not chosen.
                        for (int i = 0; i < 3; i++)
                        {
                            int selGfx = 34;
                            if (profileInt == i && !deleteRight)
                            {
                                selGfx = 0;
                            }

                            // A saved slot shows a two-piece panel with the slot label,
                            // last-played and time-played text, gold and hearts, plus a delete
                            // button on its right.
                            if (Game1.SaveSlot[i].exists == true)
                            {
                                spriteBatch.Draw(Game1.masterTileset, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 - 140) + new Vector2(0, i * 132), new Rectangle(304, 704 + selGfx, 80, 34), Color.White, 0.0f, new Vector2(198, 34) / 2, 4, SpriteEffects.None, 1f);
                                spriteBatch.Draw(Game1.masterTileset, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 - 140) + new Vector2(320, i * 132), new Rectangle(415, 704 + selGfx, 87, 34), Color.White, 0.0f, new Vector2(198, 34) / 2, 4, SpriteEffects.None, 1f);
                                offPos = new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2) + new Vector2(-370, - 182 +  i * 132);
                                text = "Save";
                                if (Game1.Language != Game1.Languages.English)
                                {
                                    text = TranslationLibrary.translate(text);
                                }
                                // Slot label: "Save", translated outside English, followed by the
                                // slot number counted from 1.
                                spriteBatch.DrawString(Game1.fontPS18, text + " " + (i + 1).ToString(), offPos, Color.White, 0.0f, Vector2.Zero, 1, SpriteEffects.None, 0.0f);
                                // English reorders lastPlayed by swapping its first two
                                // dot-separated fields. For "A.B.C", Substring(index + 1, index2 -
                                // index) gives "B.", then "A.", then "C", which makes "B.A.C". A
                                // string without dots passes through unchanged, but one with a
                                // single dot gives Substring a negative length and it throws.
                                if (Game1.Language == Game1.Languages.English)
                                {
                                    string makeThisE = Game1.SaveSlot[i].lastPlayed;
                                    int index = makeThisE.IndexOf(".");
                                    int index2 = makeThisE.IndexOf(".", index+1);

                                    makeThisE = makeThisE.Substring(index + 1, index2 - index) + makeThisE.Substring(0, index + 1) + makeThisE.Substring(index2 + 1);
                                    spriteBatch.DrawString(Game1.fontPS12, makeThisE, offPos + new Vector2(0, 38), Color.White, 0.0f, Vector2.Zero, 1, SpriteEffects.None, 0.0f);
                                }
                                else
                                {
                                    spriteBatch.DrawString(Game1.fontPS12, Game1.SaveSlot[i].lastPlayed, offPos + new Vector2(0, 38), Color.White, 0.0f, Vector2.Zero, 1, SpriteEffects.None, 0.0f);
                                }
                                // timePlayed and gold are shown exactly as stored, with a coin
                                // icon drawn before the gold.
                                spriteBatch.DrawString(Game1.fontPS12, Game1.SaveSlot[i].timePlayed, offPos + new Vector2(0, 70), Color.White, 0.0f, Vector2.Zero, 1, SpriteEffects.None, 0.0f);
                                string tempGold = Game1.SaveSlot[i].gold;
                                spriteBatch.Draw(Game1.masterTileset, offPos + new Vector2(330, -2), new Rectangle(329, 148, 9, 9), Color.White * 1, 0.0f, Vector2.Zero, 2, SpriteEffects.None, 0.0f);
                                spriteBatch.DrawString(Game1.fontPS12, tempGold, offPos + new Vector2(360, 0), Color.White, 0.0f, Vector2.Zero, 1, SpriteEffects.None, 0.0f);
                                // health and maxhealth are stored as text and parsed here, so a
                                // non-numeric value makes int.Parse throw during Draw.
                                int curHealth = int.Parse(Game1.SaveSlot[i].health);
                                int maxHealth = int.Parse(Game1.SaveSlot[i].maxhealth);
                                // Each heart is 2 points and 28 px wide: a 14-px source at scale
                                // 2, with k stepping by 2. Empty hearts cover maxHealth, full
                                // hearts cover curHealth, and an odd curHealth adds a half heart.
                                // For example, max 12 and current 7 gives 6 empty hearts, 3 full
                                // ones and a half heart in the fourth place, at (7 - 1) × 14 = 84
                                // px.
                                if (maxHealth < 21)
                                {
                                    for (int k = 0; k < maxHealth - 1; k += 2)
                                    {
                                        spriteBatch.Draw(Game1.masterTileset, offPos + new Vector2(330 + k * 14, 24), new Rectangle(380, 160, 14, 14), Color.White * 1, 0.0f, Vector2.Zero, 2, SpriteEffects.None, 0.0f);
                                    }
                                    for (int k = 0; k < curHealth - 1; k += 2)
                                    {
                                        spriteBatch.Draw(Game1.masterTileset, offPos + new Vector2(330 + k * 14, 24), new Rectangle(352, 160, 14, 14), Color.White * 1, 0.0f, Vector2.Zero, 2, SpriteEffects.None, 0.0f);
                                    }
                                    if (curHealth % 2 != 0)
                                    {
                                        spriteBatch.Draw(Game1.masterTileset, offPos + new Vector2(330 + (curHealth - 1) * 14, 24), new Rectangle(366, 160, 14, 14), Color.White * 1, 0.0f, Vector2.Zero, 2, SpriteEffects.None, 0.0f);
                                    }
                                }
                                else
                                {
                                    // Above 20 maximum points the hearts wrap: 10 on the first row
                                    // and the rest on a second row 32 px lower. For example, max
                                    // 24 gives k = 0 and 2 on the second row, 12 hearts in all.
                                    for (int k = 0; k < 20; k += 2)
                                    {
                                        spriteBatch.Draw(Game1.masterTileset, offPos + new Vector2(330 + k * 14, 24), new Rectangle(380, 160, 14, 14), Color.White * 1, 0.0f, Vector2.Zero, 2, SpriteEffects.None, 0.0f);
                                    }
                                    for (int k = 0; k < maxHealth - 21; k += 2)
                                    {
                                        spriteBatch.Draw(Game1.masterTileset, offPos + new Vector2(330 + k * 14, 56), new Rectangle(380, 160, 14, 14), Color.White * 1, 0.0f, Vector2.Zero, 2, SpriteEffects.None, 0.0f);
                                    }
                                    // Current health uses the same two rows. With 23 points the
                                    // first row is full, one full heart sits on the second row,
                                    // and the half heart lands at (23 - 21) × 14 = 28 px, the
                                    // second place on that row.
                                    if (curHealth < 21)
                                    {
                                        for (int k = 0; k < curHealth - 1; k += 2)
                                        {
                                            spriteBatch.Draw(Game1.masterTileset, offPos + new Vector2(330 + k * 14, 24), new Rectangle(352, 160, 14, 14), Color.White * 1, 0.0f, Vector2.Zero, 2, SpriteEffects.None, 0.0f);
                                        }
                                        if (curHealth % 2 != 0)
                                        {
                                            spriteBatch.Draw(Game1.masterTileset, offPos + new Vector2(330 + (curHealth - 1) * 14, 24), new Rectangle(366, 160, 14, 14), Color.White * 1, 0.0f, Vector2.Zero, 2, SpriteEffects.None, 0.0f);
                                        }
                                    }
                                    else
                                    {
                                        for (int k = 0; k < 20; k += 2)
                                        {
                                            spriteBatch.Draw(Game1.masterTileset, offPos + new Vector2(330 + k * 14, 24), new Rectangle(352, 160, 14, 14), Color.White * 1, 0.0f, Vector2.Zero, 2, SpriteEffects.None, 0.0f);
                                        }


                                        for (int k = 0; k < curHealth - 21; k += 2)
                                        {
                                            spriteBatch.Draw(Game1.masterTileset, offPos + new Vector2(330 + k * 14, 56), new Rectangle(352, 160, 14, 14), Color.White * 1, 0.0f, Vector2.Zero, 2, SpriteEffects.None, 0.0f);
                                        }
                                        if (curHealth % 2 != 0)
                                        {
                                            spriteBatch.Draw(Game1.masterTileset, offPos + new Vector2(330 + (curHealth - 21) * 14, 56), new Rectangle(366, 160, 14, 14), Color.White * 1, 0.0f, Vector2.Zero, 2, SpriteEffects.None, 0.0f);
                                        }
                                    }
                                }
                                //Delete option 

                                int delSel = 34;
                                // The delete button is drawn in three pieces and uses the same
                                // 0/34 row offset as the panel when it is chosen.
                                if (profileInt == i && deleteRight)
                                {
                                    delSel = 0;
                                }

                                spriteBatch.Draw(Game1.masterTileset, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 - 140) + new Vector2(340, i * 132), new Rectangle(304, 704 + delSel, 16, 34), Color.White, 0.0f, new Vector2(36, 34) / 2, 4, SpriteEffects.None, 1f);
                                spriteBatch.Draw(Game1.masterTileset, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 - 140) + new Vector2(404, i * 132), new Rectangle(486, 704 + delSel, 16, 34), Color.White, 0.0f, new Vector2(36, 34) / 2, 4, SpriteEffects.None, 1f);
                                spriteBatch.Draw(Game1.masterTileset, new Vector2(Game1.ScreenWidth / 2 + 306 - 4, Game1.ScreenHeight / 2 - 8 - 164 + i * 132 ), new Rectangle(512, 704, 16, 16), Color.White, 0.0f, new Vector2(0, 0), 4, SpriteEffects.None, 1f);
                            }
                            else
                            {
                                // An empty slot is one wide 198-px panel with its "Save N" label
                                // centred on it.
                                spriteBatch.Draw(Game1.masterTileset, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 - 140) + new Vector2(0, i * 132), new Rectangle(304, 704 + selGfx, 198 , 34 ), Color.White, 0.0f, new Vector2(198, 34) / 2, 4, SpriteEffects.None, 1f);
                                text = "Save";
                                if (Game1.Language != Game1.Languages.English)
                                {
                                    text = TranslationLibrary.translate(text);
                                }
                                if (Game1.Language == Game1.Languages.Japanese)
                                {
                                    spriteBatch.DrawString(Game1.fontPS18, text + " " + (i + 1).ToString(), new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 - 130) + new Vector2(0, i * 132), Color.White, 0.0f, Game1.fontPS18.MeasureString(text + " " + (i + 1).ToString()) / 2, 1, SpriteEffects.None, 0.0f);
                                }
                                else
                                {
                                    spriteBatch.DrawString(Game1.fontPS18, text + " " + (i + 1).ToString(), new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 - 130) + new Vector2(0, i * 132), Color.White, 0.0f, Game1.fontPS18.MeasureString(text + " " + (i + 1).ToString()) / 2, 1, SpriteEffects.None, 0.0f);
                                }
                            }
                        }



                    }
                    // Start-point list: a fixed English header, then every MenuOptions2 entry 40
                    // px apart, starting 140 px above the centre.
                    if (menuState == 3)
                    {
                        string mar = "Where To Start";
                        spriteBatch.DrawString(Game1.fontPS18, "- " + mar + " -", new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 - 230), Color.White, 0.0f, Game1.fontPS18.MeasureString("- " + mar + " -") / 2, langScale, SpriteEffects.None, 0f);

                        // Selector size 2 sits 4 px above the row at menuOptionInt × 40.
                        DrawSelector(spriteBatch, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 - 140 - 4 + menuOptionInt * 40), 2);

                        for (int i = 0; i < MenuOptions2.Length; i++)
                        {
                            spriteBatch.DrawString(Game1.fontPS12, MenuOptions2[i], new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 - 140 + i * 40), Color.White, 0.0f, Game1.fontPS12.MeasureString(MenuOptions2[i]) / 2, 1, SpriteEffects.None, 0f);
                        }
                    }

                    // Modal box: a 150×90 source at scale 4, so 600×360 px, centred on the screen.
                    // Its content is chosen in the same order Update handles input: reconnect,
                    // then load error, then a yes/no question.
                    if (sureBool == true)
                    {
                        spriteBatch.Draw(Game1.masterTileset, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2) - new Vector2(0, 0), new Rectangle(1024, 288, 150, 90), Color.White, 0.0f, new Vector2(150, 90) / 2, 4, SpriteEffects.None, 1f);
                        if (Game1.TryToPlugBackIn)
                        {
                            text = "Please re-connect";
                            text2 = "the controller";
                            if (Game1.Language == Game1.Languages.Spanish)
                            {
                                text = "Por favor vuelve a";
                                text2 = "conectar el controlador";
                            }
                            else if (Game1.Language == Game1.Languages.German)
                            {
                                text = "Bitte verbinde den";
                                text2 = "Controller wieder";
                            }
                            else if (Game1.Language == Game1.Languages.French)
                            {
                                text = "Veuillez reconnecter";
                                text2 = "la manette";
                            }
                            else if (Game1.Language == Game1.Languages.Portuguese)
                            {
                                text = "Пожалуйста, снова";
                                text2 = "подключите контроллер.";
                            }
                            else if (Game1.Language == Game1.Languages.Japanese)
                            {
                                text = "コントローラーを再";
                                text2 = "度接続してください";
                            }

                            spriteBatch.DrawString(Game1.fontPS18, text, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 - 80), Color.White, 0.0f, Game1.fontPS18.MeasureString(text) / 2, langScale, SpriteEffects.None, 0.0f);
                            spriteBatch.DrawString(Game1.fontPS18, text2, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 - 40), Color.White, 0.0f, Game1.fontPS18.MeasureString(text2) / 2, langScale, SpriteEffects.None, 0.0f);

                            // The reconnect prompt has a single Cancel row, so its selector stays
                            // fixed on the first row instead of following sureInt.
                            DrawSelector(spriteBatch, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 + 36) + new Vector2(0, 0), 0);
                            
                            text = "Cancel";
                            if (Game1.Language != Game1.Languages.English)
                            {
                                text = TranslationLibrary.translate(text);
                            }
                            spriteBatch.DrawString(Game1.fontPS18, text, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 + 40), Color.White, 0.0f, Game1.fontPS18.MeasureString(text) / 2, langScale, SpriteEffects.None, 0.0f);
                        }
                        else if (Game1.DidntCompleteLoad)
                        {
                            text = "Sorry, there was a";
                            text2 = "problem loading";
                            string text3 = "your save.";
                            if (Game1.Language == Game1.Languages.Spanish)
                            {
                                text = "Lo sentimos, se ha";
                                text2 = "producido un error";
                                text3 = "al cargar la partida.";
                            }
                            else if (Game1.Language == Game1.Languages.German)
                            {
                                text = "Leider ist beim";
                                text2 = "Laden des Speicherstandes";
                                text3 = "ein Fehler aufgetreten.";
                            }
                            else if (Game1.Language == Game1.Languages.French)
                            {
                                text = "Un problème est";
                                text2 = "survenu lors";
                                text3 = "du chargement.";
                            }
                            else if (Game1.Language == Game1.Languages.Portuguese)
                            {
                                text = "Desculpe, ocorreu um";
                                text2 = "problema ao carregar";
                                text3 = "seu arquivo salvo.";
                            }
                            else if (Game1.Language == Game1.Languages.Japanese)
                            {
                                text = "申し訳ありません。";
                                text2 = "セーブデータを読";
                                text3 = "み込めません。";
                            }
                            if (Game1.Language == Game1.Languages.Japanese)
                            {

                                spriteBatch.DrawString(Game1.fontPS12, text, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 - 80), Color.White, 0.0f, Game1.fontPS12.MeasureString(text) / 2, langScale, SpriteEffects.None, 0.0f);
                                spriteBatch.DrawString(Game1.fontPS12, text2, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 - 40), Color.White, 0.0f, Game1.fontPS12.MeasureString(text2) / 2, langScale, SpriteEffects.None, 0.0f);
                                spriteBatch.DrawString(Game1.fontPS12, text3, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2), Color.White, 0.0f, Game1.fontPS12.MeasureString(text3) / 2, langScale, SpriteEffects.None, 0.0f);
                            }
                            else
                            {

                                spriteBatch.DrawString(Game1.fontPS18, text, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 - 80), Color.White, 0.0f, Game1.fontPS18.MeasureString(text) / 2, langScale, SpriteEffects.None, 0.0f);
                                spriteBatch.DrawString(Game1.fontPS18, text2, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 - 40), Color.White, 0.0f, Game1.fontPS18.MeasureString(text2) / 2, langScale, SpriteEffects.None, 0.0f);
                                spriteBatch.DrawString(Game1.fontPS18, text3, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2), Color.White, 0.0f, Game1.fontPS18.MeasureString(text3) / 2, langScale, SpriteEffects.None, 0.0f);

                            }


                            // The load-error notice has only Ok, drawn in the second-row position
                            // 100 px below the centre, so the selector is fixed there.
                            DrawSelector(spriteBatch, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 + 36) + new Vector2(0, 60), 1);

                            text = "Ok";
                            if(Game1.Language != Game1.Languages.English)
                            {
                                text = TranslationLibrary.translate(text);
                            }
                            spriteBatch.DrawString(Game1.fontPS18, text, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 + 100), Color.White, 0.0f, Game1.fontPS18.MeasureString(text) / 2, langScale, SpriteEffects.None, 0.0f);
                        }
                        else
                        {

                            if (menuState == 0)
                            {
                                text = "Are you sure you";
                                text2 = "want to quit?";
                                if (Game1.Language == Game1.Languages.Spanish)
                                {
                                    text = "¿Seguro que";
                                    text2 = "quieres salir?";
                                }
                                else if (Game1.Language == Game1.Languages.German)
                                {
                                    text = "Wirklich beenden?";
                                    text2 = "";
                                }
                                else if (Game1.Language == Game1.Languages.French)
                                {
                                    text = "Voulez-vous vraiment";
                                    text2 = "quitter le jeu ?";
                                }
                                else if (Game1.Language == Game1.Languages.Portuguese)
                                {
                                    text = "Quer mesmo sair?";
                                    text2 = "";
                                }
                                else if (Game1.Language == Game1.Languages.Japanese)
                                {
                                    text = "本当にやめますか？";
                                    text2 = "";
                                }
                                // Translations that fit on one line leave text2 empty. That line
                                // is drawn once at 60 px above the centre, midway between the
                                // two-line positions.
                                if (Game1.Language == Game1.Languages.Japanese)
                                {
                                    spriteBatch.DrawString(Game1.fontPS12, text, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 - 55), Color.White, 0.0f, Game1.fontPS12.MeasureString(text) / 2, langScale, SpriteEffects.None, 0.0f);
                                }
                                else
                                {
                                    if (text2 == "")
                                    {
                                        spriteBatch.DrawString(Game1.fontPS18, text, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 - 60), Color.White, 0.0f, Game1.fontPS18.MeasureString(text) / 2, langScale, SpriteEffects.None, 0.0f);
                                    }
                                    else
                                    {
                                        spriteBatch.DrawString(Game1.fontPS18, text, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 - 80), Color.White, 0.0f, Game1.fontPS18.MeasureString(text) / 2, langScale, SpriteEffects.None, 0.0f);
                                        spriteBatch.DrawString(Game1.fontPS18, text2, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 - 40), Color.White, 0.0f, Game1.fontPS18.MeasureString(text2) / 2, langScale, SpriteEffects.None, 0.0f);
                                    }
                                }
                            }
                            else if (menuState == 2)
                            {
                                // The delete question includes the slot number, profileInt + 1.
                                // Languages differ in where the number goes and in whether they
                                // use two lines or three.
                                text = "Are you sure you want";
                                text2 = "to delete Save ";
                                if (Game1.Language == Game1.Languages.Portuguese)
                                {
                                    text = "Quer mesmo excluir o";
                                    text2 = "Arquivo Salvo ";
                                }
                                if (Game1.Language == Game1.Languages.Japanese)
                                {
                                    text = "本当にセーブ";
                                    text2 = "を削除しますか？";
                                    spriteBatch.DrawString(Game1.fontPS12, text + (profileInt+ 1).ToString(), new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 - 80), Color.White, 0.0f, Game1.fontPS12.MeasureString(text + (profileInt + 1).ToString()) / 2, langScale, SpriteEffects.None, 0.0f);
                                    spriteBatch.DrawString(Game1.fontPS12, text2, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 - 40), Color.White, 0.0f, Game1.fontPS12.MeasureString(text2) / 2, langScale, SpriteEffects.None, 0.0f);
                                }
                                else if (Game1.Language == Game1.Languages.German)
                                {
                                    text = "Speicherstand ";
                                    text2 = "wirklich löschen?";
                                    spriteBatch.DrawString(Game1.fontPS18, text + (profileInt + 1).ToString(), new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 - 80), Color.White, 0.0f, Game1.fontPS18.MeasureString(text + (profileInt+1).ToString()) / 2, langScale, SpriteEffects.None, 0.0f);
                                    spriteBatch.DrawString(Game1.fontPS18, text2, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 - 40), Color.White, 0.0f, Game1.fontPS18.MeasureString(text2) / 2, langScale, SpriteEffects.None, 0.0f);
                                }
                                else if (Game1.Language == Game1.Languages.Spanish)
                                {
                                    text = "¿Seguro que quieres";
                                    text2 = "eliminar la";
                                    string text3 = "partida ";
                                    spriteBatch.DrawString(Game1.fontPS18, text, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 - 100), Color.White, 0.0f, Game1.fontPS18.MeasureString(text) / 2, langScale, SpriteEffects.None, 0.0f);
                                    spriteBatch.DrawString(Game1.fontPS18, text2, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 - 60), Color.White, 0.0f, Game1.fontPS18.MeasureString(text2) / 2, langScale, SpriteEffects.None, 0.0f);
                                    spriteBatch.DrawString(Game1.fontPS18, text3 + (profileInt + 1).ToString() + "?", new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 - 20), Color.White, 0.0f, Game1.fontPS18.MeasureString(text3 + (profileInt + 1).ToString() + "?") / 2, langScale, SpriteEffects.None, 0.0f);
                                }
                                else if (Game1.Language == Game1.Languages.French)
                                {
                                    text = "Voulez-vous";
                                    text2 = "vraiment supprimer";
                                    string text3 = "la sauvegarde ";
                                    spriteBatch.DrawString(Game1.fontPS18, text, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 - 100), Color.White, 0.0f, Game1.fontPS18.MeasureString(text) / 2, langScale, SpriteEffects.None, 0.0f);
                                    spriteBatch.DrawString(Game1.fontPS18, text2, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 - 60), Color.White, 0.0f, Game1.fontPS18.MeasureString(text2) / 2, langScale, SpriteEffects.None, 0.0f);
                                    spriteBatch.DrawString(Game1.fontPS18, text3 + (profileInt + 1).ToString() + "?", new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 - 20), Color.White, 0.0f, Game1.fontPS18.MeasureString(text3 + (profileInt + 1).ToString() + "?") / 2, langScale, SpriteEffects.None, 0.0f);
                                }
                                else
                                {
                                    spriteBatch.DrawString(Game1.fontPS18, text, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 - 80), Color.White, 0.0f, Game1.fontPS18.MeasureString(text) / 2, langScale, SpriteEffects.None, 0.0f);
                                    spriteBatch.DrawString(Game1.fontPS18, text2 + (profileInt + 1).ToString() + "?", new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 - 40), Color.White, 0.0f, Game1.fontPS18.MeasureString(text2 + (profileInt + 1).ToString() + "?") / 2, langScale, SpriteEffects.None, 0.0f);
                                }
                            }

                            // Yes and No rows are 40 and 100 px below the centre, and the selector
                            // follows sureInt in 60-px steps.
                            DrawSelector(spriteBatch, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 + 36) + new Vector2(0, sureInt * 60), 1);
                            
                            text = "Yes";
                            if (Game1.Language != Game1.Languages.English)
                            {
                                text = TranslationLibrary.translate(text);
                            }
                            spriteBatch.DrawString(Game1.theFont, text, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 + 40), Color.White, 0.0f, Game1.theFont.MeasureString(text) / 2, langScale, SpriteEffects.None, 0.0f);
                            text = "No";
                            if (Game1.Language != Game1.Languages.English)
                            {
                                text = TranslationLibrary.translate(text);
                            }
                            spriteBatch.DrawString(Game1.theFont, text, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 + 100), Color.White, 0.0f, Game1.theFont.MeasureString(text) / 2, langScale, SpriteEffects.None, 0.0f);

                        }
                    }



                }
            }


            // Ends whichever batch is still open: the splash batch or the UI batch.
            spriteBatch.End();
            // Lights are redrawn into lightsTarget only while the game window is active.
            if (game.IsActive)
            {
                game.GraphicsDevice.SetRenderTarget(Game1.lightsTarget);
                game.GraphicsDevice.Clear(Color.Black);
                lighting.Draw(spriteBatch);
            }
            // finalTarget is rebuilt every frame: cleared, then given a copy of mainTarget.
            game.GraphicsDevice.SetRenderTarget(Game1.finalTarget);
            game.GraphicsDevice.Clear(Color.Black);

            spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.AlphaBlend);
            // The light-mask shader applies only on the title screen after the splash. The splash
            // and all menus are shown unlit.
            if (menuState == -1 && splashStage ==10)
            {
                Game1.lightingEffect.Parameters["lightMask"].SetValue(Game1.lightsTarget);
                Game1.lightingEffect.CurrentTechnique.Passes[0].Apply();

            }
            spriteBatch.Draw(Game1.mainTarget, Vector2.Zero, Color.White);
            spriteBatch.End();

            game.GraphicsDevice.SetRenderTarget(Game1.finalTarget);
            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, SamplerState.PointClamp, DepthStencilState.None, RasterizerState.CullCounterClockwise, null, Game1.Camera.GetTransformation());
            // Overlays, in the order drawn: the menu fade from fadeAlpha, the white preMenuAlpha
            // flash, the splash cover, and the shared FadeBlack transition from Game1.FadeAlpha.
            if (fadeAlpha > 0)
            {
                spriteBatch.Draw(Game1.square, new Rectangle(0, 0, Game1.ScreenWidth, Game1.ScreenHeight), new Color(0, 0, 0, fadeAlpha));
            }

            if (preMenuAlpha > 0.0)
            {
                spriteBatch.Draw(Game1.square, new Rectangle(0, 0, Game1.ScreenWidth, Game1.ScreenHeight), new Color(255, 255, 255) * preMenuAlpha);
            }
            
            if (splashAlpha > 0)
            {
                spriteBatch.Draw(Game1.square, new Vector2(0, 0), new Rectangle(0, 0, Game1.ScreenWidth, Game1.ScreenHeight), splashColour * splashAlpha, 0.0f, new Vector2(0, 0), 1, SpriteEffects.None, 1000f);
            }
            if (Game1.FadeAlpha != 0 && Game1.TransitionType == Game1.Transitions.FadeBlack)
            {
                // The FadeBlack quad is 32 px larger than the screen in each dimension and
                // centred, so it overhangs every edge by 16 px.
                spriteBatch.Draw(Game1.square, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2), new Rectangle(0, 0, Game1.ScreenWidth + 32, Game1.ScreenHeight + 32), new Color(0, 0, 0) * (Game1.FadeAlpha / 255.0f), 0.0f, new Vector2(Game1.ScreenWidth / 2 + 16, Game1.ScreenHeight / 2 + 16), 1, SpriteEffects.None, 1001.0f);
            }
            spriteBatch.End();

            //Now we're applying final touches (aka outside effects)
            game.GraphicsDevice.SetRenderTarget(null);
            game.GraphicsDevice.Clear(Color.Black);

            spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.AlphaBlend, SamplerState.PointClamp, DepthStencilState.Default, RasterizerState.CullCounterClockwise, null);
            // The 1280×720 canvas is drawn centred on ResolutionCenter and scaled by
            // AdditionalSCALE to fit the window.
            spriteBatch.Draw(Game1.finalTarget, Game1.ResolutionCenter, new Rectangle(0, 0, 1280, 720), Color.White, 0f, new Vector2(640, 360), Game1.AdditionalSCALE, SpriteEffects.None, 0f);
            spriteBatch.End();
        }

        /// <summary>
        /// Draws a highlight bar at position. size 1, 2 or 3 picks a width of 128, 176 or 208
        /// source pixels; 0 and any other value give 96. Drawn at scale 4, that is 384 to 832 px. A
        /// fill 2 px narrower sits behind a frame taken from tileset row 336 + size × 16, and both
        /// fade with textFade, so selectors stay invisible until the menu text has faded in. The
        /// fill turns brown while a dialog is open.
        /// </summary>
        private void DrawSelector(SpriteBatch spriteBatch, Vector2 position, int size = 0)
        {
            int selectorSize = 96;
            if (size == 1)
            {
                selectorSize = 128;
            }
            else if(size == 2)
            {
                selectorSize = 176;
            }
            else if(size == 3)
            {
                selectorSize = 208;
            }

            Color selCol = fillCol;
            if (sureBool)
            {
                selCol = new Color(103, 50, 19);
            }
            position.Y += 2;
            spriteBatch.Draw(Game1.square, position, new Rectangle(0, 0, selectorSize - 2, 14), selCol * textFade, 0.0f, new Vector2(selectorSize / 2 - 1, 8), 4, SpriteEffects.None, 1f);
            spriteBatch.Draw(Game1.masterTileset, position, new Rectangle(464, 336 + size * 16, selectorSize, 16), Color.White * textFade, 0.0f, new Vector2(selectorSize / 2, 9), 4, SpriteEffects.None, 1f);
        }

        /// <summary>
        /// Replaces each of Game1's per-session objects with a new instance and clears the
        /// persistent enemy, object and mine-cart lists, so a start begins from default state.
        /// Callers set stats, inventory and door fields only after calling this, since the new
        /// Player and Globaler would discard them.
        /// </summary>
        private void NewGameReset()
        {
            Game1.player = new Player();
            Game1.Globals = new Globaler();
            Game1.Narrator = new Narratorer();
            Game1.Dialoger = new Dialoguer();
            Game1.Gui = new GUI();
            Game1.Mapper = new Map();
            Game1.Pauser = new PauseScreen();
            Game1.SControl = new SoundControl();
            Game1.SControl2 = new SoundControl();
            Game1.fadeController = new FadeController();
            Game1.CamController = new CameraController();
            Game1.Forest_Maze_Attempt = "";
            Game1.Perma_Enemies.Clear();
            Game1.Perma_Objects.Clear();
            Game1.Perma_MineCarts.Clear();
        }

		/// <summary>
		/// Returns the menu to the title screen. It clears LOPuppets, loads menuBG.tmx as the
		/// background level, centres the camera, starts the background cut-scene and the title
		/// music, and resets the menu fields. splashStage, the other splash fields, preMenuInt,
		/// deleteRight and quitTheGame are left unchanged, so coming back here does not replay the
		/// splash unless something else rewinds splashStage.
		/// </summary>
		public override void Reset()
		{
            Game1.LOPuppets.Clear();
            Game1.CurrentLevel = new Level("menuBG.tmx");
			Game1.Camera.OverridePosition(new Vector2(640, 360), 1f);
			Game1.CutSceneController = new CS_MainMenuBG();
			pressAlpha = 1;
			// pressAlpha is tweened from 1 toward 0.8 with arguments 2 and 1, in seconds, matching
			// the seconds passed to tweener.Update. The tween is eased SineInOut, reflected so it
			// swings back, and repeated with -1, giving the pulsing prompt.
			tweener.Tween(this, new
			{
				pressAlpha = 0.8f
			}, 2, 1).Ease(Ease.SineInOut).Reflect().Repeat(-1);
			// Menu fields go back to the title-screen values: menu hidden at -1, no slot selected,
			// dialog closed, first row and first start point chosen, title fully visible and menu
			// text invisible.
			fadeOut = false;
			fadeAlpha = 0;
			onesecondtimer = 0;
			menuWdith = -1;
			menuState = -1;
			mainInt = 0;
			profileInt = -1;
			sureBool = false;
			sureInt = 0;
			menuOptionInt = 0;
			titleFade = 1;
			textFade = 0;
            // Title music starts through SwitchBGMusicACTUALLY, the same call Update makes when a
            // music fade-out reaches silence.
            Game1.SwitchBGMusicACTUALLY("BT2_Title", 0.03f);
            // The persistent lists are emptied so the background level starts without leftovers.
            // NewGameReset clears them again before play.
            Game1.Perma_Enemies.Clear();
            Game1.Perma_Objects.Clear();
            Game1.Perma_MineCarts.Clear();
        }
    }
}
