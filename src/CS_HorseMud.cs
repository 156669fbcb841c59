/*
 * Runs the horse-in-the-mud scene: it waits for the player to drag the mud-bound enemy horse out
 * of place, plays a jump-out effect, and swaps in a rideable PlayerHorse and a bard puppet. Then a
 * chain of dialog callbacks runs: the kids argue over whether the mount is a pig or a horse, which
 * flips its sprite row and ChosePig several times. Next the bard demonstrates a four-note song,
 * and the player must repeat it with the direction inputs. Update drives the drag check, the note
 * input and the sheet fade, while OverlayDraw renders the sheet from the same lessonState and
 * lessonNoteIndex. Each later step is started by a tweener timer or a dialog-line callback, so the
 * steps must run in that order.
 */
using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    /// <summary>
    /// A cutscene whose state lives in fields shared between the input and timer callbacks, Update
    /// and OverlayDraw.
    /// </summary>
    public class CS_HorseMud : CutScene
    {
        /// <summary>
        /// The enemy horse stuck in mud; Update measures how far it has been pulled from its
        /// StartPosition.
        /// </summary>
        private Enemy horse;
        /// <summary>
        /// Puppet copy of the horse, used only for the scripted jump out of the mud.
        /// </summary>
        private Puppet horseP;

        private Puppet bard;
        /// <summary>
        /// When true the note sheet fades in, and when false it fades out; sheetAlpha carries the
        /// current opacity.
        /// </summary>
        private bool showSheet;
        private float sheetAlpha;
        /// <summary>
        /// 0 before the lesson, 1 while the bard demonstrates, 2 while the player repeats the song,
        /// and 3 once it is learned.
        /// </summary>
        private int lessonState;
        /// <summary>
        /// In state 1 this counts how many notes the bard has revealed; in state 2 it is the index
        /// of the next note the player must press.
        /// </summary>
        private int lessonNoteIndex;
        /// <summary>
        /// Note codes: 1 = up, 2 = right, 3 = left, 4 = down, so the song is right, down, down,
        /// right.
        /// </summary>
        private int[] song = new int[] { 2, 4, 4, 2 };
        /// <summary>
        /// Set when the CallHorse song was already learned; it disables the mud-drag check in
        /// Update.
        /// </summary>
        private bool hasSong;
        /// <summary>
        /// Latches after popOut so the drag check fires only once.
        /// </summary>
        private bool horseMoved;
        /// <summary>
        /// While true, Update spawns random music-note particles around the bard.
        /// </summary>
        private bool shownotes;
        /// <summary>
        /// Milliseconds since the last bard note particle.
        /// </summary>
        private int notesTimer;

        public CS_HorseMud()
        {
            Init();
        }

        public override void Init()
        {
            // This check is separate from the branch below, so hasSong is also set in editing
            // mode.
            if (Game1.Globals.Learned_Songs.Contains(Globaler.Songs.CallHorse))
            {
                hasSong = true;
            }

            // In editing mode the horse and puppets are created no matter what was learned.
            if (Game1.EDITING_MODE)
            {
                horse = new Horse(new Vector3(1768, 0, 1312));
                Game1.CurrentLevel.Enemies.Add(horse);

                horseP = new Puppet("horseMud", new Vector3(1768, 0, 1312));


                bard = new Puppet("bard", new Vector3(724, 0, 1260));
            }
            else
            {

                // When the song is already known the scene is not replayed: the level's NPC_2 with
                // IDNumber 48 is removed and no horse or bard is created.
                if (Game1.Globals.Learned_Songs.Contains(Globaler.Songs.CallHorse))
                {
                    foreach (LevelObject l in Game1.CurrentLevel.LevelObjects)
                    {
                        if (l is NPC_2 && l.IDNumber == 48)
                        {
                            l.Alive = false;
                        }
                    }
                }
                else
                {
                    horse = new Horse(new Vector3(1768, 0, 1312));
                    Game1.CurrentLevel.Enemies.Add(horse);

                    horseP = new Puppet("horseMud", new Vector3(1768, 0, 1312));


                    bard = new Puppet("bard", new Vector3(724, 0, 1260));
                }
            }
        }

        /// <summary>
        /// Called once by Update when the horse has been dragged far enough; it replaces the enemy
        /// with the jumping puppet and pushes the player back.
        /// </summary>
        public void popOut()
        {
            Game1.Gui.HideHud = true;
            Game1.player.RemovePlayerControls = true;

            puppets.Add(horseP);
            puppetList.Add(horseP); 
            // The puppet starts where the enemy was pulled to, not where it was spawned.
            horseP.setPosition(horse.Position);
            horseP.play("jump", "none", "none");

            // The landing point depends on the player's facing: X 1472 for direction 1, X 1160 for
            // direction 3, or Z 1968 for direction 4. Each of these branches runs addRealHorse
            // when its 0.25 s tween ends.
            if (Game1.player.Direction == 1)
            {
                tweener.Tween(horseP, new { myX = 1472 }, 0.25f).OnComplete(addRealHorse);
                // Grappling is cleared and DamageVelocity set to 6 on the tweened axis, which
                // knocks the player away from the horse.
                Game1.player.Grappling = 0;
                Game1.player.DamageVelocity.X = 6;
            }
            else if (Game1.player.Direction == 3)
            {
                tweener.Tween(horseP, new { myX = 1160 }, 0.25f).OnComplete(addRealHorse);
                Game1.player.Grappling = 0;
                Game1.player.DamageVelocity.X = 6;
            }
            else if (Game1.player.Direction == 4)
            {
                tweener.Tween(horseP, new { myZ = 1968 }, 0.25f).OnComplete(addRealHorse);
                Game1.player.Grappling = 0;
                Game1.player.DamageVelocity.Z = 6;
            }
            // The 48-unit hop lasts 0.25 s, the same as the position tween, so the arc lands as
            // the slide ends.
            horseP.jump(48, 0.25f, true, false, false);


            Game1.makeParticleExplosion(horseP.getPosition(), new Color(64, 48, 8), 30, 50, 0.5f);

            Game1.Camera.Shake(12, 0.95f);

            // The enemy is retired at once; from here on only the puppet shows the horse until the
            // PlayerHorse is added.
            horse.Alive = false;
        }
        /// <summary>
        /// Tween callback from popOut that swaps the puppet for a real PlayerHorse and the level's
        /// bard NPC for a scripted bard puppet.
        /// </summary>
        public void addRealHorse()
        {
            // Records in the globals that the horse has been freed.
            Game1.Globals.HorseInMud_State = 2;
            horseP.play("hide", "none", "none");

            // The PlayerHorse is added before the loop below, so that loop also finds it and sets
            // its forceRun.
            Game1.CurrentLevel.LevelObjects.Add(new PlayerHorse(horseP.getPosition(), true));

            // The NPC_2 with IDNumber 48 is hidden and a bard puppet is built at its position with
            // collision, a shadow and DialogNum 148, so later calls such as bard.play act on this
            // new puppet.
            foreach (LevelObject l in Game1.CurrentLevel.LevelObjects)
            {
                if (l is NPC_2 && l.IDNumber == 48)
                {
                    l.Alive = false;
                    bard = new Puppet("bard", l.Position);
                    bard.showShadow = 1;
                    bard.isNPC = true;
                    bard.DialogNum = 148;
                    bard.collide = true;
                    bard.Size = new Vector2(12, 8);
                    puppets.Add(bard);
                    bard.play("idle", "none", "none");

                }
                else if (l is PlayerHorse)
                {
                    (l as PlayerHorse).forceRun = 1;
                }
            }

            // After a 1 s pause the bard speaks; the line's callback starts the kids'
            // interruption.
            tweener.Timer(1f, 0).OnComplete(delegate
            {

                Game1.Dialoger.AddLine("Bard: You did it! The horse is free, and yours now-", kidsInterupt);
            });
        }

        /// <summary>
        /// The second narrator line's callback starts the pig-or-horse back-and-forth.
        /// </summary>
        public void kidsInterupt()
        {
            Game1.Narrator.AddLine("Lily: Grandpa, I don't like horses. They have weird-looking faces.", Globaler.Kids.Lily);
            Game1.Narrator.AddLine("Lily: Maybe <B>Lily should ride around on a pig!", Globaler.Kids.Lily, switchToPig);
        }
        /// <summary>
        /// Each switch method sets every PlayerHorse's Row (1 goes with ChosePig true, 0 with
        /// false), plays a poof with a smoke puff 16 units up, and queues the next narrator line
        /// with the next switch as its callback.
        /// </summary>
        public void switchToPig()
        {
            foreach (LevelObject l in Game1.CurrentLevel.LevelObjects)
            {
                if (l is PlayerHorse)
                {
                    l.Row = 1;
                    Game1.playSoundCue("poof");
                    Game1.Particles.Add(new SmokePuff(l.Position + new Vector3(0, 16, 0), 4, 4, false));
                }
            }
            // ChosePig is kept in step with the sprite row; prePreLesson later reads it to pick
            // the bard's wording.
            Game1.player.ChosePig = true;

            Game1.Narrator.AddLine("Lily: Awww, cute!", Globaler.Kids.Lily);
            Game1.Narrator.AddLine("Chrys: Are you serious? A girl waddling around on her pet pig? Talk about weirdmageddon!", Globaler.Kids.Chrys);
            Game1.Narrator.AddLine("Chrys: Change it back to a horse, Grandpa!", Globaler.Kids.Chrys, switchToHorse);
        }
        /// <summary>
        /// Turns the mount back into a horse (Row 0, ChosePig false) and passes to switchToPig2.
        /// </summary>
        public void switchToHorse()
        {
            foreach (LevelObject l in Game1.CurrentLevel.LevelObjects)
            {
                if (l is PlayerHorse)
                {
                    l.Row = 0;
                    Game1.playSoundCue("poof");
                    Game1.Particles.Add(new SmokePuff(l.Position + new Vector3(0, 16, 0), 4, 4, false));
                }
            }
            Game1.player.ChosePig = false;

            Game1.Narrator.AddLine("Lily: PIG! PIG! PIG! PIG!", Globaler.Kids.Lily, switchToPig2);
        }
        /// <summary>
        /// Same as switchToPig but continues to switchToHorse2, one more step in the alternating
        /// chain.
        /// </summary>
        public void switchToPig2()
        {
            foreach (LevelObject l in Game1.CurrentLevel.LevelObjects)
            {
                if (l is PlayerHorse)
                {
                    l.Row = 1;
                    Game1.playSoundCue("poof");
                    Game1.Particles.Add(new SmokePuff(l.Position + new Vector3(0, 16, 0), 4, 4, false));
                }
            }
            Game1.player.ChosePig = true;

            Game1.Narrator.AddLine("Chrys: HORSE! HORSE! HORSE! HORSE!", Globaler.Kids.Chrys, switchToHorse2);
        }
        /// <summary>
        /// Horse again, then passes to switchToPig3.
        /// </summary>
        public void switchToHorse2()
        {
            foreach (LevelObject l in Game1.CurrentLevel.LevelObjects)
            {
                if (l is PlayerHorse)
                {
                    l.Row = 0;
                    Game1.playSoundCue("poof");
                    Game1.Particles.Add(new SmokePuff(l.Position + new Vector3(0, 16, 0), 4, 4, false));
                }
            }
            Game1.player.ChosePig = false;

            Game1.Narrator.AddLine("Lily: OINK! OINK! OINK!", Globaler.Kids.Lily, switchToPig3);
        }
        /// <summary>
        /// Pig again; its callback is the last switch, switchToHorse3.
        /// </summary>
        public void switchToPig3()
        {
            foreach (LevelObject l in Game1.CurrentLevel.LevelObjects)
            {
                if (l is PlayerHorse)
                {
                    l.Row = 1;
                    Game1.playSoundCue("poof");
                    Game1.Particles.Add(new SmokePuff(l.Position + new Vector3(0, 16, 0), 4, 4, false));
                }
            }
            Game1.player.ChosePig = true;

            Game1.Narrator.AddLine("Chrys: NEIGH! NEIGH! NEEEEEIGH!", Globaler.Kids.Chrys, switchToHorse3);
        }
        /// <summary>
        /// Ends on the horse, so ChosePig stays false unless the final choice changes it.
        /// </summary>
        public void switchToHorse3()
        {
            foreach (LevelObject l in Game1.CurrentLevel.LevelObjects)
            {
                if (l is PlayerHorse)
                {
                    l.Row = 0;
                    Game1.playSoundCue("poof");
                    Game1.Particles.Add(new SmokePuff(l.Position + new Vector3(0, 16, 0), 4, 4, false));
                }
            }
            Game1.player.ChosePig = false;

            // The chain ends with a two-choice narrator line, "Pig" or "Horse", keyed
            // "pigOrHorse", instead of another callback.
            Game1.Narrator.AddLine("Grandpa: Alright, alright, children. The animal was a ...", Globaler.Kids.Grandpa, "pigOrHorse", new string[] { "Pig", "Horse" });
        }

        /// <summary>
        /// Resumes after the pig/horse choice with a 0.2 s pause before the narrator line.
        /// </summary>
        public void prePreLesson()
        {
            tweener.Timer(0.2f, 0).OnComplete(delegate
            {
                Game1.Narrator.AddLine("Grandpa: As I was saying ...", Globaler.Kids.Grandpa);
               
                // The bard's wording follows ChosePig, which holds whatever the switch chain or
                // choice left there.
                if (Game1.player.ChosePig)
                {
                    Game1.Dialoger.AddLine("Bard: The pig is yours now. According to the honorary code of pigs, he now owes you a life debt.");
                }
                else
                {
                    Game1.Dialoger.AddLine("Bard: The horse is yours now. According to the honorary code of horses, he now owes you a life debt.");
                }

                // The last bard line hands over to preLesson.
                Game1.Dialoger.AddLine("Bard: I'll teach you a song, and when you play it, he will come.",preLesson);
            });
        }
        /// <summary>
        /// The bard plays removeHarp, then startLesson waits 1 s so the animation can finish before
        /// the demonstration.
        /// </summary>
        public void preLesson()
        {
            bard.play("removeHarp", "none", "none");
            tweener.Timer(1f, 0).OnComplete(delegate
            {
                startLesson();
            });
        }
        /// <summary>
        /// Each frame runs the mud-drag check, bard note particles, the sheet fade and the player's
        /// note input, then the base cutscene update.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            // Guarded by hasSong, so horse is not read in play when Init never created it.
            if (!horseMoved && !hasSong)
            {
                // Check for near
                float x = horse.StartPosition.X - horse.Position.X;
                float z = horse.StartPosition.Z - horse.Position.Z;

                if (x < 0) { x *= -1; }
                if (z < 0) { z *= -1; }

                // The horse counts as pulled free once it is more than 92 units from its start on
                // X or more than 40 on Z; for example, a 100-unit pull on X triggers it even with
                // no Z change.
                if (x > 92 || z > 40)
                {
                    horseMoved = true;
                    popOut();
                }
            }

            if (shownotes)
            {
                // With 16 ms frames this passes 500 after about 32 frames, giving roughly two
                // particles a second.
                notesTimer += gameTime.ElapsedGameTime.Milliseconds;
                if (notesTimer > 500)
                {
                    // Resetting to a random 0–99 instead of 0 puts 401 to 500 ms between
                    // particles, so they don't fall into a steady beat.
                    notesTimer = Game1.RandomNumber.Next(100);
                    // A random pick from four offsets and note types, spread around the bard's
                    // hands.
                    int i = Game1.RandomNumber.Next(4);
                    if (i == 0)
                    {
                        Game1.Particles.Add(new P_MusicNote(bard.getPosition() + new Vector3(20, 44, 0), 1));
                    }
                    else if (i == 1)
                    {
                        Game1.Particles.Add(new P_MusicNote(bard.getPosition() + new Vector3(24, 40, 0), 2));
                    }
                    else if (i == 2)
                    {
                        Game1.Particles.Add(new P_MusicNote(bard.getPosition() + new Vector3(20, 36, 0), 3));
                    }
                    else if (i == 3)
                    {
                        Game1.Particles.Add(new P_MusicNote(bard.getPosition() + new Vector3(16, 40, 0), 4));
                    }
                }
            }

            // The sheet changes opacity by 0.05 per update, so a full fade takes about 20 updates.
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

            // Only during the player's turn; state 3 stops input as soon as the song is finished.
            if (lessonState == 2)
            {
                int playNote = 0;

                // Each press advances the player's strum frame; if several directions are pressed
                // in one update, the last check wins, with down having the highest priority.
                if (Input.PressedUp())
                {
                    Game1.player.Frame++;
                    playNote = 1;
                }
                if (Input.PressedRight())
                {
                    Game1.player.Frame++;
                    playNote = 2;
                }
                if (Input.PressedLeft())
                {
                    Game1.player.Frame++;
                    playNote = 3;
                }
                if (Input.PressedDown())
                {
                    Game1.player.Frame++;
                    playNote = 4;
                }
                // Frame cycles through 0–3.
                if (Game1.player.Frame > 3)
                {
                    Game1.player.Frame = 0;
                }

                // Check note
                if (playNote > 0)
                {
                    // A correct note plays its particle and sound and advances the index, while a
                    // wrong note silently restarts from the first note; for example, right, down,
                    // up leaves the index at 0.
                    if (playNote == song[lessonNoteIndex])
                    {
                        if(playNote == 1)
                        {
                            Game1.Particles.Add(new P_MusicNote(Game1.player.Position + new Vector3(20, 44, 0), 1));
                            // Each note branch picks its cue from the player's chosen instrument,
                            // guitar or accordion.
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
                        else if (playNote == 2)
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
                        else if (playNote == 3)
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
                        else if (playNote == 4)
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

                        // After the fourth correct note the index reaches song.Length (4), the
                        // state moves to 3 and learntLesson runs once.
                        lessonNoteIndex++;
                        if(lessonNoteIndex >= song.Length)
                        {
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
        /// Puts the player into the instrument pose, stops the music and schedules the bard's
        /// four-note demonstration.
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
            // StopUpdating freezes the player on this frame while the bard plays.
            Game1.player.Frame = 1;
            Game1.player.StopUpdating = true;
            Game1.SwitchBGMusic("stop", 0.02f, 1);
            Game1.player.SongTimer = -1;

            // Entering state 1 with the index at 0 means OverlayDraw shows an empty sheet until
            // the first timer fires.
            showSheet = true;
            lessonState = 1;
            lessonNoteIndex = 0;

            // Scales the timers below, so the notes land at 0.8, 1.6, 2.4 and 3.2 s and the prompt
            // at 4.0 s.
            float speed = 0.8f;

            // Each timer raises lessonNoteIndex by one, so OverlayDraw reveals one more note as
            // the bard plays it.
            tweener.Timer(1f*speed, 0).OnComplete(delegate
            {
                lessonNoteIndex = 1;
                bard.play("playHarp1", "none", "none");
                Game1.playSoundCue("blank159");
                Game1.Particles.Add(new P_MusicNote(bard.getPosition() + new Vector3(20, 44, 0), 1));
            });

            tweener.Timer(2f * speed, 0).OnComplete(delegate
            {
                lessonNoteIndex = 2;
                bard.play("playHarp4", "none", "none");
                Game1.playSoundCue("blank161");
                Game1.Particles.Add(new P_MusicNote(bard.getPosition() + new Vector3(20, 44, 0), 1));
            });

            tweener.Timer(3f * speed, 0).OnComplete(delegate
            {
                lessonNoteIndex = 3;
                bard.play("playHarp3", "none", "none");
                Game1.playSoundCue("blank161");
                Game1.Particles.Add(new P_MusicNote(bard.getPosition() + new Vector3(20, 44, 0), 1));
            });

            tweener.Timer(4f * speed, 0).OnComplete(delegate
            {
                lessonNoteIndex = 4;
                bard.play("playHarp2", "none", "none");
                Game1.playSoundCue("blank159");
                Game1.Particles.Add(new P_MusicNote(bard.getPosition() + new Vector3(20, 44, 0), 1));
            });

            // The closing prompt's callback is lessonTwo, so the player's turn starts only after
            // this line is dismissed.
            tweener.Timer(5f*speed, 0).OnComplete(delegate
            {
                bard.play("holdHarp", "none", "none");
                Game1.Dialoger.AddLine("Bard: Why don't you give it a try.",lessonTwo);
            });
        }

        /// <summary>
        /// Switches Update to player input, expecting the first note again.
        /// </summary>
        public void lessonTwo()
        {
            lessonState = 2;
            lessonNoteIndex = 0;
        }

        /// <summary>
        /// Runs after the song is played correctly: it records the song, frees the player's update
        /// and schedules the bard's replay, the horse call and the farewell.
        /// </summary>
        public void learntLesson()
        {
            // The song is added only if missing, so a repeat lesson gives no second ticker or
            // count change.
            if (!Game1.Globals.Learned_Songs.Contains(Globaler.Songs.CallHorse))
            {
                Game1.Gui.AddGuiTicker(EquipableItem.IngredientList.NewSong, 1);
                Game1.Globals.Learned_Songs.Add(Globaler.Songs.CallHorse);

                // The count is checked just after adding, so it is hit only when this song is the
                // fifth one learned.
                if (Game1.Globals.Learned_Songs.Count == 5)
                {
                    Game1.Achievementer.CheckAchievment(15); // All the Songs!
                }
            }

            // Hiding the sheet starts its fade-out in Update.
            showSheet = false;
            Game1.player.StopUpdating = false;
            // Controls stay removed even though updates resume, so the player can't walk off
            // during the scripted replay.
            Game1.player.RemovePlayerControls = true;
            Game1.player.MusicSuccessful = 4;
            Game1.player.SongTimer = 7000;
            Game1.player.SongStartWait = 500;

            // These timers are all measured from this call: the bard plays from 0.5 s, stops and
            // calls the horse at 6 s, and the farewell dialog begins at 7 s.
            tweener.Timer(0.5f, 0).OnComplete(delegate
            {
                bard.play("playHarpForever", "none", "none");
                shownotes = true;
            });
            tweener.Timer(6f, 0).OnComplete(delegate
            {
                bard.play("holdHarp", "none", "none");
                shownotes = false;
                CallHorse();
            });
            tweener.Timer(7f, 0).OnComplete(finishBardDialog);
        }

        /// <summary>
        /// What the horse song does: the lesson calls it at 6 s, the hero's own playing at its end.
        /// </summary>
        public static void CallHorse()
        {
            // The horse is looked for. If it is off camera, it is placed 700 units to the camera
            // side it was on, 32 above the player, so it runs in from off screen. If there is
            // none, a new one starts 700 units left of the camera centre.
            bool foundHorse = false;
            // Only the first PlayerHorse found is moved, because the loop breaks after it.
            foreach (LevelObject l in Game1.CurrentLevel.LevelObjects)
            {
                if (l is PlayerHorse)
                {
                    foundHorse = true;
                    // The camera rectangle is tested with X and Z as its 2D coordinates; for
                    // example, with the camera centre at X 1000, an off-screen horse at X 1500 is
                    // moved to X 1700.
                    if (!Game1.CamRect.Contains((int)l.Position.X, (int)l.Position.Z))
                    {
                        l.Position.Z = Game1.player.Position.Z - 32;
                        if (l.Position.X > Game1.Camera.Center.X)
                        {
                            l.Position.X = Game1.Camera.Center.X + 700;
                        }
                        else
                        {
                            l.Position.X = Game1.Camera.Center.X - 700;
                        }
                        // Have just appear due to bard horse song from faraway
                    }
                    (l as PlayerHorse).MoveToPlayer();
                    break;
                }
            }
            // Only when the level has no PlayerHorse is a new one made, so the call never creates
            // a second horse.
            if (!foundHorse)
            {
                Game1.CurrentLevel.LevelObjects.Add(new PlayerHorse(new Vector3(Game1.Camera.Center.X - 700, 0, Game1.player.Position.Z - 32), false));
            }
        }
        /// <summary>
        /// Resets the player, faces them in direction 3 and clears SongTimer before the bard's last
        /// line, which hands off to goPlayer.
        /// </summary>
        public void finishBardDialog()
        {
            Game1.player.ClearPlayer();
            Game1.player.Direction = 3;
            Game1.player.SongTimer = 0;
            Game1.Dialoger.AddLine("Bard: Take good care of him.", goPlayer);
        }

        /// <summary>
        /// Ends the cutscene's hold: it brings back the HUD and player controls, releases the
        /// camera and restores the background music.
        /// </summary>
        public void goPlayer()
        {
            Game1.Gui.HideHud = false;
            bard.play("putHarpAway", "none", "none");
            focusCam = false;
            Game1.player.RemovePlayerControls = false;
            Game1.player.ClearPlayer();
            Game1.player.Direction = 3;
            Game1.SwitchBGMusic();
        }

        /// <summary>
        /// Draws the note sheet centred 150 px above the screen bottom at 4x scale, but only while
        /// it is visible and no dialog line is queued.
        /// </summary>
        public override void OverlayDraw(SpriteBatch spriteBatch)
        {
            if (sheetAlpha > 0 && Game1.Dialoger.DLines.Count < 1)
            {
                // The sheet source is 90 by 39 px with origin (45, 20), so it is drawn centred on
                // that point.
                spriteBatch.Draw(Game1.masterTileset, new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight - 150), new Rectangle(304, 656, 90, 39), Color.White * sheetAlpha, 0, new Vector2(45, 20), 4, SpriteEffects.None, 1);

                // During the demonstration only the notes revealed so far are drawn; for example,
                // an index of 2 draws notes 0 and 1.
                if (lessonState == 1)
                {
                    for (int i = 0; i < song.Length; i++)
                    {
                        if (i + 1 <= lessonNoteIndex)
                        {
                            // Each note's source X and vertical offset grow with its code; for
                            // example, code 2 gives source X 411 and offset 32, and code 4 gives X
                            // 433 and offset 96, so lower directions sit lower on the sheet.
                            int x = 389 + (11 * song[i]);
                            int y = -32 + (32 * song[i]);

                            // Notes are spaced 60 px apart from 130 px left of centre, so the four
                            // sit at -130, -70, -10 and +50.
                            spriteBatch.Draw(Game1.masterTileset, new Vector2(Game1.ScreenWidth / 2 - 130 + (i * 60), Game1.ScreenHeight - 202 + y), new Rectangle(x, 656, 11, 11), Color.White * sheetAlpha, 0, new Vector2(5, 5), 4, SpriteEffects.None, 1);
                        }
                    }
                }
                else if (lessonState > 1)
                {
                    // In the player's turn and after it, every note is drawn: those already played
                    // come from source row 656, and the rest from row 667, the next row down.
                    for (int i = 0; i < song.Length; i++)
                    {
                        if (i < lessonNoteIndex)
                        {
                            int x = 389 + (11 * song[i]);
                            int y = -32 + (32 * song[i]);

                            spriteBatch.Draw(Game1.masterTileset, new Vector2(Game1.ScreenWidth / 2 - 130 + (i * 60), Game1.ScreenHeight - 202 + y), new Rectangle(x, 656, 11, 11), Color.White * sheetAlpha, 0, new Vector2(5, 5), 4, SpriteEffects.None, 1);
                        }
                        else
                        {
                            int x = 389 + (11 * song[i]);
                            int y = -32 + (32 * song[i]);

                            spriteBatch.Draw(Game1.masterTileset, new Vector2(Game1.ScreenWidth / 2 - 130 + (i * 60), Game1.ScreenHeight - 202 + y), new Rectangle(x, 667, 11, 11), Color.White * sheetAlpha, 0, new Vector2(5, 5), 4, SpriteEffects.None, 1);
                        }
                    }    
                }

            }
        }
    }
}
