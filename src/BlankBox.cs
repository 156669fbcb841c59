/*
 * An invisible square hit area that can hurt the player only during brief windows opened by
 * turnOn. While a window is open and the box overlaps the player, a player whose animation name
 * contains Shield runs the finish callback and sets wasHit. Any other overlap deals damage until
 * wasHit is set.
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
    public class BlankBox : Projectile
    {
        System.Action onComplete;
        public bool damageOn = false;
        public bool wasHit = false;
        public BlankBox(Vector3 position, int mySize, System.Action finishAction)
        {
            Size = new Point(mySize, mySize);
            Position = position;
            onComplete = finishAction;
        }
        public void turnOn()
        {
            //Make the box damage the player briefly
            damageOn = true;
            // The window closes only when tweener.Update in Update advances this 0.2 second timer.
            tweener.Timer(0.2f).OnComplete(delegate { damageOn = false; });
        }
        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
            if (damageOn)
            {
                Rectangle mRect = GetRectangle();
                Rectangle pRect = Game1.player.GetRectangle();
                if (mRect.Intersects(pRect))
                {
                    // The callback runs on every overlapping frame in the shield state; wasHit
                    // only gates the damage branch.
                    if (Game1.player.CurrentAnimation.ToString().Contains("Shield")) 
                    {
                        //Player is holding a block, don't damage them
                        onComplete.Invoke();
                        wasHit = true;
                    }
                    else if(!wasHit)
                    {
                        Game1.player.DamageMe(Position, 0, 10);
                    }
                }
            }
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
        }
    }
}
