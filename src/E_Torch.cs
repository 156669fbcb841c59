/*
 * Holds out a torch while the button is held, draining energy as it burns. Pressed needs energy
 * above zero, resets the player's frame and timer and sets TorchOut to 1. Released sets TorchOut
 * back to 0.
 */
using System.Dynamic;

namespace BlossomTales2
{
    public class E_Torch : EquipableItem
    {
        public E_Torch()
        {
            Name = "Torch";
            ListType = ItemList.Torch;      
        }

        public override void Pressed()
        {
            if (Game1.player.Energy > 0)
            {
                Game1.ControllerShaker.Shake(0.6f, 800, 0.05f);
                Game1.player.SwordSwipeNumber++;
                Game1.player.SwordSwipeNumberObj++;
                Game1.player.ClearPlayer();
                Game1.player.Frame = 0;
                Game1.player.Timer = 0;
                Game1.player.TorchOut = 1;
                Game1.playSoundCue("foot_snow_8");

                base.Pressed();
            }
            else
            { Game1.Gui.FlashEnergy(); }
        }

        public override void Down()
        {
            // Each Down call takes 0.1 energy for as long as the button stays held.
            Game1.player.RemoveEnergy(0.1f);

            base.Down();
        }

        public override void Released()
        {
            Game1.player.TorchOut = 0;
            base.Released();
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
