/*
 * Drinking it applies the speedster potion through Player.DrinkPotionBase, then runs the base
 * press handling.
 */
using System.Dynamic;

namespace BlossomTales2
{
    public class E_Jar_Speedster : EquipableItem
    {
        public E_Jar_Speedster()
        {
            Name = "Speedster";
            ListType = ItemList.Jar_Speedster;
        }

        public override void Pressed()
        {
            Game1.player.DrinkPotionBase(ItemList.Jar_Speedster);
            base.Pressed();
        }
    }
}
