/*
 * Stores a named map region as a start Point and a size Point, all set by the constructor.
 */
using Microsoft.Xna.Framework;

namespace BlossomTales2
{
    public class MapSection
    {
        public string Name = "";
        public Point Start = new Point(0, 0);
        public Point Size = new Point(0, 0);

        public MapSection(string name, Point start, Point size)
        {
            Name = name;
            Start = start;
            Size = size;
        }
    }
}
