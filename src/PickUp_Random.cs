/*
 * Marks a spot for a random pickup in the level editor; it does nothing each frame and is drawn
 * only as a translucent square with a text label, in the level view while object-editor debugging
 * is on, and through the overload that takes a screen position.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace BlossomTales2
{
    public class PickUp_Random : LevelObject
    {
        public PickUp_Random(Vector3 position)
        {
            Name = "PickUp_Random";
            Position = position;
            // 12 by 12 on the ground with no height; drawn at scale 4 this becomes a 48 by 48
            // square.
            Size = new Vector3(12f, 0f, 12f);
        }
        public override void Update(GameTime gameTime)
        {
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            if (Game1.objectEditor.debugging)
            {
                // The origin is half the size, so at scale 4 the square is centred on the object's
                // X and Z.
                spriteBatch.Draw(Game1.square, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(0, 0, (int)Size.X, (int)Size.Z), Color.Yellow * 0.3f, 0f, new Vector2((int)Size.X, (int)Size.Z) / 2, 4f, SpriteEffects.None, 5997f);
                string text = "flower";
                if (IDNumber == 1)
                {
                    text = "general";
                }
                text = "RanPicUp";
                spriteBatch.DrawString(Game1.font0b, text, new Vector2((int)Position.X, (int)Position.Z), Color.Black, 0f, Game1.font0b.MeasureString(text) / 2, 1f, SpriteEffects.None, 5999.1f);
            }
        }
        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
           spriteBatch.Draw(Game1.square, new Vector2((int)position.X, (int)position.Y), new Rectangle(0, 0, (int)Size.X, (int)Size.Z), Color.White * 0.3f, 0f, new Vector2((int)Size.X, (int)Size.Z) / 2, 4f, SpriteEffects.None, 5999f);
            spriteBatch.DrawString(Game1.font0b, "Random\nPickUp", new Vector2((int)Position.X, (int)Position.Z), Color.Black, 0f, Game1.font0b.MeasureString("Random\nPickUp") / 2, 1f, SpriteEffects.None, 5999.1f);
        }
    }
}
