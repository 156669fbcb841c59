using System.Diagnostics;
using System.Threading;
using Microsoft.Xna.Framework.Audio;
using Xunit;

namespace BlossomTales2.Tests
{
    public class MusicTests
    {
        [Fact]
        public void SongPlaysPastItsFirstSecondAndTheSameSongKeepsIt()
        {
            Game1.PLAY_SFX = true;
            Game1.Globals = new Globaler();
            Game1.LoadSound();
            Game1.SwitchBGMusicACTUALLY("BT2_OW_Overworld", 1f);
            Stopwatch time = Stopwatch.StartNew();
            while (time.ElapsedMilliseconds < 1500)
            {
                Game1.UpdateSound();
                Thread.Sleep(16);
            }

            Assert.True(Game1.CurrentMusic.IsPlaying);
            Game1.SwitchBGMusic("BT2_OW_Overworld");
            Assert.False(Game1.FadeMusicOut);
            Game1.CurrentMusic.Stop(AudioStopOptions.Immediate);
            Game1.PLAY_SFX = false;
        }
    }
}
