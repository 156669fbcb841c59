using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using Cameras;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace BlossomTales2.Tests
{
    public class MenuTests
    {
        static readonly GameTime frame = new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(16));

        static readonly FieldInfo menuState = typeof(GameState_Menu).GetField("menuState", BindingFlags.NonPublic | BindingFlags.Instance);

        /// <summary>
        /// The title menu over an empty level, with no key down and a fresh save folder in OSDir.
        /// </summary>
        static GameState_Menu TitleMenu()
        {
            Game1.PLAY_SFX = false;
            Game1.FadeOut = false;
            Input.UsingController = false;
            Input.pkbs = Input.kbs = new KeyboardState();
            Game1.OSDir = Path.Combine(Path.GetTempPath(), "menutests_" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Game1.CurrentLevel = (Level)RuntimeHelpers.GetUninitializedObject(typeof(Level));
            Game1.CurrentLevel.Animations = new System.Collections.Generic.List<AnimTile>();
            Game1.CurrentLevel.Lights = new System.Collections.Generic.List<Light>();
            Game1.Camera = new Camera2D();
            Game1.CutSceneController = null;
            GameState_Menu menu = GameState_Menu.GetInstance(null);
            menu.splashStage = 10;
            return menu;
        }

        /// <summary>
        /// One title-menu frame with the keys down, then one with none (so the next press is new).
        /// </summary>
        static void Press(GameState_Menu menu, params Keys[] keys)
        {
            Input.pkbs = new KeyboardState();
            Input.kbs = new KeyboardState(keys);
            menu.Update(frame);
            Input.pkbs = Input.kbs;
            Input.kbs = new KeyboardState();
            menu.Update(frame);
        }

        [Fact]
        public void BackInControlsLeavesOptionsOpen()
        {
            GameState_Menu menu = TitleMenu();

            Press(menu, Input.A_Key); // title to the main menu
            for (int i = 0; i < 100; i++)
                menu.Update(frame); // the menu slides in
            Press(menu, Keys.Down);
            Press(menu, Input.A_Key); // Options, on its first row
            Press(menu, Input.A_Key); // Controls
            Press(menu, Keys.Escape);

            Assert.Equal(1, menuState.GetValue(menu));
            Press(menu, Keys.Escape);
            Assert.Equal(0, menuState.GetValue(menu));
            Directory.Delete(Game1.OSDir, true);
        }

        [Fact]
        public void OkOnAFailedLoadKeepsTheSave()
        {
            GameState_Menu menu = TitleMenu();
            Game1.LoadSound();
            Directory.CreateDirectory(Game1.OSDir);
            File.WriteAllText(Game1.OSDir + "save_file_2.txt", ""); // slot 2 can't be read
            Game1.SaveSlot[1].exists = true;
            menuState.SetValue(menu, 2);
            typeof(GameState_Menu).GetField("profileInt", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(menu, 1);
            try
            {
                for (int i = 0; i < 100; i++)
                    menu.Update(frame); // the menu's fade-in ends
                Press(menu, Input.A_Key); // the load fails and the notice opens
                Assert.True(Game1.DidntCompleteLoad);
                Press(menu, Input.A_Key); // Ok

                Assert.True(File.Exists(Game1.OSDir + "save_file_2.txt"));
            }
            finally
            {
                menuState.SetValue(menu, -1);
                Directory.Delete(Game1.OSDir, true);
            }
        }
    }
}
