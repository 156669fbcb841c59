/*
 * Invisible, non-colliding marker that speeds up nearby ghosts. Each update, every Ghost enemy
 * within a 2D distance of 80 gets three times the elapsed milliseconds added to its
 * integrateTimer. Draw renders nothing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class GhostKiller : LevelObject
    {
        public GhostKiller(Vector3 position)
        {
            Name = "GhostKiller";
            Position = position;
            Size = new Vector3(14, 0, 10);
            Collidable = false;
        }

        public override void Update(GameTime gameTime)
        {
          
            for (int s = 0; s < Game1.CurrentLevel.Enemies.Count; s++)
            {
                if (Game1.CurrentLevel.Enemies[s] is Ghost)
                {
                    // For example, a 16 ms update adds 48.
                    if (Vector2.Distance(this.PositionV2(), Game1.CurrentLevel.Enemies[s].PositionV2()) < 80)
                    {
                        ((Ghost)Game1.CurrentLevel.Enemies[s]).integrateTimer += gameTime.ElapsedGameTime.Milliseconds * 3;
                    }
                    
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
        }
    }
}
