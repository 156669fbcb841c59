/*
 * Controls the Labyrinth gate: it builds the door and lock puppets and plays a scene once the
 * player walks into a trigger area. Which scene plays depends on the quest objective. On a first
 * visit before lab_openDoor, narration plays and control is handed back. At lab_openDoor the key
 * rises, turns in the lock, and openDoor removes the blocking level object and swings the doors
 * open. Both paths end in preGoPlayer and goPlayer, which return control and move lab_openDoor on
 * to lab_enterLabyrinth. From lab_enterLabyrinth on, Init opens the gate at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
	public class CS_LabyrinthEntrance : CutScene
	{
		private Puppet doorL;
		private Puppet doorR;
		private Puppet lockTop;
		private Puppet lockBottom;
		/// <summary>
		/// Created in Init but added to the puppet lists only in removeKey.
		/// </summary>
		private Puppet key;
		
		private Puppet lily;
		
		private bool 		inited;
		/// <summary>
		/// Trigger area in world X and Z, tested against the player's X and Z in Update.
		/// </summary>
		private Rectangle 	initRect 	= new Rectangle(1120,560, 768, 320);
		/// <summary>
		/// 3*16 = 48, added to the Z of the player's stop point, the key and the key effects.
		/// </summary>
		public int offset = 3*16;
		
		public CS_LabyrinthEntrance() : base()
		{
			Init();
		}
		
		public override void Init()
		{
			
			// The doors sit at Z 1024/2 + 4 = 516, and the right door is mirrored so the pair
			// faces each other.
			doorL 			= new Puppet("labDoor", new Vector3(1360, 0, 1024/2 + 4));
			doorR 			= new Puppet("labDoor", new Vector3(1520, 0, 1024/2 + 4));
			lockTop 		= new Puppet("lockTop", new Vector3(1396, 0, 384));
			lockTop.Zdepth = 102.15f;
			lockBottom 		= new Puppet("lockBottom", new Vector3(1396, 0, 456));
			lockTop.Zdepth = 144f;
			lockBottom.Zdepth = 68.15f;
			key 			= new Puppet("labKey", new Vector3(1216, 0, 696));
			doorR.Se = SpriteEffects.FlipHorizontally;
			
			puppets.AddRange(new List<Puppet>(){doorL, doorR, lockTop, lockBottom});
			puppetList.AddRange(new List<Puppet>(){doorL, doorR, lockTop, lockBottom});
			
			// From lab_enterLabyrinth on, the gate is already open. The blocking object at X 1280
			// (80*16), Z 436 is removed, and the door and lock puppets are hidden.
			if(Game1.Globals.MainQuestObjective >= Globaler.MainGameObjective.lab_enterLabyrinth)
			{
				foreach(LevelObject obj in Game1.CurrentLevel.LevelObjects)
				{
					if(obj.Position.X == 80*16 && obj.Position.Z == 436)
					{
						obj.Alive = false;
					}
				}
				
				doorL.play("hide", "none", "none");
				doorR.play("hide", "none", "none");
				lockTop.play("hide", "none", "none");
				lockBottom.play("hide", "none", "none");
				key.play("hide", "none", "none");
			}
		}
		
		public void startScene()
		{
			
			// A first visit before lab_openDoor plays only the narration and then returns control.
			// FirstLabyrinthVisit is cleared so it won't replay.
			if(Game1.Globals.MainQuestObjective < Globaler.MainGameObjective.lab_openDoor && Game1.Globals.FirstLabyrinthVisit)
			{
				Game1.Globals.FirstLabyrinthVisit 		= false;
				focusCam 	= true;
				Game1.Gui.HideHud 			= true;
				Game1.player.RemovePlayerControls 	= true;
				
				// Walks the player to Z 648 + 48 = 696 below the gate while the camera centres on
				// the gate over 2 seconds.
				Game1.player.MoveToPosition( new Vector3(1440, 0, 648+offset),  1);
				focusCameraOnTarget( new Vector2(1440,  482),  2);
				
				tweener.Timer(1, 0).OnComplete(delegate()
				{
					Game1.SwitchBGMusic("BT2_OW_Overworld", 0.01f, 0.75f);
					Game1.Narrator.AddLine("Grandpa: <B>Lily stood in awe as she beheld the great Labyrinth Gates for the first time.", Globaler.TalkSpeed_Slow_Hard, "");
					Game1.Narrator.AddLine("Grandpa: She knew there was no entry without the powerful key made just for this lock alone.", Globaler.TalkSpeed_Slow_Hard, "");
					Game1.Narrator.AddLine("Grandpa: Her quest continued!", Globaler.TalkSpeed_Slow_Hard, preGoPlayer);
				});
			}
			else if(Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.lab_openDoor)
			{
				focusCam 	= true;
				Game1.Gui.HideHud 			= true;
				Game1.player.RemovePlayerControls 	= true;
				
				Game1.player.MoveToPosition( new Vector3(1440, 0, 648+offset),  1);
				focusCameraOnTarget( new Vector2(1440,  482),  2);
				
				tweener.Timer(1, 0).OnComplete(delegate()
				{
					if(Game1.Globals.FirstLabyrinthVisit)
					{
						Game1.Narrator.AddLine("Grandpa: <B>Lily stood in awe as she beheld the great Labyrinth Gates for the first time.", Globaler.TalkSpeed_Slow_Hard, "");
					}
					Game1.Narrator.AddLine("Grandpa: She felt excitement but also doubt. What if the key didn't work?", Globaler.TalkSpeed_Slow_Hard, "");
					Game1.Narrator.AddLine("Chrys: WHAT?! Don't even mess like that, Grandpa!", Globaler.TalkSpeed_Fast_Sad, "");
					Game1.Narrator.AddLine("Lily: Seriously! All that for nothing? I can't even!", Globaler.TalkSpeed_Fast_Hard, "");
					Game1.Narrator.AddLine("Grandpa: Oh ho ho! Remember, kids, nothing is certain except death and back pain.", Globaler.TalkSpeed_Slow_Hard, "");
					Game1.Narrator.AddLine("Grandpa: Just then, <B>Lily felt the key come alive as if longing to perform its purpose!", Globaler.TalkSpeed_Slow_Hard, preRemoveKey);
				});
			}
		}
		
		/// <summary>
		/// Adds a one-second pause after the narration before the key appears.
		/// </summary>
		public void preRemoveKey()
		{
			tweener.Timer(1, 0).OnComplete(removeKey);
		}

		/// <summary>
		/// The key rises from Y -20 to 4 at (1444, 618) while a lily puppet stands in for the
		/// hidden player. Nested timers then run at fixed steps: 2 s flip, 1 s turn, 0.5 s, a 0.25
		/// s slide, 0.5 s unlock, then 0.25 s and 0.5 s. openDoor therefore starts about 5 s after
		/// removeKey.
		/// </summary>
		public void removeKey()
		{
			key.setPosition(new Vector3(1444, 0, 570+offset));
			
			Game1.player.StopUpdating 	= true;
			Game1.player.StopDrawing 	= true;
			
			lily 	= new Puppet("lily",Game1.player.Position+new Vector3(0,0 ,0f));
			puppets.Add(lily);
			
			puppets.Add(key);
			puppetList.Add(key);
			
			key.Scale 	= 0;
			key.myY 	= -20;
			tweener.Tween(key, new {myY = 4, Scale = 0}, 0.5f, 0).Ease(Ease.BackOut);
			Game1.SwitchBGMusic("BT2_OW_Labryinth", 0.02f, 1f);
			
			
			Game1.playSoundCue("blank184");
			
			tweener.Timer(0.25f, 0).OnComplete(delegate()
			{
				// Effects appear at Z 540 + 48 = 588 on the gate's centre line X 1440.
				int keyStart 		= 540;
				Game1.makeRadialLight(new Vector3(1440,0,keyStart+offset), Color.White, 12,  1, 0,  1); 
				Game1.makeParticleExplosion(new Vector3(1440,0,keyStart+offset), Color.White, 15, 10, 0.25f*1.2f);
				Game1.makeLightOrb(new Vector3(1440,0,keyStart+offset), 12, 1,  0,  0);
				Game1.makeLightOrb(new Vector3(1440,0,keyStart+offset), 12, 1,  0.25f,  0);
			});
			
			lily.play("getItem", "none", "none");
			lily.bounce(4.2f, 0.2f, 1);
			
			tweener.Timer(2, 0).OnComplete(delegate()
			{
				key.play("flipUp", "none", "none");
				Game1.playSoundCue("blank176");
				
				lily.play("idleDown", "none", "none");
				lily.play("hide", "none", "none");
				// The real player comes back here, mid-sequence, while the key goes on animating.
				Game1.player.StopUpdating 	= false;
				Game1.player.StopDrawing 	= false;
				Game1.player.Direction 		= 1;
				
				tweener.Tween(key, new {myX = 1440, myY = 0, myZ = 602}, 0.15f, 0);
				
				tweener.Timer(1, 0).OnComplete(delegate()
				{
					key.play("turn", "none", "none");
					Game1.playSoundCue("blank176");
					
					tweener.Timer(0.5f, 0).OnComplete(delegate()
					{
						// Raising lockTop's depth to 5000 draws it over the key as the key slides
						// up into the lock at Z 546.
						key.Zdepth = 103f;
						lockTop.Zdepth = 5000f;
						
						tweener.Tween(key, new {myZ = 546}, 0.25f, 0).OnComplete(delegate()
						{
							Game1.playSoundCue("blank173");
							
							tweener.Timer(0.5f, 0).OnComplete(delegate()
							{
								tweener.Timer(0.25f, 0).OnComplete(delegate()
								{
									Game1.Camera.Shake(0.5f * 16, 0.97f);
								});
								Game1.playSoundCue("blank175");
								key.play("unlock", "none", "none");
								Game1.playSoundCue("unlock");
								
								tweener.Timer(0.25f, 0).OnComplete(delegate()
								{
									Game1.playSoundCue("blank148");
									tweener.Timer(0.5f, 0).OnComplete(openDoor);
								});
							});
						});
					});
				});
			});
		}
		
		/// <summary>
		/// Disables the same blocking object that Init removes on later visits, at X 80*16 = 1280
		/// and Z 436.
		/// </summary>
		public void openDoor()
		{
			foreach(LevelObject obj in Game1.CurrentLevel.LevelObjects)
			{
				if(obj.Position.X == 80*16 && obj.Position.Z == 436)
				{
					obj.Alive = false;
				}
			}
			
			Game1.Camera.Shake(30f, 0.98f);
			Game1.fadeController.flashScreen_Lights(Color.White, null, 0, 0.4f*2.5f, 4f*0.1f, true, 1);
			Game1.fadeController.flashScreen(Color.White, null, 0, 0.4f*2.5f, 4f*0.1f, true, 1);
			
			tweener.Timer(0.5f, 0).OnComplete(delegate()
			{
				Vector3 pos 		= new Vector3(1440, 64, 524);
				// The lock burst lands at 0.5 + 0.15 = 0.65 s, matching the 0.65 s timer that
				// starts the doors opening.
				tweener.Timer(0.15f, 0).OnComplete(delegate()
				{
					Game1.makeParticleExplosion_Circle(pos, Color.Black, 40, 15, 0.75f);
					Game1.makeLightOrb(pos, 35, 0.75f,  0,  0);
					
					lockTop.play("hide", "none", "none");
					lockBottom.play("hide", "none", "none");
					key.play("hide", "none", "none");
					
					doorL.bounce(4.2f, 0.2f, 1);
					doorR.bounce(4.2f, 0.2f, 1);
				});
			});
			tweener.Timer(0.65f, 0).OnComplete(delegate()
			{
				Game1.playSoundCue("blank180");
				doorL.play("open", "hide", "none");
				doorR.play("open", "hide", "none");
				
				tweener.Timer(0.25f, 0).OnComplete(delegate()
				{
					Game1.playSoundCue("blank119");
					Game1.playSoundCue("blank118");
					Game1.playSoundCue("blank119");
					Game1.playSoundCue("blank119");
					Game1.playSoundCue("blank119");
				});
				
				doorR.Se = SpriteEffects.FlipHorizontally;
				
				// Narration starts at 0.65 + 0.75 = 1.4 s, and its last line hands on to
				// preGoPlayer.
				tweener.Timer(0.75f, 0).OnComplete(delegate()
				{
					Game1.Narrator.AddLine("Grandpa: The ancient gate swung open with a thunderous boom.", Globaler.TalkSpeed_Slow_Hard, "");
					Game1.Narrator.AddLine("Lily: Yeaaaahhhh!", Globaler.TalkSpeed_Fast_Hard, "");
					Game1.Narrator.AddLine("Chrys: Sweeeet!", Globaler.TalkSpeed_Fast_Sad, "");
					Game1.Narrator.AddLine("Grandpa: Like the key, <B>Lily was ready to fulfill her own destiny. Onward into the mysterious Labyrinth!", Globaler.TalkSpeed_Slow_Hard, preGoPlayer);
				});
				
			});
		}
		
		public void preGoPlayer()
		{
			// Eases the camera back onto the player over 1 second before control returns.
			focusCameraOnTarget(Game1.player.PositionV2(), 1f, goPlayer);
		}
		
		public void goPlayer()
		{
			Game1.player.Direction= 3;
			Game1.Gui.HideHud			= false;
			focusCam 				= false;
			Game1.player.HasMoved		= false;
			Game1.player.CamOffset		= Vector2.Zero;
			Game1.player.RemovePlayerControls 	= false;

			// Only the lab_openDoor path advances the objective. After the first-visit narration
			// it stays as it was.
			if(Game1.Globals.MainQuestObjective == Globaler.MainGameObjective.lab_openDoor)
			{
				Game1.Globals.MainQuestObjective = Globaler.MainGameObjective.lab_enterLabyrinth;
			}
		}

		public override void Update(GameTime gameTime)
		{
			// No objective check here: startScene picks the scene, and inited is set even when
			// neither branch plays.
			if(!inited && initRect.Contains((int) Game1.player.Position.X,  (int) Game1.player.Position.Z))
			{
				inited 	= true;
				startScene();
			}
			
			base.Update(gameTime);
		}
	}
}
