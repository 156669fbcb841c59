/*
 * A rain streak that falls diagonally and becomes a splash: each Update moves it 48 down in X and
 * 48 down in Y, and on reaching the ground it ends and adds a RainSplash particle.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
    public class P_Rain : Particle
    {
        public P_Rain (Vector3 position)
        {
            Position = position;
            Zdepth = Game1.RandomFloat (500, 1000, 500);
            Alpha = 0.7f;
        }

        public override void Update (GameTime gameTime)
        {

            Position.X += -48 * 1;
            Position.Z += 0 * 1;
            Position.Y += -48 * 1;
            if (Position.Y <= 0)
            {
                // Y is zero or below here; adding its size back to X returns the drop to where its
                // 45-degree path met the ground, e.g. a Y of -20 moves X 20 back.
                Position.X += Position.Y * -1;
                Position.Y = 0;
                Alive = false;
                Game1.Particles.Add (new RainSplash (Position));
            }
        }

        public override void Draw (SpriteBatch spriteBatch)
        {
            spriteBatch.Draw (Game1.square, new Vector2 ((int)Position.X, (int)Position.Z-(int)Position.Y), new Rectangle (0, 0, 1, 32), Colour * Alpha, MathHelper.Pi / 4, new Vector2 (0), 4, SpriteEffects.None, (int)Position.Z + Zdepth);
        }

    }
}
