/*
 * Base class for moving shots on a level. Each shot keeps a position on the X/Z ground plane, with
 * Y as height, a velocity added once per update, a hit box sized from Size, and a tweener that
 * animates Scale. Update moves X and then Z, and runs that axis's tile check against
 * Game1.CurrentLevel.Grid_Collision and the level's animated blocking rectangles after each move.
 * Because Stop clears Velocity, a hit on X leaves Z unmoved for that frame. PlayerCollision,
 * LevelObjectCollision and EnemyCollision are never called by Update itself; they report back
 * through Die, Stop and the Stopped, OnFire and Alive fields.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace BlossomTales2
{
    public class Projectile
    {
        /// <summary>
        /// X and Z are ground-plane coordinates in level pixels, 64 per tile; all hit boxes here
        /// are built from X and Z only.
        /// </summary>
        public Vector3 Position = Vector3.Zero;
        /// <summary>
        /// The base constructor leaves this at zero; Skeleton_Bone sets it to the launch point and
        /// flies back to it.
        /// </summary>
        public Vector3 StartPosition = Vector3.Zero;
        public Vector3 Velocity = Vector3.Zero;
        /// <summary>
        /// GetRectangle makes a box Size.X*4 wide and Size.Y*4 deep on Z, centred on Position, so
        /// Size (4,4) covers X-8 to X+8.
        /// </summary>
        public Point Size = Point.Zero;
        public float Rotation;
        public int AttackPower = 1;
        public int Health = 1;
        public float Alpha = 1f;
        public int Row;
        public int Frame;
        public float Timer;
        /// <summary>
        /// Stop sets this and also clears Velocity; the switch-arrow case of LevelObjectCollision
        /// sets it directly and keeps Velocity.
        /// </summary>
        public bool Stopped = false;
        public int Direction;
        public bool Alive = true;
        /// <summary>
        /// 4 is the resting size that resetScale restores after a finite bounce.
        /// </summary>
        public float Scale = 4f;
        /// <summary>
        /// Each instance draws its own random value once, when it is constructed.
        /// </summary>
        public float Zdepth = Game1.RandomFloat(1, 999, 1000);
        /// <summary>
        /// Scale only animates while something calls tweener.Update each frame, as Update does.
        /// </summary>
        public Tweener tweener;
        public int IgnoreCollision;
        public bool OnFire;
        public SpriteEffects Se;
        public Projectile()
        {
            tweener = new Tweener();
        }
        /// <summary>
        /// Resolves overlap on X only, so it must run right after X changes and before Z moves. It
        /// scans a 3x3 window of tiles: at X=200, 200/64 truncates to 3, so columns 2 to 4 are
        /// checked, because last_tilex is exclusive. The bounds are clamped to the grid, and a
        /// slightly negative X still truncates to tile 0.
        /// </summary>
        public virtual void CollisionX()
        {
            int theight = Game1.CurrentLevel.Grid_Collision.GetLength(0);
            int twidth = Game1.CurrentLevel.Grid_Collision.GetLength(1);

            int first_tilex = (int)(Position.X / 64) - 1;
            int last_tilex = (int)(Position.X / 64) + 2;
            int first_tiley = (int)(Position.Z / 64) - 1;
            int last_tiley = (int)(Position.Z / 64) + 2;
            if (first_tilex < 0)
            {
                first_tilex = 0;
            }

            if (last_tilex > twidth)
            {
                last_tilex = twidth;
            }

            if (first_tiley < 0)
            {
                first_tiley = 0;
            }

            if (last_tiley > theight)
            {
                last_tiley = theight;
            }

            Rectangle tile_bounds;
            Rectangle trect;

            trect = GetRectangle();

            for (int y = first_tiley; y < last_tiley; ++y)
            {
                for (int x = first_tilex; x < last_tilex; ++x)
                {
                    // Zero or negative cells are open. Positive cells are tested for overlap, but
                    // only value 1 pushes the shot back.
                    if (Game1.CurrentLevel.Grid_Collision[y, x] <= 0)
                    {
                        continue;
                    }
                    tile_bounds = new Rectangle(x * 64, y * 64, 64, 64);
                    if (trect.Intersects(tile_bounds))
                    {
                        if (Game1.CurrentLevel.Grid_Collision[y, x] == 1)
                        {
                            // The side is chosen by which half of the tile holds the centre;
                            // adding Size.X*2, half the box width, leaves the box touching the
                            // edge. For tile x=3 (192 to 255) with Size.X 4, a centre past 224
                            // moves to 264, otherwise to 184.
                            if (Position.X > x * 64 + 32)
                            {
                                Position.X = x * 64 + 64 + Size.X*2;
                                Stop();
                            }
                            else
                            {
                                Position.X = x * 64 - Size.X*2;
                                Stop();
                            }
                        }
                    }
                }
            }
            // The box is rebuilt because the push may have moved Position. Blocking rectangles
            // only stop the shot and never move it.
            trect = GetRectangle();
            foreach (Rectangle r in Game1.CurrentLevel.Coll_Anims)
            {
                if (r.Intersects(trect))
                {
                    Stop();
                }
            }
        }
        /// <summary>
        /// Mirrors CollisionX on the Z axis: rows come from Position.Z, and the push uses Size.Y*2,
        /// half the box depth.
        /// </summary>
        public virtual void CollisionZ()
        {
            int theight = Game1.CurrentLevel.Grid_Collision.GetLength(0);
            int twidth = Game1.CurrentLevel.Grid_Collision.GetLength(1);

            int first_tilex = (int)(Position.X / 64) - 1;
            int last_tilex = (int)(Position.X / 64) + 2;
            int first_tiley = (int)(Position.Z / 64) - 1;
            int last_tiley = (int)(Position.Z / 64) + 2;
            if (first_tilex < 0)
            {
                first_tilex = 0;
            }

            if (last_tilex > twidth)
            {
                last_tilex = twidth;
            }

            if (first_tiley < 0)
            {
                first_tiley = 0;
            }

            if (last_tiley > theight)
            {
                last_tiley = theight;
            }

            Rectangle tile_bounds;
            Rectangle trect;

            trect = GetRectangle();

            for (int y = first_tiley; y < last_tiley; ++y)
            {
                for (int x = first_tilex; x < last_tilex; ++x)
                {
                    if (Game1.CurrentLevel.Grid_Collision[y, x] <= 0)
                    {
                        continue;
                    }
                    tile_bounds = new Rectangle(x * 64, y * 64, 64, 64);
                    if (trect.Intersects(tile_bounds))
                    {
                        if (Game1.CurrentLevel.Grid_Collision[y, x] == 1)
                        {
                            if (Position.Z > y * 64 + 32)
                            {
                                Position.Z = y * 64 + 64 + Size.Y*2;
                                Stop();
                            }
                            else
                            {
                                Position.Z = y * 64 - Size.Y*2;
                                Stop();
                            }
                        }
                    }
                }
            }
            trect = GetRectangle();
            foreach (Rectangle r in Game1.CurrentLevel.Coll_Anims)
            {
                if (r.Intersects(trect))
                {
                    Stop();
                }
            }

        }
        /// <summary>
        /// Y is never changed here. Each axis is moved and then resolved before the next axis
        /// moves.
        /// </summary>
        public virtual void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);

            Position.X += Velocity.X;
            CollisionX();

            Position.Z += Velocity.Z;
            CollisionZ();

            
        }
        /// <summary>
        /// Tweens Scale to scaleTo and back again (Reflect). Any running tween is cancelled and
        /// completed first, so two Scale tweens never overlap. The finite form repeats repeat times
        /// and then restores 4 through resetScale. The infinite form passes -1 to Repeat and has no
        /// completion handler.
        /// </summary>
        public void bounce(float scaleTo, float time, int repeat, bool infinite=false)
        {
            tweener.CancelAndComplete();
            if (!infinite)
            {
                tweener.Tween(this, new { Scale = scaleTo }, time, 0).Repeat(repeat).Reflect().OnComplete(resetScale);
            }
            else
            {
                tweener.Tween(this, new { Scale = scaleTo }, time, 0).Repeat(-1).Reflect();
            }
        }
        public void resetScale()
        {
            Scale = 4f;
        }
        public virtual void Draw(SpriteBatch spriteBatch)
        {
           
        }
        public virtual void Draw_Lights(SpriteBatch spriteBatch)
        {

        }
        /// <summary>
        /// Clearing Velocity also means the remaining axis step in Update adds nothing this frame.
        /// </summary>
        public virtual void Stop()
        {
            Velocity = Vector3.Zero;
            Stopped = true;
        }
        /// <summary>
        /// Die runs before the damage call. The hit origin passed to DamageMe is Position -
        /// Velocity, the point the shot held one step earlier.
        /// </summary>
        public virtual void PlayerCollision(int power=1)
        {
            Rectangle pRect = Game1.player.GetRectangle();
            Rectangle trect = GetRectangle();

            if (pRect.Intersects(trect))
            {
                Die();
                
                Game1.player.DamageMe(this.Position - this.Velocity, power,8,false);
            }
        }
        /// <summary>
        /// This method is empty here; Skeleton_Bone's override clears Alive and throws debris.
        /// </summary>
        public virtual void Die()
        {

        }
        public virtual Rectangle GetRectangle()
        {
            return new Rectangle((int)Position.X - Size.X * 2, (int)Position.Z - Size.Y * 2, Size.X*4, Size.Y*4);
        }
        /// <summary>
        /// Angle 0 points toward negative Z, and the angle turns toward +X: 0 gives (0,-1), Pi/2
        /// gives (1,0) and Pi gives (0,1). VectorToAngle is the inverse for angles in (-Pi, Pi].
        /// </summary>
        public Vector2 AngleToVector(float angle)
        {
            return new Vector2((float)Math.Sin((double)angle), -(float)Math.Cos((double)angle));
        }
        public float VectorToAngle(Vector2 vector)
        {
            return (float)Math.Atan2(vector.X, -vector.Y);
        }
        /// <summary>
        /// Turns the offset to the player into a unit direction by way of the angle, then scales it
        /// by force, with Y set to 0. For a player 30 to the right and 40 below, the direction is
        /// (0.6, 0.8), so force 4 yields (2.4, 0, 3.2).
        /// </summary>
        public virtual Vector3 GetVelocityToPlayer(float force=4f)
        {
            float dir2 = VectorToAngle(new Vector2(Game1.player.Position.X - this.Position.X, Game1.player.Position.Z - this.Position.Z));

            Vector2 velocity = AngleToVector(dir2)*force;

            return new Vector3(velocity.X, 0, velocity.Y);
        }
        /// <summary>
        /// Uses the same angle convention as AngleToVector, so the result can be stored straight
        /// into Rotation.
        /// </summary>
        public virtual float GetRotationToPlayer()
        {
            return VectorToAngle(new Vector2(Game1.player.Position.X - this.Position.X, Game1.player.Position.Z - this.Position.Z));
        }
        /// <summary>
        /// Moves each axis toward zero by speed*TimeDelta. An axis then snaps to 0 once its
        /// magnitude is under speed itself, not under speed*TimeDelta. With speed 0.05 and
        /// TimeDelta 1, an X of 0.12 becomes 0.07 and then 0.02, which the snap zeroes. Y is left
        /// untouched.
        /// </summary>
        public virtual void VelocityToZero(float speed = 0.05f)
        {
            if (Velocity.X > 0)
            {
                Velocity.X -= (speed* Game1.TimeDelta);
            }
            if (Velocity.X < 0)
            {
                Velocity.X += (speed* Game1.TimeDelta);
            }
            if (Velocity.Z > 0)
            {
                Velocity.Z -= (speed * Game1.TimeDelta);
            }
            if (Velocity.Z < 0)
            {
                Velocity.Z += (speed * Game1.TimeDelta);
            }
            if (Velocity.Z > -(speed) && Velocity.Z < speed)
            {
                Velocity.Z = 0;
            }
            if (Velocity.X > -(speed) && Velocity.X < speed)
            {
                Velocity.X = 0;
            }

        }
        /// <summary>
        /// Walks every level object and applies this shot's effect, using trect as the hit box.
        /// Only the breakable branch returns early, so one call can affect several objects and call
        /// Die more than once.
        /// </summary>
        public virtual void LevelObjectCollision(Rectangle trect)
        {
            for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
            {
                // Arrows, player orbs and fireballs pass through grass and pickups. A burning shot
                // lights unlit grass on contact by moving it from frame 0 to frame 1.
                if (this is Arrow || this is B_PlayerOrb || this is B_Fireball)
                {
                    if (Game1.CurrentLevel.LevelObjects[i] is TallGrass || Game1.CurrentLevel.LevelObjects[i] is PickUpItem || Game1.CurrentLevel.LevelObjects[i] is Coin_PU)
                    {
                        if (this.OnFire && Game1.CurrentLevel.LevelObjects[i] is TallGrass && Game1.CurrentLevel.LevelObjects[i].Frame == 0)
                        {
                            Rectangle r = Game1.CurrentLevel.LevelObjects[i].GetRectangle();
                            if (r.Intersects(trect))
                            {
                                Game1.CurrentLevel.LevelObjects[i].Frame=1;
                            }
                        }
                        continue;
                    }
                }
                if (Game1.CurrentLevel.LevelObjects[i] is HunterTroll && this is Arrow)
                {
                    Rectangle r = Game1.CurrentLevel.LevelObjects[i].GetRectangle();
                    if (r.Intersects(trect))
                    {
                        // The side code comes from a speed above 2 on an axis: +X gives 2, -X
                        // gives 4, +Z gives 3, -Z gives 1, and anything else gives 0. Later checks
                        // overwrite earlier ones, so a diagonal arrow reports its Z side.
                        int dir = 0;
                        if (Velocity.X > 2)
                        {
                            dir = 2;
                        }
                        if (Velocity.X < -2)
                        {
                            dir = 4;
                        }
                        if (Velocity.Z > 2)
                        {
                            dir = 3;
                        }
                        if (Velocity.Z < -2)
                        {
                            dir = 1;
                        }

                        ((HunterTroll)Game1.CurrentLevel.LevelObjects[i]).HitTroll(dir);
                        Die();
                    }
                }
                else if (Game1.CurrentLevel.LevelObjects[i] is SwitchArrow && this is Arrow)
                {
                    Rectangle r = Game1.CurrentLevel.LevelObjects[i].GetRectangle();
                    if (r.Intersects(trect))
                    {
                        SwitchArrow sa = ((SwitchArrow)Game1.CurrentLevel.LevelObjects[i]);
                        // The switch takes the hit unless its rotation is 0 and the arrow's
                        // Rotation is Pi at the same time. The arrow is marked stopped in both
                        // cases.
                        if (sa.rotation != 0 || this.Rotation!=MathHelper.Pi)
                        {
                            Game1.CurrentLevel.LevelObjects[i].WeaponCollision(AttackPower, LevelObject.WeaponTypes.Arrow);
                        }
                        Stopped = true;
                    }
                }
                else if (Game1.CurrentLevel.LevelObjects[i] is SlimeBubble)
                {
                    // Bubbles in frame 0 or 1 jump to frame 2 on contact, and the shot keeps
                    // flying.
                    if (Game1.CurrentLevel.LevelObjects[i].Frame < 2)
                    {
                        Rectangle r = Game1.CurrentLevel.LevelObjects[i].GetRectangle();
                        if (r.Intersects(trect))
                        {
                            Game1.CurrentLevel.LevelObjects[i].Frame = 2;
                        }
                    }
                }
                else if (Game1.CurrentLevel.LevelObjects[i] is FirePot)
                {
                    // A pot in frame 0 is lit by a burning shot. A pot in any other frame instead
                    // sets a non-burning shot on fire, with a sound, a red light flash and a light
                    // orb at the pot.
                    if (Game1.CurrentLevel.LevelObjects[i].Frame == 0)
                    {
                        if (OnFire)
                        {
                            Rectangle r = Game1.CurrentLevel.LevelObjects[i].GetRectangle();
                            if (r.Intersects(trect))
                            {
                                ((FirePot)Game1.CurrentLevel.LevelObjects[i]).TurnOn();
                            }
                        }
                    }
                    else
                    {
                        if (!OnFire)
                        {
                            Rectangle r = Game1.CurrentLevel.LevelObjects[i].GetRectangle();
                            if (r.Intersects(trect))
                            {
                                Game1.playSoundCue("blank134");
                                Game1.fadeController.flashScreen_Lights(Color.Red, null, 0, 0.5f, 0.1f, true, 1);
                                Game1.makeLightOrb(Game1.CurrentLevel.LevelObjects[i].Position, 6, 0.4f, 0f, 4f);
                                OnFire = true;
                            }
                        }
                    }
                }
                else if (Game1.CurrentLevel.LevelObjects[i] is BurnableGeneric)
                {
                    if (OnFire)
                    {
                        Rectangle r = Game1.CurrentLevel.LevelObjects[i].GetRectangle();
                        if (r.Intersects(trect))
                        {
                            ((BurnableGeneric)Game1.CurrentLevel.LevelObjects[i]).Burn();
                        }
                    }
                }
                else
                {
                    // Any other breakable object, except butterflies and cuttable objects, takes a
                    // weapon hit reported as an arrow whatever the shot is, and the scan ends
                    // there.
                    if (Game1.CurrentLevel.LevelObjects[i].Breakable && !(Game1.CurrentLevel.LevelObjects[i] is Butterfly) && !(Game1.CurrentLevel.LevelObjects[i] is CuttableGeneric))
                    {
                        Rectangle r = Game1.CurrentLevel.LevelObjects[i].GetRectangle();
                        if (r.Intersects(trect))
                        {
                            Game1.CurrentLevel.LevelObjects[i].WeaponCollision(AttackPower, LevelObject.WeaponTypes.Arrow);

                            Die();
                            return;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Hits each enemy that can currently be attacked, using a box built from the enemy's own
        /// Size. The box is Size.X*4 wide, centred on X, and Size.Z*5 deep, running from Size.Z*3
        /// before Position.Z to Size.Z*2 after it; with Size.Z 4 that covers Z-12 to Z+8. The loop
        /// keeps going after a hit, so one call can damage several enemies.
        /// </summary>
        public virtual void EnemyCollision(Rectangle trect)
        {
            for (int i = 0; i < Game1.CurrentLevel.Enemies.Count; i++)
            {

                if (Game1.CurrentLevel.Enemies[i].CanAttack())
                {
                    Rectangle r = new Rectangle((int)Game1.CurrentLevel.Enemies[i].Position.X - (int)Game1.CurrentLevel.Enemies[i].Size.X * 2, (int)Game1.CurrentLevel.Enemies[i].Position.Z - (int)Game1.CurrentLevel.Enemies[i].Size.Z * 3, (int)Game1.CurrentLevel.Enemies[i].Size.X * 4, (int)Game1.CurrentLevel.Enemies[i].Size.Z * 5);
                    if (r.Intersects(trect))
                    {
                        Game1.CurrentLevel.Enemies[i].DamageMe(this.Position - this.Velocity, AttackPower, 8);
                        Die();
                    }
                }
            }
        }
        public Vector3 GetRandomVelocity(int min, int max, int ymin, int ymax)
        {
            // Only X and Z come from the random angle, so ground speed and the Y component are
            // drawn independently.
            Vector2 velocity = AngleToVector(Game1.RandomFloat(-314, 314, 100)) * Game1.RandomFloat(min*10,max*10,10);

            return new Vector3(velocity.X, Game1.RandomFloat(ymin*10,ymax*10,10), velocity.Y);
        }
    }
}
