/*
 * Runs a floor vent that shoots flames up on a timed cycle and hurts the player who touches it
 * while the flames are high. It uses the same half-second step cycle as the wall trap, with
 * Velocity's X, Y and Z as the on, off and wrap steps. ON plays the flames up, and the off step
 * jumps Frame to 6 so it counts back down. onCollision turns Frame into damage, and the draw
 * methods choose sprite columns from Frame.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace BlossomTales2
{
    public class FloorFireJet : LevelObject
    {
        bool ON = false;
        int step = 0;

        float stepsTimer;
        public FloorFireJet(Vector3 position)
        {
            Name = "FloorFireJet";
            Position = position;
            Velocity = new Vector3(4, 8, 8);
            Size = new Vector3(16, 0, 16);

            TwoDimentional = true;
            Collidable = false;
            if (Game1.USE_TAOS)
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
            // Only contacts reported on the z axis hurt, and only from frame 3 up; X+32, Z+32 is
            // the middle of the 64-unit base tile (16 pixels at scale 4).
            if (xz == "z" && Frame > 2)
            {
                entity.DamageMe(new Vector3(Position.X + 32, 0, Position.Z + 32), 1, 8, false);
            }
        }
        public override void Update(GameTime gameTime)
        {

            if (Game1.player.CurrentAnimation != Player.Animations.GetItem && Game1.Narrator.DLines.Count < 1 && Game1.Dialoger.DLines.Count < 1)
            {
                tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
                if (ON == true && Frame < 8)
                {
                    Timer = Timer + gameTime.ElapsedGameTime.Milliseconds;

                    if (Timer > 40)
                    {
                        Timer = 0;
                        if (Frame == 0)
                        {
                            // On the first frame of each burst a timer plays the flame sound every
                            // 0.3 s, repeated through Repeat(6); it runs on tweener, so it pauses
                            // with the rest of Update.
                            tweener.Timer(0.3f, 0).OnBegin(delegate
                            {
                                Game1.playSoundCue("blank113", Position);
                            })
                           .Repeat(6);

                        }
                        Frame = Frame + 1;
                        // Reaching 8 drops back to 3 or 4, so a lit jet flickers among frames 3 to
                        // 7 until switched off.
                        if (Frame == 8)
                        {
                            Frame = Game1.RandomNumber.Next(3, 5);
                        }
                    }
                }
                else if (ON == false && Frame > 0)
                {
                    Timer = Timer + gameTime.ElapsedGameTime.Milliseconds;

                    if (Timer > 40)
                    {
                        Timer = 0;
                        Frame = Frame - 1;
                    }
                }
                stepsTimer = stepsTimer + (int)gameTime.ElapsedGameTime.Milliseconds;
                if (stepsTimer > 500)
                {
                    stepsTimer = 0;
                    step = step + 1;
                    if (step == (int)Velocity.X)
                    {

                        ON = true;
                    }
                    if (step == (int)Velocity.Y)
                    {
                        ON = false;
                        // Jumping to 6 skips the top flicker frames, so retraction takes six 40 ms
                        // steps.
                        Frame = 6;
                    }
                    if (step >= (int)Velocity.Z)
                    {
                        // After wrapping, the checks repeat with step 0, so a Velocity.X or
                        // Velocity.Y of 0 still triggers on the wrap step.
                        step = 0;
                        if (step == (int)Velocity.X)
                        {

                            ON = true;
                        }
                        if (step == (int)Velocity.Y)
                        {
                            ON = false;
                            Frame = 6;
                        }
                    }
                }
            }
        }




        public override void Draw(SpriteBatch spriteBatch)
        {
            // The 16x53 flame column is anchored 45 pixels down and sorts by its own Z+32, while
            // the base plate beneath uses a fixed depth near 5.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z + 32), new Rectangle(TextureOffset.X + Frame * 16, TextureOffset.Y, 16, 53), Color.White, 0, new Vector2(0,45), 4, SpriteEffects.None, (int)Position.Z + 32 + Zdepth);
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z ), new Rectangle(TextureOffset.X + Frame * 16, TextureOffset.Y+64, 16, 16), Color.White, 0,  new Vector2(0,0), 4, SpriteEffects.None, 4.98f + Zdepth);
        }

        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
            if(Frame > 0)
            {
                // Glow frames are 48 pixels apart from X+128, with Frame 1 on the first, so frame
                // 0 has no glow and is skipped.
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X+32, (int)Position.Z ), new Rectangle(TextureOffset.X+128+(Frame-1)*48, TextureOffset.Y, 48, 80), Color.White*0.3f, 0, new Vector2(24,48), 4, SpriteEffects.None,0);
            }
        }
        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            // Editor preview draws only the base plate.
            spriteBatch.Draw(Sprite, new Vector2((int)position.X, (int)position.Y), new Rectangle(TextureOffset.X, TextureOffset.Y + 64, 16, 16), Color.White, 0, new Vector2(0, 0), 4, SpriteEffects.None, 4);
        }




    }
}
