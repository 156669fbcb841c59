/*
 * Runs a wall-mounted flame emitter that opens on a timed cycle, extends a beam in one of four
 * directions and hurts the player inside its reach. Update advances a half-second step counter
 * that sets ON at step Velocity.X and clears it at step Velocity.Y, wrapping at Velocity.Z. ON
 * drives the body animation, reaching frame 7 sets laserOn, and laserOn grows or shrinks len. Draw
 * and Draw_Lights read Frame, len and Row, where Row 1 to 4 rotates everything by quarter turns so
 * the beam runs toward +Z, -X, -Z or +X. All timing freezes while the player is receiving an item
 * or any dialogue line is queued.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;

namespace BlossomTales2
{
    /// <summary>
    /// Velocity does not move this object: its X, Y and Z hold the step numbers for switching on,
    /// switching off and wrapping the cycle.
    /// </summary>
    public class FireTrap : LevelObject
    {
        /// <summary>
        /// Scheduled state from the step counter; it starts the opening animation, but the beam
        /// itself waits for laserOn.
        /// </summary>
        bool ON = false;
        /// <summary>
        /// Counts half-second steps within one cycle, from 0 up to Velocity.Z.
        /// </summary>
        int step = 0;
        /// <summary>
        /// Current beam length in world units. It moves by 32 per Update call, so with Length 128
        /// it reaches full length in four calls; with a Length of 100 it stops at 128.
        /// </summary>
        int len = 0;
        bool laserOn = false;
        /// <summary>
        /// Full reach of the beam; the hit rectangle and the debug preview use this rather than the
        /// growing len.
        /// </summary>
        public int Length = 128;
        /// <summary>
        /// Milliseconds gathered toward the next step.
        /// </summary>
        float stepsTimer;
        /// <summary>
        /// Width scale of the beam strip and scale of its end sprite, so the 16-pixel strip becomes
        /// 64 units wide.
        /// </summary>
        float laserScale = 4;
        /// <summary>
        /// Default Velocity (4, 8, 8) gives an eight-step cycle: on when step reaches 4, off at 8
        /// where step also wraps to 0, so the trap is on for about two seconds of every four.
        /// </summary>
        public FireTrap(Vector3 position)
        {
            Name = "FireTrap";
            Position = position;
            Velocity = new Vector3(4, 8, 8);
            Size = new Vector3(12, 0, 13);
            // Body origin in texture pixels, also the pivot when Row rotates the body.
            Center = new Vector2(12, 30);
            // Row 1 is the default, with the beam running toward +Z.
            Row = 1;
            // With the shared texture atlas the sheet region comes from the offset table;
            // otherwise a separate texture is loaded and TextureOffset is not set here.
            if (Game1.USE_TAOS)
            {
                TextureOffset = Game1.TextureOffsets[Name + ".png"];
            }
            else
            {
                Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);

            }

            // Pulses Scale toward 5 over 0.05 s and back, forever; it only advances while Update's
            // pause check passes.
            tweener.Tween(this, new {
                 Scale =5f },0.05f,0).Repeat(-1).Reflect();
        }

        /// <summary>
        /// Milliseconds toward the next fire particle.
        /// </summary>
        int ptimer;
        public override void Update(GameTime gameTime)
        {

            // Everything below, including the tweener, pauses while an item is being received or
            // the narrator or dialogue has lines left.
            if (Game1.player.CurrentAnimation != Player.Animations.GetItem && Game1.Narrator.DLines.Count < 1 && Game1.Dialoger.DLines.Count < 1)
            {
                tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);

                // Opening animation: one frame each time more than 40 ms have gathered.
                if (ON == true && Frame < 9)
                {
                    Timer = Timer + gameTime.ElapsedGameTime.Milliseconds;

                    if (Timer > 40)
                    {
                        // Plays the opening sound once, on the first step up from frame 0.
                        if (Frame == 0)
                        {
                            Game1.playSoundCue("chestOpen", Position);

                        }
                        Timer = 0;
                        Frame = Frame + 1;

                        // Frame 7 is reached here only by counting up from 6, because the wrap
                        // below sets 7 after this check; so the four-cue sequence, at delays 0,
                        // 500, 500 and 500 ms, plays once per opening.
                        if (Frame == 7)
                        {
                            laserOn = true;
                            Game1.SControl.playSounds(new List<string> { "blank113", "blank113", "blank113", "blank113" }, new List<int> { 0,500,500,500}, false);

                        }
                        // While ON, frames 7 and 8 loop: 8 becomes 9, which is clamped back to 7.
                        if (Frame > 8)
                        {
                            Frame = 7;
                        }
                    }
                }
                else if (ON == false && Frame > 0)
                {
                    // Closing: when off, frames count back down to 0 at the same 40 ms pace.
                    Timer = Timer + gameTime.ElapsedGameTime.Milliseconds;

                    if (Timer > 40) 
                    {
                        Timer = 0;
                        if (Frame == 0)
                        {
                            Game1.playSoundCue("chestOpen", Position);

                        }
                        Frame = Frame - 1;

                    }
                }

                // len changes once per Update call rather than per elapsed time, so how fast the
                // beam extends follows the frame rate.
                if (laserOn == true && len < Length)
                {
                    len = len + 32;
                }
                // laserOn is cleared together with ON at the off step, so the beam retracts while
                // the body closes.
                if (laserOn == false && len > 0)
                {
                    len = len - 32;
                }
                // Elapsed time is truncated to whole milliseconds, and the timer is reset to 0
                // rather than reduced, so each step lasts a little over 500 ms.
                stepsTimer = stepsTimer + (int)gameTime.ElapsedGameTime.Milliseconds;
                if (stepsTimer > 500)
                {
                    stepsTimer = 0;
                    step = step + 1;
                    // The three checks run in order on the same step, so if Velocity.Y equals
                    // Velocity.Z the off switch happens before the wrap. A Velocity.X of 0 never
                    // matches, since step is at least 1 after the increment.
                    if (step == (int)Velocity.X)
                    {

                        ON = true;
                    }
                    if (step == (int)Velocity.Y)
                    {
                        ON = false;
                        laserOn = false;
                    }
                    if (step >= (int)Velocity.Z)
                    {
                        step = 0;
                    }
                }

                // Particles and damage need len above 64, which with 32-unit steps means at least
                // 96, so the first two extension steps and the last two retraction steps are
                // harmless.
                if (len > 64)
                {
                    ptimer = ptimer + gameTime.ElapsedGameTime.Milliseconds;
                    if (ptimer > 40)
                    {
                        ptimer = 0;
                        if (Row == 1)
                        {
                            // Particles spawn within 16 to len+64 along the beam axis, within ±28
                            // across it and 16 to 32 on Y, each with a random velocity; Rows 2 to
                            // 4 below mirror this along their own axis.
                            Game1.Particles.Add(new P_Fire(Position + new Vector3(Game1.RandomNumber.Next(-28, 28), Game1.RandomNumber.Next(16, 32), Game1.RandomNumber.Next(16, len+64)),
                                new Vector3(Game1.RandomFloat(-200, 200, 100), Game1.RandomFloat(10, 200, 100), Game1.RandomFloat(-200, 200, 100)),
                                0));
                        }
                        else if (Row == 2)
                        {
                            Game1.Particles.Add(new P_Fire(Position + new Vector3(Game1.RandomNumber.Next(-len-64, -16), Game1.RandomNumber.Next(16, 32), Game1.RandomNumber.Next(-2, 4)),
                                new Vector3(Game1.RandomFloat(-200, 200, 100), Game1.RandomFloat(10, 200, 100), Game1.RandomFloat(-200, 200, 100)),
                                0));
                        }
                        else if (Row == 3)
                        {
                            Game1.Particles.Add(new P_Fire(Position + new Vector3(Game1.RandomNumber.Next(-28, 28), Game1.RandomNumber.Next(16, 32), Game1.RandomNumber.Next(-len-64, -16)),
                                new Vector3(Game1.RandomFloat(-200, 200, 100), Game1.RandomFloat(10, 200, 100), Game1.RandomFloat(-200, 200, 100)),
                                0));
                        }
                        else if (Row == 4)
                        {
                            Game1.Particles.Add(new P_Fire(Position + new Vector3(Game1.RandomNumber.Next(16, len + 64), Game1.RandomNumber.Next(16, 32), Game1.RandomNumber.Next(-2, 4)),
                                new Vector3(Game1.RandomFloat(-200, 200, 100), Game1.RandomFloat(10, 200, 100), Game1.RandomFloat(-200, 200, 100)),
                                0));
                        }
                    }
                    // The hit area always covers Length+32 units, whatever len is, starting 16
                    // units out from the trap and 32 wide. For Row 1 with Length 128 it spans X-16
                    // to X+16 and Z+16 to Z+176.
                    Rectangle rec = new Rectangle((int)Position.X - 16, (int)Position.Z + 16, 32, Length + 32);

                    // For Row 2 with Length 128 the area spans X-176 to X-16; Row 3 mirrors Row 1
                    // toward -Z, and Row 4 runs from X+16 to X+176.
                    if (Row == 2)
                    {
                        rec = new Rectangle((int)Position.X - 16 - Length-32, (int)Position.Z - 16, Length + 32, 32);
                    }
                    if (Row == 3)
                    {
                        rec = new Rectangle((int)Position.X - 16, (int)Position.Z - 16 - Length - 32, 32, Length + 32);
                    }
                    if (Row == 4)
                    {
                        rec = new Rectangle((int)Position.X + 16, (int)Position.Z - 16, Length + 32, 32);
                    }


                    Rectangle R = Game1.player.GetRectangle();
                    if (rec.Intersects(R))
                    {
                        // The damage source shares the player's coordinate along the beam and the
                        // trap's coordinate across it, so the offset from source to player lies
                        // only across the beam.
                        if (Row == 1)
                        {
                            Game1.player.DamageMe(new Vector3(Position.X, 0, Game1.player.Position.Z), 1, 8, false);
                        }
                        else if (Row == 2)
                        {
                            Game1.player.DamageMe(new Vector3(Game1.player.Position.X, 0, Position.Z), 1, 8, false);
                        }
                        else if (Row == 3)
                        {
                            Game1.player.DamageMe(new Vector3(Position.X, 0, Game1.player.Position.Z), 1, 8, false);
                        }
                        else if (Row == 4)
                        {
                            Game1.player.DamageMe(new Vector3(Game1.player.Position.X, 0, Position.Z), 1, 8, false);
                        }
                        
                    }
                }
            }
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            // Body frames are 24x49 cells side by side, rotated a quarter turn for each Row above
            // 1 about Center, at scale 4 and fixed layer depth 4.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + Frame * 24, TextureOffset.Y, 24, 49), Color.White, ((float)Math.PI / 2) * (Row - 1), Center, 4, SpriteEffects.None, 4);
            // In editor debugging the beam is drawn at full Length in any state and with no end
            // sprite, showing the trap's reach.
            if (Game1.objectEditor.debugging == true)
            {
                if (Row == 1)
                {
                    // A 16x1 strip stretched to Length units, starting 12 units out from the body
                    // in the beam direction.
                    spriteBatch.Draw(Sprite, new Vector2((int)Position.X , (int)Position.Z + 12), new Rectangle(TextureOffset.X + 232, TextureOffset.Y, 16, 1), Color.White, ((float)Math.PI / 2) * (Row - 1), new Vector2(8, 0), new Vector2(laserScale, Length), SpriteEffects.None, (int)Position.Z + 4.1f);

                }
                else if (Row == 2)
                {
                    spriteBatch.Draw(Sprite, new Vector2((int)Position.X - 12, (int)Position.Z), new Rectangle(TextureOffset.X + 232, TextureOffset.Y, 16, 1), Color.White, ((float)Math.PI / 2) * (Row - 1), new Vector2(8, 0), new Vector2(laserScale, Length), SpriteEffects.None, (int)Position.Z + 4.1f);

                }
                else if (Row == 3)
                {
                    spriteBatch.Draw(Sprite, new Vector2((int)Position.X , (int)Position.Z - 12), new Rectangle(TextureOffset.X+232, TextureOffset.Y, 16, 1), Color.White, ((float)Math.PI / 2) * (Row - 1), new Vector2(8, 0), new Vector2(laserScale, Length), SpriteEffects.None, (int)Position.Z + 4.1f);

                }
                else if (Row == 4)
                {
                    spriteBatch.Draw(Sprite, new Vector2((int)Position.X + 12, (int)Position.Z), new Rectangle(TextureOffset.X + 232, TextureOffset.Y, 16, 1), Color.White, ((float)Math.PI / 2) * (Row - 1), new Vector2(8, 0), new Vector2(laserScale, Length), SpriteEffects.None, (int)Position.Z + 4.1f);

                }
            }
            else if(len > 0)
            {
                 
                // In play the strip is stretched to the current len and the end sprite sits at
                // len+12, so the tip follows the beam; depth 4.2 past Z keeps the tip above the
                // strip's 4.1.
                if (Row == 1)
                {

                    spriteBatch.Draw(Sprite, new Vector2((int)Position.X , (int)Position.Z+12), new Rectangle(TextureOffset.X + 232, TextureOffset.Y, 16, 1), Color.White, ((float)Math.PI / 2) * (Row - 1), new Vector2(8, 0), new Vector2(laserScale, len), SpriteEffects.None, (int)Position.Z + 4.1f);
                    spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z + len + 12), new Rectangle(TextureOffset.X + 217, TextureOffset.Y, 14, 21), Color.White, ((float)Math.PI / 2) * (Row - 1), new Vector2(7, 0), new Vector2(laserScale, laserScale), SpriteEffects.None, (int)Position.Z + 4.2f);

                }
                else if(Row == 2)
                {
                    spriteBatch.Draw(Sprite, new Vector2((int)Position.X - 12, (int)Position.Z ), new Rectangle(TextureOffset.X + 232, TextureOffset.Y, 16, 1), Color.White, ((float)Math.PI / 2) * (Row - 1), new Vector2(8, 0), new Vector2(laserScale, len), SpriteEffects.None, (int)Position.Z + 4.1f);
                    // Row 2 runs toward -X, so the tip sits at X-len-12.
                    spriteBatch.Draw(Sprite, new Vector2((int)Position.X - len - 12, (int)Position.Z), new Rectangle(TextureOffset.X + 217, TextureOffset.Y, 14, 21), Color.White, ((float)Math.PI / 2) * (Row - 1), new Vector2(7, 0), new Vector2(laserScale, laserScale), SpriteEffects.None, (int)Position.Z + 4.2f);

                }
                else if (Row == 3)
                {
                    spriteBatch.Draw(Sprite, new Vector2((int)Position.X , (int)Position.Z - 12), new Rectangle(TextureOffset.X + 232, TextureOffset.Y, 16, 1), Color.White, ((float)Math.PI / 2) * (Row - 1), new Vector2(8, 0), new Vector2(laserScale, len), SpriteEffects.None, (int)Position.Z + 4.1f);
                    spriteBatch.Draw(Sprite, new Vector2((int)Position.X , (int)Position.Z - len - 12), new Rectangle(TextureOffset.X + 217, TextureOffset.Y, 14, 21), Color.White, ((float)Math.PI / 2) * (Row - 1), new Vector2(7, 0), new Vector2(laserScale, laserScale), SpriteEffects.None, (int)Position.Z + 4.2f);

                }
                else if (Row == 4)
                {
                    spriteBatch.Draw(Sprite, new Vector2((int)Position.X + 12 , (int)Position.Z), new Rectangle(TextureOffset.X + 232, TextureOffset.Y, 16, 1), Color.White, ((float)Math.PI / 2) * (Row - 1), new Vector2(8, 0), new Vector2(laserScale, len), SpriteEffects.None, (int)Position.Z + 4.1f);
                    spriteBatch.Draw(Sprite, new Vector2((int)Position.X + len + 12, (int)Position.Z), new Rectangle(TextureOffset.X + 217, TextureOffset.Y, 14, 21), Color.White, ((float)Math.PI / 2) * (Row - 1), new Vector2(7, 0), new Vector2(laserScale, laserScale), SpriteEffects.None, (int)Position.Z + 4.2f);
                }
                
            }
        }

        /// <summary>
        /// Draws a 40% glow over the beam in three pieces: a start cap whose bottom edge meets the
        /// beam's start, a 40x1 strip stretched to len+12, and an end cap beginning where the strip
        /// ends. For len 128 the strip covers 12 to 152 along the beam and the end cap starts at
        /// 152.
        /// </summary>
        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
            if (len > 0)
            {

                if (Row == 1)
                {

                    spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z + 12), new Rectangle(TextureOffset.X + 249, TextureOffset.Y, 40, 27), Color.White*0.4f, ((float)Math.PI / 2) * (Row - 1), new Vector2(20, 27), new Vector2(laserScale, laserScale), SpriteEffects.FlipHorizontally, 0);
                    spriteBatch.Draw(Sprite, new Vector2((int)Position.X , (int)Position.Z + 12), new Rectangle(TextureOffset.X + 290, TextureOffset.Y, 40, 1), Color.White*0.4f, ((float)Math.PI / 2) * (Row - 1), new Vector2(20, 0), new Vector2(laserScale, len+12), SpriteEffects.None, 0);
                    spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z + len + 12 +12), new Rectangle(TextureOffset.X + 249, TextureOffset.Y, 40, 27), Color.White*0.4f, ((float)Math.PI / 2) * (Row - 1), new Vector2(20, 0), new Vector2(laserScale, laserScale), SpriteEffects.None, 0);
                }
                else if (Row == 2)
                {
                    spriteBatch.Draw(Sprite, new Vector2((int)Position.X - 12, (int)Position.Z), new Rectangle(TextureOffset.X + 249, TextureOffset.Y, 40, 27), Color.White*0.4f, ((float)Math.PI / 2) * (Row - 1), new Vector2(20, 27), new Vector2(laserScale, laserScale), SpriteEffects.FlipHorizontally, 0);
                    spriteBatch.Draw(Sprite, new Vector2((int)Position.X -12, (int)Position.Z), new Rectangle(TextureOffset.X + 290, TextureOffset.Y, 40, 1), Color.White*0.4f, ((float)Math.PI / 2) * (Row - 1), new Vector2(20, 0), new Vector2(laserScale, len+12), SpriteEffects.None, 0);
                    spriteBatch.Draw(Sprite, new Vector2((int)Position.X - len - 12-12, (int)Position.Z), new Rectangle(TextureOffset.X + 249, TextureOffset.Y, 40, 27), Color.White*0.4f, ((float)Math.PI / 2) * (Row - 1), new Vector2(20, 0), new Vector2(laserScale, laserScale), SpriteEffects.None, 0);

                }
                else if (Row == 3)
                {
                    spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - 12), new Rectangle(TextureOffset.X + 249, TextureOffset.Y, 40, 27), Color.White*0.4f, ((float)Math.PI / 2) * (Row - 1), new Vector2(20, 27), new Vector2(laserScale, laserScale), SpriteEffects.FlipHorizontally, 0);
                    spriteBatch.Draw(Sprite, new Vector2((int)Position.X , (int)Position.Z - 12), new Rectangle(TextureOffset.X + 290, TextureOffset.Y, 40, 1), Color.White*0.4f, ((float)Math.PI / 2) * (Row - 1), new Vector2(20, 0), new Vector2(laserScale, len+12), SpriteEffects.None, 0);
                    spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - len - 12 - 12), new Rectangle(TextureOffset.X + 249, TextureOffset.Y, 40, 27), Color.White*0.4f, ((float)Math.PI / 2) * (Row - 1), new Vector2(20, 0), new Vector2(laserScale, laserScale), SpriteEffects.None, 0);

                }
                else if (Row == 4)
                {
                    spriteBatch.Draw(Sprite, new Vector2((int)Position.X + 12, (int)Position.Z), new Rectangle(TextureOffset.X + 249, TextureOffset.Y, 40, 27), Color.White*0.4f, ((float)Math.PI / 2) * (Row - 1), new Vector2(20, 27), new Vector2(laserScale, laserScale), SpriteEffects.FlipHorizontally, 0);
                    spriteBatch.Draw(Sprite, new Vector2((int)Position.X + 12, (int)Position.Z), new Rectangle(TextureOffset.X + 290, TextureOffset.Y, 40, 1), Color.White*0.4f, ((float)Math.PI / 2) * (Row - 1), new Vector2(20, 0), new Vector2(laserScale, len+12), SpriteEffects.None, 0);
                    spriteBatch.Draw(Sprite, new Vector2((int)Position.X + len + 12+12, (int)Position.Z), new Rectangle(TextureOffset.X + 249, TextureOffset.Y, 40, 27), Color.White*0.4f, ((float)Math.PI / 2) * (Row - 1), new Vector2(20, 0), new Vector2(laserScale, laserScale), SpriteEffects.None, 0);
                }
            }
        }
        /// <summary>
        /// Editor preview, drawn from the object's own region of the sheet (TextureOffset).
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            // Editor preview ignores Row and draws the unrotated body, with position.Y as the
            // screen Y.
            spriteBatch.Draw(Sprite, new Vector2((int)position.X, (int)position.Y), new Rectangle(TextureOffset.X + Frame * 24, TextureOffset.Y, 24, 49), Color.White, 0, Center, 4, SpriteEffects.None, 4);

        }

     

    }
}
