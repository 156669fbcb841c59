/*
 * Holds one word of text to be drawn in a given colour. Line and StartInt place the word, and
 * Length is copied from it.
 */
using Microsoft.Xna.Framework;

namespace BlossomTales2
{
    public class ColorWord
    {
        public string Word;
        public Color Colour;
        public int StartInt, Line, Length;

        public ColorWord(string word, Color colour, int line, int startInt)
        {
            Word = word;
            Colour = colour;
            StartInt = startInt;
            Line = line;
            Length = word.Length;
        }
    }
}
