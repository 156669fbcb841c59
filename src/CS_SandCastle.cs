/*
 * Adjusts the loaded level's tile layers, collision and objects to match Globals.SandCastle_State
 * each time the scene is constructed. State 9 is first promoted to 10, so 9 is handled the same as
 * 10. Below 10, a block of cells at indices 30–32 by 18–20 is zeroed in Grid_4 and partly in
 * Grid_2, collision is zeroed at 31–32, and the Door with IDNumber 2 is removed. At 10 or above,
 * some Grid_3 cells are zeroed and the NPC_2 objects are removed. In editing mode none of this is
 * done, so the level stays as authored.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class CS_SandCastle : CutScene
    {
        #region constructor
        public CS_SandCastle()
            : base()
        {
            Init();
        }
        #endregion

        #region methods

        #region init
        public override void Init()
        {
            if (Game1.Globals.SandCastle_State == 9)
            {
                Game1.Globals.SandCastle_State = 10;
            }
            if (!Game1.EDITING_MODE)
            {
                if (Game1.Globals.SandCastle_State < 10)
                {
                    // Entry 0 of each cell in a 3 by 3 block of Grid_4 is set to 0; Grid_2 is
                    // zeroed only at index 32, and collision only at 31 and 32.
                    Game1.CurrentLevel.Grid_4[30][18][0] = 0;
                    Game1.CurrentLevel.Grid_4[31][18][0] = 0;
                    Game1.CurrentLevel.Grid_4[32][18][0] = 0;

                    Game1.CurrentLevel.Grid_4[30][19][0] = 0;
                    Game1.CurrentLevel.Grid_4[31][19][0] = 0;
                    Game1.CurrentLevel.Grid_4[32][19][0] = 0;

                    Game1.CurrentLevel.Grid_4[30][20][0] = 0;
                    Game1.CurrentLevel.Grid_4[31][20][0] = 0;
                    Game1.CurrentLevel.Grid_4[32][20][0] = 0;

                    Game1.CurrentLevel.Grid_2[32][18][0] = 0;
                    Game1.CurrentLevel.Grid_2[32][19][0] = 0;
                    Game1.CurrentLevel.Grid_2[32][20][0] = 0;

                    Game1.CurrentLevel.Grid_Collision[31, 18] = 0;
                    Game1.CurrentLevel.Grid_Collision[32, 18] = 0;

                    Game1.CurrentLevel.Grid_Collision[31, 19] = 0;
                    Game1.CurrentLevel.Grid_Collision[32, 19] = 0;

                    Game1.CurrentLevel.Grid_Collision[31, 20] = 0;
                    Game1.CurrentLevel.Grid_Collision[32, 20] = 0;

                    // The loop does not stop at a match, so every Door with IDNumber 2 is marked
                    // not alive.
                    foreach (LevelObject obj in Game1.CurrentLevel.LevelObjects)
                    {
                        if (obj is Door && obj.IDNumber == 2)
                        {
                            obj.Alive = false;
                        }
                    }
                }
                else
                {
                    Game1.CurrentLevel.Grid_3[30][20][0] = 0;
                    Game1.CurrentLevel.Grid_3[31][19][0] = 0;
                    Game1.CurrentLevel.Grid_3[32][19][0] = 0;

                    Game1.CurrentLevel.Grid_3[30][20][0] = 0;
                    Game1.CurrentLevel.Grid_3[31][20][0] = 0;
                    Game1.CurrentLevel.Grid_3[32][20][0] = 0;


                    // Every NPC_2 object in the level is marked not alive, not just the first.
                    foreach (LevelObject obj in Game1.CurrentLevel.LevelObjects)
                    {
                        if (obj is NPC_2)
                        {
                            obj.Alive = false;
                        }
                    }
                }
            }
           

        }
        #endregion


        #endregion
    }
}
