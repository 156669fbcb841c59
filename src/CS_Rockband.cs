/*
 * Runs a rhythm mini-game as a cutscene. Init queues a fixed list of notes and poses the player
 * with an instrument. Update slides every note left each frame, judges arrow presses against the
 * first unjudged note inside the hit window and counts mistakes. OverlayDraw renders the lane
 * panel, the notes tinted by their result, and a fading accuracy message. Update and OverlayDraw
 * share SongNotes, the mistakes counter, the message text and its alpha; each note's hit field (0
 * pending, 1 hit, -1 missed or wrong) is set by Update and read by OverlayDraw to pick its colour.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
    public class CS_Rockband : CutScene
    {
        #region Internal Structures
        public struct Note
        {
            public Vector2 position;
            public int note;
        }
        #endregion

        /// <summary>
        /// Running count of misses, wrong presses and presses with nothing to hit; it only grows
        /// and is shown in the panel corner.
        /// </summary>
        private int mistakes = 0;
        /// <summary>
        /// RB_Note must be a reference type, since Update assigns through the list indexer
        /// (SongNotes[i].position.X -= dt), which C# rejects for a struct element.
        /// </summary>
        private List<RB_Note> SongNotes = new List<RB_Note>();
        private string accuracyMessage = "";
        /// <summary>
        /// Fades by 0.02 per Update and is reset to 1 on every judgment; it starts above 1, but no
        /// message is drawn until the text is set.
        /// </summary>
        private float messageAlpha = 2.0f;

        public CS_Rockband()
        {
            // Notes are loaded and the player is posed as soon as the cutscene is constructed.
            Init();
        }

        public override void Init()
        {
            // Keep entries in play order. Update judges the first listed unjudged note inside the
            // hit window.
            SongNotes.Add(new RB_Note(1, 200));
            SongNotes.Add(new RB_Note(1, 400));
            SongNotes.Add(new RB_Note(2, 600));
            SongNotes.Add(new RB_Note(2, 800));

            SongNotes.Add(new RB_Note(3, 1100));
            SongNotes.Add(new RB_Note(3, 1300));
            SongNotes.Add(new RB_Note(4, 1400));
            SongNotes.Add(new RB_Note(4, 1500));

            SongNotes.Add(new RB_Note(1, 1800));
            SongNotes.Add(new RB_Note(1, 2000));
            SongNotes.Add(new RB_Note(3, 2200));
            SongNotes.Add(new RB_Note(4, 2400));
            SongNotes.Add(new RB_Note(4, 2600));
            SongNotes.Add(new RB_Note(3, 2800));

            SongNotes.Add(new RB_Note(1, 3100));
            SongNotes.Add(new RB_Note(2, 3300));

            SongNotes.Add(new RB_Note(1, 3400));
            SongNotes.Add(new RB_Note(4, 3500));
            SongNotes.Add(new RB_Note(2, 3800));
            SongNotes.Add(new RB_Note(3, 4000));

            // Freezes the player in place and facing while the song plays.
            Game1.player.LockPosition = true;
            Game1.player.LockDirection = true;

            Game1.player.Frame = 0;

            // The instrument animation follows the player's earlier choice, starting from frame 0.
            if (Game1.player.ChoseGuitar)
                Game1.player.CurrentAnimation = Player.Animations.Guitar;
            else
                Game1.player.CurrentAnimation = Player.Animations.Accordian;

        }

        public override void Update(GameTime gameTime)
        {
            // Movement is per elapsed milliseconds, not per frame: at about 16 ms a frame, dt is
            // 16 / 4.0 = 4, so notes travel 250 units a second.
            var dt = gameTime.ElapsedGameTime.Milliseconds / 4.0f;

            for (int i = 0; i < SongNotes.Count; i++)
            {
                SongNotes[i].position.X -= dt;
                // A note still pending once it passes the left edge of the hit window counts as a
                // miss.
                if (SongNotes[i].position.X < -64 && SongNotes[i].hit == 0)
                {
                    SongNotes[i].hit = -1;
                    accuracyMessage = "MISS!";
                    mistakes++;
                    messageAlpha = 1.0f;
                }
                // Removal sits after the miss check, so a pending note passing -200 is always
                // marked missed first; i-- keeps the next note from being skipped after RemoveAt
                // shifts the list.
                if (SongNotes[i].position.X < -200)
                {
                    SongNotes.RemoveAt(i);
                    i--;
                }
            }

            // Codes 1 to 4 match the note values in Init; if several directions are pressed in one
            // frame, the last check wins, so left overrides the others.
            int input = 0;
            if (Input.PressedUp()) input = 1;
            if (Input.PressedRight()) input = 2;
            if (Input.PressedDown()) input = 3;
            if (Input.PressedLeft()) input = 4;

            if(input > 0)
            {
                // Cleared so the check after the loop can tell whether any note was judged by this
                // press.
                accuracyMessage = "";
                for (int i = 0; i < SongNotes.Count; i++)
                {
                    // Hit window is -64 < X < 64. Only the first listed unjudged note inside it is judged.
                    if(SongNotes[i].position.X > -64 && SongNotes[i].position.X < 64)
                    {
                        if (SongNotes[i].hit == 0)
                        {
                            // Inner band for a PERFECT: a note at X = 10 with the right direction
                            // scores PERFECT, while one at X = 40 scores only GOOD.
                            if (SongNotes[i].position.X > -16 && SongNotes[i].position.X < 16)
                            {
                                if (SongNotes[i].note == input)
                                {
                                    accuracyMessage = "PERFECT!";
                                    SongNotes[i].hit = 1;
                                }
                                else
                                {
                                    accuracyMessage = "WRONG!";
                                    // A wrong direction also uses up the note, so it can't be hit
                                    // again on a later press.
                                    SongNotes[i].hit = -1;
                                    mistakes++;
                                }
                            } else
                            {
                                if (SongNotes[i].note == input)
                                {
                                    accuracyMessage = "GOOD!";
                                    SongNotes[i].hit = 1;
                                }
                                else
                                {
                                    accuracyMessage = "WRONG!";
                                    SongNotes[i].hit = -1;
                                    mistakes++;
                                }
                            }
                            messageAlpha = 1.0f;
                            // Stops after one judgment, so a single press never scores two notes.
                            break;
                        }
                        else
                        {
                            // This note in the window was already judged, so the press goes to
                            // the next note.
                            continue;
                        }
                    }
                }
                // A press with no unjudged note in the window is also a mistake.
                if(accuracyMessage == "")
                {
                    accuracyMessage = "WRONG!";
                    messageAlpha = 1.0f;
                    mistakes++;
                }
            }
            // Frame-based fade: from 1.0 it takes about 50 Updates to reach zero.
            if (messageAlpha > 0)
                messageAlpha -= 0.02f;

            base.Update(gameTime);
        }

        public override void OverlayDraw(SpriteBatch spriteBatch)
        {
            // Background panel, 900 wide, centred horizontally, with its top 300 pixels above the
            // screen bottom.
            spriteBatch.Draw(Game1.square, new Vector2(Game1.ScreenWidth / 2 - 900 / 2, Game1.ScreenHeight - 300), new Rectangle(0, 0, 900, 260), new Color(235, 233, 216), 0, Vector2.Zero, 1, SpriteEffects.None, 0);

            // Five 8-pixel rules at 64-pixel steps, marking off four 64-pixel lanes.
            spriteBatch.Draw(Game1.square, new Vector2(Game1.ScreenWidth / 2 - 900 / 2, Game1.ScreenHeight - 300),       new Rectangle(0, 0, 900, 8), Color.Black, 0, Vector2.Zero, 1, SpriteEffects.None, 0);
            spriteBatch.Draw(Game1.square, new Vector2(Game1.ScreenWidth / 2 - 900 / 2, Game1.ScreenHeight - 300 + 64),  new Rectangle(0, 0, 900, 8), Color.Black, 0, Vector2.Zero, 1, SpriteEffects.None, 0);
            spriteBatch.Draw(Game1.square, new Vector2(Game1.ScreenWidth / 2 - 900 / 2, Game1.ScreenHeight - 300 + 128), new Rectangle(0, 0, 900, 8), Color.Black, 0, Vector2.Zero, 1, SpriteEffects.None, 0);
            spriteBatch.Draw(Game1.square, new Vector2(Game1.ScreenWidth / 2 - 900 / 2, Game1.ScreenHeight - 300 + 192), new Rectangle(0, 0, 900, 8), Color.Black, 0, Vector2.Zero, 1, SpriteEffects.None, 0);
            spriteBatch.Draw(Game1.square, new Vector2(Game1.ScreenWidth / 2 - 900 / 2, Game1.ScreenHeight - 300 + 256), new Rectangle(0, 0, 900, 8), Color.Black, 0, Vector2.Zero, 1, SpriteEffects.None, 0);

            // Left and right borders; 892 is 900 minus the 8-pixel border width.
            spriteBatch.Draw(Game1.square, new Vector2(Game1.ScreenWidth / 2 - 900 / 2, Game1.ScreenHeight - 300),       new Rectangle(0, 0, 8, 256), Color.Black, 0, Vector2.Zero, 1, SpriteEffects.None, 0);
            spriteBatch.Draw(Game1.square, new Vector2(Game1.ScreenWidth / 2 - 900 / 2 + 892, Game1.ScreenHeight - 300), new Rectangle(0, 0, 8, 256), Color.Black, 0, Vector2.Zero, 1, SpriteEffects.None, 0);
            
            // Grey marker column 64 wide, centred 200 pixels in from the panel's left edge, which
            // is where note X = 0 is drawn.
            spriteBatch.Draw(Game1.square, 
                new Vector2(Game1.ScreenWidth / 2 - 900 / 2 + 200 - 32, Game1.ScreenHeight - 300), 
                new Rectangle(0, 0, 64, 256),
                Color.Gray, 0, Vector2.Zero, 1, SpriteEffects.None, 0);

            // Grey box above the panel, on the same centre line, behind the accuracy message.
            spriteBatch.Draw(Game1.square,
                new Vector2(Game1.ScreenWidth / 2 - 900 / 2 + 200 - 100, Game1.ScreenHeight - 300 - 50),
                new Rectangle(0, 0, 200, 50),
                Color.Gray, 0, Vector2.Zero, 1, SpriteEffects.None, 0);

            var scale = 3;
            // Origin for note positions and text: X = 0 falls on the marker column's centre, and Y
            // sits 28 pixels above the panel top.
            var di = Game1.ScreenWidth / 2 - 900 / 2 + 200;
            var dj = Game1.ScreenHeight - 300 - 28;
            Vector2 dPos = new Vector2(di, dj);
            // The text is shifted left by half its scaled width (width * 3 / 2), centring it on
            // the marker; its alpha follows messageAlpha.
            if (accuracyMessage != "")
                spriteBatch.DrawString(Game1.font0b, accuracyMessage, dPos - new Vector2((int)(Game1.font0b.MeasureString(accuracyMessage).X * (scale / 2f)), 16), Color.White * messageAlpha, 0, Vector2.Zero, scale, SpriteEffects.None, 0);

            spriteBatch.DrawString(Game1.font0b, "Mistakes: " + mistakes.ToString(), dPos + new Vector2(600 - (int)Game1.font0b.MeasureString("Mistakes: " + mistakes.ToString()).X, -4), Color.White, 0, Vector2.Zero, 2, SpriteEffects.None, 0);

            for(int i = 0; i < SongNotes.Count; i++)
            {
                // Notes are drawn only once X < 700, which is the panel's right edge (200 + 700 =
                // 900 from its left side).
                if (SongNotes[i].position.X < 700)
                {
                    if (SongNotes[i].hit == 0)
                    {
                        // Base disc, tinted by state: grey pending, green hit, red missed or
                        // wrong. An origin of 8 centres the 16-pixel tile, and scale 3 makes it 48
                        // pixels.
                        spriteBatch.Draw(Game1.masterTileset, dPos + new Vector2(SongNotes[i].position.X, SongNotes[i].position.Y), new Rectangle(400, 320, 16, 16), Color.Gray, 0, new Vector2(8), 3, SpriteEffects.None, 0);
                    }
                    else if (SongNotes[i].hit == 1)
                    {
                        spriteBatch.Draw(Game1.masterTileset, dPos + new Vector2(SongNotes[i].position.X, SongNotes[i].position.Y), new Rectangle(400, 320, 16, 16), Color.Green, 0, new Vector2(8), 3, SpriteEffects.None, 0);
                    }
                    else if (SongNotes[i].hit == -1)
                    {
                        spriteBatch.Draw(Game1.masterTileset, dPos + new Vector2(SongNotes[i].position.X, SongNotes[i].position.Y), new Rectangle(400, 320, 16, 16), Color.Red, 0, new Vector2(8), 3, SpriteEffects.None, 0);
                    }
                    // Overlay tile rotated in quarter turns by note value: note 1 gets 0, note 2
                    // gets π/2, and note 4 gets 3π/2.
                    spriteBatch.Draw(Game1.masterTileset, dPos + new Vector2(SongNotes[i].position.X, SongNotes[i].position.Y), new Rectangle(400 + 16, 320, 16, 16), Color.White, (float)(Math.PI / 2) * (SongNotes[i].note - 1), new Vector2(8), 3, SpriteEffects.None, 0);
                }
            }
        }
    }
}
