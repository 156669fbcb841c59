/*
 * Drinking it applies the Jar_Ghost potion through Player.DrinkPotionBase, then runs the base
 * press handling.
 */
using System.Dynamic;

namespace BlossomTales2
{
    public class E_Jar_Ghost : EquipableItem
    {
        public E_Jar_Ghost()
        {
            Name = "Ghou-lixir";
            ListType = ItemList.Jar_Ghost;
        }

        public override void Pressed()
        {
            Game1.player.DrinkPotionBase(ItemList.Jar_Ghost);
            base.Pressed();
        }
    }
}
