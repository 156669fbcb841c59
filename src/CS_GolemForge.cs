/*
 * Plays a scripted cutscene in which two hammer hands forge a stick into a sword on an anvil. The
 * sword is then handed to the chrys puppet, and the next map loads. The constructor builds and
 * places the puppets, registers each one except chrysSword in both puppets and puppetList, locks
 * out the player, and calls fadeIn. After that, each step is started only by the step before it,
 * through a tweener timer or tween OnComplete, or through the Action passed to a dialog or
 * narrator line, so the methods run as one chain that ends in loadMap. Update runs alongside this
 * chain, nudging random enemies and updating only the LabMiniMino ones.
 */
namespace BlossomTales2
{
    using System;
    using System.Linq;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;

    public class CS_GolemForge : CutScene
    {
        private Puppet golem;
        private Puppet handR;
        private Puppet handL;
        private Puppet hShadR;
        private Puppet hShadL;
        private Puppet anvil;
        private Puppet forgedSword;
        private Puppet golemShadow;
        private Puppet stick;
        private Puppet chrys;
        private Puppet chrysSword;
        private Puppet goblinKing;
        private Puppet mino;
        private Puppet orb;
        /// <summary>
        /// Milliseconds, scaled by Game1.TimeDelta, until Update next pushes a random enemy. It
        /// starts at 0, so the first Update that finds enemies pushes one at once.
        /// </summary>
        private int minoTimer;
        private Rectangle initRect = new Rectangle(676, 832, 1024, 1328);
        private Vector2 centerPoint = new Vector2(1056f, 360f);
        /// <summary>
        /// Camera x for both focus calls, on the same column as golem and the forged sword at x
        /// 704.
        /// </summary>
        private int centerX = 704;

