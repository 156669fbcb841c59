/*
 * Two level objects steer the camera. CameraOverrideObject has no behaviour of its own here and
 * only draws a labelled marker in the editor and in debug view. CameraOverrider is a trigger area:
 * on each collision with the player it builds a camera target, optionally following the player on
 * X, Z or both, and clamps that target to optional bounds. It then writes the target, its zoom and
 * the roc and poc values into Game1.camOverrider and sets doit. Its Draw shows the area, the
 * target and the live camera centre only while debugging.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
	public class CameraOverrideObject : LevelObject
	{
		public CameraOverrideObject(Vector3 position)
			: base()
		{
			Name = "CameraOverrideObject";
			Position = position;
			Velocity = new Vector3(1, 1.5f, 0);
			Size = new Vector3(16, 0, 16);

			Sprite = Game1.content.Load<Texture2D>("Sprites/square");
		}

		public override void Update(GameTime gameTime)
		{
		}

		public override void Draw(SpriteBatch spriteBatch)
		{
			if (Game1.objectEditor.debugging)
			{
				spriteBatch.DrawString(Game1.font0b, "Cam\nOvride",
					new Vector2(
						(int)Position.X + 0,
						(int)Position.Z + 0),
					Color.White, 0, Game1.font0b.MeasureString("Cam\nOvride") / 2, 3, SpriteEffects.None, 7000.1f);
				// An origin of (8,8) on a 16x16 cell at scale 4 centres the 64x64 marker on
				// Position, where the label is also centred.
				spriteBatch.Draw(Sprite,
					new Vector2((int)Position.X + 0, (int)Position.Z + 0),
					new Rectangle(0, 0, 16, 16),
					new Color(123, 0, 255) * .8f, 0,
					new Vector2(8, 8), 4, SpriteEffects.None, 7000f);
			}
		}

		public override void Draw(SpriteBatch spriteBatch, Vector2 position)
		{
			spriteBatch.Draw(Game1.square, new Vector2((int)position.X + 0, (int)position.Y + 0), new Rectangle(0, 0, (int)this.Size.X, (int)this.Size.Z), new Color(123, 0, 255) * .8f, 0f, new Vector2(8, 8), 4, SpriteEffects.None, 5999f);
			spriteBatch.DrawString(Game1.font0b, "Cam\nOvride", new Vector2((int)position.X + 0, (int)position.Y + 0), Color.White, 0f, Game1.font0b.MeasureString("Cam\nOvride") / 2, 3, SpriteEffects.None, 5999.100f);
		}
	}
	public class CameraOverrider : LevelObject
	{
		#region Properties
		/// <summary>
		/// The camera target used when neither follow flag is set; it also supplies the fixed axis
		/// when only one flag is set.
		/// </summary>
		public Vector2 overridePosition;
		/// <summary>
		/// When set, the target X tracks the player's X plus CamOffset.X.
		/// </summary>
		public bool followPlayerX = false;
		/// <summary>
		/// When set, the target Y tracks the player's Position.Z plus CamOffset.Y, matching Draw's
		/// use of Z as the screen's vertical axis.
		/// </summary>
		public bool followPlayerY = false;
		public float overrideZoom = 1;
		public float overrideROC = 0.115f;
		public float overridePOC = 0.115f;
		/// <summary>
		/// These limits are in world units, and each is skipped when 0, so 0 means no limit on that
		/// side. They bound the screen edges, so the target centre is kept half a screen inside
		/// each one.
		/// </summary>
		public int maxXPosition = 0;
		public int maxYPosition = 0;
		public int minXPosition = 0;
		public int minYPosition = 0;
		#endregion

		#region Constructor
		public CameraOverrider(Vector3 position)
			: base()
		{
			Name = "CameraOverrider";
			Position = position;
			// The Size of 240 by 160 is drawn at scale 4 and covers 960 by 640, so the default
			// target (position plus 480, 320) is the centre of that area.
			Size = new Vector3(240, 0, 160);
			Zdepth = 99;

			Sprite = Game1.content.Load<Texture2D>("Sprites/square");

			overridePosition = new Vector2((int)position.X + 480, (int)position.Z + 320);
			TwoDimentional = true;

			Collidable = true;
		}
		#endregion

		/// <summary>
		/// Each call rebuilds the target from the player's current position, so a following camera
		/// keeps up. The four branches cover every combination of the two flags and differ only in
		/// how pos is first built.
		/// </summary>
		public override void onCollision(string xz, Player entity)
		{
			if (followPlayerX && !followPlayerY)
			{
				Vector2 pos = new Vector2(Game1.player.Position.X + Game1.player.CamOffset.X, overridePosition.Y);


				// Example: with maxXPosition 3000 and a ScreenWidth of 1280, a target X of 2500 is
				// cut to 2360, which keeps the right screen edge at 3000. Max is applied before
				// min, so if the limits are less than a screen apart, the min side wins.
				if (maxXPosition != 0 && pos.X > maxXPosition - Game1.ScreenWidth / 2)
				{
					pos.X = maxXPosition - Game1.ScreenWidth / 2;
				}

				if (minXPosition != 0 && pos.X < minXPosition + Game1.ScreenWidth / 2)
				{
					pos.X = minXPosition + Game1.ScreenWidth / 2;
				}

				if (maxYPosition != 0 && pos.Y > maxYPosition - Game1.ScreenHeight / 2)
				{
					pos.Y = maxYPosition - Game1.ScreenHeight / 2;
				}

				if (minYPosition != 0 && pos.Y < minYPosition + Game1.ScreenHeight / 2)
				{
					pos.Y = minYPosition + Game1.ScreenHeight / 2;
				}

				// These five assignments are the method's only output, and every branch ends with
				// the same block.
				Game1.camOverrider.doit = true;
				Game1.camOverrider.position = pos;
				Game1.camOverrider.zoom = overrideZoom;
				Game1.camOverrider.roc = overrideROC;
				Game1.camOverrider.poc = overridePOC;
			}
			else if (followPlayerY && !followPlayerX)
			{
				Vector2 pos = new Vector2(overridePosition.X, Game1.player.Position.Z + Game1.player.CamOffset.Y);


				if (maxXPosition != 0 && pos.X > maxXPosition - Game1.ScreenWidth / 2)
				{
					pos.X = maxXPosition - Game1.ScreenWidth / 2;
				}

				if (minXPosition != 0 && pos.X < minXPosition + Game1.ScreenWidth / 2)
				{
					pos.X = minXPosition + Game1.ScreenWidth / 2;
				}

				if (maxYPosition != 0 && pos.Y > maxYPosition - Game1.ScreenHeight / 2)
				{
					pos.Y = maxYPosition - Game1.ScreenHeight / 2;
				}

				if (minYPosition != 0 && pos.Y < minYPosition + Game1.ScreenHeight / 2)
				{
					pos.Y = minYPosition + Game1.ScreenHeight / 2;
				}

				Game1.camOverrider.doit = true;
				Game1.camOverrider.position = pos;
				Game1.camOverrider.zoom = overrideZoom;
				Game1.camOverrider.roc = overrideROC;
				Game1.camOverrider.poc = overridePOC;
			}
			else if (followPlayerY && followPlayerX)
			{
				// Both axes follow here, using the player's X and Z plus the whole CamOffset
				// vector.
				Vector2 pos = new Vector2(Game1.player.Position.X, Game1.player.Position.Z) + Game1.player.CamOffset;


				if (maxXPosition != 0 && pos.X > maxXPosition - Game1.ScreenWidth / 2)
				{
					pos.X = maxXPosition - Game1.ScreenWidth / 2;
				}

				if (minXPosition != 0 && pos.X < minXPosition + Game1.ScreenWidth / 2)
				{
					pos.X = minXPosition + Game1.ScreenWidth / 2;
				}

				if (maxYPosition != 0 && pos.Y > maxYPosition - Game1.ScreenHeight / 2)
				{
					pos.Y = maxYPosition - Game1.ScreenHeight / 2;
				}

				if (minYPosition != 0 && pos.Y < minYPosition + Game1.ScreenHeight / 2)
				{
					pos.Y = minYPosition + Game1.ScreenHeight / 2;
				}

				Game1.camOverrider.doit = true;
				Game1.camOverrider.position = pos;
				Game1.camOverrider.zoom = overrideZoom;
				Game1.camOverrider.roc = overrideROC;
				Game1.camOverrider.poc = overridePOC;
			}
			else if (!followPlayerY && !followPlayerX)
			{
				// Vector2 is a struct, so clamping pos leaves overridePosition unchanged.
				Vector2 pos = overridePosition;


				if (maxXPosition != 0 && pos.X > maxXPosition - Game1.ScreenWidth / 2)
				{
					pos.X = maxXPosition - Game1.ScreenWidth / 2;
				}

				if (minXPosition != 0 && pos.X < minXPosition + Game1.ScreenWidth / 2)
				{
					pos.X = minXPosition + Game1.ScreenWidth / 2;
				}

				if (maxYPosition != 0 && pos.Y > maxYPosition - Game1.ScreenHeight / 2)
				{
					pos.Y = maxYPosition - Game1.ScreenHeight / 2;
				}

				if (minYPosition != 0 && pos.Y < minYPosition + Game1.ScreenHeight / 2)
				{
					pos.Y = minYPosition + Game1.ScreenHeight / 2;
				}




				Game1.camOverrider.doit = true;
				Game1.camOverrider.position = pos;
				Game1.camOverrider.zoom = overrideZoom;
				Game1.camOverrider.roc = overrideROC;
				Game1.camOverrider.poc = overridePOC;
			}

		}

		public override void Update(GameTime gameTime)
		{

		}
		public override void Draw(SpriteBatch spriteBatch)
		{
			// Layer depths rise from 6800 for the faint yellow trigger area, through the red 64x64
			// target square and the black crosshair bars, to 7000 for a white 8x8 dot at the live
			// camera centre.
			if (Game1.objectEditor.debugging)
			{
				//border
				spriteBatch.Draw(Sprite,
					new Vector2((int)overridePosition.X + 0, (int)overridePosition.Y + 0),
					new Rectangle(0, 0, 64, 8),
					(new Color(0, 0, 0) * .9f), 0,
					new Vector2(32, 4), 1, SpriteEffects.None,
					6803f);

				spriteBatch.Draw(Sprite,
					new Vector2((int)overridePosition.X + 0, (int)overridePosition.Y + 0),
					new Rectangle(0, 0, 8, 64),
					(new Color(0, 0, 0) * .9f), 0,
					new Vector2(4, 32), 1, SpriteEffects.None,
					6802f);

				//center
				spriteBatch.Draw(Sprite,
					new Vector2((int)overridePosition.X + 0, (int)overridePosition.Y + 0),
					new Rectangle(0, 0, 64, 64),
					(new Color(255, 0, 0) * .3f), 0,
					new Vector2(32, 32), 1, SpriteEffects.None,
					6801f);

				spriteBatch.Draw(Sprite,
					new Vector2((int)Position.X + 0, (int)Position.Z + 0),
					new Rectangle(0, 0, (int)Size.X, (int)Size.Z),
					(new Color(255, 255, 0) * .1f), 0,
					Vector2.Zero, 4, SpriteEffects.None,
					6800f);

				spriteBatch.Draw(Sprite,
					new Vector2((int)Game1.Camera.Center.X + 0, (int)Game1.Camera.Center.Y + 0),
					new Rectangle(0, 0, 8, 8),
					(new Color(255, 255, 255) * 1), 0,
					new Vector2(4), 1, SpriteEffects.None,
					7000);
			}
		}

		public override void Draw(SpriteBatch spriteBatch, Vector2 position)
		{
			spriteBatch.Draw(Game1.square, new Vector2((int)position.X + 0, (int)position.Y + 0), new Rectangle(0, 0, (int)this.Size.X, (int)this.Size.Z), Color.Yellow * .2f, 0f, Vector2.Zero, 4, SpriteEffects.None, 5999f);
			// The label sits at Size*2 (480,320) from the corner, the middle of the 960x640 box
			// drawn at scale 4.
			spriteBatch.DrawString(Game1.font0b, "Cam\nOvride", new Vector2((int)position.X + 0, (int)position.Y + 0) + new Vector2(this.Size.X * 2, this.Size.Z * 2), Color.Black, 0f, Game1.font0b.MeasureString("Cam\nOvride") / 2, 3, SpriteEffects.None, 5999.100f);
		}
	}
}
