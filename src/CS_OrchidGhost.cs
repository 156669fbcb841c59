using Microsoft.Xna.Framework;

namespace BlossomTales2
{
    /// <summary>
    /// Orchid tomb boss room. When BossOrchidGhost dies it calls SwitchBack with its position;
    /// the camera goes to where the ghost burst, then back to the player, who gets control again.
    /// </summary>
    public class CS_OrchidGhost : CutScene
    {
        public CS_OrchidGhost()
            : base()
        {
            Init();
        }

        public void SwitchBack(Vector3 position)
        {
            Game1.SwitchBGMusic("stop", 0.04f, 1f);
            Game1.playSoundCue("blank094");
            Game1.Camera.Shake(12, 0.95f);
            Game1.makeParticleExplosion(position, Color.White, 100, 50, 0.5f);
            Game1.Gui.HideHud = true;
            // The boss has already taken the controls away; they come back in goPlayer.
            focusCameraOnTarget(new Vector2(position.X, position.Z), 1f, () =>
            {
                tweener.Timer(1.5f).OnComplete(() =>
                {
                    focusCameraOnTarget(Game1.player.PositionV2(), 1f, goPlayer);
                });
            });
        }

        public void goPlayer()
        {
            Game1.Gui.HideHud = false;
            focusCam = false;
            Game1.player.HasMoved = false;
            Game1.player.CamOffset = Vector2.Zero;
            Game1.player.RemovePlayerControls = false;
        }
    }
}
