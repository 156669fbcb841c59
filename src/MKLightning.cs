/*
 * A delayed lightning strike whose two phases are told apart by the sign of Timer. The constructor
 * sets Timer to minus the wait time and spawns a light orb. While Timer is negative, only a pink
 * and white glow is drawn, in the light pass. When Timer climbs past -1, it is reset to 0 and the
 * strike lands with shockwaves, a sound, a flash and a camera shake. After that the bolt redraws
 * at random intervals, each time adding particle explosions and a light orb and shocking the
 * player if they overlap, until its countdown runs out.
 */
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace BlossomTales2
{
    public class MKLightning : Particle
    {
        /// <summary>
        /// Count of bolt flickers left; Next(10, 14) gives 10 to 13.
        /// </summary>
        int secondFrame = Game1.RandomNumber.Next(10, 14);
        /// <summary>
        /// Delay in ms before the first flicker; each flicker rerolls it to 30 to 59 ms.
        /// </summary>
        int wait = 40;
        public MKLightning(Vector3 position, int waitTime = 900)
        {
            Position = position;
            Zdepth = Game1.RandomFloat(1, 99, 100);
            // Gives GetRectangle an 18 by 18 footprint on X and Z for the player overlap test.
            Size = new Vector3(18f, 0, 18f);
            // With the default 900, the strike lands after about 900 ms. A waitTime of 0 starts
            // Timer at 0, which skips the wait branch and with it the shockwaves, sound, flash and
            // shake.
            Timer = waitTime * -1;
            LightOrb newOrb = new LightOrb(position);
            newOrb.Alpha = 0.7f;
            newOrb.scaleThis(Game1.RandomNumber.Next(6, 9), 0.5f, true);
            Game1.Particles.Add(newOrb);
        }

        public override void Update(GameTime gameTime)
        {
            if (Timer > -1)
            {
                Timer += gameTime.ElapsedGameTime.Milliseconds;
                if (Timer > wait)
                {
                    secondFrame--;
                    Timer = 0;
                    Game1.makeParticleExplosion(Position, new Color(242, 126, 245), 3, 10, 0.5f);
                    Game1.makeParticleExplosion(Position, Color.White, 3, 10, 0.5f);
                    Game1.makeLightOrb(Position, Game1.RandomNumber.Next(5, 12), 0.25f);
                    wait = Game1.RandomNumber.Next(30, 60);
                    Frame = Game1.RandomNumber.Next(5);
                    if (secondFrame < 1)
                    {
                        Alive = false;
                    }
                    // This test still runs on the tick that ends the bolt, so the last flicker can
                    // also shock the player.
                    if (GetRectangle().Intersects(Game1.player.GetRectangle()))
                    {
                        Game1.player.Electrocute(2);
                    }
                }
            }
            else
            {
                Timer += gameTime.ElapsedGameTime.Milliseconds;
                if (Timer > -1)
                {
                    Timer = 0;
                    Game1.Particles.Add(new Shockwave(Position, 0f, 10));
                    Game1.Particles.Add(new Shockwave(Position, 0.1f, 8));
                    Game1.playSoundCue("blank018");
                    Game1.fadeController.flashScreen_Lights(Color.White, null, 0f, 1f, 0.1f);
                    Game1.Camera.Shake(12f, 0.95f);
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            if (Timer > -1)
            {
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z),
                    new Rectangle(858 + Frame * 33, 764, 33, 260),
                    Color.White * Alpha, 0, new Vector2(16, 246), Scale, 0, (int)Position.Z + Zdepth);
            }
            

        }

        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
            if (Timer > -1)
            {
             spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z),
                   new Rectangle(858 + Frame * 33, 764, 33, 260),
                   Color.White*0.2f, 0, new Vector2(16, 246), Scale, 0, 0);
            }
            else
            {
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z-(int)Position.Y),
                   new Rectangle(967, 80, 57, 58),
                   Color.Pink*1f, Rotation, new Vector2(29), 6, 0, 0);
                
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z-(int)Position.Y),
                   new Rectangle(967, 80, 57, 58),
                   Color.Pink*1f, Rotation, new Vector2(29), 4, 0, 0);
                
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z-(int)Position.Y),
                   new Rectangle(967, 80, 57, 58),
                   Color.White*1f, Rotation, new Vector2(29), 4, 0, 0);
            }
        }
    }
}
