/*
 * Drives a melee enemy that idles, walks and attacks, either heading for the fixed point (830,
 * 540) or closing on the player when near. Update runs a state machine on the animation field.
 * Timer paces sprite frames, SecondTimer bounds how long each phase lasts (and counts swings
 * during an attack), and AttackTimer is the cooldown between attacks. CollisionPlayer, DamageMe
 * and HitSomething reset or trim those same timers from outside Update. Draw picks the sprite cell
 * from Frame, Row and the state, and CollisionX and CollisionZ each resolve one axis against the
 * tile grid, level objects, other enemies, the player and the level edges.
 */
using System;
using System.Linq;
using BlossomTales2;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class PirateSlash2 : Enemy
    {
        /// <summary>
        /// Sets up a 5-health enemy whose Name, "PirateSlash", is also the key used to find its
        /// texture, so changing Name changes which sprite is found. SaveToMap is false and the
        /// attack radius is 800 by 800.
        /// </summary>
        public PirateSlash2(Vector3 position)
        {
            Health = 5;
            Name = "PirateSlash";
            Position = position;
            StartPosition = position;
            // Size feeds the collision code below: every push-out and edge clamp keeps Position
            // Size.X * 2 = 24 units from a wall on X and Size.Z * 2 = 12 on Z.
            Size = new Vector3(12, 17, 6);
            // FrameSize and Center are used only for walk cells; Draw uses fixed 48 by 43 cells
            // and its own origin for the other states.
            FrameSize = new Point(48, 25);
            Center = new Vector2(24, 20);
            DamageOffset = 68;
            puffOffset = 16;
            SaveToMap = false;
            AttackRadius = new Point(800, 800);

            // With USE_TAOS the sprite position comes from an offset stored under
            // "PirateSlash.png" and Sprite is not loaded here; otherwise a separate texture is
            // loaded and TextureOffset is not set in this constructor.
            if (Game1.USE_TAOS)
            {
                TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"];
            }
            else
            {
                Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + Name);
            }
        }

        /// <summary>
        /// Advances the tweener, runs one step of the idle/walk/attack state machine, sets facing,
        /// then moves and calls the base update.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);

            // The state machine only runs while DamageTimer is below 100; otherwise the enemy just
            // keeps its current velocity through the facing, movement and BaseUpdate steps below.
            if(DamageTimer < 100)
            {
                // Elapsed milliseconds are scaled by Game1.TimeDelta and truncated to int; an
                // attack can only start once AttackTimer has dropped below 1.
                if (AttackTimer > 0) AttackTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (animation == Animations.Idle)
                {
                    // Idle damps velocity and counts SecondTimer down; when it runs out the enemy
                    // starts walking.
                    VelocityToZero(0.3f);
                    SecondTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (SecondTimer < 1)
                    {
                        Timer = 0;
                        Row = 0;
                        animation = Animations.Walk;

                        // This velocity is replaced two lines further on by one aimed at (830,
                        // 540).
                        Velocity = GetNewVelocity(2);

                        // Cleared so that a later attack lunges at the player, unless it is set
                        // again on reaching the point.
                        attackingtree = false;
                        // Direction from the enemy to (830, 540) on the X/Z ground plane, scaled
                        // by 3.
                        Vector2 nVel = AngleToVector(VectorToAngle(new Vector2(
                            830f - Position.X, 540f - Position.Z))) * 3;
                        Velocity = new Vector3(nVel.X, 0, nVel.Y);

                        // The walk lasts a random 1500 to 2499 ms; Random.Next excludes its upper
                        // bound.
                        SecondTimer = Game1.RandomNumber.Next(1500, 2500);
                    }
                }
                else if (animation == Animations.Walk) //WALK , MOVE
                {
                    // Walk frames advance every 100 ms through 8 frames.
                    Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (Timer > 100)
                    {
                        Timer = 0;
                        Frame++;
                        if (Frame > 7)
                        {
                            Frame = 0;

                            // Once per full walk cycle, about 800 ms, the enemy re-aims at the
                            // player with speed 2 if they are within 300, so a nearby player pulls
                            // it off its path to the point.
                            if (GetDistanceToPlayer() < 300)
                            {
                                Velocity = GetVelocityToPlayer(2, 0, 0);
                            }
                        }
                    }

                    // The walk times out into a 500 to 999 ms idle.
                    SecondTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    //if guy decides to move away
                    if (SecondTimer < 1)
                    {
                        Timer = 0;
                        Row = 1;
                        Frame = 0;
                        animation = Animations.Idle;

                        SecondTimer = Game1.RandomNumber.Next(500, 1000);
                    }

                    // Positions are truncated to int before measuring. Being within 130 of (830,
                    // 540) takes priority over the player check: the enemy stops, then attacks
                    // with attackingtree set if the cooldown is over, or idles otherwise. Example:
                    // at (900, 600) the distance is about 92, so it stops.
                    if (Vector2.Distance(new Vector2((int)Position.X, (int)Position.Z), new Vector2(830, 540)) < 130)
                    {
                        Velocity = Vector3.Zero;
                        if (AttackTimer < 1)
                        {
                            animation = Animations.Attack;
                            Row = 1;
                            Frame = 0;
                            Timer = 0;
                            // In Attack, SecondTimer counts completed 8-frame swings, so it must
                            // start at 0.
                            SecondTimer = 0;

                            attackingtree = true;
                        }
                        else
                        {
                            Timer = 0;
                            Row = 1;
                            Frame = 0;
                            animation = Animations.Idle;

                            SecondTimer = Game1.RandomNumber.Next(500, 1000);
                        }
                    }
                    else if (GetDistanceToPlayer() < 128 && AttackTimer < 1)
                    {
                        animation = Animations.Attack;
                        Row = 1;
                        Frame = 0;
                        Timer = 0;
                        SecondTimer = 0;
                        if (Game1.player.Position.X < Position.X) Se = SpriteEffects.FlipHorizontally;
                        else Se = SpriteEffects.None;
                    }
                }
                else if (animation == Animations.Attack)
                {
                    // Attack damps velocity more gently than idle and advances a frame every 80
                    // ms.
                    VelocityToZero(0.2f);
                    Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (Timer > 80)
                    {
                        Timer = 0;
                        Frame++;

                        // Frame 3 is the strike: the slash sound plays and, when the target is the
                        // player, the enemy lunges at speed 6. Attacks started at the point get no
                        // lunge.
                        if (Frame == 3)
                        {
                            Game1.playSoundCue("slash_3", Position);
                            if (attackingtree == false)
                            {
                                Velocity = GetVelocityToPlayer(6, 0, 0);
                            }
                        }

                        // Only frames 3 to 5 deal damage, each with its own box in world X/Z.
                        if (Frame > 2 && Frame < 6)
                        {
                            // Frame 3 uses a 64 by 80 box centred on X that reaches 80 above Z;
                            // frame 4 uses an 80 by 70 box to the right; frame 5 uses a 70 by 60
                            // box to the right and below Z.
                            Rectangle rectAttack = new Rectangle((int)Position.X - 32, (int)Position.Z - 80, 64, 80);
                            if (Frame == 4) //swoosh
                            {
                                rectAttack = new Rectangle((int)Position.X, (int)Position.Z - 70, 80, 70);
                            }
                            else if (Frame == 5) //foward
                            {
                                rectAttack = new Rectangle((int)Position.X, (int)Position.Z, 70, 60);
                            }

                            // Facing left mirrors the box by shifting it one width left. Example:
                            // at X 400 on frame 4 the box spans 400 to 480; flipped it spans 320
                            // to 400.
                            if (Se == SpriteEffects.FlipHorizontally) rectAttack.X -= rectAttack.Width;

                            // On contact the player takes 1 damage with force 8. The enemy calls
                            // its own DamageMe with 0 damage and force 4, which skips the reset
                            // branch of the override and runs only the base call. Setting
                            // SecondTimer to 3 ends the attack at the next wrap.
                            if (rectAttack.Intersects(Game1.player.GetRectangle()))
                            {
                                Game1.player.DamageMe(Position, 1, 8f, false);
                                DamageMe(Game1.player.Position, 0, 4f);
                                SecondTimer = 3;
                            }
                        }

                        // Each wrap past frame 7 counts a swing. With no hit SecondTimer goes 1,
                        // 2, 3, so three swings play before the 3000 ms cooldown and a 500 to 999
                        // ms idle. After a hit it goes from 3 to 4, so the attack ends after the
                        // current swing.
                        if (Frame > 7)
                        {
                            Frame = 0;
                            SecondTimer++;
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

            // Outside Attack, facing follows the sign of Velocity.X; zero X velocity keeps the
            // last facing.
            if (animation != Animations.Attack)
            {
                //Flip them
                if (Velocity.X < 0)
                {
                    Se = SpriteEffects.FlipHorizontally;
                }
                else if (Velocity.X > 0)
                {
                    Se = SpriteEffects.None;
                }
            }

            // Movement and the base update run every frame, including while DamageTimer holds the
            // state machine.
            PositionPlusVelocities(0.4f);
            BaseUpdate(gameTime.ElapsedGameTime.Milliseconds, -1);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Walk uses FrameSize cells, with Row picking the cell row; DamageHeight shifts the
            // source Y in both branches.
            if (animation == Animations.Walk)
            {
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y),
                    new Rectangle((int)((float)TextureOffset.X) + Frame * FrameSize.X,
                    TextureOffset.Y + DamageHeight + Row * FrameSize.Y, FrameSize.X, FrameSize.Y),
                    Color.White, 0, Center, Scale, Se, Position.Z + Zdepth);
            }
            else
            {
                // Idle and Attack share 48 by 43 cells starting 25 pixels below the texture offset
                // and ignore Row; the origin is (24, 29).
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y),
                    new Rectangle((int)((float)TextureOffset.X) + Frame * 48,
                    TextureOffset.Y + DamageHeight + 25, 48, 43),
                    Color.White, 0, new Vector2(48 / 2, 29), Scale, Se, Position.Z + Zdepth);
            }
        }

        /// <summary>
        /// Touching the player drops the enemy back to idle for 1000 to 1499 ms before the base
        /// handling runs.
        /// </summary>
        public override void CollisionPlayer()
        {
            Frame = 0;
            Row = 0;
            Timer = 0;
            animation = Animations.Idle;

            SecondTimer = Game1.RandomNumber.Next(1000, 1500);

            base.CollisionPlayer();
        }

        public override void DamageMe(Vector3 otherPosition, int damage, float force)
        {
            // Only real damage interrupts; zero-damage calls, such as the recoil from its own hit,
            // pass straight to the base.
            if (damage > 0)
            {
                Frame = 0;
                Row = 0;
                // Clearing the cooldown means that after the 200 to 499 ms idle and the next walk,
                // it can attack as soon as it is in range.
                AttackTimer = 0;
                animation = Animations.Idle;

                SecondTimer = Game1.RandomNumber.Next(200, 500);
            }

            base.DamageMe(otherPosition, damage, force);
        }

        /// <summary>
        /// Called by the collision code whenever the enemy is pushed back. Capping SecondTimer at
        /// 2000 makes a blocked walk turn to idle within about 2 s; 2400 becomes 2000. During
        /// Attack SecondTimer is a swing count of at most 4, so the cap does nothing there.
        /// </summary>
        public override void HitSomething()
        {
            if (SecondTimer > 2000)
            {
                SecondTimer = 2000;
            }
        }

        /// <summary>
        /// Resolves overlaps on the X axis only, pushing the enemy sideways out of blocking tiles
        /// and then handling objects, enemies, the player and the level edges in that order.
        /// </summary>
        public override void CollisionX()
        {
            // Grid_Collision is indexed [row, column], so GetLength(0) counts tile rows and
            // GetLength(1) counts columns.
            var height = Game1.CurrentLevel.Grid_Collision.GetLength(0);
            var levelWidth = Game1.CurrentLevel.Grid_Collision.GetLength(1);
            // Only a 5 by 5 block of 64-pixel tiles around the enemy is scanned, clamped to the
            // grid. Example: X 300 is in tile 4, so columns 2 to 6 are scanned; near the left edge
            // startX is raised to 0.
            int startX = (int)(Position.X / 64) - 2;
            int endX = (int)(Position.X / 64) + 3;
            int startY = (int)(Position.Z / 64) - 2;
            int endY = (int)(Position.Z / 64) + 3;

            if (startX < 0) startX = 0;
            if (endX > levelWidth) endX = levelWidth;

            if (startY < 0) startY = 0;
            if (endY > height) endY = height;

            Rectangle collisionRect;
            Rectangle mRect = GetRectangle();

            for (int y = startY; y < endY; y++)
            {
                for (int x = startX; x < endX; x++)
                {
                    // Zero means open ground. Values in CollisionInts block the whole tile and are
                    // tested first, so they never reach the shape branches. Values 2 to 9 block
                    // part of a tile: 2 is the top half, 3 the right half, 4 the bottom half, 5
                    // the left half, 6 the top-left quarter, 7 top-right, 8 bottom-right and 9
                    // bottom-left.
                    if (Game1.CurrentLevel.Grid_Collision[y, x] > 0)
                    {
                        if (CollisionInts.Contains(Game1.CurrentLevel.Grid_Collision[y, x]))
                        {
                            collisionRect = new Rectangle(x * 64, y * 64, 64, 64);

                            if (mRect.Intersects(collisionRect))
                            {
                                // The enemy goes to whichever side its position is on, plus Size.X
                                // * 2. Example with Size.X 12 and tile column 10 (640 to 704): X
                                // 690 is past the middle at 672, so it moves to 728; X 650 moves
                                // to 616.
                                if (Position.X > (x * 64) + 32)
                                {
                                    Position.X = (x * 64) + 64 + Size.X * 2;
                                }
                                else
                                {
                                    Position.X = (x * 64) - Size.X * 2;
                                }

                                // Zeroing the X velocity stops it pushing into the same wall on
                                // the next frame.
                                Velocity.X = 0;

                                HitSomething();
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 2)
                        {
                            collisionRect = new Rectangle(x * 64, y * 64, 64, 32);

                            if (mRect.Intersects(collisionRect))
                            {
                                if (Position.X > (x * 64) + 32)
                                {
                                    Position.X = (x * 64) + 64 + Size.X * 2;
                                }
                                else
                                {
                                    Position.X = (x * 64) - Size.X * 2;
                                }

                                Velocity.X = 0;

                                HitSomething();
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 3)
                        {
                            // For the right half, the middle used is 48 pixels into the tile, and
                            // a left push stops 32 - 24 = 8 pixels into the tile.
                            collisionRect = new Rectangle(x * 64 + 32, y * 64, 32, 64);

                            if (mRect.Intersects(collisionRect))
                            {
                                if (Position.X > (x * 64) + 48)
                                {
                                    Position.X = (x * 64) + 64 + Size.X * 2;
                                }
                                else
                                {
                                    Position.X = (x * 64) + 32 - Size.X * 2;
                                }

                                Velocity.X = 0;

                                HitSomething();
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 4)
                        {
                            collisionRect = new Rectangle(x * 64, y * 64 + 32, 64, 32);

                            if (mRect.Intersects(collisionRect))
                            {
                                if (Position.X > (x * 64) + 32)
                                {
                                    Position.X = (x * 64) + 64 + Size.X * 2;
                                }
                                else
                                {
                                    Position.X = (x * 64) - Size.X * 2;
                                }

                                Velocity.X = 0;

                                HitSomething();
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 5)
                        {
                            // For the left half, the middle is 16 pixels in, and a right push
                            // lands 32 + 24 = 56 pixels into the tile.
                            collisionRect = new Rectangle(x * 64, y * 64, 32, 64);

                            if (mRect.Intersects(collisionRect))
                            {
                                if (Position.X > (x * 64) + 16)
                                {
                                    Position.X = (x * 64) + 32 + Size.X * 2;
                                }
                                else
                                {
                                    Position.X = (x * 64) - Size.X * 2;
                                }

                                Velocity.X = 0;

                                HitSomething();
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 6)
                        {
                            collisionRect = new Rectangle(x * 64, y * 64, 32, 32);

                            if (mRect.Intersects(collisionRect))
                            {
                                if (Position.X > (x * 64) + 16)
                                {
                                    Position.X = (x * 64) + 32 + Size.X * 2;
                                }
                                else
                                {
                                    Position.X = (x * 64) - Size.X * 2;
                                }

                                Velocity.X = 0;

                                HitSomething();
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 7)
                        {
                            collisionRect = new Rectangle(x * 64 + 32, y * 64, 32, 32);

                            if (mRect.Intersects(collisionRect))
                            {
                                if (Position.X > (x * 64) + 48)
                                {
                                    Position.X = (x * 64) + 64 + Size.X * 2;
                                }
                                else
                                {
                                    Position.X = (x * 64) + 32 - Size.X * 2;
                                }

                                Velocity.X = 0;

                                HitSomething();
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 8)
                        {
                            collisionRect = new Rectangle(x * 64 + 32, y * 64 + 32, 32, 32);

                            if (mRect.Intersects(collisionRect))
                            {
                                if (Position.X > (x * 64) + 48)
                                {
                                    Position.X = (x * 64) + 64 + Size.X * 2;
                                }
                                else
                                {
                                    Position.X = (x * 64) + 32 - Size.X * 2;
                                }

                                Velocity.X = 0;

                                HitSomething();
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 9)
                        {
                            collisionRect = new Rectangle(x * 64, y * 64 + 32, 32, 32);

                            if (mRect.Intersects(collisionRect))
                            {
                                if (Position.X > (x * 64) + 16)
                                {
                                    Position.X = (x * 64) + 32 + Size.X * 2;
                                }
                                else
                                {
                                    Position.X = (x * 64) - Size.X * 2;
                                }

                                Velocity.X = 0;

                                HitSomething();
                            }
                        }
                    }
                }
            }

            // The tile pushes run first, then level objects, other enemies and the player. The
            // edge clamp comes last, so no earlier push can leave the enemy outside the map.
            LevelObjectColl("x");

            if (CollWithEnemies == true)
            {
                mRect = GetRectangle();

                foreach (Enemy enemy in Game1.CurrentLevel.Enemies)
                {
                    // Enemies with enemy collision off, or with GrapplePause equal to 2, are
                    // ignored. The other enemy resolves the overlap through EnemyCollision, and
                    // this one only trims its timer.
                    if (enemy != this && enemy.CollWithEnemies == true && enemy.GrapplePause != 2)
                    {
                        var cRect = enemy.GetRectangle();

                        if (cRect.Intersects(mRect))
                        {
                            enemy.EnemyCollision("x", this);
                            HitSomething();
                        }
                    }
                }
            }

            PlayerCollisionX();

            //map collision
            if (Position.X < Size.X * 2)
            {
                Position.X = Size.X * 2;
            }

            if (Position.X > (Game1.CurrentLevel.Width * 64) - Size.X * 2)
            {
                Position.X = (Game1.CurrentLevel.Width * 64) - Size.X * 2;
            }
        }

        /// <summary>
        /// Same sequence as CollisionX on the Z axis, with Size.Z * 2 = 12 as clearance and each
        /// shape's vertical middle deciding whether to push up or down.
        /// </summary>
        public override void CollisionZ()
        {
            var height = Game1.CurrentLevel.Grid_Collision.GetLength(0);
            var levelWidth = Game1.CurrentLevel.Grid_Collision.GetLength(1);
            int startX = (int)(Position.X / 64) - 2;
            int endX = (int)(Position.X / 64) + 3;
            int startY = (int)(Position.Z / 64) - 2;
            int endY = (int)(Position.Z / 64) + 3;

            if (startX < 0) startX = 0;
            if (endX > levelWidth) endX = levelWidth;

            if (startY < 0) startY = 0;
            if (endY > height) endY = height;

            Rectangle collisionRect;
            Rectangle mRect = GetRectangle();

            for (int y = startY; y < endY; y++)
            {
                for (int x = startX; x < endX; x++)
                {
                    if (Game1.CurrentLevel.Grid_Collision[y, x] > 0)
                    {
                        if (CollisionInts.Contains(Game1.CurrentLevel.Grid_Collision[y, x]))
                        {
                            collisionRect = new Rectangle(x * 64, y * 64, 64, 64);

                            if (mRect.Intersects(collisionRect))
                            {
                                if (Position.Z > (y * 64) + 32)
                                {
                                    Position.Z = (y * 64) + 64 + Size.Z * 2;
                                }
                                else
                                {
                                    Position.Z = (y * 64) - Size.Z * 2;
                                }

                                Velocity.Z = 0;

                                HitSomething();
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 2)
                        {
                            collisionRect = new Rectangle(x * 64, y * 64, 64, 32);

                            if (mRect.Intersects(collisionRect))
                            {
                                // For the top half, the middle is 16 pixels down; the enemy lands
                                // at 32 + 12 = 44 into the tile, or 12 above it.
                                if (Position.Z > (y * 64) + 16)
                                {
                                    Position.Z = (y * 64) + 32 + Size.Z * 2;
                                }
                                else
                                {
                                    Position.Z = (y * 64) - Size.Z * 2;
                                }

                                Velocity.Z = 0;

                                HitSomething();
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 3)
                        {
                            collisionRect = new Rectangle(x * 64 + 32, y * 64, 32, 64);

                            if (mRect.Intersects(collisionRect))
                            {
                                if (Position.Z > (y * 64) + 32)
                                {
                                    Position.Z = (y * 64) + 64 + Size.Z * 2;
                                }
                                else
                                {
                                    Position.Z = (y * 64) - Size.Z * 2;
                                }

                                Velocity.Z = 0;

                                HitSomething();
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 4)
                        {
                            collisionRect = new Rectangle(x * 64, y * 64 + 32, 64, 32);

                            if (mRect.Intersects(collisionRect))
                            {
                                // For the bottom half, the middle is 48 pixels down; an upward
                                // push stops 32 - 12 = 20 pixels into the tile.
                                if (Position.Z > (y * 64) + 48)
                                {
                                    Position.Z = (y * 64) + 64 + Size.Z * 2;
                                }
                                else
                                {
                                    Position.Z = (y * 64) + 32 - Size.Z * 2;
                                }

                                Velocity.Z = 0;

                                HitSomething();
                            }

                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 5)
                        {
                            collisionRect = new Rectangle(x * 64, y * 64, 32, 64);

                            if (mRect.Intersects(collisionRect))
                            {
                                if (Position.Z > (y * 64) + 32)
                                {
                                    Position.Z = (y * 64) + 64 + Size.Z * 2;
                                }
                                else
                                {
                                    Position.Z = (y * 64) - Size.Z * 2;
                                }

                                Velocity.Z = 0;

                                HitSomething();
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 6)
                        {
                            collisionRect = new Rectangle(x * 64, y * 64, 32, 32);

                            if (mRect.Intersects(collisionRect))
                            {
                                if (Position.Z > (y * 64) + 16)
                                {
                                    Position.Z = (y * 64) + 32 + Size.Z * 2;
                                }
                                else
                                {
                                    Position.Z = (y * 64) - Size.Z * 2;
                                }

                                Velocity.Z = 0;

                                HitSomething();
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 7)
                        {
                            collisionRect = new Rectangle(x * 64 + 32, y * 64, 32, 32);

                            if (mRect.Intersects(collisionRect))
                            {
                                if (Position.Z > (y * 64) + 16)
                                {
                                    Position.Z = (y * 64) + 32 + Size.Z * 2;
                                }
                                else
                                {
                                    Position.Z = (y * 64) - Size.Z * 2;
                                }

                                Velocity.Z = 0;

                                HitSomething();
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 8)
                        {
                            collisionRect = new Rectangle(x * 64 + 32, y * 64 + 32, 32, 32);

                            if (mRect.Intersects(collisionRect))
                            {
                                if (Position.Z > (y * 64) + 48)
                                {
                                    Position.Z = (y * 64) + 64 + Size.Z * 2;
                                }
                                else
                                {
                                    Position.Z = (y * 64) + 32 - Size.Z * 2;
                                }

                                Velocity.Z = 0;

                                HitSomething();
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 9)
                        {
                            collisionRect = new Rectangle(x * 64, y * 64 + 32, 32, 32);

                            if (mRect.Intersects(collisionRect))
                            {
                                if (Position.Z > (y * 64) + 48)
                                {
                                    Position.Z = (y * 64) + 64 + Size.Z * 2;
                                }
                                else
                                {
                                    Position.Z = (y * 64) + 32 - Size.Z * 2;
                                }

                                Velocity.Z = 0;

                                HitSomething();
                            }
                        }
                    }
                }
            }

            LevelObjectColl("z");

            if (CollWithEnemies == true)
            {
                mRect = GetRectangle();

                foreach (Enemy enemy in Game1.CurrentLevel.Enemies)
                {
                    if (enemy != this && enemy.CollWithEnemies == true)
                    {
                        var cRect = enemy.GetRectangle();

                        if (cRect.Intersects(mRect))
                        {
                            enemy.EnemyCollision("z", this);
                            HitSomething();
                        }
                    }
                }
            }

            PlayerCollisionZ();

            //map collision
            if (Position.Z < Size.Z * 2)
            {
                Position.Z = Size.Z * 2;
            }

            if (Position.Z > (Game1.CurrentLevel.Height * 64) - Size.Z * 2)
            {
                Position.Z = (Game1.CurrentLevel.Height * 64) - Size.Z * 2;
            }
        }

        /// <summary>
        /// These are the states Update switches on; Draw gives Walk its own layout and shares one
        /// layout between Idle and Attack.
        /// </summary>
        enum Animations
        {
            Idle,
            Walk,
            Attack
        }
        Animations animation = Animations.Idle;
        /// <summary>
        /// True while an attack was started at (830, 540). It suppresses the frame-3 lunge and is
        /// cleared when idle turns into a walk.
        /// </summary>
        bool attackingtree;
    }
}
