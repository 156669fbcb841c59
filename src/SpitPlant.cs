/*
 * Drives a plant enemy that wanders slowly in random directions and, when the player is within
 * 300, plays a wind-up and fires a fan of five PlantSpit projectiles toward them. Row is both the
 * state and the sprite row: 0 is wander, 1 is attack. Timer paces frames, AttackTimer times the
 * 1500 ms wander steps, and SecondTimer counts those steps, or the wind-up loops during an attack.
 */
using System;
using BlossomTales2;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class SpitPlant : Enemy
    {
        public SpitPlant(Vector3 position)
        {
            Name = "SpitPlant";
            Position = position;
            StartPosition = position;
            Size = new Vector3(14, 16, 8);
            Health = 4;
            AttackRadius.X = 80;
            DamageOffset = 32;

            if (Game1.USE_TAOS)
            {
                TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"];
            }
            else
            {
                Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + Name);
            }
        }

        public override void Update(GameTime gameTime)
        {
            //Idle
            if (Row == 0)
            {
                // Every 1500 ms of wandering counts one step. From the second step on, the plant
                // attacks if the player is within 300. Otherwise it takes a random heading at
                // speed 1, and it stands still only on the fourth step.
                AttackTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (AttackTimer > 1500)
                {
                    SecondTimer++;
                    if (SecondTimer > 1 && GetDistanceToPlayer() < 300)
                    {
                        SecondTimer = 0;
                        AttackTimer = 0;
                        Timer = 0;
                        Frame = 0;
                        Row = 1;

                        Velocity = Vector3.Zero;
                    }
                    else
                    {
                        AttackTimer = 0;
                        float r = Game1.RandomFloat(-314, 314, 100f);
                        Vector2 nVel = AngleToVector(r) * 1;
                        Velocity = new Vector3(nVel.X, 0, nVel.Y);

                        if (SecondTimer == 4) Velocity = Vector3.Zero;
                    }
                }

                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Timer > 120)
                {
                    Timer = 0;
                    Frame++;
                    if (Frame > 5)
                    {
                        Frame = 0;
                    }
                }
            }
            else if (Row == 1)
            {
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Timer > 100)
                {
                    Timer = 0;
                    Frame++;
                    // SecondTimer starts at 0 here, so frames 0 and 1 loop three times as a
                    // wind-up before frames 2 to 7 play once.
                    if (Frame > 1 && SecondTimer < 3)
                    {
                        SecondTimer++;
                        Frame = 0;
                    }

                    if (Frame == 3) //attack
                    {
                        // This is the angle from the player to the plant; adding π below turns
                        // each shot toward the player. Shot i is offset by i random steps, so the
                        // first flies straight and the rest fan out.
                        float angle = VectorToAngle(new Vector2(
                           Position.X - Game1.player.Position.X, Position.Z - Game1.player.Position.Z));

                        for (int i = 0; i < 5; i++)
                        {
                            float angle2 = angle + i * Game1.RandomFloat(130, 135, 100f);
                            Vector2 vel = AngleToVector(angle2 + (float)Math.PI) * Game1.RandomFloat(300, 700, 100f);
                            Game1.Projectiles.Add(new PlantSpit(Position,
                                new Vector3(vel.X, Game1.RandomFloat(400, 800, 100f), vel.Y)));
                        }
                    }

                    // After the shot the plant returns to wandering with fresh timers and a new
                    // random heading.
                    if (Frame > 7)
                    {
                        Row = 0;
                        Frame = 0;

                        AttackTimer = 0;
                        SecondTimer = 0;

                        float r = Game1.RandomFloat(-314, 314, 100f);
                        Vector2 nVel = AngleToVector(r) * 1;
                        Velocity = new Vector3(nVel.X, 0, nVel.Y);
                    }
                }
            }

            PositionPlusVelocities(0.4f);
            // Y is forced back to 0 after moving, so the plant stays on the ground.
            Position.Y = 0;
            BaseUpdate(gameTime.ElapsedGameTime.Milliseconds, -1);
        }

        /// <summary>
        /// These empty overrides replace the base reactions to being blocked and to touching the
        /// player.
        /// </summary>
        public override void HitSomething()
        {

        }

        public override void CollisionPlayer()
        {

        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Layer depth is Position.Z alone, with no Zdepth added.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y),
                 new Rectangle((int)((float)TextureOffset.X) + Frame * 32,
                     TextureOffset.Y + DamageHeight + Row * 32, 32, 32),
                     Color.White, 0, new Vector2(16, 24), Scale, Se, Position.Z);
        }

        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {

            //Z Sorting ======
            float maxValue = (int)Game1.Camera.Center.Y -
              Game1.CameraHeight / 2 + Input.MousePosition.Y / 4;
            if (Input.IsKeyDown(Keys.LeftShift) || Input.IsKeyDown(Keys.RightShift))
            {
                maxValue = ((maxValue) / 64) * 64;
            }
            //============================

            spriteBatch.Draw(Sprite, new Vector2((int)position.X, (int)position.Y),
                new Rectangle(TextureOffset.X + Frame * 32, TextureOffset.Y, 32, 32), Color.White, 0,
                new Vector2(16, 24), Scale, Se,
                maxValue);
        }
    }
}
