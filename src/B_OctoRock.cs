/*
 * Moves a small rock thrown in an arc. X and Z move by horizontal velocity with 1% drag per tick,
 * and Velocity.Y falls to a cap of -7 to pull it down. Reaching height 0 ends it with a cue and a
 * water ripple. Leaving the level bounds ends it without any effect, as does a negative Alpha. Die
 * and Stop do nothing, and a Stopped rock keeps moving in X and height but not in Z.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class B_OctoRock : Projectile
    {
        public B_OctoRock(
            Vector3 position,
            Vector3 velocity)
        {
            this.Size = new Point(6, 6);
            this.Position = position;
            this.Velocity = velocity;
            
        }
        public override void Update(GameTime gameTime)
        {
            Position.X += Velocity.X * Game1.TimeDelta;

            // While Stopped the rock holds its Z and still moves in X and height.
            if (!Stopped)
            {                
                Position.Z += Velocity.Z * Game1.TimeDelta;
            }

            // Gravity is 0.3 per tick, down to -7, and is not scaled by TimeDelta, so the arc's
            // duration is counted in ticks.
            if (Velocity.Y > -7)
                Velocity.Y -= 0.3f;
            Position.Y += Velocity.Y;

            // The landing clears velocity and Alive and leaves the ripple at the landing point.
            if (Position.Y < 0)
            {
                Position.Y = 0;
                Velocity = Vector3.Zero;
                Alive = false;
                Game1.playSoundCue("blank185");
                Game1.Particles.Add(new WaterRipple(Position, 0, 4));
            }

            // Drag applies after movement: a speed of 5 drops to 4.95 for the next tick.
            Velocity.X *= 0.99f;
            Velocity.Z *= 0.99f;

            // Bounds use 64-unit tiles with no margin.
            if (Position.X > (Game1.CurrentLevel.Width * 64) ||
                Position.X < 0 ||
                Position.Z > (Game1.CurrentLevel.Height * 64) ||
                Position.Z < 0 ||
                Alpha < 0)
            {
                Alive = false;
            }
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            // The rock is drawn lifted by its height at four times scale.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(176, 208, 16, 16), Color.White * Alpha,
                                 0f, new Vector2(8, 8), 4, Se, Position.Z + Zdepth);

            // The shadow stays at ground level, drawn black at 30% opacity with a low fixed depth.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(176, 208, 16, 16), Color.Black * .3f,
                                 0f, new Vector2(8, 8), 4, Se, 4 + Zdepth);
        }
        public override void Die()
        {
        }

        public override void Stop()
        {
        }
    }
}
