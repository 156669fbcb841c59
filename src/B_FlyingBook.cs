/*
 * A book projectile that hovers in place while playing a wind-up animation, then flies in a
 * straight line toward the player and breaks on contact or when stopped. The private state picks
 * the phase. State 0 runs the wind-up frames and aims Velocity once at its end. State 1 loops the
 * flight frames, moves with wall checks and tests overlap with the player. Die plays a sound and a
 * smoke puff once.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
    public class B_FlyingBook : Projectile
    {
        /// <summary>
        /// Stays 0 while winding up and becomes 1 once the book is launched; it never returns to 0.
        /// </summary>
        private int state = 0;

        public B_FlyingBook(Vector3 position)
        {
            Size = new Point(16, 14);
            this.Position = position;
            Position.Y = 24f;
            this.IgnoreCollision = 30;
            // Picks one of four source rows, 0 to 3, which both phases of Draw use.
            Row = Game1.RandomNumber.Next(4);
        }
        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
            if (Stopped)
            {
                Die();
                return;
            }
            if (Position.Y > 32f)
                Position.Y--;
            if (state == 0)
            {
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Timer > 60f)
                {
                    Timer = 0f;
                    Frame++;
                    // Holding frame 5: the timer restarts at -300, so this frame lasts about 360
                    // ms instead of 60 before launch.
                    if (Frame == 5)
                    {
                        Timer = -300f;
                    }
                    if (Frame > 5)
                    {
                        Frame = 1;
                        state = 1;
                        // The aim is taken only here, so the book does not follow the player
                        // afterwards. Returning skips movement until the next Update.
                        Velocity = GetVelocityToPlayer(4f);
                        return;
                        
                    } 
                }
            }
            else
            {
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Timer > 60f)
                {
                    Timer = 0f;
                    Frame++;
                    if (Frame > 5)
                    {
                        Frame = 0;
                    }
                }

                // The countdown runs only in flight: from 30, wall checks start on the 30th flight
                // update.
                if (IgnoreCollision > 0)
                    IgnoreCollision--;


                Position.X += (Velocity.X * Game1.TimeDelta);
                if (IgnoreCollision < 1)
                    CollisionX();
                if (!Stopped)
                {
                    Position.Z += (Velocity.Z * Game1.TimeDelta);
                    if (IgnoreCollision < 1)
                        CollisionZ();
                }


                Rectangle one = Game1.player.GetRectangle();

                Rectangle two = GetRectangle();

                if (one.Intersects(two))
                {
                    this.Die();
                    // The damage source is one step back along the path, Position minus Velocity.
                    Game1.player.DamageMe(Position - Velocity, 1, 8f, false);
                }
                
                
            }
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            if (state == 0)
            {
                // Wind-up frames are 5 pixels wide and flight frames are 18 wide, each picked by
                // Frame and Row.
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(752 + (Frame * (5)), 656 + (Row * 16), 5, 16), Color.White * Alpha, Rotation, new Vector2(3, 8), Scale, Se, Position.Z + 16f + Zdepth);
            }
            else
            {
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(784 + (Frame * 18), 656 + (Row * 17), 18, 17), Color.White * Alpha, Rotation, new Vector2(9, 9), Scale, Se, Position.Z + 16f + Zdepth);
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(816, 70, 16, 10), Color.White * 0.3f, 0f, new Vector2(8, 4), Scale, Se, 5f + Zdepth);
            }
		}
        public override void Die() {
            if (Alive == true)
            {
                Alive = false;
                Game1.playSoundCue("blank156", Position);
                Game1.Particles.Add(new SmokePuff(Position, 3f, 3f, false));
            }
        }

    }
}
