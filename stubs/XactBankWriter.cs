// Stand-in for the XACT project's built sound banks (missing art, and the content builder cannot make XACT banks):
// writes silent placeholder .xgs/.xwb/.xsb files that hold every cue name the game plays and its three categories
// (music cues loop without end, the others play their wave once).
using System;
using System.IO;
using System.Text;

namespace BlossomTales2
{
    public static class XactBankWriter
    {
        public const string EngineFile = "Content/Audio/Sounds.xgs";
        public const string WaveBankFile = "Content/Audio/Wave Bank.xwb";
        public const string SoundBankFile = "Content/Audio/Sound Bank.xsb";

        /// <summary>
        /// Category order of the .xgs; each sound entry points at one of these by index.
        /// </summary>
        public static readonly string[] Categories = { "Music", "SFX", "Menu" };

        static readonly string[] MusicCues =
        {
            "BT2_Boss_Main", "BT2_Boss_Mini", "BT2_Boss_Minotaur", "BT2_Cave", "BT2_FairyCave", "BT2_Festival", "BT2_Graveyard",
            "BT2_Inn", "BT2_MiniGame", "BT2_MinotaurTheme", "BT2_OW_Labryinth", "BT2_OW_Overworld", "BT2_PirateCamp", "BT2_Tavern", "BT2_Title"
        };

        static readonly string[] MenuCues = { "confirm", "menu_deselect", "menu_select", "menu_switch" };

        static readonly string[] SfxCues =
        {
            "bombExplode", "bombExplode_2", "bow_Draw", "bow_shoot", "charge_up", "charge_up_2", "charge_up_3", "charge_up_6", "chestFall",
            "chestOpen", "coin", "damage_14", "death", "ding", "ding_2", "ding_3", "ding_4", "ding_5", "doorShut", "doorShut_2",
            "foot_grass", "foot_snow", "foot_snow_7", "foot_snow_8", "footstep", "footstep_2", "grassCut", "heart", "hop", "hop_10",
            "hop_11", "hop_2", "hop_4", "hop_5", "hop_6", "hop_7", "hop_8", "hop_9", "land", "newWeapon", "pickUp", "pillarDown",
            "pillarUp", "poof", "pressurePlate", "pressurePlate_2", "pressurePlate_3", "roundHouse", "roundHouse_charged", "slash",
            "slash_10", "slash_11", "slash_3", "slash_5", "slash_6", "throw", "throw_4", "throw_5", "unlock", "unlock_2", "unlock_3",
            "unlock_4",
            "blank000", "blank001", "blank002", "blank003", "blank004", "blank005", "blank006", "blank007", "blank008", "blank009",
            "blank010", "blank012", "blank013", "blank014", "blank015", "blank016", "blank017", "blank018", "blank019", "blank021",
            "blank022", "blank023", "blank026", "blank027", "blank028", "blank029", "blank030", "blank031", "blank032", "blank033",
            "blank034", "blank035", "blank036", "blank037", "blank038", "blank039", "blank040", "blank044", "blank045", "blank046",
            "blank047", "blank049", "blank050", "blank051", "blank052", "blank053", "blank054", "blank056", "blank057", "blank058",
            "blank059", "blank060", "blank061", "blank062", "blank064", "blank065", "blank071", "blank072", "blank074", "blank075",
            "blank078", "blank082", "blank083", "blank086", "blank088", "blank090", "blank091", "blank093", "blank094", "blank096",
            "blank098", "blank101", "blank102", "blank103", "blank104", "blank106", "blank107", "blank108", "blank109", "blank110",
            "blank111", "blank112", "blank113", "blank114", "blank116", "blank117", "blank118", "blank119", "blank120", "blank122",
            "blank123", "blank124", "blank126", "blank127", "blank128", "blank129", "blank130", "blank132", "blank134", "blank135",
            "blank136", "blank137", "blank140", "blank142", "blank143", "blank144", "blank145", "blank146", "blank147", "blank148",
            "blank149", "blank150", "blank151", "blank152", "blank153", "blank154", "blank155", "blank156", "blank157", "blank158",
            "blank159", "blank160", "blank161", "blank162", "blank163", "blank164", "blank165", "blank166", "blank167", "blank168",
            "blank169", "blank170", "blank171", "blank172", "blank173", "blank174", "blank175", "blank176", "blank177", "blank178",
            "blank179", "blank180", "blank181", "blank182", "blank184", "blank185", "blank186", "blank187", "blank188", "blank189",
            "blank190", "blank193", "blank194", "blank195", "blank198", "blank199", "blank200", "blank201", "blank202", "blank203",
            "blank204"
        };

