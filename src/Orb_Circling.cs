/*
 * A projectile that spirals out from its spawn point. Each update turns its angle and widens its
 * radius around the fixed start position, with spin slowing and outward speed rising until each
 * reaches its limit. It hurts the player on contact and ends without effects when it hits or is
 * stopped. The row argument picks both its sprite row and a colour.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class Orb_Circling : Projectile
    {
        float rotation;
        float rotVel;
        float distanceAway;
        float distVel;
        public float alphaTo = 1f;
        Color colour = new Color(128, 255, 128);
        Vector2 startPosition = Vector2.Zero;

        public Orb_Circling(Vector3 position, float rot, float rotvel, int distAway, float distvel, int row = 0, float scale = 1f)
        {
            Size = new Point(6, 6);
            Row = row;
            Position = position;
            // The orbit centre is fixed at spawn on the X,Z ground plane, and every later position
            // derives from it.
            startPosition = new Vector2(Position.X, Position.Z);
            rotation = rot;
            rotVel = rotvel;
            distanceAway = distAway;
            distVel = distvel;
            Scale = scale;

            // Rows 1 to 5 each select a colour; any other row keeps the default green.
            if (row == 1)
            {
                colour = new Color(255, 0, 219);
            }
            else if (row == 2)
            {
                colour = new Color(49, 167, 255);
            }
            else if (row == 3)
            {
                colour = new Color(255, 245, 89);
            }
            else if (row == 4)
            {
                colour = new Color(255, 20, 3);
            }
            else if (row == 5)
            {
                colour = new Color(255, 0, 0);
            }
        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
            // A stopped orb ends at once, with no burst or damage.
            if (Stopped)
            {
                Die();
            }
            else
            {
                Timer += gameTime.ElapsedGameTime.Milliseconds;
                // ANIMATE
                if (Timer > 80)
                {
                    Frame++;
                    Timer = 0;
                    if (Frame > 5)
                    {
                        Frame = 0;
                    }
                }
                // Angle and radius step once per update and are not scaled by elapsed time.
                rotation += rotVel;
                distanceAway += distVel;

                // The centre is truncated to whole units, then offset along the angle by the
                // current radius. Y is forced to 0, so the orb stays on the ground plane.
                Vector2 pos = new Vector2((int)startPosition.X, (int)startPosition.Y) + (AngleToVector(rotation) * distanceAway);

                Position = new Vector3(pos.X, 0f, pos.Y);
                // Spin decays by 0.0005 per update until it is 0.02 or less; starting from 0.05,
                // that takes about 60 updates. Radial speed grows by 0.0005 until it reaches 1, so
                // the path opens into a widening spiral. A spin that starts at or below 0.02 is
                // never changed.
                if (rotVel > 0.02f)
                {
                    rotVel -= 0.0005f;
                }
                if (distVel < 1f)
                {
                    distVel += 0.0005f;
                }
                Rectangle r2 = Game1.player.GetRectangle();
                Rectangle r3 = GetRectangle();
                if (r2.Intersects(r3))
                {
                    Die();
                    Game1.player.DamageMe(Position - Velocity, 1, 3f);
                }
            }
            // Row 5 is pinned to frame 0 on every update, so it never animates.
            if (Row == 5)
            {
                Frame = 0;
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Sheet cells are 29 px squares starting at (320, 447), with the column chosen by
            // Frame and the row by Row. Only row 5 also gets a dark ground shadow 8 units lower.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(320 + Frame * 29, 447 + Row * 29, 29, 29), Color.White * Alpha, Rotation, new Vector2(15), Scale, Se, Position.Z + 1.62f);
            if (Row == 5)
            {
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z + 8), new Rectangle(320 + Frame * 29, 447 + Row * 29, 29, 29), Color.Black * 0.3f, Rotation, new Vector2(15), Scale, Se, 6.62f);
            }
        }

        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
        }

        public override void Die()
        {
            if (Alive)
            {
                Alive = false;
            }
        }
    }
}
