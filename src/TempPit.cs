/*
 * A temporary pit tile that counts scaled time. After 10 seconds it fades by 0.05 alpha per
 * update, and once alpha drops below 0.1 it dies and clears its cell in the level's collision
 * grid.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
    public class TempPit : LevelObject
    {
        public TempPit(Vector3 position, int row = 0)
        {
            Name = "TempPit";
            Position = position;
            Velocity = new Vector3(0, 0, 0);
            Size = new Vector3(16, 0, 16);
            Enemy_Collidable = true;
            Row = row;
        }

        public override void Update(GameTime gameTime)
        {
            // Milliseconds are scaled by TimeDelta before the int cast, so slower game time delays
            // the fade.
            Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);

            if (Timer > 10000)
            {
                Alpha -= 0.05f;

                if (Alpha < 0.1f)
                {
                    Alive = false;
                    // The grid is indexed [row, column] as [Z / 64, X / 64]. For example, position
                    // (130, 0, 200) clears [3, 2].
                    Game1.CurrentLevel.Grid_Collision[(int)Position.Z / 64, (int)Position.X / 64] = 0;
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Row picks a 16-pixel strip below y 272.
            spriteBatch.Draw(
                Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(832, 272 + Row * 16, 16, 16), Color.White * Alpha, 0, new Vector2(8, 8), Scale, SpriteEffects.None, 3.1f + Zdepth);
        }
    }
}
