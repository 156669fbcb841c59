/*
 * Drinking it applies the double-damage potion through Player.DrinkPotionBase, then runs the base
 * item's press handling.
 */
using System;
using System.Dynamic;

namespace BlossomTales2
{
    public class E_Jar_DoubleDamage : EquipableItem
    {
        public E_Jar_DoubleDamage()
        {
            Name = "Double Damage Potion";
            ListType = ItemList.Jar_DoubleDamage;
        }

        public override void Pressed()
        {
            Game1.player.DrinkPotionBase(ItemList.Jar_DoubleDamage);           
            base.Pressed();
        }
    }
}
