/*
 * Runs the mini-boss introduction. Init acts only while the main quest has not passed
 * beach_foundLedgeNote: it spawns the boss, takes away player control and the HUD, walks the
 * player toward the boss, and schedules the gate closing and the first dialog on the tweener. Each
 * dialog step passes the next method as its callback, so the chain always ends in goPlayer, which
 * starts the fight and hands control back.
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
    public class CS_FirstMate : CutScene
    {
        public CS_FirstMate()
        {
            Init();
        }

        public override void Init()
        {
            

            // This is an enum comparison, so the scene runs only while the objective is at or
            // before beach_foundLedgeNote. Past that point Init does nothing and no boss is
            // spawned here.
            if (Game1.Globals.MainQuestObjective <= Globaler.MainGameObjective.beach_foundLedgeNote)
            {
                Game1.SwitchBGMusic("stop", 0.01f, 1.0f);
                // The boss X is Width * 32, so a level 40 wide puts it at X 1280, Z 224.
                Game1.CurrentLevel.Enemies.Add(new BossFirstMate(new Vector3(Game1.CurrentLevel.Width * 32, 0, 224)));
                Game1.player.RemovePlayerControls = true;
                Game1.Gui.HideHud = true;
                // The target keeps the boss's X and sets Z to 64 less than the player's current Z,
                // so a player at Z 400 walks to Z 336.
                Game1.player.MoveToPosition(new Vector3(Game1.CurrentLevel.Width * 32, 0, Game1.player.Position.Z - 64), 1);

                Game1.player.EnteringDoor = false;
                Game1.player.EnteringDoorAmount = 0;

                // The gate closes at 0.5 and the first dialog starts at 1.2. Both timers run on
                // the same tweener.
                tweener.Timer(0.5f, 0).OnComplete(closeGate);

                tweener.Timer(1.2f, 0).OnComplete(firstDialog);
            }

        }

        public void closeGate()
        {
            DoorGate d = new DoorGate(new Vector3(448, 0, 500));
            d.Velocity.X = 2;
            d.Velocity.Y = 1;
            Game1.CurrentLevel.LevelObjects.Add(d);

        }

        public void firstDialog()
        {
            Game1.Dialoger.AddLine("First Pri-Mate: Goodness me! The least you can do is knock before rudely intruding into one's abode!");
            Game1.Dialoger.AddLine("First Pri-Mate: What discourtesy among today's youth! Like wild animals, I must say.", new Action(firstNarrator));

        }

        public void firstNarrator()
        {
            Game1.Narrator.AddLine("Chrys: Are you kidding, Grandpa? It's a monkey! He should talk like a monkey!", 1, new Action(dialog2));
        }

        public void dialog2()
        {
            Game1.Dialoger.AddLine("First Pri-Mate: Ahhh Ahhh, Oooh Oooh!", new Action(narrator2));
        }

        public void narrator2()
        {
            Game1.Narrator.AddLine("Lily: No, stop changing the story, <D>Chrys! I like the smart monkey!", 11, new Action(dialog3));
        }

        public void dialog3()
        {
            Game1.Dialoger.AddLine("First Pri-Mate: *cough* Pardon me. I must've swallowed a piece of banana peel unaware during brunch.");
            Game1.Dialoger.AddLine("First Pri-Mate: Now, to teach you some manners. Primitive behavior shan't be tolerated!", new Action(goPlayer));
        }

        public void goPlayer()
        {
            Game1.SwitchBGMusic("BT2_Boss_Mini", 2f, 1f);

            // This starts every BossFirstMate in the enemy list, not only the one Init added.
            for (int i = 0; i < Game1.CurrentLevel.Enemies.Count; i++)
            {
                if (Game1.CurrentLevel.Enemies[i] is BossFirstMate)
                {
                    ((BossFirstMate)Game1.CurrentLevel.Enemies[i]).StartFight();
                }
            }



            // This undoes the HUD and control lock from Init. No other method in this scene
            // restores them.
            Game1.Gui.HideHud = false;
            Game1.player.RemovePlayerControls = false;

        }

        public override void Update(GameTime gameTime)
        {
            // The camera resets only while focusCam is set and Flippers is in Inventory_NE. It
            // also waits until the player is no longer in the GetItem animation.
            if (focusCam && Game1.player.Inventory_NE.Contains(EquipableItem.ItemList.Flippers))
            {
                if (Game1.player.CurrentAnimation != Player.Animations.GetItem)
                {
                    focusCam = false;
                    Game1.player.HasMoved = false;
                    Game1.player.CamOffset = new Vector2(0, 0);
                }

            }

            base.Update(gameTime);
        }

    }
}
