/*
 * Holds only a name and list type; all of its input handling comes from EquipableItem.
 */
using System.Dynamic;

namespace BlossomTales2
{
    public class E_Jar_Empty : EquipableItem
    {
        public E_Jar_Empty()
        {
            Name = "Empty Bottle";
            ListType = ItemList.Jar_Empty;
        }
    }
}
