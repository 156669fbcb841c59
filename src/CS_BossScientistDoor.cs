/*
 * Stages the door puzzle in the scientist boss area. Init adds two SwitchPower objects and
 * rebuilds the scene from the Globals flags bossScientistDoorLeft and bossScientistDoorRight,
 * keeping the door closed and colliding until both are set. side1 and side2 each light one
 * lightning puppet and set their flag. After two seconds they either hand control back through
 * continuePlaying or, once both flags are true, call raiseDoor. raiseDoor lifts the door by 90,
 * flattens every RaisingWall and brings back a parked light, then goPlayer ends the sequence.
 * Lights are hidden and shown by shifting their X by 10000, so every match depends on exact
 * coordinates.
 */
namespace BlossomTales2
{
    public class CS_BossScientistDoor : CutScene
    { 
        /// <summary>
        /// Created by placeDoorDown or placeDoorInUpPosition; raiseDoor reads its position, so one
        /// of those must have run first.
        /// </summary>
        private Puppet door;
        /// <summary>
        /// Each lightning has a visible puppet in puppets/puppetList and a matching Lighting puppet
        /// in Game1.LOPuppets, drawn as a light at 0.3 alpha.
        /// </summary>
        private Puppet lightning1;
        private Puppet lightning2;
        private Puppet lightning1Lighting;
        private Puppet lightning2Lighting;
        public CS_BossScientistDoor()
        {
            Init();
        }

