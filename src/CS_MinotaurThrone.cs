/*
 * Runs a scripted throne-room cutscene: puppets stand in for the characters, and chained tweens,
 * timers and dialogue callbacks drive each step into the next. While a scripted stretch runs, the
 * player is hidden, frozen or stripped of controls. Every CameraOverrider in the level is moved
 * 2000 units along X, and the matching step moves them back when a fight hands control to the
 * player. Keep each +2000 paired with a -2000 or the overriders drift. The quest objective picks
 * the opening: either the sword gauntlet, dialogue and the Chrys fight, or straight to the king's
 * taunt. replaceChrys and moveToPositions restart the script from positions passed in, leading to
 * the king fight and finally a level change.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace BlossomTales2
{
    public class CS_MinotaurThrone : CutScene
    {
        /// <summary>
        /// Puppet that plays Lily during scripted movement; the real player is hidden and moved to
        /// its position whenever control returns.
        /// </summary>
        private Puppet lily;

        /// <summary>
        /// Sword-swing puppet; added to puppets only in swordsOut, where it takes over Lily's spot
        /// while the Lily puppet is hidden.
        /// </summary>
        private Puppet lilySword;

        /// <summary>
        /// Puppet for the Minotaur King; it is hidden when the BossMinoKing enemy is spawned at its
        /// position.
        /// </summary>
        private Puppet goblinKing;

        /// <summary>
        /// Puppet for Chrys; it is hidden when the BossMinoChrys enemy spawns and shown again by
        /// replaceChrys.
        /// </summary>
        private Puppet chrysm;

        /// <summary>
        /// Floating orb beside the king; created by goOrb and later moved and hidden as part of the
        /// final blast.
        /// </summary>
        private Puppet orb;

        /// <summary>
        /// Countdown for the random hops of idle LabMiniMino enemies in Update. It starts at 0, is
        /// lowered by scaled milliseconds and is reset to 200-400 after a hop.
        /// </summary>
        private int minoTimer;

        /// <summary>
        /// Builds the scene at once, so the level, player and Game1.Globals must already be loaded
        /// when this object is created.
        /// </summary>
        public CS_MinotaurThrone()
        {
            Init();
        }

        /// <summary>
        /// Stages the scene first, then switches to the minotaur theme.
        /// </summary>
        public override void Init()
        {
            initScene();
            Game1.SwitchBGMusic("BT2_MinotaurTheme", 0.02f, 1f);
        }

        /// <summary>
        /// Places every puppet, takes the player out of play and starts one of two openings based
        /// on the main quest objective.
        /// </summary>
        public void initScene()
        {
            // Moves camera overriders 2000 units along X so they no longer steer the camera while
            // the cutscene focuses it; startFight and startSecondFight move them back.
            foreach (LevelObject levelObject in Game1.CurrentLevel.LevelObjects)
            {
                if ((object)(levelObject as CameraOverrider) != null)
                {
                    levelObject.Position.X += 2000f;
                }
            }

            lily = new Puppet("lily", new Vector3(0f, 0f, 0f));
            // Width * 32 is the X used for Lily's column throughout the scene; she starts at Z
            // 2072 and walks toward smaller Z, up toward the throne.
            lily.setPosition(new Vector3(Game1.CurrentLevel.Width * 32, 0f, 2072f));
            lilySword = new Puppet("lilySwordWhite", new Vector3(0f, 0f, 0f));
            goblinKing = new Puppet("goblinKing", new Vector3(1088f, 0f, 532f));
            Vector3 pos = new Vector3(1248f, 0f, 616f);
            chrysm = new Puppet("chrysMino", pos);
            lilySword.play("hide");
            chrysm.play("idleLeft");
            chrysm.showShadow = 1;
            goblinKing.play("sit");
            puppets.Add(goblinKing);
            puppets.Add(chrysm);
            puppets.Add(lily);
            puppetList.Add(goblinKing);
            puppetList.Add(chrysm);
            puppetList.Add(lily);
            // The player is hidden, frozen and moved to Lily's start so later distance checks and
            // the hand-back of control begin from the puppet's place.
            Game1.player.RemovePlayerControls = true;
            Game1.Gui.HideHud = true;
            Game1.player.StopDrawing = true;
            Game1.player.StopUpdating = true;
            Game1.player.Position = new Vector3(Game1.CurrentLevel.Width * 32, 0f, 2072f);
            new Vector3(Game1.CurrentLevel.Width * 32, 0f, 640f);
            lily.play("runUp");
            lily.showShadow = 1;
            goOrb();
            // Clears any door-entry state carried over from the level transition.
            Game1.player.EnteringDoor = false;
            Game1.player.EnteringDoorAmount = 0;
            // On the lab_fightMK objective, Chrys is already beaten: his puppet lies dead, Lily
            // walks to Z 830 in 4 s and the king's taunt follows; otherwise Lily walks to Z 1688
            // in 2 s and the sword gauntlet begins.
            if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.lab_fightMK)
            {
                chrysm.showShadow = 1;
                chrysm.setPosition(new Vector3(1384f, 0f, 1024f));
                // ChrysDiedLeft moves the body from X 1384 to X 768 so it lies where the fight
                // ended.
                if (Game1.Globals.ChrysDiedLeft)
                {
                    chrysm.setPosition(new Vector3(768f, 0f, 1024f));
                }

                chrysm.play("deadChrys");
                tweener.Tween(lily, new
                {
                    myZ = 830
                }, 4f).OnComplete(preKingLaugh2);
                focusCameraOnTarget(new Vector2(Game1.CurrentLevel.Width * 32, 680f), 4f);
            }
            else
            {
                tweener.Tween(lily, new
                {
                    myZ = 1688
                }, 2f).OnComplete(swordsOut);
                focusCameraOnTarget(new Vector2(Game1.CurrentLevel.Width * 32, 1688f), 2f);
            }
        }

        /// <summary>
        /// Creates the glowing orb at height 83 beside the king and registers it in puppets,
        /// puppetList and Game1.LOPuppets.
        /// </summary>
        public void goOrb()
        {
            orb = new Puppet("goblinOrb", new Vector3(1168f, 83f, 560f));
            orb.play("glow");
            puppets.Add(orb);
            orb.showShadow = 3;
            Game1.LOPuppets.Add(orb);
            orb.hasLight = true;
            orb.pulseLightingAlpha(1f, 0.5f);
            puppetList.Add(orb);
            // Reflect plus Repeat(-1) bobs the orb between Y 83 and 90 every 1.5 s with no end,
            // until something stops the tween.
            tweener.Tween(orb, new
            {
                myY = 90
            }, 1.5f).Reflect().Repeat(-1);
        }

        /// <summary>
        /// Swaps the Lily puppet for the sword puppet at the same spot and starts the swing, using
        /// the KING animation when the player's sword level is 3.
        /// </summary>
        public void swordsOut()
        {
            lily.play("hide");
            lily.showShadow = 0;
            puppets.Add(lilySword);
            lilySword.setPosition(lily.getPosition());
            lilySword.jump(32, 0.3f, jumpDown: true, doDamage: false);
            if (Game1.player.SwordLevel == 3)
            {
                lilySword.play("swordCutUp_KING");
            }
            else
            {
                lilySword.play("swordCutUp");
            }

            // Two timers run from this point: swordsDown fires at 0.5 s and hoho at 1.5 s, so the
            // minotaurs lower their swords before the king speaks.
            tweener.Timer(1.5f).OnComplete(hoho);
            tweener.Timer(0.5f).OnComplete(swordsDown);
        }

        public void swordsDown()
        {
            // Moves the hidden player 100 units below Lily first, because the distance and
            // velocity calls below are measured from the player.
            Game1.player.Position = new Vector3(lily.getPosition().X, 0f, lily.getPosition().Z + 100f);
            foreach (Enemy enemy in Game1.CurrentLevel.Enemies)
            {
                // Only LabMiniMino enemies within 400 units of that point are affected; each
                // lowers its sword and is pushed toward the player.
                if (enemy is LabMiniMino && enemy.GetDistanceToPlayer() < 400)
                {
                    ((LabMiniMino)enemy).swordDown = true;
                    enemy.Velocity = enemy.GetVelocityToPlayer(Game1.RandomFloat(40, 45, 10f));
                    Game1.playSoundCue("slash");
                }
            }
        }

        /// <summary>
        /// Shakes the camera and has the king call off the guards; closing that line runs
        /// swordsBack.
        /// </summary>
        public void hoho()
        {
            Game1.Camera.Shake(20f, 0.98f);
            Game1.playSoundCue("blank202");
            Game1.Dialoger.AddLine("Minotaur King: Let her pass!", swordsBack);
        }

        /// <summary>
        /// Undoes swordsDown for the same enemies within 400 units, flipping the velocity so they
        /// are pushed away from the player, then Lily walks on after 0.5 s.
        /// </summary>
        public void swordsBack()
        {
            foreach (Enemy enemy in Game1.CurrentLevel.Enemies)
            {
                if (enemy is LabMiniMino && enemy.GetDistanceToPlayer() < 400)
                {
                    ((LabMiniMino)enemy).swordDown = false;
                    // The velocity toward the player is negated on the next line, so each enemy
                    // moves away from the player.
                    Vector3 velocityToPlayer = enemy.GetVelocityToPlayer(Game1.RandomFloat(35, 40, 10f));
                    enemy.Velocity = velocityToPlayer * -1f;
                    Game1.playSoundCue("slash");
                }
            }

            tweener.Timer(0.5f).OnComplete(lilyWalkUp);
        }

        /// <summary>
        /// Hides the sword puppet, puts Lily back where it stood and walks her to Z 800 over 3 s
        /// while the camera follows to Z 644.
        /// </summary>
        public void lilyWalkUp()
        {
            lilySword.play("hide");
            lily.setPosition(lilySword.getPosition());
            tweener.Tween(lily, new
            {
                myZ = 800
            }, 3f).OnComplete(stopWalkingUp);
            focusCameraOnTarget(new Vector2(Game1.CurrentLevel.Width * 32, 644f), 3f);
            lily.play("runUp");
            lily.showShadow = 1;
        }

        /// <summary>
        /// Lily stops facing up, and the king speaks one second later.
        /// </summary>
        public void stopWalkingUp()
        {
            lily.play("idleUp");
            tweener.Timer(1f).OnComplete(goKing);
        }

        /// <summary>
        /// The second line offers two choices; the string names the handler, and throneLilyTalk
        /// receives the pick as opt.
        /// </summary>
        public void goKing()
        {
            Game1.playSoundCue("blank102");
            goblinKing.bounce(4.2f, 0.2f);
            Game1.Dialoger.AddLine("Minotaur King: *grunt* You truly think you can stop us, don't you?");
            Game1.Dialoger.AddLine("Minotaur King: I admire your determination, but it's only a fool's hope that led you here.", "throneLilyTalk", new string[2]
            {
                "I'm taking you down,\nMinotaur King!",
                "Chrys, we just want\nyou back home!"
            });
        }

        /// <summary>
        /// Chrys leaps over to (1088, 648) in 0.3 s; the lines that follow depend on opt, then the
        /// shared lines run and end in a second choice.
        /// </summary>
        public void throneLilyTalk(int opt)
        {
            chrysm.jump(55, 0.3f, jumpDown: true, doDamage: true);
            new Vector3(1088f, 0f, 648f);
            tweener.Tween(chrysm, new
            {
                myX = 1088,
                myZ = 648
            }, 0.3f);
            if (opt == 1)
            {
                Game1.Dialoger.AddLine("Prince Chrysanthemum: Hey! I'm here too, you know! You've always ignored me!");
                Game1.Dialoger.AddLine("Prince Chrysanthemum: You want him? Ya gotta get through me first!");
            }
            else
            {
                Game1.Dialoger.AddLine("Prince Chrysanthemum: As usual, you don't even care what I want!");
                Game1.Dialoger.AddLine("Prince Chrysanthemum: I'll be the ruler of this place soon! So...I am home!");
            }

            Game1.Dialoger.AddLine("Lily: He's only using you to break free, <D>Chrys! He doesn't care about you!");
            Game1.Dialoger.AddLine("Minotaur Chrys: It's <R>Minotaur <R>Prince now! And what do you know about caring?!");
            // The line's callback makes Chrys hop once when it is dismissed.
            Game1.Dialoger.AddLine("Minotaur Chrys: The Minotaur King made me stronger! He's giving me this labyrinth!", chrysJump);
            Game1.Dialoger.AddLine("Minotaur Chrys: But you? YOU WISHED ME AWAY!!!", "throneLilyTalk1", new string[2]
            {
                "I was angry that\nyou cheated!",
                "I didn't think the\nwish would work!"
            });
        }

        /// <summary>
        /// Small hop for Chrys, run as a dialogue callback.
        /// </summary>
        public void chrysJump()
        {
            chrysm.jump(32, 0.3f, jumpDown: true, doDamage: false);
        }

        /// <summary>
        /// Same bounce as the king's other reactions, kept as a callable step.
        /// </summary>
        public void mKingBounce()
        {
            goblinKing.bounce(4.2f, 0.2f);
        }

        /// <summary>
        /// Choice handler: opt picks Chrys's reply, then the king's order leads to yesKing.
        /// </summary>
        public void secondChoice(int opt)
        {
            chrysm.bounce(4.2f, 0.2f);
            if (opt == 1)
            {
                Game1.Dialoger.AddLine("Prince Chrysanthemum: I guess I would've been mad too...");
                Game1.Dialoger.AddLine("Prince Chrysanthemum: But I don't need tricks to defeat you anymore!");
            }
            else
            {
                Game1.Dialoger.AddLine("Prince Chrysanthemum: Yeah, well, I didn't either...");
                Game1.Dialoger.AddLine("Prince Chrysanthemum: But it still proves that you've always wanted me gone!");
            }

            Game1.Dialoger.AddLine("Minotaur King: Enough talk. Show her, my young prince, how powerful I have made you!", yesKing);
        }

        /// <summary>
        /// Chrys bounces and answers; closing the line runs test, which starts the hop down.
        /// </summary>
        public void yesKing()
        {
            chrysm.bounce(4.2f, 0.2f);
            Game1.Dialoger.AddLine("Prince Chrysanthemum: Yes, my king!", test);
        }

        public void test()
        {
            chrysHopDown();
        }

        /// <summary>
        /// Chrys jumps to (1092, 852) in 0.5 s and lands in chrysLand, while Lily hops back to Z
        /// 992 and the camera moves to the arena.
        /// </summary>
        public void chrysHopDown()
        {
            chrysm.play("jump");
            chrysm.jump(50, 0.75f, jumpDown: true, doDamage: false);
            tweener.Tween(chrysm, new
            {
                myX = 1092,
                myZ = 852
            }, 0.5f).OnComplete(chrysLand);
            lily.jump(32);
            // The extra 0.3f is a further timing argument to this tween, next to the 0.2 s
            // duration.
            tweener.Tween(lily, new
            {
                myZ = 992
            }, 0.2f, 0.3f);
            focusCameraOnTarget(new Vector2(1088f, 991f), 1f);
        }

        /// <summary>
        /// Landing effects, then startFight one second later.
        /// </summary>
        public void chrysLand()
        {
            chrysm.bounce(4.2f, 0.2f);
            Game1.Particles.Add(new T_Shockwave(chrysm.getPosition(), 32, 20, 8, 0f, 0));
            Game1.Camera.Shake(12f, 0.95f);
            chrysm.play("idle");
            tweener.Timer(1f).OnComplete(startFight);
        }

        /// <summary>
        /// Gives control back: the player is shown and unfrozen at Lily's spot, facing direction 1,
        /// the puppet is hidden, focusCam is cleared and the camera overriders are moved back.
        /// </summary>
        public void startFight()
        {
            Game1.player.StopUpdating = false;
            Game1.SwitchBGMusic("BT2_Boss_Mini", 2f, 1f);
            Game1.Gui.HideHud = false;
            Game1.player.StopDrawing = false;
            Game1.player.RemovePlayerControls = false;
            Game1.player.Direction = 1;
            Game1.player.ClearPlayer();
            Game1.player.Position = lily.getPosition();
            Game1.player.HasMoved = false;
            lily.play("hide");
            lily.showShadow = 0;
            focusCam = false;
            foreach (LevelObject levelObject in Game1.CurrentLevel.LevelObjects)
            {
                if (levelObject is CameraOverrider)
                {
                    levelObject.Position.X -= 2000f;
                }
            }

            chrysm.play("hide");
            // The boss spawns 8 units less in Z than the puppet, and the puppet is hidden in its
            // place.
            Game1.CurrentLevel.Enemies.Add(new BossMinoChrys(chrysm.getPosition() + new Vector3(0f, 0f, -8f)));
        }

        /// <summary>
        /// Takes the defeated boss's place: currentPosition is where the Chrys puppet reappears,
        /// and bouceToPosition holds the X and Z where it comes to rest, the Vector2's Y being used
        /// as Z.
        /// </summary>
        public void replaceChrys(Vector3 currentPosition, Vector2 bouceToPosition)
        {
            Game1.SwitchBGMusic("stop", 0.01f, 1f);
            // Takes the camera back for the cutscene; startSecondFight moves the overriders back
            // later.
            foreach (LevelObject levelObject in Game1.CurrentLevel.LevelObjects)
            {
                if (levelObject is CameraOverrider)
                {
                    levelObject.Position.X += 2000f;
                }
            }

            chrysm.showShadow = 1;
            chrysm.setPosition(currentPosition);
            chrysm.jump(48, 0.3f, jumpDown: true, doDamage: false);
            Game1.fadeController.flashScreen(Color.White, null, 0f, 1f, 0.05f, true, 1);
            chrysm.play("dead");
            focusCam = true;
            Game1.player.RemovePlayerControls = true;
            focusCameraOnTarget(new Vector2(Game1.CurrentLevel.Width * 32, 950f), 1f);
            // Six timer ticks 0.01 s apart each spawn one white square at Chrys, 2 or 4 units
            // wide, picked by a random roll.
            tweener.Timer(0.01f).Repeat(6).OnBegin(delegate
            {
                Game1.Particles.Add(new P_BasicRect(chrysm.getPosition(), Game1.GetRandomVelocity(10f, 10f), (Game1.RandomNumber.Next(10) > 5) ? new Vector3(2f, 0f, 2f) : new Vector3(4f, 0f, 4f), Color.White));
            });
            tweener.Timer(0.3f).OnComplete(delegate
            {
                chrysm.jump(24, 0.3f, jumpDown: true, doDamage: false);
            });
            // Over 0.75 s the body slides to the rest point, while a second hop starts at 0.3 s.
            tweener.Tween(chrysm, new
            {
                myX = bouceToPosition.X,
                myZ = bouceToPosition.Y
            }, 0.75f);
            // The two lists run side by side, one int per sound, here 220 for each of the three
            // hits.
            Game1.SControl.playSounds(new List<string>
            {
                "blank008",
                "blank008",
                "blank008"
            }, new List<int>
            {
                220,
                220,
                220
            });
            // The transformation starts 1.5 s in, after the slide and the sounds.
            tweener.Timer(1.5f).OnComplete(transformChrys);
        }

        /// <summary>
        /// Walks the player to a point 90 units from Chrys on the side opposite the player. With
        /// Chrys at X 1000, Z 800 and the player at Z 900, the angle is π, plus π gives (0, -1),
        /// and the target is Z 710.
        /// </summary>
        public void moveLily()
        {
            Vector3 position = chrysm.getPosition();
            float angle = VectorToAngle(new Vector2(Game1.player.Position.X - position.X, Game1.player.Position.Z - position.Z));
            Vector2 vector = AngleToVector(angle + (float)Math.PI) * 90f;
            position += new Vector3(vector.X, 0f, vector.Y);
            Game1.player.MoveToPosition(position, 0);
        }

        /// <summary>
        /// Clears MoveToTarget, which ends a walk started by MoveToPosition.
        /// </summary>
        public void stopLily()
        {
            Game1.player.MoveToTarget = false;
        }

        /// <summary>
        /// Purple flash, particles and light at Chrys, then Lily's cry leads to focusOnKing.
        /// </summary>
        public void transformChrys()
        {
            Game1.Camera.Shake(8f, 0.95f);
            Game1.playSoundCue("blank187");
            Game1.fadeController.flashScreen_Lights(Color.Purple, null, 0f, 0.8f, 0.4f, true, 1);
            Game1.makeParticleExplosion(chrysm.getPosition(), Color.Purple, 50, 14, 0.25f);
            Game1.makeLightOrb(chrysm.getPosition(), 10, 0.5f, 0f, 2f);
            Game1.makeRadialLight(chrysm.getPosition(), Color.Purple, 40);
            chrysm.play("deadTransform");
            Game1.Dialoger.AddLine("Lily: <D>Chrys!!!", focusOnKing);
        }

        /// <summary>
        /// Camera pans to the throne, and kingLaugh runs when the pan ends.
        /// </summary>
        public void focusOnKing()
        {
            focusCameraOnTarget(new Vector2(Game1.CurrentLevel.Width * 32, 680f), 1f, kingLaugh);
            Game1.player.Direction = 1;
        }

        /// <summary>
        /// The king speaks and opens the final choice, while he drops to Z 604, the orb follows to
        /// Z 624 with a delay and the player walks to Z 800.
        /// </summary>
        public void kingLaugh()
        {
            goblinKing.play("laugh1", "point");
            Game1.playSoundCue("blank198");
            Game1.Dialoger.AddLine("Minotaur King: Forget him. Clearly, fate has tried to mock me once again.");
            Game1.Dialoger.AddLine("Minotaur King: The wrong sibling made the wish. I gave your brother power, yet he still proved...weak.");
            Game1.Dialoger.AddLine("Minotaur King: *grunt* Regardless, we completed the ritual. I will escape this wretched prison soon.");
            Game1.Dialoger.AddLine("Minotaur King: Join me and rule this labyrinth while I conquer the world again.", "throneLilyTalk2", new string[2]
            {
                "Eeewwwwwww! Never!",
                "You're not going anywhere!"
            });
            tweener.Tween(goblinKing, new
            {
                myZ = 604
            }, 0.3f);
            tweener.Tween(orb, new
            {
                myZ = 624
            }, 0.3f, 0.15f);
            Game1.player.MoveToPosition(new Vector3(Game1.CurrentLevel.Width * 32, 0f, 800f), 1);
            goblinKing.jump(64, 0.3f, jumpDown: true, doDamage: false);
            goblinKing.showShadow = 4;
            goblinKing.shadowOffsetY = 8;
            goblinKing.shadowAlpha = 0.3f;
            focusCameraOnTarget(new Vector2(Game1.CurrentLevel.Width * 32, 680f), 1f);
        }

        /// <summary>
        /// Every option gets the same reply and leads to goblinKingJumpDown.
        /// </summary>
        public void thirdChoice(int opt)
        {
            Game1.Dialoger.AddLine("Minotaur King: So be it, hero.", goblinKingJumpDown);
        }

        /// <summary>
        /// Opening for the lab_fightMK path: Lily stops facing up, then the king's taunt starts at
        /// once.
        /// </summary>
        public void preKingLaugh2()
        {
            lily.play("idleUp");
            kingLaugh2b();
        }

        /// <summary>
        /// Shows the player at Lily's spot with controls still removed, then plays the king's
        /// taunt; this version leaves the player at Lily's position.
        /// </summary>
        public void kingLaugh2b()
        {
            Game1.player.StopUpdating = false;
            Game1.player.StopDrawing = false;
            Game1.player.Direction = 1;
            Game1.player.ClearPlayer();
            Game1.player.Position = lily.getPosition();
            Game1.player.RemovePlayerControls = true;
            lily.play("hide");
            lily.showShadow = 0;
            goblinKing.play("laugh1", "point");
            Game1.playSoundCue("blank198");
            tweener.Tween(goblinKing, new
            {
                myZ = 604
            }, 0.3f);
            tweener.Tween(orb, new
            {
                myZ = 624
            }, 0.3f, 0.15f);
            goblinKing.jump(64, 0.3f, jumpDown: true, doDamage: false);
            goblinKing.showShadow = 4;
            goblinKing.shadowOffsetY = 8;
            goblinKing.shadowAlpha = 0.3f;
            focusCameraOnTarget(new Vector2(Game1.CurrentLevel.Width * 32, 680f), 1f);
            Game1.Dialoger.AddLine("Minotaur King: You are truly a bully! How dare you strike down my prince!", goblinKingJumpDown);
        }

        /// <summary>
        /// Same taunt as kingLaugh2b, but the player also walks to Z 800.
        /// </summary>
        public void kingLaugh2()
        {
            Game1.player.StopUpdating = false;
            Game1.player.StopDrawing = false;
            Game1.player.Direction = 1;
            Game1.player.ClearPlayer();
            Game1.player.Position = lily.getPosition();
            Game1.player.MoveToPosition(new Vector3(Game1.CurrentLevel.Width * 32, 0f, 800f), 1);
            Game1.player.RemovePlayerControls = true;
            lily.play("hide");
            lily.showShadow = 0;
            goblinKing.play("laugh1", "point");
            Game1.playSoundCue("blank198");
            Game1.Dialoger.AddLine("Minotaur King: You are truly a bully! How dare you strike down my prince!", goblinKingJumpDown);
            tweener.Tween(goblinKing, new
            {
                myZ = 604
            }, 0.3f);
            tweener.Tween(orb, new
            {
                myZ = 624
            }, 0.3f, 0.15f);
            goblinKing.jump(64, 0.3f, jumpDown: true, doDamage: false);
            goblinKing.showShadow = 4;
            goblinKing.shadowOffsetY = 8;
            goblinKing.shadowAlpha = 0.3f;
            focusCameraOnTarget(new Vector2(Game1.CurrentLevel.Width * 32, 680f), 1f);
        }

        /// <summary>
        /// The king leaps into the arena at Z 840 while the player is pushed along Z. On landing he
        /// becomes the BossMinoKing enemy, 12 units less in Z, and both puppets are hidden.
        /// </summary>
        public void goblinKingJumpDown()
        {
            goblinKing.play("cast1");
            goblinKing.jump(50, 0.75f, jumpDown: true, doDamage: false);
            Game1.player.DamageVelocity.Z = 9f;
            focusCameraOnTarget(new Vector2(1088f, 890f), 1f);
            tweener.Tween(orb, new
            {
                myX = 852,
                myZ = 1154
            }, 0.5f);
            tweener.Tween(goblinKing, new
            {
                myZ = 840
            }, 0.5f).OnComplete(delegate
            {
                goblinKing.bounce(4.2f, 0.2f);
                Game1.Particles.Add(new T_Shockwave(goblinKing.getPosition(), 32, 20, 8, 0f, 0));
                goblinKing.play("hide");
                Game1.CurrentLevel.Enemies.Add(new BossMinoKing(goblinKing.getPosition() + new Vector3(0f, 0f, -12f)));
                orb.play("hide");
                startSecondFight();
            });
        }

        /// <summary>
        /// Starts the boss music and moves the overriders back at once, but waits 0.5 s before
        /// clearing focusCam and returning the HUD and controls.
        /// </summary>
        public void startSecondFight()
        {
            Game1.SwitchBGMusic("BT2_Boss_Minotaur", 2f, 1f);
            tweener.Timer(0.5f).OnComplete(delegate
            {
                focusCam = false;
                Game1.Gui.HideHud = false;
                Game1.player.RemovePlayerControls = false;
                Game1.player.HasMoved = false;
            });
            foreach (LevelObject levelObject in Game1.CurrentLevel.LevelObjects)
            {
                if (levelObject is CameraOverrider)
                {
                    levelObject.Position.X -= 2000f;
                }
            }
        }

        /// <summary>
        /// After the king fight: pos is where the king puppet reappears, and the orb is placed 88
        /// units right and 16 further in Z, at its own height. Both then move to the throne-front
        /// marks, and after the landing and a 1 s wait the finale starts.
        /// </summary>
        public void moveToPositions(Vector3 pos)
        {
            Game1.Gui.HideHud = false;
            foreach (LevelObject levelObject in Game1.CurrentLevel.LevelObjects)
            {
                if (levelObject is CameraOverrider)
                {
                    levelObject.Position.X += 2000f;
                }
            }

            Game1.player.MoveToPosition(new Vector3(Game1.CurrentLevel.Width * 32, 0f, 950f), 1);
            Game1.player.RemovePlayerControls = true;
            focusCameraOnTarget(new Vector2(Game1.CurrentLevel.Width * 32, 824f), 1f);
            goblinKing.setPosition(pos);
            goblinKing.play("laugh1");
            Game1.playSoundCue("blank198");
            orb.setPosition(new Vector3(pos.X + 88f, orb.getPosition().Y, pos.Z + 16f));
            orb.play("glow");
            goblinKing.jump(64, 0.3f, jumpDown: true, doDamage: false);
            tweener.Tween(orb, new
            {
                myX = 1176,
                myZ = 832
            }, 0.5f, 0.15f);
            tweener.Tween(goblinKing, new
            {
                myX = Game1.CurrentLevel.Width * 32,
                myZ = 800
            }, 0.3f).OnComplete(delegate
            {
                goblinKing.bounce(4.2f, 0.2f);
                Game1.Particles.Add(new T_Shockwave(goblinKing.getPosition(), 32, 20, 8, 0f, 0));
                goblinKing.play("laugh1");
                tweener.Timer(1f).OnComplete(powerExplosion);
            });
        }

        public void powerExplosion()
        {
            // Closing this line starts the cast.
            Game1.Dialoger.AddLine("Minotaur King: Enough of these games! Come! See my true power!", startCast);
        }

        /// <summary>
        /// pos is read before tweener.CancelAndComplete(), so the orb's Z is captured before that
        /// call can move it; the orb then settles 10 units further in Z above the king.
        /// </summary>
        public void startCast()
        {
            goblinKing.play("cast1");
            Vector3 pos = orb.getPosition();
            tweener.CancelAndComplete();
            Game1.playSoundCue("charge_up_2");
            Game1.playSoundCue("blank188");
            tweener.Tween(orb, new
            {
                myZ = pos.Z + 10f,
                myX = goblinKing.getPosition().X,
                shadowOffsetY = 190
            }, 0.5f).OnComplete(delegate
            {
                Game1.Camera.Shake(20f, 0.98f);
                Game1.fadeController.flashScreen(Color.White, null, 0f, 1f, 0.06f, true, 1);
                Game1.makeLightOrb(orb.getPosition(), 0, 0.5f, 0f, 30f);
                tweener.Timer(0.6f).OnComplete(delegate
                  {
                      Game1.playSoundCue("blank093");
                  });
                // Twenty ticks 0.1 s apart each drop one FallingBlock from height 700 somewhere in
                // a 1280 by 720 area around the camera center, the center's Y serving as Z.
                tweener.Timer(0.1f).Repeat(20).OnBegin(delegate
                {
                    FallingBlock fallingBlock = new FallingBlock(new Vector3(Game1.Camera.Center.X + Game1.RandomNumber.Next(-640, 640), 700f, Game1.Camera.Center.Y + Game1.RandomNumber.Next(-360, 360)));
                    fallingBlock.maxSpeed = 18f;
                    fallingBlock.Row = 1;
                    Game1.CurrentLevel.LevelObjects.Add(fallingBlock);
                });
            });
            // blastLily starts 1 s in, alongside the falling blocks.
            tweener.Timer(1f).OnComplete(blastLily);
        }

        /// <summary>
        /// Three pulses 0.5 s apart fill the screen with flashes, dust, wind and light at the orb.
        /// </summary>
        public void blastLily()
        {
            goblinKing.play("cast1", "cast2");
            Game1.Camera.Shake(20f, 0.98f);
            tweener.Timer(0.5f).Repeat(3).OnBegin(delegate
            {
                orb.bounce(8f, 0.2f);
                Game1.Camera.Shake(20f, 0.98f);
                Game1.playSoundCue("blank094");
                Game1.fadeController.flashScreen(Color.White, null, 0f, 1f, 0.05f, true, 1);
                Game1.makeScreenDust();
                Game1.makeWind();
                Game1.makeRadialLight(orb.getPosition());
                Game1.makeParticleExplosion(new Vector3(orb.myX, orb.myY, orb.myZ), Color.White);
                Game1.makeParticleExplosion_Circle(new Vector3(orb.myX, orb.myY, orb.myZ), Color.White, 111, 11);
                Game1.fadeController.flashScreen_Lights(new Color(255, 139, 251), null, 0f, 1f, 0.5f, true, 1);
            });
            // Ten sounds, each played with the int at the same index; after the first at 0, each
            // gets 200.
            Game1.SControl.playSounds(new List<string>
            {
                "blank117",
                "blank118",
                "blank119",
                "blank117",
                "blank117",
                "blank118",
                "blank119",
                "blank117",
                "blank119",
                "blank117"
            }, new List<int>
            {
                0,
                200,
                200,
                200,
                200,
                200,
                200,
                200,
                200,
                200
            });
            // After 1 s the orb vanishes in a last explosion and a lasting white flash, and the
            // level changes 3 s later.
            tweener.Timer(1f).OnComplete(delegate
            {
                orb.play("hide");
                orb.showShadow = 0;
                Game1.Camera.Shake(20f, 0.98f);
                Game1.playSoundCue("blank179");
                Game1.makeRadialLight(orb.getPosition());
                Game1.makeParticleExplosion(new Vector3(orb.myX, orb.myY, orb.myZ), Color.White);
                Game1.makeParticleExplosion_Circle(new Vector3(orb.myX, orb.myY, orb.myZ), Color.White, 111, 11);
                Game1.fadeController.flashScreen_Lights(Color.Blue, null, 0f, 1f, 0.5f, true, 1);
                Game1.fadeController.flashScreen(Color.White, null, 0f, 1f, 1f, false, 0);
                tweener.Timer(3f).OnComplete(changeLevel);
            });
        }

        /// <summary>
        /// Starts a white fade to door 1 of the outside level; the player's move flag and camera
        /// offset are cleared first.
        /// </summary>
        public void changeLevel()
        {
            Game1.player.HasMoved = false;
            Game1.player.CamOffset = Vector2.Zero;
            Game1.FadeOut = true;
            Game1.FadeAlpha = 250;
            Game1.TransitionType = Game1.Transitions.FadeWhite;
            Game1.FadeNewLevelName = "castle-minotaurThroneOutside.tmx";
            Game1.FadeNewDoorNumber = 1;
            Game1.FadeNewDoorType = 0;
        }

        /// <summary>
        /// Makes one random idle minotaur hop about every 200-400 ms. If the random pick is not an
        /// idle LabMiniMino, the timer stays negative and a new pick is made next frame.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            if (Game1.CurrentLevel.Enemies.Count > 0)
            {
                if (minoTimer < 0)
                {
                    int index = Game1.RandomNumber.Next(Game1.CurrentLevel.Enemies.Count);
                    if (Game1.CurrentLevel.Enemies[index] is LabMiniMino && ((LabMiniMino)Game1.CurrentLevel.Enemies[index]).forceIdle)
                    {
                        Game1.CurrentLevel.Enemies[index].Velocity.Y = 2f;
                        minoTimer = Game1.RandomNumber.Next(200, 400);
                    }
                }
                else
                {
                    // The decrement is the frame's milliseconds scaled by TimeDelta and cast to
                    // int; with 16 ms and TimeDelta 1, a 300 reset lasts about 19 frames.
                    minoTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                }
            }

            base.Update(gameTime);
        }

        /// <summary>
        /// Angle 0 gives (0, -1), which points toward smaller Z, and π/2 gives about (1, 0);
        /// VectorToAngle is the inverse.
        /// </summary>
        public Vector2 AngleToVector(float angle)
        {
            return new Vector2((float)Math.Sin(angle), (float)(0.0 - Math.Cos(angle)));
        }

        /// <summary>
        /// Uses Atan2(x, -y) so that (0, -1) returns 0, matching AngleToVector.
        /// </summary>
        public float VectorToAngle(Vector2 vector)
        {
            return (float)Math.Atan2(vector.X, 0f - vector.Y);
        }
    }
}
