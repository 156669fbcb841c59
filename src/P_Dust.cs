/*
 * Animates a dust puff that slides to rest under friction, keeps a constant vertical drift and is
 * removed once Alpha falls under 0.1. The constructor chooses between a stretchable square and a
 * fixed 4x4 tileset speck, sets colour and size, and calls scaleThis. Update advances the tweener
 * at 0.7 of game time scaled by TimeDelta, damps X and Z, then moves. No code here writes Alpha,
 * so the particle's life depends on whatever scaleThis sets running on the tweener. Draw picks the
 * texture from isSquare.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class P_Dust : Particle
    {
        /// <summary>
        /// When true, Draw uses Game1.square cropped to Size. When false, it uses a fixed 4x4
        /// tileset speck whose size ignores Size.
        /// </summary>
        private bool isSquare = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="P_Dust" /> class.
        /// </summary>
        /// <param name="position">The position.</param>
        /// <param name="velocity">The velocity.</param>
        /// <param name="size">The size.</param>
        /// <param name="colour">The colour.</param>
        /// <param name="randSquareCircle">The random square circle.</param>
        public P_Dust(Vector3 position, Vector3 velocity, Vector3 size, Color colour, int randSquareCircle = 1, int zadd = 0)
        {
            this.Position = position;
            this.Velocity = velocity;
            // A 0 picks 1 or 2 at random, because the upper bound of Next is exclusive. After
            // that, any value other than 1 takes the speck branch.
            if (randSquareCircle == 0)
                randSquareCircle = Game1.RandomNumber.Next(1, 3);
            if (randSquareCircle == 1)
            {
                this.isSquare = true;
                // White dust with Show_Rain below 4 becomes a random grey. Next(180, 255) yields
                // 180 to 254, which is applied equally to all three channels.
                if (colour == Microsoft.Xna.Framework.Color.White && Game1.Show_Rain < 4)
                {
                    int width = Game1.RandomNumber.Next(180, 255);
                    this.Colour = new Color(width, width, width);
                }
                else
                    this.Colour = colour;
                scaleThis(Game1.RandomNumber.Next(3, 12), (Game1.RandomFloat(20, 50, 100.0f)), true);
            }
            else
            {
                this.isSquare = false;
                this.Colour = Color.White;
                // Scale is set to 2 to 4 before scaleThis is called with a random 4 to 7.
                this.Scale = Game1.RandomNumber.Next(2, 5);
                scaleThis(Game1.RandomNumber.Next(4, 8), (Game1.RandomFloat(20, 50, 100.0f)), true);
            }
            this.Size = size;
            // zadd lets a caller push this puff's draw depth above or below the random 500 to 1000
            // offset that Draw adds to Position.Z.
            this.Zdepth = Game1.RandomFloat(500, 1000, 500.0f) + zadd;
        }

        /// <summary>
        /// Updates the specified game time.
        /// </summary>
        /// <param name="gameTime">The game time.</param>
        public override void Update(GameTime gameTime)
        {
            this.tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * 0.7f * Game1.TimeDelta);
            // Each update pulls X and Z velocity 0.07 * TimeDelta toward zero, and anything inside
            // (-0.2, 0.2) snaps to zero. For example, X = 1 with TimeDelta 1 becomes 0.16 after 12
            // updates and then stops.
            if (this.Velocity.X > 0.0)
                this.Velocity.X -= 0.07f * Game1.TimeDelta;
            if (this.Velocity.X < 0.0)
                this.Velocity.X += 0.07f * Game1.TimeDelta;
            if (this.Velocity.X > -0.200000002980232 && this.Velocity.X < 0.200000002980232)
                this.Velocity.X = 0.0f;
            if (this.Velocity.Z > 0.0)
                this.Velocity.Z -= 0.07f * Game1.TimeDelta;
            if (this.Velocity.Z < 0.0)
                this.Velocity.Z += 0.07f * Game1.TimeDelta;
            if (this.Velocity.Z > -0.200000002980232 && this.Velocity.Z < 0.200000002980232)
                this.Velocity.Z = 0.0f;
            this.Position.X += this.Velocity.X * 0.7f * Game1.TimeDelta;
            this.Position.Z += this.Velocity.Z * 0.7f * Game1.TimeDelta;
            // Y is not damped, so a puff keeps its vertical speed for its whole life. Draw
            // subtracts Y from the screen Z, so a positive Y rises on screen.
            this.Position.Y += this.Velocity.Y * 0.7f * Game1.TimeDelta;
            // A 1x1 square grows to 2x2 once it has faded below half, so faint specks stay
            // visible.
            if (this.Alpha < 0.5 && this.Size.X == 1.0)
            {
                this.Size.X = 2f;
                this.Size.Z = 2f;
            }
            // This is the only place the puff is removed, so it lives until Alpha drops under 0.1.
            if (this.Alpha >= 0.100000001490116)
                return;
            this.Alive = false;
        }

        /// <summary>
        /// Draws the specified sprite batch.
        /// </summary>
        /// <param name="spriteBatch">The sprite batch.</param>
        public override void Draw(SpriteBatch spriteBatch)
        {
            if (this.isSquare)
                spriteBatch.Draw(Game1.square, new Vector2((int)this.Position.X, (int)this.Position.Z - (int)this.Position.Y), new Rectangle(0, 0, (int)this.Size.X, (int)this.Size.Z), this.Colour * this.Alpha, 0.0f, new Vector2(1f, 1f), this.Scale, SpriteEffects.None, (int)this.Position.Z + this.Zdepth);
            else
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)this.Position.X, (int)this.Position.Z - (int)this.Position.Y), new Rectangle(611, 178, 4, 4), this.Colour * this.Alpha, 0.0f, new Vector2(2f, 2f), this.Scale, SpriteEffects.None, (int)this.Position.Z + this.Zdepth);
        }
    }
}
