using Microsoft.Xna.Framework;

namespace BlossomTales2
{
    /// <summary>
    /// Small treasure chest. Frame 0 is shut and Frame 3 is open (Level sets 3 for an emptied
    /// one). Puzzles and buried treasure drop it from above or grow it in with scaleThis; it
    /// falls to the ground before it can be opened. IDNumber picks the reward (see GiveReward);
    /// with opendoors set, opening it also opens the gates of its IDNumber.
    /// </summary>
    public class Chest_Small : ChestBase
    {
        public Chest_Small(Vector3 position) : base("Chest_Small", position, 3)
        {
            Size = new Vector3(10, 12, 6);
            FrameSize = new Point(16, 16);
            Center = new Vector2(8, 12);
        }

        /// <summary>
        /// ID 1 is the key the dungeon puzzles drop (mansion, castle, morkla-8), ID 0 a handful of
        /// coins, and the quest chests (3 singing stones, 20 to 22 buried treasure) a heart quarter.
        /// </summary>
        protected override void GiveReward()
        {
            if (IDNumber == 0)
            {
                Game1.playSoundCue("pickUp");
                int amount = Game1.RandomNumber.Next(18, 21);
                for (int i = 0; i < amount; i++)
                {
                    Game1.CurrentLevel.LevelObjects.Add(new Coin_PU(Position + new Vector3(0, 0, 8),
                        new Vector3(Game1.RandomFloat(-1000, 1000, 100), Game1.RandomFloat(500, 900, 100), Game1.RandomFloat(200, 800, 100)), false));
                }
            }
            else if (IDNumber == 1)
            {
                Game1.player.GiveItem(EquipableItem.ItemList.Gold_Key, true);
            }
            else
            {
                Game1.player.GiveItem(EquipableItem.ItemList.HeartQ_1, true);
            }

            if (opendoors)
            {
                OpenWallsAndGates();
            }
        }
    }
}
