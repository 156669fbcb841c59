/*
 * Animates a wall pipe whose water flow follows the shared water-level flag. In the boss level it
 * follows its own ON field instead, with a larger frame layout. Update steps Frame every 80 scaled
 * milliseconds: forward into a looping flow while on, and back down to frame 0 while off. Both
 * Draw overloads rotate the sprite by the Velocity.X quarter-turn facing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
	public class WaterPipe : LevelObject
	{
		public bool ON;
		/// <summary>
		/// Extra source-Y offset, 50 in the boss level, that moves the first sheet row used by the
		/// world Draw.
		/// </summary>
		private int addY;
		private bool bossRoom;

		public WaterPipe(Vector3 position)
		{
			this.Name = "WaterPipe";
			this.Position = position;
			this.Size = new Vector3(16f, 0f, 16f);
			this.FrameSize = new Point(19, 50);
			this.Center = new Vector2(10f, 14f);
			this.Velocity.X = 2f;
			this.Zdepth = 3.1574f;

			// The level file name switches on the boss variant: larger 26x49 frames, a different
			// pivot and a higher depth.
			if (Game1.LevelName == "morkla-octopus.tmx") {
				this.bossRoom = true;
				this.addY = 50;
				this.FrameSize = new Point(26, 49);
				this.Center = new Vector2(13f, 15f);
				this.Zdepth += 2f;
			}

			if (Game1.USE_TAOS) {
				this.TextureOffset = Game1.TextureOffsets[Name + ".png"];
			} else {
				this.Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
			}
		}

		public override void Update(GameTime gameTime)
		{
			this.Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * (double)Game1.TimeDelta);

			if (this.Timer > 80) {
				this.Timer = 0;

				// While on, the non-boss pipe loops frames 7 to 10 and the boss pipe loops frames
				// 4 to 11. The non-boss wrap is tested first, so it never reaches the boss limit.
				if (!this.bossRoom && Game1.WaterLevelUp || this.bossRoom && this.ON) {
					this.Frame++;

					if (this.Frame > 10 && !this.bossRoom) {
						this.Frame = 7;
					}

					if (this.Frame > 11) {
						this.Frame = 4;
						return;
					}
				} else {
					// Turning off first clamps into the wind-down range, then counts to 0. For
					// example, a non-boss pipe at 9 goes to 4, then 3, 2, 1, 0.
					this.Frame--;

					if (this.Frame > 4 && !this.bossRoom) {
						this.Frame = 4;
					}

					if (this.Frame > 3 && this.bossRoom) {
						this.Frame = 3;
					}

					if (this.Frame < 0) {
						this.Frame = 0;
					}
				}
			}
		}

		public override void Draw(SpriteBatch spriteBatch)
		{
			// The rotation matches WallCannon: facing index times a quarter turn minus a half
			// turn.
			spriteBatch.Draw(this.Sprite, new Vector2((int)this.Position.X, (int)this.Position.Z - (int)this.Position.Y), new Rectangle(this.TextureOffset.X + this.Frame * this.FrameSize.X, this.TextureOffset.Y + this.addY + this.Row * this.FrameSize.Y, this.FrameSize.X, this.FrameSize.Y), Color.White, (float)(this.Velocity.X * 1.5707963705062866 - 3.1415927410125732), this.Center, this.Scale, this.Se, this.Zdepth);
		}

		public override void Draw(SpriteBatch spriteBatch, Vector2 position)
		{
			// Uses the fixed base depth and no addY offset, so it always reads the first sheet row
			// even for the boss variant.
			spriteBatch.Draw(this.Sprite, new Vector2((int)position.X, (int)position.Y), new Rectangle(this.TextureOffset.X + this.Frame * this.FrameSize.X, this.TextureOffset.Y + this.Row * this.FrameSize.Y, this.FrameSize.X, this.FrameSize.Y), Color.White, (float)(this.Velocity.X * 1.5707963705062866 - 3.1415927410125732), this.Center, this.Scale, this.Se, 3.1574f);
		}
	}
}
