/*
 * Placeholder for an empty slot: pressing does nothing, and its Update override skips the base
 * recharge countdown, so RechargeTimer never changes here.
 */
using Steamworks;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class E_Empty : EquipableItem
    {
        public E_Empty()
            : base()
        {
            Name = "Empty";
        }

        public override void Pressed()
        {
        }

        public override void Update(GameTime gameTime)
        {
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
        }
    }
}
