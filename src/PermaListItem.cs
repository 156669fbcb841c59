/*
 * A plain record that ties an object name and position to a level name, with an integer State that
 * defaults to 0.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2 {
    public class PermaListItem {
        public int State;
        public string LevelName = "";
        public string Name = "";
        public Vector3 Position = new Vector3(0, 0, 0);

        public PermaListItem(string levelname, string name, Vector3 position, int state = 0) {
            LevelName = levelname;
            Name = name;
            Position = position;
            State = state;
        }
    }
}
