/*
 * A lava platform rises and sinks on a one-second step schedule, but only while the camera
 * controller isn't running. Velocity holds the schedule: step X turns it on, step Y turns it off,
 * and reaching step Z wraps the count to zero. While on, Frame climbs every 70 ms up to 8, and at
 * frame 2 it clears the collision cell under it to 0. While off, Frame falls to -1, and at frame 2
 * it writes 36 back into that cell. Each switch-on picks one of four sprite rows at random.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class LavaPlatform : LevelObject
    {

        /// <summary>
        /// ON is the target state; Frame moves toward it over time.
        /// </summary>
        bool ON;
        /// <summary>
        /// Count of whole seconds in the current cycle.
        /// </summary>
        int step;
        /// <summary>
        /// Milliseconds toward the next step.
        /// </summary>
        float stepsTimer;

        public LavaPlatform(Vector3 position)
        {
            Name = "LavaPlatform";

            Position = position;

            Size = new Vector3(16, 0, 16);

            TwoDimentional = true;

            //the three values are the parameters

            //X# is the step at which the platform turns on
            //Y# is the step at which the platform turns off
            //Z# is the total amount of steps

            Velocity = new Vector3(2, 4, 4);

            if (Game1.USE_TAOS == true)
            {
                 TextureOffset = Game1.TextureOffsets[Name + ".png"];
            }
            else
            {
                Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
            }


        }
        public override void onCollision(string xz, Player entity)
        {
            
        }
        public override void Update(GameTime gameTime) 
        {


            if (Game1.CamController.Running == false)
            {
                // Rising stops at 8 and falling stops at -1. Frame 2 is crossed once each way, so
                // each collision write happens once per change.
                if (ON == true && Frame < 8)
                {
                    Timer += gameTime.ElapsedGameTime.Milliseconds;
                    if (Timer > 70)
                    {
                        Timer = 0;
                        Frame++;

                        if (Frame == 2)
                        {
                            // Row comes from Z and column from X, with +6 nudging inside the cell.
                            // For example, Position (128, y, 192) gives cell [3, 2].
                            Game1.CurrentLevel.Grid_Collision[(int)(Position.Z + 6) / 64, (int)(Position.X + 6) / 64] = 0;

                        }

                    }
                }
                else if (ON == false && Frame > -1)
                {
                    Timer += gameTime.ElapsedGameTime.Milliseconds;
                    if (Timer > 70)
                    {
                        Timer = 0;
                        Frame--;

                        if (Frame == 2)
                        {
                            Game1.CurrentLevel.Grid_Collision[(int)(Position.Z + 6) / 64, (int)(Position.X + 6) / 64] = 36;

                        }

                    }
                }



                // The step clock keeps running in both states, so the schedule doesn't depend on
                // the animation finishing.
                stepsTimer += gameTime.ElapsedGameTime.Milliseconds;

                if (stepsTimer > 1000)
                {
                    stepsTimer = 0;

                    step++;



                    if (step == (int)Velocity.X)
                    {
                        ON = true;
                        Row = Game1.RandomNumber.Next(4);

                    }
                    if (step == (int)Velocity.Y)
                    {
                        ON = false;

                    }
                    // After wrapping, step 0 is checked again, so an X or Y of 0 still takes
                    // effect.
                    if (step >= (int)Velocity.Z)
                    {
                        step = 0;

                        if (step == (int)Velocity.X)
                        {
                            ON = true;
                            Row = Game1.RandomNumber.Next(4);

                        }
                        if (step == (int)Velocity.Y)
                        {
                            ON = false;
                        }
                    }
                }

            }



        }
        public override void Draw(SpriteBatch spriteBatch)
        {


            // Frames 0 and -1 are hidden in play but shown when debugging. The column moves 16 px
            // per frame.
            if (Frame > 0 || Game1.objectEditor.debugging == true)
            {
                spriteBatch.Draw(Sprite,
                    new Vector2((int)Position.X, (int)Position.Z),
                    new Rectangle(TextureOffset.X + (Frame * 16), TextureOffset.Y + (Row * 16), 16, 16),
                    Color.White, 0f, new Vector2(0, 0), 4f, SpriteEffects.None, 7 + Zdepth);
            }
        }
        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            float depth = (int)Game1.Camera.Center.Y - 360 + Input.MousePosition.Y;

            if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
            {
                depth = (depth / 64) * 64;
            }
            depth = (depth / 4) * 4;


            // Editor preview of the first frame, drawn at a depth that follows the mouse.
            spriteBatch.Draw(Sprite,
                new Vector2((int)position.X, (int)position.Y),
                new Rectangle(TextureOffset.X, TextureOffset.Y, 16, 16),
                Color.White, 0f, new Vector2(0, 0), 4f, SpriteEffects.None, depth);




        }


    }
}
