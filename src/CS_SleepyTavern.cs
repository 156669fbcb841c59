/*
 * Runs two scripted parts of the tavern: a sleeping NPC with looping Z sprites who can be woken to
 * give treasure directions, and a bard who teaches a four-note song to a player carrying a guitar
 * or accordion. Init builds the puppets and tweens. bardDialog hands startLesson to a dialog line.
 * startLesson demonstrates the notes on timers, then lessonTwo lets Update check the player's
 * presses against song. A finished song runs learntLesson, a timed harp performance,
 * finishBardDialog and finally goPlayer, which returns control. lessonState, lessonNoteIndex and
 * sheetAlpha are shared between Update and OverlayDraw to drive the note sheet.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace BlossomTales2
{
    public class CS_SleepyTavern : CutScene
    {        
        /// <summary>
        /// Puppet that replaces the sleeping NPC. It is set only when Init finds the NPC_2 with
        /// IDNumber 71 while sleepyManState is 0, and wakeUp depends on it.
        /// </summary>
        Puppet sleepyGuy;
        
        //Zzzz Z's
        Puppet Z;
        Puppet Zz;
        Puppet Zzz;

        Puppet bard;

        /// <summary>
        /// showSheet is the target and sheetAlpha moves toward it by 0.05 per Update, so a full
        /// fade takes about 20 updates. OverlayDraw draws the sheet only while sheetAlpha is above
        /// zero.
        /// </summary>
        bool showSheet = false;
        float sheetAlpha = 0;
        /// <summary>
        /// Lesson phase: 0 before the lesson, 1 while the bard demonstrates, 2 while Update reads
        /// the player's notes, 3 once all notes were played. In phase 1 lessonNoteIndex counts the
        /// notes revealed so far; in phase 2 it is the position of the next expected note.
        /// </summary>
        int lessonState = 0;
        int lessonNoteIndex = 0;
        /// <summary>
        /// Notes to play in order. Values 1 to 4 match the Up, Right, Left and Down presses read in
        /// Update, so this song is Down, Left, Right, Up.
        /// </summary>
        int[] song = new int[] { 4, 3, 2, 1 };
        /// <summary>
        /// While shownotes is true, Update spawns random note particles around the bard; notesTimer
        /// holds the milliseconds accumulated since the last one.
        /// </summary>
        bool shownotes = false;
        int notesTimer = 0;

        public CS_SleepyTavern()
        {
            Init();
        }

        public override void Init()
        {
            // The bard puppet is built on every entry, whatever the quest state, and starts in its
            // resting harp pose.
            bard = new Puppet("bard", new Vector3(516, 0, 136));
            bard.showShadow = 1;
            puppets.Add(bard);
            bard.play("holdHarp", "none", "none");
            bard.isNPC = true;
            bard.DialogNum = 149;

            if (Game1.Globals.MainQuestObjective != Globaler.MainGameObjective.over)
            {
                foreach (LevelObject l in Game1.CurrentLevel.LevelObjects)
                {
                    if (l is NPC_2)
                    {
                        if ((l as NPC_2).linePointer == 182 || (l as NPC_2).linePointer == 181)
                        {
                            l.Alive = false;
                        }
                    }
                }
            }
            else
            {
                tweener.Timer(1f, 0f).OnComplete(delegate 
                {
                    DialogLibrary.RunLine(180);
                });
            }


            //Sleepy dude is asleep
            if (Game1.Globals.sleepyManState == 0)
            {
                //Make normal guy invisible
                for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                {
                    if (Game1.CurrentLevel.LevelObjects[i] is NPC_2 )
                    {
                        // The NPC with IDNumber 71 is hidden and replaced by a puppet whose sprite
                        // name is "npc" plus the next ID, here "npc72". It is held on runUp at one
                        // frame per second, moved to its sleeping spot, and its Zdepth is raised
                        // by 16 after the move.
                        if (Game1.CurrentLevel.LevelObjects[i].IDNumber == 71)
                        {
                            Game1.CurrentLevel.LevelObjects[i].Alive = false;

                            Puppet tempPupp = new Puppet("npc" + (Game1.CurrentLevel.LevelObjects[i].IDNumber + 1).ToString(), Game1.CurrentLevel.LevelObjects[i].Position);
                            tempPupp.showShadow = 1;
                            puppets.Add(tempPupp);
                            tempPupp.play("runUp", "none", "none");
                            tempPupp.Fps = 1;
                            puppetList.Add(tempPupp);
                            sleepyGuy = tempPupp;
                            sleepyGuy.setPosition(new Vector3(260, 0, 276));
                            sleepyGuy.Zdepth += 16;
                        }
                    }
                }

                // All three Z's start at the same point, which is why each tween below can compute
                // its target from Z's coordinates alone.
                Z = new Puppet("Z", new Vector3(300, 0, 244));
                Zz = new Puppet("Z", new Vector3(300, 0, 244));
                Zzz = new Puppet("Z",new Vector3(300, 0, 244));

                //Keep the Z's invisible until the tweens start
                Z.Scale = 0;
                Zz.Scale = 0;
                Zzz.Scale = 0;

                puppetList.Add(Z);
                puppetList.Add(Zz);
                puppetList.Add(Zzz);

                puppets.Add(Z);
                puppets.Add(Zz);
                puppets.Add(Zzz);

                // Each Z drifts 120 along myX and 100 along myY, grows from scale 0 to 10 and
                // fades to alpha 0 over 4 seconds, repeated via Repeat(-1). Delays of 0, 1.3 and
                // 2.6 seconds stagger them, so a new Z starts about every 1.3 seconds.
                tweener.Tween(Z, new { myX = Z.myX + 120, myY = Z.myY + 100, Scale = 10f, Alpha = 0 }, 4f, 0f).Repeat(-1);
                tweener.Tween(Zz, new { myX = Z.myX + 120, myY = Z.myY + 100, Scale = 10f, Alpha = 0 }, 4f, 1.3f).Repeat(-1);
                tweener.Tween(Zzz, new { myX = Z.myX + 120, myY = Z.myY + 100, Scale = 10f, Alpha = 0 }, 4f, 2.6f).Repeat(-1);
            }
        }

        /// <summary>
        /// Requires that Init ran with sleepyManState 0, so sleepyGuy and the three Z puppets
        /// exist. Storing state 1 first means a later Init skips the sleeping setup.
        /// </summary>
        public void wakeUp()
        {
            Game1.Globals.sleepyManState = 1;

            // CancelAndComplete acts on the scene's whole tweener, so it ends the looping Z tweens
            // and also any other pending tweens or timers.
            tweener.CancelAndComplete();
            Z.Alive = false;
            Zz.Alive = false;
            Zzz.Alive = false;

            sleepyGuy.play("idleDown", "none", "none");
            // The jump and bounce give a hop. The dialog is queued one second later so it follows
            // the hop.
            sleepyGuy.jump(32, .3f, true, false, false);
            sleepyGuy.bounce(4.2f, .2f, 1);

            tweener.Timer(1f, 0f).OnComplete(delegate
            {
                Game1.Dialoger.AddLine("Rumple: Oh hey! I feel so refreshed!", "");
                Game1.Dialoger.AddLine("Rumple: Dreaming? Oh yeah! I was dreaming about my treasure that I couldn't find.", "");
                Game1.Dialoger.AddLine("Rumple: I followed all the directions and dug a hundred holes but I still couldn't find it.", "");
                Game1.Dialoger.AddLine("Rumple: You want to go look for it? I'll give you the directions. Get some paper!", "");
                Game1.Dialoger.AddLine("Rumple: First, you'll have to start in front of a giant sword that's <R>West of here.", "");
                Game1.Dialoger.AddLine("Rumple: Second, go <R>North until you see three big rocks.", "");
                Game1.Dialoger.AddLine("Rumple: Third, head <R>East along the road from the rocks and dig by the big tree with flowers at the base.", "");
                Game1.Dialoger.AddLine("Rumple: Let me know if ya find anything!", "");

                // The shovel warning is appended as the last line only when the inventory has no
                // shovel.
                if (!Game1.player.Inventory.Contains(EquipableItem.ItemList.Shovel))
                {
                    Game1.Dialoger.AddLine("Rumple: Whoa now! You don't have a <R>Shovel! You're going to need one, kid!", "");
                }

            });
        }

        internal void bardDialog()
        {

            // musicType is 0 for no instrument, 1 for guitar and 2 for accordion. The guitar wins
            // when both are held because it is checked first.
            int musicType = 0;

            if (Game1.player.Inventory.Contains(EquipableItem.ItemList.Guitar))
                musicType = 1;
            else if(Game1.player.Inventory.Contains(EquipableItem.ItemList.Accordian))
                musicType = 2;

            // BlossomdaleBard_State is 0 before any talk, 1 after talking without an instrument,
            // and 2 once the lesson is offered. With an instrument the state goes straight to 2 as
            // soon as the offer line is queued, and controls stay removed until goPlayer restores
            // them.
            if (Game1.Globals.BlossomdaleBard_State == 0)
            {
                Game1.Globals.BlossomdaleBard_State = 1;

                if (musicType == 0)
                {
                    Game1.Dialoger.AddLine("Bard: Hi <B>Lily. I'm just taking a break.", "");
                }
                else
                {
                    Game1.player.RemovePlayerControls = true;

                    if(musicType == 1)
                        Game1.Dialoger.AddLine("Bard: Hi <B>Lily! I didn't know you played the guitar.", "");
                    else if (musicType == 2)
                        Game1.Dialoger.AddLine("Bard: Hi <B>Lily! I didn't know you played the accordian.", "");
                    
                    // startLesson is passed to this dialog line as its action rather than being
                    // called here.
                    Game1.Dialoger.AddLine("Bard: I know a song that would help you on your quest. Let me teach it to you.", new System.Action(startLesson));
                    Game1.Globals.BlossomdaleBard_State = 2;
                }
            }
            else if (Game1.Globals.BlossomdaleBard_State == 1)
            {
                // This branch matches state 0 except for the line spoken when the player has no
                // instrument.
                if (musicType == 0)
                {
                    Game1.Dialoger.AddLine("Bard: My fingers need a rest.", "");
                }
                else
                {
                    Game1.player.RemovePlayerControls = true;
                    
                    if (musicType == 1)
                        Game1.Dialoger.AddLine("Bard: Hi <B>Lily! I didn't know you played the guitar.", "");
                    else if (musicType == 2)
                        Game1.Dialoger.AddLine("Bard: Hi <B>Lily! I didn't know you played the accordian.", "");

                    Game1.Dialoger.AddLine("Bard: I know a song that would help you on your quest. Let me teach it to you.", new System.Action(startLesson));
                    Game1.Globals.BlossomdaleBard_State = 2;
                }
            }
            else if (Game1.Globals.BlossomdaleBard_State == 2)
            {
                Game1.Dialoger.AddLine("Bard: You are welcome.", "");
            }
        }

        public override void Update(GameTime gameTime)
        {
            if (shownotes)
            {
                // ElapsedGameTime.Milliseconds is only the millisecond component of the TimeSpan,
                // which is enough for frame times under a second.
                notesTimer += gameTime.ElapsedGameTime.Milliseconds;

                if (notesTimer > 500)
                {
                    // Resetting to a random 0–99 instead of 0 means the next note needs just over
                    // 401 to 500 more milliseconds, so notes don't land on a fixed beat. r then
                    // picks one of four note types, each with the same offset from its source used
                    // for the player's notes.
                    notesTimer = Game1.RandomNumber.Next(100);

                    int r = Game1.RandomNumber.Next(4);
                    if(r == 0)
                        Game1.Particles.Add(new P_MusicNote(bard.getPosition() + new Vector3(20, 28 + 16, 0), 1));
                    else if(r == 1)
                        Game1.Particles.Add(new P_MusicNote(bard.getPosition() + new Vector3(24, 28 + 12, 0), 2));
                    else if (r == 2)
                        Game1.Particles.Add(new P_MusicNote(bard.getPosition() + new Vector3(20, 28 + 8, 0), 3));
                    else if (r == 3)
                        Game1.Particles.Add(new P_MusicNote(bard.getPosition() + new Vector3(16, 28 + 12, 0), 4));
                }
            }

            if (showSheet)
            {
                if (sheetAlpha < 1)
                    sheetAlpha += .05f;
            }
            else
            {
                if (sheetAlpha > 0f)
                    sheetAlpha -= .05f;
            }


            // In phase 2, each direction pressed this frame advances the player's instrument frame
            // and sets nump (Up 1, Right 2, Left 3, Down 4). If several are pressed in one frame,
            // the last check wins, so Down overrides the rest.
            if (lessonState == 2)
            {
                int nump = 0;

                if (Input.PressedUp())
                {
                    Game1.player.Frame += 1;
                    nump = 1;
                }
                if (Input.PressedRight())
                {
                    Game1.player.Frame += 1;
                    nump = 2;
                }
                if (Input.PressedLeft())
                {
                    Game1.player.Frame += 1;
                    nump = 3;
                }
                if (Input.PressedDown())
                {
                    Game1.player.Frame += 1;
                    nump = 4;
                }

                // Frame cycles through 0–3. A frame with several presses can advance it by more
                // than one before the wrap.
                if (Game1.player.Frame > 3)
                    Game1.player.Frame = 0;

                if (nump > 0)
                {
                    // A correct note shows its particle, plays its sound and advances. A wrong
                    // note resets to the first note without being checked against it. For example,
                    // with song 4,3,2,1, pressing Down, Left, Up resets on Up, and the next press
                    // must be Down again.
                    if (nump == song[lessonNoteIndex])
                    {
                        if (nump == 1)
                        {
                            Game1.Particles.Add(new P_MusicNote(Game1.player.Position + new Vector3(20, 28+16, 0), 1));
                            Game1.player.Timer = 25;

                            // ChoseGuitar selects between two sets of four sound cues. The guitar
                            // set is the one the bard plays in startLesson.
                            if (Game1.player.ChoseGuitar)
                                Game1.playSoundCue("blank158");
                            else
                                Game1.playSoundCue("blank166");
                        }
                        else if (nump == 2)
                        {
                            Game1.Particles.Add(new P_MusicNote(Game1.player.Position + new Vector3(24, 28 + 12, 0), 2));
                            Game1.player.Timer = 25;

                            if (Game1.player.ChoseGuitar)
                                Game1.playSoundCue("blank159");
                            else
                                Game1.playSoundCue("blank167");
                        }
                        else if (nump == 3)
                        {
                            Game1.Particles.Add(new P_MusicNote(Game1.player.Position + new Vector3(20, 28 + 8, 0), 3));
                            Game1.player.Timer = 25;

                            if (Game1.player.ChoseGuitar)
                                Game1.playSoundCue("blank160");
                            else
                                Game1.playSoundCue("blank168");
                        }
                        else if (nump == 4)
                        {
                            Game1.Particles.Add(new P_MusicNote(Game1.player.Position + new Vector3(16, 28 + 12, 0), 4));
                            Game1.player.Timer = 25;

                            if (Game1.player.ChoseGuitar)
                                Game1.playSoundCue("blank161");
                            else
                                Game1.playSoundCue("blank169");
                        }

                        // After the fourth correct note, lessonState becomes 3 before learntLesson
                        // runs, so this block stops reading input from the next Update on.
                        lessonNoteIndex++;
                        if (lessonNoteIndex >= song.Length)
                        {
                            lessonState = 3;
                            learntLesson();
                        }
                    }
                    else
                        lessonNoteIndex = 0;
                }
            }

            base.Update(gameTime);
        }


        public void startLesson()
        {
            // The player is frozen on the instrument animation through StopUpdating, and the
            // background music is stopped before the demonstration.
            if (Game1.player.ChoseGuitar)
                Game1.player.CurrentAnimation = Player.Animations.Guitar;
            else
                Game1.player.CurrentAnimation = Player.Animations.Accordian;

            Game1.player.Frame = 1;
            Game1.player.StopUpdating = true;

            Game1.SwitchBGMusic("stop", 0.02f, 1f);
            Game1.player.SongTimer = -1;
            
            showSheet = true;

            // Phase 1 starts with no notes revealed. Each timer below raises lessonNoteIndex, so
            // OverlayDraw reveals one more note on the sheet.
            lessonState = 1;
            lessonNoteIndex = 0;

            // tweenFactor scales the timeline: notes at 0.8, 1.6, 2.4 and 3.2 seconds, then the
            // prompt at 4.0 seconds. Cues blank161 down to blank158 are the guitar cues for notes
            // 4, 3, 2, 1, matching the order in song. Every particle uses note type 1.
            float tweenFactor = 0.8f;

            tweener.Timer(1f * tweenFactor, 0f).OnComplete(delegate
            {
                lessonNoteIndex = 1;
                bard.play("playHarp1", "none", "none");
                Game1.playSoundCue("blank161");
                Game1.Particles.Add(new P_MusicNote(bard.getPosition() + new Vector3(20, 28 + 16, 0), 1));
            });

            tweener.Timer(2f * tweenFactor, 0f).OnComplete(delegate
            {
                lessonNoteIndex = 2;
                bard.play("playHarp4", "none", "none");
                Game1.playSoundCue("blank160");
                Game1.Particles.Add(new P_MusicNote(bard.getPosition() + new Vector3(20, 28 + 16, 0), 1));
            });

            tweener.Timer(3f * tweenFactor, 0f).OnComplete(delegate
            {
                lessonNoteIndex = 3;
                bard.play("playHarp3", "none", "none");
                Game1.playSoundCue("blank159");
                Game1.Particles.Add(new P_MusicNote(bard.getPosition() + new Vector3(20, 28 + 16, 0), 1));
            });

            tweener.Timer(4f * tweenFactor, 0f).OnComplete(delegate
            {
                lessonNoteIndex = 4;
                bard.play("playHarp2", "none", "none");
                Game1.playSoundCue("blank158");
                Game1.Particles.Add(new P_MusicNote(bard.getPosition() + new Vector3(20, 28 + 16, 0), 1));
            });

            tweener.Timer(5f * tweenFactor, 0f).OnComplete(delegate
            {
                bard.play("holdHarp", "none", "none");
                // lessonTwo is this line's action and opens phase 2.
                Game1.Dialoger.AddLine("Bard: Why don't you give it a try.", new System.Action(lessonTwo));
            });
        }

        public void lessonTwo()
        {
            // Resetting to 0 clears the count left by the demonstration, so OverlayDraw shows
            // every note in the unplayed style until the player hits it.
            lessonState = 2;
            lessonNoteIndex = 0;
        }

        public void learntLesson()
        {
            // The song and its ticker are granted only if the song is not already known. The
            // achievement check runs only when this addition brings the list to exactly five
            // songs.
            if (!Game1.Globals.Learned_Songs.Contains(Globaler.Songs.GrandpaHint))
            {
                Game1.Gui.AddGuiTicker(EquipableItem.IngredientList.NewSong, 1);
                Game1.Globals.Learned_Songs.Add(Globaler.Songs.GrandpaHint);

                if (Game1.Globals.Learned_Songs.Count == 5)
                {
                    Game1.Achievementer.CheckAchievment(15);
                }
            }
            

            // The sheet fades out, and the player leaves StopUpdating but keeps controls removed.
            // The song fields are then set for the performance that follows.
            showSheet = false;

            Game1.player.StopUpdating = false;
            Game1.player.RemovePlayerControls = true;
            Game1.player.MusicSuccessful = 5;
            Game1.player.SongTimer = 10000;
            Game1.player.SongStartWait = 500;

            // Timeline from here: at 0.5 s the bard starts its looping harp animation and Update's
            // random notes, at 6 s both stop, and at 7 s finishBardDialog queues the closing line.
            tweener.Timer(.5f, 0f).OnComplete(delegate
            {
                bard.play("playHarpForever", "none", "none");
                shownotes = true;
            });
            tweener.Timer(6f, 0f).OnComplete(delegate
            {
                bard.play("holdHarp", "none", "none");
                shownotes = false;
            });
            tweener.Timer(7f, 0f).OnComplete(finishBardDialog);

        }

        public void finishBardDialog()
        {
            Game1.player.ClearPlayer();
            Game1.player.Direction = 3;
            Game1.player.SongTimer = 0;
            // goPlayer, passed as this line's action, is what gives controls back and restarts the
            // background music.
            Game1.Dialoger.AddLine("Bard: I'm sure you'll find all kinds of useful items with a song like that.", new System.Action(goPlayer));
        }

        public void goPlayer()
        {
            bard.play("holdHarp", "none", "none");
            focusCam = false;
            Game1.player.RemovePlayerControls = false;
            Game1.player.ClearPlayer();
            Game1.player.Direction = 3;
            Game1.SwitchBGMusic();
        }

         public override void OverlayDraw(SpriteBatch spriteBatch)
        {
            if (sheetAlpha > 0f)
            {
                // The sheet is hidden while any dialog line is queued, even in the middle of a
                // fade.
                if (Game1.Dialoger.DLines.Count < 1)
                {
                    spriteBatch.Draw(Game1.masterTileset, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight - 150),
                       new Rectangle(304, 656, 90, 39),
                       Color.White * sheetAlpha, 0f,
                       new Vector2(45, 20),
                       4f, SpriteEffects.None, 1f);

                    // Phase 1 draws only the first lessonNoteIndex notes. A note's source x is 389
                    // + 11 × value and its y offset is 32 × (value − 1), so a 4 uses source x 433
                    // and sits 96 pixels lower than a 1. Columns are 60 apart, starting 130 left
                    // of center.
                    if (lessonState == 1)
                    {
                        for (int i = 0; i < song.Length; i++)
                        {
                            if (i+1 <= lessonNoteIndex)
                            {
                                int tempXX = 389 + 11 * song[i];
                                int tempYY = -32 + 32 * song[i];

                                spriteBatch.Draw(Game1.masterTileset, new Vector2(Game1.ScreenWidth / 2 - 130 + i * 60, Game1.ScreenHeight - 170 - 32 + tempYY),
                                new Rectangle(tempXX, 656, 11, 11),
                                Color.White * sheetAlpha, 0f,
                                  new Vector2(5, 5),
                                 4f, SpriteEffects.None, 1f);
                            }
                        }
                    }
                    else if (lessonState > 1)
                    {
                        // From phase 2 on, every note is drawn. Notes already played (index below
                        // lessonNoteIndex) use source row 656, and the rest use row 667. In phase
                        // 3 lessonNoteIndex is 4, so all notes use row 656 while the sheet fades.
                        for (int i = 0; i < song.Length; i++)
                        {
                            if (i < lessonNoteIndex)
                            {
                                int tempXX = 389 + 11 * song[i];
                                int tempYY = -32 + 32 * song[i];

                                spriteBatch.Draw(Game1.masterTileset, new Vector2(Game1.ScreenWidth / 2 - 130 + i * 60, Game1.ScreenHeight - 170 - 32 + tempYY),
                                new Rectangle(tempXX, 656, 11, 11),
                                Color.White * sheetAlpha, 0f,
                                  new Vector2(5, 5),
                                 4f, SpriteEffects.None, 1f);
                            }
                            else
                            {

                                int tempXX = 389 + 11 * song[i];
                                int tempYY = -32 + 32 * song[i];

                                spriteBatch.Draw(Game1.masterTileset, new Vector2(Game1.ScreenWidth / 2 - 130 + i * 60, Game1.ScreenHeight - 170 - 32 + tempYY),
                                new Rectangle(tempXX, 667, 11, 11),
                                Color.White * sheetAlpha, 0f,
                                  new Vector2(5, 5),
                                 4f, SpriteEffects.None, 1f);
                            }
                        }
                    }
                }
            }
        }
    }
}
