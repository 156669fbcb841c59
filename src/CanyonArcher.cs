/*
 * An archer enemy that idles, wanders, and stops to shoot an aimed arrow once a walk brings it
 * within 400 of the player. The state machine only advances while DamageTimer is below 1.
 * SecondTimer counts idle loops in Idle and holds the remaining walk time in milliseconds during
 * Walk. The shooting row and mirroring come from the angle to the player, and death may drop a
 * pickup.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
	public class CanyonArcher : Enemy
	{
		enum Animations
		{
			Idle, Walk, Shoot
		}
		Animations animation = Animations.Idle;

		public CanyonArcher(Vector3 position) : base()
		{
			Name = "CanyonArcher";
			Health = 5;
			this.Position = position;
			this.StartPosition = position;
			this.Size = new Vector3(14,16,8);
			 FrameSize = new Point(32, 32);
			Center = new Vector2(16, 22);
			DamageOffset = 4 * FrameSize.Y;
			SecondTimer = Game1.RandomNumber.Next(4);
		 puffOffset = 16;
			// At spawn it faces left when the player is to its left.
			if (Game1.player.Position.X < Position.X)
				Se = SpriteEffects.FlipHorizontally;
			if (Game1.USE_TAOS == false)
				Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + Name);
			else
			 TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"];
		}
		public override void Update(GameTime gameTime)
		{
			if (DamageTimer < 1)
			{
				if (animation == Animations.Idle)
				{
					VelocityToZero(.15f);
					Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
					if (Timer > 250)
					{
						Timer = 0;
						Frame++;
						if (Frame > 1)
						{
							SecondTimer++;
							Frame = 0;
						}
						// It walks once SecondTimer passes 2, then reuses SecondTimer as a walk
						// duration of 1500 to 2999 ms.
						if (SecondTimer > 2)
						{
							Velocity = GetNewVelocity(2);
							animation = Animations.Walk;
							Frame = 2;
							SecondTimer = Game1.RandomNumber.Next(1500, 3000);
						}
					}
				}
				else if (animation == Animations.Walk)
				{
					// Walk time drains in scaled milliseconds but is only checked on frame ticks,
					// so a walk can run up to one 80 ms step longer.
					SecondTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
					Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
					if (Timer > 80)
					{
						Timer = 0;
						Frame++;
						// The walk cycle uses frames 1 to 9 and starts at 2. Frame 3 raises dust
						// at its feet.
						if (Frame == 3)
							Game1.Particles.Add(new P_DustWalk(Position + new Vector3(0, 0, 4), new Vector3(0, .5f, 0), new Vector3(1, 0, 1), Color.White));
						if (Frame > 9)
							Frame = 1;
						if (SecondTimer < 0)
						{
							animation = Animations.Idle;
							Row = 0;
							Frame = 0;
							Timer = 0;
							SecondTimer = 0;
						}

					}
					// This is checked every update while walking, so shooting only starts from
					// Walk. Velocity is zeroed so the facing check after the state block keeps the
					// Se chosen here.
					if (Vector2.Distance(Game1.player.PositionV2(), PositionV2()) < 400)
					{
						Velocity = Vector3.Zero;
						animation = Animations.Shoot;
						Frame = 0;
						Timer = 0;
						Se = SpriteEffects.None;
						float r = GetRotationToPlayer();
						// Rows by angle: within 45° of zero uses row 1, 45° to 135° row 2, -135°
						// to -45° row 2 mirrored, and anything else row 3.
						if (r < MathHelper.PiOver4 && r > -MathHelper.PiOver4)
							Row = 1;
						else if (r < MathHelper.PiOver4 + MathHelper.PiOver2 && r > MathHelper.PiOver4)
							Row = 2;
						else if (r > -MathHelper.PiOver4 - MathHelper.PiOver2 && r < -MathHelper.PiOver4)
						{
							Row = 2;
							Se = SpriteEffects.FlipHorizontally;
						}
						else
							Row = 3;
					}
				}
				else if (animation == Animations.Shoot)
				{
					Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
					if (Timer > 100)
					{
						Timer = 0;
						Frame++;
						if (Frame == 2)
							Game1.playSoundCue("bow_Draw", Position);
						// Frame 5 releases an arrow from height 24 at speed 8 toward the player.
						// Past frame 9 it returns to Idle.
						if (Frame == 5)
						{
							Game1.Projectiles.Add(new B_CanyonArrow(new Vector3(Position.X, 24, Position.Z + 8), GetRotationToPlayer(), GetVelocityToPlayer(8)));
						}
						else if (Frame > 9)
						{
							animation = Animations.Idle;
							Row = 0;
							Frame = 0;
							Timer = 0;
							SecondTimer = 0;
						}
					}
				}
			}
			if (Velocity.X < 0)
				Se = SpriteEffects.FlipHorizontally;
			else if (Velocity.X > 0)
				Se = SpriteEffects.None;
			PositionPlusVelocities(.4f);
			BaseUpdate(gameTime.ElapsedGameTime.Milliseconds, -1);
		}
		public override void Draw(SpriteBatch spriteBatch)
		{
			spriteBatch.Draw(Sprite, new Vector2((int)Position.X,(int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y + DamageHeight + Row * FrameSize.Y, FrameSize.X, FrameSize.Y), Color.White, 0, Center, Scale, Se, Position.Z + Zdepth);
		}
		public override void Die()
		{
			// Next(100) > 90 passes only for 91 to 99, a 9% chance, and only while the player has
			// fewer than 50 gems.
			if (Game1.RandomNumber.Next(100) > 90 && Game1.player.Count_Gems < 50)
			{
				PickUpItem newPickup = new PickUpItem(Position);
				newPickup.Position.Y = 16;
				newPickup.Velocity = GetRandomVelocity(2, 5, 2, 3);
				newPickup.Scale = 2;
				newPickup.scaleThis(4, .3f);
				newPickup.SaveToMap = false;
				newPickup.IDNumber = 38;
				Game1.CurrentLevel.LevelObjects.Add(newPickup);
			}

			base.Die();
		}
		public override void HitSomething()
		{
		 // Capping the remaining walk time ends a walk within 800 ms of a hit. Idle loop counts
		 // are far below the cap.
		 if (SecondTimer > 800)
				SecondTimer = 800;

		 base.HitSomething();
		}
	}
}
