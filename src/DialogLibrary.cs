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
        /// Talking to an NPC, sign, well or talkable puppet: linePointer is the script id (signs,
        /// the well and puppets pass -1 as npcId, puppets their DialogNum as linePointer). A
        /// speaker that belongs to the running scene talks through the scene (SceneTalk).
        /// </summary>
        public static void NPC_RunLine(int npcId, int linePointer, Vector2 position)
        {
            if (!SceneTalk(npcId, linePointer, position))
                RunLine(linePointer);
        }

        /// <summary>
        /// The scene's own speakers, as each scene's code marks them: its talkable puppet (by
        /// DialogNum), the signs laid over a drawn speaker (the scene hides or moves them once the
        /// talk is done), or the NPC its code drives. Where the scene method says nothing itself,
        /// the speaker's own line runs first. Returns false for every other speaker.
        /// </summary>
        private static bool SceneTalk(int npcId, int linePointer, Vector2 position)
        {
            CutScene cs = Game1.CutSceneController;
            Globaler g = Game1.Globals;
            if (linePointer == 149 && cs is CS_SleepyTavern) (cs as CS_SleepyTavern).bardDialog();
            else if (linePointer == 163 && cs is CS_CanyonTown)
            {
                // From beggarState 5 she is gone on the next visit.
                RunLine(163);
                g.beggarState = 5;
                (cs as CS_CanyonTown).beggarComplete();
            }
            else if (npcId == -1 && cs is CS_TreeLord) (cs as CS_TreeLord).treeLordSpeak();
            else if (npcId == -1 && cs is CS_SickZombie && g.sickZombieState < 2) (cs as CS_SickZombie).zombieTalk();
            else if (npcId == -1 && cs is CS_BardProtect) (cs as CS_BardProtect).bardTalk();
            else if (npcId == -1 && cs is CS_GolemForgeLily) (cs as CS_GolemForgeLily).moveToPosition();
            else if (npcId == -1 && cs is CS_Morkla && g.MainQuestObjective == Globaler.MainGameObjective.jungles_crabsCaughtMorkla) (cs as CS_Morkla).sink();
            else if (npcId == -1 && cs is CS_BridgeTroll && (g.MainQuestObjective == Globaler.MainGameObjective.jungles_talkToWitch || g.MainQuestObjective == Globaler.MainGameObjective.jungles_giveGruffJuice)
                && Game1.player.Inventory.Contains(EquipableItem.ItemList.Jar_Health)) (cs as CS_BridgeTroll).giveGruffJuice();
            else if (npcId == -1 && cs is CS_TurtleBridge)
            {
                RunLine(linePointer);
                (cs as CS_TurtleBridge).getInWater();
            }
            else if (npcId == -1 && cs is CS_CanyonEntrance && g.MainQuestObjective <= Globaler.MainGameObjective.canyons_enterDungeon)
            {
                RunLine(linePointer);
                (cs as CS_CanyonEntrance).tryDoor();
            }
            else if (cs is CS_DarkTown && position == new Vector2(1344, 2264))
            {
                RunLine(linePointer);
                (cs as CS_DarkTown).MoveGuardGhost();
            }
            // The witch, the smith and the sleeping raider's bard are the only NPCs their scenes move.
            else if (npcId != -1 && cs is CS_WitchHut && g.Witch_State == 2 && g.BorrowedJar) (cs as CS_WitchHut).ReturnTheBottle();
            else if (npcId != -1 && cs is CS_WitchHut && g.Witch_State == 2) (cs as CS_WitchHut).continueLessonB();
            else if (npcId != -1 && cs is CS_WitchHut && g.Witch_State == 6) (cs as CS_WitchHut).PayCourseFee();
            else if (npcId != -1 && cs is CS_Blacksmith && g.Blacksmith_State < 4) (cs as CS_Blacksmith).sayGetStarted();
            else if (npcId != -1 && cs is CS_SleepingRaider && !g.Learned_Songs.Contains(Globaler.Songs.WakeUp)) (cs as CS_SleepingRaider).talkBard();
            else return false;
            return true;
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
            else if (flag == "trade_stan" || flag == "trade_fishTrader")
            {
                // Stan and the fish trader offer the TradePopup trade their counter has reached.
                Game1.TradingPopup.OpenMenu(flag == "trade_stan" ? Game1.Globals.Stan_TradeInt : Game1.Globals.FishTrader_TradeInt);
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
            else if (flag == "pigOrHorse")
            {
                // Grandpa's Pig (1) or Horse (2): the ridden animal and the Bard's wording follow.
                Game1.player.ChosePig = choice == 1;
                foreach (LevelObject l in Game1.CurrentLevel.LevelObjects)
                {
                    if (l is PlayerHorse)
                        l.Row = choice == 1 ? 1 : 0;
                }
                (cs as CS_HorseMud).prePreLesson();
            }
            else if (flag == "tournamentWalkOut")
            {
                // Line 45 asks who walks out first, the jouster (1) or the swordsman (2); line 47
                // brings out the other one.
                CS_Tournament tournament = cs as CS_Tournament;
                if (choice == 1 || (choice == 0 && tournament.FirstChoice == 2)) tournament.JoustGuyWalkOut();
                else tournament.SwordGuyWalkOut();
            }
            else if (flag == "Round1Start") (cs as CS_Tournament).Round1Start();
            else if (flag == "Round2Start") (cs as CS_Tournament).Round2Start();
            else if (flag == "ChrysWalkOut") (cs as CS_Tournament).ChrysWalkOut();
            else if (flag == "Round3Start") (cs as CS_Tournament).Round3Start();
            else if (flag == "startCupsGame")
            {
                // The cups host's offer, Yes (1) or No (2); the win line takes the held cup and
                // gives the prize.
                if (choice == 1 && cs is CS_Festival) (cs as CS_Festival).StartCupsGame();
                else if (choice == 1) (cs as CS_CupGame).StartCupsGame();
            }
            else if (flag == "startFlagGame")
            {
                // The flag-race host's offer, Yes (1) or No (2): the festival's race or the
                // overworld one, whichever scene runs; race_goldcoin / race_crystal pay the win.
                if (choice == 1 && cs is CS_Festival) (cs as CS_Festival).StartFlagGame();
                else if (choice == 1) (cs as CS_OWRace).StartFlagGame();
            }
            else if (flag == "cupsGiveGold")
            {
                if (cs is CS_Festival) (cs as CS_Festival).GiveGold();
                else (cs as CS_CupGame).GiveGold();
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
