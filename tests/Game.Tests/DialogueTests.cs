using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace BlossomTales2.Tests
{
    public class DialogueTests
    {
        // A font with no texture: measuring text needs only the glyph sizes, so no GraphicsDevice.
        private static SpriteFont MeasureOnlyFont()
        {
            List<char> chars = new List<char>();
            List<Rectangle> glyphs = new List<Rectangle>();
            List<Vector3> kerning = new List<Vector3>();
            for (char c = ' '; c <= '~'; c++)
            {
                chars.Add(c);
                glyphs.Add(new Rectangle(0, 0, 8, 16));
                kerning.Add(new Vector3(0, 8, 0));
            }
            return new SpriteFont(null, glyphs, glyphs, chars, 16, 0, kerning, '?');
        }

        [Fact]
        public void RunLine_QueuesTheScriptLinesOfTheIdOnTheDialoguer()
        {
            Game1.fontPS12 = MeasureOnlyFont();
            Game1.fontPS18 = Game1.fontPS12;
            Game1.Globals = new Globaler();
            Game1.Dialoger = new Dialoguer();
            // A line already on screen, so the script line waits in the queue behind it.
            Game1.Dialoger.DLines.Add(new DialogueLine("Lily", "...", "", null));

            DialogLibrary.RunLine(11);

            Assert.Equal(2, Game1.Dialoger.DLines.Count);
            Assert.Equal("[line 11]", Game1.Dialoger.DLines[1].line);
        }

        [Fact]
        public void Translate_ReturnsTheTableEntryForTheLanguageOrTheTextItself()
        {
            Game1.Languages before = Game1.Language;
            Game1.Language = Game1.Languages.German;
            try
            {
                Assert.Equal("Ja", TranslationLibrary.translate("Yes"));
                Assert.Equal("No such line", TranslationLibrary.translate("No such line"));
            }
            finally
            {
                Game1.Language = before;
            }
        }
    }
}
