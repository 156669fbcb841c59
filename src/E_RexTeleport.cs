/*
 * Runs a two-press teleport. The first press marks the player's current position; the second
 * starts the Teleporting animation and moves the state on to 2. Both presses need energy above
 * zero, but only the second one costs energy (20). With no energy left, the energy display flashes
 * instead.
 */
using System.Dynamic;

namespace BlossomTales2
{
    public class E_RexTeleport : EquipableItem
    {
        public E_RexTeleport()
        {
            Name = "Teleporter";
            ListType = ItemList.RexTeleporter;
        }

        public override void Pressed()
        {
            if (Game1.player.Energy > 0)
            {
                // State 0 means no mark is set. The position is stored as a 2D point, and the
                // mark's timers and frame restart from zero.
                if (Game1.player.RexTeleport_State == 0)
                {
                    Game1.playSoundCue("blank015");
                    Game1.makeLightOrb(Game1.player.Position, 8, 0.5f, 0, 2);
                    Game1.makeParticleExplosion(Game1.player.Position, Microsoft.Xna.Framework.Color.White, 15, 10, 0.25f);

                    Game1.player.RexTeleport_Position = Game1.player.PositionV2();
                    Game1.player.RexTeleport_Timer = 0;
                    Game1.player.RexTeleport_State = 1;
                    Game1.player.RexTeleport_LifeTimer = 0;
                    Game1.player.RexTeleport_Frame = 0;
                }
                else if (Game1.player.RexTeleport_State == 1)
                {
                    // State 1 means a mark is waiting. Moving to 2 restarts the player's Frame and
                    // Timer for the Teleporting animation. A press in any other state does
                    // nothing.
                    Game1.playSoundCue("blank185");
                    Game1.makeLightOrb(Game1.player.Position, 8, 0.5f, 0, 2);
                    Game1.makeParticleExplosion(Game1.player.Position, Microsoft.Xna.Framework.Color.White, 15, 10, 0.25f);
                    Game1.player.CurrentAnimation = Player.Animations.Teleporting;
                    Game1.player.RexTeleport_State = 2;
                    Game1.player.RexTeleport_LifeTimer = 0;
                    Game1.player.Frame = 0;
                    Game1.player.Timer = 0;
                    Game1.player.RemoveEnergy(20);
                }
            }
            else
            { Game1.Gui.FlashEnergy(); }
        }

        public override void Update(Microsoft.Xna.Framework.GameTime gameTime)
        {
            base.Update(gameTime);
        }

        public override void Draw(Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch)
        {
        }
    }
}
