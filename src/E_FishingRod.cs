using System.Dynamic;

namespace BlossomTales2
{
    /// <summary>
    /// Starts a fishing cast by resetting all lure and rope state on the player; the next press
    /// reels the lure in.
    /// </summary>
    public class E_FishingRod : EquipableItem
    {
        public E_FishingRod()
        {
            Name = "FishingRod";
            ListType = ItemList.FishingRod;
        }

        public override void Pressed()
        {
            // Pressed again while fishing, a landed lure is reeled back in (Player.UpdateFishing),
            // with the fish while it has bitten.
            if (Game1.player.CurrentAnimation == Player.Animations.Fishing)
            {
                if (Game1.player.LureState == 2)
                    Game1.player.LureState = 4;
                else if (Game1.player.LureState == 3)
                    Game1.player.LureState = 5;
                return;
            }

            // Casting is blocked while DamageTimer is 100 or more, and it is reset to 0 on a cast.
            if (Game1.player.DamageTimer < 100)
            {
                Game1.playSoundCue("hop_9");

                Game1.player.Se = Microsoft.Xna.Framework.Graphics.SpriteEffects.None;

                // Direction 4 faces left, so the sprite is mirrored; every other direction draws
                // unflipped.
                if (Game1.player.Direction == 4)
                {
                    Game1.player.Se = Microsoft.Xna.Framework.Graphics.SpriteEffects.FlipHorizontally;
                }

                Game1.player.CurrentAnimation = Player.Animations.Fishing;
                Game1.player.Frame = 0;
                Game1.player.Timer = 0;
                Game1.player.LureHeldDown = 0;
                // The lure starts at zero state, position and velocity, and old rope points are
                // cleared so no stale line is drawn.
                Game1.player.LurePosition = Microsoft.Xna.Framework.Vector3.Zero;
                Game1.player.LureVelocity = Microsoft.Xna.Framework.Vector3.Zero;
                Game1.player.LureState = 0;
                Game1.player.RopePositions.Clear();
                Game1.player.DamageTimer = 0;

                base.Pressed();
            }
        }

        public override void Down()
        {
            base.Down();
        }
    }
}
