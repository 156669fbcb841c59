/*
 * Runs an enemy whose movement depends on the global water level. On dry ground (WaterLevelAlpha
 * at or below 0) it alternates between resting and drifting in random directions. When fully
 * flooded (at or above 1) it swims straight lines in a swim, stop and pause rhythm, moving axis by
 * axis with collision. At in-between levels, while the water isn't rising, it checks its corners
 * against blocking tiles and picks a nearby open tile to walk to. A pending moveto target
 * overrides all of this until reached. state and AttackTimer are shared by the land and water
 * cycles, but AttackTimer counts down on land and up in water.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
    public class Octo: Enemy
    {
        /// <summary>
        /// Either 0 or 1. On land 0 rests and 1 drifts. In water 0 swims then stops, and 1 pauses.
        /// </summary>
        int state = 0;
        /// <summary>
        /// Target in world X and Z, with Z stored in the Y component. Vector2.Zero means no target,
        /// which is safe because targets are always tile centres, offset by 32.
        /// </summary>
        Vector2 moveto = Vector2.Zero;

        public Octo(Vector3 position)
        {
            Name = "Octo";
            Position = position;
            StartPosition = position;
            Size = new Vector3(14, 16, 10);
            Health = 6;
            FrameSize = new Point(28, 24);
            Center = new Vector2(14, 16);
            // The damage row sits three frame heights down: 3 × 24 = 72.
            DamageOffset = FrameSize.Y * 3;
            AttackTimer = Game1.RandomNumber.Next(1000, 1500);
            // Tile values treated as blocking by the corner check in the partial-water branch.
            CollisionInts = new int[] { 1, 17, 19, 22, 25, 26, 27, 31, 37, 40 };
            if (Game1.USE_TAOS)
            {
                TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"];
            }
            else Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + Name);
        }

        public override void Update(GameTime gameTime)
        {
            if(moveto != Vector2.Zero)
            {
                // Steps straight at the target, 2 units per update unscaled by TimeDelta, without
                // collision. It stops inside a 16x16 square around the target, and since each step
                // is 2 it can't jump past it.
                float angle = VectorToAngle(new Vector2(moveto.X - Position.X, moveto.Y - Position.Z));
                Vector2 temp = AngleToVector(angle) * 2.0f;
                Position += new Vector3(temp.X, 0, temp.Y);
                Rectangle r = new Rectangle((int)moveto.X - 8, (int)moveto.Y - 8, 16, 16);
                if(r.Contains((int)Position.X, (int)Position.Z))
                {
                    moveto = Vector2.Zero;
                }
            }
            else
            {
                if (Game1.WaterLevelAlpha <= 0)
                {
                    if (state == 0)
                    {
                        VelocityToZero(0.15f);
                        // Frames 0 to 5 advance every 100 ms.
                        Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                        if (Timer > 100)
                        {
                            Timer = 0;
                            Frame++;
                            if (Frame > 5)
                            {
                                Frame = 0;
                            }
                        }
                        AttackTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                        // When the rest ends, the octo drifts at speed 2 at a random angle for
                        // 1500 to 2000 ms.
                        if (AttackTimer < 0)
                        {
                            state = 1;
                            AttackTimer = Game1.RandomNumber.Next(1500, 2000);
                            float angle = Game1.RandomFloat(-314, 314, 100.0f);
                            Vector2 temp = AngleToVector(angle) * 2.0f;
                            Velocity = new Vector3(temp.X, 0, temp.Y);
                        }
                    }
                    else if(state == 1)
                    {
                        Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                        if (Timer > 100)
                        {
                            Timer = 0;
                            Frame++;
                            if (Frame > 5)
                            {
                                Frame = 0;
                            }
                        }
                        AttackTimer -= (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                        if(AttackTimer < 0)
                        {
                            // After drifting it rests for 500 to 1500 ms. Only the rest state
                            // calls VelocityToZero, so the drift speed stays constant until then.
                            AttackTimer = Game1.RandomNumber.Next(500, 1500);
                            state = 0;
                        }
                    }
                    // This movement call only runs on land, because the water branch moves the
                    // octo by hand.
                    PositionPlusVelocities(0.4f);
                }
                else if (Game1.WaterLevelAlpha >= 1)
                {
                    if (state == 0)
                    {
                        Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                        if (Timer > 100)
                        {
                            Timer = 0;
                            Frame++;
                            if (Frame > 5)
                            {
                                Frame = 0;
                            }
                        }
                        // Counting up, state 0 swims for 1400 ms, then holds still until 1500.
                        // State 1 then waits until 1600 before picking a new direction. Entering
                        // water with a leftover land value, say 1200, means the octo stops after
                        // only 200 more ms.
                        AttackTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                        if(AttackTimer > 1400)
                        {
                            //Float to a stop
                            Velocity = Vector3.Zero;
                        }
                        if (AttackTimer > 1500)
                        {
                            Frame = 0;
                            Timer = 0;
                            state = 1;
                            AttackTimer = 0;
                        }
                    }
                    else if (state == 1)
                    {
                        Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                        if (Timer > 100)
                        {
                            Timer = 0;
                            Frame++;
                            if (Frame > 5)
                            {
                                Frame = 0;
                            }
                        }
                        AttackTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                        if (AttackTimer > 1600)
                        {
                            AttackTimer = 0;
                            state = 0;
                            Timer = 0;
                            Frame = 0;
                            float angle = Game1.RandomFloat(-314, 314, 100.0f);
                            Vector2 temp = AngleToVector(angle) * 2.0f;
                            Velocity = new Vector3(temp.X, 0, temp.Y);
                        }
                    }
                    // Only knockback decays here, so swimming speed stays constant until zeroed.
                    DamageVelocityToZero(0.4f);

                    //X movement
                    if (GrapplePause == 0)
                    {
                        Position.X += Velocity.X * Game1.TimeDelta;
                        Position.X += DamageVelocity.X * Game1.TimeDelta;
                    }
                    CollisionX();

                    //Z movement
                    if (GrapplePause == 0)
                    {
                        Position.Z += Velocity.Z * Game1.TimeDelta;
                        Position.Z += DamageVelocity.Z * Game1.TimeDelta;
                    }
                    CollisionZ();
                }
                else
                {
                    if (!Game1.WaterLevelUp)
                    {
                        // Tests the four corners of GetRectangle against the 64-pixel grid,
                        // indexed [row, column]. Corners outside the grid are ignored.
                        bool hit = false;
                        Rectangle r = GetRectangle();
                        int x = r.X / 64;
                        int y = r.Y / 64;
                        if (x > -1 && y > -1 && x < Game1.CurrentLevel.Width && y < Game1.CurrentLevel.Height && CollisionInts.Contains(Game1.CurrentLevel.Grid_Collision[y, x]))
                        {
                            hit = true;
                        }
                        x = r.Right / 64;
                        y = r.Y / 64;
                        if (x > -1 && y > -1 && x < Game1.CurrentLevel.Width && y < Game1.CurrentLevel.Height && CollisionInts.Contains(Game1.CurrentLevel.Grid_Collision[y, x]))
                        {
                            hit = true;
                        }
                        x = r.X / 64;
                        y = r.Bottom / 64;
                        if (x > -1 && y > -1 && x < Game1.CurrentLevel.Width && y < Game1.CurrentLevel.Height && CollisionInts.Contains(Game1.CurrentLevel.Grid_Collision[y, x]))
                        {
                            hit = true;
                        }
                        x = r.Right / 64;
                        y = r.Bottom / 64;
                        if (x > -1 && y > -1 && x < Game1.CurrentLevel.Width && y < Game1.CurrentLevel.Height && CollisionInts.Contains(Game1.CurrentLevel.Grid_Collision[y, x]))
                        {
                            hit = true;
                        }
                        // The first open tile in this order becomes the target: own tile, right,
                        // left, up, down, down-right, down-left, up-right, up-left. For example,
                        // at position (150, 90) the tile is (2, 1). If that tile is blocked and
                        // (3, 1) is open, moveto becomes (224, 96). If none is open, moveto stays
                        // zero.
                        if(hit)
                        {
                            //Move out of water
                            moveto = Vector2.Zero;
                            x = (int)Position.X / 64;
                            y = (int)Position.Z / 64;
                            if(IsOpenTile(x, y))
                            {
                                moveto = new Vector2(x * 64 + 32, y * 64 + 32);
                            }
                            else if (IsOpenTile(x + 1, y))
                            {
                                moveto = new Vector2((x + 1) * 64 + 32, y * 64 + 32);
                            }
                            else if (IsOpenTile(x - 1, y))
                            {
                                moveto = new Vector2((x - 1) * 64 + 32, y * 64 + 32);
                            }
                            else if (IsOpenTile(x, y - 1))
                            {
                                moveto = new Vector2(x * 64 + 32, (y - 1) * 64 + 32);
                            }
                            else if (IsOpenTile(x, y + 1))
                            {
                                moveto = new Vector2(x * 64 + 32, (y + 1) * 64 + 32);
                            }
                            else if (IsOpenTile(x + 1, y + 1))
                            {
                                moveto = new Vector2((x + 1) * 64 + 32, (y + 1) * 64 + 32);
                            }
                            else if (IsOpenTile(x - 1, y + 1))
                            {
                                moveto = new Vector2((x - 1) * 64 + 32, (y + 1) * 64 + 32);
                            }
                            else if (IsOpenTile(x + 1, y - 1))
                            {
                                moveto = new Vector2((x + 1) * 64 + 32, (y - 1) * 64 + 32);
                            }
                            else if (IsOpenTile(x - 1, y - 1))
                            {
                                moveto = new Vector2((x - 1) * 64 + 32, (y - 1) * 64 + 32);
                            }
                        }
                    }
                }
            }
            // Runs every update, including while the octo is walking to a moveto target.
            BaseUpdate(gameTime.ElapsedGameTime.Milliseconds, 1000);
        }

        public override void HitSomething()
        {
            // On land this shortens the current rest or drift to at most 500 ms. In water, where
            // the timer counts up, it sets the count back to 500 instead.
            if (AttackTimer > 500) AttackTimer = 500;
        }

        public override void CollisionPlayer()
        {
            // The octo deals 1 damage with force 8. If the player's bubble shield is active, it
            // takes 1 damage back.
            Game1.player.DamageMe(Position, 1, 8.0f);
            if (Game1.player.bubbleShieldTimer > 0)
            {
                DamageMe(Game1.player.Position, 1, 8.0f);
            }
        }

        public override void Die()
        {
            // Handles death without calling the base. The smoke puff is placed at the whole-number
            // position, raised by puffOffset on Y.
            Alive = false;
            Game1.playSoundCue("poof");
            Particle temp = new SmokePuff(new Vector3((int)Position.X, (int)Position.Y + puffOffset, (int)Position.Z), 5.0f, 4.0f);
            Game1.Particles.Add(temp);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Three layers are drawn at Z minus Y. Row 1 is always opaque. Row 0 fades out as
            // water rises, and row 2 fades in above both. At WaterLevelAlpha 0.25, row 0 draws at
            // 75% opacity and row 2 at 25%. Row 2 ignores DamageHeight.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + (Frame * FrameSize.X), TextureOffset.Y + DamageHeight + (1 * FrameSize.Y), FrameSize.X, FrameSize.Y), Color.White, 0, Center, Scale, Se, Position.Z + 1 + Zdepth);
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + (Frame * FrameSize.X), TextureOffset.Y + DamageHeight + 0, FrameSize.X, FrameSize.Y), Color.White * (1.0f - Game1.WaterLevelAlpha), 0, Center, Scale, Se, Position.Z + Zdepth);
            if(Game1.WaterLevelAlpha > 0)
            {
                //In Water
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + (Frame * FrameSize.X), TextureOffset.Y + (2 * FrameSize.Y), FrameSize.X, FrameSize.Y), Color.White * Game1.WaterLevelAlpha, 0, Center, Scale, Se, Position.Z + 1.1f + Zdepth);
            }
        }

        /// <summary>
        /// True when (x, y) lies inside the collision grid and holds a tile the octo can stand on
        /// (0 or 30).
        /// </summary>
        private bool IsOpenTile(int x, int y)
        {
            // The bounds tests short-circuit before the grid read, so neighbours outside the level
            // return false instead of indexing out of range.
            return x > -1 && y > -1 && x < Game1.CurrentLevel.Width && y < Game1.CurrentLevel.Height && (Game1.CurrentLevel.Grid_Collision[y, x] == 0 || Game1.CurrentLevel.Grid_Collision[y, x] == 30);
        }
    }
}
