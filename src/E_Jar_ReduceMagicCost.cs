/*
 * Drinking it applies the Jar_ReduceCost potion through Player.DrinkPotionBase, then runs the base
 * press handling.
 */
using System.Dynamic;

namespace BlossomTales2
{
    public class E_Jar_ReduceMagicCost : EquipableItem
    { 
        public E_Jar_ReduceMagicCost()
        {
            Name = "Mushroom Soup";
            ListType = ItemList.Jar_ReduceCost;
        }

        public override void Pressed()
        {
            Game1.player.DrinkPotionBase(ItemList.Jar_ReduceCost);
            base.Pressed();
        }
    }
}
