/*
 * Runs the Dr. Hekyll boss room. Init builds the coil and table puppets, then either spawns the
 * boss and starts the intro, or places the reward chest once Def_BossScientist is set. The intro
 * is a callback chain: initScene pans the camera, its arrival calls talk, and each dialogue line
 * names the next step until startFight returns play and starts every BossScientist. postFight and
 * changeLevel move the player to the next level through narration and a fade. Update runs
 * throughout and lights a random wall zombie at random intervals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;


namespace BlossomTales2
{
    public class CS_BossScientist : CutScene
    {
        private bool inited = false;
        Puppet coilLeft;
        Puppet coilLeftLight;
        Puppet coilRight;
        Puppet coilRightLight;
        Puppet table;

        /// <summary>
        /// Milliseconds until the next wall zombie lights up. It starts at 0 and is first reset
        /// only after it drops below zero in Update.
        /// </summary>
        int zombieTimer;

        public CS_BossScientist()
        {
            Init();
        }

        public override void Init()
        {

            //make coils
            coilLeft = new Puppet("scientistCoils", new Vector3(10.125f * 32f, 0, 2.625f * 32));
            // Each light sprite shares its coil's position: 10.125 * 32 puts the left pair at X
            // 324, and 2.625 * 32 puts both pairs at Z 84.
            coilLeftLight = new Puppet("scientistCoilLight", new Vector3(10.125f * 32f, 0, 2.625f * 32));
            coilLeftLight.IsLight = true;
            coilRight = new Puppet("scientistCoils", new Vector3(21.375f * 32f, 0, 2.625f * 32));
            coilRightLight = new Puppet("scientistCoilLight", new Vector3(21.375f * 32f, 0, 2.625f * 32));
            coilRightLight.IsLight = true;

            table = new Puppet("scientistTable", new Vector3(19.875f * 32, 0, 6 * 32));

            // The coils and table go into both puppet collections of the cutscene, while the two
            // light sprites go into Game1.LOPuppets instead.
            puppets.AddRange(new List<Puppet>() { coilLeft, coilRight, table });
            puppetList.AddRange(new List<Puppet>() { coilLeft, coilRight, table });

            Game1.LOPuppets.Add(coilLeftLight);
            Game1.LOPuppets.Add(coilRightLight);

            // Starting state: the table is on, the coils are off and their lights hidden. The
            // right coil uses the Left-suffixed animations here and in lightUpCoils.
            table.play("on", "none", "none");
            coilLeft.play("off", "none", "none");
            coilLeftLight.play("hide", "none", "none");
            coilRightLight.play("hide", "none", "none");
            coilRight.play("offLeft", "none", "none");

            if (!Game1.Globals.Def_BossScientist)
            {
                //add Scientist, prep room for cutscene
                Vector3 pos = new Vector3(Game1.CurrentLevel.Width * 32, 0, 9.5f * 32);
                // The boss is placed at X Width * 32, the same X that initScene sends the player
                // and camera to.
                Game1.CurrentLevel.Enemies.Add(new BossScientist(pos));

                initScene();
            }
            else
            {
                //spawn chest
                Chest chest = new Chest(new Vector3(Game1.CurrentLevel.Width * 32, 0, 14 * 32));
                chest.IDNumber = (int)Globaler.IDs.Chest.pokeScientist;

                // Objectives are compared as integers. Any objective at least 10 past
                // pok_gotNailbat shows the chest at frame 7, the frame the cyclops room also uses
                // when its chest's item is already owned.
                if ((int)Game1.Globals.MainQuestObjective >= (int)Globaler.MainGameObjective.pok_gotNailbat + 10)
                {
                    chest.Frame = 7;
                }

                Game1.CurrentLevel.LevelObjects.Add(chest);
            }

        }


        public void lightUpCoils()
        {
            // After half a second, one callback plays the sound, switches both coils and their
            // lights on and shakes the camera.
            tweener.Timer(0.5f, 0).OnComplete(delegate
            {
                Game1.playSoundCue("blank179");

                coilLeft.play("on", "ballsOut", "none");
                coilLeftLight.play("on", "hide", "none");

                Game1.Camera.Shake(12, 0.95f);

                coilRight.play("onLeft", "ballsOutLeft", "none");
                coilRightLight.play("onLeft", "hide", "none");

            });
        }


        //dr hekyll fight cutscene
        public void initScene()
        {
            // Music is stopped for the intro; startFight switches in the boss track.
            Game1.SwitchBGMusic("stop", 0.01f, 1);

            //add the door gates
            DoorGate DG = new DoorGate(new Vector3(20.375f * 32, 0, 22 * 32));
            // Two gates are placed at X 652 and 692 with Velocity.Y 0. startFight later sets
            // Velocity.Y to 1 on every DoorGate in the level.
            DG.Velocity.X = 2;
            DG.Velocity.Y = 0;
            DG.Row = 3;
            DG.Center.Y = (16 + 7);

            Game1.CurrentLevel.LevelObjects.Add(DG);

            DoorGate DG2 = new DoorGate(new Vector3(21.625f * 32, 0, 22 * 32));
            DG2.Velocity.X = 2;
            DG2.Velocity.Y = 0;
            DG2.Row = 3;
            DG2.Center.Y = (16 + 7);
            // The second gate's Zdepth is nudged so the two gates do not share the same depth
            // value.
            DG2.Zdepth += 0.01f;

            Game1.CurrentLevel.LevelObjects.Add(DG2);

            //move player in position
            Game1.player.RemovePlayerControls = true;
            Game1.Gui.HideHud = true;
            Game1.player.MoveToPosition(new Vector3(Game1.CurrentLevel.Width * 32, 0, 16 * 32), 1);

            //move camera down
            focusCameraOnTarget(new Vector2(Game1.CurrentLevel.Width * 32, 11 * 32), 2, talk);

            // Resets the door-entry flag and amount the player may still carry from entering the
            // room.
            Game1.player.EnteringDoor = false;
            Game1.player.EnteringDoorAmount = 0;

        }

        public void talk()
        {
            // Each talk step bounces the boss and queues one line whose callback is the next step,
            // so the chain advances only as each line is finished.
            bounceBoss();
            Game1.Dialoger.AddLine("Dr. Hekyll: What took you so long? My efficiency dropped between 5.08% and 6.30% without an assistant.", talk2);
        }
        public void talk2()
        {
            bounceBoss();
            Game1.Dialoger.AddLine("Dr. Hekyll: Don't worry; I already cleaned up your predecessor. The smell grew unbearable.", talk3);
        }
        public void talk3()
        {
            bounceBoss();
            Game1.Dialoger.AddLine("Dr. Hekyll: Now, make yourself useful and-", turnScientist);
        }

        public void turnScientist()
        {
            // Turns every BossScientist in the enemy list, then waits half a second before
            // resuming with talk4.
            for (int e = 0; e < Game1.CurrentLevel.Enemies.Count; e++)
            {
                if (Game1.CurrentLevel.Enemies[e] is BossScientist) { ((BossScientist)Game1.CurrentLevel.Enemies[e]).Turn(); }
            }

            tweener.Timer(0.5f, 0).OnComplete(delegate { this.talk4(); });
        }


        public void talk4()
        {
            bounceBoss();
            Game1.Dialoger.AddLine("Dr. Hekyll: Hmph. I imagine you're here for my ancient magic artifact.", talk5);
        }
        public void talk5()
        {
            bounceBoss();
            Game1.Dialoger.AddLine("Dr. Hekyll: Ever since it fell to my hands, I've had enough energy to power a legion of experiments.", talk6);
        }
        public void talk6()
        {
            bounceBoss();
            Game1.Dialoger.AddLine("Dr. Hekyll: All my evil ideas, once forced to slumber, are now alive and only limited by my ambition!", talk7);
        }
        public void talk7()
        {
            bounceBoss();
            // Two lines are queued, and only the second carries the startFight callback.
            Game1.Dialoger.AddLine("Dr. Hekyll: So you see, I'd sooner die than willingly forfeit it.");
            Game1.Dialoger.AddLine("Dr. Hekyll: Prepare to become my latest subject, thief!", startFight);
        }



        public void bounceBoss()
        {
            // Only the first enemy in the list is bounced; with an empty list nothing happens.
            if (Game1.CurrentLevel.Enemies.Count > 0)
            {
                Game1.CurrentLevel.Enemies[0].bounce(4.2f, 0.1f, 1);
            }
        }


        public void startFight()
        {
            //close doors
            foreach (LevelObject LO in Game1.CurrentLevel.LevelObjects)
            {
                if (LO is DoorGate)
                {
                    LO.Velocity.Y = 1;
                }
            }
            // Two collision grid cells are set to 1 along with the gate closing.
            Game1.CurrentLevel.Grid_Collision[11, 10] = 1;
            Game1.CurrentLevel.Grid_Collision[11, 11] = 1;

            //start scientist fight
            Game1.SwitchBGMusic("BT2_Boss_Main", 2, 1);
            Game1.Gui.HideHud = false;
            Game1.player.RemovePlayerControls = false;
            // Releasing focusCam, together with restoring controls and HUD, hands the camera and
            // player back before the boss starts.
            focusCam = false;

            //start the fight
            for (int e = 0; e < Game1.CurrentLevel.Enemies.Count; e++)
            {
                if (Game1.CurrentLevel.Enemies[e] is BossScientist) { ((BossScientist)Game1.CurrentLevel.Enemies[e]).StartFight(); }
            }

        }

        //after scientist hp <= 0
        public void postFight()
        {
            Game1.Gui.HideHud = true;
            Game1.player.Direction = 3;
            // Only the second narration line carries the changeLevel callback, so the level switch
            // follows both lines.
            Game1.Narrator.AddLine("Grandpa: At long last, <B>Lily possessed all three of the fabled key pieces!", 12, "", null, 2000);
            Game1.Narrator.AddLine("Grandpa: Well aware of her progress, the <A>Minotaur <A>King began setting his crafty plans in motion.", 12, changeLevel);
        }

        public void changeLevel()
        {
            // Camera offset and HasMoved are reset before the fade. FadeNewLevelName names the map
            // to load, and the quest objective advances in the same step.
            Game1.player.CamOffset = new Vector2(0); Game1.player.HasMoved = false;
            Game1.FadeOut = true;
            Game1.FadeAlpha = 1;
            Game1.TransitionType = Game1.Transitions.FadeBlack;
            Game1.FadeNewLevelName = "labyrinth-forge.tmx";

            Game1.Globals.MainQuestObjective = Globaler.MainGameObjective.lab_talkToBlacksmith;
        }


        public override void Update(GameTime gameTime)
        {



            //light up wall zombies
            if (zombieTimer < 0)
            {
                //generate the zombie list
                List<int> zombies = new List<int>();
                // Collects the indices of every WallZombie in LevelObjects, so the random pick
                // below indexes straight back into that list.
                for(int e = 0; e < Game1.CurrentLevel.LevelObjects.Count; e++)
                {
                    if (Game1.CurrentLevel.LevelObjects[e] is WallZombie)
                    {
                        zombies.Add(e);
                    }
                }

                //light up a random one
                Game1.CurrentLevel.LevelObjects[zombies[Game1.RandomNumber.Next(zombies.Count)]].Frame = 1;

                //new timer
                zombieTimer = Game1.RandomNumber.Next(500, 3000);

            }
            else
            {
                // Elapsed milliseconds are scaled by Game1.TimeDelta and truncated. At 16 ms with
                // a TimeDelta of 1, a 1000 ms wait drops below zero on the 63rd frame.
                zombieTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);}

            base.Update(gameTime);
        }

    }




}
