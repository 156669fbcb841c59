/*
 * Runs a queued, typewriter-style dialogue box with speaker names, inline colour and pause markup,
 * button-icon glyphs and an optional list of choices. AddLine splits a speaker off the text, picks
 * a name colour and appends the line to DLines, keeping nameColours at one entry per queued line,
 * while FormatAndAdd strips the front line's markup into colourWords and breakList and wraps it
 * into CurrentLines. Update, called each frame, slides the box in, reveals one character per 20 ms
 * and pages through three rows at a time on the confirm button. On the last page it opens the
 * choices, if any; when a line ends, it fires the line's flag through DialogLibrary.LineTrigger,
 * removes the front entry of both lists and formats the next line. Draw renders from the same
 * shared state (offsetY, currentLine, topLine, printLineLength, choiceX), relying on CurrentLines
 * having been formatted for DLines[0].
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
namespace BlossomTales2
{
	public class Dialoguer
	{
		/// <summary>
		/// Queue of lines; index 0 is the one shown, and Update removes it when it finishes.
		/// </summary>
		public List<DialogueLine> DLines;

		/// <summary>
		/// Wrapped rows of DLines[0], rebuilt by FormatAndAdd.
		/// </summary>
		private List<string> CurrentLines;

		/// <summary>
		/// Row now being typed, an index into CurrentLines.
		/// </summary>
		private int currentLine = 0;

		/// <summary>
		/// Characters of the current row shown so far.
		/// </summary>
		private int printLineLength = 1;

		/// <summary>
		/// First row of the visible page; moves in steps of 3.
		/// </summary>
		private int topLine = 0;

		/// <summary>
		/// Set while the box slides out before a line is removed; cleared once the slide ends.
		/// </summary>
		private bool CloseBox;

		private float typingTimer;

		/// <summary>
		/// How far the box has slid up into view; 0 is hidden.
		/// </summary>
		public float offsetY;

		/// <summary>
		/// Current slide distance of the choice panels in pixels.
		/// </summary>
		private int choiceX;

		/// <summary>
		/// Slide distance the panels stop at, derived from the widest option.
		/// </summary>
		private int choiceXMAX = 400;

		private bool choiceMode;

		/// <summary>
		/// Zero-based index of the highlighted choice.
		/// </summary>
		private int choices_Selected;

		private List<string> choices_Names;

		/// <summary>
		/// Coloured words of the current line, each with a row and column after wrapping.
		/// </summary>
		private List<ColorWord> colourWords;

		/// <summary>
		/// Pause points of the current line; only StartInt and Line are used.
		/// </summary>
		private List<ColorWord> breakList;

		/// <summary>
		/// Name colour per queued line, kept parallel to DLines.
		/// </summary>
		private List<Color> nameColours;
		public Dialoguer()
		{
			this.DLines = new List<DialogueLine>();
			this.CurrentLines = new List<string>();
			this.choices_Names = new List<string>();
			this.colourWords = new List<ColorWord>();
			this.breakList = new List<ColorWord>();
			this.nameColours = new List<Color>();
		}
		/// <summary>
		/// Empties the queue and the per-line markup lists. CurrentLines, offsetY and the typing
		/// counters are left as they are, so with DLines empty the next Update only slides the box
		/// away.
		/// </summary>
		public void ClearStuff()
		{
			this.choices_Names.Clear();
			this.colourWords.Clear();
			this.breakList.Clear();
			this.nameColours.Clear();
			this.DLines.Clear();
		}
		/// <summary>
		/// Splits an optional speaker prefix off the line, records the speaker's name colour,
		/// formats the line at once only if nothing is queued, and appends it. Without any colon
		/// the speaker stays "Lily", and the whole untranslated line is passed to processName. A
		/// given color is read only at its second character, as is a "&lt;" prefix on the speaker,
		/// whose name then starts at its fourth character.
		/// </summary>
		public void AddLine(string line, string flag = "", string[] thequestions = null, string color = "")
		{
			string speaker = "Lily";
			// sourceName keeps the untranslated text, so processName matches colours and sounds
			// against the untranslated name even when the shown line is translated.
			string sourceName = line;
			if (Game1.Language != Game1.Languages.English)
			{
				line = TranslationLibrary.translate(line);
			}
			// The full-width colon is checked before the ASCII one, so a translated line using '：'
			// splits there; sourceName is cut at whichever colon the untranslated line has.
			if (line.IndexOf('：') > -1)
			{
				if (sourceName.IndexOf('：') > -1)
				{
					sourceName = sourceName.Substring(0, sourceName.IndexOf('：'));
				}
				else
				{
					if (sourceName.IndexOf(':') > -1)
					{
						sourceName = sourceName.Substring(0, sourceName.IndexOf(':'));
					}
				}
				speaker = line.Substring(0, line.IndexOf('：'));
				line = line.Substring(line.IndexOf('：') + 1);
			}
			else
			{
				if (line.IndexOf(':') > -1)
				{
					sourceName = sourceName.Substring(0, sourceName.IndexOf(':'));
					speaker = line.Substring(0, line.IndexOf(':'));
					// +2 skips the colon and the one character after it, so "Chrys: Hello" yields
					// speaker "Chrys" and line "Hello". The full-width case above skips only the
					// colon.
					line = line.Substring(line.IndexOf(':') + 2);
				}
			}
			// Every path adds exactly one colour (processName adds one too), which keeps
			// nameColours in step with DLines; Update removes index 0 of both together.
			if (color != "")
			{
				this.nameColours.Add(Globaler.ReturnColour(color.Substring(1, 1)));
			}
			else
			{
				if (speaker.Substring(0, 1) == "<")
				{
					this.nameColours.Add(Globaler.ReturnColour(speaker.Substring(1, 1)));
					speaker = speaker.Substring(3);
				}
				else
				{
					this.processName(sourceName);
				}
			}
			// Only the first queued line is formatted here. Later lines are formatted by Update
			// when they reach the front, because FormatAndAdd overwrites the shared CurrentLines
			// and markup lists.
			if (this.DLines.Count < 1)
			{
				this.FormatAndAdd(line);
			}
			// Choices are translated in place, so the caller's array is changed.
			if (Game1.Language != Game1.Languages.English && thequestions != null)
			{
				for (int i = 0; i < thequestions.Length; i++)
				{
					thequestions[i] = TranslationLibrary.translate(thequestions[i]);
				}
			}
			// The colour just added is the last entry, which belongs to this line.
			Game1.Globals.LogSomething(speaker, line, this.nameColours[this.nameColours.Count - 1]);
			this.DLines.Add(new DialogueLine(speaker, line, flag, thequestions));
		}
		/// <summary>
		/// Stores the action in DialogLibrary.completion and queues the line with flag "f", so the
		/// end of the line reaches DialogLibrary.LineTrigger with that flag.
		/// </summary>
		public void AddLine(string line, Action action)
		{
			DialogLibrary.completion = action;
			this.AddLine(line, "f", null, "");
		}
		/// <summary>
		/// Strips markup from the line and wraps it into CurrentLines, resetting the typing
		/// position to the start. '@' marks a pause point, and '&lt;' starts a three-character
		/// colour tag whose second character is the colour code. Each outer pass removes any '@'
		/// met before the next tag plus that one tag, until neither character remains. Recorded
		/// positions are indexes into the stripped line; after wrapping they are mapped to a row
		/// and a column.
		/// </summary>
		private void FormatAndAdd(string line)
		{
			float textScale = 1f;
			this.colourWords.Clear();
			this.breakList.Clear();
			while (line.IndexOf('<') > -1 || line.IndexOf('@') > -1)
			{
				ColorWord item = new ColorWord("", Color.White, 0, 0);
				int tagStart = 0;
				int tagState = 1;
				string tag = "";
				for (int i = 0; i < line.Length; i++)
				{
					if (line[i] == '@')
					{
						// The break index is the position the next character will have once the
						// '@' is removed; i-- re-reads the character that slides into this slot.
						this.breakList.Add(new ColorWord("", Color.White, 0, i));
						line = line.Substring(0, i) + line.Substring(i + 1);
						i--;
					}
					else
					{
						if (line[i] == '<')
						{
							tagStart = i;
							tagState = 2;
							item.Colour = Globaler.ReturnColour(line[i + 1].ToString());
							tag = line.Substring(i, 3);
							// In Japanese a tag colours exactly the one character after it, with
							// no word scanning.
							if (Game1.Language == Game1.Languages.Japanese)
							{
								item.StartInt = tagStart;
								item.Word = line.Substring(tagStart + 3, 1);
								item.Length = item.Word.Length;
								this.colourWords.Add(item);
								line = line.Substring(0, tagStart) + line.Substring(tagStart + 3);
								break;
							}
						}
						if (tagState == 2 && tagStart != i)
						{
							// A hyphen ends the word and is coloured with it. The tag is then put
							// back after the hyphen, so the rest of the word gets the same colour
							// unless another tag already follows: a tag before "blue-green"
							// colours "blue-", and the next pass colours "green".
							if (line[i] == '-')
							{
								item.StartInt = tagStart;
								item.Word = line.Substring(tagStart + 3, i - (tagStart + 3) + 1);
								item.Length = item.Word.Length;
								this.colourWords.Add(item);
								line = line.Substring(0, tagStart) + line.Substring(tagStart + 3);
								if (line.Substring(tagStart + item.Length, 1) != "<")
								{
									line = line.Insert(tagStart + item.Length, tag);
								}
								break;
							}
							// A space, punctuation or the next '<' ends the word without being
							// coloured. A word that runs to the end of the line hits none of
							// these and is closed at the last character below.
							if (line[i] == ' ' || line[i] == ' ' || line[i] == ' ' || line[i] == '!' || line[i] == '.' || line[i] == ',' || line[i] == '?' || line[i] == '<' || line[i] == '\u00A0' || line[i] == '?')
							{
								item.StartInt = tagStart;
								item.Word = line.Substring(tagStart + 3, i - (tagStart + 3));
								item.Length = item.Word.Length;
								this.colourWords.Add(item);
								line = line.Substring(0, tagStart) + line.Substring(tagStart + 3);
								break;
							}
							if (i == line.Length - 1)
							{
								item.StartInt = tagStart;
								item.Word = line.Substring(tagStart + 3, i - (tagStart + 3) + 1);
								item.Length = item.Word.Length;
								this.colourWords.Add(item);
								line = line.Substring(0, tagStart) + line.Substring(tagStart + 3);
								break;
							}
						}
					}
				}
			}
			// The typing state is reset here, so each formatted line starts revealing from its
			// first row.
			this.currentLine = 0;
			this.printLineLength = 0;
			this.topLine = 0;
			this.CurrentLines.Clear();
			string rowText = "";
			int rowEnd = 0;
			bool needsWrap = false;
			// 840 px is the width of a text row at scale 1; a line that fits becomes a single row.
			if (Game1.fontPS18.MeasureString(line).X * textScale > 840f)
			{
				needsWrap = true;
			}
			else
			{
				this.CurrentLines.Add(line);
			}
			while (needsWrap)
			{
				// Characters are added until the row reaches 840 px, so the row ends one character
				// past the limit; the next steps remove that overflow.
				while (Game1.fontPS18.MeasureString(rowText).X * textScale < 840f)
				{
					rowText += line[rowEnd].ToString();
					rowEnd++;
					if (rowEnd >= line.Length)
					{
						break;
					}
				}
				// Japanese has no spaces to break on, so only the overflowing character is
				// dropped, and rowEnd again equals the kept length.
				if (Game1.Language == Game1.Languages.Japanese)
				{
					rowText = rowText.Substring(0, rowText.Length - 1);
					rowEnd--;
				}
				else
				{
					// Backs up to the last space or hyphen so a word is not split; a row with
					// neither empties out and the loop stops.
					while (rowText[rowText.Length - 1] != ' ' && rowText[rowText.Length - 1] != '-')
					{
						rowText = rowText.Substring(0, rowText.Length - 1);
						rowEnd--;
						if (rowText.Length < 1)
						{
							break;
						}
					}
				}
				if (Game1.Language == Game1.Languages.Japanese)
				{
					rowText = rowText.Substring(0, rowText.Length);
				}
				else
				{
					// Drops the trailing space from the row. rowEnd still counts that space, so the
					// next row starts after it. As a result, every wrap outside Japanese removes
					// exactly one character from the drawn text. After a hyphen, the hyphen itself
					// is dropped instead.
					rowText = rowText.Substring(0, rowText.Length - 1);
				}
				// A row starting with a space loses it when it has more than two characters.
				// rowEnd is not changed, so the drawn row is one character shorter than the text
				// it covers.
				if (rowText.Length > 2 && rowText[0] == ' ')
				{
					rowText = rowText.Substring(1);
				}
				this.CurrentLines.Add(rowText);
				rowText = "";
				needsWrap = false;
				// The remainder is measured again and either wraps once more or becomes the last
				// row.
				line = line.Substring(rowEnd);
				rowEnd = 0;
				if (Game1.fontPS18.MeasureString(line).X * textScale > 840f)
				{
					needsWrap = true;
				}
				else
				{
					this.CurrentLines.Add(line);
				}
			}
			// Converts each coloured word's index in the unwrapped line into a row (Line) and a
			// column within that row (StartInt).
			for (int j = 0; j < this.colourWords.Count; j++)
			{
				int row = 0;
				if (Game1.Language == Game1.Languages.Japanese)
				{
					// Japanese rows drop no characters, so row lengths are subtracted directly
					// while the index lies past the row.
					while (this.colourWords[j].StartInt - row >= this.CurrentLines[row].Length)
					{
						this.colourWords[j].StartInt -= this.CurrentLines[row].Length;
						row++;
					}
					this.colourWords[j].Line = row;
				}
				else
				{
					// Outside Japanese each earlier wrap removed one character, so one is
					// subtracted per row passed. For example, "hello world" wraps as "hello" and
					// "world", and "world" starts at 6: since 6 > 5 it moves to row 1 with 1, then
					// 1 - 1 gives column 0.
					while (this.colourWords[j].StartInt - row > this.CurrentLines[row].Length)
					{
						this.colourWords[j].StartInt -= this.CurrentLines[row].Length;
						row++;
					}
					this.colourWords[j].StartInt -= row;
					// A negative column means the word began in the character removed at the wrap,
					// so it is put back at the end of the previous row.
					if (this.colourWords[j].StartInt < 0)
					{
						this.colourWords[j].StartInt += this.CurrentLines[row - 1].Length + 1;
						this.colourWords[j].Line = row - 1;
					}
					else
					{
						this.colourWords[j].Line = row;
					}
				}
			}
			// Pause points are mapped the same way, but the loop test compares the raw index. For
			// "hello @world" the pause is at 6 once the '@' is gone: 6 > 5 gives 1 on row 1, and
			// minus 1 gives column 0.
			for (int k = 0; k < this.breakList.Count; k++)
			{
				int row = 0;
				while (this.breakList[k].StartInt > this.CurrentLines[row].Length)
				{
					this.breakList[k].StartInt -= this.CurrentLines[row].Length;
					row++;
				}
				this.breakList[k].StartInt -= row;
				this.breakList[k].Line = row;
			}
		}
		/// <summary>
		/// Advances the front line by one frame: slides the box, types characters, pages, and
		/// handles choices and the confirm button. The intro level and the normal layout run the
		/// same steps with different slide targets (240 against 200). Nothing moves while
		/// Game1.Narrator has queued lines or while any P_GiveNPCItem particle exists.
		/// </summary>
		public void Update(GameTime gameTime)
		{
			float textScale = 1f;
			if (Game1.Language == Game1.Languages.Japanese)
			{
				textScale = 1f;
			}
			bool introLayout = false;
			if (Game1.LevelName == "intro.tmx")
			{
				introLayout = true;
			}
			if (this.DLines.Count > 0 && Game1.Narrator.DLines.Count < 1)
			{
				bool givingItem = false;
				foreach (Particle particle in Game1.Particles)
				{
					if (particle is P_GiveNPCItem)
					{
						givingItem = true;
					}
				}
				if (!givingItem)
				{
					// Rewritten to 600 on every frame this box is active.
					Game1.player.noDialogBuffer = 600;
					// CloseBox slides the box out first; once it is out, the flag fires with
					// choices_Selected + 1, both lists drop their front entry, and the next line
					// is formatted.
					if (this.CloseBox)
					{
						if (this.offsetY > 1f)
						{
							// A lerp of 0.3 keeps 70% of the offset each frame, for example 200,
							// 140, 98, until the offset is at most 1.
							this.offsetY = MathHelper.Lerp(this.offsetY, 0f, 0.3f);
						}
						else
						{
							this.CloseBox = false;
							if (this.DLines[0].flag != "")
							{
								DialogLibrary.LineTrigger(this.DLines[0].flag, this.choices_Selected + 1);
							}
							this.DLines.RemoveAt(0);
							this.nameColours.RemoveAt(0);
							if (this.DLines.Count > 0)
							{
								this.FormatAndAdd(this.DLines[0].line);
							}
							else
							{
								if (this.nameColours.Count > 0)
								{
									this.nameColours.Clear();
								}
							}
						}
					}
					else
					{
						if (introLayout)
						{
							// The lerp toward 240 never lands exactly on it, so 239 is the
							// threshold. Starting from 0, the offset goes 72, 122.4, 157.7 and
							// onward, and text waits until it passes 239.
							if (this.offsetY < 239f)
							{
								this.offsetY = MathHelper.Lerp(this.offsetY, 240f, 0.3f);
							}
							else
							{
								// ElapsedGameTime.Milliseconds is the millisecond part of the
								// frame time, added every frame.
								this.typingTimer += gameTime.ElapsedGameTime.Milliseconds;
								if (this.printLineLength < this.CurrentLines[this.currentLine].Length)
								{
									// One character per 20 ms of accumulated time. The timer
									// restarts at 0 after each character, so time beyond 20 ms in
									// a frame is dropped.
									if (this.typingTimer > 20f)
									{
										this.typingTimer = 0f;
										this.printLineLength++;
										if (this.printLineLength < this.CurrentLines[this.currentLine].Length)
										{
											// The tick sound plays for every character except the
											// one that completes the row.
											Game1.playSoundCue("blank014");
											for (int i = 0; i < this.breakList.Count; i++)
											{
												if (this.currentLine == this.breakList[i].Line && this.printLineLength == this.breakList[i].StartInt)
												{
													// A pause point sets the timer to -500, so 520 ms
													// must pass before the next character appears.
													this.typingTimer = -500f;
												}
											}
										}
										else
										{
											// A page holds rows topLine to topLine + 2. Typing
											// moves on by itself only within the page; a full page
											// waits for the confirm button.
											if (this.currentLine < this.CurrentLines.Count - 1 && this.currentLine < this.topLine + 2)
											{
												this.currentLine++;
												this.printLineLength = 0;
											}
											else
											{
												// Choices open only once the last page has been
												// typed out.
												if (this.topLine + 3 >= this.CurrentLines.Count && this.DLines[0].questions != null)
												{
													this.choiceMode = true;
													this.choices_Selected = 0;
													this.choiceXMAX = 300;
													this.choices_Names.Clear();
													for (int j = 0; j < this.DLines[0].questions.Length; j++)
													{
														this.choices_Names.Add(this.DLines[0].questions[j]);
													}
													this.choiceXMAX = 0;
													for (int k = 0; k < this.choices_Names.Count; k++)
													{
														// (int) binds only to X here, so the product is a
														// float. Where textScale is 1, this makes no difference.
														if ((int)Game1.fontPS18.MeasureString(this.choices_Names[k]).X * textScale > this.choiceXMAX)
														{
															this.choiceXMAX = (int)Game1.fontPS18.MeasureString(this.choices_Names[k]).X * (int)textScale;
														}
													}
													// Rounds the widest option plus 64 down to a
													// multiple of 40 and adds 40, with a floor of 300. A
													// 250 px option gives 314 / 40 * 40 + 40 = 320; a
													// 100 px option gives 200, which is raised to 300.
													this.choiceXMAX = (this.choiceXMAX + 64) / 40 * 40 + 40;
													if (this.choiceXMAX < 300)
													{
														this.choiceXMAX = 300;
													}
												}
											}
										}
									}
								}
								else
								{
									// While the row is complete the timer keeps counting and wraps
									// to 0 after 800 ms.
									if (this.typingTimer > 800f)
									{
										this.typingTimer = 0f;
									}
								}
								if (this.choiceMode)
								{
									// Input waits until the panels finish sliding. choiceX moves
									// in steps of 40, so for a choiceXMAX of 300 it must reach 320
									// (> 290), and for 320 it must also reach 320 (> 310).
									if (this.choiceX > this.choiceXMAX - 10)
									{
										// Down and Up wrap around the option list.
										if (Input.PressedDown())
										{
											Game1.playSoundCue("blank016");
											this.choices_Selected++;
											if (this.choices_Selected > this.choices_Names.Count - 1)
											{
												this.choices_Selected = 0;
											}
										}
										if (Input.PressedUp())
										{
											Game1.playSoundCue("blank016");
											this.choices_Selected--;
											if (this.choices_Selected < 0)
											{
												this.choices_Selected = this.choices_Names.Count - 1;
											}
										}
										if (Input.A_Menu_Pressed())
										{
											Game1.playSoundCue("blank015");
											this.choiceMode = false;
											if (this.DLines[0].flag != "")
											{
												// Choices reach LineTrigger numbered from 1; the
												// plain confirm path below passes 0.
												DialogLibrary.LineTrigger(this.DLines[0].flag, this.choices_Selected + 1);
											}
											this.DLines.RemoveAt(0);
											this.nameColours.RemoveAt(0);
											if (this.DLines.Count > 0)
											{
												this.FormatAndAdd(this.DLines[0].line);
											}
											else
											{
												if (this.nameColours.Count > 0)
												{
													this.nameColours.Clear();
												}
											}
											this.choiceMode = false;
										}
									}
								}
								else
								{
									if (Input.A_Menu_Pressed())
									{
										// Confirm acts on the page only when the last shown row
										// (the page's third row, or the line's last row) is fully
										// typed; otherwise it completes the page at once.
										bool atPageEnd = this.currentLine == this.CurrentLines.Count - 1 || this.currentLine == this.topLine + 2;
										if (atPageEnd && this.printLineLength >= this.CurrentLines[this.currentLine].Length)
										{
											// More rows remain: the next page starts at the
											// following row, which is topLine + 3 because
											// currentLine was topLine + 2.
											if (this.currentLine < this.CurrentLines.Count - 1)
											{
												this.printLineLength = 0;
												this.currentLine++;
												this.topLine += 3;
												this.printLineLength = 0;
											}
											else
											{
												if (this.DLines[0].flag != "")
												{
													// The line is done: its flag fires with 0, both
													// lists lose their front entry, and the next
													// speaker's sound plays before that line is
													// formatted. Here playNameSound gets the displayed
													// speaker name stored in DLines.
													DialogLibrary.LineTrigger(this.DLines[0].flag, 0);
												}
												this.DLines.RemoveAt(0);
												this.nameColours.RemoveAt(0);
												if (this.DLines.Count > 0)
												{
													this.playNameSound(this.DLines[0].name);
													this.FormatAndAdd(this.DLines[0].line);
												}
											}
										}
										else
										{
											// Rows above currentLine are always drawn in full, so
											// setting only the page's last row to its full length
											// shows the whole page.
											if (this.topLine + 3 < this.CurrentLines.Count)
											{
												this.currentLine = this.topLine + 2;
												this.printLineLength = this.CurrentLines[this.currentLine].Length;
											}
											else
											{
												this.currentLine = this.CurrentLines.Count - 1;
												this.printLineLength = this.CurrentLines[this.currentLine].Length;
												// If skipping reaches the last page, choices open
												// straight away, the same as when typing finishes
												// there.
												if (this.DLines[0].questions != null)
												{
													this.choiceMode = true;
													this.choices_Selected = 0;
													this.choiceXMAX = 300;
													this.choices_Names.Clear();
													for (int l = 0; l < this.DLines[0].questions.Length; l++)
													{
														this.choices_Names.Add(this.DLines[0].questions[l]);
													}
													this.choiceXMAX = 0;
													for (int m = 0; m < this.choices_Names.Count; m++)
													{
														if ((int)Game1.fontPS18.MeasureString(this.choices_Names[m]).X * textScale > this.choiceXMAX)
														{
															this.choiceXMAX = (int)Game1.fontPS18.MeasureString(this.choices_Names[m]).X * (int)textScale;
														}
													}
													this.choiceXMAX = (this.choiceXMAX + 64) / 40 * 40 + 40;
													if (this.choiceXMAX < 300)
													{
														this.choiceXMAX = 300;
													}
												}
											}
										}
									}
								}
							}
						}
						else
						{
							// Same flow as the intro branch, with a slide target of 200 reached at
							// 199.
							if (this.offsetY < 199f)
							{
								this.offsetY = MathHelper.Lerp(this.offsetY, 200f, 0.3f);
							}
							else
							{
								this.typingTimer += gameTime.ElapsedGameTime.Milliseconds;
								if (this.printLineLength < this.CurrentLines[this.currentLine].Length)
								{
									if (this.typingTimer > 20f)
									{
										this.typingTimer = 0f;
										this.printLineLength++;
										if (this.printLineLength < this.CurrentLines[this.currentLine].Length)
										{
											Game1.playSoundCue("blank014");
											for (int n = 0; n < this.breakList.Count; n++)
											{
												if (this.currentLine == this.breakList[n].Line && this.printLineLength == this.breakList[n].StartInt)
												{
													this.typingTimer = -500f;
												}
											}
										}
										else
										{
											if (this.currentLine < this.CurrentLines.Count - 1 && this.currentLine < this.topLine + 2)
											{
												this.currentLine++;
												this.printLineLength = 0;
											}
											else
											{
												if (this.topLine + 3 >= this.CurrentLines.Count && this.DLines[0].questions != null)
												{
													this.choiceMode = true;
													this.choices_Selected = 0;
													this.choiceXMAX = 300;
													this.choices_Names.Clear();
													for (int i = 0; i < this.DLines[0].questions.Length; i++)
													{
														this.choices_Names.Add(this.DLines[0].questions[i]);
													}
													this.choiceXMAX = 0;
													for (int i = 0; i < this.choices_Names.Count; i++)
													{
														if ((int)Game1.fontPS18.MeasureString(this.choices_Names[i]).X * textScale > this.choiceXMAX)
														{
															this.choiceXMAX = (int)Game1.fontPS18.MeasureString(this.choices_Names[i]).X * (int)textScale;
														}
													}
													this.choiceXMAX = (this.choiceXMAX + 64) / 40 * 40 + 40;
													if (this.choiceXMAX < 300)
													{
														this.choiceXMAX = 300;
													}
												}
											}
										}
									}
								}
								else
								{
									if (this.typingTimer > 800f)
									{
										this.typingTimer = 0f;
									}
								}
								if (this.choiceMode)
								{
									if (this.choiceX > this.choiceXMAX - 10)
									{
										if (Input.PressedDown())
										{
											Game1.playSoundCue("blank016");
											this.choices_Selected++;
											if (this.choices_Selected > this.choices_Names.Count - 1)
											{
												this.choices_Selected = 0;
											}
										}
										if (Input.PressedUp())
										{
											Game1.playSoundCue("blank016");
											this.choices_Selected--;
											if (this.choices_Selected < 0)
											{
												this.choices_Selected = this.choices_Names.Count - 1;
											}
										}
										if (Input.A_Menu_Pressed())
										{
											Game1.playSoundCue("blank015");
											this.choiceMode = false;
											if (this.DLines[0].flag != "")
											{
												DialogLibrary.LineTrigger(this.DLines[0].flag, this.choices_Selected + 1);
											}
											this.DLines.RemoveAt(0);
											this.nameColours.RemoveAt(0);
											if (this.DLines.Count > 0)
											{
												this.FormatAndAdd(this.DLines[0].line);
											}
											else
											{
												if (this.nameColours.Count > 0)
												{
													this.nameColours.Clear();
												}
											}
											this.choiceMode = false;
										}
									}
								}
								else
								{
									if (Input.A_Menu_Pressed())
									{
										bool atPageEnd = this.currentLine == this.CurrentLines.Count - 1 || this.currentLine == this.topLine + 2;
										if (atPageEnd && this.printLineLength >= this.CurrentLines[this.currentLine].Length)
										{
											if (this.currentLine < this.CurrentLines.Count - 1)
											{
												this.printLineLength = 0;
												this.currentLine++;
												this.topLine += 3;
												this.printLineLength = 0;
											}
											else
											{
												if (this.DLines[0].flag != "")
												{
													DialogLibrary.LineTrigger(this.DLines[0].flag, 0);
												}
												this.DLines.RemoveAt(0);
												this.nameColours.RemoveAt(0);
												if (this.DLines.Count > 0)
												{
													this.playNameSound(this.DLines[0].name);
													this.FormatAndAdd(this.DLines[0].line);
												}
											}
										}
										else
										{
											if (this.topLine + 3 < this.CurrentLines.Count)
											{
												this.currentLine = this.topLine + 2;
												this.printLineLength = this.CurrentLines[this.currentLine].Length;
											}
											else
											{
												this.currentLine = this.CurrentLines.Count - 1;
												this.printLineLength = this.CurrentLines[this.currentLine].Length;
												if (this.DLines[0].questions != null)
												{
													this.choiceMode = true;
													this.choices_Selected = 0;
													this.choiceXMAX = 300;
													this.choices_Names.Clear();
													for (int i = 0; i < this.DLines[0].questions.Length; i++)
													{
														this.choices_Names.Add(this.DLines[0].questions[i]);
													}
													this.choiceXMAX = 0;
													for (int i = 0; i < this.choices_Names.Count; i++)
													{
														if ((int)Game1.fontPS18.MeasureString(this.choices_Names[i]).X * textScale > this.choiceXMAX)
														{
															this.choiceXMAX = (int)Game1.fontPS18.MeasureString(this.choices_Names[i]).X * (int)textScale;
														}
													}
													this.choiceXMAX = (this.choiceXMAX + 64) / 40 * 40 + 40;
													if (this.choiceXMAX < 300)
													{
														this.choiceXMAX = 300;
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
			}
			else
			{
				// With no line to show, or while the narrator speaks, the box slides back toward 0
				// by the same lerp; Draw stops drawing it once offsetY is no longer positive.
				if (this.offsetY > 0f)
				{
					this.offsetY = MathHelper.Lerp(this.offsetY, 0f, 0.3f);
				}
			}
			// choiceX starts at 0 and only moves by 40, so it stays a multiple of 40 and returns
			// exactly to 0 when the choices close.
			if (this.choiceMode)
			{
				if (this.choiceX < this.choiceXMAX)
				{
					this.choiceX += 40;
				}
			}
			else
			{
				if (this.choiceX > 0)
				{
					this.choiceX -= 40;
				}
			}
		}
		/// <summary>
		/// Renders the box, speaker tab, up to three rows of the current page, coloured words,
		/// button icons, the page arrow and the choice panels from the state Update keeps. Only the
		/// row at currentLine is cut to printLineLength; rows above it on the page are drawn whole.
		/// </summary>
		public void Draw(SpriteBatch spriteBatch)
		{
			float textScale = 1f;
			Game1.theFont = Game1.fontPS18;
			bool introLayout = false;
			if (Game1.LevelName == "intro.tmx")
			{
				introLayout = true;
			}
			if (this.offsetY > 0f)
			{
				// The box is 900 px wide, centred, and raised offsetY above ScreenHeight + 20: at
				// offsetY 200 its top is at ScreenHeight - 180, and at 0 it is off screen.
				Vector2 boxPosition = new Vector2(Game1.ScreenWidth / 2 - 450, Game1.ScreenHeight - 180 + 200 - (int)this.offsetY);
				// A nine-slice frame from 4x4 source tiles at scale 4: 16 px corners and a middle
				// stretched 217 by 30 tiles, giving 16 + 868 + 16 = 900 px wide and 16 + 120 + 16
				// = 152 px high. The intro layout draws no frame.
				if (!introLayout)
				{
					spriteBatch.Draw(Game1.masterTileset, boxPosition, new Rectangle(320, 96, 4, 4), Color.White, 0f, new Vector2(0f, 0f), 4f, SpriteEffects.None, 0f);
					spriteBatch.Draw(Game1.masterTileset, boxPosition + new Vector2(0f, 16f), new Rectangle(320, 100, 4, 4), Color.White, 0f, new Vector2(0f, 0f), new Vector2(4f, 30f), SpriteEffects.None, 0f);
					spriteBatch.Draw(Game1.masterTileset, boxPosition + new Vector2(0f, 136f), new Rectangle(320, 104, 4, 4), Color.White, 0f, new Vector2(0f, 0f), 4f, SpriteEffects.None, 0f);
					spriteBatch.Draw(Game1.masterTileset, boxPosition + new Vector2(16f, 0f), new Rectangle(324, 96, 4, 4), Color.White, 0f, new Vector2(0f, 0f), new Vector2(217f, 4f), SpriteEffects.None, 0f);
					spriteBatch.Draw(Game1.masterTileset, boxPosition + new Vector2(16f, 16f), new Rectangle(324, 100, 4, 4), Color.White, 0f, new Vector2(0f, 0f), new Vector2(217f, 30f), SpriteEffects.None, 0f);
					spriteBatch.Draw(Game1.masterTileset, boxPosition + new Vector2(16f, 136f), new Rectangle(324, 104, 4, 4), Color.White, 0f, new Vector2(0f, 0f), new Vector2(217f, 4f), SpriteEffects.None, 0f);
					spriteBatch.Draw(Game1.masterTileset, boxPosition + new Vector2(884f, 0f), new Rectangle(328, 96, 4, 4), Color.White, 0f, new Vector2(0f, 0f), 4f, SpriteEffects.None, 0f);
					spriteBatch.Draw(Game1.masterTileset, boxPosition + new Vector2(884f, 16f), new Rectangle(328, 100, 4, 4), Color.White, 0f, new Vector2(0f, 0f), new Vector2(4f, 30f), SpriteEffects.None, 0f);
					spriteBatch.Draw(Game1.masterTileset, boxPosition + new Vector2(884f, 136f), new Rectangle(328, 104, 4, 4), Color.White, 0f, new Vector2(0f, 0f), 4f, SpriteEffects.None, 0f);
				}
				if (this.DLines.Count > 0)
				{
					// Text appears only when the box is almost fully in: over 190, or over 230 in
					// the intro.
					if ((this.offsetY > 190f && !introLayout) || (this.offsetY > 230f & introLayout))
					{
						// Clamps printLineLength so Substring cannot run past the row.
						if (this.printLineLength > this.CurrentLines[this.currentLine].Length)
						{
							this.printLineLength = this.CurrentLines[this.currentLine].Length;
						}
						string typedText = this.CurrentLines[this.currentLine].Substring(0, this.printLineLength);
						if (!introLayout)
						{
							// The name tab is a 20 px left cap, a 1 px middle stretched to the
							// name width plus 2, and a right cap after it.
							int nameWidth = (int)Game1.theFont.MeasureString(this.DLines[0].name).X + 2;
							spriteBatch.Draw(Game1.masterTileset, boxPosition + new Vector2(16f, -44f), new Rectangle(320, 112, 5, 14), Color.White, 0f, new Vector2(0f, 0f), 4f, SpriteEffects.None, 0f);
							spriteBatch.Draw(Game1.masterTileset, boxPosition + new Vector2(36f, -44f), new Rectangle(328, 112, 1, 14), Color.White, 0f, new Vector2(0f, 0f), new Vector2(nameWidth * textScale, 4f), SpriteEffects.None, 0f);
							spriteBatch.Draw(Game1.masterTileset, boxPosition + new Vector2(36f + nameWidth * textScale, -44f), new Rectangle(331, 112, 5, 14), Color.White, 0f, new Vector2(0f, 0f), 4f, SpriteEffects.None, 0f);
						}
						if (Game1.Language == Game1.Languages.Japanese)
						{
							// This shift changes boxPosition for everything drawn after it,
							// including text, icons and the arrow.
							boxPosition.Y -= 6f;
						}
						spriteBatch.DrawString(Game1.theFont, this.DLines[0].name, boxPosition + new Vector2(38f, -26f), this.nameColours[0]);
						Color color = new Color(31, 27, 14);
						if (introLayout)
						{
							color = new Color(255, 255, 255);
						}
						// Rows are 40 px apart at y 28, 68 and 108. ReplaceWithGraphic gets
						// offsets 0, 40 and 80 because it adds its own y near the first row.
						if (this.currentLine == this.topLine)
						{
							spriteBatch.DrawString(Game1.theFont, typedText, boxPosition + new Vector2(30f, 28f), color);
							this.ReplaceWithGraphic(spriteBatch, typedText, boxPosition + new Vector2(0f, 0f), "#", textScale);
							this.ReplaceWithGraphic(spriteBatch, typedText, boxPosition + new Vector2(0f, 0f), "$", textScale);
							this.ReplaceWithGraphic(spriteBatch, typedText, boxPosition + new Vector2(0f, 0f), "{", textScale);
							this.ReplaceWithGraphic(spriteBatch, typedText, boxPosition + new Vector2(0f, 0f), "^", textScale);
						}
						else
						{
							if (this.currentLine == this.topLine + 1)
							{
								spriteBatch.DrawString(Game1.theFont, this.CurrentLines[this.topLine], boxPosition + new Vector2(30f, 28f), color);
								spriteBatch.DrawString(Game1.theFont, typedText, boxPosition + new Vector2(30f, 68f), color);
								this.ReplaceWithGraphic(spriteBatch, this.CurrentLines[this.topLine], boxPosition + new Vector2(0f, 0f), "#", textScale);
								this.ReplaceWithGraphic(spriteBatch, this.CurrentLines[this.topLine], boxPosition + new Vector2(0f, 0f), "$", textScale);
								this.ReplaceWithGraphic(spriteBatch, this.CurrentLines[this.topLine], boxPosition + new Vector2(0f, 0f), "{", textScale);
								this.ReplaceWithGraphic(spriteBatch, this.CurrentLines[this.topLine], boxPosition + new Vector2(0f, 0f), "^", textScale);
								this.ReplaceWithGraphic(spriteBatch, typedText, boxPosition + new Vector2(0f, 40f), "#", textScale);
								this.ReplaceWithGraphic(spriteBatch, typedText, boxPosition + new Vector2(0f, 40f), "$", textScale);
								this.ReplaceWithGraphic(spriteBatch, typedText, boxPosition + new Vector2(0f, 40f), "{", textScale);
								this.ReplaceWithGraphic(spriteBatch, typedText, boxPosition + new Vector2(0f, 40f), "^", textScale);
							}
							else
							{
								if (this.currentLine == this.topLine + 2)
								{
									spriteBatch.DrawString(Game1.theFont, this.CurrentLines[this.topLine], boxPosition + new Vector2(30f, 28f), color);
									spriteBatch.DrawString(Game1.theFont, this.CurrentLines[this.topLine + 1], boxPosition + new Vector2(30f, 68f), color);
									spriteBatch.DrawString(Game1.theFont, typedText, boxPosition + new Vector2(30f, 108f), color);
									this.ReplaceWithGraphic(spriteBatch, this.CurrentLines[this.topLine], boxPosition + new Vector2(0f, 0f), "#", textScale);
									this.ReplaceWithGraphic(spriteBatch, this.CurrentLines[this.topLine], boxPosition + new Vector2(0f, 0f), "$", textScale);
									this.ReplaceWithGraphic(spriteBatch, this.CurrentLines[this.topLine], boxPosition + new Vector2(0f, 0f), "{", textScale);
									this.ReplaceWithGraphic(spriteBatch, this.CurrentLines[this.topLine], boxPosition + new Vector2(0f, 0f), "^", textScale);
									this.ReplaceWithGraphic(spriteBatch, this.CurrentLines[this.topLine + 1], boxPosition + new Vector2(0f, 40f), "#", textScale);
									this.ReplaceWithGraphic(spriteBatch, this.CurrentLines[this.topLine + 1], boxPosition + new Vector2(0f, 40f), "$", textScale);
									this.ReplaceWithGraphic(spriteBatch, this.CurrentLines[this.topLine + 1], boxPosition + new Vector2(0f, 40f), "{", textScale);
									this.ReplaceWithGraphic(spriteBatch, this.CurrentLines[this.topLine + 1], boxPosition + new Vector2(0f, 40f), "^", textScale);
									this.ReplaceWithGraphic(spriteBatch, typedText, boxPosition + new Vector2(0f, 80f), "#", textScale);
									this.ReplaceWithGraphic(spriteBatch, typedText, boxPosition + new Vector2(0f, 80f), "$", textScale);
									this.ReplaceWithGraphic(spriteBatch, typedText, boxPosition + new Vector2(0f, 80f), "{", textScale);
									this.ReplaceWithGraphic(spriteBatch, typedText, boxPosition + new Vector2(0f, 80f), "^", textScale);
								}
							}
						}
						// Coloured words are drawn over the plain text at the same spot, x being
						// 30 plus the width of the row before StartInt, so the colour covers the
						// plain letters.
						for (int i = 0; i < this.colourWords.Count; i++)
						{
							if (this.colourWords[i].Line >= this.topLine && this.colourWords[i].Line <= this.topLine + 2)
							{
								int rowOffset = 0;
								if (this.colourWords[i].Line == this.topLine + 1)
								{
									rowOffset = 40;
								}
								else
								{
									if (this.colourWords[i].Line == this.topLine + 2)
									{
										rowOffset = 80;
									}
								}
								// Rows above the typing row show the whole word; on the typing row
								// only the part already revealed is drawn. For example, StartInt
								// 4, Length 5 and printLineLength 6 draw the first 2 letters.
								if (this.currentLine > this.colourWords[i].Line)
								{
									spriteBatch.DrawString(Game1.theFont, this.colourWords[i].Word, boxPosition + new Vector2(30f, 28f) + new Vector2((int)(Game1.theFont.MeasureString(this.CurrentLines[this.colourWords[i].Line].Substring(0, this.colourWords[i].StartInt)).X * textScale), rowOffset), this.colourWords[i].Colour, 0f, Vector2.Zero, textScale, SpriteEffects.None, 0f);
								}
								else
								{
									if (this.currentLine == this.colourWords[i].Line && this.printLineLength >= this.colourWords[i].StartInt)
									{
										if (this.printLineLength >= this.colourWords[i].StartInt + this.colourWords[i].Length)
										{
											spriteBatch.DrawString(Game1.theFont, this.colourWords[i].Word, boxPosition + new Vector2(30f, 28f) + new Vector2((int)(Game1.theFont.MeasureString(this.CurrentLines[this.colourWords[i].Line].Substring(0, this.colourWords[i].StartInt)).X * textScale), rowOffset), this.colourWords[i].Colour, 0f, Vector2.Zero, textScale, SpriteEffects.None, 0f);
										}
										else
										{
											int typedLength = this.printLineLength - this.colourWords[i].StartInt;
											spriteBatch.DrawString(Game1.theFont, this.colourWords[i].Word.Substring(0, typedLength), boxPosition + new Vector2(30f, 28f) + new Vector2((int)(Game1.theFont.MeasureString(this.CurrentLines[this.colourWords[i].Line].Substring(0, this.colourWords[i].StartInt)).X * textScale), rowOffset), this.colourWords[i].Colour, 0f, Vector2.Zero, textScale, SpriteEffects.None, 0f);
										}
									}
								}
							}
						}
						// The page arrow shows when the row is typed out and no choice panel is
						// visible; one sprite is used while more rows follow this page, another on
						// the last page.
						if (!introLayout && this.printLineLength == this.CurrentLines[this.currentLine].Length && this.choiceX < 1)
						{
							if (this.topLine < this.CurrentLines.Count - 3)
							{
								spriteBatch.Draw(Game1.masterTileset, boxPosition + new Vector2(888f, 128f), new Rectangle(336, 96, 13, 14), Color.White, 0f, new Vector2(4f), 4f, SpriteEffects.None, 0f);
							}
							else
							{
								spriteBatch.Draw(Game1.masterTileset, boxPosition + new Vector2(888f, 128f), new Rectangle(349, 96, 13, 14), Color.White, 0f, new Vector2(4f), 4f, SpriteEffects.None, 0f);
							}
						}
					}
				}
			}
			if (this.choiceX > 0)
			{
				// Options stack upward from just above the box, 100 px apart. With ScreenHeight
				// 720 and two options, the first top is 720 - 180 - 200 - 16 = 324 and the second
				// is 424.
				int choicesTop = Game1.ScreenHeight / 2 + Game1.ScreenHeight / 2 - 180 - this.choices_Names.Count * 100 - 16;
				for (int j = 0; j < this.choices_Names.Count; j++)
				{
					// Panels slide in from the right edge by choiceX; the selected one sticks out
					// 48 px further and is tinted yellow.
					int panelWidth = this.choiceX;
					Color panelColour = Color.White;
					if (this.choices_Selected == j)
					{
						panelWidth += 48;
						panelColour = new Color(255, 255, 100);
					}
					Vector2 panelPosition = new Vector2(Game1.ScreenWidth - panelWidth, choicesTop + j * 100);
					spriteBatch.Draw(Game1.masterTileset, panelPosition + new Vector2(0f, 0f), new Rectangle(368, 96, 4, 22), panelColour, 0f, new Vector2(0f, 0f), 4f, SpriteEffects.None, 0f);
					// The middle is stretched (panelWidth - 48) / 4 tiles of 4 px, so it spans
					// about panelWidth - 48 px between the 16 px caps; the integer division drops
					// up to 3 px.
					spriteBatch.Draw(Game1.masterTileset, panelPosition + new Vector2(16f, 0f), new Rectangle(372, 96, 4, 22), panelColour, 0f, new Vector2(0f, 0f), new Vector2((panelWidth - 48) / 4, 4f), SpriteEffects.None, 0f);
					spriteBatch.Draw(Game1.masterTileset, panelPosition + new Vector2(panelWidth - 32, 0f), new Rectangle(376, 96, 4, 22), panelColour, 0f, new Vector2(0f, 0f), 4f, SpriteEffects.None, 0f);
					// The origin is half the text height, so each option is centred vertically on
					// y 48.
					spriteBatch.DrawString(Game1.theFont, this.choices_Names[j], panelPosition + new Vector2(32f, 48f), Color.Black, 0f, new Vector2(0f, Game1.theFont.MeasureString(this.choices_Names[j]).Y / 2f), textScale, SpriteEffects.None, 0f);
				}
			}
		}
		/// <summary>
		/// Draws a button icon over the first occurrence of key in a row: '#' uses the A binding,
		/// '$' B, '{' C and '^' D. The icon's x is the measured width of the text before the key,
		/// so it sits over the key character that DrawString already printed. For '#' a second icon
		/// goes at the last '#' when that differs from the first; any other occurrences get none.
		/// </summary>
		private void ReplaceWithGraphic(SpriteBatch spriteBatch, string tempLine, Vector2 position, string key, float textScale)
		{
			if (tempLine.Contains(key))
			{
				int iconX = tempLine.IndexOf(key);
				iconX = (int)(Game1.fontPS18.MeasureString(tempLine.Substring(0, iconX)).X * textScale);
				int yShift = 0;
				if (Game1.Language == Game1.Languages.Japanese)
				{
					yShift += 2;
				}
				if (Input.UsingController)
				{
					// Face buttons A, B, X and Y map to sprite columns 0 to 3. The A binding sets
					// the default, which the other keys override below; a binding outside these
					// four keeps the column found before.
					int buttonColumn = 0;
					if (Input.A_Button == Buttons.A)
					{
						buttonColumn = 0;
					}
					else
					{
						if (Input.A_Button == Buttons.B)
						{
							buttonColumn = 1;
						}
						else
						{
							if (Input.A_Button == Buttons.X)
							{
								buttonColumn = 2;
							}
							else
							{
								if (Input.A_Button == Buttons.Y)
								{
									buttonColumn = 3;
								}
							}
						}
					}
					if (key == "{")
					{
						if (Input.C_Button == Buttons.A)
						{
							buttonColumn = 0;
						}
						else
						{
							if (Input.C_Button == Buttons.B)
							{
								buttonColumn = 1;
							}
							else
							{
								if (Input.C_Button == Buttons.X)
								{
									buttonColumn = 2;
								}
								else
								{
									if (Input.C_Button == Buttons.Y)
									{
										buttonColumn = 3;
									}
								}
							}
						}
					}
					if (key == "$")
					{
						if (Input.B_Button == Buttons.A)
						{
							buttonColumn = 0;
						}
						else
						{
							if (Input.B_Button == Buttons.B)
							{
								buttonColumn = 1;
							}
							else
							{
								if (Input.B_Button == Buttons.X)
								{
									buttonColumn = 2;
								}
								else
								{
									if (Input.B_Button == Buttons.Y)
									{
										buttonColumn = 3;
									}
								}
							}
						}
					}
					if (key == "^")
					{
						if (Input.D_Button == Buttons.A)
						{
							buttonColumn = 0;
						}
						else
						{
							if (Input.D_Button == Buttons.B)
							{
								buttonColumn = 1;
							}
							else
							{
								if (Input.D_Button == Buttons.X)
								{
									buttonColumn = 2;
								}
								else
								{
									if (Input.D_Button == Buttons.Y)
									{
										buttonColumn = 3;
									}
								}
							}
						}
					}
					// Icons come from row 672 + ControllerButtonRow * 16 of the tileset, 11 px per
					// column, drawn at scale 3.
					spriteBatch.Draw(Game1.masterTileset, position + new Vector2(iconX + 20, 19 + yShift), new Rectangle(buttonColumn * 11, 672 + Game1.ControllerButtonRow * 16, 11, 12), Color.White, 0f, Vector2.Zero, 3f, SpriteEffects.None, 0f);
				}
				else
				{
					// Keyboard bindings show a key cap holding the first character of the key's
					// name.
					string keyName = Game1.KeyName(Input.A_Key.ToString());
					if (key == "$")
					{
						keyName = Game1.KeyName(Input.B_Key.ToString());
					}
					if (key == "{")
					{
						keyName = Game1.KeyName(Input.C_Key.ToString());
					}
					if (key == "^")
					{
						keyName = Game1.KeyName(Input.D_Key.ToString());
					}
					if (keyName.Length > 1)
					{
						keyName = keyName.Substring(0, 1);
					}
					spriteBatch.Draw(Game1.masterTileset, position + new Vector2(iconX + 16, 18 + yShift), new Rectangle(464, 101, 11, 11), Color.White, 0f, new Vector2(0f), 4f, SpriteEffects.None, 1f);
					spriteBatch.DrawString(Game1.font0b, Game1.KeyName(keyName), position + new Vector2(iconX + 16 + 22, 44 + yShift), Color.Black, 0f, Game1.font0b.MeasureString(keyName) / 2f, 2f, SpriteEffects.None, 0f);
				}
				if (key == "#")
				{
					iconX = tempLine.IndexOf("#");
					int secondIndex = tempLine.LastIndexOf('#');
					// With a single '#' both indexes match and nothing more is drawn.
					if (iconX != secondIndex)
					{
						iconX = (int)(Game1.fontPS18.MeasureString(tempLine.Substring(0, secondIndex)).X * textScale);
						yShift = 0;
						if (Game1.Language == Game1.Languages.Japanese)
						{
							yShift += 2;
						}
						if (Input.UsingController)
						{
							int buttonColumn = 0;
							if (Input.A_Button == Buttons.A)
							{
								buttonColumn = 0;
							}
							else
							{
								if (Input.A_Button == Buttons.B)
								{
									buttonColumn = 1;
								}
								else
								{
									if (Input.A_Button == Buttons.X)
									{
										buttonColumn = 2;
									}
									else
									{
										if (Input.A_Button == Buttons.Y)
										{
											buttonColumn = 3;
										}
									}
								}
							}
							spriteBatch.Draw(Game1.masterTileset, position + new Vector2(iconX + 20, 19 + yShift), new Rectangle(buttonColumn * 11, 672 + Game1.ControllerButtonRow * 16, 11, 12), Color.White, 0f, Vector2.Zero, 3f, SpriteEffects.None, 0f);
						}
						else
						{
							string keyName = Game1.KeyName(Input.A_Key.ToString());
							if (keyName.Length > 1)
							{
								keyName = keyName.Substring(0, 1);
							}
							spriteBatch.Draw(Game1.masterTileset, position + new Vector2(iconX + 16, 18 + yShift), new Rectangle(464, 101, 11, 11), Color.White, 0f, new Vector2(0f), 4f, SpriteEffects.None, 1f);
							spriteBatch.DrawString(Game1.font0b, Game1.KeyName(keyName), position + new Vector2(iconX + 16 + 22, 44 + yShift), Color.Black, 0f, Game1.font0b.MeasureString(keyName) / 2f, 2f, SpriteEffects.None, 0f);
						}
					}
				}
			}
		}
		/// <summary>
		/// Sets the name colour for a line with no explicit colour, matching "Lily" and "Chrys"
		/// anywhere in the name and the other names exactly; all other names get colour "Y". The
		/// speaker sound plays only for a line added to an empty queue, because later lines play
		/// theirs in Update when they reach the front.
		/// </summary>
		private void processName(string Name)
		{
			if (this.DLines.Count == 0)
			{
				this.playNameSound(Name);
			}
			if (Name.Contains("Lily"))
			{
				this.nameColours.Add(Globaler.ReturnColour("B"));
			}
			else
			{
				if (Name.Contains("Chrys"))
				{
					this.nameColours.Add(Globaler.ReturnColour("D"));
				}
				else
				{
					if (Name == "Grandpa" || Name == "Grandma")
					{
						this.nameColours.Add(Globaler.ReturnColour("N"));
					}
					else
					{
						if (Name == "Goblin King" || Name == "Minotaur King")
						{
							this.nameColours.Add(Globaler.ReturnColour("A"));
						}
						else
						{
							this.nameColours.Add(Globaler.ReturnColour("Y"));
						}
					}
				}
			}
		}
		/// <summary>
		/// Plays the speaker's sound by exact name, with unknown names and "King Orchid" both
		/// getting hop_7. Lily's sound also bounces the player outside the intro level.
		/// </summary>
		private void playNameSound(string name)
		{
			if (name == "Lily")
			{
				Game1.playSoundCue("hop_8");
				if (Game1.LevelName != "intro.tmx")
				{
					Game1.player.bounce(4.2f, 0.2f, 0);
				}
			}
			else
			{
				if (name == "Chrys")
				{
					Game1.playSoundCue("hop_9");
				}
				else
				{
					if (name == "Grandpa" || name == "Grandma")
					{
						Game1.playSoundCue("blank009");
					}
					else
					{
						if (name == "Morkla")
						{
							Game1.playSoundCue("blank110");
						}
						else
						{
							if (name == "King Orchid")
							{
								Game1.playSoundCue("hop_7");
							}
							else
							{
								Game1.playSoundCue("hop_7");
							}
						}
					}
				}
			}
		}
	}
}
