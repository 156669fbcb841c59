/*
 * Polls the mouse, keyboard and first gamepad once per frame and answers queries about them as
 * held, just-pressed or just-released. Each edge test compares the current snapshot with the one
 * kept from the previous Update, so Update must run once per frame before any query. The game's
 * actions (A to D, pause, map, menu confirm and cancel, four directions) combine rebindable keys
 * with mapped gamepad buttons, the left stick and the D-pad. Update also tracks whether the player
 * last used keyboard or gamepad. When the device switches it cancels any rebinding the pause
 * menu's settings are waiting for, and it pauses the game if an active gamepad disconnects.
 */
#region Using Statements

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
#endregion

namespace BlossomTales2
{
    public static class Input
    {
        // PC VARIABLES =======================================================
        static MouseState mouse;
        /// <summary>
        /// Current and previous mouse snapshots; every mouse property below reads or compares only
        /// these two.
        /// </summary>
        static MouseState mousePrev;

        /// <summary>
        /// kbs and gps hold this frame's keyboard and gamepad state, and pkbs and pgps hold the
        /// previous frame's. They are public, so any outside write changes what every edge test
        /// below reports until the next Update.
        /// </summary>
        public static KeyboardState kbs;
        public static KeyboardState pkbs;
        public static GamePadState gps;
        public static GamePadState pgps;

        /// <summary>
        /// When true, A_Menu_Pressed and B_Menu_Pressed swap the gamepad's A and B face buttons, so
        /// pad B confirms and pad A cancels; the keyboard menu keys are unaffected.
        /// </summary>
        public static bool useEasternLayout = false;
        /// <summary>
        /// Gate for ShakeController: while false, no vibration is sent at all.
        /// </summary>
        public static bool UsingShake = false;

        // Key Mappings
        public static Keys Right_Key = Keys.Right;
        /// <summary>
        /// The live, rebindable keyboard bindings read by every keyboard check in the class;
        /// ResetKeys copies the DEFAULT_ set below back over them.
        /// </summary>
        public static Keys Left_Key = Keys.Left;
        public static Keys Up_Key = Keys.Up;
        public static Keys Down_Key = Keys.Down;
        public static Keys A_Key = Keys.Z;
        public static Keys B_Key = Keys.X;
        public static Keys C_Key = Keys.C;
        public static Keys D_Key = Keys.V;
        public static Keys Pause_Key = Keys.P;
        public static Keys Map_Key = Keys.M;

        /// <summary>
        /// Defaults restored by ResetKeys. They are plain mutable fields, so changing one also
        /// changes what a later reset restores.
        /// </summary>
        public static Keys DEFAULT_Right_Key = Keys.Right;
        public static Keys DEFAULT_Left_Key = Keys.Left;
        public static Keys DEFAULT_Up_Key = Keys.Up;
        public static Keys DEFAULT_Down_Key = Keys.Down;
        public static Keys DEFAULT_A_Key = Keys.Z;
        public static Keys DEFAULT_B_Key = Keys.X;
        public static Keys DEFAULT_C_Key = Keys.C;
        public static Keys DEFAULT_D_Key = Keys.V;
        public static Keys DEFAULT_Pause_Key = Keys.P;
        public static Keys DEFAULT_Map_Key = Keys.M;

        /// <summary>
        /// Gamepad buttons behind the game's A to D actions; by default the B action is pad X and
        /// the C action is pad B. IsButtonDown, IsButtonUp, IsButtonPressed and IsButtonReleased
        /// recognise only A, B, X and Y, so mapping any other button makes that action's pad checks
        /// always false.
        /// </summary>
        public static Buttons A_Button = Buttons.A;
        public static Buttons B_Button = Buttons.X;
        public static Buttons C_Button = Buttons.B;
        public static Buttons D_Button = Buttons.Y;
        /// <summary>
        /// Restored inline by Update when a key press interrupts a pending button rebinding.
        /// </summary>
        public static Buttons DEFAULT_A_Button = Buttons.A;
        public static Buttons DEFAULT_B_Button = Buttons.X;
        public static Buttons DEFAULT_C_Button = Buttons.B;
        public static Buttons DEFAULT_D_Button = Buttons.Y;


