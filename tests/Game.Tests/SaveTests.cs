/*
 * Round-trips the game's save data through real files in a fresh temp folder that Game1.OSDir
 * points at. A level change, SaveLastLevelName or SaveStuff writes the slot files, and
 * LoadInitialValues or LoadStuff reads them back into the slot summaries, the player, Globaler and
 * the permanent-object list. The constructor resets the static player, globals and object list
 * before each test and selects slot 1, whose files are named save_file_2. Dispose removes the
 * folder and any map copies written into Maps. Settings make their own trip through SaveSettings
 * and LoadSettings.
 */
using System;
using System.IO;
using System.Reflection;
using Cameras;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace BlossomTales2.Tests
{
    public class SaveTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own folder; the path ends in a separator because the tests
        /// build file paths by plain concatenation, as in dir + "save_file_2.txt".
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "savetests_" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;

        public SaveTests()
        {
            Game1.OSDir = dir;
            Game1.player = new Player();
            Game1.Globals = new Globaler();
            Game1.Perma_Objects.Clear();
            // Slot index 1 is the slot whose files are save_file_2.txt and save_file_2_b.txt.
            Game1.SaveSlotSelected = 1;
        }

        public void Dispose()
        {
            if (Directory.Exists(dir))
                Directory.Delete(dir, true);
            // Only the level-change test writes these two maps, but File.Delete does not throw on
            // a missing file, so every test can run these lines.
            File.Delete("Maps/temple-5.tmx");
            File.Delete("Maps/overworld-21x22.tmx");
        }

        /// <summary>
        /// The title menu's way back into a game: NewGameReset makes everything new, then LoadStuff.
        /// </summary>
        static void NewGameThenLoad()
        {
            Game1.player = new Player();
            Game1.Globals = new Globaler();
            Game1.Perma_Objects.Clear();
            // DidntCompleteLoad is cleared first, so after LoadStuff the flag reflects this load
            // alone.
            Game1.DidntCompleteLoad = false;
            Game1.LoadStuff();
        }

        [Fact]
        public void LevelLoadSavesAndTheSlotReadsBack()
        {
            Game1.player.Gold = 321;
            Game1.player.MaxHealth = 14;
            Game1.player.Health = 9;
            Game1.player.Inventory.Add(EquipableItem.ItemList.Torch);
            Game1.player.Ability[0] = new E_Torch();
            Game1.Globals.Witch_State = 4;
            Game1.Globals.FoundOW.Add(new Point(20, 21));
            Game1.Perma_Objects.Add(new PermaListItem("overworld-20x19.tmx", "CemeteryGate", new Vector3(1364, 0, 260), 3));
            Game1.LevelName = "overworld-20x20.tmx";
            Game1.FadeNewDoorNumber = 2;
            Game1.player.EnteringDoorDirection = 3;

            // Saving on level load writes the slot file from the values set above.
            Game1.SaveLastLevelName();

            // A blank summary for slot 1 means the values checked next can only come from
            // LoadInitialValues reading the file.
            Game1.SaveSlot[1] = new SaveSlotInfo();
            Game1.LoadInitialValues();
            Assert.True(Game1.SaveSlot[1].exists);
            Assert.False(Game1.SaveSlot[0].exists);
            // The summaries hold strings: "321" gold, "9" health and "14" max health.
            Assert.Equal("321", Game1.SaveSlot[1].gold);
            Assert.Equal("9", Game1.SaveSlot[1].health);
            Assert.Equal("14", Game1.SaveSlot[1].maxhealth);

            NewGameThenLoad();
            Assert.False(Game1.DidntCompleteLoad);
            Assert.Equal(321, Game1.player.Gold);
            Assert.Equal(9, Game1.player.Health);
            Assert.Contains(EquipableItem.ItemList.Torch, Game1.player.Inventory);
            Assert.IsType<E_Torch>(Game1.player.Ability[0]);
            // The last door comes from LevelName and FadeNewDoorNumber.
            Assert.Equal("overworld-20x20.tmx", Game1.Globals.LastDoorName);
            Assert.Equal(2, Game1.Globals.LastDoorNumber);
            Assert.Equal(3, Game1.player.EnteringDoorDirection);
            Assert.Equal(4, Game1.Globals.Witch_State);
            Assert.Equal(new Point(20, 21), Game1.Globals.FoundOW[0]);
            Assert.Equal(3, Game1.Perma_Objects[0].State);
        }

        /// <summary>
        /// The restart after death walks from an overworld cell into a dungeon room, then the hero
        /// goes out to another cell (both the intro's map, which has only a door, without its scene).
        /// </summary>
        [Fact]
        public void LevelChangeKeepsTheMapScreensStateInTheSave()
        {
            // ChangeLevel is private and static, so reflection invokes it with no target and no
            // arguments.
            MethodInfo changeLevel = typeof(Game1).GetMethod("ChangeLevel", BindingFlags.NonPublic | BindingFlags.Static);
            // Both maps are copies of intro.tmx with its CutScene value blanked, so loading them
            // starts no scene.
            string doorOnly = File.ReadAllText("Maps/intro.tmx").Replace("\"CutScene\"", "\"\"");
            File.WriteAllText("Maps/temple-5.tmx", doorOnly);
            File.WriteAllText("Maps/overworld-21x22.tmx", doorOnly);
            Game1.USE_TAOS = true;
            Game1.Camera = new Camera2D();
            Game1.Gui = new GUI();
            Game1.Mapper = new Map();
            Game1.LevelName = "overworld-20x20.tmx";
            Game1.player.Position = new Vector3(700, 0, 900);
            // A dead hero at (700, 900) enters the dungeon; the save keeps that spot as the last
            // door and writes Health as MaxHealth.
            Game1.player.Health = 0;
            Game1.player.Died = true;
            Game1.FadeNewLevelName = "temple-5.tmx";
            changeLevel.Invoke(null, null);
            // Map_CurrentNum is 2 in the dungeon and 0 back on the overworld.
            Assert.Equal(2, Game1.Mapper.Map_CurrentNum);
            Assert.Equal(700, Game1.Globals.PlayerLastDoorX);
            Assert.Equal(900, Game1.Globals.PlayerLastDoorY);
            Assert.Contains("player.Health=" + Game1.player.MaxHealth, File.ReadAllText(dir + "save_file_2.txt"));

            Game1.FadeNewLevelName = "overworld-21x22.tmx";
            changeLevel.Invoke(null, null);
            Assert.Equal(0, Game1.Mapper.Map_CurrentNum);
            // The overworld cell 21, 22 comes from the map name overworld-21x22.tmx.
            Assert.Equal(new Point(21, 22), new Point(Game1.Globals.OW_Current_X, Game1.Globals.OW_Current_Y));
            string save = File.ReadAllText(dir + "save_file_2.txt");
            // Lists are saved as a count followed by tab-separated entries: one overworld cell,
            // then two levels.
            Assert.Contains("Globals.FoundOW=1\t21 22\n", save);
            Assert.Contains("Globals.FoundLevels=2\ttemple-5.tmx\toverworld-21x22.tmx\n", save);
        }

        [Fact]
        public void TitleLevelIsNotSaved()
        {
            Game1.LevelName = "menuBG.tmx";
            Game1.SaveLastLevelName();
            // Saving while on menuBG.tmx writes no slot file.
            Assert.False(File.Exists(dir + "save_file_2.txt"));
        }

        [Fact]
        public void SlotWithoutItsCompanionFileFailsToLoad()
        {
            Game1.SaveStuff();
            // Removing the _b companion after a full save makes the load fail and set
            // DidntCompleteLoad.
            File.Delete(dir + "save_file_2_b.txt");

            NewGameThenLoad();
            Assert.True(Game1.DidntCompleteLoad);
        }

        [Fact]
        public void SettingsSurviveARestart()
        {
            Game1.currentScreenResolution = 2;
            Game1.MASTER_MusicVolume = 35;
            Game1.Language = Game1.Languages.German;
            Input.A_Key = Keys.Enter;
            Game1.SaveSettings();

            // Every value is changed before loading, which shows the asserted values came from the
            // settings file.
            Game1.currentScreenResolution = 0;
            Game1.MASTER_MusicVolume = 100;
            Game1.Language = Game1.Languages.English;
            Input.A_Key = Keys.Z;
            Game1.LoadSettings();

            Assert.Equal(2, Game1.currentScreenResolution);
            Assert.Equal(35, Game1.MASTER_MusicVolume);
            Assert.Equal(Game1.Languages.German, Game1.Language);
            Assert.Equal(Keys.Enter, Input.A_Key);
            // Input is static, so A_Key goes back to Z for later tests.
            Input.A_Key = Keys.Z;
        }
    }
}
