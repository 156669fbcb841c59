/*
 * Plays the short scene where the pirate boss steps out, warns Lily off and retreats. The boss
 * puppet is built in Init but is only added to the scene in goPirate, after initScene has locked
 * the player and panned the camera. Each step then starts the next through a tween, timer,
 * dialogue or camera callback, ending in goPlayer, which restores control.
 */
using Microsoft.Xna.Framework;

namespace BlossomTales2
{
    public class CS_MorklaMiniBoss : CutScene
    {
        Puppet boss;

        public CS_MorklaMiniBoss()
            : base()
        {
            Init();
        }

        public override void Init()
        {
            boss = new Puppet("pirateBoss", new Vector3(768+4, 0, 200));
        }

        public void initScene()
        {
            Game1.player.Direction = 1;
            Game1.player.RemovePlayerControls = true;
            focusCameraOnTarget(new Vector2(768, 368), 1.5f, goPirate);
        }
        public void goPirate()
        {
            puppets.Add(boss);
            puppetList.Add(boss);
            boss.play("run", "none", "none");
            boss.Scale = 2f;
            boss.Alpha = 0;
            // Over 0.5 the boss grows from scale 2 to 4 and fades in. A separate 1.5 tween walks
            // it to myZ 364 and then opens the dialogue.
            tweener.Tween(boss, new { Scale = 4, Alpha = 1 }, 0.5f, 0);

            tweener.Tween(boss, new { myZ = 364 }, 1.5f, 0).OnComplete(pirateDialog);
        }

        public void goPlayer()
        {
            focusCam = false;
            Game1.player.RemovePlayerControls = false;
        }
        public void pirateDialog()
        {
            boss.play("idle", "none", "none");
            boss.bounce(4.2f, 0.2f, 1);

            Game1.Dialoger.AddLine("One-Hook Willy: Oi! What's this?! A lil' girlie waltzin' about me humble new abode?",pB1);
        }
        public void pB1()
        {
            boss.jump(32, 0.3f, true, false, false);
            Game1.Dialoger.AddLine("One-Hook Willy: This here tortie shell be claimed by One-Hook Willy! Turn back now lest ye wanna become chopped chum!",goInDoor);
        }

        public void goInDoor()
        {
            tweener.Timer(0.4f, 0).OnComplete(() =>
                {
                    boss.play("run", "none", "none");
                    // The retreat mirrors the entrance: the boss shrinks back to scale 2 and alpha
                    // 0 while moving to myZ 180.
                    tweener.Tween(boss, new { Scale = 2, Alpha = 0 }, 0.3f, 0.95f);
                    tweener.Tween(boss, new { myZ = 180 }, 1.25f, 0).OnComplete(focusOnPlayer);
                });
        }
        public void focusOnPlayer()
        {
            focusCameraOnTarget(Game1.player.PositionV2(), 1, lilyTalk);
        }
        public void lilyTalk()
        {
            Game1.Dialoger.AddLine("Lily: ...", goPlayer);
        }
    }
}
