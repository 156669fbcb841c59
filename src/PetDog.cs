/*
 * A pet dog that follows the player, sits and then falls asleep when close, plays a petting
 * animation, and fetches a slow red ball and carries it back. Update works as a priority chain
 * with early returns: petting first, then the fetch states in ballState while a chaseable ball
 * exists, then following the player beyond 90 units, and last sitting and the sleep countdown.
 * Timer and Frame step roughly every 100 ms through four-frame rows. Draw takes the sprite-sheet
 * row from the Animations value, so the enum order must match the sheet.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BlossomTales2
{
    public class PetDog : LevelObject
    {
        /// <summary>
        /// Current animation; Draw uses its integer value as the sprite-sheet row, and Update also
        /// reads it as part of the behaviour state.
        /// </summary>
        public Animations Animation;

        /// <summary>
        /// True once the sit-down cycle has ended; while it is true, a distant player makes SitSide
        /// play backward so the dog stands up before walking.
        /// </summary>
        bool sitting;
        /// <summary>
        /// Milliseconds spent seated. Past 5000 it jumps to 6000 and sleep begins. From 6000 to
        /// 15000 a distant player does not rouse the dog, so it sleeps about nine seconds before it
        /// will follow again. Walking and petting set it back to zero.
        /// </summary>
        int sittingTimer;
        /// <summary>
        /// Fetch progress: 0 none, 1 running to the ball, 2 playing the pick-up animation, 3
        /// carrying the ball back to the player.
        /// </summary>
        int ballState;
        /// <summary>
        /// Order matters: Draw uses (int)Animation * 32 as the source row, so WalkSide is row 0 and
        /// GettingPet is row 7.
        /// </summary>
        public enum Animations { WalkSide, SitSide, SitIdle, PreSleep, Sleep, RunSide, PickUpBall, GettingPet }
        /// <summary>
        /// Counts completed four-frame petting loops; once it exceeds 4 the dog returns to SitIdle.
        /// This class never resets it.
        /// </summary>
        public int secondTimer;
        public PetDog(Vector3 position)
        {
            Name = "PetDog";
            Position = position;
            Size = new Vector3(12, 16, 6);
            Collidable = true;
            // With this option on, the sprite is located through an offset looked up by the name
            // plus ".png". Otherwise a separate texture is loaded and TextureOffset is left as it
            // is.
            if (Game1.USE_TAOS)
            {
                TextureOffset = Game1.TextureOffsets[Name + ".png"];
            }
            else
            {
                Sprite = Game1.content.Load<Texture2D>("Sprites/LevelObjects/" + Name);
            }
        }
        public override void Update(GameTime gameTime)
        {
            tweener.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
            // Ground position of a red ball slow enough to chase, with X speed strictly between -9
            // and 9; if several qualify, the last one in the list wins. Vector2.Zero means none,
            // so a ball resting exactly at the origin also counts as absent.
            Vector2 BallPos = Vector2.Zero;
            for(int i =0;i<Game1.CurrentLevel.LevelObjects.Count;i++)
            {
                if(Game1.CurrentLevel.LevelObjects[i] is RedBall && Game1.CurrentLevel.LevelObjects[i].Velocity.X < 9 && Game1.CurrentLevel.LevelObjects[i].Velocity.X > -9)
                {
                    BallPos = Game1.CurrentLevel.LevelObjects[i].PositionV2();
                }
            }
            // Petting overrides everything else. Frames step about every 100 ms, and each finished
            // loop bumps secondTimer. The return skips fetching, following and sleeping. Zeroing
            // sittingTimer restarts the sleep countdown afterwards.
            if (Animation == Animations.GettingPet)
            {
                sittingTimer = 0;
                Timer += gameTime.ElapsedGameTime.Milliseconds;
                if (Timer > 100)
                {
                    Timer = 0;
                    Frame++;
                    if (Frame > 3)
                    {
                        Frame = 0;
                        secondTimer++;
                        if(secondTimer > 4)
                        {
                            Animation = Animations.SitIdle;
                        }
                    }
                }
                return;
            }
            // Fetch branch, taken while a chaseable ball exists; it always returns, so following
            // and sitting pause during a fetch.
            if(BallPos != Vector2.Zero)
            {
                Timer += gameTime.ElapsedGameTime.Milliseconds;
                if (Timer > 100)
                {
                    Timer = 0;
                    Frame++;
                    if (Frame > 3)
                    {
                        Frame = 0;
                        // The pick-up animation has passed frame 3, so the dog switches to
                        // carrying the ball.
                        if (Animation == Animations.PickUpBall)
                        {
                            Animation = Animations.WalkSide;
                            ballState = 3;
                        }
                    }
                }
                // Carrying. Every RedBall in the level, not only the one found above, is pinned
                // beside the dog on the player's side: 32 out in X, 20 up, 4 forward in Z. Frames
                // 0 and 2 add 4 more height so the ball bobs with the walk.
                if(ballState == 3)
                {
                    //go back home
                    //put ball above head
                    for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                    {
                        if (Game1.CurrentLevel.LevelObjects[i] is RedBall)
                        {
                            int xMod = 32;
                            if(Game1.player.Position.X < Position.X)
                            {
                                xMod *= -1;
                            }
                            int yAdd = 0;
                            if(Frame == 0 || Frame == 2)
                            {
                                yAdd = 4;
                            }
                            Game1.CurrentLevel.LevelObjects[i].Position = Position + new Vector3(xMod, 20+ yAdd, 4);
                        }
                    }
                    // Walks toward the player at speed 3 until within 64 units, moving X and then
                    // Z with a collision call after each axis. Facing flips only when the X speed
                    // is beyond ±0.1, so a nearly vertical walk keeps the last facing.
                    if(Vector2.Distance(Game1.player.PositionV2(), PositionV2()) > 64)
                    {
                        float degrees = VectorToAngle(new Vector2(Game1.player.Position.X - Position.X, Game1.player.Position.Z - Position.Z));
                        Vector2 direction = AngleToVector(degrees) * 3f;
                        Velocity = new Vector3(direction.X, 0f, direction.Y);

                        Position.X += Velocity.X;
                        CollisionX();
                        Position.Z += Velocity.Z;
                        CollisionZ();

                        float zeroX = Velocity.X;
                        if (Velocity.X < 0f) { zeroX *= -1f; }
                        float zeroZ = Velocity.Z;
                        if (Velocity.Z < 0f) { zeroZ *= -1f; }

                        if (Velocity.X < -0.1f)
                        {
                            Animation = Animations.WalkSide;
                            Se = SpriteEffects.FlipHorizontally;
                        }
                        else if (Velocity.X > 0.1f)
                        {
                            Animation = Animations.WalkSide;
                            Se = SpriteEffects.None;
                        }
                    }
                    else
                    {
                        // Delivered: every RedBall is marked dead and the fetch resets. Sitting is
                        // cleared so the dog sits down again near the player.
                        for (int i = 0; i < Game1.CurrentLevel.LevelObjects.Count; i++)
                        {
                            if (Game1.CurrentLevel.LevelObjects[i] is RedBall)
                            {
                                Game1.CurrentLevel.LevelObjects[i].Alive = false;
                            }
                        }
                        ballState = 0;
                        sitting = false;
                        Animation = Animations.WalkSide;
                    }
                }
                // Moves straight on to chasing in the same call, so a new ball starts the run
                // without an idle frame.
                if (ballState == 0)
                {
                    ballState = 1;
                }
                //pet dog runs to the ball
                if(ballState == 1)
                {
                    // Runs at speed 6, twice the walking speed, until within 48 units of the ball;
                    // BallPos.Y is paired with Position.Z as the depth axis.
                    if(Vector2.Distance(BallPos, PositionV2()) > 48)
                    {
                        Animation = Animations.RunSide;
                        float degrees = VectorToAngle(new Vector2(BallPos.X - Position.X, BallPos.Y - Position.Z));
                        Vector2 direction = AngleToVector(degrees) * 6f;
                        Velocity = new Vector3(direction.X, 0f, direction.Y);

                        Position.X += Velocity.X;
                        CollisionX();
                        Position.Z += Velocity.Z;
                        CollisionZ();

                        float zeroX = Velocity.X;
                        if (Velocity.X < 0f) { zeroX *= -1f; }
                        float zeroZ = Velocity.Z;
                        if (Velocity.Z < 0f) { zeroZ *= -1f; }

                        if (Velocity.X < -0.1f)
                        {
                            Animation = Animations.RunSide;
                            Se = SpriteEffects.FlipHorizontally;
                        }
                        else if (Velocity.X > 0.1f)
                        {
                            Animation = Animations.RunSide;
                            Se = SpriteEffects.None;
                        }
                    }
                    else
                    {
                        // Close enough. State 2 only waits for the PickUpBall frames above to pass
                        // frame 3. Frame is not reset here, so the pick-up ends when the current
                        // cycle ends.
                        ballState = 2;
                        Animation = Animations.PickUpBall;
                    }
                }
                return;
            }
            else
            {
                // No ball: any fetch in progress is dropped, and a run turns back into a walk with
                // sitting cleared.
                if(ballState != 0)
                {
                    ballState = 0;
                }
                if(Animation == Animations.RunSide)
                {
                    Animation = Animations.WalkSide;
                    sitting = false;
                }
            }
            // Shared frame clock for walking, sitting and sleeping, stepping once Timer passes 100
            // ms.
            Timer += gameTime.ElapsedGameTime.Milliseconds;
            if (Timer > 100)
            {
                Timer = 0;
                // Standing up: SitSide plays backward from frame 3 while sitting is still true.
                // Reaching frame 0 clears sitting, so the walking code below can take over.
                if (Animation == Animations.SitSide && sitting == true)
                {
                    Frame--;
                    if (Frame < 0)
                    {
                        Frame = 0;
                        sitting = false;
                    }
                }
                else
                {
                    // Forward playback. The end of the sit-down becomes SitIdle and marks the dog
                    // seated, and the end of PreSleep becomes Sleep.
                    Frame++;
                    if (Frame > 3)
                    {
                        Frame = 0;
                        if (Animation == Animations.SitSide)
                        {
                            Animation = Animations.SitIdle;
                            sitting = true;
                        }
                        if(Animation == Animations.PreSleep)
                        {
                            Animation = Animations.Sleep;
                        }
                    }
                }
            }
            // Beyond 90 units the dog follows, unless sittingTimer is between 6000 and 15000
            // inclusive, which is its sleep window.
            float dist = Vector2.Distance(Game1.player.PositionV2(), PositionV2());
            if (dist > 90)
            {
                if(sittingTimer < 6000 || sittingTimer > 15000)
                {
                    // A seated dog first starts SitSide at frame 3, which the backward playback
                    // above turns into standing up. It walks only after that finishes and sitting
                    // is false.
                    if (sitting == true)
                    {
                        if (Animation != Animations.SitSide)
                        {
                            Animation = Animations.SitSide;
                            Frame = 3;
                            Timer = 0;
                        }
                    }
                    else
                    {
                        sitting = false;
                        sittingTimer = 0;
                        float degrees = VectorToAngle(new Vector2(Game1.player.Position.X - Position.X, Game1.player.Position.Z - Position.Z));
                        Vector2 direction = AngleToVector(degrees) * 3f;
                        Velocity = new Vector3(direction.X, 0f, direction.Y);

                        Position.X += Velocity.X;
                        CollisionX();
                        Position.Z += Velocity.Z;
                        CollisionZ();

                        float zeroX = Velocity.X;
                        if (Velocity.X < 0f) { zeroX *= -1f; }
                        float zeroZ = Velocity.Z;
                        if (Velocity.Z < 0f) { zeroZ *= -1f; }

                        if (Velocity.X < -0.1f)
                        {
                            Animation = Animations.WalkSide;
                            Se = SpriteEffects.FlipHorizontally;
                        }
                        else if (Velocity.X > 0.1f)
                        {
                            Animation = Animations.WalkSide;
                            Se = SpriteEffects.None;
                        }
                    }
                    return;
                }
            }
            // Within 64 units the player is asked to show the pet prompt; nothing in this class
            // sets it back to false.
            if (dist < 64)
            {
                Game1.player.ShowPetButton = true;
            }
            // Close by, or asleep: a seated dog counts toward sleep. The 5000 to 6000 ms window
            // fires only once, because the timer jumps to 6000. Example: at 5016 ms it becomes
            // 6000 and PreSleep starts.
            if (sitting)
            {
                sittingTimer += gameTime.ElapsedGameTime.Milliseconds;
                if(sittingTimer > 5000 && sittingTimer < 6000)
                {
                    sittingTimer = 6000;
                    Animation = Animations.PreSleep;
                }
            }
            else
            {
                // Not yet seated: start the sit-down from frame 0. Its end, handled above, sets
                // sitting.
                if (Animation != Animations.SitSide)
                {
                    Animation = Animations.SitSide;
                    Frame = 0;
                    Timer = 0;
                }
            }
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            // Cells are 32 pixels: the column comes from Frame and the row from Animation, both
            // offset by TextureOffset. Screen Y is Z minus height, and the layer depth follows Z.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X + Frame * 32, TextureOffset.Y + ((int)Animation * 32), 32, 32), Color.White * Alpha, 0f, new Vector2(16, 20), Scale, Se, Position.Z + Zdepth);
            // A second cell from row 8, column 0, drawn at the same spot with a fixed depth of 5
            // plus Zdepth rather than one based on Z.
            spriteBatch.Draw(Sprite, new Vector2((int)Position.X, (int)Position.Z - (int)Position.Y), new Rectangle(TextureOffset.X, TextureOffset.Y + (8 * 32), 32, 32), Color.White * Alpha, 0f, new Vector2(16, 20), Scale, Se, 5f + Zdepth);
        }
    }
}
