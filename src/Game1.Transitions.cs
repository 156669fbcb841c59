using System;
using System.Text.RegularExpressions;
using System.Xml;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    /// <summary>
    /// What Game1 does during play with the values the rest of the code sets: the fade between
    /// levels, walking in from a door, the level's cut-scene, game over and the way back to the
    /// title.
    /// </summary>
    public partial class Game1
    {
        static int deathTimer;

        static void UpdatePlay(GameTime gameTime)
        {
            if (BackToMainMenu)
            {
                BackToMainMenu = false;
                FadeOut = false;
                FadeAlpha = 0;
                GameOver = false;
                Instance.ChangeGameState(GameState_Menu.GetInstance(Instance));
                return;
            }
            int ms = gameTime.ElapsedGameTime.Milliseconds;
            // The fade runs 0..255 for the colour fades; the rectangle wipe counts in pixels up
            // to TransRectDistance. Like the menu's fade the step is half the frame time, capped.
            int full = TransitionType == Transitions.Rectangle ? Math.Max(TransRectDistance, 1) : 255;
            int step = Math.Max(1, Math.Min(ms / 2, 10) * full / 255);
            if (FadeOut)
            {
                FadeAlpha += step;
                if (FadeAlpha >= full)
                {
                    FadeAlpha = full;
                    FadeOut = false;
                    ChangeLevel();
                }
            }
            else if (FadeAlpha > 0)
            {
                FadeAlpha -= step;
                if (FadeAlpha < 0)
                    FadeAlpha = 0;
            }
            // Door entries and CantLeaveBox walk the hero EnteringDoorAmount pixels in
            // EnteringDoorDirection (1 up, 2 right, 3 down, 4 left) without control.
            if (player.EnteringDoor && player.EnteringDoorAmount > 0 && !FadeOut)
            {
                int move = Math.Min(player.EnteringDoorAmount, 3);
                Vector2 dir = DirectionVector(player.EnteringDoorDirection);
                player.Position += new Vector3(dir.X * move, 0, dir.Y * move);
                player.EnteringDoorAmount -= move;
                if (player.EnteringDoorAmount <= 0)
                {
                    player.EnteringDoor = false;
                    player.ClearPlayer();
                }
            }
            UpdateDeath(ms);
        }

        /// <summary>
        /// A step of one along direction 1 (up), 2 (right), 3 (down) or 4 (left), as X and Z.
        /// </summary>
        internal static Vector2 DirectionVector(int direction)
        {
            switch (direction)
            {
                case 1: return new Vector2(0, -1);
                case 2: return new Vector2(1, 0);
                case 4: return new Vector2(-1, 0);
                default: return new Vector2(0, 1);
            }
        }

        /// <summary>
        /// A hero at no health dies: the game-over screen comes up, then either the resurrection
        /// flower brings the hero back or the game fades out and restarts at the last door.
        /// </summary>
        static void UpdateDeath(int ms)
        {
            if (!GameOver)
            {
                if (player.Health < 1 && !player.Died)
                {
                    GameOver = true;
                    GameOver_Alpha = 0;
                    GameOverCamPosition = new Vector2(player.Position.X, player.Position.Z);
                    player.ClearPlayer();
                    player.CurrentAnimation = Player.Animations.Die;
                    player.Frame = 0;
                    deathTimer = 0;
                    playSoundCue("death");
                }
                return;
            }
            if (player.DeathRegening)
            {
                // Ressurection sets Timer to -3000; the hero stands up again when it reaches 0.
                player.Timer += ms;
                if (player.Timer >= 0)
                {
                    player.DeathRegening = false;
                    player.Health = player.MaxHealth;
                    player.ClearPlayer();
                    GameOver = false;
                    GameOver_Alpha = 0;
                }
                return;
            }
            deathTimer += ms;
            if (deathTimer > 2000 && !player.Died && !FadeOut)
            {
                if (player.CanResurrectState == 2)
                    player.Ressurection();
                else
                {
                    TransitionType = Transitions.FadeBlack;
                    player.GameOverReset();
                }
            }
        }

        /// <summary>
        /// Loads FadeNewLevelName once a fade-out is complete, places the hero at the door it
        /// names and starts the level's cut-scene.
        /// </summary>
        static void ChangeLevel()
        {
            Particles.Clear();
            Projectiles.Clear();
            LOPuppets.Clear();
            CutSceneController = null;
            camOverrider.doit = false;
            // A scene that hid and froze the hero (CS_LoadCutscene) leaves that to the level
            // change; the new level's own scene may freeze the hero again.
            player.StopUpdating = false;
            player.StopDrawing = false;
            // The restart after death heals before the new level saves.
            if (player.Died)
            {
                player.Died = false;
                player.Health = player.MaxHealth;
                player.ClearPlayer();
                GameOver = false;
                GameOver_Alpha = 0;
                Gui.HideHud = false;
            }
            // The map screen's state, kept before the new level saves: the hero's spot when he
            // leaves an overworld cell, the cell an "overworld-XxY" level is, the levels and
            // cells found, and the map whose section list names the level (else 0, overworld).
            if (Regex.IsMatch(LevelName, @"^overworld-\d+x\d+"))
            {
                Globals.PlayerLastDoorX = (int)player.Position.X;
                Globals.PlayerLastDoorY = (int)player.Position.Z;
            }
            Match cell = Regex.Match(FadeNewLevelName, @"^overworld-(\d+)x(\d+)");
            if (cell.Success)
            {
                Globals.OW_Current_X = int.Parse(cell.Groups[1].Value);
                Globals.OW_Current_Y = int.Parse(cell.Groups[2].Value);
                if (!Globals.FoundOW.Contains(new Point(Globals.OW_Current_X, Globals.OW_Current_Y)))
                    Globals.FoundOW.Add(new Point(Globals.OW_Current_X, Globals.OW_Current_Y));
            }
            if (!Globals.FoundLevels.Contains(FadeNewLevelName))
                Globals.FoundLevels.Add(FadeNewLevelName);
            for (int map = 4; map >= 0; map--)
            {
                Mapper.AssignMap(map);
                if (map == 0 || Mapper.Map_Sections.Exists(s => s.Name == FadeNewLevelName))
                    break;
            }
            CurrentLevel = new Level(FadeNewLevelName);
            // Levels named as houses are indoors. Pipes and pipe switches make a water level,
            // whose flood is laid out anew on its own tiles (hasSwitchedWater).
            insideHouse = LevelName.ToLower().Contains("house");
            IsWaterLevel = CurrentLevel.LevelObjects.Exists(o => o is SwitchPipe || o is WaterPipe);
            hasSwitchedWater = false;
            foreach (LevelObject o in CurrentLevel.LevelObjects)
            {
                if (o is Door && o.IDNumber == FadeNewDoorNumber)
                {
                    // Sides 1 and 3 run along X, so the side position is an X offset; sides 2
                    // and 4 run along Z. The hero starts on the door and walks out of it.
                    Vector3 centre = o.Position + new Vector3(o.Size.X * 2, 0, o.Size.Z * 2);
                    if ((int)o.Velocity.X == 1 || (int)o.Velocity.X == 3)
                        player.Position = new Vector3(o.Position.X + MathHelper.Clamp(FadeNewDoorSidePosition, 20, o.Size.X * 4 - 20), 0, centre.Z);
                    else
                        player.Position = new Vector3(centre.X, 0, o.Position.Z + MathHelper.Clamp(FadeNewDoorSidePosition, 8, o.Size.Z * 4 - 8));
                    player.EnteringDoor = true;
                    player.EnteringDoorAmount = 64;
                    player.Direction = player.EnteringDoorDirection;
                }
            }
            // A balloon trip (the pause screen's travel map, door -7) lands on the level's stand;
            // the hero stays hidden, as CallBalloon left him, until he hops out.
            LevelObject stand = CurrentLevel.LevelObjects.Find(o => o is BalloonStand);
            if (FadeNewDoorNumber == -7 && stand != null)
            {
                player.StopUpdating = true;
                player.StopDrawing = true;
                ((BalloonStand)stand).GetOffBalloon();
            }
            Camera.Snap(new Vector2(player.Position.X, player.Position.Z), 1f);
            // The rectangle wipe opens again around the hero in the new level, measured as Door
            // measures it from the camera (which keeps half a view inside the level).
            if (TransitionType == Transitions.Rectangle)
            {
                TransRectPosition = new Point((int)player.Position.X, (int)player.Position.Z);
                int camX = Math.Min(Math.Max(TransRectPosition.X, ScreenWidth / 2), CurrentLevel.Width * 64 - ScreenWidth / 2);
                int camY = Math.Min(Math.Max(TransRectPosition.Y, ScreenHeight / 2), CurrentLevel.Height * 64 - ScreenHeight / 2);
                TransRectDistance = Math.Max(ScreenWidth / 2 + Math.Abs(TransRectPosition.X - camX), ScreenHeight / 2 + Math.Abs(TransRectPosition.Y - camY));
                FadeAlpha = TransRectDistance;
            }
            // The level's own music; a level's cut-scene may switch to its own song.
            SwitchBGMusic();
            StartLevelCutScene();
        }

        /// <summary>
        /// A map names its cut-scene in the map property "CutScene", and a scene for another part
        /// of the quest in "CutScene2", "CutScene3" ...; resuming a save plays CS_LoadCutscene on
        /// the map it starts from instead.
        /// </summary>
        static void StartLevelCutScene()
        {
            string name = null;
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load("Maps/" + CurrentLevel.Name);
            Func<XmlNode, Globaler.MainGameObjective> objective = node => (Globaler.MainGameObjective)Enum.Parse(typeof(Globaler.MainGameObjective), node.Attributes["value"].Value);
            // Each scene plays from the objective in its From property (e.g. "CutScene2From") until
            // the one in its Until property, the objective it leads to, for a scene that does not
            // check the quest itself. The first scene whose range holds the quest plays.
            for (int i = 1; name == null; i++)
            {
                string key = i == 1 ? "CutScene" : "CutScene" + i;
                XmlNode scene = doc.SelectSingleNode("/map/properties/property[@name='" + key + "']");
                if (scene == null)
                    break;
                XmlNode from = doc.SelectSingleNode("/map/properties/property[@name='" + key + "From']");
                XmlNode until = doc.SelectSingleNode("/map/properties/property[@name='" + key + "Until']");
                if ((from == null || Globals.MainQuestObjective >= objective(from)) && (until == null || Globals.MainQuestObjective < objective(until)))
                    name = scene.Attributes["value"].Value;
            }
            if (LoadingSave)
            {
                LoadingSave = false;
                name = "CS_LoadCutscene";
            }
            if (name != null)
                CutSceneController = (CutScene)Activator.CreateInstance(Type.GetType("BlossomTales2." + name));
        }
    }
}
