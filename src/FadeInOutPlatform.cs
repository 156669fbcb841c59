/*
 * Runs a platform that fades in and out on a repeating schedule and is solid only while mostly
 * visible. A step counter advances every 500 ms, and at the steps stored in Velocity it seeds
 * alpha so the per-frame fade begins. Collision follows alpha every frame, and Draw uses alpha as
 * opacity.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class FadeInOutPlatform : LevelObject    /////////// FadeInOutPlatform //////////
    {
        /// <summary>
        /// alpha starts at 0, so the platform is invisible and not solid until the fade-in step is
        /// reached.
        /// </summary>
        public int waitCounter, alpha;
        bool fadeOut;
        public int step;
        public float stepsTimer; 

        public FadeInOutPlatform(Vector3 position)
        {
            Name = "FadeInOutPlatform";
            Position = position;
            Size = new Vector3(16,0,16);

            TwoDimentional = true;
            Enemy_Collidable = true;
            
            // The schedule runs in 500 ms steps: fade in when step reaches X (2), fade out at Y
            // (4), and wrap to 0 once step reaches Z (4). That gives a two-second cycle.
            Velocity.X = 2;
            Velocity.Y = 4;
            Velocity.Z = 4;

            // With USE_TAOS, frames are read from an atlas at the offset stored for Name + ".png";
            // otherwise a separate texture is loaded by name.
            if (Game1.USE_TAOS == true)
            {
                this.TextureOffset = Game1.TextureOffsets[this.Name + ".png"];
            }
            else
            {
                Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + this.Name);
            }
        }

        public override void onCollision(string xz, Player entity)
        {
           
        }

        public override void Update(GameTime gameTime)
        {
                Timer += gameTime.ElapsedGameTime.Milliseconds; 
                if (Timer > (83))
                {
                    Timer = 0;
                    // Picks a random frame from 0 to 5 about every 83 ms. Draw reads 16-pixel
                    // frames laid side by side from TextureOffset.
                    Frame = Game1.RandomNumber.Next(0, 6);
                }


              
                
                    // Fading runs only while alpha is strictly between 0 and 255. Seeding 1 or 244
                    // starts it, and the clamps end it because 0 and 255 fall outside that range.
                    // Fading in from 1 reaches 255 after 51 frames.
                    if (alpha > 0 && alpha < 255)
                    {
                        if (fadeOut == true)
                        {
                            alpha -= 5;
                        }
                        else
                        {
                            alpha += 5;
                        }

                        if (alpha < 0) { alpha = 0; }
                        if (alpha > 255) { alpha = 255; }
                    }

   
            
             stepsTimer += gameTime.ElapsedGameTime.Milliseconds;
                if (stepsTimer > 500)
                {
                    stepsTimer = 0;

                    step++;

                    if (step == (int)Velocity.X)
                    {
                        fadeOut = false;
                        alpha = 1;
                    }

                    // This check runs before the wrap, so a Y equal to Z still triggers the
                    // fade-out on the same tick that resets step.
                    if (step == (int)Velocity.Y)
                    {
                        fadeOut = true;
                        alpha = 244;
                    }

                    if (step >= (int)Velocity.Z)
                    {
                        step = 0;
                    }
                }


                // Solid from alpha 100 upward, so the platform stops blocking partway through
                // fading out.
                if (alpha < 100)
                {
                    Collidable = false;
                }
                else
                {
                    Collidable = true;
                }

        }

        public override void Draw(SpriteBatch spriteBatch)
        {

            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z),
                new Rectangle(this.TextureOffset.X + (Frame * 16), this.TextureOffset.Y, 16, 16), Color.White * (alpha / 255f), 0.0f,
                new Vector2(8, 12), 4.0f, SpriteEffects.None, Position.Z);
        }

        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            // The editor preview depth follows the mouse: camera centre Y minus 360 plus mouse Y.
            // It snaps to 64 with Shift held, then always to 4.
            float ypos = (int)Game1.Camera.Center.Y - 360 + Input.MousePosition.Y;

            if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
            {
                ypos = Convert.ToInt32(ypos / 64f) * 64f;
            }

            ypos = Convert.ToInt32(ypos / 4.0f) * 4.0f;

            spriteBatch.Draw(Sprite, new Vector2((int)position.X, (int)position.Y),
                new Rectangle(this.TextureOffset.X, this.TextureOffset.Y, 16, 16), Color.White, 0.0f,
                new Vector2(8, 12), 4.0f, SpriteEffects.None, ypos);
        }

    }
}
