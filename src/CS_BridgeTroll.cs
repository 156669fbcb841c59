/*
 * Stages a bridge troll cutscene whose setup depends on the main quest objective and whose steps
 * are chained through dialog callbacks and tweener timers. Init either places the troll on the
 * bridge, strips the bridge blockers, or leaves him hidden at his starting point. goTroll opens
 * the scene, and the lines from trollTalk through lilyButtIn run one after another. From
 * FightTheTroll, the steps lead to armPump and then goPlayer, which gives control back.
 * giveGruffJuice starts a second chain that ends in bye, where the troll leaves and the bridge is
 * cleared. Signs and collision rect 9 are shifted 64 units right while a scene plays, and goPlayer
 * shifts them back.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2 {
    public class CS_BridgeTroll : CutScene {
        #region Declarations

        /// <summary>
        /// The single puppet that every step animates. Init creates it at (1100, 0, 968) with depth
        /// -163.41 and no shadow, which is the same spot and depth that bye returns it to.
        /// </summary>
        Puppet bridgeTroll;

        #endregion

        #region Initialization
        public CS_BridgeTroll() {
            // The constructor does nothing but run Init, so a new instance is set up from whatever
            // quest objective is current when it is built.
            Init();
        }

        public override void Init() {
            // Depth -163.41 with no shadow keeps the troll out of view until a later step brings
            // it forward to 0.59.
            bridgeTroll = new Puppet("bridgeTroll", new Vector3(1100f, 0f, 968f));
            bridgeTroll.Zdepth = -163.41f;
            // If the player is taking the jungle quest, they need to encounter the bridge troll for the first time.
            if(Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.jungles_talkToWitch || Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.jungles_giveGruffJuice) {
                putTrollOnBridge();
            }
            // Otherwise, remove the dialogs and whatnot to allow them to skip the bridge troll entirely.
            else if(Game1.Globals.MainQuestObjective >= Globaler.MainGameObjective.jungles_returnToFairyQueen){
                foreach (LevelObject l in Game1.CurrentLevel.LevelObjects) {
                    // Collision rect 9 and the signs are the same objects that goTroll and
                    // goPlayer move and that bye removes.
                    if (l is CollisionRect && l.IDNumber == 9) {
                        l.Alive = false;
                    }
                    else if (l is Sign) {
                        l.Alive = false;
                    }
                    else if (l is SpawnDialogRect && l.IDNumber < 5) {
                        l.Alive = false;
                    }
                }
            }
        }

        public void putTrollOnBridge() {
            // Turning off every spawn-dialog rect keeps the opening encounter from firing again
            // while the troll already stands on the bridge.
            foreach (LevelObject l in Game1.CurrentLevel.LevelObjects) {
                if (l is SpawnDialogRect) {
                    l.Alive = false;
                }
            }
            bridgeTroll.play("idle", "none", "none");
            // The troll is added to both lists, the same way goTroll adds it.
            puppets.Add(bridgeTroll);
            puppetList.Add(bridgeTroll);
            // This is the bridge spot that goTroll's tween moves the troll to, with the same
            // forward depth and shadow that goTroll sets.
            bridgeTroll.setPosition(new Vector3(1036f, 0f, 960f));
            bridgeTroll.showShadow = 1;
            bridgeTroll.Zdepth = 0.59f;
        }
        #endregion

        #region Story
        public void goTroll() {
            Game1.player.RemovePlayerControls = true;
            Game1.player.Se = SpriteEffects.None;
            Game1.player.Direction = 2;
            // The player is walked to (930, 0, 976) facing direction 2 while controls are off, so
            // the troll's entrance plays out in front of them.
            Game1.player.MoveToTarget = true;
            Game1.player.TargetPosition = new Vector3(930f, 0f, 976f);
            Game1.player.MoveToTargetDirection = 2;
            // Moving signs and bridge collision up the bridge
            foreach (LevelObject l in Game1.CurrentLevel.LevelObjects) {
                if (l is Sign) {
                    l.Position.X += 64;
                }
                if (l is CollisionRect && l.IDNumber == 9) {
                    l.Position.X += 64;
                }
            }
            tweener.Timer(0.9f, 0.0f).OnComplete(delegate {
                Game1.SwitchBGMusic("BT2_OW_Overworld", 1.0f, 0.35f);
                Game1.playSoundCue("blank057");
                Game1.Camera.Shake(12, 0.98f);
                for (int i = 0; i < 50; i++) {
                    // Next(1, 3) excludes its upper bound, so each splash square is size 1 or 2.
                    int s = Game1.RandomNumber.Next(1, 3);
                    Game1.Particles.Add(new P_WaterSquare(new Vector3(1092f, 0f, 900f), Game1.GetRandomVelocity(5f, 10f, 5f, 10f), new Vector3(s, 0f, s), Color.LightBlue));
                }
                // These timers start only after the 0.9 s outer timer has finished, so they fire
                // at about 1.2, 1.4 and 1.6 s after goTroll is called.
                tweener.Timer(0.3f, 0.0f).OnComplete(delegate {
                    bridgeTroll.play("slowJump", "none", "none");
                });
                // Setting the troll to depth 0.59 with a shadow partway through the jump brings
                // him in front once he rises from behind.
                tweener.Timer(0.5f, 0.0f).OnComplete(delegate {
                    bridgeTroll.Zdepth = 0.59f;
                    bridgeTroll.showShadow = 1;
                });
                tweener.Timer(0.7f, 0.0f).OnComplete(delegate {
                    // The landing throws the player up and to the left, and the tween's OnComplete
                    // later clears their height and vertical velocity.
                    Game1.player.Velocity.Y = 4;
                    Game1.player.DamageVelocity.X = -5;
                    Game1.playSoundCue("blank040");
                    T_Shockwave shockwave = new T_Shockwave(bridgeTroll.getPosition() + new Vector3(0, 0, 0), 24, 16, 8, 0f, 0);
                    // The shockwave's depth is raised by its own Z minus 10, which sorts it a
                    // little differently from the one in HulkSmash, where the full Z is added.
                    shockwave.Zdepth += shockwave.Position.Z - 10;
                    Game1.Particles.Add(shockwave);
                });
                bridgeTroll.jump(120, 1, true, false, false);
                // The one-second move from (1100, 968) to (1036, 960) ends at about 1.9 s, and
                // only then does the dialog chain begin.
                tweener.Tween(bridgeTroll, new { myX = 1036, myZ = 960 }, 1f, 0.0f).OnComplete(delegate {
                    Game1.player.Position.Y = 0f;
                    Game1.player.Velocity.Y = 0f;
                    bridgeTroll.play("armPump", "none", "none");
                    trollTalk();
                });
                puppets.Add(bridgeTroll);
                puppetList.Add(bridgeTroll);
            });
        }

        public void trollTalk() {
            // Each dialog line passes the next method as its callback, so trollTalk leads to idle,
            // then juice, then lilyButtIn.
            Game1.Dialoger.AddLine("Gruff: Hey! What think ya doin tryna cross Gruff bridge??", idle);
        }

        public void idle() {
            bridgeTroll.play("idle", "none", "none");
            Game1.Dialoger.AddLine("Gruff: This 'ere Gruff bridge! An' Gruff feel bad...", juice);
        }
        
        public void juice() {
            bridgeTroll.jump(32, 0.3f, true, false, false);
            // This line has no callback, so the line after it goes straight into the queue and
            // carries the chain on.
            Game1.Dialoger.AddLine("Gruff: You want pass?! Get Gruff some <R>Nomnom <R>Juice.", "", null, "");
            Game1.Dialoger.AddLine("Gruff: Lady up river have <R>Nomnom <R>Juice but Gruff eat her cat one time and now she hate Gruff.", lilyButtIn);
        }

        public void lilyButtIn() {
            Game1.Narrator.AddLine("Lily: Are you for real, Grandpa? That troll is a pipsqueak!", 11, "", null, 2000);
            Game1.Narrator.AddLine("Chrys: So? Never count the small guy out. I kicked your butt in the tournament, remember?", 1, "", null, 2000);
            Game1.Narrator.AddLine("Lily: You CHEATED!!!!", 11, "", null, 2000);
            Game1.Narrator.AddLine("Grandpa: Oh ho ho! Our story has already proven that looks can be deceiving!", 12, "", null, 2000);
            // The last narrator line offers two choices and a string key. Only the fight path is
            // handled in this class.
            Game1.Narrator.AddLine("Grandpa: So, what do you think she did?", 12, "fightTheTroll", new String[] {"Fight the troll", "Help the troll" }, 2000);
        }

        public void FightTheTroll() {
            // Once this line is dismissed, WalkUp runs the scripted attack.
            Game1.Dialoger.AddLine("Lily: Step aside! I need to cross this bridge, whether you like it or not.", WalkUp);
        }

        // Move player towards the bridge so the hulk smash effect doesn't punt player off the bridge, making it seem like they teleported.
        public void WalkUp() {
            Game1.player.MoveToPosition(Game1.player.Position + new Vector3(100, 0, 0), 2);
            // All three timers start together, so the wind-up comes at 0.3 s, the hit at 0.65 s
            // and the talk at 1.3 s after WalkUp.
            tweener.Timer(0.3f, 0.0f).OnComplete(HulkSmashPre);
            tweener.Timer(0.65f, 0.0f).OnComplete(HulkSmash);
            tweener.Timer(1.3f, 0.0f).OnComplete(GruffTalk);
        }

        public void HulkSmashPre() {
            bridgeTroll.play("armPump", "none", "none");
            bridgeTroll.jump(100, 0.4f, true, false, false);
        }

        //Looks Like a Beast Hulk Smash + Shockwave.
        public void HulkSmash() {
            bridgeTroll.play("idle", "none", "none");
            // Turning off MoveToTarget stops the walk begun in WalkUp, so the knockback set next
            // is not fought by it.
            Game1.player.MoveToTarget = false;
            Game1.player.Velocity.Y = 4;
            Game1.player.DamageVelocity.X = -8;
            Game1.player.DamageTimer = 700;
            Game1.playSoundCue("blank040");
            // After the scripted hit, health is never left below 1; a player at 0 or below is
            // raised to 1.
            if (Game1.player.Health < 1) {
                Game1.player.Health = 1;
            }
            T_Shockwave shockwave = new T_Shockwave(bridgeTroll.getPosition(), 32, 20, 8, 0f, 0);
            shockwave.Zdepth += shockwave.Position.Z;
            Game1.Particles.Add(shockwave);
        }

        public void GruffTalk() {
            // These lines undo the knockback from HulkSmash by putting the player back on the
            // ground and ending damage state early, instead of waiting out the 700 set there.
            Game1.player.Position.Y = 0f;
            Game1.player.Velocity.Y = 0f;
            Game1.player.DamageTimer = 0;
            Game1.player.DamageHeight = 0;
            Game1.Dialoger.AddLine("Gruff: Hah! You thought Gruff weak 'cause Gruff small?", "", null, "");
            Game1.Dialoger.AddLine("Gruff: Ya not gonna pass 'till Gruff gets his <R>Nomnom <R>Juice!", armPump);

        }

        public void armPump() {
            bridgeTroll.jump(32, 0.3f, true, false, false);
            bridgeTroll.play("armPump", "none", "none");
            Game1.Dialoger.AddLine("Gruff: Now go on! Git Gruff <R>Nomnom <R>Juice.", goPlayer);
            // The objective is set to jungles_talkToWitch, which is one of the values that makes
            // Init call putTrollOnBridge on a later visit.
            Game1.Globals.MainQuestObjective = Globaler.MainGameObjective.jungles_talkToWitch;
        }

        public void giveGruffJuice() {
            Game1.player.RemovePlayerControls = true;
            // The HUD stays hidden for this whole chain, and goPlayer shows it again at the end.
            Game1.Gui.HideHud = true;
            bridgeTroll.jump(32, 0.3f, true, false, false);
            bridgeTroll.play("armPump", "none", "none");
            Game1.Dialoger.AddLine("Gruff: It is true!? You gots it??", gruffLuv);
        }

        public void gruffLuv() {

            Game1.playSoundCue("hop_2");

            // One health jar is emptied in this order: ability slot 0, then ability slot 1, then
            // the first matching inventory entry. For an equipped jar, the inventory slot that
            // AbilityIndex points to is updated as well, so the two stay in step. If the player
            // has no health jar, nothing changes.
            if (Game1.player.Ability[0] is E_Jar_Health) {
                    Game1.player.Ability[0] = new E_Jar_Empty();
                    Game1.player.Inventory[Game1.player.AbilityIndex[0]] = EquipableItem.ItemList.Jar_Empty;
                }
                else if (Game1.player.Ability[1] is E_Jar_Health) {
                    Game1.player.Ability[1] = new E_Jar_Empty();
                    Game1.player.Inventory[Game1.player.AbilityIndex[1]] = EquipableItem.ItemList.Jar_Empty;
                }
                else if (Game1.player.Inventory.Contains(EquipableItem.ItemList.Jar_Health)) {
                    int r = Game1.player.Inventory.IndexOf(EquipableItem.ItemList.Jar_Health);
                    Game1.player.Inventory[r] = EquipableItem.ItemList.Jar_Empty;
                }

            Game1.Particles.Add(new P_GiveNPCItem(Game1.player.Position, 12, bridgeTroll.getPosition() + new Vector3(0, 32, 0)));

            tweener.Timer(1.5f, 0.0f).OnComplete(delegate {
                Game1.playSoundCue("ding_2");
                // This nested timer starts at 1.5 s and repeats twice, and each round plays the
                // sound in OnBegin while the drink animation runs.
                tweener.Timer(0.4f, 0.0f).OnBegin(delegate {
                    Game1.playSoundCue("blank142");
                }).Repeat(2);
                bridgeTroll.play("drink", "none", "none");
            });
            // This timer starts alongside the 1.5 s one, so it fires at 2.5 s after gruffLuv is
            // called, then runs emptyBottle and later preBye and bye.
            tweener.Timer(2.5f, 0.0f).OnComplete(delegate {
                Game1.playSoundCue("ding_2");
                bridgeTroll.play("armPump", "none", "none");
                bridgeTroll.jump(32, 0.3f, true, false, false);
                Game1.Dialoger.AddLine("Gruff: You make Gruff so happy.", emptyBottle);
                return;
            });
        }

        public void emptyBottle() {
            Game1.Particles.Add(new P_GetItem(Game1.player.Position + new Vector3(0, 100, 0), 11, 0));
            tweener.Timer(1.5f, 0.0f).OnComplete(delegate {
                Game1.Dialoger.AddLine("Gruff: You pass over Gruff's bridge anytime!", preBye);
            });
        }


        public void preBye() {
            Game1.Narrator.AddLine("Grandpa: See, kids? Gruff may look scary and not be the nicest, but he's a troll of his word.", 12, bye);
        }

        public void bye() {
            tweener.Timer(0.3f, 0.0f).OnComplete(delegate {
                // After 0.3 s of the jump, the troll drops back to his hidden depth and loses his
                // shadow, matching how Init first placed him.
                bridgeTroll.Zdepth = -163.41f;
                bridgeTroll.showShadow = 0;
            });
            bridgeTroll.play("jump", "none", "none");
            bridgeTroll.bounce(4.2f, 0.2f, 1);
            // The rise to height 150 is reflected on repeat, so the troll goes up and comes back
            // down in about 0.6 s, the same time as the slide home.
            tweener.Tween(bridgeTroll, new { myY = 150 }, 0.30f, 0.0f).Repeat(1).Reflect();
            tweener.Tween(bridgeTroll, new { myX = 1100, myZ = 968 }, 0.6f, 0f).OnComplete(delegate {
                Game1.Camera.Shake(12f, 0.98f);
                for (int i = 0; i < 50; i++) {
                    int s = Game1.RandomNumber.Next(1, 3);
                    Game1.Particles.Add(new P_WaterSquare(new Vector3(1092f, 0f, 900f), Game1.GetRandomVelocity(5f, 10f, 5f, 10f), new Vector3(s, 0f, s), Color.LightBlue));
                }
                Game1.playSoundCue("blank057");
                // Removing rect 9 and the signs opens the bridge for good, just as Init does for
                // objectives from returnToFairyQueen on.
                foreach (LevelObject l in Game1.CurrentLevel.LevelObjects) {
                    if (l is CollisionRect && l.IDNumber == 9) {
                        l.Alive = false;
                    }
                    else if (l is Sign) {
                        l.Alive = false;
                    }
                }
                // goPlayer runs before the objective is set, so jungles_headToTown is the value
                // that is left in place.
                goPlayer();
                Game1.Globals.MainQuestObjective = Globaler.MainGameObjective.jungles_headToTown;
            });
        }
        #endregion

        #region Events
        public void goPlayer() {
            Game1.Gui.HideHud = false;
            // Every path through the scenes ends here, so each one shows the map-updated ticker,
            // turns off camera focus and gives control back.
            Game1.Gui.AddGuiTicker(EquipableItem.IngredientList.MapUpdated, 1);
            bridgeTroll.play("idle", "none", "none");
            focusCam = false;
            Game1.player.RemovePlayerControls = false;
            Game1.SwitchBGMusic("BT2_OW_Overworld", 0.02f, 1f);
            foreach (LevelObject l in Game1.CurrentLevel.LevelObjects) {
                if (l is Sign) {
                    l.Position.X -= 64;
                }
                // The Alive check means a rect 9 already removed by bye is not moved back.
                if (l is CollisionRect && l.Alive && l.IDNumber == 9) {
                    l.Position.X -= 64;
                }
            }
        }
        #endregion
    }
}
