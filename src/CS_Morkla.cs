/*
 * Stages the scripted encounter with Morkla, a giant turtle, as a chain of callbacks: each method
 * queues dialog lines, tweens or timers whose completion calls the next step. Init picks one of
 * three starting poses from the main quest objective, and for the finished quest it starts the
 * closing sneeze scene at once. The steps share the puppet fields, the found light and the action
 * counter, which the sneeze and shake-off methods read to choose the next conversation. Several
 * steps move level objects 5000 units along X and write two collision-grid cells to match whether
 * the shell is raised or sunk. Update keeps the door and slime overlay attached, and while the
 * crab-fishing objective is active it starts the next scene once no fishing spots remain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    /// <summary>
    /// Runs on the base scene's tweener, puppets list and camera helpers; every method here either
    /// starts a scene or is passed as the callback that continues one.
    /// </summary>
    public class CS_Morkla : CutScene
    {
        /// <summary>
        /// Turtle pieces built by placeMorklaInWater or placeMorklaOutOfWater; every later method
        /// assumes one of those ran first. lily is only created by finalSneeze.
        /// </summary>
        public Puppet head, body, doorTop, door, flipperR, flipperL,lily,slimeOverlay;
        /// <summary>
        /// The level light that Init finds at X 1164; it is hidden or shown by shifting its X by
        /// 5000 and changing its opacity.
        /// </summary>
        public Light light;
        /// <summary>
        /// Stage counter for the sneeze loop: 0 for the first sneeze, 1 after the introduction, 2
        /// set by sink, 3 set by shootSnot1, 4 set by morklaCompletedTalk. sneeze and shakeOffSnot
        /// branch on it.
        /// </summary>
        public int action = 0;
        public CS_Morkla()
        {
            // Init runs from the constructor, so the level and quest objective must already be
            // loaded when the scene is created.
            Init();
        }

        public override void Init()
        {
            // Matches the light by exact X position; if several match the last one wins, and if
            // none match, light stays null.
            foreach(Light l in Game1.CurrentLevel.Lights)
            {
                if(l.position.X == 1164)
                {
                    light = l;
                }
            }
            // Objectives from jungles_fishCrabsMorkla through jungles_returnFishToMorkla, compared
            // by enum value, show the raised turtle idling. The complete objective replays the
            // final sneeze, and any other objective starts the turtle sunk.
            if(Game1.Globals.MainQuestObjective >= Globaler.MainGameObjective.jungles_fishCrabsMorkla && 
                Game1.Globals.MainQuestObjective <= Globaler.MainGameObjective.jungles_returnFishToMorkla)
            {
                placeMorklaOutOfWater();
                
            }
            else if(Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.jungles_morklaComplete)
            {
                placeMorklaOutOfWater();
                // A zero-length tween sets the head tilt of 20 that the final sneeze starts from.
                tweener.Tween(head, new { rotation = 20 }, 0, 0);
                Game1.player.RemovePlayerControls = true;
                focusCam = true;
                Game1.FadeNewDoorNumber = 4; Game1.FadeNewLevelName = "jungles-24x20.tmx"; Game1.FadeNewDoorType = 0;
                Game1.FadeNewDoorNumber_B = 4; Game1.FadeNewLevelName_B = "jungles-24x20.tmx"; Game1.FadeNewDoorType_B = 0;
                finalSneeze();
            }
            else
            {
                placeMorklaInWater();
            }
        }
        public void morklaComplete()
        {
            // Doors are pushed 5000 units along X while the player is walked in.
            // morklaCompletedTalk moves them back by the same amount.
            foreach(LevelObject l in Game1.CurrentLevel.LevelObjects)
            {
                if(l is Door)
                {
                    l.Position.X += 5000;
                }
            }
            focusCam = true;
            // Coordinates are doubled values, e.g. 777 * 2 = 1554. The camera snaps there with
            // duration 0 and then calls walkOutLily, while the player is placed at Z 1554 and
            // walked to Z 1900.
            focusCameraOnTarget(new Vector2((640 * 2), (777 * 2)),0,walkOutLily);
            Game1.player.Position = new Vector3(640 * 2, 0, 777 * 2);
            Game1.player.MoveToTarget = true;
            Game1.player.RemovePlayerControls = true;
            Game1.player.TargetPosition = new Vector3(640 * 2, 0, 950 * 2);
        }
        public void walkOutLily()
        {
            // After a half-second pause the camera pans over 3 s to (1280, 1736) before the talk
            // starts.
            tweener.Timer(0.5f, 0).OnComplete(delegate { focusCameraOnTarget(new Vector2((640 * 2), (868 * 2)), 3,morklaCompletedTalk); });
        }
        public void morklaCompletedTalk()
        {
            // Undoes the 5000-unit shift from morklaComplete; the two shifts must stay paired or
            // the doors end up displaced.
            foreach (LevelObject l in Game1.CurrentLevel.LevelObjects)
            {
                if (l is Door)
                {
                    l.Position.X -= 5000;
                }
            }
            Game1.player.Direction = 1;
            // Marks the post-quest stage; 4 matches none of the cases in shakeOffSnot.
            action = 4;
            closeDoor();
        }
        public void closeDoor()
        {
            door.play("close", "none", "none");
            // The door top goes back to the raised-shell depth offset used in
            // placeMorklaOutOfWater.
            doorTop.Zdepth = -doorTop.myZ + 3;
            // The light fades over 0.5 s and is then moved 5000 units along X, which reverses the
            // shift made in placeMorklaOutOfWater.
            tweener.Tween(light, new { opacity = 0  }, 0.5f, 0).OnComplete(delegate { light.position.X += 5000;});
            // Uses the same 0.5 s as the light fade, so the slam, the shake and the rise start as
            // the light goes out.
            tweener.Timer(0.5f, 0).OnComplete(delegate { Game1.playSoundCue("doorShut"); Game1.Camera.Shake(8, 0.98f); raiseMorkla(); });
        }
        public void raiseMorkla()
        {
            // Clears running tweens, such as the repeating bob loops, before the rise tweens are
            // queued.
            tweener.CancelAndComplete();

            // These two cells hold 21 whenever the shell is raised. placeMorklaInWater and
            // lowerMorky set them back to 0.
            Game1.CurrentLevel.Grid_Collision[28, 19] = 21;
            Game1.CurrentLevel.Grid_Collision[28, 20] = 21;
            foreach (LevelObject l in Game1.CurrentLevel.LevelObjects)
            {
                // Re-enables the signs that lowerMorky disabled.
                if (l is Sign)
                {
                    l.Alive = true;
                }
 
            }
            Game1.Camera.Shake(8, 0.98f);
            // Positions are captured now, so each rise tween targets 128 less than the current Z.
            // For the head, 1822 - 128 = 1694, which is exactly its raised position in
            // placeMorklaOutOfWater.
            Vector3 bZ = body.getPosition();
            Vector3 fRZ = flipperR.getPosition();
            Vector3 fLZ = flipperL.getPosition();
            Vector3 hZ = head.getPosition();
            Vector3 dTZ = doorTop.getPosition();
            Vector3 dZ = door.getPosition();
            // OnBegin fires as the 0.5 s timer starts, so the raise animation, the sound and 50
            // splash squares appear at once. The squares are scattered -64 to 63 units around
            // (1280, 1790).
            tweener.Timer(0.5f, 0).OnBegin(delegate
            {
                head.play("raise", "none", "none");
                Game1.playSoundCue("blank057");
                for (int i = 0; i < 50; i++)
                {
                    int size = Game1.RandomNumber.Next(1, 3);
                    Game1.Particles.Add(new P_WaterSquare(new Vector3(1280 + Game1.RandomNumber.Next(-64, 64), 0, 
                        1790 + Game1.RandomNumber.Next(-64, 64)), Game1.GetRandomVelocity(5, 10, 5, 10), new Vector3((float)size, 0, (float)size), Color.LightBlue));
                }
            });
            // These depths are absolute values, not the -myZ + offset form used elsewhere, but
            // they keep the same order: flippers 1.4, body 1.5, head 1.6, door top 3.
            doorTop.Zdepth = 3;
            flipperL.Zdepth = 1.4f;
            flipperR.Zdepth = 1.4f;
            body.Zdepth = 1.5f;
            head.Zdepth = 1.6f;
            // The five pieces rise together by 128 over 1.5 s.
            tweener.Tween(body, new { myZ = bZ.Z - 128 }, 1.5f, 0);
            tweener.Tween(flipperR, new { myZ = fRZ.Z - 128 }, 1.5f, 0);
            tweener.Tween(flipperL, new { myZ = fLZ.Z - 128 }, 1.5f, 0);
            tweener.Tween(head, new { myZ = hZ.Z - 128 }, 1.5f, 0);
            tweener.Tween(doorTop, new { myZ = dTZ.Z - 128 }, 1.5f, 0);
        }
        public void stillSick()
        {
            // Queues the post-quest conversation in one go.
            Game1.Dialoger.AddLine("<P>Morkla: Not that it matters, but we feel better.","",null,"");
            Game1.Dialoger.AddLine("Lily: Then why are you still sneezing?", "",null, "");
            Game1.Dialoger.AddLine("<P>Morkla: We are allergic to something. Children, perhaps.", "",null, "");
            Game1.Dialoger.AddLine("Lily: I found the key inside you, but it looks... broken!", "",null, "");
            Game1.Dialoger.AddLine("<P>Morkla: That is right. The key was broken long ago.", "",null, "");
            Game1.Dialoger.AddLine("<P>Morkla: Yes, by heroes to stop the <A>Minotaur <A>King from returning.", "",null, "");
            Game1.Dialoger.AddLine("<P>Morkla: They gave Morkla a piece for safekeeping. One day, we forgot what it was and ate it.", "",null, "");
            // The English text ends on a two-option choice tagged morklaChoice2. Other languages
            // skip the choice and go straight on to goToCanyons.
            if(Game1.Language == Game1.Languages.English)
            {
            Game1.Dialoger.AddLine("Lily: Where can I find the next piece?", "",null, "");
            Game1.Dialoger.AddLine("<P>Morkla: It doesn't matter to us. We don't care.", "morklaChoice2",new string[] {"If that were true,\nthen you'd just tell me.","I do! I want to see\nmy brother again..."}, "");
            }
            else
            {
                Game1.Dialoger.AddLine("Lily: Where can I find the next piece?", goToCanyons);
            }
        }
        public void goToCanyons()
        {
            // Morkla bounces and blinks while giving directions; the last line hands on to
            // morklaDone.
            head.bounce(4.2f, 0.2f, 1);
            head.play("blink", "idle", "none");
            Game1.Dialoger.AddLine("<P>Morkla: Head <R>West to the <N>Sunkiss <N>Canyons. There you will find another piece of the key.", "");
            Game1.Dialoger.AddLine("<P>Morkla: Or don't. Nothing matters. Everything comes and goes...except us.",morklaDone);
        }
        public void morklaDone()
        {
            // Ends the scene. Control and the HUD come back, the quest moves to the canyons
            // objective, and the signs are shifted back from the +5000 made in placeMorklaInWater.
            focusCam = false;
            foreach (LevelObject l in Game1.CurrentLevel.LevelObjects)
            {
                if (l is Sign)
                {
                    l.Position.X -= 5000;
                }

            }
            Game1.player.RemovePlayerControls = false;
            Game1.Gui.AddGuiTicker(EquipableItem.IngredientList.MapUpdated, 1);
            Game1.Globals.MainQuestObjective = Globaler.MainGameObjective.canyons_talkToBowGuy;
            Game1.Gui.HideHud = false;
        }
        public void fishCaught()
        {
            // The objective changes at once, so Update's fishing-spot check, which only runs for
            // jungles_fishCrabsMorkla, does not call this again on the next frame.
            Game1.player.RemovePlayerControls = true;
            Game1.Globals.MainQuestObjective = Globaler.MainGameObjective.jungles_crabsCaughtMorkla;
            focusCam = true;
            focusCameraOnTarget(new Vector2((640 * 2), (868 * 2)), 1.5f, allFishCaught);
        }
        public void allFishCaught()
        {
            Game1.Dialoger.AddLine("<P>Morkla: You did it! Not that it matters... Come and stand before me.", backToLily);
        }
        public void backToLily()
        {
            returnCamToLily(1.5f, 0, null);
        }
        public void goPlayer()
        {
            // Hands the game back to the player; piratesPoisoned and imSoSorry end their dialog
            // with it.
            Game1.Gui.HideHud = false;
            focusCam = false;
            Game1.player.RemovePlayerControls = false;
        }
        public void placeMorklaInWater()
        {
            // Sunk pose: the two collision cells are cleared and the signs are moved 5000 units
            // away. raiseMorkla sets the cells back, and morklaDone moves the signs back.
            Game1.CurrentLevel.Grid_Collision[28, 19] = 0;
            Game1.CurrentLevel.Grid_Collision[28, 20] = 0;
            foreach (LevelObject l in Game1.CurrentLevel.LevelObjects)
            {
                if (l is Sign)
                {
                    l.Position.X += 5000;
                }

            }
            // Each sunk piece sits 128 higher in Z than its raised position (body 1410 vs 1282).
            // The flippers are offset +336 and -332 in X and +316 in Z from the body, and Update
            // later moves the slime overlay onto the player.
            head = new Puppet("morklaHead",new Vector3(1280,0,1822));
            body = new Puppet("morklaBody", new Vector3(1280, 0, 1410));
            doorTop = new Puppet("morklaDoorTop", new Vector3(1280, 0, 1506));
            door = new Puppet("morklaDoor", new Vector3(1280, 0, 1574));
            flipperR = new Puppet("morklaFlipper", new Vector3(1280 + 336, 0, 1410 + 316));
            // One flipper sprite serves both sides; the right one is mirrored.
            flipperR.Se = SpriteEffects.FlipHorizontally;
            flipperL = new Puppet("morklaFlipper", new Vector3(1280 - 332, 0, 1410 + 316));
            slimeOverlay = new Puppet("slimeOverlay", new Vector3(1280 - 332, 0, 1410 + 316)); slimeOverlay.Alpha = 0;
            slimeOverlay.Zdepth += 64;
            // While sunk, the door top uses depth 200; openDoor restores the same value after the
            // dive.
            doorTop.Zdepth = 200;
            // Each depth is written as -myZ plus an offset, giving the flippers, body and head the
            // offsets 1.4, 1.5 and 1.6.
            flipperL.Zdepth = -flipperL.myZ + 1.4f;
            flipperR.Zdepth = -flipperR.myZ + 1.4f;
            body.Zdepth = -body.myZ + 1.5f;
            head.Zdepth = -head.myZ + 1.6f;
            puppets.Add(head);
            puppets.Add(body);
            puppets.Add(doorTop);
            puppets.Add(door);
            puppets.Add(flipperR);
            puppets.Add(flipperL);
            puppets.Add(slimeOverlay);
            door.play("hide", "none", "none");
            head.play("sunk", "none", "none");
            // Reflect and Repeat make each flipper swing to 25 and back, 2 s each way, without
            // end. Only the flippers move while the turtle is sunk.
            tweener.Tween(flipperR, new { rotation = 25 }, 2, 0).Reflect().Repeat();
            tweener.Tween(flipperL, new { rotation = 25 }, 2, 0).Reflect().Repeat();

        }
        public void placeMorklaOutOfWater()
        {
            Game1.CurrentLevel.Grid_Collision[28, 19] = 21;
            Game1.CurrentLevel.Grid_Collision[28, 20] = 21;
            // Hides the light by moving it 5000 units and zeroing its opacity along with its min
            // and max, so the whole opacity range is 0 and not just the current value.
            light.position.X -= 5000;
            light.minOpacity =  0;
            light.maxOpacity = 0;
            light.opacity = 0;
            // Raised positions are 128 lower in Z than the sunk ones, which matches the ±128
            // tweens in raiseMorkla and lowerMorky.
            head = new Puppet("morklaHead", new Vector3(1280, 0, 1694));
            body = new Puppet("morklaBody", new Vector3(1280, 0, 1282));
            doorTop = new Puppet("morklaDoorTop", new Vector3(1280, 0, 1378));
            door = new Puppet("morklaDoor", new Vector3(1280, 0, 1446));
            flipperR = new Puppet("morklaFlipper", new Vector3(1280 + 336, 0, 1282 + 316));
            flipperR.Se = SpriteEffects.FlipHorizontally;
            flipperL = new Puppet("morklaFlipper", new Vector3(1280 - 332, 0, 1282 + 316));
            slimeOverlay = new Puppet("slimeOverlay", new Vector3(1280 - 332, 0, 1282 + 316)); slimeOverlay.Alpha = 0;
            slimeOverlay.Zdepth += 64;
            doorTop.Zdepth = -doorTop.myZ + 3;
            flipperL.Zdepth = -flipperL.myZ + 1.4f;
            flipperR.Zdepth = -flipperR.myZ + 1.4f;
            body.Zdepth = -body.myZ + 1.5f;
            head.Zdepth = -head.myZ + 1.6f;
            head.play("idle", "none", "none");
            puppetList.Add(head);
            puppetList.Add(body);
            puppetList.Add(doorTop);
            puppetList.Add(door);
            puppetList.Add(flipperR);
            puppetList.Add(flipperL);
            puppetList.Add(slimeOverlay);
            puppets.Add(head);
            puppets.Add(body);
            puppets.Add(doorTop);
            puppets.Add(door);
            puppets.Add(flipperR);
            puppets.Add(flipperL);
            puppets.Add(slimeOverlay);
            // The raised shell starts bobbing at once.
            bodyBob();
        
        }
        public void bodyBob()
        {
            // Four endless ping-pong rotations, 2 s each way: body 12, flippers 25, head 8.
            // shakeOffSnot and shakeOffSnot1 call this again to restart the loops after sneeze or
            // finalSneeze has cancelled them.
            tweener.Tween(body, new { rotation = 12 }, 2, 0).Reflect().Repeat();
            tweener.Tween(flipperR, new { rotation = 25 }, 2, 0).Reflect().Repeat();
            tweener.Tween(flipperL, new { rotation = 25 }, 2, 0).Reflect().Repeat();
            tweener.Tween(head, new { rotation = 8 }, 2, 0).Reflect().Repeat();
        }

        public void goTurtle()
        {
            // The first meeting only starts while the objective is jungles_talkToMorkla; any other
            // call does nothing.
            if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.jungles_talkToMorkla)
            {
                Game1.Gui.HideHud = true;
                Game1.player.MoveToTarget = true;
                Game1.player.RemovePlayerControls = true;
                // The player walks to (1280, 1900) while the camera pans for 3 s to (1280, 1736),
                // above the head.
                Game1.player.TargetPosition = new Vector3(1280, 0, 1900);
                focusCam = true;
                focusCameraOnTarget(new Vector2((640 * 2), (868 * 2)), 3, morklaTalk);
            }
        }

        public void morklaTalk()
        {
            head.play("blink", "idle", "none");
            Game1.playSoundCue("blank110");
            // The narrator line's completion leads to lookAround.
            Game1.Narrator.AddLine("Lily / Chrys: AHHHH!!! A giant turtle!!!",12,lookAround);
        }
        public void lookAround()
        {
            // The player faces direction 4 mirrored, then 2, then 1, a second apart, before asking
            // the question.
            Game1.player.Direction = 4;
            Game1.player.Se = SpriteEffects.FlipHorizontally;
            tweener.Timer(1, 0).OnComplete(delegate
            {
                Game1.player.Direction = 2;
                Game1.player.Se = SpriteEffects.None;
                tweener.Timer(1, 0).OnComplete(delegate
                {
                    Game1.player.Direction = 1;
                    Game1.Dialoger.AddLine("Lily: Are you <P>Morkla, the ancient one?", morklaI);
                });

            });
        }
        public void morklaI()
        {
            // Stops the head's bob tween, so the tilt tween below is the only thing rotating the
            // head.
            tweener.TargetCancelAndComplete(head);
            // The three wind-up steps tilt the head to 10, 20 and 35 with a BackIn ease, each one
            // chained after a dialog line; morklaIII ends in sneeze.
            tweener.Tween(head, new { rotation = 10 }, 0.5f, 0).Ease(Ease.BackIn)
                .OnComplete(delegate {
                    head.play("openMouth", "idle", "none");
                    Game1.playSoundCue("blank112");
                    Game1.Dialoger.AddLine("<P>Morkla: Ahh...", morklaII); });
        }
        public void morklaII()
        {
            tweener.Tween(head, new { rotation = 20 }, 0.5f, 0.25f).Ease(Ease.BackIn)
                .OnComplete(delegate
                {
                    head.play("openMouth", "blink", "none");
                    Game1.Dialoger.AddLine("<P>Morkla: Ahh...", morklaIII);
                    Game1.playSoundCue("blank112");
                });
        }
        public void morklaIII()
        {
            Game1.playSoundCue("blank112");
            tweener.Tween(head, new { rotation = 35 }, 0.5f, 0.25f).Ease(Ease.BackIn)
                .OnComplete(delegate { Game1.Dialoger.AddLine("<P>Morkla: AHCHOOOOO!!!!", sneeze); });
        }
        public void sneeze()
        {
            // Cancels all tweens, bobs included, so the sneeze starts from a still turtle;
            // shakeOffSnot restarts the bob afterwards.
            tweener.Cancel();
            // Stage 0 is the first sneeze, already wound up by morklaI through morklaIII, so it
            // fires at once. Later sneezes replay the wind-up here and wait 2.5 s. The three tilts
            // take 0.5, 0.75 and 0.75 s, 2 s in all, so the timer fires after the head has reached
            // 35.
            float time = action == 0 ? 0 : 2.5f;
            if(action != 0)
            {
                Game1.SControl.playSounds(new List<string>() { "blank112", "blank111", "blank110" }, new List<int>() { 0, 750, 750 });
                tweener.Tween(head, new { rotation = 10 }, 0.5f, 0).Ease(Ease.BackIn)
               .OnComplete(delegate {
                   head.play("openMouth", "blink", "none");
                   tweener.Tween(head, new { rotation = 20 }, 0.5f, 0.25f).Ease(Ease.BackIn)
               .OnComplete(delegate
               {
                   head.play("openMouth", "blink", "none");
                   tweener.Tween(head, new { rotation = 35 }, 0.5f, 0.25f).Ease(Ease.BackIn);
               });
               });
                
            }
            head.play("openMouth", "blink", "none");
            tweener.Timer(time, 0).OnComplete(delegate
            {
                // Stages 0, 2 and 3 sneeze for real. Any other stage first plays a fake-out with
                // blinks and a 1.5 s pause, then sneezes anyway through the dialog callback. For
                // example, with action 1 the last line of morklaPirateTalk leads here, then to
                // shootSnot, shakeOffSnot and piratesPoisoned.
                if (action == 0 || action == 2 || action == 3)
                {
                    shootSnot();
                }
                else
                {
                    head.play("blink", "blink", "idle");
                    Game1.SControl.playSounds(new List<string>() { "blank005", "blank005" }, new List<int>() { 500, 500 });
                    tweener.Timer(1.5f, 0).OnComplete(delegate { Game1.Dialoger.AddLine("<P>Morkla: Nevermind, our sneeze went away...", shootSnot); });
                }
            });

        }

        public void finalSneeze()
        {
            // These two cells, one column over from the pair that the raise and sink toggle, are
            // set to 1 for the closing scene.
            Game1.CurrentLevel.Grid_Collision[29, 19] = 1;
            Game1.CurrentLevel.Grid_Collision[29, 20] = 1;
            Game1.fadeController.flashScreen(Color.White, null, 1, 0, 1, false, 1);
            focusCameraOnTarget(new Vector2((640 * 2), (868 * 2)), 0f);
            // The lily puppet is created at the camera's Z of 1736 but joins puppets only in
            // shootSnot1, when it is launched.
            lily = new Puppet("lily",new Vector3(1280,0,1736));
            // Clears the tweens left from placeMorklaOutOfWater, including the bob loops and the
            // zero-length head tilt set in Init.
            tweener.CancelAndComplete();
            Game1.Gui.HideHud = true;
            tweener.Timer(1, 0).OnComplete(delegate { Game1.Dialoger.AddLine("<P>Morkla: AICHOOOOO", shootSnot1); });
        }
        public void shootSnot1()
        {
            tweener.Timer(0.75f, 0).OnComplete(delegate
            {
                // The camera follows the launch down to Z 1820 over 1 s.
                focusCameraOnTarget(new Vector2((640 * 2), (910 * 2)), 1);
                head.bounce(6, 0.2f, 1);
                Game1.Particles.Add(new Shockwave(head.getPosition() + new Vector3(0, 0, 60),0, 8));
                // Stage 3 routes any later shake-off to stillSick.
                action = 3;
                puppets.Add(lily);
                lily.play("rollDown", "none", "none");
                // lily rolls from Z 1736 to 1972, 236 units in 0.75 s, then jumps, lies still for
                // 1 s and turns upward before shakeOffSnot1 runs.
                tweener.Tween(lily, new { myZ = 1972 }, 0.75f, 0)
                    .OnComplete(delegate {
                        lily.jump(32, 0.3f, true, false, false);
                        lily.play("dead", "none", "none");
                        tweener.Timer(1, 0).OnComplete(delegate { lily.play("idleUp", "none", "none"); shakeOffSnot1(); });
                    });
                head.play("idle", "none", "none");
                Game1.playSoundCue("blank113");
                Game1.Camera.Shake(15, 0.98f);
                Game1.player.DamageVelocity.Z = 7;
                // Same two 25-particle bursts as shootSnot, from Z 1840 - 100 = 1740.
                for (int i = 0; i < 25; i++)
                {

                    int num = Game1.RandomNumber.Next(1, 3);
                    var newparticle = new P_RobParticle(new Vector3(1280, 0, 1840- 100), new Vector3(Game1.RandomNumber.Next(4, 16), Game1.RandomNumber.Next(4, 16), Game1.RandomNumber.Next(4, 16)), Color.GreenYellow, 4, 0, 1, "Default");
                    newparticle.Velocity.Z = Game1.RandomNumber.Next(4, 12);
                    newparticle.Velocity.X = Game1.RandomNumber.Next(4, 12);
                    newparticle.fadeOut(Game1.RandomFloat(1, 5, 10f), 0);
                    Game1.Particles.Add(newparticle);

                }
                for (int i = 0; i < 25; i++)
                {

                    int num = Game1.RandomNumber.Next(1, 3);
                    var newparticle = new P_RobParticle(new Vector3(1280, 0, 1840- 100), new Vector3(Game1.RandomNumber.Next(4, 16), Game1.RandomNumber.Next(4, 16), Game1.RandomNumber.Next(4, 16)), Color.GreenYellow, 4, 0, 1, "Default");
                    newparticle.Velocity.Z = Game1.RandomNumber.Next(4, 12);
                    newparticle.Velocity.X = Game1.RandomNumber.Next(-12, -4);
                    newparticle.fadeOut(Game1.RandomFloat(1, 5, 10f), 0);
                    Game1.Particles.Add(newparticle);

                }
            });            
        }
        public void shootSnot()
        {
            // Sneeze payoff: the head bounces and springs back to rotation 0 with a BackOut ease.
            // The slime overlay, which Update holds on the player, fades in over 0.4 s, and its
            // completion drives shakeOffSnot.
            head.bounce(4.2f, 0.2f, 1);
            Game1.Particles.Add(new Shockwave(head.getPosition() + new Vector3(0, 0, 60),0, 8));
            tweener.Tween(head, new { rotation = 0 }, 0.4f, 0).Ease(Ease.BackOut);
            tweener.Tween(slimeOverlay, new { Alpha = 1 }, 0.4f, 0).OnComplete(shakeOffSnot);
            head.play("idle", "none", "none");
            Game1.playSoundCue("blank113");
            Game1.Camera.Shake(9, 0.98f);
            Game1.player.DamageVelocity.Z = 7;
            // 50 particles start at (1280, 0, 1740). The first 25 get an X velocity of 4 to 11 and
            // the second 25 get -12 to -5, because Random.Next excludes its upper bound, so the
            // spray splits to both sides. Both sets get a Z velocity of 4 to 11.
            for (int i = 0; i < 25; i++)
            {

                int num = Game1.RandomNumber.Next(1, 3);
                var newparticle = new P_RobParticle(new Vector3(1280, 0, 1740), new Vector3(Game1.RandomNumber.Next(4, 16), Game1.RandomNumber.Next(4, 16), Game1.RandomNumber.Next(4, 16)), Color.GreenYellow, 4, 0, 1, "Default");
                newparticle.Velocity.Z = Game1.RandomNumber.Next(4, 12);
                newparticle.Velocity.X = Game1.RandomNumber.Next(4, 12);
                newparticle.fadeOut(Game1.RandomFloat(1, 5, 10f), 0);
                Game1.Particles.Add(newparticle);

            }
            for (int i = 0; i < 25; i++)
            {

                int num = Game1.RandomNumber.Next(1, 3);
                var newparticle = new P_RobParticle(new Vector3(1280, 0, 1740), new Vector3(Game1.RandomNumber.Next(4, 16), Game1.RandomNumber.Next(4, 16), Game1.RandomNumber.Next(4, 16)), Color.GreenYellow, 4, 0, 1, "Default");
                newparticle.Velocity.Z = Game1.RandomNumber.Next(4, 12);
                newparticle.Velocity.X = Game1.RandomNumber.Next(-12, -4);
                newparticle.fadeOut(Game1.RandomFloat(1, 5, 10f), 0);
                Game1.Particles.Add(newparticle);

            }
        }
        public void shakeOffSnot1()
        {
            bodyBob();
            head.play("blink", "blink", "idle");
            Game1.SControl.playSounds(new List<string>() { "blank005", "blank005" }, new List<int>() { 500, 500 });
            tweener.Timer(1, 0).OnComplete(delegate
            {lily.showShadow= 0;
               lily.play("hide","none","none");
                Game1.player.Position = lily.getPosition();
                tweener.Timer(1.5f, 0).OnComplete(delegate { Game1.player.Direction = 1; stillSick();});
            });
        }
        public void shakeOffSnot()
        {
            bodyBob();
            head.play("blink", "blink", "idle");
            Game1.SControl.playSounds(new List<string>() { "blank005", "blank005" }, new List<int>() { 500, 500 });
            // Timeline: after 1 s the player hops (Velocity.Y 6) and the slime fades over 0.5 s. 1
            // s later the player walks back to (1280, 1900), and 1.5 s after that action picks the
            // next conversation.
            tweener.Timer(1, 0).OnComplete(delegate
            {
                Game1.player.Velocity.Y = 6;
                tweener.Tween(slimeOverlay, new { Alpha = 0 }, 0.5f, 0);
                tweener.Timer(1, 0).OnComplete(delegate
                {
                    Game1.player.MoveToTarget = true;
                    Game1.player.TargetPosition = new Vector3(1280, 0, 1900);
                    tweener.Timer(1.5f, 0).OnComplete(delegate
                    {
                        // Stage 0 introduces Morkla and advances to 1, stage 1 explains the
                        // pirates, stage 2 says goodbye and sinks, and stage 3 continues the
                        // post-quest talk. Stage 4 matches none, so the chain stops here.
                        if (action == 0)
                        {                            
                            imSorry(); action = 1;
                        }
                        else if (action == 1)
                        {
                            piratesPoisoned();
                        }
                        else if (action == 2)
                        {
                            orDont();
                        }
                        else if (action == 3)
                        {
                            stillSick();
                        }
                    });
                });
            });
        }
        public void imSorry()
        {
            Game1.playSoundCue("blank110");
            head.bounce(4.2f, 0.2f, 1);
            // The English text ends on a two-option choice tagged morklaChoice1; other languages
            // continue straight into morklaPirateTalk.
            if(Game1.Language == Game1.Languages.English)
            Game1.Dialoger.AddLine("<P>Morkla: Not that it matters, but yes. We are Morkla.", "morklaChoice1",new string[] {"We? Is there someone\nelse here?","Why doesn't your\nname matter?"}, "");
            else Game1.Dialoger.AddLine("<P>Morkla: Not that it matters, but yes. We are Morkla.", morklaPirateTalk);
        }
        public void morklaPirateTalk()
        {
            Game1.Dialoger.AddLine("<P>Morkla: Are you another one of the pirates?", "",null,"");
            Game1.Dialoger.AddLine("Lily: I'm not a pirate. I need help finding the <A>Minotaur <A>King's labyrinth.", "", null, "");
            Game1.Dialoger.AddLine("Lily: He took my brother, and I need to rescue him!", "", null, "");
            Game1.Dialoger.AddLine("<P>Morkla: Not that it matters, but yes. We know where it is.", "", null, "");
            // The last line's callback sneezes again with action 1, which gives the fake-out
            // sneeze.
            Game1.Dialoger.AddLine("<P>Morkla: But we feel strange. Our inside and outside hurts.",sneeze);
        }
        public void piratesPoisoned()
        {
            Game1.Dialoger.AddLine("<P>Morkla: Pirates bring snappy sea critters into our waters.", "", null, "");
            // The instructions depend on whether the player already has a fishing rod; both
            // versions end in goPlayer.
            if (Game1.player.Inventory.Contains(EquipableItem.ItemList.FishingRod))
            {
                Game1.Dialoger.AddLine("<P>Morkla: Use your <R>Fishing <R>Rod and cast your line into the ripples around our pool.", "", null, "");
                Game1.Dialoger.AddLine("<P>Morkla: Fish the critters out. Then we can help you.", goPlayer);
            }
            else
            {
                Game1.Dialoger.AddLine("<P>Morkla: You'll need a <R>Fishing <R>Rod to get them out. Then we can help you.", "", null, "");
                Game1.Dialoger.AddLine("<P>Morkla: You can probably find one in <J>Anchortown.",goPlayer);
            }
            // Set while the lines are only queued, so Update starts counting fishing spots right
            // away. If none are left, fishCaught runs as soon as the player is not fishing or
            // receiving an item.
            Game1.Globals.MainQuestObjective = Globaler.MainGameObjective.jungles_fishCrabsMorkla;
        }
        public void imSoSorry()
        {
            Game1.playSoundCue("blank110");
            head.bounce(4.2f, 0.2f, 1);
            Game1.Dialoger.AddLine("<P>Morkla: I'm allergic to them and I can't stop sneezing!","");
            Game1.Dialoger.AddLine("<P>Morkla: If you can fish them out of my lagoon I'd be forever grateful!",goPlayer);
            Game1.Globals.MainQuestObjective = Globaler.MainGameObjective.jungles_fishCrabsMorkla;
        }

        public void sink()
        {
            // Stage 2: the coming sneeze leads through shakeOffSnot to orDont and then to
            // lowerMorky.
            action = 2;
            Game1.player.RemovePlayerControls = true;
            Game1.player.Direction = 1;
            Game1.Dialoger.AddLine("<P>Morkla: Enter our shell to find the key and get out the nasty pirates.",sneeze);
        }
        public void orDont()
        {
            Game1.Dialoger.AddLine("<P>Morkla: Or don't. It doesn't matter.", lowerMorky);
        }

        public void lowerMorky()
        {
            // Undoes raiseMorkla: the objective moves on, the two collision cells are cleared and
            // the signs are disabled before the dive.
            Game1.Globals.MainQuestObjective = Globaler.MainGameObjective.jungles_morklaEnter;
            tweener.CancelAndComplete();
            head.play("sink", "none", "none");
            Game1.CurrentLevel.Grid_Collision[28, 19] = 0;
            Game1.CurrentLevel.Grid_Collision[28, 20] = 0;
            foreach (LevelObject l in Game1.CurrentLevel.LevelObjects)
            {
                if (l is Sign)
                {
                    l.Alive = false;
                }
            }
            Game1.Camera.Shake(8, 0.98f);
            Vector3 bZ = body.getPosition();
            Vector3 fRZ = flipperR.getPosition();
            Vector3 fLZ = flipperL.getPosition();
            Vector3 hZ = head.getPosition();
            Vector3 dTZ = doorTop.getPosition();
            Vector3 dZ = door.getPosition();
            tweener.Timer(0.5f, 0).OnBegin(delegate
            {
                Game1.playSoundCue("blank057");
                for (int i = 0; i < 50; i++)
                {
                    int size = Game1.RandomNumber.Next(1, 3);
                    Game1.Particles.Add(new P_WaterSquare(new Vector3(1280 + Game1.RandomNumber.Next(-64, 64), 0,
                        1790 + Game1.RandomNumber.Next(-64, 64)), Game1.GetRandomVelocity(5, 10, 5, 10), new Vector3((float)size, 0, (float)size), Color.LightBlue));
                }
            });
            // Mirror of raiseMorkla: the pieces sink 128 over 1.5 s, this time with the door
            // included, and the door tween's completion opens it.
            tweener.Tween(body, new { myZ = bZ.Z + 128 }, 1.5f, 0);
            tweener.Tween(flipperR, new { myZ = fRZ.Z + 128 }, 1.5f, 0);
            tweener.Tween(flipperL, new { myZ = fLZ.Z + 128 }, 1.5f, 0);
            tweener.Tween(head, new { myZ = hZ.Z + 128 }, 1.5f, 0);
            tweener.Tween(doorTop, new { myZ = dTZ.Z + 128 }, 1.5f, 0);
            tweener.Tween(door, new { myZ = dZ.Z + 128 }, 1.5f, 0).OnComplete(openDoor);
        }

        public void openDoor()
        {
            Game1.playSoundCue("doorShut");
            for (int i = 0; i < 50; i++)
            {
                int size = Game1.RandomNumber.Next(1, 3);
                Game1.Particles.Add(new P_WaterSquare(new Vector3(1280 + Game1.RandomNumber.Next(-64, 64), 0,
                    1790 + Game1.RandomNumber.Next(-64, 64)), Game1.GetRandomVelocity(5, 10, 5, 10), new Vector3((float)size, 0, (float)size), Color.LightBlue));
            }
            Game1.Camera.Shake(8, 0.98f);
            // After 1 s the depths return to the sunk-pose values from placeMorklaInWater, and the
            // door plays open and then hide.
            tweener.Timer(1, 0).OnComplete(delegate { Game1.playSoundCue("chestOpen"); doorTop.Zdepth = 200; flipperL.Zdepth = -flipperL.myZ + 1.4f;
            flipperR.Zdepth = -flipperR.myZ + 1.4f;
            body.Zdepth = -body.myZ + 1.5f;
            head.Zdepth = -head.myZ + 1.6f;
                Game1.playSoundCue("blank148");
                door.play("open", "hide", "none");
            // 0.1 s later the light is moved 5000 units along X and faded from 0 to 255 over 0.75
            // s, and player control returns.
            tweener.Timer(0.1f, 0).OnComplete(delegate { light.opacity = 0; light.position.X +=5000;  tweener.Tween(light, new { opacity = 255 }, 0.75f, 0); Game1.player.RemovePlayerControls = false; });
            });

            // The flippers resume their sunk-pose swing.
            tweener.Tween(flipperR, new { rotation = 25 }, 2, 0).Reflect().Repeat();
            tweener.Tween(flipperL, new { rotation = 25 }, 2, 0).Reflect().Repeat();
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            // The door and door top copy the body's Y every frame, so they follow any Y motion of
            // the body.
            door.myY = body.myY;
            doorTop.myY = body.myY;
            // The overlay tracks the player, so the fade in shootSnot shows as slime on the
            // player.
            slimeOverlay.myX = Game1.player.Position.X;
            slimeOverlay.myZ = Game1.player.Position.Z;
            slimeOverlay.myY = Game1.player.Position.Y;
            // Counting waits while the player is fishing or receiving an item, so the last catch
            // finishes first. Zero FishingSpot objects means all were fished out; fishCaught then
            // changes the objective, so this block stops running.
            if(Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.jungles_fishCrabsMorkla && Game1.player.CurrentAnimation != Player.Animations.Fishing && Game1.player.CurrentAnimation != Player.Animations.GetItem)
            {
                int fishCount = 0;
                foreach (LevelObject l in Game1.CurrentLevel.LevelObjects)
                {
                    if (l is FishingSpot)
                    {
                        fishCount++;
                    }

                }
                if(fishCount < 1)
                {
                    fishCaught();
                }
            }
        }
    }
}
