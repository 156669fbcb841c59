/*
 * Animates and draws one tile cut from a sprite sheet. Update, called each tick, first counts down
 * a start delay, then adds elapsed milliseconds until it is time to step frame at the fps rate,
 * looping or ping-ponging, with optional random flicker jumps and rotation, and rebuilds the flip
 * effects. Draw(SpriteBatch) renders at position and zDepth once no delay remains.
 * Draw(SpriteBatch, Vector2) renders at a given point with a depth taken from the camera, the
 * mouse and held keys. Both read the sheet cell from frame, or from frameOrder[frame] when
 * frameOrder has three or more entries.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
	public class AnimTile
	{
		public AnimTile()
		{
			// Every instance starts on the shared Game1.ta_anims sheet; assign sprite afterwards
			// to use another texture.
			this.sprite = Game1.ta_anims;
		}

		public void Update(GameTime gameTime)
		{
			// While the delay is positive it only counts down, one per Update call rather than per
			// millisecond, and frame and rotation stay still.
			if (this.randomStarWaitTimer > 0)
			{
				this.randomStarWaitTimer--;
			}
			else
			{
				this.timer += (float)gameTime.ElapsedGameTime.Milliseconds;
				if (this.doesRotate)
				{
					this.rotation += this.rotationSpeed;
				}
				// Rotation is in degrees and drops to 0 once past 360, so at speed 7 it goes from
				// 357 to 364 and then to 0.
				if (this.rotation > 360f)
				{
					this.rotation = 0f;
				}
				// A frame lasts 1000/fps ms, so 100 ms at fps 10; with fps 0 the limit is infinite
				// and the frame never advances.
				if (this.timer > 1000f / this.fps)
				{
					this.timer = 0f;
					if (this.isPonging)
					{
						this.frame--;
					}
					else
					{
						this.frame++;
					}
					// A random draw below flickerPercent out of 100 replaces the normal step with
					// a jump to any frame from 0 to totalFrames-1.
					if (Game1.RandomNumber.Next(100) < this.flickerPercent)
					{
						this.frame = Game1.RandomNumber.Next(0, this.totalFrames);
					}
					// With pingPong the animation turns around by stepping back onto the last
					// frame, so with 4 frames it plays 0,1,2,3,3,2,1,0,0,1; without pingPong it
					// wraps to 0.
					if (this.frame > this.totalFrames - 1)
					{
						if (this.pingPong)
						{
							this.isPonging = true;
							this.frame--;
						}
						else
						{
							this.frame = 0;
						}
					}
					if (this.frame < 0)
					{
						this.isPonging = false;
						this.frame = 0;
					}
				}
			}
			// Flip effects are rebuilt on every call, even during the delay; setting both flags
			// combines them.
			this.Se = SpriteEffects.None;
			if (this.flipHorizontally)
			{
				this.Se = SpriteEffects.FlipHorizontally;
			}
			if (this.flipVertically)
			{
				this.Se |= SpriteEffects.FlipVertically;
			}
		}

		public void Draw(SpriteBatch spriteBatch)
		{
			// Nothing is drawn until the start delay reaches 0.
			if (this.randomStarWaitTimer < 1)
			{
				float depth = this.zDepth + this.additionalZdepth;
				// Position is truncated to whole pixels; since center is the draw origin, adding
				// center times 4 keeps the top-left corner of a sprite drawn at the default scale
				// of 4 on that point.
				this.finalDrawVector = new Vector2((int)this.position.X + this.center.X * 4f, (int)this.position.Y + this.center.Y * 4f);
				// With fewer than three frameOrder entries frame is the sheet cell itself;
				// otherwise frameOrder[frame] is, so frame must stay below frameOrder's length.
				if (this.frameOrder.Length < 3)
				{
					// Cells 0-14 sit on the row at texture_offset and cells from 15 up sit one
					// height lower, so with width 48 cell 17 is read at x offset 96 on the second
					// row.
					if (this.frame > 14)
					{
						// The tint is grey at 255-dim on each channel, scaled by opacity.
						spriteBatch.Draw(this.sprite, this.finalDrawVector, new Rectangle(this.texture_offset.X + (this.frame - 15) * this.width, this.texture_offset.Y + this.height, this.width, this.height), new Color(255 - this.dim, 255 - this.dim, 255 - this.dim) * this.opacity, MathHelper.ToRadians(this.rotation), this.center, new Vector2(this.scale, this.scaleY), this.Se, depth);
					}
					else
					{
						spriteBatch.Draw(this.sprite, this.finalDrawVector, new Rectangle(this.texture_offset.X + this.frame * this.width, this.texture_offset.Y, this.width, this.height), new Color(255 - this.dim, 255 - this.dim, 255 - this.dim) * this.opacity, MathHelper.ToRadians(this.rotation), this.center, new Vector2(this.scale, this.scaleY), this.Se, depth);
					}
				}
				else if (this.frameOrder[this.frame] > 14)
				{
					spriteBatch.Draw(this.sprite, this.finalDrawVector, new Rectangle(this.texture_offset.X + (this.frameOrder[this.frame] - 15) * this.width, this.texture_offset.Y + this.height, this.width, this.height), new Color(255 - this.dim, 255 - this.dim, 255 - this.dim) * this.opacity, MathHelper.ToRadians(this.rotation), this.center, new Vector2(this.scale, this.scaleY), this.Se, depth);
				}
				else
				{
					spriteBatch.Draw(this.sprite, this.finalDrawVector, new Rectangle(this.texture_offset.X + this.frameOrder[this.frame] * this.width, this.texture_offset.Y, this.width, this.height), new Color(255 - this.dim, 255 - this.dim, 255 - this.dim) * this.opacity, MathHelper.ToRadians(this.rotation), this.center, new Vector2(this.scale, this.scaleY), this.Se, depth);
				}
				// Holding A while the anim editor is debugging draws a bar 2 pixels high and
				// collWidth*4+60 wide, centred on the draw point by its origin, one depth unit
				// above the tile.
				if (Input.IsKeyDown(Keys.A) && Game1.animEditor.debugging)
				{
					spriteBatch.Draw(Game1.square, this.finalDrawVector, new Rectangle(0, 0, this.collWidth * 4 + 60, 2), new Color(255 - this.dim, 255 - this.dim, 255 - this.dim) * 1f, 0f, new Vector2((float)(this.collWidth * 2 + 30), 1f), 1f, this.Se, this.zDepth + 1f);
				}
			}
		}

		/// <summary>
		/// Draws at pos and ignores position, zDepth and the start delay.
		/// </summary>
		public void Draw(SpriteBatch spriteBatch, Vector2 pos)
		{
			Vector2 position = new Vector2((int)pos.X + this.center.X * 4f, (int)pos.Y + this.center.Y * 4f);
			// Depth is the camera centre Y less 360 plus the mouse Y.
			float depth = (float)((int)Game1.Camera.Center.Y - 360 + Input.MousePosition.Y);
			if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
			{
				depth = depth / 64f * 64f;
			}
			depth = depth / 4f * 4f;
			depth += this.center.Y * 4f;
			// Holding 3 without left Alt fixes the depth at 600.
			if (Input.IsKeyDown(Keys.D3) && Input.IsKeyUp(Keys.LeftAlt))
			{
				depth = 600f;
			}
			// This overwrites the stored texture_offset, so later Draw(SpriteBatch) calls also
			// read cells from the sheet's top-left corner.
			this.texture_offset = new Point(0, 0);
			if (this.frameOrder.Length < 3)
			{
				if (this.frame > 14)
				{
					spriteBatch.Draw(this.sprite, position, new Rectangle(this.texture_offset.X + (this.frame - 15) * this.width, this.texture_offset.Y + this.height, this.width, this.height), new Color(255 - this.dim, 255 - this.dim, 255 - this.dim) * this.opacity, MathHelper.ToRadians(this.rotation), this.center, new Vector2(this.scale, this.scaleY), this.Se, depth + this.additionalZdepth);
					return;
				}
				spriteBatch.Draw(this.sprite, position, new Rectangle(this.texture_offset.X + this.frame * this.width, this.texture_offset.Y, this.width, this.height), new Color(255 - this.dim, 255 - this.dim, 255 - this.dim) * this.opacity, MathHelper.ToRadians(this.rotation), this.center, new Vector2(this.scale, this.scaleY), this.Se, depth + this.additionalZdepth);
				return;
			}
			else
			{
				if (this.frameOrder[this.frame] > 14)
				{
					spriteBatch.Draw(this.sprite, position, new Rectangle(this.texture_offset.X + (this.frameOrder[this.frame] - 15) * this.width, this.texture_offset.Y + this.height, this.width, this.height), new Color(255 - this.dim, 255 - this.dim, 255 - this.dim) * this.opacity, MathHelper.ToRadians(this.rotation), this.center, new Vector2(this.scale, this.scaleY), this.Se, depth + this.additionalZdepth);
					return;
				}
				spriteBatch.Draw(this.sprite, position, new Rectangle(this.texture_offset.X + this.frameOrder[this.frame] * this.width, this.texture_offset.Y, this.width, this.height), new Color(255 - this.dim, 255 - this.dim, 255 - this.dim) * this.opacity, MathHelper.ToRadians(this.rotation), this.center, new Vector2(this.scale, this.scaleY), this.Se, depth + this.additionalZdepth);
				return;
			}
		}

		public Texture2D sprite;

		public string name = "tree-48x54";

		public int width;

		public int height;

		public int collWidth;

		public int collHeight;

		public bool collidable;

		public Vector2 position = Vector2.Zero;

		public Point offset = Point.Zero;

		public Vector2 center = Vector2.Zero;

		public float zDepth = 11f;

		public float additionalZdepth;

		public float zflipAddition;

		public int totalFrames;

		/// <summary>
		/// The default single entry makes frame the sheet cell directly.
		/// </summary>
		public int[] frameOrder = new int[1];

		public float opacity = 1f;

		/// <summary>
		/// The default scales of 4 match the fixed center*4 offset used in both Draw methods.
		/// </summary>
		public float scale = 4f;

		public float scaleY = 4f;

		public float fps;

		private float timer;

		/// <summary>
		/// Update keeps the current step between 0 and totalFrames-1.
		/// </summary>
		public int frame;

		public int startFrame;

		public bool pingPong;

		private bool isPonging;

		public int flickerPercent;

		public bool doesRotate;

		public float rotation;

		public float rotationSpeed;

		public bool flipHorizontally;

		public bool flipVertically;

		public bool startRandom;

		private Vector2 finalDrawVector;

		public int dim;

		public bool saveVariables;

		/// <summary>
		/// Number of Update calls to wait before the tile animates or draws.
		/// </summary>
		private int randomStarWaitTimer;

		public bool saveToMap = true;

		public bool DrawMe = true;

		public bool Alive = true;

		public Point texture_offset = Point.Zero;

		private SpriteEffects Se;
	}
}
