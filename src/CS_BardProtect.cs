/*
 * Runs a cut scene around a harp-playing bard puppet while the SummonBalloon song is unlearned.
 * bardTalk starts a timed defence in which Update spawns Zombie_Bard enemies and drains the bard's
 * health when they touch him. Defeat runs through interrupted and destroyEnemies; surviving calls
 * success, then learnSong and startLesson, where the bard demonstrates the four-note song. Update
 * checks the player's direction presses against song while OverlayDraw paints the note sheet.
 * learntLesson records the song and hands off to a balloon stand, ending with finishBardDialog and
 * goPlayer. Tweener timers, lessonState, lessonNoteIndex and Game1 globals carry state between
 * steps.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class CS_BardProtect : CutScene
    {
        private Puppet bard;

        /// <summary>
        /// Damage box in world X/Z units. X spans 1340 to 1484, centred on the bard's X of 1412. Y
        /// is 32 * 51 = 1632 and spans 1632 to 1704. Update tests each Zombie_Bard's rectangle
        /// against it.
        /// </summary>
        private Rectangle bardRectangle = new Rectangle(1340, 32 * 51, 144, 72);

        /// <summary>
        /// True from startPlaying until interrupted or success clears it.
        /// </summary>
        public bool songIsPlaying = false;

        /// <summary>
        /// Milliseconds since the last zombie spawn, scaled by Game1.TimeDelta. A spawn happens
        /// once it passes 1400. The count below goes up per spawn and both reset when a defence
        /// starts.
        /// </summary>
        private int enemySpawnTimer = 0;
        private int enemySpawnCount = 0;

        /// <summary>
        /// Gates the whole defence block in Update. It is set when startPlaying's 2-second timer
        /// fires and cleared by interrupted and success.
        /// </summary>
        private bool spawnEnemies;

        /// <summary>
        /// Notes the player must play, in the codes Update gives to presses: 1 up, 2 right, 3 left,
        /// 4 down. The song is therefore right, down, up, right. OverlayDraw also derives each
        /// note's sprite and height from these values.
        /// </summary>
        int[] song = new int[] { 2, 4, 1, 2 };
        /// <summary>
        /// showSheet is the target. Update moves sheetAlpha toward it by 0.05 per update, so a full
        /// fade in or out takes about 20 updates.
        /// </summary>
        bool showSheet = false;
        float sheetAlpha = 0;
       

        /// <summary>
        /// One point is lost per touching zombie per damage check. Below 1, Update calls
        /// interrupted. It is reset to 10 on each defence start.
        /// </summary>
        private int bardHealth = 10;
        /// <summary>
        /// The value is 0 before the lesson, 1 while the bard demonstrates, 2 while the player
        /// plays and 3 once the song is played through.
        /// </summary>
        int lessonState = 0;
        /// <summary>
        /// In state 1 it counts the notes the bard has demonstrated (1 to 4). In state 2 it is the
        /// position in song the player must hit next.
        /// </summary>
        int lessonNoteIndex = 0;
        bool hasSong;
        /// <summary>
        /// True from learntLesson until goPlayer.
        /// </summary>
        public bool FORBARD;

        /// <summary>
        /// Milliseconds left after a hit during which damage checks are skipped.
        /// </summary>
        int bardDamageTimer;
        /// <summary>
        /// Scaled milliseconds of the current defence. Past 67000, Update calls success.
        /// </summary>
        int musicPlayTimer;

        /// <summary>
        /// While set, Update emits a random bard note about every half second. It is switched on
        /// only for the bard's performance in learntLesson.
        /// </summary>
        bool shownotes;
        int notesTimer;

        public CS_BardProtect()
        {
            // Builds the bard at construction when the song is still unlearned.
            this.Init();
        }

        /// <summary>
        /// The bard exists only while SummonBalloon is not yet learned; it goes into both puppets
        /// and puppetList and starts emitting notes. Once the song is known, no bard is made.
        /// Outside editing mode, every Sign in the level is marked not alive instead.
        /// </summary>
        public override void Init()
        {
            if(!Game1.Globals.Learned_Songs.Contains(Globaler.Songs.SummonBalloon))
            {
                bard = new Puppet("bard", new Vector3(1412, 0, 1628));
                bard.play("playHarpForever", "none", "none");
                puppets.Add(bard);
                puppetList.Add(bard);

                startNotes();
            }
            else
            {
                // hide signs
                if (!Game1.EDITING_MODE)
                {
                    foreach (LevelObject v in Game1.CurrentLevel.LevelObjects)
                    {
                        if (v is Sign)
                        {
                            v.Alive = false;
                        }
                    }
                }
                
            }
        }

        public void startNotes()
        {

            // Queues a tweener timer with a repeat count of -1. Its begin callback adds a
            // P_MusicNote at offset (24, 40, 0) from the bard. It needs bard to exist, so it is
            // only called after Init has created it.
            tweener.Timer(1, 0).Repeat(-1).OnBegin(() =>
            {
                Game1.Particles.Add(new P_MusicNote(bard.getPosition() + new Vector3(24, 40, 0), 2));
            });
        }


        /// <summary>
        /// Stops the harp loop, the tweener and the music. It then picks dialogue from
        /// BardProtect_State: 0 gives the introduction and moves the state to 1, and 1 gives the
        /// retry lines. Both hand startPlaying to the last line. Any other state gets no dialogue.
        /// </summary>
        public void bardTalk()
        {
            bard.play("putHarpAway", "idle", "none");
            // Same tweener that holds the repeating note timer queued by startNotes.
            this.tweener.CancelAndComplete();
            Game1.SwitchBGMusic("stop", 0.01f, 1.0f);

            if (Game1.Globals.BardProtect_State == 0)
            {
                Game1.Globals.BardProtect_State = 1;// intro = done
                Game1.Dialoger.AddLine("Bard: Hey! It's you again! Could you hang out for a sec? I'm trying to remember how this song goes.");
                Game1.Dialoger.AddLine("Bard: I just need to focus for a bit but I keep getting interrupted! Keep an eye out for me while I play!", startPlaying);
            }
            else if (Game1.Globals.BardProtect_State == 1)
            {
                Game1.Dialoger.AddLine("Bard: That wasn't long enough, I need more time to figure it out.");
                Game1.Dialoger.AddLine("Bard: Try and keep the zombies back a little longer.", startPlaying);
            }
            
        }

        /// <summary>
        /// Lowers every Sign 2000 units in Z for the duration of the defence; interrupted raises
        /// them back. After a 2-second timer, the callback restarts the notes and music, resets the
        /// counters and health, and sets spawnEnemies. Resetting inside the callback means a retry
        /// after a defeat starts from zero.
        /// </summary>
        public void startPlaying()
        {
            bard.play("removeHarp", "playHarpForever", "none");

            songIsPlaying = true;
            foreach (LevelObject v in Game1.CurrentLevel.LevelObjects)
            {
                if (v is Sign)
                {
                    v.Position.Z -= 2000;
                }
            }
            this.tweener.Timer(2.0f, 0).OnComplete(delegate {
                startNotes();
                Game1.SwitchBGMusic("BT2_PirateCamp", 0.04f, 1f);
                spawnEnemies = true;
                this.enemySpawnCount = 0;
                this.enemySpawnTimer = 0;
                this.musicPlayTimer = 0;
                bardHealth = 10;
                bardDamageTimer = 0;
            });
        }

        /// <summary>
        /// Update calls this once bardHealth drops below 1. Clearing spawnEnemies keeps later
        /// updates from reaching the defence block again. The dialogue line's callback,
        /// destroyEnemies, removes the zombies.
        /// </summary>
        public void interrupted()
        {
            this.songIsPlaying = false;

            this.tweener.CancelAndComplete();
            bard.play("putHarpAway", "idle", "none");
            Game1.SwitchBGMusic("stop", 0.01f, 1f);
            bard.jump(50, 0.3f);
            Game1.Dialoger.AddLine("Bard: I can't focus!!! It's hopeless.", destroyEnemies);
            spawnEnemies = false;

            foreach (LevelObject v in Game1.CurrentLevel.LevelObjects)
            {
                if (v is Sign)
                {
                    v.Position.Z += 2000;
                }
            }
        }

        /// <summary>
        /// Runs two timers on the tweener. At 0.6 s every Zombie_Bard in the level dies, with a
        /// flash, shockwave and camera shake. At 1 s the bard's closing line is queued with
        /// stopFocus, which releases the camera focus set here. BardProtect_State stays 1, so the
        /// next bardTalk gives the retry lines.
        /// </summary>
        public void destroyEnemies()
        {
            bard.jump(50, 0.3f);
            this.focusCameraOnTarget(new Vector2(bard.getPosition().X, bard.getPosition().Z), 0.5f);
            this.tweener.Timer(0.6f, 0).OnComplete(delegate
            {
                foreach (Enemy v in Game1.CurrentLevel.Enemies)
                {
                    if(v is Zombie_Bard)
                    {
                        v.Die();
                    }
                }
                Game1.playSoundCue("blank180");
                Game1.fadeController.flashScreen(Color.White, null, 0f, 1f, 0.25f, true, 1);
                this.createShockWave(bard.getPosition(), 0, 20);
                Game1.Camera.Shake(35, 0.95f);
            });


            this.tweener.Timer(1, 0).OnComplete(delegate
            {
                Game1.Dialoger.AddLine("Bard: I'll never remember this song!", stopFocus);
            });
        }

        public void stopFocus()
        {
            focusCam = false;
        }

        /// <summary>
        /// Update calls this after 67000 scaled milliseconds. Unlike destroyEnemies, the zombies
        /// die at once. The 0.6 s timer then plays the effects, stops the music and queues the line
        /// whose callback is learnSong.
        /// </summary>
        public void success()
        {
            
            this.spawnEnemies = false;
            this.tweener.CancelAndComplete();
            this.songIsPlaying = false;
            this.focusCameraOnTarget(new Vector2(bard.getPosition().X, bard.getPosition().Z), 0.5f);
            bard.jump(50, 0.3f);

            foreach (Enemy v in Game1.CurrentLevel.Enemies)
            {
                if (v is Zombie_Bard)
                {
                    v.Die();
                }
            }

            this.tweener.Timer(0.6f, 0).OnComplete(delegate
            {
                Game1.playSoundCue("blank180");
                bard.play("putHarpAway", "idle", "none");
                Game1.SwitchBGMusic("stop", 0.01f, 1f);
                Game1.fadeController.flashScreen(Color.White, null, 0f, 1f, 0.25f, true, 1);
                this.createShockWave(bard.getPosition(), 0, 20);
                Game1.Camera.Shake(35, 0.95f);

                Game1.Dialoger.AddLine("Bard: Eureka! I've remembered the song! Come and stand before me. I shall teach you this wonderful tune!", learnSong);

            });
        }


        /// <summary>
        /// Takes control from the player and walks them to the side of the bard they already stand
        /// on. The target is 130 units left of him if their X is smaller, otherwise 130 units
        /// right. The lesson starts 2 seconds later.
        /// </summary>
        public void learnSong()
        {
            Game1.player.RemovePlayerControls = true;

            if (Game1.player.Position.X < bard.getPosition().X)
            {
                Game1.player.MoveToPosition(bard.getPosition() + new Vector3(-130, 0, 0), 2);
            }
            else
            {
                Game1.player.MoveToPosition(bard.getPosition() + new Vector3(130, 0, 0), 4);
            }

            this.tweener.Timer(2.0f, 0).OnComplete(startLesson);
        }

        public override void Update(GameTime gameTime)
        {
            if (this.spawnEnemies)
            {
                // Milliseconds is only the millisecond part of the frame's TimeSpan, truncated to
                // int each frame after scaling. At 16 ms and TimeDelta 1.0 it adds 16, so the
                // timer passes 1400 after 88 frames (1408).
                this.enemySpawnTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (this.enemySpawnTimer > 1400)
                {
                    this.enemySpawnTimer = 0;
                    this.enemySpawnCount++;

                    // Chooses a grid column and row. Grid_Collision is indexed row first, then
                    // column.
                    int spawnX = Game1.RandomNumber.Next(13, 29);
                    int spawnY = Game1.RandomNumber.Next(22, 33);

                    // Draws again until the chosen cell's collision value is 0.
                    while (Game1.CurrentLevel.Grid_Collision[spawnY, spawnX] != 0)
                    {
                        spawnX = Game1.RandomNumber.Next(13, 29);
                        spawnY = Game1.RandomNumber.Next(22, 33);
                    }
                    // Places the zombie at the cell centre. Column 13, row 22 gives x = 13 * 64 +
                    // 32 = 864 and z = 22 * 64 + 32 = 1440. The zombie also receives the bard's
                    // position.
                    Game1.CurrentLevel.Enemies.Add(new Zombie_Bard(new Vector3(spawnX * 64 + 32, 0, spawnY * 64 + 32), bard.getPosition()));
                }

                if (bardDamageTimer > 0)
                {
                    bardDamageTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                }
                else
                {
                    // Every intersecting Zombie_Bard in this pass costs one point, so three
                    // touching zombies take 3 at once. The 1000 ms timer set on a hit then skips
                    // checks until it runs out.
                    foreach (Enemy ment in Game1.CurrentLevel.Enemies)
                    {
                        if (ment is Zombie_Bard)
                        {
                            if (bardRectangle.Intersects(ment.GetRectangle()))
                            {
                                bardHealth--;
                                bardDamageTimer = 1000;
                                bard.play("damaged", "playHarpForever", "none");
                            }
                        }
                    }
                }

                // Runs only once per defeat, because interrupted clears spawnEnemies.
                if (bardHealth < 1)
                {
                    this.interrupted();
                }

                musicPlayTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (musicPlayTimer > 67000)
                {
                    this.success();
                }

            }

            if (this.shownotes)
            {
                // Uses unscaled milliseconds, unlike the defence timers above.
                notesTimer += gameTime.ElapsedGameTime.Milliseconds;
                if (notesTimer > 500)
                {
                    // Restarting from a random value rather than 0 staggers the notes. A restart
                    // at 90 leaves only about 410 ms until the next note.
                    notesTimer = Game1.RandomNumber.Next(100);

                    // Picks one of four note variants, each at its own offset from the bard. The
                    // offsets match those used for the player's notes in the lesson.
                    int n = Game1.RandomNumber.Next(4);
                    if (n == 0)
                    Game1.Particles.Add(new P_MusicNote(bard.getPosition() + new Vector3(20, 44, 0), 1));
                    else if (n == 1)
                    Game1.Particles.Add(new P_MusicNote(bard.getPosition() + new Vector3(24, 40, 0), 2));
                    else if (n == 2)
                    Game1.Particles.Add(new P_MusicNote(bard.getPosition() + new Vector3(20, 36, 0), 3));
                    else if (n == 3)
                    Game1.Particles.Add(new P_MusicNote(bard.getPosition() + new Vector3(16, 40, 0), 4));
                }
            }

            if (showSheet)
            {
                // There is no clamp, so the value can end slightly past 1 or below 0. OverlayDraw
                // only tests whether it is above 0.
                if(sheetAlpha < 1)
                {
                    sheetAlpha += 0.05f;
                }
            }
            else
            {
                if(sheetAlpha > 0)
                {
                    sheetAlpha -= 0.05f;
                }
            }


            // On the player's turn, each direction press advances the instrument frame, wrapping
            // from above 3 to 0, and sets a note code. If several directions are pressed in one
            // update, the last one checked wins, so Down overrides the rest.
            if(lessonState == 2)
            {
                int notePressed = 0;
                if (Input.PressedUp())
                {
                    Game1.player.Frame++;
                    notePressed = 1;
                }
                if(Input.PressedRight())
                {
                    Game1.player.Frame++;
                    notePressed = 2;
                }
                if (Input.PressedLeft())
                {
                    Game1.player.Frame++;
                    notePressed = 3;
                }
                if (Input.PressedDown())
                {
                    Game1.player.Frame++;
                    notePressed = 4;
                }
                if(Game1.player.Frame > 3)
                {
                    Game1.player.Frame = 0;
                }

                if (notePressed > 0)
                {
                    // A correct note shows its particle, plays a cue chosen by ChoseGuitar and
                    // advances lessonNoteIndex. A wrong note sends the index back to 0, and the
                    // wrong press does not count as a new first note. With song {2, 4, 1, 2},
                    // Right, Down, Left resets to 0, while Right, Down, Up, Right finishes.
                    if(notePressed == song[lessonNoteIndex])
                    {
                        if(notePressed == 1)
                        {
                            Game1.Particles.Add(new P_MusicNote(Game1.player.Position + new Vector3(20, 44, 0), 1));
                           
                            Game1.player.Timer = 25;
                            if(Game1.player.ChoseGuitar)
                            {
                                Game1.playSoundCue("blank158");
                            }
                            else
                            {
                                Game1.playSoundCue("blank166");
                            }
                             
                        }
                        else if(notePressed == 2)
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
                        else if(notePressed == 3)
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
                        else if(notePressed == 4)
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
                        // After the fourth correct note the index equals song.Length (4). State 3
                        // ends input handling, and learntLesson runs in the same update.
                        if (lessonNoteIndex >= song.Length)
                        {
                            // LEARNED SONG YAY
                            lessonState = 3;
                            learntLesson();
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


        /// <summary>
        /// Sets the player's instrument pose from ChoseGuitar, freezes their updates and silences
        /// the music. The bard then demonstrates on timers 0.8 s apart, each raising
        /// lessonNoteIndex so OverlayDraw reveals one more note. The cues match those Update plays
        /// for guitar notes 2, 4, 1, 2. At 4.0 s the bard's line hands off to lessonTwo.
        /// </summary>
        public void startLesson()
        {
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
            Game1.SwitchBGMusic("stop", 0.02f, 1f);
            Game1.player.SongTimer = -1;

            showSheet = true;
            lessonState = 1;
            lessonNoteIndex = 0;
            float noteSpeed = 0.8f;

            this.tweener.Timer(1 * noteSpeed, 0).OnComplete(delegate
            {
                lessonNoteIndex = 1;
                bard.play("playHarp1", "none", "none");
                Game1.playSoundCue("blank159");
                Game1.Particles.Add(new P_MusicNote(bard.getPosition() + new Vector3(20, 44, 0), 1));
            });
            this.tweener.Timer(2*noteSpeed, 0).OnComplete(delegate
            {
                lessonNoteIndex = 2;
                bard.play("playHarp4", "none", "none");
                Game1.playSoundCue("blank161");
                Game1.Particles.Add(new P_MusicNote(bard.getPosition() + new Vector3(20, 44, 0), 1));
            });
            this.tweener.Timer(3*noteSpeed, 0).OnComplete(delegate
            {
                lessonNoteIndex = 3;
                bard.play("playHarp3", "none", "none");
                Game1.playSoundCue("blank158");
                Game1.Particles.Add(new P_MusicNote(bard.getPosition() + new Vector3(20, 44, 0), 1));
            });
            this.tweener.Timer(4*noteSpeed, 0).OnComplete(delegate
            {
                lessonNoteIndex = 4;
                bard.play("playHarp2", "none", "none");
                Game1.playSoundCue("blank159");
                Game1.Particles.Add(new P_MusicNote(bard.getPosition() + new Vector3(20, 44, 0), 1));
            });
            this.tweener.Timer(5*noteSpeed, 0).OnComplete(delegate
            {
                bard.play("holdHarp", "none", "none");
                Game1.Dialoger.AddLine("Bard: Why don't you give it a try.", lessonTwo);
            });
        }

        /// <summary>
        /// Starts reading the player's presses from the first note. OverlayDraw now shows the whole
        /// song, with unplayed notes in the second sprite row.
        /// </summary>
        public void lessonTwo()
        {
            lessonState = 2;
            lessonNoteIndex = 0;
        }

        /// <summary>
        /// Adds SummonBalloon only if it is absent, so the ticker and the check for exactly 5
        /// learned songs run at most once. Sets BardProtect_State to 10, fades the sheet and lets
        /// the player update again while keeping controls removed. The bard plays from 0.5 s to
        /// 11.5 s and puts the harp away at 12 s. At 12 s, an unsaved, hidden BalloonStand is also
        /// placed at his position and told to call its balloon.
        /// </summary>
        public void learntLesson()
        {

            if (!Game1.Globals.Learned_Songs.Contains(Globaler.Songs.SummonBalloon))
            {
                Game1.Gui.AddGuiTicker(EquipableItem.IngredientList.NewSong, 1);
                Game1.Globals.Learned_Songs.Add(Globaler.Songs.SummonBalloon);
                if (Game1.Globals.Learned_Songs.Count == 5)
                {
                    Game1.Achievementer.CheckAchievment(15);
                }
            }

            Game1.Globals.BardProtect_State = 10;

            showSheet = false;
            Game1.player.StopUpdating = false;
            Game1.player.RemovePlayerControls = true;

            FORBARD = true;

            Game1.player.MusicSuccessful = 2;
            Game1.player.SongTimer = 12500;
            Game1.player.SongStartWait = 500;
            this.tweener.Timer(0.5f, 0).OnComplete(delegate
            {
                bard.play("playHarpForever", "none", "none");
                shownotes = true;
            });
            this.tweener.Timer(11.5f, 0).OnComplete(delegate
            {
                bard.play("holdHarp", "none", "none");
            });
            this.tweener.Timer(12.0f, 0).OnComplete(delegate
            {
                bard.play("putHarpAway", "none", "none");
                shownotes = false;

                BalloonStand b = new BalloonStand(bard.getPosition() + new Vector3(0,0,0));
                b.SaveToMap = false;
                b.hideStand = true;
                Game1.CurrentLevel.LevelObjects.Add(b);
                b.CallBalloonForBard();
            });
        }

        public void BardHopInBalloon()
        {
            // The jump is given 0.3 s, and finishBardDialog follows on a timer of the same length.
            bard.jump(70, 0.6f);
            this.tweener.Timer(0.3f, 0).OnComplete(finishBardDialog);
        }

        /// <summary>
        /// Marks every BalloonStand in the level as holding the bard, not only the one made in
        /// learntLesson. It then resets the player and queues the farewell line with goPlayer as
        /// its callback.
        /// </summary>
        public void finishBardDialog()
        {
            bard.play("hide", "none", "none");
            foreach (LevelObject v in Game1.CurrentLevel.LevelObjects)
            {
                if (v is BalloonStand)
                {
                    (v as BalloonStand).bardIn = true;
                }
            }
            Game1.player.ClearPlayer();
            Game1.player.SongTimer = 0;
            Game1.Dialoger.AddLine("Bard: I'm getting out of here. Play the song when you need the balloon, and it will come for you.", goPlayer);
        }

        /// <summary>
        /// Sends every BalloonStand away, clears FORBARD, and gives control, the HUD and the
        /// default music back to the player.
        /// </summary>
        public void goPlayer()
        {
            foreach (LevelObject v in Game1.CurrentLevel.LevelObjects)
            {
                if (v is BalloonStand)
                {
                    (v as BalloonStand).BardLeave();
                }
            }

            FORBARD = false;
            Game1.Gui.HideHud = false;
            this.focusCam = false;
            Game1.player.RemovePlayerControls = false;
            Game1.player.ClearPlayer();
            Game1.player.Direction = 3;
            Game1.SwitchBGMusic();
        }

        public override void OverlayDraw(SpriteBatch spriteBatch)
        {
            // Nothing is drawn while fully transparent or while any dialogue line is queued.
            if(sheetAlpha > 0)
            {
                if (Game1.Dialoger.DLines.Count < 1)
                {
                    spriteBatch.Draw(Game1.masterTileset, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight - 150), new Rectangle(304, 656, 90, 39), Color.White * sheetAlpha, 0, new Vector2(45, 20), 4, SpriteEffects.None, 1);

                    // During the demonstration, only the first lessonNoteIndex notes appear. i + 1
                    // <= lessonNoteIndex is the same test as i < lessonNoteIndex.
                    if(lessonState == 1)
                    {
                        for (int i = 0; i < song.Length; i++)
                        {
                            if (i + 1 <= lessonNoteIndex)
                            {
                                // Source x = 389 + 11 * note and vertical offset y = -32 + 32 *
                                // note, so note 1 sits at 0 and note 4 is 96 pixels lower. Slots
                                // are 60 pixels apart, starting 130 left of centre. The first note
                                // 2 uses source x 411 and offset 32.
                                int x = 389 + 11 * song[i];
                                int y = -32 + 32 * song[i];
                                spriteBatch.Draw(Game1.masterTileset, new Vector2(Game1.ScreenWidth / 2 - 130 + i * 60, Game1.ScreenHeight - 88 - 110 + y), new Rectangle(x, 656, 11, 11), Color.White * sheetAlpha, 0, new Vector2(5, 5), 4, SpriteEffects.None, 1);
                            }
                        }
                    }
                    else if(lessonState > 1)
                    {
                        // Every note is drawn: played ones from source row 656, remaining ones
                        // from row 667. In state 3 the index is 4, so all notes show as played
                        // while the sheet fades.
                        for (int i = 0; i < song.Length; i++)
                        {
                            if (i < lessonNoteIndex)
                            {
                                int x = 389 + 11 * song[i];
                                int y = -32 + 32 * song[i];
                                spriteBatch.Draw(Game1.masterTileset, new Vector2(Game1.ScreenWidth / 2 - 130 + i * 60, Game1.ScreenHeight - 88 - 110 + y), new Rectangle(x, 656, 11, 11), Color.White * sheetAlpha, 0, new Vector2(5, 5), 4, SpriteEffects.None, 1);
                            }
                            else
                            {
                                int x = 389 + 11 * song[i];
                                int y = -32 + 32 * song[i];
                                spriteBatch.Draw(Game1.masterTileset, new Vector2(Game1.ScreenWidth / 2 - 130 + i * 60, Game1.ScreenHeight - 88 - 110 + y), new Rectangle(x, 667, 11, 11), Color.White * sheetAlpha, 0, new Vector2(5, 5), 4, SpriteEffects.None, 1);
                            }
                        }
                    }
                    
                }
                
            }
            
        }
    }
}