        public CS_GolemForge()
        {
            this.chrys = new Puppet("chrys", new Vector3(608f, 0f, 854f));
            // chrysSword starts on chrys's spot but stays out of puppets and puppetList until
            // chrysGetSword swaps it in.
            this.chrysSword = new Puppet("chrysSword", new Vector3(608f, 0f, 854f));
            this.goblinKing = new Puppet("goblinKing", new Vector3(800f, 0f, 850f));
            this.orb = new Puppet("goblinOrb", new Vector3(860f, 78f, 878f));
            this.mino = new Puppet("mino", new Vector3(492f, -26f, 626f));
            this.golem = new Puppet("golemHead", new Vector3(704f, -26f, 246f));
            this.golemShadow = new Puppet("golemHeadShadow", new Vector3(704f, -26f, 350f));
            // Both hands use the same hammerHand sprite at x 860 and 548, 156 either side of
            // golem's 704, and each shadow sits 56 further out on the same side.
            this.handR = new Puppet("hammerHand", new Vector3(860f, -26f, 390f));
            this.hShadR = new Puppet("hammerHandShadow", new Vector3(916f, -26f, 458f));
            this.handL = new Puppet("hammerHand", new Vector3(548f, -26f, 390f));
            this.hShadL = new Puppet("hammerHandShadow", new Vector3(492f, -26f, 458f));
            // Looping bob tweens on myY. moveHammersToAnvil cancels the two hand tweens before it
            // sets myY itself.
            this.tweener.Tween(this.handL, new { myY = 8 }, 4.2f, 0f).Reflect().Repeat(-1);
            this.tweener.Tween(this.handR, new { myY = 8 }, 4.2f, 0f).Reflect().Repeat(-1);
            this.tweener.Tween(this.golem, new { myY = 5 }, 4.5f, 0f).Reflect().Repeat(-1);
            this.anvil = new Puppet("anvil", new Vector3(708f, -26f, 466f));
            this.forgedSword = new Puppet("chrysSwordForged", new Vector3(704f, -26f, 418f));
            this.stick = new Puppet("chrysStick", new Vector3(700f, -26f, 414f));
            // Both stay hidden until showStick reveals the stick and strikeAnvilSwap swaps it for
            // the sword. They share Zdepth 53 because they take turns in nearly the same spot.
            this.forgedSword.play("hide", "none", "none");
            this.stick.play("hide", "none", "none");
            this.stick.Zdepth = 53f;
            this.forgedSword.Zdepth = 53f;
            this.golemShadow.Zdepth = -111f;
            // The right hand plays the Left-suffixed animations here and in the strike methods, so
            // it mirrors the left hand.
            this.handR.play("idleLeft", "none", "none");
            this.golem.play("idle", "none", "none");
            this.hShadL.Alpha = 0.5f;
            this.hShadR.Alpha = 0.5f;
            this.golemShadow.Alpha = 0.5f;
            // Every puppet built above goes into both lists. chrysSword is added to both only in
            // chrysGetSword, once it replaces chrys.
            this.puppets.Add(this.orb);
            this.puppets.Add(this.goblinKing);
            this.puppets.Add(this.chrys);
            this.puppets.Add(this.mino);
            this.puppets.Add(this.golem);
            this.puppets.Add(this.handR);
            this.puppets.Add(this.handL);
            this.puppets.Add(this.hShadR);
            this.puppets.Add(this.hShadL);
            this.puppets.Add(this.anvil);
            this.puppets.Add(this.forgedSword);
            this.puppets.Add(this.golemShadow);
            this.puppets.Add(this.stick);
            this.puppetList.Add(this.golem);
            this.puppetList.Add(this.handR);
            this.puppetList.Add(this.handL);
            this.puppetList.Add(this.hShadR);
            this.puppetList.Add(this.hShadL);
            this.puppetList.Add(this.anvil);
            this.puppetList.Add(this.stick);
            this.puppetList.Add(this.forgedSword);
            this.puppetList.Add(this.golemShadow);
            this.puppetList.Add(this.chrys);
            this.puppetList.Add(this.goblinKing);
            this.puppetList.Add(this.orb);
            this.puppetList.Add(this.mino);
            goOrb();
            // The camera is set to y 736 with duration 0, so fadeIn can pan it up to y 484.
            this.focusCameraOnTarget(new Vector2((float)this.centerX, 736f), 0f, null);
            Game1.fadeController.flashScreen(Color.Black, null, 1f, 1f, 0f, false, 1);
            // Hides and freezes the player and removes its controls. loadMap later restores only
            // the controls.
            Game1.Gui.HideHud = true;
            Game1.player.StopDrawing = true;
            Game1.player.StopUpdating = true;
            Game1.player.RemovePlayerControls = true;
            this.goblinKing.play("idleDown", "none", "none");
            this.orb.play("glow", "none", "none");
            this.chrys.play("runDown", "none", "none");
            this.mino.play("idleBandage", "none", "none");
            this.mino.showShadow = 1;
            this.goblinKing.showShadow = 2;
            this.orb.showShadow = 3;
            this.chrys.showShadow = 1;
            // Starts the chain of steps that runs through to loadMap.
            this.fadeIn();
        }

        public void fadeIn()
        {
            Game1.fadeController.flashScreen(Color.Black, null, 1f, 0f, 1f, false, 1);
            // A single value drives the camera pan and all three walk tweens, so they take the
            // same 4.
            int distance = 4;
            this.focusCameraOnTarget(new Vector2((float)this.centerX, 484f), distance, null);
            this.tweener.Tween(this.goblinKing, new { myX = 832, myZ = 592 }, (float)distance, 0f);
            this.tweener.Tween(this.orb, new { myX = 900, myZ = 624 }, (float)distance, 0f);
            // Only the chrys tween carries the callback. Because all the tweens share one
            // duration, its completion also marks the arrival of the other puppets.
            this.tweener.Tween(this.chrys, new { myX = 588, myZ = 596 }, (float)distance, 0f).OnComplete(delegate
            {
                this.stopWalking();
            });
            // The greeting is queued 1 in, while the puppets are still walking, ahead of the lines
            // chrysJump queues at arrival.
            this.tweener.Timer(1f, 0f).OnComplete(delegate
            {
                Game1.Dialoger.AddLine("Minotaur King: Hello, <D>Chrys. Are you enjoying yourself in the labyrinth?", "", null, "");
            });
        }

        public void stopWalking()
        {
            this.chrys.play("idleDown", "none", "none");
            this.goblinKing.play("idleDown", "none", "none");
            this.chrysJump();
        }

