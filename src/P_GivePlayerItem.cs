/*
 * An item icon that rises, travels to the player's destination and then delivers the item. Each
 * stage is chained through tween callbacks: a 0.3 s fade-in and rise, a 0.6 s horizontal flight at
 * height 100 after a 0.5 s wait, then a drop and fade. The final callback ends the particle and
 * calls GiveItem. Update only advances the tweener, so the item is granted only if updates keep
 * running until the chain finishes.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using GlideUtils;

namespace BlossomTales2
{
    public class P_GivePlayerItem : Particle
    {
        public P_GivePlayerItem(Vector3 position, int frame, Vector3 destination)
        {
            Position = position;
            Position.Y = 0;
            Zdepth = Game1.RandomFloat(500, 1000, 100);
            Alpha = 0;
            Scale = 0;
            Frame = frame;

            Game1.playSoundCue("pickUp");
            Game1.player.bounce(4.2f, 0.2f, 1);

            // The rise to height 100 runs in parallel with the fade-in; the flight stage keeps
            // this height.
            GlideVector3.TweenVector3(tweener, this, "Position", new Vector3(Position.X, 100, Position.Z), 0.5f).Ease(Ease.BackOut);
            tweener.Tween(this, new { Alpha = 1, Scale = 4 }, 0.3f).OnComplete(delegate()
            {
                GlideVector3.TweenVector3(tweener, this, "Position", new Vector3(destination.X, 100, destination.Z), 0.6f, 0.5f).OnComplete(delegate()
                {
                    // Position.X and Z are read when this callback runs. At that point they
                    // already hold the destination's X and Z, so this tween changes only the
                    // height.
                    GlideVector3.TweenVector3(tweener, this, "Position", new Vector3(Position.X, destination.Y, Position.Z), 0.5f, 0.5f).Ease(Ease.BackOut);
                    // The fade starts at about 1.4 s, waits 0.5 s and lasts 0.5 s, so the item is
                    // given at about 2.4 s.
                    tweener.Tween(this, new { Alpha = 0, Scale = 0 }, 0.5f, 0.5f).OnComplete(delegate()
                    {
                        Alive = false;
                        // Frame is used both as the tileset column in Draw and as the item id cast
                        // to ItemList.
                        Game1.player.GiveItem((EquipableItem.ItemList)Frame, false);
                    }).Ease(Ease.BackIn);

                }).Ease(Ease.BackOut);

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
