/*
 * A slashing enemy runs an idle, walk and attack machine in Update, and the state sets its
 * movement and which sheet region Draw shows. Walking steers toward a player within 300 units.
 * Getting within 128 units once AttackTimer has run out starts a strike. During an attack
 * SecondTimer counts swings rather than time, and after three swings, or one swing that lands, a
 * 3000 ms AttackTimer cooldown starts. Hits taken with positive damage reset it to idle and clear
 * the cooldown.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class PirateSlash : Enemy
    {
        enum Animations
        {
            Idle = 0,
            Walk = 1,
            Attack = 2
        }

        /// <summary>
        /// Draw uses Row only while walking; the other states share a separate 48×43 strip.
        /// </summary>
        Animations animation;
        /// <summary>
        /// Recomputed every Update from the collision grid and read by Draw for the overlay.
        /// </summary>
        bool inwater;

        public PirateSlash(Vector3 position)
        {
            Name         = "PirateSlash";
            Health       = 5;
            Position     = position;
            StartPosition = position;
            Size         = new Vector3(12, 17, 6);

            FrameSize    = new Point(48, 25);
            Center       = new Vector2(24, 20);
            DamageOffset = 68;
            puffOffset   = 16;

            CollisionInts = new int[] { 1, 17, 19, 21, 22, 25, 26, 27, 31, 37, 40 };
            if (Game1.USE_TAOS) { TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"]; }
            else { Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + Name); }
        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);

            inwater = false;
            // The grid cell uses 64-pixel tiles, and the bounds check keeps off-level positions
            // from indexing Grid_Collision.
            int x = (int)Position.X / 64;
            int y = (int)Position.Z / 64;
            if (x > -1 && y > -1 && x < Game1.CurrentLevel.Width && y < Game1.CurrentLevel.Height)
            {
                if (Game1.CurrentLevel.Grid_Collision[y, x] == 30) { inwater = true; }
            }

            // The state logic, including the cooldown countdown, pauses while DamageTimer is 100
            // or more.
            if (DamageTimer < 100)
            {

                if (AttackTimer > 0)
                {
                    AttackTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                }

                if (animation == Animations.Idle)
                {
                    VelocityToZero();

                    SecondTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (SecondTimer < 1)
                    {
                        Timer = 0;
                        Row = 0;
                        animation = Animations.Walk;
                        Velocity = GetNewVelocity();
                        // The walk lasts 1500–2499 ms.
                        SecondTimer = Game1.RandomNumber.Next(1500, 2500);
                    }
                }
                else if (animation == Animations.Walk)
                {
                    Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (Timer > 100)
                    {
                        Timer = 0;

                        Frame++;
                        // The walk has frames 0–7. Each time it wraps, a player within 300 units
                        // pulls the velocity toward them.
                        if (Frame > 7)
                        {
                            Frame = 0;

                            if (GetDistanceToPlayer() < 300)
                            {
                                Velocity = GetVelocityToPlayer();
                            }
                        }

                        if (Velocity.X == 0 && Velocity.Z == 0)
                        {
                            Velocity = GetNewVelocity();
                        }

                    }

                    SecondTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    // When the walk time runs out, the enemy idles for 500–999 ms.
                    if (SecondTimer < 1)
                    {
                        Timer = 0;
                        Row = 1;
                        Frame = 0;
                        animation = Animations.Idle;
                        SecondTimer = Game1.RandomNumber.Next(500, 1000);
                    }

                    // Unlike the walk timeout, this has no lane check: distance under 128 and a
                    // spent cooldown are enough. It is tested after the timeout, so it can
                    // override a switch to idle on the same frame.
                    if (GetDistanceToPlayer() < 128 && AttackTimer < 1)
                    {
                        animation = Animations.Attack;
                        Row = 1;
                        Frame = 0;
                        Timer = 0;
                        SecondTimer = 0;

                        if (Game1.player.Position.X < Position.X)
                        {
                            Se = SpriteEffects.FlipHorizontally;
                        }
                        else
                        {
                            Se = SpriteEffects.None;
                        }
                    }
                }
                else if (animation == Animations.Attack)
                {
                    VelocityToZero(0.2f);

                    Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    // Attack frames step every 80 scaled ms.
                    if (Timer > 80)
                    {
                        Timer = 0;

                        Frame++;

                        // Frame 3 plays the sound and lunges toward the player at speed 6.
                        if (Frame == 3)
                        {
                            Game1.playSoundCue("slash_3", Position);
                            Velocity = GetVelocityToPlayer(6);
                        }

                        // Frames 3–5 each test a different box: 3 is 64×80 centred above X, 4 is
                        // 80×70 forward and above, and 5 is 70×60 forward from Z downward.
                        if (Frame > 2 && Frame < 6)
                        {
                            Rectangle damageRectangle = new Rectangle((int)Position.X - 32, (int)Position.Z - 80, 64, 80);
                            if (Frame == 4) { damageRectangle = new Rectangle((int)Position.X, (int)Position.Z - 70, 80, 70); }
                            else if (Frame == 5) { damageRectangle = new Rectangle((int)Position.X, (int)Position.Z, 70, 60); }

                            // Facing left shifts each box left by its width.
                            if (Se == SpriteEffects.FlipHorizontally) { damageRectangle.X -= damageRectangle.Width; }

                            if (damageRectangle.Intersects(Game1.player.GetRectangle()))
                            {
                                Game1.player.DamageMe(Position, 1, 8f);
                                
                                // Zero damage goes through the base DamageMe for its force of 4
                                // while the override skips its reset. Setting SecondTimer to 3
                                // makes this the last swing.
                                DamageMe(Game1.player.Position, 0, 4f);
                                SecondTimer = 3;
                            }
                        }

                        // SecondTimer starts at 0 when the attack begins and rises once per swing.
                        // Swings end at 1, 2 and 3, so the third ends the attack, as does any
                        // swing after a hit.
                        if (Frame > 7)
                        {
                            Frame = 0;
                            SecondTimer++;

                            if (Game1.player.Position.X < Position.X)
                            {
                                Se = SpriteEffects.FlipHorizontally;
                            }
                            else
                            {
                                Se = SpriteEffects.None;
                            }

                            // Leaving the attack starts the 3000 ms cooldown and a 500–999 ms
                            // idle.
                            if (SecondTimer > 2)
                            {
                                AttackTimer = 3000;
                                Timer = 0;
                                Row = 1;
                                Frame = 0;
                                animation = Animations.Idle;
                                SecondTimer = Game1.RandomNumber.Next(500, 1000);
                            }
                        }
                    }
                }
            }


            // Outside attacks, facing follows the X velocity; during attacks it is fixed at each
            // swing's start and end.
            if (animation != Animations.Attack)
            {
                if (Velocity.X < 0) { Se = SpriteEffects.FlipHorizontally; }
                else if (Velocity.X > 0) { Se = SpriteEffects.None; }

                
            }

            PositionPlusVelocities(0.4f);
            BaseUpdate(gameTime.ElapsedGameTime.Milliseconds);

        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Walk frames come from the grid set by FrameSize and Row.
            if (animation == Animations.Walk)
            {
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + (Frame * FrameSize.X), TextureOffset.Y + DamageHeight + (Row * FrameSize.Y), FrameSize.X, FrameSize.Y), Color.White, 0f, Center, Scale, Se, Position.Z + Zdepth);
            }
            else
            {
                // Idle and attack frames use 48×43 cells 25 pixels down, with origin (24, 29), and
                // ignore Row.
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + (Frame * 48), TextureOffset.Y + DamageHeight + 25, 48, 43), Color.White, 0f, new Vector2(24, 29), Scale, Se, Position.Z + Zdepth);

            }

            if (inwater)
            {
                // The overlay alternates between two 16-pixel cells by frame parity.
                spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X, (int)(Position.Z)), new Rectangle(1296 + ((Frame % 2) * 16), 155, 16, 5), Color.White, 0f, new Vector2(8, 1), Scale, Se, Position.Z + Zdepth + 0.19f);
            }
        }

        public override void CollisionPlayer()
        {
            // Touching the player forces an idle of 1000–1499 ms before the base handling.
            Frame = 0;
            Row = 0;
            Timer = 0;
            animation = Animations.Idle;
            SecondTimer = Game1.RandomNumber.Next(1000, 1500);

            base.CollisionPlayer();
        }

        public override void DamageMe(Vector3 otherPosition, int damage, float force)
        {
            // Only real damage resets the state and cooldown, which lets the zero-damage recoil
            // call above keep the attack running.
            if (damage > 0)
            {
                Frame = 0;
                Row = 0;
                AttackTimer = 0;
                animation = Animations.Idle;
                SecondTimer = Game1.RandomNumber.Next(200, 500);
            }

            base.DamageMe(otherPosition, damage, force);
        }

        public override void HitSomething()
        {
            // Caps the remaining state time at 2000 ms.
            if (SecondTimer > 2000)
            {
                SecondTimer = 2000;
            }
        }
    }
}
