/*
 * A wall that animates between lowered and raised and collides with the player and enemies only
 * while raised. Size.Y is its state: any value above zero means raised, and
 * SingingStoneController.SwitchStuff flips it between 0 and 1. Update sets the collision flags at
 * once and steps Frame toward 6 or back to 0, one sprite column at a time. Draw picks that column
 * from Frame over a base that is always drawn. When the wall stands on a collision cell of value
 * 21 it counts as underwater: collision handling is skipped and it is drawn at a fixed depth.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using GlideUtils;
using System.Threading;
using System.Timers;


namespace BlossomTales2
{
    public class RaisingWall : LevelObject
    {
        /// <summary>
        /// Recomputed at the start of every Update, so it only reflects the cell the wall stands on
        /// this frame.
        /// </summary>
        bool underwater = false;
        public RaisingWall(Vector3 position)
        {
            this.Name = "RaisingWall";
            this.Position = position;
            // Y starts at 0, so a new wall counts as lowered until Size.Y is set above zero.
            this.Size = new Vector3(14, 0, 12);
            this.Enemy_Collidable = true;

            if (Game1.LevelName == "overworld-22x16-cave.tmx")
            {
                this.PlayerSlideOff = false;
            }

            if (Game1.USE_TAOS)
            {
                this.TextureOffset = Game1.TextureOffsets[this.Name + ".png"];
            }
            else
            {
                this.Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + this.Name);
            }

        }


        public override void Init()
        {
            // A wall already raised when Init runs jumps straight to the last frame, so it skips
            // the rising animation and its sound.
            if (this.Size.Y > 0)
                this.Frame = 6;
        }

        public override void onCollision(string xz, Player entity)
        {
            if (this.underwater == false)
            {
                base.onCollision(xz, entity);  
            }
        }
        public override void onCollision(string xz, Enemy enem)
        {
            if (this.underwater == false)
            {
                base.onCollision(xz, enem);
            }

        }

        public override void Update(GameTime gameTime)
        {
            this.underwater = false;
            // The cave level never runs this check, so walls there are never underwater.
            if (Game1.LevelName != "overworld-22x16-cave.tmx")
            {
                // The position is cast to int and divided by 64 to find the grid cell. For
                // example, X 200 and Z 130 give row 2, column 3. The bounds test runs before
                // Grid_Collision is indexed.
                int xx = (int)this.Position.X / 64;
                int zz = (int)this.Position.Z / 64;
                if (xx > -1 && zz > -1 && xx < Game1.CurrentLevel.Width && zz < Game1.CurrentLevel.Height && Game1.CurrentLevel.Grid_Collision[zz, xx] == 21)
                {
                    this.underwater = true;
                }
            }


            if (this.Size.Y > 0)
            {
                //raising
                this.Collidable = true;
                this.Enemy_Collidable = true;
                this.Breakable = true;
                if (this.Frame < 6)
                {
                    // Timer counts milliseconds scaled by TimeDelta, and the wall steps one frame
                    // each time it passes 40, so six steps take roughly 250 ms plus the pause
                    // below.
                    this.Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (this.Timer > 40)
                    {
                        this.Timer = 0;

                        this.Frame += 1;
                        if (this.Frame == 1)
                        {
                            Game1.playSoundCue("pillarUp");
                            // After the first step the timer restarts at a random value from -100
                            // to -1, so the next step waits about 41 to 140 ms.
                            this.Timer = Game1.RandomNumber.Next(-100, 0);
                        }
                    }
                }
            }
            else
            {
                //lowering
                this.Collidable = false;
                this.Enemy_Collidable = false;
                this.Breakable = false;
                if (this.Frame > 0)
                {
                    this.Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (this.Timer > 40)
                    {
                        this.Timer = 0;

                        this.Frame -= 1;
                        // Frame 5 is the first step down from fully raised, so the lowering sound
                        // plays once per descent and is followed by the same random pause.
                        if (this.Frame == 5)
                        {
                            Game1.playSoundCue("pillarDown");
                            this.Timer = Game1.RandomNumber.Next(-100, 0);
                        }
                    }
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            float zdepth = this.Position.Z + this.Zdepth;
            if (this.underwater == true)
            {
                // Underwater walls ignore Z and sit just above the base's 3.06. Zdepth is divided
                // by 100 so it only nudges this depth.
                zdepth = 3.07f + (this.Zdepth / 100);
            }

            if (this.Frame > 0)
            {
                spriteBatch.Draw(this.Sprite, new Vector2((int)this.Position.X, (int)this.Position.Z), new Rectangle(this.TextureOffset.X + (this.Frame * 16), this.TextureOffset.Y + (this.Row * 24), 16, 24), Color.White, 0f, new Vector2(8f, 18f), 4f, SpriteEffects.None, zdepth);
            }

            // Column 0 is the base and is always drawn at 3.06. Each 16x24 cell is scaled by 4 and
            // anchored at (8, 18).
            spriteBatch.Draw(this.Sprite, new Vector2((int)this.Position.X, (int)this.Position.Z), new Rectangle(this.TextureOffset.X, this.TextureOffset.Y + (this.Row * 24), 16, 24), Color.White, 0f, new Vector2(8f, 18f), 4f, SpriteEffects.None, 3.06f);
        }

        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            // In the editor preview, depth comes from the mouse's world Y, which is the camera
            // centre Y minus 360 plus the mouse Y.
            float zz = (int)Game1.Camera.Center.Y - 360 + Input.MousePosition.Y;
            if (Input.IsKeyDown(Keys.LeftAlt) || Input.IsKeyDown(Keys.RightAlt))
                zz = zz / 64f * 64f;
            zz = zz / 4f * 4f;

            spriteBatch.Draw(this.Sprite, new Vector2((int)position.X, (int)position.Y), new Rectangle(this.TextureOffset.X, this.TextureOffset.Y, 16, 24), Color.White, 0f, new Vector2(8f, 18f), 4f, SpriteEffects.None, zz);
        }
    }
}
