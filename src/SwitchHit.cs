/*
 * A sword-hit switch that toggles RaisingWall and DoorGate objects sharing its IDNumber, using the
 * same Row states, timed windows and group test as SwitchArrow. Hits pass extra gates: cover by
 * movable objects, the lockit flag, a running window, and skin 4 in Velocity.Y. A completed timed
 * group locks all its members on for good. Update also tracks whether a BombableGeneric hides the
 * switch, which Draw honours.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Steamworks;
using System;

namespace BlossomTales2
{
	public class SwitchHit : LevelObject
	{
		private int waitTimer;

		public int WaitTime = 5000;

		public bool HasTimer;

		private int swordSwipe = -1;

		public bool isGroup;

		/// <summary>
		/// When set, hits only replay the press animation. It is set on members of a completed
		/// timed group, and on every SwitchHit when SwitchStuff runs in an Octopus level.
		/// </summary>
		public bool lockit;

		/// <summary>
		/// True while a BombableGeneric rectangle contains this switch's X,Z point; recomputed
		/// every Update and read by Draw.
		/// </summary>
		public bool blocked;

		public SwitchHit(Vector3 position)
		{
			Name = "SwitchHit";
			Position = position;
			Size = new Vector3(14f, 16f, 10f);
			Collidable = true;
			Enemy_Collidable = true;
			Breakable = true;
			Velocity = new Vector3(0f, 0f, 0f);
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
			if (Velocity.Z == 0f)
			{
				Row = 3;
				return;
			}
			Row = 2;
		}

		public override void onCollision(string xz, Player entity)
		{
			base.onCollision(xz, entity);
		}

		public override void WeaponCollision(int damage, LevelObject.WeaponTypes damageType)
		{
			// A timed hit sets waitTimer to WaitTime and Update counts it down, so the threshold
			// of 2 keeps a running window from being retriggered. Such hits fall to the else
			// branch at the end.
			if (!lockit && waitTimer < 2)
			{
				// A covered hit does nothing at all, not even the press animation. The first
				// DragableGeneric or BombableGeneric whose rectangle holds the switch's point ends
				// the scan.
				bool covered = false;
				for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
				{
					if ((Game1.CurrentLevel.LevelObjects[i] is DragableGeneric || Game1.CurrentLevel.LevelObjects[i] is BombableGeneric) && Game1.CurrentLevel.LevelObjects[i].GetRectangle().Contains((int)Position.X, (int)Position.Z))
					{
						covered = true;
						break;
					}
				}
				if (swordSwipe != Game1.player.SwordSwipeNumberObj && !covered)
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
					// Skin 4 still gives the sound, flash and orb, but never changes state or
					// targets.
					if ((int)Velocity.Y != 4)
					{
						if (HasTimer)
						{
							Row = 0;
							Timer = 0;
							waitTimer = WaitTime;
							// The group is complete when no other SwitchHit and no SwitchArrow
							// with this IDNumber is in Row 3, and every matching SwitchPressure is
							// on Frame 1.
							if (isGroup)
							{
								bool groupComplete = true;
								for (int j = 0; j < Game1.CurrentLevel.LevelObjects.Count; j++)
								{
									if (Game1.CurrentLevel.LevelObjects[j] is SwitchHit && Game1.CurrentLevel.LevelObjects[j].IDNumber == IDNumber && Game1.CurrentLevel.LevelObjects[j] != this && Game1.CurrentLevel.LevelObjects[j].Row == 3)
									{
										groupComplete = false;
									}
									if (Game1.CurrentLevel.LevelObjects[j] is SwitchArrow && Game1.CurrentLevel.LevelObjects[j].IDNumber == IDNumber && Game1.CurrentLevel.LevelObjects[j].Row == 3)
									{
										groupComplete = false;
									}
									if (Game1.CurrentLevel.LevelObjects[j] is SwitchPressure && Game1.CurrentLevel.LevelObjects[j].IDNumber == IDNumber && Game1.CurrentLevel.LevelObjects[j].Frame != 1)
									{
										groupComplete = false;
									}
								}
								if (groupComplete)
								{
									// Completion makes the group permanent. Each member gets Row
									// 2, Velocity.Z 1, lockit and no timer, so Update moves it to
									// the toggle branch and holds it in the idle-on loop.
									SwitchStuff();
									for (int k = 0; k < Game1.CurrentLevel.LevelObjects.Count; k++)
									{
										if (Game1.CurrentLevel.LevelObjects[k] is SwitchHit && Game1.CurrentLevel.LevelObjects[k].IDNumber == IDNumber)
										{
											Game1.CurrentLevel.LevelObjects[k].Row = 2;
											Game1.CurrentLevel.LevelObjects[k].Frame = 0;
											Game1.CurrentLevel.LevelObjects[k].Velocity.Z = 1f;
											((SwitchHit)Game1.CurrentLevel.LevelObjects[k]).lockit = true;
											((SwitchHit)Game1.CurrentLevel.LevelObjects[k]).HasTimer = false;
										}
									}
									return;
								}
							}
							else
							{
								// A non-group timed switch toggles its targets at once; Update
								// toggles them back when the window ends.
								SwitchStuff();
								return;
							}
						}
						else if (waitTimer < 1)
						{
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
								for (int m = 0; m < Game1.CurrentLevel.LevelObjects.Count; m++)
								{
									if (Game1.CurrentLevel.LevelObjects[m] is SwitchHit && Game1.CurrentLevel.LevelObjects[m].IDNumber == IDNumber && Game1.CurrentLevel.LevelObjects[m] != this && Game1.CurrentLevel.LevelObjects[m].Row == 3)
									{
										groupComplete = false;
									}
									if (Game1.CurrentLevel.LevelObjects[m] is SwitchArrow && Game1.CurrentLevel.LevelObjects[m].IDNumber == IDNumber && Game1.CurrentLevel.LevelObjects[m].Row == 3)
									{
										groupComplete = false;
									}
									if (Game1.CurrentLevel.LevelObjects[m] is SwitchPressure && Game1.CurrentLevel.LevelObjects[m].IDNumber == IDNumber && Game1.CurrentLevel.LevelObjects[m].Frame != 1)
									{
										groupComplete = false;
									}
								}
								if (groupComplete)
								{
									SwitchStuff();
									for (int n = 0; n < Game1.CurrentLevel.LevelObjects.Count; n++)
									{
										if (Game1.CurrentLevel.LevelObjects[n] is SwitchHit && Game1.CurrentLevel.LevelObjects[n].IDNumber == IDNumber)
										{
											Game1.CurrentLevel.LevelObjects[n].Row = 3;
											Game1.CurrentLevel.LevelObjects[n].Frame = 0;
										}
									}
									return;
								}
							}
							else
							{
								SwitchStuff();
								return;
							}
						}
					}
				}
			}
			else if (Row != 0)
			{
				// Locked or waiting hits replay the press from frame 2 of Row 0. The next Update
				// carries on from Row 0 as it would after any other hit.
				Game1.playSoundCue("pressurePlate");
				Row = 0;
				Frame = 2;
				Timer = 0;
			}
		}

		public void SwitchStuff()
		{
			// A matching CameraOverrideObject takes priority, and the Octopus handling and target
			// toggling below are then skipped.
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
				// In a level whose name contains "Octopus", every SwitchHit is locked regardless
				// of IDNumber, and LowerRise is called on each BossOctopus enemy. This happens
				// before the usual target toggling.
				if (Game1.LevelName.Contains("Octopus"))
				{
					for (int j = 0; j < Game1.CurrentLevel.LevelObjects.Count; j++)
					{
						if (Game1.CurrentLevel.LevelObjects[j] is SwitchHit)
						{
							((SwitchHit)Game1.CurrentLevel.LevelObjects[j]).lockit = true;
						}
					}
					for (int k = 0; k < Game1.CurrentLevel.Enemies.Count; k++)
					{
						if (Game1.CurrentLevel.Enemies[k] is BossOctopus)
						{
							((BossOctopus)Game1.CurrentLevel.Enemies[k]).LowerRise();
						}
					}
				}
				for (int l = 0; l < Game1.CurrentLevel.LevelObjects.Count; l++)
				{
					if (IDNumber == Game1.CurrentLevel.LevelObjects[l].IDNumber && Game1.CurrentLevel.LevelObjects[l] != this)
					{
						if (Game1.CurrentLevel.LevelObjects[l] is RaisingWall)
						{
							// A wall with positive Size.Y drops to 0; otherwise it is set to 1.
							if (Game1.CurrentLevel.LevelObjects[l].Size.Y > 0f)
							{
								Game1.CurrentLevel.LevelObjects[l].Size.Y = 0f;
							}
							else
							{
								Game1.CurrentLevel.LevelObjects[l].Size.Y = 1f;
							}
						}
						else if (Game1.CurrentLevel.LevelObjects[l] is DoorGate)
						{
							if (Game1.CurrentLevel.LevelObjects[l].Velocity.Y == 1f)
							{
								Game1.CurrentLevel.LevelObjects[l].Velocity.Y = 0f;
								Game1.Camera.Shake(8f, 0.96f);
							}
							else
							{
								Game1.CurrentLevel.LevelObjects[l].Velocity.Y = 1f;
							}
						}
					}
				}
			}
		}

		public override void Update(GameTime gameTime)
		{
			tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
			// Only BombableGeneric objects hide the switch here, while hits are also refused under
			// a DragableGeneric.
			blocked = false;
			for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
			{
				if (Game1.CurrentLevel.LevelObjects[i] is BombableGeneric && Game1.CurrentLevel.LevelObjects[i].GetRectangle().Contains((int)Position.X, (int)Position.Z))
				{
					blocked = true;
					break;
				}
			}
			if (HasTimer)
			{
				if (waitTimer > 0)
				{
					waitTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
				}
				// Timed mode advances a frame once Timer passes 25 ms, against 50 ms in toggle
				// mode. Elapsed time is scaled by TimeDelta and truncated to whole milliseconds.
				Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
				if (Timer > 25)
				{
					Timer = 0;
					Frame++;
					if (Row == 0)
					{
						if (Frame > 6)
						{
							// Row 0 loops frames 0 to 6 until waitTimer runs out. Then the switch
							// returns to Row 3, and a non-group switch toggles its targets back. A
							// light orb with Z lowered by 16, a sound and a flash mark the end.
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
							LightOrb lightOrb = new LightOrb(Position);
							lightOrb.Position.Z -= 16f;
							Game1.playSoundCue("pressurePlate");
							Game1.playSoundCue("blank027");
							Game1.fadeController.flashScreen_Lights(Color.White, null, 0f, 0.2f, 0.1f, true, 1);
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
				// Toggle mode: Velocity.Z picks the animation, with Row 0 leading into idle-on Row
				// 2 and Row 1 into idle-off Row 3.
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
				// With 16 ms updates and TimeDelta 1, Timer reaches 64 on the fourth update, so a
				// frame lasts four updates. Idle-on loops frames 0 to 7 and idle-off frames 0 to
				// 5.
				if (Timer > 50)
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
						if (Frame > 7)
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
			if (!blocked)
			{
				// The sheet is laid out as for SwitchArrow: Velocity.X and Velocity.Y pick a 256
				// by 128 block of 32-pixel cells, Frame picks the column and Row the row.
				spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + (int)Velocity.X * 256 + Frame * 32, TextureOffset.Y + (int)Velocity.Y * 128 + Row * 32, 32, 32), Color.White, 0f, new Vector2(16f, 21f), Scale, SpriteEffects.None, Position.Z);
			}
		}

		/// <summary>
		/// Empty override, so the switch adds nothing to the light pass.
		/// </summary>
		public override void Draw_Lights(SpriteBatch spriteBatch)
		{
		}

		public override void Draw(SpriteBatch spriteBatch, Vector2 position)
		{
			// Depth follows the camera center and mouse Y instead of the object. The drawn cell is
			// frame 0, row 0 of the first block.
			float depth = (int)Game1.Camera.Center.Y - 360 + Input.MousePosition.Y;
			if (Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.LeftAlt) || Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.RightAlt))
			{
				depth = depth / 64f * 64f;
			}
			depth = depth / 4f * 4f;
			spriteBatch.Draw(Sprite, new Vector2((int)position.X, (int)position.Y), new Rectangle(TextureOffset.X, TextureOffset.Y, 32, 32), Color.White, 0f, new Vector2(16f, 21f), Scale, SpriteEffects.None, depth);
		}
	}
}
