/*
 * Marks a spot where the player can flip in one direction. While the player touches it and faces
 * the direction stored in IDNumber, onCollision checks that the player's body lies within the
 * rectangle's width or depth. It then sets the flip amount and the big-flip flag on Game1.player,
 * plus the flip buffer if the matching direction is pressed. Touching it while in water also
 * throws a splash particle.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class FlipRect:LevelObject      // FLIP RECT //
    {
        /// <summary>
        /// Selects the larger flip amount for each direction and adds a "b" to the debug label.
        /// </summary>
        public bool bigone;

        public FlipRect(Vector3 position)
        {
            Name = "FlipRect";
            Position = position;
            Size = new Vector3(4, 0, 4);

            TwoDimentional = true;
            Collidable = true;
            // Defaults to direction 1. The input test below pairs 1 with up, 2 with right, 3 with
            // down and 4 with left.
            IDNumber = 1; 
        }

        public override void onCollision(string xz, Player entity)
        {
            if (Game1.player.Direction == IDNumber)      // Player IDNumber=1,2,3,4 //
            {

                // For 1 and 3, the player's X extent (Position.X ± Size.X * 2, narrowed by 1 on
                // each side) must lie inside Position.X to Position.X + Size.X * 4, which is 16
                // pixels for the default Size of 4. For 2 and 4, the same test is made on Z.
                if (((IDNumber == 1 || IDNumber == 3) && Game1.player.Position.X - Game1.player.Size.X * 2 + 1 >= Position.X && Game1.player.Position.X + Game1.player.Size.X * 2 - 1 <= Position.X + Size.X * 4) || ((IDNumber == 2 || IDNumber == 4) && (Game1.player.Position.Z - Game1.player.Size.Z * 2 + 1 >= Position.Z && Game1.player.Position.Z + Game1.player.Size.Z*2 - 1 <= Position.Z + Size.Z * 4)))
                {
                    

                    if ((Input.PressingDown() && Game1.player.Direction == 3) || (Input.PressingUp() && Game1.player.Direction == 1) || (Input.PressingLeft() && Game1.player.Direction == 4) || (Input.PressingRight() && Game1.player.Direction == 2))
                    {
                        // The buffer grows only while HoldDownSwordTimer is under 10 and nothing
                        // is carried, so presses made while charging the sword or holding an
                        // object do not count.
                        if (Game1.player.HoldDownSwordTimer < 10 && !Game1.player.PickedUpObject)
                        {
                            Game1.player.FlipBufferTimer++;
                            Game1.player.FlipDirection = IDNumber;
                        }
                    }
                    
                    // FlipBig is cleared on every aligned collision, so it stays true only for a
                    // big rect. The amounts are 8 or 12 for down, 6 or 8 for up, and 6 or 9
                    // sideways.
                    Game1.player.FlipBig = false;
                    if (IDNumber == 3)
                    {
                        Game1.player.FlippingAmount = 8;

                        if (bigone)
                        {
                            Game1.player.FlippingAmount = 12;
                            Game1.player.FlipBig = true;

                        }

                    }
                    else if (IDNumber == 1)
                    {
                        Game1.player.FlippingAmount = 6;

                        if (bigone)
                        {
                            Game1.player.FlippingAmount = 8;
                            Game1.player.FlipBig = true;
                        }

                    }
                    else  // Going Left or Right //
                    {
                        Game1.player.FlippingAmount = 6;

                        if (bigone)
                        {
                            Game1.player.FlippingAmount = 9;
                            Game1.player.FlipBig = true;
                        }

                    }
                    
                    if (Game1.player.InWater== true)
                    {
                        
                        // dummy becomes 2 when Next(10) gives 5 to 9, so half the splash squares
                        // are 2 by 2 and half are 1 by 1.
                        int dummy = 1;
                        if (Game1.RandomNumber.Next(10) > 4)
                        {
                            dummy = 2;
                        }
                        Game1.Particles.Add(new P_WaterSquare(Game1.player.Position + new Vector3(Game1.RandomNumber.Next(-20, 21), Game1.RandomNumber.Next(8), Game1.RandomNumber.Next(8, 13)), new Vector3(Game1.RandomFloat(-300, 300, 100), Game1.RandomFloat(200, 300, 100), Game1.RandomFloat(-300, 300, 100)), new Vector3(dummy, 0, dummy), Color.LightBlue));
                    }
                    
                }


            }
            else
            {
                // When the player faces another way, only the splash is made, and here either
                // water flag triggers it.
                if (Game1.player.InWater == true || Game1.player.InWater_Blue == true)
                {
                    int dummy = 1;
                    if (Game1.RandomNumber.Next(10) > 4)
                    {
                        dummy = 2;
                    }
                    Game1.Particles.Add(new P_WaterSquare(Game1.player.Position + new Vector3(Game1.RandomNumber.Next(-20, 21), Game1.RandomNumber.Next(8), Game1.RandomNumber.Next(8, 13)), new Vector3(Game1.RandomFloat(-300, 300, 100), Game1.RandomFloat(200, 300, 100), Game1.RandomFloat(-300, 300, 100)), new Vector3(dummy, 0, dummy), Color.LightBlue));
                }
            }
        }

        public override void Update(GameTime gameTime)
        {
           

        }

        public override void Draw(SpriteBatch spriteBatch)
        {

            if (Game1.objectEditor.debugging == true)
            {
                spriteBatch.Draw(Game1.square, new Vector2((int)Position.X, (int)Position.Z),
                new Rectangle(0, 0, (int)Size.X, (int)Size.Z), Color.Blue*0.5f, 0.0f,
                Vector2.Zero, 4.0f, SpriteEffects.None, 5999);

                // The debug label shows the direction number, for example "3b" for a big down
                // flip.
                string dummy = Convert.ToString(IDNumber);
                if (bigone)
                {
                    dummy = Convert.ToString(IDNumber)+"b";
                }

                spriteBatch.DrawString(Game1.font0b, dummy, new Vector2((int)Position.X + 4, (int)Position.Z), Color.White, 0.0f, Vector2.Zero, 2, SpriteEffects.None, 6000);
            }


        }

        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            spriteBatch.Draw(Game1.square, new Vector2((int)position.X, (int)position.Y),
                new Rectangle(0, 0, (int)Size.X, (int)Size.Z), Color.Blue*0.8f, 0.0f,
                Vector2.Zero, 4.0f, SpriteEffects.None, 5999);
        }

    }
}
