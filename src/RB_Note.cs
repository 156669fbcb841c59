using Microsoft.Xna.Framework;

namespace BlossomTales2
{
    /// <summary>
    /// One note of the CS_Rockband song. note is the arrow (1 up, 2 right, 3 down, 4 left), position.X
    /// is its distance from the hit line (it scrolls left to 0) and hit is 0 until judged, 1 when hit
    /// right and -1 when missed or wrong.
    /// </summary>
    public class RB_Note
    {
        public Vector2 position;
        public int note;
        public int hit;

        /// <summary>
        /// The panel's staff lines are 64 px apart starting 28 px below the note origin, so each of
        /// the four notes sits in its own space: Y = 60 for note 1 down to 252 for note 4.
        /// </summary>
        public RB_Note(int note, int position)
        {
            this.note = note;
            this.position = new Vector2(position, 60 + (note - 1) * 64);
            hit = 0;
        }
    }
}
