/*
 * Runs the labyrinth scene in which the Minotaur King transforms Chrys, and drives the
 * mini-minotaur enemies around it. While the quest objective is lab_findChrys or earlier, Init
 * places Chrys, the King, the orb and twelve LabMiniMino enemies. Update then starts goCutscene
 * once, when the player's Z falls below 1152. From there each method passes the next one as its
 * dialogue or timer callback, through the transformation effects to runAway. endCutscene restores
 * the HUD and controls, advances the objective to lab_fightChrys and releases the minis, while
 * Update keeps making a random enemy bounce the whole time.
 */
using Microsoft.Xna.Framework;
using System.Collections.Generic;

namespace BlossomTales2
{
    public class CS_ChrysTransform : CutScene
    {
        Puppet chrys, chrysm, goblinKing, orb;

        /// <summary>
        /// Set the first time Update starts goCutscene, so the scene runs at most once per
        /// instance.
        /// </summary>
        bool inited;

        /// <summary>
        /// Milliseconds until the next random enemy bounce. It starts at 0, so the first bounce
        /// comes on the frame after the first decrement takes it below zero.
        /// </summary>
        int minoTimer = 0;

        /// <summary>
        /// The minis spawned in Init. They also join the level's enemy list, and that list is the
        /// one the rest of the class iterates.
        /// </summary>
        List<LabMiniMino> miniMinos = new List<LabMiniMino>();

        public CS_ChrysTransform() : base()
        {
            Init();
        }

        public override void Init()
        {
            // Stages the scene only while the objective is lab_findChrys or earlier. Otherwise
            // nothing is created, and the trigger in Update checks the same condition.
            if (Game1.Globals.MainQuestObjective <= Globaler.MainGameObjective.lab_findChrys)
            {
                chrys = new Puppet("chrys", new Vector3(832, 0, 688));
                goblinKing = new Puppet("goblinKing", new Vector3(832, 0, 576));

                List<Vector3> minoTiles = new List<Vector3>();
                minoTiles.AddRange(new List<Vector3>
                {
                    new Vector3(556, 0, 628),
                    new Vector3(400, 0, 640),
                    new Vector3(516, 0, 788),
                    new Vector3(384, 0, 752),
                    new Vector3(664, 0, 584),
                    new Vector3(700, 0, 468),
                    new Vector3(1100, 0, 640),
                    new Vector3(1132, 0, 768),
                    new Vector3(1264, 0, 620),
                    new Vector3(1280, 0, 736),
                    new Vector3(1016, 0, 588),
                    new Vector3(1004, 0, 476),
                });

                // Each mini gets SaveToMap = false and joins the level's enemies; initEnemies
                // later finds them by type in that list, not through miniMinos.
                minoTiles.ForEach(pos =>
                {
                    LabMiniMino enemy = new LabMiniMino(pos, true, false);
                    miniMinos.Add(enemy);
                    enemy.SaveToMap = false;
                    Game1.CurrentLevel.Enemies.Add(enemy);
                });

                chrys.play("idleDown", "none", "none");
                goblinKing.play("idleDown", "none", "none");

                chrys.showShadow = 1;
                goblinKing.showShadow = 2;

                puppets.Add(goblinKing);
                puppets.Add(chrys);

                puppetList.Add(chrys);
                puppetList.Add(goblinKing);

                goOrb();
            }
        }

        public void goCutscene()
        {
            // The statue platform's depth is lowered by 46 for the scene and set back to 0 in
            // endCutscene; both loops match the tile by its exact name.
            foreach (AnimTile tile in Game1.CurrentLevel.Animations)
            {
                if (tile.name == "labyrinth/statuePlatform-52x35x1")
                    tile.additionalZdepth = -46;
            }

            focusCameraOnTarget(new Vector2(836, 720), 1);

            Game1.Gui.HideHud = true;
            // Controls are taken away and the player is walked toward (836, 0, 836). Lily's first
            // line follows on a fixed 2.5 s timer, not on arrival.
            Game1.player.RemovePlayerControls = true;

            Game1.player.MoveToTarget = true;
            Game1.player.MoveToTargetDirection = 1;
            Game1.player.TargetPosition = new Vector3(836, 0, 836);

            tweener.Timer(2.5f, 0).OnComplete(() =>
                {
                    lilyTalk1();
                });
        }

