/*
 * Ice spikes that play a positional sound cue when created and advance Frame every 70 ms until it
 * reaches 3. Alpha starts at 3 and drops by 0.02 per frame, so the spikes live about 150 frames.
 * From Frame 2 onward, every Update in which their rectangle overlaps the player's calls DamageMe.
 * The first stretch of roughly 140 ms, before two frame steps, deals no damage.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class IceGroundSpikes : Particle
    {
        public IceGroundSpikes(Vector3 position)
        {
            Position = position;
            Size = new Vector3(16, 0, 10);
            Zdepth = Game1.RandomFloat(1, 999, 1000f);
            Alpha = 3;
            Game1.playSoundCue("blank113", Position);
        }

        public override void Update(GameTime gameTime)
        {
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
            // Frames 0 and 1 are harmless; damage applies only from Frame 2.
            if (Frame > 1)
            {
                Rectangle temp_rectangle = GetRectangle();
                Rectangle temp_rectangle2 = Game1.player.GetRectangle();
                if (temp_rectangle.Intersects(temp_rectangle2))
                {
                    Game1.player.DamageMe(Position, 1, 8f, false);
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The source cell moves 22 pixels right per Frame. The origin (11, 16) sits low in the
            // 22 by 21 cell, so the spikes rise above the ground point.
            spriteBatch.Draw(Game1.masterTileset,
                new Vector2((int) Position.X, (int) Position.Z),
                new Rectangle(800 + Frame * 22, 320, 22, 21), Color.White * Alpha, 0f, new Vector2(11, 16), 4f,
                SpriteEffects.None, Position.Z + Zdepth);
        }
    }
}
