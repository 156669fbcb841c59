/*
 * Accordion item: holding the button pins the player in the accordion animation with an emptied
 * song buffer, and letting go frees movement and turns the player to face down. It costs no energy
 * and draws nothing, and its angle helpers treat 0 radians as straight up (negative Y).
 */
using System;
using Steamworks;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class E_Accordian : EquipableItem
    {
        public E_Accordian()
        {
            Name = "Accordian";
            ListType = ItemList.Accordian;
            RechargeTimeDefault = 2000;
        }

        public override void Pressed()
        {
            Game1.player.LockPosition = true;
            Game1.player.CurrentAnimation = Player.Animations.Accordian;
            Game1.player.MusicSong.Clear();
            Game1.player.HasMoved = false;

            base.Pressed();
        }

        public override void Released()
        {
            Game1.player.LockPosition = false;
            // Direction 3 is the down-facing code, so every release leaves the player facing down.
            Game1.player.Direction = 3;
            Game1.player.ClearPlayer();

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
            // Example: angle π/2 gives (1, 0) and angle 0 gives (0, -1); VectorToAngle undoes
            // this, since Atan2(1, 0) returns π/2.
            return new Vector2((float)Math.Sin(angle), -(float)Math.Cos(angle));
        }

        public float VectorToAngle(Vector2 vector)
        {
            return (float)Math.Atan2(vector.X, -vector.Y);
        }
    }
}
