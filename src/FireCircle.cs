/*
 * Runs a delayed fire column that damages enemies and reacts with level objects. When the delay
 * ends it shakes the controller and plays a sound, then burns for a duration given in seconds.
 * Every 40 ms tick advances the flame loop, spawns an ember and hits each overlapping enemy with
 * UnavoidableDamage. Depending on Frame, the same tick either hits overlapping SwitchHit objects
 * or lights, destroys, burns or zeroes the health of other overlapping object types. After the
 * duration the frames play back down, and Alive is cleared once Frame goes negative.
 */
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;

namespace BlossomTales2
{
    public class FireCircle : Particle
    {
        /// <summary>
        /// Hit area built once from the starting position, centred and four times Size. Size
        /// (16,0,14) gives 64 by 56.
        /// </summary>
        Rectangle trect;
        /// <summary>
        /// Delay in ms. When it first drops below 1, the shake and sound fire once, and both draw
        /// methods switch from the warning light to the flame.
        /// </summary>
        int waitTime = 1000;
        /// <summary>
        /// Held in ms after construction although the parameter is in seconds: fireduration 3
        /// becomes 3000.
        /// </summary>
        float duration = 3;
        bool big = true;

        public FireCircle(Vector3 position, int waittime = 1000, float fireduration = 3, bool bigversion = true)
        {
            this.Position = position;
            Size = new Vector3(16, 0, 14);
            Zdepth = Game1.RandomFloat(600, 700, 1000);
            waitTime = waittime;
            duration = fireduration * 1000;
            big = bigversion;
            trect = new Rectangle((int)Position.X - (int)Size.X * 2, (int)Position.Z - (int)Size.Z * 2, (int)Size.X * 4, (int)Size.Z * 4);
        }

