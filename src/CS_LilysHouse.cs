/*
 * Plays the scripted opening in Lily's house, where Grandma wakes Lily and Chrys for the festival,
 * and ends by giving the player control of Lily. The constructor builds puppets, snore Zs and
 * narration in Init; each later method then starts animations and names the next method as a
 * tween, timer or dialogue-line callback. Because of this chaining the methods run strictly one
 * after another, waiting on timers or on the player finishing each dialogue line. The puppet
 * fields are the state they share. endCutScene swaps the scene's puppets for persistent bed sheets
 * and an NPC standing where Grandma stood.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace BlossomTales2
{
    public class CS_LilysHouse : CutScene
    {
        /// <summary>
        /// Created once in Init and used by every later step. Z, Zz and Zzz float above Lily's bed
        /// at x 236; Z2, Zz2 and Zzz2 float above Chrys's bed at x 748.
        /// </summary>
        Puppet lily, chrys, Z, Zz, Zzz, Z2, Zz2, Zzz2, grandma, bedSheetLily, bedSheetChrys;
        public CS_LilysHouse()
        {
            // Init runs straight from the constructor, so creating the object starts the whole
            // sequence.
            Init();
        }
        public override void Init()
        {
            // The real player is frozen and hidden while the lily puppet stands in for them;
            // giveControlToPlayer in endCutScene hands control back.
            Game1.player.StopUpdating = true;
            Game1.player.StopDrawing = true;
            Game1.Gui.HideHud = true;
            Game1.Gui.HudOpacity = 0;
            // RemoveAt shifts the next object into slot i, so i-- makes the loop check that slot
            // again and two NPC_2 objects in a row are both removed.
            for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
            {
                if (Game1.CurrentLevel.LevelObjects[i] is NPC_2)
                    Game1.CurrentLevel.LevelObjects.RemoveAt(i--);
            }
            lily = new Puppet("lily", new Vector3(192, 0, 164));
            lily.showShadow = 0;
            chrys = new Puppet("chrys", new Vector3(704, 0, 164));
            Z = new Puppet("Z", new Vector3(236, 52, 156));
            Zz = new Puppet("Z", new Vector3(236, 52, 156));
            Zzz = new Puppet("Z", new Vector3(236, 52, 156));
            Z2 = new Puppet("Z", new Vector3(748, 52, 156));
            Zz2 = new Puppet("Z", new Vector3(748, 52, 156));
            Zzz2 = new Puppet("Z", new Vector3(748, 52, 156));
            grandma = new Puppet("npc7", new Vector3(480, 0, 500));
            bedSheetLily = new Puppet("bedSheet", new Vector3(192, 0, 256));
            bedSheetChrys = new Puppet("bedSheet", new Vector3(704, 0, 252));
            // The sheets start invisible and fade in during getOutOfBed, once the kids jump out
            // from under them.
            bedSheetLily.Alpha = 0;
            bedSheetChrys.Alpha = 0;
            lily.play("snore");
            chrys.play("snore");
            lily.Zdepth = 999;
            chrys.Zdepth = 999;
            grandma.play("runUp");
            grandma.showShadow = 1;
            puppetList.Add(lily);
            puppetList.Add(chrys);
            puppetList.Add(grandma);
            puppetList.Add(Z);
            puppetList.Add(Zz);
            puppetList.Add(Zzz);
            puppetList.Add(bedSheetLily);
            puppetList.Add(bedSheetChrys);
            puppets.Add(lily);
            puppets.Add(chrys);
            puppets.Add(Z);
            puppets.Add(Zz);
            puppets.Add(Zzz);
            puppets.Add(Z2);
            puppets.Add(Zz2);
            puppets.Add(Zzz2);
            puppets.Add(grandma);
            puppets.Add(bedSheetLily);
            puppets.Add(bedSheetChrys);
            bedSheetLily.play("idle");
            bedSheetChrys.play("idle");
            // This flash runs while the narration plays; fadeInScene calls flashScreen again with
            // other arguments once the narration ends.
            Game1.fadeController.flashScreen(Color.Black, null, 1, 1, 1, false, 0);

            // Each Z moves 120 on myX and 100 on myY over 4 s while fading to alpha 0. From (236,
            // 52) that ends at (356, 152). The delays of 0, 1.3 and 2.6 s spread the three Zs
            // apart. Zz and Zzz read Z's position for their target, which matches their own
            // because all three start at the same point.
            tweener.Tween(Z, new { myX = Z.myX + 120, myY = Z.myY + 100, Zdepth = 10f, Alpha = 0 }, 4, 0).Repeat(-1);
            tweener.Tween(Zz, new { myX = Z.myX + 120, myY = Z.myY + 100, Zdepth = 10f, Alpha = 0 }, 4, 1.3f).Repeat(-1);
            tweener.Tween(Zzz, new { myX = Z.myX + 120, myY = Z.myY + 100, Zdepth = 10f, Alpha = 0 }, 4, 2.6f).Repeat(-1);

            // Same drift for Chrys's bed, from (748, 52) to (868, 152).
            tweener.Tween(Z2, new { myX = Z2.myX + 120, myY = Z2.myY + 100, Zdepth = 10f, Alpha = 0 }, 4, 0).Repeat(-1);
            tweener.Tween(Zz2, new { myX = Z2.myX + 120, myY = Z2.myY + 100, Zdepth = 10f, Alpha = 0 }, 4, 1.3f).Repeat(-1);
            tweener.Tween(Zzz2, new { myX = Z2.myX + 120, myY = Z2.myY + 100, Zdepth = 10f, Alpha = 0 }, 4, 2.6f).Repeat(-1);

            // Only the last narration line carries a callback, so the room appears only after all
            // five lines have played.
            Game1.Narrator.AddLine("Grandpa: Our story begins on a special day for the people of Blossom.", 13);
            Game1.Narrator.AddLine("Lily: Does a sleepyhead king rule there, Grandpa?", 9);
            Game1.Narrator.AddLine("Chrys: Or a grumpy wizard with a ginormous head?", 3);
            Game1.Narrator.AddLine("Grandpa: No lords or castles here! *snort*", 13);
            Game1.Narrator.AddLine("Grandpa: Only a small village, and a girl named after a brave hero from very long ago...", 13, fadeInScene);
            // base.Init is called only after every puppet and tween has been set up.
            base.Init();
        }
        /// <summary>
        /// Grandma walks in from myZ 500 to 328 over 4 s, and startScene runs when the tween
        /// completes.
        /// </summary>
        void fadeInScene()
        {
            Game1.SwitchBGMusic("BT2_Inn", 0.01f, 1);
            Game1.fadeController.flashScreen(Color.Black, null, 1, 0, 2, false, 0);
            tweener.Tween(grandma, new { myZ = 328 }, 4, 0).OnComplete(startScene);
            startWalking(7, 0.4f);

        }
        /// <summary>
        /// From here each step ends by passing the next method to a dialogue line or a tween, so
        /// nothing moves on until the previous beat has finished.
        /// </summary>
        public void startScene()
        {
            grandma.play("idleDown");
            grandma.bounce(4.2f, 0.2f, 3);
            Game1.Dialoger.AddLine("Grandma: <B>Lily! <D>Chrys! Rise and shine!", kidsAwaken);
        }
        /// <summary>
        /// Alive is cleared on all six Z puppets here, since their drift tweens repeat and no other
        /// step touches them.
        /// </summary>
        public void kidsAwaken()
        {
            //hide Zzz
            Z.Alive = false;
            Zz.Alive = false;
            Zzz.Alive = false;
            Z2.Alive = false;
            Zz2.Alive = false;
            Zzz2.Alive = false;

            lily.play("openEyes");
            chrys.play("openEyes");
            Game1.SControl.playSounds(new List<string> { "blank005", "blank005" }, new List<int> { 200, 200 }, false);
            tweener.Timer(0.4f, 0).OnComplete(yawn);
        }
        public void yawn()
        {
            lily.bounce(4.2f, 0.2f, 1);
            chrys.bounce(4.2f, 0.2f, 1);
            
            Game1.Dialoger.AddLine("Lily / Chrys: *yawn*", getOutOfBed);
        }
        /// <summary>
        /// The jump lasts 0.3 s, and the 0.3 s timer matches it so kidsLandOnBed fires on landing.
        /// The hop sound plays at 0.2 s. The sheets fade in over 0.2 s starting at 0.28 s, around
        /// the moment of landing.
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
            chrys.play("jump");
            chrys.jump(32, 0.3f, true, false, false);
            tweener.Tween(bedSheetChrys, new { Alpha = 1 }, 0.2f, 0.28f);
            tweener.Timer(0.3f, 0).OnComplete(kidsLandOnBed);
        }

        public void kidsLandOnBed()
        {
            Game1.playSoundCue("land");
            lily.play("idleDown");
            chrys.play("idleDown");
            // Shadows were off while the kids lay under the covers and come on now that they are
            // standing on the bed.
            lily.showShadow = chrys.showShadow = 1;
            lily.bounce(4.2f, 0.2f, 1);
            bedSheetLily.bounce(4.2f, 0.2f, 1);
            tweener.Timer(0.4f, 0).OnComplete(lilyOnBed);
        }
        public void lilyOnBed()
        {
            lily.bounce(4.2f, 0.2f, 1);
            Game1.playSoundCue("blank007");
            Game1.Dialoger.AddLine("Lily: Oh no! What time is it, Grandma?", chrysOnBed);
        }
        public void chrysOnBed()
        {
            chrys.bounce(4.2f, 0.2f, 1);
            Game1.playSoundCue("blank007");
            Game1.Dialoger.AddLine("Chrys: Did we miss it?!", grandmaGreeting);
        }
        public void grandmaGreeting()
        {
            grandma.bounce(4.2f, 0.2f, 1);
            Game1.Dialoger.AddLine("Grandma: Good morning, children!");
            Game1.Dialoger.AddLine("Grandma: Don't worry, the <A>Minotaur <A>Moon <A>Festival is just getting started.", lilyHopOffBed);
        }
        /// <summary>
        /// The target is computed once before the tween, so Lily moves a fixed 120 on myZ over 0.4
        /// s after a 0.1 s delay. lilyLand runs when she arrives.
        /// </summary>
        public void lilyHopOffBed()
        {
            Game1.playSoundCue("blank012");
            lily.play("jump");
            lily.bounce(4.6f, 0.2f, 1);
            var x = lily.myZ + 120;
            tweener.Tween(lily, new { myZ = x }, 0.4f, 0.1f).OnComplete(lilyLand);
        }
        /// <summary>
        /// Landing feedback is a camera shake, sound, kneel animation and dust. After a 0.5 s pause
        /// her line plays, and its callback starts Chrys's matching hop.
        /// </summary>
        public void lilyLand()
        {
            Game1.Camera.Shake(12, 0.98f);
            Game1.playSoundCue("land");
            lily.play("kneel", "idleDown");
            lily.bounce(4.5f, 0.1f, 1);
            Game1.dustPop(lily.getPosition(), 6);
            tweener.Timer(0.5f, 0).OnComplete(delegate
                {
                Game1.Dialoger.AddLine("Lily: Yaaaay! It's finally here!", chrysHopOffBed);
            });
        }
        public void chrysHopOffBed()
        {
            Game1.playSoundCue("blank012");
            chrys.play("jump");
            chrys.bounce(4.6f, 0.2f, 1);
            var x = chrys.myZ + 120;
            tweener.Tween(chrys, new { myZ = x }, 0.4f, 0.1f).OnComplete(chrysLand);
        }
        public void chrysLand()
        {
            Game1.Camera.Shake(12, 0.98f);
            Game1.playSoundCue("land");
            chrys.play("kneel", "idleDown");
            lily.bounce(4.5f, 0.1f, 1);
            Game1.dustPop(chrys.getPosition(), 6);
            tweener.Timer(0.5f, 0).OnComplete(delegate
                {
                Game1.Dialoger.AddLine("Chrys: Woohoo! I bet you can't get more <E>Minotaur <E>Coins than me, sis. See ya!", chrysRunOut);
            });
        }

        /// <summary>
        /// Chrys runs in two legs: first to (480, 444) in 1.5 s, then down to myZ 640 over 1 s. The
        /// 0.15 s fade starts 0.55 s into the second leg, so grandMaWarn fires about 0.7 s in,
        /// before the movement tween has ended.
        /// </summary>
        public void chrysRunOut()
        {
            chrys.play("runLeft");
            startWalking(10, 0.2f);
            chrys.Zdepth = 1;
            tweener.Tween(chrys, new { myX = 480, myZ = 444 }, 1.5f, 0).OnComplete(delegate
                {
                chrys.play("runDown");
                tweener.Tween(chrys, new { myX = 480, myZ = 640 }, 1f, 0);
                tweener.Tween(chrys, new { Alpha = 0 }, 0.15f, 0.55f).OnComplete(delegate
                {
                    chrys.showShadow = 0;
                    grandMaWarn();
                });
            });
        }

        public void grandMaWarn()
        {
            grandma.bounce(4.2f, 0.2f, 1);
            Game1.Dialoger.AddLine("Grandma: I've never seen <D>Chrys this excited! Please take care of your brother out there, <B>Lily.");
            Game1.Dialoger.AddLine("Lily: Sure... Bye, Grandma!", lilyRunOut);
        }
        /// <summary>
        /// Lily runs to (348, 324) in 0.6 s. She then turns down, and Grandma's line calls her
        /// back.
        /// </summary>
        public void lilyRunOut()
        {
            lily.play("runRight");
            startWalking(3, 0.2f);
            tweener.Tween(lily, new { myX = 348, myZ = 324 }, 0.6f, 0).OnComplete(delegate
                {
                lily.play("idleDown");
                grandma.bounce(4.2f, 0.2f, 1);
                lily.bounce(4.2f, 0.2f, 1);
                Game1.Dialoger.AddLine("Grandma: Aren't you forgetting something, dear?", myStuff);
            });

        }
        public void myStuff()
        {
            lily.bounce(4.2f, 0.2f, 1);
            Game1.Dialoger.AddLine("Lily: Oh, my sword and shield! I've been waiting all year to use them for the festival.", equipShield);
        }
        /// <summary>
        /// The hidden player is moved to Lily's position ahead of the handover. The shield is added
        /// to the inventory and to ability slot 0. The 2.3 s timer lets the getItem pose play; a
        /// further 0.2 s pause follows before equipSword starts.
        /// </summary>
        public void equipShield()
        {
            lily.play("getItem");
            Game1.playSoundCue("newWeapon");
            Game1.player.Position = lily.getPosition();
            Game1.Particles.Add(new P_GetItem(lily.getPosition() + new Vector3(0, 100, 0), 47));
            Game1.Particles.Add(new GetItemLight(lily.getPosition(), 4.0f));
            Game1.player.Inventory.Add(EquipableItem.ItemList.WoodShield);
            Game1.player.Ability[0] = new E_Shield();
            tweener.Timer(2.3f, 0).OnComplete(delegate
                {
                lily.play("idleDown");
                tweener.Timer(0.2f, 0).OnComplete(equipSword);
            });
        }
        /// <summary>
        /// The same pickup sound, particle and light effects play for the sword. The final dialogue
        /// line's callback ends the cutscene.
        /// </summary>
        public void equipSword()
        {
            lily.play("getItem");
            Game1.playSoundCue("newWeapon");
            Game1.Particles.Add(new P_GetItem(lily.getPosition() + new Vector3(0, 100, 0), 46));
            Game1.Particles.Add(new GetItemLight(lily.getPosition(), 4.0f));
            tweener.Timer(2.3f, 0).OnComplete(delegate
                {
                lily.play("idleDown");
                Game1.Dialoger.AddLine("Lily: Thanks, Grandma. Love you!", endCutScene);
            });
        }
        /// <summary>
        /// Sets the next objective and returns control to the player at Lily's place.
        /// </summary>
        public void endCutScene()
        {
            Game1.Globals.MainQuestObjective = Globaler.MainGameObjective.intro_enterFestival;
            giveControlToPlayer(lily, false, 3, false);

            // LOPuppets is cleared and then refilled with only the two bed sheets, at Zdepth
            // -99.5, so the made-up beds stay in the room after the cutscene.
            Game1.LOPuppets.Clear();
            bedSheetLily.Zdepth = -99.5f;
            bedSheetChrys.Zdepth = -99.5f;
            Game1.LOPuppets.Add(bedSheetLily);
            Game1.LOPuppets.Add(bedSheetChrys);
            Game1.Gui.HideHud = false;
            // The Grandma puppet is hidden, and an NPC with IDNumber 6 and linePointer 199 is
            // added at her exact position to take her place. Running is cleared last, which ends
            // the cutscene.
            grandma.play("hide");
            var npc = new NPC(new Vector3(grandma.myX, grandma.myY, grandma.myZ));
            npc.IDNumber = 6;
            npc.linePointer = 199;
            Game1.CurrentLevel.LevelObjects.Add(npc);
            Running = false;
        }


    }
}
