/*
 * A large bomb blast particle. Construction fires every one-off effect at once: two shockwaves, a
 * camera shake, a white screen flash, particle explosions in white, orange and yellow, a light orb
 * raised 32 on Y and four scattered ground fires. Update then steps a ten-frame sprite animation.
 * Damage is applied only once, on the step that sets Frame to 1, so it lands roughly 60 ms after
 * spawn. That pulse uses one wide box for enemies and level objects and a smaller one for the
 * player, both centered on Position.X and Position.Z.
 */
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace BlossomTales2
{
    public class BombExplode_Double : Particle
    {
        /// <summary>
        /// Width and height of the enemy and object hit box. They are public, so a change made
        /// after construction still applies if it comes before the frame-1 pulse.
        /// </summary>
        public int xWidth = 200;
        public int xHeight = 180;

        public BombExplode_Double(Vector3 position)
        {

            Position = position;
            Zdepth = Game1.RandomFloat(1600, 1700, 100);
            // Both shockwaves sit at Y 0, below the blast, not at its height.
            Game1.Particles.Add(new Shockwave(new Vector3(Position.X, 0, Position.Z), 0, 8));
            Game1.Particles.Add(new Shockwave(new Vector3(Position.X, 0, Position.Z), 0, 30));
            Game1.Camera.Shake(10, 0.97f);
            Game1.fadeController.flashScreen_Lights(Color.White, null, 0f, 0.3f, 0.2f);
            Game1.makeParticleExplosion(Position, Color.White, 10, 20, 0.25f);
            Game1.makeParticleExplosion(Position, Color.Orange, 10, 20, 0.25f);
            Game1.makeParticleExplosion(Position, Color.Yellow, 10, 20, 0.25f);
            LightOrb newOrb;
            newOrb = new LightOrb(Position + new Vector3(0, 32, 0));
            newOrb.scaleThis(Game1.RandomNumber.Next(22, 30), 0.5f, true);
            Game1.Particles.Add(newOrb);
            for (int i = 0; i < 4; i++)
            {
                // Next's upper bound is exclusive, so each fire lands between -32 and 31 units
                // from the center on X and Z.
                GroundFire explodeFire = new GroundFire(Position + new Vector3(Game1.RandomNumber.Next(-32, 32), 0, Game1.RandomNumber.Next(-32, 32)));
                explodeFire.explosionSpeed = Game1.RandomFloat(2, 70, 1000);
                Game1.Particles.Add(explodeFire);
            }
        }

        public override void Update(GameTime gameTime)
        {
            Timer += gameTime.ElapsedGameTime.Milliseconds;
            // Frames advance on accumulated milliseconds rather than once per call. Timer is reset
            // to 0 rather than reduced, so any time past 60 is dropped.
            if (Timer > 60)
            {
                Frame++;
                Timer = 0;
                if (Frame > 9) 
                {
                    Alive = false;
                }
                if (Frame == 1)
                {
                    // This box is centered on the blast; with the defaults and a blast at X 500, Z
                    // 300 it is (400, 210, 200, 180).
                    Rectangle area = new Rectangle(
                            (int)Position.X - xWidth / 2,
                            (int)Position.Z - xHeight / 2,
                            xWidth, xHeight);
                    Rectangle temp;
                    for (int i = 0; i < Game1.CurrentLevel.Enemies.Count; i++)
                    {
                        temp = Game1.CurrentLevel.Enemies[i].GetRectangle();
                        if (area.Intersects(temp))
                        {
                            Game1.CurrentLevel.Enemies[i].UnavoidableDamage(Position, 6, 9);
                        }
                    }
                    // Because of the else-if chain, a BombableWall or BombableGeneric is only
                    // blown up and never also gets the Breakable weapon hit.
                    for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                    {
                        if (Game1.CurrentLevel.LevelObjects[i] is BombableWall)
                        {
                            temp = Game1.CurrentLevel.LevelObjects[i].GetRectangle();
                            if (area.Intersects(temp))
                            {
                                ((BombableWall)Game1.CurrentLevel.LevelObjects[i]).Blowup();
                            }
                        }
                        else if (Game1.CurrentLevel.LevelObjects[i] is BombableGeneric)
                        {
                            temp = Game1.CurrentLevel.LevelObjects[i].GetRectangle();
                            if (area.Intersects(temp))
                            {
                                ((BombableGeneric)Game1.CurrentLevel.LevelObjects[i]).Blowup();
                            }
                        }
                        else if (Game1.CurrentLevel.LevelObjects[i].Breakable)
                        {
                            temp = Game1.CurrentLevel.LevelObjects[i].GetRectangle();
                            if (area.Intersects(temp))
                            {
                                Game1.CurrentLevel.LevelObjects[i].WeaponCollision(4, LevelObject.WeaponTypes.Bomb);
                            }
                        }
                    }

                    // The player box is fixed at 96 by 80 and does not follow xWidth or xHeight.
                    area = new Rectangle((int)Position.X - 48, (int)Position.Z - 40, 96, 80);
                    temp = Game1.player.GetRectangle();
                    if (area.Intersects(temp))
                    {
                        Game1.player.DamageMe(Position, 1, 6, false);
                    }

                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Cells are 32 wide from x 512 on row 96, so Frame 9 reads x 800.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z),
                new Rectangle(512 + Frame * 32, 96, 32, 32),
                Color.White * Alpha, 0, new Vector2(16, 24), Scale, 0, (int)Position.Z + Zdepth);

        }
    }
}