        public override void Init()
        {
            Game1.CurrentLevel.LevelObjects.Add(new SwitchPower(new Microsoft.Xna.Framework.Vector3(264, 0, 204)));
            Game1.CurrentLevel.LevelObjects.Add(new SwitchPower(new Microsoft.Xna.Framework.Vector3(1336, 0, 204)));
            // The door stays down unless both sides were already activated; either flag alone
            // still draws that side's lightning below.
            if (!Game1.Globals.bossScientistDoorLeft || !Game1.Globals.bossScientistDoorRight)
            {
                placeDoorDown();
                foreach (Light light in Game1.CurrentLevel.Lights)
                {
                    // The light at X 684 is parked at X -9316 (684 - 10000), locked at zero
                    // opacity; placeDoorInUpPosition, side1 and raiseDoor find it again only by
                    // that exact -9316 value.
                    if (light.position.X == 684)
                    {
                        light.position.X -= 10000;
                        light.locked = true;
                        light.opacity = 0;
                        light.minOpacity = 0;
                        light.maxOpacity = 0;
                    }
                }
            }
            else
            {
                placeDoorInUpPosition();
            }
            if (Game1.Globals.bossScientistDoorLeft)
            {
                // With the flag already set, both puppets go straight into their "on" loop instead
                // of playing "start" first.
                lightning1 = new Puppet("darkLightning", new Microsoft.Xna.Framework.Vector3(288, 0, 272));
                lightning1Lighting = new Puppet("darkLightning", new Microsoft.Xna.Framework.Vector3(288, 0, 272));
                lightning1Lighting.IsLight = true;
                lightning1Lighting.Alpha = 0.3f;
                Game1.LOPuppets.Add(lightning1Lighting);
                puppets.Add(lightning1);
                puppetList.Add(lightning1);
                lightning1.play("on");
                lightning1Lighting.play("on");
            }
            if (Game1.Globals.bossScientistDoorRight)
            {
                lightning2 = new Puppet("darkLightning", new Microsoft.Xna.Framework.Vector3(800, 0, 272));
                lightning2Lighting = new Puppet("darkLightning", new Microsoft.Xna.Framework.Vector3(800, 0, 272));
                lightning2Lighting.IsLight = true;
                lightning2Lighting.Alpha = 0.3f;
                Game1.LOPuppets.Add(lightning2Lighting);
                puppets.Add(lightning2);
                puppetList.Add(lightning2);
                // The right-hand side uses the "Left" animation variants.
                lightning2.play("onLeft");
                lightning2Lighting.play("onLeft");
            }
        }
        /// <summary>
        /// Builds the open state: door at Y 90, which matches the height raiseDoor tweens to, with
        /// no collision, both lightnings on, and the parked light returned.
        /// </summary>
        public void placeDoorInUpPosition()
        {
            lightning1 = new Puppet("darkLightning", new Microsoft.Xna.Framework.Vector3(288, 0, 272));
            lightning2 = new Puppet("darkLightning", new Microsoft.Xna.Framework.Vector3(800, 0, 272));
            lightning1Lighting = new Puppet("darkLightning", new Microsoft.Xna.Framework.Vector3(288, 0, 272));
            lightning2Lighting = new Puppet("darkLightning", new Microsoft.Xna.Framework.Vector3(800, 0, 272));

            door = new Puppet("darkBossDoor", new Microsoft.Xna.Framework.Vector3(800, 90, 288));
            // Depth is derived from Z; at Z 288 it is -288 + 1.5 = -286.5.
            door.Zdepth = -door.getPosition().Z + 1.5f;
            puppets.Add(door);
            puppetList.Add(door);

            lightning1Lighting.IsLight = true;
            lightning1Lighting.Alpha = 0.3f;
            Game1.LOPuppets.Add(lightning1Lighting);
            lightning2Lighting.IsLight = true;
            lightning2Lighting.Alpha = 0.3f;
            Game1.LOPuppets.Add(lightning2Lighting);
            
            puppets.Add(lightning1);
            puppetList.Add(lightning1);
            puppets.Add(lightning2);
            puppetList.Add(lightning2);
            lightning1.play("on");
            lightning2.play("onLeft");
            lightning1Lighting.play("on");
            lightning2Lighting.play("onLeft");
            foreach (Light light in Game1.CurrentLevel.Lights)
            {
                // Only a light already sitting at X -9316 matches; it is moved back by 10000 and
                // faded from 0 to 160 over one second.
                if (light.position.X == -9316)
                {
                    light.opacity = 0;
                    tweener.Tween(light, new { opacity = 160 }, 1f, 0.0f);
                    light.locked = false;
                    light.position.X += 10000;
                }
            }
        }
        public void placeDoorDown()
        {
            // The closed door sits at Y 0 with collide on, blocking passage until raiseDoor clears
            // it.
            door = new Puppet("darkBossDoor", new Microsoft.Xna.Framework.Vector3(800, 0, 288));
            door.Zdepth = -door.getPosition().Z + 1.5f;
            door.collide = true;
            puppets.Add(door);
            puppetList.Add(door);
            foreach (Light light in Game1.CurrentLevel.Lights)
            {
                // The light at X 784 is shifted by 10000 to X -9216.
                if (light.position.X == 784)
                {
                    light.position.X -= 10000;
                }
            }
        }
        /// <summary>
        /// Shared opening for side1 and side2: locks input, hides the HUD, centres the camera on
        /// (800, 360) and shakes it after 0.25 s.
        /// </summary>
        public void bootStrap()
        {
            focusCam = true;
            focusCameraOnTarget(new Microsoft.Xna.Framework.Vector2(800, 360), 1, null);
            Game1.Gui.HideHud = true;
            Game1.player.RemovePlayerControls = true;
            tweener.Timer(0.25f, 0).OnComplete(() => { Game1.Camera.Shake(12, 0.95f); });
        }
        public void side1()
        {//left
            bootStrap();
            Game1.player.Direction = 2;
            lightning1 = new Puppet("darkLightning", new Microsoft.Xna.Framework.Vector3(288, 0, 272));
            puppets.Add(lightning1);
            puppetList.Add(lightning1);
            Game1.playSoundCue("blank179");
            lightning1Lighting = new Puppet("darkLightning", new Microsoft.Xna.Framework.Vector3(288, 0, 272));
            lightning1Lighting.IsLight = true;
            Game1.LOPuppets.Add(lightning1Lighting);
            // Plays "start" once, then loops "on".
            lightning1Lighting.play("start", "on");
            lightning1.play("start", "on");
            lightning1Lighting.Alpha = 0.3f;
            // The flag is set before the check, so whichever side is activated second sees both
            // true and opens the door.
            Game1.Globals.bossScientistDoorLeft = true;
            if (Game1.Globals.bossScientistDoorLeft && Game1.Globals.bossScientistDoorRight)
            {
                // After two seconds the parked light is zeroed and unlocked, then raiseDoor zeroes
                // it again and fades it in.
                tweener.Timer(2f, 0).OnComplete(() => { foreach (Light light in Game1.CurrentLevel.Lights)
                    {
                        if (light.position.X == -9316)
                        {
                            light.opacity = 0;
                            light.locked = false;
                        }
                    } 
                    raiseDoor(); 
                });
            }else
            tweener.Timer(2f, 0).OnComplete(() => { continuePlaying(); });
        }
        public void side2()
        {//right
            bootStrap();
            Game1.player.Direction = 4;
            // Flips the player sprite horizontally along with Direction 4.
            Game1.player.Se = Microsoft.Xna.Framework.Graphics.SpriteEffects.FlipHorizontally;
            lightning2 = new Puppet("darkLightning", new Microsoft.Xna.Framework.Vector3(800, 0, 272));
            puppets.Add(lightning2);
            puppetList.Add(lightning2);
            lightning2.play("startLeft", "onLeft");
            Game1.playSoundCue("blank179");
            lightning2Lighting = new Puppet("darkLightning", new Microsoft.Xna.Framework.Vector3(800, 0, 272));
            lightning2Lighting.IsLight = true;
            lightning2Lighting.Alpha = 0.3f;
            Game1.LOPuppets.Add(lightning2Lighting);
            lightning2Lighting.play("startLeft", "onLeft");
            Game1.Globals.bossScientistDoorRight = true;
            // This branch leaves all light handling to raiseDoor.
            if (Game1.Globals.bossScientistDoorLeft && Game1.Globals.bossScientistDoorRight)
                tweener.Timer(2f, 0).OnComplete(() => { raiseDoor(); });
            else
            tweener.Timer(2f, 0).OnComplete(() => { continuePlaying(); });
        }
        /// <summary>
        /// Returns control without opening the door; the body is the same as goPlayer.
        /// </summary>
        public void continuePlaying()
        {
            Game1.Gui.HideHud = false;
            focusCam = false;
            Game1.player.HasMoved = false;
            Game1.player.CamOffset = Microsoft.Xna.Framework.Vector2.Zero;
            Game1.player.RemovePlayerControls = false;
        }
        public void raiseDoor()
        {
            // Y is captured before the tween, so the target is the closed height plus 90, e.g. 0
            // to 90.
            float doorPosY = door.getPosition().Y;
            Game1.playSoundCue("chestOpen");
            // Collision drops at once, half a second before the door visibly starts to move.
            door.collide = false;
            tweener.Timer(0.5f, 0).OnComplete(() => { tweener.Tween(door, new { myY = doorPosY + 90 }, 0.5f, 0); Game1.Camera.Shake(12, 0.95f); Game1.playSoundCue("blank072"); });
            foreach (LevelObject l in Game1.CurrentLevel.LevelObjects)
            {
                if (l is RaisingWall)
                {
                    // Every RaisingWall in the level gets zero height.
                    l.Size.Y = 0;
                }
            }
            foreach (Light lo in Game1.CurrentLevel.Lights)
            {
                if (lo.position.X == -9316)
                {
                    lo.opacity = 0;
                    // After 0.8 s the light fades to 160 over 0.5 s, is unlocked and moved back by
                    // 10000, from -9316 to 684.
                    tweener.Timer(0.8f, 0).OnComplete(() => { tweener.Tween(lo, new { opacity = 160 }, 0.5f, 0.0f); lo.locked = false; lo.position.X += 10000; });
                }
            }
            // 1.5 s outlasts both the door rise (0.5 s delay plus 0.5 s) and the light fade, which
            // ends at 1.3 s.
            tweener.Timer(1.5f, 0).OnComplete(() => { goPlayer(); });
        }
        /// <summary>
        /// Ends the cutscene by giving the HUD, camera and input back to the player.
        /// </summary>
        public void goPlayer()
        {
            Game1.Gui.HideHud = false;
            focusCam = false;
            Game1.player.HasMoved = false;
            Game1.player.CamOffset = Microsoft.Xna.Framework.Vector2.Zero;
            Game1.player.RemovePlayerControls = false;
        }
    }
}
