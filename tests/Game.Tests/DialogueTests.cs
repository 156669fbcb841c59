/*
 * These tests run dialogue, cut scene and translation code without a GraphicsDevice or content
 * files. They use a font built only from glyph sizes, a content manager whose Load returns
 * default, and a Level created without its constructor, with just the fields the scenes read
 * filled in. Keys are fed through Input.kbs, with Input.pkbs left empty so a press counts as new.
 * The tests then call Update or trigger lines, and assert on Dialoger and Narrator lines and on
 * Globaler state.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace BlossomTales2.Tests
{
    public class DialogueTests
    {
        // A font with no texture: measuring text needs only the glyph sizes, so no GraphicsDevice.
        internal static SpriteFont MeasureOnlyFont()
        {
            List<char> chars = new List<char>();
            List<Rectangle> glyphs = new List<Rectangle>();
            List<Vector3> kerning = new List<Vector3>();
            // The characters ' ' through '~' are each 8 by 16. The kerning vector (0, 8, 0) means
            // no side bearings and an advance of 8, so "Sword" measures 40 by 16.
            for (char c = ' '; c <= '~'; c++)
            {
                chars.Add(c);
                glyphs.Add(new Rectangle(0, 0, 8, 16));
                kerning.Add(new Vector3(0, 8, 0));
            }
            // The texture is null and the line spacing is 16. Any character outside the range
            // falls back to '?'.
            return new SpriteFont(null, glyphs, glyphs, chars, 16, 0, kerning, '?');
        }

        [Fact]
        public void RunLine_QueuesTheScriptLinesOfTheIdOnTheDialoguer()
        {
            Game1.fontPS12 = MeasureOnlyFont();
            Game1.fontPS18 = Game1.fontPS12;
            Game1.Globals = new Globaler();
            Game1.Dialoger = new Dialoguer();
            // A line already on screen, so the script line waits in the queue behind it.
            Game1.Dialoger.DLines.Add(new DialogueLine("Lily", "...", "", null));

            DialogLibrary.RunLine(11);

            // The earlier line stays at index 0 and the script line is appended at index 1.
            Assert.Equal(2, Game1.Dialoger.DLines.Count);
            Assert.Equal("[line 11]", Game1.Dialoger.DLines[1].line);
        }

        // No textures, no sound and an empty 20 by 20 level with a hero, so a scene can be built
        // without a GraphicsDevice or a map file.
        internal class NoTextures : ContentManager
        {
            public NoTextures() : base(new GameServiceContainer()) { }
            /// <summary>
            /// Every asset load returns default(T), which is null for reference types such as
            /// Texture2D.
            /// </summary>
            public override T Load<T>(string assetName) { return default(T); }
        }

        private static void EmptySceneWorld()
        {
            Game1.content = new NoTextures();
            Game1.USE_TAOS = false;
            Game1.PLAY_SFX = false;
            Game1.fontPS12 = MeasureOnlyFont();
            Game1.fontPS18 = Game1.fontPS12;
            Game1.Globals = new Globaler();
            Game1.Dialoger = new Dialoguer();
            Game1.Narrator = new Narratorer();
            // GetUninitializedObject skips the Level constructor, so every field is null or zero
            // until it is set below. The collision grid is all zeros, meaning nothing is solid.
            Level level = (Level)RuntimeHelpers.GetUninitializedObject(typeof(Level));
            level.Width = 20;
            level.Height = 20;
            level.LevelObjects = new List<LevelObject>();
            level.Enemies = new List<Enemy>();
            level.Grid_Collision = new int[20, 20];
            level.Coll_Anims = new List<Rectangle>();
            Game1.CurrentLevel = level;
            Game1.player = new Player();
        }

        [Fact]
        public void A_BesideTheTavernBardPuppet_RunsHisSceneTalk()
        {
            EmptySceneWorld();
            Game1.Globals.sleepyManState = 1;
            CS_SleepyTavern tavern = new CS_SleepyTavern();
            Game1.CutSceneController = tavern;
            // Just below the bard (516, 136), facing up.
            Game1.player.Position = new Vector3(516, 0, 180);
            Game1.player.Direction = 1;
            // A is down in kbs but not in pkbs, so the scene sees it as newly pressed this frame.
            Input.kbs = new KeyboardState(Input.A_Key);
            Input.pkbs = new KeyboardState();

            tavern.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(16)));

            Assert.Equal(1, Game1.Globals.BlossomdaleBard_State);
            Assert.Equal("Hi <B>Lily. I'm just taking a break.", Game1.Dialoger.DLines[0].line);
            // A is released so that later tests do not start with it held.
            Input.kbs = new KeyboardState();
        }

        [Fact]
        public void PigOrHorseAnswer_GoesOnWithTheHorseMudLesson()
        {
            EmptySceneWorld();
            CS_HorseMud mud = new CS_HorseMud();
            Game1.CutSceneController = mud;

            // Answer 1 to the pigOrHorse flag is expected to record the pig choice. The 20 frames
            // that follow let the scene reach its next line.
            DialogLibrary.LineTrigger("pigOrHorse", 1);
            for (int i = 0; i < 20; i++)
                mud.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(16)));

            Assert.True(Game1.player.ChosePig);
            Assert.StartsWith("The pig is yours now.", Game1.Dialoger.DLines[0].line);
        }

        // Every draw takes the lowest choice: the prize goes under cup 1 and each of the eight
        // shuffles swaps the outer cups, so cup 1 ends where it started.
        private class LowestDraw : Random
        {
            public override int Next(int minValue, int maxValue) { return minValue; }
        }

        [Fact]
        public void LiftingTheCupWithThePrize_WinsTheCupsGame()
        {
            EmptySceneWorld();
            // TimeDelta 1 and 999 ms frames make the scene's timers run through placement and all
            // eight shuffles within the 30 updates.
            Game1.TimeDelta = 1f;
            Game1.RandomNumber = new LowestDraw();
            CS_CupGame game = new CS_CupGame();
            Game1.CutSceneController = game;
            DialogLibrary.LineTrigger("startCupsGame", 1);
            for (int i = 0; i < 30; i++)
                game.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(999)));
            // An ordinary Random is put back so that later draws are not pinned to their minimum.
            Game1.RandomNumber = new Random();
            // The prize cup is found by its x: column 17 of 64-pixel tiles plus 24, which is 1112.
            LevelObject cup = Game1.CurrentLevel.LevelObjects.Find(o => o is PickUpableGeneric && o.Position.X == 17 * 64 + 24);

            // Just above the cup, facing it: pushing down raises the prompt, then A lifts it.
            Game1.player.Position = new Vector3(cup.Position.X, 0, cup.Position.Z - 38);
            Input.thumbstick_Rotation = -1f;
            Input.pkbs = new KeyboardState();
            // The first update with Down only raises the prompt. The second adds A, still new
            // because pkbs has no keys, and this lifts the cup.
            Input.kbs = new KeyboardState(Keys.Down);
            GameTime frame = new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(101));
            Game1.player.Update(frame);
            Input.kbs = new KeyboardState(Keys.Down, Input.A_Key);
            Game1.player.Update(frame);
            Input.pkbs = Input.kbs = new KeyboardState();
            // With no keys down, four more frames of player and cup updates let the lift finish.
            for (int i = 0; i < 4; i++)
            {
                Game1.player.Update(frame);
                cup.Update(frame);
            }

            Assert.Same(cup, Game1.player.PickedObject);
            Assert.Equal(2, Game1.Globals.CampCups_State);
            Assert.Equal("[line 141]", Game1.Dialoger.DLines[0].line);
            Assert.Equal("cupsGiveGold", Game1.Dialoger.DLines[0].flag);
        }

        [Fact]
        public void Translate_ReturnsTheTableEntryForTheLanguageOrTheTextItself()
        {
            // The language is restored in finally, so a failed assert does not leave German set
            // for other tests.
            Game1.Languages before = Game1.Language;
            Game1.Language = Game1.Languages.German;
            try
            {
                Assert.Equal("Ja", TranslationLibrary.translate("Yes"));
                // A string with no table entry comes back unchanged.
                Assert.Equal("No such line", TranslationLibrary.translate("No such line"));
            }
            finally
            {
                Game1.Language = before;
            }
        }

        // A colour tag whose word runs to the end of the line, with nothing after it.
        [Fact]
        public async Task ColourWordAtTheEndOfTheLine_IsFormattedWithoutHanging()
        {
            EmptySceneWorld();
            // The lines are added on another task so that a hang shows up as the 5-second delay
            // winning WhenAny, instead of blocking the test run.
            Task work = Task.Run(() =>
            {
                Game1.Dialoger.AddLine("Lily: Find the <R>Sword");
                Game1.Narrator.AddLine("Grandpa: She found the <R>Sword", 12);
            });

            Assert.Same(work, await Task.WhenAny(work, Task.Delay(5000)));
            // Both queues drop the speaker prefix "Lily: " or "Grandpa: " and keep the colour tag
            // in the stored text.
            Assert.Equal("Find the <R>Sword", Game1.Dialoger.DLines[0].line);
            Assert.Equal("She found the <R>Sword", Game1.Narrator.DLines[0].line);
        }

        // On a later visit Init makes no bard, so standing in the trigger must not start his scene.
        [Fact]
        public void BardTrigger_AfterTheBardScene_DoesNothing()
        {
            EmptySceneWorld();
            // canyons_enterDungeon is the objective of the later visit.
            Game1.Globals.MainQuestObjective = Globaler.MainGameObjective.canyons_enterDungeon;
            CS_CanyonBard scene = new CS_CanyonBard();
            Game1.player.Position = new Vector3(992, 0, 1760);

            // 200 frames give the trigger ample time to fire, if it were going to.
            for (int i = 0; i < 200; i++)
                scene.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(16)));

            // Controls stay with the player, which shows that no scene took them.
            Assert.False(Game1.player.RemovePlayerControls);
        }
    }
}
