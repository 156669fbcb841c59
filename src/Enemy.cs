/*
 * Base enemy behaviour for a 2D game laid out on an X/Z ground plane with Y as height: movement,
 * knockback, tile and actor collision, damage flashing, death drops and steering helpers. Movement
 * code moves along X and calls CollisionX, then moves along Z and calls CollisionZ, so each
 * resolver only pushes back along the axis that just moved. DamageMe and UnavoidableDamage set
 * DamageVelocity and DamageTimer. Update or BaseUpdate then count DamageTimer down to drive the
 * hit flash and decide when Die runs. Every collision branch calls HitSomething, which ends a
 * grapple pull, and all of it reads shared Game1 state such as player, CurrentLevel, Particles and
 * RandomNumber.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using System.Linq;

namespace BlossomTales2
{
   public class Enemy : Entity
    {
        /// <summary>
        /// Drives the scale and position tweens started by bounce, bounce1 and jump, and is
        /// advanced by Update with elapsed seconds.
        /// </summary>
        public Tweener tweener = new Tweener();
        public string Name = "";
        
        /// <summary>
        /// Home point. GetNewRotation and GetNewVelocityRandom steer back toward it once the enemy
        /// is farther than AttackRadius.X from it.
        /// </summary>
        public Vector3 StartPosition = Vector3.Zero;
        /// <summary>
        /// Half-width (X) and half-depth (Y, applied to Z) of the attack box from
        /// GetAttackRectangle. The distance checks in GetNewRotation use only X as a radius.
        /// </summary>
        public Point AttackRadius = new Point(400,300);

        public bool SaveToMap = true;

        /// <summary>
        /// Sheet drawn by Draw(spriteBatch, position). Together with TextureOffset, FrameSize and
        /// Center it selects and centres the current frame.
        /// </summary>
        public Texture2D Sprite;
        public Point TextureOffset = Point.Zero;

        public bool CollWithEnemies = true; //set this to false in derived classes if they fall on off tiles
        public bool DrawMe = true;
    
            /// <summary>
            /// Collision-grid codes handled as solid full 64x64 blocks by CollisionX and
            /// CollisionZ. Because this list is checked before the codes 2 to 9, any code listed
            /// here always takes the full-block branch.
            /// </summary>
            public int[] CollisionInts = new int[]{
                1,
                17,	
                19,	
                21,
                22,	
                25,
                26,
                27,
                30,
                31,
                37,
                40,	
                43,	
                44
        };

        //damagetimers are set to 400, which is when the damage flashes turn on, they then count down. 

        public int AttackTimer;
        /// <summary>
        /// Set to 1000 on every Update frame while DamageTimer is positive, and reset to 0 by
        /// FinishGrapplePull.
        /// </summary>
        public int SecondTimer;
        public int WalkTimer;
        public bool DieOnce;
        /// <summary>
        /// SwordSwipeNumber of the last swipe that hit, so WeaponCollision counts each swipe only
        /// once.
        /// </summary>
        public int LastHitNumber;
        /// <summary>
        /// Height offset that BaseUpdate copies into DamageHeight during the flash windows.
        /// </summary>
        public int DamageOffset;
        /// <summary>
        /// Milliseconds left of the dazed state. While it is positive, BaseUpdate spawns a star
        /// particle about every 280 ms.
        /// </summary>
        public int DazedTimer;
        /// <summary>
        /// DazedStarTimer collects elapsed time between stars. DazedStarFrame cycles 0 to 4 and
        /// chooses where across the body the next star appears.
        /// </summary>
        public int DazedStarTimer;
        public int DazedStarFrame;
        /// <summary>
        /// Vertical offset and size passed to the SmokePuff that Die spawns.
        /// </summary>
        public int puffOffset = 0;
        public float puffScale = 4;
        /// <summary>
        /// Grapple state. A nonzero value stops PositionPlusVelocities from moving the enemy, and a
        /// value of 2 also makes CollisionX skip this enemy as an obstacle. HitSomething returns it
        /// to 0 through FinishGrapplePull.
        /// </summary>
        public int GrapplePause = 0;

        /// <summary>
        /// Size of one animation frame on the sheet. Center is the draw origin within that frame.
        /// </summary>
        public Point FrameSize = Point.Zero;
        public Vector2 Center = Vector2.Zero;

        public int ChanceToSpawn = 100;
        public int GrappleOutcome = 1;

        /// <summary>
        /// Starts with the default sheet and a random layer depth from Game1.RandomFloat(10, 999,
        /// 1000).
        /// </summary>
        public Enemy()
        {
            Sprite = Game1.ta_en_1;
            Zdepth = Game1.RandomFloat(10, 999, 1000);

            // On the colosseum level both radii double, so the default 400x300 becomes 800x600 and
            // the attack box grows from 800x600 to 1600x1200.
            if (Game1.LevelName == "colosseum.tmx")
            {
                AttackRadius.X *= 2;
                AttackRadius.Y *= 2;
            }
        }

        /// <summary>
        /// Empty hook that subclasses override for setup.
        /// </summary>
        public virtual void Init() { }

        /// <summary>
        /// A sword hit lands only when the player's swipe counter differs from the one stored, so
        /// one swing that overlaps the enemy on many frames damages it once.
        /// </summary>
        public virtual void WeaponCollision(Vector3 otherPosition, int damage, float force)
        {
            if (LastHitNumber != Game1.player.SwordSwipeNumber)
            {
                LastHitNumber = Game1.player.SwordSwipeNumber;

                DamageMe(otherPosition, damage, force);
            }
        }

        /// <summary>
        /// Ends a grapple pull by clearing GrapplePause, AttackTimer and all velocity. HitSomething
        /// calls it when the enemy touches anything during a pull.
        /// </summary>
        public virtual void FinishGrapplePull()
        {
            GrapplePause = 0;
            AttackTimer = 0;
            Velocity = Vector3.Zero;
        }

        /// <summary>
        /// Generic per-frame update. It steers toward the player, decays knockback, moves along X
        /// then Z with collision after each, applies gravity, and counts down the damage flash.
        /// Timers here use raw ElapsedGameTime milliseconds, not Game1.TimeDelta.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            System.Console.WriteLine("not good - enemy updating base");
           tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);

            // Steering on Z: outside a dead zone of 4 units on either side of the player, speed
            // changes by 0.5 per frame up to a magnitude of 2. Inside the dead zone, speed eases
            // toward 0 by 0.5 per frame.
            if (Game1.player.Position.Z + 4 < Position.Z)
            {
                if (Velocity.Z > -2)
                    Velocity.Z -= 0.5f;
            }
            else if (Game1.player.Position.Z - 4 > Position.Z)
            {
                if (Velocity.Z < 2)
                    Velocity.Z += 0.5f;
            }

            else
            {
                if (Velocity.Z > 0)
                    Velocity.Z -= 0.5f;

                if (Velocity.Z < 0)
                    Velocity.Z += 0.5f;

            }

            // Same steering rule on X, so the enemy approaches diagonally when both axes are out
            // of line.
            if (Game1.player.Position.X + 4 < Position.X)
            {
                if (Velocity.X > -2)
                    Velocity.X -= 0.5f;
            }
            else if (Game1.player.Position.X - 4 > Position.X)
            {
                if (Velocity.X < 2)
                    Velocity.X += 0.5f;
            }
            else
            {
                if (Velocity.X > 0)
                    Velocity.X -= 0.5f;

                if (Velocity.X < 0)
                    Velocity.X += 0.5f;

            }


            // Snaps small speeds to zero. Without this, stepping by 0.5 could leave values that
            // flip sign each frame instead of settling.
            if (Velocity.X > -0.5f && Velocity.X < 0.5f) Velocity.X = 0;
            if (Velocity.Z > -0.5f && Velocity.Z < 0.5f) Velocity.Z = 0;


            // Knockback decays by 0.25 per frame toward zero and is snapped to zero inside ±0.5. A
            // knockback of 3 therefore lasts about 10 frames.
            if (DamageVelocity.X > 0)
                DamageVelocity.X -= .25f;
            if (DamageVelocity.X < 0)
                DamageVelocity.X += .25f;
            if (DamageVelocity.Z > 0)
                DamageVelocity.Z -= .25f;
            if (DamageVelocity.Z < 0)
                DamageVelocity.Z += .25f;

            if (DamageVelocity.Z > -0.5f && DamageVelocity.Z < 0.5f) DamageVelocity.Z = 0;
            if (DamageVelocity.X > -0.5f && DamageVelocity.X < 0.5f) DamageVelocity.X = 0;

            // Hard caps of ±5 on X and ±4 on Z on the enemy's own speed.
            if (Velocity.X > 5) Velocity.X = 5;
            if (Velocity.X < -5) Velocity.X = -5;
            if (Velocity.Z > 4) Velocity.Z = 4;
            if (Velocity.Z < -4) Velocity.Z = -4;

            // While the hit flash runs, the enemy's own X/Z motion stops and only knockback moves
            // it.
            if (DamageTimer > 0)
            {
                Velocity.X = 0;
                Velocity.Z = 0;
            }

            // X is moved and resolved before Z. This lets CollisionX push back purely on X; if
            // both axes moved first, a corner overlap could not tell which axis to undo.
            Position.X += Velocity.X;
            Position.X += DamageVelocity.X;
            CollisionX();

            Position.Z += Velocity.Z;
            Position.Z += DamageVelocity.Z;
            CollisionZ();

            // Gravity adds -0.5 per frame to Y speed and stops at a terminal value of -10.
            if (Velocity.Y > -10)
                Velocity.Y -= 0.5f;

            Position.Y += Velocity.Y;
            Position.Y += DamageVelocity.Y;

            // On landing, Y is clamped to the ground and all of Velocity is cleared, X and Z
            // included, along with vertical knockback.
            if (Position.Y < 0) { Position.Y = 0; Velocity = Vector3.Zero; DamageVelocity.Y = 0; }

            // Faces the direction of X travel. At zero X speed the previous facing is kept.
            if (Velocity.X < 0) Se = SpriteEffects.FlipHorizontally;
            else if (Velocity.X > 0) Se = SpriteEffects.None;
            
            DamageHeight = 0;
            if (DamageTimer > 0)
            {
                DamageTimer -= gameTime.ElapsedGameTime.Milliseconds;

                // The flash shows in 80 ms windows while the timer counts down from 400: on in
                // (320,400), off, on in (160,240), off, on in (0,80).
                if ((DamageTimer > 0 && DamageTimer < 80) || (DamageTimer > 160 && DamageTimer < 240) ||
                    (DamageTimer > 320 && DamageTimer < 400) || (DamageTimer > 480 && DamageTimer < 561))
                    DamageHeight = 13;

                AttackTimer = 1000;
            }

            // This path dies on any negative health. BaseUpdate uses a different rule.
            if (Health < 0) Die();
        }

        /// <summary>
        /// The base draws nothing; subclasses supply their own drawing.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch) { }
        public virtual void Draw_Lights(SpriteBatch spriteBatch) { }
        /// <summary>
        /// Debug overlay drawn only while the enemy editor is debugging and M is held. It is a
        /// faint red rectangle the size of the attack box, centred on the enemy by using
        /// AttackRadius as the origin.
        /// </summary>
        public virtual void DrawAttackRadius(SpriteBatch spriteBatch)
        {
            if (Game1.enemyEditor.debugging)
            {
                if (Input.IsKeyDown(Keys.M))
                spriteBatch.Draw(Game1.square, new Vector2((int)Position.X, (int)Position.Z), 
                    new Rectangle(0, 0, AttackRadius.X * 2, AttackRadius.Y * 2), 
                    Color.Red * 0.2f, 0, new Vector2(AttackRadius.X, AttackRadius.Y), 1, Se, Position.Z + 16);
            }
        }

        /// <summary>
        /// Draws the shadow from the square texture with a Size.X by Size.Z source scaled by 4 and
        /// centred with a half-size origin. That gives the same footprint as GetRectangle. The
        /// layer depth is offset from Zdepth.
        /// </summary>
        public virtual void DrawShadow(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Game1.square, new Vector2((int)Position.X, (int)Position.Z),
                    new Rectangle(0, 0, (int)Size.X, (int)Size.Z), Color.Black * 0.5f, 0, new Vector2((int)Size.X / 2, (int)Size.Z / 2), 4, Se, 5 + Zdepth);
        }

        /// <summary>
        /// Draws the current frame at the given screen position. The source rectangle steps across
        /// the sheet by frame: with TextureOffset.X 0, FrameSize.X 16 and Frame 2, the source
        /// starts at x = 32.
        /// </summary>
        public virtual void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            // The layer depth comes from the mouse cursor's vertical position converted to world
            // space around the camera centre, not from the enemy's own position.
            float realY = ((int)Game1.Camera.Center.Y - 360) + Input.MousePosition.Y;

            if (Input.IsKeyDown(Keys.LeftShift))
                realY = (realY / 64) * 64;

            if (Input.IsKeyDown(Keys.RightShift))
                realY = ((realY / 64) * 64) + 32;

            spriteBatch.Draw(Sprite, new Vector2((int)position.X, (int)position.Y),
                    new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y,FrameSize.X,FrameSize.Y), Color.White, 0, Center, Scale, Se, realY);
        }

        /// <summary>
        /// The Alive guard makes the puff, sound and drops happen once even when Die is called on
        /// several frames.
        /// </summary>
        public virtual void Die()
        {
            if (Alive)
            {
                Alive = false;
                Game1.playSoundCue("poof");
                Game1.Particles.Add(new SmokePuff(new Vector3((int)Position.X, (int)Position.Y + puffOffset, (int)Position.Z), puffScale,puffScale));
                // The listed enemy types, and any level whose name contains "oss", drop nothing.
                if (!(this is DarkReaper) && !(this is Ghost) && !(this is BabyVulture) && !(this is CanyonWorm)
                && !(this is DarkReaper) && !(this is SlimeBarrel) && !(this is Snake) && !(this is CanyonBat) && !(this is OctopusArm)
                && !Game1.LevelName.Contains("oss"))
                {
                    // These three types drop only coins: Next(1, 4) gives 1 to 3 coins.
                    if (this is DarkClock || this is DarkCouch || this is CanyonSkeleton)
                    {
                        Game1.dropItem(Position, Game1.RandomNumber.Next(1, 4), 50, "coin");
                    }
                    else
                    {
                        // Next(10) > 5 is true for 6 to 9, so about 40 percent of deaths drop
                        // "guts" and the rest drop "none". Each death also drops 1 to 3 coins.
                        if (Game1.RandomNumber.Next(10) > 5)
                            Game1.dropItem(Position, 1, 30, "guts");
                        else
                            Game1.dropItem(Position, 1, 40, "none");

                        Game1.dropItem(Position, Game1.RandomNumber.Next(1, 4), 40, "coin");
                    }
                }
            }
        }

        /// <summary>
        /// Collision box centred on the enemy and scaled by 4 from Size. With Position.X 100 and
        /// Size.X 8, it spans x from 84 with a width of 32.
        /// </summary>
        public virtual Rectangle GetRectangle()
        {
            return new Rectangle((int)Position.X - (int)Size.X * 2, (int)Position.Z - (int)Size.Z * 2, (int)Size.X * 4, (int)Size.Z * 4);
        }

        /// <summary>
        /// The collision box grown by 12 on every side. With the example above, it spans x from 72
        /// with a width of 56.
        /// </summary>
        public Rectangle GetDamageRect()
        {
            return new Rectangle((int)Position.X - (int)Size.X * 2 - 12, (int)Position.Z - (int)Size.Z * 2 - 12, (int)Size.X * 4 + 24, (int)Size.Z * 4 + 24);
        }

        /// <summary>
        /// Box of ±AttackRadius around the position. The default 400x300 covers 800x600.
        /// </summary>
        public Rectangle GetAttackRectangle()
        {
            return new Rectangle((int)Position.X - AttackRadius.X, (int)Position.Z - AttackRadius.Y, AttackRadius.X * 2, AttackRadius.Y * 2);
        }

       /// <summary>
       /// Angle convention shared with VectorToAngle: 0 points to negative Z, or up on screen, and
       /// π/2 points to positive X. AngleToVector(π/2) is (1, 0) and AngleToVector(0) is (0, -1).
       /// </summary>
       public Vector2 AngleToVector(float angle)
        {
            return new Vector2((float)System.Math.Sin(angle), -(float)System.Math.Cos(angle));
        }
        /// <summary>
        /// Inverse of AngleToVector. Passing any vector through both gives a unit vector in the
        /// same direction, which is how the callers normalise directions: (10, 0) becomes angle
        /// π/2, then (1, 0).
        /// </summary>
        public float VectorToAngle(Vector2 vector)
        {
            return (float)System.Math.Atan2(vector.X, -vector.Y);
        }

        /// <summary>
        /// Knocks the enemy away from otherPosition with magnitude force times Weight. Example:
        /// enemy at x 100 and hitter at x 90 on the same Z give direction (1, 0), so force 6 yields
        /// DamageVelocity (6·Weight, 0, 0). The gate refuses new hits only while DamageTimer is 400
        /// or more, in effect the frame a 400 was set.
        /// </summary>
        public virtual void DamageMe(Vector3 otherPosition, int damage, float force)
        {
            if (DamageTimer < 400)
            {
                Velocity = Vector3.Zero;
                float a = VectorToAngle(new Vector2(Position.X - otherPosition.X, Position.Z - otherPosition.Z));
                Vector2 speed = AngleToVector(a) * force;
                DamageVelocity = new Vector3(speed.X, 0, speed.Y) * Weight;

                // Adds a small hop when the enemy is near the ground and the hit has force.
                // Velocity was zeroed just above, so the Velocity.Y test always passes here.
                if (Position.Y < 4 && force != 0 && Velocity.Y < 1) Velocity.Y = 5f;

                // Zero damage still knocks back but does not start the flash timer or take health.
                // PlayerCollision relies on this to push with damage 0.
                if (damage > 0)
                {
                    DamageTimer = 400;
                    if (damage == 1)
                    {
                        // A 1-damage hit sets 399, below the 400 gate, so it does not block a hit
                        // on the very next frame.
                        DamageTimer = 399;
                    }
                    Health -= damage;

                    Game1.playSoundCue("blank053");
                }
            }
           
            // Runs even when the gate above refused the hit. Heavy hits, such as the 100 from a
            // mine cart in CollisionPlayer, cancel knockback and set the timer to 199, under 200.
            // BaseUpdate can then call Die at once if health is below 1.
            if(damage > 90)
            {
                DamageVelocity = Vector3.Zero;
                DamageTimer = 199;
            }
        }

        /// <summary>
        /// Like DamageMe, but also gated by CanAttack. It hops whenever force is nonzero,
        /// regardless of height, and has no special case for 1-damage or heavy hits.
        /// </summary>
        public virtual void UnavoidableDamage(Vector3 otherPosition, int damage, float force)
        {
            if (DamageTimer < 400 && CanAttack())
            {
                Velocity = Vector3.Zero;
                float a = VectorToAngle(new Vector2(Position.X - otherPosition.X, Position.Z - otherPosition.Z));
                Vector2 speed = AngleToVector(a) * force;
                DamageVelocity = new Vector3(speed.X, 0, speed.Y) * Weight;

                if (force != 0 && Velocity.Y < 1) Velocity.Y = 5f;

                if (damage > 0)
                {
                    DamageTimer = 400;
                    Health -= damage;

                    Game1.playSoundCue("blank053");
                }
            }
        }

        /// <summary>
        /// Spawns one ground-level dust particle with random drift. Random.Next excludes the upper
        /// bound, so x falls in [X-16, X+16) and z in [Z-4, Z+12), biased toward the lower side of
        /// the body.
        /// </summary>
        public void MakeFootDust()
        {
            int x = Game1.RandomNumber.Next((int)Position.X - 16, (int)Position.X + 16);
            int z = Game1.RandomNumber.Next((int)Position.Z - 4, (int)Position.Z + 12);

            Game1.Particles.Add(new P_Dust(new Vector3(x, 0, z),
                    new Vector3(Game1.RandomFloat(-100, 100, 100), 0, Game1.RandomFloat(-100, 100, 100)), new Vector3(2, 0, 2), Color.White, 0, 0));
        }

        //this is set in the enemies override methods 
        public virtual void FindNewDirection() { }


        /// <summary>
        /// CancelAndComplete first snaps any running tween to its end so two tweens do not fight
        /// over Scale. Scale is then reset to the base of 4, tweened to scaleTo and reflected back.
        /// </summary>
        public virtual void bounce(float scaleTo = 5f, float time = 0.12f, int repeat = 1)
        {
            tweener.CancelAndComplete();
            Scale = 4f;
            tweener.Tween(this, new { Scale = scaleTo }, time).Repeat(repeat).Reflect();
        }

        /// <summary>
        /// Same as bounce but with sine in-out easing and no default arguments.
        /// </summary>
        public void bounce1(float scaleTo, float time, int repeat)
        {
            tweener.CancelAndComplete();
            Scale = 4f;
            tweener.Tween(this, new { Scale = scaleTo }, time).Repeat(repeat).Reflect().Ease(Ease.SineInOut);
        }

        /// <summary>
        /// Tweens Position up by height and back, and Scale with it. height / 50 is integer
        /// division: height 40 gives a target scale of 4, meaning no visible change, while 50 to 99
        /// gives 5. Unlike bounce, running tweens are not cancelled first.
        /// </summary>
        public void jump(int height = 40, float duration = 0.2f)
        {
            GlideUtils.GlideVector3.TweenVector3(tweener, this, "Position", new Vector3(Position.X, Position.Y + height, Position.Z), duration).Repeat(1).Reflect();
            Scale = 4f;
            tweener.Tween(this, new { Scale = 4 + height / 50 }, duration).Repeat(1).Reflect();
        }

        /// <summary>
        /// Pushes the enemy out of an animated blocker on the given axis, toward whichever side of
        /// the blocker's centre it is on. With tile.Y 128 and height 64 the centre is 160, so
        /// Position.Z 170 moves to 192 + Size.Z·2, half the box depth below the tile.
        /// </summary>
        public void AnimTileCollision(string xz, Rectangle tile)
        {
            if (xz == "z")
            {
                if (Position.Z > tile.Y + tile.Height / 2)
                {
                    Position.Z = tile.Bottom + Size.Z * 2;
                }
                else
                {
                    Position.Z = tile.Y - Size.Z * 2;
                }

                Velocity.Z = 0;
            }

            else if (xz == "x")
            {
                if (Position.X > tile.X + tile.Width / 2)
                {
                    Position.X = tile.Right + Size.X * 2;
                }
                else
                {
                    Position.X = tile.X - Size.X * 2;
                }

                Velocity.X = 0;
            }
        }


        /// <summary>
        /// Called when the player moves into this enemy. A player in a mine cart kills it outright.
        /// Otherwise the player, not the enemy, is pushed out on the given axis, so the two boxes
        /// just touch (combined half-sizes apart). The damage parameter is not read.
        /// </summary>
        public virtual void PlayerCollision(string xz, int damage = 1)
        {
            if (Game1.player.InMineCart)
            {
                Health = 0;
                Die();
                return;
            }
            if (xz == "z")
            {
                if (Game1.player.Position.Z > Position.Z)
                {
                    Game1.player.Position.Z = Position.Z + Size.Z * 2 + Game1.player.Size.Z * 2;
                }
                else
                {
                    Game1.player.Position.Z = Position.Z - Size.Z * 2 - Game1.player.Size.Z * 2;
                }

                Game1.player.Velocity.Z = 0;
            }

            else if (xz == "x")
            {
                if (Game1.player.Position.X > Position.X)
                {
                    Game1.player.Position.X = Position.X + Size.X * 2 + Game1.player.Size.X * 2;
                }
                else
                {
                    Game1.player.Position.X = Position.X - Size.X * 2 - Game1.player.Size.X * 2;
                }

                Game1.player.Velocity.X = 0;
            }

            // Except for SpiderSac, contact hurts the player through CollisionPlayer and knocks
            // the enemy back with force 6 and damage 0, so it takes no health. The bounce only
            // starts when Scale is near its base, so repeated contact does not restart a running
            // bounce.
            if (!(this is SpiderSac))
            {
                CollisionPlayer();
                DamageMe(Game1.player.Position, 0, 6);
            
                if(Scale < 4.1f)
                bounce(4.6f, 0.1f);
            }
           
        }

        /// <summary>
        /// Pushes the other enemy, not this one, out of this enemy's box on the given axis and
        /// stops it on that axis. CollisionX and CollisionZ call it on the stationary neighbour
        /// with the mover as argument, so the mover is the one displaced. Both enemies must have
        /// CollWithEnemies set.
        /// </summary>
        public virtual void EnemyCollision(string xz, Enemy enem)
        {
            if (CollWithEnemies && enem.CollWithEnemies)
            {
                if (xz == "z")
                {
                    if (enem.Position.Z > Position.Z)
                    {
                        enem.Position.Z = Position.Z + Size.Z * 2 + enem.Size.Z * 2;
                        enem.Velocity.Z = 0;
                    }
                    else
                    {
                        enem.Position.Z = Position.Z - Size.Z * 2 - enem.Size.Z * 2;
                        enem.Velocity.Z = 0;
                    }
                }

                else if (xz == "x")
                {
                    if (enem.Position.X > Position.X)
                    {
                        enem.Position.X = Position.X + Size.X * 2 + enem.Size.X * 2;
                        enem.Velocity.X = 0;
                    }
                    else
                    {
                        enem.Position.X = Position.X - Size.X * 2 - enem.Size.X * 2;
                        enem.Velocity.X = 0;
                    }
                }
            }

        }

        /// <summary>
        /// Resolves X overlap after an X move. Order: grid tiles, animated blockers, level objects,
        /// other enemies, the player, then the level's outer bounds.
        /// </summary>
        public virtual void CollisionX()
        {
            int levelHeight = Game1.CurrentLevel.Grid_Collision.GetLength(0);
            int levelWidth = Game1.CurrentLevel.Grid_Collision.GetLength(1);

            // Scans a 5x5 tile window around the enemy's cell, from cell-2 to cell+2 (the "to"
            // bound is exclusive), clamped to the grid. Position.X 300 is cell 4, so columns 2 to
            // 6 are checked.
            int fromX = (int)(Position.X / 64) - 2;
            int toX = (int)(Position.X / 64) + 3;
            int fromZ = (int)( Position.Z / 64) - 2;
            int toZ = (int)(Position.Z / 64) + 3;

            if (fromX < 0) fromX = 0;
            if (toX > levelWidth) toX = levelWidth;
            if (fromZ < 0) fromZ = 0;
            if (toZ > levelHeight) toZ = levelHeight;

            Rectangle tileRec;
            #region Tile Collision
            Rectangle rect = GetRectangle();
            for (int t = fromZ; t < toZ; t++)
            {
                for (int i = fromX; i < toX; i++)
                {
                    // The grid is indexed [row = Z tile, column = X tile]. Codes 2 to 9 are
                    // partial shapes: 2 top half, 3 right half, 4 bottom half, 5 left half, 6 to 9
                    // the top-left, top-right, bottom-right and bottom-left quarters. Unlisted
                    // codes are ignored.
                    if (Game1.CurrentLevel.Grid_Collision[t, i] > 0)
                    {

                        if (CollisionInts.Contains(Game1.CurrentLevel.Grid_Collision[t, i]))
                        {
                            tileRec = new Rectangle(i * 64, t * 64, 64, 64);

                            if (rect.Intersects(tileRec))
                            {
                                // Pushes to whichever side of the block's centre the enemy is on.
                                // For column 3 the centre is 224, so Position.X 230 moves to 256 +
                                // Size.X·2 and 220 moves to 192 - Size.X·2.
                                if (Position.X > i * 64 + 32) Position.X = (i * 64) + 64+ Size.X * 2;
                                else Position.X = (i * 64)  - Size.X * 2;
                                Velocity.X = 0;

                                HitSomething();
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[t, i] == 2)
                        {
                            tileRec = new Rectangle(i * 64, t * 64, 64, 32);
                            if (rect.Intersects(tileRec))
                            {
                                // The top half spans the full tile width, so the X push uses the
                                // same full-width edges as a full block.
                                if (Position.X > i * 64 + 32) Position.X = (i * 64) + 64 + Size.X * 2;
                                else Position.X = (i * 64) - Size.X * 2;
                                Velocity.X = 0;

                                HitSomething();
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[t, i] == 3)
                        {
                            tileRec = new Rectangle(i * 64 + 32, t * 64, 32, 64);
                            if (rect.Intersects(tileRec))
                            {
                                // A right-half shape spans x 32 to 64 within the tile, so its
                                // centre is at +48 and the near edge at +32.
                                if (Position.X > i * 64 + 48) Position.X = (i * 64) + 64 + Size.X * 2;
                                else Position.X = (i * 64) + 32 - Size.X * 2;
                                Velocity.X = 0;

                                HitSomething();
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[t, i] == 4)
                        {
                            tileRec = new Rectangle(i * 64, t * 64 + 32, 64, 32);
                            if (rect.Intersects(tileRec))
                            {
                                if (Position.X > i * 64 + 32) Position.X = (i * 64) + 64 + Size.X * 2;
                                else Position.X = (i * 64) - Size.X * 2;
                                Velocity.X = 0;

                                HitSomething();
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[t, i] == 5)
                        {
                            tileRec = new Rectangle(i * 64, t * 64, 32, 64);
                            if (rect.Intersects(tileRec))
                            {
                                // A left-half shape spans x 0 to 32, with its centre at +16 and
                                // the far edge at +32.
                                if (Position.X > i * 64 + 16) Position.X = (i * 64) + 32 + Size.X * 2;
                                else Position.X = (i * 64) - Size.X * 2;
                                Velocity.X = 0;

                                HitSomething();
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[t, i] == 6)
                        {
                            tileRec = new Rectangle(i * 64, t * 64, 32, 32);
                            if (rect.Intersects(tileRec))
                            {
                                if (Position.X > i * 64 + 16) Position.X = (i * 64) + 32 + Size.X * 2;
                                else Position.X = (i * 64) - Size.X * 2;
                                Velocity.X = 0;

                                HitSomething();
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[t, i] == 7)
                        {
                            tileRec = new Rectangle(i * 64 + 32, t * 64, 32, 32);
                            if (rect.Intersects(tileRec))
                            {
                                if (Position.X > i * 64 + 48) Position.X = (i * 64) + 64 + Size.X * 2;
                                else Position.X = (i * 64) + 32 - Size.X * 2;
                                Velocity.X = 0;

                                HitSomething();
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[t, i] == 8)
                        {
                            tileRec = new Rectangle(i * 64 + 32, t * 64 + 32, 32, 32);
                            if (rect.Intersects(tileRec))
                            {
                                if (Position.X > i * 64 + 48) Position.X = (i * 64) + 64 + Size.X * 2;
                                else Position.X = (i * 64) + 32 - Size.X * 2;
                                Velocity.X = 0;

                                HitSomething();
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[t, i] == 9)
                        {
                            tileRec = new Rectangle(i * 64, t * 64 + 32, 32, 32);
                            if (rect.Intersects(tileRec))
                            {
                                if (Position.X > i * 64 + 16) Position.X = (i * 64) + 32 + Size.X * 2;
                                else Position.X = (i * 64) - Size.X * 2;
                                Velocity.X = 0;

                                HitSomething();
                            }
                        }
                    }
                }
            }
            #endregion

            // The box is rebuilt so later checks see any push made by the tile pass.
            rect = GetRectangle();
            foreach (Rectangle r in Game1.CurrentLevel.Coll_Anims)
            {
                if (r.Intersects(rect))
                {
                    AnimTileCollision("x", r);
                    HitSomething();
                }
            }

            // Level objects choose their own response through onCollision, given the axis.
            LevelObjectColl("x");

            if (CollWithEnemies)
            {
                rect = GetRectangle();
                foreach (Enemy n in Game1.CurrentLevel.Enemies)
                {
                    // Neighbours in grapple state 2 are not treated as obstacles on this axis.
                    if (n != this && n.CollWithEnemies && n.GrapplePause !=2)
                    {
                        Rectangle nrect = n.GetRectangle();
                        if (nrect.Intersects(rect))
                        {
                            n.EnemyCollision("x", this);
                            HitSomething();
                        }
                    }
                }
            }

            PlayerCollisionX();

            // Keeps the whole box inside the level: the centre stays at least half a box width
            // from either edge, 64 units per tile.
            if (Position.X < Size.X * 2) Position.X = Size.X * 2;
            if (Position.X > Game1.CurrentLevel.Width * 64 - Size.X * 2) Position.X = Game1.CurrentLevel.Width * 64 - Size.X * 2;
        }

        /// <summary>
        /// Z counterpart of CollisionX with the same order of checks. Pushes are measured against
        /// each shape's Z extent instead of its X extent.
        /// </summary>
        public virtual void CollisionZ()
        {

            int levelHeight = Game1.CurrentLevel.Grid_Collision.GetLength(0);
            int levelWidth = Game1.CurrentLevel.Grid_Collision.GetLength(1);

            int fromX = (int)(Position.X / 64) - 2;
            int toX = (int)(Position.X / 64) + 3;
            int fromZ = (int)(Position.Z / 64) - 2;
            int toZ = (int)(Position.Z / 64) + 3;

            if (fromX < 0) fromX = 0;
            if (toX > levelWidth) toX = levelWidth;
            if (fromZ < 0) fromZ = 0;
            if (toZ > levelHeight) toZ = levelHeight;

            Rectangle tileRec;
            #region Tile Collision
            Rectangle rect = GetRectangle();
            for (int t = fromZ; t < toZ; t++)
            {
                for (int i = fromX; i < toX; i++)
                {
                    if (Game1.CurrentLevel.Grid_Collision[t, i] > 0)
                    {
                        if (CollisionInts.Contains(Game1.CurrentLevel.Grid_Collision[t, i]))
                        {
                            tileRec = new Rectangle(i * 64, t * 64, 64, 64);

                            if (rect.Intersects(tileRec))
                            {
                                // Full block on Z: with row 2 the centre is at 160, so Position.Z
                                // 170 moves to 192 + Size.Z·2.
                                if (Position.Z > t * 64 + 32) Position.Z = (t * 64) + 64  + Size.Z * 2;
                                else Position.Z = (t * 64)  - Size.Z * 2;
                                Velocity.Z = 0;

                                HitSomething();
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[t, i] == 2)
                        {
                            tileRec = new Rectangle(i * 64, t * 64, 64, 32);
                            if (rect.Intersects(tileRec))
                            {
                                // A top-half shape spans z 0 to 32, so its centre is at +16 and
                                // its lower edge at +32.
                                if (Position.Z > t * 64 + 16) Position.Z = (t * 64) + 32 + Size.Z * 2;
                                else Position.Z = (t * 64) - Size.Z * 2;
                                Velocity.Z = 0;

                                HitSomething();
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[t, i] == 3)
                        {
                            tileRec = new Rectangle(i * 64 + 32, t * 64, 32, 64);
                            if (rect.Intersects(tileRec))
                            {
                                // A right-half shape spans the full tile depth, so the Z push uses
                                // the full-tile edges.
                                if (Position.Z > t * 64 + 32) Position.Z = (t * 64) + 64 + Size.Z * 2;
                                else Position.Z = (t * 64) - Size.Z * 2;
                                Velocity.Z = 0;

                                HitSomething();
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[t, i] == 4)
                        {
                            tileRec = new Rectangle(i * 64, t * 64 + 32, 64, 32);
                            if (rect.Intersects(tileRec))
                            {
                                // A bottom-half shape spans z 32 to 64, so its centre is at +48
                                // and its upper edge at +32.
                                if (Position.Z > t * 64 + 48) Position.Z = (t * 64) + 64 + Size.Z * 2;
                                else Position.Z = (t * 64) + 32 - Size.Z * 2;
                                Velocity.Z = 0;

                                HitSomething();
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[t, i] == 5)
                        {
                            tileRec = new Rectangle(i * 64, t * 64, 32, 64);
                            if (rect.Intersects(tileRec))
                            {
                                if (Position.Z > t * 64 + 32) Position.Z = (t * 64) + 64 + Size.Z * 2;
                                else Position.Z = (t * 64) - Size.Z * 2;
                                Velocity.Z = 0;

                                HitSomething();
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[t, i] == 6)
                        {
                            tileRec = new Rectangle(i * 64, t * 64, 32, 32);
                            if (rect.Intersects(tileRec))
                            {
                                if (Position.Z > t * 64 + 16) Position.Z = (t * 64) + 32 + Size.Z * 2;
                                else Position.Z = (t * 64) - Size.Z * 2;
                                Velocity.Z = 0;

                                HitSomething();
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[t, i] == 7)
                        {
                            tileRec = new Rectangle(i * 64 + 32, t * 64, 32, 32);
                            if (rect.Intersects(tileRec))
                            {
                                if (Position.Z > t * 64 + 16) Position.Z = (t * 64) + 32 + Size.Z * 2;
                                else Position.Z = (t * 64) - Size.Z * 2;
                                Velocity.Z = 0;

                                HitSomething();
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[t, i] == 8)
                        {
                            tileRec = new Rectangle(i * 64 + 32, t * 64 + 32, 32, 32);
                            if (rect.Intersects(tileRec))
                            {
                                if (Position.Z > t * 64 + 48) Position.Z = (t * 64) + 64 + Size.Z * 2;
                                else Position.Z = (t * 64) + 32 - Size.Z * 2;
                                Velocity.Z = 0;

                                HitSomething();
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[t, i] == 9)
                        {
                            tileRec = new Rectangle(i * 64, t * 64 + 32, 32, 32);
                            if (rect.Intersects(tileRec))
                            {
                                if (Position.Z > t * 64 + 48) Position.Z = (t * 64) + 64 + Size.Z * 2;
                                else Position.Z = (t * 64) + 32 - Size.Z * 2;
                                Velocity.Z = 0;

                                HitSomething();
                            }
                        }
                    }
                }
            }
            #endregion

            rect = GetRectangle();
            foreach (Rectangle r in Game1.CurrentLevel.Coll_Anims)
            {
                if (r.Intersects(rect))
                {
                    AnimTileCollision("z", r);
                    HitSomething();
                }
            }

            LevelObjectColl("z");

            if (CollWithEnemies)
            {
                rect = GetRectangle();
                foreach (Enemy n in Game1.CurrentLevel.Enemies)
                {
                    if (n != this && n.CollWithEnemies)
                    {
                        Rectangle nrect = n.GetRectangle();
                        if (nrect.Intersects(rect))
                        {
                            n.EnemyCollision("z", this);
                            HitSomething();
                        }
                    }
                }
            }

            PlayerCollisionZ();

            // Same bounds clamp as X, using the level height.
            if (Position.Z < Size.Z * 2) Position.Z = Size.Z * 2;
            if (Position.Z > Game1.CurrentLevel.Height * 64 - Size.Z * 2) Position.Z = Game1.CurrentLevel.Height * 64 - Size.Z * 2;
        }

        /// <summary>
        /// Hands every overlapping level object flagged Enemy_Collidable the axis and this enemy,
        /// and counts the contact as a hit for grapple purposes.
        /// </summary>
        public virtual void LevelObjectColl(string xy)
        {
            Rectangle rectF = GetRectangle();
            foreach (LevelObject lo in Game1.CurrentLevel.LevelObjects)
            {
                if (lo.Enemy_Collidable)
                {
                    if (lo.GetRectangle().Intersects(rectF))
                    {
                        lo.onCollision(xy, this);
                        HitSomething();
                    }
                }
            }

        }

        /// <summary>
        /// Enemy-moved-into-player case: here the enemy is pushed back, not the player. It is
        /// skipped while the player is entering a door, falling, mid-flip (unless rolling) or while
        /// horseFlipTimer runs, which lets the player pass through in those states.
        /// </summary>
        public virtual void PlayerCollisionX()
        {

            if (!Game1.player.EnteringDoor && Game1.player.CurrentAnimation != Player.Animations.Fall)
            {
                if (!(Game1.player.CurrentAnimation.ToString().Contains("Flip_")) || Game1.player.Rolling)
                {
                    if (Game1.player.horseFlipTimer == 0)
                    {

                        Rectangle rectF = GetRectangle();
                        Rectangle squareF = Game1.player.GetRectangle();

                        if (rectF.Intersects(squareF))
                        {
                            if (Position.X > Game1.player.Position.X)
                            {
                                Position.X = Game1.player.Position.X + Size.X * 2 + Game1.player.Size.X * 2;
                                Velocity.X = 0;
                            }
                            else
                            {
                                Position.X = Game1.player.Position.X - Size.X * 2 - Game1.player.Size.X * 2;
                                Velocity.X = 0;
                            }

                            CollisionPlayer();
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Z version of PlayerCollisionX, with the same skip conditions. It also starts a small
        /// bounce when Scale is at rest.
        /// </summary>
        public virtual void PlayerCollisionZ()
        {

            if (!Game1.player.EnteringDoor && Game1.player.CurrentAnimation != Player.Animations.Fall)
            {
                if (!Game1.player.CurrentAnimation.ToString().Contains("Flip_") || Game1.player.Rolling)
                {
                    if (Game1.player.horseFlipTimer == 0)
                    {
                        Rectangle rectF = GetRectangle();
                        Rectangle squareF = Game1.player.GetRectangle();

                        if (rectF.Intersects(squareF))
                        {
                            if (Position.Z > Game1.player.Position.Z)
                            {
                                Position.Z = Game1.player.Position.Z + Size.Z * 2 + Game1.player.Size.Z * 2;
                                Velocity.Z = 0;
                            }
                            else
                            {
                                Position.Z = Game1.player.Position.Z - Size.Z * 2 - Game1.player.Size.Z * 2;
                                Velocity.Z = 0;
                            }
                            if (Scale < 4.1f)
                                bounce(4.6f, 0.1f);

                            CollisionPlayer();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resolves contact with the player. A player in a mine cart deals 100 damage to the enemy,
        /// which hits DamageMe's heavy-hit branch; otherwise the player takes 1 with force 8. An
        /// active bubble shield also hurts the enemy by 1.
        /// </summary>
        public virtual void CollisionPlayer() //this sometimes is overridden in enemies to do another animation
        {
            if (Game1.player.InMineCart)
            {
                DamageMe(Game1.player.Position, 100, 8);
            }
            else
            {
                Game1.player.DamageMe(Position, 1, 8);
                
            }

            if (Game1.player.bubbleShieldTimer>0)
            {
                DamageMe(Game1.player.Position, 1, 8);
             
            }

        }

        //used for grappling
        public virtual void HitSomething()
        {
            // Any contact during a grapple pull ends the pull. Every collision branch above calls
            // this method.
            if (GrapplePause > 0)
            {
                FinishGrapplePull();
            }
        }

        /// <summary>
        /// Gate for UnavoidableDamage; the base always allows it.
        /// </summary>
        public virtual bool CanAttack()
        {
            return true;
        }

        /// <summary>
        /// Frame-rate scaled decay toward zero, snapped once inside ±speed. With speed 0.4 and
        /// TimeDelta 1, a speed of 1.0 goes to 0.6, then 0.2, then 0.
        /// </summary>
        public virtual void VelocityToZero(float speed = 0.4f)
        {
            if (Velocity.X > 0)
                Velocity.X -= speed * Game1.TimeDelta;
            if (Velocity.X < 0)
                Velocity.X += speed * Game1.TimeDelta;
            if (Velocity.Z > 0)
                Velocity.Z -= speed * Game1.TimeDelta;
            if (Velocity.Z < 0)
                Velocity.Z += speed * Game1.TimeDelta;

            if (Velocity.Z > -speed && Velocity.Z < speed) Velocity.Z = 0;
            if (Velocity.X > -speed && Velocity.X < speed) Velocity.X = 0;

        }

        /// <summary>
        /// Same decay applied to knockback, X and Z only.
        /// </summary>
        public virtual void DamageVelocityToZero(float speed = 0.4f)
        {
            if (DamageVelocity.X > 0)
                DamageVelocity.X -= speed * Game1.TimeDelta;
            if (DamageVelocity.X < 0)
                DamageVelocity.X += speed * Game1.TimeDelta;
            if (DamageVelocity.Z > 0)
                DamageVelocity.Z -= speed * Game1.TimeDelta;
            if (DamageVelocity.Z < 0)
                DamageVelocity.Z += speed * Game1.TimeDelta;

            if (DamageVelocity.Z > -speed && DamageVelocity.Z < speed) DamageVelocity.Z = 0;
            if (DamageVelocity.X > -speed && DamageVelocity.X < speed) DamageVelocity.X = 0;

        }

        /// <summary>
        /// Time-scaled counterpart of Update's movement: decays knockback, moves on X and resolves,
        /// then moves on Z and resolves. During a grapple pause the movement is skipped but
        /// collisions still run, so contact can still end the pull.
        /// </summary>
        public virtual void PositionPlusVelocities(float dvspeed= 0.4f)
        {
            DamageVelocityToZero(dvspeed);

            if (GrapplePause == 0)
            {
                Position.X += Velocity.X * Game1.TimeDelta;
                Position.X += DamageVelocity.X * Game1.TimeDelta;
            }
            CollisionX();

            if (GrapplePause == 0)
            {
                Position.Z += Velocity.Z * Game1.TimeDelta;
                Position.Z += DamageVelocity.Z * Game1.TimeDelta;
            }
            CollisionZ();
        }

        /// <summary>
        /// Time-scaled timer update for subclasses. gametime is in milliseconds and is scaled by
        /// Game1.TimeDelta. The flash windows reach 880, so timers set above 400 flash longer. The
        /// attacktimer parameter is not read.
        /// </summary>
        public virtual void BaseUpdate(int gametime, int attacktimer = -1)
        {
            DamageHeight = 0;
            if (DamageTimer > 0)
            {
                DamageTimer -= (int)(gametime * Game1.TimeDelta);

                if ((DamageTimer > 0 && DamageTimer < 80) || (DamageTimer > 160 && DamageTimer < 240) ||
                    (DamageTimer > 320 && DamageTimer < 400) || (DamageTimer > 480 && DamageTimer < 560) 
                    || (DamageTimer > 640 && DamageTimer < 720) || (DamageTimer > 800 && DamageTimer < 880))
                    DamageHeight = DamageOffset;
            }

            if (DazedTimer > 0)
            {
                DazedTimer -= (int)(gametime * Game1.TimeDelta);

                DazedStarTimer += (int)(gametime * Game1.TimeDelta);
                // Stars step across the body: for Size.X 10, frames 0 to 4 give X offsets of -17,
                // -9, -1, 7 and 15. The height is Size.Y·4 plus 4 to 11, measured from the ground
                // rather than from Position.Y.
                if (DazedStarTimer > 280)
                {
                    DazedStarTimer = 0;
                    DazedStarFrame++;
                    if (DazedStarFrame > 4) DazedStarFrame = 0;

                    Game1.Particles.Add(new P_DazedStar(new Vector3(Position.X - Size.X * 1.7f + DazedStarFrame * ((Size.X * 4) / 5), Size.Y *4+ Game1.RandomNumber.Next(4, 12), Position.Z+16)));
                }

            }

            

            // && binds tighter than ||. The enemy dies once health is below 1, knockback on both
            // axes is within ±1.5 and the flash is under 200 ms, so it finishes flying before
            // vanishing. Health below -10 dies at once.
            if (Health < 1 && DamageVelocity.X < 1.5f && DamageVelocity.X > -1.5f && DamageVelocity.Z < 1.5f && DamageVelocity.Z > -1.5f && DamageTimer < 200
                || Health < -10) 
                Die(); 
        }

        /// <summary>
        /// Distance on the X/Z ground plane, ignoring height, truncated to an int.
        /// </summary>
        public int DistanceTo(Vector3 otherPosition)
        {
            return ((int)Vector2.Distance(new Vector2(Position.X, Position.Z), new Vector2(otherPosition.X, otherPosition.Z)));
        }

        /// <summary>
        /// Picks a heading with a fixed priority: random, then overridden by "return home" beyond
        /// AttackRadius.X from StartPosition, then overridden by "chase player" when the player is
        /// within AttackRadius.X. A nearby player wins even when the enemy is far from home.
        /// </summary>
        public virtual float GetNewRotation()
        {
            float a = Game1.RandomFloat(-314, 314, 100);
            // when it gets too far away from the start position move it back towards the start position
            if (Vector2.Distance(new Vector2((int)Position.X, (int)Position.Z), new Vector2(StartPosition.X, StartPosition.Z)) > AttackRadius.X)
            {
                a = VectorToAngle(new Vector2(StartPosition.X - Position.X, StartPosition.Z - Position.Z));
            }
            // follow the player if nearby
            if (Vector2.Distance(new Vector2((int)Position.X, (int)Position.Z), new Vector2(Game1.player.Position.X, Game1.player.Position.Z)) < AttackRadius.X)
            {
                a = VectorToAngle(new Vector2(Game1.player.Position.X - Position.X, Game1.player.Position.Z - Position.Z));
            }

            return a;
        }

        /// <summary>
        /// Heading from this enemy straight to the player, in the AngleToVector convention.
        /// </summary>
        public virtual float GetRotationToPlayer()
        {
            return VectorToAngle(new Vector2(Game1.player.Position.X - Position.X, Game1.player.Position.Z - Position.Z));
        }

        /// <summary>
        /// Unit direction from GetNewRotation scaled by force, with Y left at 0.
        /// </summary>
        public virtual Vector3 GetNewVelocity(float force = 1)
        {
            float a = GetNewRotation();
            Vector2 speed = AngleToVector(a) * force;
            return new Vector3(speed.X, 0, speed.Y);
        }

        /// <summary>
        /// Like GetNewVelocity but ignores the player: a random heading unless outside the home
        /// radius.
        /// </summary>
        public virtual Vector3 GetNewVelocityRandom(float force = 1)
        {
            float a = Game1.RandomFloat(-314, 314, 100);
            // when it gets too far away from the start position move it back towards the start position
            if (Vector2.Distance(new Vector2((int)Position.X, (int)Position.Z), new Vector2(StartPosition.X, StartPosition.Z)) > AttackRadius.X)
            {
                a = VectorToAngle(new Vector2(StartPosition.X - Position.X, StartPosition.Z - Position.Z));
            }
            
            Vector2 speed = AngleToVector(a) * force;
            return new Vector3(speed.X, 0, speed.Y);
        }

        /// <summary>
        /// Offsets shift the point the direction is measured from, so a part of the enemy away from
        /// its centre can aim at the player.
        /// </summary>
        public virtual Vector3 GetVelocityToPlayer(float force = 1.5f, int offsetx = 0, int offsetz = 0)
        {
            float a = VectorToAngle(new Vector2(Game1.player.Position.X - (Position.X + offsetx), Game1.player.Position.Z - (Position.Z + offsetz)));
            Vector2 speed = AngleToVector(a) * force;

            return new Vector3(speed.X, 0, speed.Y);
        }

        public virtual int GetDistanceToPlayer()
        {
            // Ground-plane distance using PositionV2 on both actors.
            return (int)Vector2.Distance(Game1.player.PositionV2(), PositionV2());
        }

        /// <summary>
        /// Random horizontal direction with a random magnitude between the given bounds and a
        /// random vertical component. The bounds are multiplied by 10 before being passed to
        /// Game1.RandomFloat with divisor 10.
        /// </summary>
        public Vector3 GetRandomVelocity(int min, int max, int ymin, int ymax)
        {
            Vector2 speed = AngleToVector(Game1.RandomFloat(-314, 314, 100)) * Game1.RandomFloat(min*10, max*10, 10);
            return new Vector3(speed.X, Game1.RandomFloat(ymin * 10, ymax * 10, 10), speed.Y);
        }

        /// <summary>
        /// A segment touches the rectangle when it crosses any of the four edges, or when both
        /// endpoints lie inside, which covers the case where no edge is crossed.
        /// </summary>
        public bool LineIntersectsRect(Point p1, Point p2, Rectangle r)
        {
            return  LineIntersectsLine(p1, p2, new Point(r.X, r.Y), new Point(r.X + r.Width, r.Y)) ||
                    LineIntersectsLine(p1, p2, new Point(r.X + r.Width, r.Y), new Point(r.X + r.Width, r.Y + r.Height)) ||
                    LineIntersectsLine(p1, p2, new Point(r.X + r.Width, r.Y + r.Height), new Point(r.X, r.Y + r.Height)) ||
                    LineIntersectsLine(p1, p2, new Point(r.X, r.Y + r.Height), new Point(r.X, r.Y)) ||
                    (r.Contains(p1) && r.Contains(p2));
        }

        /// <summary>
        /// Parametric segment test. d is the cross product of the two directions, and zero means
        /// parallel or collinear, reported as no hit. r is the position along the first segment and
        /// s along the second, and both must lie in [0,1]. Example: (0,0)-(2,2) against (0,2)-(2,0)
        /// gives q = -4 and d = -8, so r = 0.5 and s = 0.5, a hit at (1,1).
        /// </summary>
        private static bool LineIntersectsLine(Point l1p1, Point l1p2, Point l2p1, Point l2p2)
        {

            float q = (l1p1.Y - l2p1.Y) * (l2p2.X - l2p1.X) - (l1p1.X - l2p1.X) * (l2p2.Y - l2p1.Y);
            float d = (l1p2.X - l1p1.X) * (l2p2.Y - l2p1.Y) - (l1p2.Y - l1p1.Y) * (l2p2.X - l2p1.X);

            if (d == 0)
            {
                return false;
            }

            float r = q / d;

            q = (l1p1.Y - l2p1.Y) * (l1p2.X - l1p1.X) - (l1p1.X - l2p1.X) * (l1p2.Y - l1p1.Y);
            float s = q / d;

            if (r < 0 || r > 1 || s < 0 || s > 1)
            {
                return false;
            }

            return true;
        }
    }
}
