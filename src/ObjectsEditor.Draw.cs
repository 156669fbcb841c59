/*
 * Draws the level editor's debug overlay over the scene: a preview rectangle while a mouse button
 * is held, a snapped corner mark at the cursor, and a dark side panel listing the settings of one
 * object. The previews and the corner mark first turn the mouse into world coordinates from
 * Game1.Camera's centre and zoom. The corner mark and the left-button previews then snap that
 * point to a 4-unit grid, or a 64-unit grid when Shift is held. The panel picks its object from
 * Game1's selection state or ObjectTypes.cursorTarget, then walks a long chain of type tests to
 * choose which lines to print. The method only reads that state and issues SpriteBatch calls, so
 * it needs a batch on which Begin has already been called.
 */
namespace BlossomTales2
{
	public partial class ObjectsEditor
	{
		/// <summary>
		/// Draws in world coordinates. The previews use the converted mouse position, and the side
		/// panel sits at fixed offsets from Game1.Camera.Center, so the panel moves with the
		/// camera. Layer depths cluster just above 99 (background 99, text 100, previews 100.0001
		/// and 100.0002, corner mark 101 and 102), so the pieces keep a fixed order among
		/// themselves when the batch sorts by depth. The selection centre marker uses 5999.1, far
		/// from the rest. Nothing here changes editor state, so extra or skipped calls only change
		/// what appears on screen for that frame.
		/// </summary>
		public void Draw(Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch)
		{
			// Every part of the overlay sits inside this test and the SHOWCOLL test below, so with
			// the editor's debugging flag cleared the method returns without a single draw call,
			// panel included.
			if (debugging)
			{
				// A SHOWCOLL value of -1 hides the whole overlay, including the panel; any other
				// value lets it draw. The value is compared against -1 here and read nowhere else
				// in this method.
				if (Game1.SHOWCOLL != (-1))
				{
					// While the left button is held, previews the rectangle being dragged out for
					// the current cursor object. The fixed corner is selectingRectStart, which
					// this method only reads; the moving corner is the mouse. Only FlipRect and
					// CollisionRect cursor targets get a preview, and any other cursor type draws
					// nothing in this block. The block is checked every frame, so the preview
					// follows the mouse for as long as the button stays down.
					if (Input.MouseLeftButtonDown)
					{
						// Tested first in an if/else-if pair, so a FlipRect never reaches the
						// CollisionRect branch, even if it would also pass that type test.
						if (ObjectTypes.cursorTarget is FlipRect)
						{
							// Converts the mouse from screen space to world space. The camera
							// centre is truncated to int and then shifted by half of a 1280x720
							// view, and the mouse is added, both divided by the zoom. Example: a
							// camera centre of (1000.7, 500.2) and a mouse at (10, 20) give (370,
							// 160) at zoom 1.
							Microsoft.Xna.Framework.Vector2 mousePosition = new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X - 640 / Game1.Camera.Zoom, (int)Game1.Camera.Center.Y - 360 / Game1.Camera.Zoom) + new Microsoft.Xna.Framework.Vector2(Input.MousePosition.X, Input.MousePosition.Y) / Game1.Camera.Zoom;
							// Direction code for the drag, set by the tests below: 1 if the mouse
							// is above the start, else 4 if it is left of the start, else 3 if the
							// drag is strictly wider than tall, else 2. The starting 0 is never
							// kept, because the width test assigns 2 or 4 on every path. Examples
							// from a start of (100, 100): mouse (300, 40) gives 1, (60, 130) gives
							// 4, (180, 120) gives 3, and (110, 190) gives 2.
							int direction = 0;
							int rectX = (int)selectingRectStart.X;
							int rectY = (int)selectingRectStart.Y;
							// The int casts truncate toward zero, so a drag that ends a fraction
							// of a unit before the start, such as a difference of -0.6, becomes 0
							// and is treated as a non-negative drag in the tests that follow.
							int rectWidth = (int)(mousePosition.X - selectingRectStart.X);
							int rectHeight = (int)(mousePosition.Y - selectingRectStart.Y);
							// A leftward drag is turned into a positive width and the left edge
							// moves to the mouse. Example: start X 100 and mouse X 60 give width
							// -40, then width 40 and rectX 60, so the box still spans 60 to 100.
							// The code becomes 4 for now, though the height test can still replace
							// it.
							if (rectWidth < 0)
							{
								direction = 4;
								rectWidth *= -1;
								rectX -= rectWidth;
							}
							else
							{
								direction = 2;
							}
							// Same flip for an upward drag, and it overrides whatever the width
							// test chose, so up-left and up-right drags both end as 1. Example:
							// start Y 100 and mouse Y 40 give height -60, then height 60 and rectY
							// 40.
							if (rectHeight < 0)
							{
								direction = 1;
								rectHeight *= -1;
								rectY -= rectHeight;
							}
							// Only a drag that went right or nowhere horizontally and down or
							// nowhere vertically can become 3, and only when strictly wider than
							// tall, with both sizes already made positive. A square drag of 40 by
							// 40 stays 2, and so does an empty drag of 0 by 0.
							if ((direction == 2) && (rectWidth > rectHeight))
							{
								direction = 3;
							}
							// The label is the code digit, with "b" appended when the cursor
							// FlipRect's bigone flag is set, so a wide rightward drag with bigone
							// set reads "3b".
							string label = direction.ToString();
							if (((FlipRect)ObjectTypes.cursorTarget).bigone)
							{
								label += "b";
							}
							// Corner and size are each snapped down to a multiple of 4 with
							// integer division, separately, so the box can sit slightly off the
							// exact drag: rectX 6 with width 9 draws at 4 with width 8, covering 4
							// to 12 instead of 6 to 15. Integer division truncates toward zero, so
							// a corner at -7 snaps to -4, not -8. At scale 1 the source
							// rectangle's width and height set the drawn size. Multiplying a Color
							// by 0.5 scales all four channels, giving a half-strength translucent
							// blue.
							spriteBatch.Draw(Game1.square, new Microsoft.Xna.Framework.Vector2(rectX / 4 * 4, rectY / 4 * 4), new Microsoft.Xna.Framework.Rectangle(0, 0, rectWidth / 4 * 4, rectHeight / 4 * 4), new Microsoft.Xna.Framework.Color(0, 0, 255) * 0.5f, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100.0001f);
							// The digit is drawn at twice the font's size, 4 units right of the
							// snapped corner, in white. Its depth of 100.0002 differs from the
							// box's 100.0001, so under a depth-sorted batch the two always come
							// out in the same order relative to each other.
							spriteBatch.DrawString(Game1.font0b, label, new Microsoft.Xna.Framework.Vector2((rectX / 4 * 4) + 4, rectY / 4 * 4), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 2f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100.0002f);
						}
						else if (ObjectTypes.cursorTarget is CollisionRect)
						{
							// Same screen-to-world conversion as above. Because division binds
							// before subtraction, only the 640 and 360 are divided by the zoom,
							// not the camera centre. At zoom 2, a camera centre of (1000, 500) and
							// a mouse at (100, 50) give (1000 - 320 + 50, 500 - 180 + 25) = (730,
							// 345).
							Microsoft.Xna.Framework.Vector2 snappedPosition = new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X - 640 / Game1.Camera.Zoom, (int)Game1.Camera.Center.Y - 360 / Game1.Camera.Zoom) + new Microsoft.Xna.Framework.Vector2(Input.MousePosition.X, Input.MousePosition.Y) / Game1.Camera.Zoom;
							// The cast truncates toward zero before multiplying back, so 730.6
							// becomes 728 and -5.5 becomes -4. The snapped point is then used as
							// the moving corner of the collision box.
							snappedPosition.X = (int)(snappedPosition.X / 4) * 4;
							snappedPosition.Y = (int)(snappedPosition.Y / 4) * 4;
							// Holding LeftShift coarsens the already 4-snapped point to the 64
							// grid, again truncating toward zero: 728 becomes 704. Only the left
							// Shift key is tested in this branch, while the corner mark further
							// down accepts either Shift key.
							if (Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.LeftShift))
							{
								snappedPosition.X = (int)(snappedPosition.X / 64) * 64;
								snappedPosition.Y = (int)(snappedPosition.Y / 64) * 64;
							}
							// The start corner is used as stored, only cast to int, with no grid
							// snapping in this branch. Unlike the FlipRect preview, no corner swap
							// is done, so a leftward or upward drag yields a negative size that
							// goes into the source rectangle as it is.
							int collisionX = (int)selectingRectStart.X;
							int collisionY = (int)selectingRectStart.Y;
							// The drag distance is truncated to int, rounded toward zero to a
							// multiple of 8, then divided by 4, giving a size in quarter units
							// that the draw call's scale of 4 turns back into world units.
							// Example: start X 100 and snapped mouse X 136 give 36, then 32, then
							// 8; drawn at scale 4 that is 32 units wide. Any distance under 8 in
							// an axis gives a size of 0 in that axis.
							int collisionWidth = (((int)(snappedPosition.X - selectingRectStart.X) / 8) * 8) / 4;
							// Height works the same way: start Y 200 and snapped mouse Y 220 give
							// 20, then 16, then 4, drawn 16 units tall. The factor of 4 is the
							// same one the panel applies when it prints Size values.
							int collisionHeight = (((int)(snappedPosition.Y - selectingRectStart.Y) / 8) * 8) / 4;
							// Half-strength white, scaled by 4 around a zero origin, so the box
							// grows right and down from the unsnapped start corner. It shares
							// depth 100.0001 with the FlipRect preview; only one of the two
							// branches draws in a given frame.
							spriteBatch.Draw(Game1.square, new Microsoft.Xna.Framework.Vector2(collisionX, collisionY), new Microsoft.Xna.Framework.Rectangle(0, 0, collisionWidth, collisionHeight), new Microsoft.Xna.Framework.Color(255, 255, 255) * 0.5f, 0f, Microsoft.Xna.Framework.Vector2.Zero, 4f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100.0001f);
						}
					}
					// While the right button is held, draws the box-selection rectangle from
					// selectingRectStart to the mouse, in red and with no grid snapping. This test
					// is independent of the left-button block, so holding both buttons draws both
					// previews, anchored at the same start corner.
					if (Input.MouseRightButtonDown)
					{
						Microsoft.Xna.Framework.Vector2 selectionEnd = new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X - 640 / Game1.Camera.Zoom, (int)Game1.Camera.Center.Y - 360 / Game1.Camera.Zoom) + new Microsoft.Xna.Framework.Vector2(Input.MousePosition.X, Input.MousePosition.Y) / Game1.Camera.Zoom;
						int selectionX = (int)selectingRectStart.X;
						int selectionY = (int)selectingRectStart.Y;
						// Sizes are truncated toward zero by the int cast; the two flips below
						// then make them non-negative and move the corner, as in the FlipRect
						// preview but without any direction code or snapping.
						int selectionWidth = (int)(selectionEnd.X - selectingRectStart.X);
						int selectionHeight = (int)(selectionEnd.Y - selectingRectStart.Y);
						// Leftward drag: the width turns positive and the left edge moves to the
						// mouse. Start X 200 with mouse X 120 gives width -80, then width 80 and
						// selectionX 120.
						if (selectionWidth < 0)
						{
							selectionWidth *= -1;
							selectionX -= selectionWidth;
						}
						// Upward drag gets the same treatment in the vertical axis; a downward
						// drag leaves selectionY at the start row.
						if (selectionHeight < 0)
						{
							selectionHeight *= -1;
							selectionY -= selectionHeight;
						}
						// The rectangle is passed as the source rectangle; SpriteBatch takes the
						// drawn size from its width and height at scale 1. Example: start (200,
						// 100) and mouse (120, 160) give the rectangle (120, 100, 80, 60), drawn
						// 80 by 60 units at (120, 100) in half-strength red.
						Microsoft.Xna.Framework.Rectangle selectionRect = new Microsoft.Xna.Framework.Rectangle(selectionX, selectionY, selectionWidth, selectionHeight);
						spriteBatch.Draw(Game1.square, new Microsoft.Xna.Framework.Vector2(selectionX, selectionY), selectionRect, new Microsoft.Xna.Framework.Color(255, 0, 0) * 0.5f, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100.0001f);
						// A solid white 8 by 8 marker at the selection's centre. The origin of (4,
						// 4) puts the marker's middle on that point rather than its top-left
						// corner. For the rectangle (120, 100, 80, 60) the centre is (160, 130).
						// Halving uses integer division, so an odd width such as 81 gives an
						// offset of 40. Its depth of 5999.1 is far from every other depth used in
						// this method.
						spriteBatch.Draw(Game1.square, new Microsoft.Xna.Framework.Vector2(selectionX + (selectionRect.Width / 2), selectionY + (selectionRect.Height / 2)), new Microsoft.Xna.Framework.Rectangle(0, 0, 8, 8), new Microsoft.Xna.Framework.Color(255, 255, 255), 0f, new Microsoft.Xna.Framework.Vector2(4f, 4f), 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 5999.1f);
					}
					// Draws a snapped corner mark at the mouse on every frame the overlay is
					// shown, whether or not a mouse button is held, so the grid point under the
					// cursor is always visible.
					if (debugging)
					{
						// Converted to world space and snapped to the 4 grid in the same way as
						// the CollisionRect preview: a world point of (150.6, 75.2) becomes (148,
						// 72).
						Microsoft.Xna.Framework.Vector2 pixelPerfectPosition = new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X - 640 / Game1.Camera.Zoom, (int)Game1.Camera.Center.Y - 360 / Game1.Camera.Zoom) + new Microsoft.Xna.Framework.Vector2(Input.MousePosition.X, Input.MousePosition.Y) / Game1.Camera.Zoom;
						pixelPerfectPosition.X = (int)(pixelPerfectPosition.X / 4f) * 4;
						pixelPerfectPosition.Y = (int)(pixelPerfectPosition.Y / 4f) * 4;
						int x = (int)pixelPerfectPosition.X;
						int y = (int)pixelPerfectPosition.Y;
						// Either Shift key snaps the point to the 64 grid with integer division,
						// and the vector is rewritten from the snapped ints: (148, 72) becomes
						// (128, 64). Truncation toward zero means a negative x of -100 snaps to
						// -64, not -128.
						if (Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.LeftShift) || Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.RightShift))
						{
							x = (int)(x / 64) * 64;
							y = (int)(y / 64) * 64;
							pixelPerfectPosition.X = x;
							pixelPerfectPosition.Y = y;
						}
						// RightShift then moves the point to the middle of its 64 cell: (128, 64)
						// becomes (160, 96). The step above has already left a multiple of 64, so
						// dividing again keeps the same cell. LeftShift alone leaves the point on
						// the cell's top-left corner.
						if (Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.RightShift))
						{
							x = (int)(x / 64) * 64 + 32;
							y = (int)(y / 64) * 64 + 32;
							pixelPerfectPosition.X = x;
							pixelPerfectPosition.Y = y;
						}
						// Two white bars, 4 by 20 running down and 20 by 4 running across, both
						// start at the snapped point, forming an L whose outer corner marks the
						// point exactly. Their depths of 101 and 102 keep them apart from the
						// 100-range text and previews.
						spriteBatch.Draw(Game1.square, pixelPerfectPosition, new Microsoft.Xna.Framework.Rectangle(0, 0, 4, 20), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 101f);
						spriteBatch.Draw(Game1.square, pixelPerfectPosition, new Microsoft.Xna.Framework.Rectangle(0, 0, 20, 4), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 102f);
					}
				
					// Property panel: a dark column at a fixed offset to the right of the camera
					// centre, then lines of text for a single object chosen from the current
					// selection state.
					if (debugging)
					{
						Microsoft.Xna.Framework.Vector2 cursorPosition = new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X - 640 / Game1.Camera.Zoom, (int)Game1.Camera.Center.Y - 360 / Game1.Camera.Zoom) + new Microsoft.Xna.Framework.Vector2(Input.MousePosition.X, Input.MousePosition.Y) / Game1.Camera.Zoom;
						cursorPosition.X = (int)(cursorPosition.X / 4f) * 4;
						cursorPosition.Y = (int)(cursorPosition.Y / 4f) * 4;
						// Horizontal offset of the panel text from the camera centre. Offsets here
						// are added in world units without dividing by Zoom, unlike the mouse
						// conversion, so by that conversion's mapping at zoom 1 the text starts at
						// 640 + 465 = 1105 across a 1280-wide view, and the column's left edge,
						// offset 455, sits at 1095.
						int panelOffsetX = 465;
						// Black with alpha 230 of 255, 190 wide and 700 tall, starting 355 above
						// the camera centre. At zoom 1 that covers view rows 5 to 705 and columns
						// 1095 to 1285. Its depth of 99 differs from the text's 100, so a
						// depth-sorted batch keeps the background and text in a fixed order.
						spriteBatch.Draw(Game1.square, new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX - 10, (int)Game1.Camera.Center.Y - 355), new Microsoft.Xna.Framework.Rectangle(0, 0, 190, 700), new Microsoft.Xna.Framework.Color(0, 0, 0, 230), 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 99f);
						// Chooses which object the panel describes, in this order: the only
						// selected object when exactly one is selected; the cursor's object type
						// when none is selected; the sub-selected entry when several are selected
						// and subSelectedIndex is set. A freshly made LevelObject stands in until
						// one of these cases replaces it.
						LevelObject levelObject = new LevelObject();
						if (Game1.selectedIndexes.Count == 1)
						{
							// Two-step lookup: selectedIndexes holds positions in
							// CurrentLevel.LevelObjects, so its entry 0 picks the object itself
							// out of the level's list.
							levelObject = Game1.CurrentLevel.LevelObjects[Game1.selectedIndexes[0]];
						}
						else if (Game1.selectedIndexes.Count == 0)
						{
							levelObject = ObjectTypes.cursorTarget;
						}
						else if (Game1.subSelectedIndex != (-1))
						{
							// subSelectedIndex is a position within selectedIndexes, not within
							// LevelObjects. With selectedIndexes [7, 2, 9] and subSelectedIndex 1,
							// the object shown is LevelObjects[2].
							levelObject = Game1.CurrentLevel.LevelObjects[Game1.selectedIndexes[Game1.subSelectedIndex]];
						}
						else if (Game1.pasteObjects.Count > 0)
						{
							levelObject = Game1.pasteObjects[0];
						}
						// Text is drawn only when fewer than two objects are selected or a
						// sub-selection is set. With two or more selected and subSelectedIndex at
						// -1, only the empty dark column from above appears.
						if (((Game1.selectedIndexes.Count < 2) || (Game1.subSelectedIndex != (-1))))
						{
							// Header shared by every type: the object's Name, then Position X and
							// Z labelled x and z (Y is left out), and at the bottom, 260 below the
							// centre, IDNumber. Many type blocks print IDNumber again near the top
							// under a label of their own.
							spriteBatch.DrawString(Game1.font0b, levelObject.Name, new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 345), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							spriteBatch.DrawString(Game1.font0b, "x: " + levelObject.Position.X.ToString() + "  z: " + levelObject.Position.Z.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 325), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							spriteBatch.DrawString(Game1.font0b, "N = IDNum: " + levelObject.IDNumber.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y + 260), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							// Type ladder, tested top to bottom with else-if, so each object gets
							// at most one block, the first whose type test it passes; a type
							// deriving from one tested earlier would get the earlier block. Types
							// not listed get only the header. Each line is a letter prefix plus a
							// value read straight from the object; the letters are displayed text
							// only, nothing here reads keys. Shared members such as Velocity,
							// Size.Y, Frame, Row and IDNumber carry different settings per type,
							// as the labels show.
							if (levelObject is Door)
							{
								// A Door shows IDNumber again as its door number, Velocity.X as
								// its direction, the next level's name, its size and Velocity.Y as
								// its door type, each at a fixed offset from the camera centre.
								spriteBatch.DrawString(Game1.font0b, "N = doorNum: " + levelObject.IDNumber.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 260), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "W = directn: " + levelObject.Velocity.X.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 230), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "K = nextLevel: ", new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 200), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								// The level name gets its own line and is right-aligned so that
								// its end sits 625 to the right of the camera centre: a name
								// measuring 80 wide starts at 545, and longer names grow leftward
								// toward the label column.
								spriteBatch.DrawString(Game1.font0b, ((Door)levelObject).nextLevelName, new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + 625 - Game1.font0b.MeasureString(((Door)levelObject).nextLevelName).X * 1f, (int)Game1.Camera.Center.Y - 185), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								// Size is printed multiplied by 4, as in every "Q = Size" line: a
								// stored Size.X of 16 shows as 64. The newline puts the x and z
								// values on a second line under the label.
								spriteBatch.DrawString(Game1.font0b, "Q = Size: \nx: " + (levelObject.Size.X * 4f).ToString() + "  z: " + (levelObject.Size.Z * 4f).ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 150), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								// Velocity.Y is truncated to int and cast to Door.DoorTypes.
								// Enum.ToString prints the member's name, or the bare number when
								// no member has that value. A Velocity.Y of 1.8 shows the member
								// for 1.
								spriteBatch.DrawString(Game1.font0b, "E = type: " + ((Door.DoorTypes)(int)levelObject.Velocity.Y).ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 100), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								// Fixed help text only; no value from the door is printed on this
								// line.
								spriteBatch.DrawString(Game1.font0b, "Y - go to level", new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 50), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							} else if (levelObject is CollisionRect)
							{
								// A CollisionRect shows IDNumber as its layer, its size times 4,
								// and its collision type.
								spriteBatch.DrawString(Game1.font0b, "N = layer: " + levelObject.IDNumber.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 260), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "Q = Size: \nx: " + (levelObject.Size.X * 4f).ToString() + "  z: " + (levelObject.Size.Z * 4f).ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 220), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								// SecondID is cast to CollisionRect.CollisionTypes so the member's
								// name is printed; an undefined value prints as a number.
								spriteBatch.DrawString(Game1.font0b, "R = Type: \nx: " + ((CollisionRect.CollisionTypes)((CollisionRect)levelObject).SecondID).ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 160), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							} else if (((levelObject is PickUpableGeneric) || (levelObject is DragableGeneric)))
							{
								// Shared block for PickUpableGeneric and DragableGeneric. The
								// lines are not in call order on screen: Row at 260 above the
								// centre, Size at 230, Center at 180, breakable at 140, health at
								// 120, IDNumber at 90, and for PickUpableGeneric only, permanent
								// at 70 and dropSpecific on the centre line.
								spriteBatch.DrawString(Game1.font0b, "N = IDNum: " + levelObject.IDNumber.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 90), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "M = Row: " + levelObject.Row.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 260), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "Q = Size: \nx: " + (levelObject.Size.X * 4f).ToString() + "  z: " + (levelObject.Size.Z * 4f).ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 230), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								// Center's X and Y are printed as x and z, matching the header,
								// which labels Position.Z rather than Position.Y as z.
								spriteBatch.DrawString(Game1.font0b, "W = Center: \nx: " + levelObject.Center.X.ToString() + "  z: " + levelObject.Center.Y.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 180), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "E = breakable: " + levelObject.Breakable.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 140), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "R = health: " + levelObject.Health.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 120), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								// Guards the two casts that follow, so a DragableGeneric, which
								// shares this block, skips the permanent and dropSpecific lines.
								if ((levelObject is PickUpableGeneric)  )
								{
									spriteBatch.DrawString(Game1.font0b, "T = perma: " + ((PickUpableGeneric)levelObject).permanent.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 70), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
									spriteBatch.DrawString(Game1.font0b, "G = drop: " + ((PickUpableGeneric)levelObject).dropSpecific.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								}
							} else if (levelObject is NPC)
							{
								// An NPC shows IDNumber as its sprite number. The three lines that
								// follow the size are fixed text naming a colour per waypoint,
								// green, red and blue, with no values. wayPointAction and xFirst
								// are each read at indexes 0 to 2, so both need at least three
								// entries for the indexing to succeed.
								spriteBatch.DrawString(Game1.font0b, "N = spriteNum: " + levelObject.IDNumber.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 300), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "Q = Size: \nx: " + (levelObject.Size.X * 4f).ToString() + "  z: " + (levelObject.Size.Z * 4f).ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 270), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "W = wPos1: Green", new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 225), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "E = wPos2: Red", new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 200), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "R = wPos3: Blue", new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 175), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								// Waypoint actions 0, 1 and 2 are tagged G, R and B, in the same
								// green, red, blue order as the waypoint lines above them.
								spriteBatch.DrawString(Game1.font0b, "I = wAction1: G: " + ((NPC)levelObject).wayPointAction[0].ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 135), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "O = wAction2: R: " + ((NPC)levelObject).wayPointAction[1].ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 110), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "P = wAction3: B: " + ((NPC)levelObject).wayPointAction[2].ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 85), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								// The xFirst entries use the same G, R, B order; each label pairs
								// Y with an arrow direction, up, right and down.
								spriteBatch.DrawString(Game1.font0b, "Y+up = xF1: G: " + ((NPC)levelObject).xFirst[0].ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 50), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "Y+rt = xF2: R: " + ((NPC)levelObject).xFirst[1].ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 25), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "Y+dw = xF3: B: " + ((NPC)levelObject).xFirst[2].ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								// linePointer, proxInt, proxRadius and FrameX follow at fixed
								// offsets, with proxRadius pushed onto a second line under its
								// label.
								spriteBatch.DrawString(Game1.font0b, "A = talkLine: " + ((NPC)levelObject).linePointer.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y + 30), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "F = proxInt: " + ((NPC)levelObject).proxInt.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y + 60), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "K = proxRad: \n " + ((NPC)levelObject).proxRadius.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y + 85), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "X = frameX: " + ((NPC)levelObject).FrameX.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y + 130), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								// Prints Center multiplied by FrameX, not Center alone, so the
								// same Center shows a different value whenever FrameX changes; a
								// FrameX of 0 prints a zero value.
								spriteBatch.DrawString(Game1.font0b, "T = center: \n " + (((NPC)levelObject).Center * ((NPC)levelObject).FrameX).ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y + 160), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "B = patrn: " + ((NPC)levelObject).pattern.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y + 210), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								// travelDistance X and Y are shown times 4, labelled x and z: a
								// stored (10, 6) prints 40 and 24.
								spriteBatch.DrawString(Game1.font0b, "G = Dist: \nx: " + (((NPC)levelObject).travelDistance.X * 4).ToString() + "  z: " + (((NPC)levelObject).travelDistance.Y * 4).ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y + 240), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								// Velocity X and Z are multiplied by 1, so they print unscaled,
								// unlike the MovingPlatform velocity further down, which is
								// printed times 4.
								spriteBatch.DrawString(Game1.font0b, "H = Velocity: \nx: " + (levelObject.Velocity.X * 1f).ToString() + "  z: " + (levelObject.Velocity.Z * 1f).ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y + 280), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							} else if (levelObject is NPC_2)
							{
								// An NPC_2 shows IDNumber as its sprite number, its size and
								// StartRandom. wayPointAction is read at indexes 0 to 7, so it
								// needs at least eight entries. The labels group the eight as O or
								// P plus an arrow: O with up, right, down and left for actions 1
								// to 4, P with the same arrows for 5 to 8.
								spriteBatch.DrawString(Game1.font0b, "N = spriteNum: " + levelObject.IDNumber.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 300), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "Q = Size: \nx: " + (levelObject.Size.X * 4f).ToString() + "  z: " + (levelObject.Size.Z * 4f).ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 270), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "W = StartRand: " + ((NPC_2)levelObject).StartRandom.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 230), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "O + up = wAct1: " + ((NPC_2)levelObject).wayPointAction[0].ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 190), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "O + rt = wAct2: " + ((NPC_2)levelObject).wayPointAction[1].ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 165), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "O + dn = wAct3: " + ((NPC_2)levelObject).wayPointAction[2].ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 140), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "O + lt = wAct4: " + ((NPC_2)levelObject).wayPointAction[3].ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 115), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "P + up = wAct5: " + ((NPC_2)levelObject).wayPointAction[4].ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 90), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "P + rt = wAct6: " + ((NPC_2)levelObject).wayPointAction[5].ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 65), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "P + dn = wAct7: " + ((NPC_2)levelObject).wayPointAction[6].ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 40), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "P + lt = wAct8: " + ((NPC_2)levelObject).wayPointAction[7].ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 15), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								// linePointer, proxInt, proxRadius and Center follow, the last two
								// on second lines under their labels.
								spriteBatch.DrawString(Game1.font0b, "A = talkLine: " + ((NPC_2)levelObject).linePointer.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y + 30), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "F = proxInt: " + ((NPC_2)levelObject).proxInt.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y + 60), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "K = proxRad: \n " + ((NPC_2)levelObject).proxRadius.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y + 90), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "T = center: \n " + ((NPC_2)levelObject).Center.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y + 130), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								// Velocity.X is the speed for this type; TotalWayPoints and
								// PingPong come next, and the last line is fixed help text naming
								// the digits 1 to 8 for waypoints.
								spriteBatch.DrawString(Game1.font0b, "H = speed: " + levelObject.Velocity.X.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y + 180), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "E = tot points: " + ((NPC_2)levelObject).TotalWayPoints.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y + 205), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "R = pingpong: " + ((NPC_2)levelObject).PingPong.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y + 240), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "1, 2,..8 to set WPs", new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y + 280), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							} else if (levelObject is CameraOverrider)
							{
								// A CameraOverrider prints its size on a second line without the
								// "x:" tag the other size lines use.
								spriteBatch.DrawString(Game1.font0b, "Q = Size: \n  " + (levelObject.Size.X * 4f).ToString() + "  z: " + (levelObject.Size.Z * 4f).ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 260), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								// overridePosition, overrideZoom, overrideROC and overridePOC are
								// printed with their own ToString. The follow flags and the
								// minimum and maximum limits follow in 30-unit steps, from 70
								// above the centre to 80 below.
								spriteBatch.DrawString(Game1.font0b, "W = Position: \n  " + ((CameraOverrider)levelObject).overridePosition.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 210), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "R = Zoom: " + ((CameraOverrider)levelObject).overrideZoom.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 160), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "T = ROC: " + ((CameraOverrider)levelObject).overrideROC.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 130), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "O = POC: " + ((CameraOverrider)levelObject).overridePOC.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 100), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "X = follwPX: " + ((CameraOverrider)levelObject).followPlayerX.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 70), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "Y = follwPY: " + ((CameraOverrider)levelObject).followPlayerY.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 40), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "V = set minX: " + ((CameraOverrider)levelObject).minXPosition.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 10), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "B = set minY: " + ((CameraOverrider)levelObject).minYPosition.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y + 20), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "K = set maxX: " + ((CameraOverrider)levelObject).maxXPosition.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y + 50), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "M = set maxY: " + ((CameraOverrider)levelObject).maxYPosition.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y + 80), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							} else if (levelObject is MovingPlatform)
							{
								// A MovingPlatform shows size, travel distance and velocity, all
								// times 4: a stored Velocity.X of 0.5 prints as 2, and a
								// travelDistance of (8, 0) prints 32 and 0.
								spriteBatch.DrawString(Game1.font0b, "Q = Size: \nx: " + (levelObject.Size.X * 4f).ToString() + "  z: " + (levelObject.Size.Z * 4f).ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 260), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "E = Dist: \nx: " + (((MovingPlatform)levelObject).travelDistance.X * 4).ToString() + "  z: " + (((MovingPlatform)levelObject).travelDistance.Y * 4).ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 210), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "R = Velocity: \nx: " + (levelObject.Velocity.X * 4f).ToString() + "  z: " + (levelObject.Velocity.Z * 4f).ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 160), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								// IDNumber is the pattern here, printed at depth 100.5 like the
								// wait line below it, while the rest of the panel uses 100.
								spriteBatch.DrawString(Game1.font0b, "N = pattern: " + levelObject.IDNumber.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 110), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100.5f);
								// WAIT_TIME, startCorner and speed are members of MovingPlatform
								// itself, read through the cast.
								spriteBatch.DrawString(Game1.font0b, "W = wait: " + ((MovingPlatform)levelObject).WAIT_TIME.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 80), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100.5f);
								spriteBatch.DrawString(Game1.font0b, "T = strtCrnr: " + ((MovingPlatform)levelObject).startCorner.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 50), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "Y = speed: " + ((MovingPlatform)levelObject).speed.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 20), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								// IDNum is a separate member from the IDNumber shown as the
								// pattern above and in the header; both are printed.
								spriteBatch.DrawString(Game1.font0b, "A = IDNum: " + ((MovingPlatform)levelObject).IDNum.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y + 10), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "F = Row: " + levelObject.Row.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y + 40), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								// Row and OneWay close the block at 40 and 70 below the centre.
								spriteBatch.DrawString(Game1.font0b, "G = oneWay: " + ((MovingPlatform)levelObject).OneWay.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y + 70), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							} else if (levelObject is SwitchHit)
							{
								// A SwitchHit shows IDNumber, Row and its on/off state, then its
								// timer settings, colours, InitCheckNum and group flag.
								spriteBatch.DrawString(Game1.font0b, "N = num: " + levelObject.IDNumber.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 260), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "R = row: " + levelObject.Row.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 230), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								// The on/off state is Velocity.Z compared exactly with 0: 0 prints
								// OFF, and any other value, negative or fractional included,
								// prints ON.
								if (levelObject.Velocity.Z == 0f)
								{
									spriteBatch.DrawString(Game1.font0b, "W = on/off: OFF", new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 200), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								}
								else
								{
									spriteBatch.DrawString(Game1.font0b, "W = on/off: ON", new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 200), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								}
								// HasTimer and WaitTime come from the SwitchHit cast; both are
								// printed with their own ToString.
								spriteBatch.DrawString(Game1.font0b, "E = timed: " + ((SwitchHit)levelObject).HasTimer.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 170), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "T = waitTime: " + ((SwitchHit)levelObject).WaitTime.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 140), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								// Velocity.X and Velocity.Y appear together as a colour pair on a
								// second line, joined by a comma, for example "1,0".
								spriteBatch.DrawString(Game1.font0b, "Y = colour UD-LR: \n" + levelObject.Velocity.X.ToString() + "," + levelObject.Velocity.Y.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 110), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								// InitCheckNum is a LevelObject member, read without a cast;
								// DoorGate and SwitchArrow print it too.
								spriteBatch.DrawString(Game1.font0b, "F = initNum: " + levelObject.InitCheckNum.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 60), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "H = group: " + ((SwitchHit)levelObject).isGroup.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 30), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							} else if (levelObject is SwitchPressure)
							{
								// A SwitchPressure shows three lines: IDNumber, Row and the
								// isGroup flag, at 260, 220 and 190 above the centre.
								spriteBatch.DrawString(Game1.font0b, "N = num: " + levelObject.IDNumber.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 260), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "R = row: " + ((SwitchPressure)levelObject).Row.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 220), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "H = group: " + ((SwitchPressure)levelObject).isGroup.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 190), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							} else if (levelObject is ArrowTrap)
							{
								// An ArrowTrap shows IDNumber and Velocity.X as its direction.
								spriteBatch.DrawString(Game1.font0b, "N = IDNum: " + levelObject.IDNumber.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 260), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "W = direc: " + levelObject.Velocity.X.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 230), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							} else if (levelObject is FadeInOutPlatform)
							{
								// Velocity holds the step timing for a FadeInOutPlatform: X is the
								// on step, Y the off step and Z the total step count. FloorFireJet
								// further down uses the same three members and labels.
								spriteBatch.DrawString(Game1.font0b, "W = onStep: " + levelObject.Velocity.X.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 260), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "E = offStep: " + levelObject.Velocity.Y.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 230), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "R = totalSteps: " + levelObject.Velocity.Z.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 200), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							} else if (levelObject is RotatingThing)
							{
								// For a RotatingThing, Velocity X is the direction, Y the speed
								// and Z the length; speed and length are pushed onto second lines
								// under their labels.
								spriteBatch.DrawString(Game1.font0b, "R = direc: " + levelObject.Velocity.X.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 260), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "T = speed: \n " + levelObject.Velocity.Y.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 230), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "E = length: \n " + levelObject.Velocity.Z.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 200), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							} else if (levelObject is RaisingWall)
							{
								// A RaisingWall shows IDNumber and Row, then its on/off state.
								spriteBatch.DrawString(Game1.font0b, "N = num: " + levelObject.IDNumber.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 260), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "R = row: " + levelObject.Row.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 230), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								// The on/off state lives in Size.Y rather than in Velocity.Z as
								// for the switches: exactly 0 prints OFF, anything else ON.
								if (levelObject.Size.Y == 0f)
								{
									spriteBatch.DrawString(Game1.font0b, "W = on/off: OFF", new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 200), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								}
								else
								{
									spriteBatch.DrawString(Game1.font0b, "W = on/off: ON", new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 200), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								}
							} else if (levelObject is BreakAwayPlatform)
							{
								// A BreakAwayPlatform shows only IDNumber beyond the header.
								spriteBatch.DrawString(Game1.font0b, "N = num: " + levelObject.IDNumber.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 260), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							} else if (levelObject is DoorGate)
							{
								// A DoorGate shows IDNumber, Velocity.X as its direction and
								// Velocity.Y as its on/off value, printed as a raw number rather
								// than as ON or OFF text, then Row, InitCheckNum and Center.
								spriteBatch.DrawString(Game1.font0b, "N = num: " + levelObject.IDNumber.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 260), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "W = directn: " + levelObject.Velocity.X.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 230), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "E = on/off: " + levelObject.Velocity.Y.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 200), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "R = Row: " + levelObject.Row.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 170), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "T = initNum: " + levelObject.InitCheckNum.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 140), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "Y = center: " + levelObject.Center.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 110), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							} else if (levelObject is FlipRect)
							{
								// A FlipRect prints IDNumber under "direction", its size times 4
								// and its bigone flag. Direction and big are also what the drag
								// preview above puts in its digit and "b" suffix.
								spriteBatch.DrawString(Game1.font0b, "W = direction: " + levelObject.IDNumber.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 260), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "Q = Size: \nx: " + (levelObject.Size.X * 4f).ToString() + "  z: " + (levelObject.Size.Z * 4f).ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 230), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "B = big: " + ((FlipRect)levelObject).bigone.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 170), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							} else if (levelObject is BombableWall)
							{
								// A BombableWall shows its size times 4, IDNumber labelled as a
								// row, and Velocity.X labelled as a rotation.
								spriteBatch.DrawString(Game1.font0b, "Q = Size: \nx: " + (levelObject.Size.X * 4f).ToString() + "  z: " + (levelObject.Size.Z * 4f).ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 260), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "N = row: " + levelObject.IDNumber.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 220), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "E = rot: " + levelObject.Velocity.X.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 180), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							} else if (levelObject is Sign)
							{
								// A Sign shows IDNumber as the line number and its size times 4.
								spriteBatch.DrawString(Game1.font0b, "N = Line: " + levelObject.IDNumber.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 260), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "Q = Size: \nx: " + (levelObject.Size.X * 4f).ToString() + "  z: " + (levelObject.Size.Z * 4f).ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 230), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								// Velocity.X picks the sign kind by exact float match: 1 is dialog
								// and 2 is open, and every other value, such as 0, 3 or 1.5,
								// leaves the default "sign". The two tests are independent, but at
								// most one can match.
								string signType = "sign";
								if (levelObject.Velocity.X == 1f)
								{
									signType = "dialog";
								}
								if (levelObject.Velocity.X == 2f)
								{
									signType = "open";
								}
								spriteBatch.DrawString(Game1.font0b, "W = type: " + signType, new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 180), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							} else if (levelObject is BombableGeneric)
							{
								// A BombableGeneric shows its size, IDNumber labelled as a row,
								// and Center as x and z.
								spriteBatch.DrawString(Game1.font0b, "Q = Size: \nx: " + (levelObject.Size.X * 4f).ToString() + "  z: " + (levelObject.Size.Z * 4f).ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 260), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "N = row: " + levelObject.IDNumber.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 210), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "E = Center: \nx: " + levelObject.Center.X.ToString() + "  z: " + levelObject.Center.Y.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 180), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								// Size.Y is printed raw under the permaD label, whose own text
								// gives 0 for no and 16 for yes; any other number is shown as it
								// is.
								spriteBatch.DrawString(Game1.font0b, "R = permaD:\n0=n 16=y : " + levelObject.Size.Y.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 130), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								// Velocity.X is shown as the dnum value, on the last line of this
								// block at 60 above the centre.
								spriteBatch.DrawString(Game1.font0b, "T = dnum: " + levelObject.Velocity.X.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 60), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							} else if (levelObject is SpawnRectangle)
							{
								// Velocity carries three SpawnRectangle settings: Z is the trigger
								// number, Y the close-doors switch and X the enemy amount.
								spriteBatch.DrawString(Game1.font0b, "Q = Size: \nx: " + (levelObject.Size.X * 4f).ToString() + "  z: " + (levelObject.Size.Z * 4f).ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 260), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "N = IDnum: " + levelObject.IDNumber.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 210), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "W = TrigNum: " + levelObject.Velocity.Z.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 180), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								// Inverted sense: a Velocity.Y of exactly 0 prints closeDoors ON
								// and any other value OFF, the opposite of the Velocity.Z tests
								// used for the switches.
								if (levelObject.Velocity.Y == 0f)
								{
									spriteBatch.DrawString(Game1.font0b, "E = closeDoors: ON", new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 150), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								}
								else
								{
									spriteBatch.DrawString(Game1.font0b, "E = closeDoors: OFF", new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 150), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								}
								// openDoors is a bool; comparing it with false prints ON when it
								// is true and OFF when it is false.
								if (((SpawnRectangle)levelObject).openDoors != false)
								{
									spriteBatch.DrawString(Game1.font0b, "F = openDoors: ON", new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 120), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								}
								else
								{
									spriteBatch.DrawString(Game1.font0b, "F = openDoors: OFF", new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 120), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								}
								// SwitchRaisingWalls, the enemy amount, DeleteForever and
								// PlayerSlideOff follow at 30-unit steps down to the centre line.
								spriteBatch.DrawString(Game1.font0b, "T = swtchWals: " + ((SpawnRectangle)levelObject).SwitchRaisingWalls.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 90), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "R = enmyAmt: " + levelObject.Velocity.X.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 60), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "Y = deletAftr: " + ((SpawnRectangle)levelObject).DeleteForever.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 30), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "G = pSlideOff: " + levelObject.PlayerSlideOff.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							} else if (levelObject is Emitor)
							{
								// An Emitor shows its size times 4, Velocity.X as the wait and
								// Velocity.Y as the amount.
								spriteBatch.DrawString(Game1.font0b, "Q = Size: \n x: " + (levelObject.Size.X * 4f).ToString() + "  z: " + (levelObject.Size.Z * 4f).ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 270), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "W = Wait: " + levelObject.Velocity.X.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 220), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "E = Amount: " + levelObject.Velocity.Y.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 190), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								// Velocity.Z is truncated to int and used to index EmitTypes, so
								// it has to lie from 0 to one less than the length of EmitTypes:
								// 2.9 reads entry 2, while -1 or below, or a value past the last
								// entry, makes the indexing fail.
								spriteBatch.DrawString(Game1.font0b, "R = type: \n " + ((Emitor)levelObject).EmitTypes[(int)levelObject.Velocity.Z].ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 160), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								// Position.Y, which the header leaves out, is printed here for
								// emitters, on a second line under its label.
								spriteBatch.DrawString(Game1.font0b, "Y = posY: \n " + levelObject.Position.Y.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 110), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							} else if (levelObject is CantLeaveBox)
							{
								// A CantLeaveBox shows IDNumber, its size times 4, and
								// InitCheckNum labelled as its direction.
								spriteBatch.DrawString(Game1.font0b, "N = IDnum: " + levelObject.IDNumber.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 260), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "Q = Size: \nx: " + (levelObject.Size.X * 4f).ToString() + "  z: " + (levelObject.Size.Z * 4f).ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 230), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "T = direction: " + levelObject.InitCheckNum.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 180), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							} else if (levelObject is CuttableGeneric)
							{
								// A CuttableGeneric shows Row, Collidable and Health, then its
								// size times 4 and Center as x and z.
								spriteBatch.DrawString(Game1.font0b, "W = Row: " + levelObject.Row.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 260), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "E = collide: " + levelObject.Collidable.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 230), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "R = health: " + levelObject.Health.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 200), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "Q = Size: \nx: " + (levelObject.Size.X * 4f).ToString() + "  z: " + (levelObject.Size.Z * 4f).ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 170), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "T = Center: \nx: " + levelObject.Center.X.ToString() + "  z: " + levelObject.Center.Y.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 130), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							} else if (levelObject is SpikeBall)
							{
								// For a SpikeBall, Velocity Y is the length, Z the pattern and X
								// the speed; FloorSaw and SpikeLog further down use the same three
								// members with the same labels.
								spriteBatch.DrawString(Game1.font0b, "W = length: " + levelObject.Velocity.Y.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 260), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "E = pattern: " + levelObject.Velocity.Z.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 230), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "R = speed: " + levelObject.Velocity.X.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 200), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							} else if (levelObject is RollingBallGenerator)
							{
								// A RollingBallGenerator shows Velocity Y as the wait, X as the
								// speed and Z as the rotation, and Timer as the start value.
								spriteBatch.DrawString(Game1.font0b, "W = wait: " + levelObject.Velocity.Y.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 260), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "E = speed: " + levelObject.Velocity.X.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 230), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "R = rot: " + levelObject.Velocity.Z.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 200), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "T = start: " + levelObject.Timer.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 170), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							} else if (levelObject is Chest)
							{
								// A Chest shows only IDNumber beyond the header.
								spriteBatch.DrawString(Game1.font0b, "N = idNum: " + levelObject.IDNumber.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 260), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							} else if (levelObject is FourWayLaser)
							{
								// One DrawString call prints a five-line block: the label, then
								// the up, right, down and left values, each on its own line. The
								// next line therefore starts lower than usual, at 150 above the
								// centre.
								spriteBatch.DrawString(Game1.font0b, "W+arrows = \nup: " + ((FourWayLaser)levelObject).up.ToString() + "\nright: " + ((FourWayLaser)levelObject).right.ToString() + "\ndown: " + ((FourWayLaser)levelObject).down.ToString() + "\nleft: " + ((FourWayLaser)levelObject).left.ToString() + "\n", new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 260), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								// pattern, travelDist, startCorner and speed are FourWayLaser
								// members read through the cast.
								spriteBatch.DrawString(Game1.font0b, "E = pattern: " + ((FourWayLaser)levelObject).pattern.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 150), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "Y = distance: \n" + ((FourWayLaser)levelObject).travelDist.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 120), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "R = strtCrnr: " + ((FourWayLaser)levelObject).startCorner.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 80), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "T = speed: " + ((FourWayLaser)levelObject).speed.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 50), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							} else if (levelObject is KeyDoor)
							{
								// A KeyDoor shows Size.Y as its rotation and IDNumber labelled as
								// a row.
								spriteBatch.DrawString(Game1.font0b, "w = rotation: " + levelObject.Size.Y.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 260), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "N = row: " + levelObject.IDNumber.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 230), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							} else if (levelObject is PickUpItem)
							{
								// A PickUpItem shows only IDNumber beyond the header.
								spriteBatch.DrawString(Game1.font0b, "N = idNum: " + levelObject.IDNumber.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 260), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							} else if (levelObject is CameraOverrideObject)
							{
								// A CameraOverrideObject shows IDNumber, then Velocity X and Y as
								// its two times, each on a second line under its label.
								spriteBatch.DrawString(Game1.font0b, "N = idNum: " + levelObject.IDNumber.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 260), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "W = timeToGetThere: \n " + levelObject.Velocity.X.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 230), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "E = timeToWaitThere: \n " + levelObject.Velocity.Y.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 190), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							} else if (levelObject is FloorFireJet)
							{
								// A FloorFireJet uses the same on, off and total step layout as
								// the FadeInOutPlatform block.
								spriteBatch.DrawString(Game1.font0b, "W = onStep: " + levelObject.Velocity.X.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 260), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "E = offStep: " + levelObject.Velocity.Y.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 230), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "R = totalSteps: " + levelObject.Velocity.Z.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 200), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							} else if (levelObject is EnemySpawner)
							{
								// An EnemySpawner shows only its size, times 4, beyond the header.
								spriteBatch.DrawString(Game1.font0b, "Q = Size: \nx: " + (levelObject.Size.X * 4f).ToString() + "  z: " + (levelObject.Size.Z * 4f).ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 260), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							} else if (levelObject is PushBlock)
							{
								// A PushBlock's lines are drawn out of screen order: Row at 230
								// above the centre, IDNumber at 260, then the stuck flag at 200.
								spriteBatch.DrawString(Game1.font0b, "W = Row: " + levelObject.Row.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 230), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "N = num: " + levelObject.IDNumber.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 260), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "E = stuck: " + ((PushBlock)levelObject).stuck.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 200), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							} else if (levelObject is ShopItem)
							{
								// A ShopItem shows only IDNumber beyond the header.
								spriteBatch.DrawString(Game1.font0b, "N = IDNum: " + levelObject.IDNumber.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 260), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							} else if (levelObject is Statue)
							{
								// A Statue shows only IDNumber beyond the header.
								spriteBatch.DrawString(Game1.font0b, "N = IDNum: " + levelObject.IDNumber.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 260), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							} else if (levelObject is SwitchArrow)
							{
								// A SwitchArrow follows the SwitchHit layout without the row line,
								// which leaves the slot at 230 above the centre empty.
								spriteBatch.DrawString(Game1.font0b, "N = num: " + levelObject.IDNumber.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 260), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								// As for SwitchHit, Velocity.Z of exactly 0 prints OFF and any
								// other value ON.
								if (levelObject.Velocity.Z == 0f)
								{
									spriteBatch.DrawString(Game1.font0b, "W = on/off: OFF", new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 200), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								} else
								{
									spriteBatch.DrawString(Game1.font0b, "W = on/off: ON", new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 200), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								}
								spriteBatch.DrawString(Game1.font0b, "E = timed: " + ((SwitchArrow)levelObject).HasTimer.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 170), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "T = waitTime: " + ((SwitchArrow)levelObject).WaitTime.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 140), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								// The colour is Velocity.Y alone here, where SwitchHit prints both
								// X and Y.
								spriteBatch.DrawString(Game1.font0b, "Y = colour: \n" + levelObject.Velocity.Y.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 110), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "F = initNum: " + levelObject.InitCheckNum.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 60), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								// rotation and isGroup close the block at 30 above the centre and
								// on the centre line.
								spriteBatch.DrawString(Game1.font0b, "G = rot: " + ((SwitchArrow)levelObject).rotation.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 30), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "H = group: " + ((SwitchArrow)levelObject).isGroup.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							} else if (levelObject is PuzzlePlatform)
							{
								// A PuzzlePlatform shows IDNumber, Frame labelled as its type, and
								// Row.
								spriteBatch.DrawString(Game1.font0b, "N = num: " + levelObject.IDNumber.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 260), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "W = type: " + levelObject.Frame.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 230), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "R = row: " + levelObject.Row.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 200), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							} else if (levelObject is BuriedTreasure)
							{
								spriteBatch.DrawString(Game1.font0b, "N = num: " + levelObject.IDNumber.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 260), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								// A BuriedTreasure shows IDNumber, a graphic flag and Velocity.Y
								// as its opacity, on lines only 20 apart. Zero means shown: a
								// Velocity.X of exactly 0 prints showGraphic true, and any other
								// value prints false.
								if (levelObject.Velocity.X == 0f)
								{
									spriteBatch.DrawString(Game1.font0b, "M = showGraphic: true", new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 240), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								}
								else
								{
									spriteBatch.DrawString(Game1.font0b, "M = showGraphic: false", new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 240), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								}
								spriteBatch.DrawString(Game1.font0b, "O = opacity: " + levelObject.Velocity.Y.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 220), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							} else if (levelObject is SingingStone)
							{
								// A SingingStone shows IDNumber and Row.
								spriteBatch.DrawString(Game1.font0b, "N = num: " + levelObject.IDNumber.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 260), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "R = row: " + levelObject.Row.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 240), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							} else if (levelObject is SingingStoneController)
							{
								// For a SingingStoneController, IDNumber is labelled as the total
								// number of patterns and printed on a second line.
								spriteBatch.DrawString(Game1.font0b, "N = totalPatterns: \n  " + levelObject.IDNumber.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 260), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							} else if (levelObject is FirePot)
							{
								// A FirePot shows IDNumber and Frame labelled as on/off, printed
								// as the raw number.
								spriteBatch.DrawString(Game1.font0b, "N = num: " + levelObject.IDNumber.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 260), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "E = on/off: " + levelObject.Frame.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 230), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							} else if (levelObject is BurnableGeneric)
							{
								// A BurnableGeneric has the same size, row, Center and permaD
								// lines as BombableGeneric, followed by Velocity.X labelled as a
								// rotation instead of dnum.
								spriteBatch.DrawString(Game1.font0b, "Q = Size: \nx: " + (levelObject.Size.X * 4f).ToString() + "  z: " + (levelObject.Size.Z * 4f).ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 260), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "N = row: " + levelObject.IDNumber.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 210), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "E = Center: \nx: " + levelObject.Center.X.ToString() + "  z: " + levelObject.Center.Y.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 180), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "R = permaD:\n0=n 16=y : " + levelObject.Size.Y.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 130), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "T = rot: " + levelObject.Velocity.X.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 90), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							} else if (levelObject is Emitor_FakeSnow)
							{
								// An Emitor_FakeSnow shows only IDNumber, at 230 above the centre
								// rather than the usual 260.
								spriteBatch.DrawString(Game1.font0b, "N = num: " + levelObject.IDNumber.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 230), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							} else if (levelObject is WasteSkull)
							{
								// A WasteSkull shows Size.Y raw; by its label, 0 stands for
								// permaD. The rotation line prints its label with no value
								// appended.
								spriteBatch.DrawString(Game1.font0b, "W = (0=permaD): " + levelObject.Size.Y.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 230), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "R = rot: ", new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 200), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							} else if (levelObject is FloorTilePuzzle)
							{
								// The symbol is shown one higher than stored: a Velocity.X of 0
								// prints 1, and 4 prints 5. Size.Y follows as the last-one value.
								spriteBatch.DrawString(Game1.font0b, "W = symbol: " + (levelObject.Velocity.X + 1f).ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 260), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "R = lastOne: " + levelObject.Size.Y.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 230), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							} else if (levelObject is MineCart)
							{
								// A MineCart shows Frame labelled as its direction.
								spriteBatch.DrawString(Game1.font0b, "W = dir: " + levelObject.Frame.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 260), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							} else if (levelObject is MineGate)
							{
								// A MineGate shows Velocity.Y as its rotation; the next level's
								// name goes on its own indented line and, unlike the Door line, is
								// not right-aligned.
								spriteBatch.DrawString(Game1.font0b, "W = rot: " + levelObject.Velocity.Y.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 260), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "K = nextLevel: \n    " + ((MineGate)levelObject).nextLevelName, new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 200), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							} else if (levelObject is SpinningOrbs)
							{
								// For SpinningOrbs, Size.Y is the length, Velocity.Z the number of
								// arms and Velocity.X the speed.
								spriteBatch.DrawString(Game1.font0b, "W = length: " + levelObject.Size.Y.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 260), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "E = arms: " + levelObject.Velocity.Z.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 230), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "R = speed: " + levelObject.Velocity.X.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 200), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							} else if (levelObject is SwitchBasic)
							{
								spriteBatch.DrawString(Game1.font0b, "N = num: " + levelObject.IDNumber.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 260), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "R = row: " + levelObject.IDNumber.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 230), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							} else if (levelObject is FloorSaw)
							{
								// A FloorSaw uses the same length, pattern and speed layout as the
								// SpikeBall block.
								spriteBatch.DrawString(Game1.font0b, "W = length: " + levelObject.Velocity.Y.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 260), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "E = pattern: " + levelObject.Velocity.Z.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 230), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "R = speed: " + levelObject.Velocity.X.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 200), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							} else if (levelObject is TallGrass)
							{
								// A TallGrass shows IDNumber labelled as a row.
								spriteBatch.DrawString(Game1.font0b, "N = row: " + levelObject.IDNumber.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 260), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							} else if (levelObject is FortyFiveDegree)
							{
								// Size.Y picks the direction text for a FortyFiveDegree: exactly 0
								// prints "L to R", and any other value prints "R to L".
								if (levelObject.Size.Y == 0f)
								{
									spriteBatch.DrawString(Game1.font0b, "E = L to R", new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 260), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								}
								else
								{
									spriteBatch.DrawString(Game1.font0b, "E = R to L", new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 260), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								}
							} else if (levelObject is SittingBird)
							{
							} else if (levelObject is FruitOverlay)
							{
								// A FruitOverlay shows its Frame. The empty SittingBird block just
								// before still ends the ladder, so a SittingBird shows only the
								// header.
								spriteBatch.DrawString(Game1.font0b, "W = Frame: " + levelObject.Frame.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 230), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							} else if (levelObject is WallCannon)
							{
								// A WallCannon shows Velocity.X labelled as its rotation.
								spriteBatch.DrawString(Game1.font0b, "W = rot: " + levelObject.Velocity.X.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 230), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							} else if (levelObject is BarrierBridge)
							{
								// A BarrierBridge shows Size.Y as its size and Velocity.Z as its
								// rotation.
								spriteBatch.DrawString(Game1.font0b, "W = size: " + levelObject.Size.Y.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 260), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "R = rot: " + levelObject.Velocity.Z.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 230), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							} else if (levelObject is WaterPipe)
							{
								// A WaterPipe shows Velocity.X labelled as its rotation.
								spriteBatch.DrawString(Game1.font0b, "R = rot: " + levelObject.Velocity.X.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 230), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							} else if (levelObject is WaterRotator)
							{
								// A WaterRotator shows Frame, and Row labelled as its rotation.
								spriteBatch.DrawString(Game1.font0b, "W = frame: " + levelObject.Frame.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 260), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "R = rot: " + levelObject.Row.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 230), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							} else if (levelObject is WaterGenerator)
							{
								// A WaterGenerator shows Frame labelled as its rotation.
								spriteBatch.DrawString(Game1.font0b, "W = rot: " + levelObject.Frame.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 260), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							} else if (levelObject is ExtendABridge)
							{
								// An ExtendABridge shows Velocity.X as its direction and a length
								// worked out from Velocity.Y.
								spriteBatch.DrawString(Game1.font0b, "W = dir: " + levelObject.Velocity.X.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 260), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								// The length is Velocity.Y truncated to int, then halved with
								// integer division: 7.9 gives 7 and then 3, and 8 gives 4.
								spriteBatch.DrawString(Game1.font0b, "e = len: " + ((int)levelObject.Velocity.Y / 2).ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 230), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							} else if (levelObject is TrackJunction)
							{
								// A TrackJunction prints Avail1 to Avail6 one per line at 30-unit
								// steps, from 260 above the centre to 110 above.
								spriteBatch.DrawString(Game1.font0b, "W = Frame1: " + ((TrackJunction)levelObject).Avail1.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 260), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "E = Frame2: " + ((TrackJunction)levelObject).Avail2.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 230), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "R = Frame3: " + ((TrackJunction)levelObject).Avail3.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 200), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "T = Frame4: " + ((TrackJunction)levelObject).Avail4.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 170), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "Y = Frame5: " + ((TrackJunction)levelObject).Avail5.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 140), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "I = Frame6: " + ((TrackJunction)levelObject).Avail6.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 110), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								// Frame is shown one-based: a stored Frame of 0 prints startF 1.
								spriteBatch.DrawString(Game1.font0b, "F = startF: " + (levelObject.Frame + 1).ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 60), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							} else if (levelObject is MirrorPuzzleTile)
							{
								// A MirrorPuzzleTile shows only its Frame.
								spriteBatch.DrawString(Game1.font0b, "W = Frame: " + levelObject.Frame.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 260), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							} else if (levelObject is SpikeLog)
							{
								// A SpikeLog uses the SpikeBall layout for Velocity, plus Size.Y
								// printed as a second length value on the T line.
								spriteBatch.DrawString(Game1.font0b, "W = length: " + levelObject.Velocity.Y.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 260), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "E = pattern: " + levelObject.Velocity.Z.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 230), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "R = speed: " + levelObject.Velocity.X.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 200), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "T = length: " + levelObject.Size.Y.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 170), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							} else if (levelObject is SwitchFoot)
							{
								// A SwitchFoot shows only Row beyond the header.
								spriteBatch.DrawString(Game1.font0b, "R = Row: " + levelObject.Row.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 260), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							} else if (levelObject is ConduitNode)
							{
								// groundLaser is read at indexes 0 to 3 as up, right, down and
								// left, so it needs four entries. The five-line block pushes the
								// Velocity.X number down to 150 above the centre.
								spriteBatch.DrawString(Game1.font0b, "E = arrow keys \nup: " + ((ConduitNode)levelObject).groundLaser[0].ToString() + "\nright: " + ((ConduitNode)levelObject).groundLaser[1].ToString() + "\ndown: " + ((ConduitNode)levelObject).groundLaser[2].ToString() + "\nleft: " + ((ConduitNode)levelObject).groundLaser[3].ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 260), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "W = number: " + levelObject.Velocity.X.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 150), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							} else if (levelObject is StraightOrTurn)
							{
								// A StraightOrTurn shows Frame labelled as its type.
								spriteBatch.DrawString(Game1.font0b, "W = type: " + levelObject.Frame.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 200), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							} else if (levelObject is SwitchLaser)
							{
								// A SwitchLaser shows Velocity.Z labelled as zdep and Velocity.X
								// labelled as a rotation.
								spriteBatch.DrawString(Game1.font0b, "W = zdep: " + levelObject.Velocity.Z.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 200), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "R = rot: " + levelObject.Velocity.X.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 200), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							} else if (levelObject is LaserShooter)
							{
								// A LaserShooter shows Velocity.Z labelled as zdep.
								spriteBatch.DrawString(Game1.font0b, "W = zdep: " + levelObject.Velocity.Z.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 200), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							} else if (levelObject is SpinBridge)
							{
								// A SpinBridge shows Row as its rotation and Velocity.X as its
								// length; the rotation line is drawn at 170 above the centre,
								// below the length line at 200.
								spriteBatch.DrawString(Game1.font0b, "R = rot: " + levelObject.Row.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 170), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
								spriteBatch.DrawString(Game1.font0b, "W = len: " + levelObject.Velocity.X.ToString(), new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 200), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							} else if (levelObject is Butterfly)
							{
								// A Butterfly gets fixed help text only; no value from the object
								// is printed.
								spriteBatch.DrawString(Game1.font0b, "WERT set points", new Microsoft.Xna.Framework.Vector2((int)Game1.Camera.Center.X + panelOffsetX, (int)Game1.Camera.Center.Y - 230), Microsoft.Xna.Framework.Color.White, 0f, Microsoft.Xna.Framework.Vector2.Zero, 1f, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 100f);
							}
						}
					}
				}
			}
		}
	}
}
