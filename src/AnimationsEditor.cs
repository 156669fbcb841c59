using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using System.Xml;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
	/// <summary>
	/// Keeps the camera and template-browsing state that must survive between frames. The
	/// selection, sub-selection and paste buffer live on Game1 instead, so Draw and the rest of the
	/// game read the same values that Update changes.
	/// </summary>
	public class AnimationsEditor
	{
		/// <summary>
		/// Gates the editor: Update and Draw do nothing while this is false.
		/// </summary>
		public bool debugging;
		/// <summary>
		/// Screen-space mouse position from the previous frame of a Space plus left-drag pan. It is
		/// reset on each press, so a drag moves the camera only by the movement made since the last
		/// frame.
		/// </summary>
		Vector2 lastClickPosition = Vector2.Zero;
		/// <summary>
		/// World position where the right button went down. The release handler builds the
		/// selection rectangle from it, and Draw uses it while the button is held.
		/// </summary>
		private Vector2 selectingRectStart = Vector2.Zero;
		/// <summary>
		/// Index of the current template inside the group AnimationsTypes.animatedtiles[scrollCol];
		/// reset to 0 whenever the group changes so it stays inside the new group's bounds.
		/// </summary>
		public int scrollNum = 0;
		/// <summary>
		/// Index of the current template group in AnimationsTypes.animatedtiles; Draw also uses it
		/// to pick the group name shown in the panel header.
		/// </summary>
		public int scrollCol = 0;
		/// <summary>
		/// World point the camera snaps to on every editing frame, so moving the view means
		/// changing this value and not the camera itself.
		/// </summary>
		public Vector2 debugCameraTarget = Vector2.Zero;
		/// <summary>
		/// Target restored by Space plus Period, together with a zoom of 1.
		/// </summary>
		public Vector2 originalCameraPosition = Vector2.Zero;
		/// <summary>
		/// Zoom passed to Camera.Snap together with debugCameraTarget; Space plus Ctrl plus Up
		/// raises it by 0.1 while it is below 2.
		/// </summary>
		public float debugZoom = 1;

		/// <summary>
		/// Converts the mouse from screen pixels to world coordinates, taking a 1280 by 720 view
		/// centred on the camera and divided by its zoom.
		/// </summary>
		private Vector2 mouseWorldPosition()
		{
			Vector2 worldPos;
			// Example: camera centre X 1000, zoom 2, mouse X 640 gives 1000 - 320 + 320 = 1000, so
			// the screen centre maps to the camera centre; the int cast truncates toward zero, so
			// the result is whole units.
			int wpx = (int)(Game1.Camera.Center.X - 1280 * 0.5f / Game1.Camera.Zoom + Input.MousePosition.X / Game1.Camera.Zoom);
			int wpy = (int)(Game1.Camera.Center.Y - 720 * 0.5f / Game1.Camera.Zoom + Input.MousePosition.Y / Game1.Camera.Zoom);
			worldPos = new Vector2(wpx, wpy);
			return worldPos;
		}

		public void Update(GameTime gameTime)
		{
			// Nothing below runs unless the editor is switched on, including the camera snap, so
			// the normal camera is left alone outside the editor.
			if (debugging)
			{
				// Set when the click lands on the group list, so the rest of this frame's
				// handling, including tile placement, is skipped and the click only changes the
				// group.
				bool buttonpress = false;

				// The left strip of the screen, below Y 350, lists the template groups in rows 20
				// pixels tall starting at Y 360.
				if (Input.MouseLeftButtonPressed && Input.MousePosition.X < 180 && Input.MousePosition.Y > 350)
				{
					buttonpress = true;
					int box = -1;
					// Example: mouse Y 415 gives 55 / 20 = 2, the third group. Integer division
					// truncates toward zero, so Y 351 to 359 also give 0 and those pixels pick the
					// first group as well; box can never be negative here.
					box = (Input.MousePosition.Y - 360) / 20;
					// Rows below the last group give an index past the end and are ignored.
					if (box < AnimationsTypes.animatedtiles.Length)
					{
						scrollCol = box;
						scrollNum = 0;

						// The new template replaces the cursor object entirely, so its zDepth is
						// carried over by hand to keep the preview at the same depth.
						float z = AnimationsTypes.cursorTarget.zDepth;
						AnimationsTypes.cursorTarget = AnimationsTypes.ReturnTile(AnimationsTypes.animatedtiles[scrollCol][scrollNum]);
						AnimationsTypes.cursorTarget.zDepth = z;
					}
				}
				

				// Everything from here on runs only on frames where the group list was not
				// clicked.
				if (buttonpress == false)
				{
					// Applying the target every frame makes the camera follow debugCameraTarget
					// and debugZoom immediately, without easing.
					Game1.Camera.Snap(debugCameraTarget, debugZoom);

					// F5 moves the player to the world point under the mouse.
					if (Input.KeyPressed(Keys.F5))
					{
						int px = (int)(mouseWorldPosition().X);
						int py = (int)(mouseWorldPosition().Y);
						// Holding Shift snaps to a 64-unit grid before the 4-unit snap below.
						// Integer division truncates toward zero: 130 becomes 128, while -130
						// becomes -128.
						if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
						{
							px = px / 64 * 64;
							py = py / 64 * 64;
						}
						px = px / 4 * 4;
						py = py / 4 * 4;

						// The world Y goes into the player's Position.Z, not Position.Y.
						Game1.player.Position.X = px;
						Game1.player.Position.Z = py;

					}

					// Holding Space turns the keys into camera controls; every edit, selection and
					// placement in the final else branch is skipped on those frames.
					if (Input.IsKeyDown(Keys.Space))
					{

						// Space plus Period returns the view to originalCameraPosition at zoom 1.
						if (Input.KeyPressed(Keys.OemPeriod))
						{
							debugCameraTarget = originalCameraPosition;
							debugZoom = 1;
						}

						// Ctrl takes priority over Shift and Alt here, so only one speed branch
						// runs per frame.
						if (Input.IsKeyDown(Keys.LeftControl) || Input.IsKeyDown(Keys.RightControl))
						{	
							// Zoom
							if (Input.KeyPressed(Keys.Up) && debugZoom < 2)
							{
								// Zoom goes up in 0.1 steps and is no longer raised once it
								// reaches 2.
								debugZoom += 0.1f;
							}
							if (Input.KeyPressed(Keys.Down) && debugZoom > 0.3f)
							{
								debugZoom = 0.25f;
							}
						}
						else if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
						{
							// Move faster
							if (Input.KeyPressed(Keys.W))
							{
								debugCameraTarget.Y -= 720f;
							}

							if (Input.KeyPressed(Keys.S))
							{
								debugCameraTarget.Y += 720f;
							}

							if (Input.KeyPressed(Keys.A))
							{
								debugCameraTarget.X -= 1280f;
							}

							if (Input.KeyPressed(Keys.D))
							{
								debugCameraTarget.X += 1280f;
							}
						}
						else if (Input.IsKeyDown(Keys.LeftAlt) || Input.IsKeyDown(Keys.D3))
						{
							// Slower movements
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
							// Move normally
							if (Input.IsKeyDown(Keys.W))
							{
								debugCameraTarget.Y -= 12;
							}

							if (Input.IsKeyDown(Keys.S))
							{
								debugCameraTarget.Y += 12;
							}

							if (Input.IsKeyDown(Keys.A))
							{
								debugCameraTarget.X -= 12;
							}

							if (Input.IsKeyDown(Keys.D))
							{
								debugCameraTarget.X += 12;
							}
						}

						// Left-drag panning: the press records the start point, each held frame
						// moves the target by the mouse movement since the previous frame, and the
						// release snaps the result.
						if (Input.MouseLeftButtonPressed)
						{
							this.lastClickPosition = new Vector2(Input.MousePosition.X, Input.MousePosition.Y);
						}
						else if (Input.MouseLeftButtonDown)
						{
							// Example: last (500, 300) and now (490, 310) adds (10, -10), so the
							// view moves opposite to the drag and the scene follows the mouse. The
							// delta is in screen pixels and is not divided by zoom.
							debugCameraTarget += lastClickPosition - new Vector2(Input.MousePosition.X, Input.MousePosition.Y);
							lastClickPosition = new Vector2(Input.MousePosition.X, Input.MousePosition.Y);
						}
						else if(Input.MouseLeftButtonReleased)
						{
							// Snaps the target to a multiple of 4 after adding 4: 101 becomes 104
							// and 103 becomes 104.
							debugCameraTarget.X = ((int)debugCameraTarget.X+4)/4*4;
							debugCameraTarget.Y = ((int)debugCameraTarget.Y+4)/4*4;
						}
					}
					else if (Input.IsKeyDown(Keys.D3))
					{
						if (Input.MouseLeftButtonPressed && Input.MousePosition.Y > 105 && Input.MousePosition.Y < 605)
						{
							int box = -1;
							// The picker has rows 25 pixels tall from Y 105 and columns 200 pixels
							// wide from X 240, each column holding 20 entries. Example: mouse
							// (500, 180) gives row 75 / 25 = 3, and X 440 to 639 adds 20, so entry
							// 23.
							box = (Input.MousePosition.Y - 105) / 25;
							if (Input.MousePosition.X > 240 && Input.MousePosition.X < 1040)
							{
								if (Input.MousePosition.X >= 440)
								{
									if (Input.MousePosition.X < 640)
										box += 20;
									else if (Input.MousePosition.X < 840)
										box += 40;
									else
										box += 60;
								}
							}
							// Entries past the end of the current group are ignored; a click left
							// of X 240 or right of X 1040 uses only the row number.
							if (box < AnimationsTypes.animatedtiles[scrollCol].Length)
							{
								scrollNum = box;
								
								AnimationsTypes.cursorTarget = AnimationsTypes.ReturnTile(AnimationsTypes.animatedtiles[scrollCol][box]);
							}
						}
					}
					else
					{
						// Advances the cursor template's animation so the preview plays while
						// browsing.
						AnimationsTypes.cursorTarget.Update(gameTime);

						if (Game1.pasteAnimTiles.Count > 0)
						{
						
							// C or the plus key empties the paste buffer. If tiles are also
							// selected, the copy handler further down refills the buffer in the
							// same frame.
							if (Input.KeyPressed(Keys.OemPlus) || Input.KeyPressed(Keys.C))
							{
								Game1.pasteAnimTiles.Clear();
							}
							
						}
						// With at least one tile selected, key edits apply to the selection, not
						// to the cursor template.
						if (Game1.selectedIndexes.Count > 0)
						{
							//  /---------------------------------\  //
							// |<=====        INDEX        =====>| //
							//  \---------------------------------/  //

							if (Game1.subSelectedIndex == -1)
							{
								if (Input.KeyPressed(Keys.J))
								{
									Game1.subSelectedIndex = 0;
								}
								else
								{
									// Walks the level's tiles and applies the key edits to each
									// tile whose index is in the selection, so one key press
									// changes all selected tiles together.
									for (int i = 0; i < Game1.CurrentLevel.Animations.Count; i++)
									{
										for (int j = 0; j < Game1.selectedIndexes.Count; j++)
										{
											if (i == Game1.selectedIndexes[j])
											{
												// F12 stores the selected tile's current settings as
												// a template in AnimationTypes.xml through SaveTile.
												if (Input.KeyPressed(Keys.F12))
												{
													SaveTile(Game1.CurrentLevel.Animations[i]);
												}
												Input.KeyPressed(Keys.O);
												// This whole chain is if/else if, so only the first
												// matching key group in this order acts on a frame.
												// In this all-selected mode O edits zflipAddition
												// and W edits the offset by 1, while the
												// sub-selection, paste and cursor modes use O for
												// the offset in steps of 4.
												if (Input.IsKeyDown(Keys.O))
												{
													int add = 1;
													// Shift makes zflipAddition change by 10 instead of
													// 1.
													if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
													{
														add = 10;
													}
													if (Input.KeyPressed(Keys.Left))
													{
														Game1.CurrentLevel.Animations[i].zflipAddition -= add;
													}
													if (Input.KeyPressed(Keys.Right))
													{
														Game1.CurrentLevel.Animations[i].zflipAddition += add;
													}
												}

												else if (Input.IsKeyDown(Keys.A))
												{
													if (Input.KeyPressed(Keys.Up))
													{
														Game1.CurrentLevel.Animations[i].center.Y -= 1;
														Game1.CurrentLevel.Animations[i].zDepth -= 4;
													}
													if (Input.KeyPressed(Keys.Down))
													{
														Game1.CurrentLevel.Animations[i].center.Y += 1;
														Game1.CurrentLevel.Animations[i].zDepth += 4;
													}
													if (Input.KeyPressed(Keys.Left))
													{
														Game1.CurrentLevel.Animations[i].center.X -= 1;
													}
													if (Input.KeyPressed(Keys.Right))
													{
														Game1.CurrentLevel.Animations[i].center.X += 1;
													}
													// Pressing LeftShift while holding A puts center.Y 2
													// below offset.Y and recomputes zDepth from the
													// position. Example: offset.Y 10 and position.Y 256
													// give center.Y 12 and zDepth 256 + 48 = 304.
													if (Input.KeyPressed(Keys.LeftShift))
													{
														Game1.CurrentLevel.Animations[i].center.Y = Game1.CurrentLevel.Animations[i].offset.Y + 2;
														Game1.CurrentLevel.Animations[i].zDepth = Game1.CurrentLevel.Animations[i].position.Y + Game1.CurrentLevel.Animations[i].center.Y * 4;
													}
												}
												else if (Input.IsKeyDown(Keys.P))
												{
													// Scale steps are 0.1, or 1 while RightShift (only
													// the right one) is held; Left and Right change
													// scale, Up and Down change scaleY.
													float rs = 0.1f;
													if (Input.IsKeyDown(Keys.RightShift))
													{
														rs = 1;
													}
													if (Input.KeyPressed(Keys.Up))
													{
														Game1.CurrentLevel.Animations[i].scaleY += rs;
													}
													if (Input.KeyPressed(Keys.Down))
													{
														Game1.CurrentLevel.Animations[i].scaleY -= rs;
													}
													if (Input.KeyPressed(Keys.Left))
													{
														Game1.CurrentLevel.Animations[i].scale -= rs;
													}
													if (Input.KeyPressed(Keys.Right))
													{
														Game1.CurrentLevel.Animations[i].scale += rs;
													}
												}
												else if (Input.KeyPressed(Keys.X))
												{
													if (Game1.CurrentLevel.Animations[i].saveVariables)
													{
														Game1.CurrentLevel.Animations[i].saveVariables = false;
													}
													else
													{
														Game1.CurrentLevel.Animations[i].saveVariables = true;
													}
												}
												else if (Input.IsKeyDown(Keys.Y))
												{
													if (Input.KeyPressed(Keys.Up))
													{
														Game1.CurrentLevel.Animations[i].additionalZdepth += 1;
													}
													if (Input.KeyPressed(Keys.Down))
													{
														Game1.CurrentLevel.Animations[i].additionalZdepth -= 1;
													}
													if (Input.KeyPressed(Keys.Left))
													{
														Game1.CurrentLevel.Animations[i].additionalZdepth -= 10;
													}
													if (Input.KeyPressed(Keys.Right))
													{
														Game1.CurrentLevel.Animations[i].additionalZdepth += 10;
													}
													if (Input.KeyPressed(Keys.OemPeriod))
													{
														Game1.CurrentLevel.Animations[i].additionalZdepth = 0;
													}
												}
												else if (Input.KeyPressed(Keys.R) && Input.IsKeyUp(Keys.LeftControl) && Input.IsKeyUp(Keys.RightControl))
												{
													Game1.CurrentLevel.Animations[i].rotation += 90;
													// Rotation cycles 0, 90, 180, 270, then 270 + 90 =
													// 360 is above 359 and wraps to 0.
													if (Game1.CurrentLevel.Animations[i].rotation > 359)
													{
														Game1.CurrentLevel.Animations[i].rotation = 0;
													}
													if (Input.KeyPressed(Keys.OemPeriod))
													{
														Game1.CurrentLevel.Animations[i].rotation = 0;
														Game1.CurrentLevel.Animations[i].collWidth = Game1.CurrentLevel.Animations[i].width;
														Game1.CurrentLevel.Animations[i].collHeight = Game1.CurrentLevel.Animations[i].height;
													}
													// Width and height of the collision box are swapped
													// on every quarter turn so the box follows the
													// turned sprite.
													var colw = Game1.CurrentLevel.Animations[i].collWidth;
													Game1.CurrentLevel.Animations[i].collWidth = Game1.CurrentLevel.Animations[i].collHeight;
													Game1.CurrentLevel.Animations[i].collHeight = colw;

												}
												else if (Input.IsKeyDown(Keys.I))
												{
													int add = 1;
													if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
													{
														add = 5;
													}
													if (Input.KeyPressed(Keys.Up))
													{
														Game1.CurrentLevel.Animations[i].dim += add;
													}
													if (Input.KeyPressed(Keys.Down))
													{
														Game1.CurrentLevel.Animations[i].dim -= add;
													}
													// dim wraps within 0 to 255: going below 0 jumps to
													// 255 and going above 255 jumps to 0. Example: 253 +
													// 5 = 258 becomes 0.
													if (Game1.CurrentLevel.Animations[i].dim < 0)
													{
														Game1.CurrentLevel.Animations[i].dim = 255;
													}
													if (Game1.CurrentLevel.Animations[i].dim > 255)
													{
														Game1.CurrentLevel.Animations[i].dim = 0;
													}
													if (Input.KeyPressed(Keys.OemPeriod))
													{
														Game1.CurrentLevel.Animations[i].dim = 0;
													}
												}
												else if (Input.IsKeyDown(Keys.M))
												{
													float add = 0.1f;
													if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
													{
														add = 0.01f;
													}
													if (Input.KeyPressed(Keys.Up))
													{
														Game1.CurrentLevel.Animations[i].opacity += add;
													}
													if (Input.KeyPressed(Keys.Down))
													{
														Game1.CurrentLevel.Animations[i].opacity -= add;
													}
													// Opacity wraps within 0 to 1: below 0 becomes 1 and
													// above 1 becomes 0.
													if (Game1.CurrentLevel.Animations[i].opacity < 0)
													{
														Game1.CurrentLevel.Animations[i].opacity = 1;
													}
													if (Game1.CurrentLevel.Animations[i].opacity > 1)
													{
														Game1.CurrentLevel.Animations[i].opacity = 0;
													}
													if (Input.KeyPressed(Keys.OemPeriod))
													{
														Game1.CurrentLevel.Animations[i].opacity = 1;
													}
												}
												else if (Input.KeyPressed(Keys.V))
												{
													if (Game1.CurrentLevel.Animations[i].flipVertically)
													{
														Game1.CurrentLevel.Animations[i].flipVertically = false;
													}
													else
													{
														Game1.CurrentLevel.Animations[i].flipVertically = true;
													}
													if (Input.KeyPressed(Keys.OemPeriod))
													{
														Game1.CurrentLevel.Animations[i].flipVertically = false;
													}
												}
												else if (Input.KeyPressed(Keys.H))
												{
													if (Game1.CurrentLevel.Animations[i].flipHorizontally)
													{
														Game1.CurrentLevel.Animations[i].flipHorizontally = false;
													}
													else
													{
														Game1.CurrentLevel.Animations[i].flipHorizontally = true;
													}
													if (Input.KeyPressed(Keys.OemPeriod))
													{
														Game1.CurrentLevel.Animations[i].flipHorizontally = false;
													}
												}
												else if (Input.KeyPressed(Keys.K))
												{
													if (Game1.CurrentLevel.Animations[i].flickerPercent < 100)
													{
														Game1.CurrentLevel.Animations[i].flickerPercent += 5;
													}
													else
													{
														Game1.CurrentLevel.Animations[i].flickerPercent = 0;
													}
													if (Input.KeyPressed(Keys.OemPeriod))
													{
														Game1.CurrentLevel.Animations[i].flickerPercent = 0;
													}
												}
												else if (Input.KeyPressed(Keys.B))
												{
													if (Game1.CurrentLevel.Animations[i].collidable)
													{
														Game1.CurrentLevel.Animations[i].collidable = false;
													}
													else
													{
														Game1.CurrentLevel.Animations[i].collidable = true;
													}
													if (Input.KeyPressed(Keys.OemPeriod))
													{
														Game1.CurrentLevel.Animations[i].collidable = false;
													}
												}
												else if (Input.KeyPressed(Keys.E))
												{
													if (Game1.CurrentLevel.Animations[i].doesRotate)
													{
														Game1.CurrentLevel.Animations[i].doesRotate = false;
														Game1.CurrentLevel.Animations[i].rotationSpeed = 0;
													}
													else
													{
														Game1.CurrentLevel.Animations[i].doesRotate = true;
													}
													if (Input.KeyPressed(Keys.OemPeriod))
													{
														Game1.CurrentLevel.Animations[i].doesRotate = false;
														Game1.CurrentLevel.Animations[i].rotationSpeed = 0;
													}
												}
												else if (Input.IsKeyDown(Keys.F))
												{
													int add = 1;
													if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
													{
														add = 5;
													}
													if (Input.KeyPressed(Keys.Up) || Input.MouseScrollUp)
													{
														Game1.CurrentLevel.Animations[i].fps += add;
													}
													if (Input.KeyPressed(Keys.Down) || Input.MouseScrollDown)
													{
														// fps is lowered only while it is above 0.
														if (Game1.CurrentLevel.Animations[i].fps > 0)
														{
															Game1.CurrentLevel.Animations[i].fps -= add;
														}
													}
													if (Input.KeyPressed(Keys.OemPeriod))
													{
														Game1.CurrentLevel.Animations[i].fps = 6;
													}
												}

												else if (Input.KeyPressed(Keys.G))
												{
													if (Game1.CurrentLevel.Animations[i].pingPong)
													{
														Game1.CurrentLevel.Animations[i].pingPong = false;
													}
													else
													{
														Game1.CurrentLevel.Animations[i].pingPong = true;
													}
													if (Input.KeyPressed(Keys.OemPeriod))
													{
														Game1.CurrentLevel.Animations[i].pingPong = false;
													}
												}
												else if (Input.IsKeyDown(Keys.N))
												{
													if (Input.IsKeyDown(Keys.N))
													{
														if (Input.KeyPressed(Keys.Up))
														{
															Game1.CurrentLevel.Animations[i].rotationSpeed += 0.01f;
														}
														if (Input.KeyPressed(Keys.Down) && Game1.CurrentLevel.Animations[i].rotationSpeed > 0)
														{
															Game1.CurrentLevel.Animations[i].rotationSpeed -= 0.01f;
														}
													}
													else
													{
														if (Input.KeyPressed(Keys.Up))
														{
															Game1.CurrentLevel.Animations[i].rotationSpeed += 0.1f;
														}
														if (Input.KeyPressed(Keys.Down) && Game1.CurrentLevel.Animations[i].rotationSpeed > 0)
														{
															Game1.CurrentLevel.Animations[i].rotationSpeed -= 0.1f;
														}
													}
													// A rotationSpeed above 359 resets to 0.
													if (Game1.CurrentLevel.Animations[i].rotationSpeed > 359)
													{
														Game1.CurrentLevel.Animations[i].rotationSpeed = 0;
													}
													if (Input.KeyPressed(Keys.OemPeriod))
													{
														Game1.CurrentLevel.Animations[i].rotationSpeed = 0;
													}
												}
												else if (Input.KeyPressed(Keys.Z))
												{
													if (Game1.CurrentLevel.Animations[i].startRandom == false)
													{
														Game1.CurrentLevel.Animations[i].startRandom = true;
													}
													else
													{
														Game1.CurrentLevel.Animations[i].startRandom = false;
													}
												}
												else if (Input.IsKeyDown(Keys.W))
												{
													if (Input.KeyPressed(Keys.Right))
													{
														Game1.CurrentLevel.Animations[i].offset.X += 1;
													}
													if (Input.KeyPressed(Keys.Left))
													{
														Game1.CurrentLevel.Animations[i].offset.X -= 1;
													}
													if (Input.KeyPressed(Keys.Up))
													{
														Game1.CurrentLevel.Animations[i].offset.Y -= 1;
													}
													if (Input.KeyPressed(Keys.Down))
													{
														Game1.CurrentLevel.Animations[i].offset.Y += 1;
													}
													if (Input.KeyPressed(Keys.OemPeriod))
													{
														Game1.CurrentLevel.Animations[i].offset = Point.Zero;
													}
												}
												else if (Input.IsKeyDown(Keys.Q))
												{
													if (Input.KeyPressed(Keys.Right))
													{
														Game1.CurrentLevel.Animations[i].collWidth += 1;
													}
													if (Input.KeyPressed(Keys.Left))
													{
														Game1.CurrentLevel.Animations[i].collWidth -= 1;
													}
													if (Input.KeyPressed(Keys.Up))
													{
														Game1.CurrentLevel.Animations[i].collHeight -= 1;
													}
													if (Input.KeyPressed(Keys.Down))
													{
														Game1.CurrentLevel.Animations[i].collHeight += 1;
													}
												}
												else if (Input.IsKeyDown(Keys.T))
												{
													// The check runs before the increment, so startFrame
													// can reach totalFrames itself: with totalFrames 6
													// the highest value is 6.
													if (Input.KeyPressed(Keys.Up) && Game1.CurrentLevel.Animations[i].startFrame < Game1.CurrentLevel.Animations[i].totalFrames)
													{
														Game1.CurrentLevel.Animations[i].startFrame += 1;
													}
													if (Input.KeyPressed(Keys.Down) && Game1.CurrentLevel.Animations[i].startFrame > 0)
													{
														Game1.CurrentLevel.Animations[i].startFrame -= 1;
													}
													if (Input.KeyPressed(Keys.OemPeriod))
													{
														Game1.CurrentLevel.Animations[i].startFrame = 0;
													}
												}
												else if (Input.KeyPressed(Keys.Right) && Input.IsKeyUp(Keys.Space))
												{
													int add = 4;
													if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
													{
														add = 64;
													}
													Game1.CurrentLevel.Animations[i].position.X += add;
												}
												else if (Input.KeyPressed(Keys.Left) && Input.IsKeyUp(Keys.Space))
												{
													int add = 4;
													if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
													{
														add = 64;
													}
													Game1.CurrentLevel.Animations[i].position.X -= add;
												}
												else if (Input.KeyPressed(Keys.Up) && Input.IsKeyUp(Keys.Space))
												{
													int add = 4;
													if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
													{
														add = 64;
													}
													Game1.CurrentLevel.Animations[i].position.Y -= add;
													// Moving up lowers zDepth by the same amount only
													// while it is above 3, then clamps it to at least 2.
													// Example: zDepth 5 and a step of 4 gives 1, clamped
													// to 2.
													if (Game1.CurrentLevel.Animations[i].zDepth > 3)
													{
														Game1.CurrentLevel.Animations[i].zDepth -= add;
													}
													if (Game1.CurrentLevel.Animations[i].zDepth < 2)
													{
														Game1.CurrentLevel.Animations[i].zDepth = 2;
													}
												}
												else if (Input.KeyPressed(Keys.Down) && Input.IsKeyUp(Keys.Space))
												{
													int add = 4;
													if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
													{
														add = 64;
													}
													Game1.CurrentLevel.Animations[i].position.Y += add;
													Game1.CurrentLevel.Animations[i].zDepth += add;
												}
												else if (Input.KeyPressed(Keys.OemPeriod) && Input.IsKeyUp(Keys.Space))
												{
													Game1.CurrentLevel.Animations[i].position.X = (int)(Game1.CurrentLevel.Animations[i].position.X / 64) * 64;
													Game1.CurrentLevel.Animations[i].position.Y = (int)(Game1.CurrentLevel.Animations[i].position.Y / 64) * 64;
												}

											}
										}
									}
									// Minus or D deletes every selected tile. The tiles are
									// gathered as objects first and then removed by reference,
									// because removing by index would shift the positions the
									// later indices point to.
									if (Input.KeyPressed(Keys.OemMinus) || Input.KeyPressed(Keys.D))
									{
										List<AnimTile> selectedTiles = new List<AnimTile>();
										foreach (int index in Game1.selectedIndexes)
										{
											selectedTiles.Add(Game1.CurrentLevel.Animations[index]);
										}
										foreach (AnimTile at in selectedTiles)
										{
											Game1.CurrentLevel.Animations.Remove(at);
										}
										// After removal the stored indices point at the wrong
										// tiles, so the selection is cleared.
										Game1.selectedIndexes.Clear();
									}

									// C or the plus key copies the selection into the paste buffer
									// as new AnimTile objects, so later edits to the buffer do not
									// change the placed tiles.
									if (Input.KeyPressed(Keys.OemPlus) || Input.KeyPressed(Keys.C))
									{
										Game1.pasteAnimTiles.Clear();
										foreach (int index in Game1.selectedIndexes)
										{
											// Only the properties listed here are copied; zDepth
											// is left out and is recomputed when the copy is
											// placed.
											AnimTile at = new AnimTile();
											at.collidable = Game1.CurrentLevel.Animations[index].collidable;
											at.doesRotate = Game1.CurrentLevel.Animations[index].doesRotate;
											at.flickerPercent = Game1.CurrentLevel.Animations[index].flickerPercent;
											at.flipHorizontally = Game1.CurrentLevel.Animations[index].flipHorizontally;
											at.flipVertically = Game1.CurrentLevel.Animations[index].flipVertically;
											at.fps = Game1.CurrentLevel.Animations[index].fps;
											at.startFrame = Game1.CurrentLevel.Animations[index].startFrame;
											at.frameOrder = Game1.CurrentLevel.Animations[index].frameOrder;
											at.height = Game1.CurrentLevel.Animations[index].height;
											at.name = Game1.CurrentLevel.Animations[index].name;
											at.offset = Game1.CurrentLevel.Animations[index].offset;
											at.pingPong = Game1.CurrentLevel.Animations[index].pingPong;
											at.rotation = Game1.CurrentLevel.Animations[index].rotation;
											at.rotationSpeed = Game1.CurrentLevel.Animations[index].rotationSpeed;
											at.sprite = Game1.CurrentLevel.Animations[index].sprite;
											at.totalFrames = Game1.CurrentLevel.Animations[index].totalFrames;
											at.width = Game1.CurrentLevel.Animations[index].width;
											at.name = Game1.CurrentLevel.Animations[index].name;
											at.collWidth = Game1.CurrentLevel.Animations[index].collWidth;
											at.collHeight = Game1.CurrentLevel.Animations[index].collHeight;
											at.startRandom = Game1.CurrentLevel.Animations[index].startRandom;
											at.dim = Game1.CurrentLevel.Animations[index].dim;
											at.opacity = Game1.CurrentLevel.Animations[index].opacity;
											at.scale = Game1.CurrentLevel.Animations[index].scale;
											at.scaleY = Game1.CurrentLevel.Animations[index].scaleY;
											at.center = Game1.CurrentLevel.Animations[index].center;
											at.additionalZdepth = Game1.CurrentLevel.Animations[index].additionalZdepth;
											at.saveVariables = Game1.CurrentLevel.Animations[index].saveVariables;
											at.saveToMap = Game1.CurrentLevel.Animations[index].saveToMap;

											// The mouse position is snapped to 4, and to 64 with
											// Shift, but without Shift the raw mouse position is
											// used below, and only the difference is snapped.
											Vector2 mousePosition = mouseWorldPosition();
											int px = (int)(mousePosition.X/4)*4;
											int py = (int)(mousePosition.Y/4)*4;
											if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
											{
												px = px / 64 * 64;
												py = py / 64 * 64;
												mousePosition.X = px;
												mousePosition.Y = py;
											}
											// Each copy stores its position relative to the mouse.
											// Example: mouse (400, 300) and tile (448, 320) give
											// (-48, -20), which stays the same after the 4-unit
											// snap, and the sign flip below makes it (48, 20).
											at.position.X = mousePosition.X - Game1.CurrentLevel.Animations[index].position.X;
											at.position.Y = mousePosition.Y - Game1.CurrentLevel.Animations[index].position.Y;
											at.position.X = (int)(at.position.X/4)*4;
											at.position.Y = (int)(at.position.Y/4)*4;

			
											// After the flip the stored position is tile minus
											// mouse, so placing the buffer at a new mouse point
											// keeps the copied tiles' layout around the cursor.
											at.position *= -1;
											Game1.pasteAnimTiles.Add(at);
										}
										// Clearing the selection switches the editor into paste
										// mode, and because the paste branch below checks for an
										// empty selection, it already runs on this same frame.
										Game1.selectedIndexes.Clear();
									}

								}
							}

							//  /---------------------------------\  //
							// |<=====      SUB-INDEX      =====>| //
							//  \---------------------------------/  //

							else if (Input.KeyPressed(Keys.J))
							{
								Game1.subSelectedIndex = -1;
							}
							else if (Input.KeyPressed(Keys.OemCloseBrackets) || Input.KeyPressed(Keys.D1))
							{
								if (Game1.subSelectedIndex < Game1.selectedIndexes.Count - 1)
								{
									Game1.subSelectedIndex++;
								}
								else
								{
									Game1.subSelectedIndex = 0;
								}
							}
							else if (Input.KeyPressed(Keys.OemOpenBrackets) || Input.KeyPressed(Keys.D2))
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
							else if (!Input.IsKeyDown(Keys.A))
							{
								if (Input.KeyPressed(Keys.X))
								{
									// X toggles saveVariables for this single tile.
									if (Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].saveVariables)
									{
										Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].saveVariables = false;
									}
									else
									{
										Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].saveVariables = true;
									}
								}
								else if (Input.KeyPressed(Keys.R) && Input.IsKeyUp(Keys.LeftControl) && Input.IsKeyUp(Keys.RightControl))
								{

									Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].rotation += 90;
									if (Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].rotation > 359)
									{
										Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].rotation = 0;
									}
									if (Input.KeyPressed(Keys.OemPeriod))
									{
										Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].rotation = 0;
										Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].collWidth = Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].width;
										Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].collHeight = Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].height;
									}
									var colw = Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].collWidth;
									Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].collWidth = Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].collHeight;
									Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].collHeight = colw;
								}
								else if (Input.IsKeyDown(Keys.I))
								{
									int add = 1;
									if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
									{
										add = 5;
									}
									if (Input.KeyPressed(Keys.Up))
									{
										Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].dim += add;
									}
									if (Input.KeyPressed(Keys.Down))
									{
										Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].dim -= add;
									}
									if (Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].dim < 0)
									{
										Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].dim = 255;
									}
									if (Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].dim > 255)
									{
										Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].dim = 0;
									}
									if (Input.KeyPressed(Keys.OemPeriod))
									{
										Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].dim = 0;
									}
								}
								else if (Input.IsKeyDown(Keys.M))
								{
									// In this mode M uses steps of 1, or 5 with Shift, and wraps
									// within 0 to 255.
									int add = 1;
									if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
									{
										add = 5;
									}
									if (Input.KeyPressed(Keys.Up))
									{
										Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].opacity += add;
									}
									if (Input.KeyPressed(Keys.Down))
									{
										Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].opacity -= add;
									}
									if (Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].opacity < 0)
									{
										Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].opacity = 255;
									}
									if (Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].opacity > 255)
									{
										Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].opacity = 0;
									}
									if (Input.KeyPressed(Keys.OemPeriod))
									{
										Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].opacity = 0;
									}
								}
								else if (Input.KeyPressed(Keys.V))
								{
									if (Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].flipVertically)
									{
										Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].flipVertically = false;
									}
									else
									{
										Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].flipVertically = true;
									}
									if (Input.KeyPressed(Keys.OemPeriod))
									{
										Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].flipVertically = false;
									}
								}
								else if (Input.KeyPressed(Keys.H))
								{
									if (Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].flipHorizontally)
									{
										Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].flipHorizontally = false;
									}
									else
									{
										Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].flipHorizontally = true;
									}
									if (Input.KeyPressed(Keys.OemPeriod))
									{
										Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].flipHorizontally = false;
									}
								}
								else if (Input.KeyPressed(Keys.K))
								{
									if (Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].flickerPercent < 100)
									{
										Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].flickerPercent += 5;
									}
									else
									{
										Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].flickerPercent = 0;
									}
									if (Input.KeyPressed(Keys.OemPeriod))
									{
										Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].flickerPercent = 0;
									}
								}
								else if (Input.KeyPressed(Keys.B))
								{
									if (Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].collidable)
									{
										Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].collidable = false;
									}
									else
									{
										Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].collidable = true;
									}
									if (Input.KeyPressed(Keys.OemPeriod))
									{
										Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].collidable = false;
									}
								}
								else if (Input.KeyPressed(Keys.E))
								{
									if (Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].doesRotate)
									{
										Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].doesRotate = false;
										Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].rotationSpeed = 0;
									}
									else
									{
										Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].doesRotate = true;
									}
									if (Input.KeyPressed(Keys.OemPeriod))
									{
										Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].doesRotate = false;
										Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].rotationSpeed = 0;
									}
								}
								else if (Input.IsKeyDown(Keys.F))
								{
									int add = 1;
									if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
									{
										add = 5;
									}
									if (Input.KeyPressed(Keys.Up) || Input.MouseScrollUp)
									{
										Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].fps += add;
									}
									if (Input.KeyPressed(Keys.Down) || Input.MouseScrollDown)
									{
										if (Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].fps > 0)
										{
											Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].fps -= add;
										}
									}
									if (Input.KeyPressed(Keys.OemPeriod))
									{
										Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].fps = 6;
									}
								}
								else if (Input.KeyPressed(Keys.G))
								{
									if (Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].pingPong)
									{
										Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].pingPong = false;
									}
									else
									{
										Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].pingPong = true;
									}
									if (Input.KeyPressed(Keys.OemPeriod))
									{
										Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].pingPong = false;
									}
								}
								else if (Input.IsKeyDown(Keys.N))
								{
									if (Input.IsKeyDown(Keys.N))
									{
										if (Input.KeyPressed(Keys.Up))
										{
											Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].rotationSpeed += 0.01f;
										}
										if (Input.KeyPressed(Keys.Down) && Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].rotationSpeed > 0)
										{
											Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].rotationSpeed -= 0.01f;
										}
									}
									else
									{
										if (Input.KeyPressed(Keys.Up))
										{
											Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].rotationSpeed += 0.1f;
										}
										if (Input.KeyPressed(Keys.Down) && Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].rotationSpeed > 0)
										{
											Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].rotationSpeed -= 0.1f;
										}
									}
									if (Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].rotationSpeed > 359)
									{
										Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].rotationSpeed = 0;
									}
									if (Input.KeyPressed(Keys.OemPeriod))
									{
										Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].rotationSpeed = 0;
									}
								}
								else if (Input.KeyPressed(Keys.Z))
								{
									if (Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].startRandom == false)
									{
										Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].startRandom = true;
									}
									else
									{
										Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].startRandom = false;
									}
								}
								else if (Input.IsKeyDown(Keys.O))
								{
									if (Input.KeyPressed(Keys.Right))
									{
										Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].offset.X += 4;
									}
									if (Input.KeyPressed(Keys.Left))
									{
										Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].offset.X -= 4;
									}
									if (Input.KeyPressed(Keys.Up))
									{
										Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].offset.Y -= 4;
									}
									if (Input.KeyPressed(Keys.Down))
									{
										Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].offset.Y += 4;
									}
									if (Input.KeyPressed(Keys.OemPeriod))
									{
										Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].offset = Point.Zero;
									}
								}
								else if (Input.IsKeyDown(Keys.T))
								{
									if (Input.KeyPressed(Keys.Up) && Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].startFrame < Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].totalFrames)
									{
										Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].startFrame += 1;
									}
									if (Input.KeyPressed(Keys.Down) && Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].startFrame > 0)
									{
										Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].startFrame -= 1;
									}
									if (Input.KeyPressed(Keys.OemPeriod))
									{
										Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].startFrame = 0;
									}
									
								}
								else if (Input.KeyPressed(Keys.Right) && Input.IsKeyUp(Keys.Space))
								{
									int add = 4;
									if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
									{
										add = 64;
									}
									Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].position.X += add;
								}
								else if (Input.KeyPressed(Keys.Left) && Input.IsKeyUp(Keys.Space))
								{
									int add = 4;
									if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
									{
										add = 64;
									}
									Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].position.X -= add;
								}
								else if (Input.KeyPressed(Keys.Up) && Input.IsKeyUp(Keys.Space))
								{
									int add = 4;
									if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
									{
										add = 64;
									}
									Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].position.Y -= add;
								}
								else if (Input.KeyPressed(Keys.Down) && Input.IsKeyUp(Keys.Space))
								{
									int add = 4;
									if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
									{
										add = 64;
									}
									Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].position.Y += add;
								}
								else if (Input.KeyPressed(Keys.OemPeriod) && Input.IsKeyUp(Keys.Space))
								{
									Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].position.X = (int)(Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].position.X / 64) * 64;
									Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].position.Y = (int)(Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]].position.Y / 64) * 64;
								}
								else if (Input.KeyPressed(Keys.OemMinus) || Input.KeyPressed(Keys.D))
								{
									// The selected tiles are remembered as objects first, because
									// the removal below shifts the indices of every later tile.
									List<AnimTile> selectedTiles = new List<AnimTile>();
									foreach (int index in Game1.selectedIndexes)
									{
										selectedTiles.Add(Game1.CurrentLevel.Animations[index]);
									}
									// Removes the sub-selected tile by its index, before the
									// stored indices go stale.
									Game1.CurrentLevel.Animations.RemoveAt(Game1.selectedIndexes[Game1.subSelectedIndex]);
									Game1.selectedIndexes.Clear();
									// Rebuilds the selection by finding each remembered object's
									// new position; the removed tile is no longer in the list, so
									// it drops out.
									for (int i = 0; i < Game1.CurrentLevel.Animations.Count; i++)
									{
										foreach (AnimTile at in selectedTiles)
										{
											if (at == Game1.CurrentLevel.Animations[i])
											{
												Game1.selectedIndexes.Add(i);
											}
										}
									}
									// Back to editing all remaining selected tiles, since the old
									// sub-index may now be out of range.
									Game1.subSelectedIndex = -1;
								}
							}
						}
						// Checked after the selection handling above, so when a copy or delete has
						// just emptied the selection, the paste or cursor handling also runs on
						// this frame.
						if (Game1.selectedIndexes.Count == 0)
						{
							if (Game1.pasteAnimTiles.Count > 0)
							{
								//  /---------------------------------\  //
								// |<=====        PASTE        =====>| //
								//  \---------------------------------/  //

								for (int i = 0; i < Game1.pasteAnimTiles.Count; i++)
								{
									// F12 writes each buffered tile as a template through
									// SaveTile.
									if (Input.KeyPressed(Keys.F12))
									{
										SaveTile(Game1.pasteAnimTiles[i]);
									}
									// Quarter turn with the collision-box swap, applied to each
									// buffered tile.
									if (Input.KeyPressed(Keys.R) && Input.IsKeyUp(Keys.LeftControl) && Input.IsKeyUp(Keys.RightControl))
									{
										
										Game1.pasteAnimTiles[i].rotation += 90;
										if (Game1.pasteAnimTiles[i].rotation > 359)
										{
											Game1.pasteAnimTiles[i].rotation = 0;
										}
										if (Input.KeyPressed(Keys.OemPeriod))
										{
											Game1.pasteAnimTiles[i].rotation = 0;
											Game1.pasteAnimTiles[i].collWidth = Game1.pasteAnimTiles[i].width;
											Game1.pasteAnimTiles[i].collHeight = Game1.pasteAnimTiles[i].height;
										}
										var colw = Game1.pasteAnimTiles[i].collWidth;
										Game1.pasteAnimTiles[i].collWidth = Game1.pasteAnimTiles[i].collHeight;
										Game1.pasteAnimTiles[i].collHeight = colw;
									}
									else if (Input.KeyPressed(Keys.X))
									{
										if (Game1.pasteAnimTiles[i].saveVariables)
										{
											Game1.pasteAnimTiles[i].saveVariables = false;
										}
										else
										{
											Game1.pasteAnimTiles[i].saveVariables = true;
										}
									}
									else if (Input.IsKeyDown(Keys.I))
									{
										int add = 1;
										if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
										{
											add = 5;
										}
										if (Input.KeyPressed(Keys.Up))
										{
											Game1.pasteAnimTiles[i].dim += add;
										}
										if (Input.KeyPressed(Keys.Down))
										{
											Game1.pasteAnimTiles[i].dim -= add;
										}
										if (Game1.pasteAnimTiles[i].dim < 0)
										{
											Game1.pasteAnimTiles[i].dim = 255;
										}
										if (Game1.pasteAnimTiles[i].dim > 255)
										{
											Game1.pasteAnimTiles[i].dim = 0;
										}
										if (Input.KeyPressed(Keys.OemPeriod))
										{
											Game1.pasteAnimTiles[i].dim = 0;
										}
									}
									else if (Input.IsKeyDown(Keys.M))
									{
										int add = 1;
										if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
										{
											add = 5;
										}
										if (Input.KeyPressed(Keys.Up))
										{
											Game1.pasteAnimTiles[i].opacity += add;
										}
										if (Input.KeyPressed(Keys.Down))
										{
											Game1.pasteAnimTiles[i].opacity -= add;
										}
										if (Game1.pasteAnimTiles[i].opacity < 0)
										{
											Game1.pasteAnimTiles[i].opacity = 255;
										}
										if (Game1.pasteAnimTiles[i].opacity > 255)
										{
											Game1.pasteAnimTiles[i].opacity = 0;
										}
										if (Input.KeyPressed(Keys.OemPeriod))
										{
											Game1.pasteAnimTiles[i].opacity = 255;
										}
									}
									else if (Input.KeyPressed(Keys.V))
									{
										if (Game1.pasteAnimTiles[i].flipVertically)
										{
											Game1.pasteAnimTiles[i].flipVertically = false;
										}
										else
										{
											Game1.pasteAnimTiles[i].flipVertically = true;
										}
										if (Input.KeyPressed(Keys.OemPeriod))
										{
											Game1.pasteAnimTiles[i].flipVertically = false;
										}
									}
									else if (Input.KeyPressed(Keys.H))
									{
										if (Game1.pasteAnimTiles[i].flipHorizontally)
										{
											Game1.pasteAnimTiles[i].flipHorizontally = false;
										}
										else
										{
											Game1.pasteAnimTiles[i].flipHorizontally = true;
										}
										if (Input.KeyPressed(Keys.OemPeriod))
										{
											Game1.pasteAnimTiles[i].flipHorizontally = false;
										}
									}
									else if (Input.KeyPressed(Keys.K))
									{
										if (Game1.pasteAnimTiles[i].flickerPercent < 100)
										{
											Game1.pasteAnimTiles[i].flickerPercent += 5;
										}
										else
										{
											Game1.pasteAnimTiles[i].flickerPercent = 0;
										}
										if (Input.KeyPressed(Keys.OemPeriod))
										{
											Game1.pasteAnimTiles[i].flickerPercent = 0;
										}
									}
									else if (Input.KeyPressed(Keys.B))
									{
										if (Game1.pasteAnimTiles[i].collidable)
										{
											Game1.pasteAnimTiles[i].collidable = false;
										}
										else
										{
											Game1.pasteAnimTiles[i].collidable = true;
										}
										if (Input.KeyPressed(Keys.OemPeriod))
										{
											Game1.pasteAnimTiles[i].collidable = false;
										}
									}
									else if (Input.KeyPressed(Keys.E))
									{
										if (Game1.pasteAnimTiles[i].doesRotate)
										{
											Game1.pasteAnimTiles[i].doesRotate = false;
											Game1.pasteAnimTiles[i].rotationSpeed = 0;
										}
										else
										{
											Game1.pasteAnimTiles[i].doesRotate = true;
										}
										if (Input.KeyPressed(Keys.OemPeriod))
										{
											Game1.pasteAnimTiles[i].doesRotate = false;
											Game1.pasteAnimTiles[i].rotationSpeed = 0;
										}
									}
									else if (Input.IsKeyDown(Keys.F))
									{
										int add = 1;
										if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
										{
											add = 5;
										}
										if (Input.KeyPressed(Keys.Up) || Input.MouseScrollUp)
										{
											Game1.pasteAnimTiles[i].fps += add;
										}
										if (Input.KeyPressed(Keys.Down) || Input.MouseScrollDown)
										{
											if (Game1.pasteAnimTiles[i].fps > 0)
											{
												Game1.pasteAnimTiles[i].fps -= add;
											}
										}
										if (Input.KeyPressed(Keys.OemPeriod))
										{
											Game1.pasteAnimTiles[i].fps = 6;
										}
									}

									else if (Input.KeyPressed(Keys.G))
									{
										if (Game1.pasteAnimTiles[i].pingPong)
										{
											Game1.pasteAnimTiles[i].pingPong = false;
										}
										else
										{
											Game1.pasteAnimTiles[i].pingPong = true;
										}
										if (Input.KeyPressed(Keys.OemPeriod))
										{
											Game1.pasteAnimTiles[i].pingPong = false;
										}
									}
									else if (Input.IsKeyDown(Keys.N))
									{
										if (Input.IsKeyDown(Keys.N))
										{
											if (Input.KeyPressed(Keys.Up))
											{
												Game1.pasteAnimTiles[i].rotationSpeed += 0.01f;
											}
											if (Input.KeyPressed(Keys.Down) && Game1.pasteAnimTiles[i].rotationSpeed > 0)
											{
												Game1.pasteAnimTiles[i].rotationSpeed -= 0.01f;
											}
										}
										else
										{
											if (Input.KeyPressed(Keys.Up))
											{
												Game1.pasteAnimTiles[i].rotationSpeed += 0.1f;
											}
											if (Input.KeyPressed(Keys.Down) && Game1.pasteAnimTiles[i].rotationSpeed > 0)
											{
												Game1.pasteAnimTiles[i].rotationSpeed -= 0.1f;
											}
										}
										if (Game1.pasteAnimTiles[i].rotationSpeed > 359)
										{
											Game1.pasteAnimTiles[i].rotationSpeed = 0;
										}
										if (Input.KeyPressed(Keys.OemPeriod))
										{
											Game1.pasteAnimTiles[i].rotationSpeed = 0;
										}
									}
									else if (Input.KeyPressed(Keys.Z))
									{
										if (Game1.pasteAnimTiles[i].startRandom == false)
										{
											Game1.pasteAnimTiles[i].startRandom = true;
										}
										else
										{
											Game1.pasteAnimTiles[i].startRandom = false;
										}
									}
									else if (Input.IsKeyDown(Keys.O))
									{
										if (Input.KeyPressed(Keys.Right))
										{
											Game1.pasteAnimTiles[i].offset.X += 4;
										}
										if (Input.KeyPressed(Keys.Left))
										{
											Game1.pasteAnimTiles[i].offset.X -= 4;
										}
										if (Input.KeyPressed(Keys.Up))
										{
											Game1.pasteAnimTiles[i].offset.Y -= 4;
										}
										if (Input.KeyPressed(Keys.Down))
										{
											Game1.pasteAnimTiles[i].offset.Y += 4;
										}
										if (Input.KeyPressed(Keys.OemPeriod))
										{
											Game1.pasteAnimTiles[i].offset = Point.Zero;
										}
									}
									else if (Input.IsKeyDown(Keys.T))
									{
										if (Input.KeyPressed(Keys.Up) && Game1.pasteAnimTiles[i].startFrame < Game1.pasteAnimTiles[i].totalFrames)
										{
											Game1.pasteAnimTiles[i].startFrame += 1;
										}
										if (Input.KeyPressed(Keys.Down) && Game1.pasteAnimTiles[i].startFrame > 0)
										{
											Game1.pasteAnimTiles[i].startFrame -= 1;
										}
										if (Input.KeyPressed(Keys.OemPeriod))
										{
											Game1.pasteAnimTiles[i].startFrame = 0;
										}
									}
								}
							}
							else
							{
								//  /---------------------------------\  //
								// |<=====        CURSOR       =====>| //
								//  \---------------------------------/  //

								if (Input.MouseScrollDown || Input.KeyPressed(Keys.OemOpenBrackets) || Input.KeyPressed(Keys.D1))
								{
									// Changing group wraps from the first to the last group and
									// resets the entry to the group's first template.
									if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
									{
										scrollCol--;
										if (scrollCol < 0)
										{
											scrollCol = AnimationsTypes.animatedtiles.Length - 1;
										}
										scrollNum = 0;
									}
									else
									{
										// Stepping back from the first entry wraps to the last
										// entry of the current group.
										scrollNum--;
										if (scrollNum < 0)
										{
											scrollNum = AnimationsTypes.animatedtiles[scrollCol].Length - 1;
										}
									}
									// The new template replaces cursorTarget, so the old zDepth is
									// saved here and reapplied after the swap.
									float z = AnimationsTypes.cursorTarget.zDepth;
									if (Game1.pasteAnimTiles.Count > 0)
									{
										z = Game1.pasteAnimTiles[0].zDepth;
									}
									AnimationsTypes.cursorTarget = AnimationsTypes.ReturnTile(AnimationsTypes.animatedtiles[scrollCol][scrollNum]);
									AnimationsTypes.cursorTarget.zDepth = z;
								}
								else if (Input.MouseScrollUp ||  Input.KeyPressed(Keys.OemCloseBrackets) || Input.KeyPressed(Keys.D2))
								{
									if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
									{
										scrollCol++;
										if (scrollCol > AnimationsTypes.animatedtiles.Length - 1)
										{
											scrollCol = 0;
										}
										scrollNum = 0;
									}
									else
									{
										scrollNum++;
										if (scrollNum > AnimationsTypes.animatedtiles[scrollCol].Length - 1)
										{
											scrollNum = 0;
										}
									}


									
									float z = AnimationsTypes.cursorTarget.zDepth;
									AnimationsTypes.cursorTarget = AnimationsTypes.ReturnTile(AnimationsTypes.animatedtiles[scrollCol][scrollNum]);
									AnimationsTypes.cursorTarget.zDepth = z;
								}

								// R turns the cursor template a quarter turn and swaps its
								// collision box, so the next placed tile is already turned.
								if (Input.KeyPressed(Keys.R) && Input.IsKeyUp(Keys.LeftControl) && Input.IsKeyUp(Keys.RightControl))
								{

									AnimationsTypes.cursorTarget.rotation += 90;
									if (AnimationsTypes.cursorTarget.rotation > 359)
									{
										AnimationsTypes.cursorTarget.rotation = 0;
									}
									if (Input.KeyPressed(Keys.OemPeriod))
									{
										AnimationsTypes.cursorTarget.rotation = 0;
										AnimationsTypes.cursorTarget.collWidth = AnimationsTypes.cursorTarget.width;
										AnimationsTypes.cursorTarget.collHeight = AnimationsTypes.cursorTarget.height;
									}
									var colw = AnimationsTypes.cursorTarget.collWidth;
									AnimationsTypes.cursorTarget.collWidth = AnimationsTypes.cursorTarget.collHeight;
									AnimationsTypes.cursorTarget.collHeight = colw;
								}
								else if (Input.KeyPressed(Keys.X))
								{
									if (AnimationsTypes.cursorTarget.saveVariables)
									{
										AnimationsTypes.cursorTarget.saveVariables = false;
									}
									else
									{
										AnimationsTypes.cursorTarget.saveVariables = true;
									}
								}
								else if (Input.IsKeyDown(Keys.A))
								{
									if (Input.KeyPressed(Keys.Up))
									{
										AnimationsTypes.cursorTarget.center.Y -= 1;
									}
									if (Input.KeyPressed(Keys.Down))
									{
										AnimationsTypes.cursorTarget.center.Y += 1;
									}
									if (Input.KeyPressed(Keys.Left))
									{
										AnimationsTypes.cursorTarget.center.X -= 1;
									}
									if (Input.KeyPressed(Keys.Right))
									{
										AnimationsTypes.cursorTarget.center.X += 1;
									}
								}
								else if (Input.IsKeyDown(Keys.Y))
								{
									if (Input.KeyPressed(Keys.Up))
									{
										AnimationsTypes.cursorTarget.additionalZdepth += 1;
									}
									if (Input.KeyPressed(Keys.Down))
									{
										AnimationsTypes.cursorTarget.additionalZdepth -= 1;
									}
									if (Input.KeyPressed(Keys.Left))
									{
										AnimationsTypes.cursorTarget.additionalZdepth -= 10;
									}
									if (Input.KeyPressed(Keys.Right))
									{
										AnimationsTypes.cursorTarget.additionalZdepth += 10;
									}
									if (Input.KeyPressed(Keys.OemPeriod))
									{
										AnimationsTypes.cursorTarget.additionalZdepth = 0;
									}
								}
								else if (Input.IsKeyDown(Keys.I))
								{
									int add = 1;
									if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
									{
										add = 5;
									}
									if (Input.KeyPressed(Keys.Up))
									{
										AnimationsTypes.cursorTarget.dim += add;
									}
									if (Input.KeyPressed(Keys.Down))
									{
										AnimationsTypes.cursorTarget.dim -= add;
									}
									if (AnimationsTypes.cursorTarget.dim < 0)
									{
										AnimationsTypes.cursorTarget.dim = 255;
									}
									if (AnimationsTypes.cursorTarget.dim > 255)
									{
										AnimationsTypes.cursorTarget.dim = 0;
									}
									if (Input.KeyPressed(Keys.OemPeriod))
									{
										AnimationsTypes.cursorTarget.dim = 0;
									}
								}
								else if (Input.IsKeyDown(Keys.M))
								{
									int add = 1;
									if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
									{
										add = 5;
									}
									if (Input.KeyPressed(Keys.Up))
									{
										AnimationsTypes.cursorTarget.opacity += add;
									}
									if (Input.KeyPressed(Keys.Down))
									{
										AnimationsTypes.cursorTarget.opacity -= add;
									}
									if (AnimationsTypes.cursorTarget.opacity < 0)
									{
										AnimationsTypes.cursorTarget.opacity = 255;
									}
									if (AnimationsTypes.cursorTarget.opacity > 255)
									{
										AnimationsTypes.cursorTarget.opacity = 0;
									}
									if (Input.KeyPressed(Keys.OemPeriod))
									{
										AnimationsTypes.cursorTarget.opacity = 255;
									}
								}
								else if (Input.KeyPressed(Keys.V))
								{
									if (AnimationsTypes.cursorTarget.flipVertically)
									{
										AnimationsTypes.cursorTarget.flipVertically = false;
									}
									else
									{
										AnimationsTypes.cursorTarget.flipVertically = true;
									}
								}
								else if (Input.KeyPressed(Keys.H))
								{
									if (AnimationsTypes.cursorTarget.flipHorizontally)
									{
										AnimationsTypes.cursorTarget.flipHorizontally = false;
									}
									else
									{
										AnimationsTypes.cursorTarget.flipHorizontally = true;
									}
								}
								else if (Input.KeyPressed(Keys.K))
								{
									if (AnimationsTypes.cursorTarget.flickerPercent < 100)
									{
										AnimationsTypes.cursorTarget.flickerPercent += 5;
									}
									else
									{
										AnimationsTypes.cursorTarget.flickerPercent = 0;
									}
									if (Input.KeyPressed(Keys.OemPeriod))
									{
										AnimationsTypes.cursorTarget.flickerPercent = 0;
									}
								}
								else if (Input.KeyPressed(Keys.B))
								{
									if (AnimationsTypes.cursorTarget.collidable)
									{
										AnimationsTypes.cursorTarget.collidable = false;
									}
									else
									{
										AnimationsTypes.cursorTarget.collidable = true;
									}
								}
								else if (Input.KeyPressed(Keys.E))
								{
									if (AnimationsTypes.cursorTarget.doesRotate)
									{
										AnimationsTypes.cursorTarget.doesRotate = false;
									}
									else
									{
										AnimationsTypes.cursorTarget.doesRotate = true;
									}
								}
								else if (Input.IsKeyDown(Keys.F))
								{
									int add = 1;
									if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
									{
										add = 5;
									}
									if (Input.KeyPressed(Keys.Up) || Input.MouseScrollUp)
									{
										AnimationsTypes.cursorTarget.fps += add;
									}
									if (Input.KeyPressed(Keys.Down) || Input.MouseScrollDown)
									{
										if (AnimationsTypes.cursorTarget.fps > 0)
										{
											AnimationsTypes.cursorTarget.fps -= add;
										}
									}
									if (Input.KeyPressed(Keys.OemPeriod))
									{
										AnimationsTypes.cursorTarget.fps = 6;
									}
								}

								else if (Input.KeyPressed(Keys.G))
								{
									if (AnimationsTypes.cursorTarget.pingPong)
									{
										AnimationsTypes.cursorTarget.pingPong = false;
									}
									else
									{
										AnimationsTypes.cursorTarget.pingPong = true;
									}
								}
								else if (Input.IsKeyDown(Keys.N))
								{
									if (Input.IsKeyDown(Keys.N))
									{
										if (Input.KeyPressed(Keys.Up))
										{
											AnimationsTypes.cursorTarget.rotationSpeed += 0.01f;
										}
										if (Input.KeyPressed(Keys.Down) && AnimationsTypes.cursorTarget.rotationSpeed > 0)
										{
											AnimationsTypes.cursorTarget.rotationSpeed -= 0.01f;
										}
									}
									else
									{
										if (Input.KeyPressed(Keys.Up))
										{
											AnimationsTypes.cursorTarget.rotationSpeed += 0.1f;
										}
										if (Input.KeyPressed(Keys.Down) && AnimationsTypes.cursorTarget.rotationSpeed > 0)
										{
											AnimationsTypes.cursorTarget.rotationSpeed -= 0.1f;
										}
									}
									if (AnimationsTypes.cursorTarget.rotationSpeed > 359)
									{
										AnimationsTypes.cursorTarget.rotationSpeed = 0;
									}
									if (Input.KeyPressed(Keys.OemPeriod))
									{
										AnimationsTypes.cursorTarget.rotationSpeed = 0;
									}
								}
								else if (Input.KeyPressed(Keys.Z))
								{
									if (AnimationsTypes.cursorTarget.startRandom == false)
									{
										AnimationsTypes.cursorTarget.startRandom = true;
									}
									else
									{
										AnimationsTypes.cursorTarget.startRandom = false;
									}
								}
								else if (Input.IsKeyDown(Keys.O))
								{
									if (Input.KeyPressed(Keys.Right))
									{
										AnimationsTypes.cursorTarget.offset.X += 4;
									}
									if (Input.KeyPressed(Keys.Left))
									{
										AnimationsTypes.cursorTarget.offset.X -= 4;
									}
									if (Input.KeyPressed(Keys.Up))
									{
										AnimationsTypes.cursorTarget.offset.Y -= 4;
									}
									if (Input.KeyPressed(Keys.Down))
									{
										AnimationsTypes.cursorTarget.offset.Y += 4;
									}
									if (Input.KeyPressed(Keys.OemPeriod))
									{
										AnimationsTypes.cursorTarget.offset = Point.Zero;
									}
								}
								else if (Input.IsKeyDown(Keys.T))
								{
									if (Input.KeyPressed(Keys.Up) && AnimationsTypes.cursorTarget.startFrame < AnimationsTypes.cursorTarget.totalFrames)
									{
										AnimationsTypes.cursorTarget.startFrame += 1;
									}
									if (Input.KeyPressed(Keys.Down) && AnimationsTypes.cursorTarget.startFrame > 0)
									{
										AnimationsTypes.cursorTarget.startFrame -= 1;
									}
									if (Input.KeyPressed(Keys.OemPeriod))
									{
										AnimationsTypes.cursorTarget.startFrame = 0;
									}
								}
							}
								
							// A left click with nothing selected places tiles: the whole paste
							// buffer if it holds tiles, otherwise one copy of the cursor template.
							if (Input.MouseLeftButtonPressed)
							{
								// Resets the sub-selection together with the selection so no stale
								// sub-index is left over.
								Game1.selectedIndexes.Clear();
								Game1.subSelectedIndex = -1;
								
								if (Game1.pasteAnimTiles.Count > 0)
								{

									//  /---------------------------------\  //
									// |<=====        PASTE        =====>| //
									//  \---------------------------------/  //

									foreach (AnimTile atp in Game1.pasteAnimTiles)
									{
										AnimTile at = new AnimTile();
										at.collidable = atp.collidable;
										at.doesRotate = atp.doesRotate;
										at.flickerPercent = atp.flickerPercent;
										at.flipHorizontally = atp.flipHorizontally;
										at.flipVertically = atp.flipVertically;
										at.fps = atp.fps;
										at.startFrame = atp.startFrame;
										at.frameOrder = atp.frameOrder;
										at.height = atp.height;
										at.name = atp.name;
										at.offset = atp.offset;
										at.pingPong = atp.pingPong;
										at.rotation = atp.rotation;
										at.rotationSpeed = atp.rotationSpeed;
										at.sprite = atp.sprite;
										at.totalFrames = atp.totalFrames;
										at.width = atp.width;
										at.name = atp.name;
										at.collWidth = atp.collWidth;
										at.collHeight = atp.collHeight;
										at.startRandom = atp.startRandom;
										at.dim = atp.dim;
										at.opacity = atp.opacity;
										at.scale = atp.scale;
										at.scaleY = atp.scaleY;
										at.center = atp.center;
										at.additionalZdepth = atp.additionalZdepth;
										at.saveVariables = atp.saveVariables;
										at.saveToMap = atp.saveToMap;

										// The stored offset is added to the mouse position.
										// Example: mouse (401, 299) plus offset (48, 20) gives
										// (449, 319), which the 4-unit snap turns into (448, 316).
										int wpx = (int)mouseWorldPosition().X + (int)atp.position.X;
										int wpy = (int)mouseWorldPosition().Y + (int)atp.position.Y;
										// Shift snaps to the 64-unit grid first; the 4-unit snap
										// afterwards leaves those values unchanged.
										if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
										{
											wpx = wpx / 64 * 64;
											wpy = wpy / 64 * 64;
										}
										wpx = wpx / 4 * 4;
										wpy = wpy / 4 * 4;

										at.position.X = wpx;
										at.position.Y = wpy;
										// Depth is derived from the snapped Y plus four times
										// center.Y. Example: Y 316 and center.Y 12 give zDepth
										// 364.
										at.zDepth = wpy + at.center.Y * 4;

										// Appending to the end leaves the indices of existing
										// tiles unchanged.
										Game1.CurrentLevel.Animations.Add(at);
									}
								}
								else
								{
									//  /---------------------------------\  //
									// |<=====        CURSOR       =====>| //
									//  \---------------------------------/  //

									AnimTile at2 = new AnimTile();
									at2.collidable = AnimationsTypes.cursorTarget.collidable;
									at2.doesRotate = AnimationsTypes.cursorTarget.doesRotate;
									at2.flickerPercent = AnimationsTypes.cursorTarget.flickerPercent;
									at2.flipHorizontally = AnimationsTypes.cursorTarget.flipHorizontally;
									at2.flipVertically = AnimationsTypes.cursorTarget.flipVertically;
									at2.fps = AnimationsTypes.cursorTarget.fps;
									at2.startFrame = AnimationsTypes.cursorTarget.startFrame;
									at2.frameOrder = AnimationsTypes.cursorTarget.frameOrder;
									at2.height = AnimationsTypes.cursorTarget.height;
									at2.name = AnimationsTypes.cursorTarget.name;
									at2.offset = AnimationsTypes.cursorTarget.offset;
									at2.pingPong = AnimationsTypes.cursorTarget.pingPong;
									at2.rotation = AnimationsTypes.cursorTarget.rotation;
									at2.rotationSpeed = AnimationsTypes.cursorTarget.rotationSpeed;
									at2.sprite = AnimationsTypes.cursorTarget.sprite;
									at2.totalFrames = AnimationsTypes.cursorTarget.totalFrames;
									at2.width = AnimationsTypes.cursorTarget.width;
									at2.collWidth = AnimationsTypes.cursorTarget.collWidth;
									at2.collHeight = AnimationsTypes.cursorTarget.collHeight;
									at2.startRandom = AnimationsTypes.cursorTarget.startRandom;
									at2.dim = AnimationsTypes.cursorTarget.dim;
									at2.opacity = AnimationsTypes.cursorTarget.opacity;
									at2.scale = AnimationsTypes.cursorTarget.scale;
									at2.scaleY = AnimationsTypes.cursorTarget.scaleY;
									at2.center = AnimationsTypes.cursorTarget.center;
									at2.additionalZdepth = AnimationsTypes.cursorTarget.additionalZdepth;
									at2.saveVariables = AnimationsTypes.cursorTarget.saveVariables;
									at2.saveToMap = AnimationsTypes.cursorTarget.saveToMap;

									// Same snapping as for pasted tiles: the 64-unit grid with
									// Shift, then the 4-unit grid.
									int wpx = (int)mouseWorldPosition().X;
									int wpy = (int)mouseWorldPosition().Y;
									if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
									{
										wpx = wpx / 64 * 64;
										wpy = wpy / 64 * 64;
									}
									wpx = wpx / 4 * 4;
									wpy = wpy / 4 * 4;

									at2.position.X = wpx;
									at2.position.Y = wpy;
									// zDepth follows the same formula as pasted tiles: snapped Y
									// plus four times center.Y.
									at2.zDepth = wpy + AnimationsTypes.cursorTarget.center.Y * 4;

									Game1.CurrentLevel.Animations.Add(at2);
								}
							}
						}

						//  /---------------------------------\  //
						// |<=====      MOUSE STUFF      =====>| //
						//  \---------------------------------/  //

						if (Input.MouseLeftButtonPressed)
						{
							Game1.selectedIndexes.Clear();
							Game1.subSelectedIndex = -1;
						}

						// A right press starts a selection at the world point under the mouse and
						// leaves sub-selection mode.
						if (Input.MouseRightButtonPressed)
						{
							selectingRectStart = mouseWorldPosition();
							Game1.subSelectedIndex = -1;

							// A held 3 key is handled by the picker branch above, so this code is
							// reached with 3 up and LeftAlt is what switches to the additive mode
							// that keeps the current selection and paste buffer.
							if (Input.IsKeyUp(Keys.D3) && Input.IsKeyUp(Keys.LeftAlt))
							{
								// Starting a fresh selection empties the paste buffer, so the
								// editor leaves paste mode.
								if (Game1.pasteAnimTiles.Count > 0)
								{
									Game1.pasteAnimTiles.Clear();
								}
								Game1.selectedIndexes.Clear();
								// On the press itself every tile whose bounds contain the press
								// point is selected; the release handler then works out the final
								// selection.
								for (int i = 0; i < Game1.CurrentLevel.Animations.Count; i++)
								{
									// Unrotated bounds are the position with four times the
									// sprite's width and height; a turned tile gets the rectangles
									// computed below.
									Rectangle r2 = new Rectangle((int)Game1.CurrentLevel.Animations[i].position.X, (int)Game1.CurrentLevel.Animations[i].position.Y, Game1.CurrentLevel.Animations[i].width * 4, Game1.CurrentLevel.Animations[i].height * 4);
									if (Game1.CurrentLevel.Animations[i].rotation == 90)
									{
										// For 90 degrees the box is moved around the center and
										// its sides swapped. Example: position (0, 0), width 16,
										// height 8, center (4, 4) gives (16, 16) - (4, 12) * 4 =
										// (0, -32), a box 32 wide and 64 tall.
										Vector2 newPos = Game1.CurrentLevel.Animations[i].position + Game1.CurrentLevel.Animations[i].center * 4 - new Vector2(Game1.CurrentLevel.Animations[i].height - Game1.CurrentLevel.Animations[i].center.Y, Game1.CurrentLevel.Animations[i].width - Game1.CurrentLevel.Animations[i].center.X) * 4;
										r2 = new Rectangle((int)newPos.X, (int)newPos.Y, Game1.CurrentLevel.Animations[i].height * 4, Game1.CurrentLevel.Animations[i].width * 4);
									}
									else if (Game1.CurrentLevel.Animations[i].rotation == 180)
									{
										Vector2 newPos = Game1.CurrentLevel.Animations[i].position + Game1.CurrentLevel.Animations[i].center * 4 - new Vector2(Game1.CurrentLevel.Animations[i].width - Game1.CurrentLevel.Animations[i].center.X, Game1.CurrentLevel.Animations[i].height - Game1.CurrentLevel.Animations[i].center.Y) * 4;
										r2 = new Rectangle((int)newPos.X, (int)newPos.Y, Game1.CurrentLevel.Animations[i].width * 4, Game1.CurrentLevel.Animations[i].height * 4);
									}
									else if (Game1.CurrentLevel.Animations[i].rotation == 270)
									{
										Vector2 newPos = Game1.CurrentLevel.Animations[i].position + Game1.CurrentLevel.Animations[i].center * 4 - new Vector2(Game1.CurrentLevel.Animations[i].height - (Game1.CurrentLevel.Animations[i].height - Game1.CurrentLevel.Animations[i].center.Y), Game1.CurrentLevel.Animations[i].width - (Game1.CurrentLevel.Animations[i].width - Game1.CurrentLevel.Animations[i].center.X)) * 4;
										r2 = new Rectangle((int)newPos.X, (int)newPos.Y, Game1.CurrentLevel.Animations[i].height * 4, Game1.CurrentLevel.Animations[i].width * 4);
									}
									// Uses the press point only; dragging is handled on release.
									if (r2.Contains((int)selectingRectStart.X, (int)selectingRectStart.Y))
									{
										Game1.selectedIndexes.Add(i);
									}
								}
							}
						}
						// On release the final selection is worked out from the rectangle between
						// the press point and the current mouse position.
						if (Input.MouseRightButtonReleased)
						{
							Vector2 mousePos = mouseWorldPosition();

							int x, y, w;
							int h = 0;

							x = (int)selectingRectStart.X;
							y = (int)selectingRectStart.Y;
							// Width and height may be negative when dragging up or left; the two
							// checks below turn them positive and move the corner.
							w = (int)(mousePos.X - selectingRectStart.X);
							h = (int)(mousePos.Y - selectingRectStart.Y);
							// Example: start X 100 and mouse X 60 give w -40, so w becomes 40 and
							// x becomes 60, and the rectangle spans 60 to 100.
							if (w < 0)
							{
								w *= -1;
								x -= w;
							}
							if (h < 0)
							{
								h *= -1;
								y -= h;
							}
							Rectangle selectingRectangle = new Rectangle(x, y, w, h);

							// Tracks the hit with the largest zDepth plus additionalZdepth.
							// Starting at 0 means a hit whose sum is 0 or less never becomes the
							// top pick, and if no hit exceeds 0 every hit stays selected.
							float highestDepth = 0;
							int highestDepthIndex = -1;
							// Without LeftAlt the selection is rebuilt from scratch.
							if (Input.IsKeyUp(Keys.D3) && Input.IsKeyUp(Keys.LeftAlt))
							{
								Game1.selectedIndexes.Clear();
								for (int i = 0; i < Game1.CurrentLevel.Animations.Count; i++)
								{
									Rectangle r2 = new Rectangle((int)Game1.CurrentLevel.Animations[i].position.X, (int)Game1.CurrentLevel.Animations[i].position.Y, Game1.CurrentLevel.Animations[i].width * 4, Game1.CurrentLevel.Animations[i].height * 4);
									if (Game1.CurrentLevel.Animations[i].rotation == 90)
									{
										Vector2 newPos = Game1.CurrentLevel.Animations[i].position + Game1.CurrentLevel.Animations[i].center * 4 - new Vector2(Game1.CurrentLevel.Animations[i].height - Game1.CurrentLevel.Animations[i].center.Y, Game1.CurrentLevel.Animations[i].width - Game1.CurrentLevel.Animations[i].center.X) * 4;
										r2 = new Rectangle((int)newPos.X, (int)newPos.Y, Game1.CurrentLevel.Animations[i].height * 4, Game1.CurrentLevel.Animations[i].width * 4);
									}
									else if (Game1.CurrentLevel.Animations[i].rotation == 180)
									{
										Vector2 newPos = Game1.CurrentLevel.Animations[i].position + Game1.CurrentLevel.Animations[i].center * 4 - new Vector2(Game1.CurrentLevel.Animations[i].width - Game1.CurrentLevel.Animations[i].center.X, Game1.CurrentLevel.Animations[i].height - Game1.CurrentLevel.Animations[i].center.Y) * 4;
										r2 = new Rectangle((int)newPos.X, (int)newPos.Y, Game1.CurrentLevel.Animations[i].width * 4, Game1.CurrentLevel.Animations[i].height * 4);
									}
									else if (Game1.CurrentLevel.Animations[i].rotation == 270)
									{
										Vector2 newPos = Game1.CurrentLevel.Animations[i].position + Game1.CurrentLevel.Animations[i].center * 4 - new Vector2(Game1.CurrentLevel.Animations[i].height - (Game1.CurrentLevel.Animations[i].height - Game1.CurrentLevel.Animations[i].center.Y), Game1.CurrentLevel.Animations[i].width - (Game1.CurrentLevel.Animations[i].width - Game1.CurrentLevel.Animations[i].center.X)) * 4;
										r2 = new Rectangle((int)newPos.X, (int)newPos.Y, Game1.CurrentLevel.Animations[i].height * 4, Game1.CurrentLevel.Animations[i].width * 4);
									}
									// A tile counts as hit when the drag rectangle contains or
									// overlaps it, or when the tile contains the press point. The
									// last test covers a plain click, whose rectangle may have no
									// width or height.
									if (selectingRectangle.Contains(r2) || selectingRectangle.Intersects(r2) || r2.Contains(selectingRectangle.X, selectingRectangle.Y))
									{
										Game1.selectedIndexes.Add(i);
										// A rectangle under 10 by 10 is treated as a click, which
										// should pick only one of the overlapping tiles.
										if (selectingRectangle.Width < 10 && selectingRectangle.Height < 10)
										{
											// Prefers the tile drawn in front, comparing zDepth
											// plus additionalZdepth.
											if (Game1.CurrentLevel.Animations[i].zDepth + Game1.CurrentLevel.Animations[i].additionalZdepth > highestDepth)
											{
												highestDepth = Game1.CurrentLevel.Animations[i].zDepth + Game1.CurrentLevel.Animations[i].additionalZdepth;
												highestDepthIndex = i;
											}
										}
									}
								}
								//Used if both on top of each other
								if (highestDepthIndex != -1)
								{
									// For a click that hit several stacked tiles, only the
									// frontmost stays selected.
									Game1.selectedIndexes.Clear();
									Game1.selectedIndexes.Add(highestDepthIndex);
								}
							}
							else
							{
								// With LeftAlt held, a drag toggles each tile it touches in or out
								// of the existing selection, and a click toggles only the
								// frontmost tile.
								for (int i = 0; i < Game1.CurrentLevel.Animations.Count; i++)
								{
									Rectangle r2 = new Rectangle((int)Game1.CurrentLevel.Animations[i].position.X, (int)Game1.CurrentLevel.Animations[i].position.Y, Game1.CurrentLevel.Animations[i].width * 4, Game1.CurrentLevel.Animations[i].height * 4);
									if (Game1.CurrentLevel.Animations[i].rotation == 90)
									{
										Vector2 newPos = Game1.CurrentLevel.Animations[i].position + Game1.CurrentLevel.Animations[i].center * 4 - new Vector2(Game1.CurrentLevel.Animations[i].height - Game1.CurrentLevel.Animations[i].center.Y, Game1.CurrentLevel.Animations[i].width - Game1.CurrentLevel.Animations[i].center.X) * 4;
										r2 = new Rectangle((int)newPos.X, (int)newPos.Y, Game1.CurrentLevel.Animations[i].height * 4, Game1.CurrentLevel.Animations[i].width * 4);
									}
									else if (Game1.CurrentLevel.Animations[i].rotation == 180)
									{
										Vector2 newPos = Game1.CurrentLevel.Animations[i].position + Game1.CurrentLevel.Animations[i].center * 4 - new Vector2(Game1.CurrentLevel.Animations[i].width - Game1.CurrentLevel.Animations[i].center.X, Game1.CurrentLevel.Animations[i].height - Game1.CurrentLevel.Animations[i].center.Y) * 4;
										r2 = new Rectangle((int)newPos.X, (int)newPos.Y, Game1.CurrentLevel.Animations[i].width * 4, Game1.CurrentLevel.Animations[i].height * 4);
									}
									else if (Game1.CurrentLevel.Animations[i].rotation == 270)
									{
										Vector2 newPos = Game1.CurrentLevel.Animations[i].position + Game1.CurrentLevel.Animations[i].center * 4 - new Vector2(Game1.CurrentLevel.Animations[i].height - (Game1.CurrentLevel.Animations[i].height - Game1.CurrentLevel.Animations[i].center.Y), Game1.CurrentLevel.Animations[i].width - (Game1.CurrentLevel.Animations[i].width - Game1.CurrentLevel.Animations[i].center.X)) * 4;
										r2 = new Rectangle((int)newPos.X, (int)newPos.Y, Game1.CurrentLevel.Animations[i].height * 4, Game1.CurrentLevel.Animations[i].width * 4);
									}
									if (selectingRectangle.Contains(r2) || selectingRectangle.Intersects(r2) || r2.Contains(selectingRectangle.X, selectingRectangle.Y))
									{
										// Click-sized rectangles only record the frontmost hit
										// here; the toggle happens once after the loop.
										if (selectingRectangle.Width < 10 && selectingRectangle.Height < 10)
										{
											if (Game1.CurrentLevel.Animations[i].zDepth + Game1.CurrentLevel.Animations[i].additionalZdepth > highestDepth)
											{
												highestDepth = Game1.CurrentLevel.Animations[i].zDepth + Game1.CurrentLevel.Animations[i].additionalZdepth;
												highestDepthIndex = i;
											}
										}
										else if (Game1.selectedIndexes.Contains(i))
										{
											// A tile that was already selected is removed, so
											// dragging over it again unselects it.
											Game1.selectedIndexes.Remove(i);
										}
										else
										{
											Game1.selectedIndexes.Add(i);
										}
									}
								}
								// Toggles the frontmost tile of a click: removed if selected,
								// added if not.
								if (highestDepthIndex != -1)
								{
									if (Game1.selectedIndexes.Contains(highestDepthIndex))
									{
										Game1.selectedIndexes.Remove(highestDepthIndex);
									}
									else
									{
										Game1.selectedIndexes.Add(highestDepthIndex);
									}
								}
							}
							// LeftControl with exactly one tile selected adds every other tile
							// with the same name, selecting all instances of that template.
							if (Game1.selectedIndexes.Count == 1 && Input.IsKeyDown(Keys.LeftControl))
							{
								string selectedName = Game1.CurrentLevel.Animations[Game1.selectedIndexes[0]].name;
								for (int i = 0; i < Game1.CurrentLevel.Animations.Count; i++)
								{
									if (i != Game1.selectedIndexes[0] && Game1.CurrentLevel.Animations[i].name == selectedName)
									{
										Game1.selectedIndexes.Add(i);
									}
								}
							}
						}
						// S saves the map; the Space check keeps the camera's S key from saving
						// while panning.
						if (Input.IsKeyUp(Keys.Space) && Input.KeyPressed(Keys.S))
						{
							Save();
						}
					}
				}
				
			}

		}

		/// <summary>
		/// Draws the editor overlays on top of the scene in world coordinates; it changes no state
		/// and only reads the values Update leaves behind.
		/// </summary>
		public void Draw(SpriteBatch spriteBatch)
		{
			// Overlays are hidden while Game1.SHOWCOLL is -1, even with the editor on.
			if (debugging && Game1.SHOWCOLL != -1)
			{

				// While the right button is held, the selection rectangle is rebuilt each frame
				// with the same normalisation as on release.
				if (Input.MouseRightButtonDown)
				{
					Vector2 mousePos = mouseWorldPosition();

					int x, y, w;
					int h = 0;

					x = (int)selectingRectStart.X;
					y = (int)selectingRectStart.Y;
					w = (int)(mousePos.X - selectingRectStart.X);
					h = (int)(mousePos.Y - selectingRectStart.Y);
					if (w < 0)
					{
						w *= -1;
						x -= w;
					}
					if (h < 0)
					{
						h *= -1;
						y -= h;
					}
					Rectangle selectingRectangle = new Rectangle(x, y, w, h);
					// The rectangle is drawn in half-transparent red, and the square is drawn at 8
					// by 8 around the rectangle's centre with origin (4, 4) so it sits centred
					// there.
					spriteBatch.Draw(Game1.square, new Vector2(x, y), selectingRectangle, new Color(255, 0, 0) * 0.5f, 0, Vector2.Zero, 1, SpriteEffects.None, 5999);
					spriteBatch.Draw(Game1.square, new Vector2(x + selectingRectangle.Width /2, y + selectingRectangle.Height /2), new Rectangle(0, 0, 8, 8), new Color(255, 255, 255), 0, new Vector2(4,4), 1, SpriteEffects.None, 5999.1f);
				}
				if (debugging)
				{

					//Cursor Target position drawing
					Vector2 targetPos = mouseWorldPosition();
					// The cursor mark uses the same 4-unit snap, and 64-unit snap with Shift, as
					// placement, so it shows where a click would put a tile.
					targetPos.X = (int)(targetPos.X/4)*4;
					targetPos.Y = (int)(targetPos.Y/4)*4;
					int px = (int)(targetPos.X);
					int py = (int)(targetPos.Y);
					if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
					{
						px = px / 64 * 64;
						py = py / 64 * 64;
						targetPos.X = px;
						targetPos.Y = py;
					}
					// Two thin bars, 4 by 20 and 20 by 4, form an L-shaped mark at the snapped
					// point.
					spriteBatch.Draw(Game1.square, targetPos, new Rectangle(0, 0, 4, 20), Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 5999.1f);
					spriteBatch.Draw(Game1.square, targetPos, new Rectangle(0, 0, 20, 4), Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 5999.2f);
					// The template's name label above the cursor appears only when neither a
					// selection nor a paste buffer is active.
					if (Game1.selectedIndexes.Count == 0 && Game1.pasteAnimTiles.Count == 0)
					{
						// The label's black backing is sized from the measured text width plus 10
						// pixels.
						spriteBatch.Draw(Game1.square, targetPos - new Vector2(0, 30), new Rectangle(0, 0, (int)Game1.font0b.MeasureString(AnimationsTypes.cursorTarget.name).X + 10, 20), new Color(0, 0, 0, 200), 0, Vector2.Zero, 1, SpriteEffects.None, 5999.4f);
						if (Game1.pasteAnimTiles.Count == 0)
						{
							spriteBatch.DrawString(Game1.font0b, AnimationsTypes.cursorTarget.name, targetPos - new Vector2(-5, 27), Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 5999.5f);
						}
					}
					// When Game1.debugTarget is set, the snapped cursor's offset from it is shown
					// at half size near the top left of the view.
					if (Game1.debugTarget != Vector2.Zero)
					{
						spriteBatch.DrawString(Game1.font0b, "trgtOsX: " + (targetPos.X - Game1.debugTarget.X).ToString() + "\ntrgtOsY: " + (targetPos.Y - Game1.debugTarget.Y).ToString(), new Vector2((int)Game1.Camera.Center.X - 610, (int)Game1.Camera.Center.Y - 225), Color.White, 0, Vector2.Zero, 0.5f, SpriteEffects.None, 5999.5f);
					}
				}

				if (debugging)
				{
					// Panel column, 465 pixels right of the camera centre; every line of the panel
					// below is placed relative to the camera centre so it stays fixed on screen.
					int dr = 465;
					spriteBatch.Draw(Game1.square, new Vector2((int)Game1.Camera.Center.X + dr - 15, (int)Game1.Camera.Center.Y - 355), new Rectangle(0, 0, 190, 700), new Color(0, 0, 0, 230), 0, Vector2.Zero, 1, SpriteEffects.None, 100.4f);
					AnimTile at = new AnimTile();
					// Chooses the tile the panel describes: the single selected tile, the cursor
					// template when nothing is selected, the sub-selected tile, the first buffered
					// tile, or the first selected tile, in that order.
					if (Game1.selectedIndexes.Count == 1)
					{
						at = Game1.CurrentLevel.Animations[Game1.selectedIndexes[0]];
					}
					else if (Game1.selectedIndexes.Count == 0)
					{
						at = AnimationsTypes.cursorTarget;
					}
					else if (Game1.subSelectedIndex != -1)
					{
						at = Game1.CurrentLevel.Animations[Game1.selectedIndexes[Game1.subSelectedIndex]];
					}
					else if (Game1.pasteAnimTiles.Count > 0)
					{
						at = Game1.pasteAnimTiles[0];
					}
					else if (Game1.selectedIndexes.Count > 0)
					{
						at = Game1.CurrentLevel.Animations[Game1.selectedIndexes[0]];
					}
					// The header is right-aligned by subtracting the measured text width from a
					// fixed edge; the group name comes from scrollCol, the browsing group, even
					// when the panel shows a placed tile.
					spriteBatch.DrawString(Game1.font0b, AnimationsTypes.groupnames[Game1.animEditor.scrollCol] + " : " + at.name, new Vector2((int)Game1.Camera.Center.X + 625 - Game1.font0b.MeasureString(AnimationsTypes.groupnames[Game1.animEditor.scrollCol] + " : " + at.name).X * 1, (int)Game1.Camera.Center.Y - 347), Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 100.5f);
					spriteBatch.DrawString(Game1.font0b, "x: " + at.position.X.ToString() + "  y: " + at.position.Y.ToString(), new Vector2((int)Game1.Camera.Center.X + dr, (int)Game1.Camera.Center.Y - 325), Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 100.5f);
					spriteBatch.DrawString(Game1.font0b, "A = center: \n x: " + at.center.X.ToString() + "  y: " + at.center.Y.ToString(), new Vector2((int)Game1.Camera.Center.X + dr, (int)Game1.Camera.Center.Y - 295), Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 100.5f);
					spriteBatch.DrawString(Game1.font0b, "W = offset: \n x: " + at.offset.X.ToString() + "  y: " + at.offset.Y.ToString(), new Vector2((int)Game1.Camera.Center.X + dr, (int)Game1.Camera.Center.Y - 250), Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 100.5f);
					spriteBatch.DrawString(Game1.font0b, "Q = collision: \n w: " + at.collWidth.ToString() + "  y: " + at.collHeight.ToString(), new Vector2((int)Game1.Camera.Center.X + dr, (int)Game1.Camera.Center.Y - 210), Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 100.5f);
					spriteBatch.DrawString(Game1.font0b, "zDepth: " + at.zDepth.ToString(), new Vector2((int)Game1.Camera.Center.X + dr, (int)Game1.Camera.Center.Y - 165), Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 100.5f);
					spriteBatch.DrawString(Game1.font0b, "Y = addZd: " + at.additionalZdepth.ToString(), new Vector2((int)Game1.Camera.Center.X + dr, (int)Game1.Camera.Center.Y - 140), Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 100.5f);
					spriteBatch.DrawString(Game1.font0b, "O = zflipAd: " + at.zflipAddition.ToString(), new Vector2((int)Game1.Camera.Center.X + dr, (int)Game1.Camera.Center.Y - 115), Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 100.5f);
					// Shifts the lower half of the panel down 20 pixels; each line there adds it
					// to its own offset.
					int yadd = 20;
					spriteBatch.DrawString(Game1.font0b, "B = collide:  " + at.collidable.ToString(), new Vector2((int)Game1.Camera.Center.X + dr, (int)Game1.Camera.Center.Y - 100 + yadd), Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 100.5f);
					spriteBatch.DrawString(Game1.font0b, "H = flipHor:  " + at.flipHorizontally.ToString(), new Vector2((int)Game1.Camera.Center.X + dr, (int)Game1.Camera.Center.Y - 75 + yadd), Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 100.5f);
					spriteBatch.DrawString(Game1.font0b, "V = flipVer:  " + at.flipVertically.ToString(), new Vector2((int)Game1.Camera.Center.X + dr, (int)Game1.Camera.Center.Y - 50 + yadd), Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 100.5f);
					spriteBatch.DrawString(Game1.font0b, "F = fps:  " + at.fps.ToString(), new Vector2((int)Game1.Camera.Center.X + dr, (int)Game1.Camera.Center.Y - 25 + yadd), Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 100.5f);
					spriteBatch.DrawString(Game1.font0b, "T = startF:  " + at.startFrame.ToString(), new Vector2((int)Game1.Camera.Center.X + dr, (int)Game1.Camera.Center.Y + yadd), Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 100.5f);
					spriteBatch.DrawString(Game1.font0b, "Z = strtRnd:  " + at.startRandom.ToString(), new Vector2((int)Game1.Camera.Center.X + dr, (int)Game1.Camera.Center.Y + 25 + yadd), Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 100.5f);
					spriteBatch.DrawString(Game1.font0b, "G = pngPng:  " + at.pingPong.ToString(), new Vector2((int)Game1.Camera.Center.X + dr, (int)Game1.Camera.Center.Y + 50 + yadd), Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 100.5f);
					spriteBatch.DrawString(Game1.font0b, "R = rot:  " + at.rotation.ToString(), new Vector2((int)Game1.Camera.Center.X + dr, (int)Game1.Camera.Center.Y + 75 + yadd), Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 100.5f);
					spriteBatch.DrawString(Game1.font0b, "N = rotSpeed:  " + at.rotationSpeed.ToString(), new Vector2((int)Game1.Camera.Center.X + dr, (int)Game1.Camera.Center.Y + 100 + yadd), Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 100.5f);
					spriteBatch.DrawString(Game1.font0b, "E = doesRot:  " + at.doesRotate.ToString(), new Vector2((int)Game1.Camera.Center.X + dr, (int)Game1.Camera.Center.Y + 125 + yadd), Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 100.5f);
					spriteBatch.DrawString(Game1.font0b, "I = dim:  " + at.dim.ToString(), new Vector2((int)Game1.Camera.Center.X + dr, (int)Game1.Camera.Center.Y + 150 + yadd), Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 100.5f);
					spriteBatch.DrawString(Game1.font0b, "M = opacity:  " + at.opacity.ToString(), new Vector2((int)Game1.Camera.Center.X + dr, (int)Game1.Camera.Center.Y + 175 + yadd), Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 100.5f);
					spriteBatch.DrawString(Game1.font0b, "K = flick %:  " + at.flickerPercent.ToString(), new Vector2((int)Game1.Camera.Center.X + dr, (int)Game1.Camera.Center.Y + 200 + yadd), Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 100.5f);
					spriteBatch.DrawString(Game1.font0b, "P = scale: \n " + at.scale.ToString() + ", " + at.scaleY.ToString(), new Vector2((int)Game1.Camera.Center.X + dr, (int)Game1.Camera.Center.Y + 225 + yadd), Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 100.5f);
					// Each label starts with the key that edits that property in Update, so the
					// panel doubles as a key guide.
					spriteBatch.DrawString(Game1.font0b, "X = saveVariables:  \n " + at.saveVariables.ToString().ToUpper(), new Vector2((int)Game1.Camera.Center.X + dr, (int)Game1.Camera.Center.Y + 275 + yadd), Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 100.5f);
				}
			}
		}

		/// <summary>
		/// Writes the level's placed tiles back into its Tiled map file under Maps, replacing the
		/// contents of the map's first object group named Animations.
		/// </summary>
		public void Save()
		{
			string newName = Game1.CurrentLevel.Name;
			string fileName = Game1.CurrentLevel.Name;
			// Appends the .tmx extension when the level name lacks it; the file is loaded and
			// saved under the same name.
			if (!newName.Contains(".tmx"))
			{
				newName += ".tmx";
			}
			if (!fileName.Contains(".tmx"))
			{
				fileName += ".tmx";
			}
			// A level name that is empty ends up as just ".tmx", and in that case nothing is
			// loaded or saved.
			if (newName != "" && newName != ".tmx")
			{

				XmlDocument xDoc = new XmlDocument();
				// Loads the existing map so layers other than the Animations group are kept as
				// they are.
				xDoc.Load("Maps/" + fileName);
				// ChildNodes[1] is taken as the map's root element, which relies on the file
				// starting with one node, such as an XML declaration, before the root.
				for (int i = 0; i < xDoc.ChildNodes[1].ChildNodes.Count; i++)
				{
					// The group's first attribute has to hold its name for this match to work.
					if (xDoc.ChildNodes[1].ChildNodes[i].Name == "objectgroup" && xDoc.ChildNodes[1].ChildNodes[i].Attributes[0].Value == "Animations")
					{
						// Removes every existing child of the group, so the rewritten group holds
						// only the tiles saved below.
						while (xDoc.ChildNodes[1].ChildNodes[i].FirstChild != null)
						{
							xDoc.ChildNodes[1].ChildNodes[i].RemoveChild(xDoc.ChildNodes[1].ChildNodes[i].FirstChild);
						}
						// Tiles are written in list order; a tile with saveToMap false is left
						// out, with one exception below.
						foreach (AnimTile at in Game1.CurrentLevel.Animations)
						{
							if (at.saveToMap)
							{
								XmlElement animation = xDoc.CreateElement("object");
								XmlAttribute name = xDoc.CreateAttribute("name");
								XmlAttribute x = xDoc.CreateAttribute("x");
								XmlAttribute y = xDoc.CreateAttribute("y");
								XmlAttribute width = xDoc.CreateAttribute("width");
								XmlAttribute height = xDoc.CreateAttribute("height");

								name.Value = at.name;
								// Positions are written divided by 4, going from world units to
								// map units. Example: a world X of 256 is saved as 64.
								x.Value = (at.position.X / 2 * 2 / 4).ToString();
								y.Value = (at.position.Y / 2 * 2 / 4).ToString();
								width.Value = at.width.ToString();
								height.Value = at.height.ToString();

								animation.Attributes.Append(name);
								animation.Attributes.Append(x);
								animation.Attributes.Append(y);
								animation.Attributes.Append(width);
								animation.Attributes.Append(height);

								// Without saveVariables only name, position and size are written,
								// and the tile's other settings are not stored in the map.
								if (at.saveVariables)
								{
									XmlElement properties = xDoc.CreateElement("properties");
									// collidable, fps, offsets, zDepth, collision size, center and
									// saveVariables are written every time; the other properties
									// only when they differ from the value tested, such as scale
									// 4, opacity 1 or dim 0.
									properties.AppendChild(createObjectProperty(xDoc, "collidable", at.collidable.ToString()));
									if (at.doesRotate)
									{
										properties.AppendChild(createObjectProperty(xDoc, "doesRotate", at.doesRotate.ToString()));
									}
									if (at.flickerPercent != 0)
									{
										properties.AppendChild(createObjectProperty(xDoc, "flickerPercent", at.flickerPercent.ToString()));
									}
									if (at.flipHorizontally)
									{
										properties.AppendChild(createObjectProperty(xDoc, "flipHorizontally", at.flipHorizontally.ToString()));
									}
									if (at.flipVertically)
									{
										properties.AppendChild(createObjectProperty(xDoc, "flipVertically", at.flipVertically.ToString()));
									}

									properties.AppendChild(createObjectProperty(xDoc, "fps", at.fps.ToString()));

									if (at.startFrame != 0)
									{
										properties.AppendChild(createObjectProperty(xDoc, "startFrame", at.startFrame.ToString()));
									}
									if (at.startRandom)
									{
										properties.AppendChild(createObjectProperty(xDoc, "startRandom", at.startRandom.ToString()));
									}
									properties.AppendChild(createObjectProperty(xDoc, "offsetX", (at.offset.X / 1).ToString()));
									properties.AppendChild(createObjectProperty(xDoc, "offsetY", (at.offset.Y / 1).ToString()));

									if (at.pingPong)
									{
										properties.AppendChild(createObjectProperty(xDoc, "pingPong", at.pingPong.ToString()));
									}
									if (at.rotation != 0)
									{
										properties.AppendChild(createObjectProperty(xDoc, "rotation", at.rotation.ToString()));
									}
									if (at.rotationSpeed != 0)
									{
										properties.AppendChild(createObjectProperty(xDoc, "rotationSpeed", at.rotationSpeed.ToString()));
									}
									if (at.totalFrames != 0)
									{
										properties.AppendChild(createObjectProperty(xDoc, "totalFrames", at.totalFrames.ToString()));
									}
									// frameOrder is written as a comma-separated list, and only
									// when it holds more than one entry.
									if (at.frameOrder.Length > 1)
									{
										properties.AppendChild(createObjectProperty(xDoc, "frameOrder", String.Join(",", at.frameOrder)));
									}

									// Unlike SaveTile, the map entry keeps zDepth, since it
									// belongs to a placed tile.
									properties.AppendChild(createObjectProperty(xDoc, "zDepth", at.zDepth.ToString()));
									properties.AppendChild(createObjectProperty(xDoc, "collWidth", (at.collWidth / 1).ToString()));
									properties.AppendChild(createObjectProperty(xDoc, "collHeight", (at.collHeight / 1).ToString()));

									if (at.dim != 0)
									{
										properties.AppendChild(createObjectProperty(xDoc, "dim", at.dim.ToString()));
									}
									if (at.opacity != 1)
									{
										properties.AppendChild(createObjectProperty(xDoc, "opacity", at.opacity.ToString()));
									}
									if (at.additionalZdepth != 0)
									{
										properties.AppendChild(createObjectProperty(xDoc, "addzdepth", at.additionalZdepth.ToString()));
									}
									properties.AppendChild(createObjectProperty(xDoc, "centerX", at.center.X.ToString()));
									properties.AppendChild(createObjectProperty(xDoc, "centerY", at.center.Y.ToString()));
									if (at.scale != 4)
									{
										properties.AppendChild(createObjectProperty(xDoc, "scale", at.scale.ToString()));
									}
									if (at.scaleY != 4)
									{
										properties.AppendChild(createObjectProperty(xDoc, "scaleY", at.scaleY.ToString()));
									}
									if (at.zflipAddition != 0)
									{
										properties.AppendChild(createObjectProperty(xDoc, "zflipAddition", at.zflipAddition.ToString()));
									}
										// saveVariables is written into the list itself, which is
										// present only when the flag is true.
										properties.AppendChild(createObjectProperty(xDoc, "saveVariables", at.saveVariables.ToString()));


									animation.AppendChild(properties);
								}
								// The object element is attached to the group only after all its
								// attributes and properties are built.
								xDoc.ChildNodes[1].ChildNodes[i].AppendChild(animation);
							}
							else if (at.name == "Overworld/bigTreeTop-75x73x1")
							{
								// A tile with this name and saveToMap false is still written,
								// under the second name given here and with only name, position
								// and size.
								XmlElement animation = xDoc.CreateElement("object");
								XmlAttribute name = xDoc.CreateAttribute("name");
								XmlAttribute x = xDoc.CreateAttribute("x");
								XmlAttribute y = xDoc.CreateAttribute("y");
								XmlAttribute width = xDoc.CreateAttribute("width");
								XmlAttribute height = xDoc.CreateAttribute("height");

								name.Value = "Overworld/bigTree-75x90x1";
								x.Value = (at.position.X / 2 * 2 / 4).ToString();
								y.Value = (at.position.Y / 2 * 2 / 4).ToString();
								width.Value = at.width.ToString();
								height.Value = at.height.ToString();

								animation.Attributes.Append(name);
								animation.Attributes.Append(x);
								animation.Attributes.Append(y);
								animation.Attributes.Append(width);
								animation.Attributes.Append(height);
								xDoc.ChildNodes[1].ChildNodes[i].AppendChild(animation);
							}
						}
						// Only the first group named Animations is rewritten.
						break;
					}
				}
				// Writes over the loaded file, because newName and fileName hold the same value.
				xDoc.Save("Maps/" + newName);
				// Stores the name with its extension so later saves find the same file.
				Game1.CurrentLevel.Name = newName;
			}
		}

		/// <summary>
		/// Stores one tile's settings as a template entry in Maps/AnimationTypes.xml, replacing an
		/// entry of the same name.
		/// </summary>
		private void SaveTile(AnimTile at)
		{
			XmlDocument xDoc = new XmlDocument();
			// The template file is read from and written back to the same path.
			xDoc.Load("Maps/AnimationTypes.xml");
			// Requires the root's first child to be the Animations group; otherwise the method
			// ends without saving or reporting anything.
			if (xDoc.ChildNodes[1].ChildNodes[0].Name == "objectgroup" && xDoc.ChildNodes[1].ChildNodes[0].Attributes[0].Value == "Animations")
			{
				
				// Removes only the first entry whose first attribute equals the tile's name; the
				// break also stops the loop before it reads the shifted child list.
				for (int i = 0; i < xDoc.ChildNodes[1].ChildNodes[0].ChildNodes.Count; i++)
				{
					// Relies on each entry's first attribute being its name, which holds for
					// entries written by this method since name is appended first.
					if (xDoc.ChildNodes[1].ChildNodes[0].ChildNodes[i].Attributes[0].Value.ToString() == at.name)
					{
						xDoc.ChildNodes[1].ChildNodes[0].RemoveChild(xDoc.ChildNodes[1].ChildNodes[0].ChildNodes[i]);
						break;
					}
				}
				// The new entry goes to the end of the group, so re-saving a template moves it
				// after the others.
				XmlElement animation = xDoc.CreateElement("object");
				XmlAttribute name = xDoc.CreateAttribute("name");
				XmlAttribute x = xDoc.CreateAttribute("x");
				XmlAttribute y = xDoc.CreateAttribute("y");
				XmlAttribute width = xDoc.CreateAttribute("width");
				XmlAttribute height = xDoc.CreateAttribute("height");

				name.Value = at.name;
				// Divided by 4 as in Save, so a world X of 256 is stored as 64.
				x.Value = (at.position.X / 2 * 2 / 4).ToString();
				y.Value = (at.position.Y / 2 * 2 / 4).ToString();
				width.Value = at.width.ToString();
				height.Value = at.height.ToString();

				animation.Attributes.Append(name);
				animation.Attributes.Append(x);
				animation.Attributes.Append(y);
				animation.Attributes.Append(width);
				animation.Attributes.Append(height);

				XmlElement properties = xDoc.CreateElement("properties");
				// Unlike Save, collidable and fps are written only when set, and zDepth and
				// saveVariables are not written at all.
				if (at.collidable)
				{
					properties.AppendChild(createObjectProperty(xDoc, "collidable", at.collidable.ToString()));
				}
				if (at.doesRotate)
				{
					properties.AppendChild(createObjectProperty(xDoc, "doesRotate", at.doesRotate.ToString()));
				}
				if (at.flickerPercent != 0)
				{
					properties.AppendChild(createObjectProperty(xDoc, "flickerPercent", at.flickerPercent.ToString()));
				}
				if (at.flipHorizontally)
				{
					properties.AppendChild(createObjectProperty(xDoc, "flipHorizontally", at.flipHorizontally.ToString()));
				}
				if (at.flipVertically)
				{
					properties.AppendChild(createObjectProperty(xDoc, "flipVertically", at.flipVertically.ToString()));
				}
				if (at.fps != 0)
				{
					properties.AppendChild(createObjectProperty(xDoc, "fps", at.fps.ToString()));
				}
				if (at.startFrame != 0)
				{
					properties.AppendChild(createObjectProperty(xDoc, "startFrame", at.startFrame.ToString()));
				}
				if (at.startRandom)
				{
					properties.AppendChild(createObjectProperty(xDoc, "startRandom", at.startRandom.ToString()));
				}
				properties.AppendChild(createObjectProperty(xDoc, "offsetX", (at.offset.X / 1).ToString()));
				properties.AppendChild(createObjectProperty(xDoc, "offsetY", (at.offset.Y / 1).ToString()));

				if (at.pingPong)
				{
					properties.AppendChild(createObjectProperty(xDoc, "pingPong", at.pingPong.ToString()));
				}
				if (at.rotation != 0)
				{
					properties.AppendChild(createObjectProperty(xDoc, "rotation", at.rotation.ToString()));
				}
				if (at.rotationSpeed != 0)
				{
					properties.AppendChild(createObjectProperty(xDoc, "rotationSpeed", at.rotationSpeed.ToString()));
				}
				if (at.totalFrames != 0)
				{
					properties.AppendChild(createObjectProperty(xDoc, "totalFrames", at.totalFrames.ToString()));
				}
				if (at.frameOrder.Length > 1)
				{
					properties.AppendChild(createObjectProperty(xDoc, "frameOrder", String.Join(",", at.frameOrder)));
				}

				// Collision size, offsets and center are written every time, whatever their
				// values.
				properties.AppendChild(createObjectProperty(xDoc, "collWidth", (at.collWidth / 1).ToString()));
				properties.AppendChild(createObjectProperty(xDoc, "collHeight", (at.collHeight / 1).ToString()));
				if (at.dim != 0)
				{
					properties.AppendChild(createObjectProperty(xDoc, "dim", at.dim.ToString()));
				}
				if (at.opacity != 1)
				{
					properties.AppendChild(createObjectProperty(xDoc, "opacity", at.opacity.ToString()));
				}
				if (at.additionalZdepth != 0)
				{
					properties.AppendChild(createObjectProperty(xDoc, "addzdepth", at.additionalZdepth.ToString()));
				}
				if (at.scale != 4)
				{
					properties.AppendChild(createObjectProperty(xDoc, "scale", at.scale.ToString()));
				}
				if (at.scaleY != 4)
				{
					properties.AppendChild(createObjectProperty(xDoc, "scaleY", at.scaleY.ToString()));
				}
				// The center is written after the optional scale entries, matching the order used
				// in Save.
				properties.AppendChild(createObjectProperty(xDoc, "centerX", at.center.X.ToString()));
				properties.AppendChild(createObjectProperty(xDoc, "centerY", at.center.Y.ToString()));
				if (at.zflipAddition != 0)
				{
					properties.AppendChild(createObjectProperty(xDoc, "zflipAddition", at.zflipAddition.ToString()));
				}

				animation.AppendChild(properties);
				// The entry is appended to the group only once all properties are attached.
				xDoc.ChildNodes[1].ChildNodes[0].AppendChild(animation);
				Console.WriteLine("animation added to - AnimationTypes.xml");
				// The message above is printed just before saving, and only on the path where the
				// group was found.
				xDoc.Save("Maps/AnimationTypes.xml");
			}
		}

		/// <summary>
		/// Builds a detached property element with name and value attributes; the caller must
		/// append it, and no check is made for duplicate names.
		/// </summary>
		private XmlElement createObjectProperty(XmlDocument xDoc, string name, string value)
		{
			XmlElement property = xDoc.CreateElement("property");
			property.SetAttribute("name", name);
			property.SetAttribute("value", value);
			return property;
		}
	}
}
