#if WINDOWS || LINUX
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
    public class CS_MinotaurThroneOutside : CutScene
    {
        private Puppet clouds1;
        private Puppet clouds2;
        private Puppet clouds3;
        private Puppet clouds4;
        private Puppet clouds5;
        private Puppet clouds11;
        private Puppet clouds22;
        private Puppet clouds33;
        private Puppet clouds44;
        private Puppet clouds55;
        private Puppet lily;
        private Puppet shockLight;
        private Puppet zap;
        private Puppet zap1;
        private Puppet goblinKing;
        private Puppet orb;
        private Puppet chrys;
        private Puppet castleTop;
        private Puppet castleTopRubble;
        private Puppet owlWing1;
        private Puppet owlWing2;
        private Puppet owlBody;
        private Puppet owlShadow;
        private bool shakeParticlesGo = true;

        public CS_MinotaurThroneOutside()
        {
            chrys = new Puppet("chrys", new Vector3(936f, 0f, 660f));
            if (Game1.Globals.ChrysDiedLeft)
            chrys.setPosition(new Vector3(320f, 0f, 660f));
            phase2Start();
            Game1.player.EnteringDoor = false;
            Game1.player.Position = new Vector3(640f, 0f, 560f);
            Game1.fadeController.flashScreen(Color.White, null, 1f, 0f, 2f, false, 0);
            clouds1 = new Puppet("clouds6", new Vector3(-64f, 0f, 720f));
            clouds2 = new Puppet("clouds2", new Vector3(-64f, 0f, 552f));
            clouds3 = new Puppet("clouds3", new Vector3(-64f, 0f, 422f));
            clouds4 = new Puppet("clouds4", new Vector3(-64f, 0f, 280f));
            clouds5 = new Puppet("clouds5", new Vector3(-64f, 0f, 920f));
            clouds11 = new Puppet("clouds6", new Vector3(clouds1.getPosition().X + (clouds1.FrameSize.X * 4) - 128, clouds1.getPosition().Y, clouds1.getPosition().Z));
            clouds22 = new Puppet("clouds2", new Vector3(clouds2.getPosition().X + (clouds2.FrameSize.X * 4) - 128, clouds2.getPosition().Y, clouds2.getPosition().Z));
            clouds33 = new Puppet("clouds3", new Vector3(clouds3.getPosition().X + (clouds3.FrameSize.X * 4) - 128, clouds3.getPosition().Y, clouds3.getPosition().Z));
            clouds44 = new Puppet("clouds4", new Vector3(clouds4.getPosition().X + (clouds4.FrameSize.X * 4) - 128, clouds4.getPosition().Y, clouds4.getPosition().Z));
            clouds55 = new Puppet("clouds5", new Vector3(clouds4.getPosition().X + (clouds5.FrameSize.X * 4) - 128, clouds5.getPosition().Y, clouds5.getPosition().Z));
            clouds5.Zdepth = 5000f;
            clouds1.Zdepth = -clouds1.getPosition().Z + 1.95f;
            clouds2.Zdepth = -clouds2.getPosition().Z + 1.9f;
            clouds3.Zdepth = -clouds3.getPosition().Z + 1.8f;
            clouds4.Zdepth = -clouds4.getPosition().Z + 1.7f;
            clouds55.Zdepth = 5001f;
            clouds11.Zdepth = -clouds1.getPosition().Z + 1.95f;
            clouds22.Zdepth = -clouds2.getPosition().Z + 1.91f;
            clouds33.Zdepth = -clouds3.getPosition().Z + 1.81f;
            clouds44.Zdepth = -clouds4.getPosition().Z + 1.71f;

            castleTopRubble = new Puppet("castleTopRubble", new Vector3(652f, 0f, 912f));
            castleTop = new Puppet("castleTop", new Vector3(140f, 0f, 320f));
            castleTop.ForceZdepth = 2f;

            puppets.Add(castleTop);
            puppets.Add(castleTopRubble);

            puppetList.Add(castleTop);
            puppetList.Add(castleTopRubble);

            puppets.AddRange(new List<Puppet>
            {
                clouds1,
                clouds2,
                clouds3,
                clouds4,
                clouds5,
                clouds11,
                clouds22,
                clouds33,
                clouds44,
                clouds55
            });
        }

        public void phase2Start()
        {
            Game1.player.RemovePlayerControls = true;
            Game1.Gui.HideHud = true;
            Game1.player.StopDrawing = true;
            Game1.player.StopUpdating = true;
            focusCameraOnTarget(new Vector2(Game1.CurrentLevel.Width * 32, 556f), 1f, getUpLily);
            lily = new Puppet("lily", new Vector3(640f, 0f, 640f));
            shockLight = new Puppet("shockLight", new Vector3(640f, 0f, 640f));
            goblinKing = new Puppet("goblinKing", new Vector3(640f, 0f, 472f));
            zap = new Puppet("bossLightning", new Vector3(620f, 0f, 284f));
            zap1 = new Puppet("bossLightning", new Vector3(484f, 0f, 284f));
            puppets.Add(lily);
            puppets.Add(chrys);
            puppets.Add(goblinKing);
            Game1.LOPuppets.Add(zap);
            Game1.LOPuppets.Add(zap1);
            puppets.Add(zap);
            puppets.Add(zap1);
            Game1.LOPuppets.Add(shockLight);
            puppetList.Add(lily);
            puppetList.Add(chrys);
            puppetList.Add(goblinKing);
            puppetList.Add(zap);
            puppetList.Add(zap1);
            lily.play("dead", "none", "none");
            chrys.play("dead", "none", "none");
            zap.play("hide", "none", "none");
            zap1.play("hide", "none", "none");
            goblinKing.play("idleDown", "none", "none");
            shockLight.play("hide", "none", "none");
            goOrb();
        }

        public void goOrb()
        {
            orb = new Puppet("goblinOrb", new Vector3(goblinKing.getPosition().X, 220f, goblinKing.getPosition().Z + 40f));
            orb.play("glow", "none", "none");
            orb.hasLight = true;
            orb.pulseLightingAlpha(1f, 0.5f);
            Game1.LOPuppets.Add(orb);
            puppets.Add(orb);
            orb.showShadow = 3;
            puppetList.Add(orb);
        }

        public void getUpLily()
        {
            lily.play("deadGetUp", "idleUp", "none");
            lily.jump(45, 0.3f, true, false, false);
            tweener.Timer(0.5f, 0f).OnComplete(delegate
            {
                Game1.playSoundCue("blank198");
                goblinKing.play("laugh2", "laugh2", "idleDown");
                Game1.Dialoger.AddLine("Minotaur King: You will bow down or perish like all before you!", moveOrbToPosition);
            });
        }

        public void moveOrbToPosition()
        {
            goblinKing.play("cast1", "none", "none");
            Game1.playSoundCue("blank184");
            Vector3 orbPos = orb.getPosition();
            tweener.CancelAndComplete();
            tweener.Timer(0.5f, 0f).OnComplete(delegate
            {
                Game1.fadeController.flashScreen_Lights(Color.White, null, 0f, Game1.RandomFloat(24, 90, 100f), 0.06f, true, 1);
                Game1.makeLightOrb(orb.getPosition(), 0, 0.5f, 0f, 30f);
                tweener.Timer(2f, 0f).OnBegin(delegate
                {
                    shockLily(1, 2);
                }).OnComplete(cryOut);
            });
        }

        public void shockLily(int repeatTimes, int repeatSpeed)
        {
            Game1.fadeController.flashScreen_Lights(Color.White, null, 0f, Game1.RandomFloat(24, 90, 100f), 0.06f, true, 1);
            tweener.Timer(repeatSpeed, 0f).OnBegin(delegate
            {
                Game1.playSoundCue("blank179");
                Game1.Camera.Shake(20f, 0.98f);
                goblinKing.bounce(4.2f, 0.2f, 1);
                orb.bounce(4.2f, 0.2f, 1);
                lily.jump(45, 0.3f, true, true, true);
                zap.play("idle", "none", "none");
                zap1.play("idleLeft", "none", "none");
                zap.lightingAlpha = 0.5f;
                zap1.lightingAlpha = 0.5f;
                lily.play("shock", "none", "none");
                shockLight.play("idle", "none", "none");
                lily.bounce(4.1f, 0.1f, 9);
                Vector3 explode = orb.getPosition();
                explode.Z += 20f;
                Game1.makeRadialLight(explode, Color.White, 40, 1f, 0f, 0.1f);
                Game1.makeLightOrb(explode, 20, 0.4f, 0f, 0f);
                Game1.makeLightOrb(explode, 20, 0.4f, 0.4f, 0f);
                Game1.makeLightOrb(explode, 20, 0.4f, 0.8f, 0f);
                Game1.makeLightOrb(lily.getPosition(), 10, 0.4f, 0f, 4f);
                Game1.makeLightOrb(lily.getPosition(), 10, 0.4f, 0.4f, 4f);
                Game1.makeLightOrb(lily.getPosition(), 10, 0.4f, 0.8f, 4f);
                Game1.fadeController.flashScreen_Lights(Color.White, null, 0f, 1f, 0.2f, true, 1);
                Game1.SControl.playSounds(new List<string>
                {
                    "blank123",
                    "blank123",
                    "blank123",
                    "blank123",
                    "blank123"
                }, new List<int>
                {
                    0,
                    200,
                    200,
                    200,
                    200
                }, false);
                tweener.Timer(0.2f, 0f).OnBegin(delegate
                {
                    Game1.makeParticleExplosion(lily.getPosition(), Color.White, 20, 10, 0.25f);
                }).Repeat(5).OnComplete(delegate
                {
                    shockLight.play("hide", "none", "none");
                    zap.play("hide", "none", "none");
                    zap1.play("hide", "none", "none");
                    lily.jump(45, 0.3f, true, true, true);
                    lily.play("cryHandOut", "none", "none");
                });
            }).Repeat(repeatTimes);
        }

        public void cryOut()
        {
            Game1.playSoundCue("blank008");
            tweener.Timer(0.22f, 0f).OnComplete(delegate
            {
                Game1.playSoundCue("blank008");
            });
            tweener.Timer(0.44f, 0f).OnComplete(delegate
            {
                Game1.playSoundCue("blank008");
            });
            Game1.Dialoger.AddLine("Lily: <D>Chrys, please. Help me!", zapNTalk1);
        }

        public void zapNTalk1()
        {
            shockLily(1, 2);
            Game1.playSoundCue("blank198");
            goblinKing.play("point", "none", "none");
            Game1.Dialoger.AddLine("Minotaur King: You cannot turn <D>Prince <D>Chrysanthemum to your side. Your destruction is inevitable!", kingPoint);
        }

        public void kingPoint()
        {
            goblinKing.play("talk1", "none", "none");
            Game1.Dialoger.AddLine("Minotaur King: Young fool... only now, at the end, do you understand.", chrysGetUp);
        }

        public void chrysGetUp()
        {
            shockLily(2, 2);
            goblinKing.play("cast1", "none", "none");
            tweener.Timer(0.5f, 0f).OnComplete(delegate
            {
                chrys.jump(32, 0.3f, true, false, false);
                chrys.showShadow = 1;
                if (chrys.getPosition().X < Game1.ScreenWidth / 2)
                {
                    chrys.play("jump", "idleRight", "none");
                }
                else
                {
                    chrys.play("jump", "idleLeft", "none");
                }
                tweener.Timer(0.25f, 0f).OnComplete(delegate
                {
                    Game1.Narrator.AddLine("Grandpa: <B>Lily writhed on the floor in horrible pain, weakly reaching toward <D>Chrys.", 12, "", null, 2000);
                    Game1.Narrator.AddLine("Lily: <D>Chrys will save me, right!?", 1, "", null, 2000);
                    Game1.Narrator.AddLine("Chrys: Stop it, Grandpa!", 11, walkOverChrys);
                    Game1.Dialoger.AddLine("Chrys: W-what's going on?!", "", null, "");
                });
            });
        }

        public void walkOverChrys()
        {
            tweener.Timer(2f, 0f).OnComplete(delegate
            {
                shockLily(0, 2);
            }).Repeat(-1);
            Game1.Narrator.AddLine("Grandpa: <D>Chrys couldn't bear to watch the evil king hurt his sister...", 12, "", null, 2000);
            Game1.Dialoger.AddLine("Minotaur King: Do not interfere, prince. This must be done.", "", null, "");
            Game1.Dialoger.AddLine("Minotaur King: Now, young <B>Lily... you will die.", pickUpKing);
            if (chrys.getPosition().X < Game1.ScreenWidth / 2)
            {
                chrys.play("runRight", "none", "none");
            }
            else
            {
                chrys.play("runLeft", "none", "none");
            }
            tweener.Tween(chrys, new
            {
                myX = 740,
                myZ = 480
            }, 3f, 0f).OnComplete(delegate
            {
                chrys.play("idleDown", "none", "none");
            });
        }

        public void pickUpKing()
        {
            Game1.playSoundCue("blank010");
            tweener.CancelAndComplete();
            tweener.Timer(1f, 0f).OnComplete(delegate
            {
                goblinKing.play("pickedUp", "none", "none");
                chrys.play("lift", "none", "none");
                chrys.jump(32, 0.3f, true, false, false);
                goblinKing.bounce(4.2f, 0.2f, 1);
                tweener.Tween(chrys, new
                {
                    myX = 640
                }, 0.5f, 0f);
                tweener.Tween(orb, new
                {
                    myX = 800,
                    myY = 0,
                    myZ = -70
                }, 0.25f, 0f);
                Game1.fadeController.flashScreen(Color.White, null, 0f, Game1.RandomFloat(20, 70, 100f), 0.06f, true, 1);
                tweener.Tween(goblinKing, new
                {
                    myX = 640,
                    myY = 60,
                    myZ = 504
                }, 0.5f, 0f);
                tweener.Timer(1f, 0f).OnComplete(delegate
                {
                    goblinKing.bounce(4.2f, 0.2f, 1);
                    Game1.playSoundCue("blank202");
                    Game1.Dialoger.AddLine("Minotaur King: What!? No!!!", moveToEdge);
                });
            });
        }

        public void moveToEdge()
        {
            chrys.play("liftWalk", "none", "none");
            tweener.Timer(1f, 0f).OnComplete(delegate
            {
                Game1.Dialoger.AddLine("Chrys: No one picks on my sister but me!", tossEm);
            });
            tweener.Tween(chrys, new
            {
                myX = 640,
                myY = 0,
                myZ = 424
            }, 1f, 0f).OnComplete(delegate
            {
                chrys.play("lift", "none", "none");
            });
            tweener.Tween(goblinKing, new
            {
                myX = 640,
                myY = 60,
                myZ = 448
            }, 1f, 0f);
            focusCameraOnTarget(new Vector2(Game1.CurrentLevel.Width * 32, 388f), 1f, null);
        }

        public void tossEm()
        {
            chrys.jump(32, 0.3f, true, false, false);
            chrys.play("idleDown", "none", "none");
            tweener.Timer(0.25f, 0f).OnComplete(delegate
            {
                goblinKing.ForceZdepth = 1.9f;
            });
            Game1.playSoundCue("blank026");
            Game1.playSoundCue("blank201");
            tweener.Tween(goblinKing, new
            {
                myY = 380
            }, 0.25f, 0f).Repeat(1).Reflect();
            tweener.Tween(goblinKing, new
            {
                myX = 832,
                myZ = 608
            }, 0.5f, 0f).OnComplete(delegate
            {
                Game1.playSoundCue("blank018");
                Game1.fadeController.flashScreen_Lights(Color.White, null, 0f, 1f, 0.4f, true, 1);
            });
            tweener.Timer(0.4f, 0f).OnComplete(delegate
            {
                Game1.Camera.Shake(20f, 0.98f);
                Game1.fadeController.flashScreen_Lights(Color.White, null, 0f, 1f, 0.4f, true, 1);
                Game1.SwitchBGMusic("stop", 0.01f, 1f);
            });
            tweener.Timer(2f, 0f).OnComplete(delegate
            {
                goblinKing.play("hide", "none", "none");
                tweener.Tween(chrys, new
                {
                    myZ = 600
                }, 1f, 0f).OnComplete(checkLily);
                chrys.play("runDown", "none", "none");
                focusCameraOnTarget(new Vector2(Game1.CurrentLevel.Width * 32, 623f), 2f, null);
            });
        }

        public void checkLily()
        {
            chrys.play("kneel", "none", "none");
            Game1.playSoundCue("blank008");
            tweener.Timer(0.2f, 0f).OnComplete(delegate
            {
                Game1.playSoundCue("blank008");
            });
            Game1.Dialoger.AddLine("Chrys: <B>Lily, <B>Lily! Wake up! Please be okay...", lilyPopUp);
        }

        public void lilyPopUp()
        {
            lily.play("deadGetUp", "faceRight", "none");
            lily.jump(45, 0.3f, true, true, true);
            chrys.jump(25, 0.3f, true, true, true);
            tweener.Tween(lily, new
            {
                myX = 596,
                myZ = 628
            }, 0.3f, 0f);
            tweener.Tween(chrys, new
            {
                myX = 680,
                myZ = 628
            }, 0.3f, 0f).OnComplete(delegate
            {
                chrys.play("faceNotRight", "none", "none");
            });
            tweener.Timer(1f, 0f).OnComplete(delegate
            {
                Game1.Dialoger.AddLine("Lily: I'm fine! You did it, brother!", "", null, "");
                Game1.Dialoger.AddLine("Lily: Does this mean you don't hate me?", "", null, "");
                Game1.Dialoger.AddLine("Chrys: Aww shucks, I could never hate you, sis.", hugItOut);
            });
        }

        public void hugItOut()
        {
            lily.play("hug", "none", "none");
            chrys.play("hug", "none", "none");
            lily.jump(32, 0.3f, true, false, false);
            chrys.jump(32, 0.3f, true, false, false);
            tweener.Tween(lily, new
            {
                myX = 632,
                myZ = 628
            }, 0.3f, 0f);
            tweener.Tween(chrys, new
            {
                myX = 660,
                myZ = 624
            }, 0.3f, 0f);
            tweener.Timer(0.5f, 0f).OnComplete(delegate
            {
                chrys.play("faceNotRight", "none", "none");
                lily.play("faceRight", "none", "none");
                lily.jump(32, 0.3f, true, false, false);
                chrys.jump(32, 0.3f, true, false, false);
                tweener.Tween(lily, new
                {
                    myX = 596,
                    myZ = 628
                }, 0.3f, 0f);
                tweener.Tween(chrys, new
                {
                    myX = 680,
                    myZ = 628
                }, 0.3f, 0f);
                Game1.CurrentLevel.Enemies.Add(new BossMinoKing2(goblinKing.getPosition()));
                Game1.SwitchBGMusic("BT2_Boss_Minotaur", 0.02f, 1f);
                focusCameraOnTarget(new Vector2(Game1.CurrentLevel.Width * 32, 388f), 1.5f, mk2Talk);
            });
        }

        public void mk2Talk()
        {
            lily.play("runUp", "none", "none");
            chrys.play("runUp", "none", "none");
            tweener.Tween(lily, new
            {
                myZ = 528
            }, 0.3f, 0f);
            tweener.Tween(chrys, new
            {
                myZ = 528
            }, 0.3f, 0f);
            tweener.Timer(0.3f, 0f).OnComplete(delegate
            {
                lily.play("idleUp", "none", "none");
                chrys.play("idleUp", "none", "none");
                Game1.Dialoger.AddLine("Minotaur King: Oh, a touching moment between siblings? How sickening!", "", null, "");
                Game1.Dialoger.AddLine("Minotaur King: Your cheap shots won't finish me, little traitor. This is how I deal with betrayers!", "mto_ShootChrys", null, "");
            });
        }

        public void shootChrys()
        {
            Vector3 mkPosToBase = Vector3.Zero;
            foreach (Enemy item in Game1.CurrentLevel.Enemies)
            {
                if (item is BossMinoKing2)
                {
                    mkPosToBase = item.Position;
                    ((BossMinoKing2)item).BallOnOff(false);
                }
            }
            Game1.player.Position = chrys.getPosition() + new Vector3(16, 0, 0);
            Game1.Projectiles.Add(new B_MKOrb(mkPosToBase + new Vector3(64f, 0f, -170f), 9, Vector3.Zero));
            tweener.Timer(0.8f, 0f).OnComplete(chrysHit);
        }

        public void chrysHit()
        {
            chrys.jump(48, 0.3f, true, false, false);
            Game1.fadeController.flashScreen(Color.White, null, 0f, 1f, 0.05f, true, 1);
            chrys.play("dead", "none", "none");
            Game1.playSoundCue("blank134");
            Game1.makeParticleExplosion(chrys.getPosition(), new Color(255, 139, 251), 25, 20, 0.5f);
            tweener.Timer(0.3f, 0f).OnComplete(delegate
            {
                chrys.jump(24, 0.3f, true, false, false);
            });
            tweener.Tween(chrys, new
            {
                myX = 936,
                myZ = 660
            }, 0.75f, 0f);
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
            }, false);
            foreach (Enemy item in Game1.CurrentLevel.Enemies)
            {
                if (item is BossMinoKing2)
                {
                    ((BossMinoKing2)item).BallOnOff(true);
                }
            }
            tweener.Timer(1f, 0f).OnComplete(delegate
            {
                Game1.Dialoger.AddLine("Minotaur King: Your demise will mark the dawn of my new reign!", "", null, "");
                Game1.Dialoger.AddLine("Minotaur King: PREPARE FOR AGONY AND DEATH!", "mto_startFight", null, "");
            });
        }

        public void startFight()
        {
            Game1.Gui.HideHud = false;
            Game1.player.StopUpdating = false;
            Game1.player.StopDrawing = false;
            Game1.player.RemovePlayerControls = false;
            Game1.player.Direction = 1;
            Game1.player.ClearPlayer();
            Game1.player.Position = lily.getPosition();
            Game1.player.HasMoved = true;
            Game1.player.CamOffset = new Vector2(0f, -96f);
            lily.play("hide", "none", "none");
            lily.showShadow = 0;
            focusCam = false;
            foreach (Enemy item in Game1.CurrentLevel.Enemies)
            {
                if (item is BossMinoKing2)
                {
                    ((BossMinoKing2)item).startFight();
                }
            }
        }

        public void startCrumbling()
        {
            Game1.SwitchBGMusic("stop", 0.01f, 1f);
            tweener.Timer(1f, 0f).OnComplete(delegate
            {
                chrys.setPosition(new Vector3(936f, 0f, 660f));
                chrys.play("dead", "none", "none");
                puppets.Add(chrys);
                puppetList.Add(chrys);
                Game1.Gui.HideHud = true;
                Game1.player.RemovePlayerControls = true;
                focusCameraOnTarget(new Vector2(640f, 568f), 2f, null);
                Game1.player.completion = lilyKneel;
                Game1.player.MoveToPosition(new Vector3(chrys.getPosition().X, chrys.getPosition().Y, chrys.getPosition().Z - 30f), 3);
                tweener.Timer(1f, 0f).Repeat(-1).OnBegin(delegate
                {
                    startCastleShake();
                });
            });
        }

        public void flutterWings()
        {
            owlWing1.bounce(4.05f, 0.2f, 1);
            owlWing2.bounce(4.05f, 0.2f, 1);
        }

        public void lilyKneel()
        {
            lily = new Puppet("lily", Game1.player.Position);
            Game1.player.StopDrawing = true;
            Game1.player.StopUpdating = true;
            puppetList.Add(lily);
            puppets.Add(lily);
            lily.play("kneel", "none", "none");
            Game1.Dialoger.AddLine("Chrys: Sis! What happened? Where's the <A>Minotaur <A>King?", "", null, "");
            Game1.Dialoger.AddLine("Lily: He's gone, but the fortress is collapsing!", "", null, "");
            Game1.Dialoger.AddLine("Chrys: We're too high up! I don't think we can make it!", "", null, "");
            Game1.Dialoger.AddLine("Lily: I'm sorry, <D>Chrys. I was supposed to save you...", chrysLookUp);
        }

        public void chrysLookUp()
        {
            puppetList.Add(lily);
            puppets.Add(lily);
            chrys.play("lookUpDead", "none", "none");
            Game1.Dialoger.AddLine("Chrys: I'm glad to be with you, <B>Lily, here at the end of all things.", goOwl);
        }

        public void goOwl()
        {
            Game1.SControl.playSounds(new List<string>
            {
                "blank124",
                "blank124"
            }, new List<int>
            {
                0,
                700
            }, false);
            tweener.Timer(1.2f, 0f).OnComplete(delegate
            {
                Game1.SwitchBGMusic("BT2_OW_Overworld", 1f, 1f);
                owlBody = new Puppet("swoopOwlBody", new Vector3(-640f, 0f, 316f));
                owlBody.Zdepth += 1f;
                owlWing1 = new Puppet("owlWing", new Vector3(owlBody.getPosition().X, owlBody.getPosition().Y, owlBody.getPosition().Z));
                owlWing2 = new Puppet("owlWing2", new Vector3(owlBody.getPosition().X, owlBody.getPosition().Y, owlBody.getPosition().Z));
                owlShadow = new Puppet("owlShadow", new Vector3(owlBody.getPosition().X, owlBody.getPosition().Y- 360f, owlBody.getPosition().Z));
                owlWing2.play("idleLeft", "none", "none");
                puppets.Add(owlBody);
                puppets.Add(owlWing1);
                puppets.Add(owlWing2);
                puppets.Add(owlShadow);
                puppetList.Add(owlBody);
                puppetList.Add(owlWing1);
                puppetList.Add(owlWing2);
                puppetList.Add(owlShadow);
                tweener.Timer(0.5f, 0f).Repeat(-1).OnBegin(delegate
                {
                    flutterWings();
                });
                Vector3 kidsTarget = new Vector3(932f, 0f, 488f);
                Vector3 flyAwayTarget = new Vector3(1956f, 0f, 316f);
                float owlFlyTime = 1.5f;
                owlShadow.Alpha = 0f;
                owlShadow.Scale = 1f;
                tweener.Tween(owlShadow, new
                {
                    myX = kidsTarget.X
                }, owlFlyTime, 0f);
                tweener.Tween(owlShadow, new
                {
                    Alpha = 0.9,
                    Scale = 4
                }, 0.5f, 0.7f);
                Game1.playSoundCue("blank135");
                tweener.Tween(owlBody, new
                {
                    myX = kidsTarget.X,
                    myZ = kidsTarget.Z + 1f
                }, owlFlyTime, 0f);
                tweener.Tween(owlWing1, new
                {
                    myX = kidsTarget.X,
                    myZ = kidsTarget.Z
                }, owlFlyTime, 0f);
                tweener.Tween(owlWing2, new
                {
                    myX = kidsTarget.X,
                    myZ = kidsTarget.Z
                }, owlFlyTime, 0f).OnComplete(delegate
                {
                    lily.play("owlClawPose", "none", "none");
                    Game1.playSoundCue("unlock");
                    Game1.playSoundCue("blank135");
                    tweener.Tween(lily, new
                    {
                        myX = 1926,
                        myZ = 661
                    }, owlFlyTime, 0f);
                    tweener.Tween(chrys, new
                    {
                        myX = 1996,
                        myZ = 656
                    }, owlFlyTime, 0f);
                    shakeParticlesGo = false;
                    tweener.Timer(0.5f, 0f).OnComplete(delegate
                    {
                        Vector3 pos = castleTop.getPosition();
                        Vector3 posRubble = castleTopRubble.getPosition();
                        tweener.Tween(castleTop, new
                        {
                            myZ = pos.Z + 800f
                        }, 3f, 0f).Ease(new Func<float, float>(Ease.BackIn));
                        Game1.SControl.playSounds(new List<string>
                        {
                            "blank117",
                            "blank117",
                            "blank117",
                            "blank117",
                            "blank117",
                            "blank117"
                        }, new List<int>
                        {
                            0,
                            400,
                            400,
                            400,
                            400,
                            400
                        }, false);
                        tweener.Tween(castleTopRubble, new
                        {
                            myZ = posRubble.Z + 800f
                        }, 3f, 0f).Ease(new Func<float, float>(Ease.BackIn));
                        Game1.fadeController.flashScreen(Color.Black, null, 0f, 1f, 3f, false, 0);
                        for (int i = 0; i < 10; i++)
                        {
                            Game1.Particles.Add(new Giblet(new Vector3(184f, 800f, Game1.RandomNumber.Next(412, 820) + 800), new Vector3(Game1.RandomFloat(-90, -20, 10f), Game1.RandomFloat(20, 50, 5f), 0f), Game1.RandomNumber.Next(365, 371), false, false, 4f));
                            Game1.Particles.Add(new Giblet(new Vector3(1100f, 800f, Game1.RandomNumber.Next(412, 820) + 800), new Vector3(Game1.RandomFloat(20, 90, 10f), Game1.RandomFloat(20, 50, 5f), 0f), Game1.RandomNumber.Next(365, 371), false, false, 4f));
                        }
                        Game1.Camera.Shake(50f, 0.98f);
                    });
                    Game1.Camera.Shake(50f, 0.98f);
                    tweener.Timer(1.5f, 0f).OnComplete(delegate
                    {
                        Game1.Camera.Shake(50f, 0.98f);
                    });
                    tweener.Tween(owlBody, new
                    {
                        myX = flyAwayTarget.X,
                        myZ = kidsTarget.Z
                    }, owlFlyTime, 0f).OnComplete(delegate
                    {
                        Game1.Camera.Shake(20f, 0.98f);
                    });
                    tweener.Tween(owlWing1, new
                    {
                        myX = flyAwayTarget.X,
                        myZ = kidsTarget.Z
                    }, owlFlyTime, 0f);
                    tweener.Tween(owlWing2, new
                    {
                        myX = flyAwayTarget.X,
                        myZ = kidsTarget.Z
                    }, owlFlyTime, 0f);
                    tweener.Tween(owlShadow, new
                    {
                        myX = flyAwayTarget.X,
                        myZ = kidsTarget.Z
                    }, owlFlyTime, 0f);
                    tweener.Tween(owlShadow, new
                    {
                        Alpha = 0,
                        Scale = 1,
                    }, 0.2f, 0f);
                    tweener.Timer(5f, 0f).OnComplete(loadLevel);
                });
            });
        }

        public void loadLevel()
        {
            Game1.Globals.MainQuestObjective = Globaler.MainGameObjective.ending_celebration;
            Game1.FadeOut = true;
            Game1.FadeAlpha = 250;
            Game1.TransitionType = Game1.Transitions.FadeBlack;
            Game1.FadeNewLevelName = "overworld-20x20-ending.tmx";
        }

        public void startCastleShake()
        {
            if (shakeParticlesGo == true && Game1.RandomNumber.Next(1, 20) > 10)
            {
                Game1.SControl.playSounds(new List<string>
                {
                    "blank117",
                    "blank117",
                    "blank117"
                }, new List<int>
                {
                    0,
                    400,
                    400
                }, false);
                for (int i = 0; i < 10; i++)
                {
                    Game1.Particles.Add(new Giblet(new Vector3(184f, 800f, Game1.RandomNumber.Next(412, 820) + 800), new Vector3(Game1.RandomFloat(-90, -20, 10f), Game1.RandomFloat(20, 50, 5f), 0f), Game1.RandomNumber.Next(365, 371), false, false, 4f));
                    Game1.Particles.Add(new Giblet(new Vector3(1100f, 800f, Game1.RandomNumber.Next(412, 820) + 800), new Vector3(Game1.RandomFloat(20, 90, 10f), Game1.RandomFloat(20, 50, 5f), 0f), Game1.RandomNumber.Next(365, 371), false, false, 4f));
                }

                Vector3 casPos = castleTop.getPosition();
                Vector3 casRPos = castleTopRubble.getPosition();
                int moveAmnt = 5;
                float moveTime = 0.15f;
                tweener.Tween(castleTop, new {myX = casPos.X + moveAmnt}, moveTime, 0f).OnComplete(delegate
                {
                    tweener.Tween(castleTop, new { myX = casPos.X - moveAmnt }, moveTime, 0f).OnComplete(delegate
                    {
                        tweener.Tween(castleTop, new { myX = casPos.X }, moveTime, 0f);
                    });
                });
                tweener.Tween(castleTopRubble, new { myX = casRPos.X + moveAmnt }, moveTime, 0f).OnComplete(delegate
                {
                    tweener.Tween(castleTopRubble, new { myX = casRPos.X - moveAmnt }, moveTime, 0f).OnComplete(delegate
                {
                    tweener.Tween(castleTopRubble, new { myX = casRPos.X }, moveTime, 0f);
                });
                });
                Game1.Camera.Shake(20f, 0.98f);
            }
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            clouds1.myX -= 2f;
            if (clouds1.myX < -clouds1.FrameSize.X * 4)
            {
                clouds1.myX = 1280f;
            }
            clouds2.myX -= 1.2f;
            if (clouds2.myX < -clouds2.FrameSize.X * 4)
            {
                clouds2.myX = 1280f;
            }
            clouds3.myX -= 0.4f;
            if (clouds3.myX < -clouds3.FrameSize.X * 4)
            {
                clouds3.myX = 1280f;
            }
            clouds4.myX -= 0.2f;
            if (clouds4.myX < -clouds4.FrameSize.X * 4)
            {
                clouds4.myX = 1280f;
            }
            clouds5.myX -= 2.4f;
            if (clouds5.myX < -clouds5.FrameSize.X * 4)
            {
                clouds5.myX = 1280f;
            }
            clouds11.myX -= 2f;
            if (clouds11.myX < -clouds11.FrameSize.X * 4)
            {
                clouds11.myX = 1280f;
            }
            clouds22.myX -= 1.2f;
            if (clouds22.myX < -clouds22.FrameSize.X * 4)
            {
                clouds22.myX = 1280f;
            }
            clouds33.myX -= 0.4f;
            if (clouds33.myX < -clouds33.FrameSize.X * 4)
            {
                clouds33.myX = 1280f;
            }
            clouds44.myX -= 0.2f;
            if (clouds44.myX < -clouds44.FrameSize.X * 4)
            {
                clouds44.myX = 1280f;
            }
            clouds55.myX -= 2.4f;
            if (clouds55.myX < -clouds55.FrameSize.X * 4)
            {
                clouds55.myX = 1280f;
            }
        }
    }
}
#endif
