/*
 * Runs the in-game play state through one shared instance. Update advances timers, music volume
 * and play-time counters, then gives the frame to exactly one of game over, pause menu, alchemy
 * screen, telescope view or normal play. Most of the state it touches is static Game1 fields; its
 * own water-level lists keep collision values from one frame to the next. In normal play the hero
 * updates before the cut-scene, puppets, animations, lights, particles, projectiles, level objects
 * and enemies, and the camera follows last from the hero's final position. Draw renders the world
 * into mainTarget, builds a light mask in lightsTarget, combines them through the lighting and
 * saturation effects into finalTarget, adds screen-space UI and fades, and scales finalTarget onto
 * the back buffer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;


namespace BlossomTales2
{
    /// <summary>
    /// Derives from GameState, which receives the Game1 object. Draw reads game.IsActive and
    /// game.GraphicsDevice through that base reference, while Update works through static Game1
    /// members, the Input class and this class's own fields.
    /// </summary>
    public class GameState_Playing : GameState
    {
        /// <summary>
        /// Created on the first GetInstance call and reused afterwards, so the water-level lists
        /// and timers below keep their contents across level changes and across re-entering this
        /// state; Reset does not clear them.
        /// </summary>
        static GameState_Playing instance;

        /// <summary>
        /// Owns the light-mask pass: Draw points the device at lightsTarget, clears it to black and
        /// hands the batch to this object before the mask is fed to the lighting effect.
        /// </summary>
        Lighting lighting = new Lighting();
        /// <summary>
        /// Advanced by elapsed seconds at the top of Update, ahead of every mode branch, so its
        /// tweens keep running during game over, pause and the other modal screens.
        /// </summary>
        Tweener tweener = new Tweener();

        /// <summary>
        /// Milliseconds since the last fishing-spot check. It grows only on frames of normal play
        /// in levels with more than three fishing positions, and is zeroed each time it passes
        /// 5000.
        /// </summary>
        int fishingSpotTimer = 0;

        /// <summary>
        /// Cells whose collision value was overwritten when the water rose, stored as (column, row)
        /// points. Paired by index with WaterLevelInts, so both lists must be appended and cleared
        /// together or the restore would write the wrong value into a cell.
        /// </summary>
        List<Point> WaterLevelSpots = new List<Point>();
        /// <summary>
        /// Value to write back into Grid_Collision for the matching WaterLevelSpots entry when the
        /// water drops: the cell's previous value for water cells, and 1 for the two end cells of
        /// each bridge strip.
        /// </summary>
        List<int> WaterLevelInts = new List<int>();

        /// <summary>
        /// Private, so GetInstance is the way to obtain the state object.
        /// </summary>
        private GameState_Playing(Game1 game) : base(game) { }

        /// <summary>
        /// Returns the shared instance. Only the first call uses the game argument; later calls
        /// return the existing object whatever they pass.
        /// </summary>
        public static GameState_Playing GetInstance(Game1 game)
        {
            if (instance == null)
                instance = new GameState_Playing(game);
            return instance;
        }

        /// <summary>
        /// Swaps in a new PauseScreen, so the pause flag and menu position held by the old one are
        /// dropped when this state is reset.
        /// </summary>
        public override void Reset()
        {
            Game1.Pauser = new PauseScreen();
        }

        /// <summary>
        /// Seconds of demo play since the last button press; compared against 240 to send an idle
        /// demo back to the main menu.
        /// </summary>
        double demoIdleTime;

        /// <summary>
        /// Per-frame logic. The steps before the mode branch run on every call: demo idle check,
        /// tweener, camera rectangles, small timers, music volume and play time. Then one branch of
        /// game over, pause, alchemy, telescope or normal play runs. The GUI, sound, fade, camera
        /// controller and shaker updates at the end also run in every mode.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            // The idle check is suspended while a fade-out is in progress, leaving the count where
            // it is until the fade ends.
            if(Game1.DEMO_MODE && !Game1.FadeOut)
            {
                if(Input.pressedabutton)
                {
                    demoIdleTime = 0;
                }
                else
                {
                    // Elapsed time is added only on frames without a button press; a single press
                    // resets the count to zero.
                    demoIdleTime += gameTime.ElapsedGameTime.TotalSeconds;

                    // At 60 updates per second about 14,400 idle frames pass before this fires.
                    // The count is zeroed here too, so the menu request is raised once and the
                    // count starts over.
                    if (demoIdleTime > 240.0)
                    {
                        Game1.BackToMainMenu = true;
                        demoIdleTime = 0;
                    }
                }
            }

            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);

            // Cleared at the start of each Update, so any code that sets it later in the frame
            // affects only that frame.
            Game1.killInteractButtons = false;
            // Exact screen area in world pixels, centred on the camera. With ScreenWidth 1280 and
            // a camera centre X of 1000, the rectangle starts at X 360.
            Game1.CamRect0 = new Rectangle((int)Game1.Camera.Center.X - Game1.ScreenWidth / 2, (int)Game1.Camera.Center.Y - Game1.ScreenHeight / 2, Game1.ScreenWidth, Game1.ScreenHeight);
            // Same area grown by 72 pixels on every side; particles outside it are culled further
            // down. For the example above it starts at X 288 and is 1424 wide.
            Game1.CamRect = new Rectangle((int)Game1.Camera.Center.X - Game1.ScreenWidth / 2 - 72, (int)Game1.Camera.Center.Y - Game1.ScreenHeight / 2 - 72, Game1.ScreenWidth + 144, Game1.ScreenHeight + 144);

            // Wraps every 900 ms. The subtraction keeps the overshoot, so 850 + 70 becomes 20, not
            // 0.
            Game1.OneSecondTimer += gameTime.ElapsedGameTime.Milliseconds;
            if (Game1.OneSecondTimer > 900 - 1)
            {
                Game1.OneSecondTimer -= 900;
            }

            // Counts down in milliseconds and can end slightly below zero. While it is above zero,
            // the volume block below holds the music at the reduced level.
            if (Game1.HalfMusicCauseSecret > 0)
                Game1.HalfMusicCauseSecret -= gameTime.ElapsedGameTime.Milliseconds;

            // Saving indicator: the frame counter cycles 0 to 3 to animate the dots Draw appends,
            // and the alpha drops by 0.02 per update, so a value of 1 fades out in 50 updates.
            if (Game1.ShowSavingAlpha > 0)
            {
                // Milliseconds is an int, so this is integer division: a 16 ms frame adds 5, and
                // the frame advances once the timer passes 80, which takes 17 such frames (about
                // 272 ms).
                Game1.ShowSavingTimer += gameTime.ElapsedGameTime.Milliseconds / 3;
                if (Game1.ShowSavingTimer > 80)
                {
                    Game1.ShowSavingTimer = 0;
                    Game1.ShowSavingFrame++;
                    if (Game1.ShowSavingFrame > 3)
                        Game1.ShowSavingFrame = 0;
                }
                if (Game1.ShowSavingAlpha > 0f)
                    Game1.ShowSavingAlpha -= 0.02f;
            }

            // All music-volume logic is skipped when PLAY_SFX is off. Pausing, instrument playing
            // and item pickups take precedence over the ordinary fade, in that order.
            if(Game1.PLAY_SFX)
            {
                // While paused, the volume is capped at a quarter of the master setting. The cap
                // lowers the volume but never raises it, so music that is already quieter stays
                // quieter. With MASTER_MusicVolume 80 the cap is 0.2.
                if (Game1.Pauser.IsPaused)
                {
                    if (Game1.FadeMusicVol > Game1.MASTER_MusicVolume / 400f)
                    {
                        Game1.FadeMusicVol = Game1.MASTER_MusicVolume / 400f;
                        Game1.MusicCategory.SetVolume(Game1.MASTER_MusicVolume / 400f);
                    }
                }
                else
                {
                    // While the hero plays guitar or accordion with SongTimer at zero, the
                    // background music is set to zero. FadeMusicVol is zeroed too, so the fade-in
                    // branch brings the music back once this condition ends.
                    if ((Game1.player.CurrentAnimation == Player.Animations.Guitar || Game1.player.CurrentAnimation == Player.Animations.Accordian) && Game1.player.SongTimer == 0)
                    {
                        if (Game1.FadeMusicVol > 0f)
                        {
                            Game1.FadeMusicVol = 0f;
                            Game1.MusicCategory.SetVolume(0f);
                        }
                    }
                    else if (((Game1.player.CurrentAnimation == Player.Animations.GetItem && Game1.player.Frame > 4) || Game1.HalfMusicCauseSecret > 0) && !Game1.insideHouse)
                    {
                        // Past frame 4 of the item-pickup animation, or while HalfMusicCauseSecret
                        // is counting, and only outside houses, the music is capped at a quarter
                        // of the master volume, the same cap as the pause menu.
                        if (Game1.FadeMusicVol > Game1.MASTER_MusicVolume / 400f)
                        {
                            Game1.FadeMusicVol = Game1.MASTER_MusicVolume / 400f;
                            Game1.MusicCategory.SetVolume(Game1.MASTER_MusicVolume / 400f);
                        }
                    }
                    else
                    {
                        // Ordinary fading. A pending fade-out lowers FadeMusicVol by
                        // FadeMusic_Velocity each update, and the volume sent is
                        // MASTER_MusicVolume/100 times FadeMusicVol.
                        if (Game1.FadeMusicOut)
                        {
                            if (Game1.FadeMusicVol > 0f)
                            {
                                // Example: with FadeMusicVol 0.1 and velocity 0.04, the value goes
                                // to 0.06, then 0.02, then is clamped at 0 on the third update.
                                Game1.FadeMusicVol -= Game1.FadeMusic_Velocity;
                                if (Game1.FadeMusicVol < 0f)
                                    Game1.FadeMusicVol = 0f;

                                Game1.MusicCategory.SetVolume((Game1.MASTER_MusicVolume / 100f) * Game1.FadeMusicVol);
                            }
                            else
                            {
                                // Once the volume reaches zero, the velocity is reset to 0.04 and
                                // the queued FadeMusicSong is started through
                                // SwitchBGMusicACTUALLY; the 0.03 is that call's own argument.
                                Game1.FadeMusic_Velocity = 0.04f;
                                Game1.FadeMusicVol = 0f;
                                Game1.SwitchBGMusicACTUALLY(Game1.FadeMusicSong, 0.03f);
                            }
                        }
                        else if (Game1.FadeMusicVol < Game1.FadeMusic_MaxVol)
                        {
                            // Fading in toward FadeMusic_MaxVol. With max 1, value 0.98 and
                            // velocity 0.04, the step gives 1.02, which is clamped to 1, and the
                            // velocity is reset to 0.04 for the next fade.
                            Game1.FadeMusicVol += Game1.FadeMusic_Velocity;
                            if (Game1.FadeMusicVol > Game1.FadeMusic_MaxVol)
                            {
                                Game1.FadeMusicVol = Game1.FadeMusic_MaxVol;
                                Game1.FadeMusic_Velocity = 0.04f;
                            }
                            Game1.MusicCategory.SetVolume((Game1.MASTER_MusicVolume / 100f) * Game1.FadeMusicVol);
                        }
                        else if (Game1.FadeMusicVol > Game1.FadeMusic_MaxVol)
                        {
                            // Mirrors the fade-in for a maximum set below the current volume: it
                            // steps down and clamps at the maximum instead of passing it.
                            Game1.FadeMusicVol -= Game1.FadeMusic_Velocity;
                            if (Game1.FadeMusicVol < Game1.FadeMusic_MaxVol)
                            {
                                Game1.FadeMusicVol = Game1.FadeMusic_MaxVol;
                                Game1.FadeMusic_Velocity = 0.04f;
                            }
                            Game1.MusicCategory.SetVolume((Game1.MASTER_MusicVolume / 100f) * Game1.FadeMusicVol);
                        }
                    }
                }
            }

            // Play time is kept in two sets of counters. The overshoot past 1000 ms is kept, so a
            // total of 1010 ms leaves 10 toward the next second.
            Game1.Globals.TotalTimePlayed_Timer += gameTime.ElapsedGameTime.Milliseconds;
            if (Game1.Globals.TotalTimePlayed_Timer > 1000)
            {
                Game1.Globals.TotalTimePlayed_Timer -= 1000;
                Game1.Globals.TotalTimePlayed_Seconds++;

                // Carries cascade: 60 seconds make a minute, 60 minutes an hour and 24 hours a
                // day. Each carry subtracts rather than zeroing.
                if (Game1.Globals.TotalTimePlayed_Seconds > 59)
                {
                    Game1.Globals.TotalTimePlayed_Seconds -= 60;
                    Game1.Globals.TotalTimePlayed_Minutes++;

                    if(Game1.Globals.TotalTimePlayed_Minutes > 59)
                    {
                        Game1.Globals.TotalTimePlayed_Minutes -= 60;
                        Game1.Globals.TotalTimePlayed_Hours++;

                        if(Game1.Globals.TotalTimePlayed_Hours > 23)
                        {
                            Game1.Globals.TotalTimePlayed_Hours -= 24;
                            Game1.Globals.TotalTimePlayed_Days++;
                        }
                    }
                }
                // A second count of the same seconds, in which hours are not folded into days, so
                // Hours2 keeps growing past 23.
                Game1.Globals.TotalTimePlayed_Seconds2++;
                if(Game1.Globals.TotalTimePlayed_Seconds2 > 59)
                {
                    Game1.Globals.TotalTimePlayed_Seconds2 -= 60;
                    Game1.Globals.TotalTimePlayed_Minutes2++;
                    if (Game1.Globals.TotalTimePlayed_Minutes2 > 59)
                    {
                        Game1.Globals.TotalTimePlayed_Minutes2 -= 60;
                        Game1.Globals.TotalTimePlayed_Hours2++;
                    }
                }
            }

            // A click on the Tab overlay's "-" or "+" box (drawn under the objective, in screen
            // pixels) steps the main quest objective down or up, from the first to the last.
            if (Game1.ShowTab && Input.MouseLeftButtonPressed && Input.MousePosition.Y >= 198 && Input.MousePosition.Y < 238)
            {
                if (Input.MousePosition.X < 85 && Game1.Globals.MainQuestObjective > Globaler.MainGameObjective.intro)
                    Game1.Globals.MainQuestObjective--;
                else if (Input.MousePosition.X >= 90 && Input.MousePosition.X < 175 && Game1.Globals.MainQuestObjective < Globaler.MainGameObjective.over)
                    Game1.Globals.MainQuestObjective++;
            }

            // Game over takes the whole frame. No pause, alchemy, telescope or normal-play logic
            // runs here, and enemies, projectiles and level objects are not updated.
            if (Game1.GameOver)
            {
                // While a camera controller sequence runs during game over, it drives the camera,
                // and the particles, hero and overlay below wait.
                if(Game1.CamController.Running)
                {
                    Game1.Camera.OverridePosition(Game1.CamController.CameraPosition, 0.105f);
                    
                    // The camera still gets the hero's ground position (X and Z, truncated) plus
                    // CamOffset as its follow target, after the controller position has been set
                    // as an override at rate 0.105.
                    Vector2 camOff = new Vector2((int)Game1.player.Position.X, (int)Game1.player.Position.Z) + Game1.player.CamOffset;
                    Game1.Camera.Update(camOff);
                }
                else
                {
                    // Only these four particle types animate during game over; other particles
                    // stay as they are and are not removed. Stepping i back after RemoveAt keeps
                    // the next particle from being skipped.
                    for (int i = 0; i < Game1.Particles.Count; i++)
                    {
                        if (Game1.Particles[i] is P_RobParticle || Game1.Particles[i] is P_Dust || Game1.Particles[i] is GameOverButterfly || Game1.Particles[i] is SmokePuff)
                        {
                            Game1.Particles[i].Update(gameTime);
                            if (!Game1.Particles[i].Alive)
                            {
                                Game1.Particles.RemoveAt(i);
                                i--;
                            }
                        }
                    }

                    // The hero and the flower keep updating; that drives the death and
                    // regeneration animation whose frame the overlay logic below reads.
                    Game1.player.Update(gameTime);
                    if (Game1.rflower.Alive)
                        Game1.rflower.Update(gameTime);

                    // GameOver_Alpha is the darkening Draw puts over the scene. While the hero
                    // regenerates, it lightens by 0.005 per update until frame 16 of that
                    // animation; otherwise it deepens toward 0.7.
                    if (Game1.player.DeathRegening)
                    {
                        if (Game1.player.Frame < 16)
                        {
                            if (Game1.GameOver_Alpha > 0f)
                                Game1.GameOver_Alpha -= 0.005f;
                        }
                    }
                    else
                    {
                        // Starting from 0, reaching 0.7 takes 140 updates, a little over two
                        // seconds at 60 updates per second.
                        if (Game1.GameOver_Alpha < 0.7f)
                            Game1.GameOver_Alpha += 0.005f;
                    }

                    Game1.Narrator.Update(gameTime);

                    // During game over the camera follows the fixed GameOverCamPosition, not the
                    // hero.
                    Game1.Camera.Update(Game1.GameOverCamPosition);
                }
            }
            else if(Game1.Pauser.IsPaused)
            {
                // Each modal screen gets the frame to itself. While the pause menu, alchemy or the
                // telescope sky view is up, the level, hero and enemies do not advance in this
                // update.
                Game1.Pauser.Update(gameTime);
            }
            else if (Game1.Alchemyer.IsOpen)
            {
                // The alchemy screen replaces play while it is open, so the slow-motion timers,
                // fishing spots and water level also wait.
                Game1.Alchemyer.Update(gameTime);
            }
            else if (Game1.Telescoper.SkyView)
            {
                // The telescope sky view stops play in the same way while it is up.
                Game1.Telescoper.Update(gameTime);
            }
            else
            {
                // Slow-motion effect. While TimeDeltaTimer counts down in milliseconds, TimeDelta
                // sinks toward 0.3 and BandWfloat, the value Draw passes to the saturation effect,
                // rises toward 0.75.
                if (Game1.TimeDeltaTimer > 0)
                {
                    // The BandWfloat step is scaled by TimeDelta, so the colour changes more
                    // slowly the deeper the slow motion: at TimeDelta 0.5 it gains 0.005 per
                    // update.
                    if (Game1.BandWfloat < 0.75f)
                        Game1.BandWfloat += 0.01f * Game1.TimeDelta;
                    else
                        Game1.BandWfloat = 0.75f;

                    Game1.TimeDeltaTimer -= gameTime.ElapsedGameTime.Milliseconds;
                    // The yellow light flash fires on the update where the countdown falls below
                    // 1.
                    if (Game1.TimeDeltaTimer < 1)
                        Game1.fadeController.flashScreen_Lights(Color.Yellow, null, 0f, 0.5f, 0.2f, true);

                    // At 0.01 per update, TimeDelta takes 70 updates to go from 1 to 0.3, where it
                    // stops.
                    if (Game1.TimeDelta > 0.3f)
                        Game1.TimeDelta -= 0.01f;
                }
                else if (Game1.TimeDelta < 1f)
                {
                    // After the countdown, TimeDelta climbs back by 0.01 per update. The branch
                    // below sets it to exactly 1 once it reaches or passes 1, so an overshoot such
                    // as 1.0000001 is corrected on the next update.
                    Game1.TimeDelta += 0.01f;
                }
                else
                {
                    Game1.TimeDelta = 1f;
                }
                // Once the countdown is over, the saturation value drains by the same
                // TimeDelta-scaled step and is clamped at zero. Draw applies the effect only while
                // it is above zero.
                if (Game1.TimeDeltaTimer <= 0)
                {
                    if (Game1.BandWfloat > 0)
                        Game1.BandWfloat -= 0.01f * Game1.TimeDelta;
                    else
                        Game1.BandWfloat = 0;
                }

                // Tile animation runs on scaled time: at TimeDelta 0.5 a 16 ms frame adds 8
                // instead of 16, so tiles change about half as often. The timer is zeroed rather
                // than reduced, so the overshoot is dropped.
                Game1.TileTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Game1.TileTimer > 200)
                {
                    Game1.TileTimer = 0;
                    Game1.CurrentLevel.ChangeAnimTile();
                }

                // Fishing spots respawn only in levels that list more than three candidate
                // positions, and the check runs once every 5 s of normal play.
                if (Game1.CurrentLevel.FishingSpots_Positions.Count > 3)
                {
                    fishingSpotTimer += gameTime.ElapsedGameTime.Milliseconds;
                    if (fishingSpotTimer > 5000) //5 seconds
                    {
                        fishingSpotTimer = 0;
                        // Spots whose Frame is above -10 count as active. Positions are compared
                        // by whole-number X and Z with Y forced to 0, the same form used for
                        // candidates below, so Contains matches despite fractional positions.
                        List<Vector3> activeOnes = new List<Vector3>();
                        foreach(LevelObject lo in Game1.CurrentLevel.LevelObjects)
                        {
                            if (lo is FishingSpot && lo.Frame > -10)
                            {
                                activeOnes.Add(new Vector3((int)lo.Position.X, 0, (int)lo.Position.Z));
                            }
                        }
                        // New spots are added only while fewer than five are active, and at most
                        // one per check.
                        if(activeOnes.Count < 5)
                        {
                            bool foundOne = false;
                            int countTries = 0;
                            // Up to 30 random draws look for a candidate position not already
                            // active. Draws can repeat an index; if all 30 land on active
                            // positions, nothing spawns until the next check.
                            while(!foundOne && countTries < 30)
                            {
                                countTries++;
                                int r_FishingSpot = Game1.RandomNumber.Next(Game1.CurrentLevel.FishingSpots_Positions.Count);
                                if (!activeOnes.Contains(new Vector3((int)Game1.CurrentLevel.FishingSpots_Positions[r_FishingSpot].X, 0, (int)Game1.CurrentLevel.FishingSpots_Positions[r_FishingSpot].Z)))
                                {
                                    foundOne = true;
                                    FishingSpot fs = new FishingSpot(Game1.CurrentLevel.FishingSpots_Positions[r_FishingSpot]);
                                    // FishingSpots_IDs is read at the same index as
                                    // FishingSpots_Positions, so the two lists must stay the same
                                    // length and order.
                                    fs.IDNumber = Game1.CurrentLevel.FishingSpots_IDs[r_FishingSpot];
                                    Game1.CurrentLevel.LevelObjects.Add(fs);
                                }
                            }
                        }
                    }
                }

                // The trading popup updates alongside normal play instead of replacing it. Several
                // steps below check IsOpen and hold back while it is shown.
                if (Game1.TradingPopup.IsOpen)
                    Game1.TradingPopup.Update(gameTime);

                //WATER LEVEL!
                if(Game1.IsWaterLevel)
                {
                    // Water falling. hasSwitchedWater records which state the collision grid is
                    // in, so the grid work below runs once per change rather than every frame.
                    if(!Game1.WaterLevelUp)
                    {
                        if(Game1.hasSwitchedWater)
                        {
                            // The flag is cleared first, so the restore below runs only on the
                            // first update after the fall begins.
                            Game1.hasSwitchedWater = false;

                            // Restores in list order, so where a cell appears twice the later
                            // entry wins. Bridge ends were appended after the water cells, so they
                            // come back as 1.
                            for(int i = 0; i < WaterLevelSpots.Count; ++i)
                            {
                                Game1.CurrentLevel.Grid_Collision[WaterLevelSpots[i].Y, WaterLevelSpots[i].X] = WaterLevelInts[i];
                            }

                            // Removes every animation with the wave tile's name. Stepping i back
                            // after RemoveAt keeps the next entry from being skipped.
                            for(int i = 0; i < Game1.CurrentLevel.Animations.Count; ++i)
                            {
                                if(Game1.CurrentLevel.Animations[i].name == "Overworld/waterWave-5x3x13")
                                {
                                    Game1.CurrentLevel.Animations.RemoveAt(i);
                                    i--;
                                }
                            }

                            // Every FishingSpot in the level is marked dead. The level-object pass
                            // further down removes dead objects unless the object editor is
                            // active.
                            for(int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; ++i)
                            {
                                if(Game1.CurrentLevel.LevelObjects[i] is FishingSpot)
                                {
                                    Game1.CurrentLevel.LevelObjects[i].Alive = false;
                                }
                            }
                        }

                        // The water overlay alpha drops by 0.015 per update while above zero. From
                        // 1 this takes about 67 updates, and the value may end slightly below
                        // zero.
                        if (Game1.WaterLevelAlpha > 0)
                            Game1.WaterLevelAlpha -= 0.015f;
                    }
                    else
                    {
                        // Water rising. The first update after the switch rebuilds WaterLevelSpots
                        // and WaterLevelInts, overwrites collision, scatters wave animations,
                        // opens bridge strips and may add one fishing spot.
                        if(!Game1.hasSwitchedWater)
                        {
                            Game1.hasSwitchedWater = true;

                            // Emptied before recording, so the lists describe only this rise,
                            // taken from a grid the previous fall has already restored.
                            WaterLevelSpots.Clear();
                            WaterLevelInts.Clear();

                            AnimTile copyTile = new AnimTile();
                            // Template whose fields are copied into each new wave animation.
                            copyTile = AnimationsTypes.ReturnTile("Overworld/waterWave-5x3x13");
                            
                            for (int y = 0; y < Game1.CurrentLevel.Height; ++y)
                            {
                                for (int x = 0; x < Game1.CurrentLevel.Width; ++x)
                                {
                                    // Grid_4 is indexed [row][column][layer]. The rising water
                                    // affects cells whose first layer holds 194 or 199; each such
                                    // cell's point is recorded before its collision is changed.
                                    if (Game1.CurrentLevel.Grid_4[y][x][0] == 194 || Game1.CurrentLevel.Grid_4[y][x][0] == 199)
                                    {
                                        WaterLevelSpots.Add(new Point(x, y));
                                        int tehInt = Game1.CurrentLevel.Grid_Collision[y, x];
                                        WaterLevelInts.Add(tehInt);
                                        // The old value is saved at the same index as the point
                                        // just added. 21 is the collision value the scan further
                                        // down looks for when placing a fishing spot on the water.
                                        Game1.CurrentLevel.Grid_Collision[y, x] = 21;

                                        // Next(100) returns 0 to 99, and values 81 to 99 pass, so
                                        // about 19 percent of affected cells get a wave animation.
                                        if (Game1.RandomNumber.Next(100) > 80)
                                        {
                                            // A new AnimTile is filled field by field, so each
                                            // wave has its own frame, position and depth instead
                                            // of sharing the template object.
                                            AnimTile ag = new AnimTile();
                                            ag.name = copyTile.name;
                                            ag.fps = copyTile.fps;
                                            ag.offset = copyTile.offset;
                                            ag.sprite = copyTile.sprite;
                                            ag.totalFrames = copyTile.totalFrames;
                                            ag.width = copyTile.width;
                                            ag.height = copyTile.height;
                                            ag.center = copyTile.center;
                                            ag.texture_offset = copyTile.texture_offset;

                                            // Each wave starts on a random frame. Its position is
                                            // the cell's top-left corner (cells are 64 pixels)
                                            // plus 12 to 51 pixels, so a wave in column 3 lands
                                            // between X 204 and 243.
                                            ag.frame = Game1.RandomNumber.Next(0, ag.totalFrames);
                                            ag.position = new Vector2(x * 64 + Game1.RandomNumber.Next(12, 52), y * 64 + Game1.RandomNumber.Next(12, 52));
                                            ag.zDepth = 4f + Game1.RandomFloat(1, 999, 1000f) ;

                                            // Generated waves are marked not to be saved with the
                                            // map.
                                            ag.saveToMap = false;

                                            Game1.CurrentLevel.Animations.Add(ag);
                                        }
                                    }
                                }
                            }

                            foreach(LevelObject lo in Game1.CurrentLevel.LevelObjects)
                            {
                                // Each BarrierBridge gets a walkable strip: collision along it is
                                // set to 0, and its two end cells are queued to be set to 1 when
                                // the water drops.
                                if(lo is BarrierBridge)
                                {
                                    // The start position becomes a grid cell after adding 4
                                    // pixels, so a start X of 636 falls in cell 10 (640 / 64)
                                    // rather than 9.
                                    int sx = (int)((BarrierBridge)lo).startPosition.X + 4;
                                    sx /= 64;
                                    int sy = (int)((BarrierBridge)lo).startPosition.Y + 4;
                                    sy /= 64;
                                    // The strip is Size.Y plus 4 cells long, and its start is
                                    // moved back 2 cells below, so it begins 2 cells before the
                                    // bridge's start cell.
                                    int len = (int)lo.Size.Y + 4;

                                    // A Velocity.Z of zero makes the strip run down the rows of
                                    // one column; any other value makes it run along the columns
                                    // of one row.
                                    if ((int)lo.Velocity.Z == 0)
                                    {
                                        sy -= 2;

                                        // Only the first and last cells of the strip are recorded.
                                        // A start row of 10 with Size.Y 2 gives a strip over rows
                                        // 8 to 13, so rows 8 and 13 are recorded.
                                        WaterLevelSpots.Add(new Point(sx, sy));
                                        WaterLevelInts.Add(1);

                                        WaterLevelSpots.Add(new Point(sx, sy + len - 1));
                                        WaterLevelInts.Add(1);

                                        // Writes rows sy through sy + len - 1 of column sx; these
                                        // must lie inside Grid_Collision or the array index
                                        // throws.
                                        for (int i2 = 0; i2 < len; ++i2)
                                        {
                                            Game1.CurrentLevel.Grid_Collision[sy + i2, sx] = 0;
                                        }
                                    }
                                    else
                                    {
                                        sx -= 2;

                                        WaterLevelSpots.Add(new Point(sx, sy));
                                        WaterLevelInts.Add(1);

                                        WaterLevelSpots.Add(new Point(sx + len - 1, sy));
                                        WaterLevelInts.Add(1);

                                        for (int i2 = 0; i2 < len; ++i2)
                                        {
                                            Game1.CurrentLevel.Grid_Collision[sy, sx + i2] = 0;
                                        }
                                    }
                                }
                            }

                            // Outside these two named levels, one extra fishing spot may be placed
                            // on open water when the water rises.
                            if(Game1.CurrentLevel.Name != "morkla-pirateBoss.tmx" && Game1.CurrentLevel.Name != "morkla-octopus.tmx")
                            {
                                int countt = 0;
                                // The scan leaves out a 3-cell border at the top and left and a
                                // 6-cell border at the bottom and right.
                                for (int y = 3; y < Game1.CurrentLevel.Height - 6; ++y)
                                {
                                    for (int x = 3; x < Game1.CurrentLevel.Width - 6; ++x)
                                    {
                                        // Only water cells (collision 21) qualify, and only values
                                        // 97 to 99 pass, about a 3 percent chance per cell. The
                                        // spot sits at the cell centre, so cell (5, 7) gives X
                                        // 352, Z 480.
                                        if (Game1.CurrentLevel.Grid_Collision[y, x] == 21 && Game1.RandomNumber.Next(100) > 96)
                                        {
                                            countt++;
                                            FishingSpot fs = new FishingSpot(new Vector3(x * 64 + 32, 0f, y * 64 + 32));
                                            fs.SaveToMap = false;
                                            Game1.CurrentLevel.LevelObjects.Add(fs);
                                        }

                                        // These two checks stop both loops after the first
                                        // placement. At most one spot appears, and cells earlier
                                        // in the scan from the top-left get the first chance.
                                        if (countt > 0)
                                            break;
                                    }
                                    if (countt > 0)
                                        break;
                                }
                            }
                        }

                        // The int cast keeps this test true until the alpha reaches 1 or more.
                        // From 0 it takes about 67 steps of 0.015, ending near 1.005.
                        if((int)Game1.WaterLevelAlpha < 1)
                            Game1.WaterLevelAlpha += 0.015f;
                    }
                }

                // Show_Rain sets the rain density: 1 adds a drop on 70 percent of updates
                // (Next(10) below 7), 2 adds two drops and 3 adds three on every update.
                if (Game1.Show_Rain == 1)
                {
                    if (Game1.RandomNumber.Next(10) < 7)
                    {
                        // Drops start 600 units up, from 500 left to 1999 right of the camera
                        // centre and within 600 above or below it, so the spawn band extends
                        // further to the right.
                        Vector3 rainPos = new Vector3(Game1.Camera.Center.X + Game1.RandomNumber.Next(-500, 2000), 600, Game1.Camera.Center.Y + Game1.RandomNumber.Next(-600, 600));
                        Game1.Particles.Add(new P_Rain(rainPos));
                    }
                }
                else if (Game1.Show_Rain == 2)
                {
                    Vector3 rainPos = new Vector3(Game1.Camera.Center.X + Game1.RandomNumber.Next(-500, 2000), 600, Game1.Camera.Center.Y + Game1.RandomNumber.Next(-600, 600));
                    Game1.Particles.Add(new P_Rain(rainPos));
                    rainPos = new Vector3(Game1.Camera.Center.X + Game1.RandomNumber.Next(-500, 2000), 600, Game1.Camera.Center.Y + Game1.RandomNumber.Next(-600, 600));
                    Game1.Particles.Add(new P_Rain(rainPos));
                }
                else if (Game1.Show_Rain == 3)
                {
                    Vector3 rainPos = new Vector3(Game1.Camera.Center.X + Game1.RandomNumber.Next(-500, 2000), 600, Game1.Camera.Center.Y + Game1.RandomNumber.Next(-600, 600));
                    Game1.Particles.Add(new P_Rain(rainPos));
                    rainPos = new Vector3(Game1.Camera.Center.X + Game1.RandomNumber.Next(-500, 2000), 600, Game1.Camera.Center.Y + Game1.RandomNumber.Next(-600, 600));
                    Game1.Particles.Add(new P_Rain(rainPos));
                    rainPos = new Vector3(Game1.Camera.Center.X + Game1.RandomNumber.Next(-500, 2000), 600, Game1.Camera.Center.Y + Game1.RandomNumber.Next(-600, 600));
                    Game1.Particles.Add(new P_Rain(rainPos));
                }
                else if (Game1.Show_Rain > 3 && !Game1.Particles.Exists(p => p is P_Snow))
                {
                    // Show_Rain 4 to 6 snows: one fixed set of flakes spread over the view, which
                    // P_Snow wraps round the camera edges.
                    for (int i = 0; i < 100; i++)
                        Game1.Particles.Add(new P_Snow(new Vector3(Game1.Camera.Center.X + Game1.RandomNumber.Next(-Game1.ScreenWidth / 2, Game1.ScreenWidth / 2), 0, Game1.Camera.Center.Y + Game1.RandomNumber.Next(-Game1.ScreenHeight / 2, Game1.ScreenHeight / 2))));
                }

                // Pause input is read only while FadeAlpha is below 1, no editor is active, no
                // trade popup, potion animation or camera sequence is running, and the level is
                // not the credits.
                if (Game1.FadeAlpha < 1 && !Game1.animEditor.debugging && !Game1.lightEditor.debugging && !Game1.objectEditor.debugging && !Game1.enemyEditor.debugging && !Game1.TradingPopup.IsOpen && Game1.player.CurrentAnimation != Player.Animations.DrinkPotion && Game1.LevelName != "credits.tmx" && !Game1.CamController.Running)
                {
                    // Full menu access needs a level other than intro or end, empty dialogue and
                    // narration queues, and player controls enabled. Otherwise only the pause key
                    // works, through PressedPause(true).
                    if (Game1.LevelName != "intro.tmx" && Game1.LevelName != "end.tmx" && Game1.Dialoger.DLines.Count < 1 && Game1.Narrator.DLines.Count < 1 && !Game1.player.RemovePlayerControls)
                    {
                        if (Input.P_Button_Pressed())
                        {
                            // Opens the menu at option 0. Pausing the camera controller's tweener
                            // keeps a camera sequence from moving on under the menu.
                            Game1.Pauser.PressedPause();
                            Game1.Pauser.MenuOptionInt = 0;
                            Game1.CamController.tweener.Pause();
                        }
                        if (Input.PressedBack() || Input.KeyPressed(Input.Map_Key))
                        {
                            // Back or the map key opens the menu at option 5. Draw treats that
                            // option as the map page and renders Mapper into mapTarget for it.
                            Game1.Pauser.PressedPause();
                            Game1.Pauser.MenuOptionInt = 5;
                            Game1.CamController.tweener.Pause();
                        }
                    }
                    else
                    {
                        if (Input.P_Button_Pressed())
                        {
                            // In cut-scene-like situations the pause key still works, but without
                            // choosing a menu option here.
                            Game1.Pauser.PressedPause(true);
                            Game1.CamController.tweener.Pause();
                        }
                    }
                }

                // The hero's update is skipped while any editor is active, StopUpdating is set, a
                // camera sequence runs or the trade popup is open. In that case only the laser
                // update runs and the idle timer is held at zero.
                if (!Game1.animEditor.debugging && !Game1.lightEditor.debugging && !Game1.objectEditor.debugging && !Game1.enemyEditor.debugging && !Game1.player.StopUpdating && !Game1.CamController.Running && !Game1.TradingPopup.IsOpen)
                {
                    // During dialogue or narration the hero still updates fully while collecting
                    // an item or walking to a scripted target.
                    if ((Game1.Dialoger.DLines.Count < 1 && Game1.Narrator.DLines.Count < 1 && !Game1.TradingPopup.IsOpen) || (Game1.player.CurrentAnimation == Player.Animations.GetItem || Game1.player.MoveToTarget))
                    {
                        Game1.player.Update(gameTime);
                    }
                    else
                    {
                        // Otherwise the hero stands still, but its tweener keeps advancing.
                        // idleTimer is held at zero, so standing through a conversation does not
                        // count as idling.
                        Game1.player.idleTimer = 0;
                        Game1.player.tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);

                        Rectangle playerRect = Game1.player.GetRectangle();
                        // CameraOverrider objects are still tested against the hero's rectangle
                        // and given onCollision with "z", so camera zones keep working while the
                        // hero is frozen in dialogue.
                        foreach (LevelObject lo in Game1.CurrentLevel.LevelObjects)
                        {
                            if (lo is CameraOverrider)
                            {
                                if (lo.GetRectangle().Intersects(playerRect))
                                    lo.onCollision("z", Game1.player);
                            }
                        }
                    }
                }
                else
                {
                    Game1.player.idleTimer = 0;
                    Game1.player.LaserUpdate(gameTime);
                }

                // The scene runs after the hero, as the level's puppets and objects do: its talkable
                // puppets raise the talk prompt after Player.Update has cleared the prompts, so the
                // HUD shows it and the next frame's A talks instead of swinging.
                if (Game1.CutSceneController != null)
                {
                    // Update runs before the Running test, so a scene that finishes during this
                    // call is dropped in the same update.
                    Game1.CutSceneController.Update(gameTime);
                    // A finished scene is dropped unless shouldReloadCutSceneController asks to
                    // keep it; the null check above then skips scene work until something assigns
                    // a new one.
                    if(!Game1.CutSceneController.Running && !Game1.shouldReloadCutSceneController)
                        Game1.CutSceneController = null;
                }

                // Puppets, animations and lights update on every normal-play frame, whatever the
                // dialogue state.
                for (int i = 0; i < Game1.LOPuppets.Count; i++)
                    Game1.LOPuppets[i].Update(gameTime);

                // Dead animations are removed in place. Stepping the index back after RemoveAt
                // keeps the next entry from being skipped; particles, projectiles, objects and
                // enemies below use the same pattern.
                for (int i = 0; i < Game1.CurrentLevel.Animations.Count; i++)
                {
                    Game1.CurrentLevel.Animations[i].Update(gameTime);
                    if (!Game1.CurrentLevel.Animations[i].Alive)
                    {
                        Game1.CurrentLevel.Animations.RemoveAt(i);
                        i--;
                    }
                }

                // Lights are updated here but not drawn in the world pass; Draw builds the light
                // mask separately.
                for (int i = 0; i < Game1.CurrentLevel.Lights.Count; i++)
                    Game1.CurrentLevel.Lights[i].Update(gameTime);

                // Particles outside CamRect are killed, except the types listed in the test, which
                // live on off screen.
                for (int i = 0; i < Game1.Particles.Count; i++)
                {
                    Game1.Particles[i].Update(gameTime);
                    // The test point is X and Z minus Y, the point on the screen plane where a
                    // particle Y units up is drawn: a particle at Z 500 with Y 100 is tested at
                    // 400.
                    if (!Game1.CamRect.Contains((int)Game1.Particles[i].Position.X, (int)Game1.Particles[i].Position.Z - (int)Game1.Particles[i].Position.Y) && !(Game1.Particles[i] is CampFire) && !(Game1.Particles[i] is CampFire2) && !(Game1.Particles[i] is P_Charge1x1) && !(Game1.Particles[i] is P_Rain) && !(Game1.Particles[i] is P_RobParticle) && !(Game1.Particles[i] is P_WindDust) && !(Game1.Particles[i] is P_WindDust_Fake) && !(Game1.Particles[i] is BombExplode) && !(Game1.Particles[i] is P_WaterTile) && !(Game1.Particles[i] is Giblet))
                    {
                        Game1.Particles[i].Alive = false;
                    }
                    if (!Game1.Particles[i].Alive)
                    {
                        Game1.Particles.RemoveAt(i);
                        i--;
                    }
                }

                // With no dialogue, narration or camera sequence, every projectile updates.
                // Projectiles other than Boomerang are killed when more than 16 pixels outside the
                // level or when their Alpha drops below zero.
                if (Game1.Dialoger.DLines.Count < 1 && Game1.Narrator.DLines.Count < 1 && !Game1.CamController.Running)
                {
                    for (int i = 0; i < Game1.Projectiles.Count; i++)
                    {
                        Game1.Projectiles[i].Update(gameTime);
                        if (!(Game1.Projectiles[i] is Boomerang))
                        {
                            // Level size in pixels is cells times 64, so in a level 30 cells wide
                            // a projectile is killed at X above 1936 or below -16.
                            if (Game1.Projectiles[i].Position.X > Game1.CurrentLevel.Width * 64 + 16 || Game1.Projectiles[i].Position.X < -16 || Game1.Projectiles[i].Position.Z > Game1.CurrentLevel.Height * 64 + 16 || Game1.Projectiles[i].Position.Z < -16 || Game1.Projectiles[i].Alpha < 0)
                            {
                                Game1.Projectiles[i].Alive = false;
                            }
                        }
                        if (!Game1.Projectiles[i].Alive)
                        {
                            Game1.Projectiles.RemoveAt(i);
                            i--;
                        }
                    }
                }
                else
                {
                    // During dialogue or a camera sequence only these five types keep flying;
                    // other projectiles stay frozen and are neither updated nor removed.
                    for (int i = 0; i < Game1.Projectiles.Count; i++)
                    {
                        if (Game1.Projectiles[i] is Arrow || Game1.Projectiles[i] is Boomerang || Game1.Projectiles[i] is Tomahawk || 
                            Game1.Projectiles[i] is SwordBeam || Game1.Projectiles[i] is B_MKOrb)
                        {
                            Game1.Projectiles[i].Update(gameTime);
                            // Boomerang and Tomahawk skip the bounds test here and are removed
                            // only when they mark themselves dead.
                            if (!(Game1.Projectiles[i] is Boomerang) && !(Game1.Projectiles[i] is Tomahawk))
                            {
                                if (Game1.Projectiles[i].Position.X > Game1.CurrentLevel.Width * 64 + 16 || Game1.Projectiles[i].Position.X < -16 || Game1.Projectiles[i].Position.Z > Game1.CurrentLevel.Height * 64 + 16 || Game1.Projectiles[i].Position.Z < -16 || Game1.Projectiles[i].Alpha < 0)
                                {
                                    Game1.Projectiles[i].Alive = false;
                                }
                            }
                            if (!Game1.Projectiles[i].Alive)
                            {
                                Game1.Projectiles.RemoveAt(i);
                                i--;
                            }
                        }
                    }
                }

                // In play every level object updates and dead ones are removed. In editing mode
                // the same happens unless the object editor is active; then only Emitor and
                // SpinningOrbs animate and the other objects hold still.
                if (!Game1.EDITING_MODE)
                {
                    for (int i9 = 0; i9 < Game1.CurrentLevel.LevelObjects.Count; i9++)
                    {
                        Game1.CurrentLevel.LevelObjects[i9].Update(gameTime);
                        if (!Game1.CurrentLevel.LevelObjects[i9].Alive)
                        {
                            Game1.CurrentLevel.LevelObjects.RemoveAt(i9);
                            i9--;
                        }
                    }
                }
                else
                {
                    if (!Game1.objectEditor.debugging)
                    {
                        for (int i9 = 0; i9 < Game1.CurrentLevel.LevelObjects.Count; i9++)
                        {
                            Game1.CurrentLevel.LevelObjects[i9].Update(gameTime);
                            if (!Game1.CurrentLevel.LevelObjects[i9].Alive)
                            {
                                Game1.CurrentLevel.LevelObjects.RemoveAt(i9);
                                i9--;
                            }
                        }
                    }
                    else
                    {
                        for (int i9 = 0; i9 < Game1.CurrentLevel.LevelObjects.Count; i9++)
                        {
                            if (Game1.CurrentLevel.LevelObjects[i9] is Emitor || Game1.CurrentLevel.LevelObjects[i9] is SpinningOrbs)
                            {
                                Game1.CurrentLevel.LevelObjects[i9].Update(gameTime);
                                if (!Game1.CurrentLevel.LevelObjects[i9].Alive)
                                {
                                    Game1.CurrentLevel.LevelObjects.RemoveAt(i9);
                                    i9--;
                                }
                            }
                        }
                    }
                }
                // Enemies update only with empty dialogue and narration, no trade popup and
                // SongTimer below 1, and also no camera sequence, no enemy editor and no
                // item-pickup animation.
                if (Game1.Dialoger.DLines.Count < 1 && Game1.Narrator.DLines.Count < 1 && !Game1.TradingPopup.IsOpen && Game1.player.SongTimer < 1)
                {
                    if (!Game1.CamController.Running && !Game1.enemyEditor.debugging && Game1.player.CurrentAnimation != Player.Animations.GetItem)
                    {
                        for (int i2 = 0; i2 < Game1.CurrentLevel.Enemies.Count; i2++)
                        {
                            Game1.CurrentLevel.Enemies[i2].DrawMe = false;
                            Game1.CurrentLevel.Enemies[i2].DrawMe = true;
                            Game1.CurrentLevel.Enemies[i2].Update(gameTime);
                            // An enemy more than 64 pixels beyond any level edge is killed and
                            // removed in the same pass.
                            if (Game1.CurrentLevel.Enemies[i2].Position.X < -64 || Game1.CurrentLevel.Enemies[i2].Position.X > Game1.CurrentLevel.Width * 64 + 64 || Game1.CurrentLevel.Enemies[i2].Position.Z < -64 || Game1.CurrentLevel.Enemies[i2].Position.Z > Game1.CurrentLevel.Height * 64 + 64)
                            {
                                Game1.CurrentLevel.Enemies[i2].Alive = false;
                            }
                            if (!Game1.CurrentLevel.Enemies[i2].Alive)
                            {
                                // Outside editing mode, a DieOnce enemy is added to Perma_Enemies
                                // with its level name, enemy name and start position; the last
                                // argument is passed as 0.
                                if (!Game1.EDITING_MODE && Game1.CurrentLevel.Enemies[i2].DieOnce)
                                {
                                    Game1.Perma_Enemies.Add(new PermaListItem(Game1.CurrentLevel.Name, Game1.CurrentLevel.Enemies[i2].Name, Game1.CurrentLevel.Enemies[i2].StartPosition, 0));
                                }
                                Game1.CurrentLevel.Enemies.RemoveAt(i2);
                                i2--;

                                // Each removed enemy adds to the defeat counter, including enemies
                                // removed for leaving the level. The counter is capped at 1000,
                                // and the capped value is reported as a stat on each removal.
                                Game1.Globals.achieve_totalEnemiesDefeated++;
                                if (Game1.Globals.achieve_totalEnemiesDefeated > 1000)
                                    Game1.Globals.achieve_totalEnemiesDefeated = 1000;

                                Game1.Achievementer.AchieveStat("STAT_ENEMIES_DEFEATED", Game1.Globals.achieve_totalEnemiesDefeated);
                            }
                        }
                    }
                }
                else if (Game1.player.SongTimer < 1)
                {
                    // With dialogue, narration or the trade popup up but SongTimer below 1, every
                    // enemy is set visible and only the listed boss types keep acting. When
                    // SongTimer is 1 or more, no enemy updates.
                    for (int i2 = 0; i2 < Game1.CurrentLevel.Enemies.Count; i2++)
                    {
                        Game1.CurrentLevel.Enemies[i2].DrawMe = true;
                        if (Game1.CurrentLevel.Enemies[i2] is BossPirateCaptain || Game1.CurrentLevel.Enemies[i2] is BossOctopus || Game1.CurrentLevel.Enemies[i2] is BossMayor || Game1.CurrentLevel.Enemies[i2] is BossVulture ||
                            Game1.CurrentLevel.Enemies[i2] is BossGenie || Game1.CurrentLevel.Enemies[i2] is BossVampire || Game1.CurrentLevel.Enemies[i2] is BossScientist || Game1.CurrentLevel.Enemies[i2] is BossCyclops ||
                            Game1.CurrentLevel.Enemies[i2] is BossMinoChrys || Game1.CurrentLevel.Enemies[i2] is BossMinoKing || Game1.CurrentLevel.Enemies[i2] is BossMinoKing2)
                        {
                            Game1.CurrentLevel.Enemies[i2].Update(gameTime);
                        }
                    }
                }
                // Both text boxes update on every normal-play frame, after the steps above have
                // checked their line counts.
                Game1.Narrator.Update(gameTime);
                Game1.Dialoger.Update(gameTime);

                // doit is cleared at the end of this branch, so a camera override must be
                // requested again each update or it lapses. Zoom is overridden only when the
                // requested zoom differs from 1.
                if (Game1.camOverrider.doit)
                {
                    Game1.Camera.OverridePosition(Game1.camOverrider.position, Game1.camOverrider.poc);
                    if (Game1.camOverrider.zoom != 1f)
                        Game1.Camera.OverrideZoom(Game1.camOverrider.zoom, Game1.camOverrider.roc);
                }

                // A running camera sequence sets the position at rate 0.105, after any
                // camOverrider request this update.
                if(Game1.CamController.Running)
                {
                    Game1.Camera.OverridePosition(Game1.CamController.CameraPosition, 0.105f);
                }

                // Follow target: the hero's ground position truncated to whole pixels plus
                // CamOffset. StaticCamera drops the offset.
                Vector2 value = new Vector2((int)Game1.player.Position.X, (int)Game1.player.Position.Z) + Game1.player.CamOffset;
                if (Game1.StaticCamera)
                {
                    value = new Vector2((int)Game1.player.Position.X, (int)Game1.player.Position.Z);
                }

                // In the genie boss level, the target's Y is capped at 672 while any enemy
                // remains.
                if (Game1.LevelName == "temple-genieBoss.tmx" && Game1.CurrentLevel.Enemies.Count > 0)
                {
                    if (value.Y > 672f)
                        value.Y = 672f;
                }

                // Boss framing pulls the target halfway toward the boss horizontally and 55
                // percent of the way vertically. A hero at (1000, 800) and a boss at (1400, 400)
                // give diffs of -400 and 400 and a target of (1200, 580). The boss point is
                // PositionV2 with Position.Y subtracted; if several names contain "Boss", the last
                // one in the list is used.
                if (Game1.BossCamOverride)
                {
                    Vector2 bPos = Vector2.Zero;
                    foreach (Enemy enemy in Game1.CurrentLevel.Enemies)
                    {
                        if (enemy.Name.Contains("Boss"))
                        {
                            bPos = enemy.PositionV2();
                            bPos.Y -= enemy.Position.Y;
                        }
                    }
                    int diffX = (int)(Game1.player.Position.X - bPos.X);
                    int diffY = (int)(Game1.player.Position.Z - bPos.Y);
                    value.X = Game1.player.Position.X - (diffX * 0.5f);
                    value.Y = Game1.player.Position.Z - (diffY * 0.55f);
                }

                // The camera gets the final target once per normal-play update, after all
                // overrides and clamps.
                Game1.Camera.Update(value);

                Game1.camOverrider.doit = false;
            }

            // These run in every mode, including game over and pause, after the mode branch has
            // finished.
            Game1.Gui.Update(gameTime);
            Game1.SControl.Update(gameTime);
            Game1.SControl2.Update(gameTime);
            Game1.fadeController.Update(gameTime);
            Game1.CamController.Update(gameTime);
            Game1.ControllerShaker.Update(gameTime);
        }
        /// <summary>
        /// Renders a frame through several render targets. When the window is inactive, the whole
        /// scene pass is skipped, and the blit at the end shows the previous finalTarget contents
        /// again.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            if (game.IsActive)
            {
                if (Game1.Pauser.IsPaused)
                {
                    // Pause pages that need their own picture are rendered first into mapTarget:
                    // the map for option 5 or the teleport map, and the log for option 4.
                    if (Game1.Pauser.MenuOptionInt == 5 || Game1.Pauser.ShowTeleportMap)
                    {
                        game.GraphicsDevice.SetRenderTarget(Game1.mapTarget);
                        // The background is black when Map_CurrentNum is above zero and white
                        // otherwise.
                        if (Game1.Mapper.Map_CurrentNum > 0)
                            game.GraphicsDevice.Clear(Color.Black);
                        else
                            game.GraphicsDevice.Clear(Color.White);

                        spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.PointClamp, DepthStencilState.Default, RasterizerState.CullCounterClockwise);
                        Game1.Mapper.Draw(spriteBatch);
                        spriteBatch.End();
                    }
                    else if (Game1.Pauser.MenuOptionInt == 4)
                    {
                        // Log page: a brown background with the entries stacked downward, scrolled
                        // by Pauser.logInt; the first entry starts 12 pixels below the scroll top.
                        game.GraphicsDevice.SetRenderTarget(Game1.mapTarget);
                        game.GraphicsDevice.Clear(new Color(75, 39, 21));

                        spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.PointClamp, DepthStencilState.Default, RasterizerState.CullCounterClockwise);

                        Vector2 startPos = new Vector2(0, -1 * Game1.Pauser.logInt + 12);

                        for(int i = 0; i < Game1.Globals.log_names.Count; ++i)
                        {
                            // The speaker name is drawn in its colour at the same origin as the
                            // white text, over the start of the line. Japanese uses fontPS18 and
                            // the other languages use fontPS12.
                            if (Game1.Language == Game1.Languages.Japanese)
                            {
                                spriteBatch.DrawString(Game1.fontPS18, Game1.Globals.log_text[i], startPos + new Vector2(4, 0), Color.White);
                                spriteBatch.DrawString(Game1.fontPS18, Game1.Globals.log_names[i], startPos + new Vector2(4, 0), Game1.Globals.log_colour[i]);
                            }
                            else
                            {
                                spriteBatch.DrawString(Game1.fontPS12, Game1.Globals.log_text[i], startPos + new Vector2(4, 0), Color.White);
                                spriteBatch.DrawString(Game1.fontPS12, Game1.Globals.log_names[i], startPos + new Vector2(4, 0), Game1.Globals.log_colour[i]);
                            }

                            //buttons
                            if(Game1.Globals.log_text[i].Contains("#") || Game1.Globals.log_text[i].Contains("$") || Game1.Globals.log_text[i].Contains("{") || Game1.Globals.log_text[i].Contains("^"))
                            {
                                // Entries containing #, $, { or ^ get button icons. The text is
                                // split into lines on any newline style so each marker's column
                                // and row can be found.
                                string[] lines = Game1.Globals.log_text[i].Split(new string[] { "\r\n", "\r", "\n" }, StringSplitOptions.None);
                                Vector2 letterOffset = Vector2.Zero;
                                for (int l = 0; l < lines.Length; ++l)
                                {
                                    for(int c = 0; c < lines[l].Length; ++c)
                                    {
                                        if(lines[l][c] == '#' || lines[l][c] == '$' || lines[l][c] == '{' || lines[l][c] == '^')
                                        {
                                            // The icon's X is the width of the line's text before
                                            // the marker, so the icon sits just past the preceding
                                            // words; Y comes from the line index at 26 pixels per
                                            // line.
                                            letterOffset.X = Game1.fontPS12.MeasureString(lines[l].Substring(0, c)).X;

                                            int heightoffset = 0;

                                            // Japanese text is measured with its own font and
                                            // drawn 8 pixels lower. The marker character is
                                            // covered with a 24 by 26 box in the background brown
                                            // before the icon is drawn.
                                            if (Game1.Language == Game1.Languages.Japanese)
                                            {
                                                letterOffset.X = Game1.fontPS18.MeasureString(lines[l].Substring(0, c)).X;
                                                heightoffset = 8;
                                                spriteBatch.Draw(Game1.square, startPos + new Vector2(letterOffset.X - 2f + 4, letterOffset.Y + heightoffset - 9), new Rectangle(0, 0, 24, 26), new Color(75, 39, 21));
                                            }

                                            // With a controller, each marker picks a column in the
                                            // button sprite row (0 for A, 1 for B, 2 for X, 3 for
                                            // Y) from the binding that marker stands for.
                                            if(Input.UsingController)
                                            {
                                                //get which button it should be
                                                int cindex = 0;
                                                // Starts from the A binding, which '#' uses. The
                                                // other markers replace it below with the C, B or D
                                                // binding, falling back to 1, 2 or 3 when that
                                                // binding is none of the four face buttons.
                                                if(Input.A_Button == Buttons.A)
                                                {
                                                    cindex = 0;
                                                }
                                                else if(Input.A_Button == Buttons.B)
                                                {
                                                    cindex = 1;
                                                }
                                                else if(Input.A_Button == Buttons.X)
                                                {
                                                    cindex = 2;
                                                }
                                                else if (Input.A_Button == Buttons.Y)
                                                {
                                                    cindex = 3;
                                                }

                                                if (lines[l][c] == '{')
                                                {
                                                    cindex = 1;
                                                    if (Input.C_Button == Buttons.A)
                                                    {
                                                        cindex = 0;
                                                    }
                                                    else if (Input.C_Button == Buttons.B)
                                                    {
                                                        cindex = 1;
                                                    }
                                                    else if (Input.C_Button == Buttons.X)
                                                    {
                                                        cindex = 2;
                                                    }
                                                    else if (Input.C_Button == Buttons.Y)
                                                    {
                                                        cindex = 3;
                                                    }
                                                }
                                                else if (lines[l][c] == '$')
                                                {
                                                    cindex = 2;
                                                    if (Input.B_Button == Buttons.A)
                                                    {
                                                        cindex = 0;
                                                    }
                                                    else if (Input.B_Button == Buttons.B)
                                                    {
                                                        cindex = 1;
                                                    }
                                                    else if (Input.B_Button == Buttons.X)
                                                    {
                                                        cindex = 2;
                                                    }
                                                    else if (Input.B_Button == Buttons.Y)
                                                    {
                                                        cindex = 3;
                                                    }
                                                }
                                                else if (lines[l][c] == '^')
                                                {
                                                    cindex = 3;
                                                    if (Input.D_Button == Buttons.A)
                                                    {
                                                        cindex = 0;
                                                    }
                                                    else if (Input.D_Button == Buttons.B)
                                                    {
                                                        cindex = 1;
                                                    }
                                                    else if (Input.D_Button == Buttons.X)
                                                    {
                                                        cindex = 2;
                                                    }
                                                    else if (Input.D_Button == Buttons.Y)
                                                    {
                                                        cindex = 3;
                                                    }
                                                }

                                                // The icon source is 11 by 12 pixels at X cindex*11
                                                // on row 672 + ControllerButtonRow*16, drawn three
                                                // times larger. Column 2 with ControllerButtonRow 1
                                                // reads from (22, 688).
                                                spriteBatch.Draw(Game1.masterTileset, startPos + new Vector2(letterOffset.X - 8f + 4, letterOffset.Y + heightoffset - 9), new Rectangle(cindex * 11, 672 + Game1.ControllerButtonRow * 16, 11, 12), Color.White, 0f, Vector2.Zero, 3f, SpriteEffects.None, 0f);
                                            }
                                            else
                                            {
                                                // On keyboard the same markers map to the A, B, C
                                                // and D key bindings, turned into display names by
                                                // Game1.KeyName.
                                                string theletter = Game1.KeyName(Input.A_Key.ToString());
                                                if (lines[l][c] == '$')
                                                {
                                                    theletter = Game1.KeyName(Input.B_Key.ToString());
                                                }
                                                if (lines[l][c] == '{')
                                                {
                                                    theletter = Game1.KeyName(Input.C_Key.ToString());
                                                }
                                                if (lines[l][c] == '^')
                                                {
                                                    theletter = Game1.KeyName(Input.D_Key.ToString());
                                                }
                                                // Only the first character of the key name fits on
                                                // the cap, so a name like "Space" shows as "S".
                                                if (theletter.Length > 1)
                                                    theletter = theletter.Substring(0, 1);

                                                // An 11 by 11 key-cap sprite drawn at four times
                                                // size, then the letter in black centred on it at
                                                // twice the font size.
                                                spriteBatch.Draw(Game1.masterTileset, startPos + new Vector2(letterOffset.X - 14f + 4, letterOffset.Y + heightoffset - 16 + 2), new Rectangle(464, 101, 11, 11), Color.White, 0f, Vector2.Zero, 4f, SpriteEffects.None, 1f);
                                                spriteBatch.DrawString(Game1.font0b, Game1.KeyName(theletter), startPos + new Vector2(letterOffset.X - 14f + 22 + 4, letterOffset.Y + heightoffset - 16 + 2 + 26), Color.Black, 0f, Game1.font0b.MeasureString(theletter) / 2f, 2f, SpriteEffects.None, 0f);
                                            }
                                        }
                                    }
                                    // Advancing 26 per split line keeps icons in later lines of
                                    // the same entry on their own row.
                                    letterOffset.Y += 26;
                                }
                            }

                            // The next entry starts below this one's measured height plus a gap:
                            // 16 pixels in Japanese, 12 otherwise.
                            if(Game1.Language == Game1.Languages.Japanese)
                                startPos.Y += Game1.fontPS18.MeasureString(Game1.Globals.log_text[i]).Y * 1f + 16;
                            else
                                startPos.Y += Game1.fontPS12.MeasureString(Game1.Globals.log_text[i]).Y * 1f + 12;
                        }
                        // Total content height, used by the pause screen for scrolling, with a
                        // floor of 284. If the last entry ends at Y 500 with logInt 100,
                        // logIntLast is 600.
                        Game1.Pauser.logIntLast = ((int)startPos.Y) + Game1.Pauser.logInt;
                        if (Game1.Pauser.logIntLast < 284)
                            Game1.Pauser.logIntLast = 284;

                        spriteBatch.End();
                    }
                }

                // World pass: the level is drawn with the camera transform into mainTarget, which
                // is cleared to the level's background colour.
                game.GraphicsDevice.SetRenderTarget(Game1.mainTarget);
                game.GraphicsDevice.Clear(Game1.BGColor);
                // FrontToBack sorting means stacking follows each draw's layer depth, not call
                // order. Editor outlines use depths such as 6001 and 11001, and the border and
                // darkness fills use 7000 and 7001.
                spriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.AlphaBlend, SamplerState.PointClamp, DepthStencilState.None, RasterizerState.CullCounterClockwise, null, Game1.Camera.GetTransformation());
                // Tiles go into the sorted batch first; sprites with higher depth still end up
                // above them.
                Game1.CurrentLevel.DrawTiles(spriteBatch);

                if (Game1.CutSceneController != null)
                {
                    // The cut-scene draws into the same sorted batch as the level, before the
                    // puppets and the hero.
                    Game1.CutSceneController.Draw(spriteBatch);
                }

                // Puppets flagged as lights are left out of the world pass.
                foreach (Puppet p in Game1.LOPuppets)
                {
                    if (!p.IsLight)
                        p.Draw(spriteBatch);
                }

                // The hero, enemies and projectiles are left out while TakingScreensTimer equals
                // 3.
                if (Game1.TakingScreensTimer != 3 && !Game1.player.StopDrawing)
                {
                    Game1.player.Draw(spriteBatch);
                }

                // In play each animation simply draws. In editing mode, selected ones also get an
                // outline in the animation editor, and collision boxes show when SHOWCOLL is above
                // zero.
                for (int i8 = 0; i8 < Game1.CurrentLevel.Animations.Count; i8++)
                {
                    if (!Game1.EDITING_MODE)
                    {
                        Game1.CurrentLevel.Animations[i8].Draw(spriteBatch);
                    }
                    else
                    {
                        if (Game1.selectedIndexes.Count > 0 && Game1.animEditor.debugging)
                        {
                            for (int i10 = 0; i10 < Game1.selectedIndexes.Count; i10++)
                            {
                                if (Game1.selectedIndexes[i10] == i8)
                                {
                                    // Selected items get a half-transparent grey outline; the
                                    // entry equal to subSelectedIndex gets translucent white
                                    // instead.
                                    Color colour = new Color(190, 190, 190);
                                    colour *= 0.5f;
                                    if (Game1.subSelectedIndex > -1 && Game1.subSelectedIndex == i10)
                                        colour = new Color(255, 255, 255, 100);

                                    // Unrotated outline: four 4-pixel bars around the tile's
                                    // width*4 by height*4 footprint. A tile 16 wide gives a top
                                    // bar 72 pixels long, starting 4 pixels up and left of its
                                    // position.
                                    if (Game1.CurrentLevel.Animations[i8].rotation == 0f)
                                    {
                                        spriteBatch.Draw(Game1.square, Game1.CurrentLevel.Animations[i8].position - new Vector2(4f), new Rectangle(0, 0, Game1.CurrentLevel.Animations[i8].width * 4 + 8, 4), colour, 0f, Vector2.Zero, 1f, SpriteEffects.None, 11001f);
                                        spriteBatch.Draw(Game1.square, Game1.CurrentLevel.Animations[i8].position - new Vector2(4f, 0f), new Rectangle(0, 0, 4, Game1.CurrentLevel.Animations[i8].height * 4 + 4), colour, 0f, Vector2.Zero, 1f, SpriteEffects.None, 11001f);
                                        spriteBatch.Draw(Game1.square, Game1.CurrentLevel.Animations[i8].position + new Vector2(0f, Game1.CurrentLevel.Animations[i8].height * 4f), new Rectangle(0, 0, Game1.CurrentLevel.Animations[i8].width * 4 + 4, 4), colour, 0f, Vector2.Zero, 1f, SpriteEffects.None, 11001f);
                                        spriteBatch.Draw(Game1.square, Game1.CurrentLevel.Animations[i8].position + new Vector2(Game1.CurrentLevel.Animations[i8].width * 4f, 0f), new Rectangle(0, 0, 4, Game1.CurrentLevel.Animations[i8].height * 4), colour, 0f, Vector2.Zero, 1f, SpriteEffects.None, 11001f);
                                    }
                                    else if (Game1.CurrentLevel.Animations[i8].rotation == 90f)
                                    {
                                        // At 90 degrees width and height swap, and the corner
                                        // moves by center*4 minus the flipped distances. A 16 by 8
                                        // tile with center (8, 4) gets a corner 16 right of and 16
                                        // above its position.
                                        Vector2 rotatedPos = Game1.CurrentLevel.Animations[i8].position + (Game1.CurrentLevel.Animations[i8].center * 4) - (new Vector2((Game1.CurrentLevel.Animations[i8].height - Game1.CurrentLevel.Animations[i8].center.Y), (Game1.CurrentLevel.Animations[i8].width - Game1.CurrentLevel.Animations[i8].center.X)) * 4);
                                        spriteBatch.Draw(Game1.square, rotatedPos - new Vector2(4f), new Rectangle(0, 0, Game1.CurrentLevel.Animations[i8].height * 4 + 8, 4), colour, 0f, Vector2.Zero, 1f, SpriteEffects.None, 11001f);
                                        spriteBatch.Draw(Game1.square, rotatedPos - new Vector2(4f, 0f), new Rectangle(0, 0, 4, Game1.CurrentLevel.Animations[i8].width * 4 + 4), colour, 0f, Vector2.Zero, 1f, SpriteEffects.None, 11001f);
                                        spriteBatch.Draw(Game1.square, rotatedPos + new Vector2(0f, Game1.CurrentLevel.Animations[i8].width * 4f), new Rectangle(0, 0, Game1.CurrentLevel.Animations[i8].height * 4 + 4, 4), colour, 0f, Vector2.Zero, 1f, SpriteEffects.None, 11001f);
                                        spriteBatch.Draw(Game1.square, rotatedPos + new Vector2(Game1.CurrentLevel.Animations[i8].height * 4f, 0f), new Rectangle(0, 0, 4, Game1.CurrentLevel.Animations[i8].width * 4), colour, 0f, Vector2.Zero, 1f, SpriteEffects.None, 11001f);
                                    }
                                    else if (Game1.CurrentLevel.Animations[i8].rotation == 180f)
                                    {
                                        // At 180 degrees the corner is position + center*4 - (size
                                        // - center)*4, which is the position itself when the
                                        // center is the tile's midpoint.
                                        Vector2 rotatedPos = Game1.CurrentLevel.Animations[i8].position + (Game1.CurrentLevel.Animations[i8].center * 4) - (new Vector2((Game1.CurrentLevel.Animations[i8].width - Game1.CurrentLevel.Animations[i8].center.X), (Game1.CurrentLevel.Animations[i8].height - Game1.CurrentLevel.Animations[i8].center.Y)) * 4);
                                        spriteBatch.Draw(Game1.square, rotatedPos - new Vector2(4f), new Rectangle(0, 0, Game1.CurrentLevel.Animations[i8].width * 4 + 8, 4), colour, 0f, Vector2.Zero, 1f, SpriteEffects.None, 11001f);
                                        spriteBatch.Draw(Game1.square, rotatedPos - new Vector2(4f, 0f), new Rectangle(0, 0, 4, Game1.CurrentLevel.Animations[i8].height * 4 + 4), colour, 0f, Vector2.Zero, 1f, SpriteEffects.None, 11001f);
                                        spriteBatch.Draw(Game1.square, rotatedPos + new Vector2(0f, Game1.CurrentLevel.Animations[i8].height * 4f), new Rectangle(0, 0, Game1.CurrentLevel.Animations[i8].width * 4 + 4, 4), colour, 0f, Vector2.Zero, 1f, SpriteEffects.None, 11001f);
                                        spriteBatch.Draw(Game1.square, rotatedPos + new Vector2(Game1.CurrentLevel.Animations[i8].width * 4f, 0f), new Rectangle(0, 0, 4, Game1.CurrentLevel.Animations[i8].height * 4), colour, 0f, Vector2.Zero, 1f, SpriteEffects.None, 11001f);
                                    }
                                    else
                                    {
                                        // Any other rotation reduces to position + (center minus
                                        // its swapped components)*4, with width and height swapped
                                        // as at 90 degrees.
                                        Vector2 rotatedPos = Game1.CurrentLevel.Animations[i8].position + (Game1.CurrentLevel.Animations[i8].center * 4) - (new Vector2((Game1.CurrentLevel.Animations[i8].height - (Game1.CurrentLevel.Animations[i8].height - Game1.CurrentLevel.Animations[i8].center.Y)), (Game1.CurrentLevel.Animations[i8].width - (Game1.CurrentLevel.Animations[i8].width - Game1.CurrentLevel.Animations[i8].center.X))) * 4);
                                        spriteBatch.Draw(Game1.square, rotatedPos - new Vector2(4f), new Rectangle(0, 0, Game1.CurrentLevel.Animations[i8].height * 4 + 8, 4), colour, 0f, Vector2.Zero, 1f, SpriteEffects.None, 11001f);
                                        spriteBatch.Draw(Game1.square, rotatedPos - new Vector2(4f, 0f), new Rectangle(0, 0, 4, Game1.CurrentLevel.Animations[i8].width * 4 + 4), colour, 0f, Vector2.Zero, 1f, SpriteEffects.None, 11001f);
                                        spriteBatch.Draw(Game1.square, rotatedPos + new Vector2(0f, Game1.CurrentLevel.Animations[i8].width * 4f), new Rectangle(0, 0, Game1.CurrentLevel.Animations[i8].height * 4 + 4, 4), colour, 0f, Vector2.Zero, 1f, SpriteEffects.None, 11001f);
                                        spriteBatch.Draw(Game1.square, rotatedPos + new Vector2(Game1.CurrentLevel.Animations[i8].height * 4f, 0f), new Rectangle(0, 0, 4, Game1.CurrentLevel.Animations[i8].width * 4), colour, 0f, Vector2.Zero, 1f, SpriteEffects.None, 11001f);
                                    }
                                }
                            }
                        }
                        Game1.CurrentLevel.Animations[i8].Draw(spriteBatch);

                        // The collision box starts at offset*4 and covers collWidth by collHeight,
                        // also scaled by 4, in translucent magenta.
                        if (Game1.SHOWCOLL > 0 && Game1.CurrentLevel.Animations[i8].collidable)
                        {
                            spriteBatch.Draw(Game1.square, Game1.CurrentLevel.Animations[i8].position + new Vector2(Game1.CurrentLevel.Animations[i8].offset.X, Game1.CurrentLevel.Animations[i8].offset.Y) * 4f, new Rectangle(0, 0, Game1.CurrentLevel.Animations[i8].collWidth * 4, Game1.CurrentLevel.Animations[i8].collHeight * 4), new Color(255, 0, 255) * 0.4f, 0f, Vector2.Zero, 1f, SpriteEffects.None, 11002f);
                        }
                    }
                }

                // Animation editor cursor, hidden unless TakingScreensTimer is -1.
                if (Game1.animEditor.debugging && Game1.TakingScreensTimer == -1)
                {
                    // Screen-to-world conversion assumes a 1280 by 720 view. With zoom 2, camera
                    // centre (1000, 500) and the mouse at (640, 360), the cursor lands on (1000,
                    // 500).
                    int x = (int)(Game1.Camera.Center.X - 640 / Game1.Camera.Zoom + (Input.MousePosition.X / Game1.Camera.Zoom));
                    int y = (int)(Game1.Camera.Center.Y - 360 / Game1.Camera.Zoom + (Input.MousePosition.Y / Game1.Camera.Zoom));
                    Vector2 cursorPos = new Vector2(x, y);
                    // Snapped down to a multiple of 4 so placements fall on the 4-pixel grid.
                    cursorPos.X = (int)(cursorPos.X / 4) * 4;
                    cursorPos.Y = (int)(cursorPos.Y / 4) * 4;
                    int tempX = (int)cursorPos.X;
                    int tempY = (int)cursorPos.Y;
                    // Either shift key snaps further to the corner of the 64-pixel cell, so 130
                    // becomes 128.
                    if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
                    {
                        tempX = (tempX / 64) * 64;
                        tempY = (tempY / 64) * 64;
                        cursorPos.X = tempX;
                        cursorPos.Y = tempY;
                    }
                    spriteBatch.Draw(Game1.square, cursorPos, new Rectangle(0, 0, 4, 20), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 101f);
                    spriteBatch.Draw(Game1.square, cursorPos, new Rectangle(0, 0, 20, 4), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 102f);
                    // While nothing is selected and the right button is up, a placement preview
                    // follows the cursor: clipboard tiles at their relative offsets if there are
                    // any, otherwise the tile type chosen for placing.
                    if (Input.MouseRightButtonDown == false && Game1.selectedIndexes.Count == 0)
                    {
                        if (Game1.pasteAnimTiles.Count > 0)
                        {
                            foreach (AnimTile at in Game1.pasteAnimTiles)
                            {
                                at.Draw(spriteBatch, cursorPos + new Vector2((int)at.position.X, (int)at.position.Y));
                                if (Game1.SHOWCOLL > 0 && at.collidable)
                                {
                                    Vector2 cPos = cursorPos + new Vector2((int)at.position.X, (int)at.position.Y) + new Vector2(at.offset.X, at.offset.Y) * 4f;
                                    spriteBatch.Draw(Game1.square, cPos, new Rectangle(0, 0, at.collWidth * 4, at.collHeight * 4), new Color(255, 0, 255) * 0.4f, 0f, Vector2.Zero, 1f, SpriteEffects.None, 6002f);
                                }
                            }
                        }
                        else
                        {
                            AnimationsTypes.cursorTarget.Draw(spriteBatch, cursorPos);
                            if (Game1.SHOWCOLL > 0 && AnimationsTypes.cursorTarget.collidable)
                            {
                                Vector2 cPos = cursorPos + new Vector2(AnimationsTypes.cursorTarget.offset.X, AnimationsTypes.cursorTarget.offset.Y) * 4f;
                                spriteBatch.Draw(Game1.square, cPos, new Rectangle(0, 0, AnimationsTypes.cursorTarget.collWidth * 4, AnimationsTypes.cursorTarget.collHeight * 4), new Color(255, 0, 255) * 0.4f, 0f, Vector2.Zero, 1f, SpriteEffects.None, 6002f);
                            }
                        }
                    }
                }

                // Light editor outlines use the same scheme. Lights at 90 or 270 degrees swap
                // width and height but keep the corner at the light's position, and other angles
                // get no outline.
                if (Game1.lightEditor.debugging)
                {
                    for (int i = 0; i < Game1.CurrentLevel.Lights.Count; i++)
                    {
                        if (Game1.selectedIndexes.Count > 0)
                        {
                            for (int j = 0; j < Game1.selectedIndexes.Count; j++)
                            {
                                if (Game1.selectedIndexes[j] == i)
                                {
                                    Color colour = new Color(255, 0, 0, 150);
                                    if (Game1.subSelectedIndex > -1 && Game1.subSelectedIndex == j)
                                        colour = new Color(255, 255, 255, 200);

                                    if (Game1.CurrentLevel.Lights[i].rotation == 0f || Game1.CurrentLevel.Lights[i].rotation == 180f)
                                    {
                                        spriteBatch.Draw(Game1.square, Game1.CurrentLevel.Lights[i].position - new Vector2(4f), new Rectangle(0, 0, Game1.CurrentLevel.Lights[i].width * 4 + 8, 4), colour, 0f, Vector2.Zero, 1f, SpriteEffects.None, 6001f);
                                        spriteBatch.Draw(Game1.square, Game1.CurrentLevel.Lights[i].position - new Vector2(4f, 0f), new Rectangle(0, 0, 4, Game1.CurrentLevel.Lights[i].height * 4 + 4), colour, 0f, Vector2.Zero, 1f, SpriteEffects.None, 6001f);
                                        spriteBatch.Draw(Game1.square, Game1.CurrentLevel.Lights[i].position + new Vector2(0f, Game1.CurrentLevel.Lights[i].height * 4f), new Rectangle(0, 0, Game1.CurrentLevel.Lights[i].width * 4 + 4, 4), colour, 0f, Vector2.Zero, 1f, SpriteEffects.None, 6001f);
                                        spriteBatch.Draw(Game1.square, Game1.CurrentLevel.Lights[i].position + new Vector2(Game1.CurrentLevel.Lights[i].width * 4f, 0f), new Rectangle(0, 0, 4, Game1.CurrentLevel.Lights[i].height * 4), colour, 0f, Vector2.Zero, 1f, SpriteEffects.None, 6001f);
                                    }
                                    else if (Game1.CurrentLevel.Lights[i].rotation == 90f)
                                    {
                                        Vector2 rotatedPos = Game1.CurrentLevel.Lights[i].position;
                                        spriteBatch.Draw(Game1.square, rotatedPos - new Vector2(4f), new Rectangle(0, 0, Game1.CurrentLevel.Lights[i].height * 4 + 8, 4), colour, 0f, Vector2.Zero, 1f, SpriteEffects.None, 6001f);
                                        spriteBatch.Draw(Game1.square, rotatedPos - new Vector2(4f, 0f), new Rectangle(0, 0, 4, Game1.CurrentLevel.Lights[i].width * 4 + 4), colour, 0f, Vector2.Zero, 1f, SpriteEffects.None, 6001f);
                                        spriteBatch.Draw(Game1.square, rotatedPos + new Vector2(0f, Game1.CurrentLevel.Lights[i].width * 4f), new Rectangle(0, 0, Game1.CurrentLevel.Lights[i].height * 4 + 4, 4), colour, 0f, Vector2.Zero, 1f, SpriteEffects.None, 6001f);
                                        spriteBatch.Draw(Game1.square, rotatedPos + new Vector2(Game1.CurrentLevel.Lights[i].height * 4f, 0f), new Rectangle(0, 0, 4, Game1.CurrentLevel.Lights[i].width * 4), colour, 0f, Vector2.Zero, 1f, SpriteEffects.None, 6001f);
                                    }
                                    else if (Game1.CurrentLevel.Lights[i].rotation == 270f)
                                    {
                                        Vector2 rotatedPos = Game1.CurrentLevel.Lights[i].position;
                                        spriteBatch.Draw(Game1.square, rotatedPos - new Vector2(4f), new Rectangle(0, 0, Game1.CurrentLevel.Lights[i].height * 4 + 8, 4), colour, 0f, Vector2.Zero, 1f, SpriteEffects.None, 6001f);
                                        spriteBatch.Draw(Game1.square, rotatedPos - new Vector2(4f, 0f), new Rectangle(0, 0, 4, Game1.CurrentLevel.Lights[i].width * 4 + 4), colour, 0f, Vector2.Zero, 1f, SpriteEffects.None, 6001f);
                                        spriteBatch.Draw(Game1.square, rotatedPos + new Vector2(0f, Game1.CurrentLevel.Lights[i].width * 4f), new Rectangle(0, 0, Game1.CurrentLevel.Lights[i].height * 4 + 4, 4), colour, 0f, Vector2.Zero, 1f, SpriteEffects.None, 6001f);
                                        spriteBatch.Draw(Game1.square, rotatedPos + new Vector2(Game1.CurrentLevel.Lights[i].height * 4f, 0f), new Rectangle(0, 0, 4, Game1.CurrentLevel.Lights[i].width * 4), colour, 0f, Vector2.Zero, 1f, SpriteEffects.None, 6001f);
                                    }
                                }
                            }
                        }
                    }
                }

                // Objects draw as in play. In editing mode, selected ones also get outlines, and
                // collision boxes show when SHOWCOLL is above zero.
                for (int i4 = 0; i4 < Game1.CurrentLevel.LevelObjects.Count; i4++)
                {
                    if (!Game1.EDITING_MODE)
                    {
                        Game1.CurrentLevel.LevelObjects[i4].Draw(spriteBatch);
                    }
                    else
                    {
                        if (Game1.selectedIndexes.Count > 0 && Game1.objectEditor.debugging)
                        {
                            for (int i5 = 0; i5 < Game1.selectedIndexes.Count; i5++)
                            {
                                if (Game1.selectedIndexes[i5] == i4)
                                {
                                    // A selected NPC_2 also draws its extraDraw output while the
                                    // object editor is active.
                                    if (Game1.CurrentLevel.LevelObjects[i4] is NPC_2)
                                        ((NPC_2)Game1.CurrentLevel.LevelObjects[i4]).extraDraw(spriteBatch);

                                    Color colour = new Color(255, 0, 0, 150);
                                    if (Game1.subSelectedIndex > -1 && Game1.subSelectedIndex == i5)
                                        colour = new Color(255, 255, 255, 200);

                                    // Object positions are centres, so the outline corner is
                                    // Position minus Size*2 (half of Size drawn at 4x).
                                    // TwoDimentional objects use Position itself as the corner.
                                    Vector2 rotatedPos = new Vector2(Game1.CurrentLevel.LevelObjects[i4].Position.X - Game1.CurrentLevel.LevelObjects[i4].Size.X * 2f, Game1.CurrentLevel.LevelObjects[i4].Position.Z - Game1.CurrentLevel.LevelObjects[i4].Size.Z * 2f);
                                    if (Game1.CurrentLevel.LevelObjects[i4].TwoDimentional)
                                        rotatedPos = new Vector2(Game1.CurrentLevel.LevelObjects[i4].Position.X, Game1.CurrentLevel.LevelObjects[i4].Position.Z);
                                    spriteBatch.Draw(Game1.square, rotatedPos - new Vector2(4f), new Rectangle(0, 0, (int)Game1.CurrentLevel.LevelObjects[i4].Size.X * 4 + 8, 4), colour, 0f, Vector2.Zero, 1f, SpriteEffects.None, 6001f);
                                    spriteBatch.Draw(Game1.square, rotatedPos - new Vector2(4f, 0f), new Rectangle(0, 0, 4, (int)Game1.CurrentLevel.LevelObjects[i4].Size.Z * 4 + 4), colour, 0f, Vector2.Zero, 1f, SpriteEffects.None, 6001f);
                                    spriteBatch.Draw(Game1.square, rotatedPos + new Vector2(0f, (int)Game1.CurrentLevel.LevelObjects[i4].Size.Z * 4), new Rectangle(0, 0, (int)Game1.CurrentLevel.LevelObjects[i4].Size.X * 4 + 4, 4), colour, 0f, Vector2.Zero, 1f, SpriteEffects.None, 6001f);
                                    spriteBatch.Draw(Game1.square, rotatedPos + new Vector2((int)Game1.CurrentLevel.LevelObjects[i4].Size.X * 4, 0f), new Rectangle(0, 0, 4, (int)Game1.CurrentLevel.LevelObjects[i4].Size.Z * 4), colour, 0f, Vector2.Zero, 1f, SpriteEffects.None, 6001f);
                                }
                            }
                        }
                        Game1.CurrentLevel.LevelObjects[i4].Draw(spriteBatch);

                        // Collision overlay: a Size.X by Size.Z square scaled four times. For a
                        // non-2D object with Size.X 16 at X 300 it spans 268 to 332.
                        // CameraOverrider zones are left out.
                        if (Game1.SHOWCOLL > 0 && Game1.CurrentLevel.LevelObjects[i4].Collidable && !(Game1.CurrentLevel.LevelObjects[i4] is CameraOverrider))
                        {
                            if (Game1.CurrentLevel.LevelObjects[i4].TwoDimentional)
                                spriteBatch.Draw(Game1.square, new Vector2((int)Game1.CurrentLevel.LevelObjects[i4].Position.X, (int)Game1.CurrentLevel.LevelObjects[i4].Position.Z), new Rectangle(0, 0, (int)Game1.CurrentLevel.LevelObjects[i4].Size.X, (int)Game1.CurrentLevel.LevelObjects[i4].Size.Z), new Color(255, 0, 255) * 0.4f, 0f, Vector2.Zero, 4f, SpriteEffects.None, 6002f);
                            else
                                spriteBatch.Draw(Game1.square, new Vector2((int)Game1.CurrentLevel.LevelObjects[i4].Position.X, (int)Game1.CurrentLevel.LevelObjects[i4].Position.Z) - new Vector2(Game1.CurrentLevel.LevelObjects[i4].Size.X * 2f, Game1.CurrentLevel.LevelObjects[i4].Size.Z * 2f), new Rectangle(0, 0, (int)Game1.CurrentLevel.LevelObjects[i4].Size.X, (int)Game1.CurrentLevel.LevelObjects[i4].Size.Z), new Color(255, 0, 255) * 0.4f, 0f, Vector2.Zero, 4f, SpriteEffects.None, 6002f);
                        }
                    }
                }

                // Object editor cursor and placement preview, with the same snapping as the
                // animation editor plus right shift as a snap to the cell centre.
                if (Game1.objectEditor.debugging)
                {
                    // Screen to world as for the animation editor: the mouse offset is divided by
                    // zoom.
                    int x = (int)(Game1.Camera.Center.X - 640 / Game1.Camera.Zoom + (Input.MousePosition.X / Game1.Camera.Zoom));
                    int y = (int)(Game1.Camera.Center.Y - 360 / Game1.Camera.Zoom + (Input.MousePosition.Y / Game1.Camera.Zoom));
                    Vector2 cursorPos = new Vector2(x, y);
                    cursorPos.X = (int)(cursorPos.X / 4) * 4;
                    cursorPos.Y = (int)(cursorPos.Y / 4) * 4;
                    int tempX = (int)cursorPos.X;
                    int tempY = (int)cursorPos.Y;
                    if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
                    {
                        tempX = (tempX / 64) * 64;
                        tempY = (tempY / 64) * 64;
                        cursorPos.X = tempX;
                        cursorPos.Y = tempY;
                    }
                    // Right shift also passes the shift test above, so it snaps to the corner
                    // first and then moves to the centre: 130 becomes 128, then 160.
                    if (Input.IsKeyDown(Keys.RightShift))
                    {
                        tempX = (tempX / 64) * 64 + 32;
                        tempY = (tempY / 64) * 64 + 32;
                        cursorPos.X = tempX;
                        cursorPos.Y = tempY;
                    }
                    spriteBatch.Draw(Game1.square, cursorPos, new Rectangle(0, 0, 4, 20), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 101f);
                    spriteBatch.Draw(Game1.square, cursorPos, new Rectangle(0, 0, 20, 4), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 102f);
                    // Clipboard objects preview at their offsets from the cursor. With an empty
                    // clipboard the chosen object type is shown, and its collision box is centred
                    // or cornered as for placed objects.
                    if (Input.MouseRightButtonDown == false && Game1.selectedIndexes.Count == 0)
                    {
                        if (Game1.pasteObjects.Count > 0)
                        {
                            foreach (LevelObject lo in Game1.pasteObjects)
                            {
                                lo.Draw(spriteBatch, cursorPos + new Vector2((int)lo.Position.X, (int)lo.Position.Z));
                            }
                        }
                        else
                        {
                            ObjectTypes.cursorTarget.Draw(spriteBatch, cursorPos);
                            if (Game1.SHOWCOLL > 0 && ObjectTypes.cursorTarget.Collidable)
                            {
                                Vector2 cPos = new Vector2((int)cursorPos.X - ObjectTypes.cursorTarget.Size.X * 2f, (int)cursorPos.Y - ObjectTypes.cursorTarget.Size.Z * 2f);
                                if (ObjectTypes.cursorTarget.TwoDimentional)
                                    cPos = new Vector2((int)cursorPos.X, (int)cursorPos.Y);
                                spriteBatch.Draw(Game1.square, cPos, new Rectangle(0, 0, (int)ObjectTypes.cursorTarget.Size.X, (int)ObjectTypes.cursorTarget.Size.Z), new Color(255, 0, 255) * 0.4f, 0f, Vector2.Zero, 4f, SpriteEffects.None, 6002f);
                            }
                        }
                    }
                }
                // In play, enemies draw only when DrawMe is set. In editing mode every enemy
                // draws, with outlines and collision boxes as for objects.
                if (Game1.TakingScreensTimer != 3)
                {
                    for (int i6 = 0; i6 < Game1.CurrentLevel.Enemies.Count; i6++)
                    {
                        if (!Game1.EDITING_MODE)
                        {
                            if (Game1.CurrentLevel.Enemies[i6].DrawMe)
                                Game1.CurrentLevel.Enemies[i6].Draw(spriteBatch);
                        }
                        else
                        {
                            if (Game1.selectedIndexes.Count > 0 && Game1.enemyEditor.debugging)
                            {
                                for (int i7 = 0; i7 < Game1.selectedIndexes.Count; i7++)
                                {
                                    if (Game1.selectedIndexes[i7] == i6)
                                    {
                                        Color colour = new Color(255, 0, 0, 150);
                                        if (Game1.subSelectedIndex > -1 && Game1.subSelectedIndex == i7)
                                            colour = new Color(255, 255, 255, 200);

                                        Vector2 rotatedPos = new Vector2(Game1.CurrentLevel.Enemies[i6].Position.X - Game1.CurrentLevel.Enemies[i6].Size.X * 2f, Game1.CurrentLevel.Enemies[i6].Position.Z - Game1.CurrentLevel.Enemies[i6].Size.Z * 2f);
                                        spriteBatch.Draw(Game1.square, rotatedPos - new Vector2(4f), new Rectangle(0, 0, (int)Game1.CurrentLevel.Enemies[i6].Size.X * 4 + 8, 4), colour, 0f, Vector2.Zero, 1f, SpriteEffects.None, 6001f);
                                        spriteBatch.Draw(Game1.square, rotatedPos - new Vector2(4f, 0f), new Rectangle(0, 0, 4, (int)Game1.CurrentLevel.Enemies[i6].Size.Z * 4 + 4), colour, 0f, Vector2.Zero, 1f, SpriteEffects.None, 6001f);
                                        spriteBatch.Draw(Game1.square, rotatedPos + new Vector2(0f, (int)Game1.CurrentLevel.Enemies[i6].Size.Z * 4), new Rectangle(0, 0, (int)Game1.CurrentLevel.Enemies[i6].Size.X * 4 + 4, 4), colour, 0f, Vector2.Zero, 1f, SpriteEffects.None, 6001f);
                                        spriteBatch.Draw(Game1.square, rotatedPos + new Vector2((int)Game1.CurrentLevel.Enemies[i6].Size.X * 4, 0f), new Rectangle(0, 0, 4, (int)Game1.CurrentLevel.Enemies[i6].Size.Z * 4), colour, 0f, Vector2.Zero, 1f, SpriteEffects.None, 6001f);
                                    }
                                }
                            }
                            Game1.CurrentLevel.Enemies[i6].Draw(spriteBatch);

                            if (Game1.SHOWCOLL > 0)
                            {
                                spriteBatch.Draw(Game1.square, new Vector2((int)Game1.CurrentLevel.Enemies[i6].Position.X, (int)Game1.CurrentLevel.Enemies[i6].Position.Z) - new Vector2(Game1.CurrentLevel.Enemies[i6].Size.X * 2f, Game1.CurrentLevel.Enemies[i6].Size.Z * 2f), new Rectangle(0, 0, (int)Game1.CurrentLevel.Enemies[i6].Size.X, (int)Game1.CurrentLevel.Enemies[i6].Size.Z), new Color(255, 0, 255) * 0.4f, 0f, Vector2.Zero, 4f, SpriteEffects.None, 6002f);
                            }
                        }
                    }
                    // Enemy editor cursor and preview. Snapping matches the animation editor, and
                    // the cursor type's collision box shows without a Collidable check.
                    if (Game1.enemyEditor.debugging)
                    {
                        int x = (int)(Game1.Camera.Center.X - 640 / Game1.Camera.Zoom + (Input.MousePosition.X / Game1.Camera.Zoom));
                        int y = (int)(Game1.Camera.Center.Y - 360 / Game1.Camera.Zoom + (Input.MousePosition.Y / Game1.Camera.Zoom));
                        Vector2 cursorPos = new Vector2(x, y);
                        cursorPos.X = (int)(cursorPos.X / 4) * 4;
                        cursorPos.Y = (int)(cursorPos.Y / 4) * 4;
                        int tempX = (int)cursorPos.X;
                        int tempY = (int)cursorPos.Y;
                        if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
                        {
                            tempX = (tempX / 64) * 64;
                            tempY = (tempY / 64) * 64;
                            cursorPos.X = tempX;
                            cursorPos.Y = tempY;
                        }
                        spriteBatch.Draw(Game1.square, cursorPos, new Rectangle(0, 0, 4, 20), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 101f);
                        spriteBatch.Draw(Game1.square, cursorPos, new Rectangle(0, 0, 20, 4), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 102f);
                        if (Input.MouseRightButtonDown == false && Game1.selectedIndexes.Count == 0)
                        {
                            if (Game1.pasteEnemies.Count > 0)
                            {
                                foreach (Enemy e in Game1.pasteEnemies)
                                {
                                    e.Draw(spriteBatch, cursorPos + new Vector2((int)e.Position.X, (int)e.Position.Z));
                                }
                            }
                            else
                            {
                                EnemyTypes.cursorTarget.Draw(spriteBatch, cursorPos);

                                if(Game1.SHOWCOLL > 0)
                                {
                                    Vector2 cPos = new Vector2((int)cursorPos.X - EnemyTypes.cursorTarget.Size.X * 2f, (int)cursorPos.Y - EnemyTypes.cursorTarget.Size.Z * 2f);
                                    spriteBatch.Draw(Game1.square, cPos, new Rectangle(0, 0, (int)EnemyTypes.cursorTarget.Size.X, (int)EnemyTypes.cursorTarget.Size.Z), new Color(255, 0, 255) * 0.4f, 0f, Vector2.Zero, 4f, SpriteEffects.None, 6002f);
                                }
                            }
                        }
                    }
                }
                // Projectiles draw in list order, while particles after them draw only when their
                // DrawMe is set.
                if (Game1.TakingScreensTimer != 3)
                {
                    for (int i8 = 0; i8 < Game1.Projectiles.Count; i8++)
                    {
                        Game1.Projectiles[i8].Draw(spriteBatch);
                    }
                }
                // Particles draw whatever the value of TakingScreensTimer, unlike the hero,
                // enemies and projectiles.
                for (int i9 = 0; i9 < Game1.Particles.Count; i9++)
                {
                    if (Game1.Particles[i9].DrawMe)
                        Game1.Particles[i9].Draw(spriteBatch);
                }


                // At depth 7000, above the level's sprites, 200-pixel fills in the background
                // colour are drawn outside the level edges: above and below when it has fewer than
                // 12 rows, left and right when it has fewer than 20 columns.
                if (Game1.CurrentLevel.Height < 12)
                {
                    spriteBatch.Draw(Game1.square, new Vector2(-200, -200), new Rectangle(0, 0, Game1.CurrentLevel.Width * 64 + (200 * 2), 200), Game1.BGColor, 0, new Vector2(0, 0), 1, 0, 7000);
                    spriteBatch.Draw(Game1.square, new Vector2(-200, Game1.CurrentLevel.Height * 64), new Rectangle(0, 0, Game1.CurrentLevel.Width * 64 + (200 * 2), 200), Game1.BGColor, 0, new Vector2(0, 0), 1, 0, 7000);
                }
                if (Game1.CurrentLevel.Width < 20)
                {
                    spriteBatch.Draw(Game1.square, new Vector2(-200, 0), new Rectangle(0, 0, 200, Game1.CurrentLevel.Height * 64), Game1.BGColor, 0, new Vector2(0, 0), 1, 0, 7000);
                    spriteBatch.Draw(Game1.square, new Vector2(Game1.CurrentLevel.Width * 64, 0), new Rectangle(0, 0, 200, Game1.CurrentLevel.Height * 64), Game1.BGColor, 0, new Vector2(0, 0), 1, 0, 7000);
                }

                #region Dark_Level
                // Darkness overlay for Dark_Level 1. When zoomed it covers the whole level at
                // Darkness_Alpha; at zoom 1 it covers the screen plus 16 pixels on each side.
                if (Game1.Dark_Level == 1)
                {
                    if (Game1.Camera.Zoom != 1f)
                    {
                        spriteBatch.Draw(Game1.square, new Vector2(0, 0), new Rectangle(0, 0, Game1.CurrentLevel.Width * 64, Game1.CurrentLevel.Height * 64), Color.Black * Game1.Darkness_Alpha, 0, new Vector2(0, 0), 1, 0, 7001);
                    }
                    else
                    {
                        // Above 0.81 the overlay is drawn at a fixed 0.89 rather than at
                        // Darkness_Alpha.
                        if (Game1.Darkness_Alpha > 0.81f)
                        {
                            spriteBatch.Draw(Game1.square, new Vector2((int)Game1.Camera.Center.X - Game1.ScreenWidth / 2 - 16, (int)Game1.Camera.Center.Y - Game1.ScreenHeight / 2 - 16), new Rectangle(0, 0, Game1.ScreenWidth + 32, Game1.ScreenHeight + 32), Color.Black * 0.89f, 0, new Vector2(0, 0), 1, 0, 7001);
                        }
                        else
                        {
                            spriteBatch.Draw(Game1.square, new Vector2((int)Game1.Camera.Center.X - Game1.ScreenWidth / 2 - 16, (int)Game1.Camera.Center.Y - Game1.ScreenHeight / 2 - 16), new Rectangle(0, 0, Game1.ScreenWidth + 32, Game1.ScreenHeight + 32), Color.Black * Game1.Darkness_Alpha, 0, new Vector2(0, 0), 1, 0, 7001);
                        }
                    }
                }
                #endregion
                // Ends the world batch. In editing mode a second camera-space batch draws the
                // editors' own output and the editor panels.
                spriteBatch.End();
                if (Game1.EDITING_MODE)
                {

                    // Editor panels are positioned as offsets from Camera.Center in this
                    // camera-space batch, so they stay put on screen while the camera pans.
                    spriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.AlphaBlend, SamplerState.PointClamp, DepthStencilState.None, RasterizerState.CullCounterClockwise, null, Game1.Camera.GetTransformation());
                    Game1.animEditor.Draw(spriteBatch);
                    Game1.objectEditor.Draw(spriteBatch);
                    Game1.enemyEditor.Draw(spriteBatch);
                    if (Game1.lightEditor.debugging)
                    {
                        // Right-hand panel of light properties, 190 by 700, starting 450 right of
                        // and 355 above the camera centre.
                        int sideMove = 465;
                        spriteBatch.Draw(Game1.square, new Vector2((int)Game1.Camera.Center.X + sideMove - 15, (int)Game1.Camera.Center.Y - 30 - 325), new Rectangle(0, 0, 190, 700), new Color(0, 0, 0, 230), 0f, Vector2.Zero, 1f, SpriteEffects.None, 100.4f);
                        // Chooses which light to list: the single selected light, the placement
                        // template when nothing is selected, the sub-selected one among several,
                        // or else the first clipboard light. The fields are printed only when
                        // fewer than two are selected or one is sub-selected.
                        Light light = new Light();
                        if(Game1.selectedIndexes.Count == 1)
                        {
                            light = Game1.CurrentLevel.Lights[Game1.selectedIndexes[0]];
                        }
                        else if (Game1.selectedIndexes.Count == 0)
                        {
                            light = LightTypes.cursorTarget;
                        }
                        else if (Game1.subSelectedIndex != -1)
                        {
                            light = Game1.CurrentLevel.Lights[Game1.selectedIndexes[Game1.subSelectedIndex]];
                        }
                        else if(Game1.pasteLights.Count > 0)
                        {
                            light = Game1.pasteLights[0];
                        }
                        if(Game1.selectedIndexes.Count < 2 || Game1.subSelectedIndex != -1)
                        { 
                            spriteBatch.DrawString(Game1.font0b, "" + light.name, new Vector2((int)Game1.Camera.Center.X + sideMove, (int)Game1.Camera.Center.Y - 15 - 330), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 100.5f);
                            spriteBatch.DrawString(Game1.font0b, "x: " + light.position.X.ToString() + "  y: " + light.position.Y.ToString(), new Vector2((int)Game1.Camera.Center.X + sideMove, (int)Game1.Camera.Center.Y - 325), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 100.5f);
                            int heightOffset = 0;
                            spriteBatch.DrawString(Game1.font0b, "I = intsnity: " + light.intensity.ToString(), new Vector2((int)Game1.Camera.Center.X + sideMove, (int)Game1.Camera.Center.Y - 250 + heightOffset), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 100.5f);
                            spriteBatch.DrawString(Game1.font0b, "Y = scale: " + light.scale.ToString() + "," + light.scaleY.ToString(), new Vector2((int)Game1.Camera.Center.X + sideMove, (int)Game1.Camera.Center.Y - 225 + heightOffset), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 100.5f);
                            spriteBatch.DrawString(Game1.font0b, "K = flick %: " + light.flickerPercent.ToString(), new Vector2((int)Game1.Camera.Center.X + sideMove, (int)Game1.Camera.Center.Y - 200 + heightOffset), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 100.5f);
                            spriteBatch.DrawString(Game1.font0b, "H = flipHor: " + light.flipHorizontally.ToString(), new Vector2((int)Game1.Camera.Center.X + sideMove, (int)Game1.Camera.Center.Y - 175 + heightOffset), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 100.5f);
                            spriteBatch.DrawString(Game1.font0b, "V = flipVer: " + light.flipVertically.ToString(), new Vector2((int)Game1.Camera.Center.X + sideMove, (int)Game1.Camera.Center.Y - 150 + heightOffset), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 100.5f);
                            spriteBatch.DrawString(Game1.font0b, "F = fps: " + light.fps.ToString(), new Vector2((int)Game1.Camera.Center.X + sideMove, (int)Game1.Camera.Center.Y - 120 + heightOffset), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 100.5f);
                            spriteBatch.DrawString(Game1.font0b, "T = strtRnd: " + light.startRandom.ToString(), new Vector2((int)Game1.Camera.Center.X + sideMove, (int)Game1.Camera.Center.Y - 90 + heightOffset), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 100.5f);
                            spriteBatch.DrawString(Game1.font0b, "G = pngPng: " + light.pingPong.ToString(), new Vector2((int)Game1.Camera.Center.X + sideMove, (int)Game1.Camera.Center.Y - 60 + heightOffset), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 100.5f);
                            spriteBatch.DrawString(Game1.font0b, "R = rot: " + light.rotation.ToString(), new Vector2((int)Game1.Camera.Center.X + sideMove, (int)Game1.Camera.Center.Y - 30 + heightOffset), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 100.5f);
                            spriteBatch.DrawString(Game1.font0b, "E = doesRot: " + light.doesRotate.ToString(), new Vector2((int)Game1.Camera.Center.X + sideMove, (int)Game1.Camera.Center.Y + heightOffset), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 100.5f);
                            spriteBatch.DrawString(Game1.font0b, "N = rotSpeed: " + light.rotationSpeed.ToString(), new Vector2((int)Game1.Camera.Center.X + sideMove, (int)Game1.Camera.Center.Y + 30 + heightOffset), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 100.5f);
                            spriteBatch.DrawString(Game1.font0b, "Q W A = color RGB: ", new Vector2((int)Game1.Camera.Center.X + sideMove, (int)Game1.Camera.Center.Y + 60 + heightOffset), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 100.5f);
                            spriteBatch.DrawString(Game1.font0b, "r:" + light.colour.R.ToString() + " g:" + light.colour.G.ToString() + " b:" + light.colour.B.ToString(), new Vector2((int)Game1.Camera.Center.X + sideMove, (int)Game1.Camera.Center.Y + 85 + heightOffset), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 100.5f);
                            spriteBatch.DrawString(Game1.font0b, "M = opac: " + light.opacity.ToString(), new Vector2((int)Game1.Camera.Center.X + sideMove, (int)Game1.Camera.Center.Y + 110 + heightOffset), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 100.5f);
                            spriteBatch.DrawString(Game1.font0b, "P = pause on/off: \n  " + light.pauseOn.ToString() + " / " + light.pauseOff.ToString(), new Vector2((int)Game1.Camera.Center.X + sideMove, (int)Game1.Camera.Center.Y + 140 + heightOffset), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 100.5f);
                            spriteBatch.DrawString(Game1.font0b, "O = opacity min/max: \n  " + light.minOpacity.ToString() + " / " + light.maxOpacity.ToString(), new Vector2((int)Game1.Camera.Center.X + sideMove, (int)Game1.Camera.Center.Y + 190 + heightOffset), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 100.5f);
                            spriteBatch.DrawString(Game1.font0b, "B = fade in/out: \n  " + light.fadeInSpeed.ToString() + " / " + light.fadeOutSpeed.ToString(), new Vector2((int)Game1.Camera.Center.X + sideMove, (int)Game1.Camera.Center.Y + 240 + heightOffset), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 100.5f);
                            spriteBatch.DrawString(Game1.font0b, "X = saveVariables:  \n " + light.saveVariables.ToString().ToUpper(), new Vector2((int)Game1.Camera.Center.X + sideMove, (int)Game1.Camera.Center.Y + 280 + heightOffset), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 100.5f);
                        }
                    }
                    // Shared HUD for any editor or the collision view: level name and shortcuts,
                    // the four editor tabs with the active one redrawn in red, frame rates,
                    // camera, hero and cursor positions, and object counts.
                    if (Game1.animEditor.debugging || Game1.lightEditor.debugging || Game1.objectEditor.debugging || Game1.enemyEditor.debugging || Game1.SHOWCOLL > 0)
                    {
                        // Skipped when SHOWCOLL is -1.
                        if(Game1.SHOWCOLL != -1)
                        {
                            int x = (int)(Game1.Camera.Center.X - 640 / Game1.Camera.Zoom + (Input.MousePosition.X / Game1.Camera.Zoom));
                            int y = (int)(Game1.Camera.Center.Y - 360 / Game1.Camera.Zoom + (Input.MousePosition.Y / Game1.Camera.Zoom));
                            Vector2 cursorPos = new Vector2(x, y);
                            cursorPos.X = (int)(cursorPos.X / 4) * 4;
                            cursorPos.Y = (int)(cursorPos.Y / 4) * 4;
                            int tempX = (int)cursorPos.X;
                            int tempY = (int)cursorPos.Y;
                            if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
                            {
                                tempX = (tempX / 64) * 64;
                                tempY = (tempY / 64) * 64;
                                cursorPos.X = tempX;
                                cursorPos.Y = tempY;
                            }
                            spriteBatch.Draw(Game1.square, new Vector2((int)Game1.Camera.Center.X - 450, (int)Game1.Camera.Center.Y - 30 - 320), new Rectangle(0, 0, 740, 65), new Color(0, 0, 0, 230), 0f, Vector2.Zero, 1f, SpriteEffects.None, 100.4f);
                            spriteBatch.DrawString(Game1.font0b, "Level: " + Game1.CurrentLevel.Name + "\nS = Save  |  SHIFT+S = Save AS  |  CTRL+L = Load  |  CTRL+R = Reload \n", new Vector2((int)Game1.Camera.Center.X - 445, (int)Game1.Camera.Center.Y - 30 - 315), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 100.5f);
                            spriteBatch.DrawString(Game1.font0b, "F1 - Animation Editor  ", new Vector2((int)Game1.Camera.Center.X - 445, (int)Game1.Camera.Center.Y - 30 - 275), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 100.5f);
                            spriteBatch.DrawString(Game1.font0b, "F2 - Light Editor ", new Vector2((int)Game1.Camera.Center.X - 445 + 205, (int)Game1.Camera.Center.Y - 30 - 275), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 100.5f);
                            spriteBatch.DrawString(Game1.font0b, "F3 - Object Editor ", new Vector2((int)Game1.Camera.Center.X - 445 + 380, (int)Game1.Camera.Center.Y - 30 - 275), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 100.5f);
                            spriteBatch.DrawString(Game1.font0b, "F4 - Enemy Editor", new Vector2((int)Game1.Camera.Center.X - 445 + 560, (int)Game1.Camera.Center.Y - 30 - 275), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 100.5f);
                            if (Game1.animEditor.debugging)
                            {
                                spriteBatch.DrawString(Game1.font0b, "F1 - Animation Editor ", new Vector2((int)Game1.Camera.Center.X - 445, (int)Game1.Camera.Center.Y - 30 - 275), Color.Red, 0f, Vector2.Zero, 1f, SpriteEffects.None, 100.6f);
                            }
                            else if (Game1.lightEditor.debugging)
                            {
                                spriteBatch.DrawString(Game1.font0b, "F2 - Light Editor ", new Vector2((int)Game1.Camera.Center.X - 445 + 205, (int)Game1.Camera.Center.Y - 30 - 275), Color.Red, 0f, Vector2.Zero, 1f, SpriteEffects.None, 100.6f);
                            }
                            else if (Game1.objectEditor.debugging)
                            {
                                spriteBatch.DrawString(Game1.font0b, "F3 - Object Editor ", new Vector2((int)Game1.Camera.Center.X - 445 + 380, (int)Game1.Camera.Center.Y - 30 - 275), Color.Red, 0f, Vector2.Zero, 1f, SpriteEffects.None, 100.6f);
                            }
                            else if (Game1.enemyEditor.debugging)
                            {
                                spriteBatch.DrawString(Game1.font0b, "F4 - Enemy Editor", new Vector2((int)Game1.Camera.Center.X - 445 + 560, (int)Game1.Camera.Center.Y - 30 - 275), Color.Red, 0f, Vector2.Zero, 1f, SpriteEffects.None, 100.6f);
                            }
                            // The left panel is 500 tall in the object and light editors, instead
                            // of 350, to hold their extra settings lines.
                            if (Game1.objectEditor.debugging || Game1.lightEditor.debugging)
                            {
                                spriteBatch.Draw(Game1.square, new Vector2((int)Game1.Camera.Center.X - 640, (int)Game1.Camera.Center.Y - 30 - 326), new Rectangle(0, 0, 180, 500), new Color(0, 0, 0, 230), 0f, Vector2.Zero, 1f, SpriteEffects.None, 100.4f);
                            }
                            else
                            {
                                spriteBatch.Draw(Game1.square, new Vector2((int)Game1.Camera.Center.X - 640, (int)Game1.Camera.Center.Y - 30 - 326), new Rectangle(0, 0, 180, 350), new Color(0, 0, 0, 230), 0f, Vector2.Zero, 1f, SpriteEffects.None, 100.4f);
                            }
                            spriteBatch.DrawString(Game1.font0b, "FPS U: " + Game1.updatefps.ToString() + "\nFPS D: " + Game1.drawfps.ToString() + "", new Vector2((int)Game1.Camera.Center.X - 620, (int)Game1.Camera.Center.Y - 25 - 320), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 100.5f);
                            spriteBatch.DrawString(Game1.font0b, "cam: " + ((int)Game1.Camera.Center.X).ToString() + " : " + ((int)Game1.Camera.Center.Y).ToString(), new Vector2((int)Game1.Camera.Center.X - 620, (int)Game1.Camera.Center.Y - 320 + 15), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 100.5f);
                            spriteBatch.DrawString(Game1.font0b, "plyr: " + ((int)Game1.player.Position.X).ToString() + " : " + ((int)Game1.player.Position.Z).ToString() + "", new Vector2((int)Game1.Camera.Center.X - 622, (int)Game1.Camera.Center.Y - 300 + 15), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 100.5f);
                            // Cursor readout: gX and gY are cell coordinates (pixels divided by
                            // 64), and pX and pY are the snapped pixel position. Dividing by 4 and
                            // multiplying back returns a value already on the 4-pixel grid.
                            spriteBatch.DrawString(Game1.font0b, "cursor: \ngX: " + (cursorPos.X / 64).ToString() + "\ngY: " + (cursorPos.Y / 64).ToString() + "\npX: " + (cursorPos.X / 4 * 4).ToString() + "\npY: " + (cursorPos.Y / 4 * 4).ToString(), new Vector2((int)Game1.Camera.Center.X - 620, (int)Game1.Camera.Center.Y - 320 + 65), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 100.5f);
                            spriteBatch.DrawString(Game1.font0b, "A: " + Game1.CurrentLevel.Animations.Count.ToString() + "\nO: " + Game1.CurrentLevel.LevelObjects.Count.ToString() + "\np: " + Game1.Particles.Count.ToString(), new Vector2((int)Game1.Camera.Center.X - 620, (int)Game1.Camera.Center.Y - 175 + 35), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 100.5f);
                            spriteBatch.DrawString(Game1.font0b, "L: " + Game1.CurrentLevel.Lights.Count.ToString() + "\nE: " + Game1.CurrentLevel.Enemies.Count.ToString() + "\nb: " + Game1.Projectiles.Count.ToString(), new Vector2((int)Game1.Camera.Center.X - 540, (int)Game1.Camera.Center.Y - 175 + 35), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 100.5f);
                            spriteBatch.DrawString(Game1.font0b, Game1.Globals.MainQuestObjective.ToString(), new Vector2((int)Game1.Camera.Center.X - 620, (int)Game1.Camera.Center.Y - 78), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 100.5f);
                            // The object editor adds the level-wide environment switches and the
                            // zone, each beside the key label printed for it.
                            if (Game1.objectEditor.debugging)
                            {
                                spriteBatch.DrawString(Game1.font0b, "4 = Birds: " + Game1.Show_Birds.ToString() + "\n5 = Clouds: " + Game1.Show_Clouds.ToString() + "\n6 = Rain: " + Game1.Show_Rain.ToString() + "\n7 = Fog: " + Game1.Show_Fog.ToString() + "\n8 = Beams: " + Game1.Show_Beams.ToString() + "\n9 = Butterflies: " + Game1.Show_Butterflies.ToString() + "\n0 = SHOWHUD: " + Game1.Show_HUD.ToString() + "\nn1 = Zone: " + Game1.CurrentLevel.Zone.ToString(), new Vector2((int)Game1.Camera.Center.X - 620, (int)Game1.Camera.Center.Y - 48), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 100.5f);
                                // Lists each Door's IDNumber and destination level on its own
                                // line, in a box sized from the measured text.
                                string doorOutputs = "";
                                for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; ++i)
                                {
                                    if (Game1.CurrentLevel.LevelObjects[i] is Door)
                                    {
                                        doorOutputs += Game1.CurrentLevel.LevelObjects[i].IDNumber + " - " + ((Door)Game1.CurrentLevel.LevelObjects[i]).nextLevelName + "\n";
                                    }
                                }
                                spriteBatch.Draw(Game1.square, new Vector2((int)Game1.Camera.Center.X - 640, (int)Game1.Camera.Center.Y - 000 + 100), new Rectangle(0, 0, (int)Game1.font0b.MeasureString(doorOutputs).X + 28, (int)Game1.font0b.MeasureString(doorOutputs).Y + 16), new Color(0, 0, 0, 240), 0f, Vector2.Zero, 1f, SpriteEffects.None, 200f);
                                spriteBatch.DrawString(Game1.font0b, doorOutputs, new Vector2((int)Game1.Camera.Center.X - 620, (int)Game1.Camera.Center.Y + 5 + 100), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 200.1f);
                            }
                            // The light editor adds Dark_Level and Darkness_Alpha, the values the
                            // darkness overlay and lighting pass read.
                            if (Game1.lightEditor.debugging)
                            {
                                spriteBatch.DrawString(Game1.font0b, "4 = Dark: " + Game1.Dark_Level.ToString() + "\n5 = Alpha: " + Game1.Darkness_Alpha.ToString() + "\n ", new Vector2((int)Game1.Camera.Center.X - 620, (int)Game1.Camera.Center.Y - 16), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 100.5f);
                            }
                            // Group names of the animation editor, one 20-pixel row each, with the
                            // group selected by scrollCol highlighted.
                            if (Game1.animEditor.debugging)
                            {
                                for (int i = 0; i < AnimationsTypes.animatedtiles.Length; i++)
                                {
                                    if (i == Game1.animEditor.scrollCol)
                                        spriteBatch.Draw(Game1.square, new Vector2((int)Game1.Camera.Center.X - 640, (int)Game1.Camera.Center.Y + i * 20), new Rectangle(0, 0, 190, 20), new Color(100, 100, 100, 250), 0f, Vector2.Zero, 1f, SpriteEffects.None, 200f);
                                    else
                                        spriteBatch.Draw(Game1.square, new Vector2((int)Game1.Camera.Center.X - 640, (int)Game1.Camera.Center.Y + i * 20), new Rectangle(0, 0, 190, 20), new Color(40, 40, 40, 250), 0f, Vector2.Zero, 1f, SpriteEffects.None, 200f);
                                    spriteBatch.DrawString(Game1.font0b, "" + AnimationsTypes.groupnames[i], new Vector2((int)Game1.Camera.Center.X - 620, (int)Game1.Camera.Center.Y + 2 + i * 20), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 200.1f);
                                }
                            }
                            // Holding 3 without left Alt, with nothing selected, shows the object
                            // type picker. It has columns of 20 entries, 25 pixels a row and 200
                            // wide, at -400, -200, 0 and +200 from the camera centre; the type
                            // chosen for placing is highlighted.
                            if (Game1.objectEditor.debugging && Input.IsKeyDown(Keys.D3) && Input.IsKeyUp(Keys.LeftAlt))
                            {
                                if (Game1.selectedIndexes.Count < 1)
                                {
                                    for (int i = 0; i < ObjectTypes.objecttypes.Length; i++)
                                    {
                                        // Entry 45 falls in the third column (X offset 0) at row
                                        // 5, that is at Y 260 - 125 = 135 above the centre.
                                        if (i > 59)
                                        {
                                            if (ObjectTypes.objecttypes[i] == ObjectTypes.cursorTarget.Name)
                                                spriteBatch.Draw(Game1.square, new Vector2((int)Game1.Camera.Center.X + 200, (int)Game1.Camera.Center.Y - 260 + (i - 60) * 25), new Rectangle(0, 0, 200, 25), new Color(100, 100, 100, 250), 0f, Vector2.Zero, 1f, SpriteEffects.None, 500f);
                                            else
                                                spriteBatch.Draw(Game1.square, new Vector2((int)Game1.Camera.Center.X + 200, (int)Game1.Camera.Center.Y - 260 + (i - 60) * 25), new Rectangle(0, 0, 200, 25), new Color(40, 40, 40, 250), 0f, Vector2.Zero, 1f, SpriteEffects.None, 500f);
                                            spriteBatch.DrawString(Game1.font0b, ObjectTypes.objecttypes[i], new Vector2((int)Game1.Camera.Center.X + 200 + 10, (int)Game1.Camera.Center.Y - 260 + 5 + (i - 60) * 25), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 500.1f);
                                        }
                                        else if (i > 39)
                                        {
                                            if (ObjectTypes.objecttypes[i] == ObjectTypes.cursorTarget.Name)
                                                spriteBatch.Draw(Game1.square, new Vector2((int)Game1.Camera.Center.X, (int)Game1.Camera.Center.Y - 260 + (i - 40) * 25), new Rectangle(0, 0, 200, 25), new Color(100, 100, 100, 250), 0f, Vector2.Zero, 1f, SpriteEffects.None, 500f);
                                            else
                                                spriteBatch.Draw(Game1.square, new Vector2((int)Game1.Camera.Center.X, (int)Game1.Camera.Center.Y - 260 + (i - 40) * 25), new Rectangle(0, 0, 200, 25), new Color(40, 40, 40, 250), 0f, Vector2.Zero, 1f, SpriteEffects.None, 500f);
                                            spriteBatch.DrawString(Game1.font0b, ObjectTypes.objecttypes[i], new Vector2((int)Game1.Camera.Center.X + 10, (int)Game1.Camera.Center.Y - 260 + 5 + (i - 40) * 25), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 500.1f);
                                        }
                                        else if (i > 19)
                                        {
                                            if (ObjectTypes.objecttypes[i] == ObjectTypes.cursorTarget.Name)
                                                spriteBatch.Draw(Game1.square, new Vector2((int)Game1.Camera.Center.X - 200, (int)Game1.Camera.Center.Y - 260 + (i - 20) * 25), new Rectangle(0, 0, 200, 25), new Color(100, 100, 100, 250), 0f, Vector2.Zero, 1f, SpriteEffects.None, 500f);
                                            else
                                                spriteBatch.Draw(Game1.square, new Vector2((int)Game1.Camera.Center.X - 200, (int)Game1.Camera.Center.Y - 260 + (i - 20) * 25), new Rectangle(0, 0, 200, 25), new Color(40, 40, 40, 250), 0f, Vector2.Zero, 1f, SpriteEffects.None, 500f);
                                            spriteBatch.DrawString(Game1.font0b, ObjectTypes.objecttypes[i], new Vector2((int)Game1.Camera.Center.X - 200 + 10, (int)Game1.Camera.Center.Y - 260 + 5 + (i - 20) * 25), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 500.1f);
                                        }
                                        else
                                        {
                                            if (ObjectTypes.objecttypes[i] == ObjectTypes.cursorTarget.Name)
                                                spriteBatch.Draw(Game1.square, new Vector2((int)Game1.Camera.Center.X - 400, (int)Game1.Camera.Center.Y - 260 + i * 25), new Rectangle(0, 0, 200, 25), new Color(100, 100, 100, 250), 0f, Vector2.Zero, 1f, SpriteEffects.None, 500f);
                                            else
                                                spriteBatch.Draw(Game1.square, new Vector2((int)Game1.Camera.Center.X - 400, (int)Game1.Camera.Center.Y - 260 + i * 25), new Rectangle(0, 0, 200, 25), new Color(40, 40, 40, 250), 0f, Vector2.Zero, 1f, SpriteEffects.None, 500f);
                                            spriteBatch.DrawString(Game1.font0b, ObjectTypes.objecttypes[i], new Vector2((int)Game1.Camera.Center.X - 400 + 10, (int)Game1.Camera.Center.Y - 260 + 5 + i * 25), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 500.1f);
                                        }
                                    }
                                }
                            }
                            // Enemy type picker with the same layout, in three columns.
                            if (Game1.enemyEditor.debugging && Input.IsKeyDown(Keys.D3) && Input.IsKeyUp(Keys.LeftAlt))
                            {
                                if (Game1.selectedIndexes.Count < 1)
                                {
                                    for (int i = 0; i < EnemyTypes.objecttypes.Length; i++)
                                    {
                                        if (i > 39)
                                        {
                                            if (EnemyTypes.objecttypes[i] == EnemyTypes.cursorTarget.Name)
                                                spriteBatch.Draw(Game1.square, new Vector2((int)Game1.Camera.Center.X, (int)Game1.Camera.Center.Y - 260 + (i - 40) * 25), new Rectangle(0, 0, 200, 25), new Color(100, 100, 100, 250), 0f, Vector2.Zero, 1f, SpriteEffects.None, 500f);
                                            else
                                                spriteBatch.Draw(Game1.square, new Vector2((int)Game1.Camera.Center.X, (int)Game1.Camera.Center.Y - 260 + (i - 40) * 25), new Rectangle(0, 0, 200, 25), new Color(40, 40, 40, 250), 0f, Vector2.Zero, 1f, SpriteEffects.None, 500f);
                                            spriteBatch.DrawString(Game1.font0b, EnemyTypes.objecttypes[i], new Vector2((int)Game1.Camera.Center.X + 10, (int)Game1.Camera.Center.Y - 260 + 5 + (i - 40) * 25), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 500.1f);
                                        }
                                        else if (i > 19)
                                        {
                                            if (EnemyTypes.objecttypes[i] == EnemyTypes.cursorTarget.Name)
                                                spriteBatch.Draw(Game1.square, new Vector2((int)Game1.Camera.Center.X - 200, (int)Game1.Camera.Center.Y - 260 + (i - 20) * 25), new Rectangle(0, 0, 200, 25), new Color(100, 100, 100, 250), 0f, Vector2.Zero, 1f, SpriteEffects.None, 500f);
                                            else
                                                spriteBatch.Draw(Game1.square, new Vector2((int)Game1.Camera.Center.X - 200, (int)Game1.Camera.Center.Y - 260 + (i - 20) * 25), new Rectangle(0, 0, 200, 25), new Color(40, 40, 40, 250), 0f, Vector2.Zero, 1f, SpriteEffects.None, 500f);
                                            spriteBatch.DrawString(Game1.font0b, EnemyTypes.objecttypes[i], new Vector2((int)Game1.Camera.Center.X - 200 + 10, (int)Game1.Camera.Center.Y - 260 + 5 + (i - 20) * 25), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 500.1f);
                                        }
                                        else
                                        {
                                            if (EnemyTypes.objecttypes[i] == EnemyTypes.cursorTarget.Name)
                                                spriteBatch.Draw(Game1.square, new Vector2((int)Game1.Camera.Center.X - 400, (int)Game1.Camera.Center.Y - 260 + i * 25), new Rectangle(0, 0, 200, 25), new Color(100, 100, 100, 250), 0f, Vector2.Zero, 1f, SpriteEffects.None, 500f);
                                            else
                                                spriteBatch.Draw(Game1.square, new Vector2((int)Game1.Camera.Center.X - 400, (int)Game1.Camera.Center.Y - 260 + i * 25), new Rectangle(0, 0, 200, 25), new Color(40, 40, 40, 250), 0f, Vector2.Zero, 1f, SpriteEffects.None, 500f);
                                            spriteBatch.DrawString(Game1.font0b, EnemyTypes.objecttypes[i], new Vector2((int)Game1.Camera.Center.X - 400 + 10, (int)Game1.Camera.Center.Y - 260 + 5 + i * 25), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 500.1f);
                                        }
                                    }
                                }
                            }
                            // Light type picker in three columns of 20.
                            if (Game1.lightEditor.debugging && Input.IsKeyDown(Keys.D3) && Input.IsKeyUp(Keys.LeftAlt))
                            {
                                for (int i = 0; i < LightTypes.lighttypes.Length; i++)
                                {
                                    if (i > 39)
                                    {
                                        if (LightTypes.lighttypes[i] == LightTypes.cursorTarget.name)
                                            spriteBatch.Draw(Game1.square, new Vector2((int)Game1.Camera.Center.X, (int)Game1.Camera.Center.Y - 260 + (i - 40) * 25), new Rectangle(0, 0, 200, 25), new Color(100, 100, 100, 250), 0f, Vector2.Zero, 1f, SpriteEffects.None, 500f);
                                        else
                                            spriteBatch.Draw(Game1.square, new Vector2((int)Game1.Camera.Center.X, (int)Game1.Camera.Center.Y - 260 + (i - 40) * 25), new Rectangle(0, 0, 200, 25), new Color(40, 40, 40, 250), 0f, Vector2.Zero, 1f, SpriteEffects.None, 500f);
                                        spriteBatch.DrawString(Game1.font0b, LightTypes.lighttypes[i], new Vector2((int)Game1.Camera.Center.X - 200 + 10, (int)Game1.Camera.Center.Y - 260 + 5 + (i - 40) * 25), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 500.1f);
                                    }
                                    else if (i > 19)
                                    {
                                        if (LightTypes.lighttypes[i] == LightTypes.cursorTarget.name)
                                            spriteBatch.Draw(Game1.square, new Vector2((int)Game1.Camera.Center.X - 200, (int)Game1.Camera.Center.Y - 260 + (i - 20) * 25), new Rectangle(0, 0, 200, 25), new Color(100, 100, 100, 250), 0f, Vector2.Zero, 1f, SpriteEffects.None, 500f);
                                        else
                                            spriteBatch.Draw(Game1.square, new Vector2((int)Game1.Camera.Center.X - 200, (int)Game1.Camera.Center.Y - 260 + (i - 20) * 25), new Rectangle(0, 0, 200, 25), new Color(40, 40, 40, 250), 0f, Vector2.Zero, 1f, SpriteEffects.None, 500f);
                                        spriteBatch.DrawString(Game1.font0b, LightTypes.lighttypes[i], new Vector2((int)Game1.Camera.Center.X - 200 + 10, (int)Game1.Camera.Center.Y - 260 + 5 + (i - 20) * 25), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 500.1f);
                                    }
                                    else
                                    {
                                        if (LightTypes.lighttypes[i] == LightTypes.cursorTarget.name)
                                            spriteBatch.Draw(Game1.square, new Vector2((int)Game1.Camera.Center.X - 400, (int)Game1.Camera.Center.Y - 260 + i * 25), new Rectangle(0, 0, 200, 25), new Color(100, 100, 100, 250), 0f, Vector2.Zero, 1f, SpriteEffects.None, 500f);
                                        else
                                            spriteBatch.Draw(Game1.square, new Vector2((int)Game1.Camera.Center.X - 400, (int)Game1.Camera.Center.Y - 260 + i * 25), new Rectangle(0, 0, 200, 25), new Color(40, 40, 40, 250), 0f, Vector2.Zero, 1f, SpriteEffects.None, 500f);
                                        spriteBatch.DrawString(Game1.font0b, LightTypes.lighttypes[i], new Vector2((int)Game1.Camera.Center.X - 400 + 10, (int)Game1.Camera.Center.Y - 260 + 5 + i * 25), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 500.1f);
                                    }
                                }
                            }
                            if (Game1.animEditor.debugging && Input.IsKeyDown(Keys.D3) && Input.IsKeyUp(Keys.LeftAlt))
                            {
                                // The animation picker lists the tiles of the group selected by
                                // scrollCol and shows only the part of each name after its last
                                // slash.
                                for (int i = 0; i < AnimationsTypes.animatedtiles[Game1.animEditor.scrollCol].Length; i++)
                                {
                                    string tname = AnimationsTypes.animatedtiles[Game1.animEditor.scrollCol][i];
                                    string[] splitName = tname.Split('/');
                                    if(splitName.Length > 0)
                                    tname = splitName[splitName.Length - 1];

                                    // Column offsets: entries 20-39 move 200 right, 40-59 move 400
                                    // and 60 onward move 600, each column restarting its row
                                    // count. Entry 63 sits at X +200 from the centre, row 3.
                                    int bw = i;
                                    int bx = (int)Game1.Camera.Center.X - 400;
                                    if (i > 59)
                                    {
                                        bw = i - 60;
                                        bx += 1200 / 2;
                                    }
                                    else if (i > 39)
                                    {
                                        bw = i - 40;
                                        bx += 400;
                                    }
                                    else if (i > 19)
                                    {
                                        bw = i - 20;
                                        bx += 200;
                                    }
                                    if (AnimationsTypes.animatedtiles[Game1.animEditor.scrollCol][i] == AnimationsTypes.cursorTarget.name)
                                        spriteBatch.Draw(Game1.square, new Vector2((int)bx, (int)Game1.Camera.Center.Y - 260 + bw * 25), new Rectangle(0, 0, 200, 25), new Color(100, 100, 100, 250), 0f, Vector2.Zero, 1f, SpriteEffects.None, 500f);
                                    else
                                        spriteBatch.Draw(Game1.square, new Vector2((int)bx, (int)Game1.Camera.Center.Y - 260 + bw * 25), new Rectangle(0, 0, 200, 25), new Color(40, 40, 40, 250), 0f, Vector2.Zero, 1f, SpriteEffects.None, 500f);
                                    spriteBatch.DrawString(Game1.font0b, tname, new Vector2((int)bx + 10, (int)Game1.Camera.Center.Y - 260 + 5 + bw * 25), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 500.1f);
                                }
                            }
                        }
                    }
                    spriteBatch.End();
                }
                // Light-mask pass: the lighting object draws into lightsTarget after it is cleared
                // to black.
                game.GraphicsDevice.SetRenderTarget(Game1.lightsTarget);
                game.GraphicsDevice.Clear(Color.Black);

                lighting.Draw(spriteBatch);

                game.GraphicsDevice.SetRenderTarget(Game1.satTarget);
                game.GraphicsDevice.Clear(Color.Black);
                spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);

                // mainTarget is drawn through the lighting effect with the light mask bound.
                // Dark_Level selects the pass index, so it must stay within the technique's pass
                // count.
                Game1.lightingEffect.Parameters["lightMask"].SetValue(Game1.lightsTarget);
                Game1.lightingEffect.CurrentTechnique.Passes[Game1.Dark_Level].Apply();
                spriteBatch.Draw(Game1.mainTarget, Vector2.Zero, Color.White);

                spriteBatch.End();

                game.GraphicsDevice.SetRenderTarget(Game1.finalTarget);
                game.GraphicsDevice.Clear(Color.Black);

                spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);

                // The saturation pass is applied only while BandWfloat is above zero; otherwise
                // satTarget is copied to finalTarget unchanged.
                if (Game1.BandWfloat > 0)
                {
                    Game1.saturationEffect.Parameters["param1"].SetValue(Game1.BandWfloat);
                    Game1.saturationEffect.CurrentTechnique.Passes[0].Apply();
                }

                spriteBatch.Draw(Game1.satTarget, Vector2.Zero, Color.White);

                spriteBatch.End();

                // Screen-space UI over the lit scene, in call order: cut-scene overlay, telescope,
                // GUI, dialogue, fade, narrator, then the alchemy, trade and pause screens when
                // open.
                spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.PointClamp, DepthStencilState.None, RasterizerState.CullCounterClockwise);
                if (Game1.CutSceneController != null)
                {
                    Game1.CutSceneController.OverlayDraw(spriteBatch);
                }

                Game1.Telescoper.Draw(spriteBatch);
                Game1.Gui.Draw(spriteBatch);
                Game1.Dialoger.Draw(spriteBatch);
                // During game over the fade is held back here and drawn later, above the game-over
                // darkening.
                if (!Game1.GameOver)
                {
                    Game1.fadeController.draw(spriteBatch);
                }

                Game1.Narrator.Draw(spriteBatch);

                if (Game1.Alchemyer.IsOpen)
                {
                    Game1.Alchemyer.Draw(spriteBatch);
                }

                if (Game1.TradingPopup.IsOpen)
                {
                    Game1.TradingPopup.Draw(spriteBatch);
                }

                if (Game1.Pauser.IsPaused)
                {
                    Game1.Pauser.Draw(spriteBatch);
                }

                spriteBatch.End();

                // Game over draws a darkening rectangle at GameOver_Alpha over the scene. It then
                // redraws the hero, the flower and P_RobParticle particles above it, followed by
                // the narrator and the fade.
                if (Game1.GameOver)
                {
                    spriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.AlphaBlend, SamplerState.PointClamp, DepthStencilState.None, RasterizerState.CullCounterClockwise, null, Game1.Camera.GetTransformation());
                    // The rectangle is the screen plus 10 pixels on each side, centred on the
                    // camera through an origin at half its size.
                    spriteBatch.Draw(Game1.square, Game1.Camera.Center, new Rectangle(0, 0, (Game1.ScreenWidth + 20), (Game1.ScreenHeight + 20)), new Color(0, 0, 0) * Game1.GameOver_Alpha, 0, new Vector2((Game1.ScreenWidth / 2 + 10), (Game1.ScreenHeight / 2 + 10)), 1, 0, 0);
                    Game1.player.Draw(spriteBatch);
                    if (Game1.rflower.Alive)
                        Game1.rflower.Draw(spriteBatch);
                    for (int i = 0; i < Game1.Particles.Count; i++)
                    {
                        if (Game1.Particles[i] is P_RobParticle)
                        {
                            Game1.Particles[i].Draw(spriteBatch);
                        }
                    }
                    spriteBatch.End();

                    spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.PointClamp, DepthStencilState.None, RasterizerState.CullCounterClockwise);
                    Game1.Narrator.Draw(spriteBatch);
                    Game1.fadeController.draw(spriteBatch);
                    spriteBatch.End();
                }

                // Debug tab overlay in camera space, anchored to the screen's top-left corner.
                if (Game1.ShowTab)
                {
                    spriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.AlphaBlend, SamplerState.PointClamp, DepthStencilState.None, RasterizerState.CullCounterClockwise, null, Game1.Camera.GetTransformation());

                    // Despite its name this holds the world Y of the screen's top edge.
                    int startX = (int)Game1.Camera.Center.Y - Game1.ScreenHeight / 2;

                    spriteBatch.Draw(Game1.square, new Vector2((int)Game1.Camera.Center.X - Game1.ScreenWidth / 2, startX + 4), new Rectangle(0, 0, 175, 190), new Color(0, 0, 0, 230), 0f, Vector2.Zero, 1f, SpriteEffects.None, 100.4f);
                    spriteBatch.DrawString(Game1.font0b, "FPS U: " + Game1.updatefps.ToString() + "\nFPS D: " + Game1.drawfps.ToString() + "", new Vector2((int)Game1.Camera.Center.X - (Game1.ScreenWidth / 2 - 20), startX + 15), Color.White, 0f, Vector2.Zero, 2f, SpriteEffects.None, 100.5f);
                    spriteBatch.DrawString(Game1.font0b, "A: " + Game1.CurrentLevel.Animations.Count.ToString() + "\nO: " + Game1.CurrentLevel.LevelObjects.Count.ToString() + "\np: " + Game1.Particles.Count.ToString(), new Vector2((int)Game1.Camera.Center.X - (Game1.ScreenWidth / 2 - 20), startX + 70), Color.White, 0f, Vector2.Zero, 2f, SpriteEffects.None, 100.5f);
                    spriteBatch.DrawString(Game1.font0b, "L: " + Game1.CurrentLevel.Lights.Count.ToString() + "\nE: " + Game1.CurrentLevel.Enemies.Count.ToString() + "\nb: " + Game1.Projectiles.Count.ToString(), new Vector2((int)Game1.Camera.Center.X - (Game1.ScreenWidth / 2 - 20 - 80), startX + 70), Color.White, 0f, Vector2.Zero, 2f, SpriteEffects.None, 100.5f);
                    spriteBatch.DrawString(Game1.font0b, Game1.LevelName, new Vector2((int)Game1.Camera.Center.X - (Game1.ScreenWidth / 2 - 20), startX + 150 - 5), Color.White, 0f, Vector2.Zero, 2f, SpriteEffects.None, 100.5f);
                    spriteBatch.DrawString(Game1.font0b, Game1.Globals.MainQuestObjective.ToString(), new Vector2((int)Game1.Camera.Center.X - (Game1.ScreenWidth / 2 - 20), startX + 170), Color.White, 0f, Vector2.Zero, 2f, SpriteEffects.None, 100.5f);

                    // Two 85 by 40 boxes at screen X 0 and 90, Y 198 to 238: the same areas Update
                    // tests for clicks on - and +.
                    spriteBatch.Draw(Game1.square, new Vector2((int)Game1.Camera.Center.X - Game1.ScreenWidth / 2, startX + 4 + 194), new Rectangle(0, 0, 85, 40), new Color(0, 0, 0, 230), 0f, Vector2.Zero, 1f, SpriteEffects.None, 100.4f);
                    spriteBatch.Draw(Game1.square, new Vector2((int)Game1.Camera.Center.X - Game1.ScreenWidth / 2 + 90, startX + 4 + 194), new Rectangle(0, 0, 85, 40), new Color(0, 0, 0, 230), 0f, Vector2.Zero, 1f, SpriteEffects.None, 100.4f);
                    spriteBatch.DrawString(Game1.font0b, "-", new Vector2((int)Game1.Camera.Center.X - (Game1.ScreenWidth / 2 - 40), startX + 203), Color.White, 0f, Vector2.Zero, 4f, SpriteEffects.None, 100.5f);
                    spriteBatch.DrawString(Game1.font0b, "+", new Vector2((int)Game1.Camera.Center.X - (Game1.ScreenWidth / 2 - 40 - 80), startX + 203), Color.White, 0f, Vector2.Zero, 4f, SpriteEffects.None, 100.5f);
                    spriteBatch.End();
                }

                // Transitions and the saving text are drawn in camera space last, above everything
                // else in finalTarget.
                spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.PointClamp, DepthStencilState.None, RasterizerState.CullCounterClockwise, null, Game1.Camera.GetTransformation());

                // FadeAlpha runs on a 0 to 255 scale. The colour fades divide it by 255, so 128
                // gives about half opacity.
                if (Game1.FadeAlpha != 0)
                {
                    if (Game1.TransitionType == Game1.Transitions.FadeBlack)
                    {
                        spriteBatch.Draw(Game1.square, new Vector2((int)Game1.Camera.Center.X, (int)Game1.Camera.Center.Y), new Rectangle(0, 0, (Game1.ScreenWidth + 32), (Game1.ScreenHeight + 32)), new Color(0, 0, 0) * (Game1.FadeAlpha / 255f), 0, new Vector2((Game1.ScreenWidth / 2 + 16), (Game1.ScreenHeight / 2 + 16)), 1, 0, 9);
                    }
                    else if (Game1.TransitionType == Game1.Transitions.FadeWhite)
                    {
                        spriteBatch.Draw(Game1.square, new Vector2((int)Game1.Camera.Center.X, (int)Game1.Camera.Center.Y), new Rectangle(0, 0, (Game1.ScreenWidth + 32), (Game1.ScreenHeight + 32)), new Color(255, 255, 255) * (Game1.FadeAlpha / 255f), 0, new Vector2((Game1.ScreenWidth / 2 + 16), (Game1.ScreenHeight / 2 + 16)), 1, 0, 9);
                    }
                    else if (Game1.TransitionType == Game1.Transitions.Rectangle)
                    {
                        // Rectangle transition: four black screens close in on TransRectPosition.
                        // Each edge starts TransRectDistance away (64 more horizontally) and moves
                        // in by FadeAlpha pixels. With distance 700 and FadeAlpha 300, the top
                        // block's lower edge is at TransRectPosition.Y - 400.
                        spriteBatch.Draw(Game1.square, new Vector2((int)Game1.Camera.Center.X - Game1.ScreenWidth / 2, Game1.TransRectPosition.Y - Game1.TransRectDistance + Game1.FadeAlpha), new Rectangle(0, 0, Game1.ScreenWidth, Game1.ScreenHeight), new Color(0, 0, 0), 0, new Vector2(0, Game1.ScreenHeight), 1, 0, 9);
                        spriteBatch.Draw(Game1.square, new Vector2((int)Game1.Camera.Center.X - Game1.ScreenWidth / 2, Game1.TransRectPosition.Y + Game1.TransRectDistance - Game1.FadeAlpha), new Rectangle(0, 0, Game1.ScreenWidth, Game1.ScreenHeight), new Color(0, 0, 0), 0, new Vector2(0, 0), 1, 0, 9);
                        spriteBatch.Draw(Game1.square, new Vector2(Game1.TransRectPosition.X - Game1.TransRectDistance + Game1.FadeAlpha - 64, (int)Game1.Camera.Center.Y - Game1.ScreenHeight / 2), new Rectangle(0, 0, Game1.ScreenWidth, Game1.ScreenHeight), new Color(0, 0, 0), 0, new Vector2(Game1.ScreenWidth, 0), 1, 0, 9);
                        spriteBatch.Draw(Game1.square, new Vector2(Game1.TransRectPosition.X + Game1.TransRectDistance - Game1.FadeAlpha + 64, (int)Game1.Camera.Center.Y - Game1.ScreenHeight / 2), new Rectangle(0, 0, Game1.ScreenWidth, Game1.ScreenHeight), new Color(0, 0, 0), 0, new Vector2(0, 0), 1, 0, 9);
                    }


                }

                // Saving label: one to three dots for frames 0 to 2 and none for frame 3, replaced
                // by "Saved" once ShowSavingAlpha is 1 or less. Languages other than English go
                // through TranslationLibrary.
                string savestring = "Saving";
                if (Game1.Language != Game1.Languages.English)
                    savestring = TranslationLibrary.translate(savestring);
                if (Game1.ShowSavingFrame == 0)
                {
                    savestring += ".";
                }
                else if (Game1.ShowSavingFrame == 1)
                {
                    savestring += "..";
                }
                else if (Game1.ShowSavingFrame == 2)
                {
                    savestring += "...";
                }
                if (Game1.ShowSavingAlpha <= 1f)
                {
                    savestring = "Saved";
                    if (Game1.Language != Game1.Languages.English)
                        savestring = TranslationLibrary.translate(savestring);
                }
                // Drawn while alpha is above 0.1, at twice the alpha. Four black copies offset by
                // 2 pixels (4 for the default font at double size) form an outline, and the white
                // copy drawn last in this deferred batch sits on top.
                if (Game1.ShowSavingAlpha > 0.1f)
                {
                    if (Game1.Language == Game1.Languages.Japanese)
                    {
                        spriteBatch.DrawString(Game1.fontPS18, savestring, new Vector2((int)Game1.Camera.Center.X - (Game1.ScreenWidth / 2 - 44) - 2, (int)Game1.Camera.Center.Y + (Game1.ScreenHeight / 2 - 60)), Color.Black * (Game1.ShowSavingAlpha * 2f), 0f, Vector2.Zero, 1f, SpriteEffects.None, 10f);
                        spriteBatch.DrawString(Game1.fontPS18, savestring, new Vector2((int)Game1.Camera.Center.X - (Game1.ScreenWidth / 2 - 44) + 2, (int)Game1.Camera.Center.Y + (Game1.ScreenHeight / 2 - 60)), Color.Black * (Game1.ShowSavingAlpha * 2f), 0f, Vector2.Zero, 1f, SpriteEffects.None, 11f);
                        spriteBatch.DrawString(Game1.fontPS18, savestring, new Vector2((int)Game1.Camera.Center.X - (Game1.ScreenWidth / 2 - 44), (int)Game1.Camera.Center.Y + (Game1.ScreenHeight / 2 - 60 + 2)), Color.Black * (Game1.ShowSavingAlpha * 2f), 0f, Vector2.Zero, 1f, SpriteEffects.None, 12f);
                        spriteBatch.DrawString(Game1.fontPS18, savestring, new Vector2((int)Game1.Camera.Center.X - (Game1.ScreenWidth / 2 - 44), (int)Game1.Camera.Center.Y + (Game1.ScreenHeight / 2 - 60 - 2)), Color.Black * (Game1.ShowSavingAlpha * 2f), 0f, Vector2.Zero, 1f, SpriteEffects.None, 13f);
                        spriteBatch.DrawString(Game1.fontPS18, savestring, new Vector2((int)Game1.Camera.Center.X - (Game1.ScreenWidth / 2 - 44), (int)Game1.Camera.Center.Y + (Game1.ScreenHeight / 2 - 60)), Color.White * (Game1.ShowSavingAlpha * 2f), 0f, Vector2.Zero, 1f, SpriteEffects.None, 15f);
                    }
                    else if (Game1.Language == Game1.Languages.French)
                    {
                        spriteBatch.DrawString(Game1.fontPS12, savestring, new Vector2((int)Game1.Camera.Center.X - (Game1.ScreenWidth / 2 - 44) - 2, (int)Game1.Camera.Center.Y + (Game1.ScreenHeight / 2 - 60)), Color.Black * (Game1.ShowSavingAlpha * 2f), 0f, Vector2.Zero, 1f, SpriteEffects.None, 10f);
                        spriteBatch.DrawString(Game1.fontPS12, savestring, new Vector2((int)Game1.Camera.Center.X - (Game1.ScreenWidth / 2 - 44) + 2, (int)Game1.Camera.Center.Y + (Game1.ScreenHeight / 2 - 60)), Color.Black * (Game1.ShowSavingAlpha * 2f), 0f, Vector2.Zero, 1f, SpriteEffects.None, 11f);
                        spriteBatch.DrawString(Game1.fontPS12, savestring, new Vector2((int)Game1.Camera.Center.X - (Game1.ScreenWidth / 2 - 44), (int)Game1.Camera.Center.Y + (Game1.ScreenHeight / 2 - 60 + 2)), Color.Black * (Game1.ShowSavingAlpha * 2f), 0f, Vector2.Zero, 1f, SpriteEffects.None, 12f);
                        spriteBatch.DrawString(Game1.fontPS12, savestring, new Vector2((int)Game1.Camera.Center.X - (Game1.ScreenWidth / 2 - 44), (int)Game1.Camera.Center.Y + (Game1.ScreenHeight / 2 - 60 - 2)), Color.Black * (Game1.ShowSavingAlpha * 2f), 0f, Vector2.Zero, 1f, SpriteEffects.None, 13f);
                        spriteBatch.DrawString(Game1.fontPS12, savestring, new Vector2((int)Game1.Camera.Center.X - (Game1.ScreenWidth / 2 - 44), (int)Game1.Camera.Center.Y + (Game1.ScreenHeight / 2 - 60)), Color.White * (Game1.ShowSavingAlpha * 2f), 0f, Vector2.Zero, 1f, SpriteEffects.None, 15f);
                    }
                    else
                    {
                        spriteBatch.DrawString(Game1.font0b, savestring, new Vector2((int)Game1.Camera.Center.X - (Game1.ScreenWidth / 2 - 44) - 4, (int)Game1.Camera.Center.Y + (Game1.ScreenHeight / 2 - 60)), Color.Black * (Game1.ShowSavingAlpha * 2f), 0f, Vector2.Zero, 2f, SpriteEffects.None, 10f);
                        spriteBatch.DrawString(Game1.font0b, savestring, new Vector2((int)Game1.Camera.Center.X - (Game1.ScreenWidth / 2 - 44) + 4, (int)Game1.Camera.Center.Y + (Game1.ScreenHeight / 2 - 60)), Color.Black * (Game1.ShowSavingAlpha * 2f), 0f, Vector2.Zero, 2f, SpriteEffects.None, 11f);
                        spriteBatch.DrawString(Game1.font0b, savestring, new Vector2((int)Game1.Camera.Center.X - (Game1.ScreenWidth / 2 - 44), (int)Game1.Camera.Center.Y + (Game1.ScreenHeight / 2 - 60 + 4)), Color.Black * (Game1.ShowSavingAlpha * 2f), 0f, Vector2.Zero, 2f, SpriteEffects.None, 12f);
                        spriteBatch.DrawString(Game1.font0b, savestring, new Vector2((int)Game1.Camera.Center.X - (Game1.ScreenWidth / 2 - 44), (int)Game1.Camera.Center.Y + (Game1.ScreenHeight / 2 - 60 - 4)), Color.Black * (Game1.ShowSavingAlpha * 2f), 0f, Vector2.Zero, 2f, SpriteEffects.None, 13f);
                        spriteBatch.DrawString(Game1.font0b, savestring, new Vector2((int)Game1.Camera.Center.X - (Game1.ScreenWidth / 2 - 44), (int)Game1.Camera.Center.Y + (Game1.ScreenHeight / 2 - 60)), Color.White * (Game1.ShowSavingAlpha * 2f), 0f, Vector2.Zero, 2f, SpriteEffects.None, 15f);
                    }
                }
                spriteBatch.End();

                // Story debug panel in screen space, shown outside editing mode, listing the
                // level, quest objective, current song and last portal.
                if(!Game1.EDITING_MODE && Game1.STORYMODE_debugview == 1)
                {
                    spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.PointClamp, DepthStencilState.None, RasterizerState.CullCounterClockwise);
                    Vector2 debugPos = new Vector2(10, 10);
                    spriteBatch.Draw(Game1.square, debugPos, new Rectangle(0, 0, 600, 600), new Color(0, 0, 0, 230), 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);

                    spriteBatch.DrawString(Game1.font0b, "Level:    " + Game1.CurrentLevel.Name + "\nQuest Objective:    " + Game1.Globals.MainQuestObjective.ToString(), debugPos + new Vector2(10, 10), Color.White, 0f, Vector2.Zero, 2f, SpriteEffects.None, 1f);

                    spriteBatch.DrawString(Game1.font0b, "Song Playing:    " + Game1.Globals.lastPlayingSong, debugPos + new Vector2(10, 60), Color.White, 0f, Vector2.Zero, 2f, SpriteEffects.None, 1f);
                    spriteBatch.DrawString(Game1.font0b, "Last Portal:    " + Game1.Globals.LastPortalLevel, debugPos + new Vector2(10, 100), Color.White, 0f, Vector2.Zero, 2f, SpriteEffects.None, 1f);
                    spriteBatch.End();
                }
            }

            // Runs whether or not the window is active, presenting finalTarget on the back buffer.
            game.GraphicsDevice.SetRenderTarget(null);
            game.GraphicsDevice.Clear(Color.Black);

            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, SamplerState.PointClamp, DepthStencilState.Default, RasterizerState.CullCounterClockwise);

            // The source is fixed at 1280 by 720 with origin (640, 360), so ResolutionCenter marks
            // where the picture's middle lands. An AdditionalSCALE of 1.5 would give 1920 by 1080.
            spriteBatch.Draw(Game1.finalTarget, Game1.ResolutionCenter, new Rectangle(0,0,1280,720), Color.White, 0f, new Vector2(640f, 360f), Game1.AdditionalSCALE, SpriteEffects.None, 0f);
            spriteBatch.End();
        }
        /// <summary>
        /// Draws text centred on a point. Half the measured size is subtracted and truncated to
        /// whole pixels, so text measuring 100 by 20 at (400, 300) is drawn from (350, 290).
        /// </summary>
        public void DrawStringCentered(SpriteBatch spriteBatch, SpriteFont drawFont, string text, Vector2 textPosition, Color color)
        {
            var textOrigin = drawFont.MeasureString(text) * .5f;
            textPosition.X = (int)(textPosition.X - textOrigin.X);
            textPosition.Y = (int)(textPosition.Y - textOrigin.Y);
            spriteBatch.DrawString(drawFont, text, textPosition, color);
        }

    }
}
