/*
 * Plays the balloon inventor's introduction. The constructor is empty and Init is not called, so
 * the scene starts when moveCam is called. moveCam locks the player, walks them to (1120, 0, 2136)
 * and pans to the speaker, whose dialog ends in endScene. endScene calls WizGoUp on each
 * BalloonStand in the level and restores control and the camera.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;

namespace BlossomTales2
{
    public class CS_ForceBalloonWiz : CutScene
    {

        public CS_ForceBalloonWiz()
        {
 
        }

        public void moveCam()
        {
            focusCameraOnTarget(new Vector2(1132, 2000), 1.0f, new Action(wizTalk));
            Game1.player.RemovePlayerControls = true;
            Game1.player.MoveToPosition(new Vector3(1120, 0, 2136), 1);
        }

        public void wizTalk()
        {
            // Engineer_State is set to 1 as soon as the pan arrives, before any dialog line is
            // shown.
            Game1.Globals.Engineer_State = 1;

            Game1.Dialoger.AddLine("Sky Wizard: Am I too late for the festival?! Serves me right for trying to use this dang-nabbit thing...");
            Game1.Dialoger.AddLine("Sky Wizard: Where are my manners? Allow me to introduce myself - Grand Sky Wizard Cornelius the Blue.");
            Game1.Dialoger.AddLine("Sky Wizard: And this contraption is my most recent invention, a magic hot-air balloon.");
            Game1.Dialoger.AddLine("Sky Wizard: Why magic? One can summon it from any of the balloon platforms I made across the kingdom!");
            Game1.Dialoger.AddLine("Sky Wizard: Sadly, I've just discovered I have a crippling fear of heights.");
            Game1.Dialoger.AddLine("Sky Wizard: It took me over seven hours to get here! Had to fly real low and real slow.");
            Game1.Dialoger.AddLine("Sky Wizard: I fear my beautiful balloon will never majestically take to the skies...");
            Game1.Dialoger.AddLine("Sky Wizard: Unless... perhaps it can be of use to you.");
            Game1.Dialoger.AddLine("Sky Wizard: When you find a platform, use it to call my magic balloon and fly to other platforms you've found.");
            Game1.Dialoger.AddLine("Sky Wizard: Happy floating!", new Action(endScene));
        }

        public void endScene()
        {

            foreach (LevelObject lo in Game1.CurrentLevel.LevelObjects)
            {
                if (lo is BalloonStand)
                {
                    ((BalloonStand)lo).WizGoUp();
                }
            }
                
            Game1.player.RemovePlayerControls = false;
            // This clears the camera offset and HasMoved along with focusCam, the same reset the
            // other scenes do when they hand control back.
            Game1.player.CamOffset = new Vector2(0, 0);
            Game1.player.HasMoved = false;
            focusCam = false;
        }

    }
}
