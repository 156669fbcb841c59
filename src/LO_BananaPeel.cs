/*
 * A breakable floor object that trips the player when they touch it along the z axis and then
 * disappears. A weapon hit also removes it, with a small smoke puff. It has no per-frame
 * behaviour, and it draws its chosen frame plus a faint shadow.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
      public class LO_BananaPeel : LevelObject
    {
        public LO_BananaPeel(Vector3 position, int frame)
        {
            Name = "LO_BananaPeel";
            Position = position;
            Size = new Vector3(12, 0, 6);
            Collidable = true;
            Breakable = true;
            SaveToMap = false;
            Enemy_Collidable = false;
            Frame = frame;
        }

        public override void onCollision(string xz, Player entity)
        {
            // The Alive check limits the trip to one time, because after the first z-axis
            // collision the peel is dead and later calls do nothing.
            if (xz == "z" && Alive == true)
            {
                Alive = false;
                Game1.Particles.Add(new SmokePuffSmall(Position));
                Game1.player.DamageMe(Position, 1, 8);
                Game1.player.ButtFallTimer = 1000;
                // This runs after DamageMe and flips the sign of whatever DamageVelocity holds at
                // that point.
                Game1.player.DamageVelocity *= -1;
            }
        }

        public override void WeaponCollision(int damage, LevelObject.WeaponTypes damageType)
        {
            Alive = false;
            Game1.Particles.Add(new SmokePuffSmall(Position));
        }

        public override void Update(GameTime gameTime)
        {
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Frames sit side by side in 11-pixel columns starting at x 605, so Frame 2 reads x
            // 627. Subtracting Y from Z lifts the sprite by its height.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(605 + Frame * 11, 289, 11, 11), Color.White * Alpha, 0, new Vector2(5, 8), 4, Se, Position.Z + Zdepth);
            // The shadow always uses the cell at x 627, drawn at ground level (no Y offset) at 30%
            // alpha on a fixed depth of 4 plus Zdepth.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(627, 289, 11, 11), Color.White * 0.3f, 0, new Vector2(5, 8), 4, Se, 4 + Zdepth);
        }
    }
}
