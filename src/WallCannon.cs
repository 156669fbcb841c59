/*
 * Runs a wall-mounted cannon that watches a strip in front of it and fires a cannonball when the
 * player steps into it. Velocity.X holds the facing as a quarter-turn index, 0 to 3. It sets the
 * sprite rotation, the detection strip, the shot direction and where the muzzle blast is drawn.
 * Frame drives a fire animation: it counts up, launches the shot at frame 7, then counts back down
 * to 0 and starts a 2000 ms cooldown. A separate five-frame blast animation runs alongside.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
	public class WallCannon : LevelObject
	{
		/// <summary>
		/// -1 means no blast is showing; otherwise it holds blast frames 0 to 4.
		/// </summary>
		private int explosionFrame = -1;
		private int explosionTimer;
		private bool reversing;
		/// <summary>
		/// Scaled milliseconds left before the idle cannon may check for the player again.
		/// </summary>
		private int shootWait;
		public bool bossRoom;

		public WallCannon(Vector3 position)
		{
			this.Name = "WallCannon";
			this.Position = position;
			this.Size = new Vector3(6f, 6f, 6f);
			this.FrameSize = new Point(22, 36);
			this.Center = new Vector2(11f, 17f);
			// Default facing is 2, the +Z direction.
			this.Velocity.X = 2f;

			if (Game1.USE_TAOS) {
				this.TextureOffset = Game1.TextureOffsets[Name + ".png"];
			} else {
				this.Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
			}
		}

		public override void Update(GameTime gameTime)
		{
			if (this.Frame > 0) {
				this.Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * (double)Game1.TimeDelta);

				// The fire animation advances one frame per 80 scaled milliseconds.
				if (this.Timer > 80) {
					this.Timer = 0;

					if (this.reversing) {
						this.Frame--;

						if (this.Frame == 0) {
							Game1.playSoundCue("blank002");
							this.reversing = false;
							// Back at frame 0 the cannon is idle again, but must wait 2000 before
							// rechecking.
							this.shootWait = 2000;
						}
					} else {
						this.Frame++;

						if (this.Frame == 2) {
							Game1.playSoundCue("blank002");
						}

						if (this.Frame == 7) {
							this.explosionFrame = 0;
							Game1.playSoundCue("blank003");

							// The shot starts at height 24 and speed 8 along the facing: 0 is -Z,
							// 1 is +X, 2 is +Z, 3 is -X. The sideways facings also shift the start
							// 24 along Z.
							B_CannonBall cannonBall = new B_CannonBall(new Vector3(this.Position.X, 24f, this.Position.Z), Vector3.Zero);
							this.Velocity.Z = 8f;

							if (this.Velocity.X == 0.0) {
								cannonBall.Velocity.Z = -this.Velocity.Z;
							}

							if (this.Velocity.X == 1.0) {
								cannonBall.Velocity.X = this.Velocity.Z;
								cannonBall.Position.Z += 24f;
							}

							if (this.Velocity.X == 2.0) {
								cannonBall.Velocity.Z = this.Velocity.Z;
							}

							if (this.Velocity.X == 3.0) {
								cannonBall.Velocity.X = -this.Velocity.Z;
								cannonBall.Position.Z += 24f;
							}

							cannonBall.ignoreCollision = 100f;
							// Moves the ball 4 velocity steps (32 units) ahead of the barrel
							// before adding it.
							cannonBall.Position += cannonBall.Velocity * 4f;
							Game1.Projectiles.Add(cannonBall);
						}

						// After frames 8 and 9 it jumps to 6 and counts down, so the firing frames
						// 7 to 9 are not replayed in reverse.
						if (this.Frame > 9) {
							this.Frame = 6;
							this.reversing = true;
							this.Timer = 0;
						}
					}
				}
			} else if (!this.bossRoom && !Game1.player.InWater) {
				// While idle, the cannon waits out the cooldown, then looks only when its own
				// position is inside the camera rectangle. Off-screen it rechecks every 500. This
				// branch never starts a shot when bossRoom is set.
				if (this.shootWait > 0) {
					this.shootWait -= (int)(gameTime.ElapsedGameTime.Milliseconds * (double)Game1.TimeDelta);
				} else if (Game1.CamRect.Contains((int)this.Position.X, (int)this.Position.Z)) {
					// The default strip is for facing 0: 100 wide and 600 toward -Z. Facing 2 uses
					// the strip toward +Z; facings 1 and 3 use a 700 x 90 strip to the right or
					// left.
					Rectangle rect = new Rectangle((int)this.Position.X - 50, (int)this.Position.Z - 600, 100, 600);

					if (this.Velocity.X == 2.0) {
						rect = new Rectangle((int)this.Position.X - 50, (int)this.Position.Z, 100, 600);
					} else if (this.Velocity.X == 1.0) {
						rect = new Rectangle((int)this.Position.X, (int)this.Position.Z - 30, 700, 90);
					} else if (this.Velocity.X == 3.0) {
						rect = new Rectangle((int)this.Position.X - 700, (int)this.Position.Z - 30, 700, 90);
					}

					if (rect.Contains((int)Game1.player.Position.X, (int)Game1.player.Position.Z)) {
						// Setting Frame to 1 starts the fire animation at the next Update.
						this.Frame = 1;
					}
				} else {
					this.shootWait = 500;
				}
			}

			// The blast runs on its own timer, so it keeps animating while the cannon reverses.
			if (this.explosionFrame > -1) {
				this.explosionTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * (double)Game1.TimeDelta);

				if (this.explosionTimer > 80) {
					this.explosionTimer = 0;
					this.explosionFrame++;

					if (this.explosionFrame > 4) {
						this.explosionFrame = -1;
					}
				}
			}
		}

		public override void Draw(SpriteBatch spriteBatch)
		{
			// Rotation is the facing times a quarter turn minus a half turn, so facing 2 is
			// unrotated and facing 0 is upside down.
			spriteBatch.Draw(this.Sprite, new Vector2((int)this.Position.X, (int)this.Position.Z - (int)this.Position.Y), new Rectangle(this.TextureOffset.X + this.Frame * this.FrameSize.X, this.TextureOffset.Y + this.Row * this.FrameSize.Y, this.FrameSize.X, this.FrameSize.Y), Color.White, (int)this.Velocity.X * 1.5707964f - 3.1415927f, this.Center, this.Scale, this.Se, 3.3f + this.Zdepth / 3f);

			if (this.explosionFrame > -1) {
				Point point = Point.Zero;

				if (this.Velocity.X == 0.0) {
					point.Y = -48;
				} else if (this.Velocity.X == 2.0) {
					point.Y = 48;
				} else if (this.Velocity.X == 1.0) {
					point.X = 48;
				} else if (this.Velocity.X == 3.0) {
					point.X = -48;
				}

				// The blast frames are 32 pixels wide, starting 224 pixels right of the texture
				// offset, and sit 48 pixels out along the facing.
				spriteBatch.Draw(this.Sprite, new Vector2((int)this.Position.X + point.X, (int)this.Position.Z - (int)this.Position.Y + point.Y), new Rectangle(this.TextureOffset.X + 224 + this.explosionFrame * 32, this.TextureOffset.Y, 32, 36), Color.White, 0.0f, new Vector2(16f, 18f), this.Scale, this.Se, this.Position.Z + 1f + this.Zdepth);
			}
		}
	}
}
