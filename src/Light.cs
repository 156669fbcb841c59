/*
 * Drives one animated light sprite drawn from a shared texture atlas. Update should run each frame
 * before Draw. It advances the tweener and the rotation, then runs one of two modes. When
 * minOpacity equals maxOpacity it steps a frame animation; otherwise, unless locked, it runs a
 * timed cycle that holds the light on, fades it, holds it off and fades it back. It also sets the
 * flip flags and the random flicker countdown that Draw reads. Draw picks an atlas cell by frame
 * or frameOrder and stamps it intensity times. warble adds an endless scale and opacity tween on
 * top, which only moves while Update is called.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace BlossomTales2
{
    public class Light
    {
        /// <summary>
        /// Number of times Draw stamps the same cell on top of itself per call. 0 draws nothing,
        /// and 3 draws three overlapping copies.
        /// </summary>
        public int intensity = 1;
        public bool saveToMap = true;
        public Color colour = new Color(255, 255, 255);
        public Microsoft.Xna.Framework.Vector2 position = Vector2.Zero;
        public Texture2D sprite;
        /// <summary>
        /// Size of one atlas cell in source pixels. Draw also uses these for the rotation origin
        /// and the position offset.
        /// </summary>
        public int width;
        public int height;
        /// <summary>
        /// True during the lit phase of the opacity cycle. It decides whether the timer is checked
        /// against pauseOn or pauseOff.
        /// </summary>
        private bool on = true;
        /// <summary>
        /// When true and minOpacity differs from maxOpacity, Update skips the whole opacity cycle.
        /// That freezes opacity and also the flicker countdown, so a light locked mid-flicker stays
        /// blank.
        /// </summary>
        public bool locked;
        public int totalFrames;
        //Frames per second
        public float fps;
        //Millisecond counter
        private float animationTimer;
        /// <summary>
        /// Milliseconds since the current phase of the opacity cycle began. It is reset to 0 at
        /// each phase change.
        /// </summary>
        public float lightTimer;
        public int frame;
        public int startFrame;
        public bool pingPong;
        private bool isPonging;
        public bool startRandom;
        /// <summary>
        /// Flicker chance, rolled out of 100 per frame step in animation mode and out of 300 per
        /// update in fade mode. So a value of 30 means 30% or 10% respectively.
        /// </summary>
        public int flickerPercent;
        private float flickerTimer;
        /// <summary>
        /// Kept on a 0–255 scale. Draw either divides it by 255 or casts it straight into the alpha
        /// byte.
        /// </summary>
        public float opacity = 255;
        public bool flipHorizontally;
        public bool flipVertically;
        public float rotation;
        public bool doesRotate;
        public float rotationSpeed;
        public string name = "wrongsies";
        /// <summary>
        /// Milliseconds the light holds lit (pauseOn) or unlit (pauseOff) before the next fade
        /// starts.
        /// </summary>
        public int pauseOn;
        public int pauseOff;
        /// <summary>
        /// Equal values, such as the default 255 and 255, switch Update to frame animation.
        /// Different values switch it to the fade cycle, where a fade-out ends at minOpacity and a
        /// fade-in ends at maxOpacity.
        /// </summary>
        public int minOpacity = 255;
        public int maxOpacity = 255;
        public float fadeInSpeed = 0.5f;
        public float fadeOutSpeed = 0.5f;
        /// <summary>
        /// -1 while fading out, 1 while fading in, and 0 while holding; only Update sets it.
        /// </summary>
        private int fading;
        private SpriteEffects se;
        /// <summary>
        /// Optional playlist of atlas cells. When it is long enough, frame indexes into it instead
        /// of naming a cell directly, so totalFrames must not exceed its length.
        /// </summary>
        public int[] frameOrder = { 1 };
        public Point texture_offset = Point.Zero;
        public bool saveVariables;
        /// <summary>
        /// Read by the first Draw overload and tweened by warble. The second overload always draws
        /// at scale 4.
        /// </summary>
        public float scale = 4;
        public float scaleY = 4;
        Tweener tweener = new Tweener();

        public Light()
        {
            // Every new light starts on the shared atlas Game1.ta_anims; assign sprite afterwards
            // to use another texture.
            sprite = Game1.ta_anims;
        }

        public void Update(GameTime gameTime)
        {
            // The tweener runs on seconds, while the rest of Update counts milliseconds.
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
            if (doesRotate == true)
            {
                // Added once per call without scaling by elapsed time, so spin speed follows the
                // update rate. Values are degrees, converted to radians in Draw.
                rotation = rotation + rotationSpeed;
            }
            if (rotation > 360)
            {
                rotation = 0;
            }
            if (minOpacity == maxOpacity)
            {
                animationTimer = animationTimer + gameTime.ElapsedGameTime.Milliseconds;
                // With fps 10 a step comes every 100 ms. fps 0 makes the limit infinite, so the
                // frame never moves. The timer is reset to 0 rather than reduced, so any time past
                // the limit is dropped.
                if (animationTimer > 1000 / fps)
                {
                    animationTimer = 0;
                    if (isPonging == true)
                    {
                        frame = frame - 1;
                    }
                    else
                    {
                        frame = frame + 1;
                    }
                    //Flicker randomizer
                    if (Game1.RandomNumber.Next(100) < flickerPercent)
                    {
                        frame = Game1.RandomNumber.Next(0, totalFrames);
                    }
                    // With totalFrames 4 and pingPong on, frames run 0,1,2,3,3,2,1,0,0,1, because
                    // stepping past either end is undone onto that end frame. Without pingPong the
                    // sequence wraps 0,1,2,3,0.
                    if (frame > totalFrames - 1)
                    {
                        if (pingPong == true) { isPonging = true; frame = frame - 1; }
                        else { frame = 0; }
                    }
                    if (frame < 0) { isPonging = false; frame = 0; }
                }
            }
            else if (locked == false)
            {

                //Flicker randomizer
                lightTimer = lightTimer + gameTime.ElapsedGameTime.Milliseconds;
                // A new blank spell of 0–249 ms can start only after the previous one has run out.
                // Draw skips drawing while flickerTimer is 1 or more.
                if (Game1.RandomNumber.Next(300) < flickerPercent && flickerTimer < 1)
                {
                    flickerTimer = Game1.RandomNumber.Next(250);
                }
                if (flickerTimer > 0)
                {
                    flickerTimer = flickerTimer - gameTime.ElapsedGameTime.Milliseconds;
                }
                // Opacity rises by fadeOutSpeed each update while it is below minOpacity. Once it
                // reaches or passes minOpacity, it is clamped there and the light counts as off.
                if (fading == -1)
                {
                    if (opacity < minOpacity)
                    {
                        opacity = opacity + fadeOutSpeed;
                    }

                    if (opacity >= minOpacity)
                    {
                        opacity = minOpacity;
                        //stop fading
                        fading = 0;
                        //you are now off
                        on = false;
                        lightTimer = 0;
                    }

                }
                else if (fading == 1)
                {

                    // Opacity drops by fadeInSpeed while it is above maxOpacity. It is then
                    // clamped to maxOpacity and the light counts as on.
                    if (opacity > maxOpacity)
                    {
                        opacity = opacity - fadeInSpeed;
                    }

                    if (opacity <= maxOpacity)
                    {
                        opacity = maxOpacity;
                        //stop fading
                        fading = 0;
                        //turned on
                        on = true;
                        lightTimer = 0;
                    }

                }
                else if (on == true)
                {
                    if (lightTimer > pauseOn)
                    {
                        fading = -1;
                        lightTimer = 0;
                    }
                }
                else
                {
                    // on becomes true as the fade-in starts, not only when it ends.
                    if (lightTimer > pauseOff)
                    {
                        fading = 1;
                        lightTimer = 0;
                        on = true;
                    }
                }
            }
            //figure out flips
            se = SpriteEffects.None;
            // The flips combine with OR, so setting both flags flips the sprite on both axes.
            if (flipHorizontally == true)
            {
                se = SpriteEffects.FlipHorizontally;
            }
            if (flipVertically == true)
            {
                se = se | SpriteEffects.FlipVertically;
            }
        }

        public void warble(float scaleTo = 5, float opacityTarget = 0.3f, float time = 0.12f)
        {
            // Ending any running tween first keeps repeated calls from stacking tweens on the same
            // fields.
            tweener.CancelAndComplete();
            // Targets use the fields' own units. An opacity of 0.3 on the 0–255 scale gives a
            // colour multiplier of about 0.001 in the first Draw overload.
            tweener.Tween(this, new { scale = scaleTo, scaleY = scaleTo, opacity = opacityTarget }, time).Repeat(-1).Reflect().Ease(Ease.SineInOut);
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            // Halving then doubling rounds odd sizes down: width 15 gives 14, while width 16 stays
            // 16. The offset is twice this, which at scale 4 equals the scaled half-size. So a
            // 16-wide cell drawn 64 wide, with its origin at the cell centre, has its left edge at
            // position.X.
            int xCorr = (width / 2) * 2;
            int yCorr = (height / 2) * 2;
            Vector2 correction = new Vector2(0);

            // The comparison is exact, so only rotations of exactly 90 or 270 get the shift. For
            // width 32 and height 16 the shift is (-32, 32).
            if (rotation == 90 || rotation == 270)
            {
                correction.X = (yCorr * 2) - (xCorr * 2);
                correction.Y = -(yCorr * 2) + (xCorr * 2);
            }


            if (flickerTimer < 1)
            {
                for (int i = 0; i < intensity; i++)
                {
                    // Lists shorter than three entries, such as the default {1}, are ignored here,
                    // and frame names the cell directly. Cells 0–14 sit in the first atlas row and
                    // cells from 15 up sit in the row below, so frame 17 reads column 2 of the
                    // second row.
                    if (frameOrder.Length < 3)
                    {
                        if (frame > 14)
                        {
                            // This path fades by multiplying all four colour channels by
                            // opacity/255. The frameOrder paths instead put opacity into the alpha
                            // byte and leave RGB untouched.
                            spriteBatch.Draw(sprite, position + correction + new Vector2(2 * xCorr, 2 * yCorr), new Rectangle(texture_offset.X + ((frame - 15) * width), texture_offset.Y + height, width, height), new Color((int)colour.R, (int)colour.G, (int)colour.B) * (opacity / 255), MathHelper.ToRadians(rotation), new Vector2(width / 2, height / 2), new Vector2(scale, scaleY), se, 1);
                        }
                        else
                        {
                            spriteBatch.Draw(sprite, position + correction + new Vector2(2 * xCorr, 2 * yCorr), new Rectangle(texture_offset.X + (frame * width), texture_offset.Y, width, height), new Color((int)colour.R, (int)colour.G, (int)colour.B) * (opacity / 255), MathHelper.ToRadians(rotation), new Vector2(width / 2, height / 2), new Vector2(scale, scaleY), se, 1);
                        }
                    }
                    else
                    {
                        // Here frame is an index into frameOrder, so it must stay below
                        // frameOrder.Length.
                        if (frameOrder[frame] > 14)
                        {
                            spriteBatch.Draw(sprite, position + correction + new Vector2(2 * xCorr, 2 * yCorr), new Rectangle(texture_offset.X + ((frameOrder[frame] - 15) * width), texture_offset.Y + height, width, height), new Color((int)colour.R, (int)colour.G, (int)colour.B, (int)opacity), MathHelper.ToRadians(rotation), new Vector2(width / 2, height / 2), new Vector2(scale, scaleY), se, 1);
                        }
                        else
                        {
                            spriteBatch.Draw(sprite, position + correction + new Vector2(2 * xCorr, 2 * yCorr), new Rectangle(texture_offset.X + (frameOrder[frame] * width), texture_offset.Y, width, height), new Color((int)colour.R, (int)colour.G, (int)colour.B, (int)opacity), MathHelper.ToRadians(rotation), new Vector2(width / 2, height / 2), new Vector2(scale, scaleY), se, 1);
                        }
                    }
                }
            }
        }

        public void Draw(SpriteBatch spriteBatch, Vector2 pos)
        {
            int xCorr = (width / 2) * 2;
            int yCorr = (height / 2) * 2;
            Vector2 correction = new Vector2(0);

            if (rotation == 90 || rotation == 270)
            {
                correction.X = (yCorr * 2) - (xCorr * 2);
                correction.Y = -(yCorr * 2) + (xCorr * 2);
            }
            // This overwrites the texture_offset field itself, so after one call to this overload
            // the first overload also reads from the atlas top-left.
            texture_offset = new Point(0, 0);
            if (flickerTimer < 1)
            {
                for (int i = 0; i < intensity; i++)
                {
                    // Unlike the three-entry threshold above, this overload uses frameOrder from
                    // two entries up. It draws at a fixed scale of 4 and uses opacity as the alpha
                    // byte in every path.
                    if (frameOrder.Length < 2)
                    {
                        if (frame > 14)
                        {
                            spriteBatch.Draw(sprite, pos + correction + new Vector2(2 * xCorr, 2 * yCorr), new Rectangle(texture_offset.X + ((frame - 15) * width), texture_offset.Y + height, width, height), new Color((int)colour.R, (int)colour.G, (int)colour.B, (int)opacity), MathHelper.ToRadians(rotation), new Vector2(width / 2, height / 2), 4, se, 1);
                        }
                        else
                        {
                            spriteBatch.Draw(sprite, pos + correction + new Vector2(2 * xCorr, 2 * yCorr), new Rectangle(texture_offset.X + (frame * width), texture_offset.Y, width, height), new Color((int)colour.R, (int)colour.G, (int)colour.B, (int)opacity), MathHelper.ToRadians(rotation), new Vector2(width / 2, height / 2), 4, se, 1);
                        }
                    }
                    else
                    {
                        if (frameOrder[frame] > 14)
                        {
                            spriteBatch.Draw(sprite, pos + correction + new Vector2(2 * xCorr, 2 * yCorr), new Rectangle(texture_offset.X + ((frameOrder[frame] - 15) * width), texture_offset.Y + height, width, height), new Color((int)colour.R, (int)colour.G, (int)colour.B, (int)opacity), MathHelper.ToRadians(rotation), new Vector2(width / 2, height / 2), 4, se, 1);
                        }
                        else
                        {
                            spriteBatch.Draw(sprite, pos + correction + new Vector2(2 * xCorr, 2 * yCorr), new Rectangle(texture_offset.X + (frameOrder[frame] * width), texture_offset.Y, width, height), new Color((int)colour.R, (int)colour.G, (int)colour.B, (int)opacity), MathHelper.ToRadians(rotation), new Vector2(width / 2, height / 2), 4, se, 1);
                        }
                    }
                }
            }
        }
    }
}
