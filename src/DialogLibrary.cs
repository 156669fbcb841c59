using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;

namespace BlossomTales2
{
    /// <summary>
    /// The numbered dialogue script and the handlers for line flags. The script is read once from
    /// Data/Dialogue.txt; each line there is "id|text", optionally followed by "|flag" and
    /// "|answer1;answer2". Lines sharing an id are queued in file order, "\n" stands for a line
    /// break and lines starting with '#' are comments.
    /// </summary>
    public static class DialogLibrary
    {
        /// <summary>
        /// Set by Dialoguer/Narratorer.AddLine(line, action); run by LineTrigger for flag "f".
        /// </summary>
        public static Action completion;

        private static Dictionary<int, List<string[]>> script;

        /// <summary>
        /// Queues the script lines of id on Game1.Dialoger. An id with no lines queues nothing.
        /// </summary>
        public static void RunLine(int id)
        {
            if (script == null)
            {
                script = new Dictionary<int, List<string[]>>();
                foreach (string row in File.ReadAllLines("Data/Dialogue.txt"))
                {
                    if (row.Length > 0 && row[0] != '#')
                    {
                        string[] fields = row.Replace("\\n", "\n").Split('|');
                        int key = int.Parse(fields[0]);
                        if (!script.ContainsKey(key))
                        {
                            script[key] = new List<string[]>();
                        }
                        script[key].Add(fields);
                    }
                }
            }
            List<string[]> lines;
            if (script.TryGetValue(id, out lines))
            {
                foreach (string[] fields in lines)
                {
                    string flag = fields.Length > 2 ? fields[2] : "";
                    // A fresh array each time, because AddLine translates the answers in place.
                    string[] answers = fields.Length > 3 ? fields[3].Split(';') : null;
                    Game1.Dialoger.AddLine(fields[1], flag, answers, "");
                }
            }
        }

        /// <summary>
        /// Talking to an NPC, sign or well: linePointer is the script id (signs and the well pass
        /// -1 as npcId). The speaker's id and position are not needed by the script.
        /// </summary>
        public static void NPC_RunLine(int npcId, int linePointer, Vector2 position)
        {
            RunLine(linePointer);
        }

