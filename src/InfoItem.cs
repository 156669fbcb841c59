/*
 * A collidable, breakable object starts with 10 health and takes weapon damage into Health;
 * contact and Update do nothing. Its image comes from one of two places depending on
 * Game1.USE_TAOS: a TextureOffsets entry, or its own texture loaded by name. Draw lifts the sprite
 * by Position.Y and selects a 32 px row with Row.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class InfoItem : LevelObject
    {
        public InfoItem(Vector3 position)
        {
            Name = "InfoItem";

            Position = position;

            Size = new Vector3(16, 16, 8);

            Center = new Vector2(16, 24);

            Collidable = true;

            Breakable = true;

            Health = 10;

            // With USE_TAOS only TextureOffset is set here, and Sprite is left as it is. Otherwise
            // Sprite is loaded and TextureOffset keeps its default.
            if (Game1.USE_TAOS == true)
            {
                TextureOffset = Game1.TextureOffsets[Name + ".png"];
            }
            else
            {
                Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
            }


        }
        public override void onCollision(string xz, Player entity)
        {
            
        }
        public override void WeaponCollision(int damage, WeaponTypes damageType)
        {
                // There is no lower clamp: a 15-damage hit on 10 health leaves -5.
                Health -= damage;

        }
        public override void Update(GameTime gameTime) 
        {
        }
        public override void Draw(SpriteBatch spriteBatch) 
        {
        
            // Subtracting Y from Z raises the sprite on screen by its height. The +.101 layer
            // places it just above other objects drawn at the same Z.
            spriteBatch.Draw(Sprite,
                        new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y),
                        new Rectangle(TextureOffset.X, TextureOffset.Y + (Row * 32), 32, 32),
                        Color.White, 0f, Center, 4f, SpriteEffects.None, Position.Z + .101f);

           






        }
        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            // Editor preview, drawn on the first row at a mouse-derived depth.
            float depth = (int)Game1.Camera.Center.Y - 360 + Input.MousePosition.Y;

            if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
            {

                depth = (depth / 64) * 64;
            }
            depth = (depth / 4) * 4;

            spriteBatch.Draw(Sprite,
                        new Vector2((int)position.X, (int)position.Y),
                        new Rectangle(TextureOffset.X, TextureOffset.Y, 32, 32),
                        Color.White, 0f, Center, 4f, SpriteEffects.None, depth);

        }

    }
}
