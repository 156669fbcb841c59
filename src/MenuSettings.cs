/*
 * Runs one settings menu that serves both as the title-screen options list and, when constructed
 * for pausing, as the pause menu: Update reads one frame of input and Draw renders the resulting
 * state. Update picks the active screen in a fixed order: controls remapping, language picker,
 * resolution list, graphics page, quit confirmation, then the main list. Draw follows the same
 * order, so the flags it reads are the ones Update last set. Choices are written straight into
 * static members of Game1 and Input. The caller learns that the menu closed only through the out
 * parameter becoming 0.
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
    /// <summary>
    /// Each frame a caller is expected to call Update and then Draw on the same instance. Cursors,
    /// blink timers and capture progress live in these fields between frames. The settings
    /// themselves are stored in static members of Game1 and Input, so they outlive the instance.
    /// </summary>
    public class MenuSettings
    {
        /// <summary>
        /// Fixed in the constructor. It changes the selector fill colour and the title colour. It
        /// also makes the last row of the main list open a quit confirmation instead of leaving at
        /// once.
        /// </summary>
        bool IsPauseMenu;

        /// <summary>
        /// Millisecond counter on a 900 ms cycle. Draw shows the blinking &lt; &gt; arrows only
        /// while it is above 300, so they are visible for about 600 ms of every 900.
        /// </summary>
        int onesecondtimer;

        /// <summary>
        /// Opens the resolution list. Update tests it only after showControls and showLanguages, so
        /// it takes effect only while both of those are false.
        /// </summary>
        public bool showResolutions;

        /// <summary>
        /// Opens the controls screen, which handles both controller and keyboard remapping. It is
        /// tested before every other sub-screen flag, so while it is true the others are ignored
        /// even if they are also set.
        /// </summary>
        public bool showControls;

        /// <summary>
        /// Opens the language picker. Entering sets languageInt to the numeric value of
        /// Game1.Language so the cursor starts on the current language.
        /// </summary>
        public bool showLanguages;

        /// <summary>
        /// Opens the graphics page. It stays true while the resolution list is shown on top of it,
        /// so closing the resolution list falls back to this page.
        /// </summary>
        public bool showGraphics;

        /// <summary>
        /// Index of the binding being captured. For a controller, 0 to 3 select the A, B, C and D
        /// button slots. For the keyboard, 1 to 10 select Up, Right, Down, Left, A, B, C, D, Pause
        /// and Map. Capture ends when it reaches 4 or 11 respectively.
        /// </summary>
        public int keyChoice;

        /// <summary>
        /// Milliseconds left to show the "can't use" warning after a refused input. It is set to
        /// 1000 and counted down only while a capture is running. Because whole frames are
        /// subtracted while it is positive, it can end slightly below zero.
        /// </summary>
        int cantdoittimer;

        /// <summary>
        /// True while keyboard keys are being captured one action at a time. Draw replaces the hint
        /// column and shows "[ ]" on the action being filled.
        /// </summary>
        public bool waitingForKeyInput;

        /// <summary>
        /// Blink timer shared by both capture modes. It climbs by elapsed milliseconds and drops
        /// back to 0 once it passes 1000. Draw treats values under 500 as the bright half of the
        /// blink.
        /// </summary>
        float waitingForInputTimer;

        /// <summary>
        /// True while controller face buttons are being captured into the four button slots.
        /// Keyboard activity cancels it and restores the default buttons.
        /// </summary>
        public bool waitingForButtonInput;

        /// <summary>
        /// Compared against 500 in Draw before the controller "Press Button" prompt. Nothing in
        /// this class changes it from its default of 0.
        /// </summary>
        float waitingForButtonInputTimer;

        /// <summary>
        /// Row cursor of the main list. It runs 0 to 6 normally, or 0 to 5 when
        /// Game1.ForcedFullscreen removes the Fullscreen row and puts Camera Motion at row 3.
        /// </summary>
        public int settingInt;

        /// <summary>
        /// Cursor shared by three sub-screens: the language picker, the resolution list and the
        /// graphics page. Each entry point assigns it before use, and the graphics page also clamps
        /// it every frame because the other screens may leave it out of its range.
        /// </summary>
        public int languageInt;

        /// <summary>
        /// Set to true whenever the keyboard Map binding is changed or reset from this menu. At the
        /// same time ogMKey receives the resulting key as an int.
        /// </summary>
        bool overrideMKey;

        /// <summary>
        /// Set to true whenever Camera Motion is toggled with left or right on the graphics page or
        /// the forced-fullscreen main list. ogStaticCam receives the new value at the same time.
        /// </summary>
        bool overrideStaticCam;

        /// <summary>
        /// Copy of Game1.StaticCamera taken right after a left/right toggle. A toggle made with the
        /// confirm input does not update it.
        /// </summary>
        bool ogStaticCam;

        /// <summary>
        /// Holds a Keys value cast to int. It is overwritten with Input.DEFAULT_Map_Key on every
        /// reset, or with the newly chosen key when Map is captured.
        /// </summary>
        int ogMKey = 77;

        /// <summary>
        /// Opens the quit confirmation. Only the pause-menu paths set it, and its dialog cursor is
        /// reset to 0 each time it opens.
        /// </summary>
        public bool sureBool;

        /// <summary>
        /// Cursor of the quit confirmation. Its highest value is 2, or 1 when Game1.DisableExit
        /// hides the first option.
        /// </summary>
        public int sureInt;

        /// <summary>
        /// One-frame signal for the caller. It is cleared at the start of every Update and set only
        /// on frames where a back or Escape input closes a sub-screen or ends a keyboard capture.
        /// </summary>
        public bool pressedEscape;

        /// <summary>
        /// Fill colour that DrawSelector paints behind each selector frame. The constructor
        /// replaces it for pause menus.
        /// </summary>
        Color fillCol = new Color(41,22,65);

        /// <summary>
        /// Inner colour of the bordered box drawn around Cancel on the reconnect prompt. It is
        /// public, so a caller can restyle it.
        /// </summary>
        public Color Colour_hudBG = new Color(83, 73, 38);

        /// <summary>
        /// The pausemenu flag only chooses a colour here. Every other pause-only behaviour reads
        /// IsPauseMenu when it runs.
        /// </summary>
        public MenuSettings(bool pausemenu = false)
        {
            IsPauseMenu = pausemenu;
            if (IsPauseMenu)
                fillCol = new Color(103,50,19);
        }

        /// <summary>
        /// Advances the timers and applies one frame of input to whichever screen is active.
        /// menuState is passed by value. The code sets it to 0 when the main list is left, and that
        /// change reaches the caller only through the copy into menuState2 at the very end, so that
        /// copy must remain the last statement.
        /// </summary>
        public void Update(GameTime gameTime, int menuState, out int menuState2)
        {
            // Subtracting 900 instead of zeroing keeps the blink phase steady. Example: at 890 ms,
            // a 16 ms frame gives 906, which becomes 6.
            onesecondtimer += gameTime.ElapsedGameTime.Milliseconds;
            if (onesecondtimer > 899)
                onesecondtimer -= 900;

            Point point = new Point(Game1.ScreenWidth / 2 - 480, Game1.ScreenHeight / 2 - 340);

            // Cleared before any screen runs, so a true value seen by the caller always comes from
            // this frame.
            pressedEscape = false;
            // While Game1.FadeOut is true no input is read. The blink timer still advances and
            // menuState2 is still written, so the caller keeps receiving its own state back
            // unchanged.
            if (!Game1.FadeOut)
            {
                if (showControls)
                {

                    // Controller and keyboard remapping exclude each other. Whichever device is
                    // active cancels a capture left running on the other device before doing
                    // anything else.
                    if (Input.UsingController)
                    {
                        // A keyboard capture still running when a controller takes over is
                        // abandoned, and Input.ResetKeys restores every key binding, not only the
                        // ones already chosen in this pass.
                        if (waitingForKeyInput)
                        {
                            waitingForKeyInput = false;
                            keyChoice = 0;
                            Input.ResetKeys();
                            overrideMKey = true;
                            ogMKey = (int)Input.DEFAULT_Map_Key;
                        }

                        // Back and vibration toggling are accepted only outside a capture, so that
                        // face buttons pressed during a capture are read as bindings instead.
                        if (!waitingForButtonInput)
                    { 
                            // Input.UsingController was already true to enter this branch, so the
                            // B menu input is what closes the controls screen here.
                            if (Input.UsingController && Input.B_Menu_Pressed() || !Input.UsingController && (Input.KeyPressed(Keys.Escape) || Input.KeyPressed(Input.B_Key) || Input.B_Button_Pressed() || Input.C_Button_Pressed()))
                            { 
                            showControls = false;
                            Game1.playSoundCue("menu_deselect");
                            }
                            // D-pad up flips Input.UsingShake. Draw shows the result as the
                            // Vibration ON/OFF value on the same screen.
                            if (Input.PressedDPadUp())
                            {
                                Game1.playSoundCue("menu_switch");
                                if (Input.UsingShake)
                                    Input.UsingShake = false;
                                else
                                    Input.UsingShake = true;
                            }
                        }
                        // Controller capture fills one slot per accepted press. keyChoice 0 writes
                        // Input.A_Button, 1 writes B_Button, 2 writes C_Button and 3 writes
                        // D_Button.
                        if (waitingForButtonInput)
                        {
                            // Drives the blinking "[ ]" and prompt. The timer returns to 0 once
                            // past 1000 ms, so the bright half lasts the first 500 ms of each
                            // cycle.
                            waitingForInputTimer += gameTime.ElapsedGameTime.Milliseconds;
                            if (waitingForInputTimer > 1000)
                                waitingForInputTimer = 0;

                            // The warning countdown only runs during a capture, so a warning shown
                            // just before capture ends stays frozen until the next capture starts.
                            if (cantdoittimer > 0)
                                cantdoittimer -= gameTime.ElapsedGameTime.Milliseconds;

                            // doit records that a face button arrived this frame, and exists
                            // records that it was refused. A slot refuses a button only if an
                            // earlier slot already holds it, because later slots are about to be
                            // overwritten anyway. Example: slot 0 takes A; pressing A again for
                            // slot 1 sets exists and keyChoice stays 1.
                            bool exists = false;
                            bool doit = false;
                            // The else-if chain reads one button per frame. If several are pressed
                            // together, only the first in A, B, X, Y order counts.
                            if (Input.PressedA())
                            {
                                doit = true;
                                
                                // Slot 0 is assigned without a check because no earlier slot
                                // exists to clash with.
                                if (keyChoice == 0) { Input.A_Button = Buttons.A; }
                                else if (keyChoice == 1)
                                {
                                    // Slot 1 only has to avoid the button just given to slot 0.
                                    if (Input.A_Button != Buttons.A)
                                        Input.B_Button = Buttons.A;
                                    else
                                        exists = true;
                                }
                                else if (keyChoice == 2)
                                {
                                    // Slot 2 checks both earlier slots, so the refusal list grows
                                    // by one at each step.
                                    if (Input.A_Button != Buttons.A && Input.B_Button != Buttons.A)
                                        Input.C_Button = Buttons.A;
                                    else
                                        exists = true;
                                }
                                else if (keyChoice == 3)
                                {
                                    // Slot 3 checks all three earlier slots. With four face
                                    // buttons and four slots, an accepted pass always ends with
                                    // each button used once.
                                    if (Input.A_Button != Buttons.A && Input.B_Button != Buttons.A && Input.C_Button != Buttons.A)
                                        Input.D_Button = Buttons.A;
                                    else
                                        exists = true;
                                }
                            }
                            else if (Input.PressedB())
                            {
                                // Same pattern as the A branch, with Buttons.B as the candidate
                                // for the current slot.
                                doit = true;
                                if (keyChoice == 0) { Input.A_Button = Buttons.B; }
                                else if (keyChoice == 1)
                                {
                                    if (Input.A_Button != Buttons.B)
                                        Input.B_Button = Buttons.B;
                                    else
                                        exists = true;
                                }
                                else if (keyChoice == 2)
                                {
                                    if (Input.A_Button != Buttons.B && Input.B_Button != Buttons.B)
                                        Input.C_Button = Buttons.B;
                                    else
                                        exists = true;
                                }
                                else if (keyChoice == 3)
                                {
                                    if (Input.A_Button != Buttons.B && Input.B_Button != Buttons.B && Input.C_Button != Buttons.B)
                                        Input.D_Button = Buttons.B;
                                    else
                                        exists = true;
                                }
                            }
                            else if (Input.PressedX())
                            {
                                // Same pattern with Buttons.X as the candidate.
                                doit = true;
                                if (keyChoice == 0) { Input.A_Button = Buttons.X; }
                                else if (keyChoice == 1)
                                {
                                    if (Input.A_Button != Buttons.X)
                                        Input.B_Button = Buttons.X;
                                    else
                                        exists = true;
                                }
                                else if (keyChoice == 2)
                                {
                                    if (Input.A_Button != Buttons.X && Input.B_Button != Buttons.X)
                                        Input.C_Button = Buttons.X;
                                    else
                                        exists = true;
                                }
                                else if (keyChoice == 3)
                                {
                                    if (Input.A_Button != Buttons.X && Input.B_Button != Buttons.X && Input.C_Button != Buttons.X)
                                        Input.D_Button = Buttons.X;
                                    else
                                        exists = true;
                                }
                            }
                            else if (Input.PressedY())
                            {
                                // Same pattern with Buttons.Y as the candidate.
                                doit = true;
                                if (keyChoice == 0) { Input.A_Button = Buttons.Y; }
                                else if (keyChoice == 1)
                                {
                                    if (Input.A_Button != Buttons.Y)
                                        Input.B_Button = Buttons.Y;
                                    else
                                        exists = true;
                                }
                                else if (keyChoice == 2)
                                {
                                    if (Input.A_Button != Buttons.Y && Input.B_Button != Buttons.Y)
                                        Input.C_Button = Buttons.Y;
                                    else
                                        exists = true;
                                }
                                else if (keyChoice == 3)
                                {
                                    if (Input.A_Button != Buttons.Y && Input.B_Button != Buttons.Y && Input.C_Button != Buttons.Y)
                                        Input.D_Button = Buttons.Y;
                                    else
                                        exists = true;
                                }
                            }

                            // A refused button restarts the one-second warning and keeps the same
                            // slot. An accepted button advances to the next slot. After slot 3 the
                            // capture ends with all four slots set.
                            if (doit)
                            {
                                if (exists)
                                {
                                    cantdoittimer = 1000;
                                }
                                else
                                {
                                    keyChoice++;
                                    if (keyChoice == 4)
                                    {
                                        waitingForButtonInput = false;
                                    }
                                }
                            }

                            // The left trigger aborts a capture and restores all four default
                            // buttons, discarding slots already filled in this pass. keyChoice is
                            // left as it is, and the next capture resets it to 0.
                            if (Input.PressedLeftTrigger())
                            {
                                Game1.playSoundCue("menu_switch");

                                waitingForButtonInput = false;
                                Input.A_Button = Input.DEFAULT_A_Button;
                                Input.B_Button = Input.DEFAULT_B_Button;
                                Input.C_Button = Input.DEFAULT_C_Button;
                                Input.D_Button = Input.DEFAULT_D_Button;

                            }
                        }
                        else // REGULAR
                        {
                            // The right trigger starts a controller capture at slot 0. Controller
                            // slots start at 0, while keyboard slots start at 1.
                            if (Input.PressedRightTrigger())
                            {
                                System.Console.WriteLine("waitingForButtonInput = true");
                                Game1.playSoundCue("menu_switch");
                                waitingForButtonInput = true;
                                keyChoice = 0;
                            }
                            // Outside a capture the left trigger only restores the four default
                            // buttons. It does not touch vibration or keyboard keys.
                            if (Input.PressedLeftTrigger())
                            {
                                Game1.playSoundCue("menu_switch");
                                Input.A_Button = Input.DEFAULT_A_Button;
                                Input.B_Button = Input.DEFAULT_B_Button;
                                Input.C_Button = Input.DEFAULT_C_Button;
                                Input.D_Button = Input.DEFAULT_D_Button;
                            }
                        }
                    }
                    else
                {  
                        // A controller capture left running when the keyboard becomes active is
                        // dropped, and all four buttons return to their defaults.
                        if (waitingForButtonInput)
                        {
                            waitingForButtonInput = false;
                            keyChoice = 0;
                            Input.A_Button = Input.DEFAULT_A_Button;
                            Input.B_Button = Input.DEFAULT_B_Button;
                            Input.C_Button = Input.DEFAULT_C_Button;
                            Input.D_Button = Input.DEFAULT_D_Button;
                        }
                        // Keyboard capture takes one key per accepted press for the action at
                        // keyChoice, from 1 (Up) through 10 (Map).
                        if (waitingForKeyInput)
                        {

                            // Same blink cycle as the controller capture. Draw uses it for the
                            // "Press KEY:" prompt and the Up row's "[ ]".
                            waitingForInputTimer += gameTime.ElapsedGameTime.Milliseconds;
                            if (waitingForInputTimer > 1000)
                                waitingForInputTimer = 0;

                            if (cantdoittimer > 0)
                                cantdoittimer -= gameTime.ElapsedGameTime.Milliseconds;

                            // A key is only considered when Input.kbs reports at least one pressed
                            // key. The candidate is the first pressed key of a fresh
                            // Input.GetKeyboardState() call, and it counts only if Input.pkbs does
                            // not list it as pressed.
                            if (Input.kbs.GetPressedKeys().Length > 0)
                            {
                                if (!Input.pkbs.GetPressedKeys().Contains(Input.GetKeyboardState().GetPressedKeys().ElementAt(0)))
                                {
                                    bool exists = false;
                                    Keys key = Input.GetKeyboardState().GetPressedKeys().ElementAt(0);
                                    // Escape, F1 and F4 are refused for every action because this
                                    // screen handles them itself. Backspace and both bracket keys
                                    // are also refused for every action. Space is accepted only
                                    // for action 5 (A) and Enter only for action 9 (Pause).
                                    if (key == Keys.Escape)
                                        exists = true;
                                    else if (key == Keys.Back)
                                        exists = true;
                                    else if (key == Keys.Space && keyChoice != 5)
                                        exists = true;
                                    else if (key == Keys.Enter && keyChoice != 9)
                                        exists = true;
                                    else if (key == Keys.F1)
                                        exists = true;
                                    else if (key == Keys.F4)
                                        exists = true;
                                    else if (key == Keys.OemOpenBrackets)
                                        exists = true;
                                    else if (key == Keys.OemCloseBrackets)
                                        exists = true;
                                    else
                                    {
                                        // Walks back over the actions already filled in this pass,
                                        // from keyChoice-1 down to 1, and refuses a key already
                                        // bound to one of them. Example: at keyChoice 3 (Down)
                                        // with a key equal to Input.Up_Key, i=2 compares
                                        // Right_Key, then i=1 matches Up_Key and sets exists.
                                        for (int i = keyChoice - 1; i > 0; i--)
                                        {
                                            if (i == 1)
                                            {
                                                if (key == Input.Up_Key) { exists = true; break; }
                                            }
                                            else if (i == 2) { if (key == Input.Right_Key) { exists = true; break; } }
                                            else if (i == 3) { if (key == Input.Down_Key) { exists = true; break; } }
                                            else if (i == 4) { if (key == Input.Left_Key) { exists = true; break; } }
                                            else if (i == 5) { if (key == Input.A_Key) { exists = true; break; } }
                                            else if (i == 6) { if (key == Input.B_Key) { exists = true; break; } }
                                            else if (i == 7) { if (key == Input.C_Key) { exists = true; break; } }
                                            else if (i == 8) { if (key == Input.D_Key) { exists = true; break; } }
                                            else if (i == 9) { if (key == Input.Pause_Key) { exists = true; break; } }
                                            else if (i == 10) { if (key == Input.Map_Key) { exists = true; break; } }
                                        }
                                        // Only an unrefused key is stored. Choosing Map also
                                        // records the new key in ogMKey and sets overrideMKey.
                                        if (!exists)
                                        {
                                            if (keyChoice == 1) { Input.Up_Key = key; }
                                            else if (keyChoice == 2) { Input.Right_Key = key; }
                                            else if (keyChoice == 3) { Input.Down_Key = key; }
                                            else if (keyChoice == 4) { Input.Left_Key = key; }
                                            else if (keyChoice == 5) { Input.A_Key = key; }
                                            else if (keyChoice == 6) { Input.B_Key = key; }
                                            else if (keyChoice == 7) { Input.C_Key = key; }
                                            else if (keyChoice == 8) { Input.D_Key = key; }
                                            else if (keyChoice == 9) { Input.Pause_Key = key; }
                                            else if (keyChoice == 10) { Input.Map_Key = key; overrideMKey = true; ogMKey = (int)Input.Map_Key;}
                                        }
                                    }
                                    // A refusal restarts the warning and stays on the same action.
                                    // Acceptance moves on, and reaching 11 means all ten actions
                                    // have a key.
                                    if (exists)
                                    {
                                        cantdoittimer = 1000;
                                    }
                                    else
                                    {
                                        keyChoice++;
                                        if (keyChoice == 11)
                                        {
                                            waitingForKeyInput = false;
                                        }
                                    }
                                }
                            }

                            // F4 and Escape are on the refused list, so the capture code above
                            // only shows the warning for them. These checks then act on the same
                            // press.
                            if (Input.KeyPressed(Keys.F4))
                            {
                                Game1.playSoundCue("menu_switch");

                                // F4 abandons the capture and restores every default key, but the
                                // controls screen stays open.
                                waitingForKeyInput = false;
                                Input.ResetKeys();
                                overrideMKey = true;
                                ogMKey = (int)Input.DEFAULT_Map_Key;
                            }
                            // Escape ends the capture, leaves the controls screen and resets every
                            // key binding, so a half-finished remap is never kept.
                            if (Input.KeyPressed(Keys.Escape))
                            {
                                pressedEscape = true;
                                Game1.playSoundCue("menu_switch");

                                showControls = false;
                                waitingForKeyInput = false;
                                Input.ResetKeys();
                                overrideMKey = true;
                                ogMKey = (int)Input.DEFAULT_Map_Key;
                            }
                        }
                        else // ORDINARY
                        {
                            // F1 starts a keyboard capture at action 1. The warning timer is
                            // cleared so an old warning does not cover the first prompt.
                            if (Input.KeyPressed(Keys.F1))
                            {
                                System.Console.WriteLine("waitingForKeyInput = true");
                                Game1.playSoundCue("menu_switch");
                                waitingForKeyInput = true;
                                keyChoice = 1;
                                cantdoittimer = 0;
                            }
                            // Outside a capture F4 restores default keys, and the Map override
                            // fields record the default Map key.
                            if (Input.KeyPressed(Keys.F4))
                            {
                                Game1.playSoundCue("menu_switch");
                                Input.ResetKeys();
                                overrideMKey = true;
                                ogMKey = (int)Input.DEFAULT_Map_Key;
                            }

                            // Outside a capture, the current B_Key binding also works as back.
                            // During a capture the same press would be taken as a binding instead.
                            if (Input.KeyPressed(Keys.Escape) || Input.KeyPressed(Input.B_Key) || Input.B_Button_Pressed() || Input.C_Button_Pressed())
                            {
                                showControls = false;
                                Game1.playSoundCue("menu_deselect");
                                pressedEscape = true;
                            }
                        }
                    }
                }
                else if (showLanguages)
                {
                    // The cursor runs 0 to 6 and wraps at both ends. Index 6 is the Back row below
                    // the two language columns.
                    if (Input.PressedDown())
                    {
                        Game1.playSoundCue("menu_switch");
                        languageInt++;
                        if (languageInt > 6)
                        {
                            languageInt = 0;
                        }
                    }
                    if (Input.PressedUp())
                    {
                        Game1.playSoundCue("menu_switch");
                        languageInt--;
                        if (languageInt < 0)
                        {
                            languageInt = 6;
                        }
                    }
                    // The six languages sit in two columns of three: indices 0–2 on the left and
                    // 3–5 on the right. Right and left move by 3, and they do nothing on Back or
                    // when the cursor is already in the target column.
                    if (Input.PressedRight())
                    {
                        Game1.playSoundCue("menu_switch");
                        if (languageInt == 0)
                            languageInt = 3;
                        else if (languageInt == 1)
                            languageInt = 4;
                        else if (languageInt == 2)
                            languageInt = 5;
                    }
                    // Mirror of the right move: indices 3–5 go back to 0–2, and every other index
                    // is left unchanged.
                    if (Input.PressedLeft())
                    {
                        Game1.playSoundCue("menu_switch");
                        if (languageInt == 3)
                            languageInt = 0;
                        else if (languageInt == 4)
                            languageInt = 1;
                        else if (languageInt == 5)
                            languageInt = 2;
                    }
                    // Confirming applies the language at once, and Draw reads Game1.Language on
                    // the same frame. The mapping is 0 English, 1 French, 2 Spanish, 3 German, 4
                    // Portuguese, 5 Japanese; 6 closes the picker.
                    if (Input.A_Menu_Pressed())
                    {
                        if (languageInt == 0)
                        { Game1.Language = Game1.Languages.English; }
                        else if (languageInt == 1)
                        { Game1.Language = Game1.Languages.French; }
                        else if (languageInt == 2)
                        { Game1.Language = Game1.Languages.Spanish; }
                        else if (languageInt == 3)
                        { Game1.Language = Game1.Languages.German; }
                        else if (languageInt == 4)
                        { Game1.Language = Game1.Languages.Portuguese; }
                        else if (languageInt == 5)
                        { Game1.Language = Game1.Languages.Japanese; }
                        else if (languageInt == 6)
                        { showLanguages = false; Game1.playSoundCue("menu_deselect"); }

                        // The select sound plays only for a language choice, because Back has
                        // already played the deselect sound.
                        if (languageInt != 6)
                            Game1.playSoundCue("menu_select");
                    }
                    // A back input closes the picker and keeps whatever language was last
                    // confirmed.
                    if (Input.UsingController && Input.B_Menu_Pressed() || !Input.UsingController && (Input.KeyPressed(Keys.Escape) || Input.KeyPressed(Input.B_Key) || Input.B_Button_Pressed() || Input.C_Button_Pressed()))
                    {
                        pressedEscape = true;
                        showLanguages = false; Game1.playSoundCue("menu_deselect");
                    }
                }
                else if (showResolutions)
                {
                    // Here languageInt runs from 0 to Game1.screenResolutions.Length inclusive and
                    // wraps at both ends. The loop in Draw lists five entries followed by Back.
                    if (Input.PressedDown())
                    {
                        Game1.playSoundCue("menu_switch");
                        languageInt++;
                        if (languageInt > Game1.screenResolutions.Length)
                        {
                            languageInt = 0;
                        }
                    }
                    if (Input.PressedUp())
                    {
                        Game1.playSoundCue("menu_switch");
                        languageInt--;
                        if (languageInt < 0)
                        {
                            languageInt = Game1.screenResolutions.Length;
                        }
                    }
                    // Index 5 is handled as the Back row. Every other index is passed to
                    // Game1.ChangeResolution, which applies it while the list stays open.
                    if (Input.A_Menu_Pressed())
                    {
                        // Leaving through Back sets the cursor to 0. showGraphics is still true,
                        // so the graphics page takes over on the next frame with its first row
                        // selected.
                        if (languageInt == 5)
                        { languageInt = 0; showResolutions = false; Game1.playSoundCue("menu_deselect"); }
                        else
                        {
                            Game1.playSoundCue("menu_select");
                            Game1.ChangeResolution(languageInt);
                        }
                    }
                    // Closing with a back input leaves languageInt as it was. The graphics page
                    // clamps it into its own range on its next frame.
                    if (Input.UsingController && Input.B_Menu_Pressed() || !Input.UsingController && (Input.B_Menu_Pressed() || Input.C_Button_Pressed() || Input.KeyPressed(Keys.Escape)))
                    {
                        pressedEscape = true;
                        showResolutions = false; Game1.playSoundCue("menu_deselect");
                    }
                }
                else if (showGraphics)
                {
                    // languageInt is shared with the other sub-screens, and the row count depends
                    // on fullscreen, so it is clamped every frame. Windowed rows are 0
                    // Resolutions, 1 Camera Motion, 2 Back. Fullscreen rows are 0 Camera Motion, 1
                    // Back.
                    if (languageInt > 2)
                        languageInt = 2;
                    if (languageInt < 0)
                        languageInt = 0;

                    // Fullscreen removes the Resolutions row, so any index above 1 is pulled down
                    // to the Back row.
                    if (Game1.IsFullScreen && languageInt > 1)
                        languageInt = 1;

                    // Down wraps after the last row of whichever layout is active. Example: in
                    // fullscreen at row 1, Down gives 2, and the first check turns it into 0.
                    if (Input.PressedDown())
                    {
                        Game1.playSoundCue("menu_switch");

                        languageInt++;

                        if (Game1.IsFullScreen && languageInt > 1)
                            languageInt = 0;

                        if (languageInt > 2)
                        {
                            languageInt = 0;
                        }
                    }
                    // Up from row 0 wraps to the Back row: index 1 in fullscreen, 2 when windowed.
                    if (Input.PressedUp())
                    {
                        Game1.playSoundCue("menu_switch");
                        languageInt--;
                        if (languageInt < 0)
                        {
                            if (Game1.IsFullScreen)
                                languageInt = 1;
                            else
                                languageInt = 2;
                        }
                    }
                    // Left and right act only on the Camera Motion row, whose index is 0 in
                    // fullscreen and 1 when windowed. Each press flips Game1.StaticCamera and
                    // records the result in ogStaticCam.
                    if ((languageInt == 0 && Game1.IsFullScreen) || (languageInt == 1 && !Game1.IsFullScreen))
                    {
                        if (Input.PressedRight() || Input.PressedRightTrigger())
                        {
                            Game1.playSoundCue("menu_switch");
                            if (Game1.StaticCamera)
                            { Game1.StaticCamera = false; }
                            else
                            { Game1.StaticCamera = true; }
                            overrideStaticCam = true;
                            ogStaticCam = Game1.StaticCamera;
                        }
                        if (Input.PressedLeft() || Input.PressedLeftTrigger())
                        {
                            Game1.playSoundCue("menu_switch");
                            if (Game1.StaticCamera)
                            { Game1.StaticCamera = false; }
                            else
                            { Game1.StaticCamera = true; }
                            overrideStaticCam = true;
                            ogStaticCam = Game1.StaticCamera;
                        }
                    }
                    // Confirm on Back closes the page. On Camera Motion it flips
                    // Game1.StaticCamera without updating the override fields. On windowed row 0
                    // it opens the resolution list with the cursor on
                    // Game1.currentScreenResolution.
                    if (Input.A_Menu_Pressed())
                    {
                        // In fullscreen, row 1 is Back and row 0 is Camera Motion. No row leads to
                        // the resolution list in this layout.
                        if (Game1.IsFullScreen)
                        {
                            if (languageInt == 1)
                            { showGraphics = false; Game1.playSoundCue("menu_deselect"); }
                            else if (languageInt == 0)
                            {

                                Game1.playSoundCue("menu_switch");
                                if (Game1.StaticCamera)
                                { Game1.StaticCamera = false; }
                                else
                                { Game1.StaticCamera = true; }
                            }
                        }
                        else
                        {
                            // In the windowed layout Back is row 2, Camera Motion row 1, and row 0
                            // leads to the resolution list.
                            if (languageInt == 2)
                            { showGraphics = false; Game1.playSoundCue("menu_deselect"); }
                            else if (languageInt == 1)
                            {

                                Game1.playSoundCue("menu_switch");
                                if (Game1.StaticCamera)
                                { Game1.StaticCamera = false; }
                                else
                                { Game1.StaticCamera = true; }
                            }
                            else
                            {
                                if (Game1.IsFullScreen)
                                    Game1.playSoundCue("menu_switch");
                                else
                                {
                                    // showGraphics stays set underneath. Because showResolutions
                                    // is tested first, the list takes over from the next frame.
                                    Game1.playSoundCue("menu_switch");
                                    showResolutions = true;
                                    languageInt = Game1.currentScreenResolution;
                                }
                            }
                        }
                    }
                    // A back input closes the graphics page from any row, including while the
                    // cursor is on Camera Motion.
                    if (Input.UsingController && Input.B_Menu_Pressed() || !Input.UsingController && (Input.KeyPressed(Keys.Escape) || Input.KeyPressed(Input.B_Key) || Input.B_Button_Pressed() || Input.C_Button_Pressed()))
                    {
                        pressedEscape = true; showGraphics = false; Game1.playSoundCue("menu_deselect");
                    }
                }
                else if (sureBool)
                {
              
                    // While Game1.TryToPlugBackIn is true the dialog offers only Cancel. Any
                    // confirm, back or Escape input clears both the reconnect flag and the dialog.
                    if (Game1.TryToPlugBackIn)
                    {
                        if (Input.A_Menu_Pressed() || Input.B_Menu_Pressed() || Input.C_Button_Pressed()|| Input.KeyPressed(Keys.Escape))
                        {
                            Game1.TryToPlugBackIn = false;
                            sureBool = false;
                            Game1.playSoundCue("menu_deselect");
                        }
                    }
                    else
                    {
                        // sureAdder is the highest option index: 2 for Quit To Desktop, Back To
                        // Main Menu and Cancel, or 1 when Game1.DisableExit removes the first
                        // option. The cursor wraps between 0 and this value.
                        int sureAdder = 2; if (Game1.DisableExit) sureAdder = 1;
                        if (Input.PressedUp())
                        {
                            sureInt--;
                            if (sureInt < 0)
                                sureInt = sureAdder;
                            Game1.playSoundCue("menu_switch");
                        }
                        if (Input.PressedDown())
                        {
                            sureInt++;
                            if (sureInt > sureAdder)
                                sureInt = 0;
                            Game1.playSoundCue("menu_switch");
                        }
                        if (Input.A_Menu_Pressed())
                        {
                            // Maps the visible cursor to a fixed meaning. With exit disabled the
                            // list starts at Back To Main Menu, so 1 is added. Example:
                            // DisableExit with sureInt 0 gives selected 1 and returns to the main
                            // menu. Without DisableExit, sureInt 0 gives 0 and also sets
                            // ExitTheGame.
                            int selected = sureInt;
                            if (Game1.DisableExit)
                                selected++;
                            if (selected == 0)
                            {
                                // Quitting to desktop raises both Game1 flags. The back-to-menu
                                // option below raises only BackToMainMenu.
                                Game1.BackToMainMenu = true;
                                Game1.ExitTheGame = true;
                                Game1.playSoundCue("menu_select");
                                saveFromMenu();
                            }
                            else if (selected == 1)
                            {
                                Game1.BackToMainMenu = true;
                                Game1.playSoundCue("menu_select");
                                saveFromMenu();
                            }
                            else
                            {
                                // Any value above 1 after the shift is Cancel. It closes the
                                // dialog and leaves the pause menu open on its last row.
                                sureBool = false;
                                Game1.playSoundCue("menu_deselect");
                            }
                        }
                        else
                        if (Input.UsingController && Input.B_Menu_Pressed() || !Input.UsingController && (Input.B_Menu_Pressed() || Input.C_Button_Pressed() || Input.KeyPressed(Keys.Escape)))
                        {
                            // A back input is handled only when confirm was not pressed on the
                            // same frame, because this check sits in the else branch.
                            sureBool = false;
                            Game1.playSoundCue("menu_deselect");
                            pressedEscape = true;
                        }
                    }
                }
                else
                {
                    // The main list's row count depends on ForcedFullscreen. Down wraps after row
                    // 5 when fullscreen is forced and after row 6 otherwise.
                    if (Input.PressedDown())
                    {
                        Game1.playSoundCue("menu_switch");
                        settingInt++;

                        if (settingInt > 5 && Game1.ForcedFullscreen)
                            settingInt = 0;
                        if (settingInt > 6)
                            settingInt = 0;
                    }
                    // Up from row 0 wraps to the last row of whichever layout is active.
                    if (Input.PressedUp())
                    {
                        Game1.playSoundCue("menu_switch");
                        settingInt--;
                        if (settingInt < 0)
                        {
                            if (Game1.ForcedFullscreen)
                                settingInt = 5;
                            else
                                settingInt = 6;
                        }
                    }
                    // Music volume moves in steps of 5, is clamped to 0–100, and is passed to the
                    // category as a 0–1 fraction. Example: 95 + 5 = 100 gives 1.0f; another press
                    // gives 105, which is clamped back to 100.
                    if (settingInt == 1)
                    {
                        if (Input.PressedRight() || Input.PressedRightTrigger())
                        {
                            Game1.playSoundCue("menu_switch");
                            Game1.MASTER_MusicVolume += 5;
                            if (Game1.MASTER_MusicVolume > 100)
                                Game1.MASTER_MusicVolume = 100;
                            Game1.MusicCategory.SetVolume(Game1.MASTER_MusicVolume / 100f);
                        }
                        // Lowering mirrors raising. Example: 3 − 5 = −2 is clamped to 0, which
                        // gives 0f.
                        if (Input.PressedLeft() || Input.PressedLeftTrigger())
                        {
                            Game1.playSoundCue("menu_switch");
                            Game1.MASTER_MusicVolume -= 5;
                            if (Game1.MASTER_MusicVolume < 0)
                                Game1.MASTER_MusicVolume = 0;
                            Game1.MusicCategory.SetVolume(Game1.MASTER_MusicVolume / 100f);
                        }
                    }
                    else if(settingInt == 2)
                    {
                        // One SFX value drives both SfxCategory and MenuCategory, so menu sounds
                        // follow the same slider.
                        if (Input.PressedRight() || Input.PressedRightTrigger())
                        {
                            Game1.playSoundCue("menu_switch");
                            Game1.MASTER_SFXVolume += 5;
                            if (Game1.MASTER_SFXVolume > 100)
                                Game1.MASTER_SFXVolume = 100;
                            Game1.SfxCategory.SetVolume(Game1.MASTER_SFXVolume / 100f);
                            Game1.MenuCategory.SetVolume(Game1.MASTER_SFXVolume / 100f);
                        }
                        if (Input.PressedLeft() || Input.PressedLeftTrigger())
                        {
                            Game1.playSoundCue("menu_switch");
                            Game1.MASTER_SFXVolume -= 5;
                            if (Game1.MASTER_SFXVolume < 0)
                                Game1.MASTER_SFXVolume = 0;
                            Game1.SfxCategory.SetVolume(Game1.MASTER_SFXVolume / 100f);
                            Game1.MenuCategory.SetVolume(Game1.MASTER_SFXVolume / 100f);
                        }
                    }
                    else if(settingInt == 3 && !Game1.ForcedFullscreen)
                    {
                        // Row 3 has only two states, so either direction just calls
                        // Game1.SwitchFullscreen.
                        if (Input.PressedRight() || Input.PressedRightTrigger())
                        {
                            Game1.playSoundCue("menu_switch");
                            Game1.SwitchFullscreen();
                            
                        }
                        if (Input.PressedLeft() || Input.PressedLeftTrigger())
                        {
                            Game1.playSoundCue("menu_switch");
                            Game1.SwitchFullscreen();
                            
                        }
                    }

                    // When fullscreen is forced, row 3 is Camera Motion instead. Left and right
                    // toggle it the same way as on the graphics page and record the override.
                    if(Game1.ForcedFullscreen && settingInt == 3)
                    {
                        if (Input.PressedRight() || Input.PressedRightTrigger())
                        {
                            Game1.playSoundCue("menu_switch");
                            if (Game1.StaticCamera)
                            { Game1.StaticCamera = false; }
                            else
                            { Game1.StaticCamera = true; }
                            overrideStaticCam = true;
                            ogStaticCam = Game1.StaticCamera;
                        }
                        if (Input.PressedLeft() || Input.PressedLeftTrigger())
                        {
                            Game1.playSoundCue("menu_switch");
                            if (Game1.StaticCamera)
                            { Game1.StaticCamera = false; }
                            else
                            { Game1.StaticCamera = true; }
                            overrideStaticCam = true;
                            ogStaticCam = Game1.StaticCamera;
                        }
                    }

                    // Rows 0–2 mean the same in both layouts. From row 3 on, the meaning depends
                    // on ForcedFullscreen, which removes the Fullscreen and Graphics rows and
                    // moves Language and Back up.
                    if (Input.A_Menu_Pressed())
                    {
                        // Opening the controls screen does not reset keyChoice or the capture
                        // flags. A new capture sets them when F1 or the right trigger starts it.
                        if (settingInt == 0)
                        {
                            showControls = true;
                            Game1.playSoundCue("menu_select");
                        }
                        else if (settingInt == 1)
                        {
                            Game1.playSoundCue("menu_select");
                        }
                        else if (settingInt == 2)
                        {
                            Game1.playSoundCue("menu_select");
                        }
                        if (Game1.ForcedFullscreen)
                        {
                            // In the forced layout, confirm on Camera Motion flips the setting but
                            // leaves the override fields unchanged.
                            if (settingInt == 3)
                            {
                                Game1.playSoundCue("menu_switch");
                                if (Game1.StaticCamera)
                                { Game1.StaticCamera = false; }
                                else
                                { Game1.StaticCamera = true; }
                            }
                            else if (settingInt == 4)
                            {
                                Game1.playSoundCue("menu_select");
                                showLanguages = true;
                                // The cursor starts on the current language through the numeric
                                // value of Game1.Language, the same value Draw uses to place the
                                // current-language marker.
                                languageInt = (int)Game1.Language;
                            }
                            else if (settingInt == 5)
                            {
                                // In a pause menu the last row opens the quit confirmation with
                                // its cursor on the first option. Otherwise it leaves at once:
                                // menuState becomes 0 and settings are saved.
                                if (IsPauseMenu)
                                {
                                    Game1.playSoundCue("menu_switch");
                                    sureBool = true;
                                    sureInt = 0;
                                }
                                else
                                {
                                    menuState = 0;
                                    Game1.SaveSettings();
                                    Game1.playSoundCue("menu_deselect");
                                }
                            }
                        }
                        else
                        {
                            if (settingInt == 3)
                            {
                                Game1.playSoundCue("menu_switch");
                                Game1.SwitchFullscreen();
                            }
                            else if (settingInt == 4)
                            {
                                // The graphics page always opens on its first row.
                                Game1.playSoundCue("menu_switch");
                                showGraphics = true;
                                languageInt = 0;
                            }
                            else if (settingInt == 5)
                            {
                                Game1.playSoundCue("menu_select");
                                // Same entry as in the forced layout, but reached from row 5
                                // because Fullscreen and Graphics come first.
                                showLanguages = true;
                                languageInt = (int)Game1.Language;
                            }
                            else if (settingInt == 6)
                            {
                                // Same last-row behaviour as the forced layout, one row lower.
                                if (IsPauseMenu)
                                {
                                    Game1.playSoundCue("menu_switch");
                                    sureBool = true;
                                    sureInt = 0;
                                }
                                else
                                {
                                    menuState = 0;
                                    Game1.SaveSettings();
                                    Game1.playSoundCue("menu_deselect");
                                }
                            }
                        }
                    }
                    // A back input leaves the list and saves settings whatever row is selected,
                    // even in a pause menu, where Quit The Game would otherwise ask for
                    // confirmation.
                    if (Input.UsingController && Input.B_Menu_Pressed() || !Input.UsingController && (Input.B_Menu_Pressed() || Input.C_Button_Pressed() || Input.KeyPressed(Keys.Escape)))
                    {
                        menuState = 0;
                        Game1.SaveSettings();
                        Game1.playSoundCue("menu_deselect");
                    }
                }
            }
            // Copies the possibly changed by-value parameter out to the caller. This line also
            // runs when input was skipped during a fade.
            menuState2 = menuState;
        }
        /// <summary>
        /// Renders only the active screen, in the same order Update uses. The quit dialog
        /// additionally requires IsPauseMenu, which is the only case in which Update opens it.
        /// Positions are offsets from point, the top-left of a 960 by 680 area centred on the
        /// screen, so x + 480 is the centre line. Labels are translated when the language is not
        /// English. Most DrawString calls set the origin to the measured width to right-align, or
        /// to half the size to centre.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            Color colour1 = new Color(253, 211, 13);
            Color colour2 = new Color(229, 216, 128);

            // Title colour for the "- Title -" headings and the reconnect box border. It is
            // switched for pause menus, matching the fill colour swap in the constructor.
            Color colour1b = new Color(132, 92, 181);
            if (IsPauseMenu)
                colour1b = new Color(229, 216, 128);

            // Scratch strings reused for each label in turn. text2 usually holds a value or the
            // second line of a two-line message.
            string text = "";
            string text2 = "";
            // size scales titles and list entries, and size2 scales the controls-screen labels.
            // Japanese switches Game1.theFont to the 12-point font and doubles size.
            int size = 1;
            int size2 = 1;
            int Ydecrease = 0;
            // Game1.theFont is a static that the controls screen changes again partway through. It
            // is reset here at the start of every Draw so each frame begins from the same font.
            Game1.theFont = Game1.fontPS18;

            if (Game1.Language == Game1.Languages.Japanese)
            {
                Game1.theFont = Game1.fontPS12;
                size = 2;
                size2 = 1;
                Ydecrease = 0;
            }

            // Same centring as in Update. Some branches below shift point temporarily and shift it
            // back before leaving.
            Point point = new Point(Game1.ScreenWidth / 2 - 480, Game1.ScreenHeight / 2 - 340);
            if (showControls)
            {
                // Japanese labels on the controls screen are drawn 6 px higher.
                int Ydecrease2 = 0;
                if (Game1.Language == Game1.Languages.Japanese)
                    Ydecrease2 = 6;

                // Controls-screen text starts at scale 1 even for Japanese. size is set back to 2
                // at the end of this branch.
                size = 1;

                // Only English distinguishes "Keyboard Controls". Every other language translates
                // the plain "Controls" title.
                text = "Controls";
                if (!Input.UsingController)
                    text = "Keyboard Controls";
                if (Game1.Language != Game1.Languages.English)
                {
                    text = "Controls";
                    text = TranslationLibrary.translate(text);
                }
                if (Game1.Language == Game1.Languages.Japanese)
                    spriteBatch.DrawString(Game1.fontPS12, "- " + text + " -", new Vector2(point.X + 480, point.Y + 150), colour1b, 0, new Vector2(Game1.fontPS12.MeasureString("- " + text + " -").X / 2, 0), 2, SpriteEffects.None, 0);
                else
                    spriteBatch.DrawString(Game1.fontPS18, "- " + text + " -", new Vector2(point.X + 480, point.Y + 150), colour1b, 0, new Vector2(Game1.fontPS18.MeasureString("- " + text + " -").X / 2, 0), 1, SpriteEffects.None, 0);

                // Labels on the controls screen use the 12-point font, except Japanese, which uses
                // the 18-point font at scale 1.
                Game1.theFont = Game1.fontPS12;
                if (Game1.Language == Game1.Languages.Japanese)
                {
                    Game1.theFont = Game1.fontPS18;
                    size = 1;
                    size2 = 1;
                }

                // Controller layout: a right column of button rows, a left block with movement and
                // vibration, and bottom-right hints for Customize, Restore Defaults and Back.
                if (Input.UsingController)
                {
                    // Right-aligned labels end at x = addX + xAdjust, and the button icons start
                    // there. Example: French sets xAdjust to 50 and later −30, giving 20; German,
                    // Spanish and Portuguese move addX from 720 to 760.
                    int xAdjust = 0;
                    if (Game1.Language == Game1.Languages.French)
                        xAdjust = 50;

                    int addX = 720;
                    if (Game1.Language == Game1.Languages.German || Game1.Language == Game1.Languages.Spanish || Game1.Language == Game1.Languages.Portuguese)
                        addX += 40;

                    if (Game1.Language == Game1.Languages.Japanese)
                        xAdjust += 20;
                    if(Game1.Language == Game1.Languages.French)
                        xAdjust -= 30;
                    // The Sword/Interact label spans two lines. Outside Japanese it is drawn 24 px
                    // higher than the other labels.
                    text = "  Sword/\nInteract";
                    if (Game1.Language != Game1.Languages.English)
                        text = TranslationLibrary.translate(text);
                    if (Game1.Language == Game1.Languages.Japanese)
                        spriteBatch.DrawString(Game1.theFont, text + " : ", new Vector2(point.X + (addX + xAdjust), point.Y + (285 - Ydecrease2 - 37)), Color.LightGray, 0, new Vector2(Game1.theFont.MeasureString(text + " : ").X, 0), size2, SpriteEffects.None, 0);
                    else
                        spriteBatch.DrawString(Game1.theFont, text + " : ", new Vector2(point.X + (addX + xAdjust), point.Y + (285 - Ydecrease2 - 37 - 24)), Color.LightGray, 0, new Vector2(Game1.theFont.MeasureString(text + " : ").X, 0), size2, SpriteEffects.None, 0);
                    text = "Equipment I";
                    if (Game1.Language != Game1.Languages.English)
                        text = TranslationLibrary.translate(text);
                    spriteBatch.DrawString(Game1.theFont, text + " : ", new Vector2(point.X + (addX + xAdjust), point.Y + (335-Ydecrease2-37)), Color.LightGray, 0, new Vector2(Game1.theFont.MeasureString(text + " : ").X, 0), size2, SpriteEffects.None, 0);
                    text = "Equipment II";
                    if (Game1.Language != Game1.Languages.English)
                        text = TranslationLibrary.translate(text);
                    spriteBatch.DrawString(Game1.theFont, text + " : ", new Vector2(point.X + (addX + xAdjust), point.Y + (385-Ydecrease2-37)), Color.LightGray, 0, new Vector2(Game1.theFont.MeasureString(text + " : ").X, 0), size2, SpriteEffects.None, 0);
                    text = "Roll";
                    if (Game1.Language != Game1.Languages.English)
                        text = TranslationLibrary.translate(text);
                    spriteBatch.DrawString(Game1.theFont, text + " : ", new Vector2(point.X + (addX + xAdjust), point.Y + (435-Ydecrease2-37)), Color.LightGray, 0, new Vector2(Game1.theFont.MeasureString(text + " : ").X, 0), size2, SpriteEffects.None, 0);
                    // X selects the icon column in masterTileset: 0 for A, 11 for B, 22 for X, 33
                    // for Y. Each icon is 11×12 pixels on row 672 + ControllerButtonRow*16 and is
                    // drawn four times larger. A binding that is none of these keeps the previous
                    // X, which starts at 464.
                    int X = 464;
                    // During a capture, the slot being filled shows a blinking "[ ]" instead of
                    // its icon. It is visible while waitingForInputTimer is under 500.
                    if (waitingForButtonInput && keyChoice == 0) { if (waitingForInputTimer < 500f) spriteBatch.DrawString(Game1.fontPS18, "[ ]", new Vector2(point.X + (addX - 12 + xAdjust), point.Y + 244f), colour2, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f); }
                else
                {
                    if (Input.A_Button == Buttons.A)
                        X = 0;
                    else if (Input.A_Button == Buttons.B)
                        X = 11;
                    else if (Input.A_Button == Buttons.X)
                        X = 22;
                    else if (Input.A_Button == Buttons.Y)
                        X = 33;

                    spriteBatch.Draw(Game1.masterTileset, point.ToVector2() + new Vector2((addX + xAdjust), 228f), new Rectangle(X, 672 + Game1.ControllerButtonRow * 16, 11, 12), Color.White, 0f, Vector2.Zero, 4f, SpriteEffects.None, 0f);
                }
                    // Second slot row, 52 px below the first. It uses the same column lookup
                    // applied to Input.B_Button.
                    if (waitingForButtonInput && keyChoice == 1) { if (waitingForInputTimer < 500f) spriteBatch.DrawString(Game1.fontPS18, "[ ]", new Vector2(point.X + (addX - 12 + xAdjust), point.Y + 294f), colour2, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f); }
                else
                {
                    if (Input.B_Button == Buttons.A)
                        X = 0;
                    else if (Input.B_Button == Buttons.B)
                        X = 11;
                    else if (Input.B_Button == Buttons.X)
                        X = 22;
                    else if (Input.B_Button == Buttons.Y)
                        X = 33;


                    spriteBatch.Draw(Game1.masterTileset, point.ToVector2() + new Vector2((addX + xAdjust), 280f), new Rectangle(X,672 + Game1.ControllerButtonRow * 16, 11, 12), Color.White, 0f, Vector2.Zero, 4f, SpriteEffects.None, 0f);
                }
                    // Third slot row, for Input.C_Button.
                    if (waitingForButtonInput && keyChoice == 2) { if (waitingForInputTimer < 500f) spriteBatch.DrawString(Game1.fontPS18, "[ ]", new Vector2(point.X + (addX - 12 + xAdjust), point.Y + 344f), colour2, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f); }
                else
                {
                    if (Input.C_Button == Buttons.A)
                        X = 0;
                    else if (Input.C_Button == Buttons.B)
                        X = 11;
                    else if (Input.C_Button == Buttons.X)
                        X = 22;
                    else if (Input.C_Button == Buttons.Y)
                        X = 33;


                    spriteBatch.Draw(Game1.masterTileset, point.ToVector2() + new Vector2((addX + xAdjust), 332f), new Rectangle(X, 672 + Game1.ControllerButtonRow * 16, 11, 12), Color.White, 0f, Vector2.Zero, 4f, SpriteEffects.None, 0f);
                }
                    // Fourth slot row, for Input.D_Button.
                    if (waitingForButtonInput && keyChoice == 3) { if (waitingForInputTimer < 500f) spriteBatch.DrawString(Game1.fontPS18, "[ ]", new Vector2(point.X + (addX - 12 + xAdjust), point.Y + 394f), colour2, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f); }
                else
                {
                    if (Input.D_Button == Buttons.A)
                        X = 0;
                    else if (Input.D_Button == Buttons.B)
                        X = 11;
                    else if (Input.D_Button == Buttons.X)
                        X = 22;
                    else if (Input.D_Button == Buttons.Y)
                        X = 33;


                    spriteBatch.Draw(Game1.masterTileset, point.ToVector2() + new Vector2((addX + xAdjust), 384f), new Rectangle(X, 672 + Game1.ControllerButtonRow * 16, 11, 12), Color.White, 0f, Vector2.Zero, 4f, SpriteEffects.None, 0f);
                }
                    // Undoes the per-language offsets used for the button rows before the left
                    // block is laid out. French then sets xAdjust to −50 outright instead of
                    // restoring it.
                    if (Game1.Language == Game1.Languages.Japanese)
                        xAdjust -= 20;
                    if (Game1.Language == Game1.Languages.French)
                        xAdjust += 30;

                    if (Game1.Language == Game1.Languages.German || Game1.Language == Game1.Languages.Spanish || Game1.Language == Game1.Languages.Portuguese)
                        addX -= 40;
                    if (Game1.Language == Game1.Languages.French)
                        xAdjust = -50;

                    // German trace: xAdjust 0 becomes −20 for the Movement label, −30 for the
                    // icons, then returns to 0 for Vibration.
                    if (Game1.Language == Game1.Languages.German)
                        xAdjust -= 20;

                    text = "Movement";
                    if (Game1.Language != Game1.Languages.English)
                        text = TranslationLibrary.translate(text);
                    // Unlike the other labels, this origin is half the measured width, so the
                    // Movement label is centred on its x.
                    spriteBatch.DrawString(Game1.theFont, text + " : ", new Vector2(point.X + (304 + xAdjust), point.Y + (255 + 5)), Color.LightGray, 0, new Vector2(Game1.theFont.MeasureString(text + " : ").X, 0) / 2, size2, SpriteEffects.None, 0);
                    if (Game1.Language == Game1.Languages.German)
                        xAdjust -= 10;
                    if (Game1.Language == Game1.Languages.Japanese)
                        xAdjust -= 30;
                        // Draws two icons from masterTileset columns 80 and 96 with a translated
                        // "or" between them. For Japanese and German the second icon moves 50 px
                        // further right.
                        spriteBatch.Draw(Game1.masterTileset, point.ToVector2() + new Vector2(208 + xAdjust, 304), new Rectangle(80, 672 + Game1.ControllerButtonRow * 16, 15, 14), Color.White, 0f, Vector2.Zero, 4f, SpriteEffects.None, 0f);
                        if (Game1.Language == Game1.Languages.Japanese || Game1.Language == Game1.Languages.German)
                            spriteBatch.Draw(Game1.masterTileset, point.ToVector2() + new Vector2(328 + xAdjust + 50, 304 - 37 + 41), new Rectangle(96, 672 + Game1.ControllerButtonRow * 16, 11, 12), Color.White, 0f, Vector2.Zero, 4f, SpriteEffects.None, 0f);
                        else
                            spriteBatch.Draw(Game1.masterTileset, point.ToVector2() + new Vector2(328 + xAdjust, 304 - 37 + 41), new Rectangle(96, 672 + Game1.ControllerButtonRow * 16, 11, 12), Color.White, 0f, Vector2.Zero, 4f, SpriteEffects.None, 0f);
                        text = "or";
                        if (Game1.Language != Game1.Languages.English)
                            text = TranslationLibrary.translate(text);
                        spriteBatch.DrawString(Game1.theFont, text, new Vector2(point.X + (286 + xAdjust), point.Y + 320), Color.LightGray, 0, new Vector2(0, 0), 1, SpriteEffects.None, 0);
                        
                    if (Game1.Language == Game1.Languages.German)
                        xAdjust += 30;
                    if (Game1.Language == Game1.Languages.Japanese)
                        xAdjust += 30;
                        text = "Vibration";
                        if (Game1.Language != Game1.Languages.English)
                            text = TranslationLibrary.translate(text);
                        // Both offsets stay 0. They are kept as parameters of the English-style
                        // layout below.
                        int xAdd = 0;
                        int yAdd = 0;
                        text2 = "On";
                        if (!Input.UsingShake)
                            text2 = "Off";
                        if (Game1.Language != Game1.Languages.English)
                            text2 = TranslationLibrary.translate(text2);
                        // The ON/OFF value is shown in upper case after translation.
                        text2 = text2.ToUpper();
                        // The label is right-aligned to end at x 360 (270 for Japanese), and the
                        // value starts 20 px to its right. Multiplying the measured width by 0
                        // gives a zero origin, so the value is left-aligned.
                        if (Game1.Language == Game1.Languages.Japanese)
                        {
                            spriteBatch.DrawString(Game1.theFont, text, point.ToVector2() + new Vector2(270, 516), Color.LightGray, 0, new Vector2(Game1.theFont.MeasureString(text).X, 0), size2, SpriteEffects.None, 0);
                            spriteBatch.DrawString(Game1.theFont, ": " + text2, point.ToVector2() + new Vector2(270 + 20, 516), Color.LightGray, 0, new Vector2(Game1.theFont.MeasureString(": " + text2).X * 0, 0), size2, SpriteEffects.None, 0);
                        }
                        else
                        {
                            spriteBatch.DrawString(Game1.theFont, text, point.ToVector2() + new Vector2((360 + xAdd), (520 + yAdd)), Color.LightGray, 0, new Vector2(Game1.theFont.MeasureString(text).X, 0), size2, SpriteEffects.None, 0);
                            spriteBatch.DrawString(Game1.theFont, ": " + text2, point.ToVector2() + new Vector2((360 + 20 + xAdd), 520), Color.LightGray, 0, new Vector2(Game1.theFont.MeasureString(": " + text2).X * 0, 0), size2, SpriteEffects.None, 0);
                        }
                        // The icon at tileset column 288 sits left of the Vibration row at x 150,
                        // or 138 for French.
                        int xa = 150;
                        if (Game1.Language == Game1.Languages.French)
                        {
                            spriteBatch.Draw(Game1.masterTileset, point.ToVector2() + new Vector2(138, 503), new Rectangle(288, 672 + Game1.ControllerButtonRow * 16, 11, 12), Color.White, 0f, new Vector2(0), 4f, SpriteEffects.None, 0f);
                        }
                        else
                        {
                            spriteBatch.Draw(Game1.masterTileset, point.ToVector2() + new Vector2(xa, 503), new Rectangle(288, 672 + Game1.ControllerButtonRow * 16, 11, 12), Color.White, 0f, new Vector2(0), 4f, SpriteEffects.None, 0f);
                        }

                        // point.X is nudged by ±20 for the Customize, Restore Defaults and Back
                        // block, then shifted back after the Back icon so later drawing uses the
                        // original point.
                        if (Game1.Language == Game1.Languages.German || Game1.Language == Game1.Languages.Spanish || Game1.Language == Game1.Languages.Portuguese)
                            point.X += 20;
                        if (Game1.Language == Game1.Languages.English)
                            point.X -= 20;

                        text = "Customize";
                        if (Game1.Language != Game1.Languages.English)
                            text = TranslationLibrary.translate(text);
                        spriteBatch.DrawString(Game1.theFont, text + " : ", point.ToVector2() + new Vector2(740, 470 - Ydecrease2), Color.LightGray, 0, new Vector2(Game1.theFont.MeasureString(text + " : ").X, 0), size2, SpriteEffects.None, 0);
                    // The Customize hint uses the 13×13 icon at column 128, and Restore Defaults
                    // uses the one at 141.
                    spriteBatch.Draw(Game1.masterTileset, point.ToVector2() + new Vector2(736, (470 - 16)), new Rectangle(128, 672 + Game1.ControllerButtonRow * 16, 13, 13), Color.White, 0f, Vector2.Zero, 4f, SpriteEffects.None, 0f);
                    // addy is the vertical offset for the Restore Defaults text. Languages whose
                    // text starts with a line break set it to 0 and add 12 back before the Back
                    // icon.
                    int addy = 12;
                    // The Restore Defaults text is written out per language here, with hand-placed
                    // line breaks, instead of being passed through translate.
                    text = "Restore\nDefaults : ";
                    if (Game1.Language == Game1.Languages.Spanish)
                        text = "Restaurar\nconfiguración : \ninicial";
                    else if (Game1.Language == Game1.Languages.German)
                    { text = "\nZurücksetzen : "; addy = 0; }
                    else if (Game1.Language == Game1.Languages.French)
                        text = "Par \ndéfaut : ";
                    else if (Game1.Language == Game1.Languages.Portuguese)
                    { text = "Restaurar\n   padrão : "; addy = 0; }
                    else if (Game1.Language == Game1.Languages.Japanese)
                    { text = "\nデフォルトに戻す : "; addy = 0; }
                    if (Game1.Language == Game1.Languages.Spanish)
                        spriteBatch.DrawString(Game1.theFont, text, point.ToVector2() + new Vector2(740, (496 + addy) - Ydecrease2 - 10), Color.LightGray, 0, new Vector2(Game1.theFont.MeasureString(text).X, 0), size2, SpriteEffects.None, 0);
                    else if (Game1.Language == Game1.Languages.Portuguese)
                        spriteBatch.DrawString(Game1.theFont, text, point.ToVector2() + new Vector2(740, (496 + addy) - Ydecrease2 + 12), Color.LightGray, 0, new Vector2(Game1.theFont.MeasureString(text).X, 0), size2, SpriteEffects.None, 0);
                    else
                        spriteBatch.DrawString(Game1.theFont, text, point.ToVector2() + new Vector2(740, (496 + addy) - Ydecrease2), Color.LightGray, 0, new Vector2(Game1.theFont.MeasureString(text).X, 0), size2, SpriteEffects.None, 0);
                    spriteBatch.Draw(Game1.masterTileset, point.ToVector2() + new Vector2(736, 504), new Rectangle(141, 672 + Game1.ControllerButtonRow * 16, 13, 13), Color.White, 0f, Vector2.Zero, 4f, SpriteEffects.None, 0f);

                        text = "Back";
                        if (Game1.Language != Game1.Languages.English)
                            text = TranslationLibrary.translate(text);
                        spriteBatch.DrawString(Game1.theFont, text + " : ", point.ToVector2() + new Vector2(740, 576 - Ydecrease2), Color.LightGray, 0, new Vector2(Game1.theFont.MeasureString(text + " : ").X, 0), size2, SpriteEffects.None, 0);
                    if (Game1.Language == Game1.Languages.German || Game1.Language == Game1.Languages.Portuguese || Game1.Language == Game1.Languages.Japanese)
                        addy += 12;
                    // The Back icon shows the A icon (column 0) when Input.useEasternLayout is
                    // set, and the B icon (column 11) otherwise.
                    X = 11;
                    if (Input.useEasternLayout)
                        X = 0;

                    spriteBatch.Draw(Game1.masterTileset, point.ToVector2() + new Vector2(740, (548 + addy)), new Rectangle(X, 672 + Game1.ControllerButtonRow * 16, 11, 12), Color.White, 0f, Vector2.Zero, 4f, SpriteEffects.None, 0f);
                        if (Game1.Language == Game1.Languages.German || Game1.Language == Game1.Languages.Spanish || Game1.Language == Game1.Languages.Portuguese)
                            point.X -= 20;
                        if (Game1.Language == Game1.Languages.English)
                            point.X += 20;
                        // While cantdoittimer is positive, the red warning replaces the prompt.
                        // Otherwise the prompt dims to half opacity during the second half of each
                        // blink.
                        if (waitingForButtonInput)
                        {
                            if (cantdoittimer > 0)
                            {
                                text = "Can't use that Button!";
                                if (Game1.Language != Game1.Languages.English)
                                    text = TranslationLibrary.translate(text);

                                spriteBatch.DrawString(Game1.theFont, text, point.ToVector2() + new Vector2(480, 470 - 272), new Color(255, 70, 70), 0, new Vector2(Game1.theFont.MeasureString(text).X / 2, 0), size2, SpriteEffects.None, 0);
                            }
                            else
                                if (waitingForButtonInput && waitingForButtonInputTimer < 500f)
                            {
                                text = "Press Button";
                                if (Game1.Language != Game1.Languages.English)
                                    text = TranslationLibrary.translate(text);
                                
                                if (waitingForInputTimer < 500f)
                                    spriteBatch.DrawString(Game1.theFont, text + ":", point.ToVector2() + new Vector2(480, 470 - 272), colour2, 0, new Vector2(Game1.theFont.MeasureString(text + ":").X / 2, 0), size2, SpriteEffects.None, 0);
                                else
                                    spriteBatch.DrawString(Game1.theFont, text + ":", point.ToVector2() + new Vector2(480, 470 - 272), colour2 * 0.5f, 0, new Vector2(Game1.theFont.MeasureString(text + ":").X / 2, 0), size2, SpriteEffects.None, 0);
                            }
                        }
                }
                else
                {
                    // Keyboard layout: a left column for the four directions and a right column
                    // for the A–D actions plus Pause and Map, each pairing a right-aligned label
                    // with a key name.
                    if (waitingForKeyInput)
                    {
                        // The warning takes priority over the prompt while cantdoittimer is
                        // positive. The prompt then blinks between full colour and 60 percent.
                        if (cantdoittimer > 0)
                        {
                            text = "Can't use that KEY!";
                            if (Game1.Language != Game1.Languages.English)
                                text = TranslationLibrary.translate(text);

                            spriteBatch.DrawString(Game1.theFont, text, point.ToVector2() + new Vector2(480, 470-272), new Color(255, 70, 70), 0, new Vector2(Game1.theFont.MeasureString(text).X / 2, 0), size2, SpriteEffects.None, 0);
                        }
                        else
                        {
                            text = "Press KEY:";
                            if (Game1.Language != Game1.Languages.English)
                                text = TranslationLibrary.translate(text);

                            if (waitingForInputTimer < 500f)
                                spriteBatch.DrawString(Game1.theFont, text, point.ToVector2() + new Vector2(480, 470-272), colour2, 0, new Vector2(Game1.theFont.MeasureString(text).X / 2, 0), size2, SpriteEffects.None, 0);
                            else
                                spriteBatch.DrawString(Game1.theFont, text, point.ToVector2() + new Vector2(480, 470-272), colour2 * 0.6f, 0, new Vector2(Game1.theFont.MeasureString(text).X / 2, 0), size2, SpriteEffects.None, 0);
                        }
                    }


                    // Portuguese shifts everything 64 px right for this layout. The shift is
                    // undone after the key rows.
                    if (Game1.Language == Game1.Languages.Portuguese)
                        point.X += 64;

                    // The hint column lists the keys Update listens for in each mode. The last
                    // hint shows the current B_Key name, so it follows remapping.
                    if (waitingForKeyInput)
                    {
                        // German and Spanish shift the hint column 56 px right and undo it
                        // afterwards in both branches.
                        if (Game1.Language == Game1.Languages.German || Game1.Language == Game1.Languages.Spanish)
                            point.X += 56;
                        spriteBatch.DrawString(Game1.fontPS12, "F4", point.ToVector2() + new Vector2(700, 500), Color.White, 0, new Vector2(0, 0), size, SpriteEffects.None, 0);
                        spriteBatch.DrawString(Game1.fontPS12, "Esc", point.ToVector2() + new Vector2(700, 530), Color.White, 0, new Vector2(0, 0), size, SpriteEffects.None, 0);

                        text = "Restore Defaults";
                        if (Game1.Language != Game1.Languages.English)
                            text = TranslationLibrary.translate(text);
                        spriteBatch.DrawString(Game1.theFont, text + " : ", point.ToVector2() + new Vector2(700, 500), Color.LightGray, 0, new Vector2(Game1.theFont.MeasureString(text + " : ").X, 0), size2, SpriteEffects.None, 0);
                        text = "Back";
                        if (Game1.Language != Game1.Languages.English)
                            text = TranslationLibrary.translate(text);
                        spriteBatch.DrawString(Game1.theFont, text + " : ", point.ToVector2() + new Vector2(700, 530), Color.LightGray, 0, new Vector2(Game1.theFont.MeasureString(text + " : ").X, 0), size2, SpriteEffects.None, 0);

                        if (Game1.Language == Game1.Languages.German || Game1.Language == Game1.Languages.Spanish)
                            point.X -= 56;
                    }
                    else
                    {
                        if (Game1.Language == Game1.Languages.German || Game1.Language == Game1.Languages.Spanish)
                            point.X += 56;
                        spriteBatch.DrawString(Game1.fontPS12, "F1", point.ToVector2() + new Vector2(700, 500), Color.White, 0, new Vector2(0, 0), size, SpriteEffects.None, 0);
                        spriteBatch.DrawString(Game1.fontPS12, "F4", point.ToVector2() + new Vector2(700, 530), Color.White,0, new Vector2(0, 0), size, SpriteEffects.None, 0);
                        spriteBatch.DrawString(Game1.fontPS12, Input.B_Key.ToString(), point.ToVector2() + new Vector2(700, 560), Color.White, 0, new Vector2(0, 0), size, SpriteEffects.None, 0);

                        text = "Customize";
                        if (Game1.Language != Game1.Languages.English)
                            text = TranslationLibrary.translate(text);
                        spriteBatch.DrawString(Game1.theFont, text + " : ", point.ToVector2() + new Vector2(700, 500), Color.LightGray, 0, new Vector2(Game1.theFont.MeasureString(text + " : ").X, 0), size2, SpriteEffects.None, 0);
                        text = "Restore Defaults";
                        if (Game1.Language != Game1.Languages.English)
                            text = TranslationLibrary.translate(text);
                        spriteBatch.DrawString(Game1.theFont, text + " : ", point.ToVector2() + new Vector2(700, 530), Color.LightGray, 0, new Vector2(Game1.theFont.MeasureString(text + " : ").X, 0), size2, SpriteEffects.None, 0);
                        text = "Back"; 
                        if (Game1.Language != Game1.Languages.English)
                            text = TranslationLibrary.translate(text);
                        spriteBatch.DrawString(Game1.theFont, text + " : ", point.ToVector2() + new Vector2(700, 560), Color.LightGray, 0, new Vector2(Game1.theFont.MeasureString(text + " : ").X, 0), size2, SpriteEffects.None, 0);

                        if (Game1.Language == Game1.Languages.German || Game1.Language == Game1.Languages.Spanish)
                            point.X -= 56;
                    }
                    // point.Y is saved before being lowered by 10 for the key rows, and it is
                    // restored after the rows are drawn.
                    int recyP = point.Y;
                    point.Y -= 10;
                    // Row spacing is 34 px. Portuguese uses 50 px and moves the direction column
                    // 160 px left and 24 px down; those moves are undone before the labels.
                    int add = 34;
                    if (Game1.Language == Game1.Languages.Portuguese)
                    {
                        add = 50;
                        point.X -= 160;
                        point.Y += 24;
                    }
                    // Key names pass through Game1.KeyName. The action being captured shows "[ ]"
                    // instead, and on the Up row that placeholder blinks with
                    // waitingForInputTimer.
                    if (waitingForKeyInput && keyChoice == 1) { if (waitingForInputTimer < 500f) spriteBatch.DrawString(Game1.fontPS12, "[ ]", point.ToVector2() + new Vector2(300, 260),  colour2, 0, new Vector2(0, 0), size, SpriteEffects.None, 0); }
                    else { spriteBatch.DrawString(Game1.fontPS12, Game1.KeyName(Input.Up_Key.ToString()), point.ToVector2() + new Vector2(300, 260), Color.White, 0, new Vector2(0, 0), size, SpriteEffects.None, 0); }
                    if (waitingForKeyInput && keyChoice == 2) { spriteBatch.DrawString(Game1.fontPS12, "[ ]", point.ToVector2() + new Vector2(300, 260 + add),  colour2, 0, new Vector2(0, 0), size, SpriteEffects.None, 0); }
                    else { spriteBatch.DrawString(Game1.fontPS12, Game1.KeyName(Input.Right_Key.ToString()), point.ToVector2() + new Vector2(300, 260 + add), Color.White, 0, new Vector2(0, 0), size, SpriteEffects.None, 0); }
                    if (waitingForKeyInput && keyChoice == 3) { spriteBatch.DrawString(Game1.fontPS12, "[ ]", point.ToVector2() + new Vector2(300, 260 + add + add),  colour2, 0, new Vector2(0, 0), size, SpriteEffects.None, 0); }
                    else { spriteBatch.DrawString(Game1.fontPS12, Game1.KeyName(Input.Down_Key.ToString()), point.ToVector2() + new Vector2(300, 260 + add + add), Color.White, 0, new Vector2(0, 0), size, SpriteEffects.None, 0); }
                    if (waitingForKeyInput && keyChoice == 4) { spriteBatch.DrawString(Game1.fontPS12, "[ ]", point.ToVector2() + new Vector2(300, 260 + add + add + add),  colour2, 0, new Vector2(0, 0), size, SpriteEffects.None, 0); }
                    else { spriteBatch.DrawString(Game1.fontPS12, Game1.KeyName(Input.Left_Key.ToString()), point.ToVector2() + new Vector2(300, 260 + add + add + add), Color.White, 0, new Vector2(0, 0), size, SpriteEffects.None, 0); }
                    // Restores the Portuguese shift so the direction labels use the normal spacing
                    // position.
                    if (Game1.Language == Game1.Languages.Portuguese)
                    {
                        point.X += 160;
                        point.Y -= 24;
                    }
                    // Direction labels end at x 300, where the key names begin. They use the same
                    // 34 px steps as the key rows.
                    text = "Up";
                    if (Game1.Language != Game1.Languages.English)
                        text = TranslationLibrary.translate(text);
                    spriteBatch.DrawString(Game1.theFont, text + " : ", point.ToVector2() + new Vector2(300, 260 - Ydecrease2), Color.LightGray, 0, new Vector2(Game1.theFont.MeasureString(text + " : ").X, 0), size2, SpriteEffects.None, 0);
                    text = "Right";
                    if (Game1.Language != Game1.Languages.English)
                        text = TranslationLibrary.translate(text);
                    spriteBatch.DrawString(Game1.theFont, text + " : ", point.ToVector2() + new Vector2(300, 260 + add - Ydecrease2), Color.LightGray, 0, new Vector2(Game1.theFont.MeasureString(text + " : ").X, 0), size2, SpriteEffects.None, 0);
                    text = "Down";
                    if (Game1.Language != Game1.Languages.English)
                        text = TranslationLibrary.translate(text);
                    spriteBatch.DrawString(Game1.theFont, text + " : ", point.ToVector2() + new Vector2(300, 260 + add + add - Ydecrease2), Color.LightGray, 0, new Vector2(Game1.theFont.MeasureString(text + " : ").X, 0), size2, SpriteEffects.None, 0);
                    text = "Left";
                    if (Game1.Language != Game1.Languages.English)
                        text = TranslationLibrary.translate(text);
                    spriteBatch.DrawString(Game1.theFont, text + " : ", point.ToVector2() + new Vector2(300, 260 + add + add + add - Ydecrease2), Color.LightGray, 0, new Vector2(Game1.theFont.MeasureString(text + " : ").X, 0), size2, SpriteEffects.None, 0);


                    // German and Spanish shift the right column 56 px right. The shift is removed
                    // before point.Y is restored.
                    if (Game1.Language == Game1.Languages.German || Game1.Language == Game1.Languages.Spanish)
                        point.X += 56;

                    // Right-column rows sit at 260, 294, 328 and 362, which is 260 + 34·k. The
                    // non-capture lines use these values written out.
                    add = 34;
                    if (waitingForKeyInput && keyChoice == 5) { spriteBatch.DrawString(Game1.fontPS12, "[ ]", point.ToVector2() + new Vector2(700, 260),  colour2, 0, new Vector2(0, 0), size, SpriteEffects.None, 0); }
                    else { spriteBatch.DrawString(Game1.fontPS12, Game1.KeyName(Input.A_Key.ToString()), point.ToVector2() + new Vector2(700, 260), Color.White, 0, new Vector2(0, 0), size, SpriteEffects.None, 0); }
                    if (waitingForKeyInput && keyChoice == 6) { spriteBatch.DrawString(Game1.fontPS12, "[ ]", point.ToVector2() + new Vector2(700, 260 + add), colour2, 0, new Vector2(0, 0), size, SpriteEffects.None, 0); }
                    else { spriteBatch.DrawString(Game1.fontPS12, Game1.KeyName(Input.B_Key.ToString()), point.ToVector2() + new Vector2(700, 294), Color.White, 0, new Vector2(0, 0), size, SpriteEffects.None, 0); }
                    if (waitingForKeyInput && keyChoice == 7) { spriteBatch.DrawString(Game1.fontPS12, "[ ]", point.ToVector2() + new Vector2(700, 260 + add + add),  colour2, 0, new Vector2(0, 0), size, SpriteEffects.None, 0); }
                    else { spriteBatch.DrawString(Game1.fontPS12, Game1.KeyName(Input.C_Key.ToString()), point.ToVector2() + new Vector2(700, 328), Color.White, 0, new Vector2(0, 0), size, SpriteEffects.None, 0); }
                    if (waitingForKeyInput && keyChoice == 8) { spriteBatch.DrawString(Game1.fontPS12, "[ ]", point.ToVector2() + new Vector2(700, 260 + add + add + add), colour2, 0, new Vector2(0, 0), size, SpriteEffects.None, 0); }
                    else { spriteBatch.DrawString(Game1.fontPS12, Game1.KeyName(Input.D_Key.ToString()), point.ToVector2() + new Vector2(700, 362), Color.White, 0, new Vector2(0, 0), size, SpriteEffects.None, 0); }
                    // As on the controller layout, the two-line Sword/Interact label is raised by
                    // 24 px except in Japanese.
                    text = "  Sword/\nInteract";
                    if (Game1.Language != Game1.Languages.English)
                        text = TranslationLibrary.translate(text);
                    if (Game1.Language == Game1.Languages.Japanese)
                        spriteBatch.DrawString(Game1.theFont, text + " : ", point.ToVector2() + new Vector2(700, 260 - Ydecrease2), Color.LightGray, 0, new Vector2(Game1.theFont.MeasureString(text + " : ").X, 0), size2, SpriteEffects.None, 0);
                    else
                        spriteBatch.DrawString(Game1.theFont, text + " : ", point.ToVector2() + new Vector2(700, 260 - Ydecrease2-24), Color.LightGray, 0, new Vector2(Game1.theFont.MeasureString(text + " : ").X, 0), size2, SpriteEffects.None, 0);
                    text = "Equipment I";
                    if (Game1.Language != Game1.Languages.English)
                        text = TranslationLibrary.translate(text);
                    spriteBatch.DrawString(Game1.theFont, text + " : ", point.ToVector2() + new Vector2(700, 294 - Ydecrease2), Color.LightGray, 0, new Vector2(Game1.theFont.MeasureString(text + " : ").X, 0), size2, SpriteEffects.None, 0);
                    text = "Equipment II";
                    if (Game1.Language != Game1.Languages.English)
                        text = TranslationLibrary.translate(text);
                    spriteBatch.DrawString(Game1.theFont, text + " : ", point.ToVector2() + new Vector2(700, 328 - Ydecrease2), Color.LightGray, 0, new Vector2(Game1.theFont.MeasureString(text + " : ").X, 0), size2, SpriteEffects.None, 0);
                    text = "Roll";
                    if (Game1.Language != Game1.Languages.English)
                        text = TranslationLibrary.translate(text);
                    spriteBatch.DrawString(Game1.theFont, text + " : ", point.ToVector2() + new Vector2(700, 362 - Ydecrease2), Color.LightGray, 0, new Vector2(Game1.theFont.MeasureString(text + " : ").X, 0), size2, SpriteEffects.None, 0);
                    // Pause and Map sit lower in the right column, at 420 and 454.
                    if (waitingForKeyInput && keyChoice == 9) { spriteBatch.DrawString(Game1.fontPS12, "[ ]", point.ToVector2() + new Vector2(700, 420), colour2, 0, new Vector2(0, 0), size, SpriteEffects.None, 0); }
                    else { spriteBatch.DrawString(Game1.fontPS12, Game1.KeyName(Input.Pause_Key.ToString()), point.ToVector2() + new Vector2(700, 420), Color.White, 0, new Vector2(0, 0), size, SpriteEffects.None, 0); }
                    if (waitingForKeyInput && keyChoice == 10) { spriteBatch.DrawString(Game1.fontPS12, "[ ]", point.ToVector2() + new Vector2(700, 454), colour2, 0, new Vector2(0, 0), size, SpriteEffects.None, 0); }
                    else { spriteBatch.DrawString(Game1.fontPS12, Game1.KeyName(Input.Map_Key.ToString()), point.ToVector2() + new Vector2(700, 454), Color.White, 0, new Vector2(0, 0), size, SpriteEffects.None, 0); }
                    text = "Pause";
                    if (Game1.Language != Game1.Languages.English)
                        text = TranslationLibrary.translate(text);
                    spriteBatch.DrawString(Game1.theFont, text + " : ", point.ToVector2() + new Vector2(700, 420 - Ydecrease2), Color.LightGray, 0, new Vector2(Game1.theFont.MeasureString(text + " : ").X, 0), size2, SpriteEffects.None, 0);
                    text = "Map";
                    if (Game1.Language != Game1.Languages.English)
                        text = TranslationLibrary.translate(text);
                    spriteBatch.DrawString(Game1.theFont, text + " : ", point.ToVector2() + new Vector2(700, 454 - Ydecrease2), Color.LightGray, 0, new Vector2(Game1.theFont.MeasureString(text + " : ").X, 0), size2, SpriteEffects.None, 0);

            if (Game1.Language == Game1.Languages.German || Game1.Language == Game1.Languages.Spanish)
                        point.X -= 56;
                    // Restores the row baseline saved before the key rows.
                    point.Y = recyP;

                }
                // Undoes the 64 px Portuguese shift applied at the start of the keyboard layout.
                if (Game1.Language == Game1.Languages.Portuguese)
                    point.X -= 64;

                // Returns Japanese to the double scale that the controls screen had set to 1.
                if (Game1.Language == Game1.Languages.Japanese)
                    size = 2;
            }
            else if (showLanguages)
            {
                // The heading is upper-cased after translation and centred at x 480.
                text = "Change Language";
                if (Game1.Language != Game1.Languages.English)
                    text = TranslationLibrary.translate(text);
                text = text.ToUpper();

                spriteBatch.DrawString(Game1.theFont, "- " + text + " -", point.ToVector2() + new Vector2(480, 170), colour1b, 0, Game1.theFont.MeasureString("- " + text + " -") / 2, size, SpriteEffects.None, 0);

                // The selector follows the two-column grid: x 298 for indices 0–2, x 662 for 3–5,
                // and x 480 for Back. Rows are 60 px apart from y 296.
                if (languageInt < 3)
                    DrawSelector(spriteBatch, point.ToVector2() + new Vector2(298, 265 + 31 + Ydecrease) + new Vector2(0, languageInt * 60));
                else if (languageInt < 6)
                    DrawSelector(spriteBatch, point.ToVector2() + new Vector2(662, 265 + 31 + Ydecrease) + new Vector2(0, (languageInt - 3) * 60));
                else
                    DrawSelector(spriteBatch, point.ToVector2() + new Vector2(480, 485 + 31 + Ydecrease) + new Vector2(0, 0));


                // Marks the current language on the same grid. Example: Game1.Language with value
                // 4 gives j = 1 and k = +182, so the marker lands at x 662 with a 60 px row
                // offset.
                int j = (int)Game1.Language;
                if ((int)Game1.Language > 2)
                    j -= 3;
                int k = -182;
                if ((int)Game1.Language > 2)
                    k *= -1;
                spriteBatch.Draw(Game1.masterTileset, point.ToVector2() + new Vector2(480, 265 + 31 + Ydecrease) + new Vector2(k, j * 60), new Rectangle(560, 336, 96, 16), Color.White, 0, new Vector2(96, 16) / 2, 4, SpriteEffects.None, 1);

                // Language names are drawn untranslated. Portuguese uses the 12-point font, and
                // Japanese uses the 12-point font at scale 2.
                text = "English";
                spriteBatch.DrawString(Game1.fontPS18, text, point.ToVector2() + new Vector2(298, 300), Color.White, 0, Game1.fontPS18.MeasureString(text) / 2, 1, SpriteEffects.None, 0);

                text = "Français";
                spriteBatch.DrawString(Game1.fontPS18, text, point.ToVector2() + new Vector2(298, 360), Color.White, 0, Game1.fontPS18.MeasureString(text) / 2, 1, SpriteEffects.None, 0);
                text = "Español";
                spriteBatch.DrawString(Game1.fontPS18, text, point.ToVector2() + new Vector2(298, 420), Color.White, 0, Game1.fontPS18.MeasureString(text) / 2, 1, SpriteEffects.None, 0);
                text = "Deutsch";
                spriteBatch.DrawString(Game1.fontPS18, text, point.ToVector2() + new Vector2(662, 300), Color.White, 0, Game1.fontPS18.MeasureString(text) / 2, 1, SpriteEffects.None, 0);
                text = "Português do Brasil";
                spriteBatch.DrawString(Game1.fontPS12, text, point.ToVector2() + new Vector2(662, 362), Color.White, 0, Game1.fontPS12.MeasureString(text) / 2, 1, SpriteEffects.None, 0);
                text = "日本語";
                spriteBatch.DrawString(Game1.fontPS12, text, point.ToVector2() + new Vector2(662, 422), Color.White, 0, Game1.fontPS12.MeasureString(text) / 2, 2, SpriteEffects.None, 0);

                text = "Back";
                if (Game1.Language != Game1.Languages.English)
                    text = TranslationLibrary.translate(text);
                spriteBatch.DrawString(Game1.theFont, text, point.ToVector2() + new Vector2(480, 520), Color.White, 0, Game1.theFont.MeasureString(text) / 2, size, SpriteEffects.None, 0);
            }
            else if (showResolutions)
            {
                // The heading is translated but not upper-cased here, unlike the language picker.
                text = "Resolutions";
                if (Game1.Language != Game1.Languages.English)
                    text = TranslationLibrary.translate(text);

                spriteBatch.DrawString(Game1.theFont, "- " + text + " -", point.ToVector2() + new Vector2(480, 175), colour1b, 0, Game1.theFont.MeasureString("- " + text + " -") / 2, size, SpriteEffects.None, 0);

                

                // Both use 60 px rows from the same base. The selector centre is 250 +
                // languageInt·60 and the current-resolution marker is 250 +
                // currentScreenResolution·60, so they coincide when the cursor is on the active
                // resolution.
                DrawSelector(spriteBatch, point.ToVector2() + new Vector2(480, 250 + 0 + Ydecrease) + new Vector2(0, languageInt * 60), 1);
                spriteBatch.Draw(Game1.masterTileset, point.ToVector2() + new Vector2(480, 220) + new Vector2(0, Game1.currentScreenResolution * 60 + 30), new Rectangle(368, 320, 124, 12), Color.White, 0, new Vector2(124, 12) / 2, 4, SpriteEffects.None, 1);
                // Five entries are listed from Game1.screenResolutions, each as "width x height".
                // Back is drawn at 555, which is row 5 (255 + 5·60), the index Update treats as
                // Back.
                for(int i = 0; i < 5; i++)
                {
                    string txt = Game1.screenResolutions[i].X.ToString() + " x " + Game1.screenResolutions[i].Y.ToString();
                    if(i == 1)
                        txt += " ";
                    spriteBatch.DrawString(Game1.fontPS18, txt, point.ToVector2() + new Vector2(480, 255 + i * 60), Color.White, 0, Game1.fontPS18.MeasureString(txt) / 2, 1, SpriteEffects.None, 0);
                }

                text = "Back";
                if (Game1.Language != Game1.Languages.English)
                    text = TranslationLibrary.translate(text);

                spriteBatch.DrawString(Game1.theFont, text, point.ToVector2() + new Vector2(480, 555), Color.White, 0, Game1.theFont.MeasureString(text) / 2, size, SpriteEffects.None, 0);
            }
            else if (showGraphics)
            {
                text = "Graphics";
                if (Game1.Language != Game1.Languages.English)
                    text = TranslationLibrary.translate(text);

                spriteBatch.DrawString(Game1.theFont, "- " + text + " -", point.ToVector2() + new Vector2(480, 170), colour1b, 0, Game1.theFont.MeasureString("- " + text + " -") / 2, size, SpriteEffects.None, 0);

                // x widens the selector on the Camera Motion row. y sends both Back indices to
                // slot 5, so the selector sits over Back: 236 + 5·60 = 536, next to the Back text
                // at 540.
                int x = 2;
                int y = languageInt;
                if ((languageInt == 1 && !Game1.IsFullScreen) || (languageInt == 0 && Game1.IsFullScreen))
                    x = 3;

                if (languageInt == 2 && !Game1.IsFullScreen)
                    y = 5;

                if (languageInt == 1 && Game1.IsFullScreen)
                    y = 5;

                DrawSelector(spriteBatch, point.ToVector2() + new Vector2(480, 236 + Ydecrease) + new Vector2(0, y * 60), x);
                // lessThany places Camera Motion on the second row when windowed (below
                // Resolutions) and on the first row in fullscreen.
                int lessThany = 1;
                if (Game1.IsFullScreen)
                    lessThany = 0;
                else
                {
                    text = "Resolutions";
                    if (Game1.Language != Game1.Languages.English)
                        text = TranslationLibrary.translate(text);
                    spriteBatch.DrawString(Game1.theFont, text, point.ToVector2() + new Vector2(480, 240), Color.White, 0, Game1.theFont.MeasureString(text) / 2, size, SpriteEffects.None, 0);
                    if (Game1.IsFullScreen)
                        spriteBatch.DrawString(Game1.theFont, text, point.ToVector2() + new Vector2(480, 240), colour1b, 0, Game1.theFont.MeasureString(text) / 2, size, SpriteEffects.None, 0);
                }

                // Japanese draws the Camera Motion label and its value as separate strings. The <
                // > arrows appear only while the row is selected and the blink counter is above
                // 300.
                if (Game1.Language == Game1.Languages.Japanese)
                {
                    text = "Camera Motion";
                    if (Game1.Language != Game1.Languages.English)
                        text = TranslationLibrary.translate(text);
                    text2 = "Normal";
                    if (Game1.StaticCamera)
                        text2 = "Reduced";
                    if (Game1.Language != Game1.Languages.English)
                        text2 = TranslationLibrary.translate(text2);
                    spriteBatch.DrawString(Game1.fontPS12, text + ":", point.ToVector2() + new Vector2(500, 240 + lessThany * 60 + 28), Color.White, 0, Game1.fontPS12.MeasureString(text + ":"), 2, SpriteEffects.None, 0);
                    spriteBatch.DrawString(Game1.fontPS12, text2, point.ToVector2() + new Vector2(600, 240 + lessThany * 60 + 2), Color.White, 0, Game1.fontPS12.MeasureString(text2) / 2, 2, SpriteEffects.None, 0);
                    if ((languageInt == 1 && !Game1.IsFullScreen) || (languageInt == 0 && Game1.IsFullScreen))
                        if (onesecondtimer > 300)
                            spriteBatch.DrawString(Game1.fontPS18, "<     >", point.ToVector2() + new Vector2(600, 240 + lessThany * 60), Color.White, 0, Game1.fontPS18.MeasureString("<     >") / 2, 1, SpriteEffects.None, 0);
                }
                else if (Game1.Language == Game1.Languages.Spanish)
                {
                    // Spanish uses the 12-point font at scale 1, with the value centred at x 660
                    // and wide arrows around it.
                    text = "Camera Motion";
                    if (Game1.Language != Game1.Languages.English)
                        text = TranslationLibrary.translate(text);
                    text2 = "Normal";
                    if (Game1.StaticCamera)
                        text2 = "Reduced";
                    if (Game1.Language != Game1.Languages.English)
                        text2 = TranslationLibrary.translate(text2);
                    spriteBatch.DrawString(Game1.fontPS12, text + ":", point.ToVector2() + new Vector2(540, 240 + lessThany * 60 + 4 + 12), Color.White, 0, Game1.fontPS12.MeasureString(text + ":"), 1, SpriteEffects.None, 0);
                    spriteBatch.DrawString(Game1.fontPS12, text2, point.ToVector2() + new Vector2(660, 240 + lessThany * 60 + 4), Color.White, 0, Game1.fontPS12.MeasureString(text2) / 2, 1, SpriteEffects.None, 0);
                    if ((languageInt == 1 && !Game1.IsFullScreen) || (languageInt == 0 && Game1.IsFullScreen))
                        if (onesecondtimer > 300)
                            spriteBatch.DrawString(Game1.fontPS12, "<         >", point.ToVector2() + new Vector2(660, 240 + lessThany * 60 + 4), Color.White, 0, Game1.fontPS12.MeasureString("<         >") / 2, 1, SpriteEffects.None, 0);
                }
                else
                {
                    text = "Camera Motion";
                    if (Game1.Language != Game1.Languages.English)
                        text = TranslationLibrary.translate(text);
                    text2 = "Normal";
                    if (Game1.StaticCamera)
                        text2 = "Reduced";
                    if (Game1.Language != Game1.Languages.English)
                        text2 = TranslationLibrary.translate(text2);
                    float ssize = 1;
                    if (Game1.Language == Game1.Languages.Japanese)
                        ssize = 2;
                    // The blinking version wraps the value in "< " and " >". The still version
                    // pads with the same number of spaces, so the centred string keeps its width.
                    if (((languageInt == 1 && !Game1.IsFullScreen) || (languageInt == 0 && Game1.IsFullScreen)) && onesecondtimer > 300)
                        spriteBatch.DrawString(Game1.theFont, " " + text + ": < " + text2 + " >", point.ToVector2() + new Vector2(480, 240 + lessThany * 60), Color.White, 0, Game1.theFont.MeasureString(" " + text + ": < " + text2 + " >") / 2, ssize, SpriteEffects.None, 0);
                    else
                        spriteBatch.DrawString(Game1.theFont, " " + text + ":   " + text2 + "  ", point.ToVector2() + new Vector2(480, 240 + lessThany * 60), Color.White, 0, Game1.theFont.MeasureString(" " + text + ":   " + text2 + "  ") / 2, ssize, SpriteEffects.None, 0);
                }
                text = "Back";
                if (Game1.Language != Game1.Languages.English)
                    text = TranslationLibrary.translate(text);
                spriteBatch.DrawString(Game1.theFont, text, point.ToVector2() + new Vector2(480, 540), Color.White, 0, Game1.theFont.MeasureString(text) / 2, size, SpriteEffects.None, 0);
            }
            else if (IsPauseMenu && sureBool)
            {

                // Two-line question. Languages with a one-line question set text2 to empty.
                if (sureBool)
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
                    // The reconnect message replaces the question. It is drawn 30 px lower than
                    // the question.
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
                            text = "Por favor, reconecte";
                            text2 = "o controle";
                    }
                    else if (Game1.Language == Game1.Languages.Japanese)
                    {
                        text = "コントローラーを再";
                        text2 = "度接続してください";
                    }

                    // Both reconnect lines use the 18-point font, including for Japanese, unlike
                    // the question below.
                    spriteBatch.DrawString(Game1.fontPS18, text, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 - 90 + 30), Color.White, 0, Game1.fontPS18.MeasureString(text) / 2, size, SpriteEffects.None, 0);
                    spriteBatch.DrawString(Game1.fontPS18, text2, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 - 50 + 30), Color.White, 0, Game1.fontPS18.MeasureString(text2) / 2, size, SpriteEffects.None, 0);
                    }
                    else if(Game1.Language == Game1.Languages.Japanese)
                    {
                        // The Japanese question is a single line in the 12-point font at double
                        // scale.
                        spriteBatch.DrawString(Game1.fontPS12, text, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 - 55), Color.White, 0, Game1.fontPS12.MeasureString(text) / 2, 2, SpriteEffects.None, 0);
                    }
                    else
                    {
                        spriteBatch.DrawString(Game1.fontPS18, text, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 - 90), Color.White, 0, Game1.fontPS18.MeasureString(text) / 2, size, SpriteEffects.None, 0);
                        spriteBatch.DrawString(Game1.fontPS18, text2, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 - 50), Color.White, 0, Game1.fontPS18.MeasureString(text2) / 2, size, SpriteEffects.None, 0);
                    }

                    if (Game1.TryToPlugBackIn)
                    {

                        // Two stacked rectangles from Game1.square make a bordered box: 400×60 in
                        // colour1b with the 392×52 Colour_hudBG inside, both centred, leaving a 4
                        // px border. Its y follows sureInt, which is 0 when the dialog is opened
                        // from the main list.
                        spriteBatch.Draw(Game1.square, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 + 40) + new Vector2(0, sureInt * 60 - 16+40), new Rectangle(0,0, 400, 60), colour1b, 0f, new Vector2(200, 30), 1, SpriteEffects.None, 1);
                        spriteBatch.Draw(Game1.square, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 + 40) + new Vector2(0, sureInt * 60 - 16+40), new Rectangle(0,0, 392, 52), Colour_hudBG, 0f, new Vector2(196, 26), 1, SpriteEffects.None, 1);

                        text = "Cancel";
                        if (Game1.Language != Game1.Languages.English)
                            text = TranslationLibrary.translate(text);
                        spriteBatch.DrawString(Game1.fontPS18, text, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 + 50 - 16+40), Color.White, 0, Game1.fontPS18.MeasureString(text) / 2, size, SpriteEffects.None, 0);
                    }
                    else
                    {

                        // Options are 60 px apart, and the selector moves with sureInt in the same
                        // steps. With DisableExit the first visible option is Back To Main Menu,
                        // matching the index shift in Update.
                        DrawSelector(spriteBatch, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 + 30) + new Vector2(0, sureInt * 60), 2);
                        float ssize = 1;
                        if (Game1.Language == Game1.Languages.Japanese)
                            ssize = 1;
                        if (Game1.DisableExit)
                        {
                            text = "Back To Main Menu";
                            if (Game1.Language != Game1.Languages.English)
                                text = TranslationLibrary.translate(text);
                            spriteBatch.DrawString(Game1.fontPS18, text, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 + 50 - 16), Color.White, 0, Game1.fontPS18.MeasureString(text) / 2, ssize, SpriteEffects.None, 0);

                            text = "Cancel";
                            if (Game1.Language != Game1.Languages.English)
                                text = TranslationLibrary.translate(text);
                            spriteBatch.DrawString(Game1.fontPS18, text, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 + 50 - 16 + 60), Color.White, 0, Game1.fontPS18.MeasureString(text) / 2, ssize, SpriteEffects.None, 0);
                        }
                        else
                        {

                            text = "Quit To Desktop";
                            if (Game1.Language != Game1.Languages.English)
                                text = TranslationLibrary.translate(text);
                            spriteBatch.DrawString(Game1.fontPS18, text, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 + 50 - 16), Color.White, 0, Game1.fontPS18.MeasureString(text) / 2, ssize, SpriteEffects.None, 0);

                            text = "Back To Main Menu";
                            if (Game1.Language != Game1.Languages.English)
                                text = TranslationLibrary.translate(text);
                            spriteBatch.DrawString(Game1.fontPS18, text, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 + 50 - 16 + 60), Color.White, 0, Game1.fontPS18.MeasureString(text) / 2, ssize, SpriteEffects.None, 0);

                            text = "Cancel";
                            if (Game1.Language != Game1.Languages.English)
                                text = TranslationLibrary.translate(text);
                            spriteBatch.DrawString(Game1.fontPS18, text, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2 + 50 - 16 + 60 + 60), Color.White, 0, Game1.fontPS18.MeasureString(text) / 2, ssize, SpriteEffects.None, 0);
                        }
                    }
                }
            }
            else
            {
                // The selector width is 2 by default. It widens to 3 on the volume rows for the
                // languages listed, and on the forced-fullscreen Camera Motion row except in
                // English and Japanese.
                int xdiff = 2;

                if (Game1.Language == Game1.Languages.French && settingInt == 1 || Game1.Language == Game1.Languages.French && settingInt == 2 || Game1.Language == Game1.Languages.German && settingInt == 1 || Game1.Language == Game1.Languages.German && settingInt == 2 || Game1.Language == Game1.Languages.Portuguese && settingInt == 2 || Game1.Language == Game1.Languages.Spanish && settingInt == 1 || Game1.Language == Game1.Languages.Spanish && settingInt == 2)
                    xdiff = 3;
                else
                    if(Game1.Language == Game1.Languages.French && settingInt == 2)
                    {
                    xdiff = 3;
                }

                if (Game1.ForcedFullscreen && settingInt == 3 && Game1.Language != Game1.Languages.English && Game1.Language != Game1.Languages.Japanese)
                    xdiff = 3;

                // mod is the y of the Music row. Forced fullscreen moves the whole list 20 px
                // down.
                int mod = 255;
                if (Game1.ForcedFullscreen)
                    mod = 255+20;

                // The selector is placed at mod − 64 + settingInt·60, 4 px above each row's text
                // centre at mod − 60 + 60·n. Example: row 1 gives mod − 4, and Music is at mod.
                DrawSelector(spriteBatch, point.ToVector2() + new Vector2(480, mod - 10 - 54 + Ydecrease) + new Vector2(0, settingInt * 60), xdiff);
                text = "Controls";
                if (Game1.Language != Game1.Languages.English)
                    text = TranslationLibrary.translate(text);
                spriteBatch.DrawString(Game1.theFont, text, point.ToVector2() + new Vector2(480, mod-60), Color.White, 0, Game1.theFont.MeasureString(text) / 2, size, SpriteEffects.None, 0);

                // Japanese volume rows draw each label right-aligned ending near x 510 at double
                // scale, with the percentage centred at x 600.
                if (Game1.Language == Game1.Languages.Japanese)
                {
                    text = "Music Volume";
                    if (Game1.Language != Game1.Languages.English)
                        text = TranslationLibrary.translate(text);
                    spriteBatch.DrawString(Game1.fontPS12, text + ":", point.ToVector2() + new Vector2(510, mod + 12 + 14), Color.White, 0, Game1.fontPS12.MeasureString(text + ":"), 2, SpriteEffects.None, 0);
                    spriteBatch.DrawString(Game1.fontPS18, Game1.MASTER_MusicVolume.ToString() + "%", point.ToVector2() + new Vector2(600, mod + 2), Color.White, 0, Game1.fontPS18.MeasureString(Game1.MASTER_MusicVolume.ToString() + "%") / 2, 1, SpriteEffects.None, 0);
                    if (settingInt == 1 && onesecondtimer > 300)
                        spriteBatch.DrawString(Game1.fontPS18, "<     >", point.ToVector2() + new Vector2(600, mod + 2), Color.White, 0, Game1.fontPS18.MeasureString("<     >") / 2, 1, SpriteEffects.None, 0);

                    // The Japanese SFX label is built from two strings drawn separately, the
                    // second ending at x 380.
                    text = "音量";
                    spriteBatch.DrawString(Game1.fontPS12, text + ":", point.ToVector2() + new Vector2(510, mod + 60 + 12 + 16), Color.White, 0, Game1.fontPS12.MeasureString(text + ":"), 2, SpriteEffects.None, 0);
                    text = "SFX";
                    spriteBatch.DrawString(Game1.fontPS12, text, point.ToVector2() + new Vector2(380, mod + 60 + 12 + 22), Color.White, 0, Game1.fontPS12.MeasureString(text), 2, SpriteEffects.None, 0);
                    spriteBatch.DrawString(Game1.fontPS18, Game1.MASTER_SFXVolume.ToString() + "%", point.ToVector2() + new Vector2(600, mod + 60 + 2), Color.White, 0, Game1.fontPS18.MeasureString(Game1.MASTER_SFXVolume.ToString() + "%") / 2, 1, SpriteEffects.None, 0);
                    if (settingInt == 2 && onesecondtimer > 300)
                        spriteBatch.DrawString(Game1.fontPS18, "<     >", point.ToVector2() + new Vector2(600, mod + 60 + 2), Color.White, 0, Game1.fontPS18.MeasureString("<     >") / 2, 1, SpriteEffects.None, 0);
                    // The Fullscreen row appears only when fullscreen is not forced. Its value is
                    // YES or NO after translation and upper-casing.
                    if (!Game1.ForcedFullscreen)
                    {
                        text = "Fullscreen";
                        if (Game1.Language != Game1.Languages.English)
                            text = TranslationLibrary.translate(text);
                        spriteBatch.DrawString(Game1.fontPS12, text + ":", point.ToVector2() + new Vector2(510, mod + 120 + 12 + 14), Color.White, 0, Game1.fontPS12.MeasureString(text + ":"), 2, SpriteEffects.None, 0);
                        text2 = "Yes";
                        if (!Game1.IsFullScreen)
                            text2 = "No";
                        if (Game1.Language != Game1.Languages.English)
                            text2 = TranslationLibrary.translate(text2);
                        text2 = text2.ToUpper();
                        spriteBatch.DrawString(Game1.fontPS12, text2, point.ToVector2() + new Vector2(600, mod + 120), Color.White, 0, Game1.fontPS12.MeasureString(text2) / 2, 2, SpriteEffects.None, 0);
                        if (settingInt == 3 && onesecondtimer > 300)
                            spriteBatch.DrawString(Game1.fontPS18, "<     >", point.ToVector2() + new Vector2(600, mod + 120), Color.White, 0, Game1.fontPS18.MeasureString("<     >") / 2, 1, SpriteEffects.None, 0);
                    }
                }
                else
                {
                    // Other languages draw each row as one centred string. The < > version and the
                    // padded version have the same character count.
                    text = "Music Volume";
                    if (Game1.Language != Game1.Languages.English)
                        text = TranslationLibrary.translate(text);
                    if (settingInt == 1 && onesecondtimer > 300)
                        spriteBatch.DrawString(Game1.theFont, " " + text + ": < " + Game1.MASTER_MusicVolume.ToString() + "% >", point.ToVector2() + new Vector2(480, mod), Color.White, 0, Game1.theFont.MeasureString(" " + text + ": < " + Game1.MASTER_MusicVolume.ToString() + "% >") / 2, size, SpriteEffects.None, 0);
                    else
                        spriteBatch.DrawString(Game1.theFont, " " + text + ":   " + Game1.MASTER_MusicVolume.ToString() + "%  ", point.ToVector2() + new Vector2(480, mod), Color.White, 0, Game1.theFont.MeasureString(" " + text + ":   " + Game1.MASTER_MusicVolume.ToString() + "%  ") / 2, size, SpriteEffects.None, 0);
                    text = "SFX Volume";
                    if (Game1.Language != Game1.Languages.English)
                        text = TranslationLibrary.translate(text);
                    // French SFX text uses the 12-point font at 1.25 scale and sits 4 px lower
                    // than the other languages' SFX row.
                    if (Game1.Language == Game1.Languages.French)
                    {
                        if (settingInt == 2 && onesecondtimer > 300)
                            spriteBatch.DrawString(Game1.fontPS12, " " + text + ": < " + Game1.MASTER_SFXVolume.ToString() + "% >", point.ToVector2() + new Vector2(480, mod + 64), Color.White, 0, Game1.fontPS12.MeasureString(" " + text + ": < " + Game1.MASTER_SFXVolume.ToString() + "% >") / 2, 1.25f, SpriteEffects.None, 0);
                        else
                            spriteBatch.DrawString(Game1.fontPS12, " " + text + ":   " + Game1.MASTER_SFXVolume.ToString() + "%  ", point.ToVector2() + new Vector2(480, mod + 64), Color.White, 0, Game1.fontPS12.MeasureString(" " + text + ":   " + Game1.MASTER_SFXVolume.ToString() + "%  ") / 2, 1.25f, SpriteEffects.None, 0);
                    }
                    else
                    {
                        if (settingInt == 2 && onesecondtimer > 300)
                            spriteBatch.DrawString(Game1.theFont, " " + text + ": < " + Game1.MASTER_SFXVolume.ToString() + "% >", point.ToVector2() + new Vector2(480, mod + 60), Color.White, 0, Game1.theFont.MeasureString(" " + text + ": < " + Game1.MASTER_SFXVolume.ToString() + "% >") / 2, size, SpriteEffects.None, 0);
                        else
                            spriteBatch.DrawString(Game1.theFont, " " + text + ":   " + Game1.MASTER_SFXVolume.ToString() + "%  ", point.ToVector2() + new Vector2(480, mod + 60), Color.White, 0, Game1.theFont.MeasureString(" " + text + ":   " + Game1.MASTER_SFXVolume.ToString() + "%  ") / 2, size, SpriteEffects.None, 0);
                    }
                    if (!Game1.ForcedFullscreen)
                    {
                        text2 = "Yes";
                        if (!Game1.IsFullScreen)
                            text2 = "No";
                        if (Game1.Language != Game1.Languages.English)
                            text2 = TranslationLibrary.translate(text2);
                        text2 = text2.ToUpper();
                        text = "Fullscreen";
                        if (Game1.Language != Game1.Languages.English)
                            text = TranslationLibrary.translate(text);
                        if (settingInt == 3 && onesecondtimer > 300)
                            spriteBatch.DrawString(Game1.theFont, " " + text + ": < " + text2 + " > ", point.ToVector2() + new Vector2(480, mod + 60 + 60), Color.White, 0, Game1.theFont.MeasureString(" " + text + ": < " + text2 + " > ") / 2, size, SpriteEffects.None, 0);
                        else
                            spriteBatch.DrawString(Game1.theFont, " " + text + ":   " + text2 + "   ", point.ToVector2() + new Vector2(480, mod + 60 + 60), Color.White, 0, Game1.theFont.MeasureString(" " + text + ":   " + text2 + "   ") / 2, size, SpriteEffects.None, 0);
                    }
                }
                // With fullscreen forced, the Fullscreen row is absent, so mod drops by 60 and the
                // Language and Back rows move up one, matching settingInt 4 and 5. Example: 275
                // becomes 215, Language sits at 455, and the row 4 selector at 275 − 64 + 240 =
                // 451.
                if (Game1.ForcedFullscreen)
                    mod -= 60;

                if (Game1.ForcedFullscreen)
                {
                    // Camera Motion takes row 3, at 216 + 3·60 = 396, which lines up with the row
                    // 3 selector at 275 − 64 + 180 = 391.
                    int lessThany = 3;
                    text = "Camera Motion";
                    if (Game1.Language != Game1.Languages.English)
                        text = TranslationLibrary.translate(text);
                    text2 = "Normal";
                    if (Game1.StaticCamera)
                        text2 = "Reduced";
                    if (Game1.Language != Game1.Languages.English)
                        text2 = TranslationLibrary.translate(text2);
                    if (Game1.Language == Game1.Languages.Japanese)
                    {
                        spriteBatch.DrawString(Game1.fontPS12, text + ":", point.ToVector2() + new Vector2(500, 216 + lessThany * 60 + 28), Color.White, 0, Game1.fontPS12.MeasureString(text + ":"), 2, SpriteEffects.None, 0);
                        spriteBatch.DrawString(Game1.fontPS12, text2, point.ToVector2() + new Vector2(600, 216 + lessThany * 60 + 2), Color.White, 0, Game1.fontPS12.MeasureString(text2) / 2, 2, SpriteEffects.None, 0);
                        if (settingInt == 3 && onesecondtimer > 300)
                        spriteBatch.DrawString(Game1.fontPS18, "<     >", point.ToVector2() + new Vector2(600, 216 + lessThany * 60), Color.White, 0, Game1.fontPS18.MeasureString("<     >") / 2, 1, SpriteEffects.None, 0);

                    }
                    else if(Game1.Language == Game1.Languages.Spanish)
                    {
                        spriteBatch.DrawString(Game1.fontPS12, text + ":", point.ToVector2() + new Vector2(580, 216 + lessThany * 60 + 4 + 16), Color.White, 0, Game1.fontPS12.MeasureString(text + ":"), 1.25f, SpriteEffects.None, 0);
                        spriteBatch.DrawString(Game1.fontPS12, text2, point.ToVector2() + new Vector2(708, 216 + lessThany * 60 + 4), Color.White, 0, Game1.fontPS12.MeasureString(text2) / 2, 1.25f, SpriteEffects.None, 0);
                        if (settingInt == 3 && onesecondtimer > 300)
                            spriteBatch.DrawString(Game1.fontPS12, "<         >", point.ToVector2() + new Vector2(708, 216 + lessThany * 60 + 4), Color.White, 0, Game1.fontPS12.MeasureString("<         >") / 2, 1.25f, SpriteEffects.None, 0);

                    }
                    else
                    {
                        float ssize = 1;
                        if (Game1.Language == Game1.Languages.Japanese)
                            ssize = 2;
                         if(settingInt == 3 && onesecondtimer > 300)
                            spriteBatch.DrawString(Game1.theFont, " " + text + ": < " + text2 + " >", point.ToVector2() + new Vector2(480, 216 + lessThany * 60), Color.White, 0, Game1.theFont.MeasureString(" " + text + ": < " + text2 + " >") / 2, ssize, SpriteEffects.None, 0);
                         else
                            spriteBatch.DrawString(Game1.theFont, " " + text + ":   " + text2 + "  ", point.ToVector2() + new Vector2(480, 216 + lessThany * 60), Color.White, 0, Game1.theFont.MeasureString(" " + text + ":   " + text2 + "  ") / 2, ssize, SpriteEffects.None, 0);
                    }
                }
                else
                {
                    // Without forced fullscreen, row 4 is Graphics, drawn at mod + 180.
                    text = "Graphics";
                    if (Game1.Language != Game1.Languages.English)
                        text = TranslationLibrary.translate(text);
                    spriteBatch.DrawString(Game1.theFont, text, point.ToVector2() + new Vector2(480, mod + 180), Color.White, 0, Game1.theFont.MeasureString(text) / 2, size, SpriteEffects.None, 0);
                }
                text = "Change Language";
                if (Game1.Language != Game1.Languages.English)
                    text = TranslationLibrary.translate(text);
                spriteBatch.DrawString(Game1.theFont, text, point.ToVector2() + new Vector2(480, mod + 240), Color.White, 0, Game1.theFont.MeasureString(text) / 2, size, SpriteEffects.None, 0);
                // The last row reads Quit The Game in pause menus, because there it opens the quit
                // confirmation.
                text = "Back";
                if (IsPauseMenu)
                    text = "Quit The Game";
                if (Game1.Language != Game1.Languages.English)
                    text = TranslationLibrary.translate(text);
                spriteBatch.DrawString(Game1.theFont, text, point.ToVector2() + new Vector2(480, mod + 300), Color.White, 0, Game1.theFont.MeasureString(text) / 2, size, SpriteEffects.None, 0);
            }
        }

        /// <summary>
        /// Draws a selector bar centred on position: a solid fill in fillCol with a frame from
        /// masterTileset on top. size picks one of four widths and the matching frame row.
        /// </summary>
        private void DrawSelector(SpriteBatch spriteBatch, Vector2 position, int size = 0)
        {
            // Source widths in pixels: size 0 is 92, 1 is 128, 2 is 176, 3 is 208. At scale 4
            // these are 368, 512, 704 and 832 screen pixels.
            int width = 96-4;
            if (size == 1)
                width = 134-4-2;
            else if (size == 2)
                width = 184-8;
            else if (size == 3)
                width = 216-8;
            // The fill is 2 pixels narrower than the frame and 14 high, with origin (width/2 − 1,
            // 7), so it is centred inside the frame. Example: size 2 gives a 174×14 fill with
            // origin (87, 7).
            spriteBatch.Draw(Game1.square, position, new Rectangle(0, 0, width-2, 14), fillCol, 0, new Vector2(width/2 - 1, 7), 4, SpriteEffects.None, 1);
            // The frame is read from row 336 + size·16 of masterTileset and centred with origin
            // (width/2, 8). Both layers use depth 1.
            spriteBatch.Draw(Game1.masterTileset, position, new Rectangle(464, 336 + size * 16, width, 16), Color.White, 0, new Vector2(width / 2, 8), 4, SpriteEffects.None, 1);
        }

        private void saveFromMenu() { }
    }
}
