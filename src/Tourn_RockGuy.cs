/*
 * Runs a tournament rock thrower that, like the jouster, uses Size.Y as a mode: 1 walks it to a
 * fixed arena point, 0 idles there, and any other value runs the fight. In the fight it first
 * plays an arm-pump animation once. It then cycles between idling, walking to preset waypoints and
 * throwing rocks at the player, and raises a shield whenever the player comes within 140 units.
 * The rocks are PickUpableGeneric objects tagged with Row 23; the idle decision counts them in the
 * arena, and Die clears them all. Shielded hits only bounce, and it dies once health is gone and
 * its knockback has nearly stopped.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BlossomTales2
{
    //Rock thrower enemy
    public class Tourn_RockGuy : Enemy
    {
        /// <summary>
        /// Fight sub-states; Draw also reads this to choose the throw sheet or the walk row.
        /// </summary>
        enum Animations { Idle, Walk, ShieldOut, ShieldIn, Throw, ArmPump }
        Animations animation = Animations.Walk;

        /// <summary>
        /// Set once the intro arm-pump animation (row 0, frames 6 to 11) finishes; nothing here
        /// clears it.
        /// </summary>
        bool armPumped;
        /// <summary>
        /// Consecutive idle decisions that did not throw; once it reaches 4, rocks already in the
        /// arena no longer block a throw, and a throw resets it.
        /// </summary>
        int didntThrowCount;
        /// <summary>
        /// True right after a throw, so the next idle decision cannot throw again.
        /// </summary>
        bool justThrew;


        public Tourn_RockGuy(Vector3 position)
        {
            Name = "Tourn_RockGuy";
            // Position.Y is forced to 20 after the copy, so StartPosition keeps the caller's
            // original Y.
            Position = position; Position.Y = 20;
            StartPosition = position;
            // Size.Y of 1 starts it in the walk-to-point mode read by Update.
            Size = new Vector3(14, 1, 8);
            Health = 3;
            CollWithEnemies = true;
            puffOffset = 32;
            DamageOffset = 102;
            if (Game1.USE_TAOS)
                TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"];
            else Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + Name);
        }
        
        /// <summary>
        /// Waypoint chosen by the idle decision and steered toward in Walk.
        /// </summary>
        Vector2 desiredPosition = Vector2.Zero;

        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);

            // Standing mode: frames 0 and 1 alternate every 200 ms.
            if (Size.Y == 0)
            {
                animation = Animations.Idle;
                //Idling
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Timer > 200) { Timer = 0; Frame++;
                if (Frame > 1) Frame = 0; }
            }
            else if (Size.Y == 1)
            {
                //Walking to position
                animation = Animations.Walk;
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                // Walk-in frames: a step sound plays on frames 3 and 8, and frame 8 wraps back to
                // 0.
                if (Timer > 100)
                {
                    Timer = 0; Frame++;
                    if (Frame == 3 || Frame == 8)
                    {
                        Game1.playSoundCue("blank107");
                        if (Frame == 8) Frame = 0;
                    }
                }

                // Steps 3 units per update toward (880, 512) without TimeDelta scaling, then
                // stands once within 8 units.
                Vector2 point = new Vector2(880, 512);
                float angle = VectorToAngle(new Vector2(point.X - Position.X, point.Y - Position.Z));
                Vector2 addVelo = AngleToVector(angle) * 3;
                Position.X += addVelo.X;
                Position.Z += addVelo.Y;
                if (DistanceTo(new Vector3(point.X, 0, point.Y)) < 8)
                {
                    Size.Y = 0; Frame = 0; Row = 1;
                }
            }
            else
            {
                #region this update
                // The arm pump plays before anything else in the fight; the shield, throws and
                // walking wait until it ends.
                if (!armPumped)
                {
                    Row = 0;
                    if (Frame < 6) Frame = 6;
                    Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (Timer > 100)
                    {
                        Timer = 0; Frame++;
                        if (Frame > 11) {  armPumped = true; Frame = 0; Row = 0; animation = Animations.Idle; }
                    }
                }
                else
                {
                    // Checked ahead of the damage gate and every state, so the player getting
                    // within 140 units interrupts walking, idling or a throw and raises the
                    // shield. It only lowers again past 150, and the 10-unit gap keeps it from
                    // flickering at the edge.
                    if (GetDistanceToPlayer() < 140 && animation != Animations.ShieldOut)
                    {
                        animation = Animations.ShieldOut; Row = 0; Frame = 1; Velocity = Vector3.Zero;
                    }
                    // While DamageTimer is above 1 the state machine pauses, though velocities
                    // still apply below.
                    if (DamageTimer <= 1)
                    {
                        if (animation == Animations.Idle)
                        {
                            Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                            // Idle loops frames 0 and 1 at 160 ms, and SecondTimer counts loops. A
                            // decision is made once it passes 1, so starting from 0 takes two
                            // loops, from -1 three, and from -2 four.
                            if (Timer > 160)
                            {
                                Timer = 0; Frame++;
                                if (Frame > 1)
                                {
                                    Frame = 0;
                                    SecondTimer++;
                                    if (SecondTimer > 1)
                                    {
                                        // Counts this enemy's rocks (Row 23) lying inside the
                                        // arena box 350 < X < 1050, 350 < Z < 750.
                                        int count = 0;
                                        for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                                        {
                                            if (Game1.CurrentLevel.LevelObjects[i] is PickUpableGeneric && Game1.CurrentLevel.LevelObjects[i].Row == 23)
                                                if (Game1.CurrentLevel.LevelObjects[i].Position.X < 1050 && Game1.CurrentLevel.LevelObjects[i].Position.X > 350 &&
                                                    Game1.CurrentLevel.LevelObjects[i].Position.Z > 350 && Game1.CurrentLevel.LevelObjects[i].Position.Z < 750)
                                                    count++;

                                        }
                                        // No throw if some rocks lie about and fewer than 4
                                        // decisions have skipped, or the last decision threw, or
                                        // more than 4 rocks lie about. For example, with 2 rocks
                                        // and didntThrowCount 4 it throws; with 5 rocks it never
                                        // throws; with none it throws unless it just threw.
                                        if ((count > 0 && didntThrowCount < 4) || (justThrew || count > 4))
                                        {
                                            justThrew = false;
                                            didntThrowCount++;
                                            // Next(10) returns 0 to 9, so 5 to 9 (half the time)
                                            // means staying idle for another round; otherwise it
                                            // walks.
                                            if (Game1.RandomNumber.Next(10) > 4)
                                            {
                                                SecondTimer = 0;
                                            }
                                            else
                                            {
                                                SecondTimer = 0;
                                                animation = Animations.Walk; Frame = 0;
                                                // Waypoints by 100-unit X bands: below 590 goes to
                                                // (600, 420); below 690 to (500, 500) or (700, 380);
                                                // below 790 to (600, 420) or (800, 420); below 890
                                                // to (700, 380) or (900, 500); otherwise to (800,
                                                // 420). Each pair is split evenly.
                                                if (Position.X < 590) desiredPosition = new Vector2(600, 420);
                                                else if (Position.X < 690)
                                                {
                                                    if (Game1.RandomNumber.Next(10) > 4) desiredPosition = new Vector2(500, 500);
                                                    else desiredPosition = new Vector2(700, 380);
                                                }
                                                else if (Position.X < 790)
                                                {
                                                    if (Game1.RandomNumber.Next(10) > 4) desiredPosition = new Vector2(600, 420);
                                                    else desiredPosition = new Vector2(800, 420);
                                                }
                                                else if (Position.X < 890)
                                                {
                                                    if (Game1.RandomNumber.Next(10) > 4) desiredPosition = new Vector2(700, 380);
                                                    else desiredPosition = new Vector2(900, 500);
                                                }
                                                else desiredPosition = new Vector2(800, 420);
                                            }
                                        }
                                        else
                                        {
                                            // Throw: flags it so the next decision skips, resets
                                            // the skip count and faces the player; Frame is
                                            // already 0 from the idle loop wrap.
                                            justThrew = true;
                                            didntThrowCount = 0;
                                            SecondTimer = 0; animation = Animations.Throw;
                                            // FlipHorizontally here marks the player on the
                                            // larger-X side; equal X keeps the old facing.
                                            if(Game1.player.Position.X > Position.X) Se = SpriteEffects.FlipHorizontally;
                                        else if (Game1.player.Position.X < Position.X) Se = SpriteEffects.None;
                                        }
                                    }
                                }
                            }
                        }
                        else if (animation == Animations.Walk)
                        {
                            Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                            if (Timer > 100)
                            {
                                Timer = 0; Frame++;
                                // Step sounds play on frames 3 and 7; frame 8 wraps to 0.
                                if (Frame == 3 || Frame == 7)
                                {
                                    Game1.playSoundCue("blank107");
                                }
                                else if(Frame > 7) Frame = 0;
                            }
                            // Velocity is re-aimed at the waypoint on each update at speed 3 and
                            // applied by PositionPlusVelocities. Within 8 units it stops and idles
                            // with SecondTimer -2, giving four loops before the next decision.
                            if (DistanceTo(new Vector3(desiredPosition.X, 0, desiredPosition.Y)) > 8)
                            {
                                float angle = VectorToAngle(new Vector2(desiredPosition.X - Position.X, desiredPosition.Y - Position.Z));
                                Vector2 addVelo = AngleToVector(angle) * 3;
                                Velocity = new Vector3(addVelo.X, 0, addVelo.Y);
                            }
                            else
                            {
                                animation = Animations.Idle; SecondTimer = -2;
                                Frame = 1;
                                Timer = 0; Velocity = Vector3.Zero;
                            }
                        }
                        else if (animation == Animations.ShieldOut)
                        {
                            // The shield rises over frames 1 to 5 at 70 ms, with a slash at 2 and
                            // a ding at 5, then holds frame 5 while the player stays within 150.
                            if (Frame < 5)
                            {
                                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                                if (Timer > 70)
                                {
                                    Timer = 0; Frame++;
                                    if (Frame == 2) Game1.playSoundCue("slash_11"); else if (Frame == 5) Game1.playSoundCue("ding_4");
                                }
                            }

                            if (GetDistanceToPlayer() > 150) animation = Animations.ShieldIn;
                        }
                        else if (animation == Animations.ShieldIn)
                        {
                            // Lowers by counting frames back down at 80 ms; once below 1 it idles
                            // again with SecondTimer -1.
                            Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                            if (Timer > 80)
                            {
                                Timer = 0; Frame--;
                                if (Frame == 4) Game1.playSoundCue("ding_4"); else if (Frame == 1) Game1.playSoundCue("slash_11");
                                else if (Frame < 1)
                                {
                                    animation = Animations.Idle; SecondTimer = -1;
                                    Velocity = Vector3.Zero;
                                }
                            }
                        }
                        else if (animation == Animations.Throw)
                        {
                            // Throw steps at 100 ms: slash at frame 1, hop at 2, the rock leaves
                            // at 3, and past frame 5 it returns to Idle.
                            Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                            if (Timer > 100)
                            {
                                Timer = 0; Frame++;
                                if (Frame == 1) Game1.playSoundCue("slash_11");
                                else if (Frame == 2) Game1.playSoundCue("hop_5");
                                else if (Frame == 3)
                                {
                                    Game1.playSoundCue("throw_5");
                                    // Closer targets get a slower rock: speed 16 at 400 or more,
                                    // 14 under 400, 12 under 200.
                                    float speed = 16;
                                    if (GetDistanceToPlayer() < 400) speed = 14;
                                    if (GetDistanceToPlayer() < 200) speed = 12;
                                    // The rock starts 20 units up and 50 to the right, or 50 to
                                    // the left when flipped; Row 23 is the tag the idle count and
                                    // Die look for.
                                    PickUpableGeneric rock = new PickUpableGeneric(Position + new Vector3(50, 20, 0));
                                    if (Se == SpriteEffects.FlipHorizontally) rock.Position.X -= 100;
                                    rock.Row = 23; rock.Breakable = false;

                                    // Aimed from the rock's own start point at the player's X/Z,
                                    // with an upward 6 on Y for the arc.
                                    float angle = VectorToAngle(new Vector2(Game1.player.Position.X - rock.Position.X, Game1.player.Position.Z - rock.Position.Z));
                                    Vector2 addVelo = AngleToVector(angle) * speed;

                                    rock.Velocity = new Vector3(addVelo.X, 6, addVelo.Y);
                                    rock.Stopped = false; rock.CollWithPlayer = true;
                                    rock.Size = new Vector3(12, 16, 8);
                                    Game1.CurrentLevel.LevelObjects.Add(rock);
                                }
                                else if (Frame > 5)
                                {
                                    Row = 0;
                                    animation = Animations.Idle; SecondTimer = -1;
                                    Velocity = Vector3.Zero;
                                }
                            }
                        }
                    }
                }
                // Applies Velocity and knockback in every fight state, including while paused by
                // DamageTimer.
                PositionPlusVelocities(.4f);
                #endregion
            }
            BaseUpdate(gameTime.ElapsedGameTime.Milliseconds, -1);

            // Death waits until knockback is under 4 on both axes, so the knockback mostly plays
            // out first.
            if (Health < 1 && DamageVelocity.X < 4 && DamageVelocity.X > -4 && DamageVelocity.Z < 4 && DamageVelocity.Z > -4) Die();
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Throw frames are 48x38 cells at a 64-pixel Y offset; other states use 32x32 cells.
            if (animation == Animations.Throw)
            {
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y),
                    new Rectangle(TextureOffset.X + Frame * 48, TextureOffset.Y + 64, 48, 38), Color.White, 0f,
                    new Vector2(24, 26), Scale, Se, Position.Z + Zdepth);
            }
            else
            {
                // Row is recomputed on every draw (1 for Walk, otherwise 0), so Row values set in
                // Update only hold until the next Draw.
                Row = 0;
                if (animation == Animations.Walk) Row = 1;
                // DamageHeight shifts the source rectangle down, so a nonzero value selects a
                // different cell row.
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y),
                    new Rectangle(TextureOffset.X + Frame * 32, TextureOffset.Y + DamageHeight + Row * 32, 32, 32), Color.White, 0f,
                    new Vector2(16, 19), Scale, Se, Position.Z + Zdepth);
            }
            // Ground shadow from column 256 at 30% opacity, drawn at Z without height.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z),
    new Rectangle(TextureOffset.X + 256, TextureOffset.Y + DamageHeight+32, 32, 32), Color.White * 0.3f, 0f,
    new Vector2(16, 21), Scale, Se, 6 + Zdepth);
        }

        /// <summary>
        /// While the shield is out, hits call bounce instead of dealing damage. Otherwise damage
        /// passes with one less force, and the thrower stops and restarts Idle with three loops
        /// before the next decision.
        /// </summary>
        public override void DamageMe(Vector3 otherPosition, int damage, float force)
        {
            if (animation != Animations.ShieldOut)
            {
                base.DamageMe(otherPosition, damage, force - 1);
                Velocity = Vector3.Zero;
                animation = Animations.Idle; Frame = 1;
                SecondTimer = -1;
            }
            else
                bounce(4.2f, 0.2f, 1);
        }

        public override void Die()
        {
            // Every rock tagged Row 23 in the level is removed with a smoke puff, and four giblets
            // burst from the thrower's own position per rock; this runs on every call, before the
            // Alive check.
            foreach (LevelObject l in Game1.CurrentLevel.LevelObjects)
            {
                if (l is PickUpableGeneric && l.Row == 23)
                {
                    l.Alive = false;
                    Game1.Particles.Add(new SmokePuff(l.Position, 4, 4, false));
                    for (int i = 0; i < 4; i++)
                        Game1.Particles.Add(new Giblet(Position, 
                            GetRandomVelocity(4, 7, 3, 6), 
                            270 + Game1.RandomNumber.Next(3), true, true, 1f));

                }
            }
            // The Alive guard keeps the poof from repeating when Die is called again.
            if (Alive)
            {
                Alive = false;
                Game1.playSoundCue("poof");
                Particle smoke = new SmokePuff(new Vector3((int)Position.X, (int)Position.Y + puffOffset, (int)Position.Z), puffScale, puffScale, false);
                Game1.Particles.Add(smoke);
            }
        }
    }
}
