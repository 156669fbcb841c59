/*
 * A projectile that drops straight down from height 700 at a fixed X and Z. It can hurt the player
 * only near the ground, then fades out. Meanwhile its shadow darkens and shrinks toward scale 4 as
 * the feather falls.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class Feather : Projectile
    {
        private float shadowAlpha;

        private float shadowScale = 4f;

        public Feather(Vector3 position)
        {
            Size = new Point(8, 8);
            Position = position;
            Position.Y = 700f;
            Velocity = new Vector3(0f, 0f, 0f);
            Rotation = -MathHelper.PiOver2;
        }

        public override void Update(GameTime gameTime)
        {
            // Only the tweener is scaled by TimeDelta; the fall below advances a fixed amount per
            // update.
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
            // Fall speed grows by 0.1 each update until it reaches 12 downward.
            if (Velocity.Y > -12f)
            {
                Velocity.Y -= 0.1f;
            }
            Position.Y += Velocity.Y;
            // The feather can hurt only below height 32. DamageMe receives Position − Velocity,
            // the position before this update's fall.
            if (Position.Y < 32f)
            {
                var playerRect = Game1.player.GetRectangle();
                var featherRect = GetRectangle();
                if (playerRect.Intersects(featherRect))
                {
                    Die();
                    Game1.player.DamageMe(Position - Velocity, 1, 8f, false);
                }
            }
            if (Position.Y < 2f)
            {
                Alpha -= 0.05f;
            }
            if (Position.Y < 0f)
            {
                Position.Y = 0f;
            }
            if (shadowAlpha < 0.4f)
            {
                shadowAlpha += 0.02f;
            }
            // The shadow scale tracks height: 4 + 700/150 ≈ 8.67 at the start, and 4 on the
            // ground.
            shadowScale = 4f + Position.Y / 150f;
            if (Alpha < 0.1f)
            {
                Alive = false;
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y),
                new Rectangle(592, 304, 32, 16), Color.White * Alpha, Rotation, new Vector2(16f, 8f), Scale, Se,
                Position.Z + Zdepth);
            spriteBatch.Draw(Game1.square, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(0, 0, 4, 4),
                Color.Black * shadowAlpha * Alpha, Rotation, new Vector2(2f, 2f), shadowScale, Se, 5f + Zdepth);
        }
    }
}
