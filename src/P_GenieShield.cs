/*
 * A shield fragment that rides along with the grapple hook and then falls away once the hook is
 * gone. While any GrappleHook is in Game1.Projectiles, Update copies the hook's position each
 * frame. When no hook is found, the fragment switches for good to free flight. In free flight,
 * gravity, ground friction and spin act on it until its fading Alpha drops below zero. Draw adds
 * the per-direction offset to the position and draws both the sprite and a flat shadow.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using GlideUtils;

namespace BlossomTales2
{
    public class P_GenieShield : Particle
    {
        /// <summary>
        /// This offset is fixed in the constructor and only applied in Draw. It places the shield
        /// 32 units up and 32 units off the hook along the axis for its direction.
        /// </summary>
        Vector3 grappleOffset = Vector3.Zero;
        bool grappling = true;

        public P_GenieShield(Vector3 position, int direction)
        {
            Position = position;

            // Directions 1 to 4 each give a speed of 8 along one ground axis, a random sideways
            // part and 3 upward. Any other value leaves Velocity and grappleOffset at their
            // defaults.
            if (direction == 1)
                Velocity = new Vector3(Game1.RandomFloat(-20, 20, 5), 3, 8);
            else if (direction == 2)
                Velocity = new Vector3(-8, 3, Game1.RandomFloat(-20, 20, 5));
            else if (direction == 3)
                Velocity = new Vector3(Game1.RandomFloat(-20, 20, 5), 3, -8);
            else if (direction == 4)
                Velocity = new Vector3(8, 3, Game1.RandomFloat(-20, 20, 5));

            if (direction == 1)
                grappleOffset = new Vector3(0, 32, -32);
            else if (direction == 2)
                grappleOffset = new Vector3(32, 32, 0);
            else if (direction == 3)
                grappleOffset = new Vector3(0, 32, 32);
            else if (direction == 4)
                grappleOffset = new Vector3(-32, 32, 0);
        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);

            if (grappling)
            {
                bool gr = false;
                // Every match overwrites Position, so when there are several hooks the last one in
                // the list wins.
                foreach (Projectile p in Game1.Projectiles)
                {
                    if (p is GrappleHook)
                    {
                        Position = p.Position;
                        gr = true;
                    }
                }

                // Setting grappling to false here means the shield never reattaches, even if a new
                // hook appears later.
                if (gr == false)
                {
                    grappling = false;
                    Position.Y = 32;
                }
            }
            else
            {
                Position = Position + Velocity;
                // Y speed loses 0.2 per update until it reaches -8. Starting from 3, it rises for
                // 15 updates and then falls.
                if (Velocity.Y > -8)
                    Velocity.Y -= 0.2f;
                // On the ground, the height is clamped and Alpha loses an extra 0.1 on top of the
                // steady 0.03 below.
                if (Position.Y < 0)
                {
                    Position.Y = 0;
                    Alpha -= 0.1f;
                }

                // X and Z speeds each shrink by 0.1 per update and stop changing within 0.1 of
                // zero. A speed of 8 dies out after about 80 updates.
                if (Velocity.X > 0.1f)
                    Velocity.X -= 0.1f;
                if (Velocity.X < -0.1f)
                    Velocity.X += 0.1f;

                if (Velocity.Z > 0.1f)
                    Velocity.Z -= 0.1f;
                if (Velocity.Z < -0.1f)
                    Velocity.Z += 0.1f;

                Rotation += 0.05f;
                Alpha -= 0.03f;

                if (Alpha < 0)
                    Alive = false;
            }
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X + (int)grappleOffset.X, (int)Position.Z + (int)grappleOffset.Z - (int)Position.Y - (int)grappleOffset.Y),
                new Rectangle(727, 336, 23, 21), Colour * Alpha, Rotation, new Vector2(11, 10), Scale, SpriteEffects.None, (int)Position.Z - Zdepth);

            // The shadow leaves out the height Y and the offset Y, so it stays on the ground below
            // the shield. It is 30% black at a fixed layer depth.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X + (int)grappleOffset.X, (int)Position.Z + (int)grappleOffset.Z),
                new Rectangle(727, 336, 23, 21), Color.Black * 0.3f, 0f, new Vector2(11, 10), Scale, SpriteEffects.None, 4f - Zdepth);
        }
    }
}
