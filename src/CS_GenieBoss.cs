/*
 * Sets up and runs the djinn boss encounter. Init raises Portal_Temple to 3 and places a chest
 * whose ID or frame depends on whether the boss is defeated and how far the quest is. It also
 * shifts each CameraOverrider by +2000 on X and flattens each RaisingWall, and pans to the chest
 * for a short narration the first time. initScene stops the music, locks the player and spawns the
 * boss with effects, and a timer then leads into the taunt. startTheFight restores control and
 * reverses the overrider and wall changes. postFight narrates and fades to the next level with a
 * new objective.
 */
using System;
using Microsoft.Xna.Framework;

namespace BlossomTales2
{
    public class CS_GenieBoss : CutScene
    {
        /// <summary>
        /// This is read when the scene is constructed, so CurrentLevel must already be the boss
        /// level. With Width 25 the chest sits at (800, 0, 640).
        /// </summary>
        Vector3 startpos = new Vector3(Game1.CurrentLevel.Width * 32, 0, 640);
        public CS_GenieBoss()
        {
            Init();
        }
      
        public override void Init()
        {
            // This only raises the value; a Portal_Temple of 4 or more is left alone.
            if(Game1.Globals.Portal_Temple < 3)
            {
                Game1.Globals.Portal_Temple = 3;
            }

            // The intro plays once, only before the quest passes Canyons_FoundDjinnChest and only
            // while the boss is undefeated.
            if (Game1.Globals.MainQuestObjective <= Globaler.MainGameObjective.Canyons_FoundDjinnChest && Game1.Globals.playedGenieIntro == false &&
                !Game1.Globals.Def_BossDjinn)
            {
                focusCameraOnTarget(new Vector2(Game1.CurrentLevel.Width * 32, 576), 2.0f, new Action(littleTalk));
            }

            Chest c = new Chest(startpos);
            if (!Game1.Globals.Def_BossDjinn)
            {
                c.IDNumber = 101;
            }
            else
            {
                if (Game1.Globals.MainQuestObjective < Globaler.MainGameObjective.canyons_postDjinn)
                {
                    // In C#, 022 is the integer 22; a leading zero does not mean octal. After the
                    // boss falls but before canyons_postDjinn, the chest gets ID 22. Later it only
                    // shows frame 7.
                    c.IDNumber = 022;
                }
                else
                {
                    c.Frame = 7;
                }
            }
            Game1.CurrentLevel.LevelObjects.Add(c);

            foreach (LevelObject o in Game1.CurrentLevel.LevelObjects)
            {
                if (o is CameraOverrider)
                {
                    // Init adds 2000 here and startTheFight subtracts 2000. The two calls must
                    // pair up, or the overriders end up shifted.
                    o.Position.X += 2000;
                }
                else if (o is RaisingWall)
                {
                    // The walls stay at Size.Y 0 until startTheFight sets them to 1.
                    o.Size.Y = 0;
                    o.Frame = 0;
                }
            }
        }

        public void littleTalk()
        {
            // The flag is set first, so the Init check above will not replay the intro.
            Game1.Globals.playedGenieIntro = true;
            Game1.Narrator.AddLine("Grandpa: Lily beheld a lone treasure chest...", -1, "", null, 2000);
            Game1.Narrator.AddLine("Chrys: Score! Free loot!",-1, "", null, 2000);
            // The last line passes "stopFocusCam" as its string argument instead of an Action
            // callback.
            Game1.Narrator.AddLine("Lily: Something seems strange, Grandpa...", 11, "stopFocusCam", null, 2000);
        }

        public void initScene()
        {
            Game1.SwitchBGMusic("stop", 0.01f, 1.0f);
            Game1.Gui.HideHud = true;
            Game1.player.RemovePlayerControls = true;

            focusCameraOnTarget(new Vector2(startpos.X, startpos.Z), 0.5f, new Action(addGenie));
        }

