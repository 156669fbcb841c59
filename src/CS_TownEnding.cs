/*
 * Plays the town ending as one chain of callbacks. Each step schedules the next through a tween or
 * timer completion or a dialogue-line callback, so the order comes from those links and not from
 * Update. The constructor hides and freezes the player, swaps every NPC_2 for a puppet placed off
 * to one side of its spot, and starts grandma's walk-in, whose completion calls goOwl. The owl
 * then drops the children, grandma and the mayor speak, and the crowd walks in and cheers three
 * times. The puppets are then swapped back for party-mode NPC_2 objects, and the narrator's line
 * leads to a black fade that loads intro.tmx. The puppet fields and puppetNpcs are filled in the
 * constructor and goOwl and read by every later step.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace BlossomTales2
{
    public class CS_TownEnding : CutScene
    {
        /// <summary>
        /// These stay null until goOwl's 1.2 s timer fires. getUpKids and switchKids use them, and
        /// both are reached only through callbacks scheduled after that timer.
        /// </summary>
        private Puppet lily;
        private Puppet chrys;
        private Puppet owlWing1;
        private Puppet owlWing2;
        private Puppet owlBody;
        private Puppet owlShadow;
        /// <summary>
        /// Set in the constructor from the NPCs with IDNumber 6 and 7. Grandma's walk-in is the
        /// only caller of goOwl, so a level with no ID 6 NPC_2 never gets past the opening. The
        /// mayor is captured only when ID 7 stands in the top band (Z below 256).
        /// </summary>
        private Puppet grandMa;
        private Puppet mayor;
        /// <summary>
        /// Crowd members that walk in, cheer and later become party NPCs. Grandma and the top-band
        /// mayor are kept out. So is an NPC in the middle band at exactly X 700, because neither
        /// the left test nor the right test matches it.
        /// </summary>
        private List<EndingPuppet> puppetNpcs = new List<EndingPuppet>();

        public CS_TownEnding()
        {
            // Frames the fixed point (Width * 32, 472). Apart from shakes, nothing later in the
            // scene moves the camera.
            focusCameraOnTarget(new Vector2(Game1.CurrentLevel.Width * 32, 472), 0f, null);
            Game1.player.EnteringDoor = false;
            // The player stays hidden, frozen and without controls for the whole scene. Nothing in
            // this class restores them, because the scene ends by loading another level.
            Game1.player.StopDrawing = true;
            Game1.player.StopUpdating = true;
            Game1.Gui.HideHud = true;
            Game1.player.RemovePlayerControls = true;
            Game1.player.Position = new Vector3(640, 0, 560);

            Game1.fadeController.flashScreen(Color.White, null, 1f, 0f, 2f, false, 0);

            for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; ++i)
            {
                // Butterflies are revived for the scene. Each NPC_2 is hidden and replaced by a
                // puppet built from its IDNumber and position.
                if (Game1.CurrentLevel.LevelObjects[i] is Butterfly)
                {
                    (Game1.CurrentLevel.LevelObjects[i] as Butterfly).Alive = true;
                }

                if (Game1.CurrentLevel.LevelObjects[i] is NPC_2)
                {
                    Game1.CurrentLevel.LevelObjects[i].Alive = false;

                    // Puppet names carry the ID plus one, so IDNumber 4 gives "npc5". danceParty
                    // parses this name back, so the "npc" prefix must stay three characters long.
                    Puppet puppet = new Puppet("npc" + (Game1.CurrentLevel.LevelObjects[i].IDNumber + 1).ToString(), Game1.CurrentLevel.LevelObjects[i].Position);
                    // if we are not grandma
                    if (Game1.CurrentLevel.LevelObjects[i].IDNumber != 6)
                    {
                        // top npcs
                        if (Game1.CurrentLevel.LevelObjects[i].Position.Z < 256)
                        {
                            // Top band: the puppet starts 200 units above its real spot and later
                            // runs down to it. An NPC at Z 150 starts at Z -50.
                            Vector3 trueTarget = puppet.getPosition();
                            puppet.setPosition(new Vector3(trueTarget.X, trueTarget.Y, trueTarget.Z - 200));

                            if (Game1.CurrentLevel.LevelObjects[i].IDNumber != 7)
                            {
                                puppetNpcs.Add(new EndingPuppet() { puppet = puppet, animation = "Down", targetPosition = trueTarget });
                            }

                            // if we are the mayor
                            if (Game1.CurrentLevel.LevelObjects[i].IDNumber == 7)
                            {
                                mayor = puppet;
                            }
                        }
                        // Bottom
                        else if (Game1.CurrentLevel.LevelObjects[i].Position.Z > 564)
                        {
                            // Bottom band: the puppet starts 400 below its spot and runs up, so Z
                            // 600 starts at Z 1000.
                            Vector3 trueTarget = puppet.getPosition();
                            puppet.setPosition(new Vector3(trueTarget.X, trueTarget.Y, trueTarget.Z + 400));
                            puppetNpcs.Add(new EndingPuppet() { puppet = puppet, animation = "Up", targetPosition = trueTarget });
                        }
                        // left
                        else if (Game1.CurrentLevel.LevelObjects[i].Position.X < 700)
                        {
                            // Middle band left of X 700: the puppet starts 400 to the left and
                            // runs right, so X 300 starts at X -100.
                            Vector3 trueTarget = puppet.getPosition();
                            puppet.setPosition(new Vector3(trueTarget.X - 400, trueTarget.Y, trueTarget.Z));
                            puppetNpcs.Add(new EndingPuppet() { puppet = puppet, animation = "Right", targetPosition = trueTarget });
                        }
                        // right
                        else if (Game1.CurrentLevel.LevelObjects[i].Position.X > 700)
                        {
                            Vector3 trueTarget = puppet.getPosition();
                            puppet.setPosition(new Vector3(trueTarget.X + 400, trueTarget.Y, trueTarget.Z));
                            puppetNpcs.Add(new EndingPuppet() { puppet = puppet, animation = "Left", targetPosition = trueTarget });
                        }
                    }
                    // if we are grandma
                    else if (Game1.CurrentLevel.LevelObjects[i].IDNumber == 6)
                    {
                        // Grandma starts 400 above her spot and runs down for 6 seconds, then
                        // idles and starts the owl sequence. She is the only one who walks in at
                        // once; the crowd waits for walkInPeople.
                        grandMa = puppet;
                        Vector3 trueTarget = grandMa.getPosition();
                        grandMa.setPosition(new Vector3(trueTarget.X, trueTarget.Y, trueTarget.Z - 400));
                        grandMa.play("runDown", "none", "none");
                        tweener.Tween(grandMa, new { myZ = trueTarget.Z }, 6f, 0f)
                        .OnComplete(() => { grandMa.play("idleDown", "none", "none"); goOwl(); });
                    }

                    puppet.showShadow = 1;
                    puppets.Add(puppet);
                }
            }
        }

        /// <summary>
        /// One wing flap. goOwl's repeating 0.5 s timer calls it, so the wings keep flapping.
        /// </summary>
        public void flutterWings()
        {
            owlWing1.bounce(4.4f, 0.2f, 1);
            owlWing2.bounce(4.4f, 0.2f, 1);
        }

        public void goOwl()
        {
            Game1.SControl.playSounds(new List<string> { "blank124", "blank124" }, new List<int> { 0, 700 }, false);

            // The owl parts and the children exist only after this 1.2 s timer fires. Every later
            // step that touches them must stay behind it in the chain.
            tweener.Timer(1.2f, 0).OnComplete(() =>
            {
                // create
                owlBody = new Puppet("swoopOwlBody", new Vector3(-188, 0, 8));
                ++owlBody.Zdepth;
                // Both wings start at the body's position and get the same targets, so the three
                // parts travel as one. The shadow sits 360 lower on Y at Z 128 and follows only X.
                owlWing1 = new Puppet("owlWing", new Vector3(owlBody.getPosition().X, owlBody.getPosition().Y, owlBody.getPosition().Z));
                owlWing2 = new Puppet("owlWing2", new Vector3(owlBody.getPosition().X, owlBody.getPosition().Y, owlBody.getPosition().Z));
                owlShadow = new Puppet("owlShadow", new Vector3(owlBody.getPosition().X, owlBody.getPosition().Y - 360, 128));
                lily = new Puppet("lily", new Vector3(-224, 0, 192));
                chrys = new Puppet("chrys", new Vector3(-152, 0, 188));
                lily.showShadow = 0;
                // set depth
                owlBody.ForceZdepth = 2000;
                owlWing1.ForceZdepth = 1901;
                owlWing2.ForceZdepth = 1902;
                owlShadow.ForceZdepth = 1803;
                lily.ForceZdepth = 2002;
                chrys.ForceZdepth = 2001;
                // play anims
                owlWing2.play("idleLeft", "none", "none");
                lily.play("owlClawPose", "none", "none");
                chrys.play("lookUpDead", "none", "none");
                // add to lists
                puppets.Add(lily);
                puppets.Add(chrys);
                puppets.Add(owlBody);
                puppets.Add(owlWing1);
                puppets.Add(owlWing2);
                puppets.Add(owlShadow);
                puppetList.Add(owlBody);
                puppetList.Add(owlWing1);
                puppetList.Add(owlWing2);
                puppetList.Add(owlShadow);
                puppetList.Add(lily);
                puppetList.Add(chrys);

                // Tween
                tweener.Timer(0.5f, 0).Repeat(-1).OnBegin(() => flutterWings());
                // The swoop meets the children at (700, 272). Every flight leg lasts owlFlyTime,
                // 1.5 s, so the body, the wings and the shadow arrive together.
                Vector3 target = new Vector3(700, 0, 272);
                Vector3 flyAwayTarget = new Vector3(1788, 0, 8);
                float owlFlyTime = 1.5f;
                owlShadow.Alpha = 0;
                owlShadow.Scale = 1;
                tweener.Tween(owlShadow, new { myX = target.X }, owlFlyTime, 0f); // owl to meet kids
                // This tween starts 0.7 s into the 1.5 s flight and lasts 0.5 s. The shadow
                // therefore reaches alpha 0.9 and scale 4 at 1.2 s, before the owl lands.
                tweener.Tween(owlShadow, new { Alpha = 0.9, Scale = 4 }, 0.5f, 0.7f); // fade owl shadow
                Game1.playSoundCue("blank135");
                tweener.Tween(lily, new { myX = 668, myZ = 420 }, owlFlyTime, 0f);
                tweener.Tween(chrys, new { myX = 740, myZ = 416 }, owlFlyTime, 0f);
                tweener.Tween(owlBody, new { myX = target.X, myZ = target.Z + 1 }, owlFlyTime, 0f);
                tweener.Tween(owlWing1, new { myX = target.X, myZ = target.Z }, owlFlyTime, 0f);
                // Only the second wing's tween drives the next step. Its completion drops the
                // children and sends the owl away.
                tweener.Tween(owlWing2, new { myX = target.X, myZ = target.Z }, owlFlyTime, 0f).OnComplete(() =>
                {
                    // drop kids
                    tweener.Tween(lily, new { myX = 672, myZ = 480 }, 0.1f, 0f).OnComplete(() => { Game1.makeLandDust(lily.getPosition(), 1); Game1.playSoundCue("land"); lily.jump(32, 0.3f, true, false, false); });
                    tweener.Tween(chrys, new { myX = 744, myZ = 484 }, 0.1f, 0.05f).OnComplete(() => { Game1.makeLandDust(chrys.getPosition(), 1); Game1.playSoundCue("land"); chrys.jump(32, 0.3f, true, false, false); });

                    // fly away
                    tweener.Tween(owlBody, new { myX = flyAwayTarget.X, myZ = flyAwayTarget.Z }, owlFlyTime, 0f).OnComplete(() => Game1.Camera.Shake(20, 0.98f));
                    tweener.Tween(owlWing1, new { myX = flyAwayTarget.X, myZ = flyAwayTarget.Z }, owlFlyTime, 0f);
                    tweener.Tween(owlWing2, new { myX = flyAwayTarget.X, myZ = flyAwayTarget.Z }, owlFlyTime, 0f);
                    // The shadow's fly-away completion, not the body's, calls getUpKids. The
                    // separate 0.2 s tween fades and shrinks the shadow early in the departure.
                    tweener.Tween(owlShadow, new { myX = flyAwayTarget.X }, owlFlyTime, 0f).OnComplete(() => getUpKids());
                    tweener.Tween(owlShadow, new { Alpha = 0, Scale = 1 }, 0.2f, 0f);
                });
            });
        }

        public void getUpKids()
        {
            // Turns the shadows back on; goOwl hid Lily's while she was carried.
            lily.showShadow = 1;
            chrys.showShadow = 1;
            grandMa.bounce(4.2f, 0.2f, 1);
            lily.play("faceRight", "none", "none");
            chrys.play("faceNotRight", "none", "none");
            lily.jump(45, 0.3f, true, true, true);
            chrys.jump(25, 0.3f, true, true, true);
            tweener.Tween(lily, new { myX = 652 }, 0.3f, 0f);
            // Chrys's 0.3 s slide is the link to goGma. The two children step apart to X 652 and X
            // 764.
            tweener.Tween(chrys, new { myX = 764 }, 0.3f, 0f).OnComplete(() => goGma());
        }

        public void goGma()
        {
            grandMa.bounce(4.2f, 0.2f, 1);
            grandMa.jump(45, 0.3f, true, true, true);
            tweener.Timer(1f, 0).OnComplete(()=> {
                // The line's callback continues the chain into jumpUpDown.
                Game1.Dialoger.AddLine("Grandma: <B>Lily! <D>Chrys!", () => jumpUpDown());
            });
        }

        public void jumpUpDown()
        {
            // Grandma jumps with a sound on each timer begin, repeated twice. walkInPeople starts
            // the crowd at the same moment.
            tweener.Timer(0.75f, 0).OnBegin(() => { Game1.playSoundCue("blank008"); grandMa.jump(45, 0.3f, true, true, true);}).Repeat(2);
            walkInPeople();

            Game1.Dialoger.AddLine("Grandma: Everyone, come quick! My darlings are home!!!");
            // Only the second line has a callback, so mayorStepForward follows it.
            Game1.Dialoger.AddLine("Grandma: <B>Lily, you vanquished the <R>Minotaur <R>King and rescued your brother!", () => mayorStepForward());
        }

        public void mayorStepForward()
        {
            // The mayor joins puppetList only now, then runs to (800, 348) over 2 s.
            puppetList.Add(mayor);
            mayor.play("runDown", "none", "none");
            tweener.Tween(mayor, new { myX = 800, myZ = 348 }, 2f, 0f).OnComplete(() =>
            {
                mayor.play("idleDown", "none", "none");
                mayor.bounce(4.2f, 0.2f, 1);
                Game1.Dialoger.AddLine("Mayor: Three cheers for our heroes!");
                Game1.Dialoger.AddLine("Mayor: Hip hip!", () => jumpPeople());
            });
        }

        public void jumpPeople()
        {
            // Scatters 200 confetti particles within about ±660 on X and ±400 on Z around the
            // camera centre. Only the first cheer adds confetti.
            for(int i = 0; i < 200; ++i)
            {
                float spawnX = Game1.Camera.Center.X + Game1.RandomNumber.Next(-660, 660);
                int spawnY = (int)Game1.Camera.Center.Y + Game1.RandomNumber.Next(-400, 400);
                Game1.Particles.Add(new P_Confetti(new Vector3(spawnX, 0, spawnY)));
            }
            // Every crowd member hops. A shake is issued once per member in the same call.
            puppetNpcs.ForEach((puppet) => { puppet.puppet.jump(32, 0.3f, true, false, false); Game1.Camera.Shake(20, 0.98f); });
            Game1.SControl.playSounds(new List<string> { "blank008", "blank008" }, new List<int> { 0, 220 }, false);
            Game1.Dialoger.AddLine("Everyone: Hooray!");
            // The three cheers are chained through the mayor's "Hip hip!" lines, and the third
            // cheer ends in timeFor.
            Game1.Dialoger.AddLine("Mayor: Hip hip!", () => jumpPeople1());
        }

        public void jumpPeople1()
        {
            puppetNpcs.ForEach((puppet) => { puppet.puppet.jump(32, 0.3f, true, false, false); Game1.Camera.Shake(20, 0.98f); });
            Game1.SControl.playSounds(new List<string> { "blank008", "blank008" }, new List<int> { 0, 220 }, false);
            Game1.Dialoger.AddLine("Everyone: Hooray!");
            Game1.Dialoger.AddLine("Mayor: Hip hip!", () => jumpPeople2());
        }

        public void jumpPeople2()
        {
            puppetNpcs.ForEach((puppet) => { puppet.puppet.jump(32, 0.3f, true, false, false); Game1.Camera.Shake(20, 0.98f); });
            Game1.SControl.playSounds(new List<string> { "blank008", "blank008" }, new List<int> { 0, 220 }, false);
            Game1.Dialoger.AddLine("Everyone: Hooray!", () => timeFor());
        }

        public void timeFor()
        {
            // Waits 1 s before the mayor's party line, whose callback starts danceParty.
            tweener.Timer(1f, 0).OnComplete(() => Game1.Dialoger.AddLine("Mayor: Time for a dance party!!", () => danceParty()));
        }

        public void danceParty()
        {
            Game1.SwitchBGMusic("BT2_Tavern", 0.05f, 1f);
            grandMa.play("runDown", "none", "none");
            mayor.play("runDown", "none", "none");

            // Each crowd puppet plays "kill", and a party-mode NPC_2 is added at its position.
            // Grandma and the mayor stay puppets and only switch to a running animation.
            foreach (EndingPuppet puppet in puppetNpcs)
            {
                puppet.puppet.play("kill", "none", "none");
                NPC_2 newNpc = new NPC_2(puppet.puppet.getPosition());
                // Recovers the ID from the puppet's name. For "npc5", Substring(3) is "5", and 5 −
                // 1 gives IDNumber 4 again.
                newNpc.IDNumber = int.Parse(puppet.puppet.Name.Substring(3)) - 1;
                newNpc.eneablePartyMode();
                Game1.CurrentLevel.LevelObjects.Add(newNpc);
            }
            tweener.Timer(2f, 0).OnComplete(() => switchKids());
        }

        public void switchKids()
        {
            lily.play("kill", "none", "none");
            chrys.play("kill", "none", "none");
            // The children become party NPCs with IDNumber 80 and 81, two seconds after the crowd.
            // The 7 s timer then lets the party run before the narration.
            NPC_2 npcSis = new NPC_2(lily.getPosition());
            npcSis.IDNumber = 80;
            npcSis.eneablePartyMode();
            Game1.CurrentLevel.LevelObjects.Add(npcSis);
            NPC_2 npcBro = new NPC_2(chrys.getPosition());
            npcBro.IDNumber = 81;
            npcBro.eneablePartyMode();
            Game1.CurrentLevel.LevelObjects.Add(npcBro);

            tweener.Timer(7f, 0).OnComplete(() => preFadeOut());
        }
        public void preFadeOut()
        {
            Game1.Narrator.AddLine("Grandpa: And so ends the tale of how <B>Lily, Hero of <M>Blossomdale, rescued the <R>Minotaur <R>Prince...",12, () => fadeOut());
        }

        public void fadeOut()
        {
            // Black flash whose callback is loadLevel.
            Game1.fadeController.flashScreen(Color.Black, () => loadLevel(), 0f, 1f, 2f, false, 0);
        }

        public void loadLevel()
        {
            // Marks the main quest as over and requests a black fade into intro.tmx through
            // Game1's fade fields.
            Game1.Globals.MainQuestObjective = Globaler.MainGameObjective.over;
            Game1.FadeOut = true;
            Game1.FadeAlpha = 250;
            Game1.TransitionType = Game1.Transitions.FadeBlack;
            Game1.FadeNewLevelName = "intro.tmx";
        }

        public void walkInPeople()
        {
            // Each member runs in its stored direction ("run" + animation, such as "runRight")
            // back to targetPosition. The run lasts 1 s after a random delay, then the member
            // idles facing the same way.
            puppetNpcs.ForEach((puppet) => { puppet.puppet.play("run" + puppet.animation, "none", "none");
                tweener.Tween(puppet.puppet, new { myX = puppet.targetPosition.X, myY = puppet.targetPosition.Y, myZ = puppet.targetPosition.Z }, 1f, Game1.RandomFloat(1, 30, 10)).OnComplete(() => { puppet.puppet.play("idle" + puppet.animation, "none", "none"); });});
        }
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }
    }
}
