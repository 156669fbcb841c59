/*
 * Places a colliding boss door and hides one light until openDoor runs. openDoor then plays a
 * timed opening that restores the light, removes the door's collision and returns control through
 * finalBoss. The hidden light is found by its X position: placeDoorDown shifts the light at X 1036
 * by -10000, and openDoor looks for that shifted value to move it back, so the two values must
 * agree. openDoor also clears the floor tile puzzle state and advances the objective to
 * canyons_fightGolem.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class CS_CanyonBossDoor : CutScene
    {

        Puppet door;

        public CS_CanyonBossDoor()
            : base()
        {
            Init();
        }
        public override void Init()
        {
            // The door is placed only while the objective is at least two steps before
            // canyons_fightGolem. openDoor sets canyons_fightGolem, so a later Init skips it.
            if (Game1.Globals.MainQuestObjective <= Globaler.MainGameObjective.canyons_fightGolem - 2)
            {
                placeDoorDown();
            }
        }
        public void placeDoorDown()
        {
            door = new Puppet("canyonBossDoor", new Vector3(1152, 0, 236));
            // At Z 236 this gives a Zdepth of -233.5.
            door.Zdepth = -door.getPosition().Z + 2.5f;
            door.collide = true;
            door.Size = new Vector2(24, 34);
            puppets.Add(door);
            puppetList.Add(door);

            foreach (Light l in Game1.CurrentLevel.Lights)
            {
                if (l.position.X == 1036)
                {
                    l.position.X -= 10000;
                }
            }
        }

        public void openDoor()
        {
            // Clears the player's four puzzle entries and resets walkState for each
            // FloorTilePuzzle with Row above 0. Each reset is recorded in Perma_Objects with value
            // 0.
            Game1.player.FloorTilePuzzle = new int[] { -1, -1, -1, -1 };

            foreach (LevelObject l in Game1.CurrentLevel.LevelObjects)
            {
                if ((l is FloorTilePuzzle) && l.Row > 0)
                {
                    (l as FloorTilePuzzle).walkState = 0;
                    Game1.Perma_Objects.Add(new PermaListItem(Game1.LevelName, l.Name, l.Position, 0));
                }
            }
            Game1.player.TorchOut = 0;
            Game1.Globals.MainQuestObjective = Globaler.MainGameObjective.canyons_fightGolem;
            // The camera centers 135 below the door, at (1152, 371).
            focusCameraOnTarget(new Vector2(1152, 236 + 135), 2);
            Game1.player.RemovePlayerControls = true;
            Game1.player.Direction = (int)Globaler.Direction.S;
            Game1.playSoundCue("chestOpen");
            // Timeline: at 2 s the door opens with a shake and the light fades in over 1 s. At
            // 2.75 s a second shake plays and door collision is removed. At 3.5 s the camera
            // returns to the player and calls finalBoss.
            tweener.Timer(2).OnComplete(() =>
            {
                Game1.playSoundCue("blank072");
                Game1.Camera.Shake(8, 0.96f);
                door.play("open");

                foreach (Light l in Game1.CurrentLevel.Lights)
                {
                    if (l.position.X == 1036 - 10000)
                    {
                        l.opacity = 0;
                        l.position.X += 10000;
                        tweener.Tween(l, new { opacity = 255 }, 1);
                    }
                }

                tweener.Timer(0.75f).OnComplete(() =>
                {

                    Game1.playSoundCue("blank109");
                    Game1.Camera.Shake(8, 0.96f);

                    tweener.Timer(0.75f).OnComplete(() =>
                    {
                        focusCameraOnTarget(Game1.player.PositionV2(), 2, finalBoss);
                    });

                    door.collide = false;
                });

            });
        }

        /// <summary>
        /// Restores control and HUD, faces the player SE and releases the camera.
        /// </summary>
        public void finalBoss()
        {
            Game1.player.Direction = (int)Globaler.Direction.SE;
            Game1.player.RemovePlayerControls = false;
            Game1.Gui.HideHud= false;
            focusCam = false;
            Game1.player.HasMoved = false;
            Game1.player.CamOffset = Vector2.Zero;
        }
    }
}
