/*
 * Rearranges the tent area of the current level when the scene is built, then runs Grandma's
 * owl-and-letters scene once the player walks into a trigger zone. Before lab_assembleTheWitches
 * the constructor clears killRect and pushes the contents of killRect2 192 units right. From that
 * objective on, it clears killRect2 and pulls the contents of killRect 192 units left. The scene
 * is a chain of callbacks: each dialog line, narrator line or tween completion calls the next
 * method, from goGrandma through to goPlayer, which advances the quest. When blossomInvasionState
 * is 1 the constructor also stages a short scene with seven added NPCs and moves that state to 2.
 */
#region

using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

#endregion

namespace BlossomTales2 {
	public class CS_TentManager : CutScene {
		#region Class Variables/Constructors
		
		/// <summary>
		/// Rectangle.Contains includes the left and top edges and excludes the right and bottom
		/// ones, so killRect covers X 1432 to 1691 and Y 1020 to 1259, and killRect2 covers X 900
		/// to 1399 and Y 1000 to 1359. Level objects are tested on X and Z, lights and animation
		/// tiles on X and Y.
		/// </summary>
		Microsoft.Xna.Framework.Rectangle killRect = new Microsoft.Xna.Framework.Rectangle(1432, 1020, 260, 240);
		Microsoft.Xna.Framework.Rectangle killRect2 = new Microsoft.Xna.Framework.Rectangle(900, 1000, 500, 360);
		
		Puppet owl;
		
		Puppet letter;
		Puppet letter1;
		
		/// <summary>
		/// Keeps Update from starting the Grandma scene more than once per instance; the
		/// constructor sets it early when the quest is at neither talk objective, so the trigger
		/// zone then does nothing.
		/// </summary>
		bool inited = false;
		
		Puppet mayor;
		Puppet villager1;
		Puppet villager2;
		Puppet villager3;
		Puppet villager4;
		Puppet villager5;
		Puppet villager6;
		
