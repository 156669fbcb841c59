/*
 * Fog sheets drift diagonally across the level, wrap back to the far side once they pass the low
 * edges, and fade as the player comes near. Update owns the motion and sets Alpha from the
 * Manhattan distance to the player. Draw turns Alpha, the chosen frame and Zdepth into a faint
 * sprite drawn four times its size.
 */
namespace BlossomTales2
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;

    public class Fog : LevelObject
    {
        public Fog(Vector3 position)
        {
            Name = "Fog";
            base.Position = position;
            base.Size = new Vector3(64f, 0f, 64f);
            float speed = Game1.RandomFloat(-15, -10, 100f);
            // The same speed goes on X and Z, so the sheet moves diagonally; Update only wraps
            // sheets that have passed below X -600 or Z -200.
            base.Velocity = new Vector3(speed, 0f, speed);
            base.Zdepth = Game1.RandomFloat(0, 1000, 1000f);
            // Picks one of the three 245-pixel-wide cells that the Draw source rectangle steps
            // through.
            base.Frame = Game1.RandomNumber.Next(3);
            base.SaveToMap = false;
            base.Collidable = false;
            if (Game1.USE_TAOS)
            {
                TextureOffset = Game1.TextureOffsets[Name + ".png"];
            }
            else
            {
                base.Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
            }
        }

        public override void Update(GameTime gameTime)
        {
            // Velocity is added once per call with no elapsed-time scaling, so the drift rate
            // follows the update rate.
            base.Position += base.Velocity;
            if (base.Position.X < -600f)
            {
                base.Frame = Game1.RandomNumber.Next(3);
                // Respawns past the right edge: a level 20 tiles wide gives X = 20*64+500 = 1780,
                // with Z anywhere from 300 to the level height plus 300.
                base.Position.X = (Game1.CurrentLevel.Width * 0x40) + 500;
                base.Position.Z = Game1.RandomNumber.Next(300, (Game1.CurrentLevel.Height * 0x40) + 300);
            }
            if (base.Position.Z < -200f)
            {
                base.Frame = Game1.RandomNumber.Next(3);
                base.Position.X = Game1.RandomNumber.Next(500, (Game1.CurrentLevel.Width * 0x40) + 500);
                // Leaving the top edge respawns the sheet 100 to 400 pixels below the last row,
                // with a random X.
                base.Position.Z = Game1.RandomNumber.Next((Game1.CurrentLevel.Height * 0x40) + 100, (Game1.CurrentLevel.Height * 0x40) + 400);
            }
            // Alpha comes from |dx| + |dz|: at 600 it is 600/800 = 0.75, at 200 the 0.25 result is
            // raised to the 0.4 floor, and from 800 up the sheet is fully opaque.
            float distance = Game1.player.Position.X - base.Position.X;
            float distanceZ = Game1.player.Position.Z - base.Position.Z;
            if (distance < 0f)
            {
                distance *= -1f;
            }
            if (distanceZ < 0f)
            {
                distanceZ *= -1f;
            }
            distance += distanceZ;
            if (distance < 800f)
            {
                base.Alpha = distance / 800f;
            }
            else
            {
                base.Alpha = 1f;
            }
            if (base.Alpha < 0.4f)
            {
                base.Alpha = 0.4f;
            }
        }
        public override void Draw(SpriteBatch spriteBatch) {
            // Skipped while TakingScreensTimer equals 3; otherwise drawn at 70% of Alpha, scaled
            // 4x about the cell's middle (123, 33), at layer depth 5999 plus Zdepth.
            if (Game1.TakingScreensTimer != 3) {
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + Frame * 245, TextureOffset.Y, 245, 66), Color.White * Alpha * 0.7f, 0f, new Vector2(123f, 33f), 4f, SpriteEffects.None, 5999f + Zdepth);
            }
        }
    }
}
