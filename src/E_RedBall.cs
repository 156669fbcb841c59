/*
 * Throws a red ball in the facing direction, but only when the level holds no RedBall already. The
 * ball starts 32 units above the player, moving 7 upward and 110 to 130 forward, with a sideways
 * drift between −20 and 20.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Dynamic;

namespace BlossomTales2
{
    public class E_RedBall : EquipableItem
    {
        public E_RedBall()
        {
            Name = "RedBall";
            ListType = ItemList.GoldCoin;
        }

        public override void Pressed()
        {
            // Any existing RedBall blocks the throw, so a press never adds a second one.
            bool spawn = true;

            foreach (LevelObject levelObject in Game1.CurrentLevel.LevelObjects)
            {
                if (levelObject is RedBall)
                {
                    spawn = false;
                }
            }

            if (spawn)
            {
                // This default covers direction 1 and any value other than 2, 3 or 4; forward here
                // is negative Z.
                Microsoft.Xna.Framework.Vector3 Velocity = new Microsoft.Xna.Framework.Vector3(Game1.RandomFloat(-20, 20, 10), 7, -Game1.RandomFloat(110, 130, 10)); //UP

                if (Game1.player.Direction == 2)
                {
                    Velocity = new Microsoft.Xna.Framework.Vector3(Game1.RandomFloat(110, 130, 10), 7, Game1.RandomFloat(-20, 20, 10));
                }
                else if (Game1.player.Direction == 3)
                {
                    Velocity = new Microsoft.Xna.Framework.Vector3(Game1.RandomFloat(-20, 20, 10), 7, Game1.RandomFloat(110, 130, 10));
                }
                else if (Game1.player.Direction == 4)
                {
                    // Direction 4 throws toward negative X, mirroring direction 2's positive X.
                    Velocity = new Microsoft.Xna.Framework.Vector3(-Game1.RandomFloat(110, 130, 10), 7, Game1.RandomFloat(-20, 20, 10));
                }

                Game1.CurrentLevel.LevelObjects.Add(new RedBall(Game1.player.Position + new Microsoft.Xna.Framework.Vector3(0, 32, 0), Velocity));
            }
        }

        public override void Released()
        {
            base.Released();
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
        }
    }
}