		public CS_TentManager() {
		
			// In editing mode the level is left as loaded.
			if (!Game1.EDITING_MODE) {
			
			if (Game1.Globals.blossomInvasionState == 1) { setUpInvasionScene_p1(); }
			// The removal passes run before the shift passes, so nothing shifted right is removed
			// afterwards: an object at (1300, 1100) ends at (1492, 1100), inside killRect, and
			// stays alive.
			if (Game1.Globals.MainQuestObjective < Globaler.MainGameObjective.lab_assembleTheWitches) {
				foreach(Light lightObj in Game1.CurrentLevel.Lights) {
					if (killRect.Contains((int)lightObj.position.X, (int)lightObj.position.Y)) {
						lightObj.position.X += 5000.0f;
					}
				}
				foreach(AnimTile animObj in Game1.CurrentLevel.Animations) {
					if (killRect.Contains((int)animObj.position.X, (int)animObj.position.Y)) {
						animObj.Alive = false;
					}
				}
			foreach(LevelObject obj in Game1.CurrentLevel.LevelObjects) {
					if (!(obj is NPC_2)) {
						if (killRect.Contains((int)obj.Position.X, (int)obj.Position.Z)) {
							obj.Alive = false;
						}
					}
					if (obj is Door) {
						if (killRect2.Contains((int)obj.Position.X, (int)obj.Position.Z)) {
							obj.Alive = false;
						}
					}
				}
			
				foreach(AnimTile animObj in Game1.CurrentLevel.Animations) {
					if (killRect2.Contains((int)animObj.position.X, (int)animObj.position.Y)) {
						animObj.position.X += 192.0f;
					}
				}
				// Moves every object in killRect2, including doors already marked dead above.
				foreach(LevelObject obj in Game1.CurrentLevel.LevelObjects) {
					if (killRect2.Contains((int)obj.Position.X, (int)obj.Position.Z)) {
						obj.Position.X += 192.0f;
					}
				}
				// Coll_Anims holds Rectangle values, so each match is replaced by a shifted copy;
				// only its top-left corner is tested.
				for(int i=0;i<Game1.CurrentLevel.Coll_Anims.Count;i++) {
					if (killRect2.Contains(Game1.CurrentLevel.Coll_Anims[i].X, Game1.CurrentLevel.Coll_Anims[i].Y)) {
						Game1.CurrentLevel.Coll_Anims[i] = new Rectangle(Game1.CurrentLevel.Coll_Anims[i].X + 192, Game1.CurrentLevel.Coll_Anims[i].Y, Game1.CurrentLevel.Coll_Anims[i].Width, Game1.CurrentLevel.Coll_Anims[i].Height);
					}
				}
			} else {
			foreach(LevelObject obj in Game1.CurrentLevel.LevelObjects) {
					if (obj is NPC_2) {
						if (obj.IDNumber == 65) {
							obj.Alive = false;
						}
					}
				}
			
				foreach(AnimTile animObj in Game1.CurrentLevel.Animations) {
					if (killRect2.Contains((int)animObj.position.X, (int)animObj.position.Y)) {
						animObj.Alive = false;
					}
				}
			foreach(LevelObject obj in Game1.CurrentLevel.LevelObjects) {
					// Doors inside killRect2 are kept here, whereas the first branch removes them.
					if (!(obj is Door)) {
						if (killRect2.Contains((int)obj.Position.X, (int)obj.Position.Z)) {
							obj.Alive = false;
						}
					}
				}
				for(int i=0;i<Game1.CurrentLevel.Coll_Anims.Count;i++) {
					if (killRect2.Contains(Game1.CurrentLevel.Coll_Anims[i].X, Game1.CurrentLevel.Coll_Anims[i].Y)) {
						// Stepping i back after RemoveAt keeps the element that slid into slot i
						// from being skipped.
						Game1.CurrentLevel.Coll_Anims.RemoveAt(i);
						i--;
					}
				}
				// These left shifts run after the killRect2 removals, so an item moved from (1500,
				// 1100) to (1308, 1100) lands in killRect2 but is not removed.
				foreach(Light lightObj in Game1.CurrentLevel.Lights) {
					if (killRect.Contains((int)lightObj.position.X, (int)lightObj.position.Y)) {
						lightObj.position.X -= 192.0f;
					}
				}
				foreach(AnimTile animObj in Game1.CurrentLevel.Animations) {
					if (killRect.Contains((int)animObj.position.X, (int)animObj.position.Y)) {
						animObj.position.X -= 192.0f;
					}
				}
			foreach(LevelObject obj in Game1.CurrentLevel.LevelObjects) {
					if (killRect.Contains((int)obj.Position.X, (int)obj.Position.Z)) {
					obj.Position.X -= 192.0f;
				}
			}
			}
			
			
			
				// The level object at exactly (396, 1936) is removed unless the Grandma scene is
				// still pending; showLetters later creates its letter puppets at that same point.
				if (Game1.Globals.MainQuestObjective != Globaler.MainGameObjective.lab_talkToGrandma && Game1.Globals.MainQuestObjective != Globaler.MainGameObjective.lab_talkToBlacksmith) {
					inited=true;
					foreach(LevelObject obj in Game1.CurrentLevel.LevelObjects) {
						if (obj.Position.X == 396.0f && obj.Position.Z == 1936.0f) {
							obj.Alive = false;
						}
					}
				}
				// Runs after all removal and shift passes, so the NPCs it adds are untouched by
				// them; npc5 at (1188, 1232), for instance, lies inside killRect2.
				if (Game1.Globals.blossomInvasionState == 1) { setUpInvasionScene_p2(); }
			}
		}
		
		/// <summary>
		/// Takes the HUD and controls away, moves the player and camera toward Grandma and asks a
		/// two-answer question under the choice tag grandmaLettersChoice; choice1 and choice2 are
		/// the replies, and each ends on the line that calls goNarr.
		/// </summary>
		public void goGrandma() {
			Game1.Gui.HideHud = true;
			focusCam = true;
			Game1.player.RemovePlayerControls = true;
			
			Game1.player.MoveToPosition(new Vector3(360.0f, 0.0f, 1996.0f), 2);
			focusCameraOnTarget(new Vector2(640.0f, 1939.0f), 2.0f, null);
			
			Game1.Dialoger.AddLine("Grandma: Hello, dearie! It's good to see you. How is your adventure going?", "grandmaLettersChoice", new string[] {"Chrys is still gone...","I'm so close, Grandma!"}, "");
		}
		
