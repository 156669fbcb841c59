/*
 * A fire bolt that travels in a straight line from its spawn point, trailing fire particles. It
 * bursts on a wall, when stopped, or on touching a player who is not rolling. The constructor
 * orients the sprite along the velocity, starts it two steps ahead of the spawn point and plays
 * its launch sound. Update moves it along X and then Z with wall checks and tests the player, and
 * Die gives a single burst of light, sound and fire.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
    public class B_MinoBolt : Projectile
    {
        Color colour = new Color(255, 125, 0);

        public float alphaTo = 1f;

        public B_MinoBolt(Vector3 position, Vector3 velocity)
        {
            Size = new Point(16, 14);
            this.Position = position;
            Position.Y = 32f;
            this.Velocity = velocity;
            // Wall collision waits while counting down; the tween first eases the value down to 5,
            // then the countdown reaches zero.
            IgnoreCollision = 30;
            // Rotation is the X–Z direction of travel minus a quarter turn.
            this.Rotation = VectorToAngle(new Vector2(velocity.X, velocity.Z)) - MathHelper.PiOver2;
            // The bolt starts two velocity steps ahead, for example 16 pixels forward for a speed
            // of 8 on one axis.
            this.Position += this.Velocity * 2;
            tweener.Tween(this, new {IgnoreCollision = 5},0.1f,0f);
            Game1.playSoundCue("blank180");
        }
        public override void Update(GameTime gameTime)
        {
            // Tween time is scaled by TimeDelta, while the frame timer below is not.
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
            if (Stopped)
            {
                Die();
                return;
            }
            if (Position.Y > 32f)
                Position.Y--;
            // Adds one fire particle per update, placed up to 36 pixels away on X and Z, with an
            // upward velocity of 1.
            Game1.Particles.Add(new P_Fire(Position + new Vector3(Game1.RandomNumber.Next(-36, 36), Game1.RandomNumber.Next(-4, 4), Game1.RandomNumber.Next(-36, 36)), new Vector3(0f, 1f, 0f), -1));
            Timer += (gameTime.ElapsedGameTime.Milliseconds);
            if (Timer > 60f)
            {
                Timer = 0f;
                Frame++;
                if (Frame > 2)
                {
                    Frame = 0;
                }
            }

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
                // A rolling player is passed through; the bolt keeps going and can still hit on a
                // later update.
                if (!Game1.player.Rolling)
                {
                    this.Die();
                    // Deals two damage, using Position minus Velocity, one step back along the
                    // path, as the source point.
                    Game1.player.DamageMe(Position - Velocity, 2, 8f, false);
                }
            }
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(944 + (Frame * 32), 560, 32, 32), Color.White * Alpha, Rotation, new Vector2(16), Scale, Se, Position.Z+32+ Zdepth);
		}
        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(851, 368, 77, 59), Color.White * 0.2f, Rotation, new Vector2(60, 29), Scale, Se, 0);
        }
        public override void Die() {
            if (Alive == true)
            {
                // Subtracting -32 on Z puts the light 32 pixels below the bolt on screen.
                Game1.makeLightOrb(Position - new Vector3(0, 0, -32), 15, 0.2f, 0.0f, 4f);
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
