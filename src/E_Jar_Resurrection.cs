/*
 * Drinks the potion only when Player.CanResurrectState is 0. In any other state it plays the
 * menu_deselect cue instead. The base press handling runs in both cases.
 */
using System.Dynamic;

namespace BlossomTales2
{
    public class E_Jar_Resurrection : EquipableItem
    {
        public E_Jar_Resurrection()
        {
            Name = "Resurrection Potion";
            ListType = ItemList.Jar_Resurrection;
        }

        public override void Pressed()
        {
            if (Game1.player.CanResurrectState == 0)
            {
                Game1.player.DrinkPotionBase(ItemList.Jar_Resurrection);
            }
            else
            {
                Game1.playSoundCue("menu_deselect");
            }

            base.Pressed();
        }
    }
}
