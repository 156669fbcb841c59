/*
 * An item icon that pops up from the ground, flies to a destination and vanishes, driven entirely
 * by tweens set up in the constructor. The constructor also plays a pickup sound and bounces the
 * player. Update only advances the tweener, and the last tween's callback ends the particle.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using GlideUtils;

namespace BlossomTales2
{
    public class P_GiveNPCItem : Particle
    {
        public P_GiveNPCItem(Vector3 position, int frame, Vector3 destination)
        {
            Position = position;
            Position.Y = 0;
            // Draw adds this random Zdepth plus 64 to Z to get the layer depth.
            Zdepth = Game1.RandomFloat(500, 1000, 100);
            Alpha = 0;
            Scale = 0;
            Frame = frame;

            Game1.playSoundCue("pickUp");
            Game1.player.bounce(4.2f, 0.2f, 1);

            // The 0.5 s rise to height 100 runs at the same time as the 0.3 s fade-in and growth
            // to scale 4.
            GlideVector3.TweenVector3(tweener, this, "Position", new Vector3(Position.X, 100, Position.Z), 0.5f).Ease(Ease.BackOut);
            tweener.Tween(this, new { Alpha = 1, Scale = 4 }, 0.3f).OnComplete(delegate()
            {
                // This stage starts when the fade-in ends at 0.3 s. The move and the fade-out each
                // wait 0.5 s and then take 0.5 s, so the particle dies at about 1.3 s.
                GlideVector3.TweenVector3(tweener, this, "Position", new Vector3(destination.X, destination.Y, destination.Z), 0.5f, 0.5f).Ease(Ease.BackOut);
                tweener.Tween(this, new { Alpha = 0, Scale = 0 }, 0.5f, 0.5f).OnComplete(delegate()
                {
                    Alive = false;
                }).Ease(Ease.BackIn);

            }).Ease(Ease.BackOut);
        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y),
                new Rectangle(Frame * 32, 592, 32, 32), Colour * Alpha, 0f, new Vector2(16f, 16f),
                Scale, SpriteEffects.None, (int)Position.Z + Zdepth + 64);
        }
    }
}
