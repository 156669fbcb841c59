/*
 * Plants flower seeds in a grow patch in front of the player. A press builds a thin rectangle on
 * the side the player faces. It then calls PlantSeed(0) on the first GrowPatch that overlaps the
 * rectangle and whose Row is not −1. Planting costs no energy and does not run the base press
 * handling.
 */
using System.Dynamic;

namespace BlossomTales2
{
    public class E_Seeds_Flowers : EquipableItem
    {
        public E_Seeds_Flowers()
        {
            Name = "Flower Seeds";
        }

        public override void Pressed()
        {
            // Default box, used for direction 1 and any value other than 2, 3 or 4. It starts
            // 2×Size.Z + 4 above the player on Z, is 84 deep, and is 4×Size.X − 16 wide.
            Microsoft.Xna.Framework.Rectangle Shovel_Location = new Microsoft.Xna.Framework.Rectangle((int)Game1.player.Position.X - ((int)Game1.player.Size.X * 2) + 8, (int)Game1.player.Position.Z - ((int)Game1.player.Size.Z * 2) - 4, ((int)Game1.player.Size.X * 4) - 16, 84);

            if (Game1.player.Direction == 2)
            {
                // Facing direction 2, the box is a strip 8 wide at the player's +X edge. With
                // Position (100, 200) and Size.X = Size.Z = 16, it is Rectangle(128, 172, 8, 56).
                Shovel_Location = new Microsoft.Xna.Framework.Rectangle((int)Game1.player.Position.X + ((int)Game1.player.Size.X * 2) - 4, (int)Game1.player.Position.Z - ((int)Game1.player.Size.Z * 2) + 4, 8, ((int)Game1.player.Size.Z * 4) - 8);
            }
            else if (Game1.player.Direction == 3)
            {
                Shovel_Location = new Microsoft.Xna.Framework.Rectangle((int)Game1.player.Position.X - ((int)Game1.player.Size.X * 2) + 8, (int)Game1.player.Position.Z + ((int)Game1.player.Size.Z * 2) - 4, ((int)Game1.player.Size.X * 4) - 16, 84);
            }
            else if (Game1.player.Direction == 4)
            {
                Shovel_Location = new Microsoft.Xna.Framework.Rectangle((int)Game1.player.Position.X - ((int)Game1.player.Size.X * 2) - 4, (int)Game1.player.Position.Z - ((int)Game1.player.Size.Z * 2) + 4, 8, ((int)Game1.player.Size.Z * 4) - 8);
            }

            for (int Y = 0; Y < Game1.CurrentLevel.LevelObjects.Count; Y++)
            {
                if (Game1.CurrentLevel.LevelObjects[Y] is GrowPatch)
                {
                    if (Game1.CurrentLevel.LevelObjects[Y].GetRectangle().Intersects(Shovel_Location))
                    {
                        if (Game1.CurrentLevel.LevelObjects[Y].Row != -1)
                        {
                            ((GrowPatch)(Game1.CurrentLevel.LevelObjects[Y])).PlantSeed(0);

                            // Stopping here plants in only one patch per press, even when several
                            // overlap the box.
                            break;
                        }
                    }
                }
            }
        }

        public override void Update(Microsoft.Xna.Framework.GameTime gameTime)
        {
            base.Update(gameTime);
        }

        public override void Draw(Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch)
        {
        }
    }
}
