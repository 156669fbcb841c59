/*
 * Plays the closing scene of the kids and grandpa, then switches to the credits level. Init builds
 * the puppets, hides the player and HUD, fades in from black and scatters six clouds before
 * calling startDialog. Each step passes the next method as the callback of a Dialoger line or a
 * tweener completion. The chain runs startDialog, getUpChrys, faceEachOther, goLily, goChrys,
 * goGrandpa, jumpChrys, pewYew, runOff, stopPitter, grandpaBlink, goToSleepGpa, snooze, reEnter,
 * stopRunning, goOwl, fadeOut, endCutScene. All steps share the puppet fields and the one tweener,
 * and endCutScene ends the quest.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
namespace BlossomTales2
{
    public class CS_Ending : CutScene
    {
        /// <summary>
        /// Created in Init and shared by every later step, so no step may run before Init.
        /// </summary>
        Puppet grandpa;
        Puppet lily;
        Puppet chrys;
        Puppet owl;
        Puppet bar;
        public CS_Ending()
        {
            Init();
        }
        //------------------------------------------------------------
        public override void Init()
        {
            grandpa = new Puppet("grandpa", new Vector3(796, 0, 332));
            lily = new Puppet("lily", new Vector3(716, 0, 376));
            chrys = new Puppet("chrys", new Vector3(632, 0, 396));
            owl = new Puppet("darkOwl", new Vector3(1432, 0, 236));
            bar = new Puppet("blackbar", new Vector3(344, 0, 20));
            // A fixed depth of 20000 keeps the bar's depth above the 10000 that goOwl later gives
            // the owl.
            bar.ForceZdepth = 20000;
            lily.showShadow = 1;
            chrys.showShadow = 1;
            lily.play("sit", "none", "none");
            chrys.play("sit", "none", "none");
            grandpa.play("idle3", "none", "none");
            owl.play("fly", "none", "none");
            puppets.Add(grandpa);
            puppets.Add(lily);
            puppets.Add(chrys);
            puppets.Add(owl);
            puppets.Add(bar);
            puppetList.Add(grandpa);
            puppetList.Add(lily);
            puppetList.Add(owl);
            puppetList.Add(bar);
            bar.play("idle", "none", "none");
            // Only the puppets should be seen, so the player is neither updated nor drawn, and the
            // HUD is hidden and faded out.
            Game1.player.StopUpdating = true;
            Game1.player.StopDrawing = true;
            Game1.Gui.HideHud = true;
            Game1.Gui.HudOpacity = 0;
            // The first flash holds the screen black. One second later a second flash, with 1, 0
            // and 3, takes over to bring the scene in.
            Game1.fadeController.flashScreen(Color.Black, null, 1, 1, 0, false, 1);
            tweener.Timer(1, 0).OnComplete(delegate () {
                Game1.fadeController.flashScreen(Color.Black, null, 1, 0, 3, false, 1);
            });
            // Six clouds spread across about X 0 to 1300, all in a Z band of 60 to 130. The ranges
            // overlap, so clouds can bunch.
            Game1.CurrentLevel.LevelObjects.Add(new IntroCloud(new Vector3(Game1.RandomNumber.Next(0, 300), 0, Game1.RandomNumber.Next(60, 130))));
            Game1.CurrentLevel.LevelObjects.Add(new IntroCloud(new Vector3(Game1.RandomNumber.Next(300, 600), 0, Game1.RandomNumber.Next(60, 130))));
            Game1.CurrentLevel.LevelObjects.Add(new IntroCloud(new Vector3(Game1.RandomNumber.Next(600, 1000), 0, Game1.RandomNumber.Next(60, 130))));
            Game1.CurrentLevel.LevelObjects.Add(new IntroCloud(new Vector3(Game1.RandomNumber.Next(900, 1300), 0, Game1.RandomNumber.Next(60, 130))));
            Game1.CurrentLevel.LevelObjects.Add(new IntroCloud(new Vector3(Game1.RandomNumber.Next(400, 800), 0, Game1.RandomNumber.Next(60, 130))));
            Game1.CurrentLevel.LevelObjects.Add(new IntroCloud(new Vector3(Game1.RandomNumber.Next(0, 1300), 0, Game1.RandomNumber.Next(60, 130))));
            // The base init runs after the puppets are registered, and the dialog chain starts
            // last.
            base.Init();
            startDialog();
        }
        //------------------------------------------------------------
        void startDialog()
        {
            // Three seconds pass before Lily moves, which leaves room for the fade-in.
            tweener.Timer(3, 0).OnComplete(delegate()
            {
                lily.jump(32, 0.3f, true);
                lily.play("faceRight", "none", "none");
                tweener.Timer(1, 0).OnComplete(delegate()
                {
                    Game1.Dialoger.AddLine("Lily: Wow, I really liked that story!", getUpChrys);
                    
                });
            });
        }
        //------------------------------------------------------------
        public void getUpChrys()
        {
            chrys.jump(32, 0.3f, true);
            chrys.play("idleRight", "none", "none");
            tweener.Timer(1, 0).OnComplete(delegate()
            {
                Game1.Dialoger.AddLine("Chrys: Yeah, it was awesome! Thanks, Grandpa.", faceEachOther);
                
            });
        }
        //------------------------------------------------------------
        public void faceEachOther()
        {
            lily.play("faceNotRight", "none", "none");
            // Chrys turns and bounces to show he is about to speak. The line follows one second
            // later.
            chrys.bounce(4.2f, 0.2f, 1);
            //Chrys has something to say
            tweener.Timer(1, 0).OnComplete(delegate()
            {
                Game1.Dialoger.AddLine("Chrys: Sorry for not being good at sharing, sis. I promise I'll work on it!", goLily);
                
            });
        }
        //------------------------------------------------------------
        public void goLily()
        {
            lily.bounce(4.2f, 0.2f, 1);
            Game1.Dialoger.AddLine("Lily: And I'll try to be less jealous. I'm sorry for breaking your stick.", goChrys);
        }
        //------------------------------------------------------------
        public void goChrys()
        {
            chrys.bounce(4.2f, 0.2f, 1);
            // Lily turns back to the right one second in, while Chrys's line is already showing.
            tweener.Timer(1, 0).OnComplete(delegate ()
            {
                lily.play("faceRight", "none", "none");
            });
            Game1.Dialoger.AddLine("Chrys: It's cool! Hey Grandpa, got another cool story?", goGrandpa);
        }
        //------------------------------------------------------------
        public void goGrandpa()
        {
            grandpa.bounce(4.2f, 0.2f, 1);
            Game1.Dialoger.AddLine("Grandpa: Oh ho ho! One tale is enough for a night. Off to bed, you two!", jumpChrys);
        }
        //------------------------------------------------------------
        public void jumpChrys()
        {
            chrys.jump(32, 0.3f, true);
            tweener.Timer(1, 0).OnComplete(delegate ()
            {
                Game1.Dialoger.AddLine("Chrys: The last one to the tent is a smelly minotaur!", pewYew);
                
            });
        }
        //------------------------------------------------------------
        public void pewYew()
        {
            lily.play("footStomp", "none", "none");

            //fart sounds;
            tweener.Timer(0.5f, 0).OnComplete(delegate()
            {
                // One time entry pairs with each clip, 0, 220 and 220, so the three sounds play in
                // quick order.
                List<int> time = new List<int> { 0, 220, 220 };
                List<string> clips = new List<string> { "blank008", "blank008", "blank008" };
                Game1.SControl.playSounds(clips, time, false);
                Game1.Dialoger.AddLine("Lily: Pee-yew! Hahaha!", runOff);
                
            });
            
        }
        //------------------------------------------------------------
        public void runOff()
        {
            lily.play("runLeft", "none", "none");
            chrys.play("runLeft", "none", "none");
            playPitterPatter();
            // The run distance is half the screen width plus 300. For example, with a width of
            // 1280 it is 940, so Lily at X 716 runs to -224, well off the left side.
            float screenwidth = Game1.ScreenWidth / 2 + 300;
            float lilyX = lily.getPosition().X;
            float chrysX = chrys.getPosition().X;
            tweener.Tween(lily, new { myX = lilyX - screenwidth }, 2.25f);
            // Both runs take 2.25 seconds. Only Chrys's finish chains stopPitter, and Lily arrives
            // at the same moment.
            tweener.Tween(chrys, new { myX = chrysX - screenwidth }, 2.25f).OnComplete(stopPitter);

        }
        //------------------------------------------------------------
        public void stopPitter()
        {
            // Called once the run is over, where the footstep timer that playPitterPatter started
            // must stop.
            tweener.CancelAndComplete();
            tweener.Timer(1, 0).OnComplete(delegate()
            {
                lily.play("faceNotRight", "none", "none");
                chrys.play("idle", "none", "none");
            });
            grandpaBlink();
        }
        //------------------------------------------------------------
        public void grandpaBlink()
        {
            // The blink plays once and then falls back to idle3.
            grandpa.play("blink", "idle3", "none");
            List<int> time = new List<int> { 200, 200 };
            List<string> clips = new List<string> { "blank005", "blank005" };
            Game1.SControl.playSounds(clips, time, false);

            tweener.Timer(2, 0).OnComplete(goToSleepGpa);
        }
        //------------------------------------------------------------
        public void goToSleepGpa()
        {
            // The same cue sounds once straight away and twice more through playSounds, 300 apart.
            Game1.playSoundCue("blank009");
            List<int> time = new List<int> { 300, 300 };
            List<string> clips = new List<string> { "blank009", "blank009" };
            Game1.SControl.playSounds(clips, time, false);
            grandpa.bounce(4.2f, 0.2f, 1);
            Game1.Dialoger.AddLine("Grandpa: Oh ho ho! Now those are some ...*yawwwwn*... good kids.", snooze);


        }
        //------------------------------------------------------------
        public void snooze()
        {
            tweener.Timer(1.5f, 0).OnComplete(delegate()
            {
                grandpa.play("sleepingNoStick", "none", "none");
                List<int> time = new List<int> { 2000, 2000 };
                List<string> clips = new List<string> { "blank000", "blank001" };
                // Unlike the other playSounds calls, this one passes true.
                Game1.SControl.playSounds(clips, time, true);
                // Four seconds after the sleeping pose, the kids come back.
                tweener.Timer(4, 0).OnComplete(delegate()
                {
                    //move kids back
                    reEnter();
                });
            });
            
        }
        //------------------------------------------------------------
        public void reEnter()
        {
            lily.play("runRight", "none", "none");
            chrys.play("runRight", "none", "none");
            playPitterPatter();
            // Fixed targets bring the kids back to X 360 and 296. Their Z stays the same as in
            // Init.
            tweener.Tween(lily, new { myX = 360, myZ = 376 }, 2.25f);
            tweener.Tween(chrys, new { myX = 296, myZ = 396 }, 2.25f).OnComplete(stopRunning);
        }
        //------------------------------------------------------------
        public void stopRunning()
        {
            // Stops the footsteps from reEnter before the kids strike a pose and speak.
            tweener.CancelAndComplete();
            lily.play("faceRight", "none", "none");
            chrys.play("idleRight", "none", "none");
            Game1.Dialoger.AddLine("Lily: Grandpa...", goOwl);
        }
        //------------------------------------------------------------
        public void goOwl()
        {
            tweener.Timer(1, 0).OnComplete(delegate()
            {
                List<int> time = new List<int> { 0, 700 };
                List<string> clips = new List<string> { "blank124", "blank124" };
                Game1.SControl.playSounds(clips, time, false);
                Game1.Camera.Shake(8, 0.95f);
                // The owl gets a depth of 10000, both forced and current, so it stays ahead of the
                // puppets it passes.
                owl.ForceZdepth = 10000;
                owl.Zdepth = 10000;
                // The owl moves from X 1432 to 640 over 2 seconds. After a 0.5 second delay it
                // also moves from Z 236 to 12 over 1.5 seconds.
                tweener.Tween(owl, new { myX = 640 }, 2);
                tweener.Tween(owl, new { myZ = 12 }, 1.5f, 0.5f);
                tweener.Timer(0.25f, 0).OnComplete(delegate()
                {
                    tweener.Timer(0.75f, 0).OnBegin(delegate()
                    {
                        Game1.playSoundCue("blank090");
                    }).Repeat(2);
                });
                // One second after the owl appears the kids jump in fright, and they flee 0.75
                // seconds later.
                tweener.Timer(1, 0).OnComplete(delegate()
                {
                    lily.jump(32, 0.3f, true);
                    chrys.jump(32, 0.3f, true);
                    tweener.Timer(0.75f, 0).OnComplete(delegate ()
                    {
                        playPitterPatter();
                        float screenwidth = Game1.ScreenWidth / 2 + 300;
                        float lilyX = lily.getPosition().X;
                        float chrysX = chrys.getPosition().X;
                        lily.play("runLeft", "none", "none");
                        chrys.play("runLeft", "none", "none");
                        tweener.Tween(lily, new { myX = lilyX - screenwidth }, 2.25f);
                        // This repeats the runOff distance. Chrys finishing chains fadeOut, which
                        // ends the scene.
                        tweener.Tween(chrys, new { myX = chrysX - screenwidth }, 2.25f).OnComplete(fadeOut);
                   
                    });

                });
                
            });
            
        }
        //------------------------------------------------------------
        public void playPitterPatter()
        {
            // Each call adds its own endless 0.2 second step timer. That is why runOff, reEnter
            // and goOwl are each followed by a CancelAndComplete.
            tweener.Timer(0.2f, 0).OnBegin(delegate()
            {
                Game1.playSoundCue("blank130");
            }).Repeat(-1);
        }
        //------------------------------------------------------------
        public void fadeOut()
        {
            // endCutScene is the fade's callback. The tweens are then cut off and the kids posed
            // so the last frame stays still.
            Game1.fadeController.flashScreen(Color.Black, endCutScene, 0, 1, 2, false,1);
            tweener.CancelAndComplete();
            lily.play("faceRight", "none", "none");
            chrys.play("idleRight", "none", "none");
        }
        //------------------------------------------------------------
        public void endCutScene()
        {
            // The objective is set outright to over rather than only raised, and the fade then
            // loads credits.tmx.
            Game1.Globals.MainQuestObjective = Globaler.MainGameObjective.over;
            
            Game1.FadeNewLevelName = "credits.tmx";
            Game1.FadeOut = true;
            Game1.TransitionType = Game1.Transitions.FadeBlack;
        }
    }
}
