/*
 * Plays the mansion door scene once, when the player walks into a trigger area. Init either marks
 * the scene as done, because the objective already reached dark_openMiniBossDoor, or places a
 * blocking door puppet. Update fires knockKnock a single time, and the steps then hand off through
 * callbacks: knockKnock, talk, moveForward, openDoor and goPlayer. goPlayer gives back control and
 * records the objective, so the scene is skipped on later visits.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class CS_DarklandsDungeon : CutScene
    {
        /// <summary>
        /// Created only when the door objective has not been reached, which is also the only case
        /// where Update can start the scene that uses it.
        /// </summary>
        Puppet door;

        /// <summary>
        /// True once the scene has played or was skipped in Init, so Update starts knockKnock at
        /// most once per instance.
        /// </summary>
        bool inited;
        public CS_DarklandsDungeon()
        {
            Init();
        }
        //------------------------------------------------------------
        public override void Init()
        {
            // The door is already open from an earlier run, so the signs go and no door puppet is
            // made.
            if (Game1.Globals.MainQuestObjective >= Globaler.MainGameObjective.dark_openMiniBossDoor)
            {
                foreach (LevelObject lo in Game1.CurrentLevel.LevelObjects)
                {
                    if (lo is Sign)
                        lo.Alive = false;
                }
                inited = true;
            }
            else
            {
                door = new Puppet("dlandsDoor", new Vector3(1216, 0, 784));
                // While collide is true the door blocks the path, until openDoor clears it.
                door.collide = true;
                puppets.Add(door);
            }

            //mansion cutscene
            if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.lab_talkToBlacksmith && Game1.Globals.mansionShowUpdate)
            {
                // Clearing the flag makes the map-updated ticker appear only once.
                Game1.Globals.mansionShowUpdate = false;
                Game1.Gui.AddGuiTicker(EquipableItem.IngredientList.MapUpdated, 1);
            }
        }
        //------------------------------------------------------------
        internal void knockKnock()
        {
            Game1.Gui.HideHud = true;
            // The player is locked and walked to (1216, 960), just below the door at Z 784. The
            // camera then moves to (1216, 768) and calls talk when it arrives.
            Game1.player.RemovePlayerControls = true;
            Game1.player.MoveToPosition(new Vector3(1216, 0, 960), 1);
            focusCameraOnTarget(new Vector2(1216, 768), 2f, talk);
        }
        //------------------------------------------------------------
        void talk()
        {
            Game1.Narrator.AddLine("Grandpa: As <B>Lily got closer to the mansion, she could hear them growing louder...", 12, "", null, 2000);
            Game1.Narrator.AddLine("Lily: What got louder, Grandpa?!", 11, "", null, 2000);
            Game1.Narrator.AddLine("Grandpa: Haunting howls, ghastly groans, and spine-chilling shrieks!", 12, "", null, 2000);
            Game1.Narrator.AddLine("Lily / Chrys: *gasp!*", 12, "", null, 2000);
            // Only this last line carries a callback, so moveForward waits until all five lines
            // have been shown.
            Game1.Narrator.AddLine("Grandpa: Think the grim, creaky mansion is scary? Wait until you see the monsters trapped inside!", 12, moveForward);
        }
        //------------------------------------------------------------
        public void moveForward()
        {           
            Game1.player.MoveToPosition(new Vector3(1216, 0, 896), 1);
            // Half a second after the step forward, a 1.2 second timer repeats. Each time it
            // begins it replays the knock sound, shake and door bounce.
            tweener.Timer(0.5f, 0).OnComplete(delegate ()
            {
                tweener.Timer(1.2f, 0).Repeat(2).OnBegin(delegate ()
                {
                    //knock sound
                    Game1.playSoundCue("blank152");
                    Game1.Camera.Shake(8, 0.95f);
                    door.bounce(4.2f, 0.2f, 1);

                });
                Game1.Narrator.AddLine("Grandpa: Knock, knock, knock!", 12, "", null, 2000);
                Game1.Narrator.AddLine("Lily: No, <B>Lily! Don't knock!", 11, "", null, 2000);
                Game1.Narrator.AddLine("Chrys: Who's gonna answer, Grandpa?!", 1, "", null, 2000);
                Game1.Narrator.AddLine("Grandpa: What do you mean, kids? The knocking didn't come from <B>Lily...", 12,"", null, 2000);
                Game1.Narrator.AddLine("Grandpa: ...it came from inside the house! Muahah-*cough*-hahaaa!", 12, "", null, 2000);
                // The closing line chains to openDoor once the narration ends.
                Game1.Narrator.AddLine("Lily / Chrys: *gasp!*", 12, openDoor);
            });
            
        }
        //------------------------------------------------------------
        public void openDoor()
        {
            Game1.playSoundCue("chestOpen");
            // The door sound plays at once, and the door opens one second later.
            tweener.Timer(1, 0).OnComplete(delegate ()
            {
                
                Game1.playSoundCue("blank180");
                door.play("open","hide","none");
                //bat flies out
                tweener.Timer(0.25f, 0).OnComplete(delegate ()
                {

                    Game1.playSoundCue("blank057");
                    tweener.Timer(0.1f, 0).OnBegin(delegate ()
                    {
                        Game1.playSoundCue("blank175");

                    }).Repeat(20);
                    // The player gets an upward Z DamageVelocity of 6 as the bats burst out.
                    Game1.player.DamageVelocity.Z = 6;
                    tweener.Timer(0.015f, 0).OnBegin(delegate()
                    {
                        // Each bat spawns near the doorway, X about 1152 to 1280 and Z about 724
                        // to 796, so the swarm looks scattered.
                        Puppet bat = new Puppet("DarkBat", new Vector3(1216 + Game1.RandomNumber.Next(-64, 64), 0, 732+Game1.RandomNumber.Next(-8,64)));
                        bat.play("idle", "none", "none");
                        puppetList.Add(bat);
                        puppets.Add(bat);
                        bat.showShadow = 1;

                        // Each bat gets a random drift time of 1 to 4 seconds, up to 900 either
                        // side in X and 400 to 600 further in Z. This makes the bats spread at
                        // different speeds.
                        int time = Game1.RandomNumber.Next(1, 5);
                        
                        
                        tweener.Tween(bat, new { myX = 1216 + Game1.RandomNumber.Next(-900, 900), myZ = 732 + Game1.RandomNumber.Next(400, 600) }, time);
                        // Rising to Y 1200 over 2 seconds carries the bat off screen, and it is
                        // then hidden.
                        tweener.Tween(bat, new { myY = 1200 }, 2).Ease(Ease.SineIn).OnComplete(delegate()
                        {
                            bat.play("hide", "none", "none");
                        });
                        // The fade to transparent lasts 0.4 seconds and starts 1.3 seconds in,
                        // before the rise ends.
                        tweener.Tween(bat, new { Alpha = 0 }, 0.4f, 1.3f).Ease(Ease.SineIn);
                    }).Repeat(20);
                });
                //door shuts
                tweener.Timer(0.5f, 0).OnComplete(delegate()
                {
                    Game1.playSoundCue("doorShut");
                    Game1.Camera.Shake(8, 0.95f);
                });
                // Clears the block as soon as the open animation starts, inside the one-second
                // timer.
                door.collide = false;

            });
            // This five-second timer runs from the start of openDoor, next to the nested timers,
            // not after them.
            tweener.Timer(5, 0).OnComplete(goPlayer);
        }
        //------------------------------------------------------------
        public void goPlayer()
        {
            Game1.Gui.HideHud = false;
            Game1.player.RemovePlayerControls = false;
            // Releasing the camera focus set in knockKnock hands the view back to normal play.
            focusCam = false;
            // The objective is only raised, so later progress is never undone.
            if (Game1.Globals.MainQuestObjective < Globaler.MainGameObjective.dark_openMiniBossDoor)
                Game1.Globals.MainQuestObjective = Globaler.MainGameObjective.dark_openMiniBossDoor;
            // Matches what Init does for a finished door, so the level looks the same now as on a
            // reload.
            foreach (LevelObject lo in Game1.CurrentLevel.LevelObjects)
            {
                if (lo is Sign)
                    lo.Alive = false;
            }
        }
        //------------------------------------------------------------
        public override void Update(GameTime gameTime)
        {
            if (!inited)
            {
                // The trigger covers X 1152 to 1280 and Z 832 to 1024 in front of the door. For
                // example, a player at (1200, 0, 900) is inside and starts the scene.
                Rectangle triggerRect = new Rectangle(1152, 832, 128, 192);
                if (triggerRect.Contains((int)Game1.player.Position.X, (int)Game1.player.Position.Z))
                {
                    inited = true;
                    knockKnock();
                }
            }
            // The base update still runs each frame, and the cutscene's tweens presumably advance
            // through it.
            base.Update(gameTime);
        }
    }
}
