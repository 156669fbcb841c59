/*
 * Shows a picked-up item over the player and then sends it away. The constructor starts it
 * invisible, spawns light and burst effects, and chains Glide tweens: rise and grow, then after a
 * pause sink and shrink, then a sound, a player bounce and removal. Update advances those tweens
 * and keeps the item on the player's X and Z, and Draw chooses the 32-pixel or 20-pixel sheet by
 * Row.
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
    public class P_GetItem : Particle
    {
        public P_GetItem (Vector3 position, int frame, int row = 0)
        {
            Position = position;
            Zdepth = Game1.RandomFloat (500, 1000, 100);
            Row = row;

            Alpha = 0f;
            Scale = 0f;
            Frame = frame;

            // The first position tween lifts this starting height of 55 to 100; screen y is Z
            // minus Y, so the item rises on screen.
            Position.Y = 55f;

            //Position test
            GlideVector3.TweenVector3 (tweener, this, "Position", new Vector3 (Position.X, 100f, Position.Z), 0.75f, 0f).Ease (Ease.BackOut);
            Game1.makeLightOrb (Position + new Vector3(0,-12,0), 10, 0.5f, 0, 4);
            Game1.makeRadialLight(Position+new Vector3(0,0,-24), Color.White, 10, 1f, 0, 0.1f);
            Game1.makeParticleExplosion_PerfectCircle (Position + new Vector3 (0, 0, -55), Color.White, 5, 4, 0.5f);
            // Both first-stage tweens run 0.75 s, and the second-stage tweens wait 1 s, so the
            // item holds at full size before leaving and is removed about 0.75 + 1 + 0.6 = 2.35 s
            // after creation.
            tweener.Tween (this, new { Alpha = 1, Scale = 4 }, 0.75f, 0f).OnComplete (() => { //shows the item above your head
                GlideVector3.TweenVector3 (tweener, this, "Position", new Vector3 (0, 44, 0), 0.5f, 1f).Ease (Ease.BackIn); //makes the item move into the direction of the player
                tweener.Tween (this, new { Alpha = 0, Scale = 0 }, 0.75f * 0.8f, 1f).OnComplete (() => {
                    Game1.playSoundCue ("blank017");
                    Game1.player.bounce (4.2f,0.1f, 1); //the player will bounce up
                    killThis (); //removes this particle
                }).Ease (Ease.BackIn);
            }).Ease (Ease.BackOut);
        }

        public override void Update (GameTime gameTime)
        {
            tweener.Update ((float)gameTime.ElapsedGameTime.TotalSeconds);

            //positioning test
            Position.X = Game1.player.Position.X;
            Position.Z = Game1.player.Position.Z;
        }

        private void killThis()
        {
            Alive = false;
        }

        public override void Draw (SpriteBatch spriteBatch)
        {
            //Row == 0 - is OverworldItems, will be 1 (atk up)
            //Row == 1 - is Overworld Hearts

            //If it is ok, draw the item
            if (Row == 0)
            {
                spriteBatch.Draw (Game1.masterTileset, new Vector2 ((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle (Frame * 32, 592, 32, 32), Colour * Alpha, 0, new Vector2 (16, 16), Scale, SpriteEffects.None, (int)Position.Z + Zdepth + 100);
                // The 8-pixel upgrade badge sits at the item's lower left, one depth step above
                // it, only for frame 3 with the bomb upgrade or frame 2 with the bow upgrade.
                if ((Frame == 3 && Game1.player.BombUpgrade) || (Frame == 2 && Game1.player.BowUpgrade)) {
                    spriteBatch.Draw (Game1.masterTileset, new Vector2 ((int)Position.X - 16, (int)Position.Z - (int)Position.Y + 16), new Rectangle (448, 240, 8, 8), Color.White, 0, new Vector2 (4), 4f, SpriteEffects.None, Position.Z + Zdepth + 101);
                    
                }
            }
            else
            {
                spriteBatch.Draw (Game1.masterTileset, new Vector2 ((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle (Frame*20, 624, 20, 20), Colour * Alpha, 0, new Vector2 (10), Scale, SpriteEffects.None, (int)Position.Z + Zdepth + 100);
            }

        }
    }
}
