/*
 * Fire_Orb is a fireball that moves by its velocity each update, with wall collision checked per
 * axis, and is struck by player collision every update. It explodes through Die on the update
 * after it becomes Stopped. It is removed silently if it leaves the level bounds.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class Fire_Orb : Projectile
    {
        List<Vector3> oldPositions = new List<Vector3>();
        public Fire_Orb(Vector3 position, Vector3 velocity)
            : base()
        {
            Position = position;
            Velocity = velocity;
            Size = new Point(8, 8);
        }

        public override void Update(GameTime gameTime)
        {
            if (!Stopped)
            {
                // Timer counts milliseconds and resets after more than 80. Frame is not changed
                // here.
                Timer += gameTime.ElapsedGameTime.Milliseconds;
                if (Timer > 80)
                    Timer = 0;
                Position.X += (Velocity.X);
                // X is moved and checked first. If that sets Stopped, the Z step is skipped for
                // this update.
                CollisionX();
                if (!Stopped)
                {
                    Position.Z += (Velocity.Z);
                    CollisionZ();
                }
            }
            else
                Die();

            PlayerCollision();

            // Level width and height are multiplied by 64 to get world units. For example, a
            // 20-tile-wide level ends at X 1280.
            if (Position.X > Game1.CurrentLevel.Width * 64 || Position.X < 0 || Position.Z > Game1.CurrentLevel.Height * 64 || Position.Z < 0)
                Alive = false;

            if (Alpha < .0f)
                Die();


            oldPositions.Insert(0, Position);
            // This caps the history at 35 positions, newest first.
            if (oldPositions.Count > 35)
                oldPositions.RemoveAt(35);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The 48-pixel cell is drawn at scale 8, centred on the orb and raised by its height.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(496+Frame*48, 544, 48, 48), Color.White * Alpha, Rotation, new Vector2(24, 24), 8, Se, Position.Z+1);
        }

        public override void Draw_Lights(SpriteBatch spriteBatch)
        {

            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(496, 496, 48, 48), Color.White*0.3f, Rotation, new Vector2(24, 24), 8, Se, Position.Z+1);
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(496, 496, 48, 48), Color.White*0.3f, Rotation, new Vector2(24, 24), 8, Se, Position.Z+1);
        }

        public override void Die()
        {
            // Setting Alpha to 0 hides any draw that happens before the orb is removed.
            Alive = false;
            Alpha = 0;

            Game1.Particles.Add(new WeirdFireExplosion_S(Position, 4));

        }
    }
}
