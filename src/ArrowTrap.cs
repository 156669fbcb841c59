/*
 * A wall-mounted trap that, once its Frame is set above zero, plays a firing animation and
 * launches one arrow partway through it. Update steps the frame every 80 ms of scaled time, adds a
 * B_Arrow to Game1.Projectiles on frame 4, and returns to frame 0 after frame 6, where it idles
 * until Frame is raised again. Velocity.X holds a facing from 0 to 3 that sets both the arrow's
 * direction and the sprite's rotation in both Draw overloads.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class ArrowTrap : LevelObject
    {
        public ArrowTrap(Vector3 position)
        {
            Name = "ArrowTrap";
            Position = position;
            Size = new Vector3(14, 0, 14);
            FrameSize = new Point(16, 42);
            Center = new Vector2(8, 8);
            if (Game1.USE_TAOS)
                TextureOffset = Game1.TextureOffsets[Name + ".png"];
            else
                Sprite = Game1.content.Load<Texture2D>(@"Sprites/LevelObjects/" + Name);
        }

        public override void Update(GameTime gameTime)
        {
            // Frame 0 is the idle state, and nothing advances until Frame is made nonzero from
            // outside this method.
            if (Frame > 0)
            {
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Timer > 80)
                {
                    Timer = 0;
                    Frame++;
                    // Starting from frame 1, the arrow fires after three 80 ms steps, and
                    // Velocity.Z is reused here as the arrow speed of 8.
                    if (Frame == 4)
                    {
                        Game1.playSoundCue("bow_shoot");
                        B_Arrow arrow = new B_Arrow(new Vector3(Position.X, 24, Position.Z), Vector3.Zero, 99);
                        Velocity.Z = 8;
                        // Facing 0 shoots toward negative Z, 1 toward +X, 2 toward +Z and 3 toward
                        // -X; the two sideways cases also lower the arrow by 20.
                        if (Velocity.X == 0)
                        {
                            arrow.Velocity.Z = -Velocity.Z;
                        }
                        if (Velocity.X == 1)
                        {
                            arrow.Velocity.X = Velocity.Z;
                            arrow.Rotation = (float)Math.PI / 2;
                            arrow.Position.Z += 20;
                        }
                        if (Velocity.X == 2)
                        {
                            arrow.Velocity.Z = Velocity.Z;
                            arrow.Rotation = (float)Math.PI;
                        }
                        if (Velocity.X == 3)
                        {
                            arrow.Velocity.X = -Velocity.Z;
                            arrow.Rotation = -(float)Math.PI / 2;
                            arrow.Position.Z += 20;
                        }
                        arrow.ignoreCollision = 10;
                        // This pushes the arrow five steps ahead so it starts clear of the trap;
                        // for facing 1, it moves 40 units in X.
                        arrow.Position += arrow.Velocity * 5;
                        Game1.Projectiles.Add(arrow);
                    }
                    if (Frame > 6) Frame = 0;
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Rotation is the facing times a quarter turn, minus a half turn, so facing 2 draws
            // unrotated and facing 0 is turned 180 degrees.
            spriteBatch.Draw(
                Sprite,
                new Vector2((int)Position.X, (int)Position.Z),
                new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y, FrameSize.X, FrameSize.Y),
                Color.White, ((float)Math.PI / 2) * (int)Velocity.X - (float)Math.PI, Center, 4f, SpriteEffects.None, 3.313f);
        }

        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            // Layer depth follows the cursor's world Y, which is the camera centre minus 360 plus
            // the mouse Y.
            float y = ((int)Game1.Camera.Center.Y - 360 + Input.MousePosition.Y);
            if (Input.IsKeyDown(Keys.LeftShift))
                y = (y / 64) * 64;
            if (Input.IsKeyDown(Keys.LeftControl))
                y = (y / 64) * 64 + 32;
            spriteBatch.Draw(
                Sprite,
                new Vector2((int)position.X, (int)position.Y),
                new Rectangle(TextureOffset.X, TextureOffset.Y, FrameSize.X, FrameSize.Y),
                Color.White, ((float)Math.PI / 2) * (int)Velocity.X - (float)Math.PI, Center, Scale, Se, y);
        }
    }
}