        public void chrysJump()
        {
            this.chrys.jump(32, 0.3f, true, false, false);
            Game1.Dialoger.AddLine("Chrys: Oh yeah! The minotaurs and I got really good at the game you taught us.", "", null, "");
            Game1.Dialoger.AddLine("Minotaur King: Splendid. I have heard that you're also a proficient swordsman. Is this true?", "", null, "");
            Game1.Dialoger.AddLine("Chrys: Yup! Me and my sis... I mean, <B>Lily would practice together a lot. I'm awesome!", "", null, "");
            Game1.Dialoger.AddLine("Minotaur King: And of the two, who is the better fighter?", "", null, "");
            Game1.Dialoger.AddLine("Chrys: Me, duh! I kicked her butt in the tournament just before you showed up.", "", null, "");
            Game1.Dialoger.AddLine("Chrys: Maybe what I did to win was kinda sneaky, but...", "", null, "");
            Game1.Dialoger.AddLine("Minotaur King: A winner does whatever it takes to be the best. You did right.", "", null, "");
            // This final line carries showStick as its Action, so the stick reveal waits on this
            // line rather than on a timer.
            Game1.Dialoger.AddLine("Minotaur King: For it, you deserve a marvelous prize.", new Action(this.showStick));
        }

        public void showStick()
        {
            this.goblinKing.bounce(4.2f, 0.2f, 1);
            // Timeline: the king bounces at 0, the stick appears with sound, three light orbs
            // staggered by 0.13, a radial light and particles at 1, and goNarrs runs at 3.
            this.tweener.Timer(1f, 0f).OnComplete(delegate
            {
                this.stick.play("idle", "none", "none");
                this.stick.bounce(4.2f, 0.2f, 1);
                Game1.playSoundCue("blank181");
                Game1.makeLightOrb(this.stick.getPosition(), 20, 0.5f, 0f, 0f);
                Game1.makeLightOrb(this.stick.getPosition(), 20, 0.5f, 0.13f, 0f);
                Game1.makeLightOrb(this.stick.getPosition(), 20, 0.5f, 0.26f, 0f);
                this.tweener.Timer(2f, 0f).OnComplete(delegate
                {
                    this.goNarrs();
                });
                Game1.makeRadialLight(this.stick.getPosition(), Color.White, 20, 0.5f, 0f, 0.1f);
                // The burst uses the same offset from the stick as the one in hammerSparks.
                Game1.makeParticleExplosion(new Vector3(this.stick.getPosition().X, this.stick.getPosition().Y + 300f, this.stick.getPosition().Z + 300f), Color.White, 25, 20, 0.5f);
            });
        }

        public void goNarrs()
        {
            // Narrator lines come first, then dialog lines. Only the last dialog line carries the
            // next step.
            Game1.Narrator.AddLine("Lily / Chrys: HEY! That's-", 12, "", null, 2000);
            Game1.Narrator.AddLine("Grandpa: Shhh! The <A>Minotaur <A>King does not take interruptions kindly...", 12, "", null, 2000);
            Game1.Narrator.AddLine("Lily / Chrys: *gasp*", 12, "", null, 2000);
            Game1.Narrator.AddLine("Grandpa: Oh ho ho!", 12, "", null, 2000);
            Game1.Dialoger.AddLine("Minotaur King: This is an old relic. It represents a... fight from long ago.", "", null, "");
            Game1.Dialoger.AddLine("Chrys: What's this? Are you giving me a broken stick? That's kinda lame.", "", null, "");
            Game1.Dialoger.AddLine("Minotaur King: *grunt* Would I give you something lame?!", "", null, "");
            Game1.Dialoger.AddLine("Chrys : No, but then what's the deal?", "", null, "");
            Game1.Dialoger.AddLine("Minotaur King: Allow me to show you.", new Action(this.moveHammersToAnvil));
        }

