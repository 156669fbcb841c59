/*
 * Runs the level editor once per frame while debugging is set. It pins the camera to an
 * editor-held target and zoom, then turns keyboard and mouse input into changes to display
 * settings, the camera, the player's position, the chosen object type and Game1.CurrentLevel's
 * objects. Holding Space gives camera controls, holding D3 with nothing selected gives a type
 * menu, and otherwise the editing branch runs. There, each selected object is edited through one
 * long else-if chain keyed on key and type, where the first match wins. With nothing selected,
 * left clicks place, paste or draw objects; right clicks select, and S saves.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using System;
using System.Collections.Generic;
using System.Linq;


namespace BlossomTales2
{
    public partial class ObjectsEditor
    {
        /// <summary>
        /// Reads the Input state and never returns a value; all of its effects land on this class's
        /// fields, on Game1 statics and on ObjectTypes. KeyPressed and IsKeyDown are mixed on
        /// purpose throughout: a binding that cycles or toggles a value uses a press so it advances
        /// one step, while a held letter key usually works as a modifier that arrow presses then
        /// act on.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            // Everything below is gated on this flag. The Door Y binding further down sets
            // Game1.objectEditor.debugging to false just before it swaps in another level.
            if (debugging)
            {
                // The camera is forced to debugCameraTarget and debugZoom on every call, so the
                // editor owns the view. Every mouse-to-world conversion below reads Game1.Camera
                // after this snap. A change to the target or zoom made later in the same call only
                // reaches the camera on the next call.
                Game1.Camera.Snap(debugCameraTarget, debugZoom);
                // The display and zone toggles only run while nothing is selected. The number keys
                // D4 to D8 are also waypoint bindings for a selected NPC_2 further down, so both
                // can't fire on one press.
                if (Game1.selectedIndexes.Count < 1)
                {
                    #region //display toggles
                    // D4 steps Game1.Show_Birds through 0, 1, 2, 3 and back to 0. From 3 the
                    // increment gives 4, which fails the bound and resets to 0. A value already
                    // above 3 also resets after one press.
                    if (Input.KeyPressed(Keys.D4))
                    {
                        Game1.Show_Birds++;
                        if (Game1.Show_Birds > 3) { Game1.Show_Birds = 0; }
                    }
                    // D5 cycles Show_Clouds over the same four values, 0 to 3, so four presses
                    // from 0 bring it back to 0.
                    if (Input.KeyPressed(Keys.D5))
                    {
                        Game1.Show_Clouds++;
                        if (Game1.Show_Clouds > 3) { Game1.Show_Clouds = 0; }
                    }
                    // D6 gives Show_Rain a longer loop of seven values, 0 to 6: a press at 6 gives
                    // 7, which wraps to 0.
                    if (Input.KeyPressed(Keys.D6))
                    {
                        Game1.Show_Rain++;
                        if (Game1.Show_Rain > 6) { Game1.Show_Rain = 0; }
                    }
                    // D7 cycles Show_Fog over 0 to 4, five values; a press at 4 yields 5 and
                    // resets to 0.
                    if (Input.KeyPressed(Keys.D7))
                    {
                        Game1.Show_Fog++;
                        if (Game1.Show_Fog > 4) { Game1.Show_Fog = 0; }
                    }
                    // D8 cycles Show_Beams over 0 to 3, the same four-step loop as the birds and
                    // clouds.
                    if (Input.KeyPressed(Keys.D8))
                    {
                        Game1.Show_Beams++;
                        if (Game1.Show_Beams > 3) { Game1.Show_Beams = 0; }
                    }
                    // D9 cycles Show_Butterflies over 0 to 3 in the same way.
                    if (Input.KeyPressed(Keys.D9))
                    {
                        Game1.Show_Butterflies++;
                        if (Game1.Show_Butterflies > 3) { Game1.Show_Butterflies = 0; }
                    }

                    // D0 flips Show_HUD on each press, so two presses restore the starting state.
                    if (Input.KeyPressed(Keys.D0))
                    {
                        if (Game1.Show_HUD) { Game1.Show_HUD = false; }
                        else { Game1.Show_HUD = true; }
                    }
                    if (Input.KeyPressed(Keys.NumPad1))
                    {
                        // NumPad1 advances the level's Zone by casting the enum to int and adding
                        // one. Once the sum passes 4, the code assigns Level.Zones.overworld
                        // directly instead of casting, so this path never stores a zone value
                        // above 4.
                        int k = (int)Game1.CurrentLevel.Zone; k++; if (k > 4) { Game1.CurrentLevel.Zone = Level.Zones.overworld; } else { Game1.CurrentLevel.Zone = (Level.Zones)k; }
                    }
                    #endregion
                }


                #region//SnapShot Command
                // This check sits outside the Space, D3 and selection branches. With Space up, it
                // therefore fires in the same call as any T binding of a selected object further
                // down.
                if (Input.KeyPressed(Keys.T))//"Snapshot". moves player to mouse position when you press T
                {
                    // 640 and 360 are half of a 1280x720 view. Divided by the zoom and subtracted
                    // from the camera center they give the world position of the screen's top-left
                    // corner, and the mouse offset, also divided by the zoom, is added to that.
                    // Example: center (2000, 1000) and mouse (100, 50) give world (1460, 690) at
                    // zoom 1 and (1730, 845) at zoom 2.
                    int SnapX = (int)((int)Game1.Camera.Center.X - 640 / Game1.Camera.Zoom + Input.MousePosition.X / Game1.Camera.Zoom);
                    // Screen Y maps to world Z here. The outer int cast truncates the float sum
                    // toward zero, so at zoom 2 a result of 845.5 becomes 845.
                    int SnapZ = (int)((int)Game1.Camera.Center.Y - 360 / Game1.Camera.Zoom + Input.MousePosition.Y / Game1.Camera.Zoom);
                    // Either Shift drops the point to the 64 grid first. Integer division
                    // truncates toward zero, so 1460 becomes 1408, while -70 becomes -64 rather
                    // than -128.
                    if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
                    {
                        SnapX = SnapX / 64 * 64;
                        SnapZ = SnapZ / 64 * 64;
                    }

                    // The 4 grid always applies. After a 64 snap the value is already a multiple
                    // of 4, so this only changes unshifted values: 1461 becomes 1460, and 690
                    // stays 690.
                    SnapX = SnapX / 4 * 4;
                    SnapZ = SnapZ / 4 * 4;
                    // Only the player's X and Z are written, from the screen's horizontal and
                    // vertical offsets; the player's Y is left as it was.
                    Game1.player.Position.X = SnapX;
                    Game1.player.Position.Z = SnapZ;
                }
                #endregion
                #region//camera debugger
                // While Space is down, only camera controls run. The type menu and the editing
                // branch are else-if alternatives to this one, so that call makes no object edits,
                // placement, selection or save. The display toggles and the T snapshot above still
                // run.
                if (Input.IsKeyDown(Keys.Space))//debugging camera
                {

                    // Slash restores originalCameraPosition and zoom 1 together, so one press
                    // undoes both panning and zooming. It is checked before the modifier keys, so
                    // it works whatever else is held.
                    if (Input.KeyPressed(Keys.OemQuestion))//reset camera
                    {
                        debugCameraTarget = originalCameraPosition;
                        debugZoom = 1f;
                    }

                    // With Control, Up and Down step debugZoom by 0.1 per press. Each check
                    // compares before adding, so the zoom stops rising once it is at or above 2
                    // and stops falling at or below 0.5. Float steps of 0.1 are inexact, so the
                    // end values land near those bounds rather than exactly on them. Control wins
                    // over Shift and Alt because of the else-if order.
                    if (Input.IsKeyDown(Keys.LeftControl) || Input.IsKeyDown(Keys.RightControl))//zoom
                    {
                        if (Input.KeyPressed(Keys.Up) && debugZoom < 2f)
                        {
                            debugZoom += 0.1f;
                        }
                        if (Input.KeyPressed(Keys.Down) && debugZoom > 0.5f)
                        {
                            debugZoom -= 0.1f;
                        }

                    }
                    else if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
                    {
                        // With Shift, W, S, A and D jump the target by one whole view per press:
                        // 720 vertically and 1280 horizontally. These are twice the 360 and 640
                        // half sizes used in the world-point formulas.
                        if (Input.KeyPressed(Keys.W))
                        {
                            debugCameraTarget.Y -= 720;
                        }
                        if (Input.KeyPressed(Keys.S))
                        {
                            debugCameraTarget.Y += 720;
                        }
                        if (Input.KeyPressed(Keys.A))
                        {
                            debugCameraTarget.X -= 1280;
                        }
                        if (Input.KeyPressed(Keys.D))
                        {
                            debugCameraTarget.X += 1280;
                        }
                    }
                    else if (Input.IsKeyDown(Keys.LeftAlt) || Input.IsKeyDown(Keys.D3))
                    {

                        // Left Alt, or D3, gives single 4-unit steps per press, matching the
                        // 4-unit grid the snapping code uses. D3 here doesn't open the type menu,
                        // because that branch is an else-if alternative to this Space branch.
                        // Shift wins over these keys when both are held.
                        if (Input.KeyPressed(Keys.W))
                        {
                            debugCameraTarget.Y -= 4;
                        }
                        if (Input.KeyPressed(Keys.S))
                        {
                            debugCameraTarget.Y += 4;
                        }
                        if (Input.KeyPressed(Keys.A))
                        {
                            debugCameraTarget.X -= 4;
                        }
                        if (Input.KeyPressed(Keys.D))
                        {
                            debugCameraTarget.X += 4;
                        }
                    }
                    else
                    {
                        // With no modifier, the target moves 12 units on every call while a key is
                        // down. WASD and the arrow keys are separate ifs, so W with Up moves 24
                        // per call, and W with S cancel out. The arrows here never move selected
                        // objects, since editing is skipped while Space is down.
                        if (Input.IsKeyDown(Keys.W))
                        {
                            debugCameraTarget.Y -= 4 * 3;
                        }
                        if (Input.IsKeyDown(Keys.S))
                        {
                            debugCameraTarget.Y += 4 * 3;
                        }
                        if (Input.IsKeyDown(Keys.A))
                        {
                            debugCameraTarget.X -= 4 * 3;
                        }
                        if (Input.IsKeyDown(Keys.D))
                        {
                            debugCameraTarget.X += 4 * 3;
                        }
                        if (Input.IsKeyDown(Keys.Up))
                        {
                            debugCameraTarget.Y -= 4 * 3;
                        }
                        if (Input.IsKeyDown(Keys.Down))
                        {
                            debugCameraTarget.Y += 4 * 3;
                        }
                        if (Input.IsKeyDown(Keys.Left))
                        {
                            debugCameraTarget.X -= 4 * 3;
                        }
                        if (Input.IsKeyDown(Keys.Right))
                        {
                            debugCameraTarget.X += 4 * 3;
                        }
                    }

                    

                    #region mouse control
                    // Left-mouse dragging pans the view, alongside whichever keyboard mode above
                    // applied in the same call.
                    if (Input.MouseLeftButtonPressed == true)
                    {
                        // The press only stores the anchor in lastClickPosition, so no movement
                        // happens on that call.
                        lastClickPosition = new Vector2(Input.MousePosition.X, Input.MousePosition.Y);
                    }
                    else if (Input.MouseLeftButtonDown == true)
                    {
                        // The target moves by the screen-pixel distance from the anchor, opposite
                        // to the mouse motion. Anchor (500, 300) with mouse (520, 290) adds (-20,
                        // 10). The delta isn't divided by zoom, so at zoom 2 the scene slides on
                        // screen twice as far as the cursor moved.
                        debugCameraTarget += lastClickPosition - new Vector2(Input.MousePosition.X, Input.MousePosition.Y);
                        // The anchor then follows the mouse, so each call applies only the
                        // movement since the previous one rather than the total since the press.
                        lastClickPosition = new Vector2(Input.MousePosition.X, Input.MousePosition.Y);
                    }
                    else if (Input.MouseLeftButtonReleased == true)
                    {
                        // On release, both axes go to a multiple of 4 by adding 4 and truncating.
                        // For positive values, 1001 becomes 1004 and 1004 becomes 1008. The result
                        // lines the view up with the 4-unit grid.
                        debugCameraTarget.X = ((int)debugCameraTarget.X + 4) / 4 * 4;
                        debugCameraTarget.Y = ((int)debugCameraTarget.Y + 4) / 4 * 4;
                    }
                    #endregion
                }
                #endregion
                #region//ObjectTypes Menu Editor
                else if (Input.IsKeyDown(Keys.D3) && Game1.selectedIndexes.Count < 1)
                {
                    // In the menu branch, a left click between screen Y 105 and 605, both
                    // exclusive, picks a type cell. Rows are 25 pixels tall, so only rows 0 to 19
                    // can be hit.
                    if (Input.MouseLeftButtonPressed == true && Input.MousePosition.Y > 105 && Input.MousePosition.Y < 605)
                    {
                        int scrollTemp = -1;
                        // Row from the click height: Y 180 gives (180 - 105) / 25 = 3, and Y 604
                        // gives 19.
                        scrollTemp = (Input.MousePosition.Y - 105) / 25;
                        // Between X 240 and 1040 the area splits into four 200-pixel columns of 20
                        // types each: below 440 adds 0, below 640 adds 20, below 840 adds 40, and
                        // the rest adds 60. Outside that span the offset stays 0. Example: (650,
                        // 180) gives row 3 plus 40, which is index 43.
                        if (Input.MousePosition.X > 240 && Input.MousePosition.X < 1040)
                        {
                            if (Input.MousePosition.X >= 440)
                            {
                                if (Input.MousePosition.X < 640)
                                { scrollTemp += 20; }
                                else if (Input.MousePosition.X < 840)
                                { scrollTemp += 40; }
                                else
                                { scrollTemp += 60; }
                            }
                        }

                        // Cells past the end of ObjectTypes.objecttypes are ignored, so a shorter
                        // list leaves the later cells inert instead of indexing out of range.
                        if (scrollTemp < ObjectTypes.objecttypes.Length && scrollTemp > -1)
                        {
                            // scrollNum is kept in step with the clicked cell, so wheel or bracket
                            // stepping in placement mode continues from the chosen type.
                            // cursorTarget becomes a fresh template from ObjectTypes.ReturnTile
                            // for that entry.
                            scrollNum = scrollTemp;
                            ObjectTypes.cursorTarget = ObjectTypes.ReturnTile(ObjectTypes.objecttypes[scrollTemp]);
                        }
                    }
                }
                else
                #endregion
                #region//What objects do when selected
                {
                    // This is the editing branch. A press of plus or C empties Game1.pasteLights.
                    // Plus and C also drive the copy of selected objects further down, so one
                    // press can clear the lights and refill pasteObjects.
                    if (Game1.pasteLights.Count > 0)
                    {
                        if (Input.KeyPressed(Keys.OemPlus) || Input.KeyPressed(Keys.C))
                        {
                            Game1.pasteLights.Clear();
                        }
                    }
                    // With a selection, subSelectedIndex sets the mode. At -1, the key bindings
                    // apply to every selected object. Any other value is a position within
                    // selectedIndexes, used to step through the selection and delete one object at
                    // a time.
                    if (Game1.selectedIndexes.Count > 0)
                    {


                        if (Game1.subSelectedIndex == -1)
                        {
                            // J switches to single-object mode at the first selected entry. The
                            // else keeps the per-object bindings from also acting on that press.
                            if (Input.KeyPressed(Keys.J)) { Game1.subSelectedIndex = 0; }
                            else
                            {
                                #region//object selections movement control
                                // The outer loop runs over level objects and the inner over
                                // selected indexes, so the bindings run once for each selection
                                // entry equal to i, in level order. An index listed twice in
                                // selectedIndexes would get the same edit twice in one call.
                                for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                                {
                                    for (int j = 0; j < Game1.selectedIndexes.Count; j++)
                                    {
                                        // Everything below is one if/else-if sequence per object,
                                        // so only the first condition matching both key and type
                                        // runs. A held letter key for that type therefore stops
                                        // the plain arrow moves and Q resizing at the end of the
                                        // chain. Arrows move an object only when nothing earlier
                                        // matched.
                                        if (i == Game1.selectedIndexes[j])
                                        {
                                            // Holding N edits IDNumber on any type before any type
                                            // branch is tested. Up and Down step by 1, or by 5
                                            // with Left Shift only, and Left and Right step by 25.
                                            // Because it is first, N takes over the arrows for
                                            // every type while held.
                                            if (Input.IsKeyDown(Keys.N)) { int amnt = 1; if (Input.IsKeyDown(Keys.LeftShift)) { amnt = 5; } if (Input.KeyPressed(Keys.Up)) { Game1.CurrentLevel.LevelObjects[i].IDNumber += amnt; } if (Input.KeyPressed(Keys.Down)) { Game1.CurrentLevel.LevelObjects[i].IDNumber -= amnt; } if (Input.KeyPressed(Keys.Left)) { Game1.CurrentLevel.LevelObjects[i].IDNumber -= 25; } if (Input.KeyPressed(Keys.Right)) { Game1.CurrentLevel.LevelObjects[i].IDNumber += 25; } }
                                            else if ((Input.KeyPressed(Keys.E)) && Game1.CurrentLevel.LevelObjects[i] is BombableWall)
                                            {
                                                // For a BombableWall, E steps Velocity.X through 0,
                                                // 1, 2 and 3, then back to 0.
                                                Game1.CurrentLevel.LevelObjects[i].Velocity.X += 1f; if (Game1.CurrentLevel.LevelObjects[i].Velocity.X > 3f) { Game1.CurrentLevel.LevelObjects[i].Velocity.X = 0; }
                                            }
                                            else if (Input.KeyPressed(Keys.K) && Game1.CurrentLevel.LevelObjects[i] is Door)
                                            {

                                            }
                                            else if (Input.KeyPressed(Keys.W) && Game1.CurrentLevel.LevelObjects[i] is Door)
                                            {
                                                // For a Door, W steps Velocity.X through 1 to 4. A
                                                // press at 4 gives 5, which resets to 1, so a
                                                // starting 0 becomes 1 and is never revisited.
                                                Game1.CurrentLevel.LevelObjects[i].Velocity.X += 1f; if (Game1.CurrentLevel.LevelObjects[i].Velocity.X > 4f) { Game1.CurrentLevel.LevelObjects[i].Velocity.X = 1f; }
                                            }
                                            else if (Input.KeyPressed(Keys.E) && Game1.CurrentLevel.LevelObjects[i] is Door)
                                            {
                                                // For a Door, E steps Velocity.Y from 0 to 8 and
                                                // then back to 0, nine states in all.
                                                Game1.CurrentLevel.LevelObjects[i].Velocity.Y += 1f; if (Game1.CurrentLevel.LevelObjects[i].Velocity.Y > 8f) { Game1.CurrentLevel.LevelObjects[i].Velocity.Y = 0; }
                                            }
                                            else if (Input.KeyPressed(Keys.Y) && Game1.CurrentLevel.LevelObjects[i] is Door)
                                            {
                                                // For a Door, Y leaves editing and loads the level
                                                // named by the door's nextLevelName. The flag is
                                                // cleared first; a new Level is then built from that
                                                // name and assigned to Game1.CurrentLevel.
                                                Game1.objectEditor.debugging = false;
                                                Game1.CurrentLevel = new Level(((Door)Game1.CurrentLevel.LevelObjects[i]).nextLevelName);
                                            }
                                            else
                                            {
                                                #region//pickupables
                                                // For PickUpableGeneric and DragableGeneric, holding
                                                // M lets Up and Down change Row by 1, or by 5 with
                                                // Left Shift.
                                                if (Input.IsKeyDown(Keys.M) && (Game1.CurrentLevel.LevelObjects[i] is PickUpableGeneric || Game1.CurrentLevel.LevelObjects[i] is DragableGeneric))
                                                {
                                                    int amnt = 1; if (Input.IsKeyDown(Keys.LeftShift)) { amnt = 5; }
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { Game1.CurrentLevel.LevelObjects[i].Row += amnt; }
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { Game1.CurrentLevel.LevelObjects[i].Row -= amnt; }
                                                }
                                                else if (Input.IsKeyDown(Keys.W) && (Game1.CurrentLevel.LevelObjects[i] is PickUpableGeneric || Game1.CurrentLevel.LevelObjects[i] is DragableGeneric))
                                                {
                                                    // Holding W nudges Center by 1 per press. Here Up
                                                    // adds to Center.Y and Down subtracts, the reverse
                                                    // of the camera and position keys, where Up lowers
                                                    // the value.
                                                    if (Input.KeyPressed(Keys.Right))
                                                    { Game1.CurrentLevel.LevelObjects[i].Center.X += 1; }
                                                    if (Input.KeyPressed(Keys.Left))
                                                    { Game1.CurrentLevel.LevelObjects[i].Center.X -= 1; }
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { Game1.CurrentLevel.LevelObjects[i].Center.Y += 1; }
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { Game1.CurrentLevel.LevelObjects[i].Center.Y -= 1; }
                                                }
                                                else if (Input.KeyPressed(Keys.E) && (Game1.CurrentLevel.LevelObjects[i] is PickUpableGeneric || Game1.CurrentLevel.LevelObjects[i] is DragableGeneric))
                                                {
                                                    // For these two types, E flips Breakable. Breakable
                                                    // is one of the fields the copy step carries over.
                                                    if (Game1.CurrentLevel.LevelObjects[i].Breakable) { Game1.CurrentLevel.LevelObjects[i].Breakable = false; } else { Game1.CurrentLevel.LevelObjects[i].Breakable = true; }
                                                }
                                                else if (Input.IsKeyDown(Keys.R) && (Game1.CurrentLevel.LevelObjects[i] is PickUpableGeneric || Game1.CurrentLevel.LevelObjects[i] is DragableGeneric))
                                                {
                                                    // Holding R edits Health. Period sets it to 3, Up
                                                    // and Down step by 1, and Right and Left step by 50.
                                                    // Each check is a separate if, so period and Up in
                                                    // one call give 4.
                                                    if (Input.KeyPressed(Keys.OemPeriod))
                                                    { Game1.CurrentLevel.LevelObjects[i].Health = 3; }
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { Game1.CurrentLevel.LevelObjects[i].Health += 1; }
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { Game1.CurrentLevel.LevelObjects[i].Health -= 1; }
                                                    if (Input.KeyPressed(Keys.Right))
                                                    { Game1.CurrentLevel.LevelObjects[i].Health += 50; }
                                                    if (Input.KeyPressed(Keys.Left))
                                                    { Game1.CurrentLevel.LevelObjects[i].Health -= 50; }
                                                }
                                                else if (Input.KeyPressed(Keys.T) && Game1.CurrentLevel.LevelObjects[i] is PickUpableGeneric)
                                                {
                                                    // T flips permanent, for PickUpableGeneric only; a
                                                    // DragableGeneric falls through to the later
                                                    // branches.
                                                    if (((PickUpableGeneric)Game1.CurrentLevel.LevelObjects[i]).permanent) { ((PickUpableGeneric)Game1.CurrentLevel.LevelObjects[i]).permanent = false; } else { ((PickUpableGeneric)Game1.CurrentLevel.LevelObjects[i]).permanent = true; }
                                                }
                                                else if (Input.KeyPressed(Keys.G) && Game1.CurrentLevel.LevelObjects[i] is PickUpableGeneric)
                                                {
                                                    ((PickUpableGeneric)Game1.CurrentLevel.LevelObjects[i]).dropSpecific += 1;
                                                    // G toggles dropSpecific between 0 and 1: 0 becomes
                                                    // 1, and 1 becomes 2, which resets to 0.
                                                    if (((PickUpableGeneric)Game1.CurrentLevel.LevelObjects[i]).dropSpecific > 1) { ((PickUpableGeneric)Game1.CurrentLevel.LevelObjects[i]).dropSpecific = 0; }
                                                }
                                                #endregion
                                                #region//cameraOverride
                                                else if (Input.IsKeyDown(Keys.W) && Game1.CurrentLevel.LevelObjects[i] is CameraOverrider)
                                                {
                                                    // For a CameraOverrider, holding W moves
                                                    // overridePosition by 4 per arrow press, or 64 with
                                                    // either Shift, with Up lowering Y. The 64 step
                                                    // matches the large grid used by the snapping code.
                                                    int amnt = 4; if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift)) { amnt = 64; }
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { ((CameraOverrider)Game1.CurrentLevel.LevelObjects[i]).overridePosition.Y -= amnt; }
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { ((CameraOverrider)Game1.CurrentLevel.LevelObjects[i]).overridePosition.Y += amnt; }
                                                    if (Input.KeyPressed(Keys.Left))
                                                    { ((CameraOverrider)Game1.CurrentLevel.LevelObjects[i]).overridePosition.X -= amnt; }
                                                    if (Input.KeyPressed(Keys.Right))
                                                    { ((CameraOverrider)Game1.CurrentLevel.LevelObjects[i]).overridePosition.X += amnt; }
                                                }
                                                else if (Input.IsKeyDown(Keys.R) && Game1.CurrentLevel.LevelObjects[i] is CameraOverrider)
                                                {
                                                    // Holding R steps overrideZoom by 0.1 per Up or Down
                                                    // press. Unlike the editor's own debugZoom, this
                                                    // value has no bounds.
                                                    float amnt = .1f; 
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { ((CameraOverrider)Game1.CurrentLevel.LevelObjects[i]).overrideZoom += amnt; }
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { ((CameraOverrider)Game1.CurrentLevel.LevelObjects[i]).overrideZoom -= amnt; }
                                                }
                                                else if (Input.IsKeyDown(Keys.T) && Game1.CurrentLevel.LevelObjects[i] is CameraOverrider)
                                                {
                                                    // Holding T steps overrideROC by 0.001, or by 0.01
                                                    // with either Shift.
                                                    float amnt = 0.001f; if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift)) { amnt = 0.01f; }
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { ((CameraOverrider)Game1.CurrentLevel.LevelObjects[i]).overrideROC += amnt; }
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { ((CameraOverrider)Game1.CurrentLevel.LevelObjects[i]).overrideROC -= amnt; }
                                                }
                                                else if (Input.IsKeyDown(Keys.O) && Game1.CurrentLevel.LevelObjects[i] is CameraOverrider)
                                                {
                                                    // Holding O steps overridePOC by the same 0.001 or
                                                    // 0.01 amounts.
                                                    float amnt = 0.001f; if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift)) { amnt = 0.01f; }
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { ((CameraOverrider)Game1.CurrentLevel.LevelObjects[i]).overridePOC += amnt; }
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { ((CameraOverrider)Game1.CurrentLevel.LevelObjects[i]).overridePOC -= amnt; }
                                                }

                                                else if (Input.KeyPressed(Keys.X) && Game1.CurrentLevel.LevelObjects[i] is CameraOverrider)
                                                {
                                                    // For a CameraOverrider, X flips followPlayerX.
                                                    if (((CameraOverrider)Game1.CurrentLevel.LevelObjects[i]).followPlayerX) { ((CameraOverrider)Game1.CurrentLevel.LevelObjects[i]).followPlayerX = false; }
                                                    else { ((CameraOverrider)Game1.CurrentLevel.LevelObjects[i]).followPlayerX = true; }
                                                }
                                                else if (Input.KeyPressed(Keys.Y) && Game1.CurrentLevel.LevelObjects[i] is CameraOverrider)
                                                {
                                                    // Y flips followPlayerY. The V, B, K and M bindings
                                                    // after it write the bounds on every call while
                                                    // held, from the camera center plus or minus 640 and
                                                    // 360 with no zoom factor. A center of (2000, 1000)
                                                    // gives minXPosition 1360 and maxYPosition 1360.
                                                    if (((CameraOverrider)Game1.CurrentLevel.LevelObjects[i]).followPlayerY) { ((CameraOverrider)Game1.CurrentLevel.LevelObjects[i]).followPlayerY = false; }
                                                    else { ((CameraOverrider)Game1.CurrentLevel.LevelObjects[i]).followPlayerY = true; }
                                                }
                                                else if (Input.IsKeyDown(Keys.V) && Game1.CurrentLevel.LevelObjects[i] is CameraOverrider)
                                                {
                                                    ((CameraOverrider)Game1.CurrentLevel.LevelObjects[i]).minXPosition = (int)Game1.Camera.Center.X - 640;
                                                }
                                                else if (Input.IsKeyDown(Keys.B) && Game1.CurrentLevel.LevelObjects[i] is CameraOverrider)
                                                {
                                                    ((CameraOverrider)Game1.CurrentLevel.LevelObjects[i]).minYPosition = (int)Game1.Camera.Center.Y - 360;
                                                }
                                                else if (Input.IsKeyDown(Keys.K) && Game1.CurrentLevel.LevelObjects[i] is CameraOverrider)
                                                {
                                                    ((CameraOverrider)Game1.CurrentLevel.LevelObjects[i]).maxXPosition = (int)Game1.Camera.Center.X + 640;
                                                }
                                                else if (Input.IsKeyDown(Keys.M) && Game1.CurrentLevel.LevelObjects[i] is CameraOverrider)
                                                {
                                                    ((CameraOverrider)Game1.CurrentLevel.LevelObjects[i]).maxYPosition = (int)Game1.Camera.Center.Y + 360;
                                                }
                                                #endregion
                                                #region//NPCs
                                                else if (Input.IsKeyDown(Keys.W) && Game1.CurrentLevel.LevelObjects[i] is NPC)
                                                {
                                                    // For an NPC, holding W moves wayPointPosition[0] by
                                                    // 4 per arrow press, or 64 with either Shift, with
                                                    // Up lowering Y.
                                                    int amnt = 4; if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift)) { amnt = 64; }
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { ((NPC)Game1.CurrentLevel.LevelObjects[i]).wayPointPosition[0].Y -= amnt; }
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { ((NPC)Game1.CurrentLevel.LevelObjects[i]).wayPointPosition[0].Y += amnt; }
                                                    if (Input.KeyPressed(Keys.Left))
                                                    { ((NPC)Game1.CurrentLevel.LevelObjects[i]).wayPointPosition[0].X -= amnt; }
                                                    if (Input.KeyPressed(Keys.Right))
                                                    { ((NPC)Game1.CurrentLevel.LevelObjects[i]).wayPointPosition[0].X += amnt; }
                                                }
                                                else if (Input.IsKeyDown(Keys.E) && Game1.CurrentLevel.LevelObjects[i] is NPC)
                                                {
                                                    // Holding E does the same for wayPointPosition[1],
                                                    // with the same step sizes.
                                                    int amnt = 4; if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift)) { amnt = 64; }
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { ((NPC)Game1.CurrentLevel.LevelObjects[i]).wayPointPosition[1].Y -= amnt; }
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { ((NPC)Game1.CurrentLevel.LevelObjects[i]).wayPointPosition[1].Y += amnt; }
                                                    if (Input.KeyPressed(Keys.Left))
                                                    { ((NPC)Game1.CurrentLevel.LevelObjects[i]).wayPointPosition[1].X -= amnt; }
                                                    if (Input.KeyPressed(Keys.Right))
                                                    { ((NPC)Game1.CurrentLevel.LevelObjects[i]).wayPointPosition[1].X += amnt; }
                                                }
                                                else if (Input.IsKeyDown(Keys.R) && Game1.CurrentLevel.LevelObjects[i] is NPC)
                                                {
                                                    // Holding R does the same for wayPointPosition[2].
                                                    // An NPC has three editable waypoints here, while
                                                    // NPC_2 has eight.
                                                    int amnt = 4; if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift)) { amnt = 64; }
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { ((NPC)Game1.CurrentLevel.LevelObjects[i]).wayPointPosition[2].Y -= amnt; }
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { ((NPC)Game1.CurrentLevel.LevelObjects[i]).wayPointPosition[2].Y += amnt; }
                                                    if (Input.KeyPressed(Keys.Left))
                                                    { ((NPC)Game1.CurrentLevel.LevelObjects[i]).wayPointPosition[2].X -= amnt; }
                                                    if (Input.KeyPressed(Keys.Right))
                                                    { ((NPC)Game1.CurrentLevel.LevelObjects[i]).wayPointPosition[2].X += amnt; }
                                                }
                                                else if (Input.IsKeyDown(Keys.I) && Game1.CurrentLevel.LevelObjects[i] is NPC)
                                                {

                                                    // Holding I, O or P steps wayPointAction[0], [1] or
                                                    // [2] by 1 per Up or Down. These have no wrap or
                                                    // bound, unlike the NPC_2 actions, which loop from 4
                                                    // back to -1.
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { ((NPC)Game1.CurrentLevel.LevelObjects[i]).wayPointAction[0] += 1; }
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { ((NPC)Game1.CurrentLevel.LevelObjects[i]).wayPointAction[0] -= 1; }
                                                }
                                                else if (Input.IsKeyDown(Keys.O) && Game1.CurrentLevel.LevelObjects[i] is NPC)
                                                {

                                                    if (Input.KeyPressed(Keys.Up))
                                                    { ((NPC)Game1.CurrentLevel.LevelObjects[i]).wayPointAction[1] += 1; }
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { ((NPC)Game1.CurrentLevel.LevelObjects[i]).wayPointAction[1] -= 1; }
                                                }
                                                else if (Input.IsKeyDown(Keys.P) && Game1.CurrentLevel.LevelObjects[i] is NPC)
                                                {

                                                    if (Input.KeyPressed(Keys.Up))
                                                    { ((NPC)Game1.CurrentLevel.LevelObjects[i]).wayPointAction[2] += 1; }
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { ((NPC)Game1.CurrentLevel.LevelObjects[i]).wayPointAction[2] -= 1; }
                                                }
                                                else if (Input.IsKeyDown(Keys.Y) && Game1.CurrentLevel.LevelObjects[i] is NPC)
                                                {
                                                    // Holding Y, Up flips xFirst[0], Right flips
                                                    // xFirst[1] and Down flips xFirst[2]. Left has no
                                                    // binding but still matches this branch, so it does
                                                    // nothing while Y is down instead of moving the NPC.
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { if (((NPC)Game1.CurrentLevel.LevelObjects[i]).xFirst[0]) { ((NPC)Game1.CurrentLevel.LevelObjects[i]).xFirst[0] = false; } else { ((NPC)Game1.CurrentLevel.LevelObjects[i]).xFirst[0] = true; } }
                                                    if (Input.KeyPressed(Keys.Right))
                                                    { if (((NPC)Game1.CurrentLevel.LevelObjects[i]).xFirst[1]) { ((NPC)Game1.CurrentLevel.LevelObjects[i]).xFirst[1] = false; } else { ((NPC)Game1.CurrentLevel.LevelObjects[i]).xFirst[1] = true; } }
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { if (((NPC)Game1.CurrentLevel.LevelObjects[i]).xFirst[2]) { ((NPC)Game1.CurrentLevel.LevelObjects[i]).xFirst[2] = false; } else { ((NPC)Game1.CurrentLevel.LevelObjects[i]).xFirst[2] = true; } }


                                                }
                                                else if (Input.IsKeyDown(Keys.A) && Game1.CurrentLevel.LevelObjects[i] is NPC)
                                                {
                                                    // Holding A moves linePointer by 1, or 10 with
                                                    // Shift, on Up and Down, and by 50 on Right and
                                                    // Left. Nothing here bounds it; the NPC_2 version
                                                    // clamps at -1.
                                                    int add = 1;
                                                    if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift)) { add = 10; }
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { ((NPC)Game1.CurrentLevel.LevelObjects[i]).linePointer += add; }
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { ((NPC)Game1.CurrentLevel.LevelObjects[i]).linePointer -= add; }
                                                    if (Input.KeyPressed(Keys.Right))
                                                    { ((NPC)Game1.CurrentLevel.LevelObjects[i]).linePointer += 50; }
                                                    if (Input.KeyPressed(Keys.Left))
                                                    { ((NPC)Game1.CurrentLevel.LevelObjects[i]).linePointer -= 50; }

                                                }
                                                else if (Input.KeyPressed(Keys.B) && Game1.CurrentLevel.LevelObjects[i] is NPC)
                                                {
                                                    ((NPC)Game1.CurrentLevel.LevelObjects[i]).pattern += 1;
                                                    // For an NPC, B steps pattern through 0 to 4 and
                                                    // then back to 0.
                                                    if (((NPC)Game1.CurrentLevel.LevelObjects[i]).pattern > 4) { ((NPC)Game1.CurrentLevel.LevelObjects[i]).pattern = 0; }
                                                }
                                                else if (Input.KeyPressed(Keys.X) && Game1.CurrentLevel.LevelObjects[i] is NPC)
                                                {
                                                    ((NPC)Game1.CurrentLevel.LevelObjects[i]).FrameX = ((NPC)Game1.CurrentLevel.LevelObjects[i]).FrameX + 1;
                                                    // X steps FrameX between 1 and 2: 2 becomes 3, which
                                                    // resets to 1, and a starting 0 becomes 1.
                                                    if (((NPC)Game1.CurrentLevel.LevelObjects[i]).FrameX > 2) { ((NPC)Game1.CurrentLevel.LevelObjects[i]).FrameX = 1; }
                                                }
                                                else if (Input.IsKeyDown(Keys.G) && Game1.CurrentLevel.LevelObjects[i] is NPC)
                                                {
                                                    // Holding G changes travelDistance by 8 per arrow
                                                    // press, with Up subtracting from Y and Right adding
                                                    // to X.
                                                    if (Input.KeyPressed(Keys.Right))
                                                    { ((NPC)Game1.CurrentLevel.LevelObjects[i]).travelDistance.X += 8; }
                                                    if (Input.KeyPressed(Keys.Left))
                                                    { ((NPC)Game1.CurrentLevel.LevelObjects[i]).travelDistance.X -= 8; }
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { ((NPC)Game1.CurrentLevel.LevelObjects[i]).travelDistance.Y -= 8; }
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { ((NPC)Game1.CurrentLevel.LevelObjects[i]).travelDistance.Y += 8; }

                                                }

                                                else if (Input.IsKeyDown(Keys.H) && Game1.CurrentLevel.LevelObjects[i] is NPC)
                                                {
                                                    // Holding H changes Velocity by 0.5: Right and Left
                                                    // act on X, and Up and Down act on Z, with Up
                                                    // subtracting.
                                                    if (Input.KeyPressed(Keys.Right))
                                                    { ((NPC)Game1.CurrentLevel.LevelObjects[i]).Velocity.X += .5f; }
                                                    if (Input.KeyPressed(Keys.Left))
                                                    { ((NPC)Game1.CurrentLevel.LevelObjects[i]).Velocity.X -= .5f; }
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { ((NPC)Game1.CurrentLevel.LevelObjects[i]).Velocity.Z -= .5f; }
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { ((NPC)Game1.CurrentLevel.LevelObjects[i]).Velocity.Z += .5f; }

                                                }
                                                else if (Input.IsKeyDown(Keys.T) && Game1.CurrentLevel.LevelObjects[i] is NPC)
                                                {
                                                    // Holding T nudges Center by 1; as in the pickup
                                                    // binding, Up adds to Y.
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { Game1.CurrentLevel.LevelObjects[i].Center.Y += 1; }
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { Game1.CurrentLevel.LevelObjects[i].Center.Y -= 1; }
                                                    if (Input.KeyPressed(Keys.Right))
                                                    { Game1.CurrentLevel.LevelObjects[i].Center.X += 1; }
                                                    if (Input.KeyPressed(Keys.Left))
                                                    { Game1.CurrentLevel.LevelObjects[i].Center.X -= 1; }
                                                }
                                                else if (Input.IsKeyDown(Keys.F) && Game1.CurrentLevel.LevelObjects[i] is NPC)
                                                {
                                                    // Holding F steps proxInt by 1, or by 20 with either
                                                    // Shift.
                                                    int amnt = 1; if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift)) { amnt = 20; }
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { ((NPC)Game1.CurrentLevel.LevelObjects[i]).proxInt += amnt; }
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { ((NPC)Game1.CurrentLevel.LevelObjects[i]).proxInt -= amnt; }
                                                }
                                                else if (Input.IsKeyDown(Keys.K) && Game1.CurrentLevel.LevelObjects[i] is NPC)
                                                {
                                                    // Holding K changes proxRadius by 32, or 64 with
                                                    // Shift. Up and Right grow the Y and X parts, and
                                                    // Down and Left shrink them.
                                                    int amnt = 32; if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift)) { amnt = 64; }
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { ((NPC)Game1.CurrentLevel.LevelObjects[i]).proxRadius.Y += amnt; }
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { ((NPC)Game1.CurrentLevel.LevelObjects[i]).proxRadius.Y -= amnt; }
                                                    if (Input.KeyPressed(Keys.Left))
                                                    { ((NPC)Game1.CurrentLevel.LevelObjects[i]).proxRadius.X -= amnt; }
                                                    if (Input.KeyPressed(Keys.Right))
                                                    { ((NPC)Game1.CurrentLevel.LevelObjects[i]).proxRadius.X += amnt; }
                                                }
                                                #endregion
                                                #region//NPC_2
                                                else if (Input.IsKeyDown(Keys.E) && Game1.CurrentLevel.LevelObjects[i] is NPC_2)
                                                {

                                                    // For an NPC_2, holding E steps TotalWayPoints by
                                                    // one per Up or Down press.
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { ((NPC_2)Game1.CurrentLevel.LevelObjects[i]).TotalWayPoints++; }
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { ((NPC_2)Game1.CurrentLevel.LevelObjects[i]).TotalWayPoints--; }
                                                    // The count is clamped to 1 through 8 on every call
                                                    // while E is held, even without an arrow press, so a
                                                    // value outside that range is pulled back as soon as
                                                    // E goes down.
                                                    if (((NPC_2)Game1.CurrentLevel.LevelObjects[i]).TotalWayPoints > 8) { ((NPC_2)Game1.CurrentLevel.LevelObjects[i]).TotalWayPoints = 8; }
                                                    if (((NPC_2)Game1.CurrentLevel.LevelObjects[i]).TotalWayPoints < 1) { ((NPC_2)Game1.CurrentLevel.LevelObjects[i]).TotalWayPoints = 1; }
                                                }
                                                else if (Input.IsKeyDown(Keys.O) && Game1.CurrentLevel.LevelObjects[i] is NPC_2)
                                                {
                                                    // Holding O cycles wayPointAction[0] to [3] with Up,
                                                    // Right, Down and Left. Each slot runs -1, 0, 1, 2,
                                                    // 3, 4, and a press at 4 gives 5, which resets to
                                                    // -1. The wrap checks also run on calls without a
                                                    // press.
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { ((NPC_2)Game1.CurrentLevel.LevelObjects[i]).wayPointAction[0] += 1; }
                                                    if (((NPC_2)Game1.CurrentLevel.LevelObjects[i]).wayPointAction[0] > 4) { ((NPC_2)Game1.CurrentLevel.LevelObjects[i]).wayPointAction[0] = -1; }
                                                    if (Input.KeyPressed(Keys.Right))
                                                    { ((NPC_2)Game1.CurrentLevel.LevelObjects[i]).wayPointAction[1] += 1; }
                                                    if (((NPC_2)Game1.CurrentLevel.LevelObjects[i]).wayPointAction[1] > 4) { ((NPC_2)Game1.CurrentLevel.LevelObjects[i]).wayPointAction[1] = -1; }
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { ((NPC_2)Game1.CurrentLevel.LevelObjects[i]).wayPointAction[2] += 1; }
                                                    if (((NPC_2)Game1.CurrentLevel.LevelObjects[i]).wayPointAction[2] > 4) { ((NPC_2)Game1.CurrentLevel.LevelObjects[i]).wayPointAction[2] = -1; }
                                                    if (Input.KeyPressed(Keys.Left))
                                                    { ((NPC_2)Game1.CurrentLevel.LevelObjects[i]).wayPointAction[3] += 1; }
                                                    if (((NPC_2)Game1.CurrentLevel.LevelObjects[i]).wayPointAction[3] > 4) { ((NPC_2)Game1.CurrentLevel.LevelObjects[i]).wayPointAction[3] = -1; }
                                                }
                                                else if (Input.IsKeyDown(Keys.P) && Game1.CurrentLevel.LevelObjects[i] is NPC_2)
                                                {
                                                    // Holding P does the same for wayPointAction[4] to
                                                    // [7]. Together with the O binding, this covers all
                                                    // eight slots, the TotalWayPoints maximum.
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { ((NPC_2)Game1.CurrentLevel.LevelObjects[i]).wayPointAction[4] += 1; }
                                                    if (((NPC_2)Game1.CurrentLevel.LevelObjects[i]).wayPointAction[4] > 4) { ((NPC_2)Game1.CurrentLevel.LevelObjects[i]).wayPointAction[4] = -1; }
                                                    if (Input.KeyPressed(Keys.Right))
                                                    { ((NPC_2)Game1.CurrentLevel.LevelObjects[i]).wayPointAction[5] += 1; }
                                                    if (((NPC_2)Game1.CurrentLevel.LevelObjects[i]).wayPointAction[5] > 4) { ((NPC_2)Game1.CurrentLevel.LevelObjects[i]).wayPointAction[5] = -1; }
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { ((NPC_2)Game1.CurrentLevel.LevelObjects[i]).wayPointAction[6] += 1; }
                                                    if (((NPC_2)Game1.CurrentLevel.LevelObjects[i]).wayPointAction[6] > 4) { ((NPC_2)Game1.CurrentLevel.LevelObjects[i]).wayPointAction[6] = -1; }
                                                    if (Input.KeyPressed(Keys.Left))
                                                    { ((NPC_2)Game1.CurrentLevel.LevelObjects[i]).wayPointAction[7] += 1; }
                                                    if (((NPC_2)Game1.CurrentLevel.LevelObjects[i]).wayPointAction[7] > 4) { ((NPC_2)Game1.CurrentLevel.LevelObjects[i]).wayPointAction[7] = -1; }

                                                }
                                                else if (Input.IsKeyDown(Keys.A) && Game1.CurrentLevel.LevelObjects[i] is NPC_2)
                                                {
                                                    // Holding A edits linePointer as in the NPC binding:
                                                    // by 1, or 10 with Shift, on Up and Down, and by 50
                                                    // on Right and Left.
                                                    int add = 1;
                                                    if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift)) { add = 10; }
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { ((NPC_2)Game1.CurrentLevel.LevelObjects[i]).linePointer += add; }
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { ((NPC_2)Game1.CurrentLevel.LevelObjects[i]).linePointer -= add; }
                                                    if (Input.KeyPressed(Keys.Right))
                                                    { ((NPC_2)Game1.CurrentLevel.LevelObjects[i]).linePointer += 50; }
                                                    if (Input.KeyPressed(Keys.Left))
                                                    { ((NPC_2)Game1.CurrentLevel.LevelObjects[i]).linePointer -= 50; }
                                                    // NPC_2 floors linePointer at -1: from 20, Left
                                                    // gives -30, which is raised to -1, and Down at -1
                                                    // stays -1.
                                                    if (((NPC_2)Game1.CurrentLevel.LevelObjects[i]).linePointer < -1) { ((NPC_2)Game1.CurrentLevel.LevelObjects[i]).linePointer = -1; }
                                                }
                                                else if (Input.IsKeyDown(Keys.H) && Game1.CurrentLevel.LevelObjects[i] is NPC_2)
                                                {

                                                    // Holding H steps Velocity.X by 0.1 on Up and Down.
                                                    // For NPC_2, only X is edited here, in finer steps
                                                    // than the NPC's 0.5.
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { ((NPC_2)Game1.CurrentLevel.LevelObjects[i]).Velocity.X += .1f; }
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { ((NPC_2)Game1.CurrentLevel.LevelObjects[i]).Velocity.X -= .1f; }


                                                }
                                                else if (Input.IsKeyDown(Keys.T) && Game1.CurrentLevel.LevelObjects[i] is NPC_2)
                                                {
                                                    // Holding T nudges Center by 1, with Up adding to Y.
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { Game1.CurrentLevel.LevelObjects[i].Center.Y += 1; }
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { Game1.CurrentLevel.LevelObjects[i].Center.Y -= 1; }
                                                    if (Input.KeyPressed(Keys.Right))
                                                    { Game1.CurrentLevel.LevelObjects[i].Center.X += 1; }
                                                    if (Input.KeyPressed(Keys.Left))
                                                    { Game1.CurrentLevel.LevelObjects[i].Center.X -= 1; }
                                                }
                                                else if (Input.IsKeyDown(Keys.F) && Game1.CurrentLevel.LevelObjects[i] is NPC_2)
                                                {
                                                    // Holding F steps proxInt by 1, or 20 with Shift, as
                                                    // for an NPC.
                                                    int amnt = 1; if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift)) { amnt = 20; }
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { ((NPC_2)Game1.CurrentLevel.LevelObjects[i]).proxInt += amnt; }
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { ((NPC_2)Game1.CurrentLevel.LevelObjects[i]).proxInt -= amnt; }
                                                }
                                                else if (Input.IsKeyDown(Keys.K) && Game1.CurrentLevel.LevelObjects[i] is NPC_2)
                                                {
                                                    // Holding K changes proxRadius by 32, or 64 with
                                                    // Shift, as for an NPC.
                                                    int amnt = 32; if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift)) { amnt = 64; }
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { ((NPC_2)Game1.CurrentLevel.LevelObjects[i]).proxRadius.Y += amnt; }
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { ((NPC_2)Game1.CurrentLevel.LevelObjects[i]).proxRadius.Y -= amnt; }
                                                    if (Input.KeyPressed(Keys.Left))
                                                    { ((NPC_2)Game1.CurrentLevel.LevelObjects[i]).proxRadius.X -= amnt; }
                                                    if (Input.KeyPressed(Keys.Right))
                                                    { ((NPC_2)Game1.CurrentLevel.LevelObjects[i]).proxRadius.X += amnt; }
                                                }
                                                else if (Input.KeyPressed(Keys.R) && Game1.CurrentLevel.LevelObjects[i] is NPC_2)
                                                {
                                                    // For an NPC_2, R flips PingPong.
                                                    if (((NPC_2)Game1.CurrentLevel.LevelObjects[i]).PingPong) { ((NPC_2)Game1.CurrentLevel.LevelObjects[i]).PingPong = false; } else { ((NPC_2)Game1.CurrentLevel.LevelObjects[i]).PingPong = true; }
                                                }
                                                else if (Input.KeyPressed(Keys.W) && Game1.CurrentLevel.LevelObjects[i] is NPC_2)
                                                {
                                                    // For an NPC_2, W flips StartRandom.
                                                    if (((NPC_2)Game1.CurrentLevel.LevelObjects[i]).StartRandom) { ((NPC_2)Game1.CurrentLevel.LevelObjects[i]).StartRandom = false; } else { ((NPC_2)Game1.CurrentLevel.LevelObjects[i]).StartRandom = true; }
                                                }
                                                else if ((Input.KeyPressed(Keys.D1) || Input.KeyPressed(Keys.D2) || Input.KeyPressed(Keys.D3) || Input.KeyPressed(Keys.D4) || Input.KeyPressed(Keys.D5) || Input.KeyPressed(Keys.D6) || Input.KeyPressed(Keys.D7) || Input.KeyPressed(Keys.D8)) && Game1.CurrentLevel.LevelObjects[i] is NPC_2)
                                                {
                                                    // Number keys 1 to 8 place waypoints 0 to 7 of the
                                                    // NPC_2 at the mouse. The world point uses the same
                                                    // camera-center formula as the snapshot, here as a
                                                    // Vector2 whose Y is world Z.
                                                    Vector2 pos = new Vector2((int)Game1.Camera.Center.X - 640 / Game1.Camera.Zoom, (int)Game1.Camera.Center.Y - 360 / Game1.Camera.Zoom) + new Vector2(Input.MousePosition.X, Input.MousePosition.Y) / Game1.Camera.Zoom;
                                                    // The point snaps to 4 first: world (150, 70)
                                                    // becomes (148, 68). The int cast truncates toward
                                                    // zero.
                                                    pos.X = (int)(pos.X / 4) * 4;
                                                    pos.Y = (int)(pos.Y / 4) * 4;

                                                    // Either Shift moves the point to the center of its
                                                    // 64 cell instead: (148, 68) becomes (160, 96). The
                                                    // two Shift lines give the same result, so holding
                                                    // both acts like holding one.
                                                    if (Input.IsKeyDown(Keys.LeftShift)) { pos.X = (int)(pos.X / 64) * 64 + 32; pos.Y = (int)(pos.Y / 64) * 64 + 32; }
                                                    if (Input.IsKeyDown(Keys.RightShift)) { pos.X = (int)(pos.X / 64) * 64 + 32; pos.Y = (int)(pos.Y / 64) * 64 + 32; }

                                                    // If several number keys are pressed in one call,
                                                    // the lowest wins. Placing point n raises
                                                    // TotalWayPoints to at least n + 1, so D5 gives
                                                    // pointNum 4 and a count of at least 5. Points below
                                                    // n keep their old positions.
                                                    int pointNum = -1; if (Input.KeyPressed(Keys.D1)) { pointNum = 0; }
                                                    else if (Input.KeyPressed(Keys.D2)) { pointNum = 1; if (((NPC_2)Game1.CurrentLevel.LevelObjects[i]).TotalWayPoints < 2) { ((NPC_2)Game1.CurrentLevel.LevelObjects[i]).TotalWayPoints = 2; } }
                                                    else if (Input.KeyPressed(Keys.D3)) { pointNum = 2; if (((NPC_2)Game1.CurrentLevel.LevelObjects[i]).TotalWayPoints < 3) { ((NPC_2)Game1.CurrentLevel.LevelObjects[i]).TotalWayPoints = 3; } }
                                                    else if (Input.KeyPressed(Keys.D4)) { pointNum = 3; if (((NPC_2)Game1.CurrentLevel.LevelObjects[i]).TotalWayPoints < 4) { ((NPC_2)Game1.CurrentLevel.LevelObjects[i]).TotalWayPoints = 4; } }
                                                    else if (Input.KeyPressed(Keys.D5)) { pointNum = 4; if (((NPC_2)Game1.CurrentLevel.LevelObjects[i]).TotalWayPoints < 5) { ((NPC_2)Game1.CurrentLevel.LevelObjects[i]).TotalWayPoints = 5; } }
                                                    else if (Input.KeyPressed(Keys.D6)) { pointNum = 5; if (((NPC_2)Game1.CurrentLevel.LevelObjects[i]).TotalWayPoints < 6) { ((NPC_2)Game1.CurrentLevel.LevelObjects[i]).TotalWayPoints = 6; } }
                                                    else if (Input.KeyPressed(Keys.D7)) { pointNum = 6; if (((NPC_2)Game1.CurrentLevel.LevelObjects[i]).TotalWayPoints < 7) { ((NPC_2)Game1.CurrentLevel.LevelObjects[i]).TotalWayPoints = 7; } }
                                                    else if (Input.KeyPressed(Keys.D8)) { pointNum = 7; if (((NPC_2)Game1.CurrentLevel.LevelObjects[i]).TotalWayPoints < 8) { ((NPC_2)Game1.CurrentLevel.LevelObjects[i]).TotalWayPoints = 8; } }


                                                    if (pointNum != -1)
                                                    {
                                                        ((NPC_2)Game1.CurrentLevel.LevelObjects[i]).wayPointPosition[pointNum] = new Vector2(pos.X, pos.Y);
                                                    }
                                                }
                                                #endregion
                                                #region//Moving Platforms
                                                else if (Input.IsKeyDown(Keys.E) && Game1.CurrentLevel.LevelObjects[i] is MovingPlatform)
                                                {
                                                    // For a MovingPlatform, holding E changes
                                                    // travelDistance by 32 per arrow press, with Up
                                                    // lowering Y. The 32 step matches the fixed step the
                                                    // arrow keys apply to its startPosition.
                                                    if (Input.KeyPressed(Keys.Right))
                                                    { ((MovingPlatform)Game1.CurrentLevel.LevelObjects[i]).travelDistance.X += 32; }
                                                    if (Input.KeyPressed(Keys.Left))
                                                    { ((MovingPlatform)Game1.CurrentLevel.LevelObjects[i]).travelDistance.X -= 32; }
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { ((MovingPlatform)Game1.CurrentLevel.LevelObjects[i]).travelDistance.Y -= 32; }
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { ((MovingPlatform)Game1.CurrentLevel.LevelObjects[i]).travelDistance.Y += 32; }

                                                }
                                                else if (Input.IsKeyDown(Keys.R) && Game1.CurrentLevel.LevelObjects[i] is MovingPlatform)
                                                {
                                                    // Holding R changes Velocity by 0.5: X on Right and
                                                    // Left, and Z on Up and Down, with Up subtracting.
                                                    if (Input.KeyPressed(Keys.Right))
                                                    { ((MovingPlatform)Game1.CurrentLevel.LevelObjects[i]).Velocity.X += .5f; }
                                                    if (Input.KeyPressed(Keys.Left))
                                                    { ((MovingPlatform)Game1.CurrentLevel.LevelObjects[i]).Velocity.X -= .5f; }
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { ((MovingPlatform)Game1.CurrentLevel.LevelObjects[i]).Velocity.Z -= .5f; }
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { ((MovingPlatform)Game1.CurrentLevel.LevelObjects[i]).Velocity.Z += .5f; }

                                                }
                                                else if (Input.IsKeyDown(Keys.W) && Game1.CurrentLevel.LevelObjects[i] is MovingPlatform)
                                                {

                                                    // Holding W changes WAIT_TIME: Right adds 500 and
                                                    // Left removes 500, while Down adds 100 and Up
                                                    // removes 100, the reverse of most Up bindings.
                                                    if (Input.KeyPressed(Keys.Right))
                                                    { ((MovingPlatform)Game1.CurrentLevel.LevelObjects[i]).WAIT_TIME += 500; }
                                                    if (Input.KeyPressed(Keys.Left))
                                                    { ((MovingPlatform)Game1.CurrentLevel.LevelObjects[i]).WAIT_TIME -= 500; }
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { ((MovingPlatform)Game1.CurrentLevel.LevelObjects[i]).WAIT_TIME -= 100; }
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { ((MovingPlatform)Game1.CurrentLevel.LevelObjects[i]).WAIT_TIME += 100; }

                                                }
                                                else if (Input.KeyPressed(Keys.T) && Game1.CurrentLevel.LevelObjects[i] is MovingPlatform)
                                                {
                                                    ((MovingPlatform)Game1.CurrentLevel.LevelObjects[i]).startCorner += 1;
                                                    // For a MovingPlatform, T steps startCorner through
                                                    // 0 to 3 and then back to 0.
                                                    if (((MovingPlatform)Game1.CurrentLevel.LevelObjects[i]).startCorner > 3) { ((MovingPlatform)Game1.CurrentLevel.LevelObjects[i]).startCorner = 0; }
                                                }
                                                else if (Input.IsKeyDown(Keys.Y) && Game1.CurrentLevel.LevelObjects[i] is MovingPlatform)
                                                {
                                                    // Holding Y steps speed by 0.5 per Up or Down press.
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { ((MovingPlatform)Game1.CurrentLevel.LevelObjects[i]).speed += .5f; }
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { ((MovingPlatform)Game1.CurrentLevel.LevelObjects[i]).speed -= .5f; }
                                                }
                                                else if (Input.IsKeyDown(Keys.A) && Game1.CurrentLevel.LevelObjects[i] is MovingPlatform)
                                                {
                                                    // Holding A steps IDNum by 1 per Up or Down press;
                                                    // the N binding at the top of the chain edits
                                                    // IDNumber instead.
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { ((MovingPlatform)Game1.CurrentLevel.LevelObjects[i]).IDNum += 1; }
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { ((MovingPlatform)Game1.CurrentLevel.LevelObjects[i]).IDNum -= 1; }

                                                }
                                                else if (Input.IsKeyDown(Keys.F) && Game1.CurrentLevel.LevelObjects[i] is MovingPlatform)
                                                {
                                                    // Holding F steps Row by 1.
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { Game1.CurrentLevel.LevelObjects[i].Row += 1; }
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { Game1.CurrentLevel.LevelObjects[i].Row -= 1; }
                                                }
                                                else if (Input.KeyPressed(Keys.G) && Game1.CurrentLevel.LevelObjects[i] is MovingPlatform)
                                                {
                                                    {
                                                        // G flips OneWay.
                                                        if (((MovingPlatform)Game1.CurrentLevel.LevelObjects[i]).OneWay) { ((MovingPlatform)Game1.CurrentLevel.LevelObjects[i]).OneWay = false; } else { ((MovingPlatform)Game1.CurrentLevel.LevelObjects[i]).OneWay = true; }
                                                    }
                                                }

                                                #endregion
                                                #region//ArrowTraps
                                                else if (Input.KeyPressed(Keys.W) && Game1.CurrentLevel.LevelObjects[i] is ArrowTrap)
                                                {
                                                    // For an ArrowTrap, W steps Velocity.X through 0 to
                                                    // 3 and wraps. The placement template has the same
                                                    // cycle, and its Velocity is copied onto newly
                                                    // placed traps.
                                                    Game1.CurrentLevel.LevelObjects[i].Velocity.X += 1f; if (Game1.CurrentLevel.LevelObjects[i].Velocity.X > 3f) { Game1.CurrentLevel.LevelObjects[i].Velocity.X = 0; }
                                                }
                                                else if (Input.IsKeyDown(Keys.W) && Game1.CurrentLevel.LevelObjects[i] is FadeInOutPlatform)
                                                {
                                                    // For a FadeInOutPlatform, holding W, E or R and
                                                    // pressing Up or Down changes Velocity.X, Y or Z by
                                                    // 1, with Up adding. Each is a separate branch, so
                                                    // only the first held key of W, E, R counts.
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { Game1.CurrentLevel.LevelObjects[i].Velocity.X -= 1; }
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { Game1.CurrentLevel.LevelObjects[i].Velocity.X += 1; }
                                                }
                                                else if (Input.IsKeyDown(Keys.E) && Game1.CurrentLevel.LevelObjects[i] is FadeInOutPlatform)
                                                {
                                                    // Holding E changes Velocity.Y by 1 per press.
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { Game1.CurrentLevel.LevelObjects[i].Velocity.Y -= 1; }
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { Game1.CurrentLevel.LevelObjects[i].Velocity.Y += 1; }
                                                }
                                                else if (Input.IsKeyDown(Keys.R) && Game1.CurrentLevel.LevelObjects[i] is FadeInOutPlatform)
                                                {
                                                    // Holding R changes Velocity.Z by 1 per press.
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { Game1.CurrentLevel.LevelObjects[i].Velocity.Z -= 1; }
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { Game1.CurrentLevel.LevelObjects[i].Velocity.Z += 1; }
                                                }
                                                #endregion
                                                #region//RotatingThing
                                                else if (Input.IsKeyDown(Keys.T) && Game1.CurrentLevel.LevelObjects[i] is RotatingThing)
                                                {

                                                    // For a RotatingThing, holding T changes Velocity.Y
                                                    // by 0.1. The else-if means Down wins when both
                                                    // arrows are pressed in the same call.
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { Game1.CurrentLevel.LevelObjects[i].Velocity.Y -= .1f; }
                                                    else if (Input.KeyPressed(Keys.Up))
                                                    { Game1.CurrentLevel.LevelObjects[i].Velocity.Y += .1f; }

                                                }
                                                else if (Input.KeyPressed(Keys.R) && Game1.CurrentLevel.LevelObjects[i] is RotatingThing)
                                                {
                                                    // R negates Velocity.X, so 1.5 becomes -1.5 and 0
                                                    // stays 0.
                                                    Game1.CurrentLevel.LevelObjects[i].Velocity.X = -Game1.CurrentLevel.LevelObjects[i].Velocity.X;
                                                }
                                                else if (Input.IsKeyDown(Keys.E) && Game1.CurrentLevel.LevelObjects[i] is RotatingThing)
                                                {

                                                    // Holding E changes Velocity.Z by 1, with Down
                                                    // taking priority.
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { Game1.CurrentLevel.LevelObjects[i].Velocity.Z -= 1f; }
                                                    else if (Input.KeyPressed(Keys.Up))
                                                    { Game1.CurrentLevel.LevelObjects[i].Velocity.Z += 1f; }

                                                }
                                                #endregion
                                                #region//RaisingWall Alpha PIT
                                                else if (Input.IsKeyDown(Keys.R) && Game1.CurrentLevel.LevelObjects[i] is RaisingWall)
                                                {
                                                    // For a RaisingWall, holding R steps Row by 1.
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { Game1.CurrentLevel.LevelObjects[i].Row += 1; }
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { Game1.CurrentLevel.LevelObjects[i].Row -= 1; }
                                                }
                                                else if (Input.KeyPressed(Keys.W) && Game1.CurrentLevel.LevelObjects[i] is RaisingWall)
                                                {
                                                    // W toggles Size.Y and Frame together: a positive
                                                    // Size.Y becomes 0 with Frame 0, and a zero or
                                                    // negative one becomes 1 with Frame 6.
                                                    if (Game1.CurrentLevel.LevelObjects[i].Size.Y > 0) { Game1.CurrentLevel.LevelObjects[i].Size.Y = 0; Game1.CurrentLevel.LevelObjects[i].Frame = 0; } else { Game1.CurrentLevel.LevelObjects[i].Size.Y = 1; Game1.CurrentLevel.LevelObjects[i].Frame = 6; }
                                                }
                                                #endregion
                                                #region//Hit Switch
                                                else if (Input.IsKeyDown(Keys.R) && Game1.CurrentLevel.LevelObjects[i] is SwitchHit)
                                                {
                                                    // For a SwitchHit, holding R steps Row by 1.
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { Game1.CurrentLevel.LevelObjects[i].Row += 1; }
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { Game1.CurrentLevel.LevelObjects[i].Row -= 1; }
                                                }
                                                else if (Input.KeyPressed(Keys.W) && Game1.CurrentLevel.LevelObjects[i] is SwitchHit)
                                                {
                                                    // W toggles Velocity.Z between 0 and 16: any
                                                    // positive value becomes 0, and zero or negative
                                                    // becomes 16.
                                                    if (Game1.CurrentLevel.LevelObjects[i].Velocity.Z > 0) { Game1.CurrentLevel.LevelObjects[i].Velocity.Z = 0; }
                                                    else { Game1.CurrentLevel.LevelObjects[i].Velocity.Z = 16; }
                                                }
                                                else if (Input.KeyPressed(Keys.E) && Game1.CurrentLevel.LevelObjects[i] is SwitchHit)
                                                {
                                                    // E flips HasTimer.
                                                    if (((SwitchHit)Game1.CurrentLevel.LevelObjects[i]).HasTimer) { ((SwitchHit)Game1.CurrentLevel.LevelObjects[i]).HasTimer = false; }
                                                    else { ((SwitchHit)Game1.CurrentLevel.LevelObjects[i]).HasTimer = true; }
                                                }
                                                else if (Input.IsKeyDown(Keys.T) && Game1.CurrentLevel.LevelObjects[i] is SwitchHit)
                                                {
                                                    // Holding T steps WaitTime by 500.
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { ((SwitchHit)Game1.CurrentLevel.LevelObjects[i]).WaitTime += 500; }
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { ((SwitchHit)Game1.CurrentLevel.LevelObjects[i]).WaitTime -= 500; }
                                                }
                                                else if (Input.IsKeyDown(Keys.Y) && Game1.CurrentLevel.LevelObjects[i] is SwitchHit)
                                                {
                                                    // Holding Y edits two values: Up and Down change
                                                    // Velocity.X, and Right and Left change Velocity.Y,
                                                    // each by 1.
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { Game1.CurrentLevel.LevelObjects[i].Velocity.X += 1; }
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { Game1.CurrentLevel.LevelObjects[i].Velocity.X -= 1; }
                                                    if (Input.KeyPressed(Keys.Right))
                                                    { Game1.CurrentLevel.LevelObjects[i].Velocity.Y += 1; }
                                                    if (Input.KeyPressed(Keys.Left))
                                                    { Game1.CurrentLevel.LevelObjects[i].Velocity.Y -= 1; }
                                                }
                                                else if (Input.IsKeyDown(Keys.F) && Game1.CurrentLevel.LevelObjects[i] is SwitchHit)
                                                {
                                                    // Holding F steps InitCheckNum by 1.
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { Game1.CurrentLevel.LevelObjects[i].InitCheckNum += 1; }
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { Game1.CurrentLevel.LevelObjects[i].InitCheckNum -= 1; }
                                                }
                                                else if (Input.KeyPressed(Keys.H) && Game1.CurrentLevel.LevelObjects[i] is SwitchHit)
                                                {
                                                    // H flips isGroup on the SwitchHit.
                                                    if (((SwitchHit)Game1.CurrentLevel.LevelObjects[i]).isGroup) { ((SwitchHit)Game1.CurrentLevel.LevelObjects[i]).isGroup = false; }
                                                    else { ((SwitchHit)Game1.CurrentLevel.LevelObjects[i]).isGroup = true; }
                                                }
                                                #endregion
                                                #region//Pressure Switch
                                                else if (Input.KeyPressed(Keys.H) && Game1.CurrentLevel.LevelObjects[i] is SwitchPressure)
                                                {
                                                    // For a SwitchPressure, H flips isGroup. This
                                                    // matches the SwitchHit flag, so a mixed selection
                                                    // flips both kinds in one press.
                                                    if (((SwitchPressure)Game1.CurrentLevel.LevelObjects[i]).isGroup) { ((SwitchPressure)Game1.CurrentLevel.LevelObjects[i]).isGroup = false; }
                                                    else { ((SwitchPressure)Game1.CurrentLevel.LevelObjects[i]).isGroup = true; }
                                                }
                                                else if (Input.IsKeyDown(Keys.R) && Game1.CurrentLevel.LevelObjects[i] is SwitchPressure)
                                                {
                                                    // Holding R steps the SwitchPressure's Row by 1.
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { Game1.CurrentLevel.LevelObjects[i].Row += 1; }
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { Game1.CurrentLevel.LevelObjects[i].Row -= 1; }
                                                }
                                                #endregion
                                                #region//DoorGate
                                                else if (Input.KeyPressed(Keys.W) && Game1.CurrentLevel.LevelObjects[i] is DoorGate)
                                                {
                                                    // For a DoorGate, W steps Velocity.X through 0 to 3
                                                    // and then back to 0.
                                                    Game1.CurrentLevel.LevelObjects[i].Velocity.X += 1f; if (Game1.CurrentLevel.LevelObjects[i].Velocity.X > 3f) { Game1.CurrentLevel.LevelObjects[i].Velocity.X = 0; }
                                                }
                                                else if (Input.KeyPressed(Keys.E) && Game1.CurrentLevel.LevelObjects[i] is DoorGate)
                                                {
                                                    // E toggles Velocity.Y: positive becomes 0, and zero
                                                    // or negative becomes 1.
                                                    if (Game1.CurrentLevel.LevelObjects[i].Velocity.Y > 0) { Game1.CurrentLevel.LevelObjects[i].Velocity.Y = 0; }
                                                    else { Game1.CurrentLevel.LevelObjects[i].Velocity.Y = 1; }
                                                }
                                                else if (Input.IsKeyDown(Keys.T) && Game1.CurrentLevel.LevelObjects[i] is DoorGate)
                                                {
                                                    // Holding T steps InitCheckNum by 1.
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { Game1.CurrentLevel.LevelObjects[i].InitCheckNum += 1; }
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { Game1.CurrentLevel.LevelObjects[i].InitCheckNum -= 1; }
                                                }
                                                else if (Input.KeyPressed(Keys.R) && Game1.CurrentLevel.LevelObjects[i] is DoorGate)
                                                {
                                                    // R steps Row through 0 to 3 and wraps. It is a
                                                    // press, not a hold, so it is one step per press.
                                                    Game1.CurrentLevel.LevelObjects[i].Row += 1; if (Game1.CurrentLevel.LevelObjects[i].Row > 3) { Game1.CurrentLevel.LevelObjects[i].Row = 0; }
                                                }
                                                else if (Input.IsKeyDown(Keys.Y) && Game1.CurrentLevel.LevelObjects[i] is DoorGate)
                                                {
                                                    // Holding Y nudges Center by 1. Unlike the other
                                                    // Center bindings, Up subtracts from Y here.
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { Game1.CurrentLevel.LevelObjects[i].Center.Y -= 1; }
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { Game1.CurrentLevel.LevelObjects[i].Center.Y += 1; }
                                                    if (Input.KeyPressed(Keys.Right))
                                                    { Game1.CurrentLevel.LevelObjects[i].Center.X += 1; }
                                                    if (Input.KeyPressed(Keys.Left))
                                                    { Game1.CurrentLevel.LevelObjects[i].Center.X -= 1; }
                                                }
                                                #endregion
                                                #region//FlipRect
                                                else if (Input.KeyPressed(Keys.W) && Game1.CurrentLevel.LevelObjects[i] is FlipRect)
                                                {
                                                    // For a FlipRect, W steps IDNumber through 1 to 4: 4
                                                    // becomes 5, which resets to 1. The drag-to-create
                                                    // code stores its direction code, also 1 to 4, in
                                                    // this same field.
                                                    Game1.CurrentLevel.LevelObjects[i].IDNumber += 1; if (Game1.CurrentLevel.LevelObjects[i].IDNumber > 4) { Game1.CurrentLevel.LevelObjects[i].IDNumber = 1; }
                                                }
                                                else if (Input.KeyPressed(Keys.B) && Game1.CurrentLevel.LevelObjects[i] is FlipRect)
                                                {
                                                    // B flips bigone on a placed FlipRect. The
                                                    // template's own flag is flipped by B in placement
                                                    // mode instead.
                                                    if (((FlipRect)Game1.CurrentLevel.LevelObjects[i]).bigone) { ((FlipRect)Game1.CurrentLevel.LevelObjects[i]).bigone = false; }
                                                    else { ((FlipRect)Game1.CurrentLevel.LevelObjects[i]).bigone = true; }
                                                }
                                                #endregion
                                                #region//Bombable Generic
                                                else if (Input.IsKeyDown(Keys.E) && Game1.CurrentLevel.LevelObjects[i] is BombableGeneric)
                                                {
                                                    // For a BombableGeneric, holding E nudges Center by
                                                    // 1, with Up adding to Y.
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { Game1.CurrentLevel.LevelObjects[i].Center.Y += 1; }
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { Game1.CurrentLevel.LevelObjects[i].Center.Y -= 1; }
                                                    if (Input.KeyPressed(Keys.Right))
                                                    { Game1.CurrentLevel.LevelObjects[i].Center.X += 1; }
                                                    if (Input.KeyPressed(Keys.Left))
                                                    { Game1.CurrentLevel.LevelObjects[i].Center.X -= 1; }
                                                }
                                                else if (Input.KeyPressed(Keys.R) && Game1.CurrentLevel.LevelObjects[i] is BombableGeneric)
                                                {
                                                    // R toggles Size.Y between 0 and 16; any nonzero
                                                    // value becomes 0.
                                                    if (Game1.CurrentLevel.LevelObjects[i].Size.Y == 0) { Game1.CurrentLevel.LevelObjects[i].Size.Y = 16; }
                                                    else { Game1.CurrentLevel.LevelObjects[i].Size.Y = 0; }
                                                }
                                                else if (Input.KeyPressed(Keys.T) && Game1.CurrentLevel.LevelObjects[i] is BombableGeneric)
                                                {
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { Game1.CurrentLevel.LevelObjects[i].Velocity.X += 1f; }
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { Game1.CurrentLevel.LevelObjects[i].Velocity.X -= 1f; }
                                                }
                                                #endregion
                                                #region//Signs
                                                else if (Input.KeyPressed(Keys.W) && Game1.CurrentLevel.LevelObjects[i] is Sign)
                                                {
                                                    // For a Sign, W steps Velocity.X through 0, 1 and 2,
                                                    // then back to 0.
                                                    Game1.CurrentLevel.LevelObjects[i].Velocity.X += 1; if (Game1.CurrentLevel.LevelObjects[i].Velocity.X > 2f) { Game1.CurrentLevel.LevelObjects[i].Velocity.X = 0; }
                                                }
                                                #endregion

                                                #region//SpawnRectangle
                                                else if (Input.IsKeyDown(Keys.W) && Game1.CurrentLevel.LevelObjects[i] is SpawnRectangle)
                                                {
                                                    // For a SpawnRectangle, holding W steps Velocity.Z
                                                    // by 1.
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { Game1.CurrentLevel.LevelObjects[i].Velocity.Z += 1; }
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { Game1.CurrentLevel.LevelObjects[i].Velocity.Z -= 1; }
                                                }
                                                else if (Input.KeyPressed(Keys.E) && Game1.CurrentLevel.LevelObjects[i] is SpawnRectangle)
                                                {
                                                    // E toggles Velocity.Y: exactly 0 becomes 1, and any
                                                    // other value becomes 0.
                                                    if (Game1.CurrentLevel.LevelObjects[i].Velocity.Y == 0) { Game1.CurrentLevel.LevelObjects[i].Velocity.Y = 1; }
                                                    else { Game1.CurrentLevel.LevelObjects[i].Velocity.Y = 0; }
                                                }
                                                else if (Input.KeyPressed(Keys.F) && Game1.CurrentLevel.LevelObjects[i] is SpawnRectangle)
                                                {
                                                    // F flips openDoors.
                                                    if (((SpawnRectangle)Game1.CurrentLevel.LevelObjects[i]).openDoors) { ((SpawnRectangle)Game1.CurrentLevel.LevelObjects[i]).openDoors = false; }
                                                    else { ((SpawnRectangle)Game1.CurrentLevel.LevelObjects[i]).openDoors = true; }
                                                }
                                                else if (Input.IsKeyDown(Keys.R) && Game1.CurrentLevel.LevelObjects[i] is SpawnRectangle)
                                                {
                                                    // Holding R steps Velocity.X by 1.
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { Game1.CurrentLevel.LevelObjects[i].Velocity.X += 1; }
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { Game1.CurrentLevel.LevelObjects[i].Velocity.X -= 1; }
                                                }
                                                else if (Input.KeyPressed(Keys.T) && Game1.CurrentLevel.LevelObjects[i] is SpawnRectangle)
                                                {
                                                    // T flips SwitchRaisingWalls.
                                                    if (((SpawnRectangle)Game1.CurrentLevel.LevelObjects[i]).SwitchRaisingWalls) { ((SpawnRectangle)Game1.CurrentLevel.LevelObjects[i]).SwitchRaisingWalls = false; }
                                                    else { ((SpawnRectangle)Game1.CurrentLevel.LevelObjects[i]).SwitchRaisingWalls = true; }
                                                }
                                                else if (Input.KeyPressed(Keys.Y) && Game1.CurrentLevel.LevelObjects[i] is SpawnRectangle)
                                                {
                                                    // Y flips DeleteForever.
                                                    if (((SpawnRectangle)Game1.CurrentLevel.LevelObjects[i]).DeleteForever) { ((SpawnRectangle)Game1.CurrentLevel.LevelObjects[i]).DeleteForever = false; }
                                                    else { ((SpawnRectangle)Game1.CurrentLevel.LevelObjects[i]).DeleteForever = true; }
                                                }
                                                else if (Input.KeyPressed(Keys.G) && Game1.CurrentLevel.LevelObjects[i] is SpawnRectangle)
                                                {
                                                    // G flips PlayerSlideOff, which is reached without a
                                                    // cast and so belongs to every level object, but it
                                                    // is toggled here only for a SpawnRectangle.
                                                    if (Game1.CurrentLevel.LevelObjects[i].PlayerSlideOff) { Game1.CurrentLevel.LevelObjects[i].PlayerSlideOff = false; }
                                                    else { Game1.CurrentLevel.LevelObjects[i].PlayerSlideOff = true; }
                                                }
                                                #endregion

                                                #region//CuttableGeneric
                                                else if (Input.IsKeyDown(Keys.W) && Game1.CurrentLevel.LevelObjects[i] is CuttableGeneric)
                                                {
                                                    // For a CuttableGeneric, holding W steps Row by 1.
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { Game1.CurrentLevel.LevelObjects[i].Row += 1; }
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { Game1.CurrentLevel.LevelObjects[i].Row -= 1; }
                                                }
                                                else if (Input.KeyPressed(Keys.E) && Game1.CurrentLevel.LevelObjects[i] is CuttableGeneric)
                                                {
                                                    // E flips Collidable. Collidable is one of the
                                                    // fields the copy step carries over.
                                                    if (Game1.CurrentLevel.LevelObjects[i].Collidable) { Game1.CurrentLevel.LevelObjects[i].Collidable = false; } else { Game1.CurrentLevel.LevelObjects[i].Collidable = true; }
                                                }
                                                else if (Input.IsKeyDown(Keys.R) && Game1.CurrentLevel.LevelObjects[i] is CuttableGeneric)
                                                {
                                                    // Holding R steps Health by 1, with no 50 step or
                                                    // reset to 3 as in the pickup binding.
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { Game1.CurrentLevel.LevelObjects[i].Health += 1; }
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { Game1.CurrentLevel.LevelObjects[i].Health -= 1; }
                                                }
                                                else if (Input.IsKeyDown(Keys.T) && Game1.CurrentLevel.LevelObjects[i] is CuttableGeneric)
                                                {
                                                    // Holding T nudges Center by 1, with Up adding to Y.
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { Game1.CurrentLevel.LevelObjects[i].Center.Y += 1; }
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { Game1.CurrentLevel.LevelObjects[i].Center.Y -= 1; }
                                                    if (Input.KeyPressed(Keys.Right))
                                                    { Game1.CurrentLevel.LevelObjects[i].Center.X += 1; }
                                                    if (Input.KeyPressed(Keys.Left))
                                                    { Game1.CurrentLevel.LevelObjects[i].Center.X -= 1; }
                                                }
                                                #endregion

                                                #region//Emitter
                                                else if (Input.IsKeyDown(Keys.W) && Game1.CurrentLevel.LevelObjects[i] is Emitor)
                                                {
                                                    // For an Emitor, holding W steps Velocity.X by 10 on
                                                    // Up and Down, and by 100 on Right and Left.
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { Game1.CurrentLevel.LevelObjects[i].Velocity.X += 10; }
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { Game1.CurrentLevel.LevelObjects[i].Velocity.X -= 10; }
                                                    if (Input.KeyPressed(Keys.Right))
                                                    { Game1.CurrentLevel.LevelObjects[i].Velocity.X += 100; }
                                                    if (Input.KeyPressed(Keys.Left))
                                                    { Game1.CurrentLevel.LevelObjects[i].Velocity.X -= 100; }
                                                }
                                                else if (Input.IsKeyDown(Keys.E) && Game1.CurrentLevel.LevelObjects[i] is Emitor)
                                                {
                                                    // Holding E steps Velocity.Y by 1.
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { Game1.CurrentLevel.LevelObjects[i].Velocity.Y += 1; }
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { Game1.CurrentLevel.LevelObjects[i].Velocity.Y -= 1; }
                                                }
                                                else if (Input.IsKeyDown(Keys.R) && Game1.CurrentLevel.LevelObjects[i] is Emitor)
                                                {
                                                    // Holding R steps Velocity.Z by 1, and the wrap
                                                    // below keeps it within the positions of EmitTypes.
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { Game1.CurrentLevel.LevelObjects[i].Velocity.Z += 1; }
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { Game1.CurrentLevel.LevelObjects[i].Velocity.Z -= 1; }
                                                    // The value wraps both ways across EmitTypes: with 5
                                                    // entries, 0 minus 1 becomes 4 and 4 plus 1 becomes
                                                    // 0. Both checks run on every call while R is held,
                                                    // so an out-of-range value is corrected at once.
                                                    if (Game1.CurrentLevel.LevelObjects[i].Velocity.Z < 0) { Game1.CurrentLevel.LevelObjects[i].Velocity.Z = ((Emitor)Game1.CurrentLevel.LevelObjects[i]).EmitTypes.Length - 1; }
                                                    if (Game1.CurrentLevel.LevelObjects[i].Velocity.Z > ((Emitor)Game1.CurrentLevel.LevelObjects[i]).EmitTypes.Length - 1) { Game1.CurrentLevel.LevelObjects[i].Velocity.Z = 0; }
                                                }
                                                else if (Input.IsKeyDown(Keys.Y) && Game1.CurrentLevel.LevelObjects[i] is Emitor)
                                                {
                                                    // Holding Y moves Position.Y, which the arrow move
                                                    // keys never touch: by 4 on Up and Down, or 52 on
                                                    // Right and Left, with Up adding.
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { Game1.CurrentLevel.LevelObjects[i].Position.Y += 4; }
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { Game1.CurrentLevel.LevelObjects[i].Position.Y -= 4; }
                                                    if (Input.KeyPressed(Keys.Right))
                                                    { Game1.CurrentLevel.LevelObjects[i].Position.Y += 52; }
                                                    if (Input.KeyPressed(Keys.Left))
                                                    { Game1.CurrentLevel.LevelObjects[i].Position.Y -= 52; }
                                                }
                                                #endregion

                                                else if (Input.KeyPressed(Keys.T) && Game1.CurrentLevel.LevelObjects[i] is CantLeaveBox)
                                                {
                                                    // For a CantLeaveBox, T steps InitCheckNum through 1
                                                    // to 4: 4 becomes 5, which resets to 1.
                                                    Game1.CurrentLevel.LevelObjects[i].InitCheckNum += 1;
                                                    if (Game1.CurrentLevel.LevelObjects[i].InitCheckNum > 4) { Game1.CurrentLevel.LevelObjects[i].InitCheckNum = 1; }
                                                }
                                                else if (Input.IsKeyDown(Keys.W) && Game1.CurrentLevel.LevelObjects[i] is SpikeBall)
                                                {
                                                    // For a SpikeBall, holding W changes Velocity.Y by
                                                    // 32, with Down taking priority.
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { Game1.CurrentLevel.LevelObjects[i].Velocity.Y -= 32; }
                                                    else if (Input.KeyPressed(Keys.Up))
                                                    { Game1.CurrentLevel.LevelObjects[i].Velocity.Y += 32; }
                                                }
                                                else if (Input.KeyPressed(Keys.E) && Game1.CurrentLevel.LevelObjects[i] is SpikeBall)
                                                {
                                                    // E steps Velocity.Z through 1 to 4, wrapping to 1,
                                                    // and a starting 0 becomes 1.
                                                    Game1.CurrentLevel.LevelObjects[i].Velocity.Z += 1;
                                                    if (Game1.CurrentLevel.LevelObjects[i].Velocity.Z > 4) { Game1.CurrentLevel.LevelObjects[i].Velocity.Z = 1; }

                                                }
                                                else if (Input.IsKeyDown(Keys.R) && Game1.CurrentLevel.LevelObjects[i] is SpikeBall)
                                                {
                                                    // Holding R changes Velocity.X by 0.5.
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { Game1.CurrentLevel.LevelObjects[i].Velocity.X -= 0.5f; }
                                                    else if (Input.KeyPressed(Keys.Up))
                                                    { Game1.CurrentLevel.LevelObjects[i].Velocity.X += .5f; }
                                                }
                                                else if (Input.IsKeyDown(Keys.W) && Game1.CurrentLevel.LevelObjects[i] is RollingBallGenerator)
                                                {
                                                    // For a RollingBallGenerator, holding W changes
                                                    // Velocity.Y by 250 per press, with Down taking
                                                    // priority.
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { Game1.CurrentLevel.LevelObjects[i].Velocity.Y -= 250f; }
                                                    else if (Input.KeyPressed(Keys.Up))
                                                    { Game1.CurrentLevel.LevelObjects[i].Velocity.Y += 250f; }
                                                }
                                                else if (Input.IsKeyDown(Keys.E) && Game1.CurrentLevel.LevelObjects[i] is RollingBallGenerator)
                                                {
                                                    // Holding E changes Velocity.X by 1.
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { Game1.CurrentLevel.LevelObjects[i].Velocity.X -= 1; }
                                                    else if (Input.KeyPressed(Keys.Up))
                                                    { Game1.CurrentLevel.LevelObjects[i].Velocity.X += 1; }
                                                }
                                                else if (Input.KeyPressed(Keys.R) && Game1.CurrentLevel.LevelObjects[i] is RollingBallGenerator)
                                                {
                                                    // R steps Velocity.Z through 0 to 3 and then back to
                                                    // 0.
                                                    Game1.CurrentLevel.LevelObjects[i].Velocity.Z += 1;
                                                    if (Game1.CurrentLevel.LevelObjects[i].Velocity.Z > 3) { Game1.CurrentLevel.LevelObjects[i].Velocity.Z = 0; }

                                                }
                                                else if (Input.IsKeyDown(Keys.T) && Game1.CurrentLevel.LevelObjects[i] is RollingBallGenerator)
                                                {
                                                    // Holding T changes Timer by 250 per press. Timer is
                                                    // one of the fields the copy step carries over.
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { Game1.CurrentLevel.LevelObjects[i].Timer -= 250; }
                                                    else if (Input.KeyPressed(Keys.Up))
                                                    { Game1.CurrentLevel.LevelObjects[i].Timer += 250; }
                                                }
                                                else if (Input.KeyPressed(Keys.W) && Game1.CurrentLevel.LevelObjects[i] is BreakAwayPlatform)
                                                {

                                                }
                                                else if (Input.IsKeyDown(Keys.W) && Game1.CurrentLevel.LevelObjects[i] is FourWayLaser)
                                                {
                                                    // For a FourWayLaser, holding W lets each arrow flip
                                                    // the flag with its name: Up flips up, Right flips
                                                    // right, and so on. Each arrow has its own if, so
                                                    // two arrows in one call flip two flags.
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { if (((FourWayLaser)Game1.CurrentLevel.LevelObjects[i]).up) { ((FourWayLaser)Game1.CurrentLevel.LevelObjects[i]).up = false; } else { ((FourWayLaser)Game1.CurrentLevel.LevelObjects[i]).up = true; } }
                                                    if (Input.KeyPressed(Keys.Right))
                                                    { if (((FourWayLaser)Game1.CurrentLevel.LevelObjects[i]).right) { ((FourWayLaser)Game1.CurrentLevel.LevelObjects[i]).right = false; } else { ((FourWayLaser)Game1.CurrentLevel.LevelObjects[i]).right = true; } }
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { if (((FourWayLaser)Game1.CurrentLevel.LevelObjects[i]).down) { ((FourWayLaser)Game1.CurrentLevel.LevelObjects[i]).down = false; } else { ((FourWayLaser)Game1.CurrentLevel.LevelObjects[i]).down = true; } }
                                                    if (Input.KeyPressed(Keys.Left))
                                                    { if (((FourWayLaser)Game1.CurrentLevel.LevelObjects[i]).left) { ((FourWayLaser)Game1.CurrentLevel.LevelObjects[i]).left = false; } else { ((FourWayLaser)Game1.CurrentLevel.LevelObjects[i]).left = true; } }
                                                }
                                                else if (Input.KeyPressed(Keys.E) && Game1.CurrentLevel.LevelObjects[i] is FourWayLaser)
                                                {
                                                    ((FourWayLaser)Game1.CurrentLevel.LevelObjects[i]).pattern += 1;
                                                    // E steps pattern through 0 to 3 and wraps.
                                                    if (((FourWayLaser)Game1.CurrentLevel.LevelObjects[i]).pattern > 3) { ((FourWayLaser)Game1.CurrentLevel.LevelObjects[i]).pattern = 0; }
                                                }
                                                else if (Input.IsKeyDown(Keys.Y) && Game1.CurrentLevel.LevelObjects[i] is FourWayLaser)
                                                {

                                                    // Holding Y changes travelDist by 32. Down adds to Y
                                                    // and Up subtracts, and Right adds to X.
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { ((FourWayLaser)Game1.CurrentLevel.LevelObjects[i]).travelDist.Y += 32; }
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { ((FourWayLaser)Game1.CurrentLevel.LevelObjects[i]).travelDist.Y -= 32; }
                                                    if (Input.KeyPressed(Keys.Right))
                                                    { ((FourWayLaser)Game1.CurrentLevel.LevelObjects[i]).travelDist.X += 32; }
                                                    if (Input.KeyPressed(Keys.Left))
                                                    { ((FourWayLaser)Game1.CurrentLevel.LevelObjects[i]).travelDist.X -= 32; }
                                                }
                                                else if (Input.KeyPressed(Keys.R) && Game1.CurrentLevel.LevelObjects[i] is FourWayLaser)
                                                {
                                                    ((FourWayLaser)Game1.CurrentLevel.LevelObjects[i]).startCorner += 1;
                                                    // R steps startCorner through 0 to 3 and wraps, the
                                                    // same cycle as the MovingPlatform binding.
                                                    if (((FourWayLaser)Game1.CurrentLevel.LevelObjects[i]).startCorner > 3) { ((FourWayLaser)Game1.CurrentLevel.LevelObjects[i]).startCorner = 0; }
                                                }
                                                else if (Input.IsKeyDown(Keys.T) && Game1.CurrentLevel.LevelObjects[i] is FourWayLaser)
                                                {
                                                    // Holding T steps speed by 0.5.
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { ((FourWayLaser)Game1.CurrentLevel.LevelObjects[i]).speed += .5f; }
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { ((FourWayLaser)Game1.CurrentLevel.LevelObjects[i]).speed -= .5f; }
                                                }
                                                else if (Input.KeyPressed(Keys.W) && Game1.CurrentLevel.LevelObjects[i] is KeyDoor)
                                                {
                                                    // For a KeyDoor, W steps Size.Y through 0 to 3 and
                                                    // wraps.
                                                    Game1.CurrentLevel.LevelObjects[i].Size.Y += 1;
                                                    if (Game1.CurrentLevel.LevelObjects[i].Size.Y > 3) { Game1.CurrentLevel.LevelObjects[i].Size.Y = 0; }
                                                }

                                                else if (Input.IsKeyDown(Keys.W) && Game1.CurrentLevel.LevelObjects[i] is CameraOverrideObject)
                                                {
                                                    // For a CameraOverrideObject, holding W changes
                                                    // Velocity.X by 0.5 per Up or Down press.
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { Game1.CurrentLevel.LevelObjects[i].Velocity.X += 0.5f; }
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { Game1.CurrentLevel.LevelObjects[i].Velocity.X -= 0.5f; }
                                                }
                                                else if (Input.IsKeyDown(Keys.E) && Game1.CurrentLevel.LevelObjects[i] is CameraOverrideObject)
                                                {
                                                    // Holding E changes Velocity.Y by 0.5 in the same
                                                    // way.
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { Game1.CurrentLevel.LevelObjects[i].Velocity.Y += 0.5f; }
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { Game1.CurrentLevel.LevelObjects[i].Velocity.Y -= 0.5f; }
                                                }
                                                else if (Input.IsKeyDown(Keys.W) && Game1.CurrentLevel.LevelObjects[i] is FloorFireJet)
                                                {
                                                    // For a FloorFireJet, holding W changes Velocity.X
                                                    // by 1, with Up adding.
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { Game1.CurrentLevel.LevelObjects[i].Velocity.X -= 1; }
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { Game1.CurrentLevel.LevelObjects[i].Velocity.X += 1; }
                                                }
                                                else if (Input.IsKeyDown(Keys.E) && Game1.CurrentLevel.LevelObjects[i] is FloorFireJet)
                                                {
                                                    // Holding E changes Velocity.Y by 1.
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { Game1.CurrentLevel.LevelObjects[i].Velocity.Y -= 1; }
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { Game1.CurrentLevel.LevelObjects[i].Velocity.Y += 1; }
                                                }
                                                else if (Input.IsKeyDown(Keys.R) && Game1.CurrentLevel.LevelObjects[i] is FloorFireJet)
                                                {
                                                    // Holding R changes Velocity.Z by 1.
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { Game1.CurrentLevel.LevelObjects[i].Velocity.Z -= 1; }
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { Game1.CurrentLevel.LevelObjects[i].Velocity.Z += 1; }
                                                }
                                                else if (Input.IsKeyDown(Keys.W) && Game1.CurrentLevel.LevelObjects[i] is PushBlock)
                                                {
                                                    // For a PushBlock, holding W steps Row by 1.
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { Game1.CurrentLevel.LevelObjects[i].Row -= 1; }
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { Game1.CurrentLevel.LevelObjects[i].Row += 1; }
                                                }
                                                else if (Input.KeyPressed(Keys.E) && Game1.CurrentLevel.LevelObjects[i] is PushBlock)
                                                {
                                                    // E flips stuck.
                                                    if (((PushBlock)Game1.CurrentLevel.LevelObjects[i]).stuck) { ((PushBlock)Game1.CurrentLevel.LevelObjects[i]).stuck = false; } else { ((PushBlock)Game1.CurrentLevel.LevelObjects[i]).stuck = true; }
                                                }
                                                else if (Input.KeyPressed(Keys.W) && Game1.CurrentLevel.LevelObjects[i] is SwitchArrow)
                                                {
                                                    // For a SwitchArrow, W toggles Velocity.Z between 0
                                                    // and 16, the same toggle as SwitchHit.
                                                    if (Game1.CurrentLevel.LevelObjects[i].Velocity.Z > 0) { Game1.CurrentLevel.LevelObjects[i].Velocity.Z = 0; }
                                                    else { Game1.CurrentLevel.LevelObjects[i].Velocity.Z = 16; }
                                                }
                                                else if (Input.KeyPressed(Keys.E) && Game1.CurrentLevel.LevelObjects[i] is SwitchArrow)
                                                {
                                                    // E flips HasTimer.
                                                    if (((SwitchArrow)Game1.CurrentLevel.LevelObjects[i]).HasTimer) { ((SwitchArrow)Game1.CurrentLevel.LevelObjects[i]).HasTimer = false; }
                                                    else { ((SwitchArrow)Game1.CurrentLevel.LevelObjects[i]).HasTimer = true; }
                                                }
                                                else if (Input.IsKeyDown(Keys.T) && Game1.CurrentLevel.LevelObjects[i] is SwitchArrow)
                                                {
                                                    // Holding T steps WaitTime by 500.
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { ((SwitchArrow)Game1.CurrentLevel.LevelObjects[i]).WaitTime += 500; }
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { ((SwitchArrow)Game1.CurrentLevel.LevelObjects[i]).WaitTime -= 500; }
                                                }
                                                else if (Input.IsKeyDown(Keys.Y) && Game1.CurrentLevel.LevelObjects[i] is SwitchArrow)
                                                {
                                                    // Holding Y steps Velocity.Y by 1.
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { Game1.CurrentLevel.LevelObjects[i].Velocity.Y += 1; }
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { Game1.CurrentLevel.LevelObjects[i].Velocity.Y -= 1; }
                                                }
                                                else if (Input.IsKeyDown(Keys.F) && Game1.CurrentLevel.LevelObjects[i] is SwitchArrow)
                                                {
                                                    // Holding F steps InitCheckNum by 1.
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { Game1.CurrentLevel.LevelObjects[i].InitCheckNum += 1; }
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { Game1.CurrentLevel.LevelObjects[i].InitCheckNum -= 1; }
                                                }
                                                else if (Input.KeyPressed(Keys.G) && Game1.CurrentLevel.LevelObjects[i] is SwitchArrow)
                                                {
                                                    ((SwitchArrow)Game1.CurrentLevel.LevelObjects[i]).rotation++;
                                                    // G steps rotation through 0 to 3 and wraps.
                                                    if (((SwitchArrow)Game1.CurrentLevel.LevelObjects[i]).rotation > 3) { ((SwitchArrow)Game1.CurrentLevel.LevelObjects[i]).rotation = 0; }
                                                }
                                                else if (Input.KeyPressed(Keys.H) && Game1.CurrentLevel.LevelObjects[i] is SwitchArrow)
                                                {
                                                    // H flips isGroup, as for the other switch types.
                                                    if (((SwitchArrow)Game1.CurrentLevel.LevelObjects[i]).isGroup) { ((SwitchArrow)Game1.CurrentLevel.LevelObjects[i]).isGroup = false; } else { ((SwitchArrow)Game1.CurrentLevel.LevelObjects[i]).isGroup = true; }
                                                }
                                                else if (Input.KeyPressed(Keys.W) && Game1.CurrentLevel.LevelObjects[i] is PuzzlePlatform)
                                                {
                                                    // For a PuzzlePlatform, W steps Frame through 0 to 2
                                                    // and wraps. The placement template has the same
                                                    // cycle, and its Frame is copied onto newly placed
                                                    // platforms.
                                                    Game1.CurrentLevel.LevelObjects[i].Frame++;
                                                    if (Game1.CurrentLevel.LevelObjects[i].Frame > 2) { Game1.CurrentLevel.LevelObjects[i].Frame = 0; }
                                                }
                                                else if (Input.IsKeyDown(Keys.R) && Game1.CurrentLevel.LevelObjects[i] is PuzzlePlatform)
                                                {
                                                    // Holding R steps Row by 1.
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { Game1.CurrentLevel.LevelObjects[i].Row += 1; }
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { Game1.CurrentLevel.LevelObjects[i].Row -= 1; }
                                                }
                                                else if (Input.KeyPressed(Keys.M) && Game1.CurrentLevel.LevelObjects[i] is BuriedTreasure)
                                                {
                                                    // For a BuriedTreasure, M toggles Velocity.X:
                                                    // exactly 0 becomes 1, and any other value becomes
                                                    // 0.
                                                    if (Game1.CurrentLevel.LevelObjects[i].Velocity.X == 0) { Game1.CurrentLevel.LevelObjects[i].Velocity.X = 1; }
                                                    else { Game1.CurrentLevel.LevelObjects[i].Velocity.X = 0; }
                                                }
                                                else if (Input.IsKeyDown(Keys.O) && Game1.CurrentLevel.LevelObjects[i] is BuriedTreasure)
                                                {
                                                    // Holding O steps Velocity.Y by 0.1.
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { Game1.CurrentLevel.LevelObjects[i].Velocity.Y += 0.1f; }
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { Game1.CurrentLevel.LevelObjects[i].Velocity.Y -= 0.1f; }
                                                }
                                                else if (Input.IsKeyDown(Keys.R) && Game1.CurrentLevel.LevelObjects[i] is SingingStone)
                                                {
                                                    // For a SingingStone, holding R steps Row by 1.
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { Game1.CurrentLevel.LevelObjects[i].Row += 1; }
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { Game1.CurrentLevel.LevelObjects[i].Row -= 1; }
                                                }
                                                else if (Input.KeyPressed(Keys.E) && Game1.CurrentLevel.LevelObjects[i] is FirePot)
                                                {
                                                    // For a FirePot, E toggles Frame between 0 and 1.
                                                    Game1.CurrentLevel.LevelObjects[i].Frame += 1; if (Game1.CurrentLevel.LevelObjects[i].Frame > 1) { Game1.CurrentLevel.LevelObjects[i].Frame = 0; }
                                                }
                                                else if (Input.IsKeyDown(Keys.E) && Game1.CurrentLevel.LevelObjects[i] is BurnableGeneric)
                                                {
                                                    // For a BurnableGeneric, holding E nudges Center by
                                                    // 1, with Up adding to Y, as for BombableGeneric.
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { Game1.CurrentLevel.LevelObjects[i].Center.Y += 1; }
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { Game1.CurrentLevel.LevelObjects[i].Center.Y -= 1; }
                                                    if (Input.KeyPressed(Keys.Right))
                                                    { Game1.CurrentLevel.LevelObjects[i].Center.X += 1; }
                                                    if (Input.KeyPressed(Keys.Left))
                                                    { Game1.CurrentLevel.LevelObjects[i].Center.X -= 1; }
                                                }
                                                else if (Input.KeyPressed(Keys.R) && Game1.CurrentLevel.LevelObjects[i] is BurnableGeneric)
                                                {
                                                    // R toggles Size.Y between 0 and 16; any nonzero
                                                    // value becomes 0.
                                                    if (Game1.CurrentLevel.LevelObjects[i].Size.Y == 0) { Game1.CurrentLevel.LevelObjects[i].Size.Y = 16; }
                                                    else { Game1.CurrentLevel.LevelObjects[i].Size.Y = 0; }
                                                }
                                                else if (Input.KeyPressed(Keys.T) && Game1.CurrentLevel.LevelObjects[i] is BurnableGeneric)
                                                {
                                                    // T steps Velocity.X through 0 to 3 and wraps.
                                                    Game1.CurrentLevel.LevelObjects[i].Velocity.X += 1; if (Game1.CurrentLevel.LevelObjects[i].Velocity.X > 3f) { Game1.CurrentLevel.LevelObjects[i].Velocity.X = 0; }
                                                }
                                                else if (Input.KeyPressed(Keys.W) && Game1.CurrentLevel.LevelObjects[i] is WasteSkull)
                                                {
                                                    // For a WasteSkull, W toggles Size.Y between 0 and
                                                    // 16. The template's rotation, edited with R in
                                                    // placement mode, is a separate value.
                                                    if (Game1.CurrentLevel.LevelObjects[i].Size.Y == 0) { Game1.CurrentLevel.LevelObjects[i].Size.Y = 16; }
                                                    else { Game1.CurrentLevel.LevelObjects[i].Size.Y = 0; }
                                                }
                                                else if (Input.KeyPressed(Keys.W) && Game1.CurrentLevel.LevelObjects[i] is WaterGenerator)
                                                {
                                                    // For a WaterGenerator, W steps Frame through 0 to 3
                                                    // and wraps.
                                                    Game1.CurrentLevel.LevelObjects[i].Frame++;
                                                    if (Game1.CurrentLevel.LevelObjects[i].Frame > 3) { Game1.CurrentLevel.LevelObjects[i].Frame = 0; }
                                                }
                                                else if (Input.KeyPressed(Keys.W) && Game1.CurrentLevel.LevelObjects[i] is WaterRotator)
                                                {
                                                    // For a WaterRotator, W steps Frame through 0 to 2
                                                    // and then calls Init on the object in the same
                                                    // press.
                                                    Game1.CurrentLevel.LevelObjects[i].Frame++;
                                                    if (Game1.CurrentLevel.LevelObjects[i].Frame > 2) { Game1.CurrentLevel.LevelObjects[i].Frame = 0; }
                                                    Game1.CurrentLevel.LevelObjects[i].Init();
                                                }
                                                else if (Input.KeyPressed(Keys.R) && Game1.CurrentLevel.LevelObjects[i] is WaterRotator)
                                                {
                                                    // R increments Game1.player.SwordSwipeNumber and
                                                    // only then calls WeaponCollision on the rotator
                                                    // with 999 and WeaponTypes.Sword.
                                                    Game1.player.SwordSwipeNumber++;
                                                    Game1.CurrentLevel.LevelObjects[i].WeaponCollision(999, LevelObject.WeaponTypes.Sword);
                                                }
                                                else if (Input.IsKeyDown(Keys.W) && Game1.CurrentLevel.LevelObjects[i] is SpinningOrbs)
                                                {
                                                    // For SpinningOrbs, holding W changes Size.Y by 1,
                                                    // with Down taking priority.
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { Game1.CurrentLevel.LevelObjects[i].Size.Y -= 1; }
                                                    else if (Input.KeyPressed(Keys.Up))
                                                    { Game1.CurrentLevel.LevelObjects[i].Size.Y += 1; }
                                                }
                                                else if (Input.IsKeyDown(Keys.E) && Game1.CurrentLevel.LevelObjects[i] is SpinningOrbs)
                                                {
                                                    // Holding E changes Velocity.Z by 1.
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { Game1.CurrentLevel.LevelObjects[i].Velocity.Z -= 1; }
                                                    else if (Input.KeyPressed(Keys.Up))
                                                    { Game1.CurrentLevel.LevelObjects[i].Velocity.Z += 1; }
                                                }
                                                else if (Input.IsKeyDown(Keys.R) && Game1.CurrentLevel.LevelObjects[i] is SpinningOrbs)
                                                {
                                                    // Holding R changes Velocity.X in fine steps of
                                                    // 0.005, so 200 presses move it by 1.
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { Game1.CurrentLevel.LevelObjects[i].Velocity.X -= 0.005f; }
                                                    else if (Input.KeyPressed(Keys.Up))
                                                    { Game1.CurrentLevel.LevelObjects[i].Velocity.X += 0.005f; }
                                                }
                                                else if (Input.KeyPressed(Keys.E) && Game1.CurrentLevel.LevelObjects[i] is FortyFiveDegree)
                                                {
                                                    // For a FortyFiveDegree, E toggles Size.Y: exactly 0
                                                    // becomes 1, and any other value becomes 0.
                                                    if (Game1.CurrentLevel.LevelObjects[i].Size.Y == 0) { Game1.CurrentLevel.LevelObjects[i].Size.Y = 1; }
                                                    else { Game1.CurrentLevel.LevelObjects[i].Size.Y = 0; }
                                                }
                                                else if (Input.KeyPressed(Keys.W) && Game1.CurrentLevel.LevelObjects[i] is WallCannon)
                                                {
                                                    // For a WallCannon, W steps Velocity.X through 0 to
                                                    // 3 and wraps.
                                                    Game1.CurrentLevel.LevelObjects[i].Velocity.X += 1;
                                                    if (Game1.CurrentLevel.LevelObjects[i].Velocity.X > 3f) { Game1.CurrentLevel.LevelObjects[i].Velocity.X = 0; }
                                                }
                                                else if (Input.IsKeyDown(Keys.W) && Game1.CurrentLevel.LevelObjects[i] is BarrierBridge)
                                                {
                                                    // For a BarrierBridge, holding W changes Size.Y by
                                                    // 1. Down only acts while the value is above 0, so
                                                    // from whole numbers it stops at 0.
                                                    if (Input.KeyPressed(Keys.Down) && Game1.CurrentLevel.LevelObjects[i].Size.Y > 0)
                                                    { Game1.CurrentLevel.LevelObjects[i].Size.Y -= 1; }
                                                    else if (Input.KeyPressed(Keys.Up))
                                                    { Game1.CurrentLevel.LevelObjects[i].Size.Y += 1; }
                                                }
                                                else if (Input.KeyPressed(Keys.R) && Game1.CurrentLevel.LevelObjects[i] is BarrierBridge)
                                                {
                                                    // R toggles Velocity.Z: exactly 0 becomes 1, and any
                                                    // other value becomes 0.
                                                    if (Game1.CurrentLevel.LevelObjects[i].Velocity.Z == 0) { Game1.CurrentLevel.LevelObjects[i].Velocity.Z = 1; } else { Game1.CurrentLevel.LevelObjects[i].Velocity.Z = 0; }
                                                }
                                                else if (Input.KeyPressed(Keys.R) && Game1.CurrentLevel.LevelObjects[i] is WaterPipe)
                                                {
                                                    // For a WaterPipe, R steps Velocity.X through 0 to 3
                                                    // and wraps. The placement template has the same
                                                    // binding and passes its Velocity to new pipes.
                                                    Game1.CurrentLevel.LevelObjects[i].Velocity.X += 1; if (Game1.CurrentLevel.LevelObjects[i].Velocity.X > 3f) { Game1.CurrentLevel.LevelObjects[i].Velocity.X = 0; }
                                                }
                                                else if (Input.KeyPressed(Keys.R) && Game1.CurrentLevel.LevelObjects[i] is CollisionRect)
                                                {
                                                    // For a CollisionRect, R steps SecondID through 0 to
                                                    // 4 and wraps. The template's SecondID is what
                                                    // dragged rectangles receive.
                                                    Game1.CurrentLevel.LevelObjects[i].SecondID += 1; if (Game1.CurrentLevel.LevelObjects[i].SecondID > 4) { Game1.CurrentLevel.LevelObjects[i].SecondID = 0; }
                                                }
                                                else if (Input.IsKeyDown(Keys.W) && Game1.CurrentLevel.LevelObjects[i] is FloorSaw)
                                                {
                                                    // For a FloorSaw, holding W changes Velocity.Y by
                                                    // 32, with Down taking priority, the same bindings
                                                    // as SpikeBall.
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { Game1.CurrentLevel.LevelObjects[i].Velocity.Y -= 32; }
                                                    else if (Input.KeyPressed(Keys.Up))
                                                    { Game1.CurrentLevel.LevelObjects[i].Velocity.Y += 32; }
                                                }
                                                else if (Input.KeyPressed(Keys.E) && Game1.CurrentLevel.LevelObjects[i] is FloorSaw)
                                                {
                                                    // E steps Velocity.Z through 1 to 4, wrapping to 1.
                                                    Game1.CurrentLevel.LevelObjects[i].Velocity.Z += 1;
                                                    if (Game1.CurrentLevel.LevelObjects[i].Velocity.Z > 4) { Game1.CurrentLevel.LevelObjects[i].Velocity.Z = 1; }

                                                }
                                                else if (Input.IsKeyDown(Keys.R) && Game1.CurrentLevel.LevelObjects[i] is FloorSaw)
                                                {
                                                    // Holding R changes Velocity.X by 0.5.
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { Game1.CurrentLevel.LevelObjects[i].Velocity.X -= 0.5f; }
                                                    else if (Input.KeyPressed(Keys.Up))
                                                    { Game1.CurrentLevel.LevelObjects[i].Velocity.X += .5f; }
                                                }
                                                else if (Input.IsKeyDown(Keys.H) && Game1.CurrentLevel.LevelObjects[i] is Firefly)
                                                {
                                                    // For a Firefly, holding H turns the mouse into a
                                                    // world point with the snapshot formula, without any
                                                    // grid snap.
                                                    int x = (int)((int)Game1.Camera.Center.X - 640 / Game1.Camera.Zoom + Input.MousePosition.X / Game1.Camera.Zoom);
                                                    int y = (int)((int)Game1.Camera.Center.Y - 360 / Game1.Camera.Zoom + Input.MousePosition.Y / Game1.Camera.Zoom);
                                                    // W, E, R and T set positions[0] to [3] to that
                                                    // point and call changeTarget right after. The
                                                    // else-if order means only one of the four acts per
                                                    // call.
                                                    if (Input.KeyPressed(Keys.W))
                                                    { ((Firefly)Game1.CurrentLevel.LevelObjects[i]).positions[0] = new Vector2(x, y); ((Firefly)Game1.CurrentLevel.LevelObjects[i]).changeTarget(); }
                                                    else if (Input.KeyPressed(Keys.E))
                                                    { ((Firefly)Game1.CurrentLevel.LevelObjects[i]).positions[1] = new Vector2(x, y); ((Firefly)Game1.CurrentLevel.LevelObjects[i]).changeTarget(); }
                                                    else if (Input.KeyPressed(Keys.R))
                                                    { ((Firefly)Game1.CurrentLevel.LevelObjects[i]).positions[2] = new Vector2(x, y); ((Firefly)Game1.CurrentLevel.LevelObjects[i]).changeTarget(); }
                                                    else if (Input.KeyPressed(Keys.T))
                                                    { ((Firefly)Game1.CurrentLevel.LevelObjects[i]).positions[3] = new Vector2(x, y); ((Firefly)Game1.CurrentLevel.LevelObjects[i]).changeTarget(); }
                                                }
                                                else if (Input.KeyPressed(Keys.Y) && Game1.CurrentLevel.LevelObjects[i] is Butterfly)
                                                {
                                                    // For a Butterfly, Y steps Row through 0 to 3 and
                                                    // wraps.
                                                    Game1.CurrentLevel.LevelObjects[i].Row += 1; if (Game1.CurrentLevel.LevelObjects[i].Row > 3) { Game1.CurrentLevel.LevelObjects[i].Row = 0; }
                                                }
                                                else if (Input.IsKeyDown(Keys.H) && Game1.CurrentLevel.LevelObjects[i] is Butterfly)
                                                {
                                                    // Holding H sets positions[0] to [3] from the
                                                    // unsnapped mouse point with W, E, R and T, then
                                                    // calls changeTarget, as for the Firefly.
                                                    int x = (int)((int)Game1.Camera.Center.X - 640 / Game1.Camera.Zoom + Input.MousePosition.X / Game1.Camera.Zoom);
                                                    int y = (int)((int)Game1.Camera.Center.Y - 360 / Game1.Camera.Zoom + Input.MousePosition.Y / Game1.Camera.Zoom);
                                                    if (Input.KeyPressed(Keys.W))
                                                    { ((Butterfly)Game1.CurrentLevel.LevelObjects[i]).positions[0] = new Vector2(x, y); ((Butterfly)Game1.CurrentLevel.LevelObjects[i]).changeTarget(); }
                                                    else if (Input.KeyPressed(Keys.E))
                                                    { ((Butterfly)Game1.CurrentLevel.LevelObjects[i]).positions[1] = new Vector2(x, y); ((Butterfly)Game1.CurrentLevel.LevelObjects[i]).changeTarget(); }
                                                    else if (Input.KeyPressed(Keys.R))
                                                    { ((Butterfly)Game1.CurrentLevel.LevelObjects[i]).positions[2] = new Vector2(x, y); ((Butterfly)Game1.CurrentLevel.LevelObjects[i]).changeTarget(); }
                                                    else if (Input.KeyPressed(Keys.T))
                                                    { ((Butterfly)Game1.CurrentLevel.LevelObjects[i]).positions[3] = new Vector2(x, y); ((Butterfly)Game1.CurrentLevel.LevelObjects[i]).changeTarget(); }
                                                }
                                                else if (Input.KeyPressed(Keys.W) && Game1.CurrentLevel.LevelObjects[i] is FloorTilePuzzle)
                                                {
                                                    // For a FloorTilePuzzle, W steps Velocity.X through
                                                    // 0 to 4 and wraps.
                                                    Game1.CurrentLevel.LevelObjects[i].Velocity.X++;
                                                    if (Game1.CurrentLevel.LevelObjects[i].Velocity.X > 4) { Game1.CurrentLevel.LevelObjects[i].Velocity.X = 0; }
                                                }
                                                else if (Input.KeyPressed(Keys.R) && Game1.CurrentLevel.LevelObjects[i] is FloorTilePuzzle)
                                                {
                                                    // R toggles Size.Y: 0 becomes 1, and 1 becomes 2,
                                                    // which resets to 0.
                                                    Game1.CurrentLevel.LevelObjects[i].Size.Y++;
                                                    if (Game1.CurrentLevel.LevelObjects[i].Size.Y > 1) { Game1.CurrentLevel.LevelObjects[i].Size.Y = 0; }
                                                }
                                                else if (Input.KeyPressed(Keys.W) && Game1.CurrentLevel.LevelObjects[i] is MineCart)
                                                {
                                                    // For a MineCart, W toggles Frame between 0 and 1.
                                                    Game1.CurrentLevel.LevelObjects[i].Frame += 1; if (Game1.CurrentLevel.LevelObjects[i].Frame > 1) { Game1.CurrentLevel.LevelObjects[i].Frame = 0; }
                                                }
                                                else if (Input.KeyPressed(Keys.W) && Game1.CurrentLevel.LevelObjects[i] is MineGate)
                                                {
                                                    // For a MineGate, W steps Velocity.Y through 0 to 3
                                                    // and wraps.
                                                    Game1.CurrentLevel.LevelObjects[i].Velocity.Y++;
                                                    if (Game1.CurrentLevel.LevelObjects[i].Velocity.Y > 3) { Game1.CurrentLevel.LevelObjects[i].Velocity.Y = 0; }
                                                }
                                                else if (Input.KeyPressed(Keys.K) && Game1.CurrentLevel.LevelObjects[i] is MineGate)
                                                {

                                                }
                                                else if (Input.KeyPressed(Keys.W) && Game1.CurrentLevel.LevelObjects[i] is ExtendABridge)
                                                {
                                                    // For an ExtendABridge, W steps Velocity.X through 1
                                                    // to 4; a press at 4 resets to 1.
                                                    Game1.CurrentLevel.LevelObjects[i].Velocity.X += 1f; if (Game1.CurrentLevel.LevelObjects[i].Velocity.X > 4f) { Game1.CurrentLevel.LevelObjects[i].Velocity.X = 1; }
                                                }
                                                else if (Input.KeyPressed(Keys.E) && Game1.CurrentLevel.LevelObjects[i] is ExtendABridge)
                                                {
                                                    Game1.CurrentLevel.LevelObjects[i].Velocity.Y += 2f; if (Game1.CurrentLevel.LevelObjects[i].Velocity.Y > 20f) { Game1.CurrentLevel.LevelObjects[i].Velocity.X = 4; }
                                                }

                                                else if (Input.KeyPressed(Keys.W) && Game1.CurrentLevel.LevelObjects[i] is TrackJunction)
                                                {
                                                    if (((TrackJunction)Game1.CurrentLevel.LevelObjects[i]).Avail1) { ((TrackJunction)Game1.CurrentLevel.LevelObjects[i]).Avail1 = false; } else { ((TrackJunction)Game1.CurrentLevel.LevelObjects[i]).Avail1 = true; }
                                                }
                                                else if (Input.KeyPressed(Keys.E) && Game1.CurrentLevel.LevelObjects[i] is TrackJunction)
                                                {
                                                    if (((TrackJunction)Game1.CurrentLevel.LevelObjects[i]).Avail2) { ((TrackJunction)Game1.CurrentLevel.LevelObjects[i]).Avail2 = false; } else { ((TrackJunction)Game1.CurrentLevel.LevelObjects[i]).Avail2 = true; }
                                                }
                                                else if (Input.KeyPressed(Keys.R) && Game1.CurrentLevel.LevelObjects[i] is TrackJunction)
                                                {
                                                    if (((TrackJunction)Game1.CurrentLevel.LevelObjects[i]).Avail3) { ((TrackJunction)Game1.CurrentLevel.LevelObjects[i]).Avail3 = false; } else { ((TrackJunction)Game1.CurrentLevel.LevelObjects[i]).Avail3 = true; }
                                                }
                                                else if (Input.KeyPressed(Keys.T) && Game1.CurrentLevel.LevelObjects[i] is TrackJunction)
                                                {
                                                    if (((TrackJunction)Game1.CurrentLevel.LevelObjects[i]).Avail4) { ((TrackJunction)Game1.CurrentLevel.LevelObjects[i]).Avail4 = false; } else { ((TrackJunction)Game1.CurrentLevel.LevelObjects[i]).Avail4 = true; }
                                                }
                                                else if (Input.KeyPressed(Keys.Y) && Game1.CurrentLevel.LevelObjects[i] is TrackJunction)
                                                {
                                                    if (((TrackJunction)Game1.CurrentLevel.LevelObjects[i]).Avail5) { ((TrackJunction)Game1.CurrentLevel.LevelObjects[i]).Avail5 = false; } else { ((TrackJunction)Game1.CurrentLevel.LevelObjects[i]).Avail5 = true; }
                                                }
                                                else if (Input.KeyPressed(Keys.I) && Game1.CurrentLevel.LevelObjects[i] is TrackJunction)
                                                {
                                                    if (((TrackJunction)Game1.CurrentLevel.LevelObjects[i]).Avail6) { ((TrackJunction)Game1.CurrentLevel.LevelObjects[i]).Avail6 = false; } else { ((TrackJunction)Game1.CurrentLevel.LevelObjects[i]).Avail6 = true; }
                                                }
                                                else if (Input.KeyPressed(Keys.F) && Game1.CurrentLevel.LevelObjects[i] is TrackJunction)
                                                {
                                                    // F steps Frame through 0 to 5 and wraps.
                                                    Game1.CurrentLevel.LevelObjects[i].Frame++;
                                                    if (Game1.CurrentLevel.LevelObjects[i].Frame > 5) { Game1.CurrentLevel.LevelObjects[i].Frame = 0; }
                                                }
                                                else if (Input.KeyPressed(Keys.W) && Game1.CurrentLevel.LevelObjects[i] is MirrorPuzzleTile)
                                                {
                                                    // For a MirrorPuzzleTile, W cycles Frame through 0,
                                                    // 1 and 3, then back to 0. Reaching 2 jumps to 3,
                                                    // and 4 resets to 0, so Frame 2 is never set here.
                                                    Game1.CurrentLevel.LevelObjects[i].Frame++;
                                                    if (Game1.CurrentLevel.LevelObjects[i].Frame == 2) { Game1.CurrentLevel.LevelObjects[i].Frame = 3; }
                                                    if (Game1.CurrentLevel.LevelObjects[i].Frame > 3) { Game1.CurrentLevel.LevelObjects[i].Frame = 0; }
                                                }
                                                else if (Input.IsKeyDown(Keys.W) && Game1.CurrentLevel.LevelObjects[i] is SpikeLog)
                                                {
                                                    // For a SpikeLog, holding W changes Velocity.Y by
                                                    // 32, with Down taking priority, the same as
                                                    // SpikeBall and FloorSaw.
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { Game1.CurrentLevel.LevelObjects[i].Velocity.Y -= 32; }
                                                    else if (Input.KeyPressed(Keys.Up))
                                                    { Game1.CurrentLevel.LevelObjects[i].Velocity.Y += 32; }
                                                }
                                                else if (Input.KeyPressed(Keys.E) && Game1.CurrentLevel.LevelObjects[i] is SpikeLog)
                                                {
                                                    // E steps Velocity.Z through 1 to 4, wrapping to 1.
                                                    Game1.CurrentLevel.LevelObjects[i].Velocity.Z += 1;
                                                    if (Game1.CurrentLevel.LevelObjects[i].Velocity.Z > 4) { Game1.CurrentLevel.LevelObjects[i].Velocity.Z = 1; }

                                                }
                                                else if (Input.IsKeyDown(Keys.R) && Game1.CurrentLevel.LevelObjects[i] is SpikeLog)
                                                {
                                                    // Holding R changes Velocity.X by 0.5.
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { Game1.CurrentLevel.LevelObjects[i].Velocity.X -= 0.5f; }
                                                    else if (Input.KeyPressed(Keys.Up))
                                                    { Game1.CurrentLevel.LevelObjects[i].Velocity.X += .5f; }
                                                }
                                                else if (Input.IsKeyDown(Keys.T) && Game1.CurrentLevel.LevelObjects[i] is SpikeLog)
                                                {
                                                    // Holding T changes Size.Y by 1, with Down taking
                                                    // priority; SpikeBall and FloorSaw have no such
                                                    // binding.
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { Game1.CurrentLevel.LevelObjects[i].Size.Y -= 1f; }
                                                    else if (Input.KeyPressed(Keys.Up))
                                                    { Game1.CurrentLevel.LevelObjects[i].Size.Y += 1f; }
                                                }
                                                else if (Input.IsKeyDown(Keys.R) && Game1.CurrentLevel.LevelObjects[i] is SwitchBasic)
                                                {
                                                    // For a SwitchBasic, holding R steps Row by 1, with
                                                    // Down taking priority.
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { Game1.CurrentLevel.LevelObjects[i].Row -= 1; }
                                                    else if (Input.KeyPressed(Keys.Up))
                                                    { Game1.CurrentLevel.LevelObjects[i].Row += 1; }
                                                }
                                                else if (Input.KeyPressed(Keys.R) && Game1.CurrentLevel.LevelObjects[i] is SwitchFoot)
                                                {
                                                    // For a SwitchFoot, R toggles Row between 0 and 1.
                                                    Game1.CurrentLevel.LevelObjects[i].Row += 1;
                                                    if (Game1.CurrentLevel.LevelObjects[i].Row > 1) { Game1.CurrentLevel.LevelObjects[i].Row = 0; }


                                                }

                                                else if (Input.IsKeyDown(Keys.E) && Game1.CurrentLevel.LevelObjects[i] is ConduitNode)
                                                {
                                                    // For a ConduitNode, holding E picks a groundLaser
                                                    // slot by arrow: Up 0, Right 1, Down 2, Left 3. The
                                                    // ifs are not exclusive, so with several arrows in
                                                    // one call the last one tested wins, in the order
                                                    // Up, Down, Right, Left.
                                                    int addNum = -1;
                                                    if (Input.KeyPressed(Keys.Up))
                                                    { addNum = 0; }
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { addNum = 2; }
                                                    if (Input.KeyPressed(Keys.Right))
                                                    { addNum = 1; }
                                                    if (Input.KeyPressed(Keys.Left))
                                                    { addNum = 3; }
                                                    // A value of -1 means no arrow was pressed in this
                                                    // call, so no slot changes.
                                                    if (addNum != -1)
                                                    {
                                                        ((ConduitNode)Game1.CurrentLevel.LevelObjects[i]).groundLaser[addNum] ++;
                                                        // The chosen slot steps through 0 to 7 and wraps to
                                                        // 0.
                                                        if (((ConduitNode)Game1.CurrentLevel.LevelObjects[i]).groundLaser[addNum] > 7) { ((ConduitNode)Game1.CurrentLevel.LevelObjects[i]).groundLaser[addNum] = 0; }
                                                    }
                                                }
                                                else if (Input.KeyPressed(Keys.W) && Game1.CurrentLevel.LevelObjects[i] is ConduitNode)
                                                {
                                                    // W steps Velocity.X through 1 to 6; a press at 6
                                                    // resets to 1.
                                                    Game1.CurrentLevel.LevelObjects[i].Velocity.X++;
                                                    if (Game1.CurrentLevel.LevelObjects[i].Velocity.X > 6) { Game1.CurrentLevel.LevelObjects[i].Velocity.X = 1; }
                                                }
                                                else if (Input.IsKeyDown(Keys.E) && Game1.CurrentLevel.LevelObjects[i] is StraightOrTurn)
                                                {
                                                }
                                                else if (Input.KeyPressed(Keys.W) && Game1.CurrentLevel.LevelObjects[i] is StraightOrTurn)
                                                {
                                                    // For a StraightOrTurn, W cycles Frame through 0, 1,
                                                    // 2 and 20, then back to 0. Any value outside those
                                                    // four also goes to 0.
                                                    if (Game1.CurrentLevel.LevelObjects[i].Frame == 0) { Game1.CurrentLevel.LevelObjects[i].Frame = 1; } else if (Game1.CurrentLevel.LevelObjects[i].Frame == 1) { Game1.CurrentLevel.LevelObjects[i].Frame = 2; } else if (Game1.CurrentLevel.LevelObjects[i].Frame == 2) { Game1.CurrentLevel.LevelObjects[i].Frame = 20; } else { Game1.CurrentLevel.LevelObjects[i].Frame = 0; }
                                                }
                                                else if (Input.IsKeyDown(Keys.W) && Game1.CurrentLevel.LevelObjects[i] is SwitchLaser)
                                                {
                                                    // For a SwitchLaser, holding W changes Velocity.Z by
                                                    // 8, with Down taking priority.
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { Game1.CurrentLevel.LevelObjects[i].Velocity.Z -= 8; }
                                                    else if (Input.KeyPressed(Keys.Up))
                                                    { Game1.CurrentLevel.LevelObjects[i].Velocity.Z += 8; }
                                                }
                                                else if (Input.KeyPressed(Keys.R) && Game1.CurrentLevel.LevelObjects[i] is SwitchLaser)
                                                {
                                                    // R steps Velocity.X through 0 to 3 and wraps.
                                                    Game1.CurrentLevel.LevelObjects[i].Velocity.X += 1;
                                                    if (Game1.CurrentLevel.LevelObjects[i].Velocity.X > 3) { Game1.CurrentLevel.LevelObjects[i].Velocity.X = 0; }

                                                }
                                                else if (Input.IsKeyDown(Keys.W) && Game1.CurrentLevel.LevelObjects[i] is LaserShooter)
                                                {
                                                    // For a LaserShooter, holding W changes Velocity.Z
                                                    // by 8, as for SwitchLaser.
                                                    if (Input.KeyPressed(Keys.Down))
                                                    { Game1.CurrentLevel.LevelObjects[i].Velocity.Z -= 8; }
                                                    else if (Input.KeyPressed(Keys.Up))
                                                    { Game1.CurrentLevel.LevelObjects[i].Velocity.Z += 8; }
                                                }
                                                else if (Input.KeyPressed(Keys.R) && Game1.CurrentLevel.LevelObjects[i] is SpinBridge)
                                                {
                                                    // For a SpinBridge, R toggles Row between 0 and 1.
                                                    Game1.CurrentLevel.LevelObjects[i].Row += 1;
                                                    if (Game1.CurrentLevel.LevelObjects[i].Row > 1) { Game1.CurrentLevel.LevelObjects[i].Row = 0; }
                                                }
                                                else if (Input.KeyPressed(Keys.W) && Game1.CurrentLevel.LevelObjects[i] is SpinBridge)
                                                {
                                                    // W toggles Velocity.X between 0 and 1.
                                                    Game1.CurrentLevel.LevelObjects[i].Velocity.X++;
                                                    if (Game1.CurrentLevel.LevelObjects[i].Velocity.X > 1) { Game1.CurrentLevel.LevelObjects[i].Velocity.X = 0; }


                                                }

                                                else if (Input.IsKeyDown(Keys.Q))
                                                {

                                                    // This is the fallback for any type with no earlier
                                                    // match: holding Q resizes. The step is 2, or 8 with
                                                    // Shift, and always 16 for an EnemySpawner, which
                                                    // overrides the Shift choice.
                                                    int amnt = 2;
                                                    if (Input.IsKeyDown(Keys.RightShift) || Input.IsKeyDown(Keys.LeftShift)) { amnt = 8; }
                                                    if (Game1.CurrentLevel.LevelObjects[i] is EnemySpawner) { amnt = 16; }
                                                    // Only one arrow acts per call. Right and Left widen
                                                    // or narrow Size.X; Up shrinks Size.Z and Down grows
                                                    // it.
                                                    if (Input.KeyPressed(Keys.Right))
                                                    { Game1.CurrentLevel.LevelObjects[i].Size.X += amnt; }
                                                    else if (Input.KeyPressed(Keys.Left))
                                                    { Game1.CurrentLevel.LevelObjects[i].Size.X -= amnt; }
                                                    else if (Input.KeyPressed(Keys.Up))
                                                    { Game1.CurrentLevel.LevelObjects[i].Size.Z -= amnt; }
                                                    else if (Input.KeyPressed(Keys.Down))
                                                    { Game1.CurrentLevel.LevelObjects[i].Size.Z += amnt; }
                                                }
                                                else if (Input.KeyPressed(Keys.Right) && Input.IsKeyUp(Keys.Space))
                                                {
                                                    // This is the last fallback: an arrow press moves
                                                    // the object by 4, or 64 with either Shift. It is
                                                    // reached only when no held letter key matched this
                                                    // object's type above.
                                                    int amnt = 4;
                                                    if (Input.IsKeyDown(Keys.RightShift) || Input.IsKeyDown(Keys.LeftShift)) { amnt = 64; }
                                                    // A MovingPlatform moves its startPosition by a
                                                    // fixed 32 instead, whatever Shift says, and its
                                                    // Position is not touched here.
                                                    if (Game1.CurrentLevel.LevelObjects[i] is MovingPlatform)
                                                    { ((MovingPlatform)Game1.CurrentLevel.LevelObjects[i]).startPosition.X += 32; }
                                                    else { Game1.CurrentLevel.LevelObjects[i].Position.X += amnt; }

                                                    // SpikeBall, FourWayLaser and FloorSaw get Init
                                                    // called after every move or snap in this group.
                                                    if ((Game1.CurrentLevel.LevelObjects[i] is SpikeBall) || (Game1.CurrentLevel.LevelObjects[i] is FourWayLaser)
                                                        || (Game1.CurrentLevel.LevelObjects[i] is FourWayLaser) || (Game1.CurrentLevel.LevelObjects[i] is FloorSaw))
                                                    { Game1.CurrentLevel.LevelObjects[i].Init(); }
                                                }
                                                else if (Input.KeyPressed(Keys.Left) && Input.IsKeyUp(Keys.Space))
                                                {
                                                    // Left mirrors Right with the same step sizes and
                                                    // the same MovingPlatform rule.
                                                    int amnt = 4;
                                                    if (Input.IsKeyDown(Keys.RightShift) || Input.IsKeyDown(Keys.LeftShift)) { amnt = 64; }
                                                    if (Game1.CurrentLevel.LevelObjects[i] is MovingPlatform)
                                                    { ((MovingPlatform)Game1.CurrentLevel.LevelObjects[i]).startPosition.X -= 32; }
                                                    else { Game1.CurrentLevel.LevelObjects[i].Position.X -= amnt; }
                                                    if ((Game1.CurrentLevel.LevelObjects[i] is SpikeBall) || (Game1.CurrentLevel.LevelObjects[i] is FourWayLaser)
                                                        || (Game1.CurrentLevel.LevelObjects[i] is FourWayLaser) || (Game1.CurrentLevel.LevelObjects[i] is FloorSaw))
                                                    { Game1.CurrentLevel.LevelObjects[i].Init(); }
                                                }
                                                else if (Input.KeyPressed(Keys.Up) && Input.IsKeyUp(Keys.Space))
                                                {
                                                    // Up moves toward smaller Z, the same direction in
                                                    // which the camera's W and Up lower the target's Y.
                                                    int amnt = 4;
                                                    if (Input.IsKeyDown(Keys.RightShift) || Input.IsKeyDown(Keys.LeftShift)) { amnt = 64; }
                                                    if (Game1.CurrentLevel.LevelObjects[i] is MovingPlatform)
                                                    { ((MovingPlatform)Game1.CurrentLevel.LevelObjects[i]).startPosition.Z -= 32; }
                                                    else { Game1.CurrentLevel.LevelObjects[i].Position.Z -= amnt; }
                                                    // Zdepth shifts by the same amount as the Z move, so
                                                    // for an ordinary object its offset from Position.Z
                                                    // is kept. Left and Right leave Zdepth alone.
                                                    Game1.CurrentLevel.LevelObjects[i].Zdepth -= amnt;
                                                    if ((Game1.CurrentLevel.LevelObjects[i] is SpikeBall) || (Game1.CurrentLevel.LevelObjects[i] is FourWayLaser)
                                                        || (Game1.CurrentLevel.LevelObjects[i] is FourWayLaser) || (Game1.CurrentLevel.LevelObjects[i] is FloorSaw))
                                                    { Game1.CurrentLevel.LevelObjects[i].Init(); }
                                                }
                                                else if (Input.KeyPressed(Keys.Down) && Input.IsKeyUp(Keys.Space))
                                                {
                                                    int amnt = 4;
                                                    if (Input.IsKeyDown(Keys.RightShift) || Input.IsKeyDown(Keys.LeftShift)) { amnt = 64; }
                                                    if (Game1.CurrentLevel.LevelObjects[i] is MovingPlatform)
                                                    { ((MovingPlatform)Game1.CurrentLevel.LevelObjects[i]).startPosition.Z += 32; }
                                                    else { Game1.CurrentLevel.LevelObjects[i].Position.Z += amnt; }
                                                    // Down adds the same amount to Zdepth as to Z.
                                                    Game1.CurrentLevel.LevelObjects[i].Zdepth += amnt;
                                                    if ((Game1.CurrentLevel.LevelObjects[i] is SpikeBall) || (Game1.CurrentLevel.LevelObjects[i] is FourWayLaser)
                                                        || (Game1.CurrentLevel.LevelObjects[i] is FourWayLaser) || (Game1.CurrentLevel.LevelObjects[i] is FloorSaw))
                                                    { Game1.CurrentLevel.LevelObjects[i].Init(); }
                                                }
                                                else if (Input.KeyPressed(Keys.OemPeriod) && Input.IsKeyUp(Keys.Space))
                                                {
                                                    // Period snaps Position X and Z down to the 64 grid:
                                                    // 150 becomes 128. Truncation goes toward zero, so
                                                    // -70 becomes -64. Zdepth isn't changed by the snap.
                                                    Game1.CurrentLevel.LevelObjects[i].Position.X = (int)(Game1.CurrentLevel.LevelObjects[i].Position.X / 64) * 64;
                                                    Game1.CurrentLevel.LevelObjects[i].Position.Z = (int)(Game1.CurrentLevel.LevelObjects[i].Position.Z / 64) * 64;

                                                    if ((Game1.CurrentLevel.LevelObjects[i] is SpikeBall) || (Game1.CurrentLevel.LevelObjects[i] is FourWayLaser)
                                                        || (Game1.CurrentLevel.LevelObjects[i] is FourWayLaser) || (Game1.CurrentLevel.LevelObjects[i] is FloorSaw))
                                                    { Game1.CurrentLevel.LevelObjects[i].Init(); }
                                                }
                                                else if (Input.KeyPressed(Keys.OemComma) && Input.IsKeyUp(Keys.Space))
                                                {
                                                    // Comma snaps to the center of the 64 cell instead:
                                                    // 150 becomes 160, and 40 becomes 32.
                                                    Game1.CurrentLevel.LevelObjects[i].Position.X = (int)(Game1.CurrentLevel.LevelObjects[i].Position.X / 64) * 64 + 32;
                                                    Game1.CurrentLevel.LevelObjects[i].Position.Z = (int)(Game1.CurrentLevel.LevelObjects[i].Position.Z / 64) * 64 + 32;

                                                    if ((Game1.CurrentLevel.LevelObjects[i] is SpikeBall) || (Game1.CurrentLevel.LevelObjects[i] is FourWayLaser)
                                                        || (Game1.CurrentLevel.LevelObjects[i] is FourWayLaser) || (Game1.CurrentLevel.LevelObjects[i] is FloorSaw))
                                                    { Game1.CurrentLevel.LevelObjects[i].Init(); }
                                                }
                                                #endregion


                                            }
                                        }
                                    }
                                }
                                #region//deleting / copying
                                // Minus or D deletes all selected objects. References are gathered
                                // first and removed by object, because removing by index would
                                // shift the later indexes and hit the wrong objects.
                                if (Input.KeyPressed(Keys.OemMinus) || Input.KeyPressed(Keys.D))
                                {
                                    List<LevelObject> deleteObjs = new List<LevelObject>();

                                    foreach (int s in Game1.selectedIndexes)
                                    {
                                        // The indexes are read before any removal, while they
                                        // still match the list.
                                        deleteObjs.Add(Game1.CurrentLevel.LevelObjects[s]);
                                    }
                                    foreach (LevelObject o in deleteObjs)
                                    {
                                        // List.Remove drops the first element equal to each
                                        // gathered reference.
                                        Game1.CurrentLevel.LevelObjects.Remove(o);
                                    }
                                    // The stored indexes would now point at other objects, so the
                                    // selection is emptied.
                                    Game1.selectedIndexes.Clear();
                                }
                                // Plus or C copies the selection into Game1.pasteObjects,
                                // replacing whatever it held before.
                                if (Input.KeyPressed(Keys.OemPlus) || Input.KeyPressed(Keys.C))
                                {
                                    Game1.pasteObjects.Clear();
                                    foreach (int c in Game1.selectedIndexes)
                                    {
                                        // Each copy is a fresh object from ObjectTypes.ReturnTile
                                        // for the original's Name, and only the common fields
                                        // listed below are copied over. Fields outside this list
                                        // keep what ReturnTile gave the new object.
                                        LevelObject copyObj = ObjectTypes.ReturnTile(Game1.CurrentLevel.LevelObjects[c].Name);
                                        copyObj.Velocity = Game1.CurrentLevel.LevelObjects[c].Velocity;
                                        copyObj.Size = Game1.CurrentLevel.LevelObjects[c].Size;
                                        copyObj.Center = Game1.CurrentLevel.LevelObjects[c].Center;
                                        copyObj.TwoDimentional = Game1.CurrentLevel.LevelObjects[c].TwoDimentional;
                                        copyObj.Scale = Game1.CurrentLevel.LevelObjects[c].Scale;
                                        copyObj.Alpha = Game1.CurrentLevel.LevelObjects[c].Alpha;
                                        copyObj.Se = Game1.CurrentLevel.LevelObjects[c].Se;
                                        copyObj.Frame = Game1.CurrentLevel.LevelObjects[c].Frame;
                                        copyObj.Row = Game1.CurrentLevel.LevelObjects[c].Row;
                                        copyObj.Timer = Game1.CurrentLevel.LevelObjects[c].Timer;
                                        copyObj.IDNumber = Game1.CurrentLevel.LevelObjects[c].IDNumber;
                                        copyObj.Collidable = Game1.CurrentLevel.LevelObjects[c].Collidable;
                                        copyObj.Breakable = Game1.CurrentLevel.LevelObjects[c].Breakable;
                                        // This is the mouse's world point, from the same
                                        // camera-center formula used elsewhere.
                                        Vector2 pos = new Vector2((int)Game1.Camera.Center.X - 640 / Game1.Camera.Zoom, (int)Game1.Camera.Center.Y - 360 / Game1.Camera.Zoom) + new Vector2(Input.MousePosition.X, Input.MousePosition.Y) / Game1.Camera.Zoom;
                                        // The point is snapped to 4 here, and with Shift further
                                        // down to 64.
                                        int curX = (int)(pos.X / 4) * 4;
                                        int curY = (int)(pos.Y / 4) * 4;
                                        if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
                                        {
                                            curX = (int)(curX / 64) * 64;
                                            curY = (int)(curY / 64) * 64;
                                            pos.X = curX;
                                            pos.Y = curY;
                                        }
                                        // Position stores where the object sits relative to the
                                        // mouse. Mouse (1000, 600) and an object at (1100, 640)
                                        // give (-100, -40), snapped to 4, then negated to (100,
                                        // 40). Pasting with the mouse at (2000, 800) puts it at
                                        // (2100, 840).
                                        copyObj.Position.X = pos.X - Game1.CurrentLevel.LevelObjects[c].Position.X;
                                        copyObj.Position.Z = pos.Y - Game1.CurrentLevel.LevelObjects[c].Position.Z;
                                        copyObj.Position.X = (int)(copyObj.Position.X / 4) * 4;
                                        copyObj.Position.Z = (int)(copyObj.Position.Z / 4) * 4;
                                        // Negation turns mouse-minus-object into
                                        // object-minus-mouse, the offset that the paste code adds
                                        // to the click point. Position.Y is negated as well.
                                        copyObj.Position *= -1;
                                        Game1.pasteObjects.Add(copyObj);
                                    }
                                    // Clearing the selection ends the copy, so the next left click
                                    // made with nothing selected pastes the buffer.
                                    Game1.selectedIndexes.Clear();
                                }
                                #endregion
                            }
                        }
                        else
                        {
                            #region//subSelection manual
                            // In single-object mode, J returns to whole-selection mode.
                            if (Input.KeyPressed(Keys.J)) { Game1.subSelectedIndex = -1; }
                            else if (Input.KeyPressed(Keys.OemCloseBrackets) || Input.KeyPressed(Keys.D1))
                            {
                                // Close bracket or D1 moves to the next selected entry, wrapping
                                // from the last back to 0. In placement mode, D1 steps the object
                                // type backwards instead.
                                if (Game1.subSelectedIndex < Game1.selectedIndexes.Count - 1) { Game1.subSelectedIndex += 1; } else { Game1.subSelectedIndex = 0; }
                            }
                            else if (Input.KeyPressed(Keys.OemOpenBrackets) || Input.KeyPressed(Keys.D2))
                            {
                                // Open bracket or D2 moves back one entry, wrapping from 0 to the
                                // last.
                                if (Game1.subSelectedIndex > 0) { Game1.subSelectedIndex -= 1; } else { Game1.subSelectedIndex = Game1.selectedIndexes.Count - 1; }
                            }
                            else if (Input.KeyPressed(Keys.OemMinus) || Input.KeyPressed(Keys.D))
                            {
                                // Minus or D here deletes only the sub-selected object and keeps
                                // the others selected.
                                List<LevelObject> deleteObprs = new List<LevelObject>();

                                foreach (int s in Game1.selectedIndexes)
                                {
                                    deleteObprs.Add(Game1.CurrentLevel.LevelObjects[s]);
                                }

                                // Only the sub-selected object is removed, by index. The reference
                                // list taken just before still includes it, so it simply won't be
                                // found again.
                                Game1.CurrentLevel.LevelObjects.RemoveAt(Game1.selectedIndexes[Game1.subSelectedIndex]);

                                Game1.selectedIndexes.Clear();
                                // The selection is rebuilt by finding the surviving objects again,
                                // since the removal shifts later indexes down by one. Selection
                                // [3, 7, 9] with subSelectedIndex 1 removes the object at 7, and
                                // the rebuild gives [3, 8].
                                for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                                {
                                    foreach (LevelObject o in deleteObprs)
                                    {
                                        if (o == Game1.CurrentLevel.LevelObjects[i]) { Game1.selectedIndexes.Add(i); }
                                    }
                                }
                                // The mode returns to whole-selection after a delete, since the
                                // old sub index may now be past the end.
                                Game1.subSelectedIndex = -1;
                            }
                            #endregion
                        }
                    }
                    // This is placement mode. It runs after the selection block in the same call,
                    // so a delete or copy that just cleared the selection is followed at once by
                    // these checks.
                    if (Game1.selectedIndexes.Count == 0)
                    {
                        // Type stepping and template edits are disabled while pasteLights holds
                        // anything.
                        if (Game1.pasteLights.Count == 0)
                        {

                            // Wheel down, open bracket or D1 steps to the previous type, and
                            // stepping below 0 wraps to the last entry.
                            if (Input.MouseScrollDown || Input.KeyPressed(Keys.OemOpenBrackets) || Input.KeyPressed(Keys.D1))
                            {
                                scrollNum -= 1;
                                if (scrollNum < 0) { scrollNum = ObjectTypes.objecttypes.Length - 1; }
                                // cursorTarget is replaced by a new template on each step, so
                                // edits made to the previous template are dropped.
                                ObjectTypes.cursorTarget = ObjectTypes.ReturnTile(ObjectTypes.objecttypes[scrollNum]);
                            }
                            else if (Input.MouseScrollUp || Input.KeyPressed(Keys.OemCloseBrackets) || Input.KeyPressed(Keys.D2))
                            {
                                // Wheel up, close bracket or D2 steps forward, wrapping past the
                                // last entry to 0.
                                scrollNum += 1;
                                if (scrollNum > ObjectTypes.objecttypes.Length - 1) { scrollNum = 0; }
                                ObjectTypes.cursorTarget = ObjectTypes.ReturnTile(ObjectTypes.objecttypes[scrollNum]);
                            }

                            // Holding N on one of the listed template types edits the template's
                            // IDNumber with the same steps as the selected-object N binding: 1, or
                            // 5 with Left Shift, and 25 sideways.
                            if (Input.IsKeyDown(Keys.N) && (ObjectTypes.cursorTarget is Door || ObjectTypes.cursorTarget is NPC || ObjectTypes.cursorTarget is CollisionRect || ObjectTypes.cursorTarget is MovingPlatform || ObjectTypes.cursorTarget is SwitchHit || ObjectTypes.cursorTarget is SwitchPressure || ObjectTypes.cursorTarget is RaisingWall
                                    || ObjectTypes.cursorTarget is Chest || ObjectTypes.cursorTarget is Sign || ObjectTypes.cursorTarget is BreakAwayPlatform || ObjectTypes.cursorTarget is DoorGate || ObjectTypes.cursorTarget is BombableWall
                                    || ObjectTypes.cursorTarget is BombableGeneric || ObjectTypes.cursorTarget is SpawnRectangle || ObjectTypes.cursorTarget is CuttableGeneric || ObjectTypes.cursorTarget is PickUpItem))
                            {
                                int amnt = 1; if (Input.IsKeyDown(Keys.LeftShift)) { amnt = 5; }
                                if (Input.KeyPressed(Keys.Up)) { ObjectTypes.cursorTarget.IDNumber += amnt; }
                                if (Input.KeyPressed(Keys.Down)) { ObjectTypes.cursorTarget.IDNumber -= amnt; }
                                if (Input.KeyPressed(Keys.Left)) { ObjectTypes.cursorTarget.IDNumber -= 25; }
                                if (Input.KeyPressed(Keys.Right)) { ObjectTypes.cursorTarget.IDNumber += 25; }
                            }


                            else if (Input.KeyPressed(Keys.B) && ObjectTypes.cursorTarget is FlipRect)
                            {
                                // B flips bigone on the FlipRect template, and FlipRects drawn by
                                // dragging then get bigone set.
                                if (((FlipRect)ObjectTypes.cursorTarget).bigone) { ((FlipRect)ObjectTypes.cursorTarget).bigone = false; }
                                else { ((FlipRect)ObjectTypes.cursorTarget).bigone = true; }
                            }
                            else if (Input.KeyPressed(Keys.W) && ObjectTypes.cursorTarget is ArrowTrap)
                            {
                                // W steps the ArrowTrap template's Velocity.X through 0 to 3, and
                                // placement copies that Velocity onto the new trap.
                                ObjectTypes.cursorTarget.Velocity.X += 1f; if (ObjectTypes.cursorTarget.Velocity.X > 3f) { ObjectTypes.cursorTarget.Velocity.X = 0; }

                            }
                            else if (Input.KeyPressed(Keys.R) && ObjectTypes.cursorTarget is WasteSkull)
                            {
                                ((WasteSkull)ObjectTypes.cursorTarget).rotation++;
                                // R steps the WasteSkull template's rotation through 0 to 3, and
                                // placement copies it.
                                if (((WasteSkull)ObjectTypes.cursorTarget).rotation > 3) { ((WasteSkull)ObjectTypes.cursorTarget).rotation = 0; }
                            }
                            else if (Input.KeyPressed(Keys.W) && ObjectTypes.cursorTarget is PuzzlePlatform)
                            {
                                // W steps the PuzzlePlatform template's Frame through 0 to 2.
                                // Placement copies the Frame and calls Init on the new object.
                                ObjectTypes.cursorTarget.Frame++;
                                if (ObjectTypes.cursorTarget.Frame > 2) { ObjectTypes.cursorTarget.Frame = 0; }
                            }
                            else if (Input.KeyPressed(Keys.W) && ObjectTypes.cursorTarget is FruitOverlay)
                            {
                                // W steps the FruitOverlay template's Frame through 0 to 4 and
                                // calls Init on the template itself.
                                ObjectTypes.cursorTarget.Frame++;
                                if (ObjectTypes.cursorTarget.Frame > 4) { ObjectTypes.cursorTarget.Frame = 0; }
                                ObjectTypes.cursorTarget.Init();
                            }
                            else if (Input.KeyPressed(Keys.R) && ObjectTypes.cursorTarget is WaterPipe)
                            {
                                // R steps the WaterPipe template's Velocity.X through 0 to 3.
                                ObjectTypes.cursorTarget.Velocity.X += 1; if (ObjectTypes.cursorTarget.Velocity.X > 3f) { ObjectTypes.cursorTarget.Velocity.X = 0; }
                            }
                            else if (Input.KeyPressed(Keys.R) && ObjectTypes.cursorTarget is CollisionRect)
                            {
                                // R steps the CollisionRect template's SecondID through 0 to 4,
                                // and each dragged rectangle takes this value.
                                ObjectTypes.cursorTarget.SecondID += 1;
                                if (ObjectTypes.cursorTarget.SecondID > 4) { ObjectTypes.cursorTarget.SecondID = 0; }
                            }
                        }
                        // This handles a left click with nothing selected. FlipRect and
                        // CollisionRect templates start a drag here and create their object on
                        // release; every other type places or pastes on the press itself.
                        if (Input.MouseLeftButtonPressed)
                        {
                            if (ObjectTypes.cursorTarget is FlipRect)
                            {
                                if (Game1.pasteObjects.Count > 0)
                                { Game1.pasteObjects.Clear(); }
                                Game1.selectedIndexes.Clear();
                                // The FlipRect drag start is kept unsnapped; the release code
                                // rounds it to a 32 grid.
                                selectingRectStart = new Vector2((int)Game1.Camera.Center.X - 640 / Game1.Camera.Zoom, (int)Game1.Camera.Center.Y - 360 / Game1.Camera.Zoom) + new Vector2(Input.MousePosition.X, Input.MousePosition.Y) / Game1.Camera.Zoom;
                            }
                            else if (ObjectTypes.cursorTarget is CollisionRect)
                            {
                                if (Game1.pasteObjects.Count > 0)
                                { Game1.pasteObjects.Clear(); }
                                Game1.selectedIndexes.Clear();
                                selectingRectStart = new Vector2((int)Game1.Camera.Center.X - 640 / Game1.Camera.Zoom, (int)Game1.Camera.Center.Y - 360 / Game1.Camera.Zoom) + new Vector2(Input.MousePosition.X, Input.MousePosition.Y) / Game1.Camera.Zoom;

                                // The CollisionRect start snaps to 4, or to 64 with Left Shift
                                // only.
                                selectingRectStart.X = (int)selectingRectStart.X / 4 * 4;
                                selectingRectStart.Y = (int)selectingRectStart.Y / 4 * 4;
                                if (Input.IsKeyDown(Keys.LeftShift))
                                {
                                    selectingRectStart.X = (int)selectingRectStart.X / 64 * 64;
                                    selectingRectStart.Y = (int)selectingRectStart.Y / 64 * 64;
                                }
                            }
                            else
                            {
                                // Placement resets the selection and sub-selection before adding
                                // anything.
                                Game1.selectedIndexes.Clear();

                                Game1.subSelectedIndex = -1;
                                // A filled paste buffer takes priority over the cursor type. It
                                // stays filled, so repeated clicks paste again until a copy, a
                                // right click, or a FlipRect or CollisionRect press clears it.
                                if (Game1.pasteObjects.Count > 0)
                                {
                                    foreach (LevelObject c in Game1.pasteObjects)
                                    {
                                        // Each click builds new objects from the buffer entries,
                                        // so the buffered objects themselves never enter the
                                        // level.
                                        LevelObject copyObj = ObjectTypes.ReturnTile(c.Name);
                                        copyObj.Velocity = c.Velocity;
                                        copyObj.Size = c.Size;
                                        copyObj.Center = c.Center;
                                        copyObj.TwoDimentional = c.TwoDimentional;
                                        copyObj.Scale = c.Scale;
                                        copyObj.Alpha = c.Alpha;
                                        copyObj.Se = c.Se;
                                        copyObj.Frame = c.Frame;
                                        copyObj.Row = c.Row;
                                        copyObj.Timer = c.Timer;
                                        copyObj.IDNumber = c.IDNumber;
                                        copyObj.Collidable = c.Collidable;
                                        copyObj.Breakable = c.Breakable;
                                        // The target X is the mouse's world X plus the stored
                                        // offset: mouse 2000 plus offset 100 gives 2100.
                                        int tempX = (int)((int)Game1.Camera.Center.X - 640 / Game1.Camera.Zoom + Input.MousePosition.X / Game1.Camera.Zoom + c.Position.X);
                                        int tempY = (int)((int)Game1.Camera.Center.Y - 360 / Game1.Camera.Zoom + Input.MousePosition.Y / Game1.Camera.Zoom + c.Position.Z);
                                        // Shift snaps each sum to 64 after the offset is added, so
                                        // a shifted paste puts each object on the 64 grid on its
                                        // own instead of keeping the exact spacing.
                                        if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
                                        {
                                            tempX = (int)(tempX / 64) * 64;
                                            tempY = (int)(tempY / 64) * 64;
                                        }
                                        // The 4 grid runs last; values already on the 64 grid are
                                        // unchanged.
                                        tempX = (int)(tempX / 4) * 4;
                                        tempY = (int)(tempY / 4) * 4;
                                        copyObj.Position.X = tempX;
                                        copyObj.Position.Z = tempY;
                                        // Zdepth is set to the world Z, a much larger scale than
                                        // the 0 to 0.99 random depth given to freshly placed
                                        // objects.
                                        copyObj.Zdepth = tempY;

                                        Game1.CurrentLevel.LevelObjects.Add(copyObj);
                                    }
                                }
                                else
                                {
                                    // This is a fresh placement. cursor starts as a plain
                                    // LevelObject and stays one if no branch below matches, and it
                                    // is added to the level either way.
                                    LevelObject cursor = new LevelObject();
                                    int curX = (int)((int)Game1.Camera.Center.X - 640 / Game1.Camera.Zoom + Input.MousePosition.X / Game1.Camera.Zoom);
                                    int curY = (int)((int)Game1.Camera.Center.Y - 360 / Game1.Camera.Zoom + Input.MousePosition.Y / Game1.Camera.Zoom);
                                    // Either Shift snaps to 64, and Right Shift then moves to the
                                    // cell center: world 150 gives 128, or 160 with Right Shift.
                                    if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
                                    {
                                        curX = (int)(curX / 64) * 64;
                                        curY = (int)(curY / 64) * 64;
                                    }
                                    if (Input.IsKeyDown(Keys.RightShift)) { curX = (int)(curX / 64) * 64 + 32; curY = (int)(curY / 64) * 64 + 32; }
                                    // The final 4 grid only changes unshifted values: 150 becomes
                                    // 148.
                                    curX = (int)(curX / 4) * 4;
                                    curY = (int)(curY / 4) * 4;
                                    // Each constructor gets (curX, 0, curY), so screen Y becomes
                                    // world Z and the height is 0. The is-tests also match
                                    // subclasses, so if one listed type derives from another, the
                                    // earlier line wins. Coin_PU, BookCaseThrower and WallZombie
                                    // take extra arguments.
                                    if (ObjectTypes.cursorTarget is ChickenPUG) { cursor = new ChickenPUG(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is NPC) { cursor = new NPC(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is Door) { cursor = new Door(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is Sign) { cursor = new Sign(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is Chest) { cursor = new Chest(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is Dummy) { cursor = new Dummy(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is Emitor) { cursor = new Emitor(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is Portal) { cursor = new Portal(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is Coin_PU) { cursor = new Coin_PU(new Vector3(curX, 0, curY), Vector3.Zero, true); }
                                    else if (ObjectTypes.cursorTarget is Firefly) { cursor = new Firefly(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is KeyDoor) { cursor = new KeyDoor(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is FlipRect) { cursor = new FlipRect(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is DoorGate) { cursor = new DoorGate(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is PushBlock) { cursor = new PushBlock(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is ArrowTrap) { cursor = new ArrowTrap(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is Butterfly) { cursor = new Butterfly(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is SpikeBall) { cursor = new SpikeBall(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is SwitchHit) { cursor = new SwitchHit(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is PickUpItem) { cursor = new PickUpItem(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is FloorSpikes) { cursor = new FloorSpikes(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is RaisingWall) { cursor = new RaisingWall(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is FourWayLaser) { cursor = new FourWayLaser(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is BombableWall) { cursor = new BombableWall(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is CantLeaveBox) { cursor = new CantLeaveBox(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is FloorFireJet) { cursor = new FloorFireJet(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is EnemySpawner) { cursor = new EnemySpawner(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is RotatingThing) { cursor = new RotatingThing(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is CollisionRect) { cursor = new CollisionRect(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is SpawnRectangle) { cursor = new SpawnRectangle(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is MovingPlatform) { cursor = new MovingPlatform(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is SwitchPressure) { cursor = new SwitchPressure(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is HealthRegenBox) { cursor = new HealthRegenBox(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is DragableGeneric) { cursor = new DragableGeneric(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is CameraOverrider) { cursor = new CameraOverrider(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is BombableGeneric) { cursor = new BombableGeneric(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is CuttableGeneric) { cursor = new CuttableGeneric(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is PitDieRegenSpot) { cursor = new PitDieRegenSpot(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is HeartQuarter_PU) { cursor = new HeartQuarter_PU(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is FallingBlockTrap) { cursor = new FallingBlockTrap(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is PickUpableGeneric) { cursor = new PickUpableGeneric(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is BreakAwayPlatform) { cursor = new BreakAwayPlatform(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is RollingBallGenerator) { cursor = new RollingBallGenerator(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is CameraOverrideObject) { cursor = new CameraOverrideObject(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is WasteSkull) { cursor = new WasteSkull(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is ShopItem) { cursor = new ShopItem(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is Statue) { cursor = new Statue(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is SpawnDialogRect) { cursor = new SpawnDialogRect(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is SwitchArrow) { cursor = new SwitchArrow(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is PuzzlePlatform) { cursor = new PuzzlePlatform(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is BuriedTreasure) { cursor = new BuriedTreasure(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is SingingStone) { cursor = new SingingStone(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is SingingStoneController) { cursor = new SingingStoneController(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is FirePot) { cursor = new FirePot(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is BurnableGeneric) { cursor = new BurnableGeneric(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is WishingWell) { cursor = new WishingWell(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is Emitor_FakeSnow) { cursor = new Emitor_FakeSnow(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is WaterSwitch) { cursor = new WaterSwitch(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is FlipPuzzle) { cursor = new FlipPuzzle(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is FloorTilePuzzle) { cursor = new FloorTilePuzzle(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is MineCart) { cursor = new MineCart(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is MineGate) { cursor = new MineGate(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is SlimeBubble) { cursor = new SlimeBubble(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is TrackSwitch) { cursor = new TrackSwitch(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is WaterGenerator) { cursor = new WaterGenerator(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is WaterRotator) { cursor = new WaterRotator(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is BastionTile) { cursor = new BastionTile(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is RopeLadder) { cursor = new RopeLadder(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is SpinningOrbs) { cursor = new SpinningOrbs(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is TallGrass) { cursor = new TallGrass(new Vector3(curX, 0, curY)); }

                                    else if (ObjectTypes.cursorTarget is NPC_2) { cursor = new NPC_2(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is Brazier) { cursor = new Brazier(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is CemeterySwitch) { cursor = new CemeterySwitch(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is SwitchBasic) { cursor = new SwitchBasic(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is WoodPost) { cursor = new WoodPost(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is Chipmunk) { cursor = new Chipmunk(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is Rabbit) { cursor = new Rabbit(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is FortyFiveDegree) { cursor = new FortyFiveDegree(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is SittingBird) { cursor = new SittingBird(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is FrogStatue) { cursor = new FrogStatue(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is FruitOverlay) { cursor = new FruitOverlay(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is Frog) { cursor = new Frog(new Vector3(curX, 0, curY)); }

                                    else if (ObjectTypes.cursorTarget is FishingSpot) { cursor = new FishingSpot(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is PickUp_Random) { cursor = new PickUp_Random(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is Chest_Small) { cursor = new Chest_Small(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is SwitchPipe) { cursor = new SwitchPipe(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is SwitchFoot) { cursor = new SwitchFoot(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is WallCannon) { cursor = new WallCannon(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is BarrierBridge) { cursor = new BarrierBridge(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is WaterPipe) { cursor = new WaterPipe(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is FallingRock) { cursor = new FallingRock(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is Lizard) { cursor = new Lizard(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is SongDoor) { cursor = new SongDoor(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is AlchemyPot) { cursor = new AlchemyPot(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is FloorSaw) { cursor = new FloorSaw(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is GrappleAnchor) { cursor = new GrappleAnchor(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is ExtendABridge) { cursor = new ExtendABridge(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is TrackJunction) { cursor = new TrackJunction(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is BalloonStand) { cursor = new BalloonStand(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is BookCaseThrower) { cursor = new BookCaseThrower(new Vector3(curX, 0, curY), true); }
                                    else if (ObjectTypes.cursorTarget is MirrorPuzzleTile) { cursor = new MirrorPuzzleTile(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is SpikeLog) { cursor = new SpikeLog(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is WallZombie) { cursor = new WallZombie(new Vector3(curX, 0, curY), 0); }

                                    else if (ObjectTypes.cursorTarget is LaserShooter) { cursor = new LaserShooter(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is SwitchLaser) { cursor = new SwitchLaser(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is ConduitNode) { cursor = new ConduitNode(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is StraightOrTurn) { cursor = new StraightOrTurn(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is SpinBridge) { cursor = new SpinBridge(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is TreeLordBaby) { cursor = new TreeLordBaby(new Vector3(curX, 0, curY)); }
                                    else if (ObjectTypes.cursorTarget is TempleFireVent) { cursor = new TempleFireVent(new Vector3(curX, 0, curY)); }

                                    // After construction, only these per-type template values
                                    // carry over to the new object. A SittingBird placed in the
                                    // labyrinth zone gets startY 66.
                                    if (ObjectTypes.cursorTarget is WasteSkull) { ((WasteSkull)cursor).rotation = ((WasteSkull)ObjectTypes.cursorTarget).rotation; }
                                    else if (ObjectTypes.cursorTarget is PuzzlePlatform || ObjectTypes.cursorTarget is FruitOverlay) { cursor.Frame = ObjectTypes.cursorTarget.Frame; cursor.Init(); }
                                    else if (ObjectTypes.cursorTarget is ArrowTrap || ObjectTypes.cursorTarget is WaterPipe) { cursor.Velocity = ObjectTypes.cursorTarget.Velocity; }
                                    else if (ObjectTypes.cursorTarget is SittingBird && Game1.CurrentLevel.Zone == Level.Zones.labyrinth) { ((SittingBird)cursor).startY = 66; }

                                    // Zdepth is random from 0.00 to 0.99 in steps of 0.01, from
                                    // Next(100) / 100. The single-click selection keeps the hit
                                    // with the highest Zdepth, so among overlapping objects placed
                                    // this way the pick depends on these draws.
                                    cursor.Zdepth = (Game1.RandomNumber.Next(100) / 100f);

                                    Game1.CurrentLevel.LevelObjects.Add(cursor);
                                }
                            }
                        }
                    }
                    // The left release is checked outside the empty-selection block and finishes a
                    // FlipRect or CollisionRect drag begun by the left press.
                    if (Input.MouseLeftButtonReleased)
                    {
                        if (ObjectTypes.cursorTarget is FlipRect)
                        {
                            // This is the unsnapped mouse world point at release.
                            Vector2 MousePos = new Vector2((int)Game1.Camera.Center.X - 640 / Game1.Camera.Zoom, (int)Game1.Camera.Center.Y - 360 / Game1.Camera.Zoom) + new Vector2(Input.MousePosition.X, Input.MousePosition.Y) / Game1.Camera.Zoom;

                            // The release clears the selection even when no FlipRect ends up
                            // created.
                            Game1.selectedIndexes.Clear();

                            // xx, yy, ww and hh form the drag rectangle, and symbol becomes a
                            // direction code stored as the FlipRect's IDNumber.
                            int xx, yy, ww;
                            int hh = 0;
                            int symbol = 0;
                            xx = (int)selectingRectStart.X;
                            yy = (int)selectingRectStart.Y;
                            ww = (int)(MousePos.X - selectingRectStart.X);
                            hh = (int)(MousePos.Y - selectingRectStart.Y);
                            // A leftward drag gets code 4 and is flipped so that xx is the left
                            // edge.
                            if (ww < 0)//if -x
                            {
                                symbol = 4;
                                ww *= -1;
                                xx -= ww;
                            }
                            else//if +x
                            { symbol = 2; }
                            // An upward drag gets code 1 whatever the X direction, overriding 4 or
                            // 2, and is flipped so that yy is the top edge.
                            if (hh < 0)//if -Y
                            {
                                symbol = 1;
                                hh *= -1;
                                yy -= hh;
                            }
                            // A right-and-down drag wider than it is tall becomes code 3. Start
                            // (100, 200) to (300, 240) gives ww 200 and hh 40, so code 3. Codes 1
                            // and 3 make horizontal strips, and 2 and 4 make vertical ones.
                            if (symbol == 2 && ww > hh) { symbol = 3; }
                            Rectangle rect = new Rectangle(xx, yy, ww, hh);
                            // (v + 16) / 32 * 32 rounds a non-negative v to the nearest multiple
                            // of 32: 100 gives 96, and 112 gives 128.
                            FlipRect storage = new FlipRect(new Vector3((int)(((rect.X + 16) / 32 * 32)), 0, (int)(((rect.Y + 16) / 32 * 32))));
                            if (symbol == 1 || symbol == 3)
                            {
                                // Horizontal codes put the strip 12 above the rounded top edge, 6
                                // deep, and as wide as ww rounded to 32 and divided by 4. For the
                                // example above, this gives position (96, 180), Size.X 48 and
                                // Size.Z 6.
                                storage = new FlipRect(new Vector3((int)((rect.X + 16) / 32 * 32), 0, (int)(((rect.Y + 16) / 32 * 32)) - 12));
                                storage.Size.X = (int)(ww + 16) / 32 * 32 / 4; storage.Size.Z = 6;
                            }
                            else
                            {
                                // Vertical codes put the strip 12 left of the rounded left edge, 6
                                // wide, with Size.Z from hh in the same way. Start (100, 200) to
                                // (140, 400) keeps code 2 and gives position (84, 192) and Size.Z
                                // 48.
                                storage = new FlipRect(new Vector3((int)((rect.X + 16) / 32 * 32) - 12, 0, (int)(((rect.Y + 16) / 32 * 32))));
                                storage.Size.X = 6; storage.Size.Z = (int)(hh + 16) / 32 * 32 / 4;
                            }
                            // The direction code is saved in IDNumber, the same field the
                            // selected-object W binding cycles through 1 to 4.
                            storage.IDNumber = symbol;
                            // bigone is set by Left Alt held at release or by the template's own
                            // flag.
                            if (Input.IsKeyDown(Keys.LeftAlt)) { storage.bigone = true; }
                            if (((FlipRect)ObjectTypes.cursorTarget).bigone) { storage.bigone = true; }
                            // Both sides must exceed 4 units, so a bare click or a drag along one
                            // axis creates nothing. Even a horizontal strip needs a little
                            // vertical drag.
                            if (ww > 4 && hh > 4)
                            {
                                Game1.CurrentLevel.LevelObjects.Add(storage);
                            }
                        }
                        else if (ObjectTypes.cursorTarget is CollisionRect)
                        {
                            // On a CollisionRect release, the selection is cleared and the end
                            // point is snapped like the start, to 4, or 64 with Left Shift.
                            Game1.selectedIndexes.Clear();
                            Vector2 MousePos = new Vector2((int)Game1.Camera.Center.X - 640 / Game1.Camera.Zoom, (int)Game1.Camera.Center.Y - 360 / Game1.Camera.Zoom) + new Vector2(Input.MousePosition.X, Input.MousePosition.Y) / Game1.Camera.Zoom;
                            MousePos.X = (int)MousePos.X / 4 * 4;
                            MousePos.Y = (int)MousePos.Y / 4 * 4;
                            if (Input.IsKeyDown(Keys.LeftShift))
                            {
                                MousePos.X = (int)MousePos.X / 64 * 64;
                                MousePos.Y = (int)MousePos.Y / 64 * 64;
                            }
                            int xx, yy, ww;
                            int hh = 0;
                            xx = (int)selectingRectStart.X;
                            yy = (int)selectingRectStart.Y;
                            // Sizes are the drag span cut to a multiple of 8 and then divided by
                            // 4. Start (128, 256) with end (300, 330) gives spans (172, 74), then
                            // (168, 72), then Size (42, 18).
                            ww = (int)((int)(MousePos.X - selectingRectStart.X) / 8 * 8) / 4;
                            hh = (int)((int)(MousePos.Y - selectingRectStart.Y) / 8 * 8) / 4;
                            // The rectangle's corner is the drag start, so a drag up or left gives
                            // negative sizes.
                            CollisionRect storage = new CollisionRect(new Vector3(xx, 0, yy));
                            storage.Size.X = ww;
                            storage.Size.Z = hh;
                            // SecondID comes from the template, as set by R in placement mode.
                            storage.SecondID = ObjectTypes.cursorTarget.SecondID;

                            // Both sizes must be at least 4, a span of 16 units or more. Negative
                            // sizes from up or left drags fail too, so only down-right drags
                            // create a rectangle.
                            if (ww >= 4 && hh >= 4)
                            {
                                Game1.CurrentLevel.LevelObjects.Add(storage);
                            }
                        }
                    }
                    // This sits outside the empty-selection block, so a left press always drops
                    // the selection. With objects selected, the placement block above was skipped
                    // in this call, so the first click only deselects and the next one places.
                    if (Input.MouseLeftButtonPressed)
                    {
                        Game1.selectedIndexes.Clear();
                        Game1.subSelectedIndex = -1;
                    }
                    // A right press clears the paste buffer, the selection and the sub-selection,
                    // stores the drag start, and selects every object whose box contains that
                    // point. This selection lasts only until release, which rebuilds it.
                    if (Input.MouseRightButtonPressed)
                    {
                        if (Game1.pasteObjects.Count > 0)
                        {
                            Game1.pasteObjects.Clear();
                        }
                        Game1.selectedIndexes.Clear();
                        Game1.subSelectedIndex = -1;
                        // The drag start is kept unsnapped; it serves both this point test and the
                        // release rectangle.
                        selectingRectStart = new Vector2((int)Game1.Camera.Center.X - 640 / Game1.Camera.Zoom, (int)Game1.Camera.Center.Y - 360 / Game1.Camera.Zoom) + new Vector2(Input.MousePosition.X, Input.MousePosition.Y) / Game1.Camera.Zoom;
                        for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                        {
                            Rectangle selBox = Game1.CurrentLevel.LevelObjects[i].GetRectangle();
                            // A CameraOverrider is hit-tested as a 64 by 64 box at its Position X
                            // and Z rather than with GetRectangle.
                            if (Game1.CurrentLevel.LevelObjects[i] is CameraOverrider) { selBox = new Rectangle((int)Game1.CurrentLevel.LevelObjects[i].Position.X, (int)Game1.CurrentLevel.LevelObjects[i].Position.Z, 64, 64); }
                            // Cloud, Fog and LightBeam get an empty box at the origin. Contains
                            // never matches an empty box, so a right press can't pick them.
                            if (Game1.CurrentLevel.LevelObjects[i] is Cloud || Game1.CurrentLevel.LevelObjects[i] is Fog || Game1.CurrentLevel.LevelObjects[i] is LightBeam) { selBox = new Rectangle(0, 0, 0, 0); }
                            if (selBox.Contains((int)selectingRectStart.X, (int)selectingRectStart.Y))
                            {
                                Game1.selectedIndexes.Add(i);
                            }
                        }
                    }

                    // A right release replaces the press selection with everything the dragged
                    // rectangle touches.
                    if (Input.MouseRightButtonReleased)
                    {
                        Vector2 MousePos = new Vector2((int)Game1.Camera.Center.X - 640 / Game1.Camera.Zoom, (int)Game1.Camera.Center.Y - 360 / Game1.Camera.Zoom) + new Vector2(Input.MousePosition.X, Input.MousePosition.Y) / Game1.Camera.Zoom;
                        Game1.selectedIndexes.Clear();
                        int xx, yy, ww;
                        int hh = 0;
                        xx = (int)selectingRectStart.X;
                        yy = (int)selectingRectStart.Y;
                        // These are the signed spans from the press point to the release point.
                        ww = (int)(MousePos.X - selectingRectStart.X);
                        hh = (int)(MousePos.Y - selectingRectStart.Y);
                        // Drags up or left are flipped so that xx and yy give the top-left corner.
                        if (ww < 0) { ww *= -1; xx -= ww; }
                        if (hh < 0) { hh *= -1; yy -= hh; }
                        Rectangle rect = new Rectangle(xx, yy, ww, hh);
                        // topDepth starts at 0, so only hits with Zdepth above 0 can become the
                        // single pick; if none qualify, all hits stay selected.
                        float topDepth = 0;
                        // A value of -1 means no single pick has been made.
                        int topIndex = -1;
                        for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                        {
                            Rectangle selBox = Game1.CurrentLevel.LevelObjects[i].GetRectangle();
                            if (Game1.CurrentLevel.LevelObjects[i] is CameraOverrider) { selBox = new Rectangle((int)Game1.CurrentLevel.LevelObjects[i].Position.X, (int)Game1.CurrentLevel.LevelObjects[i].Position.Z, 64, 64); }
                            if (Game1.CurrentLevel.LevelObjects[i] is Cloud || Game1.CurrentLevel.LevelObjects[i] is Fog || Game1.CurrentLevel.LevelObjects[i] is LightBeam) { selBox = new Rectangle(0, 0, 0, 0); }
                            // A box counts if the drag rectangle covers it, overlaps it, or
                            // contains the rectangle's corner, which catches a click with no drag.
                            // The empty boxes of Cloud, Fog and LightBeam can still be covered by
                            // a drag that reaches the origin.
                            if (rect.Contains(selBox) || (rect.Intersects(selBox) || selBox.Contains(rect.X, rect.Y)))
                            {
                                Game1.selectedIndexes.Add(i);
                                // A rectangle under 10 by 10 is treated as a click, and the hit
                                // with the highest Zdepth is remembered. With equal depths, the
                                // earlier one in level order is kept.
                                if (rect.Width < 10 && rect.Height < 10 && Game1.CurrentLevel.LevelObjects[i].Zdepth > topDepth)
                                {
                                    topDepth = Game1.CurrentLevel.LevelObjects[i].Zdepth;
                                    topIndex = i;
                                }
                            }
                        }
                        // After a click, only that top object stays selected; a real drag keeps
                        // every hit.
                        if (topIndex != -1)
                        {
                            Game1.selectedIndexes.Clear();
                            Game1.selectedIndexes.Add(topIndex);
                        }
                    }


                    // S calls Save on every press with Space up, whether or not objects are
                    // selected.
                    if (Input.IsKeyUp(Keys.Space) && Input.KeyPressed(Keys.S))
                    {
                        Save();
                    }
                }
                #endregion
            }
        }
        
    }
}
