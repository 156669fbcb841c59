/*
 * Runs a canyon skeleton that wanders and, when struck, falls apart instead of losing health, lies
 * in pieces, then rebuilds itself. WeaponCollision, DamageMe and PlayerCollision only start Break,
 * and only from Idle or Walk. Update then plays Break, holds Broken, and plays Make (Break in
 * reverse) before returning to Idle. In this class, Health is set to 0 only when the player
 * touches the skeleton from a mine cart, and the end of Update then calls Die. PlayerCollision
 * also pushes the player out along the colliding axis.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
	public class CanyonSkeleton : Enemy
	{
		public CanyonSkeleton(Vector3 position)
		{
			this.Name = "CanyonSkeleton";
			this.Health = 4;
			this.Position = position;
			this.StartPosition = position;
			this.Size = new Vector3(12f, 16f, 8f);
			this.FrameSize = new Point(32, 30);
			this.Center = new Vector2(16f, 22f);
			this.DamageOffset = 2 * this.FrameSize.Y;
			// A random head start of 0 to 3 on the idle tick count staggers when skeletons begin
			// walking.
			this.SecondTimer = Game1.RandomNumber.Next(4);
			this.Row = 1;
			this.puffOffset = 16;

			if (Game1.USE_TAOS)
			{
				this.TextureOffset = Game1.TextureOffsets_Enemies["CanyonSkeleton.png"];
			}
			else
			{
				this.Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + this.Name);
			}
		}
		
		public override void WeaponCollision(Vector3 otherPosition, int damage, float force)
		{
			// Hits while breaking, broken or rebuilding are ignored so the sequence cannot
			// restart; damage and force go unused.
			if (this.animation != CanyonSkeleton.Animations.Break && this.animation != CanyonSkeleton.Animations.Make && this.animation != CanyonSkeleton.Animations.Broken)
			{
				this.animation = CanyonSkeleton.Animations.Break;
				Game1.playSoundCue("blank176");
				this.Frame = 0;
				this.Row = 1;
				this.Timer = 0;
				this.SecondTimer = 0;
			}
		}
		
		public override void Update(GameTime gameTime)
		{
			if (this.animation == CanyonSkeleton.Animations.Idle)
			{
				this.Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
				// Idle ticks every 250 ms and walks once SecondTimer passes 4. A fresh skeleton
				// therefore waits two to five ticks, and walks last 1500 to 2499 ms.
				if (this.Timer > 250)
				{
					this.Timer = 0;
					this.SecondTimer++;
					if (this.SecondTimer > 4)
					{
						this.Velocity = base.GetNewVelocity(2f);
						this.animation = CanyonSkeleton.Animations.Walk;
						this.Row = 0;
						this.Frame = 0;
						this.SecondTimer = Game1.RandomNumber.Next(1500, 2500);
					}
				}
			}
			else if (this.animation == CanyonSkeleton.Animations.Walk)
			{
				this.SecondTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
				this.Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
				if (this.Timer > 80)
				{
					this.Timer = 0;
					this.Frame++;
					// Walk uses eight frames, 0 to 7, on row 0, with a dust puff at frame 2.
					if (this.Frame == 2)
					{
						Game1.Particles.Add(new P_DustWalk(this.Position + new Vector3(0f, 0f, 4f), new Vector3(0f, 0.5f, 0f), new Vector3(1f, 0f, 1f), Color.White));
					}
					if (this.Velocity.X == 0f && this.Velocity.Z == 0f)
					{
						this.Velocity = base.GetNewVelocity(2f);
					}
					// At the end of each eight-frame cycle, a skeleton within 200 units of the
					// player picks a new direction.
					if (this.Frame > 7)
					{
						this.Frame = 0;
						if (base.GetDistanceToPlayer() < 200)
						{
							this.Velocity = base.GetNewVelocity(2f);
						}
					}
					if (this.SecondTimer < 0)
					{
						this.animation = CanyonSkeleton.Animations.Idle;
						this.Row = 1;
						this.Frame = 0;
						this.Timer = 0;
						this.SecondTimer = 0;
					}
				}
			}
			else if (this.animation == CanyonSkeleton.Animations.Break)
			{
				this.Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
				if (this.Timer > 80)
				{
					this.Timer = 0;
					this.Frame++;
					// Break runs frames 0 to 6 at 80 ms each, then rests on frame 6 as Broken.
					if (this.Frame > 6)
					{
						this.animation = CanyonSkeleton.Animations.Broken;
						this.Row = 1;
						this.Frame = 6;
						this.Timer = 0;
					}
				}
			}
			else if (this.animation == CanyonSkeleton.Animations.Make)
			{
				this.Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
				if (this.Timer > 80)
				{
					this.Timer = 0;
					// Make plays the break frames backward from 6 to 0, so the skeleton
					// reassembles.
					this.Frame--;
					if (this.Frame < 0)
					{
						this.animation = CanyonSkeleton.Animations.Idle;
						this.Row = 1;
						this.Frame = 0;
						this.Timer = 0;
						this.SecondTimer = 0;
					}
				}
			}
			else if (this.animation == CanyonSkeleton.Animations.Broken)
			{
				this.Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
				// The skeleton lies broken for just over 3000 ms of scaled time before rebuilding.
				if (this.Timer > 3000)
				{
					this.animation = CanyonSkeleton.Animations.Make;
					Game1.playSoundCue("blank176");
					this.Row = 1;
					this.Frame = 6;
					this.Timer = 0;
					this.SecondTimer = 0;
				}
			}
			if (this.animation != CanyonSkeleton.Animations.Walk)
			{
				base.VelocityToZero(0.15f);
			}
			// Moving right flips the sprite and moving left clears the flip; zero X velocity keeps
			// the last facing.
			if (this.Velocity.X > 0f)
			{
				this.Se = SpriteEffects.FlipHorizontally;
			}
			else if (this.Velocity.X < 0f)
			{
				this.Se = SpriteEffects.None;
			}
			base.PositionPlusVelocities(0.4f);
			this.BaseUpdate(gameTime.ElapsedGameTime.Milliseconds, -1);
			// Die runs after movement, so a skeleton zeroed this frame still moves once.
			if (this.Health < 1)
			{
				this.Die();
			}
		}
		
		public override void Draw(SpriteBatch spriteBatch)
		{
			spriteBatch.Draw(this.Sprite, new Vector2((int)this.Position.X, (int)this.Position.Z - (int)this.Position.Y), new Rectangle(this.TextureOffset.X + this.Frame * this.FrameSize.X, this.TextureOffset.Y + this.DamageHeight + this.Row * this.FrameSize.Y, this.FrameSize.X, this.FrameSize.Y), Color.White, 0f, this.Center, this.Scale, this.Se, this.Position.Z + this.Zdepth);
		}
		
		public override void Die()
		{
			// The Alive check keeps the puff and giblets from spawning twice.
			if (this.Alive)
			{
				this.Alive = false;
				Game1.playSoundCue("poof");
				Game1.Particles.Add(new SmokePuff(new Vector3((int)this.Position.X, (int)this.Position.Y + this.puffOffset, (int)this.Position.Z), this.puffScale, this.puffScale, false));
				// Six giblets start at random heights 0 to 31, thrown along 70% of DamageVelocity
				// plus a random spread.
				for (int i = 0; i < 6; i++)
				{
					Game1.Particles.Add(new Giblet(new Vector3(this.Position.X, Game1.RandomNumber.Next(32), this.Position.Z), this.DamageVelocity * 0.7f + this.GetRandomVelocity(2, 5, 2, 6), 140 + Game1.RandomNumber.Next(6), true, true, 1f));
				}
			}
		}
		
		public override void DamageMe(Vector3 otherPosition, int damage, float force)
		{
			if (this.animation != CanyonSkeleton.Animations.Break && this.animation != CanyonSkeleton.Animations.Make && this.animation != CanyonSkeleton.Animations.Broken)
			{
				this.animation = CanyonSkeleton.Animations.Break;
				Game1.playSoundCue("blank176");
				this.Frame = 0;
				this.Row = 1;
				this.Timer = 0;
				this.SecondTimer = 0;
			}
		}
		
		public override void CollisionPlayer()
		{
			// Contact from a mine cart zeroes Health and Update's check then calls Die. Otherwise,
			// a broken skeleton does not pass the contact on to the base class.
			if (Game1.player.InMineCart)
			{
				this.Health = 0;
				return;
			}
			if (this.animation != CanyonSkeleton.Animations.Broken)
			{
				base.CollisionPlayer();
			}
		}
		
		public override void PlayerCollision(string xz, int damage = 1)
		{
			// From a mine cart, the contact only starts the break and skips the push-out.
			if (Game1.player.InMineCart)
			{
				this.DamageMe(Game1.player.Position, 100, 8f);
				return;
			}
			// The player is placed twice the sum of both sizes away on the colliding axis, and the
			// player's velocity on that axis is zeroed. For example, with Size.X 12 the player
			// lands 24 plus twice its own Size.X beyond the skeleton.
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
			// Unless broken, the contact also goes through CollisionPlayer and starts the break,
			// and a Scale below 4.1 adds a bounce.
			if (this.animation != CanyonSkeleton.Animations.Broken)
			{
				this.CollisionPlayer();
				this.DamageMe(Game1.player.Position, 0, 6f);
				if (this.Scale < 4.1f)
				{
					base.bounce(4.6f, 0.1f, 1);
				}
			}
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
		
		private CanyonSkeleton.Animations animation;
		
		private enum Animations
		{
			Idle,
			Walk,
			Break,
			Make,
			Broken
		}
	}
}
