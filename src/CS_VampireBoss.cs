/*
 * Runs the vampire boss intro, or, for later quest objectives, places only a chest. In the intro
 * case, Update waits until the player's Z drops below 1280 and then calls initScene once, guarded
 * by inited. A chain of timers and dialogue callbacks then shuts two gates, opens the coffin,
 * spawns the boss, plays Vlad's lines and the sword-draw pose. startFight then hands control back
 * and starts every BossVampire. The coffin puppet exists only in the intro case, and only that
 * path reaches the methods that use it.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;

namespace BlossomTales2
{
    public class CS_VampireBoss : CutScene
    {
        /// <summary>
        /// Stays false until the scene starts. Init sets it true in the chest case, so Update never
        /// calls initScene there.
        /// </summary>
        private bool inited = false;
        private Puppet coffinOpen;

        public CS_VampireBoss()
        {
            Init();
        }

        public override void Init()
        {
            // Quest objectives up to dark_headToVlad mean the boss hasn't been beaten. Later ones skip the
            // scene and place only the reward chest.
            if (Game1.Globals.MainQuestObjective <= Globaler.MainGameObjective.dark_headToVlad)
            {
                coffinOpen = new Puppet("coffinOpen", new Vector3(688 + 60, 0f, 188f));
                coffinOpen.play("closed", "none", "none");
                puppets.Add(coffinOpen);
            }
            else
            {
                inited = true;
                Chest chest = new Chest(new Vector3(Game1.CurrentLevel.Width * 32, 0f, 448f));
                chest.IDNumber = 13;
                // If the RexTeleporter is already in the inventory, the chest is shown with frame
                // 7.
                if (Game1.player.Inventory.Contains(EquipableItem.ItemList.RexTeleporter))
                {
                    chest.Frame = 7;
                }
                Game1.CurrentLevel.LevelObjects.Add(chest);
            }
        }

        public void initScene()
        {
            Game1.SwitchBGMusic("stop", 0.01f, 1f);
            #region doors
            // Two gates 40 apart, at X 652 and X 692 with Z 704, each with X velocity 2. door2's
            // depth is nudged by 0.01 so the overlapping pair never tie.
            DoorGate door1 = new DoorGate(new Vector3(652, 0, 704));
            door1.Velocity.X = 2f;
            door1.Velocity.Y = 0f;
            door1.Row = 3;
            door1.Center.Y = 23;
            Game1.CurrentLevel.LevelObjects.Add(door1);

            DoorGate door2 = new DoorGate(new Vector3(652 + 40, 0, 704));
            door2.Velocity.X = 2f;
            door2.Velocity.Y = 0f;
            door2.Row = 3;
            door2.Center.Y = 23;
            door2.Zdepth += 0.01f;
            Game1.CurrentLevel.LevelObjects.Add(door2);
            #endregion
            Game1.player.RemovePlayerControls = true;
            Game1.Gui.HideHud = true;
            // The player walks to (Width * 32, 512) while the camera pans to Z 352 over 2 s. The
            // camera's completion closes the doors.
            Game1.player.MoveToPosition(new Vector3(Game1.CurrentLevel.Width * 32, 0, 512), 1);
            focusCameraOnTarget(new Vector2(Game1.CurrentLevel.Width * 32, 352), 2f, () => closeDoor());
            Game1.player.EnteringDoor = false;
            Game1.player.EnteringDoorAmount = 0;
        }

        public void closeDoor()
        {
            // Marks collision cells [11,10] and [11,11] solid, and gives every DoorGate a Y
            // velocity of 1.
            Game1.CurrentLevel.Grid_Collision[11, 10] = 1; Game1.CurrentLevel.Grid_Collision[11, 11] = 1;
            foreach (LevelObject o in Game1.CurrentLevel.LevelObjects)
            {
                if (o is DoorGate)
                {
                    o.Velocity.Y = 1f;
                }
            }
            Game1.Camera.Shake(6, 0.98f);
            // A 0.5 s timer, repeated twice, plays a sound and flashes black. The coffin opens at
            // 1.2 s and the boss spawns at 2.2 s, both measured from this call.
            tweener.Timer(0.5f, 0).Repeat(2).OnBegin(() => { Game1.playSoundCue("blank135"); Game1.fadeController.flashScreen(Color.Black, null, 0, 1, 0.2f, true, 1); });

            tweener.Timer(1.2f, 0).OnComplete(() => { coffinOpen.play("open", "none", "none"); });

            tweener.Timer(2.2f, 0).OnComplete(() => spawnVampire());
        }

        public void spawnVampire()
        {
            Game1.Camera.Shake(6, 0.98f);
            // The spawn point is centre X at Z 384, and the effects are offset 48 on Y. The boss
            // is added 0.1 s after the effects, and the talk starts at 1.5 s.
            Vector3 pos = new Vector3(Game1.CurrentLevel.Width * 32, 0f, 384f);
            Game1.Particles.Add(new SpinParticleControl(pos + new Vector3(0f, 48f, 0f), 0f, 0.3f, 2f, 10f, 100, 25));
            Game1.playSoundCue("blank152");
            Game1.makeParticleExplosion(pos + new Vector3(0, 48f, 0), Color.Black, 55, 10, 0.5f);
            tweener.Timer(0.1f, 0).OnComplete(() => { Game1.CurrentLevel.Enemies.Add(new BossVampire(pos)); });
            tweener.Timer(1.5f, 0).OnComplete(() => vampTalk());
        }

        public void vampTalk()
        {
            // Each of Vlad's lines bounces the first enemy, if there is one.
            if (Game1.CurrentLevel.Enemies.Count > 0) { Game1.CurrentLevel.Enemies[0].bounce(4.2f, 0.1f, 1); }
            Game1.Dialoger.AddLine("Vlad: Jaaahhh, I am finally avake! Did you release Vlad, little child?", () => vampTalk2());
        }
        public void vampTalk2()
        {
            if (Game1.CurrentLevel.Enemies.Count > 0) { Game1.CurrentLevel.Enemies[0].bounce(4.2f, 0.1f, 1); }
            Game1.Dialoger.AddLine("Vlad: VONDERFUL! Vlad is famished and smells a vorld full of varm prey.", () => vampTalk3());
        }
        public void vampTalk3()
        {
            if (Game1.CurrentLevel.Enemies.Count > 0) { Game1.CurrentLevel.Enemies[0].bounce(4.2f, 0.1f, 1); }
            Game1.Dialoger.AddLine("Vlad: After feeding, Vlad will find a tall vampire voman to be his vife. Jaah, vat a time to be undead!", () => lilyDrawSword());
        }
        public void lilyDrawSword()
        {
            Game1.player.bounce(4.2f, 0.1f, 1);
            // Puppet mode lets the frames be set directly. Frames 6, 7 and 8 with sword frames 1,
            // 2 and 3 play at 0, 0.05 and 0.1 s, and vampTalk4 follows at 1 s.
            Game1.player.PuppetMode = true;
            Game1.player.PuppetFrame = 6;
            Game1.player.PuppetRow = 3;
            Game1.player.PuppetSwordFrame = 1;
            tweener.Timer(0.05f, 0).OnComplete(() =>
            {
                Game1.player.bounce(4.2f, 0.1f, 1);
                Game1.player.PuppetFrame = 7;
                Game1.player.PuppetSwordFrame = 2;
            });
            tweener.Timer(0.1f, 0).OnComplete(() => { Game1.player.PuppetFrame = 8; Game1.player.PuppetSwordFrame = 3; });
            tweener.Timer(1f, 0).OnComplete(() => vampTalk4());
        }
        public void vampTalk4()
        {
            if (Game1.CurrentLevel.Enemies.Count > 0) { Game1.CurrentLevel.Enemies[0].bounce(4.2f, 0.1f, 1); }
            Game1.Dialoger.AddLine("Vlad: Vat are you doing? You dare stand in Vlad's way? So be it.", () => vampTalk5());
        }
        public void vampTalk5()
        {
            if (Game1.CurrentLevel.Enemies.Count > 0) { Game1.CurrentLevel.Enemies[0].bounce(4.2f, 0.1f, 1); }
            Game1.Dialoger.AddLine("Vlad: A fate vorse than death avvaits you! JAAAAAAAHHH!!", () => startFight());
        }
        public void startFight()
        {
            Game1.player.PuppetMode = false;
            Game1.player.PuppetSwordFrame = -1;
            Game1.SwitchBGMusic("BT2_Boss_Mini", 2f, 1f); Game1.Gui.HideHud = false;
            Game1.player.RemovePlayerControls = false;
            focusCam = false;
            // Starts the fight on every BossVampire in the enemy list.
            for(int i = 0; i < Game1.CurrentLevel.Enemies.Count; ++i)
            {
                if(Game1.CurrentLevel.Enemies[i] is BossVampire)
                {
                    (Game1.CurrentLevel.Enemies[i] as BossVampire).StartFight();
                }
            }
        }

        public override void Update(GameTime gameTime)
        {
            // While the camera is held, a player who already has the RexTeleporter gets the camera
            // back once not in the GetItem animation, and the camera offset is reset.
            if(focusCam)
            {
                if(Game1.player.Inventory.Contains(EquipableItem.ItemList.RexTeleporter))
                {
                    if(Game1.player.CurrentAnimation != Player.Animations.GetItem)
                    {
                        focusCam = false;
                        Game1.player.HasMoved = false;
                        Game1.player.CamOffset = Vector2.Zero;
                    }
                }
            }
            if(!inited)
            {
                // The scene triggers once, when the player's Z drops below 1280 (20 * 64).
                if(Game1.player.Position.Z < 20 * 64)
                {
                    inited = true;
                    initScene();
                }
            }
            base.Update(gameTime);
        }
    }
}
