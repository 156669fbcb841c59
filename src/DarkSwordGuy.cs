/*
 * Runs a sword enemy that wanders, then vanishes in a burst, reappears beside the player and
 * slashes. Update is a state machine on the animation field that only advances while DamageTimer
 * is below 1; velocity decay, facing and movement still run during damage. TeleportOut plays row 1
 * forward and picks a landing spot near the player by testing candidate positions with
 * PositionClear. TeleportIn then plays the same row backward before moving to Attack or Idle.
 * AttackTimer spaces out teleports and slashes, and DamageMe can force an escape teleport.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Input.Touch;

namespace BlossomTales2
{
    public class DarkSwordGuy : Enemy
    {
        enum Animations
        {
            Idle,
            Walk,
            TeleportIn,
            TeleportOut,
            Invisible,
            Attack
        }

        private Animations animation = Animations.Idle;
        Vector3 teleportTo = Vector3.Zero;

        public DarkSwordGuy(Vector3 position)
        {
            Name = "DarkSwordGuy";
            Health = 8;
            Position = position;
            StartPosition = position;
            Size = new Vector3(14, 16, 8);
            FrameSize = new Point(48, 36);
            Center = new Vector2(24, 24);
            DamageOffset = 3 * FrameSize.Y;
            puffOffset = 24;
            // The random starting cooldown of 1200 to 1799 ms delays the first teleport after
            // spawning.
            AttackTimer = Game1.RandomNumber.Next(1200, 1800);

            if (Game1.USE_TAOS)
            {
                TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"];
            }
            else
            {
                Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + Name);
            }
        }

        public override bool CanAttack()
        {
            // Row 1 holds the teleport frames. The result is false on frames 3 to 5, whether the
            // enemy is fading out or fading in.
            if (Row == 1 && Frame > 2)
            {
                return false;
            }

            return true;
        }

        public override void Update(GameTime gameTime)
        {
            // The tweener advances by elapsed seconds on every update, even while damage freezes
            // the state machine below.
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);

            // While DamageTimer is positive, no state advances and the cooldown does not count
            // down.
            if (DamageTimer < 1)
            {
                if (AttackTimer > 0)
                {
                    AttackTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                }

                if (animation == Animations.Idle)
                {
                    Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    // Idle counts 250 ms ticks in SecondTimer. The third tick takes it past 2 and
                    // starts a walk of 1500 to 2999 ms, so a normal pause lasts about 750 ms.
                    if (Timer > 250)
                    {
                        Timer = 0;
                        SecondTimer++;
                        if (SecondTimer > 2)
                        {
                            Velocity = GetNewVelocity(2f);
                            animation = Animations.Walk;
                            Frame = 0;
                            Row = 0;
                            Timer = 0;
                            SecondTimer = Game1.RandomNumber.Next(1500, 3000);
                        }
                    }
                }
                else if (animation == Animations.Walk)
                {
                    SecondTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (Timer > 80)
                    {
                        Timer = 0;

                        Frame++;

                        // Walk frames loop 0 to 3 on 80 ms ticks, and the remaining walk time is
                        // only checked on those ticks.
                        if (Frame > 3)
                        {
                            Frame = 0;
                        }

                        if (SecondTimer < 0)
                        {
                            animation = Animations.Idle;
                            Row = 0;
                            Frame = 0;
                            Timer = 0;
                            SecondTimer = 0;
                        }
                    }

                    // This runs every update. A player within 400 with the cooldown spent stops
                    // the walk and starts a teleport. Apart from DamageMe, walking is the only
                    // state that starts one.
                    if (GetDistanceToPlayer() < 400 && AttackTimer < 1)
                    {
                        Velocity = Vector3.Zero;
                        makeExplosion();
                        Game1.playSoundCue("blank171");
                        animation = Animations.TeleportOut;
                        Row = 1;
                        Frame = 0;
                        Timer = 0;
                    }
                }
                else if (animation == Animations.TeleportOut)
                {
                    Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    // Vanishing frames advance every 60 ms. Relocation happens once frame 5 is
                    // passed, about 360 ms after starting from Timer 0.
                    if (Timer > 60)
                    {
                        Timer = 0;
                        Frame++;

                        if (Frame > 5)
                        {
                            // Candidates are tried in order: 90 px on the far side of the player
                            // with a random depth shift of -12 to 12, then the mirrored side, then
                            // 64 below and 64 above the player in depth. Position is assigned
                            // before each test because GetRectangle reads it, and height is reset
                            // to 0. Example: with the enemy at X 100 and the player at X 200, the
                            // first try is X 290.
                            Vector3 backupPos = Position;
                            Vector2 cloneOffset = new Vector2(-90, Game1.RandomNumber.Next(-12, 13));
                            if (Game1.player.Position.X > Position.X)
                            {
                                cloneOffset.X = 90;
                            }

                            Position = new Vector3(Game1.player.Position.X + cloneOffset.X, 0, Game1.player.Position.Z + cloneOffset.Y);
                            bool posClear = false;
                            if (PositionClear(GetRectangle()))
                            {
                                posClear = true;
                            }

                            if (!posClear)
                            {
                                cloneOffset.X *= -1;
                                Position = new Vector3(Game1.player.Position.X + cloneOffset.X, 0, Game1.player.Position.Z + cloneOffset.Y);
                                if (PositionClear(GetRectangle()))
                                {
                                    posClear = true;
                                }
                            }

                            if (!posClear)
                            {
                                cloneOffset.X = 0;
                                cloneOffset.Y = 64;
                                Position = new Vector3(Game1.player.Position.X + cloneOffset.X, 0, Game1.player.Position.Z + cloneOffset.Y);
                                if (PositionClear(GetRectangle()))
                                {
                                    posClear = true;
                                }
                            }

                            if (!posClear)
                            {
                                cloneOffset.X = 0;
                                cloneOffset.Y = -64;
                                Position = new Vector3(Game1.player.Position.X + cloneOffset.X, 0, Game1.player.Position.Z + cloneOffset.Y);
                                if (PositionClear(GetRectangle()))
                                {
                                    posClear = true;
                                }
                            }
                            // With no clear spot, the enemy returns to where it stood and gets a
                            // 2000 ms cooldown. It still plays the arrival burst and TeleportIn at
                            // that spot.
                            if (!posClear)
                            {
                                Position = backupPos;
                                AttackTimer = 2000;
                            }
                            makeExplosion();

                            Game1.playSoundCue("blank171");

                            // Arrival starts at frame 5, so TeleportIn plays the vanishing frames
                            // in reverse. Facing turns toward the player.
                            animation = Animations.TeleportIn;
                            Row = 1;
                            Frame = 5;
                            Timer = 0;
                            SecondTimer = 0;
                            Se = SpriteEffects.None;
                            if (Game1.player.Position.X < Position.X)
                            {
                                Se = SpriteEffects.FlipHorizontally;
                            }
                        }
                    }
                }
                else if (animation == Animations.TeleportIn)
                {
                    Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (Timer > 60)
                    {
                        Timer = 0;
                        Frame--;
                        if (Frame < 0)
                        {
                            // Once frame 0 has shown, a player within 200 gets a slash starting at
                            // row 2, frame 1. A farther player, for example after a failed
                            // relocation, leaves the enemy idle.
                            if (GetDistanceToPlayer() < 200)
                            {
                                animation = Animations.Attack;
                                Row = 2;
                                Frame = 1;
                                Timer = 0;
                                SecondTimer = 0;
                                Game1.playSoundCue("blank136");
                            }
                            else
                            {
                                animation = Animations.Idle;
                                Row = 0;
                                Frame = 0;
                                Timer = 0;
                                SecondTimer = 0;
                            }
                        }
                    }
                }
                else if (animation == Animations.Attack)
                {
                    Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (Timer > 80)
                    {
                        Timer = 0;
                        Frame++;

                        // Frame 2 lunges toward the player at speed 8. Facing follows velocity
                        // below, so the lunge also decides which side the frame-3 hit box uses.
                        if (Frame == 2)
                        {
                            Velocity = GetVelocityToPlayer(8f);
                        }
                        if (Frame == 3)
                        {
                            // The hit box is 50 tall, centred on the enemy's depth, and reaches 90
                            // px ahead. Facing left, it covers X - 90 to X - 10. It is tested only
                            // on frame 3, so once per slash.
                            Rectangle AttackRectangle = new Rectangle((int)Position.X, (int)Position.Z - 25, 90, 50);
                            if (Se == SpriteEffects.FlipHorizontally)
                            {
                                AttackRectangle = new Rectangle((int)Position.X - 90, (int)Position.Z - 25, 80, 50);
                            }
                            if (AttackRectangle.Intersects(Game1.player.GetRectangle()))
                            {
                                Game1.player.DamageMe(Position, 1, 8f, false);
                            }
                        }
                        // After frame 5, the slash ends in Idle with a 2000 ms cooldown.
                        if (Frame > 5)
                        {
                            animation = Animations.Idle;
                            Row = 0;
                            Frame = 0;
                            Timer = 0;
                            SecondTimer = 0;
                            AttackTimer = 2000;
                        }
                    }
                }
            }

            if (Velocity.X < 0f)
            {
                Se = SpriteEffects.FlipHorizontally;
            }
            else if (Velocity.X > 0f)
            {
                Se = SpriteEffects.None;
            }

            // Walking keeps a steady speed. In every other state velocity brakes, so lunges and
            // knockback taper off.
            if (animation != Animations.Walk)
            {
                VelocityToZero(0.4f);
            }
            PositionPlusVelocities(0.4f);
            BaseUpdate(gameTime.ElapsedGameTime.Milliseconds);
        }

        public void makeExplosion()
        {
            // The burst sits 30 above the current height. On arrival this is called after Position
            // moves, so the second burst marks the landing spot.
            Vector3 spot = new Vector3(Position.X, Position.Y + 30, Position.Z);
            Game1.makeParticleExplosion_Circle(spot, Color.White, 10, 5, 0.25f);
            Game1.makeLightOrb(spot, 10, 0.5f, 0f, 4f);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Every state draws from one grid of 48 by 36 cells chosen by Row and Frame, so the
            // teleport and slash rows share the same Center.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y + DamageHeight + Row * FrameSize.Y, FrameSize.X, FrameSize.Y), Color.White, 0, Center, Scale, Se, Position.Z + Zdepth);
        }

        public override void Die()
        {
            // The Alive guard means repeated calls play the effects and drop an item only once.
            // The base Die is not called.
            if (Alive)
            {
                Alive = false;
                Game1.playSoundCue("poof");
                Game1.Particles.Add(new BlackSmokeA(new Vector3((int)Position.X, (int)Position.Y + puffOffset, (int)Position.Z), 4f, false));
                Game1.dropItem(Position, 1, 25, "none");
            }
        }

        public override void DamageMe(Vector3 otherPosition, int damage, float force)
        {
            base.DamageMe(otherPosition, damage, force);
            // After the base handler, a hit with positive damage has a 4 in 10 chance (values 6 to
            // 9 out of 0 to 9) of an escape teleport. This ignores the cooldown, and Timer -100
            // holds the first frame an extra 100 ms. Otherwise the enemy goes idle with
            // SecondTimer 5, so the next 250 ms tick pushes it past 2 and a walk starts.
            if (Game1.RandomNumber.Next(10) > 5 && damage > 0)
            {
                Velocity = Vector3.Zero;
                makeExplosion();
                animation = Animations.TeleportOut;
                Row = 1;
                Frame = 0;
                Timer = -100;
            }
            else
            {
                animation = Animations.Idle;
                Row = 0;
                Frame = 0;
                Timer = 0;
                SecondTimer = 5;
            }
        }

        public override void CollisionPlayer()
        {
            // Contact drops anything but a slash back to Idle and stops movement in every case. It
            // then defers to the base handler.
            if (animation != Animations.Attack)
            {
                SecondTimer = 0;
                Frame = 0;
                Row = 0;
                animation = Animations.Idle;
            }
            Velocity = Vector3.Zero;
            base.CollisionPlayer();
        }
        public override void HitSomething()
        {
            // A bump caps the remaining walk at 500 ms. Idle tick counts are far below 500, so
            // Idle is unaffected.
            if (SecondTimer > 500)
            {
                SecondTimer = 500;
            }

            base.HitSomething();
        }

        /// <summary>
        /// Returns false if the rectangle overlaps a solid collision tile, an animated collision
        /// area, a collidable level object, another enemy or any puppet. The caller passes this
        /// enemy's own rectangle.
        /// </summary>
        public bool PositionClear(Rectangle area)
        {
            Rectangle rectangle;
            // The grid is indexed [row, column] with 64 px cells, and the area's Y maps to rows.
            // The end indices add 1 so a partly covered cell is included, and then all bounds are
            // clamped. Example: area X 100 to 128 checks columns 1 and 2, since the end is 128 /
            // 64 + 1 = 3.
            int rows = Game1.CurrentLevel.Grid_Collision.GetLength(0);
            int columns = Game1.CurrentLevel.Grid_Collision.GetLength(1);
            int startColumn = area.X / 64;
            int endColumn = area.Right / 64 + 1;
            int startRow = area.Y / 64;
            int endRow = area.Bottom / 64 + 1;
            if (startColumn < 0)
            {
                startColumn = 0;
            }
            if (endColumn > columns)
            {
                endColumn = columns;
            }
            if (startRow < 0)
            {
                startRow = 0;
            }
            if (endRow > rows)
            {
                endRow = rows;
            }
            for (int i = startRow; i < endRow; i++)
            {
                for (int j = startColumn; j < endColumn; j++)
                {
                    // Zero cells are open. The listed values block their whole cell, values 2 to 9
                    // block part of it, and any other positive value does not block here.
                    if (Game1.CurrentLevel.Grid_Collision[i, j] > 0)
                    {
                        if (Game1.CurrentLevel.Grid_Collision[i, j] == 1 || Game1.CurrentLevel.Grid_Collision[i, j] == 19 || Game1.CurrentLevel.Grid_Collision[i, j] == 21 || Game1.CurrentLevel.Grid_Collision[i, j] == 22 || Game1.CurrentLevel.Grid_Collision[i, j] == 25 || Game1.CurrentLevel.Grid_Collision[i, j] == 27 || Game1.CurrentLevel.Grid_Collision[i, j] == 28 || Game1.CurrentLevel.Grid_Collision[i, j] == 37 || Game1.CurrentLevel.Grid_Collision[i, j] == 40)
                        {
                            rectangle = new Rectangle(j * 64, i * 64, 64, 64);
                            if (area.Intersects(rectangle))
                            {
                                return false;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 2)
                        {
                            // Value 2 blocks the top half of the cell, 3 the right half, 4 the
                            // bottom half and 5 the left half.
                            rectangle = new Rectangle(j * 64, i * 64, 64, 32);
                            if (area.Intersects(rectangle))
                            {
                                return false;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 3)
                        {
                            rectangle = new Rectangle(j * 64 + 32, i * 64, 32, 64);
                            if (area.Intersects(rectangle))
                            {
                                return false;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 4)
                        {
                            rectangle = new Rectangle(j * 64, i * 64 + 32, 64, 32);
                            if (area.Intersects(rectangle))
                            {
                                return false;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 5)
                        {
                            rectangle = new Rectangle(j * 64, i * 64, 32, 64);
                            if (area.Intersects(rectangle))
                            {
                                return false;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 6)
                        {
                            // Values 6 to 9 block one 32 px quarter each: top-left, top-right,
                            // bottom-right and bottom-left.
                            rectangle = new Rectangle(j * 64, i * 64, 32, 32);
                            if (area.Intersects(rectangle))
                            {
                                return false;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 7)
                        {
                            rectangle = new Rectangle(j * 64 + 32, i * 64, 32, 32);
                            if (area.Intersects(rectangle))
                            {
                                return false;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 8)
                        {
                            rectangle = new Rectangle(j * 64 + 32, i * 64 + 32, 32, 32);
                            if (area.Intersects(rectangle))
                            {
                                return false;
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[i, j] == 9)
                        {
                            rectangle = new Rectangle(j * 64, i * 64 + 32, 32, 32);
                            if (area.Intersects(rectangle))
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            // Each check returns at the first overlap, so later lists are only scanned when
            // everything before them is clear.
            foreach (Rectangle animRectangle in Game1.CurrentLevel.Coll_Anims)
            {
                if (animRectangle.Intersects(area))
                {
                    return false;
                }
            }
            foreach (LevelObject levelObject in Game1.CurrentLevel.LevelObjects)
            {
                if (levelObject.Collidable)
                {
                    rectangle = levelObject.GetRectangle();
                    if (rectangle.Intersects(area))
                    {
                        return false;
                    }
                }
            }
            foreach (Enemy enemy in Game1.CurrentLevel.Enemies)
            {
                // The reference comparison skips this enemy, which is already standing at the
                // candidate spot being tested.
                if (enemy != this)
                {
                    rectangle = enemy.GetRectangle();
                    if (rectangle.Intersects(area))
                    {
                        return false;
                    }
                }
            }
            // Cutscene puppets are only checked while a cutscene controller exists. Level puppets
            // are checked every time.
            if (Game1.CutSceneController != null)
            {
                foreach (Puppet puppet in Game1.CutSceneController.puppets)
                {
                    rectangle = puppet.GetRectangle();
                    if (rectangle.Intersects(area))
                    {
                        return false;
                    }
                }
            }
            foreach (Puppet levelPuppet in Game1.LOPuppets)
            {
                rectangle = levelPuppet.GetRectangle();
                if (rectangle.Intersects(area))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
