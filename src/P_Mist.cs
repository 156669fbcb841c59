/*
 * A mist puff that drifts and fades: the constructor picks a random size and opacity, each Update
 * slows its sideways drift, moves it at its own vertical speed and fades it at a rate set by its
 * random fps value, and Draw takes a 26 by 30 tileset cell.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
    public class P_Mist : Particle
    {
        Tweener alphaTween = new Tweener ();
        /// <summary>
        /// This gives a random fade length from 90 to 149, since Next excludes its upper bound.
        /// </summary>
        int fps = Game1.RandomNumber.Next (90, 150);

        public P_Mist (Vector3 position, Vector3 velocity)
        {
            Position = position;
            Velocity = velocity;
            Zdepth = Game1.RandomFloat (500, 1000, 500);
            // Next(0, 3) gives a scale of 0, 1 or 2; at 0 the puff is drawn at zero size for its
            // whole life.
            Scale = Game1.RandomNumber.Next (0, 3);
            Frame = 5;
            Alpha = Game1.RandomFloat (10, 100, 100);
        }

        public override void Update (GameTime gameTime)
        {
            // Tween time is scaled by TimeDelta, like the movement below.
            tweener.Update ((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
            if (Velocity.X > 0)
            {
                Velocity.X -= 0.1f * Game1.TimeDelta;
            }
            if (Velocity.X < 0)
            {
                Velocity.X += 0.1f * Game1.TimeDelta;
            }
            if (Velocity.X > -0.2f && Velocity.X < 0.2f)
            {
                Velocity.X = 0;
            }
            if (Velocity.Z > 0)
            {
                Velocity.Z -= 0.1f * Game1.TimeDelta;
            }
            if (Velocity.Z < 0)
            {
                Velocity.Z += 0.1f * Game1.TimeDelta;
            }
            if (Velocity.Z > -0.2f && Velocity.Z < 0.2f)
            {
                Velocity.Z = 0;
            }
            Position.X += Velocity.X * Game1.TimeDelta;
            Position.Z += Velocity.Z * Game1.TimeDelta;
            // Y speed gets no gravity or friction, so a puff keeps rising or sinking at its
            // starting Y speed.
            Position.Y += Velocity.Y * Game1.TimeDelta;
            // Alpha falls by 1/fps per frame, so the puff fades out over roughly fps frames.
            Alpha -= (1f / fps) * Game1.TimeDelta;
            if (Alpha < 0.1f)
            {
                Alive = false;
            }
        }

        public override void Draw (SpriteBatch spriteBatch)
        {
            spriteBatch.Draw (Game1.masterTileset, new Vector2 ((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle (496 + Frame*26, 466, 26, 30), Colour * Alpha, 0, new Vector2 (13, 24), Scale, SpriteEffects.None, (int)Position.Z + Zdepth);
        }

        public void killThis ()
        {
            Alive = false;
        }

    }
}
