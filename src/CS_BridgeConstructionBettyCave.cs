/*
 * Runs the cave rescue of Betty while the main objective is dark_saveBetty; at any other objective
 * the constructor kills all enemies and every NPC_2. The rescue chains through callbacks: moveLily
 * walks the player and camera in and swaps the NPC for a puppet, goBetty and howl run the plea and
 * music, and goPlayer frees the player and wakes the wolves. Update makes a random wolf jump at
 * intervals until none remain, then calls thankYou once. speakBetty moves the objective to
 * dark_crossBridge, and leaveBetty walks Betty out before calling goPlayer again.
 */
namespace BlossomTales2
{
    public class CS_BridgeConstructionBettyCave : CutScene
    {
        private Puppet betty;
        /// <summary>
        /// Milliseconds until the next wolf gets upward velocity; it starts at 0, so the first jump
        /// comes on the first eligible Update.
        /// </summary>
        private int minoTimer;
        private bool hasCompleted;
        public CS_BridgeConstructionBettyCave()
        {
            if (Game1.Globals.MainQuestObjective != Globaler.MainGameObjective.dark_saveBetty)
            {
                foreach (Enemy wolf in Game1.CurrentLevel.Enemies)
                {
                    wolf.Alive = false;
                }
                foreach(LevelObject l in Game1.CurrentLevel.LevelObjects)
                {
                    if (l is NPC_2)
                    {
                        l.Alive = false;
                    }
                }
            }else
            moveLily();
        }
        public void moveLily()
        {
            Game1.player.RemovePlayerControls = true;
            Game1.Gui.HideHud = true;
            Game1.SwitchBGMusic("BT2_Cave", 0.01f, 1.0f);
            Game1.player.MoveToPosition(new Microsoft.Xna.Framework.Vector3(608, 0, 736), 1);
            focusCameraOnTarget(new Microsoft.Xna.Framework.Vector2(608, 336), 1f, goBetty);
            foreach (LevelObject l in Game1.CurrentLevel.LevelObjects)
            {
                if (l is NPC_2)
                {
                    l.Alive = false;
                    // The sprite name is "npc" plus IDNumber + 1, e.g. ID 3 gives "npc4"; with
                    // several NPC_2 objects, betty ends up as the last one.
                    betty = new Puppet("npc" + (l.IDNumber + 1), l.Position);
                    betty.showShadow = 1;
                    puppets.Add(betty);
                    betty.play("runDown");
                    puppetList.Add(betty);
                }
            }
        }
        public void goBetty()
        {
            betty.bounce(4.2f, 0.2f, 1);
            Game1.Dialoger.AddLine("Betty: You there! Please help me! These wolves are going to eat me!", howl);
        }
        public void howl()
        {
            Game1.playSoundCue("blank190");
            tweener.Timer(1f, 0).OnComplete(() => { Game1.SwitchBGMusic("BT2_Boss_Mini", 2.0f, 1f);  goPlayer(); });
        }
        public void goPlayer()
        {
            // Only leaveBetty fades Betty below 0.9 alpha, so the map ticker appears on the final
            // call and not after howl.
            if (betty.Alpha < 0.9f)
            {
                Game1.Gui.AddGuiTicker(EquipableItem.IngredientList.MapUpdated, 1);
            }
            Game1.Gui.HideHud = false;
            focusCam = false;
            Game1.player.HasMoved = false;
            Game1.player.CamOffset = Microsoft.Xna.Framework.Vector2.Zero;
            Game1.player.RemovePlayerControls = false;
            initEnemies();
        }
        public void thankYou()
        {
            Game1.player.RemovePlayerControls = true;
            Game1.Gui.HideHud = true;
            Game1.player.completion = speakBetty;
            Game1.player.MoveToPosition(new Microsoft.Xna.Framework.Vector3(608, 0, 448), 1);
            Game1.SwitchBGMusic("BT2_Cave", 0.01f, 1.0f);
            focusCameraOnTarget(new Microsoft.Xna.Framework.Vector2(608, 336), 1f);
        }
        public void speakBetty()
        {
            Game1.player.Direction = 1;
            betty.play("idleDown");
            betty.bounce(4.2f, 0.2f, 1);
            Game1.Dialoger.AddLine("Betty: Thank you so much for rescuing me! I thought I was a goner!!");
            Game1.Dialoger.AddLine("Betty: Welp, I had better get back to work! Thanks again!", leaveBetty);
            Game1.Globals.MainQuestObjective = Globaler.MainGameObjective.dark_crossBridge;
        }
        public void leaveBetty()
        {
            betty.play("runDown");
            tweener.Tween(betty, new { myZ = 844 }, 2f, 0);
            tweener.Tween(betty, new { Alpha = 0 }, 0.15f, 2-0.15f).OnComplete(goPlayer);
        }
        public void initEnemies()
        {
            // Every enemy is cast to Wolf, so any other enemy type throws InvalidCastException;
            // each wolf gets a random Timer from 0 to 999.
            foreach (Wolf wolf in (Game1.CurrentLevel.Enemies))
            {
                    wolf.forceIdle = false;
                wolf.Timer = Game1.RandomNumber.Next(0, 1000);
            }
        }
        public override void Update(Microsoft.Xna.Framework.GameTime gameTime)
        {
            if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.dark_saveBetty){
                if (Game1.CurrentLevel.Enemies.Count > 0)
                {
                    if (minoTimer <= 0)
                    {
                        Game1.CurrentLevel.Enemies[Game1.RandomNumber.Next(Game1.CurrentLevel.Enemies.Count)].Velocity.Y = 3f;
                        minoTimer = Game1.RandomNumber.Next(100, 500);
                    }else
                    {
                        // Counts down by scaled elapsed milliseconds; the reset to 100–499 sets
                        // the gap between jumps.
                        minoTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    }
                }else if (!hasCompleted)
                {
                    // The flag keeps thankYou from running again on later frames while the
                    // objective is still unchanged.
                    hasCompleted = true;
                    thankYou();
                }
            }
            if (focusCam)
            {
                foreach(Wolf wolf in Game1.CurrentLevel.Enemies)
                {
                    wolf.Update(gameTime);
                }
            }
            base.Update(gameTime);
        }
    }
}
