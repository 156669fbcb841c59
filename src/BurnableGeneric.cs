/*
 * A breakable, collidable block that burns away after Burn is called. Burn moves Frame from 0 to 1
 * and records the block as permanent. From then on, Update advances Frame on a timer, emits smoke
 * and fire particles, fades Alpha, and kills the block once Frame passes 20. At Frame 3 it calls
 * Burn on nearby unburnt BurnableGeneric blocks, so fire spreads through clusters of them.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
	public class BurnableGeneric : LevelObject
	{
		#region Constructor
		public BurnableGeneric(Vector3 position)
			: base()
		{
			Name = "BurnableGeneric";
			Position = position;
			Size = new Vector3(16, 16, 16);
			Center = new Vector2(24, 24);
			Collidable = true;
			Enemy_Collidable = true;
			Breakable = true;
			PlayerSlideOff = false;
			// Starting above 1 means that at 0.02 per update Alpha takes 25 updates to fall to 1
			// and 75 to reach 0.
			Alpha = 1.5f;
			if (Game1.USE_TAOS)
			{
				TextureOffset = Game1.TextureOffsets[Name + ".png"];
			}
			else
			{
				Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
			}
		}
		#endregion

		public override void Update(GameTime gameTime)
		{
			if (Frame > 0)
			{
				Timer += gameTime.ElapsedGameTime.Milliseconds;
				// Each step needs more than 40 ms accumulated and then restarts from 0, so going
				// from Frame 1 past 20 takes 20 steps, at least 0.82 s.
				if (Timer > 40)
				{
					Timer = 0;
					Frame++;
					if (Frame > 20)
					{
						Alive = false;
					}
					// Frame only increases, so this spread check runs once per burn.
					if (Frame == 3)
					{
						Rectangle rect = GetRectangle();
						for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
						{
							if (Game1.CurrentLevel.LevelObjects[i] is BurnableGeneric &&
								Game1.CurrentLevel.LevelObjects[i] != this && Game1.CurrentLevel.LevelObjects[i].Frame == 0)
							{
								Rectangle convertedRect = Game1.CurrentLevel.LevelObjects[i].GetRectangle();
								// The neighbour's rectangle is grown by 32 on every side before
								// the overlap test, so blocks up to 32 units apart also catch
								// fire; only neighbours still at Frame 0 are lit.
								Rectangle sizeConvertedRect = new Rectangle(
									convertedRect.X - 32, convertedRect.Y - 32,
									convertedRect.Width + 64, convertedRect.Height + 64);
								if (sizeConvertedRect.Intersects(rect))
								{
									((BurnableGeneric)Game1.CurrentLevel.LevelObjects[i]).Burn();
								}
							}
						}
					}
				}

				if (Alpha > 0)
				{
					Alpha -= 0.02f;
				}
				// Two smoke particles are emitted each update at a random point within 2*Size (32
				// units) of Position in X and Z, with a grey shade of 0 to 99 and a size of 1 or
				// 2.
				for (int i = 0; i < 2; i++)
				{
					int sx = Game1.RandomNumber.Next((int)Position.X - ((int)Size.X * 2), (int)Position.X + ((int)Size.X * 2));
					int sz = Game1.RandomNumber.Next((int)Position.Z - ((int)Size.Z * 2), (int)Position.Z + ((int)Size.Z * 2));

					int size = Game1.RandomNumber.Next(1, 3);
					int cc = Game1.RandomNumber.Next(100);
					Color color = new Color(cc, cc, cc);
					Game1.Particles.Add(
						new P_Dust(new Vector3(sx, Game1.RandomNumber.Next(-2, 0), sz),
						new Vector3(Game1.RandomFloat(-200, 200, 100), Game1.RandomFloat(0, 600, 100), Game1.RandomFloat(-100, 100, 100)),
						new Vector3(size, 0, size), color, 1, 0));
				}
				Game1.Particles.Add(new P_Fire(Position + new Vector3(Game1.RandomNumber.Next(-(int)Size.X * 2, (int)Size.X * 2), Game1.RandomNumber.Next(16), Game1.RandomNumber.Next(-(int)Size.Z * 2, (int)Size.Z * 2)),
					new Vector3(Game1.RandomFloat(-200, 200, 100), Game1.RandomFloat(10, 200, 100), Game1.RandomFloat(-200, 200, 100)), 0));
				Game1.Particles.Add(new P_Fire(Position + new Vector3(Game1.RandomNumber.Next(-(int)Size.X * 2, (int)Size.X * 2), Game1.RandomNumber.Next(16), Game1.RandomNumber.Next(-(int)Size.Z * 2, (int)Size.Z * 2)),
					new Vector3(Game1.RandomFloat(-200, 200, 100), Game1.RandomFloat(10, 200, 100), Game1.RandomFloat(-200, 200, 100)), 0));
				Game1.Particles.Add(new P_Fire(Position + new Vector3(Game1.RandomNumber.Next(-(int)Size.X * 2, (int)Size.X * 2), Game1.RandomNumber.Next(16), Game1.RandomNumber.Next(-(int)Size.Z * 2, (int)Size.Z * 2)),
					new Vector3(Game1.RandomFloat(-200, 200, 100), Game1.RandomFloat(10, 200, 100), Game1.RandomFloat(-200, 200, 100)), 0));
			}
		}

		public override void Draw(SpriteBatch spriteBatch)
		{
			// Each IDNumber selects a 48-pixel source row, and Velocity.X gives the number of
			// quarter turns. The Center origin (24,24) is the middle of the 48x48 cell, so the
			// block rotates in place.
			spriteBatch.Draw(
				Sprite,
				new Vector2((int)Position.X + 0, (int)Position.Z + 0),
				new Rectangle(TextureOffset.X, TextureOffset.Y+IDNumber * 48, 48, 48),
				Color.White * Alpha, MathHelper.PiOver2 * (int)Velocity.X, Center, 4,
				SpriteEffects.None,
				Position.Z + 0.102f);
		}

		public override void Draw(SpriteBatch spriteBatch, Vector2 position)
		{
			// Preview depth comes from the mouse's world Y (camera centre Y minus 360 plus mouse
			// Y), snapped to 64 with Shift held and then to 4: 150 becomes 148, or 128 with Shift.
			float yy = (int)(Game1.Camera.Center.Y - 360) + Input.MousePosition.Y;
			if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
			{
				yy = (float)Math.Floor(yy / 64) * 64f;
			}
			yy = (float)Math.Floor(yy / 4) * 4f;
			spriteBatch.Draw(
				Sprite,
				new Vector2((int)position.X + 0, (int)position.Y + 0),
				new Rectangle(TextureOffset.X, TextureOffset.Y + IDNumber * 32, 48, 32),
				Color.White, 0, Center, 4,
				SpriteEffects.None,
				yy);
		}

		public void Burn()
		{
			// The Frame check makes repeat calls, such as from several burning neighbours, do
			// nothing.
			if (Frame == 0)
			{
				Frame = 1;
				Game1.playSoundCue("blank134");
				Game1.fadeController.flashScreen_Lights(Color.Red, null, 0, .5f, .1f, true, 1);
				Game1.makeLightOrb(Position, 6, .4f, 0, 4);
				Game1.Perma_Objects.Add(new PermaListItem(Game1.CurrentLevel.Name, Name, Position, 0));
			}
		}
	}
}
