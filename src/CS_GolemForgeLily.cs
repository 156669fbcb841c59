/*
 * Runs the golem forge cutscene. The constructor clears the level's enemies and builds the golem,
 * two hammer hands, their shadows, an anvil and a hidden sword as puppets with idle bobbing
 * tweens. moveToPosition takes away player control, walks the player in front of the golem and
 * hands off to talkGolem, which queues dialogue chosen by Globals.GolemForge_State, the gem count
 * and SwordLevel. The forging run is a chain of tweener timers and OnComplete callbacks: hammers
 * to the anvil, hop, sword reveal, strikes, empower, hammers back, then getSword. Dialogue ends in
 * goPlayer, which gives control and the HUD back.
 */
using Microsoft.Xna.Framework; 
using Microsoft.Xna.Framework.Audio; 
using Microsoft.Xna.Framework.Content; 
using Microsoft.Xna.Framework.Graphics; 
using Microsoft.Xna.Framework.Input; 
using Microsoft.Xna.Framework.Media; 


namespace BlossomTales2
{
    public class CS_GolemForgeLily : CutScene
    {

        Puppet golem;
        Puppet handR, handL;
        Puppet hShadR, hShadL;
        Puppet anvil;
        Puppet golemShadow;
        Puppet masterSword;

        Rectangle initRect = new Rectangle(676, 832, 1024, 1328);
        Vector2 centerPoint = new Vector2(1056, 360);
        /// <summary>
        /// Used both as the camera target's X and, minus 172 (532), as the Z line the player must
        /// reach before walking to the golem.
        /// </summary>
        int centerX =  704;

        public CS_GolemForgeLily()
        {
            // Emptying the current level's enemy list before any puppet is built leaves only
            // cutscene puppets in the scene.
            Game1.CurrentLevel.Enemies.Clear();
            golem = new Puppet("golemHead", new Vector3(704, -26, 246));
            golemShadow = new Puppet("golemHeadShadow", new Vector3(704, -26, 246 + 104));

            handR = new Puppet("hammerHand", new Vector3(860, -26, 390));
            hShadR = new Puppet("hammerHandShadow", new Vector3(916, -26, 458));

            handL = new Puppet("hammerHand", new Vector3(548, -26, 390));
            hShadL = new Puppet("hammerHandShadow", new Vector3(492, -26, 458));

            // The hands bob on a 4.2 second cycle and the head on 4.5, so they drift out of step;
            // moveHammersToAnvil and removeHammers cancel the hand tweens with TargetCancel and
            // removeHammers restarts them.
            tweener.Tween(handL, new { myY = 8 }, 4.2f, 0).Reflect().Repeat(-1);
            tweener.Tween(handR, new { myY = 8 }, 4.2f, 0).Reflect().Repeat(-1);
            tweener.Tween(golem, new { myY = 5 }, 4.5f, 0).Reflect().Repeat(-1);

            

            anvil = new Puppet("anvil", new Vector3(708, -26, 466));
            masterSword = new Puppet("masterSword", new Vector3(700, -26, 466 - 52));
            // The sword starts on its "hide" animation and stays that way until revealSword plays
            // "idle".
            masterSword.play("hide"); masterSword.Zdepth = 53;

            // The shadow sits at Zdepth -111, below the sword's 53 and far below the 10000 the
            // hands get while forging.
            golemShadow.Zdepth = -111;




            handR.play("idleLeft");


            golem.play("idle");
            hShadL.Alpha = 0.5f;
            hShadR.Alpha = 0.5f;

            golemShadow.Alpha = 0.5f;
            // Every puppet goes into both base-class collections, puppets and puppetList; the last
            // two are added in a different order in each.
            puppets.Add(golem);
            puppets.Add(handR);
            puppets.Add(handL);

            puppets.Add(hShadR);
            puppets.Add(hShadL);

            puppets.Add(anvil);

            puppets.Add(golemShadow);

            puppets.Add(masterSword);

            puppetList.Add(golem);
            puppetList.Add(handR);
            puppetList.Add(handL);

            puppetList.Add(hShadR);
            puppetList.Add(hShadL);

            puppetList.Add(anvil);
            puppetList.Add(masterSword);
            puppetList.Add(golemShadow);


        }
        /// <summary>
        /// Entry point of the walk-in: removes player control and focuses the camera, then routes
        /// the player through walkCenter to talkGolem via the player's completion callback.
        /// </summary>
        public void moveToPosition()
        {
            focusCameraOnTarget(new Vector2(centerX, 166 + 318), 2, null);
            
            Game1.player.RemovePlayerControls = true;

            Vector3 v = Game1.player.Position;
            // A player whose Z is below 532 first walks straight along Z to 532, keeping X and Y,
            // and only then walks to the center; a player already at or past 532 goes to the
            // center at once.
            if (Game1.player.Position.Z < centerX - 172)
            {
                Game1.player.completion = walkCenter;
                Game1.player.MoveToPosition(new Vector3(v.X, v.Y, centerX - 172 ), 1);
                
            }
            else{
                walkCenter();
            }
        }
        /// <summary>
        /// Setting completion before MoveToPosition makes talkGolem run when the player reaches
        /// (704, 0, 555).
        /// </summary>
        public void walkCenter()
        {
            Game1.player.completion = talkGolem;
            Game1.player.MoveToPosition(new Vector3(704, 0, 39 + 516), 1);
        }

