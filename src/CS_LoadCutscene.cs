/*
 * Stages a campfire storytelling scene that recaps the player's progress through the main quest,
 * then hands control to a level transition. Init places three puppets, hides the player and HUD,
 * scatters six clouds at random spots, and picks one of five seating arrangements before calling
 * the base setup. The black screen flash is given startDialog as a callback, so narration is
 * queued only when the fade controller invokes it. startDialog picks one branch of dialogue from
 * the current main quest objective and attaches endCutScene to that branch's last line.
 * endCutScene then copies the pending "_B" destination values into the active fade fields.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using System.Linq;

namespace BlossomTales2
{
    /// <summary>
    /// The constructor runs the whole setup, so every new instance immediately changes global game
    /// state: the player, the HUD, the current level's objects and the fade controller.
    /// </summary>
    public class CS_LoadCutscene : CutScene
    {
        /// <summary>
        /// The three puppets are kept as fields because the layout methods reposition and
        /// re-animate them after Init has created them. They must therefore be assigned before any
        /// of those methods run.
        /// </summary>
        Puppet grandpa;
        Puppet lily;
        Puppet chrys;

        /// <summary>
        /// Init is called from the constructor, so creating the object is enough to start the
        /// scene. Creating a second instance would repeat every side effect, including adding six
        /// more clouds to the level.
        /// </summary>
        public CS_LoadCutscene()
        {
            Init();
        }

        /// <summary>
        /// Order matters in this method. The puppets are created and registered before the random
        /// layout moves them, and base.Init runs last, so the base class sees the final positions
        /// and animations.
        /// </summary>
        public override void Init()
        {
            // These are the default seats, used whenever the random roll below picks none of the
            // alternative layouts. Grandpa's seat never changes in any layout; only Lily and Chrys
            // are moved.
            grandpa = new Puppet("grandpa", new Vector3(796, 0, 332));
            lily = new Puppet("lily", new Vector3(716, 0, 376));
            chrys = new Puppet("chrys", new Vector3(632, 0, 396));

            // Shadows are switched on here only for the two children. The marshmallows layout
            // later switches them off again, so any new layout that needs shadows must set them
            // itself.
            lily.showShadow = 1;
            chrys.showShadow = 1;

            // The default pose has both children sitting and grandpa on an idle animation. The
            // byFire and marshmallows layouts overwrite some of these animations after this point.
            lily.play("sit", "none", "none");
            chrys.play("sit", "none", "none");
            grandpa.play("idle3", "none", "none");

            // Each puppet goes into both base-class collections, puppets and puppetList. Anything
            // added to one of them here is also added to the other.
            puppets.Add(grandpa);
            puppets.Add(lily);
            puppets.Add(chrys);

            // The second collection receives the same three puppets in the same order: grandpa,
            // then Lily, then Chrys.
            puppetList.Add(grandpa);
            puppetList.Add(lily);
            puppetList.Add(chrys);

            // The player is frozen and hidden for the whole scene. Nothing in this class clears
            // these flags, endCutScene included.
            Game1.player.StopUpdating = true;
            Game1.player.StopDrawing = true;
            // The HUD is both flagged hidden and set to zero opacity, so it stays invisible even
            // if something reads only one of the two values.
            Game1.Gui.HideHud = true;
            Game1.Gui.HudOpacity = 0;

            // startDialog is passed as a method group rather than called, so the dialogue starts
            // from the fade controller's callback and not during Init.
            Game1.fadeController.flashScreen(Color.Black, startDialog, 1f, 0, 2, false);

            //Set up clouds in the sky
            Game1.CurrentLevel.LevelObjects.Add(new IntroCloud(new Vector3(Game1.RandomNumber.Next(0, 300), 0, Game1.RandomNumber.Next(60, 130))));
            // The horizontal ranges overlap; for example, 300–600 here and 400–800 below share the
            // span from 400 to 600. Clouds can therefore bunch together. The depth range 60–130 is
            // the same for all six clouds, which keeps them in one band of the sky.
            Game1.CurrentLevel.LevelObjects.Add(new IntroCloud(new Vector3(Game1.RandomNumber.Next(300, 600), 0, Game1.RandomNumber.Next(60, 130))));
            Game1.CurrentLevel.LevelObjects.Add(new IntroCloud(new Vector3(Game1.RandomNumber.Next(600, 1000), 0, Game1.RandomNumber.Next(60, 130))));
            Game1.CurrentLevel.LevelObjects.Add(new IntroCloud(new Vector3(Game1.RandomNumber.Next(900, 1300), 0, Game1.RandomNumber.Next(60, 130))));
            Game1.CurrentLevel.LevelObjects.Add(new IntroCloud(new Vector3(Game1.RandomNumber.Next(400, 800), 0, Game1.RandomNumber.Next(60, 130))));
            Game1.CurrentLevel.LevelObjects.Add(new IntroCloud(new Vector3(Game1.RandomNumber.Next(0, 1300), 0, Game1.RandomNumber.Next(60, 130))));

            // This single roll picks the seating arrangement, with one branch for each of the
            // values 0 to 3. Any other result, such as 4, matches no branch and keeps the default
            // seats set above.
            int temp = Game1.RandomNumber.Next(5);

            // The branches only adjust puppets that already exist, so this choice must come after
            // the puppets are created and before base.Init.
            if (temp == 0)
            {
                diffPos();
            }
            else if (temp == 1)
            {
                byFire();
            }
            else if(temp == 2)
            {
                marshmallows();
            }
            else if(temp == 3)
            {
                diffPos1();
            }

            // The base setup runs after the layout has been chosen.
            base.Init();
        }

        /// <summary>
        /// This layout moves Chrys into a spot close to Lily's default seat and sends Lily to the
        /// far left. Both keep the sitting animation from Init.
        /// </summary>
        public void diffPos()
        {
            chrys.setPosition(new Vector3(720, 0, 384));
            lily.setPosition(new Vector3(432, 0, 324));
        }
        /// <summary>
        /// This layout mirrors diffPos: the two target positions are the same, but the children are
        /// swapped. Here Chrys goes to the far left and Lily takes the seat near the default.
        /// </summary>
        public void diffPos1()
        {
            chrys.setPosition(new Vector3(432, 0, 324));
            lily.setPosition(new Vector3(720, 0, 384));
        }

        /// <summary>
        /// This layout moves only the children. Lily also switches to a left-facing sitting
        /// animation, which fits her new spot to the right of Chrys (x 748 against 520).
        /// </summary>
        public void byFire()
        {
            chrys.setPosition(new Vector3(520, 0, 304));
            // The animation is changed before the position. Both calls act on the same puppet, so
            // the final state is the same whichever runs first.
            lily.play("sitLeft", "none", "none");
            lily.setPosition(new Vector3(748, 0, 300));
        }

        /// <summary>
        /// In this layout all three puppets, grandpa included, switch to the roasting animation.
        /// Shadows are turned off for the two children, who had them turned on in Init.
        /// </summary>
        public void marshmallows()
        {
            // This undoes the showShadow = 1 set in Init, for this layout only.
            lily.showShadow = 0;
            chrys.showShadow = 0;

            // Grandpa's animation changes but his position does not. He stays at the default seat
            // shared by every layout.
            grandpa.play("marshMallowRoast", "none", "none");
            chrys.play("marshMallowRoast", "none", "none");
            lily.play("marshMallowRoast", "none", "none");

            // The children are moved closer together (x 536 and 612), as against x 632 and 716 in
            // the default layout.
            chrys.setPosition(new Vector3(536, 0, 308));
            lily.setPosition(new Vector3(612, 0, 356));
        }

        /// <summary>
        /// An if/else chain on the main quest objective picks exactly one recap; the first test
        /// that matches wins. Every branch ends by attaching endCutScene to its final line,
        /// including the fallback else, so every objective value queues a line that carries
        /// endCutScene.
        /// </summary>
        private void startDialog()
        {
            // Each branch queues its lines through s in order. Only the last line passes
            // endCutScene, so the callback is tied to the end of the recap and not to its start.
            if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.intro_wakeUpLily)
            {
                // Angle-bracket tags inside the text are passed to Dialoger unchanged by s.
                s("Grandpa: Our story begins in the small town of <M>Blossomdale. <B>Lily was just waking up!");
                s("Lily: The <A>Minotaur <A>Moon <A>Festival was just about to start, right?!");
                s("Grandpa: Today was the day! <B>Lily had been waiting all year for the festival...", endCutScene);
            }
            else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.intro_enterFestival)
            {
                s("Grandpa: <B>Lily was rested and ready to explore the <A>Minotaur <A>Moon <A>Festival!");
                s("Chrys: That's a weird name, Grandpa. What's the deal with this festival?");
                s("Grandpa: The town celebrates the evil <A>Minotaur <A>King's defeat 500 years ago... with games!");
                s("Chrys: Coooool!!!", endCutScene);
            }
            else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.intro_playGames)
            {
                s("Grandpa: <M>Blossomdale was full of excitement! The <A>Minotaur <A>Moon <A>Festival was in town!");
                s("Grandpa: Colorful tents brightened the town square and beautiful music filled the air!");
                s("Grandpa: <B>Lily must win <E>5 <E>Minotaur <E>Coins from the festival games to enter the tournament.");
                s("Lily: She's so lucky! I bet there were all sorts of fun games to play!", endCutScene);
            }
            else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.intro_enterTournament)
            {
                s("Grandpa: Where was I? Ah yes, <B>Lily had collected <E>5 <E>Minotaur <E>Coins.");
                s("Lily: That means she can enter the tournament and kick everyone's butt!");
                s("Chrys: What about <D>Chrys, Grandpa? Did he even enter the tournament?");
                s("Grandpa: Oh ho ho! You see...", endCutScene);
            }
            else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.intro_wakeUpLilyAgain)
            {
                s("Grandpa: That's right, children! Because of <B>Lily's wish, the <R>Minotaur <R>King appeared and stole <D>Chrys away!");
                s("Chrys: I know I'd rather hang with the <R>Minotaur <R>King than <B>Lily any day of the week!");
                s("Lily: <D>Chrysanthemum! You take that back!");
                s("Grandpa: Settle down, kiddos. Let's continue the tale...", endCutScene);
            }
            else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.intro_getLantern)
            {
                s("Grandpa: <B>Lily set forth, determined to rescue <D>Chrys from the <R>Minotaur <R>King.");
                s("Grandpa: Thanks to Grandma, she knew where to find real weapons; in the graveyard <R>North of <M>Blossomdale.");

                s("Lily: A graveyard?! That sounds spooky, but I'd go too if I had to!");
                s("Chrys: Yeah, right. You still sleep with a nightlight, hah!");

                s("Grandma: As <B>Lily would learn, light is a great way to keep dangerous specters at bay...", endCutScene);
            }
            else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.intro_enterCatacombs && Game1.player.SwordLevel == 1)
            {
                // The enterCatacombs objective is split on SwordLevel: 1 leads here, 2 leads to
                // the next branch. At that objective with any other sword level, neither test
                // matches, and the chain falls through to later tests and, unless a later one
                // matches, to the generic fallback line.
                s("Grandpa: Mmmm... those hot dogs hit the spot! *hiccup* Now, where was I then?");
                s("Lily: <B>Lily was kicking spooky ghost butt in the cemetery!");
                s("Grandpa: Right! <B>Lily had just opened the ancient burial chamber in the cemetery <R>North of <M>Blossomdale.");
                s("Grandpa: Will our hero find the weapons she seeks... or something terrifyingly unexpected?!", endCutScene);
            }
            else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.jungles_talkToGruff || Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.intro_enterCatacombs && Game1.player.SwordLevel == 2)
            {
                // In the test above, && binds tighter than ||. jungles_talkToGruff therefore
                // matches on its own, whatever the sword level, while enterCatacombs matches only
                // together with SwordLevel 2. The next branch repeats these three lines, so any
                // change to the text must be made in both places.
                s("Grandpa: The ghost of an ancient king had equipped our little knight with a new sword and shield.");
                s("Grandpa: He also directed her to the <J>Emerald <J>Jungles that lay <R>East of <M>Blossomdale.");
                s("Grandpa: If <B>Lily hopes to save her brother, she must reach <P>Morkla deep within the jungle...", endCutScene);
            }
            else if (Game1.Globals.MainQuestObjective >= Globaler.MainGameObjective.jungles_getFloaties && Game1.Globals.MainQuestObjective <= Globaler.MainGameObjective.jungles_learnBombs)
            {
                // This branch tests a range of enum values and depends on the declared order of
                // MainGameObjective. Because it comes before the single-value tests for the later
                // jungle objectives, any of those whose value lies inside the range will take this
                // branch instead.
                s("Grandpa: The ghost of an ancient king had equipped our little knight with a new sword and shield.");
                s("Grandpa: He also directed her to the <J>Emerald <J>Jungles that lay <R>East of <M>Blossomdale.");
                s("Grandpa: If <B>Lily hopes to save her brother, she must reach <P>Morkla deep within the jungle...", endCutScene);
            }
            else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.jungles_headToTown)
            {
                s("Grandpa: Thank you for that great explanation on why living under a bridge would be great, <D>Chrys.");
                s("Chrys: You're welcome. You can continue with the story now, please!");
                s("Grandpa: There was <B>Lily, venturing through the dangerous jungle. She would stop at nothing to reach <P>Morkla.", endCutScene);
            }
            else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.jungles_getBombs)
            {
                s("Lily: Pirates had barricaded the way to <P>Morkla with rocks? What jerks!");
                s("Chrys: Pirates don't play by the rules, sis. Deal with it!");
                s("Lily: After what happened at the tournament, we know that snotty brothers don't either!");
                s("Grandpa: Shhh! You'll miss how <B>Lily found just what she needed to deal with the rock wall...", endCutScene);
            }
            else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.jungles_talkToMorkla)
            {
                s("Grandpa: And just like that, our hero had defeated the pirate's pet monkey and claimed their bombs!");
                s("Grandpa: With them in her arsenal, she could clear the rocks from the path to <P>Morkla!");
                s("Lily: I bet doing that's gonna be a blast, Grandpa!");
                s("Chrys: Hah, good one! Err, I mean, let Grandpa continue the story already!", endCutScene);
            }
            else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.jungles_fishCrabsMorkla)
            {
                s("Grandpa: Our brave little knight had finally reached <P>Morkla at the heart of the jungle.");
                s("Grandpa: But <P>Morkla was unwell! The pirates had filled the water around her with vile crabs!");
                // The inventory check changes only who speaks the final line and what they say.
                // Both alternatives carry endCutScene, so the scene ends whether or not the
                // fishing rod is owned.
                if (Game1.player.Inventory.Contains(EquipableItem.ItemList.FishingRod))
                {
                    // This line is spoken by Chrys and is used when the rod is already in the
                    // inventory.
                    s("Chrys: I bet <B>Lily could use her <R>Fishing <R>Rod to get them out!", endCutScene);
                }
                else
                {
                    // This line is spoken by Lily and is used when the rod is missing. It points
                    // the player to where a rod can be found.
                    s("Lily: Maybe <B>Lily could find a <R>Fishing <R>Rod back in <J>Anchortown to fish 'em out!", endCutScene);
                }
            }
            else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.jungles_morklaEnter)
            {
                s("Grandpa: Boy, did my stomach hurt! Never accidentally eat the candy wrapper, kiddos.");
                s("Grandpa: Ehh, wait, why'd I start talking about that?");
                s("Lily: Pirates are inside the giant turtle, making her feel terrible!");
                s("Grandpa: That's right! Our hero ventured into <P>Morkla's shell in hopes of helping her new friend...", endCutScene);
            }
            else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.jungles_pirateDefeated)
            {
                s("Grandpa: As I was saying, the three golden triangle things were the ultimate source of-");
                s("Lily: Golden triangles?! Did you jump into some other story, Grandpa?");
                s("Grandpa: Uh oh, you're right! Our hero had just defeated the dread pirate captain inside <P>Morkla's shell.");
                s("Grandpa: <B>Lily must venture deeper to face whatever was tormenting the ancient turtle...", endCutScene);
            }
            else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.jungles_morklaGetEyes)
            {
                s("Grandpa: <B>Lily could sense she was close to the source of <P>Morkla's troubles.");
                s("Chrys: At least she could swim in the water now with her new floaties! Haha!");
                s("Lily: I wonder if the water inside <P>Morkla smells funky...");
                s("Grandpa: It will take more than foul odors to stop <B>Lily! Onward she journeyed to the giant shell's end...", endCutScene);
            }
            else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.canyons_talkToBowGuy || Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.canyons_getBow)
            {
                s("Lily: Hello! Earth to Grandpa! GRANDPAAA!!!");
                s("Grandpa: Ehh, ooh, whaa? Oh, I'm sorry, kiddos. I was hypnotized by the campfire! Where was I?");
                s("Chrys: <B>Lily got a key piece from a big fat turtle! Now she needs to go to the <N>Sunkiss <N>Canyons.");
                s("Grandpa: Oh yes! Our young knight was headed <R>West to find another <R>Labyrinth <R>Key <R>Piece!", endCutScene);
            }
            else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.canyons_crossBridge)
            {
                s("Grandpa: I got distracted there for a moment. Remind me; what ingredient were we on?");
                s("Chrys: Ingredient? You're thinking of the last story, Grandpa!");
                s("Lily: <B>Lily just got a new bow and was trying to get into the <N>Sunkiss <N>Canyons!");
                s("Grandpa: Of course! Armed with a mighty new bow, <B>Lily went <R>West to the <N>Sunkiss <N>Canyons!", endCutScene);
            }
            else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.canyons_talkWithOwl)
            {
                s("Grandpa: And those are my 27 favorite hard candy flavors!");
                s("Chrys: That's... neat, Grandpa. Can you get back to the story?");
                s("Lily: <B>Lily just used her bow to open the bridge to <N>Sunkiss <N>Canyons!");
                s("Grandpa: Right! Our hero stepped into the scorching lands, unaware of what she'd face next...", endCutScene);
            }
            else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.canyons_headToTown)
            {
                s("Grandpa: Where was I now? Ah yes! <B>Lily had just spoken to an owl at the Canyon Temple.");
                s("Chrys: Ya! The temple door was shut and <B>Lily couldn't get inside.");
                s("Grandpa: The temple was sealed up tight so <B>Lily decided to do some exploring of the <N>Sunkiss <N>Canyons...", endCutScene);
            }
            else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.canyons_headToBard)
            {
                s("Grandpa: Long story short, heat rashes are no laughing matter!");
                s("Lily: If you say so, Grandpa. Can you get back to the Blossom Kingdom story?");
                s("Grandpa: As you wish! Our hero had just agreed to hunt down an evil bard for the residents of <N>Dustwood.");
                s("Chrys: I don't like that mayor guy. He gives me the creeps!", endCutScene);
            }
            else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.canyons_enterDungeon)
            {
                s("Grandpa: I'm back, kids! Boy, all that soup went right through me like a dose of salts.");
                s("Lily: So the mayor was a bad guy and the bard was the good guy, Grandpa?");
                s("Grandpa: Precisely! The bard had been the mayor's prisoner all along!! Can you imagine?");
                // Unlike the fishing rod check, this check chooses only a middle line, and neither
                // option carries the callback. endCutScene stays on the shared closing line that
                // follows, so both paths still end the scene.
                if (Game1.player.Inventory.Contains(EquipableItem.ItemList.Guitar))
                {
                    s("Chrys: And she has a guitar now!? That's so cool!");
                }
                else
                {
                    s("Chrys: And she has an accordion now!? That's so cool!");
                }
                // Whichever instrument line was queued, this line always comes after it, and it is
                // the one that triggers the exit.
                s("Grandpa: Perhaps an instrument was just what <B>Lily needed to enter where the next key piece rests...", endCutScene);
            }
            else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.canyons_headToVulture)
            {
                s("Grandpa: Where was I in the story? Oh yes! Our little knight went deeper into the Canyon Temple.");
                s("Lily: Nothing will stop her from finding the second piece of the <R>Labyrinth <R>Key!", endCutScene);
            }
            else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.canyons_headToGolem || Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.canyons_fightGolem)
            {
                // As in the other two-objective tests, either canyons value selects this branch.
                // headToGolem and fightGolem therefore share one recap.
                s("Lily: So <B>Lily has a <R>Yo-Yo now? How cool! I'm great at yo-yoing!");
                s("Chrys: Shh! Are yo-yoing to let Grandpa continue the story or what?");
                s("Grandpa: As I was saying, after defeating the Temple Vulture, <B>Lily kept looking for the second <R>Key <R>Piece.", endCutScene);
            }
            else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.canyons_talkToOwlAgain)
            {
                s("Grandpa: After an unforgettable battle, the <R>Temple <R>Djinn was defeated!");
                s("Lily: I knew <B>Lily could do it! She's a beast!");
                s("Chrys: Yeah, yeah. So where did she have to go next?");
                s("Grandpa: I'm glad you asked! As soon as our hero stepped outside the Canyon Temple, the owl returned...", endCutScene);
            }
            else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.dark_headToConstruction)
            {
                s("Grandpa: Where was I? Oh yes! Our hero set forth to her next destination to the <R>Northeast.");
                s("Chrys: What was in that direction, Grandpa?");
                s("Grandpa: The <P>Periwinkle <P>Woods! A haunted place where only the bravest entered.");
                s("Lily: Eeeeeek!");
                s("Grandpa: Eek indeed! Now huddle around and I'll continue our tale!", endCutScene);
            }
            else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.dark_saveBetty)
            {
                s("Grandpa: Before <B>Lily could enter the <P>Periwinkle <P>Woods, she had to find Betty to fix the bridge!");
                s("Chrys: I wonder what happened to her, Grandpa. Maybe she got lost... or worse!");
                s("Grandpa: <B>Lily was determined to find Betty. The <P>Periwinkle <P>Woods bridge must be fixed!", endCutScene);
            }
            else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.dark_crossBridge)
            {
                s("Grandpa: <B>Lily had saved Betty, which meant the bridge to the <P>Periwinkle <P>Woods was now complete!");
                s("Lily: Woo hoo! Go get that last <R>Labyrinth <R>Key <R>Piece, <B>Lily!");
                s("Chrys: Don't forget, sis! The last piece is in a haunted forest, ooooohhhhh!");
                s("Lily: *gulp!*", endCutScene);
            }
            else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.dark_headToOwl)
            {
                s("Grandpa: The <P>Periwinkle <P>Woods proved quite eerie. <B>Lily felt like she was being watched...");
                s("Chrys: It was ghosts, Grandpa. Definitely ghosts!");
                s("Lily: Be quiet, <D>Chrys! There's no such things as...");
                s("Grandpa: Ghosts!? Ho ho! I wouldn't be so sure of that...", endCutScene);
            }
            else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.dark_learnPotion)
            {
                s("Grandpa: Our hero could smell fresh potions from deep within the <P>Periwinkle <P>Woods.");
                s("Chrys: It must be one of those witches cooking up a strange brew!", endCutScene);
            }
            else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.dark_enterTown)
            {
                s("Grandpa: To enter the haunted town in <P>Periwinkle <P>Woods, our hero must make a <C>Ghoul-ixir <C>Potion!");
                s("Chrys: If those make you mean and cranky, <B>Lily must drink one every morning!");
                s("Lily: <D>CHRYS!!!!");
                s("Grandpa: Children! Hush now so that I can continue the story...", endCutScene);
            }
            else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.dark_learnSong)
            {
                s("Grandpa: Ehh, where was I? Did I finish the story already? Time for bed-");
                s("Chrys: No, you weren't finished yet! Not even close!");
                s("Lily: <B>Lily had just entered <P>Monsterton, the town in the <P>Periwinkle <P>Woods!");
                s("Grandpa: Quite right! Our hero entered <P>Monsterton in hopes of finding the last key piece...", endCutScene);
            }
            else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.dark_talkToOwl)
            {
                s("Grandpa: Our hero had just learned a new song from the bard in <P>Monsterton.");
                s("Lily: What does <B>Lily have to do next, Grandpa?");
                s("Grandpa: Perhaps the song can awaken a certain sleeping owl...", endCutScene);
            }
            else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.dark_enterDungeon)
            {
                s("Grandpa: As I was saying, our hero had just awoken the Great Owl and gotten a boomerang!");
                s("Chrys: Boomerangs are cool, but what about the <R>Labyrinth <R>Key <R>Piece?");
                s("Lily: The Owl is super wise. If he gave <B>Lily a boomerang, it means she can use it to find the next key piece.");
                s("Grandpa: Yes, yes! Our hero must continue exploring <P>Periwinkle <P>Woods...", endCutScene);
            }
            else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.dark_openMiniBossDoor)
            {
                s("Grandpa: The old mansion in <P>Periwinkle <P>Woods was filled to the brim with dreadful terrors!");
                s("Lily: Maybe that'd stop me and <D>Chrys, but not our hero from <M>Blossomdale!");
                s("Chrys: Speak for yourself, sis! *gulp...*");
                s("Grandpa: <B>Lily knew that the last <R>Labyrinth <R>Key <R>Piece was almost within grasp...", endCutScene);
            }
            else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.dark_headToVlad)
            {
                s("Grandpa: It will take more than ghosts and ghouls to stop <B>Lily from finding the last key piece!");
                s("Chrys: It has to be hidden somewhere in the <P>Periwinkle <P>Woods mansion! I know it!");
                s("Lily: Does someone actually live in there, Grandpa? They must be insane!");
                s("Grandpa: Ho ho! Listen close and you will soon find out...", endCutScene);
            }
            else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.dark_openBossDoor)
            {
                s("Chrys: So <B>Lily just beat a vampire and got a teleportation device? NICE!");
                s("Grandpa: <B>Lily still must find the third and final key piece from the mansion in <P>Periwinkle <P>Woods!", endCutScene);
            }
            else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.dark_fightScientist)
            {
                s("Grandpa: The last door in the old mansion was open. The final <R>Labyrinth <R>Key <R>Piece must be inside!");
                s("Lily: What happened to <B>Lily in there, Grandpa?");
                s("Chrys: Teeeeeell uuuuuus!", endCutScene);
            }
            else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.lab_talkToBlacksmith)
            {
                s("Grandpa: With the three <R>Labyrinth <R>Key <R>Pieces in hand, <B>Lily ran to the Blacksmith back in <M>Blossomdale.");
                s("Chrys: Run, <B>Lily! Ruuuuuuun!");
                s("Lily: Let's go, Grandpa! Tell us what happens next!!!", endCutScene);
            }
            else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.lab_talkToGrandma)
            {
                s("Grandpa: The <M>Blossomdale blacksmith directed our hero to talk to her Grandma about the key pieces.");
                s("Chrys: Why would the Blacksmith tell <B>Lily to talk to her? She's just an old lady!");
                s("Grandpa: Ho ho! Looks can be deceiving!", endCutScene);
            }
            else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.lab_assembleTheWitches)
            {
                s("Grandpa: <B>Lily's Grandma told her to meet her in the woods <R>North of <M>Blossomdale.");
                s("Chrys: That old lady is up to something, Grandpa!");
                s("Lily: If she can help forge the three <R>Labyrinth <R>Key <R>Pieces then that's all that matters!");
                s("Grandpa: Our hero traveled <R>North, eager to discover what her grandma had in store for her...", endCutScene);
            }
            else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.lab_openDoor)
            {
                s("Grandpa: Oh my, I lost my place! What was the last thing I said?");
                s("Lily: <B>Lily had just forged the Labyrinth Key with the help of her grandma!");
                s("Chrys: I can't wait to see if <D>Chrys kicks <B>Lily's butt... again!");
                s("Grandpa: <B>Lily headed to the giant gate that blocked the entrance to the Labyrinth!", endCutScene);
            }
            else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.lab_enterLabyrinth)
            {
                s("Grandpa: <B>Lily had just entered the <R>Minotaur <R>King's domain, a giant maze!");
                s("Lily: That place sounds tricky, Grandpa! Is <B>Lily going to get lost in there?");
                s("Chrys: Like you the last time we went to the department store? Probably, haha!");
                s("Grandpa: Wasn't that me? *cough* Anywho, let me continue the story...", endCutScene);
            }
            else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.lab_getMirrorShield)
            {
                s("Grandpa: Where did I leave off? Oh yes! Our hero was making her way through the Labyrinth!");
                s("Grandpa: It was a treacherous place, but <B>Lily was too close to quit now...", endCutScene);
            }
            else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.lab_findCastleEntrance)
            {
                s("Grandpa: <B>Lily continued through the maze-like realm where the Minotaur King awaited...");
                s("Lily: I can't believe she beat up a giant cyclops and got a cool reflecting shield!");
                s("Grandpa: With another victory and a new tool, <B>Lily was closer than ever to finding her brother...", endCutScene);
            }
            else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.lab_headToTop)
            {
                s("Grandpa: At the center of the Labyrinth stood a giant tower. Would <B>Lily find her brother inside?");
                s("Lily: Don't worry, <D>Chrys! <B>Lily will save you!");
                s("Chrys: What if he doesn't want to be saved?! Being a <R>Minotaur <R>Prince sounds cool!");
                s("Grandpa: There was only one way for <B>Lily to find out...", endCutScene);
            }
            else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.lab_fightChrys)
            {
                // The last three lines here match those of the lab_headToTop branch above, while
                // the opening line differs.
                s("Grandpa: Nothing would stop her from saving her brother and defeating the <R>Minotaur <R>King!");
                s("Lily: Don't worry, <D>Chrys! <B>Lily will save you!");
                s("Chrys: What if he doesn't want to be saved?! Being a <R>Minotaur <R>Prince sounds cool!");
                s("Grandpa: There was only one way for <B>Lily to find out...", endCutScene);
            }
            else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.lab_fightMK || Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.lab_fightMK2)
            {
                // Both Minotaur King fight objectives share this short two-line recap, which
                // reuses the opening line of the fightChrys branch.
                s("Grandpa: Nothing would stop her from saving her brother and defeating the <R>Minotaur <R>King!");
                s("Lily: Woo woo! Let's go!!!", endCutScene);
            }
            else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.ending_celebration)
            {
                // This branch covers the celebration objective after the final boss. The over
                // branch that follows handles replays after the story has finished.
                s("Grandpa: Our hero has done it! The <R>Minotaur <R>King was defeated and <D>Chrys had been saved!");
                s("Chrys: Woo! Now it's time for a party, right!?");
                s("Lily: Yeah! Party time!", endCutScene);
            }
            else if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.over)
            {
                // This recap is shown when the objective is over, framed as the children asking
                // for more story after the ending.
                s("Lily: Grandpa! We couldn't sleep! Can you tell us a little more of the story?");
                s("Chrys: Please! You know you want to!");
                s("Grandpa: Oh ho! I suppose there were some things <B>Lily didn't feel right leaving undone!");
                s("Grandpa: The Hero of <M>Blossomdale knew just where to go next to find more adventure...", endCutScene);
            }
            else
            {
                // The fallback catches any objective that no test above matches, such as
                // enterCatacombs with a sword level other than 1 or 2. It still attaches
                // endCutScene, so the scene can always end.
                s("Grandpa: Err.. uhm.. I forgot where I was, but let's just continue with the story!", endCutScene);
            }
        }

        /// <summary>
        /// The parameter has the same name as the method; inside the body, s refers to the string.
        /// The helper chooses the AddLine overload from whether a callback was supplied.
        /// </summary>
        public void s(string s, Action fun = null)
        {
            // Lines without a callback use the single-argument AddLine, so a null delegate is
            // never passed to the two-argument form.
            if (fun == null)
            {
                Game1.Dialoger.AddLine(s);
            }
            else
            {
                // The callback is handed to Dialoger together with its line. startDialog uses this
                // only for endCutScene on each branch's final line.
                Game1.Dialoger.AddLine(s, fun);
            }
        }

        /// <summary>
        /// This method is reached only as the callback on a branch's final line. It stops any
        /// running tweens, then sets the global fade fields so the game transitions to the
        /// destination stored in the "_B" values.
        /// </summary>
        public void endCutScene()
        {
            // Tweens are cancelled and completed before the fade is armed, so any puppet or camera
            // animation still in progress is finished at its end state rather than left partway.
            tweener.CancelAndComplete();
            // The fade is switched on, and its transition type is set to a fade through black,
            // matching the black flash that opened the scene.
            Game1.FadeOut = true;
            Game1.TransitionType = Game1.Transitions.FadeBlack;
            // The four destination fields are copied from their "_B" counterparts, so they must
            // already hold where play should resume. Whatever they contain at this moment is what
            // the fade uses, and nothing here checks or changes them.
            Game1.FadeNewLevelName = Game1.FadeNewLevelName_B;
            Game1.FadeNewDoorNumber = Game1.FadeNewDoorNumber_B;
            Game1.FadeNewDoorType = Game1.FadeNewDoorType_B;
            Game1.FadeNewDoorSidePosition = Game1.FadeNewDoorSidePosition_B;
        }
    }
}
