/*
 * A spit blob launched from height 50. It slows horizontally and falls under gravity, and it ends
 * when it reaches the ground, is stopped, or touches the player, dealing 1 damage on contact. Its
 * motion, animation timer and tween time are all scaled by Game1.TimeDelta.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class PlantSpit : Projectile
    {
        public PlantSpit(Vector3 position, Vector3 velocity)
        {
            Size = new Point(6, 6);
            Row = 3;
            Position = position;
            Velocity = velocity;
            // The start height is always 50, whatever Y the given position had.
            Position.Y = 50;
        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
            if (Stopped)
            {
                Die();
            }
            else
            {
                // Scaled frame time is truncated to whole milliseconds before it is added.
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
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

                // Horizontal drag pulls each axis 0.1 per update toward zero. An axis left within
                // 0.1 of zero is snapped to 0, so it cannot keep flipping sign.
                if (Velocity.X > 0)
                    Velocity.X -= 0.1f * Game1.TimeDelta;
                if (Velocity.X < 0)
                    Velocity.X += 0.1f * Game1.TimeDelta;
                if (Velocity.Z > 0)
                    Velocity.Z -= 0.1f * Game1.TimeDelta;
                if (Velocity.Z < 0)
                    Velocity.Z += 0.1f * Game1.TimeDelta;
                if (Velocity.X > -0.1f && Velocity.X < 0.1f)
                    Velocity.X = 0;
                if (Velocity.Z > -0.1f && Velocity.Z < 0.1f)
                    Velocity.Z = 0;
                // Gravity adds 0.35 downward per update, down to a floor of about -8. From rest at
                // height 50 with TimeDelta 1, the height drops by 0.35, 0.70, 1.05 and so on,
                // reaching the ground on about the 17th update.
                if (Velocity.Y > -8)
                    Velocity.Y -= 0.35f * Game1.TimeDelta;
                Position.X += Velocity.X * Game1.TimeDelta;
                if (Stopped == false)
                {
                    Position.Z += Velocity.Z * Game1.TimeDelta;
                }
                Position.Y += Velocity.Y * Game1.TimeDelta;
                // Reaching the ground clamps height to 0 and ends the spit; the player check below
                // still runs on this update.
                if (Position.Y < 0)
                {
                    Position.Y = 0;
                    Die();
                }
                Rectangle r3 = GetRectangle();
                if (Game1.player.GetRectangle().Intersects(r3))
                {
                    Die();
                    Game1.player.DamageMe(Position - Velocity, 1, 3f);
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(320 + Frame * 29, 447 + Row * 29, 29, 29), Color.White * Alpha, Rotation, new Vector2(15), 2f, Se, Position.Z + 5.62f);
            // The ground shadow fades along with the spit's own Alpha.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(320 + Frame * 29, 447 + Row * 29, 29, 29), Color.Black * 0.3f * Alpha, Rotation, new Vector2(15), 2f, Se, 6.62f);
        }

        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
        }

        public override void Die()
        {
            Alive = false;
        }
    }
}
