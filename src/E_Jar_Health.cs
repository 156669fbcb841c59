/*
 * Calls DrinkPotionBase only while Health is below MaxHealth, so at full health nothing is drunk.
 * The base press handling runs either way.
 */
using System.Dynamic;

namespace BlossomTales2
{
    public class E_Jar_Health : EquipableItem
    {
        public E_Jar_Health()
        {
            Name = "Health Potion";
            ListType = ItemList.Jar_Health;
        }

        public override void Pressed()
        {
            if (Game1.player.Health < Game1.player.MaxHealth)
            { 
                Game1.player.DrinkPotionBase(ItemList.Jar_Health);
            }
            
            base.Pressed();
        }
    }
}
