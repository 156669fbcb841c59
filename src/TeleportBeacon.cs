/*
 * Looping six-frame animation with a matching glow in the light pass. totalTimer counts all
 * elapsed milliseconds, while Timer steps the frames at 70 ms each.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class TeleportBeacon : Particle
    {
        int totalTimer;

        // Spawn
        public TeleportBeacon(Vector3 position)
        {
            Position = position;
            Zdepth = Game1.RandomFloat(1, 99, 100);
            Alpha = 1;
        }

        // Update
        public override void Update(GameTime gameTime)
        {
            totalTimer = totalTimer + gameTime.ElapsedGameTime.Milliseconds;

            Timer = Timer + gameTime.ElapsedGameTime.Milliseconds;
            if (Timer > 70)
            {
                Timer = 0;
                Frame = Frame + 1;
                if (Frame > 5)
                {
                    Frame = 0;
                    // Lifetime is checked only when the loop wraps to frame 0. The beacon
                    // therefore lasts just over 5000 ms, rounded up to the end of a loop.
                    if (totalTimer > 5000)
                    {
                        Alive = false;
                    }
                }
            }
        }

        // Draw
        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(Frame * 48, 776, 48, 48), Color.White * Alpha, 0, new Vector2(24, 31), 4, SpriteEffects.None, (int)Position.Z + Zdepth);
        }

        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
            // The light pass reads the same frame from the row at y = 824, 48 pixels below the
            // sprite row, at half strength.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(Frame * 48, 824, 48, 48), Color.White * 0.5f, 0, new Vector2(24, 31), 4, SpriteEffects.None, 0);
        }
    }
}
