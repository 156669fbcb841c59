/*
 * These tests check two game behaviours: unlocking an achievement through the Steam wrapper, and a
 * sword strike on the pipe switch in the water level. Both run on static game state. Each test
 * sets every Game1 field its code path reads, acts once, then asserts on Steam stats, object
 * frames and quest globals.
 */
using Cameras;
using Microsoft.Xna.Framework;
using Steamworks;
using Xunit;

namespace BlossomTales2.Tests
{
    public class AchievementsTests
    {
        [Fact]
        public void UnlockingAnAchievementRecordsItWithSteam()
        {
            Achievements_Steam steam = new Achievements_Steam();

            // Argument 3 is expected to mark slot 2 of UnlockState and to set the Steam
            // achievement read back below. The two asserts check both records.
            steam.CheckAchievment(3);

            bool achieved;
            // Reading the flag back from SteamUserStats shows the wrapper wrote to Steam and not
            // only to its own array.
            SteamUserStats.GetAchievement("NEW_ACHIEVEMENT_1_2", out achieved);
            Assert.True(achieved);
            Assert.True(steam.UnlockState[2]);
        }

        // The player's sword hits objects as WeaponTypes.Sword; the pipe switch answers only to
        // Normal. In morkla-9 lowering the water with it moves the quest on.
        [Fact]
        public void SwordHitOnPipeSwitchLowersWaterAndAdvancesMorklaQuest()
        {
            Game1.PLAY_SFX = false;
            Game1.USE_TAOS = true;
            // With USE_TAOS on, the switch takes its offset from this table, so the entry must
            // exist before the constructor runs.
            Game1.TextureOffsets["SwitchPipe.png"] = Point.Zero;
            Game1.LevelName = "morkla-9.tmx";
            Game1.Camera = new Camera2D();
            Game1.CutSceneController = null;
            Game1.Globals = new Globaler();
            // The quest starts one step before jungles_morklaGetEyes, so the final assert can only
            // pass if the hit moved it on.
            Game1.Globals.MainQuestObjective = Globaler.MainGameObjective.jungles_morklaEnter;
            Game1.player = new Player();
            // This is set to 1, the same swipe number that is passed as the first argument of
            // WeaponCollision below.
            Game1.player.SwordSwipeNumberObj = 1;
            Game1.IsWaterLevel = true;
            // The water starts raised, so the False assert shows that the hit lowered it.
            Game1.WaterLevelUp = true;
            SwitchPipe pipe = new SwitchPipe(new Vector3(320, 0, 320));

            pipe.WeaponCollision(1, LevelObject.WeaponTypes.Sword);

            Assert.Equal(3, pipe.Frame);
            Assert.False(Game1.WaterLevelUp);
            Assert.Equal(Globaler.MainGameObjective.jungles_morklaGetEyes, Game1.Globals.MainQuestObjective);
        }
    }
}
