/*
 * Runs a spiked log that slides back and forth along one axis and pushes and hurts the player on
 * contact. Velocity is reused as settings: X is the speed, Y the travel distance, and the integer
 * part of Z a mode from 1 to 4 that picks the axis and which side of the start point the range
 * lies on. Init stretches Size along the log's length from Size.Y. Update moves and bounces the
 * log within its range and calls onCollision against the player after each axis. Draw lays the log
 * out in Size.Y segments plus two gears, with a pink range bar when debugging.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
    public class SpikeLog : LevelObject
    {
        /// <summary>
        /// Gear animation frame 0–3, stepped by the same changer as Frame.
        /// </summary>
        int gearFrame;
        /// <summary>
        /// Anchor of the travel range; its Y holds the world Z coordinate.
        /// </summary>
        public Vector2 startPosition = Vector2.Zero;

        /// <summary>
        /// +1 or −1, reset at each bounce so the roll and gear animations change direction with the
        /// log's travel.
        /// </summary>
        int changer = 1;
        /// <summary>
        /// Defaults: speed 2, travel 256 and mode 1, a range starting at the spawn X. Size.Y 4 is
        /// the length in 64-pixel segments.
        /// </summary>
        public SpikeLog(Vector3 position)
        {
            Name = "SpikeLog";
            Position = position;

            startPosition = new Vector2((int)position.X, (int)position.Z);

            Velocity = new Vector3(2, 256, 1);

            Size = new Vector3(16, 4, 16);
            Collidable = true;
            Enemy_Collidable = false;
            TwoDimentional = true;

            FrameSize = new Point(16, 22);
            Center = new Vector2(8, 11);

            if (Game1.USE_TAOS)
            {
                TextureOffset = Game1.TextureOffsets[this.Name + ".png"];
            }
            else
            {
                Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + this.Name);
            }
        }
        /// <summary>
        /// Modes below 3 move along X, so the log lies along Z and Size.Z becomes 16 × Size.Y;
        /// modes 3 and 4 stretch Size.X instead. With Size.Y 4 the long side becomes 64.
        /// </summary>
        public override void Init()
        {
            startPosition = new Vector2((int)Position.X, (int)Position.Z);

            if ((int)Velocity.Z < 3)
            {
                Size.Z = 16 * Size.Y;
            }
            else
            {
                Size.X = 16 * Size.Y;
            }
        }
        /// <summary>
        /// Pushes the entity out of the log on the named axis, zeroes its velocity on that axis and
        /// damages it. The far side is judged against Position + Size × 2, and an entity past it is
        /// placed at Position + Size × 4 + its own Size × 2; otherwise it is placed just before
        /// Position. Example on Z with log Z 100, Size.Z 64 and entity Size.Z 6: an entity at 240
        /// (past 228) moves to 368, and one at 200 moves to 88.
        /// </summary>
        public override void onCollision(string xz, Player entity)
        {
            

            if (xz == "z")
            {
                if (entity.Position.Z > Position.Z + Size.Z * 2)
                {
                    entity.Position.Z = Position.Z + Size.Z * 2 * 2 + entity.Size.Z * 2;
                }
                else
                {
                    entity.Position.Z = Position.Z - entity.Size.Z * 2;
                }
                entity.Velocity.Z = 0;

                // The damage source is placed 16 units from Game1.player on the log's side, using
                // the entity's position after the push.
                if (entity.Position.Z < Position.Z)
                {
                    entity.DamageMe(new Vector3(Game1.player.Position.X, 0, Game1.player.Position.Z + 16), 1, 8, false);
                }
                else
                {
                    entity.DamageMe(new Vector3(Game1.player.Position.X, 0, Game1.player.Position.Z - 16), 1, 8, false);
                }
            }

            if (xz == "x")
            {
                if (entity.Position.X > Position.X + Size.X * 2)
                {
                    entity.Position.X = Position.X + Size.X * 2 * 2 + entity.Size.X * 2;
                }
                else
                {
                    entity.Position.X = Position.X - entity.Size.X * 2;
                }
                entity.Velocity.X = 0;

                if (entity.Position.X < Position.X)
                {
                    entity.DamageMe(new Vector3(Game1.player.Position.X + 16, 0, Game1.player.Position.Z), 1, 8, false);
                }
                else
                {
                    entity.DamageMe(new Vector3(Game1.player.Position.X - 16, 0, Game1.player.Position.Z), 1, 8, false);
                }
            }

          
        }
        /// <summary>
        /// Both overrides are empty, so the log reacts to the player only through the onCollision
        /// calls in Update.
        /// </summary>
        public override void PlayerCollisionX()
        {
           
        }
        public override void PlayerCollisionZ()
        {
           
        }
        public override void Update(GameTime gameTime)
        {
            if (startPosition == Vector2.Zero)
            {
                startPosition = new Vector2((int)Position.X, (int)Position.Z);
            }

            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);

            // The roll frame cycles 0–4 and the gear frame 0–3 every 70 ms of scaled time. Both
            // step by changer and wrap in either direction.
            Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
            if (Timer > 70)
            {
                Timer = 0;
                Frame+=changer;
                if (Frame > 4)
                {
                    Frame = 0;
                }
                if (Frame < 0)
                {
                    Frame = 4;
                }

                gearFrame += changer;
                if (gearFrame > 3)
                {
                    gearFrame = 0;
                }
                if (gearFrame < 0)
                {
                    gearFrame = 3;
                }
            }



            // Mode 1 travels X over [start, start + Y]; mode 2 over [start − Y, start]. An
            // overshoot is clamped to the end, Velocity.X is reversed, a hop cue plays and changer
            // is set. Example at TimeDelta 1: start X 320, travel 256 and speed 2 reach 576 after
            // 128 updates, then turn back.
            if ((int)Velocity.Z == 1)
            {
                Position.X += Velocity.X * Game1.TimeDelta;
                if (Position.X > startPosition.X + Velocity.Y)
                {
                    Position.X = startPosition.X + Velocity.Y;
                    Velocity.X *= -1;
                    Game1.playSoundCue("hop_4", Position);
                    changer = 1;
                }
                else if (Position.X < startPosition.X)
                {
                    Position.X = startPosition.X;
                    Velocity.X *= -1;
                    Game1.playSoundCue("hop_4", Position);
                    changer = -1;
                }
            }
            else  if ((int)Velocity.Z == 2)
            {
                // With the default positive speed, mode 2 passes start on its first update, is
                // clamped back to start and turns toward −X.
                Position.X += Velocity.X * Game1.TimeDelta;
                if (Position.X > startPosition.X)
                {
                    Position.X = startPosition.X;
                    Game1.playSoundCue("hop_4", Position);
                    Velocity.X *= -1;
                    changer = 1;
                }
                else if (Position.X < startPosition.X - Velocity.Y)
                {
                    Position.X = startPosition.X - Velocity.Y;
                    Game1.playSoundCue("hop_4", Position);
                    Velocity.X *= -1;
                    changer = -1;
                }
            }
            // After the X move, the player is tested and handled as an X-axis hit. This runs in
            // every mode, including 3 and 4, where X does not change.
            Rectangle rect = GetRectangle();
            Rectangle playerRect = Game1.player.GetRectangle();
            if(rect.Intersects(playerRect))
            {
                onCollision("x", Game1.player);
            }

            // Modes 3 and 4 use Velocity.X as the Z speed, over [start, start + Y] and [start − Y,
            // start] on Z, with the same clamp-and-reverse bounce.
            if ((int)Velocity.Z == 3)
            {
                Position.Z += Velocity.X * Game1.TimeDelta;
                if (Position.Z > startPosition.Y + Velocity.Y)
                {
                    Position.Z = startPosition.Y + Velocity.Y;
                    Game1.playSoundCue("hop_4", Position);
                    Velocity.X *= -1;
                    changer = -1;
                }
                else if (Position.Z < startPosition.Y)
                {
                    Position.Z = startPosition.Y;
                    Game1.playSoundCue("hop_4", Position);
                    Velocity.X *= -1;
                    changer = 1;
                }
            }
            else if ((int)Velocity.Z == 4)
            {
                Position.Z += Velocity.X * Game1.TimeDelta;
                if (Position.Z < startPosition.Y - Velocity.Y)
                {
                    Position.Z = startPosition.Y - Velocity.Y;
                    Game1.playSoundCue("hop_4", Position);
                    Velocity.X *= -1;
                    changer = 1;
                }
                else if (Position.Z > startPosition.Y)
                {
                    Position.Z = startPosition.Y;
                    Game1.playSoundCue("hop_4", Position);
                    Velocity.X *= -1;
                    changer = -1;
                }
            }

            // Second player test after the Z move, handled as a Z-axis hit.
            rect = GetRectangle();
            playerRect = Game1.player.GetRectangle();
            if (rect.Intersects(playerRect))
            {
                onCollision("z", Game1.player);
            }


        }

        /// <summary>
        /// Modes below 3 draw the log rotated a quarter turn so it runs down Z; the other modes
        /// draw it flat along X. The gears are 6 × 22 cells starting 80 pixels into the texture,
        /// drawn at each end one depth unit above the segments. Segments are 64 pixels apart: the
        /// first uses row 1, the last row 2 and the rest row 0, so a one-segment log uses row 2.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            if ((int)Velocity.Z < 3)
            {
                spriteBatch.Draw(this.Sprite, new Vector2((int)Position.X + 76, (int)Position.Z), new Rectangle(TextureOffset.X + 80 + gearFrame * 6, TextureOffset.Y, 6, 22), Color.White, (float)Math.PI / 2, new Vector2(0, 0), Scale, Se, Position.Z + 1 + Zdepth);//Left Gear
                spriteBatch.Draw(this.Sprite, new Vector2((int)Position.X + 76, (int)Position.Z + Size.Y * 64 - 24), new Rectangle(TextureOffset.X + 80 + gearFrame * 6, TextureOffset.Y, 6, 22), Color.White, (float)Math.PI / 2, new Vector2(0, 0), Scale, Se, Position.Z + 1 + Zdepth);//Right Gear

                for (int i = 0; i < (int)Size.Y; i++)
                {
                    int row = 0;
                    if (i == 0) { row = 1; }
                    if (i == (int)Size.Y - 1) { row = 2; }

                    spriteBatch.Draw(this.Sprite, new Vector2((int)Position.X + 32, (int)Position.Z + 32 + i * 64), new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y + row * FrameSize.Y, FrameSize.X, FrameSize.Y), Color.White, (float)Math.PI / 2, Center, Scale, Se, Position.Z + Zdepth);
                }
            }
            else
            {
                spriteBatch.Draw(this.Sprite, new Vector2((int)Position.X, (int)Position.Z - 12), new Rectangle(TextureOffset.X + 80 + gearFrame * 6, TextureOffset.Y, 6, 22), Color.White, 0, new Vector2(0, 0), Scale, Se, Position.Z + 1 + Zdepth);//Left Gear
                spriteBatch.Draw(this.Sprite, new Vector2((int)Position.X + Size.Y* 64 - 24, (int)Position.Z - 12), new Rectangle(TextureOffset.X + 80 + gearFrame * 6, TextureOffset.Y, 6, 22), Color.White, 0, new Vector2(0, 0), Scale, Se, Position.Z + 1 + Zdepth);//Right Gear
                for (int i = 0; i < (int)Size.Y; i++)
                {
                    int row = 0;
                    if (i == 0) { row = 1; }
                    if (i == (int)Size.Y - 1) { row = 2; }

                    spriteBatch.Draw(this.Sprite, new Vector2((int)Position.X + 32 + i*64, (int)Position.Z + 32), new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y + row * FrameSize.Y, FrameSize.X, FrameSize.Y), Color.White, 0, Center, Scale, Se, Position.Z + Zdepth);

                }
            }

           
                // In debug mode, draws a half-transparent pink bar over the travel range at depth
                // 4000. The bar starts at startPosition for modes 1 and 3, and Y before it for
                // modes 2 and 4.
                if (Game1.objectEditor.debugging)
            {   
                if ((int)Velocity.Z == 1)
                {
                    spriteBatch.Draw(Game1.square, new Vector2((int)startPosition.X, (int)startPosition.Y), new Rectangle(0, 0, (int)Velocity.Y, 12), Color.Pink * 0.5f, 0, Vector2.Zero, 1, SpriteEffects.None, 4000);
                }

                if ((int)Velocity.Z == 2)
                {
                    spriteBatch.Draw(Game1.square, new Vector2((int)startPosition.X - Velocity.Y, (int)startPosition.Y), new Rectangle(0, 0, (int)Velocity.Y, 12), Color.Pink * 0.5f, 0, Vector2.Zero, 1, SpriteEffects.None, 4000);
                }

                if ((int)Velocity.Z == 3)
                {
                    spriteBatch.Draw(Game1.square, new Vector2((int)startPosition.X , (int)startPosition.Y), new Rectangle(0, 0, 12, (int)Velocity.Y), Color.Pink * 0.5f, 0, Vector2.Zero, 1, SpriteEffects.None, 4000);
                }
                if ((int)Velocity.Z == 4)
                {
                    spriteBatch.Draw(Game1.square, new Vector2((int)startPosition.X, (int)startPosition.Y - Velocity.Y), new Rectangle(0, 0, 12, (int)Velocity.Y), Color.Pink * 0.5f, 0, Vector2.Zero, 1, SpriteEffects.None, 4000);
                }

            }
        }

        /// <summary>
        /// Editor preview at a given screen position, drawn with the first frame. Its depth comes
        /// from the mouse Y offset by the camera center Y minus 360, not from Position.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            float zdepth = (int)Game1.Camera.Center.Y - 360 + Input.MousePosition.Y;
            if (Input.IsKeyDown(Keys.LeftShift))
            {
                zdepth = (zdepth / 64) * 64;
            }

            if (Input.IsKeyDown(Keys.RightShift))
            {
                zdepth = (zdepth / 64) * 64 + 32;
            }


            spriteBatch.Draw(this.Sprite, new Vector2((int)position.X + 32, (int)position.Y + 32), new Rectangle(TextureOffset.X, TextureOffset.Y, FrameSize.X, FrameSize.Y), Color.White, 0, Center, Scale, Se, zdepth);
        }
    }
}
