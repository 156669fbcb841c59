/*
 * An ambient bird that sits making small random hops and flies away from the player once the
 * player is within a set radius; it is removed after leaving the map. Init picks a sheet row, a
 * facing and whether the bird is hidden. A hidden bird neither updates nor draws outside debug
 * mode. The first Update chooses a sprite sheet offset by zone. Height is kept in Position.Y,
 * which Draw subtracts from the screen Y, and during flight a shadow is drawn at ground level.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class SittingBird : LevelObject
    {
        private enum Animations
        {
            Idle,
            Fly,
        }

        Animations animation;

        /// <summary>
        /// -1 marks the sheet offset as unresolved. The first Update replaces it with 0, 66 or 132,
        /// which Draw adds to the source rectangle Y.
        /// </summary>
        public int startY = -1;

        /// <summary>
        /// Multiplier on horizontal flight speed. It is set to 1 at take-off and raised by 0.05 per
        /// scaled update up to 5, so flight accelerates over about 80 updates.
        /// </summary>
        float velVel = 0;

        /// <summary>
        /// Set by Init on 8 of the 10 outcomes of Next(10). A hidden bird skips all of Update and
        /// draws only in debug mode.
        /// </summary>
        bool hide;

        public SittingBird(Vector3 position)
        {
            this.Name = "SittingBird";
            this.Position = position;

            // Size.Y is used as the distance at which the player startles the bird: 200, or 300 in
            // the labyrinth.
            this.Size = new Vector3(8, 200, 6);
            this.FrameSize = new Point(24, 22);
            this.Center = new Vector2(12, 13);

            this.Zdepth = Game1.RandomFloat(0, 999, 1000);
            this.Collidable = false;

            this.Timer = Game1.RandomNumber.Next(5000);

            if (Game1.USE_TAOS)
                this.TextureOffset = Game1.TextureOffsets[this.Name + ".png"];
            else this.Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + this.Name);
        }

        public override void Init()
        {
            // Row is 0, 1 or 2, and 5 of the 10 outcomes force unmirrored drawing.
            this.Row = Game1.RandomNumber.Next(3);

            if (Game1.RandomNumber.Next(10) > 4) this.Se = SpriteEffects.None;

            if (Game1.RandomNumber.Next(10) > 1) hide = true;
        }

        public override void Update(GameTime gameTime)
        {
            if (startY == -1)
            {
                this.startY = 0;
                if (Game1.CurrentLevel.Zone == Level.Zones.labyrinth)
                {
                    this.startY = 66;
                    this.Size.Y = 300;
                }

                // Jungle birds use offset 132 and row 0 only on overworld row 22 and below Z 1152
                // (18 tiles).
                if (Game1.CurrentLevel.Zone == Level.Zones.jungles && Game1.Globals.OW_Current_Y == 22 && this.Position.Z > 64 * 18)
                {
                    this.startY = 132;
                    Row = 0;
                }
            }

            if (!hide)
            {
                if (this.animation == Animations.Idle)
                {
                    if (this.Timer > 0)
                    {
                        this.Timer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    }
                    else
                    {
                        // When the countdown ends, a new wait of 0 to 4999 ms starts and the bird
                        // hops with upward speed 3. Its facing is chosen at random, mirrored on 4
                        // of 10 outcomes.
                        this.Timer = Game1.RandomNumber.Next(5000);
                        this.Velocity.Y = 3;
                        this.Se = SpriteEffects.None;
                        if (Game1.RandomNumber.Next(10) > 5) this.Se = SpriteEffects.FlipHorizontally;
                    }

                    // Gravity removes 0.5 per update down to -4. A hop starts at 3 and is reduced
                    // before moving, so it climbs 2.5 + 2 + 1.5 + 1 + 0.5 = 7.5 pixels; the clamp
                    // at 0 then lands it.
                    if (Velocity.Y > -4)
                    {
                        this.Velocity.Y -= (0.5f);
                    }

                    this.Position.Y += this.Velocity.Y;
                    if (this.Position.Y < 0)
                    {
                        this.Position.Y = 0;
                        this.Velocity.Y = 0;
                    }

                    if (Vector2.Distance(this.PositionV2(), Game1.player.PositionV2()) < this.Size.Y)
                    {
                        // Flight direction is the angle away from the player, jittered by a random
                        // amount. The new Vector3 also resets Velocity.Y to 0.
                        float rotation = VectorToAngle(new Vector2(Game1.player.Position.X - this.Position.X, Game1.player.Position.Z - this.Position.Z));

                        Vector2 tempVel = AngleToVector(rotation + Game1.RandomFloat(-10, 10, 10)) * -1;
                        this.Velocity = new Vector3(tempVel.X, 0, tempVel.Y);

                        this.animation = Animations.Fly;
                        velVel = 1;
                    }
                }
                else if (this.animation == Animations.Fly)
                {
                    this.Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (this.Timer > 80)
                    {
                        this.Timer = 0;
                        this.Frame++;
                        // Flight frames loop 1 to 4; frame 0 is used only while sitting.
                        if (this.Frame > 4)
                        {
                            this.Frame = 1;
                        }
                    }
                    // Climbs 1 per scaled update up to a height of 300.
                    if (Position.Y < 300)
                    {
                        Position.Y += 1 * Game1.TimeDelta;
                    }

                    if (velVel < 5) velVel += 0.05f * Game1.TimeDelta;
                    this.Position.X += Velocity.X * velVel * Game1.TimeDelta;
                    this.Position.Z += Velocity.Z * velVel * Game1.TimeDelta;

                    if (this.Velocity.X < 0)
                    {
                        this.Se = SpriteEffects.FlipHorizontally;
                    }
                    else if (this.Velocity.X > 0)
                    {
                        this.Se = SpriteEffects.None;
                    }
                }

                // The bottom bound allows an extra 300, matching the maximum flight height that
                // Draw subtracts.
                if (Position.X < -64 || Position.X > Game1.CurrentLevel.Width * 64 + 64 || Position.Z < -64 || Position.Z > Game1.CurrentLevel.Height * 64 + 300)
                {
                    Alive = false;
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            if (!hide || Game1.objectEditor.debugging)
            {
                // The body uses depth Z + 200 + Zdepth. While flying, a 30 percent black shadow is
                // drawn at ground level with depth 5 + Zdepth.
                spriteBatch.Draw(this.Sprite,
                    new Vector2((int)this.Position.X, (int)this.Position.Z - (int)this.Position.Y),
                    new Rectangle((this.TextureOffset.X + Frame * FrameSize.X), this.TextureOffset.Y + startY + Row * FrameSize.Y, FrameSize.X, FrameSize.Y),
                    Color.White,
                    0.0f,
                    Center,
                    Scale,
                    this.Se,
                    this.Position.Z + 200 + this.Zdepth);

                if (this.animation != Animations.Idle || Game1.objectEditor.debugging)
                {
                    spriteBatch.Draw(this.Sprite,
                        new Vector2((int)this.Position.X, (int)this.Position.Z),
                        new Rectangle((this.TextureOffset.X + Frame * FrameSize.X), this.TextureOffset.Y + startY + Row * FrameSize.Y, FrameSize.X, FrameSize.Y),
                        Color.Black * 0.3f,
                        0.0f,
                        Center,
                        this.Scale,
                        (this.Se),
                        5 + this.Zdepth);
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            // This draw's layer depth comes from the camera centre and mouse Y plus 200, not from
            // the position. The labyrinth offset 66 is applied directly here instead of reading
            // startY.
            float mousePos = (int)Game1.Camera.Center.Y - 360 + Input.MousePosition.Y;
            if (Input.IsKeyDown(Keys.LeftShift)) mousePos = (mousePos / 64) * 64;
            if (Input.IsKeyDown(Keys.RightShift)) mousePos = ((mousePos / 64) * 64 + 32f);

            int tY = 0;
            if (Game1.CurrentLevel.Zone == Level.Zones.labyrinth)
            {
                tY = 66;
            }

            spriteBatch.Draw(this.Sprite,
                new Vector2((int)position.X, (int)position.Y),
                new Rectangle(this.TextureOffset.X, this.TextureOffset.Y + tY, FrameSize.X, FrameSize.Y),
                Color.White,
                0.0f,
                Center,
                this.Scale, this.Se,
                mousePos + 200);
        }
    }
}
