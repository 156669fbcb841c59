/*
 * Runs a boss orb projectile whose attack depends on Row, with row 9 turned into a faster row 2.
 * During a windup, an 80 ms timer steps Frame up. When that step brings Frame to 5, the row's
 * attack is armed: a boomerang heading and power, a sweep pivot, or a velocity aimed at the
 * player. After that, each Update runs the row's motion, trails dust and checks for hits on the
 * player. The boomerang rows finish by homing back onto the boss. Die plays its effects once,
 * because the Alive flag guards them.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BlossomTales2
{
    public class B_MKOrb : Projectile
    {
        /// <summary>
        /// Tint for the dust trail shed each tick and for the burst in Die.
        /// </summary>
        Color colour = new Color(176, 72, 199);
        /// <summary>
        /// Heading a following row 2 orb turns toward before it starts moving; it is the player
        /// direction plus a half turn.
        /// </summary>
        private float desRot;
        /// <summary>
        /// Scaled milliseconds since the last spin step of a boomerang orb; each step past 40 ms
        /// adds an eighth of a turn to Rotation.
        /// </summary>
        private int boomerangTimer;
        /// <summary>
        /// Per-tick X/Z offset rebuilt each tick from the current heading and boomPow; its Y
        /// component is applied to Position.Z.
        /// </summary>
        private Vector2 boomerangVelocity = Vector2.Zero;
        /// <summary>
        /// Row 0 uses 1 for the outward throw and 2 for the return; row 3 uses 1 to 3 for its
        /// throws and 4 for the return. Reaching the boss sets it to 0.
        /// </summary>
        private int boomerangState;
        /// <summary>
        /// Speed of the current boomerang leg: it decays while going out and ramps up while homing.
        /// </summary>
        private float boomPow;
        /// <summary>
        /// Fixed heading of the current outward boomerang leg, taken from the player's direction
        /// when the leg starts.
        /// </summary>
        private float boomRot;
        
        public float alphaTo = 1;
        /// <summary>
        /// Pivot of the row 1 sweep in X/Z, with Z stored in Y; it is set when the sweep is armed.
        /// </summary>
        Vector2 swordCenter = Vector2.Zero;

        /// <summary>
        /// Scaled milliseconds since the last slash cue; the cue repeats once more than 250 ms have
        /// built up.
        /// </summary>
        private int boomerangSFXTimer;
        /// <summary>
        /// True unless a row 2 orb is built with a nonzero velocity; such an orb keeps that
        /// velocity and skips the turn-to-player phase.
        /// </summary>
        bool followPlayer = true;

        /// <summary>
        /// Set only by the row 9 alias; it raises the homing speed from 8 to 14.
        /// </summary>
        private bool quickOne;

        //Row = swordState.
        //0 = Boomerang
        //1 = Sword down
        //2 = Basic
        //3 = Boomerang 2x
        
        
        public B_MKOrb
            (Vector3 position, 
             int row, 
             Vector3 vel)
        {
            this.Size = new Point(16, 14);
            this.Position = position;
            // Height is forced to 32 whatever was passed; Draw lifts the sprite by Y, so the orb
            // floats above its ground point.
            this.Position.Y = 32;
            // Row 9 is not a sprite row of its own: it is stored as row 2 with quickOne set, so it
            // draws and moves like a basic orb.
            if (row == 9)
            {
                row = 2;
                this.quickOne = true;
            }
            this.Row = row;
            this.Velocity = vel;

            // A basic orb given a launch velocity faces along it plus a half turn. desRot matches,
            // and followPlayer is false, so Update moves it straight away.
            if (vel != Vector3.Zero && this.Row == 2)
            {
                this.followPlayer = false;
                this.Rotation = VectorToAngle(new Vector2(vel.X, vel.Z)) + MathHelper.Pi;
                desRot = this.Rotation;
            }
            // Tweens Frame toward 5 every 0.1 s, repeating forever and reflecting.
            tweener.Tween(this, new
            {
                Frame = 5
            }, 100 * 0.001f, 0f).Repeat(-1).Reflect();
            Game1.playSoundCue("blank180");

            Game1.makeParticleExplosion(this.Position, new Color(228, 103, 255), 10, 20, 0.5f);
        }
        public override void Update(GameTime gameTime)
        {
            // The tween advances by seconds scaled with TimeDelta, so it slows and speeds with the
            // rest of the game.
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
   
            // A stopped orb dies at once and skips the rest of its windup or motion.
            if (this.Stopped)
                Die();
            else if (Frame < 5)
            {
                // The cast truncates: 16 ms at a TimeDelta of 0.5 adds 8.
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                // Once more than 80 scaled ms have passed, Frame steps once and the timer
                // restarts.
                if (Timer > 80)
                {
                    Timer = 0;
                    Frame++;
                    // Arming happens only on the tick this timer step makes Frame exactly 5.
                    if (Frame == 5)
                    {
                        if (Row == 0)
                        {
                            boomerangState = 1;
                            // The first boomerang leg heads at the player with power 14.
                            boomRot = this.GetRotationToPlayer();
                            boomPow = 14;                            
                        }
                        else if (Row == 1)
                        {
                            // The pivot sits 130 units down in Z, the same radius the sweep keeps
                            // the orb at.
                            swordCenter = new Vector2(Position.X, Position.Z + 130);
                        }
                        else if (Row == 2)
                        {
                            if (followPlayer)
                            {
                                // The orb turns to face opposite the player, and its velocity
                                // points at them at speed 8, or 14 for the quick variant.
                                this.desRot = this.GetRotationToPlayer() + MathHelper.Pi;
                                this.Velocity = this.GetVelocityToPlayer(8);
                                if (quickOne)
                                {
                                    this.Velocity = this.GetVelocityToPlayer(14);
                                }
                            }
                        }
                        else if (Row == 3)
                        {
                            boomerangState = 1;
                            boomRot = this.GetRotationToPlayer();
                            boomPow = 12;                            
                        }
                    }
                }
            }
            else
            {
                // Two dust motes spawn each tick within 28 units of the orb in X and Z.
                for (int i = 0; i < 2; i++)
                {
                    Game1.Particles.Add(new P_Dust(new Microsoft.Xna.Framework.Vector3(this.Position.X + Game1.RandomNumber.Next(-28, 28), this.Position.Y, this.Position.Z + Game1.RandomNumber.Next(-28, 28)),
                                                          new Vector3(
                                                            Game1.RandomFloat(-200, 200, 100),
                                                            Game1.RandomFloat(20, 200, 100),
                                                            Game1.RandomFloat(-100, 100, 100)),
                                                          new Vector3(2, 0, 2), colour, 1, 0));
                }
                if (Row == 0)
                {
                    // The spin advances by time, but every step is an eighth of a turn however
                    // long the frame was.
                    boomerangTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (boomerangTimer > 40)
                    {
                        boomerangTimer = 0;
                        this.Rotation += MathHelper.PiOver4;
                    }

                    boomerangSFXTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (boomerangSFXTimer > 250)
                    {
                        boomerangSFXTimer = 0;
                        Game1.playSoundCue("slash_5");
                    }

                    if (boomerangState == 1)
                    {
                        // Outward leg: the orb moves along the fixed boomRot at the current power,
                        // scaled by TimeDelta.
                        this.boomerangVelocity = AngleToVector(boomRot) * boomPow;
                        Position.X += boomerangVelocity.X * Game1.TimeDelta;
                        Position.Z += boomerangVelocity.Y * Game1.TimeDelta;
                        // Power drops 0.15 per tick, so from 14 it takes 80 ticks to fall to 2 and
                        // turn around.
                        if (boomPow > 2)
                            boomPow -= 0.15f;
                        else
                        {
                            boomerangState = 2;
                            // The return starts slow at power 1 and ramps by 0.15 per tick up to
                            // 8.
                            boomPow = 1;
                        }
                    }
                    else if (boomerangState == 2)
                    {
                        // The last BossMinoKing or BossMinoKing2 in the enemy list wins. With none
                        // present, the target stays at the origin.
                        Vector2 bossVec = Vector2.Zero;
                        foreach (Enemy enem in Game1.CurrentLevel.Enemies)
                        {
                            if (enem is BossMinoKing || enem is BossMinoKing2)
                            {
                                bossVec = enem.PositionV2();
                            }
                        }
                        // The heading is recomputed every tick, so the orb follows a moving boss.
                        float golRot = VectorToAngle(new Vector2(bossVec.X - Position.X, bossVec.Y - Position.Z));

                        if (boomPow < 8)
                            boomPow += 0.15f;

                        this.boomerangVelocity = AngleToVector(golRot) * boomPow;
                        Position.X += boomerangVelocity.X * Game1.TimeDelta;
                        Position.Z += boomerangVelocity.Y * Game1.TimeDelta;

                        // Within 48 units of the boss the orb is dropped by clearing Alive
                        // directly, so Die's light, sound and burst do not play.
                        if (Vector2.Distance(bossVec, new Vector2(Position.X, Position.Z)) < 48)
                        {
                            Alive = false;
                            this.boomerangState = 0;
                            Game1.playSoundCue("blank106");
                        }
                    }

                    // A distance check, separate from the rectangle test below, damages the player
                    // every tick they stay within 48 units.
                    if (Vector2.Distance(new Vector2(Position.X, Position.Z), Game1.player.PositionV2()) < 48)
                    {
                        Game1.player.DamageMe(new Vector3(this.Position.X, 0, this.Position.Z), 2, 8, false);
                    }
                }
                else if (Row == 1)
                {
                    // Rotation eases 5% per tick toward five eighths of a turn times Velocity.X.
                    // With Velocity.X = 1 the target is about 3.93 rad, and with -1 it is about
                    // -3.93.
                    this.Rotation = MathHelper.Lerp(Rotation, (MathHelper.PiOver4 * 5) * Velocity.X, 0.05f);
                    // The offset is recomputed from Rotation every tick, so the sweep is driven by
                    // rotation alone and Position is overwritten, not accumulated.
                    Vector2 offset = AngleToVector(Rotation) * 130;
                    // The orb is placed on the circle of radius 130 around the pivot.
                    Position.X = swordCenter.X + offset.X;
                    Position.Z = swordCenter.Y + offset.Y;

                    // The sweep ends, with Die, once Rotation comes within 0.07 rad of either end
                    // of the ±5π/4 range.
                    if (Rotation > (MathHelper.PiOver4 * 5) - 0.07f)
                    {
                        Die();
                    }
                    if (Rotation < -(MathHelper.PiOver4 * 5) + 0.07f)
                    {
                        Die();
                    }
                }
                else if (Row == 2)
                {
                    // A following orb spends ticks turning: it covers 30% of the gap each tick and
                    // snaps once within 0.12 rad. Once Rotation equals desRot, later ticks move
                    // it.
                    if (desRot != Rotation && followPlayer)
                    {
                        this.Rotation = MathHelper.Lerp(Rotation, desRot, 0.3f);
                        if (Rotation > desRot - 0.12f &&
                           (Rotation < desRot + 0.12f))
                        {
                            this.Rotation = desRot;
                        }
                    }
                    else
                    {
                        // Straight flight along the velocity armed at Frame 5 or given at
                        // construction.
                        Position.X += Velocity.X * Game1.TimeDelta;
                        Position.Z += Velocity.Z * Game1.TimeDelta;
                    }
                }
                else if (Row == 3)
                {
                    // Spin and slash cue match row 0.
                    boomerangTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (boomerangTimer > 40)
                    {
                        boomerangTimer = 0;
                        this.Rotation += MathHelper.PiOver4;
                    }

                    boomerangSFXTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (boomerangSFXTimer > 250)
                    {
                        boomerangSFXTimer = 0;
                        Game1.playSoundCue("slash_5");
                    }

                    // States 1 to 3 are throws at the player. Each throw decays from 12 to 2, then
                    // re-aims at the player and restarts at 12.
                    if (boomerangState < 4)
                    {
                        this.boomerangVelocity = AngleToVector(boomRot) * boomPow;
                        Position.X += boomerangVelocity.X * Game1.TimeDelta;
                        Position.Z += boomerangVelocity.Y * Game1.TimeDelta;
                        if (boomPow > 2)
                            boomPow -= 0.15f;
                        else
                        {
                            // From state 1 this gives three throws. The third re-aim moves the orb
                            // to state 4 at power 12, which is above the ramp cap of 8, so it
                            // homes at 12.
                            boomerangState++;
                            boomRot = this.GetRotationToPlayer();
                            boomPow = 12;
                        }
                        
                    }
                    else if (boomerangState == 4)
                    {
                        Vector2 bossVec = Vector2.Zero;
                        foreach (Enemy enem in Game1.CurrentLevel.Enemies)
                        {
                            if (enem is BossMinoKing || enem is BossMinoKing2)
                            {
                                bossVec = enem.PositionV2();
                            }
                        }
                        float golRot = VectorToAngle(new Vector2(bossVec.X - Position.X, bossVec.Y - Position.Z));

                        if (boomPow < 8)
                            boomPow += 0.15f;

                        this.boomerangVelocity = AngleToVector(golRot) * boomPow;
                        Position.X += boomerangVelocity.X * Game1.TimeDelta;
                        Position.Z += boomerangVelocity.Y * Game1.TimeDelta;

                        // On arrival the orb clears Alive silently, as row 0 does.
                        if (Vector2.Distance(bossVec, new Vector2(Position.X, Position.Z)) < 48)
                        {
                            Alive = false;
                            this.boomerangState = 0;
                            Game1.playSoundCue("blank106");

                            // It also sets SecondTimer to 99 on each BossMinoKing or
                            // BossMinoKing2.
                            foreach (Enemy enem in Game1.CurrentLevel.Enemies)
                            {
                                if (enem is BossMinoKing || enem is BossMinoKing2)
                                {
                                    enem.SecondTimer = 99;
                                }
                            }
                        }
                    }

                    if (Vector2.Distance(new Vector2(Position.X, Position.Z), Game1.player.PositionV2()) < 48)
                    {
                        Game1.player.DamageMe(new Vector3(this.Position.X, 0, this.Position.Z), 2, 8, false);
                    }
                }

                // This rectangle hit covers every armed row. It is skipped while the player is
                // rolling. Damage comes from the point one velocity step behind the orb.
                Rectangle playerRect = Game1.player.GetRectangle();
                Rectangle orbRect = this.GetRectangle();
                if (playerRect.Intersects(orbRect) && !Game1.player.Rolling)
                {
                    Die();
                    Game1.player.DamageMe(this.Position - this.Velocity, 2, 8, false);
                    // For the double boomerang, a player hit also sets SecondTimer to 99, here
                    // only on BossMinoKing enemies.
                    if (Row == 3)
                    {
                        foreach (Enemy enem in Game1.CurrentLevel.Enemies)
                        {
                            if (enem is BossMinoKing)
                            {
                                enem.SecondTimer = 99;
                            }
                        }
                    }
                }
            }

            // Row 2 orbs are culled 100 units beyond the level edges. Level size is in 64-unit
            // tiles, so a width of 20 gives a limit of 1380. This runs during the windup too.
            if (Row == 2)
            {
                if (Position.X < -100 ||
                    Position.Z < -100 ||
                    Position.X > (Game1.CurrentLevel.Width * 64) + 100 ||
                    Position.Z > (Game1.CurrentLevel.Height * 64) + 100)
                {
                    Alive = false;
                }
            }
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            // Row 3 reads the same sheet row as row 0, because its source rectangle has no row
            // offset.
            if (Row == 3)
            {
                // The sprite is lifted on screen by Y, pivots at its center and sorts by Z plus
                // 300.
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(696 + (this.Frame * 26), 768, 26, 54), Color.White * Alpha,
                    Rotation, new Vector2(13, 27), Scale, Se, Position.Z + 300 + Zdepth);
            }
            else
            {
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(696 + (this.Frame * 26), 768 + (this.Row * 54), 26, 54), Color.White * Alpha,
                                 Rotation, new Vector2(13, 27), Scale, Se, Position.Z + 300 + Zdepth);
            }
        }
        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
            // Faint glow at 20% opacity, drawn in the light pass at the orb's position and
            // rotation.
            spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(851, 368, 77, 59), Color.White * 0.2f,
                                 Rotation, new Vector2(60, 29), Scale, Se, 0f);
        }
        public override void Die()
        {
            // The Alive guard makes repeat calls do nothing, so the effects play once.
            if (Alive)
            {
                // Position minus (0, 0, -32) places the light 32 units further along Z.
                Game1.makeLightOrb(Position - new Vector3(0, 0, -32), 15, 0.2f, 0, 4);
                Game1.playSoundCue("blank156", Position);
                Alive = false;
                // Eight dust bits start 20 to 40 high, just below the orb in Z, and fly out at
                // random speeds up to 600 on each axis.
                for (int i = 0; i < 8; i++)
                {
                    int randX = Game1.RandomNumber.Next((int)Position.X - 20, (int)Position.X + 20);
                    int randY = Game1.RandomNumber.Next((int)Position.Z + 2, (int)Position.Z + 8);
                    int randWH = Game1.RandomNumber.Next(1, 3);
                    Game1.Particles.Add(new P_Dust(new Microsoft.Xna.Framework.Vector3(randX, Game1.RandomNumber.Next(20, 40), randY),
                                                          new Vector3(
                                                            Game1.RandomFloat(-600, 600, 100),
                                                            Game1.RandomFloat(-600, 600, 100),
                                                            Game1.RandomFloat(-600, 600, 100)),
                                                          new Vector3(randWH, 0, randWH), colour, 1, 0));
                }
            }
        }
    }
}
