/*
 * Drinking it applies the potion listed as Jar_Fire through Player.DrinkPotionBase, then runs the
 * base press handling.
 */
using System.Dynamic;

namespace BlossomTales2
{
    public class E_Jar_Dragonheart : EquipableItem
    {
        public E_Jar_Dragonheart()
        {
            Name = "Dragonheart";
            ListType = ItemList.Jar_Fire;
        }

        public override void Pressed()
        {
            Game1.player.DrinkPotionBase(ItemList.Jar_Fire);
            base.Pressed();
        }
    }
}
