/*
 * Moves a small projectile across the level one axis at a time, stops it against solid collision
 * cells, then plays a short settle animation and fades it out. In flight, each update moves X and
 * resolves walls, moves Z only if still moving, checks enemies and level objects, and can set the
 * arrow alight from nearby torch animations. An enemy hit that leaves the enemy with a positive
 * DamageTimer lodges the arrow: it keeps the enemy and an offset, Draw follows that enemy, and
 * Update removes the arrow once the enemy dies. State is shared through Game1: the current level's
 * grid, objects, enemies and animations, the particle list and the player.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
    public class Arrow : Projectile
    {
        bool playStopped;
        /// <summary>
        /// Update frames during which wall collision is skipped; it counts down to -1 in flight and
        /// checks resume only below zero. A value of 2 skips three updates (2, 1, 0); the default 0
        /// skips one.
        /// </summary>
        public int ignoreCollision;
        /// <summary>
        /// Enemy the arrow is lodged in, set by EnemyCollision; while non-null, Draw places the
        /// arrow relative to it.
        /// </summary>
        public Enemy enemyParent;
        /// <summary>
        /// Offset from the enemy's position at impact, with X in X and the Z difference stored in
        /// Y.
        /// </summary>
        public Vector2 enemyOffset;
        /// <summary>
        /// Animation names that light a non-burning arrow on overlap; matching uses List.Contains,
        /// so comparison is exact and case-sensitive and entries differing only in case are
        /// distinct.
        /// </summary>
        public List<String> lightUpAnims = new List<String>() { "jungles/tikiTorch-10x29x6", "canyonlands/torch-16x17x4", "canyonLands/torch-16x17x4", "turtle/morklaTorch-15x20x8",
        "temple/torchPot-16x20x4", "darklandsDungeon/groundTorch-16x21x5", "labyrinth/torch-15x19x8", "HouseDecor/torch-14x24x8"};
        /// <summary>
        /// Rotation follows velocity in checked order: X above 3 gives a quarter turn, X below -3
        /// the opposite quarter turn, Z above 3 a half turn, otherwise Rotation is not set here.
        /// For velocity (5, 0, 5) X wins, giving PiOver2. The arrow starts on fire while the
        /// player's DragonheartTimer is positive.
        /// </summary>
        public Arrow(Vector3 position, Vector3 velocity)
        {
            this.Size = new Point(4, 4);
            this.Position = position;
            this.Velocity = velocity;
            this.AttackPower = 3;
            if (Game1.player.DragonheartTimer > 0)
                this.OnFire = true;
            if (velocity.X > 3)
            {
                this.Rotation = MathHelper.PiOver2;
            }
            else if (velocity.X < -3)
                this.Rotation = -MathHelper.PiOver2;
            else if (velocity.Z > 3)
                this.Rotation = MathHelper.Pi;
        }

        public override void Update(GameTime gameTime)
        {
            // A burning arrow adds two fire particles and one dust particle every update,
            // scattered from -4 to 3 units around its position.
            if (this.OnFire)
            {
                Game1.Particles.Add(new P_Fire(this.Position + new Vector3(Game1.RandomNumber.Next(-4, 4), 0, Game1.RandomNumber.Next(-4, 4)), 
                    new Vector3(Game1.RandomFloat(-100, 100, 100), Game1.RandomFloat(10, 200, 100), Game1.RandomFloat(-100, 100, 100)), 0));
                Game1.Particles.Add(new P_Fire(this.Position + new Vector3(Game1.RandomNumber.Next(-4, 4), 0, Game1.RandomNumber.Next(-4, 4)),
                new Vector3(Game1.RandomFloat(-100, 100, 100), Game1.RandomFloat(10, 200, 100), Game1.RandomFloat(-100, 100, 100)), 0));
                Game1.Particles.Add(new P_Dust(this.Position + new Vector3(Game1.RandomNumber.Next(-4, 4), 0, Game1.RandomNumber.Next(-4, 4)),
                    new Vector3(Game1.RandomFloat(-100, 100, 100), Game1.RandomFloat(10, 200, 100), Game1.RandomFloat(-100, 100, 100)),
                    new Vector3(1f, 0f, 1f), new Color(255, 200, 100), 1, 0));
            }
            if (Stopped)
            {
                if (!playStopped)
                {
                    playStopped = true;
                }
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);

                // Fire goes out once the settle animation passes frame 14, partway through the
                // sequence.
                if (this.OnFire && Frame > 14)
                {
                    this.OnFire = false;
                }
                // Frames advance after more than 50 ms of scaled time until frame 18; from then on
                // the arrow fades by 0.01 alpha per update.
                if (Frame < 18)
                {
                    Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (Timer > 50)
                    {
                        Frame++;
                        this.Timer = 0;
                        // Only on the first settle frame, any SwitchArrow overlapping the arrow
                        // takes a hit of power 4. An arrow rotated by Pi, meaning it flew toward
                        // positive Z, only triggers switches whose rotation is non-zero.
                        if (Frame == 1)
                        {
                            Rectangle rect = this.GetRectangle();
                            for (int l = 0; l < Game1.CurrentLevel.LevelObjects.Count; l++)
                            {
                                if (Game1.CurrentLevel.LevelObjects[l] is SwitchArrow)
                                {
                                    if (((SwitchArrow)Game1.CurrentLevel.LevelObjects[l]).rotation != 0 || Rotation != MathHelper.Pi)
                                    {
                                        Rectangle drect = Game1.CurrentLevel.LevelObjects[l].GetRectangle();
                                        if (drect.Intersects(rect))
                                        {
                                            Game1.CurrentLevel.LevelObjects[l].WeaponCollision(4, LevelObject.WeaponTypes.Arrow);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    this.Alpha -= 0.01f;
                }
                // A lodged arrow fades an extra 0.01 per update, on top of any settle fade, and is
                // removed at once when its enemy is no longer alive.
                if (this.enemyParent != null)
                {
                    this.Alpha -= 0.01f;
                    if (!this.enemyParent.Alive)
                    {
                        this.Alive = false;
                        return;
                    }
                }
            }
            else
            {
                // In flight the sprite alternates frames 0 and 1 after each 80 ms, and a white
                // dust particle trails 4 units below the position.
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Timer > 80)
                {
                    Frame++;
                    this.Timer = 0;
                    if (Frame > 1)
                    {
                        Frame = 0;
                    }
                }
                Game1.Particles.Add(new P_Dust(this.Position + new Vector3(0, -4, 0), 
                    new Vector3(0, 0, 0), 
                    new Vector3(1f, 0f, 1f), 
                    Color.White, 
                    1, 0));
                // Movement is split by axis: X moves and resolves first, and Z moves only if that
                // did not stop the arrow, so a wall hit on X leaves Z unchanged for this update.
                this.Position.X += this.Velocity.X * Game1.TimeDelta;
                if (ignoreCollision < 0)
                {
                    this.CollisionX();
                }
                if (!this.Stopped)
                {
                    this.Position.Z += this.Velocity.Z * Game1.TimeDelta;
                    if (ignoreCollision < 0)
                    {
                        this.CollisionZ();
                    }
                }
                // The counter stops at -1, so it never goes further negative.
                if (ignoreCollision > -1)
                {
                    ignoreCollision--;
                }
                // Enemies are checked only while the arrow still moves, and level objects only if
                // the enemy check did not end the arrow through Die.
                Rectangle rect = this.GetRectangle();
                if (!this.Stopped)
                {
                    this.EnemyCollision(rect);
                }
                if (this.Alive)
                {
                    this.LevelObjectCollision(rect);
                }
                // The torch area is 64x64, starting at the animation's X and 20 units below its Y.
                // The check runs after collision, so an arrow that hit a wall in this same update
                // can still catch fire.
                if (!this.OnFire)
                {
                    rect = GetRectangle();
                    for (int i = 0; i < Game1.CurrentLevel.Animations.Count; i++)
                    {
                        if (this.lightUpAnims.Contains(Game1.CurrentLevel.Animations[i].name))
                        {
                            Rectangle other = new Rectangle((int)Game1.CurrentLevel.Animations[i].position.X, (int)Game1.CurrentLevel.Animations[i].position.Y + 20,
                                64, 64);
                            if (other.Intersects(rect))
                            {
                                this.OnFire = true;
                                Game1.playSoundCue("blank134");
                                Game1.makeLightOrb(this.Position, 10, 0.3f, 0f, 4f);
                                Game1.makeParticleExplosion_Circle(this.Position + new Vector3(0, 16, 0), Color.Yellow, 8, 5, 0.1f);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Frame N is the 11x14 source cell at x = 320 + 11N, scaled by 4 about origin (6, 7).
        /// Screen Y is Z minus height. A lodged arrow follows its enemy's position plus the stored
        /// offset and draws at depth Z + 2, one above a free arrow.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            if(this.enemyParent != null)
            {
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)enemyParent.Position.X + (int)this.enemyOffset.X,
                    (int)enemyParent.Position.Z - (int)enemyParent.Position.Y + (int)this.enemyOffset.Y - (int)Position.Y),
                    new Rectangle(320 + (Frame * 11), 432, 11, 14), Color.White * this.Alpha, this.Rotation, new Vector2(6, 7), 4, this.Se, Position.Z + 2 + Zdepth);
            }
            else
            {
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)this.Position.Z - (int)this.Position.Y),
                    new Rectangle(320 + (Frame * 11), 432, 11, 14), Color.White * this.Alpha, this.Rotation, new Vector2(6, 7), 4, this.Se, Position.Z + 1 + Zdepth);
                // A free arrow draws a half-black shadow at ground Z; when it stopped while
                // rotated by Pi, the shadow sits 32 higher, matching the 32 that CollisionZ adds
                // to Z on stopping.
                if(this.Rotation == MathHelper.Pi && Stopped)
                    spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)this.Position.Z - 32),
                        new Rectangle(320 + (Frame * 11), 432, 11, 14), Color.Black * 0.5f * this.Alpha, this.Rotation, new Vector2(6, 7), 4, this.Se, Position.Z);
                else
                    spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)this.Position.Z),
                        new Rectangle(320 + (Frame * 11), 432, 11, 14), Color.Black * 0.5f * this.Alpha, this.Rotation, new Vector2(6, 7), 4, this.Se, Position.Z);
            }
            // With SHOWCOLL positive, an aqua box of Size scaled by 4 marks the ground position at
            // depth 6003.
            if (Game1.SHOWCOLL > 0)
            {
                spriteBatch.Draw(Game1.square, new Vector2((int)this.Position.X, (int)this.Position.Z),
                    new Rectangle(0, 0, this.Size.X, this.Size.Y),
                    Color.Aqua * 0.8f, 0, new Vector2(this.Size.X / 2, this.Size.Y / 2), 4, this.Se, 6003);
            }
        }
        /// <summary>
        /// Acts only on a live arrow, so repeated calls play the sound and spawn debris once. When
        /// Next(10) returns 5 to 9, four giblets with indices 12 to 15 burst upward; otherwise one
        /// giblet with index 11 is spawned.
        /// </summary>
        public override void Die()
        {
            if (this.Alive)
            {
                Game1.playSoundCue("ding_5", this.Position);
                this.Alive = false;
                if (Game1.RandomNumber.Next(10) > 4)
                {
                    Game1.Particles.Add(new Giblet(this.Position, new Vector3(Game1.RandomFloat(-400, 400, 80),
                    Game1.RandomFloat(500, 900, 100), Game1.RandomFloat(-400, 400, 80)), 12, true, true, 1f));
                    Game1.Particles.Add(new Giblet(this.Position, new Vector3(Game1.RandomFloat(-400, 400, 80),
                    Game1.RandomFloat(500, 900, 100), Game1.RandomFloat(-400, 400, 80)), 13, true, true, 1f));
                    Game1.Particles.Add(new Giblet(this.Position, new Vector3(Game1.RandomFloat(-400, 400, 80),
                    Game1.RandomFloat(500, 900, 100), Game1.RandomFloat(-400, 400, 80)), 14, true, true, 1f));
                    Game1.Particles.Add(new Giblet(this.Position, new Vector3(Game1.RandomFloat(-400, 400, 80),
                    Game1.RandomFloat(500, 900, 100), Game1.RandomFloat(-400, 400, 80)), 15, true, true, 1f));
                }
                else
                    Game1.Particles.Add(new Giblet(this.Position, this.GetRandomVelocity(3, 7, 5, 9), 11, true, true, 1f));           
            }
        }

        /// <summary>
        /// The hit box spans Size.X * 2 either side of the enemy's X, and on Z from Size.Z * 6
        /// before to Size.Z * 2 past its Z. For Size (8, _, 4) at X 100, Z 200 the box covers X 84
        /// to 116 and Z 176 to 208. The loop keeps going after a hit, so one update can strike
        /// several enemies.
        /// </summary>
        public override void EnemyCollision(Rectangle trect)
        {
            for (int i = 0; i < Game1.CurrentLevel.Enemies.Count; i++)
            {
                if (Game1.CurrentLevel.Enemies[i].CanAttack())
                {
                    Rectangle rect = new Rectangle((int)Game1.CurrentLevel.Enemies[i].Position.X - (int)Game1.CurrentLevel.Enemies[i].Size.X * 2,
                        (int)Game1.CurrentLevel.Enemies[i].Position.Z - (int)Game1.CurrentLevel.Enemies[i].Size.Z * 6,
                        (int)Game1.CurrentLevel.Enemies[i].Size.X * 4, (int)Game1.CurrentLevel.Enemies[i].Size.Z * 8);
                    if (rect.Intersects(trect))
                    {
                        // Every hit raises the player's SwordSwipeNumber.
                        Game1.player.SwordSwipeNumber++;
                        if (Game1.CurrentLevel.Enemies[i].DamageTimer == 400)
                        {
                            Game1.CurrentLevel.Enemies[i].DamageTimer = 399;
                        }
                        Game1.CurrentLevel.Enemies[i].DamageMe(this.Position - this.Velocity, this.AttackPower, 8f);
                        // After DamageMe, a positive DamageTimer makes the arrow lodge; otherwise
                        // the arrow breaks through Die.
                        if (Game1.CurrentLevel.Enemies[i].DamageTimer > 0)
                        {
                            // For enemies with Size.Y under 16, an arrow moving toward positive Z
                            // is pushed 32 further, and a sideways arrow with Z below the enemy's
                            // Z minus 20 is moved to that value. For enemies taller than 28,
                            // height rises by 26 to 39 for vertical shots or 4 to 7 for horizontal
                            // ones.
                            if (Game1.CurrentLevel.Enemies[i].Size.Y < 16)
                            {
                                if (Velocity.Z > 0)
                                {
                                    Position.Z += 32;
                                }
                                else if (Velocity.X != 0 && Position.Z < Game1.CurrentLevel.Enemies[i].Position.Z - 20)
                                {
                                    Position.Z = Game1.CurrentLevel.Enemies[i].Position.Z - 20;
                                }
                            }
                            if (Game1.CurrentLevel.Enemies[i].Size.Y > 28)
                            {
                                if (Velocity.X == 0)
                                {
                                    Position.Y += Game1.RandomNumber.Next(26, 40);
                                }
                                else
                                {
                                    Position.Y += Game1.RandomNumber.Next(4, 8);
                                }
                            }
                            // Horizontal shots sink in a further quarter of their X velocity.
                            if (Velocity.X != 0)
                            {
                                Position.X += Velocity.X/4;
                            }
                            // Frame 17 is one short of the settle limit, so a lodged arrow reaches
                            // 18 after one step and goes straight to fading. It never passes frame
                            // 1, so it never triggers switches.
                            this.Stop();
                            this.Frame = 17;
                            this.enemyParent = Game1.CurrentLevel.Enemies[i];
                            this.enemyOffset = new Vector2(this.Position.X - Game1.CurrentLevel.Enemies[i].Position.X,
                                this.Position.Z - Game1.CurrentLevel.Enemies[i].Position.Z);
                        }
                        else
                        {
                            Die();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Scans up to 3x3 cells of 64 units around the arrow, clamped to the grid; Grid_Collision
        /// is indexed [row from Z, column from X], and only cells equal to 1 block. On overlap with
        /// the 8x8 box around the position, X snaps to the cell's right edge if past the midpoint,
        /// otherwise to its left edge, and the arrow stops.
        /// </summary>
        public override void CollisionX()
        {
            int gridSizeY = Game1.CurrentLevel.Grid_Collision.GetLength(0);
            int gridSizeX = Game1.CurrentLevel.Grid_Collision.GetLength(1);

            // At X 150 the centre column is 2, so columns 1 to 3 are scanned. Overlapping cell 2
            // (128 to 192) with 150 not past 160, X becomes 128. Casting truncates toward zero,
            // and the clamps keep indices inside the array.
            int minX = (int)((Position.X) / 64f) - 1;
            int maxX = (int)((Position.X) / 64f) + 2;

            int minY = (int)((Position.Z) / 64f) - 1;
            int maxY = (int)((Position.Z) / 64f) + 2;

            if (minX < 0) minX = 0;
            if (maxX > gridSizeX) maxX = gridSizeX;

            if (minY < 0) minY = 0;
            if (maxY > gridSizeY) maxY = gridSizeY;

            Rectangle From;
            Rectangle Pos = new Rectangle((int)Position.X - 4, (int)this.Position.Z - 4,
                8, 8);
            for (int gridY = minY; gridY < maxY; gridY++)
            {
                for (int gridX = minX; gridX < maxX; gridX++)
                {
                    if (Game1.CurrentLevel.Grid_Collision[gridY, gridX] > 0)
                    {
                        if (Game1.CurrentLevel.Grid_Collision[gridY, gridX] == 1)
                        {
                            From = new Rectangle(gridX * 64, gridY * 64, 64, 64);
                            if (Pos.Intersects(From))
                            {
                                if (Position.X > gridX * 64 + 32)
                                {
                                    Position.X = gridX * 64 + 64;
                                    Stopped = true;
                                }
                                else
                                {
                                    Position.X = gridX * 64;
                                    Stopped = true;
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Uses the same window and cell test as CollisionX but resolves on Z, ending 32 past the
        /// snapped edge in both cases. At Z 100 in row 1 (64 to 128), 100 is past 96, so Z becomes
        /// 64 + 64 + 32 = 160; below the midpoint it would become 64 + 32 = 96.
        /// </summary>
        public override void CollisionZ()
        {
            int gridSizeY = Game1.CurrentLevel.Grid_Collision.GetLength(0);
            int gridSizeX = Game1.CurrentLevel.Grid_Collision.GetLength(1);

            int minX = (int)((Position.X) / 64f) - 1;
            int maxX = (int)((Position.X) / 64f) + 2;

            int minY = (int)((Position.Z) / 64f) - 1;
            int maxY = (int)((Position.Z) / 64f) + 2;

            if (minX < 0) minX = 0;
            if (maxX > gridSizeX) maxX = gridSizeX;

            if (minY < 0) minY = 0;
            if (maxY > gridSizeY) maxY = gridSizeY;

            Rectangle From;
            Rectangle Pos = new Rectangle((int)Position.X - 4, (int)this.Position.Z - 4,
                8, 8);
            for (int gridY = minY; gridY < maxY; gridY++)
            {
                for (int gridX = minX; gridX < maxX; gridX++)
                {

                    if (Game1.CurrentLevel.Grid_Collision[gridY, gridX] > 0)
                    {
                        if (Game1.CurrentLevel.Grid_Collision[gridY, gridX] == 1)
                        {
                            From = new Rectangle(gridX * 64, gridY * 64, 64, 64);
                            if (Pos.Intersects(From))
                            {
                                if (Position.Z > gridY * 64 + 32)
                                {
                                    Position.Z = gridY * 64 + 64 + 32;
                                    Stopped = true;

                                }
                                else
                                {
                                    Position.Z = gridY * 64;
                                    Stopped = true;
                                    Position.Z += 32;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
