/*
 * Runs a canyon enemy that idles and wanders, then stops and slams the ground when the player is
 * in range and its cooldown is spent, shaking the camera and sending a line of sand pillars toward
 * the player. Update steps a three-state machine of Idle, Walk and Attack on Timer. SecondTimer
 * acts as an idle tick count or a walk countdown, and AttackTimer is the cooldown between slams.
 * Draw renders the current frame plus a shadow cell.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
	public class CanyonPounder : Enemy
	{
		public CanyonPounder(Vector3 position)
		{
			this.Name = "CanyonPounder";
			this.Health = 5;
			this.Position = position;
			this.StartPosition = position;
			this.Size = new Vector3(16f, 16f, 8f);
			this.FrameSize = new Point(32, 40);
			this.Center = new Vector2(16f, 29f);
			this.DamageOffset = 2 * this.FrameSize.Y;
			this.puffOffset = 8;
			// A random starting cooldown of 1200 to 1799 ms keeps newly placed pounders from
			// slamming together.
			this.AttackTimer = Game1.RandomNumber.Next(1200, 1800);

			if (Game1.USE_TAOS)
			{
				this.TextureOffset = Game1.TextureOffsets_Enemies["CanyonPounder.png"];
			}
			else
			{
				this.Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + this.Name);
			}
		}
		
		public override void Update(GameTime gameTime)
		{
			this.tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
			if (this.AttackTimer > 0)
			{
				this.AttackTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
			}
			if (this.animation == CanyonPounder.Animations.Idle)
			{
				this.Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
				// Idle advances in 250 ms ticks. After the third tick (about 750 ms) the pounder
				// walks in a new direction for 1500 to 2999 ms, starting at frame 1.
				if (this.Timer > 250)
				{
					this.Timer = 0;
					this.SecondTimer++;
					if (this.SecondTimer > 2)
					{
						this.Velocity = base.GetNewVelocity(2f);
						this.animation = CanyonPounder.Animations.Walk;
						this.Frame = 1;
						this.SecondTimer = Game1.RandomNumber.Next(1500, 3000);
					}
				}
			}
			else if (this.animation == CanyonPounder.Animations.Walk)
			{
				this.SecondTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
				this.Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
				if (this.Timer > 80)
				{
					this.Timer = 0;
					this.Frame++;
					// Walk cycles frames 1 to 4, raising a dust puff each time frame 3 shows.
					if (this.Frame == 3)
					{
						Game1.Particles.Add(new P_DustWalk(this.Position + new Vector3(0f, 0f, 4f), new Vector3(0f, 0.5f, 0f), new Vector3(1f, 0f, 1f), Color.White));
					}
					if (this.Frame > 4)
					{
						this.Frame = 1;
					}
					if (this.SecondTimer < 0)
					{
						this.animation = CanyonPounder.Animations.Idle;
						this.Row = 0;
						this.Frame = 0;
						this.Timer = 0;
						this.SecondTimer = 0;
					}
					// If movement has stopped, as after a bump, and DamageTimer is under 10, a new
					// direction is picked.
					if (this.Velocity.X == 0f && this.Velocity.Z == 0f && this.DamageTimer < 10)
					{
						this.Velocity = base.GetNewVelocity(2f);
					}
				}
				// With the player within 260 units and the cooldown spent, the pounder halts and
				// turns toward the player's side.
				if (Vector2.Distance(Game1.player.PositionV2(), base.PositionV2()) < 260f && this.AttackTimer < 1)
				{
					this.Velocity = Vector3.Zero;
					this.animation = CanyonPounder.Animations.Attack;
					Game1.playSoundCue("hop_10", this.Position);
					this.Row = 1;
					this.Frame = 0;
					this.Timer = 0;
					this.Se = SpriteEffects.None;
					if (Game1.player.Position.X < this.Position.X)
					{
						this.Se = SpriteEffects.FlipHorizontally;
					}
				}
			}
			else if (this.animation == CanyonPounder.Animations.Attack)
			{
				this.Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
				if (this.Timer > 80)
				{
					this.Timer = 0;
					this.Frame++;
					// The slam lands on frame 5. A repeating 0.15 s timer spawns a pillar at
					// Position + vel times stage for stages 1 to 4, and cancels the tweener once
					// stage reaches 5, so four pillars march out. The closure reads Position on
					// each firing.
					if (this.Frame == 5)
					{
						int stage = 1;
						Game1.Camera.Shake(8f, 0.95f);
						Vector3 vel = base.GetVelocityToPlayer(55f, 0, 0);
						this.tweener.Timer(0.15f, 0f).OnBegin(delegate()
						{
							Game1.Particles.Add(new P_SandPillar(Position + vel * stage));
							stage++;
							if (stage == 5)
							{
								tweener.CancelAndComplete();
							}
						}).Repeat(-1);
					}
					// After frame 7 the pounder returns to Idle with a 2000 ms cooldown.
					if (this.Frame > 7)
					{
						this.animation = CanyonPounder.Animations.Idle;
						this.Row = 0;
						this.Frame = 0;
						this.Timer = 0;
						this.SecondTimer = 0;
						this.AttackTimer = 2000;
					}
				}
			}
			if (this.Velocity.X < 0f)
			{
				this.Se = SpriteEffects.FlipHorizontally;
			}
			else if (this.Velocity.X > 0f)
			{
				this.Se = SpriteEffects.None;
			}
			if (this.animation != CanyonPounder.Animations.Walk)
			{
				base.VelocityToZero(0.4f);
			}
			base.PositionPlusVelocities(0.4f);
			this.BaseUpdate(gameTime.ElapsedGameTime.Milliseconds, -1);
		}
		
		public override void Draw(SpriteBatch spriteBatch)
		{
			spriteBatch.Draw(this.Sprite, new Vector2((int)this.Position.X, (int)this.Position.Z - (int)this.Position.Y), new Rectangle(this.TextureOffset.X + this.Frame * this.FrameSize.X, this.TextureOffset.Y + this.DamageHeight + this.Row * this.FrameSize.Y, this.FrameSize.X, this.FrameSize.Y), Color.White, 0f, this.Center, this.Scale, this.Se, this.Position.Z + this.Zdepth);

			// The shadow is column 5 of the first row, drawn at ground level at 30% opacity.
			spriteBatch.Draw(this.Sprite,
				new Vector2((int)this.Position.X, (int)this.Position.Z),
				new Rectangle(this.TextureOffset.X + 5 * this.FrameSize.X, this.TextureOffset.Y + this.DamageHeight, this.FrameSize.X, this.FrameSize.Y),
				Color.White * 0.3f, 0f, this.Center, this.Scale, this.Se, 6f + this.Zdepth);
		}
		
		public override void HitSomething()
		{
			// A bump caps the remaining walk time at 800 ms.
			if (this.SecondTimer > 800)
			{
				this.SecondTimer = 800;
			}
			base.HitSomething();
		}
		
		private CanyonPounder.Animations animation;
		
		private enum Animations
		{
			Idle,
			Walk,
			Attack
		}

		private Vector3 handPosition = Vector3.Zero;
		
		private Vector2 handVelocity = Vector2.Zero;
	}
}
