/*
 * Lets the player play the guitar while the button is held. Pressed pins the player in place,
 * switches to the Guitar animation and empties MusicSong for a new tune. Released unpins the
 * player, faces direction 3 and resets through ClearPlayer. The angle helpers convert between
 * radians and unit vectors, with 0 pointing toward negative Y.
 */
using System;
using System.Dynamic;

namespace BlossomTales2
{
    public class E_Guitar : EquipableItem
    {
        public E_Guitar()
        {
            Name = "Guitar";
            ListType = ItemList.Guitar;
            RechargeTimeDefault = 2000;
        }

        public override void Pressed()
        {
            Game1.player.LockPosition = true;
            Game1.player.CurrentAnimation = Player.Animations.Guitar;
            Game1.player.MusicSong.Clear();
            // HasMoved starts false for each new performance.
            Game1.player.HasMoved = false;

            base.Pressed();
        }

        public override void Released()
        {
            Game1.player.LockPosition = false;
            Game1.player.Direction = 3;
            Game1.player.ClearPlayer();

            base.Released();
        }

        public override void Update(Microsoft.Xna.Framework.GameTime gameTime)
        {
            base.Update(gameTime);
        }

        public override void Draw(Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch)
        {
        }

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
