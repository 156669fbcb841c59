/*
 * Drives a worm enemy whose head lunges at the player while its body trails behind along a history
 * of head positions. Update runs a three-stage cycle. Stage 0 turns toward the player for about a
 * second. Stage 1 moves the head along a fixed velocity until a second passes or it meets a wall,
 * the level edge, a raised RaisingWall or the player. Stage 2 pauses half a second and then
 * returns to stage 0. Every update pushes the head onto oldPositions, and the entry 50 updates
 * back becomes Position. DamageMe lets hits through only in a window of stages 1 and 2, and Die
 * starts a timed sequence in Update that shortens the trail and ends by clearing Alive.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class LabSpringWorm : Enemy
    {
        public LabSpringWorm(Vector3 position)
        {
            Name = "LabSpringWorm";
            Position = position;
            StartPosition = position;
            Health = 10;
            // headPosition holds the head's X and its world Z, with Z kept in the vector's Y; Init
            // sets it again from Position.
            headPosition = new Vector2(Position.X, position.Z);
            CollWithEnemies = false;
            GrappleOutcome = 0;

            Size = new Vector3(14, 16, 10);
            FrameSize = new Point(26, 21);
            Center = new Vector2(13, 15);
            DamageOffset = FrameSize.Y;
            puffOffset = 4;

            if (Game1.USE_TAOS)
                TextureOffset = Game1.TextureOffsets_Enemies[Name + ".png"];
            else
                Sprite = Game1.content.Load<Texture2D>("Sprites/Enemies/" + Name);

        }


        /// <summary>
        /// Head points, newest first, one added per update. Index 50 becomes Position, and indices
        /// 10, 20, 30, 40 and 50 are drawn as body segments. Update caps the list at 52 entries.
        /// </summary>
        List<Point> oldPositions = new List<Point>();
        Vector2 headPosition = Vector2.Zero;


        /// <summary>
        /// Stage values are 0 for aiming, 1 for lunging and 2 for recovering; see Update.
        /// </summary>
        int stage;
        /// <summary>
        /// Angle in radians, turned toward GetRotationToPlayer by 0.05 per update in stages 0 and
        /// 2; Draw passes a rotation of 0 and does not read it.
        /// </summary>
        float rotation;

        /// <summary>
        /// Zero in normal play; Die sets it to 1, after which Update counts it up once per update
        /// and acts at 10, 20, 30 and 40.
        /// </summary>
        int ExplodingTimer;

        public override void Init()
        {
            headPosition = new Vector2(Position.X, Position.Z);
        }


        public override void DamageMe(Vector3 otherPosition, int damage, float force)
        {
            // Hits count only late in the lunge or early in recovery: stage 1 with Timer 300 is
            // ignored, while stage 2 with Timer 200 reaches base.DamageMe. Stage 0 never takes
            // damage.
            if ((stage == 1 && Timer > 400) || (stage == 2 && Timer < 450))
                base.DamageMe(otherPosition, damage, force);
            else
                Console.Write("stage: " + stage + "  Timer: " + Timer);
        }


        int newTimer;

        public override void Update(GameTime gameTime)
        {
            // While exploding, every update bumps the counter and returns early, so aiming,
            // movement, trail recording and BaseUpdate all stop.
            if (ExplodingTimer > 0)
            {
                ExplodingTimer++;

                if(ExplodingTimer == 10)
                {
                    Game1.playSoundCue("poof");
                    // Each step puffs at a point nearer the head and cuts the list shorter, so the
                    // body disappears from the tail in steps: 42 entries after Die, then 32, 22
                    // and 12.
                    Game1.Particles.Add(new SmokePuff(new Vector3(oldPositions[40].X, puffOffset, oldPositions[40].Y), 4, 4, false));
                    while(oldPositions.Count > 32)
                        oldPositions.RemoveAt(32);
                    return;
                }
                if (ExplodingTimer == 20)
                {
                    Game1.playSoundCue("poof");
                    Game1.Particles.Add(new SmokePuff(new Vector3(oldPositions[30].X, puffOffset, oldPositions[30].Y), 4, 4, false));
                    while (oldPositions.Count > 22)
                        oldPositions.RemoveAt(22);
                    return;
                }
                if (ExplodingTimer == 30)
                {
                    Game1.playSoundCue("poof");
                    Game1.Particles.Add(new SmokePuff(new Vector3(oldPositions[20].X, puffOffset, oldPositions[20].Y), 4, 4, false));
                    while (oldPositions.Count > 12)
                        oldPositions.RemoveAt(12);
                    return;
                }
                if (ExplodingTimer == 40)
                {
                    // The final step removes the head itself by clearing Alive.
                    Alive = false;
                    Game1.playSoundCue("poof");
                    Game1.Particles.Add(new SmokePuff(new Vector3(headPosition.X, puffOffset, headPosition.Y), 4, 4, false));
                    return;
                }
                
                return;
            }


            // Head frames advance every 80 ms of scaled time and loop through 0 to 6; frames 7 and
            // 8 are left for the body segments drawn in Draw.
            newTimer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
            if (newTimer > 80)
            {
                newTimer = 0;
                Frame++;
                if (Frame > 6)
                    Frame = 0;
            }

            if (stage == 0)
            {
                // Turns the short way round. If the raw difference passes π, dir is shifted by 2π:
                // rotation 3.0 and dir −3.0 give a diff of −6.0, so dir becomes about 3.28 and
                // rotation increases. The ±0.05 band keeps rotation from jittering around the
                // target.
                float dir = GetRotationToPlayer();
                float diff = dir - rotation;
                if (diff > Math.PI || diff < -Math.PI)
                {
                    if (dir < rotation)
                        dir += (float)Math.PI * 2;
                    else
                        dir -= (float)Math.PI * 2;                                        
                }
                if (rotation < dir - 0.05f)
                    rotation += 0.05f;
                if (rotation > dir + 0.05f)
                    rotation -= 0.05f;

                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Timer > 1000)
                {
                    Timer = 0;
                    // The velocity picked here is kept unchanged for the whole of stage 1, and
                    // rotation snaps straight to the player.
                    Velocity = GetNewVelocity(5);
                    rotation = GetRotationToPlayer();
                    stage = 1;


                }
            }
            else if (stage == 1)
            {
                // Stage 1 ends after one second even without contact.
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Timer > 1000)
                {
                    Timer = 0;
                    stage = 2;
                }

                // Velocity.Z drives headPosition.Y because the head moves on the ground plane.
                headPosition.X += Velocity.X * Game1.TimeDelta;
                headPosition.Y += Velocity.Z * Game1.TimeDelta;

                bool hitting = false;

                // The probe box spans twice Size on each side of the head, so 14 by 10 gives 56 by
                // 40. Its four corners are looked up in 64-pixel collision tiles, and a box
                // outside the grid counts as a hit.
                Rectangle test = new Rectangle((int)(headPosition.X - Size.X * 2), (int)(headPosition.Y - Size.Z * 2), (int)(Size.X * 4), (int)(Size.Z * 4));
                if (test.Top / 64 > - 1 && test.Top / 64 < Game1.CurrentLevel.Height && test.Bottom / 64 > -1 && test.Bottom / 64 < Game1.CurrentLevel.Height && test.Right / 64 > -1 && test.Right / 64 < Game1.CurrentLevel.Width && test.Left / 64 > -1 && test.Left / 64 < Game1.CurrentLevel.Width)
                {
                    if (Game1.CurrentLevel.Grid_Collision[test.Top / 64, test.Left / 64] == 1 || Game1.CurrentLevel.Grid_Collision[test.Top / 64, test.Right / 64] == 1 || Game1.CurrentLevel.Grid_Collision[test.Bottom / 64, test.Left / 64] == 1 || Game1.CurrentLevel.Grid_Collision[test.Bottom / 64, test.Right / 64] == 1)
                        hitting = true;
                }
                else
                    hitting = true;

                // Touching the player deals 2 damage with force 8. Like a wall hit, it undoes this
                // update's step and switches to stage 2 with Timer reset.
                if (test.Intersects(Game1.player.GetRectangle()))
                {
                    Game1.player.DamageMe(Game1.player.Position, 2, 8);
                    headPosition.X -= Velocity.X * Game1.TimeDelta;
                    headPosition.Y -= Velocity.Z * Game1.TimeDelta;
                    Timer = 0;
                    stage = 2;
                }

                foreach (LevelObject levelObject in Game1.CurrentLevel.LevelObjects)
                {
                    if (levelObject is RaisingWall)
                    {
                        // Only walls with positive height block the head; a RaisingWall with
                        // Size.Y of 0 lets it pass.
                        if(levelObject.Size.Y > 0 && test.Intersects(levelObject.GetRectangle()))
                        {
                            headPosition.X -= Velocity.X * Game1.TimeDelta;
                            headPosition.Y -= Velocity.Z * Game1.TimeDelta;
                            Timer = 0;
                            stage = 2;
                        }
                    }
                }


                if(hitting)
                {
                    headPosition.X -= Velocity.X * Game1.TimeDelta;
                    headPosition.Y -= Velocity.Z * Game1.TimeDelta;
                    Timer = 0;
                    stage = 2;
                }
            }
            else if (stage == 2)
            {
                Timer += (int)(gameTime.ElapsedGameTime.Milliseconds * Game1.TimeDelta);
                if (Timer > 500)
                {
                    Timer = 0;
                    stage = 0;
                }
                float dir = GetRotationToPlayer();
                float diff = dir - rotation;
                if (diff > Math.PI || diff < -Math.PI)
                {
                    if (dir < rotation)
                        dir += (float)Math.PI * 2;
                    else
                        dir -= (float)Math.PI * 2;
                }
                if (rotation < dir - 0.05f)
                    rotation += 0.05f;
                if (rotation > dir + 0.05f)
                    rotation -= 0.05f;
            }

            // Facing follows the sign of the lunge's X velocity; zero keeps the last facing.
            if (Velocity.X < 0)
                Se = SpriteEffects.None;
            else if (Velocity.X > 0)
                Se = SpriteEffects.FlipHorizontally;


            // The head is recorded every update, including stages 0 and 2 when it stands still, so
            // the trail catches up about 50 updates after a lunge. Until 51 entries exist,
            // Position stays at the spawn point.
            oldPositions.Insert(0, new Point((int)headPosition.X, (int)headPosition.Y));
            if (oldPositions.Count > 50)
                Position = new Vector3(oldPositions[50].X, 0, oldPositions[50].Y);

            if (oldPositions.Count > 52)
                oldPositions.RemoveAt(52);


            DamageVelocity = Vector3.Zero;
            BaseUpdate(gameTime.ElapsedGameTime.Milliseconds);
        }

        
        public override void Die()
        {
            // Only the first call acts, because ExplodingTimer is then nonzero. The first puff is
            // at the tail, index 50, and the trail is cut to 42 entries.
            if(ExplodingTimer == 0)
            {
                ExplodingTimer = 1;
                Game1.playSoundCue("poof");
                Game1.Particles.Add(new SmokePuff(new Vector3(oldPositions[50].X, puffOffset, oldPositions[50].Y), 4, 4, false));
                while (oldPositions.Count > 42)
                    oldPositions.RemoveAt(42);
            }
        }


        public override bool CanAttack()
        {
            // No attack while the explosion sequence runs.
            if (ExplodingTimer > 0)
                return false;
            else
                return true;
        }


        /// <summary>
        /// Empty: wall contact is handled by the stage-1 probe in Update instead.
        /// </summary>
        public override void HitSomething()
        {
            
        }


        public override void CollisionPlayer()
        {

        }

        /// <summary>
        /// Any player collision deals 2 damage with force 8, the same as a lunge hit; xz and damage
        /// are not used.
        /// </summary>
        public override void PlayerCollision(string xz, int damage = 1)
        {
            Game1.player.DamageMe(Game1.player.Position, 2, 8);
        }


        public override void Draw(SpriteBatch spriteBatch)
        {
            // The head is drawn at headPosition with depth from its ground Y; Position does not
            // affect drawing.
            spriteBatch.Draw(Sprite,
                new Vector2((int)headPosition.X, (int)headPosition.Y),
                new Rectangle(TextureOffset.X + Frame * FrameSize.X,
                                TextureOffset.Y + DamageHeight,
                                FrameSize.X,
                                FrameSize.Y),
                Color.White, 0, Center, Scale, Se, headPosition.Y + Zdepth);

            // Trail points 10, 20, 30 and 40 use frame 7, and point 50 uses frame 8. Each is drawn
            // only once the trail is long enough. Depth is offset by i/100, from −0.1 at point 10
            // to −0.5 at point 50, and segments are never flipped.
            int frame = 7;
            for (int i = 10; i < 51; i += 10)
            {
                if (i == 50)
                    frame = 8;
                if (oldPositions.Count > i)
                {
                    spriteBatch.Draw(Sprite,
                        new Vector2((int)oldPositions[i].X, (int)oldPositions[i].Y),
                        new Rectangle(TextureOffset.X + frame * FrameSize.X,
                                        TextureOffset.Y + DamageHeight,
                                        FrameSize.X,
                                        FrameSize.Y),
                        Color.White, 0, Center, Scale, SpriteEffects.None, headPosition.Y + Zdepth - i / 100.0f);
                }
            }

        }

    }
}
