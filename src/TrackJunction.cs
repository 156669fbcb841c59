using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    /// <summary>
    /// Mine cart track junction. Frame is the track piece it shows (0 to 5, "Frame1" to "Frame6" in
    /// the editor); Avail1 to Avail6 (map properties TJ_a1 to TJ_a6) say which of those pieces
    /// NextPosition may turn to. A TrackSwitch with the same IDNumber calls NextPosition, and the
    /// frame is saved so Level restores it from the record's State.
    /// </summary>
    public class TrackJunction : LevelObject
    {
        public bool Avail1, Avail2, Avail3, Avail4, Avail5, Avail6;

        public TrackJunction(Vector3 position)
        {
            Name = "TrackJunction";
            Position = position;
            Size = new Vector3(16, 0, 16);
            // Flat on the floor like the track it sits in; the player and carts pass over it.
            TwoDimentional = true;
            Collidable = false;
            FrameSize = new Point(16, 16);

            if (Game1.USE_TAOS)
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

        /// <summary>
        /// Turns to the next available piece after the current one, wrapping from 5 to 0. With no
        /// piece available the frame stays as it is.
        /// </summary>
        public void NextPosition()
        {
            bool[] avail = { Avail1, Avail2, Avail3, Avail4, Avail5, Avail6 };
            for (int i = 1; i <= 6; i++)
            {
                int f = (Frame + i) % 6;
                if (avail[f])
                {
                    Frame = f;
                    break;
                }
            }
            bounce(4.5f, 0.1f, 1);

            // One record per junction: Level matches it by position and copies State into Frame.
            bool found = false;
            for (int i = 0; i < Game1.Perma_Objects.Count; i++)
            {
                if (Game1.Perma_Objects[i].LevelName == Game1.LevelName && Game1.Perma_Objects[i].Name == Name && Game1.Perma_Objects[i].Position == Position)
                {
                    Game1.Perma_Objects[i].State = Frame;
                    found = true;
                }
            }
            if (!found)
            {
                Game1.Perma_Objects.Add(new PermaListItem(Game1.LevelName, Name, Position, Frame));
            }
        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Drawn from its centre so the bounce scales it in place; the depth keeps it on the floor.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X + 32, (int)Position.Z + 32), new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y, FrameSize.X, FrameSize.Y), Color.White, 0, new Vector2(8, 8), Scale, SpriteEffects.None, 2.2f + Zdepth / 1000f);
        }

        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            spriteBatch.Draw(Sprite, new Vector2((int)position.X, (int)position.Y), new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y, FrameSize.X, FrameSize.Y), Color.White, 0, Vector2.Zero, 4, SpriteEffects.None, 4.56f);
        }
    }
}
