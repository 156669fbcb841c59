/*
 * Animates a confetti speck that falls one unit per update and wraps around the camera's visible
 * area, so it keeps cycling on screen rather than dying. The constructor picks a random colour
 * cell and a random Alpha. Update adds sideways jitter after two seconds and re-fades each time
 * the speck wraps to the top. Draw uses a fixed high layer depth so the confetti sits above the
 * world.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class P_Confetti : Particle
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="P_Confetti" /> class.
        /// </summary>
        /// <param name="position">The position.</param>
        public P_Confetti(Vector3 position)
        {
            this.Position = position;
            // Next(15) gives 0 to 14, which Draw turns into a 3x3 source cell at x = 784 + 3 *
            // Frame. For example, Frame 4 reads from x 796.
            this.Frame = Game1.RandomNumber.Next(15);
            this.Alpha = Game1.RandomFloat(3, 4, 1f);
        }

        /// <summary>
        /// Updates the specified game time.
        /// </summary>
        /// <param name="gameTime">The game time.</param>
        public override void Update(GameTime gameTime)
        {
            ++this.Position.Z;
            this.Timer += gameTime.ElapsedGameTime.Milliseconds;
            // Timer is never reset here, so once two seconds have passed, every update shifts X by
            // -1, 0 or +1.
            if (this.Timer > 2000.0)
                this.Position.X += Game1.RandomNumber.Next(-1, 2);
            this.Alpha -= 0.005f;
            // The horizontal bounds are half a screen plus 16 on each side of the camera centre. A
            // speck leaving one side reappears just past the opposite edge.
            if (this.Position.X < Game1.Camera.Center.X - Game1.ScreenWidth / 2 - 16f)
                this.Position.X = Game1.Camera.Center.X + Game1.ScreenWidth / 2 + 16f;
            if (this.Position.X > Game1.Camera.Center.X + Game1.ScreenWidth / 2 + 16f)
                this.Position.X = Game1.Camera.Center.X - Game1.ScreenWidth / 2 - 16f;
            // When a speck passes 16 below the bottom of the view, it restarts 16 above the top
            // with a fresh random Alpha. Because of this reset, Alive is never cleared.
            if (this.Position.Z <= Game1.Camera.Center.Y + Game1.ScreenHeight / 2 + 16f)
                return;
            this.Position.Z = Game1.Camera.Center.Y - Game1.ScreenHeight / 2 - 16f;
            this.Alpha = Game1.RandomFloat(3, 4, 1f);
        }

        /// <summary>
        /// Draws the specified sprite batch.
        /// </summary>
        /// <param name="spriteBatch">The sprite batch.</param>
        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z), new Microsoft.Xna.Framework.Rectangle(784 + this.Frame * 3, 573, 3, 3), Color.White * this.Alpha, this.Rotation, new Vector2(2f, 2f), 4f, SpriteEffects.None, 5000f + this.Zdepth);
        }
    }
}
