/*
 * Plays a sound, then shows a dark smoke puff as an eight-frame strip from the shared tileset,
 * optionally releasing white smoke on its second frame. Update advances one frame each time more
 * than 60 scaled milliseconds have built up, and marks the particle dead once it passes frame 7.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class BlackSmokeA : Particle
    {
        public BlackSmokeA(Vector3 position, float scale= 4,bool addsmoke = false)
        {
            Game1.playSoundCue("blank052", position);
            Position = position;
            Scale = scale;                     
            Zdepth = Game1.RandomFloat(1600, 1700, 100);
            addSmoke = addsmoke;
            // Random.Next's upper bound is exclusive, so scaleThis gets Scale or Scale+1 as its
            // target; with the default 4 that is 4 or 5.
            scaleThis(Game1.RandomNumber.Next((int)Scale, (int)Scale + 2), 0.8f, false);
        }
        bool addSmoke;

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds*Game1.TimeDelta);           //tweening

            // Both the tweener and this timer are multiplied by Game1.TimeDelta, so the animation
            // follows it. Any time past 60 is dropped when Timer resets to 0.
            Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
            if (Timer > 60f)
            {
                Frame += 1;
                Timer = 0;
                if (Frame > 7) { Alive = false; }
                // Frame equals 1 only once in a puff's life, so the ten white puffs are added a
                // single time.
                if (Frame == 1 && addSmoke) {for (int i = 0; i < 10; i++) { Game1.Particles.Add(new P_WhiteSmoke(Position, Game1.GetRandomVelocity(2f, 3f), 2, true)); } }                
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(768 + (Frame*32), 0, 32, 32), Color.White*Alpha, 0, new Vector2(16,16),
                Scale, SpriteEffects.None, (int)Position.Z + Zdepth);
        } 
        
    }
}
