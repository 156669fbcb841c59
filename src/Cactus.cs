/*
 * A stacked cactus enemy that drifts toward the player, drawn as SegmentCount body tiles under a
 * head tile, with each tile swaying sideways by its own offset entry. Hits are ignored while any
 * segment remains. Once SegmentCount is below 1 and SegmentDrop has run down, Update marks it dead
 * and adds a CactusHead at its position to the current level.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;


namespace BlossomTales2
{
	public class Cactus : Enemy
	{
		/// <summary>
		/// SegmentCount also indexes offset for the head tile, so it must stay at most 4.
		/// SegmentDrop raises the drawn stack and shrinks by 4 each update.
		/// </summary>
		public int SegmentDrop, SegmentCount = 2;
		/// <summary>
		/// One sway value per tile. Each moves by its velocity entry every update and reverses once
		/// past ±2, so the tiles sway out of step.
		/// </summary>
		float[] offset = new float[5]{ 0, 1, -1, -1, 0};
		float[] velocity = new float[5]{ .1f, -.1f, -.1f, .1f, .1f };

		public Cactus(Vector3 position) : base()
		{
			Name = "Cactus";
			this.Position = position;
			this.StartPosition = position;
			this.Size = new Vector3(14, 16, 8);
			Health = 4;
			DamageOffset = 32;
			 puffOffset = -16;
			 FrameSize = new Point(32, 32);
			Center = new Vector2(16, 20);
			 AttackTimer = Game1.RandomNumber.Next(800);

			if (Game1.USE_TAOS == false)
				Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + Name);
			else
			 TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"];
		}

		public override void DamageMe(Vector3 otherPosition, int damage, float force)
		{
		if (SegmentCount < 1)
				base.DamageMe(otherPosition, damage, force);
		}

		public override void UnavoidableDamage(Vector3 otherPosition, int damage, float force)
		{
			if (SegmentCount < 1)
				base.UnavoidableDamage(otherPosition, damage, force);
		}
		
		/// <summary>
		/// While dazed it stands still with AttackTimer held at 500. Otherwise the sway advances
		/// and it moves toward the player at speed 0.2.
		/// </summary>
		public override void Update(GameTime gameTime)
		{
			tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
			if (DazedTimer > 0)
			{
				Velocity = Vector3.Zero;
				AttackTimer = 500;
				Frame = 0;
				Timer = 0;
			}
			else
			{
			 Timer = 0;
			 for (int i = 0; i < 5; i++)
			 {
				offset[i] += velocity[i];
				if (offset[i] > 2 || offset[i] < -2)
					velocity[i] *= -1;
			 }
			 if (SegmentDrop > 0)
				SegmentDrop -= 4;
			 else if (SegmentCount < 1)
			 {
				Alive = false;
				Game1.CurrentLevel.Enemies.Add(new CactusHead(Position));
			 }
			 Velocity = GetVelocityToPlayer(.2f);
			}
			PositionPlusVelocities(.4f);
			BaseUpdate(gameTime.ElapsedGameTime.Milliseconds, -1);
		}

		 public override void Draw(SpriteBatch spriteBatch)
		{
		 int drop = SegmentDrop;
			// Example with SegmentCount 2 and SegmentDrop 0: body tiles sit at Z and Z-52 and the
			// head at Z-104. The integer drop/10 adds 0, 5 and 10 to the layer depth.
			for (int i = 0; i < SegmentCount; i++)
			{
				 spriteBatch.Draw(Sprite, new Vector2((int)Position.X + offset[i],(int)Position.Z - drop), new Rectangle(TextureOffset.X, TextureOffset.Y , 32, 32), Color.White, 0, Center, Scale, Se, Position.Z + Zdepth + drop / 10);
				 drop += 52;
			}
				spriteBatch.Draw(Sprite, new Vector2((int)Position.X + offset[SegmentCount],(int)Position.Z - drop ), new Rectangle(TextureOffset.X + 32, TextureOffset.Y + DamageHeight, 32, 32), Color.White, 0, Center, Scale, Se, Position.Z + Zdepth + drop / 10);
            // The shadow, from the third tile at 30% opacity, stays on the ground whatever the
            // drop.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + 2 * FrameSize.X, TextureOffset.Y, FrameSize.X, FrameSize.Y), Color.White * 0.3f, 0, Center, Scale, Se, 5 + Zdepth);
		}
		 public override void Draw(SpriteBatch spriteBatch, Vector2 position)
			{
			// Preview draw at a given point, with the layer depth taken from the camera's top edge
			// plus a quarter of the mouse Y.
			float layerDepth = (int)Game1.Camera.Center.Y - Game1.CameraHeight / 2 + Input.MousePosition.Y/4;
					if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
						layerDepth = layerDepth / 64 * 64;
 					spriteBatch.Draw(Sprite, new Vector2((int)position.X , (int)position.Y ), new Rectangle(TextureOffset.X, TextureOffset.Y, 32,32), Color.White, 0f, new Vector2(16, 20), Scale, 0, layerDepth);
			 }
	}
}
