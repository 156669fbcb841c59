/*
 * Plays the same blacksmith hand-off as CS_Blacksmith, without the dings or the bow reward.
 * switchNPC hides each NPC_2, places the blacksmith puppet there and runs it to (480, 312).
 * startWork then shows the build animation for six seconds before a closing line.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
    public class CS_Blossomdale : CutScene
    {
        Puppet blacksmith;
        Puppet bowBuild;

        public CS_Blossomdale()
        {
            Init();
        }

        public override void Init()
        {
            blacksmith = new Puppet("npc21", new Vector3(-100, 0, -100));
            bowBuild = new Puppet("bowBuild", new Vector3(-100, 0, -100));

            blacksmith.play("idleDown", "none", "none");

            puppets.Add(blacksmith);
            puppetList.Add(blacksmith);

            puppets.Add(bowBuild);
            puppetList.Add(bowBuild);
        }

        public void switchNPC()
        {
            foreach (LevelObject LO in Game1.CurrentLevel.LevelObjects)
            {
                if (LO is NPC_2)
                {
                    LO.Alive = false;

                    blacksmith.setPosition(LO.Position);

                    // The running direction depends on which side of X = Width * 32 the NPC stood.
                    if (LO.Position.X > Game1.CurrentLevel.Width * 32)
                    {
                        blacksmith.play("runLeft", "none", "none");
                    }
                    else
                    {
                        blacksmith.play("runRight", "none", "none");
                    }

                    // The two-second tween ends in startWork, which keeps the whole sequence to
                    // one callback chain.
                    tweener.Tween(blacksmith, new
                    {
                        myX = 480,
                        myZ = 312
                    }, 2, 0).OnComplete(startWork);
                }
            }
        }

        public void startWork()
        {
            blacksmith.play("blacksmithWork", "none", "none");

            bowBuild.play("build", "none", "none");
            bowBuild.setPosition(new Vector3(480, 0, 320));

            bowBuild.Zdepth += 32;
            // 32 + 16 = 48 is added for the work and the same amount is removed when the timer
            // fires, which restores the puppet's depth; the bow sprite keeps its raised depth.
            blacksmith.Zdepth += 32 + 16;

            tweener.Timer(6, 0).OnComplete(delegate 
            {
                blacksmith.play("idleDown", "none", "none");
                blacksmith.Zdepth -= 32 + 16;
                Game1.Dialoger.AddLine("Blacksmith: I'm finished!");
            });

        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }
    }
}
