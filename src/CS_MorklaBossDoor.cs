/*
 * Runs the skull door that opens once both the blue and the green gem are placed. Init finds the
 * door light and adds the door and two hidden gem puppets. It then replays saved progress: each
 * placed gem is shown, and if both are placed, doorIsUp sets the raised end state without
 * animation. Placing a gem from the inventory locks the player, removes the item and, after a
 * timer, calls placeBlueGem or placeGreenGem. These record the flag and run the animated doorUp
 * once both flags are set. Update keeps the light's opacity in step with the water level and the
 * placedDoorLight flag.
 */
using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
    public class CS_MorklaBossDoor : CutScene
    {
        public Puppet door;
        public Puppet blueGem;
        public Puppet greenGem;
        public Light light;
        public CollisionRect colRec;

        public int action;

        public CS_MorklaBossDoor()
            : base()
        {
            Init();
        }

        public override void Init()
        {
            //Find the light
            foreach (Light l in Game1.CurrentLevel.Lights)
            {
                // The light is picked by an exact X of 776 (768 + 8); if several lights match, the
                // last one wins.
                if (l.position.X == 768 + 8)
                {
                    this.light = l;
                }
            }

            door = new Puppet("skullDoor", new Vector3(768 + 64, 0, 200));
            blueGem = new Puppet("blueGem", new Vector3(748+32,0, 216));
            greenGem = new Puppet("greenGem", new Vector3(884, 0, 216));
            blueGem.play("hide", "none", "none");
            greenGem.play("hide", "none", "none");

            
            puppets.Add(door);
            door.ForceZdepth = 3.561733f;
            puppets.Add(greenGem);
            puppets.Add(blueGem);

            // The light starts dark; doorIsUp or Update raise it later.
            light.opacity = 0;

            puppetList.Add(door);
            puppetList.Add(greenGem);
            puppetList.Add(blueGem);

            if (Game1.Globals.placedGreenGem)
            {
                addGreenGem();
            }
            if (Game1.Globals.placedBlueGem)
            {
                addBlueGem();
            }

            // Both flags set means the door was opened before, so its end state is applied
            // directly.
            if(Game1.Globals.placedGreenGem && Game1.Globals.placedBlueGem)
            {
                doorIsUp();
            }
        }

        public void AddBlueGemFromPlayer()
        {
            Game1.player.RemovePlayerControls = true;
            Game1.player.RemoveItem_NE(EquipableItem.ItemList.BlueGem, true, 1);
            
            tweener.Timer(1.3f, 0).OnComplete(() =>
                {
                    Game1.player.RemovePlayerControls = false;
                    placeBlueGem();

                    // If the player also holds the green gem, it is placed after another 1.0 timer
                    // with controls locked in between, so both gems go in without another call
                    // from outside.
                    if (Game1.player.Inventory_NE.Contains(EquipableItem.ItemList.GreenGem))
                    {
                        Game1.player.RemovePlayerControls = true;
                        tweener.Timer(1.0f, 0).OnComplete(AddGreenGemFromPlayer);
                    }
                });
        }

        public void AddGreenGemFromPlayer()
        {
            Game1.player.RemovePlayerControls = true;
            Game1.player.RemoveItem_NE(EquipableItem.ItemList.GreenGem, true, 1);

            tweener.Timer(1.3f, 0).OnComplete(() =>
            {
                Game1.player.RemovePlayerControls = false;
                placeGreenGem();
                // This mirrors the chaining in AddBlueGemFromPlayer, but in the other direction.
                if (Game1.player.Inventory_NE.Contains(EquipableItem.ItemList.BlueGem))
                {
                    Game1.player.RemovePlayerControls = true;
                    tweener.Timer(1.0f, 0).OnComplete(AddBlueGemFromPlayer);
                }
            });
        }
        public void addGreenGem()
        {
            greenGem.play("idle", "none", "none");
        }

        public void addBlueGem()
        {
            blueGem.play("idle", "none", "none");
        }

        public void focusOnDoor()
        {
            Game1.player.RemovePlayerControls = true;

            focusCameraOnTarget(new Vector2(832, 8 + 352), 1.5f, goNarr);
        }
        public void goNarr()
        {
            Game1.Narrator.AddLine("Grandpa: There ahead of <B>Lily was a giant skull and bones.", 12, "", null, 2000);
            Game1.Narrator.AddLine("Grandpa: The empty eye sockets stared back at her...", 12, goPlayer);
        }
        public void placeBlueGem()
        {
            blueGem.play("gleam", "none", "none");
            blueGem.bounce(4.2f, 0.2f, 1);
            Game1.makeLightOrb(blueGem.getPosition(), 9, 0.8f, 0f, 4f);
            Game1.playSoundCue("unlock_4");
            Game1.Globals.placedBlueGem = true;

            // placeGreenGem runs the same check, so doorUp starts from whichever gem is placed
            // second.
            if (Game1.Globals.placedBlueGem && Game1.Globals.placedGreenGem)
            {
                doorUp();
            }
        }

        
        public void placeGreenGem()
        {
            greenGem.play("gleam", "none", "none");
            greenGem.bounce(4.2f, 0.2f, 1);
            Game1.makeLightOrb(greenGem.getPosition(), 9, 0.8f, 0f, 4f);
            Game1.playSoundCue("unlock_4");
            Game1.Globals.placedGreenGem = true;

            if (Game1.Globals.placedBlueGem && Game1.Globals.placedGreenGem)
            {
                doorUp();
            }
        }
        public void doorUp()
        {
            Game1.player.RemovePlayerControls = true;
            focusCam = false;

            focusCameraOnTarget(new Vector2(768+64, 360), 1, null);

            Game1.playSoundCue("blank148");

            tweener.Timer(1.5f, 0).OnComplete(() =>
                {
                    Game1.makeScreenDust();
                    Game1.Camera.Shake(8, 0.95f);

                    greenGem.play("gleam", "none", "none");
                    blueGem.play("gleam", "none", "none");
                    door.Zdepth = 105;
                    blueGem.Zdepth = 106;
                    greenGem.Zdepth = 106;

                    // The door and both gems rise together to myY 72 with a BackIn ease, the same
                    // value that doorIsUp sets directly.
                    tweener.Tween(door, new { myY = 72}, 1, 0).Ease(Ease.BackIn);
                    tweener.Tween(blueGem, new { myY = 72}, 1, 0).Ease(Ease.BackIn);
                    tweener.Tween(greenGem, new { myY = 72}, 1, 0).Ease(Ease.BackIn);
                    // placedDoorLight is set only when the light tween ends, so Update's fade-in
                    // does not compete with this tween.
                    tweener.Tween(light, new { opacity = 255}, 1, 0).Ease(Ease.BackIn).OnComplete(()=>
                        {

                            Game1.playSoundCue("doorShut");
                            Game1.Camera.Shake(8, 0.95f);
                            Game1.Globals.placedDoorLight = true;
                            goPlayer();
                        });

                    // Collision rects at exactly X 768 are switched off so the doorway stops
                    // blocking; doorIsUp uses the same match.
                    foreach (LevelObject l in Game1.CurrentLevel.LevelObjects)
                    {
                        if (l is CollisionRect)
                        {
                            if (l.Position.X == 768)
                            {
                                l.Alive = false;
                            }
                        }
                    }

                    Game1.playSoundCue("pillarUp");
                });
        }

        /// <summary>
        /// Applies the end state of doorUp's animation in one step: collision off, light at 255,
        /// door and gems at myY 72, and the flag set.
        /// </summary>
        public void doorIsUp()
        {
            foreach (LevelObject l in Game1.CurrentLevel.LevelObjects)
            {
                if (l is CollisionRect)
                {
                    if (l.Position.X == 768)
                    {
                        l.Alive = false;
                    }
                }
            }

            light.opacity = 255;
            door.Zdepth = 105;
            blueGem.Zdepth = 106;
            greenGem.Zdepth = 106;
            door.myY = 72;
            blueGem.myY = 72;
            greenGem.myY = 72;
            Game1.Globals.placedDoorLight = true;
        }

        public void goPlayer()
        {
            focusCam = false;
            Game1.player.RemovePlayerControls = false;
        }

        public override void Update(GameTime gameTime)
        {
            // While the water is up, the light fades by 5 per update down to 0. Otherwise, once
            // the door has opened, it rises by 5 toward 255. From 0 that takes 51 updates (255 /
            // 5), and stepping down from 255 lands exactly on 0.
            if (Game1.WaterLevelUp)
            {
                if (light.opacity > 0)
                {
                    light.opacity -= 5;
                }
            }
            else
            {
                if (Game1.Globals.placedDoorLight)
                {
                    if (light.opacity < 255)
                    {
                        light.opacity += 5;
                    }
                }
            }
            base.Update(gameTime);
        }
    }

    

}
