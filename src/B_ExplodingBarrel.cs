/*
 * A lobbed barrel that arcs under its own gravity, slides with slight friction and explodes when
 * it lands or is stopped. Update moves it along X and then Z with wall checks, adds falling speed
 * to its height, and sends both landing and Stop through Die, which plays the blast once. Leaving
 * the level only clears Alive, so no blast is shown then.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
    public class B_ExplodingBarrel : Projectile
    {
        /// <summary>
        /// Wall checks are skipped until this countdown reaches zero. Starting from 5, it hits 0 on
        /// the fifth Update, so walls are ignored for the first four updates.
        /// </summary>
        public int ignoreCollision = 5;
        public B_ExplodingBarrel(Vector3 position, Vector3 velocity)
        {
            Size = new Point(6, 6);
            this.Position = position;
            this.Velocity = velocity;
        }
        public override void Update(GameTime gameTime)
        {
            if (ignoreCollision > 0)
                ignoreCollision--;

            Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
            if (Timer > 80f)
            {
                Timer = 0f;
                Frame++;
                if (Frame > 1)
                {
                    Frame = 0;
                }
            }
            // Stop only raises the flag, so the blast happens here on the following Update.
            if (Stopped)
            {
                Die();
            }
            else
            {

                Position.X += (Velocity.X * Game1.TimeDelta);
                if (ignoreCollision < 1)
                    CollisionX();
                if (!Stopped)
                {
                    Position.Z += (Velocity.Z * Game1.TimeDelta);
                    if (ignoreCollision < 1)
                        CollisionZ();
                }

                // Gravity works per update: from an upward speed of 3, Y peaks after 12 updates,
                // and the fall speed stops growing at -6. Height is not scaled by TimeDelta.
                if (Velocity.Y > -6f)
                    Velocity.Y -= 0.25f;
                Position.Y += Velocity.Y;
                if (Position.Y < 0)
                {
                    Position.Y = 0;
                    Velocity = Vector3.Zero;
                    this.Die();
                }

                Velocity.X *= 0.99f;
                Velocity.Z *= 0.99f;
            }

            // The bounds are the level size in 64-pixel tiles, and removal here is silent, with no
            // explosion.
            if (Position.X > (Game1.CurrentLevel.Width * 64) || Position.X < 0 || Position.Z > (Game1.CurrentLevel.Height * 64) || Position.Z < 0 || Alpha < 0f)
            {
                Alive = false;
            }

           
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(657 + (Frame * 11), 285, 11, 15), Color.White * Alpha, 0f, new Vector2(5, 11), 4f, Se, Position.Z + Zdepth);
            // The shadow stays at the ground position, while the body above is raised by its
            // height.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(641, 289, 11, 7), Color.White * 0.3f, 0f, new Vector2(5, 3), 4f, Se, 4f + Zdepth);
        }
        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y - 24), new Rectangle(681 + 2, 273 + 0, 32, 30), Color.White * 0.5f, 0f, new Vector2((32f/2), (32f/2)), 4f, Se, 0);
        }
        public override void Die() {
            // The Alive guard keeps a second call from replaying the sound or adding another
            // explosion.
            if (Alive == true)
            {
                Alive = false;
                Game1.playSoundCue("blank058");
                Game1.Particles.Add(new BombExplode(Position, true));
            }
        }
        public override void Stop()
        {
            Stopped = true;
        }
    }
}
