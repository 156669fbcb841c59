/*
 * A grapple debris piece that follows the grapple hook and then flies off as a spinning, fading
 * tile. While a GrappleHook exists in Game1.Projectiles, Update pins the piece to that hook. When
 * no hook is found, it switches for good to free flight with gravity, ground friction, spin and
 * fade. Draw takes a 16x16 tileset cell chosen from the constructor's number and adds the caller's
 * offset to the position.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using GlideUtils;

namespace BlossomTales2
{
    public class P_GrappleGib : Particle
    {
        Vector3 grappleOffset = Vector3.Zero;
        bool grappling = true;

        public P_GrappleGib(Vector3 position, Vector3 goffset, int direction, int number)
        {
            Position = position;

            // The caller's offset is added only when drawing, so the piece appears displaced from
            // the hook while its Position follows the hook.
            grappleOffset = goffset;

            // Directions 1 to 4 give a speed of 8 along one ground axis, a random sideways part
            // and 3 upward. Other values keep the default Velocity.
            if (direction == 1)
                Velocity = new Vector3(Game1.RandomFloat(-20, 20, 5), 3, 8);
            else if (direction == 2)
                Velocity = new Vector3(-8, 3, Game1.RandomFloat(-20, 20, 5));
            else if (direction == 3)
                Velocity = new Vector3(Game1.RandomFloat(-20, 20, 5), 3, -8);
            else if (direction == 4)
                Velocity = new Vector3(8, 3, Game1.RandomFloat(-20, 20, 5));

            // The number is read as an index into a grid 20 cells wide. For example, 47 gives
            // Frame 7 and Row 2, which is the source cell at (112, 32).
            Frame = number % 20;
            Row = number/20;
        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);

            if (grappling)
            {
                bool gr = false;
                // Each matching hook overwrites Position, so the last hook in the list decides
                // where the piece is.
                foreach (Projectile p in Game1.Projectiles)
                {
                    if (p is GrappleHook)
                    {
                        Position = p.Position;
                        gr = true;
                    }
                }

                // With no hook found, the piece is released for good and starts its fall at height
                // 32.
                if (gr == false)
                {
                    grappling = false;
                    Position.Y = 32;
                }
            }
            else
            {
                // Y speed loses 0.2 per update down to -8, so the piece rises for 15 updates
                // before falling.
                Position = Position + Velocity;
                if (Velocity.Y > -8)
                    Velocity.Y -= 0.2f;
                // Touching the ground clamps the height and adds 0.1 per update to the steady 0.03
                // fade.
                if (Position.Y < 0)
                {
                    Position.Y = 0;
                    Alpha -= 0.1f;
                }

                // X and Z speeds shrink by 0.1 toward zero and stop within 0.1 of it, so a speed
                // of 8 stops after about 80 updates.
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
                new Rectangle(Frame * 16, Row * 16, 16, 16), Colour * Alpha, Rotation, new Vector2(8, 8), Scale, SpriteEffects.None, (int)Position.Z - Zdepth);

            // The shadow uses the same cell in 30% black without the height, so it stays on the
            // ground, and its origin is 2 px higher than the sprite's.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X + (int)grappleOffset.X, (int)Position.Z + (int)grappleOffset.Z),
                new Rectangle(Frame * 16, Row * 16, 16, 16), Color.Black * 0.3f, 0f, new Vector2(8, 6), Scale, SpriteEffects.None, 4f - Zdepth);
        }
    }
}
