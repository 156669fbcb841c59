/*
 * Shows a sleeping mermaid with three looping Z puppets drifting off her, and plays her wake-up
 * and exit when wakeUp is called. The puppets are built only if Globals.sleepyMermaidState was 0
 * when the scene was constructed. wakeUp sets the state to 1, so later loads create nothing. After
 * she wakes, a one-second timer shows her lines, jumpOut leaps her into the water with a splash,
 * and vanish hides her with a second splash.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class CS_SleepyMermaid : CutScene
    {
        #region fields
        Puppet mermaid;
        Puppet Z;
        Puppet Zz;
        Puppet Zzz;
        #endregion

        #region constructor
        public CS_SleepyMermaid()
            : base()
        {
            Init();
        }
        #endregion

        #region methods

        #region init
        public override void Init()
        {
            // Any other state leaves mermaid and the Z puppets null, so wakeUp, jumpOut and vanish
            // depend on this branch having run.
            if (Game1.Globals.sleepyMermaidState == 0)
            {
                mermaid = new Puppet("mermaid", new Vector3(1984, 0, 1948));
                mermaid.Zdepth += 16;
                mermaid.play("sleep");
                puppets.Add(mermaid);
                puppetList.Add(mermaid);
                mermaid.isNPC = true;
                mermaid.DialogNum = 162;
                mermaid.collide = true;
                mermaid.Size = new Vector2(32, 16);

                Z = new Puppet("Z", new Vector3(1968, 0, 1900));
                Zz = new Puppet("Z", new Vector3(1968, 0, 1900));
                Zzz = new Puppet("Z", new Vector3(1968, 0, 1900));
                // All three start at the same point with scale 0, so none shows until its tween
                // begins.
                Z.Scale = 0;
                Zz.Scale = 0;
                Zzz.Scale = 0;
                puppetList.Add(Z);
                puppetList.Add(Zz);
                puppetList.Add(Zzz);
                puppets.Add(Z);
                puppets.Add(Zz);
                puppets.Add(Zzz);
                // Each tween moves a Z 120 on X and 100 on myY, grows it to scale 10 and fades it
                // to alpha 0 over 4 seconds, repeating without end. Delays of 0, 1.3 and 2.6
                // seconds space the three about a third of a cycle apart (4 / 3 ≈ 1.33). All
                // targets come from Z's start, which the other two share.
                tweener.Tween(Z, new { myX = Z.myX + 120, myY = Z.myY + 100, Scale = 10f, Alpha = 0 }, 4, 0).Repeat(-1);
                tweener.Tween(Zz, new { myX = Z.myX + 120, myY = Z.myY + 100, Scale = 10f, Alpha = 0 }, 4, 1.3f).Repeat(-1);
                tweener.Tween(Zzz, new { myX = Z.myX + 120, myY = Z.myY + 100, Scale = 10f, Alpha = 0 }, 4, 2.6f).Repeat(-1);
            }
        }
        #endregion

        public void wakeUp()
        {
            Game1.Globals.sleepyMermaidState = 1;
            // The endless Z tweens are ended before the Zs are removed and before the timer below
            // is added.
            tweener.CancelAndComplete();
            Z.Alive = false;
            Zz.Alive = false;
            Zzz.Alive = false;
            mermaid.play("awake");
            mermaid.jump(32, .3f);
            mermaid.bounce(4.2f, .2f, 1);
            tweener.Timer(1, 0).OnComplete(() =>
            {
                Game1.Dialoger.AddLine("Mermaid Marigold: Seriously? Thanks for waking me up; I am so late!");
                Game1.Dialoger.AddLine("Mermaid Marigold: I snuck away from home to meet my human boyfriend. I'm fish paste if dad finds out that I'm gone!");
                Game1.Dialoger.AddLine("Mermaid Marigold: I can't stay to chat!", jumpOut);
            });
        }
        public void jumpOut()
        {
            mermaid.play("jump");
            mermaid.jump(40, 1 / 2f, false);
            // The move to (1792, 1980) takes half a second, the same as the jump, so she lands in
            // the water as the arc ends.
            tweener.Tween(mermaid, new { myX = 1792, myZ = 1980 }, 1 / 2f, 0).OnComplete(() => {
                mermaid.play("water");
                for (int i = 0; i < 50; i++)
                {
                    // Next(1, 3) returns 1 or 2, so each splash square is 1 or 2 units wide.
                    int size = Game1.RandomNumber.Next(1, 3);
                    Game1.Particles.Add(new P_WaterSquare(mermaid.getPosition(), Game1.GetRandomVelocity(5, 10, 5, 10), new Vector3(size, 0, size), Color.LightBlue));
                }
                Game1.playSoundCue("blank057");
                Game1.Dialoger.AddLine("Mermaid Marigold: Toodles!!!", vanish);
            });
        }
        public void vanish()
        {
            // The same 50-particle splash as jumpOut, played again as she hides.
            mermaid.play("hide");
            Game1.playSoundCue("blank057");
            for (int i = 0; i < 50; i++)
            {
                int size = Game1.RandomNumber.Next(1, 3);
                Game1.Particles.Add(new P_WaterSquare(mermaid.getPosition(), Game1.GetRandomVelocity(5, 10, 5, 10), new Vector3(size, 0, size), Color.LightBlue));
            }
        }

        #region update
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }
        #endregion


        #region goPlayer
        public void goPlayer()
        {
            focusCam = false;
            Game1.player.RemovePlayerControls = false;
            Game1.player.ClearPlayer();
            Game1.player.Direction = 3;
        }
        #endregion
        #endregion
    }
}
