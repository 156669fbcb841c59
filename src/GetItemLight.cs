/*
 * Light shaft drawn only in the lights pass and always centred on the player's current position,
 * not its own. Alpha climbs by 0.004 per frame from 0.05 until it passes 0.3. Timer then counts
 * milliseconds, and after 700 ms Alpha drops by 0.004 per frame until it falls below 0.01 and the
 * particle dies. All fading is per frame, not scaled by elapsed time.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class GetItemLight : Particle
    {
        public GetItemLight(Vector3 position, float scale = 4f)
        {
            Position = position;
            Zdepth = Game1.RandomFloat(1600, 1700, 100f);
            Scale = scale;
            Alpha = 0.05f;
        }

        public override void Update(GameTime gameTime)
        {
            if (Timer == 0)
            {
                Alpha += 0.004f;
                if (Alpha > 0.3f)
                {
                    // A nonzero Timer ends the fade-in branch. Counting starts from 1 because 0 is
                    // what marks the fade-in stage.
                    Timer = 1f;
                }
            }
            else
            {
                Timer += gameTime.ElapsedGameTime.Milliseconds;
            }
            if (Timer > 700f)
            {
                Alpha -= 0.004f;
            }
            if (Alpha < 0.01)
            {
                Alive = false;
            }
        }

        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Game1.masterTileset,
                new Vector2((int)Game1.player.Position.X, (int)Game1.player.Position.Z),
                new Rectangle(293, 802, 72, 222), Color.White * Alpha, 0f, new Vector2(36, 188), Scale,
                SpriteEffects.None, 0);
        }

        /// <summary>
        /// Intentionally empty: the shaft appears only in Draw_Lights.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
        }
    }
}
