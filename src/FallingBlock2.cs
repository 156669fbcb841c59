/*
 * Drops a block from a height onto the floor and handles its landing. Update pulls Position.Y down
 * with capped gravity, but pauses while the player plays the GetItem animation or dialogue lines
 * are queued. On reaching the floor it calls Die, which shakes the camera and puffs smoke. For
 * IDNumber 8 or 9, Die also writes a tile into the level grid, and 9 additionally sets a collision
 * cell and adds a Door. Draw shows the block raised by its height, over a ground shadow that grows
 * as it descends.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class FallingBlock2 : LevelObject
    {
        public FallingBlock2(Vector3 position, int posY = 0)
        {
            Name = "FallingBlock";
            Position = position;
            // posY replaces the Y of position, so with the default of 0 the block lands on its
            // first unpaused update.
            Position.Y = posY;
            Size = new Vector3(16, 16, 10);
            Frame = 1;
            Scale = 4;

            // With Game1.USE_TAOS the sprite region is looked up by file name in TextureOffsets;
            // otherwise the texture is loaded on its own.
            if (Game1.USE_TAOS)
                TextureOffset = Game1.TextureOffsets[Name + ".png"];
            else
                Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
        }

        public override void Update(GameTime gameTime)
        {
            if (Game1.player.CurrentAnimation != Player.Animations.GetItem && Game1.Dialoger.DLines.Count < 1)
            {
                if (Position.Y > 0)
                {
                    // Starting from rest with TimeDelta 1, speed goes 0, -0.5, -1 and so on to -8,
                    // then stops growing.
                    if (Velocity.Y > -8)
                        Velocity.Y -= 0.5f * Game1.TimeDelta;

                    Position.Y += Velocity.Y * Game1.TimeDelta;

                    // Above 700 the block is off screen and follows the player's X and Z, so it
                    // comes down wherever the player stands.
                    if (Position.Y > 700)
                        Position = new Vector3(Game1.player.Position.X, Position.Y, Game1.player.Position.Z);
                    //do falling update
                }
                else
                {
                    Position.Y = 0;
                    Die();

                    // Only IDNumber values below 8 hurt. The hit area is a 64 by 64 square centred
                    // on the landing point, tested against the player's rectangle.
                    if (IDNumber < 8)
                    {
                        Rectangle bounds = Game1.player.GetRectangle();
                        Rectangle bounds2 = new Rectangle((int)Position.X - 32, (int)Position.Z - 32, 64, 64);

                        if (bounds.Intersects(bounds2))
                            Game1.player.DamageMe(Position, 1, 2, true);
                    }
                }
            }

            // IDNumber 9 keeps following the player every update, even while the fall is paused.
            if (IDNumber == 9)
                Position = new Vector3(Game1.player.Position.X, Position.Y, Game1.player.Position.Z);
        }

        private void Die()
        {
            Game1.Camera.Shake(4, .95f);
            SmokePuff s = new SmokePuff(Position, 4, 4, false);
            s.Frame = 1;
            Game1.Particles.Add(s);

            if (IDNumber == 8)
            {
                // The landing cell is the position divided by 64, so X 200 and Z 130 give column
                // 3, row 2.
                int wallX = (int)Position.X / 64;
                int wallZ = (int)Position.Z / 64;
                Game1.CurrentLevel.Grid_2[wallZ][wallX][0] = 5068;
            }
            else if (IDNumber == 9)
            {
                int wallX = (int)Position.X / 64;
                int wallZ = (int)Position.Z / 64;
                Game1.CurrentLevel.Grid_2[wallZ][wallX][0] = 5068;
                Game1.CurrentLevel.Grid_Collision[wallZ, wallX] = 27;

                Door door = new Door(new Vector3(wallX * 64, 0, wallZ * 64));
                door.Velocity.X = 1;
                door.Velocity.Y = 4;
                door.IDNumber = 6;
                door.nextLevelName = "mines-f3.tmx";
                Game1.CurrentLevel.LevelObjects.Add(door);
                Game1.player.Timer = -2000;
                Game1.player.RemovePlayerControls = false;
            }

            Alive = false;
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            if (Position.Y < 700)
            {
                spriteBatch.Draw(Sprite,
                new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y),
                new Rectangle(TextureOffset.X + (Frame * 32), TextureOffset.Y, 32, 32),
                Color.White, 0f, new Vector2(16, 25), Scale, SpriteEffects.None, Position.Z + Zdepth);

                // The shadow stays on the floor at scale 3 minus height over 400: 3 at the floor,
                // 2 at height 400, 1.25 at 700.
                spriteBatch.Draw(Sprite,
                new Vector2((int)Position.X, (int)Position.Z),
                new Rectangle(TextureOffset.X + (1 * 32), TextureOffset.Y, 32, 32),
                Color.Black * 0.3f, 0f, new Vector2(16, 25), 3f - (Position.Y / 100f / 4f), SpriteEffects.None, 5 + Zdepth);
            }
        }
    }
}
