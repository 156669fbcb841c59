/*
 * Boomerang item: a press throws one Boomerang projectile in the facing direction. It fires only
 * when energy is above zero and no Boomerang is already in Game1.Projectiles, so only one can be
 * out at a time. A throw shakes the controller, plays a sound, costs 20 energy and sets a 100 ms
 * recharge. Without energy the gauge flashes, and a blocked throw does nothing at all.
 */
using System;
using Steamworks;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class E_Boomerang : EquipableItem
    {
        public E_Boomerang()
            : base()
        {
            Name = "Boomerang";
            ListType = ItemList.Boomerang;
        }

        public override void Pressed()
        {
            if (Game1.player.Energy > 0)
            {
                bool _canshoot = true;

                // The loop scans every projectile rather than stopping at the first match; any
                // Boomerang found blocks the throw.
                foreach (Projectile pro in Game1.Projectiles)
                {
                    if (pro is Boomerang)
                    {
                        _canshoot = false;
                    }
                }

                if (_canshoot)
                {
                    Game1.player.SwordSwipeNumber++;
                    Game1.player.SwordSwipeNumberObj++;
                    Game1.ControllerShaker.Shake(0.6f, 800, 0.05f);
                    Game1.playSoundCue("pickUp");

                    Vector3 direction = new Vector3(0, 0, 0);
                    // _addition is 0, so the speed is 14.5 along Z for up and down and 12 along X
                    // for the sides; up is negative Z and direction 4 is negative X.
                    float _addition = 0;

                    if (Game1.player.Direction == 1)
                    {
                        direction = new Vector3(0, 0, -14.5f - _addition);
                    }
                    else if (Game1.player.Direction == 2)
                    {
                        direction = new Vector3(12 + _addition, 0, 0);
                    }
                    else if (Game1.player.Direction == 3)
                    {
                        direction = new Vector3(0, 0, 14.5f + _addition);
                    }
                    else if (Game1.player.Direction == 4)
                    {
                        direction = new Vector3(-12 - _addition, 0, 0);
                    }

                    // The boomerang starts at the player's X and Z at height 32 and also receives
                    // the facing code.
                    Game1.Projectiles.Add(new Boomerang(new Vector3(Game1.player.Position.X, 32, Game1.player.Position.Z), direction, Game1.player.Direction));
                    RechargeTimer = 100;
                    Game1.player.RemoveEnergy(20);

                    base.Pressed();
                }
            }
            else
            {
                Game1.Gui.FlashEnergy();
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

        public Vector2 AngleToVector(float angle)
        {
            return new Vector2((float)Math.Sin(angle), -(float)Math.Cos(angle));
        }

        public float VectorToAngle(Vector2 vector)
        {
            return (float)Math.Atan2(vector.X, -vector.Y);
        }
    }
}
