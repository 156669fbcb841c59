/*
 * Casts a ring of fire around the player. A press with energy left freezes the player in a spell
 * with SpellTimer 700, adds two light orbs and twelve FireCircle particles placed around the
 * player's position, then takes 50 energy and sets the recharge timer. With no energy left, the
 * GUI's energy display flashes instead. Update and Released only defer to the base item.
 */
using System.Dynamic;

namespace BlossomTales2
{
    public class E_FireCircle : EquipableItem
    {
        public E_FireCircle()
        {
            Name = "Fire Ring";
        }

        public override void Pressed()
        {
            if(Game1.player.Energy > 0)
            {
                // Velocity is zeroed together with removing controls, so the player does not keep
                // sliding while the spell runs.
                Game1.player.PerformingSpell = true;
                Game1.player.SpellTimer = 700;
                Game1.player.RemovePlayerControls = true;
                Game1.player.Velocity = Microsoft.Xna.Framework.Vector3.Zero;
                Game1.player.SwordSwipeNumber++;
                Game1.player.SwordSwipeNumberObj++;

                Game1.makeLightOrb(Game1.player.Position, 10, 2, 0, 4);
                Game1.makeLightOrb(Game1.player.Position, 10, 1, 0, 4);

                // The first four circles sit 64 units away along ±X and ±Z and get 1 as their
                // second argument, unlike the other eight, which get 300.
                Game1.Particles.Add(new FireCircle(Game1.player.Position + new Microsoft.Xna.Framework.Vector3(64, 0, 0), 1, 0.4f, true));              
                Game1.Particles.Add(new FireCircle(Game1.player.Position + new Microsoft.Xna.Framework.Vector3(-64, 0, 0), 1, 0.4f, true));
                Game1.Particles.Add(new FireCircle(Game1.player.Position + new Microsoft.Xna.Framework.Vector3(0, 0, -64), 1, 0.4f, true));
                Game1.Particles.Add(new FireCircle(Game1.player.Position + new Microsoft.Xna.Framework.Vector3(0, 0, 64), 1, 0.4f, true));

                // Diagonal group: the four (±64, ±64) corners around the player.
                Game1.Particles.Add(new FireCircle(Game1.player.Position + new Microsoft.Xna.Framework.Vector3(64, 0, 64), 300, 0.4f, true));
                Game1.Particles.Add(new FireCircle(Game1.player.Position + new Microsoft.Xna.Framework.Vector3(64, 0, -64), 300, 0.4f, true));
                Game1.Particles.Add(new FireCircle(Game1.player.Position + new Microsoft.Xna.Framework.Vector3(-64, 0, -64), 300, 0.4f, true));
                Game1.Particles.Add(new FireCircle(Game1.player.Position + new Microsoft.Xna.Framework.Vector3(-64, 0, 64), 300, 0.4f, true));

                // Outer group, 112 units out along each axis. Together the three groups place 4 +
                // 4 + 4 = 12 circles.
                Game1.Particles.Add(new FireCircle(Game1.player.Position + new Microsoft.Xna.Framework.Vector3(112, 0, 0), 300, 0.4f, true));
                Game1.Particles.Add(new FireCircle(Game1.player.Position + new Microsoft.Xna.Framework.Vector3(-112, 0, 0), 300, 0.4f, true));
                Game1.Particles.Add(new FireCircle(Game1.player.Position + new Microsoft.Xna.Framework.Vector3(0, 0, -112), 300, 0.4f, true));
                Game1.Particles.Add(new FireCircle(Game1.player.Position + new Microsoft.Xna.Framework.Vector3(0, 0, 112), 300, 0.4f, true));

                RechargeTimer = 100;
                Game1.player.RemoveEnergy(50);

                base.Pressed();
            }
            else
            {Game1.Gui.FlashEnergy(); }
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
