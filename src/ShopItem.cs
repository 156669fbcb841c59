/*
 * A shop slot that displays one item and offers it for sale. Init picks the displayed row from
 * IDNumber, with IDs 1 to 18 remapped through Globals.ShopItems. When the player touches the slot
 * along z while facing direction 1 and presses A, a Yes/No purchase line is queued. Its text,
 * price and choice key depend on the row and the current level. The darklands shop charges less
 * while ghostTimer is running, the pirate shop has its own list, and every other level uses the
 * regular prices. Draw shows the item icon, plus an outline and label when the object editor is
 * debugging.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
    public class ShopItem : LevelObject
    {
        public ShopItem(Vector3 position)
        {
            Name = "ShopItem";
            Position = position;
            Size = new Vector3(14, 0, 12);
            Collidable = true;
            TwoDimentional = true;
            Center = new Vector2(16, 18);
        }

        public override void Init()
        {
            // IDNumber 0 or 19 and above is used as the row directly, while 1 to 18 read
            // ShopItems[IDNumber - 1]. For example, IDNumber 3 reads ShopItems[2].
            Row = IDNumber;
            if (IDNumber > 0 && IDNumber < 19)
            {
                Row = Game1.Globals.ShopItems[IDNumber - 1];
            }
        }

        public override void onCollision(string xz, Player entity)
        {
            // Rows 0 and 24 are neither drawn nor interactive.
            if (xz == "z" && Row != 0 && Row != 24 && Game1.player.Direction == 1)
            if (Game1.player.Position.X + 4 > Position.X && Game1.player.Position.X - 4 < Position.X + Size.Z * 4)
            {
                // The prompt is set on every collision that meets these conditions, even for rows
                // that have no dialog below.
                Game1.player.ShowDialogButton = true;

                // A press only counts while killInteractButton is false.
                if (Input.A_Button_Pressed() && Game1.player.killInteractButton == false)
                {
                    Velocity.X = 1;

                    // The level name selects the price table. Each choice key repeats, in
                    // buy_<price>_<item> form, the price shown in the text.
                    if (Game1.LevelName == "darklands-house2-shop.tmx")
                    {
                        // While ghostTimer is above 0, prices are 100, 150 and 150, compared with
                        // 200, 350 and 350 otherwise.
                        if (Game1.player.ghostTimer > 0) //You are a 1/2 ghost
                        {
                            if (Row == 11)
                            {
                                Game1.Dialoger.AddLine("Shop Owner: Would you like to buy that <B>Empty <B>Bottle for the low price of <Y>100 <Y>gold?", "buy_100_emptyJar", new string[] { "Yes", "No" });
                            }
                            if (Row == 26)
                            {
                                // Two lines are queued, and only the second one carries the
                                // choice.
                                Game1.Dialoger.AddLine("Shop Owner: I don't know if that <R>Quarter <R>Heart will do you any good... in your condition.");
                                Game1.Dialoger.AddLine("Shop Owner: Not many around here need it though, I'll let it go for <Y>150 <Y>gold?", "buy_150_heartPiece", new string[] { "Yes", "No" });
                            }
                            if (Row == 28)
                            {
                                Game1.Dialoger.AddLine("Shop Owner: That's a very popular item, an <G>Energy <G>Crystal. Very expensive.");
                                Game1.Dialoger.AddLine("Shop Owner: But I like you! I'll give you a friend discount. How about <Y>150 <Y>gold?", "buy_150_crystal", new string[] { "Yes", "No" });
                            }
                        }
                        else //regulaer price, full ghost.
                        {
                            if (Row == 11)
                            {
                                Game1.Dialoger.AddLine("Shop Owner: Would you like to buy that <B>Empty <B>Bottle for <Y>200 <Y>gold?", "buy_200_emptyJar", new string[] { "Yes", "No" });
                            }
                            if (Row == 26)
                            {
                                Game1.Dialoger.AddLine("Shop Owner: That <R>Quarter <R>Heart is very rare. It will cost you <Y>350 <Y>gold?", "buy_350_heartPiece", new string[] { "Yes", "No" });
                            }
                            if (Row == 28)
                            {
                                Game1.Dialoger.AddLine("Shop Owner: That's a very special item. A small <G>Energy <G>Crystal. Would you like to buy it for <Y>350 <Y>gold?", "buy_350_crystal", new string[] { "Yes", "No" });
                            }
                        }
                    }
                    else if (Game1.LevelName == "pirateShip-shop.tmx")
                    {
                        //pirate shop prices
                        if (Row == 14)
                        {
                            Game1.Dialoger.AddLine("Pirate Jimmy: Would ya like to buy that there <Y>Double <Y>Damage <Y>Potion that I found for <Y>200 <Y>gold?", "buy_200_doubleDamage", new string[] { "Yes", "No" });
                        }
                        if (Row == 26)
                        {
                            Game1.Dialoger.AddLine("Pirate Jimmy: That <R>Quarter <R>Heart for <Y>250 <Y>gold be a good deal I tell ya. Savvy?", "buy_250_heartPiece", new string[] { "Yes", "No" });
                        }
                        if (Row == 28)
                        {
                            Game1.Dialoger.AddLine("Pirate Jimmy: That's a very special item. A small <G>Energy <G>Crystal. Would ye like to buy it for <Y>250 <Y>gold?", "buy_250_crystal", new string[] { "Yes", "No" });
                        }
                    }
                    else
                    {
                        //regular price for other shops
                        if (Row == 11)
                        {
                            Game1.Dialoger.AddLine("Shop Owner: Would you like to buy that <B>Empty <B>Bottle for <Y>150 <Y>gold?", "buy_150_emptyJar", new string[] { "Yes", "No" });
                        }
                        if (Row == 26)
                        {
                            Game1.Dialoger.AddLine("Shop Owner: Would you like to buy that <R>Quarter <R>Heart for <Y>250 <Y>gold?", "buy_250_heartPiece", new string[] { "Yes", "No" });
                        }
                        if (Row == 28)
                        {
                            Game1.Dialoger.AddLine("Shop Owner: That's a very special item. A small <G>Energy <G>Crystal. Would you like to buy it for <Y>250 <Y>gold?", "buy_250_crystal", new string[] { "Yes", "No" });
                        }
                    }
                }
            }
        }

        public override void Update(GameTime gameTime)
        {
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            if (Row != 0 && Row != 24)
            {
                // The icon sits in column Row of a 32-pixel strip at y 592, shifted by +28, -40
                // and scale 4, with depth Position.Z + 48 so it sorts with the counter.
                spriteBatch.Draw(
                    Game1.masterTileset,
                    new Vector2((int)Position.X + 28, (int)Position.Z - 40),
                    new Rectangle(Row * 32, 592, 32, 32),
                    Color.White, 0, Center, 4, SpriteEffects.None, Position.Z + 48 + Zdepth);
            }
            // Size is in unscaled units, so 14x12 draws as 56x48 at scale 4. The label is centred
            // at half that size, and depth 5999 puts the overlay above the scene.
            if (Game1.objectEditor.debugging == true)
            {
                spriteBatch.Draw(Game1.square, new Vector2((int)Position.X, (int)Position.Z)
                , new Rectangle(0, 0, (int)(Size.X), (int)(Size.Z)), Color.White * 0.3f, 0, Vector2.Zero, 4, SpriteEffects.None, 5999);

                spriteBatch.DrawString(Game1.font0b, "Shop\nItem", new Vector2((int)Position.X, (int)Position.Z) + new Vector2(Size.X * 2, Size.Z * 2), Color.Black, 0, Game1.font0b.MeasureString("Shop\nItem") / 2, 2, SpriteEffects.None, 5999.1f);


            }
        }

        /// <summary>
        /// This overload draws the same outline and label at a caller-given screen position,
        /// without the icon.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            spriteBatch.Draw(Game1.square, new Vector2((int)position.X, (int)position.Y), new Rectangle(0, 0, (int)(Size.X), (int)(Size.Z)), Color.White * 0.3f, 0, Vector2.Zero, 4, SpriteEffects.None, 5999);
            spriteBatch.DrawString(Game1.font0b, "Shop\nItem", new Vector2((int)position.X, (int)position.Y) + new Vector2(Size.X * 2, Size.Z * 2), Color.Black, 0, Game1.font0b.MeasureString("Shop\nItem") / 2, 2, SpriteEffects.None, 5999.1f);
        }
    }
}