        /// <summary>
        /// Turns the player to direction 1, animates the golem, and queues dialogue based on
        /// GolemForge_State; other state values queue no lines.
        /// </summary>
        public void talkGolem()
        {
            Game1.player.Direction = 1;
            golem.play("talk");
            golem.bounce(  4.2f, 0.2f, 1);
            // State 0 is the first visit: it is moved to 1 right away, so the opening lines play
            // only once and later visits take the state 1 branch.
            if (Game1.Globals.GolemForge_State == 0)
            {
                Game1.Globals.GolemForge_State = 1;

                Game1.Dialoger.AddLine("Golem: Oh... hello there!");
                Game1.Dialoger.AddLine("Golem: You don't look much like a minotaur.");
                Game1.Dialoger.AddLine("Golem: Oh, you're going after the <A>Minotaur <A>King to rescue your brother?");
                Game1.Dialoger.AddLine("Golem: I could help you on your quest... for a price.");
                Game1.Dialoger.AddLine("Golem: I'll forge a powerful ability into your sword for <D>49 <D>gems.");
                Game1.Dialoger.AddLine("Golem: But I also need 1 gem for forging. So, <D>50 <D>Gems total. Bring me <D>50 <D>Gems.");
                
                
                // Count_Gems > 49 means at least 50: 50 gems takes this branch, 49 falls to the
                // else.
                if (Game1.player.Count_Gems > 49)
                {
                    // Only SwordLevel 3 is accepted for the upgrade; any other level gets the
                    // refusal lines.
                    if (Game1.player.SwordLevel == 3)
                    {
                        Game1.Dialoger.AddLine("Golem: I see you already have <D>50 <D>Gems on you.");
                        // Unlike the other branches, this line passes "doSwordUpgrade" and two
                        // choices instead of the goPlayer callback.
                        Game1.Dialoger.AddLine("Golem: Place your sword before me to begin.", "doSwordUpgrade", new string[] {"Upgrade sword", 
                                "Not right now"});

                    }
                    else
                    {
                        Game1.Dialoger.AddLine("Golem: I see you already have <D>50 <D>Gems on you, but that sword you have simply won't do.");
                        Game1.Dialoger.AddLine("Golem: I can't upgrade such a rusty piece of junk.");
                        Game1.Dialoger.AddLine("Golem: Go and seek a great sword and bring it before me.");
                        Game1.Dialoger.AddLine("Golem: Only then will I grant you my great forging abilities.",
                            goPlayer);
                    }
                }
                else
                {
                    if (Game1.player.SwordLevel == 3)
                    {
                        Game1.Dialoger.AddLine("Golem: Come back when you have collected <D>50 <D>Gems. Golem hungry.");
                        Game1.Dialoger.AddLine("Golem: Only then will I grant you my great forging abilities.",
                            goPlayer);
                    }
                    else
                    {
                        Game1.Dialoger.AddLine("Golem: Even if you had the <D>50 <D>Gems, that sword you're carrying simply won't do.");
                        Game1.Dialoger.AddLine("Golem: I can't upgrade such a rusty piece of junk.");
                        Game1.Dialoger.AddLine("Golem: Go and seek a great sword and bring it before me.");
                        Game1.Dialoger.AddLine("Golem: Only then will I grant you my great forging abilities.", goPlayer);
                    }
                }
                
            }
            else if (Game1.Globals.GolemForge_State == 1)
            {
                // Same gem and sword checks as the first visit, with shorter wording and without
                // the introduction lines.
                if (Game1.player.Count_Gems > 49)
                {
                    if (Game1.player.SwordLevel == 3)
                    {
                        Game1.Dialoger.AddLine("Golem: I see you have collected <D>50 <D>Gems.");
                        Game1.Dialoger.AddLine("Golem: Place your sword before me to begin.", 
                            "doSwordUpgrade", new string[] {"Upgrade sword","Not right now"});

                    }
                    else
                    {
                        Game1.Dialoger.AddLine("Golem: I see you have collected <D>50 <D>Gems, but that sword you have simply won't do.");
                        Game1.Dialoger.AddLine("Golem: I can't upgrade such a rusty piece of junk.");
                        Game1.Dialoger.AddLine("Golem: Go and seek a great sword and bring it before me.");
                        Game1.Dialoger.AddLine("Golem: Only then will I grant you my great forging abilities.", goPlayer);
                    }
                }
                else
                {
                    if (Game1.player.SwordLevel == 3)
                    {
                        Game1.Dialoger.AddLine("Golem: Come back when you have collected <D>50 <D>Gems.");
                        Game1.Dialoger.AddLine("Golem: Only then will I grant you my great forging abilities.", goPlayer);
                    }
                    else
                    {
                        Game1.Dialoger.AddLine("Golem: Even if you had the <D>50 <D>Gems, that sword you're carrying simply won't do.");
                        Game1.Dialoger.AddLine("Golem: I can't upgrade such a rusty piece of junk.");
                        Game1.Dialoger.AddLine("Golem: Go and seek a great sword and bring it before me, plus the <D>50 <D>Gems.");
                        Game1.Dialoger.AddLine("Golem: Only then will I grant you my great forging abilities.",
                            goPlayer);
                    }
                }
            }
            else if (Game1.Globals.GolemForge_State == 3)
            {
                // State 3 is set by getSword, so this line is what a player hears after the
                // upgrade.
                Game1.Dialoger.AddLine("Golem: Hope you are enjoying the new sword.", goPlayer);
            }
        }

