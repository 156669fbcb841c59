/*
 * Drives the town invasion event as a chain of timers and callbacks. Init places the mayor and
 * grandma puppets, hides one animated tile and, after a second, pans to the mayor. His lines end
 * with him running and the tile reappearing before control returns to the player. Update waits for
 * the enemy list to empty while blossomInvasionState is 0, then starts goGrandma. That leads
 * through dialogue, the rain spell and narration to loadMap, which sets the state to 1 and fades
 * to the overworld.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;


namespace BlossomTales2
{
    public class CS_BlossomInvasion : CutScene
    {
        private Puppet mayor;
        private Puppet grandma;

        /// <summary>
        /// Set once the enemies are cleared so that Update schedules goGrandma only one time.
        /// </summary>
        public bool hasCompleted = false;

        public CS_BlossomInvasion()
        {
            Init();
        }

        public override void Init()
        {
            // The mayor starts at (2020, 784) and grandma at (480, 1880).
            mayor = new Puppet("npc8", new Vector3(2020, 0, (24 * 32) + 16));
            grandma = new Puppet("npc7", new Vector3(15 * 32, 0, (58 * 32) + 24));

            mayor.play("idleDown", "none", "none");

            grandma.play("idleDown", "none", "none");

            puppets.Add(mayor);
            puppetList.Add(mayor);

            puppets.Add(grandma);
            puppetList.Add(grandma);

            foreach (AnimTile AT in Game1.CurrentLevel.Animations)
            {
                // Matches the tile at exactly X 1988, Y 640. It is hidden here and shown again at
                // the end of runMayor.
                if (AT.position.X == (64 * 31) + 4 && AT.position.Y == (20 * 32))
                {
                    AT.opacity = 0;
                }
            }

            tweener.Timer(1, 0).OnComplete(delegate 
            {
                focusCameraOnTarget(new Vector2(mayor.getPosition().X, mayor.getPosition().Z), 2, goMayor);
                // Controls are removed inside the one-second delay, together with the camera pan.
                Game1.player.RemovePlayerControls = true;
            });

        }

        public void goMayor()
        {
            // Plays the same cue four times, with 220 given for each entry of the second list.
            Game1.SControl.playSounds(new List<string>() { "blank008", "blank008", "blank008", "blank008" }, new List<int>() { 220, 220, 220, 220 }, false);

            Game1.Dialoger.AddLine("Mayor: The <A>Minotaur <A>King has sent his soldiers to destroy our town!");
            Game1.Dialoger.AddLine("Mayor: Save us, <B>Lily!", runMayor);
        }

        public void runMayor()
        {
            // Moves the mayor to (2016, 668) in half a second; 64 * 31.5 is 2016 and 20 * 32 + 28
            // is 668.
            tweener.Tween(mayor, new
            {
                myX = (int)(64 * 31.5f),
                myZ = 20 * 32 + 28
            }, 0.5f, 0).OnComplete(delegate 
            {
                Game1.playSoundCue("unlock");

                foreach (AnimTile AT in Game1.CurrentLevel.Animations)
                {
                    if (AT.position.X == (64 * 31) + 4 && AT.position.Y == (20 * 32))
                    {
                        AT.opacity = 1;
                    }
                }

                tweener.Timer(0.25f, 0).OnComplete(goPlayer);

            });

        }

        public void goPlayer()
        {
            // Hands the camera and controls back and zeroes the camera offset so play resumes from
            // the player's own view.
            focusCam = false;
            Game1.player.RemovePlayerControls = false;
            Game1.Gui.HideHud = false;
            Game1.player.HasMoved = false;

            Game1.player.CamOffset = new Vector2(0);
            
        }

        public void goGrandma()
        {
            // The camera targets (640, 1940) with a null callback, so the two-second timer below
            // drives the rest of the sequence.
            focusCameraOnTarget(new Vector2(640, (60 * 32) + 20), 2, null);
            Game1.Gui.HideHud = true;
            Game1.player.RemovePlayerControls = true;

            Game1.SwitchBGMusic("stop", 0.02f, 1);

            tweener.Timer(2, 0).OnComplete(delegate 
            {

                Game1.playSoundCue("unlock");

                foreach (AnimTile AT in Game1.CurrentLevel.Animations)
                {
                    // Hides the tile at X 452, Y 1860, then tweens grandma to (480, 1976).
                    if (AT.position.X == (15 * 32) - 28 && AT.position.Y == (58 * 32) + 4)
                    {
                        AT.opacity = 0;
                    }
                }

                tweener.Tween(grandma, new
                {
                    myX = 480, 
                    myZ = 1976,
                }, 0.5f, 0).OnComplete(delegate 
                {
                    Game1.Dialoger.AddLine("Grandma: *yawn* What's all this racket?!", goodness);
                    grandma.bounce(4.2f, 0.2f, 1);
                });

            });
        }

        public void goodness()
        {
            Game1.Dialoger.AddLine("Grandma: Oh no! Oh my! Fire!!!", goNarrs);
        }

        public void goNarrs()
        {
            Game1.Narrator.AddLine("Grandpa: <B>Lily's Grandma said a few soft words... then rain began to fall!", 12, spellTime);
        }

        public void spellTime()
        {

            grandma.play("runDown", "none", "none");
            grandma.jump(40, 0.3f, true, false, false);

            // The spell effects spawn at grandma's position, and Show_Rain is set to 2 at once.
            Game1.makeParticleExplosion(grandma.getPosition(), Color.White, 20, 10, 0.5f);
            Game1.makeRadialLight(grandma.getPosition(), Color.White, 8, 1, 0, 0.1f);
            Game1.makeLightOrb(grandma.getPosition(), 25, 1, 0, 0);

            Game1.Show_Rain = 2;

            // rainLevel is captured by the timer callbacks below, so they all share and change
            // this one counter.
            int rainLevel = 1;

            Game1.playSoundCue("blank148");

            tweener.Timer(1, 0).OnComplete(delegate 
            {

                //make rain clearer
                tweener.Timer(0.5f, 0).Repeat(9).OnBegin(delegate 
                {
                    foreach (LevelObject LO in Game1.CurrentLevel.LevelObjects)
                    {
                        // Every half second, each Emitor with a positive Velocity.Y has it lowered
                        // by 1 until it is no longer positive.
                        if (LO is Emitor && LO.Velocity.Y > 0)
                        {
                            LO.Velocity.Y -= 1;
                        }
                    }
                });

                tweener.Timer(1, 0).Repeat(2).OnBegin(delegate 
                {
                    Game1.playSoundCue("blank154");
                    // Each pass writes the current rainLevel to Show_Rain and then raises it, so
                    // the first pass sets rain to 1 and the next to 2.
                    Game1.Show_Rain = rainLevel;
                    rainLevel += 1;
                }).OnComplete(delegate 
                {
                    grandma.play("idleDown", "none", "none");

                    // The countdown lowers rainLevel and Show_Rain on each pass. It dims
                    // Darkness_Alpha by 0.05 only while that value is above 0.30, then calls
                    // fadeOut.
                    tweener.Timer(1, 0).Repeat(3).OnBegin(delegate { rainLevel -= 1; Game1.Show_Rain = rainLevel; if (Game1.Darkness_Alpha > 0.30) { Game1.Darkness_Alpha -= 0.05f; } }).OnComplete(fadeOut);
                });

            });

        }

        public void fadeOut()
        {
            // The black flash ends in goNarrs1, which starts the closing narration.
            Game1.fadeController.flashScreen(Color.Black, goNarrs1, 0, 1, 1, false, 1);
        }

        public void goNarrs1()
        {
            Game1.Narrator.AddLine("Chrys: Hold up! So Grandma can use magic?!", -1, "", null, 2000);
            Game1.Narrator.AddLine("Lily: She's got a few tricks up her sleeve!", -1, "", null, 2000);
            Game1.Narrator.AddLine("Grandpa: Ho ho! She does indeed!", 12, loadMap);
        }

        public void loadMap()
        {
            // Setting blossomInvasionState to 1 also stops Update from starting the grandma
            // sequence again.
            Game1.Globals.blossomInvasionState = 1;

            Game1.FadeOut = true;
            Game1.TransitionType = Game1.Transitions.FadeBlack;
            Game1.FadeAlpha = 255;
            Game1.FadeNewDoorNumber = 1;
            Game1.FadeNewLevelName = "overworld-20x20.tmx";
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // All three conditions must hold: hasCompleted blocks a repeat within this scene, and
            // the state check blocks a finished invasion from replaying.
            if (Game1.CurrentLevel.Enemies.Count == 0 && !this.hasCompleted && Game1.Globals.blossomInvasionState == 0)
            {
                hasCompleted = true;

                tweener.Timer(0.5f, 0).OnComplete(goGrandma);
            }

        }

    }
}
