/*
 * Runs a falling-rock hazard as a five-stage loop driven by stage. The rock waits up high, drops
 * when the player comes near, damages the player on impact and while it rests on the ground, then
 * rises and waits again. Position.Y is the height above the ground (800 up, 0 landed). Update
 * derives the shadow size and opacity from that height, and Draw uses them. Timed waits count
 * elapsed milliseconds scaled by the global time delta into the shared Timer.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
	public class FallingRock : LevelObject
	{
		/// <summary>
		/// 0 waits at height 800, 1 falls, 2 rests on the ground, 3 rises, 4 waits at the top.
		/// </summary>
		private int stage;
		private float shadowScale;
		private float shadowAlpha;

		public FallingRock(Vector3 position)
		{
			this.Name = "FallingRock";
			this.Position = position;
			// Starts at the top so the first trigger begins a full drop.
			this.Position.Y = 800f;
			this.Size = new Vector3(22f, 16f, 18f);

			if (Game1.USE_TAOS) {
				this.TextureOffset = Game1.TextureOffsets[Name + ".png"];
			} else {
				this.Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
			}
		}

		public override void Update(GameTime gameTime)
		{
			if (this.stage == 0) {
				// Trigger: the player is closer than 150 and not in water.
				if (this.GetDistanceToPlayer() < 150.0 && !Game1.player.InWater) {
					this.stage = 1;
					Game1.playSoundCue("blank036");
				}
			} else if (this.stage == 1) {
				if (this.Position.Y > 0.0) {
					// Acceleration of -0.2 per scaled tick, checked before it is added, so speed
					// can pass -14 by up to one step, for example -13.9 to -14.1.
					if (this.Velocity.Y > -14.0) {
						this.Velocity.Y -= 0.2f * Game1.TimeDelta;
					}

					this.Position.Y += this.Velocity.Y * Game1.TimeDelta;
				} else {
					// Landing: the height is clamped to 0 and a single overlap check runs on the
					// impact frame. Stage 2 then repeats that check each frame.
					Game1.Camera.Shake(10f, 0.97f);
					Game1.Particles.Add(new T_Shockwave(this.Position, 40, 30, 6, 0.0f, 0));
					this.Position.Y = 0.0f;
					this.stage = 2;
					Game1.playSoundCue("blank019");
					Rectangle rect = Game1.player.GetRectangle();
					Rectangle objectRect = this.GetRectangle();

					if (rect.Intersects(objectRect)) {
						Game1.player.DamageMe(this.Position, 1, 8f, true);
					}
				}
			} else if (this.stage == 2) {
				// Scaled milliseconds. The rock stays down for just over 1000 of them before
				// rising.
				this.Timer += (int)((double)gameTime.ElapsedGameTime.Milliseconds * (double)Game1.TimeDelta);

				if (this.Timer > 1000) {
					this.Timer = 0;
					this.stage = 3;
					this.Velocity.Y = 0.0f;
				}

				Rectangle rect = Game1.player.GetRectangle();
				Rectangle objectRect = this.GetRectangle();

				if (rect.Intersects(objectRect)) {
					Game1.player.DamageMe(this.Position, 1, 8f, true);
				}
			} else if (this.stage == 3) {
				if (this.Position.Y < 800.0) {
					if (this.Velocity.Y < 8.0) {
						// Rises more gently, at +0.1 per tick up to about 8, and snaps to exactly
						// 800 on arrival.
						this.Velocity.Y += 0.1f * Game1.TimeDelta;
					}

					this.Position.Y += this.Velocity.Y * Game1.TimeDelta;
				} else {
					this.Position.Y = 800f;
					this.stage = 4;
				}
			} else if (this.stage == 4) {
				this.Timer += (int)((double)gameTime.ElapsedGameTime.Milliseconds * (double)Game1.TimeDelta);

				if (this.Timer > 1000) {
					this.Timer = 0;
					this.stage = 0;
					this.Velocity.Y = 0.0f;
				}
			}

			// The shadow fades twice as fast with height while rising. At Y = 400 it is 0.4 - 0.2
			// = 0.2 while falling, but 0.4 - 0.4 = 0 while rising, which is clamped to 0.05.
			if (this.stage > 2) {
				this.shadowAlpha = (float)(0.4f - this.Position.Y / 1000.0);
			} else {
				this.shadowAlpha = (float)(0.4f - this.Position.Y / 2000.0);
			}

			// Grows with height: 4 on the ground, about 9.33 at Y = 800.
			this.shadowScale = (float)(4.0 + this.Position.Y / 150.0);

			if (this.shadowAlpha < 0.05f) {
				this.shadowAlpha = 0.05f;
			}

			if (this.shadowScale < 1.0) {
				this.shadowScale = 1f;
			}
		}

		public override void Draw(SpriteBatch spriteBatch)
		{
			if (this.Position.Y < 800.0) {
				// Twelve 10x13 tiles stacked 52 pixels apart above the rock, starting 716 pixels
				// above it. The last tile sits 144 pixels above the rock's drawn point.
				for (int index = 0; index < 12; ++index) { 
					spriteBatch.Draw(this.Sprite, new Vector2((int)this.Position.X, (int)this.Position.Z - (int)this.Position.Y - 716 + index * 52), new Rectangle(this.TextureOffset.X, this.TextureOffset.Y, 10, 13), Color.White, 0.0f, new Vector2(5f, 0.0f), 4f, SpriteEffects.None, this.Position.Z - index + this.Zdepth);
				}

				// The rock is drawn raised on screen by its height (Z - Y), while its shadow stays
				// at ground Z.
				spriteBatch.Draw(this.Sprite, new Vector2((int)this.Position.X, (int)this.Position.Z - (int)this.Position.Y), new Rectangle(this.TextureOffset.X, this.TextureOffset.Y + 13, 26, 30), Color.White, 0.0f, new Vector2(13f, 23f), 4f, SpriteEffects.None, this.Position.Z + this.Zdepth);

				// A shadow clamped to the 0.05 minimum is not drawn at all, so it vanishes high up
				// while the rock rises.
				if (this.shadowAlpha > 0.05f) {
					spriteBatch.Draw(this.Sprite, new Vector2((int)this.Position.X, (int)this.Position.Z), new Rectangle(this.TextureOffset.X, this.TextureOffset.Y + 43, 26, 13), Color.White * this.shadowAlpha, 0.0f, new Vector2(13f, 5f), this.shadowScale, SpriteEffects.None, 5f + this.Zdepth);
				}
			}

			if (Game1.objectEditor.debugging) {
				// When editor debugging is on, a half-transparent copy marks the landing spot at
				// ground level.
				spriteBatch.Draw(this.Sprite, new Vector2((int)this.Position.X, (int)this.Position.Z), new Rectangle(this.TextureOffset.X, this.TextureOffset.Y + 13, 26, 30), Color.White * 0.5f, 0.0f, new Vector2(13f, 23f), 4f, SpriteEffects.None, this.Position.Z + this.Zdepth);
			}
		}

		public override void Draw(SpriteBatch spriteBatch, Vector2 position)
		{
			// The depth follows the mouse's world Y: camera center Y minus 360 plus the mouse Y.
			float depth = (int)Game1.Camera.Center.Y - 360 + Input.MousePosition.Y;

			if (Input.IsKeyDown(Keys.LeftShift)) {
				// Snaps to a multiple of 64; for example, 100 becomes 64. Right Shift is checked
				// afterwards, so it wins and gives 96. Integer division truncates toward zero for
				// negative values.
				depth = (int)depth / 64 * 64;
			}

			if (Input.IsKeyDown(Keys.RightShift)) {
				depth = (int)depth / 64 * 64 + 32;
			}

			spriteBatch.Draw(this.Sprite, new Vector2((int)position.X, (int)position.Y), new Rectangle(this.TextureOffset.X, this.TextureOffset.Y + 13, 26, 30), Color.White, 0.0f, new Vector2(13f, 23f), this.Scale, this.Se, depth);
		}
	}
}
