/*
 * Spawns a decorative bird that crosses the level horizontally and draws both a flying sprite and
 * a translucent black shadow on the ground beneath it. The constructor picks the sprite strip and
 * animation speed from the zone number, randomizes depth, row, timer and frame, and sends the bird
 * away from the player's side. Each Update moves the bird, advances its animation, removes it once
 * it is past either level edge, and derives the shadow's alpha and scale from its height.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
namespace BlossomTales2
{
    public class Bird : LevelObject
    {
        /// <summary>
        /// Base height, written back into Position.Y on every Update so the bird holds this
        /// altitude.
        /// </summary>
        float myY;
        private Vector3 targetPosition;
        public int Zone;
        /// <summary>
        /// Milliseconds each animation frame is shown; zones 1 and 4 lower it to 80 and 90.
        /// </summary>
        private int fps = 200;
        /// <summary>
        /// Pixel offset into the sheet where this zone's animation strip starts, added before the
        /// Frame * FrameSize.X step.
        /// </summary>
        private int startX = 0;

        public Bird(Vector3 position, int zone = 0)
        {
            Name = "Bird";
            Position = position;
            Size = new Vector3(64, 0, 64);
            Zone = zone;
            // Zones other than 0, 1 and 4 leave FrameSize and Center unset and keep the 200 ms
            // frame time.
            if (zone == 0)
            {
                FrameSize = new Point(22, 16);
                Center = new Vector2(11f, 6f);
            }
            else if(zone == 1)
            {
                FrameSize = new Point(24, 22);
                Center = new Vector2(12f, 12f);
                fps = 80;
                startX = 44;
            }
            else if (zone == 4)
            {
                FrameSize = new Point(16, 16);
                Center = new Vector2(8f, 8f);
                fps = 90;
                startX = 140;
            }
            // Random depth, row, timer and starting frame keep birds from a single spawn from
            // flapping in lockstep or sorting identically.
            Zdepth = Game1.RandomFloat(0, 1000, 1000f);
            Row = Game1.RandomNumber.Next(3);
            SaveToMap = false;
            Collidable = false;
            Timer = Game1.RandomNumber.Next(200);
            Frame = Game1.RandomNumber.Next(4);

            if (Game1.USE_TAOS)
            {
                TextureOffset = Game1.TextureOffsets[this.Name + ".png"];
            }
            else
            {
                Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + this.Name);
            }

            // A player right of the spawn point sends the bird rightward, unflipped; otherwise it
            // is mirrored and flies left.
            if (Game1.player.Position.X > Position.X)
            {
                Se = SpriteEffects.None;
                targetPosition = new Vector3(Game1.CurrentLevel.Width * 64 + 100, 0f, Position.Z);
                Velocity.X = Game1.RandomFloat(300, 500, 100f);
            }
            else
            {
                Se = SpriteEffects.FlipHorizontally;
                targetPosition = new Vector3(-100, 0f, Position.Z);
                Velocity.X = Game1.RandomFloat(300, 500, 100f) * -1;
            }

            myY = position.Y;
            Alpha = 0.3f;
            // The tween plays forward and back endlessly with sine easing; Update advances it each
            // frame.
            tweener.Tween(this, new { Y = Position.Y + Game1.RandomNumber.Next(30, 40), A = Game1.RandomFloat(400, 500, 100f), L = 0.1f }, Game1.RandomFloat(750, 1500, 1000f)).Repeat().Reflect().Ease(Ease.SineInOut);
        }
        public override void onCollision(string xy, Player entity)
        {

        }
        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
            Position.X += Velocity.X * Game1.TimeDelta;
            // Restores the stored height after the tween step, so altitude stays at myY.
            Position.Y = myY;
            Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
            // Once the accumulated milliseconds pass fps the frame advances, wrapping after 1 in
            // zone 0, after 3 in zone 1 and after 4 in zone 4.
            if (Timer > fps)
            {
                Timer = 0;
                Frame++;
                if (Frame > 1 && Zone == 0)
                    Frame = 0;
                else if (Frame > 3 && Zone == 1)
                    Frame = 0;
                else if (Frame > 4 && Zone == 4)
                    Frame = 0;
            }

            // The bird is dropped once it is 64 pixels beyond either level edge.
            if (Position.X < -64f || Position.X > Game1.CurrentLevel.Width * 64 + 64)
                Alive = false;
            
            // Height sets the shadow: at Y = 130 alpha is 0.35, clamped to 0.25, and scale is
            // 3.35; at Y = 180 alpha 0.1 clamps to 0.15.
            Alpha = 1f - (Position.Y / 200f);
            Scale = 4f - (Position.Y / 200f);
            if (Alpha > 0.25f)
                Alpha = 0.25f;
            if (Alpha < 0.15f)
                Alpha = 0.15f;
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            // The bird is drawn raised by its height at fixed scale 4, its depth including Y so it
            // sorts above its shadow.
            spriteBatch.Draw(
                Sprite, 
                new Vector2((int)Position.X, (int)Position.Z - Position.Y), 
                new Rectangle(TextureOffset.X + startX + Frame * FrameSize.X, TextureOffset.Y + Row * FrameSize.Y, FrameSize.X, FrameSize.Y), 
                Color.White, 
                0, 
                Center, 
                4f, 
                Se, 
                Position.Z + Position.Y + Zdepth
            );
            // The shadow sits at ground position (X, Z), tinted black with the clamped alpha and
            // the height-derived scale.
            spriteBatch.Draw(
                Sprite,
                new Vector2((int)Position.X, (int)Position.Z), 
                new Rectangle(TextureOffset.X + startX + Frame * FrameSize.X, TextureOffset.Y + Row * FrameSize.Y, FrameSize.X, FrameSize.Y), 
                Color.Black * this.Alpha, 
                0, 
                Center, 
                Scale, 
                Se, 
                Position.Z + Zdepth
            );
        }
    }
}
