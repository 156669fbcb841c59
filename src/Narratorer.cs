/*
 * Runs a queued speech-box system. AddLine pushes a speaker's line with its screen position, name
 * colour, optional flag and answer choices; whenever DLines is non-empty, index 0 of the parallel
 * lists DLines, clockPositions and nameColours is the line on screen. FormatAndAdd turns that
 * front entry's text into wrapped display lines, moving colour tags and '@' pause marks into
 * position lists. Update, called each frame, animates the box open and shut, types one character
 * at a time, pages three lines at a time and reads A, up and down for advancing and answering.
 * Draw uses the same state to place the box, print the typed text, overlay coloured words and
 * slide answer panels in from the right.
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
    /// Shows at most three wrapped lines per page: topLine is the page's first line and
    /// currentLine, the one being typed, stays between topLine and topLine + 2.
    /// </summary>
    public class Narratorer
    {
        /// <summary>
        /// Index into CurrentLines of the line currently being typed; lines before it on the page
        /// are drawn in full.
        /// </summary>
        public int currentLine;
        /// <summary>
        /// First wrapped line of the visible page; it only moves in steps of 3 when A turns the
        /// page.
        /// </summary>
        public int topLine;
        /// <summary>
        /// Milliseconds since the last typed character; set to -500 at a pause mark, so the next
        /// character waits about 520 ms.
        /// </summary>
        public float typingTimer;
        /// <summary>
        /// Box size from 0 to 1, driven by the tweener; Update treats exactly 0 as a box still to
        /// open, Draw shows text only above 0.9 and A is read only above 0.8.
        /// </summary>
        public float boxScale;
        /// <summary>
        /// Set when the closing tween starts; Update waits for boxScale to fall to 0.1 or less
        /// before removing the front line.
        /// </summary>
        public bool CloseBox;
        public Tweener tweener;
        /// <summary>
        /// Queue of pending lines; entry 0 is the one shown and the only one that has been
        /// formatted.
        /// </summary>
        public List<DialogueLine> DLines = new List<DialogueLine>();
        /// <summary>
        /// Wrapped display lines of DLines[0], with tags and '@' marks removed and one space
        /// dropped at each English break.
        /// </summary>
        public List<string> CurrentLines = new List<string>();
        /// <summary>
        /// Number of characters of CurrentLines[currentLine] shown so far.
        /// </summary>
        public int printLineLength = 1;
        /// <summary>
        /// Recomputed by Draw each frame from the number of wrapped lines.
        /// </summary>
        public int boxHeight = 140;
        public string publicLine = "";

        /// <summary>
        /// Coloured words of the front line; after FormatAndAdd, StartInt is a column and Line a
        /// row in CurrentLines.
        /// </summary>
        private List<ColorWord> colourWords = new List<ColorWord>();
        /// <summary>
        /// Pause positions from '@' marks; only StartInt and Line of each entry are used.
        /// </summary>
        private List<ColorWord> breakList = new List<ColorWord>();
        /// <summary>
        /// Box position per queued line, kept in step with DLines.
        /// </summary>
        private List<int> clockPositions = new List<int>();
        /// <summary>
        /// Name colour per queued line, kept in step with DLines.
        /// </summary>
        private List<Color> nameColours = new List<Color>();

        /// <summary>
        /// How far the answer panels have slid in from the right edge, moved 40 px per Update.
        /// </summary>
        private int choiceX;
        /// <summary>
        /// Target slide distance for the current answers, from the widest answer text.
        /// </summary>
        private int choiceXMAX = 400;
        private bool choiceMode;
        private List<string> choices_Names = new List<string>();
        /// <summary>
        /// Zero-based index of the highlighted answer.
        /// </summary>
        private int choices_Selected = 0;

        public Narratorer()
        {
            tweener = new Tweener();
        }

        /// <summary>
        /// Queues one line of dialogue, translating text and answers when the language isn't
        /// English, and formats it at once only when the queue was empty.
        /// </summary>
        public void AddLine(string line, int clockPos = -1, string flag = "", string[] thequestions = null, int waitTime = 2000)
        {
            if(Game1.player.HoldDownSwordTimer > -1)
            {
                Game1.player.HoldDownSwordTimer = -1;
            }
            // Only when the caller gives no position does the untranslated text pick one from its
            // speaker prefix; the first matching test wins, and a line matching none keeps -1,
            // which Draw puts at the default top-centre spot.
            if (clockPos == -1)
            {
                if (line.Contains("Lily:"))
                {
                    clockPos = 11;
                }
                else if (line.Contains("Chrys:"))
                {
                    clockPos = 1;
                }
                else if (line.Contains("Grandpa:"))
                {
                    clockPos = 12;
                }
                else if (line.Contains("Lily/Chrys:"))
                {
                    clockPos = 12;
                }

            }
            // nameCompare keeps the untranslated text, so the name colour is chosen from the
            // English speaker name even when the shown name is translated.
            string _name = "";
            string nameCompare = line;
            if (Game1.Language != Game1.Languages.English)
            {
                line = TranslationLibrary.translate(line);
            }
            // After a full-width colon the text starts right after it; after an ASCII colon it
            // starts two characters on, skipping the colon and the space that follows.
            if (line.IndexOf('：') > -1)
            {
                nameCompare = nameCompare.Substring(0, nameCompare.IndexOf(':'));
                _name = line.Substring(0, line.IndexOf('：'));
                line = line.Substring(line.IndexOf('：') + 1);
            }
            else
            if (line.IndexOf(':') > -1)
            {
                nameCompare = nameCompare.Substring(0, nameCompare.IndexOf(':'));
                _name = line.Substring(0, line.IndexOf(':'));
                line = line.Substring(line.IndexOf(':')+2);
            }
            // A name beginning with '<' carries its own colour: the letter at index 1 picks it and
            // the shown name starts after the three-character tag.
            if (_name.Substring(0, 1) == "<")
            {
                string _col = _name.Substring(1, 1);
                nameColours.Add(Globaler.ReturnColour(_col));
                _name = _name.Substring(3);
            }
            else
            if (nameCompare == "Lily" || nameCompare == "Lily / Chrys")
            {
                nameColours.Add(Globaler.ReturnColour("B"));
            }
            else
            if (nameCompare == "Chrys")
            {
                nameColours.Add(Globaler.ReturnColour("D"));
            }
            else
            if (nameCompare == "Grandpa")
            {
                nameColours.Add(Globaler.ReturnColour("N"));
            }
            else
            {
                nameColours.Add(Globaler.ReturnColour("Y"));
            }

            // The queued entry keeps the text with its markup; FormatAndAdd strips it again
            // whenever this entry reaches the front.
            string _line = line;
            // Later lines are formatted by Update when the entry ahead of them is removed.
            if(DLines.Count < 1)
            {
                FormatAndAdd(line);
            }
            // Answers are translated in place, so the caller's array is changed too.
            if (Game1.Language != Game1.Languages.English)
            {
                if (thequestions != null)
                    for (int z = 0; z < thequestions.Length; z++)
                    {
                        thequestions[z] = TranslationLibrary.translate(thequestions[z]);
                    }
            }
            // The colour just appended is the one for this line.
            Game1.Globals.LogSomething(_name, _line, nameColours[nameColours.Count - 1]);
            DLines.Add(new DialogueLine(_name, _line, flag, thequestions));
            // All three parallel lists grow together so their indexes stay aligned for Update and
            // Draw.
            clockPositions.Add(clockPos);            
        }
        /// <summary>
        /// Queues a line with flag "f" after storing action in DialogLibrary.completion; the flag
        /// reaches DialogLibrary.LineTrigger when the line is dismissed.
        /// </summary>
        public void AddLine(string line, int clockPos, Action action)
        {
            DialogLibrary.completion = action;
            AddLine(line, clockPos, "f", null, 2000);
        }

        /// <summary>
        /// Parses markup out of the front line, then wraps it into CurrentLines and turns each
        /// recorded offset into a row and column, resetting the typing state for a new line.
        /// </summary>
        void FormatAndAdd(string line)
        {
            colourWords.Clear();
            breakList.Clear();
            float formatScale = 1f;
            // The font chosen here must match Draw's, or wrap widths and drawn widths would
            // differ.
            Game1.theFont = Game1.fontPS12;
            if (Game1.Language == Game1.Languages.Japanese)
        {
                Game1.theFont = Game1.fontPS18;
            }
            // Each pass strips one markup mark and restarts the scan, so a line with N tags and M
            // '@' marks needs about N+M passes.
            while (line.IndexOf('<') > -1 || line.IndexOf('@') > -1)
            {
                // A fresh ColorWord each pass, because each recorded word is a separate list
                // entry.
                ColorWord addWord = new ColorWord("", Color.White, 0, 0);
                int index = 0;
                int level = 1;
                string recordTag = "";
                for (int i = 0; i < line.Length; i++)
                {
                    // The recorded offset is in the text with the mark removed; i-- re-reads the
                    // character that moved into slot i, and scanning carries on, so every '@'
                    // before the next tag goes in the same pass.
                    if (line[i] == '@')
                    {
                        breakList.Add(new ColorWord("", Color.White, 0, i));
                        line = line.Substring(0, i) + line.Substring(i + 1);
                        i--;                        
                    }
                    else
                    {
                        // A tag is three characters, '<' then a colour letter then one more, and
                        // the coloured text starts at index + 3.
                        if (line[i] == '<')
                        {
                            index = i;
                            level = 2;

                            addWord.Colour = Globaler.ReturnColour(line[i + 1].ToString());
                            recordTag = line.Substring(i, 3);

                            // In Japanese only the single character after the tag is coloured.
                            if (Game1.Language == Game1.Languages.Japanese)
                            {
                                addWord.StartInt = index;
                                addWord.Word = line.Substring(index + 3, 1);
                                addWord.Length = addWord.Word.Length;
                                colourWords.Add(addWord);
                                line = line.Substring(0, index) + line.Substring(index + 3);
                                break;
                            }
                        }
                        if (level == 2)
                        {
                            // A hyphen ends the word and is kept in it; with a tag before
                            // "well-known day", this pass records "well-" and reinserts the tag
                            // before "known", which the next pass records in the same colour.
                            if (line[i] == '-')
                            {
                                addWord.StartInt = index;
                                addWord.Word = line.Substring(index + 3, i - (index + 3) + 1);
                                addWord.Length = addWord.Word.Length;
                                colourWords.Add(addWord);
                                line = line.Substring(0, index) + line.Substring(index + 3);
                                // The tag isn't reinserted if another tag already follows, so that
                                // one sets the next colour.
                                if (line.Substring(index + addWord.Length, 1) != "<")
                                {
                                    line = line.Insert(index + addWord.Length, recordTag);
                                }
                                break;
                            }
                            // Space, punctuation or a non-breaking space (160) ends a coloured
                            // word without including that character. A tag whose word runs to the
                            // end of the line ends at the last character.
                            if (line[i] == ' ' || line[i] == ' ' || line[i] == ' ' || line[i] == '!' || line[i] == '.' || line[i] == ',' || line[i] == 160 || line[i] == '?')
                            {
                                addWord.StartInt = index;
                                addWord.Word = line.Substring(index + 3, i - (index + 3));
                                addWord.Length = addWord.Word.Length;
                                colourWords.Add(addWord);
                                line = line.Substring(0, index) + line.Substring(index + 3);
                                break;
                            }
                            // A word that runs to the end of the text ends at its last character.
                            if (i == line.Length - 1)
                            {
                                addWord.StartInt = index;
                                addWord.Word = line.Substring(index + 3);
                                addWord.Length = addWord.Word.Length;
                                colourWords.Add(addWord);
                                line = line.Substring(0, index) + line.Substring(index + 3);
                                break;
                            }
                        }
                    }  
                }

            }
            currentLine = 0;
            printLineLength = 0;
            topLine = 0;
            CurrentLines.Clear();
            string newLine = "";
            int i2 = 0;
            bool isRunning = false;
            // Text up to 500 px wide stays one line; wider text is cut into pieces.
            if (Game1.theFont.MeasureString(line).X * formatScale > 500)
            {
                isRunning = true;
            }
            else
            {
                CurrentLines.Add(line);
            }
            while (isRunning)
            {
                // Adds characters until the piece reaches 500 px or the text runs out.
                while (Game1.theFont.MeasureString(newLine).X * formatScale < 500)
                {
                    newLine += line[i2].ToString();
                    i2++;
                    if (i2 >= line.Length)
                    {
                        isRunning = false;
                        break;
                    }
                }
                // Japanese breaks between any characters, so only the character that overflowed is
                // handed back.
                if(Game1.Language == Game1.Languages.Japanese)
                {
                    newLine = newLine.Substring(0, newLine.Length - 1);
                    i2--;
                }
                else
                {
                    // English backs up to the last space: "hello wor" with i2 9 becomes "hello "
                    // with i2 6, then the space is dropped and the rest starts at "world".
                    while (newLine[newLine.Length - 1] != ' ')
                    {
                        newLine = newLine.Substring(0, newLine.Length - 1);
                        i2--;
                    }

                }

                if (Game1.Language == Game1.Languages.Japanese)
                {
                    newLine = newLine.Substring(0, newLine.Length);
                }
                else
                {
                    newLine = newLine.Substring(0, newLine.Length - 1);
                }
                // A leading space left over from the break is trimmed.
                if (newLine.Length > 2)
                {
                    if (newLine[0] == ' ')
                    {
                        newLine = newLine.Substring(1);
                    }
                }
                CurrentLines.Add(newLine);
                newLine = "";
                isRunning = false;
                // Continues with the remainder, which becomes the last piece once it fits in 500
                // px.
                line = line.Substring(i2);
                i2 = 0;
                if (Game1.theFont.MeasureString(line).X * formatScale > 500)
                {
                    isRunning = true;
                }
                else
                {
                    CurrentLines.Add(line);
                }
            }
            // Moves each coloured word's offset from the unwrapped text to a row and column,
            // allowing for the space dropped at each English break.
            for (int i = 0; i < colourWords.Count; i++)
            {
                int lineIndex = 0;
                if (Game1.Language == Game1.Languages.Japanese)
                {
                    while (colourWords[i].StartInt - (lineIndex) >= CurrentLines[lineIndex].Length)
                    {
                        colourWords[i].StartInt -= CurrentLines[lineIndex].Length;
                        lineIndex++;
                    }
                    colourWords[i].Line = lineIndex;
                    continue;
                }
                // Example: "hello world foo" wraps to "hello" and "world foo"; "foo" at 12 minus 5
                // gives 7, then minus one dropped space gives column 6 on row 1.
                while (colourWords[i].StartInt - (lineIndex) > CurrentLines[lineIndex].Length)
                {
                    colourWords[i].StartInt -= CurrentLines[lineIndex].Length;
                    lineIndex++;
                }                
                colourWords[i].StartInt -= lineIndex;
                // A negative column means the word lies at the end of the previous row, so that
                // row's length plus the dropped space is added back.
                if (colourWords[i].StartInt < 0)
                {
                    colourWords[i].StartInt += CurrentLines[lineIndex - 1].Length + 1;
                    colourWords[i].Line = lineIndex - 1;
                }
                else
                {
                    colourWords[i].Line = lineIndex;
                }
            }
            // Pause offsets are moved to a row and column the same way, so Update can compare them
            // with the typing position.
            for (int i = 0; i < breakList.Count; i++)
            {
                int lineIndex = 0;
                while (breakList[i].StartInt > CurrentLines[lineIndex].Length)
                {
                    breakList[i].StartInt -= CurrentLines[lineIndex].Length;
                    lineIndex++;
                }
                breakList[i].StartInt -= lineIndex;
                breakList[i].Line = lineIndex;
            }
        }

        /// <summary>
        /// Advances the front line's state each frame in this order: tween, then closing, opening
        /// or typing, then A, up and down, and last the answer slide.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            // Runs first so boxScale reflects this frame's tween before the checks below.
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
            if(DLines.Count > 0)
            {
                if (CloseBox)
                {
                    if (boxScale <= 0.1f)
                    {
                        CloseBox = false;
                        boxScale = 0;
                        // Flag 0 tells LineTrigger that the line ended without a chosen answer.
                        if (DLines[0].flag != "")
                        {
                            DialogLibrary.LineTrigger(DLines[0].flag, 0);
                        }
                        // The three parallel lists are popped together, then the next entry is
                        // formatted so Draw has CurrentLines for it.
                        DLines.RemoveAt(0);
                        clockPositions.RemoveAt(0);
                        nameColours.RemoveAt(0);
                        if (DLines.Count > 0)
                        {
                            FormatAndAdd(DLines[0].line);
                        }
                        else
                        {
                            DLines.Clear();
                            clockPositions.Clear();
                            nameColours.Clear();
                        }
                    }
                }
                else
                if (boxScale == 0)
                {
                    // Reached only while not closing and boxScale is exactly 0, that is, a line
                    // whose box hasn't started opening; the tween below moves it off 0 so this
                    // branch stops running.
                    boxScale = 0;
                    if(DLines[0].name == "Grandpa")
                    {
                        Game1.playSoundCue("blank009");
                    }
                    else
                    if (DLines[0].name == "Chrys")
                    {
                        Game1.playSoundCue("hop_9");
                    }
                    else
                    if (DLines[0].name.Contains("Lily"))
                    {
                        Game1.playSoundCue("hop_8");
                    }
                    // The anonymous object names the member to animate, so its property name must
                    // match the boxScale field.
                    tweener.Tween(this, new { boxScale = 1 }, .3f, 0).Ease(Ease.BackOut);
                }
                else
                {
                    typingTimer += gameTime.ElapsedGameTime.Milliseconds;
                    // One character is revealed once more than 20 ms have gathered since the last.
                    if (printLineLength < CurrentLines[currentLine].Length && typingTimer > 20)
                    {
                        typingTimer = 0;
                        printLineLength++;
                        if (printLineLength < CurrentLines[currentLine].Length)
                        {
                            Game1.playSoundCue("blank014");
                            // Reaching a pause mark's column on this row sets the timer to -500
                            // before the next character.
                            for(int i = 0; i < breakList.Count; i++)
                            {
                                if(currentLine == breakList[i].Line)
                                {
                                    if (printLineLength == breakList[i].StartInt)
                                    {
                                        typingTimer = -500;
                                    }
                                }
                            }
                        }
                        else if (currentLine < CurrentLines.Count-1 && currentLine < topLine + 2)
                        {
                            // The next line of the same page starts typing by itself; crossing
                            // into a new page waits for A.
                            currentLine++;
                            printLineLength = 0;
                        }
                        else if (topLine+3 >= CurrentLines.Count && DLines[0].questions != null)
                        {
                            // The last page of a line with answers opens the choice panels as soon
                            // as typing ends, so such a line can end only by choosing.
                            choiceMode = true;
                            choices_Selected = 0;
                            choiceXMAX = 300;
                            choices_Names.Clear();
                            for (int i = 0; i < DLines[0].questions.Length; i++)
                            {
                                choices_Names.Add(DLines[0].questions[i]);
                            }
                            choiceXMAX = 0;
                            for (int i = 0; i < choices_Names.Count; i++)
                            {
                                if (Game1.fontPS18.MeasureString(choices_Names[i]).X > choiceXMAX)
                                {
                                    choiceXMAX = (int)Game1.fontPS18.MeasureString(choices_Names[i]).X;
                                }
                            }
                            // Width rounds the widest answer plus 64 down to a multiple of 40 and
                            // adds 40, at least 300; a 250 px answer gives 314 / 40 = 7, so 280 +
                            // 40 = 320.
                            choiceXMAX = ((choiceXMAX + 64) / 40) * 40 + 40;
                            if (choiceXMAX < 300)
                            {
                                choiceXMAX = 300;
                            }
                        }
                    }
                    if (choiceMode)
                    {
                        // Input is ignored until the panels have slid almost fully in.
                        if (choiceX > choiceXMAX - 10)
                        {
                            if (Input.PressedDown())
                            {
                                Game1.playSoundCue("blank016");
                                choices_Selected++;
                                if (choices_Selected > choices_Names.Count - 1)
                                {
                                    choices_Selected = 0;
                                }
                            }
                            if (Input.PressedUp())
                            {
                                Game1.playSoundCue("blank016");
                                choices_Selected--;
                                if (choices_Selected < 0)
                                {
                                    choices_Selected = choices_Names.Count - 1;
                                }
                            }
                            if (Input.A_Menu_Pressed())
                            {
                                Game1.playSoundCue("blank015");
                                choiceMode = false;
                                if (DLines[0].flag != "")
                                {
                                    // Answers reach LineTrigger numbered from 1, since 0 is the
                                    // plain-close value.
                                    DialogLibrary.LineTrigger(DLines[0].flag, choices_Selected + 1);
                                }
                                // The entry is removed without the closing tween, so boxScale
                                // stays where it was and the next queued line skips the opening
                                // animation.
                                DLines.RemoveAt(0);
                                nameColours.RemoveAt(0);
                                clockPositions.RemoveAt(0);
                                if (DLines.Count > 0)
                                {
                                    FormatAndAdd(DLines[0].line);
                                }
                                else
                                if(nameColours.Count > 0)
                                {
                                    nameColours.Clear();
                                }
                                choiceMode = false;
                            }
                        }
                    }
                    else
                    if (Input.A_Menu_Pressed() && boxScale > .8f)
                    {
                        // Pressing A when the page's last line is fully typed turns the page or
                        // closes; pressing it earlier finishes the page at once.
                        typingTimer = 0;
                        if ((currentLine == CurrentLines.Count-1 || currentLine == topLine + 2) && printLineLength >= CurrentLines[currentLine].Length)
                        {
                            // Turning the page: currentLine moves to topLine + 3, the new page's
                            // first line.
                            if (currentLine < CurrentLines.Count - 1)
                            {
                                printLineLength = 0;
                                currentLine++;
                                topLine = topLine + 3;
                                printLineLength = 0;
                            }
                            else
                            {
                                // The removal itself happens in a later Update, once the tween
                                // brings boxScale to 0.1 or less.
                                CloseBox = true;
                                tweener.Tween(this, new { boxScale = 0 }, .3f, 0).Ease(Ease.BackIn);
                            }
                        }
                        else
                        {
                            // Skipping shows the page's last line in full; Draw prints the lines
                            // above it whole.
                            if (topLine + 3 < CurrentLines.Count)
                            {
                                currentLine = topLine + 2;
                                printLineLength = CurrentLines[currentLine].Length;
                            }
                            else
                            {
                                currentLine = CurrentLines.Count - 1;
                                printLineLength = CurrentLines[currentLine].Length;
                                // Skipping to the end of a line with answers opens the choices
                                // just as finishing typing does.
                                if (DLines[0].questions != null)
                                {
                                    choiceMode = true;
                                    choices_Selected = 0;
                                    choiceXMAX = 300;
                                    choices_Names.Clear();
                                    for (int i = 0; i < DLines[0].questions.Length; i++)
                                    {
                                        choices_Names.Add(DLines[0].questions[i]);
                                    }
                                    choiceXMAX = 0;
                                    for (int i = 0; i < choices_Names.Count; i++)
                                    {
                                        if (Game1.fontPS18.MeasureString(choices_Names[i]).X > choiceXMAX)
                                        {
                                            choiceXMAX = (int)Game1.fontPS18.MeasureString(choices_Names[i]).X;
                                        }
                                    }
                                    choiceXMAX = ((choiceXMAX + 64) / 40) * 40 + 40;
                                    if (choiceXMAX < 300)
                                    {
                                        choiceXMAX = 300;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // choiceX moves in steps of 40 from 0, so it stays a multiple of 40 and sliding out
            // lands on 0; with the 300 floor it stops at 320.
            if (choiceMode)
            {
                if(choiceX < choiceXMAX)
                {
                    choiceX += 40;
                }
            }
            else
            {
                if (choiceX > 0)
                {
                    choiceX -= 40;
                }
            }
        }

        /// <summary>
        /// Draws the front line's box, name, typed text and coloured words, then the answer panels,
        /// from the state Update keeps.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            float formatScale = 1f;
            int lineSpace = 32;
            Game1.theFont = Game1.fontPS12;
            if (Game1.Language == Game1.Languages.Japanese)
            {
                Game1.theFont = Game1.fontPS18;
            }
            if (DLines.Count > 0)
            {
                Game1.player.noDialogBuffer = 600;
                // Keeps the Substring below inside the current line's length.
                if (printLineLength > CurrentLines[currentLine].Length)
                {
                    printLineLength = CurrentLines[currentLine].Length;
                }
                string _string = CurrentLines[currentLine].Substring(0, printLineLength);                
                // Default spot is centred 130 px from the top; clock positions 12 and 1 to 11 go
                // round the screen edges with a 30 px margin, and 13 is near the centre.
                Vector2 _vec = new Vector2(Game1.ScreenWidth / 2 - 270, Game1.ScreenHeight/2 - Game1.ScreenHeight/2 + 130);
                
                if (clockPositions[0] == 12)
                {
                    _vec = new Vector2(Game1.ScreenWidth / 2 - 270, Game1.ScreenHeight / 2 - Game1.ScreenHeight / 2 + 30);
                }
                else
                if (clockPositions[0] == 1)
                {
                    // Right-side boxes start at ScreenWidth - 570, leaving 30 px beside the
                    // 540-wide box.
                    _vec = new Vector2(Game1.ScreenWidth / 2 + Game1.ScreenWidth / 2 - 30 - 540, Game1.ScreenHeight / 2 - Game1.ScreenHeight / 2 + 30);
                }
                else
                if (clockPositions[0] == 2)
                {
                    _vec = new Vector2(Game1.ScreenWidth / 2 + Game1.ScreenWidth / 2 - 30 - 540, Game1.ScreenHeight / 2 - 150 - 40);
                }
                else
                if (clockPositions[0] == 3)
                {
                    _vec = new Vector2(Game1.ScreenWidth / 2 + Game1.ScreenWidth / 2 - 30 - 540, Game1.ScreenHeight / 2 - 60);
                }
                else
                if (clockPositions[0] == 4)
                {
                    _vec = new Vector2(Game1.ScreenWidth / 2 + Game1.ScreenWidth / 2 - 30 - 540, Game1.ScreenHeight / 2 + 120);
                }
                else
                if (clockPositions[0] == 5)
                {
                    // Bottom boxes start at ScreenHeight - 180, leaving 30 px below a box up to
                    // 150 tall.
                    _vec = new Vector2(Game1.ScreenWidth / 2 + Game1.ScreenWidth / 2 - 30 - 540, Game1.ScreenHeight / 2 + Game1.ScreenHeight / 2 - 150 - 30);
                }
                else
                if (clockPositions[0] == 6)
                {
                    _vec = new Vector2(Game1.ScreenWidth / 2 - 270, Game1.ScreenHeight / 2 + Game1.ScreenHeight / 2 - 150 - 30);
                }
                else
                if (clockPositions[0] == 7)
                {
                    _vec = new Vector2(Game1.ScreenWidth / 2 - Game1.ScreenWidth / 2 + 30, Game1.ScreenHeight / 2 + Game1.ScreenHeight / 2 - 150 - 30);
                }
                else
                if (clockPositions[0] == 8)
                {
                    _vec = new Vector2(Game1.ScreenWidth / 2 - Game1.ScreenWidth / 2 + 30, Game1.ScreenHeight / 2 + 120);
                }
                else
                if (clockPositions[0] == 9)
                {
                    _vec = new Vector2(Game1.ScreenWidth / 2 - Game1.ScreenWidth / 2 + 30, Game1.ScreenHeight / 2 - 60);
                }
                else
                if (clockPositions[0] == 10)
                {
                    _vec = new Vector2(Game1.ScreenWidth / 2 - Game1.ScreenWidth / 2 + 30, Game1.ScreenHeight / 2 - 150 - 40);
                }
                else
                if (clockPositions[0] == 11)
                {
                    _vec = new Vector2(Game1.ScreenWidth / 2 - Game1.ScreenWidth / 2 + 30, Game1.ScreenHeight / 2 - Game1.ScreenHeight/2 + 30);
                }
                else
                if (clockPositions[0] == 13)
                {
                    _vec = new Vector2(Game1.ScreenWidth / 2 - 270, Game1.ScreenHeight / 2 - 60);
                }


                // The box shrinks 32 px for each of its three rows that a short line leaves empty.
                boxHeight = 150;
                if(CurrentLines.Count == 1)
                {
                    boxHeight -= 64;
                }
                else
                if (CurrentLines.Count == 2)
                {
                    boxHeight -= 32;
                }
                // Drawn with origin (270, 75) at _vec + (270, 75), so the scale animation grows
                // the box from the middle of a full-size box.
                spriteBatch.Draw(Game1.square, _vec + new Vector2(270, 75), new Rectangle(0, 0, 540, boxHeight), Color.Black, 0, new Vector2(270,75), boxScale, 0, 0);

                if(boxScale > .9f)
                {
                    // Text starts 20 px in and 16 px down; the name takes the first row and text
                    // rows follow 32 px apart.
                    _vec += new Vector2(20, 16);
                    if(Game1.Language == Game1.Languages.Japanese)
                    {
                        _vec.Y -= 6;
                    }
                    spriteBatch.DrawString(Game1.theFont, DLines[0].name, _vec + new Vector2(0, 0), nameColours[0], 0, Vector2.Zero, formatScale, 0, 0);
                    // Lines above currentLine on this page are drawn whole and the current one
                    // only up to printLineLength.
                    if (currentLine == topLine)
                    {
                        spriteBatch.DrawString(Game1.theFont, _string, _vec + new Vector2(0, lineSpace), new Color(255,255,255), 0, Vector2.Zero, formatScale, 0, 0);
                       
                    }else
                    if (currentLine == topLine + 1)
                    {
                        spriteBatch.DrawString(Game1.theFont, CurrentLines[topLine], _vec + new Vector2(0, lineSpace), new Color(255, 255, 255), 0, Vector2.Zero, formatScale, 0, 0);
                        spriteBatch.DrawString(Game1.theFont, _string, _vec + new Vector2(0, lineSpace * 2), new Color(255, 255, 255), 0, Vector2.Zero, formatScale, 0, 0);
                    }else
                    if (currentLine == topLine + 2)
                    {
                        spriteBatch.DrawString(Game1.theFont, CurrentLines[topLine], _vec + new Vector2(0, lineSpace), new Color(255, 255, 255), 0, Vector2.Zero, formatScale, 0, 0);
                        spriteBatch.DrawString(Game1.theFont, CurrentLines[topLine+1], _vec + new Vector2(0, lineSpace*2), new Color(255, 255, 255), 0, Vector2.Zero, formatScale, 0, 0);
                        spriteBatch.DrawString(Game1.theFont, _string, _vec + new Vector2(0, lineSpace * 3), new Color(255, 255, 255), 0, Vector2.Zero, formatScale, 0, 0);
                    }

                    // Coloured words are drawn over the white text at the x width of the row's
                    // text before them, only for rows on the visible page.
                    for(int i = 0; i < colourWords.Count; i++)
                    {
                        if(colourWords[i].Line >= topLine && colourWords[i].Line <= topLine + 2)
                        {
                            // 32 is the first text row's offset, equal to lineSpace.
                            int lineOffset = 32;
                            if(colourWords[i].Line == topLine + 1)
                            {
                                lineOffset = lineSpace * 2;
                            }else
                            if (colourWords[i].Line == topLine + 2)
                            {
                                lineOffset = lineSpace * 3;
                            }

                            // Words on rows already typed are drawn whole.
                            if(currentLine > colourWords[i].Line)
                            {
                                spriteBatch.DrawString(Game1.theFont, colourWords[i].Word, _vec + new Vector2(Game1.theFont.MeasureString(CurrentLines[colourWords[i].Line].Substring(0, colourWords[i].StartInt)).X * formatScale, lineOffset), colourWords[i].Colour, 0, Vector2.Zero, formatScale, 0, 0);
                            }
                            else
                            if (currentLine == colourWords[i].Line)
                            {
                                // On the row being typed, a word is drawn only from when typing
                                // reaches it, and cut to the characters typed so far.
                                if (printLineLength >= colourWords[i].StartInt)
                                {
                                    if (printLineLength >= colourWords[i].StartInt + colourWords[i].Length)
                                    {
                                        spriteBatch.DrawString(Game1.theFont, colourWords[i].Word, _vec + new Vector2(Game1.theFont.MeasureString(CurrentLines[colourWords[i].Line].Substring(0, colourWords[i].StartInt)).X * formatScale, lineOffset), colourWords[i].Colour, 0, Vector2.Zero, formatScale, 0, 0);
                                    }
                                    else
                                    {
                                        //Printing this word...
                                        int wordMax = printLineLength - (colourWords[i].StartInt);
                                        spriteBatch.DrawString(Game1.theFont, colourWords[i].Word.Substring(0, wordMax), _vec + new Vector2(Game1.theFont.MeasureString(CurrentLines[colourWords[i].Line].Substring(0, colourWords[i].StartInt)).X * formatScale, lineOffset), colourWords[i].Colour, 0, Vector2.Zero, formatScale, 0, 0);
                                    }

                                }
                            }
                        }
                    }              
                }
            }

            if (choiceX > 0)
            {
                // Panels stack 100 px apart, ending 196 px above the bottom edge whatever their
                // count.
                int offset = Game1.ScreenHeight/2 + Game1.ScreenHeight/2 - 180 - choices_Names.Count * 100 - 16;
                for (int i = 0; i < choices_Names.Count; i++)
                {
                    int zoom = choiceX;
                    Color c = Color.White;
                    if (choices_Selected == i)
                    {
                        // The highlighted answer sticks out 48 px further and is tinted yellow.
                        zoom += 48;
                        c = new Color(255, 255, 100);
                    }
                    Vector2 _vec = new Vector2(Game1.ScreenWidth / 2 + Game1.ScreenWidth/2 - zoom, offset + i * 100);
                    // Each panel is three 4x22 tileset slices scaled by 4: 16 px caps and a
                    // stretched middle, so it ends 16 px from the right edge.
                    spriteBatch.Draw(Game1.masterTileset, _vec + new Vector2(0, 0), new Rectangle(368, 96, 4, 22), c, 0, new Vector2(0, 0), 4, 0, 0);
                    spriteBatch.Draw(Game1.masterTileset, _vec + new Vector2(16, 0), new Rectangle(372, 96, 4, 22), c, 0, new Vector2(0, 0), new Vector2((zoom - 48) / 4, 4), 0, 0);
                    spriteBatch.Draw(Game1.masterTileset, _vec + new Vector2(zoom - 32, 0), new Rectangle(376, 96, 4, 22), c, 0, new Vector2(0, 0), 4, 0, 0);

                    // Answer text starts 32 px into the panel and is vertically centred on y + 50
                    // by its origin.
                    spriteBatch.DrawString(Game1.fontPS18, choices_Names[i], new Vector2(Game1.ScreenWidth / 2 + Game1.ScreenWidth / 2 - zoom, offset + i * 100) + new Vector2(32, 50), Color.Black, 0, new Vector2(0, Game1.fontPS18.MeasureString(choices_Names[i]).Y / 2), formatScale, 0, 0);
                }
            }
        }

        /// <summary>
        /// Empties the queue and the lists built for it, so Update and Draw stop showing a line
        /// until AddLine runs again.
        /// </summary>
        public void ClearStuff()
        {
            choices_Names.Clear();
            colourWords.Clear();
            breakList.Clear();
            nameColours.Clear();
            DLines.Clear();
        }

    }
    
}
