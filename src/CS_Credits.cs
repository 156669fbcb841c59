/*
 * Plays the end-of-game credits: four layers of clouds scroll left behind a column of role headers
 * and names that rises up the screen, and a queue of narrator dialogue starts after a delay. Init
 * builds the cloud puppets, registers them with the base cutscene, blacks the screen and hides the
 * player and HUD. Each Update moves the clouds, counts down the dialogue delay, moves the shared
 * scroll offset one step, and handles a two-press skip. Draw places every credit line from a
 * running top coordinate plus that offset, so the whole list moves as one. endCutScene saves and
 * returns to the main menu, either on skip or once the offset passes its limit.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
	/// <summary>
	/// Uses the CutScene base for the puppets and puppetList collections and the tweener, and
	/// chains to the base Init, Update and Draw.
	/// </summary>
	public class CS_Credits : CutScene
	{
		/// <summary>
		/// Millisecond accumulator for the scroll. Starting at -2000 means no scroll step happens
		/// until about 2005 ms have passed, and skip input is ignored until it reaches 0, about
		/// 2000 ms in.
		/// </summary>
		int yTimer = -2000;
		/// <summary>
		/// Milliseconds left before the narrator lines are queued. Update counts it down and pins
		/// it to 0, so the queueing block runs only once.
		/// </summary>
		int dialogWait = 9000;
		/// <summary>
		/// Vertical offset in pixels added to the y of every credit line. It starts at 0, is
		/// clamped so it never goes above 0, and the cutscene ends once it drops below -9000.
		/// </summary>
		int yOffset;
		/// <summary>
		/// Each layer has a second copy. The copy starts four frame widths minus 128 px to the
		/// right of the first, so the two tiles overlap by 128 px and cover the width together.
		/// </summary>
		Puppet clouds1, clouds2, clouds3, clouds4, clouds11, clouds22, clouds33, clouds44;
		/// <summary>
		/// Latch for endCutScene. It starts true and is cleared on the first call, so later calls
		/// do nothing.
		/// </summary>
		bool over = true;
		/// <summary>
		/// Skip prompt state. A first skip press sets it to 3 and Update takes 0.02 off each frame.
		/// A second press only ends the cutscene while it is still above 0.5, which leaves a window
		/// of (3 - 0.5) / 0.02 = 125 Updates. Draw also multiplies the prompt colour by it, so the
		/// prompt fades as it falls.
		/// </summary>
		float skipAlpha = 0;
		/// <summary>
		/// Light grey used for role headers. Names and group titles are drawn in white.
		/// </summary>
		Color headerColour = new Color(200,200,200);

		public CS_Credits ()
			: base()
		{
			// The constructor runs the scene setup at once, so the clouds and screen state are
			// ready before the first Update.
			Init();
		}

		/// <summary>
		/// Builds the cloud layers and puts the game into a cutscene-only state. base.Init is
		/// called last, after the puppets have been added to the base lists.
		/// </summary>
		public override void Init()
		{
			// All four layers start at x -64 and differ only in their Z position, from 580 down to
			// 312.
			clouds1 = new Puppet("clouds1",new Vector3(-64,0,580));
			clouds2 = new Puppet("clouds2",new Vector3(-64,0,480));
			clouds3 = new Puppet("clouds3",new Vector3(-64,0,398));
			clouds4 = new Puppet("clouds4",new Vector3(-64,0,312));

			// Copy positions come from the original's position and frame width. For example, with
			// a frame width of 200, the copy's x is -64 + 800 - 128 = 608. The factor of 4 matches
			// the width that Update uses to wrap the clouds.
			clouds11 = new Puppet("clouds1",new Vector3(clouds1.getPosition().X+clouds1.FrameSize.X*4-128,clouds1.getPosition().Y,clouds1.getPosition().Z));
			clouds22 = new Puppet("clouds2",new Vector3(clouds2.getPosition().X+clouds2.FrameSize.X*4-128,clouds2.getPosition().Y,clouds2.getPosition().Z));
			clouds33 = new Puppet("clouds3",new Vector3(clouds3.getPosition().X+clouds3.FrameSize.X*4-128,clouds3.getPosition().Y,clouds3.getPosition().Z));
			clouds44 = new Puppet("clouds4",new Vector3(clouds4.getPosition().X+clouds4.FrameSize.X*4-128,clouds4.getPosition().Y,clouds4.getPosition().Z));
					
			// The first layer gets a fixed depth of 900. The others get their negated Z plus a
			// small fraction; for example, the second layer is -480 + 1.9 = -478.1. Each copy
			// below is set 0.01 (or 1 for the first layer) above its original, so the pairs never
			// share a depth.
			clouds1.Zdepth = 900;
			clouds2.Zdepth = -clouds2.getPosition().Z+1.9f;
			clouds3.Zdepth = -clouds3.getPosition().Z+1.8f;
			clouds4.Zdepth = -clouds4.getPosition().Z+1.7f;
			
			clouds11.Zdepth = 901;
			clouds22.Zdepth = -clouds2.getPosition().Z+1.91f;
			clouds33.Zdepth = -clouds3.getPosition().Z+1.81f;
			clouds44.Zdepth = -clouds4.getPosition().Z+1.71f;
			
			// The clouds go into both base collections. A new layer has to be added to both lists,
			// just like these.
			puppets.AddRange(new List<Puppet>{clouds1,clouds2,clouds3,clouds4,clouds11,clouds22,clouds33,clouds44});
			puppetList.AddRange(new List<Puppet>{clouds1,clouds2,clouds3,clouds4,clouds11,clouds22,clouds33,clouds44});
			
			
			// Starts the scene on a black screen through the fade controller.
			Game1.fadeController.flashScreen(Color.Black,null,0,0,0,false,1);
			// Freezes and hides the player and hides the HUD at zero opacity for the whole
			// credits. endCutScene does not undo these settings; it hands control back to the main
			// menu instead.
			Game1.player.StopUpdating = true;
			Game1.player.StopDrawing = true;
			Game1.Gui.HideHud = true;
			Game1.Gui.HudOpacity = 0;
			base.Init();
		}
		
		/// <summary>
		/// Finishes the game run. It marks the main objective as over, asks the game to go back to
		/// the main menu, sets the overworld map entry (door 1, type 0) as the last door, and then
		/// saves. The save comes after these fields are set, so they are stored with it. Skipping
		/// and reaching the end of the scroll can both call this in the same frame; the latch keeps
		/// it to one save.
		/// </summary>
		public void endCutScene()
		{
			if(over)
			{
				over = false;
				Game1.Globals.MainQuestObjective = Globaler.MainGameObjective.over;
				Game1.BackToMainMenu = true;
				Game1.Globals.LastDoorName = "overworld-20x20.tmx";
				Game1.Globals.LastDoorNumber = 1;
				Game1.Globals.LastDoorType = 0;
				Game1.SaveStuff();
			}
		}

		// Update is called once per frame
		public override void Update(GameTime gameTime)
		{
			// The tweener gets elapsed seconds scaled by the game's TimeDelta. The cloud movement
			// below is a fixed amount per Update and is not time-scaled.
			tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds*Game1.TimeDelta);
			
			base.Update(gameTime);
			
			// Layer speeds fall from 0.5 to 0.05 px per Update for the four layers. When a layer
			// has moved fully off the left edge (x below minus four frame widths, so -800 for a
			// 200 px frame), it jumps back to x 1280.
			clouds1.myX -= 0.5f;
			if(clouds1.myX < -clouds1.FrameSize.X*4)
			{
				clouds1.myX = 1280;
			}
			clouds2.myX -= 0.3f;
			if(clouds2.myX < -clouds2.FrameSize.X*4)
			{
				clouds2.myX = 1280;
			}
			clouds3.myX -= 0.1f;
			if(clouds3.myX < -clouds3.FrameSize.X*4)
			{
				clouds3.myX = 1280;
			}
			clouds4.myX -= 0.05f;
			if(clouds4.myX < -clouds4.FrameSize.X*4)
			{
				clouds4.myX = 1280;
			}

			// Each copy moves at the same speed as its original, so the pair keeps its spacing.
			// The copies wrap on their own, using the same test.
			clouds11.myX -= 0.5f;
			if(clouds11.myX < -clouds11.FrameSize.X*4)
			{
				clouds11.myX = 1280;
			}
			clouds22.myX -= 0.3f;
			if(clouds22.myX < -clouds22.FrameSize.X*4)
			{
				clouds22.myX = 1280;
			}
			clouds33.myX -= 0.1f;
			if(clouds33.myX < -clouds33.FrameSize.X*4)
			{
				clouds33.myX = 1280;
			}
			clouds44.myX -= 0.05f;
			if(clouds44.myX < -clouds44.FrameSize.X*4)
			{
				clouds44.myX = 1280;
			}

			// ElapsedGameTime.Milliseconds is only the milliseconds part of the elapsed time, not
			// the total. At 16 ms a frame, the 9000 ms delay lasts about 563 Updates.
			if(dialogWait > 0)
			{
				dialogWait -= gameTime.ElapsedGameTime.Milliseconds;
				// Any value below 1 counts as done. Setting it to exactly 0 makes the outer test
				// fail from then on, so the ten lines are queued only once.
				if(dialogWait < 1)
				{
					dialogWait = 0;
					// All ten lines use the same extra arguments. The angle-bracket tags inside
					// the text are passed through to the narrator as written.
					Game1.Narrator.AddLine("Chrys: Scooch over, sis! You're all up on my side of the tent.", -1, "", null, 2000);
					Game1.Narrator.AddLine("Lily: Sorry! It's just that I can't stop thinking about Grandpa's story.", -1, "", null, 2000);
					Game1.Narrator.AddLine("Chrys: Me too! Can you believe <B>Lily could turn into a ghost?!", -1, "", null, 2000);
					Game1.Narrator.AddLine("Lily: We could sneak out of school! The Yo-yo and Teleporter were cool too.", -1, "", null, 2000);
					Game1.Narrator.AddLine("Chrys: SO COOL! Hey, do you think magic air balloons are real?", -1, "", null, 2000);
					Game1.Narrator.AddLine("Lily: We should ask Grandpa. I bet he's old enough to have known a real sky wizard!", -1, "", null, 2000);
					Game1.Narrator.AddLine("Chrys: <P>Morkla was probably his baby pet turtle, haha!", -1, "", null, 2000);
					Game1.Narrator.AddLine("Lily: Turn the flashlight out, I'm getting sleepy.", -1, "", null, 2000);
					Game1.Narrator.AddLine("Chrys: Goodnight, sis.", -1, "", null, 2000);
					Game1.Narrator.AddLine("Lily: Goodnight, bro.", -1, "", null, 2000);
				}
			}
			
			// yTimer gains the frame's milliseconds, but at most one 5 ms step is taken per Update
			// and the rest carries over. Once frames are longer than 5 ms, a step happens every
			// Update and the list moves 1 px per Update.
			yTimer += gameTime.ElapsedGameTime.Milliseconds;
			if(yTimer > 5)
			{
				yTimer -= 5;
				yOffset -= 1;
				// Holding down adds 3 more to the step, for 4 px up per step, and logs the offset
				// to the console. Holding up gives a net +4 (5 - 1), which scrolls the list back
				// down.
				if(Input.PressingDown())
				{
					yOffset -= 3;
					Console.WriteLine(yOffset.ToString());
				}
				else if(Input.PressingUp())
				{
					yOffset += 5;
				}
				
				// Keeps the offset at 0 or below, so holding up can't push the list past its
				// starting position.
				if(yOffset > 0)
				{
					yOffset = 0;
				}
			}
			// Skip input only counts once yTimer has climbed from -2000 to 0 or more.
			if(yTimer > -1)
			{
				// Controllers and keyboards use different button sets, but both run the same
				// two-press logic.
				if(Input.UsingController)
				{
					if(Input.B_Menu_Pressed()||Input.PressedStart()||Input.PressedBack())
					{
						// The first press shows the prompt and plays a switch sound. A press while
						// the prompt is still above 0.5 ends the scene and plays a select sound.
						if(skipAlpha > 0.5f)
						{
							endCutScene();
							Game1.playSoundCue("menu_select");
						}
						else
						{
							skipAlpha = 3;
							Game1.playSoundCue("menu_switch");
						}
					}
				}
				else
				{
					if(Input.B_Button_Pressed() || Input.C_Button_Pressed() || Input.KeyPressed(Input.Pause_Key))
					{
						if(skipAlpha > 0.5f)
						{
							endCutScene();
							Game1.playSoundCue("menu_select");
						}
						else
						{
							skipAlpha = 3;
							Game1.playSoundCue("menu_switch");
						}
					}
				}
			}

			
			// The end point is a fixed offset. With no input, at 1 px per Update, it comes about
			// 9000 Updates after scrolling starts. It does not depend on how tall the list in Draw
			// is, so new entries must fit within it.
			if(yOffset < -9000)
			{
				endCutScene();
			}
			
			// Fades the skip prompt, and also closes the second-press window. Nothing clamps it at
			// 0, so it can end slightly negative, which the > 0 tests treat as off.
			if(skipAlpha > 0)
			{
				skipAlpha -= 0.02f;
			}
		}
		
		/// <summary>
		/// Draws the skip prompt and then the whole credits list every frame. top is a running
		/// layout y that each entry adds its own gap to, and yOffset from Update shifts every entry
		/// by the same amount.
		/// </summary>
		public override void Draw(SpriteBatch spriteBatch)
		{
			// text and text2 are reused for every string drawn in this method.
			string text = "", text2 = "";
			int top = 0;
			float dFontScale = 1;
			// This sets the shared Game1.theFont, not a local. Japanese uses the 12-point font at
			// scale 2, so header sizes stay consistent across languages. Names always use the
			// 12-point font at scale 2.
			Game1.theFont = Game1.fontPS18;
			if(Game1.Language == Game1.Languages.Japanese)
			{
				Game1.theFont = Game1.fontPS12;
				dFontScale = 2;
			}
			
			// The prompt only appears while skipAlpha is above 0, which means only after a first
			// skip press.
			if(skipAlpha > 0)
			{
				text = "Press Again";
				text2 = "To Skip";

				// Distance of the prompt's centre from the right edge of the camera. French and
				// Portuguese push it 20 px further left for their longer strings.
				int textXOffset = 170;
				if(Game1.Language == Game1.Languages.French)
				{
					textXOffset += 20;
					text = "Appuyer à nouveau";
					text2 = "pour passer";
				}
				else if(Game1.Language == Game1.Languages.German)
				{
					text = "Zum Überspringen";
					text2 = "erneut drücken";
				}
				else if(Game1.Language == Game1.Languages.Spanish)
				{
					text = "Pulsa de nuevo";
					text2 = "para omitir";
				}
				else if(Game1.Language == Game1.Languages.Portuguese)
				{
					textXOffset += 20;
					text = "Pressione novamente";
					text2 = "para pular";
				}
				else if(Game1.Language == Game1.Languages.Japanese)
				{
					text = "もう一度押してスキップ";
				}

				// The Japanese prompt uses the 18-point font with a zero origin, so it is
				// left-aligned 300 px from the right edge. Other languages draw two lines centred
				// on their measured size, 30 px apart. Both draw at layer depth 2100, compared
				// with 10 for the credits.
				if(Game1.Language == Game1.Languages.Japanese)
				{
					spriteBatch.DrawString(Game1.fontPS18, text, Game1.Camera.Center+new Vector2(Game1.CameraWidth/2-300, (Game1.ScreenHeight/2-80)),
					                       Color.White*skipAlpha, 0, Vector2.Zero, 1, SpriteEffects.None, 2100);
				}
				else
				{
					spriteBatch.DrawString(Game1.fontPS12, text, Game1.Camera.Center+new Vector2(Game1.CameraWidth/2-textXOffset, (Game1.ScreenHeight/2-80)),
					                       Color.White*skipAlpha, 0, Game1.fontPS12.MeasureString(text)/2, 1, SpriteEffects.None, 2100);
					spriteBatch.DrawString(Game1.fontPS12, text2, Game1.Camera.Center+new Vector2(Game1.CameraWidth/2-textXOffset, (Game1.ScreenHeight/2-50)),
					                       Color.White*skipAlpha, 0, Game1.fontPS12.MeasureString(text2)/2, 1, SpriteEffects.None, 2100);
				}
			}
			
			// Only this line and the closing line go through the translation library. Headers and
			// names are drawn as written in every language.
			text = "The End";
			if(Game1.Language != Game1.Languages.English)
			{
				text = TranslationLibrary.translate(text);
			}
			// Each entry is placed at the camera centre plus (0, top + yOffset), with its origin
			// at half its measured size, so it is centred on the camera horizontally and at that
			// y.
			spriteBatch.DrawString(Game1.fontPS12, text, Game1.Camera.Center+new Vector2(0, top+yOffset), Color.White,
					                       0, Game1.fontPS12.MeasureString(text)/2, 3, SpriteEffects.None, 10);
			// The heading is followed by a gap of 0.6 screen heights, so the first header starts
			// below the heading's screen.
			top += (int)(Game1.ScreenHeight*0.6f);
			
			
			// Each credit follows the same pattern: a header in theFont, then 56 px down, then a
			// name in the 12-point font at scale 2, then a gap of a quarter screen height before
			// the next header.
			text = "Art + Design";
			spriteBatch.DrawString(Game1.theFont, text, Game1.Camera.Center+new Vector2(0, top+yOffset), headerColour,
					                       0, Game1.theFont.MeasureString(text)/2, dFontScale, SpriteEffects.None, 10);
			top += 56;
			
			text = "Dorian Vale";
			spriteBatch.DrawString(Game1.fontPS12, text, Game1.Camera.Center+new Vector2(0, top+yOffset), Color.White,
					                       0, Game1.fontPS12.MeasureString(text)/2, 2, SpriteEffects.None, 10);
			top += (int)(Game1.ScreenHeight*0.25f);
			
			
			
			text = "Programming + Design";
			spriteBatch.DrawString(Game1.theFont, text, Game1.Camera.Center+new Vector2(0, top+yOffset), headerColour,
					                       0, Game1.theFont.MeasureString(text)/2, dFontScale, SpriteEffects.None, 10);
			top += 56;
			
			text = "Quinn Harrow";
			spriteBatch.DrawString(Game1.fontPS12, text, Game1.Camera.Center+new Vector2(0, top+yOffset), Color.White,
					                       0, Game1.fontPS12.MeasureString(text)/2, 2, SpriteEffects.None, 10);
			top += (int)(Game1.ScreenHeight*0.25f);
			
			
			text = "Music";
			spriteBatch.DrawString(Game1.theFont, text, Game1.Camera.Center+new Vector2(0, top+yOffset), headerColour,
					                       0, Game1.theFont.MeasureString(text)/2, dFontScale, SpriteEffects.None, 10);
			top += 56;
			
			text = "Solvane";
			spriteBatch.DrawString(Game1.fontPS12, text, Game1.Camera.Center+new Vector2(0, top+yOffset), Color.White,
					                       0, Game1.fontPS12.MeasureString(text)/2, 2, SpriteEffects.None, 10);
			top += (int)(Game1.ScreenHeight*0.25f);
			
			
			text = "Writing";
			spriteBatch.DrawString(Game1.theFont, text, Game1.Camera.Center+new Vector2(0, top+yOffset), headerColour,
					                       0, Game1.theFont.MeasureString(text)/2, dFontScale, SpriteEffects.None, 10);
			top += 56;
			
			text = "Tomas Ellery";
			spriteBatch.DrawString(Game1.fontPS12, text, Game1.Camera.Center+new Vector2(0, top+yOffset), Color.White,
					                       0, Game1.fontPS12.MeasureString(text)/2, 2, SpriteEffects.None, 10);
			top += (int)(Game1.ScreenHeight*0.25f);
			
			
			text = "Additional Art";
			spriteBatch.DrawString(Game1.theFont, text, Game1.Camera.Center+new Vector2(0, top+yOffset), headerColour,
					                       0, Game1.theFont.MeasureString(text)/2, dFontScale, SpriteEffects.None, 10);
			top += 56;
			
			text = "Quillmoth";
			spriteBatch.DrawString(Game1.fontPS12, text, Game1.Camera.Center+new Vector2(0, top+yOffset), Color.White,
					                       0, Game1.fontPS12.MeasureString(text)/2, 2, SpriteEffects.None, 10);
			// When a role lists several names, each extra name sits 60 px below the last. The
			// quarter-screen gap only follows the final name.
			top += 60;
			
			text = "Oren Baskett";
			spriteBatch.DrawString(Game1.fontPS12, text, Game1.Camera.Center+new Vector2(0, top+yOffset), Color.White,
					                       0, Game1.fontPS12.MeasureString(text)/2, 2, SpriteEffects.None, 10);
			top += (int)(Game1.ScreenHeight*0.25f);
			
			
			text = "Porting";
			spriteBatch.DrawString(Game1.theFont, text, Game1.Camera.Center+new Vector2(0, top+yOffset), headerColour,
					                       0, Game1.theFont.MeasureString(text)/2, dFontScale, SpriteEffects.None, 10);
			top += 56;
			
			text = "Callum Fenwick";
			spriteBatch.DrawString(Game1.fontPS12, text, Game1.Camera.Center+new Vector2(0, top+yOffset), Color.White,
					                       0, Game1.fontPS12.MeasureString(text)/2, 2, SpriteEffects.None, 10);
			// A larger 0.4-screen gap comes before each group title.
			top += (int)(Game1.ScreenHeight*0.4f);
			
			
			// The group title uses the name style (white, 12-point font, scale 2) rather than the
			// header style, and a quarter-screen gap follows it.
			text = "BRIVERIA FRIENDS";
			spriteBatch.DrawString(Game1.fontPS12, text, Game1.Camera.Center+new Vector2(0, top+yOffset), Color.White,
					                       0, Game1.fontPS12.MeasureString(text)/2, 2, SpriteEffects.None, 10);
			top += (int)(Game1.ScreenHeight*0.25f);
			
			
			text = "Producer";
			spriteBatch.DrawString(Game1.theFont, text, Game1.Camera.Center+new Vector2(0, top+yOffset), headerColour,
					                       0, Game1.theFont.MeasureString(text)/2, dFontScale, SpriteEffects.None, 10);
			top += 56;
			
			text = "Harriet Quill";
			spriteBatch.DrawString(Game1.fontPS12, text, Game1.Camera.Center+new Vector2(0, top+yOffset), Color.White,
					                       0, Game1.fontPS12.MeasureString(text)/2, 2, SpriteEffects.None, 10);
			top += (int)(Game1.ScreenHeight*0.25f);
			
			
			text = "Business Development Manager";
			spriteBatch.DrawString(Game1.theFont, text, Game1.Camera.Center+new Vector2(0, top+yOffset), headerColour,
					                       0, Game1.theFont.MeasureString(text)/2, dFontScale, SpriteEffects.None, 10);
			top += 56;
			
			text = "Nadia Pruett";
			spriteBatch.DrawString(Game1.fontPS12, text, Game1.Camera.Center+new Vector2(0, top+yOffset), Color.White,
					                       0, Game1.fontPS12.MeasureString(text)/2, 2, SpriteEffects.None, 10);
			top += (int)(Game1.ScreenHeight*0.25f);
			

			text = "Head Of Publishing";
			spriteBatch.DrawString(Game1.theFont, text, Game1.Camera.Center+new Vector2(0, top+yOffset), headerColour,
					                       0, Game1.theFont.MeasureString(text)/2, dFontScale, SpriteEffects.None, 10);
			top += 56;
			
			text = "Felix Ormond";
			spriteBatch.DrawString(Game1.fontPS12, text, Game1.Camera.Center+new Vector2(0, top+yOffset), Color.White,
					                       0, Game1.fontPS12.MeasureString(text)/2, 2, SpriteEffects.None, 10);
			top += (int)(Game1.ScreenHeight*0.25f);
			

			text = "Digital Marketer";
			spriteBatch.DrawString(Game1.theFont, text, Game1.Camera.Center+new Vector2(0, top+yOffset), headerColour,
					                       0, Game1.theFont.MeasureString(text)/2, dFontScale, SpriteEffects.None, 10);
			top += 56;
			
			text = "Simon Tregarth";
			spriteBatch.DrawString(Game1.fontPS12, text, Game1.Camera.Center+new Vector2(0, top+yOffset), Color.White,
					                       0, Game1.fontPS12.MeasureString(text)/2, 2, SpriteEffects.None, 10);
			top += (int)(Game1.ScreenHeight*0.25f);
			

			text = "Communications Manager";
			spriteBatch.DrawString(Game1.theFont, text, Game1.Camera.Center+new Vector2(0, top+yOffset), headerColour,
					                       0, Game1.theFont.MeasureString(text)/2, dFontScale, SpriteEffects.None, 10);
			top += 56;
			
			text = "Imogen Pask";
			spriteBatch.DrawString(Game1.fontPS12, text, Game1.Camera.Center+new Vector2(0, top+yOffset), Color.White,
					                       0, Game1.fontPS12.MeasureString(text)/2, 2, SpriteEffects.None, 10);
			top += (int)(Game1.ScreenHeight*0.25f);
			

			text = "QA Manager";
			spriteBatch.DrawString(Game1.theFont, text, Game1.Camera.Center+new Vector2(0, top+yOffset), headerColour,
					                       0, Game1.theFont.MeasureString(text)/2, dFontScale, SpriteEffects.None, 10);
			top += 56;
			
			text = "Rowan Hale";
			spriteBatch.DrawString(Game1.fontPS12, text, Game1.Camera.Center+new Vector2(0, top+yOffset), Color.White,
					                       0, Game1.fontPS12.MeasureString(text)/2, 2, SpriteEffects.None, 10);
			top += (int)(Game1.ScreenHeight*0.25f);
			

			text = "QA Tester";
			spriteBatch.DrawString(Game1.theFont, text, Game1.Camera.Center+new Vector2(0, top+yOffset), headerColour,
					                       0, Game1.theFont.MeasureString(text)/2, dFontScale, SpriteEffects.None, 10);
			top += 56;
			
			text = "Jasper Lindqvist";
			spriteBatch.DrawString(Game1.fontPS12, text, Game1.Camera.Center+new Vector2(0, top+yOffset), Color.White,
					                       0, Game1.fontPS12.MeasureString(text)/2, 2, SpriteEffects.None, 10);
			top += (int)(Game1.ScreenHeight*0.4f);
			
					
			text = "BRIVERIA SUPPORT";
			spriteBatch.DrawString(Game1.fontPS12, text, Game1.Camera.Center+new Vector2(0, top+yOffset), Color.White,
					                       0, Game1.fontPS12.MeasureString(text)/2, 2, SpriteEffects.None, 10);
			top += (int)(Game1.ScreenHeight*0.25f);
			
					
			text = "Studio Director";
			spriteBatch.DrawString(Game1.theFont, text, Game1.Camera.Center+new Vector2(0, top+yOffset), headerColour,
					                       0, Game1.theFont.MeasureString(text)/2, dFontScale, SpriteEffects.None, 10);
			top += 56;
			
			text = "Martin Coyle";
			spriteBatch.DrawString(Game1.fontPS12, text, Game1.Camera.Center+new Vector2(0, top+yOffset), Color.White,
					                       0, Game1.fontPS12.MeasureString(text)/2, 2, SpriteEffects.None, 10);
			top += (int)(Game1.ScreenHeight*0.25f);
			
					
			text = "Production Director";
			spriteBatch.DrawString(Game1.theFont, text, Game1.Camera.Center+new Vector2(0, top+yOffset), headerColour,
					                       0, Game1.theFont.MeasureString(text)/2, dFontScale, SpriteEffects.None, 10);
			top += 56;
			
			text = "Edgar Thorne";
			spriteBatch.DrawString(Game1.fontPS12, text, Game1.Camera.Center+new Vector2(0, top+yOffset), Color.White,
					                       0, Game1.fontPS12.MeasureString(text)/2, 2, SpriteEffects.None, 10);
			top += (int)(Game1.ScreenHeight*0.25f);
			
					
			text = "Technical Director";
			spriteBatch.DrawString(Game1.theFont, text, Game1.Camera.Center+new Vector2(0, top+yOffset), headerColour,
					                       0, Game1.theFont.MeasureString(text)/2, dFontScale, SpriteEffects.None, 10);
			top += 56;
			
			text = "Lukas Wendt";
			spriteBatch.DrawString(Game1.fontPS12, text, Game1.Camera.Center+new Vector2(0, top+yOffset), Color.White,
					                       0, Game1.fontPS12.MeasureString(text)/2, 2, SpriteEffects.None, 10);
			top += (int)(Game1.ScreenHeight*0.25f);
			
					
			text = "Artwork";
			spriteBatch.DrawString(Game1.theFont, text, Game1.Camera.Center+new Vector2(0, top+yOffset), headerColour,
					                       0, Game1.theFont.MeasureString(text)/2, dFontScale, SpriteEffects.None, 10);
			top += 56;
			
			text = "Graham Fellowes";
			spriteBatch.DrawString(Game1.fontPS12, text, Game1.Camera.Center+new Vector2(0, top+yOffset), Color.White,
					                       0, Game1.fontPS12.MeasureString(text)/2, 2, SpriteEffects.None, 10);
			top += (int)(Game1.ScreenHeight*0.4f);
			
					
			text = "Localization";
			spriteBatch.DrawString(Game1.theFont, text, Game1.Camera.Center+new Vector2(0, top+yOffset), headerColour,
					                       0, Game1.theFont.MeasureString(text)/2, dFontScale, SpriteEffects.None, 10);
			// The localization entries use a 48 px step below their headers instead of 56.
			top += 48;
			
			text = "Lexana Localisation";
			spriteBatch.DrawString(Game1.fontPS12, text, Game1.Camera.Center+new Vector2(0, top+yOffset), Color.White,
					                       0, Game1.fontPS12.MeasureString(text)/2, 2, SpriteEffects.None, 10);
			top += (int)(Game1.ScreenHeight*0.25f);
			
					
			text = "Localization Service Line Director";
			spriteBatch.DrawString(Game1.theFont, text, Game1.Camera.Center+new Vector2(0, top+yOffset), headerColour,
					                       0, Game1.theFont.MeasureString(text)/2, dFontScale, SpriteEffects.None, 10);
			top += 48;
			
			// This line is drawn in the header style, so the entry stacks two headers (48 px
			// apart) before the name.
			text = "Lexana Holdings";
			spriteBatch.DrawString(Game1.theFont, text, Game1.Camera.Center+new Vector2(0, top+yOffset), headerColour,
					                       0, Game1.theFont.MeasureString(text)/2, dFontScale, SpriteEffects.None, 10);
			top += 56;
			
			text = "Chiara Benvoglio";
			spriteBatch.DrawString(Game1.fontPS12, text, Game1.Camera.Center+new Vector2(0, top+yOffset), Color.White,
					                       0, Game1.fontPS12.MeasureString(text)/2, 2, SpriteEffects.None, 10);
			top += (int)(Game1.ScreenHeight*0.25f);
			
					
			text = "Text Localization Head of Division";
			spriteBatch.DrawString(Game1.theFont, text, Game1.Camera.Center+new Vector2(0, top+yOffset), headerColour,
					                       0, Game1.theFont.MeasureString(text)/2, dFontScale, SpriteEffects.None, 10);
			top += 56;
			
			text = "Nuria Castells";
			spriteBatch.DrawString(Game1.fontPS12, text, Game1.Camera.Center+new Vector2(0, top+yOffset), Color.White,
					                       0, Game1.fontPS12.MeasureString(text)/2, 2, SpriteEffects.None, 10);
			top += (int)(Game1.ScreenHeight*0.25f);
			
					
			text = "Localization Manager";
			spriteBatch.DrawString(Game1.theFont, text, Game1.Camera.Center+new Vector2(0, top+yOffset), headerColour,
					                       0, Game1.theFont.MeasureString(text)/2, dFontScale, SpriteEffects.None, 10);
			top += 56;
			
			text = "Akane Holmqvist";
			spriteBatch.DrawString(Game1.fontPS12, text, Game1.Camera.Center+new Vector2(0, top+yOffset), Color.White,
					                       0, Game1.fontPS12.MeasureString(text)/2, 2, SpriteEffects.None, 10);
			top += (int)(Game1.ScreenHeight*0.25f);
			
					
			text = "Localization Team Manager";
			spriteBatch.DrawString(Game1.theFont, text, Game1.Camera.Center+new Vector2(0, top+yOffset), headerColour,
					                       0, Game1.theFont.MeasureString(text)/2, dFontScale, SpriteEffects.None, 10);
			top += 56;
			
			text = "Lucía Inés Robledo";
			spriteBatch.DrawString(Game1.fontPS12, text, Game1.Camera.Center+new Vector2(0, top+yOffset), Color.White,
					                       0, Game1.fontPS12.MeasureString(text)/2, 2, SpriteEffects.None, 10);
			top += (int)(Game1.ScreenHeight*0.25f);
			
					
			text = "Localization Project Manager";
			spriteBatch.DrawString(Game1.theFont, text, Game1.Camera.Center+new Vector2(0, top+yOffset), headerColour,
					                       0, Game1.theFont.MeasureString(text)/2, dFontScale, SpriteEffects.None, 10);
			top += 56;
			
			text = "Laia Ferrer Soldevila";
			spriteBatch.DrawString(Game1.fontPS12, text, Game1.Camera.Center+new Vector2(0, top+yOffset), Color.White,
					                       0, Game1.fontPS12.MeasureString(text)/2, 2, SpriteEffects.None, 10);
			top += (int)(Game1.ScreenHeight*0.25f);
			
					
			text = "French Translation Team";
			spriteBatch.DrawString(Game1.theFont, text, Game1.Camera.Center+new Vector2(0, top+yOffset), headerColour,
					                       0, Game1.theFont.MeasureString(text)/2, dFontScale, SpriteEffects.None, 10);
			top += 56;
			
			text = "Bastien Roux";
			spriteBatch.DrawString(Game1.fontPS12, text, Game1.Camera.Center+new Vector2(0, top+yOffset), Color.White,
					                       0, Game1.fontPS12.MeasureString(text)/2, 2, SpriteEffects.None, 10);
			top += 60;
			
			text = "Élodie Marchand";
			spriteBatch.DrawString(Game1.fontPS12, text, Game1.Camera.Center+new Vector2(0, top+yOffset), Color.White,
					                       0, Game1.fontPS12.MeasureString(text)/2, 2, SpriteEffects.None, 10);
			top += 60;
			
			text = "Julien Vasseur";
			spriteBatch.DrawString(Game1.fontPS12, text, Game1.Camera.Center+new Vector2(0, top+yOffset), Color.White,
					                       0, Game1.fontPS12.MeasureString(text)/2, 2, SpriteEffects.None, 10);
			top += (int)(Game1.ScreenHeight*0.25f);
			
					
			text = "German Translation Team";
			spriteBatch.DrawString(Game1.theFont, text, Game1.Camera.Center+new Vector2(0, top+yOffset), headerColour,
					                       0, Game1.theFont.MeasureString(text)/2, dFontScale, SpriteEffects.None, 10);
			top += 56;
			
			text = "Lena Hofbauer";
			spriteBatch.DrawString(Game1.fontPS12, text, Game1.Camera.Center+new Vector2(0, top+yOffset), Color.White,
					                       0, Game1.fontPS12.MeasureString(text)/2, 2, SpriteEffects.None, 10);
			top += 60;
			
			text = "Katrin Seidl";
			spriteBatch.DrawString(Game1.fontPS12, text, Game1.Camera.Center+new Vector2(0, top+yOffset), Color.White,
					                       0, Game1.fontPS12.MeasureString(text)/2, 2, SpriteEffects.None, 10);
			top += 60;
			
			text = "Petra Novotna";
			spriteBatch.DrawString(Game1.fontPS12, text, Game1.Camera.Center+new Vector2(0, top+yOffset), Color.White,
					                       0, Game1.fontPS12.MeasureString(text)/2, 2, SpriteEffects.None, 10);
			top += 60;
			
			text = "Greta Lindholm";
			spriteBatch.DrawString(Game1.fontPS12, text, Game1.Camera.Center+new Vector2(0, top+yOffset), Color.White,
					                       0, Game1.fontPS12.MeasureString(text)/2, 2, SpriteEffects.None, 10);
			top += (int)(Game1.ScreenHeight*0.25f);
			
					
			text = "Brazilian Portuguese Translation Team";
			spriteBatch.DrawString(Game1.theFont, text, Game1.Camera.Center+new Vector2(0, top+yOffset), headerColour,
					                       0, Game1.theFont.MeasureString(text)/2, dFontScale, SpriteEffects.None, 10);
			top += 56;
			
			text = "Beatriz Albuquerque";
			spriteBatch.DrawString(Game1.fontPS12, text, Game1.Camera.Center+new Vector2(0, top+yOffset), Color.White,
					                       0, Game1.fontPS12.MeasureString(text)/2, 2, SpriteEffects.None, 10);
			top += 60;
			
			text = "Thiago Fontes";
			spriteBatch.DrawString(Game1.fontPS12, text, Game1.Camera.Center+new Vector2(0, top+yOffset), Color.White,
					                       0, Game1.fontPS12.MeasureString(text)/2, 2, SpriteEffects.None, 10);
			top += 60;
			
			text = "Gustavo Pereira";
			spriteBatch.DrawString(Game1.fontPS12, text, Game1.Camera.Center+new Vector2(0, top+yOffset), Color.White,
					                       0, Game1.fontPS12.MeasureString(text)/2, 2, SpriteEffects.None, 10);
			top += 60;
			
			text = "Helena Castro";
			spriteBatch.DrawString(Game1.fontPS12, text, Game1.Camera.Center+new Vector2(0, top+yOffset), Color.White,
					                       0, Game1.fontPS12.MeasureString(text)/2, 2, SpriteEffects.None, 10);
			top += 60;
			
			text = "Renato Vieira";
			spriteBatch.DrawString(Game1.fontPS12, text, Game1.Camera.Center+new Vector2(0, top+yOffset), Color.White,
					                       0, Game1.fontPS12.MeasureString(text)/2, 2, SpriteEffects.None, 10);
			top += (int)(Game1.ScreenHeight*0.25f);
			
					
			text = "Japanese Translation Team";
			spriteBatch.DrawString(Game1.theFont, text, Game1.Camera.Center+new Vector2(0, top+yOffset), headerColour,
					                       0, Game1.theFont.MeasureString(text)/2, dFontScale, SpriteEffects.None, 10);
			top += 56;
			
			text = "Kenta Morisaki";
			spriteBatch.DrawString(Game1.fontPS12, text, Game1.Camera.Center+new Vector2(0, top+yOffset), Color.White,
					                       0, Game1.fontPS12.MeasureString(text)/2, 2, SpriteEffects.None, 10);
			top += 60;
			
			text = "Emi Tachibana";
			spriteBatch.DrawString(Game1.fontPS12, text, Game1.Camera.Center+new Vector2(0, top+yOffset), Color.White,
					                       0, Game1.fontPS12.MeasureString(text)/2, 2, SpriteEffects.None, 10);
			top += (int)(Game1.ScreenHeight*0.25f);
			
					
			text = "Spanish Translation Team";
			spriteBatch.DrawString(Game1.theFont, text, Game1.Camera.Center+new Vector2(0, top+yOffset), headerColour,
					                       0, Game1.theFont.MeasureString(text)/2, dFontScale, SpriteEffects.None, 10);
			top += 56;
			
			text = "Nerea Solano Prieto";
			spriteBatch.DrawString(Game1.fontPS12, text, Game1.Camera.Center+new Vector2(0, top+yOffset), Color.White,
					                       0, Game1.fontPS12.MeasureString(text)/2, 2, SpriteEffects.None, 10);
			top += 60;
			
			text = "Elena Cuesta Marín";
			spriteBatch.DrawString(Game1.fontPS12, text, Game1.Camera.Center+new Vector2(0, top+yOffset), Color.White,
					                       0, Game1.fontPS12.MeasureString(text)/2, 2, SpriteEffects.None, 10);
			top += 60;
			
			text = "Itziar Medina Olabarria";
			spriteBatch.DrawString(Game1.fontPS12, text, Game1.Camera.Center+new Vector2(0, top+yOffset), Color.White,
					                       0, Game1.fontPS12.MeasureString(text)/2, 2, SpriteEffects.None, 10);
			// A gap of three quarters of a screen height leaves empty space before the closing
			// line.
			top += (int)(Game1.ScreenHeight*0.75f);

			// The closing line is translated for languages other than English, just like the
			// opening heading.
			text = "Thanks for Playing!";
			if(Game1.Language != Game1.Languages.English)
			{
				text = TranslationLibrary.translate(text);
			}
			spriteBatch.DrawString(Game1.fontPS12, text, Game1.Camera.Center+new Vector2(0, top+yOffset), Color.White,
					                       0, Game1.fontPS12.MeasureString(text)/2, 2, SpriteEffects.None, 10);
			
			
			
			// The base draw comes after all the text calls, in the same sprite batch.
			base.Draw(spriteBatch);
		}
		
	}
}
