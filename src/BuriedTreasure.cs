/*
 * A hidden dig spot: when GiveAway is called it removes itself, records itself in
 * Game1.Perma_Objects under the current level's name, and hands out a reward chosen by IDNumber.
 * Rewards are a random drop, a pickup, a small chest, or an item given straight to the player.
 * Outside editing mode, Init removes spots 2, 3 and 6 until a matching Game1.Globals value reaches
 * its threshold, and GiveAway raises that value past the threshold. Velocity is reused as display
 * state: an X of 0 lets Draw show the tile, and Y is its opacity.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
	public class BuriedTreasure : LevelObject
	{
		public BuriedTreasure(Vector3 position)
			: base()
		{
			this.Name = "BuriedTreasure";
			this.TwoDimentional = true;
			this.Position = position;
			this.Size = new Vector3(16, 0, 16);
			this.Velocity.X = 0;
			this.Velocity.Y = 1;
		}

		public override void Init()
		{
			// These gates apply only in play; in editing mode every spot stays alive whatever the
			// globals hold.
			if (!Game1.EDITING_MODE)
			{
				if (this.IDNumber == 2 && Game1.Globals.sleepyManState < 1)
				{
					Alive = false;
					return;
				}

				if (this.IDNumber == 3 && Game1.Globals.darklandsGhostTreasureState < 1)
				{
					Alive = false;
					return;
				}

				if (this.IDNumber == 6 && Game1.Globals.Lighthouse_State < 3)
				{
					Alive = false;
					return;
				}
			}
		}

		public override void WeaponCollision(int damage, WeaponTypes damageType)
		{
		}

		public override void Update(GameTime gameTime)
		{
		}

		public override void Draw(SpriteBatch spriteBatch)
		{
			// The spot is drawn only while Velocity.X is 0, and Velocity.Y scales the tint, so the
			// constructor's value of 1 draws it fully opaque.
			if (this.Velocity.X == 0)
			{
				spriteBatch.Draw(Game1.masterTileset,
					new Vector2(
					   (int)this.Position.X + 0,
					   (int)this.Position.Z + 0),
					new Rectangle(30 * 16, 0 * 16, 16, 16),
					Color.White * this.Velocity.Y, 0,
					Vector2.Zero, 4, SpriteEffects.None,
					2.1f);
			}

			if (Game1.objectEditor.debugging)
			{
				spriteBatch.Draw(Game1.square,
				new Vector2(
				   (int)this.Position.X + 0,
				   (int)this.Position.Z + 0),
				new Rectangle(0, 0, 16, 16),
				Color.Red, 0,
				Vector2.Zero, 4, SpriteEffects.None,
				5000f);
			}
		}

		public override void Draw(SpriteBatch spriteBatch, Vector2 position)
		{
			spriteBatch.Draw(Game1.square, new Vector2((int)position.X + 0, (int)position.Y + 0), new Rectangle(0, 0, (int)this.Size.X, (int)this.Size.Z), Color.White * 0.3f, 0f, Vector2.Zero, 4, SpriteEffects.None, 5999f);
			// The label's origin is half its measured size and it is placed at Size*2 (32,32) from
			// the corner, which centers it in the 64x64 box drawn at scale 4 above.
			spriteBatch.DrawString(Game1.font0b, "Bur\nTreas", new Vector2((int)position.X + 0, (int)position.Y + 0) + new Vector2(this.Size.X * 2, this.Size.Z * 2), Color.Black, 0f, Game1.font0b.MeasureString("Bur\nTreas") / 2, 3, SpriteEffects.None, 5999.100f);
		}

		internal void GiveAway()
		{
			Alive = false;
			Game1.Perma_Objects.Add(new PermaListItem(Game1.CurrentLevel.Name, Name, Position, 0));
			if (IDNumber == 0) //Item
			{
				// Next(20) yields 0 to 19: 0 spawns a Snake 32 units along Z (1 in 20), 1 to 9
				// spawn 18 to 20 coins (9 in 20), and 10 to 19 spawn the pickup (10 in 20).
				int CoinOrDrop = Game1.RandomNumber.Next(20);
				if (CoinOrDrop == 0) //Snake
				{
					Game1.CurrentLevel.Enemies.Add(new Snake(Position + new Vector3(0, 0, 32)));
				}
				else if (CoinOrDrop < 10) //Coins
				{
					makeCoins(Game1.RandomNumber.Next(18, 21));
				}
				else //Half Heart
				{
					PickUpItem pu = new PickUpItem(this.Position);
					pu.Position.Y = 16;
					pu.Velocity = GetRandomVelocity(2, 5, 2, 3);
					// Z velocity is made non-negative, so the pickup never flies toward negative
					// Z.
					if (pu.Velocity.Z < 0)
					{
						pu.Velocity.Z *= -1;
					}

					pu.Scale = 2;
					pu.scaleThis(4, .3f);
					pu.SaveToMap = false;
					pu.IDNumber = 38;
					Game1.CurrentLevel.LevelObjects.Add(pu);
				}
			}

			if (this.IDNumber == 1) //Half Heart
			{
				PickUpItem pu = new PickUpItem(this.Position);
				pu.Position.Y = 16;
				pu.Velocity = GetRandomVelocity(2, 5, 2, 3);
				if (pu.Velocity.Z < 0)
				{
					pu.Velocity.Z *= -1;
				}

				pu.Scale = 2;
				pu.scaleThis(4, .3f);
				pu.SaveToMap = false;
				pu.IDNumber = 38;
				Game1.CurrentLevel.LevelObjects.Add(pu);
			}

			if (this.IDNumber == 2)
			{
				Chest_Small cs = new Chest_Small(Position + new Vector3(0, 0, 48));
				cs.IDNumber = 20;
				cs.Scale = 1;
				cs.scaleThis(4, .125f);
				Game1.CurrentLevel.LevelObjects.Add(cs);
				// 2 is past Init's threshold of 1, so Init's check no longer removes this spot;
				// spots 3 (set to 2) and 6 (set to 4, threshold 3) work the same way.
				Game1.Globals.sleepyManState = 2;
			}

			if (this.IDNumber == 3)
			{
				Chest_Small cs = new Chest_Small(Position + new Vector3(40, 0, 48));
				cs.IDNumber = 22;
				cs.Scale = 0;
				cs.scaleThis(4, .125f);
				Game1.CurrentLevel.LevelObjects.Add(cs);
				Game1.Globals.darklandsGhostTreasureState = 2;
			}

			if (this.IDNumber == 4)
			{
				Game1.player.GiveItem(EquipableItem.ItemList.Crystal);
			}

			if (this.IDNumber == 5)
			{
				Chest_Small cs = new Chest_Small(Position + new Vector3(40, 0, 48));
				cs.IDNumber = 0;
				cs.Scale = 0;
				cs.scaleThis(4, .125f);
				cs.Velocity.Y = 3;
				Game1.playSoundCue("blank145", this.Position);
				cs.Position.Y = 1;
				Game1.CurrentLevel.LevelObjects.Add(cs);
			}

			if (this.IDNumber == 6)
			{
				Chest_Small cs = new Chest_Small(Position + new Vector3(40, 0, 48));
				cs.IDNumber = 21;
				cs.Scale = 0;
				cs.scaleThis(4, .125f);
				Game1.CurrentLevel.LevelObjects.Add(cs);
				Game1.Globals.Lighthouse_State = 4;
			}
		}

		private void makeCoins(int amount)
		{
			// Each coin starts at the spot and gets its own random velocity, so the coins scatter;
			// an amount of 0 adds none.
			for (int i = 0; i < amount; i++)
			{
				Game1.CurrentLevel.LevelObjects.Add(
					new Coin_PU(Position,
					new Vector3(Game1.RandomFloat(-1000, 1000, 100), Game1.RandomFloat(500, 900, 100), Game1.RandomFloat(200, 800, 100)),
					false));
			}
		}
	}
}