        /// <summary>
        /// Answer for declining the upgrade; it still ends in goPlayer so control returns.
        /// </summary>
        public void notRightNow()
        {
            Game1.Dialoger.AddLine("Golem: Ok.", goPlayer);
        }
        /// <summary>
        /// Starts the forging run: hides the HUD, lifts both hands to Zdepth 10000, and moves the
        /// hands and their shadows inward over 1 second.
        /// </summary>
        public void moveHammersToAnvil()
        {
            Game1.Gui.HideHud = true;
            handL.Zdepth = 10000;
            handR.Zdepth = 10000;

            // Cancelling the bobbing tweens first keeps them from fighting the movement tweens
            // over myY.
            tweener.TargetCancel(new object[] { handL });
            tweener.TargetCancel(new object[] { handR });
            
            handR.myY = 0;
            tweener.Tween(handR, new { myZ = 334, myX = 788, myY = 0 }, 1.0f, 0);
            tweener.Tween(hShadR, new { myZ = 500 - 90, myX = 848 }, 1.0f, 0);

            tweener.Tween(handL, new { myZ = 334, myX = 624, myY = 0 }, 1.0f, 0);
            // All four tweens last 1.0 seconds with no delay, so they finish together; only this
            // last one chains onward, after a further 1 second pause.
            tweener.Tween(hShadL, new { myZ = 500 - 90, myX = 560 }, 1.0f, 0).OnComplete(delegate
            {
                tweener.Timer(1.0f, 0).OnComplete(startForge);
            });
            

        }
        /// <summary>
        /// Gives the player a Y velocity of 8 with the hop_11 cue, then reveals the sword 0.2
        /// seconds later.
        /// </summary>
        public void startForge()
        {
            Game1.player.Velocity.Y = 8;
            Game1.playSoundCue("hop_11");
            tweener.Timer(0.2f, 0).OnComplete(revealSword);
        }
        /// <summary>
        /// Mirror of moveHammersToAnvil: tweens hands and shadows back to their constructor
        /// positions over 1 second.
        /// </summary>
        public void removeHammers()
        {
            handL.Zdepth = 10000;
            handR.Zdepth = 10000;

            tweener.TargetCancel(new object[] { handL });
            tweener.TargetCancel(new object[] { handR });

            // Hands return to myY -26, the Y they were built with, before bobbing is restarted.
            handR.myY = 0;
            tweener.Tween(handR, new { myZ = 390, myX = 860, myY = -26}, 1.0f, 0);
            tweener.Tween(hShadR, new { myZ = 458, myX = 916 }, 1.0f, 0);

            tweener.Tween(handL, new { myZ = 390, myX = 548, myY = -26 }, 1.0f, 0);
            tweener.Tween(hShadL, new { myZ = 458, myX = 492 }, 1.0f, 0).OnComplete(delegate
            {
                // Once the hands are home, bobbing resumes and getSword runs 1 second later.
                tweener.Tween(handL, new { myY = 8 }, 4.2f, 0).Reflect().Repeat(-1);
                tweener.Tween(handR, new { myY = 8 }, 4.2f, 0).Reflect().Repeat(-1);
                tweener.Timer(1.0f, 0).OnComplete(getSword);
            });
        }
        /// <summary>
        /// Left hand strikes at 0 s with sparks at 0.1 s; right hand strikes at 1.0 s with sparks
        /// at 1.1 s.
        /// </summary>
        public void strikeAnvil()
        {
            handL.play("strike");
            Game1.playSoundCue("blank175");
            tweener.Timer(0.1f, 0).OnComplete(hammerSparks);

            tweener.Timer(1, 0).OnComplete(delegate
            {
                handR.play("strikeLeft");
                Game1.playSoundCue("blank175");
                tweener.Timer(0.1f, 0).OnComplete(hammerSparks);
            });
        }
        /// <summary>
        /// Finishes the upgrade: sets state 3, enables sword beams, refills health to MaxHealth,
        /// and checks achievement 6.
        /// </summary>
        public void getSword()
        {
            Game1.Globals.GolemForge_State = 3;
            Game1.player.HasSwordBeams = true;
            Game1.player.Velocity.Y = 8;
            Game1.playSoundCue("hop_11");
            Game1.player.Health = Game1.player.MaxHealth;

            Game1.Achievementer.CheckAchievment(6);
            // The sword is hidden 0.2 seconds after the hop, and the closing lines come 2 seconds
            // after that, ending in goPlayer.
            tweener.Timer(0.2f, 0).OnComplete(delegate
            {
                masterSword.play("hide");
                tweener.Timer(2, 0).OnComplete(delegate
                {
                    Game1.Dialoger.AddLine("Golem: Take this <B>Sword. You now posses the most powerful weapon in all the lands.");
                    Game1.Dialoger.AddLine("Golem: When you're at full health, this sword will shoot a powerful laser blast.", goPlayer);
                });
            });


        }


