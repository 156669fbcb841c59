/*
 * Drives a platform that slides along one axis or around a rectangle set by travelDistance,
 * pausing WAIT_TIME milliseconds at each end or corner and carrying the player standing on it.
 * Init, and REInit when it respawns, places it at the chosen corner and picks a velocity from
 * IDNumber and startCorner. Update then grows it in, counts down the pause, and moves and turns
 * it. Platforms sharing a positive IDNum use the Ready flag to wait for each other before leaving
 * together, while OneWay platforms shrink away after one leg and respawn at their start. Motion
 * and timers halt while the camera controller runs, the player grapples or SongTimer is 1 or more.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
	public class MovingPlatform : LevelObject
	{
		/// <summary>
		/// X is the travel along X and Y the travel along Z; startPosition is the rectangle's near
		/// corner.
		/// </summary>
		public Point travelDistance = new Point(128,128);
		public Vector3 startPosition = Vector3.Zero;
		public float speed = 1;
		/// <summary>
		/// Position as placed, restored by REInit when a OneWay platform respawns.
		/// </summary>
		Vector3 actualStartPosition = Vector3.Zero;
		/// <summary>
		/// Pause length in milliseconds, scaled by TimeDelta, at each end or corner and after
		/// growing in.
		/// </summary>
		public int WAIT_TIME = 1000;
		/// <summary>
		/// Counts down the current pause; the platform moves only once it is 0 or less, and
		/// onCollision carries the player only below 1.
		/// </summary>
		public int waitTimer;
		/// <summary>
		/// Corner the platform begins at: 0 is startPosition, 1 is +X, 2 is +X and +Z, 3 is +Z.
		/// </summary>
		public int startCorner;
		/// <summary>
		/// Platforms with the same positive IDNum wait at each stop until all of them are Ready,
		/// then leave together.
		/// </summary>
		public int IDNum;
		/// <summary>
		/// True while this platform has finished its pause and waits for the rest of its IDNum
		/// group; Update skips all movement while it is set.
		/// </summary>
		public bool Ready;
		/// <summary>
		/// Position after the startCorner offset; a OneWay platform scales out only when its pause
		/// ends away from this point.
		/// </summary>
		Vector3 actualStartPosition2 = Vector3.Zero;
		public bool OneWay;
		/// <summary>
		/// Set when a OneWay platform should shrink; reaching Scale 0 then calls REInit.
		/// </summary>
		bool ScaleOut;

		public MovingPlatform (Vector3 position)
			: base()
		{
			Name = "MovingPlatform";
			Position = position;
			
			startPosition = position;

			// Init replaces this from IDNumber and startCorner.
			Velocity = new Vector3(1,0,0);
			Size = new Vector3(32,0,32);
			Zdepth = 40;
			TwoDimentional = true;
			Collidable = true;

			if (Game1.USE_TAOS) {
				TextureOffset = Game1.TextureOffsets[Name + ".png"];
			} else {
					this.Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
			}
		}

		public override void Init ()
		{
			if(OneWay)
			{
				Scale = 0;
				ScaleOut = false;
				// Starts the animation timer below zero so frames advance later: with WAIT_TIME
				// 3000 it starts at -2000, about 2080 ms before the first frame change.
				Timer = (WAIT_TIME * ( -1 )) + 1000;
				waitTimer = WAIT_TIME;
			}
			// Both base points are the placed position; the corner offset below moves only
			// Position, so startPosition stays the near corner used by the bounds checks in
			// Update.
			actualStartPosition = Position;
			startPosition = Position;
			if(startCorner == 1)
			{
				this.Position.X = startPosition.X + travelDistance.X;
			}
			else if(startCorner == 2)
			{	
				this.Position.X = startPosition.X + travelDistance.X;
				this.Position.Z = startPosition.Z + travelDistance.Y;
			}
			else if(startCorner == 3)
			{
				this.Position.Z = startPosition.Z + travelDistance.Y;
			}

			actualStartPosition2 = Position;

			// IDNumber picks the path and startCorner the heading toward the next corner: for
			// IDNumber 2 corners go 0,1,2,3 (clockwise on screen, Z drawn downward), for 3 they go
			// 0,3,2,1. Straight paths head to the far end from corner 0 and back from any other
			// corner.
			Velocity = Vector3.Zero;
			if(IDNumber == 0)
			{
				if(startCorner == 0)
				{
					Velocity.X = speed;
				}
				else
				{
					Velocity.X = -speed;
				}
			}
			else if(IDNumber == 1)
			{

				if(startCorner == 0)
				{
					Velocity.Z = speed;
				}
				else
				{
					Velocity.Z = -speed;
				}
			}
			else if(IDNumber == 2)
			{
				if(startCorner == 0)
				{
					Velocity.X = speed;
				}
				else if(startCorner == 1)
				{
					Velocity.Z = speed;

				}
				else if(startCorner == 2)
				{
					Velocity.X = -speed;
				}
				else
				{
					Velocity.Z = -speed;
				}
			}
			else if(IDNumber == 3)
			{
				if(startCorner == 0)
				{
					Velocity.Z = speed;
					
				}
				else if(startCorner == 1)
				{
					Velocity.X = -speed;
					
				}
				else if(startCorner == 2)
				{
					Velocity.Z = -speed;
					
				}
				else
				{
					Velocity.X = speed;
					
				}
			}

		
		}
		/// <summary>
		/// Respawn used by Update: like Init but restarts from the stored placed position and
		/// leaves waitTimer alone, since the growth step in Update refills it.
		/// </summary>
		public void REInit()
		{
			if(OneWay)
			{
				Scale = 0;
				ScaleOut = false;
				Timer = (WAIT_TIME * ( -1 )) + 1000;
			}
			startPosition = actualStartPosition;
			Position = actualStartPosition;

			if(startCorner == 1)
			{
				this.Position.X = startPosition.X + travelDistance.X;
			}
			else if(startCorner == 2)
			{	
				this.Position.X = startPosition.X + travelDistance.X;
				this.Position.Z = startPosition.Z + travelDistance.Y;
			}
			else if(startCorner == 3)
			{
				this.Position.Z = startPosition.Z + travelDistance.Y;
			}

			actualStartPosition2 = Position;

			Velocity = Vector3.Zero;
			if(IDNumber == 0)
			{
				if(startCorner == 0)
				{
					Velocity.X = speed;
				}
				else
				{
					Velocity.X = -speed;
				}
			}
			else if(IDNumber == 1)
			{
				
				if(startCorner == 0)
				{
					Velocity.Z = speed;
				}
				else
				{
					Velocity.Z = -speed;
				}
			}
			else if(IDNumber == 2)
			{
				if(startCorner == 0)
				{
					Velocity.X = speed;
				}
				else if(startCorner == 1)
				{
					Velocity.Z = speed;
					
				}
				else if(startCorner == 2)
				{
					Velocity.X = -speed;
				}
				else
				{
					Velocity.Z = -speed;
				}
			}
			else if(IDNumber == 3)
			{
				if(startCorner == 0)
				{
					Velocity.Z = speed;
					
				}
				else if(startCorner == 1)
				{
					Velocity.X = -speed;
					
				}
				else if(startCorner == 2)
				{
					Velocity.Z = -speed;
					
				}
				else
				{
					Velocity.X = speed;
					
				}
			}

			
		}
		/// <summary>
		/// Carries the player only on the z pass, once the platform is nearly full size and moving;
		/// the square is Size times 4 (32 gives 128), matching the drawn sprite, and the player
		/// moves by the same step Update applies.
		/// </summary>
		public override void onCollision (string xz, Player entity)
		{
			if(xz == "z" && this.Scale > 3)
			{

				Rectangle collision = new Rectangle((int)this.Position.X,(int)this.Position.Z,(int)this.Size.X * 4,(int)this.Size.Z * 4);
				if(collision.Contains((int)Game1.player.Position.X,(int)Game1.player.Position.Z) && waitTimer < 1
				   &&!Game1.CamController.Running)
					entity.Position += this.Velocity * Game1.TimeDelta;

			}
		}
		public override void Update (GameTime gameTime)
		{
			// Everything, including animation, freezes while the camera controller runs, the
			// player grapples or SongTimer is 1 or more.
			if(!Game1.CamController.Running && Game1.player.Grappling == 0
			   && Game1.player.SongTimer < 1)
			{
			this.Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
				// Advances through 12 frames, one about every 80 scaled milliseconds.
				if(this.Timer > 80)
				{
					this.Timer = 0;
					this.Frame++;
					if(this.Frame > 11)
					{
						this.Frame = 0;
					}
				}
				// Ready platforms skip this whole chain and stay still until their group releases
				// them.
				if(!Ready)
				{
					// Order matters: shrinking wins, then growing, then the pause, and only when
					// none apply does the platform move.
					if(ScaleOut)
					{
						if(Scale > 0)
						{
							Scale -= 0.1f;
						}
						else
						{
							REInit();
						}
					}
					else if(Scale < 4)
					{
						// Grows 0.1 per update, about 40 updates from 0 to 4, holding waitTimer
						// full so the pause starts after growth.
						Scale += 0.1f;
						waitTimer = WAIT_TIME;
					}
					else if(waitTimer > 0)
					{
						waitTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
						if(OneWay)
						{
							// A pause that ends at the start corner just lets the platform leave;
							// one ending anywhere else begins the shrink, with waitTimer 1 keeping
							// it still meanwhile.
							if(waitTimer < 1 && actualStartPosition2 != Position)
							{
								ScaleOut = true;
								waitTimer = 1;
							}
						}
						else 
						{
						// Platforms with IDNum 0 or less simply move on once the pause ends.
						if(IDNum > 0 && waitTimer < 1)
						{
							waitTimer  = 1;
							Ready = true;
							// This platform has just set its own Ready, so only the others can
							// make this false; the last member to arrive clears Ready and zeroes
							// waitTimer for every member, itself included.
							bool allReady = true;
							for(int isReady = 0; isReady < Game1.CurrentLevel.LevelObjects.Count;isReady++)
							{
								if(Game1.CurrentLevel.LevelObjects[isReady] is MovingPlatform)
								{
									if(((MovingPlatform)Game1.CurrentLevel.LevelObjects[isReady]).IDNum == IDNum
									   && !((MovingPlatform)Game1.CurrentLevel.LevelObjects[isReady]).Ready)
									{
											allReady = false;
									}
								}
							}
							if(allReady)
							{
								for(int isReady = 0; isReady < Game1.CurrentLevel.LevelObjects.Count;isReady++)
								{
									if(Game1.CurrentLevel.LevelObjects[isReady] is MovingPlatform)
									{
										if(((MovingPlatform)Game1.CurrentLevel.LevelObjects[isReady]).IDNum == IDNum)
									    {
												((MovingPlatform)Game1.CurrentLevel.LevelObjects[isReady]).Ready = false;
												((MovingPlatform)Game1.CurrentLevel.LevelObjects[isReady]).waitTimer = 0;
									    }
									}
								}
							}
						}
					}
				}
					else
					if(IDNumber == 0)
					{
						// Bounces between startPosition.X and that plus travelDistance.X, clamping
						// to the end and starting a new pause on each turn.
						Position.X += Velocity.X * Game1.TimeDelta;
						if(Position.X > startPosition.X + travelDistance.X)
						{
							Velocity *= -1;
							Position.X = startPosition.X + travelDistance.X;
							waitTimer = WAIT_TIME;
						} 
						if(Position.X < startPosition.X)
						{
							Velocity *= -1;
							Position.X = startPosition.X;
							waitTimer = WAIT_TIME;
						}

					}
					else if(IDNumber == 1)
					{
						Position.Z += Velocity.Z * Game1.TimeDelta;
						if(Position.Z > startPosition.Z + travelDistance.Y)
						{
							Velocity *= -1;
							Position.Z = startPosition.Z + travelDistance.Y;
							waitTimer = WAIT_TIME;
						} 
						if(Position.Z < startPosition.Z)
						{
							Velocity *= -1;
							Position.Z = startPosition.Z;
							waitTimer = WAIT_TIME;
						}
					}
					else if(IDNumber == 2)
					{
						// Z bounds are tested first and one turn is taken per update: at speed 2
						// from corner 0, passing max X turns (2,0,0) into (0,0,2), then passing
						// max Z turns that into (-2,0,0).
						Position += Velocity * Game1.TimeDelta;
						if(Position.Z > startPosition.Z + travelDistance.Y)
						{
							Velocity = new Vector3(Velocity.Z * -1,0,0);
							Position.Z = startPosition.Z + travelDistance.Y;
							waitTimer = WAIT_TIME;
						}
						else if(Position.Z < startPosition.Z )
						{
							Velocity = new Vector3(Velocity.Z * -1,0,0);
							Position.Z = startPosition.Z;
							waitTimer = WAIT_TIME;
						}
						else if(Position.X > startPosition.X + travelDistance.X)
						{
							Velocity = new Vector3(0,0,Velocity.X);
							Position.X = startPosition.X + travelDistance.X;
							waitTimer = WAIT_TIME;
						}
						else if(Position.X < startPosition.X)
						{
							Velocity = new Vector3(0,0,Velocity.X);
							Position.X = startPosition.X;
							waitTimer = WAIT_TIME;
						}
					}
					else if(IDNumber == 3)
					{
						// Same turning in the opposite order: from corner 0, velocity (0,0,2)
						// becomes (2,0,0) past max Z, then (0,0,-2) past max X.
						Position += Velocity * Game1.TimeDelta;
						if(Position.Z > startPosition.Z + travelDistance.Y)
						{
							Velocity = new Vector3(Velocity.Z,0,0);
							Position.Z = startPosition.Z + travelDistance.Y;
							waitTimer = WAIT_TIME;
						}
						else if(Position.Z < startPosition.Z )
						{
							Velocity = new Vector3(Velocity.Z,0,0);
							Position.Z = startPosition.Z;
							waitTimer = WAIT_TIME;
						}
						else if(Position.X > startPosition.X + travelDistance.X)
						{
							Velocity = new Vector3(0,0,Velocity.X *-1);
							Position.X = startPosition.X + travelDistance.X;
							waitTimer = WAIT_TIME;
						}
						else if(Position.X < startPosition.X)
						{
							Velocity = new Vector3(0,0,Velocity.X * -1);
							Position.X = startPosition.X;
							waitTimer = WAIT_TIME;
						}
					}
				}
			}
		}

		/// <summary>
		/// Position is the top-left of a 128-unit square and the 32-pixel sprite is drawn at Scale
		/// around its centre, hence the +64; Z is drawn as screen Y.
		/// </summary>
		public override void Draw (SpriteBatch spriteBatch)
		{
			spriteBatch.Draw(Sprite, new Vector2((int)Position.X +64,(int)Position.Z + 64),new Rectangle(TextureOffset.X + (Frame * 32),TextureOffset.Y + (Row * 32),32,32),Color.White,0,new Vector2(16,16),Scale,SpriteEffects.None,(8 + Zdepth));
			if(Scale < 4)
			{
				// Black overlay fades as the platform grows: Scale 2 gives alpha 0.5, Scale 4
				// none.
				float alpha = (4 - Scale) / 4;
				spriteBatch.Draw(Sprite, new Vector2((int)Position.X +64,(int)Position.Z + 64),new Rectangle(TextureOffset.X + (Frame * 32),TextureOffset.Y + (Row * 32),32,32),Color.Black * alpha,0,new Vector2(16,16),Scale,SpriteEffects.None,(8+Zdepth));
			}
			// Shows the travel area; source sizes are divided by 4 because it is drawn at scale 4,
			// so travel 128 plus Size 32 covers 256 units.
			if(Game1.objectEditor.debugging)
			{
				if(IDNumber == 0)
					spriteBatch.Draw(Game1.square,new Vector2((int)startPosition.X,(int)startPosition.Z),new Rectangle(0,0,(travelDistance.X / 4)+(int)Size.X,(int)Size.Z),Color.Pink * 0.5f,0,Vector2.Zero,4,SpriteEffects.None,5000);
				else if(IDNumber == 1)
					spriteBatch.Draw(Game1.square,new Vector2((int)startPosition.X,(int)startPosition.Z),new Rectangle(0,0,(int)Size.Z,(travelDistance.Y / 4)+(int)Size.Z),Color.Pink * 0.5f,0,Vector2.Zero,4,SpriteEffects.None,5000);
				else
				spriteBatch.Draw(Game1.square,new Vector2((int)startPosition.X,(int)startPosition.Z),new Rectangle(0,0,(travelDistance.X / 4) +(int)Size.X,(travelDistance.Y / 4) + (int)Size.Z),Color.Pink * 0.5f,0,Vector2.Zero,4,SpriteEffects.None,5000);
			}
		}
		/// <summary>
		/// Placement preview at a screen position: first frame only, scale 4 with a top-left
		/// origin, and a depth taken from the camera centre and mouse Y.
		/// </summary>
		public override void Draw(SpriteBatch spriteBatch, Vector2 position)
		{
			float layer = ( (int) Game1.Camera.Center.Y - 360 + Input.MousePosition.Y);
			if( Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.LeftAlt) 
			   || Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.RightAlt))
			{
				layer /= 64;
				layer *= 64;
			}
			layer /= 4;
			layer *= 4;
			spriteBatch.Draw(Sprite,new Vector2((int)position.X,(int)position.Y),new Rectangle(TextureOffset.X,TextureOffset.Y,32,32),Color.White,0,new Vector2(0,0),4,SpriteEffects.None,layer);

		}
	}
}
