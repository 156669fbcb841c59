/*
 * A footprint that fades where it was left: Update lowers its opacity each call until it marks
 * itself dead, and Draw takes a 16-pixel tileset cell.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
    public class P_Footprint : Particle
    {
        int startX = 0;
        public P_Footprint (Vector3 position, int frame, float rotation, int startx = 0)
        {
            Position = position;
            Zdepth = Game1.RandomFloat (500, 900, 100);
            // Starting opacity follows the player's in-water timer: 2500 gives 0.8 - 0.5 = 0.3,
            // and 5000 gives 0.8.
            Alpha = 0.8f - (1f - Game1.player.InWaterTimer / 5000f);
            Frame = frame;
            Rotation = rotation;
            startX = startx;
            if (startx != 0)
                Alpha = 0.6f;
        }

        public override void Update (GameTime gameTime)
        {
            // At 0.005 per call, an opacity of 0.6 falls below 0.05 after about 110 calls.
            Alpha -= 0.005f;
            if (Alpha < 0.05f)
            {
                Alive = false;
            }
        }

        public override void Draw (SpriteBatch spriteBatch)
        {
            spriteBatch.Draw (Game1.masterTileset, new Vector2 ((int)Position.X, (int)Position.Z), new Rectangle (320 + startX + Frame * 16, 0, 16, 16), Color.White * Alpha, Rotation, new Vector2 (8), 4, SpriteEffects.None, Zdepth);
        }

    }
}
