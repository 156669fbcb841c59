/*
 * A hidden watcher for one festival-level condition: that level is loaded, the player has more
 * than 4 Minotaur coins, and the player is not in the GetItem animation. When all three hold, it
 * removes player control at once and, after one second, triggers the mayor reminder on a
 * CS_Festival cut scene. It then removes itself and records the level in
 * Game1.Globals.Hint_Levels. Die records the level the same way without the reminder.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Steamworks;

namespace BlossomTales2
{
    public class HintHandler : LevelObject
    {
        public HintHandler()
        {
            Name = "HintHandler";
            SaveToMap = false;
        }
        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
            // The condition is tested on every Update. The GetItem check holds the hint back while
            // the item animation plays.
            if (Game1.LevelName == "overworld-20x20-festival.tmx" && Game1.player.Count_MinotaurCoins >4 
                && Game1.player.CurrentAnimation != Player.Animations.GetItem)
            {
                Game1.player.RemovePlayerControls = true;
                // The reminder, removal and level record all wait for the 1 second tweener timer,
                // which is advanced at the top of Update.
                tweener.Timer(1).OnComplete(()=>
                {
                    if (Game1.CutSceneController != null)
                    {
                        if (Game1.CutSceneController is CS_Festival)
                        {
                            ((CS_Festival)Game1.CutSceneController).MayorReminder();
                        }
                    }
                    Alive = false;
                    Game1.Globals.Hint_Levels.Add(Game1.LevelName);
                });
            }
        }
        public void Die()
        {
            Alive = false; 
            Game1.Globals.Hint_Levels.Add(Game1.LevelName);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
        }
        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
        }
    }
}
