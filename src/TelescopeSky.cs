/*
 * Renders a night-sky view over the screen while SkyView is true, and closes it when the close
 * input arrives. The constructor scatters 100 random star offsets into two parallel lists once, so
 * the field stays the same for the life of the instance. Update advances the shared tweener; on
 * the close input it clears SkyView and un-hides the HUD, after which Draw skips everything. Draw
 * places all output relative to an 800-pixel box centred on the screen, in this order: a stretched
 * dark backdrop, the random stars, four fixed figures of dots joined by faint lines, and four
 * mirrored copies of one tile-sheet region on top.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    /// <summary>
    /// Screen size, textures, random numbers, input and HUD state all come from Game1 statics and
    /// Input, so an instance owns only the star layout, the view flag and its tweener.
    /// </summary>
    public class TelescopeSky
    {
        /// <summary>
        /// Gates Draw. Update clears it on the close input, but nothing in this class sets it to
        /// true, so opening the view happens from outside.
        /// </summary>
        public bool SkyView;
        /// <summary>
        /// Update advances this with elapsed seconds on every call. No tweens are added to it in
        /// this class, so any it runs come from code reaching this public field.
        /// </summary>
        public Tweener tweener = new Tweener();


        private Rectangle scopeRect = new Rectangle(576, 128, 32, 64);

        /// <summary>
        /// Star offsets inside the 800-pixel box, filled once by the constructor. Index i pairs
        /// with starScale[i], so the two lists must always be added to together.
        /// </summary>
        private List<Point> startPosition = new List<Point>();
        /// <summary>
        /// Uniform draw scale for each star's 1x1 source pixel: 1 gives a single pixel and 2 gives
        /// a 2x2 square.
        /// </summary>
        private List<float> starScale = new List<float>();

        /// <summary>
        /// Builds 100 stars in three batches. Random.Next(n) returns 0..n-1 and Next(a, b) returns
        /// a..b-1, so every offset stays within x 0..799 and y 0..599 of the box.
        /// </summary>
        public TelescopeSky()
        {
            // 50 small stars spread over the full 800x600 region.
            for (int i = 0; i < 50; i++)
            {
                // Offsets come from Game1's shared random source, so each new instance gets its
                // own layout.
                startPosition.Add(new Point(Game1.RandomNumber.Next(800), Game1.RandomNumber.Next(600)));
                starScale.Add(1);
            }

            // 40 larger stars limited to y 0..299, so large stars crowd the upper half of the box.
            for (int i = 0; i < 40; i++)
            {
                startPosition.Add(new Point(Game1.RandomNumber.Next(800), Game1.RandomNumber.Next(300)));
                starScale.Add(2);
            }

            // 10 more large stars in the band y 300..399. Together with the batch above, no
            // scale-2 star falls below y 399.
            for (int i = 0; i < 10; i++)
            {
                startPosition.Add(new Point(Game1.RandomNumber.Next(800), Game1.RandomNumber.Next(300, 400)));
                starScale.Add(2);
            }
        }

        public void OpenSky(int idIndex)
        {
        }

        /// <summary>
        /// Runs the close check on every call whether or not SkyView is set, so the caller decides
        /// when Update is invoked.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            // ElapsedGameTime is a TimeSpan; its total seconds are cast to float for the tweener.
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);

            Input.A_Button_Pressed();
            // && binds tighter than ||, so this reads as (controller and B_Menu) or (no controller
            // and (B or C)). With a controller connected, B or C presses alone do not close the
            // view.
            if (Input.UsingController && Input.B_Menu_Pressed() ||
            !Input.UsingController && (Input.B_Button_Pressed() || Input.C_Button_Pressed()))
            {
                // Both flags are reset together, so Draw skips the sky and the HUD is shown again.
                SkyView = false;
                Game1.Gui.HideHud = false;
            }
        }


        /// <summary>
        /// Does nothing unless SkyView is true. Each position is the screen centre minus 400 plus a
        /// box offset, so the box's top-left corner is (centre-400, centre-400); on a 1280x720
        /// screen that is (240, -40). Every draw passes layer depth 0, so depth gives no ordering
        /// among them.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            if (SkyView == true)
            {
                // Integer division, so with an odd screen width or height the centre rounds down.
                int screenCenterX = Game1.ScreenWidth / 2;
                // The backdrop below stretches a 1x64 tile-sheet strip by (800, 13), covering 800
                // by 832 pixels from the box corner. It therefore reaches 32 pixels past
                // centre+400 and covers the whole star area of y 0..599.
                int screenCenterY = Game1.ScreenHeight / 2;

                // black
                spriteBatch.Draw(Game1.masterTileset,
                    new Vector2(screenCenterX - 800 / 2, screenCenterY - 800 / 2),
                    new Rectangle(912, 656, 1, 64),
                     Color.White, 0f, new Vector2(0, 0),
                    new Vector2(800, 13),
                    SpriteEffects.None, 0);

                //white stars
                for (int i = 0; i < startPosition.Count; ++i)
                {
                    // Each star is the 1x1 source pixel drawn at that star's own scale, giving 100
                    // draw calls per frame for the random field.
                    spriteBatch.Draw(Game1.square,
                        new Vector2(screenCenterX - 800 / 2 + startPosition[i].X, screenCenterY - 800 / 2 + startPosition[i].Y),
                        new Rectangle(0, 0, 1, 1),
                         Color.White, 0f, new Vector2(0, 0), starScale[i],
                        SpriteEffects.None, 0);
                }


                // Offset of the first figure's anchor dot inside the box. posx and posy are
                // reassigned before each later figure, while scale and gap stay fixed for all
                // four.
                var posx = 130;
                var posy = 290;
                // Spacing between neighbouring dots and the length of a single line. It is used as
                // a pixel distance, never as a draw scale.
                var scale = 30;
                // Two spacings (2 x 30), used for outer dots. Lines that span three spacings are
                // sized scale * 3 = 90 pixels instead.
                var gap = 60;
                //  first star

                spriteBatch.Draw(Game1.square,
                        new Vector2(screenCenterX - 800 / 2 + posx, screenCenterY - 800 / 2 + posy),
                        new Rectangle(0, 0, 1, 1),
                         Color.White * .5f, 0f, new Vector2(0, 0), 3,
                        SpriteEffects.None, 0);
                // Each dot is the 1x1 pixel at scale 3 and half alpha, so it covers posx..posx+2.
                // With the draw above, the first figure's eight dots sit at offsets (0,0), (0,30),
                // (30,0), (30,30), (30,-30), (30,60), (60,-30) and (60,60).
                spriteBatch.Draw(Game1.square,
                     new Vector2(screenCenterX - 800 / 2 + posx, screenCenterY - 800 / 2 + posy + scale),
                     new Rectangle(0, 0, 1, 1),
                      Color.White * .5f, 0f, new Vector2(0, 0), 3,
                     SpriteEffects.None, 0);
                spriteBatch.Draw(Game1.square,
                    new Vector2(screenCenterX - 800 / 2 + posx + scale, screenCenterY - 800 / 2 + posy),
                    new Rectangle(0, 0, 1, 1),
                     Color.White * .5f, 0f, new Vector2(0, 0), 3,
                    SpriteEffects.None, 0);
                spriteBatch.Draw(Game1.square,
                    new Vector2(screenCenterX - 800 / 2 + posx + scale, screenCenterY - 800 / 2 + posy + scale),
                    new Rectangle(0, 0, 1, 1),
                     Color.White * .5f, 0f, new Vector2(0, 0), 3,
                    SpriteEffects.None, 0);
                // (30,-30) and (30,60) extend the x+30 column one spacing above and below the
                // square of four dots.
                spriteBatch.Draw(Game1.square,
                    new Vector2(screenCenterX - 800 / 2 + posx + scale, screenCenterY - 800 / 2 + posy - scale),
                    new Rectangle(0, 0, 1, 1),
                     Color.White * .5f, 0f, new Vector2(0, 0), 3,
                    SpriteEffects.None, 0);
                spriteBatch.Draw(Game1.square,
                    new Vector2(screenCenterX - 800 / 2 + posx + scale, screenCenterY - 800 / 2 + posy + gap),
                    new Rectangle(0, 0, 1, 1),
                     Color.White * .5f, 0f, new Vector2(0, 0), 3,
                    SpriteEffects.None, 0);
                // The far column at x+60 has only its two end dots, at y-30 and y+60.
                spriteBatch.Draw(Game1.square,
                    new Vector2(screenCenterX - 800 / 2 + posx + gap, screenCenterY - 800 / 2 + posy - scale),
                    new Rectangle(0, 0, 1, 1),
                     Color.White * .5f, 0f, new Vector2(0, 0), 3,
                    SpriteEffects.None, 0);
                spriteBatch.Draw(Game1.square,
                    new Vector2(screenCenterX - 800 / 2 + posx + gap, screenCenterY - 800 / 2 + posy + gap),
                    new Rectangle(0, 0, 1, 1),
                     Color.White * .5f, 0f, new Vector2(0, 0), 3,
                    SpriteEffects.None, 0);

                // Lines start one pixel in from a dot's corner, so a 1-pixel line runs through the
                // middle row or column of the 3x3 dot: a dot at x=130 covers 130..132 and the line
                // sits at 131. Line length comes from the source rectangle's size at scale 1, and
                // alpha 0.2 keeps lines fainter than dots. This line joins (0,0) to (0,30).
                spriteBatch.Draw(Game1.square,
                    new Vector2(screenCenterX - 800 / 2 + posx + 1, screenCenterY - 800 / 2 + posy + 1),
                    new Rectangle(0, 0, 1, scale),
                     Color.White * .2f, 0f, new Vector2(0, 0), 1,
                    SpriteEffects.None, 0);
                // Vertical line from (30,-30) down to (30,0).
                spriteBatch.Draw(Game1.square,
                    new Vector2(screenCenterX - 800 / 2 + posx + 1 + scale, screenCenterY - 800 / 2 + posy + 1 - scale),
                    new Rectangle(0, 0, 1, scale),
                     Color.White * .2f, 0f, new Vector2(0, 0), 1,
                    SpriteEffects.None, 0);

                // Vertical line from (30,30) down to (30,60).
                spriteBatch.Draw(Game1.square,
                    new Vector2(screenCenterX - 800 / 2 + posx + 1 + scale, screenCenterY - 800 / 2 + posy + 1 + scale),
                    new Rectangle(0, 0, 1, scale),
                     Color.White * .2f, 0f, new Vector2(0, 0), 1,
                    SpriteEffects.None, 0);

                // Height scale*3 = 90 starting at y-30, one line spanning the whole far column
                // from (60,-30) to (60,60).
                spriteBatch.Draw(Game1.square,
                    new Vector2(screenCenterX - 800 / 2 + posx + 1 + gap, screenCenterY - 800 / 2 + posy + 1 - scale),
                    new Rectangle(0, 0, 1, scale * 3),
                     Color.White * .2f, 0f, new Vector2(0, 0), 1,
                    SpriteEffects.None, 0);
                // Horizontal lines swap the source size to width scale, height 1. This one joins
                // (0,0) to (30,0).
                spriteBatch.Draw(Game1.square,
                    new Vector2(screenCenterX - 800 / 2 + posx + 1, screenCenterY - 800 / 2 + posy + 1),
                    new Rectangle(0, 0, scale, 1),
                     Color.White * .2f, 0f, new Vector2(0, 0), 1,
                    SpriteEffects.None, 0);
                // Joins (0,30) to (30,30).
                spriteBatch.Draw(Game1.square,
                    new Vector2(screenCenterX - 800 / 2 + posx + 1, screenCenterY - 800 / 2 + posy + 1 + scale),
                    new Rectangle(0, 0, scale, 1),
                     Color.White * .2f, 0f, new Vector2(0, 0), 1,
                    SpriteEffects.None, 0);

                // Joins (30,-30) to (60,-30).
                spriteBatch.Draw(Game1.square,
                    new Vector2(screenCenterX - 800 / 2 + posx + 1 + scale, screenCenterY - 800 / 2 + posy + 1 - scale),
                    new Rectangle(0, 0, scale, 1),
                     Color.White * .2f, 0f, new Vector2(0, 0), 1,
                    SpriteEffects.None, 0);
                // Joins (30,60) to (60,60), completing eight dots and eight lines for this figure.
                spriteBatch.Draw(Game1.square,
                    new Vector2(screenCenterX - 800 / 2 + posx + 1 + scale, screenCenterY - 800 / 2 + posy + 1 + gap),
                    new Rectangle(0, 0, scale, 1),
                     Color.White * .2f, 0f, new Vector2(0, 0), 1,
                    SpriteEffects.None, 0);
                // end first star


                //  second star
                posx = 300;
                // The second figure is anchored at (300, 200). Its dots sit at (0,0), (0,30),
                // (30,0), (30,30), (-30,-30), (-30,0), (60,-30) and (60,0).
                posy = 200;
                spriteBatch.Draw(Game1.square,
                    new Vector2(screenCenterX - 800 / 2 + posx, screenCenterY - 800 / 2 + posy),
                    new Rectangle(0, 0, 1, 1),
                     Color.White * .5f, 0f, new Vector2(0, 0), 3,
                    SpriteEffects.None, 0);
                spriteBatch.Draw(Game1.square,
                     new Vector2(screenCenterX - 800 / 2 + posx, screenCenterY - 800 / 2 + posy + scale),
                     new Rectangle(0, 0, 1, 1),
                      Color.White * .5f, 0f, new Vector2(0, 0), 3,
                     SpriteEffects.None, 0);
                spriteBatch.Draw(Game1.square,
                    new Vector2(screenCenterX - 800 / 2 + posx + scale, screenCenterY - 800 / 2 + posy),
                    new Rectangle(0, 0, 1, 1),
                     Color.White * .5f, 0f, new Vector2(0, 0), 3,
                    SpriteEffects.None, 0);
                spriteBatch.Draw(Game1.square,
                    new Vector2(screenCenterX - 800 / 2 + posx + scale, screenCenterY - 800 / 2 + posy + scale),
                    new Rectangle(0, 0, 1, 1),
                     Color.White * .5f, 0f, new Vector2(0, 0), 3,
                    SpriteEffects.None, 0);
                // Negative offsets extend this figure left of its anchor; with posx 300 this dot
                // lands at box x 270.
                spriteBatch.Draw(Game1.square,
                    new Vector2(screenCenterX - 800 / 2 + posx - scale, screenCenterY - 800 / 2 + posy - scale),
                    new Rectangle(0, 0, 1, 1),
                     Color.White * .5f, 0f, new Vector2(0, 0), 3,
                    SpriteEffects.None, 0);
                spriteBatch.Draw(Game1.square,
                    new Vector2(screenCenterX - 800 / 2 + posx - scale, screenCenterY - 800 / 2 + posy),
                    new Rectangle(0, 0, 1, 1),
                     Color.White * .5f, 0f, new Vector2(0, 0), 3,
                    SpriteEffects.None, 0);
                spriteBatch.Draw(Game1.square,
                    new Vector2(screenCenterX - 800 / 2 + posx + gap, screenCenterY - 800 / 2 + posy - scale),
                    new Rectangle(0, 0, 1, 1),
                     Color.White * .5f, 0f, new Vector2(0, 0), 3,
                    SpriteEffects.None, 0);
                spriteBatch.Draw(Game1.square,
                    new Vector2(screenCenterX - 800 / 2 + posx + gap, screenCenterY - 800 / 2 + posy),
                    new Rectangle(0, 0, 1, 1),
                     Color.White * .5f, 0f, new Vector2(0, 0), 3,
                    SpriteEffects.None, 0);

                // A 90-pixel line from (-30,-30) across to (60,-30), joining both top corner dots.
                spriteBatch.Draw(Game1.square,
                    new Vector2(screenCenterX - 800 / 2 + posx + 1 - scale, screenCenterY - 800 / 2 + posy + 1 - scale),
                    new Rectangle(0, 0, scale * 3, 1),
                     Color.White * .2f, 0f, new Vector2(0, 0), 1,
                    SpriteEffects.None, 0);
                // Joins (-30,0) to (0,0).
                spriteBatch.Draw(Game1.square,
                    new Vector2(screenCenterX - 800 / 2 + posx + 1 - scale, screenCenterY - 800 / 2 + posy + 1),
                    new Rectangle(0, 0, scale, 1),
                     Color.White * .2f, 0f, new Vector2(0, 0), 1,
                    SpriteEffects.None, 0);
                // Joins (30,0) to (60,0).
                spriteBatch.Draw(Game1.square,
                    new Vector2(screenCenterX - 800 / 2 + posx + 1 + scale, screenCenterY - 800 / 2 + posy + 1),
                    new Rectangle(0, 0, scale, 1),
                     Color.White * .2f, 0f, new Vector2(0, 0), 1,
                    SpriteEffects.None, 0);
                // Joins (0,30) to (30,30).
                spriteBatch.Draw(Game1.square,
                    new Vector2(screenCenterX - 800 / 2 + posx + 1, screenCenterY - 800 / 2 + posy + 1 + scale),
                    new Rectangle(0, 0, scale, 1),
                     Color.White * .2f, 0f, new Vector2(0, 0), 1,
                    SpriteEffects.None, 0);
                // Vertical line from (0,0) to (0,30).
                spriteBatch.Draw(Game1.square,
                    new Vector2(screenCenterX - 800 / 2 + posx + 1, screenCenterY - 800 / 2 + posy + 1),
                    new Rectangle(0, 0, 1, scale),
                     Color.White * .2f, 0f, new Vector2(0, 0), 1,
                    SpriteEffects.None, 0);
                // Vertical line from (30,0) to (30,30).
                spriteBatch.Draw(Game1.square,
                    new Vector2(screenCenterX - 800 / 2 + posx + 1 + scale, screenCenterY - 800 / 2 + posy + 1),
                    new Rectangle(0, 0, 1, scale),
                     Color.White * .2f, 0f, new Vector2(0, 0), 1,
                    SpriteEffects.None, 0);
                // Vertical line from (-30,-30) to (-30,0).
                spriteBatch.Draw(Game1.square,
                    new Vector2(screenCenterX - 800 / 2 + posx + 1 - scale, screenCenterY - 800 / 2 + posy + 1 - scale),
                    new Rectangle(0, 0, 1, scale),
                     Color.White * .2f, 0f, new Vector2(0, 0), 1,
                    SpriteEffects.None, 0);
                // Vertical line from (60,-30) to (60,0), giving this figure eight dots and eight
                // lines, like the first.
                spriteBatch.Draw(Game1.square,
                    new Vector2(screenCenterX - 800 / 2 + posx + 1 + gap, screenCenterY - 800 / 2 + posy + 1 - scale),
                    new Rectangle(0, 0, 1, scale),
                     Color.White * .2f, 0f, new Vector2(0, 0), 1,
                    SpriteEffects.None, 0);

                // end second star

                // third star
                posx = 530;
                // The third figure is anchored at (530, 230). Its dots sit at (0,0), (0,30),
                // (30,0), (30,30), (-30,-30), (0,-30), (-30,60) and (0,60).
                posy = 230;
                spriteBatch.Draw(Game1.square,
                    new Vector2(screenCenterX - 800 / 2 + posx, screenCenterY - 800 / 2 + posy),
                    new Rectangle(0, 0, 1, 1),
                     Color.White * .5f, 0f, new Vector2(0, 0), 3,
                    SpriteEffects.None, 0);
                spriteBatch.Draw(Game1.square,
                     new Vector2(screenCenterX - 800 / 2 + posx, screenCenterY - 800 / 2 + posy + scale),
                     new Rectangle(0, 0, 1, 1),
                      Color.White * .5f, 0f, new Vector2(0, 0), 3,
                     SpriteEffects.None, 0);
                spriteBatch.Draw(Game1.square,
                    new Vector2(screenCenterX - 800 / 2 + posx + scale, screenCenterY - 800 / 2 + posy),
                    new Rectangle(0, 0, 1, 1),
                     Color.White * .5f, 0f, new Vector2(0, 0), 3,
                    SpriteEffects.None, 0);
                spriteBatch.Draw(Game1.square,
                    new Vector2(screenCenterX - 800 / 2 + posx + scale, screenCenterY - 800 / 2 + posy + scale),
                    new Rectangle(0, 0, 1, 1),
                     Color.White * .5f, 0f, new Vector2(0, 0), 3,
                    SpriteEffects.None, 0);
                spriteBatch.Draw(Game1.square,
                    new Vector2(screenCenterX - 800 / 2 + posx - scale, screenCenterY - 800 / 2 + posy - scale),
                    new Rectangle(0, 0, 1, 1),
                     Color.White * .5f, 0f, new Vector2(0, 0), 3,
                    SpriteEffects.None, 0);
                spriteBatch.Draw(Game1.square,
                    new Vector2(screenCenterX - 800 / 2 + posx, screenCenterY - 800 / 2 + posy - scale),
                    new Rectangle(0, 0, 1, 1),
                     Color.White * .5f, 0f, new Vector2(0, 0), 3,
                    SpriteEffects.None, 0);
                spriteBatch.Draw(Game1.square,
                    new Vector2(screenCenterX - 800 / 2 + posx - scale, screenCenterY - 800 / 2 + posy + gap),
                    new Rectangle(0, 0, 1, 1),
                     Color.White * .5f, 0f, new Vector2(0, 0), 3,
                    SpriteEffects.None, 0);
                spriteBatch.Draw(Game1.square,
                    new Vector2(screenCenterX - 800 / 2 + posx, screenCenterY - 800 / 2 + posy + gap),
                    new Rectangle(0, 0, 1, 1),
                     Color.White * .5f, 0f, new Vector2(0, 0), 3,
                    SpriteEffects.None, 0);

                // Joins (0,0) to (30,0).
                spriteBatch.Draw(Game1.square,
                    new Vector2(screenCenterX - 800 / 2 + posx + 1, screenCenterY - 800 / 2 + posy + 1),
                    new Rectangle(0, 0, scale, 1),
                     Color.White * .2f, 0f, new Vector2(0, 0), 1,
                    SpriteEffects.None, 0);
                // Joins (0,30) to (30,30).
                spriteBatch.Draw(Game1.square,
                    new Vector2(screenCenterX - 800 / 2 + posx + 1, screenCenterY - 800 / 2 + posy + 1 + scale),
                    new Rectangle(0, 0, scale, 1),
                     Color.White * .2f, 0f, new Vector2(0, 0), 1,
                    SpriteEffects.None, 0);
                // Joins (-30,-30) to (0,-30).
                spriteBatch.Draw(Game1.square,
                    new Vector2(screenCenterX - 800 / 2 + posx + 1 - scale, screenCenterY - 800 / 2 + posy + 1 - scale),
                    new Rectangle(0, 0, scale, 1),
                     Color.White * .2f, 0f, new Vector2(0, 0), 1,
                    SpriteEffects.None, 0);
                // Joins (-30,60) to (0,60).
                spriteBatch.Draw(Game1.square,
                    new Vector2(screenCenterX - 800 / 2 + posx + 1 - scale, screenCenterY - 800 / 2 + posy + 1 + gap),
                    new Rectangle(0, 0, scale, 1),
                     Color.White * .2f, 0f, new Vector2(0, 0), 1,
                    SpriteEffects.None, 0);
                // Vertical line from (0,30) to (0,60).
                spriteBatch.Draw(Game1.square,
                    new Vector2(screenCenterX - 800 / 2 + posx + 1, screenCenterY - 800 / 2 + posy + 1 + scale),
                    new Rectangle(0, 0, 1, scale),
                     Color.White * .2f, 0f, new Vector2(0, 0), 1,
                    SpriteEffects.None, 0);
                // Vertical line from (0,-30) to (0,0).
                spriteBatch.Draw(Game1.square,
                    new Vector2(screenCenterX - 800 / 2 + posx + 1, screenCenterY - 800 / 2 + posy + 1 - scale),
                    new Rectangle(0, 0, 1, scale),
                     Color.White * .2f, 0f, new Vector2(0, 0), 1,
                    SpriteEffects.None, 0);
                // Vertical line from (30,0) to (30,30).
                spriteBatch.Draw(Game1.square,
                    new Vector2(screenCenterX - 800 / 2 + posx + 1 + scale, screenCenterY - 800 / 2 + posy + 1),
                    new Rectangle(0, 0, 1, scale),
                     Color.White * .2f, 0f, new Vector2(0, 0), 1,
                    SpriteEffects.None, 0);
                // Height 90 from y-30: the whole left column, from (-30,-30) to (-30,60).
                spriteBatch.Draw(Game1.square,
                    new Vector2(screenCenterX - 800 / 2 + posx + 1 - scale, screenCenterY - 800 / 2 + posy + 1 - scale),
                    new Rectangle(0, 0, 1, scale * 3),
                     Color.White * .2f, 0f, new Vector2(0, 0), 1,
                    SpriteEffects.None, 0);


                // fourth star 
                posx = 630;
                // The fourth figure is anchored at (630, 330), with dots at (0,0), (0,30), (30,0),
                // (30,30), (-30,30), (-30,60), (60,30) and (60,60). Its rightmost dots reach box x
                // 690, or 692 counting the dot's width, inside the 800 width.
                posy = 330;
                spriteBatch.Draw(Game1.square,
                    new Vector2(screenCenterX - 800 / 2 + posx, screenCenterY - 800 / 2 + posy),
                    new Rectangle(0, 0, 1, 1),
                     Color.White * .5f, 0f, new Vector2(0, 0), 3,
                    SpriteEffects.None, 0);
                spriteBatch.Draw(Game1.square,
                     new Vector2(screenCenterX - 800 / 2 + posx, screenCenterY - 800 / 2 + posy + scale),
                     new Rectangle(0, 0, 1, 1),
                      Color.White * .5f, 0f, new Vector2(0, 0), 3,
                     SpriteEffects.None, 0);
                spriteBatch.Draw(Game1.square,
                    new Vector2(screenCenterX - 800 / 2 + posx + scale, screenCenterY - 800 / 2 + posy),
                    new Rectangle(0, 0, 1, 1),
                     Color.White * .5f, 0f, new Vector2(0, 0), 3,
                    SpriteEffects.None, 0);
                spriteBatch.Draw(Game1.square,
                    new Vector2(screenCenterX - 800 / 2 + posx + scale, screenCenterY - 800 / 2 + posy + scale),
                    new Rectangle(0, 0, 1, 1),
                     Color.White * .5f, 0f, new Vector2(0, 0), 3,
                    SpriteEffects.None, 0);
                spriteBatch.Draw(Game1.square,
                    new Vector2(screenCenterX - 800 / 2 + posx - scale, screenCenterY - 800 / 2 + posy + scale),
                    new Rectangle(0, 0, 1, 1),
                     Color.White * .5f, 0f, new Vector2(0, 0), 3,
                    SpriteEffects.None, 0);
                spriteBatch.Draw(Game1.square,
                    new Vector2(screenCenterX - 800 / 2 + posx - scale, screenCenterY - 800 / 2 + posy + gap),
                    new Rectangle(0, 0, 1, 1),
                     Color.White * .5f, 0f, new Vector2(0, 0), 3,
                    SpriteEffects.None, 0);
                spriteBatch.Draw(Game1.square,
                    new Vector2(screenCenterX - 800 / 2 + posx + gap, screenCenterY - 800 / 2 + posy + scale),
                    new Rectangle(0, 0, 1, 1),
                     Color.White * .5f, 0f, new Vector2(0, 0), 3,
                    SpriteEffects.None, 0);
                spriteBatch.Draw(Game1.square,
                    new Vector2(screenCenterX - 800 / 2 + posx + gap, screenCenterY - 800 / 2 + posy + gap),
                    new Rectangle(0, 0, 1, 1),
                     Color.White * .5f, 0f, new Vector2(0, 0), 3,
                    SpriteEffects.None, 0);

                // Joins (0,0) to (30,0).
                spriteBatch.Draw(Game1.square,
                    new Vector2(screenCenterX - 800 / 2 + posx + 1, screenCenterY - 800 / 2 + posy + 1),
                    new Rectangle(0, 0, scale, 1),
                     Color.White * .2f, 0f, new Vector2(0, 0), 1,
                    SpriteEffects.None, 0);
                // Joins (-30,30) to (0,30).
                spriteBatch.Draw(Game1.square,
                    new Vector2(screenCenterX - 800 / 2 + posx + 1 - scale, screenCenterY - 800 / 2 + posy + 1 + scale),
                    new Rectangle(0, 0, scale, 1),
                     Color.White * .2f, 0f, new Vector2(0, 0), 1,
                    SpriteEffects.None, 0);
                // Joins (30,30) to (60,30).
                spriteBatch.Draw(Game1.square,
                    new Vector2(screenCenterX - 800 / 2 + posx + 1 + scale, screenCenterY - 800 / 2 + posy + 1 + scale),
                    new Rectangle(0, 0, scale, 1),
                     Color.White * .2f, 0f, new Vector2(0, 0), 1,
                    SpriteEffects.None, 0);
                // Width 90 along the bottom, from (-30,60) to (60,60).
                spriteBatch.Draw(Game1.square,
                    new Vector2(screenCenterX - 800 / 2 + posx + 1 - scale, screenCenterY - 800 / 2 + posy + 1 + gap),
                    new Rectangle(0, 0, scale * 3, 1),
                     Color.White * .2f, 0f, new Vector2(0, 0), 1,
                    SpriteEffects.None, 0);
                // Vertical line from (0,0) to (0,30).
                spriteBatch.Draw(Game1.square,
                    new Vector2(screenCenterX - 800 / 2 + posx + 1, screenCenterY - 800 / 2 + posy + 1),
                    new Rectangle(0, 0, 1, scale),
                     Color.White * .2f, 0f, new Vector2(0, 0), 1,
                    SpriteEffects.None, 0);
                // Vertical line from (30,0) to (30,30).
                spriteBatch.Draw(Game1.square,
                    new Vector2(screenCenterX - 800 / 2 + posx + 1 + scale, screenCenterY - 800 / 2 + posy + 1),
                    new Rectangle(0, 0, 1, scale),
                     Color.White * .2f, 0f, new Vector2(0, 0), 1,
                    SpriteEffects.None, 0);
                // Vertical line from (-30,30) to (-30,60).
                spriteBatch.Draw(Game1.square,
                    new Vector2(screenCenterX - 800 / 2 + posx + 1 - scale, screenCenterY - 800 / 2 + posy + 1 + scale),
                    new Rectangle(0, 0, 1, scale),
                     Color.White * .2f, 0f, new Vector2(0, 0), 1,
                    SpriteEffects.None, 0);
                // Vertical line from (60,30) to (60,60).
                spriteBatch.Draw(Game1.square,
                    new Vector2(screenCenterX - 800 / 2 + posx + 1 + gap, screenCenterY - 800 / 2 + posy + 1 + scale),
                    new Rectangle(0, 0, 1, scale),
                     Color.White * .2f, 0f, new Vector2(0, 0), 1,
                    SpriteEffects.None, 0);


                // The same 176x112 tile-sheet region is drawn four times at scale 4, each 704x448
                // on screen, and last so it lies over the sky. Origin (176,112) is the region's
                // bottom-right corner, so this unflipped copy ends at the screen centre, covering
                // centre-704..centre across and centre-448..centre down.
                spriteBatch.Draw(Game1.masterTileset,
                    new Vector2(screenCenterX,
                    screenCenterY),
                    new Rectangle(368, 912, 176, 112),
                     Color.White, 0f, new Vector2(176, 112),
                    4,
                    SpriteEffects.None, 0);


                // Shifted right by exactly one scaled width (176*4 = 704) from the first copy and
                // mirrored horizontally.
                spriteBatch.Draw(Game1.masterTileset,
                 new Vector2(screenCenterX + 704,
                 screenCenterY),
                 new Rectangle(368, 912, 176, 112),
                  Color.White, 0f, new Vector2(176, 112),
                 4,
                 SpriteEffects.FlipHorizontally, 0);

                // Shifted down by one scaled height (112*4 = 448) from the first copy and mirrored
                // vertically.
                spriteBatch.Draw(Game1.masterTileset,
               new Vector2(screenCenterX,
               screenCenterY + 448),
               new Rectangle(368, 912, 176, 112),
                Color.White, 0f, new Vector2(176, 112),
               4,
               SpriteEffects.FlipVertically, 0);


                // Shifted by both amounts and mirrored both ways, completing a 2x2 arrangement of
                // the four copies.
                spriteBatch.Draw(Game1.masterTileset,
              new Vector2(screenCenterX + 704,
              screenCenterY + 448),
              new Rectangle(368, 912, 176, 112),
               Color.White, 0f, new Vector2(176, 112),
              4,
              SpriteEffects.FlipHorizontally | SpriteEffects.FlipVertically, 0);
            }
        }
    }
}
