/*
 * Lets a developer edit a level's enemies in place while the game runs. Update is called each
 * frame and does nothing unless debugging is set. Which input branch runs depends on the keys
 * held. Space moves and zooms the editor camera. Holding 3 with nothing selected picks an enemy
 * type from an on-screen grid. Otherwise the mouse and keys select, tweak, delete, copy, paste and
 * place enemies, and S saves. This state lives outside the class: Game1.selectedIndexes and
 * subSelectedIndex, Game1.pasteEnemies and EnemyTypes.cursorTarget. Draw reads the same state for
 * the drag box, cursor, paste preview and info panel. Save writes the level's Enemies list back
 * into the map's TMX file. selectedIndexes holds positions in CurrentLevel.Enemies, so any removal
 * from that list must rebuild it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Xml;

namespace BlossomTales2
{
    /// <summary>
    /// The editor keeps only camera, scroll and drag state of its own. Selection and clipboard are
    /// shared through Game1 and EnemyTypes, so Draw must run after Update in the same frame to show
    /// current results.
    /// </summary>
    public class EnemyEditor
    {
        /// <summary>
        /// Screen-space mouse position from the previous frame of a Space+left-drag. Each frame's
        /// difference from it pans the camera target, and then it is replaced.
        /// </summary>
        Vector2 lastClickPosition = Vector2.Zero;      
        /// <summary>
        /// Master switch: when false, Update and Draw return without touching the camera, the input
        /// or the level.
        /// </summary>
        public bool debugging;
        /// <summary>
        /// Index into EnemyTypes.objecttypes for the type under the cursor. Both the grid picker
        /// and the scroll keys write it, so scrolling continues from the last type clicked in the
        /// grid.
        /// </summary>
        int scrollNum;

        /// <summary>
        /// World point where the right mouse button went down. The release handler and Draw's drag
        /// box read it until the next right press.
        /// </summary>
        Vector2 selectingRectStart = Vector2.Zero;
        /// <summary>
        /// World point the camera is snapped to on every debugging frame. Keyboard and mouse
        /// panning change only this value, never the camera directly.
        /// </summary>
        public Vector2 debugCameraTarget = Vector2.Zero;
        /// <summary>
        /// Space+period restores the camera target to this value. It is public and is read here but
        /// never written in this class.
        /// </summary>
        public Vector2 originalCameraPosition = Vector2.Zero;
        /// <summary>
        /// Zoom passed to the camera each frame. Ctrl+Space+Up/Down keeps changing it only while it
        /// is below 2 or above 0.5.
        /// </summary>
        public float debugZoom = 1f;

        public EnemyEditor()
        { }
        /// <summary>
        /// One editor frame. Branches are exclusive in this order: Space (camera), 3 with an empty
        /// selection (type grid), then everything else (selection, editing, placement, save). Most
        /// edits need KeyPressed, so a key held down acts once.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            if (debugging)
            {
                // The snap runs before this frame's input is read, so camera moves requested below
                // show up on the next frame.
                Game1.Camera.Snap(debugCameraTarget, debugZoom);
                // T teleports the player to the world point under the mouse. Screen Y becomes the
                // player's Z, because the level plane is X/Z.
                if (Input.KeyPressed(Microsoft.Xna.Framework.Input.Keys.T))
                {                   
                    // Screen-to-world conversion assumes a 1280x720 view centered on the camera
                    // and scaled by its Zoom. Example: with the center at (2000, 1000) and the
                    // mouse at (100, 50), the world point is (1460, 690) at zoom 1 and (1730, 845)
                    // at zoom 2. The same formula is repeated wherever the mouse is turned into a
                    // world point.
                    int x = (int)((int)Game1.Camera.Center.X - 640 / Game1.Camera.Zoom + Input.MousePosition.X / Game1.Camera.Zoom);
                    int y = (int)((int)Game1.Camera.Center.Y - 360 / Game1.Camera.Zoom + Input.MousePosition.Y / Game1.Camera.Zoom);
                    // Shift rounds to the 64-pixel grid first. The 4-pixel rounding after it then
                    // changes nothing. Example: (1463, 690) becomes (1408, 640) with Shift and
                    // (1460, 688) without.
                    if (Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.LeftShift) || Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.RightShift))
                    {
                        x = (x / 64) * 64;
                        y = (y / 64) * 64;
                    }
                    // Integer division truncates toward zero, so a negative coordinate rounds up
                    // toward zero rather than down.
                    x = (x / 4) * 4;
                    y = (y / 4) * 4;
                    // Only X and Z are set, so the player keeps its current height in Position.Y.
                    Game1.player.Position.X = x;
                    Game1.player.Position.Z = y;                    
                }
                // While Space is held, every key below moves the camera, and none of the enemy
                // editing branches run this frame.
                if (Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.Space))
                {
                    // Period brings the camera back to the saved start point and resets zoom to 1
                    // in a single press.
                    if (Input.KeyPressed(Microsoft.Xna.Framework.Input.Keys.OemPeriod))
                    {
                        debugCameraTarget = originalCameraPosition;
                        debugZoom = 1f;
                    }

                    // Modifier order matters: Ctrl is checked before Shift and Shift before Alt/3,
                    // so Ctrl+Shift+Up zooms and does not jump a screen.
                    if (Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.LeftControl) || Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.RightControl))
                    {
                        if (Input.KeyPressed(Microsoft.Xna.Framework.Input.Keys.Up))
                        {
                            // Each step is 0.1. The bound is tested before the step, so starting
                            // from 1 ten presses reach about 2 and further presses do nothing.
                            if (debugZoom < 2)
                                debugZoom += 0.1f;
                        }
                        if (Input.KeyPressed(Microsoft.Xna.Framework.Input.Keys.Down))
                        {
                            if (debugZoom > 0.5f)
                                debugZoom -= 0.1f;
                        }
                    }

                    else if (Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.LeftShift) || Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.RightShift))
                    {
                        // A Shift step moves by exactly one 1280x720 view at zoom 1, letting the
                        // editor page through the level screen by screen.
                        if (Input.KeyPressed(Microsoft.Xna.Framework.Input.Keys.W)) { debugCameraTarget.Y -= 720; }
                        if (Input.KeyPressed(Microsoft.Xna.Framework.Input.Keys.S)) { debugCameraTarget.Y += 720; }
                        if (Input.KeyPressed(Microsoft.Xna.Framework.Input.Keys.A)) { debugCameraTarget.X -= 1280; }
                        if (Input.KeyPressed(Microsoft.Xna.Framework.Input.Keys.D)) { debugCameraTarget.X += 1280; }
                    }


                    else if (Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.LeftAlt) || Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.D3)) //move by 4
                    {
                        // Left Alt or 3 nudges the target by 4 per press, matching the 4-pixel
                        // grid that placement snaps to.
                        if (Input.KeyPressed(Microsoft.Xna.Framework.Input.Keys.W)) { debugCameraTarget.Y -= 4; }
                        if (Input.KeyPressed(Microsoft.Xna.Framework.Input.Keys.S)) { debugCameraTarget.Y += 4; }
                        if (Input.KeyPressed(Microsoft.Xna.Framework.Input.Keys.A)) { debugCameraTarget.X -= 4; }
                        if (Input.KeyPressed(Microsoft.Xna.Framework.Input.Keys.D)) { debugCameraTarget.X += 4; }
                    }
                    else
                    {
                        // Without a modifier the keys are polled with IsKeyDown, so holding W pans
                        // 12 world units every frame instead of once per press.
                        if (Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.W)) { debugCameraTarget.Y -= 12; }
                        if (Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.S)) { debugCameraTarget.Y += 12; }
                        if (Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.A)) { debugCameraTarget.X -= 12; }
                        if (Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.D)) { debugCameraTarget.X += 12; }
                    }
                        
                    // Left-drag panning. On the press frame the anchor is only recorded, so the
                    // first frame causes no jump.
                    if (Input.MouseLeftButtonPressed)
                    {
                        lastClickPosition = new Vector2(Input.MousePosition.X, Input.MousePosition.Y);
                    }
                    else if (Input.MouseLeftButtonDown)
                    {
                        // The target moves opposite to the mouse so the world appears to follow
                        // the cursor. The delta is in screen pixels and is not divided by zoom.
                        debugCameraTarget += lastClickPosition - new Vector2(Input.MousePosition.X, Input.MousePosition.Y);
                        lastClickPosition = new Vector2(Input.MousePosition.X, Input.MousePosition.Y);
                    }
                    else if (Input.MouseLeftButtonReleased)
                    {
                        // On release the target is rounded to a multiple of 4 by adding 4 and
                        // truncating. Example: 1001.6 becomes 1004, and an exact 1000 also becomes
                        // 1004.
                        debugCameraTarget.X = ((int)debugCameraTarget.X + 4) / 4 * 4;
                        debugCameraTarget.Y = ((int)debugCameraTarget.Y + 4) / 4 * 4;
                    }                   
                }
                else if (Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.D3) && Game1.selectedIndexes.Count < 1)
                {
                    // Type picker grid. Rows are 25 pixels tall from Y 105 to 605, giving 20 rows,
                    // and each 200-pixel column from X 240 adds 20 to the index. Example: a mouse
                    // at (700, 180) gives row (180-105)/25 = 3, plus 40 for the 640–840 column, so
                    // type 43.
                    if (Input.MouseLeftButtonPressed && (Input.MousePosition.Y > 105) && (Input.MousePosition.Y < 605))
                    {
                        int targetNum = -1;
                        targetNum = (Input.MousePosition.Y - 105) / 25;

                        // Outside the X range 240–1040 no column offset is added, so a click there
                        // picks the row's type from the first column.
                        if (Input.MousePosition.X > 240 && Input.MousePosition.X < 1040)
                        {
                            if (Input.MousePosition.X >= 440)
                            {
                                if (Input.MousePosition.X < 640)
                                {
                                    targetNum = targetNum + 20;
                                }
                                else if (Input.MousePosition.X < 840)
                                {
                                    targetNum = targetNum + 40;
                                }
                                else
                                {
                                    targetNum = targetNum + 60;
                                }
                            }
                        }

                        // The computed index is used only if it fits objecttypes. A click in an
                        // empty cell leaves both scrollNum and the cursor type unchanged.
                        if (targetNum < EnemyTypes.objecttypes.Length && targetNum > -1)
                        {
                            scrollNum = targetNum;
                            EnemyTypes.cursorTarget = EnemyTypes.ReturnEnemy(EnemyTypes.objecttypes[targetNum]);
                        }
                    }
                }
                else
                {
                    // Editing branch. Keys act on all selected enemies until J switches to
                    // sub-selection mode, in which brackets step through the selection one enemy
                    // at a time.
                    if (Game1.selectedIndexes.Count > 0)
                    {
                        // A subSelectedIndex of -1 means no single enemy within a multi-selection
                        // is singled out. Any other value is a position in selectedIndexes, not in
                        // the Enemies list.
                        if (Game1.subSelectedIndex == -1)
                        {
                            // J only enters sub-selection mode and starts at the first selected
                            // enemy. No other edit runs on that frame.
                            if (Input.KeyPressed(Microsoft.Xna.Framework.Input.Keys.J))
                            {
                                Game1.subSelectedIndex = 0;
                            }
                            else
                            {
                                // Each enemy is matched against the selection by index. Every
                                // selected enemy therefore gets the same key action in the same
                                // frame, for example moving a group together.
                                for (int i = 0; i < Game1.CurrentLevel.Enemies.Count; i++)
                                {
                                    for (int j = 0; j < Game1.selectedIndexes.Count; j++)
                                    {
                                        if (i == Game1.selectedIndexes[j])
                                        {
                                            // W turns a sand worm's diagonal heading a quarter
                                            // turn by setting each velocity axis to ±3. The labels
                                            // Draw shows cycle SE→SW→NW→NE→SE. A zero velocity
                                            // falls into the last case and becomes (3, -3),
                                            // labelled NE.
                                            if (Input.KeyPressed(Microsoft.Xna.Framework.Input.Keys.W) && Game1.CurrentLevel.Enemies[i] is LabSandWorm)
                                            {
                                                if (Game1.CurrentLevel.Enemies[i].Velocity.X > 0)
                                                {
                                                    if (Game1.CurrentLevel.Enemies[i].Velocity.Z > 0)
                                                    {
                                                        Game1.CurrentLevel.Enemies[i].Velocity.X = -3f;
                                                        Game1.CurrentLevel.Enemies[i].Velocity.Z = 3f;
                                                    }
                                                    else
                                                    {
                                                        Game1.CurrentLevel.Enemies[i].Velocity.X = 3f;
                                                        Game1.CurrentLevel.Enemies[i].Velocity.Z = 3f;
                                                    }
                                                }
                                                else
                                                {
                                                    if (Game1.CurrentLevel.Enemies[i].Velocity.Z > 0)
                                                    {
                                                        Game1.CurrentLevel.Enemies[i].Velocity.X = -3f;
                                                        Game1.CurrentLevel.Enemies[i].Velocity.Z = -3f;
                                                    }
                                                    else
                                                    {
                                                        Game1.CurrentLevel.Enemies[i].Velocity.X = 3f;
                                                        Game1.CurrentLevel.Enemies[i].Velocity.Z = -3f;
                                                    }
                                                }
                                            }
                                            else if (Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.E) && Game1.CurrentLevel.Enemies[i] is LabMedusa)
                                            {
                                                // While E is held, Up and Down change the waypoint
                                                // count. The value is then clamped to 1..8 on every
                                                // frame E is held, not only when it changes.
                                                if (Input.KeyPressed(Microsoft.Xna.Framework.Input.Keys.Up))
                                                {
                                                    ((LabMedusa)Game1.CurrentLevel.Enemies[i]).TotalWayPoints++;
                                                }
                                                if (Input.KeyPressed(Microsoft.Xna.Framework.Input.Keys.Down))
                                                {
                                                    ((LabMedusa)Game1.CurrentLevel.Enemies[i]).TotalWayPoints--;
                                                }

                                                // The clamp keeps the count within the eight
                                                // waypoint slots that the digit keys 1–8 can fill
                                                // and that Save iterates.
                                                if (((LabMedusa)Game1.CurrentLevel.Enemies[i]).TotalWayPoints > 8)
                                                {
                                                    ((LabMedusa)Game1.CurrentLevel.Enemies[i]).TotalWayPoints = 8;
                                                }
                                                if (((LabMedusa)Game1.CurrentLevel.Enemies[i]).TotalWayPoints < 1)
                                                {
                                                    ((LabMedusa)Game1.CurrentLevel.Enemies[i]).TotalWayPoints = 1;
                                                }
                                            }
                                            else if (Input.KeyPressed(Microsoft.Xna.Framework.Input.Keys.R) && Game1.CurrentLevel.Enemies[i] is LabMedusa)
                                            {
                                                //pingpong
                                                if (((LabMedusa)Game1.CurrentLevel.Enemies[i]).PingPong)
                                                {
                                                    ((LabMedusa)Game1.CurrentLevel.Enemies[i]).PingPong = false;
                                                }
                                                else
                                                {
                                                    ((LabMedusa)Game1.CurrentLevel.Enemies[i]).PingPong = true;
                                                }
                                            }
                                            else if (Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.H) && Game1.CurrentLevel.Enemies[i] is LabMedusa)
                                            {
                                                //speed
                                                if (Input.KeyPressed(Microsoft.Xna.Framework.Input.Keys.Up))
                                                {
                                                    ((LabMedusa)Game1.CurrentLevel.Enemies[i]).Velocity.X += 0.1f;
                                                }
                                                if (Input.KeyPressed(Microsoft.Xna.Framework.Input.Keys.Down))
                                                {
                                                    ((LabMedusa)Game1.CurrentLevel.Enemies[i]).Velocity.X -= 0.1f;
                                                }
                                            }
                                            else
                                            {
                                                // Digit keys 1–8 are checked as a group first. For
                                                // non-Medusa enemies they fall through to the
                                                // generic edits below without effect of their own.
                                                if (Input.KeyPressed(Microsoft.Xna.Framework.Input.Keys.D1)
                                                    || Input.KeyPressed(Microsoft.Xna.Framework.Input.Keys.D2)
                                                    || Input.KeyPressed(Microsoft.Xna.Framework.Input.Keys.D3)
                                                    || Input.KeyPressed(Microsoft.Xna.Framework.Input.Keys.D4)
                                                    || Input.KeyPressed(Microsoft.Xna.Framework.Input.Keys.D5)
                                                    || Input.KeyPressed(Microsoft.Xna.Framework.Input.Keys.D6)
                                                    || Input.KeyPressed(Microsoft.Xna.Framework.Input.Keys.D7)
                                                    || Input.KeyPressed(Microsoft.Xna.Framework.Input.Keys.D8)
                                                    )

                                                {
                                                    // Digits place the Medusa's waypoint under the
                                                    // cursor. Pressing digit n raises the total to at
                                                    // least n, so the new point is included when the
                                                    // path is saved.
                                                    if (Game1.CurrentLevel.Enemies[i] is LabMedusa)
                                                    {
                                                        // World cursor position, rounded to 4 pixels. Either
                                                        // Shift moves it instead to the centre of its
                                                        // 64-pixel tile. Example: 1460 becomes 1408 + 32 =
                                                        // 1440.
                                                        Vector2 mouseTargetLin = new Vector2((int)Game1.Camera.Center.X - 640 / Game1.Camera.Zoom,
                                                            (int)Game1.Camera.Center.Y - 360 / Game1.Camera.Zoom) + new Vector2(Input.MousePosition.X, Input.MousePosition.Y) / Game1.Camera.Zoom;
                                                        mouseTargetLin.X = (int)(mouseTargetLin.X / 4) * 4;
                                                        mouseTargetLin.Y = (int)(mouseTargetLin.Y / 4) * 4;

                                                        if (Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.LeftShift))
                                                        { mouseTargetLin.X = (int)(mouseTargetLin.X / 64) * 64 + 32; mouseTargetLin.Y = (int)(mouseTargetLin.Y / 64) * 64 + 32; }
                                                        if (Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.RightShift))
                                                        { mouseTargetLin.X = (int)(mouseTargetLin.X / 64) * 64 + 32; mouseTargetLin.Y = (int)(mouseTargetLin.Y / 64) * 64 + 32; }

                                                        // If several digits are pressed in one frame, the
                                                        // lowest one wins because of the else-if order.
                                                        int wayIndex = -1;
                                                        if (Input.KeyPressed(Microsoft.Xna.Framework.Input.Keys.D1))
                                                        { wayIndex = 0; }
                                                        else if (Input.KeyPressed(Microsoft.Xna.Framework.Input.Keys.D2))
                                                        { wayIndex = 1; if (((LabMedusa)Game1.CurrentLevel.Enemies[i]).TotalWayPoints < 2) { ((LabMedusa)Game1.CurrentLevel.Enemies[i]).TotalWayPoints = 2; } }
                                                        else if (Input.KeyPressed(Microsoft.Xna.Framework.Input.Keys.D3))
                                                        { wayIndex = 2; if (((LabMedusa)Game1.CurrentLevel.Enemies[i]).TotalWayPoints < 3) { ((LabMedusa)Game1.CurrentLevel.Enemies[i]).TotalWayPoints = 3; } }
                                                        else if (Input.KeyPressed(Microsoft.Xna.Framework.Input.Keys.D4))
                                                        { wayIndex = 3; if (((LabMedusa)Game1.CurrentLevel.Enemies[i]).TotalWayPoints < 4) { ((LabMedusa)Game1.CurrentLevel.Enemies[i]).TotalWayPoints = 4; } }
                                                        else if (Input.KeyPressed(Microsoft.Xna.Framework.Input.Keys.D5))
                                                        { wayIndex = 4; if (((LabMedusa)Game1.CurrentLevel.Enemies[i]).TotalWayPoints < 5) { ((LabMedusa)Game1.CurrentLevel.Enemies[i]).TotalWayPoints = 5; } }
                                                        else if (Input.KeyPressed(Microsoft.Xna.Framework.Input.Keys.D6))
                                                        { wayIndex = 5; if (((LabMedusa)Game1.CurrentLevel.Enemies[i]).TotalWayPoints < 6) { ((LabMedusa)Game1.CurrentLevel.Enemies[i]).TotalWayPoints = 6; } }
                                                        else if (Input.KeyPressed(Microsoft.Xna.Framework.Input.Keys.D7))
                                                        { wayIndex = 6; if (((LabMedusa)Game1.CurrentLevel.Enemies[i]).TotalWayPoints < 7) { ((LabMedusa)Game1.CurrentLevel.Enemies[i]).TotalWayPoints = 7; } }
                                                        else if (Input.KeyPressed(Microsoft.Xna.Framework.Input.Keys.D8))
                                                        { wayIndex = 7; if (((LabMedusa)Game1.CurrentLevel.Enemies[i]).TotalWayPoints < 8) { ((LabMedusa)Game1.CurrentLevel.Enemies[i]).TotalWayPoints = 8; } }

                                                        // Both continue statements skip the generic edits
                                                        // for this enemy only. The loop then moves on to the
                                                        // remaining selected enemies.
                                                        if (wayIndex == -1) { continue; }
                                                        ((LabMedusa)Game1.CurrentLevel.Enemies[i]).wayPointPosition[wayIndex] = new Vector2(mouseTargetLin.X, mouseTargetLin.Y);

                                                        continue;
                                                    }
                                                }

                                                // While M is held, the arrows grow or shrink the
                                                // attack area by 32, or by 64 with Shift. Nothing
                                                // here stops it from going to zero or below.
                                                if (Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.M))
                                                {
                                                    int resizeGap = 32;
                                                    if (Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.RightShift)
                                                        || Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.LeftShift))
                                                    { resizeGap = 64; }

                                                    // Up and Right enlarge the area and Down and Left
                                                    // shrink it, on Y and X respectively.
                                                    if (Input.KeyPressed(Microsoft.Xna.Framework.Input.Keys.Up))
                                                    { Game1.CurrentLevel.Enemies[i].AttackRadius.Y += resizeGap; }
                                                    if (Input.KeyPressed(Microsoft.Xna.Framework.Input.Keys.Down))
                                                    { Game1.CurrentLevel.Enemies[i].AttackRadius.Y -= resizeGap; }
                                                    if (Input.KeyPressed(Microsoft.Xna.Framework.Input.Keys.Left))
                                                    { Game1.CurrentLevel.Enemies[i].AttackRadius.X -= resizeGap; }
                                                    if (Input.KeyPressed(Microsoft.Xna.Framework.Input.Keys.Right))
                                                    { Game1.CurrentLevel.Enemies[i].AttackRadius.X += resizeGap; }
                                                }
                                                else if (Input.KeyPressed(Microsoft.Xna.Framework.Input.Keys.F))
                                                {
                                                    // F flips DieOnce. Save writes the property only
                                                    // when it is true.
                                                    if (Game1.CurrentLevel.Enemies[i].DieOnce)
                                                    {
                                                        Game1.CurrentLevel.Enemies[i].DieOnce = false;
                                                    }
                                                    else
                                                    {
                                                        Game1.CurrentLevel.Enemies[i].DieOnce = true;
                                                    }
                                                }
                                                else if (Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.W))
                                                {
                                                    // While W is held, Up and Down change the spawn
                                                    // chance in steps of 10. The clamp below keeps it in
                                                    // 10..100, so any out-of-range value is pulled in as
                                                    // soon as W is held.
                                                    if (Input.KeyPressed(Microsoft.Xna.Framework.Input.Keys.Up))
                                                    {
                                                        Game1.CurrentLevel.Enemies[i].ChanceToSpawn += 10;
                                                    }
                                                    if (Input.KeyPressed(Microsoft.Xna.Framework.Input.Keys.Down))
                                                    {
                                                        Game1.CurrentLevel.Enemies[i].ChanceToSpawn -= 10;
                                                    }
                                                    // The clamp runs after the change. Example: 100 + 10
                                                    // becomes 100 again, and 10 - 10 becomes 10.
                                                    if (Game1.CurrentLevel.Enemies[i].ChanceToSpawn > 100)
                                                    {
                                                        Game1.CurrentLevel.Enemies[i].ChanceToSpawn = 100;
                                                    }
                                                    if (Game1.CurrentLevel.Enemies[i].ChanceToSpawn < 10)
                                                    {
                                                        Game1.CurrentLevel.Enemies[i].ChanceToSpawn = 10;
                                                    }
                                                }


                                                else if (Input.KeyPressed(Microsoft.Xna.Framework.Input.Keys.Right) && Input.IsKeyUp(Microsoft.Xna.Framework.Input.Keys.Space))
                                                {
                                                    // Arrow nudges move by 4, or by 64 with Shift.
                                                    // Position and StartPosition change together because
                                                    // Save writes StartPosition, so a nudge only on
                                                    // Position would be lost on save.
                                                    int gap = 4;
                                                    if (Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.RightShift)
                                                        || Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.LeftShift))
                                                    { gap = 64; }

                                                    // The nudge is added to the current Position, so an
                                                    // enemy that has wandered keeps its offset from
                                                    // StartPosition.
                                                    Game1.CurrentLevel.Enemies[i].Position.X += gap;
                                                    Game1.CurrentLevel.Enemies[i].StartPosition.X += gap;
                                                }
                                                else if (Input.KeyPressed(Microsoft.Xna.Framework.Input.Keys.Left) && Input.IsKeyUp(Microsoft.Xna.Framework.Input.Keys.Space))
                                                {
                                                    int gap = 4;
                                                    if (Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.RightShift)
                                                        || Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.LeftShift))
                                                    { gap = 64; }

                                                    Game1.CurrentLevel.Enemies[i].Position.X -= gap;
                                                    Game1.CurrentLevel.Enemies[i].StartPosition.X -= gap;
                                                }
                                                else if (Input.KeyPressed(Microsoft.Xna.Framework.Input.Keys.Up) && Input.IsKeyUp(Microsoft.Xna.Framework.Input.Keys.Space))
                                                {
                                                    int gap = 4;
                                                    if (Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.RightShift)
                                                        || Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.LeftShift))
                                                    { gap = 64; }

                                                    Game1.CurrentLevel.Enemies[i].Position.Z -= gap;
                                                    Game1.CurrentLevel.Enemies[i].StartPosition.Z -= gap;
                                                }
                                                else if (Input.KeyPressed(Microsoft.Xna.Framework.Input.Keys.Down) && Input.IsKeyUp(Microsoft.Xna.Framework.Input.Keys.Space))
                                                {
                                                    int gap = 4;
                                                    if (Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.RightShift)
                                                        || Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.LeftShift))
                                                    { gap = 64; }

                                                    Game1.CurrentLevel.Enemies[i].Position.Z += gap;
                                                    Game1.CurrentLevel.Enemies[i].StartPosition.Z += gap;
                                                }
                                                else if (Input.KeyPressed(Microsoft.Xna.Framework.Input.Keys.OemPeriod) && Input.IsKeyUp(Microsoft.Xna.Framework.Input.Keys.Space))
                                                {
                                                    // Period truncates the enemy to the 64-pixel grid
                                                    // corner. Example: X 150.5 becomes 128.
                                                    Game1.CurrentLevel.Enemies[i].Position.X = (int)(Game1.CurrentLevel.Enemies[i].Position.X / 64) * 64;
                                                    Game1.CurrentLevel.Enemies[i].Position.Z = (int)(Game1.CurrentLevel.Enemies[i].Position.Z / 64) * 64;

                                                    // StartPosition is taken from the Position just
                                                    // snapped, so both end up at the same grid corner
                                                    // even if they differed before.
                                                    Game1.CurrentLevel.Enemies[i].StartPosition.X = (int)(Game1.CurrentLevel.Enemies[i].Position.X / 64) * 64;
                                                    Game1.CurrentLevel.Enemies[i].StartPosition.Z = (int)(Game1.CurrentLevel.Enemies[i].Position.Z / 64) * 64;
                                                }
                                            }
                                        }
                                    }
                                }

                                // Delete (minus or D). Enemies are gathered by reference before
                                // any removal. Removing by index one at a time would shift later
                                // indices and delete the wrong enemies.
                                if (Input.KeyPressed(Microsoft.Xna.Framework.Input.Keys.OemMinus) || Input.KeyPressed(Microsoft.Xna.Framework.Input.Keys.D))
                                {
                                    // The list holds the enemies to remove, not the ones to keep.
                                    List<Enemy> keepEnemies = new List<Enemy>();
                                    foreach (int i in Game1.selectedIndexes)
                                    {
                                        keepEnemies.Add(Game1.CurrentLevel.Enemies[i]);
                                    }
                                    // List.Remove takes out the first match for each reference.
                                    foreach (Enemy e in keepEnemies)
                                    {
                                        Game1.CurrentLevel.Enemies.Remove(e);
                                    }
                                    Game1.selectedIndexes.Clear();
                                }
                                // Copy (plus or C) works as a toggle. With a non-empty clipboard
                                // it only empties it. Otherwise each selected enemy is stored as
                                // its offset from the cursor, and the selection is cleared.
                                if (Input.KeyPressed(Microsoft.Xna.Framework.Input.Keys.OemPlus) || Input.KeyPressed(Microsoft.Xna.Framework.Input.Keys.C))
                                {
                                    // When the clipboard is non-empty the selection is left as it
                                    // is, so a second press copies afresh.
                                    if (Game1.pasteEnemies.Count > 0)
                                    {
                                        Game1.pasteEnemies.Clear();
                                    }
                                    else
                                    {
                                        // Clipboard entries are new plain Enemy objects that carry
                                        // only an offset in Position. Pasting later creates plain
                                        // Enemy objects at cursor + offset.
                                        foreach (int index in Game1.selectedIndexes)
                                        {
                                            Enemy newEnemy = new Enemy();
                                            // The cursor point is converted to world units. It is
                                            // changed to the 64-grid value only when Shift is
                                            // held. Without Shift, the x and y computed below are
                                            // not used.
                                            Vector2 mouseTarget = new Vector2((int)Game1.Camera.Center.X - 640 / Game1.Camera.Zoom,
                                                (int)Game1.Camera.Center.Y - 360 / Game1.Camera.Zoom) + new Vector2(Input.MousePosition.X, Input.MousePosition.Y) / Game1.Camera.Zoom;
                                            int x = (int)(mouseTarget.X / 4) * 4;
                                            int y = (int)(mouseTarget.Y / 4) * 4;
                                            if (Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.LeftShift) || Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.RightShift))
                                            {
                                                x = (x / 64) * 64;
                                                y = (y / 64) * 64;
                                                mouseTarget.X = x;
                                                mouseTarget.Y = y;
                                            }

                                            // Offset = cursor - enemy, rounded to 4 and then
                                            // negated to give enemy - cursor. Example: enemy X
                                            // 1000 and cursor X 1230 give 230, then 228, then
                                            // -228. A paste at cursor 2000 then lands at 1772.
                                            newEnemy.Position.X = mouseTarget.X - Game1.CurrentLevel.Enemies[index].Position.X;
                                            newEnemy.Position.Z = mouseTarget.Y - Game1.CurrentLevel.Enemies[index].Position.Z;

                                            newEnemy.Position.X = (int)(newEnemy.Position.X / 4) * 4;
                                            newEnemy.Position.Z = (int)(newEnemy.Position.Z / 4) * 4;

                                            // The whole vector is negated, including Y.
                                            newEnemy.Position *= -1;

                                            Game1.pasteEnemies.Add(newEnemy);
                                        }
                                        Game1.selectedIndexes.Clear();
                                    }
                                }
                            }
                        }
                        else //select subs
                        {
                            // Sub-selection mode. J leaves it, and the brackets walk through
                            // selectedIndexes with wrap-around.
                            if (Input.KeyPressed(Microsoft.Xna.Framework.Input.Keys.J))
                            {
                                Game1.subSelectedIndex = -1;
                            }
                            else if (Input.KeyPressed(Microsoft.Xna.Framework.Input.Keys.OemCloseBrackets))
                            {
                                // Example with three selected: ] on index 2 goes to 0, and [ on
                                // index 0 goes to 2.
                                if (Game1.subSelectedIndex < Game1.selectedIndexes.Count - 1)
                                {
                                    Game1.subSelectedIndex++;
                                }
                                else
                                {
                                    Game1.subSelectedIndex = 0;
                                }
                            }
                            else if (Input.KeyPressed(Microsoft.Xna.Framework.Input.Keys.OemOpenBrackets))
                            {
                                if (Game1.subSelectedIndex > 0)
                                {
                                    Game1.subSelectedIndex--;
                                }
                                else
                                {
                                    Game1.subSelectedIndex = Game1.selectedIndexes.Count - 1;
                                }
                            }
                            else if (Input.KeyPressed(Microsoft.Xna.Framework.Input.Keys.OemMinus) || Input.KeyPressed(Microsoft.Xna.Framework.Input.Keys.D))
                            {
                                // Deletes only the sub-selected enemy. References to the whole
                                // selection are saved first, because removal shifts the indexes
                                // that follow.
                                List<Enemy> keepEnemies = new List<Enemy>();
                                foreach (int i in Game1.selectedIndexes)
                                {
                                    keepEnemies.Add(Game1.CurrentLevel.Enemies[i]);
                                }
                                // Removal is by index, using the sub-selected position in the
                                // selection.
                                Game1.CurrentLevel.Enemies.RemoveAt(Game1.selectedIndexes[Game1.subSelectedIndex]);
                                Game1.selectedIndexes.Clear();                                

                                // The selection is rebuilt by finding each saved reference at its
                                // new index. The deleted enemy is no longer in the list and drops
                                // out. Example: selection [2, 5, 7] with sub-index 1 removes enemy
                                // 5, and the selection becomes [2, 6].
                                for (int i = 0; i < Game1.CurrentLevel.Enemies.Count; i++)
                                {
                                    foreach (Enemy e in keepEnemies)
                                    {
                                        if (e == Game1.CurrentLevel.Enemies[i])
                                        {
                                            Game1.selectedIndexes.Add(i);
                                        }
                                    }
                                }

                                // After the delete the editor leaves sub-selection mode, so the
                                // next keys act on the whole remaining selection.
                                Game1.subSelectedIndex = -1;
                            }
                        }
                    }

                    // Checked after the edits above, so a delete or copy that emptied the
                    // selection this frame falls straight into the placement code below in the
                    // same frame.
                    if (Game1.selectedIndexes.Count == 0)
                    {
                        if (Game1.pasteEnemies.Count == 0)
                        {
                            // Type scrolling (wheel, brackets, 1 and 2) runs only when nothing is
                            // selected and the clipboard is empty. It wraps at both ends. Example:
                            // with 60 types, stepping down from 0 gives 59.
                            if (Input.MouseScrollDown || Input.KeyPressed(Microsoft.Xna.Framework.Input.Keys.OemOpenBrackets) || Input.KeyPressed(Microsoft.Xna.Framework.Input.Keys.D1))
                            {
                                scrollNum--;
                                if (scrollNum < 0) { scrollNum = EnemyTypes.objecttypes.Length - 1; }
                                EnemyTypes.cursorTarget = EnemyTypes.ReturnEnemy(EnemyTypes.objecttypes[scrollNum]);
                            }
                            else if (Input.MouseScrollUp || Input.KeyPressed(Microsoft.Xna.Framework.Input.Keys.OemCloseBrackets) || Input.KeyPressed(Microsoft.Xna.Framework.Input.Keys.D2))
                            {
                                scrollNum++;
                                if (scrollNum > EnemyTypes.objecttypes.Length - 1) { scrollNum = 0; }
                                EnemyTypes.cursorTarget = EnemyTypes.ReturnEnemy(EnemyTypes.objecttypes[scrollNum]);
                            }

                            // While ? is held, Up/Down or the wheel change the cursor template's
                            // Zdepth. The step is 1 by default, 5 with Shift, 0.1 with Ctrl and
                            // 0.01 with Ctrl+Shift.
                            if (Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.OemQuestion))
                            {
                                // The wheel also scrolls the type above, which runs first. A wheel
                                // step with ? held therefore changes the type and then adjusts the
                                // newly chosen template's Zdepth.
                                float zGap = 1f;
                                if (Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.LeftShift)
                                || Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.RightShift))
                                { zGap = 5; }

                                if (Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.LeftControl)
                                || Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.RightControl))
                                {
                                    zGap = 0.1f;
                                    if (Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.LeftShift)
                                        || Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.RightShift))
                                    { zGap = 0.01f; }
                                }

                                // The bounds are tested before the step, so Zdepth can go past
                                // them. Example: 98.5 + 5 gives 103.5, after which Up stops
                                // working.
                                if (Input.KeyPressed(Microsoft.Xna.Framework.Input.Keys.Up) || Input.MouseScrollUp)
                                {
                                    if (EnemyTypes.cursorTarget.Zdepth < 99) { EnemyTypes.cursorTarget.Zdepth += zGap; }
                                }
                                if (Input.KeyPressed(Microsoft.Xna.Framework.Input.Keys.Down) || Input.MouseScrollDown)
                                {
                                    if (EnemyTypes.cursorTarget.Zdepth > 2) { EnemyTypes.cursorTarget.Zdepth -= zGap; }
                                }

                                // Period truncates Zdepth to a whole number, undoing any fine
                                // steps.
                                if (Input.KeyPressed(Microsoft.Xna.Framework.Input.Keys.OemPeriod))
                                {
                                    EnemyTypes.cursorTarget.Zdepth = (int)EnemyTypes.cursorTarget.Zdepth;
                                }
                            }
                        }



                        // A left click with nothing selected places enemies: the clipboard
                        // contents if any, or else one enemy of the cursor type.
                        if (Input.MouseLeftButtonPressed)
                        { 
                            // The click clears the selection and sub-selection before placing, so
                            // a new enemy is never part of a selection.
                            Game1.selectedIndexes.Clear();

                            Game1.subSelectedIndex = -1;
                            // Pasting leaves the clipboard in place, so each further click pastes
                            // the same group again.
                            if (Game1.pasteEnemies.Count > 0)
                            {
                                foreach (Enemy e in Game1.pasteEnemies)
                                {
                                    Enemy newEnemy = new Enemy();

                                    // Each copy goes at cursor world point + stored offset. The
                                    // 64-grid snap, if any, is applied to that sum and not to the
                                    // cursor alone.
                                    int x = (int)((int)Game1.Camera.Center.X - 640 / Game1.Camera.Zoom + Input.MousePosition.X / Game1.Camera.Zoom + e.Position.X);
                                    int y = (int)((int)Game1.Camera.Center.Y - 360 / Game1.Camera.Zoom + Input.MousePosition.Y / Game1.Camera.Zoom + e.Position.Z);

                                    // Either Shift snaps to the 64 grid. After that the 4-pixel
                                    // rounding makes no change.
                                    if (Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.LeftShift)
                                        || Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.RightShift))
                                    {
                                        x = (x / 64) * 64;
                                        y = (y / 64) * 64;
                                    }

                                    x = (x / 4) * 4;
                                    y = (y / 4) * 4;

                                    newEnemy.Position.X = x;
                                    newEnemy.Position.Z = y;

                                    Game1.CurrentLevel.Enemies.Add(newEnemy);
                                }
                            }
                            else
                            {
                                // The single enemy starts as a plain Enemy. The type tests below
                                // replace it with the matching subclass.
                                Enemy newEnemy = new Enemy();
                                int x = (int)((int)Game1.Camera.Center.X - 640 / Game1.Camera.Zoom + Input.MousePosition.X / Game1.Camera.Zoom);
                                int y = (int)((int)Game1.Camera.Center.Y - 360 / Game1.Camera.Zoom + Input.MousePosition.Y / Game1.Camera.Zoom);
                                if (Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.LeftShift)
                                    || Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.RightShift))
                                {
                                    // Either Shift snaps to the 64-pixel tile corner.
                                    x = (x / 64) * 64;
                                    y = (y / 64) * 64;
                                }
                                // Right Shift then moves to the tile centre. Example: cursor
                                // (1460, 690) gives (1408, 640) with Left Shift and (1440, 672)
                                // with Right Shift.
                                if (Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.RightShift))
                                { x = (x / 64) * 64 + 32; y = (y / 64) * 64 + 32; }

                                x = (x / 4) * 4;
                                y = (y / 4) * 4;

                                // The new enemy's class is chosen from the runtime type of the
                                // cursor template. The first matching test wins, and `is` also
                                // matches subclasses. A type placed below a type it derives from
                                // would take that earlier branch. If no test matches, the default
                                // Enemy created above is added.
                                if (EnemyTypes.cursorTarget is Mushroom)
                                { newEnemy = new Mushroom(new Vector3(x, 0, y)); }
                                else if (EnemyTypes.cursorTarget is Rat)
                                { newEnemy = new Rat(new Vector3(x, 0, y)); }
                                else if (EnemyTypes.cursorTarget is Ghost)
                                { newEnemy = new Ghost(new Vector3(x, 0, y)); }
                                else if (EnemyTypes.cursorTarget is DropSpider)
                                { newEnemy = new DropSpider(new Vector3(x, 0, y)); }
                                else if (EnemyTypes.cursorTarget is Crab)
                                { newEnemy = new Crab(new Vector3(x, 0, y)); }
                                else if (EnemyTypes.cursorTarget is Jellyfish)
                                { newEnemy = new Jellyfish(new Vector3(x, 0, y)); }
                                else if (EnemyTypes.cursorTarget is LabSandWorm)
                                { newEnemy = new LabSandWorm(new Vector3(x, 0, y)); }
                                else if (EnemyTypes.cursorTarget is Skeleton_Sword)
                                { newEnemy = new Skeleton_Sword(new Vector3(x, 0, y)); }
                                else if (EnemyTypes.cursorTarget is SpitPlant)
                                { newEnemy = new SpitPlant(new Vector3(x, 0, y)); }
                                else if (EnemyTypes.cursorTarget is TerraOzzling)
                                { newEnemy = new TerraOzzling(new Vector3(x, 0, y)); }
                                else if (EnemyTypes.cursorTarget is TerraJumper)
                                { newEnemy = new TerraJumper(new Vector3(x, 0, y)); }
                                else if (EnemyTypes.cursorTarget is Troll)
                                { newEnemy = new Troll(new Vector3(x, 0, y)); }
                                else if (EnemyTypes.cursorTarget is Wasp)
                                { newEnemy = new Wasp(new Vector3(x, 0, y)); }
                                else if (EnemyTypes.cursorTarget is Ratt)
                                { newEnemy = new Ratt(new Vector3(x, 0, y)); }
                                else if (EnemyTypes.cursorTarget is LabSpringWorm)
                                { newEnemy = new LabSpringWorm(new Vector3(x, 0, y)); }
                                else if (EnemyTypes.cursorTarget is Crab2)
                                { newEnemy = new Crab2(new Vector3(x, 0, y)); }
                                else if (EnemyTypes.cursorTarget is Wasp2)
                                { newEnemy = new Wasp2(new Vector3(x, 0, y)); }
                                else if (EnemyTypes.cursorTarget is Snail)
                                { newEnemy = new Snail(new Vector3(x, 0, y)); }
                                else if (EnemyTypes.cursorTarget is Snake)
                                { newEnemy = new Snake(new Vector3(x, 0, y)); }
                                else if (EnemyTypes.cursorTarget is PigSpear)
                                { newEnemy = new PigSpear(new Vector3(x, 0, y)); }
                                else if (EnemyTypes.cursorTarget is Armadillo)
                                { newEnemy = new Armadillo(new Vector3(x, 0, y)); }
                                else if (EnemyTypes.cursorTarget is Furcoon)
                                { newEnemy = new Furcoon(new Vector3(x, 0, y), false); }
                                else if (EnemyTypes.cursorTarget is Wolf)
                                { newEnemy = new Wolf(new Vector3(x, 0, y), false); }
                                else if (EnemyTypes.cursorTarget is PiranhaPlant)
                                { newEnemy = new PiranhaPlant(new Vector3(x, 0, y)); }
                                else if (EnemyTypes.cursorTarget is PirateAnchor)
                                { newEnemy = new PirateAnchor(new Vector3(x, 0, y)); }
                                else if (EnemyTypes.cursorTarget is PirateBombs)
                                { newEnemy = new PirateBombs(new Vector3(x, 0, y)); }
                                else if (EnemyTypes.cursorTarget is PirateKnives)
                                { newEnemy = new PirateKnives(new Vector3(x, 0, y)); }
                                else if (EnemyTypes.cursorTarget is PirateRapier)
                                { newEnemy = new PirateRapier(new Vector3(x, 0, y)); }
                                else if (EnemyTypes.cursorTarget is PirateSlash)
                                { newEnemy = new PirateSlash(new Vector3(x, 0, y)); }
                                else if (EnemyTypes.cursorTarget is Mosquito)
                                { newEnemy = new Mosquito(new Vector3(x, 0, y)); }
                                else if (EnemyTypes.cursorTarget is FrogBurp)
                                { newEnemy = new FrogBurp(new Vector3(x, 0, y)); }
                                else if (EnemyTypes.cursorTarget is Octo)
                                { newEnemy = new Octo(new Vector3(x, 0, y)); }
                                else if (EnemyTypes.cursorTarget is OctoWater)
                                { newEnemy = new OctoWater(new Vector3(x, 0, y)); }
                                else if (EnemyTypes.cursorTarget is Cactus)
                                { newEnemy = new Cactus(new Vector3(x, 0, y)); }
                                else if (EnemyTypes.cursorTarget is CactusHead)
                                { newEnemy = new CactusHead(new Vector3(x, 0, y)); }
                                else if (EnemyTypes.cursorTarget is CanyonArcher)
                                { newEnemy = new CanyonArcher(new Vector3(x, 0, y)); }
                                else if (EnemyTypes.cursorTarget is CanyonBat)
                                { newEnemy = new CanyonBat(new Vector3(x, 0, y)); }
                                else if (EnemyTypes.cursorTarget is CanyonSkeleton)
                                { newEnemy = new CanyonSkeleton(new Vector3(x, 0, y)); }
                                else if (EnemyTypes.cursorTarget is Djinn)
                                { newEnemy = new Djinn(new Vector3(x, 0, y)); }
                                else if (EnemyTypes.cursorTarget is CanyonSwords)
                                { newEnemy = new CanyonSwords(new Vector3(x, 0, y)); }
                                else if (EnemyTypes.cursorTarget is CanyonBoxer)
                                { newEnemy = new CanyonBoxer(new Vector3(x, 0, y)); }
                                else if (EnemyTypes.cursorTarget is CanyonPounder)
                                { newEnemy = new CanyonPounder(new Vector3(x, 0, y)); }
                                else if (EnemyTypes.cursorTarget is DarkStatue)
                                { newEnemy = new DarkStatue(new Vector3(x, 0, y)); }
                                else if (EnemyTypes.cursorTarget is CanyonWorm)
                                { newEnemy = new CanyonWorm(new Vector3(x, 0, y)); }
                                else if (EnemyTypes.cursorTarget is DarkAxeGuy)
                                { newEnemy = new DarkAxeGuy(new Vector3(x, 0, y)); }
                                else if (EnemyTypes.cursorTarget is DarkBat)
                                { newEnemy = new DarkBat(new Vector3(x, 0, y)); }
                                else if (EnemyTypes.cursorTarget is DarkReaper)
                                { newEnemy = new DarkReaper(new Vector3(x, 0, y)); }
                                else if (EnemyTypes.cursorTarget is DarkSwordGuy)
                                { newEnemy = new DarkSwordGuy(new Vector3(x, 0, y)); }
                                else if (EnemyTypes.cursorTarget is DarkZombie)
                                { newEnemy = new DarkZombie(new Vector3(x, 0, y)); }
                                else if (EnemyTypes.cursorTarget is DarkClock)
                                { newEnemy = new DarkClock(new Vector3(x, 0, y)); }
                                else if (EnemyTypes.cursorTarget is DarkCouch)
                                { newEnemy = new DarkCouch(new Vector3(x, 0, y)); }
                                else if (EnemyTypes.cursorTarget is SlimeBarrel)
                                { newEnemy = new SlimeBarrel(new Vector3(x, 0, y)); }
                                else if (EnemyTypes.cursorTarget is LabMedusa)
                                { newEnemy = new LabMedusa(new Vector3(x, 0, y)); }
                                else if (EnemyTypes.cursorTarget is LabTileShooter)
                                { newEnemy = new LabTileShooter(new Vector3(x, 0, y)); }
                                else if (EnemyTypes.cursorTarget is LabMiniMino)
                                { newEnemy = new LabMiniMino(new Vector3(x, 0, y), false, false); }
                                else if (EnemyTypes.cursorTarget is LabCyclops)
                                { newEnemy = new LabCyclops(new Vector3(x, 0, y)); }
                                else if (EnemyTypes.cursorTarget is SpiderSac)
                                { newEnemy = new SpiderSac(new Vector3(x, 0, y)); }
                                else if (EnemyTypes.cursorTarget is BarrelPirate)
                                { newEnemy = new BarrelPirate(new Vector3(x, 0, y)); }
                                else if (EnemyTypes.cursorTarget is SpaceEnemy)
                                { newEnemy = new SpaceEnemy(new Vector3(x, 0, y)); }

                                // The new enemy goes to the end of Enemies, so existing selection
                                // indexes stay valid.
                                Game1.CurrentLevel.Enemies.Add(newEnemy);
                            }
                        }
                    }//select none

                    //selecting
                    if (Input.MouseLeftButtonPressed)
                    {
                        // Left click clears the selection in every case, including when something
                        // was selected. The placement block above ran only if the selection was
                        // already empty, so a click with a selection only deselects, and the next
                        // click places.
                        Game1.selectedIndexes.Clear();
                        Game1.subSelectedIndex = -1;
                    }



                    //selecting
                    if (Input.MouseRightButtonPressed)
                    {
                        // Right press starts a box selection. It empties the clipboard and the
                        // selection and records the world start point. Enemies under the point are
                        // selected at once so they show while dragging.
                        if (Game1.pasteEnemies.Count > 0)
                        {
                            Game1.pasteEnemies.Clear();
                        }
                        Game1.selectedIndexes.Clear();
                        Game1.subSelectedIndex = -1;
                        //record x,y where pressed
                        selectingRectStart = new Vector2((int)Game1.Camera.Center.X - 640 / Game1.Camera.Zoom,
                            (int)Game1.Camera.Center.Y - 360 / Game1.Camera.Zoom) + new Vector2(Input.MousePosition.X, Input.MousePosition.Y) / Game1.Camera.Zoom;


                        // Each enemy's hit box is centred on its X/Z position and is 4×Size wide
                        // and deep. Example: Size.X 16 gives a box from X-32, 64 wide.
                        for (int i = 0; i < Game1.CurrentLevel.Enemies.Count; i++)
                        {
                            Rectangle rr = new Rectangle(
                                (int)Game1.CurrentLevel.Enemies[i].Position.X - (int)Game1.CurrentLevel.Enemies[i].Size.X * 2,
                                (int)Game1.CurrentLevel.Enemies[i].Position.Z - (int)Game1.CurrentLevel.Enemies[i].Size.Z * 2,
                                (int)Game1.CurrentLevel.Enemies[i].Size.X * 4,
                                (int)Game1.CurrentLevel.Enemies[i].Size.Z * 4);

                            if (rr.Contains((int)selectingRectStart.X, (int)selectingRectStart.Y))
                            {
                                Game1.selectedIndexes.Add(i);
                            }
                        }
                    }

                    // On release the selection is rebuilt from the dragged box, which replaces the
                    // one made at press time.
                    if (Input.MouseRightButtonReleased)
                    {
                        //record x,y where released
                        Vector2 currentPos = new Vector2((int)Game1.Camera.Center.X - 640 / Game1.Camera.Zoom,
                            (int)Game1.Camera.Center.Y - 360 / Game1.Camera.Zoom) + new Vector2(Input.MousePosition.X, Input.MousePosition.Y) / Game1.Camera.Zoom;
                        Game1.selectedIndexes.Clear();
                        Game1.subSelectedIndex = -1;

                        // The box is normalised so that a drag up or left still gives a positive
                        // size. Example: start (500, 300) and end (420, 380) give x 420, width 80,
                        // y 300, height 80.
                        int sx = 0, sy = 0, wwww = 0, hhhh = 0;
                        sx = (int)selectingRectStart.X;
                        sy = (int)selectingRectStart.Y;
                        wwww = (int)(currentPos.X - selectingRectStart.X);
                        hhhh = (int)(currentPos.Y - selectingRectStart.Y);

                        if (wwww < 0)
                        {
                            wwww *= -1;
                            sx = sx - wwww;
                        }
                        if (hhhh < 0)
                        {
                            hhhh *= -1;
                            sy = sy - hhhh;
                        }

                        Rectangle selectingRect = new Rectangle(sx, sy, wwww, hhhh);

                        float maxDepth = 0;
                        int highestIndex = -1;

                        // Every enemy whose hit box overlaps the drag box, lies inside it, or
                        // contains its top-left corner is selected. The corner test also catches a
                        // plain click inside a hit box.
                        for (int i = 0; i < Game1.CurrentLevel.Enemies.Count; i++)
                        {
                            Rectangle rr = new Rectangle(
                                (int)Game1.CurrentLevel.Enemies[i].Position.X - (int)Game1.CurrentLevel.Enemies[i].Size.X * 2,
                                (int)Game1.CurrentLevel.Enemies[i].Position.Z - (int)Game1.CurrentLevel.Enemies[i].Size.Z * 2,
                                (int)Game1.CurrentLevel.Enemies[i].Size.X * 4,
                                (int)Game1.CurrentLevel.Enemies[i].Size.Z * 4);

                            if (selectingRect.Contains(rr) || selectingRect.Intersects(rr) || rr.Contains(selectingRect.X, selectingRect.Y))
                            {
                                Game1.selectedIndexes.Add(i);

                                // A box under 10 pixels on both sides counts as a click. Among the
                                // hits, the one with the largest Zdepth above 0 is kept, so
                                // overlapping enemies resolve to the top one.
                                if (selectingRect.Width < 10 && selectingRect.Height < 10)
                                {
                                    if (Game1.CurrentLevel.Enemies[i].Zdepth > maxDepth)
                                    {
                                        maxDepth = Game1.CurrentLevel.Enemies[i].Zdepth;
                                        highestIndex = i;
                                    }
                                }
                            }
                        }

                        // If every hit had Zdepth 0 or less, highestIndex stays -1 and all hits
                        // remain selected even for a click.
                        if (highestIndex != -1)
                        {
                            Game1.selectedIndexes.Clear();
                            Game1.selectedIndexes.Add(highestIndex);
                        }
                    }
                    
                    // S saves the whole level's enemy layer to the map file.
                    if (Input.IsKeyUp(Microsoft.Xna.Framework.Input.Keys.Space) && Input.KeyPressed(Microsoft.Xna.Framework.Input.Keys.S))
                    {
                        //save
                        Save();                        
                    }                    
                }
            }
        }
        /// <summary>
        /// Editor overlay, drawn in world coordinates. It shows the drag box while the right button
        /// is held, the cursor marker and paste preview, and an info panel for the enemy being
        /// edited or about to be placed.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            if (debugging)
            {
                // The start point is the one Update recorded on the right press. The end point is
                // recomputed from the live mouse each frame, using the same normalisation as the
                // release handler.
                if (Input.MouseRightButtonDown)
                {
                    Vector2 currentPos = new Vector2((int)Game1.Camera.Center.X - 640 / Game1.Camera.Zoom,
                        (int)Game1.Camera.Center.Y - 360 / Game1.Camera.Zoom) + new Vector2(Input.MousePosition.X, Input.MousePosition.Y) / Game1.Camera.Zoom;

                    int sx = 0, sy = 0, wwww = 0, hhhh = 0;
                    sx = (int)selectingRectStart.X;
                    sy = (int)selectingRectStart.Y;
                    wwww = (int)(currentPos.X - selectingRectStart.X);
                    hhhh = (int)(currentPos.Y - selectingRectStart.Y);

                    if (wwww < 0)
                    {
                        wwww *= -1;
                        sx = sx - wwww;
                    }
                    if (hhhh < 0)
                    {
                        hhhh *= -1;
                        sy = sy - hhhh;
                    }

                    Rectangle selectingRect = new Rectangle(sx, sy, wwww, hhhh);

                    // A half-transparent red box covers the selection area. The source rectangle
                    // is the selection rectangle, so the drawn size equals the box size.
                    spriteBatch.Draw(Game1.square, new Vector2(sx, sy),
                        selectingRect, new Color(255, 0, 0) * 0.5f, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.000100001f * 1000000);

                    // A white 8x8 marker, centred with origin (4, 4), shows the middle of the box.
                    spriteBatch.Draw(Game1.square, new Vector2(sx + selectingRect.Width / 2, sy + selectingRect.Height / 2),
                        new Rectangle(0, 0, 8, 8), new Color(255, 255, 255), 0, new Vector2(4, 4), 1f, SpriteEffects.None, 5999.1f);
                }

                if (debugging)
                {
                    // The cursor marker repeats the placement snapping: 4 pixels, the 64 grid with
                    // either Shift, and the tile centre with Right Shift. The marker sits where a
                    // single placed enemy would go.
                    Vector2 mouseStuff = new Vector2((int)Game1.Camera.Center.X - 640 / Game1.Camera.Zoom,
                        (int)Game1.Camera.Center.Y - 360 / Game1.Camera.Zoom) + new Vector2(Input.MousePosition.X, Input.MousePosition.Y) / Game1.Camera.Zoom;
                    mouseStuff.X = (int)(mouseStuff.X / 4) * 4;
                    mouseStuff.Y = (int)(mouseStuff.Y / 4) * 4;

                    int mw = (int)mouseStuff.X;
                    int mh = (int)mouseStuff.Y;
                    if (Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.LeftShift)
                        || Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.RightShift))
                    {
                        mw = (mw / 64) * 64;
                        mh = (mh / 64) * 64;

                        mouseStuff.X = mw;
                        mouseStuff.Y = mh;
                    }
                    if (Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.RightShift))
                    { mw = (mw / 64) * 64 + 32; mh = (mh / 64) * 64 + 32; mouseStuff.X = mw; mouseStuff.Y = mh; }

                    // Two white bars, 4x20 and 20x4, form a corner mark whose inner corner is the
                    // snapped point.
                    spriteBatch.Draw(Game1.square, mouseStuff, new Rectangle(0, 0, 4, 20), Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, .1f * 1010);
                    spriteBatch.Draw(Game1.square, mouseStuff, new Rectangle(0, 0, 20, 4), Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, .1f * 1020);                    

                    // The preview shows under the same conditions in which a left click pastes: no
                    // drag, empty selection, non-empty clipboard.
                    if (!Input.MouseRightButtonDown && Game1.selectedIndexes.Count == 0 && Game1.pasteEnemies.Count > 0)
                    {
                        foreach (Enemy e in Game1.pasteEnemies)
                        {
                            // Each clipboard entry is drawn at the marker plus its stored offset,
                            // mapping the X/Z offset onto screen X/Y.
                            e.Draw(spriteBatch, mouseStuff + new Vector2(e.Position.X, e.Position.Z));
                        }
                    }
                }

                if (debugging)
                {
                    // The panel sits at fixed offsets in world units from the camera centre, 450
                    // to the right and 355 above it. The text lines below use x +465.
                    int outsideSide = 465;
                    spriteBatch.Draw(Game1.square, new Vector2((int)Game1.Camera.Center.X + outsideSide - 15, (int)Game1.Camera.Center.Y - 360 + 5),
                        new Rectangle(0, 0, 190, 700), new Color(0, 0, 0, 230), 0, Vector2.Zero, 1f, SpriteEffects.None, .1f * 990);

                    // The panel shows one selected enemy, or the cursor template when nothing is
                    // selected, or the sub-selected enemy of a group. The text block after this
                    // choice is drawn only in those cases.
                    Enemy curEnemy = new Enemy();

                    #region draw
                    if (Game1.selectedIndexes.Count == 1)
                    {
                        curEnemy = Game1.CurrentLevel.Enemies[Game1.selectedIndexes[0]];
                    }
                    else if (Game1.selectedIndexes.Count == 0)
                    {
                        curEnemy = EnemyTypes.cursorTarget;
                    }
                    else if (Game1.subSelectedIndex != -1)
                    {
                        curEnemy = Game1.CurrentLevel.Enemies[Game1.selectedIndexes[Game1.subSelectedIndex]];
                    }
                    else if (Game1.pasteEnemies.Count > 0)
                    {
                        curEnemy = Game1.pasteEnemies[0];
                    }

                    // With two or more selected and no sub-selection, the panel stays empty.
                    if (Game1.selectedIndexes.Count < 2 || Game1.subSelectedIndex != -1)
                    {
                        if (Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.M))
                        {
                            curEnemy.DrawAttackRadius(spriteBatch);
                        }

                        spriteBatch.DrawString(Game1.font0b, curEnemy.Name, new Vector2((int)Game1.Camera.Center.X + outsideSide, (int)Game1.Camera.Center.Y - 360 + 15),
                        Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, .1f * 1000);
                        spriteBatch.DrawString(Game1.font0b, "x: " + curEnemy.Position.X.ToString() + "  z: " + curEnemy.Position.Z.ToString(), new Vector2((int)Game1.Camera.Center.X + outsideSide, (int)Game1.Camera.Center.Y - 360 + 35),
                        Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, .1f * 1000);
                        // The braces around the vector's string form are cut off by dropping the
                        // first and last characters.
                        spriteBatch.DrawString(Game1.font0b, "M = attackR: \n " +
                            curEnemy.AttackRadius.ToString().Substring(1,curEnemy.AttackRadius.ToString().Length-2), new Vector2((int)Game1.Camera.Center.X + outsideSide, (int)Game1.Camera.Center.Y - 360 + 70),
                        Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, .1f * 1000);
                        spriteBatch.DrawString(Game1.font0b, "F = DieOnce: " + curEnemy.DieOnce.ToString(), new Vector2((int)Game1.Camera.Center.X + outsideSide, (int)Game1.Camera.Center.Y - 360 + 110),
                        Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, .1f * 1000);
                        spriteBatch.DrawString(Game1.font0b, "W = Spawn: " + curEnemy.ChanceToSpawn.ToString() + "%", new Vector2((int)Game1.Camera.Center.X + outsideSide, (int)Game1.Camera.Center.Y - 360 + 150),
                            Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, .1f * 1000);
                        // The direction label comes from the signs of X and Z velocity. Any case
                        // not listed, including zero components, shows NE.
                        if (curEnemy is LabSandWorm)
                        {
                            string dir = "NE";
                            if (curEnemy.Velocity.X > 0 && curEnemy.Velocity.Z > 0)
                            { dir = "SE"; }
                            if (curEnemy.Velocity.X < 0 && curEnemy.Velocity.Z > 0)
                            { dir = "SW"; }
                            if (curEnemy.Velocity.X < 0 && curEnemy.Velocity.Z < 0)
                            { dir = "NW"; }

                            spriteBatch.DrawString(Game1.font0b, "W = dir: " + dir, new Vector2((int)Game1.Camera.Center.X + outsideSide, (int)Game1.Camera.Center.Y - 360 + 150),
                            Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, .1f * 1000);
                        }
                        else if (curEnemy is LabMedusa)
                        {
                            // For a Medusa, X velocity is shown as its speed, the same value that
                            // H with Up/Down changes in steps of 0.1.
                            spriteBatch.DrawString(Game1.font0b, "H = speed: " + curEnemy.Velocity.X.ToString(), new Vector2((int)Game1.Camera.Center.X + outsideSide, (int)Game1.Camera.Center.Y - 360 + 180),
                            Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, .1f * 1000);

                            spriteBatch.DrawString(Game1.font0b, "E = tot points: " + ((LabMedusa)curEnemy).TotalWayPoints.ToString(), new Vector2((int)Game1.Camera.Center.X + outsideSide, (int)Game1.Camera.Center.Y - 360 + 220),
                            Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, .1f * 1000);
                            spriteBatch.DrawString(Game1.font0b, "R = pingpong: " + ((LabMedusa)curEnemy).PingPong.ToString(), new Vector2((int)Game1.Camera.Center.X + outsideSide, (int)Game1.Camera.Center.Y - 360 + 260),
                            Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, .1f * 1000);
                            spriteBatch.DrawString(Game1.font0b, "1, 2,..8 to set WPs", new Vector2((int)Game1.Camera.Center.X + outsideSide, (int)Game1.Camera.Center.Y - 360 + 300),
                            Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, .1f * 1000);
                        }
                    }
                    #endregion
                }
            }
        }

        /// <summary>
        /// Rewrites the Enemies object group of the current map file with the current enemy list.
        /// The file is read from and written to the same Maps path.
        /// </summary>
        public void Save()
        {
            string destinationFile = Game1.CurrentLevel.Name;
            string resourceFile = Game1.CurrentLevel.Name;

            // The extension is added only if the name does not already contain .tmx, so a name
            // such as "cave" becomes "cave.tmx".
            if (!destinationFile.Contains(".tmx")) { destinationFile += ".tmx"; }
            if (!resourceFile.Contains(".tmx")) { resourceFile += ".tmx"; }

            // An empty level name becomes just ".tmx" and is skipped, so there is no attempt to
            // load a nameless file.
            if (destinationFile != "" && destinationFile != ".tmx")
            {
                //Create a document object
                XmlDocument xDoc = new XmlDocument();
                // With no resolver, external references in the file, such as a DTD, are not
                // fetched during the load.
                xDoc.XmlResolver = null;
                //Load the XML document into the document object
                xDoc.Load("Maps/" + resourceFile);

                // The map element is taken to be the document's second top-level node, after the
                // XML declaration.
                for (int i = 0; i < xDoc.ChildNodes[1].ChildNodes.Count; i++)
                {
                    if (xDoc.ChildNodes[1].ChildNodes[i].Name == "objectgroup")
                    {
                        // The group is identified by the value of its first attribute. Only the
                        // first group named Enemies is rewritten, and the loop stops there.
                        if (xDoc.ChildNodes[1].ChildNodes[i].Attributes[0].Value == "Enemies")
                        {
                            // Every existing object in the group is removed first. The file then
                            // lists exactly the enemies that pass the filter below, and any enemy
                            // that fails it is no longer in the saved map.
                            while (xDoc.ChildNodes[1].ChildNodes[i].FirstChild != null)
                            {
                                xDoc.ChildNodes[1].ChildNodes[i].RemoveChild(xDoc.ChildNodes[1].ChildNodes[i].FirstChild);
                            }

                            foreach (Enemy e in Game1.CurrentLevel.Enemies)
                            {
                                // Enemies are skipped if their name is empty, null or a newline,
                                // if SaveToMap is false, or if Position.X is not below Width*64 or
                                // Position.Y is not below Height*64.
                                if (e.Name != "" && e.Name != null && e.Name != "\n" 
                                    && e.SaveToMap 
                                    && e.Position.X < Game1.CurrentLevel.Width * 64 
                                    && e.Position.Y < Game1.CurrentLevel.Height * 64)
                                {
                                    XmlElement node01 = xDoc.CreateElement("object");
                                    XmlAttribute name = xDoc.CreateAttribute("name");
                                    XmlAttribute x = xDoc.CreateAttribute("x");
                                    XmlAttribute y = xDoc.CreateAttribute("y");
                                    XmlAttribute width = xDoc.CreateAttribute("width");
                                    XmlAttribute height = xDoc.CreateAttribute("height");

                                    name.Value = e.Name;
                                    // Map coordinates are StartPosition divided by 4. Example:
                                    // 1772 is written as 443. An enemy that moved during play is
                                    // therefore saved at its editor position.
                                    x.Value = (e.StartPosition.X / 4).ToString();
                                    y.Value = (e.StartPosition.Z / 4).ToString();
                                    width.Value = ((int)e.Size.X).ToString();
                                    height.Value = ((int)e.Size.Z).ToString();

                                    node01.Attributes.Append(name);
                                    node01.Attributes.Append(x);
                                    node01.Attributes.Append(y);
                                    node01.Attributes.Append(width);
                                    node01.Attributes.Append(height);


                                    XmlElement properties = xDoc.CreateElement("properties");
                                    // The attack area is written only when it differs from 400 by
                                    // 300. Otherwise the entry is left out.
                                    if (e.AttackRadius.X != 400)
                                    { properties.AppendChild(createObjectProperty(xDoc, "AttackRadiusX", e.AttackRadius.X.ToString())); }
                                    if (e.AttackRadius.Y != 300)
                                    { properties.AppendChild(createObjectProperty(xDoc, "AttackRadiusY", e.AttackRadius.Y.ToString())); }

                                    if (e.DieOnce)
                                    { properties.AppendChild(createObjectProperty(xDoc, "DieOnce", e.DieOnce.ToString())); }

                                    // The spawn chance is written for every enemy, even at 100.
                                    properties.AppendChild(createObjectProperty(xDoc, "ChanceToSpawn", e.ChanceToSpawn.ToString()));
                                    if (e is LabSandWorm)
                                    {
                                        properties.AppendChild(createObjectProperty(xDoc, "VelocityX", e.Velocity.X.ToString()));
                                        properties.AppendChild(createObjectProperty(xDoc, "VelocityZ", e.Velocity.Z.ToString()));
                                    }
                                    else if (e is LabMedusa)
                                    {
                                        properties.AppendChild(createObjectProperty(xDoc, "VelocityX", e.Velocity.X.ToString()));

                                        // Only the first TotalWayPoints slots are written, with
                                        // 1-based names. Example: slot 0 becomes
                                        // LabMed_wayPointPos1X and LabMed_wayPointPos1Y, with
                                        // action LabMed_wayPointAction1.
                                        for (int wp = 0; wp < ((LabMedusa)e).TotalWayPoints; wp++)
                                        {
                                            properties.AppendChild(createObjectProperty(xDoc, "LabMed_wayPointPos" + (wp + 1).ToString() + "X", ((LabMedusa)e).wayPointPosition[wp].X.ToString()));
                                            properties.AppendChild(createObjectProperty(xDoc, "LabMed_wayPointPos" + (wp + 1).ToString() + "Y", ((LabMedusa)e).wayPointPosition[wp].Y.ToString()));
                                            properties.AppendChild(createObjectProperty(xDoc, "LabMed_wayPointAction" + (wp + 1).ToString(), ((LabMedusa)e).wayPointAction[wp].ToString()));
                                        }
                                        properties.AppendChild(createObjectProperty(xDoc, "LabMed_totalWayPoints", ((LabMedusa)e).TotalWayPoints.ToString()));
                                        properties.AppendChild(createObjectProperty(xDoc, "LabMed_pingPong", ((LabMedusa)e).PingPong.ToString()));
                                    }

                                    node01.AppendChild(properties);
                                    xDoc.ChildNodes[1].ChildNodes[i].AppendChild(node01);
                                }
                            }
                            // The break ends the scan over map children after the first Enemies
                            // group.
                            break;
                        }
                    }
                }

                // The save overwrites the file that was loaded, since both names come from the
                // same level name.
                xDoc.Save("Maps/" + destinationFile);

                // The level name now carries the extension, so later saves find it already
                // present.
                Game1.CurrentLevel.Name = destinationFile;
            }
        }

        /// <summary>
        /// Builds a property element with name and value attributes, owned by xDoc but not yet
        /// attached. The caller appends it to a properties element.
        /// </summary>
        XmlElement createObjectProperty(XmlDocument xDoc, string name, string value)
        {
            XmlElement node01 = xDoc.CreateElement("property");
            node01.SetAttribute("name", name);
            node01.SetAttribute("value", value);

            return node01;
        }



        
    }
}
