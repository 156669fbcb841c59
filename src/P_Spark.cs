/*
 * A short-lived square spark that moves by its velocity each frame while not Stopped and loses 0.3
 * alpha per update. It is removed once alpha falls below 0.1.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class P_Spark : Particle
    {
        public P_Spark(Vector3 position, Vector3 velocity, Color colour)
        {
            Position = position;
            Velocity = velocity;
            Colour = colour;
            Size = new Vector3(1, 0, 1);
            Zdepth = Game1.RandomFloat(500, 1000, 500f);
        }

        public override void Update(GameTime gameTime)
        {
            if (Stopped)
            {
                Alpha -= 0.3f;
            }
            else
            {
                Alpha -= 0.3f;
                Position.X += Velocity.X;
                Position.Z += Velocity.Z;
                Position.Y += Velocity.Y;
            }

            if (Alpha < 0.1f)
            {
                Alive = false;
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {

            // Screen Y is Z minus height. The colour is drawn at full opacity, so the alpha decay
            // sets only the lifetime and does not affect visibility.
            spriteBatch.Draw(Game1.square,
                new Vector2((int)Position.X, ((int)Position.Z - (int)Position.Y)),
                new Rectangle(0, 0, (int)Size.X, (int)Size.Z),
                    Colour * 1, 0,
                        new Vector2((float)1),
                        4, SpriteEffects.None, ((int)Position.Z + Zdepth));

        }

    }
}
