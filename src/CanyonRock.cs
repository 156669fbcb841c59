/*
 * Simulates a bouncing rock that damages the player on contact. Update applies friction on X and Z
 * and gravity on Y, then moves the rock; each ground hit spawns debris, shakes the camera,
 * relaunches it with a new random velocity and turns it a quarter step. The rock dies once its Z
 * passes 600 beyond the camera center's Y.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
	public class CanyonRock : LevelObject
	{
		/// <summary>
		/// Quarter-turn count, wrapped to the range 0 to 3; Draw multiplies it by pi/2.
		/// </summary>
		private int rot;

		public CanyonRock(Vector3 position)
		{
			Name = "CanyonRock";
			Position = position;
			Size = new Vector3(24f, 80f, 16f);
			Collidable = false;
			FrameSize = new Point(33, 33);
			Center = new Vector2(16f, 16f);
			Velocity = new Vector3(Game1.RandomFloat(-30, 30, 8f), Game1.RandomFloat(40, 60, 8f), Game1.RandomFloat(30, 60, 10f));
			if (Game1.USE_TAOS)
			{
				TextureOffset = Game1.TextureOffsets[Name + ".png"];
			}
			else
			{
				Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
			}
		}

		public override void Update(GameTime gameTime)
		{
			float friction = 0.05f;
			if (Velocity.X > 0f)
			{
				Velocity.X -= friction * Game1.TimeDelta;
			}
			if (Velocity.X < 0f)
			{
				Velocity.X += friction * Game1.TimeDelta;
			}
			if (Velocity.Z > 0f)
			{
				Velocity.Z -= friction * Game1.TimeDelta * 0.5f;
			}
			if (Velocity.Z < 0f)
			{
				Velocity.Z += friction * Game1.TimeDelta * 0.5f;
			}
			// Snaps small speeds to zero so friction does not flip the sign back and forth around
			// zero.
			if (Velocity.Z > 0f - friction && Velocity.Z < friction)
			{
				Velocity.Z = 0f;
			}
			if (Velocity.X > 0f - friction && Velocity.X < friction)
			{
				Velocity.X = 0f;
			}
			// Gravity only acts while Y speed is above -6, which caps the fall speed.
			if (Velocity.Y > -6f)
			{
				Velocity.Y -= 0.25f * Game1.TimeDelta;
			}
			Position += Velocity * Game1.TimeDelta;
			if (Position.Y < 0f)
			{
				Position.Y = 0f;
				Game1.playSoundCue("blank052", Position);
				for (int i = 0; i < 10; i++)
				{
					Game1.Particles.Add(new Giblet(Position, new Vector3(Game1.RandomFloat(-700, 700, 100f), Game1.RandomFloat(500, 900, 100f), Game1.RandomFloat(-700, 700, 100f)), 305 + Game1.RandomNumber.Next(7), true, true, 1f));
				}
				Game1.Camera.Shake(8f, 0.95f);
				Velocity = new Vector3(Game1.RandomFloat(-30, 30, 8f), Game1.RandomFloat(40, 60, 8f), Game1.RandomFloat(30, 60, 10f));
				// Next(10) returns 0 to 9, so values 5 to 9 give an even chance of turning either
				// way.
				if (Game1.RandomNumber.Next(10) > 4)
				{
					rot++;
				}
				else
				{
					rot--;
				}
				if (rot > 3)
				{
					rot = 0;
				}
				if (rot < 0)
				{
					rot = 3;
				}
			}
			if (GetRectangle().Intersects(Game1.player.GetRectangle()))
			{
				Game1.player.DamageMe(Position, 1, 8f, showblood: true);
			}
			if (Position.Z > Game1.Camera.Center.Y + 600f)
			{
				Alive = false;
			}
		}

		public override void Draw(SpriteBatch spriteBatch)
		{
			// Height lifts the sprite on screen: Z 200 and Y 50 draw at screen Y 118.
			spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y - 32), new Rectangle(TextureOffset.X, TextureOffset.Y, FrameSize.X, FrameSize.Y), Color.White, (float)(rot) * (float)Math.PI / 2f, Center, Scale, Se, Position.Z + Zdepth);
			// The shadow is the next frame right in the sheet, at 30% opacity and fixed depth 6.
			spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - 24), new Rectangle(TextureOffset.X + FrameSize.X, TextureOffset.Y, FrameSize.X, FrameSize.Y), Color.White * 0.3f, 0f, Center, Scale, Se, 6f + Zdepth);
		}
	}
}
