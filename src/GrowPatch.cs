/*
 * Places a solid 16-unit tile where a seed can be planted, grown in timed stages and picked once
 * ripe. PlantSeed chooses the crop's sprite row and its final stage, and resets growth. Update
 * adds one stage each time Frame is 1 and more than 5000 ms has built up, then sets Frame to 0, so
 * growth waits until Frame becomes 1 again. Draw shows the soil cell picked by Frame and, while
 * Row is above -1, the crop cell picked by growFrame and Row. CanPick and PickCrop clear the crop
 * only at its final stage.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
    public class GrowPatch : LevelObject
    {
        /// <summary>
        /// Current growth stage and crop sprite column, kept from 0 up to lastFrame.
        /// </summary>
        int growFrame = 0;
        /// <summary>
        /// Final stage for the planted seed; CanPick needs growFrame to equal it.
        /// </summary>
        int lastFrame = 3;
        public GrowPatch(Vector3 position, int x, int y)
        {
            Name = "GrowPatch";
            Position = position;
            Size = new Vector3(16, 16, 16);
            Collidable = true;
            Enemy_Collidable = true;
            PlayerSlideOff = false;

            Grid.X = x;
            Grid.Y = y;


            // With USE_TAOS the sprite comes from a shared atlas at the offset stored under
            // "GrowPatch.png"; otherwise this object loads its own texture.
            if (Game1.USE_TAOS)
            {
                TextureOffset = Game1.TextureOffsets[Name + ".png"];
            }
            else
            {
                Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
            }
            // Row -1 means nothing is planted; CanPick and Draw both test Row > -1.
            Row = -1;


            // Fades in from transparent over 0.3 seconds; Alpha tints only the soil, and the crop
            // is drawn opaque.
            this.Alpha = 0f;
            tweener.Tween(this, new
            {
                Alpha = 1
            }, 0.3f, 0);
        }
        /// <summary>
        /// Replaces any crop and restarts growth; e.g. Row 2 sets lastFrame 4, giving stages 0 to
        /// 4, while rows other than 2 and 4 keep 3.
        /// </summary>
        public void PlantSeed(int seedRow)
        {
            Row = seedRow;
            Timer = 0;
            growFrame = 0;
            lastFrame = 3;
            if (Row == 0)
            {
                lastFrame = 3;
            }
            else if (Row == 2)
            {
                lastFrame = 4;
            }
            else if (Row == 4)
            {
                lastFrame = 4;
            }
        }
        public void PickCrop()
        {
            if (CanPick())
            {
                growFrame = 0;
                Row = -1;
            }
        }
        public bool CanPick()
        {
            if (Row > -1 && growFrame == lastFrame)
                return true;
            return false;
        }
        public override void onCollision(string xz, Player entity)
        {
        }
        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);

            if (this.Frame != 0)
            {
                // At 16 ms per update, 313 updates reach 5008 ms, which passes the strict > 5000
                // test and adds one stage.
                if (this.Frame == 1 && this.Row > -1)//soil only
                {
                    Timer += gameTime.ElapsedGameTime.Milliseconds;
                    if (Timer > 5000)
                    {
                        Timer = 0;
                        Frame = 0;
                        growFrame++;
                        if (growFrame > lastFrame)
                            growFrame = lastFrame;
                    }
                }
            }
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Sprite,
                new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y),
                new Rectangle(TextureOffset.X+Frame*16, TextureOffset.Y, 16, 16), Color.White * Alpha,
                0f,
                new Vector2(8, 8),
                Scale,
                SpriteEffects.None,
                5f + Zdepth);
            if (Row > -1)
            {
                // A seedling at stage 0 uses a fixed depth of 6 + Zdepth, and later stages sort by
                // Position.Z.
                float z = Position.Z + Zdepth;
                if (growFrame == 0)
                    z = 6 + Zdepth;
                // Crop cells start 16 px below the atlas offset and are 32 px apart per Row;
                // origin (16, 24) puts 24 px of the cell above the tile position.
                spriteBatch.Draw(Sprite,
                new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y),
                new Rectangle(TextureOffset.X + growFrame * 32, TextureOffset.Y+16 + Row*32, 32, 32), Color.White,
                0f,
                new Vector2(16, 24),
                Scale,
                SpriteEffects.None,
                z);
            }
        }
        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
        }
    }
}
