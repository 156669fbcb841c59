/*
 * Breakable wooden post: a sword hit at a sword level above 1 breaks it for good, while a level-1
 * sword bounces off and hurts the player; Frame 0 is intact and 1 broken.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class WoodPost : LevelObject
    {
        public WoodPost(Vector3 position)
        {
            Name = "WoodPost";
            Position = position;
            Velocity = new Vector3(0, 0, 0);
            Size = new Vector3(4, 0, 4);
            Collidable = true;
            Enemy_Collidable = true;
            PlayerSlideOff = false;
            Breakable = true;

            if (Game1.USE_TAOS) { TextureOffset = Game1.TextureOffsets[Name + ".png"]; }
            else { Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name); }
        }
        /// <summary>
        /// Hits on a broken post do nothing. Breaking clears both collision flags, drops a giblet
        /// and adds a Perma_Objects entry keyed by level, name and position; a sword level of 0 or
        /// below does nothing.
        /// </summary>
        public override void WeaponCollision(int damage, WeaponTypes damageType)
        {
            if (Frame == 0)
            {
                if (Game1.player.SwordLevel > 1)
                {
                    Frame = 1;
                    Collidable = false;
                    Enemy_Collidable = false;
                    Game1.playSoundCue("blank106");

                    Game1.Particles.Add(new Giblet(Position, GetRandomVelocity(2, 5, 4, 6), 77, true, true, 1f));
                    Game1.Perma_Objects.Add(new PermaListItem(Game1.LevelName, Name, Position, 0));
                }
                else if (Game1.player.SwordLevel == 1)
                {
                    Game1.playSoundCue("blank155");
                    // DamageMe gets the post's position as the source.
                    Game1.player.DamageMe(Position, 0, 4, false);
                }
            }
        }
        /// <summary>
        /// No per-update behaviour; every state change comes from WeaponCollision.
        /// </summary>
        public override void Update(GameTime gameTime)
        {

        }
        /// <summary>
        /// Source cells are 8x16 side by side, so Frame 1 selects the broken picture; the origin
        /// (4, 14) sits near the bottom, and depth follows Z.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(
            Sprite,
            new Vector2((int)Position.X, (int)Position.Z),
            new Rectangle(TextureOffset.X + Frame * 8, TextureOffset.Y, 8, 16),
            Color.White,
            0,
            new Vector2(4, 14),
            Scale,
            SpriteEffects.None,
            (int)Position.Z + Zdepth);
        }
        /// <summary>
        /// Preview draw of the intact cell at a given screen position, always at depth 4.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            float depth = (int)Game1.Camera.Center.Y - Game1.CameraHeight / 2 + Input.MousePosition.Y / 4;
            if (Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.LeftShift) || Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.RightShift))
                depth = (depth / 16.0f) * 16.0f;

            spriteBatch.Draw(
            Sprite,
            new Vector2((int)position.X, (int)position.Y),
            new Rectangle(TextureOffset.X, TextureOffset.Y, 8, 16),
            Color.White,
            0,
            new Vector2(4, 14),
            Scale,
            SpriteEffects.None,
            4);
        }
    }
}
