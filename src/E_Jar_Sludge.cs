/*
 * Drinking it applies the Jar_Sludge potion through Player.DrinkPotionBase, then runs the base
 * press handling.
 */
using System.Dynamic;

namespace BlossomTales2
{
    public class E_Jar_Sludge : EquipableItem
    {        public E_Jar_Sludge()
        {
            Name = "Sludge";
            ListType = ItemList.Jar_Sludge;
        }

        public override void Pressed()
        {
            Game1.player.DrinkPotionBase(ItemList.Jar_Sludge);
            base.Pressed();
        }
    }
}
