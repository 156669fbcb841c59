/*
 * Implements a flying bat enemy that hovers 32 units above its shadow, drifts at random and
 * periodically lunges toward the player. Each Update advances two timers: randomMoveTimer picks a
 * new drift velocity, and the millisecond Timer flips the two-frame animation, setting a chase
 * Velocity each time the frame becomes 1. The drift, chase and knockback velocities are then
 * combined, clamped and applied one axis at a time, Z first with CollisionZ and then X with
 * CollisionX. Each collision pass pushes the bat out of blocking tiles, notifies animated tiles,
 * level objects and other enemies, damages the player on contact, and finally keeps the bat inside
 * the level bounds.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class Bat : Enemy
    {
        /// <summary>
        /// Random drift applied during the first part of each move cycle; X moves horizontally and
        /// Y is added to Position.Z, the ground depth axis. Each component lies in -4.0 to 3.9,
        /// since Next(-40, 40) excludes 40 and the result is divided by 10.
        /// </summary>
        Vector2 randomMoveVelocity = new Vector2(0, 0);
        /// <summary>
        /// Counts Update calls, not milliseconds; starting at 60 means the first random drift is
        /// chosen on the 60th update, and until then the bat moves only by its chase velocity.
        /// </summary>
        int randomMoveTimer        = 60;

        /// <summary>
        /// Position is a struct, so overriding Position.Y leaves the parameter untouched and
        /// StartPosition keeps the height that was passed in.
        /// </summary>
        public Bat(Vector3 position) {
            Name          = "Bat";
            Position      = position;
            // Height above ground; Draw subtracts Y from Z, so the body is drawn 32 pixels above
            // the shadow.
            Position.Y    = 32;
            StartPosition = position;
            Size          = new Vector3(14, 16, 6);
            Health        = 1;
            // Collision tile codes treated as full 64x64 blocks; the collision passes test this
            // list before the half and quarter tile codes 2 to 9, so a code listed here always
            // blocks the whole tile.
            CollisionInts = new int[] { 1, 19, 21, 22, 25, 31, 37 };

            // With the packed texture the source region comes from the offsets table keyed by
            // "Bat.png"; otherwise the bat's own texture is loaded. Draw adds TextureOffset to the
            // source rectangle in both cases.
            if (Game1.USE_TAOS) TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"];
            else { 
                Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + Name);
            }
        }

        public override void Update(GameTime gameTime) {
            // Advances the tweener by the elapsed time in seconds.
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);

            if (randomMoveTimer > 0) {
                randomMoveTimer--;

                // Once the countdown falls below 1, a new drift is chosen and the timer is
                // reloaded with 60 to 89, so it never rests at zero and the cycle repeats
                // indefinitely.
                if (randomMoveTimer < 1) {
                    randomMoveVelocity = new Vector2(Game1.RandomNumber.Next(-40, 40) / 10f, Game1.RandomNumber.Next(-40, 40) / 10f);
                    randomMoveTimer    = Game1.RandomNumber.Next(60, 90);
                }
            }
            
            // Animation clock in milliseconds; resetting it to 0 discards the overshoot. At about
            // 16 ms per update the frame flips on the 7th update (112 ms).
            Timer += gameTime.ElapsedGameTime.Milliseconds;

            if (Timer > 100) {
                Timer = 0;

                Frame++;

                if (Frame > 1) Frame = 0;
                
                // Each time the frame becomes 1, about every other flip, a sound cue plays at the
                // bat and each axis gets a fresh lunge of 1.5 to 3.4 toward the player. Equal
                // coordinates fall into the negative branch.
                if (Frame == 1) {
                    Game1.playSoundCue("blank037", Position);

                    if (Game1.player.Position.Z > Position.Z) Velocity.Z = (Game1.RandomNumber.Next(15, 35) / 10f);
                    else                                      Velocity.Z = -(Game1.RandomNumber.Next(15, 35) / 10f);

                    if (Game1.player.Position.X > Position.X) Velocity.X = (Game1.RandomNumber.Next(15, 35) / 10f);
                    else                                      Velocity.X = -(Game1.RandomNumber.Next(15, 35) / 10f);
                }
            }
            
            // Only the horizontal chase speed decays, by 0.01 per update; Velocity.Z keeps its
            // value until the next lunge or a collision zeroes it.
            if (Velocity.X > 0)      Velocity.X -= 0.01f;
            else if (Velocity.X < 0) Velocity.X += 0.01f;

            // Knockback bleeds off by 0.25 per update on each axis.
            if (DamageVelocity.X > 0) DamageVelocity.X -= 0.25f;
            if (DamageVelocity.X < 0) DamageVelocity.X += 0.25f;

            if (DamageVelocity.Z > 0) DamageVelocity.Z -= 0.25f;
            if (DamageVelocity.Z < 0) DamageVelocity.Z += 0.25f;

            // Knockback snaps to zero once inside ±0.5. Example: 3.0 falls by 0.25 per update to
            // 0.5, which is not below 0.5, then to 0.25, which is cleared, so it lasts 11 updates.
            if (DamageVelocity.Z > -0.5f && DamageVelocity.Z < 0.5f) DamageVelocity.Z = 0;
            if (DamageVelocity.X > -0.5f && DamageVelocity.X < 0.5f) DamageVelocity.X = 0;

            // Combined depth speed for this update, built from drift, chase and knockback.
            float velZ = 0;

            // While more than 30 updates remain in the cycle (30 to 59 updates after a reload of
            // 60 to 89), random drift leads and the chase speed counts half. In the last 30
            // updates only the chase speed applies.
            if (randomMoveTimer > 30) {
                velZ += randomMoveVelocity.Y;
                velZ += Velocity.Z / 2;
            }
            else velZ += Velocity.Z;

            velZ += DamageVelocity.Z;
            
            // The clamp applies after knockback is added, so even a strong hit moves the bat at
            // most 4 units per update on each axis.
            if (velZ > 4)  velZ = 4;
            if (velZ < -4) velZ = -4;

            // Z is moved and resolved before X is touched, so each collision pass only has to
            // correct along its own axis.
            Position.Z += velZ;
            CollisionZ();

            float velX = 0;

            if (randomMoveTimer > 30) {
                velX += randomMoveVelocity.X;
                velX += Velocity.X / 2;
            }
            else velX += Velocity.X;

            velX += DamageVelocity.X;
            
            if (velX > 4)  velX = 4;
            if (velX < -4) velX = -4;

            Position.X += velX;
            CollisionX();

            // Cleared every update so the flicker row is used only while DamageTimer runs.
            DamageHeight = 0;

            if (DamageTimer > 0) {
                DamageTimer -= gameTime.ElapsedGameTime.Milliseconds;

                // While damaged, DamageHeight switches the source rectangle to the sprite row 13
                // pixels lower during alternating windows of about 80 ms, making the bat blink.
                if ((DamageTimer > 0   && DamageTimer < 80  ) ||
                    (DamageTimer > 160 && DamageTimer < 240 ) ||
                    (DamageTimer > 320 && DamageTimer < 400 ) ||
                    (DamageTimer > 480 && DamageTimer < 561 ))
                    DamageHeight = 13;
                
                // AttackTimer is held at 1000 on every update while DamageTimer is still positive.
                AttackTimer     = 1000;
            }

            // Health starts at 1, so a single point of damage reaches this check.
            if (Health < 1) Die();
        }
        
        /// <summary>
        /// Body and shadow share the same 28x13 cell, whose column is chosen by Frame and whose row
        /// by DamageHeight. Coordinates are truncated to whole pixels.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch) {
            // The body is drawn at (X, Z - Y), lifted above the ground, with layer depth following
            // Position.Z so that bats lower on screen sort in front.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + Frame * 28, TextureOffset.Y + DamageHeight, 28, 13), Color.White, 0f, new Vector2(14, 12), Scale, Se, Position.Z + Zdepth);

            // The shadow uses the same cell at ground level (X, Z), black at 40% opacity, with a
            // different origin and a fixed depth of 5 + Zdepth.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + Frame * 28, TextureOffset.Y + DamageHeight, 28, 13), Color.Black * 0.4f, 0f, new Vector2(14, 5), Scale, Se, 5f + Zdepth);
        }
        
        /// <summary>
        /// Draws a still preview at a given screen position, always using frame 0 with no damage
        /// row and lifted 32 pixels. Its layer depth comes from the camera centre and the mouse
        /// position rather than from the bat.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch, Vector2 position) {
            float zDepth = (int)Game1.Camera.Center.Y - 360 + Input.MousePosition.Y;

            if ((Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.LeftShift) || Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.RightShift))) zDepth = ((zDepth / 64) * 64);

            zDepth = (zDepth / 4) * 4;

            spriteBatch.Draw(Sprite, new Vector2((int)position.X, (int)position.Y - 32), new Rectangle(TextureOffset.X, TextureOffset.Y, 28, 13), Color.White, 0f, new Vector2(14, 11), Scale, SpriteEffects.None, zDepth);
        }

        public override void DamageMe(Vector3 otherPosition, int damage, float force) {
            // The bat bounces whenever it is damaged, then the base class runs with three times
            // the given force, so bats are knocked back harder.
            bounce(5.0f, 0.12f, 1);

            base.DamageMe(otherPosition, damage, force * 3);
        }

        /// <summary>
        /// Resolves horizontal overlap after Position.X has moved. The tile grid is indexed [row,
        /// column], with rows along Z and columns along X, and each tile is 64 pixels wide.
        /// </summary>
        public override void CollisionX() {
            int height = Game1.CurrentLevel.Grid_Collision.GetLength(0);
            int width  = Game1.CurrentLevel.Grid_Collision.GetLength(1);

            // Scans from one tile before to one tile after the bat's tile, since the end bounds
            // are exclusive. Example: X = 130 is column 2, so columns 1 to 3 are checked, clipped
            // to the grid.
            int xstart = (int)((Position.X / 64)) - 1;
            int xend   = (int)((Position.X / 64)) + 2;

            int ystart = (int)((Position.Z / 64)) - 1;
            int yend   = (int)((Position.Z / 64)) + 2;

            if (xstart < 0)     xstart = 0;
            if (xend > width)   xend   = width;
            if (ystart < 0)     ystart = 0;
            if (yend > height)  yend   = height;

            Rectangle tempRect;
            Rectangle thisRect = GetRectangle();
            
            for (int y = ystart; y < yend; y++) {
                for (int x = xstart; x < xend; x++) {
                    // Codes 2 to 9 block only part of a tile: 2 is the top half, 3 the right half,
                    // 4 the bottom half and 5 the left half, while 6, 7, 8 and 9 are the top-left,
                    // top-right, bottom-right and bottom-left quarters.
                    if (Game1.CurrentLevel.Grid_Collision[y, x] > 0) {
                        if (CollisionInts.Contains(Game1.CurrentLevel.Grid_Collision[y, x])) {
                            tempRect = new Rectangle(x * 64, y * 64, 64, 64);

                            if (thisRect.Intersects(tempRect)) {
                                // The side is chosen by comparing X with the blocking shape's
                                // centre, and the bat is placed Size.X * 2 beyond the nearer edge.
                                // Example: column 3 spans 192 to 256, so X = 240 is past 224 and
                                // becomes 256 + 28 = 284.
                                if (Position.X > (x * 64) + 32) Position.X = (x * 64) + 64 + (Size.X * 2);
                                else                            Position.X = (x * 64)      - (Size.X * 2);

                                Velocity.X = 0;

                                HitSomething();
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 2) {
                            tempRect = new Rectangle(x * 64, y * 64, 64, 32);

                            if (thisRect.Intersects(tempRect)) {
                                if (Position.X > (x * 64) + 32) Position.X = (x * 64) + 64 + (Size.X * 2);
                                else                            Position.X = (x * 64)      - (Size.X * 2);

                                Velocity.X = 0;

                                HitSomething();
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 3) {
                            tempRect = new Rectangle((x * 64) + 32, y * 64, 32, 64);

                            if (thisRect.Intersects(tempRect)) {
                                // The right half starts at +32, so its centre is at +48 and a bat
                                // pushed left stops at x * 64 + 32 - Size.X * 2.
                                if (Position.X > (x * 64) + 48) Position.X = (x * 64) + 64 + (Size.X * 2);
                                else                            Position.X = (x * 64) + 32 - (Size.X * 2);

                                Velocity.X = 0;

                                HitSomething();
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 4) {
                            tempRect = new Rectangle(x * 64, (y * 64) + 32, 64, 32);

                            if (thisRect.Intersects(tempRect)) {
                                if (Position.X > (x * 64) + 32) Position.X = (x * 64) + 64 + (Size.X * 2);
                                else                            Position.X = (x * 64)      - (Size.X * 2);

                                Velocity.X = 0;

                                HitSomething();
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 5) {
                            tempRect = new Rectangle(x * 64, y * 64, 32, 64);

                            if (thisRect.Intersects(tempRect)) {
                                // The left half ends at +32, so its centre is at +16 and a bat
                                // pushed right is placed Size.X * 2 past that edge.
                                if (Position.X > (x * 64) + 16) Position.X = (x * 64) + 32 + (Size.X * 2);
                                else                            Position.X = (x * 64)      - (Size.X * 2);

                                Velocity.X = 0;

                                HitSomething();
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 6) {
                            tempRect = new Rectangle(x * 64, y * 64, 32, 32);

                            if (thisRect.Intersects(tempRect)) {
                                if (Position.X > (x * 64) + 16) Position.X = (x * 64) + 32 + (Size.X * 2);
                                else                            Position.X = (x * 64)      - (Size.X * 2);

                                Velocity.X = 0;

                                HitSomething();
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 7) {
                            tempRect = new Rectangle((x * 64) + 32, y * 64, 32, 32);

                            if (thisRect.Intersects(tempRect)) {
                                if (Position.X > (x * 64) + 48) Position.X = (x * 64) + 64 + (Size.X * 2);
                                else                            Position.X = (x * 64) + 32 - (Size.X * 2);

                                Velocity.X = 0;

                                HitSomething();
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 8) {
                            tempRect = new Rectangle((x * 64) + 32, (y * 64) + 32, 32, 32);

                            if (thisRect.Intersects(tempRect)) {
                                if (Position.X > (x * 64) + 48) Position.X = (x * 64) + 64 + (Size.X * 2);
                                else                            Position.X = (x * 64) + 32 - (Size.X * 2);

                                Velocity.X = 0;

                                HitSomething();
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 9) {
                            tempRect = new Rectangle(x * 64, (y * 64) + 32, 32, 32);

                            if (thisRect.Intersects(tempRect)) {
                                if (Position.X > (x * 64) + 16) Position.X = (x * 64) + 32 + (Size.X * 2);
                                else                            Position.X = (x * 64)      - (Size.X * 2);

                                Velocity.X = 0;

                                HitSomething();
                            }
                        }
                    }
                }
            }

            // AnimatedTiles
            #region AnimatedTiles

            thisRect = GetRectangle();

            // Overlapping animated-tile rectangles handle the response themselves through
            // AnimTileCollision, using the axis name "x".
            foreach (Rectangle rect in Game1.CurrentLevel.Coll_Anims) {
                if (rect.Intersects(thisRect)) {
                    AnimTileCollision("x", rect);
                    HitSomething();
                }
            }

            #endregion  

            // LevelObjects
            #region LevelObjects
            
            thisRect = GetRectangle();

            // Objects flagged Enemy_Collidable, except BreakAwayPlatform, get onCollision with the
            // axis and this bat, and the object decides the response.
            foreach (LevelObject obj in Game1.CurrentLevel.LevelObjects) {
                if (obj.Enemy_Collidable && !(obj is BreakAwayPlatform)) {
                    tempRect = obj.GetRectangle();

                    if (tempRect.Intersects(thisRect)) {
                        obj.onCollision("x", this);
                        HitSomething();
                    }
                }
            }

            #endregion  
            
            // Other enemies
            #region Other enemies

            if (CollWithEnemies) {
                thisRect = GetRectangle();
                
                // Both this bat and the other enemy must have CollWithEnemies, and the other
                // enemy's EnemyCollision handles the push.
                foreach (Enemy enemy in Game1.CurrentLevel.Enemies) {
                    if (enemy != this && enemy.CollWithEnemies) {
                        tempRect = enemy.GetRectangle();

                        if (tempRect.Intersects(thisRect)) {
                            enemy.EnemyCollision("x", this);
                            HitSomething();
                        }
                    }
                }
            }

            #endregion
            
            // Player
            #region Player
            
            if (!Game1.player.EnteringDoor && Game1.player.CurrentAnimation != Player.Animations.Fall
                && Game1.player.horseFlipTimer == 0 && !Game1.player.CurrentAnimation.ToString().Contains("Flip_")) {
                // The player is ignored while entering a door, falling, horse-flipping or in any
                // animation whose name contains "Flip_"; otherwise contact pushes the bat off and
                // hurts the player.
                thisRect = GetRectangle();

                tempRect = Game1.player.GetRectangle();

                if (thisRect.Intersects(tempRect)) {
                    if (Position.X > Game1.player.Position.X) {
                        // The bat is moved to the side it is already on, separated from the player
                        // by the sum of both Size.X * 2 values, and its chase speed on this axis
                        // is stopped.
                        Position.X = Game1.player.Position.X + (Size.X * 2) + (Game1.player.Size.X * 2);
                        Velocity.X = 0;
                    }
                    else {
                        Position.X = Game1.player.Position.X - (Size.X * 2) - (Game1.player.Size.X * 2);
                        Velocity.X = 0;
                    }

                    // The player's DamageMe receives the bat's position, so the player can be
                    // pushed away from it.
                    Game1.player.DamageMe(Position, 1, 8, false);

                    CollisionPlayer();
                }
            }

            #endregion
            
            // Final clamp keeps the bat Size.X * 2 inside the level, which is Width tiles of 64
            // pixels wide. It runs after all push-outs, so it wins over them.
            if (Position.X < Size.X * 2) Position.X = Size.X * 2;
            if (Position.X > Game1.CurrentLevel.Width * 64 - (Size.X * 2)) Position.X = Game1.CurrentLevel.Width * 64 - (Size.X * 2);
        }

        /// <summary>
        /// Mirrors CollisionX along the depth axis, but the same tile codes push on Z, and contact
        /// with the player also makes the bat bounce.
        /// </summary>
        public override void CollisionZ() {
            int height = Game1.CurrentLevel.Grid_Collision.GetLength(0);
            int width  = Game1.CurrentLevel.Grid_Collision.GetLength(1);

            // The window here runs from two tiles before to one tile after the bat's tile, i.e.
            // 4x4 tiles. Example: Z = 130 is row 2, so rows 0 to 3 are scanned.
            int xstart = (int)((Position.X / 64)) - 2;
            int xend   = (int)((Position.X / 64)) + 2;

            int ystart = (int)((Position.Z / 64)) - 2;
            int yend   = (int)((Position.Z / 64)) + 2;

            if (xstart < 0)     xstart = 0;
            if (xend > width)   xend   = width;
            if (ystart < 0)     ystart = 0;
            if (yend > height)  yend   = height;

            Rectangle tempRect;
            Rectangle thisRect = GetRectangle();

            for (int y = ystart; y < yend; y++) {
                for (int x = xstart; x < xend; x++) {
                    if (Game1.CurrentLevel.Grid_Collision[y, x] > 0) {
                        if (CollisionInts.Contains(Game1.CurrentLevel.Grid_Collision[y, x])) {
                            tempRect = new Rectangle(x * 64, y * 64, 64, 64);

                            if (thisRect.Intersects(tempRect)) {
                                if (Position.Z > (y * 64) + 32) Position.Z = (y * 64) + 64 + (Size.Z * 2);
                                else                            Position.Z = (y * 64)      - (Size.Z * 2);

                                Velocity.Z = 0;

                                HitSomething();
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 2) {
                            tempRect = new Rectangle(x * 64, y * 64, 64, 32);

                            if (thisRect.Intersects(tempRect)) {
                                // The top half ends at +32, so the bat is compared with +16 and
                                // placed either below that edge or above the tile.
                                if (Position.Z > (y * 64) + 16) Position.Z = (y * 64) + 32 + (Size.Z * 2);
                                else                            Position.Z = (y * 64)      - (Size.Z * 2);

                                Velocity.Z = 0;

                                HitSomething();
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 3) {
                            tempRect = new Rectangle((x * 64) + 32, y * 64, 32, 64);

                            if (thisRect.Intersects(tempRect)) {
                                // The vertical half tiles 3 and 5 span the full tile height, so
                                // along Z they push like a full block, from the 64-pixel edges.
                                if (Position.Z > (y * 64) + 32) Position.Z = (y * 64) + 64 + (Size.Z * 2);
                                else                            Position.Z = (y * 64)      - (Size.Z * 2);

                                Velocity.Z = 0;

                                HitSomething();
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 4) {
                            tempRect = new Rectangle(x * 64, (y * 64) + 32, 64, 32);

                            if (thisRect.Intersects(tempRect)) {
                                // The bottom half spans +32 to +64, so its centre is +48.
                                if (Position.Z > (y * 64) + 48) Position.Z = (y * 64) + 64 + (Size.Z * 2);
                                else                            Position.Z = (y * 64) + 32 - (Size.Z * 2);

                                Velocity.Z = 0;

                                HitSomething();
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 5) {
                            tempRect = new Rectangle(x * 64, y * 64, 32, 64);

                            if (thisRect.Intersects(tempRect)) {
                                if (Position.Z > (y * 64) + 32) Position.Z = (y * 64) + 64 + (Size.Z * 2);
                                else                            Position.Z = (y * 64)      - (Size.Z * 2);

                                Velocity.Z = 0;

                                HitSomething();
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 6) {
                            tempRect = new Rectangle(x * 64, y * 64, 32, 32);

                            if (thisRect.Intersects(tempRect)) {
                                if (Position.Z > (y * 64) + 16) Position.Z = (y * 64) + 32 + (Size.Z * 2);
                                else                            Position.Z = (y * 64)      - (Size.Z * 2);

                                Velocity.Z = 0;

                                HitSomething();
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 7) {
                            tempRect = new Rectangle((x * 64) + 32, y * 64, 32, 32);

                            if (thisRect.Intersects(tempRect)) {
                                // The top quarters 6 and 7 use the same Z span as the top half, 0
                                // to 32.
                                if (Position.Z > (y * 64) + 16) Position.Z = (y * 64) + 32 + (Size.Z * 2);
                                else                            Position.Z = (y * 64)      - (Size.Z * 2);

                                Velocity.Z = 0;

                                HitSomething();
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 8) {
                            tempRect = new Rectangle((x * 64) + 32, (y * 64) + 32, 32, 32);

                            if (thisRect.Intersects(tempRect)) {
                                if (Position.Z > (y * 64) + 48) Position.Z = (y * 64) + 64 + (Size.Z * 2);
                                else                            Position.Z = (y * 64) + 32 - (Size.Z * 2);

                                Velocity.Z = 0;

                                HitSomething();
                            }
                        }
                        else if (Game1.CurrentLevel.Grid_Collision[y, x] == 9) {
                            tempRect = new Rectangle(x * 64, (y * 64) + 32, 32, 32);

                            if (thisRect.Intersects(tempRect)) {
                                if (Position.Z > (y * 64) + 48) Position.Z = (y * 64) + 64 + (Size.Z * 2);
                                else                            Position.Z = (y * 64) + 32 - (Size.Z * 2);

                                Velocity.Z = 0;

                                HitSomething();
                            }
                        }
                    }
                }
            }

            // AnimatedTiles
            #region AnimatedTiles

            thisRect = GetRectangle();

            foreach (Rectangle rect in Game1.CurrentLevel.Coll_Anims) {
                if (rect.Intersects(thisRect)) {
                    // Animated-tile rectangles are told the axis is "z", so their response acts on
                    // depth.
                    AnimTileCollision("z", rect);
                    HitSomething();
                }
            }

            #endregion 

            // LevelObjects   
            #region LevelObjects

            thisRect = GetRectangle();

            foreach (LevelObject obj in Game1.CurrentLevel.LevelObjects) {
                if (obj.Enemy_Collidable && !(obj is BreakAwayPlatform)) {
                    tempRect = obj.GetRectangle();

                    if (tempRect.Intersects(thisRect)) {
                        // Level objects get the "z" axis and this bat so they can resolve depth
                        // contact.
                        obj.onCollision("z", this);
                        HitSomething();
                    }
                }
            }

            #endregion
            
            // Other enemies
            #region Other enemies

            if (CollWithEnemies) {
                thisRect = GetRectangle();
                
                foreach (Enemy enemy in Game1.CurrentLevel.Enemies) {
                    if (enemy != this && enemy.CollWithEnemies) {
                        tempRect = enemy.GetRectangle();

                        if (tempRect.Intersects(thisRect)) {
                            // Depth-axis contact between enemies is again handled by the other
                            // enemy.
                            enemy.EnemyCollision("z", this);
                            HitSomething();
                        }
                    }
                }
            }

            #endregion
            
            // Player
            #region Player
            
            if (!Game1.player.EnteringDoor && Game1.player.CurrentAnimation != Player.Animations.Fall
                && Game1.player.horseFlipTimer == 0 && !Game1.player.CurrentAnimation.ToString().Contains("Flip_")) {
                thisRect = GetRectangle();
                
                tempRect = Game1.player.GetRectangle();

                if (thisRect.Intersects(tempRect)) {
                    // The push keeps the bat on its current side of the player along Z, spaced by
                    // both Size.Z * 2 values.
                    if (Position.Z > Game1.player.Position.Z) {
                        Position.Z = Game1.player.Position.Z + (Size.Z * 2) + (Game1.player.Size.Z * 2);
                        Velocity.Z = 0;
                    }
                    else {
                        Position.Z = Game1.player.Position.Z - (Size.Z * 2) - (Game1.player.Size.Z * 2);
                        Velocity.Z = 0;
                    }

                    Game1.player.DamageMe(Position, 1, 8, false);
                    // Only depth contact with the player adds a bounce, after the player has been
                    // damaged.
                    bounce(4.6f, 0.1f, 1);

                    CollisionPlayer();
                }
            }

            #endregion
            
            // Keeps Position.Z at least Size.Z * 2 inside the level's Height * 64 pixel depth,
            // after every other correction.
            if (Position.Z < Size.Z * 2) Position.Z = Size.Z * 2;
            if (Position.Z > Game1.CurrentLevel.Height * 64 - (Size.Z * 2)) Position.Z = Game1.CurrentLevel.Height * 64 - (Size.Z * 2);
        }
    } 
}