        /// <summary>
        /// Screen rectangles anchored to the bottom-right corner with a 32-pixel margin; with W and
        /// H the screen size, A_Rect is 140 by 140 at (W-172, H-172). The static initializer reads
        /// Game1.ScreenWidth and ScreenHeight only once, when the class is first used, so a later
        /// change of screen size does not move any of these.
        /// </summary>
        public static Rectangle A_Rect = new Rectangle(Game1.ScreenWidth - 32 - 140, Game1.ScreenHeight - 32 - 140, 140, 140);
        /// <summary>
        /// 100 by 100 at (W-304, H-152): level with A_Rect's bottom edge, to its left.
        /// </summary>
        public static Rectangle B_Rect = new Rectangle(Game1.ScreenWidth - (272 + 32), Game1.ScreenHeight - (272 + 32) + 152, 100, 100);
        /// <summary>
        /// 100 by 100 at (W-152, H-304): level with A_Rect's right edge, above it.
        /// </summary>
        public static Rectangle C_Rect = new Rectangle(Game1.ScreenWidth - (272 + 32) + 152, Game1.ScreenHeight - (272 + 32), 100, 100);
        /// <summary>
        /// 100 by 100 in the top-right corner at (W-132, 32).
        /// </summary>
        public static Rectangle P_Rect = new Rectangle(Game1.ScreenWidth - 100 - 32, 32, 100, 100);

        /// <summary>
        /// Touch-button flags. Update copies them into the prev fields and clears them, so a true
        /// value lasts only until the next Update and must be set after Update within a frame to be
        /// seen.
        /// </summary>
        public static bool A_Pressed = false;
        public static bool B_Pressed = false;
        public static bool C_Pressed = false;
        public static bool P_Pressed = false;

        /// <summary>
        /// Last frame's flags, so these buttons can get edge tests like the keyboard and pad.
        /// </summary>
        public static bool prevA_Pressed = false;
        public static bool prevB_Pressed = false;
        public static bool prevC_Pressed = false;
        public static bool prevP_Pressed = false;

        /// <summary>
        /// -1 means no direction; Update resets it to -1 every frame. The Pressing methods test it
        /// against ranges centred on 0, 90, 180 and 270.
        /// </summary>
        public static float thumbstick_Rotation = 0.0f;
        public static bool UsingThumbstick = true;

        /// <summary>
        /// Whether the player last used the gamepad (true) or the keyboard (false); Update flips it
        /// on the other device's input.
        /// </summary>
        public static bool UsingController = false;
        /// <summary>
        /// Set to 5 when Update switches device and lowered by one per Update, so each reaches 0
        /// five Updates later.
        /// </summary>
        public static int controllerBypassTimer = 0;
        public static int keyboardBypassTimer = 0;

        public static bool oldThumbDown = false;
        public static Point oldThumbPosition = Point.Zero;
        public static Vector2 oldThumbVelocity = Vector2.Zero;

        /// <summary>
        /// True for this frame when any key is down or any gamepad input passes the 0.2 dead zone;
        /// Update recomputes it every frame.
        /// </summary>
        public static bool pressedabutton = false;

