/*
 * Spawns a damaging puddle that grows to a target scale, pulses, fades out and hurts the player
 * while it is still strong enough. Alpha starts well above 1 and drops by 0.02 per update, so a
 * puddle starting at 6 lasts about 295 updates. The size argument picks the sprite row and a
 * brighter start.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace BlossomTales2
{
    public class TerraOzzPuddle : Particle
    {
        private int stage;

        private float lightAlpha = 0.6f;

        private float desiredScale = 4f;
        private float desiredAlpha = 6f;

        public TerraOzzPuddle(Vector3 position, float scale = 4f, int size = 1)
        {
            this.Position = position;
            this.Size = new Vector3(14, 0, 14);
            base.Zdepth = Game1.RandomFloat(10, 700, 1000f);
            base.Alpha = 6f;
            base.Scale = scale;
            // Sizes 2 and 3 start at alpha 10. Size 3 also starts at scale 0 and grows to 4.8
            // instead of 4.
            if(size == 2)
            {
                this.Size = new Vector3(14, 0, 14);
                this.Row = 1;
                base.Alpha = 10;
            }
            else if(size == 3)
            {
                this.Row = 3;
                base.Alpha = 10;
                this.desiredScale = 4.8f;
                this.Scale = 0f;
            }
            // Tweens Scale toward 0.4 and back forever, while Update keeps adding 0.2 whenever
            // Scale is under desiredScale.
            this.tweener.Tween(this, new { Scale = 0.4f }, 1f, 0f).Reflect().Repeat(-1);
        }

        public override void Update(GameTime gameTime)
        {
            this.tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
            // Fading and growth are fixed steps per update, not based on elapsed time.
            base.Alpha -= 0.02f;
            if(base.Alpha < 0.1f)
            {
                this.Alive = false;
            }
            if(base.Scale < this.desiredScale)
            {
                base.Scale += 0.2f;
            }
            // Damages the player on rectangle overlap only while alpha is above 0.3 and scale is
            // above 2. Each qualifying update calls DamageMe again.
            if(base.Alpha > 0.3f && this.Scale > 2)
            {
                if(this.GetRectangle().Intersects(Game1.player.GetRectangle()))
                {
                    Game1.player.DamageMe(this.Position, 1, 4f, false);
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Rows 0 and 3 share one 16x16 tile, and row 1 uses a 27x17 region. Any other row
            // draws nothing.
            if(this.Row == 0 || this.Row == 3)
            {
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)base.Position.X, (int)this.Position.Z), new Rectangle(512, 304, 16, 16),
                    Color.White * base.Alpha, base.Rotation, new Vector2(8, 8), base.Scale, SpriteEffects.None, 6f + base.Zdepth);
            }
            else if(this.Row == 1)
            {
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)base.Position.X, (int)this.Position.Z), new Rectangle(980, 241, 27, 17),
                    Color.White * base.Alpha, base.Rotation, new Vector2(14, 9), base.Scale, SpriteEffects.None, 6f + base.Zdepth);
            }
        }

        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
            if (this.Row == 0 || this.Row == 3)
            {
                // The light for rows 0 and 3 is drawn at a fixed scale of 3, while row 1 uses the
                // puddle's own scale. In both cases lightAlpha is halved to 0.3.
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)base.Position.X, (int)this.Position.Z), new Rectangle(368, 776, 122, 125),
                    Color.White * this.lightAlpha * 0.5f, base.Rotation, new Vector2(122, 124) / 2, 3, SpriteEffects.None, 1f);
            }
            else if (this.Row == 1)
            {
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)base.Position.X, (int)this.Position.Z), new Rectangle(980, 241, 27, 17),
                    Color.White * this.lightAlpha * 0.5f, base.Rotation, new Vector2(14, 9), base.Scale, SpriteEffects.None, 1f);
            }
        }
    }
}
