/*
 * Plays a scripted scene in which Chrys and the Minotaur King play catch with a glowing orb that
 * turns into a baseball, then loads the overworld map. Each step is a public method that starts
 * the next one from a tween's OnComplete, a timer's OnComplete, or the callback passed with its
 * last dialogue line, so control runs as a single chain from the constructor to loadMap. All steps
 * share the four puppets and the base-class tweener. throwToChrys and throwToMk are reused to move
 * the ball between two fixed catch points, and Update runs beside the chain the whole time.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class CS_ChrysBaseball : CutScene
    {
        private Puppet chrys;
        private Puppet goblinKing;
        private Puppet mino;
        private Puppet orb;
        private Rectangle initRect = new Rectangle(676, 832, 1024,1328);
        private Vector2 centerPoint = new Vector2(1056, 360);
        private int centerX = 736;
        /// <summary>
        /// Countdown in milliseconds until Update next picks a random enemy to push; a value of
        /// zero or less triggers the push on the next frame.
        /// </summary>
        private int minoTimer = 0;

        /// <summary>
        /// Hides the HUD and the player and removes player controls for the whole scene; loadMap
        /// gives controls back at the end.
        /// </summary>
        public CS_ChrysBaseball()
        {
            chrys = new Puppet("chrys", new Vector3(676, 0, 310));
            goblinKing = new Puppet("goblinKing", new Vector3(780, 0, 298));
            orb = new Puppet("goblinOrb", new Vector3(848, 78, 322));
            mino = new Puppet("mino", new Vector3(292, -26, 710));
            goblinKing.play("idleDown", "none", "none");
            orb.play("glow", "none", "none");
            chrys.play("runDown", "none", "none");
            mino.play("idle", "none", "none");
            mino.showShadow = 1;
            goblinKing.showShadow = 2;
            orb.showShadow = 3;
            chrys.showShadow = 1;
            puppets.Add(orb);
            puppets.Add(goblinKing);
            puppets.Add(chrys);
            puppets.Add(mino);
            puppetList.Add(chrys);
            puppetList.Add(goblinKing);
            puppetList.Add(orb);
            puppetList.Add(mino);
            // Starts the orb's endless hover before any other tween, so it bobs while everyone
            // walks in.
            goOrb();
            // A duration of 0 puts the camera on its start point at once; fadeIn then pans it down
            // from z 380 to 744.
            focusCameraOnTarget(new Vector2(centerX, 380), 0f);
            Game1.Gui.HideHud = true;
            Game1.player.StopDrawing = true;
            Game1.player.StopUpdating = true;
            Game1.player.RemovePlayerControls = true;
            fadeIn();
        }
        /// <summary>
        /// The flash fades black from alpha 1 to 0, the reverse of fadeOut. The camera pan and all
        /// three walk tweens share the same 4 seconds, so hooking stopWalking only to Chrys's tween
        /// still stops everyone together.
        /// </summary>
        public void fadeIn()
        {
            Game1.fadeController.flashScreen(Color.Black, null, 1.0f, 0.0f, 1.0f, false, 1);
            int time = 4;
            focusCameraOnTarget(new Vector2(centerX, 744), time);
            tweener.Tween(goblinKing, new { myZ = 764 }, time, 0f);
            tweener.Tween(orb, new { myZ = 800 }, time, 0f);
            tweener.Tween(chrys, new { myZ = 788 }, time, 0f).OnComplete(stopWalking);
            Game1.Dialoger.AddLine("Minotaur King: What do you think, my boy? Isn't this place magnificent?");
        }
        public void stopWalking()
        {
            chrys.play("idleDown", "none", "none");
            goblinKing.play("idleDown", "none", "none");
            chrysJump();
        }

        public void chrysJump()
        {
            chrys.jump(32, 0.30f, true, false, false);
            Game1.Dialoger.AddLine("Chrys: It's so cool! I only wish there was more to do for, you know, fun.");
            Game1.Dialoger.AddLine("Minotaur King: It just so happens I know a game played in days of old. Want to learn it?");
            Game1.Dialoger.AddLine("Chrys: Sure, but how? You didn't bring anything to-", transformOrb);
        }
        public void transformOrb()
        {
            goblinKing.bounce(4.2f, 0.2f, 1);
            // Clears the tweener before the orb gets a new myY tween, so the repeating hover from
            // goOrb and any leftover walk tweens do not fight the rise to 200.
            tweener.CancelAndComplete();
            tweener.Tween(orb, new { myY = 200 }, 0.5f, 0f).OnComplete(() => {
                Game1.makeRadialLight(orb.getPosition(), Color.White, 12, 1f, 0f, 1f);
                Game1.makeLightOrb(orb.getPosition(), 8, 1f, 0f, 2f);
                Game1.makeParticleExplosion(orb.getPosition(), Color.White, 100, 50, 0.5f);
                orb.play("baseball", "none", "none");
                Game1.playSoundCue("blank182");
                orb.showShadow = 5;
                // Waits half a second after the flash before dropBall lowers the baseball.
                tweener.Timer(0.5f, 0f).OnComplete(dropBall);
            });
        }
        public void dropBall()
        {
            goblinKing.play("idleDownFreeze", "none", "none");
            chrys.jump(32, 0.30f, true, false, false);
            Game1.Dialoger.AddLine("Chrys: Woah!");
            // Height 75 is where the ball rests at the King's side; throwToMk later lands it at
            // this same height.
            tweener.Tween(orb, new { myY = 75 }, 0.5f, 0f).OnComplete(() => {
                goblinKing.bounce(4.2f, 0.2f, 1);
                Game1.Dialoger.AddLine("Minotaur King: We'll play a game of catch! Stand over there.", moveApart);
            });
        }
        /// <summary>
        /// Spreads the pair apart for catch. The orb's target of 1140 is the catch point used by
        /// throwToMk, and Chrys stops at 400/772, next to the 404/780 point used by throwToChrys.
        /// </summary>
        public void moveApart()
        {
            goblinKing.play("idleDown", "none", "none");
            chrys.play("runLeft", "none", "none");
            int time = 2;
            tweener.Tween(goblinKing, new { myX = 1068 }, time, 0f);
            tweener.Tween(orb, new { myX = 1140 }, time, 0f);
            tweener.Tween(chrys, new { myX = 400, myZ = 772 }, time, 0f).OnComplete(faceEachOther);
        }
        public void faceEachOther()
        {
            chrys.play("idleDown", "none", "none");
            // The throw starts right away; the 1 second timer matches the throw's flight time, so
            // the line appears once the ball lands.
            throwToChrys();
            tweener.Timer(1f, 0f).OnComplete(() => {
                Game1.Dialoger.AddLine("Minotaur King: This is merely the basics, but still quite amusing. Go on!", throwBack);
            });
        }
        public void throwBack()
        {
            throwToMk();
            tweener.Timer(1f, 0f).OnComplete(() => {
                Game1.Dialoger.AddLine("Chrys: Hey, I'm good at this!");
                Game1.Dialoger.AddLine("Minotaur King: I knew you would be. You are extraordinary, <D>Chrys. That's why fate brought you here.", mktoChrys);
            });
        }
        public void mktoChrys()
        {
            throwToChrys();
            tweener.Timer(1f, 0f).OnComplete(() => {
                Game1.Dialoger.AddLine("Chrys: Wow, do you really think so?", throwBackToMk);
            });
        }
        public void throwBackToMk()
        {
            throwToMk();
            tweener.Timer(1f, 0f).OnComplete(() => {
                Game1.Dialoger.AddLine("Minotaur King: I know so. It's why everyone was envious of you, especially <B>Lily.");
                Game1.Dialoger.AddLine("Minotaur King: Siblings tend to be the worst of them...", lilyAndIHadFun);
            });
        }
        public void lilyAndIHadFun()
        {
            throwToChrys();
            tweener.Timer(1f, 0f).OnComplete(() => {
                Game1.Dialoger.AddLine("Chrys: <B>Lily and I had fun together, but we'd fight a lot too.");
                Game1.Dialoger.AddLine("Chrys: I guess now I know why! 'Cause I was right - I'm the coolest!", ifYouFeelSuperior);
            });
        }
        public void ifYouFeelSuperior()
        {
            throwToMk();
            tweener.Timer(1f, 0f).OnComplete(() => {
                Game1.Dialoger.AddLine("Minotaur King: If you feel superior now, just wait until this labyrinth is yours!");
                Game1.Dialoger.AddLine("Minotaur King: You will rule all of this. Doesn't that sound wonderful?");
                Game1.Dialoger.AddLine("Chrys: Totally! I'm so gonna visit home to show off that I'm-", throwAtMiniminotaur);
            });
        }
        /// <summary>
        /// Throws the ball at the mino instead of Chrys. The 0.75 second delay, the 0.5 second
        /// flight and the 1.5 second dialogue timer all start from the same moment, so the dialogue
        /// begins about one second after the hit.
        /// </summary>
        public void throwAtMiniminotaur()
        {
            tweener.Timer(0.75f, 0f).OnComplete(() => {
                goblinKing.bounce(4.2f, 0.2f, 1);
                goblinKing.jump(32, 0.30f, true, false, false);
                float time = 0.50f;
                Game1.playSoundCue("blank202");
                // Reads mino's current myX and myZ when the tween is created, so the ball flies to
                // wherever the mino stands at that moment.
                tweener.Tween(orb, new { myX = mino.myX, myZ = mino.myZ }, time, 0f).OnComplete(() => {
                    orb.jump(32, 0.30f, true, false, false);
                    mino.jump(32, 0.30f, true, false, false);
                    Game1.makeParticleExplosion(mino.getPosition(), Color.White, 22, 50, 0.5f);
                    Game1.playSoundCue("blank146");
                    Game1.Camera.Shake(10.0f, 0.98f);
                    mino.play("onSide", "none", "none");
                    tweener.Timer(0.25f, 0f).OnComplete(() => {
                        Game1.makeLandDust(mino.getPosition(), 1);
                    });
                    // After the hit, the spin and the roll to 548/8/710 both run for 0.5 seconds,
                    // so the ball finishes one full turn as it settles.
                    tweener.Tween(orb, new { rotation = (float)(2 * Math.PI) }, time, 0f);
                    tweener.Tween(orb, new { myX = 548, myY = 8, myZ = 710 }, time, 0f);
                });
                // The vertical arc is split into halves of time/2 (0.25 s up to myY 200 with
                // SineOut, 0.25 s down to 7 with SineIn), so it lands just as the 0.5 second
                // horizontal tween reaches the mino.
                tweener.Tween(orb, new { myY = 200 }, time / 2f, 0f).Ease(Ease.SineOut).OnComplete(() => {
                    tweener.Tween(orb, new { myY = 7 }, time / 2f, 0f).Ease(Ease.SineIn);
                });
                tweener.Timer(1.5f, 0f).OnComplete(() => {
                    Game1.playSoundCue("blank200");
                    Game1.Dialoger.AddLine("Minotaur King: *grunt* VISIT HOME?!");
                    Game1.Dialoger.AddLine("Minotaur King: Don't be silly. There's no one there for you in <M>Blossomdale.");
                    Game1.Dialoger.AddLine("Chrys: There is too! Grandma, and I bet she's worried about me...");
                    Game1.Dialoger.AddLine("Minotaur King: We spoke of this before. Your grandmother is happy you are gone. She never loved you.");
                    Game1.Dialoger.AddLine("Chrys: That's not true! She lets me play all day and makes me soup and... reads me bedtime stories!");
                    Game1.Dialoger.AddLine("Minotaur King: What better way to put a tired child to rest early than with warm stew and sleepy tales?");
                    Game1.Dialoger.AddLine("Minotaur King: No whiny <D>Chrys to fight with his sister and drive them both mad.");
                    Game1.Dialoger.AddLine("Chrys: ...", reformBall);
                });
            });
        }
        /// <summary>
        /// Turns the ball back into the glowing orb, flies it back to the King, then repeats the
        /// transformOrb flash and drop so a baseball is back in his hand before livingWMino throws
        /// again.
        /// </summary>
        public void reformBall()
        {
            orb.play("baseballToOrb", "glow", "none");
            Game1.makeRadialLight(orb.getPosition(), Color.White, 12, 1f, 0f, 1f);
            Game1.makeLightOrb(orb.getPosition(), 8, 1f, 0f, 2f);
            Game1.makeParticleExplosion(orb.getPosition(), Color.White, 100, 50, 0.5f);
            // Shadow value 3 goes with the orb form and 5 with the baseball form, as set in
            // transformOrb.
            orb.showShadow = 3;
            Game1.playSoundCue("blank184");
            tweener.Timer(1f, 0f).OnComplete(() => {
                // Returns near the King's catch point at the same height of 200 that transformOrb
                // rises to, so the second flash happens in the same spot.
                tweener.Tween(orb, new { myX = 1132, myY = 200, myZ = 798 }, 0.5f, 0f).OnComplete(() => {
                    Game1.makeRadialLight(orb.getPosition(), Color.White, 12, 1f, 0f, 1f);
                    Game1.makeLightOrb(orb.getPosition(), 8, 1f, 0f, 2f);
                    Game1.makeParticleExplosion(orb.getPosition(), Color.White, 100, 50, 0.5f);
                    orb.play("baseball", "none", "none");
                    orb.showShadow = 5;
                    Game1.playSoundCue("blank182");
                    tweener.Timer(0.5f, 0f).OnComplete(() => {
                        tweener.Tween(orb, new { myY = 75 }, 0.5f, 0f).OnComplete(() => {
                            goblinKing.bounce(4.2f, 0.2f, 1);
                            Game1.Dialoger.AddLine("Minotaur King: But I'm not like her. I enjoy spending all my time with you.");
                            Game1.Dialoger.AddLine("Minotaur King: Visit home? My dear boy, you are home.", livingWMino);
                        });
                    });
                });
            });
        }
        public void livingWMino()
        {
            throwToChrys();
            tweener.Timer(1f, 0f).OnComplete(() => {
                Game1.Dialoger.AddLine("Chrys: Living here with all the minotaurs wouldn't be so bad, I guess.");
                Game1.Dialoger.AddLine("Chrys: But what if <B>Lily comes to try and rescue me? She never knows when to quit!", youAreRight);
            });
        }
        public void youAreRight()
        {
            throwToMk();
            tweener.Timer(1f, 0f).OnComplete(() => {
                Game1.Dialoger.AddLine("Minotaur King: You are right about your sister but are asking the wrong question.");
                Game1.Dialoger.AddLine("Minotaur King: When the flower-haired brat inevitably does arrive, will you want to be rescued?", finalToss);
            });
        }
        public void finalToss()
        {
            throwToChrys();
            tweener.Timer(1f, 0f).OnComplete(() => {
                Game1.Dialoger.AddLine("Chrys: Ummm, nah! I'm having too much fun here!");
                Game1.Dialoger.AddLine("Minotaur King: That's my young prince!", fadeOut);
            });
        }
        /// <summary>
        /// Fades to black from alpha 0 to 1 and passes gPaTalk as the callback, so the narration
        /// starts after the screen is dark.
        /// </summary>
        public void fadeOut()
        {
            Game1.fadeController.flashScreen(Color.Black, gPaTalk, 0.0f, 1.0f, 1.0f, false, 1);
        }
        public void gPaTalk()
        {
            // Only the second narration line carries a callback, so loadMap runs after both lines.
            Game1.Narrator.AddLine("Grandpa: <B>Lily now had two pieces of the broken Labyrinth key.", 12, "", null, 2000);
            Game1.Narrator.AddLine("Grandpa: The search for the third and final piece begins.", 12, loadMap);
        }
        /// <summary>
        /// Sets a full-black fade, the target map and door, and the next main quest objective, then
        /// clears the fade controller so the flash from fadeOut does not stay over the transition.
        /// </summary>
        public void loadMap()
        {
            Game1.FadeOut = true;
            Game1.FadeAlpha = 255;
            Game1.TransitionType = Game1.Transitions.FadeBlack;
            Game1.FadeNewLevelName = "overworld-16x20.tmx";
            Game1.FadeNewDoorNumber = 1;
            Game1.FadeNewDoorType = 0;
            Game1.Globals.MainQuestObjective = Globaler.MainGameObjective.canyons_talkToOwlAgain;
            Game1.player.RemovePlayerControls = false;
            Game1.fadeController.Clear();
        }
        /// <summary>
        /// One throw lasting 1 second. The ball moves in x/z to 404/780 over the full second, while
        /// myY rises to 200 in the first half and falls to 7 in the second, so the peak is at
        /// mid-flight. Example: at 0.5 s the ball is at height 200 and about halfway in x/z; at 1 s
        /// it lands at Chrys, where the catch bounce and sound play.
        /// </summary>
        public void throwToChrys()
        {
            goblinKing.bounce(4.2f, 0.2f, 1);
            goblinKing.jump(32, 0.30f, true, false, false);
            float time = 1f;
            orb.bounce(4.2f, 0.2f, 1);
            Game1.playSoundCue("blank176");
            tweener.Tween(orb, new { myX = 404, myZ = 780 }, time, 0f).OnComplete(() => {
                chrys.bounce(4.2f, 0.2f, 1);
                Game1.playSoundCue("blank132");
            });
            tweener.Tween(orb, new { myY = 200 }, time / 2f, 0f).Ease(Ease.SineOut).OnComplete(() => {
                tweener.Tween(orb, new { myY = 7 }, time / 2f, 0f).Ease(Ease.SineIn);
            });
        }
        /// <summary>
        /// The mirror of throwToChrys: the ball ends at 1140/800 with height 75 instead of 7,
        /// matching where the ball rests at the King's side after dropBall, so back-and-forth
        /// throws always start from consistent points.
        /// </summary>
        public void throwToMk()
        {
            chrys.bounce(4.2f, 0.2f, 1);
            chrys.jump(32, 0.30f, true, false, false);
            orb.bounce(4.2f, 0.2f, 1);
            Game1.playSoundCue("blank176");
            float time = 1f; 
            tweener.Tween(orb, new { myX = 1140, myZ = 800 }, time, 0f).OnComplete(() => {
                Game1.playSoundCue("blank132");
                goblinKing.bounce(4.2f, 0.2f, 1);
            });
            tweener.Tween(orb, new { myY = 200 }, time / 2f, 0f).Ease(Ease.SineOut).OnComplete(() => {
                tweener.Tween(orb, new { myY = 75 }, time / 2f, 0f).Ease(Ease.SineIn);
            });
        }
        /// <summary>
        /// Reflect plus Repeat makes the myY tween to 100 run back and forth forever every 1.5
        /// seconds, until transformOrb clears the tweener.
        /// </summary>
        public void goOrb()
        {
            tweener.Tween(orb, new { myY = 100 }, 1.5f, 0f).Reflect().Repeat();
        }
        /// <summary>
        /// Runs beside the dialogue chain every frame and gives the level's enemies a small amount
        /// of motion while the cutscene plays.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            // With no enemies the countdown neither runs nor resets, and Next would have nothing
            // to choose from.
            if (Game1.CurrentLevel.Enemies.Count > 0)
            {
                if (minoTimer <= 0)
                {
                    // Sets Velocity.Y to 2 on one enemy chosen at random each time the countdown
                    // runs out; the same enemy can be picked twice in a row.
                    Game1.CurrentLevel.Enemies[Game1.RandomNumber.Next(Game1.CurrentLevel.Enemies.Count)].Velocity.Y = 2f;
                    // Next's upper bound is exclusive, so the next push comes after 250 to 999
                    // milliseconds of scaled time.
                    minoTimer = Game1.RandomNumber.Next(250, 1000);
                }
                else
                {
                    // Elapsed milliseconds are scaled by Game1.TimeDelta before the cast to int.
                    // Example: 16 ms with TimeDelta 1 takes 16 off, so a timer of 500 runs out
                    // after about 32 frames.
                    minoTimer -= (int)((float)gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                }
            }
            // Only LabMiniMino enemies are updated here; other enemy types get no Update call from
            // this loop during the scene.
            foreach (Enemy enemy in Game1.CurrentLevel.Enemies)
            {
                if (enemy is LabMiniMino)
                {
                    enemy.Update(gameTime);
                }
            }
            // Called last, after the enemy updates in this frame.
            base.Update(gameTime);
        }
    }
}
