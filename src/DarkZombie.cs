/*
 * Runs a zombie enemy as a state machine keyed on its sprite-sheet Row. It either drops in from
 * above or waits buried until the player comes near, then rises, shuffles toward the player and
 * periodically vomits slime. Update advances the current state and derives a shadow size and alpha
 * from height, which Draw uses. The damage and collision overrides all consult CanAttack, so the
 * zombie can neither hurt nor be hurt while it is emerging or still high in the air.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
	/// <summary>
	/// Row 0 is the buried and emerging sequence, Row 1 is walking, and Row 2 is either puking
	/// (frames 0 to 5) or falling in (frames 6 and 7).
	/// </summary>
	public class DarkZombie : Enemy
    {
        /// <summary>
        /// Starts at 0, so the first move trigger after surfacing goes straight to puking. After a
        /// puke it is reset to 3 to 5, which gives 2 to 4 walking steps before the next puke.
        /// </summary>
        private int pukeCount;
        /// <summary>
        /// Written every Update from Position.Y and read only by Draw's shadow pass.
        /// </summary>
        private float shadowScale;
        private float shadowAlpha;
        /// <summary>
        /// Frame -1 marks the zombie as buried and invisible: Draw skips it and Row 0 waits for the
        /// player to come close.
        /// </summary>
        public DarkZombie(Vector3 position)
        {
            Name = "DarkZombie";
            Position = position;
            StartPosition = position;
            Size = new Vector3(14, 0, 6);
            Health = 5;
            Frame = -1;
            CollWithEnemies = false;
            FrameSize = new Point(32, 32);
            Center = new Vector2(16, 23);
            DamageOffset = 3 * FrameSize.Y;
            puffOffset = 24;
            // Every transition into Row 1 overwrites this value before Row 1 first reads it.
            AttackTimer = Game1.RandomNumber.Next(300, 700);
            // A zombie placed above the ground falls in instead of rising, using the Row 2 falling
            // frames 6 and 7.
            if (Position.Y > 1)
            {
                Row = 2;
                Frame = 6;
            }
            if (Game1.USE_TAOS) { TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"]; }
            else { Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + Name); }
        }
        /// <summary>
        /// Returns false while buried or emerging (Row 0 below frame 5, which includes the buried
        /// -1) and while more than 4 units above ground.
        /// </summary>
        public override bool CanAttack()
        {
            if ((Row == 0 && Frame < 5) || Position.Y > 4)
                return false;
            return true;
        }
        /// <summary>
        /// Each of these gates sends the hit through CanAttack, so attacks pass through the zombie
        /// while it is rising or falling.
        /// </summary>
        public override void DamageMe(Vector3 otherPosition, int damage, float force)
        {
            if (CanAttack())
                base.DamageMe(otherPosition, damage, force);
        }
        public override void UnavoidableDamage(Vector3 otherPosition, int damage, float force)
        {
            if (CanAttack())
                base.UnavoidableDamage(otherPosition, damage, force);
        }
        public override void PlayerCollision(string xz, int damage = 1)
        {
            if (CanAttack())
                base.PlayerCollision(xz, damage);
        }
        public override void Update(GameTime gameTime)
        {
            // Falling branch: it runs regardless of DamageTimer and alternates frames 6 and 7
            // every 80 ms.
            if (Position.Y > 1)
            {
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Timer > 80)
                {
                    Timer = 0;
                    Frame++;
                    if (Frame > 7)
                        Frame = 6;
                }
                // Drops 13 units per update, scaled by TimeDelta. For example, from Y = 300 at
                // TimeDelta 1 it reaches 1 after 23 updates and lands.
                Position.Y -= 13f * Game1.TimeDelta;
                if (Position.Y <= 1)
                {
                    // Snapping to exactly 0 keeps the falling test, CanAttack and the shadow code
                    // treating it as grounded from now on.
                    Position.Y = 0;
                    Game1.Particles.Add(new T_Shockwave(Position, 24, 18, 8));
                    Timer = 0;
                    // Row 1 moves once AttackTimer passes 1500, so a value of 1100 to 1599 makes
                    // the first step come after roughly 0 to 400 ms of scaled time.
                    AttackTimer = Game1.RandomNumber.Next(1100, 1600);
                    Frame = 7;
                    Row = 1;
                    Game1.playSoundCue("blank086", Position);
                }
            }
            else
            {
                // All ground behaviour pauses while DamageTimer is running, so a hit freezes the
                // zombie in its current state.
                if (DamageTimer < 1)
                {
                    if (Row == 0)
                    {
                        // Buried state: it stays hidden until the player is within 300 units.
                        if (Frame == -1)
                        {
                            if (GetDistanceToPlayer() < 300)
                            {
                                Frame = 0;
                                // A negative Timer delays the first frame advance by up to 750 ms
                                // beyond the usual 80 ms. This staggers zombies that trigger
                                // together.
                                Timer = Game1.RandomNumber.Next(-750, 0);
                                Game1.Particles.Add(new ZombiePit(Position + new Vector3(0, 0, 0), 0));
                                // Enemy collision is switched on only once the zombie surfaces;
                                // the constructor disables it while it is buried.
                                CollWithEnemies = true;
                                Se = SpriteEffects.None;
                                if (Position.X > Game1.player.Position.X) { Se = SpriteEffects.FlipHorizontally; }
                            }
                        }
                        else
                        {
                            // The cue is requested on every update spent on frame 0 or frame 3,
                            // not just once per frame.
                            if (Frame == 0 || Frame == 3)
                                Game1.playSoundCue("blank106", Position);
                            // During frames 0 to 3, each update throws one dirt giblet from a
                            // random spot within 24 units in X and 12 units in Z.
                            if (Frame < 4)
                            {
                                int x = Game1.RandomNumber.Next((int)Position.X - 24, (int)Position.X + 24);
                                int z = Game1.RandomNumber.Next((int)Position.Z - 12, (int)Position.Z + 12);
                                Game1.Particles.Add(new Giblet(new Vector3(x, 0, z),
                                    GetRandomVelocity(1, 4, 1, 4), 56 + Game1.RandomNumber.Next(4)));
                            }
                            Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                            if (Timer > 80)
                            {
                                Timer = 0;
                                Frame++;
                                // After frame 7 the rise is complete and the zombie enters the
                                // walking row with a fresh move timer.
                                if (Frame > 7)
                                {
                                    AttackTimer = Game1.RandomNumber.Next(1100, 1600);
                                    Frame = 7;
                                    Row = 1;
                                    Game1.playSoundCue("blank086", Position);
                                }
                            }
                        }
                    }
                    else if (Row == 1)
                    {
                        // Walking loops frames 0 to 7 at 100 ms each.
                        Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                        if (Timer > 100)
                        {
                            Timer = 0;
                            Frame++;
                            if (Frame > 7) { Frame = 0; }
                        }
                        // AttackTimer counts upward here. Row 1 acts when it exceeds 1500.
                        AttackTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                        if (AttackTimer > 1500)
                        {
                            // Resetting to 0 to 999 puts the next step roughly 500 to 1500 ms
                            // away.
                            AttackTimer = Game1.RandomNumber.Next(1000);
                            Velocity = GetNewVelocity(2f);
                            pukeCount--;
                            // For example, with pukeCount 3 the first two triggers only pick new
                            // velocities and the third stops the zombie to puke.
                            if (pukeCount < 1)
                            {
                                Velocity = Vector3.Zero;
                                Row = 2;
                                Frame = 0;
                                // A Timer of -500 holds frame 0 for about 600 ms before the mouth
                                // starts opening.
                                Timer = -500;
                                SecondTimer = 0;
                                pukeCount = Game1.RandomNumber.Next(3, 6);
                            }
                        }
                        else
                        {
                            // While standing still it shows frame 7; Draw also swaps the row to 0
                            // for this pose.
                            if (Velocity.X == 0 && Velocity.Z == 0)
                            {
                                Frame = 7;
                            }
                        }
                    }
                    else if (Row == 2)
                    {
                        // Bleeds off any leftover walking or knockback speed while puking.
                        VelocityToZero(0.4f);
                        Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                        if (Timer > 100)
                        {
                            Timer = 0;
                            Frame++;
                            // Frame 3 is reached by increment only once per puke, because the loop
                            // below jumps back to 3 directly, so the cue plays once.
                            if (Frame == 3)
                                Game1.playSoundCue("blank086", Position);
                            if (Frame > 4)
                            {
                                // Frames cycle 3, 4, 5 and back to 3. SecondTimer counts four such
                                // loops of about 200 ms each before the zombie returns to walking.
                                if (SecondTimer < 4)
                                {
                                    // The puddle is placed only on the first loop, 48 units to the
                                    // facing side and 28 units toward +Z.
                                    if (SecondTimer == 0)
                                    {
                                        //start burping the slime
                                        int xOffset = -48;
                                        if (Se == SpriteEffects.None)
                                            xOffset *= -1;
                                        Game1.Particles.Add(new TerraOzzPuddle(Position +
                                            new Vector3(xOffset, 0, 28),
                                            0, 1));
                                    }
                                    SecondTimer++;
                                    Frame = 3;
                                }
                                else
                                {
                                    AttackTimer = Game1.RandomNumber.Next(1100, 1600);
                                    Frame = 7;
                                    Row = 1;
                                }
                            }
                        }
                        // While the mouth is open (frame above 2), one slime giblet per update
                        // leaves 8 units to the facing side and 32 units up. Its X velocity sign
                        // matches the facing.
                        if (Frame > 2)
                        {
                            int xOffset = -8;
                            float zVel = Game1.RandomFloat(-60, -30, 10);
                            if (Se == SpriteEffects.None)
                            {
                                zVel = Game1.RandomFloat(30, 60, 10);
                                xOffset *= -1;
                            }
                            Game1.Particles.Add(new Giblet(Position +
                                new Vector3(xOffset, 32, 12),
                                new Vector3(zVel,
                                    Game1.RandomFloat(20, 35, 10),
                                    Game1.RandomFloat(-10, 30, 10)),
                                Game1.RandomNumber.Next(90, 93), false));
                        }
                    }
                }
            }
            // Facing follows the horizontal velocity; a zero X keeps the previous facing.
            if (Velocity.X < 0)
                Se = SpriteEffects.FlipHorizontally;
            else if (Velocity.X > 0)
                Se = SpriteEffects.None;

            PositionPlusVelocities(0.4f);
            BaseUpdate(gameTime.ElapsedGameTime.Milliseconds);
            // Shadow shrinks in alpha and grows with height. For example, Y = 300 gives alpha 0.3
            // - 0.12 = 0.18 and scale 4 + 2 = 6, and from Y = 750 up the alpha clamps to 0.
            if (Position.Y > 0)
            {
                shadowAlpha = 0.3f - (Position.Y / 2500);
                shadowScale = 4 + (Position.Y / 150);
                // Just above the ground, the shadow uses the grounded values so it does not
                // flicker on landing.
                if (Position.Y < 2)
                {
                    shadowScale = 4;
                    shadowAlpha = 0.3f;
                }
                if (shadowAlpha < 0)
                    shadowAlpha = 0;
                if (shadowScale < 1)
                    shadowScale = 1;
            }
            else
            {
                shadowAlpha = 0.3f;
                shadowScale = 4;
            }
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            // A buried zombie (Frame -1) draws nothing, not even a shadow.
            if (Frame > -1)
            {
                int r = Row;
                // Standing in Row 1 is drawn with the last emerge frame from row 0. The Frame = 7
                // write persists into the next Update.
                if (Row == 1 && Velocity.X == 0 && Velocity.Z == 0)
                {
                    r = 0;
                    Frame = 7;
                }
                // Height is subtracted from screen Y to lift the sprite, and DamageHeight shifts
                // the source rectangle to the hit-flash copy of the sheet.
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y),
                    new Rectangle(TextureOffset.X + Frame * 32, TextureOffset.Y + DamageHeight + r * 32, 32, 32),
                    Color.White, 0, new Vector2(16, 23), Scale, Se, Position.Z + Zdepth);
                // The shadow appears only for rows above 0, so not while emerging or in the idle
                // pose. It comes from the cell at column 5, row 2, is drawn at ground level, and
                // sits at depth 5 plus Zdepth.
                if (r > 0)
                {
                    spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z),
                        new Rectangle(TextureOffset.X + 5 * 32, TextureOffset.Y + 2 * 32, 32, 32),
                        Color.White * shadowAlpha, 0, new Vector2(16, 23), shadowScale, Se, 5f + Zdepth);
                }
            }
            // In the enemy editor's debug mode, a half-transparent marker from column 7, row 0
            // shows where the zombie was placed.
            if (Game1.enemyEditor.debugging)
            {
                spriteBatch.Draw(Sprite, new Vector2((int)StartPosition.X, (int)StartPosition.Z),
                            new Rectangle(TextureOffset.X + 7 * 32, TextureOffset.Y, 32, 32),
                            Color.White * 0.5f, 0, new Vector2(16, 23), Scale, Se, Position.Z);
            }
        }
        /// <summary>
        /// Editor placement preview: the layer depth comes from the mouse's world Y.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            float z = (int)(Game1.Camera.Center.Y) - 360 + Input.MousePosition.Y;
            // Left Shift snaps the depth down to a multiple of 64 and Right Shift to the midpoint
            // of that band. For example, 150 becomes 128 or 160.
            if (Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.LeftShift))
                z = (int)z / 64 * 64;
            if (Input.IsKeyDown(Microsoft.Xna.Framework.Input.Keys.RightShift))
                z = (int)z / 64 * 64 + 32;
            spriteBatch.Draw(Sprite, new Vector2((int)position.X, (int)position.Y),
                new Rectangle(TextureOffset.X + 7 * FrameSize.X, TextureOffset.Y, FrameSize.X, FrameSize.Y),
                Color.White, 0, Center, Scale, Se, z);
        }

        /// <summary>
        /// Touching the player only counts once it can attack. It then halts in the walk row, and a
        /// 500 to 999 AttackTimer makes it wait about 500 to 1000 ms before moving again.
        /// </summary>
        public override void CollisionPlayer()
        {
            if (CanAttack())
            {
                AttackTimer = Game1.RandomNumber.Next(500, 1000);
                Frame = 7;
                Row = 1;
                Velocity = Vector3.Zero;
                base.CollisionPlayer();
            }
        }
    }
}
