/*
 * Animated puff whose sheet row, tint, scale and length are chosen at spawn. Update advances the
 * tweener and a 60 ms frame timer, both scaled by Game1.TimeDelta, and removes the puff after its
 * last frame.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class SmokePuff2 : Particle
    {
        /// <summary>
        /// Last frame index shown. Rows 0 and 2 end at 5; other rows end at 9.
        /// </summary>
        int lastFrame = 9;

        // Spawn
        public SmokePuff2(Vector3 position, int row = 0, int colour = 0, float scale = 4)
        {
            Position = position;
            Zdepth = Game1.RandomFloat(1600, 1700, 100);
            Scale = scale;
            Colour = Color.White;
            // Colour 1 tints black, and 2 to 5 all tint red. Any other value keeps white, which
            // leaves the sheet colours unchanged.
            if (colour == 1)
            {
                Colour = new Color(0, 0, 0);
            }
            else if (colour == 2)
            {
                Colour = new Color(255, 0, 0);
            }
            else if (colour == 3)
            {
                Colour = new Color(255, 0, 0);
            }
            else if (colour == 4)
            {
                Colour = new Color(255, 0, 0);
            }
            else if (colour == 5)
            {
                Colour = new Color(255, 0, 0);
            }
            Row = row;
            if (row == 0 || row == 2)
            {
                lastFrame = 5;
            }

        }

        // Update
        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);

            // The scaled milliseconds are truncated to an int before being added.
            Timer = Timer + (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
            if (Timer > 60)
            {
                Frame = Frame + 1;
                Timer = 0;
                if (Frame > lastFrame)
                {
                    Alive = false;
                }
            }
        }

        // Draw
        public override void Draw(SpriteBatch spriteBatch)
        {
            // Row moves down the sheet 32 pixels at a time, so row 2 reads y = 128. Frame moves
            // across the sheet starting from x = 512.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(512 + Frame * 32, 64 + Row * 32, 32, 32), Colour * Alpha, 0, new Vector2(16, 24), Scale, SpriteEffects.None, (int)Position.Z + Zdepth);
        }
    }
}
