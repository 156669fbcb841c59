/*
 * Implements a training archer that may fall in with a landing shockwave, then plays a timed shot
 * animation that fires one DummyArrow before fading out. Update runs either the fall or, once
 * grounded, frame steps every 80 ms. secondCounter makes frames 12-13 and 14-16 loop. direction
 * flips the sprite and aims the arrow.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class DummyArcher : LevelObject
    {
        /// <summary>
        /// Counts animation loops. Frame 13 sends the animation back to 12 three times. The fourth
        /// arrival fires the arrow. Reaching 16 then sends it back to 14 twice, after which the
        /// animation stops at 16.
        /// </summary>
        int secondCounter;
        /// <summary>
        /// A value of 4 flips the sprite and fires toward -X, 3 fires along +Z, and any other value
        /// fires toward +X.
        /// </summary>
        int direction = 0;

        public DummyArcher(Vector3 position, int dir)
        {
            Name = "DummyArcher";
            Position = position;
            Size = new Vector3(10, 16, 8);
            Collidable = true;
            Breakable = true;
            PlayerSlideOff = false;
            Enemy_Collidable = true;
            // Starting at -500 delays the first frame step until more than 580 ms after the fall
            // ends.
            Timer = -500;
            direction = dir;

            if (direction == 4)
            {
                this.Se = SpriteEffects.FlipHorizontally;
            }

            Game1.playSoundCue("blank082");
            
            
            if (Game1.USE_TAOS)
            { this.TextureOffset = Game1.TextureOffsets[Name + ".png"]; }
            else
            {
                Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
            }
        }

        public override void Update(GameTime gameTime)
        {
            if (Position.Y > 0)
            {
                Position.Y -= 12;

                if (Position.Y <= 0)
                {
                    Position.Y = 0;

                    // Removes any other level object at exactly the landed position.
                    for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count(); i++)
                    {
                        if (Game1.CurrentLevel.LevelObjects[i].Position == this.Position && Game1.CurrentLevel.LevelObjects[i] != this)
                        {
                            Game1.CurrentLevel.LevelObjects[i].Alive = false;

                        }
                    }
                    Game1.Particles.Add(new Shockwave(Position, 0, 8, 0));
                    Game1.Camera.Shake(8, 0.95f);
                    Game1.playSoundCue("bombExplode_2");
                    Position.Y = 0;
                }
            }  
            else if (Frame < 16)
            {
                Timer +=  gameTime.ElapsedGameTime.Milliseconds;
                if (Timer > 80)
                {
                    Timer = 0;
                    Frame++;

                    if (Frame==9)
                    { Game1.playSoundCue("blank110"); }
                    if (Frame == 13)
                    {

                        if (secondCounter < 3)
                        {
                            secondCounter++;
                            Frame = 12;
                        }
                        else
                        {
                            Game1.playSoundCue("blank143");
                            Vector3 pos = Position;
                            Vector3 vel = new Vector3(8, 0, 0);
                            if (direction == 4)
                            {
                                vel = vel * -1;
                                // A left-facing arrow also starts 4 units smaller in Z.
                                pos.Z = pos.Z-4;
                            }
                            if (direction == 3)
                            {
                                vel = new Vector3(0, 0, 8);
                            }
                            Game1.Projectiles.Add(new DummyArrow(pos, vel));
                            
                        }
                    }

                    if (Frame == 16)
                    {
                        if (secondCounter < 5)
                        {
                            secondCounter++;
                            Frame = 14;
                        }
                    }
                }
            }

            // Frame 16 only stays set after the last loop, so the fade starts then. It runs at
            // 0.02 per update until Alpha drops below 0.1.
            if (Frame > 15)
            { Alpha -= 0.02f; }
            if (Alpha < 0.1f)
            { this.Alive = false; }

            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Cells are 32x32 in one row, with column Frame. Se carries the horizontal flip, and Y
            // lifts the sprite while it falls.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + Frame * 32, TextureOffset.Y, 32, 32), Color.White*Alpha, 0, new Vector2(16, 22), Scale, Se, Position.Z+Zdepth);

        }

        public void Die()
        {
            this.Alive = false;

            Game1.Particles.Add(new SmokePuff(this.Position, 4, 4, false));
        }

    }
}
