/*
 * Stages the scene where two pirates block the way to Morkla and then turn into enemies. Init
 * places two puppet pirates only while the main quest objective is at or before
 * jungles_getMorklaAccess. goPirates uses the same check, then locks the player, pans the camera
 * and starts a chain of dialogue lines. Each line is queued with the next method as its callback,
 * so the lines play strictly in order. The chain ends in shesHere, which changes the objective,
 * and goPlayer, which hands control back and swaps the puppets for live enemies.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace BlossomTales2
{
    public class CS_MorklaBarrier : CutScene
    {
        /// <summary>
        /// Both puppets are created only in putDownPirates, and every dialogue method dereferences
        /// them, so the chain must start only after Init has placed them.
        /// </summary>
        Puppet pirateSlash;
        Puppet pirateRapier;

        public CS_MorklaBarrier()
            : base()
        {
            Init();
        }

        public override void Init()
        {
            if (Game1.Globals.MainQuestObjective <= Globaler.MainGameObjective.jungles_getMorklaAccess)
            {
                putDownPirates();
            }
        }

        public void goPirates()
        {
            // This is the same test as Init, so the dialogue never runs while the puppets are
            // unset.
            if (Game1.Globals.MainQuestObjective <= Globaler.MainGameObjective.jungles_getMorklaAccess)
            {
                Game1.player.Direction = 2;
                Game1.player.RemovePlayerControls = true;
                focusCam = true;
                focusCameraOnTarget(new Vector2(1344, 688), 2.0f, talkPirates);
            }
        }

        public void talkPirates()
        {
            pirateSlash.bounce(4.2f, 0.2f, 1);
            // The speaking pirate bounces as each line is queued, and the callback passed to
            // AddLine runs the next step.
            Game1.Dialoger.AddLine("Pirate Pete: There! Now that bilge-eatin' lassie will never get to <P>Morkla!",rapierTalk);
        }
        public void rapierTalk()
        {
            pirateRapier.bounce(4.2f, 0.2f, 1);
            Game1.Dialoger.AddLine("Pirate Tom: Aye! Not without <R>bombs, she won't!",slashTalk);
        }
        public void slashTalk()
        {
            pirateSlash.bounce(4.2f, 0.2f, 1);
            Game1.Dialoger.AddLine("Pirate Pete: Keep it down, ya barnacle brain! The pipsqueak might hear ya!", slashTalk2);
        }
        public void slashTalk2()
        {
            pirateSlash.bounce(4.2f, 0.2f, 1);
            Game1.Dialoger.AddLine("Pirate Pete: If my stone stackin' blisters are for naught 'cause of ya big mouth, I'm makin' ya shark bait, savvy?", rapierTalk2);
        }
        public void rapierTalk2()
        {
            pirateRapier.bounce(4.2f, 0.2f, 1);
            Game1.Dialoger.AddLine("Pirate Tom: Aye aye. Consider these salty lips sealed, sir.",slashTalk3);
        }
        public void slashTalk3()
        {
            // The player is snapped to (676, 0, 746) and then walked by (120, 0, -76) toward (796,
            // 0, 670), so Lily walks up while the pirates keep talking, and the following lines
            // react to her.
            Game1.player.Position = new Vector3(676, 0, 746);
            Game1.player.Direction = 2;
            Game1.player.MoveToPosition(Game1.player.Position + new Vector3(120, 0 , -76), 2);

            pirateSlash.bounce(4.2f, 0.2f, 1);
            Game1.Dialoger.AddLine("Pirate Pete: Good! Besides, our <R>Bombs are kept safely at our <R>Beach <R>Hideout. So unless...",rapierTalk3);
        }
        public void rapierTalk3()
        {
            pirateRapier.bounce(4.2f, 0.2f, 1);
            Game1.Dialoger.AddLine("Pirate Tom: Oi! Sir, ya might wanna-", slashTalk4);
        }
        public void slashTalk4()
        {
            pirateSlash.bounce(4.2f, 0.2f, 1);
            Game1.Dialoger.AddLine("Pirate Pete: I'm talkin' here, ya scallywag! As I was sayin'...", slashTalk5);
        }
        public void slashTalk5()
        {
            // Pete is flipped as he spots the player; pirateRapier was already flipped when it was
            // placed.
            pirateSlash.Se = SpriteEffects.FlipHorizontally;
            pirateSlash.bounce(4.2f, 0.2f, 1);
            Game1.Dialoger.AddLine("Pirate Pete: Blimey, it's the little landlubber!!! Give no quarter, matey!", shesHere);
        }
        public void shesHere()
        {
            pirateRapier.bounce(4.2f, 0.2f, 1);
            Game1.Dialoger.AddLine("Pirate Tom: Yaaarrrrr!",goPlayer);
            // The objective changes as soon as the final line is queued, not when the line is
            // dismissed.
            Game1.Globals.MainQuestObjective = Globaler.MainGameObjective.jungles_getBombs;
        }
        public void putDownPirates()
        {
            pirateSlash = new Puppet("pirateSlash", new Vector3(1232, 0, 628));
            pirateRapier= new Puppet("pirateRapier", new Vector3(1404, 0, 628));
            // Only pirateRapier starts flipped; pirateSlash keeps its default facing until
            // slashTalk5.
            pirateRapier.Se = SpriteEffects.FlipHorizontally;

            puppets.Add(pirateRapier);
            puppets.Add(pirateSlash);

            puppetList.Add(pirateRapier);
            puppetList.Add(pirateSlash);
        }
        public void goPlayer()
        {
            Game1.Gui.AddGuiTicker(EquipableItem.IngredientList.MapUpdated, 1);

            focusCam = false;
            // Control returns at once, while the swap to combat enemies waits for the timer below.
            Game1.player.RemovePlayerControls = false;

            tweener.Timer(1f, 0f).OnComplete(() =>
                {
                    //Remove the intro pirates
                    pirateRapier.play("hide", "none", "none");
                    pirateSlash.play("hide", "none", "none");

                    //Add the combat pirates
                    PirateSlash slash = new PirateSlash(pirateSlash.getPosition());
                    PirateRapier rapier = new PirateRapier(pirateRapier.getPosition());
                    rapier.Se = SpriteEffects.FlipHorizontally;

                    slash.AttackRadius = new Point(1000, 500);
                    rapier.AttackRadius = new Point(1000, 500);

                    Game1.CurrentLevel.Enemies.Add(slash);
                    Game1.CurrentLevel.Enemies.Add(rapier);
                });
        } 

    }
}
