/*
 * Runs the UFO abduction cutscene across two levels, using Game1.Globals.ufoState as the shared
 * stage marker that Init reads each time the cutscene is built. On the jungle level, goUfo starts
 * a narrated chain (goLight, then lift) that lifts Lily into the beam and, through
 * loadUfoInterior, sets state 1 and loads ufo.tmx. There Init spawns the space enemies and lowers
 * Lily, and a dialogue chain flips the enemies between two sprite rows before a choice prompt.
 * Update waits for the enemy list to empty; giveEnergyPiece and getEnergy then award the crystal,
 * and returnToBlossom sets state 2 and loads the jungle, where Init advances to state 3 and lowers
 * Lily outside.
 */
using Cameras;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace BlossomTales2
{
    /// <summary>
    /// Most steps run as callbacks of narrator lines, timers or tweens, so methods hand control on
    /// to the next step rather than returning results.
    /// </summary>
    public class CS_UFO : CutScene
    {
        /// <summary>
        /// Puppet drawn in place of the player while the player is hidden; lowerLilyOutside,
        /// lowerLilyInShip and lift each create a new one.
        /// </summary>
        Puppet lily;
        /// <summary>
        /// Set by hideLights from the level's light list; both lights start at opacity 0 and are
        /// tweened to 255 when the beam appears.
        /// </summary>
        Light groundLight;
        Light beamLight;

        /// <summary>
        /// Makes Update start the reward sequence once, not on every later frame that still finds
        /// the enemy list empty.
        /// </summary>
        public bool hasCompleted = false;

        public string choice = "Space Chickens";

        public CS_UFO()
        {
            Init();
        }

        public override void Init()
        {

            if (Game1.CurrentLevel.Name == "jungles-25x19.tmx")
            {
                if (Game1.Globals.ufoState==0)
                {
                    hideLights();
                }
                else if (Game1.Globals.ufoState == 2)
                {
                    // Advancing to 3 before the landing means a later Init on this level takes the
                    // else branch and only hides the lights, so the landing plays once.
                    Game1.Globals.ufoState = 3;
                    hideLights();
                    lowerLilyOutside();
                }
                else
                {
                    hideLights();
                }
            }
            else
            {
                // loadUfoInterior sets state 1 just before ufo.tmx loads; entering this branch in
                // any other state sends the player straight back through returnToBlossom.
                if (Game1.Globals.ufoState == 1)
                {
                    Game1.SwitchBGMusic("BT2_Graveyard", 0.02f, 1f);
                    lowerLilyInShip();
                    
                }
                else
                {
                    returnToBlossom();
                }
            }
            
            base.Init();
        }

        public void lowerLilyOutside()
        {
           
            focusCameraOnTarget(new Vector2 (1433, 432), 0f, null);
            Game1.Gui.HideHud = true;
            Game1.Gui.HudOpacity = 0;
            // Player is frozen and hidden while the puppet plays the descent; the landing callback
            // below restores both.
            Game1.player.RemovePlayerControls = true;
            Game1.player.StopDrawing = Game1.player.StopDrawing = true;

            Game1.Camera.Shake(12, 0.95f);
            Game1.fadeController.flashScreen_Lights(Color.White, null, 0f, 0.8f, .4f);
            // Beam and ground glow fade in together over 0.75 s; hideLights has to have filled
            // both fields before this runs.
            tweener.Tween(beamLight, new { opacity = 255 }, 0.75f, 0);
            tweener.Tween(groundLight, new { opacity = 255 }, 0.75f, 0);
            Game1.makeRadialLight(new Vector3(1440, 0, 0),Color.White, 60, 1f, 0f, 0.1f);
            Game1.playSoundCue("blank181");

            // Lily appears 1.5 s after the flash, once the beam has fully faded in.
            tweener.Timer(1.5f, 0).OnComplete(() =>
            {

                lily = new Puppet("lily", new Vector3(1444, 0, 480));
                lily.showShadow = 1;
                lily.play("idleDown", "none", "none");
                puppetList.Add(lily);
                puppets.Add(lily);
                Game1.player.StopDrawing = Game1.player.StopDrawing = true;
                lily.play("raise", "none", "none");

                // Starting 350 units up and tweening myY to 0 over 2.5 s brings her down onto the
                // beam spot at (1444, 0, 480).
                lily.myY = 350f;
                Game1.playSoundCue("blank126");
                // The callback spawns one particle on each of its 70 repeats; Next(10) > 4 holds
                // for 5 of its 10 values, so about half are dust and half are glowing, drifting
                // particles around Lily.
                tweener.Timer(0.01f, 0).OnBegin(delegate ()
                {

                    if (Game1.RandomNumber.Next(10) > 4)
                    {

                        Game1.Particles.Add(new P_Dust(lily.getPosition() + new Vector3(Game1.RandomNumber.Next(-28, 28), Game1.RandomNumber.Next(52), Game1.RandomNumber.Next(-24, 24)), new Vector3(Game1.RandomFloat(-100, 100, 100f), Game1.RandomFloat(10, 200, 100f), Game1.RandomFloat(-100, 100, 100f)), new Vector3(1, 0, 1), new Color(255, 255, 255), 1, 0));
                    }
                    else
                    {

                        P_RobParticle robParticle = new P_RobParticle(lily.getPosition() + new Vector3(Game1.RandomNumber.Next(-24, 24), Game1.RandomNumber.Next(48), Game1.RandomNumber.Next(-4, 20)), new Vector3(4, 0, 1), new Color(255, 255, 255), Game1.RandomFloat(40, 60, 10f), Game1.RandomFloat(70, 80, 10f), Game1.RandomFloat(10, 40, 100f), "Default", new Vector3());
                        robParticle.sineX();
                        robParticle.glow = true;
                        robParticle.scaleWobble();
                        robParticle.Alpha = 1f;
                        robParticle.fadeOut(1, 0);
                        robParticle.Velocity.Y = Game1.RandomFloat(10, 30, 10f);
                        Game1.Particles.Add(robParticle);
                    }

                }).Repeat(70);


                tweener.Tween(lily, new { myY = 0 }, 2.5f, 0).OnComplete(delegate ()
                {

                    tweener.Tween(beamLight, new { opacity = 0 }, 0.75f, 0);
                    tweener.Tween(groundLight, new { opacity = 0 }, 0.75f, 0);
                    Game1.player.StopDrawing = Game1.player.StopDrawing = false;
                    Game1.player.RemovePlayerControls = false;
                    // Moving the player to the puppet before hiding it means play resumes exactly
                    // where Lily landed.
                    Game1.player.Position = lily.getPosition();
                    Game1.player.HasMoved = false;
                    this.focusCam = false;
                    lily.play("hide", "none", "none");
                    Game1.playSoundCue("land");
                    Game1.Gui.HideHud = false;
                    Game1.Gui.HudOpacity = 1;

                });


            });





        }

        public void lowerLilyInShip()
        {

            Game1.fadeController.flashScreen(Color.White, null, 1f, 0f, 0.4f);
            // Thirteen spawn points; each becomes a SpaceEnemy in the level's enemy list, which
            // Update watches for the win condition.
            List<Vector3> chickPositions = new List<Vector3> {

            new Vector3 (1048, 0, 564),
            new Vector3 (1336, 0, 636),
            new Vector3 (1460, 0, 760),

            new Vector3 (1460, 0, 1112),
            new Vector3 (1724, 0, 1148),
            new Vector3 (1336, 0, 1336),

            new Vector3 (1208, 0, 1468),
            new Vector3 (888, 0, 1468),

            new Vector3 (760, 0, 1336),
            new Vector3 (628, 0, 1112),
            new Vector3 (376, 0, 1148),

            new Vector3 (628, 0, 760),
            new Vector3 (760, 0, 636)

            };

            for (int c = 0; c < chickPositions.Count; c++)
            {
                SpaceEnemy chick = new SpaceEnemy(chickPositions[c]);
                Game1.CurrentLevel.Enemies.Add(chick);
            }

            Game1.player.RemovePlayerControls = true;
            Game1.player.StopDrawing = Game1.player.StopDrawing = true;
            lily = new Puppet("lily", new Vector3(1056, 0, 280));

            lily.showShadow = 1;
            lily.play("idleDown", "none", "none");
            Game1.Gui.HideHud = true;
            Game1.Gui.HudOpacity = 0f;

            puppetList.Add(lily);
            puppets.Add(lily);
            lily.play("raise", "none", "none");

            // Shorter drop than outside: 150 units over 1.5 s.
            lily.myY = 150f;

            tweener.Timer(0.01f, 0).OnBegin(delegate ()
            {

                if (Game1.RandomNumber.Next(10) > 4)
                {

                    Game1.Particles.Add(new P_Dust(lily.getPosition() + new Vector3(Game1.RandomNumber.Next(-28, 28), Game1.RandomNumber.Next(52), Game1.RandomNumber.Next(-24, 24)), new Vector3(Game1.RandomFloat(-100, 100, 100f), Game1.RandomFloat(10, 200, 100f), Game1.RandomFloat(-100, 100, 100f)), new Vector3(1, 0, 1), new Color(255, 255, 255), 1, 0));
                }
                else
                {

                    P_RobParticle robParticle = new P_RobParticle(lily.getPosition() + new Vector3(Game1.RandomNumber.Next(-24, 24), Game1.RandomNumber.Next(48), Game1.RandomNumber.Next(-4, 20)), new Vector3(4, 0, 1), new Color(255, 255, 255), Game1.RandomFloat(40, 60, 10f), Game1.RandomFloat(70, 80, 10f), Game1.RandomFloat(10, 40, 100f), "Default", new Vector3());
                    robParticle.sineX();
                    robParticle.glow = true;
                    robParticle.scaleWobble();
                    robParticle.Alpha = 1f;
                    robParticle.fadeOut(1, 0);
                    robParticle.Velocity.Y = Game1.RandomFloat(10, 30, 10f);
                    Game1.Particles.Add(robParticle);
                }

            }).Repeat(70);


            tweener.Tween(lily, new { myY = 0 }, 1.5f, 0).OnComplete(delegate ()
            {

                lily.play("idleDown", "none", "none");
                Game1.Narrator.AddLine("Lily: Whoa! Aliens?!", 11, "");
                // Each narrator line names the next step as its callback, so showChickens1,
                // showAliens1 and showChickens2 run in order, each adding its line one second
                // after switching the sprites.
                Game1.Narrator.AddLine("Chrys: Nooo! Space Chickens!", 1, showChickens1);

            });

        }

        /// <summary>
        /// Rows 0 and 1 are the two sprite rows toggled by showAliens and showChickens; a smoke
        /// puff 32 units up on each enemy covers the swap.
        /// </summary>
        public void showAliens()
        {
            foreach (Enemy e in Game1.CurrentLevel.Enemies)
            {
                e.Row = 0;
                Game1.Particles.Add(new BlackSmokeA(e.Position + new Vector3(0, 32, 00), 4, false));
            }
        }

        public void showChickens1()
        {
            showChickens();
            tweener.Timer(1, 0).OnComplete(delegate () {
                Game1.Narrator.AddLine("Lily: What?! C'mon, Grandpa! Space Chickens are so dumb!!!", 11, showAliens1);
            });
        }

        public void showAliens1()
        {
            showAliens();
            tweener.Timer(1, 0).OnComplete(delegate () {
                Game1.Narrator.AddLine("Chrys: Shut up you goober! Space Chickens!", 1, showChickens2);
            });
        }

        public void showChickens2()
        {
            showChickens();
            tweener.Timer(1, 0).OnComplete(delegate () {
                // The last line ends with the two-option prompt keyed "ufoChoice" instead of a
                // method callback.
                Game1.Narrator.AddLine("Grandpa: Ho ho!", 12, "ufoChoice", new string[] { "Aliens", "Space Chickens" }, 2000);
            });
        }

        public void showChickens()
        {
            foreach (Enemy e in Game1.CurrentLevel.Enemies)
            {
                e.Row = 1;
                Game1.Particles.Add(new BlackSmokeA(e.Position + new Vector3(0, 32, 00), 4, false));
            }
        }

        /// <summary>
        /// Reverses the setup of lowerLilyInShip: shows the player, hides the puppet, restores the
        /// HUD, and gives each enemy an idleTimer of 0, 1 or 2, because Next excludes its upper
        /// bound.
        /// </summary>
        public void goPlayerInShip()
        {
            Game1.player.StopDrawing = Game1.player.StopDrawing = false;
            Game1.player.RemovePlayerControls = false;
            lily.play("hide", "none", "none");
            Game1.Gui.HideHud = false;
            Game1.Gui.HudOpacity = 1f;

            // The cast expects every enemy in the level to be a SpaceEnemy, as lowerLilyInShip
            // spawns them.
            foreach (Enemy chick in Game1.CurrentLevel.Enemies)
            {
                (chick as SpaceEnemy).idleTimer = Game1.RandomNumber.Next(0, 3);
            }
        }

        /// <summary>
        /// Finds the beam and ground lights by their names in the level; if a name repeats, the
        /// last match wins.
        /// </summary>
        public void hideLights()
        {
            foreach (Light L in Game1.CurrentLevel.Lights)
            {

                if (L.name == "spotLight-254x342")
                {
                    beamLight = L;
                }
                else if (L.name == "bigOrbLight-228x228")
                {
                    groundLight = L;
                }


            }

            beamLight.opacity = 0;
            groundLight.opacity = 0;

        }

        /// <summary>
        /// The player walks to the same beam spot that lowerLilyOutside later lands on while the
        /// camera pans there over 1 s; goLight runs when this narrator line finishes.
        /// </summary>
        public void goUfo()
        {
            Game1.player.RemovePlayerControls = true;
            Game1.player.MoveToPosition(new Vector3(1444, 0, 480), 3);
            Game1.Narrator.AddLine("Grandpa: A strange light suddenly appeared in the sky over the young knight.",12, goLight);
            
            focusCameraOnTarget(new Vector2(1433, 432), 1f, null);
            Game1.Gui.HideHud = true;
            Game1.Gui.HudOpacity = 0;
        }

        public void goLight()
        {
            
            
            // Same light, shake and sound sequence as lowerLilyOutside, here triggered by
            // narration instead of on level load.
            Game1.playSoundCue("blank181");
            Game1.Camera.Shake(12, 0.95f);
            Game1.fadeController.flashScreen_Lights(Color.White, null, 0f, 0.8f, .4f);
            tweener.Tween(beamLight, new { opacity = 255 }, 0.75f, 0);
            tweener.Tween(groundLight, new { opacity = 255 }, 0.75f, 0);
            Game1.makeRadialLight(new Vector3(1440, 0, 0), Color.White, 60, 1f, 0f, 0.1f);
            tweener.Timer(2f, 0).OnComplete(()=> {
                
                Game1.Narrator.AddLine("Grandpa: A powerful force began pulling her upwards into the unknown.",12, lift);
            });
            
        }

        public void lift()
        {
            // The puppet replaces the player at their current position, where MoveToPosition was
            // sending them.
            lily = new Puppet("lily", Game1.player.Position);
            lily.showShadow = 1;
            lily.play("idleDown", "none", "none");
            puppetList.Add(lily);
            puppets.Add(lily);
            Game1.player.StopDrawing = Game1.player.StopDrawing = true;
            Game1.playSoundCue("blank126");
            lily.play("raise", "none", "none");

            // The rise to 350 eases in over 2 s; the white flash starts at 1.5 s, before the rise
            // ends, and calls loadUfoInterior as its callback.
            tweener.Tween(lily, new { myY = 350 }, 2.0f, 0).Ease(Ease.SineIn);
            
            tweener.Timer(1.5f, 0).OnComplete(delegate ()
            {
                Game1.fadeController.flashScreen(Color.White, loadUfoInterior, 0f, 1f, 0.5f);
              
                
            });
            
        }

        public void loadUfoInterior()
        {
            
            // Set before the level swap so Init on ufo.tmx takes the spawn-and-intro branch.
            Game1.Globals.ufoState = 1;
            Game1.FadeOut = true;
            Game1.TransitionType = Game1.Transitions.FadeWhite;
            Game1.FadeAlpha = 255;
            Game1.FadeNewDoorNumber = 1;
            Game1.FadeNewLevelName = "ufo.tmx";
        }

        public void giveEnergyPiece()
        {
            Game1.playSoundCue("blank148");
            Game1.Narrator.AddLine("Grandpa: Our hero beat the last Alien and claimed an <G>Energy <G>Crystal!",12, getEnergy);
        }

        /// <summary>
        /// Moving to state 2 here stops Update's ufoState == 1 check from matching again; after 5 s
        /// returnToBlossom loads the jungle.
        /// </summary>
        public void getEnergy()
        {
            Game1.player.RemovePlayerControls = true;
            Game1.Globals.ufoState = 2;
            Game1.player.GiveItem(EquipableItem.ItemList.Crystal,true);
            tweener.Timer(5f, 0).OnComplete(delegate ()
            {
                returnToBlossom();


            });

        }

        public void returnToBlossom()
        {
            Game1.fadeController.flashScreen(Color.White, null, 0f, 1f, 0.5f, true);
            // State 2 is the value the jungle's Init checks before playing Lily's landing.
            Game1.Globals.ufoState = 2;
            Game1.FadeOut = true;
            Game1.TransitionType = Game1.Transitions.FadeWhite;
            Game1.FadeAlpha = 255;
            Game1.FadeNewLevelName = "jungles-25x19.tmx";
        }

        public override void Update(GameTime gameTime)
        {
            // All four conditions must hold: no enemies left, reward not yet started, on the ship
            // level, and still in state 1. For example, once the thirteenth enemy is removed,
            // Count reads 0 on the next frame and the reward starts there.
            if(Game1.CurrentLevel.Enemies.Count == 0 && !hasCompleted && Game1.CurrentLevel.Name == "ufo.tmx" && Game1.Globals.ufoState == 1)
            {
                hasCompleted = true;
                Game1.fadeController.flashScreen(Color.White, null, 0f, 1f, 0.5f, true);
                giveEnergyPiece();
            }
            base.Update(gameTime);
        }
    }

}
