/*
 * Keeps two full-screen tinted overlays and animates their opacity and color through a shared
 * Tweener. The CS overlay is drawn centered on the screen at layer depth 1, and the LO overlay is
 * centered on the camera at layer depth 0. Update must run each frame: it copies the float
 * channels myColorR/G/B into CS_Color and then advances every tween by the elapsed seconds.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace BlossomTales2
{
    public class FadeController
    {

        public FadeController()
        {

        }

        public void Clear()
        {
            // Finishing pending tweens first means any values they write while completing are then
            // overwritten by the defaults below.
            tweener.CancelAndComplete();
            this.CS_FadeAlpha = 0;
            this.CS_FadeSpeed = .5f;
            this.CS_Color = Color.Black;

            this.LO_FadeAlpha = 0;
            this.LO_FadeSpeed = .5f;
            this.LO_Color = Color.Black;
        }

        public void draw(SpriteBatch spriteBatch)
        {
            // Rebuilding the color from RGB forces alpha to 255, and the multiply scales all four
            // components, so black at 0.5 gives roughly (0,0,0,128).
            Color temp = new Color((int)(CS_Color.R), (int)(CS_Color.G), (int)(CS_Color.B)) * CS_FadeAlpha;
            // With the origin at half the screen and the position at the screen center, the
            // rectangle covers exactly 0..ScreenWidth by 0..ScreenHeight.
            spriteBatch.Draw(Game1.square,
                new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2),
                new Rectangle(0, 0, Game1.ScreenWidth, Game1.ScreenHeight),
                temp,
                0,
                new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2),
                1f,
                SpriteEffects.None,
                1);
        }

        public void Update(GameTime gameTime)
        {
            // CS_Color is overwritten from the tweened float channels every frame, so
            // changeColorTo only takes effect through these fields.
            this.CS_Color.R = (byte)myColorR;
            this.CS_Color.G = (byte)myColorG;
            this.CS_Color.B = (byte)myColorB;
            // Tweens progress in seconds, so fadeTime and delays are seconds of game time.
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
        }

        public Tweener tweener = new Tweener();

        public float CS_FadeAlpha, LO_FadeAlpha;


        public float CS_FadeSpeed = .5f;
        public Color CS_Color = Color.Black;


        public float LO_FadeSpeed = .5f;
        public Color LO_Color = Color.Black;


        /// <summary>
        /// delayin waits before the fade starts. With reverse, sustain holds endOpacity that long
        /// before the one fade back.
        /// </summary>
        public void flashScreen(Color myColor, Action onComplete, float startOpacity = 0.0f, float endOpacity = 1f, float fadeTime = 0.5f, bool reverse = false, int repeatTimes = 1, float delayin = 0f, float sustain = 0f)
        {
            this.CS_FadeAlpha = startOpacity;
            // The incoming alpha is dropped; opacity comes only from CS_FadeAlpha.
            CS_Color = new Color((int)(myColor.R), (int)(myColor.G), (int)(myColor.B));
            // Syncing the float channels stops the next Update from reverting CS_Color to an
            // earlier color.
            myColorR = CS_Color.R;
            myColorG = CS_Color.G;
            myColorB =CS_Color.B;
            // This branch chains a second tween back to startOpacity, delayed by sustain, and
            // ignores repeatTimes.
            if (reverse && sustain > 0)
                tweener.Tween(this, new { CS_FadeAlpha = endOpacity }, fadeTime, delayin).OnComplete(() => tweener.Tween(this, new { CS_FadeAlpha = startOpacity }, fadeTime, sustain).OnComplete(onComplete));
            else if (reverse)
            {
                tweener.Tween(this, new { CS_FadeAlpha = endOpacity }, fadeTime, delayin).Repeat(repeatTimes).Reflect().OnComplete(onComplete);
            }
            else
                tweener.Tween(this, new { CS_FadeAlpha = endOpacity }, fadeTime, delayin).OnComplete(onComplete);
        }

        public float myColorR,myColorG,myColorB;

        /// <summary>
        /// The delay is passed to the tweener as seconds, like fadeTime's delay in flashScreen.
        /// </summary>
        public void changeColorTo(int myR = 0, int myG = 0, int myB = 0, float time = 0.5f, int delay = 0)
        {
            
            tweener.Tween(this, new { myColorR = myR, myColorG = myG, myColorB = myB }, time, delay);
        }

        public void flashScreen_Lights(Color myColor, Action onComplete, float startOpacity = 0.0f, float endOpacity = 1f, float fadeTime = 0.5f, bool reverse = false, int repeatTimes = 1, float delayin = 0f, float sustain = 0f)
        {
            this.LO_FadeAlpha = startOpacity;
            // Unlike flashScreen, no float channels are synced, because Update never rewrites
            // LO_Color.
            LO_Color = new Color((int)(myColor.R), (int)(myColor.G), (int)(myColor.B));
            if (reverse && sustain > 0)
                tweener.Tween(this, new { LO_FadeAlpha = endOpacity }, fadeTime, delayin).OnComplete(() => tweener.Tween(this, new { LO_FadeAlpha = startOpacity }, fadeTime, sustain).OnComplete(onComplete));
            else if (reverse)
            {
                tweener.Tween(this, new { LO_FadeAlpha = endOpacity }, fadeTime, delayin).Repeat(repeatTimes).Reflect().OnComplete(onComplete);
            }
            else
                tweener.Tween(this, new { LO_FadeAlpha = endOpacity }, fadeTime, delayin).OnComplete(onComplete);
        }

        internal void Draw_Lights(SpriteBatch spriteBatch)
        {
            Color tempL = new Color((int)(LO_Color.R), (int)(LO_Color.G), (int)(LO_Color.B)) * LO_FadeAlpha;
            // The camera center is truncated to whole pixels before use as the position, so this
            // overlay follows the camera rather than the screen.
            spriteBatch.Draw(Game1.square,
                new Vector2((int)Game1.Camera.Center.X, (int)Game1.Camera.Center.Y),
                new Rectangle(0, 0, Game1.ScreenWidth, Game1.ScreenHeight),
                tempL,
                0,
                new Vector2(Game1.ScreenWidth / 2, Game1.ScreenHeight / 2),
                1f,
                SpriteEffects.None,
                0);
        }
    }
}
