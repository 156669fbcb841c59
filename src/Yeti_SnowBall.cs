/*
 * A snowball lobbed in an arc: it slides across the ground plane with friction while gravity pulls
 * its height down. It bursts into white dust on reaching the ground, a wall or the player. Wall
 * checks are skipped for its first 30 updates.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class Yeti_SnowBall : Projectile
    {
        public Yeti_SnowBall(Vector3 position, Vector3 velocity)
        {
            Size = new Point(12, 8);
            Position = position;
            Velocity = velocity;
            // Counts down one per update, and walls are checked only once it reaches 0, from
            // update 30 on.
            IgnoreCollision = 30;
        }

        public override void Update(GameTime gameTime)
        {
            this.tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
            if (this.Stopped)
            {
                this.Die();
                return;
            }
            // Animation uses unscaled milliseconds: 80 ms per frame across frames 0 to 7.
            Timer += gameTime.ElapsedGameTime.Milliseconds;
            if (Timer > 80)
            {
                Frame++;
                Timer = 0f;
                if (Frame > 7)
                {
                    Frame = 0;
                }
            }
            if (IgnoreCollision > 0)
            {
                IgnoreCollision--;
            }
            // 1% drag per update, so horizontal speed halves after about 69 updates.
            Velocity.X *= .99f;
            Velocity.Z *= .99f;
            Position.X += Velocity.X * Game1.TimeDelta;
            if (IgnoreCollision < 1)
            {
                CollisionX();
            }

            if (!Stopped)
            {
                Position.Z += Velocity.Z * Game1.TimeDelta;
                if (IgnoreCollision < 1)
                {
                    CollisionZ();
                }
            }
            // Gravity subtracts 0.2 per update until the fall speed passes -10. For example,
            // starting from 0, the limit is reached after about 50 updates.
            if (Velocity.Y > -10)
            {
                Velocity.Y -= .2f;
            }
            Position.Y += Velocity.Y * Game1.TimeDelta;
            // Dropping below height 0 counts as landing.
            if (Position.Y < 0)
            {
                Die();
            }
            // Player hits only count while the ball is below height 32, so a ball flying higher
            // passes over.
            if (Position.Y < 32)
            {
                Rectangle rec = Game1.player.GetRectangle();
                Rectangle orbRec = GetRectangle();

                if (rec.Intersects(orbRec))
                {
                    Die();
                    // The damage source point is one velocity step behind the ball.
                    Game1.player.DamageMe(Position - Velocity, 1, 8);
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The ball is raised by its height. The second draw puts a fixed shadow tile at
            // ground level.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(672 + (Frame * 16), 400, 16, 16), Color.White * Alpha, Rotation, new Vector2(8, 12), Scale, Se, Position.Z + Zdepth);
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(800, 400, 16, 16), Color.White * Alpha, Rotation, new Vector2(8, 12), Scale, Se, 5 + Zdepth);
        }

        public override void Die()
        {
            if (Alive)
            {
                Alive = false;
                for (int i = 0; i < 20; i++)
                {
                    int dustSize = Game1.RandomNumber.Next(1, 3);
                    // Twenty white dust bits spread over X-20 to X+19, Z-8 to Z+7 and height 0 to
                    // 19, each 1 or 2 wide.
                    Game1.Particles.Add(new P_Dust(new Vector3(Game1.RandomNumber.Next((int)Position.X - 20, (int)Position.X + 20), Game1.RandomNumber.Next(0, 20), Game1.RandomNumber.Next((int)Position.Z - 8, (int)Position.Z + 8)), new Vector3(Game1.RandomFloat(-600, 600, 100), Game1.RandomFloat(-600, 600, 100), Game1.RandomFloat(-600, 600, 100)), new Vector3(dustSize, 0, dustSize), Color.White));

                }
            }
        }
    }
}
