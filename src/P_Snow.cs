/*
 * A screen-wrapping snowflake whose size and speed both scale with Game1.Show_Rain minus 3. Each
 * update moves it by its fixed velocity. When it passes more than 16 pixels beyond any side of the
 * camera view, it jumps to just inside the opposite side.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class P_Snow : Particle
    {
        public P_Snow(Vector3 position)
        {
            Position = position;
            Zdepth = Game1.RandomFloat(500, 1000, 500f);
            Alpha = 0.7f;
            Frame = Game1.RandomNumber.Next(2, 4);
            // For example, Show_Rain 5 gives Scale 4 and doubles the velocity, while Show_Rain 3
            // gives zero scale and zero velocity.
            Scale = 4f * ((Game1.Show_Rain - 3) / 2f);

            Velocity = new Vector3(Game1.RandomFloat(-250, -100, 100f), 0f, Game1.RandomFloat(100, 250, 100f)) * (Game1.Show_Rain - 3);
        }

        public override void Update(GameTime gameTime)
        {
            Position += Velocity;

            if (Position.X < Game1.Camera.Center.X - ((Game1.ScreenWidth / 2) + 16))
            {
                Position.X = Game1.Camera.Center.X + (Game1.ScreenWidth / 2) + 12;
            }

            if (Position.X > Game1.Camera.Center.X + ((Game1.ScreenWidth / 2) + 16))
            {
                Position.X = Game1.Camera.Center.X - (Game1.ScreenWidth / 2) - 12;
            }

            if (Position.Z < Game1.Camera.Center.Y - ((Game1.ScreenHeight / 2) + 16))
            {
                Position.Z = Game1.Camera.Center.Y + (Game1.ScreenHeight / 2) + 12;
            }
            if (Position.Z > Game1.Camera.Center.Y + ((Game1.ScreenHeight / 2) + 16))
            {
                Position.Z = Game1.Camera.Center.Y - (Game1.ScreenHeight / 2) - 12;

                // Flakes are removed only as they wrap from the bottom while Show_Rain is 0, so
                // flakes already falling finish their descent before they go.
                if (Game1.Show_Rain == 0)
                {
                    Alive = false;
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Game1.masterTileset,
            new Vector2((int)Position.X, ((int)Position.Z)),
            new Rectangle(Frame * 16, 112, 16, 16),
            Colour * Alpha, 0,
            new Vector2((float)8),
            Scale, SpriteEffects.None, 5000 + Zdepth);

        }

    }
}