        public void addGenie()
        {
            Game1.Particles.Add(new SmokePuff(startpos + new Vector3(0, 64, 0), 5, 6f));
            // This knocks the player along +Z and up as the boss appears.
            Game1.player.DamageVelocity.Z = 6;
            Game1.player.Velocity.Y = 4;
            Game1.Camera.Shake(25, 0.98f);
            Game1.playSoundCue("blank188");
            Game1.playSoundCue("blank180");
            Vector3 orbPos = startpos + new Vector3(0, 0, -64);
            Game1.makeParticleExplosion(orbPos, Color.White, 50, 20, 0.5f);
            Game1.makeRadialLight(orbPos, Color.White, 40,1f, 0, 0.1f);
            Game1.makeRadialLight(orbPos, Color.White, 40, 1.0f, 0.0f, 0.1f);
            Game1.makeLightOrb(orbPos, 25, 1, 0, 0);
            // The boss spawns at startpos minus 64 on Z, the same point as the orb effects.
            Game1.CurrentLevel.Enemies.Add(new BossGenie(startpos + new Vector3(0, 0, -64)));

            Game1.fadeController.flashScreen_Lights(Color.White, null, 0, 0.5f, 0.4f);

            tweener.Timer(1.2f, 0).OnComplete(genieTalk);
        }

        public void genieTalk()
        {
            // This bounces whichever enemy is first in the list. The count check keeps an empty
            // list from throwing.
            if (Game1.CurrentLevel.Enemies.Count > 0)
            {
                Game1.CurrentLevel.Enemies[0].bounce(4.2f, 0.1f, 1);
            }
            Game1.Dialoger.AddLine("Ancient Djinn: How dare you enter these sacred halls!");
            Game1.Dialoger.AddLine("Ancient Djinn: My master's final wish was clear; eternally protect that which must not be found.");
            Game1.Dialoger.AddLine("Ancient Djinn: None have left this chamber still with breath. Your fate is sealed!", new Action(startTheFight));
        }

        public void startTheFight()
        {
            Game1.SwitchBGMusic("BT2_Boss_Main", 2f, 1.0f);
            Game1.Gui.HideHud = false;
            Game1.player.RemovePlayerControls = false;
            focusCam = false;

            // This starts every BossGenie in the enemy list.
            for (int i = 0; i < Game1.CurrentLevel.Enemies.Count; i++)
            {
                if (Game1.CurrentLevel.Enemies[i] is BossGenie)
                {
                    ((BossGenie)Game1.CurrentLevel.Enemies[i]).startFight();
                }
            }


            foreach (LevelObject o in Game1.CurrentLevel.LevelObjects)
            {
                if (o is CameraOverrider)
                {
                    // This reverses Init's +2000 shift on the overriders, and the next branch
                    // raises the walls to Size.Y 1.
                    o.Position.X -= 2000;
                }
                else if (o is RaisingWall)
                {
                    o.Size.Y = 1;
                }
            }

        }

        public void postFight()
        {
            Game1.Gui.HideHud = true;
            Game1.player.Direction = 3;
            Game1.Narrator.AddLine("Grandpa: After a hard-fought battle, <B>Lily was one key piece closer to her goal.",12,"",null,2000);
            Game1.Narrator.AddLine("Chrys: <B>Lily found another piece of the key, blah blah blah.",1, "", null, 2000);
            Game1.Narrator.AddLine("Chrys: What about me and the <A>Minotaur <A>King, Grandpa?",1, "", null, 2000);
            Game1.Narrator.AddLine("Grandpa: Ah, yes. Meanwhile, the enemy's wily plans were also unfolding...",12, new Action(changeLevel));
        }

        public void changeLevel()
        {
            // This resets the camera and arms a black fade to baseball.tmx, advancing the
            // objective in the same step.
            Game1.player.CamOffset = Vector2.Zero;
            Game1.player.HasMoved = false;
            Game1.FadeOut = true;
            Game1.FadeAlpha = 1;
            Game1.TransitionType = Game1.Transitions.FadeBlack;
            Game1.FadeNewLevelName = "baseball.tmx";
            Game1.Globals.MainQuestObjective = Globaler.MainGameObjective.canyons_talkToOwlAgain;
        }

    }
}
