/*
 * Fires a grapple hook in the direction the player faces. A press with energy left sets
 * Player.Grappling, adds a GrappleHook projectile moving 16 units per step along one axis, and
 * takes 10 energy. Otherwise the energy display flashes.
 */
using System.Dynamic;

namespace BlossomTales2
{
    public class E_GrappleHook : EquipableItem
    {
        public E_GrappleHook()
        {
            Name = "GrappleHook";
            RechargeTimeDefault = 400;
            ListType = ItemList.GrappleHook;
        }

        public override void Pressed()
        {
            if (Game1.player.Energy > 0)
            {
                Game1.player.Grappling = 1;

                // Direction 1, and any value other than 2, 3 or 4, fires toward negative Z.
                // Direction 2 fires +X, 3 fires +Z starting 8 units further along Z, and 4 fires
                // −X.
                Microsoft.Xna.Framework.Vector3 HookVelocity = new Microsoft.Xna.Framework.Vector3(0, 0, -16);
                Microsoft.Xna.Framework.Vector3 HookStart = new Microsoft.Xna.Framework.Vector3(0, 0, 0);

                if (Game1.player.Direction == 2)
                {
                    HookVelocity = new Microsoft.Xna.Framework.Vector3(16, 0, 0);
                }
                if (Game1.player.Direction == 3)
                {
                    HookVelocity = new Microsoft.Xna.Framework.Vector3(0, 0, 16);
                    HookStart = new Microsoft.Xna.Framework.Vector3(0, 0, 8);
                }
                if (Game1.player.Direction == 4)
                {
                    HookVelocity = new Microsoft.Xna.Framework.Vector3(-16, 0, 0);
                }

                Game1.playSoundCue("blank050");
                // The projectile gets the player's direction as well as its velocity and start
                // point.
                Game1.Projectiles.Add(new GrappleHook(Game1.player.Position + HookStart, HookVelocity, Game1.player.Direction));
                Game1.player.RemoveEnergy(10);
            }
            else
            {Game1.Gui.FlashEnergy(); }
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