        public void moveHammersToAnvil()
        {
            // Zdepth jumps to 10000 and is then tweened down to 334 during the one-second move.
            this.handL.Zdepth = 10000f;
            this.handR.Zdepth = 10000f;
            // Stops the constructor's looping myY tweens on the hands, so nothing keeps driving
            // myY once it is set to 0.
            this.tweener.TargetCancel(this.handL);
            this.tweener.TargetCancel(this.handR);
            this.handR.myY = 0f;
            // The right hand moves 72 inward to 788 and the left 76 inward to 624. The shadows
            // follow to 848 and 560, both at z 410.
            this.tweener.Tween(this.handR, new { myX = 788, myY = 0, Zdepth = 334 }, 1f, 0f);
            this.tweener.Tween(this.hShadR, new { myX = 848, myZ = 410 }, 1f, 0f);
            this.tweener.Tween(this.handL, new { myX = 624, myY = 0, Zdepth = 334 }, 1f, 0f);
            // Only this tween holds the callback. All four tweens last 1, so the line is queued
            // once every hand and shadow has arrived.
            this.tweener.Tween(this.hShadL, new { myX = 560, myZ = 410 }, 1f, 0f).OnComplete(delegate
            {
                Game1.Dialoger.AddLine("Minotaur King: Cold steel shall be formed from the oaken.", new Action(this.callDiadlog1));
            });
        }

        /// <summary>
        /// callDiadlog1 to callDiadlog3 repeat one pattern: strike, wait 2 so both strikes and
        /// their sparks at 0.1 and 1.1 are over, then queue a line whose Action calls the next
        /// step.
        /// </summary>
        public void callDiadlog1()
        {
            this.strikeAnvil();
            this.tweener.Timer(2f, 0f).OnComplete(delegate
            {
                Game1.Dialoger.AddLine("Minotaur King: All hail the Prince, the labyrinth will sing.", new Action(this.callDiadlog2));
            });
        }

        public void callDiadlog2()
        {
            this.strikeAnvil();
            this.tweener.Timer(2f, 0f).OnComplete(delegate
            {
                Game1.Dialoger.AddLine("Minotaur King: The seal placed by kin shall be broken.", new Action(this.callDiadlog3));
            });
        }

        public void callDiadlog3()
        {
            this.strikeAnvil();
            this.tweener.Timer(2f, 0f).OnComplete(delegate
            {
                Game1.Dialoger.AddLine("Minotaur King: Anew they will face the horned king!", new Action(this.strikeAnvilSwap));
            });
        }

        /// <summary>
        /// The left hand strikes at 0 with sparks at 0.1, and the right hand strikes at 1 with
        /// sparks at 1.1. Callers wait 2 so the pair finishes before they continue.
        /// </summary>
        public void strikeAnvil()
        {
            this.handL.play("strike", "none", "none");
            Game1.playSoundCue("blank175");
            this.tweener.Timer(0.1f, 0f).OnComplete(delegate
            {
                this.hammerSparks();
            });
            this.tweener.Timer(1f, 0f).OnComplete(delegate
            {
                this.handR.play("strikeLeft", "none", "none");
                Game1.playSoundCue("blank175");
                this.tweener.Timer(0.1f, 0f).OnComplete(delegate
                {
                    this.hammerSparks();
                });
            });
        }

        /// <summary>
        /// Same two strikes as strikeAnvil, but when the right hand strikes, the stick is hidden
        /// and the forged sword is shown. chrysGetSword follows 1 later, 2 after the call.
        /// </summary>
        public void strikeAnvilSwap()
        {
            this.handL.play("strike", "none", "none");
            Game1.playSoundCue("blank175");
            this.tweener.Timer(0.1f, 0f).OnComplete(delegate
            {
                this.hammerSparks();
            });
            this.tweener.Timer(1f, 0f).OnComplete(delegate
            {
                this.handR.play("strikeLeft", "none", "none");
                Game1.playSoundCue("blank175");
                this.tweener.Timer(0.1f, 0f).OnComplete(delegate
                {
                    this.hammerSparks();
                });
                this.stick.play("hide", "none", "none");
                this.forgedSword.play("idle", "none", "none");
                Game1.playSoundCue("blank148");
                Game1.makeRadialLight(this.forgedSword.getPosition(), Color.White, 8, 1f, 0f, 0.1f);
                Game1.makeParticleExplosion_PerfectCircle(this.forgedSword.getPosition(), Color.White, 100, 12, 2f, 1);
                this.forgedSword.bounce(4.2f, 0.2f, 1);
                this.tweener.Timer(1f, 0f).OnComplete(delegate
                {
                    this.chrysGetSword();
                });
            });
        }

