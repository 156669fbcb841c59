using Microsoft.Xna.Framework;

namespace BlossomTales2
{
    /// <summary>
    /// Canyon crossing. BridgeWheel calls lowerBridge when an arrow turns it; every ExtendABridge
    /// in the level that has not been triggered then unfolds, as if the player had stepped up to it.
    /// </summary>
    public class CS_CanyonBridge : CutScene
    {
        public CS_CanyonBridge()
            : base()
        {
            Init();
        }

        public void lowerBridge()
        {
            Game1.playSoundCue("blank072");
            Game1.Camera.Shake(8, 0.96f);
            foreach (LevelObject lo in Game1.CurrentLevel.LevelObjects)
            {
                if (lo is ExtendABridge && (int)lo.Size.Y == 0)
                {
                    // Same work as ExtendABridge's own trigger: Size.Y 1 starts the unfolding, the
                    // record keeps it lowered, and the cells under it are cleared (one per two
                    // segments, in its direction: 1 up, 2 right, 3 down, 4 left).
                    lo.Size.Y = 1;
                    Game1.Perma_Objects.Add(new PermaListItem(Game1.CurrentLevel.Name, lo.Name, lo.Position, 0));
                    int row = (int)lo.Position.Z / 64;
                    int col = (int)lo.Position.X / 64;
                    Game1.CurrentLevel.Grid_Collision[row, col] = 0;
                    for (int i = 2; i < (int)lo.Velocity.Y; i += 2)
                    {
                        if ((int)lo.Velocity.X == 1) Game1.CurrentLevel.Grid_Collision[row - (i / 2), col] = 0;
                        else if ((int)lo.Velocity.X == 2) Game1.CurrentLevel.Grid_Collision[row, col + (i / 2)] = 0;
                        else if ((int)lo.Velocity.X == 3) Game1.CurrentLevel.Grid_Collision[row + (i / 2), col] = 0;
                        else if ((int)lo.Velocity.X == 4) Game1.CurrentLevel.Grid_Collision[row, col - (i / 2)] = 0;
                    }
                }
            }
        }
    }
}
