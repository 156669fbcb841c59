/*
 * A tile that surfaces near the player: while the player is within 160 units on the X-Z plane, it
 * lerps its height toward 0 and fades in. Otherwise it sinks toward -64 and fades out. Its scale
 * follows its height.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class BastionTile : LevelObject
    {
        public BastionTile(Vector3 position)
        {
            this.Name = "BastionTile";
            this.Position = position;
            this.Size = new Vector3(16, 16, 16);


            if (Game1.USE_TAOS)
            {
                TextureOffset = Game1.TextureOffsets[Name + ".png"];
            }
            else
            {
                this.Sprite = Game1.content.Load<Texture2D>(@"Sprites/LevelObjects/" + this.Name);
            }
        }

        public override void Update(GameTime gameTime)
        {
            
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);

            // Scale is 4 at Y 0 and about 1.87 at Y -64.
            Scale = 4 + Position.Y / 30;

            if (Vector2.Distance(new Vector2(Game1.player.Position.X, Game1.player.Position.Z), new Vector2(Position.X, Position.Z)) < 160)
            {
                // Each update closes 8% of the remaining height gap. Alpha rises 0.1 per update
                // but falls only 0.02, so the tile appears in about 10 frames and fades over about
                // 50.
                Position.Y = MathHelper.Lerp(Position.Y, 0, 0.08f);
                if (Alpha < 1)
                {
                    Alpha += 0.1f;
                }
            }
            else
            {
                Position.Y = MathHelper.Lerp(Position.Y, -16 * 4, 0.08f);
                if (Alpha > 0)
                {
                    Alpha -= 0.02f;
                }
            }


        }

        /// <summary>
        /// Depth is 10 plus Z / 10000, keeping tiles near layer 10 while still ordering them by Z.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            //  Draw tile
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + Frame * 32, TextureOffset.Y, 32, 32), Color.White * Alpha, 0, new Vector2(16), Scale, SpriteEffects.None, 10 + (Position.Z / 10000));          
        }

        /// <summary>
        /// Preview depth follows the mouse's world Y, the camera top plus mouse Y / 4. Shift snaps
        /// it down to a multiple of 64, so 150 becomes 128.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            float mouseSpot = (int)Game1.Camera.Center.Y - Game1.CameraHeight / 2 + Input.MousePosition.Y / 4;

            if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift) == true)
            {
                mouseSpot = (int)(mouseSpot / 64) * 64;
            }

            spriteBatch.Draw(Sprite, new Vector2((int)position.X, (int)position.Y), new Rectangle(TextureOffset.X, TextureOffset.Y, 32, 32), Color.White, 0, new Vector2(16), Scale, SpriteEffects.None, 0+mouseSpot);

        }
    }
}
