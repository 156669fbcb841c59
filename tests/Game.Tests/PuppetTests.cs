using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Xunit;

namespace BlossomTales2.Tests
{
    public class PuppetTests
    {
        // Hands back no texture, so a puppet can be made without a GraphicsDevice; these tests
        // never draw.
        private class NoTextures : ContentManager
        {
            public NoTextures() : base(new GameServiceContainer()) { }
            public override T Load<T>(string assetName) { return default(T); }
        }

        private static Puppet MakePuppet(string name, Vector3 position)
        {
            Game1.content = new NoTextures();
            return new Puppet(name, position);
        }

        private static void Run(Puppet puppet, float seconds)
        {
            TimeSpan step = TimeSpan.FromSeconds(1 / 60.0);
            for (int i = 0; i < (int)(seconds * 60); i++)
                puppet.Update(new GameTime(TimeSpan.Zero, step));
        }

        // As in CS_Intro: the scene goes on when the sequence ends, not on a timer.
        [Fact]
        public void PlaySequenceEndsAndRunsCompletionOnce()
        {
            Puppet grandpa = MakePuppet("grandpa", new Vector3(796, 0, 332));
            int calls = 0;
            grandpa.play("wakeUp", "stickAway", "eyebrowRaise");
            grandpa.completion = () => calls++;

            Run(grandpa, 0.2f);
            Assert.Equal(0, calls);
            Run(grandpa, 5f);
            Assert.Equal(1, calls);
            Assert.Null(grandpa.completion);
        }

        // The tournament crowd hops at random, so a puppet can be picked again mid-hop; it must
        // still come back down to where it stood.
        [Fact]
        public void HopStartedDuringAHopLandsOnTheStartHeight()
        {
            Puppet npc = MakePuppet("npc3", new Vector3(400, 0, 300));
            npc.jump(8, 0.2f, false, false, false);
            Run(npc, 0.1f);
            Assert.True(npc.myY > 4);
            npc.littleJump(8, 0.2f);
            Run(npc, 1f);
            Assert.Equal(0f, npc.myY, 3);
            Assert.Equal(new Vector3(400, 0, 300), npc.getPosition());
        }
    }
}
