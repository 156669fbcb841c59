/*
 * An item that pops up from the ground and vanishes: the constructor plays a pickup sound, bounces
 * the player and chains Glide tweens that lift and grow it, then shrink and fade it before marking
 * it dead; Update only advances the tweens.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using GlideUtils;

namespace BlossomTales2
{
    public class P_RemoveItem : Particle
    {
        public P_RemoveItem (Vector3 position, int frame)
        {
            Position = position;
            Position.Y = 0;
            Zdepth = Game1.RandomFloat (500, 1000, 100);

            Alpha = 0f;
            Scale = 0f;
            Frame = frame;

            Game1.playSoundCue ("pickUp");
            Game1.player.bounce (4.2f,0.2f, 1);

            //Position test
            GlideVector3.TweenVector3 (tweener, this, "Position", new Vector3 (Position.X, 100f, Position.Z), 0.5f, 0f).Ease (Ease.BackOut);

            // Growing takes 0.25 s, then the fade waits 0.75 s and runs 0.5 s, so the item ends
            // about 1.5 s after creation.
            tweener.Tween (this, new { Alpha = 1, Scale = 4 }, 0.25f, 0f).OnComplete (() => {
                tweener.Tween (this, new { Alpha = 0, Scale = 0 }, 0.5f, 0.75f).OnComplete (() => {
                    Alive = false;
                }).Ease (Ease.BackIn);
            }).Ease (Ease.BackOut);
        }

        public override void Update (GameTime gameTime)
        {
            tweener.Update ((float)gameTime.ElapsedGameTime.TotalSeconds);
        }

        public override void Draw (SpriteBatch spriteBatch)
        {
            // This uses the same 32-pixel item row as P_GetItem and is drawn 100 depth units above
            // its Zdepth.
            spriteBatch.Draw (Game1.masterTileset, new Vector2 ((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle (Frame * 32, 592, 32, 32), Colour * Alpha, 0, new Vector2 (16, 16), Scale, SpriteEffects.None, (int)Position.Z + Zdepth + 100);
        }

    }
}
