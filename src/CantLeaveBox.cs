/*
 * A trigger tile that pushes the player back when touched. It queues narrator lines and passes the
 * narrator a callback, which turns the player, sets the door-entry movement fields to 32 and picks
 * a run animation. IDNumber chooses the message set, and for set 1 InitCheckNum chooses the
 * direction. Player.EnteringDoor is the shared guard: it is set before the lines are queued, so
 * later collisions do nothing while it stays set. The box is drawn only in debug and editor views.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
	public class CantLeaveBox : LevelObject
	{
		public CantLeaveBox(Vector3 position)
		{
			Name = "CantLeaveBox";
			Position = position;
			// 16 by 16 footprint in X and Z with zero height.
			Size = new Vector3(16, 0, 16);

			TwoDimentional = true;
			Collidable = true;
		}

		public override void onCollision(string xz, Player entity)
		{
			// IDNumber 0 makes the box inert. The EnteringDoor check stops the lines being queued
			// again on every frame the player overlaps the box.
			if (!Game1.player.EnteringDoor && IDNumber != 0)
			{
				if (IDNumber == 1)
				{
					// goBack2 is the fallback, so an InitCheckNum outside 1 to 4 sends the player
					// sideways without a flip.
					System.Action s = goBack2;

					if (InitCheckNum == 1) { s = goBack1; }
					else if (InitCheckNum == 2) { s = goBack2; }
					else if (InitCheckNum == 3) { s = goBack3; }
					else if (InitCheckNum == 4) { s = goBack4; }

					// Set at once rather than in the callback, so the guard above holds while the
					// narration plays.
					Game1.player.EnteringDoor = true;
					// Both lines carry the same callback.
					Game1.Narrator.AddLine("Grandpa: <B>Lily wasn't ready to leave town just yet.", 12, s);
					Game1.Narrator.AddLine("Grandpa: She was trying to collect <E>5 <E>Minotaur <E>Coins to enter the tournament.", 12, s);
				}
				else if (IDNumber == 2)
				{
					System.Action s = goBack3;
					Game1.player.EnteringDoor = true;
					Game1.Narrator.AddLine("Grandpa: The fisherman cried out and the young knight turned around, determined to help.", 12, s);
				}
			}
		}

		/// <summary>
		/// General form of goBack1 to goBack4; for example, goBack(4, 32) sets the same fields as
		/// goBack4. A dir outside 1 to 4 leaves CurrentAnimation unchanged.
		/// </summary>
		private void goBack(int dir = 1, int moveAmt = 32)
		{
			Game1.player.ClearPlayer();
			Game1.player.Velocity = new Vector3(0, 0, 0);

			Game1.FadeNewDoorNumber = -9;
			Game1.player.EnteringDoor = true;
			Game1.player.EnteringDoorAmount = moveAmt;
			Game1.player.Direction = dir;
			Game1.player.EnteringDoorDirection = dir;
			// Reset first so that only direction 4 ends up flipped.
			Game1.player.Se = SpriteEffects.None;
			Game1.FadeNewDoorType = 1;

			if (dir == 1) { Game1.player.CurrentAnimation = Player.Animations.Run_Up; }
			else if (dir == 2) { Game1.player.CurrentAnimation = Player.Animations.Run_Side; }
			else if (dir == 3) { Game1.player.CurrentAnimation = Player.Animations.Run_Down; }
			else if (dir == 4) { Game1.player.CurrentAnimation = Player.Animations.Run_Side; Game1.player.Se = SpriteEffects.FlipHorizontally; }
		}

		/// <summary>
		/// Fixed-direction callbacks for the narrator, which takes a parameterless Action. They
		/// differ only in direction and animation.
		/// </summary>
		private void goBack1()
		{
			Game1.player.ClearPlayer();
			Game1.player.Velocity = new Vector3(0, 0, 0);

			Game1.FadeNewDoorNumber = -9;
			Game1.player.EnteringDoor = true;
			Game1.player.EnteringDoorAmount = 32;
			Game1.player.Direction = 1;
			Game1.player.EnteringDoorDirection = 1;
			Game1.player.Se = SpriteEffects.None;
			Game1.FadeNewDoorType = 1;
			Game1.player.CurrentAnimation = Player.Animations.Run_Up;
		}

		private void goBack2()
		{
			Game1.player.ClearPlayer();
			Game1.player.Velocity = new Vector3(0, 0, 0);

			Game1.FadeNewDoorNumber = -9;
			Game1.player.EnteringDoor = true;
			Game1.player.EnteringDoorAmount = 32;
			Game1.player.Direction = 2;
			Game1.player.EnteringDoorDirection = 2;
			Game1.player.Se = SpriteEffects.None;
			Game1.FadeNewDoorType = 1;
			Game1.player.CurrentAnimation = Player.Animations.Run_Side;
		}

		private void goBack3()
		{
			Game1.player.ClearPlayer();
			Game1.player.Velocity = new Vector3(0, 0, 0);

			Game1.FadeNewDoorNumber = -9;
			Game1.player.EnteringDoor = true;
			Game1.player.EnteringDoorAmount = 32;
			Game1.player.Direction = 3;
			Game1.player.EnteringDoorDirection = 3;
			Game1.player.Se = SpriteEffects.None;
			Game1.FadeNewDoorType = 1;
			Game1.player.CurrentAnimation = Player.Animations.Run_Down;
		}

		private void goBack4()
		{
			Game1.player.ClearPlayer();
			Game1.player.Velocity = new Vector3(0, 0, 0);

			Game1.FadeNewDoorNumber = -9;
			Game1.player.EnteringDoor = true;
			Game1.player.EnteringDoorAmount = 32;
			Game1.player.Direction = 4;
			Game1.player.EnteringDoorDirection = 4;
			Game1.player.Se = SpriteEffects.None;
			Game1.FadeNewDoorType = 1;
			Game1.player.CurrentAnimation = Player.Animations.Run_Side;
			// Overrides the None set above, so the side run faces the other way.
			Game1.player.Se = SpriteEffects.FlipHorizontally;
		}

		public override void Update(GameTime gameTime)
		{

		}
		public override void Draw(SpriteBatch spriteBatch)
		{
			if (Game1.objectEditor.debugging)
			{
				// At scale 4 the 16 by 16 box covers 64 by 64 pixels, using Z as screen Y.
				spriteBatch.Draw(Game1.square, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(0, 0, (int)Size.X, (int)Size.Z), Color.White * 0.3f, 0, Vector2.Zero, 4, SpriteEffects.None, 5997); // Actual collision box of the object
				// An offset of Size times 2 (32) is half of the scaled 64, and the origin is half
				// the text size, so the label sits centered on the box at a higher depth.
				spriteBatch.DrawString(Game1.font0b, "Cant\nLeave\nBox", new Vector2((int)Position.X, (int)Position.Z) + new Vector2(Size.X * 2, Size.Z * 2), Color.Black, 0, Game1.font0b.MeasureString("Cant\nLeave\nBox") * 0.5f, 1, SpriteEffects.None, 5999.1f);
			}
		}
		public override void Draw(SpriteBatch spriteBatch, Vector2 position)
		{
			// Preview at a caller-given screen position, drawn without the debugging check.
			spriteBatch.Draw(Game1.square, new Vector2((int)position.X, (int)position.Y), new Rectangle(0, 0, (int)Size.X, (int)Size.Z), Color.White * 0.3f, 0, Vector2.Zero, 4, SpriteEffects.None, 5999);
			spriteBatch.DrawString(Game1.font0b, "Cant\nLeave\nBox", new Vector2((int)position.X, (int)position.Y) + new Vector2(Size.X * 2, Size.Z * 2), Color.Black, 0, Game1.font0b.MeasureString("Cant\nLeave\nBox") * 0.5f, 1, SpriteEffects.None, 5999.1f);
		}
	}
}
