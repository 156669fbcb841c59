/*
 * A floor tile in a step-order puzzle: when the player stands on an unstepped tile, its index,
 * held in Velocity.X, is checked against the next entry of the player's FloorTilePuzzle sequence.
 * A match marks the tile stepped, and a miss drops the player into a pit fall. onCollision writes
 * walkState, and Update advances it once the player steps off, so coming back to a stepped tile
 * also drops them. A miss parks the tile's index in Frame and shows column 5 until Update restores
 * it a second later.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Linq;

namespace BlossomTales2
{
    public class FloorTilePuzzle : LevelObject
    {
        /// <summary>
        /// 0 means unstepped or solved, 1 means stepped with the player still on it, and 2 means
        /// stepped with the player gone; only 2 makes a stepped tile drop the player.
        /// </summary>
        public int walkState;

        public FloorTilePuzzle(Vector3 position)
        {
            Name = nameof (FloorTilePuzzle);
            Position = position;
            Size = new Vector3(16f, 0.0f, 16f);
            Collidable = true;
            Enemy_Collidable = true;
            PlayerSlideOff = false;
            FrameSize = new Point(16, 17);
            Center = new Vector2(8f, 8f);
            if (Game1.USE_TAOS)
                TextureOffset = Game1.TextureOffsets[Name + ".png"];
            else
                Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
        }

        public override void onCollision(string xz, Player entity)
        {
            if (!GetRectangle().Contains((int) Game1.player.Position.X, (int) Game1.player.Position.Z))
                return;
            if (Row == 0)
            {
                Game1.playSoundCue("blank056");
                // Velocity.X is a zero-based tile index while the sequence entries are one-based,
                // so tile 0 matches an entry of 1.
                if ((int) Velocity.X + 1 == Game1.player.FloorTilePuzzle[Game1.player.FloorTilePuzzleInt])
                {
                    Row = 1;
                    walkState = 1;
                    ++Game1.player.FloorTilePuzzleInt;
                    if (Game1.player.FloorTilePuzzleInt > Game1.player.FloorTilePuzzle.Length - 1)
                        Game1.player.FloorTilePuzzleInt = 0;
                    if (Size.Y <= 0.0)
                        return;
                    Game1.playSoundCue("blank148");
                    // After the sequence is replaced with -1 entries, every stepped tile goes back
                    // to walkState 0, so it no longer drops the player, and each is recorded in
                    // Perma_Objects under this level.
                    Game1.player.FloorTilePuzzle = new int[4]
                    {
            -1,
            -1,
            -1,
            -1
                    };
                    foreach (LevelObject levelObject in Game1.CurrentLevel.LevelObjects)
                    {
                        if (levelObject is FloorTilePuzzle && levelObject.Row > 0)
                        {
                            ((FloorTilePuzzle) levelObject).walkState = 0;
                            Game1.Perma_Objects.Add(new PermaListItem(Game1.LevelName, levelObject.Name, levelObject.Position, 0));
                        }
                    }
                }
                else
                {
                    Game1.player.ClearPlayer();
                    // Snaps the player to the middle of the 64-unit cell holding the tile: an X of
                    // 150 gives 150/64*64+32 = 160.
                    Game1.player.Position = new Vector3((int) Position.X / 64 * 64 + 32, 0.0f, (int) Position.Z / 64 * 64 + 32);
                    Game1.player.CurrentAnimation = Player.Animations.Fall;
                    Game1.player.PitDeathTimer = 0;
                    Game1.player.Timer = 0;
                    Game1.player.Frame = 0;
                    // Frame keeps the tile's index while column 5 shows, and the step index
                    // restarts at 0, so the whole sequence must be walked again.
                    Frame = (int) Velocity.X;
                    Velocity.X = 5f;
                    Timer = 0;
                    Game1.player.FloorTilePuzzleInt = 0;
                }
            }
            else
            {
                if (walkState != 2)
                    return;
                Game1.player.ClearPlayer();
                Game1.player.Position = new Vector3((int) Position.X / 64 * 64 + 32, 0.0f, (int) Position.Z / 64 * 64 + 32);
                Game1.player.CurrentAnimation = Player.Animations.Fall;
                Game1.player.PitDeathTimer = 0;
                Game1.player.Timer = 0;
                Game1.player.Frame = 0;
                Frame = (int) Velocity.X;
                Velocity.X = 5f;
                Timer = 0;
                Game1.player.FloorTilePuzzleInt = 0;
            }
        }

        public override void Update(GameTime gameTime)
        {
            if (walkState == 1 && !GetRectangle().Contains((int) Game1.player.Position.X, (int) Game1.player.Position.Z))
                walkState = 2;
            if ((int) Velocity.X != 5)
                return;
            // Timer counts milliseconds from the miss, and the saved index comes back once it
            // passes 1000.
            Timer += gameTime.ElapsedGameTime.Milliseconds;
            if (Timer <= 1000)
                return;
            Velocity.X = Frame;
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Sprite, new Vector2((int) Position.X, (int) Position.Z - (int) Position.Y), new Rectangle(TextureOffset.X + (int) Velocity.X * FrameSize.X, TextureOffset.Y + Row * FrameSize.Y, FrameSize.X, FrameSize.Y), Color.White, 0.0f, new Vector2(8f), Scale, SpriteEffects.None, 5f + Position.Z / 10000f);
        }
    }
}
