/*
 * Fire column built from five stacked 48-pixel sprites (p1 to p5) plus a large flash (pBig). The
 * constructor queues the whole timeline. The flash grows to scale 12 while fading. Pieces 2 to 5
 * rise to heights 40, 72, 96 and 116, starting after 0.1, 0.3, 0.4 and 0.5 s, then pulse their
 * scale forever. At 0.5 s a timer replays the flash and collapses the pieces from the top down;
 * the last collapse removes the particle. Update advances the tweens and sprays P_Fire particles
 * every 30 ms.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class GroundFire : Particle
    {
        /// <summary>
        /// Heights, in pixels, that each piece is lifted above the ground point. p1Pos and pBig are
        /// not tweened here, so the base piece and the flash stay at ground level.
        /// </summary>
        private float p1Pos;
        private float p2Pos;
        private float p3Pos;
        private float p4Pos;
        private float p5Pos;
        private float pBig;
        private float pBigScale;
        private float p1Scale;
        private float p2Scale;
        private float p3Scale;
        private float p4Scale;
        private float p5Scale;
        public float additionalScale;
        /// <summary>
        /// Alpha for the flash only. The five pieces use the inherited Alpha.
        /// </summary>
        private float pAlpha = 1f;
        /// <summary>
        /// Base step length in seconds; for example, the flash lasts 4 × 0.1 = 0.4 s.
        /// </summary>
        public float explosionSpeed = 0.1f;

        public GroundFire(Vector3 position)
        {
            Position = position;
            Zdepth = Game1.RandomFloat(600, 700, 1000f);
            // First flash: pBigScale tweens up to 12 while pAlpha tweens to 0 over explosionSpeed
            // × 4.
            tweener.Tween(this, new { pBigScale = 12f + additionalScale, pAlpha = 0 }, explosionSpeed * 4, 0f);
            // The base piece grows over a fixed 0.1 s and then yo-yos toward scale 5 indefinitely
            // via Reflect().Repeat(-1).
            tweener.Tween(this, new { p1Scale = 4f + additionalScale }, 0.1f, 0).OnComplete(() =>
            {
                tweener.Tween(this, new { p1Scale = 5 }, explosionSpeed, 0f).Reflect().Repeat(-1);
            });
            // Each upper piece rises and grows with a SineInOut ease, then switches to its own
            // endless pulse toward scale 5.
            tweener.Tween(this, new { p2Scale = 4f + additionalScale, p2Pos = 40 }, explosionSpeed, explosionSpeed)
                .Ease(Ease.SineInOut).OnComplete(() =>
                {
                    tweener.Tween(this, new { p2Scale = 5 }, explosionSpeed, 0f).Reflect().Repeat(-1);
                });
            tweener.Tween(this, new { p3Scale = 4f + additionalScale, p3Pos = 72 }, explosionSpeed, explosionSpeed * 3)
                .Ease(Ease.SineInOut).OnComplete(() =>
                {
                    tweener.Tween(this, new { p3Scale = 5 }, explosionSpeed, 0f).Reflect().Repeat(-1);
                });
            tweener.Tween(this, new { p4Scale = 4f + additionalScale, p4Pos = 96 }, explosionSpeed, explosionSpeed * 4)
                .Ease(Ease.SineInOut).OnComplete(() =>
                {
                    tweener.Tween(this, new { p4Scale = 5 }, explosionSpeed, 0f).Reflect().Repeat(-1);
                });
            tweener.Tween(this, new { p5Scale = 4f + additionalScale, p5Pos = 116 }, explosionSpeed, explosionSpeed * 5)
                .Ease(Ease.SineInOut).OnComplete(() =>
                {
                    tweener.Tween(this, new { p5Scale = 5 }, explosionSpeed, 0f).Reflect().Repeat(-1);
                });

            // Second phase, half a second after construction. The flash is reset to scale 0 and
            // alpha 1, so it plays once more.
            tweener.Timer(0.5f, 0f).OnComplete(() =>
            {
                pBigScale = 0;
                pAlpha = 1;
                tweener.Tween(this, new { pBigScale = 12, pAlpha = 0 }, explosionSpeed * 4, 0f);
                // Collapse runs from the top down: p5 at once, then p4, p3 and p2 after 0.2, 0.3
                // and 0.4 s.
                tweener.Tween(this, new { p5Scale = 0, p5Pos = 0 }, explosionSpeed, 0f).Ease(Ease.SineInOut);
                tweener.Tween(this, new { p4Scale = 0, p4Pos = 0 }, explosionSpeed, explosionSpeed * 2).Ease(Ease.SineInOut);
                tweener.Tween(this, new { p3Scale = 0, p3Pos = 0 }, explosionSpeed, explosionSpeed * 3).Ease(Ease.SineInOut);
                tweener.Tween(this, new { p2Scale = 0, p2Pos = 0 }, explosionSpeed, explosionSpeed * 4).Ease(Ease.SineInOut);

                // p1 starts shrinking 0.5 s into the collapse and is the last tween, so its
                // completion removes the particle about 1.1 s after construction.
                tweener.Tween(this, new { p1Scale = 0 }, explosionSpeed, explosionSpeed * 5).OnComplete(() =>
                {
                    Alive = false;
                });
            });
        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
            Timer += gameTime.ElapsedGameTime.Milliseconds;
            // Every 30 ms a P_Fire is added at a random height of 0..110 above Position, with a
            // random velocity.
            if (Timer > 30f)
            {
                Timer = 0f;
                Game1.Particles.Add(new P_Fire(
                    Position + new Vector3(0, Game1.RandomNumber.Next(111), 0),
                    new Vector3(Game1.RandomFloat(-200, 200, 100f), Game1.RandomFloat(10, 200, 100f),
                        Game1.RandomFloat(-200, 200, 100f)), 0));
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // p1 and the flash use layer depth Position.Z + 1, p2 uses +2, and p3 to p5 use +3.
            spriteBatch.Draw(Game1.masterTileset,
                new Vector2((int) Position.X, (int) Position.Z - (int) p1Pos),
                new Rectangle(496, 544, 48, 48), Color.White * Alpha, Rotation, new Vector2(24, 26), p1Scale,
                Se, Position.Z + 1);

            spriteBatch.Draw(Game1.masterTileset,
                new Vector2((int) Position.X, (int) Position.Z - (int) pBig),
                new Rectangle(496, 544, 48, 48), Color.White*pAlpha, Rotation, new Vector2(24, 26), pBigScale,
                Se, Position.Z + 1);

            // Unlike p1 and the flash, the upper pieces subtract their float heights without
            // truncating them to integers.
            spriteBatch.Draw(Game1.masterTileset,
                new Vector2((int) Position.X, (int) Position.Z - p2Pos),
                new Rectangle(544, 544, 48, 48), Color.White * Alpha, Rotation, new Vector2(24, 26), p2Scale,
                Se, Position.Z + 2);
            spriteBatch.Draw(Game1.masterTileset,
                new Vector2((int) Position.X, (int) Position.Z - p3Pos),
                new Rectangle(592, 544, 48, 48), Color.White * Alpha, Rotation, new Vector2(24, 26), p3Scale,
                Se, Position.Z + 3);
            spriteBatch.Draw(Game1.masterTileset,
                new Vector2((int) Position.X, (int) Position.Z - p4Pos),
                new Rectangle(640, 544, 48, 48), Color.White * Alpha, Rotation, new Vector2(24, 26), p4Scale,
                Se,
                Position.Z + 3);
            spriteBatch.Draw(Game1.masterTileset,
                new Vector2((int) Position.X, (int) Position.Z - p5Pos),
                new Rectangle(688, 544, 48, 48), Color.White * Alpha, Rotation, new Vector2(24, 26), p5Scale,
                Se,
                Position.Z + 3);
        }

        /// <summary>
        /// Lights pass. The first glow tracks the flash's scale and alpha. The others are fixed at
        /// alpha 0.3 and scale 4: a ground glow 8 pixels below Position, plus glows at heights
        /// Position.Y, 40, 72 and 96. They do not follow the pieces' collapse.
        /// </summary>
        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Game1.masterTileset,
                new Vector2((int) Position.X, (int) Position.Z - (int) pBig),
                new Rectangle(496, 496, 48, 48), Color.White * pAlpha, Rotation, new Vector2(24, 26), pBigScale,
                Se, 0);
            spriteBatch.Draw(Game1.masterTileset,
                new Vector2((int) Position.X, (int) Position.Z + 8),
                new Rectangle(784, 128, 31, 14), Color.White*0.3f, Rotation, new Vector2(15, 7), 4f, Se, 0);


            spriteBatch.Draw(Game1.masterTileset,
                new Vector2((int) Position.X, (int) Position.Z - (int) Position.Y),
                new Rectangle(496, 496, 48, 48), Color.White*0.3f, Rotation, new Vector2(24, 26), 4, Se, 0);
            spriteBatch.Draw(Game1.masterTileset,
                new Vector2((int) Position.X, (int) Position.Z - 40),
                new Rectangle(544, 496, 48, 48), Color.White*0.3f, Rotation, new Vector2(24, 26), 4, Se, 0);
            spriteBatch.Draw(Game1.masterTileset,
                new Vector2((int) Position.X, (int) Position.Z - 72),
                new Rectangle(592, 496, 48, 48), Color.White*0.3f, Rotation, new Vector2(24, 26), 4, Se, 0);
            spriteBatch.Draw(Game1.masterTileset,
                new Vector2((int) Position.X, (int) Position.Z - 96),
                new Rectangle(640, 496, 48, 48), Color.White*0.3f, Rotation, new Vector2(24, 26), 4, Se, 0);
        }
    }
}
