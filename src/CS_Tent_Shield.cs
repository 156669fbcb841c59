/*
 * Stages a carnival tent shield game. While chrysCoinState is 0, Init plays a short scene in which
 * Chrys thanks a worker for a coin and runs off, ending with chrysCoinState set to 1. StartGame
 * arms a round that Update drives: every 4000 scaled milliseconds a DummyArcher appears on the
 * side opposite the previous one, five in all. When the round ends the NPCs become usable again
 * and one of two dialog entries runs, chosen by Total_Blocked.
 */
#region

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

#endregion

namespace BlossomTales2 {
	public class CS_Tent_Shield : CutScene {
		#region Constructors
		
		public CS_Tent_Shield() {
            this.Init();
		}

        public override void Init() {
            if (Game1.Globals.chrysCoinState == 0) {
				chrys = new Puppet("chrys", new Vector3(480.0f, 0.0f, 264.0f));
				chrys.showShadow = 1;
				chrys.play("idleDown");
				this.puppets.Add(chrys);
				this.puppetList.Add(chrys);
				startChrys();
			}
			
			// Six bases are added, at X 772 and 132 and Y 256, 320 and 384.
			AnimTile animObj = AnimationsTypes.ReturnTile("HouseDecor/dummyBase-14x8x1");
			animObj.position = new Vector2(772, 256);
			animObj.zDepth = 3 + Game1.RandomFloat(1,999,1000);
			Game1.CurrentLevel.Animations.Add(animObj);
			
			animObj = AnimationsTypes.ReturnTile("HouseDecor/dummyBase-14x8x1");
			animObj.position = new Vector2(772, 320);
			animObj.zDepth = 3 + Game1.RandomFloat(1,999,1000);
			Game1.CurrentLevel.Animations.Add(animObj);
			
			animObj = AnimationsTypes.ReturnTile("HouseDecor/dummyBase-14x8x1");
			animObj.position = new Vector2(772, 384);
			animObj.zDepth = 3 + Game1.RandomFloat(1,999,1000);
			Game1.CurrentLevel.Animations.Add(animObj);
				
			animObj = AnimationsTypes.ReturnTile("HouseDecor/dummyBase-14x8x1");
			animObj.position = new Vector2(132, 256);
			animObj.zDepth = 3 + Game1.RandomFloat(1,999,1000);
			Game1.CurrentLevel.Animations.Add(animObj);
			
			animObj = AnimationsTypes.ReturnTile("HouseDecor/dummyBase-14x8x1");
			animObj.position = new Vector2(132, 320);
			animObj.zDepth = 3 + Game1.RandomFloat(1,999,1000);
			Game1.CurrentLevel.Animations.Add(animObj);
			
			animObj = AnimationsTypes.ReturnTile("HouseDecor/dummyBase-14x8x1");
			animObj.position = new Vector2(132, 384);
			animObj.zDepth = 3 + Game1.RandomFloat(1,999,1000);
			Game1.CurrentLevel.Animations.Add(animObj);
        }
        #endregion
		
		#region Class Variables
		Puppet chrys;
		#endregion
		
		public void startChrys() {
			// The player walks 100 units up in Z from the current spot, and speakCarny runs on
			// arrival through completion.
			Vector3 startPos2 = Game1.player.Position;
			
			chrys.play("idleUp");
			
			Game1.player.MoveToPosition(startPos2 + new Vector3(0.0f, 0.0f, -100.0f), 1);
			Game1.player.completion = this.speakCarny;
			Game1.player.RemovePlayerControls = true;
			Game1.Gui.HideHud = true;
		}
		
		public void speakCarny() {
			Game1.Dialoger.AddLine("Carnival Worker: Congrats on winning your <E>Minotaur <E>Coin!", this.jumpChrys);

		}
		
		public void jumpChrys() {
			chrys.jump(32, 0.3f, true, false, false);
			Game1.Dialoger.AddLine("Chrys: Thank you!", this.turnAround);

		}
		
		public void turnAround() {
			chrys.play("idleDown");
			Game1.Dialoger.AddLine("Chrys: Hey sis! Did you see that? I got a <E>Minotaur <E>Coin!", "", null, "");
			Game1.Dialoger.AddLine("Chrys: Hah hah! See ya!", this.runOut);
		}
		
