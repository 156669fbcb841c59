/*
 * Runs the arm enemy as an animation state machine. Update advances the current Animations value,
 * and when a one-shot animation finishes it takes the next entry from the public nextAnimation
 * queue or falls back to Idle. InitAnimation resets the timers and picks the starting Row and
 * Frame. Draw chooses between 19x30 frames for Row 0 and 50x39 frames for the slap. ChasePlayer
 * and Ricochet move the arm, and Ricochet relies on the overridden CollisionX and CollisionZ
 * raising switchx and switchz so that it bounces.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BlossomTales2
{
    public class OctopusArm : Enemy
    {
        /// <summary>
        /// Change this through InitAnimation so that Timer, Row and Frame match the new state.
        /// </summary>
        public OctopusArm.Animations Animation = OctopusArm.Animations.Idle;
        public float rotation;
        public bool showArm = true;
        /// <summary>
        /// Animations to play once the current one ends. Idle, RaiseArm and Slap take the head of
        /// the queue when their cycle ends, and ChasePlayer replaces the whole queue.
        /// </summary>
        public List<OctopusArm.Animations> nextAnimation = new List<OctopusArm.Animations>();
        /// <summary>
        /// Opacity used only when drawing ChasePlayer.
        /// </summary>
        public float Alpha = 1f;
        /// <summary>
        /// Set by CollisionX or CollisionZ when a tile pushes the arm back. Ricochet clears both
        /// before moving and reverses the matching velocity component afterwards.
        /// </summary>
        private bool switchx;
        private bool switchz;
        /// <summary>
        /// Lets the ChasePlayer ripple fire once. It is reset to 0 whenever an Idle loop completes.
        /// </summary>
        private int waitTimer;
        public enum Animations
        {
            Idle,
            RaiseArm,
            LowerArm,
            Slap,
            UnderWater,
            ChasePlayer,
            Ricochet,
            MovingAround,
        }

        public OctopusArm(Vector3 position, float ogRot)
        {
            this.Name = "OctopusArm"; this.Position = position;
            this.Size = new Vector3(12f, 0f, 8f);
            // 108 is the 30-pixel row plus the two 39-pixel rows that Draw reads, so a damage
            // flash moves the source rectangle past all three.
            this.DamageOffset = 108;
            this.CollWithEnemies = false;
            this.rotation = ogRot;
            // The arm starts at frame 13 of RaiseArm and plays it backwards into Idle or into the
            // first queued animation.
            this.InitAnimation(OctopusArm.Animations.RaiseArm);
            this.CollisionInts = new int[] { 1, 22, 28 };

            if (Game1.USE_TAOS)
                this.TextureOffset = Game1.TextureOffsets[this.Name + ".png"];
            else
                this.Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + this.Name);
        }

        /// <summary>
        /// Empty override, so calling Init on the arm does nothing.
        /// </summary>
        public override void Init()
        {
        }

        public override bool CanAttack()
        {
            // The arm is harmless while hidden or chasing. It is also harmless during frames above
            // 10 of RaiseArm and LowerArm, which are the first steps of rising and the last steps
            // of sinking.
            if (this.Animation == OctopusArm.Animations.UnderWater || this.Animation == OctopusArm.Animations.ChasePlayer || this.Animation == OctopusArm.Animations.RaiseArm && this.Frame > 10 || this.Animation == OctopusArm.Animations.LowerArm && this.Frame > 10)
                return false;
            return true;
        }

        public override void PlayerCollision(string xz, int damage = 1)
        {
            if (!this.CanAttack())
                return;
            // Damage and knockback are fixed at 1 and 8, whatever damage value is passed in.
            Game1.player.DamageMe(this.Position, 1, 8f, false);
        }

        public override void DamageMe(Vector3 otherPosition, int damage, float force)
        {
            // Incoming hits leave the arm's health and state unchanged.
            this.CanAttack();
        }

        public override void Update(GameTime gameTime)
        {
            // Timer is shared by every state and reset by InitAnimation, so ChasePlayer reads it
            // as the time since the chase began.
            this.Timer += (int)((double)gameTime.ElapsedGameTime.Milliseconds * (double)Game1.TimeDelta);
            if (this.Animation == OctopusArm.Animations.Idle)
            {
                if (this.Timer > 80)
                {
                    this.Timer = 0;
                    ++this.Frame;
                    // The queue is checked only after frame 5, when a full Idle loop has played,
                    // so a queued animation can wait up to one loop.
                    if (this.Frame > 5)
                    {
                        this.waitTimer = 0;
                        if (this.nextAnimation.Count > 0)
                        {
                            this.InitAnimation(this.nextAnimation[0]);
                            this.nextAnimation.RemoveAt(0);
                        }
                        else
                            this.Frame = 0;
                    }
                }
            }
            else if (this.Animation == OctopusArm.Animations.LowerArm)
            {
                if (this.Timer > 50)
                {
                    this.Timer = 0;
                    ++this.Frame;
                    // Frames 6 to 13 play at 50 ms each. After frame 13 the arm goes UnderWater
                    // and leaves a ripple.
                    if (this.Frame > 13)
                    {
                        this.InitAnimation(OctopusArm.Animations.UnderWater);
                        Game1.Particles.Add(new WaterRipple(this.Position, 2, 4f));
                    }
                }
            }
            else if (this.Animation == OctopusArm.Animations.RaiseArm)
            {
                if (this.Timer > 50)
                {
                    this.Timer = 0;
                    // RaiseArm counts down from 13. The sound plays on reaching 6, and at 5 the
                    // arm moves on.
                    --this.Frame;
                    if (this.Frame == 6)
                        Game1.playSoundCue("blank113");
                    if (this.Frame < 6)
                    {
                        if (this.nextAnimation.Count > 0)
                        {
                            this.InitAnimation(this.nextAnimation[0]);
                            this.nextAnimation.RemoveAt(0);
                        }
                        else
                            this.InitAnimation(OctopusArm.Animations.Idle);
                        // A slap faces the player: the sprite is flipped when the arm is to the
                        // right of the player and unflipped otherwise.
                        if (this.Animation == OctopusArm.Animations.Slap)
                        {
                            this.Se = SpriteEffects.None;
                            if (this.Position.X > Game1.player.Position.X)
                                this.Se = SpriteEffects.FlipHorizontally;
                        }
                    }
                }
            }
            else if (this.Animation == OctopusArm.Animations.Slap)
            {
                // The hit box widens to 18 by 10 for the whole slap and is set back to 12 by 8
                // when the slap ends.
                this.Size = new Vector3(18f, 0.0f, 10f);
                if (this.Timer > 80)
                {
                    this.Timer = 0;
                    ++this.Frame;
                    // Frame 7 is the impact and brings a sound and a burst of particles.
                    if (this.Frame == 7)
                    {
                        Game1.playSoundCue("blank171");
                        Game1.makeParticleExplosion(this.Position, new Color(108, 198, byte.MaxValue), 50, 10, 0.5f);
                    }
                    // Frames 0 to 11 at 80 ms each make a slap last about 960 ms.
                    if (this.Frame > 11)
                    {
                        if (this.nextAnimation.Count > 0)
                        {
                            this.InitAnimation(this.nextAnimation[0]);
                            this.nextAnimation.RemoveAt(0);
                        }
                        else
                            this.InitAnimation(OctopusArm.Animations.Idle);
                        this.Size = new Vector3(12f, 0.0f, 8f);
                    }
                }
            }
            else if (this.Animation == OctopusArm.Animations.UnderWater)
            {
            }
            else if (this.Animation == OctopusArm.Animations.ChasePlayer)
            {
                if (this.Alpha < 1.0)
                    this.Alpha += 0.025f;
                // For the first 1800 ms the arm follows the player at speed 2.3. From 1800 to 1900
                // ms it stays put, and one ripple marks the spot.
                if (this.Timer < 1800)
                {
                    this.Velocity = this.GetVelocityToPlayer(2.3f, 0, 0);
                    this.Position += this.Velocity * Game1.TimeDelta;
                }
                else if (this.waitTimer == 0)
                {
                    this.waitTimer = 1;
                    Game1.Particles.Add(new WaterRipple(this.Position, 2, 5f));
                }
                // After 1900 ms any queued plan is dropped. RaiseArm starts directly, leaving Slap
                // and then LowerArm queued behind it.
                if (this.Timer > 1900)
                {
                    this.Velocity = Vector3.Zero;
                    this.nextAnimation.Clear();
                    this.InitAnimation(OctopusArm.Animations.RaiseArm);
                    this.nextAnimation.Add(OctopusArm.Animations.Slap);
                    this.nextAnimation.Add(OctopusArm.Animations.LowerArm);
                }
            }
            else if (this.Animation == OctopusArm.Animations.Ricochet)
            {
                if (this.Timer > 80)
                {
                    this.Timer = 0;
                    ++this.Frame;
                    if (this.Frame == 1 || this.Frame == 4)
                        Game1.Particles.Add(new WaterRipple(this.Position, 3, 4f));
                    if (this.Frame > 5)
                        this.Frame = 0;
                }
                // Each axis is moved and checked on its own, so hitting a corner can reverse both
                // components in the same update.
                this.switchx = false;
                this.switchz = false;
                this.Position.X += this.Velocity.X * Game1.TimeDelta;
                this.CollisionX();
                this.Position.Z += this.Velocity.Z * Game1.TimeDelta;
                this.CollisionZ();
                if (this.switchx)
                    this.Velocity.X *= -1f;
                if (this.switchz)
                    this.Velocity.Z *= -1f;
            }
            else if (this.Animation == OctopusArm.Animations.MovingAround && this.Timer > 80)
            {
                this.Timer = 0;
                ++this.Frame;
                if (this.Frame > 5)
                    this.Frame = 0;
            }
            // DamageHeight is cleared first and set again only inside the blink windows, so the
            // damaged frames toggle roughly every 80 ms while DamageTimer counts down.
            this.DamageHeight = 0;
            if (this.DamageTimer > 0)
            {
                this.DamageTimer -= (int)((double)gameTime.ElapsedGameTime.Milliseconds * (double)Game1.TimeDelta);
                // Example: with DamageTimer at 200 the offset applies, at 120 it does not, and
                // values of 561 or more never flash.
                if (this.DamageTimer > 0 && this.DamageTimer < 80 || this.DamageTimer > 160 && this.DamageTimer < 240 || this.DamageTimer > 320 && this.DamageTimer < 400 || this.DamageTimer > 480 && this.DamageTimer < 561)
                    this.DamageHeight = this.DamageOffset;
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // A hidden arm is not drawn at all.
            if (this.Animation == OctopusArm.Animations.UnderWater)
                return;
            if (this.Animation == OctopusArm.Animations.ChasePlayer)
            {
                // The chasing arm reuses the Row 0 frames, reaches at most 80% opacity through
                // Alpha, and sits at a fixed depth of 7 instead of following Position.Z.
                spriteBatch.Draw(this.Sprite, new Vector2((int)this.Position.X, (int)this.Position.Z), new Rectangle(this.TextureOffset.X + this.Frame * 19, this.TextureOffset.Y + this.DamageHeight, 19, 30), Color.White * 0.8f * this.Alpha, 0.0f, new Vector2(10f, 24f), 4f, SpriteEffects.None, 7f + this.Zdepth);
            }
            else
            {
                // Row 0 frames are 19x30, cut from the top of the sprite, and every arm frame is
                // drawn at 4x scale.
                if (this.Row == 0)
                {
                    spriteBatch.Draw(this.Sprite, new Vector2((int)this.Position.X, (int)this.Position.Z), new Rectangle(this.TextureOffset.X + this.Frame * 19, this.TextureOffset.Y + this.DamageHeight, 19, 30), Color.White, 0.0f, new Vector2(10f, 24f), 4f, this.Se, this.Position.Z);
                }
                else
                {
                    // Slap frames 0 to 5 come from the row at Y 30 and frames 6 to 11 from the row
                    // at Y 69. For example, frame 8 uses column 2, which is X offset 100 at Y 69.
                    int column = this.Frame;
                    int y = 30;
                    if (this.Frame > 5)
                    {
                        column -= 6;
                        y = 69;
                    }
                    spriteBatch.Draw(this.Sprite, new Vector2((int)this.Position.X, (int)this.Position.Z), new Rectangle(this.TextureOffset.X + column * 50, this.TextureOffset.Y + this.DamageHeight + y, 50, 39), Color.White, 0.0f, new Vector2(22f, 25f), 4f, this.Se, this.Position.Z);
                }
            }
        }

        /// <summary>
        /// Only Idle, LowerArm, RaiseArm, Slap and UnderWater set a frame. Every other state
        /// continues from whatever Frame and Row the previous animation left, and UnderWater keeps
        /// the previous Row.
        /// </summary>
        public void InitAnimation(OctopusArm.Animations anim)
        {
            this.Animation = anim;
            this.Timer = 0;
            this.SecondTimer = 0;
            switch (anim)
            {
                case OctopusArm.Animations.Idle:
                    this.Row = 0;
                    this.Frame = 0;
                    break;
                case OctopusArm.Animations.LowerArm:
                    this.Row = 0;
                    this.Frame = 6;
                    break;
                case OctopusArm.Animations.RaiseArm:
                    this.Row = 0;
                    this.Frame = 13;
                    break;
                case OctopusArm.Animations.Slap:
                    this.Row = 1;
                    this.Frame = 0;
                    break;
                case OctopusArm.Animations.UnderWater:
                    this.Frame = 14;
                    break;
            }
        }

        /// <summary>
        /// Checks the 3x3 block of 64-pixel tiles around the arm, clamped to the grid, and pushes
        /// the arm out of any intersecting tile whose value is in CollisionInts. The push goes to
        /// the side of the tile's centre the arm is on, at twice Size.X from the edge. For example,
        /// at X 200 against column 3 (192 to 256), 200 is below 224, so X becomes 192 - 24 = 168.
        /// </summary>
        public override void CollisionX()
        {
            int rows = Game1.CurrentLevel.Grid_Collision.GetLength(0);
            int columns = Game1.CurrentLevel.Grid_Collision.GetLength(1);
            // The upper bounds are exclusive, so cell 3 gives the range 2 up to 5, which covers
            // cells 2, 3 and 4.
            int minX = (int)((double)this.Position.X / 64.0) - 1;
            int maxX = (int)((double)this.Position.X / 64.0) + 2;
            int minZ = (int)((double)this.Position.Z / 64.0) - 1;
            int maxZ = (int)((double)this.Position.Z / 64.0) + 2;
            if (minX < 0)
                minX = 0;
            if (maxX > columns)
                maxX = columns;
            if (minZ < 0)
                minZ = 0;
            if (maxZ > rows)
                maxZ = rows;
            Rectangle bounds = this.GetRectangle();
            for (int row = minZ; row < maxZ; ++row)
            {
                for (int column = minX; column < maxX; ++column)
                {
                    // Empty tiles with value 0 are skipped before the Contains lookup.
                    if (Game1.CurrentLevel.Grid_Collision[row, column] > 0 && ((IEnumerable<int>)this.CollisionInts).Contains<int>(Game1.CurrentLevel.Grid_Collision[row, column]))
                    {
                        Rectangle tile = new Rectangle(column * 64, row * 64, 64, 64);
                        if (bounds.Intersects(tile))
                        {
                            // During a slap Size.X is 18, so the push distance grows to 36.
                            if (this.Position.X > column * 64 + 32)
                                this.Position.X = column * 64 + 64 + (int)this.Size.X * 2;
                            else
                                this.Position.X = column * 64 - (int)this.Size.X * 2;
                            this.switchx = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same scan as CollisionX, but resolves along Z using the tile's row and Size.Z,
        /// and raises switchz.
        /// </summary>
        public override void CollisionZ()
        {
            int rows = Game1.CurrentLevel.Grid_Collision.GetLength(0);
            int columns = Game1.CurrentLevel.Grid_Collision.GetLength(1);
            int minX = (int)((double)this.Position.X / 64.0) - 1;
            int maxX = (int)((double)this.Position.X / 64.0) + 2;
            int minZ = (int)((double)this.Position.Z / 64.0) - 1;
            int maxZ = (int)((double)this.Position.Z / 64.0) + 2;
            if (minX < 0)
                minX = 0;
            if (maxX > columns)
                maxX = columns;
            if (minZ < 0)
                minZ = 0;
            if (maxZ > rows)
                maxZ = rows;
            Rectangle bounds = this.GetRectangle();
            for (int row = minZ; row < maxZ; ++row)
            {
                for (int column = minX; column < maxX; ++column)
                {
                    if (Game1.CurrentLevel.Grid_Collision[row, column] > 0 && ((IEnumerable<int>)this.CollisionInts).Contains<int>(Game1.CurrentLevel.Grid_Collision[row, column]))
                    {
                        Rectangle tile = new Rectangle(column * 64, row * 64, 64, 64);
                        if (bounds.Intersects(tile))
                        {
                            if (this.Position.Z > row * 64 + 32)
                                this.Position.Z = row * 64 + 64 + (int)this.Size.Z * 2;
                            else
                                this.Position.Z = row * 64 - (int)this.Size.Z * 2;
                            this.switchz = true;
                        }
                    }
                }
            }
        }
    }
}