        /// <summary>
        /// Advances the per-frame input state; everything else in the class reads what this leaves
        /// behind.
        /// </summary>
        public static void Update()
        {
            // The timers drop before the switch logic, so a timer set to 5 in this call still
            // reads 5 after it.
            if (keyboardBypassTimer > 0)
                keyboardBypassTimer -= 1;

            if (controllerBypassTimer > 0)
                controllerBypassTimer -= 1;

            // The shift into the previous slots must come before the new polls; in the other order
            // previous would equal current and no edge test could fire.
            mousePrev = mouse;
            pkbs = kbs;
            pgps = gps;

            mouse = Mouse.GetState();
            kbs = Keyboard.GetState();
            // Index 0 is the first gamepad slot; the other slots are never read.
            gps = GamePad.GetState(0);

            // Triggers and stick axes count only past 0.2, so a stick resting at 0.1 counts as no
            // input, while 0.25 does.
            pressedabutton = false;
            if (gps.Buttons.A == ButtonState.Pressed ||
                gps.Buttons.B == ButtonState.Pressed ||
                gps.Buttons.X == ButtonState.Pressed ||
                gps.Buttons.Y == ButtonState.Pressed ||
                gps.Buttons.Start == ButtonState.Pressed ||
                gps.Buttons.Back == ButtonState.Pressed ||
                gps.Buttons.LeftShoulder == ButtonState.Pressed ||
                gps.Buttons.RightShoulder == ButtonState.Pressed ||
                gps.Buttons.LeftStick == ButtonState.Pressed ||
                gps.Buttons.RightStick == ButtonState.Pressed ||
                gps.Triggers.Left > 0.2f ||
                gps.Triggers.Right > 0.2f ||
                gps.DPad.Down == ButtonState.Pressed ||
                gps.DPad.Left == ButtonState.Pressed ||
                gps.DPad.Right == ButtonState.Pressed ||
                gps.DPad.Up == ButtonState.Pressed ||
                gps.ThumbSticks.Left.X > 0.2f ||
                gps.ThumbSticks.Left.X < -0.2f ||
                gps.ThumbSticks.Left.Y > 0.2f ||
                gps.ThumbSticks.Left.Y < -0.2f ||
                gps.ThumbSticks.Right.X > 0.2f ||
                gps.ThumbSticks.Right.X < -0.2f ||
                gps.ThumbSticks.Right.Y > 0.2f ||
                gps.ThumbSticks.Right.Y < -0.2f ||
                kbs.GetPressedKeys().Length != 0)
                pressedabutton = true;

            // Only gamepad input, never the keyboard, switches into controller mode, and only when
            // a pad reports itself connected.
            if (!UsingController && gps.IsConnected)
            {
                if (gps.Buttons.A == ButtonState.Pressed ||
                    gps.Buttons.B == ButtonState.Pressed ||
                    gps.Buttons.X == ButtonState.Pressed ||
                    gps.Buttons.Y == ButtonState.Pressed ||
                    gps.Buttons.Start == ButtonState.Pressed ||
                    gps.Buttons.Back == ButtonState.Pressed ||
                    gps.Buttons.LeftShoulder == ButtonState.Pressed ||
                    gps.Buttons.RightShoulder == ButtonState.Pressed ||
                    gps.Buttons.LeftStick == ButtonState.Pressed ||
                    gps.Buttons.RightStick == ButtonState.Pressed ||
                    gps.Triggers.Left > 0.2f ||
                    gps.Triggers.Right > 0.2f ||
                    gps.DPad.Down == ButtonState.Pressed ||
                    gps.DPad.Left == ButtonState.Pressed ||
                    gps.DPad.Right == ButtonState.Pressed ||
                    gps.DPad.Up == ButtonState.Pressed ||
                    gps.ThumbSticks.Left.X > 0.2f ||
                    gps.ThumbSticks.Left.X < -0.2f ||
                    gps.ThumbSticks.Left.Y > 0.2f ||
                    gps.ThumbSticks.Left.Y < -0.2f ||
                    gps.ThumbSticks.Right.X > 0.2f ||
                    gps.ThumbSticks.Right.X < -0.2f ||
                    gps.ThumbSticks.Right.Y > 0.2f ||
                    gps.ThumbSticks.Right.Y < -0.2f)
                {
                    UsingController = true;
                    // Starts the five-frame keyboard bypass window.
                    keyboardBypassTimer = 5;

                    // If settings was waiting for a new key, touching the pad cancels it.
                    // ResetKeys restores all ten keys to their defaults, not just the one being
                    // rebound, and keyChoice returns to 0.
                    if (Game1.Pauser.menuSettings.waitingForKeyInput)
                    {
                        Game1.Pauser.menuSettings.waitingForKeyInput = false;
                        ResetKeys();
                        Game1.Pauser.menuSettings.keyChoice = 0;
                    }
                }
            }

            if (UsingController)
            {
                // In controller mode, a disconnected pad pauses the game, passing the player's
                // RemovePlayerControls along. The IsPaused test keeps it from pausing again each
                // frame the pad stays unplugged.
                if (!gps.IsConnected && !Game1.Pauser.IsPaused)
                    Game1.Pauser.PressedPause(Game1.player.RemovePlayerControls);

                // Any key returns to keyboard mode, even with the pad unplugged. It runs after the
                // disconnect check, so in that frame the pause still happens first.
                if (kbs.GetPressedKeys().Length != 0)
                {
                    UsingController = false;
                    controllerBypassTimer = 5;

                    // Cancels a pending button rebinding and restores the four button defaults
                    // here, since ResetKeys covers only keys.
                    if (Game1.Pauser.menuSettings.waitingForButtonInput)
                    {
                        Game1.Pauser.menuSettings.waitingForButtonInput = false;
                        A_Button = DEFAULT_A_Button;
                        B_Button = DEFAULT_B_Button;
                        C_Button = DEFAULT_C_Button;
                        D_Button = DEFAULT_D_Button;
                        Game1.Pauser.menuSettings.keyChoice = 0;
                    }
                }
            }

            // Touch flags shift into their previous slots and clear.
            prevA_Pressed = A_Pressed;
            prevB_Pressed = B_Pressed;
            prevC_Pressed = C_Pressed;
            prevP_Pressed = P_Pressed;

            A_Pressed = false;
            B_Pressed = false;
            C_Pressed = false;
            P_Pressed = false;

            // Marks that no stick direction has been set for this frame yet.
            thumbstick_Rotation = -1.0f;
        }

