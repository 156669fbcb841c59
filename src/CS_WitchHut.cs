/*
 * Runs the witch's alchemy lessons as a chain of dialogue and timer callbacks, with
 * Globals.Witch_State recording progress. When Witch_State is below 2, Init pins each NPC_2 to one
 * spot, takes the player's controls and starts the greeting, which leads through lookLeftRight,
 * walkUp, giveApples and DidYouBring to interactWithPot. Update notices the brewed Jar_Health once
 * and calls resumeDialog, which sets Witch_State to 2 and asks a two-choice question;
 * AboutTheTroll and NoImGood both end in cutsceneOver. ReturnTheBottle, continueLessonB and
 * PayCourseFee lead through moveToSpots, which picks the double-damage lesson at state 5 or the
 * slow-time lesson otherwise.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class CS_WitchHut : CutScene
    {
        public CS_WitchHut()
        {
            Init();
        }

        public override void Init()
        {
            // Only runs before the first lesson is finished; at Witch_State 2 or above,
            // constructing the scene changes nothing.
            if (Game1.Globals.Witch_State < 2)
            {
                foreach (LevelObject o in Game1.CurrentLevel.LevelObjects)
                {
                    // Each NPC_2 gets one waypoint and a fixed position at (512, 292) for the
                    // first lesson; cutsceneOver restores three waypoints.
                    if (o is NPC_2)
                    {
                        ((NPC_2)o).TotalWayPoints = 1;
                        ((NPC_2)o).Position = new Vector3(512, 0, 292);
                    }
                }
                Game1.Gui.HideHud = true;
                // Door-entry state is cleared and the player faces unflipped before the scripted
                // 64-unit walk up in Z.
                Game1.player.Se = SpriteEffects.None;
                Game1.player.RemovePlayerControls = true;
                Game1.player.EnteringDoorAmount = 0;
                Game1.player.EnteringDoor = false;
                Game1.player.MoveToPosition(Game1.player.Position + new Vector3(0, 0, -64), 1);
                tweener.Timer(.5f, 0).OnComplete(delegate { Game1.Dialoger.AddLine("Witch: Well, it's about time! You are exceptionally late, my dear.", lookLeftRight); });
            }
        }

        public void lookLeftRight()
        {
            // All three timers start at once, so the offsets are absolute: at 0.5 s the puppet
            // sprite is flipped, at 1.5 s it is unflipped, and at 2.5 s puppet mode ends and the
            // next line is queued.
            tweener.Timer(.5f, 0).OnComplete(delegate { Game1.player.PuppetMode = true; Game1.player.PuppetFrame = 4; Game1.player.PuppetRow = 0; Game1.player.Se = SpriteEffects.FlipHorizontally; });
            tweener.Timer(1.5f, 0).OnComplete(delegate { Game1.player.Se = SpriteEffects.None; });
            tweener.Timer(2.5f, 0).OnComplete(delegate { Game1.player.PuppetMode = false; Game1.Dialoger.AddLine("Witch: Come in, come in; we're already behind. Let's get started immediately.", walkUp); });
        }

        public void walkUp()
        {
            Game1.player.MoveToPosition(Game1.player.Position + new Vector3(0, 0, -100), 1);
            // Five lines are queued after one second; only the last carries a callback, so
            // giveApples runs after the whole speech.
            tweener.Timer(1, 0).OnComplete(delegate {
                Game1.Dialoger.AddLine("Witch: Welcome to Alchemy 101 - An Introduction to Potion Making and Other Magical Food and Drink.", "", null, "");
                Game1.Dialoger.AddLine("Witch: When brewing a potion, first thing you will need is a pot. Any pot will do... like this one.", "", null, "");
                Game1.Dialoger.AddLine("Witch: You will also need <R>4 <R>ingredients, and any 4 ingredients will not do!", "", null, "");
                Game1.Dialoger.AddLine("Witch: The easiest potion to make, and the one we will be learning today, is the <R>Health <R>Potion.", "", null, "");
                Game1.Dialoger.AddLine("Witch: All you need is an <R>Apple, <R>Mushroom, <G>Clover, and <I>Tulip.", giveApples);
            });
        }

        public void giveApples()
        {
            // Four item counters are saved and zeroed, the four ingredients are granted, and then
            // the saved amounts are added back on top. For example, if a grant adds 1 to a slot
            // that held 3, the slot ends at 4.
            int tempApple = Game1.player.Items_Count[8];
            Game1.player.Items_Count[8] = 0;

            int tempClover = Game1.player.Items_Count[2];
            Game1.player.Items_Count[2] = 0;

            int tempMushroom = Game1.player.Items_Count[4];
            Game1.player.Items_Count[4] = 0;

            int tempTulip = Game1.player.Items_Count[9];
            Game1.player.Items_Count[9] = 0;

            Game1.player.GiveIngredient(EquipableItem.IngredientList.Tulip, 1, false);
            Game1.player.GiveIngredient(EquipableItem.IngredientList.Clover, 1, false);
            Game1.player.GiveIngredient(EquipableItem.IngredientList.Mushroom, 1, false);
            Game1.player.GiveIngredient(EquipableItem.IngredientList.Apple, 1, false);
            Game1.Gui.AddGuiTicker(EquipableItem.IngredientList.NewRecipe, 1);

            // The Contains check keeps Jar_Health from being added to Learned_Potions twice.
            if (!Game1.Globals.Learned_Potions.Contains(EquipableItem.ItemList.Jar_Health))
                Game1.Globals.Learned_Potions.Add(EquipableItem.ItemList.Jar_Health);

            Game1.player.Items_Count[8] += tempApple;
            Game1.player.Items_Count[9] += tempTulip;
            Game1.player.Items_Count[2] += tempClover;
            Game1.player.Items_Count[4] += tempMushroom;

            tweener.Timer(1.5f, 0).OnComplete(DidYouBring);
        }

        public void DidYouBring()
        {
            Game1.Dialoger.AddLine("Witch: Did you bring an <B>empty <B>bottle?", "", null, "");

            // BorrowedJar records whether the witch lends a bottle; AboutTheTroll and NoImGood
            // read it to add the return reminder. Both branches end in interactWithPot, the
            // lending one through giveJar after 1.5 s.
            if (Game1.player.Inventory.Contains(EquipableItem.ItemList.Jar_Empty))
            {
                Game1.Globals.BorrowedJar = false;
                Game1.Dialoger.AddLine("Witch: Great! I'm glad someone read the course syllabus. Let's proceed.", "", null, "");
                Game1.Dialoger.AddLine("Witch: Interact with the pot and add the 4 ingredients.", interactWithPot);
            }
            else
            {
                Game1.Globals.BorrowedJar = true;
                Game1.Dialoger.AddLine("Lily: ...", "", null, "");
                Game1.Dialoger.AddLine("Witch: It was written in bold letters on the front page of the course syllabus!", "", null, "");
                Game1.Dialoger.AddLine("Witch: Here, you may borrow one of my <B>bottles today, but please bring it back for our next lesson.", giveJar);
            }
        }

        public void giveJar()
        {
            Game1.player.GiveItem(EquipableItem.ItemList.Jar_Empty, true);
            tweener.Timer(1.5f, 0).OnComplete(delegate { Game1.Dialoger.AddLine("Witch: Interact with the pot and add the 4 ingredients.", interactWithPot); });
        }

        public void interactWithPot()
        {
            // Controls come back, but position and direction stay locked and OnlyInteract is set.
            // resumeDialog clears OnlyInteract and ForceHealthPotion, and cutsceneOver unlocks
            // position and direction.
            Game1.player.RemovePlayerControls = false;
            Game1.player.LockDirection = true;
            Game1.player.LockPosition = true;
            Game1.Gui.HideHud = false;
            Game1.Alchemyer.ForceHealthPotion = true;
            Game1.player.OnlyInteract = true;
        }

        public void resumeDialog()
        {
            // Setting state 2 first also makes the Witch_State < 2 checks in Init and Update false
            // from now on.
            Game1.Globals.Witch_State = 2;
            Game1.Alchemyer.ForceHealthPotion = false;
            Game1.player.OnlyInteract = false;
            Game1.player.RemovePlayerControls = true;
            Game1.Dialoger.AddLine("Witch: Well, well! At least you're a quick learner. The potion looks fantastic.", "", null, "");
            // This line passes a key string and two choice labels instead of a callback.
            Game1.Dialoger.AddLine("Witch: That concludes our first lesson. Unless you have any questions?", "witchAnyQuestions", new string[] { "Gruff the troll", "No, I'm good" }, "");
        }

        public void AboutTheTroll()
        {
            Game1.Dialoger.AddLine("Witch: Oh Gruff, he's the worst. Don't worry, he doesn't eat humans.", "", null, "");
            Game1.Dialoger.AddLine("Witch: What!? He's sick again!? <R>Nomnom <R>Juice is just a basic <R>Health <R>Potion like the one you just made!", "", null, "");
            if (Game1.Globals.BorrowedJar)
                Game1.Dialoger.AddLine("Witch: See you next time! And don't forget to bring my <B>bottle back!", cutsceneOver);
            else
                Game1.Dialoger.AddLine("Witch: See you next time!", cutsceneOver);
        }

        public void NoImGood()
        {
            if (Game1.Globals.BorrowedJar)
                Game1.Dialoger.AddLine("Witch: Great! See you next time. And don't forget to bring my <B>bottle back!", cutsceneOver);
            else
                Game1.Dialoger.AddLine("Witch: Great! See you next time.", cutsceneOver);
        }

        public void cutsceneOver()
        {
            // Ends the first lesson: the main objective advances, movement is unlocked and each
            // NPC_2 goes back to three waypoints.
            Game1.Globals.MainQuestObjective = Globaler.MainGameObjective.jungles_giveGruffJuice;
            Game1.Gui.AddGuiTicker(EquipableItem.IngredientList.MapUpdated, 1);
            Game1.player.LockDirection = false;
            Game1.player.LockPosition = false;
            Game1.player.RemovePlayerControls = false;

            foreach (LevelObject o in Game1.CurrentLevel.LevelObjects)
            {
                if (o is NPC_2)
                    ((NPC_2)o).TotalWayPoints = 3;
            }
        }

        public void ReturnTheBottle()
        {
            // Without an empty bottle only a refusal line plays, and Witch_State and controls are
            // left unchanged.
            if (Game1.player.Inventory.Contains(EquipableItem.ItemList.Jar_Empty))
            {
                Game1.player.RemovePlayerControls = true;
                Game1.player.RemoveItem(EquipableItem.ItemList.Jar_Empty, true);
                tweener.Timer(2f, 0f).OnComplete(continueLesson);
            }
            else
            {
                Game1.Dialoger.AddLine("Witch: You don't have an <B>empty <B>bottle in your inventory.", "", null, "");
            }
        }

        public void continueLesson()
        {
            // State 5, set here and in continueLessonB, is the value moveToSpots checks to choose
            // continueLesson1b.
            Game1.Globals.Witch_State = 5;
            Game1.Dialoger.AddLine("Witch: Ah, thank you. Let us continue.", moveToSpots);
        }

        public void continueLessonB()
        {
            Game1.Globals.Witch_State = 5;
            Game1.Dialoger.AddLine("Witch: Hello again. Are you back for your second lesson? Let us continue.", moveToSpots);
        }

        /// <summary>
        /// The player goes 116 units left or right of X = Width * 32, at Z = Height * 32. For
        /// example, with a level Width of 32 the split is at 1024: a player at X 900 goes to 908
        /// and one at 1100 goes to 1140. Each NPC_2 gets all three waypoints at (508, 300),
        /// waitTimer set to 0 and disablePlayerInteraction set to 3000.
        /// </summary>
        public void moveToSpots()
        {
            // move lily to the right or the left depending on which side of the room she's on
            if (Game1.player.Position.X < Game1.CurrentLevel.Width * 32)
            {
                Game1.player.MoveToPosition(new Vector3(Game1.CurrentLevel.Width * 32 - 116, 0, Game1.CurrentLevel.Height * 32), 2);
                foreach (LevelObject n in Game1.CurrentLevel.LevelObjects)
                {
                    if (n is NPC_2)
                    {
                        ((NPC_2)n).waitTimer = 0;
                        ((NPC_2)n).disablePlayerInteraction = 3000;
                        ((NPC_2)n).wayPointPosition[0] = new Vector2(508, 300);
                        ((NPC_2)n).wayPointPosition[1] = new Vector2(508, 300);
                        ((NPC_2)n).wayPointPosition[2] = new Vector2(508, 300);
                    }
                }
            }
            else
            {
                Game1.player.MoveToPosition(new Vector3(Game1.CurrentLevel.Width * 32 + 116, 0, Game1.CurrentLevel.Height * 32), 4);
                foreach (LevelObject n in Game1.CurrentLevel.LevelObjects)
                {
                    if (n is NPC_2)
                    {
                        ((NPC_2)n).waitTimer = 0;
                        ((NPC_2)n).disablePlayerInteraction = 3000;
                        ((NPC_2)n).wayPointPosition[0] = new Vector2(508, 300);
                        ((NPC_2)n).wayPointPosition[1] = new Vector2(508, 300);
                        ((NPC_2)n).wayPointPosition[2] = new Vector2(508, 300);
                    }
                }
            }

            // continue
            if (Game1.Globals.Witch_State == 5)
                tweener.Timer(1, 0).OnComplete(continueLesson1b);
            else
                tweener.Timer(1, 0).OnComplete(continueLesson3b);
        }

        public void continueLesson1b()
        {
            Game1.Dialoger.AddLine("Witch: Open your textbook and turn to page three... Wait, where's your alchemy book?", "", null, "");
            Game1.Dialoger.AddLine("Witch: I thought we discussed this during our last lesson; always come prepared!", "", null, "");
            Game1.Dialoger.AddLine("Witch: For today's lesson we will learn a potion very important to a witch who fancies herself a warrior.", "", null, "");
            Game1.Dialoger.AddLine("Witch: Or sometimes a witch's business might put her in an undesirable situation.", "", null, "");
            Game1.Dialoger.AddLine("Witch: Drink this potion down and double the damage of your sword strikes for a short time.", "", null, "");
            // The last line passes the key "newRecipe_doubleDamage" rather than a callback.
            Game1.Dialoger.AddLine("Witch: Combine an <O>Orange, <I>Willow, <P>Jojoba, and <G>Seaweed.", "newRecipe_doubleDamage", null, "");
        }

        public void continueLesson2()
        {
            // State 6 marks the second lesson as finished; controls return without any further
            // chained call.
            Game1.player.RemovePlayerControls = false;
            Game1.Globals.Witch_State = 6;
            Game1.Dialoger.AddLine("Witch: That's all for today's lesson. Next time we'll learn all about something else.", "", null, "");
        }

        public void PayCourseFee()
        {
            // Gold above 149 means at least the 150 that is charged: 150 gold leaves 0, while 149
            // gets only the refusal line.
            if (Game1.player.Gold > 149)
            {
                Game1.player.RemovePlayerControls = true;
                Game1.player.ChangeGoldAmount(-150);
                tweener.Timer(1, 0).OnComplete(continueLesson3);
            }
            else
            {
                Game1.Dialoger.AddLine("Witch: Come back when you have the 150 gold. The final lesson is a good one.", "", null, "");
            }
        }

        public void continueLesson3()
        {
            // State 8 makes moveToSpots take its non-5 branch, continueLesson3b.
            Game1.Globals.Witch_State = 8;
            Game1.Dialoger.AddLine("Witch: Ah, thank you. Let us continue.", moveToSpots);
        }

        public void continueLesson3b()
        {
            Game1.Dialoger.AddLine("Witch: Our final lesson is a very powerful potion. Be very careful when using it.", "", null, "");
            Game1.Dialoger.AddLine("Witch: In the wrong hands, this potion could cause unimaginable damage.", "", null, "");
            Game1.Dialoger.AddLine("Witch: For our final lesson, we will learn how to move extremely fast.", "", null, "");
            Game1.Dialoger.AddLine("Witch: So fast that it's going to appear as though everything around you is moving slowly.", "", null, "");
            // The last line passes the key "newRecipe_slowTime" rather than a callback.
            Game1.Dialoger.AddLine("Witch: Combine a <P>Darkroot, <G>Clover, <R>Red <R>Mushroom, and <B>Moon <B>Flower.", "newRecipe_slowTime", null, "");
        }

        public void continueLesson4()
        {
            Game1.player.RemovePlayerControls = false;
            // State 10 is the highest value set in this scene.
            Game1.Globals.Witch_State = 10;
            Game1.Dialoger.AddLine("Witch: That's all the lessons I have to teach you. You are now a full-fledged witch.", "", null, "");
        }

        /// <summary>
        /// Keeps resumeDialog from running more than once for this scene instance.
        /// </summary>
        private bool onlyonce = true;
        public override void Update(GameTime gameTime)
        {
            // Waits until the brewed Jar_Health is in the inventory, the pickup animation is over
            // and puppet mode is off before the witch speaks.
            if (Game1.Globals.Witch_State < 2 && onlyonce && Game1.player.Inventory.Contains(EquipableItem.ItemList.Jar_Health)
                && Game1.player.CurrentAnimation != Player.Animations.GetItem && !Game1.player.PuppetMode)
            {
                onlyonce = false;
                resumeDialog();
            }

            base.Update(gameTime);
        }
    }
}