        const string BankName = "Wave Bank";
        const int SampleRate = 22050;
        const int WaveBytes = SampleRate * 2; // 1 s of silent 16-bit mono PCM

        /// <summary>
        /// Writes the three bank files next to the program (where AudioEngine looks for relative
        /// paths) unless they are all there already (a sound bank left by an older writer, with
        /// other sounds, is written anew).
        /// </summary>
        public static void WriteIfMissing()
        {
            string dir = AppContext.BaseDirectory;
            byte[] soundBank = SoundBankBytes();
            if (File.Exists(Path.Combine(dir, EngineFile)) && File.Exists(Path.Combine(dir, WaveBankFile)) && File.Exists(Path.Combine(dir, SoundBankFile))
                && File.ReadAllBytes(Path.Combine(dir, SoundBankFile)).AsSpan().SequenceEqual(soundBank))
                return;
            Directory.CreateDirectory(Path.Combine(dir, "Content/Audio"));
            File.WriteAllBytes(Path.Combine(dir, EngineFile), EngineBytes());
            File.WriteAllBytes(Path.Combine(dir, WaveBankFile), WaveBankBytes());
            File.WriteAllBytes(Path.Combine(dir, SoundBankFile), soundBank);
        }

        static byte[] EngineBytes()
        {
            string[] variables = { "Distance", "OrientationAngle" }; // set by PlayCue with a listener and emitter
            int categoriesAt = 77;
            int variablesAt = categoriesAt + 10 * Categories.Length;
            int categoryNamesAt = variablesAt + 13 * variables.Length;
            int variableNamesAt = categoryNamesAt;
            foreach (string c in Categories)
                variableNamesAt += Encoding.UTF8.GetByteCount(c) + 1;

            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            w.Write(0x46534758u); // "XGSF"
            w.Write((ushort)46);
            w.Write((ushort)42);
            w.Write((ushort)0);
            w.Write(0L);
            w.Write((byte)1);
            w.Write((ushort)Categories.Length);
            w.Write((ushort)variables.Length);
            w.Write((ushort)0);
            w.Write((ushort)0);
            w.Write((ushort)0); // RPC curves
            w.Write((ushort)0); // DSP presets
            w.Write((ushort)0); // DSP parameters
            w.Write(categoriesAt);
            w.Write(variablesAt);
            for (int i = 0; i < 4; i++)
                w.Write(-1);
            w.Write(categoryNamesAt);
            w.Write(variableNamesAt);
            w.Write(-1);
            w.Write(-1);
            w.Write(-1);
            foreach (string c in Categories)
            {
                w.Write((byte)255); // unlimited instances
                w.Write((ushort)0);
                w.Write((ushort)0);
                w.Write((byte)0);
                w.Write((ushort)0xFFFF);
                w.Write((byte)180); // about 0 dB
                w.Write((byte)2);
            }
            w.Write((byte)0x0D); // public, cue-instance
            w.Write(0f);
            w.Write(0f);
            w.Write(float.MaxValue);
            w.Write((byte)0x0D);
            w.Write(0f);
            w.Write(-180f);
            w.Write(180f);
            foreach (string c in Categories)
                WriteName(w, c);
            foreach (string v in variables)
                WriteName(w, v);
            return ms.ToArray();
        }

        static byte[] WaveBankBytes()
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            w.Write(Encoding.ASCII.GetBytes("WBND"));
            w.Write(46);
            w.Write(44);
            w.Write(52); // bank data
            w.Write(96);
            w.Write(148); // entry metadata
            w.Write(24);
            w.Write(0);
            w.Write(0);
            w.Write(0);
            w.Write(0);
            w.Write(172); // wave data
            w.Write(WaveBytes);

            w.Write(0); // flags
            // The bank holds one entry, the second of silent PCM that every sound plays, whereas a
            // wave bank built from the XACT project holds the project's own recorded waves.
            w.Write(1); // entries
            WritePadded(w, BankName);
            w.Write(24);
            w.Write(0);
            w.Write(4);
            w.Write(0);
            w.Write(0L);