		public void choice1() {
			Game1.Dialoger.AddLine("Grandma: With your courage and those key pieces, he'll be home in no time.", "", null, "");
			Game1.Dialoger.AddLine("Grandma: I know that look. *chuckle* It'll make sense soon how I knew, and more importantly, how I can help!", this.goNarr);
		}
		public void choice2() {
			Game1.Dialoger.AddLine("Grandma: I believe it. You do have all the key pieces, after all.", "", null, "");
			Game1.Dialoger.AddLine("Grandma: I know that look. *chuckle* It'll make sense soon how I knew, and more importantly, how I can help!", this.goNarr);
		}
		
		public void goNarr() {
			Game1.Narrator.AddLine("Grandpa: <B>Lily's Grandma closed her eyes and whispered a silent prayer to the wind.", 12, this.goWind);
		}
		
		public void goWind() {
			Game1.playSoundCue("blank135");
			Game1.makeWind(40);
			tweener.Timer(2.0f, 0.0f).OnComplete(() => {this.goOwl();});
		}
		
		public void goOwl() {
			owl = new Puppet("owl", new Vector3(1508.0f, 0.0f, 812.0f));
			owl.Zdepth += 1000;
			puppets.Add(owl);
			puppetList.Add(owl);
			
			owl.setPosition(new Vector3(844, 0.0f, 1512.0f));
			owl.play("fly");
			
			Game1.playSoundCue("blank124");
			
			tweener.Timer(1.25f, 0.0f).OnComplete(() => { Game1.playSoundCue("blank124"); });
			
			// The owl flies from (844, 1512) to (600, 1800) over 3.0; on landing the player turns
			// to direction 2, the owl bounces with dust and a sound, and its greeting leads to
			// showLetters.
			tweener.Tween(owl, new { myX = 600, myY = 0, myZ = 1800 }, 3.0f, 0.0f).OnComplete(() => { 
				Game1.player.Direction = 2;
				owl.play("idle");
				tweener.Cancel();
				owl.bounce(4.2f, 0.2f, 1);
				Game1.makeLandDust(owl.getPosition(), 1);
				Game1.playSoundCue("land");
				
				Game1.Dialoger.AddLine("Owl: You called, madame?", this.showLetters);
				
			});
			tweener.Timer(0.75f, 0.0f).OnBegin(() => { Game1.playSoundCue("blank090"); }).Repeat(10);
		}
		
		public void showLetters() {
			letter = new Puppet("letter", new Vector3(396.0f, 0.0f, 1936.0f));
			puppets.Add(letter);
			puppetList.Add(letter);
			
			letter1 = new Puppet("letter", new Vector3(396.0f, 0.0f, 1936.0f));
			puppets.Add(letter1);
			puppetList.Add(letter1);

			
			letter.ForceZdepth = 5000.0f;
			letter1.ForceZdepth = 5000.0f;

			Game1.Dialoger.AddLine("Grandma: Hello, old friend. Would you please deliver these right away? You know to who. *wink*", this.giveLetters);
		}

