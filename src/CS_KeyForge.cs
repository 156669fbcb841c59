/*
 * Plays the key-forging cutscene at the witches' circle during the lab_assembleTheWitches
 * objective, started once when the player walks into a trigger area. Each step is started by the
 * callback of the one before: camera focus, narrator and dialogue lines, the player's walk
 * completion, and tweener tweens and timers. Control therefore runs as one chain from
 * startCutscene to goPlayer. At the start the level's NPC_2 objects are disabled and shown as
 * puppets. Meanwhile the player is hidden behind a lily puppet while the key pieces fly and merge.
 * goPlayer puts new NPC_2 objects back with the same ID numbers and moves the objective on to
 * lab_openDoor.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
	public class CS_KeyForge : CutScene
	{
		/// <summary>
		/// Set when the trigger fires, so Update starts the cutscene only once per instance.
		/// </summary>
		private bool inited;
		private Puppet	lily;
		/// <summary>
		/// grandMa and witch1 to witch5 are assigned in startCutscene by NPC IDNumber (74, 25, 41,
		/// 42, 54, 62). Later steps such as bounceWitches and goPlayer dereference all six, so each
		/// of those IDs must be present among the level's NPC_2 objects.
		/// </summary>
		private Puppet	grandMa;
		private Puppet	witch1;
		private Puppet	witch2;
		private Puppet	witch3;
		private Puppet	witch4;
		private Puppet	witch5;
		/// <summary>
		/// The three pieces are created at Lily's position with scale 0 in breakoutKeys and grow to
		/// scale 4 as they fly out.
		/// </summary>
		private Puppet	key1;
		private Puppet	key2;
		private Puppet	key3;
		/// <summary>
		/// The combined key is created in breakoutKeys but only added to the puppet lists in
		/// moveKeysToPosition, invisible until combinePieces fades it in.
		/// </summary>
		private Puppet	key;
		
		/// <summary>
		/// The level light whose Y position is exactly 152, found in the constructor. Its opacity
		/// is tweened from 0 to 140 in breakoutKeys and back to 0 in takeKey. It stays null if no
		/// light matches.
		/// </summary>
		private Light 	light;
		/// <summary>
		/// Trigger area in world X and Z. Update tests the player's X and Z against it, not Y.
		/// </summary>
		private Rectangle initRect 	= new Rectangle(960,1264, 200, 60);
		
		/// <summary>
		/// Centre of the circle; its Y component is used as a Z coordinate by the camera target.
		/// </summary>
		private Vector2 centerPoint = new Vector2(1056,820);
		
		public CS_KeyForge() : base()
		{
			
			// Outside this objective the witches are removed from the level. During it they stay
			// until startCutscene swaps them for puppets.
			if(Game1.Globals.MainQuestObjective != Globaler.MainGameObjective.lab_assembleTheWitches)
			{
				foreach(LevelObject obj in Game1.CurrentLevel.LevelObjects)
				{
					if(obj is NPC_2)
					{
						obj.Alive = false;
					}
				}
			}
			
			foreach(Light l in Game1.CurrentLevel.Lights)
			{
				if(l.position.Y == 152)
				{
					light = l;
					light.opacity = 0;
				}
			}
			
		}
		
		/// <summary>
		/// Entered from Update when the player reaches initRect. It starts the camera move, which
		/// leads into goNarr, and prepares the puppets that all later steps use.
		/// </summary>
		public void startCutscene()
		{
			Game1.TimeDeltaTimer= 0;
			
			Game1.SwitchBGMusic("BT2_OW_Overworld", 0.005f, 0.5f);
			// The camera aims at Z 1000 over 2 seconds, and goNarr runs when the focus finishes.
			focusCameraOnTarget(new Vector2(centerPoint.X, 1000), 2f, goNarr);
			Game1.Gui.HideHud	= true;
			Game1.player.Position.Y	= 0;
			Game1.player.RemovePlayerControls 	= true;
			
			Game1.player.MoveToPosition( new Vector3(centerPoint.X, 0, 1132), 1);
			
			// Each NPC_2 is disabled and replaced by a puppet named "npc" plus IDNumber+1, e.g. ID
			// 74 gives "npc75". NPC_2 objects with other IDs also get puppets but no field.
			for(int i=0; i<Game1.CurrentLevel.LevelObjects.Count; i++)
			{
				if(Game1.CurrentLevel.LevelObjects[i] is NPC_2)
				{
					Game1.CurrentLevel.LevelObjects[i].Alive = false;
					Puppet pp = new Puppet("npc"+ (Game1.CurrentLevel.LevelObjects[i].IDNumber+1).ToString(), Game1.CurrentLevel.LevelObjects[i].Position);
					pp.showShadow = 1;
					puppets.Add(pp);
					pp.play("idleDown", "none", "none");
					puppetList.Add(pp);
					if(Game1.CurrentLevel.LevelObjects[i].IDNumber == 74){	grandMa = pp;	}
					else if(Game1.CurrentLevel.LevelObjects[i].IDNumber == 25){	witch1 = pp;	}
					else if(Game1.CurrentLevel.LevelObjects[i].IDNumber == 41){	witch2 = pp;	}
					else if(Game1.CurrentLevel.LevelObjects[i].IDNumber == 42){	witch3 = pp;	}
					else if(Game1.CurrentLevel.LevelObjects[i].IDNumber == 54){	witch4 = pp;	}
					else if(Game1.CurrentLevel.LevelObjects[i].IDNumber == 62){	witch5 = pp;	}
				}
			}
		}
		
		public void goNarr()
		{
			// Only the last line carries a callback, so talkGrandma runs after the whole
			// narration.
			Game1.Narrator.AddLine("Grandpa: <B>Lily stared in disbelief! Around the cauldron stood Blossom's greatest witches.", -1, "");
			Game1.Narrator.AddLine("Grandpa: And with them, her Grandma!", -1, "");
			Game1.Narrator.AddLine("Chrys: HOLD UP! Then that means... <B>Lily's Grandma is a...?!", -1, "");
			Game1.Narrator.AddLine("Lily: A WITCH! Now that's crazy!", -1, "");
			Game1.Narrator.AddLine("Grandpa: Oh ho! There's more to grannies than pinched cheeks and tasty baked treats!", -1, "");
			Game1.Narrator.AddLine("Grandpa: Mmm, I'd love your nana's cookies right now. The flaxseed ones with prune filling and-", -1, "");
			Game1.Narrator.AddLine("Lily / Chrys: GRANDPAA! GROSSS!", Globaler.TalkSpeed_Slow_Hard, "");
			Game1.Narrator.AddLine("Grandpa: Oh, right! *ahem*", Globaler.TalkSpeed_Slow_Hard, talkGrandma);
		}
		
		public void talkGrandma()
		{
			Game1.Dialoger.AddLine("Grandma: Ah, my dearest! Come, join us in the circle.", lilyWalkToPot);
		}
		
		/// <summary>
		/// The player walks three legs, each set up by assigning completion before MoveToPosition:
		/// first to (1140, 944), where 1024-80 = 944, then lilyWalkToTopPot, then walkToTop.
		/// Meanwhile the six puppets tween into their places around the circle over the same 2.5
		/// seconds as the camera.
		/// </summary>
		public void lilyWalkToPot()
		{
			float walkTime 	= 2.5f;
			focusCameraOnTarget(centerPoint, walkTime);
			Game1.player.completion = lilyWalkToTopPot;
			Game1.player.MoveToPosition( new Vector3(1140, 0, 1024-80), 1);
			walkTo(grandMa, "runRight", "idleDown", 1200, 800, walkTime);	
			walkTo(witch1, "runDown", "idleDown", 1232, 884, walkTime);	
			walkTo(witch2, "runDown", "idleDown", 1152, 984, walkTime);	
			walkTo(witch3, "runLeft", "idleDown", 960, 984, walkTime);	
			walkTo(witch4, "runUp", "idleDown", 880, 884, walkTime);	
			walkTo(witch5, "runUp", "idleDown", 912, 792, walkTime);	
		}
		
		/// <summary>
		/// Second leg, straight up to Z 801. Reaching it calls walkToTop.
		/// </summary>
		public void lilyWalkToTopPot()
		{
			Game1.player.completion = walkToTop;
			Game1.player.MoveToPosition( new Vector3(1140, 0, 801), 1);
		}
		
		/// <summary>
		/// Last leg to the top of the circle with speed argument 3. Reaching it starts Grandma's
		/// speech.
		/// </summary>
		public void walkToTop()
		{
			Game1.player.completion 	= talkGrandma1;
			Game1.player.MoveToPosition( new Vector3(centerPoint.X, 0, 748), 3);
		}
		
		public void talkGrandma1()
		{
			// Facing is reset before the dialogue so the player sprite is unflipped. The final
			// line hands on to breakoutKeys.
			Game1.player.Se = SpriteEffects.None;
			Game1.player.Direction = 3;
			Game1.Dialoger.AddLine("Grandma: Welcome to the Witchmoot, or meeting of witches. It is not often that we convene!", "");
			Game1.Dialoger.AddLine("Grandma: I'm sorry for the secrecy. Many folks still believe all witches and wizards are evil.", "");
			Game1.Dialoger.AddLine("Grandma: And some are! One of the worst lived in these very lands. Turned on his own kin, he did.", "");
			Game1.Dialoger.AddLine("Grandma: But we use our spells to help others. And thanks to you, we'll play our greatest role yet.", "");
			Game1.Dialoger.AddLine("Lily: Can you help me put the key back together?", "");
			Game1.Dialoger.AddLine("Grandma: It was separated long ago and with tremendous magic, but we will try our best. Ready?", "");
			Game1.Dialoger.AddLine("Grandma: Renewed shall be the <R>Labyrinth <R>Key that was broken.", "");
			Game1.Dialoger.AddLine("Grandma: The path to rescuing <D>Chrys will be open.", "");
			Game1.Dialoger.AddLine("Grandma: Now, child, hold up the three key pieces and focus!", breakoutKeys);
		}
		
		/// <summary>
		/// From here a lily puppet stands in for the player, who is neither drawn nor updated until
		/// goPlayer restores both flags. The pieces start at Lily's position. ForceZdepth 2002,
		/// 2001 and 2000 draw key1 over key2 over key3.
		/// </summary>
		public void breakoutKeys()
		{
			witch1.play("runDownSlow", "none", "none");
			witch2.play("runDownSlow", "none", "none");
			witch3.play("runDownSlow", "none", "none");
			witch4.play("runDownSlow", "none", "none");
			witch5.play("runDownSlow", "none", "none");
			grandMa.play("runDownSlow", "none", "none");
			
			lily 	= new Puppet("lily", Game1.player.Position);
			key1 	= new Puppet("key1", lily.getPosition());
			key2 	= new Puppet("key2", lily.getPosition());
			key3 	= new Puppet("key3", lily.getPosition());
			key 	= new Puppet("forgeKey", lily.getPosition());
			
			key1.Scale = key2.Scale = key3.Scale = 0;
			
			key1.ForceZdepth = 2002;
			key2.ForceZdepth = 2001;
			key3.ForceZdepth = 2000;
			
			Game1.player.StopDrawing 	= true;
			Game1.player.StopUpdating 	= true;
			
			tweener.Tween(light, new {opacity = 140}, 0.75f, 0);
			
			// key1's tween has no OnBegin, so its pulse is fired here directly. key2 and key3 fire
			// theirs when their delayed tweens begin.
			addKeyPiece();
			
			tweener.Tween(key1, new {myX = 1057, myZ = 584, Scale = 4}, 1, 0).Ease(Ease.SineOut).OnComplete(delegate()
			{
				keyPieceInPosition(key1); 
			});
			// The delays are 0.5*2.5 = 1.25 s for key2 and 1*2.5 = 2.5 s for key3. Each flight
			// lasts 1 s, so key3 lands at 3.5 s, before the 4 s timer below queues the next line.
			tweener.Tween(key2, new {myX = 1129, myZ = 652, Scale = 4}, 1, 0.5f*2.5f).Ease(Ease.SineOut).OnComplete(delegate()
			{
				keyPieceInPosition(key2); 
			}).OnBegin(delegate()
			{
				addKeyPiece();
			});
			tweener.Tween(key3, new {myX = 993, myZ = 664, Scale = 4}, 1, 1f*2.5f).Ease(Ease.SineOut).OnComplete(delegate()
			{
				keyPieceInPosition(key3); 
			}).OnBegin(delegate()
			{
				addKeyPiece();
			});
			
			
			tweener.Timer(4, 0).OnComplete(delegate()
			{
				// Answering this line calls moveKeysToPosition.
				Game1.Dialoger.AddLine("Grandma: Focus, sisters!!! Together as one!!!", moveKeysToPosition);
			});
			
			
			lily.play("getItem", "none", "none");
			lily.jump(2*16, 0.3f, true, true, false);
			
			puppets.Add(key1);
			puppets.Add(key2);
			puppets.Add(key3);
			puppetList.Add(key1);
			puppetList.Add(key2);
			puppetList.Add(key3);
			puppets.Add(lily);
			puppetList.Add(lily);
			lily.showShadow = 1;
		}
		
		/// <summary>
		/// Uses the lily puppet, so it may run only after breakoutKeys has created it. breakoutKeys
		/// does so before its first call.
		/// </summary>
		public void addKeyPiece()
		{
			lily.bounce(4.2f, 0.2f, 1);
			Game1.playSoundCue("blank013");
			bounceWitches();
			
			Game1.fadeController.flashScreen_Lights(Color.White, null, 0, 0.4f*2f, 4f*0.1f, true, 1);
			
			lily.jump(2*16, 0.3f, true, true, false);
			
		}
		
		/// <summary>
		/// The parameter shadows the key field, so the effects appear at the landed piece, not at
		/// the combined key.
		/// </summary>
		public void keyPieceInPosition(Puppet key)
		{
			Game1.makeLightOrb(key.getPosition(), 8, 1f, 0, 2);
			Game1.makeRadialLight(key.getPosition(), Color.White, 8, 1f, 0, 0.1f); 
			Game1.playSoundCue("blank128");
			Game1.makeParticleExplosion_PerfectCircle(key.getPosition(), Color.White, 25, 10, 2*0.25f, 1);
		}
		
		public void bounceWitches()
		{
			witch1.bounce(4.2f, 0.2f, 1);
			witch2.bounce(4.2f, 0.2f, 1);
			witch3.bounce(4.2f, 0.2f, 1);
			witch4.bounce(4.2f, 0.2f, 1);
			witch5.bounce(4.2f, 0.2f, 1);
			grandMa.bounce(4.2f, 0.2f, 1);
		}
		
		/// <summary>
		/// All three pieces tween together for 1 s with BackIn, pulling in around the combined
		/// key's spot at (1057, 608). Only key3's completion schedules combinePieces, one second
		/// after the landing.
		/// </summary>
		public void moveKeysToPosition()
		{
			float time 	= 1;
			tweener.Tween(key1, new {myX = 1045, myZ = 584}, time, 0).OnComplete(delegate()
			{
				Game1.makeLightOrb(key1.getPosition(), 8, 1f, 0, 2);
				Game1.playSoundCue("blank128");
				Game1.makeRadialLight(key1.getPosition(), Color.White, 12, 1f, 0, 1); 
				bounceWitches();
			}).Ease(Ease.BackIn);
			tweener.Tween(key2, new {myX = 1073, myZ = 588}, time, 0).OnComplete(delegate()
			{
				Game1.makeRadialLight(key2.getPosition(), Color.White, 12, 1f, 0, 1); 
				Game1.makeLightOrb(key2.getPosition(), 8, 1f, 0, 2);
				Game1.playSoundCue("blank128");
				bounceWitches();
						
			}).Ease(Ease.BackIn);
			tweener.Tween(key3, new {myX = 1069, myZ = 652}, time, 0).OnComplete(delegate()
			{
				Game1.makeRadialLight(key3.getPosition(), Color.White, 12, 1f, 0, 1); 
				Game1.makeLightOrb(key3.getPosition(), 8, 1f, 0, 2);
				Game1.playSoundCue("blank128");
				Game1.playSoundCue("unlock_2");
				bounceWitches();
					
				tweener.Timer(1, 0).OnComplete(delegate()
				{
					combinePieces();
				});			
			}).Ease(Ease.BackIn);
			// The combined key is placed at the meeting point with alpha 0, ready for
			// combinePieces to fade it in.
			key.setPosition(new Vector3(1057, 0, 608));
			key.Alpha 		= 0;
			
			puppets.Add(key);
			puppetList.Add(key);
		}
		
		/// <summary>
		/// The pieces play fadeWhite and then hide, while the combined key fades to full alpha over
		/// 0.5 s. The one-second timer fires a light orb as it begins and the main burst when it
		/// ends.
		/// </summary>
		public void combinePieces()
		{
			key1.play("fadeWhite", "hide", "none");
			key2.play("fadeWhite", "hide", "none");
			key3.play("fadeWhite", "hide", "none");
			
			Game1.fadeController.flashScreen_Lights(Color.White, null, 0, 0.4f*2f, 4f*0.1f, true, 1);
			Game1.playSoundCue("blank182");
			
			tweener.Tween(key, new {Alpha = 1}, 0.5f, 0);
			
			tweener.Timer(1, 0).OnComplete(delegate()
			{
				Game1.playSoundCue("blank021");
				Game1.playSoundCue("blank188");
				Game1.Camera.Shake(20f, 0.98f);
			
				Game1.makeRadialLight(key.getPosition(), Color.White, 16, 1f, 0, 1); 
				Game1.makeLightOrb(key.getPosition(), 8, 1f, 0, 2);
				// itIsComplete is the flash's callback, so the dialogue goes on only once this
				// flash ends.
				Game1.fadeController.flashScreen_Lights(Color.White, itIsComplete, 0, 1f, 4f*0.1f, true, 1);
				
				key.bounce(4.2f, 0.2f, 1);
				key.play("forge", "rotate", "none");
				Game1.makeParticleExplosion_PerfectCircle(key.getPosition(), Color.White, 100, 12, 2f, 1);
				Game1.makeParticleExplosion(key.getPosition(), Color.White, 100, 25*2, 2*0.25f);
				
				// Two follow-up bursts come 0.3*2 = 0.6 s and 0.4*2 = 0.8 s after the main one.
				tweener.Timer(0.3f*2, 0).OnComplete(delegate()
				{
					Game1.makeRadialLight(key.getPosition(), Color.White, 16, 1f, 0, 1); 
					Game1.makeParticleExplosion_PerfectCircle(key.getPosition(), Color.White, 100, 12, 2f, 1);
				});
				tweener.Timer(0.4f*2, 0).OnComplete(delegate()
				{
					Game1.fadeController.flashScreen_Lights(Color.White, null, 0, 1f, 4f*0.1f, true, 1);
					Game1.makeLightOrb(key.getPosition(), 12, 1f, 0, 2);
					Game1.makeRadialLight(key.getPosition(), Color.White, 22, 1f, 0, 1); 
					Game1.makeParticleExplosion_PerfectCircle(key.getPosition(), Color.White, 100, 12, 2f, 1);
				});
				
			}).OnBegin(delegate()
			{
				Game1.makeLightOrb(key.getPosition(), 8, 1f, 0, 2);
			});
		}
		
		public void itIsComplete()
		{
			Game1.Dialoger.AddLine("Grandma: You've done it, my dear!", takeKey);
		}
		
		/// <summary>
		/// The key flies to Lily's position, captured when the tween is made, shrinking to scale 0
		/// over 0.75 s. The closing dialogue is queued only after it lands, and its last line calls
		/// goPlayer.
		/// </summary>
		public void takeKey()
		{
			witch1.play("idleDown", "none", "none");
			witch2.play("idleDown", "none", "none");
			witch3.play("idleDown", "none", "none");
			witch4.play("idleDown", "none", "none");
			witch5.play("idleDown", "none", "none");
			grandMa.play("idleDown", "none", "none");
			
			tweener.Tween(key, new {myX = lily.myX, myZ = lily.myZ, Scale = 0}, 0.75f, 0).OnComplete(delegate()
			{
				
			lily.bounce(4.2f, 0.2f, 1);
			lily.play("idleDown", "none", "none");
			tweener.Tween(light, new {opacity = 0}, 0.75f, 0);
			
			
			Game1.Dialoger.AddLine("Lily: Thank you, Grandma! And all of you nice witches as well!", "");
			Game1.Dialoger.AddLine("Grandma: That key will open a gate long shut for good reason. Before you enter, make sure you're ready.", "");
			Game1.Dialoger.AddLine("Grandma: The <R>Labyrinth entrance can be found to the <R>West.", "");
			Game1.Dialoger.AddLine("Grandma: Hurry now! There isn't much time!!!", goPlayer);
			});
		}
		
		/// <summary>
		/// Ends the scene and returns control. The new objective stops Update from triggering
		/// again. It also makes later constructions of this scene disable the NPC_2 objects.
		/// </summary>
		public void goPlayer()
		{
			Game1.Globals.MainQuestObjective = Globaler.MainGameObjective.lab_openDoor;
			Game1.Gui.AddGuiTicker(EquipableItem.IngredientList.MapUpdated, 0);
			Game1.SwitchBGMusic("BT2_OW_Overworld", 0.005f, 1f);
			
			Game1.Gui.HideHud			= false;
			Game1.player.RemovePlayerControls 	= false;
			Game1.player.HasMoved		= false;
			Game1.player.CamOffset= Vector2.Zero;
			
			focusCam 				= false;	
			
			lily.play("hide", "none", "none");
			Game1.player.StopUpdating 	= false;
			Game1.player.StopDrawing 	= false;
			
			grandMa.play("hide", "none", "none");
			// Each puppet is hidden and replaced by a new NPC_2 at the puppet's current position
			// with the same IDNumber. The originals were only marked not alive.
			NPC_2 npc1 	= new NPC_2(grandMa.getPosition());
			npc1.IDNumber 	= 74;
			Game1.CurrentLevel.LevelObjects.Add(npc1);
			
			witch1.play("hide", "none", "none");
			NPC_2 npc2 	= new NPC_2(witch1.getPosition());
			npc2.IDNumber 	= 25;
			Game1.CurrentLevel.LevelObjects.Add(npc2);
			
			witch2.play("hide", "none", "none");
			NPC_2 npc3 	= new NPC_2(witch2.getPosition());
			npc3.IDNumber 	= 41;
			Game1.CurrentLevel.LevelObjects.Add(npc3);
			
			witch3.play("hide", "none", "none");
			NPC_2 npc4 	= new NPC_2(witch3.getPosition());
			npc4.IDNumber 	= 42;
			Game1.CurrentLevel.LevelObjects.Add(npc4);
			
			witch4.play("hide", "none", "none");
			NPC_2 npc5 	= new NPC_2(witch4.getPosition());
			npc5.IDNumber 	= 54;
			Game1.CurrentLevel.LevelObjects.Add(npc5);
			
			witch5.play("hide", "none", "none");
			NPC_2 npc6 	= new NPC_2(witch5.getPosition());
			npc6.IDNumber 	= 62;
			Game1.CurrentLevel.LevelObjects.Add(npc6);
			
			// The five witches share linePointer 131, and Grandma is given 132.
			npc2.linePointer	= 131;
			npc3.linePointer	= 131;
			npc4.linePointer	= 131;
			npc5.linePointer	= 131;
			npc6.linePointer	= 131;
			
			npc1.linePointer	= 132;
		}
		
		/// <summary>
		/// Plays the walk animation, tweens the puppet's X and Z to the target over walkTime
		/// seconds, and switches to the finish animation on arrival.
		/// </summary>
		public void walkTo(Puppet pp, string walkDirection, string finishDirection, int targetX, int targetZ, float walkTime)
		{
			pp.play(walkDirection, "none", "none");

			tweener.Tween(pp, new {myX = targetX, myZ = targetZ}, walkTime, 0).OnComplete(delegate()
			{
				pp.play(finishDirection, "none", "none");
			});
			
		}
		
		public override void Update(GameTime gameTime)
		{
			// The cutscene starts only if all three hold: the objective is lab_assembleTheWitches,
			// it hasn't run yet, and the player's X and Z are inside initRect.
			if(Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.lab_assembleTheWitches && !inited && initRect.Contains((int) Game1.player.Position.X,  (int) Game1.player.Position.Z))
			{
				inited 	= true;
				startCutscene();
				Game1.player.Position.Y = 0;
			}
			// Runs every frame, whether or not the cutscene has started.
			base.Update(gameTime);
		}
	}
}
