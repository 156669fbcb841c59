/*
 * A variant of P_RemoveItem that also spawns a light orb at height 84 and holds the item a little
 * longer: the constructor starts the sound, the lift tween and the player bounce, then chains a
 * grow tween and a fade tween that ends the particle.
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
    public class P_RemoveItem_2 : Particle
    {
        public P_RemoveItem_2 (Vector3 position, int frame)
        {
            Position = position;
            // Height is reset to 0 so the lift tween always starts from the ground.
            Position.Y = 0;
            Zdepth = Game1.RandomFloat (500, 1000, 100);

            Alpha = 0f;
            Scale = 0f;
            Frame = frame;

            //Make a ParticleEffect Here
            Game1.makeLightOrb (new Vector3 (Position.X,84, Position.Z), 4, 0.5f, 0.2f, 4);

            Game1.playSoundCue ("pickUp");

            //Position test
            GlideVector3.TweenVector3 (tweener, this, "Position", new Vector3 (Position.X, 100f, Position.Z), 0.5f, 0f).Ease (Ease.BackOut);
            Game1.player.bounce (4.2f, 0.2f, 1);

            tweener.Tween (this, new { Alpha = 1, Scale = 4 }, 0.25f, 0f).OnComplete (() => {
                // The 1 s delay here, against 0.75 s in P_RemoveItem, makes the lifetime about
                // 0.25 + 1 + 0.5 = 1.75 s.
                tweener.Tween (this, new { Alpha = 0, Scale = 0 }, 0.5f, 1f).OnComplete (() => {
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
            spriteBatch.Draw (Game1.masterTileset, new Vector2 ((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle (Frame * 32, 592, 32, 32), Colour * Alpha, 0, new Vector2 (16, 16), Scale, SpriteEffects.None, (int)Position.Z + Zdepth + 100);
        }

    }
}