        public override void Update(GameTime gameTime)
        {
            if (waitTime > 0)
            {
                waitTime -= gameTime.ElapsedGameTime.Milliseconds;
                // This check sits inside the waitTime > 0 branch, so a waittime of 0 or less skips
                // the shake and sound entirely.
                if (waitTime < 1) { Game1.ControllerShaker.Shake(0.8f, 1000, 0.02f); Game1.playSoundCue("pillarUp"); }
            }
            else
            {
                if (duration > 0)
                {
                    duration -= gameTime.ElapsedGameTime.Milliseconds;
                    Timer += gameTime.ElapsedGameTime.Milliseconds;
                    if (Timer > 40)
                    {
                        Timer = 0;
                        Frame += 1;
                        // After 6 the loop resumes at a random 2 to 5, so frames 0 and 1 appear
                        // only at the start of the burn.
                        if (Frame > 6) { Frame = Game1.RandomNumber.Next(2, 6); }
                        Game1.Particles.Add(new P_Fire(Position + new Vector3(0, Game1.RandomNumber.Next(128), 0), new Vector3(Game1.RandomFloat(-200, 200, 100), Game1.RandomFloat(10, 200, 100), Game1.RandomFloat(-200, 200, 100)), 0));
                        // Enemies are hit once per tick for as long as they overlap, with Position
                        // minus Velocity as the first argument.
                        for (int i = 0; i < Game1.CurrentLevel.Enemies.Count; i++)
                        {
                            Rectangle r3 = Game1.CurrentLevel.Enemies[i].GetRectangle();
                            if (r3.Intersects(trect)) { Game1.CurrentLevel.Enemies[i].UnavoidableDamage(Position - Velocity, 20, 8); }
                        }


                        for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                        {
                            // Frame is the same for the whole loop. On a tick where it equals 3,
                            // only SwitchHit objects are tested; on every other tick, only
                            // FirePot, RollingBall, BurnableGeneric and PickUpableGeneric are.
                            // Because frame 3 comes round again in the 2 to 5 loop, a switch in
                            // range is hit repeatedly.
                            if (Frame == 3)
                            {
                                if (Game1.CurrentLevel.LevelObjects[i] is SwitchHit)
                                {
                                    Rectangle r3 = Game1.CurrentLevel.LevelObjects[i].GetRectangle();
                                    // Rebuilds the same centred box from the current Position and
                                    // Size. Inside this block it shadows the field of the same
                                    // name.
                                    Rectangle trect = new Rectangle((int)Position.X - (int)Size.X * 2, (int)Position.Z - (int)Size.Z * 2, (int)Size.X * 4, (int)Size.Z * 4);
                                    if (r3.Intersects(trect)) {
                                        ((SwitchHit)Game1.CurrentLevel.LevelObjects[i]).WeaponCollision(1, LevelObject.WeaponTypes.Magic);
                                    }
                                }
                            }
                            else
                            {
                                if (Game1.CurrentLevel.LevelObjects[i] is FirePot)
                                {
                                    // Only pots whose Frame is 0 are turned on, so a pot already
                                    // past that frame is skipped.
                                    if (Game1.CurrentLevel.LevelObjects[i].Frame == 0)
                                    {
                                        Rectangle r3 = Game1.CurrentLevel.LevelObjects[i].GetRectangle();
                                        if (r3.Intersects(trect))
                                        {
                                            ((FirePot)Game1.CurrentLevel.LevelObjects[i]).TurnOn();
                                        }
                                    }
                                }
                                else if (Game1.CurrentLevel.LevelObjects[i] is RollingBall)
                                {
                                    Rectangle r3 = Game1.CurrentLevel.LevelObjects[i].GetRectangle();
                                    if (r3.Intersects(trect))
                                    {
                                        ((RollingBall)Game1.CurrentLevel.LevelObjects[i]).Die();
                                    }
                                }
                                else if (Game1.CurrentLevel.LevelObjects[i] is BurnableGeneric)
                                {
                                    Rectangle r3 = Game1.CurrentLevel.LevelObjects[i].GetRectangle();
                                    if (r3.Intersects(trect))
                                    {
                                        ((BurnableGeneric)Game1.CurrentLevel.LevelObjects[i]).Burn();
                                    }
                                }
                                else if (Game1.CurrentLevel.LevelObjects[i] is PickUpableGeneric)
                                {
                                    // Only pick-ups whose Row is 9 lose their health here; others
                                    // in range are ignored.
                                    if (Game1.CurrentLevel.LevelObjects[i].Row == 9)
                                    {
                                        Rectangle r3 = Game1.CurrentLevel.LevelObjects[i].GetRectangle();
                                        if (r3.Intersects(trect))
                                        {
                                            Game1.CurrentLevel.LevelObjects[i].Health = 0;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Burn-out steps Frame down every 40 ms with one ember per tick. From frame 5
                    // it takes six ticks to go below 0.
                    Timer += gameTime.ElapsedGameTime.Milliseconds;
                    if (Timer > 40)
                    {
                        Timer = 0;
                        Frame -= 1;
                        if (Frame < 0) { this.Alive = false; }
                        Game1.Particles.Add(new P_Fire(Position + new Vector3(0, Game1.RandomNumber.Next(111), 0), new Vector3(Game1.RandomFloat(-200, 200, 100), Game1.RandomFloat(10, 200, 100), Game1.RandomFloat(-200, 200, 100)), 0));
                    }
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Before the delay ends, only Draw_Lights shows anything, a fixed-scale warning light.
            if (waitTime < 1)
            {
                if (big)
                {
                    // Both sizes draw at a fixed 4x scale and differ only in source columns: x 0
                    // for big, x 112 for small.
                    spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z),
                    new Rectangle((Frame * 16), 776, 16, 56), Color.White, 0,
                        new Vector2(8, 46), new Vector2(4, 4), SpriteEffects.None, (int)Position.Z + Zdepth);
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
                // Warning light at half brightness and scale 5, rotated by Rotation.
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z),
                  new Rectangle(496, 496, 48, 48), Color.White * 0.5f, Rotation,
                  new Vector2(24, 26), 5, Se, 0);
            }
        }
    }
}
