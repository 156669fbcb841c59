/*
 * Crocus_Orb is a coloured energy orb. It picks a colour by row, and if it spawns inside the
 * camera rectangle it plays a sound and flashes the light layer. Each update it drifts down toward
 * height 48, sheds dust, cycles its sprite frames and moves by its velocity with no wall collision
 * calls. It dies on touching the player, damaging them, or when Stopped is set; Die bursts into
 * light orbs, dust and an expanding circle.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class Crocus_Orb : Projectile
    {
        /// <summary>
        /// Tint for the spawn flash and for every dust particle. Row 0, and any row outside 1 to 5,
        /// keeps this green.
        /// </summary>
        Color colour = new Color(128, 255, 128);
        /// <summary>
        /// Target alpha for the spawn flash. It is read only inside the constructor, so changing it
        /// after construction has no effect.
        /// </summary>
        public float alphaTo = 1;
        /// <summary>
        /// Milliseconds since the last frame step, kept apart from Timer because the tween drives
        /// Timer.
        /// </summary>
        private float animTimer = 0;
        public Crocus_Orb(Vector3 position, Vector3 velocity, int row = 0)
            : base()
        {
            Size = new Point(6, 6);
            Row = row;
            Position = position;
            Velocity = velocity;

            // Ping-pongs Timer toward 5 over 0.1 s; Update keeps its own frame timer, so the two
            // do not share a field.
            tweener.Tween(this, new { Timer = 5 }, 0.1f).Repeat().Reflect();

            if (row == 1)
                colour = new Color(255, 0, 219);
            else if (row == 2)
                colour = new Color(49, 167, 255);
            else if (row == 3)
                colour = new Color(255, 245, 89);
            else if (row == 4)
                colour = new Color(255, 20, 3);
            else if (row == 5)
                colour = new Color(255, 0, 0);

            // The sound and flash happen only when the spawn point, using X and Z as screen
            // coordinates, is inside the camera rectangle, so off-screen orbs stay silent.
            if (Game1.CamRect.Contains((int)Position.X, (int)Position.Z))
            {
                Game1.playSoundCue("blank094", position);

                Game1.fadeController.flashScreen_Lights(colour, null, 0, alphaTo, 0.1f, true, 1);
            }
        }

        public override void Update(GameTime gameTime)
        {
            // The tweener is advanced first so the Timer ping-pong keeps running even on the
            // update where the orb dies.
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);

            // A stopped orb dies at once and skips movement and particles. Die itself ignores
            // repeat calls.
            if (Stopped)
            {
                Die();
                return;
            }

            // The orb sinks one unit per update until its height reaches 48, then holds there.
            if (Position.Y > 48)
                Position.Y--;


            // Two dust motes per update, spread 16 units either side in X and 2 to 7 units in
            // front in Z.
            for (int i = 0; i < 2; i++)
            {
                int x = Game1.RandomNumber.Next((int)Position.X - 16, (int)Position.X + 16);
                int z = Game1.RandomNumber.Next((int)Position.Z + 2, (int)Position.Z + 8);

                // Random.Next excludes its upper bound, so the size is 1 or 2.
                int s = Game1.RandomNumber.Next(1, 3);

                // Dust starts at the orb's height, but never below 30. For example, at height 20
                // the dust spawns between 30 and 39.
                int gap = (int)Position.Y;
                if (gap < 30)
                    gap = 30;

                Game1.Particles.Add(new P_Dust(new Vector3(x, Game1.RandomNumber.Next(gap, gap + 10), z),
                        new Vector3(Game1.RandomFloat(-200, 200, 100), Game1.RandomFloat(20, 200, 100), Game1.RandomFloat(-100, 100, 100)), new Vector3(s, 0, s), colour,
                        1, 0));
            }

            animTimer += gameTime.ElapsedGameTime.Milliseconds;
            // The frame advances after more than 80 ms and wraps from 5 back to 0, giving six
            // frames.
            if (animTimer > 80)
            {
                Frame++;
                animTimer = 0;
                if (Frame > 5)
                    Frame = 0;
            }

            Position.X += Velocity.X;
            if (!Stopped)
                Position.Z += Velocity.Z;

            // Touching the player kills the orb before it deals 1 damage from one step behind its
            // position.
            Rectangle r = GetRectangle();
            Rectangle other = Game1.player.GetRectangle();
            if (other.Intersects(r))
            {
                Die();
                Game1.player.DamageMe(Position - Velocity, 1, 8, false);
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The sprite is raised on screen by its height (Z minus Y). The source cell is picked
            // by Frame across and Row down in 29-pixel steps, so Frame 3, Row 2 reads from (407,
            // 505).
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(320 + Frame * 29, 447 + Row * 29, 29, 29), Color.White * Alpha, Rotation, new Vector2(15), Scale, Se, Position.Z + 1.62f);
        }

        public override void Draw_Lights(SpriteBatch spriteBatch)
        {

            // The first glow sits at the orb's raised position. The second sits at ground level (Z
            // only), so a dimmer patch marks where it is over the floor.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(320 + Frame * 29, 447 + Row * 29, 29, 29), Color.White * 0.5f, Rotation, new Vector2(15), Scale, Se, 0);
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(320 + Frame * 29, 447 + Row * 29, 29, 29), Color.White * 0.4f, Rotation, new Vector2(15), Scale, Se, 0);
        }

        public override void Die()
        {
            // Repeat calls return here, so the burst, sound and particles happen only once.
            if (!Alive)
                return;
            // Three light orbs with the same settings but fourth arguments of 0, 0.1 and 0.2.
            Game1.makeLightOrb(Position, 15, 0.2f, 0, 4);
            Game1.makeLightOrb(Position, 15, 0.2f, 0.1f, 4);
            Game1.makeLightOrb(Position, 15, 0.2f, 0.2f, 4);

            Game1.playSoundCue("blank088", Position);
            Alive = false;
            for (int i = 0; i < 20; i++)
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
