/*
 * Shows a smaller dark smoke puff with the same frame-timer pattern over a five-frame strip,
 * optionally releasing white smoke on frame 1; its timing ignores Game1.TimeDelta and it plays no
 * sound.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class BlackSmokeB : Particle
    {
        public BlackSmokeB(Vector3 position, bool addsmoke = false)
        {
            Position = position;
            Zdepth = Game1.RandomFloat(1600, 1700, 100);
            addSmoke = addsmoke;
            // Scale is not assigned in this constructor, so the target passed to scaleThis starts
            // from whatever Scale the Particle base leaves, giving that value or one more.
            scaleThis(Game1.RandomNumber.Next((int)Scale, (int)Scale + 2), 0.8f, false);
        }
        bool addSmoke;

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);           //tweening
            
            Timer += gameTime.ElapsedGameTime.Milliseconds;
            if (Timer > 60f)
            {
                Frame += 1;
                Timer = 0;
                if (Frame > 4) { Alive = false; }
                if (Frame == 1 && addSmoke) { for (int i = 0; i < 10; i++) { Game1.Particles.Add(new P_WhiteSmoke(Position, Game1.GetRandomVelocity(1f, 3f), 2, true)); } }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Unlike BlackSmokeA, height (Position.Y) is not subtracted from the screen Y, and
            // origin (16,24) anchors the sprite below its centre.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(672 + (Frame * 32), 32, 32, 32), Color.White * Alpha, 0, new Vector2(16, 24),
                Scale, SpriteEffects.None, (int)Position.Z + Zdepth);
        } 
        
    }
}
