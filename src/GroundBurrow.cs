/*
 * Burrow mark that plays a sound cue as soon as it is constructed, starts at Scale 0 and hands its
 * scale animation to scaleThis. Alpha starts at 5 and drops by 0.02 per frame, so it lives about
 * 250 frames. Frame advances every 70 ms and stops at 3. Draw uses one fixed source rectangle.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class GroundBurrow : Particle
    {
        public GroundBurrow(Vector3 position)
        {
            Game1.playSoundCue("blank107");
            Position = position;
            Size = new Vector3(16, 0, 10);
            Zdepth = Game1.RandomFloat(1, 1000, 1000f);
            Alpha = 5;
            Scale = 0;
            scaleThis(Game1.RandomFloat(3500, 4500, 1000f), Game1.RandomFloat(200, 400, 1000f), false, 0, 0f);
        }

        public override void Update(GameTime gameTime)
        {
            // Advances this particle's tweener with real elapsed seconds every frame.
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
            // Timer only accumulates while Frame is below 3, so Frame stops at 3.
            if (Frame < 3)
            {
                Timer += gameTime.ElapsedGameTime.Milliseconds;
                if (Timer > 70f)
                {
                    Timer = 0f;
                    Frame++;
                }
            }
            Alpha -= 0.02f;
            if (Alpha < 0.01)
            {
                Alive = false;
            }
            Rectangle temp_rectangle = GetRectangle();
            Rectangle temp_rectangle2 = Game1.player.GetRectangle();
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Drawn at ground level with the origin near the sprite's centre and the current
            // Scale.
            spriteBatch.Draw(Game1.masterTileset,
                new Vector2((int) Position.X, (int) Position.Z), new Rectangle(800, 304, 20, 11),
                Color.White * Alpha, 0f, new Vector2(10, 6), Scale, SpriteEffects.None,
                Position.Z + Zdepth);
        }
    }
}
