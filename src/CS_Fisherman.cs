/*
 * Scripts a rescue on the bridge that ends with the player getting the fishing rod. While the rod
 * is missing, Init spawns a struggling fisherman puppet, a repeating bubble timer and a dialog
 * trigger. Once the rod is owned, Init instead kills every SpawnDialogRect, so the scene does not
 * set up again. The steps are chained through dialog callbacks and tweener timers: the call for
 * help, a drag object the player pulls, the catch, the rod handoff and fishing tips, and finally
 * an NPC that replaces the puppet and walks off along waypoints. No method here calls callForHelp,
 * cameToHelp or pulledBack, so each of those stages starts from outside this class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class CS_Fisherman : CutScene
    {
        public Puppet fisherman;
        /// <summary>
        /// catchFish clears this flag. makeBubbles checks it, so the repeating timer keeps firing
        /// but stops making particles.
        /// </summary>
        bool dobubbles = true;

        public CS_Fisherman()
        {
            Init();
        }

        public override void Init()
        {
            if (!Game1.player.Inventory.Contains(EquipableItem.ItemList.FishingRod))
            {
                putFishermanOnBridge();

                // The trigger is 44 by 24 at (484, 0, 1016). On later entries, once the rod is
                // owned, the else branch removes it by type.
                SpawnDialogRect stewFish = new SpawnDialogRect(new Vector3(484, 0, 1016));
                stewFish.Size = new Vector3(44, 0, 24);
                Game1.CurrentLevel.LevelObjects.Add(stewFish);

            }
            else
            {
                // When the rod is already owned, every SpawnDialogRect in the level is marked
                // dead, not only the one this scene adds.
                foreach (LevelObject lo in Game1.CurrentLevel.LevelObjects)
                {
                    if (lo is SpawnDialogRect)
                    {
                        lo.Alive = false;
                    }
                }
            }
        }

        public void putFishermanOnBridge()
        {
            fisherman = new Puppet("fisherman", new Vector3(596, 0, 1156));
            fisherman.showShadow = 1;
            fisherman.play("struggle", "none", "none");
            // The puppet is registered in both base collections.
            puppetList.Add(fisherman);
            puppets.Add(fisherman);
            // The bubble timer has a repeat count of -1 and runs on the shared tweener, the same
            // one calmDown calls CancelAndComplete on.
            tweener.Timer(0.1f, 0f).OnBegin(makeBubbles).Repeat(-1);
        }

        public void callForHelp()
        {
            focusCameraOnTarget(new Vector2(644, 1148), 2.0f, new Action(gitOverHere));
            Game1.player.RemovePlayerControls = true;

        }

        public void gitOverHere()
        {
            Game1.Dialoger.AddLine("Stew: Hey! Kid! Help!!!", new Action(goToPlayer));
            Game1.SControl.playSounds(new List<string>() { "blank057", "blank057", "blank057" }, new List<int>() { 500, 1000, 250 }, false);
            fisherman.jump(32, 0.3f, true, false, false);
        }

        public void goToPlayer()
        {
            // The camera returns with a null callback, so the chain stops here until cameToHelp is
            // called.
            returnCamToLily(1, 0f, null);
        }

        public void cameToHelp()
        {
            Game1.player.RemovePlayerControls = true;
            focusCameraOnTarget(new Vector2(644, 1148), 1.0f, new Action(itABigOne));
        }

        public void itABigOne()
        {
            Game1.SControl.playSounds(new List<string>() { "blank057", "blank057", "blank057","blank057" }, new List<int>() { 1000, 1000, 500, 1000 }, false);
            Game1.Dialoger.AddLine("Stew: This fish is a monster!!! I can barely hold on!!!");
            Game1.Dialoger.AddLine("Stew: Grab my coat and pull me back!", new Action(ReplaceWithDragObject));
        }

        public void ReplaceWithDragObject()
        {
            Game1.player.RemovePlayerControls = false;
            focusCam = false;

            // A 50 by 2 CantLeaveBox with ID 2 is placed at Z 944 for the drag phase. PulledOut
            // removes it.
            CantLeaveBox clb = new CantLeaveBox(new Vector3(448, 0, 944));
            clb.Size = new Vector3(50, 0, 2);
            clb.IDNumber = 2;
            Game1.CurrentLevel.LevelObjects.Add(clb);

            // The drag handle sits at the fisherman's position plus (-8, 0, -4). For the puppet
            // placed at (596, 0, 1156), that gives (588, 0, 1152).
            DragableGeneric drag = new DragableGeneric(fisherman.getPosition() + new Vector3(-8, 0, -4));
            drag.Size = new Vector3(20, 0, 12);
            drag.Row = 99;
            Game1.CurrentLevel.LevelObjects.Add(drag);

        }

        public void PulledOut()
        {
            // Drag state is cleared here because the drag object is killed below.
            Game1.player.RemovePlayerControls = true;
            Game1.player.DraggedObject = null;
            Game1.player.DraggingObject = false;
            Game1.player.ClearPlayer();
            // This knocks the player back toward negative X and Z and upward.
            Game1.player.DamageVelocity = new Vector3(-5, 0, -5);
            Game1.player.Velocity.Y = 5;

            // Every CantLeaveBox and DragableGeneric in the level is marked dead, not just the
            // ones ReplaceWithDragObject added.
            foreach (LevelObject lo in Game1.CurrentLevel.LevelObjects)
            {
                if (lo is CantLeaveBox)
                {
                    lo.Alive = false;

                }
                else if (lo is DragableGeneric)
                {
                    lo.Alive = false;
                }
            }

            catchFish();
        }

        public void pulledBack()
        {
            Game1.Dialoger.AddLine("Stew: Attagirl! I think I got it!", new Action(PulledOut));
        }

        public void catchFish()
        {
            // This makes a splash of 50 particles at (712, 0, 1200), the same point the bubbles
            // use. Each particle's scale comes from Next(1, 3).
            for (int i = 0; i < 50; i++)
            {
                int randScale = Game1.RandomNumber.Next(1, 3);
                Game1.Particles.Add(new P_WaterSquare(new Vector3(712, 0, 1200), Game1.GetRandomVelocity(5, 10, 5, 10), new Vector3(randScale, 0, randScale), Color.LightBlue));
            }
            fisherman.jump(32, 0.3f, true, false, false);
            Game1.playSoundCue("blank057");
            fisherman.play("catch","caught","none");
            tweener.Timer(1.0f, 0f).OnComplete(iGotEr);
            // This stops new bubbles. The repeating timer itself stays on the tweener.
            dobubbles = false;
        }

        public void iGotEr()
        {
            // The bounce loop runs on a 2 timer with Repeat(3). calmDown calls CancelAndComplete
            // on this same tweener when the dialog line finishes.
            tweener.Timer(2f, 0f).OnBegin(() => 
                {
                    fisherman.jump(32, 0.3f, true, false, false);
        
                }).Repeat(3);
            Game1.Camera.Shake(16, 0.96f);
            Game1.Dialoger.AddLine("Stew: I can't believe it!! This is the biggest fish ever!", new Action(calmDown));

           
        }
        
        public void calmDown()
        {
            // This call acts on the whole shared tweener, which holds both the jump loop and the
            // bubble timer.
            tweener.CancelAndComplete();
            fisherman.play("idle", "none", "none");
            Game1.Dialoger.AddLine("Stew: With this scaly beast, I can retire for good this time.");
            Game1.Dialoger.AddLine("Stew: My grandkids didn't believe my old fishing stories, so I had to show 'em what's what.");
            Game1.Dialoger.AddLine("Stew: Also, fish oil is good for inflammation. You'll understand when you're older, kiddo.");
            Game1.Dialoger.AddLine("Stew: I can see you eyeing my <R>Fishing <R>Rod. Take it! I won't be needing it anymore.", new Action(getFishingRod));
        }

        public void returnToLily()
        {
            returnCamToLily(1f, 0f, new Action(goPlayer));
        }
       
        public void getFishingRod()
        {
            // After this, Init's rod check takes the else branch on later runs.
            Game1.player.GiveItem(EquipableItem.ItemList.FishingRod, true);
            // The tweener waits 3 before the fishing tips begin.
            tweener.Timer(3f, 0).OnComplete(calmDown2);
        }

        public void calmDown2()
        {
            Game1.Dialoger.AddLine("Stew: Oh, you've never fished before? I'll have ya hooked in no time!");
            Game1.Dialoger.AddLine("Stew: First, find a good fishing spot and equip your fishing rod. If you see ripples, the fish are hungry!");
            Game1.Dialoger.AddLine("Stew: Next, cast your rod! The longer you hold when casting, the farther the lure will go.");
            Game1.Dialoger.AddLine("Stew: Be patient! Don't always reel in on the first nibble. Wait 'till you know the fish has bitten.");
            Game1.Dialoger.AddLine("Stew: Happy fishin'!", new Action(returnToLily));

        }

        public void goPlayer()
        {
            fisherman.play("idle", "none", "none");
            focusCam = false;
            Game1.player.RemovePlayerControls = false;
            // The puppet is killed, and an NPC_2 placed 16 units to its left at the same Z takes
            // its place.
            fisherman.Alive = false;
            NPC_2 stew = new NPC_2(new Vector3(fisherman.getPosition().X - 16, 0, fisherman.getPosition().Z) );
            stew.Collidable = false;
            stew.disablePlayerInteraction = 999999;
            stew.IDNumber = 38;
            // Waypoint indices 0 to 2 match TotalWayPoints 3. Only the last waypoint has an action
            // (9); the other two use -1.
            stew.nextWaypoint = 0;
            stew.wayPointPosition[0] = new Vector2(600, 800);
            stew.wayPointPosition[1] = new Vector2(1184, 800);
            stew.wayPointPosition[2] = new Vector2(1184, 684);
            stew.wayPointAction[0] = -1;
            stew.wayPointAction[1] = -1;
            stew.wayPointAction[2] = 9;

            stew.TotalWayPoints = 3;
            stew.Velocity.X = 2;
            Game1.CurrentLevel.LevelObjects.Add(stew);
        }

        public void makeBubbles()
        {
            if (dobubbles)
            {
                // The offset (116, 0, 44) from the starting puppet at (596, 0, 1156) gives (712,
                // 0, 1200), the same spot as the catch splash.
                Vector3 pos = fisherman.getPosition() + new Vector3(116, 0, 44);

                // The particle and the ripple use separate random draws, with thresholds of 4 and
                // 8. The particle position is jittered by Next(-4, 5) on X and Z.
                if (Game1.RandomNumber.Next(10) > 4)
                {
                    int randScale = Game1.RandomNumber.Next(1, 3);
                    Game1.Particles.Add(new P_WaterSquare(pos + new Vector3(Game1.RandomNumber.Next(-4, 5), 0, Game1.RandomNumber.Next(-4, 5)), Game1.GetRandomVelocity(1, 2, 2, 3), new Vector3(randScale, 0, randScale), Color.LightBlue));
                }

                if (Game1.RandomNumber.Next(10) > 8)
                {
                    Game1.Particles.Add(new WaterRipple(pos, 3, 4));
                }
            }
        }
    }
}
