/*
 * Runs a boss enemy that idles until StartFight, then cycles rock throws, an eye laser and a
 * stomping walk, and only takes damage while dazed after its beam strikes a mirror post. Update is
 * a per-frame state machine keyed on Animation, and InitAnimation resets the shared Timer,
 * SecondTimer, Frame and Row on every state change. The laser runs on its own laserTimer, so it
 * can keep firing or retracting after the animation has moved on. Die only starts a timed
 * explosion; removal, the chest and the quest change come later in Update. Draw and Draw_Lights
 * read the laser fields that Update leaves behind.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
namespace BlossomTales2
{
    public class BossCyclops : Enemy
    {
        /// <summary>
        /// Each value picks a sprite row and a branch in Update; PermaIdle only loops frames and
        /// never attacks until StartFight leaves it.
        /// </summary>
        public enum Animations
        {
            Idle,
            PermaIdle,
            LaserEye,
            Dazed,
            Walk,
            ThrowRock
        }
        
        /// <summary>
        /// Zero while alive; Die sets it to 1, and from then on Update counts it up once per call
        /// and runs only the death sequence.
        /// </summary>
        int ExplodingTimer = 0;

        /// <summary>
        /// Index of the last attack in the Idle cycle: Idle increments it and starts 0 ThrowRock, 1
        /// LaserEye or 2 Walk, after which it returns to -1 so the next pick is ThrowRock again.
        /// </summary>
        private int option = -1;
        private int minX = 384; private int maxX = 1024; private int minY = 385; private int maxY = 608;
        public Animations Animation = Animations.PermaIdle;

        /// <summary>
        /// Laser phase clock in scaled milliseconds, 0 when there is no beam; InitAnimation starts
        /// it at 500. Below 750 the end tracks the player, above 1000 the beam draws and grows,
        /// from 1200 to 3500 it can hit the player and mirror posts, above 1250 the end creeps
        /// after the player, and above 3500 it shrinks away.
        /// </summary>
        private  int laserTimer = 0;
        /// <summary>
        /// Drawn beam length in pixels; it grows or shrinks by 32 per scaled frame toward desLL.
        /// </summary>
        private int laserLength = 0;
        /// <summary>
        /// Ground-plane point the beam aims at, stored as X and Z in a Vector2.
        /// </summary>
        private Vector2 laserEnd = Vector2.Zero;
        private float laserRotation = 0;
        /// <summary>
        /// Target beam length: the distance from the eye to laserEnd, capped at 500 or cut short at
        /// a mirror post.
        /// </summary>
        private int desLL = 0;
        private int laserSfxTimer = 0;
        /// <summary>
        /// Set when the beam strikes a mirror post in the right state; it freezes laserEnd and
        /// makes LaserEye end in Dazed. InitAnimation clears it.
        /// </summary>
        public bool stopFollowing = false;
        /// <summary>
        /// Pulsed between 0 and 0.4 by laserTweener so the beam and impact sprite throb.
        /// </summary>
        private float laserWidth = 0;
        /// <summary>
        /// Toggles so a scorch mark is placed on every second frame the beam spends at full length.
        /// </summary>
        private int endParticleCount = 0;
        Tweener laserTweener = new Tweener();
        /// <summary>
        /// Offset from Position to the eye where the beam starts; Update flips the sign of X to
        /// match the facing.
        /// </summary>
        Point laserOffset = new Point(16, 32);

        /// <summary>
        /// Counts dazes; while it is under 3, Health is held at 9 or more.
        /// </summary>
        int dropCount = 0;
        public BossCyclops(Vector3 position) : base()
        {
            Name = "BossCyclops";
            Position = position;
            StartPosition = position;
            Health = 50;

            Timer = 0;

            GrappleOutcome = 0;

            Row = 1;

            Se = SpriteEffects.FlipHorizontally;
            Size = new Vector3(18, 32, 14);
            FrameSize = new Point(38, 38);
            Center = new Vector2(19, 29);
            // Three frame rows down, so during the hurt flicker the source rectangle drops three
            // rows in the sheet.
            DamageOffset = 3 * FrameSize.Y;

            // With USE_TAOS the sprite comes from a shared atlas at the offset stored under this
            // name; otherwise its own texture is loaded.
            if (Game1.USE_TAOS)
            {
                TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"];
            }
            else
            {
                Sprite = Game1.content.Load<Texture2D>("Sprites/Bosses/" + Name);
            }
            // Ramps laserWidth to 0.4 over 0.05 seconds with a sine ease, then reverses and
            // repeats, giving a constant pulse.
            laserTweener.Tween(this, new { laserWidth = 0.4f }, 0.05f).Ease(Ease.SineInOut).Reflect().Repeat();
        }
        /// <summary>
        /// Leaves PermaIdle by starting the rock throw; option 0 makes the next Idle pick LaserEye.
        /// </summary>
        public void StartFight()
        {
            InitAnimation(Animations.ThrowRock);
            option = 0;
        }
        public override void Update(GameTime gameTime)
        {
            // Both tweeners advance by scaled seconds, so the pulse slows with TimeDelta like the
            // rest of the fight.
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
            laserTweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
            // The death sequence replaces all other behaviour and returns early.
            if (ExplodingTimer > 0)
            {
                ExplodingTimer++;
                // On the third tick every projectile in the list is killed, so no shot lands after
                // the boss is beaten.
                if (ExplodingTimer == 3){
                    for (int i = 0; i < Game1.Projectiles.Count; i++){
                        Game1.Projectiles[i].Die();
                    }
                }
                // Every tenth tick adds a blast at a random spot within -70..70 in X and -12..80
                // in Y around the body, with a shake and a sound.
                if (ExplodingTimer % 10 == 0)
                {
                    Game1.Camera.Shake(8, 0.95f);
                    Game1.Particles.Add(new WhiteCircleExplosion(new Vector3(Position.X + Game1.RandomNumber.Next(-70, 70), Position.Y + Game1.RandomNumber.Next(-12, 80), Position.Z + 32)));
                    Game1.playSoundCue("poof");
                }
                // Past 100 ticks the boss is removed with final effects and a music change, and a
                // chest with IDNumber 14 is placed at a fixed level position. The main quest
                // objective is raised to lab_getMirrorShield only if it is below it, so a later
                // objective is never set back.
                if (ExplodingTimer > 100)
                {
                    Game1.playSoundCue("blank094");
                    Game1.SwitchBGMusic("BT2_OW_Labryinth", 0.005f, 1);
                    Alive = false;
                    Game1.Camera.Shake(12, 0.95f);
                    Game1.Particles.Add(new SmokePuff(new Vector3(Position.X, Position.Y, Position.Z + 32), 4, 4, false));
                    Game1.makeLightOrb(new Vector3(Position.X, Position.Y, Position.Z + 32), 30, 1, 0, 4);
                    Game1.makeParticleExplosion(new Vector3(Position.X, Position.Y, Position.Z + 32), Color.White, 100, 50, 0.5f);
                    Chest c = new Chest(new Vector3(1856, 700, 1408));
                    c.IDNumber = 14;
                    c.opendoors = true;
                    Game1.CurrentLevel.LevelObjects.Add(c);

                    if (Game1.Globals.MainQuestObjective < Globaler.MainGameObjective.lab_getMirrorShield)
                        Game1.Globals.MainQuestObjective = Globaler.MainGameObjective.lab_getMirrorShield;
                    Game1.TimeDeltaTimer = 0;
                 }  
                // Damage flicker: DamageTimer counts down from 620 ms, and the damage row shows in
                // four windows: 0–80, 160–240, 320–400 and 480–561 ms. When the timer runs out it
                // resets to 620, so the flicker repeats for the whole sequence. At DamageTimer
                // 200, for example, the second window is active and DamageHeight becomes
                // DamageOffset.
                DamageHeight = 0;
                if (DamageTimer > 0)
                {
                    DamageTimer -= gameTime.ElapsedGameTime.Milliseconds;
                    if ((DamageTimer > 0 && DamageTimer < 80) || (DamageTimer > 80*2 && DamageTimer < 80 * 3) || (DamageTimer > 80 * 4 && DamageTimer < 80 * 5) || (DamageTimer > 80 * 6 && DamageTimer < 80 * 7 + 1))
                    {
                        DamageHeight = DamageOffset;
                    }
                }
                else
                    DamageTimer = 620;
                return;
            }
            else if (Animation == Animations.PermaIdle)
            {
                // PermaIdle loops frames 0..4 every 200 scaled ms. It sits before the dialogue
                // check, so it runs while dialogue is shown, but the rest of Update, BaseUpdate
                // included, is skipped in this state.
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Timer > 200)
                {
                    Timer = 0;
                    Frame++;
                    if (Frame > 4)
                        Frame = 0;
                }
            }
            else if (Game1.Dialoger.DLines.Count <= 0 && Game1.Narrator.DLines.Count <= 0)
            {
                if(Animation == Animations.Idle)
                {
                    Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);

                    // Every 500 ms of Idle the boss turns to face the player and starts the next
                    // attack in the cycle.
                    if (Timer > 500)
                    {
                        Timer = 0;
                        SecondTimer = 0;
                        Se = SpriteEffects.None;
                        if (Position.X > Game1.player.Position.X)
                            Se = SpriteEffects.FlipHorizontally;
                        option++;
                        if (option == 0)
                            InitAnimation(Animations.ThrowRock);
                        else if(option == 1)
                            InitAnimation(Animations.LaserEye);
                        else if (option == 2)
                        {
                            InitAnimation(Animations.Walk);
                            // The push of 4 is set opposite to the direction the walk steps move,
                            // and VelocityToZero decays it each frame.
                            Velocity.X = 4;
                            if (Se == SpriteEffects.None)
                                Velocity.X *= -1;
                            // Resetting to -1 means the next Idle increment returns to 0,
                            // ThrowRock.
                            option = -1;
                        }
                    }
                }
                else if (Animation == Animations.Walk)
                {
                    Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);

                    if (Timer > 80)
                    {
                        Timer = 0;
                        Frame++;
                        if (Frame > 7)
                            Frame = 0;
                        // After more than three edge bounces, the walk ends once the boss passes
                        // within 20 pixels of StartPosition.X.
                        if (SecondTimer > 3 && Position.X > StartPosition.X - 20 && Position.X < StartPosition.X + 20){
                            InitAnimation(Animations.Idle);
                        }
                        // Frames 3 and 7 are footfalls, each with a sound, a shake and a
                        // shockwave.
                        if (Frame == 3 || Frame == 7)
                        {
                            Game1.playSoundCue("blank107");
                            Game1.Camera.Shake(8, 0.97f);
                            Game1.Particles.Add(new T_Shockwave(Position + new Vector3(0, 0, 24), 24, 16, 8, 0));
                        }
                        // Each frame-3 footfall drops a CanyonRock 400 above the camera centre.
                        // Next(10) > 4 holds for 5–9, half the time, placing it at the player's X;
                        // otherwise it lands at a random X within 600 of the camera centre.
                        if(Frame == 3)
                        {
                            if (Game1.RandomNumber.Next(10) > 4)
                                Game1.CurrentLevel.LevelObjects.Add(new CanyonRock(new Vector3(Game1.player.Position.X, 0, Game1.Camera.Center.Y - 400)));
                            else
                                Game1.CurrentLevel.LevelObjects.Add(new CanyonRock(new Vector3(Game1.Camera.Center.X + Game1.RandomNumber.Next(-600, 600), 0, Game1.Camera.Center.Y - 400)));
                        }
                    }
                    // Walking moves 2 per frame in the facing direction and is not scaled by
                    // TimeDelta.
                    if (Se == SpriteEffects.None)
                        Position.X += 2;
                    else if (Se == SpriteEffects.FlipHorizontally)
                        Position.X -= 2;

                    // The walk is held to StartPosition.X ± 128; reaching either edge clamps X,
                    // turns the boss around and counts a bounce in SecondTimer.
                    if (Position.X > StartPosition.X + 128)
                    {
                        SecondTimer++;
                        Position.X = StartPosition.X + 128;
                        Se = SpriteEffects.FlipHorizontally;
                    }
                    else if (Position.X < StartPosition.X - 128)
                    {
                        SecondTimer++;
                        Position.X = StartPosition.X - 128;
                        Se = SpriteEffects.None;
                    }
                }
                else if (Animation == Animations.Dazed)
                {
                    // Dazed starts with Timer at -500, so the first frame lasts about 580 ms.
                    // Frames 1..8 then loop every 80 ms, and after eight loops (SecondTimer above
                    // 7) the boss returns to Idle. This is the only state in which DamageMe and
                    // UnavoidableDamage pass damage on.
                    Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);

                    if (Timer > 80)
                    {
                        Timer = 0;
                        Frame++;
                        if (Frame > 8)
                        {
                            Frame = 1;
                            SecondTimer++;
                            if(SecondTimer > 7)
                                InitAnimation(Animations.Idle);
                        }
                    }
                }
                else if (Animation == Animations.ThrowRock)
                {
                    // ThrowRock alternates row 4 (wind-up) and row 5 (throw) at 80 ms a frame, and
                    // the rock leaves on frame 6 of row 5.
                    Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);

                    if (Timer > 80)
                    {
                        Timer = 0;
                        Frame++;
                        if (Frame == 6 && Row == 5)
                        {
                            Game1.playSoundCue("throw_5");
                            // The rock starts 24 pixels to the side: +24 when flipped, -24 when Se
                            // is None.
                            int d = 24;
                            if (Se == SpriteEffects.None)
                                d *= -1;
                            Game1.Projectiles.Add(new B_CyclopsRock(Position + new Vector3(d, 0, 0), 0));
                        }
                        if (Frame > 6)
                        {
                            Frame = 0;
                            if (Row == 4)
                            {
                                Row = 5;
                            }
                            else
                            {
                                // SecondTimer counts repeats: at 0 and 1 row 4 restarts at frame 1
                                // facing the player again, and at 2 the state goes to Idle, so
                                // each ThrowRock state throws three rocks.
                                if (SecondTimer < 2)
                                {
                                    SecondTimer++;
                                    Frame = 1;
                                    Row = 4;
                                    Se = SpriteEffects.None;
                                    if (Position.X > Game1.player.Position.X)
                                        Se = SpriteEffects.FlipHorizontally;
                                }
                                else
                                    InitAnimation(Animations.Idle);
                            }
                        }
                    }
                }
                else if (Animation == Animations.LaserEye)
                {
                    Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);

                    if (Timer > 80)
                    {
                        Timer = 0;
                        Frame++;
                        if (Frame > 6)
                        {
                            // Frames 4..6 loop for up to ten extra rounds while laserTimer is
                            // under 3400, and each round flashes light, pink particles and a sound
                            // at the eye. The stopFollowing check after it overrides either
                            // outcome, so a reflected beam always ends in Dazed.
                            if (SecondTimer < 10 && laserTimer < 3400)
                            {
                                Frame = 4;
                                SecondTimer++;
                                Game1.makeRadialLight(new Vector3((int)Position.X - laserOffset.X, 0, (int)Position.Z - laserOffset.Y), Color.White, 20, 0.5f, 0, 0.1f);
                                Game1.makeParticleExplosion(new Vector3((int)Position.X - laserOffset.X, 0, (int)Position.Z - laserOffset.Y), Color.Pink, 30, 50, 0.5f);
                                Game1.playSoundCue("blank156");
                            }
                            else InitAnimation(Animations.Idle);
                            if (stopFollowing)
                                InitAnimation(Animations.Dazed);
                        }
                    }
                }
                // Keeps the eye on the facing side: flipped needs positive X, putting the eye at
                // Position.X - 16, and unflipped needs -16, putting it at Position.X + 16.
                if (Se == SpriteEffects.FlipHorizontally && laserOffset.X < 0 || Se == SpriteEffects.None && laserOffset.X > 0)
                    laserOffset.X *= -1;
                // Once laserTimer is non-zero the laser runs independently of Animation.
                if (laserTimer > 0)
                {
                    laserTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    // Retract: after 3500 the length shrinks by 32 per scaled frame, and once it
                    // is at or below zero the laser switches off by zeroing the timer.
                    if (laserTimer > 3500)
                    {
                        if (laserLength > 0)
                            laserLength -= (int)(32 * Game1.TimeDelta); 
                        else
                        {
                            laserLength = 0;
                            laserTimer = 0;
                        }
                    }
                    else
                    {
                        if (!stopFollowing)
                        {
                            // Until 750 the end point snaps to the player; between 750 and 1250 it
                            // stays where the player was.
                            if(laserTimer < 750)
                                laserEnd = Game1.player.PositionV2();

                            // After 1250 the end moves toward the player at 3 per scaled frame and
                            // stops once within 8 pixels, so a player moving faster outruns the
                            // beam.
                            if (laserTimer > 1250)
                            {
                                float newRotation = VectorToAngle(new Vector2(Game1.player.Position.X - laserEnd.X, Game1.player.Position.Z - laserEnd.Y));
                                Vector2 newMotion = AngleToVector(newRotation) * 3;
                                if ((int)Vector2.Distance(Game1.player.PositionV2(), laserEnd) > 8)
                                {
                                    laserEnd = new Vector2(laserEnd.X + (newMotion.X * Game1.TimeDelta), laserEnd.Y + (newMotion.Y * Game1.TimeDelta));
                                }
                            }
                        }
                        // While the beam is visible, a sound and a light play every 225 scaled ms.
                        if (laserTimer > 1000)
                        {
                            laserSfxTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                            if (laserSfxTimer > 225)
                            {
                                laserSfxTimer = 0;
                                Game1.playSoundCue("blank123");
                                Game1.makeLightOrb(new Vector3((int)Position.X - laserOffset.X, -24 + laserOffset.Y, (int)Position.Z), 4, 0.5f, 0, 1);
                            }
                            // The beam is capped at 500. With the eye at (400, 300) and the end at
                            // (1000, 300) the distance is 600, so the end is pulled back along the
                            // same direction to (900, 300) and desLL becomes 500.
                            desLL = (int)Vector2.Distance(new Vector2((int)Position.X - laserOffset.X, (int)Position.Z - laserOffset.Y), laserEnd);
                            if (desLL > 500)
                            {
                                laserRotation = VectorToAngle(new Vector2(laserEnd.X - (Position.X - laserOffset.X), laserEnd.Y - (Position.Z - laserOffset.Y)));
                                laserEnd = new Vector2((int)Position.X - laserOffset.X, (int)Position.Z - laserOffset.Y) + AngleToVector(laserRotation) * (500);
                                desLL = (int)Vector2.Distance(new Vector2((int)Position.X - laserOffset.X, (int)Position.Z - laserOffset.Y), laserEnd);
                            }

                            // laserLength grows toward desLL and snaps to it once reached; only
                            // then do dust, scorch marks and the impact sprite appear.
                            if (laserLength < desLL)
                                laserLength += (int)(32 * Game1.TimeDelta);
                            if (laserLength >= desLL)
                            {
                                laserLength = desLL;
                                for (int p = 0; p < 2; p++)
                                {
                                    Game1.Particles.Add(new P_Dust(new Vector3(laserEnd.X + Game1.RandomNumber.Next(-12, 12), 0, laserEnd.Y + Game1.RandomNumber.Next(-12, 12)),
                                    new Vector3(Game1.RandomFloat(-200, 200, 100), Game1.RandomFloat(20, 200, 100), Game1.RandomFloat(-100, 100, 100)), new Vector3(2, 0, 2), Color.White, 1, 0));
                                }

                                endParticleCount++;
                                if (endParticleCount > 1)
                                {
                                    endParticleCount = 0;
                                 if(laserTimer > 1250)
                                    Game1.Particles.Add(new ScorchMark(new Vector3(laserEnd.X, 0, laserEnd.Y)));
                                }
                            }
                            // Rotation is re-derived each frame from the eye to the end, so the
                            // drawn beam follows both the boss and the end point.
                            laserRotation = VectorToAngle(new Vector2(laserEnd.X - (Position.X - laserOffset.X), laserEnd.Y - (Position.Z - laserOffset.Y)));
                        }
                    }
                }
                // Mirror posts are tested against a rectangle Size.X*2 wide and Size.Z*2 tall,
                // whose top is Size.Z*3 above the post's Z.
                if (laserTimer > 1200 && laserTimer < 3500)
                {
                    foreach (LevelObject l in Game1.CurrentLevel.LevelObjects)
                    {
                        if (l is MirrorPost)
                        {
                            Rectangle r = new Rectangle((int)l.Position.X - (int)l.Size.X, (int)l.Position.Z - (int)l.Size.Z * 3, (int)l.Size.X * 2, (int)l.Size.Z * 2);

                            if (LineIntersectsRect(new Point((int)Position.X - laserOffset.X, (int)Position.Z - laserOffset.Y), new Point((int)laserEnd.X, (int)laserEnd.Y), r))
                            {
                                // A hit cuts the beam at the post: its length becomes the distance
                                // from a point 40 above the boss to the post, and laserEnd moves
                                // along the current rotation to that length.
                                laserLength = (int)Vector2.Distance(new Vector2((int)Position.X, (int)Position.Z - 40), l.PositionV2());
                                desLL = laserLength;
                                laserEnd = new Vector2((int)Position.X - laserOffset.X, (int)Position.Z - laserOffset.Y) + AngleToVector(laserRotation) * (laserLength);
                                // toastedAlpha decides the outcome. Strictly between 2 and 17 it
                                // is pinned at 16. Below 1 or above 17 the post's own laserTimer
                                // is set to 3400, and on the first such hit stopFollowing is set
                                // and this laser jumps to 3000, leaving 500 ms before retraction.
                                // Values from 1 to 2, and exactly 17, change nothing.
                                if (((MirrorPost)l).toastedAlpha > 2.0f && ((MirrorPost)l).toastedAlpha < 17.0f)
                                {
                                    ((MirrorPost)l).toastedAlpha = 16.0f;
                                }
                                if (((MirrorPost)l).toastedAlpha < 1.0f || ((MirrorPost)l).toastedAlpha > 17.0f)
                                    ((MirrorPost)l).laserTimer = 3400;
                                if (!stopFollowing)
                                {
                                    if (((MirrorPost)l).toastedAlpha < 1.0f || ((MirrorPost)l).toastedAlpha > 17.0f)
                                    {
                                        stopFollowing = true;
                                        laserTimer = 3000;
                                    }
                                }
                            }
                        }
                    }
                }
                if (laserTimer > 1200 && laserTimer < 3500)
                {
                    // A beam crossing the player's rectangle deals 2 damage with force 8, and
                    // jumps laserTimer to 3000 if it is lower, leaving 500 ms of beam.
                    if (LineIntersectsRect(new Point((int)Position.X - laserOffset.X, (int)Position.Z - laserOffset.Y), new Point((int)laserEnd.X, (int)laserEnd.Y), Game1.player.GetRectangle()))
                    {
                        Game1.player.DamageMe(Position, 2, 8, false);
                        if (laserTimer < 3000)
                            laserTimer = 3000;
                    }
                }
                // Outside Dazed, any DamageTimer set by the base class is cleared, so no hurt
                // flicker shows.
                if (Animation != Animations.Dazed && DamageTimer > 0)
                    DamageTimer = 0;
                // Knockback is discarded; only the walk push in Velocity is applied, decaying by
                // 0.4.
                DamageVelocity = Vector3.Zero;
                VelocityToZero(0.4f);
                PositionPlusVelocities(0.4f);
                // Until the boss has been dazed three times, Health cannot fall below 9, so it
                // cannot be killed sooner.
                if (dropCount < 3)
                {
                    if (Health < 9)
                        Health = 9;
                }
                BaseUpdate(gameTime.ElapsedGameTime.Milliseconds);
            }
        }
        /// <summary>
        /// The body is drawn at (X, Z - Y) from Frame and Row, with DamageHeight added to pick the
        /// hurt copy. The second draw is a 30% shadow from a fixed cell at X 304 in the first row,
        /// placed at ground level with depth 5 + Zdepth.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + (Frame * FrameSize.X), TextureOffset.Y + DamageHeight + (Row * FrameSize.Y), FrameSize.X, FrameSize.Y), Color.White, 0, Center, Scale, Se, Position.Z + Zdepth);
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + 304, TextureOffset.Y + 38*0, 38, FrameSize.Y), Color.White * 0.3f, 0, new Vector2(19, 28), Scale, Se, 5 + Zdepth);
           
            // Beam visuals appear only after laserTimer passes 1000, matching when the length
            // starts growing.
            if(laserTimer > 1000)
            {
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X - laserOffset.X, (int)Position.Z - (int)Position.Y - laserOffset.Y), new Rectangle(TextureOffset.X + 38 * 8, TextureOffset.Y + 38 * 1, 16, 16), Color.White * 0.8f, 0, new Vector2(8, 8), new Vector2(Scale + laserWidth * 2, Scale + (laserWidth * 2) - 1), Se, Position.Z + Zdepth + 16f);
                // The beam is a 12x1 strip stretched by laserLength on its height, so its drawn
                // length in pixels equals laserLength; its width is 3 plus the pulse. The cap
                // below it is drawn turned by π.
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X - laserOffset.X, (int)Position.Z - laserOffset.Y), new Rectangle(874, 266, 12, 1), Color.White, laserRotation, new Vector2(6, 1), new Vector2(3 + laserWidth, laserLength), SpriteEffects.None, Position.Z + 1f + Zdepth);
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X - laserOffset.X, (int)Position.Z - laserOffset.Y), new Rectangle(874, 262, 12, 4), Color.White, laserRotation + (float)Math.PI, new Vector2(6, 4), new Vector2(3 + laserWidth, 4), SpriteEffects.None, Position.Z + 2f + Zdepth);

                // The impact sprite shows only once the beam has reached desLL.
                if (laserLength >= desLL)
                {
                    spriteBatch.Draw(Game1.masterTileset, new Vector2((int)laserEnd.X, (int)laserEnd.Y), new Rectangle(858, 262, 16, 16), Color.White, 0, new Vector2(8, 8), 3 + (laserWidth * 2), SpriteEffects.None, Position.Z + 2f + Zdepth);
                }
            }
        }
        /// <summary>
        /// Light pass: the same beam, cap and impact at 40 or 30 percent alpha, drawn from
        /// 18-pixel-wide strips, all at depth 1.
        /// </summary>
        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
            if (laserTimer > 1000)
            {
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X - laserOffset.X, (int)Position.Z - laserOffset.Y), new Rectangle(874+12, 270, 18, 1), Color.White * 0.4f, laserRotation, new Vector2(9, 1), new Vector2(3 + laserWidth, laserLength), SpriteEffects.None, 1f);
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)Position.X - laserOffset.X, (int)Position.Z - laserOffset.Y), new Rectangle(874+12, 262, 18, 8), Color.White * 0.4f, laserRotation + (float)Math.PI, new Vector2(9, 8), new Vector2(3 + laserWidth, 4), SpriteEffects.None, 1f);

                if (laserLength >= desLL)
                {
                    spriteBatch.Draw(Game1.masterTileset, new Vector2((int)laserEnd.X, (int)laserEnd.Y), new Rectangle(858, 262, 16, 16), Color.White * 0.3f, 0, new Vector2(8, 8), 3 + (laserWidth * 2), SpriteEffects.None, 1f);   
                }
            }
        }
        /// <summary>
        /// Each state change resets Timer, SecondTimer, Frame, frame width 38, centre 19 and
        /// stopFollowing; the per-state extras follow.
        /// </summary>
        private void InitAnimation(Animations animation)
        {
            Animation = animation;
            SecondTimer = 0;
            Timer = 0;
            Frame = 0;
            FrameSize.X = 38;
            Center.X = 19;
            stopFollowing = false;
            if (Animation == Animations.Idle)
                Row = 1;
            else if (Animation == Animations.LaserEye)
            {
                Row = 2;
                // Starting the laser at 500 puts it straight into the player-tracking phase; the
                // beam becomes visible 500 ms later.
                laserTimer = 500;
            }
            else if (Animation == Animations.Dazed)
            {
                // Each daze counts toward the three that lift the health floor.
                dropCount++;
                Game1.playSoundCue("blank045");
                Game1.makeParticleExplosion(Position, Color.White, 30, 50, 0.5f);
                Row = 3;
                Timer = -500;
            }
            else if (Animation == Animations.Walk)
                Row = 0;
            else if (Animation == Animations.ThrowRock)
            {
                Row = 4;
                // ThrowRock frames are 48 wide with centre 24; every other state keeps the 38 and
                // 19 set above.
                FrameSize.X = 48;
                Center.X = 24;
                Se = SpriteEffects.None;
                if (Position.X > Game1.player.Position.X)
                    Se = SpriteEffects.FlipHorizontally;
            }
        }
        /// <summary>
        /// Damage is capped at 4 per hit and ignored unless Dazed; knockback force is passed as 0.
        /// </summary>
        public override void DamageMe(Vector3 otherPosition, int damage, float force)
        {
            if (damage > 4)
                damage = 4;
            if (Animation == Animations.Dazed)
                base.DamageMe(otherPosition, damage, 0);
        }
        /// <summary>
        /// The same cap and Dazed rule apply, but the given force is passed on.
        /// </summary>
        public override void UnavoidableDamage(Vector3 otherPosition, int damage, float force)
        {
            if (damage > 4)
                damage = 4;
            if (Animation == Animations.Dazed)
                base.UnavoidableDamage(otherPosition, damage, force);
        }
        /// <summary>
        /// Starts the death sequence once; repeated calls while it runs do nothing, and Alive stays
        /// true until Update finishes it.
        /// </summary>
        public override void Die()
        {
            if (ExplodingTimer == 0)
            {
                ExplodingTimer = 1;
            }
        }
        /// <summary>
        /// Scans grid indices from Position/16 - 2 up to but not including Position/16 + 3, clamped
        /// to the grid; X 800, for example, gives columns 48 to 52. Each cell with a positive value
        /// found in CollisionInts becomes a 64x64 rectangle at index*64, and an overlap pushes the
        /// boss out along X.
        /// </summary>
        public override void CollisionX()
        {
            int height = Game1.CurrentLevel.Grid_Collision.GetLength(0);
            int width = Game1.CurrentLevel.Grid_Collision.GetLength(1);
            int left = (int)(Position.X / (float)16) - 2;
            int right = (int)(Position.X / (float)16) + (2 + 1);
            int top = (int)(Position.Z / (float)16) - 2;
            int bottom = (int)(Position.Z / (float)16) + (2 + 1);
            if (left < 0)
                left = 0;
            if (right > width)
                right = width;
            if (top < 0)
                top = 0;
            if (bottom > height)
                bottom = height;
            Rectangle r = new Rectangle();
            Rectangle ownR = GetRectangle();
            for (int heightCount = top; heightCount < bottom; ++heightCount)
            {
                for (int widthCount = left; widthCount < right; ++widthCount)
                {
                    if (Game1.CurrentLevel.Grid_Collision[heightCount, widthCount] > 0 && CollisionInts.Contains(Game1.CurrentLevel.Grid_Collision[heightCount, widthCount]))
                    {
                        r = new Rectangle(widthCount * 64, heightCount * 64, 64, 64);
                        if (ownR.Intersects(r))
                        {
                            // If X is more than 8 past the cell's left edge, the boss is placed
                            // half its width right of the cell; otherwise half its width left of
                            // it. With Size.X 18 and cell 10, X 650 becomes 640 + 64 + 9 = 713.
                            if (Position.X > (widthCount * 64 + 8))
                            {
                                Position.X = widthCount * 64 + 64 + (int)Size.X / 2;
                            }
                            else
                            {
                                Position.X = widthCount * 64 - (int)Size.X / 2;
                            }
                            HitSomething();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Runs the same scan as CollisionX but pushes out along Z using Size.Z.
        /// </summary>
        public override void CollisionZ()
        {
            int height = Game1.CurrentLevel.Grid_Collision.GetLength(0);
            int width = Game1.CurrentLevel.Grid_Collision.GetLength(1);
            int left = (int)(Position.X / (float)16) - 2;
            int right = (int)(Position.X / (float)16) + (2 + 1);
            int top = (int)(Position.Z / (float)16) - 2;
            int bottom = (int)(Position.Z / (float)16) + (2 + 1);
            if (left < 0)
                left = 0;
            if (right > width)
                right = width;
            if (top < 0)
                top = 0;
            if (bottom > height)
                bottom = height;
            Rectangle r = new Rectangle();
            Rectangle ownR = GetRectangle();
            for (int heightCount = top; heightCount < bottom; ++heightCount)
            {
                for (int widthCount = left; widthCount < right; ++widthCount)
                {
                    if (Game1.CurrentLevel.Grid_Collision[heightCount, widthCount] > 0 && CollisionInts.Contains(Game1.CurrentLevel.Grid_Collision[heightCount, widthCount]))
                    {
                        r = new Rectangle(widthCount * 64, heightCount * 64, 64, 64);
                        if (ownR.Intersects(r))
                        {
                            // With Size.Z 14, row 5 and Z 330 (past 328), Z becomes 320 + 64 + 7 =
                            // 391.
                            if (Position.Z > (heightCount * 64 + 8))
                            {
                                Position.Z = heightCount * 64 + 64 + (int)Size.Z / 2;
                            }
                            else
                            {
                                Position.Z = heightCount * 64 - (int)Size.Z / 2;
                            }
                            HitSomething();
                        }
                    }
                }
            }
        }
    }
}
