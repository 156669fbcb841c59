/*
 * A sword-hit switch that toggles RaisingWall and DoorGate objects sharing its IDNumber, or
 * focuses the camera on a matching CameraOverrideObject instead. Row is its state: 3 idle off, 0
 * switching on or active, 2 idle on, 1 switching off. A hit either starts a timed window
 * (HasTimer) or flips Velocity.Z, and Update walks Row and Frame through the animations and ends
 * the window. Group switches act only when the whole group with that IDNumber is pressed.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Steamworks;

namespace BlossomTales2
{
	public class SwitchArrow : LevelObject
	{
		/// <summary>
		/// Milliseconds left in the current timed window, counted down in Update; in toggle mode a
		/// hit is accepted only once it is below 1.
		/// </summary>
		private int waitTimer;

		public int WaitTime = 5000;

		public bool HasTimer;

		/// <summary>
		/// SwordSwipeNumberObj of the last swing handled, so repeated calls during the same swing
		/// count once.
		/// </summary>
		private int swordSwipe = -1;

		/// <summary>
		/// Quarter turns: Draw multiplies it by pi/2 and lifts the sideways orientations 1 and 3 by
		/// 16 pixels.
		/// </summary>
		public float rotation;

		public bool isGroup;

		public SwitchArrow(Vector3 position)
		{
			Name = "SwitchArrow";
			Position = position;
			Size = new Vector3(14f, 16f, 14f);
			Collidable = true;
			Breakable = false;
			Velocity = new Vector3(0f, 0f, 0f);
			FrameSize = new Point(32, 32);
			Center = new Vector2(16f, 19f);
			Row = 3;
			if (Game1.USE_TAOS)
			{
				TextureOffset = Game1.TextureOffsets[Name + ".png"];
				return;
			}
			Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
		}

		public override void Init()
		{
			// In toggle mode Velocity.Z is the on flag, so a switch placed with a nonzero Z starts
			// in idle-on Row 2.
			if (Velocity.Z == 0f)
			{
				Row = 3;
				return;
			}
			Row = 2;
		}

		public override void onCollision(string xz, Player entity)
		{
		}

		public override void WeaponCollision(int damage, LevelObject.WeaponTypes damageType)
		{
			if (swordSwipe != Game1.player.SwordSwipeNumberObj)
			{
				swordSwipe = Game1.player.SwordSwipeNumberObj;
				bounce(5f, 0.15f, 1);
				LightOrb lightOrb = new LightOrb(Position);
				if (Row == 3)
				{
					Game1.playSoundCue("pressurePlate");
					Game1.playSoundCue("blank027");
					Game1.fadeController.flashScreen_Lights(Color.White, null, 0f, 0.2f, 0.1f, true, 1);
					lightOrb.scaleThis(Game1.RandomNumber.Next(10, 12), 0.5f, true, 0, 0f);
					Game1.Particles.Add(lightOrb);
				}
				else
				{
					Game1.playSoundCue("blank028");
					Game1.playSoundCue("pressurePlate");
					Game1.fadeController.flashScreen_Lights(Color.White, null, 0f, 0.2f, 0.1f, true, 1);
					lightOrb.Scale = Game1.RandomNumber.Next(10, 12);
					lightOrb.scaleThis(0f, 0.5f, true, 0, 0f);
					Game1.Particles.Add(lightOrb);
				}
				if (HasTimer)
				{
					// Remembered so that a repeat hit on a running non-group window restarts the
					// countdown without toggling the targets again.
					bool wasActive = Row == 0;
					Row = 0;
					Timer = 0;
					waitTimer = WaitTime;
					if (isGroup)
					{
						// The group is complete when no SwitchHit or other SwitchArrow with this
						// IDNumber sits in idle-off Row 3, and every SwitchPressure with it is on
						// Frame 1.
						bool groupComplete = true;
						for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
						{
							if (Game1.CurrentLevel.LevelObjects[i] is SwitchHit && Game1.CurrentLevel.LevelObjects[i].IDNumber == IDNumber && Game1.CurrentLevel.LevelObjects[i].Row == 3)
							{
								groupComplete = false;
							}
							if (Game1.CurrentLevel.LevelObjects[i] is SwitchArrow && Game1.CurrentLevel.LevelObjects[i].IDNumber == IDNumber && Game1.CurrentLevel.LevelObjects[i] != this && Game1.CurrentLevel.LevelObjects[i].Row == 3)
							{
								groupComplete = false;
							}
							if (Game1.CurrentLevel.LevelObjects[i] is SwitchPressure && Game1.CurrentLevel.LevelObjects[i].IDNumber == IDNumber && Game1.CurrentLevel.LevelObjects[i].Frame != 1)
							{
								groupComplete = false;
							}
						}
						if (groupComplete)
						{
							// After the group fires, every arrow in it, this one included, drops
							// back to Row 3, frame 0.
							SwitchStuff();
							for (int j = 0; j < Game1.CurrentLevel.LevelObjects.Count; j++)
							{
								if (Game1.CurrentLevel.LevelObjects[j] is SwitchArrow && Game1.CurrentLevel.LevelObjects[j].IDNumber == IDNumber)
								{
									Game1.CurrentLevel.LevelObjects[j].Row = 3;
									Game1.CurrentLevel.LevelObjects[j].Frame = 0;
								}
							}
							return;
						}
					}
					else
					{
						if (!wasActive)
						{
							SwitchStuff();
						}
						return;
					}
				}
				else if (waitTimer < 1)
				{
					// Toggle mode: flipping Velocity.Z is what Update turns into the switching
					// animation on the following frames.
					waitTimer = 0;
					if (Velocity.Z == 0f)
					{
						Velocity.Z = 1f;
					}
					else
					{
						Velocity.Z = 0f;
					}
					if (isGroup)
					{
						bool groupComplete = true;
						for (int l = 0; l < Game1.CurrentLevel.LevelObjects.Count; l++)
						{
							if (Game1.CurrentLevel.LevelObjects[l] is SwitchHit && Game1.CurrentLevel.LevelObjects[l].IDNumber == IDNumber && Game1.CurrentLevel.LevelObjects[l].Row == 3)
							{
								groupComplete = false;
							}
							if (Game1.CurrentLevel.LevelObjects[l] is SwitchArrow && Game1.CurrentLevel.LevelObjects[l].IDNumber == IDNumber && Game1.CurrentLevel.LevelObjects[l] != this && Game1.CurrentLevel.LevelObjects[l].Row == 3)
							{
								groupComplete = false;
							}
							if (Game1.CurrentLevel.LevelObjects[l] is SwitchPressure && Game1.CurrentLevel.LevelObjects[l].IDNumber == IDNumber && Game1.CurrentLevel.LevelObjects[l].Frame != 1)
							{
								groupComplete = false;
							}
						}
						if (groupComplete)
						{
							SwitchStuff();
							for (int m = 0; m < Game1.CurrentLevel.LevelObjects.Count; m++)
							{
								if (Game1.CurrentLevel.LevelObjects[m] is SwitchArrow && Game1.CurrentLevel.LevelObjects[m].IDNumber == IDNumber)
								{
									Game1.CurrentLevel.LevelObjects[m].Row = 3;
									Game1.CurrentLevel.LevelObjects[m].Frame = 0;
								}
							}
							return;
						}
					}
					else
					{
						SwitchStuff();
					}
				}
			}
		}

		private void SwitchStuff()
		{
			// A CameraOverrideObject with the same IDNumber takes priority. The camera is focused
			// on its X and Z, with its Velocity.X and Velocity.Y as the two focus arguments. In
			// that case this call does not touch the walls and gates.
			bool cameraFocused = false;
			for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
			{
				if (Game1.CurrentLevel.LevelObjects[i] is CameraOverrideObject && Game1.CurrentLevel.LevelObjects[i].IDNumber == IDNumber)
				{
					Game1.CamController.focusCameraOnTarget(new Vector2(Game1.CurrentLevel.LevelObjects[i].Position.X, Game1.CurrentLevel.LevelObjects[i].Position.Z), Game1.CurrentLevel.LevelObjects[i].Velocity.X, Game1.CurrentLevel.LevelObjects[i].Velocity.Y, false);
					Game1.CamController.IDNumber = IDNumber;
					Game1.CamController.OpenBoth = true;
					cameraFocused = true;
					break;
				}
			}
			if (!cameraFocused)
			{
				for (int j = 0; j < Game1.CurrentLevel.LevelObjects.Count; j++)
				{
					if (IDNumber == Game1.CurrentLevel.LevelObjects[j].IDNumber && Game1.CurrentLevel.LevelObjects[j] != this)
					{
						// Each matching RaisingWall flips Size.Y between 0 and 1. Each DoorGate
						// flips Velocity.Y between 1 and 0, shaking the camera when it becomes 0.
						// Other types are left alone.
						if (Game1.CurrentLevel.LevelObjects[j] is RaisingWall)
						{
							if (Game1.CurrentLevel.LevelObjects[j].Size.Y != 0f)
							{
								Game1.CurrentLevel.LevelObjects[j].Size.Y = 0f;
							}
							else
							{
								Game1.CurrentLevel.LevelObjects[j].Size.Y = 1f;
							}
						}
						else if (Game1.CurrentLevel.LevelObjects[j] is DoorGate)
						{
							if (Game1.CurrentLevel.LevelObjects[j].Velocity.Y == 1f)
							{
								Game1.CurrentLevel.LevelObjects[j].Velocity.Y = 0f;
								Game1.Camera.Shake(8f, 0.96f);
							}
							else
							{
								Game1.CurrentLevel.LevelObjects[j].Velocity.Y = 1f;
							}
						}
					}
				}
			}
		}

		public override void Update(GameTime gameTime)
		{
			tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
			if (HasTimer)
			{
				if (waitTimer > 0)
				{
					// Elapsed time is scaled by TimeDelta and truncated to whole milliseconds; a
					// 16 ms frame at TimeDelta 1.5 subtracts 24.
					waitTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
				}
				Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
				// Timed mode steps a frame once Timer passes 25 ms. With 16 ms updates, Timer
				// reads 16 and then 32, so a frame lasts two updates.
				if (Timer > 25)
				{
					Timer = 0;
					Frame++;
					if (Row == 0)
					{
						if (Frame > 6)
						{
							// Row 0 loops frames 0 to 6 while time remains. Once waitTimer has run
							// out, the switch returns to idle-off and a non-group switch toggles
							// its targets back.
							if (waitTimer > 0)
							{
								Frame = 0;
								return;
							}
							Row = 3;
							Frame = 0;
							if (!isGroup)
							{
								SwitchStuff();
							}
							Game1.playSoundCue("pressurePlate");
							Game1.playSoundCue("blank027");
							Game1.fadeController.flashScreen_Lights(Color.White, null, 0f, 0.2f, 0.1f, true, 1);
							LightOrb lightOrb = new LightOrb(Position);
							lightOrb.scaleThis(Game1.RandomNumber.Next(10, 12), 0.5f, true, 0, 0f);
							Game1.Particles.Add(lightOrb);
							return;
						}
					}
					else if (Row == 3 && Frame > 5)
					{
						Frame = 0;
						return;
					}
				}
			}
			else
			{
				if (waitTimer > 0)
				{
					waitTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
				}
				// Toggle mode derives the row from Velocity.Z. Turning on from Row 1 or 3 starts
				// Row 0, and turning off from Row 0 or 2 starts Row 1, each at frame 0.
				if (Velocity.Z != 0f)
				{
					if (Row == 1 || Row == 3)
					{
						Row = 0;
						Frame = 0;
					}
				}
				else if (Row == 0 || Row == 2)
				{
					Row = 1;
					Frame = 0;
				}
				Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
				// Any positive elapsed time advances a frame, so here the animation steps once per
				// update. Row 0 ends in Row 2 and Row 1 ends in Row 3. Row 2 loops frames 0 to 6
				// and Row 3 loops frames 0 to 5.
				if (Timer > 0)
				{
					Timer = 0;
					Frame++;
					if (Row == 0)
					{
						if (Frame > 6)
						{
							Row = 2;
							Frame = 0;
							return;
						}
					}
					else if (Row == 1)
					{
						if (Frame > 6)
						{
							Row = 3;
							Frame = 0;
							return;
						}
					}
					else if (Row == 2)
					{
						if (Frame > 6)
						{
							Frame = 0;
							return;
						}
					}
					else if (Row == 3 && Frame > 5)
					{
						Frame = 0;
					}
				}
			}
		}

		public override void Draw(SpriteBatch spriteBatch)
		{
			// Velocity.X and Velocity.Y pick a 256 by 128 block of the sheet, holding 8 by 4 cells
			// of 32 pixels; within it Frame picks the column and Row the row.
			if (rotation == 1f || rotation == 3f)
			{
				spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - 16), new Rectangle(TextureOffset.X + (int)Velocity.X * 256 + Frame * FrameSize.X, TextureOffset.Y + (int)Velocity.Y * 128 + Row * FrameSize.Y, FrameSize.X, FrameSize.Y), Color.White, rotation * 1.57079637f, Center, Scale, SpriteEffects.None, Position.Z - 16f + Zdepth);
				return;
			}
			spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + (int)Velocity.X * 256 + Frame * FrameSize.X, TextureOffset.Y + (int)Velocity.Y * 128 + Row * FrameSize.Y, FrameSize.X, FrameSize.Y), Color.White, rotation * 1.57079637f, Center, Scale, SpriteEffects.None, Position.Z + Zdepth);
		}
	}
}
