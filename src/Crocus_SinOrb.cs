/*
 * Crocus_SinOrb is a projectile that travels straight down the Z axis at 4 units per update while
 * its drawn X weaves along a sine wave. It leaves a two-sprite trail taken from a list of past
 * positions. The weave lives only in xdiff, which is added to Position.X wherever the orb is
 * drawn, hit-tested or exploded. It damages the player on contact and disappears silently once Z
 * passes 1200.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class Crocus_SinOrb : Projectile
    {
        /// <summary>
        /// Past on-screen positions, newest first. The constructor fills it with 19 copies of the
        /// spawn point so the trail indices used in Draw exist from the first frame.
        /// </summary>
        List<Vector2> oldp = new List<Vector2>();
        /// <summary>
        /// Horizontal sine offset from Position.X. Position.X itself never changes.
        /// </summary>
        float xdiff;
        public Crocus_SinOrb(Vector3 position)
            : base()
        {
            Size = new Point(6, 6);
            Position = position;
            oldp.Add(new Vector2(Position.X, Position.Z)); oldp.Add(new Vector2(Position.X, Position.Z)); oldp.Add(new Vector2(Position.X, Position.Z)); oldp.Add(new Vector2(Position.X, Position.Z)); oldp.Add(new Vector2(Position.X, Position.Z));
            oldp.Add(new Vector2(Position.X, Position.Z)); oldp.Add(new Vector2(Position.X, Position.Z)); oldp.Add(new Vector2(Position.X, Position.Z)); oldp.Add(new Vector2(Position.X, Position.Z)); oldp.Add(new Vector2(Position.X, Position.Z));
            oldp.Add(new Vector2(Position.X, Position.Z)); oldp.Add(new Vector2(Position.X, Position.Z)); oldp.Add(new Vector2(Position.X, Position.Z)); oldp.Add(new Vector2(Position.X, Position.Z)); oldp.Add(new Vector2(Position.X, Position.Z));
            oldp.Add(new Vector2(Position.X, Position.Z)); oldp.Add(new Vector2(Position.X, Position.Z)); oldp.Add(new Vector2(Position.X, Position.Z)); oldp.Add(new Vector2(Position.X, Position.Z));
        }
        /// <summary>
        /// Overridden as empty so the base player collision does nothing. Update does its own hit
        /// test against the weaving rectangle instead.
        /// </summary>
        public override void PlayerCollision(int power=1) { }
        public override void Update(GameTime gameTime)
        {
            Timer += gameTime.ElapsedGameTime.Milliseconds;
            if (Timer > 80)
            {
                Timer = 0;
                Frame++;
                if (Frame > 5)
                    Frame = 0;
            }


            // Constant forward speed of 4 units per update, independent of frame time and of
            // Velocity.
            Position.Z += 4;

            // The offset swings ±110 with a period of about 628 units of Z. At Z = 157, sin(1.57)
            // ≈ 1, giving an offset of about 110.
            xdiff = (float)Math.Sin(Position.Z / 100) * 110f;

            // Past Z 1200 the orb is removed directly, with no Die effects.
            if (Position.Z > 1200)
                Alive = false;

            Rectangle other = Game1.player.GetRectangle();
            Rectangle r = GetRectangle();
            if (other.Intersects(r))
            {
                Die();
                Game1.player.DamageMe(Position - Velocity, 1, 8, false);
            }

            // After the insert the list holds 20 entries. Removing index 18 brings it back to 19,
            // so oldp[10] and oldp[16] in Draw stay in range.
            oldp.Insert(0, new Vector2((int)Position.X + xdiff, (int)Position.Z));
            if (oldp.Count > 10)
                oldp.RemoveAt(18);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {

            // The head is drawn 20 units above its Z position at scale 4 times a random factor, so
            // it flickers in size each draw. The two trail sprites use slightly lower depths and
            // shrink and fade with age.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X + xdiff, (int)Position.Z - 20), new Rectangle(1024 + Frame * 23, 922, 23, 23), Color.White, 0, new Vector2(11,11), new Vector2(4f) * Game1.RandomFloat(700, 1000, 1000), SpriteEffects.None, Position.Z + Zdepth + 101);
            spriteBatch.Draw(Game1.masterTileset, oldp[10], new Rectangle(1024 + Frame * 23, 922, 23, 23), Color.White * 0.75f, 0, new Vector2(11, 11), new Vector2(3f), SpriteEffects.None, Position.Z + Zdepth + 100);
            spriteBatch.Draw(Game1.masterTileset, oldp[16], new Rectangle(1024 + Frame * 23, 922, 23, 23), Color.White * 0.5f, 0, new Vector2(11, 11), new Vector2(2f), SpriteEffects.None, Position.Z + Zdepth + 99);
        }

        public override void Draw_Lights(SpriteBatch spriteBatch)
        {

            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X + xdiff, (int)Position.Z - 20), new Rectangle(1024 + Frame * 23, 922, 23, 23), Color.White, 0, new Vector2(11, 11), new Vector2(4f, 4f), SpriteEffects.None, 0);
        }

        public override Rectangle GetRectangle()
        {
            // The box is centred on the weaving point and scaled 4 times Size. With Size 6 it is
            // 24×24, centred on (X + xdiff, Z).
            return new Rectangle((int)(Position.X + xdiff) - Size.X * 2, (int)Position.Z - Size.Y * 2, Size.X * 4, Size.Y * 4);
        }

        public override void Die()
        {

            // Effects spawn at the drawn position, including the sine offset, not at the unshifted
            // Position.
            Vector3 pos = Position + new Vector3(xdiff, 0, 0);
            Game1.makeLightOrb(pos, 15, 0.2f, 0, 4);
            Game1.makeLightOrb(pos, 15, 0.2f, 0.1f, 4);
            Game1.makeLightOrb(pos, 15, 0.2f, 0.2f, 4);

            Game1.playSoundCue("blank088", pos);
                Alive = false;
                // Twenty magenta dust motes in a fixed colour, scattered ±20 in X and thrown at
                // random speeds up to ±600 on each axis.
                for (int i = 0; i < 20; i++)
                {
                    int x = Game1.RandomNumber.Next((int)pos.X - 20, (int)pos.X + 20);
                    int z = Game1.RandomNumber.Next((int)Position.Z + 2, (int)Position.Z + 8);

                    int s = Game1.RandomNumber.Next(1, 3);

                    Game1.Particles.Add(new P_Dust(new Vector3(x, Game1.RandomNumber.Next(20, 40), z),
                        new Vector3(Game1.RandomFloat(-600, 600,100), Game1.RandomFloat(-600, 600, 100), Game1.RandomFloat(-600, 600, 100)), new Vector3(s, 0, s),
                        new Color(255,0,219), 1, 0));
                }

                Game1.Particles.Add(new LightCircle_Expanding(pos));
        }
    }
}
