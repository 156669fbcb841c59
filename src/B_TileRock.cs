/*
 * Moves a rock in a straight line. It deals 1 damage to a player who is not rolling, then vanishes
 * in a small smoke puff with a sound. Tile collision is skipped for its first 5 updates. Stop only
 * sets Stopped, and the next Update turns that into Die. The rock is also removed once it leaves
 * the level area.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class B_TileRock : Projectile
    {
        /// <summary>
        /// Counted in updates, so the first 5 updates skip CollisionX and CollisionZ.
        /// </summary>
        public int ignoreCollision = 5;

        public B_TileRock(Vector3 position, Vector3 velocity)
        {
            Size = new Point(6, 6);
            Position = position;
            Velocity = velocity;
        }

        public override void Update(GameTime gameTime)
        {
            if (ignoreCollision > 0)
            {
                ignoreCollision--;
            }
           

            if (Stopped)
            {
                Die();
            }
            else
            {
                Position.X += Velocity.X * Game1.TimeDelta;

                if (ignoreCollision < 1)
                {
                    CollisionX();
                }

                // Skips the Z step if the X collision stopped the rock.
                if (!Stopped)
                {
                    Position.Z += Velocity.Z * Game1.TimeDelta;

                    if (ignoreCollision < 1)
                    {
                        CollisionZ();
                    }
                }

                if (GetRectangle().Intersects(Game1.player.GetRectangle()))
                {
                    if (Game1.player.Rolling == false)
                    {
                        Die();
                        // The damage source is two velocity steps behind the rock.
                        Game1.player.DamageMe(Position - Velocity*2, 1, 8);
                    }
                }
            }

            // Unlike the orb, there is no margin here: crossing any level edge removes the rock.
            if (Position.X > Game1.CurrentLevel.Width * 64 || Position.X < 0 || Position.Z > Game1.CurrentLevel.Height * 64 || Position.Z < 0 || Alpha < 0)
            {
                Alive = false;
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {

            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(768, 368, 9, 9), Color.White * Alpha, Rotation, new Vector2(4.5F), 4, Se, Position.Z + Zdepth);
            // The shadow uses the fixed depth 5 + Zdepth, while the rock itself sorts by
            // Position.Z.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)(Position.Z)), new Rectangle(768, 368, 9, 9), Color.Black* 0.3F, Rotation, new Vector2(4.5F), 4, Se, 5 + Zdepth);
        }

        public override void Die()
        {
            if (Alive == true)
            {
                Alive = false;
                Game1.playSoundCue("ding_5", Position);

                Game1.Particles.Add(new SmokePuffSmall(Position));
            }
        }

        public override void Stop()
        {
            // Death is deferred to the next Update, which calls Die while Stopped is set.
            Stopped = true;
        }
    }
}
