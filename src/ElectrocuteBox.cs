/*
 * An invisible barrier that shocks the player. When a player collision is reported for axis "z" or
 * "x", it pushes the player out on that axis to the side of the box's midpoint they are on, stops
 * their motion on that axis and calls Electrocute(1). Update does nothing. The box is drawn only
 * as a translucent labelled square, in the editor palette or while editor debugging is on.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Steamworks;

namespace BlossomTales2
{
    public class ElectrocuteBox : LevelObject
    {
        public ElectrocuteBox(Vector3 position)
        {
            Name = "ElectrocuteBox";
            Position = position;
            Size = new Vector3(16, 0, 16);
            TwoDimentional = true;
            Collidable = true;
        }

        /// <summary>
        /// World extent is Size times 4, matching the scale-4 drawing, so Size * 2 is the midpoint.
        /// Example on Z with Size.Z 16 at Z 100: the box spans 100 to 164. A player at Z 150 is
        /// past 132 and is placed at 164 plus twice their Size.Z; otherwise the player goes to 100
        /// minus twice their Size.Z.
        /// </summary>
        public override void onCollision(string xz, Player entity)
        {
            if (xz == "z")
            {
                if (entity.Position.Z > Position.Z + Size.Z * 2)
                {
                    entity.Position.Z = (Position.Z + Size.Z * 4) + entity.Size.Z * 2;
                }
                else
                {
                    entity.Position.Z = Position.Z - entity.Size.Z * 2;
                }
                // Only velocity on the blocked axis is zeroed. The shock goes to Game1.player
                // rather than to entity.
                entity.Velocity.Z = 0;
                Game1.player.Electrocute(1);
            }
            else if (xz == "x")
            {
                if (entity.Position.X > Position.X + Size.X * 2)
                {
                    entity.Position.X = (Position.X + Size.X * 4) + entity.Size.X * 2;
                }
                else
                {
                    entity.Position.X = Position.X - entity.Size.X * 2;
                }
                entity.Velocity.X = 0;
                Game1.player.Electrocute(1);
            }
        }

        public override void Update(GameTime gameTime)
        {
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Without editor debugging nothing is drawn, so the box is invisible in play.
            if (Game1.objectEditor.debugging == true)
            {
                spriteBatch.Draw(Game1.square, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(0, 0, (int)Size.X, (int)Size.Z), Color.White * 0.3f, 0.0f, Vector2.Zero, 4, SpriteEffects.None, 5997);
                spriteBatch.DrawString(Game1.font0b, "ELECT\nRect", new Vector2((int)Position.X, (int)Position.Z) + new Vector2(Size.X * 2, Size.Z * 2), Color.Black, 0.0f, Game1.font0b.MeasureString("ELECT\nRect") / 2, 3, SpriteEffects.None, 5999.1f);
            }
        }

        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            // Editor palette preview, always drawn at depth 5999 with the label centred just above
            // it.
            spriteBatch.Draw(Game1.square, new Vector2((int)position.X, (int)position.Y), new Rectangle(0, 0, (int)Size.X, (int)Size.Z), Color.White * 0.3f, 0.0f, Vector2.Zero, 4, SpriteEffects.None, 5999);
            spriteBatch.DrawString(Game1.font0b, "ELECT\nRect", new Vector2((int)position.X, (int)position.Y) + new Vector2(Size.X * 2, Size.Z * 2), Color.Black, 0.0f,
                       Game1.font0b.MeasureString("ELECT\nRect") / 2, 3, SpriteEffects.None, 5999.1f);

        }
    }
}
