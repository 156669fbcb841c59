/*
 * Throws a homing tomahawk at the nearest attackable enemy in the direction the player faces. Only
 * one Tomahawk projectile may be in flight; while one exists, a press does nothing. Candidate
 * enemies must lie within a 140-degree sector around the facing direction and closer than 500
 * units. The closest gets the projectile, spawned at height 24, and the throw bounces the player,
 * sets the recharge timer and costs 20 energy. Without energy, the energy display flashes.
 */
using System;
using System.Dynamic;

namespace BlossomTales2
{
    public class E_Tomahawk : EquipableItem
    {
        public E_Tomahawk()
        {
            Name = "Tomahawk";
            ListType = ItemList.Tomahawk;
        }

        public override void Pressed()
        {
            if (Game1.player.Energy > 0)
            {
                bool Proceed = true;

                foreach (Projectile Projectile in Game1.Projectiles)
                {
                    if (Projectile is Tomahawk)
                    {
                        Proceed = false;
                    }
                }

                if (Proceed)
                {
                    int ShortestDistance = 500;
                    int ClosestEnemy = -1;

                    for (int Y = 0; Y < Game1.CurrentLevel.Enemies.Count; Y++)
                    {
                        if (Game1.CurrentLevel.Enemies[Y].CanAttack())
                        {
                            // VectorToAngle measures clockwise from negative Z. An enemy 10 toward
                            // +X and 10 toward negative Z of the player gives atan2(10, 10) = 45°,
                            // which falls in both the direction 1 and direction 2 sectors.
                            float EnemyAngle = VectorToAngle(new Microsoft.Xna.Framework.Vector2(Game1.CurrentLevel.Enemies[Y].Position.X - Game1.player.Position.X, Game1.CurrentLevel.Enemies[Y].Position.Z - Game1.player.Position.Z));

                            EnemyAngle = Microsoft.Xna.Framework.MathHelper.ToDegrees(EnemyAngle);

                            // Atan2 returns −180 to 180 degrees here. Adding 360 to negatives puts
                            // every angle in 0 to 360 for the sector tests.
                            if (EnemyAngle < 0)
                            {
                                EnemyAngle += 360;
                            }

                            bool ProceedWithFacing = false;

                            // The four sectors are each 140° wide and overlap their neighbours by
                            // 50°: 290–70 for direction 1, 20–160 for 2, 110–250 for 3, and
                            // 200–340 for 4. The bounds are strict, so exactly 290° or 70° does
                            // not count for direction 1.
                            if (EnemyAngle > 290 || EnemyAngle < 70)
                            {
                                if (Game1.player.Direction == 1)
                                {
                                    ProceedWithFacing = true;
                                }
                            }

                            if (EnemyAngle > 20 && EnemyAngle < 160)
                            {
                                if (Game1.player.Direction == 2)
                                {
                                    ProceedWithFacing = true;
                                }
                            }

                            if (EnemyAngle > 110 && EnemyAngle < 250)
                            {
                                if (Game1.player.Direction == 3)
                                {
                                    ProceedWithFacing = true;
                                }
                            }

                            if (EnemyAngle > 200 && EnemyAngle < 340)
                            {
                                if (Game1.player.Direction == 4)
                                {
                                    ProceedWithFacing = true;
                                }
                            }

                            if (ProceedWithFacing)
                            {
                                int CurrenctEnemyDistance = (int)Microsoft.Xna.Framework.Vector2.Distance(Game1.player.PositionV2(), Game1.CurrentLevel.Enemies[Y].PositionV2());

                                // Strict less-than keeps the first enemy found among equally
                                // distant ones.
                                if (CurrenctEnemyDistance < ShortestDistance)
                                {
                                    ShortestDistance = CurrenctEnemyDistance;
                                    ClosestEnemy = Y;
                                }
                            }
                        }
                    }

                    if (ClosestEnemy != -1)
                    {
                        Game1.Projectiles.Add(new Tomahawk(new Microsoft.Xna.Framework.Vector3(Game1.player.Position.X, 24, Game1.player.Position.Z), Game1.CurrentLevel.Enemies[ClosestEnemy]));
                        Game1.player.bounce(4.2f, 0.1f, 1);
                        RechargeTimer = 100;
                        Game1.player.RemoveEnergy(20);
                    }

                    // Runs whenever no Tomahawk was in flight, whether or not a target was found.
                    base.Pressed();
                }
            }
            else
            { Game1.Gui.FlashEnergy(); }
        }

        public override void Released()
        {
            base.Released();
        }

        public override void Update(Microsoft.Xna.Framework.GameTime gameTime)
        {
            base.Update(gameTime);
        }

        public override void Draw(Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch)
        {
        }

        /// <summary>
        /// Inverse of VectorToAngle: angle 0 gives (0, −1) and π/2 gives about (1, 0).
        /// </summary>
        public Microsoft.Xna.Framework.Vector2 AngleToVector(float angle)
        {
            return new Microsoft.Xna.Framework.Vector2((float)Math.Sin(angle), (float)(-Math.Cos(angle)));
        }

        public float VectorToAngle(Microsoft.Xna.Framework.Vector2 vector)
        {
            return (float)Math.Atan2(vector.X, -vector.Y);
        }
    }
}
