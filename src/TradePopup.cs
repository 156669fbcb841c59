/*
 * Shows a trade offer popup in which three counted ingredients are swapped for one item, or handed
 * over to move a story step on. OpenMenu picks the recipe for an offer ID and marks the popup
 * open. Update then runs each frame: it advances the tweener and timers and reads input to accept
 * or cancel. Draw renders the panel from the same recipe fields. A successful trade removes the
 * ingredients from Game1.player, shows negative tickers and closes the popup; it then either
 * grants youGet and bumps a per-trader counter, or changes a global quest state. OpenMenu should
 * run before Update or Draw so the recipe matches the chosen ID, though the field initializers
 * keep the arrays usable beforehand.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
    public class TradePopup
    {
        /// <summary>
        /// Set by OpenMenu and cleared by Update on accept, on a failed trade and on cancel. This
        /// class never reads it, so callers decide whether to call Update and Draw.
        /// </summary>
        public bool IsOpen;

        /// <summary>
        /// Milliseconds accumulated by Update and wrapped in a 900 ms cycle, keeping the overshoot.
        /// </summary>
        private int oneSecondTimer;
        /// <summary>
        /// Animation frame index that Update steps through 0 to 10, moving on each time timer
        /// passes 120 ms.
        /// </summary>
        private int frame;
        private int timer;

        /// <summary>
        /// Offer ID last passed to OpenMenu. Besides choosing the recipe, Update uses its range to
        /// pick the reward path: 50, 51 and 52 change story state, IDs below 20 count toward Stan,
        /// and 20 to 49 count toward the fish trader. Draw shows "Give" for IDs above 49.
        /// </summary>
        public int IDNumber;

        /// <summary>
        /// Advanced in Update by the frame's elapsed seconds.
        /// </summary>
        public Tweener tweener = new Tweener();

        /// <summary>
        /// Parallel with youNeed: youGive[i] is the ingredient and youNeed[i] the count required.
        /// Both are read only at indexes 0 to 2, and the enum values also index Items_Count and
        /// pick icon cells in the tileset.
        /// </summary>
        public EquipableItem.IngredientList[] youGive =
            new EquipableItem.IngredientList[] { EquipableItem.IngredientList.Apple,
            EquipableItem.IngredientList.Orange, EquipableItem.IngredientList.Jojoba };
        public int[] youNeed = new int[] { 3, 5, 2 };
        /// <summary>
        /// Item granted on a successful trade unless the ID is 50, 51 or 52; its enum value picks
        /// the 32-pixel cell of the reward icon.
        /// </summary>
        public EquipableItem.ItemList youGet = EquipableItem.ItemList.Jar_Empty;

        public TradePopup()
        {
        }

        /// <summary>
        /// Every branch assigns a fresh three-element pair of arrays and a reward, so no recipe
        /// carries over from a previous offer. IDs 0–7 and 20–25 are trades, and 50–52 are hand-ins
        /// whose reward is Empty. Every other ID falls through to the same default recipe the
        /// fields start with.
        /// </summary>
        public void OpenMenu(int idIndex)
        {
            IsOpen = true;
            IDNumber = idIndex;

            if (IDNumber == 0)
            {
                youGive = new EquipableItem.IngredientList[] { EquipableItem.IngredientList.Apple,
                        EquipableItem.IngredientList.Mushroom, EquipableItem.IngredientList.Clover };
                youNeed = new int[] { 8, 5, 4 };
                youGet = EquipableItem.ItemList.HeartQ_1;
                return;
            }
            if (IDNumber == 1)
            {
                youGive = new EquipableItem.IngredientList[] { EquipableItem.IngredientList.Chrysanthemum,
                        EquipableItem.IngredientList.Orange, EquipableItem.IngredientList.Willow };
                youNeed = new int[] { 8, 11, 7 };
                youGet = EquipableItem.ItemList.Jar_ArmorOrbs;
                return;
            }
            if (IDNumber == 2)
            {
                youGive = new EquipableItem.IngredientList[] { EquipableItem.IngredientList.Skyblossom,
                        EquipableItem.IngredientList.Clam, EquipableItem.IngredientList.Snailshell };
                youNeed = new int[] { 8, 4, 5 };
                youGet = EquipableItem.ItemList.Crystal;
                return;
            }
            if (IDNumber == 3)
            {
                youGive = new EquipableItem.IngredientList[] { EquipableItem.IngredientList.CanyonWisp,
                        EquipableItem.IngredientList.Jojoba, EquipableItem.IngredientList.Sunkiss };
                youNeed = new int[] { 6, 9, 5 };
                youGet = EquipableItem.ItemList.Five_Gems;
                return;
            }
            if (IDNumber == 4)
            {
                youGive = new EquipableItem.IngredientList[] { EquipableItem.IngredientList.DesertPuff,
                        EquipableItem.IngredientList.WaterDrop, EquipableItem.IngredientList.FlameTongue };
                youNeed = new int[] { 6, 5, 7 };
                youGet = EquipableItem.ItemList.Crystal;
                return;
            }
            if (IDNumber == 5)
            {
                youGive = new EquipableItem.IngredientList[] { EquipableItem.IngredientList.Aster,
                        EquipableItem.IngredientList.Lily, EquipableItem.IngredientList.RootWeed };
                youNeed = new int[] { 8, 9, 8 };
                youGet = EquipableItem.ItemList.Five_Gems;
                return;
            }
            if (IDNumber == 6)
            {
                youGive = new EquipableItem.IngredientList[] { EquipableItem.IngredientList.RedMushroom,
                        EquipableItem.IngredientList.GreenMushroom, EquipableItem.IngredientList.PurpleMushroom };
                youNeed = new int[] { 9, 8, 9 };
                youGet = EquipableItem.ItemList.HeartQ_1;
                return;
            }
            if (IDNumber == 7)
            {
                youGive = new EquipableItem.IngredientList[] { EquipableItem.IngredientList.Poinsettia,
                        EquipableItem.IngredientList.Bellflower, EquipableItem.IngredientList.Daisy };
                youNeed = new int[] { 8, 8, 8 };
                youGet = EquipableItem.ItemList.Five_Gems;
                return;
            }

            if (IDNumber == 20) //Fish1, Fish3, Fish2  ... Jar_SlowTime
            {
                youGive = new EquipableItem.IngredientList[] { EquipableItem.IngredientList.Fish1,
                        EquipableItem.IngredientList.Fish3, EquipableItem.IngredientList.Fish2 };
                youNeed = new int[] { 4, 3, 4 };
                youGet = EquipableItem.ItemList.Jar_SlowTime;
                return;
            }
            if (IDNumber == 21) //Fish1, Fish3, Fish5   ...  Five_Gems
            {
                youGive = new EquipableItem.IngredientList[] { EquipableItem.IngredientList.Fish1,
                        EquipableItem.IngredientList.Fish3, EquipableItem.IngredientList.Fish5 };
                youNeed = new int[] { 3, 3, 3 };
                youGet = EquipableItem.ItemList.Five_Gems;
                return;
            }
            if (IDNumber == 22) //Fish5, Fish4, Fish2   ... HeartQ_1
            {
                youGive = new EquipableItem.IngredientList[] { EquipableItem.IngredientList.Fish5,
                        EquipableItem.IngredientList.Fish4, EquipableItem.IngredientList.Fish2 };
                youNeed = new int[] { 4, 5, 4 };
                youGet = EquipableItem.ItemList.HeartQ_1;
                return;
            }
            if (IDNumber == 23) //Fish8, Fish6, Fish4    ...   Five_Gems
            {
                youGive = new EquipableItem.IngredientList[] { EquipableItem.IngredientList.Fish8,
                        EquipableItem.IngredientList.Fish6, EquipableItem.IngredientList.Fish4 };
                youNeed = new int[] { 2, 2, 2 };
                youGet = EquipableItem.ItemList.Five_Gems;
                return;
            }
            if (IDNumber == 24) //Fish5, Fish6, Fish7   .... Crystal
            {
                youGive = new EquipableItem.IngredientList[] { EquipableItem.IngredientList.Fish5,
                        EquipableItem.IngredientList.Fish6, EquipableItem.IngredientList.Fish7 };
                youNeed = new int[] { 4, 3, 3 };
                youGet = EquipableItem.ItemList.Crystal;
                return;
            }
            if (IDNumber == 25) //Fish8, Fish9, Fish10   ...   Five_Gems
            {
                youGive = new EquipableItem.IngredientList[] { EquipableItem.IngredientList.Fish8,
                        EquipableItem.IngredientList.Fish9, EquipableItem.IngredientList.Fish10 };
                youNeed = new int[] { 2, 2, 2 };
                youGet = EquipableItem.ItemList.Five_Gems;
                return;
            }


            // Hand-in offers: youGet is Empty because Update skips GiveItem for IDs 50–52 and sets
            // a quest state instead.
            if (IDNumber == 50)
            {
                youGive = new EquipableItem.IngredientList[] { EquipableItem.IngredientList.Spikeshell,
                        EquipableItem.IngredientList.Clam, EquipableItem.IngredientList.Snailshell };
                youNeed = new int[] { 5, 5, 5 };
                youGet = EquipableItem.ItemList.Empty;
                return;
            }
            if (IDNumber == 51)
            {
                youGive = new EquipableItem.IngredientList[] { EquipableItem.IngredientList.Fish7,
                        EquipableItem.IngredientList.Fish3, EquipableItem.IngredientList.Fish8};
                youNeed = new int[] { 5, 5, 5 };
                youGet = EquipableItem.ItemList.Empty;
                return;
            }
            if (IDNumber == 52)
            {
                youGive = new EquipableItem.IngredientList[] { EquipableItem.IngredientList.Fish7,
                        EquipableItem.IngredientList.Fish8, EquipableItem.IngredientList.Fish3};
                youNeed = new int[] { 3, 3, 3 };
                youGet = EquipableItem.ItemList.Empty;
                return;
            }
            
            //default
            youGive = new EquipableItem.IngredientList[] { EquipableItem.IngredientList.Apple,
            EquipableItem.IngredientList.Orange, EquipableItem.IngredientList.Jojoba };
            // Default recipe, matching the field initializers. An unmatched ID such as 10 still
            // counts as a Stan trade in Update because it is below 20, and one such as 30 counts
            // toward the fish trader.
            youNeed = new int[] { 3, 5, 2 };
            youGet = EquipableItem.ItemList.Jar_Empty;
            return;

        }

        /// <summary>
        /// Timers advance first, then the accept check runs, then the cancel check. Both input
        /// checks run in the same call, so either one can close the popup in a given frame.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);

            // For example, 890 ms plus a 16 ms frame gives 906, which wraps to 6 rather than 0, so
            // the 900 ms period does not drift.
            oneSecondTimer += gameTime.ElapsedGameTime.Milliseconds;
            if (oneSecondTimer > 899)
            {
                oneSecondTimer -= 900;
            }



            timer += gameTime.ElapsedGameTime.Milliseconds;
            // Unlike oneSecondTimer, this resets to 0 and drops any overshoot; frame steps through
            // 11 values, 0 to 10.
            if (timer > 120)
            {
                timer = 0;
                frame++;
                if (frame > 10)
                {
                    frame = 0;
                }
            }

            // The accept button depends on the input mode: the menu A action with a controller,
            // the A button otherwise.
            if ((Input.UsingController && Input.A_Menu_Pressed())
                || (!Input.UsingController && Input.A_Button_Pressed()))
            {
                // All three counts are checked before anything is removed, so a trade never takes
                // only part of the ingredients. For example, recipe 0 needs at least 8 Apple, 5
                // Mushroom and 4 Clover.
                if (Game1.player.Items_Count[(int)youGive[0]] >= youNeed[0]
                    && Game1.player.Items_Count[(int)youGive[1]] >= youNeed[1]
                    && Game1.player.Items_Count[(int)youGive[2]] >= youNeed[2])
                {
                    Game1.player.RemoveIngredient(youGive[0], youNeed[0]);
                    Game1.player.RemoveIngredient(youGive[1], youNeed[1]);
                    Game1.player.RemoveIngredient(youGive[2], youNeed[2]);
                    // Tickers show negative amounts and are queued in reverse order, from the
                    // third ingredient to the first.
                    Game1.Gui.AddGuiTicker(youGive[2], -youNeed[2]);
                    Game1.Gui.AddGuiTicker(youGive[1], -youNeed[1]);
                    Game1.Gui.AddGuiTicker(youGive[0], -youNeed[0]);

                    // The popup closes before the reward branch runs; killInteractButtons is set
                    // only on failure and cancel, not here.
                    IsOpen = false;
                    
                    // IDs 50–52 give no item; each sets one global story state and starts a dialog
                    // line.
                    if (IDNumber == 50)
                    {
                        Game1.Globals.SandCastle_State = 8;
                        DialogLibrary.RunLine(156);
                    }
                    else if (IDNumber == 51)
                    {
                        Game1.Globals.Lighthouse_State = 2;
                        DialogLibrary.RunLine(158);
                    }
                    else if (IDNumber == 52)
                    {
                        Game1.Globals.fortuneTellerState = 2; //ft state
                        DialogLibrary.RunLine(173);
                    }
                    else
                    {
                        // The true argument is passed to GiveItem for every trade reward.
                        Game1.player.GiveItem(youGet, true);
                        // IDs below 20, including negative or unmatched ones, count toward Stan.
                        // Once the increment takes Stan_TradeInt past 7 (for example from 7 to 8),
                        // Stan_State becomes 10 and a closing line is queued.
                        if (IDNumber < 20)
                        {
                            Game1.Globals.Stan_TradeInt++;
                            if (Game1.Globals.Stan_TradeInt > 7)
                            {
                                Game1.Globals.Stan_State = 10;
                                
                                Game1.Dialoger.AddLine("Stan: That's everything I have to trade. " +
                                    "I've got enough food to last all year, and that's all I need.");
                            }
                            
                        }
                        else if (IDNumber < 50)
                        {
                            // IDs 20 to 49 count toward the fish trader.
                            Game1.Globals.FishTrader_TradeInt++;
                            // The counter starts at 20 (Globaler) and is the trader's next offer,
                            // so the six fish offers come in turn and the trader closes after the
                            // last.
                            if (Game1.Globals.FishTrader_TradeInt > 25)
                            {
                                Game1.Globals.FishTrader_State = 10;
                                
                                Game1.Dialoger.AddLine("Fish Trader: Wow, thanks for all the fish!");
                            }
                        }
                    }
                    
                }
                else //NPC cannot carry out trade because player does not have required materials
                {
                        // A failed trade removes nothing, closes the popup and sets
                        // killInteractButtons, just as a cancel does.
                        IsOpen = false;
                        Game1.killInteractButtons = true;
                        
                }
            }
            // P cancels in either input mode; with a controller the menu B action also cancels,
            // and without one B and C do too. This check runs even after an accepted trade in the
            // same frame, so such a frame can also set killInteractButtons.
            if ((Input.UsingController && Input.B_Menu_Pressed())
                || (Input.P_Button_Pressed()
                || (!Input.UsingController && (Input.B_Button_Pressed()
                ||Input.C_Button_Pressed()|| Input.P_Button_Pressed()))))
            {
                IsOpen = false;
                Game1.killInteractButtons = true;
            }

        }

        /// <summary>
        /// Draws the panel, title, three ingredient slots and reward icon from the recipe fields,
        /// all placed relative to pos.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            string tempString = "";
            // The 164 by 78 source panel drawn at scale 4 is 656 by 312 pixels, so this centres it
            // horizontally and leaves 32 pixels below it.
            Vector2 pos = new Vector2(Game1.ScreenWidth / 2 - 656 / 2, Game1.ScreenHeight - 312 - 32);

            spriteBatch.Draw(Game1.masterTileset, pos, new Rectangle(688, 944, 164, 78), Color.White, 0, new Vector2(0, 0), 4f, SpriteEffects.None, 0);

            tempString = "Trade";
            // IDs above 49 are the hand-in offers, titled "Give"; the title is translated only
            // when the language is not English.
            if (IDNumber > 49) //if need to give something instead of trade for something
            {
                tempString = "Give";
            }
            if (Game1.Language != Game1.Languages.English)
            tempString = TranslationLibrary.translate(tempString);

            // The title is centred on the panel's middle (x 328) plus 6 pixels, and Japanese text
            // sits 6 pixels higher.
            if (Game1.Language == Game1.Languages.Japanese)
            {
                spriteBatch.DrawString(Game1.fontPS18, tempString,
                pos + new Vector2(328 - (int)(Game1.fontPS18.MeasureString(tempString).X / 2f) + 6, 44),
                Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 0);
            }
            else
            {
            spriteBatch.DrawString(Game1.fontPS18, tempString,
                pos + new Vector2(328 - (int)(Game1.fontPS18.MeasureString(tempString).X / 2f) + 6, 50),
                Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 0);
            }


            // Each slot sits 88 pixels right of the one before. Its icon is a 20-pixel cell picked
            // by the ingredient's enum value, drawn at scale 4 around its centre.
            for (int i = 0; i < 3; i++)
            {
                //Draw give item icon
                spriteBatch.Draw(       Game1.masterTileset, pos + new Vector2(132 + i*88, 168), new Rectangle((int)youGive[i] * 20, 624, 20, 20), 
                    Color.White, 0, new Vector2(10, 10), 4f, SpriteEffects.None, 0);

                //Draw how many player has
                int copies = Game1.player.Items_Count[(int)youGive[i]];
                // Using the measured size as the origin anchors the count's bottom-right corner at
                // the slot point. Four black copies, shifted 4 pixels left, right, up and down,
                // form an outline under the white copy.
                spriteBatch.DrawString(Game1.font0b, copies.ToString(),   pos + 
                    new Vector2(134 + i * 88, 168) + new Vector2(-20, +48),
                    Color.Black,  0, Game1.font0b.MeasureString(copies.ToString()), 2f, SpriteEffects.None, 0);
                spriteBatch.DrawString(Game1.font0b, copies.ToString(),    pos +
                    new Vector2(134 + i * 88, 168) + new Vector2(-12, +48),
                    Color.Black,  0, Game1.font0b.MeasureString(copies.ToString()), 2f, SpriteEffects.None, 0);
                spriteBatch.DrawString(Game1.font0b, copies.ToString(),    pos +
                    new Vector2(134 + i * 88, 168) + new Vector2(-16, +44),
                    Color.Black,  0, Game1.font0b.MeasureString(copies.ToString()), 2f, SpriteEffects.None, 0);
                spriteBatch.DrawString(Game1.font0b, copies.ToString(),    pos +
                    new Vector2(134 + i * 88, 168) + new Vector2(-16, +52),
                    Color.Black,  0, Game1.font0b.MeasureString(copies.ToString()), 2f, SpriteEffects.None, 0);
                spriteBatch.DrawString(Game1.font0b, copies.ToString(),    pos +
                    new Vector2(134 + i * 88, 168) + new Vector2(-16, +48),
                    Color.White,  0, Game1.font0b.MeasureString(copies.ToString()), 2f, SpriteEffects.None, 0);


                //Draw outline string
                tempString = "/" + youNeed[i].ToString();
                // The width is doubled because the text is drawn at scale 2, so "/N" ends at x 172
                // + i*88. For example, text 10 pixels wide gives an offset of 20 and starts at x
                // 152 in the first slot.
                int offset = (int)Game1.font0b.MeasureString(tempString).X * 2;
                DrawStringWithBorder(spriteBatch, tempString, pos + new Vector2(172 - offset + i*88, 210));

                //Draw core string
                Color textColor = Color.Green;
                // The colour is green when the player has enough of this ingredient and red when
                // short; it is scaled by 0.7 and drawn over the bordered white copy.
                if (Game1.player.Items_Count[(int)youGive[i]] < youNeed[i])
                    textColor = Color.Red;

                spriteBatch.DrawString(Game1.font0b, tempString,     pos +
                    new Vector2(172 - offset + i * 88, 210), (textColor* 0.7f),
                    0, 
                    new Vector2(0,0), 2f, SpriteEffects.None, 0);
                // Redraws only the slash in white at the same origin, so the slash stays white
                // while the number keeps its status colour.
                spriteBatch.DrawString(Game1.font0b, "/   ", pos +
                    new Vector2(172 - offset + i * 88, 210),
                    Color.White,
                    0,
                    new Vector2(0, 0), 2f, SpriteEffects.None, 0);

            }

            //Draw receive item icon
            spriteBatch.Draw(Game1.masterTileset, pos + new Vector2(514, 180), new Rectangle((int)youGet * 32, 592, 32, 32),
                    Color.White, 0, new Vector2(16, 16), 4f, SpriteEffects.None, 0);

        }


        /// <summary>
        /// Draws the text at scale 2 with black copies shifted 2 pixels in each of the eight
        /// directions, then the white text on top.
        /// </summary>
        private void DrawStringWithBorder(SpriteBatch spriteBatch, string text, Vector2 position)
        {
            int pixels = 2;
            spriteBatch.DrawString(Game1.font0b, text, position + new Vector2(pixels,      0), Color.Black, 0, Vector2.Zero, pixels, SpriteEffects.None, 0);
            spriteBatch.DrawString(Game1.font0b, text, position + new Vector2(-pixels,     0), Color.Black, 0, Vector2.Zero, pixels, SpriteEffects.None, 0);
            spriteBatch.DrawString(Game1.font0b, text, position + new Vector2(0,       pixels), Color.Black, 0, Vector2.Zero, pixels, SpriteEffects.None, 0);
            spriteBatch.DrawString(Game1.font0b, text, position + new Vector2(0,      -pixels), Color.Black, 0, Vector2.Zero, pixels, SpriteEffects.None, 0);
            spriteBatch.DrawString(Game1.font0b, text, position + new Vector2(-pixels, pixels), Color.Black, 0, Vector2.Zero, pixels, SpriteEffects.None, 0);
            spriteBatch.DrawString(Game1.font0b, text, position + new Vector2(-pixels,-pixels), Color.Black, 0, Vector2.Zero, pixels, SpriteEffects.None, 0);
            spriteBatch.DrawString(Game1.font0b, text, position + new Vector2(pixels,- pixels), Color.Black, 0, Vector2.Zero, pixels, SpriteEffects.None, 0);
            spriteBatch.DrawString(Game1.font0b, text, position + new Vector2(pixels,  pixels), Color.Black, 0, Vector2.Zero, pixels, SpriteEffects.None, 0);
            spriteBatch.DrawString(Game1.font0b, text, position, Color.White, 0, Vector2.Zero, pixels, SpriteEffects.None, 0);
        }


    }
}
