/*
 * Game1 builds the shared game objects, runs one GameState at a time and keeps most cross-cutting
 * state in public static fields that other code reads and writes through the class. The
 * constructor sets only the back buffer. Initialize loads settings, swaps in its own content
 * manager and creates the hub objects. BeginRun applies the saved window mode. LoadContent loads
 * fonts, sprite sheets, render targets and effects, then enters the menu. Each Update reads input,
 * sound and achievements, runs the play-only checks and editors when the state is
 * GameState_Playing, and then hands the frame to the current state, which also does all drawing
 * after Draw clears the screen.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Cameras;
#endregion

namespace BlossomTales2
{
    /// <summary>
    /// The program's hub: holds the shared game objects every file reads through Game1 and runs
    /// the current GameState. Helpers, saving and sound live in the other Game1.*.cs partial files.
    /// </summary>
    public partial class Game1 : Game
    {
        public enum Languages { English, French, Spanish, German, Portuguese, Japanese }
        public enum Transitions { FadeBlack, FadeWhite, Rectangle }

        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        /// <summary>
        /// The screen that Update and Draw forward to. ChangeGameState sets it and runs its
        /// LoadContent and Reset each time, even when the same state is entered again.
        /// </summary>
        GameState currentState;

        // Screen and view
        public static int ScreenWidth = 1280;
        public static int ScreenHeight = 720;
        public static int CameraWidth = 1280;
        public static int CameraHeight = 720;
        public static int TileSize = 32;
        public static Vector2 AdditionalSCALE = Vector2.One;
        public static Vector2 ResolutionCenter = Vector2.Zero;
        /// <summary>
        /// currentScreenResolution indexes this array, and BeginRun passes it to ChangeResolution.
        /// Entry 0, 1280x720, matches the ScreenWidth and ScreenHeight defaults.
        /// </summary>
        public static Point[] screenResolutions = { new Point(1280, 720), new Point(1366, 768), new Point(1600, 900), new Point(1920, 1080), new Point(2560, 1440) };
        public static int currentScreenResolution;
        public static bool IsFullScreen;
        public static bool ForcedFullscreen;
        public static Rectangle CamRect;
        public static Rectangle CamRect0;
        public static Color BGColor = Color.Black;
        public static float BAD_Z = 0.9f;
        /// <summary>
        /// A per-frame movement multiplier, where 1 is normal speed; Player scales velocity and
        /// gravity by it, so 0.5 would halve each step. The slow-time potion sets TimeDeltaTimer to
        /// 30000 ms.
        /// </summary>
        public static float TimeDelta = 1f;
        public static int TimeDeltaTimer;
        public static int OneSecondTimer;
        public static int TileTimer;
        public static int drawfps, updatefps;
        public static string VersionNum = "1.0";
        public static bool DEMO_MODE;
        public static bool DisableExit;
        public static bool ExitTheGame;
        public static bool BackToMainMenu;
        public static bool TryToPlugBackIn;
        public static bool SteamOverlayShowing;
        // -1 while no screenshot is being taken; 3 leaves actors and their lights out of a frame.
        public static int TakingScreensTimer = -1;

        // Content
        public static ContentManager content;
        public static SpriteFont font0b, fontPS12, fontPS18, theFont;
        public static Texture2D square, masterTileset, tileset1, tileset2, npcsheet, playersprite, dungeonMaps, ta_anims, ta_en_1, ta_objs;
        public static bool USE_TAOS = false;
        public static Dictionary<string, Point> TextureOffsets = new Dictionary<string, Point>();
        public static Dictionary<string, Point> TextureOffsets_Enemies = new Dictionary<string, Point>();
        /// <summary>
        /// LoadContent creates all five at a fixed 1280x720, whatever resolution is chosen.
        /// </summary>
        public static RenderTarget2D mainTarget, lightsTarget, finalTarget, satTarget, mapTarget;
        public static Effect lightingEffect, saturationEffect;
        public static float BandWfloat;

        // Hub objects
        public static Globaler Globals;
        public static Player player;
        public static Level CurrentLevel;
        public static string LevelName = "";
        public static GUI Gui;
        public static Dialoguer Dialoger;
        public static Narratorer Narrator;
        public static Camera2D Camera;
        public static CameraOverride camOverrider = new CameraOverride();
        public static CameraController CamController;
        public static FadeController fadeController;
        public static Map Mapper;
        public static PauseScreen Pauser;
        public static AlchemyStation Alchemyer;
        public static TradePopup TradingPopup;
        public static TelescopeSky Telescoper;
        public static SoundControl SControl, SControl2;
        public static Achievements_Steam Achievementer;
        public static ControllerShake ControllerShaker;
        public static GameOverFlower rflower;
        public static CutScene CutSceneController;
        public static bool shouldReloadCutSceneController;
        public static List<Puppet> LOPuppets = new List<Puppet>();
        public static List<Particle> Particles = new List<Particle>();
        public static List<Projectile> Projectiles = new List<Projectile>();
        public static List<PermaListItem> Perma_Enemies = new List<PermaListItem>();
        public static List<PermaListItem> Perma_Objects = new List<PermaListItem>();
        public static List<PermaListItem> Perma_MineCarts = new List<PermaListItem>();

        // Editors
        public static bool EDITING_MODE;
        public static AnimationsEditor animEditor;
        public static EnemyEditor enemyEditor;
        public static LightEditor lightEditor;
        public static ObjectsEditor objectEditor;
        /// <summary>
        /// All four editors share this one selection. ToggleEditor empties it and sets
        /// subSelectedIndex to -1 on every switch, so no selection carries from one editor into
        /// another.
        /// </summary>
        public static List<int> selectedIndexes = new List<int>();
        public static int subSelectedIndex;
        public static List<AnimTile> pasteAnimTiles = new List<AnimTile>();
        public static List<Enemy> pasteEnemies = new List<Enemy>();
        public static List<Light> pasteLights = new List<Light>();
        public static List<LevelObject> pasteObjects = new List<LevelObject>();
        public static Vector2 debugTarget;
        public static int SHOWCOLL;
        public static int STORYMODE_debugview;

        // Play state
        public static Languages Language = Languages.English;
        public static bool StaticCamera;
        public static bool BossCamOverride;
        public static Vector2 GameOverCamPosition;
        public static bool GameOver;
        public static float GameOver_Alpha;
        public static bool IsWaterLevel, WaterLevelUp, hasSwitchedWater, insideHouse;
        public static float WaterLevelAlpha;
        public static int Dark_Level;
        public static float Darkness_Alpha;
        public static bool killInteractButtons;
        public static bool Show_HUD = true;
        public static bool ShowTab;
        public static int Show_Beams = 1, Show_Birds = 1, Show_Butterflies = 1, Show_Clouds = 1, Show_Fog = 1, Show_Overlay = 1, Show_Rain = 1;
        public static int ControllerButtonRow;
        public static string Forest_Maze_Attempt = "";
        public static int HalfMusicCauseSecret;

        // Transitions
        public static bool FadeOut;
        /// <summary>
        /// 255 is fully opaque. ChangeGameState sets it together with FadeOut when play starts, so
        /// the first playing frame is black.
        /// </summary>
        public static int FadeAlpha;
        public static Transitions TransitionType = Transitions.FadeBlack;
        public static Point TransRectPosition;
        public static int TransRectDistance;
        public static string FadeNewLevelName = "", FadeNewLevelName_B = "";
        public static int FadeNewDoorNumber, FadeNewDoorNumber_B, FadeNewDoorType, FadeNewDoorType_B, FadeNewDoorSidePosition, FadeNewDoorSidePosition_B;

        // Saving spinner (set by the save methods)
        public static float ShowSavingAlpha;
        public static int ShowSavingFrame, ShowSavingTimer;

        /// <summary>
        /// The back buffer starts at the static defaults, because LoadSettings has not yet run; the
        /// saved resolution and fullscreen setting are applied later, in BeginRun.
        /// </summary>
        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = ScreenWidth;
            graphics.PreferredBackBufferHeight = ScreenHeight;
            Content.RootDirectory = "Content";
        }

        /// <summary>
        /// Null until Initialize runs; Initialize sets it first, before any hub object is
        /// constructed.
        /// </summary>
        public static Game1 Instance;

        /// <summary>
        /// The hub objects are created before base.Initialize, which in XNA/MonoGame calls
        /// LoadContent. LoadInitialValues and the menu state therefore find all of them already
        /// built.
        /// </summary>
        protected override void Initialize()
        {
            Instance = this;
            LoadSettings();
            // All of the loads in LoadContent go through this manager, with the same service
            // provider and "Content" root, rather than through the Game's own Content property.
            content = new PlaceholderContentManager(Services, Content.RootDirectory);
            Camera = new Camera2D();
            Globals = new Globaler();
            player = new Player();
            Gui = new GUI();
            Dialoger = new Dialoguer();
            Narrator = new Narratorer();
            CamController = new CameraController();
            fadeController = new FadeController();
            Mapper = new Map();
            Pauser = new PauseScreen();
            Alchemyer = new AlchemyStation();
            TradingPopup = new TradePopup();
            Telescoper = new TelescopeSky();
            SControl = new SoundControl();
            SControl2 = new SoundControl();
            Achievementer = new Achievements_Steam();
            ControllerShaker = new ControllerShake();
            rflower = new GameOverFlower(Vector3.Zero);
            animEditor = new AnimationsEditor();
            enemyEditor = new EnemyEditor();
            lightEditor = new LightEditor();
            objectEditor = new ObjectsEditor();
            base.Initialize();
        }

        /// <summary>
        /// The saved window size and fullscreen setting take effect once the window runs.
        /// </summary>
        protected override void BeginRun()
        {
            if (IsFullScreen)
            {
                // SwitchFullscreen is called with the flag reset to false, so it starts from the
                // windowed state. The other branch applies the saved windowed size instead.
                IsFullScreen = false;
                SwitchFullscreen();
            }
            else
                ChangeResolution(currentScreenResolution);
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            font0b = content.Load<SpriteFont>("Fonts/font0b");
            fontPS12 = content.Load<SpriteFont>("Fonts/fontPS12");
            fontPS18 = content.Load<SpriteFont>("Fonts/fontPS18");
            theFont = content.Load<SpriteFont>("Fonts/theFont");
            square = content.Load<Texture2D>("Sprites/square");
            masterTileset = content.Load<Texture2D>("Sprites/masterTileset");
            tileset1 = content.Load<Texture2D>("Sprites/tileset1");
            tileset2 = content.Load<Texture2D>("Sprites/tileset2");
            npcsheet = content.Load<Texture2D>("Sprites/npcsheet");
            playersprite = content.Load<Texture2D>("Sprites/playersprite");
            dungeonMaps = content.Load<Texture2D>("Sprites/dungeonMaps");
            ta_anims = content.Load<Texture2D>("Sprites/ta_anims");
            ta_en_1 = content.Load<Texture2D>("Sprites/ta_en_1");
            ta_objs = content.Load<Texture2D>("Sprites/ta_objs");
            // Fixed size, independent of ScreenWidth, ScreenHeight and the chosen resolution.
            mainTarget = new RenderTarget2D(GraphicsDevice, 1280, 720);
            lightsTarget = new RenderTarget2D(GraphicsDevice, 1280, 720);
            satTarget = new RenderTarget2D(GraphicsDevice, 1280, 720);
            finalTarget = new RenderTarget2D(GraphicsDevice, 1280, 720);
            mapTarget = new RenderTarget2D(GraphicsDevice, 1280, 720);
            // Both effects are built in code from the graphics device by EffectWriter rather than
            // loaded through the content manager.
            lightingEffect = EffectWriter.Lighting(GraphicsDevice);
            saturationEffect = EffectWriter.Saturation(GraphicsDevice);
            LoadSound();
            // The menu is entered last, after sound and initial values are in place, because its
            // LoadContent and Reset run at once inside ChangeGameState.
            LoadInitialValues();
            ChangeGameState(GameState_Menu.GetInstance(this));
        }

        /// <summary>
        /// Leaves the current screen and enters the given one, from its Reset.
        /// </summary>
        public void ChangeGameState(GameState state)
        {
            currentState = state;
            // Play starts black and loads FadeNewLevelName, which the menu has set.
            if (state is GameState_Playing)
            {
                // Only entry into play is prepared this way; the menu and other states keep
                // whatever fade values are already set.
                FadeOut = true;
                FadeAlpha = 255;
                TransitionType = Transitions.FadeBlack;
            }
            // LoadContent always runs before Reset, and both run on every change of state.
            currentState.LoadContent();
            currentState.Reset();
        }

        protected override void Update(GameTime gameTime)
        {
            // Frames per second from the last update's length, with the divisor held at 0.001 s or
            // more so a zero-length frame cannot divide by zero. For example, 0.0167 s gives 60,
            // and 0 s gives 1000.
            updatefps = (int)Math.Round(1 / Math.Max(gameTime.ElapsedGameTime.TotalSeconds, 0.001));
            Input.Update();
            UpdateSound();
            Achievementer.Update();
            // Exit is only requested here. The rest of this Update, including the state's own
            // Update, still runs this frame.
            if (ExitTheGame)
                Exit();
            // The play-only steps run before currentState.Update, so the state already sees this
            // frame's EDITING_MODE and editor changes.
            if (currentState is GameState_Playing)
            {
                // A pad in use that comes unplugged has paused the game (Input); the settings
                // page then asks for it back until the notice is dismissed.
                if (Input.UsingController && !Input.gps.IsConnected && !TryToPlugBackIn)
                {
                    // The flag lets the settings page be forced open only once per unplug, not
                    // again on every following frame while the pad stays disconnected.
                    TryToPlugBackIn = true;
                    Pauser.OnlySettings = true;
                    Pauser.menuSettings.sureBool = true;
                }
                if (Input.KeyPressed(Keys.Tab))
                    ShowTab = !ShowTab;
                // Each key toggles its own editor independently, so two or more editors can be on
                // at the same time.
                ToggleEditor(Keys.F3, ref objectEditor.debugging, ref objectEditor.debugCameraTarget, ref objectEditor.originalCameraPosition);
                ToggleEditor(Keys.F4, ref enemyEditor.debugging, ref enemyEditor.debugCameraTarget, ref enemyEditor.originalCameraPosition);
                ToggleEditor(Keys.F2, ref lightEditor.debugging, ref lightEditor.debugCameraTarget, ref lightEditor.originalCameraPosition);
                ToggleEditor(Keys.F1, ref animEditor.debugging, ref animEditor.debugCameraTarget, ref animEditor.originalCameraPosition);
                // Recomputed every frame from the four editor flags, so it clears as soon as the
                // last editor is switched off.
                EDITING_MODE = objectEditor.debugging || enemyEditor.debugging || lightEditor.debugging || animEditor.debugging;
                if (EDITING_MODE)
                {
                    // Whenever any editor is on, all four Update calls run, not only the one that
                    // was switched on.
                    objectEditor.Update(gameTime);
                    enemyEditor.Update(gameTime);
                    lightEditor.Update(gameTime);
                    animEditor.Update(gameTime);
                }
                // Play keeps updating under the editors; editing mode does not skip it.
                UpdatePlay(gameTime);
            }
            currentState.Update(gameTime);
            base.Update(gameTime);
        }

        /// <summary>
        /// F1 to F4 switch one in-game editor on, as the editors' header names them, and the same key
        /// switches it off again; not while paused, where the controls page uses F1 and F4. An editor
        /// starts with its camera where the game's is, each editor's cursor on its first type and
        /// nothing selected, since all editors share the selection.
        /// </summary>
        static void ToggleEditor(Keys key, ref bool debugging, ref Vector2 cameraTarget, ref Vector2 originalCameraPosition)
        {
            if (!Input.KeyPressed(key) || Pauser.IsPaused)
                return;
            // Both camera vectors take the game camera's centre on switching on and on switching
            // off, so an editor always opens where the game view currently is.
            debugging = !debugging;
            selectedIndexes.Clear();
            subSelectedIndex = -1;
            cameraTarget = originalCameraPosition = Camera.Center;
            // Each cursor is filled from the first entry of its type list only while it is null,
            // so an earlier choice survives later toggles. Each of these lists needs at least one
            // entry.
            if (ObjectTypes.cursorTarget == null) ObjectTypes.cursorTarget = ObjectTypes.ReturnTile(ObjectTypes.objecttypes[0]);
            if (EnemyTypes.cursorTarget == null) EnemyTypes.cursorTarget = EnemyTypes.ReturnEnemy(EnemyTypes.objecttypes[0]);
            if (LightTypes.cursorTarget == null) LightTypes.cursorTarget = LightTypes.ReturnTile(LightTypes.lighttypes[0]);
            if (AnimationsTypes.cursorTarget == null) AnimationsTypes.cursorTarget = AnimationsTypes.ReturnTile(AnimationsTypes.animatedtiles[0][0]);
        }

        /// <summary>
        /// On the way out the unlocks Steam has not yet recorded are pushed, then Steam is shut down.
        /// </summary>
        protected override void OnExiting(object sender, ExitingEventArgs args)
        {
            // Pending unlocks are checked before Close, so they are pushed while Steam is still
            // open.
            Achievementer.CheckAchievementActivation();
            Achievementer.Close();
            base.OnExiting(sender, args);
        }

        protected override void Draw(GameTime gameTime)
        {
            // The same frame-rate formula as updatefps, measured for draw calls.
            drawfps = (int)Math.Round(1 / Math.Max(gameTime.ElapsedGameTime.TotalSeconds, 0.001));
            GraphicsDevice.Clear(BGColor);
            // LoadContent has already entered the menu state before the first Draw, so
            // currentState is set by the time this runs.
            currentState.Draw(spriteBatch);
            base.Draw(gameTime);
        }
    }
}
