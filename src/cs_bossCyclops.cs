/*
 * Sets up the cyclops boss room. Init adds four mirror posts, then checks the quest objective.
 * Early on, it moves the camera overriders 2000 units along X and flattens the rex_cyclopes walls,
 * so Update can start the intro when the player enters a trigger area. Later on, it places the
 * mirror shield chest, removes the overriders and sets inited so the intro never runs. The intro
 * is a callback chain from initScene through talk to talk7, ending in startFight, which shifts the
 * overriders back and starts every BossCyclops.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;


namespace BlossomTales2
{
    public class CS_BossCyclops : CutScene
    {
        /// <summary>
        /// Once true, Update stops checking the trigger area. Init sets it when the boss is already
        /// past; Update sets it when the intro starts.
        /// </summary>
        bool inited;

        public CS_BossCyclops()
        {
            Init();
        }

        public override void Init()
        {
            //add mirror posts
            Game1.CurrentLevel.LevelObjects.Add(new MirrorPost(new Vector3(47 * 32, 0, 41 * 32)));
            Game1.CurrentLevel.LevelObjects.Add(new MirrorPost(new Vector3(47 * 32, 0, 51 * 32)));

            Game1.CurrentLevel.LevelObjects.Add(new MirrorPost(new Vector3(69 * 32, 0, 41 * 32)));
            Game1.CurrentLevel.LevelObjects.Add(new MirrorPost(new Vector3(69 * 32, 0, 51 * 32)));

            // Compares integer values: any objective up to 10 past pok_hopAsleep counts as before
            // the fight.
            if ((int)Game1.Globals.MainQuestObjective <= (int)Globaler.MainGameObjective.pok_hopAsleep + 10)
            {
                foreach (LevelObject LO in Game1.CurrentLevel.LevelObjects)
                {
                    if (LO is CameraOverrider)
                    {
                        // This +2000 shift is undone in startFight.
                        LO.Position.X += 2000;
                    }

                    if (LO is RaisingWall && LO.IDNumber == (int)Globaler.IDs.RaisingWall.rex_cyclopes)
                    {
                        // Size.Y 0 keeps the walls flat until talk sets it to 1.
                        LO.Size.Y = 0;
                    }

                }
            }
            else
            {
                Chest chest = new Chest(new Vector3(58 * 32, 0, 44 * 32));

                chest.IDNumber = (int)Globaler.IDs.Chest.pokeCyclopes_mirrorShield;
                // Frame 7 is set when the mirror shield is already in the inventory.
                if (Game1.player.Inventory.Contains(EquipableItem.ItemList.MirrorShield))
                {
                    chest.Frame = 7;
                }

                Game1.CurrentLevel.LevelObjects.Add(chest);

                foreach (LevelObject LO in Game1.CurrentLevel.LevelObjects)
                {
                    if (LO is CameraOverrider)
                    {
                        LO.Alive = false;
                        // An overrider is not a raising wall, so move on to the next object.
                        continue;
                    }

                    if (LO is RaisingWall && LO.IDNumber == (int)Globaler.IDs.RaisingWall.rex_cyclopes)
                    {
                        LO.Size.Y = 0;
                    }

                }



                //stop the cutscene
                inited = true;
            }

        }

        public void initScene()
        {
            Game1.SwitchBGMusic("stop", 0.01f, 1);

            //add cyclops
            Vector3 pos = new Vector3(58 * 32, 0, 45 * 32);
            // The boss goes to (1856, 1440), the player walks to (1856, 1600), and the camera pans
            // to (1856, 1472), where its arrival calls talk.
            Game1.CurrentLevel.Enemies.Add(new BossCyclops(pos));

            //move player in position
            Game1.player.RemovePlayerControls = true;
            Game1.Gui.HideHud = true;
            Game1.player.MoveToPosition(new Vector3(58 * 32, 0, 50 * 32), 1);

            //move camera down
            focusCameraOnTarget(new Vector2(58 * 32, 46 * 32), 2, talk);

            // Resets RexTeleport_State to 0 as the intro begins.
            Game1.player.RexTeleport_State = 0;
        }

        public void talk()
        {
            foreach (LevelObject LO in Game1.CurrentLevel.LevelObjects)
            {
                if (LO is RaisingWall && LO.IDNumber == (int)Globaler.IDs.RaisingWall.rex_cyclopes)
                {
                    // The walls get Size.Y 1 when the first line starts, after staying at 0 since
                    // Init.
                    LO.Size.Y = 1;
                }
            }

            // Only the first enemy is bounced, and only when one exists; talk3 and talk6 are
            // Lily's lines and skip the bounce.
            if (Game1.CurrentLevel.Enemies.Count > 0)
            {
                Game1.CurrentLevel.Enemies[0].bounce(4.2f, 0.1f, 1);
            }

            Game1.Dialoger.AddLine("Cyclops: Sttttrraaannngggeerrr...", talk2);
        }

        public void talk2()
        {
            if (Game1.CurrentLevel.Enemies.Count > 0)
            {
                Game1.CurrentLevel.Enemies[0].bounce(4.2f, 0.1f, 1);
            }

            Game1.Dialoger.AddLine("Cyclops: Sssmmmaaaaasshhh...", talk3);
        }

        public void talk3()
        {
            Game1.Dialoger.AddLine("Lily: We don't need to fight!");
            Game1.Dialoger.AddLine("Lily: You've done bad things under the <A>Minotaur <A>King's orders, but I can defeat him. You'd all be free!", talk4);
        }

        public void talk4()
        {
            if (Game1.CurrentLevel.Enemies.Count > 0)
            {
                Game1.CurrentLevel.Enemies[0].bounce(4.2f, 0.1f, 1);
            }

            Game1.Dialoger.AddLine("Cyclops: Nnooo oonne leeavess...", talk5);
        }

        public void talk5()
        {
            if (Game1.CurrentLevel.Enemies.Count > 0)
            {
                Game1.CurrentLevel.Enemies[0].bounce(4.2f, 0.1f, 1);
            }

            Game1.Dialoger.AddLine("Cyclops: Nnooo ooonee eeenterrrsss casstttlee...", talk6);
        }

        public void talk6()
        {
            Game1.Dialoger.AddLine("Lily: Fine, but I didn't get this far to fail now!", talk7);
        }

        public void talk7()
        {
            if (Game1.CurrentLevel.Enemies.Count > 0)
            {
                Game1.CurrentLevel.Enemies[0].bounce(4.2f, 0.1f, 1);
            }

            Game1.Dialoger.AddLine("Cyclops: Dddddiiiiiieeee...", startFight);
        }

        public void startFight()
        {
            //start cyclops fight
            Game1.SwitchBGMusic("BT2_Boss_Mini", 2, 1);
            Game1.Gui.HideHud = false;
            Game1.player.RemovePlayerControls = false;
            focusCam = false;

            //move the camera overriders back
            foreach (LevelObject LO in Game1.CurrentLevel.LevelObjects)
            {
                if (LO is CameraOverrider)
                {
                    // Undoes the +2000 from Init. Only the early-objective path reaches this
                    // point, since the other path removes the overriders and never starts the
                    // intro.
                    LO.Position.X -= (2000);
                }
            }

            for (int e = 0; e < Game1.CurrentLevel.Enemies.Count; e++)
            {
                if (Game1.CurrentLevel.Enemies[e] is BossCyclops) { ((BossCyclops)Game1.CurrentLevel.Enemies[e]).StartFight(); }
            }

        }


        public override void Update(GameTime gameTime)
        {

            if (!inited)
            {
                // The trigger area spans X 1728 to 1919 and Z 1856 to 1919, tested with the
                // player's X and Z.
                Rectangle rt = new Rectangle(54 * 32, 58 * 32, 6 * 32, 2 * 32);

                if (rt.Contains((int)Game1.player.Position.X, (int)Game1.player.Position.Z))
                {
                    // inited is set before initScene so the intro starts only once.
                    inited = true;

                    initScene();
                }
            }

            base.Update(gameTime);

        }

    }
}