		public void giveLetters() {
			// letter1 stays shown for 2.5 and then hides, while letter is thrown five times.
			letter1.play("idle");
			tweener.Timer(2.5f, 0.0f).OnComplete(() => { letter1.play("hide"); });
			// Each of the five 0.5 ticks resets both letters to (396, 1936) and sends letter to
			// (592, 1772) in 0.4. The Zdepth tweens raise it to 200 over 0.2 and drop it to 0 over
			// 0.2, so the arc ends as the move ends.
			tweener.Timer(0.5f, 0.0f).Repeat(5).OnBegin(() => {
				Game1.playSoundCue("blank176");
				float time = 0.4f;
				letter.play("idle");
				
				letter1.setPosition(new Vector3(396.0f, 0.0f, 1936.0f));
				letter.setPosition(new Vector3(396.0f, 0.0f, 1936.0f));
				
				tweener.Tween(letter, new { myX = 592, myZ = 1772 }, time, 0.0f).OnComplete(() => { Game1.playSoundCue("blank132"); owl.bounce(4.2f, 0.2f, 1); letter.play("hide"); });
				tweener.Tween(letter, new { Zdepth = 200 }, time/2.0f, 0.0f).Ease(Ease.SineOut).OnComplete(() => { tweener.Tween(letter, new { Zdepth = 0 }, time/2.0f, 0.0f).Ease(Ease.SineIn); });

			}).OnComplete(() => {
				// After the last tick and a further 1.0 the narrator lines play; only the last
				// passes a callback, leading to owlTalk.
				tweener.Timer(1.0f, 0.0f).OnComplete(() => {
				Game1.Narrator.AddLine("Chrys: To hoo? Hah! I got that one, Grandpa!",-1,"",null,2000);
				Game1.Narrator.AddLine("Grandpa: Eh?! That wasn't a-",-1,"",null,2000);
				Game1.Narrator.AddLine("Lily: Who are the letters for, Grandpa? Tell us! TELL US!",-1,"",null,2000);
				Game1.Narrator.AddLine("Grandpa: Oh ho ho! <B>Lily was also anxious to know. Wouldn't you like to find out with her?",-1,"",null,2000);
				Game1.Narrator.AddLine("Grandpa: After all, surprises are much more fun, especially when you know it's for something good!", -1, "", null, 2000);
				Game1.Narrator.AddLine("Lily / Chrys: Sure!", 12, this.owlTalk);
				});
			});
		}
		
		public void owlTalk() {
			owl.bounce(4.2f, 0.2f, 1);
			Game1.Dialoger.AddLine("Owl: Right away, madame!", this.flyAway);
			
		}

		public void flyAway() {
			owl.bounce(4.2f, 0.2f, 1);
			owl.play("fly");
			Game1.makeLandDust(owl.getPosition(), 1);
			
			// The owl flies to (312, 1512) over 3.0 and hides; 1.0 later Grandma's last line leads
			// to goPlayer.
			tweener.Tween(owl, new { myX = 312, myY = 0, myZ = 1512 }, 3.0f, 0.0f).OnComplete(() => {
				tweener.Cancel();
				owl.play("hide");
				tweener.Timer(1.0f, 0.0f).OnComplete(() => {
					Game1.Dialoger.AddLine("Grandma: Head up to the <R>North <R>Woods as soon as you can, sweetie. We'll be waiting for you there.", this.goPlayer);
				});
			});
			tweener.Timer(0.75f, 0.0f).OnBegin(() => { Game1.playSoundCue("blank090"); }).Repeat(10);
		}
		
		public void goPlayer() {
			Game1.player.Direction = 3;
			Game1.Gui.HideHud = false;
			focusCam = false;
			Game1.player.HasMoved = false;
			Game1.player.CamOffset = Vector2.Zero;
			Game1.player.RemovePlayerControls = false;
			
			// With the quest at lab_assembleTheWitches, later constructions take the second branch
			// and never arm the Grandma trigger.
			Game1.Globals.MainQuestObjective = Globaler.MainGameObjective.lab_assembleTheWitches;
			Game1.Gui.AddGuiTicker(EquipableItem.IngredientList.MapUpdated, 1);
		}
		
		/// <summary>
		/// Same restore as goPlayer without changing the quest; used by the invasion scene.
		/// </summary>
		public void goPlayer1() {
			Game1.player.Direction = 3;
			Game1.Gui.HideHud = false;
			focusCam = false;
			Game1.player.HasMoved = false;
			Game1.player.CamOffset = Vector2.Zero;
			Game1.player.RemovePlayerControls = false;
		}
		#endregion
		
		/// <summary>
		/// Repeats the removals of the constructor's first branch: killRect lights moved 5000
		/// right, non-NPC_2 objects and animation tiles in killRect removed, doors in killRect2
		/// removed.
		/// </summary>
		public void setUpInvasionScene_p1() {

			foreach(Light lightObj in Game1.CurrentLevel.Lights) {
				if (killRect.Contains((int)lightObj.position.X, (int)lightObj.position.Y)) {
					lightObj.position.X += 5000.0f;
				}
			}
			foreach(AnimTile animObj in Game1.CurrentLevel.Animations) {
				if (killRect.Contains((int)animObj.position.X, (int)animObj.position.Y)) {
					animObj.Alive = false;
				}
			}
			foreach(LevelObject obj in Game1.CurrentLevel.LevelObjects) {
				if (!(obj is NPC_2)) {
					if (killRect.Contains((int)obj.Position.X, (int)obj.Position.Z)) {
						obj.Alive = false;
					}
				}
				if (obj is Door) {
					if (killRect2.Contains((int)obj.Position.X, (int)obj.Position.Z)) {
						obj.Alive = false;
					}
				}
			}
		}