        public void lilyTalk1()
        {
            Game1.player.bounce(4.5f, 0.25f, 1);
            Game1.Dialoger.AddLine("Lily: STOP!!", chrysTalk1);
        }

        public void chrysTalk1()
        {
            chrys.play("jumpAndLand", "none", "none");
            Game1.Dialoger.AddLine("Chrys: What are you doing here?!", mkTalk1);
        }

        public void mkTalk1() 
        {
            goblinKing.jump(32, 0.3f, true, false, false);
            Game1.Dialoger.AddLine("Minotaur King: Ah, a special guest! You're just in time for the end of the ceremony.", lilyTalk2);
        }

        public void lilyTalk2()
        {
            Game1.player.bounce(4.5f, 0.25f, 1);
            Game1.Dialoger.AddLine("Lily: Let my brother go, you monster! Or I'll-", chrysTalk2);
        }

        public void chrysTalk2() 
        {
            chrys.jump(32, 0.3f, true, false, false);
            Game1.Dialoger.AddLine("Chrys: Go away! I'm about to become stronger than you'll ever be!", lilyTalk3);
        }

        public void lilyTalk3()
        {
            Game1.player.bounce(4.25f, 0.15f, 1);
            // Unlike the other lines, this one passes a key and two choices instead of a callback;
            // chrysTalkReturn is the method here that takes an option number.
            Game1.Dialoger.AddLine("Lily: But...", "lilyTalk3", new string[] { "I'm here to\nrescue you!", "He's only\nusing you!" });
        }

        public void chrysTalkReturn(int opt)
        {
            chrys.jump(32, 0.3f, true, false, false);

            // An opt of 1 gets the first reply and any other value gets the second; both paths
            // then share the next line, which leads to lilyTalk4.
            if (opt == 1)
                Game1.Dialoger.AddLine("Chrys: Are you serious? Don't forget; I'm here 'cause of you!");
            else
                Game1.Dialoger.AddLine("Chrys: Why should I believe you? As always, you're just jealous!");
            
            Game1.Dialoger.AddLine("Chrys: This is what I want, so don't try and stop us, sis... I mean, <B>Lily!", lilyTalk4);
        }

        public void lilyTalk4()
        {
            Game1.player.bounce(4.25f, 0.15f, 1);
            Game1.Dialoger.AddLine("Lily: <D>Chrys, I...", mkTalk2);
        }

        public void mkTalk2()
        {
            goblinKing.jump(32, 0.3f, true, false, false);
            Game1.Dialoger.AddLine("Minotaur King: Enough!! Let's finish this.", goKing);
        }

        public void goKing()
        {
            goblinKing.jump(32, 0.3f, true, false, false);

            Vector3 wizPos = goblinKing.getPosition();
            Vector3 orbPos = orb.getPosition();
            // Both positions are read before the tweens start. The King moves 15 forward in Z over
            // 0.3 s, and the orb moves 15 over 0.5 s with a 0.2 offset where the others pass 0.
            tweener.Tween(goblinKing, new { myZ = wizPos.Z + 15 }, 0.3f, 0);
            tweener.Tween(orb, new { myZ = orbPos.Z + 15 }, 0.5f, 0.2f);

            goblinKing.play("point", "none", "none");

            Game1.Dialoger.AddLine("Minotaur King: I hereby dub thee... <R>The <R>Minotaur <R>Prince!", transform);
        }

