/*
 * Gives the player a companion falcon and, on a press, sends it at the nearest enemy. Constructing
 * the item makes sure the current level holds a PlayerFalcon, so Game1.CurrentLevel and
 * Game1.player must already be set by then. Pressed spends energy only when a target is found, and
 * hands that target to every PlayerFalcon in the level. While any Tomahawk projectile is in
 * flight, a press does nothing at all.
 */
using System;
using System.Dynamic;

namespace BlossomTales2
{
    public class E_Falcon : EquipableItem
    {
        public E_Falcon()
        {
            Name = "Falcon";
            RechargeTimeDefault = 500;
            ListType = ItemList.Falcon;

            // Only one PlayerFalcon is added this way: if the level already has one, constructing
            // another item adds nothing. A new falcon starts 32 units toward negative X from the
            // player.
            bool Add = true;

            foreach (LevelObject Object in Game1.CurrentLevel.LevelObjects)
            { 
                if(Object is PlayerFalcon)
                {
                    Add = false;
                }
            }

            if(Add)
            {
                Game1.CurrentLevel.LevelObjects.Add(new PlayerFalcon(Game1.player.Position + new Microsoft.Xna.Framework.Vector3(-32, 0, 0)));
            }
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
                    // Starting at 500 means only enemies under 500 units away, after truncating to
                    // int, can be picked. With strict less-than, the first of several equally
                    // distant enemies wins.
                    int ShortestDistance = 500;
                    int ClosestEnemy = -1;

                    for (int Y = 0; Y < Game1.CurrentLevel.Enemies.Count; Y++)
                    {
                        if (Game1.CurrentLevel.Enemies[Y].CanAttack())
                        {
                            int CurrenctEnemyDistance = (int)Microsoft.Xna.Framework.Vector2.Distance(Game1.player.PositionV2(), Game1.CurrentLevel.Enemies[Y].PositionV2());

                            if (CurrenctEnemyDistance < ShortestDistance)
                            {
                                ShortestDistance = CurrenctEnemyDistance;
                                ClosestEnemy = Y;
                            }
                        }
                    }

                    if (ClosestEnemy != -1)
                    {
                        Game1.playSoundCue("blank193");

                        foreach (LevelObject Falcon in Game1.CurrentLevel.LevelObjects)
                        {
                            if(Falcon is PlayerFalcon)
                            {
                                ((PlayerFalcon)(Falcon)).AttackEnemies(Game1.CurrentLevel.Enemies[ClosestEnemy]);
                            }
                        }

                        Game1.player.bounce(4.2f, 0.1f, 1);
                        RechargeTimer = 100;
                        Game1.player.RemoveEnergy(20);
                    }

                    // Reached whether or not a target was found, but not while a Tomahawk is in
                    // flight or when energy is spent.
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
        /// Maps an angle in radians to a unit vector with 0 pointing to negative Y, so π/2 gives
        /// about (1, 0). VectorToAngle is its inverse and returns angles in (−π, π].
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
