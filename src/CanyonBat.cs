/*
 * A bat that flaps through three frames at its own random rate. At the end of each cycle it plays
 * a sound and picks a new random heading. Touching the player stops it and holds its heading for
 * 800 ms of scaled time.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
	public class CanyonBat : Enemy
	{
		/// <summary>
		/// Frame time is drawn per bat, from 120 to 159 ms, so bats flap out of step.
		/// </summary>
		private int frameRate = Game1.RandomNumber.Next(120, 160);
		public CanyonBat(Vector3 position)
			: base()
		{
			Name = "CanyonBat";
			this.Position = position;
			// The bat's height is forced to 0, but StartPosition keeps the passed-in Y.
			this.Position.Y = 0;
			this.StartPosition = position;
			this.Size = new Vector3(12, 16, 8);
			Health = 3;
			// No collision values are set, and the LevelObjectColl override below is empty.
			CollisionInts = new int[0];
			FrameSize = new Point(25, 25);
			Center = new Vector2(12, 22);
			DamageOffset = FrameSize.Y;
			puffOffset = 48;
			Frame = Game1.RandomNumber.Next(2);
			if (Game1.USE_TAOS == false)
				Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + Name);
			else
				TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"];
		}
		public override void CollisionPlayer()
		{
			SecondTimer = 800;
			Velocity = Vector3.Zero;
			base.CollisionPlayer();
		}
		public override void Update(GameTime gameTime)
		{
			tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
			if (SecondTimer > 0)
				SecondTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
			if (DamageTimer < 1)
			{
				Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
				if (Timer > frameRate)
				{
					Timer = 0;
					Frame++;
					if (Frame > 2)
					{
						Game1.playSoundCue("blank175", Position);
						Frame = 0;
						// A new heading is picked only after the post-contact SecondTimer has run
						// out.
						if (SecondTimer < 1)
							Velocity = GetNewVelocity(Game1.RandomFloat(20, 30, 10));
					}
				}
			}
			PositionPlusVelocities(.4f);
			BaseUpdate(gameTime.ElapsedGameTime.Milliseconds, -1);
		}
		public override void Draw(SpriteBatch spriteBatch)
		{
			spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y + DamageHeight, FrameSize.X, FrameSize.Y), Color.White, 0, Center, Scale, Se, Position.Z + Zdepth);
		}
		public override void LevelObjectColl(string xy)
		{
		}
	}
}
