/*
 * Implements a floor pressure plate. While the plate is not on a water tile, Update shows frame 1
 * whenever the player's rectangle overlaps its trigger area and frame 0 otherwise. On the first
 * update of a press, it plays a sound and sets Frame 1 on each ArrowTrap with the same IDNumber
 * that is still at Frame 0. Draw renders the 16x16 frame at scale 4 at a fixed depth.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class SwitchFoot : LevelObject
    {
        /// <summary>
        /// Frame from the previous update, used to act only on the step from released to pressed.
        /// </summary>
        int oldFrame;
        int ignoreTimer = 1000;
        
        public SwitchFoot(Vector3 position)
        {
            Name = "SwitchFoot";
            Position = position;
            Size = new Vector3(14, 0, 14);
            FrameSize = new Point(16, 16);
            Center = new Vector2(0, 0);
            TwoDimentional = true;

            if (Game1.USE_TAOS)
                TextureOffset = Game1.TextureOffsets[Name + ".png"];
            else
                Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
        }

        public override void Update(GameTime gameTime)
        {
            bool underwater = false;
            int tx = (int)Position.X / 64;
            int ty = (int)Position.Z / 64;
            // Same 64-unit tile lookup as the other switches; on a tile with value 21 the plate
            // keeps its current frame and ignores the player.
            if (tx > -1 && ty > -1 && tx < Game1.CurrentLevel.Width && ty < Game1.CurrentLevel.Height && Game1.CurrentLevel.Grid_Collision[ty, tx] == 21)
            {
                underwater = true;
            }
            if (!underwater)
            {
                oldFrame = Frame;
                Frame = 0;

                // The trigger area starts Size in from Position and is twice Size across: with
                // Size 14 it spans offsets 14 to 42 on both axes, inside the 64x64 area that the
                // 16x16 sprite covers at scale 4 with origin 0.
                Rectangle r = new Rectangle((int)Position.X + (int)Size.X, (int)Position.Z + (int)Size.Z, (int)Size.X * 2, (int)Size.Z * 2);
                if (r.Intersects(Game1.player.GetRectangle()))
                {
                    Frame = 1;
                    if (oldFrame == 0)
                    {
                        Game1.playSoundCue("blank006");
                        //Open Arrow Traps with Same IDs as the Switch
                        for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                            if (Game1.CurrentLevel.LevelObjects[i] is ArrowTrap && Game1.CurrentLevel.LevelObjects[i].IDNumber == IDNumber &&
                                Game1.CurrentLevel.LevelObjects[i].Frame == 0)
                            {
                                Game1.CurrentLevel.LevelObjects[i].Frame = 1;
                            }
                    }
                }
            }
        }


        public override void Draw(SpriteBatch spriteBatch)
        {
            // Depth is the constant 3.415, not derived from Position.Z.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y + Row * FrameSize.Y, FrameSize.X, FrameSize.Y),
                Color.White, 0, Center, 4, SpriteEffects.None, 3.415f);
        }
    }
}
