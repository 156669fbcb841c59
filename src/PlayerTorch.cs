/*
 * Short-lived effect with no sprite of its own that switches on nearby objects. Update advances a
 * frame every 70 ms of time scaled by Game1.TimeDelta. On the first advance it tests a 32x32 area
 * around Position against the current level's objects, turning on FirePot objects and setting
 * TallGrass at frame 0 to frame 1. After the fourth advance Alive is cleared. Draw is empty; only
 * Draw_Lights renders a glow.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
    public class PlayerTorch : Particle
    {
        // Spawn
        public PlayerTorch(Vector3 position)
        {
            Position = position;
            Zdepth = Game1.RandomFloat(0, 100, 100);
        }

        // Update
        public override void Update(GameTime gameTime)
        {
            Timer = Timer + (gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
            if (Timer > 70)
            {
                Frame = Frame + 1;
                Timer = 0;
                if (Frame > 3)
                {
                    Frame = 3;
                    Alive = false;
                }
                // Frame equals 1 only right after the first advance, so the object scan runs
                // exactly once per instance.
                if (Frame == 1)
                {
                    // The rectangle is centred on X and Z, the ground-plane coordinates, and
                    // ignores height.
                    var fire = new Rectangle(((int)Position.X) - 16, ((int)Position.Z) - 16, 32, 32);
                    for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                    {
                        if (Game1.CurrentLevel.LevelObjects[i] is FirePot)
                        {
                            var rect = Game1.CurrentLevel.LevelObjects[i].GetRectangle();
                            if (fire.Intersects(rect))
                            {
                                ((FirePot)Game1.CurrentLevel.LevelObjects[i]).TurnOn();
                            }
                        }
                        else if (Game1.CurrentLevel.LevelObjects[i] is TallGrass)
                        {
                            var rect = Game1.CurrentLevel.LevelObjects[i].GetRectangle();
                            // Only grass still at frame 0 is changed, so grass already at another
                            // frame is left as is.
                            if (fire.Intersects(rect) && Game1.CurrentLevel.LevelObjects[i].Frame == 0)
                            {
                                Game1.CurrentLevel.LevelObjects[i].Frame = 1;
                            }
                        }
                    }
                }
            }
        }

        // Draw
        public override void Draw(SpriteBatch spriteBatch)
        {

        }

        // Draw Lights
        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
            // Half-strength white glow drawn at 4x scale in the light pass.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(320, 64, 32, 32), Color.White * 0.5f, 0, new Vector2(16, 20), 4, SpriteEffects.None, 0);
        }
    }
}
