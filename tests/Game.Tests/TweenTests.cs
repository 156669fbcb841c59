/*
 * Checks the Tweener: the bounce curve a LevelObject runs on Scale, repeat rounds with their begin
 * and complete callbacks, and CancelAndComplete jumping tweens to their final values. Time moves
 * only through Update with explicit seconds.
 */
using System;
using Xunit;

namespace BlossomTales2.Tests
{
    public class TweenTests
    {
        private class Gauge
        {
            /// <summary>
            /// Level starts at 2 and Glow at 0; these are the start values the CancelAndComplete
            /// tweens move from.
            /// </summary>
            public int Level = 2;
            public float Glow;
        }

        [Fact]
        public void Bounce_GrowsToScaleToThenReturnsToFour()
        {
            LevelObject o = new LevelObject();
            o.bounce(5f, 0.5f, 1);

            // Halfway up the rise: 4.5 after 0.25 of the 0.5 seconds, 5 at 0.5 seconds, then 4
            // again after the 0.5-second return.
            o.tweener.Update(0.25f);
            Assert.Equal(4.5f, o.Scale, 3);
            o.tweener.Update(0.25f);
            Assert.Equal(5f, o.Scale);
            o.tweener.Update(0.5f);
            Assert.Equal(4f, o.Scale);

            // The bounce is over: the tweener no longer drives Scale.
            o.Scale = 7f;
            o.tweener.Update(1f);
            Assert.Equal(7f, o.Scale);
        }

        [Fact]
        public void RepeatedTimer_BeginsEveryRoundAndCompletesOnceAfterTheLast()
        {
            Tweener tweener = new Tweener();
            int begins = 0, completes = 0;
            // Repeat(2) makes three one-second rounds; OnBegin runs at each round and OnComplete
            // only after the last.
            tweener.Timer(1f).Repeat(2).OnBegin(() => begins++).OnComplete(() => completes++);

            tweener.Update(1f);
            tweener.Update(1f);
            Assert.Equal(0, completes);
            tweener.Update(1f);
            tweener.Update(1f);

            Assert.Equal(3, begins);
            Assert.Equal(1, completes);
        }

        [Fact]
        public void CancelAndComplete_LandsOnFinalValuesAndRunsCompletions()
        {
            Tweener tweener = new Tweener();
            Gauge g = new Gauge();
            int completes = 0;
            tweener.Tween(g, new { Level = 10 }, 1f, 0.5f).OnComplete(() => completes++);
            tweener.Tween(g, new { Glow = 1f }, 1f).Reflect().Repeat(1).OnComplete(() => completes++);
            // At 0.25 seconds the first tween is still inside its 0.5-second delay.
            tweener.Update(0.25f);

            tweener.CancelAndComplete();

            // The delayed tween jumps to its end; the reflecting one to where its last round ends.
            Assert.Equal(10, g.Level);
            // Reflect with Repeat(1) goes there and back, so Glow ends on its start value of 0.
            Assert.Equal(0f, g.Glow);
            Assert.Equal(2, completes);
        }
    }
}
