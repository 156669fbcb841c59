/*
 * Plays the scene where Lily wakes alone after Chrys has been taken, and Grandma sends her toward
 * the Old Graveyard. It follows the same pattern as the opening house scene. Init sets up puppets,
 * snore Zs and narration, and each later method starts animations and then names the next method
 * as a tween, timer or dialogue callback, so the steps run strictly in order. endCutScene restores
 * Lily's health, opens the pause menu, leaves the bed sheet in the room and replaces the Grandma
 * puppet with an NPC.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace BlossomTales2
{
    public class CS_LilysHouseWakeUp : CutScene
    {
        /// <summary>
        /// Created in Init and shared by every later step. The three Zs float above Lily's bed.
        /// </summary>
        Puppet lily, Z, Zz, Zzz, grandma, bedSheetLily;
        public CS_LilysHouseWakeUp()
        {
            // Creating the object starts the sequence at once.
            Init();
        }
        public override void Init()
        {
            Game1.player.StopUpdating = true;
            Game1.player.StopDrawing = true;
            Game1.Gui.HideHud = true;
            Game1.Gui.HudOpacity = 0;
            // The stored door position is set to (480, 1888) before the scene begins.
            Game1.Globals.PlayerLastDoorX = 480;
            Game1.Globals.PlayerLastDoorY = 1888;
            // The i-- re-checks the slot that RemoveAt just filled, so NPC_2 objects next to each
            // other are all removed.
            for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
            {
                if (Game1.CurrentLevel.LevelObjects[i] is NPC_2)
                    Game1.CurrentLevel.LevelObjects.RemoveAt(i--);
            }
            lily = new Puppet("lily", new Vector3(192, 0, 164));
            lily.showShadow = 0;
            Z = new Puppet("Z", new Vector3(236, 52, 156));
            Zz = new Puppet("Z", new Vector3(236, 52, 156));
            Zzz = new Puppet("Z", new Vector3(236, 52, 156));
            grandma = new Puppet("npc7", new Vector3(352, 0, 264));
            bedSheetLily = new Puppet("bedSheet", new Vector3(192, 0, 256));
            bedSheetLily.Alpha = 0;
            lily.play("snore");
            lily.Zdepth = 999;
            grandma.play("runUp");
            grandma.showShadow = 1;
            puppetList.Add(lily);
            puppetList.Add(grandma);
            puppetList.Add(Z);
            puppetList.Add(Zz);
            puppetList.Add(Zzz);
            puppetList.Add(bedSheetLily);
            puppets.Add(lily);
            puppets.Add(Z);
            puppets.Add(Zz);
            puppets.Add(Zzz);
            puppets.Add(grandma);
            puppets.Add(bedSheetLily);
            bedSheetLily.play("idle");
            Game1.fadeController.flashScreen(Color.Black, null, 1, 1, 1, false, 0);

            // Each Z drifts from (236, 52) to (356, 152) over 4 s while fading out. The delays of
            // 0, 1.3 and 2.6 s stagger the three Zs.
            tweener.Tween(Z, new { myX = Z.myX + 120, myY = Z.myY + 100, Zdepth = 10f, Alpha = 0 }, 4, 0).Repeat(-1);
            tweener.Tween(Zz, new { myX = Z.myX + 120, myY = Z.myY + 100, Zdepth = 10f, Alpha = 0 }, 4, 1.3f).Repeat(-1);
            tweener.Tween(Zzz, new { myX = Z.myX + 120, myY = Z.myY + 100, Zdepth = 10f, Alpha = 0 }, 4, 2.6f).Repeat(-1);
            // Music is stopped during the narration; fadeInScene starts the next track.
            Game1.SwitchBGMusic("stop", 0.0001f, 1);

            Game1.Narrator.AddLine("Chrys: Dang, Grandpa. I've been kidnapped?! That's sorta... COOL!", 3);
            Game1.Narrator.AddLine("Lily: So the <A>Minotaur <A>King stole <D>Chrys away?", 9);
            // Only this last narration line carries fadeInScene, so the room is revealed after all
            // three lines.
            Game1.Narrator.AddLine("Grandpa: He did indeed! Far far away, just like you said...", 13, fadeInScene);
            base.Init();
        }
        void fadeInScene()
        {
            Game1.SwitchBGMusic("BT2_FairyCave", 0.01f, 0.3f);
            Game1.fadeController.flashScreen(Color.Black, null, 1, 0, 1, false, 0);
            // Grandma walks from (352, 264) to (296, 200) over 3 s, and startScene runs when she
            // arrives.
            tweener.Tween(grandma, new { myX = 296, myZ = 200 }, 3, 0).OnComplete(startScene);
            startWalking(6, 0.4f);

        }
        public void startScene()
        {
            grandma.play("idleDown");
            grandma.bounce(4.2f, 0.2f, 3);
            Game1.Dialoger.AddLine("Grandma: <B>Lily?", wakeLily);
        }
        /// <summary>
        /// The Z tweens repeat, so this step clears Alive on the three Zs once Lily opens her eyes.
        /// </summary>
        public void wakeLily()
        {
            //hide Zzz
            Z.Alive = false;
            Zz.Alive = false;
            Zzz.Alive = false;

            lily.play("openEyes");
            Game1.SControl.playSounds(new List<string> { "blank005", "blank005" }, new List<int> { 200, 200 }, false);
            tweener.Timer(0.4f, 0).OnComplete(yawn);
        }
        public void yawn()
        {
            lily.bounce(4.2f, 0.2f, 1);
            Game1.Dialoger.AddLine("Lily: I feel...TERRIBLE! Where is <D>Chrys?", wait);
        }
        public void wait()
        {
            Game1.playSoundCue("blank007");
            Game1.Dialoger.AddLine("Lily: WAIT!!!", getOutOfBed);
        }
        /// <summary>
        /// The 0.3 s timer matches the 0.3 s jump. The sheet fades in from 0.28 s, close to the
        /// landing.
        /// </summary>
        public void getOutOfBed()
        {
            tweener.Timer(0.2f, 0).OnComplete(delegate
            {
                Game1.playSoundCue("hop_8");
            });

            lily.play("jump");
            lily.jump(32, 0.3f, true, false, false);
            tweener.Tween(bedSheetLily, new { Alpha = 1 }, 0.2f, 0.28f);
            tweener.Timer(0.3f, 0).OnComplete(lilyLandsOnBed);
        }
        public void lilyLandsOnBed()
        {
            Game1.playSoundCue("land");
            lily.play("idleDown");
            lily.showShadow = 1;
            lily.bounce(4.2f, 0.2f, 1);
            bedSheetLily.bounce(4.2f, 0.2f, 1);
            tweener.Timer(0.4f, 0).OnComplete(lilyOnBed);
        }
        /// <summary>
        /// Lily's footStomp animation is replaced by idleDown in grandmaGreeting, right after this
        /// line.
        /// </summary>
        public void lilyOnBed()
        {
            lily.bounce(4.2f, 0.2f, 1);
            lily.play("footStomp");
            Game1.playSoundCue("blank007");
            Game1.Dialoger.AddLine("Lily: The <A>Minotaur <A>King took my brother, and it's all my fault!", grandmaGreeting);
        }
        public void grandmaGreeting()
        {
            grandma.bounce(4.2f, 0.2f, 1);
            lily.play("idleDown");
            Game1.Dialoger.AddLine("Grandma: We all make mistakes, honey. You-", iGottaSaveHim);
        }
        public void iGottaSaveHim()
        {
            lily.play("idleRight");
            Game1.Dialoger.AddLine("Lily: I've got to save him! I don't care if the <A>Minotaur <A>King is powerful!", lilyHopOffBed);
        }
        /// <summary>
        /// The target is fixed before the tween: 120 further on myZ over 0.4 s after a 0.1 s delay.
        /// </summary>
        public void lilyHopOffBed()
        {
            Game1.playSoundCue("blank012");
            lily.play("jump");
            lily.bounce(4.6f, 0.2f, 1);
            var x = lily.myZ + 120;
            tweener.Tween(lily, new { myZ = x }, 0.4f, 0.1f).OnComplete(lilyLand);
        }
        public void lilyLand()
        {
            Game1.Camera.Shake(12, 0.98f);
            Game1.playSoundCue("land");
            lily.play("kneel", "idleDown");
            lily.bounce(4.5f, 0.1f, 1);
            Game1.dustPop(lily.getPosition(), 6);
            tweener.Timer(0.5f, 0).OnComplete(delegate
                {
                Game1.Dialoger.AddLine("Lily: This is all my fault, so I'll get stronger and defeat him!");
                Game1.Dialoger.AddLine("Lily: How do I even do that, though?", grandMaWarn);
            });
        }
        public void grandMaWarn()
        {
            grandma.bounce(4.2f, 0.2f, 1);
            Game1.Dialoger.AddLine("Grandma: Well, first thing you'll need is a better weapon, dear.");
            Game1.Dialoger.AddLine("Grandma: You can find what you're looking for in the <P>Old <P>Graveyard <R>North of town.", lilyThank);
        }
        public void lilyThank()
        {
            // These jumps are 40 high, where the jump out of bed is 32.
            lily.jump(40, 0.3f, true, false, false);
            Game1.Dialoger.AddLine("Lily: Thanks, Grandma! Do ya really think I can do it?", gmaWink);
        }
        public void gmaWink()
        {
            grandma.bounce(4.2f, 0.2f, 1);
            Game1.Dialoger.AddLine("Grandma: I believe anyone can change the course of the future...", lilyThankAgain);
        }
        public void lilyThankAgain()
        {
            lily.jump(40, 0.3f, true, false, false);
            Game1.Dialoger.AddLine("Lily: Thanks, Grandma! I won't let you and <D>Chrys down.");
            Game1.Dialoger.AddLine("Grandma: Good luck, <B>Lily! And please be safe!");
            Game1.Dialoger.AddLine("Grandma: If you ever need help, come back to me for advice.");
            Game1.Dialoger.AddLine("Grandma: Show me your map. I'll mark the <P>Old <P>Graveyard for you.", endCutScene);
        }
        /// <summary>
        /// Sets the next objective, opens the pause menu on option 5 right after Grandma asks for
        /// the map, and returns control to the player at Lily's place.
        /// </summary>
        public void endCutScene()
        {
            Game1.Globals.MainQuestObjective = Globaler.MainGameObjective.intro_getLantern;
            Game1.Pauser.PressedPause(false);
            Game1.Pauser.MenuOptionInt = 5;
            giveControlToPlayer(lily, false, 3, false);

            // Only the bed sheet is kept in LOPuppets, at Zdepth -99.5, so it stays in the room
            // after the cutscene.
            Game1.LOPuppets.Clear();
            bedSheetLily.Zdepth = -99.5f;
            Game1.LOPuppets.Add(bedSheetLily);
            // Health is refilled before play resumes.
            Game1.player.Health = Game1.player.MaxHealth;
            Game1.Gui.HideHud = false;
            // The NPC is placed 8 below Grandma's final myZ. Running is cleared last, which ends
            // the cutscene.
            var npc = new NPC(new Vector3(grandma.myX, grandma.myY, grandma.myZ - 8));
            npc.IDNumber = 6;
            npc.linePointer = 199;
            Game1.CurrentLevel.LevelObjects.Add(npc);
            Running = false;
        }


    }
}
