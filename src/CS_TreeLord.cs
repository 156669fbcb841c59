/*
 * Drives the Tree Lord's dialog from TreeLord_State and hands out its rewards. treeLordSpeak picks
 * a line by state: 0 asks a yes/no question tagged treeLord_help, 1 gives a random reminder, 10
 * thanks the player and runs giveHeart, 11 says farewell, and any other value says nothing.
 * giveAcorns and giveHeart each grant an item and queue a follow-up line after three seconds on
 * the scene's tweener.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace BlossomTales2
{
    public class CS_TreeLord : CutScene
    {
        public CS_TreeLord()
        {
            Init();
        }

        public override void Init()
        {
         
        }


        internal void treeLordSpeak()
        {
            if (Game1.Globals.TreeLord_State == 0)
            {
                Game1.Dialoger.AddLine("Tree Lord: Lo and behold, a true knight blessed by King Orchid himself. Have you come to aid me?", "treeLord_help", new string[2] { "Yes", "No" });
            }
            else if (Game1.Globals.TreeLord_State == 1)
            {
                string[] text = {"Tree Lord: I need you to plant my tree babies. Thank you.",
                                 "Tree Lord: Look for the best soil you can find!",
                                 "Tree Lord: There were once so many of us. Now only I remain."};
                // Next(text.Length) returns 0 to 2, picking one of the three reminders.
                Game1.Dialoger.AddLine(text[Game1.RandomNumber.Next(text.Length)], "");
            }
            else if (Game1.Globals.TreeLord_State == 10)
            {
                Game1.Dialoger.AddLine("Tree Lord: Excellent work! My kind now has a fighting chance. Please accept this with my blessing, knight.", new System.Action(giveHeart));
            }
            else if (Game1.Globals.TreeLord_State == 11)
            {
                Game1.Dialoger.AddLine("Tree Lord: Sweet young knights have helped me in the past, and I'm sure this won't be the last time. Farewell!", "");
            }
            
           
        }

        public void giveAcorns()
        {
            Game1.player.GiveItem(EquipableItem.ItemList.TreeSeed, true);
            // The seed count is set to 5, not added to.
            Game1.player.Count_TreeSeeds = 5;
            tweener.Timer(3f, 0f).OnComplete(moreTalking);
        }

        public void moreTalking()
        {
            Game1.Dialoger.AddLine("Tree Lord: Plant them in dirt mounds, please.", "");
        }

        public void giveHeart()
        {
            // The state is set to 11 before the item is given, so talking again gives the farewell
            // instead of a second heart.
            Game1.Globals.TreeLord_State = 11;
            Game1.player.GiveItem(EquipableItem.ItemList.HeartQ_1, true);
            tweener.Timer(3f, 0f).OnComplete(moreTalkingHeart);
        }

        public void moreTalkingHeart()
        {
            Game1.Dialoger.AddLine("Tree Lord: Your quest is complete.", "");
        }

        public void startEnemies()
        {
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }
    }
}
