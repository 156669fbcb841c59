/*
 * A hopping cactus head run by a four-state machine. Idle counts two-frame loops, and Jump
 * launches it on a random heading with upward speed and applies gravity until it lands. Land then
 * starts an Attack if the player is within 250, chains another hop, or rests. Attack fires one
 * volley of four B_CactusSpike projectiles, alternating between axis and diagonal directions.
 * Timer paces frames in every state, while SecondTimer and jumpCount carry loop and hop counts
 * between states.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
	public class CactusHead : Enemy
	{
		enum Animations
		{
			Idle, Jump, Land, Attack
		}
		Animations animation = Animations.Idle;
		float shadowScale, shadowAlpha;
		int jumpCount;
		/// <summary>
		/// Flips after each volley. True fires the four axis directions at speed 6, false the four
		/// diagonals at 5 per axis.
		/// </summary>
		bool truefalse = true;

		public CactusHead(Vector3 position) : base()
		{
			Name = "CactusHead";
			 Health = 5;
			 this.Position = position;
			 this.StartPosition = position;
			this.Size = new Vector3(14, 16, 8);
			 FrameSize = new Point(31, 32);
			Center = new Vector2(16, 26);
			Row = 0;
			 DamageOffset = 2 * FrameSize.Y;
			 SecondTimer = Game1.RandomNumber.Next(4);
			 puffOffset = 16;
			if (Game1.USE_TAOS == false)
				Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + Name);
			else
			 TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"];
		}
		public override void Update(GameTime gameTime)
		{
			if (animation == Animations.Idle)
			{
				Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
				if (Timer > 200)
				{
					Timer = 0;
					Frame++;
					// SecondTimer counts idle loops. Only when it reaches 4 can the frame reach 2
					// and start the jump. The random start of 0 to 3 staggers the heads.
					if (Frame > 1 && SecondTimer < 4)
					{
						SecondTimer++;
						Frame = 0;
					}
					if (Frame == 2)
					{
						Velocity = GetNewVelocity(Game1.RandomFloat(55, 65, 10));
						Velocity.Y = Game1.RandomFloat(65, 75, 15);
						animation = Animations.Jump;
						Game1.playSoundCue("hop", Position);
						Row = 0;
					}
				}
			}
			else if (animation == Animations.Jump)
			{
			 Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
			 if (Timer > 100)
			 {
				Timer = 0;
				Frame++;
				if (Frame > 3)
				 Frame = 3;
			 }
			 // Gravity is 0.4 per update, capped at a fall speed of 11. Y is integrated by hand
			 // here, and landing clamps it to 0.
			 if (Velocity.Y > -11)
				Velocity.Y -= .4f;
			 Position.Y += Velocity.Y;
			 if (Position.Y < 0)
			 {
				Position.Y = 0;
				Velocity.Y = 0;
				Frame = 4;
				Timer = 0;
				animation = Animations.Land;
				Game1.playSoundCue("blank173", Position);
				Velocity = Vector3.Zero;
			 }
			}
			else if (animation == Animations.Land)
			{
			 Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
			 if (Timer > 60)
			 {
				Timer = 0;
				Frame++;
				if (Frame > 4)
				{
					Frame = 0;
					animation = Animations.Idle;
					SecondTimer = 0;
					Row = 0;
					jumpCount++;
					// Hop chaining: after the first and second landings jumpCount is 1 or 2.
					// SecondTimer 4 and Frame 1 then make the next idle tick go straight to frame
					// 2 and hop again. The third landing resets jumpCount and waits out a full
					// idle.
					if (GetDistanceToPlayer() < 250)
					{
						Game1.playSoundCue("blank172", Position);
						animation = Animations.Attack;
						Row = 1;
						Frame = 0;
						SecondTimer = 0;
						jumpCount = 0;
					}
					else if (jumpCount < 3)
					{
						SecondTimer = 4;
						Frame = 1;
					}
					else
						jumpCount = 0;
				}
			 }
			}
			else if (animation == Animations.Attack)
			{
			 Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
			 if (Timer > 100)
			 {
				Timer = 0;
				Frame++;
				// Trace from Frame 0 with SecondTimer 0: reaching frame 3 sends it back to 1
				// twice. The third arrival at 3 fires, frames 4 and 5 follow, and past 5 it
				// returns to Idle, so each attack fires once.
				if (Frame == 3 && SecondTimer < 2)
				{
					Frame = 1;
					SecondTimer++;
				}
				if (Frame == 3)
				{
				 Game1.playSoundCue("blank171", Position);
					if (truefalse)
					{
						truefalse = false;
					 Game1.Projectiles.Add(new B_CactusSpike(new Vector3(Position.X, 24, Position.Z + 8), new Vector3(0,0,-6)));
					 Game1.Projectiles.Add(new B_CactusSpike(new Vector3(Position.X, 24, Position.Z + 8), new Vector3(0,0,6)));
					 Game1.Projectiles.Add(new B_CactusSpike(new Vector3(Position.X, 24, Position.Z + 8), new Vector3(6,0,0)));
					 Game1.Projectiles.Add(new B_CactusSpike(new Vector3(Position.X, 24, Position.Z + 8), new Vector3(-6,0,0)));
					}
					else
					{
						truefalse = true;
						Game1.Projectiles.Add(new B_CactusSpike(new Vector3(Position.X, 24, Position.Z + 8), new Vector3(5,0,-5)));
						Game1.Projectiles.Add(new B_CactusSpike(new Vector3(Position.X, 24, Position.Z + 8), new Vector3(-5,0,-5)));
						Game1.Projectiles.Add(new B_CactusSpike(new Vector3(Position.X, 24, Position.Z + 8), new Vector3(5,0,5)));
						Game1.Projectiles.Add(new B_CactusSpike(new Vector3(Position.X, 24, Position.Z + 8), new Vector3(-5,0,5)));
					}
				}
				if (Frame > 5)
				{
				 animation = Animations.Idle;
					Row = 0;
					Frame = 0;
					SecondTimer = 0;
				}
			 }
			}
			if (Velocity.X < 0)
				Se = SpriteEffects.FlipHorizontally;
			else if (Velocity.X > 0)
				Se = SpriteEffects.None;
			// Leftover ground velocity drains each update. The shadow is fixed at scale 4 and 30%
			// opacity.
			VelocityToZero(.1f);
			PositionPlusVelocities(.4f);
			BaseUpdate(gameTime.ElapsedGameTime.Milliseconds, -1);
		 shadowScale = 4;
		 shadowAlpha = .3f;
		}
		public override void Draw(SpriteBatch spriteBatch)
		{
			spriteBatch.Draw(Sprite, new Vector2((int)Position.X,(int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y + DamageHeight + Row * FrameSize.Y, FrameSize.X, FrameSize.Y), Color.White, 0, Center, Scale, Se, Position.Z + Zdepth);
			// The shadow comes from frame column 5 and is drawn at ground level without Y, so it
			// stays under the head mid-jump.
			if (animation != Animations.Attack)
				spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + 5 * FrameSize.X, TextureOffset.Y, FrameSize.X, FrameSize.Y), Color.White * shadowAlpha, 0, Center, shadowScale, Se, 5 + Zdepth);
		}
	 public override void Die()
		{
		 base.Die();
		}
		public override void DamageMe(Vector3 otherPosition, int damage, float force)
		{
		 // A hit sets SecondTimer to 2, shortening an idle wait to two more loops. jumpCount 1
		 // counts as an already chained hop.
		 jumpCount = 1;
		 SecondTimer = 2;
		 base.DamageMe(otherPosition, damage, force);
		}
		 public override void CollisionPlayer()
		{
		 // Touching the player pushes jumpCount past 3, so the next landing rests instead of
		 // chaining. SecondTimer 0 gives the full four-loop idle wait.
		 jumpCount = 5;
		 SecondTimer = 0;
		 base.CollisionPlayer();
		}
	}
}
