/*
 * Drives a four-health enemy that walks in short random straight lines and cannot be touched while
 * standing on a water tile. Each Update first reads the collision tile under the crab. A tile
 * value of 21 sets underwater and skips all movement, animation and timers, which also makes
 * DamageMe and PlayerCollision do nothing. Otherwise AttackTimer runs a walk-then-stop cycle,
 * PositionPlusVelocities moves the crab and BaseUpdate runs the shared enemy logic. Draw reads the
 * flag left by the last Update to choose the layer depth.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using System.Linq;


namespace BlossomTales2
{
    public class Crab : Enemy
    {
        /// <summary>
        /// Set again on every Update from the tile under the crab, so DamageMe, PlayerCollision and
        /// Draw see the value from the most recent update.
        /// </summary>
        bool underwater;

        public Crab(Vector3 position)
        {

            Name = "Crab";
            Position = position;
            StartPosition = position;

            Size = new Vector3(14, 15, 10);
            Health = 4;

            DamageOffset = 48; //&& damageheights -------> 16 for frofglog & 48 for crab
            puffOffset = -16; //-8 for froglog & -16 for crab
            CollisionInts = new int[] { 1, 17, 19, 21, 22, 25, 26, 27, 31, 37, 40 };

            // A random start of 0 to 799 ms puts crabs spawned together out of step, so they do
            // not all turn at the same moment.
            AttackTimer = Game1.RandomNumber.Next(800);

            if (Game1.USE_TAOS) { TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"]; }
            else Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + Name);

        }
        /// <summary>
        /// Replaces the constructor's collision list on levels whose name contains "jungles-",
        /// adding the value 30 to it.
        /// </summary>
        public override void Init()
        {
            if (Game1.LevelName.Contains("jungles-"))
            {
                CollisionInts = new int[] { 1, 17, 19, 21, 22, 25, 26, 27, 30, 31, 37, 40 };
            }
        }

        /// <summary>
        /// Reacts only while the crab is near the ground (Y below 2) and not underwater.
        /// DamageVelocity points from the player toward the crab at length 6. AttackTimer at 1200
        /// is past both the 800 stop and the 1000 turn thresholds, so the next non-dazed Update
        /// stops the crab and picks a new direction instead of finishing the current walk.
        /// </summary>
        public override void PlayerCollision(string xz, int damage = 1)
        {
            if (Position.Y < 2 && !underwater)
            {
                float angleToPlayer = VectorToAngle(new Vector2(Position.X - Game1.player.Position.X, Position.Z - Game1.player.Position.Z));
                Vector2 velocity2 = AngleToVector(angleToPlayer) * 6f;
                DamageVelocity = new Vector3(velocity2.X, 0, velocity2.Y);
                AttackTimer = 1200;
                Velocity = Vector3.Zero;

                base.PlayerCollision(xz, damage);
            }
        }

        /// <summary>
        /// Hits are dropped completely while underwater, so the crab can only be hurt on a
        /// non-water tile.
        /// </summary>
        public override void DamageMe(Vector3 otherPosition, int damage, float force)
        {
            if (!underwater)
                base.DamageMe(otherPosition, damage, force);
        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);

            underwater = false;
            // Integer division maps the position to a 64-unit cell, e.g. X 130 and Z 70 give
            // column 2 and row 1. The cast truncates toward zero, so positions between -64 and 0
            // also land in cell 0.
            int MathX = (int)Position.X / 64;
            int MathY = (int)Position.Z / 64;
            // The bounds check keeps the grid lookup in range; a crab outside the level map always
            // counts as dry.
            if (MathX > -1 && MathY > -1 && MathX < Game1.CurrentLevel.Width && MathY < Game1.CurrentLevel.Height)
            {
                // The grid is indexed row first, so Z picks the row and X picks the column.
                if (Game1.CurrentLevel.Grid_Collision[MathY, MathX] == 21)
                {
                    underwater = true;
                }
            }



            // Underwater skips everything below, BaseUpdate included, so the crab stays put with
            // all its timers held until it is on a dry tile again.
            if (!underwater)
            {
                // A GrapplePause of 2 holds the crab until the player's Grappling drops below 1;
                // during that time only BaseUpdate runs.
                if (GrapplePause == 2)
                {
                    if (Game1.player.Grappling < 1f)
                    {
                        GrapplePause = 0;
                    }



                }
                else
                {
                    // The walk animation runs only while DamageTimer is below 1. Frames alternate
                    // between 0 and 1 every 100 ms of scaled time, and a crab with zero velocity
                    // shows frame 0.
                    if (DamageTimer < 1)
                    {
                        Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                        if (Timer > 100)
                        {
                            Timer = 0;
                            Frame++;
                            if (Frame > 1)
                            {
                                Frame = 0;
                            }
                            if (Velocity == Vector3.Zero)
                            {
                                Frame = 0;
                            }
                        }
                    }

                    if (DazedTimer < 1)
                    {
                        // One cycle takes about 1000 ms of scaled time: the crab moves from 0 to
                        // 800, stands from 800 to 1000, and then picks a new direction.
                        AttackTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                        if (AttackTimer > 800)
                        {
                            Velocity = Vector3.Zero;
                        }
                        if (AttackTimer > 1000)
                        {
                            // SecondTimer counts walks. On the sixth crossing it resets without
                            // choosing a direction, so after five walks the crab stands for one
                            // extra full cycle because velocity stays zero from the 800 check.
                            SecondTimer++;
                            if (SecondTimer > 5)
                            {
                                SecondTimer = 0;
                                AttackTimer = 0;
                                // Timer is the frame timer; starting it at -200 makes the next
                                // frame step wait about 300 ms instead of 100.
                                Timer = -200; //longer waiting
                            }
                            else
                            {
                                AttackTimer = 0;
                                Se = SpriteEffects.None;
                                // Next(4) returns 0 to 3. The same value picks the sprite row (3
                                // reuses row 1 mirrored) and, multiplied by a quarter turn, the
                                // walk angle.
                                int direction = Game1.RandomNumber.Next(4);
                                if (direction == 0)
                                {
                                    Row = 0;
                                }
                                else if (direction == 1)
                                {
                                    Row = 1;
                                }
                                else if (direction == 2)
                                {
                                    Row = 2;
                                }
                                else if (direction == 3)
                                {
                                    Row = 1;
                                    Se = SpriteEffects.FlipHorizontally;
                                }

                                float angleToOrigin = direction * (float)(Math.PI / 2); // 90 degrees
                                Vector2 velocity2 = AngleToVector(angleToOrigin) * 3f;
                                // Walking speed is 3 on the ground plane, with no vertical part.
                                Velocity = new Vector3(velocity2.X, 0, velocity2.Y);
                            }
                        }
                    }
                    else
                    {
                        // A dazed crab stops, and its attack timer holds where it is.
                        Velocity = Vector3.Zero;
                    }

                    PositionPlusVelocities(0.4f);
                }
                // Runs during the grapple pause as well as during normal movement.
                BaseUpdate(gameTime.ElapsedGameTime.Milliseconds, 800);

            }
        }


        public override void Draw(SpriteBatch spriteBatch)
        {
            float ypos = Position.Z + Zdepth;

            // Underwater, the depth is a constant 3 plus Zdepth/100 instead of following Z, so the
            // crab no longer sorts by its ground position.
            if (underwater)
            {
                ypos = (3) + Zdepth / 100;
            }
            // Screen Y is Z minus height, so a raised crab draws higher. Frames are 16×16, with
            // Frame picking the column and Row picking the row below the DamageHeight offset, and
            // the origin is at (8,10).
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, ((int)Position.Z - ((int)Position.Y))), new Rectangle(TextureOffset.X + (Frame * 16), TextureOffset.Y + DamageHeight + (Row * 16), 16, 16), Color.White, 0.0f, new Vector2(8, 10), Scale, Se, ypos);

        }

        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            // The layer depth comes from the camera's top edge plus a quarter of the mouse Y, not
            // from the crab's own position.
            float ypos = (int)Game1.Camera.Center.Y - (Game1.CameraHeight / 2) + (Input.MousePosition.Y / 4);

            if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift)) //also, hold shift to snap to 16
                ypos = (float)Math.Floor(ypos / 16) * 16;

            spriteBatch.Draw(Sprite, new Vector2((int)position.X, (int)position.Y), new Rectangle(TextureOffset.X, TextureOffset.Y, 16, 16), Color.White, 0f, new Vector2(8, 10), Scale, SpriteEffects.None, ypos); //I'm looking for a way to make that z depth thing not get crazy small

        }


    }
}
