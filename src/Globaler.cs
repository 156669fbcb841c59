/*
 * Keeps the game's progress as one object of plain public fields: the main quest stage, counters
 * and flags for characters and side quests, found levels, learned songs and potions, the message
 * log, play time and door positions. The stage enum numbers each step of the main quest. Three
 * int-keyed lookups turn a stage number into objective text, a grid map name, or the map where
 * that step takes place. LogSomething joins a speaker's name to a line, wraps it into fixed-width
 * text and pushes it onto three parallel log lists, newest first. GrandpaSongHint reads the loaded
 * level's objects, the player and quest fields through Game1.Globals and queues narrator lines,
 * while IsOwMap, FirePotPosition, ReturnRecipe, SongNotes and ReturnColour are fixed tables keyed
 * by level name, item, song or letter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Steamworks;

namespace BlossomTales2
{
    /// <summary>
    /// Every field gets its starting value from its initializer, so a newly constructed instance
    /// holds the state before any progress is made. The methods keep no state outside these fields,
    /// and GrandpaSongHint reads quest fields through Game1.Globals rather than through this
    /// instance.
    /// </summary>
    public class Globaler
    {
        /// <summary>
        /// Values are numbered by declaration order, starting at intro = 0, and the lookups below
        /// cast plain ints to this enum. Inserting or reordering a member shifts the number of
        /// every later stage. The names given "= stage" are other names for that stage and take
        /// its number, so they shift nothing.
        /// </summary>
        public enum MainGameObjective
        {
            /// <summary>
            /// intro is 0, the value MainQuestObjective starts with. Each lookup below has exactly
            /// one case for every number from 0 to 56, so any number in that range gets text and a
            /// map name.
            /// </summary>
            intro,
            intro_wakeUpLily,
            intro_enterFestival,
            intro_playGames,
            intro_enterTournament,
            intro_wakeUpLilyAgain,
            intro_getLantern,
            intro_enterCatacombs,

            /// <summary>
            /// jungles_talkToGruff is 8, the first number after the eight intro stages (0 to 7).
            /// </summary>
            jungles_talkToGruff,
            jungles_talkToWitch,
            /// <summary>
            /// jungles_getFloaties is 9, the same number as jungles_talkToWitch. A switch can hold
            /// only one case per number, so the lookups' case for jungles_talkToWitch also answers
            /// for jungles_getFloaties, and a comparison against either name is true for both. In
            /// the same way jungles_learnBombs is 10, and the two names under jungles_headToTown
            /// are 11.
            /// </summary>
            jungles_getFloaties = jungles_talkToWitch,
            jungles_giveGruffJuice,
            jungles_learnBombs = jungles_giveGruffJuice,
            jungles_headToTown,
            jungles_returnToFairyQueen = jungles_headToTown,
            jungles_getMorklaAccess = jungles_headToTown,
            jungles_getBombs,
            /// <summary>
            /// beach_foundLedgeNote is 12 and shares jungles_getBombs's number, so it gets that
            /// stage's text and maps even though it has a different prefix.
            /// </summary>
            beach_foundLedgeNote = jungles_getBombs,
            jungles_talkToMorkla,
            jungles_fishCrabsMorkla,
            jungles_crabsCaughtMorkla,
            jungles_returnFishToMorkla = jungles_crabsCaughtMorkla,
            jungles_morklaEnter,
            jungles_pirateDefeated,
            jungles_morklaGetEyes,
            jungles_morklaComplete,
            /// <summary>
            /// final and gotBoots are both 19, the number of jungles_morklaComplete, so the last
            /// jungle stage has three names.
            /// </summary>
            final = jungles_morklaComplete,
            gotBoots = jungles_morklaComplete,

            /// <summary>
            /// A member with no initializer takes the previous member's value plus one. The
            /// previous member is gotBoots at 19, so canyons_talkToBowGuy is 20, and the canyon
            /// stages run to 30 at canyons_talkToOwlAgain.
            /// </summary>
            canyons_talkToBowGuy,
            canyons_getBow,
            canyons_crossBridge,
            canyons_talkWithOwl,
            canyons_talkToOwl = canyons_talkWithOwl,
            canyons_headToTown,
            canyons_headToBard,
            canyons_talkToBard = canyons_headToBard,
            canyons_enterDungeon,
            canyons_headToVulture,
            /// <summary>
            /// castle_talkToWitch and canyons_explore are 27, like canyons_headToVulture.
            /// beach_talkToVulture below is 28 and Canyons_FoundDjinnChest is 29, each sharing the
            /// number of the stage just above it.
            /// </summary>
            castle_talkToWitch = canyons_headToVulture,
            canyons_explore = canyons_headToVulture,
            canyons_headToGolem,
            beach_talkToVulture = canyons_headToGolem,
            canyons_fightGolem,
            Canyons_FoundDjinnChest = canyons_fightGolem,
            canyons_talkToOwlAgain,
            canyons_postDjinn = canyons_talkToOwlAgain,

            /// <summary>
            /// The dark stages run from 31 here to 43 at dark_fightScientist, with dark_meetOwl
            /// sharing 39 with dark_enterDungeon.
            /// </summary>
            dark_headToConstruction,
            dark_saveBetty,
            dark_crossBridge,
            dark_headToOwl,
            dark_learnPotion,
            dark_enterTown,
            dark_learnSong,
            dark_talkToOwl,
            dark_enterDungeon,
            dark_meetOwl = dark_enterDungeon,
            dark_openMiniBossDoor,
            dark_headToVlad,
            dark_openBossDoor,
            dark_fightScientist,

            /// <summary>
            /// lab_talkToBlacksmith is 44. The lab stages run to lab_fightMK2 at 54, with
            /// lab_findChrys sharing 51 and lab_resolve sharing 52.
            /// </summary>
            lab_talkToBlacksmith,
            lab_talkToGrandma,
            lab_assembleTheWitches,
            lab_openDoor,
            lab_enterLabyrinth,
            lab_getMirrorShield,
            lab_findCastleEntrance,
            lab_headToTop,
            lab_findChrys = lab_headToTop,
            lab_fightChrys,
            lab_resolve = lab_fightChrys,
            lab_fightMK,
            lab_fightMK2,

            /// <summary>
            /// ending_celebration is 55 and over is 56, the highest number the three lookups
            /// handle. Any larger number falls to their default and yields an empty string.
            /// </summary>
            ending_celebration,
            over,
            /// <summary>
            /// These two are computed, not sequential: pok_gotNailbat is 44 - 10 = 34, the number
            /// of dark_headToOwl, and pok_hopAsleep is 48 - 10 = 38, the number of dark_talkToOwl.
            /// Through any lookup or comparison they act as those dark stages. Inserting a stage
            /// between dark_headToOwl and lab_talkToBlacksmith would move pok_gotNailbat off
            /// dark_headToOwl's number.
            /// </summary>
            pok_gotNailbat = lab_talkToBlacksmith - 10,
            pok_hopAsleep = lab_enterLabyrinth - 10,
        }

        /// <summary>
        /// GrandpaSongHint compares this field by value, so an alias counts as its stage: a field
        /// set to canyons_explore (27) gets the verse written for canyons_headToVulture. The
        /// lookups take an int, so passing this field to them needs a cast to int.
        /// </summary>
        public MainGameObjective MainQuestObjective = MainGameObjective.intro; //This is where our place in our main quest is stored

        /// <summary>
        /// Casts the number to a stage and returns the objective line for it. Because aliases share
        /// numbers, one case serves every name of a stage. For example, 12 is both jungles_getBombs
        /// and beach_foundLedgeNote and returns "Find a way to deal with the pirate barricade.",
        /// while 57 or -1 returns an empty string.
        /// </summary>
        public string Return_QuestDescription(int number)
        {
            // The cast from int does no range check, so an out-of-range number becomes an unnamed
            // stage value rather than an error and reaches the default case.
            MainGameObjective quest = (MainGameObjective)number;
            switch (quest)
            {
                case (MainGameObjective.intro): return "Enjoy the adventure!";
                case (MainGameObjective.intro_wakeUpLily): return "Wake up.";
                case (MainGameObjective.intro_enterFestival): return "Head to the festival.";
                case (MainGameObjective.intro_playGames): return "Collect 5 Minotaur Coins to enter the tournament.";
                case (MainGameObjective.intro_enterTournament): return "Talk to the Mayor about entering the tournament.";
                case (MainGameObjective.intro_wakeUpLilyAgain): return "Save your brother from the evil Minotaur King.";
                case (MainGameObjective.intro_getLantern): return "Find a better weapon.";
                case (MainGameObjective.intro_enterCatacombs): return "Find the Old King's tomb.";

                case (MainGameObjective.jungles_talkToGruff): return "Find Morkla the Ancient One in the Emerald Jungles to the Southeast.";
                case (MainGameObjective.jungles_talkToWitch): return "Find Gruff a Nomnom Juice so you can cross the bridge.";
                case (MainGameObjective.jungles_giveGruffJuice): return "Give Gruff a Nomnom Juice so you can cross the bridge.";
                case (MainGameObjective.jungles_headToTown): return "Search the Emerald Jungles for Anchortown.";
                case (MainGameObjective.jungles_getBombs): return "Find a way to deal with the pirate barricade.";
                case (MainGameObjective.jungles_talkToMorkla): return "Find the ancient one known as Morkla.";
                case (MainGameObjective.jungles_fishCrabsMorkla): return "Fish the crabs in the waters around Morkla.";
                case (MainGameObjective.jungles_crabsCaughtMorkla): return "Enter Morkla's shell.";
                // Stages 16, 17 and 19 return the same line, so the shown objective does not
                // change between them; only stage 18 between them has its own text.
                case (MainGameObjective.jungles_morklaEnter): return "Find the Labyrinth Key.";
                case (MainGameObjective.jungles_pirateDefeated): return "Find the Labyrinth Key.";
                case (MainGameObjective.jungles_morklaGetEyes): return "Search Morkla's shell for the skull's missing eyes.";
                case (MainGameObjective.jungles_morklaComplete): return "Find the Labyrinth Key.";

                case (MainGameObjective.canyons_talkToBowGuy): return "Find the entrance to Sunkiss Canyons.";
                case (MainGameObjective.canyons_getBow): return "Find the entrance to Sunkiss Canyons.";
                case (MainGameObjective.canyons_crossBridge): return "Find the entrance to Sunkiss Canyons.";
                case (MainGameObjective.canyons_talkWithOwl): return "Find the entrance to the temple.";
                case (MainGameObjective.canyons_headToTown): return "Find a way to enter the temple.";
                case (MainGameObjective.canyons_headToBard): return "Find the evil bard.";
                case (MainGameObjective.canyons_enterDungeon): return "Open the temple.";
                // Stages 27 to 29 return the same text, as do 20 to 22 above and 40 to 43, 48 to
                // 50 and 51 to 54 below, so moving within one of these runs leaves the objective
                // line unchanged.
                case (MainGameObjective.canyons_headToVulture): return "Find the second key piece.";
                case (MainGameObjective.canyons_headToGolem): return "Find the second key piece.";
                case (MainGameObjective.canyons_fightGolem): return "Find the second key piece.";
                case (MainGameObjective.canyons_talkToOwlAgain): return "Find the entrance to the Periwinkle Woods.";

                case (MainGameObjective.dark_headToConstruction): return "Find the entrance to the Periwinkle Woods.";
                case (MainGameObjective.dark_saveBetty): return "Find the missing bridge worker.";
                case (MainGameObjective.dark_crossBridge): return "Enter Periwinkle Woods.";
                case (MainGameObjective.dark_headToOwl): return "Talk to the owl.";
                case (MainGameObjective.dark_learnPotion): return "Find a way into the Periwinkle Woods town.";
                case (MainGameObjective.dark_enterTown): return "Find Monsterton in Periwinkle Woods.";
                case (MainGameObjective.dark_learnSong): return "Learn a way to wake the owl.";
                case (MainGameObjective.dark_talkToOwl): return "Wake the Great Owl.";
                case (MainGameObjective.dark_enterDungeon): return "Enter the haunted mansion.";
                case (MainGameObjective.dark_openMiniBossDoor): return "Find the third key piece.";
                case (MainGameObjective.dark_headToVlad): return "Find the third key piece.";
                case (MainGameObjective.dark_openBossDoor): return "Find the third key piece.";
                case (MainGameObjective.dark_fightScientist): return "Find the third key piece.";

                case (MainGameObjective.lab_talkToBlacksmith): return "Talk to the blacksmith in Blossomdale.";
                case (MainGameObjective.lab_talkToGrandma): return "Talk to Grandma about forging the key.";
                case (MainGameObjective.lab_assembleTheWitches): return "Meet Grandma and the other witches in the North Woods.";
                case (MainGameObjective.lab_openDoor): return "Use the re-forged key to open the Labyrinth gate.";
                case (MainGameObjective.lab_enterLabyrinth): return "Find the castle at the center of the Labyrinth.";
                case (MainGameObjective.lab_getMirrorShield): return "Find the castle at the center of the Labyrinth.";
                case (MainGameObjective.lab_findCastleEntrance): return "Find the castle at the center of the Labyrinth.";
                case (MainGameObjective.lab_headToTop): return "Stop the Minotaur King and save your brother.";
                case (MainGameObjective.lab_fightChrys): return "Stop the Minotaur King and save your brother.";
                case (MainGameObjective.lab_fightMK): return "Stop the Minotaur King and save your brother.";
                case (MainGameObjective.lab_fightMK2): return "Stop the Minotaur King and save your brother.";

                case (MainGameObjective.ending_celebration): return "Rejoice in your victory!";
                case (MainGameObjective.over): return "Adventure is out there!!";

                // Reached only by numbers outside 0 to 56, since every number in that range has a
                // case above.
                default: return "";
            }
        }

        /// <summary>
        /// Gives, for a stage number, the name of the overworld or jungle grid map tied to that
        /// stage; every name it returns is one IsOwMap accepts. It matches
        /// Return_ObjectiveMapNameAnywhere except where that method names a map without those
        /// prefixes; there this one keeps a grid map. For example, stage 16 gives
        /// "jungles-24x20.tmx" here and "morkla-pirateBoss.tmx" there. Out-of-range numbers return
        /// an empty string.
        /// </summary>
        public string Return_ObjectiveMapNameOW(int number)
        {
            MainGameObjective quest = (MainGameObjective)number;
            switch (quest)
            {
                // Stages 0 to 5 all use the same map, and stages 6 and 7 move to
                // "overworld-20x18.tmx".
                case (MainGameObjective.intro): return "overworld-20x20.tmx";
                case (MainGameObjective.intro_wakeUpLily): return "overworld-20x20.tmx";
                case (MainGameObjective.intro_enterFestival): return "overworld-20x20.tmx";
                case (MainGameObjective.intro_playGames): return "overworld-20x20.tmx";
                case (MainGameObjective.intro_enterTournament): return "overworld-20x20.tmx";
                case (MainGameObjective.intro_wakeUpLilyAgain): return "overworld-20x20.tmx";
                case (MainGameObjective.intro_getLantern): return "overworld-20x18.tmx";
                case (MainGameObjective.intro_enterCatacombs): return "overworld-20x18.tmx";

                case (MainGameObjective.jungles_talkToGruff): return "overworld-22x20.tmx";
                case (MainGameObjective.jungles_talkToWitch): return "overworld-22x19.tmx";
                case (MainGameObjective.jungles_giveGruffJuice): return "overworld-22x20.tmx";
                // Stages 11 to 19 return names with the jungles- prefix instead of overworld-.
                // IsOwMap lists both prefixes, so these still count as grid maps.
                case (MainGameObjective.jungles_headToTown): return "jungles-25x22.tmx";
                case (MainGameObjective.jungles_getBombs): return "jungles-25x22.tmx";
                case (MainGameObjective.jungles_talkToMorkla): return "jungles-24x20.tmx";
                case (MainGameObjective.jungles_fishCrabsMorkla): return "jungles-24x20.tmx";
                case (MainGameObjective.jungles_crabsCaughtMorkla): return "jungles-24x20.tmx";
                case (MainGameObjective.jungles_morklaEnter): return "jungles-24x20.tmx";
                case (MainGameObjective.jungles_pirateDefeated): return "jungles-24x20.tmx";
                case (MainGameObjective.jungles_morklaGetEyes): return "jungles-24x20.tmx";
                case (MainGameObjective.jungles_morklaComplete): return "jungles-24x20.tmx";

                case (MainGameObjective.canyons_talkToBowGuy): return "overworld-18x20.tmx";
                case (MainGameObjective.canyons_getBow): return "overworld-18x20.tmx";
                case (MainGameObjective.canyons_crossBridge): return "overworld-18x20.tmx";
                case (MainGameObjective.canyons_talkWithOwl): return "overworld-16x20.tmx";
                case (MainGameObjective.canyons_headToTown): return "overworld-16x22.tmx";
                case (MainGameObjective.canyons_headToBard): return "overworld-19x22.tmx";
                case (MainGameObjective.canyons_enterDungeon): return "overworld-16x20.tmx";
                case (MainGameObjective.canyons_headToVulture): return "overworld-16x20.tmx";
                case (MainGameObjective.canyons_headToGolem): return "overworld-16x20.tmx";
                case (MainGameObjective.canyons_fightGolem): return "overworld-16x20.tmx";
                case (MainGameObjective.canyons_talkToOwlAgain): return "overworld-16x20.tmx";

                case (MainGameObjective.dark_headToConstruction): return "overworld-22x17.tmx";
                case (MainGameObjective.dark_saveBetty): return "overworld-22x18.tmx";
                case (MainGameObjective.dark_crossBridge): return "overworld-22x17.tmx";
                case (MainGameObjective.dark_headToOwl): return "overworld-23x16.tmx";
                case (MainGameObjective.dark_learnPotion): return "overworld-24x17.tmx";
                case (MainGameObjective.dark_enterTown): return "overworld-24x17.tmx";
                case (MainGameObjective.dark_learnSong): return "overworld-24x17.tmx";
                case (MainGameObjective.dark_talkToOwl): return "overworld-23x16.tmx";
                case (MainGameObjective.dark_enterDungeon): return "overworld-25x16.tmx";
                case (MainGameObjective.dark_openMiniBossDoor): return "overworld-25x16.tmx";
                case (MainGameObjective.dark_headToVlad): return "overworld-25x16.tmx";
                case (MainGameObjective.dark_openBossDoor): return "overworld-25x16.tmx";
                case (MainGameObjective.dark_fightScientist): return "overworld-25x16.tmx";

                case (MainGameObjective.lab_talkToBlacksmith): return "overworld-20x20.tmx";
                case (MainGameObjective.lab_talkToGrandma): return "overworld-20x20.tmx";
                case (MainGameObjective.lab_assembleTheWitches): return "overworld-21x16.tmx";
                case (MainGameObjective.lab_openDoor): return "overworld-18x18.tmx";
                case (MainGameObjective.lab_enterLabyrinth): return "overworld-16x16.tmx";
                case (MainGameObjective.lab_getMirrorShield): return "overworld-16x16.tmx";
                case (MainGameObjective.lab_findCastleEntrance): return "overworld-16x16.tmx";
                case (MainGameObjective.lab_headToTop): return "overworld-16x16.tmx";
                case (MainGameObjective.lab_fightChrys): return "overworld-16x16.tmx";
                case (MainGameObjective.lab_fightMK): return "overworld-16x16.tmx";
                case (MainGameObjective.lab_fightMK2): return "overworld-16x16.tmx";

                // For ending_celebration (55) this method gives the grid map, while
                // Return_ObjectiveMapNameAnywhere gives the castle map.
                case (MainGameObjective.ending_celebration): return "overworld-20x20.tmx";
                case (MainGameObjective.over): return "overworld-20x20.tmx";

                default: return "";
            }
        }

        /// <summary>
        /// Uses the same table as Return_ObjectiveMapNameOW except on stages 16 to 19, 26 to 30, 39
        /// to 43 and 51 to 55, which return a name without the overworld- or jungles- prefix, such
        /// as "temple-8.tmx" for stage 26. Every other stage returns the same grid map in both
        /// methods, and numbers outside 0 to 56 still return an empty string.
        /// </summary>
        public string Return_ObjectiveMapNameAnywhere(int number)
        {
            MainGameObjective quest = (MainGameObjective)number;
            switch (quest)
            {
                case (MainGameObjective.intro): return "overworld-20x20.tmx";
                case (MainGameObjective.intro_wakeUpLily): return "overworld-20x20.tmx";
                case (MainGameObjective.intro_enterFestival): return "overworld-20x20.tmx";
                case (MainGameObjective.intro_playGames): return "overworld-20x20.tmx";
                case (MainGameObjective.intro_enterTournament): return "overworld-20x20.tmx";
                case (MainGameObjective.intro_wakeUpLilyAgain): return "overworld-20x20.tmx";
                case (MainGameObjective.intro_getLantern): return "overworld-20x18.tmx";
                case (MainGameObjective.intro_enterCatacombs): return "overworld-20x18.tmx";

                case (MainGameObjective.jungles_talkToGruff): return "overworld-22x20.tmx";
                case (MainGameObjective.jungles_talkToWitch): return "overworld-22x19.tmx";
                case (MainGameObjective.jungles_giveGruffJuice): return "overworld-22x20.tmx";
                case (MainGameObjective.jungles_headToTown): return "jungles-25x22.tmx";
                case (MainGameObjective.jungles_getBombs): return "jungles-25x22.tmx";
                case (MainGameObjective.jungles_talkToMorkla): return "jungles-24x20.tmx";
                case (MainGameObjective.jungles_fishCrabsMorkla): return "jungles-24x20.tmx";
                case (MainGameObjective.jungles_crabsCaughtMorkla): return "jungles-24x20.tmx";
                // Stage 16 is the only one mapped to "morkla-pirateBoss.tmx"; stages 17 to 19 move
                // on to "morkla-octopus.tmx".
                case (MainGameObjective.jungles_morklaEnter): return "morkla-pirateBoss.tmx";
                case (MainGameObjective.jungles_pirateDefeated): return "morkla-octopus.tmx";
                case (MainGameObjective.jungles_morklaGetEyes): return "morkla-octopus.tmx";
                case (MainGameObjective.jungles_morklaComplete): return "morkla-octopus.tmx";

                case (MainGameObjective.canyons_talkToBowGuy): return "overworld-18x20.tmx";
                case (MainGameObjective.canyons_getBow): return "overworld-18x20.tmx";
                case (MainGameObjective.canyons_crossBridge): return "overworld-18x20.tmx";
                case (MainGameObjective.canyons_talkWithOwl): return "overworld-16x20.tmx";
                case (MainGameObjective.canyons_headToTown): return "overworld-16x22.tmx";
                case (MainGameObjective.canyons_headToBard): return "overworld-19x22.tmx";
                // Canyon stages 26 and 27 give "temple-8.tmx" and 28 to 30 give
                // "temple-genieBoss.tmx", so this split falls inside the run that
                // Return_QuestDescription words as one objective.
                case (MainGameObjective.canyons_enterDungeon): return "temple-8.tmx";
                case (MainGameObjective.canyons_headToVulture): return "temple-8.tmx";
                case (MainGameObjective.canyons_headToGolem): return "temple-genieBoss.tmx";
                case (MainGameObjective.canyons_fightGolem): return "temple-genieBoss.tmx";
                case (MainGameObjective.canyons_talkToOwlAgain): return "temple-genieBoss.tmx";

                case (MainGameObjective.dark_headToConstruction): return "overworld-22x17.tmx";
                case (MainGameObjective.dark_saveBetty): return "overworld-22x18.tmx";
                case (MainGameObjective.dark_crossBridge): return "overworld-22x17.tmx";
                case (MainGameObjective.dark_headToOwl): return "overworld-23x16.tmx";
                case (MainGameObjective.dark_learnPotion): return "overworld-24x17.tmx";
                case (MainGameObjective.dark_enterTown): return "overworld-24x17.tmx";
                case (MainGameObjective.dark_learnSong): return "overworld-24x17.tmx";
                case (MainGameObjective.dark_talkToOwl): return "overworld-23x16.tmx";
                case (MainGameObjective.dark_enterDungeon): return "mansion-bossVampire.tmx";
                case (MainGameObjective.dark_openMiniBossDoor): return "mansion-bossVampire.tmx";
                case (MainGameObjective.dark_headToVlad): return "mansion-bossVampire.tmx";
                // The mansion stages split: 39 to 41 give "mansion-bossVampire.tmx" and 42 to 43
                // give "mansion-bossScientist.tmx".
                case (MainGameObjective.dark_openBossDoor): return "mansion-bossScientist.tmx";
                case (MainGameObjective.dark_fightScientist): return "mansion-bossScientist.tmx";

                case (MainGameObjective.lab_talkToBlacksmith): return "overworld-20x20.tmx";
                case (MainGameObjective.lab_talkToGrandma): return "overworld-20x20.tmx";
                case (MainGameObjective.lab_assembleTheWitches): return "overworld-21x16.tmx";
                case (MainGameObjective.lab_openDoor): return "overworld-18x18.tmx";
                case (MainGameObjective.lab_enterLabyrinth): return "overworld-16x16.tmx";
                case (MainGameObjective.lab_getMirrorShield): return "overworld-16x16.tmx";
                case (MainGameObjective.lab_findCastleEntrance): return "overworld-16x16.tmx";
                case (MainGameObjective.lab_headToTop): return "castle-minotaurThrone.tmx";
                case (MainGameObjective.lab_fightChrys): return "castle-minotaurThrone.tmx";
                case (MainGameObjective.lab_fightMK): return "castle-minotaurThrone.tmx";
                case (MainGameObjective.lab_fightMK2): return "castle-minotaurThrone.tmx";

                // Return_ObjectiveMapNameOW gives "overworld-20x20.tmx" for this stage; at stage
                // 56 both methods return that grid map.
                case (MainGameObjective.ending_celebration): return "castle-minotaurThrone.tmx";
                case (MainGameObjective.over): return "overworld-20x20.tmx";

                default: return "";
            }
        }

        /// <summary>
        /// Each song is stored by its Songs value. GrandpaSongHint checks this list for CallHorse
        /// to decide whether the horse tip may play. Nothing here stops a song from being added
        /// twice, and Contains returns true either way.
        /// </summary>
        public List<Songs> Learned_Songs = new List<Songs>();
        /// <summary>
        /// Holds potion item values. ReturnRecipe takes the same ItemList type, so an entry here
        /// can be passed to it directly.
        /// </summary>
        public List<EquipableItem.ItemList> Learned_Potions = new List<EquipableItem.ItemList>();
        public List<EquipableItem.IngredientList> SoldFlowers = new List<EquipableItem.IngredientList>();

        /// <summary>
        /// Numbered 0 to 4 in declaration order. SongNotes has a case for each of the first four
        /// and sends GrandpaHint to its default.
        /// </summary>
        public enum Songs
        {
            OpenSesame,
            WakeUp,
            SummonBalloon,
            CallHorse,
            GrandpaHint,
        }

        /// <summary>
        /// A song's notes (1 up, 2 right, 3 left, 4 down) as its bard teaches it and the Notes tab
        /// shows it.
        /// </summary>
        public static int[] SongNotes(Songs song)
        {
            // Builds a new array on each call, so a caller may change the returned notes without
            // affecting later calls.
            switch (song)
            {
                case Songs.OpenSesame: return new int[] { 4, 3, 2, 4 };
                case Songs.WakeUp: return new int[] { 3, 3, 2, 3 };
                case Songs.SummonBalloon: return new int[] { 2, 4, 1, 2 };
                case Songs.CallHorse: return new int[] { 2, 4, 4, 2 };
                // Reached by GrandpaHint and by any int cast to Songs outside 0 to 3.
                default: return new int[] { 4, 3, 2, 1 };
            }
        }

        /// <summary>
        /// Player.Direction values (1 up, 2 right, 3 down, 4 left). A diagonal faces sideways, as
        /// the movement input does.
        /// </summary>
        public enum Direction
        {
            SE = 2,
            S = 3,
        }

        /// <summary>
        /// Narrator clock positions of each speaker's box, the ones Narratorer.AddLine picks from
        /// the name prefix: Lily 11, Chrys 1, Grandpa 12.
        /// </summary>
        public static class Kids
        {
            /// <summary>
            /// These are const fields, so their values are copied into each place that uses them
            /// when that code is compiled; changing one means rebuilding those places too.
            /// </summary>
            public const int Lily = 11;
            public const int Chrys = 1;
            public const int Grandpa = 12;
        }

        // Narrator clock positions as well, given with Grandpa's (12), Chrys's (1) and Lily's (11) lines.
        public const int TalkSpeed_Slow_Hard = 12;
        public const int TalkSpeed_Fast_Sad = 1;
        public const int TalkSpeed_Fast_Hard = 11;

        // Narrator clock positions of the speaker of each line, cast to int for AddLine.
        public enum FancyNarratorFonts
        {
            /// <summary>
            /// Cast to int, these collide with the Kids positions: HappyMayor gives 1 like
            /// Kids.Chrys, Mayor gives 12 like Kids.Grandpa, and LilyText and LilySaddText both
            /// give 11 like Kids.Lily. The two Lily names are the same value, so once set they
            /// cannot be told apart.
            /// </summary>
            HappyMayor = 1,
            LilyText = 11,
            LilySaddText = 11,
            Mayor = 12,
        }

        /// <summary>
        /// IDNumbers of level objects placed by the boss scenes.
        /// </summary>
        public static class IDs
        {
            /// <summary>
            /// The values are explicit, so reordering these members changes nothing. A new member
            /// added without a value takes the previous one plus one, for example 24 after
            /// pokeScientist.
            /// </summary>
            public enum Chest
            {
                pokeCyclopes_mirrorShield = 14,
                pokeScientist = 23,
            }
            public enum RaisingWall
            {
                /// <summary>
                /// With no initializer, rex_cyclopes is 0.
                /// </summary>
                rex_cyclopes,
            }
        }

        /// <summary>
        /// Puts the speaker's name in front of the text and removes colour markers. When the result
        /// is wider than the 750 limit in the language's font, it splits the text into lines joined
        /// by "\n": at the last space for languages other than Japanese, and at any character for
        /// Japanese. The finished text goes to the front of log_text, with its name and colour at
        /// the front of log_names and log_colour, unless it equals the newest log_text entry. Each
        /// list is then trimmed to 100 entries.
        /// </summary>
        public void LogSomething(string name, string body, Color colour)
        {
            // Set to false when the finished text equals log_text[0]. It then blocks the insert
            // into log_text and also the insert of name and colour at the end, so the three lists
            // stay the same length.
            bool newMessage = true;
            // A scale applied to every measured width; a value above 1.0 makes text count as wider
            // and wrap sooner.
            float size = 1.0f;

            // The colon is added to name itself, so log_names stores the name with its separator:
            // a full-width colon with no space for Japanese, and ": " otherwise.
            if (Game1.Language == Game1.Languages.Japanese) name += "：";
            else name += ": ";

            body = name + body;

            while (body.IndexOf('<') > -1) //It might be a tiny bit confusing seeing a while function like this...I'm adding the character name at the top and removing all those symbols that tell it when to change the colour
            {
                int index = body.IndexOf('<');
                // Each '<' is removed together with the two characters after it, so "<R>Quarter
                // <R>Hearts" becomes "Quarter Hearts". The search restarts from the beginning on
                // each pass, so every marker goes. A '<' needs at least two characters after it
                // for Substring(index + 3) to stay in range.
                body = body.Substring(0, index) + body.Substring(index + 3);
            }
            // The index in body of the next character to copy into currentLine. It is stepped back
            // when characters are trimmed, so those characters start the next line.
            int startSubStringPos = 0;
            string currentLine = "";
            string finishedLogLine = "";
            bool addLine = false;
            // The width limit compared with MeasureString results times size. Text at or under it
            // stays on one line, since only a width strictly greater than the limit starts
            // wrapping.
            int textBoxWidth = 750;
            if (Game1.Language == Game1.Languages.Japanese)
            {
                // Japanese text is measured with fontPS18 and other text with fontPS12, so the
                // same string can need wrapping in one language and not in the other.
                if (Game1.fontPS18.MeasureString(body).X * size > textBoxWidth) addLine = true;
                else
                {
                    //Check duplicates
                    if (log_text.Count > 0 && body == log_text[0]) newMessage = false;
                    if (newMessage) log_text.Insert(0, body);
                }
            }
            else
            {
                if (Game1.fontPS12.MeasureString(body).X * size > textBoxWidth) addLine = true;
                else
                {
                    //Check duplicates
                    if (log_text.Count > 0 && body == log_text[0]) newMessage = false;
                    if (newMessage) log_text.Insert(0, body);
                }
            }

            // Each pass cuts one display line from the front of body and appends it to
            // finishedLogLine. The pass ends by testing what is left, then either runs again or
            // stores the whole wrapped text.
            while (addLine)
            {
                if (Game1.Language == Game1.Languages.Japanese)
                {
                    // Adds one character at a time until the measured width reaches the limit. The
                    // character that crosses the limit is already in currentLine when the loop
                    // stops.
                    while (Game1.fontPS18.MeasureString(currentLine).X * size < textBoxWidth)
                    {
                        currentLine = currentLine + body[startSubStringPos];
                        startSubStringPos++;
                        // Stops if body runs out before the limit is reached, so the index never
                        // passes the end of the string.
                        if (startSubStringPos >= body.Length)
                        {
                            addLine = false;
                            break;
                        }
                    }
                }
                else
                {
                    while (Game1.fontPS12.MeasureString(currentLine).X * size < textBoxWidth)
                    {
                        currentLine = currentLine + body[startSubStringPos];
                        startSubStringPos++;
                        if (startSubStringPos >= body.Length)
                        {
                            addLine = false;
                            break;
                        }
                    }
                }

                if (Game1.Language == Game1.Languages.Japanese)
                {
                    // Removes the character that crossed the limit and steps the index back so
                    // that character begins the next line; no word boundary is searched for.
                    currentLine = currentLine.Substring(0, currentLine.Length - 1);
                    startSubStringPos--;
                }
                else
                {
                    // Removes characters from the end until the last one is a space, stepping the
                    // index back for each one, so a cut word moves whole to the next line. For
                    // "Lily: the quick" with the limit crossed inside "quick", currentLine is
                    // trimmed to "Lily: the " and "quick" stays in body.
                    while (currentLine[currentLine.Length - 1] != ' ')
                    {
                        currentLine = currentLine.Substring(0, currentLine.Length - 1);
                        startSubStringPos--;
                    }
                }
                // The Japanese branch keeps currentLine whole; the other branch drops the trailing
                // space the loop above stopped on, so no line ends with a space.
                if (Game1.Language == Game1.Languages.Japanese)
                    currentLine = currentLine.Substring(0, currentLine.Length);
                else
                    currentLine = currentLine.Substring(0, currentLine.Length - 1);

                // The first line is added as it is and later ones are joined after "\n", so the
                // stored text never starts with a newline.
                if (finishedLogLine == "") finishedLogLine = finishedLogLine + currentLine;
                else finishedLogLine = finishedLogLine + "\n" + currentLine;
                currentLine = "";
                // Cleared so the loop ends unless the remaining text is still too wide, which the
                // test below decides.
                addLine = false;
                // body keeps only the part not yet placed on a line, and the index restarts at 0
                // for it.
                body = body.Substring(startSubStringPos);
                startSubStringPos = 0;

                // If the remainder is still too wide, another pass runs; otherwise it becomes the
                // last line and the whole text is stored.
                if (Game1.Language == Game1.Languages.Japanese)
                {
                    if (Game1.fontPS18.MeasureString(body).X * size > textBoxWidth) addLine = true;
                    else
                    {
                        // The remainder is appended after "\n", and the duplicate test then
                        // compares the whole wrapped text, newlines included, with the newest
                        // entry.
                        finishedLogLine = finishedLogLine + "\n" + body;
                        //Check duplicates
                        if (log_text.Count > 0 && finishedLogLine == log_text[0]) newMessage = false;
                        if (newMessage) log_text.Insert(0, finishedLogLine);
                    }
                }
                else
                {
                    if (Game1.fontPS12.MeasureString(body).X * size > textBoxWidth) addLine = true;
                    else
                    {
                        finishedLogLine = finishedLogLine + "\n" + body;
                        //Check duplicates
                        if (log_text.Count > 0 && finishedLogLine == log_text[0]) newMessage = false;
                        if (newMessage) log_text.Insert(0, finishedLogLine);
                    }
                }
            }
            // Name and colour are inserted only when the text was, so index i of all three lists
            // refers to the same message. Each list then drops its 101st entry, so once 100
            // messages are held, each new one pushes out the oldest.
            if (newMessage)
            {
                log_names.Insert(0, name);
                log_colour.Insert(0, colour);
                if (log_names.Count > 100) log_names.RemoveAt(100);
                if (log_text.Count > 100) log_text.RemoveAt(100);
                if (log_colour.Count > 100) log_colour.RemoveAt(100);
            }
        }

        /// <summary>
        /// Returns a four-int array for the given potion type from a fixed table, building a new
        /// array on each call. Any potion without a row, and any other item, gets { 8, 8, 8, 8 }.
        /// </summary>
        public int[] ReturnRecipe(EquipableItem.ItemList potionType)
        {
            if (potionType == EquipableItem.ItemList.Jar_Health)
            {
                int[] newArray = { 8, 2, 4, 9 };

                return newArray;
            }
            if (potionType == EquipableItem.ItemList.Jar_Resurrection)
            {
                int[] newArray = { 14, 18, 21, 19 };

                return newArray;
            }
            if (potionType == EquipableItem.ItemList.Jar_Ghost)
            {
                int[] newArray = { 7, 22, 29, 45 };

                return newArray;
            }
            if (potionType == EquipableItem.ItemList.Jar_Fire)
            {
                int[] newArray = { 23, 32, 27, 24 };

                return newArray;
            }
            if (potionType == EquipableItem.ItemList.Jar_DoubleDamage)
            {
                int[] newArray = { 26, 11, 12, 20 };

                return newArray;
            }
            if (potionType == EquipableItem.ItemList.Jar_BubbleShield)
            {
                int[] newArray = { 34, 36, 46, 33 };

                return newArray;
            }
            if (potionType == EquipableItem.ItemList.Jar_SlowTime)
            {
                int[] newArray = { 6, 17, 30, 47 };

                return newArray;
            }
            if (potionType == EquipableItem.ItemList.Jar_ReduceCost)
            {
                int[] newArray = { 10, 43, 13, 16 };

                return newArray;
            }
            if (potionType == EquipableItem.ItemList.Jar_ArmorOrbs)
            {
                int[] newArray = { 40, 15, 24, 9 };

                return newArray;
            }
            if (potionType == EquipableItem.ItemList.Jar_Speedster)
            {
                int[] newArray = { 5, 31, 39, 41 };

                return newArray;
            }
            return new int[] { 8, 8, 8, 8 };
        }

        /// <summary>
        /// Returns a fixed spot for the two levels that have one, with X and Z each written as 16
        /// times a whole number plus a small offset and Y at 0. The level name must match exactly,
        /// including case, and every other level gets the origin.
        /// </summary>
        public static Vector3 FirePotPosition()
        {
            // For "morkla-8.tmx" this gives X = 16 * 46 = 736 and Z = 16 * 34 + 12 = 556. For
            // "blossom-house4.tmx" below it gives X = 408 and Z = 340.
            if (Game1.LevelName == "morkla-8.tmx")
                return new Vector3(16.0f * 46, 0.0f, 16.0f * 34 + 12);
            if (Game1.LevelName == "blossom-house4.tmx")
                return new Vector3(16.0f * 25 + 8, 0.0f, 16.0f * 21 + 4);
            return new Vector3(0, 0, 0);
        }

        /// <summary>
        /// Maps a one-letter code to a colour by comparing whole strings, so "r" or "RR" does not
        /// match "R". Codes without a branch, the empty string and null all fall through to white,
        /// since == with null is simply false. "E" and "C" give the same grey. The letters inside
        /// the markers in GrandpaSongHint's lines, such as R, B, M, J, P and D, all have entries
        /// here.
        /// </summary>
        public static Color ReturnColour(string chara)
        {
            if (chara == "R") return new Color(228, 0, 88);
            else if (chara == "A") return new Color(200, 34, 37);
            else if (chara == "G") return new Color(0, 184, 0);
            else if (chara == "F") return new Color(0, 104, 0);
            else if (chara == "B") return new Color(60, 188, 252);
            else if (chara == "D") return new Color(42, 146, 197);
            else if (chara == "U") return new Color(1, 252, 252);
            else if (chara == "N") return new Color(172, 124, 0);
            else if (chara == "K") return Color.Black;
            else if (chara == "Y") return new Color(178, 152, 0);
            else if (chara == "O") return new Color(288, 92, 16);
            else if (chara == "P") return new Color(152, 120, 248);
            else if (chara == "E") return new Color(128, 128, 128);
            else if (chara == "I") return new Color(255, 109, 255);
            else if (chara == "J") return new Color(0, 166, 123);
            else if (chara == "M") return new Color(59, 166, 56);
            else if (chara == "C") return new Color(128, 128, 128);
            else if (chara == "H") return new Color(239, 186, 33);
            else return Color.White;
        }

        /// <summary>
        /// Picks and queues Grandpa's hint lines through Game1.Narrator. First it looks for a hint
        /// object in the current level. Failing that, it tries a level-specific line, and failing
        /// that, a coin flip chooses between a general tip and a line for the current quest stage.
        /// Some branches queue nothing, so a call can end silently.
        /// </summary>
        public void GrandpaSongHint()
        {
            // Holds the random roll that picks a verse. It is also set to 0 when a general tip's
            // condition fails, which sends control on to the quest-stage lines.
            int chooseDialogue = 0;
            // 0 means no hint object was found; 1 to 6 name the kind of object found.
            int hintSituation = 0;

            // Every object is checked and each match overwrites hintSituation, so the last
            // matching object in LevelObjects decides the hint, not the lowest number. For
            // example, a level with a Frame 0 chest listed before a BombableWall gives the bomb
            // hint.
            foreach (LevelObject levelObject in Game1.CurrentLevel.LevelObjects)
            {
                // Chests and frog statues count only when their Frame is 0.
                if (levelObject is Chest && levelObject.Frame == 0)
                {
                    hintSituation = 1;
                }
                else if (levelObject is BombableWall)
                {
                    hintSituation = 2;
                }
                else if (levelObject is FrogStatue && levelObject.Frame == 0)
                {
                    hintSituation = 3;
                }
                else if (levelObject is BuriedTreasure)
                {
                    hintSituation = 4;
                }
                else if (levelObject is PickUpItem && levelObject.IDNumber == 37)
                {
                    hintSituation = 5;
                }
                else if (levelObject is BalloonStand && !Game1.Globals.Teleporters_Found.Contains(Game1.LevelName))
                {
                    hintSituation = 6;
                }
            }

            // Only the last match's kind is used, and one verse is queued for it.
            if (hintSituation == 1)
            {
                // Next(3) returns 0, 1 or 2, one value for each of the three chest verses; Next(2)
                // further down returns 0 or 1.
                chooseDialogue = Game1.RandomNumber.Next(3);

                if (chooseDialogue == 0)
                {
                    Game1.Narrator.AddLine("Grandpa: Near Lily was a chest with treasure inside.", -1, "", null, 2000);
                    Game1.Narrator.AddLine("Grandpa: What happened to its owner? They probably died.", -1, "", null, 2000);
                    Game1.Narrator.AddLine("Lily: I'll never see treasure chests the same way again...", -1, "", null, 2000);
                }
                else if (chooseDialogue == 1)
                {
                    Game1.Narrator.AddLine("Grandpa: A chest was close by, of that there's no doubt.", -1, "", null, 2000);
                    Game1.Narrator.AddLine("Grandpa: What does it hold? There's only one way to find out!", -1, "", null, 2000);
                    Game1.Narrator.AddLine("Lily: The suspense is terrible! (I hope it will last...)", -1, "", null, 2000);
                }
                else if (chooseDialogue == 2)
                {
                    Game1.Narrator.AddLine("Grandpa: Not far from Lily was a long-lost treasure chest.", -1, "", null, 2000);
                    Game1.Narrator.AddLine("Grandpa: Did another hero misplace it during their quest?", -1, "", null, 2000);
                    Game1.Narrator.AddLine("Chrys: Who cares? Finders, keepers!", -1, "", null, 2000);
                }
            }
            else if (hintSituation == 2)
            {
                chooseDialogue = Game1.RandomNumber.Next(2);

                if (chooseDialogue == 0)
                {
                    Game1.Narrator.AddLine("Grandpa: Lily sensed a nearby wall not quite sturdy or thick.", -1, "", null, 2000);
                    Game1.Narrator.AddLine("Grandpa: Surely something explosive can do the trick!", -1, "", null, 2000);
                    Game1.Narrator.AddLine("Lily: Kabooooooom!", -1, "", null, 2000);
                }
                else if (chooseDialogue == 1)
                {
                    Game1.Narrator.AddLine("Grandpa: Lily felt a faint breeze coming from another room.", -1, "", null, 2000);
                    Game1.Narrator.AddLine("Grandpa: To find a way in, she'll need something that goes boom!", -1, "", null, 2000);
                    Game1.Narrator.AddLine("Chrys: Bombs, duh!", -1, "", null, 2000);
                }
            }
            else if (hintSituation == 3)
            {
                Game1.Narrator.AddLine("Grandpa: A close-by stone friend asks, would you be so kind.", -1, "", null, 2000);
                Game1.Narrator.AddLine("Grandpa: As to share some fresh fruit you worked hard to find?", -1, "", null, 2000);
                Game1.Narrator.AddLine("Lily: Sharing is caring!", -1, "", null, 2000);
                Game1.Narrator.AddLine("Chrys: *eyeroll*", -1, "", null, 2000);
            }
            else if (hintSituation == 4)
            {
                chooseDialogue = Game1.RandomNumber.Next(2);

                if (chooseDialogue == 0)
                {
                    Game1.Narrator.AddLine("Grandpa: Some secrets are hidden right under our nose.", -1, "", null, 2000);
                    Game1.Narrator.AddLine("Grandpa: Who buried them in the first place? Nobody knows!", -1, "", null, 2000);
                    Game1.Narrator.AddLine("Chrys: Maybe it was that knight with a shovel you guys mentioned in the last story!", -1, "", null, 2000);
                }
                else if (chooseDialogue == 1)
                {
                    Game1.Narrator.AddLine("Grandpa: Treasure was close at hand, but still in the ground.", -1, "", null, 2000);
                    Game1.Narrator.AddLine("Grandpa: Only with a trusty shovel can it be found!", -1, "", null, 2000);
                    Game1.Narrator.AddLine("Lily: I'm so bringing a shovel on our next camping trip!", -1, "", null, 2000);
                }
            }
            else if (hintSituation == 5)
            {
                Game1.Narrator.AddLine("Grandpa: An old canyon bone laid nearby in the dust.", -1, "", null, 2000);
                Game1.Narrator.AddLine("Grandpa: Return it to the archeologist Lily must!", -1, "", null, 2000);
                Game1.Narrator.AddLine("Lily: I hope she finds all 20 of them!", -1, "", null, 2000);
            }
            else if (hintSituation == 6)
            {
                Game1.Narrator.AddLine("Grandpa: The Sky Wizard's balloon flies so high in the sky.", -1, "", null, 2000);
                Game1.Narrator.AddLine("Grandpa: An undiscovered platform rests somewhere nearby!", -1, "", null, 2000);
                Game1.Narrator.AddLine("Lily: I wish magic balloons were real, Grandpa. I'd take it to school!", -1, "", null, 2000);
            }
            else
            {
                // No hint object was found, so two level-based lines are checked before any random
                // choice.
                if (Game1.LevelName == "overworld-21x17-wizHouse.tmx" || Game1.LevelName == "forestMaze.tmx")
                {
                    Game1.Narrator.AddLine("Grandpa: See the forest maze's path in the stars up high.", -1, "", null, 2000);
                    Game1.Narrator.AddLine("Grandpa: Why not give the Sky Wizard's telescope a try?", -1, "", null, 2000);
                    Game1.Narrator.AddLine("Lily: I love stargazing!", -1, "", null, 2000);
                }
                else if (Game1.LevelName == "overworld-22x16.tmx" && Game1.player.SwordLevel == 2)
                {
                    Game1.Narrator.AddLine("Grandpa: The King's Sword is a blade no evil hopes to face.", -1, "", null, 2000);
                    Game1.Narrator.AddLine("Grandpa: Only heroes with great heart can pull it from its resting place!", -1, "", null, 2000);
                    Game1.Narrator.AddLine("Chrys: I bet Lily is too wimpy to take it, haha!", -1, "", null, 2000);
                    Game1.Narrator.AddLine("Lily: Wait 'till she finds enough <R>Quarter <R>Hearts. Then you'll see!", -1, "", null, 2000);
                }
                else
                {
                    // A roll of 0 skips the general tips and goes straight to the quest-stage
                    // lines; a roll of 1 tries a tip first.
                    chooseDialogue = Game1.RandomNumber.Next(2);

                    if (chooseDialogue == 1)
                    {
                        // The upper bound of Next is exclusive, so this picks 1 to 7, one value
                        // per tip below.
                        chooseDialogue = Game1.RandomNumber.Next(1, 8);

                        if (chooseDialogue == 1)
                        {
                            // The chipmunk tip plays only while Chipmunk_State is 0; otherwise
                            // chooseDialogue is reset to 0 and the quest-stage line is used
                            // instead.
                            if (Game1.Globals.Chipmunk_State == 0)
                            {
                                Game1.Narrator.AddLine("Grandpa: A small, furry ruler from his throne he doth reign.", -1, "", null, 2000);
                                Game1.Narrator.AddLine("Grandpa: In the trees south of <M>Blossomdale will you find his domain!", -1, "", null, 2000);
                                Game1.Narrator.AddLine("Chrys: Doth?! That word sounds older than you, Grandpa!", -1, "", null, 2000);
                            }
                            else chooseDialogue = 0;
                        }
                        else if (chooseDialogue == 2)
                        {
                            // Tips 2 and 3 have no condition, so those rolls always play.
                            Game1.Narrator.AddLine("Grandpa: Foes with projectiles can be tricky to slay.", -1, "", null, 2000);
                            Game1.Narrator.AddLine("Grandpa: Rolling is best to dodge out of the way!", -1, "", null, 2000);
                        }
                        else if (chooseDialogue == 3)
                        {
                            Game1.Narrator.AddLine("Grandpa: Count on your shield to block almost any attack.", -1, "", null, 2000);
                            Game1.Narrator.AddLine("Grandpa: Just don't forget to still watch your back!", -1, "", null, 2000);
                        }
                        else if (chooseDialogue == 4 && !Game1.player.Inventory.Contains(EquipableItem.ItemList.Shovel))
                        {
                            // Reached only when the roll is 4 and the inventory lacks the Shovel.
                            // A 4 with the Shovel falls through to the last else and is reset to
                            // 0, as are 5, 6 and 7 when their conditions fail.
                            Game1.Narrator.AddLine("Grandpa: In the <J>Emerald <J>Jungles is a tool that can dig.", -1, "", null, 2000);
                            Game1.Narrator.AddLine("Grandpa: Use it to unearth treasures both small and big!", -1, "", null, 2000);
                        }
                        else if (chooseDialogue == 5 && Game1.player.Inventory.Contains(EquipableItem.ItemList.Boomerang))
                        {
                            // Plays only when the Boomerang is already owned, the reverse of the
                            // Shovel test.
                            Game1.Narrator.AddLine("Grandpa: Use the Boomerang to strike things that you couldn't before.", -1, "", null, 2000);
                            Game1.Narrator.AddLine("Grandpa: Like far away switches, rope ladders, and more!", -1, "", null, 2000);
                        }
                        else if (chooseDialogue == 6 && Game1.player.SwordLevel < 3)
                        {
                            // Plays while SwordLevel is below 3.
                            Game1.Narrator.AddLine("Grandpa: On the northernmost river is a sword with great might.", -1, "", null, 2000);
                            Game1.Narrator.AddLine("Grandpa: It will lend itself only to a great-hearted knight!", -1, "", null, 2000);
                        }
                        else if (chooseDialogue == 7 && !Game1.Globals.Learned_Songs.Contains(Songs.CallHorse))
                        {
                            // Plays until CallHorse is in Learned_Songs.
                            Game1.Narrator.AddLine("Grandpa: A horse stuck in the Jungles with mud to its knees.", -1, "", null, 2000);
                            Game1.Narrator.AddLine("Grandpa: Find the item in the canyonlands temple to save it with ease!", -1, "", null, 2000);
                        }
                        else chooseDialogue = 0;
                    }

                    // The tavern check comes first and overrides the quest stage. Otherwise each
                    // stage is compared by value, so aliases count. Stages 0 to 25 and
                    // ending_celebration (55) have no branch here, and for them the call queues
                    // nothing.
                    if (chooseDialogue == 0)
                    {
                        if (Game1.LevelName == "blossom-tavern.tmx")
                        {
                            // This is the only line here that passes 12, the Kids.Grandpa
                            // position, as the second argument; every other line passes -1.
                            Game1.Narrator.AddLine("Grandpa: If something is close but hidden nearby; play this song and a hint I'll provide.", 12, "", null, 2000);
                        }
                        else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.canyons_enterDungeon)
                        {
                            Game1.Narrator.AddLine("Grandpa: To the canyon temple <B>Lily must go; its door awaits a musical show!", -1, "", null, 2000);
                            Game1.Narrator.AddLine("Chrys: Ohh, so that's why the temple door has a music note on it!", -1, "", null, 2000);
                            Game1.Narrator.AddLine("Lily: Go <B>Lily! Show that temple door how to jam out!", -1, "", null, 2000);
                        }
                        else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.canyons_headToVulture)
                        {
                            // canyons_headToVulture is 27, so castle_talkToWitch and
                            // canyons_explore also get this verse.
                            Game1.Narrator.AddLine("Grandpa: A terrible buzzard must our hero fight; its favorite snack? Young little knights!", -1, "", null, 2000);
                            Game1.Narrator.AddLine("Lily: That feathered freak has eaten its last meal! Tear him up, <B>Lily!", -1, "", null, 2000);
                        }
                        else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.canyons_headToGolem
                            || Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.canyons_fightGolem)
                        {
                            // Covers 28 and 29, so beach_talkToVulture and Canyons_FoundDjinnChest
                            // also get this verse.
                            Game1.Narrator.AddLine("Grandpa: In the canyon temple an ancient being takes rest...", -1, "", null, 2000);
                            Game1.Narrator.AddLine("Grandpa: To seize the second key piece from it will be <B>Lily's next great test!", -1, "", null, 2000);
                            Game1.Narrator.AddLine("Lily: That thing sounds tough...but <B>Lily is the toughest!", -1, "", null, 2000);
                        }
                        else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.canyons_talkToOwlAgain
                            || Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.dark_headToConstruction)
                        {
                            // Covers 30 and 31, the last canyon stage and the first dark stage,
                            // including canyons_postDjinn.
                            Game1.Narrator.AddLine("Grandpa: Northeast to <P>Periwinkle <P>Woods must our hero go next...", -1, "", null, 2000);
                            Game1.Narrator.AddLine("Grandpa: Few ever return from there alive or unhexed!", -1, "", null, 2000);
                            Game1.Narrator.AddLine("Lily: *gulp!*", -1, "", null, 2000);
                        }
                        else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.dark_saveBetty)
                        {
                            Game1.Narrator.AddLine("Grandpa: A bridge must be fixed to reach the <P>Periwinkle <P>Woods...", -1, "", null, 2000);
                            Game1.Narrator.AddLine("Grandpa: <B>Lily must go and save Betty as fast as she could!", -1, "", null, 2000);
                            Game1.Narrator.AddLine("Lily: I hope Betty is OK!", -1, "", null, 2000);
                        }
                        else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.dark_crossBridge)
                        {
                            Game1.Narrator.AddLine("Grandpa: Betty was saved, and thus the bridge was complete!", -1, "", null, 2000);
                            Game1.Narrator.AddLine("Grandpa: But to survive <P>Periwinkle <P>Woods will be no small feat...", -1, "", null, 2000);
                            Game1.Narrator.AddLine("Chrys: I'd never go into a haunted forest for you, sis. Sorry!", -1, "", null, 2000);
                            Game1.Narrator.AddLine("Lily: 'Cause unlike <B>Lily, you're a scaredy-cat. Hah!", -1, "", null, 2000);
                        }
                        else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.dark_headToOwl)
                        {
                            // dark_headToOwl is 34, the same number as pok_gotNailbat, so that
                            // name also reaches this verse.
                            Game1.Narrator.AddLine("Grandpa: In the northwest of <P>Periwinkle <P>Woods the Great Owl takes its rest.", -1, "", null, 2000);
                            Game1.Narrator.AddLine("Grandpa: Seek out his wisdom to learn where you must venture next!", -1, "", null, 2000);
                            Game1.Narrator.AddLine("Chrys: I wonder if he makes that other owl look wimpy!", -1, "", null, 2000);
                        }
                        else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.dark_learnPotion)
                        {
                            // dark_learnPotion (35) and dark_enterTown (36) queue the same three
                            // lines.
                            Game1.Narrator.AddLine("Grandpa: In the southeast of <P>Periwinkle <P>Woods one can find a lone witch.", -1, "", null, 2000);
                            Game1.Narrator.AddLine("Grandpa: Drink her special potion to enter Monsterton in a cinch!", -1, "", null, 2000);
                            Game1.Narrator.AddLine("Lily: Oooh, I can't wait to see what that witch's potion does!", -1, "", null, 2000);
                        }
                        else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.dark_enterTown)
                        {
                            Game1.Narrator.AddLine("Grandpa: In the southeast of <P>Periwinkle <P>Woods one can find a lone witch.", -1, "", null, 2000);
                            Game1.Narrator.AddLine("Grandpa: Drink her special potion to enter Monsterton in a cinch!", -1, "", null, 2000);
                            Game1.Narrator.AddLine("Lily: Oooh, I can't wait to see what that witch's potion does!", -1, "", null, 2000);
                        }
                        else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.dark_learnSong)
                        {
                            Game1.Narrator.AddLine("Grandpa: In <P>Monsterton <B>Lily must learn a new song; it has the power to awake those who've slept long!", -1, "", null, 2000);
                            Game1.Narrator.AddLine("Lily: I wish we knew that song to wake you up, Grandpa.", -1, "", null, 2000);
                            Game1.Narrator.AddLine("Chrys: The Great Owl has got nothing on your super long naps!", -1, "", null, 2000);
                            Game1.Narrator.AddLine("Grandpa: Oh ho ho!", -1, "", null, 2000);
                        }
                        else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.dark_talkToOwl)
                        {
                            // dark_talkToOwl is 38, which pok_hopAsleep shares.
                            Game1.Narrator.AddLine("Grandpa: In <P>Monsterton <B>Lily learned a new song; it can awaken those who've slept long!", -1, "", null, 2000);
                            Game1.Narrator.AddLine("Lily: Do you think the song would work on the Great Owl, Grandpa?", -1, "", null, 2000);
                            Game1.Narrator.AddLine("Grandpa: Oh ho ho! Let's find out...", -1, "", null, 2000);
                        }
                        else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.dark_enterDungeon)
                        {
                            // dark_enterDungeon is 39, shared with dark_meetOwl.
                            Game1.Narrator.AddLine("Grandpa: In the northeast of <P>Periwinkle <P>Woods is a mansion most haunted!", -1, "", null, 2000);
                            Game1.Narrator.AddLine("Grandpa: Our hero must tread cautiously for the living are unwanted...", -1, "", null, 2000);
                            Game1.Narrator.AddLine("Chrys: Can we just skip this creepy mansion, Grandpa? It's, uh, too scary for <B>Lily!", -1, "", null, 2000);
                            Game1.Narrator.AddLine("Lily: No, it isn't! (I hope...)", -1, "", null, 2000);
                        }
                        else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.dark_headToVlad
                            || Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.dark_openMiniBossDoor)
                        {
                            // Covers 40 and 41; 42 and 43 get the next verse.
                            Game1.Narrator.AddLine("Grandpa: The mansion's monsters are anything but kind...", -1, "", null, 2000);
                            Game1.Narrator.AddLine("Grandpa: One of the worst has warm blood on his mind!", -1, "", null, 2000);
                            Game1.Narrator.AddLine("Chrys: *gulp* Don't tell me that he's a va...va...", -1, "", null, 2000);
                        }
                        else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.dark_fightScientist
                            || Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.dark_openBossDoor)
                        {
                            Game1.Narrator.AddLine("Grandpa: The final key piece feels closer with the defeat of Vlad...", -1, "", null, 2000);
                            Game1.Narrator.AddLine("Grandpa: At the end of the mansion awaits its owner most mad!", -1, "", null, 2000);
                            Game1.Narrator.AddLine("Lily: What kind of person owns a mansion this creepy...? *gulp*", -1, "", null, 2000);
                        }
                        else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.lab_talkToBlacksmith)
                        {
                            Game1.Narrator.AddLine("Grandpa: <B>Lily had the three key pieces, and for that, she was happy! Perhaps the Blacksmith could forge them together in a snap...py.", -1, "", null, 2000);
                            Game1.Narrator.AddLine("Chrys: Snappy?! Is that some kind of special nap only old people take?", -1, "", null, 2000);
                            Game1.Narrator.AddLine("Grandpa: Oh ho ho, how'd you know?... *cough*", -1, "", null, 2000);
                            Game1.Narrator.AddLine("Lily: Hurry back to <M>Blossomdale, <B>Lily!", -1, "", null, 2000);
                        }
                        else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.lab_talkToGrandma)
                        {
                            Game1.Narrator.AddLine("Grandpa: The Blacksmith pointed <B>Lily home to restore the old key; can Grandma help rebuild it? Soon we shall see!", -1, "", null, 2000);
                            Game1.Narrator.AddLine("Chrys: There's something sus about that grannie, that's for sure!", -1, "", null, 2000);
                            Game1.Narrator.AddLine("Lily: No one says sus anymore, bro.", -1, "", null, 2000);
                        }
                        else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.lab_assembleTheWitches)
                        {
                            Game1.Narrator.AddLine("Grandpa: For Grandma to help, north of home they must meet! <B>Lily was anxious to get there; she could feel her heartbeat!", -1, "", null, 2000);
                            Game1.Narrator.AddLine("Lily: Me too! I always knew Grandma would help <B>Lily sooner or later.", -1, "", null, 2000);
                            Game1.Narrator.AddLine("Chrys: Suuuure ya did!", -1, "", null, 2000);
                        }
                        else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.lab_openDoor)
                        {
                            // The Grandpa line is queued only in English; other languages still
                            // get the Lily and Chrys lines that follow.
                            if (Game1.Language == Game1.Languages.English)
                                Game1.Narrator.AddLine("Grandpa: At long last, the magic key was made whole; opening the <R>Labyrinth east of the graveyard was <B>Lily's next goal.", -1, "", null, 2000);
                            Game1.Narrator.AddLine("Lily: You're so close, <B>Lily! Find the <R>Labyrinth entrance!", -1, "", null, 2000);
                            Game1.Narrator.AddLine("Chrys: Yeah, close to getting another butt-kicking from <D>Chrys the Crusher!", -1, "", null, 2000);
                        }
                        else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.lab_enterLabyrinth)
                        {
                            Game1.Narrator.AddLine("Grandpa: <B>Lily opened the <R>Labyrinth! What traps and trouble will she find?", -1, "", null, 2000);
                            Game1.Narrator.AddLine("Grandpa: Can she reach the <R>Minotaur <R>King's castle without losing her mind?", -1, "", null, 2000);
                            Game1.Narrator.AddLine("Chrys: I bet I could find the end, Grandpa. I'm a pro at mazes.", -1, "", null, 2000);
                            Game1.Narrator.AddLine("Lily: You can't even do the ones on the back of cereal boxes, tee hee!", -1, "", null, 2000);
                        }
                        else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.lab_getMirrorShield)
                        {
                            Game1.Narrator.AddLine("Grandpa: In the depths of the maze is a mean one-eyed beast; will he forfeit his treasure freely? Not in the least!", -1, "", null, 2000);
                            Game1.Narrator.AddLine("Lily: I guess <B>Lily's gonna have to poke his big eyeball out!", -1, "", null, 2000);
                            Game1.Narrator.AddLine("Chrys: Grooooooss!", -1, "", null, 2000);
                        }
                        else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.lab_findCastleEntrance)
                        {
                            Game1.Narrator.AddLine("Grandpa: North of the <R>Labyrinth town, the <R>Minotaur <R>King lies in wait; if <B>Lily fails to defeat him, what will be <D>Chrys' fate?", -1, "", null, 2000);
                            Game1.Narrator.AddLine("Lily: She's come too far to let that horned jerk win!", -1, "", null, 2000);
                            Game1.Narrator.AddLine("Chrys: (You can do it, <B>Lily...)", -1, "", null, 2000);
                        }
                        else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.lab_headToTop)
                        {
                            // lab_headToTop is 51, shared with lab_findChrys.
                            Game1.Narrator.AddLine("Grandpa: To the top of the fortress <B>Lily must climb; can our hero save her brother? Is there still time?", -1, "", null, 2000);
                            Game1.Narrator.AddLine("Chrys: Pshh, maybe it's <D>Chrys who saves her in the end! You never know...", -1, "", null, 2000);
                        }
                        else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.lab_fightChrys
                            || Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.lab_fightMK
                            || Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.lab_fightMK2)
                        {
                            // Covers 52 to 54, lab_resolve included.
                            Game1.Narrator.AddLine("Grandpa: <B>Lily felt she was near the end of her quest; defeating the <R>Minotaur <R>King would require her best!", -1, "", null, 2000);
                            Game1.Narrator.AddLine("Lily: I hope <B>Lily is strong enough to win, Grandpa!", -1, "", null, 2000);
                            Game1.Narrator.AddLine("Grandpa: Oh ho ho, me too!", -1, "", null, 2000);
                        }
                        else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.over)
                        {
                            // Only over (56) reaches this branch; ending_celebration at 55 has
                            // none.
                            Game1.Narrator.AddLine("Grandpa: Thanks to the <B>Hero <B>of <B>Blossomdale, the Minotaur King was no more!", -1, "", null, 2000);
                            Game1.Narrator.AddLine("Grandpa: But for <B>Lily, there were more secrets to find and places to explore!", -1, "", null, 2000);
                            Game1.Narrator.AddLine("Lily: Woohoo! I'm so glad there's still more to the story!", -1, "", null, 2000);
                            Game1.Narrator.AddLine("Chrys: Yeaaaaah!", -1, "", null, 2000);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when the current level name exactly matches one of the listed grid maps,
        /// comparing case-sensitively. Any other name, such as "overworld-21x17-wizHouse.tmx",
        /// returns false.
        /// </summary>
        public bool IsOwMap()
        {
            // The list covers every pair with the first number from 15 to 25 and the second from
            // 16 to 22, 77 names in all, each pair under one prefix. The jungles- prefix is used
            // for 21x22, 22x21 and 22x22, and for a second number of 19 to 22 when the first is
            // 23, 24 or 25; every other pair uses overworld-.
            if (Game1.LevelName == "overworld-15x16.tmx") return true;
            else if (Game1.LevelName == "overworld-15x17.tmx") return true;
            else if (Game1.LevelName == "overworld-15x18.tmx") return true;
            else if (Game1.LevelName == "overworld-15x19.tmx") return true;
            else if (Game1.LevelName == "overworld-15x20.tmx") return true;
            else if (Game1.LevelName == "overworld-15x21.tmx") return true;
            else if (Game1.LevelName == "overworld-15x22.tmx") return true;
            else if (Game1.LevelName == "overworld-16x16.tmx") return true;
            else if (Game1.LevelName == "overworld-16x17.tmx") return true;
            else if (Game1.LevelName == "overworld-16x18.tmx") return true;
            else if (Game1.LevelName == "overworld-16x19.tmx") return true;
            else if (Game1.LevelName == "overworld-16x20.tmx") return true;
            else if (Game1.LevelName == "overworld-16x21.tmx") return true;
            else if (Game1.LevelName == "overworld-16x22.tmx") return true;
            else if (Game1.LevelName == "overworld-17x16.tmx") return true;
            else if (Game1.LevelName == "overworld-17x17.tmx") return true;
            else if (Game1.LevelName == "overworld-17x18.tmx") return true;
            else if (Game1.LevelName == "overworld-17x19.tmx") return true;
            else if (Game1.LevelName == "overworld-17x20.tmx") return true;
            else if (Game1.LevelName == "overworld-17x21.tmx") return true;
            else if (Game1.LevelName == "overworld-17x22.tmx") return true;
            else if (Game1.LevelName == "overworld-18x16.tmx") return true;
            else if (Game1.LevelName == "overworld-18x17.tmx") return true;
            else if (Game1.LevelName == "overworld-18x18.tmx") return true;
            else if (Game1.LevelName == "overworld-18x19.tmx") return true;
            else if (Game1.LevelName == "overworld-18x20.tmx") return true;
            else if (Game1.LevelName == "overworld-18x21.tmx") return true;
            else if (Game1.LevelName == "overworld-18x22.tmx") return true;
            else if (Game1.LevelName == "overworld-19x16.tmx") return true;
            else if (Game1.LevelName == "overworld-19x17.tmx") return true;
            else if (Game1.LevelName == "overworld-19x18.tmx") return true;
            else if (Game1.LevelName == "overworld-19x19.tmx") return true;
            else if (Game1.LevelName == "overworld-19x20.tmx") return true;
            else if (Game1.LevelName == "overworld-19x21.tmx") return true;
            else if (Game1.LevelName == "overworld-19x22.tmx") return true;
            else if (Game1.LevelName == "overworld-20x16.tmx") return true;
            else if (Game1.LevelName == "overworld-20x17.tmx") return true;
            else if (Game1.LevelName == "overworld-20x18.tmx") return true;
            else if (Game1.LevelName == "overworld-20x19.tmx") return true;
            else if (Game1.LevelName == "overworld-20x20.tmx") return true;
            else if (Game1.LevelName == "overworld-20x21.tmx") return true;
            else if (Game1.LevelName == "overworld-20x22.tmx") return true;
            else if (Game1.LevelName == "overworld-21x16.tmx") return true;
            else if (Game1.LevelName == "overworld-21x17.tmx") return true;
            else if (Game1.LevelName == "overworld-21x18.tmx") return true;
            else if (Game1.LevelName == "overworld-21x19.tmx") return true;
            else if (Game1.LevelName == "overworld-21x20.tmx") return true;
            else if (Game1.LevelName == "overworld-21x21.tmx") return true;
            else if (Game1.LevelName == "jungles-21x22.tmx") return true;
            else if (Game1.LevelName == "overworld-22x16.tmx") return true;
            else if (Game1.LevelName == "overworld-22x17.tmx") return true;
            else if (Game1.LevelName == "overworld-22x18.tmx") return true;
            else if (Game1.LevelName == "overworld-22x19.tmx") return true;
            else if (Game1.LevelName == "overworld-22x20.tmx") return true;
            else if (Game1.LevelName == "jungles-22x21.tmx") return true;
            else if (Game1.LevelName == "jungles-22x22.tmx") return true;
            else if (Game1.LevelName == "overworld-23x16.tmx") return true;
            else if (Game1.LevelName == "overworld-23x17.tmx") return true;
            else if (Game1.LevelName == "overworld-23x18.tmx") return true;
            else if (Game1.LevelName == "jungles-23x19.tmx") return true;
            else if (Game1.LevelName == "jungles-23x20.tmx") return true;
            else if (Game1.LevelName == "jungles-23x21.tmx") return true;
            else if (Game1.LevelName == "jungles-23x22.tmx") return true;
            else if (Game1.LevelName == "overworld-24x16.tmx") return true;
            else if (Game1.LevelName == "overworld-24x17.tmx") return true;
            else if (Game1.LevelName == "overworld-24x18.tmx") return true;
            else if (Game1.LevelName == "jungles-24x19.tmx") return true;
            else if (Game1.LevelName == "jungles-24x20.tmx") return true;
            else if (Game1.LevelName == "jungles-24x21.tmx") return true;
            else if (Game1.LevelName == "jungles-24x22.tmx") return true;
            else if (Game1.LevelName == "overworld-25x16.tmx") return true;
            else if (Game1.LevelName == "overworld-25x17.tmx") return true;
            else if (Game1.LevelName == "overworld-25x18.tmx") return true;
            else if (Game1.LevelName == "jungles-25x19.tmx") return true;
            else if (Game1.LevelName == "jungles-25x20.tmx") return true;
            else if (Game1.LevelName == "jungles-25x21.tmx") return true;
            else if (Game1.LevelName == "jungles-25x22.tmx") return true;
            else return false;
        }

        public bool playedGenieIntro = false;

        public bool Def_BossOctopus = false;
        public bool Def_BossDjinn = false;
        public bool Def_BossScientist = false;

        /// <summary>
        /// These counters start at 0. Among the int counters in this class, GrandpaSongHint reads
        /// only Chipmunk_State.
        /// </summary>
        public int Festival_CupGame = 0;
        public int Festival_FlagRace = 0;
        public int Festival_StrengthTest = 0;
        public int Festival_SwordTent = 0;
        public int Festival_ShieldTent = 0;
        public int Festival_ThrowTent = 0;
        public int Festival_FortuneTeller = 0;
        public int Festival_Mayor = 0;
        public int FishShop_State = 0;
        public int Fish1_State = 0;
        public int Fish2_State = 0;
        public int Fish3_State = 0;
        public int Fish4_State = 0;
        public int Fish5_State = 0;
        public int Fish6_State = 0;
        public int Fish7_State = 0;
        public int Fish8_State = 0;
        public int Fish9_State = 0;
        public int Fish10_State = 0;
        public int FlowerShop_State = 0;
        public int Postal_State = 0;
        public int Postal_NPCIndex = 0;
        public int Postal_DeliveryStatus = 0;
        public int Postal_DeliveryType = 0; //0 is none, 1 is give only, 2 is search only
        public string Postal_DeliveryMap = "";
        public int Postal_DeliveryTimer = -3000; //-3000 is none

        public int DonatedApples = 0;
        public int DonatedOranges = 0;
        public int DonatedJojobas = 0;
        public int DonatedMelons = 0;

        public int Witch_State = 0;
        public int WitchDark_State = 0;
        public int WitchCanyon_State = 0;
        public int WitchJungle_State = 0;
        public int WitchLabyrinth_State = 0;
        public int Blacksmith_State = 0;
        public int Colosseum_State = 0;
        public int DarkBard_State = 0;
        public int Engineer_State = 0;
        public int Archaeologist_State = 0;
        public int GolemForge_State = 0;
        public int ArchJungle_State = 0;
        public int Mansion4Chest = 0;
        public int Mansion16Chest = 0;
        public int Mansion20Chest = 0;
        public int Castle7Chest = 0;
        public int Ow23x18Chest = 0;
        public int Morkla8Chest = 0;
        public int BlossomHouse4Chest = 0;
        public int Stan_State = 0;
        public int Stan_TradeInt = 0;
        public int CampCups_State = 0;
        public int DojoDani_State = 0;
        public int HorseInMud_State = 0;
        public int BlossomdaleBard_State = 0;
        public int QueenBee_State = 0;
        public int SandCastle_State = 0;
        public int SandCastleMom_State = 0;
        public int TreeLord_State = 0;
        public int ArrowGame_State = 0;
        public int FishTrader_State = 0;
        public int Lighthouse_State = 0;
        public int BardProtect_State = 0;
        public int RandomRoll_Interaction = 0;
        public int OWRace_State = 0;
        public bool ChrysDiedLeft = false;
        public bool FirstLabyrinthVisit = true;
        public bool First_GhostPotion = true;
        public bool First_CombatScroll = true;
        public bool First_CanyonBone = true;
        public bool First_Honeycomb = true;
        /// <summary>
        /// Starts at 20, while the other trade counter, Stan_TradeInt, starts at 0.
        /// </summary>
        public int FishTrader_TradeInt = 20;
        public bool First_BabyTree = true;
        public int Portal_Morkla = 1; //0 is free - 1 is locked - 2 is needs password
        /// <summary>
        /// Portal_Temple, Portal_Mansion and Portal_Castle also start at 1, like Portal_Morkla.
        /// </summary>
        public int Portal_Temple = 1;
        public int Portal_Mansion = 1;
        public int Portal_Castle = 1;
        public bool First_SwordPull = true;
        public bool BorrowedJar = true;
        public string lastGhoulixerLevelName = "";
        public int achieve_totalGrassCut = 0;
        public int achieve_totalEnemiesDefeated = 0;
        public int achieve_totalFishFished = 0;
        public int achieve_totalGoldSpent = 0;
        public List<string> MirrorPuzzCompleted = new List<string>();
        public List<string> FirePotsCompleted = new List<string>();
        public int puzzleChoiceState = 0;
        public Vector3 HorsePosition = Vector3.Zero;
        public string HorseLevelName = "";
        public bool First_Heart = true;
        public bool First_Crystal = true;
        public bool First_Book = true;
        public bool First_ResFlower = true;
        public bool First_FullHeart = true;
        public bool First_HealthPotion = true;
        public bool First_JarShield = true;
        public bool First_Butterfly = true;
        public bool First_Ressurection = true;
        public bool First_Key = true;
        public bool First_FairyFountain = true;
        public bool First_Soup = true;

        /// <summary>
        /// The three log lists are written together by LogSomething, with the newest entry at index
        /// 0 and at most 100 items each. An entry in log_names includes its colon separator. Adding
        /// to one list without the others would break the index match between them.
        /// </summary>
        public List<string> log_names = new List<string>();
        public List<string> log_text = new List<string>();
        public List<Color> log_colour = new List<Color>();
        public List<string> Hint_Levels = new List<string>();
        public List<string> FoundLevels = new List<string>();
        public List<Point> FoundOW = new List<Point>();
        /// <summary>
        /// GrandpaSongHint checks this list for the current LevelName to decide whether a balloon
        /// stand still earns a hint.
        /// </summary>
        public List<string> Teleporters_Found = new List<string>();

        public int Benjamin_State = 0;
        public int Rose_State = 0;

        public string lastPlayingSong = "bgMusic_001";
        public string CurrentCheck = "none";
        public int CheckCount = 0;
        public float CheckTimer = 0;
        public string LastPortalLevel = "Overworld-28x27.tmx";
        public string LastDoorName = "Overworld-27x27.tmx";
        public int LastDoorNumber = 0;
        public int LastDoorType = 0;
        public int LastDoorSidePos = 0; //0 and 1 are generic, 2 is top, 3 is bottom
        public int PlayerLastDoorX = 1056;
        public int PlayerLastDoorY = 800;
        public int PlayerDirection = 0;
        public int PlayerDoorDirection = 0;
        /// <summary>
        /// A Cue from the XNA audio API; it starts null.
        /// </summary>
        public Cue runningSFX;

        /// <summary>
        /// Play time is kept in separate fields; nothing in this class advances them.
        /// </summary>
        public int TotalTimePlayed_Timer = 0;
        public int TotalTimePlayed_Days = 0;
        public int TotalTimePlayed_Hours = 0;
        public int TotalTimePlayed_Minutes = 0;
        public int TotalTimePlayed_Seconds = 0;
        public int TotalTimePlayed_Hours2 = 0;
        public int TotalTimePlayed_Minutes2 = 0;
        public int TotalTimePlayed_Seconds2 = 0;

        public int OW_Current_X = 27; //Default spawn location
        public int OW_Current_Y = 28;

        /// <summary>
        /// Eighteen entries drawn from four values (26, 11, 28 and 14, the last only once). The
        /// List constructor copies the array, so the list can be changed afterwards without
        /// touching it.
        /// </summary>
        public List<int> ShopItems = new List<int>(new int[] {26, 11, 28, 11, 28, 26,
            26, 28, 11, 11, 26, 28, 14, 26, 28, 11, 26, 28 });

        public int trollHunterState = 0;
        public string LastTrollLevelName = "";

        public int sleepyManState = 0;
        public int sleepyMermaidState = 0;
        public int beggarState = 0;
        public bool placedGreenGem = false;
        public bool foundGreenGem = false;
        public bool placedBlueGem = false;
        public bool foundBlueGem = false;
        public bool placedDoorLight = false;
        public bool mansionShowUpdate = true;

        public bool bossScientistDoorLeft = false;
        public bool bossScientistDoorRight = false;
        public int SpiderFarmer_State = 0;

        public int labSlimeState = 0;
        public int sickZombieState = 0;
        public int darklandsGhostTreasureState = 0;

        public int ghostRejuvPotionState = 0;
        public int blossomInvasionState = 0;
        public int chrysCoinState = 0;
        public int ufoState = 0;
        public int fortuneTellerState = 0;
        /// <summary>
        /// GrandpaSongHint plays the chipmunk tip only while this is 0.
        /// </summary>
        public int Chipmunk_State = 0;
    }
}