        /// <summary>
        /// Held test for A, B, X or Y only; any other Buttons value, including combined flags,
        /// returns false.
        /// </summary>
        public static bool IsButtonDown(Buttons button)
        {
            if (button == Buttons.A)
            {
                if (gps.Buttons.A == ButtonState.Pressed)
                    return true;
                else
                    return false;
            }
            if (button == Buttons.B)
            {
                if (gps.Buttons.B == ButtonState.Pressed)
                    return true;
                else
                    return false;
            }
            if (button == Buttons.X)
            {
                if (gps.Buttons.X == ButtonState.Pressed)
                    return true;
                else
                    return false;
            }
            if (button == Buttons.Y)
            {
                if (gps.Buttons.Y == ButtonState.Pressed)
                    return true;
                else
                    return false;
            }
            return false;
        }

        /// <summary>
        /// Returns false for buttons other than A, B, X and Y, so it is not the inverse of
        /// IsButtonDown. An _Up method whose action is mapped to such a button therefore never
        /// returns true.
        /// </summary>
        public static bool IsButtonUp(Buttons button)
        {
            if (button == Buttons.A)
            {
                if (gps.Buttons.A == ButtonState.Released)
                    return true;
                else
                    return false;
            }
            if (button == Buttons.B)
            {
                if (gps.Buttons.B == ButtonState.Released)
                    return true;
                else
                    return false;
            }
            if (button == Buttons.X)
            {
                if (gps.Buttons.X == ButtonState.Released)
                    return true;
                else
                    return false;
            }
            if (button == Buttons.Y)
            {
                if (gps.Buttons.Y == ButtonState.Released)
                    return true;
                else
                    return false;
            }
            return false;
        }

        /// <summary>
        /// True only in the one Update where the button goes from released to pressed; holding it
        /// gives false afterwards.
        /// </summary>
        public static bool IsButtonPressed(Buttons button)
        {
            if (button == Buttons.A)
            {
                if (gps.Buttons.A == ButtonState.Pressed && pgps.Buttons.A == ButtonState.Released)
                    return true;
                else
                    return false;
            }
            if (button == Buttons.B)
            {
                if (gps.Buttons.B == ButtonState.Pressed && pgps.Buttons.B == ButtonState.Released)
                    return true;
                else
                    return false;
            }
            if (button == Buttons.X)
            {
                if (gps.Buttons.X == ButtonState.Pressed && pgps.Buttons.X == ButtonState.Released)
                    return true;
                else
                    return false;
            }
            if (button == Buttons.Y)
            {
                if (gps.Buttons.Y == ButtonState.Pressed && pgps.Buttons.Y == ButtonState.Released)
                    return true;
                else
                    return false;
            }
            return false;
        }

        /// <summary>
        /// The mirror edge: pressed last frame, released now.
        /// </summary>
        public static bool IsButtonReleased(Buttons button)
        {
            if (button == Buttons.A)
            {
                if (pgps.Buttons.A == ButtonState.Pressed && gps.Buttons.A == ButtonState.Released)
                    return true;
                else
                    return false;
            }
            if (button == Buttons.B)
            {
                if (pgps.Buttons.B == ButtonState.Pressed && gps.Buttons.B == ButtonState.Released)
                    return true;
                else
                    return false;
            }
            if (button == Buttons.X)
            {
                if (pgps.Buttons.X == ButtonState.Pressed && gps.Buttons.X == ButtonState.Released)
                    return true;
                else
                    return false;
            }
            if (button == Buttons.Y)
            {
                if (pgps.Buttons.Y == ButtonState.Pressed && gps.Buttons.Y == ButtonState.Released)
                    return true;
                else
                    return false;
            }
            return false;
        }

        /// <summary>
        /// Fires on the rebindable pause key, on Escape whatever the bindings, or on Start. Escape
        /// also fires B_Menu_Pressed, so both report true in the same frame.
        /// </summary>
        public static bool P_Button_Pressed()
        {
            if (kbs.IsKeyDown(Pause_Key) && pkbs.IsKeyUp(Pause_Key))
                return true;
            else if (kbs.IsKeyDown(Keys.Escape) && pkbs.IsKeyUp(Keys.Escape))
                return true;
            else if (gps.Buttons.Start == ButtonState.Pressed && pgps.Buttons.Start == ButtonState.Released)
                return true;
            return false;
        }

