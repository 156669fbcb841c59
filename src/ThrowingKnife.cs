/*
 * A knife projectile that flies in a straight line across the ground plane, spinning through eight
 * 15 px frames, with a shadow drawn beneath it. Update moves it on X and then Z with wall
 * collision, and a stopped knife bursts into a giblet through Die. Touching the player deals
 * damage and always ends the knife.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class ThrowingKnife : Projectile
    {
        public ThrowingKnife(Vector3 position, Vector3 velocity)
        {
            Size = new Point(10, 10);
            Position = position;
            Velocity = velocity;
        }

        public override void Update(GameTime gameTime)
        {
            this.tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
            if (this.Stopped)
            {
                this.Die();
                return;
            }
            // Each frame lasts 40 ms over frames 0 to 7, a 320 ms spin.
            this.Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
            if (this.Timer > 40)
            {
                this.Timer = 0f;
                this.Frame++;
                if (this.Frame > 7)
                {
                    this.Frame = 0;
                }
            }
            this.Position.X += this.Velocity.X * Game1.TimeDelta;
            this.CollisionX();
            // Z still moves after an X collision here; Stopped is only checked at the start of the
            // next update.
            this.Position.Z += this.Velocity.Z * Game1.TimeDelta;
            this.CollisionZ();
            if (this.GetRectangle().Intersects(Game1.player.GetRectangle()))
            {
                Game1.player.DamageMe(Position - Velocity, 1, 8f, false);
                // Die, and with it the giblet, runs only when the player's DamageTimer is under
                // 200. Otherwise the knife just vanishes, because Alive is cleared either way.
                if (Game1.player.DamageTimer < 200)
                    Die();
                Alive = false;
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The knife is drawn 20 px above its ground point. The second draw puts a faint
            // black copy at ground level as its shadow.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)this.Position.X, (int)this.Position.Z - 20), new Microsoft.Xna.Framework.Rectangle(676 + this.Frame * 15, 256, 15, 15), Microsoft.Xna.Framework.Color.White, 0f, new Vector2(8f), this.Scale, this.Se, this.Position.Z + this.Zdepth);
            // The shadow's depth is fixed at 5 + Zdepth rather than following Z.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)this.Position.X, (int)this.Position.Z), new Microsoft.Xna.Framework.Rectangle(676 + this.Frame * 15, 256, 15, 15), Microsoft.Xna.Framework.Color.Black * 0.2f, 0f, new Vector2(8f), this.Scale, this.Se, 5f + this.Zdepth);
        }

        public override void Die()
        {
            if (Alive)
            {
                Alive = false;
                // The giblet is thrown with a random velocity. Alive is cleared first, so the
                // burst happens once.
                Game1.Particles.Add(new Giblet(Position, GetRandomVelocity(4, 7, 3, 6), 76, true, false));
            }
        }
    }
}
