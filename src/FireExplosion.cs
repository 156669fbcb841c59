/*
 * A fire blast sprite that steps every 70 ms and ends once Frame passes 7. On the step that sets
 * Frame to 1, it hits everything in a 256 by 200 box centered on its X and Z. Enemies in the box
 * take ordinary DamageMe damage. Among level objects, only SwitchHit instances react, through a
 * Bomb-type WeaponCollision with 0 as its first argument.
 */
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace BlossomTales2
{
    public class FireExplosion : Particle
    {
        public FireExplosion(Vector3 position)
        {

            Position = position;
            Zdepth = Game1.RandomFloat(1600, 1700, 100);

        }

        public override void Update(GameTime gameTime)
        {
            Timer += gameTime.ElapsedGameTime.Milliseconds;
            if (Timer > 70)
            {
                Frame++;
                Timer = 0;
                if (Frame > 7)
                {
                    Alive = false;
                }
                if (Frame == 1)
                {
                    // For a blast at X 500, Z 300 this box is (372, 200, 256, 200).
                    Rectangle area = new Rectangle(
                            (int)Position.X - 128,
                            (int)Position.Z - 100,
                            256, 200);
                    Rectangle temp;
                    for (int i = 0; i < Game1.CurrentLevel.Enemies.Count; i++)
                    {
                        temp = Game1.CurrentLevel.Enemies[i].GetRectangle();
                        if (area.Intersects(temp))
                        {
                            Game1.CurrentLevel.Enemies[i].DamageMe(Position, 1, 6);
                        }
                    }
                    for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                    {
                        // No other kind of level object, breakable or not, is touched by this
                        // blast.
                        if (Game1.CurrentLevel.LevelObjects[i] is SwitchHit)
                        {
                            temp = Game1.CurrentLevel.LevelObjects[i].GetRectangle();
                            if (area.Intersects(temp))
                            {
                                ((SwitchHit)Game1.CurrentLevel.LevelObjects[i]).WeaponCollision(0, LevelObject.WeaponTypes.Bomb);
                            }
                        }
                    }
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Unlike the other explosions, this draw ignores Alpha and Scale, always using opaque
            // white at scale 4.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z),
                new Rectangle(512 + Frame * 32, 0, 32, 32),
                Color.White, 0, new Vector2(16, 24), 4, 0, (int)Position.Z + Zdepth);

        }
    }
}
