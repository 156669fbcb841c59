/*
 * Carries only a name and list type. Every override defers to EquipableItem and Draw draws
 * nothing, so using the flower has no effect of its own here.
 */
using System.Dynamic;

namespace BlossomTales2
{
    public class E_ResurrectionFlower : EquipableItem
    {
        public E_ResurrectionFlower()
        {
            Name = "Resurrection Flower";
            ListType = ItemList.ResurrectionFlower;   
        }

        public override void Pressed()
        {
            base.Pressed();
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
    }
}