            w.Write((uint)(SampleRate << 4));
            w.Write(0u | 1u << 2 | (uint)SampleRate << 5 | 2u << 23 | 1u << 31); // PCM, mono, 16-bit
            w.Write(0);
            w.Write(WaveBytes);
            w.Write(0);
            w.Write(0);
            w.Write(new byte[WaveBytes]);
            return ms.ToArray();
        }

        static byte[] SoundBankBytes()
        {
            string[] cues = new string[MusicCues.Length + SfxCues.Length + MenuCues.Length];
            MusicCues.CopyTo(cues, 0);
            SfxCues.CopyTo(cues, MusicCues.Length);
            MenuCues.CopyTo(cues, MusicCues.Length + SfxCues.Length);

            int nameLength = 0;
            foreach (string c in cues)
                nameLength += Encoding.UTF8.GetByteCount(c) + 1;
            int bankNamesAt = 138;
            int soundsAt = bankNamesAt + 64;
            // The music sound (19 bytes) is followed by its clip's one event (17 bytes), then by
            // the simple SFX and Menu sounds (12 bytes each).
            int musicEventsAt = soundsAt + 19;
            int simpleSoundsAt = musicEventsAt + 17;
            int cuesAt = simpleSoundsAt + 12 * (Categories.Length - 1);
            int cueNamesAt = cuesAt + 5 * cues.Length;

            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            w.Write(0x4B424453u); // "SDBK"
            w.Write((ushort)46);
            w.Write((ushort)43);
            w.Write((ushort)0);
            w.Write(0L);
            w.Write((byte)1);
            w.Write((ushort)cues.Length); // simple cues
            w.Write((ushort)0); // complex cues
            w.Write((ushort)0);
            w.Write((ushort)cues.Length);
            w.Write((byte)1); // wave banks
            w.Write((ushort)Categories.Length); // sounds
            w.Write((ushort)nameLength);
            w.Write((ushort)0);
            w.Write(cuesAt);
            w.Write(-1);
            w.Write(cueNamesAt);
            w.Write(-1);
            w.Write(-1);
            w.Write(-1);
            w.Write(bankNamesAt);
            w.Write(-1);
            w.Write(-1);
            w.Write(soundsAt);
            WritePadded(w, "Sound Bank");

            WritePadded(w, BankName);
            // One silent sound per category, all playing wave 0. Music loops as XACT music does:
            // a complex sound (flags 1) with one clip whose play-wave event (type 1, at time 0)
            // has loop count 255, which MonoGame plays as an endless loop.
            w.Write((byte)1);
            w.Write((ushort)0);
            w.Write((byte)180);
            w.Write((short)0);
            w.Write((byte)0);
            w.Write((ushort)19);
            w.Write((byte)1); // clips
            w.Write((byte)180); // clip volume
            w.Write(musicEventsAt);
            w.Write((ushort)0); // no filter
            w.Write((ushort)0);
            w.Write((byte)1); // events
            w.Write(1u); // play wave, time stamp 0
            w.Write((ushort)0); // random offset
            w.Write((byte)0);
            w.Write((byte)0);
            w.Write((ushort)0); // track
            w.Write((byte)0); // wave bank
            w.Write((byte)255); // loop count: infinite
            w.Write((ushort)0);
            w.Write((ushort)0);
            for (int i = 1; i < Categories.Length; i++)
            {
                w.Write((byte)0);
                w.Write((ushort)i);
                w.Write((byte)180);
                w.Write((short)0);
                w.Write((byte)0);
                w.Write((ushort)12);
                w.Write((ushort)0);
                w.Write((byte)0);
            }
            for (int i = 0; i < cues.Length; i++)
            {
                int category = i < MusicCues.Length ? 0 : i < MusicCues.Length + SfxCues.Length ? 1 : 2;
                w.Write((byte)0);
                // Every cue of a category points at that category's one shared sound, so all cues
                // of a category play the same silence, unlike built banks, where each cue has its
                // own sound.
                w.Write(category == 0 ? soundsAt : simpleSoundsAt + 12 * (category - 1));
            }
            foreach (string c in cues)
                WriteName(w, c);
            return ms.ToArray();
        }

        static void WriteName(BinaryWriter w, string name)
        {
            w.Write(Encoding.UTF8.GetBytes(name));
            w.Write((byte)0);
        }

        static void WritePadded(BinaryWriter w, string name)
        {
            byte[] bytes = new byte[64];
            Encoding.UTF8.GetBytes(name, 0, name.Length, bytes, 0);
            w.Write(bytes);
        }
    }
}
