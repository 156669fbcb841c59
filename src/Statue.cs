/*
 * A breakable, collidable level object drawn in one of three variants chosen by IDNumber, with one
 * 89-pixel row per Frame. Ordinary weapon hits are ignored. WeaponCollision2 runs a one-time
 * strike that moves Frame from 0 to 1, plays effects and adds an entry to Game1.Perma_Objects.
 * Draw then reads Frame to show the struck row.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
	public class Statue : LevelObject
	{
		public Statue(Vector3 position)
		{
			Name = "Statue";
			Position = position;
			Size = new Vector3(32f, 0f, 16f);
			Collidable = true;
			Breakable = true;
			Enemy_Collidable = true;
			if (Game1.USE_TAOS)
			{
				// With USE_TAOS the sprite position comes from Game1.TextureOffsets under the file
				// name and this constructor loads no texture; otherwise the standalone texture is
				// loaded and TextureOffset is not set here.
				TextureOffset = Game1.TextureOffsets[Name + ".png"];
				return;
			}
			Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
		}

		public override void WeaponCollision(int damage, LevelObject.WeaponTypes damageType)
		{
		}

		public void WeaponCollision2()
		{
			// Frame doubles as the struck flag, so only the first call has any effect and later
			// calls fall through.
			if (Frame == 0)
			{
				Frame = 1;
				bounce(4.2f, 0.1f, 1);
				Game1.playSoundCue("blank046", Position);
				Game1.fadeController.flashScreen_Lights(Color.Blue, null, 0f, 1f, 0.1f, true, 1);
				LightOrb lightOrb = new LightOrb(Position);
				lightOrb.scaleThis(Game1.RandomNumber.Next(20, 30), 0.9f, true, 0, 0f);
				Game1.Particles.Add(lightOrb);
				Game1.Camera.Shake(12f, 0.95f);
				Game1.Particles.Add(new Shockwave(Position, 0f, 20, 0));
				Game1.Perma_Objects.Add(new PermaListItem(Game1.LevelName, Name, Position, 0));
			}
		}

		public override void Update(GameTime gameTime)
		{
			tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
		}

		public override void Draw(SpriteBatch spriteBatch)
		{
			// Variants sit side by side: 0 at x 0 (67 wide), 1 at x 67 (52 wide), 2 at x 119 (78
			// wide). Any other IDNumber draws nothing.
			if (IDNumber == 0)
			{
				spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X, TextureOffset.Y + Frame * 89, 67, 89), Color.White, 0f, new Vector2(33f, 81f), Scale, Se, Position.Z + 16f);
				return;
			}
			if (IDNumber == 1)
			{
				spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + 67, TextureOffset.Y + Frame * 89, 52, 89), Color.White, 0f, new Vector2(26f, 81f), Scale, Se, Position.Z + 16f);
				return;
			}
			if (IDNumber == 2)
			{
				spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + 67 + 52, TextureOffset.Y + Frame * 89, 78, 89), Color.White, 0f, new Vector2(24f, 81f), Scale, Se, Position.Z + 16f);
			}
		}

		public override void Draw(SpriteBatch spriteBatch, Vector2 position)
		{
			// Depth comes from the camera center and mouse Y rather than the statue, and only
			// variant 0 is drawn, at scale 4.
			float depth = (int)Game1.Camera.Center.Y - 360 + Input.MousePosition.Y;
			if (Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.LeftAlt) || Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.RightAlt))
			{
				depth = depth / 64f * 64f;
			}
			depth = depth / 4f * 4f;
			spriteBatch.Draw(Sprite, new Vector2((int)position.X, (int)position.Y), new Rectangle(TextureOffset.X, TextureOffset.Y, 67, 89), Color.White, 0f, new Vector2(33f, 81f), 4f, SpriteEffects.None, depth);
		}
	}
}
