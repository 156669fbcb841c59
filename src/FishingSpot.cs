/*
 * Loops a water ripple animation with random pauses and sprays small blue particles. Frame values
 * below 0 are hidden pause steps, and -10 stops the animation. Die removes the spot and, for
 * IDNumber 1, records it in Perma_Objects.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class FishingSpot : LevelObject
    {
        /// <summary>
        /// Offsets added to the draw position.
        /// </summary>
        int xoff, zoff;

        public FishingSpot(Vector3 position)
        {
            Name = "FishingSpot";
            Position = position;
            Size = new Vector3(14f, 12f, 14f);
            // A random negative start staggers the spots so they do not ripple in step.
            Timer = Game1.RandomNumber.Next(-500, 0);

            FrameSize = new Point(16, 16);
            Center = new Vector2(8, 7);

            if (Game1.USE_TAOS)
                TextureOffset = Game1.TextureOffsets[Name + ".png"];
            else
                Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
        }

        public void Die()
        {
            Alive = false;
            // IDNumber 1 spots are logged with the level name, object name and position.
            if (IDNumber == 1)
                Game1.Perma_Objects.Add(new PermaListItem(Game1.CurrentLevel.Name, Name, Position, 0));
        }

        public override void Update(GameTime gameTime)
        {
            // Update never produces -10 itself, so only an outside assignment stops the animation.
            if (Frame != -10)
            {
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Timer > 100)
                {
                    Timer = 0;
                    Frame++;
                    // After frame 9 the frame restarts at a value from -3 to 0. Draw hides
                    // negative frames, so up to three steps, about 300 scaled milliseconds, pass
                    // before frame 0 shows.
                    if (Frame > 9)
                        Frame = Game1.RandomNumber.Next(-3, 1);

                    // Frames 1 to 6 spray with odds of 5 in 10 per step, as squares of size 1 or
                    // 2.
                    if (Frame > 0 && Frame < 7)
                        if (Game1.RandomNumber.Next(10) > 4)
                        {
                            int psize = Game1.RandomNumber.Next(1, 3);
                            Game1.Particles.Add(new P_WaterSquare(Position + new Vector3(Game1.RandomNumber.Next(-4, 5), 0, Game1.RandomNumber.Next(-4, 5)), Game1.GetRandomVelocity(1, 2, 2, 3), new Vector3(psize, 0, psize), Color.LightBlue));
                        }
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // While the object editor is debugging, frame 5 is always drawn so the spot stays
            // visible during pauses.
            if (Game1.objectEditor.debugging)
            {
                spriteBatch.Draw(Sprite,
                new Vector2((int)Position.X + xoff, (int)Position.Z + zoff),
                new Rectangle(TextureOffset.X + (5 * FrameSize.X), TextureOffset.Y, FrameSize.X, FrameSize.Y),
                Color.White * Alpha, 0f, Center, Scale, Se, 5 + Zdepth);
            }
            else if (Frame > -1)
                spriteBatch.Draw(Sprite,
                new Vector2((int)Position.X + xoff, (int)Position.Z + zoff),
                new Rectangle(TextureOffset.X + (Frame * FrameSize.X), TextureOffset.Y, FrameSize.X, FrameSize.Y),
                Color.White * Alpha, 0f, Center, Scale, Se, 5 + Zdepth);
        }
    }
}
