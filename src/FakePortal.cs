/*
 * Shows a portal only in the light pass, since Draw is empty. Draw_Lights layers two portal
 * sprites whose brightness follows lightAlpha, which Update raises toward 0.4. Every 80 ms Update
 * also emits one glowing, wobbling, fading P_RobParticle within 48 pixels of the base, with an
 * upward Y velocity.
 */
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;

namespace BlossomTales2
{
    public class FakePortal : Particle
    {
        float lightAlpha = 0f;
		public FakePortal(Vector3 position)
		{
            this.Position = position;
            // Y is forced to 0 whatever height was passed, keeping the portal on the ground plane.
            Position.Y = 0;
            Zdepth = Game1.RandomFloat(500,1000,100);
            Alpha = 1f;
		}

        public override void Update(GameTime gameTime)
        {
            Timer += gameTime.ElapsedGameTime.Milliseconds;
            if (Timer > 80)
            {
                Timer = 0;
                // Offsets are -48 to 47 in X and Z. The second vector takes one random 1 to 3 for
                // all three components.
                P_RobParticle p = new P_RobParticle(Position + new Vector3(Game1.RandomNumber.Next(-48, 48), 0, Game1.RandomNumber.Next(-48, 48)), new Vector3(Game1.RandomNumber.Next(1, 4)), new Color(255, 255, 255), Game1.RandomFloat(40, 60, 10), Game1.RandomFloat(70, 80, 10), Game1.RandomFloat(10, 40, 100));
                p.sineX();
                p.glow = true;
                p.scaleWobble();
                p.Alpha = 1f;
                p.fadeOut(Game1.RandomNumber.Next(3, 4));
                p.Velocity.Y = Game1.RandomFloat(10, 30, 10);
                Game1.Particles.Add(p);
            }
            // Rises 0.005 per update, so about 80 updates reach 0.4 and then it holds. The speed
            // follows the frame rate.
            if (lightAlpha < 0.4f) { lightAlpha += 0.005f; }
        }

        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
            // Outer beam drawn 0.05 below lightAlpha, so it lags the inner sprite; the inner
            // sprite at 419 uses lightAlpha directly.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z),
                   new Rectangle(985, 304, 39, 158), Color.White* (lightAlpha-0.05f), 0,
                               new Vector2(19, 144), 4, SpriteEffects.None, 0);
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z),
                new Rectangle(928, 304, 57, 107), Color.White *lightAlpha, 0,
                            new Vector2(28, 90), 4, SpriteEffects.None, 0);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
        }
    }
}
