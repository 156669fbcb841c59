/*
 * Runs the tournament cutscene. It replaces the arena's NPCs with hopping crowd puppets and steps
 * the player through three fights using the TourStage counter in Update. It then plays a scripted
 * ending in which Chrys wins, the Minotaur King appears, and a level change is requested. Update
 * moves TourStage on with timers and when the level's enemy list empties, while the public
 * walk-out and RoundNStart methods spawn fighters and set the stage. After ReplaceWithPuppets,
 * each step queues a dialog line, narrator line or tweener timer whose callback is the next
 * method, so those callbacks fix the order of the ending. All steps share the puppets list, the
 * tweener and the Game1 globals for player, level, camera, sound and fades.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Steamworks;

namespace BlossomTales2
{
    /// <summary>
    /// The cutscene's state is the TourStage and TourTimer pair, the story puppets created in Init
    /// and the puppets list that the crowd-hop code draws from.
    /// </summary>
    public class CS_Tournament:CutScene
    {
        /// <summary>
        /// Counts the milliseconds spent in the current timed stage. Every stage change resets it
        /// to 0, and the checks use strict greater-than, so a 1000 threshold needs a total above
        /// 1000 ms.
        /// </summary>
        int TourTimer;
        /// <summary>
        /// Stays 0 until SwordGuyWalkOut (which sets 2) or JoustGuyWalkOut (which sets 1) first
        /// runs; later walk-outs leave it alone, so it records which of those two came out first.
        /// </summary>
        public int FirstChoice;
        public CS_Tournament()
        {
            // Init runs straight from the constructor, so creating the cutscene also hides the HUD
            // and moves the player.
            Init();
        }
        /// <summary>
        /// These are the story puppets, each added to puppets only when it enters the scene. orb
        /// stays null until goOrb creates it.
        /// </summary>
        Puppet lily;
        Puppet lilySword;
        Puppet chrys;
        Puppet chrysSword;
        Puppet goblinKing;
        Puppet orb;
        public override void Init()
        {
            // The HUD stays hidden through the opening dialog; each RoundNStart turns it back on
            // for its fight.
            Game1.Gui.HideHud = true;
            lily = new Puppet("lily", new Vector3(0, 0, 0));
            chrys = new Puppet("chrys", new Vector3(0, 0, 0));
            chrysSword = new Puppet("chrysSword", new Vector3(0, 0, 0));
            lilySword = new Puppet("lilySword", new Vector3(0, 0, 0));
            goblinKing = new Puppet("goblinKing", new Vector3(0, 0, 0));
            // Both siblings start hidden: chrys is revealed in ReplaceWithPuppets, and lily
            // becomes visible when she takes over from the player.
            lily.play("hide", "none", "none");
            chrys.play("hide", "none", "none");

            // Only lily goes into puppets at this point; puppetList gets all five up front, and
            // orb is added to it later in goOrb.
            puppets.Add(lily);
            puppetList.Add(lily);
            puppetList.Add(lilySword);
            puppetList.Add(chrys);
            puppetList.Add(chrysSword);
            puppetList.Add(goblinKing);

            // The player is parked at (512, 0, 512), facing right, with controls removed. Rounds 1
            // and 2 walk the player back to this same spot when they end.
            Game1.player.Position = new Vector3(512, 0, 512);
            Game1.player.Direction = (int)Enums.Direction.Right;
            Game1.player.EnteringDoor = false;
            Game1.player.EnteringDoorAmount = 0;
            Game1.player.RemovePlayerControls = true;

            // Each NPC_2 in the level is set not alive and replaced by a puppet at its position,
            // forming the crowd that Update and the cheer timers make hop.
            for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
            {
                if (Game1.CurrentLevel.LevelObjects[i] is NPC_2)
                {
                    Game1.CurrentLevel.LevelObjects[i].Alive = false;

                    // The puppet's name is "npc" plus IDNumber + 1, so IDNumber 4 gives "npc5".
                    // The "npc" part is what Update checks before letting a puppet hop.
                    Puppet npc = new Puppet("npc" + (Game1.CurrentLevel.LevelObjects[i].IDNumber + 1).ToString(), Game1.CurrentLevel.LevelObjects[i].Position);
                    // Facing depends on position: Z below 300 faces down, Z above 700 faces up,
                    // otherwise X below 1000 faces right and X above 1000 faces left. An NPC at
                    // exactly X 1000 with Z from 300 to 700 gets no idle animation here.
                    if (Game1.CurrentLevel.LevelObjects[i].Position.Z < 300)
                    {
                        npc.play("idleDown", "none", "none");
                    }
                    else if (Game1.CurrentLevel.LevelObjects[i].Position.Z > 700)
                    {
                        npc.play("idleUp", "none", "none");
                    }
                    else if (Game1.CurrentLevel.LevelObjects[i].Position.X < 1000)
                    {
                        npc.play("idleRight", "none", "none");
                    }
                    else if (Game1.CurrentLevel.LevelObjects[i].Position.X > 1000)
                    {
                        npc.play("idleLeft", "none", "none");
                    }
                    npc.showShadow = 1;
                    puppets.Add(npc);
                }
            }
        }
        /// <summary>
        /// Counts down the milliseconds to the next random crowd hop. It starts at 0, so the first
        /// pick comes once a frame has taken it below zero.
        /// </summary>
        int jumpTimer;
        /// <summary>
        /// Holds the number of remaining picks that skip the 500–2000 ms wait; it is set to 100
        /// when rounds 1 and 2 end.
        /// </summary>
        int fastJumpCount;
        /// <summary>
        /// Stages -1, 1, 4 and 8 wait on TourTimer, and stages 2, 6 and 10 wait for the enemy list
        /// to empty. Every other value has no branch in Update and waits for a walk-out or
        /// RoundNStart call to move it on.
        /// </summary>
        int TourStage = -1;
        public override void Update(GameTime gameTime)
        {
            // When the countdown runs out, one random entry of puppets is picked. Only names
            // containing "npc" hop, so landing on lily or another story puppet wastes that pick.
            if (jumpTimer < 0)
            {
                int rand = Game1.RandomNumber.Next(puppets.Count);
                if (puppets[rand].Name.Contains("npc"))
                { 
                    puppets[rand].littleJump(8, 0.2f);
                }
                // Random.Next(500, 2000) yields 500 to 1999 ms until the next pick.
                jumpTimer = Game1.RandomNumber.Next(500, 2000);
                // While fastJumpCount is positive, the wait is cut to 0: the next frame takes the
                // timer below zero and the one after picks again. That gives about one pick every
                // two frames, for 100 picks.
                if (fastJumpCount > 0)
                {
                    fastJumpCount -= 1;
                    jumpTimer = 0;
                }
            }
            else
            {
                // Unlike the stage timers below, this countdown is scaled by Game1.TimeDelta.
                jumpTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
            }

            if (TourStage == -1)
            {
                TourTimer += gameTime.ElapsedGameTime.Milliseconds;
                if (TourTimer > 1000)
                {
                    TourStage = 0;
                    TourTimer = 0;

                    Game1.player.Direction = (int)Enums.Direction.Up;
                    DialogLibrary.RunLine(45);
                }
            }
            else if (TourStage == 1)
            {
                TourTimer += gameTime.ElapsedGameTime.Milliseconds;
                if (TourTimer > 3000)
                {
                    TourStage = 0;
                    TourTimer = 0;
                    DialogLibrary.RunLine(46);
                    Game1.player.Direction = (int)Enums.Direction.Right;
                    Game1.player.Se = SpriteEffects.None;
                }
            }
            else if (TourStage == 2)
            {
                // Stage 2 is round 1 in play. TourTimer grows only on frames with no enemies and
                // is not reset if one reappears, so the 1 s delay counts enemy-free frames only.
                if (Game1.CurrentLevel.Enemies.Count == 0)
                {
                    TourTimer += gameTime.ElapsedGameTime.Milliseconds;
                    if (TourTimer > 1000)
                    {
                        TourStage = 3;
                        TourTimer = 0;
                        DialogLibrary.RunLine(47);

                        // After the round the crowd gets 100 fast picks, the HUD and controls are
                        // taken away, and the player is walked back to (512, 0, 512) facing right.
                        fastJumpCount = 100;
                        Game1.Gui.HideHud = true;
                        Game1.player.RemovePlayerControls = true;
                        Game1.player.MoveToTarget = true;
                        Game1.player.MoveToTargetDirection = (int)Enums.Direction.Right;
                        Game1.player.TargetPosition = new Vector3(512, 0, 512);
                    }
                }
            }
            else if (TourStage == 4)
            {
                TourTimer += gameTime.ElapsedGameTime.Milliseconds;
                if (TourTimer > 3000)
                {
                    TourStage = 5;
                    TourTimer = 0;

                    DialogLibrary.RunLine(48);
                }
            }
            else if (TourStage == 6)
            {
                if (Game1.CurrentLevel.Enemies.Count == 0)
                {
                    TourTimer += gameTime.ElapsedGameTime.Milliseconds;
                    if (TourTimer > 1000)
                    {
                        TourStage = 7;
                        TourTimer = 0;
                        DialogLibrary.RunLine(49);

                        Game1.Gui.HideHud = true;

                        fastJumpCount = 100;
                        Game1.player.RemovePlayerControls = true;
                        Game1.player.MoveToTarget = true;
                        Game1.player.MoveToTargetDirection = (int)Enums.Direction.Right;
                        Game1.player.TargetPosition = new Vector3(512, 0, 512);
                    }
                }
            }
            else if (TourStage == 8)
            {
                TourTimer += gameTime.ElapsedGameTime.Milliseconds;
                if (TourTimer > 3000)
                {
                    TourStage = 9;
                    TourTimer = 0;

                    Game1.Gui.HideHud = true;
                    DialogLibrary.RunLine(50);
                }
            }
            else if (TourStage == 10)
            {
                if (Game1.CurrentLevel.Enemies.Count == 0)
                {
                    TourTimer += gameTime.ElapsedGameTime.Milliseconds;
                    if (TourTimer > 1000)
                    {
                        TourStage = 11;
                        TourTimer = 0;
                        Game1.Gui.HideHud = true;
                        DialogLibrary.RunLine(51);
                    }
                }
            }
            // The base update runs last each frame, after any stage change above.
            base.Update(gameTime);
        }
        /// <summary>
        /// Spawns the rock fighter at (880, 0, 64) and adds one to TourStage: called in stage 0
        /// this gives stage 1, and called in stage 3 it gives stage 4.
        /// </summary>
        public void RockGuyWalkOut()
        {
            Game1.CurrentLevel.Enemies.Add(new Tourn_RockGuy(new Vector3(880, 0, 64)));
            TourStage += 1;
            TourTimer = 0;
            // A 0.05 s timer, repeated 30 times, picks a random puppet each time it begins and
            // makes it hop unless it is chrysSword or lily, giving a short burst of cheering.
            tweener.Timer(0.05f, 0).Repeat(30).OnBegin(() =>
            {
                Puppet pup = puppets[Game1.RandomNumber.Next(puppets.Count)];
                if (pup.name != "chrysSword" && pup.name != "lily")
                {
                    pup.jump(8, 0.2f, false, false, false);
                }
            });
        }
        public void SwordGuyWalkOut()
        {
            // FirstChoice is written only while no sword or joust fighter has come out yet.
            if (FirstChoice == 0)
            {
                FirstChoice = 2;
            }
            Game1.CurrentLevel.Enemies.Add(new Tourn_SwordGuy(new Vector3(880, 0, 64)));
            TourStage += 1;
            TourTimer = 0;
        }
        public void JoustGuyWalkOut()
        {
            if (FirstChoice == 0)
            {
                FirstChoice = 1;
            }
            // The jouster spawns at X 864 rather than the 880 used by the other fighters.
            Game1.CurrentLevel.Enemies.Add(new Tourn_JoustGuy(new Vector3(864, 0, 64)));
            TourStage += 1;
            TourTimer = 0;
        }
        public void ChrysWalkOut()
        {
            // Switches the music for Chrys's entrance and sets TourStage straight to 8 instead of
            // adding one, so stage 8's wait follows whichever stage was current.
            Game1.SwitchBGMusic("BT2_Boss_Mini", 0.02f);
            Game1.CurrentLevel.Enemies.Add(new Tourn_Chrys(new Vector3(880, 0, 64)));
            TourStage = 8;
            TourTimer = 0;
        }
        /// <summary>
        /// Starts round 1: stage 2 then waits for the enemy list to empty. The HUD and controls
        /// come back, every enemy's Size.Y is set to 2, and each Tourn_JoustGuy is told to
        /// StartFight.
        /// </summary>
        public void Round1Start()
        {
            TourStage = 2;
            TourTimer = 0;

            Game1.Gui.HideHud = false;
            Game1.player.RemovePlayerControls = false;
            for (int i = 0; i < Game1.CurrentLevel.Enemies.Count; i++)
            {
                Game1.CurrentLevel.Enemies[i].Size.Y = 2;
                if (Game1.CurrentLevel.Enemies[i] is Tourn_JoustGuy)
                {
                    ((Tourn_JoustGuy)Game1.CurrentLevel.Enemies[i]).StartFight();
                }
            }
        }
        /// <summary>
        /// Matches Round1Start except that it enters stage 6.
        /// </summary>
        public void Round2Start()
        {
            TourStage = 6;
            TourTimer = 0;

            Game1.Gui.HideHud = false;
            Game1.player.RemovePlayerControls = false;
            for (int i = 0; i < Game1.CurrentLevel.Enemies.Count; i++)
            {
                Game1.CurrentLevel.Enemies[i].Size.Y = 2;
                if (Game1.CurrentLevel.Enemies[i] is Tourn_JoustGuy)
                {
                    ((Tourn_JoustGuy)Game1.CurrentLevel.Enemies[i]).StartFight();
                }
            }
        }
        /// <summary>
        /// Enters stage 10 and sets Size.Y on every enemy, but calls StartFight on none of them.
        /// </summary>
        public void Round3Start()
        {
            TourStage = 10;
            TourTimer = 0;

            Game1.Gui.HideHud = false;
            Game1.player.RemovePlayerControls = false;
            for (int i = 0; i < Game1.CurrentLevel.Enemies.Count; i++)
            {
                Game1.CurrentLevel.Enemies[i].Size.Y = 2;
            }
        }
        /// <summary>
        /// Turns each Tourn_Chrys enemy into the chrys puppet: the enemy is set not alive, chrys is
        /// thrown to bouceToPosition (its X and Y become the puppet's X and Z), and after 0.3 s
        /// lily takes over from the player.
        /// </summary>
        public void ReplaceWithPuppets(Vector2 bouceToPosition)
        {
            // Moves the camera to (704, 424) for the scene.
            focusCameraOnTarget(new Vector2(704, 424));
            for (int i = 0; i < Game1.CurrentLevel.Enemies.Count; i++)
            {
                if (Game1.CurrentLevel.Enemies[i] is Tourn_Chrys)
                {
                    Game1.CurrentLevel.Enemies[i].Alive = false;
                    //chrys
                    chrys.showShadow = 1;
                    chrys.setPosition(Game1.CurrentLevel.Enemies[i].Position);
                    // Chrys makes a first hop of 48 under a white flash, and six quick rect
                    // particles burst at his position.
                    chrys.jump(48, 0.3f, true, false, false);
                    Game1.fadeController.flashScreen(Color.White, null, 0, 1, 0.05f, true, 1);

                    tweener.Timer(0.01f, 0).Repeat(6).OnBegin(() =>
                    {
                        Game1.Particles.Add(new P_BasicRect(chrys.getPosition(), Game1.GetRandomVelocity(10, 10, 0, 0),
                        ((Game1.RandomNumber.Next(10) > 5) ? new Vector3(2, 0, 2) : new Vector3(4, 0, 4)), Color.White, 1));
                    });

                    // At 0.3 s the player is swapped for lily. Her idle pose copies the player's
                    // facing, so the swap does not visibly turn her.
                    tweener.Timer(0.3f, 0).OnComplete(() =>
                    {
                        removeControlFromPlayer(lily, "idleDown");
                        if (Game1.player.Direction == (int)Enums.Direction.Up)
                        {
                            lily.play("idleUp", "none", "none");
                        }
                        else if (Game1.player.Direction == (int)Enums.Direction.Right)
                        {
                            lily.play("idleRight", "none", "none");
                        }
                        else if (Game1.player.Direction == (int)Enums.Direction.Down)
                        {
                            lily.play("idleDown", "none", "none");
                        }
                        else if (Game1.player.Direction == (int)Enums.Direction.Left)
                        {
                            lily.play("idleLeft", "none", "none");
                        }

                        // A second, smaller hop of 40 lands with dust 0.3 s later, and at 0.5 s
                        // chrysOww starts the dialog chain.
                        chrys.jump(40, 0.3f, true, false, false);
                        tweener.Timer(0.3f, 0).OnComplete(() =>
                        {
                            Game1.makeLandDust(chrys.getPosition(), 1);
                        });

                        tweener.Timer(0.5f, 0).OnComplete(chrysOww);
                    });

                    // The 0.75 s slide to bouceToPosition overlaps both hops. chrys joins puppets
                    // only now, so from here the cheer and shock-wave hops can pick it.
                    tweener.Tween(chrys, new { myX = bouceToPosition.X, myZ = bouceToPosition.Y }, 0.75f);
                    chrys.play("dead", "none", "none");
                    puppets.Add(chrys);
                    Game1.SControl.playSounds(new List<string> { "blank008", "blank008", "blank008" },
                                              new List<int> { 220, 220, 220 });
                }
            }
        }
        /// <summary>
        /// Each step here plays a reaction and queues a line whose callback is the next method:
        /// chrysOww, pleaseWait, areYouOk, qNarratotrs, then runToChrys.
        /// </summary>
        public void chrysOww()
        {
            Game1.SwitchBGMusic("stop", 0.02f);
            chrys.bounce(4.2f, 0.2f, 1);
            Game1.Dialoger.AddLine("Chrys: OWWW! That really hurt!", pleaseWait);
        }
        public void pleaseWait()
        {
            chrys.bounce(4.2f, 0.2f, 1);
            Game1.Dialoger.AddLine("Chrys: Please wait, sis! *sniff*", areYouOk);
        }
        public void areYouOk()
        {
            lily.bounce(4.2f, 0.2f, 1);
            Game1.Dialoger.AddLine("Lily: Oh no, are you hurt?!", qNarratotrs);
        }
        public void qNarratotrs()
        {
            // The first narrator line has no callback; the second, queued right after it, calls
            // runToChrys when it finishes.
            Game1.Narrator.AddLine("Grandpa: Sensing that her brother was hurt, <B>Lily did the honorable thing and stopped her attack.", (int)Globaler.FancyNarratorFonts.Mayor, "", null, 2000);
            Game1.Narrator.AddLine("Grandpa: She did so because even though siblings may fight, deep down they care for each other.", (int)Globaler.FancyNarratorFonts.Mayor, runToChrys);
        }
        public void runToChrys()
        {
            // The tween duration is the X–Z distance between the puppets divided by 240, clamped
            // to 0.2–2 s. For example, 120 units gives 0.5 s, while 600 units gives 2.5 s and is
            // cut to 2.
            float speed = Vector2.Distance(new Vector2(chrys.getPosition().X, chrys.getPosition().Z), new Vector2(lily.getPosition().X, lily.getPosition().Z));
            speed /= 240;
            if (speed > 2)
            {
                speed = 2;
            }
            if (speed < 0.2f)
            {
                speed = 0.2f;
            }
            Console.WriteLine(speed.ToString());
            // Lily's run animation faces chrys by comparing X. She stops 40 units short of him on
            // Z, and lilyKneel runs when she arrives.
            if (chrys.getPosition().X < lily.getPosition().X)
            {
                lily.play("runLeft", "none", "none");
            }
            else
            {
                lily.play("runRight", "none", "none");
            }
            startWalking(5, 0.2f);
            tweener.Tween(lily, new { myX = chrys.getPosition().X, myZ = chrys.getPosition().Z - 40 }, speed).OnComplete(lilyKneel);
        }
        /// <summary>
        /// Lily kneels for 1 s before the narrator line whose callback is chrysGetUp.
        /// </summary>
        public void lilyKneel()
        {
            lily.play("kneel", "none", "none");
            tweener.Timer(1, 0).OnComplete(() =>
            {
                Game1.Narrator.AddLine("Chrys: But then <D>Chrys unleashed his sneak attack on his sister!", (int)Globaler.FancyNarratorFonts.HappyMayor, chrysGetUp);
            });
        }
        /// <summary>
        /// The chrys puppet is hidden and chrysSword takes its place at the same spot. An X above
        /// 700 makes the sword puppet face left for both the jump and the strike; otherwise it
        /// faces right.
        /// </summary>
        public void chrysGetUp()
        {
            Vector3 pos = chrys.getPosition();
            chrys.play("hide", "none", "none");
            chrys.showShadow = 0;
            chrysSword.setPosition(pos);
            chrysSword.showShadow = 1;
            puppets.Add(chrysSword);
            if (chrys.getPosition().X > 700)
            {
                chrys.jump(48, 0.3f, true, false, false);
                chrysSword.play("jumpLeft", "none", "none");
            }
            else
            {
                chrys.jump(48, 0.3f, true, false, false);
                chrysSword.play("jumpRight", "none", "none");
            }

            // At 0.4 s the strike lands: a flash and a sound, lily in her dead pose (flipped when
            // struck from the right), particles, and a 0.6 s tween that knocks her to (704, 508).
            tweener.Timer(0.4f, 0).OnComplete(() =>
            {
                Game1.fadeController.flashScreen(Color.White, null, 0, 1, 0.05f, true, 1);
                lily.play("dead", "none", "none");
                Game1.playSoundCue("blank029");
                lily.jump(32, 0.3f, true, false, false);
                if (chrys.getPosition().X > 700)
                {
                    chrysSword.play("cut2Left", "none", "none");
                    lily.Se = SpriteEffects.FlipHorizontally;
                }
                else
                {
                    chrysSword.play("cut2Right", "none", "none");
                }
                lily.jump(48, 0.3f, true, false, false);
                tweener.Timer(0.3f, 0).OnComplete(() =>
                    {
                        Game1.makeLandDust(lily.getPosition(), 1);
                    });
                tweener.Timer(0.01f, 0).Repeat(6).OnBegin(() =>
                {
                    Game1.Particles.Add(new P_BasicRect(lily.getPosition(), Game1.GetRandomVelocity(10, 10, 0, 0),
                    ((Game1.RandomNumber.Next(10) > 5) ? new Vector3(2, 0, 2) : new Vector3(4, 0, 4)), Color.White, 1));
                });
                Game1.SControl.playSounds(new List<string> { "blank008", "blank008", "blank008" },
                                              new List<int> { 220, 220, 220 });
                // A small hop of 24 follows 0.3 s later, and 0.5 s after that the camera shakes
                // and yellLily runs.
                tweener.Timer(0.3f, 0).OnComplete(() =>
                    {
                        lily.jump(24, 0.3f, true, false, false);
                        tweener.Timer(0.5f, 0).OnComplete(() =>
                            {
                                Game1.Camera.Shake(20, 0.98f);
                                yellLily();
                            });
                    });

                tweener.Tween(lily, new { myX = 704, myZ = 508 }, 0.6f);
            });
        }
        /// <summary>
        /// Two narrator lines; only the second has a callback, focusOnMayor.
        /// </summary>
        public void yellLily()
        {
            Game1.Narrator.AddLine("Lily: Nooooo! You cheater! That's not fair, Grandpa!", (int)Globaler.FancyNarratorFonts.LilyText, "", null, 2000);
            Game1.Narrator.AddLine("Chrys: The crowd cheered for <D>Chrys, the tournament champion!", (int)Globaler.FancyNarratorFonts.HappyMayor, focusOnMayor);
        }
        /// <summary>
        /// Pans the camera to (704, 390) and calls chrysCheer when the pan completes, while
        /// chrysSword runs toward lily along Z only.
        /// </summary>
        public void focusOnMayor()
        {
            focusCameraOnTarget(new Vector2(704, 390), 1, chrysCheer);

            if (chrys.getPosition().X > 700)
            {
                chrysSword.play("runLeft", "none", "none");
            }
            else
            {
                chrysSword.play("runRight", "none", "none");
            }
            // The run time is the Z gap divided by 200, capped at 2 s; below 0.2 s the puppet
            // idles without a tween. A gap of 30 gives 0.15 s and no run, while a gap of 100 gives
            // 0.5 s.
            float speed = lily.getPosition().Z - chrysSword.getPosition().Z;
            if (speed < 0)
            {
                speed *= -1;
            }
            speed /= 200;
            if (speed > 2)
            {
                speed = 2;
            }
            if (speed < 0.2f)
            {
                // The flip is saved around play and put back, so the idle pose keeps the facing
                // chosen above.
                SpriteEffects se2 = chrysSword.Se;
                chrysSword.play("idleDown", "none", "none");
                chrysSword.Se = se2;
            }
            else
            {
                tweener.Tween(chrysSword, new { myZ = lily.getPosition().Z }, speed).OnComplete(() =>
                {
                    SpriteEffects se2 = chrysSword.Se;
                    chrysSword.play("idleDown", "none", "none");
                    chrysSword.Se = se2;
                });
            }
        }
        /// <summary>
        /// Sixty repeats of a 0.05 s timer make random puppets hop, except chrysSword and lily. The
        /// two lists passed to playSounds pair one number with each cue by index.
        /// </summary>
        public void chrysCheer()
        {
            tweener.Timer(0.05f, 0).Repeat(60).OnBegin(() =>
                {
                    Puppet pup = puppets[Game1.RandomNumber.Next(puppets.Count)];
                    if (pup.name != "chrysSword" && pup.name != "lily")
                    {
                        pup.jump(8, 0.2f, false, false, false);
                    }
                });
            Game1.SControl.playSounds(new List<string> { "blank071", "blank071", "blank071" },
                                              new List<int> { 0, 400, 450 });
            // When the mayor's line finishes, it leads to goNarrs.
            Game1.Dialoger.AddLine("Mayor: Three cheers for <D>Chrys, the tournament champion!", goNarrs);
        }
        /// <summary>
        /// Six narrator lines run in order, and only the last sets a callback, getUpLily.
        /// </summary>
        public void goNarrs()
        {
            Game1.Narrator.AddLine("Lily: You're such a brat, <D>Chrys!", (int)Globaler.FancyNarratorFonts.LilyText, "", null, 2000);
            Game1.Narrator.AddLine("Grandpa: Now, kids!", (int)Globaler.FancyNarratorFonts.Mayor, "", null, 2000);
            Game1.Narrator.AddLine("Chrys: Hey, it's just a story... where I'm the champion! Nah nah!", (int)Globaler.FancyNarratorFonts.HappyMayor, "", null, 2000);
            Game1.Narrator.AddLine("Lily: Grrrr! I wish...", (int)Globaler.FancyNarratorFonts.LilyText, "", null, 2000);
            Game1.Narrator.AddLine("Lily: I WISH THE <A>MINOTAUR <A>KING WOULD COME TO TAKE YOU AWAY!", (int)Globaler.FancyNarratorFonts.LilySaddText, "", null, 2000);
            Game1.Narrator.AddLine("Grandpa: *gasp!*", (int)Globaler.FancyNarratorFonts.Mayor, getUpLily);
        }
        /// <summary>
        /// The music stops and lily hops up, settling to idle at 0.3 s. At 0.5 s a dark blue light
        /// flash lasting 5 starts, and lily's two lines play, the second calling goGoblinKing.
        /// </summary>
        public void getUpLily()
        {
            Game1.SwitchBGMusic("stop", 0.75f);
            lily.play("jump", "none", "none");
            lily.jump(48, 0.3f, true, false, false);
            tweener.Timer(0.3f, 0).OnComplete(() =>
            {
                lily.play("idleDown", "none", "none");
            });
            tweener.Timer(0.5f, 0).OnComplete(() =>
            {
                lily.bounce(4.2f, 0.2f, 1);
                Game1.fadeController.flashScreen_Lights(Color.DarkBlue, null, 0, 1, 5, false, 1);
                Game1.Dialoger.AddLine("Lily: Oh <A>Minotaur <A>King, oh <A>Minotaur <A>King, wherever you may be!", "", null, "");
                Game1.Dialoger.AddLine("Lily: I wish you'd take my brother far away from me!", goGoblinKing);
            });
        }
        /// <summary>
        /// Creates the orb at (796, 85, 380) and bobs its Y between 85 and 100 in 1.5 s legs.
        /// Reflect with Repeat(-1) keeps it going until startCast cancels the tweener.
        /// </summary>
        public void goOrb()
        {
            orb = new Puppet("goblinOrb", new Vector3(796, 85, 380));
            orb.play("glow", "none", "none");
            puppets.Add(orb);
            orb.showShadow = 3;
            puppetList.Add(orb); 
            tweener.Tween(orb, new { myY = 100 }, 1.5f).Reflect().Repeat(-1);
        }
        public void goGoblinKing()
        {
            // Completes whatever the fade controller's tweener is still running before the new
            // flashes start.
            Game1.fadeController.tweener.CancelAndComplete();
            // Two 0.5 s pulses, each made of a black flash, a shake, a sound and a blue light
            // flash.
            tweener.Timer(0.5f, 0).Repeat(2).OnBegin(() =>
                {
                    Game1.fadeController.flashScreen(Color.Black, null, 0, 1, 0.25f, true, 1);
                    Game1.Camera.Shake(20, 0.98f);
                    Game1.playSoundCue("blank018");
                    Game1.fadeController.flashScreen_Lights(Color.Blue, null, 0, 1, 0.5f, true, 1);
                });
            // At 1.2 s the chrys sword puppet is hidden and both chrys shadows are removed.
            tweener.Timer(1.2f, 0).OnComplete(() =>
            {
                chrysSword.play("hide", "none", "none");
                chrysSword.showShadow = 0;
                chrys.showShadow = 0;
            });
           

            // At 2.5 s the king appears at (704, 0, 353) with music and effects. goOrb has to run
            // here because kingSpeak and later steps read orb's position.
            tweener.Timer(2.5f,0).OnComplete(() =>
            {
               
                puppets.Add(goblinKing);
                goblinKing.showShadow = 2;
                Game1.playSoundCue("blank018");
                Game1.SwitchBGMusic("BT2_MinotaurTheme", 0.01f);
                goblinKing.play("idleDown", "none", "none");
                goblinKing.setPosition(new Vector3(704, 0, 353));
                goOrb();
                Game1.Particles.Add(new SpinParticleControl(goblinKing.getPosition(), 0, 0.3f, 2, 10,
                    100, 25));
                Game1.Camera.Shake(20, 0.98f);
                Game1.playSoundCue("blank094");
                tweener.Timer(0.25f, 0).OnComplete(() =>
                    {
                        Game1.playSoundCue("blank202");
                    });
                Game1.fadeController.flashScreen_Lights(Color.Blue, null, 0, 1, 0.5f, true, 1);
                Game1.fadeController.flashScreen(Color.White, null, 0, 1, 0.05f, true, 1);

                // The light orb and particle bursts are centred on the king's X and Z, and the
                // four smoke puffs are spread around and above him.
                LightOrb lo = new LightOrb(new Vector3(goblinKing.myX, 0, goblinKing.myZ));
                Game1.makeParticleExplosion(new Vector3(goblinKing.myX, 0, goblinKing.myZ),
                    Color.Black, 111, 20);
                Game1.makeParticleExplosion_Circle(new Vector3(goblinKing.myX, 0, goblinKing.myZ),
                    Color.Black, 111, 15);
                lo.scaleThis(50, 1.5f, true, (int)Enums.Easing.CircIn, 0);
                Game1.Particles.Add(lo);
                Game1.Particles.Add(new BlackSmokeA(new Vector3(goblinKing.myX, -20, goblinKing.myZ + 5), 4, false));
                Game1.Particles.Add(new BlackSmokeA(new Vector3(goblinKing.myX, 60, goblinKing.myZ + 5), 4, false));
                Game1.Particles.Add(new BlackSmokeA(new Vector3(goblinKing.myX + 50, 30, goblinKing.myZ + 5), 4, false));
                Game1.Particles.Add(new BlackSmokeA(new Vector3(goblinKing.myX - 50, 30, goblinKing.myZ + 5), 4, false));
                // 0.9 s after the entrance, every puppet except the king hops, hidden ones
                // included; 0.25 s later kingSpeak continues the chain.
                tweener.Timer(0.9f, 0).OnComplete(() =>
                {
                    for (int i = 0; i < puppets.Count; i++)
                    {
                        if (puppets[i].name != "goblinKing")
                        {
                            puppets[i].jump(32, 0.3f, true, false, false);
                        }
                    }
                    tweener.Timer(0.25f, 0).OnComplete(() =>
                        {
                            kingSpeak();
                        });
                });
                createShockWave(new Vector3(goblinKing.myX, 0, goblinKing.myZ + 64), 0, 20, 0);
            });
        }
        /// <summary>
        /// King and orb each move 30 forward on Z, the orb 0.2 s later, and kingLaugh follows the
        /// king's tween. Along with youKnowWhere's +30 and backUp's -60, the pair ends where it
        /// began: king Z 353 → 383 → 413 → 353, orb 380 → 410 → 440 → 380.
        /// </summary>
        public void kingSpeak()
        {
            goblinKing.bounce(4.2f, 0.2f, 1);
            Vector3 pos = goblinKing.getPosition();
            Vector3 orbPos = orb.getPosition();
            tweener.Tween(goblinKing, new { myZ = pos.Z + 30 }, 0.5f).OnComplete(kingLaugh);
            tweener.Tween(orb, new { myZ = orbPos.Z + 30 }, 0.5f, 0.2f);
        }
        /// <summary>
        /// From here each step queues a dialog line whose callback is the next method, running
        /// through lilyTalk to goblinLaugh.
        /// </summary>
        public void kingLaugh()
        {
            Game1.playSoundCue("blank198");
            goblinKing.play("laugh", "none", "none");
            Game1.Camera.Shake(5, 0.98f);
            Game1.Dialoger.AddLine("Minotaur King: Ahaha!", lilyTalk);
        }
        public void lilyTalk()
        {
            lily.jump(32, 0.3f, true, false, false);
            goblinKing.play("idleDown", "none", "none");
            lily.play("footStomp", "none", "none");
            Game1.Dialoger.AddLine("Lily: You're him, aren't you? You're the... <A>Minotaur <A>King!", kingWheresInvite);
        }
        public void kingWheresInvite()
        {
            goblinKing.play("point", "none", "none");
            goblinKing.bounce(4.2f, 0.2f, 1);
            lily.play("idleUp", "none", "none");
            Game1.playSoundCue("blank199");
            Game1.Dialoger.AddLine("Minotaur King: I am. I should thank you for inviting the guest of honor.", myFestival);
        }
        public void myFestival()
        {
            goblinKing.play("talk1", "none", "none");
            Game1.Dialoger.AddLine("Minotaur King: This is the <A>Minotaur <A>Moon <A>Festival, after all!", lilyWheresBro);
        }
        public void lilyWheresBro()
        {
            lily.jump(32, 0.3f, true, false, false);
            goblinKing.play("idleDown", "none", "none");
            Game1.SControl.playSounds(new List<string> { "blank008"}, new List<int> { 220 });
            Game1.Dialoger.AddLine("Lily: Where'd you take my brother?!", youKnowWhere);
        }
        public void youKnowWhere()
        {
            // A jump plus a 0.3 s slide 30 forward on Z, landing with sound, dust and a shake; the
            // orb follows over 0.5 s after a 0.2 s delay.
            goblinKing.jump(32, 0.3f, true, false, false);
            Vector3 pos = goblinKing.getPosition();
            Vector3 orbPos = orb.getPosition();
            tweener.Tween(goblinKing, new { myZ = pos.Z + 30 }, 0.3f).OnComplete(() =>
                {
                    Game1.playSoundCue("land");
                    Game1.makeLandDust(goblinKing.getPosition(), 1);
                    Game1.Camera.Shake(10, 0.98f);
                });
            tweener.Tween(orb, new { myZ = orbPos.Z + 30 }, 0.5f, 0.2f);
            goblinKing.play("point", "none", "none");
            Game1.playSoundCue("blank202");
            Game1.Dialoger.AddLine("Minotaur King: You know very well where he is. Far away, just as you wished!", lilyPlease);
        }
        public void lilyPlease()
        {
            lily.jump(32, 0.3f, false, false, false);
            Game1.SControl.playSounds(new List<string> { "blank008", "blank008", "blank008", "blank008" },
                                              new List<int> { 220, 220, 220, 220 });
            Game1.Dialoger.AddLine("Lily: B - but I didn't mean it! Please bring him back!", forgetChrys);
        }
        public void forgetChrys()
        {
            goblinKing.bounce(4.2f, 0.2f, 1);
            goblinKing.play("talk2", "none", "none");
            Game1.Dialoger.AddLine("Minotaur King: What's said is said, so forget your brother, take your sword, and go play.", backUp);
        }
        /// <summary>
        /// The king steps back 60 over 1 s, and the orb follows after a 1 s delay.
        /// </summary>
        public void backUp()
        {
            goblinKing.bounce(4.2f, 0.2f, 1);
            goblinKing.play("point", "none", "none");
            Vector3 pos = goblinKing.getPosition();
            Vector3 orbPos = orb.getPosition();
            tweener.Tween(orb, new { myZ = orbPos.Z - 60 }, 0.5f, 1);
            tweener.Tween(goblinKing, new { myZ = pos.Z - 60 }, 1f);
            Game1.playSoundCue("blank198");
            Game1.Dialoger.AddLine("Minotaur King: Farewell, <M>Blossomdale! Enjoy your festival...while you still can! Ahaha!", lilyGiveBackBro);
        }
        /// <summary>
        /// Lily is hidden and lilySword takes her place at her current spot. The hidden lily puppet
        /// moves to X 704, 64 back on Z, while the sword puppet stays.
        /// </summary>
        public void lilyGiveBackBro()
        {
            lily.play("hide", "none", "none");
            lily.showShadow = 0;
            puppets.Add(lilySword);
            lilySword.setPosition(lily.getPosition());
            lilySword.jump(32, 0.3f, true, false, false);
            lilySword.play("swordCutUp", "none", "none");
            goblinKing.play("idleDown", "none", "none");
            Vector3 pos = lily.getPosition();
            tweener.Tween(lily, new { myX = 704, myZ = pos.Z - 64 }, 0.6f);
            Game1.SControl.playSounds(new List<string> { "blank008", "blank008", "blank008" },
                                              new List<int> { 220, 220, 220 });
            Game1.Dialoger.AddLine("Lily: Give me back my brother... NOW!", goblinLaugh);
        }
        /// <summary>
        /// After 1.5 s of laughing, startCast runs.
        /// </summary>
        public void goblinLaugh()
        {
            goblinKing.play("laugh", "none", "none");
            Game1.playSoundCue("blank200");
            tweener.Timer(1.5f, 0).OnComplete(startCast);
        }
        /// <summary>
        /// CancelAndComplete ends every tween still running on this cutscene's tweener, including
        /// the orb's endless bob, so the orb's new path starts without it.
        /// </summary>
        public void startCast()
        {
            goblinKing.play("cast1", "none", "none");
            Vector3 pos = orb.getPosition();
            tweener.CancelAndComplete();
            Game1.playSoundCue("charge_up_2");
            // The orb rises to Y 160 over the king in 0.5 s and flashes. After a 0.5 s delay it
            // dives with BackIn easing for 0.3 s to lilySword at Y 80, and blastLily runs when it
            // arrives.
            tweener.Tween(orb, new { myZ = pos.Z + 10, myX = goblinKing.getPosition().X, myY = 160 }, 0.5f).OnComplete(() =>
            {
                Game1.fadeController.flashScreen(Color.White, null, 0, 1, 0.06f, true, 1);
                Game1.makeLightOrb(orb.getPosition(), 0, 0.5f, 0, 30);

                tweener.Timer(0.6f, 0).OnComplete(() =>
                    {
                        Game1.playSoundCue("blank093");
                    });

                tweener.Tween(orb, new { myZ = lilySword.getPosition().Z, myX = lilySword.getPosition().X, myY = 80 }, 0.3f, 0.5f).Ease(Ease.BackIn).OnComplete(() =>
                {
                    blastLily();
                });
            });
        }
        /// <summary>
        /// On impact the orb and lilySword are hidden, lily reappears in her dead pose, and she is
        /// thrown to X 704, 180 further on Z at ground level over 0.6 s, after which vanishKing
        /// runs.
        /// </summary>
        public void blastLily()
        {
            goblinKing.play("idleDown", "none", "none");
            orb.bounce(8, 0.2f, 1);

            Game1.playSoundCue("blank094");
            Game1.fadeController.flashScreen_Lights(Color.Blue, null, 0, 1, 0.5f, true, 1);
            Game1.fadeController.flashScreen(Color.White, null, 0, 1, 0.05f, true, 1);

            Game1.makeParticleExplosion(new Vector3(orb.myX, orb.myY, orb.myZ),
                   Color.White, 111, 15);
            Game1.makeParticleExplosion_Circle(new Vector3(orb.myX, 0, orb.myZ),
                Color.White, 111, 11);

            lily.play("dead", "none", "none");
            lily.jump(48, 0.3f, true, false, false);
            lilySword.play("hide", "none", "none");
            lilySword.showShadow = 0;
            lily.showShadow = 1;

            orb.play("hide", "none", "none");
            orb.showShadow = 0;

            Game1.Camera.Shake(20, 0.98f);
            Game1.playSoundCue("blank029");
            Game1.makeLightOrb(orb.getPosition(), 15, 1, 0, 4);

            tweener.Timer(0.01f, 0).Repeat(6).OnBegin(() =>
            {
                Game1.Particles.Add(new P_BasicRect(lily.getPosition(), Game1.GetRandomVelocity(10, 10, 0, 0),
                ((Game1.RandomNumber.Next(10) > 5) ? new Vector3(2, 0, 2) : new Vector3(4, 0, 4)), Color.White, 1));
            });
            Vector3 pos = lily.getPosition();
            tweener.Tween(lily, new { myX = 704, myZ = pos.Z + 180, myY = 0 }, 0.6f).OnComplete(vanishKing);
        }
        /// <summary>
        /// The king laughs after 0.5 s; 0.4 s later he leaves in the same kind of burst as his
        /// entrance, fades to alpha 0 over 0.5 s, the music stops, and a black flash lasting 3
        /// calls fadeOut.
        /// </summary>
        public void vanishKing()
        {
            tweener.Timer(0.5f, 0).OnComplete(() =>
            {
                goblinKing.play("laugh", "none", "none");

                tweener.Timer(0.4f, 0).OnComplete(() =>
                    {
                        Game1.Camera.Shake(20, 0.98f);
                        Game1.playSoundCue("blank094");
                        Game1.playSoundCue("blank018");
                        Game1.playSoundCue("blank198");
                        Game1.fadeController.flashScreen_Lights(Color.Blue, null, 0, 1, 0.5f, true, 1);
                        Game1.fadeController.flashScreen(Color.White, null, 0, 1, 0.05f, true, 1);

                        LightOrb lo = new LightOrb(new Vector3(goblinKing.myX, 0, goblinKing.myZ));
                        Game1.makeParticleExplosion(new Vector3(goblinKing.myX, 0, goblinKing.myZ),
                            Color.Black, 311, 15);
                        Game1.makeParticleExplosion_Circle(new Vector3(goblinKing.myX, 0, goblinKing.myZ),
                            Color.Black, 111, 11);
                        lo.scaleThis(50, 1.5f, true, (int)Enums.Easing.CircIn, 0);
                        Game1.Particles.Add(lo);
                        Game1.Particles.Add(new SpinParticleControl(goblinKing.getPosition(), 0, 0.3f, 2, 10,
                            100, 25));
                        for (int i = 0; i < puppets.Count; i++)
                        {
                            if (puppets[i].name != "goblinKing")
                            {
                                puppets[i].jump(32, 0.3f, true, false, false);
                            }
                        }
                        createShockWave(new Vector3(goblinKing.myX, 0, goblinKing.myZ + 64), 0, 20, 0);

                        tweener.Tween(goblinKing, new { Alpha = 0 }, 0.5f);
                        goblinKing.showShadow = 0;
                        Game1.SwitchBGMusic("stop", 0.005f);
                        // This flashScreen call passes fadeOut as its callback, while every other
                        // flashScreen call in this class passes null.
                        Game1.fadeController.flashScreen(Color.Black, fadeOut, 0, 1, 3, false, 0);
                    });
            });
        }
        /// <summary>
        /// Two seconds after the black flash, the main quest objective is set and Game1's fade
        /// fields request a fade-to-black transition to blossom-lilyHouse.tmx.
        /// </summary>
        public void fadeOut()
        {
            tweener.Timer(2f, 0).OnComplete(() =>
                {
                    Game1.Globals.MainQuestObjective = Globaler.MainGameObjective.intro_wakeUpLilyAgain;
                    Game1.FadeOut = true;
                    Game1.TransitionType = Game1.Transitions.FadeBlack;
                    Game1.FadeNewLevelName = "blossom-lilyHouse.tmx";
                });
        }
    }
}
