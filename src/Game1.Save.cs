#region Using Statements
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using Microsoft.Xna.Framework;
#endregion

namespace BlossomTales2
{
    /// <summary>
    /// Save slots and settings, kept as text files of name=value lines in OSDir. A slot N is
    /// save_file_N.txt (slot summary, game and player state, Globals), save_file_N_b.txt (the perma
    /// lists, one item a line) and save_file_N_c.txt (the player's items and equipment). Lists and
    /// arrays are written as their count and items, separated by tabs.
    /// </summary>
    public partial class Game1
    {
        public static SaveSlotInfo[] SaveSlot = { new SaveSlotInfo(), new SaveSlotInfo(), new SaveSlotInfo() };
        public static int SaveSlotSelected;
        public static string OSDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), typeof(Game1).Namespace) + Path.DirectorySeparatorChar;
        /// <summary>
        /// Set by LoadStuff when the slot's files could not be read back.
        /// </summary>
        public static bool DidntCompleteLoad;
        /// <summary>
        /// Set by the title menu when the run starts from a save rather than as a new game.
        /// </summary>
        public static bool LoadingSave;

        /// <summary>
        /// Files written by SaveStuff and SaveSettings, put on disk by CommitSaveContainer.
        /// </summary>
        static Dictionary<string, string> pendingSaveFiles = new Dictionary<string, string>();

        // The player's state that lasts between levels; Health, MaxHealth, Position and Direction
        // come from Entity. EnteringDoorDirection is the way the hero walks out of the saved door.
        static readonly string[] PlayerSaveFields =
        {
            "Health", "MaxHealth", "Position", "Direction", "EnteringDoorDirection", "Gold", "Keys_Gold", "QuarterHearts", "QuarterCrystals", "EnemiesKilled",
            "SwordLevel", "ShieldLevel", "TomahawkUpgrade", "PotionType", "PotionIndex", "Energy", "MaxEnergy", "WaterCan",
            "KeyPiece1", "KeyPiece2", "KeyPiece3", "CanResurrectState", "ChoseGuitar", "ChosePig", "BowUpgrade", "BombUpgrade",
            "HasFlippers", "HasChargeSword", "HasSwordBeams", "CombatMove_Pound", "CombatMove_Spin", "CombatMove_Roll",
            "CombatMove_Blast", "Count_Honeycombs", "Count_CanyonBones", "Count_CombatScrolls", "Count_MinotaurCoins",
            "Count_TreeSeeds", "Count_Gems", "LastFishName"
        };
        static readonly string[] PlayerInventoryFields = { "Inventory", "Ingredients", "Inventory_NE", "AbilityIndex", "Items_Count" };
        static readonly string[] GameSaveFields = { "Forest_Maze_Attempt", "WaterLevelUp" };
        static readonly string[] GameSettingsFields = { "currentScreenResolution", "IsFullScreen", "MASTER_MusicVolume", "MASTER_SFXVolume", "Language", "StaticCamera" };
        static readonly string[] InputSettingsFields =
        {
            "Right_Key", "Left_Key", "Up_Key", "Down_Key", "A_Key", "B_Key", "C_Key", "D_Key", "Pause_Key", "Map_Key",
            "A_Button", "B_Button", "C_Button", "D_Button", "useEasternLayout", "UsingShake"
        };

        static string SaveFileName(int slot, string suffix)
        {
            return OSDir + "save_file_" + (slot + 1) + suffix + ".txt";
        }

        /// <summary>
        /// Opens the save folder and reads the summary of the three slots for the title menu.
        /// </summary>
        public static void LoadInitialValues()
        {
            Directory.CreateDirectory(OSDir);
            for (int i = 0; i < SaveSlot.Length; i++)
            {
                SaveSlot[i] = new SaveSlotInfo();
                if (File.Exists(SaveFileName(i, "")))
                {
                    ReadMembers(ReadValues(SaveFileName(i, "")), "", SaveSlot[i], SavedFields(typeof(SaveSlotInfo)));
                    SaveSlot[i].exists = true;
                }
            }
        }

        /// <summary>
        /// Saves the game in progress to the selected slot and shows the saving notice.
        /// </summary>
        public static void SaveStuff()
        {
            SaveSlotInfo slot = SaveSlot[SaveSlotSelected];
            slot.exists = true;
            slot.gold = player.Gold.ToString();
            slot.health = player.Health.ToString();
            slot.maxhealth = player.MaxHealth.ToString();
            // Day first: the title menu swaps the first two fields for English.
            slot.lastPlayed = DateTime.Now.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture);
            slot.timePlayed = Globals.TotalTimePlayed_Hours2 + ":" + Globals.TotalTimePlayed_Minutes2.ToString("00") + ":" + Globals.TotalTimePlayed_Seconds2.ToString("00");

            StringBuilder main = new StringBuilder();
            WriteMembers(main, "", slot, SavedFields(typeof(SaveSlotInfo)));
            WriteMembers(main, "Game1.", null, NamedMembers(typeof(Game1), GameSaveFields));
            WriteMembers(main, "player.", player, NamedMembers(player.GetType(), PlayerSaveFields));
            WriteMembers(main, "Globals.", Globals, SavedFields(typeof(Globaler)));

            StringBuilder perma = new StringBuilder();
            WritePermaList(perma, "Perma_Objects", Perma_Objects);
            WritePermaList(perma, "Perma_Enemies", Perma_Enemies);
            WritePermaList(perma, "Perma_MineCarts", Perma_MineCarts);

            StringBuilder inventory = new StringBuilder();
            WriteMembers(inventory, "player.", player, NamedMembers(player.GetType(), PlayerInventoryFields));
            // The equipped items are kept by class name and built anew on loading.
            inventory.Append("player.Ability=").Append(player.Ability.Length);
            foreach (EquipableItem item in player.Ability)
                inventory.Append('\t').Append(item.GetType().Name);
            inventory.Append('\n');

            pendingSaveFiles[SaveFileName(SaveSlotSelected, "")] = main.ToString();
            pendingSaveFiles[SaveFileName(SaveSlotSelected, "_b")] = perma.ToString();
            pendingSaveFiles[SaveFileName(SaveSlotSelected, "_c")] = inventory.ToString();
            CommitSaveContainer();
            ShowSavingAlpha = 2f;
        }

        /// <summary>
        /// Reads the selected slot back into Game1, player, Globals and the perma lists, which the
        /// title menu has just made new. A slot that cannot be read sets DidntCompleteLoad.
        /// </summary>
        public static void LoadStuff()
        {
            try
            {
                Dictionary<string, string> values = ReadValues(SaveFileName(SaveSlotSelected, ""));
                Dictionary<string, string> inventory = ReadValues(SaveFileName(SaveSlotSelected, "_c"));
                ReadMembers(values, "Game1.", null, NamedMembers(typeof(Game1), GameSaveFields));
                ReadMembers(values, "player.", player, NamedMembers(player.GetType(), PlayerSaveFields));
                ReadMembers(values, "Globals.", Globals, SavedFields(typeof(Globaler)));
                ReadMembers(inventory, "player.", player, NamedMembers(player.GetType(), PlayerInventoryFields));
                // Built after the upgrades are back, since E_Bow reads BowUpgrade when made.
                string[] ability = inventory["player.Ability"].Split('\t');
                player.Ability = new EquipableItem[int.Parse(ability[0])];
                for (int i = 0; i < player.Ability.Length; i++)
                    player.Ability[i] = (EquipableItem)Activator.CreateInstance(typeof(Game1).Assembly.GetType(typeof(Game1).Namespace + "." + ability[i + 1]));

                Perma_Objects.Clear();
                Perma_Enemies.Clear();
                Perma_MineCarts.Clear();
                foreach (string line in File.ReadAllLines(SaveFileName(SaveSlotSelected, "_b")))
                {
                    string[] parts = line.Split('\t');
                    PermaListItem item = new PermaListItem(Unescape(parts[1]), Unescape(parts[2]), (Vector3)ReadValue(parts[3], typeof(Vector3)), int.Parse(parts[4]));
                    if (parts[0] == "Perma_Enemies")
                        Perma_Enemies.Add(item);
                    else if (parts[0] == "Perma_MineCarts")
                        Perma_MineCarts.Add(item);
                    else
                        Perma_Objects.Add(item);
                }
            }
            catch (Exception)
            {
                DidntCompleteLoad = true;
            }
        }

        /// <summary>
        /// Called by every Level once it has loaded: the level and the door it was entered by become
        /// the place a loaded save starts from, and the game is saved. The title background, the
        /// intro (which also hosts the load scene), the ending and the credits are not places to
        /// come back to.
        /// </summary>
        public static void SaveLastLevelName()
        {
            if (LevelName == "menuBG.tmx" || LevelName == "intro.tmx" || LevelName == "end.tmx" || LevelName == "credits.tmx")
                return;
            Globals.LastDoorName = LevelName;
            Globals.LastDoorNumber = FadeNewDoorNumber;
            Globals.LastDoorType = FadeNewDoorType;
            Globals.LastDoorSidePos = FadeNewDoorSidePosition;
            SaveStuff();
        }

        /// <summary>
        /// Puts the files written since the last commit on disk.
        /// </summary>
        public static void CommitSaveContainer()
        {
            Directory.CreateDirectory(OSDir);
            foreach (KeyValuePair<string, string> file in pendingSaveFiles)
                File.WriteAllText(file.Key, file.Value);
            pendingSaveFiles.Clear();
        }

        /// <summary>
        /// Saves the player's choices: screen, volumes, language, camera and controls.
        /// </summary>
        public static void SaveSettings()
        {
            StringBuilder settings = new StringBuilder();
            WriteMembers(settings, "Game1.", null, NamedMembers(typeof(Game1), GameSettingsFields));
            WriteMembers(settings, "Input.", null, NamedMembers(typeof(Input), InputSettingsFields));
            pendingSaveFiles[OSDir + "settings.txt"] = settings.ToString();
            CommitSaveContainer();
        }

        /// <summary>
        /// Reads the saved settings, if any, at start; Initialize applies the screen ones and
        /// LoadSound the volumes.
        /// </summary>
        public static void LoadSettings()
        {
            if (File.Exists(OSDir + "settings.txt"))
            {
                Dictionary<string, string> values = ReadValues(OSDir + "settings.txt");
                ReadMembers(values, "Game1.", null, NamedMembers(typeof(Game1), GameSettingsFields));
                ReadMembers(values, "Input.", null, NamedMembers(typeof(Input), InputSettingsFields));
            }
        }

        static void WritePermaList(StringBuilder text, string name, List<PermaListItem> list)
        {
            foreach (PermaListItem item in list)
                text.Append(name).Append('\t').Append(WriteValue(item.LevelName)).Append('\t').Append(WriteValue(item.Name)).Append('\t')
                    .Append(WriteValue(item.Position)).Append('\t').Append(item.State).Append('\n');
        }

        /// <summary>
        /// The public instance fields of a type that WriteValue can write.
        /// </summary>
        static List<MemberInfo> SavedFields(Type type)
        {
            List<MemberInfo> members = new List<MemberInfo>();
            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
                if (CanSave(field.FieldType))
                    members.Add(field);
            return members;
        }

        /// <summary>
        /// Public fields or properties by name, static or not.
        /// </summary>
        static List<MemberInfo> NamedMembers(Type type, string[] names)
        {
            List<MemberInfo> members = new List<MemberInfo>();
            foreach (string name in names)
                members.Add((MemberInfo)type.GetField(name) ?? type.GetProperty(name));
            return members;
        }

        static void WriteMembers(StringBuilder text, string prefix, object target, List<MemberInfo> members)
        {
            foreach (MemberInfo member in members)
            {
                object value = member is FieldInfo ? ((FieldInfo)member).GetValue(target) : ((PropertyInfo)member).GetValue(target);
                if (value != null)
                    text.Append(prefix).Append(member.Name).Append('=').Append(WriteValue(value)).Append('\n');
            }
        }

        /// <summary>
        /// Sets each member found in values; members the file doesn't name keep their value.
        /// </summary>
        static void ReadMembers(Dictionary<string, string> values, string prefix, object target, List<MemberInfo> members)
        {
            foreach (MemberInfo member in members)
            {
                string text;
                if (!values.TryGetValue(prefix + member.Name, out text))
                    continue;
                if (member is FieldInfo)
                    ((FieldInfo)member).SetValue(target, ReadValue(text, ((FieldInfo)member).FieldType));
                else
                    ((PropertyInfo)member).SetValue(target, ReadValue(text, ((PropertyInfo)member).PropertyType));
            }
        }

        static Dictionary<string, string> ReadValues(string path)
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            foreach (string line in File.ReadAllLines(path))
            {
                int split = line.IndexOf('=');
                values[line.Substring(0, split)] = line.Substring(split + 1);
            }
            return values;
        }

        static bool CanSave(Type type)
        {
            if (type.IsArray)
                return CanSave(type.GetElementType());
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                return CanSave(type.GetGenericArguments()[0]);
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(Vector2) || type == typeof(Vector3) || type == typeof(Point) || type == typeof(Color);
        }

        static string WriteValue(object value)
        {
            if (value is string)
                return Escape((string)value);
            if (value is IList)
            {
                StringBuilder text = new StringBuilder(((IList)value).Count.ToString());
                foreach (object item in (IList)value)
                    text.Append('\t').Append(WriteValue(item));
                return text.ToString();
            }
            if (value is Vector3)
            {
                Vector3 v = (Vector3)value;
                return WriteValue(v.X) + " " + WriteValue(v.Y) + " " + WriteValue(v.Z);
            }
            if (value is Vector2)
            {
                Vector2 v = (Vector2)value;
                return WriteValue(v.X) + " " + WriteValue(v.Y);
            }
            if (value is Point)
                return ((Point)value).X + " " + ((Point)value).Y;
            if (value is Color)
                return ((Color)value).PackedValue.ToString();
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        static object ReadValue(string text, Type type)
        {
            if (type == typeof(string))
                return Unescape(text);
            if (type.IsEnum)
                return Enum.Parse(type, text);
            if (type.IsArray || type.IsGenericType)
            {
                string[] parts = text.Split('\t');
                int count = int.Parse(parts[0]);
                Type itemType = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                IList list = type.IsArray ? (IList)Array.CreateInstance(itemType, count) : (IList)Activator.CreateInstance(type);
                for (int i = 0; i < count; i++)
                {
                    if (type.IsArray)
                        list[i] = ReadValue(parts[i + 1], itemType);
                    else
                        list.Add(ReadValue(parts[i + 1], itemType));
                }
                return list;
            }
            if (type == typeof(Vector3) || type == typeof(Vector2) || type == typeof(Point))
            {
                string[] parts = text.Split(' ');
                if (type == typeof(Point))
                    return new Point(int.Parse(parts[0]), int.Parse(parts[1]));
                if (type == typeof(Vector2))
                    return new Vector2(float.Parse(parts[0], CultureInfo.InvariantCulture), float.Parse(parts[1], CultureInfo.InvariantCulture));
                return new Vector3(float.Parse(parts[0], CultureInfo.InvariantCulture), float.Parse(parts[1], CultureInfo.InvariantCulture), float.Parse(parts[2], CultureInfo.InvariantCulture));
            }
            if (type == typeof(Color))
                return new Color(uint.Parse(text));
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Keeps the separators (tab, line breaks) out of written text.
        /// </summary>
        static string Escape(string text)
        {
            return text.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        static string Unescape(string text)
        {
            StringBuilder result = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '\\' && i + 1 < text.Length)
                {
                    i++;
                    result.Append(text[i] == 't' ? '\t' : text[i] == 'n' ? '\n' : text[i] == 'r' ? '\r' : text[i]);
                }
                else
                    result.Append(text[i]);
            }
            return result.ToString();
        }
    }
}
