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
        /// ToggleEditor is private, found by name; renaming it makes this null and the tests fail
        /// at run time.
        /// </summary>
        static readonly MethodInfo toggleEditor = typeof(Game1).GetMethod("ToggleEditor", BindingFlags.NonPublic | BindingFlags.Static);

        /// <summary>
        /// One frame with key newly down, as Game1.Update hands each editor's key to ToggleEditor;
        /// returns whether the editor is on.
        /// </summary>
        static bool Press(Keys key, bool debugging)
        {
            Input.pkbs = new KeyboardState();
            Input.kbs = new KeyboardState(key);
            object[] args = { key, debugging, Vector2.Zero, Vector2.Zero };
            toggleEditor.Invoke(null, args);
            Input.kbs = new KeyboardState();
            // Invoke copies the by-ref flag back into args, so args[1] holds the editor's new
            // state.
            return (bool)args[1];
        }

        [Fact]
        public void SwitchingFromOneEditorToAnotherLeavesNothingSelected()
        {
            Game1.Camera = new Camera2D();
            // Built without its constructor, so IsPaused starts false.
            Game1.Pauser = (PauseScreen)RuntimeHelpers.GetUninitializedObject(typeof(PauseScreen));
            ObjectTypes.cursorTarget = (LevelObject)RuntimeHelpers.GetUninitializedObject(typeof(LevelObject));
            EnemyTypes.cursorTarget = (Enemy)RuntimeHelpers.GetUninitializedObject(typeof(Enemy));
            LightTypes.cursorTarget = (Light)RuntimeHelpers.GetUninitializedObject(typeof(Light));
            AnimationsTypes.cursorTarget = (AnimTile)RuntimeHelpers.GetUninitializedObject(typeof(AnimTile));

            bool lights = Press(Keys.F2, false);
            Game1.selectedIndexes.Add(0); // a light right-clicked
            Game1.subSelectedIndex = 0;
            // A second F2 turns the lights editor off again.
            lights = Press(Keys.F2, lights);
            bool animations = Press(Keys.F1, false);

            Assert.False(lights);
            Assert.True(animations);
            Assert.Empty(Game1.selectedIndexes);
            Assert.Equal(-1, Game1.subSelectedIndex);
            Game1.Pauser.IsPaused = true; // the controls page's F1 starts rebinding instead
            Assert.False(Press(Keys.F1, false));
            // These are static; clear them so other tests start without them.
            Game1.Pauser = null;
            ObjectTypes.cursorTarget = null;
            EnemyTypes.cursorTarget = null;
            LightTypes.cursorTarget = null;
            AnimationsTypes.cursorTarget = null;
        }
    }
}
