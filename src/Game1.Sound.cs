#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
#endregion

namespace BlossomTales2
{
    /// <summary>
    /// XACT sound: one engine, wave bank and sound bank, the three volume categories and the
    /// background music switch. The states fade FadeMusicVol in their Update; the methods here only
    /// set the fade fields and start or stop cues.
    /// </summary>
    public partial class Game1
    {
        public static AudioEngine audioEngine;
        public static WaveBank waveBank;
        public static SoundBank soundBank;
        static AudioListener soundListener = new AudioListener();
        static AudioEmitter soundEmitter = new AudioEmitter();

        public static bool PLAY_SFX = true;
        public static Cue CurrentMusic;
        public static AudioCategory MusicCategory, SfxCategory, MenuCategory;
        // Player settings in percent (0..100).
        public static int MASTER_MusicVolume = 100;
        public static int MASTER_SFXVolume = 100;

        // FadeMusicVol is the 0..1 factor on the music volume. While FadeMusicOut is set it falls by
        // FadeMusic_Velocity each frame and at 0 FadeMusicSong starts; otherwise it rises (or sinks)
        // toward FadeMusic_MaxVol.
        public static bool FadeMusicOut;
        public static string FadeMusicSong = "stop";
        public static float FadeMusicVol;
        public static float FadeMusic_Velocity = 0.04f;
        public static float FadeMusic_MaxVol = 1f;

        /// <summary>
        /// Loads the banks and the categories and applies the saved volumes. Called from
        /// LoadContent, after the settings are read.
        /// </summary>
        public static void LoadSound()
        {
            XactBankWriter.WriteIfMissing();
            audioEngine = new AudioEngine(XactBankWriter.EngineFile);
            waveBank = new WaveBank(audioEngine, XactBankWriter.WaveBankFile);
            soundBank = new SoundBank(audioEngine, XactBankWriter.SoundBankFile);
            MusicCategory = audioEngine.GetCategory("Music");
            SfxCategory = audioEngine.GetCategory("SFX");
            MenuCategory = audioEngine.GetCategory("Menu");
            MusicCategory.SetVolume(MASTER_MusicVolume / 100f * FadeMusicVol);
            SfxCategory.SetVolume(MASTER_SFXVolume / 100f);
            MenuCategory.SetVolume(MASTER_SFXVolume / 100f);
        }

        /// <summary>
        /// Once per frame: lets the engine release finished sounds.
        /// </summary>
        public static void UpdateSound()
        {
            audioEngine.Update();
        }

        public static void playSoundCue(string name)
        {
            if (PLAY_SFX)
                soundBank.PlayCue(name);
        }

        /// <summary>
        /// Plays the cue as heard from the camera centre. Positions are world X (across), Y
        /// (height), Z (down the screen).
        /// </summary>
        public static void playSoundCue(string name, Vector3 position)
        {
            if (PLAY_SFX)
            {
                soundListener.Position = new Vector3(Camera.Center.X, 0, Camera.Center.Y);
                soundEmitter.Position = position;
                soundBank.PlayCue(name, soundListener, soundEmitter);
            }
        }

        /// <summary>
        /// For the equipable items, whose Position is the ground point (X, Z).
        /// </summary>
        public static void playSoundCue(string name, Vector2 position)
        {
            playSoundCue(name, new Vector3(position.X, 0, position.Y));
        }

        /// <summary>
        /// Fades the music out at velocity per frame and then starts song ("stop" leaves silence),
        /// which fades in up to maxVol. Without a song the level's own music comes back. When song
        /// is already playing it keeps playing and only its volume moves to maxVol.
        /// </summary>
        public static void SwitchBGMusic(string song = null, float velocity = 0.04f, float maxVol = 1f)
        {
            if (song == null)
                song = LevelSong();
            FadeMusic_Velocity = velocity;
            FadeMusic_MaxVol = maxVol;
            if (CurrentMusic != null && CurrentMusic.Name == song && CurrentMusic.IsPlaying)
            {
                FadeMusicOut = false;
                return;
            }
            FadeMusicSong = song;
            FadeMusicOut = true;
        }

        /// <summary>
        /// Stops the current music at once and starts song ("stop" starts nothing), its fade-in
        /// beginning at vol.
        /// </summary>
        public static void SwitchBGMusicACTUALLY(string song, float vol)
        {
            FadeMusicOut = false;
            FadeMusicVol = vol;
            MusicCategory.SetVolume(MASTER_MusicVolume / 100f * FadeMusicVol);
            if (CurrentMusic != null)
                CurrentMusic.Stop(AudioStopOptions.Immediate);
            if (song == "stop")
                return;
            CurrentMusic = soundBank.GetCue(song);
            if (PLAY_SFX)
                CurrentMusic.Play();
            Globals.lastPlayingSong = song;
        }

        /// <summary>
        /// The music of the current level: the labyrinth, caves and the tavern have their own,
        /// everything else plays the overworld theme.
        /// </summary>
        static string LevelSong()
        {
            if (CurrentLevel.Zone == Level.Zones.labyrinth)
                return "BT2_OW_Labryinth";
            if (LevelName.ToLower().Contains("cave"))
                return "BT2_Cave";
            if (LevelName.Contains("tavern"))
                return "BT2_Tavern";
            return "BT2_OW_Overworld";
        }
    }
}
