/*
 * A quarter-heart pickup loops a 15-frame animation. On contact while Alive, it adds a
 * PermaListItem with the current level name, its Name and Position to Game1.Perma_Objects. The
 * sprite row in the master tileset follows the player's QuarterHearts count. The editor preview
 * draws the first frame at a depth taken from the mouse.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class HeartQuarter_PU : LevelObject
    {
        public HeartQuarter_PU(Vector3 position)
        {
            Name = "HeartQuarter_PU";

            Position = position;

            Size = new Vector3(12, 8, 6);

            Collidable = true;


        }
        public override void onCollision(string xz, Player entity)
        {
            if (Alive)
            {
                // A record is added on every collision that finds Alive true.
                Game1.Perma_Objects.Add(new PermaListItem(Game1.CurrentLevel.Name, Name, Position, 0));              
            }

        }
        public override void Update(GameTime gameTime) 
        {
            Timer += gameTime.ElapsedGameTime.Milliseconds;

            // Frame advances after more than 100 ms and wraps after 14, giving frames 0 to 14.
            if (Timer > 100)
            {
                Timer = 0;
                Frame++;
                if (Frame > 14)
                {
                    Frame = 0;
                }

            }
        }
        public override void Draw(SpriteBatch spriteBatch) 
        {

            spriteBatch.Draw(Game1.masterTileset,
                        new Vector2((int)Position.X, (int)Position.Z),
                        new Rectangle(320 + (Frame * 32), 304 + (Game1.player.QuarterHearts * 32), 32, 32),
                        Color.White, 0f, new Vector2(16, 22), 4f, SpriteEffects.None, Position.Z);
        }
        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            // Depth follows the mouse's Y offset by the camera centre less 360.
            float depth = (int)Game1.Camera.Center.Y - 360 + Input.MousePosition.Y;

            if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
            {

                depth = (depth / 64) * 64;
            }
            depth = (depth / 4) * 4;

            spriteBatch.Draw(Game1.masterTileset,
                        new Vector2((int)position.X, (int)position.Y),
                        new Rectangle(320, 304, 32, 32),
                        Color.White, 0f, new Vector2(16, 22), 4f, SpriteEffects.None, depth);

        }

    }
}