        /// <summary>
        /// Shakes the camera and plays blank117, then spawns light and particles around the sword.
        /// </summary>
        public void hammerSparks()
        {
            Game1.Camera.Shake(12, 0.95f);
            Game1.playSoundCue("blank117");
            
            
                    // Three orbs at the sword differ only in their fourth argument, stepping 0,
                    // 0.13, 0.26.
                    Game1.makeLightOrb(masterSword.getPosition(), 20, 0.5f, 0.0f, 0.0f);
                    Game1.makeLightOrb(masterSword.getPosition(), 20, 0.5f, (0+0.13f), 0.0f);
                    Game1.makeLightOrb(masterSword.getPosition(), 20, 0.5f, (0 + 0.13f*2), 0.0f);
                    // The explosion is placed 300 above and 300 further along Z from the sword's
                    // position.
                    Game1.makeParticleExplosion(new Vector3(masterSword.getPosition().X, masterSword.getPosition().Y + 300, masterSword.getPosition().Z + 300), Color.White, 25, 20, 0.5f);
                
        }

        /// <summary>
        /// Common end of every dialogue path that passes it: shows the HUD, releases the camera,
        /// clears the player's camera offset and movement flag, and restores controls.
        /// </summary>
        public void goPlayer()
        {
            Game1.Gui.HideHud = false;
            focusCam = false;

            Game1.player.HasMoved = false;
            Game1.player.CamOffset = Vector2.Zero;
            Game1.player.RemovePlayerControls = false;
        }

