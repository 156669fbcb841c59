/*
 * Wraps the Steamworks API for achievements and stats. When initialization fails, every public
 * method skips its Steam calls. The constructor initializes Steam, registers the overlay callback
 * and requests current stats. After that, Update must be called regularly so Steam can deliver
 * callbacks. CheckAchievment records a local flag in UnlockState before pushing an achievement,
 * and CheckAchievementActivation later re-pushes any flagged achievement that Steam does not yet
 * report. Overlay visibility is shared with the game through Game1.SteamOverlayShowing and the
 * current music.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Steamworks;

namespace BlossomTales2
{
    public class Achievements_Steam
    {
        /// <summary>
        /// Holds the overlay-event registration. It is set only when Steam initialized, and its
        /// handler runs only from SteamAPI.RunCallbacks in Update.
        /// </summary>
        protected Callback<GameOverlayActivated_t> m_GameOverlayActivated;

        /// <summary>
        /// Set once in the constructor. It is false if Init returned false or threw, and every
        /// Steam call below checks it first.
        /// </summary>
        private readonly bool isSteamInitialized;
        private void OnEnable()
        {
            if (isSteamInitialized)
            {
                m_GameOverlayActivated = Callback<GameOverlayActivated_t>.Create(OnGameOverlayActivated);
            }
        }
        /// <summary>
        /// m_bActive is nonzero while the overlay is open. On close, music is resumed only if it is
        /// still paused, so music that was stopped stays stopped.
        /// </summary>
        private void OnGameOverlayActivated(GameOverlayActivated_t pCallback)
        {
            if (pCallback.m_bActive != 0)
            {
                Game1.SteamOverlayShowing = true;
                if (Game1.CurrentMusic.IsPlaying)
                {
                    Game1.CurrentMusic.Pause();
                }
            }
            else
            {
                Game1.SteamOverlayShowing = false;
                if (Game1.CurrentMusic.IsPaused)
                {
                    Game1.CurrentMusic.Resume();
                }
            }
        }



        /// <summary>
        /// Local unlock flags, indexed by zero-based position in Achievement_Names. Nothing in this
        /// class sets a flag back to false, not even ClearAchievements.
        /// </summary>
        public bool[] UnlockState = new bool[20];


        public Achievements_Steam()
        {
            // An exception thrown by Init counts as failure, so the game carries on without Steam.
            try
            {
                System.Console.WriteLine("Steam API - Init");
                isSteamInitialized = SteamAPI.Init();
            }
            catch
            {
                isSteamInitialized = false;
                System.Console.WriteLine("Steam API - Init failed!");
            }

            if (isSteamInitialized)
            {
                OnEnable();
                SteamUserStats.RequestCurrentStats();
            }
        }
        /// <summary>
        /// Members are turned into Steam API names by ToString and chosen by position, so index 11
        /// is NEW_ACHIEVEMENT_1_12.
        /// </summary>
        public enum Achievement_Names
        {
            NEW_ACHIEVEMENT_1_0,
            NEW_ACHIEVEMENT_1_1,
            NEW_ACHIEVEMENT_1_2,
            NEW_ACHIEVEMENT_1_3,
            NEW_ACHIEVEMENT_1_4,
            NEW_ACHIEVEMENT_1_5,
            NEW_ACHIEVEMENT_1_6,
            NEW_ACHIEVEMENT_1_7,
            NEW_ACHIEVEMENT_1_8,
            NEW_ACHIEVEMENT_1_9,
            NEW_ACHIEVEMENT_1_10,
            NEW_ACHIEVEMENT_1_12,
            NEW_ACHIEVEMENT_1_13,
            NEW_ACHIEVEMENT_1_14,
            NEW_ACHIEVEMENT_1_15,
            NEW_ACHIEVEMENT_1_16,
            NEW_ACHIEVEMENT_1_17,
            NEW_ACHIEVEMENT_1_18,
            NEW_ACHIEVEMENT_1_19,
            NEW_ACHIEVEMENT_1_20,
        };

        public void Close()
        {
            if (isSteamInitialized)
            {
                System.Console.WriteLine("Steam API - Shutdown");
                SteamAPI.Shutdown();
            }
        }

        public void Update()
        {
            if (isSteamInitialized)
            {
                SteamAPI.RunCallbacks();
            }
        }

        /// <summary>
        /// number is one-based: 1 maps to index 0 and NEW_ACHIEVEMENT_1_0. The array is read only
        /// after the init check, and a number outside 1 to 20 then throws. A flag that is already
        /// true skips the Steam call.
        /// </summary>
        public void CheckAchievment(int number)
        {
            if (isSteamInitialized == true && UnlockState[number - 1] == false)
            {
                UnlockState[number - 1] = true;
                AchieveAchievement(((Achievement_Names)number - 1).ToString());
            }
        }
        /// <summary>
        /// Sets each flagged achievement that Steam reports as unset, then stores stats once for
        /// all 20.
        /// </summary>
        public void CheckAchievementActivation()
        {
            if (isSteamInitialized)
            {
                for (int i = 0; i < 20; i++)
                {
                    if (UnlockState[i] == true)
                    {
                        var temp = false;
                        SteamUserStats.GetAchievement(((Achievement_Names)i).ToString(), out temp);

                        if (temp == false)
                        {
                            SteamUserStats.SetAchievement(((Achievement_Names)i).ToString());
                        }
                    }
                }
                SteamUserStats.StoreStats();
            }
        }

        public void ClearAchievements()
        {
            if (isSteamInitialized)
            {
                // Passing true also resets achievements. UnlockState keeps its flags, so a later
                // CheckAchievementActivation sets those achievements again.
                SteamUserStats.ResetAllStats(true);
                SteamUserStats.StoreStats();
                System.Console.WriteLine("ACHIEVEMENTS - cleared");
            }
        }

        /// <summary>
        /// Sets the achievement only if Steam reports it as unset, but always calls StoreStats. The
        /// log line is written even without Steam.
        /// </summary>
        public void AchieveAchievement(string nname)
        {
            if (isSteamInitialized)
            {
                var temp = false;
                SteamUserStats.GetAchievement(nname, out temp);

                if(temp == false)
                {
                    SteamUserStats.SetAchievement(nname);
                }

                SteamUserStats.StoreStats();
            }
            System.Console.WriteLine("ACHIEVEMENT - " + nname);
        }

        public void AchieveStat(string statName, int statNum)
        {
            if (isSteamInitialized)
            {
                SteamUserStats.SetStat(statName, statNum);
                SteamUserStats.StoreStats();
            }
        }


        public void AchieveStatGet(string statName)
        {
            if (isSteamInitialized)
            {
                int tempnum;
                SteamUserStats.GetStat(statName, out tempnum);
            }
        }

    }
}
