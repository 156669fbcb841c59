/*
 * Once trollHunterState exceeds 1, hides the level's NPC_2 with IDNumber 72 and adds a hunter and
 * a troll puppet shown in roast animations, each with collision and its own dialog. At lower
 * states Init changes nothing.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace BlossomTales2
{
    public class CS_TrollHunter : CutScene
    {
        Puppet hunter;
        Puppet troll;

        public CS_TrollHunter()
        {
            Init();
        }

        public override void Init()
        {
            if (Game1.Globals.trollHunterState > 1)
            {
                foreach (LevelObject l in Game1.CurrentLevel.LevelObjects)
                {
                    if (l is NPC_2)
                    {
                        if (l.IDNumber == 72)
                        {
                            l.Alive = false;
                        }
                    }
                }

                hunter = new Puppet("npc73", new Vector3(680, 0, 520));
                troll = new Puppet("npc74", new Vector3(528, 0, 520));

                // Both puppets get a 12 by 6 Size with collide on, and DialogNum 145 and 146 give
                // them separate dialog entries.
                hunter.Size = new Vector2(12, 6);
                troll.Size = new Vector2(12, 6);

                hunter.collide = true;
                troll.collide = true;

                hunter.isNPC = true;
                hunter.DialogNum = 145;

                troll.isNPC = true;
                troll.DialogNum = 146;

                puppets.Add(hunter);
                puppets.Add(troll);

                hunter.play("hunterRoast", "none", "none");
                troll.play("trollRoast", "none", "none");
            }
        }
    }
}
