/*
 * Drives a non-player character that walks between up to eight waypoints, turns to face and talks
 * to the nearby player, and draws itself from the shared NPC sprite sheet. Init picks a random
 * starting waypoint and sets up ghost and floating behaviour. Update then runs one of three modes
 * each frame: party dancing, puppet mode (gravity only), or normal mode, which adds walking,
 * facing the player, dialogue, one-shot proximity lines, removal outside the level and the ghost
 * swirl. An NPC with isGhost 1 only collides, runs most of Update and draws while the player's
 * ghostTimer is positive. It switches to state 2 once the player talks to it.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
namespace BlossomTales2
{
	public class NPC_2 : LevelObject
	{
		/// <summary>
		/// Index into wayPointPosition of the waypoint being walked to.
		/// </summary>
		public int nextWaypoint;
		/// <summary>
		/// Waypoints store the world X in X and the world Z in Y; only the first TotalWayPoints
		/// entries are used.
		/// </summary>
		public Vector2[] wayPointPosition = new Vector2[]{Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero};
		/// <summary>
		/// Per-waypoint arrival action: 9 removes the NPC, -1 walks straight on, any other value
		/// sets a pose and starts a 2–4 second pause.
		/// </summary>
		public int[] wayPointAction = new int[8];
		/// <summary>
		/// Step added to nextWaypoint on each arrival; ping-pong routes flip it between +1 and -1.
		/// </summary>
		public int nextWayPointVelocity = 1;
		public bool PingPong = true;
		public int TotalWayPoints = 1;
		/// <summary>
		/// Dialogue line index passed to DialogLibrary.NPC_RunLine; -1 turns off both talking and
		/// the sword reaction.
		/// </summary>
		public int linePointer;
		/// <summary>
		/// Milliseconds left before walking resumes; while it runs, the NPC stands still.
		/// </summary>
		public int waitTimer;
		/// <summary>
		/// Keeps the NPC facing the player for up to 600 ms after the player leaves the near box.
		/// </summary>
		public int playerInWayTimer;
		/// <summary>
		/// When non-zero, replaces the sheet position that Draw would otherwise compute from
		/// IDNumber.
		/// </summary>
		public Point TextureLeftCorner = Point.Zero;
		/// <summary>
		/// Half-width and half-height of the box that triggers proxInt.
		/// </summary>
		public Point proxRadius = new Point(200, 200);
		/// <summary>
		/// Line run once when the player enters the prox box, then cleared to 0.
		/// </summary>
		public int proxInt;
		/// <summary>
		/// Countdown in unscaled milliseconds that blocks facing and talking; the value 999999 is
		/// never counted down.
		/// </summary>
		public int disablePlayerInteraction;
		/// <summary>
		/// Vertical float offset, driven by the tweener for IDNumber 49.
		/// </summary>
		private float ypos;
		private bool partyMode;
		/// <summary>
		/// Dance cycles left before the next random pose is picked.
		/// </summary>
		private int partyCount;
		/// <summary>
		/// Per-instance frame time in milliseconds (130–199), so NPCs at the same party dance out
		/// of step.
		/// </summary>
		private int partyFPS = Game1.RandomNumber.Next(130, 200);
		/// <summary>
		/// 0 = normal, 1 = ghost that is only present while the player's ghostTimer is running, 2 =
		/// ghost already spoken to, which is always drawn.
		/// </summary>
		public int isGhost;
		private int swirlFrame;
		private int swirlTimer;
		private int ghostRow;
		public bool StartRandom = true;
		public bool puppetMode;
		/// <summary>
		/// Last SwordSwipeNumberObj that hit this NPC, so each swing reacts only once.
		/// </summary>
		private int lasthit;
		public NPC_2(Vector3 position)
		{
			// Every waypoint starts at the spawn point, so unused entries never pull the NPC
			// elsewhere.
			wayPointPosition[0] = new Vector2(position.X, position.Z);
			wayPointPosition[1] = new Vector2(position.X, position.Z);
			wayPointPosition[2] = new Vector2(position.X, position.Z);
			wayPointPosition[3] = new Vector2(position.X, position.Z);
			wayPointPosition[4] = new Vector2(position.X, position.Z);
			wayPointPosition[5] = new Vector2(position.X, position.Z);
			wayPointPosition[6] = new Vector2(position.X, position.Z);
			wayPointPosition[7] = new Vector2(position.X, position.Z);
			Name = "NPC_2";
			Position = position;
			Center = new Vector2(16f, 22f);
			Size = new Vector3(12f, 16f, 6f);
			Collidable = true;
			Breakable = true;
			// Velocity.X is used as the walking speed when stepping toward a waypoint.
			Velocity = new Vector3(1.5f, 0f, 0f);
			if (Game1.LevelName == "overworld-24x16-party.tmx")
			{
				this.eneablePartyMode();
			}
		}
		/// <summary>
		/// Starts the NPC on a random frame and timer so that dancers are not in sync.
		/// </summary>
		public void eneablePartyMode()
		{
			this.partyMode = true;
			base.Frame = Game1.RandomNumber.Next(2);
			base.Timer = Game1.RandomNumber.Next(150);
		}
		public override void Init()
		{
			// IDs above 87 become ghosts, which cancels party mode; an isGhost already set to 2 is
			// kept.
			if (base.IDNumber > 87 && this.isGhost == 0)
			{
				this.isGhost = 1;
				this.partyMode = false;
				base.Frame = 0;
				base.Timer = 0;
			}
			// Example: with TotalWayPoints 4 and start 3, nextWaypoint 4 is past the end, so
			// ping-pong turns it to 2 and flips the step to -1; a loop route wraps to 0.
			if (this.StartRandom == true && this.TotalWayPoints > 1)
			{
				int startPoint = Game1.RandomNumber.Next(this.TotalWayPoints);
				this.Position.X = this.wayPointPosition[startPoint].X;
				this.Position.Z = this.wayPointPosition[startPoint].Y;
				this.nextWaypoint = startPoint + 1;
				if (this.PingPong)
				{
					if (this.nextWaypoint > this.TotalWayPoints - 1)
					{
						this.nextWaypoint -= 2;
						this.nextWayPointVelocity *= -1;
					}
					else if (this.nextWaypoint < 0)
					{
						this.nextWaypoint = 1;
						this.nextWayPointVelocity *= -1;
					}
				}
				else if (this.nextWaypoint > this.TotalWayPoints - 1)
				{
					this.nextWaypoint = 0;
				}
				// Random initial pause, up to 2 s, so NPCs don't all start walking at once.
				this.waitTimer = Game1.RandomNumber.Next(2000);
			}
			if (base.IDNumber == 49)
			{
				if (this.partyMode)
				{
					// ypos swings to 16 and back forever with sine easing; party mode uses the
					// faster settings.
					base.tweener.Tween(this, new
					{
						ypos = 16f
					}, 1f, 0f).Ease(new Func<float, float>(Ease.SineInOut)).Reflect().Repeat(-1);
					return;
				}
				base.tweener.Tween(this, new
				{
					ypos = 16f
				}, 3f, 0.1f).Ease(new Func<float, float>(Ease.SineInOut)).Reflect().Repeat(-1);
			}
		}
		public override void onCollision(string xz, Player entity)
		{
			// A ghost in state 1 ignores collisions unless the player's ghostTimer is at least 1.
			if (this.isGhost != 1 || Game1.player.ghostTimer >= 1)
			{
				base.onCollision(xz, entity);
			}
		}
		public override void Update(GameTime gameTime)
		{
			// The tween advances even while a ghost is absent, so its float keeps its phase.
			base.tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
			if (this.isGhost != 1 || Game1.player.ghostTimer >= 1)
			{
				if (this.partyMode)
				{
					// Frame 0/1 toggles every partyFPS ms; each full toggle uses up one
					// partyCount.
					base.Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
					if (base.Timer > this.partyFPS)
					{
						base.Timer = 0;
						base.Frame++;
						if (base.Frame > 1)
						{
							base.Frame = 0;
							this.partyCount--;
							if (this.partyCount < 1)
							{
								this.partyCount = 4;
								// Next(10) > 4 is true for 5–9, so half of the new poses last 2
								// cycles and the rest last 4.
								if (Game1.RandomNumber.Next(10) > 4)
								{
									this.partyCount = 2;
								}
								this.Se = SpriteEffects.None;
								// Picks a row from 1 to 4; row 4 is shown as row 2 mirrored.
								base.Row = Game1.RandomNumber.Next(1, 5);
								if (base.Row == 4)
								{
									base.Row = 2;
									this.Se = SpriteEffects.FlipHorizontally;
								}
							}
						}
					}
					Rectangle playerRect = Game1.player.GetRectangle();
					// Box around the NPC; with Size 12×16×6 it spans X−56 to X+56 and Z−44 to
					// Z+44.
					Rectangle nearBox = new Rectangle((int)this.Position.X - (int)this.Size.X * 2 - 32, (int)this.Position.Z - (int)this.Size.Z * 2 - 32, (int)this.Size.X * 4 + 64, (int)this.Size.Z * 4 + 64);
					if (playerRect.Intersects(nearBox))
					{
						this.playerInWayTimer = 600;
						// The player's Direction must match the side they stand on, for example
						// Direction 1 only counts when the player's Z is greater than the NPC's.
						// No dialogue may be open, and no other prompt may be showing.
						if (this.linePointer != -1 && ((Game1.player.Direction == 1 && Game1.player.Position.Z > this.Position.Z) || (Game1.player.Direction == 3 && Game1.player.Position.Z < this.Position.Z) || (Game1.player.Direction == 2 && Game1.player.Position.X < this.Position.X) || (Game1.player.Direction == 4 && Game1.player.Position.X > this.Position.X)) && Game1.Dialoger.DLines.Count < 1 && !Game1.player.PickedUpObject && !Game1.player.ShowOpenButton && !Game1.player.ShowTeleportButton && !Game1.player.ShowPickUpButton && Game1.player.SongTimer < 1)
						{
							Game1.player.ShowDialogButton = true;
							if (Input.A_Button_Pressed() && Game1.player.SwordSwingWait < 1 && Game1.player.noDialogBuffer < 1 && !Game1.player.killInteractButton && !Game1.player.RemovePlayerControls)
							{
								// Shield and bow animations are cleared before the dialogue
								// starts.
								if (Game1.player.CurrentAnimation.ToString().Contains("Shield") || Game1.player.CurrentAnimation.ToString().Contains("Bow"))
								{
									Game1.player.ClearPlayer();
								}
								DialogLibrary.NPC_RunLine(base.IDNumber, this.linePointer, new Vector2((int)this.Position.X, (int)this.Position.Z));
								base.bounce(4.2f, 0.1f, 1);
								// Talking to a ghost makes it permanent and records it in
								// Perma_Objects; on overworld-24x16.tmx it is also recorded for
								// the party version of that level.
								if (this.isGhost == 1)
								{
									this.isGhost = 2;
									Game1.Perma_Objects.Add(new PermaListItem(Game1.CurrentLevel.Name, base.Name, this.Position, base.IDNumber));
									if (Game1.LevelName == "overworld-24x16.tmx")
									{
										Game1.Perma_Objects.Add(new PermaListItem("overworld-24x16-party.tmx", base.Name, this.Position, base.IDNumber));
									}
								}
							}
						}
						return;
					}
				}
				else if (this.puppetMode)
				{
					// Puppet mode only applies gravity; it has no walking, facing or dialogue.
					if (this.Velocity.Y > -8f)
					{
						this.Velocity.Y -= 0.4f * Game1.TimeDelta;
					}
					this.Position.Y += this.Velocity.Y * Game1.TimeDelta;
					if (this.Position.Y < 0f)
					{
						this.Position.Y = 0f;
						this.Velocity.Y = 0f;
						return;
					}
				}
				else
				{
					Rectangle playerRect = Game1.player.GetRectangle();
					Rectangle nearBox = new Rectangle((int)this.Position.X - (int)this.Size.X * 2 - 32, (int)this.Position.Z - (int)this.Size.Z * 2 - 32, (int)this.Size.X * 4 + 64, (int)this.Size.Z * 4 + 64);
					// Gravity: Velocity.Y drops by 0.4 per TimeDelta down to −8, and the NPC lands
					// at Y 0.
					if (this.Velocity.Y > -8f)
					{
						this.Velocity.Y -= 0.4f * Game1.TimeDelta;
					}
					this.Position.Y += this.Velocity.Y * Game1.TimeDelta;
					if (this.Position.Y < 0f)
					{
						this.Position.Y = 0f;
						this.Velocity.Y = 0f;
					}
					if (this.disablePlayerInteraction > 0 && this.disablePlayerInteraction != 999999)
					{
						this.disablePlayerInteraction -= gameTime.ElapsedGameTime.Milliseconds;
					}
					// Facing continues while playerInWayTimer is positive, even after the player
					// has left the box.
					if (this.disablePlayerInteraction < 1 && (playerRect.Intersects(nearBox) || this.playerInWayTimer > 0))
					{
						this.playerInWayTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
						base.Row = 0;
						base.Frame = 0;
						// The offset points from the player to the NPC, so adding 180° gives the
						// direction toward the player, wrapped into 0–360.
						float playerAngle = this.VectorToAngle(new Vector2(this.Position.X - Game1.player.Position.X, this.Position.Z - Game1.player.Position.Z));
						playerAngle = MathHelper.ToDegrees(playerAngle);
						playerAngle += 180f;
						if (playerAngle < 0f)
						{
							playerAngle += 360f;
						}
						if (playerAngle > 360f)
						{
							playerAngle -= 360f;
						}
						// Four 90° sectors centred on 0°, 90°, 180° and 270°; 45° itself falls
						// into the first sector.
						if (playerAngle > 315f || playerAngle <= 45f)
						{
							base.Row = 0;
							base.Frame = 1;
						}
						else if (playerAngle > 45f && playerAngle <= 135f)
						{
							base.Row = 2;
							base.Frame = 0;
							this.Se = SpriteEffects.None;
						}
						else if (playerAngle > 135f && playerAngle <= 225f)
						{
							base.Row = 0;
							base.Frame = 0;
						}
						else
						{
							base.Row = 2;
							base.Frame = 0;
							this.Se = SpriteEffects.FlipHorizontally;
						}
						if (playerRect.Intersects(nearBox))
						{
							this.playerInWayTimer = 600;
							if (this.linePointer != -1 && ((Game1.player.Direction == 1 && Game1.player.Position.Z > this.Position.Z) || (Game1.player.Direction == 3 && Game1.player.Position.Z < this.Position.Z) || (Game1.player.Direction == 2 && Game1.player.Position.X < this.Position.X) || (Game1.player.Direction == 4 && Game1.player.Position.X > this.Position.X)) && Game1.Dialoger.DLines.Count < 1 && !Game1.player.PickedUpObject && !Game1.player.ShowOpenButton && !Game1.player.ShowTeleportButton && !Game1.player.ShowPickUpButton && Game1.player.SongTimer < 1)
							{
								Game1.player.ShowDialogButton = true;
								if (Input.A_Button_Pressed() && Game1.player.SwordSwingWait < 1 && Game1.player.noDialogBuffer < 1 && !Game1.player.killInteractButton && !Game1.player.RemovePlayerControls)
								{
									if (Game1.player.CurrentAnimation.ToString().Contains("Shield") || Game1.player.CurrentAnimation.ToString().Contains("Bow"))
									{
										Game1.player.ClearPlayer();
									}
									DialogLibrary.NPC_RunLine(base.IDNumber, this.linePointer, new Vector2((int)this.Position.X, (int)this.Position.Z));
									base.bounce(4.2f, 0.1f, 1);
									if (this.isGhost == 1)
									{
										this.isGhost = 2;
										Game1.Perma_Objects.Add(new PermaListItem(Game1.CurrentLevel.Name, base.Name, this.Position, base.IDNumber));
										if (Game1.LevelName == "overworld-24x16.tmx")
										{
											Game1.Perma_Objects.Add(new PermaListItem("overworld-24x16-party.tmx", base.Name, this.Position, base.IDNumber));
										}
									}
								}
							}
						}
					}
					else
					{
						// Near the end of a pause, a DragableGeneric object inside a tighter box
						// (X±32, Z±20 for the default size) extends the wait by 500 ms.
						if (this.waitTimer < 10)
						{
							nearBox = new Rectangle((int)this.Position.X - (int)this.Size.X * 2 - 8, (int)this.Position.Z - (int)this.Size.Z * 2 - 8, (int)this.Size.X * 4 + 16, (int)this.Size.Z * 4 + 16);
							for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
							{
								if (Game1.CurrentLevel.LevelObjects[i] is DragableGeneric && nearBox.Intersects(Game1.CurrentLevel.LevelObjects[i].GetRectangle()))
								{
									this.waitTimer = 500;
								}
							}
						}
						if (this.waitTimer > 0)
						{
							this.waitTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
						}
						else
						{
							// Two-frame walk cycle, 150 ms per frame.
							base.Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
							if (base.Timer > 150)
							{
								base.Timer = 0;
								base.Frame++;
								if (base.Frame > 1)
								{
									base.Frame = 0;
								}
							}
							if (this.TotalWayPoints > 1)
							{
								float angle = this.VectorToAngle(new Vector2(this.wayPointPosition[this.nextWaypoint].X - this.Position.X, this.wayPointPosition[this.nextWaypoint].Y - this.Position.Z));
								// The step is computed before angle is shifted, so only the sprite
								// row uses the shifted angle.
								Vector2 step = this.AngleToVector(angle) * this.Velocity.X;
								if (angle < 0f)
								{
									angle += 6.28318548f;
								}
								// Adding π/4 and dividing by π/2 rounds to the nearest quarter;
								// for example π/2 gives 3π/4 ÷ π/2 = 1.5, which is sector 1.
								// Angles near 2π give sector 4 and fall through to row 3, like
								// sector 0.
								angle += 0.7853982f;
								int sector = (int)(angle / 1.57079637f);
								if (sector == 1)
								{
									base.Row = 2;
									this.Se = SpriteEffects.None;
								}
								else if (sector == 2)
								{
									base.Row = 1;
								}
								else if (sector == 3)
								{
									base.Row = 2;
									this.Se = SpriteEffects.FlipHorizontally;
								}
								else
								{
									base.Row = 3;
								}
								// Within 4 units counts as arrived, so the per-frame step can't
								// skip past the waypoint.
								if (Vector2.Distance(this.wayPointPosition[this.nextWaypoint], this.PositionV2()) > 4f)
								{
									this.Position.X += step.X * Game1.TimeDelta;
									this.Position.Z += step.Y * Game1.TimeDelta;
								}
								else if (this.wayPointAction[this.nextWaypoint] == 9)
								{
									this.Alive = false;
								}
								else
								{
									// Action values are remapped to poses: 1 and 3 become row 0,
									// frame 1; 4 becomes row 2 mirrored; others are used as the
									// row.
									if (this.wayPointAction[this.nextWaypoint] > -1)
									{
										base.Row = this.wayPointAction[this.nextWaypoint];
										base.Frame = 0;
										this.Se = SpriteEffects.None;
										if (base.Row == 1)
										{
											base.Row = 0;
											base.Frame = 1;
										}
										else if (base.Row == 4)
										{
											base.Row = 2;
											base.Frame = 0;
											this.Se = SpriteEffects.FlipHorizontally;
										}
										else if (base.Row == 3)
										{
											base.Row = 0;
											base.Frame = 1;
										}
										this.waitTimer = Game1.RandomNumber.Next(2000, 4000);
									}
									// Example loop route with 3 points: 0→1→2, then 3 wraps to 0.
									// Ping-pong goes 0→1→2→1→0→1.
									this.nextWaypoint += this.nextWayPointVelocity;
									if (this.PingPong)
									{
										if (this.nextWaypoint > this.TotalWayPoints - 1)
										{
											this.nextWaypoint -= 2;
											this.nextWayPointVelocity *= -1;
										}
										else if (this.nextWaypoint < 0)
										{
											this.nextWaypoint = 1;
											this.nextWayPointVelocity *= -1;
										}
									}
									else if (this.nextWaypoint > this.TotalWayPoints - 1)
									{
										this.nextWaypoint = 0;
									}
								}
							}
							else
							{
								// With a single waypoint the NPC stands still; an action above 0
								// only picks the idle pose.
								base.Frame = 0;
								base.Row = 0;
								if (this.wayPointAction[0] > 0)
								{
									base.Row = this.wayPointAction[this.nextWaypoint];
									base.Frame = 0;
									this.Se = SpriteEffects.None;
									if (base.Row == 1)
									{
										base.Row = 0;
										base.Frame = 1;
									}
									else if (base.Row == 4)
									{
										base.Row = 2;
										base.Frame = 0;
										this.Se = SpriteEffects.FlipHorizontally;
									}
									else if (base.Row == 3)
									{
										base.Row = 0;
										base.Frame = 1;
									}
								}
							}
						}
					}
					// Runs proxInt once when the player stands inside the prox box, unless the
					// player is entering a door.
					if (this.proxInt != 0 && !Game1.player.EnteringDoor)
					{
						Rectangle proxBox = new Rectangle((int)this.Position.X - this.proxRadius.X, (int)this.Position.Z - this.proxRadius.Y, this.proxRadius.X * 2, this.proxRadius.Y * 2);
						if (proxBox.Contains((int)Game1.player.Position.X, (int)Game1.player.Position.Z))
						{
							DialogLibrary.RunLine(this.proxInt);
							this.proxInt = 0;
							if (Game1.player.CurrentAnimation.ToString().Contains("Shield") || Game1.player.CurrentAnimation.ToString().Contains("Bow"))
							{
								Game1.player.ClearPlayer();
							}
							if (Game1.player.CurrentAnimation == Player.Animations.Run_Down || Game1.player.CurrentAnimation == Player.Animations.Run_Side || Game1.player.CurrentAnimation == Player.Animations.Run_Up)
							{
								// Resets the run animation from frame 5 to frame 0 when the line
								// starts.
								if (Game1.player.Frame == 5)
								{
									Game1.player.Frame = 0;
								}
							}
						}
					}
					// Removed once it is more than 64 units outside a level spanning Width*64 by
					// Height*64.
					if (this.Position.X < -64f || this.Position.X > Game1.CurrentLevel.Width * 64 + 64 || this.Position.Z < -64f || this.Position.Z > Game1.CurrentLevel.Height * 64 + 64)
					{
						this.Alive = false;
					}
					if (this.isGhost > 0)
					{
						// Eight swirl frames at 150 ms each, drawn under the ghost in Draw.
						this.swirlTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
						if (this.swirlTimer > 150)
						{
							this.swirlTimer = 0;
							this.swirlFrame++;
							if (this.swirlFrame > 7)
							{
								this.swirlFrame = 0;
							}
						}
						if (base.Row == 0 || base.Row == 1)
						{
							this.ghostRow = 0;
						}
						if (base.Row == 2)
						{
							this.ghostRow = 0;
						}
						if (base.Row == 3)
						{
							this.ghostRow = 0;
						}
					}
				}
			}
		}
		public override void Draw(SpriteBatch spriteBatch)
		{
			// Each NPC owns a 64×128 cell, 16 per row: two 32-pixel frames by four 32-pixel rows.
			// For example, ID 49 starts at (64, 384).
			int sheetY = base.IDNumber / 16;
			int sheetX = base.IDNumber % 16;
			sheetY *= 128;
			sheetX *= 64;
			if (this.TextureLeftCorner != Point.Zero)
			{
				sheetY = this.TextureLeftCorner.Y;
				sheetX = this.TextureLeftCorner.X;
			}
			if (this.isGhost > 0)
			{
				// Ghosts are drawn at 60% opacity, raised by ypos, using the row but always the
				// first frame.
				if (Game1.player.ghostTimer > 0 || this.isGhost > 1)
				{
					spriteBatch.Draw(Game1.npcsheet, new Vector2((int)this.Position.X, (int)this.Position.Z - (int)this.ypos), new Rectangle(sheetX, sheetY + base.Row * 32, 32, 32), Color.White * 0.6f, 0f, this.Center, this.Scale, this.Se, this.Position.Z + this.Zdepth);
					spriteBatch.Draw(Game1.npcsheet, new Vector2((int)this.Position.X, (int)this.Position.Z - (int)this.ypos), new Rectangle(this.swirlFrame * 10, 800, 10, 4), Color.White * 0.6f, 0f, new Vector2(5f, 1f), this.Scale, this.Se, this.Position.Z + this.Zdepth - 0.01f);
				}
			}
			else if (base.IDNumber == 49)
			{
				// ID 49 uses only its first cell, raised by both jump height and float offset.
				spriteBatch.Draw(Game1.npcsheet, new Vector2((int)this.Position.X, (int)this.Position.Z - (int)this.Position.Y - this.ypos), new Rectangle(sheetX, sheetY, 32, 32), Color.White, 0f, this.Center, this.Scale, this.Se, this.Position.Z + this.Zdepth);
			}
			else
			{
				spriteBatch.Draw(Game1.npcsheet, new Vector2((int)this.Position.X, (int)this.Position.Z - (int)this.Position.Y), new Rectangle(sheetX + base.Frame * 32, sheetY + base.Row * 32, 32, 32), Color.White, 0f, this.Center, this.Scale, this.Se, this.Position.Z + this.Zdepth);
				// Ground-level sprite drawn at Z only, so it stays put while the NPC jumps.
				spriteBatch.Draw(Game1.npcsheet, new Vector2((int)this.Position.X, (int)this.Position.Z), new Rectangle(992, 1008, 32, 16), Color.White, 0f, new Vector2(16f, 7f), this.Scale, this.Se, 5f + this.Zdepth);
			}
			// Marker drawn 80 units above the NPC chosen by Postal_NPCIndex on the delivery map;
			// the delivery type picks which icon.
			if (Game1.Globals.Postal_DeliveryStatus == 1 || Game1.Globals.Postal_DeliveryStatus == 2)
			{
				if (Game1.Globals.Postal_DeliveryMap == Game1.LevelName && Game1.Globals.Postal_NPCIndex == base.IDNumber)
				{
					if (Game1.Globals.Postal_DeliveryType == 0)
					{
						spriteBatch.Draw(Game1.masterTileset, new Vector2((int)this.Position.X, (int)this.Position.Z - 80), new Rectangle(685, 336, 14, 10), Color.White * 0.6f, 0f, new Vector2(7f, 5f), this.Scale, this.Se, this.Position.Z + this.Zdepth + 1f);
					}
					if (Game1.Globals.Postal_DeliveryType == 1)
					{
						spriteBatch.Draw(Game1.masterTileset, new Vector2((int)this.Position.X, (int)this.Position.Z - 80), new Rectangle(699, 336, 14, 14), Color.White * 0.6f, 0f, new Vector2(7f, 8f), this.Scale, this.Se, this.Position.Z + this.Zdepth + 1f);
					}
				}
			}
			// Editor overlay: each waypoint is labelled "Wp n" with the NPC's sprite; holding K
			// also shows the prox box.
			if (Game1.objectEditor.debugging)
			{
				for (int i = 0; i < this.TotalWayPoints; i++)
				{
					spriteBatch.Draw(Game1.square, new Vector2((int)this.wayPointPosition[i].X, (int)this.wayPointPosition[i].Y), new Rectangle(0, 0, 72, 32), Color.White * 0.3f, 0f, new Vector2(32f, 16f), 1f, SpriteEffects.None, 10f);
					spriteBatch.Draw(Game1.npcsheet, new Vector2((int)this.wayPointPosition[i].X - 20, (int)this.wayPointPosition[i].Y + 4), new Rectangle(sheetX, sheetY, 32, 32), Color.White, 0f, this.Center, 1f, this.Se, 11f);
					spriteBatch.DrawString(Game1.font0b, "Wp " + (i + 1).ToString(), new Vector2((int)this.wayPointPosition[i].X, (int)this.wayPointPosition[i].Y) + new Vector2(-8f, -6f), Color.Black, 0f, Vector2.Zero, 1f, SpriteEffects.None, 12.1f);
				}
				if (Input.IsKeyDown(Keys.K))
				{
					spriteBatch.Draw(Game1.square, new Vector2((int)this.Position.X, (int)this.Position.Z), new Rectangle(0, 0, this.proxRadius.X * 2, this.proxRadius.Y * 2), Color.Red * 0.2f, 0f, new Vector2(this.proxRadius.X, this.proxRadius.Y), 1f, this.Se, this.Position.Z - 16f);
				}
			}
		}
		public override void Draw_Lights(SpriteBatch spriteBatch)
		{
			// Glow for ID 49 and visible ghosts; its opacity falls as ypos rises, for example ypos
			// 16 gives 0.4 − 16/140 ≈ 0.29.
			if (base.IDNumber == 49 || (this.isGhost == 1 && Game1.player.ghostTimer > 0) || this.isGhost == 2)
			{
				spriteBatch.Draw(Game1.masterTileset, new Vector2((int)this.Position.X, (int)this.Position.Z - this.ypos), new Rectangle(368, 776, 122, 125), Color.White * (0.4f - this.ypos / 140f) * this.Alpha, 0f, new Vector2(61f, 77f), new Vector2(2.2f, 2.7f), this.Se, 1f);
			}
		}
		public void extraDraw(SpriteBatch spriteBatch)
		{
			if (Game1.objectEditor.debugging)
			{
				for (int i = 0; i < this.TotalWayPoints; i++)
				{
					spriteBatch.Draw(Game1.square, new Vector2((int)this.wayPointPosition[i].X, (int)this.wayPointPosition[i].Y), new Rectangle(0, 0, 72, 32), Color.White * 0.7f, 0f, new Vector2(32f, 16f), 1f, SpriteEffects.None, 9.9f);
				}
			}
		}
		/// <summary>
		/// Editor preview at 4× scale, layered by the camera centre and the mouse's Y position.
		/// </summary>
		public override void Draw(SpriteBatch spriteBatch, Vector2 position)
		{
			float depth = (int)Game1.Camera.Center.Y - 360 + Input.MousePosition.Y;
			if (Input.IsKeyDown(Keys.RightShift) || Input.IsKeyDown(Keys.LeftShift))
			{
				depth = depth / 64f * 64f;
			}
			depth = depth / 4f * 4f;
			spriteBatch.Draw(Game1.npcsheet, new Vector2((int)position.X, (int)position.Y), new Rectangle(0, 0, 32, 32), Color.White, 0f, this.Center, 4f, SpriteEffects.None, depth);
		}
		public override void WeaponCollision(int damage, LevelObject.WeaponTypes damageType)
		{
			// The reaction is skipped for silent NPCs (linePointer −1), ID 49 and IDs 87 and up.
			if (this.lasthit != Game1.player.SwordSwipeNumberObj && this.linePointer != -1 && base.IDNumber != 49 && base.IDNumber < 87)
			{
				this.lasthit = Game1.player.SwordSwipeNumberObj;
				this.Scale = 4f;
				base.bounce(4.5f, 0.2f, 1);
				if (Game1.LevelName == "overworld-20x20.tmx" && Game1.RandomNumber.Next(10) > 7)
				{
					DialogLibrary.RunLine(200);
				}
			}
		}
	}
}
