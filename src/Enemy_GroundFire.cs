/*
 * Runs a delayed ground fire that hurts the player. While waitTime counts down, only a warning
 * light with a tweened scale is drawn. Then, for duration ms, every 40 ms tick cycles flame
 * frames, spawns a P_Fire ember and damages the player if their rectangle overlaps a fixed hit
 * area. Once duration runs out, Frame steps down each tick until it goes negative and Alive is
 * cleared. The first flame tick also plays a sound and makes two light orbs.
 */
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;

namespace BlossomTales2
{
    public class Enemy_GroundFire : Particle
    {
        Rectangle trect;
        /// <summary>
        /// Warning light scale, tweened from the constructor toward a random 4 to 7 with a back-out
        /// ease. It only changes because Update calls tweener.Update.
        /// </summary>
        float lightScale;
        /// <summary>
        /// Delay in ms before the fire starts. Both draw methods treat any value below 1 as lit.
        /// </summary>
        int waitTime = 1000;
        public int duration = 2000;
        public bool big = true;

        public Enemy_GroundFire(Vector3 position, int waittime = 1000, int fireduration = 2000, bool bigversion = true)
        {
            this.Position = position;
            Size = new Vector3(16, 0, 14);
            Zdepth = Game1.RandomFloat(600, 700, 1000);
            tweener.Tween(this, new { lightScale = Game1.RandomNumber.Next(4, 8) }, Game1.RandomFloat(50, 90, 100)).Ease(Ease.BackOut);
            waitTime = waittime;
            duration = fireduration;
            big = bigversion;
            // Hit area built once from the starting position, four times Size and centred. Size
            // (16,0,14) gives 64 by 56.
            trect = new Rectangle((int)Position.X - (int)Size.X * 2, (int)Position.Z - (int)Size.Z * 2, (int)Size.X * 4, (int)Size.Z * 4);

        }

        public override void Update(GameTime gameTime)
        {
            // The tween keeps advancing during the burn, but lightScale is only drawn while
            // waitTime is positive.
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
            if (waitTime > 0)
            {
                // The countdown can overshoot below zero. Any non-positive value moves to the burn
                // on the next update.
                waitTime -= gameTime.ElapsedGameTime.Milliseconds;
            }
            else
            {
                if (duration > 0)
                {

                    // duration drops on every update, while ticks need 40 ms of Timer, so a last
                    // partial tick may never run.
                    duration -= gameTime.ElapsedGameTime.Milliseconds;
                    Timer += gameTime.ElapsedGameTime.Milliseconds;
                    if (Timer > 40)
                    {
                        Timer = 0;
                        Frame += 1;
                        // Once past 6, Frame restarts at 2 to 5. So during the burn this increment
                        // reaches 1 only at the start, and the sound and orbs play once.
                        if (Frame == 1) { Game1.playSoundCue("blank096"); Game1.makeLightOrb(Position, 4, 0.8f, 0, 4);  Game1.makeLightOrb(Position, 4, 0.8f, 0, 4);  }
                        if (Frame > 6) { Frame = Game1.RandomNumber.Next(2, 6); }
                        Game1.Particles.Add(new P_Fire(Position + new Vector3(0, Game1.RandomNumber.Next(128), 0), new Vector3(Game1.RandomFloat(-200, 200, 100), Game1.RandomFloat(10, 200, 100), Game1.RandomFloat(-200, 200, 100)), 0));

                        Rectangle playerRect = Game1.player.GetRectangle();
                        // Player overlap is tested once per 40 ms tick, not every update.
                        if (trect.Intersects(playerRect)) { Game1.player.DamageMe(Position, 1, 8, true); }
                    }
                }
                else
                {
                    Timer += gameTime.ElapsedGameTime.Milliseconds;
                    if (Timer > 40)
                    {
                        Timer = 0;
                        // Burn-out plays frames backward with one ember per tick. From frame 6 it
                        // takes seven ticks to reach -1 and clear Alive.
                        Frame -= 1;
                        if (Frame < 0) { this.Alive = false; }
                        Game1.Particles.Add(new P_Fire(Position + new Vector3(0, Game1.RandomNumber.Next(111), 0), new Vector3(Game1.RandomFloat(-200, 200, 100), Game1.RandomFloat(10, 200, 100), Game1.RandomFloat(-200, 200, 100)), 0));
                    }
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Nothing appears in the main pass until the wait is over.
            if (waitTime < 1)
            {
                if (big)
                {
                    // The big version reads columns from x 0 with a scale that is varied randomly
                    // on every draw. The small version reads from x 112 at a fixed 4x scale.
                    spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z),
                    new Rectangle((Frame * 16), 776, 16, 56), Color.White, 0,
                    new Vector2(8, 46), 4 - Game1.RandomFloat(-10, 10, 100), SpriteEffects.None, (int)Position.Z + Zdepth);
                }
                else
                {
                    spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z),
                        new Rectangle(112 + (Frame * 16), 776, 16, 56), Color.White, 0,
                        new Vector2(8, 46), new Vector2(4, 4), SpriteEffects.None, (int)Position.Z + Zdepth);
                }
            }
        }

        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
            if (waitTime < 1)
            {
                // The glow strip has three frames per variant, so the flame frame is capped at 2.
                int tFrame = Frame;
                if (tFrame > 2) { tFrame = 2; }
                if (big)
                {
                    spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z),
                        new Rectangle(tFrame * 48, 832, 48, 80), Color.White * (0.2f - (Game1.RandomFloat(-10, 10, 100))), 0,
                        new Vector2(24, 56), 4 - Game1.RandomFloat(-10, 10, 100), Se, 0);
                }
                else
                {
                    spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z),
                        new Rectangle(144 + (tFrame * 48), 832, 48, 80), Color.White * (0.2f - (Game1.RandomFloat(-10, 10, 100))), 0,
                        new Vector2(24, 56), 4 - Game1.RandomFloat(-10, 10, 100), Se, 0);
                }
            }
            else
            {
                // During the wait, the warning light is drawn at the tweened lightScale and
                // rotated by Rotation.
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z),
                  new Rectangle(496, 496, 48, 48), Color.White * 0.9f, Rotation,
                  new Vector2(24, 26), lightScale, Se, 0);
            }
        }
    }
}