        /// <summary>
        /// After 1, a 2 timer set with Repeat(2) calls strikeAnvil each time it begins. Separately,
        /// a 5 timer hides forgePuppet and shows and bounces showPuppet, then onComplete runs 1
        /// later, about 7 after the call. The swap timer is not tied to the strike timer, so
        /// changing one does not move the other.
        /// </summary>
        public void startForging(Puppet forgePuppet, Puppet showPuppet, Action onComplete)
        {
            this.tweener.Timer(1f, 0f).OnComplete(delegate
            {
                this.tweener.Timer(2f, 0f).Repeat(2).OnBegin(delegate
                {
                    this.strikeAnvil();
                });
                this.tweener.Timer(5f, 0f).OnComplete(delegate
                {
                    Game1.playSoundCue("blank188");
                    forgePuppet.play("hide", "none", "none");
                    showPuppet.play("idle", "none", "none");
                    showPuppet.bounce(4.2f, 0.2f, 1);
                    this.tweener.Timer(1f, 0f).OnComplete(delegate
                    {
                        onComplete();
                    });
                });
            });
        }

        /// <summary>
        /// Chrys runs to 692,532 in 1 and jumps. The forged sword is hidden at 0.15. At 0.3 chrys
        /// is hidden and chrysSword replaces it. One second after that, a line whose Action is
        /// jumpChrys is queued.
        /// </summary>
        public void chrysGetSword()
        {
            this.chrys.play("runUp", "none", "none");
            this.tweener.Tween(this.chrys, new { myX = 692, myZ = 532 }, 1f, 0f).OnComplete(delegate
            {
                this.chrys.play("idleUp", "none", "none");
                this.chrys.jump(48, 0.3f, true, false, false);
                this.tweener.Timer(0.15f, 0f).OnComplete(delegate
                {
                    this.forgedSword.play("hide", "none", "none");
                });
                this.tweener.Timer(0.3f, 0f).OnComplete(delegate
                {
                    this.chrys.play("hide", "none", "none");
                    // chrysSword joins both lists only here, so it is absent from them for the
                    // earlier parts of the scene.
                    this.puppets.Add(this.chrysSword);
                    this.puppetList.Add(this.chrysSword);
                    // Copies chrys's current position after the run, so the swap happens in place.
                    this.chrysSword.setPosition(this.chrys.getPosition());
                    this.chrysSword.play("forgeSwordIdle", "none", "none");
                    this.chrysSword.showShadow = 1;
                    this.tweener.Timer(1f, 0f).OnComplete(delegate
                    {
                        Game1.Dialoger.AddLine("Chrys: Woah! This awesome sword is for me?", new Action(this.jumpChrys));
                    });
                });
            });
        }

        /// <summary>
        /// Moves chrysSword to 612,592 over 0.3 during a jump, waits 0.25 and plays the cut. 0.6
        /// later mino jumps, takes a particle burst and sound, and lies on its side. 1.6 after that
        /// the sword returns to idle and the closing lines are queued, the last of which calls
        /// fadeOut.
        /// </summary>
        public void jumpChrys()
        {
            this.chrysSword.jump(32, 0.3f, true, false, false);
            this.tweener.Tween(this.chrysSword, new { myX = 612, myZ = 592 }, 0.3f, 0f).OnComplete(delegate
            {
                this.tweener.Timer(0.25f, 0f).OnComplete(delegate
                {
                    this.chrysSword.play("forgeSwordCut", "forgeSwordCutLeft", "none");
                    this.tweener.Timer(0.6f, 0f).OnComplete(delegate
                    {
                        this.mino.jump(32, 0.3f, true, false, false);
                        Game1.makeParticleExplosion(this.mino.getPosition(), Color.White, 22, 50, 0.5f);
                        Game1.playSoundCue("blank146");
                        this.mino.play("onSideBandage", "none", "none");
                        this.tweener.Timer(1.6f, 0f).OnComplete(delegate
                        {
                            this.chrysSword.play("forgeSwordIdle", "none", "none");
                            Game1.Dialoger.AddLine("Chrys: Awesome!", "", null, "");
                            Game1.Dialoger.AddLine("Minotaur King: A ruler isn't much without his royal blade.", "", null, "");
                            Game1.Dialoger.AddLine("Minotaur King: Take it, my lad. May it serve you well here. (Forever!)", new Action(this.fadeOut));
                        });
                    });
                });
            });
        }

