/*
 * An invisible diagonal slope trigger. While the player collides with it and holds neither up nor
 * down, onCollision turns horizontal motion into a fixed Z speed, and Size.Y picks which diagonal.
 * It does nothing per frame and is drawn only as a translucent box labelled 45, either in
 * debugging mode or through the placement-preview overload.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class FortyFiveDegree : LevelObject
    {
        public FortyFiveDegree(Vector3 position)
        {
            Name = nameof (FortyFiveDegree);
            Position = position;
            Size = new Vector3(16f, 0.0f, 16f);
            TwoDimentional = true;
            Collidable = true;
            Enemy_Collidable = true;
        }

        public override void onCollision(string xz, Player entity)
        {
            if (Input.PressingUp() || Input.PressingDown())
                return;
            // With Size.Y of 0, moving right sets Z to -2 and moving left sets it to 2; any other
            // Size.Y flips the signs, and zero X speed leaves Z unchanged.
            if (Size.Y == 0.0)
            {
                if (Game1.player.Velocity.X > 0.0)
                {
                    Game1.player.Velocity.Z = -2f;
                }
                else
                {
                    if (Game1.player.Velocity.X >= 0.0)
                        return;
                    Game1.player.Velocity.Z = 2f;
                }
            }
            else if (Game1.player.Velocity.X > 0.0)
            {
                Game1.player.Velocity.Z = 2f;
            }
            else
            {
                if (Game1.player.Velocity.X >= 0.0)
                    return;
                Game1.player.Velocity.Z = -2f;
            }
        }

        public override void Update(GameTime gameTime)
        {
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            if (!Game1.objectEditor.debugging)
                return;
            // The square is scaled 4x, so a 16-unit box covers 64 pixels, and the label at Size*2
            // sits at the box's centre.
            spriteBatch.Draw(Game1.square, new Vector2((int) Position.X, (int) Position.Z), new Rectangle(0, 0, (int) Size.X, (int) Size.Z), Color.White * 0.3f, 0.0f, Vector2.Zero, 4f, SpriteEffects.None, 5997f);
            spriteBatch.DrawString(Game1.font0b, "45", new Vector2((int) Position.X, (int) Position.Z) + new Vector2(Size.X * 2f, Size.Z * 2f), Color.Black, 0.0f, Game1.font0b.MeasureString("45") / 2f, 1f, SpriteEffects.None, 5999.1f);
        }

        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            // Draws a preview at a position given by the caller, whether or not debugging is on.
            spriteBatch.Draw(Game1.square, new Vector2((int) position.X, (int) position.Y), new Rectangle(0, 0, (int) Size.X, (int) Size.Z), Color.White * 0.3f, 0.0f, Vector2.Zero, 4f, SpriteEffects.None, 5999f);
            spriteBatch.DrawString(Game1.font0b, "45", new Vector2((int) position.X, (int) position.Y) + new Vector2(Size.X * 2f, Size.Z * 2f), Color.Black, 0.0f, Game1.font0b.MeasureString("45") / 2f, 1f, SpriteEffects.None, 5999.1f);
        }
    }
}
