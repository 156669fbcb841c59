/*
 * Scripts an intro cutscene as a chain of callbacks. Init places four puppets, hides the player
 * and HUD, fades in, and schedules the opening shout. After that, each dialogue line, timer or
 * animation completion names the next method to run, until endCutScene sets the quest objective
 * and requests a fade into another level. Timed steps run on the inherited tweener. Update replays
 * a short burst of one sound cue and then defers to the base class.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
	public class CS_Intro : CutScene
	{	
		private Puppet grandpa;
		private Puppet lily;
		private Puppet chrys;
		private Puppet marshmallow;
		/// <summary>
		/// blank8Count is how many extra replays of the shout cue are still owed, and blank8Timer
		/// holds the milliseconds gathered toward the next one. Both are consumed in Update.
		/// </summary>
		private int blank8Timer;
		private int blank8Count;
		
		/// <summary>
		/// This is advanced every frame in Update by elapsed seconds.
		/// </summary>
		Tweener sitTweener = new Tweener();
		
		public CS_Intro()
		:base()
		{
			// The constructor runs Init itself, so all staging happens when the object is built.
			Init();
		}
		public override void Init ()
		{
			grandpa = new Puppet("grandpa", new Vector3(796, 0, 332));
			// Lily and Chrys start at the same point with negative X. runOnKids later tweens each
			// to a different X.
			lily = new Puppet("lily", new Vector3(-36, 0, 396));
			chrys = new Puppet("chrys", new Vector3(-36, 0, 396));
			marshmallow = new Puppet("marshmallow", new Vector3(712, 0, 240));
			marshmallow.play("hide");
			lily.showShadow = 1; chrys.showShadow = 1;
			lily.play("idleDown"); chrys.play("idleDown");
			grandpa.play("sleeping");
			
			puppets.Add(grandpa); puppets.Add(lily); puppets.Add(chrys); puppets.Add(marshmallow);
			puppetList.Add(chrys); puppetList.Add(lily); puppetList.Add(grandpa); puppetList.Add(marshmallow);
			targetPuppet = marshmallow;
			
			Game1.player.StopUpdating = true; Game1.player.StopDrawing = true;
			Game1.Gui.HideHud = true; Game1.Gui.HudOpacity = 0;
			
			// The screen starts covered in black, and the first timer below begins the fade-in.
			Game1.fadeController.flashScreen(Color.Black, null, 1, 1, 0, false, 1);
			
			// Timeline: 1 s after Init the fade-in and two sounds start. 6 s after that (7 s in
			// total) the shout fires. Setting blank8Count to 3 makes Update replay the cue three
			// more times, so it is heard four times.
			tweener.Timer(1, 0).OnComplete(delegate{
				Game1.fadeController.flashScreen(Color.Black, null, 1, 0, 3, false);
				Game1.SControl.playSounds(new List<string>{"blank000", "blank001"}, new List<int>{2000, 2000}, true);
				tweener.Timer(6, 0).OnComplete(delegate{
					blank8Count = 3;
					Game1.playSoundCue("blank008");
					Game1.Camera.Shake(12, 0.985f);
					Game1.Dialoger.AddLine("Chrys: GRAAAAANDDDPAAAAAA!", wakeGrandpa);
				});
			});
			
			// Six clouds get random positions with overlapping X bands. Random.Next excludes its
			// upper bound, so for example Z falls in 60 to 129.
			Game1.CurrentLevel.LevelObjects.Add(new IntroCloud(new Vector3(Game1.RandomNumber.Next(0, 300), 0, Game1.RandomNumber.Next(60, 130))));
			Game1.CurrentLevel.LevelObjects.Add(new IntroCloud(new Vector3(Game1.RandomNumber.Next(300, 600), 0, Game1.RandomNumber.Next(60, 130))));
			Game1.CurrentLevel.LevelObjects.Add(new IntroCloud(new Vector3(Game1.RandomNumber.Next(600, 1000), 0, Game1.RandomNumber.Next(60, 130))));
			Game1.CurrentLevel.LevelObjects.Add(new IntroCloud(new Vector3(Game1.RandomNumber.Next(900, 1300), 0, Game1.RandomNumber.Next(60, 130))));
			Game1.CurrentLevel.LevelObjects.Add(new IntroCloud(new Vector3(Game1.RandomNumber.Next(400, 800), 0, Game1.RandomNumber.Next(60, 130))));
			Game1.CurrentLevel.LevelObjects.Add(new IntroCloud(new Vector3(Game1.RandomNumber.Next(0, 1300), 0, Game1.RandomNumber.Next(60, 130))));
			

			base.Init ();
		}
		
		/// <summary>
		/// This is a 0.2 s timer set to repeat, and it plays the step cue as each cycle begins. It
		/// is started in runOnKids and chrysRunToSit, and both later call CancelAndComplete on the
		/// same tweener when the runners arrive.
		/// </summary>
		public void playPitterPatter()
		{
			tweener.Timer(0.2f, 0).OnBegin(delegate{
				Game1.playSoundCue("blank130");
			}).Repeat();
		}
		
		/// <summary>
		/// Grandpa wakes after 0.8 s, and 0.17 s later the pet hops from (712, 240) to (644, 264)
		/// over 0.5 s. When that tween ends, the pet hides behind a smoke puff. Separately, 1.8 s
		/// after the wake, grandpaBlink runs.
		/// </summary>
		public void wakeGrandpa()
		{
			tweener.Timer(0.8f, 0).OnComplete(delegate {
				grandpa.play("wakeUp", "stickAway", "eyebrowRaise");
				tweener.Timer(0.17f, 0).OnComplete(delegate {
					Game1.playSoundCue("hop_11");
					marshmallow.play("idle");
					marshmallow.Zdepth = 73;
					marshmallow.jump(40, 0.5f, false, false, false);
					tweener.Tween(marshmallow, new { myX = 644, myZ = 264 }, 0.5f, 0).OnComplete(delegate {
						marshmallow.play("hide");
						grandpa.play("eyebrowRaise");
						Game1.playSoundCue("blank106");
						
						P_RexSmoke smoke = new P_RexSmoke(marshmallow.getPosition(), new Vector3(0, 0, 0));
						// The puff's depth is raised by 73, the same offset given to the pet's
						// Zdepth, so it draws at the pet's layer.
						smoke.Zdepth += 73;
						Game1.Particles.Add(smoke);
					});
				});
				Game1.playSoundCue("blank004");
				tweener.Timer(1.8f, 0).OnComplete(delegate {
					grandpaBlink();
				});
			});
		}
		public void grandpaBlink()
		{
			grandpa.play("blink");
			// Storing runOnKids as Grandpa's completion chains the next step to this puppet
			// instead of to a timer or a dialogue line.
			grandpa.completion = runOnKids;
			Game1.SControl.playSounds(new List<string>{"blank005", "blank005"}, new List<int>{200, 200}, false);	
		}
		/// <summary>
		/// Lily's run lasts 3 s. Chrys starts 1 s later and runs for 2.5 s, so he arrives at 3.5 s,
		/// after Lily's tween has ended. His arrival callback is the only path on to hopOnLog.
		/// </summary>
		public void runOnKids()
		{
			playPitterPatter();
			
			grandpa.play("idle3");
			lily.play("runRight");
			tweener.Tween(lily, new { myX = 668 }, 3, 0).OnComplete(delegate {
				lily.play("idleDown");
			});
			
			tweener.Timer(1, 0).OnComplete(delegate {
				chrys.play("runRight");
				tweener.Tween(chrys, new { myX = 388, myZ = 396 }, 2.5f, 0).OnComplete(delegate {
					chrys.play("idleDown");
					// This is called before hopOnLog schedules its own timers on the same tweener.
					tweener.CancelAndComplete();
					hopOnLog();
				});
			});
		}
		public void hopOnLog()
		{
			tweener.Timer(0.5f, 0).OnComplete(delegate {
				chrys.play("jump");
				// The jump length of 0.6 s matches the position tween below, so Chrys lands as he
				// reaches the log.
				chrys.jump(48, 0.6f, true, false, false);
				Game1.playSoundCue("blank012");
				
				tweener.Tween(chrys, new { myX = 448, myZ = 328 }, 0.6f, 0).OnComplete(delegate {
					Game1.playSoundCue("blank013");
					
					chrys.play("stickOut");
					tweener.CancelAndComplete();
					
					lily.play("idleLeft");
					Game1.makeLandDust(chrys.getPosition(), 1);
					
					Game1.Dialoger.AddLine("Chrys: Grandpa! <B>Lily broke my sword...ON PURPOSE!", lilyTurnToChrys);
				});
			});
		}
		/// <summary>
		/// These two helpers set opposite poses, so whoever speaks acts and the other holds still.
		/// </summary>
		public void chrysSpeak()
		{
			chrys.play("stickOut"); lily.play("idleDown");
		}
		public void lilySpeak()
		{
			chrys.play("stickIdle"); lily.play("footStomp");
		}
		public void lilyTurnToChrys()
		{
			lilySpeak();
			Game1.SControl.playSounds(new List<string> {"blank008", "blank008"}, new List<int>{220, 220}, false);
			Game1.Dialoger.AddLine("Lily: It's just a dumb stick! And it was an accident!", chrysYell);
		}
		public void chrysYell()
		{
			chrysSpeak();
			Game1.Dialoger.AddLine("Chrys: You didn't even ask if you could borrow it. You were jelly!", lilyRetort);
		}
		public void lilyRetort()
		{
			lilySpeak();
			Game1.Dialoger.AddLine("Lily: Nuh-uh! You just didn't want to share! You're selfish!", grandpaBlink1);
		}
		public void grandpaBlink1()
		{
			grandpa.play("blink");
			grandpa.completion = grandpaCutIn;
			Game1.SControl.playSounds(new List<string>{"blank005", "blank005"}, new List<int>{200, 200}, false);
		}
		/// <summary>
		/// Only the second line carries a callback, so lowerPoint is tied to the later line.
		/// </summary>
		public void grandpaCutIn()
		{
			lily.play("idleRight"); chrys.play("idleRight");
			grandpa.play("point");
			Game1.Dialoger.AddLine("Grandpa: Settle down, children. Don't you know? Having a sibling is a special thing.");
			Game1.Dialoger.AddLine("Grandpa: You must learn to share and be nice to one another.", lowerPoint);
		}
		public void lowerPoint()
		{
			grandpa.play("pointLower");
			grandpa.completion = stacheTwitch;
		}
		
		public void stacheTwitch()
		{
			grandpa.play("twitchMustache");
			Game1.Dialoger.AddLine("Grandpa: You know, I have the perfect story for a night like this.");
			Game1.Dialoger.AddLine("Grandpa: But if you two can't behave, we can go to sleep instead...", chrysNooo);
		}
		public void chrysNooo()
		{
			grandpa.play("idle3"); chrys.play("stickOut");
			Game1.playSoundCue("blank008");
			
			Game1.Dialoger.AddLine("Chrys: Nooo! We'll be good!", lilyNooo);
		}
		public void lilyNooo()
		{
			Game1.Dialoger.AddLine("Lily: Yeah, we promise!", grandpaLaugh);
			lily.play("footStomp");
		}
		public void grandpaLaugh()
		{
			grandpa.play("laugh"); lily.play("idleDown"); chrys.play("idleDown");
			Game1.SControl.playSounds(new List<string>{"blank009", "blank009"}, new List<int>{300, 300}, false);
			
			Game1.Dialoger.AddLine("Grandpa: Oh ho ho!", gatherRound);
		}
		public void gatherRound()
		{
			grandpa.play("idle3");
			Game1.Dialoger.AddLine("Grandpa: Come and gather round.", kidsSit);
		}
		public void kidsSit()
		{
			chrys.play("jump");
			chrys.jump(40, 0.4f, true, false, false);
			tweener.Tween(chrys, new {myX = 524, myZ = 384}, 0.25f, 0).OnComplete(delegate {
				Game1.playSoundCue("blank013");
				
				chrys.play("idleDown");
				chrysRunToSit();
			});
		}
		public void chrysRunToSit()
		{
			chrys.play("runRight"); lily.play("runRight");
			playPitterPatter();
			tweener.Tween(lily, new {myX = 716, myZ = 376}, 0.5f);
			tweener.Tween(chrys, new {myX = 632, myZ = 396}, 0.5f, 0).OnComplete(delegate {
				tweener.CancelAndComplete();
				Game1.playSoundCue("blank013");
				
				// Each sitter's dust is timed 0.3 s after its jump starts, matching the jump
				// length. Chrys sits 0.25 s after Lily.
				lily.jump(32, 0.3f, true, false, false); lily.play("sit");
				tweener.Timer(0.3f, 0).OnComplete(delegate {
					Game1.makeLandDust(lily.getPosition(), 1);
				});
				
				tweener.Timer(0.25f, 0).OnComplete(delegate {
					chrys.play("sit");
					chrys.jump(32, 0.3f, true, false, false);
					tweener.Timer(0.3f, 0).OnComplete(delegate {
						Game1.makeLandDust(chrys.getPosition(), 1);
					});
					Game1.playSoundCue("blank013");
					// The last line is queued as Chrys's jump begins, without waiting for him to
					// land.
					lastLine();
				});
			});
		}
		public void lastLine()
		{
			Game1.Dialoger.AddLine("Grandpa: This tale is about a mischievous <A>Minotaur <A>King and his young prince...", soundsCool);
		}
		public void soundsCool()
		{
			lily.bounce(4.2f, 0.2f, 1);
			Game1.Dialoger.AddLine("Lily: Sounds cool! Am I in the story again, Grandpa?", hoho);
		}
		public void hoho()
		{
			grandpa.bounce(4.2f, 0.2f, 1);
			Game1.Dialoger.AddLine("Grandpa: Oh ho ho! You are, and guess what? <D>Chrys as well!", boutTime);
		}
		public void boutTime()
		{
			chrys.bounce(4.2f, 0.2f, 1);
            Game1.Dialoger.AddLine("Chrys: About time!", fadeOut);
		}
		public void fadeOut()
		{
			tweener.Timer(1.5f, 0).OnComplete(delegate{endCutScene();});
		}
		
		/// <summary>
		/// This sets the objective first, then the flags that request a fade to black into the
		/// named level.
		/// </summary>
		public void endCutScene()
		{
			Game1.Globals.MainQuestObjective = Globaler.MainGameObjective.intro_wakeUpLily;
			Game1.FadeOut = true; Game1.TransitionType = Game1.Transitions.FadeBlack; Game1.FadeNewLevelName = "blossom-lilyHouse.tmx";
		}
		
		public override void Update (GameTime gameTime)
		{	
			sitTweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
			
			// Milliseconds is only the millisecond part of the frame's TimeSpan. At 16 ms frames,
			// the timer passes 220 after 14 frames (224 ms). Resetting to 0 drops the 4 ms
			// overshoot, so the replays come about every 224 ms.
			if(blank8Count > 0)
			{
				blank8Timer += gameTime.ElapsedGameTime.Milliseconds;
				if(blank8Timer > 220)
				{
					blank8Timer = 0; blank8Count --;
					Game1.playSoundCue("blank008");
				}
			}
			base.Update (gameTime);
		}
	}
}
