/*
 * Declares per-instance state shared across this partial ObjectsEditor class: a debug flag that
 * starts off, a scroll counter at zero, zeroed positions, and a zoom starting at one.
 */
using Microsoft.Xna.Framework;

namespace BlossomTales2
{
    public partial class ObjectsEditor
    {
        public bool debugging = false;
        private int scrollNum = 0;
        private Vector2 selectingRectStart = Vector2.Zero;
        public Vector2 debugCameraTarget = Vector2.Zero;
        public Vector2 originalCameraPosition = Vector2.Zero;
        public float debugZoom = 1;
        private Vector2 lastClickPosition = Vector2.Zero;
    }
}
