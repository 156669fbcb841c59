/*
 * Drives a pig enemy that stands, walks in one of four directions and throws a spear when the
 * player lines up with it. Idle waits eight 200 ms ticks, then picks a walk row from Direction and
 * walks for 2 to 3 seconds, building up to speed 2 on one axis. When a walk ends, it returns to
 * Idle with Row shifted by 3 to the matching idle row. While walking, a player within
 * AttackRadius.X and within 64 units on either axis triggers Throw. Throw faces the player,
 * launches a PigsSpear on frame 4 and returns to Idle. HitSomething records the blocked direction
 * so the next walk avoids it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class PigSpear : Enemy
    {
        public PigSpear(Vector3 position)
        {
            Name = "PigSpear";
            Health = 10;
            Position = position;
            StartPosition = position;

            Size = new Vector3(14, 18, 8);
            FrameSize = new Point(44, 38);
            Center = new Vector2(22, 28);
            DamageOffset = FrameSize.Y * 6;
            Direction = 3; // 1 up, 2 Right, 3 down, 4 left

            if (Game1.USE_TAOS)
                TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"];
            else
                Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + Name);
        }

        enum Animations
        {
            Idle, Walk, Throw
        }
        Animations animation;

        /// <summary>
        /// The direction blocked by the last wall hit, or 0 for none; it is used and cleared at the
        /// next switch from Idle to Walk.
        /// </summary>
        int notThisWay;
        

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);

            if (AttackTimer > 0)
                AttackTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);


            if (animation == Animations.Idle)
            {
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Timer > 200)
                {
                    Timer = 0;
                    Frame++;
                    // Frame++ always makes Frame positive here, so this branch runs on every tick.
                    // Idle holds frame 0 while SecondTimer counts ticks up to 7; starting from 0,
                    // the eighth tick begins a walk.
                    if (Frame > 0)
                    {
                        if (SecondTimer < 7)
                        {
                            SecondTimer++;
                            Frame = 0;
                        }
                        else
                        {
                            animation = Animations.Walk;
                            // SecondTimer changes role here: it counts ticks in Idle but holds the
                            // remaining walk time in ms during Walk.
                            SecondTimer = Game1.RandomNumber.Next(2000, 3000);
                            Frame = 0;

                            Se = SpriteEffects.None;
                            if (notThisWay != 0)
                            {
                                // Next(1, 5) yields 1 to 4, redrawn until it differs from the
                                // blocked direction; otherwise Direction changes only when a throw
                                // turns the pig.
                                while (Direction == notThisWay)
                                    Direction = Game1.RandomNumber.Next(1, 5);
                                notThisWay = 0;
                            }

                            if (Direction == 1)
                                Row = 2;
                            else if (Direction == 2)
                                Row = 1;
                            else if (Direction == 3)
                                Row = 0;
                            else if (Direction == 4)
                            {
                                Row = 1;
                                Se = SpriteEffects.FlipHorizontally;
                            }


                        }

                    }
                }
            }
            else if (animation == Animations.Walk)
            {
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Timer > 100)
                {
                    Timer = 0;
                    Frame++;
                    if (Frame > 7)
                        Frame = 0;
                    // Dust spawns on even frames, every 200 ms, scattered ±20 by ±12 around the
                    // pig. It is pushed backward at half the walking velocity plus noise.
                    if ((Frame % 2) == 0)
                        Game1.Particles.Add(new P_Dust(new Vector3(Game1.RandomNumber.Next((int)Position.X - 20, (int)Position.X + 20), 0, Game1.RandomNumber.Next((int)Position.Z - 12, (int)Position.Z + 12)),
                            new Vector3(Velocity.X * -0.5f + Game1.RandomFloat(-100, 100, 80), 0, Velocity.Z * -0.5f + Game1.RandomFloat(-100, 100, 80)),
                            new Vector3(2, 0, 2), Color.White, 0, -12));
                }


                // Speed grows by 1 per update along the walking direction, up to 2.
                if (Direction == 1 && Velocity.Z > -2)
                    Velocity.Z--;
                if (Direction == 3 && Velocity.Z < 2)
                    Velocity.Z++;
                if (Direction == 4 && Velocity.X > -2)
                    Velocity.X--;
                if (Direction == 2 && Velocity.X < 2)
                    Velocity.X++;


                SecondTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (SecondTimer < 0)
                {
                    SecondTimer = 0;
                    animation = Animations.Idle;
                    Frame = 0;
                    Timer = 0;
                    // Walk rows 0, 1 and 2 map to idle rows 3, 4 and 5 and keep the flip, so
                    // walking left (Row 1, flipped) idles in Row 4, flipped.
                    Row += 3;
                }

                // This runs after the timeout check, so a walk that ended this update can still
                // turn into a throw.
                if(GetDistanceToPlayer() < AttackRadius.X)
                {
                    int xDist = (int)(Game1.player.Position.X - Position.X);
                    if (xDist < 0)
                        xDist *= -1;
                    int zDist = (int)(Game1.player.Position.Z - Position.Z);
                    if (zDist < 0)
                        zDist *= -1;
                    // A player within 64 on Z gets a sideways throw on Row 4. Otherwise, a player
                    // within 64 on X gets a downward throw (Row 3) or an upward one (Row 5). The Z
                    // test wins when both hold.
                    if(zDist < 64)
                    {
                        animation = Animations.Throw;
                        Frame = 0;
                        Timer = 0;
                        SecondTimer = 0;
                        Row = 4;
                        Se = SpriteEffects.None;
                        if(Game1.player.Position.X > Position.X)
                        {
                            Direction = 2;
                        }
                        else
                        {
                            Direction = 4;
                            Se = SpriteEffects.FlipHorizontally;
                        }

                    }
                    else if (xDist < 64)
                    {
                        animation = Animations.Throw;
                        Frame = 0;
                        Timer = 0;
                        SecondTimer = 0;
                        Se = SpriteEffects.None;
                        if (Game1.player.Position.Z > Position.Z)
                        {
                            Row = 3;
                            Direction = 3;
                        }
                        else
                        {
                            Row = 5;
                            Direction = 1;
                        }

                    }
                }

            }
            else if (animation == Animations.Throw)
            {
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Timer > 80)
                {
                    Timer = 0;
                    Frame++;

                    if(Frame == 4)
                    {
                        // A negative Timer holds frame 4 for 580 ms before the next frame, since
                        // Timer must climb from −500 past 80.
                        Timer = -500;

                        Vector3 newVelocity = new Vector3(0, 0, 0);
                        Vector3 newPosition = Position;
                        // Sideways spears fly at speed 11 with Z lowered by 4. Vertical spears fly
                        // at 9, shifted 28 left when thrown up and 28 right when thrown down. All
                        // start at height 48 with an upward speed of 2.5.
                        if (Direction == 2)
                        {
                            newVelocity.X = 11;
                            newPosition.Z -= 4;
                        }
                        else if (Direction == 4)
                        {
                            newVelocity.X = -11;
                            newPosition.Z -= 4;
                        }
                        else if (Direction == 1)
                        {
                            newVelocity.Z = -9;
                            newPosition.X -= 28;
                        }
                        else if (Direction == 3)
                        {
                            newVelocity.Z = 9;
                            newPosition.X += 28;
                        }

                        newPosition.Y = 48;
                        newVelocity.Y = 2.5f;

                        Game1.Projectiles.Add(new PigsSpear(newPosition, newVelocity));
                    }

                    // Frames 5 and 6 finish the animation; Idle then restarts its tick count from
                    // 0.
                    if(Frame > 6)
                    {
                        animation = Animations.Idle;
                        Frame = 0;
                        Timer = 0;
                        SecondTimer = 0;
                    }
                }
            }

            VelocityToZero(0.4f);
            PositionPlusVelocities(0.4f);

            BaseUpdate(gameTime.ElapsedGameTime.Milliseconds);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Row picks the sheet row in steps of FrameSize.Y, so Row 5 starts 190 pixels below
            // TextureOffset.Y plus DamageHeight.
            spriteBatch.Draw(Sprite,
                new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y),
                new Rectangle(TextureOffset.X + Frame * FrameSize.X,
                                TextureOffset.Y + DamageHeight + Row * FrameSize.Y,
                                FrameSize.X,
                                FrameSize.Y),
                Color.White, 0, Center, Scale, Se, Position.Z + Zdepth);
        }


        public override void Die()
        {
            
            base.Die();
        }

        public override void DamageMe(Vector3 otherPosition, int damage, float force)
        {
            // Resetting SecondTimer restarts the Idle tick count. During a walk, it makes
            // SecondTimer drop below 0 on the next update with elapsed time, which ends the walk.
            SecondTimer = 0;
            base.DamageMe(otherPosition, damage, force);
        }

        public override void CollisionPlayer()
        {
            SecondTimer = 0;
            base.CollisionPlayer();
        }


        public override void HitSomething()
        {
            // Remembers the blocked direction and cuts the remaining walk time to at most 100 ms;
            // during Idle, SecondTimer is already 7 or less, so the cap has no effect.
            notThisWay = Direction;
            if (SecondTimer > 100)
                SecondTimer = 100;
        }

    }
}