		public void runOut() {
			chrys.play("runDown");
			// Chrys runs to Z 552 over 1.25. At 0.5 (1.25 / 2.5) the player is knocked back, and
			// the fade to Alpha 0 starts at 1.0 and fills the final 0.25 before goPlayer runs.
			float time = 1.25f;
			tweener.Tween(chrys, new { myZ = 552 }, time, 0.0f);
			tweener.Timer(time/2.5f, 0.0f).OnComplete(() => {
				Game1.playSoundCue("land");
				Game1.player.DamageVelocity.X = -6;
				Game1.player.Velocity.Y = 4;
				Game1.player.Direction = 2;
			});
			tweener.Tween(chrys, new { Alpha = 0 }, 0.25f, time - 0.25f).OnComplete(this.goPlayer);
		}
		
		public void goPlayer() {
			Game1.Globals.chrysCoinState = 1;
			
			focusCam = false;
			Game1.player.RemovePlayerControls = false;
			Game1.Gui.HideHud = false;
			Game1.player.HasMoved = false;
			Game1.player.CamOffset = Vector2.Zero;
		}
        
		
		#region CS_Tent_Shield Updates
		int dummyTimer = 0;
		int dummySpot = 0;
		int prevDummySpot = 0;
		int PlayTimer = 0;
		
		public int Total_Blocked = 0;
		
		public void StartGame() {
			this.PlayTimer = 0;
			// A positive dummyTimer marks the round as running; starting at 2000 against the 4000
			// limit brings the first archer after about half the usual gap.
			this.dummyTimer = 2000;
			this.Total_Blocked = 0;
			foreach(LevelObject obj in Game1.CurrentLevel.LevelObjects) {
				if (obj is NPC_2) {
					((NPC_2)obj).disablePlayerInteraction = 999999;
				} else if (obj is DummyArcher) {
					((DummyArcher)obj).Die();
				}
			}
		}
		
        public override void Update(GameTime gameTime) {
			if (this.dummyTimer > 0) {
				this.dummyTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
				if (this.dummyTimer > 4000) {
					// Resetting to 1 rather than 0 keeps the round running.
					this.dummyTimer = 1;
					this.PlayTimer++;
					if (this.PlayTimer < 6) {
						// Next(2) yields only 0 or 1, so each archer spawns opposite the last:
						// spot 1 at X 800 facing 4, spot 0 at X 160 facing 2.
						while (this.dummySpot == prevDummySpot) {
							this.dummySpot = Game1.RandomNumber.Next(2);
						}
						this.prevDummySpot = this.dummySpot;
						
						// Z is 264, 328 or 392, since Next(4, 7) returns 4, 5 or 6.
						Vector3 spot = new Vector3(800, 600, Game1.RandomNumber.Next(4, 7)*64+8);
						int dir = 4;
						if (this.dummySpot == 0) {
							spot = new Vector3(160, 600, Game1.RandomNumber.Next(4, 7)*64+8);
							dir = 2;
						}
						
						Game1.CurrentLevel.LevelObjects.Add(new DummyArcher(spot, dir));
					}
				}
				// From the sixth tick the round ends once no archer has Row 0 or Alpha above 2, or
				// on the eighth tick regardless.
				if (this.PlayTimer > 5) {
					
					bool stillMoving = true;
					for(int i=0;i<Game1.CurrentLevel.LevelObjects.Count;i++) {
						if (Game1.CurrentLevel.LevelObjects[i] is DummyArcher) {
							if (Game1.CurrentLevel.LevelObjects[i].Row == 0 || Game1.CurrentLevel.LevelObjects[i].Alpha > 2) {
								stillMoving = false;
							}
						}
					}
					if (stillMoving || this.PlayTimer > 7) {
						this.PlayTimer = 0;
						this.dummyTimer = 0;
						
						foreach(LevelObject obj in Game1.CurrentLevel.LevelObjects) {
							if (obj is NPC_2) {
								((NPC_2)obj).disablePlayerInteraction = 0;
							}
						}
						// RunLine(16) needs Total_Blocked above 4, that is at least five against
						// five archers.
						if (this.Total_Blocked > 4) {
							DialogLibrary.RunLine(16);
						} else {
							DialogLibrary.RunLine(17);
						}
					}
				}
			}
			
            base.Update(gameTime);
        }

		/// <summary>
		/// Overlay draw.
		/// </summary>
		public override void OverlayDraw(SpriteBatch spriteBatch) {
		}
        #endregion
	}
}
