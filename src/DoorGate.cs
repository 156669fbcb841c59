/*
 * Models a tile-sized gate whose open or closed state comes from Velocity.Y: zero means open, any
 * other value means closed. Init snaps the animation frame to match that state. Update then steps
 * Frame one step toward 0 (open) or 7 (closed) every 50 ms or so, playing a sound cue at the first
 * step of each move. Collision is passed to the base class only while the gate is closed. Draw
 * picks a sprite strip by Row and rotates it by Velocity.X quarter turns.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;


namespace BlossomTales2
{
    public class DoorGate : LevelObject
    {
        /// <summary>
        /// Velocity.Y is not set here, so Init, Update and collision read whatever value is
        /// assigned to it after construction.
        /// </summary>
        public DoorGate(Vector3 position)
        {
            Name = "DoorGate";
            Position = position;
            // Velocity.X is the rotation in quarter turns, so 0 leaves the sprite unrotated until
            // it is assigned.
            Velocity.X = 0;
            Size = new Vector3(16, 0, 16);
            TwoDimentional = true;
            Collidable = true;
            Enemy_Collidable = true;
            PlayerSlideOff = false;
            Zdepth = 3.17f;
            Center = new Vector2(16, 16);
			
			// Takes a source offset into a shared texture, keyed by name plus ".png", or loads a
			// separate sprite whose offset is left as it is.
			if (Game1.USE_TAOS)
				TextureOffset = Game1.TextureOffsets[Name + ".png"];
            else Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
        }

        public override void Init()
        {
            //set open/closed
            if (Velocity.Y == 0)
                Frame = 0;
            else
                Frame = 7;

            // Drops the draw depth by one in these levels, for example from 3.17 to 2.17.
            if (Game1.LevelName.Contains("castle-") || Game1.LevelName.Contains("colosseum"))
                Zdepth--;
        }

        public override void onCollision(string xz, Player entity)
        {
            // The gate blocks only while closed, and never while the player is in water.
            if (Velocity.Y != 0 && !Game1.player.InWater)
                base.onCollision(xz, entity);
        }
        public override void Update(GameTime gameTime)
        {

            if (Velocity.Y == 0)
            {
                if (Frame > 0)
                {
                    // Milliseconds is the millisecond part of the elapsed time, added up until it
                    // passes 50, so a full 7-frame move takes about 7 × 51 ms.
                    Timer += gameTime.ElapsedGameTime.Milliseconds;
                    if (Timer > 50)
                    {
                        Timer = 0;
                        Frame--;

                        // Frame 6 is reached on the first step down from fully closed at 7, so
                        // this cue marks the start of opening.
                        if (Frame == 6)
                            Game1.playSoundCue("pillarUp");
                    }
                }
            }
            else
            {
                if (Frame < 7)
                {
                    Timer += gameTime.ElapsedGameTime.Milliseconds;
                    if (Timer > 50)
                    {
                        Timer = 0;
                        Frame++;
                        // Frame 1 is reached on the first step up from fully open at 0, so this
                        // cue marks the start of closing.
                        if (Frame == 1)
                            Game1.playSoundCue("doorShut_2");
                    }
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {

            // With scale 4, a 16-pixel frame with origin 8 is offset 32 screen pixels, which the
            // +32 cancels. Row 0 steps 16 pixels per frame, and rows 1 to 3 step 32 pixels per
            // frame from their own strip. Row 1 draws at a fixed depth of 1.86.
            if (Row == 0)
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X + 32, (int)Position.Z + 32), new Rectangle(TextureOffset.X + Frame * 16, TextureOffset.Y, 16, 15), Color.White, Velocity.X * (float)(Math.PI / 2), new Vector2(8), 4, SpriteEffects.None, Zdepth);
            else if (Row == 1)
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X + 32, (int)Position.Z + 32), new Rectangle(TextureOffset.X + Frame * 32, TextureOffset.Y + 16, 32, 32), Color.White, Velocity.X * (float)(Math.PI / 2), new Vector2(16), 4, SpriteEffects.None, 1.86f);
            else if (Row == 2)
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X + 32, (int)Position.Z + 32), new Rectangle(TextureOffset.X + Frame * 32, TextureOffset.Y + 48, 32, 32), Color.White, Velocity.X * (float)(Math.PI / 2), new Vector2(16), 4, SpriteEffects.None, Zdepth);
            else if (Row == 3)
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X + 32, (int)Position.Z + 32), new Rectangle(TextureOffset.X + Frame * 32, TextureOffset.Y + 80, 32, 32), Color.White, Velocity.X * (float)(Math.PI / 2), Center, 4, SpriteEffects.None, Zdepth);

            // The editor overlay draws the fully closed frame at fixed sheet positions: 7 × 16 =
            // 112 for row 0, and 7 × 32 = 224 for the other rows.
            if (Game1.objectEditor.debugging)
            {

                if (Row == 0)
                {
                    // Uses full opacity only when Velocity.Y is positive, so a negative value,
                    // which still counts as closed, is drawn at half opacity.
                    if (Velocity.Y > 0)
                        spriteBatch.Draw(Sprite, new Vector2((int)Position.X + 32, (int)Position.Z + 32), new Rectangle(112, 0, 16, 15), Color.White, Velocity.X * (float)(Math.PI / 2), new Vector2(8), 4, SpriteEffects.None, 3.1f);
                    else spriteBatch.Draw(Sprite, new Vector2((int)Position.X + 32, (int)Position.Z + 32), new Rectangle(112, 0, 16, 15), Color.White * 0.5f, Velocity.X * (float)(Math.PI / 2), new Vector2(8), 4, SpriteEffects.None, 3.1f);
                }
                else if (Row == 1)
                {
                    if (Velocity.Y > 0)
                        spriteBatch.Draw(Sprite, new Vector2((int)Position.X + 32, (int)Position.Z + 32), new Rectangle(224, 16, 32, 32), Color.White, Velocity.X * (float)(Math.PI / 2), new Vector2(16), 4, SpriteEffects.None, 2.86f);
                    else spriteBatch.Draw(Sprite, new Vector2((int)Position.X + 32, (int)Position.Z + 32), new Rectangle(224, 16, 32, 32), Color.White * 0.5f, Velocity.X * (float)(Math.PI / 2), new Vector2(16), 4, SpriteEffects.None, 2.86f);
                }
                else if (Row == 2)
                {
                    if (Velocity.Y > 0)
                        spriteBatch.Draw(Sprite, new Vector2((int)Position.X + 32, (int)Position.Z + 32), new Rectangle(224, 48, 32, 32), Color.White, Velocity.X * (float)(Math.PI / 2), new Vector2(16), 4, SpriteEffects.None, 2.86f);
                    else spriteBatch.Draw(Sprite, new Vector2((int)Position.X + 32, (int)Position.Z + 32), new Rectangle(224, 48, 32, 32), Color.White * 0.5f, Velocity.X * (float)(Math.PI / 2), new Vector2(16), 4, SpriteEffects.None, 2.86f);
                }
                else if (Row == 3)
                {
                    if (Velocity.Y > 0)
                        spriteBatch.Draw(Sprite, new Vector2((int)Position.X + 32, (int)Position.Z + 32), new Rectangle(224, 80, 32, 32), Color.White, Velocity.X * (float)(Math.PI / 2), Center, 4, SpriteEffects.None, 2.86f);
                    else spriteBatch.Draw(Sprite, new Vector2((int)Position.X + 32, (int)Position.Z + 32), new Rectangle(224, 80, 32, 32), Color.White * 0.5f, Velocity.X * (float)(Math.PI / 2), Center, 4, SpriteEffects.None, 2.86f);
                }
            }
        }

        /// <summary>
        /// Draws the closed row-0 frame unrotated at the given screen position, with no +32 offset,
        /// for previews.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            spriteBatch.Draw(Sprite, new Vector2((int)position.X, (int)position.Y), new Rectangle(112, 0, 16, 15), Color.White, 0, new Vector2(0), 4, SpriteEffects.None, 4.56f);

        }
    }
}
