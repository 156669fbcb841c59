/*
 * Runs the spider-farm quest across two maps, driven by the shared
 * Game1.Globals.SpiderFarmer_State. The constructor lays out each map to match the state. On the
 * field map, state 0 means the farmer puppet waits, and entering initRect plays his plea, which
 * sets state 1. Clearing every enemy then moves the state to 2. On the farm map, in state 2 or 3,
 * the state moves to 4 once no ChickenPUG objects are left.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class CS_SpiderFarm : CutScene
    {
        /// <summary>
        /// inited stops the plea from being triggered more than once. The constructor sets it when
        /// the plea has already happened.
        /// </summary>
        bool inited;
        Puppet farmer;
        /// <summary>
        /// The trigger area in the player's X and Z: X 676–1699 and Z 832–2159.
        /// </summary>
        Rectangle initRect = new Rectangle(676, 832, 1024, 1328);
        Vector2 centerPoint = new Vector2(1056, 820);

        public CS_SpiderFarm()
        {
            if (Game1.LevelName == "overworld-23x17-farm.tmx")
            {
                // The farm map's ChickenPUG objects are removed once the state is past 3.
                if (Game1.Globals.SpiderFarmer_State > 3)
                {
                    foreach (LevelObject lo in Game1.CurrentLevel.LevelObjects)
                    {
                        if (lo is ChickenPUG)
                        {
                            lo.Alive = false;
                        }
                    }
                }
            }
            else
            {
                // The farmer puppet is staged only before the plea has played.
                if (Game1.Globals.SpiderFarmer_State == 0)
                {
                    farmer = new Puppet("npc68", new Vector3(1184, 0, 951));
                    farmer.showShadow = 1;
                    puppets.Add(farmer);
                    puppetList.Add(farmer);
                }
                else
                {
                    inited = true;
                }

                // On the field map, ChickenPUG objects are removed before state 4.
                if (Game1.Globals.SpiderFarmer_State < 4)
                {
                    foreach (LevelObject lo in Game1.CurrentLevel.LevelObjects)
                    {
                        if (lo is ChickenPUG)
                        {
                            lo.Alive = false;
                        }
                    }
                }

                // Before the field is cleared, drop spiders start on the ground and every other
                // enemy is removed. Afterwards, drop spiders are removed and the cuttables in row
                // 10 are cleared.
                if (Game1.Globals.SpiderFarmer_State < 2)
                {
                    foreach (Enemy e in Game1.CurrentLevel.Enemies)
                    {
                        if (e is DropSpider)
                        {
                            ((DropSpider)e).startOnGround();
                        }
                        else
                        {
                            e.Alive = false;
                        }
                    }
                }
                else
                {
                    foreach (LevelObject lo in Game1.CurrentLevel.LevelObjects)
                    {
                        if (lo is CuttableGeneric)
                        {
                            if (lo.Row == 10)
                            {
                                lo.Alive = false;
                            }
                        }
                    }

                    foreach (Enemy e in Game1.CurrentLevel.Enemies)
                    {
                        if (e is DropSpider)
                        {
                            e.Alive = false;
                        }
                    }
                }

                // Cuttables in rows 3 and 4 are always removed. Before the clear, each one becomes
                // a SpiderSac enemy at the same spot, and the sacs count toward the state 1 clear
                // check in Update.
                foreach (LevelObject lo in Game1.CurrentLevel.LevelObjects)
                {
                    if (lo is CuttableGeneric)
                    {
                        if ((lo.Row == 3) || (lo.Row == 4))
                        {
                            lo.Alive = false;
                            if (Game1.Globals.SpiderFarmer_State < 2)
                            {
                                Game1.CurrentLevel.Enemies.Add(new SpiderSac(lo.Position));
                            }                           
                        }
                    }
                }
            }
        }

        public void startCutscene()
        {
            // Player control stays off until goPlayer runs. talkFarmer is handed to
            // focusCameraOnTarget to carry the chain on from the camera move.
            focusCameraOnTarget(new Vector2(1184, 908), 2f, talkFarmer);
            Game1.player.RemovePlayerControls = true;
        }

        public void talkFarmer()
        {
            Game1.Dialoger.AddLine("Farmer Conny: You there! Miss Knight!! Please help me!!!", "", null, "");
            Game1.Dialoger.AddLine("Farmer Conny: The spiders have infested my crops! Please! Do something!", hideFarmer);
        }
        public void hideFarmer()
        {
            // State 1 is set before the farmer runs off. This starts Update's check for the field
            // being clear.
            Game1.Globals.SpiderFarmer_State = 1;
            // The farmer runs to Z 831 over 1 second, and goPlayer then returns control and hides
            // him.
            tweener.Tween(farmer, new { myZ = 831 }, 1.0f, 0).OnComplete(goPlayer);
            farmer.play("runUp", "none", "none");
        }

        public void goPlayer()
        {
            Game1.Gui.HideHud = false;
            Game1.player.RemovePlayerControls = false;
            Game1.player.HasMoved = false;
            Game1.player.CamOffset = Vector2.Zero;
            focusCam = false;
            farmer.play("hide", "none", "none");
            Game1.player.StopUpdating = false;
            Game1.player.StopDrawing = false;
        }

        /// <summary>
        /// Plays the walk animation for the length of the tween, then switches to finishDirection
        /// once the puppet arrives.
        /// </summary>
        public void walkTo(Puppet pp, string walkDirection, string finishDirection, int targetX, int targetZ, float walkTime)
        {
            pp.play(walkDirection, "none", "none");
            tweener.Tween(pp, new { myX = targetX, myZ = targetZ }, walkTime, 0).OnComplete(delegate { pp.play(finishDirection, "none", "none"); });
        }

        public override void Update(GameTime gameTime)
        {
            if (Game1.LevelName == "overworld-23x17-farm.tmx")
            {
                if ((Game1.Globals.SpiderFarmer_State == 2) || (Game1.Globals.SpiderFarmer_State == 3))
                {
                    // won stays true only when no ChickenPUG object is left in the level.
                    bool won = true;
                    foreach (LevelObject lo in Game1.CurrentLevel.LevelObjects)
                    {
                        if (lo is ChickenPUG)
                        {
                            won = false;
                        }
                    }
                    if (won)
                    {
                        Game1.Globals.SpiderFarmer_State = 4;
                        Game1.Dialoger.AddLine("Farmer Conny: Now I can finally get back to work.", "", null, "");
                    }
                }
            }
            else
            {
                if (!inited && initRect.Contains((int)Game1.player.Position.X, (int)Game1.player.Position.Z) && (Game1.Globals.SpiderFarmer_State == 0))
                {
                    inited = true;
                    startCutscene();
                }

                // State 1 becomes 2 as soon as the enemy list is empty, including the spider sacs.
                // The narrator line follows 1 second later.
                if (Game1.Globals.SpiderFarmer_State == 1 && Game1.CurrentLevel.Enemies.Count < 1)
                {
                    Game1.Globals.SpiderFarmer_State = 2;
                    tweener.Timer(1.0f, 0).OnComplete(delegate { Game1.Narrator.AddLine("Grandpa: The farm was finally clear of the spider infestation.", 12, "", null, 2000); });
                }
            }
            base.Update(gameTime);
        }
    }
}
