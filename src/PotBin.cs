/*
 * A bin that, once its Frame is set above 0, opens over five frames, stays open for 3 seconds,
 * plays frames 6 to 12 and resets to closed Frame 0. Nothing in this class raises Frame from 0, so
 * it idles until other code does. While Frame is above 3 it catches Row 6 PickUpableGeneric
 * objects. Each catch removes the object, credits an active CS_Tent_Throw, bounces the bin and
 * switches it to Row 1 until the reset.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class PotBin : LevelObject
    {
        /// <summary>
        /// True while opening or held open; false during the closing frames.
        /// </summary>
        bool opening = true;

        public PotBin(Vector3 position)
        {
            Name = "PotBin";
            Position = position;
            Velocity = new Vector3(0, 0, 0);
            Size = new Vector3(16, 0, 16);
            Collidable = false;
            PlayerSlideOff = false;

            if (Game1.USE_TAOS)
            { this.TextureOffset = Game1.TextureOffsets[Name + ".png"]; }
            else
            {
                Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
            }
        }


        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);

            if (Frame > 0)
            {
                if (opening)
                {
                    // Opening advances one frame per 80 ms from 1 to 5, with a cue at frame 2 and
                    // a bounce at frame 3. Frame 5 is then held until 3000 ms have passed.
                    if (Frame < 5)
                    {
                        Timer += gameTime.ElapsedGameTime.Milliseconds;
                        if (Timer > 80)
                        {
                            Frame++;
                            if (Frame == 2)
                            { Game1.playSoundCue("hop_6"); }
                            Timer = 0;

                            if (Frame == 3)
                            {
                                bounce(4.25f, 0.1f, 1);
                            }
                            

                            
                        }
                    }
                    else
                    {
                        Timer += gameTime.ElapsedGameTime.Milliseconds;
                        if (Timer > 3000)
                        {
                            Timer = 0;
                            opening = false;
                        }
                    }
                }
                else
                {
                    Timer += gameTime.ElapsedGameTime.Milliseconds;
                    if (Timer > 80)
                    {
                        Frame++;
                        if (Frame == 2)
                        { Game1.playSoundCue("hop_5"); }
                        Timer = 0;

                        // Past frame 12 the cycle resets to closed frame 0, Row 0 and opening
                        // again, and Update goes idle.
                        if (Frame > 12)
                        {
                            opening = true;
                            Row = 0;
                            Frame = 0;
                        }
                    }
                }

                // Frames 4 to 12 count as open for catching, including the closing frames.
                if (Frame > 3)
                {
                    Rectangle rect = GetRectangle();
                    for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                    {
                        // Only Row 6 PickUpableGeneric objects lower than 44, with X and Z inside
                        // the bin's rectangle, are taken. Each one caught in the same update
                        // repeats the cue, the bounce and the credit.
                        if (Game1.CurrentLevel.LevelObjects[i] is PickUpableGeneric && Game1.CurrentLevel.LevelObjects[i].Row == 6 && Game1.CurrentLevel.LevelObjects[i].Position.Y < 44)
                        {
                            if (rect.Contains((int)Game1.CurrentLevel.LevelObjects[i].Position.X, (int)Game1.CurrentLevel.LevelObjects[i].Position.Z))
                            {
                                Game1.CurrentLevel.LevelObjects[i].Alive = false;
                                if (Game1.CutSceneController != null)
                                {
                                    if (Game1.CutSceneController is CS_Tent_Throw)
                                    {
                                        ((CS_Tent_Throw)Game1.CutSceneController).Total_Blocked++;
                                    }
                                }

                                Game1.playSoundCue("land");
                                bounce(4.25f, 0.1f, 1);
                                Row = 1;
                            }
                        }
                    }
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {

            // Cells are 22x32 with row Row. Rotation is (int)Velocity.Y quarter turns, and depth
            // is Z - 40 + Zdepth.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + Frame * 22, TextureOffset.Y + Row*32, 22, 32), Color.White, (int)Velocity.Y*MathHelper.PiOver2, new Vector2(11, 24), Scale, SpriteEffects.None, Position.Z-40+Zdepth);


        }
    }
}
