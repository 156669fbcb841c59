/*
 * A backdrop cloud that drifts left and wraps from past -100 back to 1380. Its opacity changes
 * around X 690: inside 600..780 it dims to no less than 0.7. Elsewhere a black copy shades it,
 * with strength growing with distance from that band and capped at 0.3.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class IntroCloud : LevelObject
    {
        float moonAlpha;

        public IntroCloud(Vector3 position)
        {
            Name = "IntroCloud";
            Position = position;
            Size = new Vector3(16, 16, 16);
            Zdepth = Game1.RandomFloat(80000, 90000, 1000);
            
            // Speed follows the random depth: Zdepth 85000 gives Velocity.X of -85 per update.
            Velocity.X = Zdepth / 1000;
            Velocity.X *= -1;

            Frame = Game1.RandomNumber.Next(6);

            if (Game1.USE_TAOS)
            { this.TextureOffset = Game1.TextureOffsets[Name + ".png"]; }
            else
            {
                Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
            }
        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
            
            Position.X += Velocity.X;

            int s = 690;

            if (Position.X < -100)
            { Position.X = 1380; }

            // Left of 600, moonAlpha = (600 - X) / 800, so X 440 gives 0.2 and X 200 gives 0.5,
            // which is clamped to 0.3. Alpha climbs 0.05 per update back toward 1. Between -100
            // and 0 no branch matches, so both values hold.
            if (Position.X < s - 90 && Position.X > 0)
            {
                moonAlpha = (s - 90 - Position.X) / 800;

                if (Alpha < 1)
                { Alpha += 0.05f; }
            }
            else if (Position.X > s + 90)
            {
                moonAlpha = (Position.X - (s + 90)) / 800;

                if (Alpha < 1)
                { Alpha += 0.05f; }
            }
            else if (Position.X > s - 91 && Position.X < s + 91)
            {
                moonAlpha = 0;

                if (Position.X > s)
                {
                    Alpha = 1 - (s + 90 - Position.X) / 200;
                }
                else
                {
                    Alpha = 1 - (Position.X - (s - 90)) / 200;
                }

                if (Alpha < .7f)
                {
                    Alpha = .7f;
                }
            }
            

            if (moonAlpha < 0)
            { moonAlpha = 0; }
            if (moonAlpha > 0.3f)
            {
                moonAlpha = 0.3f;
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + Frame * 48, TextureOffset.Y + Row*32, 48, 32), Color.White*Alpha, 0, new Vector2(24, 16), Scale, SpriteEffects.None, Zdepth);
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + Frame * 48, TextureOffset.Y + Row * 32, 48, 32), Color.Black*moonAlpha, 0, new Vector2(24, 16), Scale, SpriteEffects.None, Zdepth + 0.01f);
        }
    }
}
