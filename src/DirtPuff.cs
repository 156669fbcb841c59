/*
 * Shows a dirt puff that starts with a random velocity, scale and alpha, then slows, grows and
 * fades on each Update until nearly invisible. Movement and fading are per call, not scaled by
 * elapsed time.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class DirtPuff : Particle
    {
        public DirtPuff(Vector3 position)
        {
            Position = new Vector3(position.X, position.Y, position.Z);
            Velocity = new Vector3(Game1.RandomFloat(-100, 100, 300), Game1.RandomFloat(0, 100, 300), Game1.RandomFloat(-100, 100, 300));
            Scale = Game1.RandomFloat(200, 300, 100);
            Alpha = Game1.RandomFloat(70, 90, 100);
        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);           //tweening

            // Each call moves X and Z velocity 0.001 toward zero; once inside ±0.1 they snap to
            // zero, so horizontal drift stops before the decay would reach zero.
            if (Velocity.X > 0) { Velocity.X -= 0.001f; }
            if (Velocity.X < 0) { Velocity.X += 0.001f; }
            if (Velocity.Z > 0) { Velocity.Z -= 0.001f; }
            if (Velocity.Z < 0) { Velocity.Z += 0.001f; }

            if (Velocity.X > -0.1f && Velocity.X < 0.1f) { Velocity.X = 0; }
            if (Velocity.Z > -0.1f && Velocity.Z < 0.1f) { Velocity.Z = 0; }

            // Y only decays while positive, so upward drift slows and stops near zero.
            if (Velocity.Y > 0) { Velocity.Y -= 0.001f; }

            Position.X += Velocity.X;
            Position.Z += Velocity.Z;
            Position.Y += Velocity.Y;

            Scale += 0.02f;

            // For example, a puff starting at alpha 0.8 dies after about 94 calls.
            Alpha -= 0.008f;
            if (Alpha < 0.05f) { Alive = false; }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z -(int)Position.Y), new Rectangle(496, 0, 16, 16), Colour * Alpha, 0, new Vector2(8, 8),
                Scale, SpriteEffects.None, (int)Position.Z - Zdepth);              
        } 
        




    }
}
