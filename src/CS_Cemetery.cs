using Microsoft.Xna.Framework;

namespace BlossomTales2
{
    /// <summary>
    /// Cemetery brazier puzzle. Brazier calls AllLit once the last brazier in the level is lit;
    /// that opens the cemetery gates and door gates of the level.
    /// </summary>
    public class CS_Cemetery : CutScene
    {
        public CS_Cemetery()
            : base()
        {
            Init();
        }

        public void AllLit()
        {
            Game1.playSoundCue("chestOpen");
            Game1.Camera.Shake(8, 0.96f);
            foreach (LevelObject lo in Game1.CurrentLevel.LevelObjects)
            {
                // Frame 1 starts the gate's own opening animation, which saves it at frame 3.
                if (lo is CemeteryGate && lo.Frame == 0)
                {
                    lo.Frame = 1;
                }
                // Clearing Velocity.Y opens a door gate, as CemeterySwitch does.
                else if (lo is DoorGate)
                {
                    lo.Velocity.Y = 0;
                }
            }
        }
    }
}
