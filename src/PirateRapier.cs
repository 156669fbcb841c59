/*
 * A sword-wielding enemy runs a three-state idle, walk and attack machine inside Update, and the
 * state sets both its movement and the sheet row that Draw shows. Timer paces the animation frames
 * and SecondTimer counts down how long the current state lasts. The justAttacked counter spaces
 * strikes apart by state changes and walk cycles rather than by time. A strike starts only when
 * the player is close and in roughly the same horizontal lane, and it lands at most one hit.
 * DamageMe and CollisionPlayer drop the enemy back to idle, and GetNewRotation steers its
 * wandering.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class PirateRapier : Enemy
    {
        enum Animations
        {
            Idle = 0,
            Walk = 1,
            Attack = 2
        }

        /// <summary>
        /// Update branches on this state, and every change to it also sets Row: 0 for idle and
        /// walk, 1 for attack.
        /// </summary>
        Animations animation;
        /// <summary>
        /// A cooldown counted in steps, not time. It is set to 2 when a strike starts and lowered
        /// once when idle ends and once when the walk cycle reaches frame 3. A new strike needs it
        /// below 1, so after a strike idle→walk takes it to 1 and the first walk frame 3 takes it
        /// to 0.
        /// </summary>
        int justAttacked;
        /// <summary>
        /// Limits each swing to one hit on the player; it is cleared both when a strike starts and
        /// when it ends.
        /// </summary>
        bool oncePerStrike;
        bool knockback;
        /// <summary>
        /// Recomputed at the start of every Update and read by Draw to add the overlay at the feet.
        /// </summary>
        bool inwater;

        public PirateRapier(Vector3 position)
        {
            Name         = "PirateRapier";
            Health       = 6;
            Position     = position;
            StartPosition = position;
            Size         = new Vector3(12, 17, 6);

            FrameSize    = new Point(64, 28);
            Center       = new Vector2(32, 22);
            // Twice the 28-pixel frame height, so 56.
            DamageOffset = FrameSize.Y * 2;
            puffOffset   = 16;

            // Starts facing the player by mirroring the sprite when the player is to the left.
            if (Game1.player.Position.X < Position.X)
            {
                Se           = SpriteEffects.FlipHorizontally;
            }

            CollisionInts = new int[] { 1, 17, 19, 21, 22, 25, 26, 27, 31, 37, 40 };
            if (Game1.USE_TAOS) { TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"]; }
            else { Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + Name); }
        }

        public override void Update(GameTime gameTime)
        {        
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
          
            inwater = false;
            // The position maps to a 64-pixel grid cell. The bounds test keeps negative or
            // off-level positions from indexing Grid_Collision, and only a cell holding 30 sets
            // inwater.
            int x = (int)Position.X / 64;
            int y = (int)Position.Z / 64;
            if (x > -1 && y > -1 && x < Game1.CurrentLevel.Width && y < Game1.CurrentLevel.Height)
            {
                if (Game1.CurrentLevel.Grid_Collision[y, x] == 30) { inwater = true; }
            }

            // The state logic runs only while DamageTimer is under 100, but PositionPlusVelocities
            // and BaseUpdate below still run every frame.
            if (DamageTimer < 100)
            {
                if (animation == Animations.Idle)
                {
                    VelocityToZero();

                    // Elapsed milliseconds are scaled by Game1.TimeDelta before being taken off
                    // the timers, as in the other branches.
                    SecondTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (SecondTimer < 1)
                    {
                        justAttacked--;
                        animation = Animations.Walk;
                        Timer     = 0;
                        Velocity  = GetNewVelocity();

                        if (Velocity.X < 0) { Se = SpriteEffects.FlipHorizontally; }
                        else if (Velocity.X > 0) { Se = SpriteEffects.None; }

                        // Within 140 units the enemy faces the player whichever way it walks.
                        if (GetDistanceToPlayer() < 140)
                        {
                            if (Game1.player.Position.X < Position.X)
                            {
                                Se = SpriteEffects.FlipHorizontally;
                            }
                            else
                            {
                                Se = SpriteEffects.None;
                            }
                        }

                        // Sets how long the walk lasts: 7000–10999 ms when the player is inside
                        // AttackRadius.X, otherwise 2000–2999 ms.
                        if (GetDistanceToPlayer() < AttackRadius.X) { SecondTimer = Game1.RandomNumber.Next(7000, 11000); }
                        else { SecondTimer = Game1.RandomNumber.Next(2000, 3000); }
                    }
                }
                else if (animation == Animations.Walk)
                {
                    Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    // Frames advance once more than 100 scaled ms have built up.
                    if (Timer > 100)
                    {
                        Timer = 0;
                        Frame++;

                        if (Velocity.X == 0 && Velocity.Z == 0)
                        {
                            Velocity = GetNewVelocity();
                        }

                        if (Frame == 3)
                        {
                            justAttacked--;
                        }

                        // Frame 9 is tested before the wrap below resets it to 1, so these checks
                        // run twice per cycle while only frames 1–8 are drawn.
                        if (Frame == 4 || Frame == 9)
                        {
                            // Near the player it picks a new direction; farther away it caps the
                            // remaining walk at 1000 ms.
                            if (GetDistanceToPlayer() < AttackRadius.X)
                            {
                                Velocity = GetNewVelocity();
                            }
                            else if (SecondTimer > 1000)
                            {
                                SecondTimer = 1000;
                            }

                            // While the cooldown is still running and the player is close in the
                            // same lane, it reverses its new velocity to back off.
                            if (GetDistanceToPlayer() < 120 && justAttacked > 0 && Position.Z > Game1.player.Position.Z - 16 && Position.Z < Game1.player.Position.Z + 16)
                            {
                                Velocity = GetNewVelocity() * -1;
                            }

                            if (Velocity.X < 0) { Se = SpriteEffects.FlipHorizontally; }
                            else if (Velocity.X > 0) { Se = SpriteEffects.None; }
                            if (GetDistanceToPlayer() < 140)
                            {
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
                        if (Frame > 8) { Frame = 1; }
                    }

                    SecondTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    // When the walk time runs out, the enemy returns to idle for 500–999 ms with
                    // the frame reset.
                    if (SecondTimer < 1)
                    {
                        Timer         = 0;
                        Row           = 0;
                        Frame         = 0;
                        animation     = Animations.Idle;
                        SecondTimer   = Game1.RandomNumber.Next(500, 1000);
                    }

                    // The attack needs the player within 150 units, the cooldown spent and Z
                    // within 16 of the player's Z.
                    if (GetDistanceToPlayer() < 150 && justAttacked < 1 && Position.Z > Game1.player.Position.Z - 16 && Position.Z < Game1.player.Position.Z + 16)
                    {
                        justAttacked = 2;
                        animation    = Animations.Attack;
                        Row          = 1;
                        Frame        = 0;
                        Timer        = 0;
                        SecondTimer  = 0;
                        oncePerStrike = false;
                        knockback = false;
                    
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
                    if (Timer > 70)
                    {
                        Timer = 0;

                        // This check runs before the increment, so it fires once per strike on the
                        // step from frame 1. It plays the sound and lunges toward the player at a
                        // random speed from 5 to 8.
                        if (Frame == 1)
                        {
                            Game1.playSoundCue("slash_3", Position);
                            Velocity = GetVelocityToPlayer(Game1.RandomNumber.Next(5, 9));
                        }
                        Frame++;
                        // The hitbox tests run on frames 1–4 after the increment, and only until
                        // one hits.
                        if (Frame > 0 && Frame < 5 && oncePerStrike == false)
                        {
                            // The hitbox is 24 tall, centred on Z, and runs rightward from X: 96
                            // wide on frames 1 and 4 and 116 on frames 2 and 3.
                            Rectangle damageRectangle = new Rectangle((int)Position.X, (int)Position.Z - 12, 82, 24);
                            if (Frame == 1 || Frame == 4) { damageRectangle.Width = 96; }
                            if (Frame == 2 || Frame == 3) { damageRectangle.Width = 116; }

                            // When the sprite faces left, the box is moved left by its own width
                            // so it mirrors across X.
                            if (Se == SpriteEffects.FlipHorizontally) { damageRectangle.X -= damageRectangle.Width; }

                            if (damageRectangle.Intersects(Game1.player.GetRectangle()))
                            {
                                oncePerStrike = true;
                                Game1.player.DamageMe(Position, 1, 8f);
                                // knockback records whether the player's DamageTimer was still
                                // under 2 right after the hit.
                                if (Game1.player.DamageTimer < 2) { knockback = true; }
                            }
                        }

                        // Frame 5 ends the strike with an idle pause of 500–999 ms, or 1000–1499
                        // ms if the player's DamageTimer is above 0.
                        if (Frame > 4)
                        {
                            Frame       = 0;
                            SecondTimer++;
                            oncePerStrike = false;
                            Timer         = 0;
                            Row           = 0;
                            Frame         = 0;
                            animation     = Animations.Idle;
                            SecondTimer   = Game1.RandomNumber.Next(500, 1000);

                            if (Game1.player.DamageTimer > 0)
                            {
                                SecondTimer = Game1.RandomNumber.Next(1000, 1500);
                            }
                        }
                    }
                }
            }

            // Movement and BaseUpdate run outside the DamageTimer gate.
            PositionPlusVelocities(0.4f);
            BaseUpdate(gameTime.ElapsedGameTime.Milliseconds);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The source column is Frame × 64 and the row is Row × 28 plus DamageHeight. The draw
            // point is lifted by Position.Y, and Position.Z plus Zdepth is used as the layer
            // depth.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + (Frame * FrameSize.X), TextureOffset.Y + DamageHeight + (Row * FrameSize.Y), FrameSize.X, FrameSize.Y), Color.White, 0f, Center, Scale, Se, Position.Z + Zdepth);

            if (inwater)
            {
                // The overlay alternates between two 16-pixel-wide cells by frame parity and is
                // drawn at a depth 0.19 above the body.
                spriteBatch.Draw(Game1.playersprite, new Vector2((int)Position.X, (int)(Position.Z)), new Rectangle(1296 + ((Frame % 2) * 16), 155, 16, 5), Color.White, 0f, new Vector2(8, 1), Scale, Se, Position.Z + Zdepth + 0.19f);
            }
        }

        public override void CollisionPlayer()
        {
            // Touching the player interrupts any state and forces an idle of 1000–1499 ms before
            // the base handling.
            Frame = 0;
            Row = 0;
            animation = Animations.Idle;
            SecondTimer = Game1.RandomNumber.Next(1000, 1500);

            base.CollisionPlayer();
        }

        public override void DamageMe(Vector3 otherPosition, int damage, float force)
        {
            // A hit clears the cooldown, so the enemy can strike as soon as it recovers; it also
            // sets a short 200–599 ms idle.
            Frame = 0;
            Row = 0;
            justAttacked = 0;
            animation = Animations.Idle;
            SecondTimer = Game1.RandomNumber.Next(200, 600);

            base.DamageMe(otherPosition, damage, force);
        }

        public override void HitSomething()
        {
            // Caps the remaining state time at 4000 ms, shortening a long walk.
            if (SecondTimer > 4000)
            {
                SecondTimer = 4000;
            }
        }

        public override float GetNewRotation()
        {
            // The default is a random wander angle.
            float rotation = Game1.RandomFloat(-314, 314);

            // Beyond AttackRadius.X from its start point, the enemy heads back toward that point.
            if (Vector2.Distance(new Vector2((int)Position.X, (int)Position.Z), new Vector2(StartPosition.X, StartPosition.Z)) > AttackRadius.X)
            {
                rotation = VectorToAngle(new Vector2(StartPosition.X - Position.X, StartPosition.Z - Position.Z));
            }


            // Near the player, this overrides the other choices and aims at a spot 84 units beside
            // the player on the enemy's side. For example, with the enemy at X=0 and the player at
            // X=200, the X term is 200−84=116; with the player at X=50 it is −34, so the enemy
            // backs away.
            if (Vector2.Distance(new Vector2((int)Position.X, (int)Position.Z), new Vector2(Game1.player.Position.X, Game1.player.Position.Z)) < AttackRadius.X)
            {
                float xx = 84;
                if (Game1.player.Position.X < Position.X)
                {
                    xx = -84;
                }
                rotation = VectorToAngle(new Vector2(Game1.player.Position.X - (Position.X + xx), Game1.player.Position.Z - Position.Z));
            }

            return rotation;
        }
    }
}
