/*
 * Runs a tent sword game. Init places four dummy base tiles and StartGame arms a round. Update
 * then spawns five Dummy targets, one every 3500 scaled milliseconds at one of four spots, ends
 * the round and picks dialog 11 or 12 by Total_Destoryed. A 38-second countdown, TimerTimer, runs
 * alongside and is formatted into TimerString.
 */
#region

using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

#endregion

namespace BlossomTales2 {
    public class CS_Tent_Sword : CutScene {
		#region Constructors
		
		public CS_Tent_Sword() {
            this.Init();
		}

        public override void Init() {
			AnimTile animObj = AnimationsTypes.ReturnTile("HouseDecor/dummyBase-14x8x1");
			animObj.position = new Vector2(260, 212);
			animObj.zDepth = 3 + Game1.RandomFloat(1,999,1000);
			Game1.CurrentLevel.Animations.Add(animObj);
			
			animObj = AnimationsTypes.ReturnTile("HouseDecor/dummyBase-14x8x1");
			animObj.position = new Vector2(260, 404);
			animObj.zDepth = 3 + Game1.RandomFloat(1,999,1000);
			Game1.CurrentLevel.Animations.Add(animObj);
				
			animObj = AnimationsTypes.ReturnTile("HouseDecor/dummyBase-14x8x1");
			animObj.position = new Vector2(644, 212);
			animObj.zDepth = 3 + Game1.RandomFloat(1,999,1000);
			Game1.CurrentLevel.Animations.Add(animObj);
			
			animObj = AnimationsTypes.ReturnTile("HouseDecor/dummyBase-14x8x1");
			animObj.position = new Vector2(644, 404);
			animObj.zDepth = 3 + Game1.RandomFloat(1,999,1000);
			Game1.CurrentLevel.Animations.Add(animObj);
        }
        #endregion
		
		#region CS_Tent_Extra Updates
		int dummyTimer = 0;
		int dummySpot = 0;
		int prevDummySpot = 0;
		int prevDummySpotB = 0;
		int GameTimer = 0;
		
		public int Total_Destoryed = 0;
		public int TimerTimer = 0;
		
		private String TimerString = "00000";
		
		public void StartGame() {
			this.GameTimer = 0;
			this.dummyTimer = 2000;
			this.Total_Destoryed = 0;
			// TimerTimer counts down in raw elapsed milliseconds, unlike dummyTimer, which is
			// scaled by TimeDelta.
			this.TimerTimer = 38000;
			foreach(LevelObject obj in Game1.CurrentLevel.LevelObjects) {
				if (obj is NPC_2) {
					((NPC_2)obj).disablePlayerInteraction = 999999;
				}
				if (obj is Dummy) {
					((Dummy)obj).Die();
				}
			}
		}
		
        public override void Update(GameTime gameTime) {
			if (this.dummyTimer > 0) {
				this.dummyTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
				if (this.dummyTimer > 3500) {
					this.dummyTimer = 1;
					this.GameTimer++;
					if (this.GameTimer < 6) {
						// The new spot must differ from the last two, so with four spots each
						// spawn picks from the two left; all three start at 0, so the first is 1,
						// 2 or 3.
						while (this.dummySpot == prevDummySpot || this.dummySpot == prevDummySpotB) {
							this.dummySpot = Game1.RandomNumber.Next(4);
						}
						this.prevDummySpotB = this.prevDummySpot;
						this.prevDummySpot = this.dummySpot;
						
						// Spots 0 to 3 map to (288, 224), (288, 416), (672, 224) and (672, 416) in
						// X and Z, each 28 and 12 past a base tile.
						Vector3 spot = new Vector3(288, 600, 224);
						if(this.dummySpot == 1) { spot = new Vector3(288, 600, 416); }
						if(this.dummySpot == 2) { spot = new Vector3(672, 600, 224); }
						if(this.dummySpot == 3) { spot = new Vector3(672, 600, 416); }
						
						Game1.CurrentLevel.LevelObjects.Add(new Dummy(spot));
					}
				}
				if (this.GameTimer > 5) {
					
					bool stillMoving = true;
					for(int i=0;i<Game1.CurrentLevel.LevelObjects.Count;i++) {
						if (Game1.CurrentLevel.LevelObjects[i] is Dummy) {
							if (Game1.CurrentLevel.LevelObjects[i].Row == 0 || Game1.CurrentLevel.LevelObjects[i].Alpha > 2) {
								stillMoving = false;
							}
						}
					}
					// Ends on the sixth tick once no Dummy has Row 0 or Alpha above 2, or on the
					// eighth regardless; the countdown is zeroed either way.
					if (stillMoving || this.GameTimer > 7) {
						this.GameTimer = 0;
						this.dummyTimer = 0;
						
						foreach(LevelObject obj in Game1.CurrentLevel.LevelObjects) {
							if (obj is NPC_2) {
								((NPC_2)obj).disablePlayerInteraction = 0;
							}
						}
						if (this.Total_Destoryed >= 5) {
							DialogLibrary.RunLine(11);
							this.TimerTimer = 0;
						} else {
							DialogLibrary.RunLine(12);
							this.TimerTimer = 0;
						}
					}
				}
			}
			// A frame's Milliseconds is under 1000, so the countdown stops between -999 and 0, and
			// the integer division below then gives 0.
			if (this.TimerTimer > 0) { this.TimerTimer -= gameTime.ElapsedGameTime.Milliseconds; }
			
			// Whole seconds are padded to two digits: 38000 gives 0:38 and 7400 gives 0:07.
			this.TimerString = (this.TimerTimer/1000).ToString();
			if (this.TimerString.Length < 2) {
				this.TimerString = "0:0" + this.TimerString.ToString();
			} else {
				this.TimerString = "0:" + this.TimerString.ToString();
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
