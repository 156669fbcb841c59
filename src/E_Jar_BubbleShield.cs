/*
 * Drinking it applies the bubble-shield potion through Player.DrinkPotionBase, then runs the base
 * item's press handling.
 */
using System.Dynamic;

namespace BlossomTales2
{
    public class E_Jar_BubbleShield : EquipableItem
    {
        public E_Jar_BubbleShield()
        {
            Name = "Bubble Shield";
            ListType = ItemList.Jar_BubbleShield;
        }

        public override void Pressed()
        {
            Game1.player.DrinkPotionBase(ItemList.Jar_BubbleShield);
            base.Pressed();
        }
    }
}
