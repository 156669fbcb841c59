/*
 * A wheel that one arrow turns. The first arrow hit starts a half-turn tween that switches the
 * wheel to its second frame when done. If the running cut scene is a CS_CanyonBridge, the hit also
 * asks it to lower the bridge. Update only advances the tweener, scaled by Game1.TimeDelta, and
 * Draw picks sprite pieces by frame.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Steamworks;

namespace BlossomTales2
{
    public class BridgeWheel : LevelObject
    {
        public BridgeWheel(Vector3 position, int frame = 0)
        {
            Name = "BridgeWheel";
            Position = position;
            Velocity = new Vector3(0, 0, 0);
            Size = new Vector3(14, 0, 14);
            Breakable = true;
            Frame = frame;

            if (Game1.USE_TAOS == false)
            {
                Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
            }
            else // Game1.USE_TAOS == true
            {
                TextureOffset = Game1.TextureOffsets[Name + ".png"];
            }
        }

        /// <summary>
        /// Only arrows count, and only while Frame is 0. Frame changes in the tween's completion
        /// callback, so arrows landing during the 0.3 second turn pass this check again.
        /// </summary>
        public override void WeaponCollision(int damage, WeaponTypes damageType)
        {
            if (damageType == WeaponTypes.Arrow && Frame == 0)
            {
                // Tweens rotation to pi (half of TwoPi) with SineInOut. The bridge call below runs
                // at once, not when the turn ends.
                tweener.Tween(this, new { rotation = MathHelper.TwoPi / 2 }, 0.3f).Ease(Ease.SineInOut).OnComplete(() => { Frame = 1; });

                if(Game1.CutSceneController != null)
                {
                    if(Game1.CutSceneController is CS_CanyonBridge)
                    {
                        ((CS_CanyonBridge)Game1.CutSceneController).lowerBridge();
                    }
                }
            }
        }
    
        /// <summary>
        /// Angle in radians for the frame-0 wheel piece, written by the tween.
        /// </summary>
        float rotation;
        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);

        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Frame 0 draws the rotating wheel, pivoting on the centre (11, 11) of its 22 by 22
            // piece, over a fixed piece. Frame 1 swaps in the turned pieces from the column 23
            // pixels to the right.
            if (Frame == 0)
            {
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X + 16, (int)Position.Z + 8), 
                    new Rectangle(TextureOffset.X + 1, TextureOffset.Y + 0, 22, 22), 
                    Color.White, rotation, new Vector2(11, 11), 4, Se, Position.Z + 0 + Zdepth);

                spriteBatch.Draw(Sprite, new Vector2((int)Position.X - 8, (int)Position.Z), 
                    new Rectangle(TextureOffset.X + 0, TextureOffset.Y + 22, 23, 22), 
                    Color.White, 0, new Vector2(8, 9), 4, Se, Position.Z + 1 + Zdepth);
            }
            else
            {
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), 
                    new Rectangle(TextureOffset.X + 23, TextureOffset.Y + 0, 23, 22), 
                    Color.White, 0, new Vector2(8, 9), 4, Se, Position.Z + 0 + Zdepth);

                spriteBatch.Draw(Sprite, new Vector2((int)Position.X - 8, (int)Position.Z), 
                    new Rectangle(TextureOffset.X + 23, TextureOffset.Y + 22, 23, 22), 
                    Color.White, 0, new Vector2(8, 9), 4, Se, Position.Z + 1 + Zdepth);
            }

            // A third piece from the bottom row is always drawn at depth 10 plus Zdepth,
            // independent of Position.Z. The other two sort by Position.Z, the lower piece one
            // unit higher.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X - 8, (int)Position.Z), 
                new Rectangle(TextureOffset.X + 0, TextureOffset.Y + 44, 23, 22), 
                Color.White, 0, new Vector2(8, 9), 4, Se, 10 + Zdepth);
        }
    }
}
