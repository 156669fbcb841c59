/*
 * These tests check how the level editors switch on and off, and how they map screen points to
 * world points under zoom. They reach the private Game1.ToggleEditor and Input.mouse through
 * reflection. Each test sets the static keyboard and mouse state, runs one editor step, and then
 * clears that state so the next test starts with nothing held. The expected numbers assume a 1280
 * by 720 screen: at zoom 2 the visible world is 640 by 360, centred on debugCameraTarget.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using Cameras;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace BlossomTales2.Tests
{
    public class EditorTests
    {
        /// <summary>
        /// ToggleEditor is private and static, so it is fetched once by reflection and invoked with
        /// a null target.
        /// </summary>
        static readonly MethodInfo toggleEditor = typeof(Game1).GetMethod("ToggleEditor", BindingFlags.NonPublic | BindingFlags.Static);
        /// <summary>
        /// Writing this private field sets the mouse position and buttons without a real mouse.
        /// </summary>
        static readonly FieldInfo mouse = typeof(Input).GetField("mouse", BindingFlags.NonPublic | BindingFlags.Static);

        /// <summary>
        /// One frame with key newly down, as Game1.Update hands each editor's key to ToggleEditor;
        /// returns whether the editor is on.
        /// </summary>
        static bool Press(Keys key, bool debugging)
        {
            Input.pkbs = new KeyboardState();
            Input.kbs = new KeyboardState(key);
            // The debugging flag is passed by reference. Invoke writes the new value back into
            // args[1], which is how Press reports whether the editor is on.
            object[] args = { key, debugging, Vector2.Zero, Vector2.Zero };
            toggleEditor.Invoke(null, args);
            Input.kbs = new KeyboardState();
            return (bool)args[1];
        }

        [Fact]
        public void SwitchingFromOneEditorToAnotherLeavesNothingSelected()
        {
            Game1.Camera = new Camera2D();
            // These objects are made without running their constructors, so all their fields keep
            // default values. They are cleared again at the end of the test.
            Game1.Pauser = (PauseScreen)RuntimeHelpers.GetUninitializedObject(typeof(PauseScreen));
            ObjectTypes.cursorTarget = (LevelObject)RuntimeHelpers.GetUninitializedObject(typeof(LevelObject));
            EnemyTypes.cursorTarget = (Enemy)RuntimeHelpers.GetUninitializedObject(typeof(Enemy));
            LightTypes.cursorTarget = (Light)RuntimeHelpers.GetUninitializedObject(typeof(Light));
            AnimationsTypes.cursorTarget = (AnimTile)RuntimeHelpers.GetUninitializedObject(typeof(AnimTile));

            // F2 with the editor off turns the light editor on. Pressing F2 again below, after
            // selecting a light, turns it off.
            bool lights = Press(Keys.F2, false);
            Game1.selectedIndexes.Add(0); // a light right-clicked
            Game1.subSelectedIndex = 0;
            lights = Press(Keys.F2, lights);
            // Pressing F1 then turns on the animation editor. The asserts show the switch emptied
            // selectedIndexes and reset subSelectedIndex to -1.
            bool animations = Press(Keys.F1, false);

            Assert.False(lights);
            Assert.True(animations);
            Assert.Empty(Game1.selectedIndexes);
            Assert.Equal(-1, Game1.subSelectedIndex);
            Game1.Pauser.IsPaused = true; // the controls page's F1 starts rebinding instead
            Assert.False(Press(Keys.F1, false));
            Game1.Pauser = null;
            ObjectTypes.cursorTarget = null;
            EnemyTypes.cursorTarget = null;
            LightTypes.cursorTarget = null;
            AnimationsTypes.cursorTarget = null;
        }

        [Fact]
        public void LightEditorTeleportAtZoomTwoLandsUnderTheCursor()
        {
            Game1.Camera = new Camera2D();
            Player oldPlayer = Game1.player;
            // The player is built without its constructor; only its Position is read back.
            Game1.player = (Player)RuntimeHelpers.GetUninitializedObject(typeof(Player));
            LightEditor editor = new LightEditor { debugging = true, debugCameraTarget = new Vector2(1000, 500), debugZoom = 2f };
            mouse.SetValue(null, new MouseState(808, 456, 0, ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released));
            Input.pkbs = new KeyboardState();
            // F5 is newly down because pkbs is empty, so this single update performs the teleport.
            Input.kbs = new KeyboardState(Keys.F5, Keys.D3); // D3 keeps the rest of the frame to palette picking

            editor.Update(new GameTime());

            // 168 and 96 screen pixels right of and below the middle are 84 and 48 world units at zoom 2.
            Assert.Equal(new Vector2(1084, 548), new Vector2(Game1.player.Position.X, Game1.player.Position.Z));
            Input.kbs = new KeyboardState();
            mouse.SetValue(null, new MouseState());
            Game1.player = oldPlayer;
        }

        [Fact]
        public void ZoomedEnemyEditorPastesAtTheWorldPointUnderTheCursor()
        {
            Game1.Camera = new Camera2D();
            PlayerTests.EmptyRoom(20, 20);
            Game1.selectedIndexes.Clear();
            Game1.pasteEnemies.Add(new Enemy()); // offset (0, 0) from the cursor
            EnemyEditor editor = new EnemyEditor { debugging = true, debugCameraTarget = new Vector2(1000, 1000), debugZoom = 2f };
            Input.pkbs = Input.kbs = new KeyboardState();
            // The left button is held at (904, 504), which makes the editor paste pasteEnemies at
            // the cursor.
            mouse.SetValue(null, new MouseState(904, 504, 0, ButtonState.Pressed, ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released));

            editor.Update(new GameTime());

            mouse.SetValue(null, new MouseState());
            // The paste list is cleared so that other tests do not paste this enemy.
            Game1.pasteEnemies.Clear();
            // At zoom 2 the view spans 640x360 world pixels around (1000, 1000).
            Assert.Equal(1000 - 320 + 904 / 2, Game1.CurrentLevel.Enemies[0].Position.X);
            Assert.Equal(1000 - 180 + 504 / 2, Game1.CurrentLevel.Enemies[0].Position.Z);
        }

        [Fact]
        public void ZoomedObjectEditorSnapshotMovesThePlayerToTheWorldPointUnderTheMouse()
        {
            Game1.Camera = new Camera2D();
            Game1.player = new Player();
            Game1.selectedIndexes.Clear();
            ObjectsEditor editor = new ObjectsEditor { debugging = true, debugCameraTarget = new Vector2(1000, 600), debugZoom = 2f };
            mouse.SetValue(null, new MouseState(1040, 560, 0, ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released));
            Input.pkbs = new KeyboardState();
            // T newly down makes the objects editor move the player to the world point under the
            // mouse.
            Input.kbs = new KeyboardState(Keys.T);

            editor.Update(new GameTime());
            Input.kbs = new KeyboardState();
            mouse.SetValue(null, new MouseState());

            // At zoom 2 the view spans 640x360 world units around (1000, 600), so the screen
            // point (1040, 560) is the world point (1200, 700).
            Assert.Equal(1200, Game1.player.Position.X);
            Assert.Equal(700, Game1.player.Position.Z);
        }
    }
}
