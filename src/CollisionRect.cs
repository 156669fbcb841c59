/*
 * Invisible level collider whose SecondID picks a CollisionTypes behaviour: always solid, solid
 * only while the player is in or out of water, or a stairs or slow area that sets the player's
 * SlowPlayer flag instead of blocking. Init sets the enemy flag, Update switches Collidable each
 * frame for the water variants, and the collider is drawn only as an editor or debug overlay.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class CollisionRect : LevelObject
    {
        /// <summary>
        /// SecondID is compared with these values cast to int (Always 0 to SlowPlayer 4), so
        /// reordering them changes which behaviour a given SecondID selects.
        /// </summary>
        public enum CollisionTypes
        {
            Always, OnlyInWater, OnlyOutWater, Stairs, SlowPlayer
        }

        public CollisionRect(Vector3 position)
            : base()
        {
            Name = "CollisionRect";
            Position = position;
            // The debug views draw this 16 by 16 size at scale 4, giving a 64 by 64 square.
            Size = new Vector3(16, 0, 16);

            TwoDimentional = true;
            Collidable = true;
            Enemy_Collidable = true;
        }

        /// <summary>
        /// Flags are reset before the type check, so after Init enemies are blocked for every type
        /// except SlowPlayer and OnlyInWater.
        /// </summary>
        public override void Init()
        {
            Collidable = true;
            Enemy_Collidable = true;

            if (SecondID == (int)CollisionTypes.SlowPlayer || SecondID == (int)CollisionTypes.OnlyInWater)
                Enemy_Collidable = false;

            base.Init();
        }

        /// <summary>
        /// Stairs and SlowPlayer areas only set the player's SlowPlayer flag and skip the base
        /// collision handling.
        /// </summary>
        public override void onCollision(string xz, Player entity)
        {
            if (SecondID == (int)CollisionTypes.SlowPlayer || SecondID == (int)CollisionTypes.Stairs)
                Game1.player.SlowPlayer = true;
            else
                base.onCollision(xz, entity);
        }

        public override void Update(GameTime gameTime)
        {
            // OnlyInWater and OnlyOutWater follow the player's InWater state on every update;
            // other types keep what Init set.
            if (SecondID == (int)CollisionTypes.OnlyInWater)
            {
                if (Game1.player.InWater)
                    Collidable = true;
                else Collidable = false;
            }
            else if (SecondID == (int)CollisionTypes.OnlyOutWater)
            {
                if (Game1.player.InWater)
                    Collidable = false;
                else Collidable = true;
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            if (Game1.objectEditor.debugging)
            {
                spriteBatch.Draw(Game1.square, new Vector2((int)Position.X, (int)Position.Z),
                    new Rectangle(0, 0, (int)Size.X, (int)Size.Z), Color.White * .3f, 0f, Vector2.Zero, 4f, SpriteEffects.None, 5997f);

                // The label is centred at Size*2, which is half of the scale-4 square.
                spriteBatch.DrawString(Game1.font0b, "CR", new Vector2((int)Position.X, (int)Position.Z) + new Vector2(Size.X * 2, Size.Z * 2),
                    Color.Black, 0f, Game1.font0b.MeasureString("CR") / 2, 1f, SpriteEffects.None, 5999.1f);
            }
        }

        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            spriteBatch.Draw(Game1.square, new Vector2((int)position.X, (int)position.Y),
            new Rectangle(0, 0, (int)Size.X, (int)Size.Z), Color.White * .3f, 0f, Vector2.Zero, 4f, SpriteEffects.None, 5999f);

            spriteBatch.DrawString(Game1.font0b, "Coll\n  Rect", new Vector2((int)position.X, (int)position.Y) + new Vector2(Size.X * 2, Size.Z * 2),
                Color.Black, 0f, Game1.font0b.MeasureString("Coll\n  Rect") / 2, 1f, SpriteEffects.None, 5999.1f);
        }

    }
}
