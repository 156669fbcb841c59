/*
 * Green puddle that starts at alpha 3 and loses 0.005 per frame, so it lives about (3 - 0.01) /
 * 0.005 = 598 frames. Every 50 ms it emits a rising green particle near its centre. While Alpha is
 * above 0.2, every frame its rectangle overlaps the player's calls DamageMe.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class GooPuddle : Particle
    {
        public GooPuddle(Vector3 position)
        {
            Position = position;
            Size = new Vector3(16, 0, 16);
            Zdepth = Game1.RandomFloat(1, 100, 1000f);
            Alpha = 3;
        }

        public override void Update(GameTime gameTime)
        {
            Alpha -= 0.005f;
            if (Alpha < 0.01)
            {
                Alive = false;
            }
            Timer += gameTime.ElapsedGameTime.Milliseconds;
            if (Timer > 50f)
            {
                Timer = 0f;
                // The spawn offset is -20..19 on X and -10..9 on Z, 4 units up, with an upward
                // velocity of 5.
                Game1.Particles.Add(new P_RobParticle(Position +
                                                      new Vector3(Game1.RandomNumber.Next(-20, 20), 4,
                                                          Game1.RandomNumber.Next(-10, 10)), new Vector3(0, 5, 0),
                    Color.Green, 4, 0, 1.0f, "Default", new Vector3())
                {
                });
            }
            // Damage stops once Alpha falls to 0.2, so the last faint stretch of the puddle is
            // harmless.
            if (Alpha > 0.2)
            {
                Rectangle r = Game1.player.GetRectangle();
                if (GetRectangle().Intersects(r))
                {
                    Game1.player.DamageMe(Position, 1, 8f, false);
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Layer depth includes Alpha, so the puddle's sort depth shifts downward as it fades.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int) Position.X, (int) Position.Z),
                new Rectangle(857, 129, 20, 14), Color.Green * Alpha, 0f, new Vector2(10, 7), 4f, SpriteEffects.None,
                4f + Alpha + Zdepth);
        }
    }
}
