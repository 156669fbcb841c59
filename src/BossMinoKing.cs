/*
 * Runs a boss enemy as a frame-timed state machine, together with a floating ball that trails the
 * boss and serves as the origin of up to four sweeping lasers. Update first checks that no
 * dialogue or narration is queued, then advances the tweeners and the ball's own animation and
 * runs the branch for the current Animation. Each attack branch ends by calling
 * InitAnimation(Idle), and Idle picks the next attack from a fixed rotation. The four lasers live
 * in parallel arrays indexed 0 to 3 and are stepped after the state branch on every update,
 * whatever the animation. Draw and Draw_Lights render a laser once its timer passes 1000 ms, and
 * DamageMe can cut the laser attack short.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace BlossomTales2
{
    public class BossMinoKing :Enemy
    {
        /// <summary>
        /// Update switches on these values to pick its branch, and InitAnimation maps some of them
        /// to sprite sheet rows.
        /// </summary>
        public enum Animations
        {
            Idle = 0,
            Point = 1,
            Laugh = 2,
            RaiseHands = 3,
            Dissappear = 4,
            Reappear = 5,
            Invisible = 6,
            SwordAttack = 7,
            CallTroops = 8
        }

        /// <summary>
        /// Set through InitAnimation so that Frame, Timer and SecondTimer start from zero. The one
        /// exception is Dissappear switching straight to Invisible, which only resets Frame.
        /// </summary>
        public Animations Animation;

        /// <summary>
        /// Holds the endless bob of ballYOffset and the pulse of lightAlpha. Only RecalBallPosition
        /// with reset restarts it.
        /// </summary>
        private Tweener ballTweener = new Tweener();
        /// <summary>
        /// The ball's current position. Update eases it toward ballDesPosition, and it is drawn at
        /// (ballPX, ballPZ - ballPY), so PY acts as height above the ground.
        /// </summary>
        private float ballPX;
        private float ballPZ;
        private float ballPY;

        /// <summary>
        /// Opacity of the ball's glow in Draw_Lights, pulsed from 0.25 toward 0.5 by ballTweener.
        /// </summary>
        private float lightAlpha = 0.25f;
        /// <summary>
        /// Target that the ball position eases toward, set by RecalBallPosition and by the
        /// RaiseHands and SwordAttack branches.
        /// </summary>
        private Vector3 ballDesPosition = Vector3.Zero;

        /// <summary>
        /// Bob offset tweened toward 16 and back. Only the body sprite of the ball subtracts it, so
        /// the shadow and the laser origin do not bob.
        /// </summary>
        private float ballYOffset;

        /// <summary>
        /// ballFrame cycles 0 to 7, moving on whenever ballTimer passes 80 scaled milliseconds.
        /// </summary>
        private int ballFrame;
        private int ballTimer;

        /// <summary>
        /// When false, ballAlpha fades by 0.05 per update toward 0. When true, it fades back up
        /// toward 1.
        /// </summary>
        private bool showBall = true;

        private float ballAlpha = 1f;

        /// <summary>
        /// Three teleport spots chosen by index in the Invisible branch. Y is always 0, so the boss
        /// lands on the ground.
        /// </summary>
        private Vector3[] possiblePosition = new Vector3[]
        {
            new Vector3((1088), 0, (896)),
            new Vector3((768), 0, (1088)),
            new Vector3((1408), 0, (1088))
        };

        /// <summary>
        /// Index into possiblePosition of the spot the boss currently stands on.
        /// </summary>
        private int currentPosition = 0;

        /// <summary>
        /// Position in the Idle attack rotation. It starts at -1 so the first increment yields 0,
        /// the first Point attack.
        /// </summary>
        private int attackInt = -1;

        /// <summary>
        /// laserTimer[i] of 0 means laser i is off. Setting it to 1 starts it, and after that it
        /// counts scaled milliseconds. The timeline: tracking below 750, visible above 1000, homing
        /// above 1250, hurting above 1300, frozen above 2700, retracting once laser 3 passes 3000.
        /// </summary>
        private int[] laserTimer = new int[] { 0, 0, 0, 0 };
        /// <summary>
        /// The beam length drawn now, grown or shrunk by 32 per scaled update toward the target in
        /// desLL.
        /// </summary>
        private int[] laserLength = new int[] { 0, 0, 0, 0 };
        /// <summary>
        /// Aim point of each beam on the ground plane: X is world X and Y is world Z, the same pair
        /// PositionV2 returns for the player.
        /// </summary>
        private Vector2[] laserEnd = new Vector2[] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
        private float[] laserRotation = new float[] { 0, 0, 0, 0 };
        /// <summary>
        /// Target beam length: the distance from the beam origin to laserEnd, capped at 700.
        /// </summary>
        private int[] desLL = new int[] { 0, 0, 0, 0 };
        private Tweener laserTweener = new Tweener();
        /// <summary>
        /// Counts scaled milliseconds between the 225 ms sound and spark bursts at the ball while
        /// laser 0 is visible.
        /// </summary>
        private int laserSfxTimer = 0;

        private float laserWidth = 0;
        /// <summary>
        /// Toggles between 0 and 1 so that a scorch mark is left on every second update in which a
        /// beam is at full length.
        /// </summary>
        private int endParticleCount = 0;

        private bool lcolplayer = false;
        /// <summary>
        /// Chooses the Point variant: 0 orbs from the edges lined up with the player, 1 two walls
        /// of orbs, 2 orbs aimed at the player. It starts at 2 so the first Point increments it to
        /// 0.
        /// </summary>
        private int spearAttackIndex = 2;

        /// <summary>
        /// Edge used by the last orb in Point variants 0 and 2. A new edge is rerolled until it
        /// differs, so two orbs in a row never come from the same edge.
        /// </summary>
        private int lastSpearInt = 0;

        /// <summary>
        /// Set when Idle starts a sword attack, so the next Idle decision skips the sword even if
        /// the player is still close. That decision then clears the flag.
        /// </summary>
        private bool justSworded = false;

        /// <summary>
        /// Set to 1 by CallTroops. While it is above zero, the Invisible branch holds at frame 12
        /// until at most one active LabMiniMino remains.
        /// </summary>
        private int waitForEnemies = 0;

        /// <summary>
        /// Sets the boss stats. DamageOffset is the pixel shift down the sheet used for the hit
        /// flash, and Center puts the sprite origin 37 px down a 48 px frame.
        /// RecalBallPosition(true) snaps the ball beside the boss and starts its bob and pulse
        /// tweens.
        /// </summary>
        public BossMinoKing(Vector3 position)
        {
            Name = "BossMinoKing";
            Position = position;
            StartPosition = position;
            Size = new Vector3(26, 64, 16);
            Health = 80;
            Timer = 0;
            DamageOffset = 192;
            GrappleOutcome = 2;
            FrameSize = new Microsoft.Xna.Framework.Point(48, 48);
            Center = new Vector2((FrameSize.X / 2), 37);
            RecalBallPosition(true);
            
            // With USE_TAOS the sprite comes from a shared atlas at an offset looked up by file
            // name. Otherwise a separate texture is loaded and TextureOffset is left as the base
            // class holds it.
            if (Game1.USE_TAOS == true)
            {
                TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"];
            }
            else
            {
                Sprite = Game1.content.Load<Texture2D>("Sprites/Bosses/" + Name);
            }
        }

        /// <summary>
        /// Sets the ball target 68 px to the right of the boss, 64 high and 8 further along Z.
        /// immediate also snaps the current position there instead of letting Update glide it.
        /// reset cancels every tween on ballTweener and restarts the bob and glow tweens.
        /// </summary>
        public void RecalBallPosition(bool immediate = true, bool reset = true)
        {
            ballDesPosition = new Vector3(Position.X + 68, 64, (Position.Z + 8));
            if (immediate == true)
            {
                ballPX = (Position.X + 68);
                ballPY = (64);
                ballPZ = (Position.Z + 8);
            }
            if (reset == true)
            {
                ballTweener.Cancel();
                // Repeat(-1) with Reflect makes each tween run back and forth without end, so
                // ballYOffset swings between its start value and 16 and lightAlpha between 0.25
                // and 0.5.
                ballTweener.Tween(this, new { ballYOffset = 16 }, 1, 0).Repeat(-1).Reflect();
                ballTweener.Tween(this, new { lightAlpha = 0.5f }, 1, 0).Reflect().Repeat(-1);
            }
        }

        public override void Update(GameTime gameTime)
        {
            // The whole update, the death check included, is skipped while the dialogue or
            // narrator queues hold lines, which freezes the fight during conversation.
            if (Game1.Dialoger.DLines.Count <= 0 && Game1.Narrator.DLines.Count <= 0)
            {
                // Every timer in this method is scaled by Game1.TimeDelta, so slowing global time
                // slows the boss, its tweens and its lasers alike.
                tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);
                ballTweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds * Game1.TimeDelta);

                ballTimer += (int)((float)gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (ballTimer > 80)
                {
                    ballTimer = 0;
                    ballFrame++;
                    if (ballFrame > 7)
                    {
                        ballFrame = 0;
                    }
                }
                // The fade runs every update whatever the animation, so the ball needs about 20
                // updates to disappear or reappear fully.
                if (showBall)
                {
                    if (ballAlpha < 1)
                        ballAlpha += 0.05f;
                }
                else
                {
                    if (ballAlpha > 0)
                        ballAlpha -= 0.05f;
                }

                //IDLE
                if (Animation == Animations.Idle)
                {
                    // Idle shows five frames at 140 ms each. Each time the loop wraps back to
                    // frame 0, it chooses the next action.
                    Row = 0;
                    Timer += (int)((float)gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (Timer > 140)
                    {
                        Timer = 0;
                        Frame++;
                        if (Frame > 4)
                        {
                            Frame = 0;

                            // A player within 128 units triggers a sword swing. For example, if
                            // the player stays close, the boss swings, goes back to Idle, runs one
                            // step of the rotation because justSworded is set, and then swings
                            // again.
                            if (GetDistanceToPlayer() < 128 && justSworded == false)
                            {
                                justSworded = true;
                                InitAnimation(Animations.SwordAttack);
                            }
                            else
                            {
                                justSworded = false;
                                // The rotation is Point, RaiseHands, Dissappear, Point, Laugh,
                                // then CallTroops, which resets attackInt to -1 so the next pass
                                // starts over at Point.
                                attackInt++;

                                if (attackInt == 0)
                                {
                                    InitAnimation(Animations.Point);
                                    // Each Point moves the variant on by one and wraps 2 back to
                                    // 0, so successive Point attacks cycle through all three
                                    // variants.
                                    spearAttackIndex++;
                                    if(spearAttackIndex > 2)
                                    {
                                        spearAttackIndex = 0;
                                    }
                                }
                                else if (attackInt == 1)
                                {
                                    InitAnimation(Animations.RaiseHands);
                                }
                                else if (attackInt == 2)
                                {
                                    InitAnimation(Animations.Dissappear);
                                }
                                else if (attackInt == 3)
                                {
                                    InitAnimation(Animations.Point);
                                    spearAttackIndex++;
                                    if (spearAttackIndex > 2)
                                    {
                                        spearAttackIndex = 0;
                                    }
                                }
                                else if (attackInt == 4)
                                {
                                    InitAnimation(Animations.Laugh);
                                }
                                else if (attackInt == 5)
                                {
                                    InitAnimation(Animations.CallTroops);
                                    attackInt = -1;
                                }
                                else if (attackInt == 6)
                                {
                                    InitAnimation(Animations.Dissappear);
                                    attackInt = -1;
                                }
                            }
                        }
                    }
                }
                //DISSAPPEAR
                else if (Animation == Animations.Dissappear)
                {
                    // Frame 1 spawns the teleport effect where the boss stands. Frame 2 hands over
                    // to Invisible without calling InitAnimation, so Row and the ball target are
                    // left as they were.
                    Timer += (int)((float)gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (Timer > 80)
                    {
                        Timer = 0;
                        Frame++;

                        if (Frame == 1)
                        {
                            MakeTeleportEffect();
                        }
                        else if (Frame > 1)
                        {
                            Animation = Animations.Invisible;
                            Frame = 0;
                        }
                    }
                }
                //INVISIBLE
                else if (Animation == Animations.Invisible)
                {
                    // Invisible runs 80 ms frames. Frame 12 moves the boss, and frame 13 returns
                    // it to Idle, roughly a second of absence.
                    Timer += (int)((float)gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (Timer > 80)
                    {
                        Timer = 0;
                        Frame++;

                        // After CallTroops, Frame is stepped back to 11 while more than one
                        // LabMiniMino is not force-idled, so every 80 ms frame lands on 12 again
                        // and counts again. The boss stays hidden until at most one is left.
                        if(Frame == 12 && waitForEnemies > 0)
                        {
                            int enemyCount = 0;
                            foreach (Enemy e in Game1.CurrentLevel.Enemies)
                            {
                                if (e is LabMiniMino)
                                {
                                    if (((LabMiniMino)e).forceIdle == false)
                                    {
                                        enemyCount++;
                                    }
                                }
                            }
                            if (enemyCount > 1)
                            {
                                Frame -= 1;
                            }
                        }

                        if (Frame == 12)
                        {
                            // The new spot always differs from the current one, and it depends on
                            // which side of Width * 32 the player is on. For example, from spot 0
                            // with the player to the left, it goes to spot 2 at X 1408. From spot
                            // 2 with the player to the left, it goes to spot 0.
                            if (currentPosition == 0)
                            {
                                if (Game1.player.Position.X < (Game1.CurrentLevel.Width * 32))
                                {
                                    currentPosition = 2;
                                }
                                else
                                {
                                    currentPosition = 1;
                                }
                            }
                            else if (currentPosition == 1)
                            {
                                if (Game1.player.Position.X < (Game1.CurrentLevel.Width * 32))
                                {
                                    currentPosition = 2;
                                }
                                else
                                {
                                    currentPosition = 0;
                                }
                            }
                            else if (currentPosition == 2)
                            {
                                if (Game1.player.Position.X < (Game1.CurrentLevel.Width * 32))
                                {
                                    currentPosition = 0;
                                }
                                else
                                {
                                    currentPosition = 1;
                                }
                            }
                            
                            // Moves the boss, snaps the ball beside it with the default immediate
                            // flag, and plays the teleport effect again at the new spot. The
                            // vanish point and the arrival point each get their own burst.
                            Position = possiblePosition[currentPosition];
                            RecalBallPosition();
                            MakeTeleportEffect();
                        }
                        else if(Frame > 12)
                        {
                            InitAnimation(Animations.Idle);
                        }
                    }
                }
                //RAISEHANDS
                else if (Animation == Animations.RaiseHands)
                {
                    Timer += (int)((float)gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (Timer > 80)
                    {
                        Timer = 0;
                        Frame++;
                        // On frame 1 the ball rises to 120 over the boss, all four laser slots are
                        // cleared, and laser 0 is started by setting its timer to 1.
                        if (Frame == 1)
                        {
                            ballDesPosition = new Vector3(Position.X, 120, (Position.Z + 16));
                            laserTimer = new int[] { 0, 0, 0, 0 };
                            laserLength = new int[] { 0, 0, 0, 0 };
                            laserEnd = new Vector2[] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                            laserRotation = new float[] { 0, 0, 0, 0 };
                            desLL = new int[] { 0, 0, 0, 0 };
                            laserTimer[0] = 1;
                        }
                        if (Frame > 5)
                        {
                            // Frame 6 is sent back to 4, so each loop takes two 80 ms frames and
                            // SecondTimer goes up every 160 ms. Lasers 1, 2 and 3 start at counts
                            // 9, 18 and 27. The loop ends only once laser 3 has run past 2000 ms
                            // and its beam has shrunk below 8.
                            if (laserTimer[3] <= 2000 || laserLength[3] >= 8)
                            {
                                Frame = 4;
                                SecondTimer++;
                                if (SecondTimer == 9)
                                {
                                    laserTimer[1] = 1;
                                }
                                else if (SecondTimer == 18)
                                {
                                    laserTimer[2] = 1;
                                }
                                else if (SecondTimer == 27)
                                {
                                    laserTimer[3] = 1;
                                }
                            }
                        }
                        // Frame 7 can only be reached after the loop above lets go. All laser
                        // arrays are cleared before Idle, so no beam carries into the next attack.
                        if (Frame > 6)
                        {
                            laserTimer = new int[] { 0, 0, 0, 0 };
                            laserLength = new int[] { 0, 0, 0, 0 };
                            laserEnd = new Vector2[] { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };
                            laserRotation = new float[] { 0, 0, 0, 0 };
                            desLL = new int[] { 0, 0, 0, 0 };
                            InitAnimation(Animations.Idle);
                        }

                    }
                }
                //POINT
                else if(Animation == Animations.Point)
                {
                    Timer += (int)((float)gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (Timer > 80)
                    {
                        Timer = 0;
                        Frame++;
                        // Variant 0 loops frames 3 to 5 and back to 2, 22 times. Each even count
                        // fires one orb at speed 7 from one of four arena edges, lined up with the
                        // player's current X or Z, for 11 orbs in all.
                        if (spearAttackIndex == 0)
                        {
                            if (Frame > 5)
                            {
                                if (SecondTimer < 22)
                                {
                                    SecondTimer++;
                                    Frame = 2;

                                    if (SecondTimer % 2 == 0)
                                    {

                                        int special = Game1.RandomNumber.Next(4);

                                        while (special == lastSpearInt)
                                        {
                                            special = Game1.RandomNumber.Next(4);
                                        }

                                        if (special == 0)
                                        {
                                            Game1.Projectiles.Add(new B_MKOrb(new Vector3(Game1.player.Position.X, 0, 704), 2, new Vector3(0, 0, 7)));
                                        }
                                        else if (special == 1)
                                        {
                                            Game1.Projectiles.Add(new B_MKOrb(new Vector3(Game1.player.Position.X, 0, 1280 + 64), 2, new Vector3(0, 0, -7)));
                                        }
                                        else if (special == 2)
                                        {
                                            Game1.Projectiles.Add(new B_MKOrb(new Vector3(576, 0, Game1.player.Position.Z), 2, new Vector3(7, 0, 0)));
                                        }
                                        else if (special == 3)
                                        {
                                            Game1.Projectiles.Add(new B_MKOrb(new Vector3(1600, 0, Game1.player.Position.Z), 2, new Vector3(-7, 0, 0)));
                                        }

                                        lastSpearInt = special;
                                    }
                                }
                            }
                        }
                        else if (spearAttackIndex == 1)
                        {
                            // Variant 1 loops 11 times. On count 2 it fires a column of 10 orbs at
                            // Z 768 to 1344 from X 576 or 1600. The first wall starts on the
                            // boss's side of Width * 32 and moves across, and the wall on count 6
                            // comes from the other side.
                            if (Frame > 5)
                            {
                                if (SecondTimer < 11)
                                {
                                    SecondTimer++;
                                    Frame = 2;

                                    if (SecondTimer == 2)
                                    {
                                        int start = 9;
                                        int dir = 7;
                                        if (Position.X > (Game1.CurrentLevel.Width * 32))
                                        {
                                            start = 25;
                                            dir *= -1;
                                        }

                                        for (int i = 0; i < 10; i++)
                                        {
                                            Game1.Projectiles.Add(new B_MKOrb(new Vector3(start * 64, 0, (12 + i) * 64), 2, new Vector3(dir, 0, 0)));
                                        }
                                    }
                                    if (SecondTimer == 6)
                                    {
                                        int start = 9;
                                        int dir = 7;
                                        if (Position.X < (Game1.CurrentLevel.Width * 32))
                                        {
                                            start = 25;
                                            dir *= -1;
                                        }

                                        for (int i = 0; i < 10; i++)
                                        {
                                            Game1.Projectiles.Add(new B_MKOrb(new Vector3(start * 64, 0, (12 + i) * 64), 2, new Vector3(dir, 0, 0)));
                                        }
                                    }
                                }
                            }
                        }//hori X
                        else if (spearAttackIndex == 2)
                        {
                            // Variant 2 loops from frame 3, so each loop takes three frames. Every
                            // even count spawns an orb at a random point on one edge: X from 576
                            // to 1600 on the top or bottom edge, or Z from 704 to 1344 on the left
                            // or right edge. The orb flies at speed 8 toward where the player
                            // stands at that moment.
                            if (Frame > 5)
                            {
                                if (SecondTimer < 22)
                                {
                                    SecondTimer++;
                                    Frame = 3;

                                    if (SecondTimer % 2 == 0)
                                    {

                                        int special = Game1.RandomNumber.Next(4);
                                        while(special == lastSpearInt)
                                        {
                                            special = Game1.RandomNumber.Next(4);
                                        }
                                        Vector3 pos = new Vector3(Game1.RandomNumber.Next(9, 26) * 64, 0, 704);
                                        if (special == 1)
                                        {
                                            pos.Z = (1280 + 64);
                                        }
                                        else if (special == 2)
                                        {
                                            pos = new Vector3(576, 0, Game1.RandomNumber.Next(11, 22) * 64);
                                        }
                                        else if (special == 3)
                                        {
                                            pos = new Vector3(1600, 0, Game1.RandomNumber.Next(11, 22) * 64);
                                        }
                                        // The direction is rebuilt from the angle so that its
                                        // length is exactly 8, whatever the player's distance.
                                        float rotation = VectorToAngle(new Vector2(Game1.player.Position.X - pos.X, Game1.player.Position.Z - pos.Z));
                                        Vector2 v = AngleToVector(rotation) * 8;
                                        Game1.Projectiles.Add(new B_MKOrb(pos, 2, new Vector3(v.X, 0, v.Y)));

                                        lastSpearInt = special;
                                    }
                                }
                            }
                        }

                        // Reached only after the variant's loop count is used up, because until
                        // then Frame is set back below 6.
                        if (Frame > 6)
                        {
                            InitAnimation(Animations.Idle);
                        }
                    }
                }
                //LAUGH
                else if(Animation == Animations.Laugh)
                {
                    // Laugh loops 20 times. On the first loop it hides the ball and releases a
                    // stationary orb of kind 3 from the ball's position, 32 units back along Z.
                    // Once the count reaches 20, Frame stays at 6, the ball is shown again and the
                    // boss returns to Idle.
                    Timer += (int)((float)gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (Timer > 80)
                    {
                        Timer = 0;
                        Frame++;

                        if (Frame > 5)
                        {
                            if (SecondTimer < 20)
                            {
                                SecondTimer++;
                                Frame = 2;

                                if (SecondTimer == 1)
                                {
                                    showBall = false;
                                    Game1.Projectiles.Add(new B_MKOrb(new Vector3(ballPX, ballPY, ballPZ - 32), 3, Vector3.Zero));
                                }
                            }
                        }

                        if (Frame > 5)
                        {
                            showBall = true;
                            InitAnimation(Animations.Idle);
                        }
                    }
                }
                //SWORD
                else if(Animation == Animations.SwordAttack)
                {
                    Timer += (int)((float)gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (Timer > 80)
                    {
                        Timer = 0;
                        Frame++;
                        // The ball lifts to 180 straight above the boss on frame 1. On frame 2 it
                        // is hidden and a single orb of kind 1 is launched 150 units up the Z
                        // axis, moving one unit per step toward the player's side.
                        if (Frame == 1)
                        {
                            ballDesPosition = new Vector3(Position.X, 180, Position.Z);
                        }
                        if (Frame == 2)
                        {
                            showBall = false;
                            if (Game1.player.Position.X < Position.X)
                            {
                                Game1.Projectiles.Add(new B_MKOrb(new Vector3((int)Position.X - 8, 32, (int)Position.Z - 150), 1, new Vector3(-1, 0, 0)));
                            }
                            else
                            {
                                Game1.Projectiles.Add(new B_MKOrb(new Vector3((int)Position.X + 8, 32, (int)Position.Z - 150), 1, new Vector3(1, 0, 0)));
                            }
                        }
                        // RecalBallPosition(true, false) snaps the ball back beside the boss but
                        // leaves the running bob tween alone.
                        if (Frame > 6)
                        {
                            InitAnimation(Animations.Idle);
                            RecalBallPosition(true, false);
                            showBall = true;
                        }
                    }
                }
                //CALL TROOPS
                else if (Animation == Animations.CallTroops)
                {
                    // CallTroops loops 6 times and adds one LabMiniMino on each of counts 1 to 4,
                    // at X 512 or 1664 and Z 896 or 1152. It then vanishes with waitForEnemies
                    // set, so the Invisible branch waits on those four.
                    Timer += (int)((float)gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (Timer > 80)
                    {
                        Timer = 0;
                        Frame++;

                        if (Frame > 5)
                        {
                            if (SecondTimer < 6)
                            {
                                SecondTimer++;
                                Frame = 2;
                                if (SecondTimer == 1)
                                {
                                    Game1.CurrentLevel.Enemies.Add(new LabMiniMino(new Vector3((16 * 32), 0, 1024 - 128), false, true));
                                }
                                if (SecondTimer == 2)
                                {
                                    Game1.CurrentLevel.Enemies.Add(new LabMiniMino(new Vector3((16 * 32), 0, 1024 + 128), false, true));
                                }
                                if (SecondTimer == 3)
                                {
                                    Game1.CurrentLevel.Enemies.Add(new LabMiniMino(new Vector3((52 * 32), 0, 1024 - 128), false, true));
                                }
                                if (SecondTimer == 4)
                                {
                                    Game1.CurrentLevel.Enemies.Add(new LabMiniMino(new Vector3((52 * 32), 0, 1024 + 128), false, true));
                                }
                            }
                        }

                        if (Frame > 5)
                        {
                            waitForEnemies = 1;
                            InitAnimation(Animations.Dissappear);
                        }
                    }
                }

                // The ball covers a tenth of the remaining gap on each update. This step is not
                // scaled by TimeDelta, so its speed follows the update rate.
                ballPX = MathHelper.Lerp(ballPX, ballDesPosition.X, 0.1f);
                ballPY = MathHelper.Lerp(ballPY, ballDesPosition.Y, 0.1f);
                ballPZ = MathHelper.Lerp(ballPZ, ballDesPosition.Z, 0.1f);

                // While laser 0 is visible, a sound, a burst of sparks and a light orb fire at the
                // ball every 225 scaled milliseconds.
                if (laserTimer[0] > 1000)
                {
                    laserSfxTimer += (int)((float)gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                    if (laserSfxTimer > 225)
                    {
                        laserSfxTimer = 0;
                        Game1.playSoundCue("blank123");
                        Game1.makeParticleExplosion(new Vector3(ballPX, ballPY, ballPZ), new Color(228, 103, 255), 10, 20, 0.5f);
                        Game1.makeLightOrb(new Vector3(ballPX, ballPY, ballPZ), 20, 0.5f, 0, 1);
                    }
                }

                //lasers
                for (int i = 0; i < 4; i++)
                {
                    if (laserTimer[i] > 0)
                    {
                        laserTimer[i] += (int)((float)gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);

                        // Past 2700 ms a beam stops aiming. It shrinks by 32 per scaled update
                        // only after laser 3 passes 3000, so all beams retract together and laser
                        // 3 sets the pace.
                        int ltimerstart = 2700;

                        if (laserTimer[i] > ltimerstart)
                        {
                            if (laserTimer[3] > ltimerstart + 300)
                            {
                                if (laserLength[i] > 0)
                                {
                                    laserLength[i] -= (int)(32 * Game1.TimeDelta);
                                }
                                else
                                {
                                    laserLength[i] = 0;
                                }
                            }
                        }
                        else
                        {
                            // For the first 750 ms the aim point sits on the player. It then holds
                            // still until 1250 ms, after which it creeps toward the player at 3
                            // units per scaled update and stops once it is within 16. This gives
                            // the player time to move out of the way.
                            if (laserTimer[i] < 750)
                            {
                                laserEnd[i] = Game1.player.PositionV2();
                            }
                            if (laserTimer[i] > 1250)
                            {
                                float rotRot = VectorToAngle(new Vector2(Game1.player.Position.X - laserEnd[i].X, Game1.player.Position.Z - laserEnd[i].Y));
                                Vector2 desPos = AngleToVector(rotRot) * 3;

                                if ((int)Vector2.Distance(Game1.player.PositionV2(), laserEnd[i]) > 16)
                                {
                                    laserEnd[i].X += desPos.X * Game1.TimeDelta;
                                    laserEnd[i].Y += desPos.Y * Game1.TimeDelta;
                                }
                            }

                            if (laserTimer[i] > 1000)
                            {
                                // The beam starts at the ball's drawn position, 16 px higher on
                                // screen. desLL is the straight-line distance from there to the
                                // aim point.
                                desLL[i] = (int)Vector2.Distance(new Vector2((int)ballPX, (int)ballPZ - (int)ballPY - 16), laserEnd[i]);

                                // An aim point more than 700 away is pulled back along the same
                                // direction to exactly 700. For example, an aim point 900 to the
                                // right of the origin becomes 700 to the right.
                                if (desLL[i] > 700)
                                {
                                    laserRotation[i] = VectorToAngle(new Vector2(laserEnd[i].X - ballPX, laserEnd[i].Y - (ballPZ - ballPY - 16)));
                                    laserEnd[i] = new Vector2((int)ballPX, (int)(ballPZ - ballPY - 16)) + (AngleToVector(laserRotation[i]) * (700));
                                    desLL[i] = (int)Vector2.Distance(new Vector2((int)ballPX, (int)ballPZ - (int)ballPY - 16), laserEnd[i]);
                                }

                                if (laserLength[i] < desLL[i])
                                {
                                    laserLength[i] += (int)(32 * Game1.TimeDelta);
                                }
                                // At full length the beam snaps exactly to its target and throws
                                // dust at the end point. After 1250 ms it also leaves a scorch
                                // mark on every second such update.
                                if (laserLength[i] >= desLL[i])
                                {
                                    laserLength[i] = desLL[i];
                                    Game1.Particles.Add(new P_Dust(new Vector3(laserEnd[i].X + (Game1.RandomNumber.Next(-12, 12)), 0, laserEnd[i].Y + (Game1.RandomNumber.Next(-12, 12))), new Vector3(Game1.RandomFloat(-200, 200, 100), Game1.RandomFloat(20, 200, 100), Game1.RandomFloat(-100, 100, 100)), new Vector3(2, 0, 2), Color.White, 1, 0));
                                    endParticleCount++;
                                    if (endParticleCount > 1)
                                    {
                                        endParticleCount = 0;
                                        if (laserTimer[i] > 1250)
                                        {
                                            Game1.Particles.Add(new ScorchMark(new Vector3(laserEnd[i].X, 0, laserEnd[i].Y)));
                                        }
                                    }
                                }
                                laserRotation[i] = VectorToAngle(new Vector2(laserEnd[i].X - ballPX, laserEnd[i].Y - (ballPZ - ballPY - 16)));


                            }
                        }
                    }
                    // The hit test runs on every slot, including inactive ones, but a timer of 0
                    // never passes 1300. The segment runs from the ball's ground-adjusted point
                    // without the 16 px lift to the aim point, tested against the player's
                    // rectangle.
                    lcolplayer = false;
                    if (laserTimer[i] > 1300 && LineIntersectsRect(new Point((int)ballPX, (int)ballPZ - (int)ballPY), new Point((int)laserEnd[i].X, (int)laserEnd[i].Y), Game1.player.GetRectangle()))
                    {
                        lcolplayer = true;
                        // A player in a Shield_ animation with ShieldLevel 3 who faces the boss
                        // within 0.3 takes no damage. Instead the player's doLaserTimer and
                        // laserRotation are set from the angle between boss and player, and the
                        // negated angle is turned by half a turn unless Direction is 2 or 4.
                        if (Game1.player.CurrentAnimation.ToString().Contains("Shield_") && Game1.player.ShieldLevel == 3 && Game1.player.IsFacing(Position, 0.3f))
                        {
                            if (Game1.player.IsFacing(Position, 0.3f))
                            {
                                Game1.player.doLaserTimer = 2900;
                                float ff = VectorToAngle(new Vector2(Game1.player.Position.X - Position.X, Game1.player.Position.Z - (Position.Z - 0)));
                                if (Game1.player.Direction == 2 || Game1.player.Direction == 4)
                                {
                                    Game1.player.laserRotation = ff * -1;
                                }
                                else
                                {
                                    Game1.player.laserRotation = (ff * -1) + (float)Math.PI;
                                }
                            }
                        }
                        else
                        {
                            // A hit deals 2 damage and pushes laser i to 2500 ms, so it freezes
                            // 200 ms later. SecondTimer jumps to the next step of 7, 16 or 25,
                            // which brings the start of the next laser two loops, about 320 ms,
                            // closer.
                            Game1.player.DamageMe(Position, 2, 8);
                            if (laserTimer[i] < 2500)
                            {
                                laserTimer[i] = 2500;
                                if (SecondTimer < 7)
                                {
                                    SecondTimer = 7;
                                }
                                else if (SecondTimer < 16)
                                {
                                    SecondTimer = 16;
                                }
                                else if (SecondTimer < 25)
                                {
                                    SecondTimer = 25;
                                }
                            }
                        }
                    }
                }

                //Damage Timer
                DamageHeight = 0;
                // DamageMe sets DamageTimer to 560. The sprite is drawn shifted down by
                // DamageOffset during four 80 ms windows of the countdown, which makes the body
                // flash.
                if (DamageTimer > 0)
                {
                    DamageTimer -= (int)((float)gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);

                    if ((DamageTimer > 0 && DamageTimer < 80)
                        || (DamageTimer > 160 && DamageTimer < 240)
                        || (DamageTimer > 320 && DamageTimer < 400)
                        || (DamageTimer > 480 && DamageTimer < 561))
                        DamageHeight = DamageOffset;
                }

                // Die runs on the first unpaused update in which Health is below 1.
                if (Health < 1)
                {
                    Die();
                }
            }
        }

        /// <summary>
        /// Nothing of the boss or the ball is drawn while Invisible, but the lasers below are drawn
        /// in any state. Sprites sit at (X, Z - Y) and sort by Z, so height lifts them on screen.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            if(Animation != Animations.Invisible)
            {
                // The sheet source adds 32 to skip the strip of ball frames at the top of the
                // sheet, then Row * 48 for the animation, plus DamageHeight during a flash.
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + Frame * FrameSize.X, TextureOffset.Y + DamageHeight + 32 + Row * FrameSize.Y, FrameSize.X, FrameSize.Y), Color.White, 0.0f, Center, Scale, Se, Position.Z + Zdepth);
                spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z), new Rectangle(TextureOffset.X + 240, TextureOffset.Y + 64, 48, 18), Color.White * 0.3f, 0.0f, new Vector2(24, 9), Scale, Se, 5.55f + Zdepth);
                spriteBatch.Draw(Sprite, new Vector2((int)ballPX, (int)ballPZ - (int)ballPY - (int)ballYOffset), new Rectangle(TextureOffset.X + ballFrame * 32, TextureOffset.Y, 32, 32), Color.White * ballAlpha, 0.0f, new Vector2(16, 16), Scale, Se, ballPZ + Zdepth);
                spriteBatch.Draw(Game1.masterTileset, new Vector2((int)ballPX, (int)ballPZ), new Rectangle(690, 360, 18, 8), Color.White * 0.3f * ballAlpha, 0.0f, new Vector2(9, 3), 4, SpriteEffects.None, 4 + Zdepth);
            }

            for (int i = 0; i < 4; i++)
            {
                if (laserTimer[i] > 1000)
                {
                    // Each beam is a 12x1 texel strip, scaled along its length by laserLength and
                    // rotated by laserRotation. A 12x4 end piece is drawn with the rotation plus
                    // half a turn, and both sort just in front of the boss, one depth step per
                    // laser.
                    spriteBatch.Draw(Game1.masterTileset, new Vector2((int)ballPX, (int)ballPZ - (int)ballPY - 16), new Rectangle(874, 280, 12, 1), Color.White, laserRotation[i], new Vector2(6, 1), new Vector2(3 + laserWidth, laserLength[i]), SpriteEffects.None, Position.Z + 1 + (i * 1) + Zdepth);
                    spriteBatch.Draw(Game1.masterTileset, new Vector2((int)ballPX, (int)ballPZ - (int)ballPY - 16), new Rectangle(874, 276, 12, 4), Color.White, laserRotation[i] + (float)Math.PI, new Vector2(6, 4), new Vector2(3 + laserWidth, 4), SpriteEffects.None, Position.Z + 2 + (i * 1) + Zdepth);
                    // The glow at the end point appears only once the beam has reached its full
                    // target length.
                    if (laserLength[i] >= desLL[i])
                    {
                        spriteBatch.Draw(Game1.masterTileset, new Vector2((int)laserEnd[i].X, (int)laserEnd[i].Y), new Rectangle(858, 262, 16, 16), Color.White, 0, new Vector2(8, 8), 3 + (laserWidth * 2), SpriteEffects.None, Position.Z + 2 + (i * 1) + Zdepth);
                    }
                }
            }
        }

        /// <summary>
        /// Matches Draw on the light layer. The ball glow takes lightAlpha times ballAlpha, and the
        /// beams and end glows are drawn at reduced opacity from neighbouring texels.
        /// </summary>
        public override void Draw_Lights(SpriteBatch spriteBatch)
        {
            if (Animation != Animations.Invisible)
            {
                spriteBatch.Draw(Sprite, new Vector2((int)ballPX, (int)ballPZ - (int)ballPY), new Rectangle(TextureOffset.X + ballFrame * 32, TextureOffset.Y, 32, 32), Color.White * lightAlpha * ballAlpha, 0.0f, new Vector2(16, 16), Scale, Se, 0);
            }

            for (int i = 0; i < 4; i++)
            {
                if (laserTimer[i] > 1000)
                {
                    spriteBatch.Draw(Game1.masterTileset, new Vector2((int)ballPX, (int)ballPZ - (int)ballPY - 16), new Rectangle((874 + 12), 270, 18, 1), Color.White * 0.4f, laserRotation[i], new Vector2(9, 1), new Vector2(4 + laserWidth, laserLength[i]), SpriteEffects.None, 1);
                    spriteBatch.Draw(Game1.masterTileset, new Vector2((int)ballPX, (int)ballPZ - (int)ballPY - 16), new Rectangle((874 + 12), 262, 18, 8), Color.White * 0.4f, laserRotation[i] + (float)Math.PI, new Vector2(9, 8), new Vector2(4 + laserWidth, 4), SpriteEffects.None, 1);
                    if (laserLength[i] >= desLL[i])
                    {
                        spriteBatch.Draw(Game1.masterTileset, new Vector2((int)laserEnd[i].X, (int)laserEnd[i].Y), new Rectangle(858, 262, 16, 16), Color.White * 0.3f, 0, new Vector2(8, 8), 4 + (laserWidth * 2), SpriteEffects.None, 1);
                    }
                }
            }
        }

        /// <summary>
        /// Marks the boss dead, tells a running CS_MinotaurThrone controller where it fell, sets
        /// the main quest objective and zeroes TimeDeltaTimer.
        /// </summary>
        public override void Die()
        {
            Alive = false;

            if (Game1.CutSceneController != null && Game1.CutSceneController is CS_MinotaurThrone)
            {
                ((CS_MinotaurThrone)Game1.CutSceneController).moveToPositions(Position);
            }
            Game1.Globals.MainQuestObjective = Globaler.MainGameObjective.lab_fightMK2;
            Game1.TimeDeltaTimer = 0;
        }

        /// <summary>
        /// Clears Frame, Timer and SecondTimer so that each branch's frame counting and loop
        /// counting start fresh. RecalBallPosition(false, false) only moves the ball target, so the
        /// ball glides back beside the boss instead of jumping.
        /// </summary>
        public void InitAnimation(Animations anim)
        {
            Row = 0;
            Frame = 0;
            Timer = 0;
            SecondTimer = 0;
            Animation = anim;
            RecalBallPosition(false, false);
            
            // Point and SwordAttack use row 1, Laugh and CallTroops row 2, RaiseHands row 3, and
            // every other animation row 0.
            if (Animation == Animations.Point)
            {
                Row = 1;
            }
            else if(Animation == Animations.Laugh)
            {
                Row = 2;
            }
            else if (Animation == Animations.SwordAttack)
            {
                Row = 1;
            }
            else if(Animation == Animations.RaiseHands)
            {
                Row = 3;
            }
            else if (Animation == Animations.CallTroops)
            {
                Row = 2;
            }
        }

        /// <summary>
        /// Spawns the spin particles, an expanding light orb, a camera shake and four smoke puffs
        /// around the boss's current Position. It must run before Position changes to mark the spot
        /// being left.
        /// </summary>
        private void MakeTeleportEffect()
        {
            Game1.Particles.Add(new SpinParticleControl(Position, 0, 0.3f, 2f, 10f, 100, 25));
            LightOrb lor = new LightOrb(new Vector3(Position.X, 0, Position.Z));
            lor.scaleThis(50, 1.5f, true);
            Game1.Particles.Add(lor);
            Game1.Camera.Shake(20, 0.98f);
            Game1.Particles.Add(new BlackSmokeA(new Vector3(Position.X, 0, (Position.Z + 5)), 4, false));
            Game1.Particles.Add(new BlackSmokeA(new Vector3(Position.X, 80, (Position.Z + 5)), 4, false));
            Game1.Particles.Add(new BlackSmokeA(new Vector3(Position.X + 50, 40, (Position.Z + 5)), 4, false));
            Game1.Particles.Add(new BlackSmokeA(new Vector3(Position.X - 50, 40, (Position.Z + 5)), 4, false));
        }

        /// <summary>
        /// Damage is capped at 4 per hit, so the 80 health takes at least 20 hits. After a hit sets
        /// DamageTimer to 560, further hits count only once it falls below 500, about 60 scaled ms
        /// later. A hit of 0 still clears velocity.
        /// </summary>
        public override void DamageMe(Vector3 otherPosition, int damage, float force)
        {
            if (damage > 4)
            {
                damage = 4;
            }
            // A hit while the player's shield reflection is active pushes laser 3 to 2800. That
            // stops its aiming, triggers the shared retraction about 200 ms later and lets the
            // RaiseHands loop end early.
            if (Animation == Animations.RaiseHands && Game1.player.doLaserTimer >= 2900 && laserTimer[3] < 2800)
            {
                laserTimer[3] = 2800;
            }
            if (DamageTimer < 500)
            {
                Velocity = Vector3.Zero;
                DamageVelocity = Vector3.Zero;
                if (damage > 0)
                {
                    DamageTimer = 560;
                    Health -= damage;
                    Game1.playSoundCue("blank053");
                }
            }
        }

        /// <summary>
        /// Uses the same cap and the same path as DamageMe, so it is still subject to DamageTimer.
        /// </summary>
        public override void UnavoidableDamage(Vector3 otherPosition, int damage, float force)
        {
            if (damage > 4)
            {
                damage = 4;
            }
            DamageMe(otherPosition, damage, force);
        }

        /// <summary>
        /// The boss reports that it cannot attack while vanishing, invisible or in Reappear.
        /// </summary>
        public override bool CanAttack()
        {
            if (Animation == Animations.Invisible || Animation == Animations.Dissappear || Animation == Animations.Reappear)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Contact with the player does nothing while the boss is invisible, so the player can walk
        /// through the empty teleport spot.
        /// </summary>
        public override void PlayerCollision(string xz, int damage = 1)
        {
            if (Animation != Animations.Invisible)
            {
                base.PlayerCollision(xz, damage);
            }
        }
    }
}
