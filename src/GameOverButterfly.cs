/*
 * Drifting, fading butterfly sprite spawned by the game-over flower burst. The constructor queues
 * a two-second tween of myX and myZ toward a random point, plus a half-second fade of Alpha that
 * starts at 1.5 seconds and ends by calling killThis. Update advances those tweens, adds Velocity
 * and flips between two animation frames. Draw positions the sprite from myX, myZ and myY instead
 * of Position.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class GameOverButterfly : Particle
    {
        public bool glow;
        public float glowScale;
        public float glowAlpha;
        /// <summary>
        /// Drawn coordinates, copied from Position at spawn and then moved by the tween and
        /// Velocity; Position keeps the spawn point.
        /// </summary>
        public float myX;
        public float myY;
        public float myZ;
        public float lifeSpan = 10f;

        public GameOverButterfly(Vector3 position, Vector3 size, Color colour, float myScale = 4f, float glowScale = 0f,
            float glowAlphaAug = 1f)
        {
            Position = position;
            myX = Position.X;
            myY = Position.Y;
            myZ = Position.Z;
            Velocity = new Vector3(0f, 0f, 0f);
            Colour = colour;
            Size = size;
            Scale = myScale;
            glowScale = Scale + 2;
            Zdepth = Game1.RandomFloat(5000, 10000, 50);
            glowAlpha = glowAlphaAug;
            Alpha = 1f;
            // Next(400) yields 0..399, so a spawn X of 500 drifts toward a target between 300 and
            // 699, and Z likewise.
            tweener.Tween(this, new
            {
                myX = Position.X - 200 + Game1.RandomNumber.Next(400),
                myZ = Position.Z - 200 + Game1.RandomNumber.Next(400)
            }, 2f, 0f);
            tweener.Tween(this, new { Alpha = 0 }, 0.5f, 1.5f).OnComplete(killThis);
            // Chooses one of four 11-pixel sprite rows in the tileset.
            Row = Game1.RandomNumber.Next(4);
        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float) gameTime.ElapsedGameTime.TotalSeconds);
            myY += Velocity.Y / 2;
            myX += Velocity.X;
            myZ += Velocity.Z;
            Timer += gameTime.ElapsedGameTime.Milliseconds;
            // Every 120 ms Frame steps 0, 1, 0, 1…
            if (Timer > 120f)
            {
                Timer = 0f;
                Frame++;
                if (Frame > 1)
                {
                    Frame = 0;
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Screen Y is myZ minus the height myY, and layer depth adds Zdepth to the unchanged
            // spawn Position.Z.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int) myX, (int) myZ - (int) myY),
                new Rectangle(964 + Frame * 10, 412 + Row * 11, 10, 11), Color.White * Alpha, 0f, new Vector2(5),
                Scale, Se, Position.Z + Zdepth);
        }

        public void killThis()
        {
            Alive = false;
        }
    }
}
