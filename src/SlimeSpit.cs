/*
 * An arcing projectile that flies under gravity, loses horizontal speed over time, and bursts into
 * green dust and a puddle when it stops against a wall, drops below height zero or touches the
 * player. Update moves it one axis at a time through the inherited wall checks. Draw shows a head,
 * two trailing blobs placed back along its velocity, and a shadow on the ground.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class SlimeSpit : Projectile
    {
        public SlimeSpit(Vector3 position, Vector3 velocity)
        {   
            Size = new Point(8, 8);
            Position = position;
            Velocity = velocity;

            // For the first 20 updates the wall checks are skipped, so a spit launched next to a
            // wall is not stopped at once.
            IgnoreCollision = 20;
        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);

            // A stop from an earlier update ends the spit before it moves again.
            if (Stopped) { Die(); return; }

            // Frames advance every 80 ms of real time, since this timer is not scaled by
            // TimeDelta, and cycle through the six frames 0 to 5.
            Timer += gameTime.ElapsedGameTime.Milliseconds;
            if (Timer > 80f)
            {
                Frame++;
                Timer = 0f;
                if (Frame > 5) Frame = 0;
            }

            if (IgnoreCollision > 0) IgnoreCollision--;

            // Horizontal speed loses 1% per update, so after 100 updates about 37% of it remains.
            Velocity.X *= .99f;
            Velocity.Z *= .99f;

            Position.X += Velocity.X * Game1.TimeDelta;
            if (IgnoreCollision < 1)
                CollisionX();

            // The Z step is skipped when the X step already hit a wall.
            if (!Stopped)
            {
                Position.Z += Velocity.Z * Game1.TimeDelta;
                if (IgnoreCollision < 1)
                    CollisionZ();
            }

            // Gravity adds -0.2 per update until the fall speed reaches -10. A spit launched with
            // Y velocity 4 peaks after 20 updates.
            if (Velocity.Y > -10f)
                Velocity.Y -= .2f;

            Position.Y += Velocity.Y * Game1.TimeDelta;

            // Die does not return here, so the player check below still runs. The Alive guard in
            // Die keeps the effects from spawning twice.
            if (Position.Y < 0f)
                Die();

            // Only a spit lower than 32 can hit the player. The hit source passed to DamageMe is
            // one velocity step behind the spit.
            if (Position.Y < 32f)
            {
                Rectangle r = Game1.player.GetRectangle();
                Rectangle b = GetRectangle();
                if (r.Intersects(b))
                {
                    Die();
                    Game1.player.DamageMe(Position - Velocity, 1, 8f, false);
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The two trailing blobs sit 7 and 4 velocity steps behind the head. Each comes from a
            // different tileset row and is drawn at one less depth than the head.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)(Position.X - Velocity.X * 7), (int)(Position.Z - Velocity.Z*7) - (int)(Position.Y-Velocity.Y*7)), new Rectangle(494 + Frame * 7, 460, 7, 7), Color.White * Alpha, Rotation, new Vector2(4, 4), Scale+2, Se, Position.Z + Zdepth-1f);
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)(Position.X - Velocity.X * 4), (int)(Position.Z - Velocity.Z*4) - (int)(Position.Y-Velocity.Y*4)), new Rectangle(494 + Frame * 7, 453, 7, 7), Color.White * Alpha, Rotation, new Vector2(4, 4), Scale+2, Se, Position.Z + Zdepth-1f);
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(494 + Frame * 7, 446, 7, 7), Color.White * Alpha, Rotation, new Vector2(4, 4), Scale+2, Se, Position.Z + Zdepth);
            // The shadow is placed at ground position, ignoring height Y. It is drawn in 30% black
            // and one scale step larger than the head.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(494 + Frame * 7, 446, 7, 7), Color.Black * .3f, Rotation, new Vector2(4, 4), Scale+3, Se, 5 + Zdepth);
        }

        public override void Die()
        {
            // This guard makes the burst and puddle spawn only once, even when Die is called more
            // than once in the same update.
            if (Alive)
            {
                Alive = false;

                for (int i = 0; i < 20; i++)
                {
                    // Each dust piece is 1 or 2 units wide, because Next's upper bound is
                    // exclusive. Pieces are scattered ±20 in X and ±8 in Z around the spit, at
                    // heights 0 to 19.
                    int Size = Game1.RandomNumber.Next(1, 3);
                    Game1.Particles.Add(new P_Dust(new Vector3(Game1.RandomNumber.Next((int)Position.X - 20, (int)Position.X + 20), Game1.RandomNumber.Next(0, 20), Game1.RandomNumber.Next((int)Position.Z - 8, (int)Position.Z + 8)), 
                                                   new Vector3(Game1.RandomFloat(-600, 600, 200), Game1.RandomFloat(0, 600, 200), Game1.RandomFloat(-600, 600, 200)),
                                                   new Vector3(Size, 0f, Size), Color.LightGreen, 1, 0));
                }
                Game1.Particles.Add(new TerraOzzPuddle(Position, 4f, 1));
            }
        }
    }
}