        public void transform()
        {
            // The transformed Chrys is a separate puppet placed at Chrys's starting spot. The
            // original is hidden rather than removed, and every later step moves chrysm.
            chrysm = new Puppet("chrysMino", new Vector3(832, 0, 688));
            chrysm.play("idleChrys", "none", "none");
            chrysm.showShadow = 1;

            chrys.play("hide", "none", "none");
            goblinKing.play("laugh", "idleDown", "cast1");

            Game1.playSoundCue("blank198");
            Game1.playSoundCue("charge_up_2");
            Game1.makeLightOrb(orb.getPosition(), 0, 0.5f, 0, 30);
            Game1.makeRadialLight(chrysm.getPosition(), Color.Violet, 10, 1, 0, 0.1f);

            puppets.Add(chrysm);
            puppetList.Add(chrysm);

            // The effects nest. After 1 s the loop animation starts, then a 0.4 s timer repeated 6
            // times fires a burst of shake, flashes, particles and lights on each begin. Its
            // OnComplete fires a larger final burst, plays transform into idle and starts two more
            // 0.3 s bursts. A separate 2 s timer then queues the dialogue that leads to jumpChrys.
            tweener.Timer(1, 0).OnComplete(() =>
            {
                chrysm.play("transformLoop", "none", "none");

                tweener.Timer(0.4f, 0).Repeat(6).OnBegin(() =>
                {
                    Game1.Camera.Shake(8, 0.95f);
                    Game1.playSoundCue("blank187");
                    Game1.fadeController.flashScreen(Color.White, null, 0, 1, 0.1f, true, 1);
                    Game1.fadeController.flashScreen_Lights(Color.Purple, null, 0, 0.8f, 0.4f, true, 1);
                    Game1.makeParticleExplosion(chrysm.getPosition(), Color.Purple, 50, 14, 0.25f);
                    Game1.makeLightOrb(chrysm.getPosition(), 10, 0.5f, 0, 2);
                    Game1.Particles.Add(new SpinParticleControl(chrysm.getPosition(), 0, 0.3f, 2, 10, 100, 25));
                    Game1.makeRadialLight(chrysm.getPosition(), Color.White, 20, 0.5f, 0, 0.1f);
                }).OnComplete(() =>
                {
                    Game1.makeLightOrb(chrysm.getPosition(), 20, 0.5f, 0, 2);
                    Game1.playSoundCue("blank187");
                    Game1.playSoundCue("blank187");
                    Game1.playSoundCue("blank184");
                    Game1.fadeController.flashScreen_Lights(Color.White, null, 0, 0.8f, 0.2f, true, 1);
                    Game1.fadeController.flashScreen(Color.White, null, 0, 1, 0.1f, true, 1);

                    chrysm.play("transform", "idle", "none");

                    tweener.Timer(0.3f, 0).Repeat(2).OnBegin(() =>
                    {
                        Game1.makeLightOrb(chrysm.getPosition(), 20, 0.5f, 0, 2);
                        Game1.makeRadialLight(chrysm.getPosition(), Color.White, 20, 0.5f, 0, 0.1f);
                        Game1.fadeController.flashScreen(Color.White, null, 0, 1, 0.1f, true, 1);
                        Game1.playSoundCue("blank187");
                        Game1.Camera.Shake(8, 0.95f);
                        Game1.playSoundCue("blank187");
                        Game1.playSoundCue("blank184");
                        Game1.fadeController.flashScreen_Lights(Color.Purple, null, 0, 0.8f, 0.4f, true, 1);
                        Game1.makeParticleExplosion(chrysm.getPosition(), Color.Purple, 50, 14, 0.25f);
                        Game1.makeRadialLight(chrysm.getPosition(), Color.Violet, 40, 1, 0, 0.1f);
                    });

                    tweener.Timer(2, 0).OnComplete(() =>
                    {
                        Game1.playSoundCue("blank198");
                        goblinKing.play("laugh", "laugh", "idleDown");

                        Game1.Dialoger.AddLine("Minotaur King: Behold, <D>Prince <D>Chrysanthemum of the Minotaur Kingdom!");
                        Game1.Dialoger.AddLine("Minotaur King: Come, my prince! The kingdom awaits!");
                        Game1.Dialoger.AddLine("Lily: NO! What've you done to my brother?!", jumpChrys);
                    });
                });
            });
        }

        public void jumpChrys()
        {
            chrysm.play("jump", "none", "none");
            chrysm.jump(88, 0.5f, true, true, false);

            // The 0.5 s timer matches the 0.5 passed to jump above, so the idle pose and the
            // camera shake come together at the end of the jump.
            tweener.Timer(0.5f, 0).OnComplete(() =>
            {
                chrysm.play("idle", "none", "none");
                Game1.Camera.Shake(8, 0.95f);

                Game1.Dialoger.AddLine("Prince Chrysanthemum: Woah, I feel... *snort*... STRONGER!");
                Game1.Dialoger.AddLine("Minotaur King: Guards, see to this wretch!", runAway);
            });
        }

