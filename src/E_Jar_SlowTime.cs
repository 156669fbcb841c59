/*
 * Drinking it applies the slow-time potion through Player.DrinkPotionBase, then runs the base
 * press handling.
 */
using System.Dynamic;

namespace BlossomTales2
{
    public class E_Jar_SlowTime : EquipableItem
    {
        public E_Jar_SlowTime()
        {
            Name = "Slow Time";
            ListType = ItemList.Jar_SlowTime;
        }

        public override void Pressed()
        {
            Game1.player.DrinkPotionBase(ItemList.Jar_SlowTime);
            base.Pressed();
        }
    }
}
