/*
 * Runs a pressure-plate spike trap that the player sets off by stepping on it. onCollision starts
 * a 500 ms delay through triggerTimer when the spikes are down; Update then raises the spikes by
 * stepping Frame from 1 to 10, holds the fully raised frame, and resets to 0. Damage is dealt only
 * while Frame is 4 to 7, and Draw renders a 2x2 grid of scaled sprites whose depth rises while the
 * spikes are up.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace BlossomTales2
{
    public class FloorSpikes : LevelObject
    {
        /// <summary>
        /// 0 means idle; a positive value counts milliseconds, starting from 1, since the plate was
        /// pressed.
        /// </summary>
        private int triggerTimer = 0;

        public FloorSpikes(Vector3 position)
        {
            Name = "FloorSpikes";
            Position = position;
            Velocity = new Vector3(4, 8, 8);
            Size = new Vector3(16, 0, 16);
            // Each 8x17 frame is drawn at scale 4, and Center (4, 13) puts each tile's origin near
            // its bottom middle.
            FrameSize = new Point(8, 17);
            Center = new Vector2(4, 13);
            TwoDimentional = true;
            Collidable = true;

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
            // Only contact resolved on the z axis counts, and never while the player is in water.
            if (xz == "z" && !Game1.player.InWater)
            {
                // Arms only when fully lowered and idle, so standing on the plate during a cycle
                // neither restarts it nor replays the plate sound.
                if (Frame == 0 && triggerTimer == 0)
                {
                    triggerTimer = 1;
                    Game1.playSoundCue("pressurePlate");
                }

                if (Frame > 3 && Frame < 8)
                {
                    // Frames 4 to 7 are the raised window; damage comes from Position + (32, 0,
                    // 32), the middle of the grid that Draw covers.
                    Game1.player.DamageMe(Position + new Vector3(32, 0, 32), 1, 8, true);
                }
            }
        }

        public override void Update(GameTime gameTime)
        {
            // Delay State
            if (triggerTimer > 0)
            {
                triggerTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                // After more than 500 ms the delay ends and Frame 1 starts the rise; since Frame
                // is now non-zero, this same Update goes on into the animation block.
                if (triggerTimer > 500)
                {
                    triggerTimer = 0;
                    Game1.playSoundCue("blank106");
                    Frame = 1;
                }
            }

            // Animate spikes as triggered
            if (Frame > 0)
            {
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                // Advances one frame after more than 70 ms.
                if (Timer > 70)
                {
                    Timer = 0;
                    Frame++;

                    if (Frame == 7)
                    {
                        Game1.playSoundCue("blank106");
                    }

                    if (Frame == 6)
                    {
                        // Setting Timer to -1000 holds frame 6 for about 1070 ms. From the press:
                        // about 500 ms delay, five 70 ms steps up to frame 6, about 1070 ms hold,
                        // then frames 7 to 10 and reset, so the damage frames 4 to 7 last about
                        // 1280 ms.
                        Timer = -1000;
                    }

                    if (Frame > 10)
                    {
                        // After frame 10 the trap goes back to idle and can be armed again.
                        Frame = 0;
                        triggerTimer = 0;
                    }
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Lowered spikes sit on a fixed low layer of 3 + Zdepth.
            float zCheck = 3f + Zdepth / 1;
            if (Frame > 3 && Frame < 8)
            {
                // While raised, depth follows Position.Z, and the lower row adds 32 more so it
                // sorts in front of the upper row.
                zCheck = Position.Z + 16 + zCheck;
            }
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X + 16, (int)Position.Z + 16), new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y, FrameSize.X, FrameSize.Y), Color.White, 0, Center, 4, SpriteEffects.None, zCheck);
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X + 48, (int)Position.Z + 16), new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y, FrameSize.X, FrameSize.Y), Color.White, 0, Center, 4, SpriteEffects.None, zCheck);
            if (Frame > 3 && Frame < 8)
            {
                zCheck += 32;
            }
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X + 16, (int)Position.Z + 48), new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y, FrameSize.X, FrameSize.Y), Color.White, 0, Center, 4, SpriteEffects.None, zCheck);
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X + 48, (int)Position.Z + 48), new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y, FrameSize.X, FrameSize.Y), Color.White, 0, Center, 4, SpriteEffects.None, zCheck);
        }

        /// <summary>
        /// Preview at any screen position: always frame 0 on layer 4, with position.Y as the
        /// vertical screen coordinate.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            spriteBatch.Draw(Sprite, new Vector2((int)position.X + 16, (int)position.Y + 16), new Rectangle(TextureOffset.X, TextureOffset.Y, FrameSize.X, FrameSize.Y), Color.White, 0, Center, 4, SpriteEffects.None, 4);
            spriteBatch.Draw(Sprite, new Vector2((int)position.X + 48, (int)position.Y + 16), new Rectangle(TextureOffset.X, TextureOffset.Y, FrameSize.X, FrameSize.Y), Color.White, 0, Center, 4, SpriteEffects.None, 4);
            spriteBatch.Draw(Sprite, new Vector2((int)position.X + 16, (int)position.Y + 48), new Rectangle(TextureOffset.X, TextureOffset.Y, FrameSize.X, FrameSize.Y), Color.White, 0, Center, 4, SpriteEffects.None, 4);
            spriteBatch.Draw(Sprite, new Vector2((int)position.X + 48, (int)position.Y + 48), new Rectangle(TextureOffset.X, TextureOffset.Y, FrameSize.X, FrameSize.Y), Color.White, 0, Center, 4, SpriteEffects.None, 4);
        }
    }
}