        /// <summary>
        /// Effects are placed at the stick's position. Nothing moves the stick, so after it is
        /// hidden its position still marks the anvil spot for the later strikes.
        /// </summary>
        public void hammerSparks()
        {
            Game1.Camera.Shake(12f, 0.95f);
            Game1.playSoundCue("blank117");
            Game1.makeLightOrb(this.stick.getPosition(), 20, 0.5f, 0f, 0f);
            Game1.makeLightOrb(this.stick.getPosition(), 20, 0.5f, 0.13f, 0f);
            Game1.makeLightOrb(this.stick.getPosition(), 20, 0.5f, 0.26f, 0f);
            Game1.makeParticleExplosion(new Vector3(this.stick.getPosition().X, this.stick.getPosition().Y + 300f, this.stick.getPosition().Z + 300f), Color.White, 25, 20, 0.5f);
        }

        public void fadeOut()
        {
            // gPaTalk is passed as the flash's callback. The background music is stopped at the
            // same time.
            Game1.fadeController.flashScreen(Color.Black, new Action(this.gPaTalk), 0f, 1f, 1f, false, 1);
            Game1.SwitchBGMusic("stop", 0.02f, 1f);
        }

        public void gPaTalk()
        {
            Game1.Narrator.AddLine("Grandpa: Fortunately, <B>Lily had her own forging to be done!", 12, "", null, 2000);
            Game1.Narrator.AddLine("Grandpa: Surely the blacksmith in <M>Blossomdale can put the labyrinth key back together.", 12, "", null, 2000);
            // This last narrator line carries loadMap as its Action, ending the chain.
            Game1.Narrator.AddLine("Lily: Hurry <B>Lily! Go go go!", 11, new Action(this.loadMap));
        }

        public void loadMap()
        {
            // Sets up a fade-to-black level change into door 1 of the named map. It also moves the
            // main objective to talking to the blacksmith and gives controls back.
            Game1.FadeOut = true;
            Game1.FadeAlpha = 255;
            Game1.TransitionType = Game1.Transitions.FadeBlack;
            Game1.FadeNewLevelName = "overworld-25x16.tmx";
            Game1.FadeNewDoorNumber = 1;
            Game1.FadeNewDoorType = 0;
            Game1.Globals.MainQuestObjective = Globaler.MainGameObjective.lab_talkToBlacksmith;
            Game1.player.RemovePlayerControls = false;
            Game1.fadeController.Clear();
        }

        public void goOrb()
        {
            // The orb bobs to myY 100 over 1.5 and back, repeating without end.
            this.tweener.Tween(this.orb, new { myY = 100 }, 1.5f, 0f).Reflect().Repeat(-1);
        }

        public override void Update(GameTime gameTime)
        {
            // Counts down only while the level has enemies. With none, minoTimer keeps its value.
            if (Game1.CurrentLevel.Enemies.Count > 0)
            {
                if (this.minoTimer <= 0)
                {
                    // Next(Count) picks an index from 0 to Count-1 and gives that enemy Velocity.Y
                    // 2. The next wait is 250 to 999, because the upper bound is exclusive.
                    Game1.CurrentLevel.Enemies[Game1.RandomNumber.Next(Game1.CurrentLevel.Enemies.Count)].Velocity.Y = 2f;
                    this.minoTimer = Game1.RandomNumber.Next(250, 1000);
                }
                else
                {
                    // Subtracts the frame's Milliseconds component scaled by TimeDelta and
                    // truncated to int. For example, a 16 ms frame at TimeDelta 1 takes off 16, so
                    // a 500 wait lasts about 32 frames. The value can drop below zero, which the
                    // <= 0 check above catches.
                    this.minoTimer -= (int)((float)gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                }
            }
            // Only LabMiniMino enemies get an Update call here. Other enemy types are not updated
            // by this method.
            foreach (Enemy c in Game1.CurrentLevel.Enemies)
            {
                if (c is LabMiniMino)
                {
                    c.Update(gameTime);
                }
            }
            base.Update(gameTime);
        }
    }
}
