/*
 * A flying enemy held at height 48 that plays a four-frame loop. At the end of each loop it takes
 * a new random heading, unless it recently touched the player, which freezes it for 800 ms. A
 * second Draw overload renders it at a given screen position, with its depth taken from the mouse.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class Wasp : Enemy
    {
        public Wasp(Vector3 position)
        {
            Name = "Wasp";
            Position = position;
            Position.Y = 48;
            StartPosition = position;
            Size = new Vector3(12, 16, 10);
            Health = 3;
            DamageOffset = 20;
            CollisionInts = new int[0];
            FrameSize = new Point(20, 20);
            Center = new Vector2(10, 8);

        	if (Game1.USE_TAOS)
                TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"];
            else
                Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + Name);
        }
        
        public override void CollisionPlayer ()
        {
            // SecondTimer is a millisecond cooldown here: Update counts it down and picks no new
            // heading until it is below 1.
            SecondTimer = 800;
            Velocity = Vector3.Zero;
            base.CollisionPlayer ();
        }
        
        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
            
            // Counted down before the DamageTimer check, so the cooldown still runs while the wasp
            // is hurt.
            if (SecondTimer > 0) SecondTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
            if (DamageTimer < 1)
            {
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                // With frame steps of just over 70 ms across frames 0 to 3, a new heading is
                // considered about every 0.3 s.
                if (Timer > 70)
                {
                    Timer = 0;
                    Frame++;
                    if (Frame > 3)
                    {
                        Frame = 0;
                        if (SecondTimer < 1)
                            Velocity = GetNewVelocity(Game1.RandomFloat(20, 30, 10));
                        
                    }
                }
            }

            PositionPlusVelocities(.4f);
            BaseUpdate(gameTime.ElapsedGameTime.Milliseconds, -1);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(
                Sprite,
                new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), 
                new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y + DamageHeight, FrameSize.X, FrameSize.Y),
                Color.White,
                0f,
                Center,
                Scale,
                Se,
                Position.Z + Zdepth);

            // The shadow uses frame column 4 of the first row at ground Z, with 30% opacity,
            // layered at 6 plus Zdepth.
            spriteBatch.Draw(
                Sprite,
                new Vector2((int)Position.X, (int)Position.Z),
                new Rectangle(TextureOffset.X + 4 * FrameSize.X, TextureOffset.Y, FrameSize.X, FrameSize.Y),
                Color.White * .3f,
                0f,
                Center,
                Scale,
                Se,
                6 + Zdepth);
        }

        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            // Depth is the camera's top edge, Camera.Center.Y minus half of CameraHeight, plus the
            // mouse's screen Y.
            float drawPosY = (int)Game1.Camera.Center.Y - Game1.CameraHeight / 2 + Input.MousePosition.Y;
            if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
                drawPosY = (drawPosY / 64) * 64;
                
        	// The body is drawn 48 pixels above the given position, matching the hover height set
        	// in the constructor, using frame 0 with no flip. The shadow below gets a depth one
        	// lower.
        	spriteBatch.Draw(
                Sprite,
                new Vector2((int)position.X, (int)position.Y - 48),
                new Rectangle(TextureOffset.X, TextureOffset.Y, 20, 20),
                Color.White,
                0f,
                new Vector2(10, 8),
                Scale,
                SpriteEffects.None,
                drawPosY
                );
            spriteBatch.Draw(
                Sprite,
                new Vector2((int)position.X, (int)position.Y),
                new Rectangle(TextureOffset.X + 4 * 20 , TextureOffset.Y, 20, 20),
                Color.White * .3f,
                0f,
                new Vector2(10, 8),
                Scale,
                SpriteEffects.None,
                drawPosY - 1
                );
        }
    }
}
