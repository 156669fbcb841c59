/*
 * Drives a damaging saw that moves back and forth along a straight track and hurts any player or
 * enemy it touches. Velocity holds settings rather than a motion vector: X is the signed step per
 * frame, Y is the track length, and Z picks the track mode (1 horizontal, 2 horizontal reversed, 3
 * vertical, 4 vertical reversed). Update advances the spin animation and moves the saw between
 * startPosition and startPosition plus or minus the track length, reversing and playing a sound at
 * each end. Draw picks an upright or a rotated sprite row by mode and can overlay the track for
 * debugging.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace BlossomTales2
{
    public class FloorSaw : LevelObject
    {
        public int fram;
        /// <summary>
        /// Anchor of the track in X/Z world coordinates, with Y holding the Z value; every mode
        /// measures its range from here.
        /// </summary>
        public Vector2 startPosition = Vector2.Zero;

        public FloorSaw(Vector3 position)
        {
            Name = "FloorSaw";
            Position = position;
            startPosition = new Vector2((int)position.X, (int)position.Z);
            // Step 4 per frame, a 256-unit track, mode 1; Init, Update and Draw all read these, so
            // changing Velocity changes speed, range and mode.
            Velocity = new Vector3(4, 256, 1);
            Size = new Vector3(14, 0, 4);
            Collidable = true;
            Enemy_Collidable = true;
            // Frames are 17x10 pixels side by side; Draw reads the upright row at TextureOffset.Y
            // and the vertical row one FrameSize.Y below it.
            FrameSize = new Point(17, 10);
            Center = new Vector2(8, 9);

            // With the atlas flag set, only the atlas offset is looked up by file name; otherwise
            // the sprite is loaded on its own.
            if (Game1.USE_TAOS)
            {
                TextureOffset = Game1.TextureOffsets[Name + ".png"];
            }
            else
            {
                Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
            }
        }

        public override void Init()
        {
            // Takes the anchor again from the current Position, truncated to whole units, in case
            // Position changed after construction.
            startPosition = new Vector2((int)Position.X, (int)Position.Z);

            // Horizontal
            if (Velocity.Z < 3)
            {
                // Modes 1 and 2 get a wide, shallow hit box; any Z of 3 or more gets a narrow,
                // deep one to match the rotated sprite.
                Size = new Vector3(14, 0, 4);
            }
            else
            {
                Size = new Vector3(6, 0, 12);
            }
        }

        public override void onCollision(string xz, Player entity)
        {
            // The damage source is the saw's current X/Z with Y flattened to 0.
            entity.DamageMe(new Vector3(Position.X, 0, Position.Z), 1, 8, false);
        }

        public override void onCollision(string xz, Enemy entity)
        {
            entity.DamageMe(new Vector3(Position.X, 0, Position.Z), 1, 8);
        }

        public override void Update(GameTime gameTime)
        {
            // Freezes the saw and its animation while the player plays the item-get animation or
            // either dialogue queue holds lines.
            if (Game1.player.CurrentAnimation == Player.Animations.GetItem || Game1.Narrator.DLines.Count >= 1 || Game1.Dialoger.DLines.Count >= 1) return;

            // An anchor of exactly zero is treated as unset and taken from the current position.
            if (startPosition == Vector2.Zero)
            {
                startPosition = new Vector2((int)Position.X, (int)Position.Z);
            }

            // The tweener and the frame timer both advance by time scaled with Game1.TimeDelta;
            // Timer gains whole milliseconds after truncation.
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
            Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);

            // Cycles frames 0 to 3, one step after more than 40 ms, so a full spin takes about 160
            // ms.
            if (Timer > 40)
            {
                Timer = 0;
                Frame++;
                if (Frame > 3)
                {
                    Frame = 0;
                }
            }

            // Horizontal
            if ((int)Velocity.Z == 1)
            {
                // Mode 1 runs from start to start + length. Example: start 100, length 256, step
                // 4: X climbs to 356, is clamped there, the step becomes -4, and it walks back to
                // 100, where it flips again. Clamping before the flip stops overshoot from piling
                // up past either end.
                Position.X += Velocity.X * Game1.TimeDelta;
                if (Position.X > startPosition.X + Velocity.Y)
                {
                    Position.X = startPosition.X + Velocity.Y;
                    Velocity.X *= -1;
                    Game1.playSoundCue("hop_4", Position);
                }
                else if (Position.X < startPosition.X)
                {
                    Position.X = startPosition.X;
                    Velocity.X *= -1;
                    Game1.playSoundCue("hop_4", Position);
                }
            }
            // Horizontal Flipped
            else if ((int)Velocity.Z == 2)
            {
                Position.X += Velocity.X * Game1.TimeDelta;
                // Mode 2 mirrors mode 1, with the track from start - length up to start; with a
                // positive first step the saw passes start at once, is clamped and turns back.
                if (Position.X > startPosition.X)
                {
                    Position.X = startPosition.X;
                    Game1.playSoundCue("hop_4", Position);
                    Velocity.X *= -1;
                }
                else if (Position.X < startPosition.X - Velocity.Y)
                {
                    Position.X = startPosition.X - Velocity.Y;
                    Game1.playSoundCue("hop_4", Position);
                    Velocity.X *= -1;
                }
            }
            // Vertical
            else if ((int)Velocity.Z == 3)
            {
                // Mode 3 moves along Z with the same step, using startPosition.Y as the starting
                // Z; the track runs from start to start + length.
                Position.Z += Velocity.X * Game1.TimeDelta;
                if (Position.Z > startPosition.Y + Velocity.Y)
                {
                    Position.Z = startPosition.Y + Velocity.Y;
                    Game1.playSoundCue("hop_4", Position);
                    Velocity.X *= -1;
                }
                else if (Position.Z < startPosition.Y)
                {
                    Position.Z = startPosition.Y;
                    Game1.playSoundCue("hop_4", Position);
                    Velocity.X *= -1;
                }
            }
            // Vertical Flipped
            else if ((int)Velocity.Z == 4)
            {
                Position.Z += Velocity.X * Game1.TimeDelta;
                // Mode 4 runs from start - length up to start along Z; as in mode 2, a positive
                // first step turns back at once.
                if (Position.Z < startPosition.Y - Velocity.Y)
                {
                    Position.Z = startPosition.Y - Velocity.Y;
                    Game1.playSoundCue("hop_4", Position);
                    Velocity.X *= -1;
                }
                else if (Position.Z > startPosition.Y)
                {
                    Position.Z = startPosition.Y;
                    Game1.playSoundCue("hop_4", Position);
                    Velocity.X *= -1;
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Modes below 3 draw the upright row around Center; the other modes draw the second
            // row rotated a quarter turn counter-clockwise about (8, 7). Layer depth is Position.Z
            // plus Zdepth.
            if (Velocity.Z < 3)
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y, FrameSize.X, FrameSize.Y), Color.White, 0, Center, Scale, Se, Position.Z + Zdepth);
            else
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y + FrameSize.Y, FrameSize.X, FrameSize.Y), Color.White, -MathHelper.PiOver2, new Vector2(8, 7), Scale, Se, Position.Z + 0 + Zdepth);

            // In editor debug mode a half-transparent pink band, 12 units thick and the track
            // length long, marks the path at layer 4000; in the reversed modes the band starts one
            // track length before the anchor.
            if (Game1.objectEditor.debugging)
            {
                // Horizontal
                if ((int)Velocity.Z == 1)
                {
                    spriteBatch.Draw(Game1.square, new Vector2((int)startPosition.X, (int)startPosition.Y), new Rectangle(0, 0, (int)Velocity.Y, 12), Color.Pink * 0.5f, 0, Vector2.Zero, 1,
                        SpriteEffects.None, 4000);
                }
                // Horizontal Flipped
                if ((int)Velocity.Z == 2)
                {
                    spriteBatch.Draw(Game1.square, new Vector2((int)startPosition.X - Velocity.Y, (int)startPosition.Y), new Rectangle(0, 0, (int)Velocity.Y, 12), Color.Pink * 0.5f, 0, Vector2.Zero, 1,
                        SpriteEffects.None, 4000);
                }
                // Vertical
                if ((int)Velocity.Z == 3)
                {
                    spriteBatch.Draw(Game1.square, new Vector2((int)startPosition.X, (int)startPosition.Y), new Rectangle(0, 0, 12, (int)Velocity.Y), Color.Pink * 0.5f, 0, Vector2.Zero, 1,
                        SpriteEffects.None, 4000);
                }
                // Vertical Flipped
                if ((int)Velocity.Z == 4)
                {
                    spriteBatch.Draw(Game1.square, new Vector2((int)startPosition.X, (int)startPosition.Y - Velocity.Y), new Rectangle(0, 0, 12, (int)Velocity.Y), Color.Pink * 0.5f, 0, Vector2.Zero, 1,
                        SpriteEffects.None, 4000);
                }
            }
        }
    }
}
