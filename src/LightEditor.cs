/*
 * Edits the lights of the current level in-game. While debugging is set, Update turns keys and
 * mouse into camera moves, palette picks, placement, selection, copy, paste, deletion and
 * per-light tweaks, and Draw shows the drag box, a cursor marker and a preview of what a left
 * click would place. Held Space steers the camera and held 3 picks from the palette. Otherwise
 * editing is driven by Game1.selectedIndexes, Game1.subSelectedIndex and Game1.pasteLights, state
 * shared with the rest of the game. Save writes the lights back into the level's .tmx map, and
 * SaveTile writes one light into Maps/LightTypes.xml, both through createObjectProperty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace BlossomTales2
{
    /// <summary>
    /// Holds only camera and click-cycling state. The lights, the selection list and the paste
    /// buffer are read from and written to Game1, so any other code that changes them also changes
    /// what the next Update does.
    /// </summary>
    public class LightEditor
    {
        /// <summary>
        /// Gates both Update and Draw; while it is false, neither method does anything.
        /// </summary>
        public bool debugging;
        /// <summary>
        /// Set when the right-click scan has passed the light that was selected before, or when
        /// several lights were selected at the press; the next hit in the release scan then becomes
        /// the only selected light.
        /// </summary>
        bool PassedLastOne;
        /// <summary>
        /// Index into LightTypes.lighttypes of the type shown under the cursor. Palette clicks set
        /// it directly, and wheel, bracket and 1/2 cycling step it, wrapping at both ends.
        /// </summary>
        int scrollNum;
        /// <summary>
        /// World point where the right button went down. The release handler and Draw both span the
        /// selection box from this point to the current cursor.
        /// </summary>
        Vector2 selectingRectStart = Vector2.Zero;
        /// <summary>
        /// Point the camera is snapped to at the start of every debugging Update. All camera
        /// controls change only this value, so their effect is shown from the next frame's snap.
        /// </summary>
        public Vector2 debugCameraTarget = Vector2.Zero;
        /// <summary>
        /// This class only reads it: Space plus period copies it back into debugCameraTarget.
        /// </summary>
        public Vector2 originalCameraPosition = Vector2.Zero;
        /// <summary>
        /// Zoom passed to Snap. Ctrl+Space+Up adds 0.1 only while it is below 2.0, Ctrl+Space+Down
        /// subtracts 0.1 only while it is above 0.5, and Space plus period resets it to 1.
        /// </summary>
        public float debugZoom = 1.0f;
        /// <summary>
        /// Screen position of the mouse on the previous frame of a Space drag; it turns mouse
        /// motion into camera motion one frame at a time.
        /// </summary>
        Vector2 lastClickPosition = Vector2.Zero;
        /// <summary>
        /// Index of the single light selected when the right button went down, or -1. The release
        /// scan uses it to step past that light to the next overlapping one.
        /// </summary>
        int OldSelectedIndex = -1;

        public LightEditor()
        {
        }

        /// <summary>
        /// Runs once per frame and does nothing unless debugging. Its top-level branches are
        /// exclusive by held key: Space for the camera, 3 for the palette, otherwise editing.
        /// Inside editing the order matters: edits on the current selection run first, then
        /// placement only when nothing is selected, then left-click deselection, right-click box
        /// selection and Save.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            if (debugging)
            {
                // Key 4 toggles Game1.Dark_Level between 0 and 1: 0 goes to 1, and 1 goes to 2,
                // which the check wraps back to 0.
                if (Input.KeyPressed(Keys.D4))
                {
                    Game1.Dark_Level++;
                    if (Game1.Dark_Level > 1) Game1.Dark_Level = 0;
                }
                // Key 5 raises Game1.Darkness_Alpha by 0.1 and wraps it to 0.2 once it passes
                // 0.95, so from about 0.9 the next press lands on 0.2 again.
                if (Input.KeyPressed(Keys.D5))
                {
                    Game1.Darkness_Alpha += 0.1f;
                    if (Game1.Darkness_Alpha > 0.95f) Game1.Darkness_Alpha = 0.2f;
                }
                // Snapping before the controls below means any change they make to the target or
                // the zoom is shown on the next frame.
                Game1.Camera.Snap(debugCameraTarget, debugZoom);

                // F5 teleports the player to the world point under the cursor; the screen-derived
                // Y goes into the player's Z component.
                if (Input.KeyPressed(Keys.F5))
                {
                    // Screen to world: the camera centre plus the mouse's offset from the middle
                    // of a 1280x720 view, divided by the zoom. The same formula is used wherever
                    // the code needs the world point under the cursor.
                    int snapX = (int)(Game1.Camera.Center.X + (Input.MousePosition.X - 640) / Game1.Camera.Zoom);
                    int snapY = (int)(Game1.Camera.Center.Y + (Input.MousePosition.Y - 360) / Game1.Camera.Zoom);
                    // Shift snaps to the 64-pixel grid first, which makes the later 4-pixel snap a
                    // no-op. Integer division truncates toward zero, so negative coordinates move
                    // up toward zero, e.g. -70 becomes -64.
                    if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
                    {
                        snapX = (snapX / 64) * 64;
                        snapY = (snapY / 64) * 64;
                    }
                    // Example: camera centred at (1000, 500), zoom 2 and mouse at (700, 400) give
                    // (1030, 520), which this snap turns into (1028, 520); with Shift the 64 grid
                    // gives (1024, 512) first.
                    snapX = (snapX / 4) * 4;
                    snapY = (snapY / 4) * 4;
                    // Only X and Z are written; the player's Y component keeps its value.
                    Game1.player.Position.X = snapX;
                    Game1.player.Position.Z = snapY;
                }
                // While Space is held the editor only moves and zooms the camera, so no light
                // editing, placement or selection runs on that frame.
                if (Input.IsKeyDown(Keys.Space))
                {
                    if (Input.KeyPressed(Keys.OemPeriod))
                    {
                        // Period resets both the camera target and the zoom together.
                        debugCameraTarget = originalCameraPosition;
                        debugZoom = 1.0f;
                    }

                    // Ctrl wins over the Shift and Alt movement modes, so with Ctrl held the WASD
                    // keys move nothing. From zoom 1.0, ten presses of Up reach about 2.0, after
                    // which the guard stops further steps.
                    if (Input.IsKeyDown(Keys.LeftControl) || Input.IsKeyDown(Keys.RightControl))
                    {
                        if (Input.KeyPressed(Keys.Up) && debugZoom < 2.0f)
                            debugZoom += 0.1f;
                        if (Input.KeyPressed(Keys.Down) && debugZoom > 0.5f)
                            debugZoom -= 0.1f;
                    }
                    else
                    {
                        // Shift+WASD jumps a whole 1280x720 view per press, the same view size the
                        // screen-to-world formula is centred on.
                        if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
                        {
                            if (Input.KeyPressed(Keys.W))
                                debugCameraTarget.Y -= 720f;
                            if (Input.KeyPressed(Keys.S))
                                debugCameraTarget.Y += 720f;
                            if (Input.KeyPressed(Keys.A))
                                debugCameraTarget.X -= 1280f;
                            if (Input.KeyPressed(Keys.D))
                                debugCameraTarget.X += 1280f;
                        }
                        else if (Input.IsKeyDown(Keys.LeftAlt) || Input.IsKeyDown(Keys.D3))
                        {
                            // Alt or 3 held: single presses nudge the target by 4 pixels, the
                            // editor's fine grid. Holding 3 alone without Space would open the
                            // palette instead; here Space is held, so it only selects this mode.
                            if (Input.KeyPressed(Keys.W))
                                debugCameraTarget.Y -= 4f;
                            if (Input.KeyPressed(Keys.S))
                                debugCameraTarget.Y += 4f;
                            if (Input.KeyPressed(Keys.A))
                                debugCameraTarget.X -= 4f;
                            if (Input.KeyPressed(Keys.D))
                                debugCameraTarget.X += 4f;
                        }
                        else
                        {
                            // Plain WASD uses IsKeyDown rather than KeyPressed, so holding a key
                            // scrolls 12 pixels on every frame.
                            if (Input.IsKeyDown(Keys.W))
                                debugCameraTarget.Y -= 12f;
                            if (Input.IsKeyDown(Keys.S))
                                debugCameraTarget.Y += 12f;
                            if (Input.IsKeyDown(Keys.A))
                                debugCameraTarget.X -= 12f;
                            if (Input.IsKeyDown(Keys.D))
                                debugCameraTarget.X += 12f;
                        }
                    }

                    // Left-button drag pans the view: the press records the screen point, each
                    // held frame adds the reverse of the mouse's movement so the map follows the
                    // cursor, and the release snaps the target to the 4 grid.
                    if (Input.MouseLeftButtonPressed)
                        lastClickPosition = new Vector2(Input.MousePosition.X, Input.MousePosition.Y);
                    else if (Input.MouseLeftButtonDown)
                    {
                        // The delta is in screen pixels and is not divided by the zoom, so at zoom
                        // 2 the map moves twice as far on screen as the cursor does.
                        debugCameraTarget += lastClickPosition - new Vector2(Input.MousePosition.X, Input.MousePosition.Y);
                        // Re-recording the point every frame makes each frame add only the motion
                        // since the previous frame, not the total since the press.
                        lastClickPosition = new Vector2(Input.MousePosition.X, Input.MousePosition.Y);
                    }
                    else if (Input.MouseLeftButtonReleased)
                    {
                        // Adding 4 before the integer division rounds up to a multiple of 4: for
                        // example 101 becomes 104 and 103 also becomes 104.
                        debugCameraTarget.X = (((int)debugCameraTarget.X + 4) / 4) * 4;
                        debugCameraTarget.Y = (((int)debugCameraTarget.Y + 4) / 4) * 4;
                    }
                }
                else if (Input.IsKeyDown(Keys.D3))
                {
                    // The palette is a grid of 25-pixel rows strictly between y 105 and 605, which
                    // is 20 rows, and four 200-pixel columns from x 240 to 1040. Types are
                    // numbered down each column, so column c, row r is type 20c + r.
                    if (Input.MouseLeftButtonPressed)
                    {
                        if (Input.MousePosition.Y > 105 && Input.MousePosition.Y < 605)
                        {
                            int typeIndex = -1;
                            // Example: a click at (700, 180) gives row (180 - 105) / 25 = 3 and,
                            // since 640 <= 700 < 840, adds 40 for type 43.
                            typeIndex = (Input.MousePosition.Y - 105) / 25;
                            if (Input.MousePosition.X > (240) && Input.MousePosition.X < (240 + 800))
                            {
                                // Clicks from x 241 to 439 fall in the first column, which keeps
                                // the row number as the type index.
                                if (Input.MousePosition.X >= (440))
                                {
                                    if (Input.MousePosition.X < (640))
                                        typeIndex += 20;
                                    else if (Input.MousePosition.X < (840))
                                        typeIndex += 40;
                                    else
                                        typeIndex += 60;
                                }
                            }
                            // A click outside the row range leaves typeIndex untouched. Picks past the
                            // end of lighttypes, which happens when there are fewer than 80 types,
                            // are ignored.
                            if (typeIndex < LightTypes.lighttypes.Length && typeIndex > -1)
                            {
                                // Keeping scrollNum in step lets wheel and bracket cycling
                                // continue from the picked type.
                                scrollNum = typeIndex;
                                // The returned light becomes both the cursor preview drawn in Draw
                                // and the template a left click copies into the level.
                                LightTypes.cursorTarget = LightTypes.ReturnTile(LightTypes.lighttypes[typeIndex]);
                            }
                        }
                    }
                }
                else
                {
                    // Advances the preview light's own update, so the cursor preview animates
                    // while placing.
                    LightTypes.cursorTarget.Update(gameTime);

                    // Plus or C with a paste buffer drops it; if lights are also selected, the
                    // copy step further down refills it on the same frame.
                    if (Game1.pasteLights.Count > 0)
                        if (Input.KeyPressed(Keys.OemPlus) || Input.KeyPressed(Keys.C)) Game1.pasteLights.Clear();

                    // With a selection, editing has two modes: subSelectedIndex -1 applies each
                    // change to every selected light, while any other value picks one entry of
                    // selectedIndexes to be edited alone.
                    if (Game1.selectedIndexes.Count > 0)
                    {
                        if (Game1.subSelectedIndex == -1)
                        {
                            // J switches to one-at-a-time mode on the first selected entry; no
                            // edits run on that frame.
                            if (Input.KeyPressed(Keys.J))
                            {
                                Game1.subSelectedIndex = 0;
                            }
                            else
                            {
                                // Walks every light and every selection entry, so each selected
                                // light gets the edit block once per matching entry. A selection
                                // index beyond the list of lights is simply never matched here.
                                for (int i = 0; i < Game1.CurrentLevel.Lights.Count; i++)
                                {
                                    for (int j = 0; j < Game1.selectedIndexes.Count; j++)
                                    {
                                        if (i == Game1.selectedIndexes[j])
                                        {
                                        // Any held key other than the arrows and Shift marks the
                                        // light so Save writes its property block; moving with the
                                        // arrows, with or without Shift, leaves the flag as it
                                        // was.
                                        for (int k = 0; k < Keyboard.GetState().GetPressedKeys().Length; k++)
                                        {
                                            if (Keyboard.GetState().GetPressedKeys()[k] != Keys.Up)
                                                if (Keyboard.GetState().GetPressedKeys()[k] != Keys.Down)
                                                    if (Keyboard.GetState().GetPressedKeys()[k] != Keys.Left)
                                                        if (Keyboard.GetState().GetPressedKeys()[k] != Keys.Right)
                                                            if (Keyboard.GetState().GetPressedKeys()[k] != Keys.RightShift)
                                                                if (Keyboard.GetState().GetPressedKeys()[k] != Keys.LeftShift)
                                                                    Game1.CurrentLevel.Lights[i].saveVariables = true;
                                        }
                                        // F12 writes this light as a reusable type into
                                        // LightTypes.xml. With several lights selected each is
                                        // written in turn, and lights that share a name replace
                                        // one another, so the last one in the list wins.
                                        if (Input.KeyPressed(Keys.F12))
                                        {
                                            SaveTile(Game1.CurrentLevel.Lights[i]);
                                        }
                                        // The rest is one else-if chain, so each light gets at
                                        // most one kind of change per frame, chosen by the first
                                        // matching key in this order. Bare arrows move the light
                                        // only when none of the modifiers above is held.
                                        if (Input.KeyPressed(Keys.X))
                                        {
                                            if (Game1.CurrentLevel.Lights[i].saveVariables) Game1.CurrentLevel.Lights[i].saveVariables = false;
                                            else
                                                Game1.CurrentLevel.Lights[i].saveVariables = true;
                                        }
                                        else if (Input.IsKeyDown(Keys.Y))
                                        {
                                            // Y with the arrows: Up and Down change scaleY, Left
                                            // and Right change scale, in steps of 0.1 with no
                                            // limit.
                                            if (Input.KeyPressed(Keys.Up))
                                                Game1.CurrentLevel.Lights[i].scaleY += 0.1f;
                                            if (Input.KeyPressed(Keys.Down))
                                                Game1.CurrentLevel.Lights[i].scaleY -= 0.1f;
                                            if (Input.KeyPressed(Keys.Left))
                                                Game1.CurrentLevel.Lights[i].scale -= 0.1f;
                                            if (Input.KeyPressed(Keys.Right))
                                                Game1.CurrentLevel.Lights[i].scale += 0.1f;
                                        }
                                        else if (Input.KeyPressed(Keys.R) && Input.IsKeyUp(Keys.LeftControl) && Input.IsKeyUp(Keys.RightControl))
                                        {
                                            // R turns by a quarter; 270 goes to 360, which the
                                            // check wraps to 0. It only fires while both Ctrl keys
                                            // are up.
                                            Game1.CurrentLevel.Lights[i].rotation += 90f;
                                            if (Game1.CurrentLevel.Lights[i].rotation > 359f)
                                                Game1.CurrentLevel.Lights[i].rotation = 0;

                                            // Period pressed on the same frame as R overrides the
                                            // turn with 0. The same pairing of period with the
                                            // mode key resets most of the other settings below.
                                            if (Input.KeyPressed(Keys.OemPeriod))
                                                Game1.CurrentLevel.Lights[i].rotation = 0;
                                        }
                                        else if (Input.IsKeyDown(Keys.M))
                                        {
                                            // M adjusts opacity by 5 on a 1..255 ring: 255 + 5 =
                                            // 260 wraps to 1, and 5 - 5 = 0 wraps to 255. Period
                                            // sets it to 1.
                                            if (Input.KeyPressed(Keys.Up))
                                                Game1.CurrentLevel.Lights[i].opacity += 5f;
                                            if (Input.KeyPressed(Keys.Down))
                                                Game1.CurrentLevel.Lights[i].opacity -= 5f;
                                            if (Game1.CurrentLevel.Lights[i].opacity < 1f)
                                                Game1.CurrentLevel.Lights[i].opacity = 255f;
                                            if (Game1.CurrentLevel.Lights[i].opacity > 255f)
                                                Game1.CurrentLevel.Lights[i].opacity = 1f;

                                            if (Input.KeyPressed(Keys.OemPeriod))
                                                Game1.CurrentLevel.Lights[i].opacity = 1f;
                                        }
                                        else if (Input.IsKeyDown(Keys.Q))
                                        {
                                            // Q tunes red in steps of 5 on the byte, which wraps:
                                            // 255 + 5 overflows to 4, which the next check bumps
                                            // to 5, so upward steps stay on multiples of 5. Period
                                            // flips the channel between 255 and 0.
                                            if (Input.KeyPressed(Keys.Up))
                                                Game1.CurrentLevel.Lights[i].colour.R += 5;
                                            if (Input.KeyPressed(Keys.Down))
                                                Game1.CurrentLevel.Lights[i].colour.R -= 5;
                                            if (Game1.CurrentLevel.Lights[i].colour.R == 4)
                                                Game1.CurrentLevel.Lights[i].colour.R = 5;
                                            if (Input.KeyPressed(Keys.OemPeriod))
                                            {
                                                if (Game1.CurrentLevel.Lights[i].colour.R == 255)
                                                    Game1.CurrentLevel.Lights[i].colour.R = 0;
                                                else
                                                    Game1.CurrentLevel.Lights[i].colour.R = 255;
                                            }
                                        }
                                        else if (Input.IsKeyDown(Keys.W))
                                        {
                                            // Same scheme as red, applied to the green channel
                                            // with W as the modifier; W only moves the camera
                                            // while Space is held, which never reaches this
                                            // branch.
                                            if (Input.KeyPressed(Keys.Up))
                                                Game1.CurrentLevel.Lights[i].colour.G += 5;
                                            if (Input.KeyPressed(Keys.Down))
                                                Game1.CurrentLevel.Lights[i].colour.G -= 5;
                                            if (Game1.CurrentLevel.Lights[i].colour.G == 4)
                                                Game1.CurrentLevel.Lights[i].colour.G = 5;
                                            if (Input.KeyPressed(Keys.OemPeriod))
                                            {
                                                if (Game1.CurrentLevel.Lights[i].colour.G == 255)
                                                    Game1.CurrentLevel.Lights[i].colour.G = 0;
                                                else
                                                    Game1.CurrentLevel.Lights[i].colour.G = 255;
                                            }
                                        }
                                        else if (Input.IsKeyDown(Keys.A))
                                        {
                                            // Blue channel under A, with the same wrap and period
                                            // rules as red and green.
                                            if (Input.KeyPressed(Keys.Up))
                                                Game1.CurrentLevel.Lights[i].colour.B += 5;
                                            if (Input.KeyPressed(Keys.Down))
                                                Game1.CurrentLevel.Lights[i].colour.B -= 5;
                                            if (Game1.CurrentLevel.Lights[i].colour.B == 4)
                                                Game1.CurrentLevel.Lights[i].colour.B = 5;

                                            if (Input.KeyPressed(Keys.OemPeriod))
                                            {
                                                if (Game1.CurrentLevel.Lights[i].colour.B == 255)
                                                    Game1.CurrentLevel.Lights[i].colour.B = 0;
                                                else
                                                    Game1.CurrentLevel.Lights[i].colour.B = 255;
                                            }
                                        }
                                        else if (Input.KeyPressed(Keys.V))
                                        {
                                            // V toggles vertical flipping; period on the same
                                            // frame forces it off.
                                            if (Game1.CurrentLevel.Lights[i].flipVertically)
                                                Game1.CurrentLevel.Lights[i].flipVertically = false;
                                            else
                                                Game1.CurrentLevel.Lights[i].flipVertically = true;

                                            if (Input.KeyPressed(Keys.OemPeriod))
                                                Game1.CurrentLevel.Lights[i].flipVertically = false;
                                        }
                                        else if (Input.KeyPressed(Keys.H))
                                        {
                                            // H toggles horizontal flipping, with the same period
                                            // rule as V.
                                            if (Game1.CurrentLevel.Lights[i].flipHorizontally)
                                                Game1.CurrentLevel.Lights[i].flipHorizontally = false;
                                            else
                                                Game1.CurrentLevel.Lights[i].flipHorizontally = true;

                                            if (Input.KeyPressed(Keys.OemPeriod))
                                                Game1.CurrentLevel.Lights[i].flipHorizontally = false;
                                        }
                                        else if (Input.IsKeyDown(Keys.K))
                                        {
                                            // K changes flickerPercent by 1, or by 5 with Shift,
                                            // and the result is clamped to 0..200; period sets 0.
                                            int plusNum = 1;
                                            if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
                                                plusNum = 5;

                                            if (Input.KeyPressed(Keys.Up))
                                                Game1.CurrentLevel.Lights[i].flickerPercent += plusNum;
                                            if (Input.KeyPressed(Keys.Down))
                                                Game1.CurrentLevel.Lights[i].flickerPercent -= plusNum;
                                            if (Input.KeyPressed(Keys.OemPeriod))
                                                Game1.CurrentLevel.Lights[i].flickerPercent = 0;

                                            // Clamping runs after all three inputs, so a Shift
                                            // step up from 198 gives 203, which is held at 200.
                                            if (Game1.CurrentLevel.Lights[i].flickerPercent < 0)
                                                Game1.CurrentLevel.Lights[i].flickerPercent = 0;
                                            if (Game1.CurrentLevel.Lights[i].flickerPercent > 200)
                                                Game1.CurrentLevel.Lights[i].flickerPercent = 200;
                                        }
                                        else if (Input.KeyPressed(Keys.E))
                                        {
                                            // E toggles rotation. Turning it off also zeroes
                                            // rotationSpeed, so turning it back on leaves the
                                            // light still until N sets a speed.
                                            if (Game1.CurrentLevel.Lights[i].doesRotate)
                                            {
                                                Game1.CurrentLevel.Lights[i].doesRotate = false;
                                                Game1.CurrentLevel.Lights[i].rotationSpeed = 0f;
                                            }
                                            else
                                                Game1.CurrentLevel.Lights[i].doesRotate = true;

                                            if (Input.KeyPressed(Keys.OemPeriod))
                                            {
                                                Game1.CurrentLevel.Lights[i].doesRotate = false;
                                                Game1.CurrentLevel.Lights[i].rotationSpeed = 0f;
                                            }
                                        }
                                        else if (Input.IsKeyDown(Keys.F))
                                        {
                                            // F adjusts fps by 1, or by 5 with Shift, from the
                                            // arrows or the mouse wheel. A decrease applies only
                                            // while fps is above 0, and period sets it to 6.
                                            int plusNum = 1;
                                            if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
                                                plusNum = 5;

                                            if (Input.KeyPressed(Keys.Up) || Input.MouseScrollUp)
                                                Game1.CurrentLevel.Lights[i].fps += plusNum;
                                            if (Input.KeyPressed(Keys.Down) || Input.MouseScrollDown)
                                                if (Game1.CurrentLevel.Lights[i].fps > 0f)
                                                    Game1.CurrentLevel.Lights[i].fps -= plusNum;
                                            if (Input.KeyPressed(Keys.OemPeriod))
                                                Game1.CurrentLevel.Lights[i].fps = 6f;
                                        }
                                        else if (Input.KeyPressed(Keys.G))
                                        {
                                            // G toggles pingPong; period on the same frame forces
                                            // it off.
                                            if (Game1.CurrentLevel.Lights[i].pingPong)
                                                Game1.CurrentLevel.Lights[i].pingPong = false;
                                            else
                                                Game1.CurrentLevel.Lights[i].pingPong = true;

                                            if (Input.KeyPressed(Keys.OemPeriod))
                                                Game1.CurrentLevel.Lights[i].pingPong = false;
                                        }
                                        else if (Input.IsKeyDown(Keys.N))
                                        {
                                            // N steps rotationSpeed by 0.1, or by the finer 0.01
                                            // with Shift, with no limit; period stops the rotation
                                            // speed at 0.
                                            if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
                                            {
                                                if (Input.KeyPressed(Keys.Up))
                                                    Game1.CurrentLevel.Lights[i].rotationSpeed += 0.01f;
                                                if (Input.KeyPressed(Keys.Down))
                                                    Game1.CurrentLevel.Lights[i].rotationSpeed -= 0.01f;
                                            }
                                            else
                                            {
                                                if (Input.KeyPressed(Keys.Up))
                                                    Game1.CurrentLevel.Lights[i].rotationSpeed += 0.1f;
                                                if (Input.KeyPressed(Keys.Down))
                                                    Game1.CurrentLevel.Lights[i].rotationSpeed -= 0.1f;
                                            }
                                            if (Input.KeyPressed(Keys.OemPeriod))
                                                Game1.CurrentLevel.Lights[i].rotationSpeed = 0f;
                                        }
                                        else if (Input.IsKeyDown(Keys.I))
                                        {
                                            if (Input.KeyPressed(Keys.Up) && Game1.CurrentLevel.Lights[i].intensity < 8)
                                                Game1.CurrentLevel.Lights[i].intensity += 1;
                                            if (Input.KeyPressed(Keys.Down) && Game1.CurrentLevel.Lights[i].intensity > 1)
                                                Game1.CurrentLevel.Lights[i].intensity -= 1;
                                        }
                                        else if (Input.KeyPressed(Keys.T))
                                        {
                                            // T toggles startRandom; period on the same frame
                                            // forces it off.
                                            if (Game1.CurrentLevel.Lights[i].startRandom)
                                                Game1.CurrentLevel.Lights[i].startRandom = false;
                                            else
                                                Game1.CurrentLevel.Lights[i].startRandom = true;

                                            if (Input.KeyPressed(Keys.OemPeriod))
                                                Game1.CurrentLevel.Lights[i].startRandom = false;
                                        }
                                        else if (Input.IsKeyDown(Keys.B))
                                        {
                                            // B: Up and Down tune fadeInSpeed, Right and Left tune
                                            // fadeOutSpeed, by 0.1 per press. Period sets both to
                                            // 1.
                                            if (Input.KeyPressed(Keys.Up))
                                                Game1.CurrentLevel.Lights[i].fadeInSpeed += 0.1f;
                                            if (Input.KeyPressed(Keys.Down))
                                                Game1.CurrentLevel.Lights[i].fadeInSpeed -= 0.1f;
                                            if (Input.KeyPressed(Keys.Right))
                                                Game1.CurrentLevel.Lights[i].fadeOutSpeed += 0.1f;
                                            if (Input.KeyPressed(Keys.Left))
                                                Game1.CurrentLevel.Lights[i].fadeOutSpeed -= 0.1f;
                                            if (Input.KeyPressed(Keys.OemPeriod))
                                            {
                                                Game1.CurrentLevel.Lights[i].fadeInSpeed = 1f;
                                                Game1.CurrentLevel.Lights[i].fadeOutSpeed = 1f;
                                            }
                                            // Only the lower bound is clamped, to 0; the speeds
                                            // can grow without limit.
                                            if (Game1.CurrentLevel.Lights[i].fadeInSpeed < 0f)
                                                Game1.CurrentLevel.Lights[i].fadeInSpeed = 0f;
                                            if (Game1.CurrentLevel.Lights[i].fadeOutSpeed < 0f)
                                                Game1.CurrentLevel.Lights[i].fadeOutSpeed = 0f;
                                        }
                                        else if (Input.IsKeyDown(Keys.O))
                                        {
                                            // O: Up and Down change minOpacity, Right and Left
                                            // change maxOpacity, by 5 or, with Shift, the finer 1.
                                            // Period sets both to 255.
                                            int plusNum = 5;
                                            if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
                                                plusNum = 1;

                                            if (Input.KeyPressed(Keys.Up))
                                                Game1.CurrentLevel.Lights[i].minOpacity += plusNum;
                                            if (Input.KeyPressed(Keys.Down))
                                                Game1.CurrentLevel.Lights[i].minOpacity -= plusNum;
                                            if (Input.KeyPressed(Keys.Right))
                                                Game1.CurrentLevel.Lights[i].maxOpacity += plusNum;
                                            if (Input.KeyPressed(Keys.Left))
                                                Game1.CurrentLevel.Lights[i].maxOpacity -= plusNum;
                                            if (Input.KeyPressed(Keys.OemPeriod))
                                            {
                                                Game1.CurrentLevel.Lights[i].minOpacity = 255;
                                                Game1.CurrentLevel.Lights[i].maxOpacity = 255;
                                            }

                                            // Both values wrap on a 1..255 ring like opacity, e.g.
                                            // 253 + 5 = 258 becomes 1 and 3 - 5 = -2 becomes 255.
                                            if (Game1.CurrentLevel.Lights[i].minOpacity > 255)
                                                Game1.CurrentLevel.Lights[i].minOpacity = 1;
                                            if (Game1.CurrentLevel.Lights[i].minOpacity < 1)
                                                Game1.CurrentLevel.Lights[i].minOpacity = 255;
                                            if (Game1.CurrentLevel.Lights[i].maxOpacity > 255)
                                                Game1.CurrentLevel.Lights[i].maxOpacity = 1;
                                            if (Game1.CurrentLevel.Lights[i].maxOpacity < 1)
                                                Game1.CurrentLevel.Lights[i].maxOpacity = 255;
                                        }
                                        else if (Input.IsKeyDown(Keys.P))
                                        {
                                            // P: Up and Down change pauseOn, Right and Left change
                                            // pauseOff, by 10 or 50 with Shift, with no bounds;
                                            // period sets both to 0.
                                            int plusNum = 10;
                                            if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
                                                plusNum = 50;

                                            if (Input.KeyPressed(Keys.Up))
                                                Game1.CurrentLevel.Lights[i].pauseOn += plusNum;
                                            if (Input.KeyPressed(Keys.Down))
                                                Game1.CurrentLevel.Lights[i].pauseOn -= plusNum;
                                            if (Input.KeyPressed(Keys.Right))
                                                Game1.CurrentLevel.Lights[i].pauseOff += plusNum;
                                            if (Input.KeyPressed(Keys.Left))
                                                Game1.CurrentLevel.Lights[i].pauseOff -= plusNum;

                                            if (Input.KeyPressed(Keys.OemPeriod))
                                            {
                                                Game1.CurrentLevel.Lights[i].pauseOn = 0;
                                                Game1.CurrentLevel.Lights[i].pauseOff = 0;
                                            }

                                        }
                                        else if (Input.KeyPressed(Keys.Right) && Input.IsKeyUp(Keys.Space))
                                        {
                                            // Bare arrows move the light 4 pixels, or one 64-pixel
                                            // cell with Shift. Up decreases Y because world Y
                                            // grows downward in the screen-to-world mapping used
                                            // here.
                                            int plusNum = 4;
                                            if (Input.IsKeyDown(Keys.RightShift) || Input.IsKeyDown(Keys.LeftShift))
                                                plusNum = 64;

                                            Game1.CurrentLevel.Lights[i].position.X += plusNum;
                                        }
                                        else if (Input.KeyPressed(Keys.Left) && Input.IsKeyUp(Keys.Space))
                                        {
                                            int plusNum = 4;
                                            if (Input.IsKeyDown(Keys.RightShift) || Input.IsKeyDown(Keys.LeftShift))
                                                plusNum = 64;

                                            Game1.CurrentLevel.Lights[i].position.X -= plusNum;
                                        }
                                        else if (Input.KeyPressed(Keys.Up) && Input.IsKeyUp(Keys.Space))
                                        {
                                            int plusNum = 4;
                                            if (Input.IsKeyDown(Keys.RightShift) || Input.IsKeyDown(Keys.LeftShift))
                                                plusNum = 64;

                                            Game1.CurrentLevel.Lights[i].position.Y -= plusNum;
                                        }
                                        else if (Input.KeyPressed(Keys.Down) && Input.IsKeyUp(Keys.Space))
                                        {
                                            int plusNum = 4;
                                            if (Input.IsKeyDown(Keys.RightShift) || Input.IsKeyDown(Keys.LeftShift))
                                                plusNum = 64;

                                            Game1.CurrentLevel.Lights[i].position.Y += plusNum;
                                        }
                                        else if (Input.KeyPressed(Keys.OemPeriod) && Input.IsKeyUp(Keys.Space))
                                        {
                                            // Period alone snaps the position to the 64 grid by
                                            // truncation, e.g. 200 becomes 192 and -70 becomes
                                            // -64.
                                            Game1.CurrentLevel.Lights[i].position.X = (int)(Game1.CurrentLevel.Lights[i].position.X / 64) * 64;
                                            Game1.CurrentLevel.Lights[i].position.Y = (int)(Game1.CurrentLevel.Lights[i].position.Y / 64) * 64;
                                        }
                                        }
                                    }
                                }

                                // Minus or D deletes every selected light. The lights are gathered
                                // first and removed by object, because removing by index would
                                // shift later entries: with [2, 5] selected, removing 2 first
                                // would move the light at 5 to 4.
                                if (Input.KeyPressed(Keys.OemMinus) || Input.KeyPressed(Keys.D))
                                {
                                    List<Light> tempEnemies = new List<Light>();
                                    foreach (int index in Game1.selectedIndexes)
                                    {
                                        tempEnemies.Add(Game1.CurrentLevel.Lights[index]);
                                    }
                                    foreach (Light tempEntity in tempEnemies)
                                    {
                                        Game1.CurrentLevel.Lights.Remove(tempEntity);
                                    }

                                    // Stored indices no longer match the list after removal, so
                                    // the selection is cleared, and the paste buffer is dropped as
                                    // well.
                                    Game1.selectedIndexes.Clear();
                                    Game1.pasteLights.Clear();
                                }

                                // Plus or C copies the selection into Game1.pasteLights as new
                                // Light objects, then clears the selection, which switches the
                                // editor into paste mode.
                                if (Input.KeyPressed(Keys.OemPlus) || Input.KeyPressed(Keys.C))
                                {
                                    // The previous buffer is replaced, not extended.
                                    Game1.pasteLights.Clear();
                                    foreach (int index in Game1.selectedIndexes)
                                    {
                                        // Fields are set one by one from the selected light;
                                        // position is replaced below by an offset from the cursor.
                                        Light tempEntry = new Light();
                                        tempEntry.flickerPercent = Game1.CurrentLevel.Lights[index].flickerPercent;
                                        tempEntry.flipHorizontally = Game1.CurrentLevel.Lights[index].flipHorizontally;
                                        tempEntry.flipVertically = Game1.CurrentLevel.Lights[index].flipVertically;
                                        tempEntry.fps = Game1.CurrentLevel.Lights[index].fps;
                                        tempEntry.startFrame = Game1.CurrentLevel.Lights[index].startFrame;
                                        tempEntry.frameOrder = Game1.CurrentLevel.Lights[index].frameOrder;
                                        tempEntry.height = Game1.CurrentLevel.Lights[index].height;
                                        tempEntry.name = Game1.CurrentLevel.Lights[index].name;
                                        tempEntry.pingPong = Game1.CurrentLevel.Lights[index].pingPong;
                                        tempEntry.rotation = Game1.CurrentLevel.Lights[index].rotation;
                                        tempEntry.sprite = Game1.CurrentLevel.Lights[index].sprite;
                                        tempEntry.totalFrames = Game1.CurrentLevel.Lights[index].totalFrames;
                                        tempEntry.width = Game1.CurrentLevel.Lights[index].width;
                                        tempEntry.intensity = Game1.CurrentLevel.Lights[index].intensity;
                                        tempEntry.name = Game1.CurrentLevel.Lights[index].name;
                                        tempEntry.colour = Game1.CurrentLevel.Lights[index].colour;
                                        tempEntry.doesRotate = Game1.CurrentLevel.Lights[index].doesRotate;
                                        tempEntry.fadeInSpeed = Game1.CurrentLevel.Lights[index].fadeInSpeed;
                                        tempEntry.fadeOutSpeed = Game1.CurrentLevel.Lights[index].fadeOutSpeed;
                                        tempEntry.maxOpacity = Game1.CurrentLevel.Lights[index].maxOpacity;
                                        tempEntry.minOpacity = Game1.CurrentLevel.Lights[index].minOpacity;
                                        tempEntry.pauseOff = Game1.CurrentLevel.Lights[index].pauseOff;
                                        tempEntry.pauseOn = Game1.CurrentLevel.Lights[index].pauseOn;
                                        tempEntry.startRandom = Game1.CurrentLevel.Lights[index].startRandom;
                                        tempEntry.rotationSpeed = Game1.CurrentLevel.Lights[index].rotationSpeed;
                                        tempEntry.opacity = Game1.CurrentLevel.Lights[index].opacity;
                                        tempEntry.scale = Game1.CurrentLevel.Lights[index].scale;
                                        tempEntry.scaleY = Game1.CurrentLevel.Lights[index].scaleY;
                                        tempEntry.frameOrder = Game1.CurrentLevel.Lights[index].frameOrder;
                                        tempEntry.saveVariables = Game1.CurrentLevel.Lights[index].saveVariables;

                                        // Cursor world point at copy time; it becomes the anchor
                                        // the pasted group is placed relative to. Shift snaps it
                                        // to the 64 grid.
                                        Vector2 newPaste = new Vector2((int)(Game1.Camera.Center.X + (Input.MousePosition.X - 640) / Game1.Camera.Zoom), (int)(Game1.Camera.Center.Y + (Input.MousePosition.Y - 360) / Game1.Camera.Zoom));
                                        int newX = (int)(newPaste.X / 4) * 4;
                                        int newY = (int)(newPaste.Y / 4) * 4;
                                        if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
                                        {
                                            newX = (newX / 64) * 64;
                                            newY = (newY / 64) * 64;
                                            newPaste.X = newX;
                                            newPaste.Y = newY;
                                        }

                                        // The offset is the light's position minus the anchor,
                                        // truncated to the 4 grid. Example: light at (200, 120)
                                        // and anchor (260, 100) give (60, -20), negated to (-60,
                                        // 20), so a later paste at cursor c places it at c + (-60,
                                        // 20).
                                        tempEntry.position.X = newPaste.X - Game1.CurrentLevel.Lights[index].position.X;
                                        tempEntry.position.Y = newPaste.Y - Game1.CurrentLevel.Lights[index].position.Y;

                                        tempEntry.position.X = (int)(tempEntry.position.X / 4f) * 4;
                                        tempEntry.position.Y = (int)(tempEntry.position.Y / 4f) * 4;
                                        tempEntry.position *= -1;

                                        Game1.pasteLights.Add(tempEntry);
                                    }
                                    // With the selection empty, the placement block further down
                                    // already runs in paste mode on this same frame.
                                    Game1.selectedIndexes.Clear();
                                }
                            }
                        }
                        else
                        {
                            // In one-at-a-time mode the same marking scan runs for the
                            // sub-selected light only, also ignoring J and the two bracket keys
                            // used to move between lights.
                            for (int k = 0; k < Keyboard.GetState().GetPressedKeys().Length; k++)
                            {
                                if (Keyboard.GetState().GetPressedKeys()[k] != Keys.Up)
                                    if (Keyboard.GetState().GetPressedKeys()[k] != Keys.Down)
                                        if (Keyboard.GetState().GetPressedKeys()[k] != Keys.Left)
                                            if (Keyboard.GetState().GetPressedKeys()[k] != Keys.Right)
                                                if (Keyboard.GetState().GetPressedKeys()[k] != Keys.RightShift)
                                                    if (Keyboard.GetState().GetPressedKeys()[k] != Keys.LeftShift)
                                                        if (Keyboard.GetState().GetPressedKeys()[k] != Keys.J)
                                                            if (Keyboard.GetState().GetPressedKeys()[k] != Keys.OemCloseBrackets)
                                                                if (Keyboard.GetState().GetPressedKeys()[k] != Keys.OemOpenBrackets)
                                                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].saveVariables = true;
                            }
                            // J returns to group editing and keeps the selection.
                            if (Input.KeyPressed(Keys.J))
                            {
                                Game1.subSelectedIndex = -1;
                            }
                            else if (Input.KeyPressed(Keys.OemCloseBrackets))
                            {
                                // ] steps to the next selected light and [ to the previous,
                                // wrapping at both ends: with 3 selected, ] from 2 goes to 0 and [
                                // from 0 goes to 2. Edits further down on the same frame already
                                // use the new index.
                                if (Game1.subSelectedIndex < Game1.selectedIndexes.Count - 1)
                                    Game1.subSelectedIndex++;
                                else
                                    Game1.subSelectedIndex = 0;
                            }
                            else if (Input.KeyPressed(Keys.OemOpenBrackets))
                            {
                                if (Game1.subSelectedIndex > 0)
                                    Game1.subSelectedIndex--;
                                else
                                    Game1.subSelectedIndex = Game1.selectedIndexes.Count - 1;
                            }
                            // F12 stores only the sub-selected light as a type.
                            if (Input.KeyPressed(Keys.F12))
                            {
                                SaveTile(Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]]);
                            }
                            // From here the chain mirrors group editing but targets one light. It
                            // has no Y scale branch, and deletion is part of the chain, so it only
                            // fires when no earlier key matched.
                            if (Input.KeyPressed(Keys.X))
                            {
                                if (Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].saveVariables) Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].saveVariables = false;
                                else
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].saveVariables = true;
                            }
                            else if (Input.KeyPressed(Keys.R) && Input.IsKeyUp(Keys.LeftControl) && Input.IsKeyUp(Keys.RightControl))
                            {
                                // R turns this light by a quarter and wraps 360 to 0, exactly as
                                // in group mode.
                                Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].rotation += 90f;
                                if (Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].rotation > 359f)
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].rotation = 0;

                                if (Input.KeyPressed(Keys.OemPeriod))
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].rotation = 0;
                            }
                            else if (Input.IsKeyDown(Keys.M))
                            {
                                // M uses the same 1..255 opacity ring as in group mode.
                                if (Input.KeyPressed(Keys.Up))
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].opacity += 5f;
                                if (Input.KeyPressed(Keys.Down))
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].opacity -= 5f;
                                if (Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].opacity < 1f)
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].opacity = 255f;
                                if (Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].opacity > 255f)
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].opacity = 1f;

                                if (Input.KeyPressed(Keys.OemPeriod))
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].opacity = 1f;
                            }
                            else if (Input.IsKeyDown(Keys.Q))
                            {
                                if (Input.KeyPressed(Keys.Up))
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].colour.R += 5;
                                if (Input.KeyPressed(Keys.Down))
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].colour.R -= 5;
                                if (Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].colour.R == 4)
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].colour.R = 5;
                                if (Input.KeyPressed(Keys.OemPeriod))
                                {
                                    if (Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].colour.R == 255)
                                        Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].colour.R = 0;
                                    else
                                        Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].colour.R = 255;
                                }
                            }
                            else if (Input.IsKeyDown(Keys.W))
                            {
                                if (Input.KeyPressed(Keys.Up))
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].colour.G += 5;
                                if (Input.KeyPressed(Keys.Down))
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].colour.G -= 5;
                                if (Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].colour.G == 4)
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].colour.G = 5;
                                if (Input.KeyPressed(Keys.OemPeriod))
                                {
                                    if (Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].colour.G == 255)
                                        Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].colour.G = 0;
                                    else
                                        Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].colour.G = 255;
                                }
                            }
                            else if (Input.IsKeyDown(Keys.A))
                            {
                                if (Input.KeyPressed(Keys.Up))
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].colour.B += 5;
                                if (Input.KeyPressed(Keys.Down))
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].colour.B -= 5;
                                if (Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].colour.B == 4)
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].colour.B = 5;
                                if (Input.KeyPressed(Keys.OemPeriod))
                                {
                                    if (Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].colour.B == 255)
                                        Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].colour.B = 0;
                                    else
                                        Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].colour.B = 255;
                                }
                            }
                            else if (Input.KeyPressed(Keys.V))
                            {
                                if (Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].flipVertically)
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].flipVertically = false;
                                else
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].flipVertically = true;

                                if (Input.KeyPressed(Keys.OemPeriod))
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].flipVertically = false;

                            }
                            else if (Input.KeyPressed(Keys.H))
                            {
                                if (Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].flipHorizontally)
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].flipHorizontally = false;
                                else
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].flipHorizontally = true;

                                if (Input.KeyPressed(Keys.OemPeriod))
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].flipHorizontally = false;
                            }
                            else if (Input.IsKeyDown(Keys.K))
                            {
                                // K uses the same 1 or 5 step and the same 0..200 clamp as in
                                // group mode.
                                int plusNum = 1;
                                if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
                                    plusNum = 5;

                                if (Input.KeyPressed(Keys.Up))
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].flickerPercent += plusNum;
                                if (Input.KeyPressed(Keys.Down))
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].flickerPercent -= plusNum;
                                if (Input.KeyPressed(Keys.OemPeriod))
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].flickerPercent = 0;

                                if (Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].flickerPercent < 0)
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].flickerPercent = 0;
                                if (Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].flickerPercent > 200)
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].flickerPercent = 200;
                            }
                            else if (Input.KeyPressed(Keys.E))
                            {
                                if (Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].doesRotate)
                                {
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].doesRotate = false;
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].rotationSpeed = 0f;
                                }
                                else
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].doesRotate = true;

                                if (Input.KeyPressed(Keys.OemPeriod))
                                {
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].doesRotate = false;
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].rotationSpeed = 0f;
                                }
                            }
                            else if (Input.IsKeyDown(Keys.F))
                            {
                                int plusNum = 1;
                                if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
                                    plusNum = 5;

                                if (Input.KeyPressed(Keys.Up) || Input.MouseScrollUp)
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].fps += plusNum;
                                if (Input.KeyPressed(Keys.Down) || Input.MouseScrollDown)
                                    if (Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].fps > 0f)
                                        Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].fps -= plusNum;
                                if (Input.KeyPressed(Keys.OemPeriod))
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].fps = 6f;
                            }
                            else if (Input.KeyPressed(Keys.G))
                            {
                                if (Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].pingPong)
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].pingPong = false;
                                else
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].pingPong = true;

                                if (Input.KeyPressed(Keys.OemPeriod))
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].pingPong = false;
                            }
                            else if (Input.IsKeyDown(Keys.N))
                            {
                                if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
                                {
                                    if (Input.KeyPressed(Keys.Up))
                                        Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].rotationSpeed += 0.01f;
                                    if (Input.KeyPressed(Keys.Down))
                                        Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].rotationSpeed -= 0.01f;
                                }
                                else
                                {
                                    if (Input.KeyPressed(Keys.Up))
                                        Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].rotationSpeed += 0.1f;
                                    if (Input.KeyPressed(Keys.Down))
                                        Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].rotationSpeed -= 0.1f;
                                }
                                if (Input.KeyPressed(Keys.OemPeriod))
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].rotationSpeed = 0f;
                            }
                            else if (Input.IsKeyDown(Keys.I))
                            {
                                if (Input.KeyPressed(Keys.Up) && Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].intensity < 8)
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].intensity += 1;
                                if (Input.KeyPressed(Keys.Down) && Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].intensity > 1)
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].intensity -= 1;
                            }
                            else if (Input.KeyPressed(Keys.T))
                            {
                                if (Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].startRandom)
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].startRandom = false;
                                else
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].startRandom = true;

                                if (Input.KeyPressed(Keys.OemPeriod))
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].startRandom = false;
                            }
                            else if (Input.IsKeyDown(Keys.B))
                            {
                                if (Input.KeyPressed(Keys.Up))
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].fadeInSpeed += 0.1f;
                                if (Input.KeyPressed(Keys.Down))
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].fadeInSpeed -= 0.1f;
                                if (Input.KeyPressed(Keys.Right))
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].fadeOutSpeed += 0.1f;
                                if (Input.KeyPressed(Keys.Left))
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].fadeOutSpeed -= 0.1f;
                                if (Input.KeyPressed(Keys.OemPeriod))
                                {
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].fadeInSpeed = 1f;
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].fadeOutSpeed = 1f;
                                }
                                if (Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].fadeInSpeed < 0f)
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].fadeInSpeed = 0f;
                                if (Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].fadeOutSpeed < 0f)
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].fadeOutSpeed = 0f;
                            }
                            else if (Input.IsKeyDown(Keys.O))
                            {
                                // O uses the same inverted step, 5 normally and 1 with Shift, and
                                // the same 1..255 wrap as in group mode.
                                int plusNum = 5;
                                if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
                                    plusNum = 1;

                                if (Input.KeyPressed(Keys.Up))
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].minOpacity += plusNum;
                                if (Input.KeyPressed(Keys.Down))
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].minOpacity -= plusNum;
                                if (Input.KeyPressed(Keys.Right))
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].maxOpacity += plusNum;
                                if (Input.KeyPressed(Keys.Left))
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].maxOpacity -= plusNum;
                                if (Input.KeyPressed(Keys.OemPeriod))
                                {
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].minOpacity = 255;
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].maxOpacity = 255;
                                }

                                if (Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].minOpacity > 255)
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].minOpacity = 1;
                                if (Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].minOpacity < 1)
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].minOpacity = 255;
                                if (Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].maxOpacity > 255)
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].maxOpacity = 1;
                                if (Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].maxOpacity < 1)
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].maxOpacity = 255;
                            }
                            else if (Input.IsKeyDown(Keys.P))
                            {
                                int plusNum = 10;
                                if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
                                    plusNum = 50;

                                if (Input.KeyPressed(Keys.Up))
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].pauseOn += plusNum;
                                if (Input.KeyPressed(Keys.Down))
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].pauseOn -= plusNum;
                                if (Input.KeyPressed(Keys.Right))
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].pauseOff += plusNum;
                                if (Input.KeyPressed(Keys.Left))
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].pauseOff -= plusNum;

                                if (Input.KeyPressed(Keys.OemPeriod))
                                {
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].pauseOn = 0;
                                    Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].pauseOff = 0;
                                }

                            }
                            else if (Input.KeyPressed(Keys.Right) && Input.IsKeyUp(Keys.Space))
                            {
                                // Arrow moves here shift only the sub-selected light, by 4 or by
                                // 64 with Shift.
                                int plusNum = 4;
                                if (Input.IsKeyDown(Keys.RightShift) || Input.IsKeyDown(Keys.LeftShift))
                                    plusNum = 64;

                                Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].position.X += plusNum;
                            }
                            else if (Input.KeyPressed(Keys.Left) && Input.IsKeyUp(Keys.Space))
                            {
                                int plusNum = 4;
                                if (Input.IsKeyDown(Keys.RightShift) || Input.IsKeyDown(Keys.LeftShift))
                                    plusNum = 64;

                                Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].position.X -= plusNum;
                            }
                            else if (Input.KeyPressed(Keys.Up) && Input.IsKeyUp(Keys.Space))
                            {
                                int plusNum = 4;
                                if (Input.IsKeyDown(Keys.RightShift) || Input.IsKeyDown(Keys.LeftShift))
                                    plusNum = 64;

                                Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].position.Y -= plusNum;
                            }
                            else if (Input.KeyPressed(Keys.Down) && Input.IsKeyUp(Keys.Space))
                            {
                                int plusNum = 4;
                                if (Input.IsKeyDown(Keys.RightShift) || Input.IsKeyDown(Keys.LeftShift))
                                    plusNum = 64;

                                Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].position.Y += plusNum;
                            }
                            else if (Input.KeyPressed(Keys.OemPeriod) && Input.IsKeyUp(Keys.Space))
                            {
                                Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].position.X = (int)(Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].position.X / 64) * 64;
                                Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].position.Y = (int)(Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]].position.Y / 64) * 64;
                            }

                            else if (Input.KeyPressed(Keys.OemMinus) || Input.KeyPressed(Keys.D))
                            {
                                // Deletes only the sub-selected light. The selected objects are
                                // remembered and found again afterwards, which rebuilds
                                // selectedIndexes with shifted indices: with [2, 5, 7] selected
                                // and sub-index 1, light 5 goes, old 7 becomes 6, and the
                                // selection becomes [2, 6].
                                List<Light> tempEnemies = new List<Light>();
                                foreach (int index in Game1.selectedIndexes)
                                {
                                    tempEnemies.Add(Game1.CurrentLevel.Lights[index]);
                                }

                                // Removal uses the current index, before the selection list is
                                // cleared and rebuilt.
                                Game1.CurrentLevel.Lights.RemoveAt(Game1.selectedIndexes[Game1.subSelectedIndex]);
                                Game1.selectedIndexes.Clear();
                                for (int i = 0; i < Game1.CurrentLevel.Lights.Count; i++)
                                {
                                    foreach (Light tez in tempEnemies)
                                    {
                                        // Compares references, so two lights with equal fields are
                                        // still told apart; the removed light is no longer in the
                                        // list and so drops out.
                                        if ((object)tez == (object)Game1.CurrentLevel.Lights[i])
                                        {
                                            Game1.selectedIndexes.Add(i);
                                        }
                                    }
                                }
                                // Back to group mode, because the old sub-index may now point at a
                                // different entry or past the end.
                                Game1.subSelectedIndex = -1;
                            }
                        }
                    }

                    // Placement mode runs only with nothing selected; after a copy or a delete
                    // above, it already applies on the same frame.
                    if (Game1.selectedIndexes.Count == 0)
                    {
                        if (Game1.pasteLights.Count == 0)
                        {
                            // Wheel down, [ or 1 steps to the previous type and wheel up, ] or 2
                            // to the next, wrapping: from 0 down goes to the last type, and from
                            // the last up goes to 0. No cycling happens while a paste buffer
                            // exists.
                            if (Input.MouseScrollDown || Input.KeyPressed(Keys.OemOpenBrackets) || Input.KeyPressed(Keys.D1))
                            {
                                scrollNum--;
                                if (scrollNum < 0)
                                    scrollNum = LightTypes.lighttypes.Length - 1;
                                LightTypes.cursorTarget = LightTypes.ReturnTile(LightTypes.lighttypes[scrollNum]);
                            }
                            else if (Input.MouseScrollUp || Input.KeyPressed(Keys.OemCloseBrackets) || Input.KeyPressed(Keys.D2))
                            {
                                scrollNum++;
                                if (scrollNum > LightTypes.lighttypes.Length - 1)
                                    scrollNum = 0;
                                LightTypes.cursorTarget = LightTypes.ReturnTile(LightTypes.lighttypes[scrollNum]);
                            }
                        }

                        // A left press stamps at the cursor: every buffered light, or one new
                        // light of the current type.
                        if (Input.MouseLeftButtonPressed)
                        {
                            // The selection is already empty here; this press also leaves
                            // one-at-a-time mode.
                            Game1.selectedIndexes.Clear();
                            Game1.subSelectedIndex = -1;
                            if (Game1.pasteLights.Count > 0)
                            {
                                // The buffer is not cleared, so every further left press stamps
                                // another copy of the group.
                                foreach (Light index in Game1.pasteLights)
                                {
                                    Light tempEntry = new Light();
                                    tempEntry.doesRotate = index.doesRotate;
                                    tempEntry.flickerPercent = index.flickerPercent;
                                    tempEntry.flipHorizontally = index.flipHorizontally;
                                    tempEntry.flipVertically = index.flipVertically;
                                    tempEntry.fps = index.fps;
                                    tempEntry.startFrame = index.startFrame;
                                    tempEntry.frameOrder = index.frameOrder;
                                    tempEntry.startRandom = index.startRandom;
                                    tempEntry.height = index.height;
                                    tempEntry.name = index.name;
                                    tempEntry.pingPong = index.pingPong;
                                    tempEntry.rotation = index.rotation;
                                    tempEntry.rotationSpeed = index.rotationSpeed;
                                    tempEntry.sprite = index.sprite;
                                    tempEntry.totalFrames = index.totalFrames;
                                    tempEntry.width = index.width;
                                    tempEntry.name = index.name;

                                    tempEntry.intensity = index.intensity;
                                    tempEntry.opacity = index.opacity;
                                    tempEntry.fadeInSpeed = index.fadeInSpeed;
                                    tempEntry.fadeOutSpeed = index.fadeOutSpeed;
                                    tempEntry.minOpacity = index.minOpacity;
                                    tempEntry.maxOpacity = index.maxOpacity;
                                    tempEntry.pauseOn = index.pauseOn;
                                    tempEntry.pauseOff = index.pauseOff;
                                    tempEntry.colour = index.colour;
                                    tempEntry.scale = index.scale;
                                    tempEntry.scaleY = index.scaleY;
                                    tempEntry.frameOrder = index.frameOrder;
                                    tempEntry.saveVariables = index.saveVariables;



                                    // Each light lands at the cursor point plus its stored offset,
                                    // and snapping is applied to that sum light by light. Example:
                                    // cursor (500, 300) and offset (-60, 20) give (440, 320).
                                    int newX = (int)((int)(Game1.Camera.Center.X + (Input.MousePosition.X - 640) / Game1.Camera.Zoom) + index.position.X);
                                    int newY = (int)((int)(Game1.Camera.Center.Y + (Input.MousePosition.Y - 360) / Game1.Camera.Zoom) + index.position.Y);
                                    if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
                                    {
                                        newX = (newX / 64) * 64;
                                        newY = (newY / 64) * 64;
                                    }

                                    // After a Shift snap to 64 this 4-pixel snap changes nothing.
                                    newX = (newX / 4) * 4;
                                    newY = (newY / 4) * 4;

                                    tempEntry.position.X = newX;
                                    tempEntry.position.Y = newY;

                                    // Pasted lights are appended to the level's list, so they come
                                    // last in the right-click scan.
                                    Game1.CurrentLevel.Lights.Add(tempEntry);
                                }
                            }
                            else
                            {
                                // A new Light takes the template's fields from
                                // LightTypes.cursorTarget, except position, which comes from the
                                // cursor below.
                                Light newEntry = new Light();
                                newEntry.doesRotate = LightTypes.cursorTarget.doesRotate;
                                newEntry.flickerPercent = LightTypes.cursorTarget.flickerPercent;
                                newEntry.flipHorizontally = LightTypes.cursorTarget.flipHorizontally;
                                newEntry.flipVertically = LightTypes.cursorTarget.flipVertically;
                                newEntry.fps = LightTypes.cursorTarget.fps;
                                newEntry.startFrame = LightTypes.cursorTarget.startFrame;
                                newEntry.startRandom = LightTypes.cursorTarget.startRandom;
                                newEntry.frameOrder = LightTypes.cursorTarget.frameOrder;
                                newEntry.height = LightTypes.cursorTarget.height;
                                newEntry.name = LightTypes.cursorTarget.name;
                                newEntry.pingPong = LightTypes.cursorTarget.pingPong;
                                newEntry.rotation = LightTypes.cursorTarget.rotation;
                                newEntry.rotationSpeed = LightTypes.cursorTarget.rotationSpeed;
                                newEntry.sprite = LightTypes.cursorTarget.sprite;
                                newEntry.totalFrames = LightTypes.cursorTarget.totalFrames;
                                newEntry.width = LightTypes.cursorTarget.width;
                                newEntry.name = LightTypes.cursorTarget.name;

                                newEntry.intensity = LightTypes.cursorTarget.intensity;
                                newEntry.opacity = LightTypes.cursorTarget.opacity;
                                newEntry.fadeInSpeed = LightTypes.cursorTarget.fadeInSpeed;
                                newEntry.fadeOutSpeed = LightTypes.cursorTarget.fadeOutSpeed;
                                newEntry.minOpacity = LightTypes.cursorTarget.minOpacity;
                                newEntry.maxOpacity = LightTypes.cursorTarget.maxOpacity;
                                newEntry.pauseOn = LightTypes.cursorTarget.pauseOn;
                                newEntry.pauseOff = LightTypes.cursorTarget.pauseOff;
                                newEntry.colour = LightTypes.cursorTarget.colour;
                                newEntry.scale = LightTypes.cursorTarget.scale;
                                newEntry.scaleY = LightTypes.cursorTarget.scaleY;
                                newEntry.frameOrder = LightTypes.cursorTarget.frameOrder;
                                newEntry.saveVariables = LightTypes.cursorTarget.saveVariables;

                                // Same cursor point and snapping as in Draw, so the light lands at
                                // the corner of the cursor marker.
                                int newX = (int)(Game1.Camera.Center.X + (Input.MousePosition.X - 640) / Game1.Camera.Zoom);
                                int newY = (int)(Game1.Camera.Center.Y + (Input.MousePosition.Y - 360) / Game1.Camera.Zoom);
                                if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
                                {
                                    newX = (newX / 64) * 64;
                                    newY = (newY / 64) * 64;
                                }

                                newX = (newX / 4) * 4;
                                newY = (newY / 4) * 4;

                                newEntry.position.X = newX;
                                newEntry.position.Y = newY;

                                Game1.CurrentLevel.Lights.Add(newEntry);
                            }
                        }
                    }

                    // Runs after placement, so the click that stamps a light also leaves the
                    // selection empty; a left click anywhere deselects everything.
                    if (Input.MouseLeftButtonPressed)
                    {
                        Game1.selectedIndexes.Clear();
                        Game1.subSelectedIndex = -1;
                    }
                    // A right press starts a box selection and prepares click-cycling through
                    // lights that overlap at one spot.
                    if (Input.MouseRightButtonPressed)
                    {
                        PassedLastOne = false;
                        // With exactly one light selected its index is remembered so the release
                        // can move past it; with several, PassedLastOne starts set so the release
                        // keeps just the first hit.
                        if (Game1.selectedIndexes.Count == 1)
                        {
                            OldSelectedIndex = Game1.selectedIndexes[0];
                        }
                        else if (Game1.selectedIndexes.Count > 0)
                        {
                            OldSelectedIndex = -1;
                            PassedLastOne = true;
                        }
                        else OldSelectedIndex = -1;
                        Game1.subSelectedIndex = -1;
                        // Any paste buffer is dropped, so the right button returns the editor to
                        // selecting.
                        if (Game1.pasteLights.Count > 0) Game1.pasteLights.Clear();

                        Game1.selectedIndexes.Clear();
                        selectingRectStart = new Vector2((int)(Game1.Camera.Center.X + (Input.MousePosition.X - 640) / Game1.Camera.Zoom), (int)(Game1.Camera.Center.Y + (Input.MousePosition.Y - 360) / Game1.Camera.Zoom));
                        // Provisional selection of the lights under the press point; the release
                        // handler clears it and computes the final selection.
                        for (int i = 0; i < Game1.CurrentLevel.Lights.Count; i++)
                        {
                            // A light's box spans its width and height times 4 from its position,
                            // with the sides swapped at 90 and 270 degrees; any other angle uses
                            // the unrotated box.
                            Rectangle tempRect = new Rectangle((int)Game1.CurrentLevel.Lights[i].position.X, (int)Game1.CurrentLevel.Lights[i].position.Y, Game1.CurrentLevel.Lights[i].width * 4, Game1.CurrentLevel.Lights[i].height * 4);
                            if (Game1.CurrentLevel.Lights[i].rotation == 90f || Game1.CurrentLevel.Lights[i].rotation == 270f)
                                tempRect = new Rectangle((int)Game1.CurrentLevel.Lights[i].position.X, (int)Game1.CurrentLevel.Lights[i].position.Y, Game1.CurrentLevel.Lights[i].height * 4, Game1.CurrentLevel.Lights[i].width * 4);
                            if (tempRect.Contains((int)selectingRectStart.X, (int)selectingRectStart.Y))
                            {
                                Game1.selectedIndexes.Add(i);
                            }
                        }
                    }

                    // On release the box from the press point to the cursor is normalised so drags
                    // in any direction work: start (100, 100) and end (40, 130) give x 40, width
                    // 60, y 100, height 30.
                    if (Input.MouseRightButtonReleased)
                    {
                        Vector2 newEnd = new Vector2((int)(Game1.Camera.Center.X + (Input.MousePosition.X - 640) / Game1.Camera.Zoom), (int)(Game1.Camera.Center.Y + (Input.MousePosition.Y - 360) / Game1.Camera.Zoom));
                        Game1.selectedIndexes.Clear();
                        int x, y, w;
                        int h = 0;
                        x = (int)selectingRectStart.X;
                        y = (int)selectingRectStart.Y;
                        w = (int)((int)newEnd.X - selectingRectStart.X);
                        h = (int)((int)newEnd.Y - selectingRectStart.Y);
                        if (w < 0) { w *= -1; x -= w; }
                        if (h < 0) { h *= -1; y -= h; }
                        Rectangle tempRect = new Rectangle(x, y, w, h);
                        // Stays -1 unless the cycling stops on one light.
                        int PassedNum = -1;
                        for (int i = 0; i < Game1.CurrentLevel.Lights.Count; i++)
                        {
                            Rectangle tempRect2 = new Rectangle((int)Game1.CurrentLevel.Lights[i].position.X, (int)Game1.CurrentLevel.Lights[i].position.Y, Game1.CurrentLevel.Lights[i].width * 4, Game1.CurrentLevel.Lights[i].height * 4);
                            if (Game1.CurrentLevel.Lights[i].rotation == 90f || Game1.CurrentLevel.Lights[i].rotation == 270f)
                                tempRect2 = new Rectangle((int)Game1.CurrentLevel.Lights[i].position.X, (int)Game1.CurrentLevel.Lights[i].position.Y, Game1.CurrentLevel.Lights[i].height * 4, Game1.CurrentLevel.Lights[i].width * 4);
                            // The third test, the light containing the box's corner, still catches
                            // a plain click whose box has zero width and height.
                            if (tempRect.Contains(tempRect2) || tempRect.Intersects(tempRect2) || tempRect2.Contains(tempRect.X, tempRect.Y))
                            {
                                Game1.selectedIndexes.Add(i);
                                // Cycling with lights 0 and 3 under the click: with none selected
                                // the release gives [0, 3]; the next click, with several selected,
                                // stops at the first hit, [0]; then the remembered 0 sets
                                // PassedLastOne and the scan stops at [3]; then 3 is the last hit,
                                // nothing follows, and [0, 3] returns.
                                if (PassedLastOne)
                                {
                                    PassedNum = i;
                                    // Breaking ends the scan at this light; the earlier hits in
                                    // the list are discarded just below.
                                    break;
                                }
                                else if (i == OldSelectedIndex)
                                {
                                    PassedLastOne = true;
                                }
                            }
                        }
                        // When the scan stopped on a light, only that light stays selected;
                        // otherwise every hit remains.
                        if (PassedNum != -1)
                        {
                            Game1.selectedIndexes.Clear();

                            Game1.selectedIndexes.Add(PassedNum);
                        }
                    }

                    // S saves the level only while Space is up; with Space held, S moves the
                    // camera instead.
                    if (Input.IsKeyUp(Keys.Space))
                    {
                        if (Input.KeyPressed(Keys.S))
                        {
                            Save();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Draws the editor overlay from the same world points as Update computes; nothing appears
        /// unless debugging.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            if (debugging)
            {
                // While the right button is held the current selection box is drawn in translucent
                // red. The rectangle doubles as the source rectangle, so its size sets the drawn
                // size at scale 1.
                if (Input.MouseRightButtonDown)
                {
                    Vector2 newEnd = new Vector2((int)(Game1.Camera.Center.X + (Input.MousePosition.X - 640) / Game1.Camera.Zoom), (int)(Game1.Camera.Center.Y + (Input.MousePosition.Y - 360) / Game1.Camera.Zoom));
                    int x, y, w;
                    int h = 0;
                    x = (int)selectingRectStart.X;
                    y = (int)selectingRectStart.Y;
                    w = (int)((int)newEnd.X - selectingRectStart.X);
                    h = (int)((int)newEnd.Y - selectingRectStart.Y);
                    if (w < 0) { w *= -1; x -= w; }
                    if (h < 0) { h *= -1; y -= h; }
                    Rectangle tempRect = new Rectangle(x, y, w, h);
                    spriteBatch.Draw(Game1.square, new Vector2(x, y), tempRect, new Color(255, 0, 0, 150), 0f, Vector2.Zero, 1f, SpriteEffects.None, 100.0001f);
                }
                if (debugging)
                {
                    // Cursor marker position: snapped to 4, then to 64 with Shift. Truncations
                    // toward zero compose, so this lands on the same point as placement's
                    // 64-then-4 order for a single light.
                    Vector2 newSpot = new Vector2((int)(Game1.Camera.Center.X + (Input.MousePosition.X - 640) / Game1.Camera.Zoom), (int)(Game1.Camera.Center.Y + (Input.MousePosition.Y - 360) / Game1.Camera.Zoom));
                    newSpot.X = (int)(newSpot.X / 4) * 4;
                    newSpot.Y = (int)(newSpot.Y / 4) * 4;
                    int newX = (int)newSpot.X;
                    int newY = (int)newSpot.Y;
                    if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
                    {
                        newX = (newX / 64) * 64;
                        newY = (newY / 64) * 64;
                        newSpot.X = newX;
                        newSpot.Y = newY;
                    }
                    // Two bars from the same point, 4x20 downward and 20x4 rightward, form an L
                    // whose corner is where a click would place a single light.
                    spriteBatch.Draw(Game1.square, newSpot, new Rectangle(0, 0, 4, 20), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 101f);
                    spriteBatch.Draw(Game1.square, newSpot, new Rectangle(0, 0, 20, 4), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 102f);

                    // The preview shows only while no box is being dragged and nothing is
                    // selected, the same condition under which a left press places.
                    if (!Input.MouseRightButtonDown && Game1.selectedIndexes.Count == 0)
                    {
                        if (Game1.pasteLights.Count > 0)
                        {
                            foreach (Light item in Game1.pasteLights)
                            {
                                // Each buffered light is drawn at the snapped cursor plus its
                                // stored offset.
                                item.Draw(spriteBatch, newSpot + item.position);
                            }
                        }
                        else
                        {
                            // With no paste buffer, the current type's template is drawn at the
                            // marker.
                            LightTypes.cursorTarget.Draw(spriteBatch, newSpot);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Rewrites the Lights object group of Maps/&lt;level name&gt;.tmx from
        /// Game1.CurrentLevel.Lights and appends a DarkLevelController object holding the darkness
        /// settings. The map file is loaded and saved whole, and only that group is rebuilt.
        /// </summary>
        public void Save()
        {
            // Two copies of the name get the same treatment: one is the load path and the other
            // the save path.
            string Fullpath = Game1.CurrentLevel.Name;
            string Fullpath2 = Game1.CurrentLevel.Name;
            // Adds the .tmx extension when the name lacks it; an empty name thus becomes just
            // ".tmx", which the next check refuses, so nothing is saved.
            if (!Fullpath.Contains(".tmx"))
                Fullpath += ".tmx";

            if (!Fullpath2.Contains(".tmx"))
                Fullpath2 += ".tmx";

            if (Fullpath != "" && Fullpath != ".tmx")
            {
                System.Xml.XmlDocument d2 = new System.Xml.XmlDocument();
                // With no resolver set, external references in the map are not fetched while
                // loading.
                d2.XmlResolver = null;
                d2.Load("Maps/" + Fullpath2);

                // ChildNodes[1] is taken as the map element, which assumes node 0 is the XML
                // declaration; the group must carry its name as its first attribute.
                for (int i = 0; i < d2.ChildNodes[1].ChildNodes.Count; i++)
                {
                    if (d2.ChildNodes[1].ChildNodes[i].Name == "objectgroup" && d2.ChildNodes[1].ChildNodes[i].Attributes[0].Value == "Lights")
                    {
                        // All of the group's children are removed and rebuilt, so lights deleted
                        // in the editor disappear from the file.
                        while (d2.ChildNodes[1].ChildNodes[i].FirstChild != null)
                        {
                            d2.ChildNodes[1].ChildNodes[i].RemoveChild(d2.ChildNodes[1].ChildNodes[i].FirstChild);
                        }

                        foreach (Light item in Game1.CurrentLevel.Lights)
                        {
                            // Lights whose saveToMap is false are left out of the file.
                            if (item.saveToMap)
                            {
                                System.Xml.XmlElement tempObject = d2.CreateElement("object");
                                System.Xml.XmlAttribute name = d2.CreateAttribute("name");
                                System.Xml.XmlAttribute x = d2.CreateAttribute("x");
                                System.Xml.XmlAttribute y = d2.CreateAttribute("y");
                                System.Xml.XmlAttribute width = d2.CreateAttribute("width");
                                System.Xml.XmlAttribute height = d2.CreateAttribute("height");
                                name.Value = item.name;
                                // Stored coordinates are world pixels divided by 4, since the
                                // halving and doubling cancel; for example a position of 128 is
                                // written as 32.
                                x.Value = (item.position.X / 2f * 2f / 4f).ToString();
                                y.Value = (item.position.Y / 2f * 2f / 4f).ToString();
                                width.Value = item.width.ToString();
                                height.Value = item.height.ToString();
                                tempObject.Attributes.Append(name);
                                tempObject.Attributes.Append(x);
                                tempObject.Attributes.Append(y);
                                tempObject.Attributes.Append(width);
                                tempObject.Attributes.Append(height);
                                // Without saveVariables only name, position and size are written
                                // for the light.
                                if (item.saveVariables)
                                {
                                    System.Xml.XmlElement tempProperties = d2.CreateElement("properties");

                                    // Each property is written only when it differs from the value
                                    // compared here, which keeps objects short; saveVariables
                                    // itself is written unconditionally at the end.
                                    if (item.colour.R != (byte)255)
                                        tempProperties.AppendChild(createObjectProperty(d2, "colorR", item.colour.R.ToString()));
                                    if (item.colour.G != (byte)255)
                                        tempProperties.AppendChild(createObjectProperty(d2, "colorG", item.colour.G.ToString()));
                                    if (item.colour.B != (byte)255)
                                        tempProperties.AppendChild(createObjectProperty(d2, "colorB", item.colour.B.ToString()));
                                    // pauseOn and pauseOff are compared with 1000, while the
                                    // editor's period key sets them to 0, so a reset pause is
                                    // written out.
                                    if (item.pauseOn != 1000)
                                        tempProperties.AppendChild(createObjectProperty(d2, "pauseOn", item.pauseOn.ToString()));
                                    if (item.pauseOff != 1000)
                                        tempProperties.AppendChild(createObjectProperty(d2, "pauseOff", item.pauseOff.ToString()));
                                    // Fade speeds are compared with 0.5, while the editor's period
                                    // key sets them to 1, so a reset value is written out.
                                    if (item.fadeInSpeed != .5f)
                                        tempProperties.AppendChild(createObjectProperty(d2, "fadeInSpeed", item.fadeInSpeed.ToString()));
                                    if (item.fadeOutSpeed != .5f)
                                        tempProperties.AppendChild(createObjectProperty(d2, "fadeOutSpeed", item.fadeOutSpeed.ToString()));
                                    if (item.minOpacity != 255)
                                        tempProperties.AppendChild(createObjectProperty(d2, "minOpacity", item.minOpacity.ToString()));
                                    if (item.maxOpacity != 255)
                                        tempProperties.AppendChild(createObjectProperty(d2, "maxOpacity", item.maxOpacity.ToString()));
                                    if (item.doesRotate)
                                        tempProperties.AppendChild(createObjectProperty(d2, "doesRotate", item.doesRotate.ToString()));
                                    if (item.flickerPercent != 0)
                                        tempProperties.AppendChild(createObjectProperty(d2, "flickerPercent", item.flickerPercent.ToString()));
                                    if (item.flipHorizontally)
                                        tempProperties.AppendChild(createObjectProperty(d2, "flipHorizontally", item.flipHorizontally.ToString()));
                                    if (item.flipVertically)
                                        tempProperties.AppendChild(createObjectProperty(d2, "flipVertically", item.flipVertically.ToString()));
                                    if (item.fps != 0)
                                        tempProperties.AppendChild(createObjectProperty(d2, "fps", item.fps.ToString()));
                                    if (item.startFrame != 0)
                                        tempProperties.AppendChild(createObjectProperty(d2, "startFrame", item.startFrame.ToString()));
                                    if (item.startRandom)
                                        tempProperties.AppendChild(createObjectProperty(d2, "startRandom", item.startRandom.ToString()));
                                    if (item.pingPong)
                                        tempProperties.AppendChild(createObjectProperty(d2, "pingPong", item.pingPong.ToString()));
                                    if (item.rotation != 0f)
                                        tempProperties.AppendChild(createObjectProperty(d2, "rotation", item.rotation.ToString()));
                                    if (item.rotationSpeed != 0f)
                                        tempProperties.AppendChild(createObjectProperty(d2, "rotationSpeed", item.rotationSpeed.ToString()));
                                    if (item.totalFrames != 0)
                                        tempProperties.AppendChild(createObjectProperty(d2, "totalFrames", item.totalFrames.ToString()));
                                    // frameOrder is joined with commas and written only when it
                                    // holds more than one entry.
                                    if (item.frameOrder.Length > 1)
                                        tempProperties.AppendChild(createObjectProperty(d2, "frameOrder", string.Join(",", item.frameOrder)));
                                    if (item.opacity != 255f)
                                        tempProperties.AppendChild(createObjectProperty(d2, "opacity", item.opacity.ToString()));
                                    if (item.intensity != 1)
                                        tempProperties.AppendChild(createObjectProperty(d2, "intensity", item.intensity.ToString()));
                                    // scale and scaleY are compared with 4.
                                    if (item.scale != 4f)
                                        tempProperties.AppendChild(createObjectProperty(d2, "scale", item.scale.ToString()));
                                    if (item.scaleY != 4f)
                                        tempProperties.AppendChild(createObjectProperty(d2, "scaleY", item.scaleY.ToString()));
                                    // Written every time the property block exists, so the block
                                    // is never empty.
                                    tempProperties.AppendChild(createObjectProperty(d2, "saveVariables", item.saveVariables.ToString()));
                                    tempObject.AppendChild(tempProperties);
                                }
                                d2.ChildNodes[1].ChildNodes[i].AppendChild(tempObject);
                            }
                        }

                        {
                            // After the lights, one controller object at (-16, -16) records
                            // Game1.Dark_Level and Game1.Darkness_Alpha, the latter under the name
                            // Darkness_Level.
                            System.Xml.XmlElement tempObject = d2.CreateElement("object");
                            {
                                System.Xml.XmlAttribute name2 = d2.CreateAttribute("name");
                                {
                                    System.Xml.XmlAttribute x2 = d2.CreateAttribute("x");
                                    {
                                        System.Xml.XmlAttribute y2 = d2.CreateAttribute("y");
                                        {
                                            System.Xml.XmlAttribute width2 = d2.CreateAttribute("width");
                                            {
                                                System.Xml.XmlAttribute height2 = d2.CreateAttribute("height");
                                                name2.Value = "DarkLevelController";
                                                x2.Value = "-16";
                                                y2.Value = "-16";
                                                width2.Value = "8";
                                                height2.Value = "8";
                                                tempObject.Attributes.Append(name2);
                                                tempObject.Attributes.Append(x2);
                                                tempObject.Attributes.Append(y2);
                                                tempObject.Attributes.Append(width2);
                                                tempObject.Attributes.Append(height2);
                                                {
                                                    System.Xml.XmlElement tempProperties = d2.CreateElement("properties");
                                                    {
                                                        tempProperties.AppendChild(createObjectProperty(d2, "Dark_Level", Game1.Dark_Level.ToString()));
                                                        tempProperties.AppendChild(createObjectProperty(d2, "Darkness_Level", Game1.Darkness_Alpha.ToString()));
                                                        tempObject.AppendChild(tempProperties);
                                                        d2.ChildNodes[1].ChildNodes[i].AppendChild(tempObject);
                                                        // Leaves the group search, so only the first Lights
                                                        // group is rewritten.
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // The save runs even when no Lights group was found; in that case no light data in
                // the file is changed.
                d2.Save("Maps/" + Fullpath);
                // The level name takes the extension, so later saves use the same path.
                Game1.CurrentLevel.Name = Fullpath;
            }
        }
        /// <summary>
        /// Writes one light as a type entry in Maps/LightTypes.xml, replacing the first entry with
        /// the same name. Nothing is written unless the root's first child is the Lights object
        /// group.
        /// </summary>
        void SaveTile(Light TEL)
        {
            System.Xml.XmlDocument d2 = new System.Xml.XmlDocument();
            d2.XmlResolver = null;
            d2.Load("Maps/LightTypes.xml");

            if (d2.ChildNodes[1].ChildNodes[0].Name == "objectgroup" && d2.ChildNodes[1].ChildNodes[0].Attributes[0].Value == "Lights")
            {
                for (int i = 0; i < d2.ChildNodes[1].ChildNodes[0].ChildNodes.Count; i++)
                {
                    // Matches on the first attribute, which the writer below makes the name. Only
                    // the first match is removed, and the new entry is appended at the end, so a
                    // replaced type moves to the end of the group.
                    if (d2.ChildNodes[1].ChildNodes[0].ChildNodes[i].Attributes[0].Value.ToString() == TEL.name)
                    {
                        d2.ChildNodes[1].ChildNodes[0].RemoveChild(d2.ChildNodes[1].ChildNodes[0].ChildNodes[i]);
                        break;
                    }
                }

                System.Xml.XmlElement tempObject = d2.CreateElement("object");
                System.Xml.XmlAttribute name = d2.CreateAttribute("name");
                System.Xml.XmlAttribute x = d2.CreateAttribute("x");
                System.Xml.XmlAttribute y = d2.CreateAttribute("y");
                System.Xml.XmlAttribute width = d2.CreateAttribute("width");
                System.Xml.XmlAttribute height = d2.CreateAttribute("height");
                name.Value = TEL.name;
                // Position is saved in the same divided-by-4 units as Save uses.
                x.Value = (((TEL.position.X / 2f) * 2f) / 4f).ToString();
                y.Value = (((TEL.position.Y / 2f) * 2f) / 4f).ToString();
                width.Value = TEL.width.ToString();
                height.Value = TEL.height.ToString();
                tempObject.Attributes.Append(name);
                tempObject.Attributes.Append(x);
                tempObject.Attributes.Append(y);
                tempObject.Attributes.Append(width);
                tempObject.Attributes.Append(height);

                // Unlike Save, the properties are written whatever saveVariables holds, and
                // saveVariables itself is not written; the comparison values are the same.
                System.Xml.XmlElement tempProperties = d2.CreateElement("properties");
                {
                    if (TEL.colour.R != (byte)255)
                        tempProperties.AppendChild(createObjectProperty(d2, "colorR", TEL.colour.R.ToString()));
                    if (TEL.colour.G != (byte)255)
                        tempProperties.AppendChild(createObjectProperty(d2, "colorG", TEL.colour.G.ToString()));
                    if (TEL.colour.B != (byte)255)
                        tempProperties.AppendChild(createObjectProperty(d2, "colorB", TEL.colour.B.ToString()));
                    if (TEL.pauseOn != 1000)
                        tempProperties.AppendChild(createObjectProperty(d2, "pauseOn", TEL.pauseOn.ToString()));
                    if (TEL.pauseOff != 1000)
                        tempProperties.AppendChild(createObjectProperty(d2, "pauseOff", TEL.pauseOff.ToString()));
                    if (TEL.fadeInSpeed != .5f)
                        tempProperties.AppendChild(createObjectProperty(d2, "fadeInSpeed", TEL.fadeInSpeed.ToString()));
                    if (TEL.fadeOutSpeed != .5f)
                        tempProperties.AppendChild(createObjectProperty(d2, "fadeOutSpeed", TEL.fadeOutSpeed.ToString()));
                    if (TEL.minOpacity != 255)
                        tempProperties.AppendChild(createObjectProperty(d2, "minOpacity", TEL.minOpacity.ToString()));
                    if (TEL.maxOpacity != 255)
                        tempProperties.AppendChild(createObjectProperty(d2, "maxOpacity", TEL.maxOpacity.ToString()));
                    if (TEL.doesRotate)
                        tempProperties.AppendChild(createObjectProperty(d2, "doesRotate", TEL.doesRotate.ToString()));
                    if (TEL.flickerPercent != 0)
                        tempProperties.AppendChild(createObjectProperty(d2, "flickerPercent", TEL.flickerPercent.ToString()));
                    if (TEL.flipHorizontally)
                        tempProperties.AppendChild(createObjectProperty(d2, "flipHorizontally", TEL.flipHorizontally.ToString()));
                    if (TEL.flipVertically)
                        tempProperties.AppendChild(createObjectProperty(d2, "flipVertically", TEL.flipVertically.ToString()));
                    if (TEL.fps != 0)
                        tempProperties.AppendChild(createObjectProperty(d2, "fps", TEL.fps.ToString()));
                    if (TEL.startFrame != 0)
                        tempProperties.AppendChild(createObjectProperty(d2, "startFrame", TEL.startFrame.ToString()));
                    if (TEL.startRandom)
                        tempProperties.AppendChild(createObjectProperty(d2, "startRandom", TEL.startRandom.ToString()));
                    if (TEL.pingPong)
                        tempProperties.AppendChild(createObjectProperty(d2, "pingPong", TEL.pingPong.ToString()));
                    if (TEL.rotation != 0f)
                        tempProperties.AppendChild(createObjectProperty(d2, "rotation", TEL.rotation.ToString()));
                    if (TEL.rotationSpeed != 0f)
                        tempProperties.AppendChild(createObjectProperty(d2, "rotationSpeed", TEL.rotationSpeed.ToString()));
                    if (TEL.totalFrames != 0)
                        tempProperties.AppendChild(createObjectProperty(d2, "totalFrames", TEL.totalFrames.ToString()));
                    if (TEL.frameOrder.Length > 1)
                        tempProperties.AppendChild(createObjectProperty(d2, "frameOrder", string.Join(",", TEL.frameOrder)));
                    if (TEL.opacity != 255f)
                        tempProperties.AppendChild(createObjectProperty(d2, "opacity", TEL.opacity.ToString()));
                    if (TEL.intensity != 1)
                        tempProperties.AppendChild(createObjectProperty(d2, "intensity", TEL.intensity.ToString()));
                    if (TEL.scale != 4f)
                        tempProperties.AppendChild(createObjectProperty(d2, "scale", TEL.scale.ToString()));
                    if (TEL.scaleY != 4f)
                        tempProperties.AppendChild(createObjectProperty(d2, "scaleY", TEL.scaleY.ToString()));
                }
                tempObject.AppendChild(tempProperties);
                // Appended as the last child of the Lights group.
                d2.ChildNodes[1].ChildNodes[0].AppendChild(tempObject);

                Console.WriteLine("light added to - LightTypes.xml");
                // The file is overwritten in place with the updated group.
                d2.Save("Maps/LightTypes.xml");
            }
        }
        /// <summary>
        /// Builds an unattached property element with name and value attributes for the given
        /// document; callers append it to a properties element.
        /// </summary>
        private System.Xml.XmlElement createObjectProperty(System.Xml.XmlDocument xDoc, string name, string value)
        {
            System.Xml.XmlElement prop = xDoc.CreateElement("property");
            prop.SetAttribute("name", name);
            prop.SetAttribute("value", value);
            return prop;
        }
    }
}
