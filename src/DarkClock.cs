/*
 * Drives a hopping enemy that waits until the player enters its attack rectangle and plays a
 * wake-up animation in sprite row 0. In row 1 it then alternates between firing a beam at the
 * player and a run of hops toward them. Update runs a frame-stepped state machine over Frame, Row,
 * Timer and counter, and separately advances laserTimer, which moves the beam through aiming,
 * growing, sweeping, hitting and retracting. Draw and Draw_Lights draw the beam from laserTimer,
 * laserLength, desLL, laserEnd and laserRotation exactly as Update last left them. A player who
 * blocks with a level-3 shield while facing the clock gets their own laser timer and rotation set
 * instead of taking damage.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class DarkClock : Enemy
    {
        public DarkClock(Vector3 position)
        {
            Name = "DarkClock";
            Position = position;
            StartPosition = position;
            Size = new Vector3(14, 20, 16);
            Health = 6;
            FrameSize = new Point(32, 37);
            Center = new Vector2(16, 27);
            DamageOffset = FrameSize.Y * 2;
            puffOffset = 32;
            // AttackTimer starts at a random value from 2000 to 2999 ms, since Next excludes its
            // upper bound.
            AttackTimer = Game1.RandomNumber.Next(2000, 3000);

            // With USE_TAOS the sprite comes from a shared atlas at a per-name offset, otherwise
            // from its own texture; Draw adds TextureOffset to each source rectangle, which lets
            // both layouts share one drawing path.
            if (Game1.USE_TAOS)
                TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"];
            else
                Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + Name);

            // Bounces laserWidth between its starting 0 and 0.4 over 0.05 s per leg, reflected and
            // repeated. The beam and end glow are drawn 2.5 + laserWidth wide, so their width
            // flickers.
            laserTweener.Tween(this, new { laserWidth = 0.4f }, 0.05f).Ease(Ease.SineInOut).Reflect().Repeat(-1);
        }

        /// <summary>
        /// Beam clock in scaled milliseconds, where 0 means no beam and a shot starts it at 250.
        /// Under 750 the end tracks the player, over 500 the top eye shows, over 1000 the beam
        /// draws and grows, over 1250 the end creeps after the player, between 1200 and 3500 it can
        /// hit, and past 3500 it retracts.
        /// </summary>
        int laserTimer;
        /// <summary>
        /// Drawn beam length in pixels; it moves by 32 per frame (scaled by TimeDelta) toward desLL
        /// and is used as the lengthwise scale of a one-texel strip.
        /// </summary>
        int laserLength;
        Vector2 laserEnd = Vector2.Zero;
        float laserRotation;
        /// <summary>
        /// Target beam length: the distance from the emitter point to laserEnd, capped at 500.
        /// </summary>
        int desLL;
        int laserSfxTimer;
        float laserWidth;
        /// <summary>
        /// Counts frames spent at full length so that a scorch mark is laid on every second one.
        /// </summary>
        int endParticleCount;
        /// <summary>
        /// Emitter offset: X is subtracted from Position.X with its sign kept matching the facing,
        /// and Y is subtracted from Position.Z, so the beam starts 48 pixels above the ground point
        /// on screen.
        /// </summary>
        Point laserOffset = new Point(0, 48);
        Tweener laserTweener = new Tweener();

        public override void DamageMe(Vector3 otherPosition, int damage, float force)
        {
            base.DamageMe(otherPosition, damage, force);
            // Keeps only 70% of the vertical velocity left after the base damage handling, damping
            // vertical motion from the hit.
            Velocity.Y *= 0.7f;
        }

        /// <summary>
        /// Hops finished in the current run; the fourth hop ends a run, or fewer when the player is
        /// close.
        /// </summary>
        int counter;
        /// <summary>
        /// Flips at each idle decision so that a beam is never fired twice in a row.
        /// </summary>
        bool shotLast;
        /// <summary>
        /// Whether the beam line touched the player. The scorch check reads it before it is reset
        /// and recomputed, so that check sees the previous frame's result.
        /// </summary>
        bool lcolplayer;

        public override void Update(GameTime gameTime)
        {
            // Both tweeners advance by scaled seconds, and the sound cues scheduled on tweener for
            // a shot play on this clock.
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
            laserTweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
            // All behaviour pauses while DamageTimer runs, but gravity and movement below still
            // apply.
            if (DamageTimer < 1)
            {
                // Row 0 is the dormant and wake-up sequence; any other row is the active loop.
                if (Row == 0)
                {
                    if (Frame == 0)
                    {
                        if (GetAttackRectangle().Contains((int)Game1.player.Position.X, (int)Game1.player.Position.Z))
                        {
                            Frame = 1;
                            Game1.playSoundCue("blank004");
                        }
                    }
                    else if (Frame < 9)
                    {
                        // Timer accumulates scaled milliseconds, and each step past 80 advances
                        // one frame, so waking from frame 1 to 9 takes about 8 × 80 = 640 ms at
                        // TimeDelta 1.
                        Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                        if (Timer > 80)
                        {
                            Timer = 0;
                            Frame++;
                            if (Frame == 4 || Frame == 6)
                                Game1.playSoundCue("blank004");

                            // Past frame 8 the clock moves to the active row with Timer cleared,
                            // so its first idle decision comes on the next frame.
                            if (Frame > 8)
                            {
                                Row = 1;
                                Frame = 0;
                                Timer = 0;
                            }
                        }
                    }
                }
                else
                {
                    // Frame 0 of the active row is the idle decision point; nothing is decided
                    // while a beam is running (laserTimer > 0).
                    if (Frame == 0)
                    {
                        if (laserTimer <= 0)
                        {
                            Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                            // Timer is set to -500 after each hop run and each beam, so this check
                            // holds the clock idle for about 500 ms before it chooses again.
                            if (Timer > 0)
                            {
                                // Fires only within 400 units and only when the previous choice
                                // was not a beam. At exactly 400 it neither fires nor goes back to
                                // sleep; it hops.
                                if (GetDistanceToPlayer() < 400 && !shotLast)
                                {
                                    shotLast = true;
                                    // Starting laserTimer at 250 places the shot 250 ms into its
                                    // schedule. The two cues play 250 ms and 750 ms later, near
                                    // laserTimer 500 and 1000.
                                    laserTimer = 250;
                                    tweener.Timer(0.25f).OnComplete(delegate { Game1.playSoundCue("blank064"); });
                                    tweener.Timer(0.75f).OnComplete(delegate { Game1.playSoundCue("blank049"); });
                                }
                                else
                                {
                                    // Otherwise it clears shotLast and starts a hop run at frame
                                    // 3. If the player is beyond 400 units, it instead returns to
                                    // dormant row 0, frame 0, and must be woken again.
                                    shotLast = false;
                                    Frame = 3;
                                    counter = 0;
                                    if (GetDistanceToPlayer() > 400)
                                    {
                                        Frame = 0;
                                        Row = 0;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                        if (Timer > 80)
                        {
                            Timer = 0;
                            Frame++;
                            // Frame 5 is the take-off: velocity aims at the player at speed 6 with
                            // an upward 3, and five dust puffs spawn within 28 by 16 units,
                            // drifting against the jump direction.
                            if (Frame == 5)
                            {
                                Velocity = GetVelocityToPlayer(6);
                                Velocity.Y = 3;
                                for (int i = 0; i < 5; i++)
                                {
                                    Game1.RandomFloat(80, 120, 100f);
                                    int x = Game1.RandomNumber.Next((int)Position.X - 28, (int)Position.X + 28);
                                    int z = Game1.RandomNumber.Next((int)Position.Z - 16, (int)Position.Z + 16);
                                    Game1.Particles.Add(new P_Dust(new Vector3(x, 0, z), new Vector3(Velocity.X * -0.2f + Game1.RandomFloat(-100, 100, 80), 0, Velocity.Z * -0.2f + Game1.RandomFloat(-100, 100, 80)), new Vector3(2, 0, 2), Color.White, 0, -12));
                                }
                            }
                            // After frame 8 the hop loops back to frame 3; the run ends once
                            // counter exceeds 3, which is after the fourth hop.
                            if (Frame > 8)
                            {
                                Frame = 3;
                                counter++;
                                // A player within 100 units raises counter to 3, so only one more
                                // hop follows: counter 1 becomes 3, the next loop makes it 4, and
                                // the run ends.
                                if (GetDistanceToPlayer() < 100 && counter < 3)
                                    counter = 3;
                                if (counter > 3)
                                {
                                    counter = 0;
                                    Frame = 0;
                                    // Going back to frame 0 with Timer at -500 gives the pause
                                    // before the next decision.
                                    Timer = -500;
                                }
                            }
                        }
                    }

                    // Keeps laserOffset.X positive when flipped and negative otherwise; the
                    // emitter point subtracts it from Position.X.
                    if (Se == SpriteEffects.FlipHorizontally && laserOffset.X < 0 || Se == SpriteEffects.None && laserOffset.X > 0)
                        laserOffset.X *= -1;

                    // The beam phases run on every frame of the active row, whatever the animation
                    // frame.
                    if (laserTimer > 0)
                    {
                        laserTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                        // Past 3500 ms the beam shrinks by 32 per frame, so a 500-long beam takes
                        // about 16 frames at TimeDelta 1. Then the beam state resets and the clock
                        // returns to idle with the 500 ms pause.
                        if (laserTimer > 3500)
                        {
                            if (laserLength > 0)
                                laserLength -= (int)(32 * Game1.TimeDelta);
                            else
                            {
                                laserLength = 0;
                                laserTimer = 0;
                                Frame = 0;
                                Timer = -500;
                            }
                        }
                        else
                        {
                            // Until 750 ms the end point locks onto the player's ground position;
                            // between 750 and 1250 it stays fixed.
                            if (laserTimer < 750)
                                laserEnd = Game1.player.PositionV2();

                            // After 1250 ms the end creeps toward the player at 3 units per frame
                            // (scaled) and stops once it is within 16 units.
                            if (laserTimer > 1250)
                            {
                                float deg = VectorToAngle(new Vector2(Game1.player.Position.X - laserEnd.X, Game1.player.Position.Z - laserEnd.Y));
                                Vector2 vel = (AngleToVector(deg) * 3);
                                if ((int)Vector2.Distance(Game1.player.PositionV2(), laserEnd) > 16)
                                {
                                    laserEnd.X += vel.X * Game1.TimeDelta;
                                    laserEnd.Y += vel.Y * Game1.TimeDelta;
                                }
                            }

                            if (laserTimer > 1000)
                            {
                                // Every 225 ms of beam time a cue plays and a light orb flashes at
                                // the emitter.
                                laserSfxTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                                if (laserSfxTimer > 225)
                                {
                                    laserSfxTimer = 0;
                                    Game1.playSoundCue("blank123");
                                    Game1.makeLightOrb(new Vector3((int)Position.X - laserOffset.X, -24 + laserOffset.Y, (int)Position.Z), 4, 0.5f, 0, 1f);
                                }
                                // When the emitter-to-end distance is over 500, the end is pulled
                                // back along the same line to exactly 500. For example, an end 600
                                // right and 800 down (1000 away) becomes 300 right and 400 down.
                                desLL = (int)Vector2.Distance(new Vector2((int)Position.X - laserOffset.X, (int)Position.Z - laserOffset.Y), laserEnd);
                                if (desLL > 500)
                                {
                                    laserRotation = VectorToAngle(new Vector2(laserEnd.X - (Position.X - laserOffset.X), laserEnd.Y - (Position.Z - laserOffset.Y)));
                                    laserEnd = new Vector2((int)Position.X - laserOffset.X, (int)Position.Z - laserOffset.Y) + AngleToVector(laserRotation) * 500;
                                    desLL = (int)Vector2.Distance(new Vector2((int)Position.X - laserOffset.X, (int)Position.Z - laserOffset.Y), laserEnd);
                                }
                                // The beam grows by 32 per frame and is clamped to desLL once it
                                // gets there; the full-length branch below then runs on every
                                // frame it stays at that length.
                                if (laserLength < desLL)
                                    laserLength += (int)(32 * Game1.TimeDelta);

                                if (laserLength >= desLL)
                                {
                                    laserLength = desLL;
                                    // At full length, two dust puffs rise from within 12 units of
                                    // the end on each frame.
                                    for (int i = 0; i < 2; i++)
                                        Game1.Particles.Add(new P_Dust(new Vector3(laserEnd.X + Game1.RandomNumber.Next(-12, 12), 0, laserEnd.Y + Game1.RandomNumber.Next(-12, 12)), new Vector3(Game1.RandomFloat(-200, 200, 100), Game1.RandomFloat(20, 200, 100), Game1.RandomFloat(-100, 100, 100)), new Vector3(2, 0, 2), Color.White, 1, 0));

                                    endParticleCount++;
                                    // A scorch mark is laid on every second full-length frame, but
                                    // only after the sweep phase has begun and only if the beam
                                    // was not on the player in the previous frame.
                                    if (endParticleCount > 1)
                                    {
                                        endParticleCount = 0;
                                        if (laserTimer > 1250)
                                            if (!lcolplayer)
                                                Game1.Particles.Add(new ScorchMark(new Vector3(laserEnd.X, 0, laserEnd.Y)));
                                    }
                                }
                                // Rotation is recomputed from the possibly clamped end, so Draw
                                // points the beam at laserEnd.
                                laserRotation = VectorToAngle(new Vector2(laserEnd.X - (Position.X - laserOffset.X), laserEnd.Y - (Position.Z - laserOffset.Y)));
                            }
                        }
                    }

                    // From 1200 to 3500 ms, the segment from the emitter to laserEnd is tested
                    // against the player's rectangle.
                    lcolplayer = false;
                    if (laserTimer > 1200 && laserTimer < 3500)
                        if (LineIntersectsRect(new Point((int)Position.X - laserOffset.X, (int)Position.Z - laserOffset.Y), new Point((int)laserEnd.X, (int)laserEnd.Y), Game1.player.GetRectangle()))
                        {
                            lcolplayer = true;
                            // A block needs a shield animation, ShieldLevel 3 and the player
                            // facing the clock within 0.3. The player then takes no damage, gets
                            // doLaserTimer 2900, and gets a laserRotation from the negated
                            // clock-to-player angle, turned a further 180 degrees unless Direction
                            // is 2 or 4.
                            if (Game1.player.CurrentAnimation.ToString().Contains("Shield_") && Game1.player.ShieldLevel == 3 && Game1.player.IsFacing(Position, 0.3f)) // weapon = shield, good surface
                            {
                                if (Game1.player.IsFacing(Position, 0.3f))
                                {
                                    Game1.player.doLaserTimer = 2900;
                                    float deg = VectorToAngle(new Vector2(Game1.player.Position.X - Position.X, Game1.player.Position.Z - (Position.Z - 0)));
                                    if ((Game1.player.Direction == 2 || Game1.player.Direction == 4))
                                    {
                                        Game1.player.laserRotation = deg * -1;
                                    }
                                    else
                                    {
                                        Game1.player.laserRotation = deg * -1 + MathHelper.ToRadians(180);
                                    }
                                }
                            }
                            else // hit player
                            {
                                // An unblocked hit deals 2 damage with force 8 and raises
                                // laserTimer to at least 3000, leaving at most 500 ms before the
                                // beam retracts.
                                Game1.player.DamageMe(Position, 2, 8, false);
                                if (laserTimer < 3000)
                                    laserTimer = 3000;
                            }
                        }
                }
            }

            // gravity junk
            if (Velocity.Y > -8)
                Velocity.Y -= 0.3f;
            // Height changes by Velocity.Y, which loses 0.3 per frame until it reaches about -8.
            // On landing below 0, a cue plays only if the clock was falling faster than 2, and
            // height and vertical speed are zeroed.
            Position.Y += Velocity.Y;
            if (Position.Y < 0)
            {
                if (Velocity.Y < -2)
                    Game1.playSoundCue("blank173");
                Position.Y = 0;
                Velocity.Y = 0;
            }
            // Height is capped at 32, which limits how high a hop can lift the clock.
            if (Position.Y > 32)
                Position.Y = 32;
            VelocityToZero(0.2f);

            // While a beam is out, DamageVelocity is zeroed before positions update, so it adds no
            // movement in that frame.
            if (laserLength > 1)
                DamageVelocity = Vector3.Zero;
            PositionPlusVelocities(0.4f);

            // BaseUpdate receives unscaled milliseconds, unlike the timers above.
            BaseUpdate(gameTime.ElapsedGameTime.Milliseconds);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The source cell is column Frame and row Row of 32×37 frames, shifted by
            // DamageHeight. Screen Y is Z minus height, so hops raise the sprite, and draw depth
            // follows Z.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y + DamageHeight + Row * FrameSize.Y, FrameSize.X, FrameSize.Y), Color.White, 0f, Center, Scale, Se, Position.Z + Zdepth);

            float weeWobble = Game1.RandomFloat(10, 15, 10f);
            // The top eye, taken from column 9 of row 0 and drawn 48 pixels higher, appears from
            // 500 ms of beam time, with its scale jittered on each draw by weeWobble.
            if (laserTimer > 500)
            {
                // top eye
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y - 48), new Rectangle(TextureOffset.X + 288, TextureOffset.Y + DamageHeight, 7, 7), Color.White, 0f, new Vector2(4, 3), Scale + weeWobble, Se, Position.Z + 5 + Zdepth);
            }
            // The shadow uses column 9 of row 1 at 30% alpha, drawn at ground Z without height and
            // at a fixed low depth.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + 9 * FrameSize.X, TextureOffset.Y + FrameSize.Y, FrameSize.X, FrameSize.Y), Color.White * 0.3f, 0f, Center, Scale, Se, 4 + Zdepth);

            if (laserTimer > 1000)
            {
                // The beam is a 12×1 strip stretched to laserLength along its length and 2.5 +
                // laserWidth across, rotated by laserRotation about the emitter; the 12×4 cap is
                // drawn turned 180 degrees from it.
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X - laserOffset.X, (int)Position.Z - laserOffset.Y), new Rectangle(874, 266, 12, 1), Color.White, laserRotation, new Vector2(6, 1), new Vector2(2.5f + laserWidth, laserLength), SpriteEffects.None, Position.Z + 1 + Zdepth);
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X - laserOffset.X, (int)Position.Z - laserOffset.Y), new Rectangle(874, 262, 12, 4), Color.White, laserRotation + MathHelper.ToRadians(180), new Vector2(6, 4), new Vector2(2.5f + laserWidth, 4), SpriteEffects.None, Position.Z + 2 + Zdepth);
                // The end glow appears only once the beam has reached desLL, scaled to 2.5 plus
                // twice the flicker.
                if (laserLength >= desLL)
                    spriteBatch.Draw(Game1.masterTileset, new Vector2((int)laserEnd.X, (int)laserEnd.Y), new Rectangle(858, 262, 16, 16), Color.White, 0f, new Vector2(8, 8), 2.5f + laserWidth * 2, SpriteEffects.None, Position.Z + 2 + Zdepth);
            }
        }
        /// <summary>
        /// Light-pass copy of the beam using the same timing and geometry as Draw, with wider
        /// 18-texel pieces at 40% alpha and the end glow at 30%.
        /// </summary>
        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
            if (laserTimer > 1000)
            {
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X - laserOffset.X, (int)Position.Z - laserOffset.Y), new Rectangle(886, 270, 18, 1), Color.White * 0.4f, laserRotation, new Vector2(9, 1), new Vector2(2.5f + laserWidth, laserLength), SpriteEffects.None, 1f);
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X - laserOffset.X, (int)Position.Z - laserOffset.Y), new Rectangle(886, 262, 18, 8), Color.White * 0.4f, laserRotation + MathHelper.ToRadians(180), new Vector2(9, 8), new Vector2(2.5f + laserWidth, 4), SpriteEffects.None, 1f);
                if (laserLength >= desLL)
                    spriteBatch.Draw(Game1.masterTileset, new Vector2((int)laserEnd.X, (int)laserEnd.Y), new Rectangle(858, 262, 16, 16), Color.White * 0.3f, 0f, new Vector2(8, 8), 2.5f + laserWidth * 2, SpriteEffects.None, 1f);
            }
        }
    }
}
