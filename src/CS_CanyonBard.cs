/*
 * Runs the canyon bard scene as a chain of callbacks. Reaching a trigger area starts the bard's
 * warning, the walls rise and the mayor boss appears. A second chain frees the bard from the cage,
 * offers an instrument and teaches a four-note song. Each step hands off to the next through
 * dialogue-line callbacks or tweener timers, so those callbacks fix the order of steps. Update
 * polls the trigger, fades the song sheet, spawns ambient notes and, while lessonState is 2,
 * checks arrow presses against song. OverlayDraw reads showSheet, sheetAlpha, lessonState and
 * lessonNoteIndex to draw the sheet and its notes.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace BlossomTales2
{

    public class CS_CanyonBard : CutScene
    {

        /// <summary>
        /// Created only in Init when the quest objective has not passed canyons_talkToBard. Update
        /// treats a non-null bard as the sign that the scene is placed.
        /// </summary>
        Puppet cage;
        Puppet bard;

        /// <summary>
        /// Set once the player enters the trigger rectangle, so goBard starts only a single time.
        /// </summary>
        bool inited;
        bool showSheet;
        /// <summary>
        /// Opacity of the song sheet, stepped by 0.05 per Update toward 1 or 0 depending on
        /// showSheet. A full fade takes about 20 updates.
        /// </summary>
        float sheetAlpha;

        /// <summary>
        /// Expected input sequence, where 1 is Up, 2 is Right, 3 is Left and 4 is Down as mapped in
        /// Update, so here it is Down, Left, Right, Down. OverlayDraw also uses each value to pick
        /// a note sprite column and height.
        /// </summary>
        int[] song = { 4, 3, 2, 4 };

        /// <summary>
        /// lessonState is set to 1 in startLesson, to 2 in lessonTwo and to 3 in Update when the
        /// last note is matched.
        /// </summary>
        int lessonState; //0==not playing, 1==showing song, 2==playing sheet, 3==done
        /// <summary>
        /// During the demo this counts notes the bard has played (0 to 4). During practice it is
        /// the index into song of the next expected note, and a wrong note resets it to 0.
        /// </summary>
        int lessonNoteIndex;
        bool shownotes;
        /// <summary>
        /// Milliseconds since the last ambient note while shownotes is on. It is reset to a random
        /// 0 to 99 after each spawn.
        /// </summary>
        int notesTimer;

        public CS_CanyonBard()
            : base()
        {

            // Init runs from the constructor, so the puppets, cage backbar and blocking rect exist
            // as soon as the scene is built.
            Init();
        }
        public override void Init()
        {
            // Scene objects are placed only while the objective is at or before
            // canyons_talkToBard. Otherwise only the wall lowering below runs.
            if (Game1.Globals.MainQuestObjective <= Globaler.MainGameObjective.canyons_talkToBard)
            {
                // 3600 / 5 and 6440 / 5 divide exactly, giving (720, 0, 1288).
                cage = new Puppet("cage", new Vector3(3600 / 5, 0, 6440 / 5));
                cage.Zdepth -= 20;
                bard = new Puppet("bard", new Vector3(724, 0, 1260));
                puppets.Add(cage);
                puppets.Add(bard);

                puppetList.Add(cage);
                puppetList.Add(bard);

                AnimTile ee = AnimationsTypes.ReturnTile("canyonlands/cageBackbar-22x16x1");
                // Evaluates to (680, 1184).
                ee.position = new Vector2(3400 / 5, 5920 / 5);
                Game1.CurrentLevel.Animations.Add(ee);

                //block entrance
                CollisionRect cr = new CollisionRect(new Vector3(672, 0, 1216));
                cr.Size = new Vector3(26, 0, 18);
                Game1.CurrentLevel.LevelObjects.Add(cr);
            }
            // Walls start lowered on every Init. raiseWalls later sets their height to 1 to close
            // the area.
            foreach (LevelObject l in Game1.CurrentLevel.LevelObjects)
            {
                if (l is RaisingWall)
                {
                    l.Size.Y = 0;
                }
            }
        }
        public void goBard()
        {
            // The camera pans to (988, 1400) and calls talkBard on arrival. Meanwhile the player
            // is walked to (992, 1532) with controls and HUD removed.
            this.focusCameraOnTarget(new Vector2(988, 1400), 2, talkBard);
            Game1.player.RemovePlayerControls = true;
            Game1.player.MoveToPosition(new Vector3(992, 0, 1532), 1);
            Game1.Gui.HideHud = true;

            Game1.SwitchBGMusic("stop", 0.01f, 1);
        }
        public void talkBard()
        {
            bard.bounce(4.2f, 0.2f);
            Game1.Dialoger.AddLine("Bard: Woe is you, lass, for you've been led astray!");
            Game1.Dialoger.AddLine("Bard: Again, he's used cunning to ensnare and betray!");
            Game1.Dialoger.AddLine("Lily: ...");
            // The callback on the last line continues the chain to raiseWalls once the player
            // closes it.
            Game1.Dialoger.AddLine("Bard: It's a trap!", raiseWalls);
        }
        public void raiseWalls()
        {
            // Both timers are set in the same call, so the walls close at 0.3 s and the mayor
            // spawns at 0.8 s, walls first.
            tweener.Timer(0.3f).OnComplete(() =>
            {
                foreach (LevelObject o in Game1.CurrentLevel.LevelObjects)
                {
                    if (o is RaisingWall)
                    {
                        o.Size.Y = 1;
                    }
                }
            });
            tweener.Timer(0.8f).OnComplete(goMayor);
        }
        public void goMayor()
        {

            Game1.playSoundCue("blank082");

            // The spawn point works out to (992, 600, 1348).
            Game1.CurrentLevel.Enemies.Add(new BossMayor(new Vector3(992, 600, 1356) - new Vector3(0, 0, 8)));

            tweener.Timer(2).OnComplete(talkMayor);
        }
        public void talkMayor()
        {
            // Every BossMayor in the level bounces, not only the one spawned in goMayor.
            foreach (Enemy en in Game1.CurrentLevel.Enemies)
            {
                if (en is BossMayor)
                {
                    en.bounce(4.2f, 0.12f);
                }
            }
            Game1.Dialoger.AddLine("Mayor: Silly girl. I thank you for coming here, but more importantly, for freeing the <A>Minotaur <A>King!", "bounceMayor");
            Game1.Dialoger.AddLine("Mayor: What was it like standing in the presence of such power and majesty?", "bounceMayor");
            Game1.Dialoger.AddLine("Mayor: Long was he banished, yet they say his abilities remain extraordinary!", "bounceMayor");
            // These lines pass string keys instead of delegates. What those keys run is resolved
            // outside this class.
            Game1.Dialoger.AddLine("Mayor: Nothing shall stand in the way of his return!", "mayorStartFight");
        }
        /// <summary>
        /// Starts the fight on each BossMayor, switches to boss music, and hands control and HUD
        /// back to the player.
        /// </summary>
        public void startFight()
        {
            Game1.SwitchBGMusic("BT2_Boss_Mini", 2f, 1f);

            foreach (Enemy en in Game1.CurrentLevel.Enemies)
            {
                if (en is BossMayor)
                {
                    (en as BossMayor).startFight();
                }
            }

            Game1.player.RemovePlayerControls = false;
            Game1.Gui.HideHud = false;
        }
        /// <summary>
        /// Begins the cage release. It lowers the walls again and pans to (988, 1400), calling
        /// openCage on arrival, while the player is walked to (992, 1468) without controls.
        /// </summary>
        public void positionCam()
        {
            foreach (LevelObject l in Game1.CurrentLevel.LevelObjects)
            {
                if (l is RaisingWall)
                {
                    l.Size.Y = 0;
                }
            }

            this.focusCameraOnTarget(new Vector2(988, 1400), 2, openCage);
            Game1.player.RemovePlayerControls = true;
            Game1.player.MoveToPosition(new Vector3(992, 0, 1468), 1);
            Game1.Gui.HideHud = true;
        }
        public void openCage()
        {
            cage.play("opening", "open");
            Game1.playSoundCue("chestOpen");
            // The bard walks out 1 s after the cage starts opening.
            tweener.Timer(1).OnComplete(walkOutCage);
        }
        public void walkOutCage()
        {
            bard.play("run");
            // Two chained tweens move the bard to Z 1348 over 0.8 s, then to X 852 over 1 s, then
            // call bardTalk1.
            tweener.Tween(bard, new { myZ = 1348 }, 0.8f).OnComplete(() =>
            {
                tweener.Tween(bard, new { myX = 852 }, 1).OnComplete(bardTalk1);
            });
        }
        public void bardTalk1()
        {
            bard.play("idle");

            Game1.Dialoger.AddLine("Bard: Thank you, young warrior. It was cramped in that cage.");
            Game1.Dialoger.AddLine("Bard: I was attacked unexpectedly by that misguided mage.");
            Game1.Dialoger.AddLine("Bard: As a reward, I will gift you an instrument most wondrous!");
            // The callback on this unfinished line hands over to kidsInterupt.
            Game1.Dialoger.AddLine("Bard: A flute with a voice that to all sounds quite-", kidsInterupt);
        }
        public void kidsInterupt()
        {
            Game1.Narrator.AddLine("Chrys: Pffft, again? Didn't <B>Lily get one of those flutes that look like a potato last time?", 1, "", null, 2000);
            Game1.Narrator.AddLine("Lily: Nope. You're thinking of the other stories.", 11, "", null, 2000);
            Game1.Narrator.AddLine("Chrys: Yeah, well... I think the bard should give <B>Lily a cool guitar!", 1, "", null, 2000);
            Game1.Narrator.AddLine("Lily: Boring. How about an accordion like the one you have, Grandpa!", 11, "", null, 2000);
            // Offers two answers under the key bardInstrumentChoice. Resolving that key happens
            // outside this class.
            Game1.Narrator.AddLine("Grandpa: Oohooo! Very well. The grateful bard offered <B>Lily...", 12, "bardInstrumentChoice", new string[] { "A guitar!", "An accordion!" }, 2000);
        }
        public void giveAccordion()
        {
            tweener.Timer(2).OnComplete(lessonPre);
            // ChoseGuitar decides the player animation in startLesson and the sound cues for
            // correct notes in Update.
            Game1.player.ChoseGuitar = false;
            Game1.player.GiveItem(EquipableItem.ItemList.Accordian, true);
        }
        public void giveGuitar()
        {
            tweener.Timer(2).OnComplete(lessonPre);
            Game1.player.ChoseGuitar = true;
            Game1.player.GiveItem(EquipableItem.ItemList.Guitar, true);
        }
        public void lessonPre()
        {
            bard.play("removeHarp");
            Game1.Dialoger.AddLine("Bard: Listen carefully and prepare to follow along.");
            Game1.Dialoger.AddLine("Bard: What I will teach you is no ordinary song!", startLesson);
        }
        /// <summary>
        /// Freezes the player on frame 1 of the chosen instrument, shows the sheet and has the bard
        /// play the song. With speed 0.8, the notes fall at 0.8, 1.6, 2.4 and 3.2 s and the prompt
        /// at 4.0 s.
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

            showSheet = true;
            lessonState = 1;
            lessonNoteIndex = 0;

            float speed = 0.8f;

            tweener.Timer(1 * speed).OnComplete(() =>
            {
                // Each step raises lessonNoteIndex, so OverlayDraw reveals one more note in state
                // 1 while the bard plays the matching harp animation.
                lessonNoteIndex = 1;
                bard.play("playHarp1");
                Game1.playSoundCue("blank161");
                Game1.Particles.Add(new P_MusicNote(bard.getPosition() + new Vector3(20, 44, 0), 1));
            });
            tweener.Timer(2 * speed).OnComplete(() =>
            {
                lessonNoteIndex = 2;
                bard.play("playHarp4");
                Game1.playSoundCue("blank160");
                Game1.Particles.Add(new P_MusicNote(bard.getPosition() + new Vector3(20, 44, 0), 1));
            });
            tweener.Timer(3 * speed).OnComplete(() =>
            {
                lessonNoteIndex = 3;
                bard.play("playHarp3");
                Game1.playSoundCue("blank159");
                Game1.Particles.Add(new P_MusicNote(bard.getPosition() + new Vector3(20, 44, 0), 1));
            });
            tweener.Timer(4 * speed).OnComplete(() =>
            {
                lessonNoteIndex = 4;
                bard.play("playHarp1");
                Game1.playSoundCue("blank161");
                Game1.Particles.Add(new P_MusicNote(bard.getPosition() + new Vector3(20, 44, 0), 1));
            });
            tweener.Timer(5 * speed).OnComplete(() =>
            {
                bard.play("holdHarp");
                // Closing this line moves to lessonTwo, which opens player input.
                Game1.Dialoger.AddLine("Bard: Now you try! Come on, don't be shy!", lessonTwo);
            });
        }
        public void lessonTwo()
        {
            // Resetting the index makes the player start the song from its first note.
            lessonState = 2;
            lessonNoteIndex = 0;
        }
        /// <summary>
        /// Called from Update once all four notes are matched.
        /// </summary>
        public void startTheSong()
        {

            // Only the first success adds the song and shows the ticker, so a replay never adds it
            // twice.
            if (!Game1.Globals.Learned_Songs.Contains(Globaler.Songs.OpenSesame))
            {
                Game1.Gui.AddGuiTicker(EquipableItem.IngredientList.NewSong, 1);
                Game1.Globals.Learned_Songs.Add(Globaler.Songs.OpenSesame);
            }

            showSheet = false;
            Game1.player.StopUpdating = false;
            Game1.player.RemovePlayerControls = true;
            Game1.player.MusicSuccessful = 1;
            Game1.player.SongTimer = 10000;
            Game1.player.SongStartWait = 500;

            // Timeline from this call: the bard loops from 0.5 s to 9 s with shownotes on.
            // focusMusicDoor2 runs at 10 s, turnPlayer at 11 s, openMusicDoor at 11.5 s and
            // bardTalkAgain at 13 s.
            tweener.Timer(0.5f).OnComplete(() =>
            {
                bard.play("playHarpForever", "none", "none");
                shownotes = true;
            });
            tweener.Timer(9f).OnComplete(() =>
            {
                bard.play("holdHarp", "none", "none");
                shownotes = false;
            });

            tweener.Timer(10).OnComplete(focusMusicDoor2);

        }
        public void focusMusicDoor2()
        {
            tweener.Timer(1).OnComplete(turnPlayer);
            tweener.Timer(1.5f).OnComplete(openMusicDoor);
        }
        public void turnPlayer()
        {
            showSheet = false;
            // Returns the player from the frozen instrument pose to idle frame 0.
            Game1.player.CurrentAnimation = Player.Animations.Idle;
            Game1.player.Frame = 0;
        }
        public void openMusicDoor()
        {

            // Unlocks every SongDoor in the level.
            foreach (LevelObject l in Game1.CurrentLevel.LevelObjects)
            {
                if (l is SongDoor)
                {
                    (l as SongDoor).unlocked = true;
                }
            }

            tweener.Timer(1.5f).OnComplete(bardTalkAgain);
        }
        public void bardTalkAgain()
        {
            Game1.Dialoger.AddLine("Bard: See? Music is magic in more ways than one!");
            Game1.Dialoger.AddLine("Bard: Your melodious adventures have only just begun!", goPlayer);
        }
        /// <summary>
        /// Ends the scene by releasing camera and controls and advancing the objective to
        /// canyons_enterDungeon. It also swaps the bard puppet for an NPC_2 at the same position.
        /// </summary>
        public void goPlayer()
        {
            Game1.Gui.AddGuiTicker(EquipableItem.IngredientList.MapUpdated, 1);
            focusCam = false;
            Game1.player.RemovePlayerControls = false;
            Game1.Globals.MainQuestObjective = Globaler.MainGameObjective.canyons_enterDungeon;
            Game1.Gui.HideHud = false;
            bard.play("kill");
            NPC_2 n = new NPC_2(bard.getPosition());
            n.IDNumber = 48;
            n.linePointer = 105;
            Game1.CurrentLevel.LevelObjects.Add(n);

            Game1.player.HasMoved = false;
            Game1.player.CamOffset = Vector2.Zero;

            Game1.SwitchBGMusic();
        }
        public override void Update(GameTime gameTime)
        {

            // A non-null bard means Init placed the scene, and inited keeps the trigger from
            // firing again.
            if (!inited && bard != null)
            {
                Rectangle trigger = new Rectangle(960, 1728, 64, 64);
                // The trigger tests the player's X and Z against a 64x64 area whose corner is at
                // (960, 1728).
                if (trigger.Contains((int)Game1.player.Position.X, (int)Game1.player.Position.Z))
                {
                    inited = true;
                    goBard();
                }
            }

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
                notesTimer += gameTime.ElapsedGameTime.Milliseconds;

                // After a spawn the timer restarts at 0 to 99, so the next note comes after about
                // 401 to 500 more milliseconds.
                if (notesTimer > 500)
                {
                    notesTimer = Game1.RandomNumber.Next(100);

                    // Picks one of four note types, with the same offsets as the player's
                    // correct-note particles in the lesson.
                    int c = Game1.RandomNumber.Next(4);
                    if (c == 0)
                    {
                        //1
                        Game1.Particles.Add(new P_MusicNote(bard.getPosition() + new Vector3(20, 44, 0), 1));
                    }
                    else if (c == 1)
                    {
                        //2
                        Game1.Particles.Add(new P_MusicNote(bard.getPosition() + new Vector3(24, 40, 0), 2));
                    }
                    else if (c == 2)
                    {
                        //3
                        Game1.Particles.Add(new P_MusicNote(bard.getPosition() + new Vector3(20, 36, 0), 3));
                    }
                    else if (c == 3)
                    {
                        //4
                        Game1.Particles.Add(new P_MusicNote(bard.getPosition() + new Vector3(16, 40, 0), 4));
                    }
                }
            }

            if (lessonState == 2)
            {
                // Each direction press advances the instrument frame. If several are pressed in
                // one update, the last one checked sets mode, in the order Up, Right, Left, Down.
                int mode = 0;
                if (Input.PressedUp())
                {
                    Game1.player.Frame++;
                    mode = 1;
                }
                if (Input.PressedRight())
                {
                    Game1.player.Frame++;
                    mode = 2;
                }
                if (Input.PressedLeft())
                {
                    Game1.player.Frame++;
                    mode = 3;
                }
                if (Input.PressedDown())
                {
                    Game1.player.Frame++;
                    mode = 4;
                }
                // Frame wraps to 0 once it passes 3. For example, frame 3 plus one press gives 4,
                // which resets to 0.
                if (Game1.player.Frame > 3)
                {
                    Game1.player.Frame = 0;
                }

                if (mode > 0)
                {
                    // A match plays a particle and a cue chosen by mode and ChoseGuitar. A wrong
                    // press resets to the first note without counting itself. After Down and Left,
                    // a Down (Right was expected) sets the index to 0, so Down must be pressed
                    // again.
                    if (mode == song[lessonNoteIndex])
                    {
                        //good note
                        if (mode == 1)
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
                        else if (mode == 2)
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
                        else if (mode == 3)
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
                        else if (mode == 4)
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

                        // After the fourth match the index reaches song.Length (4). That ends the
                        // lesson with state 3 and calls startTheSong.
                        lessonNoteIndex++;

                        if (lessonNoteIndex >= song.Length)
                        {
                            //success
                            lessonState = 3;
                            startTheSong();
                        }
                    }
                    else
                    {
                        //restart
                        lessonNoteIndex = 0;
                    }
                }
            }

            base.Update(gameTime);
        }
        public override void OverlayDraw(SpriteBatch spriteBatch)
        {
            // The sheet is hidden while any dialogue line is queued, even when sheetAlpha is above
            // 0.
            if (sheetAlpha > 0 && Game1.Dialoger.DLines.Count < 1)
            {
                // The 90x39 source with origin (45, 20) and scale 4 covers about 360x156 pixels,
                // centered at (ScreenWidth/2, ScreenHeight-150).
                spriteBatch.Draw(Game1.masterTileset, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight - 150), new Rectangle(304, 656, 90, 39), Color.White * sheetAlpha, 0.0f, new Vector2(45, 20), 4, SpriteEffects.None, 1.0f);
                // State 1 shows only the notes the bard has played so far. Later states show all
                // four, with played notes from row 656 and unplayed ones from row 667.
                if (lessonState == 1)
                {
                    //show
                    for (int i = 0; i < song.Length; i++)
                    {
                        if (i + 1 <= lessonNoteIndex)
                        {
                            // The note value picks the source column and height: 4 gives source x
                            // 433 and offset 96, and 2 gives x 411 and offset 32. Each note sits
                            // 60 pixels right of the last, starting 130 left of center.
                            int d = 389 + (11 * song[i]);
                            int e = -32 + (32 * song[i]);
                            spriteBatch.Draw(Game1.masterTileset, new Vector2(Game1.ScreenWidth / 2 - 130 + (i * 60), Game1.ScreenHeight - 202 + e), new Rectangle(d, 656, 11, 11), Color.White * sheetAlpha, 0.0f, new Vector2(11 / 2, 11 / 2), 4, SpriteEffects.None, 1.0f);
                        }
                    }
                }
                else if (lessonState > 1)
                {
                    //show
                    for (int i = 0; i < song.Length; i++)
                    {
                        if (i < lessonNoteIndex)
                        {
                            int d = 389 + (11 * song[i]);
                            int e = -32 + (32 * song[i]);
                            spriteBatch.Draw(Game1.masterTileset, new Vector2(Game1.ScreenWidth / 2 - 130 + (i * 60), Game1.ScreenHeight - 202 + e), new Rectangle(d, 656, 11, 11), Color.White * sheetAlpha, 0.0f, new Vector2(11 / 2, 11 / 2), 4, SpriteEffects.None, 1.0f);
                        }
                        else
                        {
                            int d = 389 + (11 * song[i]);
                            int e = -32 + (32 * song[i]);
                            spriteBatch.Draw(Game1.masterTileset, new Vector2(Game1.ScreenWidth / 2 - 130 + (i * 60), Game1.ScreenHeight - 202 + e), new Rectangle(d, 656 + 11, 11, 11), Color.White * sheetAlpha, 0.0f, new Vector2(11 / 2, 11 / 2), 4, SpriteEffects.None, 1.0f);

                        }
                    }
                }
            }
        }
    }
}
