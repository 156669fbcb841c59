/*
 * Spawns a RollingBall at a fixed interval, reusing its inherited Velocity as settings as
 * described in the constructor; the direction setting also rotates the sprite in quarter turns.
 * Update is paused, like the balls, during item pickup and dialogue. Otherwise it counts scaled
 * milliseconds, and each spawn plays a hop sound and a squash bounce.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Linq;

namespace BlossomTales2
{
    public class RollingBallGenerator : LevelObject
    {
        public RollingBallGenerator(Vector3 position)
        {
            Name = "RollingBallGenerator";
            Position = position;
            //X = ball speed
            //Y = spawn interval in milliseconds
            //Z = direction
            Velocity = new Vector3(4, 4 * 1000, 0);
            Size = new Vector3(20, 0, 20);
            Collidable = true;
            Timer = 0;
            FrameSize = new Point(24, 24);
            Center = new Vector2(12);
            if (Game1.USE_TAOS)
            {
                TextureOffset = Game1.TextureOffsets[Name + ".png"];
                // With USE_TAOS the constructor stops after setting the atlas offset, so no
                // separate texture is loaded.
                return;
            }
            Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);

        }//End of constructor

        public override void Update(GameTime gameTime)
        {
            if(Game1.player.CurrentAnimation != Player.Animations.GetItem && Game1.Narrator.DLines.Count < 1 && Game1.Dialoger.DLines.Count < 1)
            {
                tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);

                // Timer resets to zero when it passes the interval, dropping any overshoot; with
                // the default 4000 that is one ball about every 4 scaled seconds.
                Timer += (int)((gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta));
                if(Timer > Velocity.Y)
                {
                    Timer = 0;
                    Game1.playSoundCue("hop_6", Position);
                    bounce(4.3f, 0.1f, 1);

                    Vector3 babyVel = new Vector3(0, 0, 0);
                    // Direction 0 sends the ball down the screen (+Z), 1 left, 2 up and 3 right;
                    // any other value leaves the ball with no X or Z speed.
                    if((int)Velocity.Z == 0)
                    {
                        babyVel = new Vector3(0, 0, Velocity.X);
                    }
                    else if((int)Velocity.Z == 2)
                    {
                        babyVel = new Vector3(0, 0, -Velocity.X);
                    }
                    else if((int)Velocity.Z == 1)
                    {
                        babyVel = new Vector3(-Velocity.X, 0, 0);
                    }
                    else if ((int)Velocity.Z == 3)
                    {
                        babyVel = new Vector3(Velocity.X, 0, 0);
                    }
                    // The ball starts 4 pixels below the generator in Z and is added straight to
                    // the level's object list.
                    Game1.CurrentLevel.LevelObjects.Add(new RollingBall(Position + new Vector3(0, 0, 4), babyVel));
                }
            }
        }//End of update

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Velocity.Z times 90 degrees turns the sprite to face its direction.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X, TextureOffset.Y, FrameSize.X, FrameSize.Y), Color.White, Velocity.Z * (float)Math.PI * 0.5f, Center, Scale, SpriteEffects.None, Position.Z - 64 + Zdepth);
        }//End of draw
    }//End of class
}//End of namespace
