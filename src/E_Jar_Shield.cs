/*
 * Drinking it applies the Jar_ArmorOrbs potion through Player.DrinkPotionBase, then runs the base
 * press handling.
 */
using System.Dynamic;

namespace BlossomTales2
{
    public class E_Jar_Shield : EquipableItem
    {
        public E_Jar_Shield()
        {
            Name = "Orbs Shield";
            ListType = ItemList.Jar_ArmorOrbs;
        }

        public override void Pressed()
        {
            Game1.player.DrinkPotionBase(ItemList.Jar_ArmorOrbs);
            base.Pressed();          
        }
    }
}
