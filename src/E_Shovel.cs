/*
 * Starts digging at the player's feet when the spot allows it. A press is refused on any map other
 * than number 0, and in levels whose name contains the listed fragment or matches one of four
 * listed levels. It is also refused when the point 32 units along +Z from the player lies inside a
 * blocking object, a Coll_Anims rectangle or a non-zero Grid_Collision cell. Refusals play ding_2.
 * Success clears the player, starts the Shoveling animation and resets the dig counters.
 */
using System;
using System.Dynamic;
using System.Linq;

namespace BlossomTales2
{
    public class E_Shovel : EquipableItem
    {
        public E_Shovel()
        {
            Name = "Shovel";
            ListType = ItemList.Shovel;
        }

        public override void Pressed()
        {
            bool Cancel = false;

            if (Game1.Mapper.Map_CurrentNum != 0)
            {
                Cancel = true;
            }

            if(Game1.LevelName.Contains("ouse"))
            {
                Cancel = true;
            }

            if(Game1.LevelName == "Overworld-Bcastle-Chapel-d12.tmx" || Game1.LevelName == "Overworld-bcastle-GateRoom.tmx" || Game1.LevelName == "Overworld-waterWheel.tmx" || Game1.LevelName == "Overworld-Bcastle-SleepRoom.tmx")
            {
                Cancel = true;
            }

            if (!Cancel)
            {
                for (int y = 0; y < Game1.CurrentLevel.LevelObjects.Count; y++)
                {
                    // Any object that blocks enemies, or is a switch, portal, raising wall,
                    // pick-up or NPC, blocks digging when its rectangle holds the dig point.
                    if (Game1.CurrentLevel.LevelObjects[y].Enemy_Collidable || Game1.CurrentLevel.LevelObjects[y] is SwitchHit || Game1.CurrentLevel.LevelObjects[y] is SwitchPressure || Game1.CurrentLevel.LevelObjects[y] is Portal || Game1.CurrentLevel.LevelObjects[y] is RaisingWall || Game1.CurrentLevel.LevelObjects[y] is PickUpableGeneric || Game1.CurrentLevel.LevelObjects[y] is NPC)
                    {
                        Microsoft.Xna.Framework.Rectangle Shovel_Location = Game1.CurrentLevel.LevelObjects[y].GetRectangle();

                        if (Shovel_Location.Contains((int)Game1.player.Position.X, (int)Game1.player.Position.Z + 32))
                        {
                            Cancel = true;
                        }
                    }
                }

                for (int y = 0; y < Game1.CurrentLevel.Coll_Anims.Count; y++)
                {
                    if (Game1.CurrentLevel.Coll_Anims[y].Contains((int)Game1.player.Position.X, (int)Game1.player.Position.Z + 32))
                    {
                        Cancel = true;
                    }
                }

                // The dig point is mapped to 64-unit cells. For X = 130 and Z = 100, RowToCheck is
                // 2 and ColumnToCheck is (100 + 32) / 64 = 2, read as Grid_Collision[2, 2].
                int RowToCheck = (int)Game1.player.Position.X / 64;
                int ColumnToCheck = ((int)Game1.player.Position.Z + 32) / 64;

                // Cells outside the level's Width and Height are refused rather than read, which
                // keeps the grid index in range.
                if (RowToCheck > -1 && ColumnToCheck > -1 && RowToCheck < Game1.CurrentLevel.Width && ColumnToCheck < Game1.CurrentLevel.Height)
                {
                    if (Game1.CurrentLevel.Grid_Collision[ColumnToCheck, RowToCheck] == 0 && Cancel == false)
                    {
                        Game1.player.ClearPlayer();
                        Game1.player.CurrentAnimation = Player.Animations.Shoveling;
                        Game1.player.ShovelingCount = 0;
                        HoldDownTimer = 0;
                        // HoldDownTimer and RechargeTimer restart only on a successful dig. The
                        // base press handling does not run in either case.
                        RechargeTimer = 100;
                    }
                    else
                    {
                        Game1.playSoundCue("ding_2"); 
                    }
                }
                else
                { 
                    Game1.playSoundCue("ding_2"); 
                }
            }    
            else
            {
                Game1.playSoundCue("ding_2");
            }
        }

        public override void Released()
        {
            base.Released();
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
