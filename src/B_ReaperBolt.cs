/*
 * Fires a flaming bolt that flies in a straight line, turned to face its velocity, and trails fire
 * particles. For the first 30 updates it skips tile collision. After that, the base CollisionX and
 * CollisionZ may stop it, and the next Update turns Stopped into Die. Touching a player who is not
 * rolling destroys it and deals 2 damage. Die emits a light orb, a sound and a burst of fire.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class B_ReaperBolt : Projectile
    {
        public float alphaTo = 1.0F;

        Color colour = new Color(255, 125, 0);

        public B_ReaperBolt(Vector3 position, Vector3 velocity)
        {
            Size = new Point(16, 14);

            Position = position;
            Position.Y = 32;

            Velocity = velocity;

            // Counts updates, not time. Tile collision stays off until it reaches 0.
            IgnoreCollision = 30;

            // Turns the sprite to point along the X/Z velocity. The quarter-turn offset lines up
            // the sprite's own facing.
            Rotation = VectorToAngle(new Vector2(velocity.X, velocity.Z)) - (MathHelper.Pi / 2);

            // Tweens Height to 5 over 0.1 s, repeating back and forth.
            tweener.Tween(this, new { Height = 5 }, 0.1F).Repeat().Reflect();

            Game1.playSoundCue("blank156");
        }


        public override void Update(GameTime gameTime)
        {
            // Runs before the Stopped check, so the tween keeps going on the update that kills the
            // bolt.
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);

            if (Stopped)
            {
                Die();
                return;
            }
          

            // The constructor sets Y to exactly 32 and nothing here raises it. This only lowers
            // the bolt back to 32 if other code lifts it.
            if (Position.Y > 32)
            {
                Position.Y--;
            }

            Game1.Particles.Add(new P_Fire(Position + new Vector3(Game1.RandomNumber.Next(-36, 36), Game1.RandomNumber.Next(-4, 4), Game1.RandomNumber.Next(-36, 36)), new Vector3(0, 1, 0), -1));

            // Unlike the pirate hat, this timer is not scaled by TimeDelta. Frames cycle 0..2
            // every 60 ms.
            Timer += gameTime.ElapsedGameTime.Milliseconds;
            if (Timer > 60)
            {
                Timer = 0;
                Frame++;

                if (Frame > 2)
                {
                    Frame = 0;
                }
            }

            if (IgnoreCollision > 0)
            {
                IgnoreCollision--;
            }

            Position.X += Velocity.X * Game1.TimeDelta;

            if (IgnoreCollision < 1)
            {
                CollisionX();
            }

            // Skips the Z step if the X collision left the bolt Stopped.
            if (!Stopped)
            {
                Position.Z += Velocity.Z * Game1.TimeDelta;

                if (IgnoreCollision < 1)
                {
                    CollisionZ();
                }
            }



            Rectangle heroRectangle = Game1.player.GetRectangle();
            Rectangle thisRectangle = GetRectangle();

            //Check for hero collision
            if (heroRectangle.Intersects(thisRectangle))
            {
                if (Game1.player.Rolling == false)
                {
                    Die();
                    Game1.player.DamageMe(Position - Velocity, 2, 8);
                }
            }

        }


        public override void Draw(SpriteBatch spriteBatch)
        {

            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(904 + (Frame * 25), 240, 25, 36), Color.White * Alpha, Rotation, new Vector2(13, 18), Scale, Se, Position.Z + 16.62F);

            // Two fading copies are drawn 3 and 6 velocity steps behind, at 60% and 20% alpha,
            // each one depth unit further back, to form a trail.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X - (int)Velocity.X * 3, (int)Position.Z - (int)Position.Y - (int)Velocity.Z * 3), new Rectangle(904 + (Frame * 25), 240, 25, 36), Color.White * Alpha * 0.6F, Rotation, new Vector2(13, 18), Scale, Se, Position.Z + 15.62F);

            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X - (int)Velocity.X * 6, (int)Position.Z - (int)Position.Y - (int)Velocity.Z * 6), new Rectangle(904 + (Frame * 25), 240, 25, 36), Color.White * Alpha * 0.2F, Rotation, new Vector2(13, 18), Scale, Se, Position.Z + 14.62F);
        }
        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
            // A 20% glow on the light layer, centred off the sprite's middle by its origin (60,
            // 29).
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(851, 368, 77, 59), Color.White * 0.2F, Rotation, new Vector2(60, 29), Scale, Se, 0);
        }

        public override void Die()
        {
            if (Alive == true)
            {
                // Subtracting (0,0,-32) puts the orb 32 units further along Z.
                Game1.makeLightOrb(Position - new Vector3(0, 0, -32F), 15, 0.2F, 0F, 4);
                Game1.playSoundCue("blank156", Position);

                Alive = false;
                for (int i = 0; i < 30; i++)
                {
                    Game1.Particles.Add(new P_Fire(Position + new Vector3(Game1.RandomNumber.Next(-20, 20), Game1.RandomNumber.Next(-4, 4), Game1.RandomNumber.Next(-20, 20)), GetRandomVelocity(1, 4, 0, 1), -1));
                }
            }
        }
    }
}
