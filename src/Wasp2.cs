/*
 * Drives a flying enemy that hovers at a fixed height and alternates between short random drifts
 * and a burst of diagonal zigzag legs, both paced by the millisecond counter AttackTimer. Update
 * advances the wing animation, steps the mode chosen by the zigzag flag, then leaves movement and
 * shared bookkeeping to the base class. PlayerCollision knocks the wasp away from the player and
 * resets its timing. The Draw overloads render it in the level and as an editor preview, each with
 * a ground shadow.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class Wasp2 : Enemy
    {
        /// <summary>
        /// Zero while drifting randomly, one while zigzagging.
        /// </summary>
        int zigzag;
        /// <summary>
        /// Index 0 to 3 of the last zigzag leg; a new leg never repeats it.
        /// </summary>
        int direction;

        public Wasp2(Vector3 position)
        {
            Name = "Wasp2";

            Position = position;
            // Y is forced to the flying height of 48, while StartPosition below keeps the Y that
            // was passed in.
            Position.Y = 48;
            StartPosition = position;
            Size = new Vector3(12, 16, 10);
            Health = 5;

            // Random start from 0 to 799 ms, so wasps spawned together don't move in step.
            AttackTimer = Game1.RandomNumber.Next(800);

            //Dont include feet in collision detection
            CollisionInts = new int[] { };

            FrameSize = new Point(20, 20);
            Center = new Vector2(10, 8);
            DamageOffset = 20;

            if (Game1.USE_TAOS) TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"];
            else Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + Name);
        }

        public override void PlayerCollision(string xz, int damage = 1)
        {
            //Only reacts to the player at or below its flying height of 48
            if (Position.Y <= 48)
            {
                // The vector runs from the player to the wasp, so the knockback points away from
                // the player.
                float angle = VectorToAngle(new Vector2(Position.X - Game1.player.Position.X, Position.Z - Game1.player.Position.Z));
                Vector2 vel = AngleToVector(angle) * 6;
                DamageVelocity = new Vector3(vel.X, 0, vel.Y);
                // 1200 is past both the 1000 ms drift threshold and the 400 ms zigzag threshold,
                // so the next Update picks a new move at once.
                AttackTimer = 1200;
                Velocity = Vector3.Zero;
                base.PlayerCollision(xz, damage);
            }
        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);

            Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
            if (Timer > 100)
            {
                Timer = 0;
                Frame++;
                if (Frame > 3) Frame = 0;
            }

            AttackTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);

            if (zigzag == 0)
            {
                //Move in random directions
                if (AttackTimer > 800) Velocity = Vector3.Zero;
                if (AttackTimer > 1000)
                {
                    // Counts drift moves: starting from 0 it reaches 4 on the fourth pass, so
                    // three drifts come before a zigzag.
                    SecondTimer++;

                    //Start up and down
                    if (SecondTimer > 3)
                    {
                        SecondTimer = 0;
                        AttackTimer = 0;
                        zigzag = 1;
                    }
                    //Random velocity
                    else
                    {
                        AttackTimer = 0;
                        Se = SpriteEffects.None;

                        // Velocity is zeroed again once AttackTimer passes 800, so each drift
                        // lasts about 800 ms and is followed by a pause of about 200 ms.
                        Velocity = GetNewVelocity(Game1.RandomFloat(250, 350, 100));
                    }
                }
            }
            else
            {
                //Up and Down
                if (AttackTimer > 400)
                {
                    AttackTimer = 0;
                    SecondTimer++;

                    //New random direction
                    int dir = Game1.RandomNumber.Next(4);
                    while (dir == direction) dir = Game1.RandomNumber.Next(4);
                    direction = dir;
                    // dir times 90 degrees plus 45 gives a diagonal, e.g. dir 2 yields 225
                    // degrees.
                    Vector2 vel = AngleToVector((dir * (float)Math.PI / 2) + ((float)Math.PI / 4)) * 4;
                    Velocity = new Vector3(vel.X, 0, vel.Y);

                    // SecondTimer restarts at 0 on entering, so four legs of about 400 ms run and
                    // the fifth pick is cancelled here.
                    if (SecondTimer > 4)
                    {
                        SecondTimer = Game1.RandomNumber.Next(2);
                        zigzag = 0;
                        Velocity = Vector3.Zero;
                    }
                }




            }

            PositionPlusVelocities(0.4f);
            BaseUpdate(gameTime.ElapsedGameTime.Milliseconds, 800);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Drawing at Z minus Y lifts the body by its height; the column comes from Frame and
            // the row offset from DamageHeight.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y + DamageHeight, FrameSize.X, FrameSize.Y), Color.White, 0f, Center, Scale, Se, Position.Z + Zdepth);

            //shadow
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + 4 * FrameSize.X, TextureOffset.Y, FrameSize.X, FrameSize.Y), Color.White * 0.3f, 0f, Center, Scale, Se, 6 + Zdepth);

        }

        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            // Turns the mouse's screen Y into a world Y for layer depth; Shift snaps it down to a
            // multiple of 64, so 150 becomes 128.
            float depth = (int)Game1.Camera.Center.Y - Game1.CameraHeight / 2 + Input.MousePosition.Y;
            if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift)) depth = (int)depth / 64 * 64;

            spriteBatch.Draw(Sprite, new Vector2((int)position.X, (int)position.Y - 48), new Rectangle(TextureOffset.X, TextureOffset.Y, 20, 20), Color.White, 0f, new Vector2(10, 8), Scale, SpriteEffects.None, depth);

            //Shadow
            spriteBatch.Draw(Sprite, new Vector2((int)position.X, (int)position.Y), new Rectangle(TextureOffset.X + 80, TextureOffset.Y, 20, 20), Color.White * 0.3f, 0f, new Vector2(10, 8), Scale, SpriteEffects.None, depth - 1f);

        }
    }
}
