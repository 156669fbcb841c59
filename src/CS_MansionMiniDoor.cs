/*
 * Runs a mansion door that rattles on a loop until the player unlocks it with a gold key. Init
 * reads the main quest objective, and if the door is already unlocked it shows the door open with
 * no collision and turns off the rattle and the key check. Update counts down the rattle cycle,
 * then checks whether the player, facing direction 1 and holding a gold key, overlaps doorRect.
 * Unlocking sets the objective that later Init calls test for.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class CS_MansionMiniDoor : CutScene
    {

        Puppet door;
        /// <summary>
        /// Counts the rattles in the current cycle, from 0 to 3; -1 stops the rattle for good.
        /// </summary>
        int doorState = 0;
        /// <summary>
        /// Milliseconds left before the next rattle step.
        /// </summary>
        int doorTimer = 3000;

        Rectangle doorRect = new Rectangle(1028, 316, 64, 20);

        bool checkRect = true;

        public CS_MansionMiniDoor()
            : base()
        {
            Init();
        }

        public override void Init()
        {
            door = new Puppet("mansionMiniDoor", new Vector3(1056, 0, 284));
            door.play("closed");

            // From the unlock objective on the door is already open, so rattling and the key check
            // are switched off.
            if ((int)Game1.Globals.MainQuestObjective >= (int)Globaler.MainGameObjective.dark_headToVlad)
            {
                door.play("open");
                door.collide = false;

                doorState = -1;
                checkRect = false;
            }

            puppets.Add(door);
        }

        public override void Update(GameTime gameTime)
        {
            if (doorState > -1)
            {

                // The cycle waits 3000 ms, then rattles at states 1, 2 and 3, 700 ms apart. One
                // more 700 ms later state 3 resets to 0 with no rattle, so 3700 ms pass between
                // bursts.
                doorTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (doorTimer < 0)
                {
                    if (doorState < 3)
                    {
                        doorState++;
                        door.bounce(4.4f, 0.1f, 1);
                        Game1.playSoundCue("blank083", door.getPosition());
                        doorTimer = 700;
                        Game1.Camera.Shake(4, 0.95f);

                    }
                    else
                    {
                        doorState = 0;
                        doorTimer = 3000;
                    }
                }
            }

            if (checkRect)
            {
                if (Game1.player.Direction == 1)
                {
                    if (Game1.player.Keys_Gold > 0)
                    {
                        if (doorRect.Intersects(Game1.player.GetRectangle()))
                        {
                            // Clearing doorState and checkRect first stops the rattle and means
                            // the key is taken only once.
                            doorState = -1;

                            checkRect = false;

                            door.play("opening");
                            Game1.player.Keys_Gold--;
                            Game1.playSoundCue("unlock_3");

                            Game1.Globals.MainQuestObjective = Globaler.MainGameObjective.dark_headToVlad;
                            // Collision stays on until this one-unit timer completes, while the
                            // opening animation plays.
                            tweener.Timer(1).OnComplete(delegate
                            {
                                door.collide = false;
                            });
                        }
                    }
                }
            }

            base.Update(gameTime);
        }
    }
}
