using Microsoft.Xna.Framework;

namespace BlossomTales2
{
    /// <summary>
    /// Camera override for the current frame (Game1.camOverrider): CameraOverrider zones and
    /// cutscenes fill it, GameState_Playing passes it to the camera and clears doit.
    /// poc and roc are the position and zoom rates.
    /// </summary>
    public class CameraOverride
    {
        public bool doit;
        public Vector2 position;
        public float zoom = 1f;
        public float poc = 0.115f;
        public float roc = 0.115f;
    }
}
