/*
 * Runs one boss enemy as a state machine keyed on Animation. Update scales elapsed time by
 * Game1.TimeDelta, runs the active attack phase, then applies shared movement and BaseUpdate. Draw
 * and Draw_Lights render the body, the decoys and the five laser beams from fields Update fills
 * each frame. Idle steps through a fixed attack cycle indexed by option. StartFight must run
 * first, because nothing acts while Animation is PermaIdle. Die starts a frame-counted explosion
 * that ends the fight, spawns a chest and opens two collision cells.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
	/// <summary>
	/// Boss enemy whose behaviour lives in Update's Animation branches; InitAnimation sets up each
	/// phase and Draw reads the same fields.
	/// </summary>
	public class BossVampire : Enemy
	{
		/// <summary>
		/// Attack-cycle index, advanced before each choice in Idle; -1 makes the next pick 0
		/// (LaserEyes), and it is reset to -1 after Disappear.
		/// </summary>
		int option;
		/// <summary>
		/// Reused as a counter: completed eye-laser cycles in LaserEyes and volleys fired in
		/// ShootOrbs; Idle clears it before each new attack.
		/// </summary>
		int batAmount;
		float leadBatRotation;
		int batStage;
		/// <summary>
		/// Base angle in radians of the five beams, which are spaced 2π/5 apart; it grows by
		/// laser360Velocity once per Update call, not scaled by time.
		/// </summary>
		float laser360Rotation;
		/// <summary>
		/// Current reach of the laser beams; each beam's drawn length is its wall-hit distance
		/// clamped to this value.
		/// </summary>
		int laserLength;
		float laser360Velocity = 0.01f;
		/// <summary>
		/// Rebuilt with exactly five entries (one per beam) each frame of the active laser, and
		/// read by index 0 to 4 in Draw and Draw_Lights.
		/// </summary>
		List<int> laserLengths = new List<int>();
		List<Vector2> LaserEnds = new List<Vector2>();
		List<Vector3> batPositions = new List<Vector3>();
		/// <summary>
		/// Scaled milliseconds since the last laser sound and flash; it rolls over once it passes
		/// 225.
		/// </summary>
		int laserSfxTimer;
		/// <summary>
		/// Added to the beam, cap, flare and eye-glow scales in Draw and Draw_Lights.
		/// </summary>
		float laserWidth;
		int endParticleCount;
		
		/// <summary>
		/// Each value selects a branch in Update and, through InitAnimation, a sprite Row and
		/// Frame. InvisibleWait hides the boss and blocks damage.
		/// </summary>
		enum Animations { Idle, PermaIdle, OpenIdle, OpenCape, CloseCape, Laugh, LaserEyes, ShootOrbs, InvisibleWait, Laser360, ChasePlayer, Disappear, Decoys, Bats }
		/// <summary>
		/// PermaIdle keeps Update from running any behaviour until StartFight switches state.
		/// </summary>
		Animations Animation = Animations.PermaIdle;

		/// <summary>
		/// Beam origin offset subtracted from Position: 0 in X and 68 up on screen.
		/// </summary>
		Point laserOffset = new Point(0, 68);
		Tweener laserTweener = new Tweener();

		/// <summary>
		/// While set, Update steers toward DesiredPosition and skips all phase logic until it is
		/// within 32 units.
		/// </summary>
		bool MoveMe;
		Vector3 DesiredPosition = Vector3.Zero;
		int smokeTimer;

		/// <summary>
		/// Zero while alive; Die sets it to 1 and Update then counts it up once per call, not per
		/// millisecond.
		/// </summary>
		int ExplodingTimer;
		/// <summary>
		/// In Decoys, counts passes through frames 4 and 5 before a shot is fired.
		/// </summary>
		int thirdTimer;
		/// <summary>
		/// Aimed once per LaserEyes cycle and reused for every orb train in that burst, so the
		/// burst travels in a straight line.
		/// </summary>
		Vector3 trainVelocity = Vector3.Zero;
		/// <summary>
		/// Set when LaserEyes or Decoys ends; CloseCape then goes to InvisibleWait, which relocates
		/// after one second instead of waiting for enemies to die.
		/// </summary>
		bool teleport;
		int orbCount;
		/// <summary>
		/// Dash velocity kept across frames; ChasePlayer copies it back into Velocity each frame
		/// until the pause point.
		/// </summary>
		Vector3 velocity2 = Vector3.Zero;
		/// <summary>
		/// Vector3.Zero means no decoy; Draw skips a decoy at Zero.
		/// </summary>
		Vector3 decoy1Pos = Vector3.Zero;
		Vector3 decoy2Pos = Vector3.Zero;

		/// <summary>
		/// Arena bounds in pixels used for teleport spots: X from 384 to 1024, Y (screen Z) from
		/// 385 to 608.
		/// </summary>
		int minX = 16 * 24;
		int maxX = 16 * 64;
		int minY = 16 * 24 + 1;
		int maxY = 38 * 16;

		//constructor
		public BossVampire(Vector3 position)
		{
			// Health starts at 65; Update keeps it from falling below 10 for the first 40 seconds
			// of the fight.
			Health = 65;
			Name = "BossVampire";
			Position = position;
			StartPosition = position;

			Timer = 0;
			GrappleOutcome = 0;

			Size = new Vector3(16, 32, 14);
			FrameSize = new Point(56, 40);
			// Sprite origin at (28, 30): horizontally centred, 10 pixels above the bottom of a
			// 56×40 frame.
			Center = new Vector2(FrameSize.X / 2, FrameSize.Y - 10);
			// 160 pixels, four frame heights; Update's blink adds it to the source rectangle's Y
			// to draw from the sprite block below.
			DamageOffset = 4 * FrameSize.Y;

			// CollisionX and CollisionZ only push out of cells whose value is in this array, so
			// with it empty no tile stops the boss.
			CollisionInts = new int[] { };

			// With Game1.USE_TAOS the sprite is found by an offset looked up by file name;
			// otherwise a separate texture is loaded by name.
			if (Game1.USE_TAOS)
				TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"];
			else
				Sprite = Game1.content.Load<Texture2D>("Sprites/Bosses/" + this.Name);

			// Row 3, frame 1 is the same pose InitAnimation uses for Idle.
			Row = 3;
			Frame = 1;
			yOffset = 8;
			Position.Y = yOffset;
			// Tweens yOffset from 8 to 16 over one second, repeating forever and reflecting;
			// Update copies yOffset into Position.Y each active frame to make the boss bob.
			yTweener.Tween(this, new { yOffset = 16f }, 1f, 0.0f).Repeat(-1).Reflect();
		}
		
		/// <summary>
		/// Puts the boss into OpenCape and resets the cycle so the first attack after it is
		/// LaserEyes.
		/// </summary>
		public void StartFight()
		{
			InitAnimation(Animations.LaserEyes);
			option = 0;
			// This second InitAnimation overwrites Animation, Row, Frame and both timers set by
			// the first call, so the fight opens with the cape animation.
			InitAnimation(Animations.OpenCape);
			// OpenCape leaves Idle with Timer at 800, so about 200 ms later Idle raises option to
			// 0.
			option = -1;
			fightTimer = 0;
		}
		/// <summary>
		/// Scaled milliseconds since StartFight; while under 40000 the Health floor in Update stays
		/// active.
		/// </summary>
		int fightTimer;
		float yOffset = 8;
		Tweener yTweener = new Tweener();
		public override void Update(GameTime gameTime)
		{
			tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
			yTweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);

			// The int cast drops the fraction of each frame's scaled milliseconds.
			fightTimer += (int)((float)(gameTime.ElapsedGameTime.Milliseconds) * Game1.TimeDelta);

			//Exploding code
			if (ExplodingTimer > 0)
			{
				// The sequence counts Update calls: enemies and projectiles are cleared on the
				// third, effects fire every tenth, and the boss ends after 100.
				ExplodingTimer++;
				if (ExplodingTimer == 3)
				{
					// Every projectile and every enemy in the level receives Die once, on the
					// third call only.
					for (int a = 0; a < Game1.Projectiles.Count; a++)
						Game1.Projectiles[a].Die();

					for (int a = 0; a < Game1.CurrentLevel.Enemies.Count; a++)
						Game1.CurrentLevel.Enemies[a].Die();
				}
				// Every tenth call shakes the camera and places an explosion at a random offset of
				// -70..69 in X and -16..71 in Y.
				if (ExplodingTimer % 10 == 0)
				{
					Game1.Camera.Shake(8, 0.95f);
					Game1.Particles.Add(new WhiteCircleExplosion(new Vector3(Position.X + Game1.RandomNumber.Next(-70, 70), Position.Y + Game1.RandomNumber.Next(-16, 72), Position.Z + 32)));
					Game1.playSoundCue("poof");
				}
				if (ExplodingTimer > 100)
				{
					Game1.playSoundCue("blank094");

					Alive = false;

					Game1.Camera.Shake(12, 0.95f);
					Game1.Particles.Add(new SmokePuff(new Vector3(Position.X, Position.Y, Position.Z + 32), 4, 4, false));

					Game1.Particles.Add(new SpinParticleControl(new Vector3(Position.X, Position.Y + 48, Position.Z), 0f, 0.3f, 2f, 10, 100, 25));
					Game1.makeLightOrb(new Vector3(Position.X, Position.Y, Position.Z + 32), 30, 1f, 0f, 4f);
					Game1.makeParticleExplosion(new Vector3(Position.X, Position.Y, Position.Z + 32), Color.White, 100, 50, 0.5f);

					// X is Width*32, the same midline the teleport and decoy code treat as the
					// arena centre.
					Chest chest = new Chest(new Vector3(Game1.CurrentLevel.Width * 32, 700, 2 * 224));
					chest.IDNumber = 13;
					chest.opendoors = true;
					Game1.CurrentLevel.LevelObjects.Add(chest);
					// Grid_Collision is indexed [row, column], so this zeroes row 11, columns 10
					// and 11.
					Game1.CurrentLevel.Grid_Collision[11, 10] = 0;
					Game1.CurrentLevel.Grid_Collision[11, 11] = 0;

					// Only moves the quest objective forward; a later objective is left unchanged.
					if (Game1.Globals.MainQuestObjective < Globaler.MainGameObjective.dark_openBossDoor)
						Game1.Globals.MainQuestObjective = Globaler.MainGameObjective.dark_openBossDoor;
				}

				#region blink
				// DamageTimer counts real, unscaled milliseconds. The sprite uses the damage block
				// in four windows (0–80, 160–240, 320–400, 480–561), and when the timer runs out
				// it is set back to 620, so the blink repeats for the whole explosion.
				DamageHeight = 0;
				if (DamageTimer > 0)
				{
					DamageTimer -= gameTime.ElapsedGameTime.Milliseconds;
					if ((DamageTimer > 0 && DamageTimer < 80) ||
						(DamageTimer > 160 && DamageTimer < 240) ||
						(DamageTimer > 320 && DamageTimer < 400) ||
						(DamageTimer > 480 && DamageTimer < 561))
					{
						DamageHeight = DamageOffset;
						return;
					}
				}
				else
				{
					DamageTimer = 620;
					return;
				}
				#endregion
			}
			else if(Animation != Animations.PermaIdle && Game1.Dialoger.DLines.Count <= 0 && Game1.Narrator.DLines.Count <= 0)
			{
				Position.Y = yOffset;

				// Moves straight at 5 units per frame; on arrival Timer is zeroed, which replaces
				// the -1000 that InitAnimation gave Laser360.
				if (MoveMe)
				{
					if (Vector2.Distance(this.PositionV2(), new Vector2(DesiredPosition.X, DesiredPosition.Z)) > 32)
					{
						float angle = VectorToAngle(new Vector2(DesiredPosition.X - this.Position.X, DesiredPosition.Z - this.Position.Z));
						Vector2 v = AngleToVector(angle) * 5f;
						this.Velocity = new Vector3(v.X, 0, v.Y);
					}
					else
					{
						MoveMe = false;
						Timer = 0;
					}
				}
				else if (Animation == Animations.Idle)//IDLE
				{
					// After more than a second in Idle the counters are cleared and option picks
					// the next attack: 0 LaserEyes, 1 OpenCape, 2 ShootOrbs, 3 Bats, 4 Laser360, 5
					// ChasePlayer, 6 Disappear, which wraps option to -1.
					Timer += (int)((float)(gameTime.ElapsedGameTime.Milliseconds) * Game1.TimeDelta);
					if (Timer > 1000)
					{
						Timer = 0;
						SecondTimer = 0;
						batAmount = 0;
						thirdTimer = 0;
						option++;

						if (option == 0)
							InitAnimation(Animations.LaserEyes);
						else if (option == 1)
							InitAnimation(Animations.OpenCape);
						else if (option == 2)
							InitAnimation(Animations.ShootOrbs);
						else if (option == 3)
							InitAnimation(Animations.Bats);
						else if (option == 4)
							InitAnimation(Animations.Laser360);
						else if (option == 5)
							InitAnimation(Animations.ChasePlayer);
						else if (option == 6)
						{
							InitAnimation(Animations.Disappear);
							option = -1;
						}
					}
				}
				else if (Animation == Animations.OpenIdle)//OPEN IDLE
				{
					// Loops frames 0 to 7, advancing every 80 scaled ms.
					Timer += (int)((float)(gameTime.ElapsedGameTime.Milliseconds) * Game1.TimeDelta);

					if (Timer > 80)
					{
						Timer = 0;
						Frame++;
						if (Frame > 7)
							Frame = 0;
					}
				}
				else if (Animation == Animations.LaserEyes)//LASER EYES
				{
					// Frames advance every 80 ms. Reaching frame 7 while SecondTimer is under 9
					// jumps back to 5, so frames 5 and 6 play nine times. During passes 4 to 7 an
					// orb train leaves on each of those frames, eight per cycle. After the ninth
					// pass the frame runs past 7 and a cycle ends; the third cycle closes the cape
					// and teleports.
					Timer += (int)((float)(gameTime.ElapsedGameTime.Milliseconds) * Game1.TimeDelta);

					if (Timer > 80)
					{
						Timer = 0;
						Frame++;
						if (Frame > 6 && SecondTimer < 9)
						{
							Frame = 5;
							SecondTimer++;
						}
						if (Frame == 1)
						{
							Game1.playSoundCue("blank186");
							Game1.makeRadialLight(new Vector3(Position.X, 0, Position.Z - 35), Color.Red, 10, 1, 0, 0.1f);
						}
						if (SecondTimer > 3 && SecondTimer < 8)
						{
							if (Frame == 5 || Frame == 6)
							{
								if (SecondTimer == 4 && Frame == 5)
								{
									// Aims from a point 48 above the boss toward the player, once
									// at the start of pass 4.
									float angle = VectorToAngle(new Vector2(Game1.player.Position.X - this.Position.X, Game1.player.Position.Z - (Position.Z - 48)));
									Vector2 v = AngleToVector(angle) * 9;
									trainVelocity = new Vector3(v.X, 0, v.Y);
									Game1.makeRadialLight(new Vector3(Position.X, 0, Position.Z - 35), Color.Red, 10, 1, 0, 0.1f);
									orbCount = 0;
								}
								orbCount++;
								Game1.Projectiles.Add(new B_OrbTrain(new Vector3(Position.X, 0, Position.Z - 35), trainVelocity, 3, true));
							}
						}
						if (Frame > 7)
						{
							Frame = 0;
							SecondTimer = 0;
							batAmount++;
							if (batAmount > 2)
							{
								Game1.playSoundCue("blank174");
								InitAnimation(Animations.CloseCape);
								teleport = true;
							}
						}
					}
				}
				else if (Animation == Animations.OpenCape)//OPENING CAPE
				{
					// Plays frames 1 to 4, then holds frame 4 in Idle with Timer at 800, so Idle
					// lasts only about 200 ms before the next attack.
					Timer += (int)((float)(gameTime.ElapsedGameTime.Milliseconds) * Game1.TimeDelta);

					if (Timer > 80)
					{
						Timer = 0;
						Frame++;
						if (Frame == 1)
							Game1.playSoundCue("blank175");

						if (Frame > 4)
						{
							InitAnimation(Animations.Idle);
							Animation = Animations.Idle;
							Frame = 4;
							Timer = 800;
						}
					}
				}
				else if (Animation == Animations.CloseCape)//CLOSING CAPE
				{
					// Counts the frame down from 4. Frame 2 adds smoke when teleporting, and frame
					// 1 returns to Idle or, when teleporting, to InvisibleWait.
					Timer += (int)((float)(gameTime.ElapsedGameTime.Milliseconds) * Game1.TimeDelta);

					if (Timer > 80)
					{
						Timer = 0;
						Frame--;
						if (Frame == 2 && teleport)
						{
							Game1.Particles.Add(new SpinParticleControl(new Vector3(Position.X, 48, Position.Z), 0f, 0.3f, 2f, 10, 100, 25));
							Game1.Particles.Add(new BlackSmokeA(new Vector3(Position.X, 48, Position.Z), 5, true));
						}
						if (Frame == 1)
						{
							InitAnimation(Animations.Idle);
							if (teleport)
								Animation = Animations.InvisibleWait;
						}
					}
				}
				else if (Animation == Animations.Laugh)//LAUGH
				{
					// Toggles frames 0 and 1 and returns to Idle after four toggles.
					Timer += (int)((float)(gameTime.ElapsedGameTime.Milliseconds) * Game1.TimeDelta);

					if (Timer > 80)
					{
						Timer = 0;
						Frame++;
						if (Frame == 1)
							Game1.playSoundCue("blank104");
						if (Frame > 1)
						{
							Frame = 0;
							SecondTimer++;
							if (SecondTimer > 3)
								InitAnimation(Animations.Idle);
						}
					}
				}
				else if (Animation == Animations.ShootOrbs)//SHOOT ORBS
				{
					// Each time the frame reaches 6, a volley is fired and the frame restarts, up
					// to five volleys. Volley n fires n orbs at speed 8: volley 1 goes straight at
					// the player, 2 at ±0.2 rad, 3 at 0 and ±0.4, 4 at ±0.2 and ±0.6, and 5 at 0,
					// ±0.4 and ±0.8. After the fifth volley the frame runs past 7 and the boss
					// returns to Idle.
					Timer += (int)((float)(gameTime.ElapsedGameTime.Milliseconds) * Game1.TimeDelta);

					if (Timer > 80)
					{
						Timer = 0;
						Frame++;
						if (Frame == 6 && batAmount < 5)
						{
							Frame = 0;
							batAmount++;
							float angle = VectorToAngle(new Vector2(Game1.player.Position.X - this.Position.X, Game1.player.Position.Z - this.Position.Z - 40));
							Vector2 v;
							// Orbs start 40 units up in Y from the boss position.
							Vector3 ballPos = this.Position + new Vector3(0, 40, 0);
							if (batAmount == 1 || batAmount == 3 || batAmount == 5)
							{
								v = AngleToVector(angle) * 8;
								Game1.Projectiles.Add(new Orb(ballPos, new Vector3(v.X, 0, v.Y), 3, true));
							}
							else if (batAmount == 2 || batAmount == 4 || batAmount == 6)
							{
								v = AngleToVector(angle - 0.2f) * 8;
								Game1.Projectiles.Add(new Orb(ballPos, new Vector3(v.X, 0, v.Y), 3, true));
								v = AngleToVector(angle + 0.2f) * 8;
								Game1.Projectiles.Add(new Orb(ballPos, new Vector3(v.X, 0, v.Y), 3, true));
							}
							if (batAmount == 3 || batAmount == 5)
							{
								v = AngleToVector(angle - 0.4f) * 8;
								Game1.Projectiles.Add(new Orb(ballPos, new Vector3(v.X, 0, v.Y), 3, true));
								v = AngleToVector(angle + 0.4f) * 8;
								Game1.Projectiles.Add(new Orb(ballPos, new Vector3(v.X, 0, v.Y), 3, true));
							}
							else if (batAmount == 4 || batAmount == 6)
							{
								v = AngleToVector(angle - 0.6f) * 8;
								Game1.Projectiles.Add(new Orb(ballPos, new Vector3(v.X, 0, v.Y), 3, true));
								v = AngleToVector(angle + 0.6f) * 8;
								Game1.Projectiles.Add(new Orb(ballPos, new Vector3(v.X, 0, v.Y), 3, true));
							}
							if (batAmount == 5)
							{
								v = AngleToVector(angle - 0.8f) * 8;
								Game1.Projectiles.Add(new Orb(ballPos, new Vector3(v.X, 0, v.Y), 3, true));
								v = AngleToVector(angle + 0.8f) * 8;
								Game1.Projectiles.Add(new Orb(ballPos, new Vector3(v.X, 0, v.Y), 3, true));
							}
							else if (batAmount == 6)
							{
								v = AngleToVector(angle - 1.0f) * 8;
								Game1.Projectiles.Add(new Orb(ballPos, new Vector3(v.X, 0, v.Y), 3, true));
								v = AngleToVector(angle + 1.0f) * 8;
								Game1.Projectiles.Add(new Orb(ballPos, new Vector3(v.X, 0, v.Y), 3, true));
							}
						}

						if (Frame > 7)
						{
							if (batAmount < 5)
							{
								Frame = 2;
								Timer = -100;
							}
							else
							{
								SecondTimer = 0;
								batAmount = 0;
								InitAnimation(Animations.Idle);
							}
						}
					}
				}
				else if (Animation == Animations.Bats)//BATS
				{
					// Frame 6 adds smoke; frame 7 spawns six VampireHead enemies in two columns 32
					// left and right, at Z offsets 0, -32 and -64, each given the angle to the
					// player in degrees. After that the boss hides in InvisibleWait.
					Timer += (int)((float)(gameTime.ElapsedGameTime.Milliseconds) * Game1.TimeDelta);

					if (Timer > 80)
					{
						Timer = 0;
						Frame++;

						if (Frame == 6)
						{
							Game1.Particles.Add(new BlackSmokeA(Position + new Vector3(0, 48, 0), 6, true));
							Game1.Particles.Add(new SpinParticleControl(new Vector3(Position.X, 48, Position.Z), 0f, 0.3f, 2f, 10, 100, 25));
						}

						if (Frame == 7)
						{
							Game1.CurrentLevel.Enemies.Add(new VampireHead(this.Position + new Vector3(32, 0, -64), MathHelper.ToDegrees(GetRotationToPlayer())));
							Game1.CurrentLevel.Enemies.Add(new VampireHead(this.Position + new Vector3(32, 0, -32), MathHelper.ToDegrees(GetRotationToPlayer())));
							Game1.CurrentLevel.Enemies.Add(new VampireHead(this.Position + new Vector3(32, 0, 0), MathHelper.ToDegrees(GetRotationToPlayer())));

							Game1.CurrentLevel.Enemies.Add(new VampireHead(this.Position + new Vector3(-32, 0, -64), MathHelper.ToDegrees(GetRotationToPlayer())));
							Game1.CurrentLevel.Enemies.Add(new VampireHead(this.Position + new Vector3(-32, 0, -32), MathHelper.ToDegrees(GetRotationToPlayer())));
							Game1.CurrentLevel.Enemies.Add(new VampireHead(this.Position + new Vector3(-32, 0, 0), MathHelper.ToDegrees(GetRotationToPlayer())));

						}

						if (Frame > 7)
						{
							Animation = Animations.InvisibleWait;
						}
					}
				}
				else if (Animation == Animations.InvisibleWait)//WAIT UNTIL ALL BATS KILLED and teleport
				{
					// With teleport set, the boss reappears after 1000 unscaled ms on the top
					// edge. From the left half it always goes to maxX; from the right half
					// Next(10) > 4 (5 of 10 outcomes) picks maxX, otherwise minX.
					if(teleport)
					{
						Timer += gameTime.ElapsedGameTime.Milliseconds;
						if (Timer > 1000)
						{
							teleport = false;
							InitAnimation(Animations.Idle);
							Vector2 newPoint = new Vector2(minX, minY);
							if (Game1.RandomNumber.Next(10) > 4 || Position.X < Game1.CurrentLevel.Width * 32)
								newPoint.X = maxX;
							Position = new Vector3(newPoint.X, 0, newPoint.Y);
							Game1.Particles.Add(new BlackSmokeA(new Vector3(Position.X, 48, Position.Z), 5, true));
							Game1.Particles.Add(new SpinParticleControl(new Vector3(Position.X, 48, Position.Z), 0f, 0.3f, 2f, 10, 100, 25));
						}
					}
					else if (Game1.CurrentLevel.Enemies.Count < 2)
					{
						Timer += gameTime.ElapsedGameTime.Milliseconds;
						if (Timer > 500)
						{
							// Takes the corner opposite the player on both axes. For example, a
							// player left of Width*32 and above Height*32 puts the boss at (maxX,
							// maxY).
							if (Game1.player.Position.X < Game1.CurrentLevel.Width * 32)
							{
								if (Game1.player.Position.Z < Game1.CurrentLevel.Height * 32)
									Position = new Vector3(maxX, 0, maxY);
								else
									Position = new Vector3(maxX, 0, minY);
							}
							else
							{
								if (Game1.player.Position.Z < Game1.CurrentLevel.Height * 32)
									Position = new Vector3(minX, 0, maxY);
								else
									Position = new Vector3(minX, 0, minY);
							}
							Game1.Particles.Add(new SpinParticleControl(new Vector3(Position.X, 48, Position.Z), 0f, 0.3f, 2f, 10, 100, 25));
							Game1.Particles.Add(new BlackSmokeA(Position + new Vector3(0, 48, 0), 5, true));
							Animation = Animations.Idle;
							Frame = 1;
							Row = 3;
							Timer = 0;
							SecondTimer = 0;
						}
					}
				}
				else if (Animation == Animations.Laser360)//FULL CIRCLE LASER
				{
					// SecondTimer counts 80 ms ticks after the move to the centre ends. Frames 5
					// and 6 loop until tick 90. From tick 10 the beam grows 32 per frame up to
					// 800, and from tick 14 it rotates. After tick 90 it shrinks 32 per frame and,
					// at zero, the boss switches straight to Idle.
					Timer += (int)((float)(gameTime.ElapsedGameTime.Milliseconds) * Game1.TimeDelta);
					if (Timer > 80)
					{
						Timer = 0;
						// Once the sequence has switched to Row 3, frames are clamped to 1,
						// holding a single pose while the beams retract.
						if (Row == 3)
						{
							if (Frame > 1)
								Frame = 1;
						}
						else
						{
							Frame++;
							if (Frame == 1)
								Game1.playSoundCue("blank116");
							if (Frame > 6)
								Frame = 5;
							if (SecondTimer > 89)
								Frame = 7;
							SecondTimer++;
							if (SecondTimer > 90)
							{
								Row = 3;
								Frame = 4;
							}
						}
					}

					if(SecondTimer > 9 && SecondTimer < 20)
						if (laserLength < 800)
							laserLength += 32;

					if(SecondTimer > 13)
						laser360Rotation += laser360Velocity;

					if(SecondTimer > 90)
					{
						if (laserLength > 0)
							laserLength -= 32;
						else
							Animation = Animations.Idle;
					}

					//SFX
					if(SecondTimer > 9)
					{
						laserSfxTimer += (int)((float)(gameTime.ElapsedGameTime.Milliseconds) * Game1.TimeDelta);
						if (laserSfxTimer > 225)
						{
							laserSfxTimer = 0;
							Game1.playSoundCue("blank123");
							Game1.makeRadialLight(new Vector3(Position.X, 0, Position.Z - 35), Color.Red, 15, 1, 0, 0.1f);
							Game1.makeParticleExplosion(new Vector3(Position.X, 0, Position.Z - 35), Color.Red, 25, 10, 0.5f);
							Game1.makeLightOrb(new Vector3((int)Position.X - laserOffset.X, -24 + laserOffset.Y, (int)Position.Z), 4, 0.5f, 0, 1f);
						}

						// Both lists are refilled on every laser frame so their indices match the
						// five beams drawn this frame.
						laserLengths.Clear();
						LaserEnds.Clear();

                        for (int a = 0; a < 5; a++)
                        {
                            // Converts beam a's angle to degrees and subtracts 360 until it is at
                            // most 360. For example, 7 rad plus 0 gives about 401°, which becomes
                            // about 41°.
                            float angleValue = MathHelper.ToDegrees(laser360Rotation + a * (MathHelper.TwoPi / 5));
                            for (; angleValue > 360; angleValue -= 360)
                            { }

                            Vector2 endPoint;
                            float angle = MathHelper.ToRadians(angleValue);

                            endPoint = AngleToVector(angle) * 800;
                            // The player takes damage when the full 800-unit segment from the
                            // point 64 above the boss crosses their rectangle, with knockback from
                            // Position - Velocity.
                            if (LineIntersectsRect(new Point((int)Position.X, (int)Position.Z - 64), new Point((int)Position.X + (int)endPoint.X, (int)Position.Z - 64 + (int)endPoint.Y), Game1.player.GetRectangle()))
                                Game1.player.DamageMe(Position - Velocity, 1, 3, false);
                            
                            // Marches in 4-unit steps for up to 200 steps and stops at the first
                            // collision cell equal to 1. After k steps, length is 4 + 4k, the
                            // distance of the tested point; a hit on step 10 gives 44.
                            int length = 4;
                            Vector2 rayAngle = AngleToVector(angle) * 4f;
                            Vector2 rayTest = new Vector2(Position.X, Position.Z - 64) + rayAngle;
                            for (int b = 0; b < 200; b++)
                            {
                                rayTest += rayAngle;
                                length += 4;
                                if (Game1.CurrentLevel.Grid_Collision[(int)(rayTest.Y) / 64, (int)(rayTest.X) / 64] == 1)
                                {
                                    break;
                                }
                            }
                            // Clamping to laserLength makes the beam grow and shrink even when the
                            // wall is farther away.
                            if (length > laserLength)
                                length = laserLength;

                            laserLengths.Add(length);
                            // The end flare sits 24 units beyond the clamped length.
                            Vector2 end = new Vector2(Position.X, Position.Z - 64) + AngleToVector(angle) * (length + 24);
                            LaserEnds.Add(end);

                            // A dust particle jittered by up to 12 units appears at every beam end
                            // on every frame.
                            Game1.Particles.Add(new P_Dust(new Vector3(end.X + Game1.RandomNumber.Next(-12, 12), 0, end.Y + Game1.RandomNumber.Next(-12, 12)), new Vector3((Game1.RandomFloat(-200, 200, 100)), (Game1.RandomFloat(20, 200, 100)), (Game1.RandomFloat(-100, 100, 100))), new Vector3(2, 0, 2), Color.White, 1, 0));
                        }
					}
				}
				else if (Animation == Animations.ChasePlayer)//CHASE PLAYER
				{
					// Dashes on a cycle driven by AttackTimer. Past 1200 ms a new dash aims at the
					// player at speed 8, past 1100 the boss stops, and SecondTimer counts the
					// dashes.
					Timer += (int)((float)(gameTime.ElapsedGameTime.Milliseconds) * Game1.TimeDelta);

					if (Timer > 80)
					{
						Timer = 0;
						Frame++;
						if (Frame > 1)
							Frame = 0;
					}
					if (Velocity != Vector3.Zero)
					{
						smokeTimer += (int)((float)(gameTime.ElapsedGameTime.Milliseconds) * Game1.TimeDelta);
						if (smokeTimer > 10)
							Game1.Particles.Add(new P_WhiteSmoke(Position + new Vector3(Game1.RandomNumber.Next(-48, 48), 8 + Game1.RandomNumber.Next(16), Game1.RandomNumber.Next(-16, 16)), new Vector3(0, 0, 0), 2, true));
					}

					AttackTimer += (int)((float)(gameTime.ElapsedGameTime.Milliseconds) * Game1.TimeDelta);
					// Restoring velocity2 every frame keeps the dash speed up against the shared
					// velocity update below.
					Velocity = velocity2;
					if (AttackTimer > 1100)
						Velocity = Vector3.Zero;
					if (AttackTimer > 1200)
					{
						AttackTimer = 0;
						float angle = VectorToAngle(new Vector2(Game1.player.Position.X - this.Position.X, Game1.player.Position.Z - this.Position.Z));
						Vector2 v = AngleToVector(angle) * 8;
						Velocity = new Vector3(v.X, 0, v.Y);
						velocity2 = Velocity;
						Game1.playSoundCue("blank147");
						SecondTimer++;
					}
					// Inside a collision cell equal to 1, more than 500 ms into a dash, the boss
					// stops. AttackTimer is pushed to 1001, so the next dash comes about 200 ms
					// later.
					if (Game1.CurrentLevel.Grid_Collision[(int)(Position.Z) / 64, (int)(Position.X) / 64] == 1)
						if (AttackTimer > 500)
						{
							if (AttackTimer < 1000)
								AttackTimer = 1001;
							Velocity = Vector3.Zero;
						}
					// Ends 400 ms into the seventh dash and returns to Idle.
					if (SecondTimer > 6)
						if (AttackTimer > 400)
						{
							Velocity = Vector3.Zero;
							InitAnimation(Animations.Idle);
						}
				}
				else if (Animation == Animations.Disappear)//DISAPPEAR
				{
					// The first 80 ms tick adds smoke and the second starts Decoys; InitAnimation
					// has no Decoys case, so Row and Frame carry over.
					Timer += (int)((float)(gameTime.ElapsedGameTime.Milliseconds) * Game1.TimeDelta);

					if (Timer > 80)
					{
						Timer = 0;
						SecondTimer++;

						if (SecondTimer == 1)
						{
							Game1.Particles.Add(new BlackSmokeA(Position + new Vector3(0, 48, 0), 5, true));
							Game1.Particles.Add(new SpinParticleControl(new Vector3(Position.X, 48, Position.Z), 0f, 0.3f, 2f, 10, 100, 25));
						}
						if (SecondTimer == 2)
						{
							InitAnimation(Animations.Decoys);
						}
					}
				}
				else if (Animation == Animations.Decoys)//DECOYS LOOP
				{
					Timer += (int)((float)(gameTime.ElapsedGameTime.Milliseconds) * Game1.TimeDelta);

					if (Timer > 80)
					{
						Timer = 0;

						// SecondTimer counts ticks up to 11 and then holds. Until tick 10 the boss
						// is not drawn and cannot attack.
						if (SecondTimer < 11)
							SecondTimer++;

						// Picks three spots: both ends of one edge and the centre of the opposite
						// edge, with a 50% chance of swapping top and bottom. One random spot of
						// the three becomes the real boss and the other two become decoys. Timer
						// -600 delays the next tick.
						if(SecondTimer == 10)
						{
							Vector2 d1 = new Vector2(minX, minY);
							Vector2 d2 = new Vector2(maxX, minY);
							Vector2 t = new Vector2((Game1.CurrentLevel.Width) * 32, maxY);
							if (Game1.RandomNumber.Next(10) > 4)
							{
								d1.Y = maxY; d2.Y = maxY; t.Y = minY;
							}
							Game1.Particles.Add(new BlackSmokeA(new Vector3(d1.X, 48, d1.Y), 5, true));
							Game1.Particles.Add(new BlackSmokeA(new Vector3(d2.X, 48, d2.Y), 5, true));
							Game1.Particles.Add(new BlackSmokeA(new Vector3(t.X, 48, t.Y), 5, true));

							int dir = Game1.RandomNumber.Next(3);
							if(dir == 0)
							{
								decoy1Pos = new Vector3(d1.X, 0, d1.Y);
								decoy2Pos = new Vector3(d2.X, 0, d2.Y);
								Position = new Vector3(t.X, 0, t.Y);
							}
							if (dir == 1)
							{
								decoy2Pos = new Vector3(d1.X, 0, d1.Y);
								Position = new Vector3(d2.X, 0, d2.Y);
								decoy1Pos = new Vector3(t.X, 0, t.Y);
							}
							if (dir == 2)
							{
								Position = new Vector3(d1.X, 0, d1.Y);
								decoy1Pos = new Vector3(d2.X, 0, d2.Y);
								decoy2Pos = new Vector3(t.X, 0, t.Y);
							}
							Frame = 0;
							Row = 1;
							Timer = -600;
						}

						// Each step loops frames 4 and 5 three times, then fires on frame 6. Decoy
						// 1 shoots at steps 11 and 14, decoy 2 at 12 and 15, and the boss at 13
						// and 16. The pause after a step is 500 ms, or 2000 ms at 14. After step
						// 16 the decoys vanish and the boss teleports.
						if(SecondTimer > 10)
						{
							Frame++;
							if(Frame == 6)
							{
								if(thirdTimer < 3)
								{
									thirdTimer++;
									Frame = 4;
								}
								else
								{
									if (SecondTimer == 11 || SecondTimer == 14)
									{
										float angle = VectorToAngle(new Vector2(Game1.player.Position.X - this.decoy1Pos.X, Game1.player.Position.Z - this.decoy1Pos.Z));
										Vector2 v = AngleToVector(angle) * 8;
										// Shots start 2 × Size.Y (64) up in Y from the shooter.
										Game1.Projectiles.Add(new Orb(decoy1Pos + new Vector3(0, Size.Y, 0) + new Vector3(0, Size.Y, 0), new Vector3(v.X, 0, v.Y), 3, true));
									}
									if (SecondTimer == 12 || SecondTimer == 15)
									{
										float angle = VectorToAngle(new Vector2(Game1.player.Position.X - this.decoy2Pos.X, Game1.player.Position.Z - this.decoy2Pos.Z));
										Vector2 v = AngleToVector(angle) * 8;
										Game1.Projectiles.Add(new Orb(decoy2Pos + new Vector3(0, Size.Y, 0) + new Vector3(0, Size.Y, 0), new Vector3(v.X, 0, v.Y), 3, true));
									}
									if (SecondTimer == 13 || SecondTimer == 16)
									{
										float angle = VectorToAngle(new Vector2(Game1.player.Position.X - this.Position.X, Game1.player.Position.Z - this.Position.Z));
										Vector2 v = AngleToVector(angle) * 8;
										Game1.Projectiles.Add(new Orb(Position + new Vector3(0, Size.Y, 0) + new Vector3(0, Size.Y, 0), new Vector3(v.X, 0, v.Y), 3, true));
									}
								}
							}

							if (Frame > 7)
							{
								SecondTimer++;
								Frame = 0;
								Timer = -500;
								thirdTimer = 0;
								if (SecondTimer == 14)
									Timer = -2000;
								if(SecondTimer > 16)
								{
									teleport = true;
									InitAnimation(Animations.CloseCape);

									Game1.Particles.Add(new BlackSmokeA(new Vector3(decoy1Pos.X, 0, decoy1Pos.Z), 4, false));
									Game1.Particles.Add(new BlackSmokeA(new Vector3(decoy2Pos.X, 0, decoy2Pos.Z), 4, false));
									decoy1Pos = Vector3.Zero;
									decoy2Pos = Vector3.Zero;
								}
							}

						}

					}

					// Each decoy hurts the player on contact inside a rectangle four times Size,
					// centred on it.
					if(SecondTimer > 9)
					{
						//CHECK COLLISION VS PLAYER
						Rectangle collider = new Rectangle((int)decoy1Pos.X - (int)Size.X * 2, (int)decoy1Pos.Z - (int)Size.Z * 2, (int)Size.X * 4, (int)Size.Z * 4);
						Rectangle collider2 = Game1.player.GetRectangle();
						if (collider.Intersects(collider2))
							Game1.player.DamageMe(decoy1Pos, 1, 8, false);
						collider = new Rectangle((int)decoy2Pos.X - (int)Size.X * 2, (int)decoy2Pos.Z - (int)Size.Z * 2, (int)Size.X * 4, (int)Size.Z * 4);
						collider2 = Game1.player.GetRectangle();
						if (collider.Intersects(collider2))
							Game1.player.DamageMe(decoy2Pos, 1, 8, false);
					}
				}
				
				//CommonUpdates
				DamageVelocity = Vector3.Zero;
				VelocityToZero(0.4f);
				PositionPlusVelocities(0.4f);

				// For the first 40 seconds Health below 10 is raised to 10–24, since Next(15)
				// gives 0..14.
				if (Health < 10)
					if(fightTimer < 40000)
						Health = 10 + Game1.RandomNumber.Next(15);

				BaseUpdate(gameTime.ElapsedGameTime.Milliseconds, -1);
			}
		}

		public override void Draw(SpriteBatch spriteBatch)
		{
			// Not drawn in InvisibleWait, or in Decoys before tick 10.
			if (Animation != Animations.InvisibleWait)
			{
				if(!(Animation == Animations.Decoys && SecondTimer < 10))
				{
					// Drawn raised by Position.Y. DamageHeight selects the blink block, and the
					// layer depth follows Z.
					spriteBatch.Draw(Sprite,
						new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y),
						new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y + DamageHeight + Row * FrameSize.Y, FrameSize.X, FrameSize.Y),
						Color.White, 0, Center, this.Scale, this.Se, Position.Z + this.Zdepth);

					#region OVERLAY
					{
						// A 30% opaque copy of column 7, row 0, drawn at ground level without the
						// Y lift, at layer depth 5 + Zdepth.
						spriteBatch.Draw(Sprite,
						new Vector2((int)Position.X, (int)Position.Z),
						new Rectangle(TextureOffset.X + 7 * FrameSize.X, TextureOffset.Y + DamageHeight + 0, FrameSize.X, FrameSize.Y),
						Color.White * 0.3f, 0, Center, this.Scale, this.Se, 5 + this.Zdepth);
					}
					#endregion

					if (Animation == Animations.Bats)
						for (int a = 0; a < batPositions.Count; a++)
						{
							spriteBatch.Draw(Sprite,
								new Vector2((int)batPositions[a].X, (int)batPositions[a].Z),
								new Rectangle(TextureOffset.X + 280, TextureOffset.Y + DamageHeight + 121, 24, 17),
								Color.White, 0, new Vector2(24/2, 40-10), this.Scale, this.Se, batPositions[a].Z + this.Zdepth);
						}
				}
			}

			// Decoys share the boss's frame, row and Y bob but skip DamageHeight, so they never
			// blink.
			if(decoy1Pos != Vector3.Zero)
			{
				spriteBatch.Draw(Sprite,
						new Vector2((int)decoy1Pos.X, (int)decoy1Pos.Z - (int)Position.Y),
						new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y + Row * FrameSize.Y, FrameSize.X, FrameSize.Y),
						Color.White, 0, Center, this.Scale, this.Se, decoy1Pos.Z + this.Zdepth);

				#region OVERLAY
				{
					spriteBatch.Draw(Sprite,
					new Vector2((int)decoy1Pos.X, (int)decoy1Pos.Z),
					new Rectangle(TextureOffset.X + 7 * FrameSize.X, TextureOffset.Y + 0, FrameSize.X, FrameSize.Y),
					Color.White * 0.3f, 0, Center, this.Scale, this.Se, 5 + this.Zdepth);
				}
				#endregion
			}
			if (decoy2Pos != Vector3.Zero)
			{
				spriteBatch.Draw(Sprite,
						new Vector2((int)decoy2Pos.X, (int)decoy2Pos.Z - (int)Position.Y),
						new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y + Row * FrameSize.Y, FrameSize.X, FrameSize.Y),
						Color.White, 0, Center, this.Scale, this.Se, decoy2Pos.Z + this.Zdepth);

				#region OVERLAY
				{
					spriteBatch.Draw(Sprite,
					new Vector2((int)decoy2Pos.X, (int)decoy2Pos.Z),
					new Rectangle(TextureOffset.X + 7 * FrameSize.X, TextureOffset.Y + 0, FrameSize.X, FrameSize.Y),
					Color.White * 0.3f, 0, Center, this.Scale, this.Se, 5 + this.Zdepth);
				}
				#endregion
			}

			if (Animation == Animations.Laser360 && SecondTimer > 9)
			{
                Color laserColor = Color.White;
                // From tick 89 the beams are drawn fully transparent while they retract.
                if (SecondTimer >= 89)
                    laserColor = Color.White * 0;

                // Eye glow: a 16×16 tile scaled by laserWidth.
                spriteBatch.Draw(Sprite,
                            new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y - 4 * 13),
                            new Rectangle(TextureOffset.X + 400, TextureOffset.Y + 128, 16, 16),
                            Color.White * 0.8f, 0, new Vector2(16 / 2, 16 / 2), new Vector2(Scale + laserWidth * 2, Scale + laserWidth * 2 - 1), this.Se, Position.Z + this.Zdepth + 16);

                for (int a = 0; a < 5; a++)
                {
                    // Beams whose wrapped angle is under 90° or over 270° get depth offset -2 and
                    // the rest +2, so they sort on different sides of the body's depth.
                    int zValue = 2;
                    float angleValue = MathHelper.ToDegrees(laser360Rotation + a * (MathHelper.TwoPi / 5));
                    for (; angleValue > 360; angleValue -= 360)
                    { }
                    if (angleValue < 90 || angleValue > 270)
                        zValue = -2;
                    // A 12×1 strip with its origin at the bottom centre, stretched to the beam
                    // length plus 28 and rotated to the beam's angle. The cap below is turned a
                    // further π.
                    spriteBatch.Draw(Game1.masterTileset,
                            new Vector2((int)Position.X - laserOffset.X, (int)Position.Z - laserOffset.Y), new Rectangle(874, 266, 12, 1),
                            laserColor, laser360Rotation + a * (MathHelper.TwoPi / 5), new Vector2(6, 1), new Vector2(3 + laserWidth, laserLengths[a] + 28), SpriteEffects.None, Position.Z + this.Zdepth + zValue + 1.1f);

                    spriteBatch.Draw(Game1.masterTileset,
                            new Vector2((int)Position.X - laserOffset.X, (int)Position.Z - laserOffset.Y), new Rectangle(874, 262, 12, 4),
                            laserColor, laser360Rotation + a * (MathHelper.TwoPi / 5) + MathHelper.Pi, new Vector2(6, 4), new Vector2(3 + laserWidth, 4), SpriteEffects.None, Position.Z + this.Zdepth + zValue + 1.2f);

                    // End flare at each beam end found by the wall ray.
                    spriteBatch.Draw(Game1.masterTileset,
                            new Vector2((int)LaserEnds[a].X, (int)LaserEnds[a].Y), new Rectangle(858, 262, 16, 16),
                            laserColor, 0, new Vector2(16 / 2, 16 / 2), 3 + laserWidth*2, SpriteEffects.None, Position.Z + this.Zdepth + zValue + 1.2f);
                }
			}
		}

		/// <summary>
		/// Repeats the beam, cap and flare on the light layer with wider 18-pixel strips at 40% and
		/// 30% alpha and depth 1; it runs under the same condition as Draw.
		/// </summary>
		public override void Draw_Lights(SpriteBatch spriteBatch)
		{
			if (Animation == Animations.Laser360 && SecondTimer > 9)
				for (int a = 0; a < 5; a++)
				{
					spriteBatch.Draw(Game1.masterTileset,
							new Vector2((int)Position.X - laserOffset.X, (int)Position.Z - laserOffset.Y), new Rectangle(886, 270, 18, 1),
							Color.White * 0.4f, laser360Rotation + a * (MathHelper.TwoPi / 5), new Vector2(9, 1), new Vector2(2.5f + laserWidth, laserLengths[a] + 28), SpriteEffects.None, 1f);

					spriteBatch.Draw(Game1.masterTileset,
							new Vector2((int)Position.X - laserOffset.X, (int)Position.Z - laserOffset.Y), new Rectangle(886, 262, 18, 8),
							Color.White * 0.4f, laser360Rotation + a * (MathHelper.TwoPi / 5) + MathHelper.Pi, new Vector2(9, 8), new Vector2(2.5f + laserWidth, 4), SpriteEffects.None, 1f);

					spriteBatch.Draw(Game1.masterTileset,
							new Vector2((int)LaserEnds[a].X, (int)LaserEnds[a].Y), new Rectangle(858, 262, 16, 16),
							Color.White * 0.3f, 0, new Vector2(16 / 2, 16 / 2), 2.5f + laserWidth*2, SpriteEffects.None, 1f);
				}
		}
		
		/// <summary>
		/// Only sets the target; Update does the moving and blocks phase logic until arrival.
		/// </summary>
		void MoveToPosition(Vector3 pos)
		{
			DesiredPosition = pos;
			MoveMe = true;
		}

		/// <summary>
		/// Every phase starts with SecondTimer and Timer at zero. States without a case here
		/// (InvisibleWait, Disappear, Decoys) keep the current Row and Frame.
		/// </summary>
		void InitAnimation(Animations animation)
		{
			Animation = animation;
			SecondTimer = 0;
			Timer = 0;

			if(Animation == Animations.Idle)//IDLE
			{
				Row = 3;
				Frame = 1;
			}
			else if (Animation == Animations.LaserEyes)//LASER EYES
			{
				Frame = 0;
				Row = 2;
			}
			else if (Animation == Animations.OpenCape)//OPENING CAPE
			{
				Row = 3;
				Frame = 1;
			}
			else if (Animation == Animations.CloseCape)//CLOSING CAPE
			{
				Row = 3;
				Frame = 4;
			}
			else if (Animation == Animations.Laugh)//LAUGH
			{
				Row = 3;
				Frame = 0;
			}
			else if (Animation == Animations.ShootOrbs)//SHOOT ORBS
			{
				Row = 1;
				Frame = 0;
				batStage = 1;
			}
			else if (Animation == Animations.Bats)//BATS
			{
				Row = 1;
				Frame = 0;
				batStage = 1;
			}
			else if (Animation == Animations.Laser360)//FULL CIRCLE LASER
			{
				// Level centre in pixels with 64-pixel cells, for example 20×15 cells giving (640,
				// 480).
				Vector2 midPoint = new Vector2(Game1.CurrentLevel.Width * 64 / 2, Game1.CurrentLevel.Height * 64 / 2);
				MoveToPosition(new Vector3(midPoint.X, 0, midPoint.Y));

				Frame = 0;
				Row = 2;
				Timer = -1000;
			}
			else if (Animation == Animations.OpenIdle)//OPEN IDLE
			{
				Row = 0;
				Frame = 0;
			}
			else if (animation == Animations.ChasePlayer)//CHASE PLAYER
			{
				Row = 3;
				Frame = 0;
				Timer = -100;
			}
		}

		/// <summary>
		/// The boss cannot attack or make contact while hidden, or during the first ten ticks of
		/// Decoys.
		/// </summary>
		public override bool CanAttack()
		{
			if (Animation == Animations.InvisibleWait)
				return false;
			if (Animation == Animations.Decoys)
				if (SecondTimer < 10)
					return false;

			return true;
		}

		/// <summary>
		/// Contact damage is always 1 with force 8; the damage argument is not used.
		/// </summary>
		public override void PlayerCollision(string xz, int damage = 1)
		{
			if (CanAttack())
				Game1.player.DamageMe(Position, 1, 8f, false);
		}

		public override void CollisionPlayer()
		{
			if (this.CanAttack())
				Game1.player.DamageMe(this.Position, 1, 8f, false);
		}

		/// <summary>
		/// Hits are ignored in InvisibleWait. Every accepted hit is passed on as damage 1 with
		/// force 0.
		/// </summary>
		public override void DamageMe(Vector3 otherPosition, int damage, float force)
		{
			if (damage > 4)
				damage = 4;
			if (Animation != Animations.InvisibleWait)
			{
				// A hit during the decoy shots sets SecondTimer to 17, so no more shots fire. Any
				// pause is cut short, and the end of the frame run closes the cape and teleports.
				if(Animation == Animations.Decoys && SecondTimer > 10)
				{
					SecondTimer = 17;
					if (Timer < 0)
						Timer = 0;
				}
				base.DamageMe(otherPosition, 1, 0f);
			}

		}

		/// <summary>
		/// Forwards to DamageMe, so the InvisibleWait immunity applies here as well.
		/// </summary>
		public override void UnavoidableDamage(Vector3 otherPosition, int damage, float force)
		{
			if (damage > 4)
				damage = 4;
			DamageMe(otherPosition, damage, force);
		}

		/// <summary>
		/// Stops the music and starts the explosion once; a repeat call leaves a running
		/// ExplodingTimer alone.
		/// </summary>
		public override void Die()
		{
			Game1.SwitchBGMusic("stop", 0.01f, 1f);
			if (ExplodingTimer == 0)
				ExplodingTimer = 1;

			// Cancels an active laser by zeroing its length and SecondTimer, so Draw's tick check
			// no longer draws the beams.
			if(laserLength > 0)
			{
				laserLength = 0;
				SecondTimer = 0;
			}
		}

		/// <summary>
		/// Scans a window of cells two either side of the boss's cell, clamped to the grid. For
		/// each matching cell that overlaps, the boss is pushed out on X. With Size.X 16 and a cell
		/// whose left edge is 192, X 200 is placed at 184, and X 210 at 264.
		/// </summary>
		public override void CollisionX()
		{
			int rows = Game1.CurrentLevel.Grid_Collision.GetLength(0);
			int rowsp1 = Game1.CurrentLevel.Grid_Collision.GetLength(1);

			int left = (int)(Position.X / 64) - 2;
			int right = (int)(Position.X / 64) + 2 + 1;
			int top = (int)(Position.Z / 64) - 2;
			int bottom = (int)(Position.Z / 64) + 2 + 1;

			if (left < 0)
				left = 0;
			if (right > rowsp1)
				right = rowsp1;
			if (top < 0)
				top = 0;
			if (bottom > rows)
				bottom = rows;

			for (int row = top; row < bottom; row++)
			{
				for (int col = left; col < right; col++)
				{
					int correctedCoordinatesPlusX = (col) * 64;
					if (Game1.CurrentLevel.Grid_Collision[row, col] > 0 && CollisionInts.Contains(Game1.CurrentLevel.Grid_Collision[row, col]))
					{
						Rectangle collider = new Rectangle(col * 64, row * 64, 64, 64);
						Rectangle collider2 = GetRectangle();
						if (collider.Intersects(collider2))
						{
							if (this.Position.X > correctedCoordinatesPlusX + 8)//ON THE RIGHT
								this.Position.X = correctedCoordinatesPlusX + 64 + (int)this.Size.X / 2;
							else
								this.Position.X = correctedCoordinatesPlusX - (int)this.Size.X / 2;
							HitSomething();
						}
					}
				}
			}
		}

		/// <summary>
		/// The same scan on Z: a boss more than 8 below a cell's top edge is placed below the cell
		/// by half of Size.Z, otherwise above it.
		/// </summary>
		public override void CollisionZ()
		{
			int rows = Game1.CurrentLevel.Grid_Collision.GetLength(0);
			int rowsp1 = Game1.CurrentLevel.Grid_Collision.GetLength(1);

			int left = (int)(Position.X / 64) - 2;
			int right = (int)(Position.X / 64) + 2 + 1;
			int top = (int)(Position.Z / 64) - 2;
			int bottom = (int)(Position.Z / 64) + 2 + 1;

			if (left < 0)
				left = 0;
			if (right > rowsp1)
				right = rowsp1;
			if (top < 0)
				top = 0;
			if (bottom > rows)
				bottom = rows;

			for (int row = top; row < bottom; row++)
			{
				for (int col = left; col < right; col++)
				{
					int correctedCoordinatesPlusZ = (row) * 64;
					if (Game1.CurrentLevel.Grid_Collision[row, col] > 0 && CollisionInts.Contains(Game1.CurrentLevel.Grid_Collision[row, col]))
					{
						Rectangle collider = new Rectangle(col * 64, row * 64, 64, 64);
						Rectangle collider2 = GetRectangle();
						if (collider.Intersects(collider2))
						{
							if (this.Position.Z > correctedCoordinatesPlusZ + 8)//BELOW
								this.Position.Z = correctedCoordinatesPlusZ + 64 + (int)this.Size.Z / 2;
							else
								this.Position.Z = correctedCoordinatesPlusZ - (int)this.Size.Z / 2;
							HitSomething();
						}
					}
				}
			}
		}
	}
}
