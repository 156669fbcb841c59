/*
 * A fixed grapple anchor that blocks the player and enemies and draws one 12x16 cell. Update is
 * empty, so nothing here moves or animates it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class GrappleAnchor : LevelObject
    {
        public GrappleAnchor(Vector3 position)
        {
            Name = "GrappleAnchor";
            Position = position;
            Size = new Vector3(10, 0, 8);
            Collidable = true;
            Enemy_Collidable = true;
            // FrameSize and Center drive Draw: the source column is Frame times 12, and the sprite
            // is pinned at (6, 11).
            FrameSize = new Point(12, 16);

            Center = new Vector2(6, 11);

            if (Game1.USE_TAOS)
            { this.TextureOffset = Game1.TextureOffsets[Name + ".png"]; }
            else
            {
                Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
            }
        }

        public override void Update(GameTime gameTime)
        {

        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Drawn at (X, Z) with no height offset, and layered by Z.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y, FrameSize.X, FrameSize.Y), Color.White, 0, Center, Scale, Se, Position.Z);
        }
    }
}
