/*
 * A carryable chicken that lives on the X/Z ground plane with Y as height above the ground. Update
 * runs a timer-driven state machine (Idle, Walk, Fly, Peck) in which each move picks a target
 * walkVelocity and ramps Velocity toward it through vChange. While PickedUp, the chicken is pinned
 * to a spot around the player chosen by the player's Direction and Frame. Otherwise it applies
 * friction, moves each axis with its own tile collision pass, applies gravity and bounces, and can
 * fall into pit tiles through a Scale tween. Thrown restarts the Fly state from the current
 * Velocity, and Draw lifts the body by Y above a ground shadow.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Linq;

namespace BlossomTales2
{
	/// <summary>Class for Chicken enemy.</summary>
	public class ChickenPUG : PickUpableGeneric
	{
		/// <summary>
		/// Current behaviour state. Walk uses sprite Row 0 and Fly uses Row 1; Peck, and every
		/// return to Idle, use Row 2.
		/// </summary>
		private enum Animations
		{
			Idle,
			Peck,
			Fly,
			Walk,
		}

		/// <summary>
		/// Starts as Idle because Idle is the enum's first member, so its default value.
		/// </summary>
		private Animations animation;
		/// <summary>
		/// Ramp factor for the horizontal speed. Each Walk or Fly update adds 0.05 until it reaches
		/// 1, so full speed comes after about 20 updates.
		/// </summary>
		private float vChange;
		/// <summary>
		/// Counter whose meaning depends on the state: 200 ms ticks in Idle, cycles left in Walk
		/// and Fly, and cycles done in Peck.
		/// </summary>
		private int SecondTimer;
		/// <summary>
		/// Player Direction from the previous carried update, used to spot a turn into or out of
		/// direction 4.
		/// </summary>
		private int playerDirection;

		/// <summary>
		/// Target horizontal velocity chosen when a walk or flight starts; only X and Z are read
		/// when ramping.
		/// </summary>
		private Vector3 walkVelocity = Vector3.Zero;
		/// <summary>
		/// Home point captured by Init; GetNewVelocityRandom steers back toward it.
		/// </summary>
		private Vector3 StartPosition = Vector3.Zero;

		public ChickenPUG(Vector3 position)
			: base(position)
		{
			Name = "ChickenPUG";
			Position = position;
			Size = new Vector3(12, 16, 6);
			FrameSize = new Point(20, 16);
			Center = new Vector2(10, 12);

			// Random per-instance value added to the layer depth in both Draw calls.
			Zdepth = Game1.RandomFloat(0, 999, 1000);

			PlayerSlideOff = false;

			// With USE_TAOS, a source offset into the shared enemies atlas is looked up by name
			// plus ".png"; otherwise a separate texture is loaded by name.
			if (Game1.USE_TAOS)
				TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"];
			else
			    Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
			
			// Called last so StartPosition captures the position set above.
			Init();
		}

		public override void Init()
		{
			StartPosition = Position;
		}

		// ************************************
		//         COLLCISION 
		// ************************************
		public override void onCollision(string xz, Player entity)
		{
			// Player contact is handled only while the chicken is below height 40, so a chicken
			// flying high or carried on the back at 48 is ignored.
			if (Position.Y < 40)
				base.onCollision(xz, entity);
		}
		/// <summary>
		/// Damage amount and type are ignored: any hit knocks the chicken straight away from the
		/// player on the X/Z plane, scaled by 5, with an upward Y of 3.
		/// </summary>
		public override void WeaponCollision(int damage, WeaponTypes damageType)
		{
			float angle = VectorToAngle(new Vector2(Position.X - Game1.player.Position.X, Position.Z - Game1.player.Position.Z));
			Vector2 velocity = AngleToVector(angle) * 5;
			Velocity = new Vector3(velocity.X, 3, velocity.Y);
		}


		//**************************************
		//        UPDATE
		//**************************************
		public override void Update(GameTime gameTime)
		{
			//update tween, usually set to run within update so its easy
			tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);

			if (fallinginpit)
			{
				if (Scale < 0.4f)
					Alive = false;
			}
			else
			{
				// Idle
				if (animation == Animations.Idle)
				{
					// Milliseconds are scaled by TimeDelta and truncated to int each update. Every
					// tick over 200 ms bumps SecondTimer, and after 6 ticks a new action is
					// rolled.
					Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
					if (Timer > 200)
					{
						Timer = 0;
						SecondTimer++;

						if (SecondTimer > 5)
						{
							SecondTimer = 0;
							// Next(10) > 6 succeeds on 7, 8 or 9, so 3 in 10. A second,
							// independent roll picks Peck with 3 in 10 of the rest: walk 30%, peck
							// 21%, fly 49%.
							if (Game1.RandomNumber.Next(10) > 6) {
								// Walk
								animation = Animations.Walk;
								walkVelocity = GetNewVelocityRandom(1.5f);
								// Reset so the new walk speeds up from zero instead of jumping.
								vChange = 0;
								Row = 0;
								// Walk lasts 2 to 4 four-frame cycles, since Next's upper bound is
								// exclusive.
								SecondTimer = Game1.RandomNumber.Next(2, 5);
							}
							else if (Game1.RandomNumber.Next(10) > 6) {
								// Peck
								animation = Animations.Peck;
								Row = 2;
							}
							else {
								// Fly
								animation = Animations.Fly;
								walkVelocity = GetNewVelocityRandom(2.5f);
								// Initial hop upward; gravity in the not-picked-up branch pulls it
								// back down.
								Velocity.Y = 2.5f;
								vChange = 0;
								Row = 1;
								// Flight lasts 5 to 9 two-frame cycles.
								SecondTimer = Game1.RandomNumber.Next(5, 10);
							}
						}
					}
				}

				// Walk
				else if (animation == Animations.Walk) {
					// Walk cycles frames 0 to 3 at just over 100 ms each. Each wrap uses up one
					// cycle of SecondTimer, and at zero the chicken goes back to Idle.
					Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
					if (Timer > 100)
					{
						Timer = 0;
						Frame++;

						if (Frame > 3)
						{
							Frame = 0;
							SecondTimer--;
							if (SecondTimer < 1) {
								animation = Animations.Idle;
								SecondTimer = 0;
								Row = 2;
							}
						}
					}

					if (vChange < 1)
						vChange += 0.05f;
					// Velocity is overwritten here, and friction later in the same update removes
					// 0.3 × TimeDelta. At TimeDelta 1, a component of 0.6 drops to 0.3 and
					// survives the snap-to-zero, while anything smaller ends at 0. So a slow start
					// shows no movement until walkVelocity × vChange passes that.
					Velocity.X = walkVelocity.X * vChange;
					Velocity.Z = walkVelocity.Z * vChange;
				}

				// Fly
				else if (animation == Animations.Fly) {
					// Flight cycles frames 0 and 1 at just over 80 ms each, counting down
					// SecondTimer once per cycle.
					Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
					if (Timer > 80)
					{
						Timer = 0;
						Frame++;

						if (Frame > 1)
						{
							// random flutter
							if (Game1.RandomNumber.Next(10) > 3 && SecondTimer > 2) {
								Velocity.Y = Game1.RandomFloat(20, 30, 10);
							}

							Frame = 0;
							SecondTimer--;
							if (SecondTimer < 1)
							{
								animation = Animations.Idle;
								SecondTimer = 0;
								Row = 2;
							}
						}
					}

					if (vChange < 1)
						vChange += 0.05f;
					// Same ramp as walking, but toward the faster flight velocity.
					Velocity.X = walkVelocity.X * vChange;
					Velocity.Z = walkVelocity.Z * vChange;
				}
				
				// Peck
				else if (animation == Animations.Peck) {
					// Peck cycles frames 0 to 3 at just over 60 ms each, with no movement of its
					// own.
					Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);

					if (Timer > 60)
					{
						Timer = 0;
						Frame++;

						if (Frame > 3)
						{
							Frame = 0;
							SecondTimer++;

							// Timer restarts between -1000 and 999, so the pause before the next
							// frame varies from about one update to roughly a second.
							Timer = Game1.RandomNumber.Next(-1000, 1000); // random delay

							// SecondTimer counts finished cycles against Next(3), which gives 0 to
							// 2. The first cycle ends the peck with chance 1/3, the second with
							// 2/3, and the third always.
							if (SecondTimer > Game1.RandomNumber.Next(3))
							{
								animation = Animations.Idle;
								SecondTimer = 0;
								Row = 2;
							}
						}
					}
				}

				// IF PICKED UP! 
				if (PickedUp)
				{
					Velocity = Vector3.Zero;

					// Flip Sprite
					if ((Game1.player.Direction == 4 && playerDirection != 4) ||
						(Game1.player.Direction != 4 && playerDirection == 4))
					{
						if (Se == SpriteEffects.None)
							Se = SpriteEffects.FlipHorizontally;
						else
							Se = SpriteEffects.None;
					}
					playerDirection = Game1.player.Direction;


					// if player isn't running
					if (Game1.player.Frame < 3)
					{
						// Pulls the chicken 4 units toward smaller Z when the player faces
						// sideways.
						int offset = 4;
						// RIGHT 
						if (Game1.player.Direction == 2)
						{
							if (Game1.player.Frame == 0)
							{
								// Pick it up in front of you
								Position = new Vector3((int)Game1.player.Position.X + ((int)Game1.player.Size.X * 2) + Size.X * 2, 0, (int)Game1.player.Position.Z - offset);
							}
							if (Game1.player.Frame == 1)
							{
								// on your head
								Position = new Vector3((int)Game1.player.Position.X + 40, 16, (int)Game1.player.Position.Z - offset);
							}
							if (Game1.player.Frame == 2)
							{
								// Carry it above you
								Position = new Vector3((int)Game1.player.Position.X + 20, 32, (int)Game1.player.Position.Z - offset);
							}
						}

						// LEFT
						else if (Game1.player.Direction == 4)
						{
							if (Game1.player.Frame == 0)
							{
								// Pick it up in front of you
								Position = new Vector3((int)Game1.player.Position.X - ((int)Game1.player.Size.X * 2) - Size.X * 2, 0, (int)Game1.player.Position.Z - offset);
							}
							if (Game1.player.Frame == 1)
							{
								// on your head
								Position = new Vector3((int)Game1.player.Position.X - 40, 16, (int)Game1.player.Position.Z - offset);
							}
							if (Game1.player.Frame == 2)
							{
								// Carry it above you
								Position = new Vector3((int)Game1.player.Position.X - 20, 32, (int)Game1.player.Position.Z - offset);
							}
						}
						// UP
						else if (Game1.player.Direction == 1)
						{
							if (Game1.player.Frame == 0)
							{
								// Pick it up in front of you
								Position = new Vector3((int)Game1.player.Position.X, 0, (int)Game1.player.Position.Z - (int)Game1.player.Size.Z * 2 - Size.Z * 2);
							}
							if (Game1.player.Frame == 1)
							{
								// on your head
								Position = new Vector3((int)Game1.player.Position.X, 16, (int)Game1.player.Position.Z - 20);
							}
							if (Game1.player.Frame == 2)
							{
								// Carry it above you
								Position = new Vector3((int)Game1.player.Position.X, 32, (int)Game1.player.Position.Z - 16);
							}
						}

						// DOWN
						else if (Game1.player.Direction == 3)
						{
							if (Game1.player.Frame == 0)
							{
								// Pick it up in front of you
								Position = new Vector3((int)Game1.player.Position.X, 0, (int)Game1.player.Position.Z + (int)Game1.player.Size.Z * 2 + Size.Z * 2);
							}
							if (Game1.player.Frame == 1)
							{
								// on your head
								Position = new Vector3((int)Game1.player.Position.X, 16, (int)Game1.player.Position.Z + 16);
							}
							if (Game1.player.Frame == 2)
							{
								// Carry it above you
								Position = new Vector3((int)Game1.player.Position.X, 32, (int)Game1.player.Position.Z + 8);
							}
						}

					}
					// then your running and holding it on your back
					else
					{
						// Height 48 also takes the chicken out of player contact: onCollision
						// needs Y below 40, and the player collision passes need Y below 48.
						Position = new Vector3((int)Game1.player.Position.X, 48, (int)Game1.player.Position.Z);
					}

					// if put down onto a door on the farm
					if (Game1.player.Frame == 0 && Game1.LevelName == "overworld-23x17-farm.tmx" && Game1.Globals.SpiderFarmer_State == 3)
					{
						foreach (LevelObject levelobj in Game1.CurrentLevel.LevelObjects)
						{
							if (levelobj is Door)
							{
								if (levelobj.GetRectangle().Contains((int)Position.X, (int)Position.Z))
								{
									Alive = false;
									break;
								}
							}
						}
					}
				}
				// NOT PICKED UP
				else
				{
					// Velocity Slow Down X
					if (Velocity.X > 0)
						Velocity.X -= 0.3f * Game1.TimeDelta;
					if (Velocity.X < 0)
						Velocity.X += 0.3f * Game1.TimeDelta;

					// Velocity Slow Down Z
					if (Velocity.Z > 0)
						Velocity.Z -= 0.3f * Game1.TimeDelta;
					if (Velocity.Z < 0)
						Velocity.Z += 0.3f * Game1.TimeDelta;

					// Make it 0 if its near 0
					if (Velocity.X > -0.3f && Velocity.X < 0.3f)
						Velocity.X = 0f;
					if (Velocity.Z > -0.3f && Velocity.Z < 0.3f)
						Velocity.Z = 0f;

					// Move X & check Collision
					Position.X += Velocity.X * Game1.TimeDelta;
					CollisionX();

					// Move Z & check Collision
					Position.Z += Velocity.Z * Game1.TimeDelta;
					CollisionZ();

					//************ GRAVITY **************
					// Apply Gravity
					if (Velocity.Y > -8)
						Velocity.Y -= 0.3f * Game1.TimeDelta;
					// Move Y
					Position.Y += Velocity.Y * Game1.TimeDelta;

					if (Position.Y < 0)
					{
						Position.Y = 0;

						// A landing faster than 3 bounces back at half speed, so -6 becomes 3. A
						// slower landing just stops, so the pit test below runs only on landings
						// fast enough to bounce.
						if (Velocity.Y < -3)
						{
							Velocity.Y *= -0.5f;

							// Tiles the shadow has on
							int tX = (int)Position.X / 64;
							int tZ = (int)Position.Z / 64;

							// If shadow is within current level and its on pit
							if (tX > -1 && tZ > -1 && tX < Game1.CurrentLevel.Width && tZ < Game1.CurrentLevel.Height &&
								(Game1.CurrentLevel.Grid_Collision[tZ, tX] == 27 ||
								Game1.CurrentLevel.Grid_Collision[tZ, tX] == 21 || Game1.CurrentLevel.Grid_Collision[tZ, tX] == 35
							|| Game1.CurrentLevel.Grid_Collision[tZ, tX] == 36))
							{
								// do pit falling animation
								fallinginpit = true;
								tweener.Tween(this, new { Scale = 0f }, 0.2f);

								// do water particle stuff
								if (Game1.CurrentLevel.Grid_Collision[tZ, tX] == 21)
								{
									MakeWaterParticle();
								}
							}
						}
						else
							Velocity.Y = 0;
					}
				}
				// flip sprite based on velocity
				if (Velocity.X < 0)
				{
					Se = SpriteEffects.FlipHorizontally;
				}
				if (Velocity.X > 0)
				{
					Se = SpriteEffects.None;
				}
			}

			//  Kill if our of walls
			if (Position.Y > 70)
				Position.Y = 70;
			if (Position.X > (Game1.CurrentLevel.Width * 64) + 32 || Position.X < -32 || Position.Z >(Game1.CurrentLevel.Height * 64) + 32 || Position.Z < -32 || Alpha < 0)
				Alive = false;

			// Shadow
			shadowAlpha = 0.4f - Position.Y / 200;
			shadowScale = 4f - Position.Y / 100;
		}

		/// <summary>
		/// Spawns 60 P_WaterSquare particles, 20 rounds of three. They sit in X bands around the
		/// chicken of -10 to 9, 20 to 39 and -40 to -21 (Next's upper bound is exclusive), with Z
		/// from -8 to 11. Each particle is size 1 or size 2 with even odds, since Next(10) &gt; 4
		/// holds for 5 of 10 values.
		/// </summary>
		private void MakeWaterParticle()
		{
			// Create a bunch of particles
			for (int i = 0; i < 20; i++)
			{
				// Left Side
				int X = Game1.RandomNumber.Next((int)Position.X - 10, (int)Position.X + 10);
				int Y = Game1.RandomNumber.Next((int)Position.Z - 8, (int)Position.Z + 12);
				int Z = 1; if (Game1.RandomNumber.Next(10) > 4) Z = 2;
				Game1.Particles.Add(new P_WaterSquare(new Vector3(X, 0, Y),
						new Vector3(Game1.RandomFloat(-500, 500, 100), Game1.RandomFloat(200, 500, 100), Game1.RandomFloat(-300, 300, 100)),
						new Vector3(Z, 0, Z), Color.LightBlue));
				// Right Side
				X = Game1.RandomNumber.Next((int)Position.X + 20, (int)Position.X + 40);
				Y = Game1.RandomNumber.Next((int)Position.Z - 8, (int)Position.Z + 12); Z = 1;
				if (Game1.RandomNumber.Next(10) > 4)
					Z = 2;
				Game1.Particles.Add(new P_WaterSquare(new Vector3(X, 0, Y),
						new Vector3(Game1.RandomFloat(-500, 500, 100), Game1.RandomFloat(200, 500, 100), Game1.RandomFloat(-300, 300, 100)),
						new Vector3(Z, 0, Z), Color.LightBlue));
				// Left Over Side
				X = Game1.RandomNumber.Next((int)Position.X - 40, (int)Position.X - 20);
				Y = Game1.RandomNumber.Next((int)Position.Z - 8, (int)Position.Z + 12); Z = 1;
				if (Game1.RandomNumber.Next(10) > 4)
					Z = 2;
				Game1.Particles.Add(new P_WaterSquare(new Vector3(X, 0, Y),
						new Vector3(Game1.RandomFloat(-500, 500, 100), Game1.RandomFloat(200, 500, 100), Game1.RandomFloat(-300, 300, 100)),
						new Vector3(Z, 0, Z), Color.LightBlue));
			}
		}

		//*******************
		//       DRAW
		//*******************
		public override void Draw(SpriteBatch spriteBatch)
		{
			// Body Offset
			int offset = 0;
			// While carried, the body's layer depth is raised by 8 above its usual Z-based value.
			if (PickedUp)
				offset += 8;

			// Draw Body
			spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y + Row * FrameSize.Y, FrameSize.X, FrameSize.Y), Color.White, 0, Center, Scale, Se, Position.Z + Zdepth + offset);

			// Shadow
			if (!PickedUp)
				spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + 2 * FrameSize.X, TextureOffset.Y + 1 * FrameSize.Y, FrameSize.X, FrameSize.Y), Color.White * 0.3f, 0, new Vector2(FrameSize.X, FrameSize.Y) / 2, 4, Se, 5 + Zdepth);
		}

		//********************************
		//       DRAW : DUNGEON EDITOR
		//********************************
		public override void Draw(SpriteBatch spriteBatch, Vector2 position)
		{
			// Editor preview: the layer depth comes from the camera centre and mouse Y, and the
			// sprite's first frame is drawn at scale 4 at the given position.
			float zPosition = (int)Game1.Camera.Center.Y - 360 + Input.MousePosition.Y;

			// Input to position at the same Z as your paintbrush
			if (Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.LeftShift) || Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.RightShift))
				zPosition = (zPosition / 64) * 64;

			// round down where 4 = amount of pixels to jump
			zPosition = (zPosition / 4) * 4;

			spriteBatch.Draw(Sprite, new Vector2((int)position.X, (int)position.Y), new Rectangle(TextureOffset.X, TextureOffset.Y, FrameSize.X, FrameSize.Y), Color.White, 0, Center, 4, SpriteEffects.None, zPosition);
		}

		// ************************
		//          UTIL
		// ************************
		public Vector3 GetNewVelocityRandom(float force = 1)
		{
			// A random heading on the ground plane. It is replaced by the heading toward
			// StartPosition once the chicken is more than 300 units from it on X/Z.
			float angle = Game1.RandomFloat(-314, 314, 100);

			// Return to origin
			if (Vector2.Distance(new Vector2((int)Position.X, (int)Position.Z), new Vector2(StartPosition.X, StartPosition.Z)) > 300)
			{
				angle = VectorToAngle(new Vector2(StartPosition.X - Position.X, StartPosition.Z - Position.Z));
			}

			Vector2 velocity = AngleToVector(angle) * force;
			// Y is always 0; callers pass a force of 1.5 for walking and 2.5 for flying.
			return new Vector3(velocity.X, 0, velocity.Y);
		}
		/// <summary>
		/// Scans tiles from one before to one after the chicken's own tile on both axes, clamped to
		/// the grid. The rectangle r is taken once, so later tiles are tested against the position
		/// from before any push in this pass.
		/// </summary>
		public override void CollisionX()
		{
			int rows = Game1.CurrentLevel.Grid_Collision.GetLength(0);
			int columns = Game1.CurrentLevel.Grid_Collision.GetLength(1);

			int left = (int)(Position.X / 64) - 1;
			int right = (int)(Position.X / 64) + 2;
			int top = (int)(Position.Z / 64) - 1;
			int bottom = (int)(Position.Z / 64) + 2;
			if (left < 0) left = 0;
			if (right > columns) right = columns;
			if (top < 0) top = 0;
			if (bottom > rows) bottom = rows;

			Rectangle currentTileRectangle;
			Rectangle r = GetRectangle();
			for (int y = top; y < bottom; y++)
			{
				for (int x = left; x < right; x++)
				{
					if (Game1.CurrentLevel.Grid_Collision[y, x] > 0)
					{
						// Codes listed in CollisionInts are solid whole 64 × 64 tiles and are
						// checked first. Codes 2 to 9 are partial boxes: top, right, bottom and
						// left halves, then top-left, top-right, bottom-right and bottom-left
						// quarters.
						if (CollisionInts.Contains(Game1.CurrentLevel.Grid_Collision[y, x]))
						{
							currentTileRectangle = new Rectangle(x * 64, y * 64, 64, 64);
							if (r.Intersects(currentTileRectangle))
							{
								// The chicken is pushed out to whichever side of the box's centre
								// it is on, offset by Size.X × 2. Example: in tile x = 3 (192 to
								// 256), X = 230 is past 224, so X becomes 256 + 24 = 280.
								if (Position.X > (x * 64) + 32)
									Position.X = (x * 64) + 64 + Size.X * 2;
								else
									Position.X = (x * 64) - Size.X * 2;
								Velocity.X = 0;
							}
						}
						else if (Game1.CurrentLevel.Grid_Collision[y, x] == 2)
						{
							currentTileRectangle = new Rectangle((x * 64), y * 64, 64, 32);
							if (r.Intersects(currentTileRectangle))
							{
								if (Position.X > (x * 64) + 32)
									Position.X = (x * 64) + 64 + Size.X * 2;
								else
									Position.X = (x * 64) - Size.X * 2;
								Velocity.X = 0;
							}
						}
						else if (Game1.CurrentLevel.Grid_Collision[y, x] == 3)
						{
							currentTileRectangle = new Rectangle((x * 64) + 32, y * 64, 32, 64);
							if (r.Intersects(currentTileRectangle))
							{
								if (Position.X > (x * 64) + 48)
									Position.X = (x * 64) + 64 + Size.X * 2;
								else
									Position.X = (x * 64) + 32 - Size.X * 2;
								Velocity.X = 0;
							}
						}
						else if (Game1.CurrentLevel.Grid_Collision[y, x] == 4)
						{
							currentTileRectangle = new Rectangle((x * 64), y * 64 + 32, 64, 32);
							if (r.Intersects(currentTileRectangle))
							{
								if (Position.X > (x * 64) + 32)
									Position.X = (x * 64) + 64 + Size.X * 2;
								else
									Position.X = (x * 64) - Size.X * 2;
								Velocity.X = 0;
							}
						}
						else if (Game1.CurrentLevel.Grid_Collision[y, x] == 5)
						{
							currentTileRectangle = new Rectangle(x * 64, y * 64, 32, 64);
							if (r.Intersects(currentTileRectangle))
							{
								if (Position.X > (x * 64) + 16)
									Position.X = (x * 64) + 32 + Size.X * 2;
								else
									Position.X = (x * 64) - Size.X * 2;
								Velocity.X = 0;
							}
						}
						else if (Game1.CurrentLevel.Grid_Collision[y, x] == 6)
						{
							currentTileRectangle = new Rectangle((x * 64), y * 64, 32, 32);
							if (r.Intersects(currentTileRectangle))
							{
								if (Position.X > (x * 64) + 16)
									Position.X = (x * 64) + 32 + Size.X * 2;
								else
									Position.X = (x * 64) - Size.X * 2;
								Velocity.X = 0;
							}
						}
						else if (Game1.CurrentLevel.Grid_Collision[y, x] == 7)
						{
							currentTileRectangle = new Rectangle((x * 64) + 32, y * 64, 32, 32);
							if (r.Intersects(currentTileRectangle))
							{
								if (Position.X > (x * 64) + 48)
									Position.X = (x * 64) + 64 + Size.X * 2;
								else
									Position.X = (x * 64) + 32 - Size.X * 2;
								Velocity.X = 0;
							}
						}
						else if (Game1.CurrentLevel.Grid_Collision[y, x] == 8)
						{
							currentTileRectangle = new Rectangle((x * 64) + 32, y * 64 + 32, 32, 32);
							if (r.Intersects(currentTileRectangle))
							{
								if (Position.X > (x * 64) + 48)
									Position.X = (x * 64) + 64 + Size.X * 2;
								else
									Position.X = (x * 64) + 32 - Size.X * 2;
								Velocity.X = 0;
							}
						}
						else if (Game1.CurrentLevel.Grid_Collision[y, x] == 9)
						{
							currentTileRectangle = new Rectangle((x * 64), y * 64 + 32, 32, 32);
							if (r.Intersects(currentTileRectangle))
							{
								if (Position.X > (x * 64) + 16)
									Position.X = (x * 64) + 32 + Size.X * 2;
								else
									Position.X = (x * 64) - Size.X * 2;
								Velocity.X = 0;
							}
						}
					}
				}
			}

			// Refreshed so the animated colliders are tested against the position after the tile
			// pushes.
			r = GetRectangle();
			foreach (Rectangle rec in Game1.CurrentLevel.Coll_Anims)
			{
				if (rec.Intersects(r))
				{
					if (Position.X > rec.X + rec.Width / 2)
						Position.X = rec.Right + Size.X * 2;
					else
						Position.X = rec.X - Size.X * 2;
					Velocity.X = 0;
				}
			}

			//player collision
			if (Position.Y < 48)
				PlayerCollisionX();
		}
		/// <summary>
		/// Mirrors CollisionX on the Z axis, deciding which way to push by each box's vertical
		/// midpoint. Example: code 4 in row y = 2 covers Z from 160 to 192; Z = 170 is not past
		/// 176, so Z becomes 160 − 12 = 148, since Size.Z × 2 is 12.
		/// </summary>
		public override void CollisionZ()
		{
			int rows = Game1.CurrentLevel.Grid_Collision.GetLength(0);
			int columns = Game1.CurrentLevel.Grid_Collision.GetLength(1);

			int left = (int)(Position.X / 64) - 1;
			int right = (int)(Position.X / 64) + 2;
			int top = (int)(Position.Z / 64) - 1;
			int bottom = (int)(Position.Z / 64) + 2;
			if (left < 0) left = 0;
			if (right > columns) right = columns;
			if (top < 0) top = 0;
			if (bottom > rows) bottom = rows;

			Rectangle currentTileRectangle;
			Rectangle r = GetRectangle();
			for (int y = top; y < bottom; y++)
			{
				for (int x = left; x < right; x++)
				{
					if (Game1.CurrentLevel.Grid_Collision[y, x] > 0)
					{
						if (CollisionInts.Contains(Game1.CurrentLevel.Grid_Collision[y, x]))
						{
							currentTileRectangle = new Rectangle(x * 64, y * 64, 64, 64);
							if (r.Intersects(currentTileRectangle))
							{
								if (Position.Z > (y * 64) + 32)
									Position.Z = (y * 64) + 64 + Size.Z * 2;
								else
									Position.Z = (y * 64) - Size.Z * 2;
								Velocity.Z = 0;
							}
						}
						else if (Game1.CurrentLevel.Grid_Collision[y, x] == 2)
						{
							currentTileRectangle = new Rectangle((x * 64), y * 64, 64, 32);
							if (r.Intersects(currentTileRectangle))
							{
								if (Position.Z > (y * 64) + 16)
									Position.Z = (y * 64) + 32 + Size.Z * 2;
								else
									Position.Z = (y * 64) - Size.Z * 2;
								Velocity.Z = 0;
							}
						}
						else if (Game1.CurrentLevel.Grid_Collision[y, x] == 3)
						{
							currentTileRectangle = new Rectangle((x * 64) + 32, y * 64, 32, 64);
							if (r.Intersects(currentTileRectangle))
							{
								if (Position.Z > (y * 64) + 32)
									Position.Z = (y * 64) + 64 + Size.Z * 2;
								else
									Position.Z = (y * 64) - Size.Z * 2;
								Velocity.Z = 0;
							}
						}
						else if (Game1.CurrentLevel.Grid_Collision[y, x] == 4)
						{
							currentTileRectangle = new Rectangle((x * 64), y * 64 + 32, 64, 32);
							if (r.Intersects(currentTileRectangle))
							{
								if (Position.Z > (y * 64) + 48)
									Position.Z = (y * 64) + 64 + Size.Z * 2;
								else
									Position.Z = (y * 64) + 32 - Size.Z * 2;
								Velocity.Z = 0;
							}
						}
						else if (Game1.CurrentLevel.Grid_Collision[y, x] == 5)
						{
							currentTileRectangle = new Rectangle(x * 64, y * 64, 32, 64);
							if (r.Intersects(currentTileRectangle))
							{
								if (Position.Z > (y * 64) + 32)
									Position.Z = (y * 64) + 64 + Size.Z * 2;
								else
									Position.Z = (y * 64) - Size.Z * 2;
								Velocity.Z = 0;
							}
						}
						else if (Game1.CurrentLevel.Grid_Collision[y, x] == 6)
						{
							currentTileRectangle = new Rectangle((x * 64), y * 64, 32, 32);
							if (r.Intersects(currentTileRectangle))
							{
								if (Position.Z > (y * 64) + 16)
									Position.Z = (y * 64) + 32 + Size.Z * 2;
								else
									Position.Z = (y * 64) - Size.Z * 2;
								Velocity.Z = 0;
							}
						}
						else if (Game1.CurrentLevel.Grid_Collision[y, x] == 7)
						{
							currentTileRectangle = new Rectangle((x * 64) + 32, y * 64, 32, 32);
							if (r.Intersects(currentTileRectangle))
							{
								if (Position.Z > (y * 64) + 16)
									Position.Z = (y * 64) + 32 + Size.Z * 2;
								else
									Position.Z = (y * 64) - Size.Z * 2;
								Velocity.Z = 0;
							}
						}
						else if (Game1.CurrentLevel.Grid_Collision[y, x] == 8)
						{
							currentTileRectangle = new Rectangle((x * 64) + 32, y * 64 + 32, 32, 32);
							if (r.Intersects(currentTileRectangle))
							{
								if (Position.Z > (y * 64) + 48)
									Position.Z = (y * 64) + 64 + Size.Z * 2;
								else
									Position.Z = (y * 64) + 32 - Size.Z * 2;
								Velocity.Z = 0;
							}
						}
						else if (Game1.CurrentLevel.Grid_Collision[y, x] == 9)
						{
							currentTileRectangle = new Rectangle((x * 64), y * 64 + 32, 32, 32);
							if (r.Intersects(currentTileRectangle))
							{
								if (Position.Z > (y * 64) + 48)
									Position.Z = (y * 64) + 64 + Size.Z * 2;
								else
									Position.Z = (y * 64) + 32 - Size.Z * 2;
								Velocity.Z = 0;
							}
						}
					}
				}
			}

			r = GetRectangle();
			foreach (Rectangle rec in Game1.CurrentLevel.Coll_Anims)
			{
				if (rec.Intersects(r))
				{
					if (Position.Z > rec.Y + rec.Height / 2)
						Position.Z = rec.Bottom + Size.Z * 2;
					else
						Position.Z = rec.Y - Size.Z * 2;
					Velocity.Z = 0;
				}
			}

			// player Collision
			if (Position.Y < 48)
				PlayerCollisionZ();
		}


		// ******************
		//     INTERNAL
		// ******************
		internal void Thrown()
		{
			// Switches into flight with the throw's current Velocity as the target. Because
			// vChange restarts at 0, the next Fly update replaces the horizontal speed with 5% of
			// it, which then ramps back up. Y velocity is left as it is.
			animation = Animations.Fly;
			walkVelocity = Velocity;
			vChange = 0;
			Row = 1;
			Frame = 0;
			// The flight lasts 5 to 9 two-frame cycles, as when flying from Idle.
			SecondTimer = Game1.RandomNumber.Next(5, 10);
			System.Console.WriteLine("threw chicken");
		}
	}
}
