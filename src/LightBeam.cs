/*
 * A tilted, translucent beam sprite slides across the level while its Alpha keeps pulsing. It is
 * not saved with the map, ignores player collisions and draws only through Draw_Lights.
 */
namespace BlossomTales2
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;

    public class LightBeam : LevelObject
    {
        /// <summary>
        /// −π/4 radians, a 45-degree tilt.
        /// </summary>
        public float rotation = -0.7853982f;
        /// <summary>
        /// Random scales of 1–4 across and 1–15 along the 64x700 source region; field initializers
        /// run before the constructor body.
        /// </summary>
        private int width = Game1.RandomNumber.Next(1, 5);
        private int height = Game1.RandomNumber.Next(1, 0x10);

        public LightBeam(Vector3 position)
        {
            this.Name = "LightBeam";
            base.Position = position;
            base.Size = new Vector3(64f, 0f, 700f);
            float speed = Game1.RandomFloat(-15, -10, 100f);
            base.Velocity = new Vector3(speed, 0f, speed);
            base.Zdepth = Game1.RandomFloat(0, 1000, 1000f);
            base.Frame = Game1.RandomNumber.Next(3);
            base.Center = new Vector2(32f, 0f);
            base.SaveToMap = false;
            base.Alpha = Game1.RandomFloat(10, 50, 100f);
            // Alpha starts at a random value and tweens toward 0.1 over 3–6 seconds, since Update
            // feeds the tweener seconds; Repeat(-1) and Reflect are set on the tween.
            base.tweener.Tween(this, new { Alpha = 0.1f }, Game1.RandomNumber.Next(3, 7), 0f).Repeat(-1).Reflect();
            if (Game1.USE_TAOS)
            {
                TextureOffset = Game1.TextureOffsets[Name + ".png"];
            }
            else
            {
                base.Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
            }
        }

        /// <summary>
        /// Left empty, so touching the player has no effect.
        /// </summary>
        public override void onCollision(string xy, Player entity)
        {
        }

        public override void Update(GameTime gameTime) { 
            base.tweener.Update((float) gameTime.ElapsedGameTime.TotalSeconds);
            // Moves by Velocity once per update, with no time scaling.
            base.Position += base.Velocity;
        }

        public override void Draw_Lights(SpriteBatch spriteBatch){
            // Skipped when TakingScreensTimer is 3. Otherwise the whole 64x700 region is drawn
            // rotated about its top centre (32, 0), at depth 0.
            if (Game1.TakingScreensTimer != 3){
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X, TextureOffset.Y, 0x40, 700), Color.White * Alpha, rotation, Center, new Vector2(width, height), SpriteEffects.None, 0f);
            }
        }
    }
}
