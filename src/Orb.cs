/*
 * Orb is an energy orb used as an enemy shot. Its movement, sinking and animation are scaled by
 * Game1.TimeDelta, and the tweener's elapsed time is scaled by the same factor. For its first 30
 * updates it passes through walls, and after that, X and Z collisions are checked per axis. A wall
 * stop makes it explode on the next update. It damages the player on contact unless the player is
 * rolling. Die guards against repeats and produces a light orb, sound, dust and an expanding
 * circle.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class Orb : Projectile
    {
        /// <summary>
        /// Orange is the default for row 0 and for any row other than 1 to 3. The constructor
        /// resets it and then overrides it by row.
        /// </summary>
        Color colour = new Color(255, 125, 0);
        /// <summary>
        /// Alpha of the spawn flash, read only in the constructor.
        /// </summary>
        public float alphaTo = 1;
        private float animTimer = 0;
        public Orb(Vector3 position, Vector3 velocity, int row = 0,bool playSound=true) : base()
        {
            Size = new Point(6, 6);
            Row = row;
            Position = position;
            Velocity = velocity;
            // The number of updates during which wall collision is skipped, so the orb can leave a
            // shooter standing inside or next to a wall.
            IgnoreCollision = 30;

            tweener.Tween(this, new { Timer = 5 }, 0.1f).Repeat().Reflect();

            colour = new Color(255, 125, 0);

            if (row == 1)
                colour = new Color(255, 0, 219);
            else if (row == 2)
                colour = new Color(49, 167, 255);
            else if (row == 3)
                colour = new Color(255, 80, 70);

            // The sound can be turned off with playSound, but the flash still fires whenever the
            // spawn point is inside the camera rectangle.
            if (Game1.CamRect.Contains((int)Position.X, (int)Position.Z))
            {
                if (playSound)
                    Game1.playSoundCue("blank094", position);

                Game1.fadeController.flashScreen_Lights(colour, null, 0, alphaTo, 0.1f, true, 1);
            }
        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);

            if (Stopped)
            {
                Die();
                return;
            }

            // The orb sinks half a unit per update until its height is 32. This step is not scaled
            // by TimeDelta.
            if (Position.Y > 32)
                Position.Y -= 0.5f;

            // Scaled time is truncated to whole milliseconds. For example, 16 ms at a TimeDelta of
            // 0.5 adds 8.
            animTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
            if (animTimer > 80)
            {
                Frame++;
                animTimer = 0;
                if (Frame > 5)
                    Frame = 0;
            }

            if (IgnoreCollision > 0)
                IgnoreCollision -= 1;

            // Movement is scaled by TimeDelta. A velocity X of 4 at a TimeDelta of 0.5 moves 2
            // units.
            Position.X += (Velocity.X) * Game1.TimeDelta;
            if (IgnoreCollision < 1) CollisionX();
            if (!Stopped)
            {
                Position.Z += (Velocity.Z) * Game1.TimeDelta;
                if (IgnoreCollision < 1) CollisionZ();
            }

            {
                Rectangle other = Game1.player.GetRectangle();
                Rectangle r = GetRectangle();
                // Rolling makes the player immune, and the orb carries on through them.
                if (other.Intersects(r) && !Game1.player.Rolling)
                {
                    Die();
                    Game1.player.DamageMe(Position - Velocity, 1, 8, false);
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(320 + Frame * 29, 447 + Row * 29, 29, 29), Color.White * Alpha, Rotation, new Vector2(15), Scale, Se, Position.Z + 16.62f);
        }

        public override void Draw_Lights(SpriteBatch spriteBatch)
        {

            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(320 + Frame * 29, 447 + Row * 29, 29, 29), Color.White * 0.3f, Rotation, new Vector2(15), Scale, Se, 0);
            // The ground glow always uses column 320 (frame 0) of its row, so it does not animate.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(320, 447 + Row * 29, 29, 29), Color.White * 0.2f, Rotation, new Vector2(15), Scale, Se, 0);
        }

        public override void Die()
        {
            if (!Alive)
                return;

            // Subtracting a negative Z places the light orb 32 units further along Z than the orb.
            Game1.makeLightOrb(Position - new Vector3(0, 0, -32), 15, 0.2f, 0, 4);

            Game1.playSoundCue("blank156", Position);
                Alive = false;
                for (int i = 0; i < 16; i++)
                {
                    int x = Game1.RandomNumber.Next((int)Position.X - 20, (int)Position.X + 20);
                    int z = Game1.RandomNumber.Next((int)Position.Z + 2, (int)Position.Z + 8);

                    int s = Game1.RandomNumber.Next(1, 3);

                    Game1.Particles.Add(new P_Dust(new Vector3(x, Game1.RandomNumber.Next(20, 40), z),
                        new Vector3(Game1.RandomFloat(-600, 600, 100), Game1.RandomFloat(-600, 600, 100), Game1.RandomFloat(-600, 600, 100)), new Vector3(s, 0, s),
                        colour, 1, 0));
                }

                Game1.Particles.Add(new LightCircle_Expanding(Position));
        }
    }
}
