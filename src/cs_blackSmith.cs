/*
 * Scripts the blacksmith forging the bow. Two puppets wait off-screen at (-100, 0, -100) until
 * sayGetStarted queues a line whose callback, switchNPC, swaps the level's NPC_2 for the
 * blacksmith puppet. The puppet runs to (480, 312), and startWork plays the work and build
 * animations with timed dings. After six seconds a closing line calls giveBow, which hands over
 * the bow and puts a fresh NPC_2 back in the level.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;


namespace BlossomTales2
{
    public class CS_Blacksmith : CutScene
    {
        private Puppet blacksmith;
        private Puppet bowBuild;

        public CS_Blacksmith()
        {
            this.Init();
        }

        public override void Init()
        {
            this.blacksmith = new Puppet("npc21", new Microsoft.Xna.Framework.Vector3(-100f, 0f, -100f));
            this.bowBuild = new Puppet("bowBuild", new Microsoft.Xna.Framework.Vector3(-100f, 0f, -100f));
            this.blacksmith.play("idleDown", "none", "none");
            this.puppets.Add(this.blacksmith);
            this.puppetList.Add(this.blacksmith);
            this.puppets.Add(this.bowBuild);
            this.puppetList.Add(this.bowBuild);
        }

        public void sayGetStarted()
        {
            Game1.Dialoger.AddLine("Blacksmith: Great! I'll get to work.", new Action(this.switchNPC));
        }

        public void switchNPC()
        {
            foreach (LevelObject lo in Game1.CurrentLevel.LevelObjects)
            {
                if (lo is NPC_2)
                {
                    // Each NPC_2 found is hidden and the puppet starts where it stood. It runs
                    // left when that X is past Width * 32, and right otherwise.
                    lo.Alive = false;
                    this.blacksmith.setPosition(lo.Position);

                    if (lo.Position.X > Game1.CurrentLevel.Width * 32)
                    {
                        this.blacksmith.play("runLeft", "none", "none");
                    }
                    else
                    {
                        this.blacksmith.play("runRight", "none", "none");
                    }

                    // The tween moves the puppet's myX and myZ to 480 and 312 over two seconds,
                    // then calls startWork.
                    this.tweener.Tween(this.blacksmith, new
                    {
                        myX = 480,
                        myZ = 312
                    }, 2f, 0f).OnComplete(new Action(this.startWork));
                }
            }
        }

        public void startWork()
        {
            this.blacksmith.play("blacksmithWork", "none", "none");
            // After 0.35 s, a one-second timer repeated five times plays a ding at the start of
            // each pass.
            this.tweener.Timer(0.35f, 0f).OnComplete(delegate
            {
                this.tweener.Timer(1f, 0f).OnBegin(delegate
                {
                    Game1.playSoundCue("ding");
                }).Repeat(5);
            });
            this.bowBuild.play("build", "none", "none");
            this.bowBuild.setPosition(new Vector3(480f, 0f, 320f));
            // Both Zdepth values are raised while working. The blacksmith's extra 48 is taken back
            // when the six-second timer ends; the bow sprite's 32 is not, and giveBow moves that
            // sprite off-screen.
            this.bowBuild.Zdepth += 32f;
            this.blacksmith.Zdepth += 48f;
            this.tweener.Timer(6f, 0f).OnComplete(delegate
            {
                this.blacksmith.play("idleDown", "none", "none");
                this.blacksmith.Zdepth -= 48f;
                Game1.Dialoger.AddLine("Blacksmith: I'm finished!", new Action(this.giveBow));
            });
        }

        public void giveBow()
        {
            // Sets Blacksmith_State to 4 and turns the player to direction 3. The puppet is then
            // replaced by an NPC_2 placed 4 units lower in Z, with ID 20 and line pointer 102.
            Game1.Globals.Blacksmith_State = 4;
            this.bowBuild.setPosition(new Vector3(-100f, 0f, -100f));
            Game1.player.GiveItem(EquipableItem.ItemList.Bow, true);
            Game1.player.Direction = 3;
            this.blacksmith.Alive = false;
            NPC_2 smithNpc = new NPC_2(this.blacksmith.getPosition() + new Vector3(0f, 0f, -4f));
            smithNpc.IDNumber = 20;
            smithNpc.linePointer = 102;
            Game1.CurrentLevel.LevelObjects.Add(smithNpc);
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }
    }
}
