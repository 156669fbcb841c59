/*
 * Stages the scene where a canyon raider sleeps on a bard's harp and the player learns a four-note
 * wake-up song by ear. The chain starts when talkBard is called: each step hands the next to a
 * dialogue line's callback or to a tweener timer, so the steps run in a fixed order from talkBard
 * through startLesson, lessonTwo, startTheSong, turnPlayer, bardTalkAgain, jumpOff, switchNPC and
 * bardTalkLast to goPlayer. Update reads the player's presses against the song while lessonState
 * is 2, and OverlayDraw uses the shared lessonState, lessonNoteIndex and sheetAlpha to draw the
 * note sheet.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class CS_SleepingRaider : CutScene
    {
        /// <summary>
        /// bard is only created in Init when the song is not yet learned, and it is not added to
        /// puppets until switchNPC, so the level's NPC_2 stands in for it until then.
        /// </summary>
        Puppet sleepingRaider;
        Puppet bard;
        Puppet harp;
        Puppet Z;
        Puppet Zz;
        Puppet Zzz;

        /// <summary>
        /// showSheet is the target, and sheetAlpha is the opacity that Update moves toward it in
        /// steps of 0.05 per update.
        /// </summary>
        bool showSheet;
        float sheetAlpha;
        /// <summary>
        /// The notes to play, using Update's codes: 1 up, 2 right, 3 left, 4 down. This song is
        /// left, left, right, left.
        /// </summary>
        int[] song = new int[]{3, 3, 2, 3};
        /// <summary>
        /// lessonState is 0 before the lesson, 1 while the bard demonstrates, 2 while the player
        /// repeats the song and 3 once it has been played correctly.
        /// </summary>
        int lessonState;
        /// <summary>
        /// In state 1 this counts the notes the bard has played so far. In state 2 it indexes the
        /// next note the player must hit.
        /// </summary>
        int lessonNoteIndex;
        Vector3 bardPosition;
        /// <summary>
        /// shownotes and notesTimer drive the random music-note particles that Update spawns while
        /// the song plays.
        /// </summary>
        bool shownotes;
        int notesTimer;

        public CS_SleepingRaider()
        {
            Init();
        }
        public override void Init()
        {
            // An already learned WakeUp song means the scene was finished before, so only the
            // raider and its Z puppets are staged.
            bool alreadyHasSongQuest = false;
            if (Game1.Globals.Learned_Songs.Contains(Globaler.Songs.WakeUp))
            {
                alreadyHasSongQuest = true;
            }

            focusCam = true;
            CameraPosition = Game1.Camera.Center;
            // A duration of 0 makes the camera jump straight to (level width * 32, level height *
            // 32).
            GlideUtils.GlideVector2.TweenVector2(tweener, this, "CameraPosition", new Vector2(Game1.CurrentLevel.Width * 32, Game1.CurrentLevel.Height * 32), 0, 0);

            Vector3 spawnpoint = new Vector3(720, 0, 244);
            if (alreadyHasSongQuest)
            {
                // On a repeat visit the raider sits 204 units further left, at X 516.
                spawnpoint.X -= 204;
            }

            sleepingRaider = new Puppet("sleepingRaider", spawnpoint);
            sleepingRaider.play("sleeping", "none", "none");
            puppets.Add(sleepingRaider);

            if (!alreadyHasSongQuest)
            {
                bard = new Puppet("bard", spawnpoint);
                bard.play("holdHarp", "none", "none");

                // The harp is drawn behind the raider, at Zdepth -35.
                harp = new Puppet("harp", new Vector3(716, 40, 276));
                harp.Zdepth = -35;
                puppets.Add(harp);
            }
            else
            {
                // On a repeat visit the bard NPC_2 is removed.
                foreach (LevelObject lo in Game1.CurrentLevel.LevelObjects)
                {
                    if (lo is NPC_2)
                    {
                        lo.Alive = false;
                    }
                }
            }


            // The three Z puppets all start at the same point above the raider.
            Z = new Puppet("Z", spawnpoint + new Vector3(32, 40, 0));
            Zz = new Puppet("Z", spawnpoint + new Vector3(32, 40, 0));
            Zzz = new Puppet("Z", spawnpoint + new Vector3(32, 40, 0));
            puppets.Add(Z);
            puppets.Add(Zz);
            puppets.Add(Zzz);

            // Each Z drifts 120 right and 100 up while fading to alpha 0 over 4 seconds, repeating
            // forever. Delays of 0, 1.3 and 2.6 seconds stagger them, so a new Z appears about
            // every 1.3 seconds. All three targets are based on Z's position, which is the same as
            // the others' starting position.
            tweener.Tween(Z, new { myX = Z.myX + 120, myY = Z.myY + 100, Zdepth = 10f, Alpha = 0 }, 4, 0).Repeat(-1);
            tweener.Tween(Zz, new { myX = Z.myX + 120, myY = Z.myY + 100, Zdepth = 10f, Alpha = 0 }, 4, 1.3f).Repeat(-1);
            tweener.Tween(Zzz, new { myX = Z.myX + 120, myY = Z.myY + 100, Zdepth = 10f, Alpha = 0 }, 4, 2.6f).Repeat(-1);

        }

        internal void talkBard()
        {
            // Stops the music, hides the HUD and freezes the player before the dialogue.
            // startLesson runs only after the last line is dismissed.
            Game1.SwitchBGMusic("stop", 0.02f, 1.0f);
            Game1.Gui.HideHud = true;
            Game1.player.LockPosition = true;
            Game1.player.LockDirection = true;
            Game1.player.RemovePlayerControls = true;
            if (Game1.player.ghostTimer > 0)
            {
                Game1.player.DeGhostMe();
            }

            Game1.Dialoger.AddLine("Bard: I go downstairs for a moment and this canyon raider falls asleep on my harp.", "", null, "");
            Game1.Dialoger.AddLine("Bard: I smacked him a couple of times, but he won't wake up.", "", null, "");
            Game1.Dialoger.AddLine("Bard: I know a song that can rouse the heaviest of sleepers - perhaps even the dead!", "", null, "");
            Game1.Dialoger.AddLine("Bard: But I need my harp to play it. How ironic...", "", null, "");
            Game1.Dialoger.AddLine("Bard: Oh, I see you are also a purveyor of music. I'll whistle the tune and you repeat it.", startLesson);    
        }

        public void startLesson()
        {
            showSheet = true;
            lessonState = 1;
            lessonNoteIndex = 0;

            float delayMult = 0.8f;

            
            // This fallback position is used only if the level holds no NPC_2. Otherwise the last
            // NPC_2 found sets where the bard's notes appear.
            bardPosition = new Vector3(500, 0, 400);
            foreach (LevelObject lo in Game1.CurrentLevel.LevelObjects)
            {
                if (lo is NPC_2)
                {
                    // With player interaction disabled and a single waypoint action of 0, the bard
                    // NPC cannot be talked to again or wander away during the scene.
                    bardPosition = lo.Position;
                    ((NPC_2)lo).disablePlayerInteraction = 999999;
                    ((NPC_2)lo).TotalWayPoints = 1;
                    ((NPC_2)lo).wayPointAction[0] = 0;
                }
            }

            // The timers fire 0.8 seconds apart, at 0.8, 1.6, 2.4 and 3.2 seconds. Each one raises
            // lessonNoteIndex so OverlayDraw reveals one more note, and plays that note's sound.
            // The cues follow song: the third note, a 2, uses the right-note sound.
            tweener.Timer(1 * delayMult, 0).OnComplete(delegate { lessonNoteIndex = 1; Game1.playSoundCue("blank160"); Game1.Particles.Add(new P_MusicNote(bardPosition + new Vector3(20, 44, 0), 1)); });
            tweener.Timer(2 * delayMult, 0).OnComplete(delegate { lessonNoteIndex = 2; Game1.playSoundCue("blank160"); Game1.Particles.Add(new P_MusicNote(bardPosition + new Vector3(20, 44, 0), 1)); });
            tweener.Timer(3 * delayMult, 0).OnComplete(delegate { lessonNoteIndex = 3; Game1.playSoundCue("blank159"); Game1.Particles.Add(new P_MusicNote(bardPosition + new Vector3(20, 44, 0), 1)); });
            tweener.Timer(4 * delayMult, 0).OnComplete(delegate { lessonNoteIndex = 4; Game1.playSoundCue("blank160"); Game1.Particles.Add(new P_MusicNote(bardPosition + new Vector3(20, 44, 0), 1)); });
            // At 4.0 seconds the bard hands over to the player, and lessonTwo runs after that
            // line.
            tweener.Timer(5 * delayMult, 0).OnComplete(delegate { Game1.Dialoger.AddLine("Bard: Now you play it!", lessonTwo); });
        }
        public void lessonTwo()
        {
            // The animation depends on the instrument the player chose. StopUpdating holds the
            // player in this pose so Update's presses only step the frame.
            if (Game1.player.ChoseGuitar)
            {
                Game1.player.CurrentAnimation = Player.Animations.Guitar;
            }
            else
            {
                Game1.player.CurrentAnimation = Player.Animations.Accordian;
            }
            Game1.player.Frame = 1;
            Game1.player.StopUpdating = true;
            // Setting lessonState to 2 turns on Update's input checking. The index restarts at 0
            // for the player's attempt.
            lessonState = 2;
            lessonNoteIndex = 0;
        }

        public void startTheSong()
        {
            // The song is recorded only once. The achievement check runs only when this addition
            // brings the learned count to exactly 5.
            if (Game1.Globals.Learned_Songs.Contains(Globaler.Songs.WakeUp) == false)
            {
                Game1.Globals.Learned_Songs.Add(Globaler.Songs.WakeUp);
                Game1.Gui.AddGuiTicker(EquipableItem.IngredientList.NewSong, 1);
                if (Game1.Globals.Learned_Songs.Count == 5)
                {
                    Game1.Achievementer.CheckAchievment(15);
                }
            }

            // Hides the sheet and gives the player control back, then sets the player's song
            // fields: MusicSuccessful 3, SongTimer 10000 and SongStartWait 500.
            showSheet = false;
            Game1.player.StopUpdating = false;
            Game1.player.RemovePlayerControls = false;
            Game1.player.MusicSuccessful = 3;
            Game1.player.SongTimer = 10000;
            Game1.player.SongStartWait = 500;

            // Note particles run from 0.5 to 9 seconds, and the raider wakes at 10 seconds.
            tweener.Timer(0.5f, 0).OnComplete(delegate { shownotes = true; });
            tweener.Timer(9.0f, 0).OnComplete(delegate { shownotes = false; });
            tweener.Timer(10f, 0).OnComplete(turnPlayer);
        }

        public void raiderWakeUp2()
        {
            tweener.Timer(1f, 0).OnComplete(turnPlayer);
        }
        /// <summary>
        /// Puts the player back in an idle pose and takes control away again. It then wakes the
        /// raider, removes the Z puppets and moves on after 1 second.
        /// </summary>
        public void turnPlayer()
        {
            showSheet = false;

            Game1.player.CurrentAnimation = Player.Animations.Idle;
            Game1.player.Frame = 0;
            Game1.player.RemovePlayerControls = true;

            sleepingRaider.play("wake", "none", "none");

            Z.Alive = false;
            Zz.Alive = false;
            Zzz.Alive = false;

            tweener.Timer(1, 0).OnComplete(bardTalkAgain);
        }
        public void bardTalkAgain()
        {
            Game1.Dialoger.AddLine("Raider: Ehhh... whaaaa... *yawn*", "", null, "");
            Game1.Dialoger.AddLine("Raider: Oh, sorry! I was so tired after my long journey, I didn't realize I was on your bed.", "", null, "");
            Game1.Dialoger.AddLine("Bard: Get off my harp, please!", jumpOff);
        }

        public void jumpOff()
        {
            Vector3 pos = Vector3.Zero;
            int goR;

            // pos ends up as the last NPC_2's position, or (0,0,0) if there is none. The harp
            // later moves to it.
            foreach (LevelObject lo in Game1.CurrentLevel.LevelObjects)
            {
                if (lo is NPC_2)
                {
                    pos = lo.Position;
                }
            }

            // The raider hops 80 units away from the bard. For example, a raider at X 720 with the
            // bard at X 500 gets 720 - 80 + 160 = 800. A raider left of the bard gets X - 80.
            goR = (int)sleepingRaider.getPosition().X - 80;

            if (sleepingRaider.getPosition().X > pos.X)
            {
                goR += 160;
            }
          
            // The horizontal slide runs for 0.5 seconds while jump lifts the puppet, and the
            // raider steps 20 units forward in Z.
            tweener.Tween(sleepingRaider, new { myX = goR, myZ = sleepingRaider.getPosition().Z + 20}, 0.5f, 0);

            sleepingRaider.showShadow = 1;
            sleepingRaider.jump(32, 0.6f, true, false, false);

            sleepingRaider.play("awake", "none", "none");

            // After 1.5 seconds the harp slides to the bard's spot and hides. switchNPC then swaps
            // the bard NPC for the puppet.
            tweener.Timer(1.5f, 0).OnComplete(delegate
            {
                tweener.Tween(harp, new { myX = pos.X, myZ = pos.Z + 20 }, 0.5f, 0).Ease(Ease.SineInOut).OnComplete(delegate
                {
                    harp.play("hide", "none", "none");
                    switchNPC();
                });
            });
        }

        public void switchNPC()
        {
            // The bard puppet takes the NPC's Se and position, so the NPC it replaces can be
            // removed without a visible jump.
            puppets.Add(bard);
            foreach (LevelObject lo in Game1.CurrentLevel.LevelObjects)
            {
                if (lo is NPC_2)
                {
                    lo.Alive = false;
                    bard.Se = lo.Se;
                    bard.setPosition(lo.Position);
                }
            }

            tweener.Timer(0.5f, 0).OnComplete(delegate
            {
                // The bard plays the harp once, then puts it away and idles. The four cues are
                // spaced 200 ms apart.
                bard.play("playHarpOnce", "putHarpAway", "idle");
                Game1.SControl.playSounds(new List<string>() { "blank161", "blank160", "blank159", "blank158" }, new List<int>() { 200, 200, 200, 200 }, false);
            });
            // At 2.5 seconds the scene moves on to the closing dialogue.
            tweener.Timer(2.5f, 0).OnComplete(delegate
            {
                bardTalkLast();
            });
        }

        public void bardTalkLast()
        {
            bard.play("kill", "none", "none");
            NPC_2 NPC2 = new NPC_2(bard.getPosition());
            NPC2.IDNumber = 48;
            NPC2.linePointer = 115;
            NPC2.Se = bard.Se;
            Game1.CurrentLevel.LevelObjects.Add(NPC2);

            sleepingRaider.play("kill", "none", "none");
            NPC_2 NPC21 = new NPC_2(sleepingRaider.getPosition());
            NPC21.IDNumber = 45;
            NPC21.linePointer = 114;
            NPC21.Se = sleepingRaider.Se;
            Game1.CurrentLevel.LevelObjects.Add(NPC21);

            Game1.Dialoger.AddLine("Bard: Oh good, it's still in tune. Thanks for your help.", "", null, "");          
            Game1.Dialoger.AddLine("Bard: Please come to my cemetery performance. The whole town will be there to listen!", goPlayer);
        }

        public void goPlayer()
        {
            // Undoes the locks set in talkBard and turnPlayer, releases the camera and restarts
            // the music. It also moves the main quest to its next objective and shows a
            // map-updated ticker.
            focusCam = false;
            Game1.player.RemovePlayerControls = false;
            Game1.player.LockDirection = false;
            Game1.player.LockPosition = false;
            Game1.Globals.MainQuestObjective = Globaler.MainGameObjective.dark_talkToOwl;
            Game1.Gui.AddGuiTicker(EquipableItem.IngredientList.MapUpdated, 1);
            Game1.Gui.HideHud = false;
            Game1.SwitchBGMusic();
            Game1.player.HasMoved = false;
            Game1.player.CamOffset = Vector2.Zero;
        }

        public override void Update(GameTime gameTime)
        {
            // At 0.05 per update, a full fade in or out takes about 20 updates. The float can go
            // slightly past 0 or 1.
            if (showSheet)
            {
                if (sheetAlpha < 1)
                {
                    sheetAlpha += 0.05f;
                }
            }
            else
            {
                if (sheetAlpha > 0)
                {
                    sheetAlpha -= 0.05f;
                }
            }

            if (shownotes)
            {
                // Once more than 500 ms have built up, the timer restarts at a random 0–99. The
                // next note therefore comes 401–500 ms later. The random value 0–3 picks one of
                // four offsets and note styles, the same ones used for the four directions.
                notesTimer += gameTime.ElapsedGameTime.Milliseconds;
                if (notesTimer > 500)
                {
                    notesTimer = Game1.RandomNumber.Next(100);
                    int newnote = Game1.RandomNumber.Next(4);
                    if (newnote == 0)
                    {
                        Game1.Particles.Add(new P_MusicNote(bardPosition + new Vector3(20, 44, 0), 1));
                    }
                    else if (newnote == 1)
                    {
                        Game1.Particles.Add(new P_MusicNote(bardPosition + new Vector3(24, 40, 0), 2));
                    }
                    else if (newnote == 2)
                    {
                        Game1.Particles.Add(new P_MusicNote(bardPosition + new Vector3(20, 36, 0), 3));
                    }
                    else if (newnote == 3)
                    {
                        Game1.Particles.Add(new P_MusicNote(bardPosition + new Vector3(16, 40, 0), 4));
                    }
                }
            }

            // Each press steps the instrument frame, wrapping from 3 back to 0. When several
            // directions are pressed in the same update, the last check wins, so down beats left,
            // left beats right and right beats up.
            if (lessonState == 2)
            {
                int musicAction = 0;
                if (Input.PressedUp())
                {
                    Game1.player.Frame++;
                    musicAction = 1;
                }
                if (Input.PressedRight())
                {
                    Game1.player.Frame++;
                    musicAction = 2;
                }
                if (Input.PressedLeft())
                {
                    Game1.player.Frame++;
                    musicAction = 3;
                }
                if (Input.PressedDown())
                {
                    Game1.player.Frame++;
                    musicAction = 4;
                }
                if (Game1.player.Frame > 3)
                {
                    Game1.player.Frame = 0;
                }

                // A press that matches the next note plays that direction's particle and a sound
                // for the chosen instrument. A wrong press sends the player back to the first
                // note.
                if (musicAction > 0)
                {
                    if (musicAction == song[lessonNoteIndex])
                    {
                        if (musicAction == 1)
                        {
                            Game1.Particles.Add(new P_MusicNote(Game1.player.Position + new Vector3(20, 44, 0), 1));
                            Game1.player.Timer = 25;
                            if (Game1.player.ChoseGuitar)
                            {
                                Game1.playSoundCue("blank158");
                            }
                            else
                            {
                                Game1.playSoundCue("blank166");
                            }
                        }
                        else if (musicAction == 2)
                        {
                            Game1.Particles.Add(new P_MusicNote(Game1.player.Position + new Vector3(24, 40, 0), 2));
                            Game1.player.Timer = 25;
                            if (Game1.player.ChoseGuitar)
                            {
                                Game1.playSoundCue("blank159");
                            }
                            else
                            {
                                Game1.playSoundCue("blank167");
                            }
                        }
                        else if (musicAction == 3)
                        {
                            Game1.Particles.Add(new P_MusicNote(Game1.player.Position + new Vector3(20, 36, 0), 3));
                            Game1.player.Timer = 25;
                            if (Game1.player.ChoseGuitar)
                            {
                                Game1.playSoundCue("blank160");
                            }
                            else
                            {
                                Game1.playSoundCue("blank168");
                            }
                        }
                        else if (musicAction == 4)
                        {
                            Game1.Particles.Add(new P_MusicNote(Game1.player.Position + new Vector3(16, 40, 0), 4));
                            Game1.player.Timer = 25;
                            if (Game1.player.ChoseGuitar)
                            {
                                Game1.playSoundCue("blank161");
                            }
                            else
                            {
                                Game1.playSoundCue("blank169");
                            }
                        }

                        lessonNoteIndex++;
                        // After the fourth correct note, state 3 stops further input checks and
                        // the song plays out.
                        if (lessonNoteIndex >= song.Length)
                        {
                            lessonState = 3;
                            startTheSong();    
                        }
                    }
                    else
                    {
                        lessonNoteIndex = 0;
                    }
                }
            }
            base.Update(gameTime);
        }
        public override void OverlayDraw(SpriteBatch spriteBatch)
        {
            // The sheet is hidden while any dialogue line is queued, even while it is fading in.
            if (sheetAlpha > 0 && Game1.Dialoger.DLines.Count < 1)
            {
                // The 90×39 sheet sprite is drawn at 4× scale. Its origin (45,20) centres it
                // horizontally at the screen's middle, 150 pixels above the bottom.
                spriteBatch.Draw(Game1.masterTileset, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight - 150), new Rectangle(304, 656, 90, 39), Color.White * sheetAlpha, 0.0f, new Vector2(45, 20), 4f, SpriteEffects.None, 1f);

                if (lessonState == 1)
                {
                    // During the demonstration, only the first lessonNoteIndex notes are shown, in
                    // step with the bard's timers.
                    for (int n = 0; n < song.Length; n++)
                    {
                        if (n + 1 <= lessonNoteIndex)
                        {
                            // The source column is 389 + 11 × note, and the vertical offset is 32
                            // × (note - 1). For example, note 3 uses column 422 and sits 64 pixels
                            // lower than an up note. Notes are spaced 60 pixels apart, starting
                            // 130 left of centre.
                            int dir = 389 + (11 * song[n]);
                            int mover = (-32 + (32 * song[n]));
                            spriteBatch.Draw(Game1.masterTileset, new Vector2((Game1.ScreenWidth / 2 - 130) + n * 60, (Game1.ScreenHeight - 202) + mover), new Rectangle(dir, 656, 11, 11), Color.White * sheetAlpha, 0.0f, new Vector2(5, 5), 4f, SpriteEffects.None, 1f);                   
                        }
                    }
                }
                else if (lessonState > 1)
                {
                    // While the player repeats the song, notes already hit come from sprite row
                    // 656 and the rest from row 667, so progress shows on the sheet.
                    for (int n = 0; n < song.Length; n++)
                    {
                        if (n < lessonNoteIndex)
                        {
                            int dir = 389 + (11 * song[n]);
                            int mover = (-32 + (32 * song[n]));
                            spriteBatch.Draw(Game1.masterTileset, new Vector2((Game1.ScreenWidth / 2 - 130) + n * 60, (Game1.ScreenHeight - 202) + mover), new Rectangle(dir, 656, 11, 11), Color.White * sheetAlpha, 0.0f, new Vector2(5, 5), 4f, SpriteEffects.None, 1f);                 
                        }
                        else
                        {
                            int dir = 389 + (11 * song[n]);
                            int mover = (-32 + (32 * song[n]));
                            spriteBatch.Draw(Game1.masterTileset, new Vector2((Game1.ScreenWidth / 2 - 130) + n * 60, (Game1.ScreenHeight - 202) + mover), new Rectangle(dir, 667, 11, 11), Color.White * sheetAlpha, 0.0f, new Vector2(5, 5), 4f, SpriteEffects.None, 1f);                             
                        }
                    }
                }           
            }
        }
    }
}
