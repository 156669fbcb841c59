/*
 * This test loads the game's sound banks with PLAY_SFX on. Asking SwitchBGMusic for the song
 * already playing keeps the same Cue and starts no fade; asking for another song starts a fade
 * that names the next song. The cue is stopped immediately and sound is switched off at the end.
 */
using Microsoft.Xna.Framework.Audio;
using Xunit;

namespace BlossomTales2.Tests
{
    public class MusicTests
    {
        [Fact]
        public void TheSongAlreadyPlayingIsKeptAndAnotherFadesItOut()
        {
            Game1.PLAY_SFX = true;
            Game1.Globals = new Globaler();
            Game1.LoadSound();
            Game1.SwitchBGMusicACTUALLY("BT2_OW_Overworld", 1f);
            Cue playing = Game1.CurrentMusic;

            Game1.SwitchBGMusic("BT2_OW_Overworld");
            Assert.False(Game1.FadeMusicOut);
            Assert.Same(playing, Game1.CurrentMusic);
            Game1.SwitchBGMusic("BT2_Title");
            Assert.True(Game1.FadeMusicOut);
            Assert.Equal("BT2_Title", Game1.FadeMusicSong);
            Game1.CurrentMusic.Stop(AudioStopOptions.Immediate);
            Game1.PLAY_SFX = false;
        }
    }
}