        /// <summary>
        /// Adds nothing of its own; all per-frame work, including the tweener, is left to
        /// CutScene.Update.
        /// </summary>
        public override void Update(GameTime gameTime)
        {


            

            base.Update(gameTime);
        }


        /// <summary>
        /// Switches the sword from "hide" to "idle" and starts the strikes 1 second later.
        /// </summary>
        void revealSword()
        {
            masterSword.play("idle");
            tweener.Timer(1f, 0).OnComplete(beginStrikes);
        }
        void beginStrikes()
        {
            // Strikes are started from this repeating 2 second timer's OnBegin callback, while the
            // separate 5 second timer ends the striking phase by calling empowerSword.
            tweener.Timer(2, 0).Repeat(2).OnBegin(strikeOnce);
            tweener.Timer(5, 0).OnComplete(empowerSword);
        }
        void strikeOnce()
        {
            strikeAnvil();
        }
        /// <summary>
        /// Plays the glow and bounce on the sword, bursts light, particles and the blank148 cue,
        /// and sends the hammers home 1 second later.
        /// </summary>
        void empowerSword()
        {
            masterSword.play("glow");
            masterSword.bounce(4.2f, 0.2f, 1);

            Game1.makeLightOrb(masterSword.getPosition(), 20, 0.5f, 0.0f, 0.0f);           
            Game1.makeLightOrb(masterSword.getPosition(), 20, 0.5f, (0 + 0.13f), 0.0f);
            Game1.makeLightOrb(masterSword.getPosition(), 20, 0.5f, (0 + 0.13f * 2), 0.0f);
            Game1.makeRadialLight(masterSword.getPosition(), Color.White, 40, 0.5f, 0, 0.1f);
            // Same offset as in hammerSparks, so both effects appear at one spot.
            Vector3 pos = new Vector3(masterSword.getPosition().X, masterSword.getPosition().Y + 300, masterSword.getPosition().Z + 300);
            Game1.makeParticleExplosion(pos, Color.White, 25, 20, 0.5f);
            Game1.makeParticleExplosion_PerfectCircle(pos, Color.White, 100, 13, 1.0f, 1);
            Game1.playSoundCue("blank148");
            // removeHammers starts 1 second after the burst; its completion in turn leads to
            // getSword.
            tweener.Timer(1, 0).OnComplete(delegate
            {
                removeHammers();
            });
        }
    }
}