        public void runAway()
        {
            Vector3 wizPos = goblinKing.getPosition();
            Vector3 orbPos = orb.getPosition();
            Vector3 chrysPos = chrysm.getPosition();
            goblinKing.play("point", "none", "none");
            chrysm.play("walk", "none", "none");
            startWalking(15, 0.25f);
            // chrysm and the King both aim for the King's Z minus 515, so they finish side by
            // side. For example, a King at Z 591 after goKing sends both to 76, while the orb uses
            // its own Z.
            tweener.Tween(chrysm, new { myZ = wizPos.Z - 515 }, 2, 0);
            tweener.Tween(goblinKing, new { myZ = wizPos.Z - 515 }, 2, 0);
            tweener.Tween(orb, new { myZ = orbPos.Z - 515 }, 2, 0);

            tweener.Timer(2, 0).OnComplete(() =>
            {
                // CancelAndComplete acts on every tween in this tweener, including the orb's
                // endless bob from goOrb, before the puppets are hidden and the scene ends.
                tweener.CancelAndComplete();
                goblinKing.play("hide", "none", "none");
                orb.play("hide", "none", "none");
                chrysm.play("hide", "none", "none");
                endCutscene();
            });
        }

        public void initEnemies()
        {
            // Releases every LabMiniMino in the level's enemies, not only the ones spawned here.
            // Each gets a random Timer from 0 to 999, so they start out of step.
            foreach (Enemy e in Game1.CurrentLevel.Enemies)
            {
                if (e is LabMiniMino)
                {
                    ((LabMiniMino)e).forceIdle = false;
                    e.Timer = Game1.RandomNumber.Next(0, 1000);
                }
            }
        }

        public void goOrb()
        {
            orb = new Puppet("goblinOrb", new Vector3(908, 85, 596));
            orb.play("glow", "none", "none");
            puppets.Add(orb);

            orb.showShadow = 3;
            puppetList.Add(orb);
            // Starts at Y 85 and bobs up to 100 and back until runAway's CancelAndComplete.
            tweener.Tween(orb, new { myY = 100 }, 1.5f, 0).Reflect().Repeat(-1);
        }

        public void endCutscene()
        {
            foreach (AnimTile tile in Game1.CurrentLevel.Animations)
            {
                if (tile.name == "labyrinth/statuePlatform-52x35x1")
                    tile.additionalZdepth = 0;
            }

            // Clearing focusCam also stops Update from calling Update on the minis itself.
            focusCam = false;
            
            Game1.Gui.HideHud = false;
            Game1.player.RemovePlayerControls = false;

            // The objective is set before initEnemies frees the minis.
            Game1.Globals.MainQuestObjective = Globaler.MainGameObjective.lab_fightChrys;

            initEnemies();
        }

        public override void Update(GameTime gameTime)
        {
            // The count check keeps Random.Next from receiving 0 and then indexing an empty list.
            if (Game1.CurrentLevel.Enemies.Count > 0)
            {
                if (minoTimer < 0)
                {
                    // Any enemy in the level can be picked, not only a LabMiniMino, each index
                    // from 0 to Count - 1 being equally likely.
                    Game1.CurrentLevel.Enemies[Game1.RandomNumber.Next(Game1.CurrentLevel.Enemies.Count)].Velocity.Y = 2; // Make bounce around

                    // The upper bound of Next is exclusive, so the next wait is 500 to 1999 ms.
                    minoTimer = Game1.RandomNumber.Next(500, 2000);
                }
                else
                {
                    // Elapsed milliseconds are scaled by Game1.TimeDelta and truncated to an int.
                    // At 16 ms and a TimeDelta of 1, a timer of 0 drops to -16, and the next frame
                    // fires a bounce.
                    minoTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                }
            }

            // 36 * 32 = 1152, so the scene starts once the player's Z falls below 1152 while the
            // objective is still lab_findChrys or earlier. inited is set first, so later frames
            // skip this block.
            if (!inited && Game1.Globals.MainQuestObjective <= Globaler.MainGameObjective.lab_findChrys && Game1.player.Position.Z < 36 * 32)
            {
                inited = true;

                goCutscene();
            }

            if (focusCam)
            {
                // While focusCam is true, the scene calls Update on each LabMiniMino itself; other
                // enemy types are skipped here.
                foreach (Enemy e in Game1.CurrentLevel.Enemies)
                {
                    if (e is LabMiniMino)
                        e.Update(gameTime);
                }
            }

            // base.Update runs last, after the bounce timer, the start check and the mini updates.
            base.Update(gameTime);
        }
    }
}
