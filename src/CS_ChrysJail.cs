/*
 * Plays a jail scene with Chrys, the Minotaur King, a cell door and a bobbing orb, then hands off
 * to a new map. Init hides the HUD and the player, places the puppets, queues narrator lines and
 * starts the orb. After that each step is a callback. The last narrator line calls fadeInScene,
 * whose fade calls talkKing, and each dialogue method passes the next method as its final AddLine
 * argument, so the scene advances only as lines finish. The chain ends with fadeOut, narrGo and
 * loadMap, which sets the fade fields for the overworld map.
 */
using Microsoft.Xna.Framework;

namespace BlossomTales2
{
    public class CS_ChrysJail : CutScene
    {
        /// <summary>
        /// Set in Init and goOrb before any callback in the chain can run.
        /// </summary>
        Puppet chrys, goblinKing, orb, cellDoor;

        public CS_ChrysJail()
            : base()
        {
            Init();
        }

        public override void Init()
        {
            // Hides the HUD and stops drawing and updating the player, so only the puppets are
            // seen while the scene plays.
            Game1.Gui.HideHud = true;
            Game1.Gui.HudOpacity = 0f;
            Game1.player.StopDrawing = true;
            Game1.player.StopUpdating = true;

            chrys = new Puppet("chrys", new Vector3(640, 0, 280));
            goblinKing = new Puppet("goblinKing", new Vector3(748, 0, 488));
            cellDoor = new Puppet("cellDoor", new Vector3(504, 0, 428));

            // Chrys starts in the dead pose and stays there until getUpChrys makes him jump up.
            chrys.play("dead", "none", "none");
            goblinKing.play("idleDown", "none", "none");
            goblinKing.showShadow = 2;

            Game1.Narrator.AddLine("Chrys: Enough about <B>Lily and her moldy dead guy sword, Grandpa!", 3);
            Game1.Narrator.AddLine("Chrys: I wanna know what's going on with the <A>Minotaur <A>King and me! I bet his castle is awesome.", 3);

            // The third argument hooks fadeInScene onto this last narrator line, which starts the
            // on-screen part; the two lines before it carry no callback.
            Game1.Narrator.AddLine("Grandpa: Oh ho, well... meanwhile, far away in the dungeons of the <A>Minotaur <A>King's palace...", 13, fadeInScene);

            focusCameraOnTarget(new Vector2(640, Game1.ScreenHeight / 2 + 28));
            // A black flash with no callback; fadeInScene later runs a second black flash that
            // does carry one.
            Game1.fadeController.flashScreen(Color.Black, null, 1, 1, 0);

            // Each puppet goes into both inherited collections, puppets and puppetList, but in
            // opposite orders; goOrb adds the orb to both later.
            puppets.Add(cellDoor);
            puppets.Add(goblinKing);
            puppets.Add(chrys);

            puppetList.Add(chrys);
            puppetList.Add(goblinKing);
            puppetList.Add(cellDoor);

            goOrb();
        }

        public void fadeInScene()
        {
            // talkKing is passed as the flash callback, so the King speaks only once this fade has
            // run.
            Game1.fadeController.flashScreen(Color.Black, talkKing, 1, 0, 2);
        }

        public void talkKing()
        {
            goblinKing.bounce(4.2f, 0.2f, 1);
            Game1.playSoundCue("blank202");
            Game1.Dialoger.AddLine("Minotaur King: Wake up!!", getUpChrys);
        }

        public void getUpChrys()
        {
            chrys.jump(32, 0.3f, true, false, false);
            chrys.showShadow = 1;
            chrys.play("jump", "idleDown", "none");
            Game1.Dialoger.AddLine("Minotaur King: Hello, <D>Chrys. I apologize for these temporary barbaric accommodations.");
            Game1.Dialoger.AddLine("Minotaur King: It is a pleasure to meet you formally. I am... the <A>Minotaur <A>King!");
            Game1.Dialoger.AddLine("Chrys: I know who you are! Let me outta here!", gkLaugh);
        }

        public void gkLaugh()
        {
            goblinKing.play("laugh", "none", "none");
            Game1.Dialoger.AddLine("Minotaur King: That's what I'm here to do. But when I open your cell, where will you go?");
            Game1.Dialoger.AddLine("Chrys: Home, duh. <B>Lily must feel really bad for what she did. She owes me big time!");
            Game1.Dialoger.AddLine("Minotaur King: Is that what you think? I'm not so sure she cares at all.");
            Game1.Dialoger.AddLine("Minotaur King: She made the wish, did she not? She sent you here... with me!", chrysJumpBack);
        }

        public void chrysJumpBack()
        {
            goblinKing.play("idleDown", "none", "none");

            // The position is read once, so the tween target is fixed: from the starting Z of 280,
            // Chrys slides back to Z 260 over one second while bouncing and jumping.
            Vector3 pos = chrys.getPosition();
            tweener.Tween(chrys, new { myZ = pos.Z - 20 }, 1, 0);

            chrys.bounce(4.2f, 0.2f, 1);
            chrys.jump(32, 0.3f, true, false, false);
            Game1.Dialoger.AddLine("Chrys: Well, yeah, but-", jumpGk);
        }

        public void jumpGk()
        {
            goblinKing.bounce(4.2f, 0.2f, 1);
            goblinKing.jump(32, 0.3f, true, false, false);
            Game1.playSoundCue("blank202");
            Game1.Dialoger.AddLine("Minotaur King: She hasn't even tried to save you, has she? I don't think she feels bad at all.");
            Game1.Dialoger.AddLine("Minotaur King: Don't you see, <D>Chrys? Your sister remembered something - she was happier before you were born.", goNarrs);
        }

