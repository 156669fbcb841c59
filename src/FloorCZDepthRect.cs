/*
 * Places a 16 by 16 marker object with no behaviour of its own. Update does nothing, and it
 * appears only as a white square, in game while debugging and always in the editor preview.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class FloorCZDepthRect : LevelObject  ////////// FloorCZDepthRect /////////
    {

        public FloorCZDepthRect(Vector3 position)
        {
            Name = "FloorCZDepthRect";
            Position = position;

            Size = new Vector3(16,0,16);
            TwoDimentional = true;   
        }


        public override void Update(GameTime gameTime)
        {
            
 
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            if (Game1.objectEditor.debugging == true)
            {
                // Drawn at layer 5997, below the other debug overlays, at 4x scale around Center.
                spriteBatch.Draw(Game1.square, new Vector2((int)Position.X, (int)Position.Z),
                new Rectangle(0, 0, 16, 16), Color.White, 0.0f,
                Center, 4.0f, SpriteEffects.None, 5997);
            }
        }

        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            spriteBatch.Draw(Game1.square, new Vector2((int)Position.X, (int)Position.Z),
                new Rectangle(0, 0, 16, 18), Color.White, 0.0f,
                Center, 4.0f, SpriteEffects.None, 5997);
        }

    }
}