		/// <summary>
		/// Adds seven NPC_2 objects with fixed IDs, ID 7 on line pointer 2023 and the rest on 2022,
		/// and places the player at (1408, 1224) facing direction 1 behind a black flash.
		/// </summary>
		public void setUpInvasionScene_p2() {
		
			NPC_2 npc;
			npc = new NPC_2(new Vector3(1412, 0, 1088));
			npc.IDNumber = 7;
			npc.linePointer = 2023;
			
			NPC_2 npc2;
			npc2 = new NPC_2(new Vector3(1596, 0, 1204));
			npc2.IDNumber = 8;
			npc2.linePointer = 2022;
			
			NPC_2 npc4;
			npc4 = new NPC_2(new Vector3(1540, 0, 1104));
			npc4.IDNumber = 9;
			npc4.linePointer = 2022;
			NPC_2 npc5;
			npc5 = new NPC_2(new Vector3(1188, 0, 1232));
			npc5.IDNumber = 5;
			npc5.linePointer = 2022;
			
			npc5.Row = 2;
			
			NPC_2 npc6;
			npc6 = new NPC_2(new Vector3(1264, 0, 1120));
			npc6.IDNumber = 11;
			npc6.linePointer = 2022;
			
			NPC_2 npc7;
			npc7 = new NPC_2(new Vector3(1540, 0, 1308));
			npc7.IDNumber = 13;
			npc7.linePointer = 2022;
			
			NPC_2 npc8;
			npc8 = new NPC_2(new Vector3(1284, 0, 1308));
			npc8.IDNumber = 14;
			npc8.linePointer = 2022;
			
			Game1.CurrentLevel.LevelObjects.Add(npc);
			Game1.CurrentLevel.LevelObjects.Add(npc2);
			Game1.CurrentLevel.LevelObjects.Add(npc4);
			Game1.CurrentLevel.LevelObjects.Add(npc5);
			Game1.CurrentLevel.LevelObjects.Add(npc6);
			Game1.CurrentLevel.LevelObjects.Add(npc7);
			Game1.CurrentLevel.LevelObjects.Add(npc8);
			
			Game1.player.EnteringDoor = false;
			Game1.player.Position = new Vector3(1408, 0, 1224); 
			Game1.fadeController.flashScreen(Color.Black, null, 1.0f, 0.0f, 1.0f, false, 1);
			
			Game1.player.Direction = 1;
			
			focusCameraOnTarget(new Vector2(Game1.player.Position.X, Game1.player.Position.Z), 0.0f, null);
			
			// After 1.0 the NPC with ID 7 bounces and the mayor's line is queued; state 2 keeps
			// the constructor from staging this again, and goPlayer1 returns control.
			tweener.Timer(1.0f, 0.0f).OnComplete(() => {
				foreach(LevelObject obj in Game1.CurrentLevel.LevelObjects) {
					if (obj is NPC_2) {
						if (obj.IDNumber == 7) {
							obj.bounce(4.2f, 0.2f, 1);
						}
					}
				}
				Game1.Dialoger.AddLine("Mayor: You saved the day! The people of <M>Blossomdale are forever in your debt.","",null,"");
				
				Game1.Globals.blossomInvasionState = 2;
				goPlayer1();
			});

		}

		#region Class Updates
		public override void Update(GameTime gameTime) {
			if (!inited) {
				// The zone spans X 256 to 575 and Z 1920 to 2031 of the player's position.
				if (Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.lab_talkToGrandma || Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.lab_talkToBlacksmith) {
					Rectangle rect = new Rectangle(256, 1920, 320, 112);
				
					if (rect.Contains((int)(Game1.player.Position.X), (int)(Game1.player.Position.Z))) {
						inited = true;
						goGrandma();
					}
				}
			}
		
			base.Update(gameTime);
		}
		#endregion
		
	}
}
