/*
 * Bee medallion: a press with any energy left spends 80 energy, plays two sound cues and adds
 * three BeePlayer objects to the current level near the player. With no energy left, the press
 * only flashes the energy gauge. The 500 ms recharge is set here and counted down by the base
 * Update.
 */
using Steamworks;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class E_BeeSwarm : EquipableItem
    {
        public E_BeeSwarm()
            : base()
        {
            Name = "BeeSwarm";
            RechargeTimeDefault = 500;
            ListType = ItemList.BeeMedallion;
        }

        public override void Pressed()
        {
            if (Game1.player.Energy > 0)
            {
                RechargeTimer = RechargeTimeDefault;

                Game1.player.RemoveEnergy(80);

                Game1.playSoundCue("blank149", this.Position);
                Game1.playSoundCue("poof");

                for (int i = 0; i < 3; i++)
                {
                    // Each bee gets random X and Z offsets from Next(-48, 48), so -48 to 47, at
                    // the player's own height.
                    BeePlayer _bee = new BeePlayer(Game1.player.Position + new Vector3(Game1.RandomNumber.Next(-48, 48), 0, Game1.RandomNumber.Next(-48, 48)));
                    Game1.CurrentLevel.LevelObjects.Add(_bee);
                }
            }
            else
            {
                Game1.Gui.FlashEnergy();
            }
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
