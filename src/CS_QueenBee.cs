/*
 * Drives the queen bee encounter: a queen puppet stands at a fixed spot while the level's Furcoon
 * enemies are held idle until she asks for help. beginCutscene walks the player up to her,
 * queenTalk shows her plea, and startFight releases the enemies. Update then watches for the enemy
 * list to empty and runs the thank-you sequence once. Globals.QueenBee_State records progress, 0
 * before the fight and 1 after. On later loads, a state of 1 or more clears the enemies and leaves
 * the queen as a colliding NPC with dialog 150.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class CS_QueenBee : CutScene
    {
        #region fields
        Puppet queen;
        bool hasCompleted = false;
        #endregion

        #region constructor
        public CS_QueenBee()
            : base()
        {
           
            Init();
            queen = new Puppet("queenBee", new Vector3(936, 0, 1176));
            puppetList.Add(queen);
            puppets.Add(queen);
            queen.play("idle");

            // initEnemies runs first to set random timers; the branch below then either marks
            // every enemy dead or re-freezes them with forceIdle until startFight calls
            // initEnemies again.
            initEnemies();
            if (Game1.Globals.QueenBee_State >= 1)
            {
                foreach (Enemy enemy in Game1.CurrentLevel.Enemies)
                {
                    ((Furcoon)enemy).Alive = false;
                    
                }
                queen.collide = true;
                queen.isNPC = true;
                queen.DialogNum = 150;
            }
            else
            {
                foreach (Enemy enemy in Game1.CurrentLevel.Enemies)
                {
                    ((Furcoon)enemy).forceIdle = true;
                }
            }
        }
        #endregion

        #region methods

        #region init
        public override void Init()
        {
           

        }
        #endregion

        public void initEnemies()
        {
            foreach (Furcoon enemy in Game1.CurrentLevel.Enemies)
            {
                enemy.forceIdle = false;
                // Each enemy gets a random start value from 0 to 999, so they do not act in
                // lockstep.
                enemy.Timer = Game1.RandomNumber.Next(0, 1000);
            }
        }

        public void beginCutscene()
        {
            if (Game1.Globals.QueenBee_State == 0)
            {
                Game1.Gui.HideHud = true;
                Game1.player.RemovePlayerControls = true;
                // The camera goes to the queen's X and Z, and completion makes queenTalk run once
                // the player reaches the point below.
                focusCameraOnTarget(new Vector2(queen.getPosition().X, queen.getPosition().Z), 1);
                Game1.player.completion = queenTalk;
                Game1.player.MoveToPosition(new Vector3(928, 0, 1304), 1);
            }
        }
        public void queenTalk()
        {
            Game1.Dialoger.AddLine("Queen Bee: Miss Knight!!! Please save us!", startFight);
        }
        public void thankYou()
        {
            Game1.Show_HUD = false;
            queen.isNPC = true;
            queen.collide = true;
            queen.DialogNum = 150;
            // Setting the state here makes the constructor's state-1 branch apply on any later
            // load.
            Game1.Globals.QueenBee_State = 1;
            Game1.player.RemovePlayerControls = true;
            // myY is given a Z value, matching the spawn point (936, 0, 1176) that
            // returnToStartPos reuses; the queen glides over 1 second to the player's X and 100
            // less than the player's Z.
            tweener.Tween(queen, new {myX = Game1.player.Position.X,myY = Game1.player.Position.Z-100}, 1, 0.0f).OnComplete(speakThank);

            focusCameraOnTarget(new Vector2(Game1.player.Position.X, Game1.player.Position.Z), 1);
            
        }
        public void speakThank()
        {
            Game1.Dialoger.AddLine("Queen Bee: You've done it! You've saved us from those dreaded Furcoons!");
            Game1.Dialoger.AddLine("Queen Bee: Unfortunately, they've already stolen <H>10 <H>Honeycombs from our hives!");
            Game1.Dialoger.AddLine("Queen Bee: Bring the <H>10 <H>Honeycombs back to me and I shall grant you a sweet reward!", returnToStartPos);
        }
        public void returnToStartPos()
        {
            // Two seconds back to her spawn X and Z, while control is returned at once.
            tweener.Tween(queen, new { myX = 936, myY = 1176}, 2, 0.0f);
            goPlayer();
        }

        public void startFight()
        {
            initEnemies();
            goPlayer();
        }

        #region goPlayer
        public void goPlayer()
        {
            focusCam = false;
            Game1.Gui.HideHud = false;
            Game1.player.RemovePlayerControls = false;
            Game1.player.ClearPlayer();
            Game1.player.HasMoved = false;
            Game1.player.Direction = 3;
        }
        #endregion

        #region update
        public override void Update(GameTime gameTime)
        {

            // Both hasCompleted and the state set inside thankYou stop this from running again on
            // later frames.
            if (Game1.Globals.QueenBee_State == 0 && !hasCompleted && Game1.CurrentLevel.Enemies.Count == 0)
            {      
                hasCompleted = true;
                thankYou();
            }

            base.Update(gameTime);
        }
        #endregion
        #endregion
    }
}