        /// <summary>
        /// Keyboard only; no gamepad button opens the map here.
        /// </summary>
        public static bool MapButton_Pressed()
        {
            if (kbs.IsKeyDown(Map_Key) && pkbs.IsKeyUp(Map_Key))
                return true;
            return false;
        }

        /// <summary>
        /// A press edge on either device is enough. Holding the key while tapping the pad button
        /// still fires, on the pad's edge.
        /// </summary>
        public static bool A_Button_Pressed()
        {
            if (kbs.IsKeyDown(A_Key) && pkbs.IsKeyUp(A_Key))
                return true;
            else if (Input.IsButtonPressed(Input.A_Button))
                return true;
            else
                return false;
        }

        public static bool B_Button_Pressed()
        {
            if (kbs.IsKeyDown(B_Key) && pkbs.IsKeyUp(B_Key))
                return true;
            else if (Input.IsButtonPressed(Input.B_Button))
                return true;
            else
                return false;
        }

        public static bool C_Button_Pressed()
        {
            if (kbs.IsKeyDown(C_Key) && pkbs.IsKeyUp(C_Key))
                return true;
            else if (Input.IsButtonPressed(Input.C_Button))
                return true;
            else
                return false;
        }

        public static bool D_Button_Pressed()
        {
            if (kbs.IsKeyDown(D_Key) && pkbs.IsKeyUp(D_Key))
                return true;
            else if (Input.IsButtonPressed(Input.D_Button))
                return true;
            else
                return false;
        }

        /// <summary>
        /// True while either the key or the mapped pad button is held.
        /// </summary>
        public static bool A_Button_Down()
        {
            if (kbs.IsKeyDown(A_Key))
                return true;
            else if (Input.IsButtonDown(Input.A_Button))
                return true;
            else
                return false;
        }

        public static bool B_Button_Down()
        {
            if (kbs.IsKeyDown(B_Key))
                return true;
            else if (Input.IsButtonDown(Input.B_Button))
                return true;
            else
                return false;
        }

