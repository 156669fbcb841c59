/*
 * Runs a ten-round arena event as a cutscene: it freezes the player, gets spectator NPCs posed,
 * and walks through announcer dialogue that spawns a wave of enemies each round. Control flows
 * through dialogue and camera callbacks: roundNTalk sets currentRount, roundNTalk2 pays 5 gold and
 * asks the "colosseumNextRound" question, and moveCamThenSpawn leads into spawnEnemies and then
 * startRound. Update detects a cleared wave through inRound and sends the camera to the next
 * round's talk, or to postRound after round 10. The reward chain then sets Colosseum_State to 10,
 * so a later Init removes the spectators instead of replaying the event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class CS_Colosseum : CutScene
    {
        /// <summary>
        /// Set only by startRound and cleared by Update once the enemy list is empty, so the
        /// end-of-round branch runs once per wave and never before spawnEnemies has run.
        /// </summary>
        bool inRound;
        /// <summary>
        /// Round number from 1 to 10, written by each roundNTalk. spawnEnemies uses it to pick
        /// enemy type and count, and Update uses it to pick the next dialogue.
        /// </summary>
        int currentRount;

        /// <summary>
        /// Countdown until the next spectator hop. It starts at 0, so the first Update decrements
        /// it before any jump is tried.
        /// </summary>
        int jumpTimer;
        public CS_Colosseum() : base()
        {
            this.Init();
        }

        /// <summary>
        /// Below state 10 the event has not been finished, so the player and HUD are locked and the
        /// camera pans over 3 units toward the announcer point before round1Talk fires. At state 10
        /// or above, every NPC_2 is killed instead, outside editing mode.
        /// </summary>
        public override void Init()
        {
            if (Game1.Globals.Colosseum_State < 10)
            {
                Game1.player.RemovePlayerControls = true;
                Game1.Gui.HideHud = true;
                // Width * 32 is the horizontal middle of the level, since Update treats Width * 64
                // as the full pixel width. Update sends the player back to this same point after
                // every wave.
                Game1.player.MoveToPosition(new Vector3(Game1.CurrentLevel.Width * 32, 0, 512), 1);
                focusCameraOnTarget(new Vector2(Game1.CurrentLevel.Width * 32, 320), 3, round1Talk);

                // Spectators are put in puppet mode and posed by where they stand. The checks are
                // not exclusive, so an NPC matching more than one keeps the pose of the last test
                // it matches. Example: X 1400 with Z 1200 ends as row 2 and flipped, not row 0.
                foreach (LevelObject l in Game1.CurrentLevel.LevelObjects)
                {
                    if (l is NPC_2)
                    {
                        ((NPC_2)(l)).puppetMode = true;
                        // 17 * 64 = 1088 pixels deep.
                        if (l.Position.Z > 17 * 64)
                        {
                            l.Row = 0;
                            l.Frame = 1;
                        }
                        if (l.Position.X < 128)
                        {
                            l.Row = 2;
                            l.Frame = 0;
                        }
                        // 21 * 64 = 1344 pixels; NPCs past this line are mirrored so they face the
                        // other way from the ones below X 128.
                        if (l.Position.X > 21 * 64)
                        {
                            l.Row = 2;
                            l.Frame = 0;
                            l.Se = SpriteEffects.FlipHorizontally;
                        }
                    }
                }
            }
            else
            {
                if (!Game1.EDITING_MODE)
                {
                    foreach (LevelObject l in Game1.CurrentLevel.LevelObjects)
                    {
                        if (l is NPC_2)
                        {
                            l.Alive = false;
                        }
                    }
                }
            }
        }

        public void round1Talk()
        {
            // Gives every DoorGate a vertical velocity of 1 for the whole event. throwGifts sets
            // it back to 0.
            foreach (LevelObject l in Game1.CurrentLevel.LevelObjects)
            {
                if (l is DoorGate)
                    l.Velocity.Y = 1;
            }

            currentRount = 1;
            Game1.Dialoger.AddLine("Announcer: Ladies and gentlemen, I am excited to say we have a new contender.", "");
            Game1.Dialoger.AddLine("Announcer: A tiny girl in a pretty blue dress. Will she regret skipping school to be here? Let's find out!", "");
            // Round 1 goes straight to spawning from its last line, so no yes/no question is asked
            // before the first wave.
            Game1.Dialoger.AddLine("Announcer: Round 1... begin!", moveCamThenSpawn);
        }

        public void round2Talk()
        {
            currentRount = 2;
            Game1.Dialoger.AddLine("Announcer: The girl can take out rats, but so can your average house cat! Am I right, folks?", "");
            // The last line of each roundNTalk uses the callback overload, so the gold in
            // roundNTalk2 is paid only after the player reads this line.
            Game1.Dialoger.AddLine("Announcer: Let's give her <Y>5 <Y>coins for saving us the trouble of hiring a rodent exterminator.", round2Talk2);
        }

        public void round2Talk2()
        {
            // Rounds 2 to 10 each pay 5 here, so a full run earns 9 * 5 = 45 gold before the final
            // items.
            Game1.player.ChangeGoldAmount(5);
            Game1.Dialoger.AddLine("Announcer: But can she handle a swarm of wild mosquitos?!", "");
            // Here and in the other roundNTalk2 methods, the choice line passes a string key
            // instead of a callback. How "Yes" or "No" is acted on is left to the dialogue system.
            Game1.Dialoger.AddLine("Announcer: Psst! Do you want to continue?", "colosseumNextRound", new string[] { "Yes", "No" });
        }

        public void round3Talk()
        {
            currentRount = 3;
            Game1.Dialoger.AddLine("Announcer: The bugs are gone! Is she wielding a sword or a fly swatter?", "");
            Game1.Dialoger.AddLine("Announcer: That kind of fighting earns her <Y>5 <Y>gold!", round3Talk2);
        }

        public void round3Talk2()
        {
            Game1.player.ChangeGoldAmount(5);
            Game1.Dialoger.AddLine("Announcer: What's this? A pack of wild wolves entered the restaurant and placed their order... fresh human!", "");
            Game1.Dialoger.AddLine("Announcer: Hey! Are you ready for the next round?", "colosseumNextRound", new string[] { "Yes", "No" });
        }

        public void round4Talk()
        {
            currentRount = 4;
            Game1.Dialoger.AddLine("Announcer: That's some fighting! Do we have a real contender on our hands, folks?", "");
            Game1.Dialoger.AddLine("Announcer: Here, take these <Y>5 <Y>coins! Don't spend it all in one place!", round4Talk2);
        }

        public void round4Talk2()
        {
            Game1.player.ChangeGoldAmount(5);
            Game1.Dialoger.AddLine("Announcer: Oh my! It's a gang of ruthless, toothless pirates ready to teach the landlubber a lesson!", "");
            Game1.Dialoger.AddLine("Announcer: Psst! Want to keep going?", "colosseumNextRound", new string[] { "Yes", "No" });
        }

        public void round5Talk()
        {
            currentRount = 5;
            Game1.Dialoger.AddLine("Announcer: Blimey! Those salty dogs aren't tellin' no tales any time soon, savvy?", "");
            Game1.Dialoger.AddLine("Announcer: The young swashbuckler has earned <Y>5 <Y>gold doubloons! Don't go off burying that, now.", round5Talk2);
        }

        public void round5Talk2()
        {
            Game1.player.ChangeGoldAmount(5);
            Game1.Dialoger.AddLine("Announcer: Up next is a smack of dreaded electric jellyfish! Yes, smack is the correct term. Look it up!", "");
            Game1.Dialoger.AddLine("Announcer: Hey! Still got some fight in ya?", "colosseumNextRound", new string[] { "Yes", "No" });
        }

        public void round6Talk()
        {
            currentRount = 6;
            Game1.Dialoger.AddLine("Announcer: The girl wins! I'm shocked...SHOCKED! Well, not that shocked.", "");
            Game1.Dialoger.AddLine("Announcer: For her electric performance, let's give her <Y>5 <Y>coins!", round6Talk2);
        }

        public void round6Talk2()
        {
            Game1.player.ChangeGoldAmount(5);
            Game1.Dialoger.AddLine("Announcer: Folks, we've got undead skeletons in the house, and they've got a bone to pick with our fighter!", "");
            Game1.Dialoger.AddLine("Announcer: Psst! Do you want to keep going?", "colosseumNextRound", new string[] { "Yes", "No" });
        }

        public void round7Talk()
        {
            currentRount = 7;
            Game1.Dialoger.AddLine("Announcer: She's establishing herself as a bone-afide combatant right before our eyes, folks!", "");
            Game1.Dialoger.AddLine("Announcer: Here's another <Y>5 <Y>gold for you!", round7Talk2);
        }

        public void round7Talk2()
        {
            Game1.player.ChangeGoldAmount(5);
            Game1.Dialoger.AddLine("Announcer: Up next; a cacti horde! Will they be on point fighting on their home turf?", "");
            Game1.Dialoger.AddLine("Announcer: Hey! Do you want to continue?", "colosseumNextRound", new string[] { "Yes", "No" });
        }

        public void round8Talk()
        {
            currentRount = 8;
            Game1.Dialoger.AddLine("Announcer: It goes without saying; those cacti pricked the wrong girl to mess with!", "");
            Game1.Dialoger.AddLine("Announcer: Let's give her, you guessed it, another <Y>5 <Y>gold <Y>coins!", round8Talk2);
        }

        public void round8Talk2()
        {
            Game1.player.ChangeGoldAmount(5);
            Game1.Dialoger.AddLine("Announcer: Will our fighter finally croak to giant frogs with some serious indigestion?!", "");
            Game1.Dialoger.AddLine("Announcer: Psst! Ready to keep going?", "colosseumNextRound", new string[] { "Yes", "No" });
        }

        public void round9Talk()
        {
            currentRount = 9;
            Game1.Dialoger.AddLine("Announcer: Those frogs are toast! Incidentally, we'll have fried frog legs for sale soon, folks!", "");
            Game1.Dialoger.AddLine("Announcer: For her valiant effort... another <Y>5 <Y>gold <Y>coins!", round9Talk2);
        }

        public void round9Talk2()
        {
            Game1.player.ChangeGoldAmount(5);
            Game1.Dialoger.AddLine("Announcer: Wow! We've got scythe-wielding specters looking to do what they do best; harvest souls!", "");
            Game1.Dialoger.AddLine("Announcer: Hey! Do you want to continue?", "colosseumNextRound", new string[] { "Yes", "No" });
        }

        public void round10Talk()
        {
            currentRount = 10;
            Game1.Dialoger.AddLine("Announcer: She won't follow the reaper yet, folks! The only daisy she's pushing up is the one in her hair!", "");
            Game1.Dialoger.AddLine("Announcer: To the victor go the spoils... <Y>5 <Y>gold <Y>coins!", round10Talk2);
        }

        public void round10Talk2()
        {
            Game1.player.ChangeGoldAmount(5);
            Game1.Dialoger.AddLine("Announcer: Final battle time! Can undead axe knights cut her winning streak short?", "");
            Game1.Dialoger.AddLine("Announcer: Psst! Are you sure you want to do this?", "colosseumNextRound", new string[] { "Yes", "No" });
        }

        /// <summary>
        /// Entered only from Update after the round-10 wave is cleared. It stops the round music
        /// and begins the reward chain: heart, a 3-unit wait, crystal, another 3-unit wait, then
        /// keepTalking.
        /// </summary>
        public void postRound()
        {
            Game1.Gui.HideHud = true;
            Game1.SwitchBGMusic("stop", 0.02f, 1.0f);
            Game1.Dialoger.AddLine("Announcer: S-she won?! I never thought I'd live to see the day when someone lasted 10 rounds in the arena!", "");
            Game1.Dialoger.AddLine("Announcer: We are truly witnessing a once-in-a-lifetime event, ladies and gentlemen! I'm in awe!", "");
            Game1.Dialoger.AddLine("Announcer: To our tournament champion, we have a special gift for you!", giveHeart);
        }

        public void giveHeart()
        {
            Game1.player.GiveItem(EquipableItem.ItemList.HeartQ_1);
            // The timer delays the next dialogue so the item pickup can play out first.
            tweener.Timer(3, 0).OnComplete(preCrystal);
        }

        public void preCrystal()
        {
            Game1.Dialoger.AddLine("Announcer: Also, take this! You've certainly earned it.", giveCrystal);
        }

        public void giveCrystal()
        {
            Game1.player.GiveItem(EquipableItem.ItemList.Crystal);
            tweener.Timer(3, 0).OnComplete(keepTalking);
        }

        public void keepTalking()
        {
            // Setting state 10 here, before the gifts, is what makes Init take the
            // spectator-removal branch on any later load of this scene.
            Game1.Globals.Colosseum_State = 10;
            Game1.Dialoger.AddLine("Announcer: Well, were you not entertained, folks? Another round of applause for our champion!", throwGifts);
        }

        /// <summary>
        /// Starts repeated coin throws 0.1 apart and stops the gates. Controls, HUD and free camera
        /// are returned, so the player can collect coins while they keep falling.
        /// </summary>
        public void throwGifts()
        {
            tweener.Timer(0.1f, 0).Repeat(30).OnBegin(throwCoins);
            foreach (LevelObject l in Game1.CurrentLevel.LevelObjects)
            {
                if (l is DoorGate)
                    l.Velocity.Y = 0;
            }
            Game1.player.RemovePlayerControls = false;
            Game1.Gui.HideHud = false;
            focusCam = false;
        }

        public void throwCoins()
        {
            // Next has an exclusive upper bound, so tiles 4 to 17 give X from 4*64+32 = 288 to
            // 17*64+32 = 1120. Z is tile 4 or 5, so 256 or 320, and the positive Z velocity throws
            // this coin deeper into the arena.
            int tx = (Game1.RandomNumber.Next(4, 18) * 64) + 32;
            int tz = (Game1.RandomNumber.Next(4, 6) * 64);
            Vector3 velocity = new Vector3(0, Game1.RandomFloat(60, 120, 10), Game1.RandomFloat(80, 120, 10));
            Game1.CurrentLevel.LevelObjects.Add(new Coin_PU(new Vector3(tx, 150, tz), velocity));

            // Second coin comes from the left edge: tile 1 or 2 gives X 96 or 160, tile depth 5 to
            // 15, and a positive X velocity sends it rightward.
            tx = (Game1.RandomNumber.Next(1, 3) * 64) + 32;
            tz = (Game1.RandomNumber.Next(5, 16) * 64);
            velocity = new Vector3(Game1.RandomFloat(70, 130, 10), Game1.RandomFloat(50, 120, 10), 0);
            Game1.CurrentLevel.LevelObjects.Add(new Coin_PU(new Vector3(tx, 150, tz), velocity));

            // Third coin mirrors the second from tile 19 or 20 (X 1248 or 1312), with the X
            // velocity negated so it flies leftward.
            tx = (Game1.RandomNumber.Next(19, 21) * 64) + 32;
            tz = (Game1.RandomNumber.Next(5, 16) * 64);
            velocity = new Vector3(-Game1.RandomFloat(70, 130, 10), Game1.RandomFloat(50, 120, 10), 0);
            Game1.CurrentLevel.LevelObjects.Add(new Coin_PU(new Vector3(tx, 150, tz), velocity));
        }

        /// <summary>
        /// Skips round 1 because round1Talk already chains into moveCamThenSpawn from its own last
        /// line.
        /// </summary>
        public void talkThenMoveCam()
        {
            if (currentRount != 1)
                moveCamThenSpawn();
        }

        /// <summary>
        /// Direction 3 is set before the 1-unit camera move, and spawnEnemies runs only when that
        /// move completes.
        /// </summary>
        public void moveCamThenSpawn()
        {
            Game1.player.Direction = 3;
            focusCameraOnTarget(new Vector2(Game1.CurrentLevel.Width * 32, 512), 1, spawnEnemies);

            
        }

        /// <summary>
        /// Spawn area in tiles is X 4 to 17 and Y 6 to 14, inclusive because of the + 1 on each
        /// Next call.
        /// </summary>
        public void spawnEnemies()
        {
            int minX = 4;
            int minY = 6;
            int maxX = minX + 13;
            int maxY = minY + 8;

            // Blocks the 5x5 tiles centred on the player tile. Example: player at X 672, Z 600
            // gives tile (10, 9), so X 8 to 12 and Y 7 to 11 are excluded.
            List<Point> exclude = new List<Point>();
            int pX = (int)Game1.player.Position.X / 64;
            int pY = (int)Game1.player.Position.Z / 64;
            for (int x = -2; x < 3; x++)
            {
                for (int y = -2; y < 3; y++)
                {
                    exclude.Add(new Point(pX + x, pY + y));
                }
            }

            Game1.playSoundCue("blank052");
            // Default of 6 applies only if currentRount is outside 1 to 10. Round 1 gets the most
            // enemies, 12 rats.
            int amount = 6;
            if (currentRount == 1)
                amount = 12;
            if (currentRount == 2)
                amount = 8;
            if (currentRount == 3)
                amount = 7;
            if (currentRount == 4)
                amount = 6;
            if (currentRount == 5)
                amount = 5;
            if (currentRount == 6)
                amount = 8;
            if (currentRount == 7)
                amount = 7;
            if (currentRount == 8)
                amount = 7;
            if (currentRount == 9)
                amount = 6;
            if (currentRount == 10)
                amount = 6;

            for (int i = 0; i < amount; i++)
            {
                int xPos = Game1.RandomNumber.Next(minX, maxX + 1);
                int yPos = Game1.RandomNumber.Next(minY, maxY + 1);
                int side = 0;

                int count = 100;
                // The grid is indexed row then column, [y, x]. Because of how the operators group,
                // the collision test is always enforced. The counter only limits retries caused by
                // the exclusion list: after 100 redraws an excluded but open tile is accepted,
                // while a colliding tile always forces another draw.
                while (Game1.CurrentLevel.Grid_Collision[yPos, xPos] != 0 || (exclude.Contains(new Point(xPos, yPos)) && count > 0))
                {
                    count--;
                    xPos = Game1.RandomNumber.Next(minX, maxX + 1);
                    yPos = Game1.RandomNumber.Next(minY, maxY + 1);
                }
                // Enemies spawn at the centre of the chosen tile at height 0.
                Vector3 pos = new Vector3((xPos * 64) + 32, side, (yPos * 64) + 32);

                if (currentRount == 1)
                {
                    Game1.CurrentLevel.Enemies.Add(new Rat(pos));
                    // Each smoke puff is raised to roughly match its enemy: 0 for rats, 32 for the
                    // flying mosquitos, 16 for the rest.
                    Game1.Particles.Add(new SmokePuff(pos + new Vector3(0, 0, 0), 4, 4) { });
                }
                else if (currentRount == 2)
                {
                    Game1.CurrentLevel.Enemies.Add(new Mosquito(pos));
                    Game1.Particles.Add(new SmokePuff(pos + new Vector3(0, 32, 0), 4, 4) { });
                }
                else if (currentRount == 3)
                {
                    Game1.CurrentLevel.Enemies.Add(new Wolf(pos));
                    Game1.Particles.Add(new SmokePuff(pos + new Vector3(0, 16, 0), 4, 4) { });
                }
                else if (currentRount == 4)
                {
                    Game1.CurrentLevel.Enemies.Add(new PirateAnchor(pos));
                    Game1.Particles.Add(new SmokePuff(pos + new Vector3(0, 16, 0), 4, 4) { });
                }
                else if (currentRount == 5)
                {
                    Game1.CurrentLevel.Enemies.Add(new Jellyfish(pos));
                    Game1.Particles.Add(new SmokePuff(pos + new Vector3(0, 16, 0), 4, 4) { });
                }
                else if (currentRount == 6)
                {
                    Game1.CurrentLevel.Enemies.Add(new CanyonSkeleton(pos));
                    Game1.Particles.Add(new SmokePuff(pos + new Vector3(0, 16, 0), 4, 4) { });
                }
                else if (currentRount == 7)
                {
                    Game1.CurrentLevel.Enemies.Add(new CactusHead(pos));
                    Game1.Particles.Add(new SmokePuff(pos + new Vector3(0, 16, 0), 4, 4) { });
                }
                else if (currentRount == 8)
                {
                    Game1.CurrentLevel.Enemies.Add(new FrogBurp(pos));
                    Game1.Particles.Add(new SmokePuff(pos + new Vector3(0, 16, 0), 4, 4) { });
                }
                else if (currentRount == 9)
                {
                    Game1.CurrentLevel.Enemies.Add(new DarkReaper (pos));
                    Game1.Particles.Add(new SmokePuff(pos + new Vector3(0, 16, 0), 4, 4) { });
                }
                else if (currentRount == 10)
                {
                    Game1.CurrentLevel.Enemies.Add(new DarkAxeGuy (pos));
                    Game1.Particles.Add(new SmokePuff(pos + new Vector3(0, 16, 0), 4, 4) { });
                }

                // The used tile joins the exclusion list, so later enemies in the same wave avoid
                // it while retries last.
                exclude.Add(new Point(xPos, yPos));
            }
            // Called right after the loop, so inRound goes true only once the Enemies list already
            // holds the new wave. Otherwise the next Update would see zero enemies and end the
            // round at once.
            startRound();
        }

        /// <summary>
        /// Gives control back for the fight. focusCam is released and CamOffset is zeroed so the
        /// camera follows the player again, and the mini-boss music plays.
        /// </summary>
        public void startRound()
        {
            focusCam = false;
            Game1.player.HasMoved = false;
            Game1.player.CamOffset = new Vector2(0, 0);
            Game1.SwitchBGMusic("BT2_Boss_Mini", 2.0f, 1.0f);
            Game1.Gui.HideHud = false;
            Game1.player.RemovePlayerControls = false;
            inRound = true;
        }

        public override void Update(GameTime gameTime)
        {
            // When the countdown goes negative, one random level object is tried. A spectator gets
            // an upward velocity of 2.5 and a new wait of 20 to 99. Any other pick only resets the
            // timer to 0, so a new pick is made after the next decrement.
            if (jumpTimer < 0)
            {
                int rand = Game1.RandomNumber.Next(Game1.CurrentLevel.LevelObjects.Count);

                if (Game1.CurrentLevel.LevelObjects[rand] is NPC_2)
                {
                    Game1.CurrentLevel.LevelObjects[rand].Velocity.Y = 2.5f;
                    jumpTimer = Game1.RandomNumber.Next(20, 100);
                }
                else
                    jumpTimer = 0;
            }
            else
            {
                // Scaled elapsed milliseconds, truncated to int. Example: 16 ms with TimeDelta 1
                // removes 16, so a wait of 60 lasts about four frames.
                jumpTimer -= (int)((float)gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
            }



            // The wave counts as cleared when the Enemies list is empty. The player is frozen and
            // walked back to the centre start point, and leftover projectiles are killed so none
            // carry into the dialogue.
            if (inRound && Game1.CurrentLevel.Enemies.Count < 1)
            {
                inRound = false;
                Game1.player.ClearPlayer();
                Game1.player.RemovePlayerControls = true;
                Game1.player.MoveToPosition(new Vector3(Game1.CurrentLevel.Width * 32, 0, 512), 1);

                for (int i = 0; i < Game1.Projectiles.Count; i++)
                {
                    Game1.Projectiles[i].Die();
                }

                for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                {
                    if (Game1.CurrentLevel.LevelObjects[i] is SlimeBubble)
                        Game1.CurrentLevel.LevelObjects[i].Frame = 2;
                }


                // Each round pans the camera back to the announcer point at depth 320 over 2 units
                // and calls the next round's talk. Round 10 leads to postRound instead.
                if (currentRount == 1)
                {
                    focusCameraOnTarget(new Vector2(Game1.CurrentLevel.Width * 32, 320), 2, round2Talk);
                }

                else if (currentRount == 2)
                {
                    focusCameraOnTarget(new Vector2(Game1.CurrentLevel.Width * 32, 320), 2, round3Talk);
                }
                else if (currentRount == 3)
                {
                    focusCameraOnTarget(new Vector2(Game1.CurrentLevel.Width * 32, 320), 2, round4Talk);
                }
                else if (currentRount == 4)
                {
                    focusCameraOnTarget(new Vector2(Game1.CurrentLevel.Width * 32, 320), 2, round5Talk);
                }
                else if (currentRount == 5)
                {
                    focusCameraOnTarget(new Vector2(Game1.CurrentLevel.Width * 32, 320), 2, round6Talk);
                }
                else if (currentRount == 6)
                {
                    focusCameraOnTarget(new Vector2(Game1.CurrentLevel.Width * 32, 320), 2, round7Talk);
                }
                else if (currentRount == 7)
                {
                    focusCameraOnTarget(new Vector2(Game1.CurrentLevel.Width * 32, 320), 2, round8Talk);
                }
                else if (currentRount == 8)
                {
                    focusCameraOnTarget(new Vector2(Game1.CurrentLevel.Width * 32, 320), 2, round9Talk);
                }
                else if (currentRount == 9)
                {
                    focusCameraOnTarget(new Vector2(Game1.CurrentLevel.Width * 32, 320), 2, round10Talk);
                }
                else if (currentRount == 10)
                {
                    focusCameraOnTarget(new Vector2(Game1.CurrentLevel.Width * 32, 320), 2, postRound);
                }

            }



            // Keeps every enemy at least one 64-pixel tile inside the level edges. Example: on a
            // level 22 tiles wide, X is held between 64 and 22*64 - 64 = 1344.
            foreach (Enemy e in Game1.CurrentLevel.Enemies)
            {
                if (e.Position.X < 64)
                    e.Position.X = 64;
                if (e.Position.X > (Game1.CurrentLevel.Width * 64) - 64)
                    e.Position.X = (Game1.CurrentLevel.Width * 64) - 64;
                if (e.Position.Z < 64)
                    e.Position.Z = 64;
                if (e.Position.Z > (Game1.CurrentLevel.Height * 64) - 64)
                    e.Position.Z = (Game1.CurrentLevel.Height * 64) - 64;
            }

            


            // Called last, so base cutscene logic runs after this frame's round checks and
            // position clamps.
            base.Update(gameTime);
        }
    }
}
