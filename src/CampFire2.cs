/*
 * Keeps a campfire burning in a loop driven by accumulated milliseconds. Every 40 ms tick it
 * advances the flame frame, spawns one P_Fire ember at a random height above the base, and damages
 * each current-level enemy whose rectangle overlaps a fixed hit area. Update also copies the frame
 * into a capped value that Draw_Lights reads, because the glow sprite has fewer frames than the
 * flame.
 */
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;

namespace BlossomTales2
{
    public class CampFire2 : Particle
    {
        /// <summary>
        /// Hit area set once in the constructor. It is centred on the position and four times Size,
        /// so Size (16,0,14) at X 100, Z 200 gives a box at 68,172 that is 64 wide and 56 deep. It
        /// is not rebuilt if Position changes.
        /// </summary>
        Rectangle trect;

        public CampFire2(Vector3 position)
		{
            this.Position = position;
            Size = new Vector3(16, 0, 14);
            Zdepth = Game1.RandomFloat(400, 800, 1000);
            trect = new Rectangle((int)Position.X - (int)Size.X * 2, (int)Position.Z - (int)Size.Z * 2, (int)Size.X * 4, (int)Size.Z * 4);
		}

        /// <summary>
        /// Frame capped at 2, set at the end of every Update and used only to pick the glow frame.
        /// </summary>
        int tFrame;

        public override void Update(GameTime gameTime)
        {
            Timer += gameTime.ElapsedGameTime.Milliseconds;
            if (Timer > 40)
            {
                Timer = 0;
                Frame += 1;
                // Next's upper bound is exclusive, so after frame 6 the loop restarts at 2 to 5
                // and frames 0 and 1 play only at the start.
                if (Frame > 6) { Frame = Game1.RandomNumber.Next(2, 6); }
                Game1.Particles.Add(new P_Fire(Position + new Vector3(0, Game1.RandomNumber.Next(128), 0), new Vector3(Game1.RandomFloat(-200,200,100), Game1.RandomFloat(10,200,100), Game1.RandomFloat(-200, 200, 100)), 0));
                // Enemies are tested once per 40 ms tick, not once per update, so an enemy
                // standing in the fire takes at most one hit per tick.
                for (int i = 0; i < Game1.CurrentLevel.Enemies.Count; i++)
                {
                    Rectangle r3 = Game1.CurrentLevel.Enemies[i].GetRectangle();
                    if (r3.Intersects(trect)) { Game1.CurrentLevel.Enemies[i].DamageMe(Position - Velocity, 3, 8); }
                }
            }
            tFrame = Frame;
            if (tFrame > 2) { tFrame = 2; }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Flame column starts at x 112 and moves 16 pixels per frame. The scale is 4 wide by 3
            // tall, and the depth is Z plus the constructor's random Zdepth.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z),
                    new Rectangle(112 + (Frame * 16), 776, 16, 56), Color.White, 0,
                    new Vector2(8, 46), new Vector2(4,3), SpriteEffects.None, (int)Position.Z+Zdepth);
        }

        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z),
                   new Rectangle(144 + (tFrame * 48), 832, 48, 80), Color.White*(0.2f - (Game1.RandomFloat(-10, 10, 100))), 0,
                   new Vector2(24, 56), new Vector2(4, 3), Se, 0);
        }
    }
}