        /// <summary>
        /// Switches from in-scene dialogue to narrator lines; the second line's callback returns to
        /// dialogue through talkChrys.
        /// </summary>
        public void goNarrs()
        {
            Game1.Narrator.AddLine("Chrys: Oof, that stings...", 1);
            Game1.Narrator.AddLine("Lily: Hee hee, keep going, Grandpa!", 11, talkChrys);
        }

        public void talkChrys()
        {
            chrys.bounce(4.2f, 0.2f, 1);
            chrys.jump(32, 0.3f, true, false, false);
            Game1.Dialoger.AddLine("Chrys: That's not true-", gKingLaugh);
        }

        public void gKingLaugh()
        {
            goblinKing.bounce(4.2f, 0.2f, 1);
            goblinKing.play("laugh", "idleDown", "none");
            Game1.Dialoger.AddLine("Minotaur King: Without you, she gets Grandma to herself. She doesn't have to share. She gets all the attention.");
            Game1.Dialoger.AddLine("Minotaur King: Why not stay with me? I won't hurt you. In fact, you'll be quite important here.", talkChrys2);
        }

        public void talkChrys2()
        {
            chrys.bounce(4.2f, 0.2f, 1);
            Game1.Dialoger.AddLine("Chrys: Really? Does that mean I'd get my own room and stuff?", openDoor);
        }

        public void openDoor()
        {
            Game1.playSoundCue("chestOpen");

            // The door slides from X 504 to 616 over 0.8 s, and BackOut overshoots slightly before
            // it settles. The slam sound, camera shake and the King's reply wait for OnComplete,
            // and his second line hands off to chrysWalk.
            tweener.Tween(cellDoor, new { myX = 616 }, 0.8f, 0).Ease(Ease.BackOut).OnComplete(() =>
            {
                Game1.playSoundCue("doorShut_2");
                Game1.Camera.Shake(12, 0.97f);
                Game1.Dialoger.AddLine("Minotaur King: Of course! You can have those things and many more...");
                Game1.Dialoger.AddLine("Minotaur King: ...as my <A>Minotaur <A>Prince! Heir to my throne!", chrysWalk);
            });
        }

        public void chrysWalk()
        {
            chrys.play("runDown", "none", "none");
            // Step sounds, one per 0.2 s timer repeated 15 times, cover about 3 s, roughly the
            // length of the three one-second legs below.
            tweener.Timer(0.2f, 0).OnBegin(() => Game1.playSoundCue("blank130")).Repeat(15);

            // Each leg starts in the previous leg's OnComplete, giving an L-shaped path out of the
            // cell: to (512, 332), down to (512, 492), then right to (608, 492), where talkChrys1
            // runs. The run animation changes only before the last leg.
            tweener.Tween(chrys, new { myX = 512, myZ = 332 }, 1f, 0).OnComplete(() =>
            {
                tweener.Tween(chrys, new { myX = 512, myZ = 492 }, 1f, 0).OnComplete(() =>
                {
                    chrys.play("runRight", "none", "none");
                    tweener.Tween(chrys, new { myX = 608, myZ = 492 }, 1f, 0).OnComplete(talkChrys1);
                });
            });
        }

        public void talkChrys1()
        {
            chrys.bounce(4.2f, 0.2f, 1);
            chrys.play("idleDown", "none", "none");
            Game1.Dialoger.AddLine("Chrys: <A>Minotaur <A>Prince, huh? I guess I can stay for a while!", gkTalk1);
        }

        public void gkTalk1()
        {
            goblinKing.play("laugh", "none", "none");
            goblinKing.bounce(4.2f, 0.2f, 1);
            Game1.playSoundCue("blank198");
            Game1.Dialoger.AddLine("Minotaur King: Marvelous! Ahahahahaha!", fadeOut);
        }

        public void goOrb()
        {
            orb = new Puppet("goblinOrb", new Vector3(832, 70, 512));
            orb.play("glow", "none", "none");
            puppets.Add(orb);

            orb.showShadow = 3;
            puppetList.Add(orb);
            // Reflect plays the tween back and forth and Repeat(-1) keeps it going, so the orb
            // bobs between Y 70 and 100 for the rest of the scene.
            tweener.Tween(orb, new { myY = 100 }, 1.5f, 0).Reflect().Repeat(-1);
        }

        public void goblinLaugh()
        {
            Game1.playSoundCue("blank198");
            goblinKing.play("laugh", "none", "none");
        }

        public void fadeOut()
        {
            // The music stops before the black fade, and narrGo waits for that fade's callback.
            Game1.SwitchBGMusic("stop", 0.005f, 1);
            Game1.fadeController.flashScreen(Color.Black, narrGo, 0, 1, 3);
        }

        public void narrGo()
        {
            Game1.Narrator.AddLine("Grandpa: Ah, but <B>Lily was looking for <D>Chrys!", 13);
            Game1.Narrator.AddLine("Grandpa: With royal weapons in hand, she began heading <R>Southeast, towards the <J>Emerald <J>Jungles.", 13, loadMap);
        }

        public void loadMap()
        {
            // The quest objective moves on before any transition field is set.
            Game1.Globals.MainQuestObjective = Globaler.MainGameObjective.jungles_talkToGruff;
            // These fields ask for a black fade to overworld-20x18.tmx at door 1. This class only
            // sets them and never performs the switch itself.
            Game1.FadeOut = true;
            Game1.TransitionType = Game1.Transitions.FadeBlack;
            Game1.FadeAlpha = 255;
            Game1.FadeNewDoorNumber = 1;
            Game1.FadeNewLevelName = "overworld-20x18.tmx";
            // Player controls are switched back on as the scene hands over to the new map.
            Game1.player.RemovePlayerControls = false;
        }
    }
}
