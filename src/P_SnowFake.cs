/*
 * A fixed-size snowflake that moves at a constant per-frame speed not tied to any game setting. It
 * wraps around the camera view, and nothing in this file clears Alive.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;



namespace BlossomTales2
{
    public class P_SnowFake : Particle
    {
        public P_SnowFake(Vector3 position)
        {
            Position = position;
            Zdepth = Game1.RandomFloat(500, 1000, 500f);
            Alpha = 0.7f;
            Frame = Game1.RandomNumber.Next(2, 4);
            Scale = 2f;

            // The X term is negated, so this flake drifts in the opposite horizontal direction to
            // P_Snow's.
            Velocity = new Vector3(Game1.RandomFloat(-250, -100, 100f) * -1, 0f, Game1.RandomFloat(100, 250, 100f));
        }

        public override void Update(GameTime gameTime)
        {
            Position += Velocity;

            // The wrap trigger sits 16 pixels out but the flake respawns 12 pixels out, so a
            // wrapped flake lands 4 pixels inside the opposite trigger and does not wrap straight
            // back.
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
