/*
 * Animates a segmented bridge or barrier that stretches and shortens with the shared water-level
 * flag, and draws it with a second water-tinted layer. Velocity.Z picks the orientation: 0 lays
 * the segments along Z, any other value lays them along X. Size.Y is the segment count, and Init
 * turns it into the footprint. Update moves the object one step per call toward its stretched or
 * rest state, and each Draw overload reads that state. Collision is switched off only once the
 * stretch has fully finished and comes back only once it has fully retracted.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
	public class BarrierBridge : LevelObject
	{
		/// <summary>
		/// Becomes true on the first Update after growingAdd has reached 128 with the water up, and
		/// false once it is back to 0; each change flips Collidable.
		/// </summary>
		public bool isGrown;
		/// <summary>
		/// Height in pixels of the stretched strip drawn between the middle segments and the end
		/// cap; it moves by 2 per Update between 0 and 128.
		/// </summary>
		public int growingAdd;
		/// <summary>
		/// Counts the 1-pixel steps the position has been pulled back, from 0 to 64, so retracting
		/// undoes exactly the moves made while stretching.
		/// </summary>
		public int pyOffset;
		public Vector2 startPosition;

		public BarrierBridge(Vector3 position)
		{
			this.Name = "BarrierBridge";
			this.Position = position;
			this.Size = new Vector3(16f, 2f, 32f);
			this.FrameSize = new Point(16, 16);
			this.Center = new Vector2(7f, 10f);
			// The random fraction between 0 and 1 is added to the +5 below, so bridges that
			// overlap get slightly different draw depths.
			this.Zdepth = Game1.RandomFloat(0, 999, 1000f);
			this.TwoDimentional = true;
			this.Collidable = true;
			this.Enemy_Collidable = true;
			this.Zdepth += 5f;
			this.Velocity.Z = 0f;

			if (Game1.USE_TAOS) {
				this.TextureOffset = Game1.TextureOffsets[Name + ".png"];
			} else {
				this.Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
			}
		}

		public override void Init()
		{
			this.startPosition = new Vector2(this.Position.X, this.Position.Z);

			// Orientation rule used by Update and Draw. For example, Size.Y = 4 in the Z
			// orientation gives a 16 x 64 footprint.
			if (this.Velocity.Z == 0f) {
				this.Size.X = 16f;
				this.Size.Z = (float)(16 * (int)this.Size.Y);
			} else {
				this.Size.X = (float)((int)this.Size.Y * 16);
				this.Size.Z = 16f;
			}
		}

		public override void Update(GameTime gameTime)
		{
			// Steps are counted per call and do not use the time delta, so a full stretch always
			// takes 64 calls.
			bool shouldMove = Game1.WaterLevelUp;

			if (shouldMove) {
				if (this.pyOffset < 64) {
					this.pyOffset++;

					// Each step moves the near edge back 1 and adds 0.5 to the length. After 64
					// steps Position has moved -64 and the length has grown by 32.
					if (this.Velocity.Z == 0f) {
						this.Position.Z -= 1f;
						this.Size.Z += 0.5f;
					} else {
						this.Position.X -= 1f;
						this.Size.X += 0.5f;
					}
				}

				// growingAdd reaches 128 in 64 calls, the same as pyOffset, but the collision
				// change waits for the call after it gets there.
				if (this.growingAdd < 128) {
					this.growingAdd += 2;
				} else if (!this.isGrown) {
					this.isGrown = true;
					this.Collidable = false;
				}
			} else {
				// Mirror of the stretching branch. The counters stop at 0, so extra calls while
				// the water is down change nothing.
				if (this.pyOffset > 0) {
					this.pyOffset--;

					if (this.Velocity.Z == 0f) {
						this.Position.Z += 1f;
						this.Size.Z -= 0.5f;
					} else {
						this.Position.X += 1f;
						this.Size.X -= 0.5f;
					}
				}

				if (this.growingAdd > 0) {
					this.growingAdd -= 2;
				} else if (this.isGrown) {
					this.isGrown = false;
					this.Collidable = true;
				}
			}
		}

		public override void Draw(SpriteBatch spriteBatch)
		{
			float zBase = this.Zdepth;

			// Z orientation: top cap, Size.Y - 2 middle tiles 64 pixels apart, a 1-pixel source
			// row stretched to growingAdd pixels, then the end cap pushed down by that same
			// height. Fully stretched, the cap sits 64 below its rest spot, because Position.Z
			// moved up 64 and growingAdd adds 128.
			if (this.Velocity.Z == 0f) {
				spriteBatch.Draw(this.Sprite, new Vector2((float)(int)this.Position.X, (float)(int)this.Position.Z), new Rectangle(this.TextureOffset.X, this.TextureOffset.Y, 32, 32), Color.White, 0.0f, new Vector2(8f, 16f), this.Scale, this.Se, zBase);

				int extraH = 64;
				// With Size.Y = 4, i runs 2 and 3, so there are two middle tiles and extraH ends
				// at 192, where the stretch strip starts.
				for (int i = 2; (float)i < this.Size.Y; i++) {
					spriteBatch.Draw(this.Sprite, new Vector2((float)(int)this.Position.X, (float)((int)this.Position.Z + extraH)), new Rectangle(this.TextureOffset.X, this.TextureOffset.Y + 32, 32, 16), Color.White, 0.0f, new Vector2(8f, 0.0f), this.Scale, this.Se, zBase);
					extraH += 64;
				}

				if (this.growingAdd > 0) {
					// Y scale equals growingAdd and the source row is 1 pixel tall, so the strip
					// is exactly growingAdd pixels high. The end cap below is offset by that
					// amount.
					spriteBatch.Draw(this.Sprite, new Vector2((float)(int)this.Position.X, (float)((int)this.Position.Z + extraH)), new Rectangle(this.TextureOffset.X, this.TextureOffset.Y + 32, 32, 1), Color.White, 0.0f, new Vector2(8f, 0f), new Vector2(this.Scale, this.growingAdd), this.Se, zBase + 0.1f);
				}

				spriteBatch.Draw(this.Sprite, new Vector2((float)(int)this.Position.X, (float)((int)this.Position.Z + extraH + this.growingAdd)), new Rectangle(this.TextureOffset.X, this.TextureOffset.Y + 48, 32, 32), Color.White, 0.0f, new Vector2(8f, 0f), this.Scale, this.Se, zBase);

				// water level extra rendering
				spriteBatch.Draw(this.Sprite, new Vector2((float)(int)this.Position.X, (float)(int)this.Position.Z), new Rectangle(this.TextureOffset.X + 32, this.TextureOffset.Y, 32, 32), Color.White * Game1.WaterLevelAlpha, 0.0f, new Vector2(8f, 16f), this.Scale, this.Se, zBase - 0.2f);

				// The same layout drawn from the texture column 32 pixels to the right, faded by
				// the global water alpha and at lower layer depths.
				int extraHWater = 64;
				for (int i = 2; (float)i < this.Size.Y; i++) {
					spriteBatch.Draw(this.Sprite, new Vector2((float)((int)this.Position.X), (float)((int)this.Position.Z + extraHWater)), new Rectangle(this.TextureOffset.X + 32, this.TextureOffset.Y + 32, 32, 16), Color.White * Game1.WaterLevelAlpha, 0.0f, new Vector2(8f, 0.0f), this.Scale, this.Se, zBase - 0.2f);
					extraHWater += 64;
				}

				if (this.growingAdd > 0) {
					spriteBatch.Draw(this.Sprite, new Vector2((float)((int)this.Position.X), (float)((int)this.Position.Z + extraHWater)), new Rectangle(this.TextureOffset.X + 32, this.TextureOffset.Y + 32, 32, 1), Color.White * Game1.WaterLevelAlpha, 0.0f, new Vector2(8f, 0f), new Vector2(this.Scale, (float)this.growingAdd), this.Se, zBase - 0.3f);
				}

				spriteBatch.Draw(this.Sprite, new Vector2((float)((int)this.Position.X), (float)((int)this.Position.Z + extraHWater + this.growingAdd)), new Rectangle(this.TextureOffset.X + 32, this.TextureOffset.Y + 48, 32, 32), Color.White * Game1.WaterLevelAlpha, 0.0f, new Vector2(8f, 0f), this.Scale, this.Se, zBase - 0.2f);
			} else {
				// Velocity Z != 0 (horizontal orientation)
				spriteBatch.Draw(this.Sprite, new Vector2((float)(int)this.Position.X, (float)((int)this.Position.Z + 64)), new Rectangle(this.TextureOffset.X, this.TextureOffset.Y, 32, 32), Color.White, -1.57079637f, new Vector2(8f, 16f), this.Scale, this.Se, zBase);

				// X orientation: the same pieces rotated a quarter turn counter-clockwise and laid
				// out along X, with Y fixed at Position.Z + 64.
				int extraHH = 64;
				for (int i = 2; (float)i < this.Size.Y; i++) {
					spriteBatch.Draw(this.Sprite, new Vector2((float)((int)this.Position.X + extraHH), (float)((int)this.Position.Z + 64)), new Rectangle(this.TextureOffset.X, this.TextureOffset.Y + 32, 32, 16), Color.White, -1.57079637f, new Vector2(8f, 0.0f), this.Scale, this.Se, zBase);
					extraHH += 64;
				}

				if (this.growingAdd > 0) {
					spriteBatch.Draw(this.Sprite, new Vector2((float)((int)this.Position.X + extraHH), (float)((int)this.Position.Z + 64)), new Rectangle(this.TextureOffset.X, this.TextureOffset.Y + 32, 32, 1), Color.White, -1.57079637f, new Vector2(8f, 0f), new Vector2(this.Scale, this.growingAdd), this.Se, zBase + 0.1f);
				}

				// The end cap slides right by growingAdd, just as it slides down in the Z
				// orientation.
				spriteBatch.Draw(this.Sprite, new Vector2((float)((int)this.Position.X + extraHH + this.growingAdd), (float)((int)this.Position.Z + 64)), new Rectangle(this.TextureOffset.X, this.TextureOffset.Y + 48, 32, 32), Color.White, -1.57079637f, new Vector2(8f, 0f), this.Scale, this.Se, zBase);

				// water level extra rendering
				spriteBatch.Draw(this.Sprite, new Vector2((float)(int)this.Position.X, (float)((int)this.Position.Z + 64)), new Rectangle(this.TextureOffset.X + 32, this.TextureOffset.Y, 32, 32), Color.White * Game1.WaterLevelAlpha, -1.57079637f, new Vector2(8f, 16f), this.Scale, this.Se, zBase - 0.2f);

				int extraHHW = 64;
				for (int i = 2; (float)i < this.Size.Y; i++) {
					spriteBatch.Draw(this.Sprite, new Vector2((float)((int)this.Position.X + extraHHW), (float)((int)this.Position.Z + 64)), new Rectangle(this.TextureOffset.X + 32, this.TextureOffset.Y + 32, 32, 16), Color.White * Game1.WaterLevelAlpha, -1.57079637f, new Vector2(8f, 0.0f), this.Scale, this.Se, zBase - 0.2f);
					extraHHW += 64;
				}

				if (this.growingAdd > 0) {
					spriteBatch.Draw(this.Sprite, new Vector2((float)((int)this.Position.X + extraHHW), (float)((int)this.Position.Z + 64)), new Rectangle(this.TextureOffset.X + 32, this.TextureOffset.Y + 32, 32, 1), Color.White * Game1.WaterLevelAlpha, -1.57079637f, new Vector2(8f, 0f), new Vector2(this.Scale, this.growingAdd), this.Se, zBase - 0.3f);
				}

				spriteBatch.Draw(this.Sprite, new Vector2((float)((int)this.Position.X + extraHHW + this.growingAdd), (float)((int)this.Position.Z + 64)), new Rectangle(this.TextureOffset.X + 32, this.TextureOffset.Y + 48, 32, 32), Color.White * Game1.WaterLevelAlpha, -1.57079637f, new Vector2(8f, 0f), this.Scale, this.Se, zBase - 0.2f);
			}
		}

		public override void Draw(SpriteBatch spriteBatch, Vector2 position)
		{
			// Draws only the top cap and an end cap 64 pixels below at the given screen point, at
			// fixed depth 10, without middle tiles or the water layer. It draws nothing in the X
			// orientation.
			if (this.Velocity.Z == 0f) {
				spriteBatch.Draw(this.Sprite, new Vector2((float)(int)position.X, (float)(int)position.Y), new Rectangle(this.TextureOffset.X, this.TextureOffset.Y, 32, 32), Color.White, 0.0f, new Vector2(8f, 16f), this.Scale, this.Se, 10f);

				spriteBatch.Draw(this.Sprite, new Vector2((float)(int)position.X, (float)((int)position.Y + 64)), new Rectangle(this.TextureOffset.X, this.TextureOffset.Y + 48, 32, 32), Color.White, 0.0f, new Vector2(8f, 0.0f), this.Scale, this.Se, 10f);
			}
		}
	}
}
