using Microsoft.Xna.Framework;

namespace BlossomTales2
{
    /// <summary>
    /// Arrow tent mini game: the dummies placed in the level break on one arrow each, and Dummy
    /// adds every broken one to Total_Destoryed. The game ends once all of them are down.
    /// </summary>
    public class CS_ArrowGame : CutScene
    {
        public int Total_Destoryed = 0;
        int Total_Dummies = 0;
        bool gameOver;

        public CS_ArrowGame()
            : base()
        {
            Init();
        }

        public override void Init()
        {
            foreach (LevelObject lo in Game1.CurrentLevel.LevelObjects)
            {
                if (lo is Dummy)
                {
                    Total_Dummies++;
                }
            }
        }

        public override void Update(GameTime gameTime)
        {
            if (!gameOver && Total_Dummies > 0 && Total_Destoryed >= Total_Dummies)
            {
                gameOver = true;
                // ArrowGame_State 1 records that the arrow game has been won.
                Game1.Globals.ArrowGame_State = 1;
                Game1.playSoundCue("ding");
            }
            base.Update(gameTime);
        }
    }
}
