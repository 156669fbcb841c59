/*
 * Drives a boss enemy as a frame-timed state machine. Update adds scaled elapsed milliseconds to
 * Timer and steps Frame whenever a per-state threshold is passed. Inside each attack, SecondTimer
 * counts loops until the boss returns to Idle, which picks the next attack from a fixed rotation.
 * Three thrown-sword boomerangs live in parallel arrays indexed by slot and are simulated after
 * the state machine on every update, whatever the animation. Gravity, landing effects, facing and
 * the base update run last. Draw reads the same Animation, Frame and Row to pick a sprite region,
 * while the collision and damage overrides push bodies apart and cap incoming damage.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
	/// <summary>
	/// Position.X and Position.Z are ground-plane coordinates and Position.Y is height above the
	/// floor; Draw places the sprite at Z minus Y, so height lifts it on screen.
	/// </summary>
	public class BossMinoChrys : Enemy
	{
		/// <summary>
		/// Index into the attack rotation in Update. Idle increments it before choosing, so the
		/// starting value 2 makes the first attack 3 (ChargeSlash), and reaching 6 resets it to -1
		/// so the next pick is 0.
		/// </summary>
		private int attack = 2;

		/// <summary>
		/// Current state of the machine; Idle is the first enum entry, so the default value starts
		/// the boss idling.
		/// </summary>
		private BossMinoChrys.Animations Animation;

		private Vector3 desVel = Vector3.Zero;

		/// <summary>
		/// Milliseconds since the last whirling sound, shared by all three boomerangs, so one sound
		/// plays every 250 ms while any of them is in flight.
		/// </summary>
		private int boomerangSFXTimer;

		/// <summary>
		/// Ground point of each boomerang slot: X holds world X and Y holds world Z, matching how
		/// Update subtracts it from Position.X and Position.Z.
		/// </summary>
		private Vector2[] boomerangPosition = new Vector2[]
		{
			Vector2.Zero,
			Vector2.Zero,
			Vector2.Zero
		};

		/// <summary>
		/// Recomputed on every update from the slot's angle and power rather than integrated.
		/// </summary>
		private Vector2[] boomerangVelocity = new Vector2[]
		{
			Vector2.Zero,
			Vector2.Zero,
			Vector2.Zero
		};

		/// <summary>
		/// Spin angle used only for drawing; it grows by π/4 every 30 ms.
		/// </summary>
		private float[] boomerangRotation = new float[3];

		private int[] boomerangTimer = new int[3];

		/// <summary>
		/// 0 inactive, 1 flying outward along a fixed angle, 2 homing back; IdleNoSword waits until
		/// all three are 0.
		/// </summary>
		private int[] boomerangState = new int[3];

		/// <summary>
		/// Speed scalar per slot: it falls from 11 while outbound and rises from 1 toward 8 while
		/// returning.
		/// </summary>
		private float[] boomPow = new float[3];

		/// <summary>
		/// Launch angle, fixed at the moment of the throw.
		/// </summary>
		private float[] boomRot = new float[3];

		/// <summary>
		/// Set while ChargeSlash loops its wind-up frames; the frame-7 bolts and dash fire only if
		/// the frame-6 branch has not already cleared it.
		/// </summary>
		private bool addbolts;

		/// <summary>
		/// Counts completed hops in SwordInGround and completed dashes in SlashDash; both states
		/// stop at three, and Idle resets it when it picks an attack.
		/// </summary>
		private int slashDashCounter;

		public BossMinoChrys(Vector3 position)
		{
			this.Name = "BossMinoChrys";
			this.Position = position;
			this.StartPosition = position;
			this.Health = 70;
			this.Timer = 0;
			this.Row = 0;
			this.Size = new Vector3(14f, 16f, 8f);
			this.FrameSize = new Point(32, 32);
			this.Center = new Vector2(16f, 24f);
			this.DamageOffset = 256;
			this.GrappleOutcome = 2;
			// With USE_TAOS the sprite region comes from a lookup keyed by Name plus ".png", and
			// the early return skips loading a separate texture; otherwise the boss's own texture
			// is loaded by name.
			if (Game1.USE_TAOS)
			{
				this.TextureOffset = Game1.TextureOffsets_Enemies[this.Name + ".png"];
				return;
			}
			this.Sprite = Game1.content.Load<Texture2D>("Sprites/Bosses/" + this.Name);
		}

		/// <summary>
		/// Fires a fan of five bolts at speed 8 toward the player, at angle offsets of -0.6, -0.3,
		/// 0, +0.3 and +0.6 radians, spawned 32 units to the facing side. The inner pair start 1.5
		/// velocities (12 units) along their path and the centre bolt 3 velocities (24 units), so
		/// the fan leaves staggered with the centre leading.
		/// </summary>
		private void shootBolts()
		{
			this.addbolts = false;
			int offsetX = 32;
			// Mirrors the spawn offset when the sprite faces left, so bolts leave from the side
			// the boss faces.
			if (this.Se == SpriteEffects.FlipHorizontally)
			{
				offsetX *= -1;
			}
			float rotationToPlayer = this.GetRotationToPlayer();
			Vector2 direction = this.AngleToVector(rotationToPlayer - 0.3f) * 8f;
			B_MinoBolt innerLeftBolt = new B_MinoBolt(this.Position + new Vector3((float)offsetX, 0f, 0f) + new Vector3(direction.X, 0f, direction.Y) * 1.5f, new Vector3(direction.X, 0f, direction.Y));
			direction = this.AngleToVector(rotationToPlayer + 0.3f) * 8f;
			B_MinoBolt innerRightBolt = new B_MinoBolt(this.Position + new Vector3((float)offsetX, 0f, 0f) + new Vector3(direction.X, 0f, direction.Y) * 1.5f, new Vector3(direction.X, 0f, direction.Y));
			direction = this.AngleToVector(rotationToPlayer - 0.6f) * 8f;
			B_MinoBolt outerLeftBolt = new B_MinoBolt(this.Position + new Vector3((float)offsetX, 0f, 0f), new Vector3(direction.X, 0f, direction.Y));
			direction = this.AngleToVector(rotationToPlayer + 0.6f) * 8f;
			B_MinoBolt outerRightBolt = new B_MinoBolt(this.Position + new Vector3((float)offsetX, 0f, 0f), new Vector3(direction.X, 0f, direction.Y));
			direction = this.AngleToVector(rotationToPlayer) * 8f;
			B_MinoBolt centerBolt = new B_MinoBolt(this.Position + new Vector3((float)offsetX, 0f, 0f) + new Vector3(direction.X, 0f, direction.Y) * 3f, new Vector3(direction.X, 0f, direction.Y));
			Game1.Projectiles.Add(innerLeftBolt);
			Game1.Projectiles.Add(innerRightBolt);
			Game1.Projectiles.Add(centerBolt);
			Game1.Projectiles.Add(outerLeftBolt);
			Game1.Projectiles.Add(outerRightBolt);
		}

		public override void Update(GameTime gameTime)
		{
			// Tweens advance before the dialogue check, so scheduled flashes and sand pillars keep
			// running while talk pauses the rest of the boss.
			this.tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
			// Pending dialogue or narration freezes the boss: no animation, boomerang, gravity or
			// BaseUpdate work runs this update.
			if (Game1.Dialoger.DLines.Count > 0 || Game1.Narrator.DLines.Count > 0)
			{
				return;
			}
			if (this.Animation == BossMinoChrys.Animations.Idle)
			{
				// Each state follows this pattern: add scaled milliseconds, and once Timer passes
				// the threshold (120 ms here), advance Frame and reset Timer to 0, discarding any
				// leftover time.
				this.Timer += (int)((float)gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
				if (this.Timer > 120)
				{
					this.Timer = 0;
					this.Frame++;
					// Turns toward the player only on frame 1 of the first idle loop, so the boss
					// re-faces once per idle cycle.
					if (this.Frame == 1 && this.SecondTimer == 0)
					{
						this.Se = SpriteEffects.None;
						if (Game1.player.Position.X < this.Position.X)
						{
							this.Se = SpriteEffects.FlipHorizontally;
						}
					}
					if (this.Frame > 3)
					{
						this.Frame = 0;
					}
					this.SecondTimer++;
					// After six frame ticks (about 6 × 120 ms) idle ends. The resets mean every
					// attack starts at frame 0, row 0, with the hop/dash count cleared.
					if (this.SecondTimer > 5)
					{
						this.Row = 0;
						this.Frame = 0;
						this.Timer = 0;
						this.SecondTimer = 0;
						this.slashDashCounter = 0;
						this.Se = SpriteEffects.None;
						if (Game1.player.Position.X < this.Position.X)
						{
							this.Se = SpriteEffects.FlipHorizontally;
						}
						// Rotation: 0 RaiseSword, 1 SwordSlam, 2 ThrowSword, 3 ChargeSlash, 4
						// SwordSlam, 5 SwordInGround, 6 SlashDash, then back to 0, so SwordSlam
						// occurs twice per cycle.
						this.attack++;
						if (this.attack == 0)
						{
							this.Animation = BossMinoChrys.Animations.RaiseSword;
							return;
						}
						if (this.attack == 1)
						{
							this.Animation = BossMinoChrys.Animations.SwordSlam;
							return;
						}
						if (this.attack == 2)
						{
							this.Animation = BossMinoChrys.Animations.ThrowSword;
							return;
						}
						if (this.attack == 3)
						{
							this.Animation = BossMinoChrys.Animations.ChargeSlash;
							return;
						}
						if (this.attack == 4)
						{
							this.Animation = BossMinoChrys.Animations.SwordSlam;
							return;
						}
						if (this.attack == 5)
						{
							this.Animation = BossMinoChrys.Animations.SwordInGround;
							Game1.playSoundCue("hop_6");
							// SwordInGround begins with this upward hop; its landing, handled
							// after gravity below, triggers the sand pillars.
							this.Velocity.Y = 8f;
							return;
						}
						if (this.attack == 6)
						{
							this.attack = -1;
							this.Animation = BossMinoChrys.Animations.SlashDash;
							return;
						}
						// Any other value resets the rotation and leaves the boss idle for another
						// cycle.
						this.attack = -1;
						return;
					}
				}
			}
			else if (this.Animation == BossMinoChrys.Animations.IdleNoSword)
			{
				this.Timer += (int)((float)gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
				if (this.Timer > 120)
				{
					this.Timer = 0;
					this.Frame++;
					if (this.Frame > 3)
					{
						this.Frame = 0;
					}
					this.SecondTimer++;
					// Stays here until every boomerang is caught. Setting SecondTimer to 6 makes
					// the very next Idle tick exceed 5 and choose an attack without a full idle
					// pause.
					if (this.boomerangState[0] == 0 && this.boomerangState[1] == 0 && this.boomerangState[2] == 0)
					{
						this.Row = 0;
						this.Frame = 0;
						this.Timer = 0;
						this.SecondTimer = 6;
						this.Animation = BossMinoChrys.Animations.Idle;
					}
				}
			}
			else if (this.Animation == BossMinoChrys.Animations.MakeBubbles)
			{
				this.Row = 2;
				this.Timer += (int)((float)gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
				if (this.Timer > 80)
				{
					this.Timer = 0;
					this.Frame++;
					if (this.Frame == 5)
					{
						// The bubble starts 32 units back in Z and is marked not to be saved with
						// the map.
						SlimeBubble slimeBubble = new SlimeBubble(this.Position - new Vector3(0f, 0f, 32f));
						// Each loop turns the launch angle by π/4, so eight loops (SecondTimer 0
						// to 7) spread bubbles around a full circle.
						Vector2 direction = this.AngleToVector(3.5342917f - (float)this.SecondTimer * 0.7853982f) * 2f;
						slimeBubble.Velocity = new Vector3(direction.X, 0f, direction.Y);
						slimeBubble.SaveToMap = false;
						Game1.CurrentLevel.LevelObjects.Add(slimeBubble);
					}
					if (this.Frame > 5)
					{
						// Frames 4 and 5 loop, and each pass through frame 5 spawns one bubble.
						this.Frame = 4;
						this.SecondTimer++;
						if (this.SecondTimer > 7)
						{
							this.SecondTimer = 0;
							this.Animation = BossMinoChrys.Animations.Idle;
							this.Row = 2;
							this.Frame = 0;
						}
					}
				}
			}
			else if (this.Animation == BossMinoChrys.Animations.Helicopter)
			{
				this.Timer += (int)((float)gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
				if (this.Timer > 70)
				{
					this.Timer = 0;
					this.Frame++;
					if (this.Frame > 3)
					{
						this.Frame = 1;
						this.SecondTimer++;
						if (this.SecondTimer > 10)
						{
							this.Animation = BossMinoChrys.Animations.Idle;
							this.Row = 0;
							this.Frame = 0;
							this.Timer = 0;
							this.SecondTimer = 0;
						}
					}
					// Re-aims at the player at speed 4 on every frame tick, so the spin keeps
					// chasing.
					this.Velocity = this.GetVelocityToPlayer(4f, 0, 0);
				}
			}
			else if (this.Animation == BossMinoChrys.Animations.Slash)
			{
				this.Timer += (int)((float)gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
				if (this.Timer > 70)
				{
					this.Timer = 0;
					this.Frame++;
					// Together these conditions reduce to Frame passing 6.
					if (this.Frame != 3 && this.Frame != 4 && this.Frame > 6)
					{
						this.Animation = BossMinoChrys.Animations.Idle;
						this.Row = 0;
						this.Frame = 0;
						this.Timer = 0;
						this.SecondTimer = 0;
					}
				}
			}
			else if (this.Animation == BossMinoChrys.Animations.RaiseSword)
			{
				this.Timer += (int)((float)gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
				if (this.Timer > 70)
				{
					this.Timer = 0;
					this.Frame++;
					if (this.Frame == 1)
					{
						Game1.playSoundCue("blank144");
					}
					// Frames 4 to 6 loop, and each arrival at frame 7 counts a pass. Passes 2
					// through 10 each fire one bolt, nine in all, and the first pass is a silent
					// wind-up.
					if (this.Frame == 7)
					{
						this.SecondTimer++;
						if (this.SecondTimer < 11)
						{
							this.Frame = 4;
							if (this.SecondTimer > 1)
							{
								// The bolt starts 55 units up-screen (negative Z) and beside the
								// boss, mirrored by facing, and flies at speed 10.
								int offsetX = 16;
								if (this.Se == SpriteEffects.FlipHorizontally)
								{
									offsetX *= -1;
								}
								Vector3 boltPosition = this.Position + new Vector3((float)(offsetX - 10), 0f, -55f);
								Game1.Camera.Shake(10f, 0.97f);
								Game1.makeLightOrb(boltPosition, 10, 0.15f, 0f, 0f);
								Game1.makeParticleExplosion(boltPosition, new Color(248, 247, 73), 10, 20, 0.5f);
								Game1.makeRadialLight(boltPosition, new Color(248, 247, 73), 8, 1f, 0f, 0.1f);
								Game1.Projectiles.Add(new B_MinoBolt(boltPosition, this.GetVelocityToPlayer(10f, offsetX, -40)));
							}
						}
					}
					else if (this.Frame > 7)
					{
						// Once SecondTimer reaches 11, frame 7 is left as is, so the next tick
						// reaches 8 and lands here.
						this.Animation = BossMinoChrys.Animations.Idle;
						this.Row = 0;
						this.Frame = 0;
						this.Timer = 0;
						this.SecondTimer = 0;
					}
				}
			}
			else if (this.Animation == BossMinoChrys.Animations.ThrowSword)
			{
				this.Timer += (int)((float)gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
				if (this.Timer > 70)
				{
					this.Timer = 0;
					this.Frame++;
					if (this.Frame == 3)
					{
						// SecondTimer doubles as the slot index 0 to 2, so each of the three
						// throws launches its own boomerang from the boss toward the player at
						// power 11.
						this.boomerangPosition[this.SecondTimer] = this.PositionV2();
						this.boomRot[this.SecondTimer] = this.GetRotationToPlayer();
						this.boomPow[this.SecondTimer] = 11f;
						this.boomerangState[this.SecondTimer] = 1;
						Game1.playSoundCue("blank136");
					}
					else if (this.Frame == 5)
					{
						// A negative Timer adds a pause: it must climb from -300 past 70, about
						// 370 ms, before the next frame.
						this.Timer = -300;
					}
					else if (this.Frame > 5)
					{
						if (this.SecondTimer < 2)
						{
							this.SecondTimer++;
							this.Frame = 0;
						}
						else
						{
							// After the third throw, the boss waits sword-less until all
							// boomerangs return.
							this.Animation = BossMinoChrys.Animations.IdleNoSword;
							this.Row = 0;
							this.Frame = 0;
							this.Timer = 0;
							this.SecondTimer = 0;
						}
					}
				}
			}
			else if (this.Animation == BossMinoChrys.Animations.ChargeSlash)
			{
				this.Timer += (int)((float)gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
				if (this.Timer > 70)
				{
					this.Timer = 0;
					this.Frame++;
					if (this.Frame == 1)
					{
						Game1.playSoundCue("blank187");
						Game1.makeLightOrb(this.Position, 0, 0.5f, 0f, 20f);
					}
					// Frames 4 and 5 loop three times as a charge-up; frame 6 is reachable only
					// once SecondTimer is 3.
					if (this.Frame > 5 && this.SecondTimer < 3)
					{
						this.SecondTimer++;
						this.Frame = 4;
						this.addbolts = true;
					}
					if (this.Frame == 6)
					{
						// If the player's Z exceeds the boss's, the fan fires at frame 6 and
						// clearing addbolts skips frame 7. Otherwise, frame 7 brings the fan,
						// flash, shake and a lunge toward the player at speed 12.
						if (Game1.player.Position.Z > this.Position.Z)
						{
							this.shootBolts();
							this.addbolts = false;
						}
					}
					else if (this.Frame == 7 && this.addbolts)
					{
						this.shootBolts();
						Game1.playSoundCue("blank179");
						// Schedules a repeating 0.05 s timer whose begin callback adds a light orb
						// at the boss's position at that moment, giving a brief flicker that
						// follows the lunge.
						this.tweener.Timer(0.05f, 0f).OnBegin(delegate
						{
							Game1.makeLightOrb(this.Position, 10, 0.15f, 0f, 0f);
						}).Repeat(4);
						Game1.Camera.Shake(10f, 0.97f);
						Game1.makeParticleExplosion(this.Position, new Color(248, 247, 73), 20, 20, 0.5f);
						this.Velocity = this.GetVelocityToPlayer(12f, 0, 0);
					}
					if (this.Frame > 10)
					{
						this.Animation = BossMinoChrys.Animations.Idle;
						this.Row = 0;
						this.Frame = 0;
						this.Timer = 0;
						this.SecondTimer = 0;
					}
				}
			}
			else if (this.Animation == BossMinoChrys.Animations.SwordSlam)
			{
				this.Timer += (int)((float)gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
				if (this.Timer > 80)
				{
					this.Timer = 0;
					this.Frame++;
					// Frame 2 launches a leap toward the player, at speed 12 horizontally and 12
					// upward.
					if (this.Frame == 2)
					{
						Game1.playSoundCue("blank171");
						this.Velocity = this.GetVelocityToPlayer(12f, 0, 0);
						this.Velocity.Y = 12f;
					}
					else if (this.Frame > 3 && this.Velocity.Y > 0f)
					{
						// Holds frame 3 while rising and frame 4 while still more than 1 unit up;
						// the ground check after gravity moves the slam to frame 5 on landing.
						this.Frame = 3;
					}
					else if (this.Frame > 4 && this.Position.Y > 1f)
					{
						this.Frame = 4;
					}
					else if (this.Frame > 9)
					{
						// Three slams (SecondTimer 0 to 2) run before the boss idles.
						if (this.SecondTimer < 2)
						{
							this.SecondTimer++;
							this.Frame = 0;
						}
						else
						{
							this.Animation = BossMinoChrys.Animations.Idle;
							this.Row = 0;
							this.Frame = 0;
							this.Timer = 0;
							this.SecondTimer = 0;
						}
					}
				}
			}
			else if (this.Animation == BossMinoChrys.Animations.SwordInGround)
			{
				this.Timer += (int)((float)gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
				if (this.Timer > 70)
				{
					this.Timer = 0;
					this.Frame++;
					// Holds frame 3 in the air; landing below jumps to frame 4 and sets a 500 ms
					// pause.
					if (this.Frame > 3 && this.Position.Y > 0f)
					{
						this.Frame = 3;
					}
					if (this.Frame > 7)
					{
						// Three hops in total, and each landing spawns a new set of pillars.
						this.slashDashCounter++;
						if (this.slashDashCounter < 3)
						{
							this.Frame = 0;
							Game1.playSoundCue("hop_6");
							this.Velocity.Y = 8f;
						}
						else
						{
							this.Animation = BossMinoChrys.Animations.Idle;
							this.Row = 0;
							this.Frame = 0;
							this.Timer = 0;
							this.SecondTimer = 0;
						}
					}
				}
			}
			else if (this.Animation == BossMinoChrys.Animations.SlashDash)
			{
				this.Timer += (int)((float)gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
				if (this.Timer > 70)
				{
					this.Timer = 0;
					this.Frame++;
					if (this.Frame == 1)
					{
						Game1.playSoundCue("blank187");
						Game1.makeLightOrb(this.Position, 0, 0.5f, 0f, 20f);
					}
					// Frames 4 and 5 loop twice as wind-up before the dash at frame 6.
					if (this.Frame > 5 && this.SecondTimer < 2)
					{
						this.SecondTimer++;
						this.Frame = 4;
					}
					if (this.Frame == 6)
					{
						this.tweener.Timer(0.05f, 0f).OnBegin(delegate
						{
							Game1.makeLightOrb(this.Position, 10, 0.15f, 0f, 0f);
						}).Repeat(4);
						Game1.playSoundCue("blank179");
						Game1.Camera.Shake(10f, 0.97f);
						Game1.makeParticleExplosion(this.Position, new Color(248, 247, 73), 20, 20, 0.5f);
						this.Velocity = this.GetVelocityToPlayer(12f, 0, 0);
					}
					if (this.Frame == 10)
					{
						// Adds a pause of about 570 ms (Timer climbing from -500 past 70) before
						// the dash ends.
						this.Timer = -500;
					}
					if (this.Frame > 10)
					{
						// Stops the dash; three dashes run before Idle, each restarting from frame
						// 0 with a fresh wind-up.
						this.Velocity = Vector3.Zero;
						this.slashDashCounter++;
						if (this.slashDashCounter < 3)
						{
							this.Frame = 0;
							this.SecondTimer = 0;
						}
						else
						{
							this.Animation = BossMinoChrys.Animations.Idle;
							this.Row = 0;
							this.Frame = 0;
							this.Timer = 0;
							this.SecondTimer = 0;
						}
					}
				}
				// Runs on every update rather than per frame tick, so dust trails the boss through
				// dash frames 6 to 9, placed up to 16 units either side in X and from 4 behind to
				// 12 ahead in Z.
				if (this.Frame > 5 && this.Frame < 10)
				{
					Game1.Particles.Add(new P_Dust(new Vector3((float)Game1.RandomNumber.Next((int)this.Position.X - 16, (int)this.Position.X + 16), 0f, (float)Game1.RandomNumber.Next((int)this.Position.Z - 4, (int)this.Position.Z + 12)), new Vector3(Game1.RandomFloat(-100, 100, 100f), 0f, Game1.RandomFloat(-100, 100, 100f)), new Vector3(2f, 0f, 2f), Color.White, 0, 0));
				}
			}
			// Boomerangs are simulated here regardless of the current animation, so they keep
			// flying after ThrowSword hands over to IdleNoSword.
			if (this.boomerangState[0] > 0 || this.boomerangState[1] > 0 || this.boomerangState[2] > 0)
			{
				this.boomerangSFXTimer += (int)((float)gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
				if (this.boomerangSFXTimer > 250)
				{
					this.boomerangSFXTimer = 0;
					Game1.playSoundCue("slash_5");
				}
				for (int i = 0; i < 3; i++)
				{
					if (this.boomerangState[i] > 0)
					{
						this.boomerangTimer[i] += (int)((float)gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
						if (this.boomerangTimer[i] > 30)
						{
							this.boomerangTimer[i] = 0;
							this.boomerangRotation[i] += 0.7853982f;
						}
						if (this.boomerangState[i] == 1)
						{
							// Outbound flight keeps the fixed launch angle while speed falls 0.1
							// per update from 11. After about ninety updates it reaches 2, and the
							// boomerang switches to homing at speed 1.
							this.boomerangVelocity[i] = this.AngleToVector(this.boomRot[i]) * this.boomPow[i];
							this.boomerangPosition[i] += this.boomerangVelocity[i] * Game1.TimeDelta;
							if (this.boomPow[i] > 2f)
							{
								this.boomPow[i] = this.boomPow[i] - 0.1f;
							}
							else
							{
								this.boomerangState[i] = 2;
								this.boomPow[i] = 1f;
							}
						}
						else if (this.boomerangState[i] == 2)
						{
							// When homing, the angle to the boss is recomputed every update, and
							// speed grows by 0.15 per update to just over 8, so the boomerang
							// curves onto a moving boss.
							float angleToBoss = this.VectorToAngle(new Vector2(this.Position.X - this.boomerangPosition[i].X, this.Position.Z - this.boomerangPosition[i].Y));
							if (this.boomPow[i] < 8f)
							{
								this.boomPow[i] = this.boomPow[i] + 0.15f;
							}
							this.boomerangVelocity[i] = this.AngleToVector(angleToBoss) * this.boomPow[i];
							this.boomerangPosition[i] += this.boomerangVelocity[i] * Game1.TimeDelta;
							// A catch within 48 units frees the slot and sets AttackTimer to 2300.
							if (Vector2.Distance(this.PositionV2(), this.boomerangPosition[i]) < 48f)
							{
								this.boomerangState[i] = 0;
								this.AttackTimer = 2300;
								Game1.playSoundCue("blank106");
							}
						}
						// In either flight state, a boomerang within 48 units of the player deals
						// 2 damage with knockback 8 from its ground point; this check repeats on
						// every update of overlap.
						if (Vector2.Distance(this.boomerangPosition[i], Game1.player.PositionV2()) < 48f)
						{
							Game1.player.DamageMe(new Vector3(this.boomerangPosition[i].X, 0f, this.boomerangPosition[i].Y), 2, 8f, false);
						}
					}
				}
			}
			// Weaker velocity decay during SwordSlam and SlashDash lets those lunges carry farther
			// than other movement.
			if (this.Animation == BossMinoChrys.Animations.SwordSlam)
			{
				this.VelocityToZero(0.075f);
			}
			else if (this.Animation == BossMinoChrys.Animations.SlashDash)
			{
				this.VelocityToZero(0.075f);
			}
			else
			{
				this.VelocityToZero(0.2f);
			}
			this.PositionPlusVelocities(0.4f);
			// Gravity of 0.6 per scaled update, with falling speed capped at 14.
			if (this.Velocity.Y > -14f)
			{
				this.Velocity.Y -= 0.6f * Game1.TimeDelta;
			}
			this.Position.Y += this.Velocity.Y * Game1.TimeDelta;
			if (this.Position.Y < 0f)
			{
				this.Position.Y = 0f;
				// Slam impact: a shockwave 32 units to the facing side, camera shake, and 1 damage
				// to the player if within 100 units. Only frames 3 and 4, which the slam holds
				// while airborne, qualify.
				if (this.Animation == BossMinoChrys.Animations.SwordSlam && this.Frame > 2 && this.Frame < 5)
				{
					this.Frame = 5;
					this.Velocity = Vector3.Zero;
					Game1.Camera.Shake(10f, 0.97f);
					Game1.playSoundCue("blank180");
					if (this.Se == SpriteEffects.None)
					{
						Game1.Particles.Add(new Shockwave(this.Position + new Vector3(32f, 0f, 0f), 0f, 8, 0));
					}
					else
					{
						Game1.Particles.Add(new Shockwave(this.Position - new Vector3(32f, 0f, 0f), 0f, 15, 0));
					}
					if (this.GetDistanceToPlayer() < 100)
					{
						Game1.player.DamageMe(this.Position, 1, 8f, false);
					}
				}
				// Impact: the boss stops, pauses 500 ms, and sends three lines of sand pillars
				// toward the player and 45° either side. The directions are fixed at landing.
				if (this.Animation == BossMinoChrys.Animations.SwordInGround && this.Frame < 4)
				{
					this.Frame = 4;
					this.Timer = -500;
					this.Velocity = Vector3.Zero;
					Game1.Particles.Add(new Shockwave(this.Position, 0f, 8, 0));
					Game1.makeRadialLight(this.Position + new Vector3(0f, 0f, 64f), new Color(248, 247, 73), 8, 1f, 0f, 0.1f);
					Game1.playSoundCue("blank180");
					// c counts pillar steps. Every 0.15 s, three pillars appear c × 55 units out
					// along each line, so c from 1 to 9 reaches 495 units; at 10,
					// CancelAndComplete on the boss's tweener ends the otherwise endless repeat.
					int c = 1;
					Game1.Camera.Shake(20f, 0.98f);
					Vector3 vel = this.GetVelocityToPlayer(55f, 0, 0);
					float angleToPlayer = this.VectorToAngle(new Vector2(Game1.player.Position.X - this.Position.X, Game1.player.Position.Z - this.Position.Z));
					Vector2 direction = this.AngleToVector(angleToPlayer - 0.7853982f) * 55f;
					Vector3 v = new Vector3(direction.X, 0f, direction.Y);
					angleToPlayer = this.VectorToAngle(new Vector2(Game1.player.Position.X - this.Position.X, Game1.player.Position.Z - this.Position.Z));
					direction = this.AngleToVector(angleToPlayer + 0.7853982f) * 55f;
					Vector3 v2 = new Vector3(direction.X, 0f, direction.Y);
					this.tweener.Timer(0.15f, 0f).OnBegin(delegate
					{
						Game1.Particles.Add(new P_SandPillar(this.Position + vel * (float)c));
						Game1.Particles.Add(new P_SandPillar(this.Position + v * (float)c));
						Game1.Particles.Add(new P_SandPillar(this.Position + v2 * (float)c));
						c++;
						if (c == 10)
						{
							this.tweener.CancelAndComplete();
						}
					}).Repeat(-1);
				}
				// Clears vertical speed on the ground each update, so gravity does not build up
				// while standing.
				this.Velocity.Y = 0f;
			}
			// Facing follows horizontal motion; zero X velocity keeps the last facing, including
			// the one Idle set toward the player.
			if (this.Velocity.X < 0f)
			{
				this.Se = SpriteEffects.FlipHorizontally;
			}
			else if (this.Velocity.X > 0f)
			{
				this.Se = SpriteEffects.None;
			}
			this.BaseUpdate(gameTime.ElapsedGameTime.Milliseconds, -1);
		}

		/// <summary>
		/// Source rectangles are offset by TextureOffset and DamageHeight, using 32×32 cells for
		/// idle and throw poses and 64×48 cells for the large sword poses. Layer depth follows
		/// ground Z. States without a branch here draw only the shadow and boomerangs.
		/// </summary>
		public override void Draw(SpriteBatch spriteBatch)
		{
			if (this.Animation == BossMinoChrys.Animations.Idle || this.Animation == BossMinoChrys.Animations.Walk)
			{
				spriteBatch.Draw(this.Sprite, new Vector2((float)((int)this.Position.X), (float)((int)this.Position.Z - (int)this.Position.Y)), new Rectangle(this.TextureOffset.X + this.Frame * 32, this.TextureOffset.Y + this.DamageHeight + this.Row * 32, 32, 32), Color.White, 0f, new Vector2(16f, 21f), this.Scale, this.Se, this.Position.Z + this.Zdepth);
			}
			else if (this.Animation == BossMinoChrys.Animations.IdleNoSword || this.Animation == BossMinoChrys.Animations.WalkNoSword)
			{
				// The no-sword poses sit one 32-pixel row below the normal idle row.
				spriteBatch.Draw(this.Sprite, new Vector2((float)((int)this.Position.X), (float)((int)this.Position.Z - (int)this.Position.Y)), new Rectangle(this.TextureOffset.X + this.Frame * 32, this.TextureOffset.Y + this.DamageHeight + 32 + this.Row * 32, 32, 32), Color.White, 0f, new Vector2(16f, 21f), this.Scale, this.Se, this.Position.Z + this.Zdepth);
			}
			else if (this.Animation == BossMinoChrys.Animations.SwordInGround)
			{
				spriteBatch.Draw(this.Sprite, new Vector2((float)((int)this.Position.X), (float)((int)this.Position.Z - (int)this.Position.Y)), new Rectangle(this.TextureOffset.X + 416 + this.Frame * 32, this.TextureOffset.Y + this.DamageHeight, 32, 32), Color.White, 0f, new Vector2(16f, 21f), this.Scale, this.Se, this.Position.Z + this.Zdepth);
			}
			else if (this.Animation == BossMinoChrys.Animations.RaiseSword)
			{
				spriteBatch.Draw(this.Sprite, new Vector2((float)((int)this.Position.X), (float)((int)this.Position.Z - (int)this.Position.Y)), new Rectangle(this.TextureOffset.X + this.Frame * 32, this.TextureOffset.Y + this.DamageHeight + 64 + this.Row * 48, 32, 48), Color.White, 0f, new Vector2(16f, 28f), this.Scale, this.Se, this.Position.Z + this.Zdepth);
			}
			else if (this.Animation == BossMinoChrys.Animations.Helicopter)
			{
				spriteBatch.Draw(this.Sprite, new Vector2((float)((int)this.Position.X), (float)((int)this.Position.Z - (int)this.Position.Y)), new Rectangle(this.TextureOffset.X + this.Frame * 64, this.TextureOffset.Y + this.DamageHeight + 112 + this.Row * 48, 64, 48), Color.White, 0f, new Vector2(32f, 26f), this.Scale, this.Se, this.Position.Z + this.Zdepth);
			}
			else if (this.Animation == BossMinoChrys.Animations.Slash)
			{
				spriteBatch.Draw(this.Sprite, new Vector2((float)((int)this.Position.X), (float)((int)this.Position.Z - (int)this.Position.Y)), new Rectangle(this.TextureOffset.X + 256 + this.Frame * 64, this.TextureOffset.Y + this.DamageHeight + 112 + this.Row * 48, 64, 48), Color.White, 0f, new Vector2(32f, 26f), this.Scale, this.Se, this.Position.Z + this.Zdepth);
			}
			else if (this.Animation == BossMinoChrys.Animations.ThrowSword)
			{
				spriteBatch.Draw(this.Sprite, new Vector2((float)((int)this.Position.X), (float)((int)this.Position.Z - (int)this.Position.Y)), new Rectangle(this.TextureOffset.X + 384 + this.Frame * 32, this.TextureOffset.Y + this.DamageHeight + 32, 32, 32), Color.White, 0f, new Vector2(16f, 21f), this.Scale, this.Se, this.Position.Z + this.Zdepth);
			}
			else if (this.Animation == BossMinoChrys.Animations.ChargeSlash || this.Animation == BossMinoChrys.Animations.SlashDash)
			{
				spriteBatch.Draw(this.Sprite, new Vector2((float)((int)this.Position.X), (float)((int)this.Position.Z - (int)this.Position.Y)), new Rectangle(this.TextureOffset.X + this.Frame * 64, this.TextureOffset.Y + this.DamageHeight + 160, 64, 48), Color.White, 0f, new Vector2(32f, 26f), this.Scale, this.Se, this.Position.Z + this.Zdepth);
			}
			else if (this.Animation == BossMinoChrys.Animations.SwordSlam)
			{
				spriteBatch.Draw(this.Sprite, new Vector2((float)((int)this.Position.X), (float)((int)this.Position.Z - (int)this.Position.Y)), new Rectangle(this.TextureOffset.X + this.Frame * 64, this.TextureOffset.Y + this.DamageHeight + 208, 64, 48), Color.White, 0f, new Vector2(32f, 31f), this.Scale, this.Se, this.Position.Z + this.Zdepth);
			}
			// The shadow is drawn at ground Z, ignoring height, in 30% white at fixed depth 5 plus
			// Zdepth.
			spriteBatch.Draw(this.Sprite, new Vector2((float)((int)this.Position.X), (float)((int)this.Position.Z)), new Rectangle(this.TextureOffset.X + 672, this.TextureOffset.Y + this.DamageHeight, 32, 32), Color.White * 0.3f, 0f, new Vector2(16f, 23f), this.Scale, this.Se, 5f + this.Zdepth);
			for (int i = 0; i < 3; i++)
			{
				if (this.boomerangState[i] > 0)
				{
					// Each boomerang is drawn rotated, 24 pixels above its ground point, with a
					// 30% black copy at ground level as its shadow.
					spriteBatch.Draw(this.Sprite, new Vector2((float)((int)this.boomerangPosition[i].X), (float)((int)this.boomerangPosition[i].Y - 24)), new Rectangle(this.TextureOffset.X + 384, this.TextureOffset.Y, 32, 32), Color.White, this.boomerangRotation[i], new Vector2(16f), this.Scale, this.Se, this.boomerangPosition[i].Y + 0.1f + this.Zdepth);
					spriteBatch.Draw(this.Sprite, new Vector2((float)((int)this.boomerangPosition[i].X), (float)((int)this.boomerangPosition[i].Y)), new Rectangle(this.TextureOffset.X + 384, this.TextureOffset.Y, 32, 32), Color.Black * 0.3f, this.boomerangRotation[i], new Vector2(16f), this.Scale, this.Se, 5.1f + this.Zdepth);
				}
			}
		}

		public override void Die()
		{
			// Ends the fight: advances the main objective, resets TimeDeltaTimer, calls Die on
			// each entry in the projectile list, then tells the throne cutscene where the boss
			// fell.
			Game1.Globals.MainQuestObjective = Globaler.MainGameObjective.lab_fightMK;
			Game1.TimeDeltaTimer = 0;
			for (int i = 0; i < Game1.Projectiles.Count; i++)
			{
				Game1.Projectiles[i].Die();
			}
			this.Alive = false;
			Vector2 v = new Vector2(1384f, 1024f);
			Game1.Globals.ChrysDiedLeft = false;
			// ChrysDiedLeft is true when the boss is left of the player (smaller X), which selects
			// the 768 target instead of 1384.
			if (this.Position.X < Game1.player.Position.X)
			{
				v = new Vector2(768f, 1024f);
				Game1.Globals.ChrysDiedLeft = true;
			}
			if (Game1.CutSceneController != null && Game1.CutSceneController is CS_MinotaurThrone)
			{
				((CS_MinotaurThrone)Game1.CutSceneController).replaceChrys(new Vector3(this.Position.X, 0f, this.Position.Z), v);
			}
		}

		/// <summary>
		/// Pushes the player out along the given axis ("x" or "z") to a gap of twice both sizes;
		/// for example, boss Size.X 14 gives 28 units plus twice the player's Size.X. The player's
		/// velocity on that axis is zeroed. Outside SwordSlam, the boss takes zero-damage knockback
		/// of 6 and bounces if its Scale is below 4.1.
		/// </summary>
		public override void PlayerCollision(string xz, int damage = 1)
		{
			if (xz == "z")
			{
				if (Game1.player.Position.Z > this.Position.Z)
				{
					Game1.player.Position.Z = this.Position.Z + this.Size.Z * 2f + Game1.player.Size.Z * 2f;
				}
				else
				{
					Game1.player.Position.Z = this.Position.Z - this.Size.Z * 2f - Game1.player.Size.Z * 2f;
				}
				Game1.player.Velocity.Z = 0f;
			}
			else if (xz == "x")
			{
				if (Game1.player.Position.X > this.Position.X)
				{
					Game1.player.Position.X = this.Position.X + this.Size.X * 2f + Game1.player.Size.X * 2f;
				}
				else
				{
					Game1.player.Position.X = this.Position.X - this.Size.X * 2f - Game1.player.Size.X * 2f;
				}
				Game1.player.Velocity.X = 0f;
			}
			if (this.Animation != BossMinoChrys.Animations.SwordSlam)
			{
				this.DamageMe(Game1.player.Position, 0, 6f);
				if (this.Scale < 4.1f)
				{
					this.bounce(4.6f, 0.1f, 1);
				}
			}
		}

		public override void CollisionPlayer()
		{
			// Body contact always costs the player 1 point with knockback 8.
			Game1.player.DamageMe(this.Position, 1, 8f, false);
		}

		/// <summary>
		/// Unlike PlayerCollision, this moves the boss, not the player, off the intersecting
		/// rectangle, then damages the player. During SwordSlam the boss keeps its X velocity and
		/// skips the bounce, so the leap carries on.
		/// </summary>
		public override void PlayerCollisionX()
		{
			Rectangle bossRect = this.GetRectangle();
			Rectangle playerRect = Game1.player.GetRectangle();
			if (bossRect.Intersects(playerRect))
			{
				if (this.Position.X > Game1.player.Position.X)
				{
					this.Position.X = Game1.player.Position.X + this.Size.X * 2f + Game1.player.Size.X * 2f;
				}
				else
				{
					this.Position.X = Game1.player.Position.X - this.Size.X * 2f - Game1.player.Size.X * 2f;
				}
				if (this.Animation != BossMinoChrys.Animations.SwordSlam)
				{
					this.Velocity.X = 0f;
					if (this.Scale < 4.1f)
					{
						this.bounce(4.6f, 0.1f, 1);
					}
				}
				this.CollisionPlayer();
			}
		}

		/// <summary>
		/// Same as the X version along Z: the boss is pushed out, and SwordSlam keeps its Z
		/// velocity.
		/// </summary>
		public override void PlayerCollisionZ()
		{
			Rectangle bossRect = this.GetRectangle();
			Rectangle playerRect = Game1.player.GetRectangle();
			if (bossRect.Intersects(playerRect))
			{
				if (this.Position.Z > Game1.player.Position.Z)
				{
					this.Position.Z = Game1.player.Position.Z + this.Size.Z * 2f + Game1.player.Size.Z * 2f;
				}
				else
				{
					this.Position.Z = Game1.player.Position.Z - this.Size.Z * 2f - Game1.player.Size.Z * 2f;
				}
				if (this.Animation != BossMinoChrys.Animations.SwordSlam)
				{
					this.Velocity.Z = 0f;
					if (this.Scale < 4.1f)
					{
						this.bounce(4.6f, 0.1f, 1);
					}
				}
				this.CollisionPlayer();
			}
		}

		public override void DamageMe(Vector3 otherPosition, int damage, float force)
		{
			// Caps each hit at 4, ignores hits while the boss is more than 16 units up, and
			// ignores them while DamageTimer is at least 400.
			if (damage > 4)
			{
				damage = 4;
			}
			if (this.Position.Y > 16f)
			{
				return;
			}
			if (this.DamageTimer >= 400)
			{
				return;
			}
			// Velocity is cleared even for zero-damage knockback, which cancels any dash or leap
			// in progress. Knockback goes into DamageVelocity, pointing away from otherPosition
			// and scaled by force and Weight.
			this.Velocity = Vector3.Zero;
			float angle = this.VectorToAngle(new Vector2(this.Position.X - otherPosition.X, this.Position.Z - otherPosition.Z));
			Vector2 knockback = this.AngleToVector(angle) * force;
			this.DamageVelocity = new Vector3(knockback.X, 0f, knockback.Y) * this.Weight;
			// Because Velocity was just zeroed, this hop of 5 happens whenever force is non-zero.
			if (force != 0f && this.Velocity.Y < 1f)
			{
				this.Velocity.Y = 5f;
			}
			if (damage > 0)
			{
				this.DamageTimer = 400;
				// A one-point hit sets 399, below the 400 the guard above checks, so it does not
				// block the next call the way a larger hit does.
				if (damage == 1)
				{
					this.DamageTimer = 399;
				}
				this.Health -= damage;
				Game1.playSoundCue("blank053");
			}
		}

		public override void UnavoidableDamage(Vector3 otherPosition, int damage, float force)
		{
			// Applies the same cap and then DamageMe, so its airborne and DamageTimer checks still
			// apply.
			if (damage > 4)
			{
				damage = 4;
			}
			this.DamageMe(otherPosition, damage, force);
		}

		/// <summary>
		/// Update has branches for Idle, IdleNoSword, MakeBubbles, Helicopter, Slash, RaiseSword,
		/// ThrowSword, ChargeSlash, SwordSlam, SwordInGround and SlashDash. Draw also pairs Walk
		/// with Idle and WalkNoSword with IdleNoSword.
		/// </summary>
		private enum Animations
		{
			Idle,
			PermaIdle,
			IdleNoSword,
			Walk,
			WalkNoSword,
			RaiseSword,
			Slash,
			Helicopter,
			ThrowSword,
			ChargeSlash,
			SwordSlam,
			MakeBubbles,
			SpitSlime,
			SwordInGround,
			SlashDash
		}
	}
}
