/*
 * Runs the canyon town arrival: the mayor and villagers argue, grandpa narrates, Lily volunteers
 * and is sent east with a gold reward, and a beggar can turn into a fairy and give a heart piece.
 * Init builds the beggar and, while the quest has not passed canyons_headToTown, stages seven
 * NPC_2 and starts the chain popLily, launchNarration, moveLilyDown, heyLook, goPlayer through
 * dialogue callbacks and timers. The beggar chain runs beggarComplete, transformBeggar,
 * revealFairy, giveHeart and flyAway in that order and works on the shared beggar puppet.
 * enterTop, set once in Init, picks which of two spots the player is staged at.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace BlossomTales2
{
    public class CS_CanyonTown : CutScene
    {
        /// <summary>
        /// Created in Init only while beggarState is below 5; every step of the fairy chain uses
        /// it.
        /// </summary>
        public Puppet beggar;
        /// <summary>
        /// False when the player's X is below 64 at load, true otherwise; picks between the top
        /// spot (1184, 384) and the left spot (616, 740).
        /// </summary>
        private bool enterTop;

        public CS_CanyonTown()
        {
            Init();
        }

        public override void Init()
        {
            if (Game1.Globals.beggarState < 5)
            {
                beggar = new Puppet("beggar", new Vector3(980.0f, 0.0f, 1616.0f));
                beggar.play("sit", "none", "none");
                beggar.collide = true;
                beggar.isNPC = true;
                beggar.DialogNum = 163;
                puppets.Add(beggar);
                puppetList.Add(beggar);
            }

            if (Game1.Globals.MainQuestObjective <= Globaler.MainGameObjective.canyons_headToTown)
            {
                Game1.Gui.HideHud = true;
                // The three NPC_2 created here start at the origin and are positioned together
                // with the others below.
                List<NPC_2> guys = new List<NPC_2>();

                NPC_2 mayor = new NPC_2(Vector3.Zero);
                mayor.IDNumber = 46;
                Game1.CurrentLevel.LevelObjects.Add(mayor);

                NPC_2 villagerMan = new NPC_2(Vector3.Zero);
                villagerMan.IDNumber = 45;
                Game1.CurrentLevel.LevelObjects.Add(villagerMan);

                NPC_2 speedyDig = new NPC_2(Vector3.Zero);
                speedyDig.IDNumber = 47;
                speedyDig.linePointer = 104;
                Game1.CurrentLevel.LevelObjects.Add(speedyDig);

                foreach (LevelObject l in Game1.CurrentLevel.LevelObjects)
                {
                    if (l is NPC_2)
                    {
                        // Every NPC_2 except ID 47 gets line pointer 202, and all have
                        // TotalWayPoints set to 0.
                        if ((l as NPC_2).IDNumber != 47) (l as NPC_2).linePointer = 202;
                        guys.Add(l as NPC_2);
                        (l as NPC_2).TotalWayPoints = 0;
                    }
                }

                // guys follows LevelObjects order, so the three NPCs added above come after any
                // NPC_2 already in the level; at least seven must be present or these indexes
                // throw. Entries 3 to 5 are mirrored.
                guys[0].Position = new Vector3(1144.0f, 0.0f, 716.0f);
                guys[1].Position = new Vector3(1176.0f, 0.0f, 816.0f);
                guys[2].Position = new Vector3(1292.0f, 0.0f, 860.0f);
                guys[3].Position = new Vector3(1428.0f, 0.0f, 840.0f);
                guys[3].Se = Microsoft.Xna.Framework.Graphics.SpriteEffects.FlipHorizontally;
                guys[4].Position = new Vector3(1496.0f, 0.0f, 768.0f);
                guys[4].Se = Microsoft.Xna.Framework.Graphics.SpriteEffects.FlipHorizontally;
                guys[5].Position = new Vector3(1500.0f, 0.0f, 684.0f);
                guys[5].Se = Microsoft.Xna.Framework.Graphics.SpriteEffects.FlipHorizontally;
                guys[6].Position = new Vector3(1316.0f, 0.0f, 656.0f);

                Game1.player.EnteringDoor = false;
                Game1.player.EnteringDoorAmount = 0;

                // For example, a player at X 20 gives enterTop false and the left spot, while one
                // at X 1184 gives true and the top spot.
                if (Game1.player.Position.X < 64.0f)
                {
                    enterTop = false;
                }
                else
                {
                    enterTop = true;
                }

                // Controls stay locked from here until goPlayer.
                Game1.player.RemovePlayerControls = true;

                // After 1 s the camera spends 2 s panning to (1312, 764), inside the crowd, and
                // popLily starts when the pan ends.
                tweener.Timer(1.0f, 0.0f).OnComplete(delegate() { focusCameraOnTarget(new Vector2(1312, 764), 2.0f, () => popLily()); });
            }
        }


        public void beggarComplete()
        {
            // Controls stay locked for the whole fairy sequence; only flyAway's completion returns
            // them.
            Game1.player.RemovePlayerControls = true;
            tweener.Timer(2.0f, 0.0f).OnComplete(delegate()
            {
                Game1.Dialoger.AddLine("Beggar Woman: You are too kind.", () => transformBeggar());
            });
        }

        public void transformBeggar()
        {
            Game1.playSoundCue("blank148");
            // revealFairy runs 1.7 s after the transformation cue.
            tweener.Timer(1.7f, 0.0f).OnComplete(() => revealFairy());
        }

        public void giveHeart()
        {
            Game1.player.GiveItem(EquipableItem.ItemList.HeartQ_1);
            // The farewell line is queued from OnBegin of a 3 s timer started after the item is
            // given; its callback sends the fairy away.
            tweener.Timer(3.0f, 0.0f).OnBegin(delegate()
            {
                Game1.Dialoger.AddLine("Beggar Fairy: Farewell.", () => flyAway());
            });
        }

        public void flyAway()
        {
            // The position is copied before the tween. Z goes to a fixed 500 while X moves 500
            // right, e.g. from (980, 1616) to (1480, 500) over 3 s, after which the fairy is
            // marked dead and controls return.
            Vector3 oldPos = new Vector3(beggar.getPosition().X, beggar.getPosition().Y, beggar.getPosition().Z);
            tweener.Tween(beggar, new { myZ = 500, myX = oldPos.X + 500.0f }, 3.0f, 0.0f).OnComplete(delegate()
            {beggar.Alive = false; Game1.player.RemovePlayerControls = false; });
        }

        public void popLily()
        {
            // Places the player at the entry spot chosen by enterTop; launchNarration repeats the
            // same placement.
            if (enterTop)
            {
                Game1.player.Position = new Vector3(1184.0f, 0.0f, 384.0f);
            }
            else
            {
                Game1.player.Position = new Vector3(616.0f, 0.0f, 740.0f);
            }
            Game1.Dialoger.AddLine("Villager: As if the bandits weren't enough trouble! Now we gotta deal with rock monsters?");
            Game1.Dialoger.AddLine("Villager: Do something about them, mayor! What's the plan?");
            Game1.Dialoger.AddLine("Mayor: *ahem* Rock creatures? I haven't seen any rock creatures...*cough*");
            Game1.Dialoger.AddLine("Villager: Are you kidding? They're crushin' all our juicy cacti!");
            Game1.Dialoger.AddLine("Villager: They're kicking up storms... literally! I've had burning sinuses for weeks!");
            Game1.Dialoger.AddLine("Villager: They stepped on my pet chinchilla! Squeakers lived, but still!");
            Game1.Dialoger.AddLine("Mayor: *gulp* Ohh, THOSE rock creatures! Yes, well, your beloved mayor has been hard at work.");
            Game1.Dialoger.AddLine("Mayor: I have it on good authority that those monsters are being summoned by an evil bard!");
            Game1.Dialoger.AddLine("Villagers: *GASPS*", () => launchNarration());
        }
        public void launchNarration()
        {
            if (enterTop)
            {
                Game1.player.Position = new Vector3(1184.0f, 0.0f, 384.0f);
            }
            else
            {
                Game1.player.Position = new Vector3(616.0f, 0.0f, 740.0f);
            }
            Game1.Narrator.AddLine("Chrys: Oh no!", 1);
            Game1.Narrator.AddLine("Lily: Not an <R>evil <R>bard, Grandpa!", 11);
            Game1.Narrator.AddLine("Chrys: Umm, what's a bard?", 1);
            Game1.Narrator.AddLine("Lily: I dunno.", 11);
            Game1.Narrator.AddLine("Grandpa: Bards tell stories through song, music, and if they're truly talented, magic!", 12);
            Game1.Narrator.AddLine("Grandpa: Unfortunately, it appears this bard uses his special abilities for evil.", 12);
            Game1.Narrator.AddLine("Chrys: How dare he!", 1);
            Game1.Narrator.AddLine("Grandpa: The villagers, however, were in luck...", 12, () => moveLilyDown());
        }

        public void moveLilyDown()
        {
            if (enterTop)
            {
                // From the top the player walks 208 down in Z to (1184, 592); from the left, 444
                // right in X to (1060, 740). heyLook is scheduled by a 1 s timer, not on arrival.
                Game1.player.MoveToPosition(new Vector3(1184.0f, 0.0f, 592.0f), 3);
            }
            else
            {
                Game1.player.MoveToPosition(new Vector3(1060.0f, 0.0f, 740.0f), 3);
            }

            tweener.Timer(1.0f, 0.0f).OnComplete(delegate() { heyLook(); });
        }

        public void heyLook()
        {
            Game1.Dialoger.AddLine("Lily: I will take on the bard! Though I do not know the way...");
            Game1.Dialoger.AddLine("Villager: You? An outsider?");
            Game1.Dialoger.AddLine("Mayor: Ahh, yes, just in time! Villagers, this is the great warrior your loyal mayor hired to help us.");
            Game1.Dialoger.AddLine("Villagers: *astonished gasps*");
            Game1.Dialoger.AddLine("Mayor: Young swordswoman, please travel <R>East. Out there, you'll find the dastardly bard. Good luck!", () => goPlayer());
        }

        public void goPlayer()
        {
            // Pays 30 gold, restores HUD and controls, and sets canyons_headToBard without a
            // check.
            Game1.player.ChangeGoldAmount(30);
            Game1.Gui.HideHud = false;
            Game1.Globals.MainQuestObjective = Globaler.MainGameObjective.canyons_headToBard;
            Game1.Gui.AddGuiTicker(EquipableItem.IngredientList.MapUpdated);
            focusCam = false;
            Game1.player.RemovePlayerControls = false;
            Game1.Gui.AddGuiTicker(EquipableItem.IngredientList.MapUpdated);
        }


        private void revealFairy()
        {
            Game1.playSoundCue("poof");
            Game1.Camera.Shake(8.0f, 0.95f);
            Vector3 pp = new Vector3(beggar.getPosition().X, beggar.getPosition().Y, beggar.getPosition().Z);
            // A poof cue, a shake, a particle burst, a radial light and two light orbs, all at the
            // beggar's position, mark the transformation.
            Game1.makeParticleExplosion(pp, Color.White, 20, 10, 0.5f);
            Game1.makeRadialLight(pp, Color.White, 20, 0.5f, 0.0f, 0.1f);
            Game1.makeLightOrb(pp, 10, 0.5f);
            Game1.makeLightOrb(pp, 30, 1.0f, 0.0f, 4.0f);

            // Bobbing: myY tweens to 20 over 2 s with Reflect and Repeat(-1), alongside the
            // "float" animation.
            tweener.Tween(beggar, new { myY = 20 }, 2.0f, 0.0f).Reflect().Repeat(-1);
            beggar.play("float", "none", "none");

            tweener.Timer(1.0f, 0.0f).OnBegin(delegate()
            {
                Game1.Dialoger.AddLine("Beggar Fairy: For the kindness you have shown me, I grant you a piece of my heart.", () => giveHeart());
            });
        }

        private void offerHeart()
        {
            // Queues the same line revealFairy queues, leading to giveHeart.
            Game1.Dialoger.AddLine("Beggar Fairy: For the kindness you have shown me, I grant you a piece of my heart.", () => giveHeart());
        }
    }
}
