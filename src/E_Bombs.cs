/*
 * Bomb item: a press with energy left spawns a Bomb that the player is already holding, switches
 * to a pick-up pose and slows movement; with no energy it flashes the energy gauge. The bomb is
 * placed at the origin and made non-collidable. It is tied to the player through PickedObject and
 * its own PickedUp flag. A press costs 30 energy. Release only sets a 100 ms recharge before
 * base.Released.
 */
using Steamworks;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class E_Bombs : EquipableItem
    {
        public E_Bombs()
            : base()
        {
            Name = "Bombs";
            ListType = ItemList.Bombs;
        }

        public override void Pressed()
        {
            if (Game1.player.Energy > 0)
            {
                Game1.player.HoldingBomb = true;

                // Facing codes: 1 is up and 3 is down, while 2 and 4 share the side pose; any
                // other value leaves the animation unchanged.
                if (Game1.player.Direction == 1)
                {
                    Game1.player.CurrentAnimation = Player.Animations.PickUp_Up;
                }
                else if (Game1.player.Direction == 2)
                {
                    Game1.player.CurrentAnimation = Player.Animations.PickUp_Side;
                }
                else if (Game1.player.Direction == 3)
                {
                    Game1.player.CurrentAnimation = Player.Animations.PickUp_Down;
                }
                else if (Game1.player.Direction == 4)
                {
                    Game1.player.CurrentAnimation = Player.Animations.PickUp_Side;
                }

                Game1.player.SlowPlayer = true;
                Game1.player.PuttingDown = false;

                // Frame 3 and Timer 0 are set directly because this Pressed doesn't call
                // base.Pressed, which would reset Frame to 0. HoldDownTimer is zeroed below for
                // the same reason.
                Game1.player.Frame = 3;
                Game1.player.Timer = 0;

                Game1.player.PickedUpObject = true;

                Vector3 _origin = new Vector3(0, 0, 0);


                Bomb _bomb = new Bomb(_origin, _origin);
                _bomb.Collidable = false;

                Game1.player.PickedObject = _bomb;
                _bomb.PickedUp = true;
                Game1.CurrentLevel.LevelObjects.Add(_bomb);

                HoldDownTimer = 0;

                Game1.playSoundCue("blank017");

                RechargeTimer = 100;

                Game1.player.RemoveEnergy(30);

                Game1.player.SwordSwipeNumber++;
                Game1.player.SwordSwipeNumberObj++;
            }
            else
            {
                Game1.Gui.FlashEnergy();
            }
        }

        public override void Released()
        {
            RechargeTimer = 100;
            base.Released();
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
        }
    }
}
