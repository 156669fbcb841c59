/*
 * Draws a mine gate whose middle panel opens while the player is in a mine cart within distance
 * 150, and closes otherwise. Opening is tracked in ytot, from 0 to 104, in steps of 4 per Update;
 * yoff gains or loses one for each step, so it ends equal to ytot / 4. After an initial 1000 ms, a
 * gate opened past 20 with the player in a cart and no fade running starts a rectangle transition
 * to nextLevelName. Draw layers three 32-by-28 frames, and the middle one is trimmed from the top
 * by yoff.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
    public class MineGate : LevelObject
    {
        /// <summary>
        /// Source rows trimmed from the top of the panel, from 0 to 26.
        /// </summary>
        int yoff = 0;
        /// <summary>
        /// Total opening, from 0 (closed) to 104 (open).
        /// </summary>
        float ytot = 0;
        /// <summary>
        /// Leftover below one 4-unit step, also used as the panel's vertical draw offset; with
        /// steps of 4 it returns to 0 after each step.
        /// </summary>
        float ypos = 0;
        float yvel = 0;
        /// <summary>
        /// Level loaded when the gate starts the transition.
        /// </summary>
        public string nextLevelName = "";
        /// <summary>
        /// Milliseconds during which no transition starts, while the panel still moves.
        /// </summary>
        int ignoretimer = 1000;
        public MineGate(Vector3 position)
        {
            Name = "MineGate";
            Position = position;
            Size = new Vector3(20, 0, 16);
            Collidable = true;
            Enemy_Collidable = true;
            PlayerSlideOff = false;
            // Each of the three atlas frames is 32 by 28, drawn about the point (16, 17).
            FrameSize = new Point(32, 28);
            Center = new Vector2(16, 17);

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
            // A player riding a cart is not blocked and can pass through.
            if (Game1.player.InMineCart)
                return;
            base.onCollision(xz, entity);
        }
        /// <summary>
        /// Runs the opening step until ytot reaches 104; from closed that is 26 steps, leaving yoff
        /// at 26 so only 2 of the 28 panel rows remain.
        /// </summary>
        public void QuickOpen()
        {
            while (ytot < 104)
            {
                yvel = 4;
                if (yvel >= 0)
                {
                    ytot += yvel;
                    ypos += yvel;

                    if (ypos >= 4)
                    {
                        ypos -= 4;
                        yoff++;
                    }
                }
            }
        }
        public override void Update(GameTime gameTime)
        {
            Timer += gameTime.ElapsedGameTime.Milliseconds;
            GetDistanceToPlayer();

            // Opens by one step per Update, not scaled by time, so a full open takes 26 updates.
            if (GetDistanceToPlayer() < 150 && Game1.player.InMineCart)
            {
                if (ytot < 104)
                {
                    yvel = 4;
                    if (yvel >= 0)
                    {
                        ytot += yvel;
                        ypos += yvel;

                        if (ypos >= 4)
                        {
                            ypos -= 4;
                            yoff++;
                        }
                    }
                }
            }
            else
            {
                // Closes in the same 4-unit steps, lowering yoff by one each time.
                if (ytot > 0)
                {
                    yvel = 4;
                    if (yvel >= 0)
                    {
                        ytot -= yvel;
                        ypos -= yvel;

                        if (ypos <= -4)
                        {
                            ypos += 4;
                            yoff--;
                        }
                    }
                }
            }
            // This check comes after the panel step, so the gate still animates during the first
            // second but cannot start a transition yet.
            if (ignoretimer > 0)
            {
                ignoretimer -= gameTime.ElapsedGameTime.Milliseconds;
                return;
            }
            if (Game1.player.InMineCart)
            {
                // Because ytot moves in steps of 4, this passes after the sixth opening step (24).
                // The FadeOut and FadeAlpha checks stop a fade that is already running from being
                // started again.
                if (ytot > 20 && !Game1.FadeOut && Game1.FadeAlpha == 0)
                {


                    Game1.player.Alpha = 2;
                    Game1.FadeOut = true;
                    Game1.FadeAlpha = 1;
                    Game1.FadeNewLevelName = nextLevelName;
                    Game1.FadeNewDoorNumber = this.IDNumber;
                    Game1.FadeNewDoorType = -4;
                    Game1.TransitionType = Game1.Transitions.Rectangle;
                    // The rectangle transition centres on the point 40 right of and 32 below
                    // Position for a 20-by-16 size.
                    Game1.TransRectPosition = new Point((int)this.Position.X + (int)this.Size.X * 2, (int)this.Position.Z + (int)this.Size.Z * 2);
                    // Half the screen width plus the horizontal gap between the camera centre and
                    // the target.
                    if (Game1.TransRectPosition.X < Game1.Camera.Center.X)
                        Game1.TransRectDistance = Game1.ScreenWidth / 2 + (int)Game1.Camera.Center.X - Game1.TransRectPosition.X;
                    else
                        Game1.TransRectDistance = Game1.ScreenWidth / 2 + Game1.TransRectPosition.X - (int)Game1.Camera.Center.X;

                    int YDist = 0;
                    if (Game1.TransRectPosition.Y < Game1.Camera.Center.Y)
                        YDist = Game1.ScreenHeight / 2 + (int)Game1.Camera.Center.Y - Game1.TransRectPosition.Y;
                    else
                        YDist = Game1.ScreenHeight / 2 + Game1.TransRectPosition.Y - (int)Game1.Camera.Center.Y;

                    // The larger of the horizontal and vertical reach is kept.
                    if (YDist > Game1.TransRectDistance)
                        Game1.TransRectDistance = YDist;
                }
            }
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            // Velocity.Y turns all three layers in quarter turns; their depths are 4.2, 4.1 and 4
            // plus Zdepth.
            spriteBatch.Draw(Sprite,
                new Vector2((int)this.Position.X, (int)this.Position.Z),
                new Rectangle(this.TextureOffset.X + 0, this.TextureOffset.Y, FrameSize.X, FrameSize.Y), Color.White,
                Velocity.Y * (float)Math.PI / 2,
                this.Center,
                Scale,
                SpriteEffects.None,
                4.2f + Zdepth);

            // The source starts yoff rows lower and is yoff rows shorter, so the panel's bottom
            // edge rises one row per step. The origin one pixel higher draws it one pixel lower.
            spriteBatch.Draw(Sprite,
                new Vector2((int)this.Position.X, (int)this.Position.Z - (int)ypos),
                new Rectangle(this.TextureOffset.X + 1 * FrameSize.X, this.TextureOffset.Y+yoff, FrameSize.X, FrameSize.Y-yoff), Color.White,
                Velocity.Y * (float)Math.PI / 2,
                this.Center + new Vector2(0, -1),
                Scale,
                SpriteEffects.None,
                4.1f + Zdepth);

            spriteBatch.Draw(Sprite,
                new Vector2((int)this.Position.X, (int)this.Position.Z),
                new Rectangle(this.TextureOffset.X + 2 * FrameSize.X, this.TextureOffset.Y, FrameSize.X, FrameSize.Y), Color.White,
                Velocity.Y * (float)Math.PI / 2,
                this.Center,
                Scale,
                SpriteEffects.None,
                4 + Zdepth);
        }
    }
}
