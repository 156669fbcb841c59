/*
 * A stationary turret that cycles idle frames, readies when the player is close and has a greater
 * Z, and then fires a beam that tracks the player for a few seconds. Frame doubles as the state
 * machine (0–3 idle, 4 ready check, 5 and above firing), with Timer pacing each step. laserTimer,
 * started from the firing animation, runs the beam's warm-up, tracking, damage and retract phases
 * in milliseconds. Update computes laserEnd, laserLength and laserRotation, which Draw and
 * Draw_Lights read to render the beam, its muzzle cap and its end glow. LineIntersectsRect tests
 * the beam against the player's rectangle, which either damages the player or, with a level-3
 * shield facing the turret, hands off to the player's own laser timer.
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

using BlossomTales2;

namespace BlossomTales2
{
    public class LaserShooter : LevelObject
    {
        /// <summary>
        /// Beam target on the ground plane, with X and Z stored as a Vector2. It is set to the
        /// player's position each update until the retract phase and clamped to 500 units from the
        /// muzzle.
        /// </summary>
        private Vector2 laserEnd = Vector2.Zero;
        /// <summary>
        /// Milliseconds since the beam started, where 0 means no beam. Up to 1000 is an undrawn
        /// warm-up, after that the beam grows and tracks, above 1200 it can hit, and above 3500 it
        /// retracts.
        /// </summary>
        public int laserTimer;
        /// <summary>
        /// Drawn beam length, which grows or shrinks by 32 units per update scaled by TimeDelta.
        /// </summary>
        private int laserLength;
        private float laserRotation;
        /// <summary>
        /// Target length: the muzzle-to-laserEnd distance, at most 500.
        /// </summary>
        private int desLL;
        private int laserSfxTimer;
        private float laserWidth;
        /// <summary>
        /// Toggles so that scorch marks spawn on every second full-length update.
        /// </summary>
        private int endParticleCount;
        /// <summary>
        /// Stays 0 until the firing animation has rewound once from frame 8 to 6, then becomes 1.
        /// </summary>
        private int attackTimer;

        /// <summary>
        /// A separate tweener for the width pulse, ticked alongside the inherited one.
        /// </summary>
        Tweener laserTweener = new Tweener();

        /// <summary>
        /// Muzzle offset subtracted from Position; it is (0, 0), so the beam starts at Position.
        /// </summary>
        private Point laserOffset = new Point(0, 0);

        public LaserShooter(Vector3 position)
        {
            Name = "LaserShooter";
            Position = position;
            Size = new Vector3(16, 0, 16);
            Timer = Game1.RandomNumber.Next(4000, 6000);
            FrameSize = new Point(32, 20);
            Center = new Vector2(16, 10);
            if (Game1.USE_TAOS)
                TextureOffset = Game1.TextureOffsets[Name + ".png"];
            else
                Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);

            // Tweens laserWidth from its start of 0 toward 0.4 every 0.05 s, reflecting and
            // repeating, so the width scale of 2.5 + laserWidth used in Draw pulses.
            laserTweener.Tween(this, new { laserWidth = 0.4f }, 0.05f).Ease(Ease.SineInOut).Reflect().Repeat(-1);
        }

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
            laserTweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
            if (Frame < 4)
            {
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Timer > 500)
                {
                    Timer = 0;
                    Frame++;
                    if (Frame > 3)
                        Frame = 0;
                    // The turret readies only when the player is within 350 units and has a
                    // greater Z than the turret.
                    if (GetDistanceToPlayer() < 350)
                    {
                        if (Game1.player.Position.Z > this.Position.Z)
                        {
                            Timer = 0;
                            Frame = 4;
                        }
                    }
                }
            }
            else if (Frame == 4)
            {
                // Frame 4 waits for more than 80 ms, or about 2080 ms when it is entered with
                // Timer at -2000 after a shot.
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Timer > 80)
                {
                    Timer = 0;
                    // If either check fails, the turret drops to frame 3, whose next 500 ms step
                    // wraps back to idle frame 0.
                    if (GetDistanceToPlayer() < 400)
                    {
                        if (Game1.player.Position.Z > this.Position.Z)
                        {
                            Frame = 5;
                            Game1.SControl.playSounds(new List<string>() { "blank005", "blank005" }, new List<int>() { 400, 400}, false);
                            attackTimer = 0;
                        }
                        else
                            Frame = 3;
                    }
                    else
                        Frame = 3;
                }
            }
            else
            {
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Timer > 80)
                {
                    Timer = 0;
                    Frame++;
                    // The first pass through frame 8 rewinds to 6 and starts the beam with
                    // laserTimer 1, so frames 6 to 8 play twice.
                    if (Frame == 8 && attackTimer == 0)
                    {
                        Frame = 6;
                        attackTimer = 1;
                        laserTimer = 1;
                    }
                    // While the beam lasts, frames 13 to 16 loop. Afterwards the turret returns to
                    // frame 4 with an extra 2000 ms wait.
                    if (Frame > 16)
                    {
                        if (laserTimer > 0)
                            Frame = 13;
                        else
                        {
                            Frame = 4;
                            Timer = -2000;
                        }
                    }
                }
            }

            if (laserTimer > 0)
            {
                // Beam time stands still while Game1.CamController is running.
                if (Game1.CamController.Running == false)
                    laserTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (laserTimer > 3500)
                {
                    if (laserLength > 0)
                    {
                        // During the retract, a 500-unit beam shrinks to zero in 16 updates at
                        // TimeDelta 1.
                        laserLength -= (int)(32 * Game1.TimeDelta);
                    }
                    else
                    {
                        laserLength = 0;
                        laserTimer = 0;
                        Frame = 4;
                        Timer = -2000;
                    }
                }
                else
                {
                    // laserEnd follows the player from the moment laserTimer starts, including the
                    // undrawn warm-up.
                    laserEnd = Game1.player.PositionV2();
                    if (laserTimer > 1000)
                    {
                        laserSfxTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                        // Every 225 ms this plays a sound cue and adds a circular particle burst
                        // and a light orb at the muzzle.
                        if (laserSfxTimer > 225)
                        {
                            laserSfxTimer = 0;
                            Game1.playSoundCue("blank123");
                            Game1.makeParticleExplosion_PerfectCircle(new Vector3(4 + (int)Position.X - laserOffset.X, laserOffset.Y, (int)Position.Z), Color.PaleVioletRed, 10, 4, 1f);
                            Game1.makeLightOrb(new Vector3((int)Position.X - laserOffset.X, -24 + laserOffset.Y, (int)Position.Z), 4, 0.5f, 0f, 1f);
                        }
                        desLL = (int)Vector2.Distance(new Vector2((int)Position.X - laserOffset.X, (int)Position.Z - laserOffset.Y), laserEnd);
                        // A target beyond 500 units keeps its direction, but laserEnd is pulled in
                        // to 500 units from the muzzle and desLL is recomputed.
                        if (desLL > 500)
                        {
                            float q = VectorToAngle(new Vector2(laserEnd.X - (Position.X - laserOffset.X), laserEnd.Y - (Position.Z - laserOffset.Y)));
                            laserEnd = new Vector2((int)Position.X - laserOffset.X, (int)Position.Z - laserOffset.Y) + AngleToVector(q) * 500;
                            desLL = (int)Vector2.Distance(new Vector2((int)Position.X - laserOffset.X, (int)Position.Z - laserOffset.Y), laserEnd);
                        }
                        // At TimeDelta 1, a desLL of 500 takes 16 updates to reach: 15 × 32 = 480,
                        // then 512 is clamped to 500.
                        if (laserLength < desLL)
                        {
                            laserLength += (int)(32 * Game1.TimeDelta);
                        }
                        // Endpoint effects start only once the beam reaches desLL; if the player
                        // moves away and desLL increases, the beam has to grow again first.
                        if (laserLength >= desLL)
                        {
                            laserLength = desLL;
                            
                            //Endpoint particles
                            for (int p = 0; p < 2; p++)
                            {
                                Game1.Particles.Add(new P_Dust(new Vector3(laserEnd.X + (Game1.RandomNumber.Next(-12, 12)), 0, laserEnd.Y + (Game1.RandomNumber.Next(-12, 12))), new Vector3(Game1.RandomFloat(-200, 200, 100), Game1.RandomFloat(20, 200, 100), Game1.RandomFloat(-100, 100, 100)), new Vector3(2, 0, 2), Color.White, 1, 0));
                            }
                            endParticleCount++;
                            if (endParticleCount > 1)
                            {
                                endParticleCount = 0;
                                // Scorch marks appear only after 1250 ms, and only on every second
                                // full-length update.
                                if (laserTimer > 1250)
                                {
                                    Game1.Particles.Add(new ScorchMark(new Vector3(laserEnd.X, 0, laserEnd.Y)));
                                }
                            }

                        }
                        // The rotation comes from the clamped endpoint, so it matches laserLength
                        // in Draw.
                        laserRotation = VectorToAngle(new Vector2(laserEnd.X - (Position.X - laserOffset.X), laserEnd.Y - (Position.Z - laserOffset.Y)));
                    }
                    
                }

            }

            // Hits count only between 1200 and 3500 ms, which is 200 ms after the beam first
            // becomes visible.
            if (laserTimer > 1200 && laserTimer < 3500)
            {
                // The segment starts at Position without laserOffset and ends at laserEnd.
                if (LineIntersectsRect(new Point((int)(Position.X), (int)(Position.Z)), new Point((int)laserEnd.X, (int)laserEnd.Y), Game1.player.GetRectangle()))
                {
                    // Deflect case: the player is in a Shield_ animation with ShieldLevel 3 and
                    // faces the turret within 0.3. It sets the player's doLaserTimer and
                    // laserRotation and deals no damage, while this beam keeps running.
                    if (Game1.player.CurrentAnimation.ToString().Contains("Shield_") && Game1.player.ShieldLevel == 3 && Game1.player.IsFacing(Position, 0.3f))
                    {
                        if (Game1.player.IsFacing(Position, 0.3f))
                        {
                            Game1.player.doLaserTimer = 2900;
                            float angy = VectorToAngle(new Vector2(Game1.player.Position.X - Position.X, Game1.player.Position.Z - (Position.Z - 0)));
                            // Directions 2 and 4 take the negated angle; any other direction adds
                            // π to it.
                            if (Game1.player.Direction == 2 || Game1.player.Direction == 4)
                            {
                                Game1.player.laserRotation = angy * -1f;
                            }
                            else
                            {
                                Game1.player.laserRotation = angy * -1f + (float)Math.PI;
                            }
                        }
                    }
                    else
                    {
                        // An unshielded hit deals 1 damage and raises laserTimer to at least 3000,
                        // so the beam retracts at most 500 ms later. For example, a hit at 1500 ms
                        // jumps to 3000.
                        Game1.player.DamageMe(Position, 1, 8f, false);
                        if (laserTimer < 3000)
                            laserTimer = 3000;
                    }
                        
                }
            }
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            // The body uses row 0 only, and Position.Y lifts it up the screen. Its depth is Z +
            // Velocity.Z + 16 + Zdepth, and the beam pieces sit at +1 and +2 above it.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y + 0, FrameSize.X, FrameSize.Y), Color.White, 0f, Center, Scale, Se, Position.Z + Velocity.Z + 16 + Zdepth);
            if (laserTimer > 1000)
            {
                // The beam is a 12-by-1 strip scaled by laserLength in height and by 2.5 +
                // laserWidth across, then rotated by laserRotation about origin (6, 1).
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X - laserOffset.X, (int)Position.Z - laserOffset.Y), new Rectangle(874, 266, 12, 1), Color.White, laserRotation, new Vector2(6, 1), new Vector2((float)(2.5 + laserWidth), (float)laserLength), SpriteEffects.None, Position.Z + Velocity.Z + 16 + 1 + Zdepth);
                // Muzzle cap: a 4-pixel piece turned by π relative to the beam, with a fixed
                // height scale of 4.
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X - laserOffset.X, (int)Position.Z - laserOffset.Y), new Rectangle(874, 262, 12, 4), Color.White, laserRotation + (float)Math.PI, new Vector2(6, 4), new Vector2((float)(2.5 + laserWidth), 4), SpriteEffects.None, Position.Z + Velocity.Z + 16 + 2 + Zdepth);
                // The end glow is shown only once the beam has reached desLL.
                if (laserLength >= desLL)
                    spriteBatch.Draw(Game1.masterTileset, new Vector2((int)laserEnd.X, (int)laserEnd.Y), new Rectangle(858, 262, 16, 16), Color.White, 0, new Vector2(8, 8), (float)(2.5 + laserWidth * 2f), SpriteEffects.None, Position.Z + Velocity.Z + 16 + 2 + Zdepth);
            }
        }
        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
            if (laserTimer > 1000)
            {
                // The light pass uses the same geometry with a wider 18-pixel strip at 40% opacity
                // and depth 1.
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X - laserOffset.X, (int)Position.Z - laserOffset.Y), new Rectangle(886, 270, 18, 1), Color.White * 0.4f, laserRotation, new Vector2(9, 1), new Vector2((float)(2.5 + laserWidth), (float)laserLength), SpriteEffects.None, 1);
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X - laserOffset.X, (int)Position.Z - laserOffset.Y), new Rectangle(886, 262, 18, 8), Color.White * 0.4f, laserRotation + (float)Math.PI, new Vector2(9, 8), new Vector2((float)(2.5 + laserWidth), 4), SpriteEffects.None, 1);
                if (laserLength >= desLL)
                    spriteBatch.Draw(Game1.masterTileset, new Vector2((int)laserEnd.X, (int)laserEnd.Y), new Rectangle(858, 262, 16, 16), Color.White * 0.3f, 0, new Vector2(8, 8), (float)(2.5 + laserWidth * 2f), SpriteEffects.None, 1);
            }
        }
        public bool LineIntersectsRect(Point p1, Point p2, Rectangle r)
        {
            // The segment meets the rectangle if it crosses any of the four edges, or if both of
            // its ends lie inside, since a segment wholly inside touches no edge.
            return LineIntersectsLine(p1, p2, new Point(r.X, r.Y), new Point(r.X + r.Width, r.Y)) ||
                LineIntersectsLine(p1, p2, new Point(r.X + r.Width, r.Y), new Point(r.X + r.Width, r.Y + r.Height)) ||
                LineIntersectsLine(p1, p2, new Point(r.X + r.Width, r.Y + r.Height), new Point(r.X, r.Y + r.Height)) ||
                LineIntersectsLine(p1, p2, new Point(r.X, r.Y + r.Height), new Point(r.X, r.Y)) ||
                (r.Contains(p1) && r.Contains(p2));
        }

        private static bool LineIntersectsLine(Point l1p1, Point l1p2, Point l2p1, Point l2p2)
        {
            // q and d are 2D cross products; d crosses the two direction vectors and is 0 when the
            // segments are parallel or collinear.
            float q = (l1p1.Y - l2p1.Y) * (l2p2.X - l2p1.X) - (l1p1.X - l2p1.X) * (l2p2.Y - l2p1.Y);
            float d = (l1p2.X - l1p1.X) * (l2p2.Y - l2p1.Y) - (l1p2.Y - l1p1.Y) * (l2p2.X - l2p1.X);

            // Parallel or collinear segments count as not intersecting, even when they overlap.
            if (d == 0)
            {
                return false;
            }

            // r and s are the crossing point's fractions along the two segments, and both must lie
            // in [0, 1]. For example, (0,0)-(10,0) against (5,-5)-(5,5) gives q 50, d 100, r 0.5
            // and s 0.5, so the result is true.
            float r = q / d;

            q = (l1p1.Y - l2p1.Y) * (l1p2.X - l1p1.X) - (l1p1.X - l2p1.X) * (l1p2.Y - l1p1.Y);
            float s = q / d;

            if (r < 0 || r > 1 || s < 0 || s > 1)
                return false;

            return true;
        }

    }
}
