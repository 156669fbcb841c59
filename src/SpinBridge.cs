/*
 * Keeps a rotating bridge's footprint in the level's collision grid in step with its drawn
 * orientation. Row holds the orientation: 0 lays the bridge along Z (one grid column, several
 * rows) and 1 lays it along X. A nonzero Velocity.X selects the longer variant, which reaches
 * three cells on each side of its centre instead of two. Update writes the starting footprint
 * once, RotateBridge swaps the footprint and flips Row, and Draw picks the sprite region and
 * rotation from the same two values. RotateBridge also starts Timer, which Update counts down and
 * Draw uses to show a translucent overlay.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

	namespace BlossomTales2
	{
		public class SpinBridge : LevelObject
		{
            /// <summary>
            /// Makes Update write the initial collision cells on its first call rather than in the
            /// constructor, so whatever Row and Velocity.X hold by then decide the footprint.
            /// </summary>
            bool firstload = true;

			public SpinBridge(Vector3 position)
			{
				Name = "SpinBridge";

				Position = position;
				Size = new Vector3(16f, 0, 16f);

				FrameSize = new Point(80, 18);
				Center = new Vector2(FrameSize.X / 2, 9);

				// Either loads the texture by name from the content folder or, when Game1.USE_TAOS
				// is set, looks up the offset stored under "SpinBridge.png"; Draw adds
				// TextureOffset to every source rectangle, so one frame layout serves both cases.
				if (!Game1.USE_TAOS)
                { Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name); }
                else { TextureOffset = Game1.TextureOffsets[Name + ".png"]; }
			}

            /// <summary>
            /// Left empty because the collision cells are written by the first Update instead.
            /// </summary>
            public override void Init()
            {
                
            }

            /// <summary>
            /// Swaps the bridge between its two orientations in Game1.CurrentLevel.Grid_Collision.
            /// The cells of the current arm are overwritten first, then Row flips and the new arm
            /// plus the centre cell get 18. Cells are indexed [z, x] at 64 world units per cell
            /// with no bounds checks, so the bridge must sit at least three cells (two for the
            /// short variant) from every grid edge.
            /// </summary>
            public void RotateBridge()
            {
                Game1.playSoundCue("unlock_2");

                // The cast happens before the division, so for example Position (320, 0, 448)
                // gives cell x = 5, z = 7.
                int x = (int)Position.X / 64;
                int z = (int)Position.Z / 64;
                // Starts the overlay countdown that Update decrements and Draw checks.
                Timer = 140;

                if (Row == 0)
                {
                    // In levels whose name contains "castle-" every vacated arm cell gets 27;
                    // elsewhere the outermost vacated cell on each side gets 19 and the inner ones
                    // get 21, so for the short variant at z = 7 rows 5 and 9 get 19 and rows 6 and
                    // 8 get 21.
                    if (Game1.LevelName.Contains("castle-"))
                    {
                        if (Velocity.X != 0)
                        {
                            Game1.CurrentLevel.Grid_Collision[z - 3, x] = 27;
                            Game1.CurrentLevel.Grid_Collision[z + 3, x] = 27;
                        }
                        Game1.CurrentLevel.Grid_Collision[z - 2, x] = 27;
                        Game1.CurrentLevel.Grid_Collision[z - 1, x] = 27;
                        Game1.CurrentLevel.Grid_Collision[z + 1, x] = 27;
                        Game1.CurrentLevel.Grid_Collision[z + 2, x] = 27;
                    }
                    else
                    {
                        if (Velocity.X != 0)
                        {
                            Game1.CurrentLevel.Grid_Collision[z - 3, x] = 19;
                            Game1.CurrentLevel.Grid_Collision[z + 3, x] = 19;
                            Game1.CurrentLevel.Grid_Collision[z - 2, x] = 21;
                            Game1.CurrentLevel.Grid_Collision[z + 2, x] = 21;
                        }
                        else
                        {
                            Game1.CurrentLevel.Grid_Collision[z - 2, x] = 19;
                            Game1.CurrentLevel.Grid_Collision[z + 2, x] = 19;
                        }
                        Game1.CurrentLevel.Grid_Collision[z - 1, x] = 21;
                        Game1.CurrentLevel.Grid_Collision[z + 1, x] = 21;
                    }
                    

                    // Row flips before the new arm is written; the centre cell [z, x] belongs to
                    // both orientations and is rewritten with 18 either way.
                    Row = 1;

                    Game1.CurrentLevel.Grid_Collision[z, x] = 18;
                    Game1.CurrentLevel.Grid_Collision[z, x - 2] = 18;
                    Game1.CurrentLevel.Grid_Collision[z, x - 1] = 18;
                    Game1.CurrentLevel.Grid_Collision[z, x + 1] = 18;
                    Game1.CurrentLevel.Grid_Collision[z, x + 2] = 18;

                    if (Velocity.X != 0)
                    {
                        Game1.CurrentLevel.Grid_Collision[z, x - 3] = 18;
                        Game1.CurrentLevel.Grid_Collision[z, x + 3] = 18;
                    }
                }
                else
                {
                    // Mirror of the branch above with x and z swapped: the arm along X is vacated
                    // and the arm along Z gets 18.
                    if (Game1.LevelName.Contains("castle-"))
                    {
                        if (Velocity.X != 0)
                        {
                            Game1.CurrentLevel.Grid_Collision[z, x - 3] = 27;
                            Game1.CurrentLevel.Grid_Collision[z, x + 3] = 27;
                        }
                        Game1.CurrentLevel.Grid_Collision[z, x - 2] = 27;
                        Game1.CurrentLevel.Grid_Collision[z, x - 1] = 27;
                        Game1.CurrentLevel.Grid_Collision[z, x + 1] = 27;
                        Game1.CurrentLevel.Grid_Collision[z, x + 2] = 27;
                    }
                    else
                    {
                        if (Velocity.X != 0)
                        {
                            Game1.CurrentLevel.Grid_Collision[z, x - 3] = 19;
                            Game1.CurrentLevel.Grid_Collision[z, x + 3] = 19;
                            Game1.CurrentLevel.Grid_Collision[z, x - 2] = 21;
                            Game1.CurrentLevel.Grid_Collision[z, x + 2] = 21;
                        }
                        else
                        {
                            Game1.CurrentLevel.Grid_Collision[z, x - 2] = 19;
                            Game1.CurrentLevel.Grid_Collision[z, x + 2] = 19;
                        }
                        Game1.CurrentLevel.Grid_Collision[z, x - 1] = 21;
                        Game1.CurrentLevel.Grid_Collision[z, x + 1] = 21;
                    }

                    Row = 0;
                    Game1.CurrentLevel.Grid_Collision[z, x] = 18;
                    Game1.CurrentLevel.Grid_Collision[z - 2, x] = 18;
                    Game1.CurrentLevel.Grid_Collision[z - 1, x] = 18;
                    Game1.CurrentLevel.Grid_Collision[z + 1, x] = 18;
                    Game1.CurrentLevel.Grid_Collision[z + 2, x] = 18;

                    if (Velocity.X != 0)
                    {
                        Game1.CurrentLevel.Grid_Collision[z + 3, x] = 18;
                        Game1.CurrentLevel.Grid_Collision[z - 3, x] = 18;
                    }
                }
                    
                
            }

            public override void Update(GameTime gameTime)
            {
                tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);


                if (Timer > 0)
                {
                    // Elapsed milliseconds are scaled by Game1.TimeDelta and truncated to int
                    // before subtracting; with 16 ms updates and a TimeDelta of 1, the 140 set by
                    // RotateBridge drops to 12 after eight updates and below zero on the ninth.
                    Timer -= (int)(gameTime.ElapsedGameTime.Milliseconds*Game1.TimeDelta);
                }

                #region Collision

                // Runs once and writes only 18, for the centre and the arm of the current Row; a
                // Row other than 0 or 1 marks just the centre cell, and the neighbouring cells
                // keep whatever values they already had.
                if (firstload)
                {
                    firstload = false;

                    int xP = (int)Position.X / 64;
                    int zP = (int)Position.Z / 64;

                    Game1.CurrentLevel.Grid_Collision[zP, xP] = 18;

                    if (Row == 0)
                    {
                        Game1.CurrentLevel.Grid_Collision[zP - 2, xP] = 18;
                        Game1.CurrentLevel.Grid_Collision[zP - 1, xP] = 18;
                        Game1.CurrentLevel.Grid_Collision[zP + 1, xP] = 18;
                        Game1.CurrentLevel.Grid_Collision[zP + 2, xP] = 18;

                        if (Velocity.X != 0)
                        {
                            Game1.CurrentLevel.Grid_Collision[zP + 3, xP] = 18;
                            Game1.CurrentLevel.Grid_Collision[zP - 3, xP] = 18;
                        }
                    }
                    else if(Row == 1)
                    {
                        Game1.CurrentLevel.Grid_Collision[zP, xP - 2] = 18;
                        Game1.CurrentLevel.Grid_Collision[zP, xP - 1] = 18;
                        Game1.CurrentLevel.Grid_Collision[zP, xP + 1] = 18;
                        Game1.CurrentLevel.Grid_Collision[zP, xP + 2] = 18;

                        if (Velocity.X != 0)
                        {
                            Game1.CurrentLevel.Grid_Collision[zP, xP + 3] = 18;
                            Game1.CurrentLevel.Grid_Collision[zP, xP - 3] = 18;
                        }
                    }
                }

                #endregion

            }


            public override void Draw(SpriteBatch spriteBatch)
            {
                // The short variant draws from the 80-pixel-wide frame at layer 4 + Zdepth: Row 0
                // uses the 23-pixel strip at the top turned a quarter turn to lie along Z, and Row
                // 1 uses the 24-pixel strip 23 pixels lower, unrotated.
                if ((int)Velocity.X == 0)
                {
                    if (Row == 0)
                    {
                        spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X, TextureOffset.Y, 80, 23), Color.White, (float)Math.PI / 2, new Vector2(FrameSize.X / 2, 14), Scale, SpriteEffects.None, 4f + Zdepth);
                    }
                    else if (Row == 1)
                    {
                        spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X, TextureOffset.Y + 23, 80, 24), Color.White, 0f, new Vector2(FrameSize.X / 2, 9), Scale, SpriteEffects.None, 4f + Zdepth);
                    }

                    // While Timer is positive an 80 by 80 region 48 pixels down is drawn at 30%
                    // opacity on layer 3.9 + Zdepth, just behind the bridge, turned to match Row.
                    if (Timer > 0)
                    {
                        if (Row == 0)
                        {
                            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X, TextureOffset.Y + 48, 80, 80), Color.White * 0.3f, 0f, new Vector2(FrameSize.X / 2, 40), Scale, SpriteEffects.None, 3.9f + Zdepth);
                        }
                        else
                        {
                            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X, TextureOffset.Y + 48, 80, 80), Color.White * 0.3f, (float)Math.PI / 2, new Vector2(FrameSize.X / 2, 40), Scale, SpriteEffects.None, 3.9f + Zdepth);
                        }
                    }
                }
                else
                {
                    // The long variant draws 112-pixel strips to the right of the 80-pixel frame:
                    // Row 0 the 23-wide strip starting 25 pixels past it, unrotated, and Row 1 the
                    // 25-wide strip right after the frame, turned a quarter turn the other way.
                    if (Row == 0)
                    {
                        spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + FrameSize.X+25, TextureOffset.Y, 23, 112), Color.White, 0f, new Vector2(9, 56), Scale, SpriteEffects.None, 4f + Zdepth);
                    }
                    else if (Row == 1)
                    {
                        spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + FrameSize.X, TextureOffset.Y, 25, 112), Color.White, (float)-Math.PI / 2, new Vector2(16, 56), Scale, SpriteEffects.None, 4f + Zdepth);
                    }

                    // The overlay for the long variant uses a fixed scale of 5.5 instead of Scale.
                    if (Timer > 0)
                    {
                        if (Row == 0)
                        {
                            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X, TextureOffset.Y + 48, 80, 80), Color.White * 0.3f, 0f, new Vector2(FrameSize.X/2, 40), 5.5f, SpriteEffects.None, 3.9f + Zdepth);
                        }
                        else
                        {
                            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X, TextureOffset.Y + 48, 80, 80), Color.White * 0.3f, (float)Math.PI / 2, new Vector2(FrameSize.X / 2, 40), 5.5f, SpriteEffects.None, 3.9f + Zdepth);
                        }
                    }
                }
            }
		}
	}
