/*
 * Sets up the vulture boss arena and plays the boss intro once. Init adds two rows of clouds,
 * drops every RaisingWall to zero height and raises Portal_Temple to at least 2. If the main quest
 * is already at or past beach_talkToVulture, Init only places a chest and sets inited, so the
 * intro is skipped. Otherwise Update waits until the player walks above Z 896 while the objective
 * is no later than castle_talkToWitch. It then chains initScene, dropVulture and startFight
 * through camera-focus, timer and dialogue callbacks, and the inited flag keeps that chain from
 * starting twice.
 */
using Microsoft.Xna.Framework;

namespace BlossomTales2
{
    public class CS_VultureBoss : CutScene
    {
        public CS_VultureBoss()
        {
            Init();
        }


        /// <summary>
        /// Set either by Init when the fight is already past or by Update just before initScene;
        /// once true, Update never starts the intro again.
        /// </summary>
        private bool inited = false;

        public override void Init()
        {
            // Only raises the value; a Portal_Temple already above 2 is left as it is.
            if (Game1.Globals.Portal_Temple < 2)
                Game1.Globals.Portal_Temple = 2;

            // Two rows of six clouds: this row lies near Z 500 to 555 and the next near Z 1500 to
            // 1580, and the rows differ only in the third constructor argument (1.5f here, 2000
            // below).
            Game1.CurrentLevel.LevelObjects.Add(new Cloud(new Vector3(200, 0, 555), false, 1.5f, 1));
            Game1.CurrentLevel.LevelObjects.Add(new Cloud(new Vector3(555, 0, 500), false, 1.5f, 0));
            Game1.CurrentLevel.LevelObjects.Add(new Cloud(new Vector3(1000, 0, 500), false, 1.5f, 1));
            Game1.CurrentLevel.LevelObjects.Add(new Cloud(new Vector3(1400, 0, 555), false, 1.5f, 1));
            Game1.CurrentLevel.LevelObjects.Add(new Cloud(new Vector3(1700, 0, 500), false, 1.5f, 0));
            Game1.CurrentLevel.LevelObjects.Add(new Cloud(new Vector3(2100, 0, 555), false, 1.5f, 1));

            Game1.CurrentLevel.LevelObjects.Add(new Cloud(new Vector3(200, 0, 1500), false, 2000, 1));
            Game1.CurrentLevel.LevelObjects.Add(new Cloud(new Vector3(650, 0, 1580), false, 2000, 0));
            Game1.CurrentLevel.LevelObjects.Add(new Cloud(new Vector3(1100, 0, 1580), false, 2000, 1));
            Game1.CurrentLevel.LevelObjects.Add(new Cloud(new Vector3(1400, 0, 1500), false, 2000, 1));
            Game1.CurrentLevel.LevelObjects.Add(new Cloud(new Vector3(1700, 0, 1530), false, 2000, 0));
            Game1.CurrentLevel.LevelObjects.Add(new Cloud(new Vector3(2100, 0, 1500), false, 2000, 1));

            // Every RaisingWall starts at height 0; dropVulture sets them back to 1 when the boss
            // appears.
            for (int n = 0; n < Game1.CurrentLevel.LevelObjects.Count; ++n)
            {
                if (Game1.CurrentLevel.LevelObjects[n] is RaisingWall)
                    Game1.CurrentLevel.LevelObjects[n].Size.Y = 0f;
            }

            // With the objective at or past beach_talkToVulture, the intro is marked done and only
            // the chest is placed, at X = Width * 32, the same X the intro walks the player to.
            if (Game1.Globals.MainQuestObjective >= Globaler.MainGameObjective.beach_talkToVulture)
            {
                inited = true;
                var chestSpawnPosition = new Vector3(Game1.CurrentLevel.Width * 32, 0, 640);
                Chest c = new Chest(chestSpawnPosition);
                c.IDNumber = 12;
                // The chest's frame depends on whether the grapple hook is already in the
                // inventory.
                if (Game1.player.Inventory.Contains(EquipableItem.ItemList.GrappleHook))
                    c.Frame = 7;

                Game1.CurrentLevel.LevelObjects.Add(c);
            }
        }

        /// <summary>
        /// The camera-focus call receives dropVulture as its callback, so the drop follows the
        /// two-second focus on (Width * 32, 584) while the player walks 180 units up in Z with no
        /// controls and no HUD.
        /// </summary>
        public void initScene()
        {
            Game1.SwitchBGMusic("stop", 0.01f, 1f);
            Game1.player.RemovePlayerControls = true;
            Game1.Gui.HideHud = true;
            Game1.player.MoveToPosition(new Vector3(Game1.CurrentLevel.Width * 32, 0, Game1.player.Position.Z - 180), 1);
            focusCameraOnTarget(new Vector2(Game1.CurrentLevel.Width * 32, 584), 2f, dropVulture);
        }

        public void dropVulture()
        {
            Game1.playSoundCue("blank177");
            Game1.Camera.Shake(8, 0.96f);

            // Restoring the walls to height 1 at the moment the boss spawns reverses what Init
            // did.
            for (int n = 0; n < Game1.CurrentLevel.LevelObjects.Count; ++n)
            {
                if (Game1.CurrentLevel.LevelObjects[n] is RaisingWall)
                    Game1.CurrentLevel.LevelObjects[n].Size.Y = 1f;
            }

            Game1.CurrentLevel.Enemies.Add(new BossVulture(new Vector3(768, 0, 448)));

            // Two seconds after the drop, the first enemy in the list bounces; the count check
            // only avoids an index error on an empty list. The taunt line then hands off to
            // startFight.
            tweener.Timer(2f, 0).OnComplete(delegate {
                if (Game1.CurrentLevel.Enemies.Count > 0)
                    Game1.CurrentLevel.Enemies[0].bounce(4.2f, .1f, 1);
                Game1.Dialoger.AddLine("Vulture: Oh, is it lunch time already?", startFight);
            });
        }

        /// <summary>
        /// Hands control and HUD back, switches to the boss music and calls StartFight on each
        /// BossVulture in the enemy list, so every vulture present starts together.
        /// </summary>
        public void startFight()
        {
            Game1.SwitchBGMusic("BT2_Boss_Mini", 2f, 1f);

            Game1.Gui.HideHud = false;
            Game1.player.RemovePlayerControls = false;
            Game1.playSoundCue("blank177");

            for (int n = 0; n < Game1.CurrentLevel.Enemies.Count; ++n)
            {
                if (Game1.CurrentLevel.Enemies[n] is BossVulture)
                    ((BossVulture)Game1.CurrentLevel.Enemies[n]).StartFight();
            }
        }

        public override void Update(GameTime gameTime)
        {
            // Once the grapple hook is held and its pickup animation has ended, the focus flag is
            // cleared and the player's camera offset is reset to zero, so this runs on a single
            // frame.
            if (focusCam && Game1.player.Inventory.Contains(EquipableItem.ItemList.GrappleHook) && Game1.player.CurrentAnimation != Player.Animations.GetItem)
            {
                focusCam = false;
                Game1.player.HasMoved = false;
                Game1.player.CamOffset = new Vector2(0, 0);
            }

            // For example, a player moving from Z 900 to Z 890 with the objective at
            // castle_talkToWitch or earlier triggers the intro; inited is set first so later
            // frames skip this block.
            if (!inited && Game1.Globals.MainQuestObjective <= Globaler.MainGameObjective.castle_talkToWitch && Game1.player.Position.Z < 896)
            {
                inited = true;
                initScene();
            }

            base.Update(gameTime);
        }
    }
}
