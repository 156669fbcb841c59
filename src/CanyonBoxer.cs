/*
 * Runs a canyon enemy that idles, wanders, and throws an extending fist at the player once the
 * player is near and its attack cooldown has run out. Update is a state machine over the private
 * Animations value. initAnimation switches the state and picks the sprite row, and Update advances
 * frames on Timer. SecondTimer serves as a tick counter, a walk countdown or a wind-up counter
 * depending on the state. After launch, handState, velPower and handVelocity move the hand and the
 * chain of arm balls that Draw renders, and the hand acts as the hit box that damages the player.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
	public class CanyonBoxer : Enemy
	{
		public CanyonBoxer(Vector3 position)
		{
			this.Name = "CanyonBoxer";
			this.Health = 6;
			this.Position = position;
			this.StartPosition = position;
			this.Size = new Vector3(16f, 16f, 10f);
			this.FrameSize = new Point(38, 32);
			this.Center = new Vector2(19f, 23f);
			this.DamageOffset = 4 * this.FrameSize.Y;
			this.puffOffset = 16;

			if (Game1.USE_TAOS)
			{
				this.TextureOffset = Game1.TextureOffsets_Enemies["CanyonBoxer.png"];
			}
			else
			{
				this.Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + this.Name);
			}
		}
		
		/// <summary>
		/// Resets the frame and both timers before picking the row, so every state starts at frame
		/// 0; Idle and Walk share row 0. A caller that needs a non-zero SecondTimer must set it
		/// after this call.
		/// </summary>
		private void initAnimation(CanyonBoxer.Animations anim)
		{
			this.animation = anim;
			this.Row = 0;
			this.Frame = 0;
			this.Timer = 0;
			this.SecondTimer = 0;
			if (this.animation == CanyonBoxer.Animations.Bark)
			{
				this.Row = 1;
				return;
			}
			if (this.animation == CanyonBoxer.Animations.PunchLeft)
			{
				this.Row = 2;
				return;
			}
			if (this.animation == CanyonBoxer.Animations.PunchRight)
			{
				this.Row = 3;
			}
		}
		
		public override void Update(GameTime gameTime)
		{
			// The tweener advances in real seconds, while the timers below scale milliseconds by
			// Game1.TimeDelta.
			this.tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
			if (this.AttackTimer > 0)
			{
				this.AttackTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
			}
			// In Idle, SecondTimer counts 100 ms ticks. After the third tick (just over 300 ms)
			// the boxer picks a random direction and walks for 1500 to 2999 ms. That walk time is
			// stored after initAnimation so the reset inside it does not wipe it.
			if (this.animation == CanyonBoxer.Animations.Idle)
			{
				this.Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
				if (this.Timer > 100)
				{
					this.Timer = 0;
					this.SecondTimer++;
					if (this.SecondTimer > 2)
					{
						this.Velocity = base.GetNewVelocity(2f);
						this.initAnimation(CanyonBoxer.Animations.Walk);
						this.SecondTimer = Game1.RandomNumber.Next(1500, 3000);
					}
				}
			}
			else if (this.animation == CanyonBoxer.Animations.Walk)
			{
				// SecondTimer holds the remaining walk time here, but it is only checked when the
				// 80 ms frame tick fires.
				this.SecondTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
				this.Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
				if (this.Timer > 80)
				{
					this.Timer = 0;
					this.Frame++;
					if (this.Frame > 1)
					{
						this.Frame = 0;
					}
					if (this.SecondTimer < 0)
					{
						this.initAnimation(CanyonBoxer.Animations.Idle);
					}
				}
				// On any walking frame, a player within 400 units and a spent cooldown start the
				// punch, turned toward the player's side.
				if (Vector2.Distance(Game1.player.PositionV2(), base.PositionV2()) < 400f && this.AttackTimer < 1)
				{
					this.initAnimation(CanyonBoxer.Animations.PunchLeft);
					this.Se = SpriteEffects.None;
					if (Game1.player.Position.X < this.Position.X)
					{
						this.Se = SpriteEffects.FlipHorizontally;
					}
				}
			}
			else if (this.animation == CanyonBoxer.Animations.PunchLeft || this.animation == CanyonBoxer.Animations.PunchRight)
			{
				this.Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
				if (this.Timer > 100)
				{
					this.Timer = 0;
					this.Frame++;
					// Wind-up: frames run 1, 2, 3, and while SecondTimer is under 3 each frame 3
					// snaps back to 1. The fist therefore cycles three times, with a sound on the
					// first and third, before frame 3 is kept as the launch.
					if (this.Frame > 2 && this.SecondTimer < 3)
					{
						if (this.SecondTimer == 0 || this.SecondTimer == 2)
						{
							Game1.playSoundCue("blank112", this.Position);
						}
						this.Frame = 1;
						this.SecondTimer++;
					}
					if (this.Frame == 3)
					{
						Game1.playSoundCue("blank172", this.Position);
						this.Frame = 4;
						this.handOGOffset = Vector3.Zero;
						// The hand starts 32 units to one side. A left punch with the sprite
						// unflipped goes to -X, and either a right punch or a flipped sprite
						// mirrors it.
						if (this.animation == CanyonBoxer.Animations.PunchLeft)
						{
							if (this.Se == SpriteEffects.None)
							{
								this.handOGOffset.X = this.handOGOffset.X - 32f;
							}
							else
							{
								this.handOGOffset.X = this.handOGOffset.X + 32f;
							}
						}
						else if (this.Se == SpriteEffects.None)
						{
							this.handOGOffset.X = this.handOGOffset.X + 32f;
						}
						else
						{
							this.handOGOffset.X = this.handOGOffset.X - 32f;
						}
						this.handVelocity = base.GetVelocityToPlayer(1f, 0, 0);
						this.handState = 1;
						this.velPower = 1f;
						// velPower rises from 1 to 300 over 0.8 s. The tweener finds the field by
						// the member name in the anonymous object, so the two names must match.
						this.tweener.Tween(this, new { velPower = 300 }, 0.8f, 0f).Ease(Ease.SineOut);
					}
					// While the hand is out, the frame holds at 4.
					if (this.Frame > 4 && this.handState > 0)
					{
						this.Frame = 4;
					}
					if (this.Frame > 4)
					{
						this.initAnimation(CanyonBoxer.Animations.Idle);
						this.AttackTimer = 3000;
					}
				}
			}
			if (this.handState > 0)
			{
				this.handPosition = this.Position + this.handOGOffset + this.handVelocity * this.velPower * Game1.TimeDelta;
				// Hitting exactly 300 starts the 0.8 s retract back to 0.
				if (this.velPower == 300f)
				{
					this.tweener.Tween(this, new { velPower = 0 }, 0.8f, 0f).Ease(Ease.SineInOut);
				}
				if (this.velPower == 0f)
				{
					// Back at 0 the hand is retracted and the boxer goes idle; AttackTimer is
					// reset on this path.
					this.handState = 0;
					this.initAnimation(CanyonBoxer.Animations.Idle);
					this.AttackTimer = 3000;
				}
				this.armBallPositions.Clear();
				// One arm ball is placed per 32 units of extension: at velPower 300 that gives i =
				// 0, 32, ..., 288, which is ten balls.
				for (int i = 0; i < this.velPower; i = i + 32)
				{
					this.armBallPositions.Add(this.Position + this.handOGOffset + this.handVelocity * i);
				}
				// The hit box is 40 by 30, centred on the hand in X and Z; contact costs the
				// player 1 with force 8, pushed from the boxer's position.
				Rectangle checkRectangle = new Rectangle((int)this.handPosition.X - 20, (int)this.handPosition.Z - 15, 40, 30);
				if (checkRectangle.Intersects(Game1.player.GetRectangle()))
				{
					Game1.player.DamageMe(this.Position, 1, 8f, false);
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
			// Only Walk keeps its velocity; every other state bleeds it off.
			if (this.animation != CanyonBoxer.Animations.Walk)
			{
				base.VelocityToZero(0.4f);
			}
			base.PositionPlusVelocities(0.4f);
			this.BaseUpdate(gameTime.ElapsedGameTime.Milliseconds, -1);
		}
		
		public override void Draw(SpriteBatch spriteBatch)
		{
			// Frame picks the column and Row picks the row, shifted by DamageHeight. Height Y
			// lifts the sprite up the screen, and layer depth follows ground Z.
			spriteBatch.Draw(this.Sprite, new Vector2((int)this.Position.X, (int)this.Position.Z - (int)this.Position.Y), new Rectangle(this.TextureOffset.X + this.Frame * this.FrameSize.X, this.TextureOffset.Y + this.DamageHeight + this.Row * this.FrameSize.Y, this.FrameSize.X, this.FrameSize.Y), Color.White, 0f, this.Center, this.Scale, this.Se, this.Position.Z + this.Zdepth);

			// The shadow is a fixed 38 by 16 cell drawn at ground level at 30% opacity.
			spriteBatch.Draw(this.Sprite, new Vector2((int)this.Position.X, (int)this.Position.Z), new Rectangle(this.TextureOffset.X + 152, this.TextureOffset.Y + 16, 38, 16), Color.White * 0.3f, 0f, new Vector2(19f, 7f), this.Scale, this.Se, 4f + this.Zdepth);

			for (int i = 0; i < this.armBallPositions.Count; i++)
			{
				float adjust = this.armBallPositions[i].Z + this.Zdepth;
				// A ball with an index under 80 is layered just above the body, one step per
				// index, rather than by its own Z.
				if (i < 80)
				{
					adjust = this.Position.Z + 1f + i + this.Zdepth;
				}
				spriteBatch.Draw(this.Sprite, new Vector2((int)this.armBallPositions[i].X, (int)this.armBallPositions[i].Z - 16), new Rectangle(this.TextureOffset.X + 160 - 16, this.TextureOffset.Y + this.DamageHeight, 16, 16), Color.White, 0f, new Vector2(8f), this.Scale, this.Se, adjust);
			}
			if (this.handState > 0)
			{
				float adjustHand = this.handPosition.Z + this.Zdepth;
				// Below 80 units of extension, the hand is layered just above the body instead of
				// by its own Z.
				if (this.velPower < 80f)
				{
					adjustHand = this.Position.Z + 1f + this.Zdepth;
				}
				spriteBatch.Draw(this.Sprite, new Vector2((int)this.handPosition.X, (int)this.handPosition.Z - 16), new Rectangle(this.TextureOffset.X + 160, this.TextureOffset.Y + this.DamageHeight, 16, 16), Color.White, 0f, new Vector2(8f), this.Scale, this.Se, adjustHand);
			}
		}
		
		public override void HitSomething()
		{
			// A bump cuts the remaining walk time to at most 800 ms; in the other states
			// SecondTimer is already far below that.
			if (this.SecondTimer > 800)
			{
				this.SecondTimer = 800;
			}
			base.HitSomething();
		}

		private CanyonBoxer.Animations animation;

		private Vector3 handPosition = Vector3.Zero;

		private Vector3 handOGOffset = Vector3.Zero;

		private Vector3 handVelocity = Vector3.Zero;

		/// <summary>
		/// Update sets this to 1 on launch and back to 0 once velPower returns to 0.
		/// </summary>
		private int handState;

		private float velPower;

		private List<Vector3> armBallPositions = new List<Vector3>();
		
		private enum Animations
		{
			Idle,
			Walk,
			Bark,
			PunchLeft,
			PunchRight
		}
	}
}
