using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    /// <summary>
    /// Zombie bound into the wall of the Scientist's lab. It hangs still on Frame 0; setting Frame
    /// to 1 (CS_BossScientist picks one at random every 0.5 to 3 s) makes it light up and writhe
    /// once, after which it settles back to 0. The second constructor argument is its Row, the
    /// look on the sheet.
    /// </summary>
    public class WallZombie : LevelObject
    {
        public WallZombie(Vector3 position, int row)
        {
            Name = "WallZombie";
            Position = position;
            Row = row;
            Size = new Vector3(16, 0, 8);
            Collidable = false;
            FrameSize = new Point(32, 32);
            Center = new Vector2(16, 24);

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

        public override void Update(GameTime gameTime)
        {
            if (Frame > 0)
            {
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Timer > 80)
                {
                    Timer = 0;
                    Frame++;
                    if (Frame > 7)
                    {
                        Frame = 0;
                    }
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y + Row * FrameSize.Y, FrameSize.X, FrameSize.Y), Color.White, 0, Center, Scale, SpriteEffects.None, Position.Z + Zdepth);
        }

        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
            // Lit only while writhing.
            if (Frame > 0)
            {
                spriteBatch.Draw(Game1.square, new Vector2((int)Position.X, (int)Position.Z - 32), new Rectangle(0, 0, 24, 24), Color.LightGreen * 0.3f, 0, new Vector2(12, 12), Scale, SpriteEffects.None, 1f);
            }
        }
    }
}
