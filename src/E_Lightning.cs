/*
 * Strikes enemies near the player with lightning. A press with energy left starts a spell with
 * SpellTimer 200 and collects the indices of enemies inside a 600 by 500 box centred on the
 * player's X and Z. If there are any, it takes 60 energy and hits up to five of them, chosen at
 * random. Each strike adds lightning, particle and shockwave effects, deals 10 unavoidable damage
 * from the player's position and shakes the camera. With no enemy in range, only a sound cue plays
 * and no energy is spent.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;

namespace BlossomTales2
{
    public class E_Lightning : EquipableItem
    {
        public E_Lightning()
        {
            Name = "Lightning";
        }

        public override void Pressed()
        {
            if (Game1.player.Energy > 0)
            {
                Game1.player.PerformingSpell = true;
                Game1.player.SpellTimer = 200;               
                Game1.player.Velocity = Microsoft.Xna.Framework.Vector3.Zero;

                List<int> enemyIds = new List<int>();

                for (int i = 0; i < Game1.CurrentLevel.Enemies.Count; i++)
                {
                    // The box spans X−300 to X+299 and Z−250 to Z+249, because Rectangle.Contains
                    // includes the left and top edges but not the right and bottom ones.
                    Microsoft.Xna.Framework.Rectangle Enemy_Location = new Microsoft.Xna.Framework.Rectangle((int)Game1.player.Position.X - 300, (int)Game1.player.Position.Z - 250, 600, 500);

                    if (Enemy_Location.Contains((int)Game1.CurrentLevel.Enemies[i].Position.X, (int)Game1.CurrentLevel.Enemies[i].Position.Z))
                    {
                        enemyIds.Add(i);
                    }
                }

                if (enemyIds.Count > 0)
                {
                    Game1.player.RemoveEnergy(60);

                    // Removing each picked index keeps any enemy from being struck twice. With
                    // three enemies in range, three strikes land and the last two passes do
                    // nothing.
                    for (int y = 0; y < 5; y++)
                    {
                        if (enemyIds.Count > 0)
                        {
                            int id = Game1.RandomNumber.Next(enemyIds.Count);

                            Game1.Particles.Add(new LightningSpell(Game1.CurrentLevel.Enemies[enemyIds[id]].Position));
                            Game1.makeParticleExplosion(Game1.CurrentLevel.Enemies[enemyIds[id]].Position, Microsoft.Xna.Framework.Color.White, 10, 10, 0.3f);

                            Game1.Particles.Add(new Shockwave(Game1.CurrentLevel.Enemies[enemyIds[id]].Position, 0, 15, 0));

                            Game1.CurrentLevel.Enemies[enemyIds[id]].UnavoidableDamage(Game1.player.Position, 10, 0);

                            Game1.Camera.Shake(10, 0.95f);

                            enemyIds.RemoveAt(id);
                        }
                    }
                }
                else
                {
                    Game1.playSoundCue("blank129");
                }

                base.Pressed();
            }
            else
            { Game1.Gui.FlashEnergy(); }
        }

        public override void Update(Microsoft.Xna.Framework.GameTime gameTime)
        {
            base.Update(gameTime);
        }

        public override void Draw(Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch)
        {
        }
    }
}