        public static bool C_Button_Down()
        {
            if (kbs.IsKeyDown(C_Key))
                return true;
            else if (Input.IsButtonDown(Input.C_Button))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Needs both devices released; with the key up but the pad button held, this returns
        /// false.
        /// </summary>
        public static bool A_Button_Up()
        {
            if (kbs.IsKeyUp(A_Key) && Input.IsButtonUp(Input.A_Button))
                return true;
            else
                return false;
        }

        public static bool B_Button_Up()
        {
            if (kbs.IsKeyUp(B_Key) && Input.IsButtonUp(Input.B_Button))
                return true;
            else
                return false;
        }

        public static bool C_Button_Up()
        {
            if (kbs.IsKeyUp(C_Key) && Input.IsButtonUp(Input.C_Button))
                return true;
            else
                return false;
        }

        /// <summary>
        /// A release edge on either device is enough.
        /// </summary>
        public static bool A_Button_Released()
        {
            if (pkbs.IsKeyDown(A_Key) && kbs.IsKeyUp(A_Key))
                return true;
            else if (Input.IsButtonReleased(Input.A_Button))
                return true;
            else
                return false;
        }

        public static bool B_Button_Released()
        {
            if (pkbs.IsKeyDown(B_Key) && kbs.IsKeyUp(B_Key))
                return true;
            else if (Input.IsButtonReleased(Input.B_Button))
                return true;
            else
                return false;
        }

        public static bool C_Button_Released()
        {
            if (pkbs.IsKeyDown(C_Key) && kbs.IsKeyUp(C_Key))
                return true;
            else if (Input.IsButtonReleased(Input.C_Button))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Menu confirm: A_Key, Enter or Space on the keyboard. On the pad it reads the A or B face
        /// button straight from useEasternLayout and ignores the A_Button mapping.
        /// </summary>
        public static bool A_Menu_Pressed()
        {
            if (kbs.IsKeyDown(A_Key) && pkbs.IsKeyUp(A_Key))
                return true;
            else if (kbs.IsKeyDown(Keys.Enter) && pkbs.IsKeyUp(Keys.Enter))
                return true;
            else if (kbs.IsKeyDown(Keys.Space) && pkbs.IsKeyUp(Keys.Space))
                return true;
            else if (Input.useEasternLayout)
            {
                if (gps.Buttons.B == ButtonState.Pressed && pgps.Buttons.B == ButtonState.Released)
                    return true;
            }
            else
            {
                if (gps.Buttons.A == ButtonState.Pressed && pgps.Buttons.A == ButtonState.Released)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Menu cancel: B_Key, Escape or Backspace (Keys.Back); the pad side mirrors
        /// A_Menu_Pressed.
        /// </summary>
        public static bool B_Menu_Pressed()
        {
            if (kbs.IsKeyDown(B_Key) && pkbs.IsKeyUp(B_Key))
                return true;
            else if (kbs.IsKeyDown(Keys.Escape) && pkbs.IsKeyUp(Keys.Escape))
                return true;
            else if (kbs.IsKeyDown(Keys.Back) && pkbs.IsKeyUp(Keys.Back))
                return true;
            else if (Input.useEasternLayout)
            {
                if (gps.Buttons.A == ButtonState.Pressed && pgps.Buttons.A == ButtonState.Released)
                    return true;
            }
            else
            {
                if (gps.Buttons.B == ButtonState.Pressed && pgps.Buttons.B == ButtonState.Released)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Raw left stick, each axis from -1 to 1 with Y positive upward, as XNA reports it, with
        /// no dead zone applied.
        /// </summary>
        public static Vector2 LeftThumbstickDirection()
        {
            return gps.ThumbSticks.Left;
        }

        /// <summary>
        /// Also tests the fixed arrow key, so rebinding Up_Key never disables the arrow. The stick
        /// fires only when crossing 0.3: previous 0.25 and now 0.35 gives true; previous 0.35 and
        /// now 0.6 gives false.
        /// </summary>
        public static bool PressedUp()
        {
            if (kbs.IsKeyDown(Up_Key) && pkbs.IsKeyUp(Up_Key))
                return true;
            else if (kbs.IsKeyDown(Keys.Up) && pkbs.IsKeyUp(Keys.Up))
                return true;
            else if (gps.ThumbSticks.Left.Y > 0.3f && pgps.ThumbSticks.Left.Y <= 0.3f)
                return true;
            else if (gps.DPad.Up == ButtonState.Pressed && pgps.DPad.Up == ButtonState.Released)
                return true;

            return false;
        }

        /// <summary>
        /// Same edges as PressedUp on the X axis.
        /// </summary>
        public static bool PressedRight()
        {
            if (kbs.IsKeyDown(Right_Key) && pkbs.IsKeyUp(Right_Key))
                return true;
            else if (kbs.IsKeyDown(Keys.Right) && pkbs.IsKeyUp(Keys.Right))
                return true;
            else if (gps.ThumbSticks.Left.X > 0.3f && pgps.ThumbSticks.Left.X <= 0.3f)
                return true;
            else if (gps.DPad.Right == ButtonState.Pressed && pgps.DPad.Right == ButtonState.Released)
                return true;

            return false;
        }

        /// <summary>
        /// Here the stick must cross below -0.3: previous -0.2 and now -0.4 gives true.
        /// </summary>
        public static bool PressedLeft()
        {
            if (kbs.IsKeyDown(Left_Key) && pkbs.IsKeyUp(Left_Key))
                return true;
            else if (kbs.IsKeyDown(Keys.Left) && pkbs.IsKeyUp(Keys.Left))
                return true;
            else if (gps.ThumbSticks.Left.X < -0.3f && pgps.ThumbSticks.Left.X >= -0.3f)
                return true;
            else if (gps.DPad.Left == ButtonState.Pressed && pgps.DPad.Left == ButtonState.Released)
                return true;

            return false;
        }

        /// <summary>
        /// Same edges as PressedLeft on the Y axis, downward.
        /// </summary>
        public static bool PressedDown()
        {
            if (kbs.IsKeyDown(Down_Key) && pkbs.IsKeyUp(Down_Key))
                return true;
            else if (kbs.IsKeyDown(Keys.Down) && pkbs.IsKeyUp(Keys.Down))
                return true;
            else if (gps.ThumbSticks.Left.Y < -0.3f && pgps.ThumbSticks.Left.Y >= -0.3f)
                return true;
            else if (gps.DPad.Down == ButtonState.Pressed && pgps.DPad.Down == ButtonState.Released)
                return true;

            return false;
        }

        /// <summary>
        /// Held test. The != -1 check is needed because -1 is below 67 and would otherwise count as
        /// up on every frame without a rotation. Up wraps around 0, taking values above 293 or
        /// below 67.
        /// </summary>
        public static bool PressingUp()
        {
            if (kbs.IsKeyDown(Up_Key))
                return true;
            else if (thumbstick_Rotation != -1.0f && (thumbstick_Rotation > 293 || thumbstick_Rotation < 67))
                return true;
            else if (gps.ThumbSticks.Left.Y > 0.3f)
                return true;
            else if (gps.DPad.Up == ButtonState.Pressed)
                return true;

            return false;
        }

        /// <summary>
        /// Right covers 23 to 157, the same 134-wide span as the other directions. Neighbouring
        /// spans overlap by 44, so 45 counts as both up and right. The -1 value falls outside this
        /// range on its own. Unlike PressedRight, only Right_Key is tested, not the fixed arrow.
        /// </summary>
        public static bool PressingRight()
        {
            if (kbs.IsKeyDown(Right_Key))
                return true;
            else if (thumbstick_Rotation > 23 && thumbstick_Rotation < 157)
                return true;
            else if (gps.ThumbSticks.Left.X > 0.3f)
                return true;
            else if (gps.DPad.Right == ButtonState.Pressed)
                return true;

            return false;
        }

        /// <summary>
        /// Left covers 203 to 337; the stick must be past -0.3 on X.
        /// </summary>
        public static bool PressingLeft()
        {
            if (kbs.IsKeyDown(Left_Key))
                return true;
            else if (thumbstick_Rotation > 203 && thumbstick_Rotation < 337)
                return true;
            else if (gps.ThumbSticks.Left.X < -0.3f)
                return true;
            else if (gps.DPad.Left == ButtonState.Pressed)
                return true;

            return false;
        }

        /// <summary>
        /// Down covers 113 to 247; the stick must be past -0.3 on Y.
        /// </summary>
        public static bool PressingDown()
        {
            if (kbs.IsKeyDown(Down_Key))
                return true;
            else if (thumbstick_Rotation > 113 && thumbstick_Rotation < 247)
                return true;
            else if (gps.ThumbSticks.Left.Y < -0.3f)
                return true;
            else if (gps.DPad.Down == ButtonState.Pressed)
                return true;

            return false;
        }

        /// <summary>
        /// Raw pad edges from here on, ignoring the button mappings and useEasternLayout.
        /// </summary>
        public static bool PressedA()
        {
            if (gps.Buttons.A == ButtonState.Pressed && pgps.Buttons.A == ButtonState.Released)
                return true;
            return false;
        }

        public static bool PressedB()
        {
            if (gps.Buttons.B == ButtonState.Pressed && pgps.Buttons.B == ButtonState.Released)
                return true;
            return false;
        }

        public static bool PressedX()
        {
            if (gps.Buttons.X == ButtonState.Pressed && pgps.Buttons.X == ButtonState.Released)
                return true;
            return false;
        }

        public static bool PressedY()
        {
            if (gps.Buttons.Y == ButtonState.Pressed && pgps.Buttons.Y == ButtonState.Released)
                return true;
            return false;
        }

        public static bool PressedStart()
        {
            if (gps.Buttons.Start == ButtonState.Pressed && pgps.Buttons.Start == ButtonState.Released)
                return true;
            return false;
        }

        public static bool PressedBack()
        {
            if (gps.Buttons.Back == ButtonState.Pressed && pgps.Buttons.Back == ButtonState.Released)
                return true;
            return false;
        }

        public static bool PressedLeftBumper()
        {
            if (gps.Buttons.LeftShoulder == ButtonState.Pressed && pgps.Buttons.LeftShoulder == ButtonState.Released)
                return true;
            return false;
        }

        public static bool PressedRightBumper()
        {
            if (gps.Buttons.RightShoulder == ButtonState.Pressed && pgps.Buttons.RightShoulder == ButtonState.Released)
                return true;
            return false;
        }

        public static bool PressingLeftBumper()
        {
            if (gps.Buttons.LeftShoulder == ButtonState.Pressed)
                return true;
            return false;
        }

        public static bool PressingRightBumper()
        {
            if (gps.Buttons.RightShoulder == ButtonState.Pressed)
                return true;
            return false;
        }

        public static bool PressedDPadUp()
        {
            if (gps.DPad.Up == ButtonState.Pressed && pgps.DPad.Up == ButtonState.Released)
                return true;
            return false;
        }

        public static bool PressedDPadDown()
        {
            if (gps.DPad.Down == ButtonState.Pressed && pgps.DPad.Down == ButtonState.Released)
                return true;
            return false;
        }

        /// <summary>
        /// Triggers are analog from 0 to 1 and count only on crossing 0.9: previous 0.85 and now
        /// 0.95 gives true, and a trigger held at 1.0 fires once.
        /// </summary>
        public static bool PressedRightTrigger()
        {
            if (gps.Triggers.Right >= 0.9f && pgps.Triggers.Right < 0.9f)
                return true;
            return false;
        }

        public static bool PressedLeftTrigger()
        {
            if (gps.Triggers.Left >= 0.9f && pgps.Triggers.Left < 0.9f)
                return true;
            return false;
        }

        /// <summary>
        /// Returns the same snapshot as the public kbs field.
        /// </summary>
        public static KeyboardState GetKeyboardState()
        {
            return kbs;
        }

        public static KeyboardState GetPreviousKeyboardState()
        {
            return pkbs;
        }

        /// <summary>
        /// Restores all ten key bindings; the gamepad button mappings are left untouched.
        /// </summary>
        internal static void ResetKeys()
        {
            Input.Right_Key = DEFAULT_Right_Key;
            Input.Left_Key = DEFAULT_Left_Key;
            Input.Up_Key = DEFAULT_Up_Key;
            Input.Down_Key = DEFAULT_Down_Key;
            Input.A_Key = DEFAULT_A_Key;
            Input.B_Key = DEFAULT_B_Key;
            Input.C_Key = DEFAULT_C_Key;
            Input.D_Key = DEFAULT_D_Key;
            Input.Pause_Key = DEFAULT_Pause_Key;
            Input.Map_Key = DEFAULT_Map_Key;
        }

        public static bool IsKeyDown(Keys key)
        {
            return kbs.IsKeyDown(key);
        }

        public static bool IsKeyUp(Keys key)
        {
            return kbs.IsKeyUp(key);
        }

        /// <summary>
        /// Generic edge test for any key, independent of the bindings.
        /// </summary>
        public static bool KeyPressed(Keys key)
        {
            return kbs.IsKeyDown(key) && pkbs.IsKeyUp(key);
        }

        public static bool KeyReleased(Keys key)
        {
            return pkbs.IsKeyDown(key) && kbs.IsKeyUp(key);
        }

        #region Mouse

        /// <summary>
        /// ScrollWheelValue is cumulative, so only the direction of change since the last frame
        /// matters, not its size; each reports true for one frame per change.
        /// </summary>
        public static bool MouseScrollDown
        {
            get { return mouse.ScrollWheelValue < mousePrev.ScrollWheelValue; }
        }

        public static bool MouseScrollUp
        {
            get { return mouse.ScrollWheelValue > mousePrev.ScrollWheelValue; }
        }

        public static bool MouseRightButtonPressed
        {
            get { return mouse.RightButton == ButtonState.Pressed && mousePrev.RightButton == ButtonState.Released; }
        }

        /// <summary>
        /// Uses the same expression as MouseRightButtonPressed, so the two always agree.
        /// </summary>
        public static bool MouseRightButtonTapped
        {
            get { return mouse.RightButton == ButtonState.Pressed && mousePrev.RightButton == ButtonState.Released; }
        }

        public static bool MouseRightButtonReleased
        {
            get { return mouse.RightButton == ButtonState.Released && mousePrev.RightButton == ButtonState.Pressed; }
        }

        public static bool MouseMiddleButtonTapped
        {
            get { return mouse.MiddleButton == ButtonState.Pressed && mousePrev.MiddleButton == ButtonState.Released; }
        }

        public static bool MouseLeftButtonPressed
        {
            get { return mouse.LeftButton == ButtonState.Pressed && mousePrev.LeftButton == ButtonState.Released; }
        }

        public static bool MouseLeftButtonReleased
        {
            get { return mousePrev.LeftButton == ButtonState.Pressed && mouse.LeftButton == ButtonState.Released; }
        }

        public static bool MouseLeftButtonDown
        {
            get { return mouse.LeftButton == ButtonState.Pressed; }
        }

        public static bool MouseRightButtonDown
        {
            get { return mouse.RightButton == ButtonState.Pressed; }
        }

        public static bool MouseMiddleButtonDown
        {
            get { return mouse.MiddleButton == ButtonState.Pressed; }
        }

        /// <summary>
        /// Cursor position from the current snapshot, relative to the game window's client area.
        /// </summary>
        public static Point MousePosition
        {
            get { return new Point(mouse.X, mouse.Y); }
        }

        public static Point MousePrevPosition
        {
            get { return new Point(mousePrev.X, mousePrev.Y); }
        }

        #endregion

        //// Controller Shake ////

        internal static void ShakeController(float power)
        {
            // Drives both motors of the first pad at the same power. While UsingShake is false
            // nothing is sent, so a call with 0 here does not stop vibration already running.
            if(Input.UsingShake)
                GamePad.SetVibration(0, power, power);
        }
    }
}
