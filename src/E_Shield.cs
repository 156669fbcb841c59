/*
 * Raises a shield while the button is held. The constructor picks the list type from
 * Player.ShieldLevel, so Game1.player must exist when the item is made. Pressed locks the facing,
 * slows the player and plays the shield animation that matches the direction. Released undoes all
 * three.
 */
using System.Dynamic;

namespace BlossomTales2
{
    public class E_Shield : EquipableItem
    {
        public E_Shield()
        {
            Name = "Shield";
            ListType = ItemList.Shield;

            // Level 1 shows as WoodShield and 3 as MirrorShield. Any other level, 2 included,
            // keeps ItemList.Shield.
            if (Game1.player.ShieldLevel == 1)
            {
                ListType = ItemList.WoodShield;
            }

            if (Game1.player.ShieldLevel == 3)
            {
                ListType = ItemList.MirrorShield;
            }
        }

        public override void Pressed()
        {
            // The shield only goes up while DamageTimer is below 400. Otherwise the press is
            // ignored and the base handling is skipped.
            if (Game1.player.DamageTimer < 400)
            {
                Game1.player.LockDirection = true;
                Game1.player.SlowPlayer = true;
                Game1.playSoundCue("ding_2");
                Game1.ControllerShaker.Shake(0.8f, 500, 0.02f);

                if (Game1.player.Direction == 1)
                {
                    Game1.player.CurrentAnimation = Player.Animations.Shield_Up;
                }
                else if (Game1.player.Direction == 2)
                {
                    Game1.player.CurrentAnimation = Player.Animations.Shield_Side;
                }
                else if (Game1.player.Direction == 3)
                {
                    Game1.player.CurrentAnimation = Player.Animations.Shield_Down;
                }
                else if (Game1.player.Direction == 4)
                {
                    // Directions 2 and 4 share Shield_Side. Any other direction value leaves the
                    // current animation unchanged.
                    Game1.player.CurrentAnimation = Player.Animations.Shield_Side;
                }

                base.Pressed();
            }         
        }

        public override void Down()
        {
            // HoldDownTimer counts the Down calls while the shield is held.
            HoldDownTimer++;

            base.Down();
        }

        public override void Released()
        {
            // Runs even when Pressed was refused, so the player is always left unlocked, at normal
            // speed and idle.
            Game1.player.LockDirection = false;
            Game1.player.SlowPlayer = false;
            Game1.player.CurrentAnimation = Player.Animations.Idle;
            Game1.playSoundCue("ding_3");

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