        /// <summary>
        /// Called by the Dialoguer and Narratorer when a line with a flag ends; choice is the
        /// picked answer counted from 1, or 0 for a line without answers.
        /// </summary>
        public static void LineTrigger(string flag, int choice)
        {
            CutScene cs = Game1.CutSceneController;
            if (flag == "f")
            {
                // Cleared before it runs, since the action may queue a line with a new one.
                Action action = completion;
                completion = null;
                if (action != null)
                {
                    action();
                }
            }
            else if (flag.StartsWith("buy_"))
            {
                // "buy_<price>_<item>", answered Yes (1) or No (2).
                string[] parts = flag.Split('_');
                int price = int.Parse(parts[1]);
                if (choice == 1 && Game1.player.Gold >= price)
                {
                    EquipableItem.ItemList item = EquipableItem.ItemList.Jar_Empty;
                    if (parts[2] == "heartPiece") item = EquipableItem.ItemList.HeartQ_1;
                    else if (parts[2] == "crystal") item = EquipableItem.ItemList.Crystal;
                    else if (parts[2] == "doubleDamage") item = EquipableItem.ItemList.Jar_DoubleDamage;
                    Game1.player.ChangeGoldAmount(-price);
                    Game1.player.GiveItem(item, true);
                }
            }
            else if (flag == "sellFish" || flag == "sellFlowers")
            {
                // The fish and flower buyers' offer opens the station's sell menu.
                Game1.Alchemyer.OpenMe(flag == "sellFish" ? AlchemyStation.MenuStates.SellFish : AlchemyStation.MenuStates.SellFlowers);
            }
            else if (flag.StartsWith("trade_"))
            {
                // "trade_<id>" opens that TradePopup offer; Stan and the fish trader offer the one
                // their counter has reached.
                string id = flag.Substring(6);
                if (id == "stan") Game1.TradingPopup.OpenMenu(Game1.Globals.Stan_TradeInt);
                else if (id == "fishTrader") Game1.TradingPopup.OpenMenu(Game1.Globals.FishTrader_TradeInt);
                else Game1.TradingPopup.OpenMenu(int.Parse(id));
            }
            else if (flag == "giveQuarterHeart")
            {
                Game1.player.GiveItem(EquipableItem.ItemList.HeartQ_1, true);
            }
            else if (flag == "race_crystal")
            {
                Game1.player.GiveItem(EquipableItem.ItemList.Crystal, true);
            }
            else if (flag == "race_goldcoin")
            {
                Game1.player.GiveItem(EquipableItem.ItemList.MinotaurCoin, true);
            }
            else if (flag == "stopFocusCam")
            {
                cs.focusCam = false;
            }
            else if (flag == "colosseumNextRound")
            {
                if (choice == 1)
                {
                    (cs as CS_Colosseum).talkThenMoveCam();
                }
                else
                {
                    // Declining ends the run: the gates open and the player is let go, as after
                    // the last round.
                    foreach (LevelObject l in Game1.CurrentLevel.LevelObjects)
                    {
                        if (l is DoorGate)
                            l.Velocity.Y = 0;
                    }
                    Game1.player.RemovePlayerControls = false;
                    Game1.Gui.HideHud = false;
                    cs.focusCam = false;
                }
            }
            else if (flag == "doSwordUpgrade")
            {
                if (choice == 1) (cs as CS_GolemForgeLily).moveHammersToAnvil();
                else (cs as CS_GolemForgeLily).notRightNow();
            }
            else if (flag == "fightTheTroll")
            {
                if (choice == 1) (cs as CS_BridgeTroll).FightTheTroll();
                else (cs as CS_BridgeTroll).armPump();
            }
            else if (flag == "startTentGame")
            {
                // The carnival worker's offer in a festival tent, answered Yes (1) or No (2): the
                // tent's scene starts its round, which locks the tent's NPCs until the result line.
                if (choice == 1)
                {
                    if (cs is CS_Tent_Sword) (cs as CS_Tent_Sword).StartGame();
                    else if (cs is CS_Tent_Shield) (cs as CS_Tent_Shield).StartGame();
                    else if (cs is CS_Tent_Throw) (cs as CS_Tent_Throw).StartGame();
                }
            }
            else if (flag == "grandmaLettersChoice")
            {
                if (choice == 1) (cs as CS_TentManager).choice1();
                else (cs as CS_TentManager).choice2();
            }
            else if (flag == "lilyTalk3")
            {
                (cs as CS_ChrysTransform).chrysTalkReturn(choice);
            }
            else if (flag == "morklaChoice1")
            {
                (cs as CS_Morkla).morklaPirateTalk();
            }
            else if (flag == "morklaChoice2")
            {
                (cs as CS_Morkla).goToCanyons();
            }
            else if (flag == "mto_ShootChrys")
            {
                (cs as CS_MinotaurThroneOutside).shootChrys();
            }
            else if (flag == "mto_startFight")
            {
                (cs as CS_MinotaurThroneOutside).startFight();
            }
            else if (flag == "newRecipe_doubleDamage" || flag == "newRecipe_slowTime")
            {
                EquipableItem.ItemList potion = flag == "newRecipe_slowTime" ? EquipableItem.ItemList.Jar_SlowTime : EquipableItem.ItemList.Jar_DoubleDamage;
                if (!Game1.Globals.Learned_Potions.Contains(potion))
                    Game1.Globals.Learned_Potions.Add(potion);
                Game1.Gui.AddGuiTicker(EquipableItem.IngredientList.NewRecipe, 1);
                if (flag == "newRecipe_slowTime") (cs as CS_WitchHut).continueLesson4();
                else (cs as CS_WitchHut).continueLesson2();
            }
            else if (flag == "witchAnyQuestions")
            {
                if (choice == 1) (cs as CS_WitchHut).AboutTheTroll();
                else (cs as CS_WitchHut).NoImGood();
            }
            else if (flag == "octopusThrowRock")
            {
                (cs as CS_OctopusBoss).throwRock();
            }
            else if (flag == "owlFirst")
            {
                (cs as CS_CanyonEntrance).talkResponce();
            }
            else if (flag == "puzzleChoice")
            {
                // The block puzzle is already showing; the stones replace it if picked.
                if (choice == 2) (cs as CS_PuzzleChoice).showSingingStones();
                (cs as CS_PuzzleChoice).goPlayer();
            }
            else if (flag == "throneLilyTalk")
            {
                (cs as CS_MinotaurThrone).throneLilyTalk(choice);
            }
            else if (flag == "throneLilyTalk1")
            {
                (cs as CS_MinotaurThrone).secondChoice(choice);
            }
            else if (flag == "throneLilyTalk2")
            {
                (cs as CS_MinotaurThrone).thirdChoice(choice);
            }
            else if (flag == "treeLord_help")
            {
                if (choice == 1)
                {
                    Game1.Globals.TreeLord_State = 1;
                    (cs as CS_TreeLord).giveAcorns();
                }
            }
            else if (flag == "ufoChoice")
            {
                CS_UFO ufo = cs as CS_UFO;
                if (choice == 1)
                {
                    ufo.choice = "Aliens";
                    ufo.showAliens();
                }
                else
                {
                    ufo.choice = "Space Chickens";
                    ufo.showChickens();
                }
                ufo.goPlayerInShip();
            }
            else if (flag == "bardInstrumentChoice")
            {
                if (choice == 1) (cs as CS_CanyonBard).giveGuitar();
                else (cs as CS_CanyonBard).giveAccordion();
            }
            else if (flag == "bounceMayor")
            {
                foreach (Enemy en in Game1.CurrentLevel.Enemies)
                {
                    if (en is BossMayor)
                        en.bounce(4.2f, 0.12f);
                }
            }
            else if (flag == "mayorStartFight")
            {
                (cs as CS_CanyonBard).startFight();
            }
        }
    }
}
